/*
 * Shows an integer-keyed dictionary of doubles as a two-column grid, with read-only keys and
 * editable values, and writes valid edits straight back into that dictionary. SetDataSource keeps
 * the caller's dictionary by reference and rebuilds the rows. When a value cell is validated, its
 * edited text is parsed as a double. Valid text is stored under the row's key, so the caller's
 * dictionary changes. Invalid text is replaced with the stored value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using HexSimDomain;

namespace HexSimGUIUtils
{
    public partial class KeyValueDataCtrl : UserControl
    {
        private const string COL_KEY_NAME = "_colKey";
        private const string COL_VAL_NAME = "_colVal";

        /// <summary>
        /// Stays null until SetDataSource is called; while it is null the grid is empty and edits
        /// are ignored.
        /// </summary>
        private IDictionary<int, double> _curSrc = null;

        #region public properties
        public string Title
        {
            get { return _lblTitle.Text; }
            set { _lblTitle.Text = value; }
        }
        /// <summary>
        /// The header fields are read when the columns are built in the constructor, so a later
        /// change has to be pushed to the existing column by the setter.
        /// </summary>
        private string _colKeyHeaderText = "";
        public string KeyHeaderText
        {
            get { return _colKeyHeaderText; }
            set
            {
                if (value != _colKeyHeaderText)
                {
                    _colKeyHeaderText = value;
                    if (_dgv.Columns.Contains(COL_KEY_NAME))
                    {
                        _dgv.Columns[COL_KEY_NAME].HeaderText = _colKeyHeaderText;
                    }
                }
            }
        }
        private string _colValHeaderText = "";
        public string ValHeaderText
        {
            get { return _colValHeaderText; }
            set
            {
                if (value != _colValHeaderText)
                {
                    _colValHeaderText = value;
                    if (_dgv.Columns.Contains(COL_VAL_NAME))
                    {
                        _dgv.Columns[COL_VAL_NAME].HeaderText = _colValHeaderText;
                    }
                }
            }
        }
        #endregion public properties
        
        #region constructor
        public KeyValueDataCtrl()
        {
            InitializeComponent();
            InitializeDgv();
        }
        #endregion constructor

        #region initializtion
        private void InitializeDgv()
        {
            _dgv.Columns.Clear();
            var col = new DataGridViewTextBoxColumn();
            col.Name = COL_KEY_NAME;
            col.HeaderText = _colKeyHeaderText;
            col.ValueType = typeof(string);
            // Both columns use Fill with equal weights of 50, so they split the grid width evenly.
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.FillWeight = 50;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.ReadOnly = true;
            _dgv.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = COL_VAL_NAME;
            col.HeaderText = _colValHeaderText;
            col.ValueType = typeof(string);
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.FillWeight = 50;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.ReadOnly = false;
            _dgv.Columns.Add(col);
        }
        #endregion initializtion

        #region public methods
        /// <summary>
        /// Passing null empties the grid.
        /// </summary>
        public void SetDataSource(IDictionary<int, double> curSrc)
        {
            _curSrc = curSrc;
            UpdateState();
        }
        #endregion public members

        #region public methods
        public void UpdateState()
        {
            UpdateDgv();
        }
        #endregion public methods

        #region dgv methods
        private void UpdateDgv()
        {
            // The handler is detached while rows are cleared and re-added, so any validation
            // raised by the rebuild does not write into the dictionary.
            _dgv.CellValidated -= _dgv_CellValidated;
            _dgv.Rows.Clear();
            if (_curSrc != null)
            foreach(var rowPair in _curSrc)
            {
                // Rows.Add stores the int key as given, and GetRowKey later casts this cell back
                // to int.
                _dgv.Rows.Add(rowPair.Key, rowPair.Value);
            }
            _dgv.CellValidated += _dgv_CellValidated;
        }
        #endregion dgv events

        #region dgv events
        private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // With no source, or an empty one, there is no key to write to, so the edit is left
            // alone.
            if (_curSrc == null || _curSrc.Count < 1)
            {
                return;
            }
            DataGridViewCell cell = _dgv[e.ColumnIndex, e.RowIndex];
            if (!cell.ReadOnly && cell.OwningColumn.Name == COL_VAL_NAME && cell.RowIndex >= 0)
            {
                // An emptied cell becomes "", which fails parsing and so brings back the stored
                // value. The edited text is read, since Mono raises this event before the edit is
                // committed.
                string sNewValue = cell.EditedFormattedValue == null ? "" : cell.EditedFormattedValue.ToString();
                Boolean bValid = IsStringValidAsValue(sNewValue);
                
                // get the key for the current row
                int key = GetRowKey(cell.OwningRow);

                // Typing "3.75" stores 3.75 under the row's key, while "abc" fails the parse and
                // puts the stored value, such as "2.5", back into the cell.
                if (bValid)
                {
                    SetValueFromString(key, sNewValue);
                }
                else
                {
                    // set the table's value to the old value
                    cell.Value = GetValueAsString(key);
                }
            }
        }
        #endregion dgv events

        #region methods that work with DataSource
        // Basically, they convert strings entered by the user into the type we need
        // for the control's DataSource.
        public MethodResult IsStringValidAsValue(string sVal)
        {
            // Starts as success and is set to Error only when Parse throws.
            MethodResult result = new MethodResult(true);

            try
            {
                // Parse is called through reflection, so a format error reaches the catch wrapped
                // in a TargetInvocationException, and ex.Message is that wrapper's message.
                System.Reflection.MethodInfo parseMethod = typeof(double).GetMethod("Parse", new Type[] { typeof(string) });
                double value = (double)parseMethod.Invoke(null, new object[] { sVal });
            }
            catch (Exception ex)
            {
                result.SetStatus(MethodResult.FailLevel.Error, string.Format("Cannot parse type {0} from string \"{1}\"\n{2}", typeof(double).ToString(), sVal, ex.Message));
            }
            return result;
        }
        public void SetValueFromString(int key, string sValue)
        {
            // Goes through GetValueOfString, which gives 0.0 for unparseable text, so callers
            // check the text with IsStringValidAsValue first.
            _curSrc[key] = GetValueOfString(sValue);
        }
        public string GetValueAsString(int key)
        {
            return _curSrc[key].ToString();
        }
        /// <summary>
        /// Parses with double.Parse(string), which follows the current culture, and returns 0.0
        /// instead of throwing on any failure.
        /// </summary>
        protected static double GetValueOfString(string sVal)
        {
            double retval = 0.0;
            try
            {
                System.Reflection.MethodInfo parseMethod = typeof(double).GetMethod("Parse", new Type[] { typeof(string) });
                retval = (double)parseMethod.Invoke(null, new object[] { sVal });
            }
            catch
            {
            }
            return retval;
        }
        #endregion methods that work with DataSource

        #region row/cell methods
        public int GetRowKey(DataGridViewRow dgvRow)
        {
            // -1 is returned for a null row or a row whose key cell is empty.
            int key = -1;
            if (dgvRow != null)
            {
                // The key column is found by name, so its position in the grid does not matter.
                int keyCol = _dgv.Columns[COL_KEY_NAME].Index;
                object keyCell = dgvRow.Cells[keyCol].Value;
                if (keyCell != null)
                {
                    key = (int)keyCell;
                }
            }
            return key;
        }
        #endregion row/cell methods
    }
}
