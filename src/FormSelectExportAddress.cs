/*
 * Asks where to export components: either a new workbook with a sheet name, or an existing
 * workbook file, plus an output folder and file name. The radio buttons are public so the caller
 * reads which mode was chosen, and the text values come out through the Get methods once the
 * dialog has closed. The folder starts from the saved user setting and the file name from the
 * document title plus .xlsx. The two 浏览 buttons fill their text boxes from a file picker and a
 * folder picker.
 */
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using WelviVio.DataModule;

namespace WelviVio.WDPartManage
{
    /// <summary>
    /// 选择导出位置窗体:新建Excel或导出到已有Excel
    /// </summary>
    public class FormSelectExportAddress : Form
    {
        /// <summary>新建Excel</summary>
        public RadioButton radioButtonNewExcel = new RadioButton { Text = "新建Excel", Checked = true };

        /// <summary>导出到已有Excel</summary>
        public RadioButton radioButtonOpenExcel = new RadioButton { Text = "导出到已有Excel" };

        private readonly TextBox textBoxSheetName = new TextBox { Text = "Sheet1" };
        private readonly TextBox textBoxOpenFilePath = new TextBox();
        private readonly TextBox textBoxExcelAddress = new TextBox();
        private readonly TextBox textBoxExcelName = new TextBox();

        /// <summary>构造选择导出位置窗体</summary>
        public FormSelectExportAddress(UIDocument uiDoc)
        {
            Text = "导出构件到Excel";
            ClientSize = new Size(470, 200);
            // Constructing UserSetting reads UserSetting.xml, so an exception from loading that
            // file surfaces from this constructor.
            textBoxExcelAddress.Text = new UserSetting().FilePath;
            textBoxExcelName.Text = uiDoc.Document.Title + ".xlsx";

            Button buttonOpenFile = new Button { Text = "浏览" };
            buttonOpenFile.Click += (sender, e) =>
            {
                OpenFileDialog dialog = new OpenFileDialog { Filter = "Excel文件|*.xls;*.xlsx" };
                if (dialog.ShowDialog() == DialogResult.OK)
                    textBoxOpenFilePath.Text = dialog.FileName;
            };
            Button buttonExcelAddress = new Button { Text = "浏览" };
            buttonExcelAddress.Click += (sender, e) =>
            {
                // The picker opens at the folder currently typed in the box and overwrites the box
                // only when the user confirms.
                FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = textBoxExcelAddress.Text };
                if (dialog.ShowDialog() == DialogResult.OK)
                    textBoxExcelAddress.Text = dialog.SelectedPath;
            };

            // Both radio buttons are added straight to the form, one container, so WinForms keeps
            // just one of them checked.
            AddRow(0, radioButtonNewExcel, textBoxSheetName, null);
            AddRow(1, radioButtonOpenExcel, textBoxOpenFilePath, buttonOpenFile);
            AddRow(2, new Label { Text = "导出目录" }, textBoxExcelAddress, buttonExcelAddress);
            AddRow(3, new Label { Text = "文件名" }, textBoxExcelName, null);

            Button buttonOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Bounds = new Rectangle(300, 160, 75, 25) };
            Button buttonCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(385, 160, 75, 25) };
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>一行控件:标题、文本框和可选的浏览按钮</summary>
        private void AddRow(int row, Control title, TextBox textBox, Button button)
        {
            // Rows are 35 pixels apart; row 2 gives top = 15 + 2 * 35 = 85, and a browse button
            // sits one pixel higher and is two pixels taller than the 23-pixel text box, so the
            // two line up.
            int top = 15 + row * 35;
            title.Bounds = new Rectangle(10, top, 130, 23);
            textBox.Bounds = new Rectangle(145, top, 240, 23);
            Controls.Add(title);
            Controls.Add(textBox);
            if (button != null)
            {
                button.Bounds = new Rectangle(395, top - 1, 65, 25);
                Controls.Add(button);
            }
        }

        #region 导出参数
        /// <summary>新建Excel的工作表名称</summary>
        public string GetSheetName() => textBoxSheetName.Text;

        /// <summary>已有Excel的路径</summary>
        public string GetOpenFilePath() => textBoxOpenFilePath.Text;

        /// <summary>保存目录</summary>
        public string GetExcelAddress() => textBoxExcelAddress.Text;

        /// <summary>保存的文件名</summary>
        public string GetExcelName() => textBoxExcelName.Text;
        #endregion
    }
}
