namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// What a click in the spatial editor does.
    /// </summary>
    public enum EditorMode
    {
        /// <summary>
        /// A click selects the drawing under the mouse, which can then be dragged.
        /// </summary>
        Select,

        /// <summary>
        /// The editor only shows its drawings.
        /// </summary>
        Display,

        /// <summary>
        /// A click adds a point of the drawing being inserted (see SpatialEditor.InsertType).
        /// </summary>
        Insert
    }
}
