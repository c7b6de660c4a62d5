using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.Logging;
using Quarovan.Standard.Validation;
using Quarovan.WTIStability;
using Quarovan.WTIStability.Calculation;
using Xunit;

namespace Quarovan.Tests
{
    /// <summary>
    /// Drives the searches with a bowl-shaped safety factor and checks the sliding-curve validators
    /// on hand-built curves.
    /// </summary>
    public class SearchAndValidatorTests
    {
        /// <summary>
        /// A stand-in method whose safety factor of a circle is a bowl around a chosen centre and
        /// radius, so that the searches can be checked against a known minimum.
        /// </summary>
        private class BowlCalculation : SlidingCurveCalculation
        {
            public double X0 = 7;
            public double Z0 = 6;
            public double R0 = 5;
            /// <summary>
            /// Every evaluated circle adds its factor here, so the count is the number of circles
            /// calculated.
            /// </summary>
            public readonly List<double> Values = new List<double>();

            public override void CreateSlices(SlidingCurve slidingCurve)
            {
                var circle = (SlidingCircle)slidingCurve;
                // One slice 2 wide around the centre, bottom 0 and top 1; the bowl ignores slice
                // content.
                slidingCurve.Slices.Add(CreateSlice(circle.Center.X - 1, circle.Center.X + 1, 0, 0, 1));
                slidingCurve.LeftPoint = new GeometryPoint(circle.Center.X - 1, 0, 1);
                slidingCurve.RightPoint = new GeometryPoint(circle.Center.X + 1, 0, 1);
            }

            public override void FillSlices(SlidingCurve slidingCurve)
            {
            }

            public override double GetSafetyFactor(SlidingCurve slidingCurve)
            {
                var circle = (SlidingCircle)slidingCurve;
                // The minimum is 1 at (X0, Z0, R0). Center.Y holds z.
                double value = 1 + Math.Pow(circle.Center.X - X0, 2) + Math.Pow(circle.Center.Y - Z0, 2) + Math.Pow(circle.Radius - R0, 2);
                Values.Add(value);
                return value;
            }
        }

        /// <summary>
        /// Rejects circles whose centre lies left of a given x.
        /// </summary>
        private class CentreRightOfValidator : ISlidingCurveValidator
        {
            public double XMin;

            public bool IsValid(SlidingCurve slidingCurve)
            {
                return ((SlidingCircle)slidingCurve).Center.X >= XMin;
            }

            /// <summary>
            /// False, so the search need not fill slices before asking this validator.
            /// </summary>
            public bool SlicesMustBeFilled()
            {
                return false;
            }
        }

        private static Slice CreateSlice(double xLeft, double xRight, double zBottomLeft, double zBottomRight, double zTop)
        {
            var slice = new Slice();
            slice.TopLeft.X = xLeft;
            slice.TopLeft.Y = zTop;
            slice.TopRight.X = xRight;
            slice.TopRight.Y = zTop;
            slice.BottomLeft.X = xLeft;
            slice.BottomLeft.Y = zBottomLeft;
            slice.BottomRight.X = xRight;
            slice.BottomRight.Y = zBottomRight;
            return slice;
        }

        /// <summary>
        /// A curve of slices 1 wide from the first x, with the given bottom levels at the walls and
        /// the top at z = 10.
        /// </summary>
        private static SlidingCurve CreateCurve(SlidingCurve curve, double xFirst, params double[] bottoms)
        {
            // n bottom levels give n - 1 slices. For example, x = 9 with bottoms 10, 8, 10 gives
            // slices 9-10 and 10-11, ending at x = 11.
            for (int i = 0; i < bottoms.Length - 1; i++)
            {
                curve.Slices.Add(CreateSlice(xFirst + i, xFirst + i + 1, bottoms[i], bottoms[i + 1], 10));
            }
            curve.LeftPoint = new GeometryPoint(xFirst, 0, 10);
            curve.RightPoint = new GeometryPoint(xFirst + bottoms.Length - 1, 0, 10);
            return curve;
        }

