using System;
using System.Collections.Generic;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Standard.Language;
using Quarovan.Standard.Logging;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Base of the limit equilibrium methods. A curve is calculated in three steps, in this order:
    /// CreateSlices cuts its sliding mass into slices, FillSlices gives them soil, stresses and
    /// pore pressures from PreProcessCalculation, and GetSafetyFactor computes the factor of
    /// safety, stores it on the curve and returns it. A calculation that cannot converge gives
    /// AbortedSafetyFactor. Moments are counter-clockwise positive.
    /// </summary>
    public abstract class SlidingCurveCalculation
    {
        /// <summary>
        /// The factor of safety of a curve whose calculation was aborted.
        /// </summary>
        public const double AbortedSafetyFactor = 1001;

        protected SlidingCurveCalculation()
        {
            StartValueSafetyFactor = 1.0;
        }

        public PreProcesStabilityCalculation PreProcessCalculation { get; set; }

        /// <summary>
        /// The surface line; at its ends the sliding mass stops (see WaterMomentOnVerticals).
        /// </summary>
        public GeometryPointString Surface { get; set; }

        public PhreaticLine PhreaticLine { get; set; }

        /// <summary>
        /// Unit weight of water [kN/m3].
        /// </summary>
        public double GammaWater { get; set; }

        /// <summary>
        /// The factor of safety the iterations start from.
        /// </summary>
        public double StartValueSafetyFactor { get; set; }

        public abstract void CreateSlices(SlidingCurve slidingCurve);

        public virtual void FillSlices(SlidingCurve slidingCurve)
        {
            var filler = new SlicesFiller { PreProces = PreProcessCalculation };
            foreach (Slice slice in slidingCurve.Slices)
            {
                filler.FillSlicesByInterpolation(slice, 0.0);
            }
        }

        public abstract double GetSafetyFactor(SlidingCurve slidingCurve);

        /// <summary>
        /// A slices creator on the prepared data, dividing the mass into slices no wider than the
        /// curve's maximum slice width.
        /// </summary>
        protected SlicesCreator CreateSlicesCreator(SlidingCurve slidingCurve)
        {
            var creator = new SlicesCreator();
            creator.ChangingPoints = PreProcessCalculation.ChangingPoints;
            creator.SetSoilProfile2D(PreProcessCalculation.Profile2D);
            creator.SetWaternet(PreProcessCalculation.Waternet);
            creator.SetSurfaceLine(PreProcessCalculation.SurfaceLine);
            creator.StriveWidth = slidingCurve.MaximumSliceWidth;
            return creator;
        }

        /// <summary>
        /// The moment about the circle centre of the pore water pushing on the vertical faces
        /// where the geometry ends (the ends of the surface line) inside the circle. Slices beyond
        /// those ends get no soil, so the sliding mass stops there at a vertical face that carries
        /// the water pressure of the phreatic level.
        /// </summary>
        protected double WaterMomentOnVerticals(Circle circle)
        {
            double moment = 0.0;
            foreach (double x in GetGeometryEnds())
            {
                double dx = x - circle.Xcentre;
                if (Math.Abs(dx) >= circle.Radius)
                {
                    continue;
                }
                double halfChord = Math.Sqrt(circle.Radius * circle.Radius - dx * dx);
                double top = Math.Min(Surface.GetZAtX(x), circle.Zcentre + halfChord);
                double force;
                double level;
                if (GetWaterForceOnVertical(x, circle.Zcentre - halfChord, top, out force, out level))
                {
                    moment -= (level - circle.Zcentre) * force;
                }
            }
            return moment;
        }

        /// <summary>
        /// The x of both ends of the surface line; none without surface or phreatic line.
        /// </summary>
        protected IEnumerable<double> GetGeometryEnds()
        {
            if (Surface == null || PhreaticLine == null || Surface.Points.Count == 0)
            {
                return new double[0];
            }
            return new[] { Surface.GetMinX(), Surface.GetMaxX() };
        }

        /// <summary>
        /// The horizontal force (towards +x at the left end of the geometry, towards -x at the
        /// right end) and its level of the hydrostatic pore pressure below the phreatic level on
        /// the vertical at x from bottom to top. False when no water acts there.
        /// </summary>
        protected bool GetWaterForceOnVertical(double x, double bottom, double top, out double force, out double level)
        {
            double waterLevel = PhreaticLine.GetZAtX(x);
            double pressureBottom = GammaWater * (waterLevel - bottom);
            double pressureTop = GammaWater * Math.Max(0.0, waterLevel - top);
            top = Math.Min(top, waterLevel);
            force = 0.0;
            level = bottom;
            if (top <= bottom)
            {
                return false;
            }
            force = 0.5 * (pressureBottom + pressureTop) * (top - bottom);
            level = bottom + (top - bottom) / 3.0 * (pressureBottom + 2 * pressureTop) / (pressureBottom + pressureTop);
            if (x > Surface.GetMinX())
            {
                force = -force;
            }
            return true;
        }

        /// <summary>
        /// Logs why the calculation stopped (the translated message, formatted with the
        /// arguments) and returns AbortedSafetyFactor.
        /// </summary>
        protected double Abort(string messageKey, params object[] arguments)
        {
            string message = LocalizationManager.GetTranslatedText(this, messageKey);
            LogManager.Add(new LogMessage(LogMessageType.Aborted, this, string.Format(message, arguments)));
            return AbortedSafetyFactor;
        }
    }
}
