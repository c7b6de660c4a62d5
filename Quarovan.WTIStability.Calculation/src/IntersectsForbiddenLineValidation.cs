using System.Collections.Generic;
using Quarovan.Geometry;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Rejects a curve whose bottom crosses or touches one of the forbidden lines.
    /// </summary>
    public class IntersectsForbiddenLineValidation : ISlidingCurveValidator
    {
        private readonly List<ForbiddenLines> forbiddenLines;

        public IntersectsForbiddenLineValidation(List<ForbiddenLines> forbiddenLines)
        {
            this.forbiddenLines = forbiddenLines;
        }

        public bool IsValid(SlidingCurve slidingCurve)
        {
            foreach (ForbiddenLines forbiddenLine in forbiddenLines)
            {
                if (forbiddenLine.StartPoint == null || forbiddenLine.EndPoint == null)
                {
                    continue;
                }
                var line = new Line(forbiddenLine.StartPoint, forbiddenLine.EndPoint);
                foreach (Slice slice in slidingCurve.Slices)
                {
                    var bottom = new Line(new GeometryPoint(slice.BottomLeft.X, 0, slice.BottomLeft.Y),
                                          new GeometryPoint(slice.BottomRight.X, 0, slice.BottomRight.Y));
                    if (bottom.GetIntersectPointXZ(line) != null)
                    {
                        return false;
                    }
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
