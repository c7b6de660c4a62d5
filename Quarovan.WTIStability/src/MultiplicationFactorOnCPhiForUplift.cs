/*
 * Holds two dimensionless values, an uplift factor and the multiplication factor paired with it.
 * Each setter stores its value through SetAndNotify, so change listeners are told.
 */
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    public class MultiplicationFactorOnCPhiForUplift
    {
        private double multiplicationFactor;
        private double upliftFactor;

        [Unit(UnitType.Dimensionless)]
        public double UpliftFactor
        {
            get { return upliftFactor; }
            set
            {
                // The lambda identifies the property in the change notification, and the out
                // parameter writes the backing field.
                this.SetAndNotify(out upliftFactor, value, uf => uf.UpliftFactor);
            }
        }

        [Unit(UnitType.Dimensionless)]
        public double MultiplicationFactor
        {
            get { return multiplicationFactor; }
            set
            {
                this.SetAndNotify(out multiplicationFactor, value, mf => mf.MultiplicationFactor);
            }
        }
    }
}
