using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUI;
using Xunit;

namespace Tests
{
    // The main window: BaseForm opens a workspace, its panel lists the scenarios, a scenario opens
    // in a tab and the tab's Scenario menu handlers work on it. Private handlers are called by
    // reflection; the message boxes and the rename dialog they open are answered by a timer.
    public class HexSimGUITests
    {
        private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, ANY).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, ANY).GetValue(target);
        }

        // Answers modal windows while a handler runs: a message box is closed and its caption
        // kept; a StringChangerForm gets NewText and a GetNumberDialog NumberText typed in, and
        // both are accepted.
        private sealed class ModalAnswerer : IDisposable
        {
            private readonly Timer _timer = new Timer();
            public readonly List<string> Captions = new List<string>();
            public string NewText;
            public string NumberText;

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
                    if (!form.Visible)
                        continue;
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        Captions.Add(form.Text);
                        form.Close();
                    }
                    else if (form is StringChangerForm && NewText != null)
                    {
                        Field<TextBox>(form, "_tbxNew").Text = NewText;
                        NewText = null;
                        Field<Button>(form, "_btnOK").PerformClick();
                    }
                    else if (form is HexSimGUIUtils.GetNumberDialog && NumberText != null)
                    {
                        Field<TextBox>(form, "_txbNumber").Text = NumberText;
                        NumberText = null;
                        Field<Button>(form, "_btnOK").PerformClick();
                    }
                }
            }

            public void Dispose()
            {
                _timer.Stop();
                _timer.Dispose();
            }
        }

        // A workspace made by the test, holding a saved scenario for each name.
        private static string NewWorkspaceWithScenarios(params string[] names)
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
        private static BaseForm OpenMainWindow(string workspace)
        {
            BaseForm form = new BaseForm(new WorkspaceManager());
            form.Show();
            Assert.True((bool)Call(form, "OpenWorkspace", workspace));
            return form;
        }

        private static List<string> ListedScenarios(BaseForm form)
        {
            ScenarioListCtrl list = Field<ScenarioListCtrl>(form.WSCtrls, "_scenarioListCtrl");
            return Field<ListBox>(list, "_lbxScenarios").Items.Cast<string>().ToList();
        }

        // Opens the named scenario as the list's Open button does.
        private static ScenarioCtrl OpenScenarioTab(BaseForm form, string name)
        {
            ScenarioListCtrl list = Field<ScenarioListCtrl>(form.WSCtrls, "_scenarioListCtrl");
            ListBox box = Field<ListBox>(list, "_lbxScenarios");
            box.SelectedItem = name;
            Call(list, "OpenScenarioHandler", list, EventArgs.Empty);
            TabPage page = form.GetScenarioTabPage(name);
            Assert.NotNull(page);
            return (ScenarioCtrl)page.Controls[0];
        }

        [Fact]
        public void MainWindowOpensWorkspaceAndListsItsScenarios()
        {
            string workspace = NewWorkspaceWithScenarios("Alpha", "Beta");
            using (BaseForm form = OpenMainWindow(workspace))
            {
                Assert.Equal(new DirectoryInfo(workspace).FullName, form.WSMgr.CurrentWorkspace.FullName);
                Assert.Equal(new[] { "Alpha", "Beta" }, ListedScenarios(form));
                // The File menu is the first item of the main menu.
                Assert.Equal("File", form.MainMenu.Items[0].Text);
            }
        }

        [Fact]
        public void OpeningAScenarioAddsItsTab()
        {
            string workspace = NewWorkspaceWithScenarios("Alpha");
            using (BaseForm form = OpenMainWindow(workspace))
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Alpha");
                Assert.Equal("Alpha", ctrl.TheScenario.Name);
                Assert.Contains("Alpha", form.WSMgr.OpenScenarios);
                Assert.Equal("Alpha", form.GetScenarioTabPage("Alpha").Text);
            }
        }

        [Fact]
        public void NewScenarioWithPopulationIsSavedByTheScenarioMenu()
        {
            string workspace = NewWorkspaceWithScenarios();
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioListCtrl list = Field<ScenarioListCtrl>(form.WSCtrls, "_scenarioListCtrl");
                Call(list, "NewScenarioHandler", list, EventArgs.Empty);
                TabPage page = form.GetScenarioTabPage("New Scenario");
                Assert.NotNull(page);
                ScenarioCtrl ctrl = (ScenarioCtrl)page.Controls[0];

                MethodResult r = ctrl.PPMCtrl.AddPopulation("Fox", PopParameters.PopulationType.terrestrial);
                Assert.True(r, r.Text);

                // Take Snapshot writes the scenario as it is, population included.
                Call(ctrl, "SnapshotHandler", ctrl, EventArgs.Empty);
                string snapshot = ctrl.TheScenario.TmpFullName;
                Assert.True(File.Exists(snapshot));
                Scenario saved = new Scenario(snapshot, form.WSMgr);
                Assert.Equal(new[] { "Fox" }, saved.PopParams.GetPopParametersNames());
                Assert.Equal("* New Scenario", page.Text);
                Assert.Contains("* New Scenario", ListedScenarios(form));
            }
        }

        // Gives the scenario a population whose initialization event has a trait and its
        // combinations, which is the least a scenario needs to be simulated.
        private static void AddSimulatablePopulation(ScenarioCtrl ctrl)
        {
            Assert.True(ctrl.PPMCtrl.AddPopulation("Elk", PopParameters.PopulationType.terrestrial));
            PopParameters elk = ctrl.TheScenario.PopParams["Elk"];
            ProbabilisticTraitInfo sex = new ProbabilisticTraitInfo("Sex");
            sex.Add("Male", new ProbabilisticTraitValue("Male", 50, 50));
            sex.Add("Female", new ProbabilisticTraitValue("Female", 50, 50));
            elk.TraitsData.SetValue(sex, true);
            Move init = ctrl.TheScenario.Events.Sequence.OfType<Move>().Single();
            init.Traits.Add("Sex");
            foreach (TraitCombination combination in Traits.GetCombinations(init.Traits, elk.TraitsData))
            {
                combination.InUse = true;
                init.TraitCombinations.Add(combination);
            }
            MethodResult valid = ctrl.TheScenario.ValidForSimulation();
            Assert.True(valid.Level <= MethodResult.FailLevel.Warning, valid.Text);
        }

        [Fact]
        public void SaveAndSaveToBatchFileWriteTheScenario()
        {
            string workspace = NewWorkspaceWithScenarios("Alpha");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Alpha");
                AddSimulatablePopulation(ctrl);
                ctrl.TheScenario.SimParams.Steps = 7;
                // The user reaches the Scenario menu from inside the tab, which makes it the
                // workspace's current scenario.
                Call(ctrl, "OnEnter", EventArgs.Empty);

                Call(ctrl, "SaveHandler", ctrl, EventArgs.Empty);

                Scenario saved = new Scenario(ctrl.TheScenario.XmlFullName, form.WSMgr);
                Assert.Equal(new[] { "Elk" }, saved.PopParams.GetPopParametersNames());
                Assert.Equal(7u, saved.SimParams.Steps);

                answerer.NumberText = "3";
                Call(ctrl, "SaveToBatchHandler", ctrl, EventArgs.Empty);

                string batch = File.ReadAllText(form.WSMgr.CurrentWorkspace.BatchFileFullName);
                Assert.Contains("<scenario replicates=\"3\">Alpha</scenario>", batch);
            }
        }

        [Fact]
        public void SaveOfAnIncompleteScenarioIsRefused()
        {
            string workspace = NewWorkspaceWithScenarios("Alpha");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Alpha");
                string file = ctrl.TheScenario.XmlFullName;
                DateTime before = File.GetLastWriteTimeUtc(file);
                // A population without traits leaves its initialization event invalid.
                Assert.True(ctrl.PPMCtrl.AddPopulation("Fox", PopParameters.PopulationType.terrestrial));

                Call(ctrl, "SaveHandler", ctrl, EventArgs.Empty);

                Assert.Contains("Cannot Save Scenario", answerer.Captions);
                Assert.Equal(before, File.GetLastWriteTimeUtc(file));
                Assert.Empty(new Scenario(file, form.WSMgr).PopParams.GetPopParametersNames());
            }
        }

        [Fact]
        public void RenameToAnExistingScenarioNameIsRefused()
        {
            string workspace = NewWorkspaceWithScenarios("Alpha", "Beta");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Beta");
                answerer.NewText = "Alpha";

                Call(ctrl, "RenameHandler", ctrl, EventArgs.Empty);

                Assert.Contains("Cannot Rename Scenario", answerer.Captions);
                Assert.Equal("Beta", ctrl.TheScenario.Name);
                Assert.NotNull(form.GetScenarioTabPage("Beta"));
                Assert.Same(ctrl.TheScenario, form.WSMgr.Scenarios["Beta"]);
                Assert.True(File.Exists(Path.Combine(workspace, "Scenarios", "Beta.xml")));
            }
        }

        [Fact]
        public void RenameMovesTheScenarioAndItsTab()
        {
            string workspace = NewWorkspaceWithScenarios("Beta");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Beta");
                answerer.NewText = "Gamma";

                Call(ctrl, "RenameHandler", ctrl, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                Assert.Equal("Gamma", ctrl.TheScenario.Name);
                Assert.Null(form.GetScenarioTabPage("Beta"));
                Assert.Equal("Gamma", form.GetScenarioTabPage("Gamma").Text);
                Assert.True(File.Exists(Path.Combine(workspace, "Scenarios", "Gamma.xml")));
                Assert.False(File.Exists(Path.Combine(workspace, "Scenarios", "Beta.xml")));
                Assert.Equal(new[] { "Gamma" }, ListedScenarios(form));
            }
        }

        [Fact]
        public void RecoverAllReloadsTheSavedScenario()
        {
            string workspace = NewWorkspaceWithScenarios("Alpha");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Alpha");
                uint savedSteps = ctrl.TheScenario.SimParams.Steps;
                ctrl.TheScenario.SimParams.Steps = savedSteps + 25;

                Call(ctrl, "RecoverAllHandler", ctrl, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                Assert.Equal(savedSteps, ctrl.TheScenario.SimParams.Steps);
            }
        }

        [Fact]
        public void SaveToBatchFileOfAnIncompleteScenarioIsRefused()
        {
            // A scenario without populations or events cannot be simulated.
            string workspace = NewWorkspaceWithScenarios("Alpha");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Alpha");
                answerer.NumberText = "3";

                Call(ctrl, "SaveToBatchHandler", ctrl, EventArgs.Empty);

                Assert.Equal(new[] { "Cannot Batch Scenario" }, answerer.Captions);
                Assert.Empty(BatchXml.ReadBatchXml(form.WSMgr.CurrentWorkspace.BatchFileFullName));
            }
        }

        [Fact]
        public void CloseTabRemovesTheScenarioTab()
        {
            string workspace = NewWorkspaceWithScenarios("Alpha");
            using (BaseForm form = OpenMainWindow(workspace))
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Alpha");

                Call(ctrl, "CloseTabHandler", ctrl, EventArgs.Empty);

                Assert.Null(form.GetScenarioTabPage("Alpha"));
                Assert.DoesNotContain("Alpha", form.WSMgr.OpenScenarios);
                Assert.True(ctrl.IsDisposed);
            }
        }

        [Fact]
        public void OpeningAMissingWorkspaceIsReported()
        {
            using (BaseForm form = new BaseForm(new WorkspaceManager()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                form.Show();
                string missing = Path.Combine(TestUtil.NewDir("nows"), "none");
                Assert.False((bool)Call(form, "OpenWorkspace", missing));
                Assert.Contains("Cannot Open Workspace", answerer.Captions);
                Assert.False(form.WSMgr.CurrentWorkspaceIsValid);
            }
        }
    }
}
