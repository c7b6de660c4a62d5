using System;
using System.Drawing;
using Quarovan.Mathematics;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// A projection with its own scale per axis: the world point (Left, Top) lies at pixel (0, 0)
    /// and world z runs upwards on the screen.
    /// </summary>
    public class Projection : IProjection
    {
        public Projection()
        {
            ScaleX = 1;
            ScaleZ = 1;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        /// <summary>
        /// Pixels per world unit along x.
        /// </summary>
        public double ScaleX { get; set; }

        /// <summary>
        /// Pixels per world unit along z.
        /// </summary>
        public double ScaleZ { get; set; }

        public Point ConvertToScreen(Point2D point)
        {
            return new Point(ToPixel((point.X - Left) * ScaleX), ToPixel((Top - point.Y) * ScaleZ));
        }

        public Point2D ConvertToWorld(Point point)
        {
            return new Point2D(Left + point.X / ScaleX, Top - point.Y / ScaleZ);
        }

        private static int ToPixel(double value)
        {
            return (int)Math.Round(Math.Max(int.MinValue / 2.0, Math.Min(int.MaxValue / 2.0, value)));
        }
    }
}
