namespace Quarovan.Mathematics
{
    /// <summary>
    /// A point in a plane; in the geometry's local plane Y holds the height (Z).
    /// </summary>
    public class Point2D
    {
        public Point2D()
        {
        }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public void Init(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
