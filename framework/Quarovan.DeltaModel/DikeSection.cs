using System.Collections.Generic;
using Quarovan.Geographic;

namespace Quarovan.DeltaModel
{
    /// <summary>
    /// A stretch of dike between two points on the dike line, each at its offset (distance along
    /// the line from its start).
    /// </summary>
    public class DikeSection : DikeLocation
    {
        public List<IGeographicPoint> DikeLine { get; } = new List<IGeographicPoint>();

        public DikeLinePoint BeginPoint { get; } = new DikeLinePoint();

        public DikeLinePoint EndPoint { get; } = new DikeLinePoint();

        public double OffsetBeginPoint
        {
            get { return BeginPoint.Offset; }
            set { BeginPoint.Offset = value; }
        }

        public double OffsetEndPoint
        {
            get { return EndPoint.Offset; }
            set { EndPoint.Offset = value; }
        }
    }

    /// <summary>
    /// A point on the dike line at its offset along the line.
    /// </summary>
    public class DikeLinePoint : GeographicPoint
    {
        public double Offset { get; set; }
    }
}
