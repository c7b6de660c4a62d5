using Quarovan.Probabilistic;
using Quarovan.Standard;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A preconsolidation stress measured at a point of a 2D soil profile.
    /// </summary>
    public class PreConsolidationStress
    {
        public PreConsolidationStress()
        {
            StressStochast = new Stochast("StressValue", DistributionType.LogNormal)
            {
                Owner = this,
                AssociatedPropertyName = "StressValue"
            };
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public Stochast StressStochast { get; private set; }

        /// <summary>
        /// The stress [kPa]: the stochast mean, or the value the active transformer gives for it.
        /// </summary>
        public double StressValue
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.StressValue, StressStochast.Mean); }
        }
    }
}
