using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.MStab;
using Quarovan.Stability.Calculation;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.IO.Xml;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;
using Xunit;

namespace Quarovan.Tests
{
    public class ClassicCalculationTests
    {
        private double lastProgress = -1;

        /// <summary>
        /// A project with one clay layer from x = 0 to 40 under a slope from z = 10 down to z = 0,
        /// down to z = -10, with a phreatic line at z = 2.
        /// </summary>
        private static MStabProject CreateProject()
        {
            var project = new MStabProject();
            StabilityModel model = project.Stability;
            var clay = new Soil { Name = "clay", AbovePhreaticLevel = 17, BelowPhreaticLevel = 18, Cohesion = 5, FrictionAngle = 25 };
            model.SoilModel.Soils.Add(clay);
            GeometryPoint[] loop = { P(0, 10), P(40, 0), P(40, -10), P(0, -10) };
            GeometryData geometry = model.Geometry;
            geometry.Points.AddRange(loop);
            var surface = new GeometrySurface();
            for (int i = 0; i < loop.Length; i++)
            {
                var curve = new GeometryCurve(loop[i], loop[(i + 1) % loop.Length]);
                geometry.Curves.Add(curve);
                surface.OuterLoop.CurveList.Add(curve);
            }
            geometry.Surfaces.Add(surface);
            model.SoilProfile.Surfaces.Add(new SoilLayer2D { GeometricObject = surface, Soil = clay });
            model.GeotechnicsData.CurrentWaternet.PhreaticLine = new PhreaticLine();
            model.GeotechnicsData.CurrentWaternet.PhreaticLine.Points.Add(P(0, 2));
            model.GeotechnicsData.CurrentWaternet.PhreaticLine.Points.Add(P(40, 2));
            return project;
        }

        private static GeometryPoint P(double x, double z)
        {
            return new GeometryPoint(x, 0, z);
        }

        private void ReportProgress(double progress)
        {
            lastProgress = progress;
        }

        [Fact]
        public void ClassicCalculationOnTheStandInRunsToItsResultConversion()
        {
            // As 004's runner does: the project goes to the classic calculation as XML.
            string input = new XmlSerializer().SerializeToString(CreateProject());
            int messageCount = LogManager.Messages.Count;

            using (var calculation = new StabilityCalculation())
            {
                calculation.RegisterProgress(ReportProgress);
                CalculationResult result = calculation.DoCalculate(input, out string output);
                MStabProject calculated = calculation.ClaimLoadedMStabProject();

                // The stand-in computes no classic result, so the run fails honestly, but the
                // engine's (empty) dump is still converted into the project's sliding data.
                Assert.Equal(CalculationResult.Failed, result);
                Assert.Equal(1.0, lastProgress);
                Assert.NotNull(calculated.SlidingData);
                Assert.Empty(calculated.SlidingData.SafetyZones);
                Assert.Contains(LogManager.Messages.Skip(messageCount), m => m.MessageType == LogMessageType.Error);
                calculated.Dispose();
            }
        }

        [Fact]
        public void ALayerWhoseSoilIsNotInTheSoilListFailsTheRunWithTheReason()
        {
            MStabProject project = CreateProject();
            SoilLayer2D layer = project.Stability.SoilProfile.Surfaces[0];
            // Quietly, as a file could hold it: published, the soil would join the soil list.
            DataEventPublisher.InvokeWithoutPublishingEvents(() =>
            {
                layer.GeometricObject = new GeometrySurface();
                layer.Soil = new Soil { Name = "peat" };
            });
            string input = new XmlSerializer().SerializeToString(project);

            using (var calculation = new StabilityCalculation())
            {
                CalculationResult result = calculation.DoCalculate(input, out string output);
                Assert.Equal(CalculationResult.InternalError, result);
                Assert.Contains("Soil peat of layer 0 was not found in the soil list.", output);
            }
        }

        [Fact]
        public void UnreadableInputFailsTheLoadWithTheReasonInTheOutput()
        {
            using (var calculation = new StabilityCalculation())
            {
                CalculationResult result = calculation.DoCalculate("<not a project", out string output);

                Assert.Equal(CalculationResult.InternalError, result);
                Assert.False(string.IsNullOrEmpty(output));
            }
        }

        [Fact]
        public void ReplacingTheSchematizedSurfaceLineKeepsTheLocationsSurfaceLine()
        {
            var surfaceLine = new LocalizedGeometryPointString();
            surfaceLine.Points.Add(P(0, 0));
            surfaceLine.Points.Add(P(10, 5));
            var locationInfo = new StabilityDikeLocationInfo { SurfaceLine = surfaceLine };

            var schematizedSurfaceLine = new SurfaceLine2();
            locationInfo.SchematizedSurfaceLine = schematizedSurfaceLine;

            // The new schematized line is tied to the shared surface line, and disposing the line
            // it replaces leaves the shared points alone.
            Assert.Same(surfaceLine, schematizedSurfaceLine.Geometry);
            Assert.Equal(2, surfaceLine.Points.Count);
        }
    }
}
