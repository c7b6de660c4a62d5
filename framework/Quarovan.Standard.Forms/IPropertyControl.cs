namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// A panel that shows and edits one selected object, as a tab of the property panels.
    /// </summary>
    public interface IPropertyControl
    {
        /// <summary>
        /// The tab caption.
        /// </summary>
        string Name { get; set; }

        object SelectedObject { get; set; }

        /// <summary>
        /// Whether the panel has something to show for the selected object.
        /// </summary>
        bool IsVisible { get; }
    }
}
