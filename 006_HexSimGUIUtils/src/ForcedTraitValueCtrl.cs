/*
 * Lists a population's probabilistic traits in a three-column grid (checkbox, trait name, forced
 * value) and keeps the caller's dictionary in step with it: a checked row means the trait name is
 * a key mapped to its chosen value, and an unchecked row means the key is absent. SetDataSource
 * stores the dictionary and population and rebuilds the rows through UpdateState. User edits come
 * back through grid events: checkbox toggles through CellValueChanged, which
 * CurrentCellDirtyStateChanged fires at once, and combo picks through cbx_SelectedIndexChanged,
 * which EditingControlShowing attaches. After each change the row's read-only styling and error
 * text are applied again, and the empty string is shown as a placeholder that is converted back at
 * the edges.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUIUtils {
    public partial class ForcedTraitValueCtrl : UserControl {
        /// <summary>
        /// Placeholder shown in the combo for an empty value; the dictionary stores "" while the
        /// grid shows this text, and ToComboText and FromComboText convert between the two.
        /// </summary>
        private const string EMPTY_STRING_TEXT = ">>> None Selected <<<";
        
        // All code and design were developed with the assumption that each set is independent.  
        // This can only work if the sets are unique but they may not be. 
        private Dictionary<string, string> _curSrc;
        /// <summary>
        /// Null until SetDataSource supplies a population; while null, UpdateState leaves the grid
        /// empty and EditingControlShowing does nothing.
        /// </summary>
        private PopParameters _curPop;

        /// <summary>
        /// Column fields are read by index in every handler, so ConfigureDgv must have run before
        /// any rows exist.
        /// </summary>
        DataGridViewCheckBoxColumn _colCkb;
        DataGridViewTextBoxColumn _colTxt;
        DataGridViewComboBoxColumn _colCbx;

        /// <summary>
        /// InitializeComponent has to create _dgv before ConfigureDgv adds its columns; the empty
        /// dictionary lets handlers run before SetDataSource is called.
        /// </summary>
        public ForcedTraitValueCtrl()
        {
            InitializeComponent();
            ConfigureDgv();
            _curSrc = new Dictionary<string, string>();
            _curPop = null;
        }

        /// <summary>
        /// The dictionary is kept by reference and edited in place as the user checks rows or picks
        /// values, so the caller sees changes without copying back.
        /// </summary>
        public void SetDataSource(Dictionary<string, string> curSrc, PopParameters curPop)
        {
            _curSrc = curSrc;
            _curPop = curPop;

            UpdateState();
        }

        /// <summary>
        /// Clears any existing columns first, so calling it again does not duplicate them; the
        /// combo column fills whatever width the other two leave.
        /// </summary>
        public void ConfigureDgv()
        {
            _dgv.Columns.Clear();

            _colCkb = new DataGridViewCheckBoxColumn();
            _colCkb.Name = "_colCkb";
            _colCkb.HeaderText = "";
            _colCkb.ThreeState = false;
            _colCkb.ReadOnly = false;
            _colCkb.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            _colCkb.SortMode = DataGridViewColumnSortMode.NotSortable;

            _colTxt = new DataGridViewTextBoxColumn();
            _colTxt.Name = "_colTxt";
            _colTxt.HeaderText = "Probabilistic Trait";
            _colTxt.ReadOnly = true;
            _colTxt.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells; // Sized to fit all of the cells.
            _colTxt.SortMode = DataGridViewColumnSortMode.NotSortable;

            _colCbx = new DataGridViewComboBoxColumn();
            _colCbx.Name = "_colCbx";
            _colCbx.HeaderText = "Force to Value";
            _colCbx.ReadOnly = false;
            _colCbx.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _colCbx.FillWeight = 100f;
            _colCbx.SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgv.Columns.AddRange(_colCkb, _colTxt, _colCbx);
        }

        /// <summary>
        /// A combo column cell's value must be one of the column's items, so the column list is
        /// built as the placeholder followed by the value names of all traits, without duplicates
        /// and in first-seen order. For example, traits A {x,y} and B {y,z} give placeholder, x, y,
        /// z. Each row is checked when its trait is a key in the dictionary and shows the stored
        /// value, or the placeholder otherwise.
        /// </summary>
        public void UpdateState()
        {
            _dgv.Rows.Clear();

            if (_curPop != null) {
                var trtn = _curPop.TraitsData.GetProbabilisticTraitNames();
                List<string> prbTraits = new List<string>(trtn);
                List<string> prbValuesList = new List<string>();
                foreach (string trit in prbTraits) {
                    var vals = _curPop.TraitsData.GetTraitValueNames(trit);
                    foreach (string val in vals) {
                        if (!prbValuesList.Contains(val)) prbValuesList.Add(val);
                    }
                }
                _colCbx.Items.Clear();
                // The placeholder goes first so unchecked rows always have a valid item to show.
                _colCbx.Items.Add(ToComboText(""));
                foreach (string val in prbValuesList) {
                    _colCbx.Items.Add(val);
                }

                foreach (string prbTrait in prbTraits) {
                    bool rowChkd = _curSrc != null && _curSrc.ContainsKey(prbTrait);
                    var pvals = _curPop.TraitsData.GetTraitValueNames(prbTrait);
                    List<string> prbValues = new List<string>(pvals);
                    string cbxSel = ToComboText("");
                    if (rowChkd) {
                        cbxSel = ToComboText(_curSrc[prbTrait]);
                    }
                    // A stored value may not be among any trait's value names; it is appended so
                    // the cell value is still a valid item, e.g. A→"w" adds "w" after z.
                    if (!_colCbx.Items.Contains(cbxSel)) {
                        _colCbx.Items.Add(cbxSel);
                    }
                    // Rows added to _dgv raise RowsAdded, whose handler sets the read-only styling
                    // and error text for each new row.
                    GridRows.Add(_dgv, rowChkd, prbTrait, cbxSel);
                }
            }
        }

        /// <summary>
        /// Only the exact empty string maps to the placeholder; every other string passes through
        /// unchanged.
        /// </summary>
        private string ToComboText(string s) {
            if (s == "") return EMPTY_STRING_TEXT;
            return s;
        }

        public string FromComboText(string s)
        {
            if (s == EMPTY_STRING_TEXT) return "";
            return s;
        }

        /// <summary>
        /// A negative index, such as a header row, counts as unchecked; otherwise the checkbox
        /// cell's value is read as a bool.
        /// </summary>
        private bool IsRowChecked(int rowIndex) {
            bool b = false;
            if (rowIndex >= 0) {
                DataGridViewCheckBoxCell ckbCell = (DataGridViewCheckBoxCell)_dgv[_colCkb.Index, rowIndex];
                b = (bool) ckbCell.Value;
            }
            return b;
        }

        /// <summary>
        /// The checkbox always stays editable and the name is always read-only; an unchecked row
        /// makes the value combo read-only and greys out both the name and the value.
        /// </summary>
        private void SetReadOnlyState(DataGridViewRow dgvRow, bool isReadOnly)
        {
            Color foreColor = isReadOnly ? Color.LightGray : _dgv.DefaultCellStyle.ForeColor;

            dgvRow.Cells[_colCkb.Index].ReadOnly = false;
            dgvRow.Cells[_colTxt.Index].ReadOnly = true;
            dgvRow.Cells[_colTxt.Index].Style.ForeColor = foreColor;
            dgvRow.Cells[_colCbx.Index].ReadOnly = isReadOnly;
            dgvRow.Cells[_colCbx.Index].Style.ForeColor = foreColor;
        }

        /// <summary>
        /// Sets error text on the name and value cells. For a checked row, the name must be a key
        /// in the dictionary or a mismatch message is shown; otherwise the texts come from the
        /// Traits validity checks. For an unchecked row, the name must not be a key. Nothing
        /// happens when there is no dictionary.
        /// </summary>
        private void ValidateRowValues(DataGridViewRow dgvRow)
        {
            if (_curSrc == null) return;

            // get the cells
            DataGridViewTextBoxCell txbCell = (DataGridViewTextBoxCell)dgvRow.Cells[_colTxt.Index];
            string tname = (string)txbCell.Value;
            DataGridViewComboBoxCell cbxCell = (DataGridViewComboBoxCell)dgvRow.Cells[_colCbx.Index];
            string tvalue = (string)cbxCell.Value;

            // do validation 
            if (IsRowChecked(dgvRow.Index)) {
                txbCell.ErrorText = _curSrc.ContainsKey(tname) ? Traits.ValidTraitName(tname, _curPop, true).Text : "Data and Control mismatch.\nClose and Re-open this Window.";
                cbxCell.ErrorText = Traits.ValidTraitValueName(tname, tvalue, _curPop, true).Text;
            } else {
                txbCell.ErrorText = !_curSrc.ContainsKey(tname) ? "" : "Data and Control mismatch.\nClose and Re-open this Window.";
                cbxCell.ErrorText = "";
            }
        }

        /// <summary>
        /// A right-click on a data cell makes that cell the only selected and current cell, so
        /// later actions apply to it; clicks on headers, which have index -1, are ignored.
        /// </summary>
        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1) {
                _dgv.ClearSelection();
                _dgv[e.ColumnIndex, e.RowIndex].Selected = true;
                _dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
            }
        }

        /// <summary>
        /// Replaces the editor's column-wide item list with one for this row: the trait's own value
        /// names, then the placeholder, then the current value if it is not already there. The
        /// current value is selected when it is found and item 0 otherwise. Rows that are
        /// unchecked, editors that are not combos and a missing population are left alone.
        /// </summary>
        private void _dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            ComboBox cbx = e.Control as ComboBox;
            int rowIndex = _dgv.CurrentCell == null ? -1 : _dgv.CurrentCell.RowIndex;
            if (cbx == null || rowIndex < 0 || _curPop == null || !IsRowChecked(rowIndex)) return;

            // Remove an existing event-handler, if present, to avoid  
            // adding multiple handlers when the editing control is reused.  
            cbx.SelectedIndexChanged -= new System.EventHandler(cbx_SelectedIndexChanged);

            // set up the list of items.
            // items in _curSrc must always be members of the prbValues list.
            string val = _dgv[_colCbx.Index, rowIndex].Value.ToString();
            // Trait names come from the read-only text column, so they match the names given to
            // TraitsData in UpdateState.
            string trt = _dgv[_colTxt.Index, rowIndex].Value.ToString();
            var pvals = _curPop.TraitsData.GetTraitValueNames(trt);
            List<string> prbValues = new List<string>(pvals);
            prbValues.Add(ToComboText(""));
            if (!prbValues.Contains(val)) prbValues.Add(val);

            cbx.Items.Clear();
            cbx.Items.AddRange(prbValues.ToArray());
            cbx.DropDownStyle = ComboBoxStyle.DropDownList; // disable combobox editing 
            cbx.SelectedIndex = cbx.Items.Count > 0 ? 0 : -1;
            int idx = TextUtils.FindStringExact(cbx.Items, val);
            if (idx >= 0) cbx.SelectedIndex = idx;

            // Add the event handler.  
            cbx.SelectedIndexChanged += new System.EventHandler(cbx_SelectedIndexChanged);
        }

        /// <summary>
        /// Writes each new selection into the dictionary at once, turning the placeholder back into
        /// "", adding or overwriting the key, and then revalidates the row; selections on unchecked
        /// rows are ignored.
        /// </summary>
        private void cbx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DataGridViewComboBoxEditingControl cbx = sender as DataGridViewComboBoxEditingControl;
            int rowIndex = _dgv.CurrentCell.RowIndex;

            // Do the checkbox Update
            if (cbx != null && rowIndex >= 0 && IsRowChecked(rowIndex)) {
                // Update the source dictionary to reflect the Value
                string tname = (string)_dgv[_colTxt.Index, rowIndex].Value;
                string tvalue = FromComboText((string)cbx.SelectedItem);
                if (!_curSrc.ContainsKey(tname)) {
                    _curSrc.Add(tname, tvalue);
                } else {
                    _curSrc[tname] = tvalue;
                }
                ValidateRowValues(_dgv.Rows[rowIndex]);
            }
        }

        //http://stackoverflow.com/questions/2398408/datagridview-checkbox-problem?rq=1
        //this will raise the event when the checkbox is clicked rather than when focus moves todifferent cell
        private void _dgv_CurrentCellDirtyStateChanged(object sender, System.EventArgs e) {
            if (_dgv.CurrentCell is DataGridViewCheckBoxCell) {
                _dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Only checkbox-column changes are handled. Checking a row stores the combo's current
        /// value, so checking A while the placeholder shows stores A→""; unchecking removes the
        /// key, and removing a missing key does nothing. The row's read-only state and errors are
        /// then refreshed.
        /// </summary>
        private void _dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // do the checkbox Update
            if (e.RowIndex >= 0 && e.ColumnIndex == _colCkb.Index) {
                // get cells
                DataGridViewCheckBoxCell ckbCell = (DataGridViewCheckBoxCell)_dgv[e.ColumnIndex, e.RowIndex];
                DataGridViewTextBoxCell txbCell = (DataGridViewTextBoxCell)_dgv[_colTxt.Index, e.RowIndex];
                DataGridViewComboBoxCell cbxCell = (DataGridViewComboBoxCell)_dgv[_colCbx.Index, e.RowIndex];

                // Update the source dictionary to reflect the CheckedBox
                bool   isRowChecked = (bool)ckbCell.Value;//get from cell 
                string tname        = (string)txbCell.Value;
                string tvalue       = FromComboText((string)cbxCell.Value);
                if (isRowChecked) {
                    if (!_curSrc.ContainsKey(tname)) {
                        _curSrc.Add(tname, tvalue);
                    } else {
                        _curSrc[tname] = tvalue;
                    }
                } else {
                    _curSrc.Remove(tname);
                }
                SetReadOnlyState(_dgv.Rows[e.RowIndex], !isRowChecked);
                ValidateRowValues(_dgv.Rows[e.RowIndex]);
            }
        }

        /// <summary>
        /// Any cell that passes validation has its whole row's error text refreshed against the
        /// dictionary.
        /// </summary>
        private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e) {
            if (_curSrc != null) {
                ValidateRowValues(_dgv.Rows[e.RowIndex]);
            }
        }

        /// <summary>
        /// New rows are handled as a block starting at e.RowIndex, e.g. RowIndex 3 with RowCount 2
        /// covers rows 3 and 4, and each gets read-only styling from its checkbox and then
        /// validation.
        /// </summary>
        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
            for (int ii = 0; ii < e.RowCount; ii++) {
                int idx = e.RowIndex + ii;
                bool isRowChecked = IsRowChecked(idx);
                SetReadOnlyState(_dgv.Rows[idx], !isRowChecked);
                ValidateRowValues(_dgv.Rows[idx]);
            }
        }

        /// <summary>
        /// Left empty so the grid's default error dialog does not appear, for example when a cell
        /// value is not among the combo items.
        /// </summary>
        private void _dgv_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            // Suppresses default dialog.
        }
    }
}
