using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.WaternetCreator;
using Quarovan.Standard;
using Quarovan.Standard.Validation;
using Quarovan.WTIStability;
using Quarovan.WTIStability.Calculation;
using Quarovan.WTIStability.IO;
using Xunit;

namespace Quarovan.Tests
{
    /// <summary>
    /// Checks validation warnings on a model, and the waternet that the creator builds from a
    /// location and from a full calculation.
    /// </summary>
    public class ModelAndWaternetTests
    {
        /// <summary>
        /// A dike from x = 0 to 40: river toe at 10, crest from 15 to 20 at z = 5, polder toe at 25.
        /// </summary>
        private static SurfaceLine2 CreateDike()
        {
            var surfaceLine = new SurfaceLine2();
            surfaceLine.AddCharacteristicPoint(new GeometryPoint(0, 0, 0), CharacteristicPointType.SurfaceLevelOutside);
            surfaceLine.AddCharacteristicPoint(new GeometryPoint(10, 0, 0), CharacteristicPointType.DikeToeAtRiver);
            surfaceLine.AddCharacteristicPoint(new GeometryPoint(15, 0, 5), CharacteristicPointType.DikeTopAtRiver);
            surfaceLine.AddCharacteristicPoint(new GeometryPoint(20, 0, 5), CharacteristicPointType.DikeTopAtPolder);
            surfaceLine.AddCharacteristicPoint(new GeometryPoint(25, 0, 0), CharacteristicPointType.DikeToeAtPolder);
            surfaceLine.AddCharacteristicPoint(new GeometryPoint(40, 0, 0), CharacteristicPointType.SurfaceLevelInside);
            return surfaceLine;
        }

        private static SoilProfile1D CreateClayOnSand()
        {
            var profile = new SoilProfile1D();
            profile.Layers.Add(new SoilLayer1D { Soil = new Soil { Description = "clay" }, TopLevel = 5, BottomLevel = -4 });
            profile.Layers.Add(new SoilLayer1D { Soil = new Soil { Description = "sand" }, TopLevel = -4, BottomLevel = -20, IsAquifer = true });
            return profile;
        }

        [Fact]
        public void ValidatorWarnsWhileTheSurfaceLineLacksTrafficLoadPoints()
        {
            var model = new StabilityModel { SurfaceLine2 = CreateDike() };

            // The two counts must differ by exactly one, so the missing traffic-load points are
            // the only cause of the extra warning.
            int warningsWithoutTrafficLoad = Validator.Validate(model).Count(r => r.MessageType == ValidationResultType.Warning);
            // x = 16 and 19 lie on the crest, which runs from 15 to 20 at z = 5.
            model.SurfaceLine2.AddCharacteristicPoint(new GeometryPoint(16, 0, 5), CharacteristicPointType.TrafficLoadOutside);
            model.SurfaceLine2.AddCharacteristicPoint(new GeometryPoint(19, 0, 5), CharacteristicPointType.TrafficLoadInside);
            int warningsWithTrafficLoad = Validator.Validate(model).Count(r => r.MessageType == ValidationResultType.Warning);

            Assert.Equal(warningsWithTrafficLoad + 1, warningsWithoutTrafficLoad);
        }

        [Fact]
        public void WaternetCreatorMakesPhreaticLineAndAquiferHeadForADike()
        {
            var location = new Location
            {
                Surfaceline = CreateDike(),
                SoilProfile1D = CreateClayOnSand(),
                WaterLevelRiver = 4,
                WaterLevelPolder = -1,
                HeadInPLLine3 = 3,
                DikeSoilScenario = DikeSoilScenario.ClayDikeOnSand,
                PlLineCreationMethod = PlLineCreationMethod.ExpertKnowledgeRrd
            };
            var waternet = new Waternet();

            new WaternetCreator().UpdateWaternet(waternet, location);

            GeometryPointString phreatic = waternet.PhreaticLine;
            // x = 5 is riverward of the toe at 10, so the line there stands at the river level 4.
            Assert.Equal(4, phreatic.GetZAtX(5), 3);
            // At the crest the line has fallen 0.5 at x = 15 and 1.5 at x = 20 below the river
            // level.
            Assert.Equal(4 - 0.5, phreatic.GetZAtX(15), 3);
            Assert.Equal(4 - 1.5, phreatic.GetZAtX(20), 3);
            // x = 35 lies behind the polder toe, where the ground is at 0 and the polder level is
            // -1.
            Assert.True(phreatic.GetZAtX(35) < 0);
            // The aquifer line is found by its level -4, the top of the sand; Single fails when no
            // line or more than one line lies there.
            WaternetLine aquiferLine = waternet.WaternetLineList.Single(l => l.GetZAtX(30) == -4);
            // On the river side the head is the river level 4, not HeadInPLLine3 = 3.
            Assert.Equal(4, aquiferLine.HeadLine.GetZAtX(0), 3);
        }

