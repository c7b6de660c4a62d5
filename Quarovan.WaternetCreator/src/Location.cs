/*
 * Holds the input for one dike cross-section used to build a waternet: surface line, soil
 * profiles, river and polder water levels, phreatic-line offsets, drainage construction data and
 * piezometric heads. It also checks that input for completeness and consistency. Nearly every
 * setter wraps its assignment in a DataEventPublisher BeforeChange/AfterChange pair so observers
 * see each edit. Several legacy properties forward to a shared PiezometricHeads object, and that
 * object's own AfterChange events are re-raised as changes of this location. The constructor
 * registers with the publisher, and Dispose undoes that registration. Validate is the main check
 * and calls ValidateAquifers when a 2D profile exists; ValidateWaterLevelRiver and
 * ValidateSoilProfile are separate [Validate]-marked checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Quarovan.Geographic;
using Quarovan.Geotechnics;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.EventPublisher.Enum;
using Quarovan.Standard.Extensions;
using Quarovan.Standard.Language;
using Quarovan.Standard.Units;
using Quarovan.Standard.Validation;

namespace Quarovan.WaternetCreator
{
    /// <summary>
    /// Implements IGeographicPoint through the X and Y auto-properties at the end of the class, and
    /// IDisposable because the constructor subscribes to a static publisher event.
    /// </summary>
    [XmlOldName("Quarovan.Stability.RingtoetsLocation")]
    public class Location : IGeographicPoint, IGeographic, IDisposable
    {
        private DikeSoilScenario dikeSoilScenario;
        private bool drainageConstructionPresent;
        private SurfaceLine2 surfaceline;

        /// <summary>
        /// Defaults to true. Nothing in this class reads it apart from its own property, so
        /// changing it has no effect on the validation here.
        /// </summary>
        private bool adjustPl3And4ForUplift = true;

        /// <summary>
        /// NaN means "not set". Both heads are overwritten whenever WaterLevelRiver is assigned, so
        /// a value stored here before that assignment is lost.
        /// </summary>
        private double headInPLLine3 = double.NaN;
        private double headInPLLine4 = double.NaN;

        private bool inwards = true;

        /// <summary>
        /// Both stay NaN until set. Under RingtoetsWti2017, Validate reports
        /// MinimumLevelsPhreaticLineNotPresent if either one is still NaN.
        /// </summary>
        private double minimumLevelPhreaticLineAtDikeTopPolder = double.NaN;
        private double minimumLevelPhreaticLineAtDikeTopRiver = double.NaN;

        /// <summary>
        /// Stays NaN until assigned. None of the validation methods in this class reads it.
        /// </summary>
        private double penetrationLength = double.NaN;
        /// <summary>
        /// Created eagerly so the forwarding properties have an object to read from right after
        /// construction. The constructor registers it as a sender this location listens to.
        /// </summary>
        private PiezometricHeads piezometricHeads = new PiezometricHeads();
        private PlLineCreationMethod plLineCreationMethod = PlLineCreationMethod.RingtoetsWti2017;
        /// <summary>
        /// Default offsets in length units. UseDefaultOffsets is stored beside them, but nothing in
        /// this class switches between these defaults and other values.
        /// </summary>
        private double plLineOffsetBelowDikeTopAtPolder = 1.5;
        private double plLineOffsetBelowPointBRingtoetsWti2017 = 0.5;
        private double plLineOffsetBelowShoulderBaseInside = 0.1;
        private double plLineOffsetBelowDikeToeAtPolder = 0.1;

        private bool useDefaultOffsets = true;

        /// <summary>
        /// All three river levels start as NaN. A comparison against NaN is always false, so an
        /// unset level never triggers the "greater than" checks in Validate; only the explicit
        /// IsNaN checks catch it.
        /// </summary>
        private double waterLevelRiver = double.NaN;
        private double waterLevelRiverAverage = double.NaN;
        private double waterLevelRiverLow = double.NaN;
        /// <summary>
        /// With this default mode, Validate, ValidateWaterLevelRiver and ValidateSoilProfile do
        /// their checks. In any other mode they return empty arrays.
        /// </summary>
        private WaternetCreationMode waternetCreationMode = WaternetCreationMode.FillInWaternetValues;

        /// <summary>
        /// Position of the middle of the drainage construction. It is checked only in the
        /// RingtoetsWti2017 sand-dike case with a drainage construction present.
        /// </summary>
        private double xCoordMiddleDrainageConstruction = double.NaN;
        private double zCoordMiddleDrainageConstruction = double.NaN;

        public Location()
        {
            // OnAfterChange is reached through the type name, so it is a static event. The
            // subscription keeps this instance reachable, and its handler running for every
            // AfterChange anywhere, until Dispose removes it.
            DataEventPublisher.OnAfterChange += DataEventPublisher_OnAfterChange;

            // Registers this location as a listener for AfterChange events sent by the current
            // heads object. The PiezometricHeads setter moves this registration when the object is
            // replaced.
            DataEventPublisher.AddListenerForSenders(EventType.AfterChange, this, piezometricHeads);
        }

        /// <summary>
        /// Plain auto-property without change events. ValidateSoilProfile derives SoilProfile1D
        /// from it when a DikeToeAtRiver point exists, and Validate runs ValidateAquifers only when
        /// it is not null.
        /// </summary>
        [Validate]
        public virtual SoilProfile2D SoilProfile2D { get; set; }

        /// <summary>
        /// Plain auto-property without change events. ValidateSoilProfile can replace its value as
        /// a side effect of validating.
        /// </summary>
        [Validate]
        public virtual SoilProfile1D SoilProfile1D { get; set; }

        /// <summary>
        /// Validate treats a null surface line, or one with fewer than two geometry points, as
        /// missing and stops all further checks.
        /// </summary>
        [Validate]
        public virtual SurfaceLine2 Surfaceline
        {
            get { return surfaceline; }
            set
            {
                DataEventPublisher.BeforeChange(this, "Surfaceline");
                surfaceline = value;
                DataEventPublisher.AfterChange(this, "Surfaceline");
            }
        }

        /// <summary>
        /// Any mode other than FillInWaternetValues turns off the checks in Validate,
        /// ValidateWaterLevelRiver and ValidateSoilProfile.
        /// </summary>
        [XmlOldName("Auto")]
        public WaternetCreationMode WaternetCreationMode
        {
            get { return waternetCreationMode; }
            set
            {
                DataEventPublisher.BeforeChange(this, "WaternetCreationMode");
                waternetCreationMode = value;
                DataEventPublisher.AfterChange(this, "WaternetCreationMode");
            }
        }

        public DikeSoilScenario DikeSoilScenario
        {
            get { return dikeSoilScenario; }
            set
            {
                DataEventPublisher.BeforeChange(this, "DikeSoilScenario");
                dikeSoilScenario = value;
                // For the two clay-dike scenarios the drainage flag is cleared through its
                // property, so that property's own notification happens nested inside this
                // BeforeChange/AfterChange pair. Switching to a sand scenario leaves the flag as
                // it is, which stays false if a clay scenario cleared it earlier.
                if (dikeSoilScenario == DikeSoilScenario.ClayDikeOnClay || dikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
                {
                    DrainageConstructionPresent = false;
                }
                DataEventPublisher.AfterChange(this, "DikeSoilScenario");
            }
        }

        public PlLineCreationMethod PlLineCreationMethod
        {
            get { return plLineCreationMethod; }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineCreationMethod");
                plLineCreationMethod = value;
                DataEventPublisher.AfterChange(this, "PlLineCreationMethod");
            }
        }

        [Unit(UnitType.Level)]
        public double WaterLevelRiver
        {
            get { return waterLevelRiver; }
            set
            {
                // Uses the expression overload of the publisher rather than a property-name
                // string.
                DataEventPublisher.BeforeChange(this, l => l.WaterLevelRiver);
                // Assigning the river level also sets both aquifer heads to the same value,
                // without raising their own events. Set WaterLevelRiver first and HeadInPLLine3/4
                // afterwards if they must differ; e.g. HeadInPLLine3 = 2.0 followed by
                // WaterLevelRiver = 4.5 leaves HeadInPLLine3 at 4.5.
                headInPLLine4 = value;
                headInPLLine3 = value;
                waterLevelRiver = value;
                DataEventPublisher.AfterChange(this, l => l.WaterLevelRiver);
            }
        }

        /// <summary>
        /// When set, it takes precedence over WaterLevelRiver as the cap in both CorrectedHead
        /// properties. Validate reports an error when it exceeds WaterLevelRiver.
        /// </summary>
        [Unit(UnitType.Level)]
        public double WaterLevelRiverAverage
        {
            get { return waterLevelRiverAverage; }
            set
            {
                DataEventPublisher.BeforeChange(this, "WaterLevelRiverAverage");
                waterLevelRiverAverage = value;
                DataEventPublisher.AfterChange(this, "WaterLevelRiverAverage");
            }
        }

        /// <summary>
        /// Validate requires it only for outward locations whose creation method is not
        /// RingtoetsWti2017.
        /// </summary>
        [Unit(UnitType.Level)]
        public double WaterLevelRiverLow
        {
            get { return waterLevelRiverLow; }
            set
            {
                DataEventPublisher.BeforeChange(this, "WaterLevelRiverLow");
                waterLevelRiverLow = value;
                DataEventPublisher.AfterChange(this, "WaterLevelRiverLow");
            }
        }

        /// <summary>
        /// Stores nothing itself; it reads and writes HeadPl1 of the held heads object. Replacing
        /// PiezometricHeads therefore changes what this returns.
        /// </summary>
        [XmlIgnore] // note: remains for backwards compatibility
        [Unit(UnitType.Level)]
        public double WaterLevelPolder
        {
            get { return piezometricHeads.HeadPl1; }
            set
            {
                DataEventPublisher.BeforeChange(this, "WaterLevelPolder");
                piezometricHeads.HeadPl1 = value;
                DataEventPublisher.AfterChange(this, "WaterLevelPolder");
            }
        }

        public bool DrainageConstructionPresent
        {
            get { return drainageConstructionPresent; }
            set
            {
                // Clay-dike scenarios coerce any requested value to false; e.g. with
                // ClayDikeOnSand, assigning true stores false. The scenario is read at set time,
                // so assign DikeSoilScenario before this flag.
                var newValue = (dikeSoilScenario == DikeSoilScenario.ClayDikeOnClay
                                || dikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
                                    ? false
                                    : value;

                // The helper receives the backing field by out reference plus an expression naming
                // the property, and raises the change notification itself.
                DataEventPublisherHelper.SetAndNotify2(this, out drainageConstructionPresent, newValue, l => l.DrainageConstructionPresent);
            }
        }

        [Unit(UnitType.Length)]
        public double XCoordMiddleDrainageConstruction
        {
            get { return xCoordMiddleDrainageConstruction; }
            set
            {
                DataEventPublisher.BeforeChange(this, "XCoordMiddleDrainageConstruction");
                xCoordMiddleDrainageConstruction = value;
                DataEventPublisher.AfterChange(this, "XCoordMiddleDrainageConstruction");
            }
        }
        [Unit(UnitType.Level)]
        public double ZCoordMiddleDrainageConstruction
        {
            get { return zCoordMiddleDrainageConstruction; }
            set
            {
                DataEventPublisher.BeforeChange(this, "ZCoordMiddleDrainageConstruction");
                zCoordMiddleDrainageConstruction = value;
                DataEventPublisher.AfterChange(this, "ZCoordMiddleDrainageConstruction");
            }
        }

        /// <summary>
        /// Under RingtoetsWti2017, Validate requires this and the polder-side minimum to be set.
        /// </summary>
        [Unit(UnitType.Level)]
        public double MinimumLevelPhreaticLineAtDikeTopRiver
        {
            get { return minimumLevelPhreaticLineAtDikeTopRiver; }
            set
            {
                DataEventPublisher.BeforeChange(this, "MinimumLevelPhreaticLineAtDikeTopRiver");
                minimumLevelPhreaticLineAtDikeTopRiver = value;
                DataEventPublisher.AfterChange(this, "MinimumLevelPhreaticLineAtDikeTopRiver");
            }
        }

        [Unit(UnitType.Level)]
        public double MinimumLevelPhreaticLineAtDikeTopPolder
        {
            get { return minimumLevelPhreaticLineAtDikeTopPolder; }
            set
            {
                DataEventPublisher.BeforeChange(this, "MinimumLevelPhreaticLineAtDikeTopPolder");
                minimumLevelPhreaticLineAtDikeTopPolder = value;
                DataEventPublisher.AfterChange(this, "MinimumLevelPhreaticLineAtDikeTopPolder");
            }
        }

        /// <summary>
        /// Stored and announced like the other settings, but no code in this class reads it.
        /// </summary>
        public bool UseDefaultOffsets
        {
            get { return useDefaultOffsets; }
            set
            {
                DataEventPublisher.BeforeChange(this, "UseDefaultOffsets");
                useDefaultOffsets = value;
                DataEventPublisher.AfterChange(this, "UseDefaultOffsets");
            }
        }

        /// <summary>
        /// Defaults to 0.5. Like the other offsets, it is only stored and announced here.
        /// </summary>
        [Unit(UnitType.Length)]
        public double PlLineOffsetBelowPointBRingtoetsWti2017
        {
            get { return plLineOffsetBelowPointBRingtoetsWti2017; }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowPointBRingtoetsWti2017");
                plLineOffsetBelowPointBRingtoetsWti2017 = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowPointBRingtoetsWti2017");
            }
        }

        [Unit(UnitType.Length)]
        public double PlLineOffsetBelowDikeTopAtPolder
        {
            get { return plLineOffsetBelowDikeTopAtPolder; }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowDikeTopAtPolder");
                plLineOffsetBelowDikeTopAtPolder = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowDikeTopAtPolder");
            }
        }

        [Unit(UnitType.Length)]
        public double PlLineOffsetBelowShoulderBaseInside
        {
            get { return plLineOffsetBelowShoulderBaseInside; }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowShoulderBaseInside");
                plLineOffsetBelowShoulderBaseInside = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowShoulderBaseInside");
            }
        }

        [Unit(UnitType.Length)]
        public double PlLineOffsetBelowDikeToeAtPolder
        {
            get { return plLineOffsetBelowDikeToeAtPolder; }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowDikeToeAtPolder");
                plLineOffsetBelowDikeToeAtPolder = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowDikeToeAtPolder");
            }
        }

        /// <summary>
        /// Also overwritten by the WaterLevelRiver setter, which raises no event for this property.
        /// </summary>
        [Unit(UnitType.Level)]
        public double HeadInPLLine3
        {
            get { return headInPLLine3; }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPLLine3");
                headInPLLine3 = value;
                DataEventPublisher.AfterChange(this, "HeadInPLLine3");
            }
        }

        /// <summary>
        /// Shares the same overwrite rule as HeadInPLLine3: the WaterLevelRiver setter replaces it
        /// silently.
        /// </summary>
        [Unit(UnitType.Level)]
        public double HeadInPLLine4
        {
            get { return headInPLLine4; }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPLLine4");
                headInPLLine4 = value;
                DataEventPublisher.AfterChange(this, "HeadInPLLine4");
            }
        }

        /// <summary>
        /// Only stored and announced; none of the checks in this class depend on it.
        /// </summary>
        public bool AdjustPl3And4ForUplift
        {
            get { return adjustPl3And4ForUplift; }
            set
            {
                DataEventPublisher.BeforeChange(this, "AdjustPl3And4ForUplift");
                adjustPl3And4ForUplift = value;
                DataEventPublisher.AfterChange(this, "AdjustPl3And4ForUplift");
            }
        }

        /// <summary>
        /// Forwards to the heads object. Validate requires both PL3 leakage lengths to be non-NaN;
        /// it does not check the PL4 lengths.
        /// </summary>
        [XmlIgnore] // note: remains for backwards compatibility
        [Unit(UnitType.Length)]
        public double LeakageLengthOutwardsPl3
        {
            get { return piezometricHeads.LeakageLengthOutwardsPl3; }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthOutwardsPl3");
                piezometricHeads.LeakageLengthOutwardsPl3 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthOutwardsPl3");
            }
        }

        [XmlIgnore] // note: remains for backwards compatibility
        [Unit(UnitType.Length)]
        public double LeakageLengthInwardsPl3
        {
            get { return piezometricHeads.LeakageLengthInwardsPl3; }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthInwardsPl3");
                piezometricHeads.LeakageLengthInwardsPl3 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthInwardsPl3");
            }
        }

        /// <summary>
        /// Forwards to LeakageLengthOutwardsPl4 of the held heads object, so its value follows
        /// whichever object PiezometricHeads currently refers to.
        /// </summary>
        [Unit(UnitType.Length)]
        [XmlIgnore] // note: remains for backwards compatibility
        public double LeakageLengthOutwardsPl4
        {
            get { return piezometricHeads.LeakageLengthOutwardsPl4; }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthOutwardsPl4");
                piezometricHeads.LeakageLengthOutwardsPl4 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthOutwardsPl4");
            }
        }

        [Unit(UnitType.Length)]
        [XmlIgnore] // note: remains for backwards compatibility
        public double LeakageLengthInwardsPl4
        {
            get { return piezometricHeads.LeakageLengthInwardsPl4; }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthInwardsPl4");
                piezometricHeads.LeakageLengthInwardsPl4 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthInwardsPl4");
            }
        }

        /// <summary>
        /// Forwards to HeadPl2. Validate requires it to be set and uses it together with the
        /// inwards head in the PL2 slope check.
        /// </summary>
        [XmlIgnore] // note: remains for backwards compatibility
        [Unit(UnitType.Level)]
        [Validate]
        public double HeadInPLLine2Outwards
        {
            get { return piezometricHeads.HeadPl2; }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPLLine2Outwards");
                piezometricHeads.HeadPl2 = value;
                DataEventPublisher.AfterChange(this, "HeadInPLLine2Outwards");
            }
        }

        [XmlIgnore] // note: remains for backwards compatibility
        [Unit(UnitType.Level)]
        public double CorrectedHeadInPLLine2Outwards
        {
            get
            {
                // Caps the head at the average river level when that is set, otherwise at the
                // river level, otherwise returns the raw head. Example: average 3.0 and head 3.4
                // give 3.0; average NaN, river 2.5 and head 2.8 give 2.5. A NaN head makes
                // Math.Min return NaN.
                if (!double.IsNaN(waterLevelRiverAverage))
                {
                    return Math.Min(waterLevelRiverAverage, HeadInPLLine2Outwards);
                }

                if (!double.IsNaN(waterLevelRiver))
                {
                    return Math.Min(waterLevelRiver, HeadInPLLine2Outwards);
                }

                return HeadInPLLine2Outwards;
            }
        }

        /// <summary>
        /// Forwards to HeadInPlLine2Inwards of the heads object. Validate requires it to be set and
        /// uses it in the PL2 slope check.
        /// </summary>
        [Unit(UnitType.Level)]
        [XmlIgnore] // note: remains for backwards compatibility
        [Validate]
        public double HeadInPLLine2Inwards
        {
            get { return piezometricHeads.HeadInPlLine2Inwards; }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPLLine2Inwards");
                piezometricHeads.HeadInPlLine2Inwards = value;
                DataEventPublisher.AfterChange(this, "HeadInPLLine2Inwards");
            }
        }

        [XmlIgnore] // note: remains for backwards compatibility
        [Unit(UnitType.Level)]
        public double CorrectedHeadInPLLine2Inwards
        {
            get
            {
                // Applies the same cap as the outwards variant: average river level first, then
                // river level, then the raw inwards head.
                if (!double.IsNaN(waterLevelRiverAverage))
                {
                    return Math.Min(waterLevelRiverAverage, HeadInPLLine2Inwards);
                }

                if (!double.IsNaN(waterLevelRiver))
                {
                    return Math.Min(waterLevelRiver, HeadInPLLine2Inwards);
                }

                return HeadInPLLine2Inwards;
            }
        }

        /// <summary>
        /// Starts as NaN, and nothing in this class's validation methods reads it.
        /// </summary>
        [Validate]
        [Minimum(0, true, 1E-6)]
        [Unit(UnitType.Length)]
        public double PenetrationLength
        {
            get { return penetrationLength; }
            set
            {
                DataEventPublisher.BeforeChange(this, "PenetrationLength");
                penetrationLength = value;
                DataEventPublisher.AfterChange(this, "PenetrationLength");
            }
        }

        public PiezometricHeads PiezometricHeads
        {
            get { return piezometricHeads; }
            set
            {
                // The reference comparison skips everything, including events and listener
                // changes, when the same object is assigned again.
                if (piezometricHeads != value)
                {
                    // Deregisters the old object first so its later edits no longer reach this
                    // location. The new object is registered only after the swap has been
                    // announced.
                    DataEventPublisher.RemoveListenerForSenders(EventType.AfterChange, this, piezometricHeads);

                    DataEventPublisher.BeforeChange(this, "PiezometricHeads");
                    piezometricHeads = value;
                    DataEventPublisher.AfterChange(this, "PiezometricHeads");

                    DataEventPublisher.AddListenerForSenders(EventType.AfterChange, this, piezometricHeads);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Location is inwards or outwards or
        /// something else. No property changed event is raised.
        /// </summary>
        public virtual bool Inwards
        {
            get { return inwards; }
            set { inwards = value; }
        }

        /// <summary>
        /// Collects every problem it finds rather than stopping at the first, except when the
        /// surface line is missing. Outside FillInWaternetValues mode it returns an empty array.
        /// </summary>
        [Validate]
        public ValidationResult[] Validate()
        {
            var validationResults = new List<ValidationResult>();
            if (waternetCreationMode == WaternetCreationMode.FillInWaternetValues)
            {
                // Returns at once because every later check reads the surface line's geometry or
                // its characteristic points.
                if ((Surfaceline == null) || (Surfaceline.Geometry.Count < 2))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("SurfaceLineNotPresent"));
                    return validationResults.ToArray();
                }

                // Each missing characteristic point adds its own error, and checking continues so
                // all of them are reported together.
                if (!Surfaceline.IsDefined(CharacteristicPointType.SurfaceLevelOutside))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("SurfaceLevelOutsideNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.SurfaceLevelInside))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("SurfaceLevelInsideNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.DikeToeAtPolder))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("DikeToeAtPolderNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.DikeToeAtRiver))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("DikeToeAtRiverNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtPolder))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("DikeTopAtPolderNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtRiver))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("DikeTopAtRiverNotPresent"));
                }

                // Incomplete ditch points yield only a warning, not an error.
                if (!Surfaceline.IsDefined(CharacteristicPointType.DitchDikeSide) ||
                    !Surfaceline.IsDefined(CharacteristicPointType.DitchPolderSide))
                {
                    validationResults.Add(BuildWarningValidationResultForThis("DitchPointsNotComplete"));
                }

                // The IsDefined guard comes before GetGeometryPoint. A NaN polder level compares
                // false, so it adds no error here; it is caught by the IsNaN check further down.
                if (Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtPolder) &&
                    WaterLevelPolder > Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).Z)
                {
                    validationResults.Add(BuildErrorValidationResultForThis("WaterLevelPolderGreaterThanDikeTopAtPolder"));
                }

                // This comparison with the inner surface level applies only to RingtoetsWti2017.
                if (Surfaceline.IsDefined(CharacteristicPointType.SurfaceLevelInside) && (PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017) &&
                    (WaterLevelPolder > Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelInside).Z))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("WaterLevelPolderGreaterThanSurfaceLevelInside"));
                }

                if (Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtRiver) && 
                    (WaterLevelRiver > Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).Z))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("WaterLevelRiverGreaterThanDikeTopAtRiver"));
                }

                if (double.IsNaN(LeakageLengthInwardsPl3) || double.IsNaN(LeakageLengthOutwardsPl3))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("LeakageLengthValuesNotPresent"));
                }

                if (double.IsNaN(HeadInPLLine2Outwards) || double.IsNaN(HeadInPLLine2Inwards))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("HeadPLLine2ValuesNotPresent"));
                }

                if (double.IsNaN(WaterLevelPolder))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("WaterLevelPolderNotPresent"));
                }

                // The low river level is needed only for outward locations whose method is not
                // RingtoetsWti2017.
                if (!Inwards && plLineCreationMethod != PlLineCreationMethod.RingtoetsWti2017 && double.IsNaN(WaterLevelRiverLow))
                {
                    validationResults.Add(BuildErrorValidationResultForThis("WaterLevelRiverLowNotPresent"));
                }

                if (PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
                {
                    if (double.IsNaN(minimumLevelPhreaticLineAtDikeTopPolder) ||
                        double.IsNaN(minimumLevelPhreaticLineAtDikeTopRiver))
                    {
                        validationResults.Add(BuildErrorValidationResultForThis("MinimumLevelsPhreaticLineNotPresent"));
                    }
                }

                // Evaluated for every location, even when the drainage checks below are skipped.
                // The value is used only by the depth check inside that block.
                var surfaceLevelInside = Surfaceline.Geometry.GetZAtX(XCoordMiddleDrainageConstruction);

                // Drainage checks apply only when all three hold: RingtoetsWti2017, a sand-dike
                // scenario, and the drainage flag set.
                var validateDrainageConstruction = PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017
                                                   && (DikeSoilScenario == DikeSoilScenario.SandDikeOnClay
                                                       || DikeSoilScenario == DikeSoilScenario.SandDikeOnSand)
                                                   && DrainageConstructionPresent;
                if (validateDrainageConstruction)
                {
                    if (double.IsNaN(XCoordMiddleDrainageConstruction) || double.IsNaN(ZCoordMiddleDrainageConstruction))
                    {
                        validationResults.Add(BuildErrorValidationResultForThis("CoordinatesDrainageConstructionNotPresent"));
                    }

                    // The accepted x range runs from DikeTopAtPolder.X to DikeToeAtPolder.X,
                    // inclusive; e.g. top at 20 and toe at 35 accept 20 to 35 and reject 36. The
                    // range check is skipped when either point is missing, which is already
                    // reported above.
                    if (Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtPolder) &&
                        Surfaceline.IsDefined(CharacteristicPointType.DikeToeAtPolder))
                    {
                        var maximumXdrainageConstruction = Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X;
                        var minimumXdrainageConstruction = Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).X;
                        if (XCoordMiddleDrainageConstruction > maximumXdrainageConstruction || XCoordMiddleDrainageConstruction < minimumXdrainageConstruction)
                        {
                            validationResults.Add(BuildErrorValidationResultForThis("DrainageConstructionMustBeSituatedBetweenDikeTopAndDikeToe"));
                        }
                    }

                    // A drain whose middle lies above the surface level at its own x is reported
                    // as lying outside the dike body.
                    if (ZCoordMiddleDrainageConstruction > surfaceLevelInside)
                    {
                        validationResults.Add(BuildErrorValidationResultForThis("DrainageConstructionOutsideTheDike"));
                    }
                    // The drain's middle must also lie at or above the polder water level.
                    if (ZCoordMiddleDrainageConstruction < WaterLevelPolder)
                    {
                        validationResults.Add(BuildErrorValidationResultForThis("DrainageConstructionBelowWaterLevelPolder"));
                    }
                }

                // A NaN on either side makes the comparison false, so unset levels add no error
                // here.
                if (waterLevelRiverAverage > waterLevelRiver)
                {
                    validationResults.Add(BuildErrorValidationResultForThis("AverageHighWaterLevelMoreThanWaterLevelRiver"));
                }

                // check PL2 lines for correct slope
                var surfaceLineStart = Surfaceline.Geometry.Points.First(p => !double.IsNaN(p.X)).X;
                // Start and end are the first and last points whose X is not NaN, so points
                // without an x-coordinate are ignored.
                var surfaceLineEnd = Surfaceline.Geometry.Points.Last(p => !double.IsNaN(p.X)).X;

                // The ratio is the surface line's horizontal extent divided by the PL2 head
                // difference. Example: a line from 0 to 80 with heads 1.0 and 0.0 gives 80, which
                // is below 100 and reports an error. Equal heads give infinity and a NaN head
                // gives NaN; neither is below 100, so neither adds an error.
                double horizontalHeight = Math.Abs(surfaceLineStart - surfaceLineEnd);
                double verticalDrop = Math.Abs(HeadInPLLine2Inwards - HeadInPLLine2Outwards);
                var pl2Slope = horizontalHeight / verticalDrop;
                if (pl2Slope < 100)
                {
                    validationResults.Add(BuildErrorValidationResultForThis("SlopeOfHead2TooSteep"));
                }

                // Aquifer checks need a 2D profile. By this point Surfaceline is known to be
                // non-null, which ValidateAquifers relies on for the clay scenarios.
                if (SoilProfile2D != null)
                {
                    validationResults.AddRange(ValidateAquifers());
                }
            }

            return validationResults.ToArray();
        }

        /// <summary>
        /// Reads SoilProfile2D without a null check, and for the clay scenarios also reads
        /// Surfaceline. Validate calls it only after both are known to exist.
        /// </summary>
        public ValidationResult[] ValidateAquifers()
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            // Set to true as soon as any aquifer layer is seen. If it stays false, a single
            // NoAquifer error is attached to the whole profile.
            bool aquiferAbsentAnywhere = false;

            foreach (SoilLayer2D layer in SoilProfile2D.Surfaces)
            {
                if (layer.IsAquifer)
                {
                    aquiferAbsentAnywhere = true;
                    // Each aquifer must span the profile from Left to Right within 0.0001; e.g.
                    // with Left 0, a layer starting at x 0.5 fails. The error is attached to the
                    // offending layer, so one error is added per layer.
                    if ((layer.GeometrySurface.OuterLoop.GetMinX() > SoilProfile2D.Geometry.Left + 0.0001) || (layer.GeometrySurface.OuterLoop.GetMaxX() < SoilProfile2D.Geometry.Right - 0.0001))
                    {
                        validationResults.Add(new ValidationResult(ValidationResultType.Error,
                                                       LocalizationManager.GetTranslatedText(typeof(Location), "NoAquiferCompleteWidth"),
                                                       layer));
                    }
                }
            }

            if (!aquiferAbsentAnywhere)
            {
                validationResults.Add(new ValidationResult(ValidationResultType.Error, LocalizationManager.GetTranslatedText(typeof(Location), "NoAquifer"), SoilProfile2D));
            }

            // For clay on clay, the vertical is taken 0.001 past the polder-side dike toe, or at
            // the surface line's largest x when no toe is defined.
            if (dikeSoilScenario == DikeSoilScenario.ClayDikeOnClay)
            {
                double dikeToeATPolderX;
                if (Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder) != null)
                {
                    dikeToeATPolderX = (Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X) + 0.001;
                }
                else
                {
                    dikeToeATPolderX = Surfaceline.Geometry.GetMaxX();
                }
                var soilProfile = SoilProfile2D.GetSoilProfile1D(dikeToeATPolderX);
                // Sorts the extracted profile's layers in place by their own ordering, then tests
                // element 0 for being an aquifer.
                soilProfile.Layers.Sort();
                if (soilProfile.Layers[0].IsAquifer)
                {
                    validationResults.Add(new ValidationResult(ValidationResultType.Error,
                                                   LocalizationManager.GetTranslatedText(typeof(Location), "FirstLayerBelowDikeIsAquifer"),
                                                   SoilProfile2D));
                }
            }

            // For clay on sand, the vertical is taken at the polder-side dike top instead, again
            // falling back to the surface line's largest x.
            if (dikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
            {
                double dikeTopAtPolderX;
                if (Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder) != null)
                {
                    dikeTopAtPolderX = (Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).X);
                }
                else
                {
                    dikeTopAtPolderX = Surfaceline.Geometry.GetMaxX();
                }
                var soilProfile = SoilProfile2D.GetSoilProfile1D(dikeTopAtPolderX);
                soilProfile.Layers.Sort();
                if (soilProfile.Layers[0].IsAquifer)
                {
                    validationResults.Add(new ValidationResult(ValidationResultType.Error,
                                                   LocalizationManager.GetTranslatedText(typeof(Location), "DikeIsAquifer"),
                                                   SoilProfile2D));
                }
            }

            return validationResults.ToArray();
        }
        /// <summary>
        /// Reports an error only when the river level is NaN, the mode is FillInWaternetValues, and
        /// the location is inwards or uses RingtoetsWti2017.
        /// </summary>
        [Validate]
        public ValidationResult[] ValidateWaterLevelRiver()
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();

            // if waternetcreator is outwards, so not making 1D schematization,
            // then be lenient for no waterlevel
            if ((Inwards || plLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017) &&
                double.IsNaN(WaterLevelRiver) &&
                    (waternetCreationMode == WaternetCreationMode.FillInWaternetValues))
            {
                validationResults.Add(BuildErrorValidationResultForThis("WaterLevelRiverNotPresent"));
            }

            return validationResults.ToArray();
        }

        /// <summary>
        /// Has a side effect: it may replace SoilProfile1D while validating. It only counts
        /// aquifers and reports when more than one separate aquifer lies above the bottom aquifer.
        /// </summary>
        [Validate]
        public ValidationResult[] ValidateSoilProfile()
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();

            if (waternetCreationMode == WaternetCreationMode.FillInWaternetValues && Surfaceline != null)
            {
                // When a 2D profile and a river-side dike toe exist, the 1D profile at that toe's
                // x replaces any earlier SoilProfile1D.
                if ((SoilProfile2D != null) && Surfaceline.IsDefined(CharacteristicPointType.DikeToeAtRiver))
                {
                    var x = Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver).X;
                    SoilProfile1D = SoilProfile2D.GetSoilProfile1D(x);
                }
                else
                {
                    SoilProfile1D = SoilProfile1D;
                }
                // With no 1D profile there is nothing to check, so an empty result is returned.
                if (SoilProfile1D == null) 
                {
                    return validationResults.ToArray();
                }
                // Without a bottom aquifer there is no reference level for the count, so no error
                // is possible.
                SoilLayer1D bottomAquiferLayer = SoilProfile1D.BottomAquiferLayer;
                if (bottomAquiferLayer == null)
                {
                    return validationResults.ToArray();
                }

                // Sorting ascending by TopLevel puts the lowest layers first, so index i - 1 is
                // the layer just below layer i.
                var sortedSoilLayers = SoilProfile1D.Layers.OrderBy(l => l.TopLevel).ToList();

                int nrOfSeparateIntermediateAquifers = 0;
                // Starts at 1 so every layer has a neighbour below it. Each aquifer above the
                // bottom aquifer's top that sits on a non-aquifer starts a new run and is counted.
                // Example tops: bottom aquifer -20, clay -15, sand -10, clay -5, sand -2 give 2,
                // which reports an error.
                for (int i = 1; i < sortedSoilLayers.Count; i++)
                {
                    if (sortedSoilLayers[i].TopLevel > bottomAquiferLayer.TopLevel && sortedSoilLayers[i].IsAquifer && sortedSoilLayers[i].IsAquifer && !sortedSoilLayers[i - 1].IsAquifer)
                    {
                        nrOfSeparateIntermediateAquifers++;
                    }
                }

                // A single intermediate aquifer is allowed; two or more separate ones add the
                // error.
                if (nrOfSeparateIntermediateAquifers > 1)
                {
                    validationResults.Add(BuildErrorValidationResultForThis("MoreThanOneInBetweenAquiferPresent"));
                }
            }

            return validationResults.ToArray();
        }

        /// <summary>
        /// Translates the message key using the Location type as scope and makes this location the
        /// subject of the warning.
        /// </summary>
        private ValidationResult BuildWarningValidationResultForThis(string message)
        {
            string text = LocalizationManager.GetTranslatedText(typeof(Location), message);
            return new ValidationResult(ValidationResultType.Warning, text, this);
        }

        /// <summary>
        /// Same lookup as the warning builder, but produces an Error attached to this location.
        /// </summary>
        private ValidationResult BuildErrorValidationResultForThis(string message)
        {
            string text = LocalizationManager.GetTranslatedText(typeof(Location), message);
            return new ValidationResult(ValidationResultType.Error, text, this);
        }

        /// <summary>
        /// Plain coordinates that satisfy IGeographicPoint. Unlike the other properties, they raise
        /// no change events.
        /// </summary>
        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// Must be called once the location is no longer used. Otherwise the static event keeps the
        /// instance alive and its handler keeps running.
        /// </summary>
        public void Dispose()
        {
            DataEventPublisher.RemoveListenerForSenders(EventType.AfterChange, this, piezometricHeads);
            DataEventPublisher.OnAfterChange -= DataEventPublisher_OnAfterChange;
        }

        /// <summary>
        /// Receives AfterChange from every sender through the static event. Only events from the
        /// currently held heads object pass the filter and are re-raised with this location as
        /// sender.
        /// </summary>
        private void DataEventPublisher_OnAfterChange(object sender, PublishEventArgs e)
        {
            if (sender == piezometricHeads)
            {
                // translate this held event into this event
                DataEventPublisher.AfterChange(this);
            }
        }
    }
}
