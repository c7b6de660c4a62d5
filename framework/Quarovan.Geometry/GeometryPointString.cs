using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A polyline of geometry points in the XZ plane. Points with a NaN X are placeholders and
    /// are skipped by the measuring routines.
    /// </summary>
    [Serializable]
    public class GeometryPointString : GeometryObject
    {
        private const double Tolerance = 1e-6;
        private readonly PointList points;

        public GeometryPointString()
        {
            points = new PointList(this);
        }

        /// <summary>
        /// The points; a point added here gets this string as owner unless it already has one.
        /// </summary>
        public virtual IList<GeometryPoint> Points
        {
            get { return points; }
        }

        public int Count
        {
            get { return Points.Count; }
        }

        public GeometryPoint this[int index]
        {
            get { return Points[index]; }
        }

        /// <summary>
        /// Adds point at index (at the end when index is out of range) or removes it, and
        /// publishes the change of the point list.
        /// </summary>
        public void AddOrRemoveListObject(GeometryPoint point, bool add, int index = -1)
        {
            if (add)
            {
                if (index >= 0 && index <= Points.Count)
                {
                    Points.Insert(index, point);
                }
                else
                {
                    Points.Add(point);
                }
                point.Owner = this;
            }
            else
            {
                Points.Remove(point);
            }
            DataEventPublisher.DataListModified(Points);
        }

        public double GetMinX()
        {
            return DefinedPoints().Select(p => p.X).DefaultIfEmpty(double.NaN).Min();
        }

        public double GetMaxX()
        {
            return DefinedPoints().Select(p => p.X).DefaultIfEmpty(double.NaN).Max();
        }

        public double GetMaxZ()
        {
            return DefinedPoints().Select(p => p.Z).DefaultIfEmpty(double.NaN).Max();
        }

        /// <summary>
        /// The z at x, interpolated between the points (taken in x order); level beyond the ends,
        /// NaN without points.
        /// </summary>
        public double GetZAtX(double x)
        {
            return GetZAtX(x, ExtraPolationMode.Horizontal);
        }

        /// <summary>
        /// The first x, at or after startX, where the line reaches level z; NaN when it does not.
        /// </summary>
        public double GetXAtZ(double z, double startX)
        {
            List<GeometryPoint> defined = SortedDefinedPoints();
            for (int i = 0; i < defined.Count - 1; i++)
            {
                GeometryPoint p1 = defined[i];
                GeometryPoint p2 = defined[i + 1];
                if (p2.X < startX || Math.Min(p1.Z, p2.Z) > z || Math.Max(p1.Z, p2.Z) < z)
                {
                    continue;
                }
                double x = Math.Abs(p2.Z - p1.Z) < Tolerance
                               ? Math.Max(p1.X, startX)
                               : p1.X + (z - p1.Z) * (p2.X - p1.X) / (p2.Z - p1.Z);
                if (x >= startX)
                {
                    return x;
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// A new string with the part between begin and end: interpolated points at both ends and
        /// copies of the points in between.
        /// </summary>
        public GeometryPointString GetPart(double begin, double end)
        {
            var part = new GeometryPointString();
            List<GeometryPoint> defined = SortedDefinedPoints();
            if (defined.Count == 0)
            {
                return part;
            }
            double start = Math.Max(begin, defined[0].X);
            double stop = Math.Min(end, defined[defined.Count - 1].X);
            if (start > stop)
            {
                return part;
            }
            part.Points.Add(new GeometryPoint(start, 0.0, GetZAtX(start)));
            foreach (GeometryPoint point in defined.Where(p => p.X > start + Tolerance && p.X < stop - Tolerance))
            {
                part.Points.Add(new GeometryPoint(point.X, point.Y, point.Z));
            }
            if (stop > start + Tolerance)
            {
                part.Points.Add(new GeometryPoint(stop, 0.0, GetZAtX(stop)));
            }
            return part;
        }

        /// <summary>
        /// Removes each point that lies at the same location as the point before it.
        /// </summary>
        public void CondensePoints()
        {
            for (int i = Points.Count - 1; i > 0; i--)
            {
                if (Points[i].LocationEquals(Points[i - 1]))
                {
                    Points.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes duplicate points and points that lie on the straight line between their
        /// neighbours.
        /// </summary>
        public void RemoveUnnecessaryPoints()
        {
            CondensePoints();
            for (int i = Points.Count - 2; i > 0; i--)
            {
                GeometryPoint previous = Points[i - 1];
                GeometryPoint current = Points[i];
                GeometryPoint next = Points[i + 1];
                double cross = (current.X - previous.X) * (next.Z - previous.Z) - (current.Z - previous.Z) * (next.X - previous.X);
                bool between = (current.X - previous.X) * (next.X - current.X) + (current.Z - previous.Z) * (next.Z - current.Z) >= 0;
                if (Math.Abs(cross) < Tolerance && between)
                {
                    Points.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Orders the points by X; points with equal X keep their order.
        /// </summary>
        public void SortPointsByXAscending()
        {
            List<GeometryPoint> sorted = Points.OrderBy(p => p.X).ToList();
            Points.Clear();
            foreach (GeometryPoint point in sorted)
            {
                Points.Add(point);
            }
        }

        /// <summary>
        /// The crossings of this string with the segment line, in the order of this string.
        /// </summary>
        public IList<GeometryPoint> IntersectionPointsXzWithLineXz(Line line)
        {
            var result = new List<GeometryPoint>();
            for (int i = 0; i < Points.Count - 1; i++)
            {
                GeometryPoint crossing = new Line(Points[i], Points[i + 1]).GetIntersectPointXZ(line);
                if (crossing != null && (result.Count == 0 || !result[result.Count - 1].LocationEquals(crossing)))
                {
                    result.Add(crossing);
                }
            }
            return result;
        }

        /// <summary>
        /// The crossings of this string with the other string (closed when it is a loop), in the
        /// order of this string.
        /// </summary>
        public List<GeometryPoint> IntersectionXzPointsWithGeometryString(GeometryPointString other)
        {
            var result = new List<GeometryPoint>();
            IList<GeometryPoint> otherPoints = other.Points;
            int otherSegments = other is GeometryLoop ? otherPoints.Count : otherPoints.Count - 1;
            for (int i = 0; i < Points.Count - 1; i++)
            {
                var segment = new Line(Points[i], Points[i + 1]);
                for (int j = 0; j < otherSegments; j++)
                {
                    var otherSegment = new Line(otherPoints[j], otherPoints[(j + 1) % otherPoints.Count]);
                    GeometryPoint crossing = segment.GetIntersectPointXZ(otherSegment);
                    if (crossing != null && !result.Any(p => p.LocationEquals(crossing)))
                    {
                        result.Add(crossing);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Every level at which this string meets the vertical at x, in the order of the string;
        /// both ends of a vertical segment at x count.
        /// </summary>
        public List<double> GetAllZatXForLine(double x)
        {
            var result = new List<double>();
            for (int i = 0; i < Points.Count - 1; i++)
            {
                GeometryPoint p1 = Points[i];
                GeometryPoint p2 = Points[i + 1];
                if (x < Math.Min(p1.X, p2.X) - Tolerance || x > Math.Max(p1.X, p2.X) + Tolerance)
                {
                    continue;
                }
                if (Math.Abs(p2.X - p1.X) < Tolerance)
                {
                    AddLevel(result, p1.Z);
                    AddLevel(result, p2.Z);
                }
                else
                {
                    AddLevel(result, p1.Z + (x - p1.X) * (p2.Z - p1.Z) / (p2.X - p1.X));
                }
            }
            return result;
        }

        /// <summary>
        /// Where point lies relative to this string, continued beyond its ends as mode says.
        /// </summary>
        public RelativeXzPosition PositionXzOfPointRelatedToExtrapolatedLine(GeometryPoint point, ExtraPolationMode mode)
        {
            double z = GetZAtX(point.X, mode);
            if (double.IsNaN(z))
            {
                return RelativeXzPosition.BeyondTheLine;
            }
            if (Math.Abs(point.Z - z) < 1e-3)
            {
                return RelativeXzPosition.OnTheLine;
            }
            return point.Z > z ? RelativeXzPosition.AboveLine : RelativeXzPosition.BelowLine;
        }

        public override GeometryBounds GetGeometryBounds()
        {
            List<GeometryPoint> defined = DefinedPoints().ToList();
            if (defined.Count == 0)
            {
                return null;
            }
            return new GeometryBounds(defined.Min(p => p.X), defined.Max(p => p.X), defined.Min(p => p.Z), defined.Max(p => p.Z));
        }

        private static void AddLevel(List<double> levels, double z)
        {
            if (!levels.Any(level => Math.Abs(level - z) < Tolerance))
            {
                levels.Add(z);
            }
        }

        private IEnumerable<GeometryPoint> DefinedPoints()
        {
            return Points.Where(p => p != null && !double.IsNaN(p.X) && !double.IsNaN(p.Z));
        }

        private List<GeometryPoint> SortedDefinedPoints()
        {
            return DefinedPoints().OrderBy(p => p.X).ToList();
        }

        private double GetZAtX(double x, ExtraPolationMode mode)
        {
            List<GeometryPoint> defined = SortedDefinedPoints();
            if (defined.Count == 0)
            {
                return double.NaN;
            }
            GeometryPoint first = defined[0];
            GeometryPoint last = defined[defined.Count - 1];
            if (x < first.X - Tolerance || x > last.X + Tolerance)
            {
                if (mode == ExtraPolationMode.NaN)
                {
                    return double.NaN;
                }
                return x < first.X ? first.Z : last.Z;
            }
            for (int i = 0; i < defined.Count - 1; i++)
            {
                GeometryPoint p1 = defined[i];
                GeometryPoint p2 = defined[i + 1];
                if (x <= p2.X)
                {
                    if (p2.X - p1.X < Tolerance)
                    {
                        return p2.Z;
                    }
                    return p1.Z + (Math.Max(x, p1.X) - p1.X) * (p2.Z - p1.Z) / (p2.X - p1.X);
                }
            }
            return last.Z;
        }

        /// <summary>
        /// Point list that sets the owner of points added to it.
        /// </summary>
        [Serializable]
        private class PointList : Collection<GeometryPoint>
        {
            private readonly GeometryPointString owner;

            public PointList(GeometryPointString owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, GeometryPoint item)
            {
                base.InsertItem(index, item);
                AdoptPoint(item);
            }

            protected override void SetItem(int index, GeometryPoint item)
            {
                GeometryPoint replaced = this[index];
                base.SetItem(index, item);
                ReleasePoint(replaced);
                AdoptPoint(item);
            }

            protected override void RemoveItem(int index)
            {
                GeometryPoint removed = this[index];
                base.RemoveItem(index);
                ReleasePoint(removed);
            }

            protected override void ClearItems()
            {
                var removed = new List<GeometryPoint>(this);
                base.ClearItems();
                foreach (GeometryPoint item in removed)
                {
                    ReleasePoint(item);
                }
            }

            /// <summary>
            /// Clears the owner of a point that has left the list, if this string owned it.
            /// </summary>
            private void ReleasePoint(GeometryPoint item)
            {
                if (item != null && item.Owner == owner && !Contains(item))
                {
                    item.Owner = null;
                }
            }

            private void AdoptPoint(GeometryPoint item)
            {
                if (item != null && item.Owner == null)
                {
                    item.Owner = owner;
                }
            }
        }
    }
}
