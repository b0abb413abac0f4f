/*
 * Lists family instances in a details ListView with ID, category and name, either freshly
 * collected from the active document or taken from the previous check. That list lives in a static
 * field, so it outlives the window and is shown again even when another document is active. The 闪烁
 * button stores the element IDs of the selected rows in SelectListElementID and closes with
 * DialogResult.Abort, which lets the caller tell a blink request apart from 关闭, which gives
 * Cancel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.WDPartManage
{
    /// <summary>
    /// 构件信息窗体:列出检查到的构件,选中的构件可闪烁
    /// </summary>
    public class FormCheckingComponents : Form
    {
        /// <summary>上次检查的构件,在本次Revit会话中保留</summary>
        private static List<Element> m_LastCheckComponents = new List<Element>();

        private readonly ListView listViewComponents = new ListView
        {
            View = System.Windows.Forms.View.Details,
            FullRowSelect = true,
            MultiSelect = true,
            Dock = DockStyle.Fill
        };

        /// <summary>选中行的图元ID</summary>
        public List<ElementId> SelectListElementID { get; private set; } = new List<ElementId>();

        /// <summary>构造构件信息窗体</summary>
        /// <param name="isLastCheck">true显示上次检查的结果,false重新检查</param>
        public FormCheckingComponents(UIApplication uiApp, bool isLastCheck)
        {
            // Only a fresh check replaces the shared list; with isLastCheck the rows are whatever
            // the last fresh check stored, and empty if none has run.
            if (!isLastCheck)
                m_LastCheckComponents = new RevitComponentSearch(uiApp.ActiveUIDocument).GetComponents();

            Text = "构件信息";
            ClientSize = new Size(460, 320);

            listViewComponents.Columns.Add("ID", 60);
            listViewComponents.Columns.Add("类别", 120);
            listViewComponents.Columns.Add("名称", 240);
            // Each row's Tag holds the ElementId, which the blink handler casts back instead of
            // parsing the ID text.
            foreach (Element component in m_LastCheckComponents)
                listViewComponents.Items.Add(new ListViewItem(new[] { component.Id.IntegerValue.ToString(), component.Category.Name, component.Name }) { Tag = component.Id });

            Button buttonTwinkle = new Button { Text = "闪烁" };
            buttonTwinkle.Click += (sender, e) =>
            {
                SelectListElementID = listViewComponents.SelectedItems.Cast<ListViewItem>().Select(item => (ElementId)item.Tag).ToList();
                DialogResult = DialogResult.Abort;
            };
            Button buttonClose = new Button { Text = "关闭", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            panelButtons.Controls.Add(buttonClose);
            panelButtons.Controls.Add(buttonTwinkle);

            Controls.Add(listViewComponents);
            Controls.Add(panelButtons);
            CancelButton = buttonClose;
        }
    }
}
