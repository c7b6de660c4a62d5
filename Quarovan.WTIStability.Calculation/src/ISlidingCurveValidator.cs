/*
 * Contract for accepting or rejecting a sliding curve and reporting slice-filling needs.
 */
namespace Quarovan.WTIStability.Calculation
{
    public interface ISlidingCurveValidator
    {
        bool IsValid(SlidingCurve slidingCurve);

        bool SlicesMustBeFilled();
    }
}
