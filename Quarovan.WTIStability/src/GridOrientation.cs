namespace Quarovan.WTIStability
{
    /// <summary>
    /// The side of the dike the slip circle grid searches: inward (polder) or outward (river).
    /// </summary>
    public enum GridOrientation
    {
        Inwards,
        Outwards
    }
}
