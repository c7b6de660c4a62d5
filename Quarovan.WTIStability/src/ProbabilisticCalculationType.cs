namespace Quarovan.WTIStability
{
    /// <summary>
    /// How a reliability calculation treats the stochastic input: fully probabilistic, or
    /// deterministic with design values.
    /// </summary>
    public enum ProbabilisticCalculationType
    {
        Probabilistic,
        DeterministicDesign
    }
}
