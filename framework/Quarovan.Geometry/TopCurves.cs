using System;
using System.Collections.Generic;
using Quarovan.Mathematics;

namespace Quarovan.Geometry
{
    /// <summary>
    /// Finds the parts of the top of a geometry (its surface line) over an x range.
    /// </summary>
    public class TopCurves
    {
        private readonly GeometryData geometry;

        internal TopCurves(GeometryData geometry)
        {
            this.geometry = geometry;
        }

        /// <summary>
        /// The segments of the surface line between xStart and xEnd, from left to right, cut off at
        /// both x; empty when the surface line does not overlap the range.
        /// </summary>
        public List<UnCoveredPart> DetermineTopCurves(double xStart, double xEnd)
        {
            var parts = new List<UnCoveredPart>();
            IList<GeometryPoint> points = geometry.SurfaceLine.Points;
            for (int i = 1; i < points.Count; i++)
            {
                GeometryPoint left = points[i - 1];
                GeometryPoint right = points[i];
                double from = Math.Max(xStart, left.X);
                double to = Math.Min(xEnd, right.X);
                if (to > from)
                {
                    parts.Add(new UnCoveredPart(new Point2D(from, Routines2D.LinInpolY(left.X, left.Z, right.X, right.Z, from)),
                                                new Point2D(to, Routines2D.LinInpolY(left.X, left.Z, right.X, right.Z, to))));
                }
            }
            return parts;
        }
    }
}
