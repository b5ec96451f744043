/*
 * Stores one or more matrices of values of type T whose rows and columns are indexed by trait
 * combinations, plus a plain container of selected traits and their combinations.
 * TraitStratifiedBase keeps the population trait container, the row traits and their combinations.
 * It turns flat text from a file, XML or a string into an array of T, which the derived class
 * packs row-major into whole matrices, and it writes matrices back out as whitespace-separated
 * text. TraitStratifiedMatrix adds column traits and stores each matrix as a dictionary from row
 * combination to a dictionary from column combination to value, with optional value and row
 * validators that ValidForSimulation runs. Changing the trait selection through SetTraits or
 * TraitDeletionUpdate rebuilds the combinations and discards every stored matrix, so values must
 * be loaded after the traits are set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    ////////////////////////////////////////////////////////////////////
    // string-matrix and string-vector classes
    ////////////////////////////////////////////////////////////////////
    public abstract class TraitStratifiedBase<T> where T: new()
    {
        // values associated with TraitStratifiedMatrix
        protected Traits _popTraits;
        /// <summary>
        /// Selected trait names for rows; SetTraitsBase clears and refills this same list instance
        /// instead of replacing it, so references obtained from RowTraits stay current.
        /// </summary>
        protected List<string> _rowTraits;
        /// <summary>
        /// One entry per row, built by Traits.GetCombinations from _rowTraits and _popTraits; its
        /// count is NumberOfRows, and it is rebuilt whenever the row traits change.
        /// </summary>
        protected List<TraitCombination> _rowCombinations;
        protected uint _numberOfColumns;

        public abstract uint NumberOfColumns { get; }
        public abstract uint NumberOfMatrices { get; }
        public abstract uint MaxRows { get; }
        public abstract uint MaxColumns { get; }

        /// <summary>
        /// Returns one matrix as text, one line per row; MatricesAsString joins these for file
        /// export and XML output.
        /// </summary>
        protected abstract string MatrixAsString(uint id);
        protected abstract void SetAllValues(int count, T[] data);   // In TraitStratifiedMatrix class derivatives, allows values to be set.

        public Traits PopTraits
        {
            get { return _popTraits; }
        }

        [Description("Row Trait")]
        [GlobalData(GlobalDataType.Trait)]
        public List<string> RowTraits
        {
            get { return _rowTraits; }
        }
        public uint NumberOfRows
        {
            get { return (uint)_rowCombinations.Count; }
        }
        public List<TraitCombination> RowCombinations
        {
            get { return _rowCombinations; }
        }

        protected TraitStratifiedBase(Traits traitContainer, List<string> selectedTraits)
        {
            SetTraitsBase(traitContainer, selectedTraits);
        }

        /// <summary>
        /// Shares the same Traits container and copies the row trait names; the row combinations
        /// are regenerated rather than copied.
        /// </summary>
        public TraitStratifiedBase(TraitStratifiedBase<T> tsb): this(tsb._popTraits, tsb._rowTraits) { }

        /// <summary>
        /// Pads the flat input up to a whole number of matrices and hands it to the derived store.
        /// With 2 rows and 3 columns, totalRequired is 6. Eight values give matrixCount = ceil(8/6)
        /// = 2 and a 12-slot array whose last 4 slots stay default(T), and the result is a Warning
        /// because 8 % 6 is not 0. Twelve values would fill both matrices exactly and give Ok.
        /// </summary>
        public MethodResult SetAllValues(T[] tVals)
        {
            MethodResult mr = new MethodResult(true);  // assume valid
            // Stays Error until the data has been stored, so the checks below and any exception
            // from the store are reported as errors.
            MethodResult.FailLevel fl = MethodResult.FailLevel.Error; // assume this... 

            // Zero rows or columns leave no cell to fill, so this case is rejected before the
            // matrix count is computed.
            if (NumberOfColumns < 1 || NumberOfRows < 1 )
            {
                mr.SetStatus(fl, "Invalid Row-Column configuration.");
            }
            else if (tVals == null || tVals.Length < 1)
            {
                mr.SetStatus(fl, "No values available in data source.");
            }
            else
            {
                try
                {
                    var totalRequired = NumberOfRows * NumberOfColumns;
                    // The float division rounds a partial final matrix up to a full one.
                    var matrixCount = (uint)Math.Ceiling(tVals.Length / (float)totalRequired);

                    // Slots past tVals.Length keep default(T); this is what the incomplete-fill
                    // warning reports.
                    var data = new T[totalRequired *  matrixCount];
                    int ctr = 0;

                    for (; ctr < tVals.Length; ctr++)
                    {
                        data[ctr] = tVals[ctr];
                    }

                    // In TraitStratifiedMatrix this replaces every existing matrix, so
                    // NumberOfMatrices below reflects the new count.
                    SetAllValues((int)matrixCount, data);

                    bool plural = NumberOfMatrices > 1;
                    bool complete = tVals.Length % totalRequired == 0;
                    fl = complete ? MethodResult.FailLevel.Ok : MethodResult.FailLevel.Warning;

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Loaded {0} data {1}", tVals.Length, tVals.Length > 1 ? "values" : "value");
                    sb.AppendFormat(" into {0} {1}.", NumberOfMatrices, plural ? "matrices" : "matrix");

                    if (!complete)
                    {
                        sb.AppendFormat("\n\nThe available data did not completely fill {0}.",
                                        plural ? "all the matrices" : "the matrix");
                        sb.AppendFormat("\nSome elements of {0} were set to default values.",
                                        plural ? "the last matrix loaded" : "the matrix");
                    }

                    mr.SetStatus(fl, sb.ToString());
                }
                catch (Exception e)
                {
                    mr.SetStatus(fl, String.Format("An exception occurred: {0}", e.Message));
                }
            }

            return mr;
        }

        /// <summary>
        /// Null is treated as empty text, which ToArray turns into an empty array and SetAllValues
        /// then reports as having no values.
        /// </summary>
        public MethodResult SetAllValuesFromString(string sVals)
        {
            return SetAllValues(ToArray(sVals ?? ""));
        }

        /// <summary>
        /// Splits on spaces, commas, tabs and line breaks. Adjacent separators yield empty tokens,
        /// which are skipped. Tokens that fail TryGetValueOfString are dropped without notice,
        /// shifting every later value. For int, "1, 2\nx\t3" yields {1, 2, 3}. A null sVal throws.
        /// </summary>
        public static T[] ToArray(string sVal)
        {
            char[] sep = new char[] { ' ', ',', '\t', '\r', '\n' };
            var tStack = new List<T>();
            var sPieces = sVal.Split(sep);
            T tVal;

            foreach (var s in sPieces)
            {
                if (s != "")
                {
                    var b = TryGetValueOfString(s, out tVal);
                    if (b)
                    {
                        tStack.Add(tVal);
                    }
                }
            }

            return tStack.ToArray();

        }

        /// <summary>
        /// Calls T's public static Parse(string) through reflection. If T has no such method or
        /// parsing throws, the exception is swallowed and new T() is returned, so a failed parse
        /// cannot be told apart from a parsed default value.
        /// </summary>
        public static T GetValueOfString(string sVal)
        {
            T tVal = new T();

            try
            {
                var mi = typeof(T).GetMethod("Parse", new Type[] { typeof(string) });
                tVal = (T)mi.Invoke(null, new object[] { sVal });
            }
            catch
            {
            }

            return tVal;
        }

        /// <summary>
        /// Parses file and XML data in the invariant culture and reports failure through the
        /// return value; tVal is then new T().
        /// </summary>
        public static bool TryGetValueOfString(string sVal, out T tVal)
        {
            bool validConversion = true;

            tVal = new T();

            try
            {
                tVal = (T)Convert.ChangeType(sVal, typeof(T), CultureInfo.InvariantCulture);
            }
            catch
            {
                validConversion = false;
            }

            return validConversion;
        }



        /// <summary>
        /// Reorders the row traits only when the new list has the same count and every name is
        /// already a row trait; otherwise it returns without change. The combinations are
        /// regenerated in the new order, which sets the row order used by row-major loading and
        /// export, while the existing matrix dictionaries are not touched.
        /// </summary>
        public void SetRowTraitsOrder(List<string> newRowTraitsOrder)
        {
            if (null == _popTraits || null == newRowTraitsOrder || newRowTraitsOrder.Count != _rowTraits.Count) return;
            foreach (string nt in newRowTraitsOrder)
            {
                if (!_rowTraits.Contains(nt)) return;
            }

            _rowTraits.Clear();
            _rowTraits.AddRange(newRowTraitsOrder);
            _rowCombinations.Clear();
            _rowCombinations.AddRange(Traits.GetCombinations(newRowTraitsOrder, _popTraits));
        }

        /// <summary>
        /// Reads a matrixSet node of the form XMLOutput writes. The matrix shape comes from the
        /// current row and column combinations, not from the rows and columns elements, so the
        /// traits must be set first. With a positive count and non-empty text, the values go
        /// straight to the derived store, which throws HexSimException when there are fewer than
        /// matrixCount*rows*columns of them; unlike the public SetAllValues, there is no padding
        /// and no status.
        /// </summary>
        public void XMLInitialization(XmlNode node)
        {
            // Get the number of matrices
            int mCount = XMLutil.GetInt32(node, "matrixCount");
            XMLutil.GetInt32(node, "rows");
            _numberOfColumns = (uint)XMLutil.GetInt32(node, "columns");
            // get the data
            string data;
            // A zero or negative count leaves the existing matrices untouched.
            if (mCount > 0)
            {
                data = XMLutil.GetString(node, "matrices");
                if (data != null && data != "")
                {
                    T[] tVals = ToArray(data);
                    SetAllValues(mCount, tVals);
                }
            }
        }

        /// <summary>
        /// Writes the counts and shape ahead of the matrices text so XMLInitialization can read the
        /// count. The transposed and rowsReversed attributes are always written as false.
        /// </summary>
        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("matrixSet");
            xmlw.WriteAttributeString("transposed", XMLutil.MakeString(false));
            xmlw.WriteAttributeString("rowsReversed", XMLutil.MakeString(false));
            var pd = MatricesAsString();
            xmlw.WriteElementString("matrixCount", NumberOfMatrices.ToString());
            xmlw.WriteElementString("rows", NumberOfRows.ToString());
            xmlw.WriteElementString("columns", NumberOfColumns.ToString());
            xmlw.WriteElementString("matrices", pd);
            xmlw.WriteEndElement();
        }

        /// <summary>
        /// Reads the whole file as text and loads it through SetAllValuesFromString, whose result
        /// replaces mr. A missing file or an exception while opening or reading yields an Error
        /// status and leaves the matrices unchanged. The reader is closed in finally on every path.
        /// </summary>
        public MethodResult ImportValues(string fileFullName)
        {
            var mr = new MethodResult(true);

            StreamReader sr = null;

            try
            {
                if (!File.Exists(fileFullName))
                {
                    mr.SetStatus(MethodResult.FailLevel.Error,
                                 String.Format("File \"{0}\" does not exist", fileFullName));
                }
                else
                {
                    sr = new StreamReader(fileFullName);
                    mr = SetAllValuesFromString(sr.ReadToEnd());
                }
            }
            catch (Exception e)
            {
                mr.SetStatus(MethodResult.FailLevel.Error,
                             String.Format("An exception occurred: {0}", e.Message));
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }

            return mr;
        }

        /// <summary>
        /// Writes every matrix as text via MatricesAsString, creating or overwriting the file.
        /// Nothing is written when there are no matrices or when the rows or columns are empty. The
        /// writer is closed in finally.
        /// </summary>
        public MethodResult ExportValues(string fileFullName)
        {
            var mr = new MethodResult(true);

            StreamWriter sw = null;

            try
            {
                var colCount = NumberOfRows;
                var rowCount = NumberOfColumns;
                // The product of matrices, rows and columns; for example, 2 matrices of 3 by 4
                // give 24.
                var valCount = NumberOfMatrices * colCount * rowCount;

                if (valCount < 1)
                {
                    mr.SetStatus(MethodResult.FailLevel.Error, "No data to write -- no action taken.");
                }
                else
                {
                    sw = new StreamWriter(fileFullName);
                    sw.Write(MatricesAsString());
                    mr.SetStatus(MethodResult.FailLevel.Ok,
                                 String.Format("Wrote {0} values in {1} {2}\nto file \"{3}\"",
                                               valCount,
                                               NumberOfMatrices,
                                               NumberOfMatrices > 1 ? "matrices" : "matrix",
                                               fileFullName));
                }
            }
            catch (Exception e)
            {
                mr.SetStatus(MethodResult.FailLevel.Error,
                             String.Format("An exception occurred: {0}", e.Message));
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }

            return mr;
        }


        public MethodResult ValidTraits()
        {
            return _popTraits.ValidTraits(_rowTraits, false);
        }

        public MethodResult ValidTraitCombinations()
        {
            return _popTraits.ValidTraitCombinations(_rowTraits, _rowCombinations);
        }

        /// <summary>
        /// Resets the row side. It copies the selected names so that later changes to the caller's
        /// list do not affect this object, substitutes an empty Traits for a null container, and
        /// regenerates the row combinations. It does not touch any matrix data.
        /// </summary>
        protected void SetTraitsBase(Traits traitContainer, List<string> selectedTraits)
        {
            var tSel = selectedTraits == null ? new List<string>() : new List<string>(selectedTraits);
            _popTraits = traitContainer == null ? new Traits() : traitContainer;

            if (null == _rowTraits)
                _rowTraits = new List<string>();
            else
                _rowTraits.Clear();

            _rowTraits.AddRange(tSel);
            _rowCombinations = Traits.GetCombinations(_rowTraits, _popTraits);
        }
        /// <summary>
        /// Precedes each matrix, including the first, with a newline; since each row already ends
        /// with one, matrices are separated by a blank line.
        /// </summary>
        private string MatricesAsString()
        {
            StringBuilder sb = new StringBuilder();
            for (uint i = 0; i < NumberOfMatrices; i++)
            {
                sb.Append(Environment.NewLine);
                sb.Append(MatrixAsString(i));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Matrices are keyed by TraitCombination objects, so every lookup depends on
    /// TraitCombination's equality and hash code. MatrixAsString and outside callers look values up
    /// with combinations created separately from the stored keys.
    /// </summary>
    public class TraitStratifiedMatrix<T>: TraitStratifiedBase<T>, ICloneable, ITraitStratifiedMatrix, ITraitStratifiedBase where T : new()
    {
        // values associated with TraitStratifiedMatrix
        protected List<string> _colTraits;
        /// <summary>
        /// Column counterpart of _rowCombinations; its count is NumberOfColumns.
        /// </summary>
        protected List<TraitCombination> _colCombinations;

        // Data container is a sparse container.  Dictionary-list-dictionary.
        // Either rows or columns expected at any given time to be limited cardinality, making this a tall thin container.
        protected List<Dictionary<TraitCombination, Dictionary<TraitCombination, T>>> _data;

        /// <summary>
        /// Optional validators, null by default. When set, they run in IsValidValue and IsValidRow,
        /// and the copy constructor clones them.
        /// </summary>
        private ITraitStratifiedValueValidator<T> _tsValueValidator;
        private ITraitStratifiedRowValidator<T> _tsRowValidator;

        /// <summary>
        /// Upper limit on both rows and columns, checked by ValidForSimulation. Being a static
        /// field of a generic class, it is shared by every instance with the same T.
        /// </summary>
        private static uint _maxRowCol = 10000;

        [Description("Column Trait")]
        [GlobalData(GlobalDataType.Trait)]
        public List<string> ColTraits
        {
            get { return _colTraits; }
        }

        public List<TraitCombination> ColCombinations
        {
            get { return _colCombinations; }
        }

        public override uint NumberOfColumns
        {
            get { return (uint)_colCombinations.Count; }
        }

        public override uint NumberOfMatrices
        {
            get { return (uint)_data.Count; }
        }

        public override uint MaxRows
        {
            get { return _maxRowCol; }
        }

        public override uint MaxColumns
        {
            get { return _maxRowCol; }
        }

        /// <summary>
        /// Deep-copies the key structure: each row and column key is cloned into a new
        /// TraitCombination, and the values are assigned into new inner dictionaries. The row and
        /// column combination lists come from the delegated constructor, which regenerates them
        /// from the trait names.
        /// </summary>
        public TraitStratifiedMatrix(TraitStratifiedMatrix<T> tsm)
            : this(tsm.PopTraits, tsm.RowTraits, tsm.ColTraits)
        {
            foreach (var matrix in tsm._data)
            {
                var newMatrix = new Dictionary<TraitCombination, Dictionary<TraitCombination, T>>();
                foreach (var kOuter in matrix.Keys)
                {
                    var newRow = new Dictionary<TraitCombination, T>();
                    foreach (var kInner in matrix[kOuter].Keys)
                    {
                        newRow.Add((TraitCombination)kInner.Clone(), matrix[kOuter][kInner]); // data
                    }
                    newMatrix.Add((TraitCombination) kOuter.Clone(), newRow );
                }
                _data.Add(newMatrix);
            }

            if (tsm._tsValueValidator != null)
            {
                _tsValueValidator = (ITraitStratifiedValueValidator<T>)tsm._tsValueValidator.Clone();
            }

            if (tsm._tsRowValidator != null)
            {
                _tsRowValidator = (ITraitStratifiedRowValidator<T>)tsm._tsRowValidator.Clone();
            }
        }

        /// <summary>
        /// Sets the row side in the base constructor and the column side here, then starts with no
        /// matrices. AddMatrix or a SetAllValues call must follow before values can be read or set.
        /// </summary>
        public TraitStratifiedMatrix(Traits traitContainer, List<string> rowTraits, List<string> columnTraits)
            : base(traitContainer, rowTraits)
        {
            SetColumnTraits(traitContainer, columnTraits);
            _data = new List<Dictionary<TraitCombination, Dictionary<TraitCombination, T>>>();
            _tsValueValidator = null;
            _tsRowValidator = null;
        }

        public TraitStratifiedMatrix() : this(null, null, null) { }

        /// <summary>
        /// Builds the copy with the copy constructor; TraitStratifiedFloatMatrix overrides this so
        /// its clone keeps the derived type.
        /// </summary>
        public virtual object Clone()
        {
            var tsm = new TraitStratifiedMatrix<T>(this);
            return tsm;
        }

        /// <summary>
        /// Replaces both trait selections and starts a new empty matrix list, so all stored values
        /// are lost and must be loaded again.
        /// </summary>
        public void SetTraits(Traits traitContainer, List<string> rowTraits, List<string> columnTraits)
        {
            SetTraitsBase(traitContainer, rowTraits);
            SetColumnTraits(traitContainer, columnTraits);
            _data = new List<Dictionary<TraitCombination, Dictionary<TraitCombination, T>>>();
        }

        /// <summary>
        /// Renames a trait in the row and column name lists, in the combination objects and in
        /// every key of every stored matrix. Keys are renamed in place through RenameTrait rather
        /// than replaced. The matrices are walked only when the name occurs in the row or column
        /// traits.
        /// </summary>
        public void ChangeTraitName(string oldName, string newName)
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
                {
                    tc.RenameTrait(oldName, newName);
                }
            }

            bool colChanged = false;
            for (int i = 0; i < _colTraits.Count; i++)
            {
                if (_colTraits[i] == oldName)
                {
                    _colTraits[i] = newName;
                    colChanged = true;
                }
            }
            if (colChanged)
            {
                foreach (TraitCombination tc in _colCombinations)
                {
                    tc.RenameTrait(oldName, newName);
                }
            }

            if (rowChanged || colChanged)
            {
                for (int i = 0; i < _data.Count; i++)
                {
                    foreach (var outerKey in _data[i].Keys)
                    {
                        outerKey.RenameTrait(oldName, newName);
                        foreach (var innerKey in _data[i][outerKey].Keys)
                        {
                            innerKey.RenameTrait(oldName, newName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes a deleted trait from the row and column selections and rebuilds through
        /// SetTraits, which discards every matrix; when the trait is in neither list, nothing
        /// changes. For example, with rows [Sex, Age] and columns [Stage], deleting Age leaves rows
        /// [Sex] and no data.
        /// </summary>
        public void TraitDeletionUpdate(string deletedTraitName)
        {
            bool rowChanged = _rowTraits.Contains(deletedTraitName);
            var newRowTraits = new List<string>(_rowTraits);
            if (rowChanged)
                newRowTraits.Remove(deletedTraitName);

            bool colChanged = _colTraits.Contains(deletedTraitName);
            var newColTraits = new List<string>(_colTraits);
            if (colChanged)
                newColTraits.Remove(deletedTraitName);

            if (rowChanged || colChanged)
                SetTraits(_popTraits, newRowTraits, newColTraits);
        }

        /// <summary>
        /// Appends a matrix with an entry for every row and column combination, each set to
        /// default(T), such as 0 for float. The keys are the same objects held in the combination
        /// lists.
        /// </summary>
        public void AddMatrix()
        {
            var matrix = new Dictionary<TraitCombination, Dictionary<TraitCombination, T>>();
            foreach (var k in _rowCombinations)
            {
                matrix[k] = new Dictionary<TraitCombination, T>();
                foreach (var l in _colCombinations)
                {
                    matrix[k].Add(l, default(T));
                }
            }
            _data.Add(matrix);
        }

        /// <summary>
        /// An index at or past the count is ignored; otherwise later matrices shift down by one.
        /// </summary>
        public void RemoveMatrix(uint matrixId)
        {
            if (matrixId >= _data.Count) return;
            _data.RemoveAt((int)matrixId);
        }

        /// <summary>
        /// An out-of-range matrix index is ignored, but a row combination that is not a key makes
        /// the indexer throw KeyNotFoundException.
        /// </summary>
        public void SetValue(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination, T value)
        {
            if (_data.Count <= matrixId) return;
            var matrix = _data[(int)matrixId];
            matrix[rowCombination][colCombination] = value;
        }

        /// <summary>
        /// A string that fails to parse stores new T() and reports no error; IsStringValidAsValue
        /// can check the text first.
        /// </summary>
        public void SetValueFromString(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination, string sVal)
        {
            SetValue(matrixId, rowCombination, colCombination, GetValueOfString(sVal));
        }

        /// <summary>
        /// Unlike SetValue, this does no range check: an out-of-range index throws
        /// ArgumentOutOfRangeException, and an unknown row or column throws KeyNotFoundException.
        /// </summary>
        public T GetValue(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination)
        {
            return _data[(int)matrixId][rowCombination][colCombination];
        }

        public string GetValueAsString(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination)
        {
            return GetValue(matrixId, rowCombination, colCombination).ToString();
        }

        /// <summary>
        /// Rebuilds all matrices from a flat array in row-major order, with rows in
        /// _rowCombinations order and columns in _colCombinations order. With 2 rows, 3 columns and
        /// matrixCount 2, data[0..2] fill row 0 and data[3..5] fill row 1 of matrix 0, and
        /// data[6..11] fill matrix 1; any values past the 12 needed are ignored.
        /// </summary>
        protected override void SetAllValues(int matrixCount, T[] data)
        {
            // Checked before _data.Clear, so a short array leaves the existing matrices intact.
            if (data.Length < matrixCount * NumberOfRows * NumberOfColumns)
            {
                throw new HexSimException("Insufficient data for MatrixSet");
            }
            _data.Clear();
            var ctr = 0;
            for (uint i = 0; i < matrixCount; i++)
            {
                var matrix = new Dictionary<TraitCombination, Dictionary<TraitCombination, T>>();
                foreach (var k in _rowCombinations)
                {
                    matrix[k] = new Dictionary<TraitCombination, T>();
                    foreach (var l in _colCombinations)
                    {
                        matrix[k].Add(l, data[ctr++]);
                    }
                }
                _data.Add(matrix);
            }
        }

        /// <summary>
        /// Writes one line per row with values separated by single spaces, formatted in the
        /// invariant culture so that ToArray, which also converts in the invariant culture, can
        /// read them back. The rows and columns are regenerated from the trait names rather than
        /// taken from the stored combination lists.
        /// </summary>
        protected override string MatrixAsString(uint id)
        {
            StringBuilder sb = new StringBuilder();

            var rows = Traits.GetCombinations(_rowTraits, _popTraits);
            var cols = Traits.GetCombinations(_colTraits, _popTraits);
            var matrix = _data[(int)id];

            foreach (var r in rows)
            {
                foreach (var c in cols)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0} ", matrix[r][c]);
                }
                // Drops the space that follows the row's last value.
                if (sb.Length > 0)
                    sb.Remove(sb.Length - 1, 1);
                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Column counterpart of SetTraitsBase. The container is used only to build the
        /// combinations and is not stored, so PopTraits still comes from the row side.
        /// </summary>
        private void SetColumnTraits(Traits traitContainer, List<string> selectedTraits)
        {
            var tSel = selectedTraits == null ? new List<string>() : new List<string>(selectedTraits);
            var tCont = traitContainer == null ? new Traits() : traitContainer;

            if (null == _colTraits)
                _colTraits = new List<string>();
            else
                _colTraits.Clear();

            _colTraits.AddRange(tSel);
            _colCombinations = Traits.GetCombinations(_colTraits, tCont);
        }

        /// <summary>
        /// Replaces any previous validator; passing null turns that check off.
        /// </summary>
        public void SetCustomValueValidator(ITraitStratifiedValueValidator<T> tsValueValidator)
        {
            _tsValueValidator = tsValueValidator;
        }
        public void SetCustomRowValidator(ITraitStratifiedRowValidator<T> tsRowValidator)
        {
            _tsRowValidator = tsRowValidator;
        }

        /// <summary>
        /// Uses the same reflection Parse, in the current culture, as SetValueFromString and
        /// returns the parse error message to the caller.
        /// </summary>
        public MethodResult IsStringValidAsValue(string sVal)
        {
            var result = new MethodResult(true);

            try
            {
                var mi = typeof(T).GetMethod("Parse", new Type[] { typeof(string) });
                var temp = (T)mi.Invoke(null, new object[] { sVal });
            }
            catch (Exception e)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Cannot parse type {0} from string \"{1}\"\n{2}", typeof(T).ToString(), sVal, e.Message));
            }
            return result;
        }

        /// <summary>
        /// Checks in order that the matrix, row and column exist, and stops at the first failure.
        /// Only then does the custom value validator, if one is set, decide the result. Without a
        /// validator, any existing cell is valid.
        /// </summary>
        public virtual MethodResult IsValidValue(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination)
        {
            var result = new MethodResult(true);

            if ((uint)_data.Count <= matrixId)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced matrix index ({0}) does not exist.", matrixId));
            }
            else if (!_rowCombinations.Contains(rowCombination))
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced Row \"{0}\" does not exist in matrix ({1}).", rowCombination.GetCombinationText(true, _popTraits), matrixId));
            }
            else if (!_colCombinations.Contains(colCombination))
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced Column \"{0}\" does not exist in matrix ({1}).", colCombination.GetCombinationText(true, _popTraits), matrixId));
            }
            else if (_tsValueValidator != null)
            {
                var val = GetValue(matrixId, rowCombination, colCombination);
                result = _tsValueValidator.ValidValue(val);
            }

            return result;
        }

        /// <summary>
        /// After the matrix and row checks, the row validator receives the row's values in the
        /// inner dictionary's enumeration order.
        /// </summary>
        public virtual MethodResult IsValidRow(uint matrixId, TraitCombination rowCombination)
        {
            var result = new MethodResult(true);

            if ((uint)_data.Count <= matrixId)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced matrix index ({0}) does not exist.", matrixId));
            }
            else if (!_rowCombinations.Contains(rowCombination))
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Referenced Row \"{0}\" does not exist in matrix ({1}).", rowCombination.GetCombinationText(true, _popTraits), matrixId));
            }
            else if (_tsRowValidator != null)
            {
                var row = new List<T>(_data[(int)matrixId][rowCombination].Values);
                result = _tsRowValidator.ValidRow(row);
            }

            return result;
        }

        /// <summary>
        /// Checks every cell of a row, then the row itself, and returns the first failing result.
        /// With no row combinations it returns success. The matrix index is checked through
        /// IsValidValue and IsValidRow.
        /// </summary>
        public MethodResult IsValidMatrix(uint matrixId)
        {
            var result = new MethodResult(true);
            foreach (var rowCombination in _rowCombinations)
            {
                foreach (var colCombination in _colCombinations)
                {
                    result = IsValidValue(matrixId, rowCombination, colCombination);
                    if (!result) return result;
                }
                result = IsValidRow(matrixId, rowCombination);
                if (!result) return result;
            }
            return result;
        }

        /// <summary>
        /// Rejects an empty set, then column and row counts beyond MaxColumns and MaxRows (10000
        /// here), then checks each matrix in turn. A failing matrix is reported only with a generic
        /// message, so a caller who needs the detail must call IsValidMatrix directly.
        /// </summary>
        public virtual MethodResult ValidForSimulation()
        {
            var result = new MethodResult(true);
            if (NumberOfMatrices < 1)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "No matrix data specified.");
            }
            else if (NumberOfColumns > MaxColumns)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Number of Columns exceeds maximum, {0}", MaxColumns));
            }
            else if (NumberOfRows > MaxRows)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Number of rows exceeds maximum, {0}", MaxRows));
            }
            else
            {
                for (uint i = 0; i < _data.Count; i++)
                {
                    if (!IsValidMatrix(i))
                    {
                        result.SetStatus(MethodResult.FailLevel.Error, "Matrix data contains errors.");
                        break;
                    }
                }
            }
            return result;
        }

    }

    /// <summary>
    /// Float specialization; it adds only constructors and a Clone override that returns this type.
    /// </summary>
    public class TraitStratifiedFloatMatrix : TraitStratifiedMatrix<float>
    {
        public TraitStratifiedFloatMatrix(TraitStratifiedFloatMatrix tsfm)
            : base(tsfm)
        {
        }

        public TraitStratifiedFloatMatrix(Traits traitContainer, List<string> rowTraits, List<string> columnTraits)
            : base(traitContainer, rowTraits, columnTraits)
        {
        }

        public TraitStratifiedFloatMatrix() : this(null, null, null) { }

        public override object Clone()
        {
            var tsfm = new TraitStratifiedFloatMatrix(this);
            return tsfm;
        }
    }

    ////////////////////////////////////////////////////////////////////
    // data container for a set of Traits and TraitCombinations
    ////////////////////////////////////////////////////////////////////
    public class TraitsAndCombinations : ITraitsAndCombinations, ICloneable
    {
        /// <summary>
        /// Population trait container. The copy constructor shares it by reference with the source,
        /// and an empty Traits replaces a null container.
        /// </summary>
        private Traits _popTraits;
        private List<string> _traits;
        /// <summary>
        /// Built from _traits by Traits.GetCombinations; SetTraits and SetTraitsOrder rebuild it.
        /// </summary>
        private List<TraitCombination> _combinations;

        public Traits PopTraits
        {
            get { return _popTraits; }
        }
        public List<string> Traits
        {
            get { return _traits; }
        }

        public uint NumberOfTraits
        {
            get { return (uint)_traits.Count; }
        }

        public uint NumberOfCombinations
        {
            get { return (uint)_combinations.Count; }
        }

        public List<TraitCombination> Combinations
        {
            get { return _combinations; }
        }

        public TraitsAndCombinations(TraitsAndCombinations tac)
        {
            SetTraits(tac.PopTraits, tac.Traits);
        }

        public TraitsAndCombinations(Traits traitContainer, List<string> selectedTraits)
        {
            SetTraits(traitContainer, selectedTraits);
        }

        public TraitsAndCombinations() : this(null, null) { }

        public object Clone()
        {
            var tac = new TraitsAndCombinations(this);
            return tac;
        }

        /// <summary>
        /// Follows the same steps as SetTraitsBase: the name list is copied, the list instance is
        /// kept, and the combinations are rebuilt. The type name is written in full because inside
        /// this class Traits refers to the property of that name.
        /// </summary>
        public void SetTraits(Traits traitContainer, List<string> selectedTraits)
        {
            var tSel = selectedTraits == null ? new List<string>() : new List<string>(selectedTraits);
            _popTraits = traitContainer == null ? new Traits() : traitContainer;

            if (null == _traits)
                _traits = new List<string>();
            else
                _traits.Clear();

            _traits.AddRange(tSel);
            _combinations = HexSimDomain.Traits.GetCombinations(_traits, _popTraits);
        }

        /// <summary>
        /// Accepts the new order only when it has the same count and each name is already selected;
        /// otherwise it returns without change. It then regenerates the combinations in that order,
        /// clearing and refilling the existing list so that references from Combinations stay
        /// current.
        /// </summary>
        public void SetTraitsOrder(List<string> newTraitsOrder)
        {
            if (null == _popTraits || null == newTraitsOrder || newTraitsOrder.Count != _traits.Count) return;
            foreach (string nt in newTraitsOrder)
            {
                if (!_traits.Contains(nt)) return;
            }

            _traits.Clear();
            _traits.AddRange(newTraitsOrder);
            _combinations.Clear();
            _combinations.AddRange(HexSimDomain.Traits.GetCombinations(newTraitsOrder, _popTraits));
        }

        public MethodResult ValidTraits(bool allowNone)
        {
            return _popTraits.ValidTraits(_traits, allowNone);
        }
        public MethodResult ValidCombinations()
        {
            return _popTraits.ValidTraitCombinations(_traits, _combinations);
        }
    }
}
