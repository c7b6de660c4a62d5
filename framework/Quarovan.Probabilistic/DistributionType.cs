namespace Quarovan.Probabilistic
{
    /// <summary>
    /// The probability distribution of a stochast.
    /// </summary>
    public enum DistributionType
    {
        Deterministic,
        Normal,
        LogNormal,

        /// <summary>
        /// Uniform between mean - sqrt(3) sigma and mean + sqrt(3) sigma.
        /// </summary>
        Rectangular,

        /// <summary>
        /// Symmetric triangle around the mean, from mean - sqrt(6) sigma to mean + sqrt(6) sigma.
        /// </summary>
        Triangular
    }
}