        /// <summary>
        /// A model whose slip circle grid has centres x = 0..4 and z = 4..8 with a step of 1 and one
        /// tangent line at z = 0.
        /// </summary>
        private static StabilityModel CreateGridModel()
        {
            var model = new StabilityModel();
            SlipCircleGrid grid = model.SlipCircle.SlipCircleGrid;
            grid.GridXLeft = 0;
            grid.GridXRight = 4;
            // Four intervals on 0..4 and on 4..8 give 5 × 5 = 25 centres.
            grid.XIntervalNumber = 4;
            grid.GridZBottom = 4;
            grid.GridZTop = 8;
            grid.ZIntervalNumber = 4;
            model.SlipCircle.SlipCircleTangentLine.TangentLineZTop = 0;
            model.SlipCircle.SlipCircleTangentLine.TangentLineNumber = 1;
            return model;
        }

        private static SlidingCurve RunSearch(StabilityModel model, SlidingCurvesProcessor search, SlidingCurveCalculation calculation, params ISlidingCurveValidator[] validators)
        {
            search.Initialize(model);
            search.SlidingCurveValidators.AddRange(validators);
            search.Calculation = calculation;
            return search.Calculate();
        }

        private static GeometryPoint P(double x, double z)
        {
            return new GeometryPoint(x, 0, z);
        }

        /// <summary>
        /// A clay dike (crest x = 15 to 20 at z = 5) on clay down to z = -10, the phreatic line at
        /// z = -2, with a slip circle grid, Uplift-Van grids on both sides of the crest and two
        /// Spencer planes below the inner slope (the line of thrust of the first runs above the
        /// flat toe in over a third of its slices); quick genetic settings.
        /// </summary>
        private static StabilityModel CreateDikeModel(ModelOptions modelOption, SearchAlgorithm searchAlgorithm)
        {
            var model = new StabilityModel();
            var clay = new Soil { Description = "clay", AbovePhreaticLevel = 18, BelowPhreaticLevel = 18 };
            clay.CohesionStochast.Mean = 10;
            clay.FrictionAngleStochast.Mean = 20;
            model.SoilModel.Soils.Add(clay);
            GeometryData geometry = model.Geometry;
            geometry.Left = 0;
            geometry.Right = 40;
            geometry.Bottom = -10;
            GeometryPoint[] points = { P(0, 0), P(10, 0), P(15, 5), P(20, 5), P(25, 0), P(40, 0), P(40, -10), P(0, -10) };
            geometry.Points.AddRange(points);
            var surface = new GeometrySurface();
            for (int i = 0; i < points.Length; i++)
            {
                // The modulo joins the last point (0, -10) back to the first, closing the loop.
                var curve = new GeometryCurve(points[i], points[(i + 1) % points.Length]);
                geometry.Curves.Add(curve);
                surface.OuterLoop.CurveList.Add(curve);
            }
            geometry.Surfaces.Add(surface);
            model.SoilProfile.Surfaces.Add(new SoilLayer2D { GeometricObject = surface, Soil = clay });
            model.SurfaceLine2 = new SurfaceLine2();
            // The first six points, from x = 0 to 40 at the top, form the surface line.
            foreach (GeometryPoint point in points.Take(6))
            {
                model.SurfaceLine2.Geometry.Points.Add(P(point.X, point.Z));
            }
            Waternet waternet = model.GeotechnicsData.CurrentWaternet;
            waternet.PhreaticLine = new PhreaticLine { Name = "PL 1" };
            waternet.PhreaticLine.Points.Add(P(0, -2));
            waternet.PhreaticLine.Points.Add(P(40, -2));

            SlipCircleGrid grid = model.SlipCircle.SlipCircleGrid;
            grid.GridXLeft = 22;
            grid.GridXRight = 26;
            // Two intervals give 3 × 3 centres, each tried with three tangent lines from 0 to -4.
            grid.XIntervalNumber = 2;
            grid.GridZBottom = 8;
            grid.GridZTop = 12;
            grid.ZIntervalNumber = 2;
            model.SlipCircle.SlipCircleTangentLine.TangentLineZTop = 0;
            model.SlipCircle.SlipCircleTangentLine.TangentLineZBottom = -4;
            model.SlipCircle.SlipCircleTangentLine.TangentLineNumber = 3;
            SlipPlaneUpliftVan upliftVan = model.SlipPlaneUpliftVan;
            upliftVan.SlipPlaneLeftGrid.GridXLeft = 16;
            upliftVan.SlipPlaneLeftGrid.GridXRight = 18;
            upliftVan.SlipPlaneLeftGrid.XIntervalNumber = 1;
            upliftVan.SlipPlaneLeftGrid.GridZBottom = 6;
            upliftVan.SlipPlaneLeftGrid.GridZTop = 8;
            upliftVan.SlipPlaneLeftGrid.ZIntervalNumber = 1;
            upliftVan.SlipPlaneRightGrid.GridXLeft = 24;
            upliftVan.SlipPlaneRightGrid.GridXRight = 26;
            upliftVan.SlipPlaneRightGrid.XIntervalNumber = 1;
            upliftVan.SlipPlaneRightGrid.GridZBottom = 2;
            upliftVan.SlipPlaneRightGrid.GridZTop = 4;
            upliftVan.SlipPlaneRightGrid.ZIntervalNumber = 1;
            upliftVan.SlipPlaneTangentLine.TangentLineZTop = -2;
            upliftVan.SlipPlaneTangentLine.TangentLineZBottom = -3;
            upliftVan.SlipPlaneTangentLine.TangentLineNumber = 2;
            model.CreateSlipPlane(new List<GeometryPoint> { P(17, 5), P(20, 1), P(25, -0.5), P(28, 0) }, false);
            model.CreateSlipPlane(new List<GeometryPoint> { P(15, 5), P(19, -2), P(26, -3), P(32, 0) }, false);

            model.ModelOption = modelOption;
            model.SearchAlgorithm = searchAlgorithm;
            model.MoveGrid = false;
            model.RequiredForcePointsInSlices = 0.5;
            model.GeneticAlgorithmOptions.PopulationCount = 6;
            model.GeneticAlgorithmOptions.GenerationCount = 3;
            model.LevenbergMarquardtOptions.IterationCount = 3;
            return model;
        }