        [Fact]
        public void TheInBetweenAquiferTakesTheHeadOfPl4()
        {
            SoilProfile1D profile = CreateClayOnSand();
            // The first sand keeps IsAquifer from CreateClayOnSand and now runs from -4 to -6,
            // between two clay layers. "sand 2" becomes a second aquifer below them.
            profile.Layers[1].BottomLevel = -6;
            profile.Layers.Add(new SoilLayer1D { Soil = new Soil { Description = "clay 2" }, TopLevel = -6, BottomLevel = -10 });
            profile.Layers.Add(new SoilLayer1D { Soil = new Soil { Description = "sand 2" }, TopLevel = -10, BottomLevel = -20, IsAquifer = true });
            var location = new Location
            {
                Surfaceline = CreateDike(), SoilProfile1D = profile, WaterLevelRiver = 4, WaterLevelPolder = -1,
                HeadInPLLine3 = 3, HeadInPLLine4 = 2,
                LeakageLengthInwardsPl3 = 100, LeakageLengthOutwardsPl3 = 100,
                LeakageLengthInwardsPl4 = 100, LeakageLengthOutwardsPl4 = 100,
                AdjustPl3And4ForUplift = false,
                DikeSoilScenario = DikeSoilScenario.ClayDikeOnClay, PlLineCreationMethod = PlLineCreationMethod.ExpertKnowledgeRrd
            };
            var waternet = new Waternet();

            new WaternetCreator().UpdateWaternet(waternet, location);

            WaternetLine inBetweenAquiferLine = waternet.WaternetLineList.First(l => l.GetZAtX(30) == -4);
            // The in-between aquifer takes HeadInPLLine4 = 2 rather than the river level or
            // HeadInPLLine3.
            Assert.Equal(2, inBetweenAquiferLine.HeadLine.GetZAtX(0), 3);
        }
    
        [Fact]
        public void CalculationUsesTheWaternetThatTheLocationCreates()
        {
            // dike.wti is read from the test assembly's directory, so it must be copied to the
            // output.
            string file = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "dike.wti");
            StabilityModel model = WTIDeserializer.Deserialize(System.IO.File.ReadAllText(file), false);
            StabilityLocation location = model.Location;
            // The calculation then builds the waternet from these location settings, and the
            // asserts read that waternet back from CurrentWaternet.
            location.WaternetCreationMode = WaternetCreationMode.CreateWaternet;
            location.DikeSoilScenario = DikeSoilScenario.ClayDikeOnSand;
            location.PlLineCreationMethod = PlLineCreationMethod.ExpertKnowledgeRrd;
            location.WaterLevelRiver = 5;
            location.HeadInPLLine3 = double.NaN;
            location.PiezometricHeads.HeadPl1 = -0.5;
            location.PiezometricHeads.HeadPl2 = 0;
            location.PiezometricHeads.HeadInPlLine2Inwards = 0;
            location.PiezometricHeads.LeakageLengthInwardsPl3 = 100;
            location.PiezometricHeads.LeakageLengthOutwardsPl3 = 100;

            CalculationResult result = new StabilityCalculation().RunCalculation(model);

            Assert.Equal(CalculationResult.Success, result);
            GeometryPointString phreatic = model.GeotechnicsData.CurrentWaternet.PhreaticLine;
            // At x = 0 the phreatic line stands at the river level 5, and at x = 31 it stands 1.5
            // lower, at 3.5.
            Assert.Equal(5, phreatic.GetZAtX(0), 3);
            Assert.Equal(5 - 1.5, phreatic.GetZAtX(31), 3);
            Assert.NotEmpty(model.GeotechnicsData.CurrentWaternet.WaternetLineList);
        }

        [Fact]
        public void AProfileWithoutAquiferPointsGetsItsPl3AtTheAquifer()
        {
            string file = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "dike.wti");
            StabilityLocation location = WTIDeserializer.Deserialize(System.IO.File.ReadAllText(file), false).Location;
            location.DikeSoilScenario = DikeSoilScenario.ClayDikeOnClay;
            location.PlLineCreationMethod = PlLineCreationMethod.ExpertKnowledgeRrd;
            location.WaterLevelRiver = 5;
            location.HeadInPLLine3 = 4;
            location.PiezometricHeads.LeakageLengthInwardsPl3 = 100;
            location.PiezometricHeads.LeakageLengthOutwardsPl3 = 100;
            var waternet = new Waternet();

            new WaternetCreator().UpdateWaternet(waternet, location);

            Assert.Contains(waternet.WaternetLineList, l => l.Name == "pl3");
        }
    }
}
