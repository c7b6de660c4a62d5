using System.Collections.Generic;
using System.Linq;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability.Calculation.Levenberg;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Levenberg-Marquardt search of Uplift-Van dual circles: both centres and the tangent level
    /// move from the middles of the left grid, the right grid and the tangent lines to a local
    /// minimum of the safety factor.
    /// </summary>
    public class LevenbergMarquardtDualCircleCalculation : SlidingCurvesProcessor, IFittingCalculation
    {
        private readonly SlipPlaneUpliftVan upliftVan;

        public LevenbergMarquardtDualCircleCalculation(StabilityModel stabilityModel)
        {
            upliftVan = stabilityModel.SlipPlaneUpliftVan;
        }

        /// <summary>
        /// The safety factor of the dual circle (left x, left z, right x, right z, tangent level);
        /// double.MaxValue, which has no finite square, for an invalid one.
        /// </summary>
        public double[] ComputeFittingResult(double[] parameters)
        {
            SlidingDualCircle dualCircle = CreateSlidingDualCircle(parameters[0], parameters[1], parameters[2], parameters[3], parameters[4]);
            double safetyFactor = dualCircle != null ? Evaluate(dualCircle) : double.MaxValue;
            return new[] { safetyFactor };
        }

        protected override void Search()
        {
            List<double> tangentLevels = GetTangentLevels(upliftVan.SlipPlaneTangentLine);
            if (tangentLevels.Count == 0)
            {
                return;
            }
            SlipCircleGrid left = upliftVan.SlipPlaneLeftGrid;
            SlipCircleGrid right = upliftVan.SlipPlaneRightGrid;
            var start = new[]
            {
                0.5 * (left.GridXLeft + left.GridXRight), 0.5 * (left.GridZBottom + left.GridZTop),
                0.5 * (right.GridXLeft + right.GridXRight), 0.5 * (right.GridZBottom + right.GridZTop),
                0.5 * (tangentLevels.Min() + tangentLevels.Max())
            };
            try
            {
                new LevenbergMarquardtSolver(this, StabilityModel.LevenbergMarquardtOptions).Minimize(start);
            }
            catch (LevenbergMarquardtException exception)
            {
                LogManager.Add(new LogMessage(LogMessageType.Warning, this, exception.Message));
            }
        }
    }
}
