namespace Quarovan.WTIStability
{
    /// <summary>
    /// The search algorithm used to find the critical slip plane.
    /// </summary>
    public enum SearchAlgorithm
    {
        Grid,
        Genetic,
        LevenbergMarquardt,
        GeneticAndLevenbergMarquardt
    }
}
