using System.Linq;
using System.Xml;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.Mathematics;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;
using Quarovan.WTIStability.IO;
using Xunit;

namespace Quarovan.Tests
{
    public class WtiSerializationTests
    {
        /// <summary>
        /// A clay dike (crest from x = 15 to 20 at z = 5) on a sand layer from z = 0 to -10, with a
        /// phreatic line, an aquifer line and a grid above the crest.
        /// </summary>
        private static StabilityModel CreateModel()
        {
            var model = new StabilityModel();
            var clay = new Soil { Description = "clay", AbovePhreaticLevel = 17, BelowPhreaticLevel = 18 };
            clay.CohesionStochast.Mean = 5;
            clay.FrictionAngleStochast.Mean = 25;
            clay.FrictionAngleStochast.Deviation = 2.5;
            var sand = new Soil { Description = "sand", AbovePhreaticLevel = 18, BelowPhreaticLevel = 20 };
            sand.FrictionAngleStochast.Mean = 32;
            model.SoilModel.Soils.Add(clay);
            model.SoilModel.Soils.Add(sand);

            GeometryData geometry = model.Geometry;
            geometry.Left = 0;
            geometry.Right = 40;
            geometry.Bottom = -10;
            GeometryPoint[] top = { P(0, 0), P(10, 0), P(15, 5), P(20, 5), P(25, 0), P(40, 0) };
            GeometryPoint[] bottom = { P(40, -10), P(0, -10) };
            geometry.Points.AddRange(top.Concat(bottom));
            // The clay and the sand share top[1] and top[4], so both loops reference the same
            // point objects.
            AddLayer(model, clay, top[1], top[2], top[3], top[4]);
            // The sand polygon wraps the dike with six points, which gives the six loop points
            // checked after reading.
            AddLayer(model, sand, top[0], top[1], top[4], top[5], bottom[0], bottom[1]);

            // The model's surface line takes the top of the geometry when first read.
            model.SurfaceLine2.AddCharacteristicPoint(top[1], CharacteristicPointType.DikeToeAtRiver);
            model.SurfaceLine2.AddCharacteristicPoint(top[2], CharacteristicPointType.DikeTopAtRiver);

            Waternet waternet = model.GeotechnicsData.CurrentWaternet;
            waternet.PhreaticLine = new PhreaticLine { Name = "PL 1" };
            waternet.PhreaticLine.Points.Add(P(0, 4));
            waternet.PhreaticLine.Points.Add(P(40, -1));
            var head = new HeadLine { Name = "PL 3" };
            head.Points.Add(P(0, 3));
            head.Points.Add(P(40, 2));
            waternet.HeadLineList.Add(head);
            var aquifer = new WaternetLine { Name = "aquifer", HeadLine = head };
            aquifer.Points.Add(P(0, 0));
            aquifer.Points.Add(P(40, 0));
            waternet.AddWaternetLine(aquifer);

            SlipCircleGrid grid = model.SlipCircle.SlipCircleGrid;
            grid.GridXLeft = 16;
            grid.GridXRight = 24;
            grid.GridZBottom = 6;
            grid.GridZTop = 12;
            grid.GridXNumber = 5;
            grid.GridZNumber = 4;
            model.SlipCircle.SlipCircleTangentLine.TangentLineZTop = -1;
            model.SlipCircle.SlipCircleTangentLine.TangentLineZBottom = -8;
            model.ModelUncertaintyParameter = 1.05;
            return model;
        }

        private static GeometryPoint P(double x, double z)
        {
            return new GeometryPoint(x, 0, z);
        }

        /// <summary>
        /// A layer of the soil on the polygon through the points, its curves and surface added to
        /// the model's geometry.
        /// </summary>
        private static void AddLayer(StabilityModel model, Soil soil, params GeometryPoint[] points)
        {
            var surface = new GeometrySurface();
            // The modulo closes each loop, and every curve goes into both the geometry and the
            // surface, so the two share the same instances.
            for (int i = 0; i < points.Length; i++)
            {
                var curve = new GeometryCurve(points[i], points[(i + 1) % points.Length]);
                model.Geometry.Curves.Add(curve);
                surface.OuterLoop.CurveList.Add(curve);
            }
            model.Geometry.Surfaces.Add(surface);
            model.SoilProfile.Surfaces.Add(new SoilLayer2D { GeometricObject = surface, Soil = soil });
        }

