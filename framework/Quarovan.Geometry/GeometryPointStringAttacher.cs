using System;
using System.Collections.Generic;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geometry
{
    /// <summary>
    /// Keeps the attached points of its providers (such as the ends of slip planes) on the surface
    /// line of a geometry: after a published change of the geometry or of such a point, each
    /// attached point within the surface line's x range is moved to the surface level at its x.
    /// </summary>
    public class GeometryPointStringAttacher : IDisposable
    {
        private readonly List<IHasGeometryPointStringAttachedPoints> pointsProviders = new List<IHasGeometryPointStringAttachedPoints>();
        private bool attaching;

        public GeometryPointStringAttacher()
        {
            DataEventPublisher.OnAfterChange += DataEventPublisher_OnChange;
            DataEventPublisher.OnChanged += DataEventPublisher_OnChange;
        }

        /// <summary>
        /// The geometry whose surface line the points are attached to; null detaches them.
        /// </summary>
        public GeometryData SurfaceLineProvider { get; set; }

        public IList<IHasGeometryPointStringAttachedPoints> PointsProviders
        {
            get { return pointsProviders; }
        }

        public void Dispose()
        {
            DataEventPublisher.OnAfterChange -= DataEventPublisher_OnChange;
            DataEventPublisher.OnChanged -= DataEventPublisher_OnChange;
        }

        private void DataEventPublisher_OnChange(object sender, PublishEventArgs e)
        {
            if (attaching || SurfaceLineProvider == null || !IsRelevant(sender))
            {
                return;
            }
            attaching = true;
            try
            {
                AttachPoints();
            }
            finally
            {
                attaching = false;
            }
        }

        private bool IsRelevant(object sender)
        {
            if (sender == SurfaceLineProvider)
            {
                return true;
            }
            var curve = sender as GeometryCurve;
            if (curve != null)
            {
                return SurfaceLineProvider.Curves.Contains(curve);
            }
            var point = sender as GeometryPoint;
            if (point == null)
            {
                return false;
            }
            if (SurfaceLineProvider.Points.Contains(point))
            {
                return true;
            }
            foreach (IHasGeometryPointStringAttachedPoints provider in pointsProviders)
            {
                if (Array.IndexOf(provider.GetGeometryPointStringAttachedPoints(), point) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void AttachPoints()
        {
            GeometryPointString surfaceLine = SurfaceLineProvider.SurfaceLine;
            if (surfaceLine.Count == 0)
            {
                return;
            }
            double minX = surfaceLine.GetMinX();
            double maxX = surfaceLine.GetMaxX();
            foreach (IHasGeometryPointStringAttachedPoints provider in pointsProviders)
            {
                foreach (GeometryPoint point in provider.GetGeometryPointStringAttachedPoints())
                {
                    if (point.X < minX || point.X > maxX)
                    {
                        continue;
                    }
                    double z = surfaceLine.GetZAtX(point.X);
                    if (Math.Abs(point.Z - z) > 1e-9)
                    {
                        point.Z = z;
                        DataEventPublisher.Changed(point);
                    }
                }
            }
        }
    }
}
