/*
 * Runs a Revit command that exports components of the active document to an Excel workbook. It
 * first checks the user settings for a configured program directory and stops with a notice if
 * none is set. It then asks for the target through FormSelectExportAddress and passes the form's
 * sheet, address and file values to RevitComponentSearch. Which radio button is checked decides
 * between writing a new workbook and writing into an existing file. A Revit cancellation counts as
 * success; other exceptions are shown and reported as failure.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using WelviVio.Controls;
using WelviVio.DataModule;
using WelviVio.Revit;
using WelviVio.WDPartManage;

namespace WelviVio.Command
{
    /// <summary>
    /// 导出构件到Excel
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class ExportComponentInExcel : IExternalCommand, IExternalCommandAvailability
    {
        /// <summary>
        /// 程序入口
        /// </summary>
        /// <param name="cmdData">命令参数</param>
        /// <param name="message">返回信息</param>
        /// <param name="elements">工程图中元素集</param>
        /// <returns></returns>
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {
                UIDocument uiDoc = cmdData.Application.ActiveUIDocument;

                #region  检查路径
                UserSetting userSetting = new UserSetting();
                // A missing directory setting ends the command with Succeeded rather than Failed,
                // so Revit reports no error and the message box is the only feedback.
                if (!userSetting.GetFilePathStatus())
                {
                    HYMessageBox.Information("用户设置没有对目录进行设置，请先设置程序目录然后再执行此命令！");
                    return Result.Succeeded;
                }

                #endregion

                using FormSelectExportAddress form = new FormSelectExportAddress(uiDoc);
                // Any result other than OK skips the export and still returns Succeeded; the using
                // declaration disposes the form when Execute exits.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    #region  构建搜索器和其它信息

                    WelviVio.WDPartManage.RevitComponentSearch searcher = new WelviVio.WDPartManage.RevitComponentSearch(uiDoc);
                    #endregion

                    // The branches differ in their first argument (a sheet name versus an existing
                    // file path) and in the last flag, false for a new workbook and true for an
                    // opened one; if neither button is checked nothing is exported.
                    if (form.radioButtonNewExcel.Checked)
                    {
                        searcher.ExportExcel( form.GetSheetName(),form.GetExcelAddress(), form.GetExcelName(), false);
                    }
                    else if (form.radioButtonOpenExcel.Checked)
                    {
                        searcher.ExportExcelFromFilePath(form.GetOpenFilePath(), form.GetExcelAddress(), form.GetExcelName(), true);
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
                MessageBox.Show(e.Message, "出现异常", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Failed;
            }
        }

        #region 可以运行此命令
        /// <summary>
        /// 是否可以执行
        /// </summary>
        /// <param name="applicationData"></param>
        /// <param name="selectedCategories"></param>
        /// <returns></returns>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }


        #endregion

    }
}
