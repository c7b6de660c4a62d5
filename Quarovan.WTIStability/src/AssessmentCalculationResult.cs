/*
 * Plain container for one assessment calculation's outcome: a factor of safety, a calculated flag,
 * a z-value and two sub-results.
 */
namespace Quarovan.WTIStability
{
    public class AssessmentCalculationResult
    {
        public double FactorOfSafety { get; set; }
        public bool Calculated { get; set; }
        public double ZValue { get; set; }
        public double SubResult1 { get; set; }
        public double SubResult2 { get; set; }
    }
}
