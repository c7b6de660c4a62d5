namespace Quarovan.Mathematics
{
    /// <summary>
    /// Where a point lies relative to a polygon.
    /// </summary>
    public enum PointInPolygon
    {
        InsidePolygon,
        OnPolygonEdge,
        Outside
    }
}
