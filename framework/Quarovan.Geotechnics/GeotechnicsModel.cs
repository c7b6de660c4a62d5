using System;
using System.Collections.Generic;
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
            Waternets.Add(CurrentWaternet);
        }

        /// <summary>
        /// The waternets of the model, one per water level; the current one is among them.
        /// </summary>
        public List<Waternet> Waternets { get; } = new List<Waternet>();

        public GeometryData Geometry { get; set; }

        public Waternet CurrentWaternet { get; set; }

        /// <summary>
        /// Whether the external water level is shown for input.
        /// </summary>
        public bool IsExternalWaterLevelVisible { get; set; }

        /// <summary>
        /// Whether a reliability calculation uses all waternets with their water levels.
        /// </summary>
        public bool UseWaterData { get; set; }

        /// <summary>
        /// The design water level, exceeded with ExceedingFrequency.
        /// </summary>
        public double DesignLevel { get; set; }

        /// <summary>
        /// The rise of the water level for each tenfold lower exceeding frequency.
        /// </summary>
        public double DecimateHeight { get; set; }

        public ExeedingFrequency ExceedingFrequency { get; set; }

        /// <summary>
        /// Lets go of the geometry.
        /// </summary>
        public void Dispose()
        {
            Geometry = null;
        }
    }
}
