using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A 1D soil profile put under a surface line: each layer spans the surface line's width and is
    /// cut off at the surface; the part between the top of the profile and a higher surface is the
    /// dike embankment material.
    /// </summary>
    public class SoilSurfaceProfile : ICloneable, IDisposable
    {
        private GeometryPointString surfaceLine;
        private SoilProfile1D soilProfile;
        private Soil dikeEmbankmentMaterial;
        private List<SoilLayer2D> surfaces;

        public GeometryPointString SurfaceLine
        {
            get { return surfaceLine; }
            // Changing any input drops the cached layers, and they are rebuilt on the next read of
            // Surfaces.
            set { surfaceLine = value; surfaces = null; }
        }

        public SoilProfile1D SoilProfile
        {
            get { return soilProfile; }
            set { soilProfile = value; surfaces = null; }
        }

        public Soil DikeEmbankmentMaterial
        {
            get { return dikeEmbankmentMaterial; }
            set { dikeEmbankmentMaterial = value; surfaces = null; }
        }

        /// <summary>
        /// The layers of the combined profile, from the embankment down; built again only after an
        /// input changed, so settings on the layers (such as IsAquifer) last until then.
        /// </summary>
        public List<SoilLayer2D> Surfaces
        {
            get
            {
                if (surfaces == null)
                {
                    surfaces = CreateSurfaces();
                }
                return surfaces;
            }
        }

        public object Clone()
        {
            // The clone shares the same input objects but builds its own layers on first use.
            return new SoilSurfaceProfile { SurfaceLine = surfaceLine, SoilProfile = soilProfile, DikeEmbankmentMaterial = dikeEmbankmentMaterial };
        }

        public void Dispose()
        {
            // This only drops the cached layers; a later read of Surfaces builds them again.
            surfaces = null;
        }

        private List<SoilLayer2D> CreateSurfaces()
        {
            var result = new List<SoilLayer2D>();
            // A missing input, or fewer than 2 surface points, gives an empty list.
            if (surfaceLine == null || soilProfile == null || surfaceLine.Points.Count < 2)
            {
                return result;
            }
            // The points are ordered by X so that SurfaceLevel and the crossings walk from left to
            // right.
            List<GeometryPoint> surface = surfaceLine.Points.OrderBy(p => p.X).ToList();
            // Layers are taken from the highest top down, matching the order of the result.
            List<SoilLayer1D> layers = soilProfile.Layers.OrderByDescending(l => l.TopLevel).ToList();
            if (dikeEmbankmentMaterial != null && layers.Count > 0)
            {
                // The embankment band runs from the top of the highest layer up to
                // double.MaxValue, so only the surface bounds it. It is never an aquifer.
                AddBand(result, surface, layers[0].TopLevel, double.MaxValue, dikeEmbankmentMaterial, false);
            }
            foreach (SoilLayer1D layer in layers)
            {
                AddBand(result, surface, layer.BottomLevel, layer.TopLevel, layer.Soil, layer.IsAquifer);
            }
            return result;
        }

        /// <summary>
        /// Adds one layer per stretch where the surface lies above the bottom of the band: the area
        /// between the bottom and the lower of the band's top and the surface.
        /// </summary>
        private static void AddBand(List<SoilLayer2D> result, List<GeometryPoint> surface, double bottom, double top, Soil soil, bool isAquifer)
        {
            // The band is split at every surface point and wherever a segment crosses the bottom
            // or the top. For example, a segment from (0,0) to (10,10) crosses a bottom at 4 at x
            // = 4.
            var xs = new List<double>();
            for (int i = 0; i < surface.Count; i++)
            {
                xs.Add(surface[i].X);
                if (i > 0)
                {
                    AddCrossing(xs, surface[i - 1], surface[i], bottom);
                    AddCrossing(xs, surface[i - 1], surface[i], top);
                }
            }
            // Distinct removes only exact duplicates.
            xs = xs.Distinct().OrderBy(x => x).ToList();
            var stretch = new List<double>();
            for (int i = 0; i + 1 < xs.Count; i++)
            {
                // Each interval is judged by the surface level at its middle. Neighbouring
                // intervals above the bottom join into one stretch, which ends where the surface
                // drops to or below the bottom.
                if (SurfaceLevel(surface, (xs[i] + xs[i + 1]) / 2) > bottom)
                {
                    if (stretch.Count == 0)
                    {
                        stretch.Add(xs[i]);
                    }
                    stretch.Add(xs[i + 1]);
                }
                else if (stretch.Count > 0)
                {
                    result.Add(CreateLayer(surface, stretch, bottom, top, soil, isAquifer));
                    stretch = new List<double>();
                }
            }
            if (stretch.Count > 0)
            {
                result.Add(CreateLayer(surface, stretch, bottom, top, soil, isAquifer));
            }
        }

        private static void AddCrossing(List<double> xs, GeometryPoint start, GeometryPoint end, double level)
        {
            // The product is negative only when the ends lie strictly on opposite sides. A point
            // lying exactly on the level adds nothing, because its own x is already in the list.
            if ((start.Z - level) * (end.Z - level) < 0)
            {
                xs.Add(start.X + (level - start.Z) / (end.Z - start.Z) * (end.X - start.X));
            }
        }

        private static double SurfaceLevel(List<GeometryPoint> surface, double x)
        {
            for (int i = 1; i < surface.Count; i++)
            {
                if (x <= surface[i].X)
                {
                    GeometryPoint start = surface[i - 1];
                    GeometryPoint end = surface[i];
                    // At a vertical step (equal X), the higher of the two Z values is taken.
                    return end.X == start.X ? Math.Max(start.Z, end.Z) : start.Z + (x - start.X) / (end.X - start.X) * (end.Z - start.Z);
                }
            }
            // Beyond the last point, the level stays at the last Z.
            return surface[surface.Count - 1].Z;
        }

        private static SoilLayer2D CreateLayer(List<GeometryPoint> surface, List<double> xs, double bottom, double top, Soil soil, bool isAquifer)
        {
            // The ring starts with the bottom edge from left to right, then returns along the top
            // from right to left.
            var ring = new List<GeometryPoint>
            {
                new GeometryPoint(xs[0], 0, bottom),
                new GeometryPoint(xs[xs.Count - 1], 0, bottom)
            };
            for (int i = xs.Count - 1; i >= 0; i--)
            {
                // The top follows the lower of the band top and the surface, and never goes below
                // the bottom.
                var point = new GeometryPoint(xs[i], 0, Math.Max(bottom, Math.Min(top, SurfaceLevel(surface, xs[i]))));
                // A corner equal to the previous one or to the first is skipped. For example,
                // where the surface meets the bottom at the right end, that corner is already in
                // the ring.
                if (!point.LocationEquals(ring[ring.Count - 1]) && !point.LocationEquals(ring[0]))
                {
                    ring.Add(point);
                }
            }
            var geometrySurface = new GeometrySurface();
            for (int i = 0; i < ring.Count; i++)
            {
                // Each corner is linked to the next and the last to the first, closing the loop.
                geometrySurface.OuterLoop.CurveList.Add(new GeometryCurve(ring[i], ring[(i + 1) % ring.Count]));
            }
            return new SoilLayer2D { GeometricObject = geometrySurface, Soil = soil, IsAquifer = isAquifer };
        }
    }
}
