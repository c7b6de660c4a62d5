namespace Quarovan.Standard
{
    /// <summary>
    /// The outcome of a calculation run or of one of its steps.
    /// </summary>
    public enum CalculationResult
    {
        /// <summary>
        /// Not calculated yet.
        /// </summary>
        Unknown,

        Success,

        /// <summary>
        /// The run ended without a valid result.
        /// </summary>
        Failed,

        /// <summary>
        /// The engine failed with an exception or was not available.
        /// </summary>
        InternalError,

        /// <summary>
        /// The user stopped the run.
        /// </summary>
        Aborted,

        NoInput,

        /// <summary>
        /// No project was loaded, so nothing ran.
        /// </summary>
        NoRun,

        /// <summary>
        /// The run did not produce its results.
        /// </summary>
        NotFinished
    }
}
