/*
 * Runs OutputTransformer.exe as a separate process on logs written into a fresh folder, then
 * checks its console text or the csv files it leaves beside the log. Each test passes the argument
 * string its caller would build: a tally csv, a births report, a census, a projection matrix, a
 * batch xml or a scenario's results folder. The expected output file names and cell values are
 * therefore the program's contract. Every test but the projection one reuses the shared deer log,
 * so its asserted counts depend on that log's content.
 */
using System;
using System.IO;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
    public class OutputTransformerTests
    {
        // Writes TestUtil.DeerLog into the folder as deer.log.
        private static string WriteLog(string dir)
        {
            // Output files are named from this base name, for example deer_REPORT_births_deer.csv,
            // so renaming the log changes every expected path below.
            string path = Path.Combine(dir, "deer.log");
            File.WriteAllText(path, DeerLog);
            return path;
        }

        [Fact]
        public void TallyCsvCountsBirthsPerHexagon()
        {
            // The arguments TallySelectorDialog builds for a births csv over steps 1 to 2.
            string dir = TestUtil.NewDir("ot");
            string log = WriteLog(dir);

            // Only the console text that Run returns is kept. The 1-2 in the option is the step
            // range that reappears as _1_2_ in the csv's name.
            string output = TestUtil.Run("OutputTransformer.exe", "-output -csv:b:3:4:false:1-2:true,false \"" + log + "\"", out _);

            // This line shows the log was read as one replicate of two steps and that processing
            // reached the last step.
            Assert.Contains("Replicates: 1, Steps: 2, Replicate: 1, Step: 2", output);
            string[] lines = File.ReadAllLines(Path.Combine(dir, "deer_Births_TALLY_deer_1_2_groups.csv"));
            Assert.Equal(13, lines.Length);
            Assert.Equal(new[] { "5", "2.000000" }, Cells(lines[5]));
            Assert.Equal(new[] { "7", "1.000000" }, Cells(lines[7]));

            // A census with its own fields given after it leaves the csv its own fields.
            File.Delete(Path.Combine(dir, "deer_Births_TALLY_deer_1_2_groups.csv"));
            // The file was deleted first so that the comparison below reads what this second run
            // wrote, not the first run's file.
            TestUtil.Run("OutputTransformer.exe", "-output -csv:b:3:4:false:1-2:true,false -census:0 \"" + log + "\"", out _);
            // Adding a census with its own field list must leave the csv unchanged, so the whole
            // file is compared with the first run's lines.
            Assert.Equal(lines, File.ReadAllLines(Path.Combine(dir, "deer_Births_TALLY_deer_1_2_groups.csv")));
        }

        [Fact]
        public void BirthsReportListsEachBirth()
        {
            string dir = TestUtil.NewDir("ot");
            string log = WriteLog(dir);

            TestUtil.Run("OutputTransformer.exe", "-output -births \"" + log + "\"", out _);

            string[] lines = File.ReadAllLines(Path.Combine(dir, "deer_REPORT_births_deer.csv"));
            Assert.Equal(4, lines.Length);
            // Every cell of the birth row is checked, so adding or reordering report columns
            // breaks this assertion.
            Assert.Equal(new[] { "1", "2", "Breed", "0", "0", "3", "0", "10", "0", "0" }, Cells(lines[3]));
        }

        [Fact]
        public void CensusWritesOneFilePerCensusEvent()
        {
            string dir = TestUtil.NewDir("ot");
            string log = WriteLog(dir);

            TestUtil.Run("OutputTransformer.exe", "-output -census \"" + log + "\"", out _);

            // The census file name joins the log's base name, the population index and the census
            // event's name.
            string[] lines = File.ReadAllLines(Path.Combine(dir, "deer.0.Count deer.csv"));
            Assert.Equal(3, lines.Length);
            Assert.Equal(new[] { "1", "2", "12", "9", "3", "1.2", "6", "6" }, Cells(lines[2]));

            // A second population without traits gets its file too.
            File.WriteAllText(log, TestUtil.DeerLog.Replace("# Number", "# Population(heron, 1)\n# Number") + "EVR,1,2,1,Census,Count heron\nCEN,1,2,1,4,0\n");
            // The rewritten log declares heron as population 1 before the "# Number" line and
            // appends a census event with its record, so a second census file must appear.
            TestUtil.Run("OutputTransformer.exe", "-output -census \"" + log + "\"", out _);
            // Without traits the heron row has six cells, against eight for deer.
            Assert.Equal(new[] { "1", "2", "4", "4", "0", "1" }, Cells(File.ReadAllLines(Path.Combine(dir, "deer.1.Count heron.csv"))[1]));
        }

        [Fact]
        public void ResultsFolderLogsAreCombinedBeforeTheReport()
        {
            // A scenario's results folder holds one subfolder per run, each with its log.
            string results = Path.Combine(TestUtil.NewDir("ot"), "deer");
            // Both run subfolders get a copy of the same log.
            WriteLog(Directory.CreateDirectory(Path.Combine(results, "deer-1")).FullName);
            WriteLog(Directory.CreateDirectory(Path.Combine(results, "deer-2")).FullName);

            TestUtil.Run("OutputTransformer.exe", "-births \"" + results + "\"", out _);

            // The combined log is written into the results folder and named from the folder with
            // Combined appended. The report is then built from it.
            Assert.True(File.Exists(Path.Combine(results, "deerCombined.log")));
            string[] lines = File.ReadAllLines(Path.Combine(results, "deerCombined_REPORT_births_deer.csv"));
            // The report has more lines than the single-log report's four because both runs'
            // births are included.
            Assert.Equal(7, lines.Length);
        }

        [Fact]
        public void BatchFileRunsEachArgumentSet()
        {
            // The shape ScenarioCtrl writes to batchFile_Reports.xml; quotes around paths are dropped.
            string dir = TestUtil.NewDir("ot");
            string log = WriteLog(dir);
            string batch = Path.Combine(dir, "batchFile_Reports.xml");
            // Each args element is one argument set. The log path keeps its quotes inside arg, and
            // the program must drop them.
            File.WriteAllText(batch,
                "<OutputTransform>" +
                "<args><arg>-births</arg><arg>\"" + log + "\"</arg></args>" +
                "<args><arg>-csv:b:3:4:false:1-2:true,false</arg><arg>\"" + log + "\"</arg></args>" +
                "</OutputTransform>");

            // Given only the batch file, the program must run every argument set it holds.
            TestUtil.Run("OutputTransformer.exe", "\"" + batch + "\"", out _);

            Assert.True(File.Exists(Path.Combine(dir, "deer_REPORT_births_deer.csv")));
            Assert.True(File.Exists(Path.Combine(dir, "deer_Births_TALLY_deer_1_2_groups.csv")));
        }

        [Fact]
        public void ProjectionMatrixWithOnlyTheStepRangeGivesProbabilities()
        {
            // The arguments the Reports dialog builds for a projection matrix with neither raw
            // counts nor traits chosen.
            string dir = TestUtil.NewDir("ot");
            string log = Path.Combine(dir, "deer.log");
            File.WriteAllText(log,
                "# Population(deer, 0)\n" +
                "# Trait(deer) : Sex, Female, Male\n" +
                "# POP,1,2,12,3,4,0\n" +
                "STP,1,1\n" +
                "CIN,1,1,0,8,0,0,0,1,5\n" +
                "CIN,1,1,0,9,1,0,0,1,6\n" +
                "STP,1,2\n" +
                "CIN,1,2,0,8,1,0,0,1,5\n" +
                "CIN,1,2,0,9,1,0,0,1,6\n");

            TestUtil.Run("OutputTransformer.exe", "-output -projectionMatrix:1:2 \"" + log + "\"", out _);

            // Each matrix row is written as comma-separated values.
            Assert.Equal(new[] { "0, 0", "1, 1" }, File.ReadAllLines(Path.Combine(dir, "deer_REPORT_projection_deer_1_2__True.csv")));
        }

        [Fact]
        public void MissingOrWrongLogAndUnknownOptionsAreReported()
        {
            string dir = TestUtil.NewDir("ot");
            string missing = Path.Combine(dir, "none.log");
            Assert.Contains("File " + missing + " does not exist.", TestUtil.Run("OutputTransformer.exe", "-births \"" + missing + "\"", out _));

            string text = Path.Combine(dir, "deer.txt");
            // The file exists, so the failing check is the log-file check rather than the
            // existence check.
            File.WriteAllText(text, "");
            Assert.Contains("File " + text + " is not a log file.", TestUtil.Run("OutputTransformer.exe", "-births \"" + text + "\"", out _));

            string log = WriteLog(dir);
            // An unknown option is reported even when the log itself is valid.
            Assert.Contains("Unknown argument -bogus", TestUtil.Run("OutputTransformer.exe", "-bogus \"" + log + "\"", out _));
        }
    }
}
