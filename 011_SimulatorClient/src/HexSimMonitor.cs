/*
 * Shows a window that runs a simulation engine for one or more replicates and streams each run's
 * output back into the window. Start launches up to the process limit, and every engine exit
 * starts the next replicate until the requested count is reached or the run is stopped. Each
 * launch gets two loopback ports and its own SimulationSocketClient. That client feeds text, error
 * lines and chart rows back through Invoke-wrapped callbacks, because those callbacks may arrive
 * off the UI thread. The launched engines, the ports in use, the replicate counter and the stop
 * flag are shared between the button handlers and the process-exit handler. A remote mode can
 * start the engine through WMI instead, but the constructor forces local mode and hides its
 * checkbox.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using HexSim_Registration;

#endregion

namespace SimulatorClient
{
    /// <summary>
    /// Every run's state lives in this form's fields, and process, monitor and WMI threads reach
    /// the controls only through the Invoke wrappers below.
    /// </summary>
    public class HexSimMonitor : Form
    {
        /// <summary>
        /// Used alone as the window title when no scenario name is known, otherwise followed by " -
        /// " and the name.
        /// </summary>
        private const string TITLE_PREFIX = "HexSim Monitor";
        /// <summary>
        /// File name of the 32-bit engine, appended to the chosen server folder and used as the
        /// fallback executable.
        /// </summary>
        private const string SERVER_NAME = "HexSimEngine.exe";
        /// <summary>
        /// File name of the 64-bit engine; RunScenario also compares the launched file name against
        /// it to log "64" or "32".
        /// </summary>
        private const string SERVER64_NAME = "HexSimEngine64.exe";
        #region Private Members
        /// <summary>
        /// When true, the next local launch runs ValidateOutputFilename first. Browsing for a
        /// server or scenario sets it; a successful launch clears it, so later replicates skip the
        /// overwrite prompt.
        /// </summary>
        private bool _firstTime = true;
        /// <summary>
        /// Client of the most recent launch; remoteScenario_Completed closes this one, while local
        /// runs use the copy kept on each ServerProcess.
        /// </summary>
        private SimulationSocketClient _simClient;
        private string _serverFullPath;
        private string _scenarioFullName;
        private string _schemaFullName;
        /// <summary>
        /// Engines that have been launched and have not yet exited. It is changed on the UI thread,
        /// and an empty list after an exit means the whole batch has finished.
        /// </summary>
        private List<ServerProcess> _serverProcs;
        /// <summary>
        /// Null or "localhost" selects a local launch; any other value sends RunScenario down the
        /// WMI path.
        /// </summary>
        private string _host;
        /// <summary>
        /// Set by the stderr handler when the engine reports it could not create its command socket
        /// or monitor thread. It is cleared before each launch and read in serverProc_Exited.
        /// </summary>
        private bool _hasPortConflict;
        private string _workspace;
        private string _scenarioName;
        /// <summary>
        /// Built by the Connect button for the chosen host and used to list workspaces and
        /// scenarios; null until then.
        /// </summary>
        private WorkspaceRegistration _workspaces;
        /// <summary>
        /// Watches for the remote engine process to end and raises remoteScenario_Completed.
        /// </summary>
        private ManagementEventWatcher _watcher;
        private ContextMenuStrip _myctxMenu;

        /// <summary>
        /// Mirrors the checkbox; when set, the last engine exit closes the form.
        /// </summary>
        private bool _closeOnCompletion;
        /// <summary>
        /// When set, the engine gets the -r option with the fixed seed constant.
        /// </summary>
        private bool _useFixedSeed;
        /// <summary>
        /// When set, the engine gets -d and the results overwrite check is skipped.
        /// </summary>
        private bool _useTimestamp;
        /// <summary>
        /// Stops further replicates from being launched. Start clears it, and a refused overwrite
        /// check or the End button sets it.
        /// </summary>
        private bool _done;
        #endregion

        public HexSimMonitor(String scenarioFullName, String schemaFullName, String serverFullPath)
        {
            // Builds the designer controls first, because every line below touches them.
            InitializeComponent();
            this.DoubleBuffered = true;
            _scenarioFullName = scenarioFullName;
            _schemaFullName = schemaFullName;
            _serverFullPath = serverFullPath;

            // Defaults are one replicate and one concurrent process; the _prev copies are the
            // fallback values the Validated handlers restore on bad input.
            _serverProcs = new List<ServerProcess>();
            _host = null;
            _replicates = 1;
            _prevReplicates = _replicates;
            _maxProcesses = 1;
            _prevMaxProcesses = _maxProcesses;
            _inUsePorts = new List<int>();
            // The error tab stays hidden until InsertErrorTab puts it back on the first error
            // line.
            _tabCtrl.TabPages.Remove(_pageError);
            // Five legend choices share one handler, which checks one item at a time; Upper Left
            // starts checked.
            _myctxMenu = new ContextMenuStrip();
            _legendNone = new LegendToolStripMenuItem("No Legend", null, _chartLegendUpdate);
            _legendNone.Position = LegendPosition.none;
            _myctxMenu.Items.Add(_legendNone);

            _legendUpperLeft = new LegendToolStripMenuItem("Upper Left", null, _chartLegendUpdate);
            _legendUpperLeft.Position = LegendPosition.upperleft;
            _legendUpperLeft.Checked = true;
            _myctxMenu.Items.Add(_legendUpperLeft);
            _legendUpperRight = new LegendToolStripMenuItem("Upper Right", null, _chartLegendUpdate);
            _legendUpperRight.Position = LegendPosition.upperright;
            _myctxMenu.Items.Add(_legendUpperRight);
            _legendLowerRight = new LegendToolStripMenuItem("Lower Right", null, _chartLegendUpdate);
            _legendLowerRight.Position = LegendPosition.lowerright;
            _myctxMenu.Items.Add(_legendLowerRight);
            _legendLowerLeft = new LegendToolStripMenuItem("Lower Left", null, _chartLegendUpdate);
            _legendLowerLeft.Position = LegendPosition.lowerleft;
            _myctxMenu.Items.Add(_legendLowerLeft);

            _chart.ContextMenuStrip = _myctxMenu;
            _chart.Label = "Population Size";

            // The designer size becomes the smallest size the user can shrink the window to.
            MinimumSize = Size;
            _ckbLocal.Checked = true;
            _ckbCloseOnCompletion.Checked = false;
            _useTimestamp = false;
            // ToggleLocal(true) shows the server, scenario and schema rows and hides the remote
            // rows; the checkbox is then hidden, so the remote rows stay out of view.
            ToggleLocal(true);
            _ckbLocal.Enabled = false;
            _ckbLocal.Visible = false;
            // The ?? "" turns a null scenario path into the bare title instead of throwing.
            SetTitleText(Path.GetFileNameWithoutExtension(_scenarioFullName??""));

            // Hides the schema row again after ToggleLocal has shown it, so this must come after
            // the ToggleLocal call.
            _lblSchema.Visible = false;
            _tbxSchema.Visible = false;
            _btnSetSchema.Visible = false;

            _chart.Visible = true;
        }

        /// <summary>
        /// Builds the engine path from a folder. It uses the 64-bit file only when the
        /// machine-level PROCESSOR_ARCHITECTURE contains "64" and that file exists. Otherwise it
        /// returns the 32-bit name whether or not that file exists, and a missing file then
        /// surfaces when Process.Start fails.
        /// </summary>
        public static string GetServerFullName(String serverFullPath)
        {
            // Check machine architecture, use 64 bit version if possible
            String processArchitectureKey = "PROCESSOR_ARCHITECTURE";
            bool use64 = false;
            try
            {
                // A missing variable gives null, and the NullReferenceException from Contains
                // falls into the catch, which selects the 32-bit engine.
                String processArchitecture =
                    Environment.GetEnvironmentVariable(processArchitectureKey, EnvironmentVariableTarget.Machine);
                use64 = processArchitecture.Contains("64");
            }
            catch (Exception)
            {
                use64 = false;
            }

            // The doubled braces survive the first Format as a literal {0}. For the folder C:\Eng
            // this gives "C:\Eng\{0}", and the next two lines fill in each file name.
            String formatString = String.Format("{0}{1}{{0}}", serverFullPath, Path.DirectorySeparatorChar);
            String serverPath = String.Format(formatString, SERVER_NAME);
            String server64Path = String.Format(formatString, SERVER64_NAME);
            String serverFullName =
                use64 && File.Exists(server64Path)
                    ? server64Path
                    : serverPath;

            return serverFullName;
        }

        /// <summary>
        /// Empty or null names give just the prefix; "run1" gives "HexSim Monitor - run1".
        /// </summary>
        private void SetTitleText(String scenarioName)
        {
            if ((scenarioName ?? "") == "")
            {
                Text = TITLE_PREFIX;
                return;
            }
            Text = String.Format("{0} - {1}", TITLE_PREFIX, scenarioName);
        }

        #region Thread Invocation Methods

        /// <summary>
        /// These delegates let each wrapper below call itself again through Invoke on the UI
        /// thread.
        /// </summary>
        private delegate void InsertTabPageCallBack();

        private delegate void SetStartButtonEnabledCallBack(bool enable);

        private delegate void SetTextCallback(string text);

        private delegate void CloseCallBack();

        private delegate void ResetCallBack();

        private delegate void RunScenarioCallBack();

        /// <summary>
        /// True means idle: Start and the option checkboxes are enabled and Pause and End are
        /// disabled. False means running and the reverse. Resume is disabled either way. Entering
        /// the running state also hides the error tab left over from an earlier run.
        /// </summary>
        private void SetStartPauseAndRelatedEnabledState(bool enabled)
        {
            if (_btnStart.InvokeRequired)
            {
                var scb = new SetStartButtonEnabledCallBack(SetStartPauseAndRelatedEnabledState);
                Invoke(scb, enabled);
            }
            else
            {
                _btnStart.Enabled = enabled;
                _btnPause.Enabled = !enabled;
                _btnResume.Enabled = false;
                _btnExit.Enabled = !enabled;
                _flpCheckBoxes.Enabled = enabled;
                if (!enabled) _tabCtrl.TabPages.Remove(_pageError);
            }
        }

        /// <summary>
        /// Passed to the client as its reset callback. It kills every engine still alive and
        /// returns the buttons to the idle state, always on the UI thread.
        /// </summary>
        private void ErrorReset()
        {
            if (InvokeRequired)
            {
                var rsb = new ResetCallBack(ErrorReset);
                Invoke(rsb);
            }
            else
            {
                if (_serverProcs.Count != 0)
                {
                    foreach (Process serverProc in _serverProcs)
                    {
                        if (!serverProc.HasExited)
                            serverProc.Kill();
                    }
                }
                SetStartPauseAndRelatedEnabledState(true);
            }
        }

        /// <summary>
        /// Checks the Start button's thread, which is the form's own thread, and closes the form
        /// there; it is called from serverProc_Exited on a process thread.
        /// </summary>
        private void InvokeClose()
        {
            if (_btnStart.InvokeRequired)
            {
                var csb = new CloseCallBack(InvokeClose);
                this.Invoke(csb);
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Invoke is synchronous, so a background caller waits until the text has been appended. A
        /// disposed box is skipped, and the lock serialises appends.
        /// </summary>
        private void TextBoxUpdate(string newText)
        {
            if (_rbxMonitorOutput.InvokeRequired)
            {
                // It's on a different thread, so use Invoke
                var tcb = new SetTextCallback(TextBoxUpdate);
                Invoke(tcb, newText);
            }
            else
            {
                if (!_rbxMonitorOutput.IsDisposed)
                {
                    lock (_rbxMonitorOutput)
                    {
                        _rbxMonitorOutput.AppendText(newText);
                    }
                }
            }
        }

        /// <summary>
        /// Index 1 places Errors between the Text and Chart tabs; the Contains check stops a second
        /// copy from being inserted.
        /// </summary>
        private void InsertErrorTab()
        {
            if (_tabCtrl.InvokeRequired)
            {
                var tpcb = new InsertTabPageCallBack(InsertErrorTab);
                Invoke(tpcb);
            }
            else
            {
                if (!_tabCtrl.TabPages.Contains(_pageError)) _tabCtrl.TabPages.Insert(1, _pageError);
            }
        }

        /// <summary>
        /// Shows the tab before appending. When called off the UI thread, the tab call runs again
        /// on re-entry, which the Contains check makes harmless.
        /// </summary>
        private void ErrorBoxUpdate(string newText)
        {
            InsertErrorTab();
            if (_rbxErrors.InvokeRequired)
            {
                // It's on a different thread, so use Invoke
                var tcb = new SetTextCallback(ErrorBoxUpdate);
                Invoke(tcb, newText);
            }
            else
            {
                if (!_rbxErrors.IsDisposed)
                {
                    lock (_rbxErrors)
                    {
                        _rbxErrors.AppendText(newText);
                    }
                }
            }
        }

        /// <summary>
        /// Turns one comma-separated monitor row into a chart point. Field 0 is the integer time
        /// step, field 1 the time label, field 3 males, and fields 4 and 5 are summed as females.
        /// For example, "12,Y12,x,40,15,5" adds step 12 labelled Y12 with 40 males and 20 females.
        /// </summary>
        private void ChartUpdate(string newText)
        {
            if (_chart.InvokeRequired)
            {
                var tcb = new SetTextCallback(ChartUpdate);
                Invoke(tcb, newText);
            }
            else
            {
                if (!_chart.IsDisposed)
                {
                    lock (_chart)
                    {
                        _chart.Visible = true;
                        string[] strs = newText.Split(',');
                        int index = 0;
                        // Fields 0 and 1 are read before the length check, so a row with fewer
                        // than two fields or a non-numeric first field throws here.
                        int timeStep = Int32.Parse(strs[index]);

                        String timeData = strs[1];

                        // Rows with six or more fields are plotted; shorter rows change nothing on
                        // the chart.
                        if (strs.GetLength(0) > 5)
                        {
                            int male = Convert.ToInt32(strs[3]);
                            int femJuv = Convert.ToInt32(strs[4]);
                            int femGrav = Convert.ToInt32(strs[5]);
                            int fem = femJuv + femGrav;

                            _chart.Add(timeData, timeStep, male, fem);
                            _chart.Refresh();

                        }
                    }
                }
            }
        }

        #endregion //Thread Invocation Methods

        /// <summary>
        /// Copies the current settings into the boxes and checkboxes. Start is enabled only when
        /// the scenario and server fields both differ from "". Pause, Resume and End start out
        /// disabled.
        /// </summary>
        private void UpdateStartParameters()
        {
            _tbxScenario.Text = _scenarioFullName;
            _tbxSchema.Text = _schemaFullName;
            _tbxServer.Text = _serverFullPath;
            _tbxReplicates.Text = _replicates.ToString();
            _tbxMaxProcesses.Text = _maxProcesses.ToString();

            _ckbCloseOnCompletion.Checked = _closeOnCompletion;
            _ckbFixedSeed.Checked = _useFixedSeed;


            bool enable = _scenarioFullName != "" && _serverFullPath != "";
            _btnStart.Enabled = enable;
            _btnPause.Enabled = false;
            _btnResume.Enabled = false;
            _btnExit.Enabled = false;
        }

        /// <summary>
        /// Suspending the table's layout lets all six rows change with one relayout at
        /// ResumeLayout.
        /// </summary>
        private void ToggleLocal(bool runLocally)
        {
            _tlp.SuspendLayout();
            if (runLocally)
            {
                ToggleHostSelectionRow(false);
                ToggleScenarioNameRow(false);
                ToggleWorkspaceRow(false);
                ToggleScenarioSelectionRow(true);
                ToggleSchemaSelectionRow(true);
                ToggleServerSelectionRow(true);
            }
            else
            {
                ToggleScenarioSelectionRow(false);
                ToggleSchemaSelectionRow(false);
                ToggleServerSelectionRow(false);
                ToggleHostSelectionRow(true);
                ToggleScenarioNameRow(true);
                ToggleWorkspaceRow(true);
            }
            _tlp.ResumeLayout();
        }

        private void ToggleServerSelectionRow(bool active)
        {
            _lblServer.Enabled = active;
            _lblServer.Visible = active;
            _tbxServer.Enabled = active;
            _tbxServer.Visible = active;
            _btnSetServer.Enabled = active;
            _btnSetServer.Visible = active;
        }

        private void ToggleScenarioSelectionRow(bool active)
        {
            _lblScenario.Enabled = active;
            _lblScenario.Visible = active;
            _tbxScenario.Enabled = active;
            _tbxScenario.Visible = active;
            _btnSetScenario.Enabled = active;
            _btnSetScenario.Visible = active;
        }
        private void ToggleSchemaSelectionRow(bool active)
        {
            _lblSchema.Enabled = active;
            _lblSchema.Visible = active;
            _tbxSchema.Enabled = active;
            _tbxSchema.Visible = active;
            _btnSetSchema.Enabled = active;
            _btnSetSchema.Visible = active;
        }

        private void ToggleHostSelectionRow(bool active)
        {
            _lblRemoteHost.Enabled = active;
            _lblRemoteHost.Visible = active;
            _tbxRemoteHost.Enabled = active;
            _tbxRemoteHost.Visible = active;
            // Connect is enabled only when a host has been entered and validated.
            _btnConnect.Enabled = active && _host != null;
            _btnConnect.Visible = active;
        }

        private void ToggleScenarioNameRow(bool active)
        {
            _lblScenarioName.Enabled = active;
            _lblScenarioName.Visible = active;
            _cbxScenarioName.Enabled = active;
            _cbxScenarioName.Visible = active;
        }

        private void ToggleWorkspaceRow(bool active)
        {
            _lblWorkspace.Enabled = active;
            _lblWorkspace.Visible = active;
            _cbxWorkspace.Enabled = active;
            _cbxWorkspace.Visible = active;
        }

        /// <summary>
        /// Reads the scenario XML to set the chart's x range. The axis is set only when the
        /// timesteps value and the largest initial population are both positive. The tick interval
        /// is a tenth of the timesteps, rounded down, or 1 when there are ten or fewer: 250 steps
        /// give 25, and 7 give 1.
        /// </summary>
        void GetChartBounds(String scenarioFullName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(scenarioFullName);
                XmlElement root = doc.DocumentElement;
                XmlNodeList populations = root.SelectNodes("population");
                Dictionary<string, int> speciesSizes = new Dictionary<string, int>();
                int maxPopSize = 0;
                foreach (XmlNode pop in populations)
                {
                    String species = ((XmlElement) pop.SelectSingleNode("name")).InnerText;
                    int popSize = Convert.ToInt32(((XmlElement) pop.SelectSingleNode("initialSize")).InnerText);
                    // Dictionary.Add throws on a repeated species name; the catch below then
                    // leaves the chart axis unchanged.
                    speciesSizes.Add(species, popSize);

                    if (popSize > maxPopSize) maxPopSize = popSize;
                }

                XmlNode time = root.SelectSingleNode("simulationParameters/timesteps");
                int maxTimeSteps = Convert.ToInt32(((XmlElement) time).InnerText);
                XmlNode firstResult = root.SelectSingleNode("simulationParameters/firstResultsYear");
                if (maxTimeSteps > 0 && maxPopSize > 0)
                {
                    _chart.XMaxValue = maxTimeSteps;
                    _chart.XInterval = maxTimeSteps > 10 ? maxTimeSteps / 10 : 1;
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Returns true when the launch may go ahead. The results folder is the scenario's
        /// grandparent folder plus Results and the scenario name, so C:\W\Parameters\run1.xml maps
        /// to C:\W\Results\run1. An existing folder needs OK and a successful delete; Cancel or a
        /// failed delete returns false.
        /// </summary>
        private bool ValidateOutputFilename()
        {
            if (_scenarioFullName == null || ( _scenarioFullName == "")) return false;
            // DirectoryInfo on the file path makes Parent the folder holding the scenario file and
            // Parent.Parent the folder above it.
            DirectoryInfo dirInfo = new DirectoryInfo(_scenarioFullName);
            String scenarioName = Path.GetFileNameWithoutExtension(_scenarioFullName);
            String scenarioDir = dirInfo.Parent.Parent.FullName;
            String outputDir = String.Format("{0}{1}Results{1}{2}", scenarioDir, Path.DirectorySeparatorChar, scenarioName );
            DirectoryInfo resultsParentInfo = new DirectoryInfo(outputDir);
            bool resultsDirExists= resultsParentInfo.Exists;

            // using a timestamp ensures no name conflicts
            if (_useTimestamp == false)
            {
                if (resultsDirExists)
                {
                    var sbDlg = new StringBuilder();

                    if (resultsDirExists)
                    {
                        sbDlg.Append("Simulation results named");
                        sbDlg.AppendFormat(" \"{0}\" already exist.\n", scenarioName);
                    }

                    sbDlg.Append("\nClick OK to run the simulation");
                    sbDlg.AppendFormat(" \"{0}\" for new data.\n", scenarioName);
                    sbDlg.Append("WARNING: All prior");
                    if (resultsDirExists)
                    {
                        sbDlg.Append(" results");
                    }
                    sbDlg.Append(" data under that name will be lost.\n\n");
                    sbDlg.Append("Click Cancel to cancel simulator execution.");
                    DialogResult result = MessageBox.Show(sbDlg.ToString(), "Specified Name Already In Use",
                                                          MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    // Cancel leaves the old results untouched and stops the launch.
                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }

                    sbDlg = new StringBuilder();
                    // DeleteResults runs only after OK, and only a failed delete stops the launch
                    // with the second dialog.
                    if (resultsDirExists && !DeleteResults(outputDir))
                    {
                        sbDlg.AppendFormat("\nSimulation name \"{0}\" is not", scenarioName);
                        sbDlg.Append(" available for reuse.\n\n");
                        sbDlg.Append("Please choose a different name.");
                        MessageBox.Show(sbDlg.ToString(), "Specified Name Not Available", MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            return true;
        }

        #region Event Handlers

        /// <summary>
        /// The chosen value is a folder; GetServerFullName later appends the engine file name.
        /// Setting _firstTime makes the next Start check for existing results again.
        /// </summary>
        private void _btnSetServer_Click(object sender, EventArgs e)
        {
            _firstTime = true;
            var serverDlg = new FolderBrowserDialog();
            DialogResult result = serverDlg.ShowDialog();

            if (result != DialogResult.OK)
            {
                return;
            }

            _serverFullPath = serverDlg.SelectedPath;
            UpdateStartParameters();
        }

        /// <summary>
        /// A new scenario means new result names, so _firstTime is reset and the title is updated
        /// after OK.
        /// </summary>
        private void _btnSetScenario_Click(object sender, EventArgs e)
        {
            _firstTime = true;
            var scenarioDlg = new OpenFileDialog();
            scenarioDlg.Filter = "Scenario Files (.xml)|*.xml";
            if(_scenarioFullName != null && _scenarioFullName != "")
                scenarioDlg.InitialDirectory = Path.GetFullPath(_scenarioFullName);

            DialogResult result = scenarioDlg.ShowDialog();

            if (result != DialogResult.OK)
            {
                return;
            }

            _scenarioFullName = scenarioDlg.FileName;
            UpdateStartParameters();
            SetTitleText(Path.GetFileNameWithoutExtension(_scenarioFullName));
        }

        /// <summary>
        /// Unlike the server and scenario buttons, this one leaves _firstTime as it is.
        /// </summary>
        private void _btnSetSchema_Click(object sender, EventArgs e)
        {
            var schemaDlg = new OpenFileDialog();
            schemaDlg.Filter = "Scenario Schema (.xsd)|*.xsd";
            DialogResult result = schemaDlg.ShowDialog();

            if (result != DialogResult.OK)
            {
                return;
            }

            _schemaFullName = schemaDlg.FileName;
            UpdateStartParameters();
        }

        /// <summary>
        /// Find two open local ports
        /// </summary>
        private KeyValuePair<int, int> GetFreePorts2(string host)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port1 = ((IPEndPoint)l.LocalEndpoint).Port;
            TcpListener l2 = new TcpListener(IPAddress.Loopback, 0);
            l2.Start();
            int port2 = ((IPEndPoint)l2.LocalEndpoint).Port;
            l.Stop();
            l2.Stop();

            return new KeyValuePair<int, int>(port1, port2);
        }


        /// <summary>
        /// Searches pairs starting at 60000/60001 and moves up by two. It skips pairs listed in
        /// _inUsePorts and probes the rest by connecting. A pair is accepted only when both
        /// connects are refused. For hosts other than localhost, the starting pair is returned
        /// unchanged.
        /// </summary>
        private KeyValuePair<int, int> GetFreePorts(String host)
        {
            int commandPort = 60000;
            int monitorPort = 60001;

            if (host == null || host == "localhost")
            {
                // With 60000 and 60001 already in use, the search starts at 60002/60003.
                while (_inUsePorts.Contains(commandPort) || _inUsePorts.Contains(monitorPort))
                {
                    commandPort += 2;
                    monitorPort += 2;
                }
                bool found = false;
                int retries = 0;
                while (!found && retries < 10)
                {
                    try
                    {
                        IPHostEntry localHost = Dns.GetHostEntry("localhost");
                        IPAddress localIP = null;
                        foreach (IPAddress a in localHost.AddressList)
                        {
                            if (a.AddressFamily == AddressFamily.InterNetwork)
                            {
                                localIP = a;
                            }
                        }
                        if (localIP == null)
                        {
                            // This is not a SocketException, so it escapes the loop and reaches
                            // the caller.
                            throw new Exception("Can't get IPAddress for localhost");
                        }
                        Socket temp = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        TextBoxUpdate(string.Format("Trying ports {0} and {1}.\n", commandPort, monitorPort));
                        try
                        {
                            // A successful connect means something is listening, so the code below
                            // moves to the next pair. A refusal falls to the catch, which tries
                            // the monitor port.
                            temp.Connect(localIP, commandPort);
                        }
                        catch (SocketException se)
                        {
                            string s = se.Message;
                            // If this second connect is also refused, its SocketException reaches
                            // the outer catch and the pair is taken.
                            temp.Connect(localIP, monitorPort);
                        }
                        temp.Close();
                        // a port answered, so move on to the next set of ports
                        commandPort += 2;
                        monitorPort += 2;
                        while (_inUsePorts.Contains(commandPort) || _inUsePorts.Contains(monitorPort))
                        {
                            commandPort += 2;
                            monitorPort += 2;
                        }
                    }
                    catch (SocketException e)
                    {
                        int errorCode = e.ErrorCode;
                        // connection refused, which means port is empty.
                        found = true;
                    }
                }
                if (retries == 10)
                {
                    SetStartPauseAndRelatedEnabledState(true);
                    throw new Exception("All ports in use.");
                }
            }
            return new KeyValuePair<int, int>(commandPort, monitorPort);
        }


        // if execution is local, this function will execute by calling RunScenario( repNum, firstTime)
        // if execution is remote, this function will execute by calling RunRemoteScenario();
        private void _btnStart_Click(object sender, EventArgs e)
        {
            // Clearing _done and the chart starts a fresh batch; the running state disables Start
            // so it cannot be clicked twice.
            _done = false;
            SetStartPauseAndRelatedEnabledState(false);
            _chart.ChartReset();

            // Starts at most _maxProcesses engines now. The rest are started one per exit in
            // serverProc_Exited. With 5 replicates and a maximum of 2, replicates 1 and 2 start
            // here and _replicate is left at 3.
            // A cancelled or refused results-overwrite check sets _done, so no later replicate
            // asks again.
            _replicate = 1;
            while (_replicate <= _maxProcesses && _replicate <= _replicates && !_done)
            {
                // The count is raised before the launch, and RunScenario lowers it again if the
                // local launch fails.
                _runningProcesses++;
                RunScenario();
                _replicate++;
            }
        }

        /// <summary>
        /// Launches the replicate numbered _replicate. serverProc_Exited calls it from a process
        /// thread, so it re-enters itself on the UI thread. The ports are recorded in _inUsePorts
        /// before launch, and the exit handler removes them.
        /// </summary>
        private void RunScenario()
        {
            if (InvokeRequired)
            {
                var rscdel = new RunScenarioCallBack(RunScenario);
                Invoke(rscdel);
            }
            else
            {
                _hasPortConflict = false;
                // Clearing the conflict flag and error text keeps an earlier run's state from
                // affecting this launch.
                _rbxErrors.Text = "";
                TextBoxUpdate("Acquiring server ports.\n");
                KeyValuePair<int, int> ports = GetFreePorts2(null);
                TextBoxUpdate(string.Format("Ports {0}, {1}\n", ports.Key, ports.Value));

                int commandPort = ports.Key;
                int monitorPort = ports.Value;
                _inUsePorts.Add(commandPort);
                _inUsePorts.Add(monitorPort);

                GetChartBounds(_scenarioFullName);

                if (_host == null || _host == "localhost")
                {
                    // _firstTime is passed as the validate flag, so only the first launch after a
                    // browse can show the overwrite prompt.
                    bool success = RunScenario(_scenarioFullName, _schemaFullName, commandPort, monitorPort, _firstTime, _replicate);
                    SetStartPauseAndRelatedEnabledState(false);
                    if (!success)
                    {
                        // A failed launch undoes the increment made by the caller and returns
                        // before any client is created.
                        _runningProcesses--;
                        SetStartPauseAndRelatedEnabledState(true);
                        return;
                    }
                }
                else
                {
                    RunRemoteScenario(_host, _scenarioFullName, commandPort, monitorPort);
                }
                // The client is built for the same two ports the engine was given.
                _simClient = new SimulationSocketClient(_host, commandPort, monitorPort);
                // The last entry is the ServerProcess the local overload has just appended; the
                // exit and pause handlers read the client from it.
                _serverProcs[_serverProcs.Count - 1]._simClient = _simClient;
                // Blocks the UI thread for two seconds between starting the engine and attaching
                // the monitor.
                Thread.Sleep(2000);
                // Each callback checks InvokeRequired, so the client may call them from any
                // thread.
                _simClient.monitor(new MonitorWriter(TextBoxUpdate), new MonitorWriter(ErrorBoxUpdate),
                                   new MonitorWriter(ChartUpdate), new ErrorResetCallback(ErrorReset));
                // Cleared only after a successful start, so a refused or failed first launch asks
                // again next time.
                _firstTime = false;
            }
        }

        /// <summary>
        /// Starts one local engine process. Its options are -t, then -d when timestamps are on and
        /// -r with the seed when the fixed seed is on, and always -x with the replicate number.
        /// Then come the ports and, if given, the schema. Replicate 2 on ports 5000/5001 with no
        /// schema gives -t -x 2 -c 5000 -m 5001 "scenario".
        /// </summary>
        private bool RunScenario(string scenarioFullName, string schemaFullName,
                                 int commandPort, int monitorPort, bool validate, int repNum)
        {

            if (validate)
            {
                if ( ValidateOutputFilename() == false)
                {
                    // Setting _done stops the Start loop from launching more replicates after a
                    // refusal.
                    _done = true;
                    SetStartPauseAndRelatedEnabledState(true);
                    return false;
                }
            }

            var serverProc = new ServerProcess();
            // Added before Start so the UI-thread list already holds it; it is removed again if
            // Start fails.
            _serverProcs.Add(serverProc);
            // Exited is raised only with EnableRaisingEvents set. Redirecting stderr needs
            // UseShellExecute false and is what makes BeginErrorReadLine work.
            serverProc.EnableRaisingEvents = true;
            serverProc.StartInfo.RedirectStandardError = true;
            serverProc.StartInfo.UseShellExecute = false;
            serverProc.StartInfo.CreateNoWindow = true;
            serverProc.StartInfo.FileName = GetServerFullName(_serverFullPath);
            // Every fixed-seed replicate gets this same seed value.
            const UInt32 seed = 064176;
            string optionalArgsString = "-t";
            if (_useTimestamp)
            {
                optionalArgsString = "-t -d";
            }
            if (_useFixedSeed)
            {
                optionalArgsString = string.Format("{0} -r {1}", optionalArgsString, seed);
            }
            optionalArgsString = string.Format("{0} -x {1}", optionalArgsString, repNum);

            if (schemaFullName != "")
            {
                serverProc.StartInfo.Arguments = string.Format("{4} -c {0} -m {1} -s \"{2}\" \"{3}\"", commandPort,
                                                               monitorPort, schemaFullName, scenarioFullName, optionalArgsString);
            }
            else
            {
                serverProc.StartInfo.Arguments = string.Format("{3} -c {0} -m {1} \"{2}\"", commandPort,
                                                               monitorPort, scenarioFullName, optionalArgsString);
            }

            string executableName = Path.GetFileName(serverProc.StartInfo.FileName);
            string modeString = executableName == SERVER64_NAME ? "64" : "32";

            TextBoxUpdate("Starting " + modeString + "-bit Simulation Engine\n");

            bool result;
            try
            {
                result = serverProc.Start();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // No engine executable in the server folder.
                result = false;
            }
            serverProc.ErrorDataReceived += serverProc_ErrorDataReceived;
            serverProc.Exited += serverProc_Exited;
            if (!result)
            {
                _serverProcs.Remove(serverProc);
                ErrorBoxUpdate("Couldn't start server.\n");
                SetStartPauseAndRelatedEnabledState(true);
                return false;
            }
            // Starts asynchronous reading; each stderr line then raises
            // serverProc_ErrorDataReceived.
            serverProc.BeginErrorReadLine();
            return true;
        }

        /// <summary>
        /// Starts the engine on another host through WMI Win32_Process.Create, with the command
        /// line built from the host's HexSim home. Only -t and the two ports are passed. A deletion
        /// event for that process id, polled every second, calls remoteScenario_Completed. Any
        /// failure is written to the error tab.
        /// </summary>
        private void RunRemoteScenario(String host, String scenarioFullPath, int commandPort, int monitorPort)
        {
            try
            {
                var remoteConnectionOptions = new ConnectionOptions();
                remoteConnectionOptions.Impersonation = ImpersonationLevel.Impersonate;
                remoteConnectionOptions.EnablePrivileges = true;
                var remoteConnectionScope = "\\\\" + host + "\\ROOT\\CIMV2";
                var remoteScope = new ManagementScope(remoteConnectionScope, remoteConnectionOptions);
                remoteScope.Connect();

                var remoteProcOptions = new ObjectGetOptions();
                var remotePath = new ManagementPath("Win32_Process");
                var remoteClass = new ManagementClass(remoteScope, remotePath, remoteProcOptions);

                ManagementBaseObject remoteExecutionSpec = remoteClass.GetMethodParameters("Create");

                // Find HexSim installation path
                String hexSimHome = WorkspaceRegistration.GetHexSimHome(host);
                if (hexSimHome != null)
                {
                    String commandLine = String.Format("{0}\\Release\\HexSimEngine.exe -t -c {1} -m {2} \"{3}\"", hexSimHome, commandPort,
                                                                   monitorPort, scenarioFullPath);
                    remoteExecutionSpec["CommandLine"] = commandLine;
                }

                ManagementBaseObject remoteProcess = remoteClass.InvokeMethod("Create", remoteExecutionSpec, null);

                uint remoteProcId = (uint)remoteProcess["ProcessId"];
                var remoteQuery =
                    new EventQuery(
                        string.Format(
                            "SELECT * FROM __InstanceDeletionEvent WITHIN 1 WHERE TargetInstance.ProcessId = {0} AND " +
                            "TargetInstance ISA \"Win32_Process\"", remoteProcId));
                _watcher = new ManagementEventWatcher(remoteScope, remoteQuery);
                _watcher.EventArrived += remoteScenario_Completed;
                _watcher.Start();
            }
            catch (Exception ex)
            {
                ErrorBoxUpdate(String.Format("Remote exception: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when an engine ends. A normal exit waits for and closes
        /// that engine's monitor, frees its ports and may start the next replicate. With 5
        /// replicates and a limit of 2, exits launch replicates 3, 4 and 5, and after that
        /// _replicate is 6 and nothing more starts.
        /// </summary>
        private void serverProc_Exited(object sender, EventArgs e)
        {
            var serverProc = (ServerProcess) sender;
            // Removed on the UI thread, which adds to and walks the list.
            Invoke(new MethodInvoker(() => _serverProcs.Remove(serverProc)));

            // After a port conflict the monitor is closed and this exit starts no further
            // replicate.
            if (_hasPortConflict)
            {
                ErrorBoxUpdate("Port conflict, try again.\n");
                serverProc._simClient.closeMonitor();
            }
            else
            {
                if (serverProc._simClient != null)
                {
                    serverProc._simClient.waitForMonitor();
                    serverProc._simClient.closeMonitor();
                }

                TextBoxUpdate("Simulation Complete\n");
                lock (_serverProcs)
                {
                    _runningProcesses--;
                }
                if (serverProc._simClient != null)
                {
                    // On the UI thread too, where RunScenario adds the ports.
                    Invoke(new MethodInvoker(() =>
                    {
                        _inUsePorts.Remove(serverProc._simClient.commandPort_);
                        _inUsePorts.Remove(serverProc._simClient.monitorPort_);
                    }));
                }

                lock (_serverProcs)
                {
                    // RunScenario invokes onto the UI thread synchronously, so the new engine is
                    // already in _serverProcs before the count check below.
                    if (_replicate <= _replicates && !_done )
                    {
                        RunScenario();
                        _runningProcesses++;
                        _replicate++;
                    }
                }
            }

            // The list reaches zero only when the last engine has exited and no replacement was
            // started, and only then does the form go idle or close.
            if (_serverProcs.Count == 0)
            {
                SetStartPauseAndRelatedEnabledState(true);
                if (_closeOnCompletion)
                {
                    InvokeClose();
                }
            }
        }

        /// <summary>
        /// A null Data marks the end of the stream. The two socket failure messages set the
        /// conflict flag without being shown, and every other line goes to the error tab.
        /// </summary>
        private void serverProc_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            string data = e.Data;
            if (data != null)
            {
                if (data.Contains("Error creating command socket"))
                {
                    _hasPortConflict = true;
                    return;
                }

                if (data.Contains("Error creating monitor thread"))
                {
                    _hasPortConflict = true;
                    return;
                }

                ErrorBoxUpdate(String.Format("{0}\n", data));
            }
        }

        /// <summary>
        /// Raised on a WMI thread; it stops the watcher, closes the latest client and returns to
        /// idle.
        /// </summary>
        private void remoteScenario_Completed(object sender, EventArrivedEventArgs obj)
        {
            TextBoxUpdate("Remote Simulation Complete\n");
            _watcher.Stop();
            _simClient.closeMonitor();
            SetStartPauseAndRelatedEnabledState(true);
        }

        /// <summary>
        /// Sends pause to every engine that already has a client; engines still starting are
        /// skipped.
        /// </summary>
        private void _btnPause_Click(object sender, EventArgs e)
        {
            _btnResume.Enabled = true;
            foreach (ServerProcess proc in _serverProcs)
            {
                if (proc._simClient != null)
                {
                    proc._simClient.sendCommand("pause");
                }
            }
            _btnPause.Enabled = false;
        }

        private void _btnResume_Click(object sender, EventArgs e)
        {
            _btnPause.Enabled = true;
            foreach (ServerProcess proc in _serverProcs)
            {
                if (proc._simClient != null)
                {
                    proc._simClient.sendCommand("resume");
                }
            }
            _btnResume.Enabled = false;
        }

        /// <summary>
        /// Returns to idle, then closes each engine's monitor and kills it, ignoring any failure
        /// for that engine. Setting _done keeps the exit handlers that follow from starting more
        /// replicates.
        /// </summary>
        private void _btnEnd_Click(object sender, EventArgs e)
        {
            SetStartPauseAndRelatedEnabledState(true);
            for (int i = 0; i < _serverProcs.Count; i++)
            {
                ServerProcess serverProc = _serverProcs[i];
                try
                {
                    serverProc._simClient.closeMonitor();
                    serverProc.Kill();
                }
                catch (Exception)
                {
                    // Swallow it: don't care
                }
            }
            _done = true;
        }

        private void _btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _ckbLocal_CheckedChanged(object sender, EventArgs e)
        {
            ToggleLocal(_ckbLocal.Checked);
        }

        private void _ckbCloseOnCompletion_CheckedChanged(object sender, EventArgs e)
        {
            _closeOnCompletion = _ckbCloseOnCompletion.Checked;
        }

        private void _ckbFixedSeed_CheckedChanged(object sender, EventArgs e)
        {
            _useFixedSeed = _ckbFixedSeed.Checked;
        }

        private void _ckbTimeStamp_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// An empty box means local, stored as null. Start stays disabled until a scenario name is
        /// picked, because that handler enables it again.
        /// </summary>
        private void _tbxRemoteHost_Validated(object sender, EventArgs e)
        {
            SetStartPauseAndRelatedEnabledState(false);
            _host = _tbxRemoteHost.Text;
            if (_host == "")
            {
                _host = null;
            }
        }

        /// <summary>
        /// Reloads the scenario list for the chosen workspace once a host connection has been made.
        /// </summary>
        private void _cbxWorkspace_SelectedIndexChanged(object sender, EventArgs e)
        {
            _workspace = (string) _cbxWorkspace.Items[_cbxWorkspace.SelectedIndex];
            if (_workspaces != null)
            {
                _cbxScenarioName.Items.Clear();
                List<String> scenarios = _workspaces.GetScenarios(_workspace);
                foreach (String scenario in scenarios)
                {
                    _cbxScenarioName.Items.Add(scenario);
                }
            }
        }

        /// <summary>
        /// Builds the local path of the chosen scenario, for example D:\WS plus
        /// \Parameters\run1.xml.
        /// </summary>
        private void _cbxScenarioName_SelectedIndexChanged(object sender, EventArgs e)
        {
            _scenarioName = (string) _cbxScenarioName.Items[_cbxScenarioName.SelectedIndex];
            String workspacePath = _workspaces.GetWorkspace(_workspace);
            _scenarioFullName = string.Format("{0}{1}Parameters{1}{2}.xml", workspacePath, Path.DirectorySeparatorChar,
                                              _scenarioName);
            SetStartPauseAndRelatedEnabledState(true);
            _btnExit.Enabled = true;
            SetTitleText(_scenarioName??"");
        }

        /// <summary>
        /// A failed DNS lookup clears the host and disables Connect. Otherwise the workspace list
        /// is loaded from the host, and any error goes to the error tab. The button shows "Wait ...
        /// " while loading and is disabled afterwards.
        /// </summary>
        private void _btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                Dns.GetHostEntry(_host);
            }
            catch
            {
                _host = null;
                _tbxRemoteHost.Text = "";
                _btnConnect.Enabled = false;
                return;
            }
            _btnConnect.Enabled = _host != null;
            _btnConnect.Text = "Wait ... ";
            _btnConnect.Refresh();
            try
            {
                _workspaces = new WorkspaceRegistration(_host);
                _cbxWorkspace.Items.Clear();
                List<String> list = _workspaces.GetWorkspaces();
                foreach (String workspace in list)
                {
                    _cbxWorkspace.Items.Add(workspace);
                }
            }
            catch (Exception ex)
            {
                ErrorBoxUpdate(String.Format("Connect Exception: {0}", ex.Message));
            }
            _btnConnect.Text = "Connect";
            _btnConnect.Refresh();
            _btnConnect.Enabled = false;
        }

        private void _tbxRemoteHost_TextChanged(object sender, EventArgs e)
        {
            _btnConnect.Enabled = true;
        }

        /// <summary>
        /// Works like a radio group: only the clicked item stays checked, and the chart moves its
        /// legend to that item's position. The foreach cast holds because all five menu items are
        /// LegendToolStripMenuItem.
        /// </summary>
        private void _chartLegendUpdate(Object sender, EventArgs e)
        {
            var me = sender as LegendToolStripMenuItem;
            if (me != null)
            {
                foreach (LegendToolStripMenuItem item in _myctxMenu.Items)
                {
                    if (item == me)
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
                _chart.LegendLocation = me.Position;
            }
        }

        /// <summary>
        /// Text that does not parse, or a count of zero or less, falls back to the last good value,
        /// and the box is rewritten to match: "abc" or "0" keeps 1, and "4" becomes 4.
        /// </summary>
        private void _tbxReplicates_Validated(object sender, EventArgs e)
        {
            int goodReps;
            bool success = int.TryParse(_tbxReplicates.Text, out goodReps);
            if ( success && goodReps > 0)
            {
                _prevReplicates = goodReps;
            }
            _replicates = _prevReplicates;
            _tbxReplicates.Text = _replicates.ToString();
        }


        /// <summary>
        /// Follows the same fallback rule as replicates; the value only limits how many engines
        /// Start launches at once.
        /// </summary>
        private void _tbxMaxProcesses_Validated(object sender, EventArgs e)
        {
            int goodMaxProcesses;
            bool success = int.TryParse(_tbxMaxProcesses.Text, out goodMaxProcesses);
            if (success && goodMaxProcesses > 0)
            {
                _prevMaxProcesses = goodMaxProcesses;
            }

            _maxProcesses = _prevMaxProcesses;
            _tbxMaxProcesses.Text = _prevMaxProcesses.ToString();


        }
        #endregion Event Handlers

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            // Fills the boxes only once the constructor has set the fields.
            UpdateStartParameters();
            base.OnLoad(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Kills any engine still running so that closing the window leaves no engine behind.
            if (_serverProcs.Count != 0)
            {
                foreach (Process serverProc in _serverProcs)
                {
                    if (!serverProc.HasExited)
                        serverProc.Kill();
                }
            }
            base.OnClosing(e);
        }
        #endregion Overrides

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(HexSimMonitor));
            this._rbxMonitorOutput = new System.Windows.Forms.RichTextBox();
            this._btnStart = new System.Windows.Forms.Button();
            this._btnPause = new System.Windows.Forms.Button();
            this._btnResume = new System.Windows.Forms.Button();
            this._btnExit = new System.Windows.Forms.Button();
            this._lblServer = new System.Windows.Forms.Label();
            this._lblScenario = new System.Windows.Forms.Label();
            this._lblSchema = new System.Windows.Forms.Label();
            this._lblReplicates = new System.Windows.Forms.Label();
            this._tbxServer = new System.Windows.Forms.TextBox();
            this._tbxScenario = new System.Windows.Forms.TextBox();
            this._tbxSchema = new System.Windows.Forms.TextBox();
            this._tbxReplicates = new System.Windows.Forms.TextBox();
            this._btnSetServer = new System.Windows.Forms.Button();
            this._btnSetScenario = new System.Windows.Forms.Button();
            this._btnSetSchema = new System.Windows.Forms.Button();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblRemoteHost = new System.Windows.Forms.Label();
            this._lblWorkspace = new System.Windows.Forms.Label();
            this._lblScenarioName = new System.Windows.Forms.Label();
            this._tbxRemoteHost = new System.Windows.Forms.TextBox();
            this._cbxWorkspace = new System.Windows.Forms.ComboBox();
            this._cbxScenarioName = new System.Windows.Forms.ComboBox();
            this._btnConnect = new System.Windows.Forms.Button();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._pageText = new System.Windows.Forms.TabPage();
            this._pageError = new System.Windows.Forms.TabPage();
            this._rbxErrors = new System.Windows.Forms.RichTextBox();
            this._pageChart = new System.Windows.Forms.TabPage();
            this._chart = new ChartCtrl();
            this._flpCheckBoxes = new System.Windows.Forms.FlowLayoutPanel();
            this._ckbLocal = new System.Windows.Forms.CheckBox();
            this._ckbCloseOnCompletion = new System.Windows.Forms.CheckBox();
            this._ckbFixedSeed = new System.Windows.Forms.CheckBox();
            this._tbxMaxProcesses = new System.Windows.Forms.TextBox();
            this._lblMaxProcesses = new System.Windows.Forms.Label();
            this._tlp.SuspendLayout();
            this._tabCtrl.SuspendLayout();
            this._pageText.SuspendLayout();
            this._pageError.SuspendLayout();
            this._pageChart.SuspendLayout();
            this._flpCheckBoxes.SuspendLayout();
            this.SuspendLayout();
            // 
            // _rbxMonitorOutput
            // 
            this._rbxMonitorOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._rbxMonitorOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rbxMonitorOutput.HideSelection = false;
            this._rbxMonitorOutput.Location = new System.Drawing.Point(3, 3);
            this._rbxMonitorOutput.Name = "_rbxMonitorOutput";
            this._rbxMonitorOutput.ReadOnly = true;
            this._rbxMonitorOutput.Size = new System.Drawing.Size(472, 177);
            this._rbxMonitorOutput.TabIndex = 0;
            this._rbxMonitorOutput.Text = "";
            // 
            // _btnStart
            // 
            this._btnStart.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnStart.Location = new System.Drawing.Point(171, 460);
            this._btnStart.Name = "_btnStart";
            this._btnStart.Size = new System.Drawing.Size(75, 23);
            this._btnStart.TabIndex = 0;
            this._btnStart.Text = "Start";
            this._btnStart.UseVisualStyleBackColor = true;
            this._btnStart.Click += new System.EventHandler(this._btnStart_Click);
            // 
            // _btnPause
            // 
            this._btnPause.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnPause.Location = new System.Drawing.Point(252, 460);
            this._btnPause.Name = "_btnPause";
            this._btnPause.Size = new System.Drawing.Size(75, 23);
            this._btnPause.TabIndex = 1;
            this._btnPause.Text = "Pause";
            this._btnPause.UseVisualStyleBackColor = true;
            this._btnPause.Click += new System.EventHandler(this._btnPause_Click);
            // 
            // _btnResume
            // 
            this._btnResume.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnResume.Location = new System.Drawing.Point(333, 460);
            this._btnResume.Name = "_btnResume";
            this._btnResume.Size = new System.Drawing.Size(75, 23);
            this._btnResume.TabIndex = 2;
            this._btnResume.Text = "Resume";
            this._btnResume.UseVisualStyleBackColor = true;
            this._btnResume.Click += new System.EventHandler(this._btnResume_Click);
            // 
            // _btnExit
            // 
            this._btnExit.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnExit.Location = new System.Drawing.Point(414, 460);
            this._btnExit.Name = "_btnExit";
            this._btnExit.Size = new System.Drawing.Size(75, 23);
            this._btnExit.TabIndex = 3;
            this._btnExit.Text = "End";
            this._btnExit.UseVisualStyleBackColor = true;
            this._btnExit.Click += new System.EventHandler(this._btnEnd_Click);
            // 
            // _lblServer
            // 
            this._lblServer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblServer.AutoSize = true;
            this._lblServer.Location = new System.Drawing.Point(3, 8);
            this._lblServer.Name = "_lblServer";
            this._lblServer.Size = new System.Drawing.Size(82, 13);
            this._lblServer.TabIndex = 5;
            this._lblServer.Text = "Server Location";
            this._lblServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblScenario
            // 
            this._lblScenario.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblScenario.AutoSize = true;
            this._lblScenario.Location = new System.Drawing.Point(3, 37);
            this._lblScenario.Name = "_lblScenario";
            this._lblScenario.Size = new System.Drawing.Size(68, 13);
            this._lblScenario.TabIndex = 6;
            this._lblScenario.Text = "Scenario File";
            this._lblScenario.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblSchema
            // 
            this._lblSchema.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblSchema.AutoSize = true;
            this._lblSchema.Location = new System.Drawing.Point(3, 66);
            this._lblSchema.Name = "_lblSchema";
            this._lblSchema.Size = new System.Drawing.Size(90, 13);
            this._lblSchema.TabIndex = 7;
            this._lblSchema.Text = "Schema Location";
            this._lblSchema.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblReplicates
            // 
            this._lblReplicates.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblReplicates.AutoSize = true;
            this._lblReplicates.Location = new System.Drawing.Point(3, 172);
            this._lblReplicates.Name = "_lblReplicates";
            this._lblReplicates.Size = new System.Drawing.Size(57, 13);
            this._lblReplicates.TabIndex = 17;
            this._lblReplicates.Text = "Replicates";
            this._lblReplicates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbxServer
            // 
            this._tbxServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxServer, 4);
            this._tbxServer.Location = new System.Drawing.Point(99, 4);
            this._tbxServer.Name = "_tbxServer";
            this._tbxServer.ReadOnly = true;
            this._tbxServer.Size = new System.Drawing.Size(309, 20);
            this._tbxServer.TabIndex = 4;
            // 
            // _tbxScenario
            // 
            this._tbxScenario.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxScenario, 4);
            this._tbxScenario.Location = new System.Drawing.Point(99, 33);
            this._tbxScenario.Name = "_tbxScenario";
            this._tbxScenario.ReadOnly = true;
            this._tbxScenario.Size = new System.Drawing.Size(309, 20);
            this._tbxScenario.TabIndex = 6;
            // 
            // _tbxSchema
            // 
            this._tbxSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxSchema, 4);
            this._tbxSchema.Location = new System.Drawing.Point(99, 62);
            this._tbxSchema.Name = "_tbxSchema";
            this._tbxSchema.ReadOnly = true;
            this._tbxSchema.Size = new System.Drawing.Size(309, 20);
            this._tbxSchema.TabIndex = 8;
            // 
            // _tbxReplicates
            // 
            this._tbxReplicates.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._tbxReplicates.Location = new System.Drawing.Point(99, 169);
            this._tbxReplicates.Name = "_tbxReplicates";
            this._tbxReplicates.Size = new System.Drawing.Size(66, 20);
            // Mono's table layout otherwise gives this left-anchored box no width.
            this._tbxReplicates.MinimumSize = new System.Drawing.Size(66, 0);
            this._tbxReplicates.TabIndex = 14;
            this._tbxReplicates.Validated += new System.EventHandler(this._tbxReplicates_Validated);
            // 
            // _btnSetServer
            // 
            this._btnSetServer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnSetServer.Location = new System.Drawing.Point(414, 3);
            this._btnSetServer.Name = "_btnSetServer";
            this._btnSetServer.Size = new System.Drawing.Size(75, 23);
            this._btnSetServer.TabIndex = 5;
            this._btnSetServer.Text = "Browse";
            this._btnSetServer.UseVisualStyleBackColor = true;
            this._btnSetServer.Click += new System.EventHandler(this._btnSetServer_Click);
            // 
            // _btnSetScenario
            // 
            this._btnSetScenario.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnSetScenario.Location = new System.Drawing.Point(414, 32);
            this._btnSetScenario.Name = "_btnSetScenario";
            this._btnSetScenario.Size = new System.Drawing.Size(75, 23);
            this._btnSetScenario.TabIndex = 7;
            this._btnSetScenario.Text = "Browse";
            this._btnSetScenario.UseVisualStyleBackColor = true;
            this._btnSetScenario.Click += new System.EventHandler(this._btnSetScenario_Click);
            // 
            // _btnSetSchema
            // 
            this._btnSetSchema.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnSetSchema.Location = new System.Drawing.Point(414, 61);
            this._btnSetSchema.Name = "_btnSetSchema";
            this._btnSetSchema.Size = new System.Drawing.Size(75, 23);
            this._btnSetSchema.TabIndex = 9;
            this._btnSetSchema.Text = "Browse";
            this._btnSetSchema.UseVisualStyleBackColor = true;
            this._btnSetSchema.Click += new System.EventHandler(this._btnSetSchema_Click);
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 6;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._lblServer, 0, 0);
            this._tlp.Controls.Add(this._btnExit, 5, 9);
            this._tlp.Controls.Add(this._btnSetSchema, 5, 2);
            this._tlp.Controls.Add(this._btnResume, 4, 9);
            this._tlp.Controls.Add(this._lblScenario, 0, 1);
            this._tlp.Controls.Add(this._btnPause, 3, 9);
            this._tlp.Controls.Add(this._btnSetScenario, 5, 1);
            this._tlp.Controls.Add(this._btnStart, 2, 9);
            this._tlp.Controls.Add(this._lblSchema, 0, 2);
            this._tlp.Controls.Add(this._btnSetServer, 5, 0);
            this._tlp.Controls.Add(this._tbxServer, 1, 0);
            this._tlp.Controls.Add(this._tbxSchema, 1, 2);
            this._tlp.Controls.Add(this._tbxScenario, 1, 1);
            this._tlp.Controls.Add(this._lblRemoteHost, 0, 3);
            this._tlp.Controls.Add(this._lblWorkspace, 0, 4);
            this._tlp.Controls.Add(this._lblScenarioName, 0, 5);
            this._tlp.Controls.Add(this._tbxRemoteHost, 1, 3);
            this._tlp.Controls.Add(this._cbxWorkspace, 1, 4);
            this._tlp.Controls.Add(this._cbxScenarioName, 1, 5);
            this._tlp.Controls.Add(this._btnConnect, 3, 3);
            this._tlp.Controls.Add(this._tabCtrl, 0, 7);
            this._tlp.Controls.Add(this._flpCheckBoxes, 0, 8);
            this._tlp.Controls.Add(this._tbxReplicates, 1, 6);
            this._tlp.Controls.Add(this._lblReplicates, 0, 6);
            this._tlp.Controls.Add(this._tbxMaxProcesses, 5, 6);
            this._tlp.Controls.Add(this._lblMaxProcesses, 3, 6);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 10;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(492, 486);
            this._tlp.TabIndex = 14;
            // 
            // _lblRemoteHost
            // 
            this._lblRemoteHost.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblRemoteHost.AutoSize = true;
            this._lblRemoteHost.Location = new System.Drawing.Point(2, 94);
            this._lblRemoteHost.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblRemoteHost.Name = "_lblRemoteHost";
            this._lblRemoteHost.Size = new System.Drawing.Size(69, 13);
            this._lblRemoteHost.TabIndex = 14;
            this._lblRemoteHost.Text = "Remote Host";
            this._lblRemoteHost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblWorkspace
            // 
            this._lblWorkspace.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblWorkspace.AutoSize = true;
            this._lblWorkspace.Location = new System.Drawing.Point(2, 120);
            this._lblWorkspace.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblWorkspace.Name = "_lblWorkspace";
            this._lblWorkspace.Size = new System.Drawing.Size(62, 13);
            this._lblWorkspace.TabIndex = 15;
            this._lblWorkspace.Text = "Workspace";
            this._lblWorkspace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblScenarioName
            // 
            this._lblScenarioName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblScenarioName.AutoSize = true;
            this._lblScenarioName.Location = new System.Drawing.Point(2, 145);
            this._lblScenarioName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblScenarioName.Name = "_lblScenarioName";
            this._lblScenarioName.Size = new System.Drawing.Size(80, 13);
            this._lblScenarioName.TabIndex = 16;
            this._lblScenarioName.Text = "Scenario Name";
            this._lblScenarioName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbxRemoteHost
            // 
            this._tbxRemoteHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxRemoteHost, 2);
            this._tbxRemoteHost.Location = new System.Drawing.Point(98, 90);
            this._tbxRemoteHost.Margin = new System.Windows.Forms.Padding(2);
            this._tbxRemoteHost.Name = "_tbxRemoteHost";
            this._tbxRemoteHost.Size = new System.Drawing.Size(149, 20);
            this._tbxRemoteHost.TabIndex = 10;
            this._tbxRemoteHost.TextChanged += new System.EventHandler(this._tbxRemoteHost_TextChanged);
            this._tbxRemoteHost.Validated += new System.EventHandler(this._tbxRemoteHost_Validated);
            // 
            // _cbxWorkspace
            // 
            this._cbxWorkspace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._cbxWorkspace, 2);
            this._cbxWorkspace.FormattingEnabled = true;
            this._cbxWorkspace.Location = new System.Drawing.Point(98, 116);
            this._cbxWorkspace.Margin = new System.Windows.Forms.Padding(2);
            this._cbxWorkspace.Name = "_cbxWorkspace";
            this._cbxWorkspace.Size = new System.Drawing.Size(149, 21);
            this._cbxWorkspace.TabIndex = 12;
            this._cbxWorkspace.SelectedIndexChanged += new System.EventHandler(this._cbxWorkspace_SelectedIndexChanged);
            // 
            // _cbxScenarioName
            // 
            this._cbxScenarioName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._cbxScenarioName, 2);
            this._cbxScenarioName.FormattingEnabled = true;
            this._cbxScenarioName.Location = new System.Drawing.Point(98, 141);
            this._cbxScenarioName.Margin = new System.Windows.Forms.Padding(2);
            this._cbxScenarioName.Name = "_cbxScenarioName";
            this._cbxScenarioName.Size = new System.Drawing.Size(149, 21);
            this._cbxScenarioName.TabIndex = 13;
            this._cbxScenarioName.SelectedIndexChanged += new System.EventHandler(this._cbxScenarioName_SelectedIndexChanged);
            // 
            // _btnConnect
            // 
            this._btnConnect.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnConnect.Location = new System.Drawing.Point(251, 89);
            this._btnConnect.Margin = new System.Windows.Forms.Padding(2);
            this._btnConnect.Name = "_btnConnect";
            this._btnConnect.Size = new System.Drawing.Size(75, 23);
            this._btnConnect.TabIndex = 11;
            this._btnConnect.Text = "Connect";
            this._btnConnect.UseVisualStyleBackColor = true;
            this._btnConnect.Click += new System.EventHandler(this._btnConnect_Click);
            // 
            // _tabCtrl
            // 
            this._tlp.SetColumnSpan(this._tabCtrl, 6);
            this._tabCtrl.Controls.Add(this._pageText);
            this._tabCtrl.Controls.Add(this._pageError);
            this._tabCtrl.Controls.Add(this._pageChart);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(3, 197);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(486, 209);
            this._tabCtrl.TabIndex = 16;
            // 
            // _pageText
            // 
            this._pageText.Controls.Add(this._rbxMonitorOutput);
            this._pageText.Location = new System.Drawing.Point(4, 22);
            this._pageText.Name = "_pageText";
            this._pageText.Padding = new System.Windows.Forms.Padding(3);
            this._pageText.Size = new System.Drawing.Size(478, 183);
            this._pageText.TabIndex = 0;
            this._pageText.Text = "Text";
            this._pageText.UseVisualStyleBackColor = true;
            // 
            // _pageChart
            // 
            this._pageChart.Controls.Add(this._chart);
            this._pageChart.Location = new System.Drawing.Point(4, 22);
            this._pageChart.Name = "_pageNewChart";
            this._pageChart.Padding = new System.Windows.Forms.Padding(3);
            this._pageChart.Size = new System.Drawing.Size(478, 183);
            this._pageChart.TabIndex = 3;
            this._pageChart.Text = "Chart";
            this._pageChart.UseVisualStyleBackColor = true;
            // 
            // _pageError
            // 
            this._pageError.Controls.Add(this._rbxErrors);
            this._pageError.Location = new System.Drawing.Point(4, 22);
            this._pageError.Name = "_pageError";
            this._pageError.Padding = new System.Windows.Forms.Padding(3);
            this._pageError.Size = new System.Drawing.Size(478, 183);
            this._pageError.TabIndex = 1;
            this._pageError.Text = "Errors";
            this._pageError.UseVisualStyleBackColor = true;
            // 
            // _rbxErrors
            // 
            this._rbxErrors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._rbxErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rbxErrors.HideSelection = false;
            this._rbxErrors.Location = new System.Drawing.Point(3, 3);
            this._rbxErrors.Name = "_rbxErrors";
            this._rbxErrors.ReadOnly = true;
            this._rbxErrors.Size = new System.Drawing.Size(472, 177);
            this._rbxErrors.TabIndex = 1;
            this._rbxErrors.Text = "";
            // 
            // _chart
            // 
            this._chart.Location = new System.Drawing.Point(3, 3);
            this._chart.Name = "_myChart";
            this._chart.Size = new System.Drawing.Size(472, 177);
            this._chart.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // _flpCheckBoxes
            // 
            this._tlp.SetColumnSpan(this._flpCheckBoxes, 6);
            this._flpCheckBoxes.Controls.Add(this._ckbLocal);
            this._flpCheckBoxes.Controls.Add(this._ckbCloseOnCompletion);
            this._flpCheckBoxes.Controls.Add(this._ckbFixedSeed);
            this._flpCheckBoxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flpCheckBoxes.Location = new System.Drawing.Point(3, 412);
            this._flpCheckBoxes.Name = "_flpCheckBoxes";
            this._flpCheckBoxes.Size = new System.Drawing.Size(486, 42);
            this._flpCheckBoxes.TabIndex = 24;
            // 
            // _ckbLocal
            // 
            this._ckbLocal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbLocal.AutoSize = true;
            this._ckbLocal.Location = new System.Drawing.Point(3, 1);
            this._ckbLocal.Margin = new System.Windows.Forms.Padding(3, 1, 8, 1);
            this._ckbLocal.Name = "_ckbLocal";
            this._ckbLocal.Size = new System.Drawing.Size(82, 17);
            this._ckbLocal.TabIndex = 0;
            this._ckbLocal.Text = "Run Locally";
            this._ckbLocal.UseVisualStyleBackColor = true;
            this._ckbLocal.CheckedChanged += new System.EventHandler(this._ckbLocal_CheckedChanged);
            // 
            // _ckbCloseOnCompletion
            // 
            this._ckbCloseOnCompletion.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbCloseOnCompletion.AutoSize = true;
            this._ckbCloseOnCompletion.Location = new System.Drawing.Point(96, 1);
            this._ckbCloseOnCompletion.Margin = new System.Windows.Forms.Padding(3, 1, 8, 1);
            this._ckbCloseOnCompletion.Name = "_ckbCloseOnCompletion";
            this._ckbCloseOnCompletion.Size = new System.Drawing.Size(124, 17);
            this._ckbCloseOnCompletion.TabIndex = 1;
            this._ckbCloseOnCompletion.Text = "Close On Completion";
            this._ckbCloseOnCompletion.UseVisualStyleBackColor = true;
            this._ckbCloseOnCompletion.CheckedChanged += new System.EventHandler(this._ckbCloseOnCompletion_CheckedChanged);
            // 
            // _ckbFixedSeed
            // 
            this._ckbFixedSeed.AutoSize = true;
            this._ckbFixedSeed.Location = new System.Drawing.Point(231, 1);
            this._ckbFixedSeed.Margin = new System.Windows.Forms.Padding(3, 1, 8, 1);
            this._ckbFixedSeed.Name = "_ckbFixedSeed";
            this._ckbFixedSeed.Size = new System.Drawing.Size(152, 17);
            this._ckbFixedSeed.TabIndex = 2;
            this._ckbFixedSeed.Text = "Use Fixed Simulation Seed";
            this._ckbFixedSeed.UseVisualStyleBackColor = true;
            this._ckbFixedSeed.CheckedChanged += new System.EventHandler(this._ckbFixedSeed_CheckedChanged);
            //
            // _tbxMaxProcesses
            //
            this._tbxMaxProcesses.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._tbxMaxProcesses.Location = new System.Drawing.Point(414, 169);
            this._tbxMaxProcesses.Name = "_tbxMaxProcesses";
            this._tbxMaxProcesses.Size = new System.Drawing.Size(75, 20);
            this._tbxMaxProcesses.TabIndex = 15;
            this._tbxMaxProcesses.Validated += new System.EventHandler(this._tbxMaxProcesses_Validated);
            //
            // _lblMaxProcesses
            //
            this._lblMaxProcesses.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblMaxProcesses.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblMaxProcesses,2);
            this._lblMaxProcesses.Location = new System.Drawing.Point(253, 172);
            this._lblMaxProcesses.Name = "_lblMaxProcesses";
            this._lblMaxProcesses.Size = new System.Drawing.Size(155, 13);
            this._lblMaxProcesses.TabIndex = 26;
            this._lblMaxProcesses.Text = "Maximum Number of Processes";
            this._lblMaxProcesses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // HexSimMonitor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 486);
            this.Controls.Add(this._tlp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HexSimMonitor";
            this.Text = TITLE_PREFIX;
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this._tabCtrl.ResumeLayout(false);
            this._pageText.ResumeLayout(false);
            this._pageError.ResumeLayout(false);
            this._pageChart.ResumeLayout(false);
            this._flpCheckBoxes.ResumeLayout(false);
            this._flpCheckBoxes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion //Windows Forms Designer generated code

        #region HexSimMonitor Private Fields

        private System.ComponentModel.IContainer components;

        private RichTextBox _rbxMonitorOutput;
        private Button _btnStart;
        private Button _btnPause;
        private Button _btnResume;
        private Button _btnExit;
        private Label _lblServer;
        private Label _lblScenario;
        private Label _lblSchema;
        private Label _lblReplicates;
        private TextBox _tbxServer;
        private TextBox _tbxScenario;
        private TextBox _tbxSchema;
        private TextBox _tbxReplicates;
        private Button _btnSetServer;
        private Button _btnSetScenario;
        private Button _btnSetSchema;
        private TableLayoutPanel _tlp;
        private Label _lblRemoteHost;
        private Label _lblWorkspace;
        private Label _lblScenarioName;
        private TextBox _tbxRemoteHost;
        private ComboBox _cbxWorkspace;
        private ComboBox _cbxScenarioName;
        private CheckBox _ckbLocal;
        private CheckBox _ckbCloseOnCompletion;
        private Button _btnConnect;
        private TabControl _tabCtrl;
        private TabPage _pageText;
        private TabPage _pageError;
        private TabPage _pageChart;
        private RichTextBox _rbxErrors;
        private ChartCtrl _chart;


        private FlowLayoutPanel _flpCheckBoxes;
        private CheckBox _ckbFixedSeed;
        private TextBox _tbxMaxProcesses;
        private Label _lblMaxProcesses;

        /// <summary>
        /// Total replicates requested, always at least 1 through the Validated handler.
        /// </summary>
        private int _replicates;
        /// <summary>
        /// Last accepted replicate count, restored when the box holds bad input.
        /// </summary>
        private int _prevReplicates;

        /// <summary>
        /// Number of the next replicate to launch, starting at 1; it is passed to the engine as -x.
        /// </summary>
        private int _replicate;
        /// <summary>
        /// Raised at each launch and lowered at each normal exit or failed local launch.
        /// </summary>
        private int _runningProcesses;
        /// <summary>
        /// Largest number of engines Start launches at once; later launches come only from exits.
        /// </summary>
        private int _maxProcesses;
        /// <summary>
        /// Last accepted process limit, restored when the box holds bad input.
        /// </summary>
        private int _prevMaxProcesses;
        #endregion

        #region Private Methods

        /// <summary>
        /// Modified version of delTree
        /// </summary>
        private bool DeleteResults(string resultsDir)
        {
            var resultsDirInfo = new DirectoryInfo(resultsDir);
            if (resultsDirInfo.Exists == false)
            {
                return true;
            }

            try
            {
                resultsDirInfo.Delete(true);
            }
            catch (IOException e)
            {
                string s = e.Message;
                if (resultsDirInfo.GetFileSystemInfos().Length > 0)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Filled in RunScenario and emptied in serverProc_Exited, both on the UI thread;
        /// GetFreePorts skips pairs listed here.
        /// </summary>
        private List<int> _inUsePorts;  // To prevent consecutive sims from trying to use  the same ports.

        /// <summary>
        /// The five legend menu items; each records its position for _chartLegendUpdate.
        /// </summary>
        private LegendToolStripMenuItem _legendNone;
        private LegendToolStripMenuItem _legendUpperLeft;
        private LegendToolStripMenuItem _legendUpperRight;
        private LegendToolStripMenuItem _legendLowerRight;
        private LegendToolStripMenuItem _legendLowerLeft;
    }
}
