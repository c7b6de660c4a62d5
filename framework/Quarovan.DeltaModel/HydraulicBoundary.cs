using System.Collections.Generic;

namespace Quarovan.DeltaModel
{
    /// <summary>
    /// The water levels at a location with the wind conditions that come with them.
    /// </summary>
    public class HydraulicBoundary
    {
        public List<WindHydraulicBoundary> WindHydraulicBoundaries { get; } = new List<WindHydraulicBoundary>();
    }

    /// <summary>
    /// A wind condition of a hydraulic boundary; the waves in front of the dike follow from it.
    /// </summary>
    public class WindHydraulicBoundary
    {
    }

    /// <summary>
    /// The zone in front of a dike where the waves that reach it develop.
    /// </summary>
    public class WaveZone
    {
        public List<Wave> Waves { get; } = new List<Wave>();
    }

    /// <summary>
    /// A wave; a NaN height means the height is still to be derived from the wind.
    /// </summary>
    public class Wave
    {
        public double Height { get; set; } = double.NaN;
    }
}
