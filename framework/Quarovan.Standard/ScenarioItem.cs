namespace Quarovan.Standard
{
    /// <summary>
    /// One value of a scenario: the value the named property of the target has in that scenario.
    /// </summary>
    public class ScenarioItem<T>
    {
        public object Target { get; set; }

        public string Property { get; set; }

        public T Value { get; set; }

        public string Name { get; set; }

        public bool Visible { get; set; }

        /// <summary>
        /// The value the property had before the scenario was applied.
        /// </summary>
        internal object UnappliedValue { get; set; }

        internal object GetTargetValue()
        {
            return Target.GetType().GetProperty(Property).GetValue(Target, null);
        }

        internal void SetTargetValue(object value)
        {
            Target.GetType().GetProperty(Property).SetValue(Target, value, null);
        }
    }
}
