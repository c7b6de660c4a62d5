/*
 * Extends the base assessment result with the waternet, the sliding curve and the waternet-creator
 * location of a calculation, plus its log messages. Messages is created with the object and has no
 * setter, so callers add to that single list.
 */
using System.Collections.Generic;
using Quarovan.Standard.Logging;
using Quarovan.Geotechnics;

namespace Quarovan.WTIStability
{
    public class StabilityAssessmentCalculationResult : AssessmentCalculationResult
    {
        /// <summary>
        /// Fully qualified because StabilityLocation in this namespace also derives from this
        /// Location type.
        /// </summary>
        private Quarovan.Geotechnics.WaternetCreator.Location location;
        private Quarovan.Geotechnics.Waternet waternet;
        private SlidingCurve curve;
        private List<LogMessage> messages = new List<LogMessage>();

        public Waternet Waternet
        {
            get { return waternet; }
            set { waternet = value; }
        }

        public SlidingCurve Curve
        {
            get { return curve; }
            set { curve = value; }
        }

        public List<LogMessage> Messages
        {
            get { return messages; }
        }

        public Quarovan.Geotechnics.WaternetCreator.Location Location
        {
            get { return this.location; }
            set { this.location = value; }
        }
    }
}
