namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// How a point string drawing reacts to a drag.
    /// </summary>
    public enum DragStyle
    {
        /// <summary>
        /// The whole line moves.
        /// </summary>
        Line,

        /// <summary>
        /// The line stays in place.
        /// </summary>
        DontDrag
    }
}
