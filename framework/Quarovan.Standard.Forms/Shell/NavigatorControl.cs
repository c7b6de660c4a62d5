using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The navigator panel: shows the navigator registered for the type of the open project.
    /// </summary>
    public class NavigatorControl : UserControl
    {
        private readonly List<KeyValuePair<Type, Control>> navigators = new List<KeyValuePair<Type, Control>>();
        private readonly Label captionLabel = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        public NavigatorControl()
        {
            Controls.Add(captionLabel);
        }

        /// <summary>
        /// Registers the navigator for projects of the type; the name is its caption.
        /// </summary>
        public void RegisterResource(Type type, Control navigator, string name)
        {
            navigator.Dock = DockStyle.Fill;
            navigator.Text = name;
            navigator.Visible = false;
            navigators.Add(new KeyValuePair<Type, Control>(type, navigator));
            Controls.Add(navigator);
            navigator.BringToFront();
        }

        /// <summary>
        /// Shows the navigator of the project's type and hides the others.
        /// </summary>
        internal void ShowFor(object project)
        {
            Control shown = navigators.Where(n => n.Key.IsInstanceOfType(project)).Select(n => n.Value).FirstOrDefault();
            foreach (KeyValuePair<Type, Control> navigator in navigators)
            {
                navigator.Value.Visible = navigator.Value == shown;
            }
            captionLabel.Text = shown != null ? shown.Text : string.Empty;
        }
    }
}
