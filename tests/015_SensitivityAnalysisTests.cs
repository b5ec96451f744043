/*
 * Drives SensitivityAnalysisDialog on a scenario file the test writes, in range mode and in normal
 * mode. It checks what Generate writes: variant scenario files under a Sensitivity Analysis
 * folder, a KEY.csv beside them and a batchfile.xml in the workspace. The helpers run in a fixed
 * order. WriteScenario lays out ws/Scenarios/herd.xml, OpenDialog loads it through the Select
 * button, UseRow fills one grid row and Generate confirms. A ModalAnswerer must exist before any
 * handler that opens a modal window is called, because such calls block until its timer answers
 * them. The last test checks AppInfoData's validation messages without the dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SensitivityAnalysis;
using Xunit;
using static Tests.GuiTestUtil;
using static Tests.TestUtil;

namespace Tests
{
    // SensitivityAnalysisDialog as 015's Main opens it: range mode, or normal draws with -normal.
    // Its private handlers are called by reflection; the scenario file dialog and the message boxes
    // are answered by a timer.
    [Collection("GUI")]
    public class SensitivityAnalysisTests
    {
        // A workspace scenario whose populations' initialSize carries the appinfo <name> in
        // bin/scenario.xsd.
        private static string WriteScenario(params string[] populations)
        {
            // Tests take the workspace as the scenario's grandparent folder and expect Sensitivity
            // Analysis and batchfile.xml to be written there.
            string scenarios = Directory.CreateDirectory(Path.Combine(TestUtil.NewDir("sa"), "ws", "Scenarios")).FullName;
            string path = Path.Combine(scenarios, "herd.xml");
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<scenario>";
            foreach (string population in populations)
                xml += "<population><name>" + population + "</name><initialSize>100</initialSize></population>";
            // Every population starts at 100, so a different initialSize in a generated file shows
            // which value was applied.
            File.WriteAllText(path, xml + "<simulationParameters><timesteps>10</timesteps></simulationParameters></scenario>");
            return path;
        }

        private static string[] InitialSizes(string scenarioFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(scenarioFile);
            // Sizes come back in document order, which is the order of the names given to
            // WriteScenario, so index 0 is the first population.
            XmlNodeList nodes = doc.SelectNodes("/scenario/population/initialSize");
            string[] sizes = new string[nodes.Count];
            for (int i = 0; i < sizes.Length; i++)
                sizes[i] = nodes[i].InnerText;
            return sizes;
        }

        // The dialog as Main opens it, with the scenario chosen through Select Scenario.
        private static SensitivityAnalysisDialog OpenDialog(bool useNormal, string scenario, ModalAnswerer answerer)
        {
            SensitivityAnalysisDialog dialog = new SensitivityAnalysisDialog(useNormal);
            dialog.Show();
            // The file name is queued before the click because the handler's file dialog blocks
            // until the timer types the name in.
            answerer.Next.Enqueue(FileName(scenario));
            Call(dialog, "_btnSelect_Click", dialog, EventArgs.Empty);
            // The caption changes to include the file name only once the scenario has loaded.
            Assert.Equal("Sensitivity Analysis | herd.xml", dialog.Text);
            return dialog;
        }

        // Ticks Use in the row and types its last three cells as a user does.
        private static void UseRow(SensitivityAnalysisDialog dialog, int row, string min, string max, string count)
        {
            DataGridView dgv = Field<DataGridView>(dialog, "_dgv");
            // Column 1 is the Use checkbox. Calling the content-click handler ticks it as a click
            // does, whereas setting the cell value would not raise that event.
            Call(dialog, "_dgv_CellContentClick", dgv, new DataGridViewCellEventArgs(1, row));
            TypeIntoCell(dgv, 6, row, min);
            TypeIntoCell(dgv, 7, row, max);
            // Each TypeIntoCell commits its edit by moving to the next column. The count cell
            // commits by moving to column (8 + 1) mod ColumnCount.
            TypeIntoCell(dgv, 8, row, count);
        }

        // Presses Generate and confirms.
        private static void Generate(SensitivityAnalysisDialog dialog, ModalAnswerer answerer)
        {
            // The caption is added to Confirm first so the answerer presses OK or Yes instead of
            // closing the box. The assertion below requires that exactly this one message box
            // appeared.
            answerer.Confirm.Add("Confirm Sensitivity Parameterization File Generation");
            Call(dialog, "_btnGenerate_Click", dialog, EventArgs.Empty);
            Assert.Equal(new[] { "Confirm Sensitivity Parameterization File Generation" }, answerer.Captions);
        }

        [Fact]
        public void RangeModeWritesOneScenarioPerCombination()
        {
            string scenario = WriteScenario("Elk", "Deer");
            using (ModalAnswerer answerer = new ModalAnswerer())
            using (SensitivityAnalysisDialog dialog = OpenDialog(false, scenario, answerer))
            {
                // Elk takes 10, 20 and 30 and Deer takes 100 and 200, giving 3 × 2 = 6
                // combinations.
                UseRow(dialog, 0, "10", "30", "3");
                UseRow(dialog, 1, "100", "200", "2");
                Generate(dialog, answerer);
            }

            string ws = Path.GetDirectoryName(Path.GetDirectoryName(scenario));
            string target = Path.Combine(ws, "Sensitivity Analysis");
            Assert.Equal(6, Directory.GetFiles(Path.Combine(target, "Scenarios"), "*.xml").Length);
            // herd.3 must hold Elk 20 and Deer 200, the fourth pair if Elk varies slowest and
            // numbering starts at 0.
            Assert.Equal(new[] { "20", "200" }, InitialSizes(Path.Combine(target, "Scenarios", "herd.3.xml")));
            string[] key = File.ReadAllLines(Path.Combine(target, "KEY.csv"));
            // The key file has a header line plus one line per scenario, so key[4] describes
            // herd.3.
            Assert.Equal(7, key.Length);
            Assert.Equal("herd.3, Initial Size [ Elk ], 20, Initial Size [ Deer ], 200", key[4]);
            XmlDocument batch = new XmlDocument();
            batch.Load(Path.Combine(ws, "batchfile.xml"));
            // The batch file lists one scenario element per generated file.
            Assert.Equal(6, batch.SelectNodes("/batchFile/scenario").Count);
        }

        // A whole-number range that the count does not divide evenly still ends at its maximum.
        [Fact]
        public void RangeModeOfWholeNumbersReachesTheMaximum()
        {
            string scenario = WriteScenario("Elk");
            using (ModalAnswerer answerer = new ModalAnswerer())
            using (SensitivityAnalysisDialog dialog = OpenDialog(false, scenario, answerer))
            {
                // From 0 to 10 in 4 values the step is 10/3, not a whole number, yet the last
                // value (herd.3) must still be 10.
                UseRow(dialog, 0, "0", "10", "4");
                Generate(dialog, answerer);
            }

            string scenarios = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(scenario)), "Sensitivity Analysis", "Scenarios");
            Assert.Equal(new[] { "10" }, InitialSizes(Path.Combine(scenarios, "herd.3.xml")));
        }

        [Fact]
        public void NormalModeWritesOneScenarioPerDraw()
        {
            string scenario = WriteScenario("Elk");
            using (ModalAnswerer answerer = new ModalAnswerer())
            using (SensitivityAnalysisDialog dialog = OpenDialog(true, scenario, answerer))
            {
                // Mean 100, deviation 10, four samples.
                UseRow(dialog, 0, "100", "10", "4");
                // In normal mode the last three cells are read as mean, deviation and number of
                // draws.
                Generate(dialog, answerer);
            }

            string[] files = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(scenario)), "Sensitivity Analysis", "Scenarios"), "*.xml");
            Assert.Equal(4, files.Length);
            // initialSize is an xs:long, so every draw is written as a whole number; all lie within
            // five deviations of the mean, which a range from 100 to 10 would not.
            foreach (string file in files)
                Assert.InRange(long.Parse(InitialSizes(file)[0]), 50, 150);
        }

        [Fact]
        public void GenerationIsRefusedUntilAValidParameterIsInUse()
        {
            AppInfoData data = new AppInfoData(false);
            // Each state gives its own refusal text: first no data loaded at all, then records
            // present but none in use.
            Assert.Equal("No Parameterization Data Available.", data.ValidForGeneration().Text);

            data.Load(WriteScenario("Elk"));
            Assert.Equal("No Parameterization Data selected for use.", data.ValidForGeneration().Text);

            // Data[0] is the record for Elk's initialSize.
            AppInfoRecord record = data.Data[0];
            record.IsActive = true;
            record.MinValue = 150;
            record.MaxValue = 50;
            record.Increments = 3;
            // A minimum above the maximum makes the whole set invalid, and the record's own check
            // names the reason.
            Assert.Equal("There are invalid parameterization records.", data.ValidForGeneration().Text);
            Assert.Equal("Minimum value is greater than Maximum value.", record.ValidMinValue().Text);
        }
    }
}
