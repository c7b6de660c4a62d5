using Quarovan.Geometry;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// An object with a surface line: the ground level of its cross-section.
    /// </summary>
    public interface IHasSurfaceLine
    {
        LocalizedGeometryPointString SurfaceLine { get; }
    }
}
