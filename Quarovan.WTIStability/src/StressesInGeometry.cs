using System;
using System.Collections.Generic;
using Quarovan.Geotechnics;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Units;

namespace Quarovan.WTIStability
{
    /// <summary>
    /// The vertical stresses along a vertical at X through the soil profile of a model: at the top
    /// of each layer and at the bottom of the profile. They are recalculated when read after X
    /// changed or <see cref="Dirty"/> was set (e.g. after the soils or the waternet changed).
    /// </summary>
    public class StressesInGeometry
    {
        private const double DefaultUnitWeightWater = 9.81;
        private readonly StabilityModel model;
        private readonly List<GeometryLevelStress> stresses = new List<GeometryLevelStress>();
        private double x;

        public StressesInGeometry(StabilityModel model)
        {
            this.model = model;
            Dirty = true;
        }

        [Unit(UnitType.Length)]
        public double X
        {
            get { return x; }
            set
            {
                Dirty = true;
                this.SetAndNotify(out x, value, s => s.X);
            }
        }

        public SoilProfile2D SoilProfile2D
        {
            get { return model.SoilProfile; }
        }

        /// <summary>
        /// Whether the stresses must be recalculated before they are read.
        /// </summary>
        public bool Dirty { get; set; }

        /// <summary>
        /// The stresses from the top of the profile down.
        /// </summary>
        public List<GeometryLevelStress> Stresses
        {
            get
            {
                if (Dirty)
                {
                    Recalculate();
                }
                return stresses;
            }
        }

        private void Recalculate()
        {
            Dirty = false;
            stresses.Clear();
            if (SoilProfile2D == null)
            {
                return;
            }
            SoilProfile1D profile = SoilProfile2D.GetSoilProfile1D(X);
            if (profile.Layers.Count == 0)
            {
                return;
            }
            Waternet waternet = model.GeotechnicsData.CurrentWaternet;
            double unitWeightWater = waternet != null && waternet.UnitWeight > 0 ? waternet.UnitWeight : DefaultUnitWeightWater;
            double phreaticLevel = waternet != null && waternet.PhreaticLine != null && waternet.PhreaticLine.Count > 0
                                       ? waternet.PhreaticLine.GetZAtX(X)
                                       : double.NegativeInfinity;
            var levels = new List<double>();
            foreach (SoilLayer1D layer in profile.Layers)
            {
                levels.Add(layer.TopLevel);
            }
            levels.Add(profile.Layers[profile.Layers.Count - 1].BottomLevel);
            foreach (double level in levels)
            {
                stresses.Add(new GeometryLevelStress
                                 {
                                     Z = level,
                                     TotalPressure = profile.GetTotalPressure(level, phreaticLevel, unitWeightWater),
                                     WaterPressure = unitWeightWater * Math.Max(0, phreaticLevel - level)
                                 });
            }
        }
    }
}
