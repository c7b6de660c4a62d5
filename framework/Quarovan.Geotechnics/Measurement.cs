namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The system of units used to show values.
    /// </summary>
    public enum Measurement
    {
        Metric,
        Imperial
    }
}
