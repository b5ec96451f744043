using System.IO;
using System.Xml;
using SensitivityAnalysis;
using Xunit;

namespace Tests
{
    public class SensitivityAnalysisTests
    {
        // A workspace scenario whose initialSize carries the appinfo <name> in bin/scenario.xsd.
        private static string WriteScenario()
        {
            string scenarios = Directory.CreateDirectory(Path.Combine(TestUtil.NewDir("sa"), "ws", "Scenarios")).FullName;
            string path = Path.Combine(scenarios, "elk.xml");
            File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<scenario><population><name>Elk</name><initialSize>100</initialSize></population>" +
                "<simulationParameters><timesteps>10</timesteps></simulationParameters></scenario>");
            return path;
        }

        private static string InitialSize(string scenarioFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(scenarioFile);
            return doc.SelectSingleNode("/scenario/population/initialSize").InnerText;
        }

        [Fact]
        public void RangeWritesOneScenarioPerIncrement()
        {
            string scenario = WriteScenario();
            AppInfoData data = new AppInfoData(false);
            data.Load(scenario);

            AppInfoRecord record = Assert.Single(data.Data);
            Assert.Equal("Initial Size", record.ParameterName);
            Assert.Equal(ContainerType.Population, record.Container);
            Assert.Equal("Elk", record.ContainerName);
            Assert.Equal(100.0, record.CurrentValue);

            record.IsActive = true;
            record.MinValue = 50;
            record.MaxValue = 150;
            record.Increments = 3;
            Assert.True(data.ValidForGeneration());
            data.Generate(false);

            string target = data.GetTargetDirectory();
            Assert.Equal(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(scenario)), "Sensitivity Analysis"), target);
            Assert.Equal("50", InitialSize(Path.Combine(target, "Scenarios", "elk.0.xml")));
            Assert.Equal("100", InitialSize(Path.Combine(target, "Scenarios", "elk.1.xml")));
            Assert.Equal("150", InitialSize(Path.Combine(target, "Scenarios", "elk.2.xml")));
            string[] key = File.ReadAllLines(Path.Combine(target, "KEY.csv"));
            Assert.Equal("elk.2, Initial Size [ Elk ], 150", key[3]);
            Assert.True(File.Exists(data.GetBatchFilePath()));
        }

        [Fact]
        public void NormalModeWritesOneScenarioPerSample()
        {
            AppInfoData data = new AppInfoData(true);
            data.Load(WriteScenario());
            AppInfoRecord record = data.Data[0];
            record.IsActive = true;
            record.MinValue = 100;
            record.MaxValue = 10;
            record.Increments = 4;

            data.Generate(true);

            string[] files = Directory.GetFiles(Path.Combine(data.GetTargetDirectory(), "Scenarios"), "*.xml");
            Assert.Equal(4, files.Length);
            // initialSize is an xs:long, so every draw is written as a whole number.
            foreach (string file in files)
            {
                long.Parse(InitialSize(file));
            }
        }

        [Fact]
        public void GenerationIsRefusedUntilAValidParameterIsInUse()
        {
            AppInfoData data = new AppInfoData(false);
            Assert.Equal("No Parameterization Data Available.", data.ValidForGeneration().Text);

            data.Load(WriteScenario());
            Assert.Equal("No Parameterization Data selected for use.", data.ValidForGeneration().Text);

            AppInfoRecord record = data.Data[0];
            record.IsActive = true;
            record.MinValue = 150;
            record.MaxValue = 50;
            record.Increments = 3;
            Assert.Equal("There are invalid parameterization records.", data.ValidForGeneration().Text);
            Assert.Equal("Minimum value is greater than Maximum value.", record.ValidMinValue().Text);
        }

        [Fact]
        public void DialogOpensWithItsIcon()
        {
            using (SensitivityAnalysisDialog dialog = new SensitivityAnalysisDialog(true))
            {
                Assert.Equal("Sensitivity Analysis", dialog.Text);
                Assert.NotNull(dialog.Icon);
            }
        }
    }
}
