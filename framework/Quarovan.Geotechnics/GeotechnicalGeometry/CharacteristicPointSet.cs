using System.Collections.Generic;
using Quarovan.Geometry;

namespace Quarovan.Geotechnics.GeotechnicalGeometry
{
    /// <summary>
    /// The characteristic points of a surface line, at most one per type.
    /// </summary>
    public class CharacteristicPointSet : List<CharacteristicPoint>
    {
        public CharacteristicPointSet()
        {
            GeometryMustContainPoint = true;
        }

        /// <summary>
        /// When true, a point added to the surface line is put on (or taken from) its geometry;
        /// when false, points such as NaN placeholders are kept as they are.
        /// </summary>
        public bool GeometryMustContainPoint { get; set; }

        /// <summary>
        /// The point annotated with the type; null when the type is not annotated.
        /// </summary>
        public GeometryPoint GetGeometryPoint(CharacteristicPointType characteristicPointType)
        {
            CharacteristicPoint characteristicPoint = Find(cp => cp.CharacteristicPointType == characteristicPointType);
            return characteristicPoint == null ? null : characteristicPoint.GeometryPoint;
        }
    }
}
