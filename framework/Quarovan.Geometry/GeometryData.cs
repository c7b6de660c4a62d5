using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A 2D geometry: points, the curves between them and the surfaces they enclose, with its
    /// limits and its surface line (the top boundary).
    /// </summary>
    public partial class GeometryData
    {
        private const double Tolerance = 1e-6;
        private readonly List<GeometryPoint> points = new List<GeometryPoint>();
        private readonly List<GeometryCurve> curves = new List<GeometryCurve>();
        private readonly List<GeometrySurface> surfaces = new List<GeometrySurface>();
        private readonly LocalizedGeometryPointString surfaceLine = new LocalizedGeometryPointString();
        private readonly Dictionary<GeometryType, IGeometryBuilderListeners> geometryBuilderListenersList =
            new Dictionary<GeometryType, IGeometryBuilderListeners>();
        private bool updatingSurfaceLine;

        public GeometryData()
        {
            IsAutomaticRegeneration = true;
            TopPoint = new TopPoint(this);
            TopCurves = new TopCurves(this);
            DataEventPublisher.OnAfterChange += OnAfterChange;
            DataEventPublisher.OnDataListModified += OnDataListModified;
        }

        public List<GeometryPoint> Points
        {
            get { return points; }
        }

        public List<GeometryCurve> Curves
        {
            get { return curves; }
        }

        public List<GeometrySurface> Surfaces
        {
            get { return surfaces; }
        }

        /// <summary>
        /// Left limit of the geometry.
        /// </summary>
        public double Left { get; set; }

        /// <summary>
        /// Right limit of the geometry.
        /// </summary>
        public double Right { get; set; }

        /// <summary>
        /// Bottom limit of the geometry.
        /// </summary>
        public double Bottom { get; set; }

        public double MinGeometryX { get; set; }

        public double MaxGeometryX { get; set; }

        public double MinGeometryZ { get; set; }

        public double MaxGeometryZ { get; set; }

        /// <summary>
        /// True when the surfaces are rebuilt from the curves after each edit.
        /// </summary>
        public bool IsAutomaticRegeneration { get; set; }

        [XmlIgnore]
        public TopPoint TopPoint { get; private set; }

        [XmlIgnore]
        public TopCurves TopCurves { get; private set; }

        public Dictionary<GeometryType, IGeometryBuilderListeners> GeometryBuilderListenersList
        {
            get { return geometryBuilderListenersList; }
        }

        /// <summary>
        /// The top boundary of the geometry from left to right, made of the geometry's own points.
        /// It is brought up to date on each read; a changed surface line is published as a
        /// modified list. Not stored, as it follows from the curves.
        /// </summary>
        [XmlIgnore]
        public LocalizedGeometryPointString SurfaceLine
        {
            get
            {
                if (!updatingSurfaceLine)
                {
                    UpdateSurfaceLine();
                }
                return surfaceLine;
            }
        }

        /// <summary>
        /// Sets MinGeometryX/Z and MaxGeometryX/Z to the extent of the points, or to the limits
        /// when there are no points.
        /// </summary>
        public void UpdateMinMax()
        {
            List<GeometryPoint> defined = points.Where(p => !double.IsNaN(p.X) && !double.IsNaN(p.Z)).ToList();
            if (defined.Count == 0)
            {
                MinGeometryX = Left;
                MaxGeometryX = Right;
                MinGeometryZ = Bottom;
                MaxGeometryZ = Bottom;
                return;
            }
            MinGeometryX = defined.Min(p => p.X);
            MaxGeometryX = defined.Max(p => p.X);
            MinGeometryZ = defined.Min(p => p.Z);
            MaxGeometryZ = defined.Max(p => p.Z);
        }

        /// <summary>
        /// The position of a drawn (3D) vertex in the geometry plane: X stays X, Z becomes Y.
        /// </summary>
        public Point2D GetLocalCoordinate(Point3D point)
        {
            return new Point2D(point.X, point.Z);
        }

        /// <summary>
        /// The level of the surface line at x; NaN without a surface line.
        /// </summary>
        public double GetSurfaceHeight(double x)
        {
            return SurfaceLine.GetZAtX(x);
        }

        /// <summary>
        /// Intersects segment p1-p2 with segment p3-p4, each given as {x, z}, ends included. On a
        /// crossing the point is written to intersection.
        /// </summary>
        public bool CheckIfIntersect(double[] p1, double[] p2, double[] p3, double[] p4, ref double[] intersection)
        {
            var line = new Line(new GeometryPoint(p1[0], 0.0, p1[1]), new GeometryPoint(p2[0], 0.0, p2[1]));
            var other = new Line(new GeometryPoint(p3[0], 0.0, p3[1]), new GeometryPoint(p4[0], 0.0, p4[1]));
            GeometryPoint crossing = line.GetIntersectPointXZ(other);
            if (crossing == null)
            {
                return false;
            }
            intersection[0] = crossing.X;
            intersection[1] = crossing.Z;
            return true;
        }

        /// <summary>
        /// Removes point from the geometry. With validate a point that still ends a curve is kept.
        /// </summary>
        public void Remove(GeometryPoint point, bool validate)
        {
            if (validate && curves.Any(c => c.HeadPoint == point || c.EndPoint == point))
            {
                return;
            }
            if (points.Remove(point))
            {
                DataEventPublisher.DataListModified(points);
            }
        }

        /// <summary>
        /// Names the items prefix 1, prefix 2, ... starting at counter, which ends at the next free
        /// number. With notify each renamed item is published as changed.
        /// </summary>
        public void RenumberGeometryItems(List<IGeometryObject> items, string prefix, ref long counter, bool notify)
        {
            foreach (IGeometryObject item in items)
            {
                item.Name = prefix + " " + counter++;
                if (notify)
                {
                    DataEventPublisher.Changed(item);
                }
            }
        }

        private void UpdateSurfaceLine()
        {
            List<GeometryPoint> top = DetermineSurfacePoints();
            bool changed = top.Count != surfaceLine.Points.Count;
            for (int i = 0; !changed && i < top.Count; i++)
            {
                changed = !ReferenceEquals(top[i], surfaceLine.Points[i]);
            }
            if (!changed)
            {
                return;
            }
            updatingSurfaceLine = true;
            try
            {
                surfaceLine.Points.Clear();
                foreach (GeometryPoint point in top)
                {
                    surfaceLine.Points.Add(point);
                }
                DataEventPublisher.DataListModified(surfaceLine);
            }
            finally
            {
                updatingSurfaceLine = false;
            }
        }

        /// <summary>
        /// The curve end points that lie on top of the geometry, ordered by x. Where the top steps
        /// at one x, the point of the higher side comes first.
        /// </summary>
        private List<GeometryPoint> DetermineSurfacePoints()
        {
            List<GeometryCurve> sloped = curves.Where(c => c.HeadPoint != null && c.EndPoint != null &&
                                                           Math.Abs(c.HeadPoint.X - c.EndPoint.X) > Tolerance).ToList();
            var result = new List<Tuple<GeometryPoint, double, double>>();
            foreach (GeometryPoint point in sloped.SelectMany(c => new[] { c.HeadPoint, c.EndPoint }).Distinct())
            {
                if (double.IsNaN(point.X) || double.IsNaN(point.Z) || result.Any(r => r.Item1.LocationEquals(point)))
                {
                    continue;
                }
                double fromLeft = TopLevel(sloped, point.X, true);
                double fromRight = TopLevel(sloped, point.X, false);
                if (Math.Abs(point.Z - fromLeft) < 1e-3 || Math.Abs(point.Z - fromRight) < 1e-3)
                {
                    result.Add(Tuple.Create(point, fromLeft, fromRight));
                }
            }
            return result.OrderBy(r => r.Item1.X)
                         .ThenBy(r => (double.IsNaN(r.Item2) || double.IsNaN(r.Item3) || r.Item2 <= r.Item3) ? r.Item1.Z : -r.Item1.Z)
                         .Select(r => r.Item1)
                         .ToList();
        }

        /// <summary>
        /// The highest level of the sloped curves at x, approached from the left or the right; NaN
        /// when no curve reaches x from that side.
        /// </summary>
        private static double TopLevel(IEnumerable<GeometryCurve> sloped, double x, bool fromLeft)
        {
            double level = double.NaN;
            foreach (GeometryCurve curve in sloped)
            {
                GeometryPoint left = curve.HeadPoint.X < curve.EndPoint.X ? curve.HeadPoint : curve.EndPoint;
                GeometryPoint right = ReferenceEquals(left, curve.HeadPoint) ? curve.EndPoint : curve.HeadPoint;
                bool reaches = fromLeft
                                   ? left.X < x - Tolerance && x <= right.X + Tolerance
                                   : left.X - Tolerance <= x && x < right.X - Tolerance;
                if (!reaches)
                {
                    continue;
                }
                double z = Routines2D.LinInpolY(left.X, left.Z, right.X, right.Z, x);
                if (double.IsNaN(level) || z > level)
                {
                    level = z;
                }
            }
            return level;
        }
    }
}
