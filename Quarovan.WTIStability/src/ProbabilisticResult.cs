namespace Quarovan.WTIStability
{
    using System.Collections.Generic;

    using Quarovan.Standard.Attributes;
    using Quarovan.Standard.Units;

    /// <summary>
    /// Probabilistic Result
    /// </summary>
    public class ProbabilisticResult
    {
        /// <summary>
        /// Plain values with no checks; the result holds whatever the calculation wrote, including
        /// zero when unset.
        /// </summary>
        private double beta;
        private double failure;
        private double waterLevel;

        /// <summary>
        /// Starts empty rather than null, so readers can enumerate it at once; keys are whatever
        /// names the calculation stores.
        /// </summary>
        private Dictionary<string, double> influenceFactors = new Dictionary<string, double>();

        /// <summary>
        /// Gets or sets the water level name.
        /// </summary>
        /// <value>
        /// The water level name.
        /// </value>
        public string WaterLevelName { get; set; }

        /// <summary>
        /// Gets or sets the beta.
        /// </summary>
        /// <value>
        /// The beta.
        /// </value>
        [Unit(UnitType.None)]
        public double Beta
        {
            get
            {
                return this.beta;
            }

            set
            {
                this.beta = value;
            }
        }

        /// <summary>
        /// Gets or sets the failure.
        /// </summary>
        /// <value>
        /// The failure.
        /// </value>
        [Unit(UnitType.None)]
        [Format("G3")]
        public double Failure
        {
            get
            {
                return this.failure;
            }

            set
            {
                this.failure = value;
            }
        }

        /// <summary>
        /// Gets or sets the water level.
        /// </summary>
        /// <value>
        /// The water level.
        /// </value>
        public double WaterLevel
        {
            get
            {
                return this.waterLevel;
            }

            set
            {
                this.waterLevel = value;
            }
        }

        /// <summary>
        /// Gets or sets the influence factors.
        /// </summary>
        /// <value>
        /// The influence factors.
        /// </value>
        public Dictionary<string, double> InfluenceFactors
        {
            get
            {
                return this.influenceFactors;
            }

            // The setter accepts null, after which readers that enumerate the getter fail.
            set
            {
                this.influenceFactors = value;
            }
        }
    }
}
