namespace Quarovan.WTIStability
{
    /// <summary>
    /// A safety zone of a calculation result, holding the sliding curve with the lowest safety factor.
    /// </summary>
    public class Zone
    {
        private string name;
        private SlidingCurve minimumSafetyCurve;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public SlidingCurve MinimumSafetyCurve
        {
            get { return minimumSafetyCurve; }
            set { minimumSafetyCurve = value; }
        }

        /// <summary>
        /// The safety factor of the minimum safety curve, or NaN while the zone has no curve.
        /// </summary>
        public double SafetyFactor
        {
            get { return minimumSafetyCurve != null ? minimumSafetyCurve.SafetyFactor : double.NaN; }
        }

        /// <summary>
        /// A zone without a minimum safety curve holds no result.
        /// </summary>
        public bool IsEmpty
        {
            get { return minimumSafetyCurve == null; }
        }

        /// <summary>
        /// Creates a zone without result, used when a sliding model has no zones.
        /// </summary>
        public static Zone Empty()
        {
            return new Zone();
        }
    }
}
