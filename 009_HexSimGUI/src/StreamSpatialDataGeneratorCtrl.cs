/*
 * A Windows Forms control for editing a stream spatial data generator, which is an expression plus
 * an ordered list of input names. SetDataSource takes the generator and a parameter array, builds
 * the candidate name lists from the scenario, then calls UpdateState. UpdateState takes out the
 * names the generator already uses and fills the combo box and grid. Add and Delete move a name
 * between the candidate lists and the used list. Each click, and each validated edit of the
 * expression box, writes the expression and used names back to the generator and refreshes the
 * validation tooltips.
 */
#region using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;
#endregion

namespace HexSimGUI {
	/// <summary>
	/// Summary description for StreamSpatialDataGeneratorCtrl.
	/// </summary>
	public class StreamSpatialDataGeneratorCtrl : UserControl {
		#region component designer data

		private System.ComponentModel.IContainer components = null;

		private TableLayoutPanel _tlp;
		private ComboBox _cbxSeries;
		private Button _btnDel;
		private Button _btnAdd;
		private TextBox _tbxEquation;
		private Label _lblInputNames;
		private DataGridView _dgv;
		private Label _lblEquation;
		private ValidationToolTip _vtt;
		private DataGridViewTextBoxColumn _colVariableName;
		private DataGridViewTextBoxColumn _colInputName;

		#endregion

		#region State Data

		/// <summary>
		/// The generator being edited. It is null until SetDataSource, and the public getters,
		/// UpdateState and the writeback all treat null as having no data.
		/// </summary>
		private StreamSpatialDataGenerator _curSrc;
		private Scenario _theScenario;

		/// <summary>
		/// Chooses which SetGenerator overload the writeback calls; when true, the scenario is
		/// passed as well.
		/// </summary>
		private bool _IsRegisteredSource;
		private bool _allowPopulationAsInput;
		private bool _allowPersistentStreamProperties;

		/// <summary>
		/// Candidate names split by source: population parameters, stream series properties, and
		/// persistent stream data. After UpdateState they hold only names that are not in use.
		/// </summary>
		private List<string> _popInputNames;
		private List<string> _sdInputNames;
		private List<string> _generatedInputNames;

		/// <summary>
		/// The three candidate lists joined in the order population, stream, persistent; this is
		/// what the combo box shows.
		/// </summary>
		private List<string> _availableInputNames;
		/// <summary>
		/// Names chosen as generator inputs; their order sets the grid variables h1, h2 and so on.
		/// </summary>
		private List<string> _usedInputNames;

		#endregion

		#region Controller Settings

		/// <summary>
		/// The running scenario
		/// </summary>
		public Scenario TheScenario {
			get { return _theScenario; }
		}

		/// <summary>
		/// The raw generator expression
		/// </summary>
		public string Expression {
			get {
				if (_curSrc == null)
					return "";
				return _curSrc.GeneratorExpression;
			}
		}

		/// <summary>
		/// Current list of selected inputNames
		/// </summary>
		public string[] InputNames {
			get {
				List<string> inputNames = new List<string>();
				if (_curSrc != null)
					inputNames.AddRange(_curSrc.GeneratorInputNames);
				// Returns a new array, which is empty when no generator is set.
				return inputNames.ToArray();
			}
		}

		/// <summary>
		/// Is there a data source
		/// </summary>
		public bool IsValidGeneratorData {
			get { return _curSrc != null; }
		}

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// constructor
		/// </summary>
		public StreamSpatialDataGeneratorCtrl() {
			InitializeComponent();
			_curSrc = null;
			_theScenario = null;
			_IsRegisteredSource = false;
			_allowPopulationAsInput = false;

			_popInputNames = new List<string>();
			_sdInputNames = new List<string>();
			_generatedInputNames = new List<string>();

			_availableInputNames = new List<string>();
			_usedInputNames = new List<string>();
		}

		#endregion

		#region state modifiers

