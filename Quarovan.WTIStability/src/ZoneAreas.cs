using System;
using System.Xml.Serialization;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The input of the zone plot: the crest, the design level influence point and the required
    /// safety factors of the safety zones.
    /// </summary>
    public class ZoneAreas : IDisposable
    {
        private double dikeTableHeight;
        private double restProfileStartX;
        private double designLevelInfluenceX;
        private double designLevelInfluenceY;
        private double leftSideMinimalRoad;
        private double rightSideMinimalRoad;
        private double safetyZone1a = 1.0;
        private double safetyZone1b = 1.0;
        private double safetyZone2a = 1.0;
        private double safetyZone2b = 1.0;
        private double safetyZone3a = 1.0;
        private double safetyZone3b = 1.0;
        private double remoldingFactor = 1.0;
        private double schematizationFactor = 1.0;
        private double xSafeProfileStart;
        private double xStartDOV;
        private double yStartDOV;
        private double safetyZone1DOV = 1.0;
        private bool isDOVCalculation;
        private StabilityCalculationSide calculationside;
        private ZoneOvertoppingType standardOvertopping;
        private StabilityModel stabilityModel;

        /// <summary>
        /// The level of the dike table (crest).
        /// </summary>
        [Unit(UnitType.Height)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double DikeTableHeight
        {
            get { return dikeTableHeight; }
            set { this.SetAndNotify(out dikeTableHeight, value, z => z.DikeTableHeight); }
        }

        /// <summary>
        /// The x where the rest profile starts.
        /// </summary>
        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double RestProfileStartX
        {
            get { return restProfileStartX; }
            set { this.SetAndNotify(out restProfileStartX, value, z => z.RestProfileStartX); }
        }

        /// <summary>
        /// The x of the point up to which the design water level has influence.
        /// </summary>
        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double DesignLevelInfluenceX
        {
            get { return designLevelInfluenceX; }
            set { this.SetAndNotify(out designLevelInfluenceX, value, z => z.DesignLevelInfluenceX); }
        }

        /// <summary>
        /// The level of the point up to which the design water level has influence.
        /// </summary>
        [Unit(UnitType.Height)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double DesignLevelInfluenceY
        {
            get { return designLevelInfluenceY; }
            set { this.SetAndNotify(out designLevelInfluenceY, value, z => z.DesignLevelInfluenceY); }
        }

        /// <summary>
        /// The left x of the minimal road on the crest.
        /// </summary>
        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double LeftSideMinimalRoad
        {
            get { return leftSideMinimalRoad; }
            set { this.SetAndNotify(out leftSideMinimalRoad, value, z => z.LeftSideMinimalRoad); }
        }

        /// <summary>
        /// The right x of the minimal road on the crest.
        /// </summary>
        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double RightSideMinimalRoad
        {
            get { return rightSideMinimalRoad; }
            set { this.SetAndNotify(out rightSideMinimalRoad, value, z => z.RightSideMinimalRoad); }
        }

        /// <summary>
        /// Required safety factors of the zones 1a to 3b.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(100.0)]
        public double SafetyZone1a
        {
            get { return safetyZone1a; }
            set { this.SetAndNotify(out safetyZone1a, value, z => z.SafetyZone1a); }
        }

        [Minimum(0.0)]
        [Maximum(100.0)]
        public double SafetyZone1b
        {
            get { return safetyZone1b; }
            set { this.SetAndNotify(out safetyZone1b, value, z => z.SafetyZone1b); }
        }

        [Minimum(0.0)]
        [Maximum(100.0)]
        public double SafetyZone2a
        {
            get { return safetyZone2a; }
            set { this.SetAndNotify(out safetyZone2a, value, z => z.SafetyZone2a); }
        }

        [Minimum(0.0)]
        [Maximum(100.0)]
        public double SafetyZone2b
        {
            get { return safetyZone2b; }
            set { this.SetAndNotify(out safetyZone2b, value, z => z.SafetyZone2b); }
        }

        [Minimum(0.0)]
        [Maximum(100.0)]
        public double SafetyZone3a
        {
            get { return safetyZone3a; }
            set { this.SetAndNotify(out safetyZone3a, value, z => z.SafetyZone3a); }
        }

        [Minimum(0.0)]
        [Maximum(100.0)]
        public double SafetyZone3b
        {
            get { return safetyZone3b; }
            set { this.SetAndNotify(out safetyZone3b, value, z => z.SafetyZone3b); }
        }

        /// <summary>
        /// Reduction factor for remolding of the soil; 1 means no reduction.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(100.0)]
        public double RemoldingFactor
        {
            get { return remoldingFactor; }
            set { this.SetAndNotify(out remoldingFactor, value, z => z.RemoldingFactor); }
        }

        /// <summary>
        /// Reduction factor for the schematization; 1 means no reduction.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(100.0)]
        public double SchematizationFactor
        {
            get { return schematizationFactor; }
            set { this.SetAndNotify(out schematizationFactor, value, z => z.SchematizationFactor); }
        }

        /// <summary>
        /// The x where the safe profile starts.
        /// </summary>
        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double XSafeProfileStart
        {
            get { return xSafeProfileStart; }
            set { this.SetAndNotify(out xSafeProfileStart, value, z => z.XSafeProfileStart); }
        }

        /// <summary>
        /// Start point of the zone for a dike on peat (DOV) calculation.
        /// </summary>
        [Unit(UnitType.Width)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double XStartDOV
        {
            get { return xStartDOV; }
            set { this.SetAndNotify(out xStartDOV, value, z => z.XStartDOV); }
        }

        [Unit(UnitType.Height)]
        [Minimum(-1e6)]
        [Maximum(1e6)]
        public double YStartDOV
        {
            get { return yStartDOV; }
            set { this.SetAndNotify(out yStartDOV, value, z => z.YStartDOV); }
        }

        /// <summary>
        /// Required safety factor of zone 1 in a dike on peat (DOV) calculation.
        /// </summary>
        [Minimum(0.0)]
        [Maximum(100.0)]
        public double SafetyZone1DOV
        {
            get { return safetyZone1DOV; }
            set { this.SetAndNotify(out safetyZone1DOV, value, z => z.SafetyZone1DOV); }
        }

        /// <summary>
        /// Whether the zones are determined for a dike on peat (DOV).
        /// </summary>
        public bool IsDOVCalculation
        {
            get { return isDOVCalculation; }
            set { this.SetAndNotify(out isDOVCalculation, value, z => z.IsDOVCalculation); }
        }

        public StabilityCalculationSide Calculationside
        {
            get { return calculationside; }
            set { this.SetAndNotify(out calculationside, value, z => z.Calculationside); }
        }

        public ZoneOvertoppingType StandardOvertopping
        {
            get { return standardOvertopping; }
            set { this.SetAndNotify(out standardOvertopping, value, z => z.StandardOvertopping); }
        }

        /// <summary>
        /// The model these zone areas belong to.
        /// </summary>
        [XmlIgnore]
        public StabilityModel StabilityModel
        {
            get { return stabilityModel; }
            set { stabilityModel = value; }
        }

        /// <summary>
        /// Releases the link to the model.
        /// </summary>
        public void Dispose()
        {
            stabilityModel = null;
        }
    }
}
