using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The tables panel: one tab per registered table, each for the items of one type.
    /// </summary>
    public class DynamicTableControl : UserControl
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly List<KeyValuePair<Type, TabPage>> pages = new List<KeyValuePair<Type, TabPage>>();

        public DynamicTableControl()
        {
            Controls.Add(tabs);
        }

        /// <summary>
        /// Raised when a table asks for the user's attention, so that the panel can be brought
        /// forward.
        /// </summary>
        public event EventHandler AttentionAttracted;

        internal void RegisterTableControl(Type type, Control control, string name)
        {
            var page = new TabPage(name);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
            pages.Add(new KeyValuePair<Type, TabPage>(type, page));
        }

        /// <summary>
        /// Selects the first table of the type and brings the panel forward.
        /// </summary>
        public void AttractAttention(Type type)
        {
            TabPage page = pages.Where(p => p.Key == type).Select(p => p.Value).FirstOrDefault();
            if (page != null)
            {
                tabs.SelectedTab = page;
                AttentionAttracted?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
