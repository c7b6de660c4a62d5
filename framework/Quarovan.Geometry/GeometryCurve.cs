using System;
using Quarovan.Mathematics;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A straight boundary of a geometry, from its head point to its end point.
    /// </summary>
    [Serializable]
    public class GeometryCurve : GeometryObject
    {
        public GeometryCurve()
        {
        }

        public GeometryCurve(GeometryPoint headPoint, GeometryPoint endPoint)
        {
            HeadPoint = headPoint;
            EndPoint = endPoint;
        }

        public GeometryPoint HeadPoint { get; set; }

        public GeometryPoint EndPoint { get; set; }

        /// <summary>
        /// The point the curve starts from when walked in the direction.
        /// </summary>
        public GeometryPoint GetHeadPoint(CurveDirection direction)
        {
            return direction == CurveDirection.Forward ? HeadPoint : EndPoint;
        }

        /// <summary>
        /// The point the curve ends in when walked in the direction.
        /// </summary>
        public GeometryPoint GetEndPoint(CurveDirection direction)
        {
            return direction == CurveDirection.Forward ? EndPoint : HeadPoint;
        }

        /// <summary>
        /// True when point (X and Z) lies within tolerance of the curve.
        /// </summary>
        public override bool ContainsPoint(Point3D point, double tolerance)
        {
            if (HeadPoint == null || EndPoint == null)
            {
                return false;
            }
            return Routines2D.DoesPointExistInLine(HeadPoint.GetPointXz(), EndPoint.GetPointXz(), point.GetPointXZ(), tolerance);
        }
    }
}
