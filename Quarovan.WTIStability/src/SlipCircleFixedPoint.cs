using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Ranges;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// This class contains the SlipCircle Fixed Point data.
    /// </summary>
    public class SlipCircleFixedPoint : GeometryObject
    {
        /// <summary>
        /// Readonly, so FixedGeometryPoint always returns the same instance. Callers may edit it
        /// directly.
        /// </summary>
        private readonly GeometryPoint fixedGeometryPoint = new GeometryPoint();
        private ISlipCircleGridOwner owner;
        private bool useFixedPoint;

        /// <summary>
        /// Gets the Fixed <see cref="GeometryPoint"/>
        /// </summary>
        public GeometryPoint FixedGeometryPoint
        {
            get
            {
                return fixedGeometryPoint;
            }
        }

        /// <summary>
        /// Sets and gets the X value of the fixed geometrypoint.
        /// </summary>
        [Unit(UnitType.m)]
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e6, true, 1e-6)]
        public double XFixed
        {
            get
            {
                return fixedGeometryPoint.X;
            }
            // Writes straight to the point and raises no change events, unlike UseFixedPoint.
            set
            {
                fixedGeometryPoint.X = value;
            }
        }

        /// <summary>
        /// Sets and gets the Z value of the fixed geometrypoint.
        /// </summary>
        [Unit(UnitType.m)]
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e6, true, 1e-6)]
        public double ZFixed
        {
            get
            {
                return fixedGeometryPoint.Z;
            }
            set
            {
                fixedGeometryPoint.Z = value;
            }
        }

        /// <summary>
        /// By set the use of the fixed point to true, 
        /// the calculation is a fixed point calculation (Bishops fixed point).
        /// </summary>
        public bool UseFixedPoint
        {
            get
            {
                return useFixedPoint;
            }
            set
            {
                // Before and after events are raised only on a real change.
                if (value != useFixedPoint)
                {
                    DataEventPublisher.BeforeChange(this, "UseFixedPoint");
                    useFixedPoint = value;
                    DataEventPublisher.AfterChange(this, "UseFixedPoint");
                }
                // Changed is raised on every assignment, even when the flag keeps its value.
                DataEventPublisher.Changed(this);
            }
        }

        /// <summary>
        /// Sets and gets the Owner of the fixed point.
        /// </summary>
        [XmlIgnore]
        public ISlipCircleGridOwner Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }
    }
}
