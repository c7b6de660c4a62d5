namespace Quarovan.Geotechnics
{
    /// <summary>
    /// An object with a schematized surface line: the surface line with its characteristic points.
    /// </summary>
    public interface IHasSchematizedSurfaceLine
    {
        SurfaceLine2 SchematizedSurfaceLine { get; }
    }
}
