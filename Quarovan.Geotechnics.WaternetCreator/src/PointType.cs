namespace Quarovan.Geotechnics.WaternetCreator
{
    /// <summary>
    /// The plane in which LineHelper intersects two lines or reads a level at an x.
    /// </summary>
    public enum PointType
    {
        /// <summary>
        /// The point where the two segments cross in the XZ plane.
        /// </summary>
        Cross,

        /// <summary>
        /// The point where the two segments cross in the XY plane.
        /// </summary>
        X_Y
    }
}
