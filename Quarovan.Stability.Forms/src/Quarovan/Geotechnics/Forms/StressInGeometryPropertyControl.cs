using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Edits the x of the vertical along which the stresses in the geometry are shown, and lists
    /// those stresses per level.
    /// </summary>
    public class StressInGeometryPropertyControl : UserControl, IPropertyControl
    {
        private readonly LabelControl xLabel = new LabelControl { Location = new System.Drawing.Point(8, 28) };
        private readonly SpinEdit xEdit = new SpinEdit { Location = new System.Drawing.Point(160, 24), Width = 150 };
        private readonly GridViewControl stressesGrid = new GridViewControl { Dock = DockStyle.Fill, ShowToolbar = false, AllowAddDeleteOnly = true };
        private StressesInGeometry stressesInGeometry;

        public StressInGeometryPropertyControl()
        {
            Name = "Stresses";
            var locationGroup = new GroupControl { Text = "Location", Dock = DockStyle.Top, Height = 60 };
            locationGroup.Controls.Add(xLabel);
            locationGroup.Controls.Add(xEdit);
            var stressesGroup = new GroupControl { Text = "Stresses", Dock = DockStyle.Fill };
            stressesGroup.Controls.Add(stressesGrid);
            Controls.Add(stressesGroup);
            Controls.Add(locationGroup);
            this.BindTextValueAndUnit<StressesInGeometry>(xLabel, xEdit, s => s.X);
            this.Bind<StressesInGeometry>(stressesGrid, s => s.Stresses, "Z", "TotalPressure", "WaterPressure");
        }

        public object SelectedObject
        {
            get { return stressesInGeometry; }
            set
            {
                stressesInGeometry = value as StressesInGeometry;
                this.Assign(stressesInGeometry);
            }
        }

        public bool IsVisible
        {
            get { return stressesInGeometry != null; }
        }
    }
}
