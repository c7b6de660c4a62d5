using System;
using System.Linq;
using System.Windows.Forms;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Layout repairs of designer-made panels.
    /// </summary>
    public static class FormsSupport
    {
        private const int Margin = 8;

        /// <summary>
        /// Shows the control and brings forward every tab page that holds it, up to the window.
        /// </summary>
        public static void MakeTreeVisible(Control control)
        {
            for (Control current = control; current != null; current = current.Parent)
            {
                var page = current as TabPage;
                var tabs = page != null ? page.Parent as TabControl : null;
                if (tabs != null)
                {
                    tabs.SelectedTab = page;
                }
                current.Visible = true;
            }
        }

        /// <summary>
        /// Pulls controls anchored to the right back inside their parent when (e.g. after font
        /// scaling) they stick out: a control anchored left and right is narrowed, one anchored
        /// right only is moved. Works through all nested controls.
        /// </summary>
        public static void RepairRightAnchoredControls(this Control control)
        {
            foreach (Control child in control.Controls)
            {
                int overflow = child.Right - (control.ClientSize.Width - Margin);
                if ((child.Anchor & AnchorStyles.Right) != 0 && overflow > 0)
                {
                    if ((child.Anchor & AnchorStyles.Left) != 0)
                    {
                        child.Width = Math.Max(child.Width - overflow, 0);
                    }
                    else
                    {
                        child.Left = Math.Max(child.Left - overflow, 0);
                    }
                }
                RepairRightAnchoredControls(child);
            }
        }

        /// <summary>
        /// Gives the control the height of its visible, undocked contents (plus a margin), e.g. a
        /// group that is docked to the top.
        /// </summary>
        public static void AdjustSizeToContents(this Control control)
        {
            Control[] contents = control.Controls.Cast<Control>().Where(c => c.Visible || !control.Visible).ToArray();
            if (contents.Length == 0)
            {
                return;
            }
            int bottom = contents.Max(c => c.Dock == DockStyle.Fill ? c.Top + c.PreferredSize.Height : c.Bottom);
            control.Height = bottom + Margin + (control.Height - control.ClientSize.Height);
        }
    }
}
