/*
 * Holds the calculation input for one dike location: its geographic location, surface lines, soil
 * profiles and assessment scenarios. One surface line point string is shared by the schematized
 * surface line and both soil surface profiles, and every setter that replaces one of them relinks
 * the others to it. Choosing a stochastic soil profile sets either the 1D or the 2D profile, and
 * each profile setter rebuilds its soil surface profile and disposes the old one. Scenarios are
 * created lazily on first read. Changing the current scenario unapplies the old one before
 * applying the new one. Changes are reported through DataEventPublisher before and after each
 * change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quarovan.Geographic;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.GeotechnicalGeometry;
using Quarovan.Geotechnics.Mechanisms;
using Quarovan.DeltaModel;
using Quarovan.Probabilistic;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Reflection;
using Quarovan.Standard.Units;
using Quarovan.Standard.Validation;

namespace Quarovan.AssessmentMechanism
{
    /// <summary>
    /// Stores all information of a dike location that is used as calculation input.
    /// </summary>
    public class DikeLocationInfo : IName, IHasGeographic, IHasSurfaceLine, IHasSchematizedSurfaceLine,
                                    IComparable<DikeLocationInfo>, IComparable, IVisibleEnabled, IDomain, IDisposable
    {
        private readonly List<DikeLocationInfo> locations = new List<DikeLocationInfo>();
        /// <summary>
        /// Starts empty and is filled by InitializeScenarios the first time Scenarios or
        /// CurrentScenario is read while event publishing is active.
        /// </summary>
        protected readonly List<AssessmentScenario> scenarios = new List<AssessmentScenario>();

        private AssessmentScenario currentScenario;
        private StochasticSoilProfile currentStochasticSoilProfile;
        protected Soil defaultDikeEmbankmentMaterial;
        private double allowedFailureProbability = double.NaN;
        /// <summary>
        /// This object owns the dike location: it is disposed by Dispose, and also when the
        /// DikeLocation setter replaces it with a different instance.
        /// </summary>
        private DikeLocation dikeLocation = new DikeLocation();
        private SoilProfile1D soilProfile;
        private SoilProfile2D soilProfile2D;
        protected SoilSurfaceProfile soilSurfaceProfile;
        protected SoilSurfaceProfile2D soilSurfaceProfile2D;
        /// <summary>
        /// Created with CharacteristicPoints.GeometryMustContainPoint set to false; the constructor
        /// points its Geometry at surfaceLine.
        /// </summary>
        private SurfaceLine2 schematizedSurfaceLine = new SurfaceLine2
        {
            CharacteristicPoints =
            {
                GeometryMustContainPoint = false
            }
        };

        private LocalizedGeometryPointString surfaceLine = new LocalizedGeometryPointString();
        private StochasticSoilModel stochasticSoilModel;

        public DikeLocationInfo()
        {
            // Links the schematized surface line to the same point string instance, so edits to
            // the points of surfaceLine are seen through both.
            schematizedSurfaceLine.Geometry = surfaceLine;
            // Going through the setter rather than the field builds a SoilSurfaceProfile from this
            // empty profile and the surface line, so one exists from construction on.
            SoilProfile = new SoilProfile1D();

            // Subscribes the wave-height reset handler; Dispose removes it again, and until then
            // every published change reaches this instance.
            DataEventPublisher.OnAfterChange += DataEventPublisher_OnAfterChange;
        }

        #region Properties

        [Browsable(false)]
        [Validate]
        public virtual DikeLocation DikeLocation
        {
            get
            {
                return dikeLocation;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "DikeLocation");
                // The old location is disposed only when a different instance is assigned, so
                // UpdateDikeSection can reassign the current section safely.
                if (dikeLocation != null && !ReferenceEquals(dikeLocation, value))
                {
                    dikeLocation.Dispose();
                }
                dikeLocation = value;
                DataEventPublisher.AfterChange(this, "DikeLocation");
            }
        }

        [Minimum(0.0, true, 1e-6)]
        [Unit(Standard.Units.UnitType.m)]
        [Format("F1")]
        [PropertyOrder(2, 8)]        
        public virtual double OffsetEndPoint
        {
            get
            {
                // Only a DikeSection has begin and end points; any other location reports 0 here,
                // and the setter ignores assigned values.
                var dikeSection = DikeLocation as DikeSection;
                return (dikeSection != null) ? dikeSection.EndPoint.Offset : 0;
            }
            set
            {
                var dikeSection = DikeLocation as DikeSection;
                if (dikeSection != null)
                {
                    DataEventPublisher.BeforeChange(this, "OffsetEndPoint");
                    dikeSection.OffsetEndPoint = value;
                    // The offset is stored on the section first, then the end point's coordinate
                    // is moved to that offset along the dike line.
                    UpdateDikeSection(dikeSection, value, false);  
                    DataEventPublisher.AfterChange(this, "OffsetEndPoint");
                }
            }
        }

        [Unit(Standard.Units.UnitType.m)]
        [PropertyOrder(1, 7)]
        [Format("F1")]
        [Minimum(0.0, true, 1e-6)]
        public virtual double OffsetBeginPoint
        {
            get
            {
                var dikeSection = DikeLocation as DikeSection;
                return (dikeSection != null) ? dikeSection.BeginPoint.Offset : 0;
            }
            set
            {
                var dikeSection = DikeLocation as DikeSection;
                if (dikeSection != null)
                {
                    DataEventPublisher.BeforeChange(this, "OffsetBeginPoint");
                    dikeSection.OffsetBeginPoint = value;
                    UpdateDikeSection(dikeSection, value, true);  
                    DataEventPublisher.AfterChange(this, "OffsetBeginPoint");
                }
            }
        }

        [Unit(Standard.Units.UnitType.m)]
        [PropertyOrder(2, 9)]
        [Label("Length")]
        [Description("Length of the dike section")]
        [Format("F1")]
        public double Length
        {
            get
            {
                // Example: a begin offset of 100 m and an end offset of 350 m give 250 m; a
                // location that is not a DikeSection gives 0 - 0 = 0.
                return OffsetEndPoint - OffsetBeginPoint;
            }
        }

        public List<DikeLocationInfo> Locations
        {
            get
            {
                return locations;
            }
        }

        /// <summary>
        /// Gets or sets the soilprofile.
        /// </summary>
        [Mechanism(Mechanism.PipingSurfaceErosion, Mechanism.Piping, Mechanism.MacrostabilityInwards)]
        [XmlIgnore]
        [PropertyOrder(2, 2)]
        [Validate]
        public virtual SoilProfile1D SoilProfile
        {
            get
            {
                return soilProfile;
            }
            set
            {
                // Assigning the instance already held returns early, so no events fire and the
                // existing SoilSurfaceProfile is kept instead of being rebuilt.
                if (soilProfile == value)
                {
                    return;
                }
                DataEventPublisher.BeforeChange<DikeLocationInfo>(this, dli => dli.SoilProfile);
                soilProfile = value;
                // A new SoilSurfaceProfile joins the shared surface line, this profile and the
                // current embankment material; the SoilSurfaceProfile setter disposes the previous
                // one, and a null profile leaves none.
                SoilSurfaceProfile = (soilProfile != null) ? new SoilSurfaceProfile
                {
                    SurfaceLine = surfaceLine,
                    SoilProfile = soilProfile,
                    DikeEmbankmentMaterial = DefaultDikeEmbankmentMaterial
                }
                                       : null;
                DataEventPublisher.AfterChange(this, a => a.SoilProfile);
            }
        }

        [PropertyOrder(2, 3)]
        [Validate]
        [Mechanism(Mechanism.MacrostabilityInwards)]
        [XmlIgnore]
        public virtual SoilProfile2D SoilProfile2D
        {
            get
            {
                return soilProfile2D;
            }
            set
            {
                if (soilProfile2D == value)
                {
                    return;
                }
                DataEventPublisher.BeforeChange(this, "SoilProfile2D");
                soilProfile2D = value;
                // Same rebuild as in SoilProfile, for the 2D profile; the SoilSurfaceProfile2D
                // setter disposes the replaced one.
                SoilSurfaceProfile2D = (soilProfile2D != null) ? new SoilSurfaceProfile2D
                {
                    SurfaceLine = surfaceLine,
                    SoilProfile2D = soilProfile2D,
                    DikeEmbankmentMaterial = DefaultDikeEmbankmentMaterial
                }
                                           : null;
                DataEventPublisher.AfterChange(this, "SoilProfile2D");
            }
        }

        [Mechanism(Mechanism.PipingSurfaceErosion, Mechanism.Piping, Mechanism.MacrostabilityInwards)]
        public virtual StochasticSoilModel StochasticSoilModel
        {
            get
            {
                return stochasticSoilModel;
            }
            set
            {
                DataEventPublisherHelper.SetAndNotify(this, out stochasticSoilModel,
                    value, (sel => sel.StochasticSoilModel));
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public StochasticSoilProfile CurrentStochasticSoilProfile
        {
            get
            {
                return currentStochasticSoilProfile;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, dli => dli.CurrentStochasticSoilProfile);
                currentStochasticSoilProfile = value;
                // After this chain at most one of SoilProfile and SoilProfile2D is set; a profile
                // of any other type leaves both as they were.
                if (currentStochasticSoilProfile == null || currentStochasticSoilProfile.Profile == null)
                {
                    SoilProfile2D = null;
                    SoilProfile = null;
                }
                else if (currentStochasticSoilProfile.Profile is SoilProfile2D)
                {
                    SoilProfile2D = (SoilProfile2D) currentStochasticSoilProfile.Profile;
                    SoilProfile = null;
                }
                else if (currentStochasticSoilProfile.Profile is SoilProfile1D)
                {
                    SoilProfile = (SoilProfile1D) currentStochasticSoilProfile.Profile;
                    SoilProfile2D = null;
                }
                DataEventPublisher.AfterChange(this, dli => dli.CurrentStochasticSoilProfile);
            }
        }

        /// <summary>
        /// Gets the current scenario.
        /// </summary>
        [XmlOmit(Target.CommonComputation)]
        [Mechanism(Mechanism.PipingSurfaceErosion, Mechanism.Piping, Mechanism.MacrostabilityInwards)]
        public virtual AssessmentScenario CurrentScenario
        {
            get
            {
                // On the first read with no scenarios the default one is created, and
                // InitializeScenarios also sets currentScenario; while event publishing is stopped
                // this can return null.
                if (currentScenario == null &&
                    !DataEventPublisher.IsDataEventPublishStopped &&
                    scenarios.Count == 0)
                {
                    InitializeScenarios();
                }
                return currentScenario;
            }
            set
            {
                if (currentScenario != value)
                {
                    try
                    {
                        // BeginDelay is paired with EndDelay in the finally block, so an exception
                        // from Synchronize, Unapply or Apply does not leave the delay open.
                        Delayed.BeginDelay();
                        DataEventPublisher.BeforeChange(this, dli => dli.CurrentScenario);
                        if (currentScenario != null)
                        {
                            currentScenario.Synchronize();

                            // When switching to another scenario, the outgoing Unapply publishes
                            // no events and only the state after the new Apply is reported; when
                            // clearing to null, the Unapply events are published.
                            if (value == null)
                            {
                                currentScenario.Unapply();
                            }
                            else
                            {
                                DataEventPublisher.InvokeWithoutPublishingEvents(() => currentScenario.Unapply());
                            }
                        }
                        currentScenario = value;
                        if (currentScenario != null)
                        {
                            currentScenario.Apply();
                        }
                        DataEventPublisher.AfterChange(this, dli => dli.CurrentScenario);
                    }
                    finally
                    {
                        Delayed.EndDelay();
                    }
                }
            }
        }

        [Browsable(false)]
        public virtual SoilSurfaceProfile2D SoilSurfaceProfile2D
        {
            get
            {
                return soilSurfaceProfile2D;
            }
            protected set
            {
                DataEventPublisher.BeforeChange(this, dli => dli.SoilSurfaceProfile2D);
                // The replaced profile is disposed here, so callers must not keep using the old
                // instance after assigning a new one.
                if (soilSurfaceProfile2D != null)
                {
                    soilSurfaceProfile2D.Dispose();
                }
                soilSurfaceProfile2D = value;
                DataEventPublisher.AfterChange(this, dli => dli.SoilSurfaceProfile2D);
            }
        }

        [Browsable(false)]
        public virtual SoilSurfaceProfile SoilSurfaceProfile
        {
            get
            {
                return soilSurfaceProfile;
            }
            protected set
            {
                DataEventPublisher.BeforeChange(this, dli => dli.SoilSurfaceProfile);
                if (soilSurfaceProfile != null)
                {
                    soilSurfaceProfile.Dispose();
                }
                soilSurfaceProfile = value;
                DataEventPublisher.AfterChange(this, dli => dli.SoilSurfaceProfile);
            }
        }

        [Browsable(false)]
        public virtual Soil DefaultDikeEmbankmentMaterial
        {
            get
            {
                return defaultDikeEmbankmentMaterial;
            }
            set
            {
                DataEventPublisherHelper.SetAndNotify(this, out defaultDikeEmbankmentMaterial, value,
                    x => x.DefaultDikeEmbankmentMaterial);
                // Existing surface profiles receive the new material directly; profiles built
                // later pick it up in the SoilProfile and SoilProfile2D setters.
                if (SoilSurfaceProfile != null)
                {
                    SoilSurfaceProfile.DikeEmbankmentMaterial = value;
                }
                if (SoilSurfaceProfile2D != null)
                {
                    SoilSurfaceProfile2D.DikeEmbankmentMaterial = value;
                }
            }
        }

        [Mechanism(Mechanism.PipingSurfaceErosion, Mechanism.Piping, Mechanism.MacrostabilityInwards)]
        public virtual IList<AssessmentScenario> Scenarios
        {
            get
            {
                // Same lazy creation as in CurrentScenario; the live list is returned, so adding
                // to it changes this location's scenarios.
                if (scenarios.Count == 0 && !DataEventPublisher.IsDataEventPublishStopped)
                {
                    InitializeScenarios();
                }
                return scenarios;
            }
        }

        [ReadOnly(true)]
        [Format("F2")]
        [Unit(Standard.Units.UnitType.Probability)]
        [PropertyOrder(1, 1)]
        public double AllowedFailureProbability
        {
            get
            {
                return allowedFailureProbability;
            }
            set
            {
                // NaN never equals itself, so while the field is NaN (its starting value) every
                // assignment, NaN included, goes through SetAndNotify.
                if (value != allowedFailureProbability)
                {
                    DataEventPublisherHelper.SetAndNotify(this, out allowedFailureProbability, value,
                        dli => dli.AllowedFailureProbability);
                }
            }
        }

        /// <summary>
        /// Gets the geographic representation of the dike location.
        /// </summary>
        [Browsable(false)]
        public IGeographic Geographic
        {
            get
            {
                return DikeLocation;
            }
        }


        [Validate]
        [PropertyOrder(2, 1)]
        [Label("Surface line")]
        [Description("Surface line")]
        [Browsable(false)]
        public virtual SurfaceLine2 SchematizedSurfaceLine
        {
            get
            {
                return schematizedSurfaceLine;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SchematizedSurfaceLine");
                // The outgoing line is disposed, and the incoming one is pointed at the shared
                // surfaceLine, replacing whatever geometry it carried.
                if (schematizedSurfaceLine != null)
                {
                    schematizedSurfaceLine.Dispose();
                }
                schematizedSurfaceLine = value;
                if (schematizedSurfaceLine != null)
                {
                    schematizedSurfaceLine.Geometry = surfaceLine;
                }
                DataEventPublisher.AfterChange(this, "SchematizedSurfaceLine");
            }
        }

        public virtual LocalizedGeometryPointString SurfaceLine
        {
            get
            {
                return surfaceLine;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "SurfaceLine");
                // Relinks the schematized line and both soil surface profiles to the new point
                // string, so all of them keep sharing one geometry.
                surfaceLine = value;
                schematizedSurfaceLine.Geometry = surfaceLine;
                if (soilSurfaceProfile != null)
                {
                    soilSurfaceProfile.SurfaceLine = surfaceLine;
                }
                if (soilSurfaceProfile2D != null)
                {
                    soilSurfaceProfile2D.SurfaceLine = surfaceLine;
                }
                DataEventPublisher.AfterChange(this, "SurfaceLine");
            }
        }

        #endregion

        [Label("Name")]
        [PropertyOrder(0, 1)]
        [XmlIgnore]
        public virtual string Name
        {
            get
            {
                // There is no local copy: the name is read from and written to DikeLocation, and
                // XmlIgnore keeps it out of this object's serialized form.
                return DikeLocation.Name;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "Name");
                DikeLocation.Name = value;
                DataEventPublisher.AfterChange(this, "Name");
            }
        }

        public virtual void InitializeForCalculation()
        {
        }

        public virtual void FinalizeFromCalculation()
        {
        }

        /// <summary>
        /// Update the offset to coordinate(x,y) of the dikesection. The location of beginpoint and endpoint  
        /// </summary>
        /// <param name="dikeSection">The dikeSection to update the start or endpoint</param>
        /// <param name="offset">New value for offsetEndPoint or offsetBeginPoint</param>
        /// <param name="beginP">True if offset for the new value is that of the beginpoint else endpoint </param>
        public void UpdateDikeSection(DikeSection dikeSection, double offset, bool beginP)
        {
            // Both branches set a coordinate, since beginP picks exactly one end. Reassigning the
            // same section at the end keeps it alive; only a different location is disposed.
            var section = dikeSection;
            if (beginP)
            {
                // Finds the coordinate at this offset along the section's DikeLine and moves the
                // begin point there; the point is cast to GeographicPoint so its coordinate can be
                // set.
                var coord = GeographicHelper.Instance.FindGeographicPointByOffsetOnLine(offset, section.DikeLine);
                ((GeographicPoint) section.BeginPoint).SetCoordinate(coord.X, coord.Y);
                DataEventPublisher.AfterChange(this);
            }
            if (!beginP)
            {
                var coord = GeographicHelper.Instance.FindGeographicPointByOffsetOnLine(offset, section.DikeLine);
                ((GeographicPoint) section.EndPoint).SetCoordinate(coord.X, coord.Y);
                DataEventPublisher.AfterChange(this);
            }
            DikeLocation = section;
        }

        public virtual List<Stochast> GetStochasts()
        {
            // Returns a new empty list on each call.
            return new List<Stochast>();
        }

        public virtual void InitializeScenarios()
        {
            // Resets to a single scenario with probability 1.0 and makes it current; the
            // CurrentScenario setter still unapplies the previous current scenario, though it is
            // no longer in the list.
            scenarios.Clear();
            scenarios.Add(new AssessmentScenario { Probability = 1.0 });
            CurrentScenario = scenarios[0];
        }

        [Label("Revert")]
        public virtual void RevertSurfaceLine()
        {
            // FullDeepClone copies from the dike location's schematized surface line onto this
            // location's one for the mechanisms in MechanismSupport.Mechanisms; the scenarios are
            // then reset to the single default.
            DikeLocation.SchematizedSurfaceLine.FullDeepClone(SchematizedSurfaceLine,
                MechanismSupport.Mechanisms);
            InitializeScenarios();
            // When this location uses its own point string rather than the dike location's, that
            // string is replaced by the reverted line's geometry through the setter, which also
            // relinks the surface profiles.
            if (!ReferenceEquals(SurfaceLine, DikeLocation.SurfaceLine))
            {
                SurfaceLine = SchematizedSurfaceLine.Geometry;
                DataEventPublisher.DataListModified(SurfaceLine.Points);
            }
            // Listeners get list-modified notifications for the characteristic points, geometry
            // points and scenarios, then an AfterChange named Revert on the dike location.
            DataEventPublisher.DataListModified(SchematizedSurfaceLine.CharacteristicPoints);
            DataEventPublisher.DataListModified(SchematizedSurfaceLine.Geometry.Points);
            DataEventPublisher.DataListModified(Scenarios);
            DataEventPublisher.AfterChange(DikeLocation, "Revert");
        }

        public virtual string GetName(string property)
        {
            return null;
        }

        public virtual GeometryPointString GetRelevantSurfacePoints()
        {
            return SurfaceLine;
        }

        public override string ToString()
        {
            // Uses the dike location's text when one is set; otherwise the default type name.
            if (Geographic != null)
            {
                return Geographic.ToString();
            }
            return base.ToString();
        }

        public virtual void Dispose()
        {
            // The handler added in the constructor is removed first, then every object this
            // instance owns is disposed, including the dike location.
            DataEventPublisher.OnAfterChange -= DataEventPublisher_OnAfterChange;

            if (soilSurfaceProfile != null)
            {
                soilSurfaceProfile.Dispose();
            }
            if (soilSurfaceProfile2D != null)
            {
                soilSurfaceProfile2D.Dispose();
            }
            if (schematizedSurfaceLine != null)
            {
                schematizedSurfaceLine.Dispose();
            }
            if (dikeLocation != null)
            {
                dikeLocation.Dispose();
            }
        }

        public virtual ICollection GetDomain(string property)
        {
            // Only CurrentScenario has a domain: its choices are a snapshot array of Scenarios, a
            // read that may create the default scenario; other properties return null.
            if (property == StaticReflection.GetMemberName(this, dli => dli.CurrentScenario))
            {
                return Scenarios.ToArray();
            }
            return null;
        }

        private void DataEventPublisher_OnAfterChange(object sender, PublishEventArgs e)
        {
            // A change to a wind boundary of either hydraulic boundary of this location resets the
            // first wave's height to NaN; nothing happens when the wave zone has no waves.
            var windBoundary = sender as WindHydraulicBoundary;
            if (windBoundary != null && DikeLocation.WaveZone.Waves.Count > 0)
            {
                if (DikeLocation.HydraulicBoundary1 != null &&
                    DikeLocation.HydraulicBoundary1.WindHydraulicBoundaries.Contains(windBoundary))
                {
                    DikeLocation.WaveZone.Waves[0].Height = Double.NaN;
                    // The early return skips the second check when the first hydraulic boundary
                    // already matched.
                    return;
                }

                if (DikeLocation.HydraulicBoundary2 != null &&
                    DikeLocation.HydraulicBoundary2.WindHydraulicBoundaries.Contains(windBoundary))
                {
                    DikeLocation.WaveZone.Waves[0].Height = Double.NaN;
                }
            }
        }

        #region IVisibleEnabled Members

        public virtual bool IsEnabled(string property)
        {
            return true;
        }

        public virtual bool IsVisible(string property)
        {
            // Mechanism visibility decides first; CurrentScenario is then shown only with at least
            // two scenarios, so the single default scenario is never offered as a choice.
            bool isvisible = MechanismSupport.IsMechanismVisible(typeof(DikeLocationInfo), property);

            if (isvisible)
            {
                if (property == StaticReflection.GetMemberName(this, dli => dli.CurrentScenario))
                {
                    isvisible = Scenarios.Count >= 2;
                }
            }
            return isvisible;
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj is DikeLocationInfo)
            {
                return CompareTo((DikeLocationInfo) obj);
            }
            // Any other object, null included, makes this instance compare as greater.
            return 1;
        }

        #endregion

        #region IComparable<DikeLocationInfo> Members

        public int CompareTo(DikeLocationInfo other)
        {
            // Ordered by begin offset: offsets 100 and 350 give -1 for the first against the
            // second; a location that is not a section has offset 0 and sorts together with
            // sections that start at 0.
            return OffsetBeginPoint.CompareTo(other.OffsetBeginPoint);
        }

        #endregion
    }
}
