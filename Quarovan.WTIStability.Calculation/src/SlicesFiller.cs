using System;
using Quarovan.Geotechnics;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Gives a slice its soil, stresses, pore pressures and strength, read from the interpolation
    /// column of PreProces at the middle of the slice bottom.
    /// </summary>
    public class SlicesFiller
    {
        public PreProcesStabilityCalculation PreProces { get; set; }

        /// <summary>
        /// Fills the slice from the point lenAdd to the right of the middle of its bottom (along
        /// the bottom). Weight is the soil weight only; the free water on the top becomes the
        /// surface forces VPoreOnSurface (upward component, so negative) and HPoreOnSurface
        /// (towards +x), and loads stay with the calculation. A slice outside the columns is left
        /// as it is.
        /// </summary>
        public void FillSlicesByInterpolation(Slice slice, double lenAdd)
        {
            double x = slice.XCenter + lenAdd;
            double z = slice.ZCenterBottom + lenAdd * Math.Tan(slice.BottomAngle);
            InterpolationColumn column = PreProces.GetColumnAtX(x);
            if (column == null)
            {
                return;
            }
            column.RetrieveColumnData();
            InterpolationArea area = column.GetArea(z);
            if (area == null)
            {
                return;
            }

            slice.SoilStress = area.Interpolate(p => p.SoilStress);
            slice.Weight = slice.SoilStress * slice.Width;
            slice.TotalStress = area.Interpolate(p => p.TotalStress);
            slice.LoadStress = column.UniformLoadPermMagnitude;
            slice.TempLoadStress = column.UniformLoadTempMagnitude;
            slice.PiezometricPorePressure = area.Interpolate(p => p.PnLinePore);
            slice.PorePressureDueToDegreeOfConsolidationLoad = area.Interpolate(p => p.PorePressureDueToDegreeofConsolidationLoad);
            slice.TotalPorePressure = area.Interpolate(p => p.TotalPore);
            slice.HydrostaticPorePressure = Math.Max(0.0, (column.ZFrea - z) * column.GammaWater);
            slice.EffectiveStress = Math.Max(0.0, slice.TotalStress - slice.TotalPorePressure);
            slice.PoreOnSurface = column.PoreOnSurface;
            double waterPressure = GetMeanWaterPressureOnTop(slice, column);
            slice.VPoreOnSurface = -waterPressure * slice.Width;
            slice.HPoreOnSurface = waterPressure * (slice.TopRight.Y - slice.TopLeft.Y);
            slice.Dilatancy = area.Dilatancy;
            FillStrength(slice, area, x);
        }

        /// <summary>
        /// The mean pressure of the free water above the top of the slice, along the top: linear
        /// between its ends, zero where the top lies above the phreatic level. The top of a slice
        /// next to a vertical step of the surface runs over the step, so the water against the
        /// step is carried too.
        /// </summary>
        private static double GetMeanWaterPressureOnTop(Slice slice, InterpolationColumn column)
        {
            Func<double, double, double> pressure = (x, z) =>
                column.GammaWater * (HelpFunctions.LinInpolY(column.XLeft, column.ZFreaLeft, column.XRight, column.ZFreaRight, x) - z);
            double left = pressure(slice.TopLeft.X, slice.TopLeft.Y);
            double right = pressure(slice.TopRight.X, slice.TopRight.Y);
            if (left >= 0 && right >= 0)
            {
                return 0.5 * (left + right);
            }
            if (left <= 0 && right <= 0)
            {
                return 0.0;
            }
            double wet = Math.Max(left, right);
            return 0.5 * wet * wet / (Math.Abs(left) + Math.Abs(right));
        }

        private void FillStrength(Slice slice, InterpolationArea area, double x)
        {
            switch (area.ShearStrenghModel)
            {
                case ShearStrengthModel.SuFieldStrengthDirect:
                    slice.Cohesion = area.Interpolate(p => p.SuMeasured);
                    slice.Phi = 0.0;
                    break;
                case ShearStrengthModel.PreconsolidationStress:
                    FillUndrainedStrength(slice, area, x);
                    break;
                default:
                    // Uplift (total stress near the pore pressure) reduces cohesion and tan(phi)
                    // by the factor of the model's table.
                    double upliftFactor = slice.TotalPorePressure > 0 ? slice.TotalStress / slice.TotalPorePressure : double.MaxValue;
                    double factor = PreProces.GetMultiplicationFactorOnCPhi(upliftFactor);
                    slice.Cohesion = factor * area.Cohesion;
                    slice.Phi = Math.Atan(factor * Math.Tan(area.Phi * Constants.CDegreeToRad)) * Constants.RadianToDegree;
                    break;
            }
        }

        /// <summary>
        /// Su = S * sigma'v * OCR^m, with OCR = sigma'p / sigma'v (at least 1). The
        /// preconsolidation stress sigma'p follows from the POP when the soil uses it, else from
        /// the measured stresses, else from the soil's OCR.
        /// </summary>
        private void FillUndrainedStrength(Slice slice, InterpolationArea area, double x)
        {
            double effectiveStress = slice.EffectiveStress;
            double preconsolidationStress = area.Soil.UsePop
                ? effectiveStress + area.POP
                : PreProces.GetPreConsolidationStress(x, area.SoilLayer);
            if (double.IsNaN(preconsolidationStress))
            {
                preconsolidationStress = area.OCR * effectiveStress;
            }
            double ocr = effectiveStress > 0 ? Math.Max(1.0, preconsolidationStress / effectiveStress) : 1.0;
            slice.PGrens = preconsolidationStress;
            slice.OCR = ocr;
            slice.POP = preconsolidationStress - effectiveStress;
            slice.Cohesion = area.Soil.RatioCuPc * effectiveStress * Math.Pow(ocr, area.Soil.StrengthIncreaseExponent);
            slice.Phi = 0.0;
        }
    }
}
