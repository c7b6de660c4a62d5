using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;

namespace Quarovan.Geotechnics.WaternetCreator
{
    public static class LineHelper
    {
        public static GeometryPoint GetIntersectPoint(Line line1, Line line2, PointType pointType)
        {
            if (pointType == PointType.Cross)
            {
                double dxl1 = line1.EndPoint.X - line1.BeginPoint.X;
                double dzl1 = line1.EndPoint.Z - line1.BeginPoint.Z;
                double dxl2 = line2.EndPoint.X - line2.BeginPoint.X;
                double dzl2 = line2.EndPoint.Z - line2.BeginPoint.Z;
                double d = (dxl1 * dzl2) - (dzl1 * dxl2);
                if (Math.Abs(d) > 0)
                {
                    double i = ((dxl2 * (line1.BeginPoint.Z - line2.BeginPoint.Z)) - (dzl2 * (line1.BeginPoint.X - line2.BeginPoint.X))) / d;
                    if (i >= 0 && i <= 1)
                    {
                        double j = ((dxl1 * (line1.BeginPoint.Z - line2.BeginPoint.Z)) - (dzl1 * (line1.BeginPoint.X - line2.BeginPoint.X))) / d;
                        if (j >= 0 && j <= 1)
                        {
                            return new GeometryPoint(line1.BeginPoint.X + (i * dxl1), 0, line1.BeginPoint.Z + (i * dzl1));
                        }
                    }
                }
                return new GeometryPoint(double.NaN, 0, double.NaN);
            }

            if (pointType == PointType.X_Y)
            {
                double dxl1 = line1.EndPoint.X - line1.BeginPoint.X;
                double dyl1 = line1.EndPoint.Y - line1.BeginPoint.Y;
                double dxl2 = line2.EndPoint.X - line2.BeginPoint.X;
                double dyl2 = line2.EndPoint.Y - line2.BeginPoint.Y;
                double d = (dxl1 * dyl2) - (dyl1 * dxl2);
                if (Math.Abs(d) > 0)
                {
                    double i = ((dxl2 * (line1.BeginPoint.Y - line2.BeginPoint.Y)) - (dyl2 * (line1.BeginPoint.X - line2.BeginPoint.X))) / d;
                    if (i >= 0 && i <= 1)
                    {
                        double j = ((dxl1 * (line1.BeginPoint.Y - line2.BeginPoint.Y)) - (dyl1 * (line1.BeginPoint.X - line2.BeginPoint.X))) / d;
                        if (j >= 0 && j <= 1)
                        {
                            return new GeometryPoint(line1.BeginPoint.X + (i * dxl1), line1.BeginPoint.Y + (i * dyl1), 0);
                        }
                    }
                }
                return new GeometryPoint(double.NaN, double.NaN, 0);
            }
            return new GeometryPoint(double.NaN, double.NaN, double.NaN);
        }

        public static GeometryPoint GetIntersectPoint(GeometryPoint p1, GeometryPoint p2, GeometryPoint p3, GeometryPoint p4)
        {
            return IntersectionPoint(p1, p2, p3, p4);
        }

        public static double GetSlope(GeometryPoint point1, GeometryPoint point2)
        {
            return  (Math.Abs(point1.X - point2.X) > 0) ? ((point1.Z - point2.Z) / (point1.X - point2.X)) : 0;
        }

        /// <summary>
        /// Calculates the intersection point between two geometrical lines
        /// </summary>
        public static GeometryPoint IntersectionPoint(this Line thisLine, Line otherLine)
        {
            return IntersectionPoint(thisLine.BeginPoint, thisLine.EndPoint, otherLine.BeginPoint, otherLine.EndPoint);
        }

