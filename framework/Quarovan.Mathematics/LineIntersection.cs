namespace Quarovan.Mathematics
{
    /// <summary>
    /// Outcome of intersecting two line segments.
    /// </summary>
    public enum LineIntersection
    {
        NoIntersection,
        YesIntersection,
        Parallel
    }
}
