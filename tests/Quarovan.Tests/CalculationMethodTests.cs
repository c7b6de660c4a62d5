using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.WTIStability;
using Quarovan.WTIStability.Calculation;
using Xunit;

namespace Quarovan.Tests
{
    public class CalculationMethodTests
    {
        /// <summary>
        /// One soil from x = 0 to 40 down to z = -15 under the surface through the points, with a
        /// phreatic line through the water points and water of unit weight 10.
        /// </summary>
        private static StabilityModel CreateModel(Soil soil, GeometryPoint[] surface, params GeometryPoint[] phreaticLine)
        {
            var model = new StabilityModel();
            model.SoilModel.Soils.Add(soil);
            GeometryData geometry = model.Geometry;
            geometry.Left = 0;
            geometry.Right = 40;
            geometry.Bottom = -15;
            GeometryPoint[] loop = surface.Concat(new[] { P(40, -15), P(0, -15) }).ToArray();
            geometry.Points.AddRange(loop);
            var geometrySurface = new GeometrySurface();
            for (int i = 0; i < loop.Length; i++)
            {
                var curve = new GeometryCurve(loop[i], loop[(i + 1) % loop.Length]);
                geometry.Curves.Add(curve);
                geometrySurface.OuterLoop.CurveList.Add(curve);
            }
            geometry.Surfaces.Add(geometrySurface);
            model.SoilProfile.Surfaces.Add(new SoilLayer2D { GeometricObject = geometrySurface, Soil = soil });

            var surfaceLine = new SurfaceLine2();
            foreach (GeometryPoint point in surface)
            {
                surfaceLine.Geometry.Points.Add(P(point.X, point.Z));
            }
            model.SurfaceLine2 = surfaceLine;
            Waternet waternet = model.GeotechnicsData.CurrentWaternet;
            waternet.UnitWeight = 10;
            waternet.PhreaticLine = new PhreaticLine();
            foreach (GeometryPoint point in phreaticLine)
            {
                waternet.PhreaticLine.Points.Add(point);
            }
            return model;
        }

        /// <summary>
        /// The slope z = 10 - x / 4, or its mirror image z = x / 4 about x = 20.
        /// </summary>
        private static GeometryPoint[] Slope(bool mirrored)
        {
            return mirrored ? new[] { P(0, 0), P(40, 10) } : new[] { P(0, 10), P(40, 0) };
        }

        private static Soil CreateSoil(double unitWeight, double cohesion, double frictionAngle)
        {
            return new Soil { AbovePhreaticLevel = unitWeight, BelowPhreaticLevel = unitWeight, Cohesion = cohesion, FrictionAngle = frictionAngle };
        }

        private static GeometryPoint P(double x, double z)
        {
            return new GeometryPoint(x, 0, z);
        }

        /// <summary>
        /// The safety factor that RunCalculation gives the curve when asked for that curve only.
        /// </summary>
        private static double Calculate(StabilityModel model, ModelOptions modelOption, SlidingCurve curve)
        {
            model.ModelOption = modelOption;
            model.SearchAlgorithm = SearchAlgorithm.Grid;
            curve.MaximumSliceWidth = 0.25;
            model.MinimumSafetyCurve = curve;
            model.OnlyMinimumSafetyCurve = true;
            Assert.Equal(CalculationResult.Success, new StabilityCalculation().RunCalculation(model));
            return curve.SafetyFactor;
        }

        private static SlidingCircle Circle(double x, double z, double radius)
        {
            return new SlidingCircle { Center = new Point2D(x, z), Radius = radius };
        }

