namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// A corner of an interpolation area with the stresses and pore pressures [kPa] at that
    /// corner.
    /// </summary>
    public class InterpolationPoint
    {
        public InterpolationPoint()
        {
        }

        public InterpolationPoint(InterpolationPoint point)
        {
            XCoordinate = point.XCoordinate;
            ZCoordinate = point.ZCoordinate;
            SoilStress = point.SoilStress;
            TotalStress = point.TotalStress;
            PnLinePore = point.PnLinePore;
            PorePressureDueToDegreeofConsolidationLoad = point.PorePressureDueToDegreeofConsolidationLoad;
            TotalPore = point.TotalPore;
            EffectiveStress = point.EffectiveStress;
            PreLoadStress = point.PreLoadStress;
            SuMeasured = point.SuMeasured;
        }

        public double XCoordinate { get; set; }

        public double ZCoordinate { get; set; }

        /// <summary>
        /// Vertical stress from the weight of the soil above only.
        /// </summary>
        public double SoilStress { get; set; }

        /// <summary>
        /// Vertical stress from soil, free water on the surface and uniform loads.
        /// </summary>
        public double TotalStress { get; set; }

        /// <summary>
        /// Pore pressure from the waternet.
        /// </summary>
        public double PnLinePore { get; set; }

        /// <summary>
        /// Excess pore pressure of the part of the temporary load that is not yet consolidated.
        /// </summary>
        public double PorePressureDueToDegreeofConsolidationLoad { get; set; }

        public double TotalPore { get; set; }

        public double EffectiveStress { get; set; }

        /// <summary>
        /// Vertical stress of the soil below the preload surface.
        /// </summary>
        public double PreLoadStress { get; set; }

        /// <summary>
        /// Measured undrained shear strength, for soils with a field strength.
        /// </summary>
        public double SuMeasured { get; set; }
    }
}
