namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// Which soil surfaces, and which of their labels, a view shows.
    /// </summary>
    public interface ISoilGeometryViewSettings
    {
        bool AreSoilSurfacesVisible { get; set; }

        bool AreSoilSurfaceLabelsOn { get; set; }

        bool AreSoilSurfaceMaterialLabelsOn { get; set; }

        bool AreGeometrySurfaceNameLabelsOn { get; set; }
    }
}
