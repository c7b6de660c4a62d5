using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// A geotextile: a reinforcement between a start and an end point with a tensile strength.
    /// </summary>
    public class Geotextile : GeometryPointSegment, IName
    {
        private double effectiveTensileStrength;
        private double reductionArea;

        /// <summary>
        /// The tensile strength the geotextile can mobilise, per metre width.
        /// </summary>
        [Unit(UnitType.ForceWidth)]
        [Minimum(0.0)]
        [Maximum(1e6)]
        public double EffectiveTensileStrength
        {
            get { return effectiveTensileStrength; }
            set { this.SetAndNotify(out effectiveTensileStrength, value, g => g.EffectiveTensileStrength); }
        }

        /// <summary>
        /// The length at each end over which the strength is reduced to zero.
        /// </summary>
        [Unit(UnitType.Length)]
        [Minimum(0.0)]
        [Maximum(1e6)]
        public double ReductionArea
        {
            get { return reductionArea; }
            set { this.SetAndNotify(out reductionArea, value, g => g.ReductionArea); }
        }
    }
}
