/*
 * Finds where two line segments cross in either the XZ or the XY plane, and removes points from a
 * list in place when they match another point within a tolerance. The two static helpers share no
 * state.
 */
using Quarovan.Geometry;
using System;
using System.Collections.Generic;

namespace Quarovan.WaternetCreator
{
    /// <summary>
    /// Class with utilty functions for Lines
    /// </summary>
    public static class LineHelper
    {
        /// <summary>
        /// Gets the intersection point of 2 lines
        /// </summary>
        /// <param name="line1">The line1.</param>
        /// <param name="line2">The line2.</param>
        /// <param name="pointType">Type of the point.</param>
        /// <returns>GeometryPoint of intersection point</returns>
        public static GeometryPoint GetIntersectPoint(Line line1, Line line2, PointType pointType)
        {
            // Both plane branches use the same formula, and the coordinate outside the chosen
            // plane is set to 0.0 in the result.
            if (pointType == PointType.Xz)
            {
                double deltax1 = line1.EndPoint.X - line1.BeginPoint.X;
                double deltaz1 = line1.EndPoint.Z - line1.BeginPoint.Z;
                double deltax2 = line2.EndPoint.X - line2.BeginPoint.X;
                double deltaz2 = line2.EndPoint.Z - line2.BeginPoint.Z;
                // delta is the cross product of the two direction vectors. It is zero for parallel
                // or collinear segments, and when a segment has zero length, so those cases fall
                // through to the NaN result.
                double delta = (deltax1 * deltaz2) - (deltaz1 * deltax2);
                if (Math.Abs(delta) > 0.0)
                {
                    // lambda is the position along line1 and mue the position along line2. Both
                    // must lie in [0,1], endpoints included. Example: line1 (0,0)-(2,2) and line2
                    // (0,2)-(2,0) give delta -8, lambda 0.5 and mue 0.5, so the result is (1,0,1).
                    double lambda = ((deltax2 * (line1.BeginPoint.Z - line2.BeginPoint.Z)) - (deltaz2 * (line1.BeginPoint.X - line2.BeginPoint.X))) / delta;

                    if (lambda >= 0.0 && lambda <= 1.0)
                    {
                        double mue = ((deltax1 * (line1.BeginPoint.Z - line2.BeginPoint.Z)) - (deltaz1 * (line1.BeginPoint.X - line2.BeginPoint.X))) / delta;
                        if (mue >= 0.0 && mue <= 1.0)
                        {
                            return new GeometryPoint(line1.BeginPoint.X + (lambda * deltax1), 0.0, line1.BeginPoint.Z + (lambda * deltaz1));
                        }
                    }
                }

                // NaN marks "no intersection". Callers must test with double.IsNaN, because NaN
                // never compares equal.
                return new GeometryPoint(Double.NaN, 0.0, Double.NaN);
            }
            else if (pointType == PointType.XY)
            {
                double deltax1 = line1.EndPoint.X - line1.BeginPoint.X;
                // In this branch the variables named with z hold Y differences.
                double deltaz1 = line1.EndPoint.Y - line1.BeginPoint.Y;
                double deltax2 = line2.EndPoint.X - line2.BeginPoint.X;
                double deltaz2 = line2.EndPoint.Y - line2.BeginPoint.Y;
                double delta = (deltax1 * deltaz2) - (deltaz1 * deltax2);
                if (Math.Abs(delta) > 0.0)
                {
                    double lambda = ((deltax2 * (line1.BeginPoint.Y - line2.BeginPoint.Y)) - (deltaz2 * (line1.BeginPoint.X - line2.BeginPoint.X))) / delta;
                    if (lambda >= 0.0 && lambda <= 1.0)
                    {
                        double mue = ((deltax1 * (line1.BeginPoint.Y - line2.BeginPoint.Y)) - (deltaz1 * (line1.BeginPoint.X - line2.BeginPoint.X))) / delta;
                        if (mue >= 0.0 && mue <= 1.0)
                        {
                            return new GeometryPoint(line1.BeginPoint.X + (lambda * deltax1), line1.BeginPoint.Y + (lambda * deltaz1), 0.0);
                        }
                    }
                }

                return new GeometryPoint(Double.NaN, Double.NaN, 0.0);
            }
            else
            {
                // Any other point type yields all NaN.
                return new GeometryPoint(Double.NaN, Double.NaN, Double.NaN);
            }
        }

        /// <summary>
        /// Deletes the coinsiding points.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="tolerance">The tolerance.</param>
        public static void DeleteCoinsidingPoints(IList<GeometryPoint> points, double tolerance)
        {
            List<int> pointIndexToRemove = new List<int>();

            for (int i = points.Count - 1; i > 0; i--)
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    // For each matching pair, the earlier index j is marked. The last point of
                    // each group survives: for A, B, A' with A' near A, the result is B, A'. The
                    // Contains check keeps each index listed once.
                    if (points[i].LocationEquals(points[j], tolerance) && !pointIndexToRemove.Contains(j))
                    {
                        pointIndexToRemove.Add(j);
                    }
                }
            }

            // Indices are removed in descending order, so each removal leaves the indices still to
            // be removed unshifted.
            pointIndexToRemove.Sort();
            for (int i = pointIndexToRemove.Count - 1; i >= 0; i--)
            {
                points.RemoveAt(pointIndexToRemove[i]);
            }
        }
    }
}
