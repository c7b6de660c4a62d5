using System.Collections;
using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A layer of a 2D soil profile: a geometry surface filled with one soil, chosen from the
    /// soils of <see cref="SoilLayer.DomainProvider"/>.
    /// </summary>
    public class SoilLayer2D : GeometryObject, IDomain
    {
        private Soil soil;
        private bool isAquifer;

        /// <summary>
        /// The geometry object the layer covers, normally a geometry surface.
        /// </summary>
        public IGeometryObject GeometricObject { get; set; }

        [XmlIgnore]
        public GeometrySurface GeometrySurface
        {
            get { return GeometricObject as GeometrySurface; }
        }

        /// <summary>
        /// The name of the layer; a layer that was given none goes by its soil.
        /// </summary>
        public override string Name
        {
            get { return base.Name ?? (soil != null ? soil.ToString() : null); }
            set { base.Name = value; }
        }

        public Soil Soil
        {
            get { return soil; }
            set
            {
                DataEventPublisher.BeforeChange(this, "Soil");
                soil = value;
                DataEventPublisher.AfterChange(this, "Soil");
            }
        }

        public bool IsAquifer
        {
            get { return isAquifer; }
            set
            {
                DataEventPublisher.BeforeChange(this, "IsAquifer");
                isAquifer = value;
                DataEventPublisher.AfterChange(this, "IsAquifer");
            }
        }

        public ICollection GetDomain(string property)
        {
            return SoilLayer.DomainProvider != null ? SoilLayer.DomainProvider.GetDomain(property) : null;
        }
    }
}
