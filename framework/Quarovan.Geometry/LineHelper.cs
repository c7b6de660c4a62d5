using System;
using System.Collections.Generic;

namespace Quarovan.Geometry
{
    /// <summary>
    /// Intersections of polylines of geometry points with other shapes.
    /// </summary>
    public static class LineHelper
    {
        /// <summary>
        /// The crossings of the circle with the surface through points, the surface continued
        /// level for 1000 m beyond both ends, so a circle reaching past an end still cuts it.
        /// </summary>
        public static List<GeometryPoint> ExtendedSurfaceIntersectionPointsWithCircle(double centerX, double centerZ, double radius,
                                                                                      IList<GeometryPoint> points)
        {
            if (points.Count == 0)
            {
                return new List<GeometryPoint>();
            }
            const double extension = 1000;
            var extended = new List<GeometryPoint>(points);
            GeometryPoint first = points[0];
            GeometryPoint last = points[points.Count - 1];
            extended.Insert(0, new GeometryPoint(first.X - extension, 0.0, first.Z));
            extended.Add(new GeometryPoint(last.X + extension, 0.0, last.Z));
            return IntersectionPointsWithCircle(centerX, centerZ, radius, extended);
        }

        /// <summary>
        /// The crossings of the circle (centre x, z and radius) with the polyline through points,
        /// in the order of the polyline.
        /// </summary>
        public static List<GeometryPoint> IntersectionPointsWithCircle(double centerX, double centerZ, double radius,
                                                                       IList<GeometryPoint> points)
        {
            var result = new List<GeometryPoint>();
            for (int i = 0; i < points.Count - 1; i++)
            {
                GeometryPoint begin = points[i];
                GeometryPoint end = points[i + 1];
                double dx = end.X - begin.X;
                double dz = end.Z - begin.Z;
                double fx = begin.X - centerX;
                double fz = begin.Z - centerZ;
                double a = dx * dx + dz * dz;
                if (a < 1e-12)
                {
                    continue;
                }
                double b = 2 * (fx * dx + fz * dz);
                double c = fx * fx + fz * fz - radius * radius;
                double discriminant = b * b - 4 * a * c;
                if (discriminant < 0)
                {
                    continue;
                }
                double root = Math.Sqrt(discriminant);
                foreach (double t in new[] { (-b - root) / (2 * a), (-b + root) / (2 * a) })
                {
                    if (t < -1e-9 || t > 1 + 1e-9)
                    {
                        continue;
                    }
                    var crossing = new GeometryPoint(begin.X + t * dx, 0.0, begin.Z + t * dz);
                    if (result.Count == 0 || !result[result.Count - 1].LocationEquals(crossing))
                    {
                        result.Add(crossing);
                    }
                }
            }
            return result;
        }
    }
}
