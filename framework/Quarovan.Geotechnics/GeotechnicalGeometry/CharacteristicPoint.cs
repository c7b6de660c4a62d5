using Quarovan.Geometry;

namespace Quarovan.Geotechnics.GeotechnicalGeometry
{
    /// <summary>
    /// A point of a surface line annotated with its role.
    /// </summary>
    public class CharacteristicPoint
    {
        /// <summary>
        /// An empty annotation, as the XML reader creates it before filling it in.
        /// </summary>
        public CharacteristicPoint()
        {
        }

        public CharacteristicPoint(GeometryPoint geometryPoint, CharacteristicPointType characteristicPointType)
        {
            GeometryPoint = geometryPoint;
            CharacteristicPointType = characteristicPointType;
        }

        public GeometryPoint GeometryPoint { get; set; }

        public CharacteristicPointType CharacteristicPointType { get; set; }
    }
}
