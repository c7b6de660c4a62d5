using System.Windows.Forms;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Keeps track of the panel of the main window that was brought forward last.
    /// </summary>
    public class DockManager
    {
        /// <summary>
        /// The panel the user works in; null before any panel was brought forward.
        /// </summary>
        public Control ActivePanel { get; internal set; }
    }
}