        /// <summary>
        /// Calculates the intersection point between two geometrical lines
        /// </summary>
        /// <param name="p1">The begin point of the first geometrical line</param>
        /// <param name="p2">The end point of the first geometrical line</param>
        /// <param name="p3">The begin point of the second geometrical line</param>
        /// <param name="p4">The end point of the second geometrical line</param>
        public static GeometryPoint IntersectionPoint(GeometryPoint p1, GeometryPoint p2, GeometryPoint p3,
                                                      GeometryPoint p4)
        {
            if (p1 == null)
            {
                throw new ArgumentNullException("p1", "The point is null or empty which is not allowed");
            }
            if (p2 == null)
            {
                throw new ArgumentNullException("p2", "The point is null or empty which is not allowed");
            }
            if (p3 == null)
            {
                throw new ArgumentNullException("p3", "The point is null or empty which is not allowed");
            }
            if (p4 == null)
            {
                throw new ArgumentNullException("p4", "The point is null or empty which is not allowed");
            }
            if (p1.LocationEquals(p3))
            {
                return (new GeometryPoint { X = p1.X, Z = p1.Z });
            }
            if (p1.LocationEquals(p4))
            {
                return (new GeometryPoint { X = p1.X, Z = p1.Z });
            }
            if (p2.LocationEquals(p3))
            {
                return (new GeometryPoint { X = p2.X, Z = p2.Z });
            }
            if (p2.LocationEquals(p4))
            {
                return (new GeometryPoint { X = p4.X, Z = p4.Z });
            }

            double mu1, mu2;

            mu1 = (p1.X * (p4.Z - p3.Z) + p3.X * (p1.Z - p4.Z) + p4.X * (p3.Z - p1.Z))/((p2.Z - p1.Z)*(p4.X - p3.X) - (p2.X - p1.X)*(p4.Z - p3.Z));
            mu2 = (p1.X * (p3.Z - p2.Z) + p2.X * (p1.Z - p3.Z) + p3.X * (p2.Z - p1.Z)) / ((p4.Z - p3.Z) * (p2.X - p1.X) - (p4.X - p3.X) * (p2.Z - p1.Z));

            double x1 = p1.X + mu1 * (p2.X - p1.X);
            double z1 = p3.Z + mu2 * (p4.Z - p3.Z);

            return new GeometryPoint { X = x1, Z = z1 };
        }

        /// <summary>
        /// Determines the position of a point relative to a polyline in the XZ plane
        /// </summary>
        /// <param name="point"></param>
        /// <param name="points"></param>
        public static PLLinePointPositionXzType PositionXzOfPointRelatedToPLLine(GeometryPoint point, IList<GeometryPoint> points)
        {
            if (point.X < points[0].X || point.X > points[points.Count - 1].X)
            {
                return PLLinePointPositionXzType.BeyondPLLine;
            }
            double z = ZFromX(point.X, points);
            if (Math.Abs(point.Z - z) < 0.001)
            {
                return PLLinePointPositionXzType.OnPLLine;
            }
            if (point.Z > z)
            {
                return PLLinePointPositionXzType.AbovePLLine;
            }
            return PLLinePointPositionXzType.BelowPLLine;
        }

        /// <summary>
        /// Gets the z coordinate from the X coordinate from a polyline 
        /// </summary>
        public static double ZFromX(double X, IList<GeometryPoint> points)
        {
            return YZFromX(X, points, PointType.Cross);
        }


