using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUI;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
    // What the window tests share: a timer that answers the modal windows a handler opens, the
    // answers it gives as a user would, and the main window opened on a workspace made by the test.
    internal static class GuiTestUtil
    {
        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in AllControls(c))
                    yield return d;
            }
        }

        // Answers modal windows while a handler runs: a message box is closed and its caption
        // kept, or its OK or Yes pressed when its caption is in Confirm; a dialog of a type in
        // Answers is handed to its answer once, and any other dialog to the next answer in Next.
        // The type names of the dialogs answered are kept in Answered.
        public sealed class ModalAnswerer : IDisposable
        {
            private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
            public readonly List<string> Captions = new List<string>();
            public readonly List<string> Confirm = new List<string>();
            public readonly Dictionary<Type, Action<Form>> Answers = new Dictionary<Type, Action<Form>>();
            public readonly Queue<Action<Form>> Next = new Queue<Action<Form>>();
            public readonly List<string> Answered = new List<string>();
            // Dialogs whose answer is running; a dialog it opens is answered meanwhile.
            private readonly HashSet<Form> _busy = new HashSet<Form>();

            public ModalAnswerer()
            {
                _timer.Interval = 100;
                _timer.Tick += Tick;
                _timer.Start();
            }

            private void Tick(object sender, EventArgs e)
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || !form.Modal || _busy.Contains(form))
                        continue;
                    Action<Form> answer;
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        Captions.Add(form.Text);
                        Button ok = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "OK" || b.Text.Replace("&", "") == "Yes");
                        if (Confirm.Contains(form.Text) && ok != null)
                            ok.PerformClick();
                        else
                            form.Close();
                        continue;
                    }
                    if (Answers.TryGetValue(form.GetType(), out answer))
                        Answers.Remove(form.GetType());
                    else if (Next.Count > 0)
                        answer = Next.Dequeue();
                    else
                        continue;
                    Answered.Add(form.GetType().Name);
                    // The answer runs after this tick, so the dialogs and message boxes it opens
                    // are answered by later ticks.
                    _busy.Add(form);
                    Form dialog = form;
                    dialog.BeginInvoke((MethodInvoker)delegate
                    {
                        try { answer(dialog); }
                        finally { _busy.Remove(dialog); }
                    });
                }
            }

            public void Dispose()
            {
                _timer.Stop();
                _timer.Dispose();
            }
        }

        // Types text into a grid cell as a user does, ending the edit by moving to another cell
        // (by default the next column of the same row).
        public static void TypeIntoCell(DataGridView dgv, int col, int row, string text, int nextCol = -1, int nextRow = -1)
        {
            dgv.CurrentCell = dgv[col, row];
            dgv.BeginEdit(true);
            dgv.EditingControl.Text = text;
            dgv.CurrentCell = nextCol < 0 ? dgv[(col + 1) % dgv.ColumnCount, row] : dgv[nextCol, nextRow];
        }

        // In an open or save file dialog: types the file name in and accepts it.
        public static Action<Form> FileName(string file)
        {
            return form =>
            {
                AllControls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                AllControls(form).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
        }

        // Types the text into the dialog's text box and presses its OK button.
        public static Action<Form> TypeText(string textBox, string text)
        {
            return form =>
            {
                Field<TextBox>(form, textBox).Text = text;
                Field<Button>(form, "_btnOK").PerformClick();
            };
        }

        // Presses the dialog's button.
        public static Action<Form> Press(string button)
        {
            return form => Field<Button>(form, button).PerformClick();
        }

        // Closes the dialog as its Cancel button does.
        public static void Cancel(Form form)
        {
            form.DialogResult = DialogResult.Cancel;
        }

        // Types a series name (and step) into the chooser as a user does, leaving each box, and
        // presses its OK button.
        public static Action<Form> ChooseSeries(string name, uint step = 0)
        {
            return form =>
            {
                Field<TextBox>(form, "_tbxSeries").Text = name;
                Call(form, "_tbxSeries_Leave", form, EventArgs.Empty);
                if (step > 0)
                {
                    Field<HexSimGUIUtils.NumIntBox>(form, "_nbxStep").Number = (int)step;
                    Call(form, "_nbxStep_Leave", form, EventArgs.Empty);
                }
                Field<Button>(form, "_btnOK").PerformClick();
            };
        }

        // Handles the window's events until done, or fails after the time.
        public static void WaitFor(Func<bool> done, int timeoutMs = 30000, string what = "timed out")
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done(), what);
        }

        // A workspace made by the test, holding a saved scenario for each name.
        public static string NewWorkspaceWithScenarios(params string[] names)
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            foreach (string name in names)
            {
                Scenario scenario = new Scenario(wsm);
                scenario.Name = name;
                MethodResult r = scenario.Save(Scenario.GetXmlFullName(wsm, name));
                Assert.True(r, r.Text);
            }
            return wsm.CurrentWorkspace.FullName;
        }

        // The main window with the workspace opened as File > Open Workspace does after its
        // folder dialog.
        public static BaseForm OpenMainWindow(string workspace)
        {
            BaseForm form = new BaseForm(new WorkspaceManager());
            form.Show();
            Assert.True((bool)Call(form, "OpenWorkspace", workspace));
            return form;
        }

        // Opens the named scenario as the list's Open button does.
        public static ScenarioCtrl OpenScenarioTab(BaseForm form, string name)
        {
            ScenarioListCtrl list = Field<ScenarioListCtrl>(form.WSCtrls, "_scenarioListCtrl");
            ListBox box = Field<ListBox>(list, "_lbxScenarios");
            box.SelectedItem = name;
            Call(list, "OpenScenarioHandler", list, EventArgs.Empty);
            TabPage page = form.GetScenarioTabPage(name);
            Assert.NotNull(page);
            return (ScenarioCtrl)page.Controls[0];
        }

        // The main window on a new workspace with one saved scenario, "Alpha", opened in its tab.
        public static BaseForm OpenMainWindow(out ScenarioCtrl ctrl)
        {
            BaseForm form = OpenMainWindow(NewWorkspaceWithScenarios("Alpha"));
            ctrl = OpenScenarioTab(form, "Alpha");
            return form;
        }

        // The main window with scenario "Alpha" open in its tab and the population "Elk" added,
        // which has the trait Sex.
        public static BaseForm OpenScenarioWithElk(out ScenarioCtrl ctrl, PopParameters.PopulationType popType = PopParameters.PopulationType.terrestrial)
        {
            // Editors left open by an earlier test would be counted with this test's.
            foreach (HexSimEventDialog left in Application.OpenForms.OfType<HexSimEventDialog>().ToList())
                left.Close();
            BaseForm form = OpenMainWindow(out ctrl);
            Assert.True(ctrl.PPMCtrl.AddPopulation("Elk", popType));
            AddTrait(ctrl.TheScenario.PopParams["Elk"], "Sex", "Male", "Female");
            return form;
        }

        // Gives the population a probabilistic trait whose values are equally likely.
        public static ProbabilisticTraitInfo AddTrait(PopParameters pop, string name, params string[] values)
        {
            ProbabilisticTraitInfo trait = new ProbabilisticTraitInfo(name);
            foreach (string value in values)
                trait.Add(value, new ProbabilisticTraitValue(value, 50, 50));
            pop.TraitsData.SetValue(trait, true);
            return trait;
        }

        // Adds an event of the type for the population through the scenario's event list and
        // opens its editor as a double click does; gives back the editor control.
        public static HexSimEventCtrl OpenNewEvent(ScenarioCtrl ctrl, Type evType, string popName, out HexSimEvent ev)
        {
            EventSequenceCtrl events = Field<EventSequenceCtrl>(ctrl, "_esCtrl");
            ev = events.AddEvent(evType, popName);
            Assert.NotNull(ev);
            Call(events, "OpenEventHandler", events, EventArgs.Empty);
            HexSimEvent opened = ev;
            HexSimEventDialog dlg = Application.OpenForms.OfType<HexSimEventDialog>().Single(d => d.CurEv == opened);
            // Away from the pointer, which Xvfb leaves in the middle of the screen: a validation
            // tooltip shown under it would be entered and left over and over.
            dlg.Location = new System.Drawing.Point(0, 0);
            return Field<HexSimEventCtrl>(dlg, "_curEvCtrl");
        }
    }
}
