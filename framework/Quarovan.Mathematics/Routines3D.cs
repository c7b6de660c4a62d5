using System;

namespace Quarovan.Mathematics
{
    /// <summary>
    /// Space geometry routines.
    /// </summary>
    public static class Routines3D
    {
        /// <summary>
        /// Euclidean distance, the same in either order, e.g. from (0,0,0) to (1,2,2) it is 3.
        /// </summary>
        public static double Compute3DDistance(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double dz = z2 - z1;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }
}
