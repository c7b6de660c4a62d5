namespace Quarovan.WTIStability
{
    using Quarovan.Probabilistic;
    using Quarovan.Standard.Attributes;
    using Quarovan.Standard.Language;

    /// <summary>
    /// Probabilistic Defaults
    /// </summary>
    public class ProbabilisticDefaults
    {
        /// <summary>
        /// Stochasts without a distribution argument keep the Stochast default; the others start as
        /// log-normal, so the spread is applied multiplicatively and values stay positive.
        /// </summary>
        private Stochast cohesionStochast = new Stochast("CohesionStochast");
        private Stochast compressionStochast = new Stochast("CompressionStochast", DistributionType.LogNormal);
        private Stochast consolidationStochast = new Stochast("ConsolidationStochast", DistributionType.LogNormal);
        private Stochast cuStochast = new Stochast("CuStochast", DistributionType.LogNormal);
        private Stochast frictionAngleStochast = new Stochast("FrictionAngleStochast");
        private Stochast hydraulicPressureStochast = new Stochast("HydraulicPressureStochast", DistributionType.LogNormal);
        /// <summary>
        /// The two limit-value stochasts carry no Probabilistic.Stochast attribute below, so they
        /// are not marked as design or error-only variables like the soil and pressure stochasts.
        /// </summary>
        private Stochast limitValueBishopStochast = new Stochast("LimitValueBishopStochast", DistributionType.LogNormal);
        private Stochast limitValueVanStochast = new Stochast("LimitValueVanStochast", DistributionType.LogNormal);
        private Stochast popStochast = new Stochast("POPStochast");
        private Stochast ratioCuPcStochast = new Stochast("RatioCuPcStochast", DistributionType.LogNormal);
        private Stochast stressTableStochast = new Stochast("StressTableStochast", DistributionType.LogNormal);

        /// <summary>
        /// Initializes a new instance of the <see cref="ProbabilisticDefaults"/> class.
        /// </summary>
        public ProbabilisticDefaults()
        {
            // All eleven stochasts, including the Bishop and Van limit-value stochasts, get their
            // owner here. Add any new soil stochast to this list as well as to its setter.
            foreach (var stochast in new[]
            {
                this.cohesionStochast,
                this.frictionAngleStochast,
                this.popStochast,
                this.compressionStochast,
                this.consolidationStochast,
                this.cuStochast,
                this.ratioCuPcStochast,
                this.stressTableStochast,
                this.hydraulicPressureStochast,
                this.limitValueBishopStochast,
                this.limitValueVanStochast
            })
            {
                // The owner link points back to this defaults object, so each stochast must belong
                // to one ProbabilisticDefaults; sharing an instance between two objects leaves it
                // owned by whichever assigned it last.
                stochast.Owner = this;
            }
        }

        /// <summary>
        /// Gets or sets the cohesion stochast.
        /// </summary>
        /// <value>
        /// The cohesion stochast.
        /// </value>
        [Translation("Cohesion")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast CohesionStochast
        {
            get
            {
                return this.cohesionStochast;
            }

            // A null value throws a NullReferenceException after the field is already replaced,
            // leaving the property null.
            set
            {
                this.cohesionStochast = value;
                // The setter takes over the assigned stochast: it sets the owner and renames it to
                // the fixed property name, so the caller's Stochast object is changed in place.
                // Keep this order; the field must hold the new value before it is stamped.
                this.cohesionStochast.Owner = this;
                this.cohesionStochast.Name = "CohesionStochast";
            }
        }

        /// <summary>
        /// Gets or sets the friction angle stochast.
        /// </summary>
        /// <value>
        /// The friction angle stochast.
        /// </value>
        [Translation("FrictionAngle")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast FrictionAngleStochast
        {
            get
            {
                return this.frictionAngleStochast;
            }

            // Same rule as the cohesion setter: the assigned stochast is re-owned and renamed to
            // "FrictionAngleStochast", whatever name it had.
            set
            {
                this.frictionAngleStochast = value;
                this.frictionAngleStochast.Owner = this;
                this.frictionAngleStochast.Name = "FrictionAngleStochast";
            }
        }

        /// <summary>
        /// Gets or sets the POP stochast.
        /// </summary>
        /// <value>
        /// The POP stochast.
        /// </value>
        [Translation("POP")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast POPStochast
        {
            get
            {
                return this.popStochast;
            }

            set
            {
                this.popStochast = value;
                this.popStochast.Owner = this;
                this.popStochast.Name = "POPStochast";
            }
        }

        /// <summary>
        /// Gets or sets the compression stochast.
        /// </summary>
        /// <value>
        /// The compression stochast.
        /// </value>
        [Translation("Compression")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast CompressionStochast
        {
            get
            {
                return this.compressionStochast;
            }

            // Replacing a log-normal default does not keep its distribution type; the assigned
            // stochast brings its own.
            set
            {
                this.compressionStochast = value;
                this.compressionStochast.Owner = this;
                this.compressionStochast.Name = "CompressionStochast";
            }
        }

        /// <summary>
        /// Gets or sets the consolidation stochast.
        /// </summary>
        /// <value>
        /// The consolidation stochast.
        /// </value>
        [Translation("Consolidation")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast ConsolidationStochast
        {
            get
            {
                return this.consolidationStochast;
            }

            set
            {
                this.consolidationStochast = value;
                this.consolidationStochast.Owner = this;
                this.consolidationStochast.Name = "ConsolidationStochast";
            }
        }

        /// <summary>
        /// Gets or sets the cu stochast.
        /// </summary>
        /// <value>
        /// The cu stochast.
        /// </value>
        [Translation("Cu")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast CuStochast
        {
            get
            {
                return this.cuStochast;
            }

            set
            {
                this.cuStochast = value;
                this.cuStochast.Owner = this;
                this.cuStochast.Name = "CuStochast";
            }
        }

        /// <summary>
        /// Gets or sets the ratio cu pc stochast.
        /// </summary>
        /// <value>
        /// The ratio cu pc stochast.
        /// </value>
        [Translation("RatioCuPc")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast RatioCuPcStochast
        {
            get
            {
                return this.ratioCuPcStochast;
            }

            set
            {
                this.ratioCuPcStochast = value;
                this.ratioCuPcStochast.Owner = this;
                this.ratioCuPcStochast.Name = "RatioCuPcStochast";
            }
        }

        /// <summary>
        /// Gets or sets the stress table stochast.
        /// </summary>
        /// <value>
        /// The stress table stochast.
        /// </value>
        [Translation("StressTable")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast StressTableStochast
        {
            get
            {
                return this.stressTableStochast;
            }

            set
            {
                this.stressTableStochast = value;
                this.stressTableStochast.Owner = this;
                this.stressTableStochast.Name = "StressTableStochast";
            }
        }

        /// <summary>
        /// Gets or sets the hydraulic pressure stochast.
        /// </summary>
        /// <value>
        /// The hydraulic pressure stochast.
        /// </value>
        [Translation("HydraulicPressure")]
        [Probabilistic.Stochast(HasDesign = true, ErrorOnly = true)]
        [Format("G5")]
        public Stochast HydraulicPressureStochast
        {
            get
            {
                return this.hydraulicPressureStochast;
            }

            set
            {
                this.hydraulicPressureStochast = value;
                this.hydraulicPressureStochast.Owner = this;
                this.hydraulicPressureStochast.Name = "HydraulicPressureStochast";
            }
        }

        /// <summary>
        /// Gets or sets the limit value bishop stochast.
        /// </summary>
        /// <value>
        /// The limit value bishop stochast.
        /// </value>
        [Translation("LimitValueBishop")]
        [Format("G5")]
        public Stochast LimitValueBishopStochast
        {
            get
            {
                return this.limitValueBishopStochast;
            }

            // Like the soil stochasts, this one is given an owner in the constructor and again
            // when assigned through this setter.
            set
            {
                this.limitValueBishopStochast = value;
                this.limitValueBishopStochast.Owner = this;
                this.limitValueBishopStochast.Name = "LimitValueBishopStochast";
            }
        }

        /// <summary>
        /// Gets or sets the limit value van stochast.
        /// </summary>
        /// <value>
        /// The limit value van stochast.
        /// </value>
        [Translation("LimitValueVan")]
        [Format("G5")]
        public Stochast LimitValueVanStochast
        {
            get
            {
                return this.limitValueVanStochast;
            }

            set
            {
                this.limitValueVanStochast = value;
                this.limitValueVanStochast.Owner = this;
                this.limitValueVanStochast.Name = "LimitValueVanStochast";
            }
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A fixed label for display; it does not list any stochast values.
            return "Probabilistic defaults";
        }
    }
}
