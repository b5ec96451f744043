/*
 * Edits one matrix of a TraitStratifiedFloatData through two grids: a checklist of the
 * population's traits and a grid with one row per trait combination and one column per value.
 * SetDataSource must run first; it stores the data, resets the matrix index to zero, builds the
 * columns of both grids and fills their rows. Ticking or clearing a trait rewrites the data's row
 * traits, calls AddMatrix and refills the combination rows. Edited cells are checked by the data
 * object and either written back or reverted. Validation messages appear as tooltips when the
 * mouse enters a label or grid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

namespace HexSimDomain
{
    /// <summary>
    /// A specialized user control for changing the values of a given matrix in a trait stratified data collection.  
    /// </summary>
    public partial class TraitStratifiedDataAllCombosCtrl : UserControl
    {
        #region Constructors and Destructors
        public TraitStratifiedDataAllCombosCtrl()
        {
            InitializeComponent();
            // Created after InitializeComponent so SetColHeaderText and InitializeCombosDgv can
            // use it before any data source is set.
            _colHeaderText = new Dictionary<int, string>();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Order matters: InitializeCombosDgv reads NumberOfColumns and the stored header overrides
        /// to build columns, and only then can UpdateState fill rows into them.
        /// </summary>
        public void SetDataSource(TraitStratifiedFloatData tsData)
        {
            _tsData = tsData;
            _curIndex = 0;

            InitializeTraitsDgv();
            InitializeCombosDgv();
            UpdateState();
        }
        public void UpdateState()
        {
            UpdateTraitsDgv();
            UpdateCombosDgv();
        }
        /// <summary>
        /// Stores an override header for a value column and applies it at once if that column
        /// exists. Otherwise it is used the next time the combination columns are built. For
        /// example, with three value columns, colNum 1 renames column 1 now, while colNum 5 is only
        /// remembered.
        /// </summary>
        public void SetColHeaderText(Int32 colNum, string text)
        {
            if (_colHeaderText.ContainsKey(colNum)) {
                _colHeaderText[colNum] = text;
            }
            else {
                _colHeaderText.Add(colNum, text);
            }
            if (colNum < _dgvCombos.ColumnCount) {
                _dgvCombos.Columns[colNum].HeaderText = text;
            }
        }
        /// <summary>
        /// Only forgets the stored overrides; headers already shown keep their text until the
        /// columns are rebuilt.
        /// </summary>
        public void ClearColHeaders()
        {
            _colHeaderText.Clear();
        }
        #endregion

        #region Private helper methods
        /// <summary>
        /// Null and DBNull cell values both come back as an empty string.
        /// </summary>
        private string GetValueAsString(DataGridViewCell dgvCell)
        {
            object valueAsObject = dgvCell.Value;
            return valueAsObject != null && valueAsObject != System.DBNull.Value ? valueAsObject.ToString() : "";
        }
        /// <summary>
        /// Reads the TraitCombination kept in the hidden last column. Returns null for a null row
        /// or an empty cell, and needs _colRowCombo to have been built already.
        /// </summary>
        private TraitCombination GetRowTraitCombination(DataGridViewRow dgvRow)
        {
            TraitCombination result = null;
            if (dgvRow != null) {
                object obj = dgvRow.Cells[_colRowCombo.Index].Value;
                if (obj != null) {
                    result = (TraitCombination)obj;
                }
            }
            return result;
        }
        /// <summary>
        /// Default header is the zero-based column number, so the first value column is headed "0".
        /// </summary>
        private string DefaultHeaderText(int colNum)
        {
            return string.Format("{0}", colNum);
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
            // The checkbox is read-only, so clicking does not change it;
            // _dgvTraits_CellContentClick sets the new value itself after checking the data.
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
        /// <summary>
        /// One row per population trait, in PopTraits order, ticked when that trait is among the
        /// row traits.
        /// </summary>
        private void UpdateTraitsDgv()
        {
            _dgvTraits.Rows.Clear();
            foreach (string trait in _tsData.PopTraits.TraitNames) {
                Boolean isUsed = _tsData.RowTraits.Contains(trait);
                _dgvTraits.Rows.Add(new object[] { isUsed, trait });
            }
            ValidateTraits();
        }
        private void ValidateTraits()
        {
            _lblTraits.Text = _tsData.PopTraits.Count > 0 ? "Traits" : "(No Traits)";
            MethodResult result = _tsData.ValidTraits();
            _vtt.SetValidation(_lblTraits, result);
            _vtt.SetValidation(_dgvTraits, result);
        }
        /// <summary>
        /// Ignores clicks outside the checkbox column. The flipped value is applied only if it
        /// changes the data: a trait is added only when absent and removed only when present. After
        /// SetTraits and AddMatrix, only the rows are refilled; the value columns are not rebuilt
        /// here.
        /// </summary>
        private void _dgvTraits_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int colIdx = e.ColumnIndex;
            int rowIdx = e.RowIndex;
            DataGridViewCheckBoxCell checkBoxCell = _dgvTraits[colIdx, rowIdx] as DataGridViewCheckBoxCell;
            if (checkBoxCell != null) {
                string traitText = GetValueAsString(_dgvTraits[COL_TRAIT_NAME, rowIdx]);
                // The cast holds for rows made by UpdateTraitsDgv, which always store a Boolean in
                // this column.
                Boolean curVal = (Boolean)checkBoxCell.Value;
                Boolean newVal = !curVal;

                if (newVal) {
                    //Add
                    if (!_tsData.RowTraits.Contains(traitText)) {
                        checkBoxCell.Value = newVal;
                        List<string> newTraits = new List<string>(_tsData.RowTraits);
                        newTraits.Add(traitText);
                        _tsData.SetTraits(_tsData.PopTraits, newTraits);
                        _tsData.AddMatrix();
                        UpdateCombosDgv();
                    }
                }
                else {
                    //Remove
                    if (_tsData.RowTraits.Contains(traitText)) {
                        checkBoxCell.Value = newVal;
                        List<string> newTraits = new List<string>(_tsData.RowTraits);
                        newTraits.Remove(traitText);
                        _tsData.SetTraits(_tsData.PopTraits, newTraits);
                        _tsData.AddMatrix();
                        UpdateCombosDgv();
                    }
                }
                ValidateTraits();
            }
        }

        /// <summary>
        /// Initializes the data grid view columns and column attributed e.g. what a column "means."
        /// Assumes that the traits are already set correctly.
        /// </summary>
        private void InitializeCombosDgv()
        {
            // Detached while columns are rebuilt so that no validation handler writes into the
            // data during the rebuild; it is reattached at the end.
            _dgvCombos.CellValidated -= _dgvCombos_CellValidated;

            _dgvCombos.Columns.Clear();
            _dgvCombos.TopLeftHeaderCell.Value = "Trait Combinations";
            
            for (int i = 0; i < _tsData.NumberOfColumns; i++) {
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                col.Name = string.Format("_colValue{0}", i);
                col.HeaderText = _colHeaderText.ContainsKey(i) ? _colHeaderText[i] : DefaultHeaderText(i);
                col.ValueType = typeof(string);
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                col.MinimumWidth = 80;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ReadOnly = false;
                col.Visible = true;
                _dgvCombos.Columns.Add(col);
            }

            // Added after the value columns so a grid column index equals the data's value column
            // index, which the cell handlers cast straight to uint.
            _colRowCombo = new DataGridViewTextBoxColumn();
            _colRowCombo.Name = "_colRowCombo";
            _colRowCombo.HeaderText = "Trait Combination";
            _colRowCombo.ValueType = typeof(TraitCombination);
            _colRowCombo.SortMode = DataGridViewColumnSortMode.NotSortable;
            _colRowCombo.ReadOnly = true;
            _colRowCombo.Visible = false;
            _dgvCombos.Columns.Add(_colRowCombo);

            _dgvCombos.CellValidated += _dgvCombos_CellValidated;
        }

        /// <summary>
        /// Updates rows of the data grid view to show the current matrix of data.
        /// </summary>
        private void UpdateCombosDgv()
        {
            _dgvCombos.CellValidated -= _dgvCombos_CellValidated;

            _dgvCombos.Rows.Clear();
            // Combinations without value columns are listed also with no matrix, as after loading.
            if (_tsData.NumberOfMatrices < 1 && _tsData.NumberOfColumns > 0) {
                // With value columns but no matrix there is nothing to read, so the grid stays
                // empty.
                return;
            }

            _dgvCombos.Rows.Clear();
            // Each row holds one string per value column from matrix _curIndex, followed by the
            // combination object. With two value columns a row is [value0, value1, combination].
            foreach (TraitCombination row in _tsData.RowCombinations) {
                List<object> items = new List<object>();
                for (uint j = 0; j < _tsData.NumberOfColumns; j++) {
                    items.Add(_tsData.GetValueAsString(_curIndex, row, j));
                }
                items.Add(row);
                // Adding rows raises RowsAdded, which fills each row header with the combination's
                // text.
                HexSimGUIUtils.GridRows.Add(_dgvCombos, items.ToArray());
            }
            ValidateTraitCombinations();
            _dgvCombos.CellValidated += _dgvCombos_CellValidated;
        }
        private void ValidateTraitCombinations()
        {
            _lblCombos.Text = _tsData.RowCombinations.Count > 0 ? "Combinations" : "(No Combinations)";
            MethodResult result = _tsData.ValidTraitCombinations();
            _vtt.SetValidation(_lblCombos, result);
            _vtt.SetValidation(_dgvCombos, result);
        }

        private Boolean IsDataCell(DataGridViewCell dgvCell)
        {
            return dgvCell.OwningColumn != _colRowCombo;
        }

        private void _dgvCombos_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Skips writes when the current matrix index is out of range or the matrix has no rows
            // or columns.
            if (_curIndex < 0 || _curIndex >= _tsData.NumberOfMatrices) {
                return;
            }

            if (_tsData.NumberOfRows < 1 || _tsData.NumberOfColumns < 1) {
                return;
            }

            int rowIdx = e.RowIndex;
            int colIdx = e.ColumnIndex;

            // The hidden combination column is never written back.
            if (IsDataCell(_dgvCombos[colIdx, rowIdx])) {
                // The edited text, since Mono raises this event before the edit is committed.
                string valueAsString = _dgvCombos[colIdx, rowIdx].EditedFormattedValue == null ? "" : _dgvCombos[colIdx, rowIdx].EditedFormattedValue.ToString();
                Boolean isValid = (Boolean)_tsData.IsStringValidAsValue(valueAsString);
                TraitCombination row = GetRowTraitCombination(_dgvCombos.Rows[rowIdx]);

                // A valid string is stored in the data; an invalid one is dropped by putting the
                // stored value back into the cell. Either way the cell and row error texts are
                // then refreshed from the data's own checks.
                if (isValid) {
                    _tsData.SetValueFromString(_curIndex, row, (uint)colIdx, valueAsString);
                }
                else {
                    _dgvCombos[colIdx, rowIdx].Value = _tsData.GetValueAsString(_curIndex, row, (uint)colIdx);
                }
                _dgvCombos[colIdx, rowIdx].ErrorText = _tsData.IsValidValue(_curIndex, row, (uint)colIdx).Text;
                _dgvCombos.Rows[rowIdx].ErrorText = _tsData.IsValidRow(_curIndex, row).Text;
            }
        }
        private void _dgvCombos_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Selects only the right-clicked cell and makes it current. Header clicks, which
            // report an index of -1, are ignored.
            if (e.Button == MouseButtons.Right) {
                if (e.ColumnIndex > -1 && e.RowIndex > -1) {
                    _dgvCombos.ClearSelection();
                    _dgvCombos[e.ColumnIndex, e.RowIndex].Selected = true;
                    _dgvCombos.CurrentCell = _dgvCombos[e.ColumnIndex, e.RowIndex];
                }
            }
        }
        private void _dgvCombos_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Guards against rows being added before SetDataSource has supplied data.
            if (_tsData == null) {
                return;
            }
            for (int i = 0; i < e.RowCount; i++) {
                int rowIdx = e.RowIndex + i;
                DataGridViewRow row = _dgvCombos.Rows[rowIdx];
                // Rows without a combination object keep an empty header.
                if (!row.ReadOnly && row.Visible) {
                    TraitCombination combo = GetRowTraitCombination(row);
                    if (combo != null) {
                        row.HeaderCell.Value = combo.GetCombinationText(true, _tsData.PopTraits);
                    }
                }
            }
        }
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            string toolTip = _vtt.GetToolTip(control);
            // The tooltip is turned on only while there is a validation message for this control,
            // so valid controls show nothing on hover.
            if (toolTip != "") {
                _vtt.Active = true;
                _vtt.Show(toolTip, control);
            }
        }
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            if (_vtt.Active) {
                _vtt.Hide(control);
            }
            // Deactivated on every exit so a later hover over a valid control cannot show an old
            // message.
            _vtt.Active = false;
        }
        #endregion
    }
}
