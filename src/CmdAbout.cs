/*
 * Revit command that opens the about form modally and reports success once the user closes it; its
 * availability check always returns true.
 */
using WelviVio.Controls;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Command
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class CmdAbout : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// 显示关于窗体
        /// </summary>
        /// <param name="cmdData">命令参数</param>
        /// <param name="messages">返回信息</param>
        /// <param name="elements">工程图中元素集</param>
        /// <returns></returns>
        public Result Execute(ExternalCommandData cmdData, ref string messages, ElementSet elements)
        {
            WelviVio.WDPartManage.FormAbout frmAbout = new WelviVio.WDPartManage.FormAbout();
            // ShowDialog blocks until the form closes; its result is ignored, so every way of
            // closing counts as success.
            frmAbout.ShowDialog();
            return Result.Succeeded;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
