using Quarovan.Geometry;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A piezometric level line: the head that applies to the waternet lines referring to it.
    /// </summary>
    public class HeadLine : GeometryPointString
    {
    }
}
