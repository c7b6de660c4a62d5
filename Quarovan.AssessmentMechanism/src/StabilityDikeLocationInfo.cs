using System.Xml.Serialization;
using Quarovan.AssessmentMechanism;
using Quarovan.Geotechnics.WaternetCreator;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// A dike location with its macro-stability input: the stability model, the waternet creation
    /// input (Location with its piezometric heads) and the stability settings; written as .locx.
    /// It is in the model's namespace, where its callers (003, 007) look for it.
    /// </summary>
    public class StabilityDikeLocationInfo : DikeLocationInfo
    {
        public StabilityModel StabilityModel { get; set; }

        public Location Location { get; set; } = new Location();

        [XmlIgnore]
        public PiezometricHeads PiezometricHeads
        {
            get { return Location.PiezometricHeads; }
            set { Location.PiezometricHeads = value; }
        }

        public StabilitySettings Settings { get; set; } = new StabilitySettings();

        public override void Dispose()
        {
            Location.Dispose();
            base.Dispose();
        }
    }
}
