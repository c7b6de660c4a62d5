using System.Linq;
using Quarovan.Geometry;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Accepts a curve only when it cuts off a sliding mass from the geometry: its end points lie
    /// within the surface line, the left one left of the right one, and its slices hold soil.
    /// </summary>
    public class SlidingCurveWithGeometryValidator : ISlidingCurveValidator
    {
        private readonly GeometryPointString surfaceLine;

        public SlidingCurveWithGeometryValidator(GeometryPointString surfaceLine)
        {
            this.surfaceLine = surfaceLine;
        }

        public bool IsValid(SlidingCurve slidingCurve)
        {
            if (slidingCurve.LeftPoint == null || slidingCurve.RightPoint == null || slidingCurve.Slices.Count == 0)
            {
                return false;
            }
            double left = slidingCurve.LeftPoint.X;
            double right = slidingCurve.RightPoint.X;
            return left < right &&
                   left >= surfaceLine.GetMinX() - Constants.CGeoAccu &&
                   right <= surfaceLine.GetMaxX() + Constants.CGeoAccu &&
                   slidingCurve.Slices.Sum(s => (s.ZCenterTop - s.ZCenterBottom) * s.Width) > 0;
        }

        public bool SlicesMustBeFilled()
        {
            return false;
        }
    }
}
