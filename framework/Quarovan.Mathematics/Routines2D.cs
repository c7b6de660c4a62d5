using System;
using System.Collections.Generic;

namespace Quarovan.Mathematics
{
    /// <summary>
    /// Plane geometry routines on points, segments and polygons.
    /// </summary>
    public static class Routines2D
    {
        private const double Epsilon = 1e-9;

        public static bool AreEqual(double value1, double value2, double tolerance)
        {
            return Math.Abs(value1 - value2) < tolerance;
        }

        /// <summary>
        /// True when both coordinates differ by less than the tolerance.
        /// </summary>
        public static bool AreEqual(Point2D point1, Point2D point2, double tolerance)
        {
            return AreEqual(point1.X, point2.X, tolerance) && AreEqual(point1.Y, point2.Y, tolerance);
        }

        public static double Compute2DDistance(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// The point turned about the centre by the angle (radians, counter-clockwise for a y-up
        /// plane).
        /// </summary>
        public static Point2D RotateAroundPoint(Point2D point, Point2D centre, double angle)
        {
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            double dx = point.X - centre.X;
            double dy = point.Y - centre.Y;
            return new Point2D(centre.X + dx * cos - dy * sin, centre.Y + dx * sin + dy * cos);
        }

        /// <summary>
        /// True when the point lies within (or on) the rectangle given by its x and z limits, in
        /// any order.
        /// </summary>
        public static bool IsPointInRectangularBounds(double left, double right, double top, double bottom, Point2D point)
        {
            return point.X >= Math.Min(left, right) && point.X <= Math.Max(left, right) &&
                   point.Y >= Math.Min(top, bottom) && point.Y <= Math.Max(top, bottom);
        }

        /// <summary>
        /// The centroid of the closed polygon; (NaN, NaN) when the polygon has no area.
        /// </summary>
        public static Point2D DeterminePolygonCentroid(IList<Point2D> polygon)
        {
            double area = 0;
            double cx = 0;
            double cy = 0;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                double cross = polygon[j].X * polygon[i].Y - polygon[i].X * polygon[j].Y;
                area += cross;
                cx += (polygon[j].X + polygon[i].X) * cross;
                cy += (polygon[j].Y + polygon[i].Y) * cross;
            }
            if (Math.Abs(area) < Epsilon)
            {
                return new Point2D(double.NaN, double.NaN);
            }
            return new Point2D(cx / (3 * area), cy / (3 * area));
        }

        public static bool DetermineIfPointsCoincide(Point2D point1, Point2D point2, double tolerance)
        {
            return AreEqual(point1.X, point2.X, tolerance) && AreEqual(point1.Y, point2.Y, tolerance);
        }

        /// <summary>
        /// Linear interpolation: the y at x on the line through (x1, y1) and (x2, y2).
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
        /// The point of segment (x1, y1)-(x2, y2) closest to (x, y).
        /// </summary>
        public static void GetPointOnLineClosestTo(double x, double y, double x1, double y1, double x2, double y2,
                                                   out double resultX, out double resultY)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double lengthSquared = dx * dx + dy * dy;
            double t = lengthSquared < Epsilon ? 0.0 : ((x - x1) * dx + (y - y1) * dy) / lengthSquared;
            t = Math.Max(0.0, Math.Min(1.0, t));
            resultX = x1 + t * dx;
            resultY = y1 + t * dy;
        }

        /// <summary>
        /// True when point lies on segment start-end within tolerance.
        /// </summary>
        public static bool DoesPointExistInLine(Point2D start, Point2D end, Point2D point, double tolerance)
        {
            double x;
            double y;
            GetPointOnLineClosestTo(point.X, point.Y, start.X, start.Y, end.X, end.Y, out x, out y);
            double dx = point.X - x;
            double dy = point.Y - y;
            return Math.Sqrt(dx * dx + dy * dy) <= tolerance;
        }

        /// <summary>
        /// Intersects segments p1-p2 and p3-p4. Only a crossing strictly inside both segments
        /// counts; touching at an end point or running along each other does not.
        /// </summary>
        public static LineIntersection DetermineIf2DLinesIntersectStrickly(Point2D p1, Point2D p2, Point2D p3, Point2D p4,
                                                                          ref Point2D intersectionPoint)
        {
            double dx1 = p2.X - p1.X;
            double dy1 = p2.Y - p1.Y;
            double dx2 = p4.X - p3.X;
            double dy2 = p4.Y - p3.Y;
            double denominator = dx1 * dy2 - dy1 * dx2;
            if (Math.Abs(denominator) < Epsilon)
            {
                return LineIntersection.Parallel;
            }
            double mu1 = ((p3.X - p1.X) * dy2 - (p3.Y - p1.Y) * dx2) / denominator;
            double mu2 = ((p3.X - p1.X) * dy1 - (p3.Y - p1.Y) * dx1) / denominator;
            if (mu1 <= Epsilon || mu1 >= 1 - Epsilon || mu2 <= Epsilon || mu2 >= 1 - Epsilon)
            {
                return LineIntersection.NoIntersection;
            }
            intersectionPoint = new Point2D(p1.X + mu1 * dx1, p1.Y + mu1 * dy1);
            return LineIntersection.YesIntersection;
        }

        /// <summary>
        /// Locates (x, y) relative to the closed polygon (the last point joins the first).
        /// </summary>
        public static PointInPolygon CheckIfPointIsInPolygon(IList<Point2D> polygon, double x, double y)
        {
            if (polygon == null || polygon.Count < 3)
            {
                return PointInPolygon.Outside;
            }
            var point = new Point2D(x, y);
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                Point2D a = polygon[i];
                Point2D b = polygon[j];
                if (DoesPointExistInLine(a, b, point, 1e-6))
                {
                    return PointInPolygon.OnPolygonEdge;
                }
                if ((a.Y > y) != (b.Y > y) && x < (b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside ? PointInPolygon.InsidePolygon : PointInPolygon.Outside;
        }
    }
}
