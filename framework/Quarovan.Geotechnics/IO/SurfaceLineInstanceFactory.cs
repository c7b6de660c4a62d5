using Quarovan.Standard.IO.Xml;

namespace Quarovan.Geotechnics.IO
{
    /// <summary>
    /// Creates the surface lines that a file holds, without a search through the loaded types.
    /// </summary>
    public class SurfaceLineInstanceFactory : IClassFactory
    {
        public object Create(string aTypeFullName)
        {
            return aTypeFullName == typeof(SurfaceLine2).FullName ? new SurfaceLine2() : null;
        }
    }
}
