namespace Quarovan.MStab
{

    /// <summary>
    /// Short or long stability report; ShortReport comes first, so it is this enum's default value.
    /// </summary>
    public enum ReportType { ShortReport, LongReport };

    /// <summary>
    /// Categories for project properties
    /// </summary>
    public enum ProjectPropertyCategory
    {
        /// <summary>
        /// Project identification category
        /// </summary>
        ProjectIdentification,

        /// <summary>
        /// Inputs category
        /// </summary>
        ViewInputs,

        /// <summary>
        /// Results category
        /// </summary>
        Results
    }
}
