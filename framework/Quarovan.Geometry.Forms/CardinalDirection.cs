namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// The edge of a drawing under the mouse, which decides the resize cursor; All means the whole
    /// drawing (a move).
    /// </summary>
    public enum CardinalDirection
    {
        All,
        North,
        East,
        South,
        West
    }
}
