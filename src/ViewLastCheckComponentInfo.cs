/*
 * Runs the same flow as CheckComponentInfo but builds the component-checking form with true as its
 * second argument where that command passes false. Execute shows the form until it returns Cancel;
 * each Abort flashes the form's selected element ids in the active view and then reopens the form.
 * BeMinimizeOperator keeps the flash running until a pick prompt ends, then disposes it. Revit
 * cancellation returns Succeeded; other exceptions are shown and return Failed.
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
    /// 查看上次检查的构件信息
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class ViewLastCheckComponentInfo : IExternalCommand, IExternalCommandAvailability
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


                using WelviVio.WDPartManage.FormCheckingComponents frmCheckComponents = new WelviVio.WDPartManage.FormCheckingComponents(cmdData.Application,true);
                // Starting at OK guarantees one ShowDialog call; the form object is reused, so its
                // state carries over between rounds.
                DialogResult result = DialogResult.OK;
                while (result != DialogResult.Cancel)
                {
                    result = frmCheckComponents.ShowDialog();
                    // The element id list is read only after the form has closed with Abort, and
                    // control returns here for the next ShowDialog once the flash ends.
                    if (result == DialogResult.Abort)
                    {
                        BeMinimizeOperator(uiDoc, frmCheckComponents.SelectListElementID);
                    }

                }

              
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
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
            // The flash must start before the blocking pick, or nothing would be highlighted while
            // the user is prompted.
            twinkle.Start();
            // Both paths of IsUserCancel return true, so the twinkle is disposed every time the
            // prompt finishes.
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
                // Blocks until the user ends the pick; the exception thrown on cancel is absorbed
                // here instead of propagating.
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
            // Unconditionally true, so the command stays enabled in every context.
            return true;
        }
    }
}
