namespace Quarovan.Probabilistic
{
    /// <summary>
    /// Process-wide switch between the deterministic and the reliability view of the input.
    /// </summary>
    public static class ReliabilityView
    {
        public static bool IsReliability { get; set; }
    }
}
