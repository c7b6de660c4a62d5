namespace Quarovan.AssessmentMechanism
{
    /// <summary>
    /// A subject of a scenario. This subject can be clicked in the validationview.
    /// </summary>
    public class ScenarioSubject
    {
        public DikeLocationInfo ActualSelectedObject { get; set; }

        public override string ToString()
        {
            // Shown by the subject's location; throws when no object is set.
            return ActualSelectedObject.ToString();
        }
    }
}
