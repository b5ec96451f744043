/*
 * A Windows Forms dialog that loads a scenario file into an AppInfoData object, shows one grid row
 * per parameter, lets the user edit each parameter's sweep settings and then writes sensitivity
 * parameterization files. It runs in one of two modes fixed at construction: a range mode
 * (minimum, maximum, number of increments) or a normal mode (mean, standard deviation, number of
 * samples), and the same three grid columns and data fields serve both. Data flows from _data into
 * the grid in UpdateDgvState and back into _data through the validation and checkbox-click
 * handlers, which locate the backing entry through a hidden index column. ConfigureDgv must run
 * before any rows are added, because every handler looks cells up by the column objects it
 * creates.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using HexSimDomain;

namespace SensitivityAnalysis
{
    public partial class SensitivityAnalysisDialog : Form
    {
        /// <summary>
        /// Holds the loaded parameter entries; each grid row points back to one entry by its
        /// position in _data.Data.
        /// </summary>
        AppInfoData _data;
        /// <summary>
        /// Chooses normal mode (mean / standard deviation / samples) over range mode; set only in
        /// the constructors and read by the column headers, parsing, validation and generation.
        /// </summary>
        bool _useNormal;

        public SensitivityAnalysisDialog()
        {
            InitializeComponent ();

            // Range mode is used here; the data object is told the same mode as the dialog.
            _data = new AppInfoData(false);
            _useNormal = false;
            // _useNormal must already be set when ConfigureDgv runs, since the Min, Max and
            // Increments header texts are chosen from it.
            ConfigureDgv();
            // Locks the minimum width to the designed width and lets the height shrink to 120
            // pixels.
            this.MinimumSize = new System.Drawing.Size(this.Width, 120);
        }

        public SensitivityAnalysisDialog(bool useNormal)
        {
            InitializeComponent();

            _data = new AppInfoData(useNormal);
            _useNormal = useNormal;
            // Runs after _useNormal is assigned so the headers match the requested mode.
            ConfigureDgv();
            this.MinimumSize = new System.Drawing.Size(this.Width, 120);
        }

        #region methods

        /// <summary>
        /// Rebuilds all grid columns in code, replacing any designer columns; the order they are
        /// added in must match the order of the values in the object array that UpdateDgvState
        /// passes to Rows.Add.
        /// </summary>
        private void ConfigureDgv()
        {
            _dgv.RowHeadersVisible = false;
            _dgv.Columns.Clear();

            // contains the index of _data.Data that this row refers to (ie contains display name for this param)
            this._colDataIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colDataIndex.Name = "_colDataIndex";
            this._colDataIndex.HeaderText = "Index";
            // GetDataIndex unboxes this cell with (int), so the stored value must be a boxed
            // Int32, which UpdateDgvState provides.
            this._colDataIndex.ValueType = typeof(System.Int32);
            this._colDataIndex.ReadOnly = true;
            this._colDataIndex.Visible = false;
            _dgv.Columns.Add(this._colDataIndex);

            // Configure the IsActive checkbox column.
            this._colCkbIsActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._colCkbIsActive.Name = "_colCbxIsActive";
            this._colCkbIsActive.HeaderText = "Use";
            this._colCkbIsActive.ValueType = typeof(System.Boolean);
            this._colCkbIsActive.ReadOnly = false;
            this._colCkbIsActive.Visible = true;
            this._colCkbIsActive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            _dgv.Columns.Add(this._colCkbIsActive);

            // Configure the ContainerType column.
            this._colContainerType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colContainerType.Name = "_colContainerType";
            this._colContainerType.HeaderText = "Type";
            this._colContainerType.ValueType = typeof(System.String);
            this._colContainerType.ReadOnly = true;
            this._colContainerType.Visible = true;
            this._colContainerType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            _dgv.Columns.Add(this._colContainerType);

            // Configure the Container column.
            this._colContainerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colContainerName.Name = "_colContainerName";
            this._colContainerName.HeaderText = "Container";
            this._colContainerName.ValueType = typeof(System.String);
            this._colContainerName.ReadOnly = true;
            this._colContainerName.Visible = true;
            this._colContainerName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            _dgv.Columns.Add(this._colContainerName);

            // Configure the Parameter column.
            this._colParameterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colParameterName.Name = "_colParameterName";
            this._colParameterName.HeaderText = "Parameter";
            this._colParameterName.ValueType = typeof(System.String);
            this._colParameterName.ReadOnly = true;
            this._colParameterName.Visible = true;
            this._colParameterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            _dgv.Columns.Add(this._colParameterName);

            // ensure that the minimum column width is more than this value, so that it always has room for an editing control
            var txtw = System.Windows.Forms.TextRenderer.MeasureText("-0.00000000", _dgv.DefaultCellStyle.Font).Width;
            // The extra 24 pixels are added on top of the measured sample text before it becomes
            // the minimum width of the Current, Min and Max columns.
            txtw += 24;

            // Configure the CurValue column.
            this._colCurValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colCurValue.Name = "_colCurValue";
            this._colCurValue.HeaderText = "Current";
            this._colCurValue.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            // Object rather than a numeric type because each row may hold an integer or a
            // floating-point value depending on that parameter's ValueType.
            this._colCurValue.ValueType = typeof(System.Object);
            this._colCurValue.ReadOnly = true;
            this._colCurValue.Visible = true;
            this._colCurValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._colCurValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colCurValue.MinimumWidth = txtw;
            this._colCurValue.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            _dgv.Columns.Add(this._colCurValue);

            // Configure the MinValue column.
            this._colMinValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colMinValue.Name = "_colMinValue";
            this._colMinValue.HeaderText = (_useNormal) ? "Mean" : "Minumum";
            this._colMinValue.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            // Object so the cell can take whatever type the parameter uses; CellParsing and
            // CellFormatting handle conversion to and from text.
            this._colMinValue.ValueType = typeof(System.Object);
            this._colMinValue.ReadOnly = false;
            this._colMinValue.Visible = true;
            this._colMinValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._colMinValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colMinValue.MinimumWidth = txtw;
            this._colMinValue.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            _dgv.Columns.Add(this._colMinValue);

            // Configure the MaxValue column.
            this._colMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colMaxValue.Name = "_colMaxValue";
            this._colMaxValue.HeaderText = (_useNormal) ? "Standard\nDeviation" : "Maximum";
            this._colMaxValue.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            // In normal mode this cell holds a standard deviation, which UpdateDgvState always
            // stores as a double regardless of the parameter's type.
            this._colMaxValue.ValueType = typeof(System.Object);
            this._colMaxValue.ReadOnly = false;
            this._colMaxValue.Visible = true;
            this._colMaxValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._colMaxValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colMaxValue.MinimumWidth = txtw;
            this._colMaxValue.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            _dgv.Columns.Add(this._colMaxValue);

            // Configure the |Incremnets/Samples column.
            this._colIncrements = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colIncrements.Name = "_colIncrements";
            this._colIncrements.HeaderText = (_useNormal) ? "Number of\nSamples" : "Number of\nIncrements";
            this._colIncrements.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            // CanParseAs reads this ValueType to check input with UInt32.Parse, so text such as
            // "-1" or "2.5" is rejected for this column.
            this._colIncrements.ValueType = typeof(System.UInt32);
            this._colIncrements.ReadOnly = false;
            this._colIncrements.Visible = true;
            this._colIncrements.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._colIncrements.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._colIncrements.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            _dgv.Columns.Add(this._colIncrements);
        }
        /// <summary>
        /// Replaces every row with a fresh one per entry of _data.Data; each Rows.Add raises
        /// RowsAdded, which applies the read-only state, colour and error text for that row.
        /// </summary>
        private void UpdateDgvState()
        {
            _dgv.Rows.Clear();
            for (int i = 0; i < _data.Data.Count; i++)
            {
                var d = _data.Data[i];

                // Values are converted to the parameter's own type so an integer parameter
                // displays as an integer rather than a double.
                var dgvCurVal = Convert.ChangeType(d.CurrentValue, d.ValueType);
                var dgvMinVal = Convert.ChangeType(d.MinValue, d.ValueType);
                // In normal mode the Max column is a standard deviation, so it stays a double even
                // when the parameter itself is an integer.
                var dgvMaxVal = (_useNormal) ? Convert.ChangeType(d.MaxValue, typeof(double)) : Convert.ChangeType(d.MaxValue, d.ValueType);

                // The row's position i goes into the hidden index column; the Type, Container and
                // Parameter columns keep the default sort mode, so the grid order can change and
                // lookups must not rely on the row index.
                _dgv.Rows.Add(
                new Object[]
                {
                    i, //_colDataIndex
                    d.IsActive, // _colCkbIsActive
                    d.Container, // _colContainerType
                    d.ContainerName, // _colContainerName
                    d.ParameterName, // _colParameterName
                    dgvCurVal, // _colCurValue
                    dgvMinVal, // _colMinValue
                    dgvMaxVal, // _colMaxValue
                    d.Increments // _colIncrements
                });
            }
        }

        /// <summary>
        /// Returns "" for null or DBNull; Single and Double values are formatted by whether they
        /// hold a whole number, and every other type falls back to ToString.
        /// </summary>
        private string GetDisplayString(object objVal, Type tgtType)
        {
            var dispVal = "";
            if (objVal != null && objVal != DBNull.Value)
            {
                var tc = Type.GetTypeCode(tgtType);
                // TypeCode values are ordered, so this range between UInt64 and Decimal selects
                // only Single and Double.
                if (tc > TypeCode.UInt64 && tc < TypeCode.Decimal)
                {
                    var tVal = Convert.ChangeType(objVal, tgtType);
                    var isInt = ((Convert.ToDouble(tVal) - Math.Floor(Convert.ToDouble(tVal))) != 0) ? false : true;
                    // A whole number gets four fixed decimals, so 3.0 shows as "3.0000", while a
                    // fractional value uses round-trip format, so 0.1 shows as "0.1" with no
                    // padding.
                    var fmtStr = (!isInt) ? "{0:R}" : "{0:F4}";
                    dispVal = string.Format(fmtStr, tVal);
                }
                else
                {
                    dispVal = objVal.ToString();
                }
            }

            return dispVal;
        }

        /// <summary>
        /// Returns -1 for a null row or an empty index cell; callers treat a negative result as no
        /// backing entry.
        /// </summary>
        private int GetDataIndex(DataGridViewRow dgvRow)
        {
            // NOTE: _colDataIndex is not visible but is used internally to hold the correct index
            //       into _data.  
            int iData = -1;
            if (dgvRow != null)
            {
                var idxVal = dgvRow.Cells[_colDataIndex.Index].Value;
                if (idxVal != null && idxVal != DBNull.Value)
                {
                    iData = (int)idxVal;
                }
            }

            return iData;
        }

        // Get the IswActive value of the current row from our data object.
        private bool GetIsActiveValue(DataGridViewRow dgvRow )
        {
            // Defaults to false when the row has no valid index into _data.Data.
            var bIsActive = false;

            var iData = GetDataIndex(dgvRow);
            if ( _data!=null && iData >= 0 && iData < _data.Data.Count)
            {
                bIsActive = _data.Data[iData].IsActive;
            }

            return bIsActive;
        }

        // Set the IsActive value for this row in our data and perform column/row updates as needed.
        private void SetIsActiveValue(DataGridViewRow dgvRow, bool isActive)
        {
            // Out-of-range indexes are ignored, leaving both the data and the row untouched.
            var iData = GetDataIndex(dgvRow);
            if (_data != null && iData >= 0 && iData < _data.Data.Count)
            {
                // Update the IsActive data value.
                _data.Data[iData].IsActive = isActive;

                // Change fault appearance based on IsActive.
                var color = (isActive) ? _dgv.DefaultCellStyle.ForeColor : System.Drawing.SystemColors.GradientInactiveCaption;
                // Only the three sweep-setting cells are locked and greyed for an inactive row;
                // the Current column is read-only for every row.
                dgvRow.Cells[_colMinValue.Index].ReadOnly = !isActive;
                dgvRow.Cells[_colMinValue.Index].Style.ForeColor = color;
                dgvRow.Cells[_colMaxValue.Index].ReadOnly = !isActive;
                dgvRow.Cells[_colMaxValue.Index].Style.ForeColor = color;
                dgvRow.Cells[_colIncrements.Index].ReadOnly = !isActive;
                dgvRow.Cells[_colIncrements.Index].Style.ForeColor = color;
            }
        }

        /// <summary>
        /// Copies the entry's validity messages into cell ErrorText, where a non-empty text shows
        /// the grid's error icon and an empty one clears it.
        /// </summary>
        private void SetRowValidation(DataGridViewRow dgvRow)
        {
            var iData = GetDataIndex(dgvRow);
            if (iData >= 0 && iData < _data.Data.Count)
            {
                // Update validation text on these cells/column headers.
                dgvRow.Cells[_colMinValue.Index].ErrorText = (_useNormal) ? _data.Data[iData].ValidMeanValue().Text : _data.Data[iData].ValidMinValue().Text;
                dgvRow.Cells[_colMaxValue.Index].ErrorText = (_useNormal) ? _data.Data[iData].ValidDeviationValue().Text : _data.Data[iData].ValidMaxValue().Text;
                // Normal mode never flags this cell, so a sample count shows no error icon.
                dgvRow.Cells[_colIncrements.Index].ErrorText = (_useNormal) ? "" : _data.Data[iData].ValidIncrements().Text;
            }
        }

        /// <summary>
        /// Checks input by calling the target type's static Parse(string) through reflection; any
        /// exception, whether a format or overflow error or a type with no such Parse method,
        /// yields false.
        /// </summary>
        private bool CanParseAs(Type targetType, string sVal)
        {
            var bCan = true;
            try
            {
                // Parse follows the current culture, so the accepted decimal separator depends on
                // the machine's settings.
                targetType.GetMethod("Parse", new Type[] { typeof(string) }).Invoke(null, new object[] { sVal });
            }
            catch
            {
                bCan = false;
            }

            return bCan;
        }

        // This event fires immediately after the user has clicked the cell, and may cause the cell to enter
        // edit mode (eg would use CURRENT_CELL_ONE_CLICK_MODE og edit mode).
        // We will use it to check for and enter edit mode when the user clicks on the checkbox column...
        private void _dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Negative row index means the header row was clicked.
            if (e.RowIndex < 0) { return; }

            if (e.ColumnIndex == _colCkbIsActive.Index)
            {
                // Check whether our _data.IsActive holds the new value yet...
                // NOTE: The checkbox value has not yet been committed by the DataGridView, so the underlying
                //       cell value still holds the old selection.
                var oldIsActive = (bool)_dgv[_colCkbIsActive.Index, e.RowIndex].Value;
                var newIsActive = !oldIsActive;
                var ourIsActive = GetIsActiveValue(_dgv.Rows[e.RowIndex]);
                // Acting only when _data differs from the toggled value keeps a change already
                // applied by the double-click handler from being flipped a second time.
                if (ourIsActive != newIsActive)
                {
                    // Update ourselves
                    SetIsActiveValue(_dgv.Rows[e.RowIndex], newIsActive);
                    SetRowValidation(_dgv.Rows[e.RowIndex]);
                    // Writes the new state into the cell directly so the checkbox shows it at
                    // once, matching _data.
                    _dgv[_colCkbIsActive.Index, e.RowIndex].Value = newIsActive;
                }
            }
        }

        /// <summary>
        /// Same toggle logic as the single-click handler, so a double click on the checkbox also
        /// flips the state.
        /// </summary>
        private void _dgv_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) { return; }

            if (e.ColumnIndex == _colCkbIsActive.Index)
            {
                // Double-click just sets the CHB to inverted state...
                // Check whether our _data.IsActive holds the new value yet...
                var oldIsActive = (bool)_dgv[_colCkbIsActive.Index, e.RowIndex].Value;
                var newIsActive = !oldIsActive;
                var ourIsActive = GetIsActiveValue(_dgv.Rows[e.RowIndex]);
                // If _data already holds the toggled value, nothing changes.
                if (ourIsActive != newIsActive)
                {
                    // Update ourselves
                    SetIsActiveValue(_dgv.Rows[e.RowIndex], newIsActive);
                    SetRowValidation(_dgv.Rows[e.RowIndex]);
                    _dgv[_colCkbIsActive.Index, e.RowIndex].Value = newIsActive;
                }
            }
        }

        // Fires after data has been parsed from user text by the DataGridView (or another source for custom cells)
        private void _dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // The index is read before e is checked, then a negative index stops parsing for rows
            // with no backing entry.
            var iData = GetDataIndex(_dgv.Rows[e.RowIndex]);
            if (e == null || e.Value == null || iData < 0) { return; }

            if (e.ColumnIndex == _colMinValue.Index)
            {
                // The Min column accepts text that parses as the parameter's own type, so an
                // integer parameter rejects "1.5".
                var tt = _data.Data[iData].ValueType;
                var retVal = CanParseAs(tt, e.Value.ToString());
                if (!retVal)
                {
                    // Text that fails to parse is replaced by the value already stored in _data,
                    // so bad input reverts to the previous setting.
                    e.Value = _data.Data[iData].MinValue;
                }
                e.ParsingApplied = true;
            }
            else if (e.ColumnIndex == _colMaxValue.Index)
            {
                var tt = _data.Data[iData].ValueType;
                // In normal mode this column is a standard deviation, so any Double is accepted
                // even for an integer parameter.
                bool retVal = (_useNormal) ? CanParseAs(typeof(Double), e.Value.ToString()) : CanParseAs(tt, e.Value.ToString());
                if (!retVal)
                {
                    e.Value = _data.Data[iData].MaxValue;
                }
                e.ParsingApplied = true;
            }
            else if (e.ColumnIndex == _colIncrements.Index)
            {
                // Uses the column's UInt32 type, so negative numbers and fractions fall back to
                // the stored Increments.
                var tt = _colIncrements.ValueType;
                var retVal = CanParseAs(tt, e.Value.ToString());
                if (!retVal)
                {
                    e.Value = _data.Data[iData].Increments;
                }
                e.ParsingApplied = true;
            }
        }

        // Fires after the DataGridView applies default formatting to data values for a cell
        private void _dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Turns the stored values of the Current, Min and Max columns into text using the
            // parameter's type; other columns keep the grid's default formatting.
            var iData = GetDataIndex(_dgv.Rows[e.RowIndex]);
            if (iData >= 0 && e.Value != null && e.Value != DBNull.Value)
            {
                if (e.ColumnIndex == _colCurValue.Index
                || e.ColumnIndex == _colMinValue.Index
                || e.ColumnIndex == _colMaxValue.Index)
                {
                    var tt = _data.Data[iData].ValueType;
                    e.Value = GetDisplayString(e.Value, tt);
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// Wired to both CellValidated and CellEndEdit, so it may run twice for one edit; writing
        /// the same value again leaves _data unchanged.
        /// </summary>
        private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            var iData = GetDataIndex(_dgv.Rows[e.RowIndex]);
            if (iData < 0) { return; }

            // Min and Max are stored in _data as doubles whatever the parameter type, so the cell
            // value is converted to Double before assignment.
            var newVal = _dgv[e.ColumnIndex, e.RowIndex].Value;
            if (e.ColumnIndex == _colMinValue.Index)
            {
                _data.Data[iData].MinValue = (double)Convert.ChangeType(newVal, typeof(Double));
            }
            else if (e.ColumnIndex == _colMaxValue.Index)
            {
                _data.Data[iData].MaxValue = (double)Convert.ChangeType(newVal, typeof(Double));
            }
            else if (e.ColumnIndex == _colIncrements.Index)
            {
                // A direct unboxing cast, so it needs the cell to hold a boxed uint.
                _data.Data[iData].Increments = (uint)newVal;
            }

            // Runs for every column, including read-only ones, so the row's error icons always
            // reflect the current contents of _data.
            SetRowValidation(_dgv.Rows[e.RowIndex]);
        }

        // Fires after user has entered a new row.
        // This is fired whenever you update the UI, including when you first set up the DGV...
        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // e.RowCount can be more than one, so every row in the added block is initialised,
            // starting at e.RowIndex.
            for (int i=0; i<e.RowCount; i++)
            {
                var rIdx = e.RowIndex + i;
                var dgvRow = _dgv.Rows[rIdx];
                // Relies on the hidden index cell already being filled when the event fires, so
                // the row can be matched to its entry.
                var isActive = GetIsActiveValue(dgvRow);

                // Set initial state for this row
                SetIsActiveValue(dgvRow, isActive);

                // Update the individual row state and validation info
                SetRowValidation(dgvRow);
            }
        }

        // This event fires when the "Select Scenario" button is clicked...
        private void _btnSelect_Click(object sender, EventArgs e)
        {
            // Only *.xml files are offered; cancelling leaves the loaded data and grid unchanged.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Scenario files (*.xml)|*.xml";
            DialogResult res = dlg.ShowDialog();
            if (res != DialogResult.OK) { return; }

            // The grid is rebuilt only after Load replaces the contents of _data, so every row
            // shows the new scenario.
            _data.Load(dlg.FileName);
            this.Text = string.Format("Sensitivity Analysis | {0}", System.IO.Path.GetFileName(dlg.FileName));
            UpdateDgvState();
        }

        // This event fires when the "Generate" button is clicked...
        private void _btnGenerate_Click(object sender, EventArgs e)
        {
            // Verify generation is Ok...
            var okToGenerate = _data.ValidForGeneration();
            // The result of ValidForGeneration is cast to bool to decide, and its Text carries the
            // reason shown when generation is refused.
            if ((bool)okToGenerate)
            {
                // The file count and target directory are shown in a confirmation before anything
                // is written, with "file" used only when the count is exactly 1.
                var nFiles = _data.GetGeneratedFileCount();
                var genMsg = string.Format("Ready to generate {0} sensitivity parameterization {1}\nin directory \"{2}\"", nFiles, (nFiles==1 ? "file" : "files"), _data.GetTargetDirectory());
                var genRes = MessageBox.Show(genMsg, "Confirm Sensitivity Parameterization File Generation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (genRes == DialogResult.OK)
                {
                    try
                    {
                        // The dialog's mode is passed on so files are produced as ranges or as
                        // normal samples.
                        _data.Generate(_useNormal);
                    }
                    catch (Exception ex)
                    {
                        // Tell the user...
                        var msg = string.Format("An exception occurred:{0}",ex);
                        // The message includes the whole exception text from ToString, with its
                        // type and stack trace, not just its Message.
                        MessageBox.Show(msg, "Sensitivity Parameterization File Generation Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            else
            {
                // Nothing is generated; the user sees the validation message and can fix the grid
                // values before trying again.
                MessageBox.Show(okToGenerate.Text, "Cannot Generate Sensitivity Parameterization Files.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #endregion
    }
}
