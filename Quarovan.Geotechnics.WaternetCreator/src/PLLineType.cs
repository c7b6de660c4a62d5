namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// The four PL-lines of a location: the phreatic line and the heads of PL2 to PL4.
    /// </summary>
    public enum PLLineType
    {
        /// <summary>
        /// The phreatic line.
        /// </summary>
        PL1,

        /// <summary>
        /// The head in the penetration zone above the bottom aquifer.
        /// </summary>
        PL2,

        /// <summary>
        /// The head in the bottom aquifer.
        /// </summary>
        PL3,

        /// <summary>
        /// The head in the in-between aquifer.
        /// </summary>
        PL4
    }
}
