/*
 * Wraps an existing validation result and ties it to one scenario of a dike location. It copies
 * the message type, text, subject, IDs, invalid properties and repairer. When selected or
 * repaired, it first makes that scenario current, unless changeScenario is false. Selection can
 * also be rerouted to a ScenarioSubject that holds the owning location.
 */
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Validation;

namespace Quarovan.AssessmentMechanism
{
    /// <summary>
    /// A ValidationResult for use on a Scenario
    /// </summary>
    public class ScenarioValidationResult : ValidationResult
    {
        private readonly ScenarioSubject reroutedSubject;
        private readonly AssessmentScenario scenario;
        private readonly bool changeScenario;
        private readonly DikeLocationInfo scenarioParent;

        public ScenarioValidationResult(IValidationResult originalResult, DikeLocationInfo scenarioParent,
                                        AssessmentScenario scenario, bool reRouteSelectionToScenarioOwner = false,
                                        bool changeScenario = true)
            : base(originalResult.MessageType, originalResult.Text, originalResult.Subject)
        {
            ID.AddRange(originalResult.ID);
            InvalidProperties.AddRange(originalResult.InvalidProperties);
            
            Repairer = originalResult.Repairer;

            this.scenarioParent = scenarioParent;
            this.scenario = scenario;
            this.changeScenario = changeScenario;

            // With rerouting on, selecting this result selects the owning location instead of the
            // original subject.
            if (reRouteSelectionToScenarioOwner)
            {
                reroutedSubject = new ScenarioSubject
                                      {
                                          ActualSelectedObject = scenarioParent
                                      };
            }
        }

        public override void Select()
        {
            if (changeScenario)
            {
                scenarioParent.CurrentScenario = scenario;
            }
            DataEventPublisher.SelectionChanged(reroutedSubject ?? Subject);
        }

        public override void Repair()
        {
            if (Repairer != null)
            {
                // The scenario is made current before repairing, so the repair acts on that
                // scenario's applied state; with no repairer nothing happens.
                if (changeScenario)
                {
                    scenarioParent.CurrentScenario = scenario;
                }
                base.Repair();
            }
        }

        protected override string GetSelectName()
        {
            if (Subject == null)
            {
                return "";
            }
            // Example: location text, a dash, the scenario name, a colon and the subject, such as
            // "Section 1 - Scenario A: Surface line".
            return string.Format("{0} - {1}: {2}", scenarioParent, scenario.Name, Subject);
        }
    }
}
