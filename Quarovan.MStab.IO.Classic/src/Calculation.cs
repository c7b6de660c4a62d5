/*
 * Reads the calculation settings of an open classic M-Stab model, identified by an integer handle,
 * into a WTIStability.StabilityModel. GetCalculation first fetches nine settings records through
 * GetClassicMStab, each into a null local passed by ref. Only then does it copy their fields onto
 * the model: general model options, slice count and search settings, zone-area factors and genetic
 * algorithm options. The slice selection reads ModelOption back after the general section sets it,
 * so that section must run first.
 */
namespace Quarovan.MStab.IO.Classic
{
    /// <summary>
    /// Has no fields, so GetCalculation keeps no state between calls; the handle and the target
    /// model are its only inputs.
    /// </summary>
    internal class Calculation
    {
        /// <summary>
        ///     Gets all calcultion properties from mstab.
        /// </summary>
        /// <param name="handle">Reference to mstab model file.</param>
        /// <param name="stabilityModel">StabilityModel reference</param>
        public void GetCalculation(int handle, WTIStability.StabilityModel stabilityModel)
        {
            // Only CalculationException is caught and then ignored. Fields assigned before the
            // throw stay on stabilityModel and later ones keep their prior values, so the model
            // can end up partly updated.
            try
            {
                // Calculation setttings
                ClassicMStabFunctionDefinitions.MStabRequestedCircleSlices requestedCircleSlices = null;
                // Every record is fetched before any assignment, so a read that throws
                // CalculationException leaves stabilityModel untouched.
                GetClassicMStab.GetClassicRequestedCircleSlices(handle, ref requestedCircleSlices);
                ClassicMStabFunctionDefinitions.MStabRequestedLiftSlices requestedLiftSlices = null;
                GetClassicMStab.GetClassicRequestedLiftSlices(handle, ref requestedLiftSlices);
                ClassicMStabFunctionDefinitions.MStabRequestedSpencerSlices requestedSpencerSlices = null;
                GetClassicMStab.GetClassicRequestedSpencerSlices(handle, ref requestedSpencerSlices);
                ClassicMStabFunctionDefinitions.MStabMinimalRequiredCircleDepth minimumRequiredCircleDepth = null;
                GetClassicMStab.GetClassicMinimumRequiredCircleDepth(handle, ref minimumRequiredCircleDepth);
                ClassicMStabFunctionDefinitions.MStabStartValueSafetyFactor startSafetyFactor = null;
                GetClassicMStab.GetClassicStartSafetyFactor(handle, ref startSafetyFactor);
                ClassicMStabFunctionDefinitions.MStabNewZonePlotData plotData = null;
                GetClassicMStab.GetClassicPlotData(handle, ref plotData);
                ClassicMStabFunctionDefinitions.MStabModel model = null;
                GetClassicMStab.GetClassicModel(handle, ref model);
                ClassicMStabFunctionDefinitions.MStabCalculationOptions calcOptions = null;
                GetClassicMStab.GetClassicCalculationOptions(handle, ref calcOptions);
                ClassicMStabFunctionDefinitions.MStabGeneticAlgorithmOptions geneticAlgorithmOptions = null;
                GetClassicMStab.GetClassicGeneticAlgorithmOptions(handle, ref geneticAlgorithmOptions);

                // General information
                stabilityModel.ModelOption = (Geotechnics.ModelOptions) model.calcType;
                // The stored number is mapped case by case instead of cast; for example 3 gives
                // Bishop, while 0 or any value above 6 matches no case and leaves the model's
                // previous default strength unchanged.
                switch (model.defaulStrength)
                {
                    case 1:
                        stabilityModel.DefaultShearStrengthModel = Geotechnics.ShearStrengthModel.SHANSEP;
                        break;
                    case 2:
                        stabilityModel.DefaultShearStrengthModel = Geotechnics.ShearStrengthModel.SuCalc;
                        break;
                    case 3:
                        stabilityModel.DefaultShearStrengthModel = Geotechnics.ShearStrengthModel.Bishop;
                        break;
                    case 4:
                        stabilityModel.DefaultShearStrengthModel = Geotechnics.ShearStrengthModel.BishopBяrenbrock;
                        break;
                    case 5:
                        stabilityModel.DefaultShearStrengthModel = Geotechnics.ShearStrengthModel.BishopBяrenbrockM1;
                        break;
                    case 6:
                        stabilityModel.DefaultShearStrengthModel = Geotechnics.ShearStrengthModel.BishopBяrenbrockM2;
                        break;
                }
                // These flags are copied straight from the model record with no conversion.
                stabilityModel.HasZonePlot = model.zonePlot;
                stabilityModel.HasNails = model.nails;
                stabilityModel.IsReliability = model.probabilistic;
                stabilityModel.HasGeotextile = model.geoTextile;
                // Only the stored value 2 selects the design value method; 0, 1 or any other
                // number gives Deterministic.
                stabilityModel.DefaultInputModeAnalysisOption = model.defaultInputValues==2 ? Geotechnics.ReliabilityAnalysisOption.DesignvalueMethod : Geotechnics.ReliabilityAnalysisOption.Deterministic; ;
                // A true globalMeasurements flag gives Metric and false gives SI.
                stabilityModel.Measurement = (model.globalMeasurements) ? Geotechnics.Measurement.Metric : Geotechnics.Measurement.SI;

                // Calculation settings
                if ((stabilityModel.ModelOption == Geotechnics.ModelOptions.Bishop) || (stabilityModel.ModelOption == Geotechnics.ModelOptions.HorizontalBalance))
                {
                    // The Bishop and HoriZon models use the circle slice count. Spencer uses its
                    // own count, and every remaining model, Uplift-Van included, falls back to the
                    // lift slice count.
                    stabilityModel.RequestedNumberOfSlices = requestedCircleSlices.StriveCircle;
                }
                else if (stabilityModel.ModelOption == Geotechnics.ModelOptions.Spencer)
                {
                    stabilityModel.RequestedNumberOfSlices = requestedSpencerSlices.striveSpencer;
                }
                else
                {
                    stabilityModel.RequestedNumberOfSlices = requestedLiftSlices.striveLift;
                }
                stabilityModel.MoveGrid = calcOptions.moveCalcGridOn;
                // The search algorithm and probabilistic type are plain numeric casts, so a number
                // with no matching enum member is kept as an unnamed enum value rather than
                // rejected.
                stabilityModel.SearchAlgorithm = (WTIStability.SearchAlgorithm)calcOptions.searchAlgorithm;
                stabilityModel.ProbabilisticCalculationType = (WTIStability.ProbabilisticCalculationType)calcOptions.probCalculationType;
                // Only the minimum depth of the slip plane constraints is set here; other
                // constraint values are left as they were.
                stabilityModel.SlipPlaneConstraints.SlipPlaneMinDepth = minimumRequiredCircleDepth.minimalRequiredDepth;
                stabilityModel.StartValueSafetyFactor = startSafetyFactor.startValueSafetyFactor;

                // Zone_Areas
                stabilityModel.ZoneAreas.RemoldingFactor = plotData.remoldingFactor;
                stabilityModel.ZoneAreas.SchematizationFactor = plotData.schematizationFactor;

                // End section friction is set to false on every import, whatever the file holds.
                stabilityModel.IsEndSectionFrictionUsed = false;

                // GA default input parameters
                stabilityModel.GeneticAlgorithmOptions.PopulationCount = geneticAlgorithmOptions.populationCount;
                stabilityModel.GeneticAlgorithmOptions.EliteCount = geneticAlgorithmOptions.eliteCount;
                stabilityModel.GeneticAlgorithmOptions.GenerationCount = geneticAlgorithmOptions.generationCount;
                // The cross-over and mutation fractions are copied exactly as stored, with no
                // check here on their range or on what they sum to.
                stabilityModel.GeneticAlgorithmOptions.CrossOverScatterFraction = geneticAlgorithmOptions.crossOverScatterFraction;
                stabilityModel.GeneticAlgorithmOptions.CrossOverSinglePointFraction = geneticAlgorithmOptions.crossOverSinglePointFraction;
                stabilityModel.GeneticAlgorithmOptions.CrossOverDoublePointFraction = geneticAlgorithmOptions.crossOverDoublePointFraction;
                stabilityModel.GeneticAlgorithmOptions.MutationJumpFraction = geneticAlgorithmOptions.mutationJumpFraction;
                stabilityModel.GeneticAlgorithmOptions.MutationCreepFraction = geneticAlgorithmOptions.mutationCreepFraction;
                stabilityModel.GeneticAlgorithmOptions.MutationInverseFraction = geneticAlgorithmOptions.mutationInverseFraction;
                stabilityModel.GeneticAlgorithmOptions.MutationRate = geneticAlgorithmOptions.mutationRate;
                stabilityModel.GeneticAlgorithmOptions.MutationCreepReduction = geneticAlgorithmOptions.mutationCreepReduction;
                // The seed is fixed at 1 rather than read from geneticAlgorithmOptions, so every
                // imported model gets the same seed.
                stabilityModel.GeneticAlgorithmOptions.Seed = 1;
            }
            catch (CalculationException)
            { }
        }
    }
}
