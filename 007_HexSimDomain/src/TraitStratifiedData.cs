/*
 * Holds one or more matrices of values of type T, each mapping a row TraitCombination to a list
 * with one entry per column. Rows come from the combinations kept by the base class: AddMatrix and
 * SetAllValues build matrices from them, while SetTraits and TraitDeletionUpdate rebuild the
 * traits and drop all matrix data. Values are read and written by matrix index, row combination
 * and column, and SetMatrixColumns keeps every row at the current column count. ValidForSimulation
 * checks size limits and then each matrix through IsValidMatrix, which runs IsValidValue and
 * IsValidRow together with any custom validators.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace HexSimDomain
{
    public class TraitStratifiedData<T> : TraitStratifiedBase<T>, ICloneable, ITraitStratifiedData where T : new()
    {
        /// <summary>
        /// Upper limit for both rows and columns; it is enforced only by ValidForSimulation, not by
        /// the methods that change the data.
        /// </summary>
        private static uint _maxRowCol = 10000;

        // List of dictionaries: index is matrixId
        // ... each dictionary in this list represents a complete set of row data (key: row TraitCombination)
        protected List<Dictionary<TraitCombination, List<T>>> _data = null;

        /// <summary>
        /// Optional extra checks called by IsValidValue and IsValidRow; when null, only the index
        /// checks apply.
        /// </summary>
        private ITraitStratifiedValueValidator<T> _tsValueValidator = null;
        private ITraitStratifiedRowValidator<T> _tsRowValidator = null;

        // ========================================================
        // Properties
        // ========================================================
        public override uint NumberOfColumns
        {
            get { return _numberOfColumns; }
        }
        public uint NumberOfCombinations
        {
            get { return (uint)_rowCombinations.Count; }
        }
        public override uint NumberOfMatrices
        {
            get { return ((uint)_data.Count); }
        }
        public override uint MaxColumns
        {
            get { return _maxRowCol; }
        }
        public override uint MaxRows
        {
            get { return _maxRowCol; }
        }

        // ========================================================
        // Constructors
        // ========================================================
        public TraitStratifiedData(TraitStratifiedData<T> tsd)
            : this(tsd.PopTraits, tsd.NumberOfColumns, tsd.RowTraits)
        {
            // The chained constructor copies the traits and column count and starts with no
            // matrices; each matrix is then copied with cloned keys and new row lists, so later
            // edits to one object's rows leave the other unchanged. Elements are copied by
            // assignment, which duplicates them only when T is a value type.
            foreach (Dictionary<TraitCombination, List<T>> oldDict in tsd._data)
            {
                Dictionary<TraitCombination, List<T>> newDict = new Dictionary<TraitCombination, List<T>>();
                foreach (TraitCombination tc in oldDict.Keys)
                {
                    newDict.Add((TraitCombination)tc.Clone(), new List<T>(oldDict[tc]));
                }
                _data.Add(newDict);
            }

            // Validators are cloned rather than shared; a null validator stays null.
            if (tsd._tsValueValidator != null)
                _tsValueValidator = (ITraitStratifiedValueValidator<T>)tsd._tsValueValidator.Clone();
            if (tsd._tsRowValidator != null)
                _tsRowValidator = (ITraitStratifiedRowValidator<T>)tsd._tsRowValidator.Clone();
        }
        /// <summary>
        /// Starts with no matrices; AddMatrix or SetAllValues must create them before values can be
        /// set.
        /// </summary>
        public TraitStratifiedData(Traits traitContainer, UInt32 numberOfColumns, List<String> selectedTraits)
            : base(traitContainer, selectedTraits)
        {
            _numberOfColumns = numberOfColumns;
            _data = new List<Dictionary<TraitCombination, List<T>>>();
            _tsValueValidator = null;
            _tsRowValidator = null;
        }
        public TraitStratifiedData() : this(null, 0, null) { }
        public virtual object Clone()
        {
            TraitStratifiedData<T> clone = new TraitStratifiedData<T>(this);
            return clone;
        }

        /// <summary>
        /// New traits mean new row combinations, so all existing matrices are discarded and
        /// NumberOfMatrices returns 0 afterwards.
        /// </summary>
        public void SetTraits(Traits traitContainer, List<string> selectedTraits)
        {
            SetTraitsBase(traitContainer, selectedTraits);
            _data = new List<Dictionary<TraitCombination, List<T>>>();
        }
        /// <summary>
        /// Resizes every row of every matrix in place. Shrinking removes columns from the end, e.g.
        /// 5 to 3 drops the last two entries of each row; growing appends default(T), e.g. 3 to 5
        /// adds two zeros for numeric T; 0 empties every row. Each row is expected to hold exactly
        /// the old column count.
        /// </summary>
        public void SetMatrixColumns(uint numberOfColumns)
        {
            if (numberOfColumns == _numberOfColumns)
                return;

            // adjust for new number of columns
            foreach (Dictionary<TraitCombination, List<T>> matrix in _data)
            {
                foreach (TraitCombination tc in matrix.Keys)
                {
                    List<T> dataRow = matrix[tc];

                    if (numberOfColumns == 0)
                        dataRow.Clear();
                    else if (numberOfColumns < _numberOfColumns)
                    {
                        int clearCol = (int)(_numberOfColumns - numberOfColumns);
                        int start = dataRow.Count - clearCol;
                        dataRow.RemoveRange(start, clearCol);
                    }
                    else
                    {
                        int paddCols = (int)(numberOfColumns - _numberOfColumns);
                        T[] clearData = new T[paddCols];
                        dataRow.AddRange(clearData);
                    }
                }
            }

            _numberOfColumns = numberOfColumns;
        }
        /// <summary>
        /// Renames the trait in the row trait list and, only if it was a row trait, in the shared
        /// combinations and in every matrix key, since a matrix may hold its own combination
        /// instances, as the copy constructor's clones are. Traits that are not row traits are left
        /// alone.
        /// </summary>
        public void ChangeTraitName(String oldName, String newName)
        {
            bool rowChanged = false;
            for (int i = 0; i < _rowTraits.Count; i++)
            {
                if (_rowTraits[i] == oldName)
                {
                    _rowTraits[i] = newName;
                    rowChanged = true;
                }
            }

            if (rowChanged)
            {
                foreach (TraitCombination tc in _rowCombinations)
                    tc.RenameTrait(oldName, newName);

                for (int j = 0; j < _data.Count; j++)
                {
                    foreach (TraitCombination tc in _data[j].Keys)
                    {
                        tc.RenameTrait(oldName, newName);
                    }
                }
            }
        }
        /// <summary>
        /// Removing a row trait rebuilds the combinations from the remaining row traits and,
        /// through SetTraits, discards all matrix data.
        /// </summary>
        public void TraitDeletionUpdate(String deletedTraitName)
        {
            if (_rowTraits.Contains(deletedTraitName))
            {
                List<String> sTraits = new List<String>(_rowTraits);
                sTraits.Remove(deletedTraitName);
                SetTraits(_popTraits, sTraits);
            }
        }

        /// <summary>
        /// Each new row reuses the current combination object as its key and starts with
        /// _numberOfColumns default(T) values.
        /// </summary>
        public void AddMatrix()
        {
            // create a new matrix, a dictionary of data rows

            Dictionary<TraitCombination, List<T>> newMatrix = new Dictionary<TraitCombination, List<T>>();

            foreach (TraitCombination tc in _rowCombinations)
            {
                newMatrix[tc] = new List<T>();
                for (int i = 0; i < _numberOfColumns; i++)
                    newMatrix[tc].Add(default(T));
            }

            _data.Add(newMatrix);
        }
        /// <summary>
        /// An index past the end is ignored; otherwise later matrices shift down by one index.
        /// </summary>
        public void RemoveMatrix(uint matrixId)
        {
            if (matrixId >= _data.Count)
                return;

            _data.RemoveAt((int)matrixId);
        }

        /// <summary>
        /// An out-of-range matrix index is silently ignored, but an unknown combination throws
        /// KeyNotFoundException and a column past the row end throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetValue(UInt32 matrixId, TraitCombination combination, UInt32 column, T value)
        {
            if (_data.Count <= matrixId)
                return;

            Dictionary<TraitCombination, List<T>> matrix = _data[(int)matrixId];
            matrix[combination][(int)column] = value;
        }
        public void SetValueFromString(UInt32 matrixId, TraitCombination combination, UInt32 column, string sVal)
        {
            T val = GetValueOfString(sVal);
            SetValue(matrixId, combination, column, val);
        }
        /// <summary>
        /// No range checks here: bad indices throw from the list and dictionary lookups.
        /// </summary>
        public T GetValue(UInt32 matrixId, TraitCombination combination, UInt32 column)
        {
            Dictionary<TraitCombination, List<T>> matrix = _data[(int)matrixId];
            T val = matrix[combination][(int)column];
            return val;
        }
        public string GetValueAsString(UInt32 matrixId, TraitCombination combination, UInt32 column)
        {
            string sVal = GetValue(matrixId, combination, column).ToString();
            return sVal;
        }
        /// <summary>
        /// Gives one flag per row combination in RowCombinations order, separated by spaces, e.g.
        /// "1 0 1"; with no combinations it returns an empty string.
        /// </summary>
        public string GetRowCombinationUsageString() // 1 for true, 0 for false
        {
            StringBuilder rcs = new StringBuilder();
            foreach (TraitCombination tc in RowCombinations)
            {
                rcs.AppendFormat("{0} ", (tc.InUse ? "1" : "0"));
            }
            return rcs.ToString().Trim();
        }

        public void SetCustomValueValidator(ITraitStratifiedValueValidator<T> tsValueValidator)
        {
            _tsValueValidator = tsValueValidator;
        }
        public void SetCustomRowValidator(ITraitStratifiedRowValidator<T> tsRowValidator)
        {
            _tsRowValidator = tsRowValidator;
        }

        /// <summary>
        /// Tests parsing through T's static Parse(string), found by reflection. A parse failure, or
        /// a type lacking that method, throws inside the try and comes back as an Error result that
        /// includes the exception message; on success the parsed value is discarded.
        /// </summary>
        public MethodResult IsStringValidAsValue(string sVal)
        {
            MethodResult mr = new MethodResult(true);

            try
            {
                MethodInfo mi = typeof(T).GetMethod("Parse", new Type[] { typeof(String) });
                T val = (T)mi.Invoke(null, new object[] { sVal });
            }
            catch (Exception e)
            {
                mr.SetStatus(MethodResult.FailLevel.Error,
                    String.Format("Cannot parse type {0} from string \"{1}\"\n{2}",
                        typeof(T).ToString(),
                        sVal,
                        e.Message
                    )
                );
            }

            return mr;
        }

        /// <summary>
        /// Checks run in order (matrix index, row combination, column) and the first failure is
        /// returned; only when all pass does the custom validator run, and its result replaces the
        /// default success.
        /// </summary>
        public virtual MethodResult IsValidValue(UInt32 matrixId, TraitCombination combination, UInt32 column)
        {
            MethodResult mr = new MethodResult(true);

            if (matrixId >= _data.Count)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced matrix index ({0}) does not exist.", matrixId));
                return mr;
            }
            if (!_rowCombinations.Contains(combination))
            {
                mr.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced Trait Combination \"{0}\" does not exist in matrix ({1}).", combination.GetCombinationText(true, _popTraits), matrixId));
                return mr;
            }
            if (column >= _numberOfColumns)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced Column index ({0}) does not exist in matrix ({1}).", column, matrixId));
                return mr;
            }
            if (_tsValueValidator != null)
            {
                T val = GetValue(matrixId, combination, column);
                mr = _tsValueValidator.ValidValue(val);
            }

            return mr;
        }
        public virtual MethodResult IsValidRow(UInt32 matrixId, TraitCombination combination)
        {
            MethodResult mr = new MethodResult(true);
            if (matrixId >= _data.Count)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced matrix index ({0}) does not exist.", matrixId));
                return mr;
            }
            if (!_rowCombinations.Contains(combination))
            {
                mr.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced Trait Combination \"{0}\" does not exist in matrix ({1}).", combination.GetCombinationText(true, _popTraits), matrixId));
                return mr;
            }
            if (_tsRowValidator != null)
            {
                // The validator receives a copy, so it cannot change the stored row.
                List<T> row = new List<T>(_data[(int)matrixId][combination]);
                mr = _tsRowValidator.ValidRow(row);
            }

            return mr;
        }
        /// <summary>
        /// For each row combination, validates every value and then the row itself, stopping at the
        /// first failure; with no combinations it returns success.
        /// </summary>
        public virtual MethodResult IsValidMatrix(UInt32 matrixId)
        {
            MethodResult mr = new MethodResult(true);

            foreach (TraitCombination tc in _rowCombinations)
            {
                for (UInt32 col = 0; col < _numberOfColumns; ++col)
                {
                    mr = IsValidValue(matrixId, tc, col);
                    if ((bool)mr == false) return mr;
                }
                mr = IsValidRow(matrixId, tc);
                if ((bool)mr == false) return mr;
            }

            return mr;
        }
        public virtual MethodResult ValidForSimulation()
        {
            MethodResult mr = new MethodResult(true);
            if (NumberOfMatrices < 1)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, "No matrix data specified.");
                return mr;
            }

            if (NumberOfColumns > _maxRowCol)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, String.Format("Number of columns exceeds {0}", _maxRowCol));
                return mr;
            }
            if (NumberOfRows > _maxRowCol)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, String.Format("Number of rows exceeds {0}", _maxRowCol));
                return mr;
            }

            // check all matrices and all rows for proper values and data
            for (UInt32 i = 0; i < _data.Count; ++i)
            {
                // Only a generic message is kept; the specific result from IsValidMatrix is
                // dropped.
                if ((bool)IsValidMatrix(i) == false)
                {
                    mr.SetStatus(MethodResult.FailLevel.Error, "Matrix data contains errors.");
                    break;
                }
            }

            return mr;
        }

        // ========================================================
        // Serialization
        // ========================================================

        protected override void SetAllValues(int matrixCount, T[] data)
        {
            // Expects values laid out matrix by matrix, each matrix row by row in _rowCombinations
            // order, each row column by column. For 2 matrices, 3 combinations and 4 columns at
            // least 24 values are needed, and matrix m, row r, column c reads index m*12 + r*4 +
            // c; extra values are ignored. Existing matrices are replaced.
            if (data.Length < (matrixCount * NumberOfCombinations * _numberOfColumns))
                throw new HexSimException("Insufficient data for MatrixSet");

            _data.Clear();
            int i = 0;
            for (UInt32 mi = 0; mi < matrixCount; ++mi)
            {
                Dictionary<TraitCombination, List<T>> matrix = new Dictionary<TraitCombination, List<T>>();
                foreach (TraitCombination tc in _rowCombinations)
                {
                    matrix[tc] = new List<T>();
                    for (int j = 0; j < _numberOfColumns; ++j)
                    {
                        matrix[tc].Add(data[i++]);
                    }
                }
                _data.Add(matrix);
            }
        }
        /// <summary>
        /// Writes one line per row, with values separated by single spaces and formatted with the
        /// invariant culture, e.g. a row of 0.5 and 0.25 becomes "0.5 0.25". Rows follow the order
        /// of a freshly built Traits.GetCombinations list, whose entries serve directly as
        /// dictionary keys.
        /// </summary>
        protected override string MatrixAsString(uint id)
        {
            StringBuilder matBuilder = new StringBuilder();

            Dictionary<TraitCombination, List<T>> matrix = _data[(int)id];
            List<TraitCombination> sorted = Traits.GetCombinations(_rowTraits, _popTraits);

            foreach (TraitCombination tc in sorted)
            {
                for (int i = 0; i < _numberOfColumns; ++i)
                {
                    bool asIs = matrix.ContainsKey(tc);
                    matBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0} ", matrix[tc][i]);
                }
                // Drops the space after a row's last value before the line break.
                if (matBuilder.Length > 0) matBuilder.Remove(matBuilder.Length - 1, 1);
                matBuilder.Append(Environment.NewLine);
            }

            return matBuilder.ToString();
        }
    }
}
