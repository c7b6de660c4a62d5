namespace Quarovan.Probabilistic
{
    /// <summary>
    /// Process-wide switch between the deterministic and the reliability view of the input.
    /// </summary>
    public static class ReliabilityView
    {
        public static bool IsReliability { get; set; }

        /// <summary>
        /// Whether the program designs (shows design values) rather than assesses.
        /// </summary>
        public static bool IsDesign { get; set; }
    }
}
