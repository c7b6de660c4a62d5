namespace Quarovan.Geotechnics
{
    /// <summary>
    /// Whether the soil is described by a 1D profile or by a 2D geometry.
    /// </summary>
    public enum SoilGeometryType
    {
        SoilGeometry1D,
        SoilGeometry2D
    }
}
