using System.Linq;
using Quarovan.Standard;
using Quarovan.Standard.Logging;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Runs the inward macro-stability calculation of a model and gathers its assessment result.
    /// </summary>
    public class StabilityInwardsCalculation
    {
        /// <summary>
        /// The model keeps its MinimumSafetyCurve: a later run with OnlyMinimumSafetyCurve set
        /// re-evaluates that curve. ZValue is the limit state of a reliability run: the model
        /// uncertainty parameter times the factor of safety, less 1.
        /// </summary>
        public StabilityAssessmentCalculationResult Execute(StabilityModel model)
        {
            int messageCount = LogManager.Messages.Count();
            CalculationResult calculationResult = new StabilityCalculation().RunCalculation(model);

            var result = new StabilityAssessmentCalculationResult
            {
                Calculated = calculationResult == CalculationResult.Success && model.MinimumSafetyCurve != null,
                Curve = model.MinimumSafetyCurve,
                Waternet = model.GeotechnicsData.CurrentWaternet,
                Location = model.Location
            };
            result.FactorOfSafety = result.Calculated ? model.MinimumSafetyCurve.SafetyFactor : double.NaN;
            result.ZValue = model.ModelUncertaintyParameter * result.FactorOfSafety - 1;
            result.Messages.AddRange(LogManager.Messages.Skip(messageCount));
            return result;
        }
    }
}
