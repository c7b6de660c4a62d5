using System;
using System.Collections;
using System.Collections.Generic;
using Quarovan.Standard.Data;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// The soils of a model with the stress tables they can refer to.
    /// </summary>
    public class SoilModel : IDisposable
    {
        private readonly DelegatedList<Soil> soils = new DelegatedList<Soil>();
        private readonly List<StressCurve> stressCurves = new List<StressCurve>();
        private readonly List<BondStressCurve> bondStressCurves = new List<BondStressCurve>();
        private Soil defaultStabilitySoilMaterial;
        private long soilCounter = 1;

        public SoilModel()
        {
            soils.AddMethod = NameNewSoil;
        }

        public DelegatedList<Soil> Soils
        {
            get { return soils; }
        }

        public List<StressCurve> StressCurves
        {
            get { return stressCurves; }
        }

        public List<BondStressCurve> BondStressCurves
        {
            get { return bondStressCurves; }
        }

        /// <summary>
        /// The soils that can be assigned to a layer: those of this model.
        /// </summary>
        public DelegatedList<Soil> ResourceSoils
        {
            get { return soils; }
        }

        /// <summary>
        /// The soil given to new layers; null when not set or no longer one of the soils.
        /// </summary>
        public Soil DefaultStabilitySoilMaterial
        {
            get { return soils.Contains(defaultStabilitySoilMaterial) ? defaultStabilitySoilMaterial : null; }
            set { defaultStabilitySoilMaterial = value; }
        }

        public ModelFactor ModelFactor { get; set; } = new ModelFactor();

        /// <summary>
        /// The stability model the soils are used in.
        /// </summary>
        public ModelOptions ModelOption { get; set; }

        /// <summary>
        /// Fills an empty model with a clay, a peat and a sand; the clay becomes the default soil.
        /// </summary>
        public void CreateDefaultSoilLibrary()
        {
            if (soils.Count > 0)
            {
                return;
            }
            soils.Add(new Soil { Name = "Clay", AbovePhreaticLevel = 17, BelowPhreaticLevel = 17, Cohesion = 5, FrictionAngle = 25 });
            soils.Add(new Soil { Name = "Peat", AbovePhreaticLevel = 11, BelowPhreaticLevel = 11, Cohesion = 2, FrictionAngle = 20 });
            soils.Add(new Soil { Name = "Sand", AbovePhreaticLevel = 18, BelowPhreaticLevel = 20, Cohesion = 0, FrictionAngle = 30 });
            defaultStabilitySoilMaterial = soils[0];
        }

        /// <summary>
        /// Sets the number given to the next unnamed soil past the soils there are.
        /// </summary>
        public void UpdateCounters()
        {
            soilCounter = soils.Count + 1;
        }

        private void NameNewSoil(Soil soil)
        {
            if (string.IsNullOrEmpty(soil.Name))
            {
                soil.Name = "Soil " + soilCounter++;
            }
        }

        /// <summary>
        /// Detaches the soil list from the delegates of its owner and lets go of the default soil.
        /// </summary>
        public void Dispose()
        {
            soils.AddMethod = null;
            soils.DeleteRequestMethod = null;
            defaultStabilitySoilMaterial = null;
        }
    }
}
