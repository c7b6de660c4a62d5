namespace Quarovan.Probabilistic
{
    /// <summary>
    /// The probability distribution of a stochast.
    /// </summary>
    public enum DistributionType
    {
        Deterministic,
        Normal,
        LogNormal
    }
}
