using System;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Finds the soil layers that a vertical line at a given x passes through, from top to bottom.
    /// </summary>
    public class LayerDetector
    {
        /// <summary>
        /// Levels closer together than this are taken as one level.
        /// </summary>
        private const double Tolerance = 1e-6;

        private readonly IEnumerable<SoilLayer2D> soilLayers;
        private readonly List<LayerSegment> layerList = new List<LayerSegment>();

        /// <summary>
        /// Initializes the detector for the given layers of a 2D soil profile.
        /// </summary>
        public LayerDetector(IEnumerable<SoilLayer2D> soilLayers)
        {
            this.soilLayers = soilLayers;
        }

        /// <summary>
        /// The parts of the vertical line that lie in a layer, ordered from the highest top down.
        /// Filled by <see cref="DetermineMaterials"/>.
        /// </summary>
        public List<LayerSegment> LayerList
        {
            get { return layerList; }
        }

        /// <summary>
        /// Intersects the vertical line at x with every layer. A layer with a hole, or one that
        /// folds around another layer, can give more than one segment.
        /// </summary>
        public void DetermineMaterials(double x)
        {
            layerList.Clear();
            foreach (SoilLayer2D soilLayer in soilLayers)
            {
                GeometrySurface surface = soilLayer.GeometrySurface;
                if (surface == null || surface.OuterLoop == null)
                {
                    continue;
                }

                var levels = new List<double>();
                AddCrossingLevels(surface.OuterLoop.Points, x, levels);
                var holes = new List<List<Point2D>>();
                foreach (GeometryLoop innerLoop in surface.InnerLoops)
                {
                    AddCrossingLevels(innerLoop.Points, x, levels);
                    holes.Add(ToPolygon(innerLoop.Points));
                }
                levels.Sort();

                // Each stretch between two successive levels lies wholly in or out of the layer,
                // so its midpoint decides. Stretches are walked from the top down and touching
                // stretches are joined.
                List<Point2D> outline = ToPolygon(surface.OuterLoop.Points);
                LayerSegment current = null;
                for (int i = levels.Count - 1; i > 0; i--)
                {
                    double top = levels[i];
                    double bottom = levels[i - 1];
                    if (top - bottom < Tolerance)
                    {
                        continue;
                    }

                    if (!IsInLayer(outline, holes, x, 0.5 * (top + bottom)))
                    {
                        current = null;
                        continue;
                    }

                    if (current != null && Math.Abs(current.EndPoint.Z - top) < Tolerance)
                    {
                        current.EndPoint.Z = bottom;
                    }
                    else
                    {
                        current = new LayerSegment(x, top, bottom);
                        layerList.Add(current);
                    }
                }
            }

            layerList.Sort((a, b) => b.StartPoint.Z.CompareTo(a.StartPoint.Z));
        }

        private static void AddCrossingLevels(IList<GeometryPoint> loop, double x, List<double> levels)
        {
            for (int i = 0; i < loop.Count; i++)
            {
                GeometryPoint first = loop[i];
                GeometryPoint second = loop[(i + 1) % loop.Count];
                if (x < Math.Min(first.X, second.X) - Tolerance || x > Math.Max(first.X, second.X) + Tolerance)
                {
                    continue;
                }

                if (Math.Abs(second.X - first.X) < Tolerance)
                {
                    // A vertical edge on the line contributes both its ends.
                    levels.Add(first.Z);
                    levels.Add(second.Z);
                }
                else
                {
                    levels.Add(first.Z + (x - first.X) * (second.Z - first.Z) / (second.X - first.X));
                }
            }
        }

        private static bool IsInLayer(List<Point2D> outline, List<List<Point2D>> holes, double x, double z)
        {
            if (Routines2D.CheckIfPointIsInPolygon(outline, x, z) == PointInPolygon.Outside)
            {
                return false;
            }

            foreach (List<Point2D> hole in holes)
            {
                if (Routines2D.CheckIfPointIsInPolygon(hole, x, z) == PointInPolygon.InsidePolygon)
                {
                    return false;
                }
            }

            return true;
        }

        private static List<Point2D> ToPolygon(IList<GeometryPoint> loop)
        {
            var polygon = new List<Point2D>();
            foreach (GeometryPoint point in loop)
            {
                polygon.Add(new Point2D(point.X, point.Z));
            }

            return polygon;
        }

        /// <summary>
        /// The part of the vertical line inside one layer: from its top (start) to its bottom (end).
        /// </summary>
        public class LayerSegment
        {
            public LayerSegment(double x, double top, double bottom)
            {
                StartPoint = new Point3D { X = x, Y = 0.0, Z = top };
                EndPoint = new Point3D { X = x, Y = 0.0, Z = bottom };
            }

            public Point3D StartPoint { get; private set; }

            public Point3D EndPoint { get; private set; }
        }
    }
}
