using System;
using Quarovan.Standard.Language;
using Quarovan.Standard.Logging;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Rejects a curve whose bottom bends by more than the allowed angle (degrees) between two
    /// neighbouring slices and, for a free plane, one whose interslice forces act within their
    /// slice sides at fewer than the required fraction of the sides where the method determined
    /// the point of action (not NaN). Checked on calculated slices; counts the rejections for
    /// LogEvaluations.
    /// </summary>
    public class SmoothSlidingPlaneValidator : ISlidingCurveValidator
    {
        private readonly double maxAllowedAngleBetweenSlices;
        private readonly double requiredForcePointsInSlices;
        private int evaluationCount;
        private int angleRejectionCount;
        private int forcePointRejectionCount;

        public SmoothSlidingPlaneValidator(double maxAllowedAngleBetweenSlices, double requiredForcePointsInSlices)
        {
            this.maxAllowedAngleBetweenSlices = maxAllowedAngleBetweenSlices;
            this.requiredForcePointsInSlices = requiredForcePointsInSlices;
        }

        public bool IsValid(SlidingCurve slidingCurve)
        {
            evaluationCount++;
            for (int i = 1; i < slidingCurve.Slices.Count; i++)
            {
                double bend = Math.Abs(slidingCurve.Slices[i].BottomAngle - slidingCurve.Slices[i - 1].BottomAngle) * Constants.RadianToDegree;
                if (bend > maxAllowedAngleBetweenSlices)
                {
                    angleRejectionCount++;
                    return false;
                }
            }
            if (slidingCurve is SlidingPlane)
            {
                int determined = 0;
                int inside = 0;
                for (int i = 0; i < slidingCurve.Slices.Count - 1; i++)
                {
                    Slice slice = slidingCurve.Slices[i];
                    if (!double.IsNaN(slice.RightForceY))
                    {
                        determined++;
                        if (slice.RightForceY >= slice.BottomRight.Y - Constants.CGeoAccu && slice.RightForceY <= slice.TopRight.Y + Constants.CGeoAccu)
                        {
                            inside++;
                        }
                    }
                }
                if (inside < requiredForcePointsInSlices * determined)
                {
                    forcePointRejectionCount++;
                    return false;
                }
            }
            return true;
        }

        public bool SlicesMustBeFilled()
        {
            return true;
        }

        /// <summary>
        /// Logs how many curves were checked and how many were rejected by each rule.
        /// </summary>
        public void LogEvaluations()
        {
            string message = string.Format(LocalizationManager.GetTranslatedText(this, "SmoothSlidingPlaneEvaluations"),
                                           evaluationCount, angleRejectionCount, forcePointRejectionCount);
            LogManager.Add(new LogMessage(LogMessageType.Warning, this, message));
        }
    }
}
