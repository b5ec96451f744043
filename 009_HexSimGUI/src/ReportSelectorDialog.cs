using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using HexSimDomain;
using HexSimGUIUtils;


namespace HexSimGUI
{
    /// <summary>
    /// The terrestrial twin of the stream network report dialog: chooses a ReportMode report of
    /// a log file and the options that report takes on the OutputTransformer command line.
    /// </summary>
    public partial class ReportSelectorDialog : Form
    {
        #region Constructors

        /// <summary>
        /// Create an instance of this form.
        /// </summary>
        /// <param name="sdMgr">The WorkspaceManager associated with this instance's log file data source.</param>
		/// <param name="requestedAction">The action requested by the dialog.</param>
        public ReportSelectorDialog(WorkspaceManager sdMgr, ActionRequest requestedAction)
        {
            InitializeComponent();
            // The trait list's height as laid out at the designed size, before its row takes up
            // the room that hidden rows leave.
            _tSelHeight = _tSel.Height;

            _sdMgr = sdMgr;
            // This runs before the report type list is filled, so every dependent control starts
            // disabled and focus goes to Browse.
            SetDataSource("");

			_tbxFile.ReadOnly = true;
			_tbxFile.TabStop = false;

			_cbxReportType.InitSelectionItems(typeof(ReportMode));
			// unspecified is removed from the list, but SelectedReport still returns it when nothing
			// is selected, which checkForValidSelections rejects.
			_cbxReportType.RemoveItem(ReportMode.unspecified);
			_cbxReportType.SetSelection(ReportMode.births);

			Scenario s = _sdMgr.Scenarios[_sdMgr.CurrentScenario];
			string[] popChoices = s.PopParams.GetPopParametersNames();
			_cbxPopulation.InitSelectionItems(popChoices, popChoices.Length < 1);
			var defaultPopChoice = popChoices.Length < 1 ? "" : popChoices[0];
			_cbxPopulation.SetSelection(defaultPopChoice, false);

			_requestedAction = requestedAction;
			_reportParams = new List<HexSimGUIUtils.ReportParams>();
		}

		#endregion

		private void SetLogFile(string logFileFullName)
		{
			// Any previously opened log is closed before another is opened. If opening fails,
			// _logFile stays null.
			if (_logFile != null)
			{
				_logFile.Close();
				_logFile = null;
			}

			try
			{
				if (File.Exists(logFileFullName))
				{
					_logFile = new LogFile(logFileFullName);
				}
			}
			catch (System.Exception)
			{
				// dispose of whatever might exist
				if (_logFile != null)
				{
					_logFile.Close();
					_logFile = null;
				}
			}
		}

		/// <summary>
		/// Set the data set used to generate reports.
		/// </summary>
		/// <param name="logFileFullName">The log file containing the data for which reports will be generated.</param>
		public void SetDataSource(string logFileFullName)
        {
            // Null is treated the same as an empty name.
            _logFileFullName = logFileFullName == null ? "" : logFileFullName;
           
			bool have = File.Exists(_logFileFullName);
			if (have)
			{
				SetLogFile(logFileFullName);
				have = _logFile != null;
			}
			if (have)
			{
				// A log file that opens without a header counts as unusable.
				have = _logFile.Header != null;
			}

			if (!have)
			{
				// The name is cleared so that a rejected file is neither shown nor used for
				// reports.
				_logFileFullName = "";
                _btnBrowse.Select();
            }

            _nbxStepStart.Number = 0;
            // By default the stop step is the last step recorded in the log header.
            _nbxStepStop.Number = have ? (int)_logFile.Header.Steps : 0;
            _tbxFile.Text = _logFileFullName;

            ToggleStepRangeCtrls(have && AllowStepRange, StartOnly);
			ToggleTraitSelectionCtrls(have && AllowTraitSelection);
			_cbxReportType.Enabled = have;
            _btnOk.Enabled = have;
        }
        #region Member Variables

        public string LogFileFullName { get { return _logFileFullName; } }

        #endregion

        #region Accessors
        public ReportMode SelectedReport
        {
            get
			{
				var selEnum = _cbxReportType.GetSelectionValue();

				return (ReportMode)(selEnum == null ? ReportMode.unspecified : selEnum);
			}
        }

        public int StartStep { get { return _nbxStepStart.Number; } }

        public int StopStep { get { return _nbxStepStop.Number; } }

        public String PopulationName { get { return AllowTraitSelection ? _cbxPopulation.GetSelectionText() : ""; } }

        public bool OutputRawCountData { get { return _chkOutputRawCount.Checked; } }

        public List<string> SelectedTraits { get { return _tSel.SelectedTraits; } }

		/// <summary>
		/// The reports whose OutputTransformer option reads a step or a step range.
		/// </summary>
		public bool AllowStepRange
		{
			get
			{
				switch (SelectedReport)
				{
					case ReportMode.displacement:
					case ReportMode.dispersalSteps:
					case ReportMode.dispersalPaths:
					case ReportMode.genepop:
					case ReportMode.geneland:
					case ReportMode.arlequin:
					case ReportMode.structure:
					case ReportMode.productivity:
					case ReportMode.projectionMatrix:
						return true;
					default:
						return false;
				}
			}
		}

