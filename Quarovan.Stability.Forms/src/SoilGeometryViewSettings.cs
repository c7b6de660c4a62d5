/*
 * Holds the switches for soil surface visibility and for three kinds of soil surface labels, and
 * lays them out for a property grid through Description, Category and DisplayName attributes. Each
 * property reads and writes only its own backing field, with no checks or change notification.
 * Deriving from StringConverter lets the same object act as a type converter, and ToString gives
 * it a fixed caption.
 */
using System.ComponentModel;
using Quarovan.Geometry.Forms;

namespace Quarovan.Stability.Forms
{
    public class SoilGeometryViewSettings : StringConverter, ISoilGeometryViewSettings
    {
        [Description("Visibility toggle for Soil Surface")]
        [Category("Visibility")]
        [DisplayName("Soil Surface")]
        public bool AreSoilSurfacesVisible 
        {
            get { return areSoilSurfacesVisible; }
            set { areSoilSurfacesVisible = value; }
        }
        [Description("Set label for Soil Surface")]
        [Category("Labels")]
        [DisplayName("Soil Surface")]
        public bool AreSoilSurfaceLabelsOn 
        {
            get { return isSoilSurfacesLabelsOn; }
            set { isSoilSurfacesLabelsOn = value; }
        }
        [Description("Set label for Soil Surface material")]
        [Category("Labels")]
        [DisplayName("Soil Surface")]
        public bool AreSoilSurfaceMaterialLabelsOn
        {
            get { return isGeometrySurfaceMaterialLabelsOn; }
            set { isGeometrySurfaceMaterialLabelsOn = value; }
        }
        [Description("Set label for Soil Surface name")]
        [Category("Labels")]
        [DisplayName("Soil Surface")]
        public bool AreGeometrySurfaceNameLabelsOn 
        {
            get { return isGeometrySurfaceNameLabelsOn; }
            set { isGeometrySurfaceNameLabelsOn = value; }
        }

        /// <summary>
        /// Defaults are true, so a new instance shows the surfaces with every label switched on.
        /// </summary>
        private bool areSoilSurfacesVisible = true;
        private bool isGeometrySurfaceMaterialLabelsOn = true;
        private bool isGeometrySurfaceNameLabelsOn = true;
        private bool isSoilSurfacesLabelsOn = true;

        /// <summary>
        /// Answers true for any context, including null.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Returns the same caption for every instance, whatever the switches are set to.
        /// </summary>
        public override string ToString()
        {
            return "Soil Model";
        }
    }

}