        /// <summary>
        /// Checks if x values per point have an ascending out come
        /// </summary>
        public static bool IsXAscending(IList<GeometryPoint> points)
        {
            var result = true;
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (points[i + 1].X < points[i].X)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// Searches for coinsiding points and deletes the duplicates
        /// </summary>
        /// <param name="points"></param>
        /// <param name="tolerance"></param>
        public static void DeleteCoinsidingPoints(IList<GeometryPoint> points, double tolerance)
        {
            var deleteList = new List<int>(); //to find and remove duplicate points
            for (int i = points.Count - 1; i > 0; i--)
            {
                for (int l = i - 1; l >= 0; l--)
                {
                    if (points[i].LocationEquals(points[l], tolerance))
                    {
                        {
                            deleteList.Add(l);
                        }
                    }
                }
            }

            var indices = deleteList.Distinct().OrderByDescending(index => index).ToList();
            for (int i = 0; i < indices.Count; i++)
            {
                points.RemoveAt(indices[i]);
            }
        }

        /// <summary>
        /// Ensures that a point at location X exists in points list and returns this point.
        /// If point does not exist it is inserted.
        /// </summary>
        public static GeometryPoint EnsurePointAtX(double X, IList<GeometryPoint> points, double tolerance)
        {
            var point = GetPointAtX(X, points, tolerance);
            if (point == null)
            {
                point = InsertPointAtX(X, points);
            }
            return point;
        }

        /// <summary>
        /// Gets the point at location X
        /// </summary>
        public static GeometryPoint GetPointAtX(double X, IList<GeometryPoint> points, double tolerance)
        {
            return points
                .Cast<GeometryPoint>()
                .Where(point => (Math.Abs(point.X - X) < tolerance))
                .FirstOrDefault();
        }

        /// <summary>
        /// Gets all points between startX and endX ordered by location X, startX and endX not included
        /// Throws exception when endX smaller than startX
        /// </summary>
        public static IEnumerable<GeometryPoint> GetPointSegmentBetween(double startX, double endX, IList<GeometryPoint> points)
        {
            if (endX < startX)
                throw new ArgumentException("End value is smaller then the start value");
            return PointsOrderdByX(points).Where(point => point != null && ((point.X > startX) && (point.X < endX))).OrderBy(point => point.X);
        }

        /// <summary>
        /// Removes all points after the start index from the geometrypointstring
        /// </summary>
        /// <param name="pointString"></param>
        /// <param name="startIndex"></param>
        public static void RemoveAllPointsOfGeometryPointStringAfterIndex(GeometryPointString pointString, int startIndex)
        {
            for (int i = pointString.Points.Count - 1; i > startIndex; i--)
            {
                pointString.Points.RemoveAt(i);
            }
        }

        /// <summary>
        /// Calculates the Y or Z coordinate for a given X coordinate on a polyline, 
        /// return value depend on input value
        /// </summary>
        private static double YZFromX(double X, IList<GeometryPoint> points, PointType pointType)
        {
            if (!IsXAscending(points))
            {
                throw new Exception("Interpolation only possible with ascending polyline");
            }

            double result = 0;
            if (X <= points[0].X)
            {
                result = (pointType == PointType.Cross) ? points[0].Z : points[0].Y;
            }
            else if (X >= points[points.Count - 1].X)
            {
                result = (pointType == PointType.Cross) ? points[points.Count - 1].Z : points[points.Count - 1].Y;
            }
            else
            {
                for (int i = 0; i < points.Count - 1; i++)
                {
                    if (X > points[i].X && X <= points[i + 1].X)
                    {
                        double p = (X - points[i].X) / (points[i + 1].X - points[i].X);
                        if (pointType == PointType.Cross)
                        {
                            result = points[i].Z + (p * (points[i + 1].Z - points[i].Z));
                            break;
                        }
                        result = points[i].Y + (p * (points[i + 1].Y - points[i].Y));
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts a point at the location X int the points list
        /// </summary>
        private static GeometryPoint InsertPointAtX(double X, IList<GeometryPoint> points)
        {
            var point = new GeometryPoint();
            point.X = X;
            try
            {
                var insertPoint = points.Cast<GeometryPoint>().Where(p => p.X > X).First();
                points.Insert(points.IndexOf(insertPoint), point);
            }
            catch
            {
                points.Add(point);
            }
            return point;
        }

        /// <summary>
        /// Orders the point, based on the X property
        /// </summary>
        private static IEnumerable<GeometryPoint> PointsOrderdByX(IList<GeometryPoint> points)
        {
            return points.OrderBy(p => p.X);
        }
    }

}