		/// <summary>
		/// Change the underlying data source
		/// </summary>
		/// <param name="src">StreamSpatialDataGenerator source</param>
		public void SetDataSource(object src, params object[] pars) {
			// The pars layout is [0] Scenario, [1] registered flag, [2] population flag, and an
			// optional [3] persistent flag that defaults to false. Fewer than three entries, or
			// entries of other types, throw.
			_curSrc = (StreamSpatialDataGenerator)src;
			_theScenario = (Scenario)pars[0];
			this._IsRegisteredSource = (bool)pars[1];
			_allowPopulationAsInput = (bool)pars[2];
			_allowPersistentStreamProperties = false;
			if (pars.Length > 3)
				_allowPersistentStreamProperties = (bool)pars[3];
			// The lists must be rebuilt before UpdateState, because UpdateState prunes the names
			// the generator already uses.
			InitializeInputNameLists(_theScenario, _allowPopulationAsInput, _allowPersistentStreamProperties);
			UpdateState();
		}

		/// <summary>
		/// Initialize the state of the controller after loading
		/// </summary>
		public void InitState() { }

		/// <summary>
		/// Update the state of the controls when state state changes
		/// </summary>
		public void UpdateState() {
			if (_curSrc == null)
				return;
			_tbxEquation.Text = _curSrc.GeneratorExpression;
			// Each name the generator already uses is removed from every candidate list, so no
			// name appears in both the combo box and the grid.
			_usedInputNames = new List<string>(_curSrc.GeneratorInputNames);

			foreach (string inputName in _usedInputNames) {
				_popInputNames.Remove(inputName);
				_sdInputNames.Remove(inputName);
				_generatedInputNames.Remove(inputName);
				_availableInputNames.Remove(inputName);
			}

			UpdateComboBox(_availableInputNames);
			UpdateDataGridView(_usedInputNames);
			_vtt.SetValidation(_lblInputNames, _curSrc.ValidGeneratorInputNames( _theScenario ));
			MethodResult vm = _curSrc.ValidGeneratorExpression();
			_vtt.SetValidation(_tbxEquation, vm);
			_vtt.SetValidation(_lblEquation, vm);
		}

		private void InitializeInputNameLists(Scenario scenario, bool allowPopulationAsInput, bool allowPersistentStreamProperties) {
			PopParametersMgr popMgr = scenario.PopParams;
			StreamNetworksManager snMgr = scenario.WSMgr.SNMgr;

			_availableInputNames.Clear();
			_popInputNames.Clear();
			if (allowPopulationAsInput) {
				_popInputNames.AddRange(popMgr.GeneratorInputNames);
				_popInputNames.Sort();
				_availableInputNames.AddRange(_popInputNames);
			}

			_sdInputNames.Clear();
			foreach (string seriesName in snMgr.SeriesNames) {
				foreach (string propertyName in snMgr.GetPropertyNames(seriesName)) {
					// For example, series "A" with property "depth" gives the input name
					// "A:property:depth".
					string inputName = seriesName + ":property:" + propertyName;
					_sdInputNames.Add(inputName);
				}
			}
			_sdInputNames.Sort();
			_availableInputNames.AddRange(_sdInputNames);

			if (allowPersistentStreamProperties) {
				_generatedInputNames.Clear();
				foreach (string key in _theScenario.GetPersistantStreamDataNames()) {
					// Every persistent name is attached to the first series, so a scenario with
					// such names but no series throws here.
					string seriesName = snMgr.SeriesNames[0];
					string inputName = seriesName + ":property:" + key;
					_generatedInputNames.Add(inputName);
				}
				_generatedInputNames.Sort();
				_availableInputNames.AddRange(_generatedInputNames);
			}

			// Starts empty; UpdateState fills it from the generator.
			_usedInputNames = new List<string>();
		}

		/// <summary>
		/// Replace the combo box items with the inputNames
		/// </summary>
		private void UpdateComboBox(List<string> inputNames) {
			if (inputNames != null) {
				_cbxSeries.Items.Clear();
				_cbxSeries.Items.AddRange(inputNames.ToArray());
			}
			_btnAdd.Enabled = IsAddEnabled;
		}

		/// <summary>
		/// Replace the grid rows with the inputNames
		/// </summary>
		private void UpdateDataGridView(List<string> inputNames) {
			_dgv.Rows.Clear();

			for (int i = 0; i < inputNames.Count; ++i) {
				// Variables are numbered from 1 by row position, so the third used name becomes
				// "h3". Deleting a row renumbers every row after it.
				string vName = string.Format("h{0}", i + 1);
				_dgv.Rows.Add(new object[] { vName, inputNames[i] });
				// Range Locations inputs that are not in HMMgr get a tooltip giving their 1/0
				// meaning.
				if (!_theScenario.WSMgr.HMMgr.Contains(inputNames[i]) && inputNames[i].Contains("Range Locations"))
					_dgv[_colInputName.Index, i].ToolTipText = "Present = 1 & Absent = 0";
			}

			_btnDel.Enabled = IsDelEnabled;
		}

