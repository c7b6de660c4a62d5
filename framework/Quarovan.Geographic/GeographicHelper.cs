using System;
using System.Collections.Generic;

namespace Quarovan.Geographic
{
    /// <summary>
    /// Routines on map lines.
    /// </summary>
    public class GeographicHelper
    {
        public static GeographicHelper Instance { get; } = new GeographicHelper();

        /// <summary>
        /// The point at the given distance along the line from its first point. An offset before
        /// the start gives the first point, one past the end the last point.
        /// </summary>
        public GeographicPoint FindGeographicPointByOffsetOnLine(double offset, IList<IGeographicPoint> line)
        {
            var point = new GeographicPoint();
            if (line.Count == 0)
            {
                return point;
            }
            point.SetCoordinate(line[0].X, line[0].Y);
            double travelled = 0;
            for (int i = 1; i < line.Count && offset > 0; i++)
            {
                double dx = line[i].X - line[i - 1].X;
                double dy = line[i].Y - line[i - 1].Y;
                double length = Math.Sqrt(dx * dx + dy * dy);
                if (travelled + length >= offset && length > 0)
                {
                    double fraction = (offset - travelled) / length;
                    point.SetCoordinate(line[i - 1].X + fraction * dx, line[i - 1].Y + fraction * dy);
                    return point;
                }
                travelled += length;
                point.SetCoordinate(line[i].X, line[i].Y);
            }
            return point;
        }
    }
}
