namespace Quarovan.Geometry
{
    /// <summary>
    /// Provides the points that a GeometryPointStringAttacher keeps on the surface line.
    /// </summary>
    public interface IHasGeometryPointStringAttachedPoints
    {
        GeometryPoint[] GetGeometryPointStringAttachedPoints();
    }
}
