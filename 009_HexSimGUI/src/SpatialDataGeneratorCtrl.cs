/*
 * A WinForms control edits a SpatialDataGenerator's expression and its ordered list of input
 * names, picked from a scenario's population, hexmap and (optionally) persisted data names.
 * SetDataSource binds the generator and scenario and builds the candidate pools. UpdateState then
 * removes names the generator already uses from those pools and fills the combo box and grid. Add
 * and Delete move one name between the available pool and the used list. Those buttons, and
 * leaving the equation box, write the expression and names back to the generator and refresh the
 * validation tooltips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public class SpatialDataGeneratorCtrl : UserControl
    {
        /// <summary>
        /// Generator being edited; null until SetDataSource runs, and UpdateState and
        /// GeneratorStateWriteback do nothing while it is null.
        /// </summary>
        SpatialDataGenerator _curSrc;
        Scenario _theScenario;
        /// <summary>
        /// Selects which SetGenerator overload the write-back uses: true passes the scenario as
        /// well.
        /// </summary>
        bool _IsRegisteredSource;
        bool _allowPopulationAsInput;
        bool _allowPersistentHexmaps;
        /// <summary>
        /// Per-category pools of names not yet used; _availableInputNames is their concatenation as
        /// shown in the combo box, and _usedInputNames's order fixes each input's h number.
        /// </summary>
        List<string> _popInputNames;
        List<string> _sdInputNames;
        List<string> _generatedInputNames;
        List<string> _availableInputNames;
        List<string> _usedInputNames;

        public Scenario TheScenario { get { return _theScenario; } }
        public string Expression { get { return _curSrc == null ? "" : _curSrc.GeneratorExpression; } }
        /// <summary>
        /// Builds a fresh array on each call, empty when no generator is bound.
        /// </summary>
        public string[] InputNames
        {
            get
            {
                List<string> lno = new List<string>();
                if (_curSrc != null)
                    lno.AddRange(_curSrc.GeneratorInputNames);
                return lno.ToArray();
            }
        }

        public bool IsValidGeneratorData { get { return _curSrc != null; } }

        /// <summary>
        /// The combo box is a drop-down list, so non-empty Text means an item is selected.
        /// </summary>
        bool IsAddEnabled { get { return _cbxSeries.Items.Count > 0 && _cbxSeries.Text != ""; } }
        bool IsDelEnabled { get { return _dgv.Rows.Count > 0 && _dgv.SelectedRows.Count > 0;} }

        public SpatialDataGeneratorCtrl()
        {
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

        /// <summary>
        /// pars must hold the Scenario at [0], the registered flag at [1] and the population flag
        /// at [2], with an optional persisted-hexmap flag at [3] that defaults to false. Fewer than
        /// three elements throws, as does a wrong type. The pools are built before UpdateState
        /// because UpdateState subtracts the generator's used names from them.
        /// </summary>
        public void SetDataSource(object src, params object[] pars)
        {
            _curSrc = (SpatialDataGenerator)src;
            _theScenario = (Scenario)pars[0];
            _IsRegisteredSource = (bool)pars[1];
            _allowPopulationAsInput = (bool)pars[2];
            _allowPersistentHexmaps = false;
            if (pars.Length > 3)
                _allowPersistentHexmaps = (bool)pars[3];

            InitializeInputNameLists(_theScenario, _allowPopulationAsInput, _allowPersistentHexmaps);
            UpdateState();
        }
        public void InitState() { }

        /// <summary>
        /// Copies the generator's names into the used list and strips each from every pool.
        /// List.Remove ignores names a pool lacks, so a name from any category can be removed from
        /// all four lists.
        /// </summary>
        public void UpdateState()
        {
            if (_curSrc == null) return;

            _tbxEquation.Text = _curSrc.GeneratorExpression;
            _usedInputNames = new List<string>(_curSrc.GeneratorInputNames);
            foreach (string inputName in _usedInputNames)
            {
                _popInputNames.Remove(inputName);
                _sdInputNames.Remove(inputName);
                _generatedInputNames.Remove(inputName);
                _availableInputNames.Remove(inputName);
            }
            UpdateComboBox(_availableInputNames);
            UpdateDataGridView(_usedInputNames);

            _vtt.SetValidation(_lblInputNames, _curSrc.ValidGeneratorInputNames(_theScenario));

            MethodResult mr = _curSrc.ValidGeneratorExpression();
            _vtt.SetValidation(_tbxEquation, mr);
            _vtt.SetValidation(_lblEquation, mr);
        }

        /// <summary>
        /// The combined list is population names, then persisted names, then hexmap names, each
        /// group sorted on its own. Population and persisted groups appear only when their flags
        /// are set.
        /// </summary>
        void InitializeInputNameLists(Scenario scenario, bool allowPopulationAsInput, bool allowPersistedHexmaps)
        {
            PopParametersMgr popMgr = scenario.PopParams;
            HexmapsManager hmMgr = scenario.WSMgr.HMMgr;

            _popInputNames.Clear();
            if (allowPopulationAsInput)
            {
                _popInputNames.AddRange(popMgr.GeneratorInputNames);
                _popInputNames.Sort();
            }
            _sdInputNames.Clear();
            _sdInputNames.AddRange(hmMgr.GeneratorInputNames(scenario, false));
            _sdInputNames.Sort();

            _availableInputNames.Clear();
            if (allowPopulationAsInput)
                _availableInputNames.AddRange(_popInputNames);
            if (allowPersistedHexmaps)
            {
                _generatedInputNames.Clear();
                _generatedInputNames.AddRange(_theScenario.GetPersistantDataNames());
                _generatedInputNames.Sort();
                _availableInputNames.AddRange(_generatedInputNames);
            }
            _availableInputNames.AddRange(_sdInputNames);

            _usedInputNames = new List<string>();
        }

        /// <summary>
        /// A null list leaves the items untouched but still re-evaluates the Add button.
        /// </summary>
        void UpdateComboBox(List<string> inputNames)
        {
            if (inputNames != null)
            {
                _cbxSeries.Items.Clear();
                _cbxSeries.Items.AddRange(inputNames.ToArray());
            }
            _btnAdd.Enabled = IsAddEnabled;
        }

        /// <summary>
        /// Variables are numbered by position: used names A and B give rows h1=A and h2=B. Deleting
        /// A renumbers B to h1. Names the hexmap manager does not hold and that contain "Range
        /// Locations" get a presence/absence tooltip.
        /// </summary>
        void UpdateDataGridView(List<string> inputNames)
        {
            _dgv.Rows.Clear();
            for (int i = 0; i < inputNames.Count; i++)
            {
                string hstr = string.Format("h{0}", i + 1);
                _dgv.Rows.Add(new object[] { hstr, inputNames[i] });
                if (!_theScenario.WSMgr.HMMgr.Contains(inputNames[i]))                      // it's population data
                    if (inputNames[i].Contains("Range Locations"))                          // it must be a RangeLocations series
                            _dgv[_colInputName.Index, i].ToolTipText = "Present = 1 & Absent = 0";
            }

            _btnDel.Enabled = IsDelEnabled;
        }

        /// <summary>
        /// Removes the name from the first category pool that holds it and from the combined list.
        /// It is appended to the used list, so it takes the next h number.
        /// </summary>
        void AddInputName(string inputName)
        {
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

        /// <summary>
        /// Re-reads the scenario's current hexmap and population names to decide which pool gets
        /// the name back. A name found in none of the categories returns to no pool. The combined
        /// list is rebuilt as population, hexmap, then persisted names.
        /// </summary>
        void DelInputName(string inputName)
        {
            _usedInputNames.Remove(inputName);

            List<string> sdInputNames = new List<string>(_theScenario.WSMgr.HMMgr.GeneratorInputNames(_theScenario, false));
            List<string> popInputNames = new List<string>(_theScenario.PopParams.GeneratorInputNames);

            if (sdInputNames.Contains(inputName))
            {
                _sdInputNames.Add(inputName);
                _sdInputNames.Sort();
            }
            else if (popInputNames.Contains(inputName))
            {
                _popInputNames.Add(inputName);
                _popInputNames.Sort();
            }
            else if (_theScenario.GetPersistantDataNames().Contains(inputName))
            {
                _generatedInputNames.Add(inputName);
                _generatedInputNames.Sort();
            }

            _availableInputNames.Clear();
            _availableInputNames.AddRange(_popInputNames);
            _availableInputNames.AddRange(_sdInputNames);
            _availableInputNames.AddRange(_generatedInputNames);

            UpdateComboBox(_availableInputNames);
            UpdateDataGridView(_usedInputNames);
        }

        /// <summary>
        /// Looks the cell up by column name, so it reads the input name rather than the h label.
        /// </summary>
        string GetInputName(DataGridViewRow row)
        {
            return (string)row.Cells[_colInputName.Name].Value;
        }

        /// <summary>
        /// Pushes the current text and the used names, in order, into the generator, then shows
        /// input-name validity on the label and expression validity on both the textbox and its
        /// label.
        /// </summary>
        void GeneratorStateWriteback()
        {
            if (_curSrc == null) return;

            if (_IsRegisteredSource)
                _curSrc.SetGenerator(_tbxEquation.Text, _usedInputNames.ToArray(), _theScenario);
            else
                _curSrc.SetGenerator(_tbxEquation.Text, _usedInputNames.ToArray());
            
            _vtt.SetValidation(_lblInputNames, _curSrc.ValidGeneratorInputNames(_theScenario));

            MethodResult mr = _curSrc.ValidGeneratorExpression();
            _vtt.SetValidation(_tbxEquation, mr);
            _vtt.SetValidation(_lblEquation, mr);
        }

        /// <summary>
        /// Validated fires when focus leaves the box after validation passes, so typed equations
        /// are committed on leaving it.
        /// </summary>
        void _tbxEquation_Validated(object sender, EventArgs e)
        {
            GeneratorStateWriteback();
        }

        void _cbxSeries_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _btnAdd.Enabled = IsAddEnabled;
        }
        void _dgv_SelectionChanged(object sender, EventArgs e)
        {
            _btnDel.Enabled = IsDelEnabled;
        }
        /// <summary>
        /// _vtt stays inactive except while hovering a control that has a non-empty validation tip,
        /// so valid controls show no tooltip.
        /// </summary>
        void validation_MouseEnter(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            string tip = _vtt.GetToolTip(c);
            if (tip != "")
            {
                _vtt.Active = true;     // this must be after the textbox is validated so the _vtt will know of the invalidation
                _vtt.Show(tip, c);
            }
        }
        void validation_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            if (_vtt.Active)
                _vtt.Hide(c);

            _vtt.Active = false;
        }

        /// <summary>
        /// Clearing the selection leaves the combo text empty until the user picks again. The
        /// write-back runs even when nothing was added.
        /// </summary>
        void _btnAdd_Click(object sender, EventArgs e)
        {
            if (_cbxSeries.Text != "")
            {
                AddInputName(_cbxSeries.Text);
                _cbxSeries.SelectedIndex = -1;
            }
            GeneratorStateWriteback();
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected and that one name is deleted.
        /// </summary>
        void _btnDel_Click(object sender, EventArgs e)
        {
            if (_dgv.SelectedRows.Count > 0)
            {
                string inputName = GetInputName(_dgv.SelectedRows[0]);
                DelInputName(inputName);
            }

            GeneratorStateWriteback();
        }

        /// <summary>
        /// InitState runs before base.OnLoad, so Load event handlers see its effects.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            InitState();
            base.OnLoad(e);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes _vtt, which was created with that container.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout rows: 0 holds Add and the combo box, 2 the input-names label, 3 the grid (taking
        /// the remaining height), 4 Delete and 6 the equation label and textbox. Rows 1 and 5 are
        /// fixed 12-pixel spacers.
        /// </summary>
        void InitializeComponent()
        {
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
            this._btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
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
            this._tbxEquation.MouseLeave += new System.EventHandler(validation_MouseLeave);
            this._tbxEquation.Validated += new System.EventHandler(this._tbxEquation_Validated);
            this._tbxEquation.MouseEnter += new System.EventHandler(validation_MouseEnter);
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
            this._lblInputNames.MouseLeave += new System.EventHandler(validation_MouseLeave);
            this._lblInputNames.MouseEnter += new System.EventHandler(validation_MouseEnter);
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
            this._lblEquation.Text = "Generated Map  =";
            this._lblEquation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblEquation.MouseLeave += new System.EventHandler(validation_MouseLeave);
            this._lblEquation.MouseEnter += new System.EventHandler(validation_MouseEnter);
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
            // SpatialDataGeneratorCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "SpatialDataGeneratorCtrl";
            this.Size = new System.Drawing.Size(360, 360);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer-created child controls; _vtt holds the validation messages that the hover
        /// handlers show.
        /// </summary>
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


    }
}
