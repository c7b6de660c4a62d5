using System;

namespace Quarovan.Mathematics
{
    /// <summary>
    /// A point in space, ordered by X, then Z, then Y.
    /// </summary>
    public class Point3D : IComparable<Point3D>
    {
        public Point3D()
        {
        }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        /// <summary>
        /// The projection on the XZ plane, with Z as the 2D Y.
        /// </summary>
        public Point2D GetPointXZ()
        {
            return new Point2D(X, Z);
        }

        public int CompareTo(Point3D other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = X.CompareTo(other.X);
            if (result == 0)
            {
                result = Z.CompareTo(other.Z);
            }
            return result != 0 ? result : Y.CompareTo(other.Y);
        }
    }
}
