/*
 * Edits one matrix of a TraitStratifiedUIntData. SetDataSource stores the data, the matrix index
 * and the first shown column, builds the columns of both grids and then fills their rows. The
 * traits grid lists every population trait, with a check on those in RowTraits. Checking or
 * unchecking a trait replaces the row traits, adds a matrix and refills the combinations grid.
 * That grid has one row per RowCombination, value cells for data columns _firstColumn up to
 * NumberOfColumns - 1 and a hidden last cell holding the row's TraitCombination; an ended cell
 * edit stores a valid value or restores the stored one. Validation results hang on a
 * ValidationToolTip that appears when the mouse is over a label or grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Edits one matrix of trait stratified whole-number data: the traits to stratify by on the
    /// left, and on the right one row per trait combination with the data columns from the first
    /// column on. The three header texts name the two panes and the data columns.
    /// </summary>
    public class TraitAndCombinationDataCtrl : UserControl
    {
        /// <summary>
        /// Names and headers of the traits grid's two columns; the name column is looked up by
        /// COL_TRAIT_NAME in the click handler.
        /// </summary>
        private const string COL_USE_TRAIT = "_colUseTrait";
        private const string COL_USE_TRAIT_TEXT = "Use";
        private const string COL_TRAIT_NAME = "_colTraitName";
        private const string COL_TRAIT_NAME_TEXT = "Trait Name";

        private TraitStratifiedUIntData _tsData;
        /// <summary>
        /// The matrix shown; when it is not below NumberOfMatrices the combinations grid stays
        /// empty and cell edits are ignored.
        /// </summary>
        private uint _curIndex;
        /// <summary>
        /// Data columns below this value get no grid column at all.
        /// </summary>
        private uint _firstColumn;
        private string _traitsHeaderText = "Traits";
        private string _combinationsHeaderText = "Combinations";
        /// <summary>
        /// The header uses the data column number, not the grid index: with prefix "Age " and
        /// _firstColumn 1, the first grid column reads "Age 1".
        /// </summary>
        private string _dataColumnHeaderTextPrefix = "";

        /// <summary>
        /// Recreated by each InitializeCombosDgv; IsDataCell compares cells against it by
        /// reference.
        /// </summary>
        private DataGridViewColumn _colRowCombo;

        public TraitAndCombinationDataCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The title of the traits pane.
        /// </summary>
        public string TraitsHeaderText
        {
            get { return _traitsHeaderText; }
            // The label takes the new text at once, but ValidateTraits later shows "(No Traits)"
            // in its place when the population has no traits.
            set { _traitsHeaderText = value; _lblTraits.Text = value; }
        }

        /// <summary>
        /// The title of the combinations pane.
        /// </summary>
        public string CombinationsHeaderText
        {
            get { return _combinationsHeaderText; }
            set { _combinationsHeaderText = value; _lblCombos.Text = value; }
        }

        /// <summary>
        /// A data column's header is this text followed by the column number.
        /// </summary>
        public string DataColumnHeaderTextPrefix
        {
            get { return _dataColumnHeaderTextPrefix; }
            // Read only while columns are built, so a change shows at the next SetDataSource.
            set { _dataColumnHeaderTextPrefix = value; }
        }

        /// <summary>
        /// Shows matrix matrixId of the data, columns firstColumn and after.
        /// </summary>
        public void SetDataSource(TraitStratifiedUIntData tsData, uint matrixId, uint firstColumn)
        {
            _tsData = tsData;
            _curIndex = matrixId;
            _firstColumn = firstColumn;

            // Columns must exist before UpdateState adds rows to them.
            InitializeTraitsDgv();
            InitializeCombosDgv();
            UpdateState();
        }

        /// <summary>
        /// Refills rows only and keeps the columns from SetDataSource, so it relies on
        /// NumberOfColumns and _firstColumn being unchanged since then; before any data is set it
        /// does nothing.
        /// </summary>
        public void UpdateState()
        {
            if (_tsData == null)
                return;
            UpdateTraitsDgv();
            UpdateCombosDgv();
        }

        #region Private helper methods
        private string GetValueAsString(DataGridViewCell dgvCell)
        {
            // DBNull is treated as empty, the same as null.
            object valueAsObject = dgvCell.Value;
            return valueAsObject != null && valueAsObject != System.DBNull.Value ? valueAsObject.ToString() : "";
        }
        private TraitCombination GetRowTraitCombination(DataGridViewRow dgvRow)
        {
            // The result is null for a null row or an empty combination cell.
            TraitCombination result = null;
            if (dgvRow != null)
            {
                object obj = dgvRow.Cells[_colRowCombo.Index].Value;
                if (obj != null)
                {
                    // The hidden cell holds the TraitCombination object added in UpdateCombosDgv.
                    result = (TraitCombination)obj;
                }
            }
            return result;
        }
        /// <summary>
        /// The data column of a grid column: grid column 0 shows data column _firstColumn.
        /// </summary>
        private uint DataColumn(int colIdx)
        {
            // Example: with _firstColumn 2, grid column 1 maps to data column 3.
            return _firstColumn + (uint)colIdx;
        }
        #endregion

        #region Private methods for user interaction
        private void InitializeTraitsDgv()
        {
            _dgvTraits.Columns.Clear();

            DataGridViewColumn col;
            col = new DataGridViewCheckBoxColumn();
            col.Name = COL_USE_TRAIT;
            col.HeaderText = COL_USE_TRAIT_TEXT;
            col.ValueType = typeof(Boolean);
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.ReadOnly = true;
            _dgvTraits.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = COL_TRAIT_NAME;
            col.HeaderText = COL_TRAIT_NAME_TEXT;
            col.ValueType = typeof(string);
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.FillWeight = 100;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.ReadOnly = true;
            _dgvTraits.Columns.Add(col);
        }
        private void UpdateTraitsDgv()
        {
            _dgvTraits.Rows.Clear();
            // One row per population trait, in TraitNames order; the click handler finds the trait
            // by reading the name cell rather than by row index.
            foreach (string trait in _tsData.PopTraits.TraitNames)
            {
                Boolean isUsed = _tsData.RowTraits.Contains(trait);
                _dgvTraits.Rows.Add(new object[] { isUsed, trait });
            }
            ValidateTraits();
        }
        private void ValidateTraits()
        {
            // The result is set on both the label and the grid, so hovering over either shows the
            // same message.
            _lblTraits.Text = _tsData.PopTraits.Count > 0 ? _traitsHeaderText : "(No Traits)";
            MethodResult result = _tsData.ValidTraits();
            _vtt.SetValidation(_lblTraits, result);
            _vtt.SetValidation(_dgvTraits, result);
        }
        private void _dgvTraits_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int colIdx = e.ColumnIndex;
            int rowIdx = e.RowIndex;
            if (colIdx < 0 || rowIdx < 0)
                return;
            // The cast sorts out the clicked column: a click in the name column gives null and
            // does nothing.
            DataGridViewCheckBoxCell checkBoxCell = _dgvTraits[colIdx, rowIdx] as DataGridViewCheckBoxCell;
            if (checkBoxCell != null)
            {
                string traitText = GetValueAsString(_dgvTraits[COL_TRAIT_NAME, rowIdx]);
                // The column is read-only, so a click does not toggle the box itself. This handler
                // flips it by hand.
                Boolean newVal = !(Boolean)checkBoxCell.Value;

                List<string> newTraits = new List<string>(_tsData.RowTraits);
                // Example: checking an unused trait adds it and unchecking a used one removes it;
                // when the box and RowTraits already agree, the method returns with nothing
                // changed.
                if (newVal && !newTraits.Contains(traitText))
                    newTraits.Add(traitText);
                else if (!newVal && newTraits.Contains(traitText))
                    newTraits.Remove(traitText);
                else
                    return;

                // The cell is updated only once the trait list really changes.
                checkBoxCell.Value = newVal;
                // New traits give new combinations and an empty data set, so a fresh matrix is
                // added before the grid is rebuilt.
                _tsData.SetTraits(_tsData.PopTraits, newTraits);
                _tsData.AddMatrix();
                UpdateCombosDgv();
                ValidateTraits();
            }
        }

        /// <summary>
        /// Builds one grid column per shown data column and the hidden combination column.
        /// </summary>
        private void InitializeCombosDgv()
        {
            // Detached while columns are rebuilt, so no cell is written back into the data.
            _dgvCombos.CellEndEdit -= _dgvCombos_CellEndEdit;

            _dgvCombos.Columns.Clear();
            _dgvCombos.TopLeftHeaderCell.Value = "Trait Combinations";

            // Example: with NumberOfColumns 4 and _firstColumn 1, this makes three value columns,
            // _colValue1 to _colValue3.
            for (uint j = _firstColumn; j < _tsData.NumberOfColumns; j++)
            {
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                col.Name = string.Format("_colValue{0}", j);
                col.HeaderText = string.Format("{0}{1}", _dataColumnHeaderTextPrefix, j);
                col.ValueType = typeof(string);
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                col.MinimumWidth = 80;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ReadOnly = false;
                col.Visible = true;
                _dgvCombos.Columns.Add(col);
            }

            // The hidden combination column is added after every value column, so grid column i
            // shows data column _firstColumn + i.
            _colRowCombo = new DataGridViewTextBoxColumn();
            _colRowCombo.Name = "_colRowCombo";
            _colRowCombo.HeaderText = "Trait Combination";
            _colRowCombo.ValueType = typeof(TraitCombination);
            _colRowCombo.SortMode = DataGridViewColumnSortMode.NotSortable;
            _colRowCombo.ReadOnly = true;
            _colRowCombo.Visible = false;
            _dgvCombos.Columns.Add(_colRowCombo);

            _dgvCombos.CellEndEdit += _dgvCombos_CellEndEdit;
        }

        /// <summary>
        /// Updates rows of the data grid view to show the current matrix of data.
        /// </summary>
        private void UpdateCombosDgv()
        {
            // InitializeComponent already attached this handler, so removing it here and adding it
            // back at the end keeps exactly one subscription.
            _dgvCombos.CellEndEdit -= _dgvCombos_CellEndEdit;

            _dgvCombos.Rows.Clear();
            // A matrix index past the data leaves no rows, but the combinations are still
            // validated below.
            if (_curIndex < _tsData.NumberOfMatrices)
            {
                foreach (TraitCombination row in _tsData.RowCombinations)
                {
                    List<object> items = new List<object>();
                    // Values are added in the same order as the value columns, so each item lands
                    // under its header.
                    for (uint j = _firstColumn; j < _tsData.NumberOfColumns; j++)
                    {
                        items.Add(_tsData.GetValueAsString(_curIndex, row, j));
                    }
                    // The row's combination goes in the hidden last column. It is read back later
                    // to find which data row an edited cell belongs to; the row header shows it as
                    // text.
                    items.Add(row);
                    int rowIdx = _dgvCombos.Rows.Add(items.ToArray());
                    // The row header shows the readable form of the combination, which the hidden
                    // cell holds as an object.
                    _dgvCombos.Rows[rowIdx].HeaderCell.Value = row.GetCombinationText(true, _tsData.PopTraits);
                }
            }
            ValidateTraitCombinations();
            _dgvCombos.CellEndEdit += _dgvCombos_CellEndEdit;
        }
        private void ValidateTraitCombinations()
        {
            _lblCombos.Text = _tsData.RowCombinations.Count > 0 ? _combinationsHeaderText : "(No Combinations)";
            MethodResult result = _tsData.ValidTraitCombinations();
            _vtt.SetValidation(_lblCombos, result);
            _vtt.SetValidation(_dgvCombos, result);
        }

        private Boolean IsDataCell(DataGridViewCell dgvCell)
        {
            // Every column except the hidden combination column holds editable values.
            return dgvCell.OwningColumn != _colRowCombo;
        }

        /// <summary>
        /// Runs when an edit of a cell ends, after the typed text is in the cell. (Under Mono,
        /// CellValidated comes before the text is committed, so it would read the old value.)
        /// </summary>
        private void _dgvCombos_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (_curIndex >= _tsData.NumberOfMatrices)
                return;

            int rowIdx = e.RowIndex;
            int colIdx = e.ColumnIndex;
            // An index of -1 means a header cell, which maps to no value.
            if (rowIdx < 0 || colIdx < 0)
                return;

            if (IsDataCell(_dgvCombos[colIdx, rowIdx]))
            {
                uint column = DataColumn(colIdx);
                string valueAsString = GetValueAsString(_dgvCombos[colIdx, rowIdx]);
                TraitCombination row = GetRowTraitCombination(_dgvCombos.Rows[rowIdx]);

                // The typed text is stored only when the data accepts it as a value; otherwise the
                // stored value is shown again.
                if (_tsData.IsStringValidAsValue(valueAsString))
                {
                    _tsData.SetValueFromString(_curIndex, row, column, valueAsString);
                }
                else
                {
                    // An invalid entry is not stored. The cell reverts to the value already held
                    // in the data.
                    _dgvCombos[colIdx, rowIdx].Value = _tsData.GetValueAsString(_curIndex, row, column);
                }
                // The cell's and the row's error texts are refreshed from the data's own checks
                // after every edit, whether or not the text was stored.
                _dgvCombos[colIdx, rowIdx].ErrorText = _tsData.IsValidValue(_curIndex, row, column).Text;
                _dgvCombos.Rows[rowIdx].ErrorText = _tsData.IsValidRow(_curIndex, row).Text;
            }
        }
        private void _dgvCombos_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Index -1 means a header cell. Only a real cell is selected and made current on a
                // right click.
                if (e.ColumnIndex > -1 && e.RowIndex > -1)
                {
                    _dgvCombos.ClearSelection();
                    _dgvCombos[e.ColumnIndex, e.RowIndex].Selected = true;
                    _dgvCombos.CurrentCell = _dgvCombos[e.ColumnIndex, e.RowIndex];
                }
            }
        }
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            // Shared by both labels and both grids; a tip shows only when GetToolTip returns
            // non-empty text, which is the text that SetValidation last set for that control.
            Control control = (Control)sender;
            string toolTip = _vtt.GetToolTip(control);
            if (toolTip != "")
            {
                _vtt.Active = true;
                _vtt.Show(toolTip, control);
            }
        }
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            if (_vtt.Active)
            {
                _vtt.Hide(control);
            }
            // Always cleared, so the next MouseEnter decides afresh whether to show a tip.
            _vtt.Active = false;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Holds _vtt, so Dispose releases the tooltip along with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: a split container with the traits pane on the left (144 px wide) and the
        /// combinations pane on the right, each a label row above a grid that fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this._splMain = new System.Windows.Forms.SplitContainer();
            this._tlpTraits = new System.Windows.Forms.TableLayoutPanel();
            this._lblTraits = new System.Windows.Forms.Label();
            this._dgvTraits = new System.Windows.Forms.DataGridView();
            this._tlpCombos = new System.Windows.Forms.TableLayoutPanel();
            this._lblCombos = new System.Windows.Forms.Label();
            this._dgvCombos = new System.Windows.Forms.DataGridView();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._splMain.Panel1.SuspendLayout();
            this._splMain.Panel2.SuspendLayout();
            this._splMain.SuspendLayout();
            this._tlpTraits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvTraits)).BeginInit();
            this._tlpCombos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvCombos)).BeginInit();
            this.SuspendLayout();
            // 
            // _splMain
            // 
            this._splMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splMain.Location = new System.Drawing.Point(0, 0);
            this._splMain.Margin = new System.Windows.Forms.Padding(0);
            this._splMain.Name = "_splMain";
            // 
            // _splMain.Panel1
            // 
            this._splMain.Panel1.Controls.Add(this._tlpTraits);
            // 
            // _splMain.Panel2
            // 
            this._splMain.Panel2.Controls.Add(this._tlpCombos);
            this._splMain.Size = new System.Drawing.Size(360, 280);
            this._splMain.SplitterDistance = 144;
            this._splMain.SplitterWidth = 8;
            this._splMain.TabIndex = 1;
            // 
            // _tlpTraits
            // 
            this._tlpTraits.ColumnCount = 1;
            this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Controls.Add(this._lblTraits, 0, 0);
            this._tlpTraits.Controls.Add(this._dgvTraits, 0, 1);
            this._tlpTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpTraits.Location = new System.Drawing.Point(0, 0);
            this._tlpTraits.Margin = new System.Windows.Forms.Padding(0);
            this._tlpTraits.Name = "_tlpTraits";
            this._tlpTraits.RowCount = 2;
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Size = new System.Drawing.Size(144, 280);
            this._tlpTraits.TabIndex = 0;
            // 
            // _lblTraits
            // 
            this._lblTraits.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraits.AutoSize = true;
            this._lblTraits.Location = new System.Drawing.Point(3, 3);
            this._lblTraits.Margin = new System.Windows.Forms.Padding(3);
            this._lblTraits.Name = "_lblTraits";
            this._lblTraits.Size = new System.Drawing.Size(33, 13);
            this._lblTraits.TabIndex = 0;
            this._lblTraits.Text = "Traits";
            this._lblTraits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _dgvTraits
            // 
            this._dgvTraits.AllowUserToAddRows = false;
            this._dgvTraits.AllowUserToDeleteRows = false;
            this._dgvTraits.AllowUserToResizeColumns = false;
            this._dgvTraits.AllowUserToResizeRows = false;
            this._dgvTraits.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this._dgvTraits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this._dgvTraits.ColumnHeadersVisible = false;
            this._dgvTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvTraits.Location = new System.Drawing.Point(0, 19);
            this._dgvTraits.Margin = new System.Windows.Forms.Padding(0);
            this._dgvTraits.Name = "_dgvTraits";
            this._dgvTraits.ReadOnly = true;
            this._dgvTraits.RowHeadersVisible = false;
            this._dgvTraits.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            this._dgvTraits.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvTraits.Size = new System.Drawing.Size(144, 261);
            this._dgvTraits.TabIndex = 1;
            this._dgvTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._dgvTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._dgvTraits.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvTraits_CellContentClick);
            // 
            // _tlpCombos
            // 
            this._tlpCombos.ColumnCount = 1;
            this._tlpCombos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Controls.Add(this._lblCombos, 0, 0);
            this._tlpCombos.Controls.Add(this._dgvCombos, 0, 1);
            this._tlpCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpCombos.Location = new System.Drawing.Point(0, 0);
            this._tlpCombos.Margin = new System.Windows.Forms.Padding(0);
            this._tlpCombos.Name = "_tlpCombos";
            this._tlpCombos.RowCount = 2;
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Size = new System.Drawing.Size(208, 280);
            this._tlpCombos.TabIndex = 0;
            // 
            // _lblCombos
            // 
            this._lblCombos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCombos.AutoSize = true;
            this._lblCombos.Location = new System.Drawing.Point(3, 3);
            this._lblCombos.Margin = new System.Windows.Forms.Padding(3);
            this._lblCombos.Name = "_lblCombos";
            this._lblCombos.Size = new System.Drawing.Size(70, 13);
            this._lblCombos.TabIndex = 0;
            this._lblCombos.Text = "Combinations";
            this._lblCombos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblCombos.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblCombos.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _dgvCombos
            // 
            this._dgvCombos.AllowUserToAddRows = false;
            this._dgvCombos.AllowUserToDeleteRows = false;
            this._dgvCombos.AllowUserToResizeColumns = false;
            this._dgvCombos.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgvCombos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dgvCombos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dgvCombos.DefaultCellStyle = dataGridViewCellStyle2;
            this._dgvCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvCombos.Location = new System.Drawing.Point(0, 19);
            this._dgvCombos.Margin = new System.Windows.Forms.Padding(0);
            this._dgvCombos.Name = "_dgvCombos";
            this._dgvCombos.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgvCombos.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._dgvCombos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this._dgvCombos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgvCombos.Size = new System.Drawing.Size(208, 261);
            this._dgvCombos.TabIndex = 1;
            this._dgvCombos.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvCombos_CellEndEdit);
            this._dgvCombos.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgvCombos_CellMouseDown);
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
            // TraitAndCombinationDataCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._splMain);
            this.Name = "TraitAndCombinationDataCtrl";
            this.Size = new System.Drawing.Size(360, 280);
            this._splMain.Panel1.ResumeLayout(false);
            this._splMain.Panel2.ResumeLayout(false);
            this._splMain.ResumeLayout(false);
            this._tlpTraits.ResumeLayout(false);
            this._tlpTraits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvTraits)).EndInit();
            this._tlpCombos.ResumeLayout(false);
            this._tlpCombos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvCombos)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.SplitContainer _splMain;
        private System.Windows.Forms.TableLayoutPanel _tlpTraits;
        private System.Windows.Forms.Label _lblTraits;
        private System.Windows.Forms.DataGridView _dgvTraits;
        private System.Windows.Forms.TableLayoutPanel _tlpCombos;
        private System.Windows.Forms.Label _lblCombos;
        private System.Windows.Forms.DataGridView _dgvCombos;
        private HexSimGUI.ValidationToolTip _vtt;
    }
}
