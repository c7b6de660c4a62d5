using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Mathematics;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A 2D soil profile: a geometry whose surfaces are soil layers, and the preconsolidation
    /// stresses measured in it. Vertical 1D profiles can be cut from it at any x.
    /// </summary>
    public class SoilProfile2D : SoilProfile
    {
        private const double LevelTolerance = 1e-6;
        private readonly List<SoilLayer2D> surfaces = new List<SoilLayer2D>();

        public SoilProfile2D()
        {
            Geometry = new GeometryData();
        }

        public GeometryData Geometry { get; set; }

        public List<SoilLayer2D> Surfaces
        {
            get { return surfaces; }
        }

        /// <summary>
        /// Registers the listener that keeps its model objects in step with the geometry.
        /// </summary>
        public void AddGeometryListener(GeometryType geometryType, IGeometryBuilderListeners listener)
        {
            Geometry.GeometryBuilderListenersList[geometryType] = listener;
        }

        /// <summary>
        /// Releases the geometry listener registered for the geometry type.
        /// </summary>
        public void Dispose(GeometryType geometryType)
        {
            if (Geometry != null)
            {
                Geometry.GeometryBuilderListenersList.Remove(geometryType);
            }
        }

        /// <summary>
        /// The layer at point (X and Z); a layer that holds the point inside wins over one that
        /// only has it on its edge. Null when no layer holds the point.
        /// </summary>
        public SoilLayer2D GetSoilLayer(GeometryPoint point)
        {
            return GetSoilLayer(point.X, point.Z);
        }

        /// <summary>
        /// The vertical column at x, from the top of the geometry down: one 1D layer per 2D layer
        /// crossed, with its soil and aquifer flag. Empty when x is outside the geometry or NaN.
        /// Each call gives a new profile.
        /// </summary>
        public SoilProfile1D GetSoilProfile1D(double x)
        {
            var profile = new SoilProfile1D { Name = Name };
            if (double.IsNaN(x))
            {
                return profile;
            }

            List<double> levels = GetLevelsOfLayerBoundaries(x);
            SoilLayer2D previousLayer = null;
            SoilLayer1D previousLayer1D = null;
            for (int i = 0; i < levels.Count - 1; i++)
            {
                SoilLayer2D layer = GetSoilLayer(x, (levels[i] + levels[i + 1]) / 2);
                if (layer == null)
                {
                    previousLayer = null;
                    continue;
                }
                if (layer == previousLayer)
                {
                    previousLayer1D.BottomLevel = levels[i + 1];
                    continue;
                }
                previousLayer = layer;
                previousLayer1D = new SoilLayer1D
                {
                    Soil = layer.Soil,
                    IsAquifer = layer.IsAquifer,
                    TopLevel = levels[i],
                    BottomLevel = levels[i + 1]
                };
                profile.Layers.Add(previousLayer1D);
            }
            return profile;
        }

        private SoilLayer2D GetSoilLayer(double x, double z)
        {
            SoilLayer2D layerOnEdge = null;
            foreach (SoilLayer2D layer in surfaces)
            {
                GeometrySurface surface = layer.GeometrySurface;
                if (surface == null)
                {
                    continue;
                }
                PointInPolygon position = Routines2D.CheckIfPointIsInPolygon(surface.OuterLoop.GetLocalPoint2DList(), x, z);
                if (position == PointInPolygon.Outside ||
                    surface.InnerLoops.Any(loop => Routines2D.CheckIfPointIsInPolygon(loop.GetLocalPoint2DList(), x, z) == PointInPolygon.InsidePolygon))
                {
                    continue;
                }
                if (position == PointInPolygon.InsidePolygon)
                {
                    return layer;
                }
                if (layerOnEdge == null)
                {
                    layerOnEdge = layer;
                }
            }
            return layerOnEdge;
        }

        /// <summary>
        /// The levels where the vertical at x crosses the loops of the layers, from high to low.
        /// </summary>
        private List<double> GetLevelsOfLayerBoundaries(double x)
        {
            var levels = new List<double>();
            foreach (GeometrySurface surface in surfaces.Select(l => l.GeometrySurface).Where(s => s != null))
            {
                foreach (GeometryLoop loop in new[] { surface.OuterLoop }.Concat(surface.InnerLoops))
                {
                    List<Point2D> polygon = loop.GetLocalPoint2DList();
                    for (int i = 0; i < polygon.Count; i++)
                    {
                        Point2D start = polygon[i];
                        Point2D end = polygon[(i + 1) % polygon.Count];
                        if (Math.Abs(start.X - end.X) < LevelTolerance)
                        {
                            if (Math.Abs(start.X - x) < LevelTolerance)
                            {
                                levels.Add(start.Y);
                                levels.Add(end.Y);
                            }
                        }
                        else if ((start.X - x) * (end.X - x) <= 0)
                        {
                            levels.Add(Routines2D.LinInpolY(start.X, start.Y, end.X, end.Y, x));
                        }
                    }
                }
            }
            levels.Sort((a, b) => b.CompareTo(a));
            var distinctLevels = new List<double>();
            foreach (double level in levels)
            {
                if (distinctLevels.Count == 0 || distinctLevels[distinctLevels.Count - 1] - level > LevelTolerance)
                {
                    distinctLevels.Add(level);
                }
            }
            return distinctLevels;
        }
    }
}
