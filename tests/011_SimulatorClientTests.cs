using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SimulatorClient;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
    public class HexSimMonitorTests
    {
        // Start with 2 replicates runs the engine (the stand-in in bin/) twice, one after the other,
        // and shows its progress records in the Text tab and the chart; "Close On Completion"
        // closes the window after the second run. Resume clicks while replicate 1 ends leave the
        // engine list whole.
        [Fact]
        public void StartRunsTwoReplicatesAndShowsTheirProgress()
        {
            string scenarios = Path.Combine(TestUtil.NewDir("mon"), "ws", "Scenarios");
            Directory.CreateDirectory(scenarios);
            string scenario = Path.Combine(scenarios, "fish.xml");
            File.WriteAllText(scenario, "<scenario><population><name>fish</name><initialSize>50</initialSize></population>"
                + "<simulationParameters><timesteps>3</timesteps></simulationParameters></scenario>");

            string text = null;
            int chartedReplicates = -1;
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    HexSimMonitor form = new HexSimMonitor(scenario, "", TestUtil.BinDir);
                    form.Shown += (s, e) =>
                    {
                        TextBox replicates = Field<TextBox>(form, "_tbxReplicates");
                        replicates.Text = "2";
                        Call(form, "_tbxReplicates_Validated", replicates, EventArgs.Empty);
                        Field<CheckBox>(form, "_ckbCloseOnCompletion").Checked = true;
                        Field<Button>(form, "_btnStart").PerformClick();
                        // Resume walks the engine list on this thread while replicate 1 ends and
                        // its exit handler takes it off the list.
                        var clock = System.Diagnostics.Stopwatch.StartNew();
                        try { while (clock.ElapsedMilliseconds < 1500) Call(form, "_btnResume_Click", null, EventArgs.Empty); }
                        catch (Exception ex) { error = ex; }
                    };
                    form.FormClosing += (s, e) =>
                    {
                        text = Field<RichTextBox>(form, "_rbxMonitorOutput").Text;
                        object series = Field<object>(Field<ChartCtrl>(form, "_chart"), "_series");
                        chartedReplicates = ((System.Collections.ICollection)series).Count;
                    };
                    Application.Run(form);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000), "the monitor did not close on completion");
            Assert.Null(error);

            Assert.Contains("Replicate: 1, Population: fish, time step: 3, group members: 50, floaters: 0", text);
            Assert.Contains("Replicate: 2, Population: fish, time step: 3, group members: 50, floaters: 0", text);
            Assert.Equal(2, text.Split(new[] { "Simulation Complete" }, StringSplitOptions.None).Length - 1);
            Assert.Equal(2, chartedReplicates);

            // With no engine in the server folder, Start writes it to the error box and the
            // monitor is idle again, with no process left in its list.
            File.Copy(scenario, scenario = Path.Combine(scenarios, "trout.xml"));
            bool idle = false;
            int listed = -1;
            ui = new Thread(() =>
            {
                HexSimMonitor form = new HexSimMonitor(scenario, "", TestUtil.NewDir("noengine"));
                form.Shown += (s, e) =>
                {
                    try { Field<Button>(form, "_btnStart").PerformClick(); }
                    catch (Exception ex) { error = ex; }
                    idle = Field<Button>(form, "_btnStart").Enabled;
                    listed = ((System.Collections.ICollection)Field<object>(form, "_serverProcs")).Count;
                    text = Field<RichTextBox>(form, "_rbxErrors").Text;
                    form.Close();
                };
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000), "the monitor did not close");
            Assert.Null(error);
            Assert.True(idle);
            Assert.Equal(0, listed);
            Assert.Contains("Couldn't start server.", text);

            // Results of that name exist: Cancel in the overwrite warning stops the whole start,
            // so with 2 replicates at most 2 at a time the warning is shown once.
            Directory.CreateDirectory(Path.Combine(scenarios, "..", "Results", "trout"));
            GuiTestUtil.ModalAnswerer answerer = null;
            ui = new Thread(() =>
            {
                answerer = new GuiTestUtil.ModalAnswerer();
                HexSimMonitor form = new HexSimMonitor(scenario, "", TestUtil.BinDir);
                form.Shown += (s, e) =>
                {
                    Field<TextBox>(form, "_tbxReplicates").Text = "2";
                    Call(form, "_tbxReplicates_Validated", form, EventArgs.Empty);
                    Field<TextBox>(form, "_tbxMaxProcesses").Text = "2";
                    Call(form, "_tbxMaxProcesses_Validated", form, EventArgs.Empty);
                    Field<Button>(form, "_btnStart").PerformClick();
                    idle = Field<Button>(form, "_btnStart").Enabled;
                    form.Close();
                };
                Application.Run(form);
                answerer.Dispose();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000), "the monitor did not close");
            Assert.Equal(new[] { "Specified Name Already In Use" }, answerer.Captions);
            Assert.True(idle);
        }
    }
}
