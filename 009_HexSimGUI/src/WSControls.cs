/*
 * Shows the workspace's scenarios and spatial data side by side and handles the scenario list's
 * load, save and delete requests. The constructor wires the list's events to the handlers here.
 * Initialize must run once the control sits on a BaseForm, because it hands the form's workspace
 * manager to both child views and subscribes to three managers' Changed events. Each handler acts
 * through TheBaseForm and its WSMgr, working on tabs, the Scenarios map and files on disk, then
 * refreshes the list. A manager change refreshes both views.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;
using SpatialGraphics;

namespace HexSimGUI
{
	/// <summary>
	/// Summary description for WSControls.
	/// </summary>
	public class WSControls : System.Windows.Forms.UserControl, IHaveBaseForm
	{
		private System.Windows.Forms.TableLayoutPanel _tlp;
		private System.Windows.Forms.GroupBox _gbxSpatialData;
        private GroupBox _gbxScenarios;
		private ScenarioListCtrl _scenarioListCtrl;
        /// <summary>
        /// Its designer Name is "_spatialCtrl", not the field name, so any lookup by control name
        /// must use that string.
        /// </summary>
        private WSSpatialDataTreeView _sdCtrl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only direct children are set, and that is the layout panel alone; its group boxes and
		/// views follow its Enabled state.
		/// </summary>
		public bool FullyEnabled { set { foreach(Control c in Controls) { c.Enabled = value; } } }
        /// <summary>
        /// Null while the control has no parent form; a parent form that is not a BaseForm makes
        /// the cast throw.
        /// </summary>
        public BaseForm TheBaseForm { get { return (BaseForm) ParentForm; } }

		public WSControls()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Passing this control lets the tree view reach the base form later through
            // TheBaseForm, since no parent form exists during construction.
            _sdCtrl.BaseFormSource = this;
            _scenarioListCtrl.LoadScenario += DoLoadScenario;
            _scenarioListCtrl.SaveScenario += DoSaveScenario;
            _scenarioListCtrl.DeleteScenario += DoDeleteScenario;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._gbxSpatialData = new System.Windows.Forms.GroupBox();
            this._gbxScenarios = new System.Windows.Forms.GroupBox();
            this._scenarioListCtrl = new HexSimGUI.ScenarioListCtrl();
            this._sdCtrl = new HexSimGUI.WSSpatialDataTreeView();
            this._tlp.SuspendLayout();
            this._gbxSpatialData.SuspendLayout();
            this._gbxScenarios.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 2;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.Controls.Add(this._gbxSpatialData, 0, 0);
            this._tlp.Controls.Add(this._gbxScenarios, 0, 0);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 1;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.Size = new System.Drawing.Size(620, 300);
            this._tlp.TabIndex = 11;
            // 
            // _gbxSpatialData
            // 
            this._gbxSpatialData.Controls.Add(this._sdCtrl);
            this._gbxSpatialData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbxSpatialData.Location = new System.Drawing.Point(313, 3);
            this._gbxSpatialData.Name = "_gbxSpatialData";
            this._gbxSpatialData.Size = new System.Drawing.Size(304, 294);
            this._gbxSpatialData.TabIndex = 0;
            this._gbxSpatialData.TabStop = false;
            this._gbxSpatialData.Text = "Workspace Spatial Data";
            // 
            // _gbxScenarios
            // 
            this._gbxScenarios.Controls.Add(this._scenarioListCtrl);
            this._gbxScenarios.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbxScenarios.Location = new System.Drawing.Point(3, 3);
            this._gbxScenarios.Name = "_gbxScenarios";
            this._gbxScenarios.Size = new System.Drawing.Size(304, 294);
            this._gbxScenarios.TabIndex = 1;
            this._gbxScenarios.TabStop = false;
            this._gbxScenarios.Text = "Workspace Scenarios";
            // 
            // _scenarioListCtrl
            // 
            this._scenarioListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._scenarioListCtrl.Location = new System.Drawing.Point(3, 16);
            this._scenarioListCtrl.Name = "_scenarioListCtrl";
            this._scenarioListCtrl.Size = new System.Drawing.Size(298, 275);
            this._scenarioListCtrl.TabIndex = 0;
            // 
            // _sdCtrl
            // 
            this._sdCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._sdCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._sdCtrl.ImageIndex = 0;
            this._sdCtrl.Location = new System.Drawing.Point(3, 16);
            this._sdCtrl.Name = "_spatialCtrl";
            this._sdCtrl.SelectedImageIndex = 0;
            this._sdCtrl.Size = new System.Drawing.Size(298, 275);
            this._sdCtrl.TabIndex = 0;
            // 
            // WSControls
            // 
            this.Controls.Add(this._tlp);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "WSControls";
            this.Size = new System.Drawing.Size(620, 300);
            this._tlp.ResumeLayout(false);
            this._gbxSpatialData.ResumeLayout(false);
            this._gbxScenarios.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Must run after the control is placed on a BaseForm. Calling it again subscribes
        /// SdmChanged a second time, so it is a one-time step.
        /// </summary>
        public void Initialize()
        {
            _sdCtrl.WSMgr = TheBaseForm.WSMgr;
            _scenarioListCtrl.SetDataSource(TheBaseForm);
			TheBaseForm.WSMgr.HMMgr.Changed += SdmChanged;
			TheBaseForm.WSMgr.BMgr.Changed += SdmChanged;
			TheBaseForm.WSMgr.SNMgr.Changed += SdmChanged;
        }

        public void UpdateScenariosView() { _scenarioListCtrl.UpdateState(); }
        public void UpdateSpatialDataView() { _sdCtrl.RefreshTreeData(); }

        private void DoLoadScenario(string xmlFullName)
        {
            string scenarioName = Path.GetFileNameWithoutExtension(xmlFullName);
            // An already open scenario is only brought to the front, and no second tab is created.
            if (TheBaseForm.WSMgr.OpenScenarios.Contains(scenarioName)) { TheBaseForm.SetSelectedTab(scenarioName); return; }
            // A name absent from the Scenarios map is reported as a parse failure, and nothing is
            // opened.
            if (!TheBaseForm.WSMgr.Scenarios.ContainsKey(scenarioName)) { MessageBox.Show("Scenario failed to parse", "Cannot Load Scenario", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
            // Order: add the tab, mark the scenario current, then select it by name.
            TheBaseForm.AddScenarioTab(TheBaseForm.WSMgr.Scenarios[scenarioName]);
            TheBaseForm.WSMgr.CurrentScenario = scenarioName;
            TheBaseForm.SetSelectedTab(scenarioName);
        }

        private void DoSaveScenario(Scenario scenario)
        {
            string saveFile = null;
            try
            {
                MethodResult isValid = TheBaseForm.WSMgr.CurrentWorkspaceIsValid;
                // This early return, and the one for a cancelled dialog, leave the method before
                // UpdateScenariosView runs.
                if (!isValid) { MessageBox.Show(isValid.Text, "Cannot Save Scenario", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                WorkspaceInfo workspace = TheBaseForm.WSMgr.CurrentWorkspace;
                FileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = workspace.ScenariosDir.FullName;
                dialog.Title = "Specify Scenario File Name";
                dialog.Filter = "Scenario files (*.xml)|*.xml";
                // A null scenario name gives an empty suggested file name.
                dialog.FileName = scenario.Name ?? "";
                DialogResult r = dialog.ShowDialog();
                if (r != DialogResult.OK) return;
                saveFile = dialog.FileName;
                scenario.Save(dialog.FileName);
				// Removes the saved path with a tilde appended. File.Delete does not throw when
				// that file is absent.
				File.Delete(string.Format("{0}~", saveFile));
                // A copy written among the workspace's scenarios is listed at once, as reopening
                // the workspace would list it.
                string copyName = Path.GetFileNameWithoutExtension(saveFile);
                // Trimming makes both sides lack a trailing separator. For example, ScenariosDir
                // "C:\ws\Scenarios\" becomes "C:\ws\Scenarios", which matches GetDirectoryName of
                // "C:\ws\Scenarios\Elk.xml". The comparison is case-sensitive, and an existing map
                // entry is left untouched.
                if (Path.GetDirectoryName(Path.GetFullPath(saveFile)) == workspace.ScenariosDir.FullName.TrimEnd(Path.DirectorySeparatorChar)
                    && Scenario.IsScenarioFile(saveFile) && !TheBaseForm.WSMgr.Scenarios.ContainsKey(copyName))
                    TheBaseForm.WSMgr.Scenarios.Add(copyName, new Scenario(saveFile, TheBaseForm.WSMgr));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Save Scenario Failed, scenario not saved", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A failure after the dialog deletes the chosen file, including one that Save
                // already wrote. A failure before the dialog deletes nothing.
                if (saveFile != null) File.Delete(saveFile);
            }
            UpdateScenariosView();
        }

        private void DoDeleteScenario(string scenarioName)
        {
            // A null, empty or unknown name returns at once, without refreshing the list.
            if ((scenarioName ?? "") == "" || !TheBaseForm.WSMgr.Scenarios.ContainsKey(scenarioName)) return;
            try
            {
                DestroyScenarioDialog dialog = new DestroyScenarioDialog(scenarioName);
                DialogResult r = dialog.ShowDialog();
                bool removeScenario = dialog.RemoveScenario;
                bool removeResults = dialog.RemoveResults;
                // Cancel returns before any removal and also skips the refresh.
                if (r != DialogResult.OK) return;
                Scenario s = TheBaseForm.WSMgr.Scenarios[scenarioName];
                if (removeScenario)
                {
                    // The tab and the map entry go first. Then the XML and tmp files are removed,
                    // each only if it exists.
                    TheBaseForm.RemoveScenarioTab(scenarioName);
                    TheBaseForm.WSMgr.Scenarios.Remove(scenarioName);
                    string sxml = s.XmlFullName;
					if (File.Exists(sxml)) Interop.RemoveFile(sxml, false);
                    string stmp = s.TmpFullName;
					if (File.Exists(stmp)) Interop.RemoveFile(stmp, false);
                }
                if (removeResults)
                {
                    // For ResultsDir "D:\ws\Results" and scenario "Elk", this gives
                    // "D:\ws\Results\Elk".
                    string rfolder = string.Format("{0}{1}{2}", s.WSMgr.CurrentWorkspace.ResultsDir.FullName, Path.DirectorySeparatorChar, s.Name);
                    if (Directory.Exists(rfolder)) Interop.RemoveDirectory(rfolder, false, true);
                    string modelMask = string.Format("{0}*", s.Name);
                    // The mask "Elk*" also matches folders such as "Elk2". This listing is taken
                    // after the exact-name folder has been removed.
                    DirectoryInfo[] mFolders = s.WSMgr.CurrentWorkspace.ResultsDir.GetDirectories(modelMask);
                    foreach (DirectoryInfo mFolder in mFolders)
                    {
                        FileInfo[] logFiles = mFolder.GetFiles("*.log");
                        bool found = false;
                        // A folder is removed only if it holds a log whose base name equals the
                        // scenario name, case-sensitively. "Elk2" holding "Elk.log" is removed;
                        // holding only "Elk2.log", it stays.
                        foreach (FileInfo logFile in logFiles) if (Path.GetFileNameWithoutExtension(logFile.Name) == s.Name) found = true;
                        if (found) Interop.RemoveDirectory(mFolder.FullName, false, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Delete Scenario Data Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            UpdateScenariosView();
        }

        void SdmChanged(object sender, EventArgs e)
        {
			// Both views are rebuilt, whichever of the three managers raised the event.
			_sdCtrl.RefreshTreeData();
			_scenarioListCtrl.UpdateState();
            // A missing base form or a null grid path gives an empty path, and the last step is
            // then skipped.
            string gridPath = TheBaseForm == null ? "" : (TheBaseForm.WSMgr.Grid.PathName ?? "");
            if (gridPath != "") new WorkspaceInfo(Path.GetDirectoryName(gridPath));
        }

        protected override void OnLoad(EventArgs e)
        { 
            base.OnLoad(e); 
        }

        protected override void OnEnter(EventArgs e)
        {
            // Focus entering this control clears the current scenario name.
            TheBaseForm.WSMgr.CurrentScenario = "";
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }
	}
}
