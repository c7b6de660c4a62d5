/*
 * Shows the points of a soil layer's outer geometry loop in an editable grid, as a page named
 * Points. The grid is bound on GeometryLoop.Points, so SelectedObject takes a SoilLayer2D but
 * passes that layer's GeometrySurface.OuterLoop to the binding. Visibility is decided from the
 * layer's GeometrySurface property info.
 */
using System.Windows.Forms;
using Quarovan.Geotechnics;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.Reflection;

namespace Quarovan.Stability.Forms
{
    public partial class SoilSurfacePointsControl : UserControl, IPropertyControl
    {
        /// <summary>
        /// Looked up once for each instance and then asked by IsVisible about the layer that is
        /// currently set.
        /// </summary>
        private readonly BindPropertyInfo propertyInfo = PropertyInfoSupport.GetPropertyInfo(typeof(SoilLayer2D), "GeometrySurface");
        private SoilLayer2D soilSurface;

        public SoilSurfacePointsControl()
        {
            InitializeComponent();
            Name = "Points";

            Quarovan.Standard.Forms.DExpress.BindSupport.Bind(this, PointsGridControl, typeof (Geometry.GeometryLoop), "Points");
        }

        #region IPropertyControl Members

        public object SelectedObject
        {
            get
            {
                return soilSurface;
            }
            set
            {
                // Requires a non-null layer with GeometrySurface set, because both are
                // dereferenced before Assign runs.
                soilSurface = (SoilLayer2D)value;
                BindSupport.Assign(this, soilSurface.GeometrySurface.OuterLoop);
            }
        }

        public bool IsVisible
        {
            get
            {
                return propertyInfo.IsVisible(soilSurface);
            }
        }

        #endregion
    }
}
