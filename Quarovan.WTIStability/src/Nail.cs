using System;
using System.ComponentModel;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The Nail (grout anchor).
    /// </summary>
    [Serializable]
    public class Nail : GeometryObject
    {
        #region Fields

        /// <summary>
        /// The head point object stays the same for the life of the nail. X, Y and Z write into it
        /// rather than replace it.
        /// </summary>
        private readonly GeometryPoint nailHeadPoint;
        private double bendingStiffness;
        private double diameterGrout;
        private double diameterNail;
        private double direction;
        private double horizontalSpacing;
        private ShearStressCurve lateralStressCurve;
        private double length;
        private double maxMom;
        private double maxPullForce;
        private double plasticMoment;
        private ShearStressCurve shearStressCurve;
        private bool useDefault;
        private bool useFacing;
        private bool useLateralStress;
        private bool useShearStress;
        private double yieldForce;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Nail class.
        /// </summary>
        public Nail()
        {
            // A new nail starts with a length of 3 and a nail diameter of 0.5. All other numbers
            // are 0 and all flags false, including useDefault, which is left at its default here.
            this.nailHeadPoint = new GeometryPoint();
            this.direction = 0.0;
            this.horizontalSpacing = 0.0;
            this.length = 3.0;
            this.diameterNail = 0.5;
            this.diameterGrout = 0.0;
            this.yieldForce = 0.0;
            this.plasticMoment = 0.0;
            this.bendingStiffness = 0.0;
            this.useFacing = false;
            this.shearStressCurve = new ShearStressCurve();
            this.lateralStressCurve = new ShearStressCurve();
            this.maxPullForce = 0.0;
            this.maxMom = 0.0;
            this.useShearStress = false;
            this.useLateralStress = false;
        }

        #endregion

        #region Properties

        public GeometryPoint NailHeadPoint
        {
            // This returns the live head point, so changing its coordinates directly raises none
            // of the events that X, Y and Z raise.
            get { return nailHeadPoint; }
        }


        /// <summary>
        /// Gets or sets the x-Coordinate of the nailhead point.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Width)]
        [Minimum(minInclusive: true, minValue: -1000000.0)]
        [Maximum(maxInclusive: true, maxValue: 1000000.0)]
        public double X
        {
            get
            {
                return nailHeadPoint.X;
            }
            set
            {
                // The comparison is exact: an equal value raises no event, while any difference,
                // however small, does. Every setter below that raises an event follows this
                // pattern.
                if (value == nailHeadPoint.X)
                    return;

                nailHeadPoint.X = value;
                // X, Y and Z publish a single Changed notice after the write, not the
                // BeforeChange/AfterChange pair the other properties use. X and Z give no property
                // name, while Y gives "Y".
                DataEventPublisher.Changed(this);
            }
        }

        /// <summary>
        /// Gets or sets the y-Coordinate of the nailhead point.
        /// </summary>
        /// <value>A double.</value>
        public double Y
        {
            get
            {
                return nailHeadPoint.Y;
            }
            // Y carries no unit or range attributes, unlike X and Z, so no attribute limit applies
            // to it.
            set
            {
                if (value == nailHeadPoint.Y)
                    return;

                nailHeadPoint.Y = value;
                DataEventPublisher.Changed(this, "Y");
            }
        }

        /// <summary>
        /// Gets or sets the z-Coordinate of the nailhead point.
        /// </summary>
        /// <value>A double.</value>
        [Minimum(minInclusive: true, minValue: -1000000.0)]
        [Maximum(maxInclusive: true, maxValue: 1000000.0)]
        [UnitAttribute(UnitType.Width)]
        public double Z
        {
            get
            {
                return nailHeadPoint.Z;
            }
            set
            {
                if (value == nailHeadPoint.Z)
                    return;

                nailHeadPoint.Z = value;
                DataEventPublisher.Changed(this);
            }
        }

        /// <summary>
        /// Gets or sets the Direction of the nail.
        /// </summary>
        /// <value>A double.</value>
        [DefaultValue(0)]
        [Minimum(minInclusive: true, minValue: -90.0)]
        [Maximum(maxInclusive: true, maxValue: 90.0)]
        [UnitAttribute(UnitType.Angle)]
        public double Direction
        {
            get
            {
                return direction;
            }
            // Direction is an angle limited by its attributes to -90 through 90 inclusive.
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
        /// Gets or sets the horizontal spacing of the nail.
        /// </summary>
        /// <value>The horizontal spacing.</value>
        [UnitAttribute(UnitType.Width)]
        [Minimum(minInclusive: true, minValue: -1000000.0)]
        [Maximum(maxInclusive: true, maxValue: 1000000.0)]
        public double HorizontalSpacing
        {
            get
            {
                return horizontalSpacing;
            }
            // Horizontal spacing may be negative. Its attribute range runs from -1000000 to
            // 1000000.
            set
            {
                if (value == horizontalSpacing)
                    return;

                DataEventPublisher.BeforeChange(this, "HorizontalSpacing");
                horizontalSpacing = value;
                DataEventPublisher.AfterChange(this, "HorizontalSpacing");
            }
        }

        /// <summary>
        /// Gets or sets the length of the nail.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Width)]
        [Minimum(minInclusive: true, minValue: 0.0)]
        [Maximum(maxInclusive: true, maxValue: 100)]
        public double Length
        {
            get
            {
                return length;
            }
            // Length is limited to 0 through 100. The constructor default of 3 lies inside that
            // range.
            set
            {
                if (value == length)
                    return;

                DataEventPublisher.BeforeChange(this, "Length");
                length = value;
                DataEventPublisher.AfterChange(this, "Length");
            }
        }

        /// <summary>
        /// Gets or sets the diameter of the nail.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Width)]
        [Minimum(minInclusive: true, minValue: 0.0)]
        [Maximum(maxInclusive: true, maxValue: 10)]
        public double DiameterNail
        {
            get
            {
                return diameterNail;
            }
            set
            {
                if (value == diameterNail)
                    return;

                DataEventPublisher.BeforeChange(this, "DiameterNail");
                diameterNail = value;
                DataEventPublisher.AfterChange(this, "DiameterNail");
            }
        }

        /// <summary>
        /// Gets or sets the diameter of the grout body.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Width)]
        [Minimum(minInclusive: true, minValue: 0.0)]
        [Maximum(maxInclusive: true, maxValue: 10)]
        public double DiameterGrout
        {
            get
            {
                return diameterGrout;
            }
            set
            {
                if (value == diameterGrout)
                    return;

                DataEventPublisher.BeforeChange(this, "DiameterGrout");
                diameterGrout = value;
                DataEventPublisher.AfterChange(this, "DiameterGrout");
            }
        }

        /// <summary>
        /// Gets or sets the yield force of the nail.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Force)]
        [Minimum(minInclusive: true, minValue: -100000.0)]
        [Maximum(maxInclusive: true, maxValue: 100000.0)]
        public double YieldForce
        {
            get
            {
                return yieldForce;
            }
            // Yield force may be negative. Its range runs from -100000 to 100000.
            set
            {
                if (value == yieldForce)
                    return;

                DataEventPublisher.BeforeChange(this, "YieldForce");
                yieldForce = value;
                DataEventPublisher.AfterChange(this, "YieldForce");
            }
        }

        /// <summary>
        /// Gets or sets the plastic moment of the nail.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.Moment)]
        [Minimum(minInclusive: true, minValue: 0.0)]
        [Maximum(maxInclusive: true, maxValue: 1000000.0)]
        public double PlasticMoment
        {
            get
            {
                return plasticMoment;
            }
            set
            {
                if (value == plasticMoment)
                    return;

                DataEventPublisher.BeforeChange(this, "PlasticMoment");
                plasticMoment = value;
                DataEventPublisher.AfterChange(this, "PlasticMoment");
            }
        }

        /// <summary>
        /// Gets or sets the flexural rigitidy of the nail.
        /// </summary>
        /// <value>A double.</value>
        [UnitAttribute(UnitType.FlexuralRigidity)]
        [Minimum(minInclusive: true, minValue: 0.0)]
        [Maximum(maxInclusive: true, maxValue: 1000000.0)]
        public double BendingStiffness
        {
            get
            {
                return bendingStiffness;
            }
            set
            {
                if (value == bendingStiffness)
                    return;

                DataEventPublisher.BeforeChange(this, "BendingStiffness");
                bendingStiffness = value;
                DataEventPublisher.AfterChange(this, "BendingStiffness");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ìts a nail or a tierod..
        /// </summary>
        /// <value><c>true</c> if [uses facing]; otherwise, <c>false</c>.</value>
        [UnitAttribute(UnitType.None)]
        public bool UseFacing
        {
            get
            {
                return useFacing;
            }
            set
            {
                if (value == useFacing)
                    return;

                DataEventPublisher.BeforeChange(this, "UseFacing");
                useFacing = value;
                DataEventPublisher.AfterChange(this, "UseFacing");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it has a shear stress.
        /// </summary>
        /// <value><c>true</c> if the nail has a shear stress; otherwise, <c>false</c>.</value>
        [UnitAttribute(UnitType.None)]
        public bool UseShearStress
        {
            get
            {
                return useShearStress;
            }
            set
            {
                if (value == useShearStress)
                    return;

                DataEventPublisher.BeforeChange(this, "UseShearStress");
                useShearStress = value;
                DataEventPublisher.AfterChange(this, "UseShearStress");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it has a lateral stress.
        /// </summary>
        /// <value><c>true</c> if the nail has a lateral stress; otherwise, <c>false</c>.</value>
        [UnitAttribute(UnitType.None)]
        public bool UseLateralStress
        {
            get
            {
                return useLateralStress;
            }
            set
            {
                if (value == useLateralStress)
                    return;

                DataEventPublisher.BeforeChange(this, "UseLateralStress");
                useLateralStress = value;
                DataEventPublisher.AfterChange(this, "UseLateralStress");
            }
        }

        /// <summary>
        /// Gets or sets the maximum pull force of the nail.
        /// </summary>
        /// <value>The maximum pull force.</value>
        [UnitAttribute(UnitType.Force)]
        public double MaxPullForce
        {
            get
            {
                return maxPullForce;
            }
            set
            {
                if (value == maxPullForce)
                    return;

                DataEventPublisher.BeforeChange(this, "MaxPullForce");
                maxPullForce = value;
                DataEventPublisher.AfterChange(this, "MaxPullForce");
            }
        }

        /// <summary>
        /// Gets or sets the maximum moment of the nail.
        /// </summary>
        /// <value>The max mom.</value>
        [UnitAttribute(UnitType.Moment)]
        public double MaxMom
        {
            get
            {
                return maxMom;
            }
            set
            {
                if (value == maxMom)
                    return;

                DataEventPublisher.BeforeChange(this, "MaxMom");
                maxMom = value;
                DataEventPublisher.AfterChange(this, "MaxMom");
            }
        }

        /// <summary>
        /// Gets or sets the shear stress curve of the nail.
        /// </summary>
        /// <value>The shear stress curve.</value>
        public ShearStressCurve ShearStressCurve
        {
            get
            {
                return shearStressCurve;
            }
            // Unlike the numeric properties, replacing a curve raises no change event, and the
            // curve is stored as given.
            set
            {
                shearStressCurve = value;
            }
        }

        /// <summary>
        /// Gets or sets the lateral stress curve of the nail.
        /// </summary>
        /// <value>The lateral stress curve.</value>
        public ShearStressCurve LateralStressCurve
        {
            get
            {
                return lateralStressCurve;
            }
            set
            {
                lateralStressCurve = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is the default nail.
        /// </summary>
        /// <value><c>true</c> if use default; otherwise, <c>false</c>.</value>
        public bool UseDefault
        {
            get
            {
                return useDefault;
            }
            // UseDefault, CriticalAngle and EI raise no change event when set.
            set
            {
                useDefault = value;
            }
        }

        public double CriticalAngle { get; set; }

        public double EI { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The bounds come from the head point alone, so length and direction do not widen them.
        /// </summary>
        public override GeometryBounds GetGeometryBounds()
        {
            return nailHeadPoint.GetGeometryBounds();
        }

        public override bool ContainsPoint(Point3D point, double tolerance)
        {
            // The hit test compares X and Z only, so Y plays no part in it.
            return Routines2D.DetermineIfPointsCoincide(point.GetPointXZ(), nailHeadPoint.GetPointXz(), tolerance);
        }

        #endregion
    }
}
