namespace Quarovan.Geometry
{
    /// <summary>
    /// The kinds of basic geometry that the geometry editor inserts with clicks.
    /// </summary>
    public static class GeotechnicalGeometry
    {
        public enum BasicGeometryType
        {
            Point,
            GeometryCurve
        }
    }
}
