using System;
using Quarovan.Geometry;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The line load.
    /// </summary>
    [Serializable]
    public class LineLoad : GeometryObject
    {
        #region Fields

        private double direction;
        private double distribution;
        /// <summary>
        /// This field is only assigned in the constructor. X, Y and Z change the coordinates of
        /// this same object, and LineLoadPoint hands it out, so writes made through that property
        /// raise no event.
        /// </summary>
        private GeometryPoint lineLoadPoint;

        private double magnitude;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the LineLoad class.
        /// </summary>
        public LineLoad()
        {
            // A new line load has magnitude, direction and distribution 0.
            this.magnitude = 0.0;
            this.direction = 0.0;
            this.distribution = 0.0;
            this.lineLoadPoint = new GeometryPoint();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the point of the line load.
        /// </summary>
        /// <value>The point of the line load.</value>
        public GeometryPoint LineLoadPoint
        {
            get { return lineLoadPoint; }
        }

        /// <summary>
        /// Gets or sets the magnitude of the line load.
        /// </summary>
        /// <value>A double.</value>
        [Minimum(minInclusive: true, minValue: 0.0)]
        [UnitAttribute(UnitType.Moment)]
        [Maximum(maxInclusive: true, maxValue: 100000)]
        public double Magnitude
        {
            get
            {
                return magnitude;
            }
            // Magnitude cannot be negative. Its range runs from 0 to 100000.
            set
            {
                if (value == magnitude)
                    return;

                DataEventPublisher.BeforeChange(this, "Magnitude");
                magnitude = value;
                DataEventPublisher.AfterChange(this, "Magnitude");
            }
        }

        /// <summary>
        /// Gets or sets the direction of the line load.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Angle)]
        [Minimum(minInclusive: true, minValue: -90.0)]
        [Maximum(maxInclusive: true, maxValue: 90.0)]
        public double Direction
        {
            get
            {
                return direction;
            }
            // Direction may range from -90 to 90, while Distribution below is limited to 0 through
            // 90.
            set
            {
                if (value == direction)
                    return;

                DataEventPublisher.BeforeChange(this, "Direction");
                direction = value;
                DataEventPublisher.AfterChange(this, "Direction");
            }
        }

        /// <summary>
        /// Gets or sets the distribution of the line load.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Angle)]
        [Minimum(minInclusive: true, minValue: 0.0)]
        [Maximum(maxInclusive: true, maxValue: 90.0)]
        public double Distribution
        {
            get
            {
                return distribution;
            }
            set
            {
                if (value == distribution)
                    return;

                DataEventPublisher.BeforeChange(this, "Distribution");
                distribution = value;
                DataEventPublisher.AfterChange(this, "Distribution");
            }
        }

        /// <summary>
        /// Gets or sets the x-Coordinate of the line load.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Width)]
        [Minimum(minInclusive: true, minValue: -1000000.0)]
        [Maximum(maxInclusive: true, maxValue: 1000000.0)]
        public double X
        {
            get
            {
                return lineLoadPoint.X;
            }
            set
            {
                // The position setters publish one Changed notice after the write instead of a
                // BeforeChange/AfterChange pair. X and Z give no property name, while Y gives "Y".
                if (value == lineLoadPoint.X)
                    return;

                lineLoadPoint.X = value;

                DataEventPublisher.Changed(this);
            }
        }

        /// <summary>
        /// Gets or sets the y-Coordinate of the line load.
        /// </summary>
        /// <value>A double.</value>
        public double Y
        {
            get
            {
                return lineLoadPoint.Y;
            }
            // Y carries no unit or range attributes, unlike X and Z.
            set
            {
                if (value == lineLoadPoint.Y)
                    return;

                lineLoadPoint.Y = value;

                DataEventPublisher.Changed(this, "Y");
            }
        }

        /// <summary>
        /// Gets or sets the z-Coordinate of the line load.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Width)]
        [Minimum(minInclusive: true, minValue: -1000000.0)]
        [Maximum(maxInclusive: true, maxValue: 1000000.0)]
        public double Z
        {
            get
            {
                return lineLoadPoint.Z;
            }
            set
            {
                if (value == lineLoadPoint.Z)
                    return;

                lineLoadPoint.Z = value;

                DataEventPublisher.Changed(this);
            }
        }

        #endregion

        #region Methods

        public override GeometryBounds GetGeometryBounds()
        {
            // The bounds are those of the single load point.
            return lineLoadPoint.GetGeometryBounds();
        }

        public override bool ContainsPoint(Point3D point, double tolerance)
        {
            // The hit test compares X and Z only, so Y plays no part in it.
            return Routines2D.DetermineIfPointsCoincide(point.GetPointXZ(), lineLoadPoint.GetPointXz(), tolerance);
        }

        #endregion
    }
}
