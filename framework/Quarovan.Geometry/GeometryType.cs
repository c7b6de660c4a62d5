namespace Quarovan.Geometry
{
    /// <summary>
    /// The kinds of geometry that builder listeners register for.
    /// </summary>
    public enum GeometryType
    {
        DefaultGeometry
    }
}
