namespace Quarovan.WTIStability
{
    /// <summary>
    /// Whether automatically generated slip planes are placed high or low in the dike.
    /// </summary>
    public enum SlipPlanePosition
    {
        High,
        Low
    }
}
