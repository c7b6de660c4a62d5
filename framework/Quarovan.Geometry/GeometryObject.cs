using System;
using System.Xml.Serialization;
using Quarovan.Mathematics;

namespace Quarovan.Geometry
{
    /// <summary>
    /// Base of the named objects of a geometry, with their extent and hit test.
    /// </summary>
    [Serializable]
    public class GeometryObject : IGeometryObject
    {
        public virtual string Name { get; set; }

        /// <summary>
        /// The object this one belongs to, such as the point string holding a point.
        /// </summary>
        [XmlIgnore]
        public object Owner { get; set; }

        /// <summary>
        /// The extent of the object; null when it has no position.
        /// </summary>
        public virtual GeometryBounds GetGeometryBounds()
        {
            return null;
        }

        /// <summary>
        /// True when point (X and Z) lies within tolerance of the object's bounds.
        /// </summary>
        public virtual bool ContainsPoint(Point3D point, double tolerance)
        {
            GeometryBounds bounds = GetGeometryBounds();
            if (bounds == null)
            {
                return false;
            }
            return new GeometryBounds(bounds.Left - tolerance, bounds.Right + tolerance, bounds.Bottom - tolerance, bounds.Top + tolerance)
                .ContainsPoint(point.X, point.Z);
        }

        public override string ToString()
        {
            return Name ?? base.ToString();
        }
    }
}
