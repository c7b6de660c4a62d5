using System;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Mathematics;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// This class holds the data for a reference level line.
    /// </summary>
    public class ReferenceLevelLine : GeometryPointString
    {
        public ReferenceLevelLine() {}
        
        /// <summary>
        /// ReferenceLevelLine contructor.
        /// </summary>
        public ReferenceLevelLine(List<Point3D> points, double left, double right)
        {
            // Sorts the caller's list in place with Point3D's own ordering. The list must hold at
            // least one point, or indexing throws.
            points.Sort();
            // The first and last points are stretched to the given edges, changing the caller's
            // Point3D objects as well.
            points[0].X = left;
            points[points.Count-1].X = right;

            foreach (var point in points)
            {
                // Copies are stored, so later edits to the input points do not reach this line.
                var newPoint = new GeometryPoint(point.X, point.Y, point.Z);
                Points.Add(newPoint);
            }
        }
    }
}
