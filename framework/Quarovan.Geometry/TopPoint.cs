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

        /// <summary>
        /// The surface point (x, z) at the x of point; null when the surface line does not reach
        /// that x.
        /// </summary>
        public Point2D Get2DTopPoint(Point3D point)
        {
            GeometryPointString surfaceLine = geometry.SurfaceLine;
            if (surfaceLine.Count == 0 || point.X < surfaceLine.GetMinX() || point.X > surfaceLine.GetMaxX())
            {
                return null;
            }
            return new Point2D(point.X, surfaceLine.GetZAtX(point.X));
        }

        /// <summary>
        /// As <see cref="GetNearest3DTopPoint"/>, as a point (x, z).
        /// </summary>
        public Point2D GetNearest2DTopPoint(Point3D point)
        {
            Point3D nearest = GetNearest3DTopPoint(point);
            return nearest == null ? null : new Point2D(nearest.X, nearest.Z);
        }
    }
}
