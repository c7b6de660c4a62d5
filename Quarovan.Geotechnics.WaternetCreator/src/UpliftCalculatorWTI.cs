/*
 * Computes how safe a soil layer is against uplift by comparing the soil weight above it with the
 * water pressure from a piezometric head above its top. The soil weight comes from a
 * SoilVolumeMassCalculator. Each public calculation builds a fresh calculator from the current
 * properties, so those properties must be set before calling. CalculateUpliftFactor returns weight
 * divided by pressure, and CalculateHeadOfPLLine inverts that for a target factor.
 * CalculateExtraHeight returns the extra soil height needed to reach a target factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;

namespace Quarovan.Geotechnics.WaternetCreator
{
    public class UpliftCalculatorWTI
    {
        public UpliftCalculatorWTI()
        {
            VolumicWeightOfWater = 9.81;
            // When this stays null, CalculateExtraHeight falls back to the first profile layer's
            // unit weight above the phreatic level.
            UnitWeightSoilEmbankment = null;
            IsUseOvenDryUnitWeight = false;
        }

        /// <summary>
        /// Geef aan of droging rekening moet worden gehouden (van belang voor hangworteldikte).
        /// </summary>
        public bool IsUseOvenDryUnitWeight { get; set; }

        public double VolumicWeightOfWater { get; set; }

        public SoilProfile1D SoilProfile { get; set; }

        public double TopOfLayerToBeEvaluated { get; set; }

        public List<GeometryPointString> PLLines { get; set; }

        public double SurfaceLevel { get; set; }

        public double PhreaticLevel { get; set; }

        public double UpLiftTopLevel { get; set; }

        /// <summary>
        /// Indien expliciet te bepalen wat de gelijkmatig verdeelde belasting zou kunnen zijn.
        /// </summary>
        public double? UnitWeightSoilEmbankment { get; set; }

        public double CalculateUpliftFactor(double headOfPLLine)
        {
            var smc = CreateSoilVolumeMassCalculator();

            smc.IsUseOvenDryUnitWeight = this.IsUseOvenDryUnitWeight;
            double w = smc.Calculate();

            // verval over kleilaag en aquifer,
            double h = headOfPLLine - TopOfLayerToBeEvaluated;
            // height differences, between pl2 and pl1
            double r = this.VolumicWeightOfWater * h;
            // verval in waterkolom
            double upliftFactor;

            // A head at or below the layer top gives no upward pressure, so the factor is reported
            // as double.MaxValue. Example: w = 30 and a head 2 above the top give r = 19.62 and a
            // factor of about 1.53.
            if (r > 0)
            {
                upliftFactor = w / r;
            }
            else
            {
                upliftFactor = double.MaxValue;
            }

            return upliftFactor;
        }

        public double CalculateExtraHeight(double headOfPLLine, double upliftFactor)
        {
            
            // Like the other two calculations, this one applies the oven-dry setting to the soil
            // mass calculator.
            var smc = CreateSoilVolumeMassCalculator();

            smc.IsUseOvenDryUnitWeight = this.IsUseOvenDryUnitWeight;
            double w = smc.Calculate();

            // verval over kleilaag en aquifer,
            double topOfSurfaceLine = Math.Min(SurfaceLevel, TopOfLayerToBeEvaluated);
            // Unlike CalculateUpliftFactor, the head here is measured from the lower of the
            // surface level and the layer top.
            double h = headOfPLLine - topOfSurfaceLine;
            // height differences, between pl2 and pl1
            double r = this.VolumicWeightOfWater * h;
            // verval in waterkolom
            double f = upliftFactor * r - w;
            double unitWeightSoil = this.SoilProfile.Layers[0].Soil.AbovePhreaticLevel;
            if (this.UnitWeightSoilEmbankment != null)
            {
                unitWeightSoil = (double)this.UnitWeightSoilEmbankment;
            }

            var extraHeight = 0.0;
            // Example: factor 1.2, r = 19.62 and w = 20 give f ≈ 3.54, and a unit weight of 17
            // gives an extra height of about 0.21. When the soil already suffices (f ≤ 0), the
            // result is 0.
            if (f > 0)
            {
                extraHeight = f/unitWeightSoil;
            }

            return extraHeight;
        }

        public double CalculateHeadOfPLLine(double upliftFactor)
        {
            var smc = CreateSoilVolumeMassCalculator();
            smc.IsUseOvenDryUnitWeight = this.IsUseOvenDryUnitWeight;
            double w = smc.Calculate();

            // Solves w / (waterWeight · h) = factor for h. For example, w = 30 and factor 1.0 give
            // h ≈ 3.06 above the layer top.
            double verval  = w / (upliftFactor * this.VolumicWeightOfWater);
            double resultPhreaticLevel = verval + TopOfLayerToBeEvaluated;
            return resultPhreaticLevel;
        }

        /// <summary>
        /// Copies the levels, profile and water weight into a new calculator, and each caller then
        /// sets the oven-dry flag on it.
        /// </summary>
        private SoilVolumeMassCalculator CreateSoilVolumeMassCalculator()
        {
            var smc = new SoilVolumeMassCalculator();
            smc.PhreaticLevel = this.PhreaticLevel;
            smc.SoilProfile = this.SoilProfile;
            smc.TopOfLayerToBeEvaluated = TopOfLayerToBeEvaluated;
            smc.SurfaceLevel = this.SurfaceLevel;
            smc.VolumicWeightOfWater = this.VolumicWeightOfWater;
            return smc;
        }
    }
}
