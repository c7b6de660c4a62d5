using System.Collections.Generic;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A model that keeps its own objects in step with a geometry; registered per geometry type
    /// in GeometryData.GeometryBuilderListenersList. The geometry tells it what its edits did.
    /// </summary>
    public interface IGeometryBuilderListeners
    {
        /// <summary>
        /// Surfaces that the geometry made and that take the place of none of its former ones.
        /// </summary>
        bool CreateGeometryObject(List<IGeometryObject> geometryList, IGeometryObject identifierObject);

        /// <summary>
        /// The new surface reassignmentObject lies where the former surface sender lay.
        /// </summary>
        void ReassignModelObjects(IGeometryObject sender, IGeometryObject reassignmentObject);

        /// <summary>
        /// Surfaces that are no longer in the geometry.
        /// </summary>
        void DeleteGeometryListenerObjects(List<IGeometryObject> aGeometryList);

        /// <summary>
        /// Adds the point to the listener's own object that the user picked, such as a slip plane;
        /// true when it is one.
        /// </summary>
        bool AddPoint(GeometryPoint addedPoint, IGeometryObject hilightedObject);

        /// <summary>
        /// An object of the geometry, such as a point, has changed.
        /// </summary>
        void UpdateGeometryObject(object aSender);
    }
}
