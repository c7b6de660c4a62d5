using System.Collections.Generic;
using Quarovan.Probabilistic;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A soil material: unit weights, shear strength model and the stochasts of its strength
    /// parameters. Every stochast is owned by the soil and named after the property it describes.
    /// </summary>
    public class Soil
    {
        private string description;
        private double abovePhreaticLevel;
        private double belowPhreaticLevel;
        private double dryUnitWeight = double.NaN;
        private ShearStrengthModel shearStrengthModel;
        private bool useDefaultShearStrengthModel = true;
        private bool usePop;

        public Soil()
        {
            CohesionStochast = CreateStochast("Cohesion", DistributionType.Normal);
            FrictionAngleStochast = CreateStochast("FrictionAngle", DistributionType.Normal);
            POPStochast = CreateStochast("POP", DistributionType.Normal);
            CuStochast = CreateStochast("Cu", DistributionType.LogNormal);
            CuTopStochast = CreateStochast("CuTop", DistributionType.LogNormal);
            CuActiveTopStochast = CreateStochast("CuActiveTop", DistributionType.LogNormal);
            CuPassiveTopStochast = CreateStochast("CuPassiveTop", DistributionType.LogNormal);
            CuBottomStochast = CreateStochast("CuBottom", DistributionType.LogNormal);
            CuActiveBottomStochast = CreateStochast("CuActiveBottom", DistributionType.LogNormal);
            CuPassiveBottomStochast = CreateStochast("CuPassiveBottom", DistributionType.LogNormal);
            CuGradientStochast = CreateStochast("CuGradient", DistributionType.LogNormal);
            RatioCuPcStochast = CreateStochast("RatioCuPc", DistributionType.LogNormal);
            RatioCuPcActiveStochast = CreateStochast("RatioCuPcActive", DistributionType.LogNormal);
            RatioCuPcPassiveStochast = CreateStochast("RatioCuPcPassive", DistributionType.LogNormal);
        }

        public string Description
        {
            get { return description; }
            set { SetAndNotify(ref description, value, "Description"); }
        }

        /// <summary>
        /// Unit weight above the phreatic level [kN/m3].
        /// </summary>
        public double AbovePhreaticLevel
        {
            get { return abovePhreaticLevel; }
            set { SetAndNotify(ref abovePhreaticLevel, value, "AbovePhreaticLevel"); }
        }

        /// <summary>
        /// Unit weight below the phreatic level [kN/m3].
        /// </summary>
        public double BelowPhreaticLevel
        {
            get { return belowPhreaticLevel; }
            set { SetAndNotify(ref belowPhreaticLevel, value, "BelowPhreaticLevel"); }
        }

        /// <summary>
        /// Oven-dry unit weight [kN/m3]; NaN when unknown, in which case the unit weight above the
        /// phreatic level stands in for it.
        /// </summary>
        public double DryUnitWeight
        {
            get { return dryUnitWeight; }
            set { SetAndNotify(ref dryUnitWeight, value, "DryUnitWeight"); }
        }

        public ShearStrengthModel ShearStrengthModel
        {
            get { return shearStrengthModel; }
            set { SetAndNotify(ref shearStrengthModel, value, "ShearStrengthModel"); }
        }

        /// <summary>
        /// When true the soil follows the model's default shear strength model instead of its own.
        /// </summary>
        public bool UseDefaultShearStrengthModel
        {
            get { return useDefaultShearStrengthModel; }
            set { SetAndNotify(ref useDefaultShearStrengthModel, value, "UseDefaultShearStrengthModel"); }
        }

        /// <summary>
        /// When true the preconsolidation stress follows from the POP instead of stress points.
        /// </summary>
        public bool UsePop
        {
            get { return usePop; }
            set { SetAndNotify(ref usePop, value, "UsePop"); }
        }

        public Stochast CohesionStochast { get; private set; }

        public Stochast FrictionAngleStochast { get; private set; }

        public Stochast POPStochast { get; private set; }

        /// <summary>
        /// The general undrained shear strength stochast; it holds the design factor of all Cu values.
        /// </summary>
        public Stochast CuStochast { get; private set; }

        public Stochast CuTopStochast { get; private set; }

        public Stochast CuActiveTopStochast { get; private set; }

        public Stochast CuPassiveTopStochast { get; private set; }

        public Stochast CuBottomStochast { get; private set; }

        public Stochast CuActiveBottomStochast { get; private set; }

        public Stochast CuPassiveBottomStochast { get; private set; }

        public Stochast CuGradientStochast { get; private set; }

        /// <summary>
        /// The general Cu/Pc ratio stochast; it holds the design factor of all ratio values.
        /// </summary>
        public Stochast RatioCuPcStochast { get; private set; }

        public Stochast RatioCuPcActiveStochast { get; private set; }

        public Stochast RatioCuPcPassiveStochast { get; private set; }

        private Stochast CreateStochast(string property, DistributionType distributionType)
        {
            return new Stochast(property, distributionType)
            {
                Owner = this,
                AssociatedPropertyName = property
            };
        }

        private void SetAndNotify<T>(ref T field, T value, string property)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            DataEventPublisher.BeforeChange(this, property);
            field = value;
            DataEventPublisher.AfterChange(this, property);
        }
    }
}
