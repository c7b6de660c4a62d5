namespace Quarovan.Geometry
{
    /// <summary>
    /// The way a curve is walked in a loop: from head to end (Forward) or from end to head.
    /// </summary>
    public enum CurveDirection
    {
        Forward,
        Reverse
    }
}
