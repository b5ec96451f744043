using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpatialGraphics;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
    [Collection("GUI")]
    public class HexSimViewerTests
    {
        // Two replicates of three steps on a 10x10 grid, one population with a two-value trait:
        // trait counts (CIN) at hexagon 9 in step 1 and at 12 in the last step, and one dispersal
        // path (DSP) in step 2, which has no hexagons when emptyPath is set.
        private static string WriteLog(bool emptyPath)
        {
            string path = Path.Combine(TestUtil.NewDir("viewer"), "deer.log");
            File.WriteAllText(path,
                "# Scenario: /ws/Scenarios/deer.xml\n" +
                "# Population(deer, 0)\n" +
                "# Trait(deer) : sex,female,male\n" +
                "# POP,2,3,100,10,10,0\n" +
                "STP,1,1\n" +
                "CIN,1,1,0,8,0,0,0,1,9\n" +
                "STP,1,2\n" +
                (emptyPath ? "DSP,1,2,0,8,0,0,0,0\n" : "DSP,1,2,0,8,0,0,0,3,9,10,11\n") +
                "STP,1,3\n" +
                "STP,2,1\n" +
                "STP,2,2\n" +
                "STP,2,3\n" +
                "CIN,2,3,0,8,1,0,0,1,12\n");
            return path;
        }

        // The viewer's main window, opened on the log as HexSimViewer.exe opens it.
        private static Form OpenViewer(string log)
        {
            Type type = Type.GetType("HexSimViewer.SimViewerForm, HexSimViewer", true);
            Form form = (Form)Activator.CreateInstance(type, log);
            form.Show();
            return form;
        }

        // A key pressed on the map view.
        private static void Press(Form form, Keys key)
        {
            Call(Field<GridViewCtrl>(form, "_gvc"), "OnKeyDown", new KeyEventArgs(key));
        }

        private static string Status(Form form)
        {
            return string.Join(" ", Field<StatusStrip>(form, "_stsMain").Items.Cast<ToolStripItem>().Where(i => i.Visible).Select(i => i.Text));
        }

        private static T Get<T>(Form form, string name)
        {
            object eng = Field<object>(form, "_engine");
            return (T)eng.GetType().GetProperty(name).GetValue(eng, null);
        }

        [Fact]
        public void ViewerKeysStepJumpRunToTheEndAndReset()
        {
            using (Form form = OpenViewer(WriteLog(false)))
            using (var modal = new GuiTestUtil.ModalAnswerer())
            {
                Assert.Contains("R = 1 T = 0", Status(form));
                Press(form, Keys.T);
                Press(form, Keys.T);
                Assert.Equal(2u, Get<uint>(form, "Step"));

                modal.Next.Enqueue(dlg =>
                {
                    Field<NumericUpDown>(dlg, "_nudReplicate").Value = 2;
                    Field<NumericUpDown>(dlg, "_nudStep").Value = 2;
                    Field<Button>(dlg, "_btnOK").PerformClick();
                });
                Press(form, Keys.J);
                Assert.Equal(2u, Get<uint>(form, "Replicate"));
                Assert.Equal(2u, Get<uint>(form, "Step"));

                Press(form, Keys.E);
                Assert.True(Get<bool>(form, "AtEnd"));
                Assert.Contains("R = 2 T = 3", Status(form));
                // The last step's trait count is drawn at hexagon 12; step 1's count at 9 is gone.
                GridGraphics gg = Field<GridGraphics>(form, "_gg");
                Assert.Equal(1, gg.GetHexagonColor(12));
                Assert.Equal(0, gg.GetHexagonColor(9));

                Press(form, Keys.Z);
                Assert.Contains("R = 1 T = 0", Status(form));
            }
        }

        [Fact]
        public void DispersalRecordWithoutPathStopsPlayback()
        {
            using (Form form = OpenViewer(WriteLog(true)))
            {
                Exception ex = Assert.Throws<Exception>(() => Press(form, Keys.E));
                Assert.Contains("movepath record with no path data", ex.Message);
                Assert.False(Get<bool>(form, "InPlayback"));
                Assert.False(Get<bool>(form, "AtEnd"));
                Assert.Equal(2u, Get<uint>(form, "Step"));
            }
        }
    }
}
