using System;
using System.Collections.Generic;
using System.Linq;

namespace Quarovan.Geometry
{
    /// <summary>
    /// Works out how the curves of a geometry connect: for each loop of its surfaces and each loop
    /// in Loops, the direction to walk each curve so that the loop is one closed ring; and, to
    /// regenerate the surfaces, where curves cross and which closed rings of curves bound areas.
    /// </summary>
    public class GeometryRegenerator
    {
        private readonly GeometryData geometry;

        public GeometryRegenerator(GeometryData geometry)
        {
            this.geometry = geometry;
        }

        /// <summary>
        /// The walking direction of each curve of a loop, in the order of its CurveList.
        /// </summary>
        public Dictionary<GeometryLoop, List<CurveDirection>> GeometryLoopDirections { get; } = new Dictionary<GeometryLoop, List<CurveDirection>>();

        public void SetupCurveSurfaceAssociations()
        {
            GeometryLoopDirections.Clear();
            foreach (GeometrySurface surface in geometry.Surfaces)
            {
                AddLoop(surface.OuterLoop);
                surface.InnerLoops.ForEach(AddLoop);
            }
            geometry.Loops.ForEach(AddLoop);
        }

        private void AddLoop(GeometryLoop loop)
        {
            if (loop == null || GeometryLoopDirections.ContainsKey(loop))
            {
                return;
            }
            var directions = new List<CurveDirection>();
            List<GeometryCurve> curves = loop.CurveList;
            for (int i = 0; i < curves.Count; i++)
            {
                GeometryPoint start = i == 0 ? null : curves[i - 1].GetEndPoint(directions[i - 1]);
                if (start == null)
                {
                    // The first curve is walked toward the curve that follows it.
                    GeometryCurve next = curves.Count > 1 ? curves[1] : null;
                    bool endConnects = next != null && (Touches(curves[0].EndPoint, next.HeadPoint) || Touches(curves[0].EndPoint, next.EndPoint));
                    directions.Add(next == null || endConnects ? CurveDirection.Forward : CurveDirection.Reverse);
                }
                else
                {
                    directions.Add(Touches(curves[i].EndPoint, start) && !Touches(curves[i].HeadPoint, start) ? CurveDirection.Reverse : CurveDirection.Forward);
                }
            }
            GeometryLoopDirections.Add(loop, directions);
        }

        /// <summary>
        /// Splits the curves where they cross or where the end of one lies on another, so that
        /// curves meet only at their ends.
        /// </summary>
        public void SplitCrossingCurves()
        {
            while (SplitFirstCrossing())
            {
            }
        }

        /// <summary>
        /// The closed rings of curves that bound the areas between the curves, each as its curves
        /// in walking order, counter-clockwise. Each curve is walked with the area on its left; at
        /// its end the walk goes on along the next curve clockwise from the way back. Curves with
        /// a loose end bound nothing.
        /// </summary>
        public List<List<GeometryCurve>> DetermineRings()
        {
            List<GeometryCurve> edges = geometry.Curves.Where(c => c.HeadPoint != null && c.EndPoint != null && !Touches(c.HeadPoint, c.EndPoint)).ToList();
            int count;
            do
            {
                count = edges.Count;
                edges = edges.Where(c => edges.Count(e => IsEnd(e, c.HeadPoint)) > 1 && edges.Count(e => IsEnd(e, c.EndPoint)) > 1).ToList();
            }
            while (edges.Count < count);
            Dictionary<GeometryPoint, List<GeometryCurve>> around = edges.SelectMany(c => new[] { c.HeadPoint, c.EndPoint }).Distinct()
                .ToDictionary(p => p, p => edges.Where(c => IsEnd(c, p)).OrderBy(c => Angle(c, p)).ToList());
            var walked = new HashSet<Tuple<GeometryCurve, bool>>();
            var rings = new List<List<GeometryCurve>>();
            foreach (Tuple<GeometryCurve, bool> start in edges.SelectMany(c => new[] { Tuple.Create(c, true), Tuple.Create(c, false) }))
            {
                var ring = new List<GeometryCurve>();
                double doubleArea = 0;
                for (Tuple<GeometryCurve, bool> step = start; walked.Add(step);)
                {
                    GeometryPoint from = step.Item1.GetHeadPoint(step.Item2 ? CurveDirection.Forward : CurveDirection.Reverse);
                    GeometryPoint to = step.Item1.GetEndPoint(step.Item2 ? CurveDirection.Forward : CurveDirection.Reverse);
                    ring.Add(step.Item1);
                    doubleArea += from.X * to.Z - to.X * from.Z;
                    List<GeometryCurve> curves = around[to];
                    GeometryCurve next = curves[(curves.IndexOf(step.Item1) + curves.Count - 1) % curves.Count];
                    step = Tuple.Create(next, next.HeadPoint == to);
                }
                if (doubleArea > 0)
                {
                    rings.Add(ring);
                }
            }
            return rings;
        }

        private bool SplitFirstCrossing()
        {
            List<GeometryCurve> curves = geometry.Curves.Where(c => c.HeadPoint != null && c.EndPoint != null).ToList();
            for (int i = 0; i < curves.Count; i++)
            {
                for (int j = i + 1; j < curves.Count; j++)
                {
                    GeometryCurve first = curves[i];
                    GeometryCurve second = curves[j];
                    GeometryPoint crossing = new Line(first.HeadPoint, first.EndPoint).GetIntersectPointXZ(new Line(second.HeadPoint, second.EndPoint));
                    if (crossing == null)
                    {
                        continue;
                    }
                    GeometryPoint firstEnd = new[] { first.HeadPoint, first.EndPoint }.FirstOrDefault(p => p.LocationEquals(crossing));
                    GeometryPoint secondEnd = new[] { second.HeadPoint, second.EndPoint }.FirstOrDefault(p => p.LocationEquals(crossing));
                    if (firstEnd != null && secondEnd != null)
                    {
                        continue;
                    }
                    GeometryPoint point = firstEnd ?? secondEnd ?? geometry.AddNewPoint(crossing.GetPoint3D());
                    if (firstEnd == null)
                    {
                        geometry.SplitCurve(first, point);
                    }
                    if (secondEnd == null)
                    {
                        geometry.SplitCurve(second, point);
                    }
                    return true;
                }
            }
            return false;
        }

        private static bool IsEnd(GeometryCurve curve, GeometryPoint point)
        {
            return curve.HeadPoint == point || curve.EndPoint == point;
        }

        /// <summary>
        /// The direction in which the curve leaves its end point.
        /// </summary>
        private static double Angle(GeometryCurve curve, GeometryPoint point)
        {
            GeometryPoint other = curve.HeadPoint == point ? curve.EndPoint : curve.HeadPoint;
            return Math.Atan2(other.Z - point.Z, other.X - point.X);
        }

        private static bool Touches(GeometryPoint point1, GeometryPoint point2)
        {
            return ReferenceEquals(point1, point2) || (point1 != null && point2 != null && point1.LocationEquals(point2));
        }
    }
}