        /// <summary>
        /// Every model is paired with every search algorithm.
        /// </summary>
        [Theory]
        [InlineData(ModelOptions.Bishop, SearchAlgorithm.Grid)]
        [InlineData(ModelOptions.Bishop, SearchAlgorithm.Genetic)]
        [InlineData(ModelOptions.Bishop, SearchAlgorithm.LevenbergMarquardt)]
        [InlineData(ModelOptions.Bishop, SearchAlgorithm.GeneticAndLevenbergMarquardt)]
        [InlineData(ModelOptions.UpliftVan, SearchAlgorithm.Grid)]
        [InlineData(ModelOptions.UpliftVan, SearchAlgorithm.Genetic)]
        [InlineData(ModelOptions.UpliftVan, SearchAlgorithm.LevenbergMarquardt)]
        [InlineData(ModelOptions.UpliftVan, SearchAlgorithm.GeneticAndLevenbergMarquardt)]
        [InlineData(ModelOptions.Spencer, SearchAlgorithm.Grid)]
        [InlineData(ModelOptions.Spencer, SearchAlgorithm.Genetic)]
        [InlineData(ModelOptions.Spencer, SearchAlgorithm.LevenbergMarquardt)]
        [InlineData(ModelOptions.Spencer, SearchAlgorithm.GeneticAndLevenbergMarquardt)]
        public void EveryModelAndSearchFindsACriticalSlipPlane(ModelOptions modelOption, SearchAlgorithm searchAlgorithm)
        {
            StabilityModel model = CreateDikeModel(modelOption, searchAlgorithm);

            CalculationResult result = new StabilityCalculation().RunCalculation(model);

            Assert.Equal(CalculationResult.Success, result);
            Assert.True(model.MinimumSafetyCurve.SafetyFactor > 0.5 && model.MinimumSafetyCurve.SafetyFactor < 10);
            // The result curve must carry the same factor as the minimum found.
            Assert.Equal(model.MinimumSafetyCurve.SafetyFactor, model.ResultSlidingCurve.SafetyFactor);
        }

