using System.Linq;
using Quarovan.Geometry;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// Queries on the characteristic points of a surface line. A type is annotated when it has a
    /// point, and defined when that point has real coordinates (NaN points are placeholders).
    /// </summary>
    public static class SurfaceLine2Extensions
    {
        public static bool HasAnnotation(this SurfaceLine2 surfaceLine, CharacteristicPointType characteristicPointType)
        {
            return surfaceLine.CharacteristicPoints.Any(cp => cp.CharacteristicPointType == characteristicPointType);
        }

        public static bool IsDefined(this SurfaceLine2 surfaceLine, CharacteristicPointType characteristicPointType)
        {
            GeometryPoint point = surfaceLine.CharacteristicPoints.GetGeometryPoint(characteristicPointType);
            return point != null && !double.IsNaN(point.X) && !double.IsNaN(point.Z);
        }
    }
}
