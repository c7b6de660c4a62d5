using System.Collections.Generic;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// The centres of a slip circle grid for a grid search; the grid can be moved one grid step
    /// towards the edge on which the best centre lies.
    /// </summary>
    internal class MovableGrid
    {
        private readonly SlipCircleGrid grid;
        private double xOffset;
        private double zOffset;

        public MovableGrid(SlipCircleGrid grid)
        {
            this.grid = grid;
            XCoordinates = GetCoordinates(grid.GridXLeft, grid.GridXRight, grid.XIntervalNumber);
            ZCoordinates = GetCoordinates(grid.GridZBottom, grid.GridZTop, grid.ZIntervalNumber);
        }

        public List<double> XCoordinates { get; private set; }

        public List<double> ZCoordinates { get; private set; }

        public bool IsMoved
        {
            get { return xOffset != 0 || zOffset != 0; }
        }

        /// <summary>
        /// Moves the grid one step left, right, down or up when the centre (i, j) lies on that
        /// edge; false when it lies inside, so the grid stays.
        /// </summary>
        public bool MoveTowards(int i, int j)
        {
            double dx = GetStep(XCoordinates, i);
            double dz = GetStep(ZCoordinates, j);
            if (dx == 0 && dz == 0)
            {
                return false;
            }
            xOffset += dx;
            zOffset += dz;
            XCoordinates = GetCoordinates(grid.GridXLeft + xOffset, grid.GridXRight + xOffset, grid.XIntervalNumber);
            ZCoordinates = GetCoordinates(grid.GridZBottom + zOffset, grid.GridZTop + zOffset, grid.ZIntervalNumber);
            return true;
        }

        public SlipCircleGrid CreateMovedGrid()
        {
            return new SlipCircleGrid
            {
                GridXLeft = grid.GridXLeft + xOffset,
                GridXRight = grid.GridXRight + xOffset,
                GridZBottom = grid.GridZBottom + zOffset,
                GridZTop = grid.GridZTop + zOffset,
                GridXNumber = grid.GridXNumber,
                GridZNumber = grid.GridZNumber
            };
        }

        private static double GetStep(List<double> coordinates, int index)
        {
            if (coordinates.Count < 2)
            {
                return 0;
            }
            if (index == 0)
            {
                return coordinates[0] - coordinates[1];
            }
            if (index == coordinates.Count - 1)
            {
                return coordinates[index] - coordinates[index - 1];
            }
            return 0;
        }

        private static List<double> GetCoordinates(double first, double last, int intervals)
        {
            var coordinates = new List<double> { first };
            for (int i = 1; i <= intervals; i++)
            {
                coordinates.Add(first + i * (last - first) / intervals);
            }
            return coordinates;
        }
    }
}
