using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Genetic search of single circles: the centre within the slip circle grid and the tangent
    /// level between the lowest and highest tangent line, or the circle through the fixed point
    /// when that is used.
    /// </summary>
    public class GeneticAlgorithmSingleCircleCalculation : SlidingCurvesProcessor
    {
        private readonly SlipCircle slipCircle;

        public GeneticAlgorithmSingleCircleCalculation(SlipCircle slipCircle)
        {
            this.slipCircle = slipCircle;
        }

        protected override void Search()
        {
            SlipCircleGrid grid = slipCircle.SlipCircleGrid;
            GeometryPoint fixedPoint = slipCircle.SlipCircleFixedPoint.UseFixedPoint ? slipCircle.SlipCircleFixedPoint.FixedGeometryPoint : null;
            List<double> tangentLevels = fixedPoint != null ? new List<double> { double.NaN } : GetTangentLevels(slipCircle.SlipCircleTangentLine);
            if (tangentLevels.Count == 0)
            {
                return;
            }
            double tangentLow = tangentLevels.Min();
            double tangentHigh = tangentLevels.Max();
            var geneticAlgorithm = new GeneticAlgorithm(StabilityModel.GeneticAlgorithmOptions);
            geneticAlgorithm.Minimize(3, genes =>
            {
                SlidingCircle circle = CreateSlidingCircle(
                    grid.GridXLeft + genes[0] * (grid.GridXRight - grid.GridXLeft),
                    grid.GridZBottom + genes[1] * (grid.GridZTop - grid.GridZBottom),
                    tangentLow + genes[2] * (tangentHigh - tangentLow),
                    fixedPoint);
                return circle != null ? Evaluate(circle) : double.MaxValue;
            });
        }
    }
}
