/*
 * Shows a text in a message box with the caption 提示, an information icon and only an OK button.
 */
using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>
    /// 消息框
    /// </summary>
    public static class HYMessageBox
    {
        /// <summary>显示提示信息</summary>
        public static void Information(string text)
        {
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
