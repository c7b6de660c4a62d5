using Quarovan.Mathematics;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A straight part of the top of a geometry, not covered by other soil.
    /// </summary>
    public class UnCoveredPart
    {
        public UnCoveredPart(Point2D startPoint, Point2D endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point2D StartPoint { get; private set; }

        public Point2D EndPoint { get; private set; }
    }
}