        [Fact]
        public void GridSearchKeepsTheLowestValidCircle()
        {
            StabilityModel model = CreateGridModel();
            model.MoveGrid = false;
            // With the centre at x = 2 and z = 6, a radius of 6 reaches the tangent line at 0.
            // That gives 1 + (2 - 1)² + 0 + 0 = 2 at the best allowed centre.
            var calculation = new BowlCalculation { X0 = 1, Z0 = 6, R0 = 6 };

            var minimum = (SlidingCircle)RunSearch(model, new ControlBishopCalculation(model.SlipCircle), calculation,
                                                   new CentreRightOfValidator { XMin = 2 });

            Assert.Equal(2, minimum.Center.X, 6);
            Assert.Equal(6, minimum.Center.Y, 6);
            Assert.Equal(2, minimum.SafetyFactor, 6);
            // Only columns x = 2, 3 and 4 pass the validator. Their 3 × 5 centres are the only
            // ones calculated, so rejected circles are never evaluated.
            Assert.Equal(3 * 5, calculation.Values.Count);
            Assert.Equal(2, model.ResultSlidingCurve.SafetyFactor, 6);
        }

        [Fact]
        public void GridSearchMovesTheGridWhileTheMinimumLiesOnItsEdge()
        {
            StabilityModel model = CreateGridModel();
            // MoveGrid is left at its default, and X0 = 7 lies right of the grid 0..4.
            var calculation = new BowlCalculation { X0 = 7, Z0 = 6, R0 = 6 };

            var minimum = (SlidingCircle)RunSearch(model, new ControlBishopCalculation(model.SlipCircle), calculation);

            Assert.Equal(7, minimum.Center.X, 6);
            Assert.Equal(1, minimum.SafetyFactor, 6);
            Assert.Equal(4, model.SlipCircle.MovedSlipCircleGrid.GridXLeft, 6);
            Assert.Equal(8, model.SlipCircle.MovedSlipCircleGrid.GridXRight, 6);
            // This is 25 circles for the first grid plus 20 for the grid moved to 4..8, whose
            // column x = 4 was already calculated.
            Assert.Equal(5 * 5 + 4 * 5, calculation.Values.Count);
        }

        /// <summary>
        /// A width of 8 in 4 intervals and a height of 4 in 2 intervals give 5 × 3 centres, 2
        /// apart.
        /// </summary>
        private static void SetGrid(SlipCircleGrid grid, double xLeft, double zBottom)
        {
            grid.GridXLeft = xLeft;
            grid.GridXRight = xLeft + 8;
            grid.XIntervalNumber = 4;
            grid.GridZBottom = zBottom;
            grid.GridZTop = zBottom + 4;
            grid.ZIntervalNumber = 2;
        }

        [Fact]
        public void UpliftVanGridSearchWithGridMovesKeepsTheLeftCentreLeftAndBothCentresAboveTheSurface()
        {
            string file = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dike.wti");
            StabilityModel model = Quarovan.WTIStability.IO.WTIDeserializer.Deserialize(System.IO.File.ReadAllText(file), false);
            model.ModelOption = ModelOptions.UpliftVan;
            // Left centres x = 24..32 and z = 8..12; right centres x = 40..48 and z = 6..10.
            SetGrid(model.SlipPlaneUpliftVan.SlipPlaneLeftGrid, 24, 8);
            SetGrid(model.SlipPlaneUpliftVan.SlipPlaneRightGrid, 40, 6);
            model.SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZTop = -0.5;
            model.SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineZBottom = -3;
            model.SlipPlaneUpliftVan.SlipPlaneTangentLine.TangentLineNumber = 4;

            Assert.Equal(CalculationResult.Success, new StabilityCalculation().RunCalculation(model));

            var plane = (SlidingDualCircle)model.MinimumSafetyCurve;
            GeometryPointString surface = model.SurfaceLine2.Geometry;
            Assert.InRange(plane.SafetyFactor, 0.5, 1.95);
            Assert.True(plane.ActiveCircle.X < plane.PassiveCircle.X);
            Assert.True(plane.ActiveCircle.Y > surface.GetZAtX(plane.ActiveCircle.X) && plane.PassiveCircle.Y > surface.GetZAtX(plane.PassiveCircle.X));
        }

        [Fact]
        public void GeneticSearchReturnsTheLowestCircleItCalculated()
        {
            StabilityModel model = CreateGridModel();
            // The bowl's minimum lies halfway between grid nodes.
            var calculation = new BowlCalculation { X0 = 2.5, Z0 = 5.5, R0 = 5.5 };

            SlidingCurve minimum = RunSearch(model, new GeneticAlgorithmSingleCircleCalculation(model.SlipCircle), calculation);

            Assert.Equal(calculation.Values.Min(), minimum.SafetyFactor);
            Assert.True(minimum.SafetyFactor < 1.05);
        }

