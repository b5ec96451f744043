/*
 * Lets the user pick a simulation log file and a tally setup, then either appends a command
 * argument entry to the workspace's batch reports XML file or runs OutputTransformer.exe at once
 * with the same arguments. The setup covers tally type, target, step range and, for trait counts,
 * a population, a set of traits and one trait combination. The constructor sets defaults, and
 * Browse calls SetDataSource, which opens the log and refills the population list, tally
 * selectors, step range, trait list and combination grid. The event handlers keep _selectedTraits,
 * the grid and the enabled controls in step with the user's choices. OK calls batch() or
 * generate() according to the action given to the constructor; generate() runs the child process
 * asynchronously and reports its progress through a SynchronizationContext captured on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;

using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI
{
    public partial class TallySelectorDialog : Form
    {
        #region constructor
        /// <summary>
        /// requestedAction decides whether OK writes a batch entry or runs the transformer, and
        /// OnLoad uses it to pick the button captions. Both trait lists start empty rather than
        /// null, so the trait and grid code can call Contains, Add and Clear before any log is
        /// loaded.
        /// </summary>
        public TallySelectorDialog(WorkspaceManager sdMgr, ActionRequest requestedAction)
        {
            InitializeComponent();
            _sdMgr = sdMgr;
            _availableTraits = new List<string>();
            _selectedTraits = new List<string>();
            // Must run before UpdateDgv, ComboIndex or SetComboIndex, because they look up the
            // check column by the COL_SELECTED name that this call creates.
            ConfigureDgv();
            _cbxOutputFormat.InitSelectionItems(typeof(OutputFormat));
            // CSV is the default output format. ToggleTallyDependentCtrls may later force it or
            // lock it for some tally types.
            _cbxOutputFormat.SetSelection(OutputFormat.csvFile);
            _nbxStepStart.Number = 0;
            _nbxStepStop.Number = 0;
            // The designed size becomes the minimum, so the sizable window cannot shrink below the
            // layout.
            MinimumSize = Size;

            // The path changes only through SetDataSource, after the file has been opened. batch()
            // and generate() read the log path from this box.
            this._tbxFile.ReadOnly = true;
            this._tbxFile.TabStop = false;

            _requestedAction = requestedAction;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Closes any log that is already open, then opens the new one and rebuilds every dependent
        /// control. The population list is bound before anything else because UpdateDgv reads its
        /// SelectedValue. The tally selectors are set before ToggleTallyDependentCtrls so that it
        /// sees a valid tally type. If the file does not exist, nothing is opened and the finally
        /// block disables the controls.
        /// </summary>
        public void SetDataSource(string fullName)
        {
            if (_logFile != null)
            {
                _logFile.Close();
                _logFile = null;
            }
            try
            {
                if (File.Exists(fullName))
                {
                    // The LogFile constructor may throw. If it does, _logFile is still null from
                    // the lines above, and the catch block leaves it that way.
                    _logFile = new LogFile(fullName);
                    _tbxFile.Text = fullName;
                    SetPopulationSelectorItems();
                    _cbxTallyType.InitSelectionItems(typeof(TallyMode));
                    _cbxTallyType.SetSelection(TallyMode.births);
                    _cbxTallyTarget.InitSelectionItems(typeof(TallyTarget));
                    _cbxTallyTarget.SetSelection(TallyTarget.groups);
                    ToggleTallyDependentCtrls();
                    _nbxStepStart.Number = 0;
                    // The stop step defaults to the last step recorded in the header, so a fresh
                    // selection covers the whole run from step 0.
                    _nbxStepStop.Number = (int)_logFile.Header.Steps;
                    UpdateTraitsSelector();
                    UpdateDgv();
                }
            }
            catch (Exception ex)
            {
                // Reached when a step after opening fails, for example binding populations. The
                // log is closed so no file handle stays open while the dialog shows no data.
                if (_logFile != null) _logFile.Close();
                _logFile = null;
            }
            finally
            {
                // Runs after a success, after a missing file and after an exception, so the
                // enabled state of the controls always matches whether a log is open.
                bool enabled = _logFile != null;
                if (!enabled)
                {
                    // With no log, this hides the trait panel and resets the target, and focus
                    // moves to Browse so the user can choose another file.
                    ToggleTallyDependentCtrls();
                    _btnBrowse.Select();
                }
                // The population selector is only usable for trait counts, which matches the
                // traitCounts branch of ToggleTallyDependentCtrls.
                _cbxPopulation.Enabled = enabled && (SelectedTally == TallyMode.traitCounts);
                _cbxTallyType.Enabled = enabled;
                _nbxStepStart.Enabled = enabled;
                _nbxStepStop.Enabled = enabled;

                _btnOk.Enabled = enabled;
            }
        }

        public void UpdateState()
        {
        }

        #endregion
       
        #region private methods
        /// <summary>
        /// Builds a "Use" checkbox column and a combination text column. Both are read-only to the
        /// user; the checkbox values are set only in code, by SetComboIndex and
        /// _dgv_CellContentClick, so at most one row is checked, like a radio group.
        /// </summary>
        private void ConfigureDgv()
        {
            // configure the hexmap data grid
            _dgv.Columns.Clear();
            DataGridViewColumn column;
            column = new DataGridViewCheckBoxColumn();
            column.Name = COL_SELECTED;
            column.HeaderText = "Use";
            column.ValueType = typeof(bool);
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.ReadOnly = true;
            this._dgv.Columns.Add(column);
            column = new DataGridViewTextBoxColumn();
            column.Name = COL_COMBO;
            column.HeaderText = "Combination";
            column.ValueType = typeof(string);
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column.FillWeight = 100;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.ReadOnly = true;
            this._dgv.Columns.Add(column);
        }

        /// <summary>
        /// The ItemCheck handler is detached while the list is rebuilt so that adding items does
        /// not run it, since it changes _selectedTraits and rebuilds the grid. An item is added
        /// checked when it is already in _selectedTraits, so a rebuild keeps the user's choices.
        /// </summary>
        private void UpdateTraitsSelector()
        {
            this._ckbTraits.ItemCheck -= _ckbTraits_ItemCheck;
            this._ckbTraits.Items.Clear();
            if (_availableTraits != null)
            {
                foreach (string traitName in _availableTraits)
                {
                    this._ckbTraits.Items.Add(traitName, _selectedTraits.Contains(traitName));
                }
            }
            this._ckbTraits.ItemCheck += _ckbTraits_ItemCheck;
        }

        /// <summary>
        /// Remembers the checked row and looks up the value list of each selected trait for the
        /// current population, in _selectedTraits order. It passes those lists to
        /// Traits.BuildTraitCombinations, adds one unchecked row for each returned string, and then
        /// restores the previously checked row where it still exists.
        /// </summary>
        private void UpdateDgv()
        {
            int comboIndex = ComboIndex;
            // The uint cast needs the population list to be bound first.
            // SetPopulationSelectorItems sets DataSource before calling this method.
            uint popId = (uint)_cbxPopulation.SelectedValue;

            List<List<string>> valuesList = new List<List<string>>();
            SortedList<string, List<string>> traitDict = _logFile.Header.Traits[popId];
            foreach (string traitName in _selectedTraits)
            {
                valuesList.Add(traitDict[traitName]);
            }

            List<string> combinations = Traits.BuildTraitCombinations(valuesList);
            _dgv.Rows.Clear();
            foreach (string combo in combinations)
            {
                _dgv.Rows.Add(new Object[] { false, combo });
            }
            // For example, with row 4 checked before and 2 rows now, the index becomes -1 and
            // SetComboIndex unchecks every row. An index equal to the row count is ignored by
            // SetComboIndex, and the rows stay unchecked as added.
            if (comboIndex > _dgv.Rows.Count)
            {
                // reset to blank
                comboIndex = -1;
            }
            SetComboIndex(comboIndex);
        }

        /// <summary>
        /// Detaches SelectedIndexChanged while binding so the handler does not run on half-built
        /// state. Items are name/id pairs: the name is shown and the uint id is the value. Binding
        /// selects the first population, whose trait names become the available list, and the trait
        /// selection is cleared before the trait list and grid are rebuilt.
        /// </summary>
        private void SetPopulationSelectorItems()
        {
            _cbxPopulation.SelectedIndexChanged -= _cbxPopulation_SelectedIndexChanged;
            _cbxPopulation.ValueMember = "Value";
            _cbxPopulation.DisplayMember = "Key";
            // The header pairs are copied into a List, which DataSource accepts as a binding
            // source. If the header lists no populations, SelectedValue is null and the uint cast
            // below throws into SetDataSource's catch.
            List<KeyValuePair<string, uint>> list = new List<KeyValuePair<string, uint>>();
            foreach (KeyValuePair<string, uint> kvp in _logFile.Header.PopulationIds)
            {
                list.Add(kvp);
            }
            _cbxPopulation.DataSource = list;
            _availableTraits = _logFile.Header.TraitNames[(uint)_cbxPopulation.SelectedValue];
            _selectedTraits.Clear();
            UpdateTraitsSelector();
            UpdateDgv();
            _cbxPopulation.SelectedIndexChanged += _cbxPopulation_SelectedIndexChanged;
        }

        /// <summary>
        /// Checks only the target row and unchecks the others; for example, with 3 rows and target
        /// 1 the column becomes false, true, false. A target of -1 unchecks every row. A target at
        /// or beyond the row count leaves the grid unchanged.
        /// </summary>
        private void SetComboIndex(int targetIndex)
        {
            if (targetIndex < _dgv.Rows.Count)
            {
                for (int i = 0; i < _dgv.Rows.Count; i++)
                {
                    _dgv[TallySelectorDialog.COL_SELECTED, i].Value = (i == targetIndex);
                }
            }
        }

        /// <summary>
        /// Loads the batch reports file if it exists, or starts a new document with a declaration
        /// and an OutputTransform root. It appends one args element holding two arg children, the
        /// tally specification and the log path, then rewrites the whole file. The dialog stays
        /// open afterwards, so several entries can be added in one session.
        /// </summary>
        private void batch()
        {
            #region create or load batch controller
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, loading the file does not fetch external DTDs or entities it may
            // reference.
            xdoc.XmlResolver = null;

            if (File.Exists(_sdMgr.CurrentWorkspace.BatchReportsFileFullName))
            {
                // load
                xdoc.Load(_sdMgr.CurrentWorkspace.BatchReportsFileFullName);
            }
            else
            {
                // new
                XmlDeclaration dec = xdoc.CreateXmlDeclaration("1.0", null, null);
                xdoc.AppendChild(dec);
                // Each later call appends another args element under this root element.
                XmlElement el = xdoc.CreateElement("OutputTransform"); ;
                xdoc.AppendChild(el);
            }
            #endregion

            XmlElement argsNode = xdoc.CreateElement("args");
            xdoc.DocumentElement.AppendChild(argsNode);

            XmlElement argNode = xdoc.CreateElement("arg");

            // Each selected trait is appended as :"name". For example, traits A then B give
            // :"A":"B" after the combination index.
            StringBuilder sb = new StringBuilder();
            foreach (string s in SelectedTraits)
            {
                sb.Append(":\"");
                sb.Append(s);
                sb.Append("\"");
            }

            GridGeometry grid = _sdMgr.Grid;
            // floaters sets only includeFloaters, groups sets only includeGroups, and
            // floatersAndGroups sets both. The groups flag is written first in the argument.
            bool includeFloaters = Target == TallyTarget.floaters || Target == TallyTarget.floatersAndGroups;
            bool includeGroups = Target == TallyTarget.groups || Target == TallyTarget.floatersAndGroups;
            char tallyCode = GetItemChar((TallyMode)_cbxTallyType.GetSelectionValue());
            string arg;
            // The population, combination index and trait names are added only for trait counts
            // with at least one trait selected. Trait counts with no traits use the short form
            // below. A combination must be checked, otherwise nothing is written.
            if (tallyCode == 't' && SelectedTraits.Count > 0)
            {
                if (ComboIndex < 0)
                {
                    MessageBox.Show("No trait combination selected",
                        "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                if (SelectedOutputFormat == OutputFormat.hexMap)
                {
                    // -hexmap:t:rows:cols:isnrw:start-stop:groups,floaters:popsid:tindex:trait1,trait2...
                    arg = String.Format("-hexmap:{0}:{1}:{2}:{3}:{4}-{5}:{6},{7}:{8}:{9}{10}",
                    tallyCode, grid.HexRows, grid.HexColumns, grid.Narrow.ToString().ToLower(),
                    StartStep, StopStep,
                    includeGroups.ToString().ToLower(), includeFloaters.ToString().ToLower(),
                    SelectedPopulationId, ComboIndex, sb.ToString());
                }
                else
                {
                    // -csv:t:rows:cols:isnrw:start-stop:groups,floaters:popsid:tindex:trait1,trait2...
                    arg = String.Format("-csv:{0}:{1}:{2}:{3}:{4}-{5}:{6},{7}:{8}:{9}{10}",
                        tallyCode, grid.HexRows, grid.HexColumns, grid.Narrow.ToString().ToLower(),
                        StartStep, StopStep,
                        includeGroups.ToString().ToLower(), includeFloaters.ToString().ToLower(),
                        SelectedPopulationId, ComboIndex, sb.ToString());
                }
            }
            else
            {
                // For example, births on a 100 by 200 grid over steps 0 to 50 with target groups
                // gives "-hexmap:b:100:200:" followed by Narrow in lower case, then
                // ":0-50:true,false".
                if (SelectedOutputFormat == OutputFormat.hexMap)
                {
                    arg = String.Format("-hexmap:{0}:{1}:{2}:{3}:{4}-{5}:{6},{7}",
                        tallyCode, grid.HexRows, grid.HexColumns, grid.Narrow.ToString().ToLower(),
                        StartStep, StopStep,
                        includeGroups.ToString().ToLower(), includeFloaters.ToString().ToLower());
                }
                else
                {
                    arg = String.Format("-csv:{0}:{1}:{2}:{3}:{4}-{5}:{6},{7}",
                        tallyCode, grid.HexRows, grid.HexColumns, grid.Narrow.ToString().ToLower(),
                        StartStep, StopStep,
                        includeGroups.ToString().ToLower(), includeFloaters.ToString().ToLower());
                }
            }
            argNode.InnerText = arg;
            argsNode.AppendChild(argNode);
            XmlElement logFileNode = xdoc.CreateElement("arg");
            logFileNode.InnerText = _tbxFile.Text;
            argsNode.AppendChild(logFileNode);

            // A null encoding makes XmlTextWriter write UTF-8. WriteContentTo writes every child
            // of the document, including the declaration, so the file is replaced by the updated
            // document.
            XmlTextWriter xw = new XmlTextWriter(_sdMgr.CurrentWorkspace.BatchReportsFileFullName, null);
            xw.Formatting = Formatting.Indented;
            xdoc.WriteContentTo(xw);
            xw.Close();

            // Keeps the batch mode that OnLoad and the Cancel button rely on.
            _requestedAction = ActionRequest.Batch;
        }


        /// <summary>
        /// Checks for a grid, then starts OutputTransformer.exe from the folder of the running
        /// assembly, with no window and with output redirected. The arguments are "-output", the
        /// same tally specification that batch() builds, and the quoted log path. A modeless
        /// progress dialog is updated from the child's output while it runs.
        /// </summary>
        private void generate()
        {
            Process proc = null;

            try
            {
                if (_sdMgr == null || _sdMgr.Grid == null)
                {
                    MessageBox.Show(
                        "Tally Selection's Grid Reference is null.\nCannot create tally data without a valid Grid.",
                        "Null Grid Reference", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                GridGeometry grid = _sdMgr.Grid;
                proc = new Process();
                proc.EnableRaisingEvents = true;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;

                proc.StartInfo.FileName = String.Format("{0}{1}OutputTransformer.exe",
                                                        Path.GetDirectoryName(
                                                            Assembly.GetExecutingAssembly()
                                                                .Location),
                                                        Path.DirectorySeparatorChar);

                char tallyCode = GetItemChar((TallyMode)_cbxTallyType.GetSelectionValue());

                StringBuilder sb = new StringBuilder();
                foreach (string s in SelectedTraits)
                {
                    sb.Append(":\"");
                    // Embedded double quotes are escaped with a backslash, so each trait name
                    // stays one quoted token on the command line.
                    sb.Append(s.Replace("\"", "\\\""));
                    sb.Append("\"");
                }

                bool includeFloaters = Target == TallyTarget.floaters || Target == TallyTarget.floatersAndGroups;
                bool includeGroups = Target == TallyTarget.groups || Target == TallyTarget.floatersAndGroups;

                if (tallyCode == 't' && SelectedTraits.Count > 0)
                {
                    if (ComboIndex < 0)
                    {
                        MessageBox.Show("No trait combination selected",
                            "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    if (SelectedOutputFormat == OutputFormat.hexMap)
                    {
                        // -output -hexmap:t:rows:cols:isnrw:start-stop:groups,floaters:popsid:tindex:trait1,trait2... "fullName"
                        proc.StartInfo.Arguments = String.Format(
                            "-output -hexmap:{0}:{1}:{2}:{3}:{4}-{5}:{6},{7}:{8}:{9}{10} \"{11}\"",
                            tallyCode, grid.HexRows, grid.HexColumns, grid.Narrow.ToString().ToLower(),
                            StartStep, StopStep,
                            includeGroups.ToString().ToLower(), includeFloaters.ToString().ToLower(),
                            SelectedPopulationId, ComboIndex, sb.ToString(), _tbxFile.Text);
                    }
                    else // csvFile
                    {
                        // -output -csv:t:rows:cols:isnrw:start-stop:groups,floaters:popsid:tindex:trait1,trait2... "fullName"
                        proc.StartInfo.Arguments = String.Format(
                            "-output -csv:{0}:{1}:{2}:{3}:{4}-{5}:{6},{7}:{8}:{9}{10} \"{11}\"",
                            tallyCode, grid.HexRows, grid.HexColumns, grid.Narrow.ToString().ToLower(),
                            StartStep, StopStep,
                            includeGroups.ToString().ToLower(), includeFloaters.ToString().ToLower(),
                            SelectedPopulationId, ComboIndex, sb.ToString(), _tbxFile.Text);
                    }
                }
                else
                {
                    if (SelectedOutputFormat == OutputFormat.hexMap)
                    {
                        // -output -hexmap:t:rows:cols:isnrw:start-stop:groups,floaters "fullName"
                        proc.StartInfo.Arguments = String.Format(
                            "-output -hexmap:{0}:{1}:{2}:{3}:{4}-{5}:{6},{7} \"{8}\"",
                            tallyCode, grid.HexRows, grid.HexColumns, grid.Narrow.ToString().ToLower(),
                            StartStep, StopStep,
                            includeGroups.ToString().ToLower(), includeFloaters.ToString().ToLower(),
                            _tbxFile.Text);
                    }
                    else //csvFile
                    {
                        // -output -csv:t:rows:cols:isnrw:start-stop:groups,floaters "fullName"
                        proc.StartInfo.Arguments = String.Format(
                            "-output -csv:{0}:{1}:{2}:{3}:{4}-{5}:{6},{7} \"{8}\"",
                            tallyCode, grid.HexRows, grid.HexColumns, grid.Narrow.ToString().ToLower(),
                            StartStep, StopStep,
                            includeGroups.ToString().ToLower(), includeFloaters.ToString().ToLower(),
                            _tbxFile.Text);
                    }
                }
                // The caption uses the tally's Description attribute, for example "Generating
                // Tally Births".
                string tallyDescr = AttributeUtils.GetDescription((TallyMode)_cbxTallyType.GetSelectionValue ());
                string caption = String.Format ("Generating Tally {0}", tallyDescr);
                _progressDialog = new ProgressDialog(caption, 0, 0);
                // Show is modeless, so this method returns while the child process runs and the
                // progress dialog stays up.
                _progressDialog.Show();
                // Captured on the UI thread because the process events arrive on other threads and
                // must post their dialog updates back here.
                _uiContext = SynchronizationContext.Current;
                bool started = proc.Start();
                proc.OutputDataReceived += proc_OutputDataReceived;
                // Exited is raised only because EnableRaisingEvents was set above.
                proc.Exited += proc_Exited;
                if (!started)
                {
                    MessageBox.Show("Tally generation failed");
                }
                // Both redirected streams are read asynchronously so neither pipe fills and blocks
                // the child. Error lines have no handler attached here.
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception in hexmap generation", MessageBoxButtons.OK);
            }
            // Reached after a normal start or after a caught exception, but not after the grid or
            // combination checks return early. Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
            _requestedAction = ActionRequest.Generate;
        }

        #endregion


        #region event handlers 
        /// <summary>
        /// Each population has its own trait names, so the old selection is cleared before the
        /// trait list and combinations are rebuilt.
        /// </summary>
        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            _availableTraits = _logFile.Header.TraitNames[(uint)_cbxPopulation.SelectedValue];
            _selectedTraits.Clear();
            UpdateTraitsSelector();
            UpdateDgv();
        }

        private void _cbxTallyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToggleTallyDependentCtrls ();
        }

        private void _cbxTallyTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void _cbxOutputFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// First resets to defaults: trait panel hidden, population disabled, target enabled and
        /// set to groups. Births minus deaths locks the target to groups and the output to CSV.
        /// Births locks the target to groups. Interactions lock floaters and groups. Dispersal flux
        /// and the barrier modes lock floaters. Trait counts lock floaters and groups and enable
        /// the population and trait panel. Other types leave the target free.
        /// </summary>
        private void ToggleTallyDependentCtrls()
        {
            // Off by default...
            _spl.Enabled = false;
            _spl.Visible = false;
            _cbxPopulation.Enabled = false;
            _cbxTallyTarget.Enabled = true;
            _cbxTallyTarget.SetSelection (TallyTarget.groups);


            if (_cbxTallyType.GetSelectionValue() != null
                && (TallyMode) _cbxTallyType.GetSelectionValue() == TallyMode.birthsMinusDeaths)
            {
                _cbxTallyTarget.SetSelection(TallyTarget.groups);
                _cbxTallyTarget.Enabled = false;
                _cbxOutputFormat.SetSelection(OutputFormat.csvFile);
                _cbxOutputFormat.Enabled = false;
            }

            else if (_cbxTallyType.GetSelectionValue () != null 
                && (TallyMode) _cbxTallyType.GetSelectionValue() == TallyMode.births)
            {
                _cbxOutputFormat.Enabled = true;
                _cbxTallyTarget.Enabled = false;
                _cbxTallyTarget.SetSelection(TallyTarget.groups);
            }

            else if (_cbxTallyType.GetSelectionValue () != null 
                && (TallyMode)_cbxTallyType.GetSelectionValue() == TallyMode.interactions)
            {
                _cbxTallyTarget.Enabled = false;
                _cbxTallyTarget.SetSelection(TallyTarget.floatersAndGroups);
            }

            else if (_cbxTallyType.GetSelectionValue() != null
                && ((TallyMode)_cbxTallyType.GetSelectionValue() == TallyMode.dispersalFlux
                || (TallyMode)_cbxTallyType.GetSelectionValue() == TallyMode.barrierReflections
                || (TallyMode)_cbxTallyType.GetSelectionValue() == TallyMode.barrierDeaths
                || (TallyMode)_cbxTallyType.GetSelectionValue() == TallyMode.barrierTransmissions))
                {
                _cbxOutputFormat.Enabled = true;
                _cbxTallyTarget.Enabled = false;
                _cbxTallyTarget.SetSelection(TallyTarget.floaters);
            }

            else if (_cbxTallyType.GetSelectionValue () != null 
                && (TallyMode)_cbxTallyType.GetSelectionValue() == TallyMode.traitCounts)
            {
                _cbxTallyTarget.Enabled = false;
                _cbxPopulation.Enabled = true;
                _spl.Enabled = true;
                _spl.Visible = true;
                _cbxTallyTarget.SetSelection(TallyTarget.floatersAndGroups);
            }
                
            else
            {
                _cbxOutputFormat.Enabled = true;
            }
        }

        /// <summary>
        /// A negative start becomes 0; a start above the stop step is lowered to it. For example,
        /// start 80 with stop 50 becomes 50.
        /// </summary>
        private void _nbxStepStart_Validated(object sender, EventArgs e)
        {
            // validate
            if (_nbxStepStart.Number < 0)
            {
                _nbxStepStart.Number = 0;
                return;
            }

            if (_nbxStepStart.Number > _nbxStepStop.Number)
            {
                _nbxStepStart.Number = _nbxStepStop.Number;
            }
        }

        /// <summary>
        /// Applies only while a log is open. A stop below the start is raised to it, and a stop
        /// above the header's step count is lowered to it; for example, 250 with 100 steps becomes
        /// 100.
        /// </summary>
        private void _nbxStepStop_Validated(object sender, EventArgs e)
        {
            // validate
            if (_logFile != null)
            {
                if (_nbxStepStop.Number < _nbxStepStart.Number)
                {
                    _nbxStepStop.Number = _nbxStepStart.Number;
                    return;
                }
                if (_nbxStepStop.Number > _logFile.Header.Steps)
                {
                    _nbxStepStop.Number = (int)_logFile.Header.Steps;
                }
            }
        }
        /// <summary>
        /// Maintain a selected traits collection so indices of the 
        /// generated combination strings match those in the input files.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ckbTraits_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes, so NewValue is used rather than the
            // checked items. Traits are appended in the order they are checked, so checking C and
            // then A gives [C, A], and that order sets the combination order built in UpdateDgv.
            if (e.CurrentValue != e.NewValue)
            {
                string traitName = (string)_ckbTraits.Items[e.Index];
                if (e.NewValue == CheckState.Checked)
                {
                    if (!_selectedTraits.Contains(traitName))
                    {
                        _selectedTraits.Add(traitName);
                    }
                }
                else if (e.NewValue == CheckState.Unchecked)
                {
                    if (_selectedTraits.Contains(traitName))
                    {
                        _selectedTraits.Remove(traitName);
                    }
                }
            }
            UpdateDgv();
        }

        /// <summary>
        /// Header clicks have row index -1 and are ignored. Clicking a checked box clears it,
        /// leaving no combination selected. Clicking an unchecked box makes that row the only
        /// checked one.
        /// </summary>
        private void _dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (_dgv.Columns[TallySelectorDialog.COL_SELECTED].Index == e.ColumnIndex)
            {
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)_dgv[e.ColumnIndex, e.RowIndex];
                bool b = (bool)cell.Value;
                if (b)
                {
                    cell.Value = false;
                }
                else
                {
                    SetComboIndex(e.RowIndex);
                }
            }
        }

        /// <summary>
        /// On a right-click, the clicked row's Use cell becomes the only selected cell and the
        /// current cell. Other buttons are left to the grid.
        /// </summary>
        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                _dgv.ClearSelection();
                _dgv[TallySelectorDialog.COL_SELECTED, e.RowIndex].Selected = true;
                _dgv.CurrentCell = _dgv[TallySelectorDialog.COL_SELECTED, e.RowIndex]; 
            }
        }

        /// <summary>
        /// Turn off column headers when this control is disabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dgv_EnabledChanged(object sender, EventArgs e)
        {
            _dgv.ColumnHeadersVisible = _dgv.Enabled;
        }

        /// <summary>
        /// Only .log files are offered. The dialog starts in the workspace results folder when a
        /// valid workspace is open.
        /// </summary>
        private void _btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "Log Files (.log)|*.log";
            if (_sdMgr != null && _sdMgr.CurrentWorkspaceIsValid)
            {
                open.InitialDirectory = _sdMgr.CurrentWorkspace.ResultsDir.FullName;
            }
            DialogResult dr = open.ShowDialog();
            if (dr != DialogResult.OK) return;
            SetDataSource(open.FileName);
        }

        /// <summary>
        /// In batch mode the dialog stays open after writing an entry; generate() sets DialogResult
        /// itself.
        /// </summary>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            if (_requestedAction == ActionRequest.Batch)
            {
                batch();
                return;
            }
            generate();
        }
 
        private SynchronizationContext _uiContext;

        // private method editor parses text for progress values
        private void proc_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Null data marks the end of the output stream.
            string s = e.Data;
            if (s == null) return;
            // The line holds four comma-separated fields, each parsed after a fixed prefix length:
            // total replicates, steps per replicate, current replicate counted from 1, and current
            // step. For example, 3 replicates of 100 steps at replicate 2, step 40 give a total of
            // 300 and a value of 140.
            if (s.StartsWith("Replicates:"))
            {
                string[] ss = s.Split(',');
                uint nr = UInt32.Parse(ss[0].Substring(11));
                uint ns = UInt32.Parse(ss[1].Substring(7));
                uint cr = UInt32.Parse(ss[2].Substring(11));
                uint cs = UInt32.Parse(ss[3].Substring(6));
                uint total = nr * ns;
                uint value = ((cr - 1) * ns) + cs;
                // This handler runs off the UI thread, so the update is posted. The dialog may
                // already have been cleared by proc_Exited, hence the null check.
                _uiContext.Post(delegate
                {
                    if (_progressDialog != null) _progressDialog.SetValue(total, value);
                }, null);
            }
        }

        private void proc_Exited(object sender, EventArgs e)
        {
            ((Process)sender).WaitForExit();
            _uiContext.Post(delegate
            {
                if (_progressDialog != null)
                {
                    _progressDialog.CloseDialog();
                    _progressDialog = null;
                }
            }, null);
        }
        #endregion

        #region IDispose
        protected override void OnClosing(CancelEventArgs e)
        {
            // Releases the log opened by SetDataSource when the dialog closes.
            if (_logFile != null) _logFile.Close();
            base.OnClosing(e);
        }
        #endregion

        #region private utils

        /// <summary>
        /// Maps each tally type to the one-letter code used in the transformer arguments; occupancy
        /// and unspecified both give 'u'. Only 't' makes batch() and generate() add the trait
        /// arguments.
        /// </summary>
        private char GetItemChar(TallyMode type)
        {
            if (type == TallyMode.births)
            {
                return 'b';
            }
            if (type == TallyMode.deaths)
            {
                return 'd';
            }
            if (type == TallyMode.birthsMinusDeaths)
            {
                return 'n';
            }
            if (type == TallyMode.traitCounts)
            {
                return 't';
            }
            if (type == TallyMode.barrierDeaths)
            {
                return 'x';
            }
            if (type == TallyMode.barrierReflections)
            {
                return 'y';
            }
            if (type == TallyMode.barrierTransmissions)
            {
                return 'z';
            }
            if (type == TallyMode.dispersalFlux)
            {
                return 'o';
            }
            if (type == TallyMode.interactions)
            {
                return 'i';
            }
            return 'u';
        }

        #endregion

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            // In batch mode this button reads "Done" and returns OK, since entries may already
            // have been written; otherwise it cancels.
            DialogResult = (_requestedAction == ActionRequest.Batch) ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>
        /// Sets the button captions from the requested action once the form loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_requestedAction == ActionRequest.Batch)
            {
                _btnOk.Text = "Batch";
            }
            else
            {
                _btnOk.Text = "Generate";
            }
            _btnCancel.Text = (_requestedAction == ActionRequest.Batch) ? "Done" : "Cancel";
        }
    }
}
