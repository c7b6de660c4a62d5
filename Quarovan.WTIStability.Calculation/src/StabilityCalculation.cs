/*
 * Runs a slope stability calculation for a StabilityModel. It picks a slice method (Bishop,
 * UpliftVan or Spencer) and loads the model's soil profile, waternet, surface line, loads and
 * constraints into a pre-processing object. It then gives the prepared calculation to a
 * sliding-curves processor, chosen by search algorithm and model option. That processor gets a
 * chain of validators and either re-evaluates a stored minimum curve or searches for a new one,
 * which is written back to the model. A missing valid curve or any exception gives
 * CalculationResult.Failed, and a private helper can write a curve's slice data to a text file as
 * fixed-width tables.
 */
using System;
using System.IO;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Standard;
using Quarovan.Standard.Language;
using Quarovan.Standard.Logging;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Holds no fields of its own, so each RunCalculation call builds fresh pre-processing,
    /// calculation and processor objects, and nothing carries over between runs.
    /// </summary>
    public class StabilityCalculation : Quarovan.Standard.Calculate.Calculation
    {
        /// <summary>
        /// Run the complete stability calculation for an StabilityModel
        /// </summary>
        public CalculationResult RunCalculation(StabilityModel stabilityModel)
        {
            // Any exception raised below is caught and turned into CalculationResult.Failed
            // without a log message. This includes the NotImplementedException from either
            // selector for an unsupported option.
            try
            {
                // The slice method is chosen before any pre-processing, so an unsupported model
                // option fails before any of the model's data is read.
                SlidingCurveCalculation stabilityCalculation = GetStabilityCalculation(stabilityModel.ModelOption);
                PreProcesStabilityCalculation preProcesStabilityCalculation = new PreProcesStabilityCalculation();
                preProcesStabilityCalculation.SetSoilProfile2D(stabilityModel.SoilProfile);
                // The cast assumes the model's profile is the concrete SoilProfile type; any other
                // type raises InvalidCastException, which the catch turns into a failed run.
                preProcesStabilityCalculation.SetPreConsolidationStress(((SoilProfile)stabilityModel.SoilProfile).PreconsolidationStresses);
                preProcesStabilityCalculation.SetMultiplicationFactorOnCPhi(stabilityModel.MultiplicationFactorsCPhiForUpliftList);
                preProcesStabilityCalculation.PreconsolidationStressModelFactor = stabilityModel.PreconsolidationStressModelFactor;
                // Called after the soil inputs are set but before the waternet, surface line and
                // loads are read from the model, so those reads see whatever state this update
                // leaves.
                stabilityModel.UpdateAutomaticDefinitions();
                preProcesStabilityCalculation.SetWaternet(stabilityModel.GeotechnicsData.CurrentWaternet);
                preProcesStabilityCalculation.SetSurfaceLine(stabilityModel.SurfaceLine2);
                preProcesStabilityCalculation.SetDegreeOfConsolidationLoads(stabilityModel.ConsolidationMatrix);
                preProcesStabilityCalculation.SetUniformLoads(stabilityModel.UniformLoads);
                // A default traffic load is added only when the model supplies no uniform loads at
                // all; a single supplied load of any type suppresses it.
                if (preProcesStabilityCalculation.UniformLoads.Count == 0)
                {
                    // Null comes back when either dike-top point is missing, and then no load is
                    // added.
                    UniformLoad trafficLoad = CreateTrafficLoad(stabilityModel.SurfaceLine2);
                    if (trafficLoad != null)
                    {
                        preProcesStabilityCalculation.UniformLoads.Add(trafficLoad);
                    }
                }
                preProcesStabilityCalculation.SetSlipPlaneConstraints(stabilityModel.SlipPlaneConstraints);
                // Started only once every input, including the optional traffic load, has been set
                // on the pre-processor.
                preProcesStabilityCalculation.StartPreProcessing();
                stabilityCalculation.PreProcessCalculation = preProcesStabilityCalculation;
                stabilityCalculation.Surface = stabilityModel.SurfaceLine2.Geometry;
                // The phreatic line and the unit weight of water come from the same current
                // waternet given to pre-processing, so both steps work on one waternet.
                stabilityCalculation.PhreaticLine = stabilityModel.GeotechnicsData.CurrentWaternet.PhreaticLine;
                stabilityCalculation.GammaWater = stabilityModel.GeotechnicsData.CurrentWaternet.UnitWeight;
                // Also builds a grid from the model, and throws for any search algorithm or model
                // option it does not handle.
                SlidingCurvesProcessor slidingCurvesProcessor = GetSlidingCurvesProcessor(stabilityModel);
                slidingCurvesProcessor.Initialize(stabilityModel);
                // Seven validators are appended after Initialize, each built from the model or its
                // geometry: slip plane constraints, the model itself, surface geometry, forbidden
                // lines, ascent, smoothness between slices and position below the surface line.
                slidingCurvesProcessor.SlidingCurveValidators.Add(new SlidingCurveValidator(stabilityModel.SlipPlaneConstraints));
                slidingCurvesProcessor.SlidingCurveValidators.Add(new StabilityModelSlidingCurveValidator(stabilityModel));
                slidingCurvesProcessor.SlidingCurveValidators.Add(new SlidingCurveWithGeometryValidator(stabilityModel.SurfaceLine2.Geometry));
                slidingCurvesProcessor.SlidingCurveValidators.Add(new IntersectsForbiddenLineValidation(stabilityModel.ForbiddenLinesList));
                slidingCurvesProcessor.SlidingCurveValidators.Add(new AscendingSlidingPlaneValidator());
                slidingCurvesProcessor.SlidingCurveValidators.Add(new SmoothSlidingPlaneValidator(stabilityModel.MaxAllowedAngleBetweenSlices, stabilityModel.RequiredForcePointsInSlices));
                slidingCurvesProcessor.SlidingCurveValidators.Add(new SlidingPlaneBelowSurfaceLineValidator(stabilityModel.SurfaceLine2.Geometry));
                slidingCurvesProcessor.Calculation = stabilityCalculation;

                // With OnlyMinimumSafetyCurve set and a stored curve present, only that curve's
                // safety factor is evaluated and MinimumSafetyCurve is left unchanged. Otherwise a
                // full search runs and its result, possibly null, replaces the stored curve.
                if (stabilityModel.OnlyMinimumSafetyCurve && stabilityModel.MinimumSafetyCurve != null)
                {
                    slidingCurvesProcessor.GetSafetyFactor(stabilityModel.MinimumSafetyCurve);
                }
                else
                {
                    stabilityModel.MinimumSafetyCurve = slidingCurvesProcessor.Calculate();
                }

                // When no minimum curve is known, the smoothness validator is the only one whose
                // evaluations are logged, which shows how candidate planes fared on the angle and
                // force-point checks.
                if (stabilityModel.MinimumSafetyCurve == null)
                {
                    foreach (var slidingCurveValidator in slidingCurvesProcessor.SlidingCurveValidators)
                    {
                        if (slidingCurveValidator is SmoothSlidingPlaneValidator)
                        {
                            ((SmoothSlidingPlaneValidator)slidingCurveValidator).LogEvaluations();
                        }
                    }
                }

                // Failure needs both a null minimum curve and a result safety factor still at
                // double.MaxValue; a null curve with any other safety factor still returns
                // Success. A null ResultSlidingCurve at this point raises an exception that the
                // catch turns into Failed.
                if (stabilityModel.MinimumSafetyCurve == null && stabilityModel.ResultSlidingCurve.SafetyFactor == double.MaxValue)
                {
                    // The error text is looked up by the key NoValidSlipCircles for this object
                    // and added to the log before returning.
                    var logMessage = new LogMessage(LogMessageType.Error, this, LocalizationManager.GetTranslatedText(this, "NoValidSlipCircles"));
                    LogManager.Add(logMessage);
                    return CalculationResult.Failed;
                }
                else
                {
                    return CalculationResult.Success;
                }
            }
            catch(Exception)
            {
                return CalculationResult.Failed;
            }
            
        }

        /// <summary>
        /// Picks the slice method per model: Bishop, UpliftVan or Spencer; any other option throws.
        /// </summary>
        public SlidingCurveCalculation GetStabilityCalculation(ModelOptions option)
        {
            // Returns a new instance on each call. These three options are also the only ones
            // GetSlidingCurvesProcessor handles, so both switches need a matching case when an
            // option is added.
            switch (option)
            {
                case ModelOptions.UpliftVan:
                    return new UpliftVanCalculation();
                case ModelOptions.Bishop:
                    return new BishopCalculation();
                case ModelOptions.Spencer:
                    return new SpencerCalculation();
                default:
                    throw new NotImplementedException(option.ToString());
            }
        }

        /// <summary>
        /// Builds a crest traffic load spanning from the smaller to the larger x of the two
        /// dike-top points, so it works whichever side the river lies on. For example, river top
        /// x=12 and polder top x=4 give XStart 4 and XEnd 12. The magnitude is fixed at 13.3.
        /// </summary>
        private UniformLoad CreateTrafficLoad(SurfaceLine2 surfaceLine)
        {
            // Both dike-top points must be defined; if either is missing the method returns null.
            if ((surfaceLine.IsDefined(CharacteristicPointType.DikeTopAtRiver) && surfaceLine.IsDefined(CharacteristicPointType.DikeTopAtPolder)))
            {
                GeometryPoint riverPoint = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver);
                GeometryPoint polderPoint = surfaceLine.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder);

                UniformLoad trafficLoad = new UniformLoad
                {
                    XStart = Math.Min(riverPoint.X, polderPoint.X),
                    XEnd = Math.Max(riverPoint.X, polderPoint.X),
                    Magnitude = 13.3,
                    LoadType = UniformLoad.LoadTypeEnum.TrafficLoad
                };
                return trafficLoad;
            }

            return null;
        }


        /// <summary>
        /// Writes four fixed-width tables of a curve's slices, numbered from 1: geometry, stresses,
        /// pore pressures and interslice forces. Only the bottom and top angles are multiplied by
        /// Constants.RadianToDegree; every other value, including Phi and the interslice force
        /// angles, is printed as stored.
        /// </summary>
        private void DoDumpMinimumSlidingCurve(SlidingCurve MinimumSafetyCurve)
        {
            #region Resultaten van de minimum berekening weggeschreven
            int i = 0;
            int n = 0;
            double RadToDegree = Constants.RadianToDegree;
            n = MinimumSafetyCurve.Slices.Count;

            // The relative path resolves against the current working directory, and an existing
            // file of that name is overwritten.
            var writer = new StreamWriter("testSpencer.txt");

            writer.WriteLine("Slice| X-coor |  Y-bot |  Y-top |  Width | Angle  | Angle  |Arc.len.|Cohesion|");
            writer.WriteLine("     |   [m]  |   [m]  |   [m]  |   [m]  | bottom |  top   |   [m]  | [kN/m2]|");
            writer.WriteLine("-----|--------|--------|--------|--------|--------|--------|--------|--------|");
            for (i = 0; i < n; i++)
            {
                Slice slice = MinimumSafetyCurve.Slices[i];
                // Each {n,7:0.00} field right-aligns a value in seven characters with two
                // decimals; for example, 3.14159 prints as three spaces followed by 3.14.
                writer.WriteLine("{0,4:0} |{1,7:0.00} |{2,7:0.00} |{3,7:0.00} |{4,7:0.00} |{5,7:0.00} |{6,7:0.00} |{7,7:0.00} |{8,7:0.00} |",
                    i + 1, slice.XCenter, slice.ZCenterBottom, slice.ZCenterTop, slice.Width, (slice.BottomAngle * RadToDegree), slice.TopAngle * RadToDegree, slice.ArcLength, slice.Cohesion);
            }
            writer.WriteLine("      ");
            writer.WriteLine("      ");
            writer.WriteLine("      ");
            writer.WriteLine("Slice|  Phi   | Sw surf| Fw hor.| Fw ver.| Weight | S-tot. | S-eff. |Sw-hydro|");
            writer.WriteLine("     | degree | [kN/m2]|  [kN]  |  [kN]  |   [kN] | [kN/m2]| [kN/m2]| [kN/m2]|");
            writer.WriteLine("-----|--------|--------|--------|--------|--------|--------|--------|--------|");
            for (i = 0; i < n; i++)
            {
                Slice slice = MinimumSafetyCurve.Slices[i];
                writer.WriteLine("{0,4:0} |{1,7:0.00} |{2,7:0.00} |{3,7:0.00} |{4,7:0.00} |{5,7:0.00} |{6,7:0.00} |{7,7:0.00} |{8,7:0.00} |",
                   i + 1,
                   slice.Phi,
                   slice.PoreOnSurface,
                   slice.HPoreOnSurface,
                   slice.VPoreOnSurface,
                   slice.Weight,
                   slice.TotalStress,
                   slice.EffectiveStress,
                   slice.HydrostaticPorePressure);
            }
            writer.WriteLine("      ");
            writer.WriteLine("      ");
            writer.WriteLine("      ");
            writer.WriteLine("Slice| Sw-extr| Sw tot.|S shear |");
            writer.WriteLine("     | [kN/m2]| [kN/m2]| [kN/m2]|");
            writer.WriteLine("-----|--------|--------|--------|");
            for (i = 0; i < n; i++)
            {
                Slice slice = MinimumSafetyCurve.Slices[i];
                writer.WriteLine("{0,4:0} |{1,7:0.00} |{2,7:0.00} |{3,7:0.00} |",
                  i + 1,
                  slice.ExcessPorePressure,
                  slice.TotalPorePressure,
                  slice.ShearStress);
            }
            writer.WriteLine("      ");
            writer.WriteLine("      ");
            writer.WriteLine("      ");
            // Each side lists the interslice force magnitude, its angle and the y coordinate of
            // its application point.
            writer.WriteLine("     | Interslice force  LEFT   | Interslice force  RIGHT  |");
            writer.WriteLine("Slice|  Force |  Angle |ap.point|  Force |  Angle |ap.point|");
            writer.WriteLine("     |  [kN]  |  [deg] |  [m]   |  [kN]  |  [deg] |  [m]   |");
            writer.WriteLine("-----|--------|--------|--------|--------|--------|--------|");
            for (i = 0; i < n; i++)
            {
                Slice slice = MinimumSafetyCurve.Slices[i];
                writer.WriteLine("{0,4:0} |{1,7:0.00} |{2,7:0.00} |{3,7:0.00} |{4,7:0.00} |{5,7:0.00} |{6,7:0.00} |",
                  i + 1,
                  slice.LeftForce,
                  slice.LeftForceAngle,
                  slice.LeftForceY,
                  slice.RightForce,
                  slice.RightForceAngle,
                  slice.RightForceY);
            }
            writer.Close();
            #endregion
        }

        /// <summary>
        /// Creates and fills a calculation grid from the model before any branching, so the grid is
        /// built for every combination, including those that then throw.
        /// </summary>
        private SlidingCurvesProcessor GetSlidingCurvesProcessor(StabilityModel stabilityModel)
        {
            var rtoCalculationGrid = new RTOCalculationgrid(stabilityModel);
            rtoCalculationGrid.CreateGrid(stabilityModel);
            // Selection is two-level, first by search algorithm and then by model option. Across
            // all four algorithms, Spencer always gets a GeneticAlgorithmFreePlaneCalculation
            // whose step sequence is set explicitly.
            if (stabilityModel.SearchAlgorithm == SearchAlgorithm.Genetic)
            {
                switch (stabilityModel.ModelOption)
                {
                    case ModelOptions.UpliftVan:
                        return new GeneticAlgorithmDualCircleCalculation(stabilityModel);
                    case ModelOptions.Bishop:
                        // Bishop variants here and in the LM branches receive only the model's
                        // slip circle rather than the whole model.
                        return new GeneticAlgorithmSingleCircleCalculation(stabilityModel.SlipCircle);
                    case ModelOptions.Spencer:
                        // Spencer always uses the free-plane search; its sequence is cleared and
                        // refilled so only the steps for this algorithm run, here a single genetic
                        // search.
                        var calc = new GeneticAlgorithmFreePlaneCalculation(stabilityModel);
                        calc.CalculationSequence.Clear();
                        calc.CalculationSequence.Add(SearchAlgorithm.Genetic);
                        calc.IsLMCalculation = false;
                        return calc;
                    default:
                        throw new NotImplementedException("SlidingCurvesCalculator " + stabilityModel.ModelOption);
                }
            }
            else if (stabilityModel.SearchAlgorithm == SearchAlgorithm.Grid)
            {
                switch (stabilityModel.ModelOption)
                {
                    case ModelOptions.UpliftVan:
                        // The grid calculators for UpliftVan and Bishop are the only ones built
                        // without the stability model; only the Bishop one takes the slip circle.
                        return new ControlUpliftcalculation();
                    case ModelOptions.Bishop:
                        return new ControlBishopCalculation(stabilityModel.SlipCircle);
                    case ModelOptions.Spencer:
                        // For Spencer the grid option has no own variant and runs the same single
                        // genetic search as the genetic option.
                        var calc = new GeneticAlgorithmFreePlaneCalculation(stabilityModel);
                        calc.CalculationSequence.Clear();
                        calc.CalculationSequence.Add(SearchAlgorithm.Genetic);
                        calc.IsLMCalculation = false;
                        return calc;
                    default:
                        throw new NotImplementedException("SlidingCurvesCalculator " + stabilityModel.ModelOption);
                }
            }
            
            else if (stabilityModel.SearchAlgorithm == SearchAlgorithm.LevenbergMarquardt)
            {
                switch (stabilityModel.ModelOption)
                {
                    case ModelOptions.UpliftVan:
                        return new LevenbergMarquardtDualCircleCalculation(stabilityModel);
                    case ModelOptions.Bishop:
                        return new LevenbergMarquardtSingleCircleCalculation(stabilityModel.SlipCircle);
                    case ModelOptions.Spencer:
                        // Spencer with LM alone runs a sequence holding just the LM step, and this
                        // is the only branch that sets IsLMCalculation to true.
                        var calc = new GeneticAlgorithmFreePlaneCalculation(stabilityModel);
                        calc.CalculationSequence.Clear();
                        calc.CalculationSequence.Add(SearchAlgorithm.LevenbergMarquardt);
                        calc.IsLMCalculation = true;
                        return calc;
                    default:
                        throw new NotImplementedException("SlidingCurvesCalculator " + stabilityModel.ModelOption);
                }
            }
            else if (stabilityModel.SearchAlgorithm == SearchAlgorithm.GeneticAndLevenbergMarquardt)
            {
                switch (stabilityModel.ModelOption)
                {
                    // For circular models this option uses the Levenberg-Marquardt calculator
                    // directly, the same as the Levenberg-Marquardt-only option; the genetic then
                    // LM order applies to Spencer only.
                    case ModelOptions.UpliftVan:
                        return new LevenbergMarquardtDualCircleCalculation(stabilityModel);
                    case ModelOptions.Bishop:
                        return new LevenbergMarquardtSingleCircleCalculation(stabilityModel.SlipCircle);
                    case ModelOptions.Spencer:
                        //Set multiple calculations: first genetic search, then LM
                        var calc = new GeneticAlgorithmFreePlaneCalculation(stabilityModel);
                        calc.CalculationSequence.Clear();
                        calc.CalculationSequence.Add(SearchAlgorithm.Genetic);
                        // The order of the two entries sets the order of the steps: the genetic
                        // search runs first, then the LM step.
                        calc.CalculationSequence.Add(SearchAlgorithm.LevenbergMarquardt);
                        // Stays false because the sequence starts with a genetic search, even
                        // though LM follows it.
                        calc.IsLMCalculation = false;
                        return calc;
                    default:
                        throw new NotImplementedException("SlidingCurvesCalculator " + stabilityModel.ModelOption);
                }
            }
            // Reached for any search algorithm other than the four handled above.
            throw new NotImplementedException("SlidingCurvesCalculator " + stabilityModel.SearchAlgorithm);
        }
    }
}
