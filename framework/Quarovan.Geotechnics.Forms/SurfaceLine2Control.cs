using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quarovan.Geometry;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Edits a surface line: the points of its geometry (x and z) and its characteristic points with their positions.
    /// </summary>
    public class SurfaceLine2Control : UserControl, IPropertyControl
    {
        private readonly Panel geometryPanel = new Panel { Dock = DockStyle.Fill };
        private SurfaceLine2 surfaceLine;

        public SurfaceLine2Control()
        {
            Name = "Surface line";
            var pointsGrid = new GridViewControl { Dock = DockStyle.Fill };
            var characteristicPointsGrid = new GridViewControl { Dock = DockStyle.Fill };
            var pointsGroup = new GroupControl { Text = "Points", Dock = DockStyle.Fill };
            var characteristicPointsGroup = new GroupControl { Text = "Characteristic points", Dock = DockStyle.Bottom, Height = 200 };
            // The points grid sits on its own panel because it binds to the surface line's
            // Geometry rather than to the surface line itself.
            geometryPanel.Controls.Add(pointsGrid);
            pointsGroup.Controls.Add(geometryPanel);
            characteristicPointsGroup.Controls.Add(characteristicPointsGrid);
            Controls.Add(pointsGroup);
            Controls.Add(characteristicPointsGroup);
            geometryPanel.Bind(pointsGrid, typeof(GeometryPointString), "Points", "X", "Z");
            // Each characteristic point is shown with the X and Z of its geometry point.
            this.Bind(characteristicPointsGrid, typeof(SurfaceLine2), "CharacteristicPoints", "CharacteristicPointType", "GeometryPoint.X", "GeometryPoint.Z");
        }

        public object SelectedObject
        {
            get { return surfaceLine; }
            set
            {
                surfaceLine = value as SurfaceLine2;
                this.Assign(surfaceLine);
                // The geometry panel is assigned separately from the control; a null surface line
                // clears both.
                geometryPanel.Assign(surfaceLine != null ? surfaceLine.Geometry : null);
            }
        }

        public bool IsVisible
        {
            get { return surfaceLine != null; }
        }
    }
}
