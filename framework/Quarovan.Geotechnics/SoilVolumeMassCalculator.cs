namespace Quarovan.Geotechnics
{
    /// <summary>
    /// Weighs the soil column of a 1D profile from the surface level down to the top of the layer
    /// to be evaluated, including free water above the surface, as used in uplift checks.
    /// </summary>
    public class SoilVolumeMassCalculator
    {
        public SoilProfile1D SoilProfile { get; set; }

        public double SurfaceLevel { get; set; }

        public double PhreaticLevel { get; set; }

        public double TopOfLayerToBeEvaluated { get; set; }

        public double VolumicWeightOfWater { get; set; }

        /// <summary>
        /// Use the oven-dry unit weight of the soils above the phreatic level.
        /// </summary>
        public bool IsUseOvenDryUnitWeight { get; set; }

        /// <summary>
        /// The weight of the column per unit area [kN/m2].
        /// </summary>
        public double Calculate()
        {
            return SoilProfile.GetTotalPressure(SurfaceLevel, TopOfLayerToBeEvaluated, PhreaticLevel, VolumicWeightOfWater, IsUseOvenDryUnitWeight);
        }
    }
}
