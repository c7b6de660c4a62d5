using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Quarovan.Geotechnics.Mechanisms;
using Quarovan.Probabilistic;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A soil material: unit weights, shear strength model and the stochasts of its strength
    /// parameters. Every stochast is owned by the soil and named after the property it describes.
    /// </summary>
    public class Soil : IDomain
    {
        private static readonly Color[] Palette =
            {
                Color.Khaki, Color.PaleGreen, Color.LightSalmon, Color.LightSkyBlue, Color.Plum, Color.Wheat, Color.LightGray, Color.PeachPuff
            };

        private static int soilCount;
        private string description;
        private double abovePhreaticLevel;
        private double belowPhreaticLevel;
        private double dryUnitWeight = double.NaN;
        private ShearStrengthModel shearStrengthModel;
        private bool useDefaultShearStrengthModel = true;
        private bool usePop;
        private double strengthIncreaseExponent = 1.0;
        private double ocr = 1.0;
        private DilatancyType dilatancyType;
        private string name;
        private bool useDefaultShearStrengthInput = true;
        private ReliabilityAnalysisOption inputModeReliabilityAnalysisOption;
        private bool useDefaultProbabilisticValues = true;
        private double porePressureFactor;
        private double excessPorePressure;
        private double restSlope;
        private double formReferencePn;
        private SoilType soilType;
        private int soilGroup;
        private StressCurve stressTable;
        private BondStressCurve bondStressTable;

        /// <summary>
        /// The model whose settings the soils follow, e.g. the stress tables a soil can refer to.
        /// </summary>
        public static ISoilPropertyManager SoilPropertyManager { get; set; }

        /// <summary>
        /// The failure mechanisms the program deals with, whose soil properties are shown.
        /// </summary>
        public static Mechanism[] Mechanisms { get; set; } = (Mechanism[])System.Enum.GetValues(typeof(Mechanism));

        /// <summary>
        /// The soil properties whose columns the user may show and hide in soil tables.
        /// </summary>
        public static string[] AllowedUserColumnFilters { get; } =
        {
            "Cohesion", "FrictionAngle", "CuTop", "CuBottom", "POP", "RatioCuPc", "StrengthIncreaseExponent", "DilatancyType"
        };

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
            PnStochast = CreateStochast("Pn", DistributionType.Normal);
            StressTableStochast = CreateStochast("StressTable", DistributionType.Normal);
        }

        /// <summary>
        /// The colour the soil is drawn and listed in: each new soil takes the next colour of the palette.
        /// </summary>
        public Color Color { get; } = Palette[soilCount++ % Palette.Length];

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

        /// <summary>
        /// Cohesion [kPa]; this and the other strength values below that have a stochast are its
        /// mean, or the value the active transformer gives for it.
        /// </summary>
        public double Cohesion
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.Cohesion, CohesionStochast.Mean); }
            set { SetMean(CohesionStochast, TransformerManager.SetTransformedValue(this, s => s.Cohesion, value), "Cohesion"); }
        }

        /// <summary>
        /// Friction angle [degrees].
        /// </summary>
        public double FrictionAngle
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.FrictionAngle, FrictionAngleStochast.Mean); }
            set { SetMean(FrictionAngleStochast, TransformerManager.SetTransformedValue(this, s => s.FrictionAngle, value), "FrictionAngle"); }
        }

        /// <summary>
        /// Pre-overburden pressure [kPa]: preconsolidation stress minus effective vertical stress.
        /// </summary>
        public double POP
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.POP, POPStochast.Mean); }
            set { SetMean(POPStochast, TransformerManager.SetTransformedValue(this, s => s.POP, value), "POP"); }
        }

        /// <summary>
        /// Undrained shear strength at the top of the layer [kPa].
        /// </summary>
        public double CuTop
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.CuTop, CuTopStochast.Mean); }
            set { SetMean(CuTopStochast, TransformerManager.SetTransformedValue(this, s => s.CuTop, value), "CuTop"); }
        }

        /// <summary>
        /// Undrained shear strength at the bottom of the layer [kPa].
        /// </summary>
        public double CuBottom
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.CuBottom, CuBottomStochast.Mean); }
            set { SetMean(CuBottomStochast, TransformerManager.SetTransformedValue(this, s => s.CuBottom, value), "CuBottom"); }
        }

        /// <summary>
        /// Ratio of the undrained shear strength to the effective vertical stress of normally
        /// consolidated soil (S).
        /// </summary>
        public double RatioCuPc
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.RatioCuPc, RatioCuPcStochast.Mean); }
            set { SetMean(RatioCuPcStochast, TransformerManager.SetTransformedValue(this, s => s.RatioCuPc, value), "RatioCuPc"); }
        }

        /// <summary>
        /// Exponent m of the overconsolidation ratio in Su = S * sigma'v * OCR^m.
        /// </summary>
        public double StrengthIncreaseExponent
        {
            get { return strengthIncreaseExponent; }
            set { SetAndNotify(ref strengthIncreaseExponent, value, "StrengthIncreaseExponent"); }
        }

        /// <summary>
        /// Overconsolidation ratio of the soil.
        /// </summary>
        public double OCR
        {
            get { return ocr; }
            set { SetAndNotify(ref ocr, value, "OCR"); }
        }

        public DilatancyType DilatancyType
        {
            get { return dilatancyType; }
            set { SetAndNotify(ref dilatancyType, value, "DilatancyType"); }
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

        /// <summary>
        /// The stochast of the pore pressure factor Pn.
        /// </summary>
        public Stochast PnStochast { get; private set; }

        /// <summary>
        /// The stochast of the soil's stress table; it holds the table's design values.
        /// </summary>
        public Stochast StressTableStochast { get; private set; }

        public double CuActiveTop
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.CuActiveTop, CuActiveTopStochast.Mean); }
            set { SetMean(CuActiveTopStochast, TransformerManager.SetTransformedValue(this, s => s.CuActiveTop, value), "CuActiveTop"); }
        }

        public double CuPassiveTop
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.CuPassiveTop, CuPassiveTopStochast.Mean); }
            set { SetMean(CuPassiveTopStochast, TransformerManager.SetTransformedValue(this, s => s.CuPassiveTop, value), "CuPassiveTop"); }
        }

        public double CuActiveBottom
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.CuActiveBottom, CuActiveBottomStochast.Mean); }
            set { SetMean(CuActiveBottomStochast, TransformerManager.SetTransformedValue(this, s => s.CuActiveBottom, value), "CuActiveBottom"); }
        }

        public double CuPassiveBottom
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.CuPassiveBottom, CuPassiveBottomStochast.Mean); }
            set { SetMean(CuPassiveBottomStochast, TransformerManager.SetTransformedValue(this, s => s.CuPassiveBottom, value), "CuPassiveBottom"); }
        }

        /// <summary>
        /// Increase of the undrained shear strength with depth [kPa/m].
        /// </summary>
        public double CuGradient
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.CuGradient, CuGradientStochast.Mean); }
            set { SetMean(CuGradientStochast, TransformerManager.SetTransformedValue(this, s => s.CuGradient, value), "CuGradient"); }
        }

        public double RatioCuPcActive
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.RatioCuPcActive, RatioCuPcActiveStochast.Mean); }
            set { SetMean(RatioCuPcActiveStochast, TransformerManager.SetTransformedValue(this, s => s.RatioCuPcActive, value), "RatioCuPcActive"); }
        }

        public double RatioCuPcPassive
        {
            get { return TransformerManager.GetTransformedValue(this, s => s.RatioCuPcPassive, RatioCuPcPassiveStochast.Mean); }
            set { SetMean(RatioCuPcPassiveStochast, TransformerManager.SetTransformedValue(this, s => s.RatioCuPcPassive, value), "RatioCuPcPassive"); }
        }

        public string Name
        {
            get { return name; }
            set { SetAndNotify(ref name, value, "Name"); }
        }

        /// <summary>
        /// The choices of a property, e.g. the stress tables, as the soil property manager gives them.
        /// </summary>
        public ICollection GetDomain(string property)
        {
            return SoilPropertyManager != null ? SoilPropertyManager.GetDomain(property) : null;
        }

        /// <summary>
        /// The soil as it is shown: its name, else its description.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? Description : Name;
        }

        /// <summary>
        /// The soil takes its shear strength input from the model's default input.
        /// </summary>
        public bool UseDefaultShearStrengthInput
        {
            get { return useDefaultShearStrengthInput; }
            set { SetAndNotify(ref useDefaultShearStrengthInput, value, "UseDefaultShearStrengthInput"); }
        }

        public ReliabilityAnalysisOption InputModeReliabilityAnalysisOption
        {
            get { return inputModeReliabilityAnalysisOption; }
            set { SetAndNotify(ref inputModeReliabilityAnalysisOption, value, "InputModeReliabilityAnalysisOption"); }
        }

        public bool UseDefaultProbabilisticValues
        {
            get { return useDefaultProbabilisticValues; }
            set { SetAndNotify(ref useDefaultProbabilisticValues, value, "UseDefaultProbabilisticValues"); }
        }

        /// <summary>
        /// Factor of the pore pressure increase from loads (Pn).
        /// </summary>
        public double PorePressureFactor
        {
            get { return porePressureFactor; }
            set { SetAndNotify(ref porePressureFactor, value, "PorePressureFactor"); }
        }

        /// <summary>
        /// Fixed excess pore pressure in the soil [kPa].
        /// </summary>
        public double ExcessPorePressure
        {
            get { return excessPorePressure; }
            set { SetAndNotify(ref excessPorePressure, value, "ExcessPorePressure"); }
        }

        /// <summary>
        /// Slope of the soil at rest, used for the rest profile of the zone plot.
        /// </summary>
        public double RestSlope
        {
            get { return restSlope; }
            set { SetAndNotify(ref restSlope, value, "RestSlope"); }
        }

        /// <summary>
        /// Reference value of Pn for a FORM reliability analysis.
        /// </summary>
        public double FormReferencePn
        {
            get { return formReferencePn; }
            set { SetAndNotify(ref formReferencePn, value, "FormReferencePn"); }
        }

        public SoilType SoilType
        {
            get { return soilType; }
            set { SetAndNotify(ref soilType, value, "SoilType"); }
        }

        /// <summary>
        /// Soils of one group share their stochastic values in a reliability analysis.
        /// </summary>
        public int SoilGroup
        {
            get { return soilGroup; }
            set { SetAndNotify(ref soilGroup, value, "SoilGroup"); }
        }

        /// <summary>
        /// The stress table (shear stress against normal stress) of a soil whose strength is given by one.
        /// </summary>
        public StressCurve StressTable
        {
            get { return stressTable; }
            set { SetAndNotify(ref stressTable, value, "StressTable"); }
        }

        /// <summary>
        /// The bond stress table of the soil for nails and geotextiles anchored in it.
        /// </summary>
        public BondStressCurve BondStressTable
        {
            get { return bondStressTable; }
            set { SetAndNotify(ref bondStressTable, value, "BondStressTable"); }
        }

        /// <summary>
        /// The stochasts of this soil's strength values, each owned by the soil and named after its property.
        /// </summary>
        public List<Stochast> GetStochasts()
        {
            return new List<Stochast> { CohesionStochast, FrictionAngleStochast, POPStochast, RatioCuPcStochast };
        }

        private Stochast CreateStochast(string property, DistributionType distributionType)
        {
            return new Stochast(property, distributionType)
            {
                Owner = this,
                AssociatedPropertyName = property
            };
        }

        private void SetMean(Stochast stochast, double mean, string property)
        {
            DataEventPublisher.BeforeChange(this, property);
            stochast.Mean = mean;
            DataEventPublisher.AfterChange(this, property);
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
