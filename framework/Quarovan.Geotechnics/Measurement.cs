namespace Quarovan.Geotechnics
{
    /// <summary>
    /// Whether the model's measurements are global (Metric) or local (SI), as chosen in the model
    /// options and stored in classic model files.
    /// </summary>
    public enum Measurement
    {
        Metric,
        SI
    }
}