        /// <summary>
        /// With phi = 0 both methods give F = c * R * arc length / moment of the sliding mass about
        /// the centre. The mass is the circular segment under the straight slope; its centroid lies
        /// on the normal from the centre to the slope.
        /// </summary>
        [Theory]
        [InlineData(ModelOptions.Bishop)]
        [InlineData(ModelOptions.Spencer)]
        public void CircleWithoutFrictionGivesCohesionTimesArcOverDrivingMoment(ModelOptions modelOption)
        {
            const double unitWeight = 18, cohesion = 10, xCentre = 20, zCentre = 12, radius = 10;
            StabilityModel model = CreateModel(CreateSoil(unitWeight, cohesion, 0), Slope(false), P(0, -14), P(40, -14));

            double factor = Calculate(model, modelOption, Circle(xCentre, zCentre, radius));

            double normalLength = Math.Sqrt(17);
            double distanceToSlope = (xCentre + 4 * zCentre - 40) / normalLength;
            double angle = 2 * Math.Acos(distanceToSlope / radius);
            double area = radius * radius * (angle - Math.Sin(angle)) / 2;
            double centroidDistance = 4 * radius * Math.Pow(Math.Sin(angle / 2), 3) / (3 * (angle - Math.Sin(angle)));
            double drivingMoment = unitWeight * area * centroidDistance / normalLength;
            double expected = cohesion * radius * radius * angle / drivingMoment;
            Assert.Equal(expected, factor, expected * 0.005);
        }

        /// <summary>
        /// A soil with the preconsolidation stress model has Su = S * sigma'v * OCR^m on the slip
        /// circle, OCR = (sigma'v + POP) / sigma'v, and no friction: F = R * (integral of Su along
        /// the arc) / driving moment, integrated here over the exact arc.
        /// </summary>
        [Fact]
        public void UndrainedStrengthFollowsThePreconsolidationStress()
        {
            const double unitWeight = 18, ratio = 0.3, exponent = 0.8, pop = 20, xCentre = 20, zCentre = 12, radius = 10;
            Soil soil = CreateSoil(unitWeight, 0, 0);
            soil.ShearStrengthModel = ShearStrengthModel.PreconsolidationStress;
            soil.UsePop = true;
            soil.POP = pop;
            soil.RatioCuPc = ratio;
            soil.StrengthIncreaseExponent = exponent;
            StabilityModel model = CreateModel(soil, Slope(false), P(0, -14), P(40, -14));

            double factor = Calculate(model, ModelOptions.Bishop, Circle(xCentre, zCentre, radius));

            double strength = 0;
            double momentOfWeight = 0;
            const int steps = 20000;
            for (int i = 0; i < steps; i++)
            {
                double angle = Math.PI * (i + 0.5) / steps;
                double x = xCentre - radius * Math.Cos(angle);
                double depth = 10 - x / 4 - (zCentre - radius * Math.Sin(angle));
                if (depth > 0)
                {
                    double stress = unitWeight * depth;
                    strength += ratio * Math.Pow(stress, 1 - exponent) * Math.Pow(stress + pop, exponent) * radius * Math.PI / steps;
                    momentOfWeight += stress * (xCentre - x) * radius * Math.Sin(angle) * Math.PI / steps;
                }
            }
            double expected = radius * strength / momentOfWeight;
            Assert.Equal(expected, factor, expected * 0.005);
        }

        /// <summary>
        /// Uplift-Van, phi = 0, flat ground: quarter circles of radius 5 left of x = 10 and right of
        /// x = 20 on a bar at z = -5, a load q on the active quarter. The soil moments of both
        /// quarters cancel; while the passive side can take its moment, F = (c * pi * R^2 + c *
        /// bar length * (R - R / 3)) / (q * R^2 / 2), with the bar force acting one third of the
        /// thickness above the bar.
        /// </summary>
        [Fact]
        public void DualCircleWithoutFrictionFollowsTheUpliftVanFormula()
        {
            const double cohesion = 40, radius = 5, barLength = 10, load = 250;
            StabilityModel model = CreateModel(CreateSoil(18, cohesion, 0), new[] { P(0, 0), P(40, 0) }, P(0, -14), P(40, -14));
            model.UniformLoads.Add(new UniformLoad { XStart = 5, XEnd = 10, Magnitude = load, LoadType = UniformLoad.LoadTypeEnum.Permanent });
            var dualCircle = new SlidingDualCircle
            {
                ActiveCircle = new Point2D(10, 0),
                PassiveCircle = new Point2D(20, 0),
                TangentLine = -radius,
                ActiveRadius = radius,
                PassiveRadius = radius
            };

            double factor = Calculate(model, ModelOptions.UpliftVan, dualCircle);

            double expected = (cohesion * Math.PI * radius * radius + cohesion * barLength * (radius - radius / 3)) / (load * radius * radius / 2);
            Assert.Equal(expected, factor, expected * 0.005);
        }

