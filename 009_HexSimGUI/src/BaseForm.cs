using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// The main window. Its first tab holds the workspace panel, and every other tab holds one
    /// open scenario, keyed by the page Name, which is the scenario name. A scenario tab puts its
    /// own Scenario menu at position 1 of MainMenu while it has focus.
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// Read from the program's folder at start. The preferences are looked up by xpath and
        /// give the element text, for example &lt;aquatic&gt;&lt;use&gt;true&lt;/use&gt;&lt;/aquatic&gt;.
        /// </summary>
        private const string PREFERENCES_FILE_NAME = "HexSimPreferences.xml";
        private const string TITLE = "HexSim";

        private MenuStrip _mainMenu;
        private ToolStripMenuItem _mnuFile;
        private ToolStripMenuItem _newWorkspaceMenuItem;
        private ToolStripMenuItem _newNetworkWorkspaceMenuItem;
        private ToolStripMenuItem _openWorkspaceMenuItem;
        private ToolStripMenuItem _exitMenuItem;
        private TabControlPlus _tabs;
        private TabPage _wsPage;
        private WSControls _wsCtrls;

        private WorkspaceManager _wsMgr;
        private GridViewManager _gvMgr;

        public WorkspaceManager WSMgr
        {
            get { return _wsMgr; }
        }

        public WSControls WSCtrls
        {
            get { return _wsCtrls; }
        }

        public GridViewManager GVMgr
        {
            get { return _gvMgr; }
        }

        /// <summary>
        /// Index 0 is the File menu; scenario tabs insert their menu at index 1.
        /// </summary>
        public MenuStrip MainMenu
        {
            get { return _mainMenu; }
        }

        public BaseForm(WorkspaceManager wsMgr)
        {
            _wsMgr = wsMgr;
            // Preferences are in place before any scenario tab reads them.
            LoadPreferences();
            InitializeComponent();
            _gvMgr = new GridViewManager();
            // Setting SDMgr subscribes the viewer manager to the workspace's series managers.
            _gvMgr.SDMgr = _wsMgr;
            _tabs.HideTabButton(_wsPage);
            // The panel reads this form through its ParentForm, so it is initialized only after
            // InitializeComponent has placed it here. The managers it subscribes to survive every
            // SetWorkspace, so once is enough.
            _wsCtrls.Initialize();
            UpdateTitle();
        }

        private void InitializeComponent()
        {
            this._mainMenu = new MenuStrip();
            this._mnuFile = new ToolStripMenuItem("File");
            this._newWorkspaceMenuItem = new ToolStripMenuItem("New Workspace", null, NewWorkspaceHandler);
            this._newNetworkWorkspaceMenuItem = new ToolStripMenuItem("New Network Workspace", null, NewNetworkWorkspaceHandler);
            this._openWorkspaceMenuItem = new ToolStripMenuItem("Open Workspace", null, OpenWorkspaceHandler);
            this._exitMenuItem = new ToolStripMenuItem("Exit", null, ExitHandler);
            this._tabs = new TabControlPlus();
            this._wsPage = new TabPage();
            this._wsCtrls = new WSControls();
            this._mainMenu.SuspendLayout();
            this._tabs.SuspendLayout();
            this._wsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainMenu
            // 
            this._mnuFile.DropDownItems.Add(this._newWorkspaceMenuItem);
            this._mnuFile.DropDownItems.Add(this._newNetworkWorkspaceMenuItem);
            this._mnuFile.DropDownItems.Add(this._openWorkspaceMenuItem);
            this._mnuFile.DropDownItems.Add(new ToolStripSeparator());
            this._mnuFile.DropDownItems.Add(this._exitMenuItem);
            this._mainMenu.Items.Add(this._mnuFile);
            this._mainMenu.Name = "_mainMenu";
            // 
            // _wsCtrls
            // 
            this._wsCtrls.Dock = DockStyle.Fill;
            this._wsCtrls.Name = "_wsCtrls";
            // 
            // _wsPage
            // 
            this._wsPage.Controls.Add(this._wsCtrls);
            this._wsPage.Name = "_wsPage";
            this._wsPage.Text = "Workspace";
            // 
            // _tabs
            // 
            this._tabs.Controls.Add(this._wsPage);
            this._tabs.Dock = DockStyle.Fill;
            this._tabs.Name = "_tabs";
            this._tabs.SelectedIndexChanged += new EventHandler(this._tabs_SelectedIndexChanged);
            this._tabs.TabButtonClicked += new TabControlPlus.TabButtonClickedEventHandler(this._tabs_TabButtonClicked);
            // 
            // BaseForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this._tabs);
            this.Controls.Add(this._mainMenu);
            this.MainMenuStrip = this._mainMenu;
            this.Name = "BaseForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = TITLE;
            this.FormClosing += new FormClosingEventHandler(this.BaseForm_FormClosing);
            this._mainMenu.ResumeLayout(false);
            this._mainMenu.PerformLayout();
            this._wsPage.ResumeLayout(false);
            this._tabs.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Preferences

        /// <summary>
        /// Returns "" when the preference is absent.
        /// </summary>
        public static string GetPreference(string xpath)
        {
            return Preferences.GetPreference(xpath);
        }

        /// <summary>
        /// Returns the element text, or null when the preference is absent.
        /// </summary>
        public static string GetPreferenceElement(string xpath)
        {
            XmlElement element = Preferences.GetPreferenceElement(xpath);
            return (element == null) ? null : element.InnerText;
        }

        private void LoadPreferences()
        {
            string fullName = string.Format("{0}{1}{2}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.DirectorySeparatorChar, PREFERENCES_FILE_NAME);
            // Without the file every preference reads as "".
            if (!File.Exists(fullName))
                return;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fullName);
                Preferences.ThePreferences = doc.DocumentElement;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Cannot read preferences file \"{0}\".\n{1}", fullName, ex.Message), "Preferences Not Loaded", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion Preferences

        #region Scenario tabs

        /// <summary>
        /// Opens a tab for the scenario and records it in WSMgr.OpenScenarios. The ScenarioCtrl is
        /// the page's only child, because it finds its page through Parent.
        /// </summary>
        public void AddScenarioTab(Scenario scenario)
        {
            TabPage page = new TabPage();
            page.Name = scenario.Name;
            ScenarioCtrl ctrl = new ScenarioCtrl(scenario, this);
            ctrl.Dock = DockStyle.Fill;
            page.Controls.Add(ctrl);
            _tabs.TabPages.Add(page);
            SetScenarioTabName(scenario, page);
            if (!_wsMgr.OpenScenarios.Contains(scenario.Name))
                _wsMgr.OpenScenarios.Add(scenario.Name);
        }

        /// <summary>
        /// Returns the scenario page whose Name is scenarioName, or null.
        /// </summary>
        public TabPage GetScenarioTabPage(string scenarioName)
        {
            foreach (TabPage page in _tabs.TabPages)
            {
                if (page != _wsPage && page.Name == scenarioName)
                    return page;
            }
            return null;
        }

        /// <summary>
        /// The tab shows the display name, "* name" while the scenario comes from its snapshot.
        /// </summary>
        public void SetScenarioTabName(Scenario scenario)
        {
            TabPage page = GetScenarioTabPage(scenario.Name);
            if (page != null)
                SetScenarioTabName(scenario, page);
        }

        public void SetScenarioTabName(Scenario scenario, TabPage page)
        {
            _tabs.SetTabText(page, scenario.DisplayName);
        }

        public void SetSelectedTab(string scenarioName)
        {
            TabPage page = GetScenarioTabPage(scenarioName);
            if (page != null)
                _tabs.SelectedTab = page;
        }

        /// <summary>
        /// Removes the tab without asking; used when the scenario is deleted.
        /// </summary>
        public void RemoveScenarioTab(string scenarioName)
        {
            TabPage page = GetScenarioTabPage(scenarioName);
            if (page == null)
                return;
            // Moving to the workspace tab first lets the scenario tab take its menu away.
            if (_tabs.SelectedTab == page)
                _tabs.SelectedTab = _wsPage;
            _tabs.TabPages.Remove(page);
            page.Dispose();
            _wsMgr.OpenScenarios.Remove(scenarioName);
        }

        /// <summary>
        /// The user's Close Tab. Unsaved changes stay in the scenario's snapshot file, which the
        /// workspace loads in place of the saved file.
        /// </summary>
        public void CloseScenarioTab(string scenarioName)
        {
            MethodResult result = _wsMgr.SaveTemporaryScenario(scenarioName);
            if (!result)
                MessageBox.Show(result.Text, "Scenario Snapshot Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            RemoveScenarioTab(scenarioName);
            _wsCtrls.UpdateScenariosView();
        }

        private void CloseAllScenarioTabs()
        {
            foreach (string scenarioName in _wsMgr.OpenScenarios.ToArray())
                CloseScenarioTab(scenarioName);
        }

        private void _tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Focus moves into the page, so the panel's Enter and Leave handlers run (the
            // Scenario menu and WSMgr.CurrentScenario follow them).
            TabPage page = _tabs.SelectedTab;
            if (page != null && page.Controls.Count > 0)
                page.Controls[0].Select();
        }

        private void _tabs_TabButtonClicked(object sender, TabButtonEventArgs e)
        {
            TabPage page = _tabs.TabPages[e.TabPageIndex];
            if (page != _wsPage)
                CloseScenarioTab(page.Name);
        }

        #endregion Scenario tabs

        /// <summary>
        /// Starts the simulation viewer, HexSimViewer.exe beside this program, which asks for the
        /// results log to replay. A viewer that can't be started gives the reason.
        /// </summary>
        public MethodResult LaunchSimViewer()
        {
            System.Diagnostics.Process viewer = new System.Diagnostics.Process();
            viewer.StartInfo.FileName = string.Format("{0}{1}HexSimViewer.exe", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.DirectorySeparatorChar);
            viewer.StartInfo.UseShellExecute = false;
            try
            {
                viewer.Start();
            }
            catch (Exception ex)
            {
                return new MethodResult(false, ex.Message);
            }
            return new MethodResult(true);
        }

        #region File menu

        private void NewWorkspaceHandler(object sender, EventArgs e)
        {
            CreateWorkspaceDialog dlg = new CreateWorkspaceDialog(_wsMgr.CurrentWorkspaceParent.FullName);
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            string workspaceFullName = string.Format("{0}{1}{2}", dlg.WorkspaceDirectory, Path.DirectorySeparatorChar, dlg.WorkspaceName);
            if (CreateWorkspace(workspaceFullName, new GridGeometry(dlg.Rows, dlg.Columns, dlg.Narrow, dlg.HexArea)))
                OpenWorkspace(workspaceFullName);
        }

        /// <summary>
        /// The new workspace's grid is sized around the network, which becomes its first stream
        /// network series, named after the network file.
        /// </summary>
        private void NewNetworkWorkspaceHandler(object sender, EventArgs e)
        {
            CreateNetworkWorkspaceDialog dlg = new CreateNetworkWorkspaceDialog(_wsMgr.CurrentWorkspaceParent.FullName);
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            string workspaceFullName = string.Format("{0}{1}{2}", dlg.WorkspaceDirectory, Path.DirectorySeparatorChar, dlg.WorkspaceName);
            if (!CreateWorkspace(workspaceFullName, new GridGeometry(dlg.Rows, dlg.Columns, dlg.Narrow, dlg.HexArea)))
                return;
            if (!OpenWorkspace(workspaceFullName))
                return;

            string seriesName = Path.GetFileNameWithoutExtension(dlg.NetworkFileName);
            WorkspaceInfo workspace = _wsMgr.CurrentWorkspace;
            workspace.GetSeriesDirectoryInfo(seriesName, SeriesType.StreamNetwork).Create();
            string networkFullName = workspace.GetStepFileInfo(seriesName, 1, SeriesType.StreamNetwork).FullName;
            StreamNetwork network = new StreamNetwork(1, _wsMgr);
            MethodResult result = network.ConvertSNXtoSNW(dlg.NetworkFileName, networkFullName, (float)dlg.EastWestOffset, (float)dlg.NorthSouthOffset);
            if (!result)
            {
                MessageBox.Show(result.Text, "Cannot Import Stream Network", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reading the workspace again registers the new series.
            OpenWorkspace(workspaceFullName);
        }

        private void OpenWorkspaceHandler(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select Workspace Folder";
            dlg.SelectedPath = _wsMgr.CurrentWorkspaceParent.FullName;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            OpenWorkspace(dlg.SelectedPath);
        }

        private void ExitHandler(object sender, EventArgs e)
        {
            Close();
        }

        private bool CreateWorkspace(string workspaceFullName, GridGeometry grid)
        {
            // The grid file takes the workspace name, for example "C:\Sims\Forest\Forest.grid".
            string gridFullName = string.Format("{0}{1}{2}.grid", workspaceFullName, Path.DirectorySeparatorChar, Path.GetFileName(workspaceFullName));
            MethodResult result = _wsMgr.CreateWorkspace(gridFullName, grid);
            if (!result)
                MessageBox.Show(result.Text, "Cannot Create Workspace", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return result;
        }

        /// <summary>
        /// The open scenario tabs belong to the old workspace, so they are closed first.
        /// </summary>
        private bool OpenWorkspace(string workspaceFullName)
        {
            CloseAllScenarioTabs();
            MethodResult result = _wsMgr.SetWorkspace(workspaceFullName);
            if (!result)
                MessageBox.Show(result.Text, "Cannot Open Workspace", MessageBoxButtons.OK, MessageBoxIcon.Error);
            _wsCtrls.UpdateScenariosView();
            _wsCtrls.UpdateSpatialDataView();
            UpdateTitle();
            return result;
        }

        #endregion File menu

        private void UpdateTitle()
        {
            this.Text = _wsMgr.CurrentWorkspaceIsValid ? string.Format("{0} - {1}", TITLE, _wsMgr.CurrentWorkspace.FullName) : TITLE;
        }

        private void BaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unsaved changes of the open scenarios stay in their snapshot files.
            MethodResult result = _wsMgr.SaveTemporaryScenarios();
            if (!result)
                MessageBox.Show(result.Text, "Scenario Snapshot Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
