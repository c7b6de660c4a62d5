/*
 * Wraps a StabilityModel as the application's project, and most input and output properties read
 * through to it: soil model, geometry from the soil profile, geotechnics data and sliding results.
 * The constructor subscribes to the static DataEventPublisher.OnAfterChange. From then on, a
 * change to any property marked Impact.Computation, on any object, clears SlidingData and so
 * resets Result, except during undo or redo. Dispose removes that subscription and disposes the
 * model. Setting Stability, calling SetStabilityModel or constructing a project points the global
 * Soil.SoilPropertyManager at that project's model. Calculation results come back as XML through
 * ProcessResults, and Clone copies the project through an XML round trip.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.Standard;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.IO.Xml;
using Quarovan.Standard.Logging;
using Quarovan.Standard.Project;
using Quarovan.Standard.Reflection;
using Quarovan.Standard.Units;
using Quarovan.Standard.Validation;
using Quarovan.WTIStability;
using System;

namespace Quarovan.MStab
{
    public class MStabProject : Project, ICloneable<MStabProject>, IDisposable
    {
        /// <summary>
        /// Error log of the project; MStabApplication adds a message here when opening a file
        /// fails.
        /// </summary>
        private readonly List<LogMessage> messages = new List<LogMessage>();
        private string originalStiFileName;
        /// <summary>
        /// Starts at Unknown and is set back to Unknown whenever the sliding data is cleared.
        /// </summary>
        private CalculationResult result = CalculationResult.Unknown;
        private StabilityModel stabilityModel;

        public bool IsApplicationCreated;
        /// <summary>
        /// Must be set before GeometryPicture is read; otherwise that getter throws.
        /// </summary>
        public Func<Image> GetGeometryImage;

        public MStabProject()
        {
            originalStiFileName = string.Empty;
            // Goes through the Stability setter, so creating any MStabProject repoints
            // Soil.SoilPropertyManager at its fresh model.
            this.Stability = new StabilityModel();
            // Removed again in Dispose; until then this project reacts to changes published by
            // every object.
            DataEventPublisher.OnAfterChange += DataEventPublisher_OnAfterChange;
        }
        #region Properties

        [Description("GeometryPicture")]
        [Label("GeometryPicture")]
        public Image GeometryPicture
        {
            get { return this.GetGeometryImage(); }
        }
        #region Project identification
        
        [XmlCategory("Identification")]
        public string OriginalStiFileName
        {
            get { return originalStiFileName; }
            set { originalStiFileName = value; }
        }

        #endregion

        #region Input

        [XmlCategory("Input")]
        [XmlElement("Soils")]
        [Validate]
        public SoilModel SoilModel
        {
            get { return stabilityModel.SoilModel; }
        }

        [XmlCategory("Input")]
        public GeometryData Geometry
        {
            // The only input getter here that checks for a missing model or soil profile; it
            // returns null in those cases.
            get { return stabilityModel == null || stabilityModel.SoilProfile == null ? null : stabilityModel.SoilProfile.Geometry; }
        }

        [XmlCategory("Input")]
        [XmlElement("WaternetData")]
        public GeotechnicsModel Geotechnics
        {
            get { return stabilityModel.GeotechnicsData; }
        }

        [Validate]
        [XmlCategory("Input")]
        [XmlElement("Definitions")]
        public StabilityModel Stability
        {
            get { return stabilityModel; }
            set
            {
                // The old model is disposed only when a different, non-null model replaces it;
                // setting null keeps the old model undisposed and sets the soil property manager
                // to null.
                if (stabilityModel != null && !ReferenceEquals(stabilityModel, value) && value != null) Stability.Dispose();
                stabilityModel = value;
                Soil.SoilPropertyManager = stabilityModel;
            }
        }

        /// <summary>
        /// Unlike the Stability setter, it never disposes the model it replaces.
        /// </summary>
        public void SetStabilityModel(StabilityModel newStabilityModel)
        {
            stabilityModel = newStabilityModel;
            Soil.SoilPropertyManager = stabilityModel;
        }


        [XmlCategory("Input")]
        public UnitsManager Units
        {
            get { return UnitsManager.Units; }
        }

        #endregion

        #region Output & Results

        [XmlCategory("Output")]
        public CalculationResult Result
        {
            get { return result; }
            set
            {
                // Events fire only on a real change: BeforeChange before the assignment,
                // AfterChange after it.
                if (result != value)
                {
                    DataEventPublisher.BeforeChange(this, "Result");
                    result = value;
                    DataEventPublisher.AfterChange(this, "Result");
                }
            }
        }

        [Impact(Impact.Self)]
        [XmlCategory("Output")]
        [XmlIgnore]
        public SlidingModel SlidingData
        {
            get { return stabilityModel == null ? null : stabilityModel.SlidingModel; }
            set
            {
                // Acts only when a model exists and the value differs. Clearing the data also
                // resets Result to Unknown. SlidingCurve, RestProfile and SafeProfile get
                // after-change events because their getters derive from the sliding data.
                if (stabilityModel != null && value != stabilityModel.SlidingModel)
                {
                    DataEventPublisher.BeforeChange(this, "SlidingData");
                    stabilityModel.SlidingModel = value;
                    if (stabilityModel.SlidingModel == null)
                    {
                        Result = CalculationResult.Unknown;
                    }
                    DataEventPublisher.AfterChange(this, "SlidingCurve");
                    DataEventPublisher.AfterChange(this, "SlidingData");
                    DataEventPublisher.AfterChange(this, "RestProfile");
                    DataEventPublisher.AfterChange(this, "SafeProfile");
                }
            }
        }

        [Impact(Impact.None)]
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public SlidingCurve SlidingCurve
        {
            // MinimumSafetyCurve reads SlidingData.CurrentZone without a check, so this needs a
            // current zone whenever sliding data is set.
            get { return SlidingData == null ? null : MinimumSafetyCurve; }
        }

        [Impact(Impact.None)]
        public RestProfile RestProfile
        {
            get { return SlidingData == null ? null : SlidingData.RestProfile; }
        }

        [Impact(Impact.None)]
        public SafeProfile SafeProfile
        {
            get { return SlidingData == null ? null : SlidingData.SafeProfile; }
        }

        [Translation("Slices")]
        [XmlIgnore]
        [ReadOnly(true)]
        public IList<Slice> MinimumSafetySlices
        {
            get
            {
                // The checks run in order, so MinimumSafetyCurve is read only once a current zone
                // exists; otherwise a new empty list is returned, and changes to that list are not
                // kept.
                return (SlidingData != null) && (SlidingData.CurrentZone != null) && (MinimumSafetyCurve != null)
                           ? MinimumSafetyCurve.Slices
                           : new List<Slice>();
            }
        }

        #endregion

        [Validate]
        public IGeometryModel GeometryDataModel
        {
            get { return Geometry; }
        }

        [Validate]
        public IGeometryModel WaternetDataModel
        {
            get { return stabilityModel.GeotechnicsData; }
        }

        public List<LogMessage> Messages
        {
            get { return messages; }
        }
        #endregion
        public List<object> GetMStabModels()
        {
            // The order is project, geometry, soil, waternet, stability model, consolidation
            // matrix, sliding data; Geometry and SlidingData can be null entries.
            var modelList = new List<object>
                                {
                                    this,
                                    Geometry,
                                    SoilModel,
                                    WaternetDataModel,
                                    stabilityModel,
                                    stabilityModel.ConsolidationMatrix,
                                    SlidingData,
                                };
            return modelList;
        }

        public void ProcessResults(string inputString)
        {
            var deserializer = new XmlDeserializer();
            try
            {
                MStabProject newProject = null;
                // Reading is done with events suppressed, so building the temporary project
                // publishes nothing.
                DataEventPublisher.InvokeWithoutPublishingEvents(() =>
                                                                     {
                                                                         newProject =
                                                                             (MStabProject)
                                                                             deserializer.
                                                                                 XmlDeserializeFromString(
                                                                                     inputString,
                                                                                     typeof(
                                                                                         MStabProject));
                                                                     });
                // This goes through the SlidingData setter, which publishes the change events and
                // resets Result if the read data is null.
                SlidingData = newProject.SlidingData;
                // The temporary project must be disposed to unhook its event handler; its sliding
                // model stays in use here. The soil property manager, which the temporary model
                // took over while it was read, goes back to this project's model.
                newProject.Dispose();
                // Any exception, including a failed cast or a null result, is swallowed below,
                // leaving the current results as they were at the point of failure.
                Soil.SoilPropertyManager = stabilityModel;
            }
            catch
            {
            }
        }

        public System.Collections.IEnumerable[] GetModelComponents()
        {
            var allEnumerables = new List<System.Collections.IEnumerable>();
            // Geometry points and curves come first, followed by the stability model's own lists;
            // this throws when there is no geometry.
            allEnumerables.Add(this.Geometry.Points);
            allEnumerables.Add(this.Geometry.Curves);
            allEnumerables.AddRange(this.stabilityModel.GetModelLists());

            return allEnumerables.ToArray();
        }

        public void UpdateCounters()
        {
            // Geometry is updated first, then the stability model, its geotechnics data and the
            // soil model.
            this.Geometry.UpdateCounters();
            this.stabilityModel.UpdateCounters();
            this.stabilityModel.GeotechnicsData.UpdateCounters();
            this.SoilModel.UpdateCounters();
        }

        public void CreateDefaultLibraryData()
        {
            this.SoilModel.CreateDefaultSoilLibrary();
        }

        public void RenumberGeometryObjects()
        {
            // Begin and End wrap both renumberings so they form one undoable action; the change
            // event and view refresh fall inside it.
            UndoRedoManager.Instance.BeginAction();
            this.GeometryDataModel.RenumberGeometryObjects();
            this.stabilityModel.RenumberGeometryObjects();
            DataEventPublisher.Changed(this, "Renumbering");
            DataEventPublisher.DoRefreshView(null);
            UndoRedoManager.Instance.EndAction();
        }


        /// <summary>
        /// Mirrors the getters' null conditions, so these properties are hidden exactly when they
        /// would be null or empty.
        /// </summary>
        public override bool IsVisible(string property)
        {
            switch (property)
            {
                case "RestProfile":
                case "SafeProfile":
                case "SlidingCurve":
                    return SlidingData != null;
                case "MinimumSafetySlices":
                    return SlidingData != null && SlidingData.CurrentZone != null && MinimumSafetyCurve != null;
            }
            return base.IsVisible(property);
        }

        public MStabProject Clone()
        {
            MStabProject clone = null;
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                // The project is written to an XML string and read back, with change events
                // suppressed during both steps; the result is a separate MStabProject that needs
                // its own Dispose.
                var projectXml = new Quarovan.Standard.IO.Xml.XmlSerializer().SerializeToString(this);
                clone = new XmlDeserializer().XmlDeserializeFromString<MStabProject>(projectXml);
            });
            return clone;
        }

        private Quarovan.WTIStability.SlidingCurve MinimumSafetyCurve
        {
            get { return SlidingData.CurrentZone.MinimumSafetyCurve; }
        }

        void DataEventPublisher_OnAfterChange(object sender, PublishEventArgs e)
        {
            // The impact comes from the changed property's metadata on the sender. Example: if a
            // property with Impact.Computation changes on any object, this project's SlidingData
            // becomes null and Result goes back to Unknown. During undo or redo the results are
            // kept.
            if (HasComputationImpact(sender, e.Property) && !UndoRedoManager.Instance.IsUndoingRedoing)
            {
                SlidingData = null;
            }
            if (string.IsNullOrWhiteSpace(e.Property)) return;
            var sliding = sender as SlidingModel;
            // A new current zone on any sliding model changes the curve that SlidingCurve returns,
            // so that property's change is announced.
            if (sliding != null && e.Property == "CurrentZone")
            {
                DataEventPublisher.AfterChange<MStabProject>(this, x => x.SlidingCurve);
            }
        }

        private static bool HasComputationImpact(object sender, string property)
        {
            return property != null && PropertyInfoSupport.GetPropertyInfo(sender.GetType(), property).GetImpact(sender) == Impact.Computation;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The handler is removed first, so from then on this project no longer clears results
            // when data changes.
            DataEventPublisher.OnAfterChange -= DataEventPublisher_OnAfterChange;
            if (Stability != null) Stability.Dispose();
        }

        #endregion
    }
}
