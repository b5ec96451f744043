using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUI;
using Xunit;
using static Tests.GuiTestUtil;
using static Tests.TestUtil;

namespace Tests
{
    // CATToolkit's window, CATDialog, opened stand-alone as 002's Main opens it. Its tabs' private
    // handlers are called by reflection; the file dialogs and message boxes they open are
    // answered by a timer. The Connectivity tab runs the "Network Flow.exe" and pythonflow stand-ins
    // from bin/.
    [Collection("GUI")]
    public class CATToolkitTests
    {
        // The window as 002's Main sets it up, shown without ShowDialog.
        private static CATDialog OpenCatWindow()
        {
            CATDialog dialog = new CATDialog(new WorkspaceManager());
            dialog.SetupForStandAlone();
            dialog.Show();
            return dialog;
        }

        // A 4 x 4 wide hexagon map with scores 1, 2, 3, 1, 2, 3, ...
        private static string NewHexMap(string dir)
        {
            GridGeometry grid = new GridGeometry(4, 4, false);
            float[] scores = HexMap.CreateScoresArray(grid.HexCount);
            for (int i = 1; i < scores.Length; i++)
                scores[i] = (i - 1) % 3 + 1;
            HexMap map = new HexMap(1, new WorkspaceManager());
            map.TimeStepPath = Path.Combine(dir, "habitat", "habitat.1.hxn");
            MethodResult r = new HexMapIO(grid).SaveHexMap(map, scores);
            Assert.True(r, r.Text);
            return map.TimeStepPath;
        }

        // The user brings the tab to the front before working in it.
        private static void SelectTab(CATDialog dialog, string tabField)
        {
            Field<TabControl>(dialog, "_tabCtrl").SelectedTab = Field<TabPage>(dialog, tabField);
            Application.DoEvents();
        }

        private static string OutputLog(CATDialog dialog)
        {
            return Field<RichTextBox>(dialog, "_rbxOutput").Text;
        }

