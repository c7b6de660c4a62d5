using System.Collections.Generic;
using System.Linq;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Genetic search of Uplift-Van dual circles: the left centre within the left grid, the right
    /// centre within the right grid and the tangent level between the lowest and highest tangent
    /// line of the model's Uplift-Van slip plane.
    /// </summary>
    public class GeneticAlgorithmDualCircleCalculation : SlidingCurvesProcessor
    {
        private readonly SlipPlaneUpliftVan upliftVan;

        public GeneticAlgorithmDualCircleCalculation(StabilityModel stabilityModel)
        {
            upliftVan = stabilityModel.SlipPlaneUpliftVan;
        }

        protected override void Search()
        {
            List<double> tangentLevels = GetTangentLevels(upliftVan.SlipPlaneTangentLine);
            if (tangentLevels.Count == 0)
            {
                return;
            }
            double tangentLow = tangentLevels.Min();
            double tangentHigh = tangentLevels.Max();
            SlipCircleGrid left = upliftVan.SlipPlaneLeftGrid;
            SlipCircleGrid right = upliftVan.SlipPlaneRightGrid;
            var geneticAlgorithm = new GeneticAlgorithm(StabilityModel.GeneticAlgorithmOptions);
            geneticAlgorithm.Minimize(5, genes =>
            {
                SlidingDualCircle dualCircle = CreateSlidingDualCircle(
                    left.GridXLeft + genes[0] * (left.GridXRight - left.GridXLeft),
                    left.GridZBottom + genes[1] * (left.GridZTop - left.GridZBottom),
                    right.GridXLeft + genes[2] * (right.GridXRight - right.GridXLeft),
                    right.GridZBottom + genes[3] * (right.GridZTop - right.GridZBottom),
                    tangentLow + genes[4] * (tangentHigh - tangentLow));
                return dualCircle != null ? Evaluate(dualCircle) : double.MaxValue;
            });
        }
    }
}
