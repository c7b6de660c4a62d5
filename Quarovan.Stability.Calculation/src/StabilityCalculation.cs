/*
 * Runs a slope stability calculation through an engine object behind the ICalculation interface.
 * Load reads a project from an .xml or .dsx file, an .sti file, or raw XML text. Run then turns
 * that project into engine input through LoadObjects, calculates into a TDump, and converts the
 * dump into the project's SlidingData, which GetResults serializes back to XML. DoCalculate chains
 * these steps, and the Register methods rebind caller callbacks onto the engine's own delegate
 * types. A flag records whether this instance still owns the loaded project, and Dispose uses it
 * to decide whether the project is disposed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quarovan.Standard;
using Quarovan.Stability.Calculation.Inner;
using Quarovan.Standard.Logging;
using Quarovan.MStab;
using Quarovan.Standard.IO.Xml;
using Quarovan.MStab.IO.Classic;
using Quarovan.Geometry;


namespace Quarovan.Stability.Calculation
{
    public class StabilityCalculation : ICalculation, IDisposable
    {
        /// <summary>
        /// Engine output of the latest Run; each run replaces it with a new TDump, which is then
        /// converted into SlidingData.
        /// </summary>
        private TDump dumpdata;
        private TStartCalculation calculationmodule = new TStartCalculation();
        #region Wrappers

        /// <summary>
        /// Collects exception messages and stack traces from Load and Run. Nothing here clears it,
        /// so after several failed calls DoCalculate returns all of the texts gathered so far.
        /// </summary>
        private StringBuilder log = new StringBuilder();
        public StabilityCalculation()
        {
        }
        /// <summary>
        /// Asks the engine for its version string, and falls back to an empty string when there is
        /// no engine object.
        /// </summary>
        public string Version
        {
            get
            {
                if (calculationmodule != null)
                {
                    return calculationmodule.Version();
                }
                return "";
            }
        }

        #endregion

        /// <summary>
        /// Before any load there is no project, so a fresh empty list is returned each time;
        /// anything added to that list is lost.
        /// </summary>
        public IList<LogMessage> Messages
        {
            get
            {
                if (mStabProject != null)
                {
                    return mStabProject.Messages;
                } 
                else
                {
                    return new List<LogMessage>();
                }
            }
        }

        public CalculationResult RegisterUserAbort(UserAbortDelegate userAbortDelegate)
        {
            if (calculationmodule == null)
                return CalculationResult.InternalError;

            // Binds the caller's target object and method, found by name, to the engine's
            // TUserAbortDelegate type. The method's signature must therefore match that type, or
            // CreateDelegate throws.
            var internalDelegate = (TUserAbortDelegate)Delegate.CreateDelegate(typeof(TUserAbortDelegate), userAbortDelegate.Target, userAbortDelegate.Method.Name);
            calculationmodule.SetUserAbortDelegate(internalDelegate);

            return CalculationResult.Success;
        }

        public CalculationResult RegisterSendMessage(SendMessageDelegate sendMessageDelegate)
        {
            if (calculationmodule == null)
                return CalculationResult.InternalError;
            
            return CalculationResult.Success;
        }

        public CalculationResult RegisterSendDebugInfo(SendDebugInfodelegate sendDebugInfoDelegate)
        {
            if (calculationmodule == null)
                return CalculationResult.InternalError;

            Delegate internalDelegate = Delegate.CreateDelegate(typeof(TSendDebugInfoDelegate), sendDebugInfoDelegate.Target, sendDebugInfoDelegate.Method.Name);

            // The delegate is rebuilt as a TSendDebugInfoDelegate from the caller's target and
            // method name, as in the other registrations.
            calculationmodule.SetSendDebugInfoDelegate((TSendDebugInfoDelegate)internalDelegate);

            return CalculationResult.Success;
        }

        /// <summary>
        /// Project filled by Load and read by Run, GetResults, ClaimLoadedMStabProject and Dispose.
        /// </summary>
        MStabProject mStabProject;
        /// <summary>
        /// True while this instance owns mStabProject and so must dispose it. Load sets it and
        /// ClaimLoadedMStabProject clears it.
        /// </summary>
        bool mStabProjectIsCompositeChild = false;

        public CalculationResult Load(string input)
        {
            if (input.Length == 0)
                return CalculationResult.NoInput;

            // The extension test is case-insensitive, so "Dike.STI" takes the .sti branch. Input
            // with none of the three extensions is treated as XML text, not as a path.
            if (input.ToLower().EndsWith(".xml") || input.ToLower().EndsWith(".dsx"))
            {
                try
                {
                    mStabProject = this.LoadXML(input);
                }
                catch (Exception ex)
                {
                    log.AppendLine(ex.Message);
                    log.AppendLine(ex.StackTrace);
                    return CalculationResult.InternalError;
                }
            }
            else if (input.ToLower().EndsWith(".sti"))
            {
                try
                {
                    mStabProject = LoadSTI(input);
                }
                catch (Exception ex)
                {
                    log.AppendLine(ex.Message);
                    log.AppendLine(ex.StackTrace);
                    return CalculationResult.InternalError;
                }
            }
            else
            {
                try
                {
                    mStabProject = LoadXMLString(input);
                }
                catch (Exception ex)
                {
                    log.AppendLine(ex.Message);
                    log.AppendLine(ex.StackTrace);
                    return CalculationResult.InternalError;
                }
            }

            // Set only after a load succeeded; every failing branch returns before reaching this
            // line.
            mStabProjectIsCompositeChild = true;

            return CalculationResult.Success;
        }

        public CalculationResult Validate()
        {
            if (calculationmodule == null)
                return CalculationResult.InternalError;

            // The check is left entirely to the engine. No log text is written here, so a failed
            // validation gives DoCalculate only whatever the log already holds.
            return calculationmodule.Validate();
        }

        public CalculationResult Run()
        {
            CalculationResult calculationResult = CalculationResult.Success;

            try
            {
                // Loaded inside the try, so a project the loaders reject fails the run with
                // their reason instead of being calculated on partly filled data.
                TInterfaceData data = this.LoadStabilityObjects();
            
                if(data != null)
                    data.SetExePath(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);

                this.dumpdata = new TDump();

                calculationResult = calculationmodule.Calculate(data, this.dumpdata);


                // Fills SlidingData from the dump and the project's soil profile; GetResults reads
                // SlidingData as the sign that a run finished.
                mStabProject.SlidingData = ConvertDumpData2CalculationResults.Convert(this.dumpdata, mStabProject.Stability.SoilProfile);
            }
            catch (Exception ex)
            {
                calculationResult = CalculationResult.InternalError;
                // The error goes to the project's Messages, where callers can read it through
                // Messages, and also into the log for DoCalculate.
                LogMessage message = new LogMessage(LogMessageType.Error, this, ex.Message);
                mStabProject.Messages.Add(message);
                log.AppendLine(ex.Message);
                log.AppendLine(ex.StackTrace);
            }

            return calculationResult;
        }

        /// <summary>
        /// Returns NoRun when nothing is loaded and NotFinished when a project is loaded but has no
        /// SlidingData yet. On success the whole project, results included, is serialized into the
        /// results string.
        /// </summary>
        public CalculationResult GetResults(ref string results)
        {
            if (mStabProject != null)
            {
                if (mStabProject.SlidingData != null)
                {
                    XmlSerializer serializer = new XmlSerializer();
                    results = serializer.SerializeToString(mStabProject);
                    return CalculationResult.Success;
                }
                else 
                {
                    return CalculationResult.NotFinished;
                }
            }
            else
            {
                return CalculationResult.NoRun;
            }
        }

        public CalculationResult RegisterProgress(ProgressDelegate progressDelegate)
        {
            if (calculationmodule == null)
                return CalculationResult.InternalError;

            // A caller without a progress display hands in null; nothing is registered then.
            if (progressDelegate == null)
                return CalculationResult.NoInput;

            // Rebinds the callback onto ProgressDelegate by target and method name, the same way
            // the other Register methods do.
            var internalDelegate = (ProgressDelegate)Delegate.CreateDelegate(typeof(ProgressDelegate), progressDelegate.Target, progressDelegate.Method.Name);
            calculationmodule.SetProgressDelegate(internalDelegate);

            return CalculationResult.Success;
        }

        public CalculationResult RegisterGetValues(GetValuesDelegate getValuesDelegate)
        {
            if (calculationmodule == null)
                return CalculationResult.InternalError;

            // The target's method is looked up by name, so the caller's callback is rebound as the
            // engine's TGetValuesDelegate.
            var internalDelegate = (TGetValuesDelegate)Delegate.CreateDelegate(typeof(TGetValuesDelegate), getValuesDelegate.Target, getValuesDelegate.Method.Name);
            calculationmodule.SetGetValuesDelegate(internalDelegate);

            return CalculationResult.Success;
        }

        public CalculationResult RegisterSetValues(SetValuesDelegate setValuesDelegate)
        {
            if (calculationmodule == null)
                return CalculationResult.InternalError;

            // Rebinds the caller's callback as the engine's TSetValuesDelegate in the same way.
            var internalDelegate = (TSetValuesDelegate)Delegate.CreateDelegate(typeof(TSetValuesDelegate), setValuesDelegate.Target, setValuesDelegate.Method.Name);
            calculationmodule.SetSetValuesDelegate(internalDelegate);

            return CalculationResult.Success;
        }

        /// <summary>
        /// Reads the file through XmlDeserializer with the MStab ClassFactory and records the path
        /// as OriginalStiFileName. LoadStabilityObjects later hands that name to the engine.
        /// </summary>
        public MStabProject LoadXML(string aXMLFile)
        {
            MStabProject myStabProject = null;
            
            var classFactory = new Quarovan.MStab.ClassFactory();

            // The project is deserialized inside InvokeWithoutPublishingEvents. Any exception
            // is passed on to the caller.
            Quarovan.Standard.EventPublisher.DataEventPublisher.InvokeWithoutPublishingEvents(() => {                
                try
                {
                    XmlDeserializer deserializer = new XmlDeserializer();
                    myStabProject = deserializer.XmlDeserialize(aXMLFile, typeof(Quarovan.MStab.MStabProject), classFactory) as MStabProject;
                    myStabProject.OriginalStiFileName = aXMLFile;
                }
                catch (Exception)
                {
                    throw;
                }
            });

            return myStabProject;
        }

        /// <summary>
        /// Works like LoadXML but parses the text itself. Because there is no file path, the fixed
        /// name "string.xml" is recorded as OriginalStiFileName.
        /// </summary>
        public MStabProject LoadXMLString(string xml)
        {
            MStabProject myStabProject = null;

            var classFactory = new Quarovan.MStab.ClassFactory();

            Quarovan.Standard.EventPublisher.DataEventPublisher.InvokeWithoutPublishingEvents(() => {
                try
                {
                    XmlDeserializer deserializer = new XmlDeserializer();
                    myStabProject = deserializer.XmlDeserializeFromString(xml, typeof(Quarovan.MStab.MStabProject), classFactory) as MStabProject;
                    myStabProject.OriginalStiFileName = "string.xml";
                }
                catch (Exception)
                {
                    throw;
                }
            });

            return myStabProject;
        }

        /// <summary>
        /// Writes the whole project to the named file through XmlSerializer; any failure is thrown
        /// on to the caller.
        /// </summary>
        public static void Save2XML(MStabProject aMStabProject, string aXMLFileName)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer();
                serializer.Serialize(aMStabProject, aXMLFileName);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Wraps the converted classic model in a new project. Exceptions from conversion are
        /// passed on to the caller.
        /// </summary>
        public static MStabProject LoadSTI(string aSTIFile)
        {
            try
            {
                ClassicMstabConvertor converter = new ClassicMstabConvertor();
                MStabProject mStabProject = new MStabProject();

                // The converter turns the .sti file into a stability model, which is set on a
                // fresh project before the file name is recorded.
                mStabProject.SetStabilityModel(converter.ConvertProject(aSTIFile));

                if (mStabProject != null)
                {
                    mStabProject.OriginalStiFileName = aSTIFile;
                    return mStabProject;                    
                }
            }
            catch (Exception)
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// The using block disposes the loaded project once it has been saved as XML.
        /// </summary>
        public static void ConvertSti2XML(string aSTIFile, string aXMLFile)
        {
            using (MStabProject mStabProject = StabilityCalculation.LoadSTI(aSTIFile))
            {
                StabilityCalculation.Save2XML(mStabProject, aXMLFile);
            }
        }

        /// <summary>
        /// Fills engine data from the loaded project. Any of the listed load exceptions is passed
        /// on to the caller, so partly filled data is never returned.
        /// </summary>
        public TInterfaceData LoadStabilityObjects()
        {
            // Each LoadObjects step adds one part of the project to data, passed by ref: geometry,
            // soil, waternet, geotextiles, definitions, calculations and loads. Afterwards the
            // file name and the callback functions are set.
            TInterfaceData data = new TInterfaceData();
            
            try
            {
                LoadObjects.LoadGeometry(mStabProject, ref data);
                LoadObjects.LoadSoil(mStabProject, ref data);
                LoadObjects.LoadWaternet(mStabProject, ref data);
                LoadObjects.LoadWaternet(mStabProject, ref data);
                LoadObjects.LoadGeoTextiles(mStabProject, ref data);
                LoadObjects.LoadDefinitions(mStabProject, ref data);
                LoadObjects.LoadCalculations(mStabProject, ref data);
                LoadObjects.LoadLoads(mStabProject, ref data);

                data.SetTutorialFileName(mStabProject.OriginalStiFileName);

                // Hooks the engine's callback functions up to this project, so the engine can
                // reach project data while it calculates.
                CalculationDelegateFunctions.SetDelegateFunctions(ref data, this.mStabProject);
            }
            catch (GeometryException)
            {
                throw;
            }
            catch (SoilException)
            {
                throw;
            }
            catch (WaternetException)
            {
                throw;
            }
            catch (GeoTextileException)
            {
                throw;
            }
            catch (DefinitionException)
            {
                throw;
            }
            catch (CalculationsException)
            {
                throw;
            }
            catch (LoadsException)
            {
                throw;
            }
            catch (DelegateFunctionsException)
            {
                throw;
            }

            return data;
        }

        /// <summary>
        /// Runs Load, Validate, Run and GetResults in turn and stops at the first result that is
        /// not Success. At that point output gets the log text. If GetResults itself fails, output
        /// stays null.
        /// </summary>
        public CalculationResult DoCalculate(string input, out string output)
        {
            output = null;
            CalculationResult calculationResult = Load(input);

            if (calculationResult == CalculationResult.Success)
            {
                calculationResult = Validate();
                if (calculationResult == CalculationResult.Success)
                {
                    calculationResult = Run();
                    if (calculationResult == CalculationResult.Success)
                    {
                        calculationResult = GetResults(ref output);
                    }
                    else
                    {
                        output = log.ToString();
                    }
                }
                else
                {
                    output = log.ToString();
                }
            }
            else
            {
                output = log.ToString();
            }

            return calculationResult;
        }
        
        /// <summary>
        /// Hands the project to the caller, who takes ownership of it: clearing the flag keeps
        /// Dispose from disposing a project the caller still uses.
        /// </summary>
        public MStabProject ClaimLoadedMStabProject()
        {
            mStabProjectIsCompositeChild = false;
            return mStabProject;
        }

        /// <summary>
        /// Disposes the project only while this instance owns it, that is, after a successful Load
        /// and without a later claim.
        /// </summary>
        public void Dispose()
        {
            if (mStabProjectIsCompositeChild && mStabProject != null)
            {
                mStabProject.Dispose();
            }
        }
    }


}
