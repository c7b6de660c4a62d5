/*
 * Holds the current MStabProject and moves it between memory and files. The file extension,
 * ignoring case, picks the format: .sti is read through the classic converter, .dsx holds the
 * whole project as XML, .locx holds a StabilityDikeLocationInfo, and .wti uses the WTI serializer.
 * NewProject, OpenStabProject and SaveStabProject do their work inside
 * DataEventPublisher.InvokeWithoutPublishingEvents. Each project swap goes through the
 * MStabProjects setter, which disposes a replaced project and points Soil.SoilPropertyManager at
 * the new stability model. After a new or opened project the ReloadModels callback runs, so the
 * host must set it first. Opening also runs UpdateModelObjects.
 */
using System;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.MStab.IO.Classic;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.IO;
using Quarovan.Standard.IO.Xml;
using Quarovan.WTIStability.IO;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;
using System.IO;
using Quarovan.AssessmentMechanism;
using Quarovan.MStab.Properties;

namespace Quarovan.MStab
{
    public class MStabApplication
    {
        /// <summary>
        /// Handed to XmlDeserializer for .dsx and .locx files, so type names stored in the file can
        /// be instantiated.
        /// </summary>
        private ClassFactory classFactory;
        private MStabProject mStabProject;
        /// <summary>
        /// Determines if the Application is done, starting up.
        /// Default is set to 'true' because creating this instance indicates the application is created.
        /// </summary>
        public bool isApplicationCreated = true;
        /// <summary>
        /// Used only for .sti files; it stays null until MStabProjectConverter is set.
        /// </summary>
        private ClassicMstabConvertor mstabProjectConverter;
        private ProgramSettings programSettings;
        /// <summary>
        /// Invoked after NewProject and after a successful open; if it is still null, those calls
        /// throw NullReferenceException.
        /// </summary>
        public Action ReloadModels;
        private IMStabReportManager mstabReportManager;

        public MStabApplication()
        {
            classFactory = new ClassFactory();
            programSettings = new ProgramSettings();
            // MStabXmlHandler routes an MStabProject's "Geometry" element into the stability
            // model's soil profile while XML is read.
            XmlHandler.RegisterHandler(new MStabXmlHandler());
            XmlHandler.RegisterHandler(new StabilityXmlHandler());
        }

        public IMStabReportManager MstabReportManager
        {
            get { return mstabReportManager; }
            set { mstabReportManager = value; }
        }

        public MStabProject MStabProjects
        {
            get { return mStabProject; }
            set
            {
                // Disposing the old project unhooks its change handler and disposes its stability
                // model; assigning the same instance again disposes nothing.
                if (mStabProject != null && !ReferenceEquals(mStabProject, value))
                    mStabProject.Dispose();
                mStabProject = value;
                // A null value throws here, after the field has already been assigned.
                Soil.SoilPropertyManager = mStabProject.Stability;
            }
        }

        public ClassFactory ClassFactory
        {
            get { return classFactory; }
            set { classFactory = value; }
        }

        public ClassicMstabConvertor MStabProjectConverter
        {
            get { return mstabProjectConverter; }
            set { mstabProjectConverter = value; }
        }

        public ProgramSettings ProgramSettings
        {
            get { return programSettings; }
        }
        public object NewProject()
        {
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
                                                                 {
                                                                     // The field is set first, so when the same instance
                                                                     // passes through the setter below, its reference
                                                                     // check disposes nothing and it only rebinds
                                                                     // Soil.SoilPropertyManager.
                                                                     mStabProject = new MStabProject();
                                                                     mStabProject.CreateDefaultLibraryData();
                                                                     MStabProjects = mStabProject;
                                                                     // Clears any selection that belonged to the previous
                                                                     // project.
                                                                     DataEventPublisher.SelectionChanged(null);
                                                                 });
            // Runs after the suppressed block has returned.
            ReloadModels();
            return mStabProject;
        }

