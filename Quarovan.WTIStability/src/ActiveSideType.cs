namespace Quarovan.WTIStability
{
    /// <summary>
    /// The side of an Uplift-Van slip plane that holds the active circle.
    /// </summary>
    public enum ActiveSideType
    {
        Left,
        Right
    }
}
