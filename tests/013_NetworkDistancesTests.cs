/*
 * Exercises NetworkDistances.exe on three kinds of input. A dBase reach table, optionally with an
 * ID column and a drainage table, gives a reach-to-reach distance matrix. An XML configuration
 * file drives an accumulating walk over the network. A .snw network file plus a start reach gives
 * a limited search outward from that reach. ReachTable and WriteDbf build the .dbf inputs, Network
 * writes a four-reach .snw file through StreamNetwork, and Row splits the matrix lines into cells.
 * One test also drives the program's DistanceMatrix class in-process through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HexSimDomain;
using Xunit;

namespace Tests
{
    public class NetworkDistancesTests
    {
        // Reaches as rows of a .dbf: rid is the row. Junction 0 is the outlet; reaches 0 and 1
        // end there, 2 and 3 join above reach 0, 4 and 5 above reach 1.
        private static string ReachTable(string dir)
        {
            string dbf = Path.Combine(dir, "reaches.dbf");
            string[] cols = { "FROM", "TO", "LENGTH", "ID", "KEY" };
            // Each row holds FROM junction, TO junction, LENGTH, ID and KEY. A reach drains into
            // the reach whose FROM equals its TO: row 2, from 3 to 1 with length 5, drains into
            // row 0, which starts at junction 1. ID 0 marks a reach without an id, and KEY matches
            // rows of the drainage table.
            double[,] rows = { { 1, 0, 10, 11, 100 }, { 2, 0, 15, 0, 101 }, { 3, 1, 5, 13, 102 },
                               { 4, 1, 8, 0, 103 }, { 5, 2, 12, 15, 104 }, { 6, 2, 6, 0, 105 } };
            WriteDbf(dbf, cols, rows);
            return dbf;
        }

        private static void WriteDbf(string path, string[] cols, double[,] rows)
        {
            IODbfFile table = new IODbfFile();
            // Columns are added in the order of cols, and SetFieldData below addresses them by
            // that same index.
            foreach (string c in cols)
                table.AddNFieldDesc(c, 10, (c == "LENGTH" || c == "DRAIN") ? 2 : 0);
            Assert.True(table.OpenDbfFile(path, true));
            table.WriteHeader();
            for (int r = 0; r < rows.GetLength(0); ++r)
            {
                for (int c = 0; c < cols.Length; ++c)
                    table.SetFieldData(c, rows[r, c]);
                table.WriteCurrentRecord();
            }
            // The header is written once before the records and again after all of them, so this
            // second write sees every row that WriteCurrentRecord added.
            table.WriteHeader();
            table.CloseDbfFile();
        }

        private static StreamNode Reach(uint rid, uint[] upstream, uint[] downstream, float length, float temp)
        {
            StreamNode node = new StreamNode();
            node.RID = rid;
            // InNodes lists the reaches upstream and OutNodes the reach downstream. The properties
            // length and temp are the names the command lines and the config file below refer to.
            node.InNodes.AddRange(upstream);
            node.OutNodes.AddRange(downstream);
            node.AddProperty("length", length);
            node.AddProperty("temp", temp);
            return node;
        }

        // Outlet reach 1 with reaches 2 and 3 above it, and reach 4 above reach 2.
        private static string Network(string dir)
        {
            StreamNetwork network = new StreamNetwork();
            // Lengths and temps are: reach 1, 100 and 16; reach 2, 200 and 14; reach 3, 150 and
            // 12; reach 4, 50 and 10. The expected distances below are sums of these lengths.
            network.AddNode(1, Reach(1, new uint[] { 2, 3 }, new uint[0], 100, 16));
            network.AddNode(2, Reach(2, new uint[] { 4 }, new uint[] { 1 }, 200, 14));
            network.AddNode(3, Reach(3, new uint[0], new uint[] { 1 }, 150, 12));
            network.AddNode(4, Reach(4, new uint[0], new uint[] { 2 }, 50, 10));
            string path = Path.Combine(dir, "net.snw");
            network.Write(path);
            return path;
        }

        private static string[] Row(string line)
        {
            // Cells are separated by single spaces and each is followed by one, so Trim drops the
            // trailing space before the split.
            return line.Trim().Split(' ');
        }

        [Fact]
        public void SelfTestWritesItsMatrix()
        {
            // The built-in test writes testdistance.txt into the working directory.
            string written = Path.Combine(Environment.CurrentDirectory, "testdistance.txt");
            try
            {
                string output = TestUtil.Run("NetworkDistances.exe", "-dm", out int code);
                Assert.Equal(0, code);
                Assert.Contains("Root = 0", output);
                string[] lines = File.ReadAllLines(written);
                Assert.Equal(6, lines.Length);
                // With no file names, -dm builds its own network, and its first row matches the
                // one ReachTable gives in the next test.
                Assert.Equal(new[] { "0", "12.5", "7.5", "9", "26", "23" }, Row(lines[0]));
            }
            finally
            {
                // The file is deleted even when an assertion fails, since it lies in the shared
                // working directory.
                File.Delete(written);
            }
        }

        [Fact]
        public void ReachTableGivesDistanceMatrix()
        {
            string dir = TestUtil.NewDir("nd");
            string dbf = ReachTable(dir);
            string output = Path.Combine(dir, "matrix.txt");

            // The arguments are the table, the FROM, TO and LENGTH column names, then the output
            // file.
            TestUtil.Run("NetworkDistances.exe", "-dm \"" + dbf + "\" FROM TO LENGTH \"" + output + "\"", out int code);

            Assert.Equal(0, code);
            string[] lines = File.ReadAllLines(output);
            Assert.Equal(6, lines.Length);
            // Midpoint to midpoint: reaches 0 and 1 meet at the outlet, (10 + 15) / 2; reach 4 is
            // 10/2 + 15 + 12/2 from reach 0.
            Assert.Equal(new[] { "0", "12.5", "7.5", "9", "26", "23" }, Row(lines[0]));
            // Reach 2 (length 5, above reach 0) is 10/2 + 5/2 = 7.5 from reach 0. The matrix is
            // symmetric, so row 4 starts with the same 26.
            Assert.Equal("26", Row(lines[4])[0]);

            // The graph method on a chain of reaches 10, 6 and 4 long, each draining into the one
            // before: midpoint to midpoint downstream, (4 + 6) / 2 + (6 + 10) / 2.
            Func<int[], string, SortedList<int, SortedList<int, double>>> graph = (rids, method) =>
            {
                // Each call builds a fresh DistanceMatrix and adds reach r with FROM r + 1 and TO
                // r, so it drains into reach r - 1. It then runs the named method on the rid list
                // and returns the private _distances, keyed by rid and then rid.
                object dm = Activator.CreateInstance(Type.GetType("NetworkDistances.DistanceMatrix, NetworkDistances"));
                for (int r = 0; r < 3; r++)
                    TestUtil.Call(dm, "AddReach", rids[r], r + 1, r, new[] { 10.0, 6, 4 }[r], 0.0);
                TestUtil.Call(dm, method, new List<int>(rids));
                return TestUtil.Field<SortedList<int, SortedList<int, double>>>(dm, "_distances");
            };
            // The rid at index 2 to the rid at index 0 is (4 + 6) / 2 + (6 + 10) / 2 = 5 + 8 = 13.
            Assert.Equal(13, graph(new[] { 0, 1, 2 }, "ComputeGraphDistanceMatrix")[2][0]);
            // RIDs other than 0..n-1.
            SortedList<int, SortedList<int, double>> d = graph(new[] { 10, 20, 30 }, "ComputeGraphDistanceMatrix");
            // Keys are the rids themselves: 20 to 10 is (6 + 10) / 2 = 8, and a reach to itself is
            // 0.
            Assert.Equal(new[] { 13.0, 8, 0 }, new[] { d[30][10], d[20][10], d[30][30] });
            // The second method must give the same three values on the same chain.
            d = graph(new[] { 10, 20, 30 }, "ComputeGraphDistanceMatrix2");
            Assert.Equal(new[] { 13.0, 8, 0 }, new[] { d[30][10], d[20][10], d[30][30] });
        }

        [Fact]
        public void IdColumnKeepsOnlyReachesWithIds()
        {
            string dir = TestUtil.NewDir("nd");
            string dbf = ReachTable(dir);
            string output = Path.Combine(dir, "matrix.txt");

            // Naming the ID column before the output file switches the output to rows labelled by
            // id.
            TestUtil.Run("NetworkDistances.exe", "-dm \"" + dbf + "\" FROM TO LENGTH ID \"" + output + "\"", out int code);

            Assert.Equal(0, code);
            string[] lines = File.ReadAllLines(output);
            // Only reaches with a nonzero ID appear: 11, 13 and 15, which are rows 0, 2 and 4. The
            // first line is the ids, and each later row starts with its id. Distances still run
            // through unlisted reaches: 11 to 15 is 26, passing reach 1, whose ID is 0.
            Assert.Equal(new[] { "11", "13", "15" }, Row(lines[0]));
            Assert.Equal(new[] { "11", "0", "7.5", "26" }, Row(lines[1]));
            Assert.Equal(4, lines.Length);
        }

        [Fact]
        public void OneReachGivesItsOneByOneMatrix()
        {
            // A headwater that drains straight into the outlet has no reach below it.
            string dir = TestUtil.NewDir("nd");
            string dbf = Path.Combine(dir, "reaches.dbf");
            WriteDbf(dbf, new[] { "FROM", "TO", "LENGTH" }, new double[,] { { 1, 0, 10 } });
            string output = Path.Combine(dir, "matrix.txt");

            TestUtil.Run("NetworkDistances.exe", "-dm \"" + dbf + "\" FROM TO LENGTH \"" + output + "\"", out int code);

            Assert.Equal(0, code);
            // A single reach gives a single cell, 0, followed by its separator space.
            Assert.Equal(new[] { "0 " }, File.ReadAllLines(output));
        }

        [Fact]
        public void DrainageTableGivesSegmentDimensions()
        {
            string dir = TestUtil.NewDir("nd");
            string dbf = ReachTable(dir);
            string drainage = Path.Combine(dir, "drainage.dbf");
            WriteDbf(drainage, new[] { "KEY", "DRAIN" },
                new double[,] { { 100, 100 }, { 101, 50 }, { 102, 10 }, { 103, 20 }, { 104, 30 }, { 105, 40 } });
            string output = Path.Combine(dir, "matrix.txt");

            // The drainage table follows the reach table. After FROM, TO and LENGTH come the DRAIN
            // and KEY column names, and KEY joins the two tables.
            TestUtil.Run("NetworkDistances.exe", "-dm \"" + dbf + "\" \"" + drainage + "\" FROM TO LENGTH DRAIN KEY \"" + output + "\"", out int code);

            Assert.Equal(0, code);
            Assert.Equal(6, File.ReadAllLines(output).Length);
            // segment.dimensions.txt is written into the folder of these files, one line per
            // reach.
            string[] dims = File.ReadAllLines(Path.Combine(dir, "segment.dimensions.txt"));
            Assert.Equal(6, dims.Length);
            string[] first = Row(dims[0]);
            // Wetted width 0.516 * drainage^0.6, reach length, and their product.
            Assert.Equal(0.516 * Math.Pow(100, 0.6), double.Parse(first[0], System.Globalization.CultureInfo.InvariantCulture), 6);
            // Row 0 has KEY 100 and so drainage 100: 0.516 * 100^0.6 is about 8.178, compared to
            // six decimals. Its length is 10.
            Assert.Equal("10", first[1]);
        }

        [Fact]
        public void ConfigurationFileAccumulatesAlongTheNetwork()
        {
            string dir = TestUtil.NewDir("nd");
            string network = Network(dir);
            string output = Path.Combine(dir, "reached.csv");
            string config = Path.Combine(dir, "config.xml");
            File.WriteAllText(config,
                "<config><network>" + network + "</network><output>" + output + "</output>" +
                "<rid>4</rid><controlProperty>length</controlProperty><controlType>accumulate</controlType>" +
                "<maxValue>1000</maxValue><operator>less</operator>" +
                "<accumulatorProperty>length</accumulatorProperty><staticProperty>temp</staticProperty></config>");

            // The config file path is the only argument.
            TestUtil.Run("NetworkDistances.exe", "\"" + config + "\"", out int code);

            Assert.Equal(0, code);
            // Rows give start rid, reached rid, accumulated length, and the reached reach's own
            // temp (10, 14, 16, 12 for reaches 4, 2, 1, 3). All reaches appear, since no total
            // nears the 1000 limit. The lengths 0, 0, 200, 200 run 50 below the next test's 0, 50,
            // 250, 250, and 50 is reach 4's length.
            Assert.Equal(new[] { "rid, rid, length, temp", "4, 4, 0, 10", "4, 2, 0, 14", "4, 1, 200, 16", "4, 3, 200, 12" },
                File.ReadAllLines(output));
        }

        [Fact]
        public void SearchFromOneReachWritesBesideTheProgram()
        {
            string dir = TestUtil.NewDir("nd");
            string network = Network(dir);
            // The result file is named from the start rid and written in bin beside the program,
            // so the test deletes it afterwards.
            string written = Path.Combine(TestUtil.BinDir, "NetworkDistances4.csv");
            try
            {
                // The arguments are the network file, start rid 4, limit 1000 and the length
                // property. Rows are rid and distance: 4 at 0, 2 at 50, then 1 and 3 both at 250.
                string output = TestUtil.Run("NetworkDistances.exe", "\"" + network + "\" 4 1000 length", out int code);
                Assert.Equal(0, code);
                Assert.Contains("done", output);
                Assert.Equal(new[] { "4,0", "2,50", "1,250", "3,250" }, File.ReadAllLines(written));

                // With a temperature property the limit is a temperature: the search stops at
                // reaches colder than 13.
                TestUtil.Run("NetworkDistances.exe", "\"" + network + "\" 4 13 length temp", out code);
                Assert.Equal(new[] { "4,0", "4,50,10" }, File.ReadAllLines(written));
            }
            finally
            {
                File.Delete(written);
            }
        }

        [Fact]
        public void FractionalTemperatureLimitIsTaken()
        {
            string dir = TestUtil.NewDir("nd");
            string network = Network(dir);
            string written = Path.Combine(TestUtil.BinDir, "NetworkDistances1.csv");
            try
            {
                // From the outlet, the first reach on each branch colder than 12.5.
                string output = TestUtil.Run("NetworkDistances.exe", "\"" + network + "\" 1 12.5 length temp", out int code);
                Assert.Contains("done", output);
                // Reach 2 at 14 is passed over. Each hit carries the summed lengths from the start
                // through the hit reach: 100 + 200 + 50 = 350 for reach 4 and 100 + 150 = 250 for
                // reach 3. Reach 3 at 12 is listed only because the limit keeps its fraction,
                // since 12 is not colder than 12.
                Assert.Equal(new[] { "1,0", "4,350,10", "3,250,12" }, File.ReadAllLines(written));
            }
            finally
            {
                File.Delete(written);
            }
        }

        [Fact]
        public void TooFewArgumentsPrintUsage()
        {
            // Two arguments are too few: the usage text is printed, and the exit code is still 0.
            string output = TestUtil.Run("NetworkDistances.exe", "net.snw 4", out int code);
            Assert.Equal(0, code);
            Assert.Contains("Usage: NetworkDistances network rid [maxDistance | temp] lengthProp tempProp op", output);
        }
    }
}
