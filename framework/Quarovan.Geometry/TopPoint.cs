using System;
using Quarovan.Mathematics;

namespace Quarovan.Geometry
{
    /// <summary>
    /// Finds points on top of a geometry, i.e. on its surface line.
    /// </summary>
    public class TopPoint
    {
        private readonly GeometryData geometry;

        internal TopPoint(GeometryData geometry)
        {
            this.geometry = geometry;
        }

        public int SurfaceCount
        {
            get { return geometry.Surfaces.Count; }
        }

        /// <summary>
        /// The surface point straight above or below point, with its x kept within the surface
        /// line; null when the geometry has no surface line.
        /// </summary>
        public Point3D GetNearest3DTopPoint(Point3D point)
        {
            GeometryPointString surfaceLine = geometry.SurfaceLine;
            if (surfaceLine.Count == 0)
            {
                return null;
            }
            double x = Math.Max(surfaceLine.GetMinX(), Math.Min(surfaceLine.GetMaxX(), point.X));
            return new Point3D { X = x, Y = point.Y, Z = surfaceLine.GetZAtX(x) };
        }
    }
}
