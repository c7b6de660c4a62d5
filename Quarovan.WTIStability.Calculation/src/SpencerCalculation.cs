using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Standard.Language;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// Spencer's method on a free slip plane (or a circle): the interslice forces all have one
    /// inclination theta, and F and theta are solved together so that the sliding mass is in
    /// force and in moment equilibrium. Each slice carries its weight, the uniform loads on its
    /// top, the free water on its top, the pore pressure on its base and the Mohr-Coulomb shear
    /// strength mobilised by F.
    /// </summary>
    public class SpencerCalculation : SlidingCurveCalculation
    {
        private const int MaximumInnerIterations = 100;
        private const double SecondInclination = 0.1;
        private const double MaximumInclination = 1.4;

        private SliceForces[] forces;
        private double xMoment;
        private double zMoment;

        public override void CreateSlices(SlidingCurve slidingCurve)
        {
            slidingCurve.Slices.Clear();
            SlicesCreator creator = CreateSlicesCreator(slidingCurve);
            if (slidingCurve is SlidingPlane)
            {
                var plane = new GeometryPointString();
                foreach (var point in ((SlidingPlane) slidingCurve).SpencerSlipPlane)
                {
                    plane.Points.Add(new GeometryPoint(point.X, 0.0, point.Y));
                }
                if (plane.Points.Count > 1)
                {
                    creator.SpencerPlane = plane;
                    creator.CreateSpencerSlices(slidingCurve);
                }
            }
            else if (slidingCurve is SlidingCircle)
            {
                creator.CreateBishopSlices((SlidingCircle) slidingCurve);
            }
            else
            {
                throw new ArgumentException(LocalizationManager.GetTranslatedText(this, "SlidingCurveShouldBePlaneOrCircle"));
            }
        }

        /// <summary>
        /// For a trial theta, F follows once from moment equilibrium (F_m, about the circle centre
        /// or a point above the mass) and once from force equilibrium (F_f); theta is changed by
        /// the secant rule until both agree within Constants.CDeltaAccuracySpencer, at most
        /// Constants.CMaxSpencerIterations times. Stores normal, shear and interslice forces on
        /// the slices.
        /// </summary>
        public override double GetSafetyFactor(SlidingCurve slidingCurve)
        {
            if (slidingCurve.Slices.Count == 0)
            {
                slidingCurve.SafetyFactor = Abort("SlidingCurveHasNoSlices", slidingCurve);
                return slidingCurve.SafetyFactor;
            }
            bool mirrored = PrepareForces(slidingCurve);

            double factor = StartValueSafetyFactor > 0 ? StartValueSafetyFactor : 1.0;
            double theta0 = 0.0;
            double difference0 = GetDifference(theta0, ref factor);
            double theta1 = SecondInclination;
            double difference1 = GetDifference(theta1, ref factor);
            for (int iteration = 0; !double.IsNaN(difference1) && !double.IsNaN(difference0); iteration++)
            {
                if (Math.Abs(difference1) < Constants.CDeltaAccuracySpencer)
                {
                    StoreSliceForces(slidingCurve, factor, theta1, mirrored);
                    slidingCurve.SafetyFactor = factor;
                    return factor;
                }
                if (iteration == Constants.CMaxSpencerIterations || Math.Abs(difference1 - difference0) < Constants.CAlmostZero)
                {
                    break;
                }
                double theta = theta1 - difference1 * (theta1 - theta0) / (difference1 - difference0);
                theta0 = theta1;
                difference0 = difference1;
                theta1 = Math.Max(-MaximumInclination, Math.Min(MaximumInclination, theta));
                difference1 = GetDifference(theta1, ref factor);
            }
            slidingCurve.SafetyFactor = Abort("MaximumNumberOfIterationsIsReached", Constants.CMaxSpencerIterations, slidingCurve);
            return slidingCurve.SafetyFactor;
        }

        /// <summary>
        /// Collects the forces of the slices and the moment point. The equations below assume a
        /// mass moving to the left (-x); a mass that moves to the right is mirrored in x, which is
        /// returned.
        /// </summary>
        private bool PrepareForces(SlidingCurve slidingCurve)
        {
            forces = slidingCurve.Slices.Select(slice => new SliceForces(slice, PreProcessCalculation.UniformLoads)).ToArray();
            AddWaterForcesOnVerticals(slidingCurve);
            if (slidingCurve is SlidingCircle)
            {
                xMoment = ((SlidingCircle) slidingCurve).Center.X;
                zMoment = ((SlidingCircle) slidingCurve).Center.Y;
            }
            else
            {
                double left = slidingCurve.Slices.Min(s => s.TopLeft.X);
                double right = slidingCurve.Slices.Max(s => s.TopRight.X);
                xMoment = 0.5 * (left + right);
                zMoment = slidingCurve.Slices.Max(s => s.ZCenterTop) + 0.5 * (right - left);
            }

            // A circle turns the way the moment of weights and water about its centre drives it
            // (counter-clockwise: to the right); other planes slide the way the loads push along
            // the base.
            bool mirrored = slidingCurve is SlidingCircle
                ? forces.Sum(f => (f.X - xMoment) * (f.WaterVertical - f.Weight) - (f.HorizontalMoment - zMoment * f.WaterHorizontal)) > 0
                : forces.Sum(f => (f.Weight - f.WaterVertical) * Math.Sin(f.Alpha) - f.WaterHorizontal * Math.Cos(f.Alpha)) < 0;
            if (mirrored)
            {
                xMoment = -xMoment;
                foreach (SliceForces force in forces)
                {
                    force.Mirror();
                }
            }
            return mirrored;
        }

        /// <summary>
        /// The water on the vertical faces where the geometry ends inside the mass (see
        /// WaterMomentOnVerticals) acts on the slice just inside the geometry.
        /// </summary>
        private void AddWaterForcesOnVerticals(SlidingCurve slidingCurve)
        {
            double geometryLeft = Surface != null ? Surface.GetMinX() : double.NaN;
            foreach (double x in GetGeometryEnds())
            {
                double inside = x == geometryLeft ? x + Constants.CGeoAccu : x - Constants.CGeoAccu;
                int index = slidingCurve.Slices.ToList().FindIndex(s => s.TopLeft.X <= inside && s.TopRight.X >= inside);
                if (index < 0)
                {
                    continue;
                }
                Slice slice = slidingCurve.Slices[index];
                double bottom = HelpFunctions.LinInpolY(slice.BottomLeft.X, slice.BottomLeft.Y, slice.BottomRight.X, slice.BottomRight.Y, x);
                double force;
                double level;
                if (GetWaterForceOnVertical(x, bottom, Surface.GetZAtX(x), out force, out level))
                {
                    forces[index].AddHorizontalForce(force, level);
                }
            }
        }

        /// <summary>
        /// F_m - F_f at the inclination theta; factor is the start value for the iterations and
        /// becomes F_m. NaN when either does not converge to a positive value.
        /// </summary>
        private double GetDifference(double theta, ref double factor)
        {
            double momentFactor = Solve(factor, f => MomentEquilibriumFactor(f, theta));
            double forceFactor = Solve(momentFactor, f => ForceEquilibriumFactor(f, theta));
            if (double.IsNaN(momentFactor) || double.IsNaN(forceFactor))
            {
                return double.NaN;
            }
            factor = momentFactor;
            return momentFactor - forceFactor;
        }

        private static double Solve(double start, Func<double, double> nextFactor)
        {
            double factor = start;
            for (int i = 0; i < MaximumInnerIterations && !double.IsNaN(factor); i++)
            {
                double next = nextFactor(factor);
                if (!(next > 0))
                {
                    return double.NaN;
                }
                if (Math.Abs(next - factor) < Constants.CSafetyAccuracySpencer)
                {
                    return next;
                }
                factor = next;
            }
            return double.NaN;
        }

        /// <summary>
        /// Moment equilibrium about the moment point: F = sum(S * arm of shear) / -(moment of
        /// weights, water, loads and normal forces).
        /// </summary>
        private double MomentEquilibriumFactor(double factor, double theta)
        {
            double resisting = 0.0;
            double driving = 0.0;
            foreach (SliceForces force in forces)
            {
                double normal = force.GetEffectiveNormal(factor, theta);
                double strength = force.Cohesion * force.Length + normal * force.TanPhi;
                double dx = force.X - xMoment;
                double dz = force.ZBottom - zMoment;
                resisting += strength * (dx * Math.Sin(force.Alpha) - dz * Math.Cos(force.Alpha));
                driving += -dx * force.Weight + dx * force.WaterVertical - (force.HorizontalMoment - zMoment * force.WaterHorizontal)
                           + (normal + force.PoreForce) * (dx * Math.Cos(force.Alpha) + dz * Math.Sin(force.Alpha));
            }
            return -driving > 0 ? resisting / -driving : double.NaN;
        }

        /// <summary>
        /// Force equilibrium along the interslice direction: F = sum(S * cos(alpha - theta)) /
        /// sum(N * sin(alpha - theta) - H * cos(theta) + (W - V) * sin(theta)).
        /// </summary>
        private double ForceEquilibriumFactor(double factor, double theta)
        {
            double resisting = 0.0;
            double driving = 0.0;
            foreach (SliceForces force in forces)
            {
                double normal = force.GetEffectiveNormal(factor, theta);
                double strength = force.Cohesion * force.Length + normal * force.TanPhi;
                resisting += strength * Math.Cos(force.Alpha - theta);
                driving += (normal + force.PoreForce) * Math.Sin(force.Alpha - theta) - force.WaterHorizontal * Math.Cos(theta)
                           + (force.Weight - force.WaterVertical) * Math.Sin(theta);
            }
            return driving > 0 ? resisting / driving : double.NaN;
        }

        /// <summary>
        /// The stresses on the base and the interslice forces (their resultant Z along theta,
        /// zero at both ends) in the real, unmirrored direction. A mass moving to +x, the way the
        /// Spencer steps of Slice are written, takes its interslice forces and the heights where
        /// they act (its line of thrust) from those steps, slice by slice from the left.
        /// </summary>
        private void StoreSliceForces(SlidingCurve slidingCurve, double factor, double theta, bool mirrored)
        {
            double realTheta = mirrored ? -theta : theta;
            double interslice = 0.0;
            for (int i = 0; i < forces.Length; i++)
            {
                SliceForces force = forces[i];
                Slice slice = slidingCurve.Slices[i];
                double normal = force.GetEffectiveNormal(factor, theta);
                double shear = (force.Cohesion * force.Length + normal * force.TanPhi) / factor;
                double total = normal + force.PoreForce;
                double beta = force.Alpha - theta;
                double net = -(shear * Math.Cos(beta) - total * Math.Sin(beta) + force.WaterHorizontal * Math.Cos(theta)
                               + (force.WaterVertical - force.Weight) * Math.Sin(theta));
                slice.NormalStress = normal / force.Length;
                slice.ShearStress = shear / force.Length;
                slice.LeftForce = interslice;
                interslice -= mirrored ? -net : net;
                slice.RightForce = interslice;
                slice.LeftForceAngle = realTheta;
                slice.RightForceAngle = realTheta;
                if (mirrored)
                {
                    slice.ExternalLoad = force.Weight - slice.Weight;
                    slice.TmpSafety = factor;
                    slice.DetermineResultantNorm();
                    slice.DetermineResultantMoment();
                    slice.ResultantAngle = theta;
                    slice.DetermineResultantForce();
                    slice.LeftForce = i > 0 ? slidingCurve.Slices[i - 1].RightForce : 0.0;
                    slice.LeftForceY = i > 0 ? slidingCurve.Slices[i - 1].RightForceY : slice.BottomLeft.Y;
                    slice.LeftForceAngle = theta;
                    slice.DetermineInterSliceForces();
                }
            }
        }

        /// <summary>
        /// The forces on one slice, per metre: Weight holds soil and loads (down), WaterVertical
        /// and WaterHorizontal the water on the top and on a vertical end (up and +x), with
        /// HorizontalMoment the sum of the horizontal forces times their levels, PoreForce the pore
        /// pressure on the base. Alpha is the base angle, X and ZBottom the middle of the base.
        /// </summary>
        private class SliceForces
        {
            public SliceForces(Slice slice, IEnumerable<UniformLoad> loads)
            {
                Alpha = slice.BottomAngle;
                Length = Math.Max(slice.ArcLength, Constants.CAlmostZero);
                Cohesion = slice.Cohesion;
                TanPhi = Math.Tan(slice.Phi * Constants.CDegreeToRad);
                PoreForce = slice.TotalPorePressure * Length;
                Weight = slice.Weight;
                foreach (UniformLoad load in loads)
                {
                    Weight += load.Magnitude * Math.Max(0.0, Math.Min(load.XEnd, slice.TopRight.X) - Math.Max(load.XStart, slice.TopLeft.X));
                }
                WaterVertical = slice.VPoreOnSurface;
                WaterHorizontal = slice.HPoreOnSurface;
                HorizontalMoment = slice.HPoreOnSurface * slice.ZCenterTop;
                X = slice.XCenter;
                ZBottom = slice.ZCenterBottom;
            }

            public double Alpha { get; private set; }

            public double Length { get; private set; }

            public double Cohesion { get; private set; }

            public double TanPhi { get; private set; }

            public double PoreForce { get; private set; }

            public double Weight { get; private set; }

            public double WaterVertical { get; private set; }

            public double WaterHorizontal { get; private set; }

            public double X { get; private set; }

            public double ZBottom { get; private set; }

            public double HorizontalMoment { get; private set; }

            public void AddHorizontalForce(double force, double level)
            {
                WaterHorizontal += force;
                HorizontalMoment += force * level;
            }

            public void Mirror()
            {
                Alpha = -Alpha;
                WaterHorizontal = -WaterHorizontal;
                HorizontalMoment = -HorizontalMoment;
                X = -X;
            }

            /// <summary>
            /// The effective normal force on the base (not below zero) from the equilibrium of the
            /// slice perpendicular to the interslice forces; the angle alpha - theta is limited as
            /// in Bishop's method to keep the divisor positive.
            /// </summary>
            public double GetEffectiveNormal(double factor, double theta)
            {
                double k = TanPhi / factor;
                double beta = Math.Max(Alpha - theta, 0.5 * Math.Atan(k) - Math.PI / 4.0);
                double normal = ((Weight - WaterVertical) * Math.Cos(theta) + WaterHorizontal * Math.Sin(theta)
                                 - PoreForce * Math.Cos(beta) - Cohesion * Length / factor * Math.Sin(beta))
                                / (Math.Cos(beta) + k * Math.Sin(beta));
                return Math.Max(0.0, normal);
            }
        }
    }
}
