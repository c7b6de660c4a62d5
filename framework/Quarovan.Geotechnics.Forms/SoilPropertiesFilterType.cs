namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Which soil members the soil views show: all, or only cohesion and unit weight.
    /// </summary>
    public enum SoilPropertiesFilterType
    {
        All,
        CPhiOnly
    }
}