        [Fact]
        public void ModelSurvivesSerializeThenDeserialize()
        {
            StabilityModel model = CreateModel();
            // This sets 60 for the clay layer under the consolidation load; the value is read back
            // at the end.
            model.ConsolidationMatrix.SetConsolidation(model.ConsolidationLoad, model.SoilProfile.Surfaces[0], 60);
            string xml = WTISerializer.Serialize(model, true);

            StabilityModel read = WTIDeserializer.Deserialize(xml, true);

            // Writing the read model again must give the identical string, so any field lost or
            // reordered shows up.
            Assert.Equal(xml, WTISerializer.Serialize(read, true));
            Assert.Equal(new[] { "clay", "sand" }, read.Soils.Select(s => s.Description));
            // Same, not Equal: the layers must point at the very soil objects in the soil list.
            Assert.Same(read.Soils[0], read.SoilProfile.Surfaces[0].Soil);
            Assert.Same(read.Soils[1], read.SoilProfile.Surfaces[1].Soil);
            Assert.Equal(2.5, read.Soils[0].FrictionAngleStochast.Deviation);
            Assert.Same(read.Soils[0], read.Soils[0].FrictionAngleStochast.Owner);
            Assert.Same(read.Geometry, read.SoilProfile.Geometry);
            GeometrySurface sandSurface = read.SoilProfile.Surfaces[1].GeometrySurface;
            Assert.Same(read.Geometry.Surfaces[1], sandSurface);
            // Curve 0 of the sand loop runs from (0, 0) to (10, 0). Its end must be the very
            // geometry point at index 1, not a copy.
            Assert.Same(read.Geometry.Points[1], sandSurface.OuterLoop.CurveList[0].EndPoint);
            Assert.Equal(6, sandSurface.OuterLoop.Points.Count);
            // DikeTopAtRiver was placed on top[2], which is geometry point index 2.
            Assert.Same(read.Geometry.Points[2], read.SurfaceLine2.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver));
            Waternet waternet = read.GeotechnicsData.CurrentWaternet;
            Assert.Equal(4, waternet.PhreaticLine.GetZAtX(0));
            Assert.Same(waternet.HeadLineList[0], waternet.WaternetLineList[0].HeadLine);
            Assert.Equal(12, read.SlipCircle.SlipCircleGrid.GridZTop);
            Assert.Equal(1.05, read.ModelUncertaintyParameter);
            Assert.Equal(60, read.ConsolidationMatrix.GetConsolidation(read.ConsolidationLoad, read.SoilProfile.Surfaces[0]));
        }

        [Fact]
        public void ResultsAreLeftOutOnlyWhenAsked()
        {
            StabilityModel model = CreateModel();
            model.MinimumSafetyCurve = new SlidingCircle { Center = new Point2D(20, 9), Radius = 12, SafetyFactor = 1.3 };

            // Results are dropped when either the writer or the reader is told to leave them out.
            // The original model keeps its curve.
            Assert.Null(WTIDeserializer.Deserialize(WTISerializer.Serialize(model, false), true).MinimumSafetyCurve);
            Assert.NotNull(model.MinimumSafetyCurve);
            Assert.Null(WTIDeserializer.Deserialize(WTISerializer.Serialize(model, true), false).MinimumSafetyCurve);
            var curve = (SlidingCircle)WTIDeserializer.Deserialize(WTISerializer.Serialize(model, true), true).MinimumSafetyCurve;
            Assert.Equal(12, curve.Radius);
        }

