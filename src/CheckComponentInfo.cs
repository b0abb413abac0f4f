/*
 * Runs a Revit command that shows the component-checking form in a loop and, whenever the form
 * closes with Abort, flashes the element ids it reports in the active view. Execute reopens the
 * form after each flash, so the user switches between the list and the view until the form returns
 * Cancel. BeMinimizeOperator starts the flash, waits on a pick prompt through IsUserCancel, and
 * disposes the flash once that prompt ends. A Revit cancellation counts as success; any other
 * exception is shown in a message box and reported as failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.DataModule;
using WelviVio.Revit;

namespace WelviVio.Command
{
    /// <summary>
    /// 查看选中构件的信息
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class CheckComponentInfo : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// 执行命令 
        /// </summary>
        /// <param name="cmdData">命令参数</param>
        /// <param name="message">输出消息</param>
        /// <param name="elements">工程图中元素集</param>
        /// <returns></returns>
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {
                UIDocument uiDoc = cmdData.Application.ActiveUIDocument;


                using WelviVio.WDPartManage.FormCheckingComponents frmCheckComponents = new WelviVio.WDPartManage.FormCheckingComponents(cmdData.Application,false);
                // Seeded with OK so the loop runs at least once; only Cancel ends it, so OK, Abort
                // or any other result reopens the same form instance.
                DialogResult result = DialogResult.OK;
                while (result != DialogResult.Cancel)
                {
                    result = frmCheckComponents.ShowDialog();
                    // Abort is the signal to flash the form's SelectListElementID list, read after
                    // ShowDialog returns so it holds what was selected before the form closed.
                    if (result == DialogResult.Abort)
                    {
                        BeMinimizeOperator(uiDoc, frmCheckComponents.SelectListElementID);
                    }

                }

              
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Revit raises this exception when the user cancels an interactive operation;
                // returning Succeeded keeps a cancel from being reported as a failure.
                return Result.Succeeded;
            }
            catch (Exception e)
            {

                System.Windows.Forms.MessageBox.Show(e.Message, "出现异常", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return Result.Failed;
            }
        }



        /// <summary>
        /// 设置为最小化操作,并闪烁选中的图元
        /// </summary>
        public bool BeMinimizeOperator(UIDocument uiDoc, List<ElementId> ElementIds)
        {

            HYTwinkle twinkle = new HYTwinkle
            {
                View = uiDoc.ActiveView,
                Ids =  ElementIds
            };
            // Start runs before the pick prompt so the elements are already flashing while Revit
            // waits for input.
            twinkle.Start();
            // IsUserCancel returns true on both of its paths, so Dispose runs as soon as the pick
            // prompt ends, whether by a pick or a cancel.
            if (IsUserCancel(uiDoc))
            {
                twinkle.Dispose();
            }
            return true;
        }

        bool IsUserCancel(UIDocument uiDoc)
        {
            try
            {
                // The call blocks until the user finishes or cancels the pick; a cancel throws,
                // and the catch below keeps it from reaching Execute.
                uiDoc.Selection.PickObject(ObjectType.Nothing, "继续选中,取消闪烁");
                return true;
            }
            catch (Exception)
            {
                return true;
            }

        }
        /// <summary>
        /// 是否可以执行
        /// </summary>
        /// <param name="applicationData"></param>
        /// <param name="selectedCategories"></param>
        /// <returns></returns>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Returns true whatever the application state or selected categories, so Revit never
            // greys out the command.
            return true;
        }
    }
}
