namespace Quarovan.Geotechnics
{
    /// <summary>
    /// Which values of the stochastic input a reliability analysis uses: the distributions
    /// themselves, the design values derived from them, or the plain deterministic values.
    /// </summary>
    public enum ReliabilityAnalysisOption
    {
        Stohastic,
        DesignvalueMethod,
        Deterministic
    }
}
