namespace Quarovan.Probabilistic
{
    /// <summary>
    /// Tells whether the deviation of a stochast is an absolute standard deviation or a
    /// coefficient of variation.
    /// </summary>
    public enum StochastDeviationType
    {
        Standard,
        Variation
    }
}
