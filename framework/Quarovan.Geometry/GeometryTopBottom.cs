namespace Quarovan.Geometry
{
    /// <summary>
    /// Selects the top or the bottom boundary of a layer.
    /// </summary>
    public enum GeometryTopBottom
    {
        Top,
        Bottom
    }
}
