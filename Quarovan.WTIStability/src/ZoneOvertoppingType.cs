namespace Quarovan.WTIStability
{
    /// <summary>
    /// Whether the zone plot counts overtopping of the dike in its standard (zone 1 and 2) check.
    /// </summary>
    public enum ZoneOvertoppingType
    {
        OvertoppingInlusive,
        OvertoppingExclusive
    }
}
