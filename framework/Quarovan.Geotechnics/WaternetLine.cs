using Quarovan.Geometry;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// A line in the soil below which the pore pressure follows its head line.
    /// </summary>
    public class WaternetLine : GeometryPointString
    {
        public HeadLine HeadLine { get; set; }
    }
}
