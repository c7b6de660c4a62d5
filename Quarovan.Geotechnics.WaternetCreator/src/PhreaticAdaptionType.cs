namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// How the phreatic line is adapted where it passes a non-water-retaining object.
    /// </summary>
    public enum PhreaticAdaptionType
    {
        /// <summary>
        /// The phreatic line is left as it is.
        /// </summary>
        DoNotModify,

        /// <summary>
        /// The object is emptied: the phreatic line is lowered below it.
        /// </summary>
        MakeEmpty,

        /// <summary>
        /// The object is filled with water up to the phreatic level.
        /// </summary>
        Fill
    }
}
