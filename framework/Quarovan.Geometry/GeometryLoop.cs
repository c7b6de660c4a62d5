using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.Mathematics;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A closed ring of geometry curves. Its points follow the curves in order, each corner once
    /// (the ring closes from the last point back to the first).
    /// </summary>
    [Serializable]
    public class GeometryLoop : GeometryPointString
    {
        /// <summary>
        /// Used only by GetPointsAtX: corners within 1e-6 of the x count as lying at it.
        /// </summary>
        private const double Tolerance = 1e-6;
        private readonly List<GeometryCurve> curveList = new List<GeometryCurve>();

        public List<GeometryCurve> CurveList
        {
            get { return curveList; }
        }

        /// <summary>
        /// The corner points, derived from CurveList on each call (so not stored).
        /// </summary>
        [XmlIgnore]
        public override IList<GeometryPoint> Points
        {
            // A new list is built on every call, so changes to it do not reach the loop. The
            // points are ignored in XML, leaving CurveList as the stored form.
            get { return GetCornerPoints(); }
        }

        public List<GeometryPoint> GetPointsAtX(double x)
        {
            return Points.Where(p => Math.Abs(p.X - x) < Tolerance).ToList();
        }

        public List<Point2D> GetLocalPoint2DList()
        {
            return Points.Select(p => p.GetPointXz()).ToList();
        }

        private List<GeometryPoint> GetCornerPoints()
        {
            var result = new List<GeometryPoint>();
            // Curves that lack an end point are left out of the walk.
            List<GeometryCurve> curves = curveList.Where(c => c != null && c.HeadPoint != null && c.EndPoint != null).ToList();
            if (curves.Count == 0)
            {
                return result;
            }
            GeometryCurve first = curves[0];
            GeometryPoint start = first.HeadPoint;
            GeometryPoint current = first.EndPoint;
            // The first curve is walked from whichever end it shares with the second. For example,
            // with A(p1→p2) and B(p1→p3), start becomes p2 and current becomes p1.
            if (curves.Count > 1 && (SamePoint(start, curves[1].HeadPoint) || SamePoint(start, curves[1].EndPoint)))
            {
                start = first.EndPoint;
                current = first.HeadPoint;
            }
            result.Add(start);
            result.Add(current);
            for (int i = 1; i < curves.Count; i++)
            {
                GeometryCurve curve = curves[i];
                GeometryPoint next;
                if (SamePoint(curve.HeadPoint, current))
                {
                    next = curve.EndPoint;
                }
                else if (SamePoint(curve.EndPoint, current))
                {
                    next = curve.HeadPoint;
                }
                else
                {
                    // A curve that does not touch the previous one adds both of its ends, so the
                    // gap stays in the ring.
                    result.Add(curve.HeadPoint);
                    next = curve.EndPoint;
                }
                // When the last curve comes back to the start, its end is not added again, because
                // the ring closes implicitly.
                if (i == curves.Count - 1 && SamePoint(next, start))
                {
                    break;
                }
                result.Add(next);
                current = next;
            }
            return result;
        }

        private static bool SamePoint(GeometryPoint point1, GeometryPoint point2)
        {
            // Points are the same when they are the same instance or share a location.
            return ReferenceEquals(point1, point2) || (point1 != null && point1.LocationEquals(point2));
        }
    }
}
