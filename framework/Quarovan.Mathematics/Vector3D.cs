using System;

namespace Quarovan.Mathematics
{
    /// <summary>
    /// A direction and length in space, e.g. the displacement of a drag.
    /// </summary>
    public class Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            Init(x, y, z);
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public void Init(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Scales the vector to length 1; a zero vector stays zero.
        /// </summary>
        public void Normalize()
        {
            double length = Math.Sqrt(X * X + Y * Y + Z * Z);
            if (length > 0)
            {
                Init(X / length, Y / length, Z / length);
            }
        }

        /// <summary>
        /// Turns the vector by the angle (radians, right-handed) about the axis through the origin
        /// (Rodrigues' rotation formula).
        /// </summary>
        public void RotateVectorAroundAxis(Vector3D axis, double angle)
        {
            var k = new Vector3D(axis.X, axis.Y, axis.Z);
            k.Normalize();
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            double dot = k.X * X + k.Y * Y + k.Z * Z;
            double crossX = k.Y * Z - k.Z * Y;
            double crossY = k.Z * X - k.X * Z;
            double crossZ = k.X * Y - k.Y * X;
            Init(X * cos + crossX * sin + k.X * dot * (1 - cos),
                 Y * cos + crossY * sin + k.Y * dot * (1 - cos),
                 Z * cos + crossZ * sin + k.Z * dot * (1 - cos));
        }

        public static Vector3D operator *(Vector3D vector, double factor)
        {
            return new Vector3D(vector.X * factor, vector.Y * factor, vector.Z * factor);
        }
    }
}
