/*
 * A point string for a slip plane that carries a StabilityModel reference, which is not
 * serialized, and exposes its end points as attached points.
 */
using System.Xml.Serialization;
using Quarovan.Geometry;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// This class holds the data for a slip plane.
    /// </summary>
    public class SlipPlane : GeometryPointString, IHasGeometryPointStringAttachedPoints
    {
        private StabilityModel stabilityModel;

        /// <summary>
        /// SlipPlane contructor.
        /// </summary>
        public SlipPlane()
        {
        }

        [XmlIgnore]
        public StabilityModel StabilityModel
        {
            get
            {
                return stabilityModel;
            }
            set
            {
                stabilityModel = value;
            }
        }

        public GeometryPoint[] GetGeometryPointStringAttachedPoints()
        {
            // Returns the end points: none for an empty string, the single point when there is
            // one, and otherwise the first and last, so five points give Points[0] and Points[4].
            if (Points.Count == 0)
            {
                return new GeometryPoint[0];
            }
            if (Points.Count == 1)
            {
                return new [] { Points[0] };
            }
            return new [] { Points[0], Points[Points.Count-1] };
        }
    }
}
