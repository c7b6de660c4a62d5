using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The degree of consolidation (in %) of one consolidated layer due to one consolidator.
    /// </summary>
    public class ConsolidationValue
    {
        private object consolidator;
        private object consolidated;
        // A pair counts as fully consolidated until a degree is set.
        private double value = 100.0;

        /// <summary>
        /// The load, earthquake or soil layer that causes the excess pore pressure.
        /// </summary>
        public object Consolidator
        {
            get { return consolidator; }
            set { consolidator = value; }
        }

        /// <summary>
        /// The soil layer in which the excess pore pressure develops.
        /// </summary>
        public object Consolidated
        {
            get { return consolidated; }
            set { consolidated = value; }
        }

        [Minimum(0.0)]
        [Maximum(100.0)]
        public double Value
        {
            get { return value; }
            set { this.SetAndNotify(out this.value, value, v => v.Value); }
        }
    }
}
