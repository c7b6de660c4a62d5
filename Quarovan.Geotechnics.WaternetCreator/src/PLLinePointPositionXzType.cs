namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// The position of a point relative to a PL-line in the XZ plane.
    /// </summary>
    public enum PLLinePointPositionXzType
    {
        /// <summary>
        /// The point lies outside the X range of the line.
        /// </summary>
        BeyondPLLine,

        /// <summary>
        /// The point lies on the line.
        /// </summary>
        OnPLLine,

        /// <summary>
        /// The point lies above the line.
        /// </summary>
        AbovePLLine,

        /// <summary>
        /// The point lies below the line.
        /// </summary>
        BelowPLLine
    }
}