		/// <summary>
		/// Is it valid to press the ADD button
		/// </summary>
		private bool IsAddEnabled {
			// With a DropDownList the Text is the selected item, and it is empty once
			// SelectedIndex is -1.
			get { return (_cbxSeries.Items.Count > 0 && _cbxSeries.Text != ""); }
		}

		/// <summary>
		/// Is it valid to press the DEL button
		/// </summary>
		private bool IsDelEnabled {
			get { return (_dgv.Rows.Count > 0 && _dgv.SelectedRows.Count > 0); }
		}

		private void AddInputName(string inputName) {
			// The name is removed only from the first candidate list that contains it.
			if (_popInputNames.Contains(inputName))
				_popInputNames.Remove(inputName);
			else if (_sdInputNames.Contains(inputName))
				_sdInputNames.Remove(inputName);
			else if (_generatedInputNames.Contains(inputName))
				_generatedInputNames.Remove(inputName);
			_availableInputNames.Remove(inputName);
			_usedInputNames.Add(inputName);
			UpdateComboBox(_availableInputNames);
			UpdateDataGridView(_usedInputNames);
		}

		private void DelInputName(string inputName) {
			StreamNetworksManager snMgr = _theScenario.WSMgr.SNMgr;
			_usedInputNames.Remove(inputName);
			// The expected names are recomputed from the current scenario to decide which list
			// gets the name back. Stream properties are checked first, then population parameters,
			// then persistent data. A name that matches none of them leaves both the grid and the
			// combo box.
			List<string> ppInputNames = new List<string>(_theScenario.PopParams.GeneratorInputNames);
			List<string> expectedInputNames = new List<string>();
			expectedInputNames.Clear();
			foreach (string seriesName in snMgr.SeriesNames) {
				foreach (string propertyName in snMgr.GetPropertyNames(seriesName)) {
					string expectedName = seriesName + ":property:" + propertyName;
					expectedInputNames.Add(expectedName);
				}
			}
			List<string> expectedGeneratedInputNames = new List<string>();
			expectedGeneratedInputNames.Clear();
			foreach (string key in _theScenario.GetPersistantStreamDataNames()) {
				string seriesName = snMgr.SeriesNames[0];
				string generatedName = seriesName + ":property:" + key;
				expectedGeneratedInputNames.Add(generatedName);
			}

			if (expectedInputNames.Contains(inputName)) {
				_sdInputNames.Add(inputName);
				_sdInputNames.Sort();
			} else if (ppInputNames.Contains(inputName)) {
				_popInputNames.Add(inputName);
				_popInputNames.Sort();
			} else if (expectedGeneratedInputNames.Contains(inputName)) {
				_generatedInputNames.Add(inputName);
				_generatedInputNames.Sort();
			}
			// The available list is rebuilt in the same population, stream, persistent order used
			// at setup, with each part already sorted.
			_availableInputNames.Clear();
			_availableInputNames.AddRange(_popInputNames);
			_availableInputNames.AddRange(_sdInputNames);
			_availableInputNames.AddRange(_generatedInputNames);
			UpdateComboBox(_availableInputNames);
			UpdateDataGridView(_usedInputNames);
		}

		private string GetInputName(DataGridViewRow row) {
			return (string)row.Cells[_colInputName.Name].Value;
		}

		/// <summary>
		/// Pushes the box text and the used names into the generator, then revalidates both. If the
		/// generator rejects them, the error shows as a tooltip.
		/// </summary>
		private void GeneratorStateWriteback() {
			if (_curSrc == null)
				return;
			if (_IsRegisteredSource)
				_curSrc.SetGenerator(_tbxEquation.Text, _usedInputNames.ToArray(), _theScenario);
			else
				_curSrc.SetGenerator(_tbxEquation.Text, _usedInputNames.ToArray());
			_vtt.SetValidation(_lblInputNames, _curSrc.ValidGeneratorInputNames(_theScenario));
			MethodResult vm = _curSrc.ValidGeneratorExpression();
			_vtt.SetValidation(_tbxEquation, vm);
			_vtt.SetValidation(_lblEquation, vm);
		}

