using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Pairs an uplift factor with the factor applied to cohesion and friction angle at that
    /// uplift.
    /// </summary>
    public class MultiplicationFactorOnCPhiForUplift
    {
        private double multiplicationFactor;
        private double upliftFactor;

        [Unit(UnitType.DimensionLess)]
        public double UpliftFactor
        {
            get { return upliftFactor; }
            set
            {
                // Assigns the field and raises change notification, so views and undo see the new
                // value.
                DataEventPublisherHelper.SetAndNotify2(this, out upliftFactor, value, uf => uf.UpliftFactor, true, true);
            }
        }

        [Unit(UnitType.DimensionLess)]
        public double MultiplicationFactor
        {
            get { return multiplicationFactor; }
            set
            {
                DataEventPublisherHelper.SetAndNotify2(this, out multiplicationFactor, value, mf => mf.MultiplicationFactor, true, true);
            }
        }
    }
}
