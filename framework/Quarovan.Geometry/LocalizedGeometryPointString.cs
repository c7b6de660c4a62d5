using System;

namespace Quarovan.Geometry
{
    /// <summary>
    /// A point string in the local (cross-section) coordinates of a location, such as the surface
    /// line of a geometry.
    /// </summary>
    [Serializable]
    public class LocalizedGeometryPointString : GeometryPointString
    {
    }
}
