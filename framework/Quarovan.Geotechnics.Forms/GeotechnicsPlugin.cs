using System.Linq;
using System.Windows.Forms;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Adds the geotechnics to the main window: the drawings of the surface line and the water
    /// lines, the property panels of soils, surface lines and water lines, and a table of the head
    /// lines of the current waternet of the project it is given.
    /// </summary>
    public class GeotechnicsPlugin : IMainFormPlugin
    {
        private readonly Panel waternetPanel = new Panel();

        public void Configure(MainForm mainForm)
        {
            SpatialEditor spatialEditor = mainForm.GeometryEditor.SpatialEditor;
            spatialEditor.RegisterShapeType(typeof(SurfaceLine2), typeof(DrawingSurfaceLine));
            spatialEditor.RegisterShapeType(typeof(PhreaticLine), typeof(DrawingPhreaticLine));
            spatialEditor.RegisterShapeType(typeof(HeadLine), typeof(DrawingHeadLine));
            spatialEditor.RegisterShapeType(typeof(WaternetLine), typeof(DrawingWaternetLine));

            DynamicPropertyControl properties = mainForm.DynamicPropertyControl;
            properties.BuildPropertyControlTabsForType(typeof(Soil), new MaterialEditorDialog());
            properties.BuildPropertyControlTabsForType(typeof(SurfaceLine2), new SurfaceLine2Control());
            properties.BuildPropertyControlTabForTypes(new GeometryStringControl(), typeof(HeadLine), typeof(WaternetLine));

            var headLinesTable = new GridViewControl();
            mainForm.RegisterTableControl(typeof(HeadLine), headLinesTable, "Head lines");
            waternetPanel.Bind(headLinesTable, typeof(Waternet), "HeadLineList", "Name");
        }

        /// <summary>
        /// Shows the current waternet of the project's geotechnics: the value of its first
        /// property of type <see cref="GeotechnicsModel"/>.
        /// </summary>
        public void Assign(object source)
        {
            var geotechnics = (source == null ? null
                                   : source.GetType().GetProperties()
                                           .Where(p => p.PropertyType == typeof(GeotechnicsModel) && p.GetIndexParameters().Length == 0)
                                           .Select(p => p.GetValue(source, null)).FirstOrDefault()) as GeotechnicsModel;
            waternetPanel.Assign(geotechnics != null ? geotechnics.CurrentWaternet : null);
        }
    }
}
