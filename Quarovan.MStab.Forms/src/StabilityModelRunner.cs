/*
 * Runs a stability calculation for the application's current project and feeds its results back
 * into the project and the user interface. StartExecution picks an engine from the project's
 * calculation model and registers this runner's progress and value callbacks with it. It then
 * resets the live result curve and hands off to PerformCalculation. For Classic,
 * PerformCalculation passes the project as serialized XML to the engine; for Bishop, it runs the
 * engine on the model directly; for Wti2014, it round-trips the model through a temporary file and
 * an external console process. Results come back through ProcessResult or
 * ProcessStabilityModelResult, which move onto the UI thread, store the outcome and clear the
 * running flags; during a run, SetCalculationValues receives intermediate curves and grid changes
 * from the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using Quarovan.Geotechnics;
using Quarovan.Geometry;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.IO.Xml;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;
using Quarovan.Stability.Calculation;
using Quarovan.WTIStability.IO;

using StabilityCalculation2 = Quarovan.WTIStability.Calculation.StabilityCalculation;

namespace Quarovan.MStab.Forms
{
    /// <summary>
    /// The result and value callbacks can be called from any thread: each one re-invokes itself on
    /// the thread of BindSupport.InvokeControl before touching project data.
    /// </summary>
    public class StabilityModelRunner
    {
        private MStabApplication application;
        /// <summary>
        /// Handed to the engine in StartExecution, so it must be set through ProgressDelegate
        /// before the run starts to take effect; the Wti2014 path never registers it.
        /// </summary>
        private ProgressDelegate progressDelegate;
        /// <summary>
        /// Set true at the start of a run and set back to false only inside the two result
        /// handlers.
        /// </summary>
        private bool isRunning;

        public StabilityModelRunner(MStabApplication application)
        {
            this.application = application;
        }

        /// <summary>
        /// Stores the result of a classic run on the UI thread. Invoke is synchronous, so the
        /// calling thread waits until the UI thread has stored the result and shown it. The output
        /// is parsed into the project only on success; for failed, aborted or internal-error runs
        /// it may be null and is not read.
        /// </summary>
        public void ProcessResult(CalculationResult result, string output)
        {
            if (BindSupport.InvokeControl.InvokeRequired)
            {
                ProcessResultDelegate processResultDelegate = ProcessResult;
                BindSupport.InvokeControl.Invoke(processResultDelegate, result, output);
                return;
            }

            // The lock is taken on the live result curve, the same object whose Running flag is
            // reset at the end of this block.
            lock (application.MStabProjects.Stability.ResultSlidingCurve)
            {
                application.MStabProjects.Result = result;
                isRunning = false;

                if (result == CalculationResult.Success)
                {
                    application.MStabProjects.ProcessResults(output);
                }

                // Skipped when there are no messages; DisplayResult publishes the list again in
                // any case.
                if (LogManager.Messages.Count > 0)
                {
                    DataEventPublisher.DataListModified(LogManager.Messages);
                }

                // explicitly set the Running flag. Otherwise it still is true
                application.MStabProjects.Stability.ResultSlidingCurve.Running = false;
            }

            // Runs after the lock is released, so a message box shown here does not hold the lock
            // while it waits for the user.
            DisplayResult();
        }

        /// <summary>
        /// Stores the result of a Bishop or Wti2014 run on the UI thread. It republishes the
        /// current waternet, whose lines the Wti2014 path has just replaced. It then wraps the
        /// model's minimum safety curve in a new sliding model with one zone, so that DisplayResult
        /// finds a current zone. Unlike ProcessResult, it does not call DisplayResult itself.
        /// </summary>
        public void ProcessStabilityModelResult(CalculationResult result, StabilityModel stabilityModel)
        {
            if (BindSupport.InvokeControl.InvokeRequired)
            {
                ProcessStabilityModelResultDelegate processStabilityModelResultDelegate = ProcessStabilityModelResult;
                BindSupport.InvokeControl.Invoke(processStabilityModelResultDelegate, result, stabilityModel);
                return;
            }

            lock (application.MStabProjects.Stability.ResultSlidingCurve)
            {
                application.MStabProjects.Result = result;
                isRunning = false;
                DataEventPublisher.AfterChange(this.application.MStabProjects.Geotechnics.CurrentWaternet, "PhreaticLine");

                DataEventPublisher.DataListModified(this.application.MStabProjects.Geotechnics.CurrentWaternet.WaternetLineList);
                DataEventPublisher.DataListModified(this.application.MStabProjects.Geotechnics.CurrentWaternet.HeadLineList);

                SlidingModel slidingData = new SlidingModel();
                Zone zone = new Zone();
                zone.MinimumSafetyCurve = application.MStabProjects.Stability.MinimumSafetyCurve;
                slidingData.SafetyZones.Add(zone);
                // The single zone becomes the current one; DisplayResult reads CurrentZone only
                // after checking that SafetyZones is not empty.
                slidingData.CurrentZone = slidingData.SafetyZones[0];

                application.MStabProjects.SlidingData = slidingData;

                // explicitly set the Running flag. Otherwise it still is true
                application.MStabProjects.Stability.ResultSlidingCurve.Running = false;
            }
        }

        /// <summary>
        /// Publishes the stored outcome. On success it signals changes to the sliding data and to
        /// the rest and safe profiles. It then selects the current zone's minimum safety curve, or
        /// the sliding data itself when no curve was found. The three failure outcomes each show an
        /// error box, and any other result value shows nothing. The message list is published in
        /// every case.
        /// </summary>
        public void DisplayResult()
        {
            if (application.MStabProjects.Result == CalculationResult.Success)
            {
                if (application.MStabProjects.SlidingData != null)
                {
                    DataEventPublisher.Changed(application.MStabProjects.SlidingData);
                    DataEventPublisher.AfterChange(application.MStabProjects, "RestProfile");
                    DataEventPublisher.AfterChange(application.MStabProjects, "SafeProfile");

                    if (application.MStabProjects.SlidingData.SafetyZones.Count > 0)
                    {
                        SlidingCurve curve = application.MStabProjects.SlidingData.CurrentZone.MinimumSafetyCurve;
                        if (curve != null)
                        {
                            DataEventPublisher.SelectionChanged(curve);
                        }
                        else
                        {
                            DataEventPublisher.SelectionChanged(application.MStabProjects.SlidingData);
                        }
                    }
                }
            }
            else if (application.MStabProjects.Result == CalculationResult.Failed)
            {
                MessageBox.Show("Run failed!", About.Product, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (application.MStabProjects.Result == CalculationResult.InternalError)
            {
                MessageBox.Show("Unexpected Error!", About.Product, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (application.MStabProjects.Result == CalculationResult.Aborted)
            {
                MessageBox.Show("User Aborted!", About.Product, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            DataEventPublisher.DataListModified(LogManager.Messages);
        }

        /// <summary>
        /// Runs the engine chosen for the project's calculation model on the calling thread and
        /// blocks until it finishes. The argument must match the model: a classic
        /// StabilityCalculation for Classic or the WTI StabilityCalculation for Bishop; it is not
        /// used for Wti2014. A model with none of these three values does nothing.
        /// </summary>
        public void PerformCalculation(ICalculation stabilityCalculation)
        {
            if (application.MStabProjects.Stability.CalculationModel == CalculationModel.Classic)
            {
                isRunning = true;
                DataEventPublisher.IsDataEventPublishStopped = true;
                XmlSerializer serializer = new XmlSerializer();
                // The classic engine takes the whole project as an XML string and returns its
                // output as a string, which ProcessResult hands to the project.
                string input = serializer.SerializeToString(application.MStabProjects);

                string output = null;

                StabilityCalculation xStabilityCalculation = (StabilityCalculation) stabilityCalculation;
                CalculationResult calculationResult = xStabilityCalculation.DoCalculate(input, out output);
            
                ProcessResult(calculationResult, output);
            }
            else if (application.MStabProjects.Stability.CalculationModel == CalculationModel.Bishop)
            {
                isRunning = true;
                DataEventPublisher.IsDataEventPublishStopped = true;

                var stabilityCalc = (StabilityCalculation2)stabilityCalculation;
                var calcres = stabilityCalc.RunCalculation(application.MStabProjects.Stability);
                ProcessStabilityModelResult(calcres, application.MStabProjects.Stability);
            }
            else if (application.MStabProjects.Stability.CalculationModel == CalculationModel.Wti2014)
            {
                isRunning = true;
                DataEventPublisher.IsDataEventPublishStopped = true;

                // GetTempFileName creates an empty file that receives the model XML; the same path
                // is read back below as the result, so the console writes its result over the
                // input.
                var tempFile = System.IO.Path.GetTempFileName();
                var xml = WTISerializer.Serialize(application.MStabProjects.Stability, false);
                System.IO.File.WriteAllText(tempFile, xml);

                var ownAssemblyInfo = new System.IO.FileInfo(GetType().Assembly.Location);
                // The console program must sit in a WTIStability folder beside this assembly. If
                // it is missing, the exception reaches StartExecution, which ends the run as an
                // internal error.
                var consoleExecutableLocation = (System.IO.Path.Combine(ownAssemblyInfo.DirectoryName, "WTIStability",
                                                                      "Quarovan.WTIStability.Console.exe"));
                if (!System.IO.File.Exists(consoleExecutableLocation))
                {
                    throw new Exception("File doesn't exist: " + consoleExecutableLocation);
                }
                var process = new Process();
                process.StartInfo.FileName = consoleExecutableLocation;
                // Quoted so that a temp path containing spaces arrives as one argument.
                process.StartInfo.Arguments = "\"" + tempFile + "\"";
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                process.Start();
                try
                {
                    process.WaitForExit();
                }
                catch (ThreadAbortException)
                {
                    // Abort stops the console as well; its file then holds no result.
                    process.Kill();
                    System.IO.File.Delete(tempFile);
                    throw;
                }

                // If the file is gone after the console exits, no result is read and neither
                // result handler runs.
                if (System.IO.File.Exists(tempFile))
                {
                    var resultXmlTextReader = System.IO.File.ReadAllText(tempFile);

                    StabilityAssessmentCalculationResult result = WTIDeserializer.DeserializeResult(resultXmlTextReader);
                    System.IO.File.Delete(tempFile);

                    application.MStabProjects.Stability.MinimumSafetyCurve = result.Curve;
                    // A run that found no slip plane writes no curve.
                    if (result.Curve != null)
                    {
                        application.MStabProjects.Stability.MinimumSafetyCurve.SafetyFactor = result.FactorOfSafety;
                    }

                    // The waternet lines are cleared before the result's lines are added, so they
                    // replace the previous ones instead of accumulating.
                    application.MStabProjects.Geotechnics.CurrentWaternet.ClearHeadlines();
                    application.MStabProjects.Geotechnics.CurrentWaternet.ClearWaternetLines();
                    application.MStabProjects.Geotechnics.CurrentWaternet.PhreaticLine = result.Waternet.PhreaticLine;
                    application.MStabProjects.Geotechnics.CurrentWaternet.WaternetLineList.AddRange(result.Waternet.WaternetLineList);
                    application.MStabProjects.Geotechnics.CurrentWaternet.HeadLineList.AddRange(result.Waternet.HeadLineList);

                    LogManager.Messages.AddRange(result.Messages);

                    // Calculated decides the outcome: true maps to Success and false to Failed,
                    // even when a curve was returned.
                    ProcessStabilityModelResult(result.Calculated ? CalculationResult.Success : CalculationResult.Failed, application.MStabProjects.Stability);
                }
            }
        }

        /// <summary>
        /// Copies the engine's moved grid into the slip circle's MovedSlipCircleGrid. All six keys
        /// must be present, and the bounds must be boxed doubles and the interval counts boxed
        /// ints, since unboxing requires the exact type. Otherwise a KeyNotFoundException or
        /// InvalidCastException is thrown.
        /// </summary>
        private void UpdateCalculationGrid(IDictionary<string, object> values)
        {
            SlipCircle slipCircle = application.MStabProjects.Stability.SlipCircle;
            SlipCircleGrid grid = slipCircle.MovedSlipCircleGrid;
            grid.GridXLeft = (double)values["XLeft"];
            grid.GridXRight = (double)values["XRight"];
            grid.GridZBottom = (double)values["ZBottom"];
            grid.GridZTop = (double)values["ZTop"];
            grid.ZIntervalNumber = (int)values["ZInterval"];
            grid.XIntervalNumber = (int)values["XInterval"];
            DataEventPublisher.Changed(grid);
            DataEventPublisher.DoRefreshView(null);
        }

        /// <summary>
        /// Callback the engine uses to push intermediate values. An identification of "Grid" with a
        /// dictionary updates the calculation grid, while "Grid" with anything else is ignored.
        /// Otherwise a double array is taken as a candidate slip curve, and any other value is
        /// ignored.
        /// </summary>
        public void SetCalculationValues(object identification, object values)
        {
            if (BindSupport.InvokeControl.InvokeRequired)
            {
                SetValuesDelegate setValuesDelegate = SetCalculationValues;
                BindSupport.InvokeControl.Invoke(setValuesDelegate, identification, values);
                return;
            }

            string internalId = identification as string;
            if (!string.IsNullOrWhiteSpace(internalId) &&  internalId == "Grid")
            {
                IDictionary<string, object> calculationGridValues =  values as IDictionary<string, object>;
                if (calculationGridValues != null)
                {
                    UpdateCalculationGrid(calculationGridValues);                    
                }
                return;
            }

            if (values is double[])
            {
                lock (this)
                {
                    // The array is read as x, z pairs followed by one safety factor. For example,
                    // [2.0, 5.0, 8.0, 3.0, 1.2] gives points (2, 0, 5) and (8, 0, 3) with factor
                    // 1.2.
                    double[] point = (double[])values;
                    double safetyFactor = point[point.Length - 1];
                        // last point characterises the curve fitness while optimizing 
                    if (safetyFactor < application.MStabProjects.Stability.ResultSlidingCurve.SafetyFactor)
                    {
                        application.MStabProjects.Stability.ResultSlidingCurve.Points.Clear();
                        for (int i = 0; i < point.Length - 1; i += 2)
                        {
                            application.MStabProjects.Stability.ResultSlidingCurve.Points.Add(
                                new GeometryPoint(point[i], 0, point[i + 1]));
                        }
                        application.MStabProjects.Stability.ResultSlidingCurve.SafetyFactor = safetyFactor;                        

                        DataEventPublisher.AfterChange(application.MStabProjects.Stability.ResultSlidingCurve);
                        DataEventPublisher.AfterChange(application.MStabProjects.Stability, "ResultSlidingCurve");
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty array whatever the identification.
        /// </summary>
        public object GetCalculationValues(object identification)
        {
            List<double> point = new List<double>();

            return point.ToArray();
        }

        /// <summary>
        /// Entry point for one calculation run, which blocks until the run finishes. For Wti2014 no
        /// engine object is created, so no callbacks are registered and no intermediate curves
        /// arrive.
        /// </summary>
        public void StartExecution()
        {
            IDisposable closeMe = null;
            ICalculation stabilityCalculation = null;

            try
            {
                isRunning = true;   
                
                switch (application.MStabProjects.Stability.CalculationModel)
                {
                    case CalculationModel.Classic:
                        stabilityCalculation = new StabilityCalculation();
                        break;
                    case CalculationModel.Bishop:
                        stabilityCalculation = new StabilityCalculation2();
                        break;
                    case CalculationModel.Wti2014:
                        stabilityCalculation = null;
                        break;
                }

                if (stabilityCalculation != null)
                {
                    stabilityCalculation.RegisterProgress(progressDelegate);

                    SetValuesDelegate setValues = SetCalculationValues;
                    stabilityCalculation.RegisterSetValues(setValues);

                    GetValuesDelegate getValues = GetCalculationValues;
                    stabilityCalculation.RegisterGetValues(getValues);
                }
                
                // The live curve is reset before the run to zero progress, running and no points.
                // It is then selected on the UI thread so the view follows it while intermediate
                // results arrive.
                application.MStabProjects.Stability.ResultSlidingCurve.Progress = 0;
                application.MStabProjects.Stability.ResultSlidingCurve.Running = true;
                application.MStabProjects.Stability.ResultSlidingCurve.SafetyFactor = double.MaxValue; // force first new result to be picked up
                application.MStabProjects.Stability.ResultSlidingCurve.Points.Clear();
                BindSupport.InvokeControl.Invoke((TaskDelegate)DataEventPublisher.SelectionChanged, application.MStabProjects.Stability.ResultSlidingCurve);

                application.MStabProjects.Messages.Clear();

                PerformCalculation(stabilityCalculation);                
            }
            catch (ThreadAbortException)
            {
                // Abort stops the calculation thread; the run ends as aborted.
                ProcessResult(CalculationResult.Aborted, null);
            }
            catch (Exception)
            {
                // A run that throws ends as an internal error; the calculation manager reports
                // the exception itself.
                ProcessResult(CalculationResult.InternalError, null);
                // Rethrows the original exception with its stack trace after the result has been
                // recorded.
                throw;
            }
            finally
            {
                // Disposes whichever engine was created if it is disposable, also after an abort
                // or exception; for Wti2014 it is null and nothing is disposed.
                closeMe = stabilityCalculation as IDisposable;
                if (closeMe != null)
                {
                    closeMe.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the flag that the start of a run sets and the result handlers clear.
        /// </summary>
        public bool IsRunning
        {
            get { return isRunning; }
        }

        public ProgressDelegate ProgressDelegate
        {
            get { return progressDelegate; }
            set { progressDelegate = value; }
        }

        /// <summary>
        /// Reports that no abort was requested.
        /// </summary>
        public bool IsCalculationAbort()
        {
            return false;
        }

        /// <summary>
        /// Matches the signature of ProcessResult so the method can re-invoke itself through
        /// Control.Invoke; the next delegate does the same for ProcessStabilityModelResult.
        /// </summary>
        private delegate void ProcessResultDelegate(CalculationResult result, string output);
        private delegate void ProcessStabilityModelResultDelegate(CalculationResult result, StabilityModel stabilityModel);

    }
}
