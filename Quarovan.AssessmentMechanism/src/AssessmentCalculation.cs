namespace Quarovan.AssessmentMechanism
{
    /// <summary>
    /// Performs a failure mode calculation.
    /// </summary>
    public abstract class AssessmentCalculation
    {
        /// <summary>
        /// Performs the calculation. Calculation results are reported in <see cref="AssessmentCalculationResult"/>.
        /// </summary>
        public abstract AssessmentCalculationResult Execute(DikeLocationInfo dikeLocationInfo);
    }
}
