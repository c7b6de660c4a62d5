using System;
using System.Xml.Serialization;
using Quarovan.Mathematics;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A point of a geometry. Writing X, Y or Z raises no event; the owner of the point publishes
    /// changes. Points sort by X, then Z.
    /// </summary>
    [Serializable]
    public class GeometryPoint : GeometryObject, ICloneable, IComparable<GeometryPoint>
    {
        private const double DefaultTolerance = 1e-6;

        public GeometryPoint()
        {
        }

        public GeometryPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        /// <summary>
        /// Describes where the point belongs: the name of its owner, or empty.
        /// </summary>
        [XmlIgnore]
        public string Description
        {
            get
            {
                var owner = Owner as IGeometryObject;
                return owner != null ? owner.Name : string.Empty;
            }
        }

        public static GeometryPoint CreateNewXZPoint(double x, double z)
        {
            return new GeometryPoint(x, 0.0, z);
        }

        /// <summary>
        /// True when other lies at the same X and Z, within tolerance.
        /// </summary>
        public bool LocationEquals(GeometryPoint other, double tolerance = DefaultTolerance)
        {
            if (other == null)
            {
                return false;
            }
            return Math.Abs(X - other.X) <= tolerance && Math.Abs(Z - other.Z) <= tolerance;
        }

        public Point3D GetPoint3D()
        {
            return new Point3D(X, Y, Z);
        }

        public Point2D GetPointXz()
        {
            return new Point2D(X, Z);
        }

        public override GeometryBounds GetGeometryBounds()
        {
            return new GeometryBounds(X, X, Z, Z);
        }

        /// <summary>
        /// A copy with the same name and coordinates but no owner.
        /// </summary>
        public object Clone()
        {
            return new GeometryPoint(X, Y, Z) { Name = Name };
        }

        public int CompareTo(GeometryPoint other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = X.CompareTo(other.X);
            return result != 0 ? result : Z.CompareTo(other.Z);
        }
    }
}
