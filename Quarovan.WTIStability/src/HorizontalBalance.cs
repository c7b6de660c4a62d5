using Quarovan.Geometry;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Logging;
using Quarovan.Standard.Ranges;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Class with the horizontal balance.
    /// </summary>
    public class HorizontalBalance : GeometryObject
    {
        private int nZInterval;

        private double xLeft;
        private double xRight;
        private double zBottom;
        private double zTop;

        /// <summary>
        /// Construct a Horizontal Balance object, initializes all variables.
        /// </summary>
        public HorizontalBalance()
        {
            // Starts at 1 so the default meets the Minimum(1) attribute.
            nZInterval = 1;
        }

        /// <summary>
        /// Sets and gets the left side of the horizontal balance
        /// </summary>
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e6, true, 1e-6)]
        [Unit(UnitType.m)]
        public double XLeft
        {
            get
            {
                return xLeft;
            }
            set
            {
                // Assigning the current value raises no events. The other setters here follow the
                // same rule.
                if (value == xLeft) return;
                DataEventPublisher.BeforeChange(this, "XLeft");
                xLeft = value;
                DataEventPublisher.AfterChange(this, "XLeft");
            }
        }

        /// <summary>
        /// Sets and gets the right side of the horizontal balance
        /// </summary>
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e6, true, 1e-6)]
        [Unit(UnitType.m)]
        public double XRight
        {
            get
            {
                return xRight;
            }
            set
            {
                if (value != xRight)
                {
                    DataEventPublisher.BeforeChange(this, "XRight");
                    xRight = value;
                    DataEventPublisher.AfterChange(this, "XRight");
                }
            }
        }

        /// <summary>
        /// Sets and gets the top of the horizontal balance
        /// </summary>
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e6, true, 1e-6)]
        [Unit(UnitType.m)]
        public double ZTop
        {
            get
            {
                return zTop;
            }
            set
            {
                if (value != zTop)
                {
                    DataEventPublisher.BeforeChange(this, "ZTop");
                    zTop = value;
                    DataEventPublisher.AfterChange(this, "ZTop");
                }
            }
        }

        /// <summary>
        /// Sets and gets the bottom of the horizontal balance
        /// </summary>
        [Minimum(-1e6, true, 1e-6)]
        [Maximum(1e6, true, 1e-6)]
        [Unit(UnitType.m)]
        public double ZBottom
        {
            get
            {
                return zBottom;
            }
            set
            {
                if (value != zBottom)
                {
                    DataEventPublisher.BeforeChange(this, "ZBottom");
                    zBottom = value;
                    DataEventPublisher.AfterChange(this, "ZBottom");
                }
            }
        }

        /// <summary>
        /// Sets and gets nummber of intervals in z direction
        /// </summary>
        [Minimum(1, true, 1e-6)]
        [Maximum(50, true, 1e-6)]
        [Unit(UnitType.None)]
        public int NZInterval
        {
            get
            {
                return nZInterval;
            }
            set
            {
                // Compared through the property, which reads the same field.
                if (value == NZInterval) return;
                DataEventPublisher.BeforeChange(this, "NZInterval");
                nZInterval = value;
                DataEventPublisher.AfterChange(this, "NZInterval");
            }
        }

        /// <summary>
        /// Arguments run left, right, bottom, top. The edges are not ordered here, so XLeft &gt;
        /// XRight is passed through unchanged.
        /// </summary>
        public override GeometryBounds GetGeometryBounds()
        {
            return new GeometryBounds(XLeft, XRight, ZBottom, ZTop);
        }

        /// <summary>
        /// The tolerance is not used and Y is ignored; only X and Z are tested against the bounds.
        /// </summary>
        public override bool ContainsPoint(Point3D point, double tolerance)
        {
            return GetGeometryBounds().ContainsPoint(point.X, point.Z);
        }
    }
}
