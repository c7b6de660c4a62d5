using System;
using System.Collections.Generic;
using Quarovan.Geometry;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Plane geometry for slip surfaces: circles, segments and the surface line.
    /// </summary>
    public static class HelpFunctions
    {
        private const double Epsilon = 1e-9;

        /// <summary>
        /// The level of the lower half of the circle at x; the centre level when x lies beyond the
        /// circle.
        /// </summary>
        public static double GetZAtXOnCircle(double x, double xCentre, double zCentre, double radius)
        {
            double dx = x - xCentre;
            return zCentre - Math.Sqrt(Math.Max(0.0, radius * radius - dx * dx));
        }

        /// <summary>
        /// The level of the surface at x; where the surface has a vertical step at x, its top
        /// (top is true) or its bottom.
        /// </summary>
        public static double GetZTopOrBottomAtSurface(double x, GeometryPointString surface, bool top)
        {
            List<double> levels = surface.GetAllZatXForLine(x);
            if (levels.Count == 0)
            {
                return surface.GetZAtX(x);
            }
            double result = levels[0];
            foreach (double level in levels)
            {
                result = top ? Math.Max(result, level) : Math.Min(result, level);
            }
            return result;
        }

        /// <summary>
        /// Linear interpolation (or extrapolation) at x on the line through (x1, y1) and (x2, y2);
        /// y1 when both x are the same.
        /// </summary>
        public static double LinInpolY(double x1, double y1, double x2, double y2, double x)
        {
            if (Math.Abs(x2 - x1) < Epsilon)
            {
                return y1;
            }
            return y1 + (x - x1) * (y2 - y1) / (x2 - x1);
        }

        /// <summary>
        /// The crossings of the circle with the segment from (x1, z1) to (x2, z2), ends included:
        /// their number (0, 1 or 2) and the points, in the direction of the segment.
        /// </summary>
        public static void Intersect_Circle_line(double xMid, double zMid, double radius, double x1, double x2,
                                                 double z1, double z2, ref int count, ref double xIntersection1,
                                                 ref double zIntersection1, ref double xIntersection2,
                                                 ref double zIntersection2)
        {
            List<GeometryPoint> crossings = LineHelper.IntersectionPointsWithCircle(xMid, zMid, radius,
                new List<GeometryPoint> { new GeometryPoint(x1, 0.0, z1), new GeometryPoint(x2, 0.0, z2) });
            count = crossings.Count;
            if (count > 0)
            {
                xIntersection1 = crossings[0].X;
                zIntersection1 = crossings[0].Z;
            }
            if (count > 1)
            {
                xIntersection2 = crossings[1].X;
                zIntersection2 = crossings[1].Z;
            }
        }

        /// <summary>
        /// Whether the segments (x1, z1)-(x2, z2) and (x3, z3)-(x4, z4) cross, ends included, and
        /// where; parallel segments do not cross.
        /// </summary>
        public static bool IntersectLines(double x1, double z1, double x2, double z2, double x3, double z3,
                                          double x4, double z4, ref double x, ref double z)
        {
            double dx1 = x2 - x1;
            double dz1 = z2 - z1;
            double dx2 = x4 - x3;
            double dz2 = z4 - z3;
            double denominator = dx1 * dz2 - dz1 * dx2;
            if (Math.Abs(denominator) < Epsilon)
            {
                return false;
            }
            double t = ((x3 - x1) * dz2 - (z3 - z1) * dx2) / denominator;
            double u = ((x3 - x1) * dz1 - (z3 - z1) * dx1) / denominator;
            if (t < -Epsilon || t > 1 + Epsilon || u < -Epsilon || u > 1 + Epsilon)
            {
                return false;
            }
            x = x1 + t * dx1;
            z = z1 + t * dz1;
            return true;
        }
    }
}
