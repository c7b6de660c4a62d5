namespace Quarovan.Standard.EventPublisher.Enum
{
    /// <summary>
    /// How a view reacts to a change or selection published elsewhere, e.g. a table when an object
    /// it shows changed in a property editor, or the property panels when an object is selected.
    /// </summary>
    public enum PropertyEditorReactionType
    {
        /// <summary>
        /// The view shows the new values.
        /// </summary>
        Update,

        /// <summary>
        /// The property panels are built anew for the selected object.
        /// </summary>
        RebuildPropertyList,

        /// <summary>
        /// The table keeps what it shows until its list itself changes.
        /// </summary>
        Ignore
    }
}
