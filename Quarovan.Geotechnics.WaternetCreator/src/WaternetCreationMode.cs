namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// How the waternet of a location is obtained.
    /// </summary>
    public enum WaternetCreationMode
    {
        /// <summary>
        /// The whole waternet (phreatic line, head lines and waternet lines) is generated.
        /// </summary>
        CreateWaternet,

        /// <summary>
        /// Only the phreatic line and the head lines are generated; the waternet lines entered by
        /// the user are kept and relinked to the new head lines by name.
        /// </summary>
        CreatePhreaticAndHeadLinesOnly,

        /// <summary>
        /// The user fills in the waternet; nothing is generated.
        /// </summary>
        FillInWaternetValues
    }
}
