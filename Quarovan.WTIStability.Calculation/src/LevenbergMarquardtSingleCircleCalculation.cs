using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability.Calculation.Levenberg;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Levenberg-Marquardt search of single circles: the centre and tangent level (or only the
    /// centre, with the fixed point) move from the middle of the slip circle grid and of the
    /// tangent lines to a local minimum of the safety factor.
    /// </summary>
    public class LevenbergMarquardtSingleCircleCalculation : SlidingCurvesProcessor, IFittingCalculation
    {
        private readonly SlipCircle slipCircle;
        private GeometryPoint fixedPoint;

        public LevenbergMarquardtSingleCircleCalculation(SlipCircle slipCircle)
        {
            this.slipCircle = slipCircle;
        }

        /// <summary>
        /// The safety factor of the circle (x, z, tangent level); double.MaxValue, which has no
        /// finite square, for an invalid circle.
        /// </summary>
        public double[] ComputeFittingResult(double[] parameters)
        {
            SlidingCircle circle = CreateSlidingCircle(parameters[0], parameters[1], fixedPoint == null ? parameters[2] : double.NaN, fixedPoint);
            double safetyFactor = circle != null ? Evaluate(circle) : double.MaxValue;
            return new[] { safetyFactor };
        }

        protected override void Search()
        {
            SlipCircleGrid grid = slipCircle.SlipCircleGrid;
            fixedPoint = slipCircle.SlipCircleFixedPoint.UseFixedPoint ? slipCircle.SlipCircleFixedPoint.FixedGeometryPoint : null;
            var start = new List<double> { 0.5 * (grid.GridXLeft + grid.GridXRight), 0.5 * (grid.GridZBottom + grid.GridZTop) };
            if (fixedPoint == null)
            {
                List<double> tangentLevels = GetTangentLevels(slipCircle.SlipCircleTangentLine);
                if (tangentLevels.Count == 0)
                {
                    return;
                }
                start.Add(0.5 * (tangentLevels.Min() + tangentLevels.Max()));
            }
            try
            {
                new LevenbergMarquardtSolver(this, StabilityModel.LevenbergMarquardtOptions).Minimize(start.ToArray());
            }
            catch (LevenbergMarquardtException exception)
            {
                LogManager.Add(new LogMessage(LogMessageType.Warning, this, exception.Message));
            }
        }
    }
}
