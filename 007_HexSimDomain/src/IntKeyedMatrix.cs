using System;
using System.Collections.Generic;
using System.Text;

namespace HexSimDomain
{
    /// <summary>
    /// A single float matrix whose rows and columns are keyed by integer ids (for example patch
    /// ids). Reset sets the keys; values are only held for keys the matrix has, so SetValue on an
    /// unknown row or column is ignored. Optional validators check single values and whole
    /// columns.
    /// </summary>
    public class IntKeyedMatrix : ICloneable
    {
        private Dictionary<int, Dictionary<int, float>> _rows;
        private List<int> _columns;
        private IIntKeyedMatrixColumnValidator _columnValidator;
        private IIntKeyedMatrixValueValidator _valueValidator;

        public IntKeyedMatrix()
        {
            _rows = new Dictionary<int, Dictionary<int, float>>();
            _columns = new List<int>();
            _columnValidator = null;
            _valueValidator = null;
        }

        /// <summary>
        /// Deep copy: values, keys and validators are all copied.
        /// </summary>
        public object Clone()
        {
            IntKeyedMatrix clone = (IntKeyedMatrix)this.MemberwiseClone();
            clone._rows = new Dictionary<int, Dictionary<int, float>>();
            foreach (KeyValuePair<int, Dictionary<int, float>> row in _rows)
                clone._rows.Add(row.Key, new Dictionary<int, float>(row.Value));
            clone._columns = new List<int>(_columns);
            if (_columnValidator != null)
                clone._columnValidator = (IIntKeyedMatrixColumnValidator)_columnValidator.Clone();
            if (_valueValidator != null)
                clone._valueValidator = (IIntKeyedMatrixValueValidator)_valueValidator.Clone();
            return clone;
        }

        public List<int> RowKeys { get { return new List<int>(_rows.Keys); } }
        public List<int> ColumnKeys { get { return new List<int>(_columns); } }

        // Values are held and written rows by columns in key order; the matrix is never
        // transposed or row-reversed, and there is always exactly one matrix.
        public bool IsTransposed { get { return false; } }
        public bool RowsReveresed { get { return false; } }
        public int NumberOfMatrices { get { return 1; } }

        public int NumberOfRows { get { return _rows.Count; } }
        public int NumberOfColumns { get { return _columns.Count; } }

        /// <summary>
        /// Rekeys the matrix so that both rows and columns are the given keys, and sets every
        /// value to fill. Earlier values are discarded.
        /// </summary>
        public void Reset(List<int> keys, float fill)
        {
            _rows.Clear();
            _columns = new List<int>(keys);
            foreach (int rowKey in keys)
            {
                Dictionary<int, float> row = new Dictionary<int, float>();
                foreach (int colKey in keys)
                    row[colKey] = fill;
                _rows[rowKey] = row;
            }
        }

        public void SetValue(int rowKey, int columnKey, float value)
        {
            if (_rows.ContainsKey(rowKey) && _rows[rowKey].ContainsKey(columnKey))
                _rows[rowKey][columnKey] = value;
        }

        public float GetValue(int rowKey, int columnKey, float defaultValue)
        {
            if (_rows.ContainsKey(rowKey) && _rows[rowKey].ContainsKey(columnKey))
                return _rows[rowKey][columnKey];
            return defaultValue;
        }

        /// <summary>
        /// The values row by row, columns varying fastest, separated by spaces, in the order of
        /// RowKeys and ColumnKeys; ParseString.ToFloatArray reads it back.
        /// </summary>
        public string MatrixAsString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (int rowKey in _rows.Keys)
            {
                foreach (int colKey in _columns)
                    sb.AppendFormat("{0} ", XMLutil.MakeString(GetValue(rowKey, colKey, 0f)));
            }
            return sb.ToString().Trim();
        }

        public void SetCustomColumnValidator(IIntKeyedMatrixColumnValidator validator)
        {
            _columnValidator = validator;
        }

        public void SetCustomValueValidator(IIntKeyedMatrixValueValidator validator)
        {
            _valueValidator = validator;
        }

        #region string values (grid editing)

        /// <summary>
        /// Text is read and written in the current culture, as the grid editor shows it.
        /// </summary>
        public MethodResult IsStringValidAsValue(string value)
        {
            float v;
            return new MethodResult(float.TryParse(value, out v), "", String.Format("\"{0}\" is not a number.", value));
        }

        public void SetValueFromString(int rowKey, int columnKey, string value)
        {
            float v;
            if (float.TryParse(value, out v))
                SetValue(rowKey, columnKey, v);
        }

        public string GetValueAsString(int rowKey, int columnKey)
        {
            return GetValue(rowKey, columnKey, 0f).ToString();
        }

        #endregion

        #region Validation

        public MethodResult IsValidValue(int rowKey, int columnKey)
        {
            if (_valueValidator == null)
                return new MethodResult(true);
            return _valueValidator.ValidValue(GetValue(rowKey, columnKey, 0f));
        }

        public MethodResult IsColumnValid(int columnKey)
        {
            if (_columnValidator == null)
                return new MethodResult(true);
            List<float> values = new List<float>();
            foreach (int rowKey in _rows.Keys)
                values.Add(GetValue(rowKey, columnKey, 0f));
            return _columnValidator.ValidColumn(values.ToArray());
        }

        /// <summary>
        /// Checks every value, then every column; all failures are gathered.
        /// </summary>
        public MethodResult ValidForSimulation()
        {
            MethodResult result = new MethodResult(true);
            foreach (int rowKey in _rows.Keys)
            {
                foreach (int colKey in _columns)
                {
                    MethodResult vr = IsValidValue(rowKey, colKey);
                    if (!vr)
                        vr.Text = String.Format("Row {0}, column {1}: {2}\n", rowKey, colKey, vr.Text);
                    result.AND(vr);
                }
            }
            foreach (int colKey in _columns)
            {
                MethodResult cr = IsColumnValid(colKey);
                if (!cr)
                    cr.Text = String.Format("Column {0}: {1}\n", colKey, cr.Text);
                result.AND(cr);
            }
            return result;
        }

        #endregion
    }
}