		#endregion

		#region event handlers

		private void _tbxEquation_Validated(object sender, EventArgs e) {
			GeneratorStateWriteback();
		}

		private void _cbxSeries_SelectionChangeCommitted(object sender, EventArgs e) {
			_btnAdd.Enabled = IsAddEnabled;
		}

		private void _dgv_SelectionChanged(object sender, EventArgs e) {
			_btnDel.Enabled = IsDelEnabled;
		}

		/// <summary>
		/// A tooltip appears only when the hovered control has a non-empty validation message.
		/// </summary>
		void validation_MouseEnter(object sender, EventArgs e) {
			Control c = (Control)sender;
			string tip = _vtt.GetToolTip(c);
			if (tip == "")
				return;
			_vtt.Active = true;
			_vtt.Show(tip, c);
		}

		void validation_MouseLeave(object sender, EventArgs e) {
			Control c = (Control)sender;
			if (_vtt.Active)
				_vtt.Hide(c);
			_vtt.Active = false;
		}

		private void _btnAdd_Click(object sender, EventArgs e) {
			if (_cbxSeries.Text != "") {
				this.AddInputName(_cbxSeries.Text);
				// Clearing the selection empties Text, so a second click cannot add the same name
				// again.
				_cbxSeries.SelectedIndex = -1;
			}
			GeneratorStateWriteback();
		}

		private void _btnDel_Click(object sender, EventArgs e) {
			// MultiSelect is off, so at most one row is selected.
			if (_dgv.SelectedRows.Count > 0) {
				string inputName = GetInputName(_dgv.SelectedRows[0]);
				DelInputName(inputName);
			}
			GeneratorStateWriteback();
		}

		#endregion

		#region utility methods

		/// <summary>
		/// initialize
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e) {
			// InitState has an empty body, so loading changes no state.
			InitState();
			base.OnLoad(e);
		}

		#endregion

