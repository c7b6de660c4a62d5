using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// A uniformly distributed load on the surface between a start and an end x.
    /// </summary>
    public class UniformLoad : GeometryObject
    {
        private double xStart;
        private double xEnd;
        private double magnitude;
        private double distributionAngle;
        private LoadTypeEnum loadType;

        /// <summary>
        /// Whether the load is always present, temporary, or the traffic load on the dike crest.
        /// </summary>
        public enum LoadTypeEnum
        {
            Permanent,
            Temporary,
            TrafficLoad
        }

        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double XStart
        {
            get { return xStart; }
            set { this.SetAndNotify(out xStart, value, u => u.XStart); }
        }

        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double XEnd
        {
            get { return xEnd; }
            set { this.SetAndNotify(out xEnd, value, u => u.XEnd); }
        }

        [Unit(UnitType.Stress)]
        [Minimum(0.0)]
        [Maximum(100000.0)]
        public double Magnitude
        {
            get { return magnitude; }
            set { this.SetAndNotify(out magnitude, value, u => u.Magnitude); }
        }

        /// <summary>
        /// The angle under which the load spreads into the soil.
        /// </summary>
        [Unit(UnitType.Angle)]
        [Minimum(0.0)]
        [Maximum(90.0)]
        public double DistributionAngle
        {
            get { return distributionAngle; }
            set { this.SetAndNotify(out distributionAngle, value, u => u.DistributionAngle); }
        }

        public LoadTypeEnum LoadType
        {
            get { return loadType; }
            set { this.SetAndNotify(out loadType, value, u => u.LoadType); }
        }

        /// <summary>
        /// The moment about the vertical through xCentre of the part of the load between xStart
        /// and xEnd, counter-clockwise positive: load left of xCentre gives a positive moment.
        /// </summary>
        public double GetMomentRoundX(double xCentre, double xStart, double xEnd)
        {
            double begin = System.Math.Max(XStart, xStart);
            double end = System.Math.Min(XEnd, xEnd);
            if (end <= begin)
            {
                return 0.0;
            }
            return Magnitude * (end - begin) * (xCentre - 0.5 * (begin + end));
        }
    }
}
