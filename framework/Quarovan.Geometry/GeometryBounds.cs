namespace Quarovan.Geometry
{
    /// <summary>
    /// An axis-aligned rectangle in the XZ plane.
    /// </summary>
    public class GeometryBounds
    {
        public GeometryBounds(double left, double right, double bottom, double top)
        {
            Left = left;
            Right = right;
            Bottom = bottom;
            Top = top;
        }

        public double Left { get; private set; }

        public double Right { get; private set; }

        public double Bottom { get; private set; }

        public double Top { get; private set; }

        /// <summary>
        /// True when (x, z) lies inside or on the rectangle.
        /// </summary>
        public bool ContainsPoint(double x, double z)
        {
            return x >= Left && x <= Right && z >= Bottom && z <= Top;
        }
    }
}