		#region Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a seven-row table. Add and the combo box sit in row 0, the input label in row 2,
		/// and the grid fills row 3. Delete sits in row 4 and the equation in row 6, with rows 1
		/// and 5 as 12-pixel spacers.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._btnDel = new System.Windows.Forms.Button();
			this._btnAdd = new System.Windows.Forms.Button();
			this._tbxEquation = new System.Windows.Forms.TextBox();
			this._lblInputNames = new System.Windows.Forms.Label();
			this._dgv = new System.Windows.Forms.DataGridView();
			this._colVariableName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colInputName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._lblEquation = new System.Windows.Forms.Label();
			this._cbxSeries = new System.Windows.Forms.ComboBox();
			this._vtt = new HexSimGUI.ValidationToolTip(this.components);
			this._tlp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
			this.SuspendLayout();
			// 
			// _tlp
			// 
			this._tlp.ColumnCount = 3;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.Controls.Add(this._btnDel, 0, 4);
			this._tlp.Controls.Add(this._btnAdd, 0, 0);
			this._tlp.Controls.Add(this._tbxEquation, 2, 6);
			this._tlp.Controls.Add(this._lblInputNames, 0, 2);
			this._tlp.Controls.Add(this._dgv, 0, 3);
			this._tlp.Controls.Add(this._lblEquation, 0, 6);
			this._tlp.Controls.Add(this._cbxSeries, 1, 0);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(0, 0);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 7;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.Size = new System.Drawing.Size(360, 360);
			this._tlp.TabIndex = 8;
			// 
			// _btnDel
			// 
			this._btnDel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this._btnDel.Location = new System.Drawing.Point(3, 296);
			this._btnDel.Name = "_btnDel";
			this._btnDel.Size = new System.Drawing.Size(75, 23);
			this._btnDel.TabIndex = 3;
			this._btnDel.Text = "Delete";
			this._btnDel.UseVisualStyleBackColor = true;
			this._btnDel.Click += new System.EventHandler(this._btnDel_Click);
			// 
			// _btnAdd
			// 
			this._btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnAdd.Location = new System.Drawing.Point(3, 3);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(75, 23);
			this._btnAdd.TabIndex = 0;
			this._btnAdd.Text = "Add";
			this._btnAdd.UseVisualStyleBackColor = true;
			this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
			// 
			// _tbxEquation
			// 
			this._tbxEquation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tbxEquation.Location = new System.Drawing.Point(102, 337);
			this._tbxEquation.Name = "_tbxEquation";
			this._tbxEquation.Size = new System.Drawing.Size(255, 20);
			this._tbxEquation.TabIndex = 4;
			this._tbxEquation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._tbxEquation.Validated += new System.EventHandler(this._tbxEquation_Validated);
			this._tbxEquation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _lblInputNames
			// 
			this._lblInputNames.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblInputNames.AutoSize = true;
			this._tlp.SetColumnSpan(this._lblInputNames, 3);
			this._lblInputNames.Location = new System.Drawing.Point(3, 41);
			this._lblInputNames.Name = "_lblInputNames";
			this._lblInputNames.Size = new System.Drawing.Size(117, 13);
			this._lblInputNames.TabIndex = 13;
			this._lblInputNames.Text = "Generator Input Names";
			this._lblInputNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblInputNames.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._lblInputNames.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _dgv
			// 
			this._dgv.AllowUserToAddRows = false;
			this._dgv.AllowUserToDeleteRows = false;
			this._dgv.AllowUserToResizeRows = false;
			this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dgv.ColumnHeadersVisible = false;
			this._dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colVariableName,
            this._colInputName});
			this._tlp.SetColumnSpan(this._dgv, 3);
			this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dgv.Location = new System.Drawing.Point(3, 57);
			this._dgv.MultiSelect = false;
			this._dgv.Name = "_dgv";
			this._dgv.ReadOnly = true;
			this._dgv.RowHeadersVisible = false;
			this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._dgv.Size = new System.Drawing.Size(354, 233);
			this._dgv.TabIndex = 2;
			this._dgv.SelectionChanged += new System.EventHandler(this._dgv_SelectionChanged);
			// 
			// _colVariableName
			// 
			this._colVariableName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colVariableName.FillWeight = 20F;
			this._colVariableName.HeaderText = "Var";
			this._colVariableName.MinimumWidth = 20;
			this._colVariableName.Name = "_colVariableName";
			this._colVariableName.ReadOnly = true;
			// 
			// _colInputName
			// 
			this._colInputName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colInputName.FillWeight = 80F;
			this._colInputName.HeaderText = "Input Name";
			this._colInputName.MinimumWidth = 80;
			this._colInputName.Name = "_colInputName";
			this._colInputName.ReadOnly = true;
			// 
			// _lblEquation
			// 
			this._lblEquation.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblEquation.AutoSize = true;
			this._tlp.SetColumnSpan(this._lblEquation, 2);
			this._lblEquation.Location = new System.Drawing.Point(3, 340);
			this._lblEquation.Name = "_lblEquation";
			this._lblEquation.Size = new System.Drawing.Size(93, 13);
			this._lblEquation.TabIndex = 14;
			this._lblEquation.Text = "Property =";
			this._lblEquation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblEquation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._lblEquation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _cbxSeries
			// 
			this._cbxSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._cbxSeries, 2);
			this._cbxSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxSeries.FormattingEnabled = true;
			this._cbxSeries.Location = new System.Drawing.Point(84, 4);
			this._cbxSeries.Name = "_cbxSeries";
			this._cbxSeries.Size = new System.Drawing.Size(273, 21);
			this._cbxSeries.TabIndex = 1;
			this._cbxSeries.SelectionChangeCommitted += new System.EventHandler(this._cbxSeries_SelectionChangeCommitted);
			// 
			// _vtt
			// 
			this._vtt.Active = false;
			this._vtt.AutomaticDelay = 200;
			this._vtt.AutoPopDelay = 2000;
			this._vtt.InitialDelay = 200;
			this._vtt.ReshowDelay = 40;
			this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			this._vtt.ToolTipTitle = "Invalid Data";
			// 
			// StreamSpatialDataGeneratorCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tlp);
			this.Name = "StreamSpatialDataGeneratorCtrl";
			this.Size = new System.Drawing.Size(360, 360);
			this._tlp.ResumeLayout(false);
			this._tlp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
