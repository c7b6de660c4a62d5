using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.Geographic;
using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.EventPublisher.Enum;
using Quarovan.Standard.Extensions;
using Quarovan.Standard.Language;
using Quarovan.Standard.Units;
using Quarovan.Standard.Validation;

namespace Quarovan.Geotechnics.WaternetCreator
{

    /// <summary>
    /// Implements IGeographicPoint through X and Y, IVisibleEnabled through IsVisible and
    /// IsEnabled, IDomain through GetDomain and IDisposable through Dispose, which releases the
    /// registrations made in the constructor.
    /// </summary>
    [XmlOldName("Quarovan.Stability.RingtoetsLocation")]
    public class Location : IGeographicPoint, IVisibleEnabled, IDisposable, IDomain
    {
        private bool adjustPl3And4ForUplift = true;
        private DikeSoilScenario dikeSoilScenario;
        private bool drainageConstructionPresent;
        /// <summary>
        /// NaN marks a level that has not been given, and the validators test double.IsNaN, so 0.0
        /// counts as a real level. Setting WaterLevelRiver also overwrites headInPLLine3 and
        /// headInPLLine4.
        /// </summary>
        private double headInPLLine3 = double.NaN;
        private double headInPLLine4 = double.NaN;
        private bool inwards = true;
        private double minimumLevelPhreaticLineAtDikeTopPolder = double.NaN;
        private double minimumLevelPhreaticLineAtDikeTopRiver = double.NaN;
        private PhreaticAdaptionType nwoPhreaticAdaption;
        private double penetrationLength = double.NaN;
        /// <summary>
        /// Created eagerly so that the wrapper properties such as WaterLevelPolder and the leakage
        /// lengths have an object to read and write from construction on; the constructor registers
        /// it as a child sender of this instance.
        /// </summary>
        private PiezometricHeads piezometricHeads = new PiezometricHeads();
        /// <summary>
        /// Several visibility rules and validation checks branch on whether the method equals
        /// RingtoetsWti2017, so this default decides which inputs a new Location shows.
        /// </summary>
        private PlLineCreationMethod plLineCreationMethod = PlLineCreationMethod.RingtoetsWti2017;
        /// <summary>
        /// Default offsets in metres. Which of them IsVisible shows depends on the creation method
        /// combined with useDefaultOffsets.
        /// </summary>
        private double plLineOffsetBelowDikeToeAtPolder = 0.1;
        private double plLineOffsetBelowDikeTopAtPolder = 1.5;
        private double plLineOffsetBelowDikeTopAtRiver = 0.5;
        private double plLineOffsetBelowPointBRingtoetsWti2017 = 0.5;
        private double plLineOffsetBelowShoulderBaseInside = 0.1;
        private double slopeDampingPiezometricHeightPolderSide = double.NaN;
        private SurfaceLine2 surfaceline;
        private bool useDefaultOffsets = true;
        private double waterLevelRiver = double.NaN;
        private double waterLevelRiverAverage = double.NaN;
        private double waterLevelRiverLow = double.NaN;
        /// <summary>
        /// The default mode FillInWaternetValues hides every property except WaternetCreationMode
        /// in IsVisible, and it makes Validate return an empty array.
        /// </summary>
        private WaternetCreationMode waternetCreationMode = WaternetCreationMode.FillInWaternetValues;
        private double xCoordMiddleDrainageConstruction = double.NaN;
        private double zCoordMiddleDrainageConstruction = double.NaN;

        /// <summary>
        /// Subscribes to every AfterChange published through DataEventPublisher and registers
        /// piezometricHeads as a child-object sender of this instance, so edits inside the heads
        /// object surface as changes of the Location; Dispose reverses both steps.
        /// </summary>
        public Location()
        {
            // The handler filters on the sender, so this instance sees every published change but
            // re-raises only those coming from the current piezometricHeads.
            DataEventPublisher.OnAfterChange += DataEventPublisher_OnAfterChange;
            DataEventPublisher.AddListenerForSenders(EventType.ChildObject, this, new[] { piezometricHeads });
        }

        #region Implementation of IGeographicPoint
        /// <summary>
        /// Geographic X-coordinate.
        /// </summary>
        [Browsable(false)]
        public double X { get; set; }

        /// <summary>
        /// Geographic Y-coordinate.
        /// </summary>
        [Browsable(false)]
        public double Y { get; set; }
        #endregion

        /// <summary>
        /// Used by IsEnabled for the Pl4 rule and by ValidateAquifers and ValidateSoilProfile. It
        /// is a plain auto-property, so assigning it publishes no change event.
        /// </summary>
        [Browsable(false)]
        [Validate]
        public virtual SoilProfile2D SoilProfile2D { get; set; }

        /// <summary>
        /// ValidateSoilProfile reassigns this property to the 1D cut of SoilProfile2D at the dike
        /// toe at river when both the profile and that point are available.
        /// </summary>
        [Browsable(false)]
        [Validate]
        public virtual SoilProfile1D SoilProfile1D { get; set; }

        /// <summary>
        /// The characteristic points of this line (dike top, dike toe, ditch, shoulder and surface
        /// level) drive most validation checks and the Pl4 enable rule.
        /// </summary>
        [Browsable(false)]
        [Validate]
        public virtual SurfaceLine2 Surfaceline
        {
            get
            {
                return surfaceline;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "Surfaceline");
                surfaceline = value;
                DataEventPublisher.AfterChange(this, "Surfaceline");
            }
        }

