using System;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A straight segment between two geometry points.
    /// </summary>
    public class Line
    {
        private const double Epsilon = 1e-9;

        public Line()
        {
        }

        public Line(GeometryPoint beginPoint, GeometryPoint endPoint)
        {
            SetBeginAndEndPoints(beginPoint, endPoint);
        }

        public GeometryPoint BeginPoint { get; set; }

        public GeometryPoint EndPoint { get; set; }

        public void SetBeginAndEndPoints(GeometryPoint beginPoint, GeometryPoint endPoint)
        {
            BeginPoint = beginPoint;
            EndPoint = endPoint;
        }

        /// <summary>
        /// Makes this the level line at z from x1 to x2.
        /// </summary>
        public void CreateHorizontalZLine(double x1, double x2, double z)
        {
            SetBeginAndEndPoints(new GeometryPoint(x1, 0.0, z), new GeometryPoint(x2, 0.0, z));
        }

        /// <summary>
        /// The crossing of both segments in the XZ plane, ends included; null when they do not
        /// meet or run parallel.
        /// </summary>
        public GeometryPoint GetIntersectPointXZ(Line other)
        {
            double dx1 = EndPoint.X - BeginPoint.X;
            double dz1 = EndPoint.Z - BeginPoint.Z;
            double dx2 = other.EndPoint.X - other.BeginPoint.X;
            double dz2 = other.EndPoint.Z - other.BeginPoint.Z;
            double denominator = dx1 * dz2 - dz1 * dx2;
            if (Math.Abs(denominator) < Epsilon)
            {
                return null;
            }
            double ox = other.BeginPoint.X - BeginPoint.X;
            double oz = other.BeginPoint.Z - BeginPoint.Z;
            double mu1 = (ox * dz2 - oz * dx2) / denominator;
            double mu2 = (ox * dz1 - oz * dx1) / denominator;
            if (mu1 < -Epsilon || mu1 > 1 + Epsilon || mu2 < -Epsilon || mu2 > 1 + Epsilon)
            {
                return null;
            }
            return new GeometryPoint(BeginPoint.X + mu1 * dx1, 0.0, BeginPoint.Z + mu1 * dz1);
        }
    }
}
