namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// Which parts of a geometry, and which of their labels, the geometry view shows.
    /// </summary>
    public class GeometryViewSettings
    {
        public GeometryViewSettings()
        {
            AreGeometryPointsVisible = true;
            AreGeometryCurvesVisible = true;
            AreGeometrySurfaceVisible = true;
        }

        public bool AreGeometryPointsVisible { get; set; }

        public bool AreGeometryCurvesVisible { get; set; }

        public bool AreGeometrySurfaceVisible { get; set; }

        public bool IsGeometryPointLabelsOn { get; set; }

        public bool IsGeometryCurveLabelsOn { get; set; }

        public bool IsGeometrySurfaceLabelsOn { get; set; }
    }
}