        [Fact]
        public void CatWindowOpensStandAloneWithItsFourTabs()
        {
            using (CATDialog dialog = OpenCatWindow())
            {
                TabControl tabs = Field<TabControl>(dialog, "_tabCtrl");
                Assert.Equal(new[] { "HexMaps", "Graphs", "Connectivity", "Output" },
                    tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal("Connectivity", tabs.SelectedTab.Text);
                // Stand-alone, About replaces Other Functions.
                Assert.Equal(new[] { "About" }, dialog.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void HexMapsTabWritesTheScoresAsText()
        {
            string dir = TestUtil.NewDir("cat");
            string hxn = NewHexMap(dir);
            string text = Path.Combine(dir, "habitat.txt");
            using (CATDialog dialog = OpenCatWindow())
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                SelectTab(dialog, "_tabHexMaps");
                HxnAsciiFileCtrl ctrl = Field<HxnAsciiFileCtrl>(dialog, "_hxnFileCtrl");
                answerer.Next.Enqueue(FileName(hxn));
                Call(ctrl, "_btnHxnBrowse_Click", ctrl, EventArgs.Empty);
                answerer.Next.Enqueue(FileName(text));
                Call(ctrl, "_btnAsciiBrowse_Click", ctrl, EventArgs.Empty);

                Call(ctrl, "_btnRun_Click", ctrl, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                string[] lines = File.ReadAllLines(text);
                Assert.Equal(17, lines.Length);
                Assert.Equal("Hex_ID, Score", lines[0]);
                Assert.Equal("3, 3.000000", lines[3]);
                Assert.Contains("Wrote file " + text, OutputLog(dialog));
            }
        }

        [Fact]
        public void HexMapsTabRefusesAFileThatIsNoHexMap()
        {
            string dir = TestUtil.NewDir("cat");
            string notHxn = Path.Combine(dir, "scores.hxn");
            File.WriteAllText(notHxn, "HexID,Score\n1,0.5\n");
            string text = Path.Combine(dir, "scores.txt");
            using (CATDialog dialog = OpenCatWindow())
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                SelectTab(dialog, "_tabHexMaps");
                HxnAsciiFileCtrl ctrl = Field<HxnAsciiFileCtrl>(dialog, "_hxnFileCtrl");
                answerer.Next.Enqueue(FileName(notHxn));
                Call(ctrl, "_btnHxnBrowse_Click", ctrl, EventArgs.Empty);
                answerer.Next.Enqueue(FileName(text));
                Call(ctrl, "_btnAsciiBrowse_Click", ctrl, EventArgs.Empty);

                Call(ctrl, "_btnRun_Click", ctrl, EventArgs.Empty);

                Assert.Equal(new[] { "Invalid HexMap Conversion" }, answerer.Captions);
                Assert.False(File.Exists(text));
            }
        }

        [Fact]
        public void GraphsTabWritesAnLgfGraphOfTheHexMap()
        {
            string dir = TestUtil.NewDir("cat");
            string hxn = NewHexMap(dir);
            string lgf = Path.Combine(dir, "habitat.lgf");
            using (CATDialog dialog = OpenCatWindow())
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                SelectTab(dialog, "_tabGraphs");
                LgfFileCtrl ctrl = Field<LgfFileCtrl>(dialog, "_lgfFileCtrl");
                OrderedFileListCtrl hxnFiles = Field<OrderedFileListCtrl>(ctrl, "_hxnFilesCtrl");
                answerer.Next.Enqueue(FileName(hxn));
                Call(hxnFiles, "_btnAdd_Click", hxnFiles, EventArgs.Empty);
                Assert.Equal(new[] { hxn }, ctrl.HxnFullNames);
                answerer.Next.Enqueue(FileName(lgf));
                Call(ctrl, "_btnLgfBrowse_Click", ctrl, EventArgs.Empty);

                Call(ctrl, "_btnRun_Click", ctrl, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                List<string> lines = File.ReadAllLines(lgf).ToList();
                int nodes = lines.IndexOf("@nodes");
                int arcs = lines.IndexOf("@arcs");
                // A header line, then one line per hexagon.
                Assert.Equal(0, nodes);
                Assert.Equal(1 + 1 + 16, arcs);
                Assert.Contains("@attributes", lines);
                Assert.Contains("Wrote file " + lgf, OutputLog(dialog));
            }
        }

        [Fact]
        public void GraphsTabRefusesToRunWithoutAHexMap()
        {
            string lgf = Path.Combine(TestUtil.NewDir("cat"), "none.lgf");
            using (CATDialog dialog = OpenCatWindow())
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                SelectTab(dialog, "_tabGraphs");
                LgfFileCtrl ctrl = Field<LgfFileCtrl>(dialog, "_lgfFileCtrl");
                answerer.Next.Enqueue(FileName(lgf));
                Call(ctrl, "_btnLgfBrowse_Click", ctrl, EventArgs.Empty);

                Call(ctrl, "_btnRun_Click", ctrl, EventArgs.Empty);

                Assert.Equal(new[] { "Invalid LGF File Specification" }, answerer.Captions);
                Assert.False(File.Exists(lgf));
            }
        }

        // Five nodes and the arcs 1->2 (3), 1->3 (2), 2->4 (2), 3->4 (4), 4->5 (5), as the Graphs
        // tab writes an LGF graph; the values are capacities to the flow solver and lengths to
        // the betweenness solver.
        private static string FiveNodeGraph(string dir)
        {
            string graph = Path.Combine(dir, "five.lgf");
            File.WriteAllLines(graph, new[] { "@nodes", "label ", "1 ", "2 ", "3 ", "4 ", "5 ", "@arcs", "     label capacity ",
                "1 2 0 3 ", "1 3 1 2 ", "2 4 2 2 ", "3 4 3 4 ", "4 5 4 5 ", "@attributes" });
            return graph;
        }

        // Picks the function by its text in the drop-down, sets the graph and output files, runs
        // and waits for the solver to end; returns the output file's lines.
        private static string[] RunConnectivity(string function, string expectedCommand)
        {
            string dir = TestUtil.NewDir("cat");
            string graph = FiveNodeGraph(dir);
            string output = Path.Combine(dir, "values.txt");
            using (CATDialog dialog = OpenCatWindow())
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                CatFileCtrl ctrl = Field<CatFileCtrl>(dialog, "_catFileCtrl");
                ComboBox functions = Field<ComboBox>(ctrl, "_cbxFunction");
                functions.SelectedIndex = functions.Items.Cast<KeyValuePair<Enum, string>>().ToList().FindIndex(i => i.Value == function);
                answerer.Next.Enqueue(FileName(graph));
                Call(ctrl, "_btnGraphFileBrowse_Click", ctrl, EventArgs.Empty);
                answerer.Next.Enqueue(FileName(output));
                Call(ctrl, "_btnOutputFileBrowse_Click", ctrl, EventArgs.Empty);

                Call(ctrl, "_btnRun_Click", ctrl, EventArgs.Empty);

                // The solver runs on its own; the panel logs the output file when it exits.
                WaitFor(() => OutputLog(dialog).Contains("Wrote output file " + output));
                Assert.Empty(answerer.Captions);
                Assert.Contains(expectedCommand, OutputLog(dialog));
                return File.ReadAllLines(output);
            }
        }

        [Fact]
        public void ConnectivityTabRunsMaxFlowOnTheGraph()
        {
            // Maximum flows: 1->2 3, 1->3 2, 1->4 and 1->5 4 (2 by way of 2, 2 by way of 3),
            // 2->4 and 2->5 2, 3->4 and 3->5 4, 4->5 5, the others 0; a node's value is the flow
            // it sends or takes in, summed over all of them.
            Assert.Equal(new[] { "node flow", "1 13", "2 11", "3 14", "4 25", "5 15" },
                RunConnectivity("[Beta] Maximum Flow", "Network Flow.exe -mft "));
        }

        [Fact]
        public void ConnectivityTabRunsBetweennessCentralityOnTheGraph()
        {
            // Shortest paths through a node: 1->4 (length 5 by way of 2, not 6 by way of 3) and
            // 1->5 pass 2; 1->5, 2->5 and 3->5 pass 4.
            Assert.Equal(new[] { "node value", "1 0", "2 2", "3 0", "4 3", "5 0" },
                RunConnectivity("Shortest-Path Betweenness Centrality", "pythonflow.exe -b -a 0.05"));
        }

        [Fact]
        public void ConnectivityTabRefusesToRunWithoutAGraph()
        {
            string output = Path.Combine(TestUtil.NewDir("cat"), "flow.txt");
            using (CATDialog dialog = OpenCatWindow())
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                CatFileCtrl ctrl = Field<CatFileCtrl>(dialog, "_catFileCtrl");
                answerer.Next.Enqueue(FileName(output));
                Call(ctrl, "_btnOutputFileBrowse_Click", ctrl, EventArgs.Empty);

                Call(ctrl, "_btnRun_Click", ctrl, EventArgs.Empty);

                Assert.Equal(new[] { "Invalid Data" }, answerer.Captions);
                Assert.False(File.Exists(output));
            }
        }
    }
}
