namespace Quarovan.Geometry
{
    /// <summary>
    /// How a point string continues beyond its first and last point: level, or not at all (NaN).
    /// </summary>
    public enum ExtraPolationMode
    {
        Horizontal,
        NaN
    }
}
