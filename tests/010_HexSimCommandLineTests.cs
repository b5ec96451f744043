/*
 * Runs HexSimCommandLine.exe as a separate process through TestUtil.Run, then checks what it
 * prints and the files it writes. Most tests first build a 3 by 4 workspace in-process with
 * WorkspaceWithSeries. They then point the command line at that workspace folder and at files
 * under SeriesDir, so the in-process writer and the command-line reader must agree on folder
 * layout and map format. Outputs go to fresh folders from TestUtil.NewDir and are read back with
 * File.ReadAllLines, HexMapIO or AsciiData.
 */
using System;
using System.IO;
using HexSimDomain;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
    // HexSimCommandLine.exe run from bin/ as a user would, on workspaces, maps, scenarios and logs
    // made through 007.
    public class HexSimCommandLineTests
    {
        /// <summary>
        /// Wraps a path in double quotes so that a path containing spaces reaches the program as
        /// one argument; every path passed to Run below goes through it.
        /// </summary>
        private static string Q(string path)
        {
            return "\"" + path + "\"";
        }

        // A 3 by 4 workspace with a two-step series "Habitat": step 1 holds id + 0.5, step 2 twice
        // the id, imported through 007's HexmapsManager.
        private static WorkspaceManager WorkspaceWithSeries(out string csv)
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(3, 4, false, 1.0));
            csv = Path.Combine(wsm.CurrentWorkspace.FullName, "scores.csv");
            // There is one row per hexagon of the 3 by 4 grid, ids 1 to 12, so id 3 gives the row
            // 3,3.5,6.
            string text = "HexID,Cover,Depth\n";
            for (int i = 1; i <= 12; i++)
                text += i + "," + (i + 0.5) + "," + (2 * i) + "\n";
            File.WriteAllText(csv, text);
            // The assertion shows r.Text as its message, so a failed load reports why instead of a
            // bare false.
            MethodResult r = wsm.HMMgr.LoadTimeSeriesData("Habitat", new HexMapScoreData(csv, true, true));
            Assert.True(r, r.Text);
            return wsm;
        }

        private static string SeriesDir(WorkspaceManager wsm)
        {
            // This is the folder LoadTimeSeriesData fills with one Habitat.<step>.hxn file per
            // step, which the export tests below copy into and read.
            return Path.Combine(wsm.CurrentWorkspace.FullName, "Spatial Data", "Hexagons", "Habitat");
        }

        [Fact]
        public void NoArgumentsPrintTheOptionsAndABadOptionIsReported()
        {
            // With no arguments the usage text is printed, which includes this line. Option names
            // match case exactly: -exportcsv is unknown, while -exportCSV is known but needs three
            // arguments, not two.
            Assert.Contains("-convertHxnToAsc workspacePath seriesName seriesStep pixelsPerHexagon outputFile", TestUtil.Run("HexSimCommandLine.exe", "", out _));
            Assert.Contains("Unknown option", TestUtil.Run("HexSimCommandLine.exe", "-exportcsv a b c", out _));
            Assert.Contains("Wrong number of arguments to exportCSV", TestUtil.Run("HexSimCommandLine.exe", "-exportCSV a b", out _));
        }

        [Fact]
        public void ImportSpatialDataWritesAStepPerColumn()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(3, 4, false, 1.0));
            string ws = wsm.CurrentWorkspace.FullName;
            string csv = Path.Combine(ws, "scores.csv");
            File.WriteAllText(csv, "HexID,Cover,Depth\n1,0.5,1\n2,1,0\n3,2.5,7\n4,3,8\n5,0,0\n6,0,0\n7,0,0\n8,0,0\n9,0,0\n10,0,0\n11,0,0\n12,4,9\n");

            // The arguments are the workspace folder, the CSV file, the series name Cover, then
            // two flags. Each data column becomes one step of Cover, so Depth lands in
            // Cover.2.hxn.
            string output = TestUtil.Run("HexSimCommandLine.exe", "-importSpatialData " + Q(ws) + " " + Q(csv) + " Cover true true", out _);

            Assert.Contains("Finished importing spatial data.", output);
            HexMap map = new HexMap();
            map.TimeStepPath = Path.Combine(ws, "Spatial Data", "Hexagons", "Cover", "Cover.2.hxn");
            // The loaded array is indexed by hexagon id with slot 0 left at 0: depth[1] is hex 1's
            // value 1, depth[3] and depth[4] are 7 and 8, and depth[12] is the last row's 9.
            float[] depth = new HexMapIO(wsm.Grid).LoadHexMap(map);
            Assert.Equal(new float[] { 0, 1, 0, 7, 8 }, new ArraySegment<float>(depth, 0, 5));
            Assert.Equal(9f, depth[12]);
        }

        [Fact]
        public void ExportCsvOfASeriesFolderHasAColumnPerMapInStepOrder()
        {
            WorkspaceManager wsm = WorkspaceWithSeries(out _);
            string dir = SeriesDir(wsm);
            // Step 10 must come after step 2, and a file that is not a map gets no column.
            File.Copy(Path.Combine(dir, "Habitat.1.hxn"), Path.Combine(dir, "Habitat.10.hxn"));
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a map");
            string csv = Path.Combine(TestUtil.NewDir("cl"), "all.csv");

            string output = TestUtil.Run("HexSimCommandLine.exe", "-exportCSV " + Q(wsm.CurrentWorkspace.FullName) + " " + Q(dir) + " " + Q(csv), out _);

            Assert.Contains("Finished exporting to CSV", output);
            string[] lines = File.ReadAllLines(csv);
            // There are 13 lines: the header plus one row for each of the 12 hexagons.
            Assert.Equal(13, lines.Length);
            Assert.Equal(new[] { "HexID", "Habitat.1", "Habitat.2", "Habitat.10" }, Cells(lines[0]));
            Assert.Equal(new[] { "3", "3.5", "6", "3.5" }, Cells(lines[3]));
        }

        [Fact]
        public void ExportCsvOfOneMapListsItsScores()
        {
            WorkspaceManager wsm = WorkspaceWithSeries(out _);
            string csv = Path.Combine(TestUtil.NewDir("cl"), "one.csv");

            TestUtil.Run("HexSimCommandLine.exe", "-exportCSV " + Q(wsm.CurrentWorkspace.FullName) + " " + Q(Path.Combine(SeriesDir(wsm), "Habitat.2.hxn")) + " " + Q(csv), out _);

            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("HexID, Score", lines[0]);
            Assert.Equal("12, 24", lines[12]);
        }

        [Fact]
        public void ConvertHxnToCsvWritesTheStep()
        {
            WorkspaceManager wsm = WorkspaceWithSeries(out _);
            string csv = Path.Combine(TestUtil.NewDir("cl"), "step1.csv");

            // The arguments are the workspace, the series name, the step number and the output
            // file, so the step is picked by number rather than by file path.
            string output = TestUtil.Run("HexSimCommandLine.exe", "-convertHxnToCSV " + Q(wsm.CurrentWorkspace.FullName) + " Habitat 1 " + Q(csv), out _);

            Assert.Contains("Finished converting to CSV", output);
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("Hex_ID,Step_1", lines[0]);
            Assert.Equal(new[] { "4", "4.500000" }, Cells(lines[4]));
        }

        [Fact]
        public void ConvertHxnToCsvOfAMissingSeriesIsReported()
        {
            WorkspaceManager wsm = WorkspaceWithSeries(out _);
            string csv = Path.Combine(TestUtil.NewDir("cl"), "none.csv");

            string output = TestUtil.Run("HexSimCommandLine.exe", "-convertHxnToCSV " + Q(wsm.CurrentWorkspace.FullName) + " Nope 1 " + Q(csv), out _);

            Assert.Contains("Error converting hxn file: Spatial data series \"Nope\" does not exist.", output);
            // A missing series is reported on the output, and no CSV file is created.
            Assert.False(File.Exists(csv));
        }

        [Fact]
        public void ConvertHxnToAscWritesARaster()
        {
            WorkspaceManager wsm = WorkspaceWithSeries(out _);
            string asc = Path.Combine(TestUtil.NewDir("cl"), "step1.asc");

            // The 2 before the output file is pixelsPerHexagon.
            string output = TestUtil.Run("HexSimCommandLine.exe", "-convertHxnToAsc " + Q(wsm.CurrentWorkspace.FullName) + " Habitat 1 2 " + Q(asc), out _);

            Assert.Contains("Finished converting to Asc", output);
            AsciiData raster = new AsciiData();
            MethodResult r = raster.Load(asc);
            Assert.True(r, r.Text);
            string[] lines = File.ReadAllLines(asc);
            // Two pixels per hexagon across the grid's width.
            uint cols = (uint)Math.Ceiling(wsm.Grid.DistanceEW / wsm.Grid.HexWidth * 2);
            Assert.Equal("ncols " + cols, lines[0]);
            Assert.Equal("nodata_value -9999", lines[5]);
            // At two pixels per hexagon, the first row opens with hex 1's 1.5 twice and then hex
            // 2's 2.5 twice.
            Assert.StartsWith("1.5 1.5 2.5 2.5", lines[6]);
        }

        [Fact]
        public void ValidateScenarioPrintsTheSchemaErrors()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(3, 4, false, 1.0));
            Scenario scenario = new Scenario(wsm);
            scenario.Name = "deer";
            string xml = Scenario.GetXmlFullName(wsm, "deer");
            // The saved default scenario must pass the schema with only the finish line printed,
            // since the trimmed output is compared whole.
            Assert.True(scenario.Save(xml));
            string xsd = Path.Combine(TestUtil.BinDir, "scenario.xsd");

            Assert.Equal("Finished validating scenario", TestUtil.Run("HexSimCommandLine.exe", "-validateScenario " + Q(xml) + " " + Q(xsd), out _).Trim());

            string bad = Path.Combine(TestUtil.NewDir("cl"), "bad.xml");
            // An element the schema does not allow is put right after the opening scenario tag;
            // the expected text is the XML validator's own message.
            File.WriteAllText(bad, File.ReadAllText(xml).Replace("<scenario>", "<scenario><bogus />"));
            Assert.Contains("The element 'scenario' has invalid child element 'bogus'.", TestUtil.Run("HexSimCommandLine.exe", "-validateScenario " + Q(bad) + " " + Q(xsd), out _));
        }

        [Fact]
        public void CombineLogFilesRenumbersEachRunsLog()
        {
            // A results folder with one subfolder per run, each holding its replicate-1 log.
            string results = Path.Combine(TestUtil.NewDir("cl"), "deer");
            string log = "# Population(deer, 0)\n# Time Steps: 1\n# POP,1,1,12,3,4,0\nSTP,1,1\nBTH,1,1,0,3,0,0,5,8,0,0\nCEN,1,1,0,10,2,5,5\n";
            // Both runs get the identical log, so only the renumbering tells their records apart.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(results, "deer-1")).FullName, "deer.log"), log);
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(results, "deer-2")).FullName, "deer.log"), log);

            string output = TestUtil.Run("HexSimCommandLine.exe", "-combineLogFiles " + Q(results), out _);

            Assert.Contains("Finished combining log files.", output);
            string[] lines = File.ReadAllLines(Path.Combine(results, "deer-[all].log"));
            Assert.Equal(9, lines.Length);
            Assert.Equal("# POP,2,1,12,3,4,0", lines[2]);
            Assert.Equal("BTH,1,1,0,3,0,0,5,8,0,0", lines[4]);
            Assert.Equal("BTH,2,1,0,3,0,0,5,8,0,0", lines[7]);
        }
    }
}
