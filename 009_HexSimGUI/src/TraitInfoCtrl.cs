/*
 * A WinForms user control for editing one trait of a population: the trait's name, the accumulator
 * or locus it draws on, and its list of trait values shown in a grid. SetDataSource must run
 * first, because it stores the TraitInfo and PopParameters that nearly every handler reads, then
 * fills the name box and dropdown and builds grid columns that depend on the trait kind. Grid rows
 * bind through _itvBinder to _curInfo.Values. Edits reach the TraitInfo through cell validation
 * events, the context menu's add, delete, import and export commands, and the name box's
 * validation. After each row change, SetValidation writes error text into cells and into the
 * shared ValidationToolTip, which the mouse-enter handlers display.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI {
    public class TraitInfoCtrl : UserControl {
        /// <summary>
        /// These constants are used as DataPropertyName, so they must match property names on the
        /// trait value objects. COL_NAME_NAME is also the column name the cell validation handlers
        /// test for, and the caption of the name label.
        /// </summary>
        private const string COL_NAME_NAME = "Name";
        private const string COL_THRESHOLD_NAME = "Threshold";
        private const string COL_INITIAL_NAME = "InitialValue";
        private const string COL_BIRTH_NAME = "BirthValue";

        private System.ComponentModel.IContainer components;
        private ValidationToolTip _vtt;
        private TableLayoutPanel _tlp;
        private Label _lblAccumulator;
        private Label _lblTraitValues;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxAccumulators;
        private System.Windows.Forms.TextBox _tbxName;
        private System.Windows.Forms.Label _lblName;
        private DataGridView _dgv;
        private System.Windows.Forms.ContextMenuStrip _ctxMenu;
        private System.Windows.Forms.ToolStripMenuItem _ctxAdd;
        private System.Windows.Forms.ToolStripMenuItem _ctxDelete;
        private System.Windows.Forms.ToolStripMenuItem _ctxImport;
        private System.Windows.Forms.ToolStripMenuItem _ctxExport;
        /// <summary>
        /// Both stay null until SetDataSource is called, and most handlers dereference them without
        /// checking.
        /// </summary>
        private HexSimDomain.TraitInfo _curInfo;
        private HexSimDomain.PopParameters _curPop;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent. Grid row indices, binder
        /// positions and _curInfo positions are used interchangeably, so all three must keep the
        /// same order.
        /// </summary>
        private System.Windows.Forms.BindingSource _itvBinder;

        

        /// <summary>
        /// The components container owns the context menu and the validation tooltip, because both
        /// were constructed with it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a two-column table with the name at row 0, the dropdown at row 2, the values
        /// label at row 4 and the grid at row 5 spanning both columns. Rows 1 and 3 are 12-pixel
        /// spacers. The tooltip starts inactive and is switched on only by validation_MouseEnter.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblAccumulator = new System.Windows.Forms.Label();
            this._lblTraitValues = new System.Windows.Forms.Label();
            this._cbxAccumulators = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._tbxName = new System.Windows.Forms.TextBox();
            this._lblName = new System.Windows.Forms.Label();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxAdd = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxImport = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxExport = new System.Windows.Forms.ToolStripMenuItem();
            this._vtt = new ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this._ctxMenu.SuspendLayout();
            this.SuspendLayout();
            this._tlp.ColumnCount = 2;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._lblAccumulator, 0, 2);
            this._tlp.Controls.Add(this._lblTraitValues, 0, 4);
            this._tlp.Controls.Add(this._cbxAccumulators, 1, 2);
            this._tlp.Controls.Add(this._tbxName, 1, 0);
            this._tlp.Controls.Add(this._lblName, 0, 0);
            this._tlp.Controls.Add(this._dgv, 0, 5);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 6;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Size = new System.Drawing.Size(300, 230);
            this._tlp.TabIndex = 1;
            this._lblAccumulator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblAccumulator.AutoSize = true;
            this._lblAccumulator.Location = new System.Drawing.Point(3, 45);
            this._lblAccumulator.Name = "_lblAccumulator";
            this._lblAccumulator.Size = new System.Drawing.Size(66, 13);
            this._lblAccumulator.TabIndex = 1;
            this._lblAccumulator.Text = "Accumulator";
            this._lblTraitValues.AutoSize = true;
            this._lblTraitValues.Location = new System.Drawing.Point(3, 77);
            this._lblTraitValues.Name = "_lblTraitValues";
            this._lblTraitValues.Size = new System.Drawing.Size(63, 13);
            this._lblTraitValues.TabIndex = 4;
            this._lblTraitValues.Text = "Trait Values";
            this._lblTraitValues.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblTraitValues.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._cbxAccumulators.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._cbxAccumulators.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxAccumulators.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxAccumulators.EmptyStringText = ">>> None Selected <<<";
            this._cbxAccumulators.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxAccumulators.FormattingEnabled = true;
            this._cbxAccumulators.Location = new System.Drawing.Point(75, 41);
            this._cbxAccumulators.Name = "_cbxAccumulators";
            this._cbxAccumulators.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxAccumulators.Size = new System.Drawing.Size(222, 21);
            this._cbxAccumulators.TabIndex = 1;
            this._cbxAccumulators.SelectedIndexChanged += new System.EventHandler(this._cbxAccumulators_SelectedIndexChanged);
            this._cbxAccumulators.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxAccumulators.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._tbxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._tbxName.Location = new System.Drawing.Point(75, 3);
            this._tbxName.Name = "_tbxName";
            this._tbxName.Size = new System.Drawing.Size(222, 20);
            this._tbxName.TabIndex = 0;
            this._tbxName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._tbxName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxName_Validating);
            this._tbxName.Validated += new System.EventHandler(this._tbxName_Validated);
            this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(3, 6);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(35, 13);
            this._lblName.TabIndex = 8;
            this._lblName.Text = COL_NAME_NAME;
            this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._tlp.SetColumnSpan(this._dgv, 2);
            this._dgv.ContextMenuStrip = this._ctxMenu;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(3, 93);
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(294, 134);
            this._dgv.TabIndex = 9;
            this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this._dgv_CellPainting);
            this._dgv.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this._dgv_CellParsing);
            this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._dgv_CellValidating);
            this._dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._dgv_DataError);
            this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
            this._ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxAdd,
            this._ctxDelete,
            this._ctxImport,
            this._ctxExport});
            this._ctxMenu.Name = "_ctxMenu";
            this._ctxMenu.Size = new System.Drawing.Size(117, 48);
            this._ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ctxMenu_Opening);
            this._ctxAdd.Name = "_ctxAdd";
            this._ctxAdd.Size = new System.Drawing.Size(116, 22);
            this._ctxAdd.Text = "Add";
            this._ctxAdd.Click += new System.EventHandler(this._ctxAdd_Click);
            this._ctxDelete.Name = "_ctxDelete";
            this._ctxDelete.Size = new System.Drawing.Size(116, 22);
            this._ctxDelete.Text = "Delete";
            this._ctxDelete.Click += new System.EventHandler(this._ctxDelete_Click);
            this._ctxImport.Name = "_ctxImport";
            this._ctxImport.Size = new System.Drawing.Size(116, 22);
            this._ctxImport.Text = "Import";
            this._ctxImport.Click += new System.EventHandler(this._ctxImport_Click);            
            this._ctxExport.Name = "_ctxExport";
            this._ctxExport.Size = new System.Drawing.Size(116, 22);
            this._ctxExport.Text = "Export";
            this._ctxExport.Click += new System.EventHandler(this._ctxExport_Click);
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "TraitInfoCtrl";
            this.Size = new System.Drawing.Size(300, 230);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this._ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the row of the first selected cell, or -1 when nothing is selected. Because the
        /// right-click handler leaves exactly one cell selected, this is normally the row under the
        /// mouse.
        /// </summary>
        private int SelectedRowIndex {
            get {
                int index = -1;
                if (_dgv.SelectedCells.Count > 0) {
                    index = _dgv.SelectedCells[0].RowIndex;
                }
                return index;
            }
        }       

        public TraitInfoCtrl() {
            InitializeComponent();
            // The binder's CurrentItemChanged event revalidates the row whose item changed, so
            // value edits refresh error marks.
            _itvBinder = new BindingSource();
            _itvBinder.CurrentItemChanged += new EventHandler(_itvBinder_CurrentItemChanged);
        }

        /// <summary>
        /// Order matters: the name box, then the dropdown, then the grid columns and binding, each
        /// reading the fields set here.
        /// </summary>
        public void SetDataSource(TraitInfo curInfo, PopParameters curPop) {
            _curInfo = curInfo;
            _curPop = curPop;
            _tbxName.Text = _curInfo.Name;
            SetAccumLocusDataSource(_curInfo);
            SetDgvDataSource();
        }

        /// <summary>
        /// For accumulated traits, fills the dropdown with the population's accumulator names and
        /// shows it. For genetic traits, fills it with locus names but leaves its visibility
        /// unchanged. For any other trait, hides the dropdown and its label. A null trait leaves
        /// everything unchanged.
        /// </summary>
        private void SetAccumLocusDataSource(TraitInfo tInfo) {
            if (tInfo == null) {
                return;
            }
            if (tInfo is AccumulatedTraitInfo) {
                AccumulatedTraitInfo ati = (AccumulatedTraitInfo)tInfo;
                string[] accumNames = _curPop.AccumulatorData.AccumulatorNames;
                _cbxAccumulators.InitSelectionItems(accumNames);
                _cbxAccumulators.SetSelection(ati.AccumulatorName, true);
                ToggleAccumulatorCtrls(true);
            }
            else if (tInfo is GeneticTraitInfo) {
                GeneticTraitInfo gti = (GeneticTraitInfo)tInfo;
                string[] locusNames = _curPop.GeneticsData.LociNames;
                _cbxAccumulators.InitSelectionItems(locusNames);
                _cbxAccumulators.SetSelection(gti.LocusName, true);
            }
            else {
                ToggleAccumulatorCtrls(false);
            }
        }

        /// <summary>
        /// Keeps the dropdown and its label in the same enabled and visible state.
        /// </summary>
        private void ToggleAccumulatorCtrls(bool enabled) {
            _cbxAccumulators.Enabled = enabled;
            _cbxAccumulators.Visible = enabled;
            _lblAccumulator.Enabled = enabled;
            _lblAccumulator.Visible = enabled;
        }

        /// <summary>
        /// Genetic traits reuse the two-column name/threshold layout, and also set the control's
        /// Name and relabel the dropdown as "Allele".
        /// </summary>
        private void SetDgvDataSource() {
            if (_curInfo is AccumulatedTraitInfo) {
                SetDgvToAccumulatedTraitData();
            }
            else if (_curInfo is GeneticTraitInfo) {
                Name = "Genetic Trait";
                _lblAccumulator.Text = "Allele";
                SetDgvToAccumulatedTraitData();
            }
            else {
                SetDgvToProbabilisticTraitData();
            }
        }

        /// <summary>
        /// Builds a Name column and a Threshold column whose fill weights of 60 and 40 split the
        /// grid width.
        /// </summary>
        private void SetDgvToAccumulatedTraitData() {
            // When the trait has no values, a placeholder named "TEMP" is added so that the binder
            // holds one item while its list is attached and the columns are added.
            bool fakeData = (_curInfo.Values.Count < 1);
            if (fakeData) {
                _curInfo.AddNewTraitValue("TEMP");
            }
            _itvBinder.Clear();
            _itvBinder.DataSource = _curInfo.Values;
            _dgv.AutoGenerateColumns = false;
            _dgv.DataSource = _itvBinder;
            DataGridViewColumn dgvcName = new DataGridViewTextBoxColumn();
            dgvcName.DataPropertyName = COL_NAME_NAME;
            dgvcName.Name = COL_NAME_NAME;
            dgvcName.HeaderText = COL_NAME_NAME;
            dgvcName.ToolTipText = "";
            dgvcName.ReadOnly = false;
            dgvcName.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvcName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvcName.FillWeight = 60.0f;
            _dgv.Columns.Add(dgvcName);
            dgvcName = new DataGridViewTextBoxColumn();
            dgvcName.DataPropertyName = COL_THRESHOLD_NAME;
            dgvcName.Name = COL_THRESHOLD_NAME;
            dgvcName.HeaderText = COL_THRESHOLD_NAME;
            dgvcName.ToolTipText = "";
            dgvcName.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvcName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvcName.FillWeight = 40.0f;
            _dgv.Columns.Add(dgvcName);
            // The placeholder is removed from both the TraitInfo and the binder, so that neither
            // one keeps it.
            if (fakeData) {
                _curInfo.Remove("TEMP");
                _itvBinder.RemoveAt(0);
            }
        }

        /// <summary>
        /// Builds Name, Initialization and Birth columns with fill weights of 40, 30 and 30. It
        /// uses the same temporary "TEMP" placeholder as the accumulated layout when the list is
        /// empty.
        /// </summary>
        private void SetDgvToProbabilisticTraitData() {
            bool fakeData = (_curInfo.Values.Count < 1);
            if (fakeData) {
                _curInfo.AddNewTraitValue("TEMP");
            }
            _itvBinder.Clear();
            _itvBinder.DataSource = _curInfo.Values;
            _dgv.AutoGenerateColumns = false;
            _dgv.DataSource = _itvBinder;
            DataGridViewColumn dgvcName = new DataGridViewTextBoxColumn();
            dgvcName.DataPropertyName = COL_NAME_NAME;
            dgvcName.Name = COL_NAME_NAME;
            dgvcName.HeaderText = COL_NAME_NAME;
            dgvcName.ToolTipText = "";
            dgvcName.ReadOnly = false;
            dgvcName.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvcName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvcName.FillWeight = 40.0f;
            _dgv.Columns.Add(dgvcName);
            dgvcName = new DataGridViewTextBoxColumn();
            dgvcName.DataPropertyName = COL_INITIAL_NAME;
            dgvcName.Name = COL_INITIAL_NAME;
            dgvcName.HeaderText = "Initialization ( % )";
            dgvcName.ToolTipText = "";
            dgvcName.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvcName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvcName.FillWeight = 30.0f;
            _dgv.Columns.Add(dgvcName);
            dgvcName = new DataGridViewTextBoxColumn();
            dgvcName.DataPropertyName = COL_BIRTH_NAME;
            dgvcName.Name = COL_BIRTH_NAME;
            dgvcName.HeaderText = "Birth ( % )";
            dgvcName.ToolTipText = "";
            dgvcName.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvcName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvcName.FillWeight = 30.0f;
            _dgv.Columns.Add(dgvcName);
            if (fakeData) {
                _curInfo.Remove("TEMP");
                _itvBinder.RemoveAt(0);
            }
        }

        /// <summary>
        /// Passed to StringChangerForm as its validator. It checks the proposed name against the
        /// values already in this trait.
        /// </summary>
        private MethodResult IsValidTraitValueName(string newName) {
            return _curInfo.IsValidNewName(newName);
        }

        /// <summary>
        /// index is a binder position. The method dispatches on the concrete TraitInfo type to mark
        /// that row, then flags the "Trait Values" label with the trait-wide count check. Any other
        /// subclass throws HexSimException.
        /// </summary>
        private void SetValidation(int index) {
            if (_curInfo == null) { return; }
            ITraitValue itv = (ITraitValue)_itvBinder[index];
            if (_curInfo is AccumulatedTraitInfo) {
                SetRowValidation(index, (AccumulatedTraitInfo)_curInfo, itv);
            }
            else if (_curInfo is GeneticTraitInfo) {
                SetRowValidation(index, (GeneticTraitInfo)_curInfo, itv);
            }
            else if (_curInfo is ProbabilisticTraitInfo) {
                SetRowValidation(index, (ProbabilisticTraitInfo)_curInfo, itv);
            }
            else {
                throw new HexSimException("Unrecognized TraitInfo subclass");
            }
            _vtt.SetValidation(_lblTraitValues, _curInfo.ValidTraitValueCount());
        }

        /// <summary>
        /// Puts the value's own threshold check into the cell's error text, and the trait-wide
        /// threshold check into the column tooltip; a non-empty tooltip turns the header red in
        /// _dgv_CellPainting. A first row whose threshold is negative infinity is made read-only
        /// and drawn gold. Any other row gets its default colors and editability back, which
        /// matters because deletes and imports change which value sits in row 0.
        /// </summary>
        private void SetRowValidation(int rowIndex, AccumulatedTraitInfo ati, ITraitValue itv) {
            AccumulatedTraitValue atv = itv as AccumulatedTraitValue;
            if ((atv != null) && (_dgv.Columns.Contains(COL_THRESHOLD_NAME))) {
                _dgv[COL_THRESHOLD_NAME, rowIndex].ErrorText = atv.ValidThreshold().Text;
                _dgv.Columns[COL_THRESHOLD_NAME].ToolTipText = ati.ValidThresholdValues().Text;
                if (rowIndex == 0 && float.IsNegativeInfinity(atv.Threshold)) {
                    _dgv[COL_THRESHOLD_NAME, rowIndex].ReadOnly = true;
                    _dgv[COL_THRESHOLD_NAME, rowIndex].Style.BackColor = Color.Gold;
                    _dgv[COL_THRESHOLD_NAME, rowIndex].Style.ForeColor = SystemColors.InactiveCaption;
                }
                else {
                    _dgv[COL_THRESHOLD_NAME, rowIndex].ReadOnly = false;
                    _dgv[COL_THRESHOLD_NAME, rowIndex].Style.BackColor = _dgv.DefaultCellStyle.BackColor;
                    _dgv[COL_THRESHOLD_NAME, rowIndex].Style.ForeColor = _dgv.DefaultCellStyle.ForeColor;
                }
                _dgv.Refresh();
            }
        }

        /// <summary>
        /// Sets the same threshold error text and column tooltip as the accumulated case, but never
        /// locks or recolors a row.
        /// </summary>
        private void SetRowValidation(int rowIndex, GeneticTraitInfo gti, ITraitValue itv) {
            AccumulatedTraitValue atv = itv as AccumulatedTraitValue;
            if ((atv != null) && (_dgv.Columns.Contains(COL_THRESHOLD_NAME))) {
                _dgv[COL_THRESHOLD_NAME, rowIndex].ErrorText = atv.ValidThreshold().Text;
                _dgv.Columns[COL_THRESHOLD_NAME].ToolTipText = gti.ValidThresholdValues().Text;
                _dgv.Refresh();
            }
        }

        /// <summary>
        /// Validates the initial and birth percentages separately. Each gets cell error text and a
        /// column tooltip, and each is checked only when its column exists.
        /// </summary>
        private void SetRowValidation(int rowIndex, ProbabilisticTraitInfo pti, ITraitValue itv) {
            ProbabilisticTraitValue ptv = itv as ProbabilisticTraitValue;
            if ((ptv != null) && (_dgv.Columns.Contains(COL_INITIAL_NAME))) {
                _dgv[COL_INITIAL_NAME, rowIndex].ErrorText = ptv.ValidInitialValue().Text;
                _dgv.Columns[COL_INITIAL_NAME].ToolTipText = pti.ValidInitialValues().Text;
                _dgv.Refresh();
            }
            if (_dgv.Columns.Contains(COL_BIRTH_NAME)) {
                _dgv[COL_BIRTH_NAME, rowIndex].ErrorText = ptv.ValidBirthValue().Text;
                _dgv.Columns[COL_BIRTH_NAME].ToolTipText = pti.ValidBirthValues().Text;
                _dgv.Refresh();
            }
        }

        /// <summary>
        /// An empty name restores the current name, selects it and cancels, which keeps focus in
        /// the box. A changed name is checked against the other traits in the population. On
        /// failure the old name is put back, an error box is shown and validation is cancelled.
        /// </summary>
        private void _tbxName_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            string newName = _tbxName.Text;
            if (newName == "") {
                _tbxName.Text = _curInfo.Name;
                _tbxName.Select(0, _tbxName.Text.Length);
                e.Cancel = true;
            }
            else if (newName != _curInfo.Name) {
                MethodResult mr = _curPop.TraitsData.IsValidNewName(newName);
                if (!mr) {
                    _tbxName.Text = _curInfo.Name;
                    MessageBox.Show(mr.Text, "Invalid Trait Name", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs only when validation was not cancelled. The text is trimmed before it is stored, so
        /// " Size " becomes "Size".
        /// </summary>
        private void _tbxName_Validated(object sender, EventArgs e) {
            string newName = _tbxName.Text.Trim();
            if (newName != _curInfo.Name) {
                _curInfo.Name = newName;
            }
        }

        /// <summary>
        /// Writes the selected name into the trait's accumulator or locus field, then sets the
        /// dropdown's tooltip from a check against the population. Probabilistic traits ignore the
        /// change.
        /// </summary>
        private void _cbxAccumulators_SelectedIndexChanged(object sender, EventArgs e) {
            string newName = _cbxAccumulators.GetSelectionText();
            if (_curInfo is AccumulatedTraitInfo) {
                AccumulatedTraitInfo ati = (AccumulatedTraitInfo)_curInfo;
                ati.AccumulatorName = newName;
                _vtt.SetValidation(_cbxAccumulators, ati.ValidAccumulator(_curPop));
            }
            else if (_curInfo is GeneticTraitInfo) {
                GeneticTraitInfo gti = (GeneticTraitInfo)_curInfo;
                gti.LocusName = newName;
                _vtt.SetValidation(_cbxAccumulators, gti.ValidLocus(_curPop));
            }

        }

        private void _dgv_CellParsing(object sender, System.Windows.Forms.DataGridViewCellParsingEventArgs e) {
        }

        /// <summary>
        /// Acts only on Name cells. A null or DBNull value counts as an empty string, and the text
        /// is trimmed. An unchanged name is not rechecked, so a value is never rejected as a
        /// duplicate of itself. A rejected name cancels validation, which keeps the cell in edit
        /// mode.
        /// </summary>
        private void _dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            int colIndex = e.ColumnIndex;
            int rowIndex = e.RowIndex;
            if ((rowIndex < 0) || (colIndex < 0)) { return; }
            DataGridViewCell dgvc = _dgv[colIndex, rowIndex];
            if (dgvc.OwningColumn.Name == COL_NAME_NAME) {
                object newValue = e.FormattedValue;
                string newName = (newValue == null || newValue == System.DBNull.Value) ? "" : newValue.ToString().Trim();
                ITraitValue itv = (ITraitValue)_curInfo[rowIndex];
                if (newName != itv.Name) {
                    MethodResult mr = _curInfo.IsValidNewName(newName);
                    e.Cancel = !mr.Status;
                }
            }
        }

        /// <summary>
        /// Renames the entry's key in _curInfo while keeping its position. For example, with keys
        /// [A, B, C] and row 1 renamed to D, Insert(1, D) gives [A, D, B, C], and RemoveAt(2) drops
        /// B to give [A, D, C].
        /// </summary>
        private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e) {
            int colIndex = e.ColumnIndex;
            int rowIndex = e.RowIndex;
            if ((rowIndex < 0) || (colIndex < 0)) { return; }
            DataGridViewCell dgvc = _dgv[colIndex, rowIndex];
            if (dgvc.OwningColumn.Name == COL_NAME_NAME) {
                object[] tempKeys = new object[_curInfo.Keys.Count];
                _curInfo.Keys.CopyTo(tempKeys, 0);
                // The old name is read from the keys by position, because the value object itself
                // may already carry the new name.
                string originalName = (string)tempKeys[rowIndex];
                ITraitValue itv = (ITraitValue)_curInfo[rowIndex];
                // The edited text is the new name: Mono raises this event before the grid writes
                // the name into the value object, .NET after.
                string newName = dgvc.EditedFormattedValue.ToString();
                if (originalName != newName) {
                    _curInfo.Insert(rowIndex, newName, itv);
                    _curInfo.RemoveAt(rowIndex + 1);
                }
            }
        }

        /// <summary>
        /// Suppresses the grid's exception and reverts the cell, for example when typed text cannot
        /// be converted to a numeric column.
        /// </summary>
        private void _dgv_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            e.ThrowException = false;
            _dgv.CancelEdit();
        }

        /// <summary>
        /// Validates each newly added row, starting at e.RowIndex and covering e.RowCount rows.
        /// Nothing is done until a trait has been set.
        /// </summary>
        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
            if (_curInfo == null) { return; }
            for (int i = 0; i < e.RowCount; ++i) {
                int rowIndex = e.RowIndex + i;
                SetValidation(rowIndex);
            }
        }

        /// <summary>
        /// A right-click outside edit mode selects only the clicked cell, so SelectedRowIndex,
        /// which the Delete command uses, refers to the row under the mouse. Clicks on headers are
        /// ignored.
        /// </summary>
        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
            if ((e.Button == MouseButtons.Right) && (_dgv.CurrentCell != null) && (!_dgv.CurrentCell.IsInEditMode) && (e.ColumnIndex > -1) && (e.RowIndex > -1)) {
                _dgv.ClearSelection();
                _dgv[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Header cells (row -1) of visible columns that have non-empty tooltip text are filled
        /// red, and their content is painted over the fill. A red header therefore shows that the
        /// column has a trait-wide validation message.
        /// </summary>
        private void _dgv_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e) {
            if (e.RowIndex < 0) {
                DataGridViewColumn dgvc = _dgv.Columns[e.ColumnIndex];
                if (dgvc.Visible && (dgvc.ToolTipText != "") && (dgvc.Index == e.ColumnIndex)) {
                    e.Graphics.FillRectangle(System.Drawing.Brushes.Red, e.CellBounds);
                    e.PaintContent(e.ClipBounds);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Finds the current item's position in the binder and revalidates that row, but only if
        /// the grid already has that many rows.
        /// </summary>
        void _itvBinder_CurrentItemChanged(object sender, EventArgs e) {
            ITraitValue itv = (ITraitValue)_itvBinder.Current;
            int rowIndex = _itvBinder.IndexOf(itv);
            if ((rowIndex > -1) && (rowIndex < _dgv.Rows.Count)) {
                SetValidation(rowIndex);
            }
        }

        /// <summary>
        /// Delete is shown only when a current cell exists, and the menu does not open while a cell
        /// is being edited.
        /// </summary>
        private void _ctxMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            bool curNull = (_dgv.CurrentCell == null);
            _ctxDelete.Visible = !curNull;
            e.Cancel = (_dgv.CurrentCell != null) && (_dgv.CurrentCell.IsInEditMode);
        }

        /// <summary>
        /// Prompts for a name, using IsValidTraitValueName as the validator. On OK the value is
        /// created in _curInfo and the same object is appended to the binder. The new row then
        /// raises RowsAdded, which validates it.
        /// </summary>
        private void _ctxAdd_Click(object sender, EventArgs e) {
            StringChangerForm sc = new StringChangerForm();
            sc.Title = "Enter New Trait Value Name";
            sc.ValidNewText = IsValidTraitValueName;
            sc.OldTextVisible = false;
            DialogResult dr = sc.ShowDialog();
            if (dr == DialogResult.OK) {
                string newName = sc.NewText;
                _curInfo.AddNewTraitValue(newName);
                _itvBinder.Add(_curInfo[newName]);
            }

        }

        /// <summary>
        /// Removes the value by name from _curInfo, then removes it from the binder at the same
        /// position. Row 0 is revalidated afterwards because a delete can change which value is
        /// first, as well as the valid count.
        /// </summary>
        private void _ctxDelete_Click(object sender, EventArgs e) {
            int selectedRowIndex = SelectedRowIndex;
            if (selectedRowIndex > -1) {
                _curInfo.Remove(((ITraitValue)_itvBinder[selectedRowIndex]).Name);
                _itvBinder.RemoveAt(selectedRowIndex);
                if (_curInfo.Count > 0) {
                    SetValidation(0);
                }
            }
        }

        /// <summary>
        /// The validation and RowsAdded handlers are detached while the file loads, so that
        /// building the list does not trigger per-row checks or renames.
        /// </summary>
        private void _ctxImport_Click(object sender, EventArgs e) {
            System.IO.StreamReader sr = null;
            try {
                _dgv.CellValidating -= new DataGridViewCellValidatingEventHandler(_dgv_CellValidating);
                _dgv.CellValidated -= new DataGridViewCellEventHandler(_dgv_CellValidated);
                _dgv.RowsAdded -= new DataGridViewRowsAddedEventHandler(_dgv_RowsAdded);

                OpenFileDialog ofd = new OpenFileDialog();
                ofd.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
                ofd.Title = "Select file to import";
                ofd.Filter = "Trait Info files (*.txt;*.csv)|*.txt;*.csv";
                DialogResult dr = ofd.ShowDialog();
                if (dr != DialogResult.OK) { return; }
                // Clearing happens only after the dialog returns OK, so cancelling leaves the
                // values untouched. From here on, a failure leaves only the lines read so far.
                _curInfo.Clear();
                sr = new System.IO.StreamReader(ofd.FileName);
                string line;
                int linesRead = 0;
                while ((line = sr.ReadLine()) != null) {
                    // Each line is split on commas. The first field is the value name; accumulated
                    // traits read one threshold and probabilistic traits read two integers.
                    string[] dataPoints = line.Split(',');
                    ITraitValue itv = null;
                    if (_curInfo is AccumulatedTraitInfo) {
                        // Export writes ", " between fields and invariant numbers, and Single.Parse and
                        // Int32.Parse accept the leading space, so exported files read back in.
                        itv = new AccumulatedTraitValue(dataPoints[0], Single.Parse(dataPoints[1], System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (_curInfo is ProbabilisticTraitInfo) {
                        // The two integers are parsed with the current culture. A leading space is
                        // accepted.
                        itv = new ProbabilisticTraitValue(dataPoints[0], Int32.Parse(dataPoints[1]), Int32.Parse(dataPoints[2]));
                    }
                    // A duplicate name stops the import with a message, and values added from
                    // earlier lines are kept.
                    if (_curInfo.Contains(dataPoints[0])) {
                        MessageBox.Show(string.Format("Another instance of \"{0}\" already exists.", dataPoints[0]));
                        sr.Close();
                        return;
                    }
                    _curInfo.Add(dataPoints[0], itv);
                    ++linesRead;
                }
                sr.Close();
                _dgv.CellValidated += new DataGridViewCellEventHandler(_dgv_CellValidated);
                _dgv.CellValidating += new DataGridViewCellValidatingEventHandler(_dgv_CellValidating);
                _dgv.RowsAdded += new DataGridViewRowsAddedEventHandler(_dgv_RowsAdded);
                for (int rowIndex = 0; rowIndex < _dgv.Rows.Count; ++rowIndex) { SetValidation(rowIndex); }
                // Reassigning the list and calling ResetBindings makes the grid show the rebuilt
                // values.
                _itvBinder.DataSource = _curInfo.Values;
                _itvBinder.ResetBindings(false);
                _dgv.Refresh();
                MessageBox.Show(string.Format("Read {0} trait values", linesRead));
            }
            catch (Exception) {
                MessageBox.Show("Import failed");
                if (sr != null) { sr.Close(); }
            }
            finally {
                // Each handler is removed and then added, so exactly one subscription remains
                // whether or not the success path already reattached it. Removing a delegate that
                // is not subscribed does nothing.
                _dgv.CellValidated -= new DataGridViewCellEventHandler(_dgv_CellValidated);
                _dgv.CellValidated += new DataGridViewCellEventHandler(_dgv_CellValidated);
                _dgv.CellValidating -= new DataGridViewCellValidatingEventHandler(_dgv_CellValidating);
                _dgv.CellValidating += new DataGridViewCellValidatingEventHandler(_dgv_CellValidating);
                _dgv.RowsAdded -= new DataGridViewRowsAddedEventHandler(_dgv_RowsAdded);
                _dgv.RowsAdded += new DataGridViewRowsAddedEventHandler(_dgv_RowsAdded);
                _itvBinder.DataSource = _curInfo.Values;
                _itvBinder.ResetBindings(false);
            }
        }

        /// <summary>
        /// Writes one line per key in _curInfo order, with ", " between fields. Thresholds go
        /// through XMLutil.MakeString, and the probabilistic integers use default formatting.
        /// </summary>
        private void _ctxExport_Click(object sender, EventArgs e) {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
            sfd.Title = "Select file to export";
            sfd.Filter = "Trait Info files (*.csv)|*.csv";
            DialogResult dr = sfd.ShowDialog();
            if (dr != DialogResult.OK) { return; }
            System.IO.StreamWriter sw = new System.IO.StreamWriter(sfd.FileName);
            foreach (string name in _curInfo.Keys) {
                if (_curInfo is AccumulatedTraitInfo) {
                    AccumulatedTraitValue atv = (AccumulatedTraitValue)_curInfo[name];
                    sw.WriteLine("{0}, {1}", atv.Name, XMLutil.MakeString(atv.Threshold));
                }
                else if (_curInfo is ProbabilisticTraitInfo) {
                    ProbabilisticTraitValue ptv = (ProbabilisticTraitValue)_curInfo[name];
                    sw.WriteLine("{0}, {1}, {2}", ptv.Name, ptv.InitialValue, ptv.BirthValue);
                }
            }
            sw.Close();
            MessageBox.Show(string.Format("Wrote {0} trait values", _curInfo.Keys.Count));
        }

        #region Tooltips

        /// <summary>
        /// Shows a control's validation message only when it has one. The tooltip is activated on
        /// demand so that hovering over a valid control shows nothing.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e) {
            System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)sender;
            string tt = _vtt.GetToolTip(ctrl);
            if (tt != "") {
                _vtt.Active = true;
                _vtt.Show(tt, ctrl);
            }
        }

        /// <summary>
        /// Hides the message and deactivates the tooltip, so it does not appear again until the
        /// next hover over a control with an error.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e) {
            System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)sender;
            if (_vtt.Active) {
                _vtt.Hide(ctrl);
            }
            _vtt.Active = false;
        }
        #endregion
    }
}
