using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The splash picture with the program information under it; shown while the main window starts
    /// and as the about dialog. A click closes it.
    /// </summary>
    public class SplashDialog : Form
    {
        private readonly PictureBox pictureBox = new PictureBox();
        private readonly Label infoLabel = new Label();

        public SplashDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            infoLabel.Dock = DockStyle.Bottom;
            infoLabel.Height = 90;
            infoLabel.Padding = new Padding(8);
            Controls.Add(pictureBox);
            Controls.Add(infoLabel);
            ClientSize = new Size(400, 340);
            pictureBox.Click += (s, e) => Close();
            infoLabel.Click += (s, e) => Close();
        }

        public Image Splash
        {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value; }
        }

        /// <summary>
        /// The lines under the picture: product and version, copyright, company, contact and licence;
        /// empty items are left out.
        /// </summary>
        public void ShowInfo(IProgramInfo info)
        {
            Text = info.Product;
            string[] lines =
            {
                info.Product + " " + info.AssemblyVersion, info.Copyright, info.Company,
                string.Join("  ", new[] { info.Phone, info.Email }.Where(s => !string.IsNullOrEmpty(s))),
                info.LicenseType
            };
            infoLabel.Text = string.Join("\n", lines.Where(s => !string.IsNullOrWhiteSpace(s)));
        }
    }
}