        /// <summary>
        /// The genetics input reports take a single time step rather than a range.
        /// </summary>
        public bool StartOnly
		{
			get
			{
				return SelectedReport == ReportMode.genepop || SelectedReport == ReportMode.arlequin || SelectedReport == ReportMode.structure;
			}
		}

		/// <summary>
		/// The reports whose option ends with a population and trait names.
		/// </summary>
		public bool AllowTraitSelection
		{
			get
			{
				switch (SelectedReport)
				{
					case ReportMode.genepop:
					case ReportMode.geneland:
					case ReportMode.arlequin:
					case ReportMode.structure:
					case ReportMode.productivity:
					case ReportMode.projectionMatrix:
						return true;
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// Only the projection matrix report reads the raw count flag.
		/// </summary>
		public bool AllowRawCountOutput
		{
			get
			{
				return SelectedReport == ReportMode.projectionMatrix;
			}
		}

		public ActionRequest RequestedAction { get { return _requestedAction; } }

		public List<HexSimGUIUtils.ReportParams> ReportParams { get { return _reportParams; } }

			#endregion

		#region Member Functions

		// called when we take a selection that allows for step range selection, or when that kind of report is no longer selected
		private void ToggleStepRangeCtrls(bool enableP, bool startOnly)
        { 
            _lblStepStart.Text = startOnly ? "Time Step" : "Start At Step";
            _lblStepStart.Enabled = enableP;
            _lblStepStart.Visible = enableP;
            _nbxStepStart.Enabled = enableP;
            _nbxStepStart.Visible = enableP;
            _lblStepStop.Enabled = enableP && !startOnly;
            _lblStepStop.Visible = enableP && !startOnly;
            _nbxStepStop.Enabled = enableP && !startOnly;
            _nbxStepStop.Visible = enableP && !startOnly;
        }

		// called when we take a selection that allows for trait selection, or when that kind of report is no longer selected
		private void ToggleTraitSelectionCtrls(bool enableP)
		{
			_lblPopulation.Enabled = enableP;
			_lblPopulation.Visible = enableP;
			_cbxPopulation.Enabled = enableP;
			_cbxPopulation.Visible = enableP;

			// The trait selector is shown only once a population name is selected.
			var enableSelector = enableP && !string.IsNullOrEmpty(_cbxPopulation.GetSelectionText());
			_tSel.Enabled = enableSelector;
			_tSel.Visible = enableSelector;
		}

		// called when we take a selection that allows for raw count output, or when that kind of report is no longer selected
		private void ToggleRawCountSelectionCtrls(bool enableP)
		{
			_chkOutputRawCount.Enabled = enableP;
			_chkOutputRawCount.Visible = enableP;
		}

		private void AdjustFormSize()
        {
            // _baseHeight stays 0 until OnLoad measures the layout, so calls from constructor-time
            // selection changes do nothing.
            if (_baseHeight > 0)
            {
                // ClientSize cannot go below MinimumSize, so the minimum is cleared first and then
                // pinned to the new size so the user cannot shrink the form below the visible
                // rows.
                this.MinimumSize = new Size(0, 0);
                int w = this.ClientSize.Width;
                int h = _baseHeight;
                if (AllowStepRange)
                {
                    h += _stepCtrlsHeight;
                }
				if (AllowTraitSelection)
				{
					h += _traitCtrlsHeight;
				}
				this.ClientSize = new Size(w, h);
                this.MinimumSize = this.Size;
            }
        }

        #endregion

		#region Event Handlers

		private void _cbxReportType_SelectedIndexChanged(object sender, EventArgs e)
		{
			ToggleStepRangeCtrls(_logFile != null && AllowStepRange, StartOnly);
			ToggleTraitSelectionCtrls(_logFile != null && AllowTraitSelection);
			// Reports without traits must not carry traits left over from an earlier selection.
			if (!AllowTraitSelection && _tSel.SelectedTraits != null)
			{
				_tSel.SelectedTraits.Clear();
				_tSel.UpdateState();
			}
			ToggleRawCountSelectionCtrls(AllowRawCountOutput);

			AdjustFormSize();
		}

		private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
		{
			string currPopName = _cbxPopulation.GetSelectionText();
			Scenario s = _sdMgr.Scenarios[_sdMgr.CurrentScenario];
			// A name that is not in the current scenario gives the trait selector a null source.
			PopParameters pop = s.PopParams.Contains(currPopName) ? s.PopParams[currPopName] : null;
			_tSel.SetDataSource(pop);
			ToggleTraitSelectionCtrls(_logFile != null && AllowTraitSelection);
		}

		/// <summary>
		/// The start step is kept within [0, stop]. It is compared with the current stop value, so
		/// the order of edits matters.
		/// </summary>
		private void _nbxStepStart_Validated(object sender, EventArgs e)
		{
			if (_nbxStepStart.Number < 0)
			{
				_nbxStepStart.Number = 0;
			}
			else if (_nbxStepStart.Number > _nbxStepStop.Number)
			{
				_nbxStepStart.Number = _nbxStepStop.Number;
			}
		}

		private void _nbxStepStop_Validated(object sender, EventArgs e)
		{
			// The stop step is kept within [start, header steps], but only while a log file is
			// open.
			if (_logFile != null)
			{
				if (_nbxStepStop.Number < _nbxStepStart.Number)
				{
					_nbxStepStop.Number = _nbxStepStart.Number;
				}
				else if (_nbxStepStop.Number > _logFile.Header.Steps)
				{
					_nbxStepStop.Number = (int)_logFile.Header.Steps;
				}
			}
		}

		private void _chkOutputRawCount_CheckedChanged(object sender, EventArgs e)
		{
		}
		
		private void _btnBrowse_Click(object sender, EventArgs e)
        {
			var openDialog = new OpenFileDialog();
			
			if (_sdMgr != null && _sdMgr.CurrentWorkspaceIsValid)
			{
				openDialog.InitialDirectory = _sdMgr.CurrentWorkspace.ResultsDir.FullName;
			}
			openDialog.Filter = "Log Files (.log)|*.log";
			var ret = openDialog.ShowDialog();
			if (ret != DialogResult.OK)
			{
				return;
			}

			SetDataSource(openDialog.FileName);
		}

        /// <summary>
        /// Handle the Generate button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnOk_Click(object sender, EventArgs e)
        {
			// In batch mode the dialog stays open and each click appends another entry, so the
			// same selection can be queued more than once.
			if (_requestedAction == ActionRequest.Batch)
			{
				if (checkForValidSelections("batch"))
				{
					// The traits are copied so that later clearing or editing in the trait
					// selector does not change entries already queued.
					_reportParams.Add(new HexSimGUIUtils.ReportParams(SelectedReport, AllowStepRange, StartOnly, StartStep, StopStep, 
																PopulationName, new List<string>(SelectedTraits), OutputRawCountData, LogFileFullName));
				}
			}
			else
			{
				if (checkForValidSelections("generate"))
				{
					DialogResult = DialogResult.OK;
				}
			}
		}

		private bool checkForValidSelections(string msgStub)
		{
			// The file is checked again here because it may have been removed after it was chosen.
			if (!File.Exists(_logFileFullName))
			{
				MessageBox.Show(string.Format("Cannot find log file \"{0}\"", _logFileFullName), "Invalid Log File",
									MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			else if (SelectedReport == ReportMode.unspecified)
			{
				MessageBox.Show(string.Format("Cannot {0} report of type \"{1}\"", msgStub, AttributeUtils.GetDescription(SelectedReport)), "Invalid Report Type",
									MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

        /// <summary>
        /// Handle the Cancel button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            // In batch mode this button reads "Done" and closes with OK even though nothing was
            // generated here; the queued entries are exposed through ReportParams.
            DialogResult = _requestedAction == ActionRequest.Batch ? DialogResult.OK : DialogResult.Cancel;
        }

        #endregion

        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

			_btnOk.Text = _requestedAction == ActionRequest.Batch ? "Batch" : "Generate";
			_btnCancel.Text = _requestedAction == ActionRequest.Batch ? "Done" : "Cancel";

			_stepCtrlsHeight = _nbxStepStart.Height + _nbxStepStart.Margin.Vertical;
            _stepCtrlsHeight += _nbxStepStop.Height + _nbxStepStop.Margin.Vertical;

			_traitCtrlsHeight = _cbxPopulation.Height + _cbxPopulation.Margin.Vertical;
			_traitCtrlsHeight += _tSelHeight + _tSel.Margin.Vertical;

			// The base height is the rows that always show (file, report type, raw count and
			// buttons), so AdjustFormSize adds back only the optional rows in use. The rows are
			// measured one by one: rows of hidden controls may already be laid out at 0 and the
			// trait list's row stretched over the room they leave. For example, two step boxes
			// 20 px tall with 3 px margins give 2 * (20 + 6) = 52.
			int[] rowHeights = _tlp.GetRowHeights();
			_baseHeight = _tlp.Margin.Vertical + _chkOutputRawCount.Height + _chkOutputRawCount.Margin.Vertical;
			for (int row = 0; row < rowHeights.Length; row++)
			{
				if (row < _tlp.GetRow(_nbxStepStart) || row > _tlp.GetRow(_tSel))
					_baseHeight += rowHeights[row];
			}

			AdjustFormSize();
        }
		#endregion

		public enum ActionRequest
		{
			[Description("Generate")]
			Generate,
			[Description("Batch")]
			Batch
		}

		private int																	_baseHeight;
		private int																	_stepCtrlsHeight;
		private int																	_traitCtrlsHeight;
		private int																	_tSelHeight;
		private WorkspaceManager													_sdMgr;
		private string																_logFileFullName;
		private LogFile																_logFile;
		private List<HexSimGUIUtils.ReportParams>											_reportParams;
		private ActionRequest														_requestedAction;

	}
}