        [Fact]
        public void LevenbergMarquardtSearchFindsTheMinimumFromTheGridMiddle()
        {
            StabilityModel model = CreateGridModel();
            // Tangent lines at z = 1, 0 and -1 let the radius vary.
            model.SlipCircle.SlipCircleTangentLine.TangentLineZTop = 1;
            model.SlipCircle.SlipCircleTangentLine.TangentLineZBottom = -1;
            model.SlipCircle.SlipCircleTangentLine.TangentLineNumber = 3;
            // A radius of 5.8 from z = 5.3 reaches z = -0.5, between two tangent lines. The
            // asserts check one decimal.
            var calculation = new BowlCalculation { X0 = 3.2, Z0 = 5.3, R0 = 5.8 };

            var minimum = (SlidingCircle)RunSearch(model, new LevenbergMarquardtSingleCircleCalculation(model.SlipCircle), calculation);

            Assert.Equal(3.2, minimum.Center.X, 1);
            Assert.Equal(5.3, minimum.Center.Y, 1);
            Assert.Equal(5.8, minimum.Radius, 1);
            Assert.Equal(calculation.Values.Min(), minimum.SafetyFactor);
        }

        [Fact]
        public void LevenbergMarquardtSearchLogsAnInvalidStartAndFindsNothing()
        {
            StabilityModel model = CreateGridModel();
            var search = new LevenbergMarquardtSingleCircleCalculation(model.SlipCircle);

            // XMin = 100 rejects every centre of the grid 0..4, so the starting circle is already
            // invalid.
            SlidingCurve minimum = RunSearch(model, search, new BowlCalculation(), new CentreRightOfValidator { XMin = 100 });

            Assert.Null(minimum);
            // When nothing is found, the result factor is double.MaxValue.
            Assert.Equal(double.MaxValue, model.ResultSlidingCurve.SafetyFactor);
            Assert.Contains(LogManager.Messages, m => m.Subject == search && m.MessageType == LogMessageType.Warning);
        }

        [Fact]
        public void ValidatorReportsARepeatedSlipPlanePointAndItsRepairDeletesIt()
        {
            StabilityModel model = CreateDikeModel(ModelOptions.Spencer, SearchAlgorithm.Grid);
            // Inserting a copy of (20, 1) right after it gives five points. The repair must bring
            // the count back to four.
            model.SlipPlanes[0].Points.Insert(2, P(20, 1));

            IValidationResult repeated = model.ValidateSlipPlane().Single(r => r.ID.Contains("Same Start and End Point"));
            ((ValidationResult)repeated).Repair();

            Assert.Equal(4, model.SlipPlanes[0].Points.Count);
        }

        [Fact]
        public void SlidingCurveValidatorRejectsAnEntryOutsideTheEntryZone()
        {
            var constraints = new SlipPlaneConstraints { XEntryMin = 10, XEntryMax = 12 };
            var validator = new SlidingCurveValidator(constraints);

            // Curves enter at their left point: x = 9 and 13 lie outside the zone 10..12, and x =
            // 11 lies inside.
            Assert.False(validator.IsValid(CreateCurve(new SlidingCircle(), 9, 10, 8, 10)));
            Assert.True(validator.IsValid(CreateCurve(new SlidingCircle(), 11, 10, 8, 10)));
            Assert.False(validator.IsValid(CreateCurve(new SlidingCircle(), 13, 10, 8, 10)));
            // NaN removes the upper bound of the entry zone.
            constraints.XEntryMax = double.NaN;
            Assert.True(validator.IsValid(CreateCurve(new SlidingCircle(), 13, 10, 8, 10)));
        }

        [Fact]
        public void GeometryValidatorRejectsACurveEndingBeyondTheSurfaceLine()
        {
            var surface = new GeometryPointString();
            surface.Points.Add(new GeometryPoint(0, 0, 10));
            surface.Points.Add(new GeometryPoint(20, 0, 10));
            var validator = new SlidingCurveWithGeometryValidator(surface);

            // The surface ends at x = 20. Three bottoms from 17 end at 19, but four from 18 end at
            // 21.
            Assert.True(validator.IsValid(CreateCurve(new SlidingCircle(), 17, 10, 8, 10)));
            Assert.False(validator.IsValid(CreateCurve(new SlidingCircle(), 18, 10, 8, 9, 10)));
            // A bottom that lies at the surface level z = 10 along its whole length is rejected as
            // well.
            Assert.False(validator.IsValid(CreateCurve(new SlidingCircle(), 5, 10, 10, 10)));
        }

