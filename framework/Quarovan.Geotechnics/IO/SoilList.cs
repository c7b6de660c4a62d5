using System.Collections.Generic;

namespace Quarovan.Geotechnics.IO
{
    /// <summary>
    /// The soils of a soil database.
    /// </summary>
    public class SoilList
    {
        public List<Soil> Soils { get; } = new List<Soil>();
    }
}
