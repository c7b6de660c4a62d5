namespace Quarovan.Geographic
{
    /// <summary>
    /// A point on the map.
    /// </summary>
    public class GeographicPoint : IGeographicPoint
    {
        public double X { get; set; }

        public double Y { get; set; }

        public void SetCoordinate(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
