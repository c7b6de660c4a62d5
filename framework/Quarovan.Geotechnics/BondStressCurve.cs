namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A bond stress table of the soil model, which soils can refer to for nails.
    /// </summary>
    public class BondStressCurve
    {
    }
}
