/*
 * Makes elements blink in a view by hiding and showing them on a 300 ms WinForms timer, which
 * ticks on the UI thread only while messages are pumped. View and Ids are read on each tick and in
 * Dispose, so both must be set by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 图元闪烁:定时在视图中隐藏、显示图元
    /// </summary>
    public class HYTwinkle : IDisposable
    {
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer { Interval = 300 };

        /// <summary>闪烁所在的视图</summary>
        public View View { get; set; }

        /// <summary>闪烁的图元</summary>
        public List<ElementId> Ids { get; set; }

        /// <summary>开始闪烁</summary>
        public void Start()
        {
            m_Timer.Tick += (sender, e) =>
            {
                // If any element is hidden, the whole set is shown, otherwise all are hidden, so a
                // partly hidden set falls back into step.
                if (Ids.Any(id => View.Document.GetElement(id).IsHidden(View)))
                    View.UnhideElements(Ids);
                else
                    View.HideElements(Ids);
            };
            m_Timer.Start();
        }

        /// <summary>停止闪烁,图元恢复显示</summary>
        public void Dispose()
        {
            m_Timer.Dispose();
            View.UnhideElements(Ids);
        }
    }
}
