/*
 * Shows the workspace's scenarios in a list box sorted by scenario name, with _names mapping each
 * row back to its scenario key. SetDataSource supplies the owning form; until it is called the
 * list is empty and every button is disabled. Open, Save As and Delete resolve the selected name
 * and raise an event, and do nothing when no row is selected or no handler is attached. New does
 * not raise an event: it builds and registers the scenario itself, adds and selects its tab, then
 * rebuilds the list. UpdateState rebuilds both the rows and the button states.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Lists the workspace scenarios, by display name ("* name" when loaded from a snapshot).
    /// Open, Save As and Delete are passed on through events to the workspace panel, which does
    /// the work; New creates a scenario and opens its tab.
    /// </summary>
    public class ScenarioListCtrl : UserControl
    {
        private ListBox _lbxScenarios;
        private FlowLayoutPanel _flpButtons;
        private Button _btnOpen;
        private Button _btnNew;
        private Button _btnSaveAs;
        private Button _btnDelete;

        /// <summary>
        /// Null until SetDataSource; while null the buttons that dereference it stay disabled, and
        /// a double-click finds no selected name.
        /// </summary>
        private BaseForm _baseForm;
        // Scenario names in list order; the list box shows their display names.
        private List<string> _names;

        /// <summary>
        /// Open passes the scenario's file path, Save As the scenario object, and Delete only its
        /// name.
        /// </summary>
        public delegate void LoadScenarioEventHandler(string xmlFullName);
        public delegate void SaveScenarioEventHandler(Scenario scenario);
        public delegate void DeleteScenarioEventHandler(string scenarioName);

        /// <summary>Open the scenario file in a tab.</summary>
        public event LoadScenarioEventHandler LoadScenario;
        /// <summary>Save a copy of the scenario under a file name the user chooses.</summary>
        public event SaveScenarioEventHandler SaveScenario;
        /// <summary>Delete the scenario and/or its results.</summary>
        public event DeleteScenarioEventHandler DeleteScenario;

        public ScenarioListCtrl()
        {
            _names = new List<string>();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._lbxScenarios = new ListBox();
            this._flpButtons = new FlowLayoutPanel();
            this._btnOpen = new Button();
            this._btnNew = new Button();
            this._btnSaveAs = new Button();
            this._btnDelete = new Button();
            this._flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbxScenarios
            // 
            this._lbxScenarios.Dock = DockStyle.Fill;
            this._lbxScenarios.IntegralHeight = false;
            this._lbxScenarios.Name = "_lbxScenarios";
            this._lbxScenarios.TabIndex = 0;
            this._lbxScenarios.SelectedIndexChanged += new EventHandler(this._lbxScenarios_SelectedIndexChanged);
            this._lbxScenarios.DoubleClick += new EventHandler(this.OpenScenarioHandler);
            // 
            // _flpButtons
            // 
            this._flpButtons.AutoSize = true;
            this._flpButtons.Controls.Add(this._btnOpen);
            this._flpButtons.Controls.Add(this._btnNew);
            this._flpButtons.Controls.Add(this._btnSaveAs);
            this._flpButtons.Controls.Add(this._btnDelete);
            this._flpButtons.Dock = DockStyle.Bottom;
            this._flpButtons.Name = "_flpButtons";
            this._flpButtons.TabIndex = 1;
            // 
            // _btnOpen
            // 
            this._btnOpen.Name = "_btnOpen";
            this._btnOpen.Size = new Size(66, 23);
            this._btnOpen.Text = "Open";
            this._btnOpen.Click += new EventHandler(this.OpenScenarioHandler);
            // 
            // _btnNew
            // 
            this._btnNew.Name = "_btnNew";
            this._btnNew.Size = new Size(66, 23);
            this._btnNew.Text = "New";
            this._btnNew.Click += new EventHandler(this.NewScenarioHandler);
            // 
            // _btnSaveAs
            // 
            this._btnSaveAs.Name = "_btnSaveAs";
            this._btnSaveAs.Size = new Size(66, 23);
            this._btnSaveAs.Text = "Save As";
            this._btnSaveAs.Click += new EventHandler(this.SaveScenarioAsHandler);
            // 
            // _btnDelete
            // 
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new Size(66, 23);
            this._btnDelete.Text = "Delete";
            this._btnDelete.Click += new EventHandler(this.DeleteScenarioHandler);
            // 
            // ScenarioListCtrl
            // 
            this.Controls.Add(this._lbxScenarios);
            this.Controls.Add(this._flpButtons);
            this.Name = "ScenarioListCtrl";
            this.Size = new Size(298, 275);
            this._flpButtons.ResumeLayout(false);
            this._flpButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void SetDataSource(BaseForm baseForm)
        {
            _baseForm = baseForm;
            UpdateState();
        }

        /// <summary>
        /// Rebuilds the list from WSMgr.Scenarios in name order and keeps the selected name.
        /// </summary>
        public void UpdateState()
        {
            // Captured by name before clearing, because rebuilding shifts row indexes; a name that
            // no longer exists gives IndexOf -1, which leaves no row selected.
            string selected = SelectedScenarioName;
            _names.Clear();
            _lbxScenarios.BeginUpdate();
            _lbxScenarios.Items.Clear();
            if (_baseForm != null && _baseForm.WSMgr.Scenarios != null)
            {
                // Row i shows the display name of _names[i], so any change to one list must keep
                // the other in step; keys "B","A" become rows for "A" then "B".
                _names.AddRange(_baseForm.WSMgr.Scenarios.Keys);
                _names.Sort();
                foreach (string name in _names)
                    _lbxScenarios.Items.Add(_baseForm.WSMgr.Scenarios[name].DisplayName);
            }
            _lbxScenarios.SelectedIndex = _names.IndexOf(selected);
            _lbxScenarios.EndUpdate();
            UpdateButtons();
        }

        private string SelectedScenarioName
        {
            get
            {
                int idx = _lbxScenarios.SelectedIndex;
                // "" is the no-selection value the buttons and handlers test for.
                return (idx >= 0 && idx < _names.Count) ? _names[idx] : "";
            }
        }

        private void UpdateButtons()
        {
            // New needs only a valid workspace; the other three also need a selected row.
            bool wsValid = _baseForm != null && (bool)_baseForm.WSMgr.CurrentWorkspaceIsValid;
            bool hasSelection = SelectedScenarioName != "";
            _btnNew.Enabled = wsValid;
            _btnOpen.Enabled = wsValid && hasSelection;
            _btnSaveAs.Enabled = wsValid && hasSelection;
            _btnDelete.Enabled = wsValid && hasSelection;
        }

        private void _lbxScenarios_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void OpenScenarioHandler(object sender, EventArgs e)
        {
            string name = SelectedScenarioName;
            if (name == "" || LoadScenario == null)
                return;
            // The handler receives the file path, not the scenario name.
            LoadScenario(_baseForm.WSMgr.Scenarios[name].XmlFullName);
        }

        /// <summary>
        /// The new scenario takes the workspace's next free "New Scenario" name and opens in its
        /// own tab; it is written to disk when the user saves it.
        /// </summary>
        private void NewScenarioHandler(object sender, EventArgs e)
        {
            WorkspaceManager wsm = _baseForm.WSMgr;
            string name = wsm.GetUniqueNewScenarioName();
            // "" here means the workspace could offer no free name, so nothing is created.
            if (name == "")
            {
                MessageBox.Show("No new scenario name is available.", "Cannot Create Scenario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Scenario scenario = new Scenario(wsm);
            scenario.Name = name;
            // The scenario is registered before its tab is added and before it becomes current, so
            // both later steps can find it by name.
            wsm.Scenarios.Add(name, scenario);
            _baseForm.AddScenarioTab(scenario);
            wsm.CurrentScenario = name;
            _baseForm.SetSelectedTab(name);
            // Runs last so the new name appears; the list keeps the earlier selection rather than
            // selecting the new scenario.
            UpdateState();
        }

        private void SaveScenarioAsHandler(object sender, EventArgs e)
        {
            string name = SelectedScenarioName;
            if (name == "" || SaveScenario == null)
                return;
            SaveScenario(_baseForm.WSMgr.Scenarios[name]);
        }

        private void DeleteScenarioHandler(object sender, EventArgs e)
        {
            string name = SelectedScenarioName;
            if (name == "" || DeleteScenario == null)
                return;
            DeleteScenario(name);
        }
    }
}
