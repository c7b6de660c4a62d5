using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Mathematics;

namespace Quarovan.Geometry
{
    /// <summary>
    /// The loops of the geometry and what lies at a point or along a vertical: the surface there,
    /// the levels of the layer boundaries and the weight of the soil above.
    /// </summary>
    public partial class GeometryData
    {
        /// <summary>
        /// Gives the unit weights of the soil of a surface, above (dry) and below (wet) the phreatic level.
        /// </summary>
        public delegate void GammaFromSurfaceDelegate(GeometrySurface surface, ref double gammaDry, ref double gammaWet);

        /// <summary>
        /// The closed loops of the geometry.
        /// </summary>
        public List<GeometryLoop> Loops { get; } = new List<GeometryLoop>();

        /// <summary>
        /// The curves of the loop that bound it from above: non-vertical curves with the loop's
        /// inside just below them and its outside just above.
        /// </summary>
        public List<GeometryCurve> GetTopOfLoop(GeometryLoop loop)
        {
            List<Point2D> polygon = loop.GetLocalPoint2DList();
            var topCurves = new List<GeometryCurve>();
            foreach (GeometryCurve curve in loop.CurveList)
            {
                if (curve.HeadPoint == null || curve.EndPoint == null || Math.Abs(curve.HeadPoint.X - curve.EndPoint.X) < Tolerance)
                {
                    continue;
                }
                double x = (curve.HeadPoint.X + curve.EndPoint.X) / 2;
                double z = (curve.HeadPoint.Z + curve.EndPoint.Z) / 2;
                if (Routines2D.CheckIfPointIsInPolygon(polygon, x, z - 1e-3) == PointInPolygon.InsidePolygon &&
                    Routines2D.CheckIfPointIsInPolygon(polygon, x, z + 1e-3) == PointInPolygon.Outside)
                {
                    topCurves.Add(curve);
                }
            }
            return topCurves;
        }

        /// <summary>
        /// The index in Surfaces of the surface that holds the point; a surface that has it inside
        /// goes before one that has it on its edge; -1 when no surface holds it.
        /// </summary>
        public int DetermineSurfaceFromPoint(double x, double z)
        {
            int onEdge = -1;
            for (int i = 0; i < surfaces.Count; i++)
            {
                PointInPolygon position = Routines2D.CheckIfPointIsInPolygon(surfaces[i].OuterLoop.GetLocalPoint2DList(), x, z);
                if (position == PointInPolygon.Outside || surfaces[i].InnerLoops.Any(loop =>
                        Routines2D.CheckIfPointIsInPolygon(loop.GetLocalPoint2DList(), x, z) == PointInPolygon.InsidePolygon))
                {
                    continue;
                }
                if (position == PointInPolygon.InsidePolygon)
                {
                    return i;
                }
                if (onEdge < 0)
                {
                    onEdge = i;
                }
            }
            return onEdge;
        }

        /// <summary>
        /// The top of the surface with this index at x; NaN when the vertical at x misses it.
        /// </summary>
        public double GetZTopFromLayer(int layer, double x)
        {
            List<double> levels = GetLevelsAtX(surfaces[layer], x);
            return levels.Count == 0 ? double.NaN : levels.Max();
        }

        /// <summary>
        /// The bottom of the surface with this index at x; NaN when the vertical at x misses it.
        /// </summary>
        public double GetZBottomFromLayer(int layer, double x)
        {
            List<double> levels = GetLevelsAtX(surfaces[layer], x);
            return levels.Count == 0 ? double.NaN : levels.Min();
        }

        /// <summary>
        /// The top of the layer the point lies in: the lowest layer boundary at x at or above z;
        /// NaN when the point lies above the geometry.
        /// </summary>
        public double IntersectLayers(double x, double z)
        {
            List<double> above = GetLevelsAtX(x).Where(level => level >= z - Tolerance).ToList();
            return above.Count == 0 ? double.NaN : above.Min();
        }

        /// <summary>
        /// The level of the centre of gravity of the soil column above (x, z), each part weighed
        /// with its unit weight (dry above the phreatic level, wet below); z itself when there is
        /// no soil above the point.
        /// </summary>
        public double CenterOfGravity(double x, double z, double phreaticLevel, GammaFromSurfaceDelegate gammaFromSurface)
        {
            double weight = 0;
            double moment = 0;
            foreach (Tuple<double, double, double> part in GetColumnAbove(x, z, phreaticLevel, gammaFromSurface))
            {
                double partWeight = part.Item3 * (part.Item2 - part.Item1);
                weight += partWeight;
                moment += partWeight * (part.Item1 + part.Item2) / 2;
            }
            return weight > 0 ? moment / weight : z;
        }

        /// <summary>
        /// The vertical stress of the soil column above (x, z): each layer's thickness times its
        /// unit weight, dry above the phreatic level and wet below.
        /// </summary>
        public double CalculateTotalSoilPressure(double x, double z, double phreaticLevel, GammaFromSurfaceDelegate gammaFromSurface)
        {
            return GetColumnAbove(x, z, phreaticLevel, gammaFromSurface).Sum(part => part.Item3 * (part.Item2 - part.Item1));
        }

        /// <summary>
        /// The parts (bottom, top, unit weight) of the soil column above (x, z), split at the layer
        /// boundaries and at the phreatic level.
        /// </summary>
        private IEnumerable<Tuple<double, double, double>> GetColumnAbove(double x, double z, double phreaticLevel, GammaFromSurfaceDelegate gammaFromSurface)
        {
            List<double> levels = GetLevelsAtX(x).Where(level => level > z).ToList();
            levels.Add(z);
            if (phreaticLevel > z)
            {
                levels.Add(phreaticLevel);
            }
            levels = levels.Distinct().OrderBy(level => level).ToList();
            for (int i = 0; i < levels.Count - 1; i++)
            {
                int surface = DetermineSurfaceFromPoint(x, (levels[i] + levels[i + 1]) / 2);
                if (surface < 0)
                {
                    continue;
                }
                double gammaDry = 0;
                double gammaWet = 0;
                gammaFromSurface(surfaces[surface], ref gammaDry, ref gammaWet);
                yield return Tuple.Create(levels[i], levels[i + 1], levels[i] >= phreaticLevel ? gammaDry : gammaWet);
            }
        }

        private List<double> GetLevelsAtX(double x)
        {
            return surfaces.SelectMany(surface => GetLevelsAtX(surface, x)).ToList();
        }

        private static List<double> GetLevelsAtX(GeometrySurface surface, double x)
        {
            var levels = new List<double>();
            foreach (GeometryLoop loop in new[] { surface.OuterLoop }.Concat(surface.InnerLoops))
            {
                List<Point2D> polygon = loop.GetLocalPoint2DList();
                for (int i = 0; i < polygon.Count; i++)
                {
                    Point2D start = polygon[i];
                    Point2D end = polygon[(i + 1) % polygon.Count];
                    if (Math.Abs(start.X - end.X) < Tolerance)
                    {
                        if (Math.Abs(start.X - x) < Tolerance)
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
            return levels;
        }
    }
}