        [Browsable(false)]
        [Label("NWO phreatic adaption")]
        public PhreaticAdaptionType NWOPhreaticAdaption
        {
            get
            {
                return nwoPhreaticAdaption;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "NWOPhreaticAdaption");
                nwoPhreaticAdaption = value;
                DataEventPublisher.AfterChange(this, "NWOPhreaticAdaption");
            }
        }

        /// <summary>
        /// The local PL1 Line to use in stability
        /// </summary>
        [Browsable(false)]
        public virtual PhreaticLine LocalXzpl1Line { get; set; }

        /// <summary>
        /// The choices GetDomain offers here depend on PlLineCreationMethod. While the value is
        /// FillInWaternetValues, IsVisible shows only this property.
        /// </summary>
        [PropertyOrder(10, 1)]
        [XmlOldName("Auto")]
        public WaternetCreationMode WaternetCreationMode
        {
            get
            {
                return waternetCreationMode;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "WaternetCreationMode");
                waternetCreationMode = value;
                DataEventPublisher.AfterChange(this, "WaternetCreationMode");
            }
        }

        [PropertyOrder(10, 2)]
        [Format("F2")]
        public DikeSoilScenario DikeSoilScenario
        {
            get
            {
                return dikeSoilScenario;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "DikeSoilScenario");
                dikeSoilScenario = value;
                // Choosing HomogeneousClay or ClayDikeOnSand clears DrainageConstructionPresent
                // through its own setter. That setter's notifications are therefore nested inside
                // this setter's BeforeChange and AfterChange pair.
                if (dikeSoilScenario == DikeSoilScenario.HomogeneousClay ||
                    dikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
                {
                    DrainageConstructionPresent = false;
                }
                DataEventPublisher.AfterChange(this, "DikeSoilScenario");
            }
        }

        [PropertyOrder(10, 3)]
        [Format("F2")]
        public PlLineCreationMethod PlLineCreationMethod
        {
            get
            {
                return plLineCreationMethod;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineCreationMethod");
                plLineCreationMethod = value;
                DataEventPublisher.AfterChange(this, "PlLineCreationMethod");
                // After the method change is published, a mode of CreatePhreaticAndHeadLinesOnly
                // becomes CreateWaternet when the new method is not RingtoetsWti2017. This matches
                // GetDomain, which offers that mode only for RingtoetsWti2017. The field is
                // written directly, so no separate WaternetCreationMode change is published.
                if (waternetCreationMode == WaternetCreationMode.CreatePhreaticAndHeadLinesOnly && 
                    plLineCreationMethod != PlLineCreationMethod.RingtoetsWti2017)
                {
                    waternetCreationMode = WaternetCreationMode.CreateWaternet;
                }
            }
        }

        [PropertyOrder(20, 10)]
        [Format("F2")]
        [Unit(UnitType.mOrdnance)]
        [Clearable]
        public double WaterLevelRiver
        {
            get
            {
                return waterLevelRiver;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, l => l.WaterLevelRiver);
                headInPLLine4 = value;
                headInPLLine3 = value;
                waterLevelRiver = value;
                DataEventPublisher.AfterChange(this, l => l.WaterLevelRiver);
            }
        }

        [PropertyOrder(20, 11)]
        [Unit(UnitType.mOrdnance)]
        [Format("F2")]
        [Clearable]
        public double WaterLevelRiverAverage
        {
            get
            {
                return waterLevelRiverAverage;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "WaterLevelRiverAverage");
                waterLevelRiverAverage = value;
                DataEventPublisher.AfterChange(this, "WaterLevelRiverAverage");
            }
        }

        [PropertyOrder(20, 12)]
        [Format("F2")]
        [Clearable]
        [Unit(UnitType.mOrdnance)]
        public double WaterLevelRiverLow
        {
            get
            {
                return waterLevelRiverLow;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "WaterLevelRiverLow");
                waterLevelRiverLow = value;
                DataEventPublisher.AfterChange(this, "WaterLevelRiverLow");
            }
        }

        [PropertyOrder(20, 13)]
        [NotClear]
        [Format("F2")]
        [Unit(UnitType.mOrdnance)]
        [XmlIgnore]
        [Clearable]
        public double WaterLevelPolder
        {
            // Stored as HeadPl1 of piezometricHeads, which is why this property is XmlIgnore. Its
            // value is serialised with the public PiezometricHeads property instead.
            get
            {
                return piezometricHeads.HeadPl1;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "WaterLevelPolder");
                piezometricHeads.HeadPl1 = value;
                DataEventPublisher.AfterChange(this, "WaterLevelPolder");
            }
        }

        [PropertyOrder(20, 14)]
        public bool DrainageConstructionPresent
        {
            get
            {
                return drainageConstructionPresent;
            }
            set
            {
                // HomogeneousClay and ClayDikeOnSand force false whatever is assigned, matching
                // IsEnabled, which disables this property for the same scenarios. Any other
                // scenario keeps the given value.
                bool changedValue = dikeSoilScenario == DikeSoilScenario.HomogeneousClay || 
                        dikeSoilScenario == DikeSoilScenario.ClayDikeOnSand ? false : value;

                // Writes the coerced value through SetAndNotify, with a selector naming this
                // property in place of the string used by the other setters.
                this.SetAndNotify(out drainageConstructionPresent, changedValue,
                    l => l.DrainageConstructionPresent);
            }
        }

        /// <summary>
        /// Horizontal position of the drainage centre. IsVisible shows it only when
        /// drainageConstructionPresent is true, and Validate requires it to lie between the
        /// DikeTopAtPolder X and the DikeToeAtPolder X when drainage is validated.
        /// </summary>
        [PropertyOrder(20, 15)]
        [Format("F3")]
        [Unit(UnitType.m)]
        public double XCoordMiddleDrainageConstruction
        {
            get
            {
                return xCoordMiddleDrainageConstruction;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "XCoordMiddleDrainageConstruction");
                xCoordMiddleDrainageConstruction = value;
                DataEventPublisher.AfterChange(this, "XCoordMiddleDrainageConstruction");
            }
        }

        /// <summary>
        /// Validate rejects this level when it is above the surface line at the drainage X or below
        /// WaterLevelPolder.
        /// </summary>
        [PropertyOrder(20, 16)]
        [Format("F3")]
        [Unit(UnitType.mOrdnance)]
        public double ZCoordMiddleDrainageConstruction
        {
            get
            {
                return zCoordMiddleDrainageConstruction;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "ZCoordMiddleDrainageConstruction");
                zCoordMiddleDrainageConstruction = value;
                DataEventPublisher.AfterChange(this, "ZCoordMiddleDrainageConstruction");
            }
        }

        /// <summary>
        /// Shown only for RingtoetsWti2017. With that method, Validate reports an error when either
        /// of the two minimum levels is NaN.
        /// </summary>
        [PropertyOrder(20, 17)]
        [Format("F3")]
        [Clearable]
        [Unit(UnitType.mOrdnance)]
        public double MinimumLevelPhreaticLineAtDikeTopRiver
        {
            get
            {
                return minimumLevelPhreaticLineAtDikeTopRiver;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "MinimumLevelPhreaticLineAtDikeTopRiver");
                minimumLevelPhreaticLineAtDikeTopRiver = value;
                DataEventPublisher.AfterChange(this, "MinimumLevelPhreaticLineAtDikeTopRiver");
            }
        }

        [PropertyOrder(20, 18)]
        [Format("F3")]
        [Clearable]
        [Unit(UnitType.mOrdnance)]
        public double MinimumLevelPhreaticLineAtDikeTopPolder
        {
            get
            {
                return minimumLevelPhreaticLineAtDikeTopPolder;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "MinimumLevelPhreaticLineAtDikeTopPolder");
                minimumLevelPhreaticLineAtDikeTopPolder = value;
                DataEventPublisher.AfterChange(this, "MinimumLevelPhreaticLineAtDikeTopPolder");
            }
        }

        /// <summary>
        /// For RingtoetsWti2017, true hides all five offset properties, and false shows the point-B
        /// offset and the three polder-side offsets. For other methods this flag changes nothing in
        /// IsVisible, which then shows the river-side and polder-side offsets but not point B.
        /// </summary>
        [PropertyOrder(20, 19)]
        public bool UseDefaultOffsets
        {
            get
            {
                return useDefaultOffsets;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "UseDefaultOffsets");
                useDefaultOffsets = value;
                DataEventPublisher.AfterChange(this, "UseDefaultOffsets");
            }
        }

        [PropertyOrder(20, 30)]
        [Format("F2")]
        [Unit(UnitType.m)]
        public double PlLineOffsetBelowDikeTopAtRiver
        {
            get
            {
                return plLineOffsetBelowDikeTopAtRiver;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowDikeTopAtRiver");
                plLineOffsetBelowDikeTopAtRiver = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowDikeTopAtRiver");
            }
        }

        [PropertyOrder(20, 31)]
        [Format("F2")]
        [Unit(UnitType.m)]
        public double PlLineOffsetBelowPointBRingtoetsWti2017
        {
            get
            {
                return plLineOffsetBelowPointBRingtoetsWti2017;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowPointBRingtoetsWti2017");
                plLineOffsetBelowPointBRingtoetsWti2017 = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowPointBRingtoetsWti2017");
            }
        }

        [PropertyOrder(20, 32)]
        [Unit(UnitType.m)]
        [Format("F2")]
        public double PlLineOffsetBelowDikeTopAtPolder
        {
            get
            {
                return plLineOffsetBelowDikeTopAtPolder;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowDikeTopAtPolder");
                plLineOffsetBelowDikeTopAtPolder = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowDikeTopAtPolder");
            }
        }

        [PropertyOrder(20, 33)]
        [Unit(UnitType.m)]
        [Format("F2")]
        public double PlLineOffsetBelowShoulderBaseInside
        {
            get
            {
                return plLineOffsetBelowShoulderBaseInside;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowShoulderBaseInside");
                plLineOffsetBelowShoulderBaseInside = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowShoulderBaseInside");
            }
        }

        [PropertyOrder(20, 34)]
        [Format("F2")]
        [Unit(UnitType.m)]
        public double PlLineOffsetBelowDikeToeAtPolder
        {
            get
            {
                return plLineOffsetBelowDikeToeAtPolder;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "PlLineOffsetBelowDikeToeAtPolder");
                plLineOffsetBelowDikeToeAtPolder = value;
                DataEventPublisher.AfterChange(this, "PlLineOffsetBelowDikeToeAtPolder");
            }
        }

        /// <summary>
        /// Marked ReadOnly for the property grid yet publicly settable. The WaterLevelRiver setter
        /// also writes this field. It is hidden when the method is RingtoetsWti2017.
        /// </summary>
        [PropertyOrder(30, 1)]
        [Unit(UnitType.mOrdnance)]
        [Format("F2")]
        [Clearable]
        [ReadOnly(true)]
        public double HeadInPLLine3
        {
            get
            {
                return headInPLLine3;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPLLine3");
                headInPLLine3 = value;
                DataEventPublisher.AfterChange(this, "HeadInPLLine3");
            }
        }

        /// <summary>
        /// IsEnabled disables this property for the sand-on-sand and clay-on-sand scenarios, and
        /// also when the profile lacks an in-between aquifer under the dike top at polder.
        /// </summary>
        [PropertyOrder(30, 2)]
        [Unit(UnitType.mOrdnance)]
        [Format("F2")]
        [ReadOnly(true)]
        public double HeadInPLLine4
        {
            get
            {
                return headInPLLine4;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPLLine4");
                headInPLLine4 = value;
                DataEventPublisher.AfterChange(this, "HeadInPLLine4");
            }
        }

        [PropertyOrder(30, 10)]
        [Format("F2")]
        public bool AdjustPl3And4ForUplift
        {
            get
            {
                return adjustPl3And4ForUplift;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "AdjustPl3And4ForUplift");
                adjustPl3And4ForUplift = value;
                DataEventPublisher.AfterChange(this, "AdjustPl3And4ForUplift");
            }
        }

        /// <summary>
        /// Stored in piezometricHeads. In CreateWaternet mode Validate requires both Pl3 leakage
        /// lengths to be numbers, and IsEnabled disables them for SandDikeOnSand.
        /// </summary>
        [PropertyOrder(40, 50)]
        [Format("F2")]
        [Clearable]
        [Unit(UnitType.m)]
        [XmlIgnore]
        public double LeakageLengthOutwardsPl3
        {
            get
            {
                return piezometricHeads.LeakageLengthOutwardsPl3;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthOutwardsPl3");
                piezometricHeads.LeakageLengthOutwardsPl3 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthOutwardsPl3");
            }
        }

        [PropertyOrder(40, 51)]
        [Format("F2")]
        [Clearable]
        [Unit(UnitType.m)]
        [XmlIgnore]
        public double LeakageLengthInwardsPl3
        {
            get
            {
                return piezometricHeads.LeakageLengthInwardsPl3;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthInwardsPl3");
                piezometricHeads.LeakageLengthInwardsPl3 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthInwardsPl3");
            }
        }

        /// <summary>
        /// The Pl4 leakage lengths share the Pl4 enable rule in IsEnabled with HeadInPLLine4, and
        /// no validation in this class checks them.
        /// </summary>
        [PropertyOrder(40, 52)]
        [Format("F2")]
        [Clearable]
        [Unit(UnitType.m)]
        [XmlIgnore]
        public double LeakageLengthOutwardsPl4
        {
            get
            {
                return piezometricHeads.LeakageLengthOutwardsPl4;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthOutwardsPl4");
                piezometricHeads.LeakageLengthOutwardsPl4 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthOutwardsPl4");
            }
        }

        [PropertyOrder(40, 53)]
        [Unit(UnitType.m)]
        [Format("F2")]
        [Clearable]
        [XmlIgnore]
        public double LeakageLengthInwardsPl4
        {
            get
            {
                return piezometricHeads.LeakageLengthInwardsPl4;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "LeakageLengthInwardsPl4");
                piezometricHeads.LeakageLengthInwardsPl4 = value;
                DataEventPublisher.AfterChange(this, "LeakageLengthInwardsPl4");
            }
        }

        [PropertyOrder(40, 70)]
        [Unit(UnitType.Dimensionless)]
        [Format("F2")]
        [Browsable(false)]
        public double SlopeDampingPiezometricHeightPolderSide
        {
            get
            {
                return slopeDampingPiezometricHeightPolderSide;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SlopeDampingPiezometricHeightPolderSide");
                slopeDampingPiezometricHeightPolderSide = value;
                DataEventPublisher.AfterChange(this, "SlopeDampingPiezometricHeightPolderSide");
            }
        }

        [PropertyOrder(50, 1)]
        [Clearable]
        [Unit(UnitType.mOrdnance)]
        [Format("F2")]
        [XmlIgnore]
        [Validate]
        public double HeadInPLLine2Outwards
        {
            get
            {
                return piezometricHeads.HeadPl2;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPLLine2Outwards");
                piezometricHeads.HeadPl2 = value;
                DataEventPublisher.AfterChange(this, "HeadInPLLine2Outwards");
            }
        }

        [XmlIgnore]
        [Unit(UnitType.mOrdnance)]
        [Browsable(false)]
        [Format("F2")]
        public double CorrectedHeadInPLLine2Outwards
        {
            get
            {
                // Caps the outward head at the average river level when that is known, otherwise
                // at the river level, otherwise returns it unchanged. For example, average NaN,
                // river 3.0 and head 3.4 give 3.0. A NaN head stays NaN, because Math.Min returns
                // NaN when either argument is NaN.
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

        [PropertyOrder(50, 2)]
        [Unit(UnitType.mOrdnance)]
        [Format("F2")]
        [Validate]
        [XmlIgnore]
        [Clearable]
        public double HeadInPLLine2Inwards
        {
            get
            {
                return piezometricHeads.HeadInPlLine2Inwards;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "HeadInPLLine2Inwards");
                piezometricHeads.HeadInPlLine2Inwards = value;
                DataEventPublisher.AfterChange(this, "HeadInPLLine2Inwards");
            }
        }

        [XmlIgnore]
        [Unit(UnitType.mOrdnance)]
        [Browsable(false)]
        [Format("F2")]
        public double CorrectedHeadInPLLine2Inwards
        {
            get
            {
                // Applies the same capping to the inward head. The average level takes precedence
                // even when it is higher than the river level: average 3.5, river 3.0 and head 3.2
                // give 3.2.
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

        [PropertyOrder(50, 10)]
        [Unit(UnitType.m)]
        [Minimum(0, true, 1e-6)]
        [Format("F3")]
        [Validate]
        public double PenetrationLength
        {
            get
            {
                return penetrationLength;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "PenetrationLength");
                penetrationLength = value;
                DataEventPublisher.AfterChange(this, "PenetrationLength");
            }
        }

        [Browsable(false)]
        public PiezometricHeads PiezometricHeads
        {
            get
            {
                return piezometricHeads;
            }
            set
            {
                // Assigning the same instance does nothing. Otherwise the old object is
                // unregistered as a child sender before the change and the new one is registered
                // after it, so the listener registration and the handler's sender test both refer
                // to the current object.
                if (!ReferenceEquals(piezometricHeads, value))
                {
                    DataEventPublisher.RemoveListenerForSenders(EventType.ChildObject, this, new[] { piezometricHeads });
                    DataEventPublisher.BeforeChange(this, "PiezometricHeads");
                    piezometricHeads = value;
                    DataEventPublisher.AfterChange(this, "PiezometricHeads");
                    DataEventPublisher.AddListenerForSenders(EventType.ChildObject, this, new[] { piezometricHeads });
                }
            }
        }

        [Browsable(false)]
        public virtual bool Inwards
        {
            get
            {
                return inwards;
            }
            // Writes the field without publishing a change. The value selects whether
            // WaterLevelRiverLow is shown and feeds the low-level and river-level checks.
            set
            {
                inwards = value;
            }
        }

        /// <summary>
        /// Reports whether a property may be edited. Names not listed in the switch are always
        /// enabled.
        /// </summary>
        public virtual bool IsEnabled(string property)
        {
            switch (property)
            {
                case "DrainageConstructionPresent":
                    return dikeSoilScenario != DikeSoilScenario.HomogeneousClay &&
                           dikeSoilScenario != DikeSoilScenario.ClayDikeOnSand;
                case "LeakageLengthInwardsPl3":
                case "LeakageLengthOutwardsPl3":
                    // The Pl3 leakage lengths are disabled only for SandDikeOnSand.
                    return dikeSoilScenario != DikeSoilScenario.SandDikeOnSand;
                case "LeakageLengthOutwardsPl4":
                case "LeakageLengthInwardsPl4":
                case "HeadInPLLine4":
                    // Special checks for Pl4
                    if (dikeSoilScenario == DikeSoilScenario.SandDikeOnSand ||
                        dikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
                    {
                        return false;
                    }
                    // To determine if a phreatic line 4 can be situated at the dike top at polder,
                    // the presence of a between aquifer at that X-location is needed.
                    // The soil profile is only known in the context of a surface line, and the availability
                    // of a surface line itself is wanted as a decision to show or hide the line on the
                    // principle of 'determination by need'.
                    GeometryPoint line4X = Surfaceline != null
                        ? Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder)
                        : null;
                    // The rule is permissive: a missing 2D profile, surface line or
                    // DikeTopAtPolder point leaves Pl4 enabled. Otherwise the 1D cut of
                    // SoilProfile2D at the DikeTopAtPolder X must contain an in-between aquifer
                    // layer. The null test on line4X comes before GetSoilProfile1D, so
                    // short-circuiting keeps the cut from running without a point.
                    return SoilProfile2D == null ||
                           Surfaceline == null ||
                           line4X == null ||
                           SoilProfile2D.GetSoilProfile1D(line4X.X).InBetweenAquiferLayer != null;
                default:
                    return true;
            }
        }

        public virtual bool IsVisible(string property)
        {
            // In FillInWaternetValues mode only WaternetCreationMode is shown. The switch below
            // applies only in the other modes, and unknown names are shown.
            if (WaternetCreationMode == WaternetCreationMode.FillInWaternetValues)
            {
                return property == "WaternetCreationMode";
            }
            switch (property)
            {
                case "WaterLevelRiverLow":
                    // The low river level is shown only when Inwards is false.
                    return !Inwards;

                case "XCoordMiddleDrainageConstruction":
                case "ZCoordMiddleDrainageConstruction":
                    return drainageConstructionPresent;

                case "MinimumLevelPhreaticLineAtDikeTopRiver":
                case "MinimumLevelPhreaticLineAtDikeTopPolder":
                    return plLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017;

                case "PlLineOffsetBelowDikeTopAtRiver":
                    return plLineCreationMethod != PlLineCreationMethod.RingtoetsWti2017;

                case "PlLineOffsetBelowPointBRingtoetsWti2017":
                    return plLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017 && !useDefaultOffsets;

                case "PlLineOffsetBelowDikeTopAtPolder":
                case "PlLineOffsetBelowDikeToeAtPolder":
                case "PlLineOffsetBelowShoulderBaseInside":
                    return plLineCreationMethod != PlLineCreationMethod.RingtoetsWti2017 || !useDefaultOffsets;

                case "HeadInPLLine3":
                case "HeadInPLLine4":
                    return PlLineCreationMethod != PlLineCreationMethod.RingtoetsWti2017;

                default:
                    return true;
            }
        }

        [Validate]
        public ValidationResult[] Validate()
        {
            var results = new List<ValidationResult>();

            if (waternetCreationMode == WaternetCreationMode.CreateWaternet)
            {
                // Without a line of at least two points no other check can run, so this error is
                // returned on its own.
                if (Surfaceline == null || Surfaceline.Geometry.Count < 2)
                {
                    results.Add(BuildErrorValidationResultForThis("SurfaceLineNotPresent"));
                    return results.ToArray();
                }

                if (!Surfaceline.IsDefined(CharacteristicPointType.SurfaceLevelOutside))
                {
                    results.Add(BuildErrorValidationResultForThis("SurfaceLevelOutsideNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.SurfaceLevelInside))
                {
                    results.Add(BuildErrorValidationResultForThis("SurfaceLevelInsideNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.DikeToeAtPolder))
                {
                    results.Add(BuildErrorValidationResultForThis("DikeToeAtPolderNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.DikeToeAtRiver))
                {
                    results.Add(BuildErrorValidationResultForThis("DikeToeAtRiverNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtPolder))
                {
                    results.Add(BuildErrorValidationResultForThis("DikeTopAtPolderNotPresent"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtRiver))
                {
                    results.Add(BuildErrorValidationResultForThis("DikeTopAtRiverNotPresent"));
                }
                // The ditch and shoulder points only produce warnings. Being entries in results,
                // those warnings still stop the run at the count check further down.
                if (!Surfaceline.IsDefined(CharacteristicPointType.DitchDikeSide) ||
                    !Surfaceline.IsDefined(CharacteristicPointType.BottomDitchDikeSide))
                {
                    results.Add(BuildWarningValidationResultForThis("DitchPointsNotComplete"));
                }
                if (!Surfaceline.IsDefined(CharacteristicPointType.ShoulderTopInside) ||
                    !Surfaceline.IsDefined(CharacteristicPointType.ShoulderBaseInside))
                {
                    results.Add(BuildWarningValidationResultForThis("TrafficLoadNotPresent"));
                }
                // A NaN level compares false against any Z, so these height checks add nothing
                // when the level is missing.
                if (Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtPolder) &&
                    WaterLevelPolder > Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).Z)
                {
                    results.Add(BuildErrorValidationResultForThis("WaterLevelPolderGreaterThanDikeTopAtPolder"));
                }
                // The check against SurfaceLevelInside applies only with RingtoetsWti2017, whereas
                // the dike-top checks apply to every method.
                if (Surfaceline.IsDefined(CharacteristicPointType.SurfaceLevelInside) &&
                    WaterLevelPolder > Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.SurfaceLevelInside).Z &&
                    this.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
                {
                    results.Add(BuildErrorValidationResultForThis("WaterLevelPolderGreaterThanSurfaceLevelInside"));
                }
                if (Surfaceline.IsDefined(CharacteristicPointType.DikeTopAtRiver) &&
                    WaterLevelRiver > Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).Z)
                {
                    results.Add(BuildErrorValidationResultForThis("WaterLevelRiverGreaterThanDikeTopAtRiver"));
                }
                if (double.IsNaN(LeakageLengthInwardsPl3) || double.IsNaN(LeakageLengthOutwardsPl3))
                {
                    results.Add(BuildErrorValidationResultForThis("LeakageLengthValuesNotPresent"));
                }
                if (double.IsNaN(HeadInPLLine2Outwards) || double.IsNaN(HeadInPLLine2Inwards))
                {
                    results.Add(BuildErrorValidationResultForThis("HeadPLLine2ValuesNotPresent"));
                }
                if (double.IsNaN(WaterLevelPolder))
                {
                    results.Add(BuildErrorValidationResultForThis("WaterLevelPolderNotPresent"));
                }
                // A low river level is required only for outward analyses that use a method other
                // than RingtoetsWti2017.
                if (!Inwards && plLineCreationMethod != PlLineCreationMethod.RingtoetsWti2017 &&
                    double.IsNaN(WaterLevelRiverLow))
                {
                    results.Add(BuildErrorValidationResultForThis("WaterLevelRiverLowNotPresent"));
                }

                if (PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
                {
                    if (double.IsNaN(minimumLevelPhreaticLineAtDikeTopPolder) || double.IsNaN(minimumLevelPhreaticLineAtDikeTopRiver))
                    {
                        results.Add(BuildErrorValidationResultForThis("MinimumLevelsPhreaticLineNotPresent"));
                    }
                }

                // Additional checks
                if (results.Count > 0)
                {
                    return results.ToArray();
                }

                // The surface height at the drainage X is taken before it is known whether
                // drainage is validated. It is compared with the drainage Z only when
                // validateDrainageConstruction holds.
                double z2DrainageConstruction = Surfaceline.Geometry.GetZAtX(XCoordMiddleDrainageConstruction);
                double dikeToeAtPolderX = Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X;
                double dikeTopAtPolderX = Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).X;

                // Drainage is checked only for RingtoetsWti2017 with a sand dike, on clay or on
                // sand, and with drainage marked present.
                bool validateDrainageConstruction =
                    PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017 &&
                    (DikeSoilScenario == DikeSoilScenario.SandDikeOnClay ||
                     DikeSoilScenario == DikeSoilScenario.SandDikeOnSand) &&
                    DrainageConstructionPresent;

                if (validateDrainageConstruction)
                {
                    if (double.IsNaN(XCoordMiddleDrainageConstruction) ||
                    double.IsNaN(ZCoordMiddleDrainageConstruction))
                    {
                        results.Add(BuildErrorValidationResultForThis("CoordinatesDrainageConstructionNotPresent"));
                    }
                }

                if (validateDrainageConstruction)
                {
                    // Requires DikeTopAtPolder X ≤ drainage X ≤ DikeToeAtPolder X. For example, a
                    // top at 10 and a toe at 25 accept 18 but reject 30. A NaN X compares false on
                    // both sides, so only the preceding check reports it.
                    if (XCoordMiddleDrainageConstruction > dikeToeAtPolderX ||
                        XCoordMiddleDrainageConstruction < dikeTopAtPolderX)
                    {
                        results.Add(BuildErrorValidationResultForThis("DrainageConstructionMustBeSituatedBetweenDikeTopAndDikeToe"));
                    }
                }

                if (validateDrainageConstruction && ZCoordMiddleDrainageConstruction > z2DrainageConstruction)
                {
                    results.Add(BuildErrorValidationResultForThis("DrainageConstructionOutsideTheDike"));
                }
                if (validateDrainageConstruction && ZCoordMiddleDrainageConstruction < WaterLevelPolder)
                {
                    results.Add(BuildErrorValidationResultForThis("DrainageConstructionBelowWaterLevelPolder"));
                }
                // Compares the raw fields. If either level is NaN the comparison is false and no
                // error is added.
                if (waterLevelRiverAverage > waterLevelRiver)
                {
                    results.Add(BuildErrorValidationResultForThis("AverageHighWaterLevelMoreThanWaterLevelRiver"));
                }

                // The first and last points with a numeric X give the width of the line. First and
                // Last throw InvalidOperationException when no point has a numeric X.
                double xMin = Surfaceline.Geometry.Points.First(p => !double.IsNaN(p.X)).X;
                double xMax = Surfaceline.Geometry.Points.Last(p => !double.IsNaN(p.X)).X;
                // Divides the width by the head difference, giving the horizontal run per metre of
                // head. Width 50 with heads 2.0 and 1.0 gives 50, which is below 100 and is
                // reported as too steep. Heads 1.5 and 1.0 give exactly 100 and pass. Equal heads
                // give infinity or NaN, and neither is below 100.
                double slopeOfHead2 = Math.Abs((xMin - xMax) / (HeadInPLLine2Inwards - HeadInPLLine2Outwards));
                if (slopeOfHead2 < 100) // Represents a slope of 1 on 100.
                {
                    results.Add(BuildErrorValidationResultForThis("SlopeOfHead2TooSteep"));
                }

                // The aquifer checks run only when a 2D profile is present.
                if (SoilProfile2D != null)
                {
                    results.AddRange(ValidateAquifers());
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Reads SoilProfile2D without a null test, so callers such as Validate must check it
        /// first. In the two clay scenarios it also reads Surfaceline.
        /// </summary>
        public ValidationResult[] ValidateAquifers()
        {
            var results = new List<ValidationResult>();
            bool aquiferPresent = false;
            // Every aquifer surface must span the full profile width. A surface that does not
            // reach both edges is reported with that layer as the source.
            foreach (var soilLayer in SoilProfile2D.Surfaces)
            {
                if (soilLayer.IsAquifer)
                {
                    aquiferPresent = true;
                    var aquiferLayerMinX = soilLayer.GeometrySurface.OuterLoop.GetMinX();
                    var aquiferLayerMaxX = soilLayer.GeometrySurface.OuterLoop.GetMaxX();

                    // Each edge gets a 1e-4 tolerance. With Left 0 and Right 100, an aquifer from
                    // 0.00005 to 99.99995 counts as complete, while one ending at 99.9 does not.
                    var completeAquiferInSoilProfile2D = aquiferLayerMinX <= SoilProfile2D.Geometry.Left + 1e-4
                                                         && aquiferLayerMaxX >= SoilProfile2D.Geometry.Right - 1e-4;
                    if (!completeAquiferInSoilProfile2D)
                    {
                        results.Add(new ValidationResult(ValidationResultType.Error, LocalizationManager.GetTranslatedText(typeof(Location), "NoAquiferCompleteWidth"), soilLayer));
                    }
                }
            }

            // A single error is raised for the whole profile when no surface is an aquifer.
            if (aquiferPresent == false)
            {
                results.Add(new ValidationResult(ValidationResultType.Error, LocalizationManager.GetTranslatedText(typeof(Location), "NoAquifer"), SoilProfile2D));
            }

            if (dikeSoilScenario == DikeSoilScenario.HomogeneousClay)
            {
                // For a homogeneous clay dike the vertical is taken 1e-3 beyond the
                // DikeToeAtPolder X, or at the surface line's largest X when that point is
                // missing.
                var dikeToeAtPolderX = Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder) != null
                    ? Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).X + 1E-3
                    : Surfaceline.Geometry.GetMaxX();
                var underDike = SoilProfile2D.GetSoilProfile1D(dikeToeAtPolderX);
                // Sorts the cut's layer list in place, then tests its first element. An aquifer
                // there is reported against the 2D profile.
                underDike.Layers.Sort();
                if (underDike.Layers[0].IsAquifer)
                {
                    results.Add(new ValidationResult(ValidationResultType.Error,
                        LocalizationManager.GetTranslatedText(typeof(Location), "FirstLayerBelowDikeIsAquifer"),
                        SoilProfile2D));
                }
            }

            if (dikeSoilScenario == DikeSoilScenario.ClayDikeOnSand)
            {
                // For a clay dike on sand the vertical is taken at the DikeTopAtPolder X with no
                // offset, falling back to the largest X. An aquifer as the first layer after
                // sorting is reported as DikeIsAquifer.
                var dikeTopAtPolderX = Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder) != null
                    ? Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).X
                    : Surfaceline.Geometry.GetMaxX();
                var underDike = SoilProfile2D.GetSoilProfile1D(dikeTopAtPolderX);
                underDike.Layers.Sort();
                if (underDike.Layers[0].IsAquifer)
                {
                    results.Add(new ValidationResult(ValidationResultType.Error,
                        LocalizationManager.GetTranslatedText(typeof(Location), "DikeIsAquifer"),
                        SoilProfile2D));
                }
            }

            return results.ToArray();
        }

        /// <summary>
        /// Kept apart from Validate. It reports a missing river level only in CreateWaternet mode
        /// and only for inward analyses or RingtoetsWti2017, so an outward analysis with another
        /// method may leave the level NaN.
        /// </summary>
        [Validate]
        public ValidationResult[] ValidateWaterLevelRiver()
        {
            var results = new List<ValidationResult>();

            if (Inwards || plLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017)
            {
                if (double.IsNaN(WaterLevelRiver) && waternetCreationMode == WaternetCreationMode.CreateWaternet)
                {
                    results.Add(BuildErrorValidationResultForThis("WaterLevelRiverNotPresent"));
                }
            }

            return results.ToArray();
        }
        
        /// <summary>
        /// Besides validating, this method reassigns SoilProfile1D. With a 2D profile and a
        /// DikeToeAtRiver point, the property becomes the 2D cut at that X; otherwise the current
        /// value is assigned back. No result is given when no 1D profile or no bottom aquifer is
        /// known.
        /// </summary>
        [Validate]
        public ValidationResult[] ValidateSoilProfile()
        {
            var results = new List<ValidationResult>();

            if (waternetCreationMode == WaternetCreationMode.CreateWaternet && Surfaceline != null)
            {
                if (SoilProfile2D != null && Surfaceline.IsDefined(CharacteristicPointType.DikeToeAtRiver))
                {
                    var dikeToeAtRiverX = Surfaceline.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver).X;
                    SoilProfile1D = SoilProfile2D.GetSoilProfile1D(dikeToeAtRiverX);
                }
                else
                {
                    SoilProfile1D = SoilProfile1D;
                }

                // If the Soil Profile 1D is not available, abort operation
                if (SoilProfile1D == null)
                {
                    return results.ToArray();
                }

                // Check on the presence of more than one in-between aquifer
                var bottomAquiferLayer = SoilProfile1D.BottomAquiferLayer;
                if (bottomAquiferLayer == null)
                {
                    return results.ToArray();
                }

                // Orders layers by ascending TopLevel. Each aquifer whose predecessor in that
                // order is not an aquifer, and whose top lies above the bottom aquifer's top,
                // starts a separate group; adjacent aquifers count once. Tops of -20 (bottom
                // aquifer), -15 clay, -10 aquifer, -5 clay and -2 aquifer give two groups, which
                // is an error.
                var aquifers = SoilProfile1D.Layers.OrderBy(l => l.TopLevel).ToList();
                int numberOfAquifersBelowBottomAquifer = 0;
                for (int i = 1; i < aquifers.Count; i++)
                {
                    if (aquifers[i].TopLevel > bottomAquiferLayer.TopLevel && aquifers[i].IsAquifer && aquifers[i - 1].IsAquifer == false && aquifers[i].IsAquifer)
                    {
                        numberOfAquifersBelowBottomAquifer++;
                    }
                }

                if (numberOfAquifersBelowBottomAquifer > 1)
                {
                    results.Add(BuildErrorValidationResultForThis("MoreThanOneInBetweenAquiferPresent"));
                }
            }

            return results.ToArray();
        }

        /// <summary>
        /// Both builders translate a message key through LocalizationManager for the Location type
        /// and attach this instance as the source. ValidateAquifers builds its results directly so
        /// it can attach a layer or the profile instead.
        /// </summary>
        private ValidationResult BuildWarningValidationResultForThis(string message)
        {
            var translatedMessage = LocalizationManager.GetTranslatedText(typeof(Location), message);
            return new ValidationResult(ValidationResultType.Warning, translatedMessage, this);
        }

        private ValidationResult BuildErrorValidationResultForThis(string message)
        {
            var translatedMessage = LocalizationManager.GetTranslatedText(typeof(Location), message);
            return new ValidationResult(ValidationResultType.Error, translatedMessage, this);
        }

        /// <summary>
        /// Undoes both constructor registrations for the current piezometricHeads. Without this
        /// call, the OnAfterChange subscription keeps referring to this instance.
        /// </summary>
        public void Dispose()
        {
            DataEventPublisher.RemoveListenerForSenders(EventType.ChildObject, this, new[] { piezometricHeads });
            DataEventPublisher.OnAfterChange -= DataEventPublisher_OnAfterChange;
        }

        private void DataEventPublisher_OnAfterChange(object sender, Standard.EventPublisher.PublishEventArgs e)
        {
            // Compares by reference with the current field, so after PiezometricHeads is replaced
            // only the new object's changes are forwarded. The forwarded AfterChange names this
            // Location as the sender and gives no property name.
            if (sender == piezometricHeads)
            {
                DataEventPublisher.AfterChange(this);
            }
        }

        /// <summary>
        /// Offers CreatePhreaticAndHeadLinesOnly only with RingtoetsWti2017, consistent with the
        /// PlLineCreationMethod setter. Every other property gets null.
        /// </summary>
        public ICollection GetDomain(string property)
        {
            switch (property)
            {
                case "WaternetCreationMode":
                    return this.PlLineCreationMethod == PlLineCreationMethod.RingtoetsWti2017
                               ? new[]
                                     {
                                         WaternetCreationMode.CreateWaternet,
                                         WaternetCreationMode.CreatePhreaticAndHeadLinesOnly,
                                         WaternetCreationMode.FillInWaternetValues
                                     }
                               : new[]
                                     {
                                         WaternetCreationMode.CreateWaternet,
                                         WaternetCreationMode.FillInWaternetValues
                                     };
            }

            return null;
        }
    }
}
