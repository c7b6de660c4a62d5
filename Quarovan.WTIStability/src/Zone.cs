using System.Collections.Generic;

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

        /// <summary>
        /// The number of the zone in the engine's zone plot.
        /// </summary>
        public int ZoneId { get; set; }

        /// <summary>
        /// The zones of the zone plot that this zone's result is shown with.
        /// </summary>
        public List<Zone> SubZones { get; set; } = new List<Zone>();

        public SlidingCurve MinimumSafetyCurve
        {
            get { return minimumSafetyCurve; }
            set { minimumSafetyCurve = value; }
        }

        /// <summary>
        /// The safety factor that zones without a curve report; NaN unless the program sets a
        /// no-value marker.
        /// </summary>
        public static double DefaultSafetyZone { get; set; } = double.NaN;

        /// <summary>
        /// The safety factor of the minimum safety curve, or <see cref="DefaultSafetyZone"/> while the
        /// zone has no curve.
        /// </summary>
        public double SafetyFactor
        {
            get { return minimumSafetyCurve != null ? minimumSafetyCurve.SafetyFactor : DefaultSafetyZone; }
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
