namespace Quarovan.WTIStability
{
    /// <summary>
    /// The stress shown along the slices of a sliding curve.
    /// </summary>
    public enum StressMode
    {
        EffectiveStress
    }
}
