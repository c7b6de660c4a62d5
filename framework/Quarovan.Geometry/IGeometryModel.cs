namespace Quarovan.Geometry
{
    /// <summary>
    /// A model of geometry objects that the geometry editor shows.
    /// </summary>
    public interface IGeometryModel
    {
        /// <summary>
        /// Gives the objects consecutive numbers in their names again.
        /// </summary>
        void RenumberGeometryObjects();
    }
}