        public void SaveStabProject(string aFileName, object project)
        {
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                // Switched off for the writes and set back to true at the end of the block.
                TransformerManager.UseTransformer = false;
                
                var serializer = new XmlSerializer();
                var fileInfo = new FileInfo(aFileName);
                // A .dsx file writes the given project object with the Mstab.xsl stylesheet from
                // the application base directory; an extension other than the three handled here
                // writes nothing.
                if (fileInfo.Extension.ToLower() == ".dsx")
                    serializer.Serialize(project, aFileName,
                                         AppDomain.CurrentDomain.BaseDirectory + "Mstab.xsl");
                else if (fileInfo.Extension.ToLower() == ".locx")
                {
                    // Both .locx and .wti ignore the project argument and write the stability
                    // model of the current MStabProjects.
                    var locInfo = GetStabilityDikeLocationInfo(MStabProjects.Stability);
                    serializer.Serialize(locInfo, aFileName);
                }
                else if (fileInfo.Extension.ToLower() == ".wti")
                {
                    File.WriteAllText(aFileName, WTISerializer.Serialize(MStabProjects.Stability, true));
                }
                TransformerManager.UseTransformer = true;
            });
        }

        public object OpenStabProject(string aFileName)
        {
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                    try
                    {
                        var fileInfo = new FileInfo(aFileName);
                        // As when saving, the extension check ignores case.
                        if (fileInfo.Extension.ToLower() == ".sti")
                        {
                            // Needs MStabProjectConverter to be set before a .sti file can be
                            // opened. Converted first, so a failure leaves the current project.
                            var model = mstabProjectConverter.ConvertProject(aFileName);
                            MStabProjects = new MStabProject();
                            MStabProjects.SetStabilityModel(model);
                        }
                        else if (fileInfo.Extension.ToLower() == ".dsx")
                        {
                            var deserializer = new XmlDeserializer();
                            // The deserializer builds the whole project, creating each stored type
                            // by name through classFactory.
                            MStabProjects = (MStabProject)deserializer.XmlDeserialize(aFileName, typeof(MStabProject),
                                                                                      classFactory);
                        }
                        else if (fileInfo.Extension.ToLower() == ".locx")
                        {
                            var deserializer = new XmlDeserializer();
                            var locInfo =
                                (StabilityDikeLocationInfo)
                                deserializer.XmlDeserialize(aFileName, typeof(StabilityDikeLocationInfo), classFactory);
                            // The new project first gets its own default StabilityModel;
                            // SetStabilityModel then replaces it with the model read from file and
                            // rebinds the soil property manager.
                            MStabProjects = new MStabProject();
                            var stabilityModel = locInfo.StabilityModel;
                            // A 2D soil surface profile in the file overrides the model's soil
                            // profile; without one, the model keeps its own.
                            if (locInfo.SoilSurfaceProfile2D != null)
                            {
                                stabilityModel.SoilProfile = locInfo.SoilSurfaceProfile2D.SoilProfile2D;
                            }
                            MStabProjects.SetStabilityModel(stabilityModel);
                        }
                        else if (fileInfo.Extension.ToLower() == ".wti")
                        {
                            var model = WTIDeserializer.Deserialize(File.ReadAllText(aFileName), true);
                            // A model read from .wti is always set to the Bishop calculation
                            // model, whatever the file held.
                            model.CalculationModel = CalculationModel.Bishop;
                            MStabProjects = new MStabProject();
                            MStabProjects.SetStabilityModel(model);
                        }
                        else
                        {
                            // Caught just below, logged into the current project's messages and
                            // rethrown.
                            throw new InvalidDataException("File not supported");
                        }
                        ReloadModels();
                        // Runs after ReloadModels, on the project that was just opened.
                        UpdateModelObjects();
                    }
                    catch (Exception exception)
                    {
                        // Any failure, including an unsupported extension, goes into the current
                        // project's messages and on to the caller, who keeps that project.
                        if (MStabProjects != null)
                        {
                            MStabProjects.Messages.Add(new LogMessage(LogMessageType.Error, null, Path.GetFileName(aFileName) + ": " + exception.Message));
                        }
                        throw;
                    }

            });
            // On success this is the opened project; a failure has already rethrown, so it is not
            // reached.
            return MStabProjects;
        }

        /// <summary>
        /// Puts together the wrapper written to .locx files: the model, its surface line, soil
        /// profile and piezometric heads are assigned, and scalar settings are copied into
        /// locInfo.Settings.
        /// </summary>
        public StabilityDikeLocationInfo GetStabilityDikeLocationInfo(StabilityModel stabilityModel)
        {
            var locInfo = new StabilityDikeLocationInfo();
            locInfo.StabilityModel = stabilityModel;
            // The surface line goes first: the schematized line is tied to the location's surface
            // line, which then is the model's own.
            locInfo.SurfaceLine = stabilityModel.SurfaceLine2.Geometry;
            locInfo.SchematizedSurfaceLine = stabilityModel.SurfaceLine2;
            locInfo.SoilProfile2D = stabilityModel.SoilProfile;
            locInfo.PiezometricHeads = stabilityModel.Location.PiezometricHeads;
            locInfo.Settings.CreateZones = stabilityModel.SlipPlaneConstraints.CreateZones;
            locInfo.Settings.MaximumSlideWidth = stabilityModel.MaximumSliceWidth;
            locInfo.Settings.MinimalPlaneDepth = stabilityModel.SlipPlaneConstraints.SlipPlaneMinDepth;
            locInfo.Settings.MinimalCircleLength = stabilityModel.SlipPlaneConstraints.SlipPlaneMinLength;
            locInfo.Settings.MaxAllowedAngleBetweenSlices = stabilityModel.MaxAllowedAngleBetweenSlices;
            locInfo.Settings.RequiredForcePointsInSlices = stabilityModel.RequiredForcePointsInSlices;
            locInfo.Settings.PreconsolidationStressFactor = stabilityModel.PreconsolidationStressModelFactor;
            // The stochast is taken over with Assign instead of by assigning the reference.
            locInfo.Settings.ModelUncertaintyParameterStochast.Assign(stabilityModel.ModelUncertaintyParameterStochast);
            return locInfo;
        }

        /// <summary>
        /// Needs a current project with geometry: it rebuilds the curve-surface links, switches
        /// data event publishing back on, refreshes the counters and clears the selection, in that
        /// order.
        /// </summary>
        public void UpdateModelObjects()
        {
            MStabProjects.Geometry.SetupCurveSurfaceAssociations();
            DataEventPublisher.IsDataEventPublishStopped = false;
            MStabProjects.UpdateCounters();
            DataEventPublisher.SelectionChanged(null);
        }

        public GeometryData Geometry
        {
            // Null when the project has no soil profile; throws if no project is set.
            get { return MStabProjects.Geometry; }
        }
    }
}
