namespace Quarovan.Geotechnics
{
    /// <summary>
    /// Which values of the stochastic input a reliability analysis uses: the distributions
    /// themselves, or the design values derived from them (value analysis).
    /// </summary>
    public enum ReliabilityAnalysisOption
    {
        Stohastic,
        ValueAnalysis
    }
}
