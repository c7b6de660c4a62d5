using System.Linq;
using System.Windows.Forms;
using Quarovan.Standard.Forms.DExpress;

namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// Adds the geometry to the main window: the drawings of its points, curves and extent, and a
    /// table of its points, which shows the geometry of the project it is given.
    /// </summary>
    public class GeometryPlugin : IMainFormPlugin
    {
        private readonly Panel geometryPanel = new Panel();

        public void Configure(MainForm mainForm)
        {
            Standard.Forms.SpatialEditor spatialEditor = mainForm.GeometryEditor.SpatialEditor;
            spatialEditor.RegisterShapeType(typeof(GeometryPoint), typeof(DrawingGeometryPoint));
            spatialEditor.RegisterShapeType(typeof(GeometryCurve), typeof(DrawingGeometryCurve));
            spatialEditor.RegisterShapeType(typeof(GeometryData), typeof(DrawingGeometryData));

            var pointsTable = new GridViewControl();
            mainForm.RegisterTableControl(typeof(GeometryPoint), pointsTable, "Points");
            geometryPanel.Bind(pointsTable, typeof(GeometryData), "Points", "Name", "X", "Z");
        }

        /// <summary>
        /// Shows the geometry of the project: the value of its first property of type
        /// <see cref="GeometryData"/>.
        /// </summary>
        public void Assign(object source)
        {
            object geometry = source == null ? null
                                  : source.GetType().GetProperties()
                                          .Where(p => p.PropertyType == typeof(GeometryData) && p.GetIndexParameters().Length == 0)
                                          .Select(p => p.GetValue(source, null)).FirstOrDefault();
            geometryPanel.Assign(geometry);
        }
    }
}
