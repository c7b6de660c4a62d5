namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A stress table of the soil model, which soils can refer to.
    /// </summary>
    public class StressCurve
    {
    }
}
