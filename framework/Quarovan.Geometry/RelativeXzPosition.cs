namespace Quarovan.Geometry
{
    /// <summary>
    /// Where a point lies relative to a line in the XZ plane.
    /// </summary>
    public enum RelativeXzPosition
    {
        BelowLine,
        OnTheLine,
        AboveLine,
        BeyondTheLine
    }
}
