using System.Collections.Generic;
using System.Linq;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geometry
{
    /// <summary>
    /// What the geometry editor does with the geometry: it adds the points and curves the user
    /// clicks, splits a curve at a point and numbers the points and curves.
    /// </summary>
    public partial class GeometryData : IGeometryModel
    {
        private long pointCounter = 1;
        private long curveCounter = 1;

        /// <summary>
        /// Derives anew, e.g. after loading, what follows from how the curves bound the surfaces:
        /// the extent of the geometry and its surface line.
        /// </summary>
        public void SetupCurveSurfaceAssociations()
        {
            UpdateMinMax();
            UpdateSurfaceLine();
        }

        /// <summary>
        /// Sets the numbers given to new points and curves past the highest number in the names.
        /// </summary>
        public void UpdateCounters()
        {
            pointCounter = NextNumber(points.Cast<IGeometryObject>(), points.Count);
            curveCounter = NextNumber(curves.Cast<IGeometryObject>(), curves.Count);
        }

        public void RenumberGeometryObjects()
        {
            pointCounter = 1;
            RenumberGeometryItems(points.ConvertAll(p => (IGeometryObject)p), "Point", ref pointCounter, true);
            curveCounter = 1;
            RenumberGeometryItems(curves.ConvertAll(c => (IGeometryObject)c), "Curve", ref curveCounter, true);
        }

        /// <summary>
        /// Adds the clicked points, within the left and right limit: a polyline of curves through
        /// them, or (<see cref="GeotechnicalGeometry.BasicGeometryType.Point"/>) each point put in
        /// the nearest curve, which it splits. Then the surfaces are regenerated. True when anything
        /// was added.
        /// </summary>
        public bool CreateGeometryObject(object insertType, List<Point3D> clickedPoints)
        {
            if (!(insertType is GeotechnicalGeometry.BasicGeometryType) || clickedPoints.Count == 0)
            {
                return false;
            }
            List<GeometryPoint> added = clickedPoints.Select(p => AddNewPoint(Right > Left ? new Point3D(System.Math.Min(Right, System.Math.Max(Left, p.X)), p.Y, p.Z) : p)).ToList();
            if ((GeotechnicalGeometry.BasicGeometryType)insertType == GeotechnicalGeometry.BasicGeometryType.GeometryCurve)
            {
                for (int i = 1; i < added.Count; i++)
                {
                    curves.Add(new GeometryCurve(added[i - 1], added[i]) { Name = "Curve " + curveCounter++ });
                }
            }
            else
            {
                foreach (GeometryPoint point in added)
                {
                    GeometryCurve nearest = curves.Where(c => c.HeadPoint != null && c.EndPoint != null)
                                                  .OrderBy(c => Distance(point, ClosestPoint(c, point))).FirstOrDefault();
                    GeometryPoint onCurve = nearest == null ? null : ClosestPoint(nearest, point);
                    if (onCurve != null && !onCurve.LocationEquals(nearest.HeadPoint) && !onCurve.LocationEquals(nearest.EndPoint))
                    {
                        point.X = onCurve.X;
                        point.Z = onCurve.Z;
                        SplitCurve(nearest, point);
                    }
                }
            }
            RegenerateGeometry();
            DataEventPublisher.DataListModified(curves);
            DataEventPublisher.DataListModified(points);
            UpdateMinMax();
            return true;
        }

        /// <summary>
        /// Splits the curve at the point: the curve ends there and a new one runs on to its old end;
        /// then the surfaces are regenerated. Another target is handed to the listeners, one of
        /// whose objects it may be. True when the point was added.
        /// </summary>
        public bool AddPoint(Point3D point, object target)
        {
            var curve = target as GeometryCurve;
            if (point == null || curve == null || !curves.Contains(curve))
            {
                return point != null && geometryBuilderListenersList.Values.ToList()
                                                                    .Any(l => l.AddPoint(new GeometryPoint(point.X, point.Y, point.Z), target as IGeometryObject));
            }
            SplitCurve(curve, AddNewPoint(point));
            RegenerateGeometry();
            DataEventPublisher.DataListModified(points);
            DataEventPublisher.DataListModified(curves);
            return true;
        }

        /// <summary>
        /// Deletes the points and curves among the objects, a point with the curves that end in it;
        /// then the surfaces are regenerated. True when any was deleted.
        /// </summary>
        public bool DeleteGeometryObjects(List<object> dataObjects)
        {
            List<object> deleted = points.Where(dataObjects.Contains).Cast<object>()
                                         .Concat(curves.Where(c => dataObjects.Contains(c) || dataObjects.Contains(c.HeadPoint) || dataObjects.Contains(c.EndPoint))).ToList();
            if (deleted.Count == 0)
            {
                return false;
            }
            points.RemoveAll(deleted.Contains);
            curves.RemoveAll(deleted.Contains);
            RegenerateGeometry();
            DataEventPublisher.DataListModified(points);
            DataEventPublisher.DataListModified(curves);
            return true;
        }

        /// <summary>
        /// Works out the surfaces anew from the curves, when the geometry regenerates automatically:
        /// crossing curves are split, and each closed ring of curves bounds a surface. A surface
        /// whose ring is unchanged stays. The listeners are told which new surface lies in which
        /// former one, which new surfaces lie in none, and which surfaces are gone.
        /// </summary>
        public void RegenerateGeometry()
        {
            if (!IsAutomaticRegeneration)
            {
                return;
            }
            var regenerator = new GeometryRegenerator(this);
            regenerator.SplitCrossingCurves();
            List<List<GeometryCurve>> rings = regenerator.DetermineRings();
            List<GeometrySurface> gone = surfaces.Where(s => !rings.Any(r => IsRingOf(r, s))).ToList();
            var created = new List<GeometrySurface>();
            foreach (List<GeometryCurve> ring in rings.Where(r => !surfaces.Any(s => IsRingOf(r, s))))
            {
                var surface = new GeometrySurface();
                surface.OuterLoop.CurveList.AddRange(ring);
                created.Add(surface);
            }
            if (gone.Count == 0 && created.Count == 0)
            {
                return;
            }
            surfaces.RemoveAll(gone.Contains);
            surfaces.AddRange(created);
            DataEventPublisher.DataListModified(surfaces);
            foreach (IGeometryBuilderListeners listener in geometryBuilderListenersList.Values.ToList())
            {
                var placed = new List<IGeometryObject>();
                foreach (GeometrySurface surface in created)
                {
                    Point2D inside = InnerPoint(surface);
                    GeometrySurface former = gone.FirstOrDefault(s => Routines2D.CheckIfPointIsInPolygon(s.OuterLoop.GetLocalPoint2DList(), inside.X, inside.Y) == PointInPolygon.InsidePolygon);
                    if (former != null)
                    {
                        listener.ReassignModelObjects(former, surface);
                        placed.Add(surface);
                    }
                }
                if (placed.Count < created.Count)
                {
                    listener.CreateGeometryObject(created.Except(placed).ToList(), null);
                }
                if (gone.Count > 0)
                {
                    listener.DeleteGeometryListenerObjects(gone.Cast<IGeometryObject>().ToList());
                }
            }
        }

        internal GeometryPoint AddNewPoint(Point3D point)
        {
            var geometryPoint = new GeometryPoint(point.X, point.Y, point.Z) { Name = "Point " + pointCounter++ };
            points.Add(geometryPoint);
            return geometryPoint;
        }

        /// <summary>
        /// Lets the curve end at the point and a new curve run on from there to its old end; the new
        /// curve joins each loop of the curve, on the side of its old end.
        /// </summary>
        internal void SplitCurve(GeometryCurve curve, GeometryPoint point)
        {
            var rest = new GeometryCurve(point, curve.EndPoint) { Name = "Curve " + curveCounter++ };
            foreach (GeometryLoop loop in surfaces.SelectMany(s => new[] { s.OuterLoop }.Concat(s.InnerLoops)).Concat(Loops))
            {
                int index = loop.CurveList.IndexOf(curve);
                if (index >= 0)
                {
                    GeometryCurve previous = loop.CurveList[(index + loop.CurveList.Count - 1) % loop.CurveList.Count];
                    bool walkedForward = previous.HeadPoint == curve.HeadPoint || previous.EndPoint == curve.HeadPoint;
                    loop.CurveList.Insert(walkedForward ? index + 1 : index, rest);
                }
            }
            DataEventPublisher.BeforeChange(curve, "EndPoint");
            curve.EndPoint = point;
            DataEventPublisher.AfterChange(curve, "EndPoint");
            curves.Insert(curves.IndexOf(curve) + 1, rest);
        }

        /// <summary>
        /// A moved point of the geometry regenerates it, and the listeners are told of the point.
        /// </summary>
        private void OnAfterChange(object sender, PublishEventArgs e)
        {
            var point = sender as GeometryPoint;
            if (point == null || !points.Contains(point))
            {
                return;
            }
            RegenerateGeometry();
            foreach (IGeometryBuilderListeners listener in geometryBuilderListenersList.Values.ToList())
            {
                listener.UpdateGeometryObject(point);
            }
        }

        /// <summary>
        /// Points removed from the points list elsewhere, such as in the Points table, take their
        /// curves with them, and the geometry regenerates.
        /// </summary>
        private void OnDataListModified(object sender, PublishEventArgs e)
        {
            if (sender == points && e.Objects != null && e.Objects.Any(o => o is GeometryPoint && !points.Contains(o)))
            {
                DeleteGeometryObjects(e.Objects.ToList());
            }
        }

        private static bool IsRingOf(List<GeometryCurve> ring, GeometrySurface surface)
        {
            return ring.Count == surface.OuterLoop.CurveList.Count && !ring.Except(surface.OuterLoop.CurveList).Any();
        }

        /// <summary>
        /// A point just inside the surface: beside the middle of its longest side, on the inner side
        /// of its counter-clockwise outer loop.
        /// </summary>
        private static Point2D InnerPoint(GeometrySurface surface)
        {
            IList<GeometryPoint> ring = surface.OuterLoop.Points;
            int longest = Enumerable.Range(0, ring.Count).OrderByDescending(i => Distance(ring[i], ring[(i + 1) % ring.Count])).First();
            GeometryPoint start = ring[longest];
            GeometryPoint end = ring[(longest + 1) % ring.Count];
            return new Point2D((start.X + end.X) / 2 - (end.Z - start.Z) * 1e-3, (start.Z + end.Z) / 2 + (end.X - start.X) * 1e-3);
        }

        private static GeometryPoint ClosestPoint(GeometryCurve curve, GeometryPoint point)
        {
            double x;
            double z;
            Routines2D.GetPointOnLineClosestTo(point.X, point.Z, curve.HeadPoint.X, curve.HeadPoint.Z, curve.EndPoint.X, curve.EndPoint.Z, out x, out z);
            return GeometryPoint.CreateNewXZPoint(x, z);
        }

        private static double Distance(GeometryPoint point1, GeometryPoint point2)
        {
            return Routines2D.Compute2DDistance(point1.X, point1.Z, point2.X, point2.Z);
        }

        private static long NextNumber(IEnumerable<IGeometryObject> items, int count)
        {
            long highest = 0;
            foreach (IGeometryObject item in items)
            {
                string number = string.Empty;
                long value;
                if (GeneralMathRoutines.GetContainingValue(item.Name, ref number) && long.TryParse(number, out value) && value > highest)
                {
                    highest = value;
                }
            }
            return System.Math.Max(highest, count) + 1;
        }
    }
}
