namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Accepts a curve only when its entry (left) point lies within the entry zone of the slip
    /// plane constraints, XEntryMin to XEntryMax; a limit that is NaN is not used.
    /// </summary>
    public class SlidingCurveValidator : ISlidingCurveValidator
    {
        private readonly SlipPlaneConstraints slipPlaneConstraints;

        public SlidingCurveValidator(SlipPlaneConstraints slipPlaneConstraints)
        {
            this.slipPlaneConstraints = slipPlaneConstraints;
        }

        public bool IsValid(SlidingCurve slidingCurve)
        {
            double x = slidingCurve.LeftPoint.X;
            if (!double.IsNaN(slipPlaneConstraints.XEntryMin) && x < slipPlaneConstraints.XEntryMin - Constants.CGeoAccu)
            {
                return false;
            }
            return double.IsNaN(slipPlaneConstraints.XEntryMax) || x <= slipPlaneConstraints.XEntryMax + Constants.CGeoAccu;
        }

        public bool SlicesMustBeFilled()
        {
            return false;
        }
    }
}
