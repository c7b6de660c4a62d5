namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Represents the sliding method.
    /// </summary>
    public enum StabilityMethod
    {
        /// <summary>
        /// The Bishop method.
        /// </summary>
        Bishop,

        /// <summary>
        /// The Spencer method.
        /// </summary>
        Spencer,

        /// <summary>
        /// The UpliftVan method.
        /// </summary>
        UpliftVan
    }
}
