using System;
using Quarovan.Standard.Language;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Simplified Bishop on a slip circle: moment equilibrium about the centre with horizontal
    /// interslice forces, F = R * sum[(c + sigma'v * tan(phi)) * b / m_alpha] / |driving moment|
    /// with m_alpha = cos(alpha) * (1 + tan(alpha) * tan(phi) / F). The driving moment holds the
    /// soil weights, the free water on the surface and the uniform loads.
    /// </summary>
    public class BishopCalculation : SlidingCurveCalculation
    {
        public override void CreateSlices(SlidingCurve slidingCurve)
        {
            SlidingCircle circle = AsCircle(slidingCurve);
            circle.Slices.Clear();
            CreateSlicesCreator(circle).CreateBishopSlices(circle);
        }

        /// <summary>
        /// Iterates F from StartValueSafetyFactor until it changes less than Constants.CGeoAccu,
        /// at most Constants.CMaxIter times. Also stores the moments on the circle and the normal
        /// and shear stresses on the slices.
        /// </summary>
        public override double GetSafetyFactor(SlidingCurve slidingCurve)
        {
            SlidingCircle circle = AsCircle(slidingCurve);
            double xCentre = circle.Center.X;
            double zCentre = circle.Center.Y;

            double soilMoment = 0.0;
            double waterMoment = 0.0;
            foreach (Slice slice in circle.Slices)
            {
                soilMoment += (xCentre - slice.XCenter) * slice.Weight;
                waterMoment += (slice.XCenter - xCentre) * slice.VPoreOnSurface + (zCentre - slice.ZCenterTop) * slice.HPoreOnSurface;
            }
            waterMoment += WaterMomentOnVerticals(new Circle { Xcentre = xCentre, Zcentre = zCentre, Radius = circle.Radius });
            double loadMoment = 0.0;
            if (circle.Slices.Count > 0)
            {
                foreach (UniformLoad load in PreProcessCalculation.UniformLoads)
                {
                    loadMoment += load.GetMomentRoundX(xCentre, circle.LeftPoint.X, circle.RightPoint.X);
                }
            }
            double drivingMoment = soilMoment + waterMoment + loadMoment;
            circle.SoilMoment = soilMoment;
            circle.WaterMoment = waterMoment;
            circle.LoadMoment = loadMoment;
            circle.DrivingMoment = drivingMoment;

            if (Math.Abs(drivingMoment) < Constants.CGeoAccu)
            {
                circle.SafetyFactor = Abort("DrivingMomentTooSmall", circle);
                return circle.SafetyFactor;
            }

            // A counter-clockwise driving moment moves the mass to the right; the base angles are
            // then mirrored so that alpha is positive where the base dips in the direction of
            // motion.
            double direction = drivingMoment > 0 ? -1.0 : 1.0;
            double factor = StartValueSafetyFactor > 0 ? StartValueSafetyFactor : 1.0;
            for (int iteration = 0; iteration < Constants.CMaxIter; iteration++)
            {
                double resistingMoment = circle.Radius * GetResistance(circle, direction, factor);
                double newFactor = resistingMoment / Math.Abs(drivingMoment);
                bool converged = Math.Abs(newFactor - factor) < Constants.CGeoAccu;
                factor = newFactor;
                if (converged || factor < Constants.CAlmostZero)
                {
                    GetResistance(circle, direction, factor);
                    circle.ResistingMoment = resistingMoment;
                    circle.SafetyFactor = factor;
                    return factor;
                }
            }
            circle.SafetyFactor = Abort("MaximumNumberOfIterationsIsReached", Constants.CMaxIter, circle);
            return circle.SafetyFactor;
        }

        /// <summary>
        /// Sum over the slices of the shear strength on the base divided by (1 + tan(alpha) *
        /// tan(phi) / F), and the normal and mobilised shear stress of each slice. Steep bases at
        /// the exit are limited to the angle 0.5 * atan(tan(phi) / F) - 45 degrees, which keeps the
        /// divisor positive.
        /// </summary>
        private static double GetResistance(SlidingCircle circle, double direction, double factor)
        {
            double resistance = 0.0;
            foreach (Slice slice in circle.Slices)
            {
                double tanPhi = Math.Tan(slice.Phi * Constants.CDegreeToRad);
                double alpha = Math.Max(direction * slice.BottomAngle, 0.5 * Math.Atan(tanPhi / factor) - Math.PI / 4.0);
                double tanAlpha = Math.Tan(alpha);
                resistance += slice.ArcLength * (slice.Cohesion + slice.EffectiveStress * tanPhi) / (1 + tanAlpha * tanPhi / factor);
                slice.NormalStress = (factor * slice.EffectiveStress - slice.Cohesion * tanAlpha) / (factor + tanPhi * tanAlpha);
                slice.ShearStress = (slice.Cohesion + slice.NormalStress * tanPhi) / factor;
            }
            return resistance;
        }

        private SlidingCircle AsCircle(SlidingCurve slidingCurve)
        {
            var circle = slidingCurve as SlidingCircle;
            if (circle == null)
            {
                throw new ArgumentException(LocalizationManager.GetTranslatedText(this, "SlidingCurveShouldBeCircle"));
            }
            return circle;
        }
    }
}
