using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// A tree on the slope: the wind force on the tree is passed to the soil through its root zone.
    /// </summary>
    public class TreeOnSlope : GeometryObject
    {
        /// <summary>
        /// Only assigned in the constructor; X, Y and Z change this same point.
        /// </summary>
        private readonly GeometryPoint treeOnSlopePoint = new GeometryPoint();
        private double windForce;
        private double widthOfRootZone;
        private double angleOfDistribution;
        private StabilityModel stabilityModel;

        /// <summary>
        /// The position of the tree. Writes made through this point raise no event.
        /// </summary>
        public GeometryPoint TreeOnSlopePoint
        {
            get { return treeOnSlopePoint; }
        }

        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double X
        {
            get { return treeOnSlopePoint.X; }
            set
            {
                if (value == treeOnSlopePoint.X)
                    return;

                treeOnSlopePoint.X = value;
                DataEventPublisher.Changed(this);
            }
        }

        public double Y
        {
            get { return treeOnSlopePoint.Y; }
            set
            {
                if (value == treeOnSlopePoint.Y)
                    return;

                treeOnSlopePoint.Y = value;
                DataEventPublisher.Changed(this, "Y");
            }
        }

        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double Z
        {
            get { return treeOnSlopePoint.Z; }
            set
            {
                if (value == treeOnSlopePoint.Z)
                    return;

                treeOnSlopePoint.Z = value;
                DataEventPublisher.Changed(this);
            }
        }

        /// <summary>
        /// The wind force on the tree. A force of 0 means the tree is not used.
        /// </summary>
        [Unit(UnitType.Force)]
        [Minimum(0.0)]
        [Maximum(1e6)]
        public double WindForce
        {
            get { return windForce; }
            set { this.SetAndNotify(out windForce, value, t => t.WindForce); }
        }

        [Unit(UnitType.Width)]
        [Minimum(0.0)]
        [Maximum(1e6)]
        public double WidthOfRootZone
        {
            get { return widthOfRootZone; }
            set { this.SetAndNotify(out widthOfRootZone, value, t => t.WidthOfRootZone); }
        }

        [Unit(UnitType.Angle)]
        [Minimum(0.0)]
        [Maximum(90.0)]
        public double AngleOfDistribution
        {
            get { return angleOfDistribution; }
            set { this.SetAndNotify(out angleOfDistribution, value, t => t.AngleOfDistribution); }
        }

        /// <summary>
        /// The model the tree belongs to; set by the model when the tree is assigned to it.
        /// </summary>
        [XmlIgnore]
        public StabilityModel StabilityModel
        {
            get { return stabilityModel; }
            set { stabilityModel = value; }
        }
    }
}
