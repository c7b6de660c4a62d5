using System;
using System.Linq;

namespace Quarovan.Geotechnics
{
    /// <summary>
    /// Uplift of the cover layers above an aquifer: compares the water pressure at the top of the
    /// aquifer with the weight of the soil (and free water) above it. Works on a 1D profile with
    /// given levels, or on a 2D profile with a waternet.
    /// </summary>
    public class UpliftCalculator
    {
        private const double DefaultUnitWeightWater = 9.81;
        private const double LevelTolerance = 1e-3;

        public SoilProfile1D SoilProfile { get; set; }

        public double SurfaceLevel { get; set; }

        public double PhreaticLevel { get; set; }

        public double TopOfLayerToBeEvaluated { get; set; }

        /// <summary>
        /// Use the oven-dry unit weight of the soils above the phreatic level.
        /// </summary>
        public bool IsUseOvenDryUnitWeight { get; set; }

        public SoilProfile2D SoilProfile2D { get; set; }

        public Waternet Waternet { get; set; }

        /// <summary>
        /// Weight above the evaluated layer divided by the water pressure of the head on its top;
        /// double.MaxValue when the head gives no upward pressure.
        /// </summary>
        public double CalculateUpliftFactor(double headOfPlLine)
        {
            double waterPressure = DefaultUnitWeightWater * (headOfPlLine - TopOfLayerToBeEvaluated);
            return waterPressure > 0 ? GetWeightAboveLayer() / waterPressure : double.MaxValue;
        }

        /// <summary>
        /// The head at which the uplift factor equals the given factor.
        /// </summary>
        public double CalculateHeadOfPLLine(double upliftFactor)
        {
            return TopOfLayerToBeEvaluated + GetWeightAboveLayer() / (upliftFactor * DefaultUnitWeightWater);
        }

        /// <summary>
        /// Water pressure at the top of the highest aquifer at x divided by the weight above it, from
        /// the 2D profile and the waternet: 1 or more means the cover is lifted. The head is that of
        /// the waternet line nearest above the aquifer top, or the phreatic line when there is none.
        /// Returns 0 when there is no aquifer or no head at x.
        /// </summary>
        public double DetermineUpliftPotentialAtXAtTopOfHighestAquiferFromA2DProfile(double x)
        {
            SoilProfile1D profile = SoilProfile2D.GetSoilProfile1D(x);
            SoilLayer1D aquifer = profile.TopAquiferLayer;
            if (aquifer == null || Waternet == null || Waternet.PhreaticLine == null)
            {
                return 0.0;
            }

            double aquiferTop = aquifer.TopLevel;
            double phreaticLevel = Waternet.PhreaticLine.GetZAtX(x);
            HeadLine headLine = Waternet.PhreaticLine;
            double nearestLevel = double.PositiveInfinity;
            foreach (WaternetLine waternetLine in Waternet.WaternetLineList.Where(l => l.HeadLine != null && l.Count > 0))
            {
                double level = waternetLine.GetZAtX(x);
                if (x >= waternetLine.GetMinX() && x <= waternetLine.GetMaxX() &&
                    level >= aquiferTop - LevelTolerance && level < nearestLevel)
                {
                    nearestLevel = level;
                    headLine = waternetLine.HeadLine;
                }
            }

            double head = headLine.GetZAtX(x);
            double weight = profile.GetTotalPressure(profile.TopLevel, aquiferTop, phreaticLevel, Waternet.UnitWeight, false);
            if (double.IsNaN(head) || weight <= 0)
            {
                return 0.0;
            }
            return Math.Max(0.0, Waternet.UnitWeight * (head - aquiferTop)) / weight;
        }

        private double GetWeightAboveLayer()
        {
            return SoilProfile.GetTotalPressure(SurfaceLevel, TopOfLayerToBeEvaluated, PhreaticLevel, DefaultUnitWeightWater, IsUseOvenDryUnitWeight);
        }
    }
}
