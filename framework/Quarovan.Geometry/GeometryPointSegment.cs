using System;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A named segment between a start and an end point; the coordinate properties publish their
    /// changes.
    /// </summary>
    [Serializable]
    public class GeometryPointSegment : GeometryObject
    {
        public GeometryPointSegment()
        {
            // A new segment always has both points, so the coordinate getters can read them
            // straight away.
            StartPoint = new GeometryPoint();
            EndPoint = new GeometryPoint();
        }

        public GeometryPoint StartPoint { get; set; }

        public GeometryPoint EndPoint { get; set; }

        public double StartX
        {
            get { return StartPoint.X; }
            set { SetCoordinate(StartPoint, value, "StartX", (p, v) => p.X = v, p => p.X); }
        }

        public double StartZ
        {
            get { return StartPoint.Z; }
            set { SetCoordinate(StartPoint, value, "StartZ", (p, v) => p.Z = v, p => p.Z); }
        }

        public double EndX
        {
            get { return EndPoint.X; }
            set { SetCoordinate(EndPoint, value, "EndX", (p, v) => p.X = v, p => p.X); }
        }

        public double EndZ
        {
            get { return EndPoint.Z; }
            set { SetCoordinate(EndPoint, value, "EndZ", (p, v) => p.Z = v, p => p.Z); }
        }

        private void SetCoordinate(GeometryPoint point, double value, string property,
                                   Action<GeometryPoint, double> write, Func<GeometryPoint, double> read)
        {
            // An equal value raises no events. The comparison is exact, so even a tiny difference
            // counts as a change.
            if (value == read(point))
            {
                return;
            }
            // The events name the segment and its own property (such as StartX), not the point
            // that changes.
            DataEventPublisher.BeforeChange(this, property);
            write(point, value);
            DataEventPublisher.AfterChange(this, property);
        }
    }
}
