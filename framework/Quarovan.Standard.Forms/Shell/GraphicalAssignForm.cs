using System;
using System.Windows.Forms;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The resources panel: one tab per registered resource list (e.g. the soils), from which
    /// resources are assigned to the drawing.
    /// </summary>
    public class GraphicalAssignForm : UserControl
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };

        public GraphicalAssignForm()
        {
            Controls.Add(tabs);
        }

        /// <summary>
        /// Adds the list of the resources of the type under the name.
        /// </summary>
        public void RegisterResource(Type type, Control control, string name)
        {
            var page = new TabPage(name) { Tag = type };
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
        }
    }
}
