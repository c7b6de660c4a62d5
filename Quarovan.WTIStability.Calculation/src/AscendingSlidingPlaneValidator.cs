namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Accepts a curve whose bottom, from left to right, only descends and then only ascends: once
    /// a slice bottom rises, no later one may fall (a single trough, no hump).
    /// </summary>
    public class AscendingSlidingPlaneValidator : ISlidingCurveValidator
    {
        public bool IsValid(SlidingCurve slidingCurve)
        {
            bool ascending = false;
            foreach (Slice slice in slidingCurve.Slices)
            {
                double rise = slice.BottomRight.Y - slice.BottomLeft.Y;
                if (rise > Constants.CGeoAccu)
                {
                    ascending = true;
                }
                else if (ascending && rise < -Constants.CGeoAccu)
                {
                    return false;
                }
            }
            return true;
        }

        public bool SlicesMustBeFilled()
        {
            return false;
        }
    }
}
