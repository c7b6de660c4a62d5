using Quarovan.Geometry;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Rejects a curve whose bottom rises above the surface line anywhere at a slice side.
    /// </summary>
    public class SlidingPlaneBelowSurfaceLineValidator : ISlidingCurveValidator
    {
        private readonly GeometryPointString surfaceLine;

        public SlidingPlaneBelowSurfaceLineValidator(GeometryPointString surfaceLine)
        {
            this.surfaceLine = surfaceLine;
        }

        public bool IsValid(SlidingCurve slidingCurve)
        {
            foreach (Slice slice in slidingCurve.Slices)
            {
                // A bottom corner counts as above the surface only when it exceeds the surface by
                // more than CGeoAccu, so rounding noise passes. Both sides of every slice are
                // checked, and the first one above rejects the curve.
                if (slice.BottomLeft.Y > surfaceLine.GetZAtX(slice.BottomLeft.X) + Constants.CGeoAccu ||
                    slice.BottomRight.Y > surfaceLine.GetZAtX(slice.BottomRight.X) + Constants.CGeoAccu)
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
