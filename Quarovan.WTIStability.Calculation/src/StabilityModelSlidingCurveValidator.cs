/*
 * Checks a sliding curve against a single stability model supplied at construction. IsValid reads
 * that model's slip-plane constraints and geometry limits anew on every call. Depth and length
 * constraints of 0.001 or less count as switched off and are skipped.
 */
namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Accepts a sliding curve only if it meets the model's minimum slip-plane depth and length,
    /// and its end points lie within the geometry's horizontal limits. Checks stop at the first
    /// failure.
    /// </summary>
    public class StabilityModelSlidingCurveValidator : ISlidingCurveValidator
    {
        private StabilityModel stabilityModel;

        public StabilityModelSlidingCurveValidator(StabilityModel stabilityModel)
        {
            this.stabilityModel = stabilityModel;
        }
        /// <summary>
        /// Checks whether the sliding curve is valid
        /// </summary>
        /// <param name="slidingCurve"></param>
        /// <returns></returns>
        public bool IsValid(SlidingCurve slidingCurve)
        {
            #region SlipPlaneMinDepth
            if (this.stabilityModel.SlipPlaneConstraints.SlipPlaneMinDepth > 0.001)
            {
                bool depthCheck = false;
                foreach (Slice slice in slidingCurve.Slices)
                {
                    // One slice whose centre height exceeds the minimum depth by more than 0.001
                    // is enough to pass; with a minimum of 2.0, some slice needs ZCenterTop minus
                    // ZCenterBottom above 2.001. A curve with no slices fails.
                    if ((slice.ZCenterTop - slice.ZCenterBottom) > (this.stabilityModel.SlipPlaneConstraints.SlipPlaneMinDepth + 0.001))
                    {

                        depthCheck = true;
                        break;
                    }
                }
                if (depthCheck == false)
                {
                    return false;
                }
            }
            #endregion

            #region SlipPlaneMinLength
            if (this.stabilityModel.SlipPlaneConstraints.SlipPlaneMinLength > 0.001)
            {
                double length = 0;
                foreach (Slice slice in slidingCurve.Slices)
                {
                    length += slice.ArcLength;
                }
                // The summed arc length must strictly exceed the minimum, so with a minimum of 10
                // a curve of exactly 10 is rejected, and a curve with no slices (length 0) always
                // fails.
                if (this.stabilityModel.SlipPlaneConstraints.SlipPlaneMinLength >= length)
                {
                    return false;
                }
            }
            #endregion

            #region Left of Left Boundary
            // Both boundary checks are inclusive, so end points lying exactly on Geometry.Left or
            // Geometry.Right are accepted.
            bool leftBoundaryValid = slidingCurve.LeftPoint.X >= this.stabilityModel.Geometry.Left;
            if (!leftBoundaryValid) { return false; }
            #endregion

            #region Right of Right Boundary
            bool rightBoundaryValid = slidingCurve.RightPoint.X <= this.stabilityModel.Geometry.Right;
            if (!rightBoundaryValid) { return false; }
            #endregion

            return true;
        }

        public bool SlicesMustBeFilled()
        {
            // Constant answer, independent of the model.
            return false;
        }
    }
}
