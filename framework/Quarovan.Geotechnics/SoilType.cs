namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The kind of soil.
    /// </summary>
    public enum SoilType
    {
        Sand,
        Clay,
        Peat,
        GravelyClay,
        Rock
    }
}
