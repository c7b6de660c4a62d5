namespace Quarovan.Geometry
{
    /// <summary>
    /// A model that keeps its own objects in step with a geometry; registered per geometry type
    /// in GeometryData.GeometryBuilderListenersList.
    /// </summary>
    public interface IGeometryBuilderListeners
    {
    }
}
