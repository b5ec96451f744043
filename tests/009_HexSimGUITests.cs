/*
 * Drives the HexSim main window and its editors within the test process. Each test builds a
 * workspace on disk, opens BaseForm or a single dialog, and runs private handlers and reads
 * private fields through the Call and Field helpers. It then checks the domain objects, the
 * controls and the files written. Message boxes and dialogs are answered through ModalAnswerer:
 * Answers maps a dialog type to an action, Next queues actions used in turn, Confirm lists the
 * captions to accept, and Captions and Answered are read back afterwards. Every form and answerer
 * sits in a using block, so it is disposed when its test ends.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System;
using HexSimDomain;
using HexSimGUI;
using Xunit;
using static Tests.GuiTestUtil;
using static Tests.TestUtil;

namespace Tests
{
    // The main window: BaseForm opens a workspace, its panel lists the scenarios, a scenario opens
    // in a tab and the tab's Scenario menu handlers work on it. Private handlers are called by
    // reflection; the message boxes and the rename dialog they open are answered by a timer.
    public class HexSimGUITests
    {
        /// <summary>
        /// Reads the names shown in the workspace panel's scenario list box rather than the
        /// WorkspaceManager's own collection, so the assertions see the text the user sees; both
        /// the list control and the list box are private fields reached by reflection.
        /// </summary>
        private static List<string> ListedScenarios(BaseForm form)
        {
            ScenarioListCtrl list = Field<ScenarioListCtrl>(form.WSCtrls, "_scenarioListCtrl");
            return Field<ListBox>(list, "_lbxScenarios").Items.Cast<string>().ToList();
        }

        [Fact]
        public void MainWindowOpensWorkspaceAndListsItsScenarios()
        {
            // The names given to the helper become the scenarios the panel is expected to list, in
            // the same order, which is why the assertion below compares ordered arrays.
            string workspace = NewWorkspaceWithScenarios("Alpha", "Beta");
            using (BaseForm form = OpenMainWindow(workspace))
            {
                // Both sides go through DirectoryInfo.FullName so that they are compared in the
                // same absolute form.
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
                // OpenScenarioTab opens the listed scenario in a tab and returns the ScenarioCtrl
                // hosted there; the three assertions below check that the control, the manager's
                // open list and the tab caption all agree on the name.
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
                // Calling the list's private New handler directly makes a scenario named New
                // Scenario, and the tab is then looked up by that name; GetScenarioTabPage returns
                // null when no such tab exists, which is what the NotNull check catches.
                Call(list, "NewScenarioHandler", list, EventArgs.Empty);
                TabPage page = form.GetScenarioTabPage("New Scenario");
                Assert.NotNull(page);
                // The tab's first control is taken to be its ScenarioCtrl; the cast fails the test
                // if it is not.
                ScenarioCtrl ctrl = (ScenarioCtrl)page.Controls[0];

                // AddPopulation returns a MethodResult, which Assert.True takes as a bool; its
                // Text becomes the failure message when the add is refused.
                MethodResult r = ctrl.PPMCtrl.AddPopulation("Fox", PopParameters.PopulationType.terrestrial);
                Assert.True(r, r.Text);

                // Take Snapshot writes the scenario as it is, population included.
                Call(ctrl, "SnapshotHandler", ctrl, EventArgs.Empty);
                // TmpFullName is where the snapshot handler writes. Reading that file back into a
                // fresh Scenario shows that the population reached disk and not only memory.
                string snapshot = ctrl.TheScenario.TmpFullName;
                Assert.True(File.Exists(snapshot));
                Scenario saved = new Scenario(snapshot, form.WSMgr);
                Assert.Equal(new[] { "Fox" }, saved.PopParams.GetPopParametersNames());
                // After the snapshot, both the tab caption and the workspace list show the name
                // with a leading asterisk and space.
                Assert.Equal("* New Scenario", page.Text);
                Assert.Contains("* New Scenario", ListedScenarios(form));
            }
        }

        // Gives the scenario a population whose initialization event has a trait and its
        // combinations, which is the least a scenario needs to be simulated.
        private static void AddSimulatablePopulation(ScenarioCtrl ctrl)
        {
            // The population is added through the population manager control, as the user does,
            // rather than straight to the scenario.
            Assert.True(ctrl.PPMCtrl.AddPopulation("Elk", PopParameters.PopulationType.terrestrial));
            PopParameters elk = ctrl.TheScenario.PopParams["Elk"];
            AddTrait(elk, "Sex", "Male", "Female");
            // At this point the scenario holds exactly one Move event, the initialization event
            // named above; Single fails the helper if another Move exists or none does.
            Move init = ctrl.TheScenario.Events.Sequence.OfType<Move>().Single();
            init.Traits.Add("Sex");
            // GetCombinations expands the chosen traits over their values: Sex with Male and
            // Female gives two combinations. Each one is marked in use and added, so no
            // combination is left out of the event.
            foreach (TraitCombination combination in Traits.GetCombinations(init.Traits, elk.TraitsData))
            {
                combination.InUse = true;
                init.TraitCombinations.Add(combination);
            }
            // Levels up to and including Warning are accepted, because the comparison uses <=;
            // only a level above Warning fails the helper, with the result's text as the message.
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
                // The value 7 is read back from the saved file at the end, which shows that Save
                // wrote the parameters held in memory.
                ctrl.TheScenario.SimParams.Steps = 7;
                // The user reaches the Scenario menu from inside the tab, which makes it the
                // workspace's current scenario.
                Call(ctrl, "OnEnter", EventArgs.Empty);

                // While the file cannot be written, Save fails and keeps the snapshot of the
                // unsaved work.
                Call(ctrl, "SnapshotHandler", ctrl, EventArgs.Empty);
                // The snapshot path is kept now, so the test can later show that the failed Save
                // leaves the snapshot in place and the successful Save removes it.
                string snapshot = ctrl.TheScenario.TmpFullName;
                // Opening the scenario file with FileShare.None locks it for as long as the stream
                // lives, so the Save inside this block cannot write and must take its failure
                // path.
                using (new FileStream(ctrl.TheScenario.XmlFullName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    Call(ctrl, "SaveHandler", ctrl, EventArgs.Empty);
                    // Captions holds the title of each message box the answerer closed; the
                    // failure box is identified by its title alone.
                    Assert.Contains("Save Scenario Failed", answerer.Captions);
                    Assert.True(File.Exists(snapshot));
                }

                // Outside the using block the stream is disposed and the lock released, so this
                // second Save can write the file.
                Call(ctrl, "SaveHandler", ctrl, EventArgs.Empty);

                // A successful Save deletes the snapshot, whereas the failed Save above kept it.
                Assert.False(File.Exists(snapshot));
                Scenario saved = new Scenario(ctrl.TheScenario.XmlFullName, form.WSMgr);
                Assert.Equal(new[] { "Elk" }, saved.PopParams.GetPopParametersNames());
                // Steps is unsigned, hence the 7u literal; Assert.Equal would not match an int 7
                // against it.
                Assert.Equal(7u, saved.SimParams.Steps);

                // The replicate count is given by typing 3 into the number dialog's _txbNumber
                // box; TypeText builds that action, and it is registered before the handler
                // because the dialog opens modally during the call.
                answerer.Answers[typeof(HexSimGUIUtils.GetNumberDialog)] = TypeText("_txbNumber", "3");
                Call(ctrl, "SaveToBatchHandler", ctrl, EventArgs.Empty);

                string batch = File.ReadAllText(form.WSMgr.CurrentWorkspace.BatchFileFullName);
                // The batch file records the replicate count as an attribute and the scenario name
                // as the element text.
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
                // The last write time is taken before the edit so the test can show that the
                // refused Save never touched the file.
                DateTime before = File.GetLastWriteTimeUtc(file);
                // A population without traits leaves its initialization event invalid.
                Assert.True(ctrl.PPMCtrl.AddPopulation("Fox", PopParameters.PopulationType.terrestrial));

                // Fox has no traits, so its initialization event is incomplete; the handler shows
                // Cannot Save Scenario instead of writing.
                Call(ctrl, "SaveHandler", ctrl, EventArgs.Empty);

                Assert.Contains("Cannot Save Scenario", answerer.Captions);
                Assert.Equal(before, File.GetLastWriteTimeUtc(file));
                // Reloading the file shows it still holds no populations, so Fox was never
                // written.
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
                // The rename dialog, StringChangerForm, is answered by typing Alpha, the name the
                // other scenario of the workspace already has.
                answerer.Answers[typeof(StringChangerForm)] = TypeText("_tbxNew", "Alpha");

                Call(ctrl, "RenameHandler", ctrl, EventArgs.Empty);

                Assert.Contains("Cannot Rename Scenario", answerer.Captions);
                // Everything about Beta must stay as it was: its name, its tab, its entry in
                // WSMgr.Scenarios as the same object, and its file on disk.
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
                answerer.Answers[typeof(StringChangerForm)] = TypeText("_tbxNew", "Gamma");

                Call(ctrl, "RenameHandler", ctrl, EventArgs.Empty);

                // A rename to a free name shows no message box at all.
                Assert.Empty(answerer.Captions);
                Assert.Equal("Gamma", ctrl.TheScenario.Name);
                Assert.Null(form.GetScenarioTabPage("Beta"));
                Assert.Equal("Gamma", form.GetScenarioTabPage("Gamma").Text);
                // The rename moves the XML file itself: Gamma.xml exists and Beta.xml is gone, and
                // the panel's list changes with it.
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
                // Steps changes only in memory; the file on disk still holds savedSteps.
                ctrl.TheScenario.SimParams.Steps = savedSteps + 25;

                // Recover All reloads from the saved file, so the 25 added steps are dropped, and
                // no message box appears.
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
                // The number dialog is given an answer in case the handler asks for the count
                // before it checks the scenario.
                answerer.Answers[typeof(HexSimGUIUtils.GetNumberDialog)] = TypeText("_txbNumber", "3");

                Call(ctrl, "SaveToBatchHandler", ctrl, EventArgs.Empty);

                // Exactly one caption is recorded, Cannot Batch Scenario.
                Assert.Equal(new[] { "Cannot Batch Scenario" }, answerer.Captions);
                // Reading the workspace batch file gives an empty collection, so the refusal added
                // nothing.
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

                // The private handler behind the tab's Close command is called directly.
                Call(ctrl, "CloseTabHandler", ctrl, EventArgs.Empty);

                Assert.Null(form.GetScenarioTabPage("Alpha"));
                Assert.DoesNotContain("Alpha", form.WSMgr.OpenScenarios);
                // The scenario outlives its tab, so disposal alone is not checked. The loop below
                // reads the private Changed and Renamed delegates by reflection and fails if any
                // subscriber's target is a Control; a null delegate counts as having no
                // subscribers.
                Assert.True(ctrl.IsDisposed);
                // The scenario calls none of the closed tab's controls any more.
                foreach (Delegate handlers in new[] { Field<Delegate>(ctrl.TheScenario.Events, "Changed"),
                    Field<Delegate>(ctrl.TheScenario.PopParams, "Changed"), Field<Delegate>(ctrl.TheScenario.PopParams, "Renamed") })
                    Assert.DoesNotContain(handlers?.GetInvocationList() ?? new Delegate[0], h => h.Target is Control);
            }
        }

        [Fact]
        public void NewWorkspaceIsProposedBesideTheOpenOne()
        {
            string workspace = NewWorkspaceWithScenarios();
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                string proposed = null;
                // The create dialog is not completed: its proposed directory text is captured and
                // the dialog cancelled, so no workspace is made.
                answerer.Answers[typeof(CreateWorkspaceDialog)] = dlg => { proposed = Field<TextBox>(dlg, "_txbDirectory").Text; Cancel(dlg); };
                Call(form, "NewWorkspaceHandler", form, EventArgs.Empty);
                // The proposal is the parent folder of the open workspace, so a new workspace
                // would be made beside it.
                Assert.Equal(Path.GetDirectoryName(workspace), proposed);
            }
        }

        [Fact]
        public void OpeningAMissingWorkspaceIsReported()
        {
            // A window on a fresh WorkspaceManager with no workspace set, shown before the call as
            // the main window would be.
            using (BaseForm form = new BaseForm(new WorkspaceManager()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                form.Show();
                // NewDir makes a fresh folder, and the none child under it is never created, so
                // the path does not exist.
                string missing = Path.Combine(TestUtil.NewDir("nows"), "none");
                // OpenWorkspace is private and returns bool; Call returns object, hence the cast.
                Assert.False((bool)Call(form, "OpenWorkspace", missing));
                Assert.Contains("Cannot Open Workspace", answerer.Captions);
                // The failed open leaves the manager without a valid current workspace.
                Assert.False(form.WSMgr.CurrentWorkspaceIsValid);
            }
        }
    }

    // Event editors: an event of the scenario tab's event list is opened as the list's Open
    // button does (HexSimEventDialogMgr.OpenEditorDialog -> HexSimEventDialog -> the editor named
    // by the event's ControlType), a value is changed in the editor as the user changes it, and
    // the event holds the new value. Private handlers are called by reflection.
    [Collection("GUI")]
    public class EventEditorsTests
    {
        // Adds an event of the type for Elk to the event list and opens it as the Open button does;
        // gives back the editor inside the event's dialog.
        private static T OpenEditor<T>(ScenarioCtrl ctrl, Type evType, out HexSimEvent ev) where T : HexSimEventCtrl
        {
            // OpenNewEvent adds the event for the population and returns its editor.
            // Assert.IsAssignableFrom checks that the editor is a T and returns it typed, so a
            // wrong editor fails here rather than at a later cast.
            return Assert.IsAssignableFrom<T>(OpenNewEvent(ctrl, evType, "Elk", out ev));
        }

        // Each event type opens in the editor that its ControlType names.
        [Theory]
        [InlineData(typeof(Census), false)]
        [InlineData(typeof(IndividualClone), false)]
        [InlineData(typeof(Introduction), false)]
        [InlineData(typeof(Morph), false)]
        [InlineData(typeof(Propagation), true)]
        [InlineData(typeof(NetworkReproduction), true)]
        [InlineData(typeof(NetworkRangeExpansion), true)]
        [InlineData(typeof(HexMapStreamInteraction), true)]
        [InlineData(typeof(PersistStreamProperty), true)]
        [InlineData(typeof(PersistHexmap), false)]
        [InlineData(typeof(SetGroupAffinity), false)]
        [InlineData(typeof(SetSpatialAffinity), false)]
        [InlineData(typeof(JoinGroup), false)]
        [InlineData(typeof(FloaterCreation), false)]
        [InlineData(typeof(RangeDynamics), false)]
        public void EventOpensInTheEditorItsControlTypeNames(Type evType, bool aquatic)
        {
            ScenarioCtrl ctrl;
            // The rows marked true use an aquatic Elk, which those event types get in this test;
            // every other row uses a terrestrial one.
            using (BaseForm form = OpenScenarioWithElk(out ctrl, aquatic ? PopParameters.PopulationType.aquatic : PopParameters.PopulationType.terrestrial))
            {
                HexSimEvent ev;
                HexSimEventCtrl editor = OpenEditor<HexSimEventCtrl>(ctrl, evType, out ev);
                // The editor's full type name is read from the ControlTypeAttribute on the event
                // class; the opened editor's runtime type must match it exactly, so an editor of a
                // derived type would fail.
                ControlTypeAttribute named = (ControlTypeAttribute)Attribute.GetCustomAttribute(evType, typeof(ControlTypeAttribute));
                Assert.Equal(named.ControlType, editor.GetType().FullName);
                // The editor is bound to the tab's own Scenario object, not to a copy.
                Assert.Same(ctrl.TheScenario, editor.TheScenario);
            }
        }

        [Fact]
        public void CensusEditorWritesTheTickedTraitToTheEvent()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                HexSimEvent ev;
                CensusCtrl editor = OpenEditor<CensusCtrl>(ctrl, typeof(Census), out ev);
                Census census = (Census)ev;
                // A new Census event starts with no traits.
                Assert.Empty(census.Traits);

                // A click on the list item ticks it, then raises SelectedIndexChanged.
                CheckedListBox traits = Field<CheckedListBox>(editor, "_ckbTraits");
                // The shared Elk offers exactly one trait, Sex, so index 0 below is Sex.
                Assert.Equal(new[] { "Sex" }, traits.Items.Cast<string>());
                traits.SetItemChecked(0, true);
                // Setting SelectedIndex after the tick raises the change event, and that event
                // makes the editor copy the ticked names into census.Traits.
                traits.SelectedIndex = 0;

                Assert.Equal(new[] { "Sex" }, census.Traits);
                // Two lines in the combinations box, one for each of Sex's two values.
                Assert.Equal(2, Field<RichTextBox>(editor, "_rbxCombos").Lines.Length);
            }
        }

        [Fact]
        public void LogParametersCtrlTogglesTheEventsLogFlag()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                HexSimEvent ev;
                CensusCtrl editor = OpenEditor<CensusCtrl>(ctrl, typeof(Census), out ev);
                int changes = 0;
                // The handler counts DependencyChanged, so the test can show that unticking raises
                // it exactly once.
                ev.DependencyChanged += delegate { changes++; };

                LogParametersCtrl log = Field<LogParametersCtrl>(editor, "_logParams");
                CheckedListBox box = Field<CheckedListBox>(log, "_ckbLogParams");
                // The item is found by its text, so the test does not depend on the order of the
                // list.
                int i = box.Items.IndexOf("Log Census Data");
                // A new Census starts with census data logged and census genomes not logged.
                Assert.True(box.GetItemChecked(i));
                Assert.False(box.GetItemChecked(box.Items.IndexOf("Log Census Genomes")));

                box.SetItemChecked(i, false);

                // Unticking the box clears logCensus on the event itself.
                Assert.False(ev.GetLogParameter(LogParams.logCensus));
                Assert.Equal(1, changes);
                // The saved scenario keeps the flag.
                string file = Path.Combine(Path.GetTempPath(), "hexsimtests", Guid.NewGuid().ToString("N") + ".xml");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // Save returns a MethodResult, used here as a bool.
                Assert.True(ctrl.TheScenario.Save(file));
                // The saved Census is read back from a fresh Scenario, so the flag is shown to
                // survive the file format.
                Census saved = new Scenario(file, form.WSMgr).Events.Sequence.OfType<Census>().Single();
                Assert.False(saved.GetLogParameter(LogParams.logCensus));
            }
        }

        [Fact]
        public void TraitStratificationOfAMorphIsTickedInItsEditor()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                HexSimEvent ev;
                MorphCtrl editor = OpenEditor<MorphCtrl>(ctrl, typeof(Morph), out ev);
                TraitAndCombinationSelectorCtrl tac = Field<TraitAndCombinationSelectorCtrl>(editor, "_tacCtrl");
                DataGridView traits = Field<DataGridView>(tac, "_dgvTraits");
                // Column 1 of the trait grid holds the trait name; column 0 is the check box cell
                // that the click below targets.
                Assert.Equal("Sex", traits[1, 0].Value);

                // A click in the trait's check box cell.
                Call(tac, "_dgvTraits_CellContentClick", traits, new DataGridViewCellEventArgs(0, 0));

                Morph morph = (Morph)ev;
                // The click adds Sex to the Morph's stratification rows.
                Assert.Equal(new[] { "Sex" }, morph.StratifiedData.RowTraits);
                DataGridView combos = Field<DataGridView>(tac, "_dgvCombos");
                // Two combination rows, one for each value of Sex; the first row's header names
                // Male.
                Assert.Equal(2, combos.Rows.Count);
                Assert.Contains("Male", (string)combos.Rows[0].HeaderCell.Value);
            }
        }

        [Fact]
        public void CloneCountIsWrittenAndANonPositiveCountRefused()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                HexSimEvent ev;
                IndividualCloneCtrl editor = OpenEditor<IndividualCloneCtrl>(ctrl, typeof(IndividualClone), out ev);
                HexSimGUIUtils.NumIntBox box = Field<HexSimGUIUtils.NumIntBox>(editor, "_nbxNumberOfClones");
                IndividualClone clone = (IndividualClone)ev;

                // Number is set first and then the Validated handler is called by hand, as leaving
                // the box would do.
                box.Number = 4;
                Call(editor, "_nbxNumberOfClones_Validated", box, EventArgs.Empty);
                Assert.Equal(4, clone.NumberOfClones);

                // Zero is refused: the event keeps 4, and the box is reset to 4 instead of showing
                // 0.
                box.Number = 0;
                Call(editor, "_nbxNumberOfClones_Validated", box, EventArgs.Empty);
                Assert.Equal(4, clone.NumberOfClones);
                Assert.Equal(4, box.Number);
            }
        }

        [Fact]
        public void IntroductionEditorListsTheTraitToForceAndWritesTheCount()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                HexSimEvent ev;
                IntroductionCtrl editor = OpenEditor<IntroductionCtrl>(ctrl, typeof(Introduction), out ev);
                // The probabilistic trait is offered unforced.
                DataGridView forced = Field<DataGridView>(Field<HexSimGUIUtils.ForcedTraitValueCtrl>(editor, "_ftvCtrl"), "_dgv");
                // One row per trait that can be forced; column 0 is the force check box, unticked,
                // and column 1 the trait name.
                Assert.Single(forced.Rows);
                Assert.Equal(false, forced[0, 0].Value);
                Assert.Equal("Sex", forced[1, 0].Value);

                HexSimGUIUtils.NumIntBox size = Field<HexSimGUIUtils.NumIntBox>(editor, "_nbxInitialSize");
                size.Number = 250;
                // The Validated handler writes the number to the event; InitialSize is unsigned,
                // hence the 250u literal.
                Call(editor, "_nbxInitialSize_Validated", size, EventArgs.Empty);
                Assert.Equal(250u, ((Introduction)ev).InitialSize);
            }
        }

        [Fact]
        public void OpeningAnOpenEventAgainReusesItsDialog()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                HexSimEvent ev;
                // The returned editor is not used; opening it leaves one HexSimEventDialog for ev
                // on screen.
                OpenEditor<RangeDynamicsCtrl>(ctrl, typeof(RangeDynamics), out ev);
                // Opening the same event again still returns true, and OpenForms afterwards holds
                // a single event dialog, so the open one is reused rather than a second one made.
                Assert.True(ctrl.EventDialogMgr.OpenEditorDialog(ev, form));
                Assert.Single(Application.OpenForms.OfType<HexSimEventDialog>());
                // A null event returns false.
                Assert.False(ctrl.EventDialogMgr.OpenEditorDialog(null, form));
            }
        }
    }

    // The Accumulate and PlantDynamics event editors, opened from a scenario tab's event list as
    // the user does. Updater functions are added through the updater list's context menu; the
    // small editing dialog it opens is answered by a timer.
    [Collection("GUI")]
    public class AccumulateAndPlantDynamicsEditorTests
    {
        // The shared scenario tab with Elk, which also has the accumulator Energy.
        private static BaseForm OpenScenarioWithElk(out ScenarioCtrl ctrl)
        {
            // Energy gives updater functions an accumulator to target in their dialog.
            BaseForm form = GuiTestUtil.OpenScenarioWithElk(out ctrl);
            PopParameters elk = ctrl.TheScenario.PopParams["Elk"];
            elk.AccumulatorData.SetValue(new AccumulatorInfo(elk.AccumulatorData, "Energy"), true);
            return form;
        }

        // Clicks the Add item of the updater list's context menu for the function type.
        private static void AddThroughMenu(UpdaterFunctionListCtrl list, string description)
        {
            // The Opening handler runs first, as when the menu pops up; Add must be enabled once
            // it has run, otherwise the test fails here.
            Call(list, "_ctxMenu_Opening", list, new System.ComponentModel.CancelEventArgs());
            ToolStripMenuItem add = Field<ToolStripMenuItem>(list, "_ctxAdd");
            Assert.True(add.Enabled);
            // The submenu entry with the given text, such as Increment, is clicked; the dialog it
            // opens is answered by the action registered for typeof(Form).
            add.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == description).PerformClick();
        }

        // In the updater dialog: picks the target accumulator and types the first numeric
        // parameter, then presses the given button.
        private static Action<Form> FillUpdaterDialog(string target, string number, string button)
        {
            return f =>
            {
                // The dialog's controls are searched with AllControls, and exactly one updater
                // function control is expected.
                UpdaterFunctionCtrl2 ufCtrl = AllControls(f).OfType<UpdaterFunctionCtrl2>().Single();
                Field<HexSimGUIUtils.DropDownStringSelectorCtrl>(ufCtrl, "_cbxTgtAccumulatorName").SetSelection(target, false);
                // The first numeric parameter control receives the number: its text is set and its
                // Validated handler called, so the value is written before the named button is
                // pressed.
                UpdaterFunctionParameterNumCtrl num = AllControls(f).OfType<UpdaterFunctionParameterNumCtrl>().First();
                TextBox tbx = Field<TextBox>(num, "_tbx");
                tbx.Text = number;
                Call(num, "_tbx_Validated", tbx, EventArgs.Empty);
                AllControls(f).OfType<Button>().Single(b => b.Text == button).PerformClick();
            };
        }

        [Fact]
        public void AccumulateEditorAddsAnUpdaterFunctionToTheEvent()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(Accumulate), "Elk", out hev);
                Accumulate ev = (Accumulate)hev;
                Assert.IsType<AccumulateCtrl>(editor);
                UpdaterFunctionListCtrl list = Field<UpdaterFunctionListCtrl>(editor, "_ufListCtrl");

                // The answer is registered before the menu click, because the dialog opens modally
                // during the click.
                answerer.Answers[typeof(Form)] = FillUpdaterDialog("Energy", "2.5", "OK");
                AddThroughMenu(list, "Increment");

                // The new function goes to the event's plain Updaters list, with Energy as its
                // target and 2.5 as parameter 0.
                UpdaterFunction uf = Assert.Single(ev.Updaters);
                Assert.IsType<IncrementUpdaterFunction>(uf);
                Assert.Equal("Energy", uf.TargetAccumulatorName);
                Assert.Equal(2.5f, uf.GetParameterAsFloat(0));
                // ValidForSimulation is passed as the bool, and its Text is used as the failure
                // message.
                Assert.True(uf.ValidForSimulation(), uf.ValidForSimulation().Text);
                // The list's grid shows exactly one row, the new function.
                Assert.Equal(1, Field<DataGridView>(list, "_dgv").Rows.Count);
                Assert.True(ev.ValidUpdaterFunctionsCount());
            }
        }

        [Fact]
        public void CancelledNewUpdaterFunctionIsNotAdded()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(Accumulate), "Elk", out hev);
                Accumulate ev = (Accumulate)hev;
                UpdaterFunctionListCtrl list = Field<UpdaterFunctionListCtrl>(editor, "_ufListCtrl");

                // The same dialog is filled in, but Cancel is pressed, so nothing may be added.
                answerer.Answers[typeof(Form)] = FillUpdaterDialog("Energy", "2.5", "Cancel");
                AddThroughMenu(list, "Increment");

                Assert.Empty(ev.Updaters);
                // An event without updater functions is marked on the list.
                DataGridView dgv = Field<DataGridView>(list, "_dgv");
                // The grid has no rows, and the validation tooltip on the grid gives the reason.
                Assert.Equal(0, dgv.Rows.Count);
                Assert.Equal("No Updater Functions specified.", Field<ValidationToolTip>(list, "_vtt").GetToolTip(dgv));
            }
        }

        [Fact]
        public void StratifiedTabAddsItsUpdaterFunctionToItsGroup()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(Accumulate), "Elk", out hev);
                Accumulate ev = (Accumulate)hev;

                // _ctxAdd_Click on the editor itself adds a stratified group with its own tab,
                // unlike the Add inside the updater list's menu.
                Call(editor, "_ctxAdd_Click", editor, EventArgs.Empty);
                Assert.Equal(1, ev.StratifiedUpdaterGroups.Count);
                TabControl tabs = Field<TabControl>(editor, "_tabUpdatersCtrl");
                // The new group's tab is the selected one, and its first control is the stratified
                // list.
                StratifiedUpdaterFunctionsListCtrl strat = (StratifiedUpdaterFunctionsListCtrl)tabs.SelectedTab.Controls[0];
                UpdaterFunctionListCtrl list = Field<UpdaterFunctionListCtrl>(strat, "_ufListCtrl");
                // IGroup 0 ties the inner list to the first stratified group.
                Assert.Equal(0, list.IGroup);

                answerer.Answers[typeof(Form)] = FillUpdaterDialog("Energy", "1", "OK");
                AddThroughMenu(list, "Increment");

                // The function goes to group 0 and not to the event's plain Updaters list.
                Assert.Empty(ev.Updaters);
                UpdaterFunction uf = Assert.Single(ev.GetStratifiedUpdaterFunctionList(0));
                Assert.Equal("Energy", uf.TargetAccumulatorName);
            }
        }

        [Fact]
        public void UpdaterListDeletesAndMovesFunctions()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(Accumulate), "Elk", out hev);
                Accumulate ev = (Accumulate)hev;
                UpdaterFunctionListCtrl list = Field<UpdaterFunctionListCtrl>(editor, "_ufListCtrl");
                // Each answer is replaced before the next menu click, because each click opens a
                // new dialog that has to be filled in.
                answerer.Answers[typeof(Form)] = FillUpdaterDialog("Energy", "1", "OK");
                AddThroughMenu(list, "Increment");
                answerer.Answers[typeof(Form)] = FillUpdaterDialog("Energy", "0", "OK");
                AddThroughMenu(list, "Stochastic Increment");
                // After the two adds, index 1 holds the stochastic function.
                Assert.IsType<StochasticIncrementUpdaterFunction>(ev.Updaters[1]);

                // The new function is the current row; Move Up puts it first.
                Call(list, "_ctxMoveUp_Click", list, EventArgs.Empty);
                // Move Up puts the stochastic function at index 0.
                Assert.IsType<StochasticIncrementUpdaterFunction>(ev.Updaters[0]);

                // Delete removes the current row, which is still the stochastic function, leaving
                // Increment alone.
                Call(list, "_ctxDelete_Click", list, EventArgs.Empty);
                Assert.IsType<IncrementUpdaterFunction>(Assert.Single(ev.Updaters));
            }
        }

        [Fact]
        public void ParameterEditorsWriteCheckBoxAndMarkABadNumber()
        {
            // No window or scenario is involved: the two updater functions of a bare Accumulate
            // event are each bound to a parameter list control on a plain host form.
            Accumulate ev = new Accumulate();
            BirthsUpdaterFunction births = new BirthsUpdaterFunction(ev);
            IncrementUpdaterFunction increment = new IncrementUpdaterFunction(ev);
            using (Form host = new Form())
            {
                UpdaterFunctionParametersListCtrl birthsList = new UpdaterFunctionParametersListCtrl();
                birthsList.SetDataSource(births);
                UpdaterFunctionParametersListCtrl incrementList = new UpdaterFunctionParametersListCtrl();
                incrementList.SetDataSource(increment);
                host.Controls.Add(birthsList);
                host.Controls.Add(incrementList);
                // The host is shown so that the controls exist on screen before their handlers are
                // driven.
                host.Show();

                // A "1"/"0" boolean is a check box.
                UpdaterFunctionParameterCkbCtrl ckbCtrl = birthsList.Controls.OfType<UpdaterFunctionParameterCkbCtrl>().Single();
                // Ticking the box writes parameter 0 of the births function at once, with no
                // Validated call.
                Field<CheckBox>(ckbCtrl, "_ckb").Checked = true;
                Assert.True(births.GetParameterAsBool(0));

                // A float is a text box; text that is no number is kept and marked invalid.
                UpdaterFunctionParameterNumCtrl numCtrl = incrementList.Controls.OfType<UpdaterFunctionParameterNumCtrl>().Single();
                TextBox tbx = Field<TextBox>(numCtrl, "_tbx");
                // The text abc is stored as the parameter as typed; ValidParameter(0) is then
                // false, and the text box gets a non-empty validation tooltip.
                tbx.Text = "abc";
                Call(numCtrl, "_tbx_Validated", tbx, EventArgs.Empty);
                Assert.Equal("abc", increment.GetParameterAsString(0));
                Assert.False(increment.ValidParameter(0));
                Assert.NotEqual("", Field<ValidationToolTip>(numCtrl, "_vtt").GetToolTip(tbx));
            }
        }

        [Fact]
        public void PlantDynamicsEditorWritesPollenTraitsAndProduction()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(PlantDynamics), "Elk", out hev);
                PlantDynamics ev = (PlantDynamics)hev;
                Assert.IsType<PlantDynamicsCtrl>(editor);
                TraitAndCombinationDataCtrl pollen = Field<TraitAndCombinationDataCtrl>(editor, "_tcdPollen");

                // Ticking Sex stratifies pollen production by it.
                DataGridView traits = Field<DataGridView>(pollen, "_dgvTraits");
                // The Sex row is found by name in column 1 rather than assumed to be row 0, and
                // its index is used for the click on its check box in column 0.
                int sexRow = traits.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "Sex").Index;
                Call(pollen, "_dgvTraits_CellContentClick", traits, new DataGridViewCellEventArgs(0, sexRow));
                Assert.Equal(new[] { "Sex" }, ev.PollenProductionData.RowTraits);
                // Ticking Sex gives two row combinations, one per value.
                Assert.Equal(2, ev.PollenProductionData.RowCombinations.Count);

                // A typed value is written for the row's combination.
                DataGridView combos = Field<DataGridView>(pollen, "_dgvCombos");
                Assert.Equal(2, combos.Rows.Count);
                // The value goes into cell (0, 1), column 0 of the second combination's row, and
                // CellEndEdit is called as the end of editing would call it.
                combos[0, 1].Value = "40";
                Call(pollen, "_dgvCombos_CellEndEdit", combos, new DataGridViewCellEventArgs(0, 1));
                TraitCombination second = ev.PollenProductionData.RowCombinations[1];
                // GetValue(0, second, 0) reads matrix 0, the second combination, column 0; the
                // values are unsigned, hence 40u.
                Assert.Equal(40u, ev.PollenProductionData.GetValue(0, second, 0));

                // Simulate Pollen is written back too.
                CheckBox simulate = Field<CheckBox>(editor, "_ckbSimulatePollen");
                // The box is set to the opposite of the event's flag; the event then matches the
                // box, so the change is written as the box changes.
                simulate.Checked = !ev.SimulatePollen;
                Assert.Equal(simulate.Checked, ev.SimulatePollen);
            }
        }

        [Fact]
        public void PlantDynamicsEditorRefusesANegativeProduction()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(PlantDynamics), "Elk", out hev);
                PlantDynamics ev = (PlantDynamics)hev;
                TraitAndCombinationDataCtrl ovule = Field<TraitAndCombinationDataCtrl>(editor, "_tcdOvule");
                DataGridView traits = Field<DataGridView>(ovule, "_dgvTraits");
                // Ovule production is stratified by the first trait row before any value is typed,
                // so a data row exists.
                Call(ovule, "_dgvTraits_CellContentClick", traits, new DataGridViewCellEventArgs(0, 0));
                DataGridView combos = Field<DataGridView>(ovule, "_dgvCombos");
                TraitCombination first = ev.OvuleProductionData.RowCombinations[0];
                // The value held before the edit is kept for comparison.
                uint before = ev.OvuleProductionData.GetValue(0, first, 0);

                // -3 is typed into cell (0, 0), the first combination's row.
                combos[0, 0].Value = "-3";
                Call(ovule, "_dgvCombos_CellEndEdit", combos, new DataGridViewCellEventArgs(0, 0));

                // The negative value is refused: the stored value stays as it was, and the cell
                // shows that value's text again.
                Assert.Equal(before, ev.OvuleProductionData.GetValue(0, first, 0));
                Assert.Equal(before.ToString(), combos[0, 0].Value);
            }
        }

        [Fact]
        public void OvuleFertilizationImportOfABadFileKeepsTheCurve()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(PlantDynamics), "Elk", out hev);
                PiecewiseFunctionData curve = ((PlantDynamics)hev).OvuleFertilizationData;
                // The point (4, 0.5) gives the test a known y value to check after the refused
                // import.
                curve.setDataPoint(4, 0.5);
                // ToList copies the x values, so a later change to the curve cannot alter the list
                // kept for comparison.
                List<int> before = curve.Xvalues.ToList();
                // The second line lacks its comma.
                string file = Path.Combine(form.WSMgr.CurrentWorkspace.FullName, "curve.txt");
                // Because the second line fails, the import keeps nothing from the file, not even
                // the first line's point.
                File.WriteAllText(file, "1, 0.25\n2 0.75\n");
                // FileName makes an answer that picks the given path in a file dialog; it is
                // queued in Next for the dialog that Import opens.
                answerer.Next.Enqueue(FileName(file));
                PiecewiseFunctionDataCtrl pfd = Field<PiecewiseFunctionDataCtrl>(editor, "_pfdOvuleFertilization");

                Call(pfd, "_ctxImport_Click", pfd, EventArgs.Empty);

                // The curve's x values and the y value at 4 are unchanged.
                Assert.Equal(before, curve.Xvalues);
                Assert.Equal(0.5, curve.getY(4, 0));

                // An exported curve reads back on a comma-decimal machine.
                TestUtil.InCommaDecimalCulture(() =>
                {
                    string exported = Path.Combine(form.WSMgr.CurrentWorkspace.FullName, "exported.txt");
                    answerer.Next.Enqueue(FileName(exported));
                    Call(pfd, "_ctxExport_Click", pfd, EventArgs.Empty);
                    // The export wrote 0.5. Moving the point to 0.75 means that only the import of
                    // the exported file can bring back 0.5, which it must do under the
                    // comma-decimal culture.
                    curve.setDataPoint(4, 0.75);
                    answerer.Next.Enqueue(FileName(exported));
                    Call(pfd, "_ctxImport_Click", pfd, EventArgs.Empty);
                    Assert.Equal(0.5, curve.getY(4, 0));
                });
            }
        }
    }

    // The event editors MoveCtrl, AgingCtrl, TransitionCtrl and AdjustRangeParametersCtrl, opened
    // on their events as the event list's double-click does, through the scenario's
    // HexSimEventDialogMgr. Values are changed through the editors' own handlers.
    [Collection("GUI")]
    public class MoveAgingTransitionAndRangeEditorTests
    {
        // Selects the event in the scenario's event list and opens it as a double-click does;
        // returns the editor of the dialog that opened.
        private static T OpenFromEventList<T>(ScenarioCtrl ctrl, HexSimEvent ev) where T : HexSimEventCtrl
        {
            EventSequenceCtrl esc = Field<EventSequenceCtrl>(ctrl, "_esCtrl");
            // UpdateState is called first so that items exist for events added straight to the
            // scenario's sequence.
            esc.UpdateState();
            ListView lvw = Field<ListView>(esc, "_lvwEvents");
            foreach (ListViewItem item in lvw.Items)
                item.Selected = (item.Tag == ev);
            // With only the target item selected, the Open handler opens that event.
            Call(esc, "OpenEventHandler", esc, EventArgs.Empty);
            // The dialog is found again through the manager by event type, population and event
            // name.
            HexSimEventDialog dlg = ctrl.EventDialogMgr.GetEditorDialog(ev.GetType(), ev.Population, ev.Name);
            Assert.NotNull(dlg);
            // The editor is the dialog's direct child named _curEvCtrl; passing false limits the
            // search to direct children.
            return (T)dlg.Controls.Find("_curEvCtrl", false).Single();
        }

        [Fact]
        public void MoveCtrlChoosesTheInitializationTraitsAndCombinationsSoTheScenarioSaves()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                Move init = ctrl.TheScenario.Events.Sequence.OfType<Move>().Single();
                // A Move with no traits chosen makes the scenario invalid; the MethodResult is
                // used here as the bool false.
                Assert.False(ctrl.TheScenario.ValidForSimulation());

                MoveCtrl mc = OpenFromEventList<MoveCtrl>(ctrl, init);
                CheckedListBox traits = Field<CheckedListBox>(mc, "_ckbTraits");
                CheckedListBox combos = Field<CheckedListBox>(mc, "_ckbCombos");
                Assert.Equal(new[] { "Sex" }, traits.Items.Cast<string>());
                // Ticking Sex fills the combinations list with two entries, and both are ticked.
                traits.SetItemChecked(0, true);
                Assert.Equal(2, combos.Items.Count);
                combos.SetItemChecked(0, true);
                combos.SetItemChecked(1, true);

                // The ticks reach the Move event itself: its traits and both of its combinations.
                Assert.Equal(new[] { "Sex" }, init.Traits);
                Assert.Equal(2, init.TraitCombinations.Count);
                MethodResult valid = ctrl.TheScenario.ValidForSimulation();
                Assert.True(valid.Level <= MethodResult.FailLevel.Warning, valid.Text);

                // OnEnter makes this scenario the current one before Save.
                Call(ctrl, "OnEnter", EventArgs.Empty);
                Call(ctrl, "SaveHandler", ctrl, EventArgs.Empty);
                // Only the untitled "Scenario Alpha Saved." box is shown.
                Assert.Equal(new[] { "" }, answerer.Captions);
                // The saved file is read back, and the Move event in it keeps the trait and both
                // combinations.
                Scenario saved = new Scenario(ctrl.TheScenario.XmlFullName, form.WSMgr);
                Move savedInit = saved.Events.Sequence.OfType<Move>().Single();
                Assert.Equal(new[] { "Sex" }, savedInit.Traits);
                Assert.Equal(2, savedInit.TraitCombinations.Count);
            }
        }

        [Fact]
        public void MoveCtrlWithTraitsButNoCombinationsLeavesTheScenarioUnsaved()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                Move init = ctrl.TheScenario.Events.Sequence.OfType<Move>().Single();
                MoveCtrl mc = OpenFromEventList<MoveCtrl>(ctrl, init);
                Field<CheckedListBox>(mc, "_ckbTraits").SetItemChecked(0, true);
                CheckedListBox combos = Field<CheckedListBox>(mc, "_ckbCombos");
                // One combination is ticked before the trait is unticked and ticked again.
                combos.SetItemChecked(0, true);
                // Unticking the trait drops the combinations chosen for it.
                Field<CheckedListBox>(mc, "_ckbTraits").SetItemChecked(0, false);
                Field<CheckedListBox>(mc, "_ckbTraits").SetItemChecked(0, true);

                // Ticking Sex again does not bring back the earlier combination, so the list is
                // empty and validation names the missing combination.
                Assert.Empty(init.TraitCombinations);
                Assert.Equal("At least one trait combination must be specified.", init.ValidTraitCombinationIndices().Text);
                string file = ctrl.TheScenario.XmlFullName;
                // The write time is kept so the test can show that the refused Save never wrote
                // the file.
                DateTime before = File.GetLastWriteTimeUtc(file);
                Call(ctrl, "OnEnter", EventArgs.Empty);
                Call(ctrl, "SaveHandler", ctrl, EventArgs.Empty);
                Assert.Contains("Cannot Save Scenario", answerer.Captions);
                Assert.Equal(before, File.GetLastWriteTimeUtc(file));
            }
        }

        [Fact]
        public void AgingCtrlWritesTheChosenAccumulatorToTheEvent()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                PopParameters elk = ctrl.TheScenario.PopParams["Elk"];
                // Age becomes an accumulator of Elk here, separate from any trait.
                elk.AccumulatorData.SetValue(new AccumulatorInfo(elk.AccumulatorData, "Age"), true);
                Aging aging = (Aging)ctrl.TheScenario.Events.ConstructNewHexSimEvent(typeof(Aging), "Elk");
                ctrl.TheScenario.Events.Add(aging);
                // The Aging event is added straight to the sequence with no accumulator chosen, so
                // at first its accumulator name is invalid.
                Assert.False(aging.ValidAccumulatorName());

                AgingCtrl ac = OpenFromEventList<AgingCtrl>(ctrl, aging);
                HexSimGUIUtils.DropDownStringSelectorCtrl cbx = Field<HexSimGUIUtils.DropDownStringSelectorCtrl>(ac, "_cbxAccumulator");
                // Choosing Age in the drop-down writes the name to the event, which makes it
                // valid.
                cbx.SetSelection("Age", false);

                Assert.Equal("Age", aging.AccumulatorName);
                Assert.True(aging.ValidAccumulatorName());
            }
        }

        [Fact]
        public void TransitionCtrlWritesTransitionAndRowTraits()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                // A second two-valued trait, Stage, is added so there is a trait to transition
                // over while Sex stratifies the rows.
                AddTrait(ctrl.TheScenario.PopParams["Elk"], "Stage", "Juvenile", "Adult");
                Transition tr = (Transition)ctrl.TheScenario.Events.ConstructNewHexSimEvent(typeof(Transition), "Elk");
                ctrl.TheScenario.Events.Add(tr);

                TransitionCtrl tc = OpenFromEventList<TransitionCtrl>(ctrl, tr);
                Field<HexSimGUIUtils.DropDownStringSelectorCtrl>(tc, "_cbxTransitionTrait").SetSelection("Stage", false);
                CheckedListBox rows = Field<CheckedListBox>(tc, "_ckbTraits");
                // Sex is found by its text in the row-trait list.
                rows.SetItemChecked(rows.Items.IndexOf("Sex"), true);

                Assert.Equal("Stage", tr.TransitionTraitName);
                Assert.Equal(new[] { "Sex" }, tr.RowTraits);
                // Two rows from Sex's two values and two columns, for two stages.
                Assert.Equal(2u, tr.StratifiedMatrix.NumberOfRows);
                Assert.Equal(2u, tr.StratifiedMatrix.NumberOfColumns);
                Assert.True(tr.ValidTransitionTraitName());
            }
        }

        [Fact]
        public void AdjustRangeParametersCtrlEditsTheEventsRangeData()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                AdjustRangeParameters arp = (AdjustRangeParameters)ctrl.TheScenario.Events.ConstructNewHexSimEvent(typeof(AdjustRangeParameters), "Elk");
                ctrl.TheScenario.Events.Add(arp);

                AdjustRangeParametersCtrl ac = OpenFromEventList<AdjustRangeParametersCtrl>(ctrl, arp);
                RangeParametersCtrl rc = Field<RangeParametersCtrl>(ac, "_rangeCtrl");
                HexSimGUIUtils.NumIntBox maxGroup = Field<HexSimGUIUtils.NumIntBox>(rc, "_nbxMaxGroup");
                maxGroup.Number = 7;
                // The Validated handler is called by hand after Number is set, as leaving the box
                // would do.
                Call(rc, "_nbxMaxGroup_Validated", maxGroup, EventArgs.Empty);

                // The value reaches the event's RangeData as MaxIndivInGroup.
                Assert.Equal(7, arp.RangeData.MaxIndivInGroup);
            }
        }
    }

    // The population window's Traits and Affinities tabs: the traits, loci and affinities lists
    // make new entries through their own context-menu handlers, whose editor dialogs are
    // answered by a timer as a user would fill them in.
    [Collection("GUI")]
    public class PopulationEditorsTests
    {
        // Adds a population and opens its window as the population list's Open button does.
        private static PopParametersCtrl OpenPopulationWindow(ScenarioCtrl ctrl, string popName)
        {
            // The new population is the only one, so after the Open handler the manager's private
            // _dialogs list holds a single dialog, and the helper returns that dialog's population
            // control.
            Assert.True(ctrl.PPMCtrl.AddPopulation(popName, PopParameters.PopulationType.terrestrial));
            Call(ctrl.PPMCtrl, "OpenPopulationHandler", ctrl.PPMCtrl, EventArgs.Empty);
            PopParametersDialog dlg = Field<List<PopParametersDialog>>(ctrl.PPMCtrl, "_dialogs").Single();
            return Field<PopParametersCtrl>(dlg, "_ppCtrl");
        }

        // The New menu item of the traits list that makes a trait of the given kind.
        private static ToolStripMenuItem NewTraitItem(TraitsCtrl traits, string kind)
        {
            // The New submenu holds one item for each trait kind, found by its text.
            ToolStripMenuItem menu = Field<ToolStripMenuItem>(traits, "_ctxNew");
            return menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == kind);
        }

        private static List<string> Rows(Control list)
        {
            // Column 0 of the list's grid holds the names the user sees.
            DataGridView dgv = Field<DataGridView>(list, "_dgv");
            return dgv.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();
        }

        [Fact]
        public void NewProbabilisticTraitWithTwoValuesIsAddedToThePopulation()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParametersCtrl ppc = OpenPopulationWindow(ctrl, "Fox");
                TraitsCtrl traits = Field<TraitsCtrl>(ppc, "_traitsCtrl");
                // The whole dialog session happens inside this action: the name is typed,
                // ValidateChildren lets the dialog take it, two values are added through their own
                // StringChangerForm answers, and then OK is pressed.
                answerer.Answers[typeof(TraitInfoDialog)] = dlg =>
                {
                    TraitInfoCtrl tic = Field<TraitInfoCtrl>(dlg, "_traitInfoCtrl");
                    Field<TextBox>(tic, "_tbxName").Text = "Sex";
                    dlg.ValidateChildren();
                    // Each Add asks for the value's name.
                    answerer.Answers[typeof(StringChangerForm)] = TypeText("_tbxNew", "Male");
                    Call(tic, "_ctxAdd_Click", tic, EventArgs.Empty);
                    answerer.Answers[typeof(StringChangerForm)] = TypeText("_tbxNew", "Female");
                    Call(tic, "_ctxAdd_Click", tic, EventArgs.Empty);
                    Field<Button>(dlg, "_btnOK").PerformClick();
                };

                // The Probabilistic menu item is passed as the sender, so the handler gets the
                // item for the requested kind.
                Call(traits, "NewTraitOfTypeHandler", NewTraitItem(traits, "Probabilistic"), EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                PopParameters fox = ctrl.TheScenario.PopParams["Fox"];
                TraitInfo sex = fox.TraitsData.Get("Sex");
                Assert.IsType<ProbabilisticTraitInfo>(sex);
                // The values keep the order in which they were added.
                Assert.Equal(new[] { "Male", "Female" }, sex.TraitValueNames);
                Assert.Equal(new[] { "Sex" }, Rows(traits));
            }
        }

        [Fact]
        public void NewTraitWithAnExistingNameIsRefused()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParametersCtrl ppc = OpenPopulationWindow(ctrl, "Fox");
                PopParameters fox = ctrl.TheScenario.PopParams["Fox"];
                // AddTrait makes Sex beforehand, so the name typed in the dialog collides with it.
                ProbabilisticTraitInfo sex = AddTrait(fox, "Sex", "Male", "Female");
                TraitsCtrl traits = Field<TraitsCtrl>(ppc, "_traitsCtrl");
                answerer.Answers[typeof(TraitInfoDialog)] = dlg =>
                {
                    TraitInfoCtrl tic = Field<TraitInfoCtrl>(dlg, "_traitInfoCtrl");
                    Field<TextBox>(tic, "_tbxName").Text = "Sex";
                    dlg.ValidateChildren();
                    Field<Button>(dlg, "_btnOK").PerformClick();
                };

                // This time an Accumulated trait is requested, so its kind differs from the
                // existing Sex.
                Call(traits, "NewTraitOfTypeHandler", NewTraitItem(traits, "Accumulated"), EventArgs.Empty);

                Assert.Equal(new[] { "Invalid Trait Name" }, answerer.Captions);
                // The new trait keeps its default name and the existing trait is untouched.
                Assert.Same(sex, fox.TraitsData.Get("Sex"));
                // The new trait stays in the population under its default name NewTrait_1.
                Assert.IsType<AccumulatedTraitInfo>(fox.TraitsData.Get("NewTrait_1"));
                Assert.Equal(new[] { "NewTrait_1", "Sex" }, fox.TraitsData.TraitNames);
            }
        }

        [Fact]
        public void EditRenamesATraitValue()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParametersCtrl ppc = OpenPopulationWindow(ctrl, "Fox");
                PopParameters fox = ctrl.TheScenario.PopParams["Fox"];
                ProbabilisticTraitInfo sex = AddTrait(fox, "Sex", "Male", "Female");
                // UpdateTraitsCtrls refreshes the grids after the trait was added directly to the
                // data.
                ppc.UpdateTraitsCtrls();
                TraitsCtrl traits = Field<TraitsCtrl>(ppc, "_traitsCtrl");
                DataGridView dgv = Field<DataGridView>(traits, "_dgv");
                // The current cell selects the row that Edit works on.
                dgv.CurrentCell = dgv[0, 0];
                answerer.Answers[typeof(TraitInfoDialog)] = dlg =>
                {
                    TraitInfoCtrl tic = Field<TraitInfoCtrl>(dlg, "_traitInfoCtrl");
                    // M is typed into cell (0, 0) of the dialog's value grid, the first value's
                    // name.
                    TypeIntoCell(Field<DataGridView>(tic, "_dgv"), 0, 0, "M");
                    Field<Button>(dlg, "_btnOK").PerformClick();
                };

                Call(traits, "_ctxEdit_Click", traits, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                TraitInfo edited = fox.TraitsData.Get("Sex");
                Assert.Equal(new[] { "M", "Female" }, edited.TraitValueNames);
                // Looked up by its new name, the value reports M as its name.
                Assert.Equal("M", ((ITraitValue)edited["M"]).Name);
                // The dialog edited a copy, which replaced the stored trait.
                Assert.NotSame(sex, edited);
                Assert.Equal(new[] { "Male", "Female" }, sex.TraitValueNames);
            }
        }

        [Fact]
        public void StageTraitBuilderAddsTheTraitItsAccumulatorAndEvent()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParametersCtrl ppc = OpenPopulationWindow(ctrl, "Fox");
                TraitsCtrl traits = Field<TraitsCtrl>(ppc, "_traitsCtrl");
                // Press gives an action that clicks OK, so the builder runs with its default
                // settings.
                answerer.Answers[typeof(StageTraitBuilderDialog)] = Press("_btnOK");

                Call(traits, "_ctxStageTrait_Click", traits, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                PopParameters fox = ctrl.TheScenario.PopParams["Fox"];
                AccumulatedTraitInfo stages = Assert.IsType<AccumulatedTraitInfo>(fox.TraitsData.Get("Stages"));
                // With the defaults there are two stages, Stage 0 and Stage 1, accumulated from a
                // new Age accumulator, and an Accumulate event named Increment Age is added to the
                // scenario.
                Assert.Equal(new[] { "Stage 0", "Stage 1" }, stages.TraitValueNames);
                Assert.Equal("Age", stages.AccumulatorName);
                Assert.True(fox.AccumulatorData.Contains("Age"));
                Assert.Contains(ctrl.TheScenario.Events.Sequence.OfType<Accumulate>(), ev => ev.Name == "Increment Age");
                // The population editor lists the new accumulator as well.
                Assert.Equal(new[] { "Stages" }, Rows(traits));
                Assert.Equal(new[] { "Age" }, Rows(Field<AccumulatorsCtrl>(ppc, "_accumulatorsCtrl")));
            }
        }

        [Fact]
        public void DeleteRemovesTheTraitOnlyWhenConfirmed()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParametersCtrl ppc = OpenPopulationWindow(ctrl, "Fox");
                PopParameters fox = ctrl.TheScenario.PopParams["Fox"];
                // The trait is added directly to the data, then the grid is refreshed, and the
                // first row is made current for Delete.
                fox.TraitsData.SetValue(new ProbabilisticTraitInfo("Sex"), true);
                ppc.UpdateTraitsCtrls();
                TraitsCtrl traits = Field<TraitsCtrl>(ppc, "_traitsCtrl");
                DataGridView dgv = Field<DataGridView>(traits, "_dgv");
                dgv.CurrentCell = dgv[0, 0];

                // A closed confirmation box is not OK: nothing goes.
                Call(traits, "_ctxDelete_Click", traits, EventArgs.Empty);
                // The one recorded caption shows that the confirmation box appeared; Sex is still
                // there.
                Assert.Equal(new[] { "Confirm Trait Deletion" }, answerer.Captions);
                Assert.True(fox.TraitsData.Contains("Sex"));

                // Listing the caption in Confirm makes the answerer accept that box, so this
                // second Delete goes through.
                answerer.Confirm.Add("Confirm Trait Deletion");
                Call(traits, "_ctxDelete_Click", traits, EventArgs.Empty);
                Assert.False(fox.TraitsData.Contains("Sex"));
                // The grid is left with no rows.
                Assert.Empty(Rows(traits));
            }
        }

        [Fact]
        public void DeleteFromTheMenuOfARightClickedAccumulatorRemovesThatOne()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParametersCtrl ppc = OpenPopulationWindow(ctrl, "Fox");
                Accumulators accumulators = ctrl.TheScenario.PopParams["Fox"].AccumulatorData;
                accumulators.SetValue(new AccumulatorInfo(accumulators, "Age"), true);
                accumulators.SetValue(new AccumulatorInfo(accumulators, "Weight"), true);
                ppc.UpdateTraitsCtrls();
                AccumulatorsCtrl list = Field<AccumulatorsCtrl>(ppc, "_accumulatorsCtrl");
                DataGridView dgv = Field<DataGridView>(list, "_dgv");
                // The current cell is on Age, row 0, so the right click must be what picks Weight.
                dgv.CurrentCell = dgv[0, 0];

                // A right-click on the Weight row, then Delete from its menu.
                Call(list, "_dgv_CellMouseDown", dgv, new DataGridViewCellMouseEventArgs(0, 1, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
                // Row 1, Weight, was right-clicked; its deletion is confirmed in advance.
                answerer.Confirm.Add("Confirm Accumulator Deletion");
                Call(list, "_ctxDelete_Click", list, EventArgs.Empty);

                // Only Age remains, so the right-clicked row was deleted rather than the current
                // cell's row.
                Assert.Equal(new[] { "Age" }, accumulators.AccumulatorNames);
            }
        }

        [Fact]
        public void NewLocusIsAddedWithItsAllelesAndDistribution()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParametersCtrl ppc = OpenPopulationWindow(ctrl, "Fox");
                GeneticsCtrl genetics = Field<GeneticsCtrl>(ppc, "_geneticsCtrl");
                answerer.Answers[typeof(LocusInfoDialog)] = dlg =>
                {
                    LocusInfoFlatCtrl lic = Field<LocusInfoFlatCtrl>(dlg, "_locusCtrl");
                    // The allele count is set first, and ValidateChildren lets the dialog take it
                    // before the distribution is chosen.
                    Field<HexSimGUIUtils.NumIntBox>(lic, "_nbxNumberOfAlleles").Number = 2;
                    dlg.ValidateChildren();
                    LocusDistributionCtrl ldc = Field<LocusDistributionCtrl>(lic, "_ldCtrl");
                    Field<HexSimGUIUtils.DropDownEnumSelectorCtrl>(ldc, "_cbxDistribution").SetSelection(LocusInfo.DistributionType.simple);
                    // The first allele's frequency is typed into the grid.
                    TypeIntoCell(Field<DataGridView>(Field<LocusAlleleFrequenciesCtrl>(ldc, "_lafCtrl"), "_dgv"), 0, 0, "100");
                    // OK is pressed inside the action, while the dialog is still modal.
                    Field<Button>(dlg, "_btnOK").PerformClick();
                };

                Call(genetics, "_ctxAdd_Click", genetics, EventArgs.Empty);

                PopParameters fox = ctrl.TheScenario.PopParams["Fox"];
                // The new locus takes the default name NewLocus_1.
                Assert.Equal(new[] { "NewLocus_1" }, fox.GeneticsData.LociNames);
                LocusInfo locus = fox.GeneticsData["NewLocus_1"];
                Assert.Equal(2, locus.NumberOfAlleles);
                Assert.Equal(LocusInfo.DistributionType.simple, locus.Distribution);
                Assert.Equal(1, locus.NumberOfIntervals);
                // Only the typed frequency is 100; the second allele stays 0, and that vector
                // counts as valid.
                Assert.Equal(new List<float> { 100f, 0f }, locus.GetAlleleVector(0));
                Assert.True(locus.ValidAllelesVector(0));
                // The locus is bound to the tab's scenario.
                Assert.Same(ctrl.TheScenario, locus.TheScenario);
                Assert.Equal(new[] { "NewLocus_1" }, Rows(genetics));
            }
        }

        [Fact]
        public void ImportOfAGeneticTraitFileWithABadLikelihoodIsReported()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            using (GeneticTraitInfoCtrl gtc = new GeneticTraitInfoCtrl())
            {
                Assert.True(ctrl.PPMCtrl.AddPopulation("Fox", PopParameters.PopulationType.terrestrial));
                PopParameters fox = ctrl.TheScenario.PopParams["Fox"];
                // Genetics is switched on, and a locus L1 with two alleles is added for the trait
                // to use.
                fox.UseGeneticsData = true;
                fox.GeneticsData.SetValue(new LocusInfo("L1", 2, LocusInfo.DistributionType.random));
                GeneticTraitInfo info = new GeneticTraitInfo("Size") { LocusName = "L1" };
                info.AddNewTraitValue("Tall");
                // The trait holds one value, Tall, and two allele pairs before the import.
                info.SetNumberOfAllelePairs(2);
                // The control is never placed on a form; it is bound directly to the trait and the
                // population.
                gtc.SetDataSource(info, fox);
                // Three allele pairs for two alleles; the last likelihood is not a number.
                string file = Path.Combine(NewDir("genetic"), "size.csv");
                File.WriteAllText(file, "Short,(0 0 50),(0 1 50),(1 1 x)\n");
                // The import's file dialog is answered with the test file.
                answerer.Next.Enqueue(FileName(file));

                Call(gtc, "_ctxImport_Click", gtc, EventArgs.Empty);

                // Exactly one message box reports the bad file.
                Assert.Single(answerer.Captions);
                // The grid shows the values the trait is left with.
                Assert.Equal(info.Count, Field<DataGridView>(gtc, "_dgv").Rows.Count);
            }
        }

        [Fact]
        public void NewAffinityIsAddedThroughTheAffinitiesList()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParametersCtrl ppc = OpenPopulationWindow(ctrl, "Fox");
                AffinitiesCtrl affinities = Field<AffinitiesCtrl>(ppc, "_affinitiesCtrl");
                answerer.Answers[typeof(AffinityInfoDialog)] = dlg =>
                {
                    AffinityInfoCtrl aic = Field<AffinityInfoCtrl>(dlg, "_affinityCtrl");
                    Field<TextBox>(aic, "_tbxName").Text = "Den";
                    // The name and the maximum number of sites are filled in, and ValidateChildren
                    // makes the dialog take them before OK.
                    Field<HexSimGUIUtils.NumIntBox>(aic, "_nbxMaximumSites").Number = 3;
                    dlg.ValidateChildren();
                    Field<Button>(dlg, "_btnOK").PerformClick();
                };
                ToolStripMenuItem add = Field<ToolStripMenuItem>(affinities, "_ctxAdd");
                // The Resource item sits in the Add submenu and is passed as the sender, which
                // selects the affinity's sub type.
                ToolStripMenuItem resource = add.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Resource");

                Call(affinities, "AddAffinityOfSubTypeHandler", resource, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                PopParameters fox = ctrl.TheScenario.PopParams["Fox"];
                Assert.Equal(new[] { "Den" }, fox.AffinitiesData.AffinityNames);
                // The new affinity keeps the Resource sub type and 3 as MaximumSites, which is
                // unsigned, hence 3u.
                Assert.Equal(AffinityInfo.AffinitySubType.resource, fox.AffinitiesData["Den"].SubType);
                Assert.Equal(3u, fox.AffinitiesData["Den"].MaximumSites);
                Assert.Equal(new[] { "Den" }, Rows(affinities));
            }
        }

        [Fact]
        public void ChosenStreamNetworkOffersItsPropertiesForInitialization()
        {
            // A workspace with the stream network "net", whose reach has the property "len".
            string workspace = NewWorkspaceWithScenarios("Alpha");
            WorkspaceManager wsm = new WorkspaceManager();
            Assert.True(wsm.SetWorkspace(workspace));
            // The series folder is created before the step file is written into it.
            wsm.CurrentWorkspace.GetSeriesDirectoryInfo("net", SeriesType.StreamNetwork).Create();
            StreamNetwork network = new StreamNetwork();
            StreamNode reach = new StreamNode();
            // One reach, with RID 1 and the property len = 100, makes up the whole network.
            reach.RID = 1;
            reach.AddProperty("len", 100);
            network.AddNode(1, reach);
            // The network is written as step 1 of the series, at the workspace's own step path.
            network.Write(wsm.CurrentWorkspace.GetStepFileInfo("net", 1, SeriesType.StreamNetwork).FullName);
            using (BaseForm form = OpenMainWindow(workspace))
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Alpha");
                // Fish is an aquatic population, and its population window is opened as the Open
                // button does.
                Assert.True(ctrl.PPMCtrl.AddPopulation("Fish", PopParameters.PopulationType.aquatic));
                Call(ctrl.PPMCtrl, "OpenPopulationHandler", ctrl.PPMCtrl, EventArgs.Empty);
                PopParametersCtrl ppc = Field<PopParametersCtrl>(Field<List<PopParametersDialog>>(ctrl.PPMCtrl, "_dialogs").Single(), "_ppCtrl");

                // The network is picked in the open window; its properties are offered at once.
                Field<HexSimGUIUtils.DropDownStringSelectorCtrl>(Field<SpatialDataSourceCtrl>(ppc, "_sdsStreamNetwork"), "_cbxSeries").SetSelection("net", true);

                // The initialization property drop-down lists len as soon as the network is
                // chosen, with no save or reopen.
                Assert.Contains("len", Field<HexSimGUIUtils.DropDownStringSelectorCtrl>(ppc, "_cbxNetworkInitProperty").Items.Cast<object>().Select(i => i.ToString()));
            }
        }
    }

    // The workspace panel's spatial data tree: a hexmap series made by the test is listed and
    // displayed, and the tree's context menu handlers rename series and replace score ranges
    // through their dialogs, which a timer answers.
    [Collection("GUI")]
    public class WSSpatialDataTreeViewTests
    {
        // Types one conversion rule into the grid's new row as a user does, picks Create or
        // Overwrite and applies the conversions.
        private static Action<Form> ConvertRange(bool loClosed, float lo, float hi, bool hiClosed, float newValue, bool overwrite)
        {
            return form =>
            {
                // The grid's columns are: 0 the lower-closed tick, 1 the lower bound, 2 the upper
                // bound, 3 the upper-closed tick and 4 the new value.
                DataGridView dgv = Field<DataGridView>(Field<ScoreConversionsCtrl>(form, "_scc"), "_dgv");
                // NewRowIndex is the grid's blank row; typing into it adds a rule.
                int row = dgv.NewRowIndex;
                TypeIntoCell(dgv, 1, row, lo.ToString());
                TypeIntoCell(dgv, 2, row, hi.ToString());
                TypeIntoCell(dgv, 4, row, newValue.ToString(), 1, row);
                // The ticks are set as values directly, after the typed cells.
                dgv[0, row].Value = loClosed;
                dgv[3, row].Value = hiClosed;
                // overwrite picks Overwrite, which changes the series in place; otherwise Create
                // picks a new series named by a chooser that comes next.
                Field<RadioButton>(form, overwrite ? "_rbnOverwrite" : "_rbnCreate").Checked = true;
                Field<Button>(form, "_btnAccept").PerformClick();
                // A refused rule leaves the dialog open.
                if (form.DialogResult != DialogResult.OK)
                    form.DialogResult = DialogResult.Cancel;
            };
        }

        // The scores the test writes to step s of a series: hexagon i holds (i * s) % 10.
        private static float[] Scores(GridGeometry grid, uint step)
        {
            // Index 0 is left as created, and the loop starts at hexagon 1. For example, step 2
            // gives hexagon 7 the score (7 * 2) % 10 = 4.
            float[] scores = HexMap.CreateScoresArray(grid.HexCount);
            for (int i = 1; i < scores.Length; i++)
                scores[i] = (i * step) % 10;
            return scores;
        }

        private static string StepFile(string workspace, string series, uint step)
        {
            // For example, Habitat at step 2 is <workspace>/Spatial
            // Data/Hexagons/Habitat/Habitat.2.hxn; the path is built by hand, so the tests check
            // the layout on disk.
            return Path.Combine(workspace, "Spatial Data", "Hexagons", series, series + "." + step + ".hxn");
        }

        // A workspace made by the test, holding hexmap series of two steps written through
        // HexMapIO.
        private static string NewWorkspaceWithHexmaps(params string[] names)
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 12, true, 1.0));
            foreach (string name in names)
            {
                for (uint step = 1; step <= 2; step++)
                {
                    HexMap map = new HexMap();
                    // The step path comes from the workspace, and the folder for it is created
                    // before SaveHexMap writes.
                    map.TimeStepPath = wsm.CurrentWorkspace.GetStepFileInfo(name, step, SeriesType.HexMap).FullName;
                    Directory.CreateDirectory(Path.GetDirectoryName(map.TimeStepPath));
                    // Each series gets steps 1 and 2, each holding the scores that Scores gives
                    // for its step.
                    MethodResult r = new HexMapIO(wsm.Grid).SaveHexMap(map, Scores(wsm.Grid, step));
                    Assert.True(r, r.Text);
                }
            }
            return wsm.CurrentWorkspace.FullName;
        }

        private static float[] ReadScores(BaseForm form, string file)
        {
            HexMap map = new HexMap();
            map.TimeStepPath = file;
            // LoadHexMap returns the scores array with the same indexing as Scores, so arrays can
            // be compared directly.
            return new HexMapIO(form.WSMgr.Grid).LoadHexMap(map);
        }

        private static WSSpatialDataTreeView Tree(BaseForm form)
        {
            return Field<WSSpatialDataTreeView>(form.WSCtrls, "_sdCtrl");
        }

        private static List<string> ListedSeries(BaseForm form)
        {
            // The tree's top-level nodes are the series; their child nodes are the steps.
            return Tree(form).Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
        }

        // Selects the series node, or its step node, as the right click before the menu does.
        private static WSSpatialDataTreeView Select(BaseForm form, string series, string step = null)
        {
            WSSpatialDataTreeView tree = Tree(form);
            TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == series);
            // With step left null the series node itself is selected; otherwise its step child
            // with that text is selected.
            tree.SelectedNode = (step == null) ? node : node.Nodes.Cast<TreeNode>().Single(n => n.Text == step);
            return tree;
        }

        [Fact]
        public void HexmapSeriesIsListedAndDisplayed()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            {
                Assert.Equal(new[] { "Habitat" }, ListedSeries(form));
                TreeNode series = Tree(form).Nodes[0];
                // The step nodes are labelled with the step numbers.
                Assert.Equal(new[] { "1", "2" }, series.Nodes.Cast<TreeNode>().Select(n => n.Text));

                WSSpatialDataTreeView tree = Select(form, "Habitat", "2");
                Call(tree, "DisplayHandler", tree, EventArgs.Empty);

                SpatialDataViewer viewer = Application.OpenForms.OfType<SpatialDataViewer>().Single();
                try
                {
                    Assert.True(viewer.Visible);
                    // The viewer reports that it shows Habitat step 2 as a hexmap.
                    Assert.True(viewer.IsDisplayData("Habitat", 2, SeriesType.HexMap));
                }
                finally
                {
                    // The viewer is closed in finally, so a failed assertion does not leave it in
                    // Application.OpenForms, where the next test's Single would find two viewers.
                    viewer.Close();
                }
            }
        }

        // Edit Hexagons, rectangle (0) and line (1): a drag straight down the east side of the
        // first row's last hexagon crosses an inset row, one hexagon shorter, which adds nothing,
        // so the first hexagon of the row after it keeps its score.
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void HexEditDownTheEastEdgeLeavesTheNextRowAlone(int mode)
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            {
                WSSpatialDataTreeView tree = Select(form, "Habitat", "1");
                Call(tree, "DisplayHandler", tree, EventArgs.Empty);
                SpatialDataViewer viewer = Application.OpenForms.OfType<SpatialDataViewer>().Single();
                try
                {
                    // Edit Hexagons is switched on before the mode and the value are set.
                    Call(viewer, "_mnuEditHexagon_Click", viewer, EventArgs.Empty);
                    Field<ToolStripComboBox>(viewer, "_cbxSelectHexEditMode").ComboBox.SelectedIndex = mode;
                    // 7 is the value painted into each hexagon the drag covers.
                    Field<ToolStripTextBox>(viewer, "_ttbHexagonValue").Text = "7";
                    SpatialGraphics.GridGraphics gg = Field<SpatialGraphics.GridGraphics>(viewer, "_gg");
                    Control gvc = Field<Control>(viewer, "_gvc");
                    GridGeometry grid = gg.Grid;
                    // last is the (column, row) of the last hexagon in row 0, as GetHexRowCol
                    // returns it. The scan below keeps the pixel of that hexagon with the largest
                    // x, and at that x the topmost one, because y runs in the outer loop and x
                    // must strictly exceed start.X.
                    Point last = new Point((int)grid.HexColumns - 1, 0), start = Point.Empty;
                    for (int y = 0; y < gvc.Height; y++)
                        for (int x = 0; x < gvc.Width; x++)
                            if (gg.GetHexRowCol(x, y) == last && x > start.X) start = new Point(x, y);
                    // endY is the first pixel below start whose hexagon is in row 2, plus 2 pixels
                    // to sit inside it; First fails if no such pixel exists, so the drag runs
                    // straight down from row 0 into row 2.
                    int endY = Enumerable.Range(start.Y, gvc.Height - start.Y).First(y => gg.GetHexRowCol(start.X, y).Y == 2) + 2;
                    // GetIndex takes row then column: (2, 0) is the first hexagon of row 2, and
                    // (0, HexColumns - 1) below is the last hexagon of row 0.
                    uint nextRow = grid.GetIndex(2, 0);
                    float before = gg.Data[nextRow];
                    // A press, one move and a release are sent, all at start.X.
                    Call(viewer, "_gvc_MouseDown", gvc, new MouseEventArgs(MouseButtons.Left, 1, start.X, start.Y, 0));
                    Call(viewer, "_gvc_MouseMove", gvc, new MouseEventArgs(MouseButtons.Left, 0, start.X, endY, 0));
                    Call(viewer, "_gvc_MouseUp", gvc, new MouseEventArgs(MouseButtons.Left, 1, start.X, endY, 0));

                    // The starting hexagon is painted 7, while the first hexagon of row 2 keeps
                    // its earlier value.
                    Assert.Equal(7f, gg.Data[grid.GetIndex(0, grid.HexColumns - 1)]);
                    Assert.Equal(before, gg.Data[nextRow]);
                }
                finally
                {
                    viewer.Close();
                }
            }
        }

        [Fact]
        public void RenameMovesTheSeriesOnDisk()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // ChooseSeries answers the series chooser with the name Cover.
                answerer.Next.Enqueue(ChooseSeries("Cover"));
                WSSpatialDataTreeView tree = Select(form, "Habitat");

                Call(tree, "RenameHandler", tree, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                Assert.Equal(new[] { "Cover" }, ListedSeries(form));
                // Both steps now sit in the Cover folder, and Habitat's folder is removed rather
                // than merely emptied.
                Assert.True(File.Exists(StepFile(workspace, "Cover", 1)));
                Assert.True(File.Exists(StepFile(workspace, "Cover", 2)));
                Assert.False(Directory.Exists(Path.GetDirectoryName(StepFile(workspace, "Habitat", 1))));
            }
        }

        [Fact]
        public void RenameToAnExistingSeriesNameIsRefused()
        {
            string workspace = NewWorkspaceWithHexmaps("Cover", "Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                answerer.Next.Enqueue(ChooseSeries("Cover"));
                // The dialog refuses the answer and stays open until cancelled.
                answerer.Next.Enqueue(Cancel);
                WSSpatialDataTreeView tree = Select(form, "Habitat");

                Call(tree, "RenameHandler", tree, EventArgs.Empty);

                // The only box is the duplicate name message.
                Assert.Equal(new[] { "Duplicate Series Name" }, answerer.Captions);
                Assert.Equal(new[] { "Cover", "Habitat" }, ListedSeries(form));
                Assert.True(File.Exists(StepFile(workspace, "Habitat", 1)));
                // Cover still holds step 1's scores, so the refused rename did not overwrite it.
                Assert.Equal(Scores(form.WSMgr.Grid, 1), ReadScores(form, StepFile(workspace, "Cover", 1)));
            }
        }

        [Fact]
        public void RenameOfAStepToAnExistingStepIsRefused()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // The chooser is answered with Habitat and step 1, a step that already exists.
                answerer.Next.Enqueue(ChooseSeries("Habitat", 1));
                // The dialog refuses the answer and stays open until cancelled.
                answerer.Next.Enqueue(Cancel);
                WSSpatialDataTreeView tree = Select(form, "Habitat", "2");

                Call(tree, "RenameHandler", tree, EventArgs.Empty);

                Assert.Equal(new[] { "Duplicate Series Name and Step" }, answerer.Captions);
                // Both steps keep their own scores, so step 2 did not replace step 1.
                Assert.Equal(Scores(form.WSMgr.Grid, 1), ReadScores(form, StepFile(workspace, "Habitat", 1)));
                Assert.Equal(Scores(form.WSMgr.Grid, 2), ReadScores(form, StepFile(workspace, "Habitat", 2)));
            }
        }

        [Fact]
        public void ReplaceScoreRangesOverwritesTheStepsOnDisk()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // [3, 7) becomes 0.
                answerer.Next.Enqueue(ConvertRange(true, 3, 7, false, 0, true));
                WSSpatialDataTreeView tree = Select(form, "Habitat");

                Call(tree, "ReplaceRangesHandler", tree, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                for (uint step = 1; step <= 2; step++)
                {
                    // For example, at step 1 hexagon 4 holds 4, which is in [3, 7), so it becomes
                    // 0; hexagon 7 holds 7, and since the upper bound is open it stays 7.
                    float[] expected = Scores(form.WSMgr.Grid, step).Select(v => (v >= 3 && v < 7) ? 0 : v).ToArray();
                    Assert.Equal(expected, ReadScores(form, StepFile(workspace, "Habitat", step)));
                }
            }
        }

        [Fact]
        public void ReplaceScoreRangesIntoANewSeriesKeepsTheSource()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // [5, 9] becomes 1, written to a new series named in the chooser.
                answerer.Next.Enqueue(ConvertRange(true, 5, 9, true, 1, false));
                // A second answer names the new series in the chooser that follows the conversion
                // dialog.
                answerer.Next.Enqueue(ChooseSeries("Converted"));
                WSSpatialDataTreeView tree = Select(form, "Habitat");

                Call(tree, "ReplaceRangesHandler", tree, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                // The tree lists both series.
                Assert.Equal(new[] { "Converted", "Habitat" }, ListedSeries(form));
                for (uint step = 1; step <= 2; step++)
                {
                    float[] source = Scores(form.WSMgr.Grid, step);
                    Assert.Equal(source, ReadScores(form, StepFile(workspace, "Habitat", step)));
                    // Both bounds are closed, so 5 and 9 each become 1; for example, at step 1
                    // hexagon 9 holds 9 and becomes 1, while the source files keep their scores.
                    float[] expected = source.Select(v => (v >= 5 && v <= 9) ? 1 : v).ToArray();
                    Assert.Equal(expected, ReadScores(form, StepFile(workspace, "Converted", step)));
                }
            }
        }

        [Fact]
        public void ReplaceScoreRangesWithAnInvertedRangeIsRefused()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // The lower bound 7 is above the upper bound 3.
                answerer.Next.Enqueue(ConvertRange(true, 7, 3, false, 0, true));
                WSSpatialDataTreeView tree = Select(form, "Habitat");

                Call(tree, "ReplaceRangesHandler", tree, EventArgs.Empty);

                Assert.Equal(new[] { "Conversion Rule Errors" }, answerer.Captions);
                // Step 1 keeps its original scores.
                Assert.Equal(Scores(form.WSMgr.Grid, 1), ReadScores(form, StepFile(workspace, "Habitat", 1)));
            }
        }

        [Fact]
        public void ReplaceScoreRangesWithARangeInsideAnEarlierOneIsRefused()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // [0, 9] becomes 1, then [3, 5], inside it, becomes 2.
                answerer.Next.Enqueue(f =>
                {
                    DataGridView dgv = Field<DataGridView>(Field<ScoreConversionsCtrl>(f, "_scc"), "_dgv");
                    Field<RadioButton>(f, "_rbnOverwrite").Checked = true;
                    // Each rule is the lower bound, the upper bound and the new value, with both
                    // ends closed.
                    foreach (float[] rule in new[] { new float[] { 0, 9, 1 }, new float[] { 3, 5, 2 } })
                    {
                        int row = dgv.NewRowIndex;
                        TypeIntoCell(dgv, 1, row, rule[0].ToString());
                        TypeIntoCell(dgv, 2, row, rule[1].ToString());
                        TypeIntoCell(dgv, 4, row, rule[2].ToString(), 1, row);
                        dgv[0, row].Value = true;
                        dgv[3, row].Value = true;
                    }
                    Field<Button>(f, "_btnAccept").PerformClick();
                    // A refused accept leaves the dialog open; setting Cancel closes it, so the
                    // handler can return.
                    if (f.DialogResult != DialogResult.OK)
                        f.DialogResult = DialogResult.Cancel;
                });
                WSSpatialDataTreeView tree = Select(form, "Habitat");

                Call(tree, "ReplaceRangesHandler", tree, EventArgs.Empty);

                Assert.Equal(new[] { "Conversion Rule Errors" }, answerer.Captions);
                // The first rule was not applied on its own either: step 1 keeps its original
                // scores.
                Assert.Equal(Scores(form.WSMgr.Grid, 1), ReadScores(form, StepFile(workspace, "Habitat", 1)));
            }
        }
        [Fact]
        public void CopyWritesANewSeries()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // The chooser names the copy Cover.
                answerer.Next.Enqueue(ChooseSeries("Cover"));
                WSSpatialDataTreeView tree = Select(form, "Habitat");

                Call(tree, "CopyHandler", tree, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                Assert.Equal(new[] { "Cover", "Habitat" }, ListedSeries(form));
                for (uint step = 1; step <= 2; step++)
                {
                    // Cover holds the same scores as Habitat at each step, and Habitat's files
                    // remain.
                    Assert.Equal(Scores(form.WSMgr.Grid, step), ReadScores(form, StepFile(workspace, "Cover", step)));
                    Assert.True(File.Exists(StepFile(workspace, "Habitat", step)));
                }
            }
        }

        [Fact]
        public void DeleteOfAStepRemovesItsFile()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // The deletion prompt is confirmed ahead of the call.
                answerer.Confirm.Add("Delete Spatial Data");
                WSSpatialDataTreeView tree = Select(form, "Habitat", "2");

                Call(tree, "DeleteHandler", tree, EventArgs.Empty);

                Assert.Equal(new[] { "Delete Spatial Data" }, answerer.Captions);
                Assert.False(File.Exists(StepFile(workspace, "Habitat", 2)));
                Assert.True(File.Exists(StepFile(workspace, "Habitat", 1)));
                // The series node is left with the single step 1.
                Assert.Equal(new[] { "1" }, Tree(form).Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }
        // A table of two score columns, one row per hexagon: i % 3 and 5.
        private static string WriteScoreTable(BaseForm form)
        {
            // The table goes in its own new folder, outside the workspace.
            string file = Path.Combine(TestUtil.NewDir("scores"), "scores.csv");
            // One line per hexagon: hexagon i, counted from 1, gives i % 3 and then 5. For
            // example, hexagon 4 gives "1,5". Each column becomes one step of the imported series.
            File.WriteAllLines(file, Enumerable.Range(1, (int)form.WSMgr.Grid.HexCount).Select(i => (i % 3) + ",5"));
            return file;
        }

        // Picks the table as the Browse button does after its file dialog, names the series and
        // imports.
        private static Action<Form> ImportTable(string file, string series)
        {
            return form =>
            {
                // The private _fileName field is written with the ANY binding flags, so no file
                // dialog is involved.
                form.GetType().GetField("_fileName", ANY).SetValue(form, file);
                Field<TextBox>(form, "_tbxSeriesName").Text = series;
                // _tbxLayerName_Leave is called after the series name is typed, as leaving the box
                // would call it.
                Call(form, "_tbxLayerName_Leave", form, EventArgs.Empty);
                Field<Button>(form, "_btnOK").PerformClick();
            };
        }

        [Fact]
        public void ImportScoresMakesAHexmapSeries()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                answerer.Next.Enqueue(ImportTable(WriteScoreTable(form), "Imported"));
                WSSpatialDataTreeView tree = Tree(form);

                Call(tree, "ImportScoresHandler", tree, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                Assert.Equal(new[] { "Habitat", "Imported" }, ListedSeries(form));
                float[] first = ReadScores(form, StepFile(workspace, "Imported", 1));
                // Step 1 holds the first column, so hexagon i holds i % 3; index 0 is skipped on
                // both sides.
                Assert.Equal(Enumerable.Range(1, first.Length - 1).Select(i => (float)(i % 3)), first.Skip(1));
                // Step 2 holds the second column, 5 for every hexagon.
                Assert.All(ReadScores(form, StepFile(workspace, "Imported", 2)).Skip(1), v => Assert.Equal(5f, v));
            }
        }

        [Fact]
        public void ImportScoresIntoAnExistingSeriesIsRefused()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                answerer.Next.Enqueue(ImportTable(WriteScoreTable(form), "Habitat"));
                WSSpatialDataTreeView tree = Tree(form);

                Call(tree, "ImportScoresHandler", tree, EventArgs.Empty);

                Assert.Equal(new[] { "Cannot Import Hexmap Scores" }, answerer.Captions);
                // The existing Habitat keeps its scores.
                Assert.Equal(Scores(form.WSMgr.Grid, 1), ReadScores(form, StepFile(workspace, "Habitat", 1)));
            }
        }

        // A dBase table named in capitals, as GIS programs write them, with an id column (in
        // reverse order) and one score column: read as a table, not as text.
        [Fact]
        public void ImportScoresOfAnUpperCaseDbfTable()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                int n = (int)form.WSMgr.Grid.HexCount;
                string file = Path.Combine(TestUtil.NewDir("scores"), "SCORES.DBF");
                IODbfFile dbf = new IODbfFile();
                dbf.OpenDbfFile(file, true);
                // Two numeric fields, HEXID and SCORE, with the widths and decimals given here.
                dbf.AddNFieldDesc("HEXID", 8, 0);
                dbf.AddNFieldDesc("SCORE", 8, 1);
                dbf.WriteHeader();
                // The records run from id n down to 1, so each score reaches its own hexagon only
                // when the reader follows the HEXID column.
                for (int id = n; id >= 1; id--)
                {
                    dbf.SetFieldData(0, id);
                    // The score is id % 4 as a double; for example, id 6 gives 2.
                    dbf.SetFieldData(1, (double)(id % 4));
                    dbf.WriteCurrentRecord();
                }
                // WriteHeader is called a second time, after the records, before the file is
                // closed.
                dbf.WriteHeader();
                dbf.CloseDbfFile();
                answerer.Next.Enqueue(form2 =>
                {
                    // The hex id box is ticked before the shared ImportTable action runs.
                    Field<CheckBox>(form2, "_chkHasHexIdColumn").Checked = true;
                    ImportTable(file, "Imported")(form2);
                });
                WSSpatialDataTreeView tree = Tree(form);

                Call(tree, "ImportScoresHandler", tree, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                // Hexagon i ends up with i % 4 despite the reversed order in the file.
                Assert.Equal(Enumerable.Range(1, n).Select(i => (float)(i % 4)), ReadScores(form, StepFile(workspace, "Imported", 1)).Skip(1));
                // One score column gives one step, so no step 2 is written.
                Assert.False(File.Exists(StepFile(workspace, "Imported", 2)));
            }
        }

        // Renaming a series that a scenario uses: the scenario's Spatial Data tree lists it under
        // its new name with its ignored step still marked.
        [Fact]
        public void RenameOfASeriesAScenarioUsesKeepsItsIgnoredStepInTheScenarioTree()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            WorkspaceManager wsm = new WorkspaceManager();
            Assert.True(wsm.SetWorkspace(workspace));
            // The scenario is saved before the window opens, so the workspace lists it for its
            // tab.
            Assert.True(new Scenario(wsm) { Name = "Alpha" }.Save(Scenario.GetXmlFullName(wsm, "Alpha")));
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, "Alpha");
                Scenario scenario = ctrl.TheScenario;
                Assert.True(ctrl.PPMCtrl.AddPopulation("Elk", PopParameters.PopulationType.terrestrial));
                // Elk's exclusion data uses Habitat, and step 2 of Habitat is marked as ignored
                // for the scenario.
                scenario.PopParams["Elk"].ExclusionSpatialData.SetSeriesName("Habitat", scenario);
                scenario.AddIgnoredStep(2, "Habitat", SeriesType.HexMap);
                answerer.Next.Enqueue(ChooseSeries("Woods"));
                WSSpatialDataTreeView tree = Select(form, "Habitat");

                Call(tree, "RenameHandler", tree, EventArgs.Empty);

                // The rename reaches the scenario's data, which now names Woods.
                Assert.Equal("Woods", scenario.PopParams["Elk"].ExclusionSpatialData.SeriesName);
                TreeNode woods = Field<TreeView>(ctrl, "_sdCtrl").Nodes.Cast<TreeNode>().Single(n => n.Text == "Woods");
                // The image keys of the Woods node's two step children differ, one for each step,
                // with the second on the ignored step 2.
                Assert.Equal(new[] { "RtArrowReg", "RtXArrowReg" }, woods.Nodes.Cast<TreeNode>().Select(n => n.ImageKey));
            }
        }

        // Import Barriers: the menu of the right-clicked node, typed network path.

        [Fact]
        public void ImportBarriersOfAPolylineShapefileSetsEdgesAlongItsSegments()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // Two segments, west to north to east, in coordinates 1000 east and 2000 north of
                // the grid's; the offsets take them back.
                GridGeometry grid = form.WSMgr.Grid;
                // DistanceEW and DistanceNS serve as the grid's extent east-west and north-south;
                // the bounding box below covers exactly that extent from 1000, 2000.
                double ew = grid.DistanceEW, ns = grid.DistanceNS;
                // The points lie at 10 % across and half way up, then 50 % across and 90 % up,
                // then 90 % across and 20 % up.
                List<EsriPoint> points = new List<EsriPoint> {
                    new EsriPoint(1000 + 0.1 * ew, 2000 + 0.5 * ns), new EsriPoint(1000 + 0.5 * ew, 2000 + 0.9 * ns), new EsriPoint(1000 + 0.9 * ew, 2000 + 0.2 * ns) };
                string shp = Path.Combine(TestUtil.NewDir("shp"), "roads.shp");
                EsriPolyLineShpFileWriter writer = new EsriPolyLineShpFileWriter(shp, new EsriBoundingBox(1000, 2000, 1000 + ew, 2000 + ns));
                writer.WriteRecords(new List<EsriPolyLineRecord> { new EsriPolyLineRecord(points) });
                writer.Close();
                answerer.Next.Enqueue(form2 =>
                {
                    Field<Button>(form2, "_btnBrowse").PerformClick();
                    ComboBox series = Field<ComboBox>(form2, "_cbxSeries");
                    series.Text = "Roads";
                    // The series name Roads is typed and validated, and the first step is chosen.
                    Call(form2, "_cbxSeries_Validated", series, EventArgs.Empty);
                    Field<ComboBox>(form2, "_cbxStep").SelectedIndex = 0;
                    Field<HexSimGUIUtils.NumDoubleBox>(form2, "_nbxXoffset").Number = 1000;
                    Field<HexSimGUIUtils.NumDoubleBox>(form2, "_nbxYoffset").Number = 2000;
                    Field<Button>(form2, "_btnOK").PerformClick();
                });
                // This answer is queued after the dialog's own action, so it answers the file
                // dialog that Browse opens inside that action.
                answerer.Next.Enqueue(FileName(shp));
                WSSpatialDataTreeView tree = Tree(form);

                Call(tree, "ImportBarriersHandler", tree, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                Assert.Equal(new[] { "Habitat", "Roads" }, ListedSeries(form));
                // The barriers of step 1 are loaded from the .hbf file the import wrote.
                EdgeBarriers step = new EdgeBarriers(1, form.WSMgr);
                string file = Path.Combine(workspace, "Spatial Data", "Barriers", "Roads", "Roads.1.hbf");
                Assert.True(step.LoadFromFile(file, false));
                // The segments as the grid draws them: y from the north edge.
                PointF[] line = points.Select(p => grid.AbstractCoordinates((float)p.X - 1000, (float)(ns - (p.Y - 2000)))).ToArray();
                // along adds one edge length for each edge of category 1.
                float along = 0;
                for (uint hex = 1; hex <= grid.HexCount; hex++)
                {
                    PointF[] corners = grid.GetAbstractPoints(hex);
                    for (uint edge = 0; edge < GridGeometry.EDGES; edge++)
                    {
                        // Category 0 marks an edge without a barrier, so it is skipped.
                        if (step.Category(hex, edge) == 0)
                            continue;
                        // Each barrier edge of the pair lies within a hexagon's height of a segment.
                        PointF a = corners[edge], b = corners[(edge + 1) % GridGeometry.EDGES];
                        // The edge's midpoint stands for the whole edge in the distance check.
                        PointF mid = new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2);
                        // The nearer of the two segments must lie within AbsHexHeight of the
                        // midpoint; the message names the edge and hexagon when it does not.
                        Assert.True(Enumerable.Range(0, 2).Min(i => DistanceToSegment(mid, line[i], line[i + 1])) < grid.AbsHexHeight, string.Format("edge {0} of hexagon {1}", edge, hex));
                        if (step.Category(hex, edge) == 1)
                            along += grid.AbsHexEdge;
                    }
                }
                // The edges of the primary category run the whole length of both segments.
                Assert.True(along >= LineF.Distance(line[0], line[1]) + LineF.Distance(line[1], line[2]));
                Assert.True(step.HasBarriers(2, 2));
            }
        }

        /// <summary>
        /// Projects p onto a-b and clamps the fraction t to [0, 1], so a point past either end is
        /// measured to that end. For example, a (0, 0), b (10, 0) and p (15, 3) give t = 150 / 100,
        /// clamped to 1, so the distance is from (10, 0): sqrt(25 + 9), about 5.83.
        /// </summary>
        private static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float t = Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / (dx * dx + dy * dy)));
            return LineF.Distance(p, new PointF(a.X + t * dx, a.Y + t * dy));
        }

        [Fact]
        public void MenuEnablesItsCommandsForTheRightClickedNode()
        {
            string workspace = NewWorkspaceWithHexmaps("Habitat");
            using (BaseForm form = OpenMainWindow(workspace))
            {
                // Step 1 of a Roads barrier series is written through the workspace's barrier
                // manager, and BroadcastChanged lets the tree list it.
                EdgeBarriers barriers = form.WSMgr.BMgr.GetOrCreateSeries("Roads").LocateTimeStep(1, true);
                barriers.AssignTimeStepPath("Roads", 1);
                Assert.True(barriers.WriteDataToFile());
                form.WSMgr.BMgr.BroadcastChanged();
                // Roads step 1 is selected first, so the right click below has to move the
                // selection.
                WSSpatialDataTreeView tree = Select(form, "Roads", "1");
                TreeNode hexmapStep = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Habitat").Nodes[0];
                // EnsureVisible gives the node on-screen Bounds, from which the click point is
                // taken.
                hexmapStep.EnsureVisible();

                // A right press 2 pixels inside the Habitat step's bounds is sent, and then the
                // menu's Opening handler runs.
                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, hexmapStep.Bounds.X + 2, hexmapStep.Bounds.Y + 2, 0));
                Call(tree, "MenuOpeningHandler", tree, new System.ComponentModel.CancelEventArgs());

                Assert.Same(hexmapStep, tree.SelectedNode);
                // Replace Ranges is enabled for the hexmap step.
                Assert.True(Field<ToolStripMenuItem>(tree, "_mnuReplaceRanges").Enabled);

                // Shown alone, the barrier step's viewer watches its folder; a hexmap file made
                // or written there, as the watcher hands it to the window's thread, has no hexmap to
                // reload or rescale.
                Call(tree, "DisplayNode", tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Roads").Nodes[0]);
                SpatialDataViewer viewer = Application.OpenForms.OfType<SpatialDataViewer>().Single();
                string roads = Path.Combine(workspace, "Spatial Data", "Barriers", "Roads");
                Call(viewer, "OnCreated", viewer, new FileSystemEventArgs(WatcherChangeTypes.Created, roads, "Roads.2.hxn"));
                Call(viewer, "OnChanged", viewer, new FileSystemEventArgs(WatcherChangeTypes.Changed, roads, "Roads.2.hxn"));
                // The viewer still shows Roads step 1 as barriers.
                Assert.True(viewer.IsDisplayData("Roads", 1, SeriesType.Barrier));

                // Accept while the step's file cannot be written (a folder stands in its place)
                // shows the failure and keeps barrier editing; Accept again, once it can, saves.
                Call(viewer, "_mnuEditBarriers_Click", viewer, EventArgs.Empty);
                // Barrier editing is switched on, and the toggle segments mode is chosen.
                Call(viewer, "_btnToggleBarrierSegments_Click", viewer, EventArgs.Empty);
                string file = Path.Combine(roads, "Roads.1.hbf");
                File.Delete(file);
                // A folder of the same name now stands where the step file was, so the write must
                // fail.
                Directory.CreateDirectory(file);
                using (ModalAnswerer answerer = new ModalAnswerer())
                {
                    Call(viewer, "_btnAcceptBarrierEdits_Click", viewer, EventArgs.Empty);
                    Assert.Equal(new[] { "Barrier Data Error" }, answerer.Captions);
                }
                // The edit mode is still ToggleBarrier, and the edit toolbar is still enabled.
                Assert.Equal("ToggleBarrier", Field<object>(viewer, "_barEditMode").ToString());
                Assert.True(Field<ToolStrip>(viewer, "_tlsEdit").Enabled);
                // With the folder gone, Accept writes the file, and the edit mode returns to None.
                Directory.Delete(file);
                Call(viewer, "_btnAcceptBarrierEdits_Click", viewer, EventArgs.Empty);
                Assert.True(File.Exists(file));
                Assert.Equal("None", Field<object>(viewer, "_barEditMode").ToString());
                viewer.Close();
            }
        }

        [Fact]
        public void TypedNetworkPathMakesTheSameWorkspaceAsBrowse()
        {
            string dir = TestUtil.NewDir("netws");
            string snx = Path.Combine(dir, "net.snx");
            // Both workspaces are made from this one .snx file of two reach lines.
            File.WriteAllLines(snx, new[] { "1,100,200,600,800,0,1,2,0", "2,600,800,1600,1300,1,1,0,0" });
            using (BaseForm form = OpenMainWindow(NewWorkspaceWithHexmaps()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                // Each pass creates one workspace in dir, named Browsed or Typed.
                foreach (string name in new[] { "Browsed", "Typed" })
                {
                    answerer.Next.Enqueue(form2 =>
                    {
                        Field<TextBox>(form2, "_txbDirectory").Text = dir;
                        // Each text box is followed by a call to its Validated handler, as leaving
                        // the box would do.
                        Call(form2, "_txbDirectory_Validated", form2, EventArgs.Empty);
                        Field<TextBox>(form2, "_txbName").Text = name;
                        Call(form2, "_txbName_Validated", form2, EventArgs.Empty);
                        if (name == "Browsed")
                            Field<Button>(form2, "_btnBrowseNetwork").PerformClick();
                        else
                        {
                            Field<TextBox>(form2, "_txbNetwork").Text = snx;
                            Call(form2, "_txbNetwork_Validated", form2, EventArgs.Empty);
                        }
                        Field<Button>(form2, "_btnOK").PerformClick();
                        // A refused definition leaves the dialog open.
                        if (form2.DialogResult != DialogResult.OK)
                            form2.DialogResult = DialogResult.Cancel;
                    });
                    // Browse needs one more queued answer, for the file dialog it opens, after the
                    // dialog's own action.
                    if (name == "Browsed")
                        answerer.Next.Enqueue(FileName(snx));

                    Call(form, "NewNetworkWorkspaceHandler", form, EventArgs.Empty);
                }

                Assert.Empty(answerer.Captions);
                // After both passes the window's grid has 13 rows.
                Assert.Equal(13u, form.WSMgr.Grid.HexRows);
                // read turns a workspace name and a relative path into the file's bytes, with *
                // standing for the name; for example, ("Typed", "*.grid") reads
                // dir/Typed/Typed.grid.
                Func<string, string, byte[]> read = (name, file) => File.ReadAllBytes(Path.Combine(dir, name, file.Replace("*", name)));
                // The grid and network files are equal byte for byte, so the typed path made the
                // same workspace as Browse.
                Assert.Equal(read("Browsed", "*.grid"), read("Typed", "*.grid"));
                string network = Path.Combine("Spatial Data", "Stream Networks", "net", "net.1.snw");
                Assert.Equal(read("Browsed", network), read("Typed", network));
            }
        }

        [Fact]
        public void NetworkFarFromTheOriginLandsOnTheGridAsNearOne()
        {
            // The same network twice, the second 5000 m east and north: both are centred on the
            // grid, so their reaches get the same hexagons.
            string dir = TestUtil.NewDir("netws");
            File.WriteAllLines(Path.Combine(dir, "near.snx"), new[] { "1,100,200,600,800,0,1,2,0", "2,600,800,1600,1300,1,1,0,0" });
            // far.snx is near.snx with 5000 added to the second to fifth fields of each line.
            File.WriteAllLines(Path.Combine(dir, "far.snx"), new[] { "1,5100,5200,5600,5800,0,1,2,0", "2,5600,5800,6600,6300,1,1,0,0" });
            using (BaseForm form = OpenMainWindow(NewWorkspaceWithHexmaps()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                foreach (string name in new[] { "near", "far" })
                {
                    answerer.Next.Enqueue(form2 =>
                    {
                        Field<TextBox>(form2, "_txbDirectory").Text = dir;
                        Call(form2, "_txbDirectory_Validated", form2, EventArgs.Empty);
                        Field<TextBox>(form2, "_txbName").Text = name;
                        Call(form2, "_txbName_Validated", form2, EventArgs.Empty);
                        Field<TextBox>(form2, "_txbNetwork").Text = Path.Combine(dir, name + ".snx");
                        Call(form2, "_txbNetwork_Validated", form2, EventArgs.Empty);
                        Field<Button>(form2, "_btnOK").PerformClick();
                    });
                    Call(form, "NewNetworkWorkspaceHandler", form, EventArgs.Empty);
                }

                Assert.Empty(answerer.Captions);
                // The network files of the two workspaces are read as text for comparison.
                Func<string, string> read = name => File.ReadAllText(Path.Combine(dir, name, "Spatial Data", "Stream Networks", name, name + ".1.snw"));
                // Equal text shows that the reaches of both networks land on the same hexagons.
                Assert.Equal(read("near"), read("far"));
            }
        }
    }

    // The scenario tab's Tally Data, Reports and Generate Combined LogFile commands on a results
    // log written by the test: each handler opens its selector dialog, which the test accepts as
    // it comes up, and OutputTransformer.exe (beside the program) writes the CSV beside the log.
    [Collection("GUI")]
    public class ScenarioReportsTests
    {
        // A 3 by 4 workspace with the scenario "deer" and its results log (the log of the 014
        // tests) where the scenario tab looks for it: Results/deer/deer.log.
        private static string NewWorkspaceWithResults(out string results)
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(3, 4, false, 1.0));
            Scenario scenario = new Scenario(wsm);
            scenario.Name = "deer";
            // A scenario with no populations or events is saved under the name deer.
            MethodResult r = scenario.Save(Scenario.GetXmlFullName(wsm, "deer"));
            Assert.True(r, r.Text);
            results = Path.Combine(wsm.CurrentWorkspace.ResultsDir.FullName, "deer");
            Directory.CreateDirectory(results);
            // The log is written to Results/deer, named deer plus LogFileSuffix.
            File.WriteAllText(Path.Combine(results, "deer" + LogFile.LogFileSuffix), DeerLog);
            return wsm.CurrentWorkspace.FullName;
        }

        // The main window with the workspace open and the scenario's tab entered, as the user
        // reaches the Scenario menu.
        private static ScenarioCtrl OpenScenarioTab(BaseForm form, string workspace, string name)
        {
            form.Show();
            // The form is shown before OpenWorkspace; the private method returns bool through
            // Call.
            Assert.True((bool)Call(form, "OpenWorkspace", workspace));
            ScenarioCtrl ctrl = GuiTestUtil.OpenScenarioTab(form, name);
            // OnEnter makes deer the current scenario for the menu handlers.
            Call(ctrl, "OnEnter", EventArgs.Empty);
            return ctrl;
        }

        // OutputTransformer runs on its own; the window's events are handled while it works.
        private static string[] WaitForLines(string file)
        {
            // Waits up to 60000 ms for the file to appear; the path is passed as the third
            // argument.
            WaitFor(() => File.Exists(file), 60000, file);
            // The file is complete once the process has ended and closed its progress window.
            System.Threading.Thread.Sleep(1000);
            // DoEvents lets the window handle the messages queued while the process ran.
            Application.DoEvents();
            return File.ReadAllLines(file);
        }

        [Fact]
        public void TallyDataGenerateWritesTheBirthsTally()
        {
            string workspace = NewWorkspaceWithResults(out string results);
            using (BaseForm form = new BaseForm(new WorkspaceManager()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, workspace, "deer");
                // The tally selector is accepted as it opens, by pressing _btnOk.
                answerer.Answers[typeof(TallySelectorDialog)] = Press("_btnOk");

                // The selector opens on births for groups as a CSV over every step of the log.
                Call(ctrl, "TallyGenerateDialogHandler", ctrl, EventArgs.Empty);

                // Answered lists the dialog types the answerer handled; here that is only the
                // tally selector.
                Assert.Equal(new[] { "TallySelectorDialog" }, answerer.Answered);
                string[] lines = WaitForLines(Path.Combine(results, "deer_Births_TALLY_deer_0_2_groups.csv"));
                Assert.Equal(13, lines.Length);
                Assert.Equal(new[] { "5", "2.000000" }, Cells(lines[5]));
                Assert.Equal(new[] { "7", "1.000000" }, Cells(lines[7]));

                // The births tally as a hexmap: its progress window closes when the run ends.
                Call(ctrl, "GenerateTallyHexmapHandler", new ToolStripMenuItem("Births"), EventArgs.Empty);
                // The handler takes the tally from the Births menu item passed as the sender.
                WaitFor(() => File.Exists(Path.Combine(results, "deer_Births_TALLY_deer_0_4294967295_floatersgroups_.hxn")), 60000);
                // The test waits until the private _progressDialogs dictionary is empty, which is
                // when each progress window has been removed.
                WaitFor(() => Field<System.Collections.IDictionary>(ctrl, "_progressDialogs").Count == 0, 60000);
                Assert.Empty(answerer.Captions);
            }
        }

        [Fact]
        public void ReportsGenerateWritesTheBirthsReport()
        {
            string workspace = NewWorkspaceWithResults(out string results);
            using (BaseForm form = new BaseForm(new WorkspaceManager()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, workspace, "deer");
                // The report selector is accepted as it opens.
                answerer.Answers[typeof(ReportSelectorDialog)] = Press("_btnOk");

                // The selector opens on the births report.
                Call(ctrl, "ReportGenerateDialogHandler", ctrl, EventArgs.Empty);

                Assert.Equal(new[] { "ReportSelectorDialog" }, answerer.Answered);
                string[] lines = WaitForLines(Path.Combine(results, "deer_REPORT_births_deer.csv"));
                Assert.Equal(4, lines.Length);
                Assert.Equal(new[] { "1", "2", "Breed", "0", "0", "3", "0", "10", "0", "0" }, Cells(lines[3]));
                Assert.Empty(answerer.Captions);
            }
        }

        [Fact]
        public void ReportsGenerateProductivityOfAPopulationWithoutTraits()
        {
            string workspace = NewWorkspaceWithResults(out string results);
            using (BaseForm form = new BaseForm(new WorkspaceManager()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, workspace, "deer");
                // A population named deer with no traits is added to match the log.
                Assert.True(ctrl.PPMCtrl.AddPopulation("deer", PopParameters.PopulationType.terrestrial));
                answerer.Answers[typeof(ReportSelectorDialog)] = dlg =>
                {
                    // The report type is switched to productivity before OK.
                    Field<HexSimGUIUtils.DropDownEnumSelectorCtrl>(dlg, "_cbxReportType").SetSelection(HexSimGUIUtils.ReportMode.productivity);
                    Field<Button>(dlg, "_btnOk").PerformClick();
                };

                // The population chosen, deer, and no trait: births by child trait index
                Call(ctrl, "ReportGenerateDialogHandler", ctrl, EventArgs.Empty);

                // A header and one row: trait index 0, with 3 births and 0 deaths, so Births -
                // Deaths is 3 - 0 = 3.
                Assert.Equal(new[] { "Trait Index, Births, Deaths, Births - Deaths", "0, 3, 0, 3" },
                    WaitForLines(Path.Combine(results, "deer_REPORT_productivity_deer_0_2_.csv")));
            }
        }

        [Fact]
        public void GenerateCombinedLogFileJoinsTheRunsLogs()
        {
            string workspace = NewWorkspaceWithResults(out string results);
            // Each run of the scenario has its own folder under the results folder.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(results, "deer-1")).FullName, "deer.log"), DeerLog);
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(results, "deer-2")).FullName, "deer.log"), DeerLog);
            using (BaseForm form = new BaseForm(new WorkspaceManager()))
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, workspace, "deer");

                // The handler opens no dialog, and the combined file is read right after it with
                // no wait.
                Call(ctrl, "GenerateCombinedLogFileHandler", ctrl, EventArgs.Empty);

                // The combined log is written to the results folder as deer-[all].log.
                string[] lines = File.ReadAllLines(Path.Combine(results, "deer-[all].log"));
                Assert.Equal(28, lines.Length);
                Assert.Equal("# POP,2,2,12,3,4,0", lines[5]);
                Assert.Equal("BTH,2,2,0,3,0,0,7,10,0,0", lines[25]);
            }
        }

        [Fact]
        public void AquaticReportsBatchAddsTheReportToTheBatchFile()
        {
            string workspace = NewWorkspaceWithResults(out string results);
            using (BaseForm form = new BaseForm(new WorkspaceManager()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, workspace, "deer");
                // The selector opens on the full census report: Batch queues it, Done closes.
                answerer.Answers[typeof(StreamNetworkReportSelectorDialog)] = dlg =>
                {
                    // The answer replaces itself first, so when the selector appears again after
                    // Batch, Cancel closes it.
                    answerer.Answers[typeof(StreamNetworkReportSelectorDialog)] = Press("_btnCancel");
                    Field<Button>(dlg, "_btnOk").PerformClick();
                };

                Call(ctrl, "StreamNetworkOutputBatchDialogHandler", ctrl, EventArgs.Empty);

                string batch = File.ReadAllText(form.WSMgr.CurrentWorkspace.BatchReportsFileFullName);
                // The batch reports file holds the -fullcensus argument followed by the log's
                // path.
                Assert.Contains("<args><arg>-fullcensus</arg><arg>" + Path.Combine(results, "deer" + LogFile.LogFileSuffix) + "</arg></args>", batch);
            }
        }

        [Fact]
        public void ReportsWithoutAResultsLogOfferNoGenerate()
        {
            // No results yet: the selector opens with Generate off, and nothing runs.
            string workspace = NewWorkspaceWithResults(out string results);
            // The results log is deleted, leaving the results folder empty.
            File.Delete(Path.Combine(results, "deer" + LogFile.LogFileSuffix));
            using (BaseForm form = new BaseForm(new WorkspaceManager()))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioCtrl ctrl = OpenScenarioTab(form, workspace, "deer");
                // It starts as true, so only the dialog's read of the button can make the
                // assertion pass.
                bool generateEnabled = true;
                answerer.Answers[typeof(ReportSelectorDialog)] = dlg =>
                {
                    // The button state is read while the dialog is open, and then the dialog is
                    // cancelled.
                    generateEnabled = Field<Button>(dlg, "_btnOk").Enabled;
                    Field<Button>(dlg, "_btnCancel").PerformClick();
                };

                Call(ctrl, "ReportGenerateDialogHandler", ctrl, EventArgs.Empty);

                Assert.False(generateEnabled);
                // No file at all appears in the results folder.
                Assert.Empty(Directory.GetFiles(results));
            }
        }
    }

    // The Reproduction, Survival and Interaction event editors, opened from a scenario tab's
    // event list as the user does, with their dialogs (fill columns, trait order, outcome and
    // its likelihood) answered by a timer.
    [Collection("GUI")]
    public class ReproductionSurvivalAndInteractionEditorTests
    {
        // The shared scenario tab with Elk, which also has the trait Age, and a second
        // terrestrial population "Wolf".
        private static BaseForm OpenScenarioWithElk(out ScenarioCtrl ctrl)
        {
            BaseForm form = GuiTestUtil.OpenScenarioWithElk(out ctrl);
            // Wolf is the second population, used by the Interaction test as the other party.
            Assert.True(ctrl.PPMCtrl.AddPopulation("Wolf", PopParameters.PopulationType.terrestrial));
            // Age gets the values Young and Old.
            AddTrait(ctrl.TheScenario.PopParams["Elk"], "Age", "Young", "Old");
            return form;
        }

        private static void CheckTrait(HexSimEventCtrl editor, string traitName)
        {
            CheckedListBox traits = Field<CheckedListBox>(editor, "_ckbTraits");
            // The trait is found by its text in the editor's trait list and ticked.
            traits.SetItemChecked(traits.Items.IndexOf(traitName), true);
        }

        [Fact]
        public void ReproductionEditorWritesTraitsBirthsAndAFilledRowToTheEvent()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(Reproduction), "Elk", out hev);
                Reproduction ev = (Reproduction)hev;
                Assert.IsType<ReproductionCtrl>(editor);

                CheckTrait(editor, "Sex");
                Assert.Equal(new[] { "Sex" }, ev.Traits);
                // Ticking Sex gives two row combinations.
                Assert.Equal(2, ev.StratifiedData.RowCombinations.Count);

                HexSimGUIUtils.NumIntBox births = Field<HexSimGUIUtils.NumIntBox>(editor, "_nbxMaxBirths");
                births.Number = 3;
                // The Validated handler writes 3 to the event.
                Call(editor, "_nbxMaxBirths_Validated", births, EventArgs.Empty);
                Assert.Equal(3, ev.MaximumNumberOfBirths);
                // The column count is kept for the fill check at the end.
                uint columns = ev.StratifiedData.NumberOfColumns;
                // The Rates grid's Add button makes the first matrix.
                Call(Field<object>(editor, "_tsdCtrl"), "_btnAdd_Click", editor, EventArgs.Empty);
                // The Add button makes the first matrix.
                Assert.Equal(1u, ev.StratifiedData.NumberOfMatrices);

                // Fill Columns: the first row is ticked and filled uniformly.
                answerer.Answers[typeof(FillColumnsDialog)] = f =>
                {
                    FillColumnsDialog fill = (FillColumnsDialog)f;
                    // Row 0's Set cell is ticked; every other setting stays as the dialog opens.
                    fill.GetParametersTable().Rows[0]["Set"] = true;
                    Field<Button>(fill, "_btnOK").PerformClick();
                };
                Call(editor, "ctxFill_Click", editor, EventArgs.Empty);
                // A uniform fill gives each column 1 / columns; for example, with 4 columns each
                // is 0.25, compared to 5 decimal places.
                TraitCombination first = ev.StratifiedData.RowCombinations[0];
                for (uint j = 0; j < columns; j++)
                    Assert.Equal(1f / columns, ev.StratifiedData.GetValue(0, first, j), 5);
            }
        }

        [Fact]
        public void ReproductionEditorRefusesZeroBirthsAndANormalFillWithoutSpread()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(Reproduction), "Elk", out hev);
                Reproduction ev = (Reproduction)hev;
                CheckTrait(editor, "Sex");
                Call(Field<object>(editor, "_tsdCtrl"), "_btnAdd_Click", editor, EventArgs.Empty);
                // The current maximum is kept, so the refusal can be checked against it.
                int before = ev.MaximumNumberOfBirths;

                HexSimGUIUtils.NumIntBox births = Field<HexSimGUIUtils.NumIntBox>(editor, "_nbxMaxBirths");
                // Zero is refused, so the event and the box both keep the earlier number.
                births.Number = 0;
                Call(editor, "_nbxMaxBirths_Validated", births, EventArgs.Empty);
                Assert.Equal(before, ev.MaximumNumberOfBirths);
                Assert.Equal(before, births.Number);

                // A normal fill with a standard deviation of 0 is refused; the dialog stays open
                // until it is cancelled, and the row keeps its values.
                TraitCombination first = ev.StratifiedData.RowCombinations[0];
                // The first row's values are kept before the fill is tried.
                float[] old = Enumerable.Range(0, (int)ev.StratifiedData.NumberOfColumns)
                    .Select(j => ev.StratifiedData.GetValue(0, first, (uint)j)).ToArray();
                bool stayedOpen = false;
                answerer.Answers[typeof(FillColumnsDialog)] = f =>
                {
                    FillColumnsDialog fill = (FillColumnsDialog)f;
                    Field<RadioButton>(fill, "_rbnNormal").Checked = true;
                    fill.GetParametersTable().Rows[0]["Set"] = true;
                    fill.GetParametersTable().Rows[0]["Standard Deviation"] = 0f;
                    // The second answer is put in place before OK. If the dialog is still open
                    // after the refused OK, the answerer meets it again, and this answer records
                    // that and cancels.
                    answerer.Answers[typeof(FillColumnsDialog)] = g =>
                    {
                        stayedOpen = true;
                        Field<Button>(g, "_btnCancel").PerformClick();
                    };
                    Field<Button>(fill, "_btnOK").PerformClick();
                };
                Call(editor, "ctxFill_Click", editor, EventArgs.Empty);
                Assert.True(stayedOpen);
                // The refusal is reported in a box titled Fill Columns.
                Assert.Contains("Fill Columns", answerer.Captions);
                // The row keeps every value it had before.
                for (int j = 0; j < old.Length; j++)
                    Assert.Equal(old[j], ev.StratifiedData.GetValue(0, first, (uint)j));
            }
        }

        [Fact]
        public void SurvivalEditorOrdersTheRowTraits()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(Survival), "Elk", out hev);
                Survival ev = (Survival)hev;
                Assert.IsType<SurvivalCtrl>(editor);

                CheckTrait(editor, "Sex");
                CheckTrait(editor, "Age");
                // The traits are stored in the order they were ticked.
                Assert.Equal(new[] { "Sex", "Age" }, ev.Traits);
                // The matrix's row trait order is kept before the reorder.
                List<string> order = ev.StratifiedData.RowTraits.ToList();

                // Order Rows: the first trait is moved down.
                answerer.Answers[typeof(TraitOrderDialog)] = f =>
                {
                    Field<ListBox>(f, "_lbxTraits").SelectedIndex = 0;
                    Field<Button>(f, "_btnDown").PerformClick();
                    Field<Button>(f, "_btnOK").PerformClick();
                };
                Call(editor, "ctxOrder_Click", editor, EventArgs.Empty);
                // With two traits, moving the first one down reverses the order.
                order.Reverse();
                Assert.Equal(order, ev.StratifiedData.RowTraits);
            }
        }

        [Fact]
        public void InteractionEditorAddsAnInstanceAndAnOutcome()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(Interaction), "Elk", out hev);
                Interaction ev = (Interaction)hev;
                Assert.IsType<InteractionCtrl>(editor);

                // The "[ New Tab ]" menu offers the populations; choosing Wolf adds its instance.
                Call(editor, "_ctxInstDefaultMenu_Opening", editor, new System.ComponentModel.CancelEventArgs());
                ToolStripMenuItem add = Field<ToolStripMenuItem>(editor, "_ctxAdd");
                Assert.True(add.Enabled);
                // Wolf is chosen in the Add submenu, which adds one interaction instance for it.
                add.DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Text == "Wolf").PerformClick();
                InteractionInstance inst = Assert.Single(ev.Interactions);
                Assert.Equal("Wolf", inst.PopulationName);
                TabControl tabs = Field<TabControl>(editor, "_tabCtrlInstances");
                // There are two tabs: the new instance's tab at index 1, after the existing tab.
                Assert.Equal(2, tabs.TabCount);

                // The instance's matrix adds an outcome through the outcome dialog: a death for
                // the secondary interactor, at 40 %.
                InteractionInstanceCtrl instCtrl = (InteractionInstanceCtrl)tabs.TabPages[1].Controls[0];
                object matrix = Field<object>(instCtrl, "_mtxTraits");
                DataGridView dgv = Field<DataGridView>(matrix, "_dgv");
                answerer.Answers[typeof(InteractionOutcomeDialog2)] = f =>
                {
                    // 40 is typed as text, and index 1 of the _btnAddDeath array adds a death for
                    // the secondary interactor.
                    Field<HexSimGUIUtils.NumDoubleBox>(f, "_nbxLikelihood").Text = "40";
                    Field<Button[]>(f, "_btnAddDeath")[1].PerformClick();
                    Field<Button>(f, "_btnOK").PerformClick();
                };
                // EditInteractionOutcome is called on cell (0, 0) of the trait matrix's grid, and
                // it opens the outcome dialog.
                Call(matrix, "EditInteractionOutcome", dgv[0, 0]);
                InteractionOutcome outcome = Assert.Single(inst.Outcomes);
                // One outcome at 40, with one death on the secondary side and no changes on the
                // primary side.
                Assert.Equal(40d, outcome.OutcomeLikelihood);
                Assert.IsType<InteractionDeath>(Assert.Single(outcome.P2ChangesList));
                Assert.Empty(outcome.P1ChangesList);
            }
        }

        [Fact]
        public void OutcomeLikelihoodAbove100IsRefused()
        {
            using (ModalAnswerer answerer = new ModalAnswerer())
            using (InteractionOutcomeLikelihoodDialog dlg = new InteractionOutcomeLikelihoodDialog())
            {
                // The dialog starts with the likelihood 25.
                dlg.OutcomeLikelihood = 25;
                answerer.Answers[typeof(InteractionOutcomeLikelihoodDialog)] = f =>
                {
                    Field<HexSimGUIUtils.NumDoubleBox>(f, "_nbxLikelihood").Text = "150";
                    // The answer is switched to Cancel before OK, so the dialog left open after
                    // the refusal is cancelled.
                    answerer.Answers[typeof(InteractionOutcomeLikelihoodDialog)] = g => Field<Button>(g, "_btnCancel").PerformClick();
                    Field<Button>(f, "_btnOK").PerformClick();
                };
                // ShowDialog ends with Cancel, and an Outcome Likelihood box has appeared.
                Assert.Equal(DialogResult.Cancel, dlg.ShowDialog());
                Assert.Contains("Outcome Likelihood", answerer.Captions);
            }
        }

        [Fact]
        public void SetSpatialAffinityEditorListsTheCombinationsOfASavedEvent()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                HexSimEvent ev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(SetSpatialAffinity), "Elk", out ev);
                object tac = Field<object>(editor, "_tacCtrl");
                // Row 1 of the trait grid is clicked, and that row is Sex here, as the RowTraits
                // check shows.
                Call(tac, "_dgvTraits_CellContentClick", Field<DataGridView>(tac, "_dgvTraits"), new DataGridViewCellEventArgs(0, 1));
                Assert.Equal(new[] { "Sex" }, ((SetSpatialAffinity)ev).StratifiedData.RowTraits);
                string workspace = form.WSMgr.CurrentWorkspace.FullName;
                // The scenario is saved to Alpha's own file, which the second window reads.
                Assert.True(ctrl.TheScenario.Save(Scenario.GetXmlFullName(form.WSMgr, "Alpha")));

                // The saved event opened in the editor after the program starts again.
                using (BaseForm again = OpenMainWindow(workspace))
                {
                    ScenarioCtrl loaded = OpenScenarioTab(again, "Alpha");
                    HexSimEvent saved = loaded.TheScenario.Events.Sequence.OfType<SetSpatialAffinity>().Single();
                    Assert.True(loaded.EventDialogMgr.OpenEditorDialog(saved, again));
                    // The dialog for the saved event is picked out by its CurEv.
                    HexSimEventDialog dlg = Application.OpenForms.OfType<HexSimEventDialog>().Single(d => d.CurEv == saved);
                    DataGridView combos = Field<DataGridView>(Field<object>(Field<HexSimEventCtrl>(dlg, "_curEvCtrl"), "_tacCtrl"), "_dgvCombos");
                    // The editor lists the two combinations by their row headers, Male and Female.
                    Assert.Equal(new[] { "Male", "Female" }, combos.Rows.Cast<DataGridViewRow>().Select(r => r.HeaderCell.Value));
                }
            }
        }

        [Fact]
        public void NetworkMoveEditorAddsAStoppingConditionSet()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                Assert.True(ctrl.PPMCtrl.AddPopulation("Fish", PopParameters.PopulationType.aquatic));
                HexSimEvent hev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(NetworkMove), "Fish", out hev);
                NetworkMove ev = (NetworkMove)hev;
                Assert.IsType<NetworkMoveCtrl>(editor);

                // "Add a New Set of Conditions" on the Stopping tab, then a condition typed in.
                NetworkMoveConditionSetCtrl stopping = Field<NetworkMoveConditionSetCtrl>(editor, "_stoppingCtrl");
                Call(stopping, "ctxDefaultAdd_Click", stopping, EventArgs.Empty);
                // An add on the Stopping tab counts only toward the EndCondition sets; the
                // Condition sets stay at 0.
                Assert.Equal(1, ev.GetConditionSetsCount(NetworkMove.ConditionDataSelection.EndCondition));
                Assert.Equal(0, ev.GetConditionSetsCount(NetworkMove.ConditionDataSelection.Condition));
                TabControl sets = Field<TabControl>(stopping, "_tabCtrl");
                // Tab 1 of the sets control holds the new set's list.
                NetworkMoveConditionDataListCtrl list = (NetworkMoveConditionDataListCtrl)sets.TabPages[1].Controls[0];
                DataGridView dgv = Field<DataGridView>(list, "_dgv");
                dgv.Rows.Add();
                // A typed row reaches the event's first EndCondition set.
                dgv.Rows[0].Cells[0].Value = "reach > 3";
                Assert.Equal(new[] { "reach > 3" }, ev.GetConditionSet(0, NetworkMove.ConditionDataSelection.EndCondition));

                // A second set added, then the first removed: the tab left edits the set left.
                Call(stopping, "ctxDefaultAdd_Click", stopping, EventArgs.Empty);
                // Tab 1, the first set, is selected and deleted.
                sets.SelectedIndex = 1;
                Call(stopping, "ctxConditionsDelete_Click", stopping, EventArgs.Empty);
                Assert.Equal(1, ev.GetConditionSetsCount(NetworkMove.ConditionDataSelection.EndCondition));
                // The grid is fetched again from tab 1, which now shows the remaining set, and
                // that set has index 0.
                dgv = Field<DataGridView>((NetworkMoveConditionDataListCtrl)sets.TabPages[1].Controls[0], "_dgv");
                dgv.Rows.Add();
                dgv.Rows[0].Cells[0].Value = "age > 2";
                Assert.Equal(new[] { "age > 2" }, ev.GetConditionSet(0, NetworkMove.ConditionDataSelection.EndCondition));
            }
        }

        [Fact]
        public void NetworkReproductionEditorWritesTheTypedDescription()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                Assert.True(ctrl.PPMCtrl.AddPopulation("Fish", PopParameters.PopulationType.aquatic));
                HexSimEvent ev;
                HexSimEventCtrl editor = OpenNewEvent(ctrl, typeof(NetworkReproduction), "Fish", out ev);
                Field<TextBox>(editor, "_tbxDescribe").Text = "Spring spawning";
                // Setting the text alone writes the event's Description.
                Assert.Equal("Spring spawning", ev.Description);
            }
        }
    }

    // Values typed into the editors' grids, through the grid's own edit path, reach the data.
    [Collection("GUI")]
    public class GridTypedValuesTests
    {
        // A Transition event of Elk (traits Sex and Stage) open in its editor, with Stage as the
        // transition trait, Sex as row trait, and the first matrix added with the Add button.
        private static DataGridView OpenTransitionMatrix(ScenarioCtrl ctrl, out Transition tr)
        {
            AddTrait(ctrl.TheScenario.PopParams["Elk"], "Stage", "Juvenile", "Adult");
            HexSimEvent ev;
            TransitionCtrl tc = (TransitionCtrl)OpenNewEvent(ctrl, typeof(Transition), "Elk", out ev);
            tr = (Transition)ev;
            // Stage becomes the transition trait, and Sex is ticked as the row trait.
            Field<HexSimGUIUtils.DropDownStringSelectorCtrl>(tc, "_cbxTransitionTrait").SetSelection("Stage", false);
            CheckedListBox rows = Field<CheckedListBox>(tc, "_ckbTraits");
            rows.SetItemChecked(rows.Items.IndexOf("Sex"), true);
            HexSimGUIUtils.TraitStratifiedMatrixEditCtrl tsm = Field<HexSimGUIUtils.TraitStratifiedMatrixEditCtrl>(tc, "_tsmCtrl");
            // The Matrices tab is selected before its Add button is pressed.
            Field<TabControl>(tc, "_tabCtrl").SelectedTab = Field<TabPage>(tc, "_tabMatrices");
            Field<Button>(tsm, "_btnAdd").PerformClick();
            return Field<DataGridView>(tsm, "_dgv");
        }

        [Fact]
        public void TransitionProbabilityTypedInTheMatrixReachesTheEvent()
        {
            ScenarioCtrl ctrl;
            using (OpenScenarioWithElk(out ctrl))
            {
                Transition tr;
                DataGridView dgv = OpenTransitionMatrix(ctrl, out tr);
                TraitCombination male = tr.StratifiedMatrix.RowCombinations[0];
                TraitCombination female = tr.StratifiedMatrix.RowCombinations[1];
                TraitCombination adult = tr.StratifiedMatrix.ColCombinations[1];
                // Row 0 is the hidden row of column combinations; the data rows follow it and are
                // headed by their combination's text.
                Assert.Equal(male.GetCombinationText(true, tr.StratifiedMatrix.PopTraits), dgv.Rows[1].HeaderCell.Value);
                Assert.Equal(female.GetCombinationText(true, tr.StratifiedMatrix.PopTraits), dgv.Rows[2].HeaderCell.Value);

                // 0.25 is typed into grid row 1 (Male), column 1 (Adult).
                TypeIntoCell(dgv, 1, 1, "0.25", 1, 2);
                // A non-number is typed into the same cell and refused, so Male keeps 0.25 and
                // Female keeps 0.
                TypeIntoCell(dgv, 1, 1, "lots", 0, 1);

                Assert.Equal(0.25f, tr.StratifiedMatrix.GetValue(0, male, adult));
                Assert.Equal(0f, tr.StratifiedMatrix.GetValue(0, female, adult));
            }
        }

        [Fact]
        public void SurvivalRateTypedInTheStratifiedDataEditorReachesTheEvent()
        {
            ScenarioCtrl ctrl;
            using (OpenScenarioWithElk(out ctrl))
            using (Form host = new Form())
            {
                Survival survival = (Survival)ctrl.TheScenario.Events.ConstructNewHexSimEvent(typeof(Survival), "Elk");
                // The trait list is set directly on the event rather than through an editor.
                survival.Traits = new List<string> { "Sex" };
                // 006's editor as the survival editor hosts it, on the event's stratified data.
                HexSimGUIUtils.TraitStratifiedDataEditCtrl tsd = new HexSimGUIUtils.TraitStratifiedDataEditCtrl();
                tsd.Dock = DockStyle.Fill;
                host.Controls.Add(tsd);
                tsd.SetDataSource(survival.StratifiedData);
                host.Show();
                // The Add button makes the first matrix.
                Field<Button>(tsd, "_btnAdd").PerformClick();
                DataGridView dgv = Field<DataGridView>(tsd, "_dgv");
                TraitCombination male = survival.StratifiedData.RowCombinations[0];
                TraitCombination female = survival.StratifiedData.RowCombinations[1];
                // Here grid row 0 is a data row, Male, unlike the transition matrix.
                Assert.Equal(male.GetCombinationText(true, survival.StratifiedData.PopTraits), dgv.Rows[0].HeaderCell.Value);

                // 0.75 goes into row 1 (Female), and the non-number typed into row 0 (Male) leaves
                // 0.
                TypeIntoCell(dgv, 0, 1, "0.75", 0, 0);
                TypeIntoCell(dgv, 0, 0, "lots", 0, 1);

                Assert.Equal(0.75f, survival.StratifiedData.GetValue(0, female, 0));
                Assert.Equal(0f, survival.StratifiedData.GetValue(0, male, 0));
            }
        }

        [Fact]
        public void BoundTypedInTheAccumulatorDialogReachesTheAccumulator()
        {
            ScenarioCtrl ctrl;
            using (OpenScenarioWithElk(out ctrl))
            {
                PopParameters elk = ctrl.TheScenario.PopParams["Elk"];
                AccumulatorInfo age = new AccumulatorInfo(elk.AccumulatorData, "Age");
                using (AccumulatorDialog dlg = new AccumulatorDialog())
                {
                    dlg.SetDataSource(age, elk);
                    dlg.Show();
                    DataGridView dgv = Field<DataGridView>(Field<AccumulatorInfoCtrl>(dlg, "_accumCtrl"), "_dgv");
                    // The columns are found by name.
                    int lower = dgv.Columns["Lower"].Index, upper = dgv.Columns["Upper"].Index;

                    // The upper bound 12.5 is typed before the lower bound 2.
                    TypeIntoCell(dgv, upper, 0, "12.5", lower, 0);
                    TypeIntoCell(dgv, lower, 0, "2", upper, 0);

                    Assert.Equal(2f, age.Bounds[0].Lower);
                    Assert.Equal(12.5f, age.Bounds[0].Upper);
                    // The row is left with no error text.
                    Assert.Equal("", dgv.Rows[0].ErrorText);
                }
            }
        }

        [Fact]
        public void AccumulatorNameOfOnlySpacesIsRefused()
        {
            ScenarioCtrl ctrl;
            using (OpenScenarioWithElk(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                PopParameters elk = ctrl.TheScenario.PopParams["Elk"];
                AccumulatorInfo age = new AccumulatorInfo(elk.AccumulatorData, "Age");
                using (AccumulatorDialog dlg = new AccumulatorDialog())
                {
                    dlg.SetDataSource(age, elk);
                    dlg.Show();
                    Field<TextBox>(Field<AccumulatorInfoCtrl>(dlg, "_accumCtrl"), "_tbxName").Text = "   ";
                    // ValidateChildren runs the name check on the text of spaces.
                    dlg.ValidateChildren();

                    // The accumulator keeps the name Age.
                    Assert.Equal("Age", age.Name);
                }
            }
        }
    }

    // The Scenario menu's Display Spatial Data, Show Usage and Import Event, the workspace
    // panel's Save As, and the event list's double-click, in the main window as the user opens it.
    [Collection("GUI")]
    public class ScenarioMenuAndEventListTests
    {
        private static ToolStripMenuItem Item(ToolStripMenuItem menu, string text)
        {
            // Finds a menu's item by its text; Single fails if the text appears twice or not at
            // all.
            return menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
        }

        [Fact]
        public void ScenarioMenuOffersItsItemsAndTheSpatialDataViewerExportsACsvLinePerHexagon()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenMainWindow(out ctrl))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ToolStripMenuItem menu = Field<ToolStripMenuItem>(ctrl, "_mnuScenario");
                // The menu has at least these three items; other items may be there too.
                Assert.Subset(new HashSet<string>(menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)),
                    new HashSet<string> { "Display Spatial Data", "Show Usage", "Import Event" });

                // A hexmap file of the workspace grid, scores 0 to 6, displayed and saved as CSV.
                GridGeometry grid = form.WSMgr.Grid;
                string dir = NewDir("display");
                HexMap map = new HexMap();
                map.TimeStepPath = Path.Combine(dir, "Habitat.1.hxn");
                float[] scores = HexMap.CreateScoresArray(grid.HexCount);
                for (int i = 1; i < scores.Length; i++)
                    scores[i] = i % 7;
                // Hexagon i holds i % 7, counted from 1; for example, hexagon 9 holds 2.
                Assert.True(new HexMapIO(grid).SaveHexMap(map, scores));

                Item(menu, "Display Spatial Data").PerformClick();
                SpatialDataViewer viewer = Application.OpenForms.OfType<SpatialDataViewer>().Single();
                try
                {
                    ToolStripMenuItem file = Field<ToolStripMenuItem>(viewer, "_mnuFile");
                    answerer.Next.Enqueue(FileName(map.TimeStepPath));
                    // The viewer's Display HexMap picks the queued file name.
                    Item(file, "Display HexMap").PerformClick();
                    string csv = Path.Combine(dir, "habitat.csv");
                    answerer.Next.Enqueue(FileName(csv));
                    Item(Item(file, "Save As"), "CSV File").PerformClick();

                    string[] lines = File.ReadAllLines(csv);
                    Assert.Equal((int)grid.HexCount + 1, lines.Length);
                    Assert.Equal(new[] { "9", "2.000000" }, Cells(lines[9]));
                    Assert.Empty(answerer.Captions);
                }
                finally
                {
                    viewer.Close();
                }
            }
        }

        [Fact]
        public void SaveAsOfAListedScenarioListsTheCopyAtOnce()
        {
            string workspace = NewWorkspaceWithScenarios("Alpha");
            using (BaseForm form = OpenMainWindow(workspace))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                ScenarioListCtrl list = Field<ScenarioListCtrl>(form.WSCtrls, "_scenarioListCtrl");
                ListBox box = Field<ListBox>(list, "_lbxScenarios");
                box.SelectedItem = "Alpha";
                // Save As is answered with Beta.xml in the workspace's Scenarios folder.
                answerer.Next.Enqueue(FileName(Path.Combine(workspace, "Scenarios", "Beta.xml")));

                Call(list, "SaveScenarioAsHandler", list, EventArgs.Empty);

                // Beta is listed after Alpha without the panel being refreshed.
                Assert.Equal(new[] { "Alpha", "Beta" }, box.Items.Cast<string>());
                Assert.Equal("Beta", form.WSMgr.Scenarios["Beta"].Name);
                Assert.Empty(answerer.Captions);
            }
        }

        [Fact]
        public void EventOpenedByADoubleClickKeepsItsTick()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                EventSequenceCtrl events = Field<EventSequenceCtrl>(ctrl, "_esCtrl");
                // AddEvent on the event list adds a Census for Elk and returns it.
                HexSimEvent ev = events.AddEvent(typeof(Census), "Elk");
                ListView list = Field<ListView>(events, "_lvwEvents");
                ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.Tag == ev);

                // Two presses on the event's name as the window system delivers them to the
                // control that Mono's list view draws its items in.
                Control items = Field<Control>(list, "item_control");
                System.Drawing.Rectangle r = item.Bounds;
                // lParam packs the y value in the high 16 bits and the x value in the low ones;
                // for example, Top 20, Height 16 and Left 0 give y 28 and x 60, so 28 * 65536 + 60
                // = 1835068. The loop below passes wParam 0 with the 0x202 messages and 1 with the
                // others.
                IntPtr at = (IntPtr)(((r.Top + r.Height / 2) << 16) | (r.Left + 60));
                foreach (int msg in new[] { 0x201, 0x202, 0x203, 0x202 })
                    Call(items, "WndProc", Message.Create(items.Handle, msg, (IntPtr)(msg == 0x202 ? 0 : 1), at));

                // The event's dialog opens, and the event stays switched on and ticked.
                Assert.Contains(Application.OpenForms.OfType<HexSimEventDialog>(), d => d.CurEv == ev);
                Assert.False(ev.EventOff);
                Assert.True(item.Checked);
            }
        }

        [Fact]
        public void MutationEventWithAMutatorLocusOpens()
        {
            ScenarioCtrl ctrl;
            using (BaseForm form = OpenScenarioWithElk(out ctrl))
            {
                PopParameters elk = ctrl.TheScenario.PopParams["Elk"];
                elk.UseGeneticsData = true;
                // Genetics is switched on, and a locus L1 with three alleles is added.
                elk.GeneticsData.SetValue(new LocusInfo("L1", 3, LocusInfo.DistributionType.random));
                HexSimEvent ev;
                MutateCtrl editor = Assert.IsType<MutateCtrl>(OpenNewEvent(ctrl, typeof(Mutate), "Elk", out ev));

                // Add Locus > L1 in the mutators' context menu.
                Call(editor, "ctxDgv_Opening", editor, new System.ComponentModel.CancelEventArgs());
                // Add Locus offers L1, and clicking it adds L1 to the event's list of locus names.
                Item(Field<ToolStripMenuItem>(editor, "_mnuAddMutator"), "L1").PerformClick();
                Assert.Equal(new[] { "L1" }, ((Mutate)ev).LocusNames);

                // Closed and opened again, the editor lists the locus with its error text.
                Application.OpenForms.OfType<HexSimEventDialog>().Single(d => d.CurEv == ev).Close();
                // Opened again, the event gets a new dialog.
                Assert.True(ctrl.EventDialogMgr.OpenEditorDialog(ev, form));
                HexSimEventDialog dlg = Application.OpenForms.OfType<HexSimEventDialog>().Single(d => d.CurEv == ev);
                DataGridView dgv = Field<DataGridView>(Field<MutateCtrl>(dlg, "_curEvCtrl"), "_dgvMutators");
                // The grid has one row, L1, and its error text matches the event's own check for
                // that locus.
                DataGridViewCell cell = Assert.Single(dgv.Rows.Cast<DataGridViewRow>()).Cells[0];
                Assert.Equal("L1", cell.Value);
                Assert.Equal(((Mutate)ev).ValidMutatorData("L1").Text, cell.ErrorText);
            }
        }
    }
}
