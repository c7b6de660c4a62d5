/*
 * Holds user limits for slip planes: a minimum depth, a minimum length, a zone-creation flag and
 * an optional x range for the entry point. Every setter wraps its assignment in DataEventPublisher
 * BeforeChange and AfterChange calls carrying the property name, so listeners can see the old
 * value and then the new one.
 */
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    public class SlipPlaneConstraints
    {
        private bool createZones;
        private double slipPlaneMinDepth;
        private double slipPlaneMinLength;

        /// <summary>
        /// NaN means this entry bound is not in use. StabilityXmlHandler maps the IsXEntryMaxUsed
        /// and IsXEntryMinUsed flags onto this NaN state.
        /// </summary>
        private double xEntryMax = double.NaN;
        private double xEntryMin = double.NaN;

        [Unit(UnitType.Distance)]
        [Minimum(0.0, true, 1e-6)]
        [Maximum(100.0, true, 1e-6)]
        public double SlipPlaneMinDepth
        {
            get { return slipPlaneMinDepth; }
            set
            {
                // The name string must match the property name, or listeners receive notifications
                // for a property that does not exist.
                DataEventPublisher.BeforeChange(this, "SlipPlaneMinDepth");
                slipPlaneMinDepth = value;
                DataEventPublisher.AfterChange(this, "SlipPlaneMinDepth");
            }
        }

        /// <summary>
        /// Declared range is 0 to 1000, again not enforced by the setter.
        /// </summary>
        [Minimum(0.0, true, 1e-6)]
        [Maximum(1000.0, true, 1e-6)]
        [Unit(UnitType.Distance)]
        public double SlipPlaneMinLength
        {
            get { return slipPlaneMinLength; }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlipPlaneMinLength");
                slipPlaneMinLength = value;
                DataEventPublisher.AfterChange(this, "SlipPlaneMinLength");
            }
        }

        public bool CreateZones
        {
            get { return createZones; }
            set
            {
                DataEventPublisher.BeforeChange(this, "CreateZones");
                createZones = value;
                DataEventPublisher.AfterChange(this, "CreateZones");
            }
        }

        [Unit(UnitType.Distance)]
        public double XEntryMin
        {
            get { return xEntryMin; }
            set
            {
                DataEventPublisher.BeforeChange(this, "XEntryMin");
                xEntryMin = value;
                DataEventPublisher.AfterChange(this, "XEntryMin");
            }
        }

        [Unit(UnitType.Distance)]
        public double XEntryMax
        {
            get { return xEntryMax; }
            set
            {
                DataEventPublisher.BeforeChange(this, "XEntryMax");
                xEntryMax = value;
                DataEventPublisher.AfterChange(this, "XEntryMax");
            }
        }
    }
}
