using System;
using Quarovan.Geometry;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The water data of a model: the waternet in use on the model's geometry.
    /// </summary>
    public class GeotechnicsModel : IDisposable
    {
        public GeotechnicsModel()
        {
            CurrentWaternet = new Waternet();
        }

        public GeometryData Geometry { get; set; }

        public Waternet CurrentWaternet { get; set; }

        /// <summary>
        /// Whether the external water level is shown for input.
        /// </summary>
        public bool IsExternalWaterLevelVisible { get; set; }

        /// <summary>
        /// Lets go of the geometry.
        /// </summary>
        public void Dispose()
        {
            Geometry = null;
        }
    }
}
