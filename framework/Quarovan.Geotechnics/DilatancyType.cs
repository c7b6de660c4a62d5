namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The dilatancy angle of a soil relative to its friction angle.
    /// </summary>
    public enum DilatancyType
    {
        /// <summary>
        /// Dilatancy equals the friction angle.
        /// </summary>
        Associated,

        /// <summary>
        /// Zero dilatancy.
        /// </summary>
        Constant,

        /// <summary>
        /// Dilatancy equals minus the friction angle.
        /// </summary>
        Nonassociated
    }
}
