/*
 * Builds a fixed-size dialog that shows the add-in assembly's name and version, with one button
 * that closes it with DialogResult.OK.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace WelviVio.WDPartManage
{
    /// <summary>
    /// 关于窗体
    /// </summary>
    public class FormAbout : Form
    {
        /// <summary>显示插件名称和版本</summary>
        public FormAbout()
        {
            AssemblyName assemblyName = typeof(FormAbout).Assembly.GetName();
            Text = "关于";
            ClientSize = new Size(280, 110);

            Label labelInfo = new Label { Text = assemblyName.Name + "\r\n版本 " + assemblyName.Version, Bounds = new Rectangle(20, 20, 240, 40) };
            Button buttonOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Bounds = new Rectangle(190, 72, 75, 25) };
            Controls.Add(labelInfo);
            Controls.Add(buttonOK);
            // The one button is both accept and cancel button, so Enter and Esc both close the
            // dialog with OK.
            AcceptButton = buttonOK;
            CancelButton = buttonOK;
        }
    }
}
