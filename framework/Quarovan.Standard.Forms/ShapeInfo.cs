namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// The view settings of one kind of drawing in the spatial editor.
    /// </summary>
    public class ShapeInfo
    {
        public ShapeInfo(string name)
        {
            Name = name;
            UserVisible = true;
            AllowEdit = true;
        }

        public string Name { get; private set; }

        public bool UserVisible { get; set; }

        public bool UserLabelVisible { get; set; }

        /// <summary>
        /// Whether drawings of this kind can be dragged.
        /// </summary>
        public bool AllowEdit { get; set; }
    }
}
