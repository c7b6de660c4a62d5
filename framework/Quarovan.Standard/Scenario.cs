using System.Collections.Generic;
using System.Linq;

namespace Quarovan.Standard
{
    /// <summary>
    /// A set of property values that can be put on their objects (Apply) and taken off again
    /// (Unapply), so that one model can be calculated for several scenarios.
    /// </summary>
    public class Scenario<T>
    {
        private readonly List<ScenarioItem<T>> scenarioItems = new List<ScenarioItem<T>>();

        public IList<ScenarioItem<T>> ScenarioItems
        {
            get { return scenarioItems; }
        }

        public virtual List<T> Values
        {
            get { return scenarioItems.Select(item => item.Value).ToList(); }
        }

        public void AddScenarioItem(object target, string property, T value, string name, bool visible = true)
        {
            scenarioItems.Add(new ScenarioItem<T>
            {
                Target = target,
                Property = property,
                Value = value,
                Name = name,
                Visible = visible
            });
        }

        /// <summary>
        /// Sets each item's value on its target, keeping the value it replaces for Unapply.
        /// </summary>
        public void Apply()
        {
            foreach (ScenarioItem<T> item in scenarioItems)
            {
                item.UnappliedValue = item.GetTargetValue();
                item.SetTargetValue(item.Value);
            }
        }

        /// <summary>
        /// Gives each target back the value it had before Apply, last item first.
        /// </summary>
        public void Unapply()
        {
            for (int i = scenarioItems.Count - 1; i >= 0; i--)
            {
                scenarioItems[i].SetTargetValue(scenarioItems[i].UnappliedValue);
            }
        }

        /// <summary>
        /// Takes the targets' current values into the items, keeping edits made while applied.
        /// </summary>
        public void Synchronize()
        {
            foreach (ScenarioItem<T> item in scenarioItems)
            {
                item.Value = (T)item.GetTargetValue();
            }
        }
    }
}
