namespace Quarovan.WTIStability
{
    /// <summary>
    /// The side of the dike whose stability the safety zones are determined for.
    /// </summary>
    public enum StabilityCalculationSide
    {
        Left,
        Right
    }
}
