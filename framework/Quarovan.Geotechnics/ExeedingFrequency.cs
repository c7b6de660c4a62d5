namespace Quarovan.Geotechnics
{
    /// <summary>
    /// How often the design water level is exceeded.
    /// </summary>
    public enum ExeedingFrequency
    {
        Frequency1on10Years,
        Frequency1on100Years,
        Frequency1on1000Years,
        Frequency1on10000Years
    }
}