        [Fact]
        public void ForbiddenLineValidationRejectsACurveCrossingTheLine()
        {
            // The forbidden line is vertical at x = 5.5. There the curve's bottom is 9, halfway
            // between 8 and 10, so a line from z = 7 crosses it and a line from 9.5 does not.
            var forbidden = new ForbiddenLines { StartPoint = new GeometryPoint(5.5, 0, 7), EndPoint = new GeometryPoint(5.5, 0, 12) };
            var validator = new IntersectsForbiddenLineValidation(new List<ForbiddenLines> { forbidden });

            Assert.False(validator.IsValid(CreateCurve(new SlidingCircle(), 4, 10, 8, 10)));
            forbidden.StartPoint.Z = 9.5;
            Assert.True(validator.IsValid(CreateCurve(new SlidingCircle(), 4, 10, 8, 10)));
        }

        [Fact]
        public void AscendingValidatorRejectsABottomThatFallsAgainAfterRising()
        {
            var validator = new AscendingSlidingPlaneValidator();

            // Falling and then rising (10, 7, 6, 6, 8, 10) passes. Rising from 7 to 8 and then
            // falling to 6 fails.
            Assert.True(validator.IsValid(CreateCurve(new SlidingPlane(), 0, 10, 7, 6, 6, 8, 10)));
            Assert.False(validator.IsValid(CreateCurve(new SlidingPlane(), 0, 10, 7, 8, 6, 8, 10)));
        }

        [Fact]
        public void BelowSurfaceValidatorRejectsABottomAboveTheSurface()
        {
            var surface = new GeometryPointString();
            surface.Points.Add(new GeometryPoint(0, 0, 10));
            surface.Points.Add(new GeometryPoint(4, 0, 10));
            surface.Points.Add(new GeometryPoint(6, 0, 6));
            surface.Points.Add(new GeometryPoint(20, 0, 6));
            var validator = new SlidingPlaneBelowSurfaceLineValidator(surface);

            // The surface drops from 10 at x = 4 to 6 at x = 6, so it stands at 8 at x = 5. A
            // bottom of 6 there is below it, and a bottom of 9 is above it.
            Assert.True(validator.IsValid(CreateCurve(new SlidingPlane(), 2, 10, 7, 6, 6)));
            Assert.False(validator.IsValid(CreateCurve(new SlidingPlane(), 2, 10, 7, 7, 9)));
        }

        [Fact]
        public void SmoothValidatorRejectsSharpBendsAndForcesOutsideTheSlicesAndLogsTheCounts()
        {
            var validator = new SmoothSlidingPlaneValidator(30, 0.5);
            // This is a straight bottom with slope -1. A force at 9.5 lies between the bottom and
            // the top at 10.
            SlidingCurve plane = CreateCurve(new SlidingPlane(), 0, 10, 9, 8, 7);
            foreach (Slice slice in plane.Slices)
            {
                slice.RightForceY = 9.5;
            }

            Assert.True(validator.IsValid(plane));
            // The bottom's slope goes from 0 to -2 at x = 2.
            Assert.False(validator.IsValid(CreateCurve(new SlidingPlane(), 0, 10, 9, 9, 7)));
            // The force at 12 lies above the top at 10, and the force at 7 lies below the bottom
            // of slice 1, which runs from 9 to 8.
            plane.Slices[0].RightForceY = 12;
            plane.Slices[1].RightForceY = 7;
            Assert.False(validator.IsValid(plane));
            validator.LogEvaluations();

            LogMessage message = LogManager.Messages.Single(m => m.Subject == validator);
            // The message starts with the three evaluations and holds a count of 1 for each of the
            // two rejections.
            Assert.StartsWith("3 ", message.Message);
            Assert.Contains(": 1 ", message.Message);
            Assert.Contains(", 1 ", message.Message);
        }
    }
}
