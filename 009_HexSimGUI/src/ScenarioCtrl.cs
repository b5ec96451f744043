/*
 * Hosts one scenario in a tab. The constructor wires the scenario's simulation parameters,
 * populations, spatial data and event sequence into child editors and builds a Scenario menu,
 * which is inserted into the main menu while the control has focus and whose commands are carried
 * out here. Save, Save As, Rename, Snapshot and Recover move the scenario between memory, its .xml
 * file and a .xml~ temporary copy, keeping the workspace's scenario map, open-scenario list and
 * tab name in step. Run Simulation and the report and tally commands launch HexSimMonitor.exe or
 * OutputTransformer.exe as child processes; those with a progress dialog are tracked in
 * _progressDialogs until proc_Exited closes the dialog. Event subscriptions made in the
 * constructor are undone in ScenarioCtrl_Disposed, so the two lists must change together.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using HexSimDomain;
using SpatialGraphics;
using HexSimGUIUtils;

namespace HexSimGUI
{
	/// <summary>
	/// User Control for creation, editing, display of simulation scenarios.
	/// </summary>
	public partial class ScenarioCtrl : UserControl, IHaveBaseForm
	{
        /// <summary>
        /// Text and Name of the recover entry that reloads the simulation parameters;
        /// RecoverHandler recognises that entry by this prefix on the item's Name.
        /// </summary>
        private static string SIMPAR_PREFIX = "Simulation Parameters";
        /// <summary>
        /// Prefix for recover entries that reload a population, with the population name after it;
        /// RecoverHandler strips it with Remove to get the name back, so "Population: Deer" gives
        /// "Deer".
        /// </summary>
        private static string POP_PREFIX = "Population: ";
        /// <summary>
        /// Prefix for recover entries that reload one event; the suffix is the event's position in
        /// the full Events.Sequence and is parsed back with int.Parse, so "Event: 3" reloads
        /// Events[3].
        /// </summary>
        private static string EV_PREFIX = "Event: ";

        // Menu items:
        private ToolStripMenuItem _mnuScenario;
        /// <summary>
        /// Run Simulation, Save, Save As and Close Tab are the four items whose Enabled state
        /// ToggleSimulationLock and OnEnter switch together.
        /// </summary>
        private ToolStripMenuItem _runSimulationMenuItem;
        private ToolStripMenuItem _saveMenuItem;
        private ToolStripMenuItem _saveAsMenuItem;
        private ToolStripMenuItem _saveToBatchItem;
        private ToolStripMenuItem _renameMenuItem;
        private ToolStripMenuItem _closeTabMenuItem;
        private ToolStripMenuItem _snapshotMenuItem;
        private ToolStripMenuItem _recoverMenuItem;
        private ToolStripMenuItem _recoverAllMenuItem;
        private ToolStripMenuItem _assignGloballyMenuItem;
        private ToolStripMenuItem _showUsageItem;
        private ToolStripMenuItem _importEventMenuItem;
        /// <summary>
        /// Parent item for tally output; its Batch and Generate entries open TallySelectorDialog
        /// with the matching action.
        /// </summary>
        private ToolStripMenuItem _generateTallyHexmap;
        private ToolStripMenuItem _generateReport;
        /// <summary>
        /// Created on every construction but added to the Scenario menu only when the aquatic
        /// preference is "true".
        /// </summary>
        private ToolStripMenuItem _generateStreamNetworkOutput;
        private ToolStripMenuItem _generateCombinedLogFile;
        private ToolStripMenuItem _displayHexmapMenuItem;

        // Data fields:
        private BaseForm _baseForm;
        /// <summary>
        /// The scenario edited here, set once in the constructor; its events are subscribed there
        /// and unsubscribed in ScenarioCtrl_Disposed.
        /// </summary>
        private Scenario _scenario;
        /// <summary>
        /// Holds the SimParams object the scenario had when this control was built.
        /// </summary>
        private SimParameters _simPar;

        // Dialogs associated with permanent events:
        private HexSimEventDialogMgr _eventDialogMgr;

        // Maps 'tally' sub-processes to their progress dialogs
        private Dictionary<System.Diagnostics.Process, ProgressDialog> _progressDialogs;

        // True while the scenario commands are locked
        private bool _lockScenario;

        // PUBLIC ACCESSOR
        public HexSimEventDialogMgr EventDialogMgr
        {
            // The constructor hands this same manager to the event sequence control, and
            // ScenarioCtrl_Disposed closes all of its dialogs.
            get { return _eventDialogMgr; }
        }

        // PUBLIC ACCESSOR
        public PopParametersMgrCtrl PPMCtrl
        {
            get { return this._ppmCtrl; }
        }

        // PUBLIC ACCESSOR
        public Scenario TheScenario
        {
            get { return this._scenario; }
        }

        // PUBLIC ACCESSOR
        public BaseForm TheBaseForm
        {
            get { return _baseForm; }
        }

        // CONSTRUCTOR
		public ScenarioCtrl(Scenario theScenario, BaseForm theBaseForm)
		{
            // _baseForm is set first; TheBaseForm, used by the save, rename, snapshot and menu
            // code, returns it.
            _baseForm = theBaseForm;
            // The Disposed handler removes each subscription made below, so a closed tab stops
            // reacting to changes in the scenario and in its workspace managers.
            this.Disposed += new System.EventHandler(ScenarioCtrl_Disposed);
            _scenario = theScenario;
            // Scenario.Changed goes to SdmChanged, the same handler used for hexmap and barrier
            // series changes, so any of them refreshes the spatial data tree.
            _scenario.Changed += new Scenario.ChangedEventHandler(SdmChanged);

            //
            // Required for Windows Form Designer support
            //
            _eventDialogMgr = new HexSimEventDialogMgr(theScenario, theBaseForm);
            // Child controls exist only after InitializeComponent, so every assignment to _esCtrl,
            // _sdCtrl, _simParCtrl and _ppmCtrl must follow this call; the dialog manager is
            // created before it.
            InitializeComponent();
            _simPar = _scenario.SimParams;

            // The event sequence control gets the scenario's event manager and the shared dialog
            // manager, so the dialogs it opens are the ones closed on dispose.
            this._esCtrl.EvMgr = theScenario.Events;
            this._esCtrl.EventsDialogMgr = this.EventDialogMgr;
            this._sdCtrl.WSMgr = _scenario.WSMgr;
            this._sdCtrl.TheScenario = this._scenario;
            // The tree view is given this control as its base-form source; this class implements
            // IHaveBaseForm for that purpose.
            this._sdCtrl.BaseFormSource = this;
            this._simParCtrl.SetDataSource(_scenario);
            // Changes to the event list reach both the simulation parameters control and the event
            // sequence control; population changes and renames reach the event sequence control as
            // well.
            _scenario.Events.Changed += new EventsMgr.ChangedEventHandler(this._simParCtrl.ChangeHandler);
            this._ppmCtrl.SetDataSource(_scenario.PopParams, this);
            _scenario.Events.Changed += new EventsMgr.ChangedEventHandler(this._esCtrl.ChangedHandler);
            _scenario.PopParams.Changed += new PopParametersMgr.ChangedEventHandler(this._esCtrl.ChangedHandler);
            _scenario.PopParams.Renamed += new PopParametersMgr.RenamedEventHandler(this._esCtrl.ChangedHandler);

            // The hexmap and barrier series managers belong to the workspace manager rather than
            // the scenario, and both subscriptions are removed again in ScenarioCtrl_Disposed.
            theScenario.WSMgr.HMMgr.Changed += new SpatialSeriesManager<HexMapSeries, HexMap>.ChangedEventHandler(SdmChanged);
            theScenario.WSMgr.BMgr.Changed += new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.ChangedEventHandler(SdmChanged);

            // The Scenario menu is built once here but shown only while the control has focus:
            // OnEnter inserts it into the main menu and OnLeave removes it.
            _mnuScenario = new ToolStripMenuItem("Scenario");

            _runSimulationMenuItem = new ToolStripMenuItem("Run Simulation", null, new System.EventHandler(this.RunSim_Click));
            _saveMenuItem = new ToolStripMenuItem("Save", null, SaveHandler);
            // Ctrl+S and Ctrl+T belong to menu items that sit in the main menu only between
            // OnEnter and OnLeave.
            _saveMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            _saveAsMenuItem = new ToolStripMenuItem("Save As", null, SaveAsHandler);
            _saveToBatchItem = new ToolStripMenuItem("Save to Batch File", null, SaveToBatchHandler);
            _renameMenuItem = new ToolStripMenuItem("Rename", null, RenameHandler);
            _closeTabMenuItem = new ToolStripMenuItem("Close Tab", null, CloseTabHandler);
            _snapshotMenuItem = new ToolStripMenuItem("Take Snapshot", null, SnapshotHandler);
            _snapshotMenuItem.ShortcutKeys = Keys.Control | Keys.T;

            // Recover has no click handler of its own; its drop-down is rebuilt from the current
            // scenario each time the Scenario menu opens.
            _recoverMenuItem = new ToolStripMenuItem("Recover");
            _recoverAllMenuItem = new ToolStripMenuItem("Recover All", null, RecoverAllHandler);

            // Spatial Data, Barriers, Stream Networks and Affinities share
            // GlobalAssignSpatialData, which tells them apart by their Text, so these labels must
            // match the strings compared there.
            _assignGloballyMenuItem = new ToolStripMenuItem("Global Assignments");
            _assignGloballyMenuItem.DropDownItems.Add(new ToolStripMenuItem("Spatial Data", null, GlobalAssignSpatialData));
            _assignGloballyMenuItem.DropDownItems.Add(new ToolStripMenuItem("Barriers", null, GlobalAssignSpatialData));
            // The aquatic preference is read three times in the constructor: it adds Stream
            // Networks here, changes the Reports label and adds the Reports (Aquatic) menu. Any
            // value other than exactly "true" counts as off.
            if (BaseForm.GetPreference("//aquatic/use") == "true")
            {
                _assignGloballyMenuItem.DropDownItems.Add(new ToolStripMenuItem("Stream Networks", null, GlobalAssignSpatialData));
            }
            _assignGloballyMenuItem.DropDownItems.Add(new ToolStripMenuItem("Affinities", null, GlobalAssignSpatialData));
            _assignGloballyMenuItem.DropDownItems.Add(new ToolStripMenuItem("Log Parameters", null, GlobalAssignLogParameters));
            _assignGloballyMenuItem.DropDownItems.Add(new ToolStripMenuItem("Descriptions", null, GlobalAssignDescriptions));

            _showUsageItem = new ToolStripMenuItem("Show Usage", null, ShowUsageHandler);

            // Import Event, like Recover, is filled by _mnuScenario_DropDownOpening each time the
            // menu opens.
            _importEventMenuItem = new ToolStripMenuItem("Import Event");

            _generateTallyHexmap = new ToolStripMenuItem("Tally Data");
            _generateTallyHexmap.DropDownItems.Add(new ToolStripMenuItem("Batch", null, TallyBatchDialogHandler));
            _generateTallyHexmap.DropDownItems.Add(new ToolStripMenuItem("Generate", null, TallyGenerateDialogHandler));

            _displayHexmapMenuItem = new ToolStripMenuItem("Display Spatial Data", null, DisplayHexmapHandler);

            if (BaseForm.GetPreference("//aquatic/use") == "true")
            {
                // With aquatic use on, the general reports menu gets a label that sets it apart
                // from the aquatic reports menu added below.
                _generateReport = new ToolStripMenuItem("Reports (Terrestial)");

            }
            else
            {
                _generateReport = new ToolStripMenuItem("Reports");
            }
            _generateReport.DropDownItems.Add(new ToolStripMenuItem("Batch", null, ReportBatchDialogHandler));
            _generateReport.DropDownItems.Add(new ToolStripMenuItem("Generate", null, ReportGenerateDialogHandler));


            _generateStreamNetworkOutput = new ToolStripMenuItem("Reports (Aquatic)");
            _generateStreamNetworkOutput.DropDownItems.Add(new ToolStripMenuItem("Batch", null, StreamNetworkOutputBatchDialogHandler));
            _generateStreamNetworkOutput.DropDownItems.Add(new ToolStripMenuItem("Generate", null, StreamNetworkOutputGenerateDialogHandler));

            _generateCombinedLogFile = new ToolStripMenuItem("Generate Combined LogFile", null, GenerateCombinedLogFileHandler);


            // Menu order: file commands, then snapshot and recovery, then assignment, usage,
            // import and output tools, then Run Simulation and Close Tab, with separators between
            // the groups.
            _mnuScenario.DropDownItems.Add(_saveMenuItem);
            _mnuScenario.DropDownItems.Add(_saveAsMenuItem);
            _mnuScenario.DropDownItems.Add(_saveToBatchItem);
            _mnuScenario.DropDownItems.Add(_renameMenuItem);
            _mnuScenario.DropDownItems.Add(new ToolStripSeparator());
            _mnuScenario.DropDownItems.Add(_snapshotMenuItem);
            _mnuScenario.DropDownItems.Add(_recoverMenuItem);
            _mnuScenario.DropDownItems.Add(_recoverAllMenuItem);
            _mnuScenario.DropDownItems.Add(new ToolStripSeparator());
            _mnuScenario.DropDownItems.Add(_assignGloballyMenuItem);
            _mnuScenario.DropDownItems.Add(_showUsageItem);
            _mnuScenario.DropDownItems.Add(_importEventMenuItem);
            _mnuScenario.DropDownItems.Add( _generateTallyHexmap );
            _mnuScenario.DropDownItems.Add(_displayHexmapMenuItem);
            _mnuScenario.DropDownItems.Add(_generateReport);
            if (BaseForm.GetPreference("//aquatic/use") == "true")
            {
                _mnuScenario.DropDownItems.Add(_generateStreamNetworkOutput);
            }
            _mnuScenario.DropDownItems.Add(_generateCombinedLogFile);
            _mnuScenario.DropDownItems.Add(new ToolStripSeparator());
            _mnuScenario.DropDownItems.Add(this._runSimulationMenuItem);
            _mnuScenario.DropDownItems.Add(new ToolStripSeparator());
            _mnuScenario.DropDownItems.Add(_closeTabMenuItem);

            // DropDownOpening rebuilds the Import Event and Recover submenus on each opening, so
            // they list the workspace's scenarios and events as they are at that moment.
            _mnuScenario.DropDownOpening += new System.EventHandler(_mnuScenario_DropDownOpening);

            // Progress dialogs are keyed by the child process they track; an entry is added before
            // the process starts and removed by proc_Exited.
            this._progressDialogs = new Dictionary<System.Diagnostics.Process, ProgressDialog>();
            // Commands start unlocked; ToggleSimulationLock flips this flag and OnEnter reads it
            // when enabling commands.
            _lockScenario = false;
        }

        /// <summary>
        /// Delegate used to re-enter ToggleSimulationLock on the control's own thread.
        /// </summary>
        private delegate void ToggleSimulationLockCallback();

        private void ToggleSimulationLock()
        {
            // When called from another thread, the call is marshalled to the control's thread with
            // Invoke, which blocks until it has run there, and this call then returns without
            // touching any state.
            if (this.InvokeRequired)
            {
                this.Invoke(new ToggleSimulationLockCallback(ToggleSimulationLock));
                return;
            }
            
            // command validation:
            _lockScenario = ! _lockScenario;

            // The four commands are switched by the run item's current Enabled state rather than
            // by _lockScenario, so each call turns them all off or all on; OnEnter sets them from
            // the flag instead.
            if (_runSimulationMenuItem.Enabled)
            {
                // Disable commands:
                _runSimulationMenuItem.Enabled = false;
                _saveMenuItem.Enabled = false;
                _saveAsMenuItem.Enabled = false;
                this._closeTabMenuItem.Enabled = false;
            }
            else
            {
                // Enable commands:
                _runSimulationMenuItem.Enabled = true;
                _saveMenuItem.Enabled = true;
                _saveAsMenuItem.Enabled = true;
                this._closeTabMenuItem.Enabled = true;

            }
        }

        
        /// <summary>
        /// Returns false and tells the user when the scenario name is the empty string, which stops
        /// StartSimulation; a null name does not match and passes.
        /// </summary>
        private bool DesignateOutputFilename(Scenario theScenario)
        {
            if ( theScenario.Name == "" )
            {
                string msg = "Please specify a name for this simulation.";                
                MessageBox.Show(msg, "No Simulation Name Specified", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the scenario's full validation. Anything above Warning is shown as an error ending
        /// in "Simulation cancelled.", while warnings pass without a message; the caller must still
        /// test the returned Level to stop.
        /// </summary>
        private MethodResult ValidStateToInitiateSimulation()
        {
            MethodResult result = this._scenario.ValidForSimulation();
            if (result.Level > MethodResult.FailLevel.Warning )
            {
                string msg1 = result.Text + "\n\nSimulation cancelled.";
                MessageBox.Show(msg1, "Cannot Initiate Simulation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return result;
        }
        
        /// <summary>
        /// Walks every control in this control's tree so that validation handlers on child editors
        /// run before the scenario is saved, run, renamed or left.
        /// </summary>
        public void ForceCompleteValidation()
        {
            foreach (Control ctrl in this.Controls)
                this.ForceValidation(ctrl);
        }

        /// <summary>
        /// SelectNextControl(ctrl, forward, tab stops only, nested, wrap) moves focus away from
        /// ctrl, which in WinForms raises validation on the control losing focus; recursion then
        /// does the same for each descendant, depth first.
        /// </summary>
        public void ForceValidation(Control ctrl)
        {
            ctrl.SelectNextControl(ctrl, true, true, true, true);
            foreach (Control child in ctrl.Controls)
                this.ForceValidation(child);
        }

        /// <summary>
        /// Builds the Recover drop-down: a Simulation Parameters entry, one submenu per population,
        /// then the events tied to no population. Example: SimParams set, populations A and B and
        /// two events with an empty PopulationName give Simulation Parameters, separator, A, B,
        /// separator, then the two events.
        /// </summary>
        private ToolStripItem[] GetPopulationRecoverMenuItems()
        {
            List<ToolStripItem> toolStripItems = new List<ToolStripItem>();

            // With no scenario the list is empty, and the caller then disables Recover.
            if (this.TheScenario == null)
                return toolStripItems.ToArray();

            if (this.TheScenario.SimParams != null)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.Text = ScenarioCtrl.SIMPAR_PREFIX;                
                menuItem.Name = ScenarioCtrl.SIMPAR_PREFIX;
                menuItem.Click += new System.EventHandler(this.RecoverHandler);
                menuItem.ShowShortcutKeys = false;
                toolStripItems.Add(menuItem);
            }

            // Each population becomes a submenu whose Name also carries POP_PREFIX, though only
            // the first child inside it has the Click handler.
            string[] names = TheScenario.PopParams.GetPopParametersNames();
            
            // A separator is added only when there is an entry above it and a population below it.
            if( toolStripItems.Count > 0 && names.Length > 0 )    
                toolStripItems.Add(new ToolStripSeparator()); 
            
            foreach (string name in names)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.Text = name;
                menuItem.Name = string.Format("{0}{1}", ScenarioCtrl.POP_PREFIX, name);
                menuItem.ShowShortcutKeys = false;
                menuItem.DropDownItems.AddRange( GetPopulationRecoverMenuSubItems(name) );
                toolStripItems.Add(menuItem);
            }

            // Events whose PopulationName is the empty string are listed at top level; events of a
            // population appear inside that population's submenu instead.
            ToolStripItem[] evSeqItems = GetHexSimEventRecoverMenuItems("");
            if (evSeqItems.Length > 0)
            {
                toolStripItems.Add(new ToolStripSeparator());
                toolStripItems.AddRange(evSeqItems);
            }
            return toolStripItems.ToArray();
        }

        /// <summary>
        /// Submenu for one population: the first entry reloads the population itself, then, after a
        /// separator, comes one entry per event whose PopulationName equals popName.
        /// </summary>
        private ToolStripItem[] GetPopulationRecoverMenuSubItems(string popName)
        {
            List<ToolStripItem> toolStripItems = new List<ToolStripItem>();

            if (this.TheScenario == null)
                return toolStripItems.ToArray();

            ToolStripMenuItem menuItem = new ToolStripMenuItem();
            menuItem.Text = popName;
            menuItem.Name = string.Format("{0}{1}", POP_PREFIX, popName);
            menuItem.Click += new System.EventHandler(this.RecoverHandler);
            menuItem.ShowShortcutKeys = false;
            toolStripItems.Add(menuItem);

            ToolStripItem[] items = GetHexSimEventRecoverMenuItems(popName);
            if (items.Length > 0)
            {
                toolStripItems.Add(new ToolStripSeparator());
                toolStripItems.AddRange(items);
            }
            return toolStripItems.ToArray();
        }

        /// <summary>
        /// Lists events whose PopulationName equals popName exactly. Example: events [X for P, Y
        /// for "", Z for ""] with popName "" give items named "Event: 1" and "Event: 2", and
        /// RecoverHandler then reloads Events[1] or Events[2].
        /// </summary>
        private ToolStripItem[] GetHexSimEventRecoverMenuItems(string popName)
        {
            List<ToolStripItem> toolStripItems = new List<ToolStripItem>();
            
            if (this.TheScenario == null)
                return toolStripItems.ToArray();

            int evId = 0;
            foreach (HexSimEvent ev in TheScenario.Events.Sequence)
            {
                if (ev.PopulationName == popName)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    menuItem.Text = ev.QualifiedName;
                    menuItem.Name = string.Format("{0}{1}", ScenarioCtrl.EV_PREFIX, evId);
                    menuItem.Click += new System.EventHandler(this.RecoverHandler);
                    menuItem.ShowShortcutKeys = false;
                    toolStripItems.Add(menuItem);
                }
                // Advanced for every event, matching or not, so skipped events still use up an
                // index and the stored number stays a position in the full sequence.
                evId++;
            }
            return toolStripItems.ToArray();
        }

		/// <summary>
		/// Handles scenario changes and hexmap or barrier series changes. Only a series rename gets
		/// extra work: when the scenario already persists data under the new name, its collision
		/// resolver runs so the names do not clash. Any other argument type, or a rename the
		/// scenario has no reference to, goes straight to the tree refresh.
		/// </summary>
		public void SdmChanged(object sender, EventArgs e)
		{
            SpatialSeriesChangedEventArgs ssce = e as SpatialSeriesChangedEventArgs; 
            if (ssce != null && ssce.Type == SpatialSeriesChangeType.Rename)
            {
                // Resolve hexmap persistant data names:
                // Any reference in this scenario to the OLD name must be renamed to the NEW name,
                // and possibly renamed again if the NEW name occurs to be currently persisting data 
                // in the scenario.
                if (TheScenario.HasPersistantDataReference(ssce.NewName))
                    TheScenario.ResolvePersistHexmapNameCollisions(ssce.NewName);
            }
            // Runs for every notification, so the tree is redrawn after any change.
            _sdCtrl.RefreshTreeData();
		}

		/// <summary>
		/// Validation is forced first so the child controls run their validation before
		/// StartSimulation validates and saves the scenario.
		/// </summary>
		private void RunSim_Click(object sender, System.EventArgs e)
		{
            this.ForceCompleteValidation();
			StartSimulation();
		}

        // Event trigger:
        private void LaunchSimViewer_Click(object sender, System.EventArgs e)
        {
            this.ForceCompleteValidation();
            // ParentForm must be a BaseForm, since the cast throws otherwise; a failed launch
            // result is shown with its text.
            MethodResult result = ((BaseForm)this.ParentForm).LaunchSimViewer();
            if( ! result )
                MessageBox.Show(result.Text, "Simulation Viewer Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                
        }

        /// <summary>
        /// A scenario still carrying the workspace's default name goes through Save As so the user
        /// picks a file name; any other name saves in place.
        /// </summary>
        private void SaveHandler(object sender, EventArgs e)
        {
            ForceCompleteValidation();
            if (_scenario.Name != WorkspaceManager.DEFAULT_SCENARIO_NAME)
                SaveScenario(_scenario);
            else
                SaveAsHandler(sender, e);
        }

        /// <summary>
        /// After Save As the scenario view and tab name are refreshed whether or not the save went
        /// through. The control must sit directly on a TabPage, since Parent is cast to one.
        /// </summary>
        private void SaveAsHandler(object sender, EventArgs e)
        {
            ForceCompleteValidation();
            SaveScenarioAs(_scenario);
            ((BaseForm)this.ParentForm).WSCtrls.UpdateScenariosView();
            ((BaseForm)this.ParentForm).SetScenarioTabName(_scenario, (TabPage)this.Parent);
        }
        
        /// <summary>
        /// Adds this scenario to the workspace batch file. The scenario must pass validation
        /// (warnings are allowed) and already exist on disk as FullPathName. Each batch entry is a
        /// string array whose first item is the scenario name; a scenario not yet listed is added
        /// as {name, replicate count, ""} after the user enters a positive whole number of
        /// replicates.
        /// </summary>
        private void SaveToBatchHandler(object sender, EventArgs e)
        {
            MethodResult scenarioValid  = _scenario.ValidForSimulation();
            if( (int)scenarioValid.Level > (int)MethodResult.FailLevel.Warning )
            {
                scenarioValid.Text = string.Format("Scenario \"{0}\" is incomplete or contains errors: {1}.", _scenario.Name, scenarioValid.Text );                 
                MessageBox.Show(scenarioValid.Text, "Cannot Batch Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
                
            // Be sure scenario file exists
            if (! File.Exists(_scenario.FullPathName) )
            {
                MessageBox.Show("Scenario file does not exist.", "Cannot Batch Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return; 
            }

            // The batch file is read into a list here and written back as a whole below.
            string batchFile = _scenario.WSMgr.CurrentWorkspace.BatchFileFullName;

            // Get list of existing batch parameters from the current batch file
            List<string[]> batchParams = BatchXml.ReadBatchXml(batchFile);

            // Contains parameter scenario in a batch parameter string[] (ie. in batchParams) ?
            bool isExistingScenario = (batchParams.Find( sa => (sa[0] == _scenario.Name)) != null);
           
            // If this is new scenario add it to the batch params and build replicate count
            // from user requested input.
            if (!isExistingScenario)
            {
                GetNumberDialog getRepsDlg = new GetNumberDialog();
                getRepsDlg.StartPosition = FormStartPosition.CenterParent;
                getRepsDlg.IntegerOnly = true;
                getRepsDlg.PostiveOnly = true;
                getRepsDlg.AllowZero = false;
                getRepsDlg.Text = "Save to Batch File";
                getRepsDlg.TextAbove = "Scenario: " + _scenario.Name;
                getRepsDlg.TextPrompt = "Number of Replicates";
                getRepsDlg.TextBelow = "";
                // Cancelling the dialog adds nothing, and the list as read is still written back
                // below; an existing entry likewise keeps its replicate count and no dialog is
                // shown.
                DialogResult diagResult = getRepsDlg.ShowDialog();
                if(diagResult == DialogResult.OK)
                {
                    // Add the new batch parameters to the list
                    string[] newCriteria = { _scenario.Name, getRepsDlg.NumberAsText, "" };
                    batchParams.Add(newCriteria);
                }
            }

            // Write scenario and replicate count to batch.xml.
            scenarioValid = BatchXml.WriteBatchXml(_scenario.WSMgr.CurrentWorkspace.FullName, batchFile, batchParams);
            // The validation result variable is reused for the write result, whose Text gives the
            // reason when writing fails.
            if( ! scenarioValid )
            {
                string msg = string.Format("Could not save scenario to batch file.\n{0}" ,  scenarioValid.Text);
                MessageBox.Show(msg, "Cannot Batch Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand );
            }
        }

        /// <summary>
        /// Forces validation first, then hands off to RenameScenario, which does all checks and
        /// shows all messages.
        /// </summary>
        private void RenameHandler(object sender, EventArgs e)
        {
            ForceCompleteValidation();
            RenameScenario(_scenario);
        }

        private void CloseTabHandler(object sender, EventArgs e)
        {
            // Asks the base form to close the tab of this scenario, identified by its current
            // name.
            this.TheBaseForm.CloseScenarioTab(_scenario.Name);
        }

        /// <summary>
        /// Saves work in progress to the scenario's temporary file without validating it, which is
        /// why the save paths' error message points users to this command.
        /// </summary>
        private void SnapshotHandler(object sender, EventArgs e)
        {
            if (this.TheScenario == null)
                return;

            // The simulation parameters control is updated before the save reads the scenario.
            this._simParCtrl.UpdateState();
            string fullpathname = TheScenario.TmpFullName;
            // Save receives the name and a target path; with TmpFullName as the path, the
            // scenario's .xml file is not written.
            MethodResult result = TheScenario.Save(TheScenario.Name, fullpathname);
            if (result)
            {
                // SourceFromTemporary is set after a snapshot; SaveScenario and SaveScenarioAs
                // clear it again after a real save, and the tab name is refreshed in each case.
                TheScenario.SourceFromTemporary = true;
                this.TheBaseForm.SetScenarioTabName(TheScenario);
            }
            // One message box reports both outcomes: success shows an information icon with no
            // caption, failure shows the result text with a hand icon.
            string msg = result ? string.Format("Scenario {0} Snapshot Saved.", TheScenario.Name) : result.Text;
            string cap = result ? "" : "Scenario Snapshot Failed";
            MessageBoxIcon icon = result ? MessageBoxIcon.Information : MessageBoxIcon.Hand;
            MessageBox.Show(msg, cap, MessageBoxButtons.OK, icon);
            
            this.TheBaseForm.WSCtrls.UpdateScenariosView();
            // Open dialogs are retitled after the snapshot, as at the end of the other save paths.
            RefreshDialogTitles();
        }

        /// <summary>
        /// Rebuilds both dynamic submenus each time the Scenario menu opens.
        /// </summary>
        private void _mnuScenario_DropDownOpening(object sender, EventArgs e)
        {
            // Update the Import Event menu
            this._importEventMenuItem.DropDownItems.Clear();
            // for each scenario
            foreach (KeyValuePair<string, Scenario> kvp in this.TheScenario.WSMgr.Scenarios)
            {
                // One submenu per scenario in the workspace map, this one included, labelled with
                // the scenario name; ImportEventHandler reads that label back through OwnerItem.
                Scenario scenario = kvp.Value;
                ToolStripMenuItem mnuScenario = new ToolStripMenuItem(scenario.Name);

                //     for each event in the scenario (not counting static events)
                int evCount = 0;
                // Permanent events are not offered, but evCount still advances for them, so each
                // item's Name is the event's index in the full Sequence. Example: [permanent, e1,
                // permanent, e2] yields e1 named "1" and e2 named "3".
                foreach (HexSimEvent hse in scenario.Events.Sequence)
                {
                    if (!hse.Permanent)
                    {
                        // The four-argument constructor sets text, image, click handler and Name
                        // in that order; the post-increment stores the index before advancing.
                        ToolStripMenuItem mnuEvent = new ToolStripMenuItem(hse.QualifiedName, null, this.ImportEventHandler, (evCount++).ToString());
                        mnuScenario.DropDownItems.Add(mnuEvent);
                    }
                    else
                        evCount++;
                }
                // A scenario with only permanent events still gets an empty submenu.
                this._importEventMenuItem.DropDownItems.Add(mnuScenario);
            }

            // Update the recovery menu
            this._recoverMenuItem.DropDownItems.Clear();
            this._recoverMenuItem.DropDownItems.AddRange(this.GetPopulationRecoverMenuItems());
            // Recover stays disabled when there is nothing to reload.
            this._recoverMenuItem.Enabled = this._recoverMenuItem.DropDownItems.Count > 0;
        }

        /// <summary>
        /// Reloads one part of the scenario chosen by the clicked item's Name: SIMPAR_PREFIX
        /// reloads the simulation parameters, POP_PREFIX one population, and EV_PREFIX the event at
        /// the encoded index. Any exception, such as from a missing population or a bad index,
        /// becomes an Error result, so the user sees a message.
        /// </summary>
        private void RecoverHandler(object sender, EventArgs e)
        {
            if (this.TheScenario == null)
                return;

            MethodResult result = new MethodResult(true);
            // Format string whose {0} receives the exception message in the catch below.
            string errMsg = "In Recover Handler:\n{0}\n";

            try
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

                // A sender that is not a menu item is reported as an error.
                if (menuItem == null)
                {
                    string msg = "Menu item is null";
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
                else if (menuItem.Name.StartsWith(ScenarioCtrl.SIMPAR_PREFIX))
                {
                    // The simulation parameters and event controls are refreshed only when the
                    // reload succeeds.
                    result = this.TheScenario.SimParams.Reload();
                    if (result)
                    {
                        this._simParCtrl.UpdateState();
                        this._esCtrl.UpdateState();
                    }
                }
                else if (menuItem.Name.StartsWith(ScenarioCtrl.POP_PREFIX))
                {
                    // Recovers the population name by cutting off the prefix, so "Population:
                    // Deer" becomes "Deer".
                    string popName = menuItem.Name.Remove(0, ScenarioCtrl.POP_PREFIX.Length);

                    // If there are interactions, they all need to be reloaded when reloading the population parameters
                    List<Interaction> interactions = new List<Interaction>();
                    // Collects every Interaction in the event sequence; all of them are reloaded
                    // together with the population.
                    foreach (HexSimEvent ev in this.TheScenario.Events.Sequence)
                    {
                        if (ev is Interaction)
                        {
                            interactions.Add((Interaction)ev);
                        }
                    }

                    // With interactions present the user must confirm; Cancel leaves result at its
                    // initial success, so nothing is reloaded and no error appears. Without
                    // interactions the population reloads at once.
                    if (interactions.Count > 0)
                    {
                        DialogResult ErrRes = MessageBox.Show("Reloading population will cause reload of all Interaction events.  Proceed?", "Reloading Population", MessageBoxButtons.OKCancel);
                        if (ErrRes == DialogResult.OK)
                        {
                            // Only the population's reload result is kept and shown; the
                            // interactions' reloads follow it.
                            result = this.TheScenario.PopParams[popName].Reload();
                            foreach (Interaction inter in interactions)
                            {
                                inter.Reload();
                            }
                        }
                    }
                    else
                    {
                        result = this.TheScenario.PopParams[popName].Reload();
                    }
                }
                else if (menuItem.Name.StartsWith(ScenarioCtrl.EV_PREFIX))
                {
                    string evIndex = menuItem.Name.Remove(0, ScenarioCtrl.EV_PREFIX.Length);
                    // int.Parse throws on a malformed suffix, which lands in the catch below.
                    int id = int.Parse(evIndex);
                    result = this.TheScenario.Events[id].Reload();
                }

            }
            catch (Exception ex)
            {
                errMsg = string.Format(errMsg, ex.Message);
                result.SetStatus(MethodResult.FailLevel.Error, errMsg);
            }

            // A failure from any branch, including a caught exception, is shown with its text.
            if (result == false)
                MessageBox.Show(result.Text, "Recover Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            // The scenario view is refreshed in every case, success or not.
            this.TheBaseForm.WSCtrls.UpdateScenariosView();
        }

        /// <summary>
        /// Reloads the whole scenario in one call. Any exception becomes an Error result shown to
        /// the user; the simulation parameters control is then refreshed only when SimParams
        /// exists, and the scenario view always.
        /// </summary>
        private void RecoverAllHandler(object sender, EventArgs e)
        {
            if (this.TheScenario == null)
                return;

            MethodResult result = new MethodResult(true);
            try 
	        {	        
		        this.TheScenario.Reload();
            }
	        catch (Exception ex)
	        {
                result.SetStatus(MethodResult.FailLevel.Error, ex.Message);		        
	        }

            if (result == false)
                MessageBox.Show(result.Text, "Recover Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            if (this.TheScenario.SimParams != null)
                this._simParCtrl.UpdateState();
            this.TheBaseForm.WSCtrls.UpdateScenariosView();

        }

        /// <summary>
        /// Opens the global assignment dialog on log parameters and, on OK, applies every row: the
        /// row's object is cast to ILogParameters and given the LogParams key and bool value found
        /// at the dialog's column indices. Every row is applied, changed or not, with true as the
        /// third argument.
        /// </summary>
        private void GlobalAssignLogParameters(object sender, EventArgs e)
        {
            GlobalAssignmentDialog dlg = new GlobalAssignmentDialog();
            dlg.SetDataSource(this.TheScenario, GlobalDataType.LogParameter);

            DialogResult result = dlg.ShowDialog();
            if( result != DialogResult.OK )
                return;

            DataTable dt = dlg.AssignmentTable;

            foreach (DataRow row in dt.Rows)
            {
                object obj = row[dlg.ObjectColumnIndex];
                ILogParameters param = (ILogParameters)obj;
                bool asBool = (bool)row[dlg.ValueColumnIndex];
                LogParams key = (LogParams)row[dlg.KeyColumnIndex];
                param.SetLogParameter(key, asBool, true);
            }
        }

        /// <summary>
        /// Applies description edits through reflection: each row holds the target object, the
        /// PropertyInfo of its description property and the new text. Only rows whose text differs
        /// from the current value are written, and only those raise a DescriptionChange through
        /// ISignalChange, so an unchanged table causes no notifications.
        /// </summary>
        private void GlobalAssignDescriptions(object sender, EventArgs e)
        {
            GlobalAssignmentDialog dlg = new GlobalAssignmentDialog();
            dlg.SetDataSource(this.TheScenario, GlobalDataType.Description);

            DialogResult result = dlg.ShowDialog();
            if( result != DialogResult.OK )
                return;

            DataTable dt = dlg.AssignmentTable;

            foreach (DataRow row in dt.Rows)
            {
                object obj = row[dlg.ObjectColumnIndex];
                PropertyInfo propertyInfo = (PropertyInfo)row[dlg.PropertyColumnIndex];
                string newDesc = (string)row[dlg.ValueColumnIndex];
                // The property must be of string type for this cast to succeed.
                if ((string)propertyInfo.GetValue(obj, null) != newDesc)
                {
                    propertyInfo.SetValue(obj, newDesc, null);
                    ((ISignalChange)obj).CallDependencyChanged(new DependencyChangedEventArgs(ChangeType.DescriptionChange));
                }
            }
        }

        /// <summary>
        /// Mass-assigns hexmap, barrier, stream network or affinity references. The data type is
        /// chosen by the clicked item's Text; "Spatial Data" and any unmatched label fall through
        /// to hexmaps.
        /// </summary>
        private void GlobalAssignSpatialData( object sender, EventArgs e )
        {
            GlobalAssignmentDialog dlg = new GlobalAssignmentDialog();

            if (((ToolStripMenuItem)sender).Text == "Affinities")
                dlg.SetDataSource(TheScenario, GlobalDataType.Affinity);
            else if (((ToolStripMenuItem)sender).Text == "Barriers")
                dlg.SetDataSource(TheScenario, SeriesType.Barrier);
            else if (((ToolStripMenuItem)sender).Text == "Stream Networks")
                dlg.SetDataSource(TheScenario, SeriesType.StreamNetwork);
            else
                dlg.SetDataSource(TheScenario, SeriesType.HexMap );

            DialogResult result = dlg.ShowDialog();
            if( result != DialogResult.OK )
                return;

            // For each row the current value decides how to assign: a string property is set to
            // the text converted by FromComboText, while a SpatialDataSource is updated in place
            // through SetSeriesName with this scenario. Other value types are left alone, yet
            // every row still signals a SpatialDataChange.
            DataTable dt = dlg.AssignmentTable;
            int valueColIndex = dlg.ValueColumnIndex;
            foreach (DataRow row in dt.Rows)
            {
                object obj = row[dlg.ObjectColumnIndex];
                PropertyInfo propertyInfo = (PropertyInfo)row[dlg.PropertyColumnIndex];
                // A null current value matches neither test below, so that row is only signalled.
                object valueTest = propertyInfo.GetValue(obj, null);

                if (valueTest is string)
                    propertyInfo.SetValue(obj, dlg.FromComboText((string)row[valueColIndex]), null);

                // Special case
                if (valueTest is SpatialDataSource)
                {
                    SpatialDataSource valueReal = (SpatialDataSource)valueTest;
                    valueReal.SetSeriesName(dlg.FromComboText((string)row[valueColIndex]), this._scenario);
                }

                ((ISignalChange)obj).CallDependencyChanged(new DependencyChangedEventArgs(ChangeType.SpatialDataChange));
            }

            // The event and population controls are refreshed once, after all rows have been
            // applied.
            _esCtrl.UpdateState();
            _ppmCtrl.UpdateState();
        }

        /// <summary>
        /// Shows the usage summary for this scenario as a modal dialog.
        /// </summary>
        private void ShowUsageHandler(object sender, EventArgs e)
        {
            UsageSummaryDialog dlg = new UsageSummaryDialog(this._scenario);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Copies an event from a scenario in the workspace, possibly this one, into this scenario.
        /// The parent item's Text is the source scenario's key and the item's Name its index in
        /// that scenario's full event sequence, both set by _mnuScenario_DropDownOpening. If the
        /// source scenario has left the map since the menu was built, nothing happens.
        /// </summary>
        private void ImportEventHandler(object sender, EventArgs e)
        {
            ToolStripMenuItem mnuEvent = (ToolStripMenuItem)sender;
            ToolStripMenuItem mnuScenario = (ToolStripMenuItem)mnuEvent.OwnerItem;

            if( TheScenario.WSMgr.Scenarios.ContainsKey(mnuScenario.Text) )
            {
                Scenario sourceScenario = TheScenario.WSMgr.Scenarios[mnuScenario.Text];
                if (sourceScenario != null)
                {
                    // The index counts permanent events too, so it addresses the same event the
                    // menu showed.
                    HexSimEvent ev = sourceScenario.Events[int.Parse(mnuEvent.Name)];
                    if (ev != null)
                        TheScenario.ImportEvent(ev);
                }
            }                                    
        }

        /// <summary>
        /// Runs OutputTransformer.exe to build a tally hexmap from this scenario's log. The clicked
        /// item's Text picks a one-letter option, so Births gives b and Deaths gives d; an
        /// unmatched label leaves popParam null, which string.Format writes as empty.
        /// </summary>
        private void GenerateTallyHexmapHandler(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            string dataType = menuItem.Text;
              
            // map data type to process parameter string
            string popParam = null;
            if (dataType == "Births")   popParam = "b";
            if (dataType == "Deaths")   popParam = "d";
            if (dataType == "Occupancy")   popParam = "u";
            if (dataType == "Dispersal Occupancy")   popParam = "o";
            if (dataType == "Barrier Deaths")  popParam = "x";
            if (dataType == "Barrier Deflections")  popParam = "y";
            if (dataType == "Barrier Tranmissions")   popParam = "z";

            // Grid rows, columns and the Narrow flag go into the option string.
            uint rows = TheScenario.WSMgr.Grid.HexRows;
            uint cols = TheScenario.WSMgr.Grid.HexColumns;
            bool narrow = TheScenario.WSMgr.Grid.Narrow;

            // The log path is ResultsDir/Name/Name.log, with Name used as both folder and file
            // name; the {1} separator appears twice.
            string logPath = string.Format("{0}{1}{2}{1}{2}.log", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar, TheScenario.Name );
            if (!File.Exists(logPath))
            {
                MessageBox.Show("Log file does not exist");
                return; 
            }

            System.Diagnostics.Process outputTransformer = null;
            try
            {                
                outputTransformer = new System.Diagnostics.Process();
                outputTransformer.EnableRaisingEvents = true;
                // Output is redirected and read asynchronously so proc_OutputDataReceived can move
                // the progress bar; EnableRaisingEvents is needed for Exited to fire.
                outputTransformer.StartInfo.RedirectStandardError = true;
                outputTransformer.StartInfo.RedirectStandardOutput = true;
                outputTransformer.StartInfo.UseShellExecute = false;
                outputTransformer.StartInfo.CreateNoWindow = true;
                outputTransformer.OutputDataReceived += proc_OutputDataReceived;
                outputTransformer.StartInfo.FileName = string.Format("{0}{1}OutputTransformer.exe",
                                                                     Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                                                     Path.DirectorySeparatorChar);
                // Example: Births on a 100 by 200 grid with Narrow true gives -output
                // -hexmap:b:100:200:true followed by the quoted log path.
                outputTransformer.StartInfo.Arguments = string.Format("-output -hexmap:{0}:{1}:{2}:{3} \"{4}\"", popParam, rows, cols, narrow.ToString().ToLower(), logPath);

                // Make progress bar visible if the first progress string recieved from OutputTransformer has not arrived
                ProgressDialog progDialog = new ProgressDialog("Reading Log File", 0, 0);
                // The dialog is registered before Start so the first progress line already finds
                // it.
                this._progressDialogs.Add(outputTransformer, progDialog);
                progDialog.Show();
                
                bool result = outputTransformer.Start(); 
                outputTransformer.OutputDataReceived += proc_OutputDataReceived;
                outputTransformer.Exited += proc_Exited;
                if (!result)
                {
                    MessageBox.Show("Hexmap generation failed");
                }
                outputTransformer.BeginOutputReadLine();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception in hexmap generation", MessageBoxButtons.OK);
            }
            finally
            {
                // A run that proc_Exited still awaits is left to it; only one that never got that far is released here.
                if (outputTransformer != null && !_progressDialogs.ContainsKey(outputTransformer))
                {
                    outputTransformer.Dispose();
                }
            }
        }

        /// <summary>
        /// Parses progress lines that begin with "Replicates:" and moves the matching process's
        /// dialog. The line is split on commas into four fields, and each field loses a
        /// fixed-length label before its number is parsed; "Replicates:" itself is 11 characters,
        /// the length the first Substring skips. Other lines, and the null that ends the stream,
        /// are ignored.
        /// </summary>
        private void proc_OutputDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            string dataLine = e.Data;
            if(dataLine != null && dataLine.StartsWith("Replicates:"))
            {
                // Parse the total number of steps in the simulation: step 
                // multiplied by total replicate count across all batch runs.
                string[] totalReplicateValues = dataLine.Split(',');
                uint maxReplicates = uint.Parse(totalReplicateValues[0].Substring(11));
                uint stepsPerReplicate = uint.Parse(totalReplicateValues[1].Substring(7));
                uint currentOutputTransformerRun = uint.Parse(totalReplicateValues[2].Substring(11));
                uint replicate = uint.Parse(totalReplicateValues[3].Substring(6));

                System.Diagnostics.Process proc = sender as System.Diagnostics.Process;
                if (proc != null && _progressDialogs.ContainsKey(proc))
                {
                    // The maximum is total replicates times steps per replicate, and the position
                    // counts the steps of finished runs plus the current replicate. Example: 4 and
                    // 50 give a maximum of 200; run 3 with replicate 7 gives (3 - 1) * 50 + 7 =
                    // 107.
                    _progressDialogs[proc].SetValue(maxReplicates * stepsPerReplicate, (currentOutputTransformerRun - 1 )* stepsPerReplicate + replicate);
                }
            }
        }

        /// <summary>
        /// Builds a trait hexmap for the trait index stored in the clicked item's Name. Unlike the
        /// tally path, the process starts without redirection or a progress dialog and is disposed
        /// in finally right after starting; Dispose releases this Process object and does not stop
        /// the child.
        /// </summary>
        private void GenerateTraitHexmapHandler(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            uint trait = uint.Parse(menuItem.Name);

            uint rows = TheScenario.WSMgr.Grid.HexRows;
            uint cols = TheScenario.WSMgr.Grid.HexColumns;
            bool narrow = TheScenario.WSMgr.Grid.Narrow;

            string logPath = string.Format("{0}{1}{2}{1}{2}.log", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar, TheScenario.Name);
            if (!File.Exists(logPath))
            { 
                MessageBox.Show( "Log file does not exist" ); 
                return; 
            }

            System.Diagnostics.Process outputTransformer = null;
            try
            {
              outputTransformer = new System.Diagnostics.Process();
              outputTransformer.StartInfo.FileName = string.Format("{0}{1}OutputTransformer.exe",
                                                                   Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                                                   Path.DirectorySeparatorChar);
              // Example: trait 2 on a 100 by 200 narrow grid gives -hexmap:t:100:200:true:2 and
              // the quoted log path; here the trait follows the grid fields.
              outputTransformer.StartInfo.Arguments = string.Format("-hexmap:t:{0}:{1}:{2}:{3} \"{4}\"", rows, cols, narrow.ToString().ToLower(), trait, logPath);
              bool result = outputTransformer.Start();
              if (!result)
              {
                MessageBox.Show( "Hexmap generation failed" );
              }
             
            }
            catch (Exception ex)
            {
              MessageBox.Show( ex.Message, "Exception in hexmap generation", MessageBoxButtons.OK);
            }
            finally
            {
                if (outputTransformer != null)
                {
                    outputTransformer.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a census file from ResultsDir/Name/Name.log with -output -census, tracked by a
        /// progress dialog in the same way as report generation.
        /// </summary>
        private void GenerateCensusFileHandler(object sender, EventArgs e)
        {
            string logPath = string.Format("{0}{1}{2}{1}{2}.log", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar, TheScenario.Name);
            if( ! File.Exists(logPath))
            {
              MessageBox.Show( "Log file does not exist" ); 
              return; 
            }
            
            System.Diagnostics.Process outputTransformer = null;
            try
            {
                outputTransformer = new System.Diagnostics.Process();
                outputTransformer.EnableRaisingEvents = true;
                outputTransformer.StartInfo.RedirectStandardError = true;
                outputTransformer.StartInfo.RedirectStandardOutput = true;
                outputTransformer.StartInfo.UseShellExecute = false;
                outputTransformer.StartInfo.CreateNoWindow = true;

                outputTransformer.StartInfo.FileName = string.Format("{0}{1}OutputTransformer.exe", 
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.DirectorySeparatorChar );
                outputTransformer.StartInfo.Arguments = string.Format("-output -census \"{0}\"", logPath);

                ProgressDialog progDialog = new ProgressDialog("Generate Census File", 0, 0);
                this._progressDialogs.Add(outputTransformer, progDialog);
                progDialog.Show();

                bool result = outputTransformer.Start();
                outputTransformer.OutputDataReceived += proc_OutputDataReceived;
                outputTransformer.Exited += proc_Exited;
                if (!result)
                {
                    MessageBox.Show( "Census file generation failed" );
                }
                outputTransformer.BeginOutputReadLine();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception in census file generation", MessageBoxButtons.OK);
            }
        }
        
        /// <summary>
        /// Opens a modeless spatial data viewer on the base form's workspace manager;
        /// InitDisplayData runs before SetupForHexmapDisplay, and both before Show.
        /// </summary>
        private void DisplayHexmapHandler(object sender, EventArgs e)
        {        
            SpatialDataViewer dlg = new SpatialDataViewer(this.TheBaseForm.WSMgr);

            dlg.Text = "Spatial Data Display";
            dlg.InitDisplayData();
            dlg.SetupForHexmapDisplay();
            dlg.Show();
        }

		/// <summary>
		/// Launches a simulation of this scenario in HexSimMonitor.exe. The steps run in order:
		/// register the scenario, confirm a fixed seed, validate, save a temporary copy, save for
		/// real if that copy differs from the saved file, check the name, then start the monitor on
		/// the saved .xml path. Each failing step returns before the process starts.
		/// </summary>
		public void StartSimulation()
		{
            // make sure current scenario in list of scenarios
            if (!TheScenario.WSMgr.Scenarios.ContainsKey(TheScenario.Name))
            {
                // A scenario missing from the workspace map is added only when no .xml of that
                // name exists in the workspace.
                if (!File.Exists(Scenario.GetXmlFullName(TheScenario.WSMgr, TheScenario.Name)))
                    TheScenario.WSMgr.Scenarios.Add(TheScenario.Name, TheScenario);
            }

            // Get a confirmation from the user that the fixed seed is correct
            if (_scenario.SimParams.UseSimulationSeed)
            {
                // Anything but OK in this confirmation stops the launch.
                string warningmsg = "Simulation initialization will use a fixed simulation seed.\nClick OK if this is correct, otherwise Cancel.";
                DialogResult diagResult = MessageBox.Show(warningmsg, "Confirm Fixed Simulation Seed", MessageBoxButtons.OKCancel , MessageBoxIcon.Question);
                if( diagResult != DialogResult.OK)
                    return;
            }
            // Errors were already shown by ValidStateToInitiateSimulation; here only the level is
            // checked.
            MethodResult result = ValidStateToInitiateSimulation();
            if (result.Level > MethodResult.FailLevel.Warning)
                return;

            string filename = null;          
            // Saves a temporary copy; the comparison below works on the .xml~ file beside the
            // scenario's .xml.
            MethodResult r = TheScenario.WSMgr.SaveTemporaryScenario(TheScenario.Name);
            if (!r)
            {
                MessageBox.Show(r.Text, "Save Scenario Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            string backupName = string.Format("{0}{1}{2}.xml", TheScenario.WSMgr.CurrentWorkspace.ScenariosDir, Path.DirectorySeparatorChar, TheScenario.Name );
            string backupTmpName = string.Format("{0}~", backupName);
            // When the .xml~ file and the saved .xml have identical contents there is nothing
            // unsaved, so the .xml~ is deleted.
            if( File.Exists(backupTmpName) && File.Exists(backupName) && IOutils.FileCompare(backupTmpName, backupName) )
                File.Delete(backupTmpName);

            // if unsaved changes remain in the temporary file, save as first:
            if (File.Exists(backupTmpName) )
            {
                // A remaining .xml~ means the saved file is missing or differs, so Save As asks
                // the user to save; a cancelled or failed save stops the launch, and the scenario
                // view is refreshed either way.
                bool saved = SaveScenarioAs(TheScenario);
                TheBaseForm.WSCtrls.UpdateScenariosView();
                if (!saved) return;
                  
            }
            // The monitor is given this saved .xml path, not the in-memory scenario, so the save
            // steps above must come first.
            filename = string.Format("{0}{1}{2}.xml", TheScenario.WSMgr.CurrentWorkspace.ScenariosDir.FullName, Path.DirectorySeparatorChar, TheScenario.Name); ;
            if( ! this.DesignateOutputFilename( TheScenario ) )
                return;
                  
            // The process starts with no window and no shell; ProcessExited is attached but has an
            // empty body, and the Process object is not kept.
            System.Diagnostics.Process simulation = new System.Diagnostics.Process();
            simulation.EnableRaisingEvents = true;
            simulation.Exited += new EventHandler(this.ProcessExited);
            string exe = string.Format( "{0}{1}HexSimMonitor.exe", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.DirectorySeparatorChar );
            simulation.StartInfo.FileName = exe;
            simulation.StartInfo.Arguments = string.Format("\"{0}\"", filename);
            simulation.StartInfo.UseShellExecute = false;
            simulation.StartInfo.CreateNoWindow = true;
            simulation.Start();
        }
        /// <summary>
        /// Retitles open event and population dialogs to the current scenario name; the save,
        /// snapshot and rename paths call this at their end.
        /// </summary>
        public void RefreshDialogTitles()
        {
            // Rename any event dialogs currently open to match current scenario name
            this._eventDialogMgr.RefreshAllDialogTitles();
            // Rename any population parameter dialogs currently open to match current scenario name
            this._ppmCtrl.RefreshAllDialogTitles();
        }

        // Event handler exit:
        private void ProcessExited(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves to the existing .xml in the workspace's scenarios folder. The workspace must still
        /// be valid and the scenario must pass validation (warnings allowed); otherwise the user is
        /// pointed to the snapshot command. When no .xml exists yet the work passes to
        /// SaveScenarioAs. The finally block refreshes the scenario view and dialog titles even
        /// after these early returns.
        /// </summary>
        private void SaveScenario(Scenario scenario)
        {
            try
            {
                // If the workspace directory is no longer valid, there's no point in continuing...
                MethodResult wsValid = scenario.WSMgr.CurrentWorkspaceIsValid;
                if (!wsValid)
                {
                    MessageBox.Show( wsValid.Text, "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
          
                // Attempt to save the scenario with the CurrentScenario directory path
                // and xml file name.  If the scenario is not valid, abort.  If the user
                // wants to override, they can invoke SaveAs or Rename.
                wsValid = scenario.ValidForSimulation();
                if (wsValid.Level > MethodResult.FailLevel.Warning)
                {
                    // The snapshot item's Text is put into the message so it names the menu
                    // command that saves unfinished work.
                    wsValid.Text = string.Format("Scenario \"{0}\" is incomplete or contains errors.\n\nTo save work-in-progress to disk, click \"{1}\" in the Scenario menu.\n\n{2}", _scenario.Name, this._snapshotMenuItem.Text, wsValid.Text);
                    MessageBox.Show(wsValid.Text, "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                WorkspaceInfo wi = scenario.WSMgr.CurrentWorkspace;
                string fullName = string.Format("{0}{1}{2}.xml", scenario.WSMgr.CurrentWorkspace.ScenariosDir.FullName, Path.DirectorySeparatorChar, scenario.Name);

                if( ! File.Exists(fullName) )
                {
                    this.SaveScenarioAs(scenario);
                    return;
                }

                // The object saved is the workspace map's entry for CurrentScenario; OnEnter sets
                // CurrentScenario to this control's scenario name, so it is normally this same
                // scenario.
                wsValid = scenario.WSMgr.Scenarios[scenario.WSMgr.CurrentScenario].Save(fullName);

                if( ! wsValid )
                    MessageBox.Show(wsValid.Text, "Save Scenario Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                {
                    // After a real save the .xml~ temporary copy is deleted, SourceFromTemporary
                    // is cleared and the tab name is refreshed.
                    File.Delete( string.Format("{0}~", fullName ) );

                    _scenario.SourceFromTemporary = false;
                    this.TheBaseForm.SetScenarioTabName(_scenario);
                    MessageBox.Show(string.Format("Scenario {0} Saved.", scenario.WSMgr.CurrentScenario), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch(Exception ex)
            {
                // The full exception text, stack trace included, is shown.
                MessageBox.Show(ex.ToString(), "Save Scenario Failed, scenario not saved", MessageBoxButtons.OK, MessageBoxIcon.Hand );
            }
            finally
            {
                this.TheBaseForm.WSCtrls.UpdateScenariosView();
                RefreshDialogTitles();
            }
        }

        /// <summary>
        /// Asks for a file name and saves there, returning true only on a completed save; the same
        /// workspace and validation checks as SaveScenario run first. Keeping the current name
        /// saves in place, while a new name renames the scenario in memory, in the workspace lists
        /// and on its tab, and any saved file under the old name is loaded again as its own
        /// scenario.
        /// </summary>
        private bool SaveScenarioAs(Scenario scenario)
        {
            string errFileName = null;
            try
            {
                MethodResult r = scenario.WSMgr.CurrentWorkspaceIsValid;
                if (!r)
                {
                    MessageBox.Show(r.Text, "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // Attempt to save the scenario with the CurrentScenario directory path
                // and xml file name.  If the scenario is not valid, abort.  If the user
                // wants to override, they can invoke SaveAs or Rename.
                r = scenario.ValidForSimulation();
                if (r.Level > MethodResult.FailLevel.Warning)
                {
                    r.Text = string.Format("Scenario \"{0}\" is incomplete or contains errors.\n\nTo save work-in-progress to disk, click \"{1}\" in the Scenario menu.\n\n{2}", _scenario.Name, this._snapshotMenuItem.Text, r.Text);
                    MessageBox.Show(r.Text, "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                WorkspaceInfo wi = scenario.WSMgr.CurrentWorkspace;
                FileDialog fd = new SaveFileDialog();

                fd.InitialDirectory = wi.ScenariosDir.FullName;
                fd.Title = "Specify Scenario File Name";
                fd.Filter = "Scenario files (*.xml)|*.xml";
                // A null name gives an empty suggested file name.
                fd.FileName = scenario.Name ?? "";
                DialogResult dr = fd.ShowDialog();
                if (dr != DialogResult.OK)
                    return false;

                // An extension that is not exactly .xml gets .xml appended, so run becomes run.xml
                // and run.txt becomes run.txt.xml.
                if (Path.GetExtension(fd.FileName) != ".xml")
                    fd.FileName += ".xml";

                // Same base name: a plain save to the chosen path, possibly another folder, with
                // the name unchanged, then the matching .xml~ is removed.
                if ( Path.GetFileNameWithoutExtension(fd.FileName).Equals( scenario.Name ) )
                {
                    r = scenario.Save(fd.FileName);
                    if (!r)
                    {
                        MessageBox.Show(string.Format("Save scenario failed; scenario not saved.\n{0}", r.Text), "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }
                    File.Delete(string.Format("{0}~", fd.FileName));
                    scenario.SourceFromTemporary = false;
                    this.TheBaseForm.SetScenarioTabName(scenario);

                    return true;
                }

                // A different name already open in another tab is refused.
                if (scenario.WSMgr.OpenScenarios.Contains(Path.GetFileNameWithoutExtension(fd.FileName)))
                {
                    MessageBox.Show("Tab with this name already in use", "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // save oldName
                string oldName = scenario.Name;

                // errFileName is set only now, so the catch deletes a file only in this rename
                // branch.
                errFileName = fd.FileName;
                string newName = Path.GetFileNameWithoutExtension(errFileName);
                r = scenario.Save(newName, fd.FileName);
                if (r)
                {
                    // CurrentScenario and Name change before the tab is looked up, which is why
                    // the old name was kept for that lookup.
                    scenario.WSMgr.CurrentScenario = newName;
                    scenario.Name = newName;
                    
                    TabPage page = this.TheBaseForm.GetScenarioTabPage(oldName);
                    page.Name = scenario.WSMgr.CurrentScenario; 
                    this.TheBaseForm.SetScenarioTabName(scenario, page);
                    
                    scenario.WSMgr.OpenScenarios.Remove(oldName);
                    scenario.WSMgr.OpenScenarios.Add(newName);

                    // Both keys are removed before adding, so the map ends with exactly one entry
                    // under newName pointing to this scenario, whatever it held before.
                    if (scenario.WSMgr.Scenarios.ContainsKey(oldName))
                    {
                        scenario.WSMgr.Scenarios.Remove(oldName);
                    }
                    if (scenario.WSMgr.Scenarios.ContainsKey(newName))
                    {
                        scenario.WSMgr.Scenarios.Remove(newName);
                    }
                    scenario.WSMgr.Scenarios.Add(newName, scenario);                    
                    
                    // If the old .xml still exists it is loaded as a separate Scenario under
                    // oldName, so the workspace keeps listing it. Example: saving A as B with
                    // A.xml on disk leaves the map with B for this object and A for a fresh copy
                    // read from A.xml.
                    string filename = string.Format("{0}{1}{2}.xml", scenario.WSMgr.CurrentWorkspace.ScenariosDir, Path.DirectorySeparatorChar, oldName);
                    if (File.Exists(filename))
                    {
                        Scenario newScenario = new Scenario(filename, scenario.WSMgr);
                        scenario.WSMgr.Scenarios.Add(oldName, newScenario);
                    }
                    
                    // Remove any tmp backup file
                    string tmpfilename = string.Format("{0}~", filename);
                    // The old name's .xml~ is deleted, since the in-memory work now lives under
                    // the new name.
                    File.Delete(tmpfilename);

                    scenario.SourceFromTemporary = false;
                    this.TheBaseForm.SetScenarioTabName(scenario);

                    // Update on any snapshot commands
                    this.TheBaseForm.WSCtrls.UpdateScenariosView();
                }
                else
                {
                    MessageBox.Show(string.Format("Save scenario failed; scenario not saved.\n{0}", r.Text), "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);                    
                }
                // Status carries the save result back to callers such as StartSimulation.
                return r.Status;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Save scenario failed; scenario not saved.\n{0}", ex.Message), "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand); 
                // On an exception the chosen file is deleted so no partial new file stays behind;
                // anything else is left for the user to resolve.
                if (errFileName != null) 
                    File.Delete(errFileName);
                // worst case the situation will have to be resolved by user
                return false;
            }
            finally
            {
                this.TheBaseForm.WSCtrls.UpdateScenariosView();
                RefreshDialogTitles();

            }
        }

        /// <summary>
        /// Renames the scenario after the user enters a new name. All conflicts, namely a scenario
        /// of that name in the map, an existing .xml and an existing .xml~, are gathered into one
        /// message. Files are moved by copy then delete, then the name, open-scenario list,
        /// scenario map, CurrentScenario and tab are updated.
        /// </summary>
        private bool RenameScenario(Scenario scenario)
        {
            try
            {
                MethodResult valid = scenario.WSMgr.CurrentWorkspaceIsValid;
                if (!valid)
                {
                    MessageBox.Show(valid.Text, "Cannot Rename Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                string oldName = scenario.Name;
                string oldXmlName = scenario.XmlFullName;
                string oldTmpXmlName = scenario.TmpFullName;

                StringChangerForm scf = new StringChangerForm();
                // The dialog is given IsValidScenarioName to check the entered text.
                scf.ValidNewText = this.IsValidScenarioName;
                scf.Title = "Specify New Scenario Name";
                scf.OldText = oldName;

                DialogResult dr = scf.ShowDialog();

                if (dr != DialogResult.OK)
                    return false;

                string newName = scf.NewText;
                // The new files go in the same folder as the old .xml, so renaming A to B targets
                // B.xml and B.xml~ beside A.xml.
                string newXmlName = string.Format("{0}{1}{2}{3}", Path.GetDirectoryName(oldXmlName), Path.DirectorySeparatorChar, newName, ".xml");
                string newTmpXmlName = Path.ChangeExtension(newXmlName, ".xml~");
                StringBuilder sb = new StringBuilder();

                // Entering the current name is caught here, since the map already holds that name.
                if (scenario.WSMgr.Scenarios.ContainsKey(newName))
                {
                    sb.AppendFormat("A scenario named \"{0}\" already exists.", newName);
                }
                if (File.Exists(newXmlName))
                {
                    sb.AppendFormat("\nA file named \"{0}\" already exists.", newXmlName);
                }
                if (File.Exists(newTmpXmlName))
                {
                    sb.AppendFormat("\nA file named \"{0}\" already exists.", newTmpXmlName);
                }

                if (sb.Length > 0)
                {
                    MessageBox.Show(sb.ToString(), "Cannot Rename Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // Copy then delete; if either throws, the catch reports the failure and the
                // finally still refreshes the view.
                if (File.Exists(oldXmlName))
                {
                    File.Copy(oldXmlName, newXmlName);
                    File.Delete(oldXmlName);
                }

                if (File.Exists(oldTmpXmlName))
                {
                    File.Copy(oldTmpXmlName, newTmpXmlName);
                    File.Delete(oldTmpXmlName);
                }

                scenario.Name = newName;

                // New entries are added before old ones are removed; Add on the map throws if
                // newName is already a key, which lands in the catch.
                scenario.WSMgr.OpenScenarios.Add(newName);
                scenario.WSMgr.OpenScenarios.Remove(oldName);

                scenario.WSMgr.Scenarios.Add(newName, scenario);
                scenario.WSMgr.Scenarios.Remove(oldName);
                scenario.WSMgr.CurrentScenario = newName;

                TabPage page = this.TheBaseForm.GetScenarioTabPage(oldName);
                page.Name = newName;
                this.TheBaseForm.SetScenarioTabName(scenario, page);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Rename scenario failed.\n{0}", ex.Message), "Cannot Rename Scenario", MessageBoxButtons.OK, MessageBoxIcon.Hand); 
                return false;
            }
            finally
            {
                this.TheBaseForm.WSCtrls.UpdateScenariosView();
                RefreshDialogTitles();
            }
        }

        /// <summary>
        /// Null or empty is rejected as blank; otherwise any character from
        /// Path.GetInvalidFileNameChars fails it, so a/b is refused for the slash.
        /// </summary>
        private MethodResult IsValidScenarioName(string scenarioName)
        {
            MethodResult result = new MethodResult((scenarioName ?? "") != "", "", "New scenario name may not be blank.");

            if (result)
            {
                int badChar = scenarioName.IndexOfAny(Path.GetInvalidFileNameChars());
                result.Status = badChar < 0;

                if (!result)
                    result.Text = "New scenario name contains invalid characters.";
            }

            return result;
        }

        /// <summary>
        /// Closes every event and population dialog opened for this scenario and removes each
        /// subscription made in the constructor. Removing a newly built delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        private void ScenarioCtrl_Disposed(object sender, System.EventArgs e)
        {
            this._eventDialogMgr.CloseAllDialogForms();
            this._ppmCtrl.CloseAllDialogForms();
            _scenario.Changed -= new Scenario.ChangedEventHandler(SdmChanged);
            _scenario.Events.Changed -= new EventsMgr.ChangedEventHandler(_simParCtrl.ChangeHandler);
            _scenario.Events.Changed -= new EventsMgr.ChangedEventHandler(_esCtrl.ChangedHandler);
            _scenario.PopParams.Changed -= new PopParametersMgr.ChangedEventHandler(_esCtrl.ChangedHandler);
            _scenario.PopParams.Renamed -= new PopParametersMgr.RenamedEventHandler(_esCtrl.ChangedHandler);
            _scenario.WSMgr.HMMgr.Changed -= new SpatialSeriesManager<HexMapSeries, HexMap>.ChangedEventHandler(SdmChanged);
            _scenario.WSMgr.BMgr.Changed -= new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.ChangedEventHandler(SdmChanged);
        }

        /// <summary>
        /// Shows the validation tooltip for the control under the mouse only when it has tip text;
        /// the tooltip starts inactive.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string tipText = this._vtt.GetToolTip(ctrl);
            if (tipText != "")
            {
                this._vtt.Active = true;
                this._vtt.Show(tipText, ctrl);
            }
        }

        /// <summary>
        /// Hides the tooltip if it is active, then deactivates it again.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (this._vtt.Active)
                this._vtt.Hide(ctrl);
            this._vtt.Active = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Refreshes all four child editors and validates them, without the menu or ContextSwitch
        /// handling of OnEnter.
        /// </summary>
        public void RefreshState()
        {
            this._ppmCtrl.UpdateState();
            this._esCtrl.UpdateState();
            this._sdCtrl.RefreshTreeData();
            this._simParCtrl.UpdateState();
            this.ValidateChildren();
        }

        /// <summary>
        /// Runs when the tab gains focus. The Scenario menu is inserted at position 1 of the main
        /// menu, and the run, save, save-as and close commands are enabled only when the workspace
        /// is valid and no lock is set. Child editors are refreshed and validated with
        /// ContextSwitch raised, and CurrentScenario is pointed at this scenario, which
        /// SaveScenario relies on.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            this.TheBaseForm.MainMenu.Items.Insert(1, _mnuScenario);
            // The MethodResult is cast to bool here, which gives its status.
            bool wsValid = (bool)this._scenario.WSMgr.CurrentWorkspaceIsValid;
            this._runSimulationMenuItem.Enabled = wsValid && !_lockScenario;
            this._saveAsMenuItem.Enabled = wsValid && !_lockScenario;
            this._saveMenuItem.Enabled = wsValid && !_lockScenario;
            this._closeTabMenuItem.Enabled = wsValid && !_lockScenario;

            this.TheScenario.ContextSwitch = true;

            this._ppmCtrl.UpdateState();
            this._esCtrl.UpdateState();
            this._sdCtrl.RefreshTreeData();
            this._simParCtrl.UpdateState();
            this.ValidateChildren();

            // ContextSwitch is lowered before CurrentScenario changes, so it is true only around
            // the refresh and validation.
            this.TheScenario.ContextSwitch = false;
            _scenario.WSMgr.CurrentScenario = _scenario.Name;
            base.OnEnter(e);
        }

        /// <summary>
        /// Removes the Scenario menu, then forces validation of all children with ContextSwitch
        /// raised and lowers it again.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            this.TheBaseForm.MainMenu.Items.Remove(_mnuScenario);
            this.TheScenario.ContextSwitch = true;
            this.ForceCompleteValidation();
            this.TheScenario.ContextSwitch = false;
            base.OnLeave(e);
        }

        /// <summary>
        /// Both tally handlers build ResultsDir/Name/Name plus LogFile.LogFileSuffix and open
        /// TallySelectorDialog on it; they differ only in the action requested.
        /// </summary>
        private void TallyBatchDialogHandler(object sender, EventArgs e)
        {
            string logPath = string.Format("{0}{1}{2}{1}{2}{3}", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar, TheScenario.Name, LogFile.LogFileSuffix);
            TallySelectorDialog dlg = new TallySelectorDialog(TheScenario.WSMgr, TallySelectorDialog.ActionRequest.Batch );
            dlg.SetDataSource(logPath);
            dlg.ShowDialog();
        }

        private void TallyGenerateDialogHandler(object sender, EventArgs e)
        {
            string logPath = string.Format("{0}{1}{2}{1}{2}{3}", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar, TheScenario.Name, LogFile.LogFileSuffix);
            TallySelectorDialog dlg = new TallySelectorDialog(TheScenario.WSMgr, TallySelectorDialog.ActionRequest.Generate );
            dlg.SetDataSource(logPath);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Appends one args element per requested report to the workspace's batch report file,
        /// creating the document with an OutputTransform root when the file does not exist yet.
        /// Each args holds two arg elements: the option string and the log file path.
        /// </summary>
        private void ReportBatchDialogHandler(object sender, EventArgs e)
        {
            string logPath = string.Format("{0}{1}{2}{1}{2}{3}", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar, TheScenario.Name, LogFile.LogFileSuffix);
            ReportSelectorDialog dlg = new ReportSelectorDialog(TheScenario.WSMgr, ReportSelectorDialog.ActionRequest.Batch);
            dlg.SetDataSource(logPath);

            DialogResult result = dlg.ShowDialog();
            if (result != DialogResult.OK)
                return;


            // Determine the current batch report xml to add report parameters to
            string reportBatchFile = this._baseForm.WSMgr.CurrentWorkspace.BatchReportsFileFullName;

            // Load the existing report batch file in which to add entries for each requested report
            // generation, or create new one if it doesn't exist.
            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver stops Load from resolving external references in the file.
            xmlDoc.XmlResolver = null;
            if (File.Exists(reportBatchFile))
            {
                xmlDoc.Load(reportBatchFile);
            }
            else
            {
                XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmlDoc.AppendChild(dec);

                XmlElement root = xmlDoc.CreateElement("OutputTransform");
                xmlDoc.AppendChild(root);
            }

            // Add each report request to the batch xml.
            foreach (ReportParams rp in dlg.ReportParams)
            {
                // Add an args element
                XmlElement xmlArgsElem = xmlDoc.CreateElement("args");
                xmlDoc.DocumentElement.AppendChild(xmlArgsElem);
                XmlElement xmlArgElem = xmlDoc.CreateElement("arg");

                StringBuilder sb = new StringBuilder();
                // The option grammar is -<report>, then :<start> and :<stop> when a step range is
                // used (only :<start> when StartOnly is set), then :true for raw counts, then the
                // quoted population and each quoted trait. For example, report R with steps 5 to
                // 20, raw counts, population Elk and trait Age gives -R:5:20:true:"Elk":"Age". The
                // population is written for the reports that take one.
                sb.AppendFormat("-{0}", rp.SelectedReport);
                if (rp.UseStepRange)
                {
                    sb.AppendFormat(":{0}", rp.StartStep);
                    if (!rp.StartOnly)
                        sb.AppendFormat(":{0}", rp.StopStep);
                }
                if (rp.OutputRawCounts)
                    sb.Append(":true");

                if (rp.PopulationName != "")
                    sb.AppendFormat(":\"{0}\"", rp.PopulationName);

                foreach (string s in rp.SelectedTraits)
                {
                    sb.AppendFormat(":\"{0}\"", s);
                }
                xmlArgElem.InnerText = sb.ToString();
                xmlArgsElem.AppendChild(xmlArgElem);

                // Add an element with the log file path as the value
                XmlElement xmlLogFilePath = xmlDoc.CreateElement("arg");
                xmlLogFilePath.InnerText = rp.LogFileFullName;
                xmlArgsElem.AppendChild(xmlLogFilePath);

                // Prepare the edited xml document to be written out to the batch report file
                XmlTextWriter xw = new XmlTextWriter(reportBatchFile, null);
                xw.Formatting = System.Xml.Formatting.Indented;
                xmlDoc.WriteContentTo(xw);
                xw.Close();
            }
        }

        // Validation of args is handled in SelectReportParameters.Generate_Click
        private void ReportGenerateDialogHandler(object sender, EventArgs e)
        {
            // Log file name: hardcoded. ONLY logs produced with this workspace and scenario
            // may be used for report generation.
            string logPath = string.Format("{0}{1}{2}{1}{2}{3}", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar,  TheScenario.Name, LogFile.LogFileSuffix);
            ReportSelectorDialog dlg = new ReportSelectorDialog(TheScenario.WSMgr, ReportSelectorDialog.ActionRequest.Generate);
            dlg.SetDataSource(logPath);

            DialogResult result = dlg.ShowDialog();
            if ( result != DialogResult.OK ) 
                return;

            // Runs OutputTransformer.exe for one report chosen in the dialog, with the batch
            // file's option grammar plus a leading -output and the quoted log path as the last
            // argument. Example: report R, steps 5 to 20, population P and no raw counts give
            // -output -R:5:20:"P" and the quoted path. Progress lines are parsed by
            // proc_OutputDataReceived.
            System.Diagnostics.Process outputTransformer = null;
            try
            {
                StringBuilder otFullNamePath = new StringBuilder();
                otFullNamePath.Append(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                otFullNamePath.Append(Path.DirectorySeparatorChar);
                otFullNamePath.Append("OutputTransformer.exe");

                StringBuilder otArgs = new StringBuilder();
                otArgs.AppendFormat("-output -{0}", dlg.SelectedReport);
                if (dlg.AllowStepRange)
                {
                    otArgs.AppendFormat(":{0}", dlg.StartStep);
                    if (!dlg.StartOnly)
                        otArgs.AppendFormat(":{0}", dlg.StopStep);
                }
                if (dlg.OutputRawCountData)
                    otArgs.Append(":true");

                if (dlg.PopulationName != "")
                    otArgs.AppendFormat(":\"{0}\"", dlg.PopulationName);

                foreach (string s in dlg.SelectedTraits)
                {
                    otArgs.AppendFormat(":\"{0}\"", s);
                }
                otArgs.Append(" \"");
                otArgs.Append(dlg.LogFileFullName);
                otArgs.Append("\"");

                outputTransformer = new System.Diagnostics.Process();
                outputTransformer.EnableRaisingEvents = true;
                outputTransformer.StartInfo.RedirectStandardError = true;
                outputTransformer.StartInfo.RedirectStandardOutput = true;
                outputTransformer.StartInfo.UseShellExecute = false;
                outputTransformer.StartInfo.CreateNoWindow = true;
                outputTransformer.StartInfo.FileName = otFullNamePath.ToString();
                outputTransformer.StartInfo.Arguments = otArgs.ToString();

                string msg = string.Format("Generating Report {0}", dlg.SelectedReport);

                ProgressDialog progDialog = new ProgressDialog(msg, 0, 0);
                // Registered before Start so early progress lines find the dialog; proc_Exited
                // removes it.
                this._progressDialogs.Add(outputTransformer, progDialog);
                progDialog.Show();

                bool success = outputTransformer.Start();
                outputTransformer.OutputDataReceived += proc_OutputDataReceived;
                outputTransformer.Exited += proc_Exited;

                if (! success)
                {
                    MessageBox.Show("Report generation failed");
                }

                // BeginOutputReadLine starts the asynchronous reads that raise OutputDataReceived;
                // without it no progress lines arrive.
                outputTransformer.BeginOutputReadLine();
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception in report generation", MessageBoxButtons.OK);
            }
        }

      
    
      
        /// <summary>
        /// Works like ReportGenerateDialogHandler except that the population name is written only
        /// when at least one trait is selected, not whenever it is non-empty.
        /// </summary>
        private void StreamNetworkOutputGenerateDialogHandler(object sender, EventArgs e)
        {
            // Log file name: hardcoded. ONLY logs produced with this workspace and scenario
            // may be used for report generation.
            string logPath = string.Format("{0}{1}{2}{1}{2}{3}", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar, TheScenario.Name, LogFile.LogFileSuffix);
            StreamNetworkReportSelectorDialog dlg = new StreamNetworkReportSelectorDialog(TheScenario.WSMgr, StreamNetworkReportSelectorDialog.ActionRequest.Generate);
            dlg.SetDataSource(logPath);

            DialogResult result = dlg.ShowDialog();
            if (result != DialogResult.OK)
                return;

            System.Diagnostics.Process outputTransformer = null;
            try
            {
                StringBuilder otFullNamePath = new StringBuilder();
                otFullNamePath.Append(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                otFullNamePath.Append(Path.DirectorySeparatorChar);
                otFullNamePath.Append("OutputTransformer.exe");

                StringBuilder otArgs = new StringBuilder();
                otArgs.AppendFormat("-output -{0}", dlg.SelectedReport);
                if (dlg.AllowStepRange)
                {
                    otArgs.AppendFormat(":{0}", dlg.StartStep);
                    if (!dlg.StartOnly)
                        otArgs.AppendFormat(":{0}", dlg.StopStep);
                }
                if (dlg.OutputRawCountData)
                    otArgs.Append(":true");

                // Example: population P with traits T1 and T2 appends :"P":"T1":"T2"; with no
                // traits neither the population nor any trait is written.
                if (dlg.SelectedTraits.Count > 0)
                    otArgs.AppendFormat(":\"{0}\"", dlg.PopulationName);

                foreach (string s in dlg.SelectedTraits)
                {
                    otArgs.AppendFormat(":\"{0}\"", s);
                }
                otArgs.Append(" \"");
                otArgs.Append(dlg.LogFileFullName);
                otArgs.Append("\"");

                outputTransformer = new System.Diagnostics.Process();
                outputTransformer.EnableRaisingEvents = true;
                outputTransformer.StartInfo.RedirectStandardError = true;
                outputTransformer.StartInfo.RedirectStandardOutput = true;
                outputTransformer.StartInfo.UseShellExecute = false;
                outputTransformer.StartInfo.CreateNoWindow = true;
                outputTransformer.StartInfo.FileName = otFullNamePath.ToString();
                outputTransformer.StartInfo.Arguments = otArgs.ToString();

                string msg = string.Format("Generating Report {0}", dlg.SelectedReport);

                ProgressDialog progDialog = new ProgressDialog(msg, 0, 0);
                this._progressDialogs.Add(outputTransformer, progDialog);
                progDialog.Show();

                bool success = outputTransformer.Start();
                outputTransformer.OutputDataReceived += proc_OutputDataReceived;
                outputTransformer.Exited += proc_Exited;

                if (!success)
                {
                    MessageBox.Show("Report generation failed");
                }

                outputTransformer.BeginOutputReadLine();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception in report generation", MessageBoxButtons.OK);
            }
        }
    
          
        /// <summary>
        /// Writes stream network report requests to the same batch report file as the terrestrial
        /// batch handler, using the traits-only population rule; the document is written without
        /// indented formatting.
        /// </summary>
        private void StreamNetworkOutputBatchDialogHandler(object sender, EventArgs e)
        {
            string logPath = string.Format("{0}{1}{2}{1}{2}{3}", TheScenario.WSMgr.CurrentWorkspace.ResultsDir, Path.DirectorySeparatorChar, TheScenario.Name, LogFile.LogFileSuffix);
            StreamNetworkReportSelectorDialog dlg = new StreamNetworkReportSelectorDialog(TheScenario.WSMgr, StreamNetworkReportSelectorDialog.ActionRequest.Batch);
            dlg.SetDataSource(logPath);

            DialogResult result = dlg.ShowDialog();
            if (result != DialogResult.OK)
                return;


            // Determine the current batch report xml to add report parameters to
            string reportBatchFile = this._baseForm.WSMgr.CurrentWorkspace.BatchReportsFileFullName;

            // Load the existing report batch file in which to add entries for each requested report
            // generation, or create new one if it doesn't exist.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            if (File.Exists(reportBatchFile))
            {
                xmlDoc.Load(reportBatchFile);
            }
            else
            {
                XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmlDoc.AppendChild(dec);

                XmlElement root = xmlDoc.CreateElement("OutputTransform");
                xmlDoc.AppendChild(root);
            }

            // Add each report request to the batch xml.
            foreach (StreamReportParams rp in dlg.StreamReportParams)
            {
                // Add an args element
                XmlElement xmlArgsElem = xmlDoc.CreateElement("args");
                xmlDoc.DocumentElement.AppendChild(xmlArgsElem);
                XmlElement xmlArgElem = xmlDoc.CreateElement("arg");

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("-{0}", rp.SelectedReport);
                if (rp.UseStepRange)
                {
                    sb.AppendFormat(":{0}", rp.StartStep);
                    if (!rp.StartOnly)
                        sb.AppendFormat(":{0}", rp.StopStep);
                }
                if (rp.OutputRawCounts)
                    sb.Append(":true");

                if (rp.SelectedTraits.Count > 0)
                    sb.AppendFormat(":\"{0}\"", rp.PopulationName);

                foreach (string s in rp.SelectedTraits)
                {
                    sb.AppendFormat(":\"{0}\"", s);
                }
                xmlArgElem.InnerText = sb.ToString();
                xmlArgsElem.AppendChild(xmlArgElem);

                // Add an element with the log file path as the value
                XmlElement xmlLogFilePath = xmlDoc.CreateElement("arg");
                xmlLogFilePath.InnerText = rp.LogFileFullName;
                xmlArgsElem.AppendChild(xmlLogFilePath);

                // Prepare the edited xml document to be written out to the batch report file
                XmlTextWriter xw = new XmlTextWriter(reportBatchFile, null);
                xmlDoc.WriteContentTo(xw);
                xw.Close();
            }
        }


        /// <summary>
        /// Combines the per-replicate logs under ResultsDir/Name into one file.
        /// </summary>
        private void GenerateCombinedLogFileHandler(object sender, EventArgs e)
        {
            string logPath = string.Format("{0}{1}{2}", TheScenario.WSMgr.CurrentWorkspace.ResultsDir.FullName, Path.DirectorySeparatorChar, TheScenario.Name);
            CombineLogFiles(logPath);
        }

        //For command line usage 
        public static void CombineLogFiles(string logFile)
        {
            // Combines every .log file one level below the given folder into <folder>/<folder
            // name>-[all].log. Files placed directly in the folder are not read, so the combined
            // file is not picked up again on a later run. A missing folder does nothing; a folder
            // with no such files prints a message to the console.
            if ((Directory.Exists(logFile)))
            {
                var filesInDirs = new List<string>();
                DirectoryInfo nameAll = new DirectoryInfo(logFile);
                // Subdirectories and their files are taken in the order the file system returns
                // them, and that order sets the replicate numbers below.
                var subDirs = nameAll.GetDirectories();
                foreach (var dir in subDirs)
                {
                    var filesInSubDir = dir.GetFiles();

                    foreach (var f in filesInSubDir)
                    {
                        if (Path.GetExtension(f.FullName) == ".log")
                        {
                            filesInDirs.Add(f.FullName);
                        }
                    }
                }

                //Verify that log file exists before proceeding
                if (filesInDirs.Count < 1)
                {
                    Console.WriteLine(string.Format("File {0} does not exist.", logFile));
                    return;
                }

                //creating files
                using (FileStream combinedLogFile = File.Create(string.Format("{0}{1}{2}-[all].log", logFile, Path.DirectorySeparatorChar, nameAll.Name)))
                using (StreamWriter wCombinedLog = new StreamWriter(combinedLogFile))
                {
                    //getting file size
                    ulong totalFilesSize = 0;
                    foreach (var filepath in filesInDirs)
                    {
                        // Sums the byte lengths of all inputs, the denominator for the percentage.
                        var fileInfo = new FileStream(filepath, FileMode.Open);
                        totalFilesSize += (ulong)fileInfo.Length;
                        fileInfo.Close();
                    }

                    ulong currentTotal = 0;
                    using (ProgressDialog progress = new ProgressDialog("Combining Log Files", 0, 100))
                    {
                        progress.Show();
                        // True only while reading the first file, so its # header lines are copied
                        // and later files' headers are skipped.
                        bool fileHeaderWritten = true;
                        string line;
                        //Start combining

                        int rep = 1; //current replicate

                        foreach (var filePath in filesInDirs)
                        {
                            using (StreamReader rCurrentLog = new StreamReader(filePath))
                            {
                                while (!rCurrentLog.EndOfStream)
                                {
                                    line = rCurrentLog.ReadLine();
                                    // Progress counts characters per line without line endings, so
                                    // the percentage approaches 100 without reaching it exactly.
                                    // Example: 500 of 2000 bytes read gives 25.
                                    currentTotal += (ulong)line.Length;
                                    progress.SetValue(100, (uint)(((double)currentTotal / (double)totalFilesSize) * 100));

                                    // Data lines are always written; lines starting with # are
                                    // written only from the first file.
                                    if ( fileHeaderWritten || ! line.StartsWith("#")) 
                                    {
                                        if (!line.StartsWith("#"))
                                        {
                                            //Change values
                                            
                                            string[] items = line.Split(',');
                                            // For these record types field 1 is replaced by the
                                            // file's 1-based position, so a BTH row from the third
                                            // file becomes BTH,3,... whatever its original value.
                                            if (items[0] == "STP" || items[0] == "EVR" ||
                                                items[0] == "MOV" || items[0] == "EMV" ||
                                                items[0] == "CIN" || items[0] == "CEN" ||
                                                items[0] == "RGD" || items[0] == "BTH" ||
                                                items[0] == "DTH" || items[0] == "DSP" ||
                                                items[0] == "EXP" || items[0] == "BAR" ||
                                                items[0] == "MXI" || items[0] == "FLD" || items[0] == "SVD" || items[0] == "FCD" ||
                                                items[0] == "IND" || items[0] == "SGA" ||
                                                items[0] == "MUT" || items[0] == "GEN" || items[0] == "END"
                                                )
                                            {

                                                items[1] = rep.ToString();
                                            }

                                            // The line is rejoined with commas; other record types
                                            // come back unchanged.
                                            StringBuilder newVal = new StringBuilder();
                                            newVal.Append(items[0]);
                                            for (int i = 1; i < items.Length; i++)
                                            {
                                                newVal.Append(',');
                                                newVal.Append(items[i]);
                                            }
                                            line = newVal.ToString();
                                        }
                                        else if (line.StartsWith("# POP,"))
                                        {
                                            // The # POP, header's field 1 becomes the number of
                                            // combined files, for example 5 for five logs.
                                            string[] items = line.Split(',');
                                            items[1] = filesInDirs.Count.ToString();
                                            StringBuilder newVal = new StringBuilder();
                                            newVal.Append(items[0]);
                                            for (int i = 1; i < items.Length; i++)
                                            {
                                                newVal.Append(',');
                                                newVal.Append(items[i]);
                                            }
                                            line = newVal.ToString();
                                        }


                                        //write log file
                                        wCombinedLog.WriteLine(line);

                                    }
                                }

                                // rep advances once per file, after the whole file has been read.
                                rep++;
                                fileHeaderWritten = false;
                            }

                        }

                        progress.Close();
                        wCombinedLog.Close();
                        combinedLogFile.Close();
                    }
                }
            }
        }
        
        /// <summary>
        /// Closes and forgets the progress dialog of a finished tracked process; Exited fires only
        /// for processes with EnableRaisingEvents set, and untracked processes are ignored.
        /// </summary>
        private void proc_Exited(object sender, EventArgs e)
        {
            System.Diagnostics.Process proc = sender as System.Diagnostics.Process;
            if (proc != null && _progressDialogs.ContainsKey(proc))
            {
                _progressDialogs[proc].CloseDialog();
                _progressDialogs.Remove(proc);
            }
        }
	}
}
