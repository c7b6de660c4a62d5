using System;
using System.Collections.Generic;
using Quarovan.Geometry;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Grid search of single circles: every centre of the slip circle grid with every tangent
    /// line, or through the fixed point when that is used. When the model allows it, the grid moves
    /// one step while its best centre lies on an edge, at most the model's number of grid moves;
    /// the grid reached is kept as the moved grid.
    /// </summary>
    public class ControlBishopCalculation : SlidingCurvesProcessor
    {
        private readonly SlipCircle slipCircle;

        public ControlBishopCalculation(SlipCircle slipCircle)
        {
            this.slipCircle = slipCircle;
        }

        protected override void Search()
        {
            GeometryPoint fixedPoint = slipCircle.SlipCircleFixedPoint.UseFixedPoint ? slipCircle.SlipCircleFixedPoint.FixedGeometryPoint : null;
            List<double> tangentLevels = fixedPoint != null ? new List<double> { double.NaN } : GetTangentLevels(slipCircle.SlipCircleTangentLine);
            var grid = new MovableGrid(slipCircle.SlipCircleGrid);
            var evaluated = new Dictionary<(double, double, double), double>();
            int moves = 0;
            while (true)
            {
                double best = double.MaxValue;
                int bestI = -1;
                int bestJ = -1;
                for (int i = 0; i < grid.XCoordinates.Count; i++)
                {
                    for (int j = 0; j < grid.ZCoordinates.Count; j++)
                    {
                        double x = grid.XCoordinates[i];
                        double z = grid.ZCoordinates[j];
                        foreach (double tangentLevel in tangentLevels)
                        {
                            var key = (Math.Round(x, 4), Math.Round(z, 4), Math.Round(tangentLevel, 4));
                            double safetyFactor;
                            if (!evaluated.TryGetValue(key, out safetyFactor))
                            {
                                SlidingCircle circle = CreateSlidingCircle(x, z, tangentLevel, fixedPoint);
                                safetyFactor = circle != null ? Evaluate(circle) : double.MaxValue;
                                evaluated.Add(key, safetyFactor);
                            }
                            if (safetyFactor < best)
                            {
                                best = safetyFactor;
                                bestI = i;
                                bestJ = j;
                            }
                        }
                    }
                }
                if (!StabilityModel.MoveGrid || moves >= StabilityModel.NumberOfGridMoves || bestI < 0 || !grid.MoveTowards(bestI, bestJ))
                {
                    break;
                }
                moves++;
            }
            if (grid.IsMoved)
            {
                slipCircle.MovedSlipCircleGrid = grid.CreateMovedGrid();
            }
        }
    }
}
