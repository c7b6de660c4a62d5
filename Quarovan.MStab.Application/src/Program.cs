/*
 * Starts the desktop application: it enables visual styles, registers the bonus skins, builds the
 * main form with a splash image, and registers the geometry, geotechnics and stability plugins. An
 * MStab plugin is then set up from the command-line arguments, registered last, and the form's
 * message loop is run. Program also implements IProgramInfo, passing most product details through
 * from an AssemblyInfoHelper built for this type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.UserSkins;

using Quarovan.MStab.Forms;
using Quarovan.Standard;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Geometry.Forms;
using Quarovan.Geotechnics.Forms;
using Quarovan.Stability.Forms;

namespace Quarovan.MStab.Application
{
    internal class Program : IProgramInfo
    {
        private const string BetaString = "(BETA)";
        /// <summary>
        /// Backs IProgramInfo.IsReleaseVersion and decides whether Product gets the beta suffix.
        /// </summary>
        private bool IsReleaseVersion = false;

        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            BonusSkins.Register();
            MainForm mainForm = new MainForm(typeof(Program), new Bitmap(typeof(MStabPlugin).Assembly.GetManifestResourceStream("Quarovan.MStab.Forms.Resources.DGeoStabilitySplash.jpg")), false);
            mainForm.SplashDialog.Splash = new Bitmap(typeof(MStabPlugin).Assembly.GetManifestResourceStream("Quarovan.MStab.Forms.Resources.DGeoStabilitySplash.jpg"));
            mainForm.Register(new GeometryPlugin());
            mainForm.Register(new GeotechnicsPlugin());
            mainForm.Register(new StabilityPlugin());
            MStabPlugin mStabPlugin = new MStabPlugin();
            // Arguments are compared case-insensitively: "-rto" sets UserCalculationModel, "-v"
            // sets ReadOnly, and any other argument is treated as a path that is used only if the
            // file exists, so the last existing file wins.
            foreach (string arg in args)
            {
                if (arg.ToLower().Equals("-rto"))
                {
                    mStabPlugin.UserCalculationModel = true;
                    continue;
                }
                if (arg.ToLower().Equals("-v"))
                {
                    mStabPlugin.ReadOnly = true;
                    continue;
                }

                string fileName = arg;
                if (File.Exists(fileName))
                {
                    mainForm.FileName = fileName;
                }
            }
            // Registered after the loop so that the flags from the arguments are already set on
            // the plugin.
            mainForm.Register(mStabPlugin);

            // run
            System.Windows.Forms.Application.Run(mainForm);
        }

        #region IProgramInfo Members
        private readonly AssemblyInfoHelper info = new AssemblyInfoHelper(typeof(Program));

        public string LicenseType
        {
            // Fixed value, not taken from the assembly info.
            get { return "Unknown"; }
        }

        bool IProgramInfo.IsReleaseVersion
        {
            get { return IsReleaseVersion; }
        }

        string IProgramInfo.Company
        {
            get { return info.Company; }
        }

        public string Phone
        {
            get { return info.Phone; }
        }

        public string Email
        {
            get { return info.Email; }
        }

        string IProgramInfo.Copyright
        {
            get { return info.Copyright; }
        }

        string IProgramInfo.Product
        {
            // For example, a product "X" with IsReleaseVersion false gives "X (BETA)".
            get { return info.Product + ((IsReleaseVersion) ? string.Empty : " " + BetaString); }
        }

        string IProgramInfo.Title
        {
            get { return info.Title; }
        }

        string IProgramInfo.AssemblyVersion
        {
            get { return info.AssemblyVersion; }
        }

        #endregion
    }
}
