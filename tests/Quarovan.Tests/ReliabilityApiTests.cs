using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quarovan.Geotechnics;
using Quarovan.Probabilistic;
using Quarovan.WTIStability;
using Quarovan.WTIStability.IO;
using Quarovan.WTIStability.Calculation.Wrapper;
using Xunit;

namespace Quarovan.Tests
{
    public class ReliabilityApiTests
    {
        private static readonly string ExampleFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dike.wti");

        private static WTIStabilityCalculation InitializeExample()
        {
            var calculation = new WTIStabilityCalculation();
            calculation.InitializeForProbabilistic(ExampleFile);
            return calculation;
        }

        [Fact]
        public void StochastsOfTheExampleAreTheSoilStrengthsAndTheModelUncertainty()
        {
            WTIStabilityCalculation calculation = InitializeExample();

            int count = calculation.GetStochastCount();
            var names = Enumerable.Range(1, count).Select(i =>
            {
                string name = null, type = null;
                double mean = 0, deviation = 0, shift = 0, par4 = 0;
                calculation.GetStochast(i, ref name, ref type, ref mean, ref deviation, ref shift, ref par4);
                return new { name, type, mean, deviation };
            }).ToList();

            Assert.Equal(9, count);
            Assert.Equal(new[] { "Cohesion", "FrictionAngle", "POP", "RatioCuPc" }, names.Take(4).Select(s => s.name));
            Assert.Equal("Normal", names[0].type);
            Assert.Equal(5, names[0].mean);
            Assert.Equal(1, names[0].deviation);
            Assert.Equal(5, calculation.GetInitialValue(1));
            Assert.Equal("ModelUncertaintyParameter", names[8].name);
            Assert.Equal("Deterministic", names[8].type);
            Assert.Equal(1, names[8].mean);
        }

        [Fact]
        public void ApplyAndRunGivesTheZValueOfARealisation()
        {
            WTIStabilityCalculation calculation = InitializeExample();
            double[] x = new double[calculation.GetStochastCount()];

            double deterministicZ = calculation.ApplyAndRun(x, 4.5);
            Assert.Equal(5, x[0]);
            Assert.Equal(25, x[1]);

            x[0] = 20;
            double strongerZ = calculation.ApplyAndRun(x, 4.5);

            Assert.InRange(deterministicZ, -0.2, 1.5);
            Assert.True(strongerZ > deterministicZ);
        }

        [Fact]
        public void MaxWaterLevelIsTheRiverSideDikeTop()
        {
            Assert.Equal(6, InitializeExample().GetMaxWaterLevel());
        }

        [Theory]
        [InlineData(DistributionType.Normal, 2.684)]
        [InlineData(DistributionType.LogNormal, 2.832)]
        public void ASoilsDesignValueLiesItsDesignDeviationFromTheMeanAndSetsTheMeanBack(DistributionType distributionType, double design)
        {
            StabilityModel model = WTIDeserializer.Deserialize(File.ReadAllText(ExampleFile), true);
            Soil clay = model.SoilModel.Soils[0];
            clay.CohesionStochast.DistributionType = distributionType;
            clay.CohesionStochast.DesignDeviation = -1.645;
            clay.CohesionStochast.DesignFactor = 1.25;
            model.IsReliability = true;
            model.DefaultInputModeAnalysisOption = ReliabilityAnalysisOption.DesignvalueMethod;
            try
            {
                // Mean 5 and standard deviation 1.
                Assert.Equal(design, clay.Cohesion, 3);
                clay.Cohesion = 2;
                Assert.Equal(2, clay.Cohesion, 2);
            }
            finally
            {
                model.IsReliability = false;
            }
        }

        [Fact]
        public void ValidateReportsWhatIsMissingFromTheModel()
        {
            WTIStabilityCalculation calculation = InitializeExample();
            XElement valid = XElement.Parse(calculation.Validate());
            Assert.DoesNotContain(valid.Descendants(), e => (string) e.Attribute("MessageType") == "Error");

            string broken = File.ReadAllText(ExampleFile).Replace("<GridXNumber>5</GridXNumber>", "<GridXNumber>0</GridXNumber>")
                                                                 .Replace("<XIntervalNumber>4</XIntervalNumber>", "<XIntervalNumber>-1</XIntervalNumber>");
            calculation.InitializeForProbabilistic(broken);

            XElement invalid = XElement.Parse(calculation.Validate());
            Assert.Contains(invalid.Descendants(), e => (string) e.Attribute("MessageType") == "Error" && e.Value.Contains("GridXNumber"));
        }
    }
}
