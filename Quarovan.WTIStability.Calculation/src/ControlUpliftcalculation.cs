using System;
using System.Collections.Generic;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Grid search of Uplift-Van dual circles: every centre of the left grid with every centre of
    /// the right grid and every tangent line of the model's Uplift-Van slip plane. When the model
    /// allows it, a grid moves one step while the best centre lies on its edge, at most the
    /// model's number of grid moves.
    /// </summary>
    public class ControlUpliftcalculation : SlidingCurvesProcessor
    {
        protected override void Search()
        {
            SlipPlaneUpliftVan upliftVan = StabilityModel.SlipPlaneUpliftVan;
            List<double> tangentLevels = GetTangentLevels(upliftVan.SlipPlaneTangentLine);
            var leftGrid = new MovableGrid(upliftVan.SlipPlaneLeftGrid);
            var rightGrid = new MovableGrid(upliftVan.SlipPlaneRightGrid);
            var evaluated = new Dictionary<(double, double, double, double, double), double>();
            int moves = 0;
            while (true)
            {
                double best = double.MaxValue;
                var bestIndices = new int[] { -1, -1, -1, -1 };
                for (int li = 0; li < leftGrid.XCoordinates.Count; li++)
                {
                    for (int lj = 0; lj < leftGrid.ZCoordinates.Count; lj++)
                    {
                        for (int ri = 0; ri < rightGrid.XCoordinates.Count; ri++)
                        {
                            for (int rj = 0; rj < rightGrid.ZCoordinates.Count; rj++)
                            {
                                foreach (double tangentLevel in tangentLevels)
                                {
                                    double safetyFactor = Evaluate(evaluated, leftGrid.XCoordinates[li], leftGrid.ZCoordinates[lj],
                                                                   rightGrid.XCoordinates[ri], rightGrid.ZCoordinates[rj], tangentLevel);
                                    if (safetyFactor < best)
                                    {
                                        best = safetyFactor;
                                        bestIndices = new[] { li, lj, ri, rj };
                                    }
                                }
                            }
                        }
                    }
                }
                if (!StabilityModel.MoveGrid || moves >= StabilityModel.NumberOfGridMoves || bestIndices[0] < 0)
                {
                    break;
                }
                bool leftMoved = leftGrid.MoveTowards(bestIndices[0], bestIndices[1]);
                bool rightMoved = rightGrid.MoveTowards(bestIndices[2], bestIndices[3]);
                if (!leftMoved && !rightMoved)
                {
                    break;
                }
                moves++;
            }
        }

        private double Evaluate(Dictionary<(double, double, double, double, double), double> evaluated,
                                double xLeft, double zLeft, double xRight, double zRight, double tangentLevel)
        {
            var key = (Math.Round(xLeft, 4), Math.Round(zLeft, 4), Math.Round(xRight, 4), Math.Round(zRight, 4), Math.Round(tangentLevel, 4));
            double safetyFactor;
            if (!evaluated.TryGetValue(key, out safetyFactor))
            {
                SlidingDualCircle dualCircle = CreateSlidingDualCircle(xLeft, zLeft, xRight, zRight, tangentLevel);
                safetyFactor = dualCircle != null ? Evaluate(dualCircle) : double.MaxValue;
                evaluated.Add(key, safetyFactor);
            }
            return safetyFactor;
        }
    }
}
