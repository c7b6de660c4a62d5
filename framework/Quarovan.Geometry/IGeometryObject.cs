namespace Quarovan.Geometry
{
    /// <summary>
    /// An object that is part of, or drawn on, a geometry.
    /// </summary>
    public interface IGeometryObject
    {
        string Name { get; set; }
    }
}
