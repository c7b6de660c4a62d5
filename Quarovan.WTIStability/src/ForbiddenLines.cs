using System.Xml.Serialization;
using Quarovan.Geometry;
using Quarovan.Standard;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// Class with a forbidden line
    /// </summary>
    public class ForbiddenLines : GeometryPointSegment, IName
    {
        /// <summary>
        /// Initializes a forbidden line
        /// </summary>
        public ForbiddenLines()
        {
        }
    }
}