        [Fact]
        public void OlderFileIsReadThroughOldNamesAndTheStabilityHandler()
        {
            // The old names must map onto current members: MinReqPercForcePointsInSlices becomes
            // RequiredForcePointsInSlices, and a top-level SlipPlaneMinDepth moves into
            // SlipPlaneConstraints.
            const string xml = "<StabilityModel Version=\"1.0\">" +
                               "<MinReqPercForcePointsInSlices>0.6</MinReqPercForcePointsInSlices>" +
                               "<SlipPlaneMinDepth>1.5</SlipPlaneMinDepth>" +
                               "<SlipPlaneConstraints><XEntryMax>12</XEntryMax>" +
                               "<IsXEntryMinUsed>true</IsXEntryMinUsed><IsXEntryMaxUsed>false</IsXEntryMaxUsed></SlipPlaneConstraints>" +
                               "</StabilityModel>";

            StabilityModel read = WTIDeserializer.Deserialize(xml, true);

            Assert.Equal(0.6, read.RequiredForcePointsInSlices);
            Assert.Equal(1.5, read.SlipPlaneConstraints.SlipPlaneMinDepth);
            // A used XEntryMin with no value reads as 0. An unused XEntryMax reads as NaN even
            // though 12 is written.
            Assert.Equal(0, read.SlipPlaneConstraints.XEntryMin);
            Assert.True(double.IsNaN(read.SlipPlaneConstraints.XEntryMax));
        }

        [Fact]
        public void ResultFileIsNotReadAsModel()
        {
            string xml = WTISerializer.SerializeResult(new StabilityAssessmentCalculationResult());

            // Result XML must be rejected as a model with an XmlException.
            Assert.Throws<XmlException>(() => WTIDeserializer.Deserialize(xml, false));
        }

        [Fact]
        public void ResultSurvivesSerializeThenDeserialize()
        {
            var curve = new SlidingCircle { Center = new Point2D(20, 9), Radius = 12, SafetyFactor = 1.3 };
            curve.Slices.Add(new Slice { TopLeft = new Point2D(10, 0), TopRight = new Point2D(11, 0.5), Weight = 12.5 });
            curve.Slices.Add(new Slice { TopLeft = new Point2D(11, 0.5), TopRight = new Point2D(12, 1), Weight = 30 });
            var waternet = new Waternet { PhreaticLine = new PhreaticLine() };
            waternet.PhreaticLine.Points.Add(P(0, 4));
            // The waternet line's head line is the phreatic line itself, so that reference must
            // survive reading.
            waternet.AddWaternetLine(new WaternetLine { HeadLine = waternet.PhreaticLine });
            var result = new StabilityAssessmentCalculationResult
            {
                FactorOfSafety = 1.3,
                Calculated = true,
                ZValue = 0.365,
                Curve = curve,
                Waternet = waternet,
                Location = new Location { WaterLevelRiver = 4.5 }
            };
            result.Messages.Add(new LogMessage(LogMessageType.Warning, null, "grid at its border"));
            string xml = WTISerializer.SerializeResult(result);

            StabilityAssessmentCalculationResult read = WTIDeserializer.DeserializeResult(xml);

            Assert.Equal(xml, WTISerializer.SerializeResult(read));
            Assert.Equal(1.3, read.FactorOfSafety);
            Assert.True(read.Calculated);
            Assert.Equal(0.365, read.ZValue);
            var readCurve = Assert.IsType<SlidingCircle>(read.Curve);
            Assert.Equal(9, readCurve.Center.Y);
            Assert.Equal(new[] { 12.5, 30 }, readCurve.Slices.Select(s => s.Weight));
            // Each slice must point back to the curve it was read into.
            Assert.Same(readCurve, readCurve.Slices[1].SlidingCurve);
            Assert.Same(read.Waternet.PhreaticLine, read.Waternet.WaternetLineList[0].HeadLine);
            Assert.Equal(4.5, read.Location.WaterLevelRiver);
            LogMessage message = Assert.Single(read.Messages);
            Assert.Equal(LogMessageType.Warning, message.MessageType);
            Assert.Equal("grid at its border", message.Message);
        }
    }
}
