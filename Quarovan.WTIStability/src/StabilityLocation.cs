/*
 * Adapts a StabilityModel to the waternet creator's Location type. The 2D soil profile, the
 * surface line and Inwards are read live from the assigned model, SoilProfile1D always returns
 * null, and all their setters ignore the value given. StabilityModel must be set before those
 * getters run, because they dereference it.
 */
using Quarovan.Geotechnics;
using Quarovan.Standard.Language;
using Quarovan.Geotechnics.WaternetCreator;
using System.Xml.Serialization;

namespace Quarovan.WTIStability
{
    public class StabilityLocation : Location
    {
        private StabilityModel stabilityModel;

        [XmlIgnore]
        public StabilityModel StabilityModel {
            set
            {
                this.stabilityModel = value;
            }
            get
            {
                return this.stabilityModel;
            }
        }

        [XmlIgnore]
        public override SoilProfile1D SoilProfile1D
        {
            get { return null; }
            set { }
        }

        [XmlIgnore]
        public override SoilProfile2D SoilProfile2D
        {
            get { return this.stabilityModel.SoilProfile; }
            set { }
        }

        [XmlIgnore]
        public override SurfaceLine2 Surfaceline
        {
            get { return this.stabilityModel.SurfaceLine2; }
            set { }
        }

        /// <summary>
        /// Not marked XmlIgnore, unlike the other overrides, so XML writing reads it and needs the
        /// model set. A value read back from XML is dropped by the empty setter.
        /// </summary>
        public override bool Inwards
        {
            // True only for GridOrientation.Inwards; every other orientation gives false.
            get { return this.stabilityModel.GridOrientation == GridOrientation.Inwards; }
            set { }
        }

        public override string ToString()
        {
            return LocalizationManager.GetTranslatedText(typeof(StabilityLocation), "StabilityLocation");
        }
    }
}
