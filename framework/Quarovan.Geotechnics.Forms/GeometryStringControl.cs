using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quarovan.Geometry;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Edits the points of a geometry point string (x and z) in a table.
    /// </summary>
    public class GeometryStringControl : UserControl, IPropertyControl
    {
        private readonly GridViewControl pointsGrid = new GridViewControl { Dock = DockStyle.Fill, ShowToolbar = true };
        private GeometryPointString pointString;

        public GeometryStringControl()
        {
            Name = "Points";
            var group = new GroupControl { Text = "Points", Dock = DockStyle.Fill };
            group.Controls.Add(pointsGrid);
            Controls.Add(group);
            // Only X and Z of each point are shown; Y cannot be edited here.
            this.Bind(pointsGrid, typeof(GeometryPointString), "Points", "X", "Z");
        }

        public object SelectedObject
        {
            get { return pointString; }
            set
            {
                // Any other object gives null, which clears the grid and makes IsVisible false.
                pointString = value as GeometryPointString;
                this.Assign(pointString);
            }
        }

        public bool IsVisible
        {
            get { return pointString != null; }
        }
    }
}