        /// <summary>
        /// Under water the water pressures on the surface and the pore pressures together are the
        /// buoyancy, so a submerged slope is as safe as the dry slope with the buoyant unit weight.
        /// </summary>
        [Theory]
        [InlineData(ModelOptions.Bishop)]
        [InlineData(ModelOptions.Spencer)]
        public void SubmergedSlopeIsAsSafeAsTheDrySlopeWithBuoyantWeight(ModelOptions modelOption)
        {
            StabilityModel submerged = CreateModel(CreateSoil(20, 5, 30), Slope(false), P(0, 12), P(40, 12));
            StabilityModel dry = CreateModel(CreateSoil(10, 5, 30), Slope(false), P(0, -14), P(40, -14));

            double submergedFactor = Calculate(submerged, modelOption, Circle(20, 12, 10));
            double dryFactor = Calculate(dry, modelOption, Circle(20, 12, 10));

            Assert.Equal(dryFactor, submergedFactor, dryFactor * 0.005);
        }

        /// <summary>
        /// The mirror image of a slope, its water table and its slip plane is as safe as the
        /// original, whichever way the mass slides.
        /// </summary>
        [Theory]
        [InlineData(ModelOptions.Bishop)]
        [InlineData(ModelOptions.Spencer)]
        [InlineData(ModelOptions.UpliftVan)]
        public void MirroredSlopeIsEquallySafe(ModelOptions modelOption)
        {
            var factors = new List<double>();
            foreach (bool mirrored in new[] { false, true })
            {
                Func<double, double> x = value => mirrored ? 40 - value : value;
                StabilityModel model = CreateModel(CreateSoil(18, 5, 30), Slope(mirrored), P(x(0), 6), P(x(40), -1));
                if (mirrored)
                {
                    model.GeotechnicsData.CurrentWaternet.PhreaticLine.SortPointsByXAscending();
                }
                SlidingCurve curve = Circle(20, 12, 10);
                if (modelOption == ModelOptions.Spencer)
                {
                    var plane = new SlidingPlane();
                    plane.SpencerSlipPlane.AddRange(new[] { new Point2D(x(4), 9), new Point2D(x(10), 4), new Point2D(x(20), 2.5), new Point2D(x(32), 2) }.OrderBy(p => p.X));
                    curve = plane;
                }
                else if (modelOption == ModelOptions.UpliftVan)
                {
                    model.SlipPlaneUpliftVan.ActiveSide = mirrored ? ActiveSideType.Right : ActiveSideType.Left;
                    curve = new SlidingDualCircle
                    {
                        ActiveCircle = new Point2D(x(14), 12),
                        PassiveCircle = new Point2D(x(24), 8),
                        TangentLine = -1,
                        ActiveRadius = 13,
                        PassiveRadius = 9,
                        LeftCircleIsActive = !mirrored
                    };
                }
                factors.Add(Calculate(model, modelOption, curve));
            }

            Assert.True(factors[0] > 0.5 && factors[0] < 10);
            Assert.Equal(factors[0], factors[1], factors[0] * 0.001);
        }

        /// <summary>
        /// Spencer's line of thrust, from the slices' own steps, stays within the slices of a deep
        /// plane; under the long shallow exit of the other plane it runs above the flat toe, and
        /// the force-point rule rejects that plane.
        /// </summary>
        [Fact]
        public void ForcePointRuleRejectsASpencerPlaneWhoseLineOfThrustLeavesTheSlices()
        {
            var valid = new List<bool>();
            foreach (double[] z in new[] { new double[] { 3, 2, 5 }, new double[] { 4, 4.5, 5 } })
            {
                StabilityModel model = CreateModel(CreateSoil(18, 5, 30), new[] { P(0, 10), P(20, 5), P(40, 5) }, P(0, 6), P(40, 3));
                var plane = new SlidingPlane();
                plane.SpencerSlipPlane.AddRange(new[] { new Point2D(2, 9.5), new Point2D(10, z[0]), new Point2D(18, z[1]), new Point2D(30, z[2]) });
                Calculate(model, ModelOptions.Spencer, plane);
                valid.Add(new SmoothSlidingPlaneValidator(60, 0.8).IsValid(plane));
            }

            Assert.Equal(new[] { true, false }, valid);
        }
    }
}
