/*
 * A WinForms user control that shows an IntKeyedMatrix in a DataGridView and writes user edits
 * back into it, with one grid column per column key and one grid row per row key. SetDataSource
 * stores the matrix, and UpdateState rebuilds the columns and then the rows. Grid positions map to
 * keys only by their position in RowKeys and ColumnKeys. A context menu imports the matrix from
 * comma-separated text, exports it, or zeroes it. The matrix's validation results appear as cell
 * error text and column tooltips, and a column header is painted red while its tooltip is
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using HexSimDomain;
using System.Drawing;
using System.Globalization;

namespace HexSimGUI {
	public partial class IntKeyedMatrixCtrl : UserControl {
		/// <summary>
		/// The matrix on display. The RowsAdded and CellValidated handlers return early while it is
		/// null.
		/// </summary>
		private IntKeyedMatrix _tsMatrix = null;
		/// <summary>
		/// Supplies the workspace directory that the import and export dialogs open in.
		/// </summary>
		private Scenario _scenario = null;

		public string LeftSideTitle {
			get { return _lblLeftSideTitle.Text; }
			set { _lblLeftSideTitle.Text = value; }
		}
		public string RightSideTitle {
			get { return _lblRightSideTitle.Text; }
			set { _lblRightSideTitle.Text = value;  }
		}

		public Scenario TheScenario { get { return _scenario; } set { _scenario = value; } }

		public IntKeyedMatrixCtrl() {
			InitializeComponent();
			_dgv.ContextMenuStrip = _ctxMenu;
		}

		/// <summary>
		/// With update false only the reference changes, and the grid keeps its old columns and
		/// rows until UpdateState is called.
		/// </summary>
		public void SetDataSource(IntKeyedMatrix tsMatrix, bool update)	{
			_tsMatrix = tsMatrix;
			if (update) {
				UpdateState();
			}
		}

		/// <summary>
		/// Note that this intentionally does NOT rewire/unwire local events
		/// </summary>
		public void UpdateState() {
			// Columns come first because UpdateDgvState adds rows holding one value per column
			// key.
			ConfigureDgv();
			UpdateDgvState();
		}

		public void SetTopLeftCell(string text) {
			_dgv.TopLeftHeaderCell.Value = text;
		}
		public string TopLeftCellFont() {
			return _dgv.ColumnHeadersDefaultCellStyle.Font.Name;
		}

		private void _ctxImport_Click(object sender, EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.InitialDirectory = TheScenario.WSMgr.CurrentWorkspace.FullName;
			ofd.Title = "Select file to import";
			ofd.Filter = "Movement Matrix files (*.csv)|*.csv";
			DialogResult result = ofd.ShowDialog();
			if (result != DialogResult.OK)	{
				return;
			}
			StreamReader sr = new StreamReader(ofd.FileName);
			string line = null;
			int i = 0;

			List<int> rowKeys = _tsMatrix.RowKeys;
			List<int> colKeys = _tsMatrix.ColumnKeys;
			List<Tuple<int, int, float>> pending = new List<Tuple<int, int, float>>();

			while ((line = sr.ReadLine()) != null) {
				// Splits on commas and drops any whitespace before each comma. Whitespace after a
				// comma stays in the next value, which NumberStyles.Float accepts. For example,
				// "1.5 , 2" gives "1.5" and " 2". A trailing comma adds an empty value, which
				// breaks the column count check.
				string[] values = Regex.Split(line, @"\s*,");
				// Each line needs exactly one value per column key, and a line past the last row
				// key rejects the whole file.
				if (values.Length != colKeys.Count || i >= rowKeys.Count) {
					MessageBox.Show("Import file size doesn't match matrix size.");
					sr.Close();
					return;
				}
				for (int j = 0; j < values.Length; j++) {
					// An empty value leaves that matrix cell as it is rather than zeroing it.
					if (values[j] != "") {
						float flValue;
						if (!float.TryParse(values[j], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out flValue)) {
							MessageBox.Show("Import file contains a value that is not a number.");
							sr.Close();
							return;
						}
						// Values are buffered by key, so a rejected file changes nothing in the
						// matrix.
						pending.Add(Tuple.Create(rowKeys[i], colKeys[j], flValue));
					}
				}
				i++;
			}
			// A file with too few rows is rejected only here, after the rows already read have
			// been parsed; nothing is stored in the matrix until all rows are accepted.
			if (i != rowKeys.Count) {
				MessageBox.Show("Import file size doesn't match matrix size.");
				sr.Close();
				return;
			}
			sr.Close();
			foreach (Tuple<int, int, float> p in pending) {
				_tsMatrix.SetValue(p.Item1, p.Item2, p.Item3);
			}
			// The grid is refreshed only when it has as many columns as the matrix has column
			// keys. Otherwise the matrix changes but the grid keeps showing its old contents.
			if (_dgv.Columns.Count == colKeys.Count) { 
				UpdateDgvState();
			}
			MessageBox.Show(string.Format("Read {0} rows", i));
		}

		private void _ctxExport_Click(object sender, EventArgs e) {
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.InitialDirectory = TheScenario.WSMgr.CurrentWorkspace.FullName;
			sfd.Title = "Select file to export";
			sfd.Filter = "Movement Matrix files (*.csv)|*.csv";
			DialogResult result = sfd.ShowDialog();
			if (result != DialogResult.OK) {
				return;
			}
			StreamWriter sw = new StreamWriter(sfd.FileName);
			foreach (int index in _tsMatrix.RowKeys) {
				// True only for a row's first value, so the line gets no leading comma.
				bool doneAFirstTime = true;
				foreach (int colIndex in _tsMatrix.ColumnKeys) {
					// Cells with no stored value are written as 0. Values use invariant-culture
					// formatting, as the parsing does on import.
					float flValue = _tsMatrix.GetValue(index, colIndex, 0f);
					string fmt = doneAFirstTime ? "{0}" : ",{0}";
					sw.Write(fmt, flValue.ToString(CultureInfo.InvariantCulture));
					doneAFirstTime = false;
				}
				sw.WriteLine();
			}
			sw.Close();
			MessageBox.Show(string.Format("Wrote {0} rows", _tsMatrix.RowKeys.Count));
		}

		private void _ctxClear_Click(object sender, EventArgs e) {
			// Every cell is set to 0, so all cells hold a stored value afterwards.
			foreach (int colIndex in _tsMatrix.ColumnKeys) {
				foreach (int index in _tsMatrix.RowKeys) {
					_tsMatrix.SetValue(index, colIndex, 0f);
				}
			}
			if (_dgv.Columns.Count == _tsMatrix.ColumnKeys.Count) {
				UpdateDgvState();
			}
		}

		/// <summary>
		/// Added items appear after Import, Export and Clear.
		/// </summary>
		public void AddContextMenuItem(ToolStripMenuItem item) {
			_ctxMenu.Items.Add(item);
		}
	
		#region methods that deal with dgv
		public void ClearDgv() {
			_dgv.Columns.Clear();
		}
		private void ConfigureDgv() {
			// The handler writes to the matrix, so it is detached while the grid is rebuilt to
			// keep grid events from reaching it.
			_dgv.CellValidated -= _dgv_CellValidated;
			_dgv.Columns.Clear();
			List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
			foreach (int colIndx in _tsMatrix.ColumnKeys) {
				DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
				// The name is just the key as text. Lookups go by position in ColumnKeys, not by
				// this name.
				col.Name = colIndx.ToString();
				col.ValueType = typeof(string);
				col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				col.MinimumWidth = 60;
				col.SortMode = DataGridViewColumnSortMode.NotSortable;
				col.FillWeight = 1;
				cols.Add(col);
			}
			_dgv.Columns.AddRange(cols.ToArray());
			_dgv.CellValidated += _dgv_CellValidated;
		}
		private void UpdateDgvState() {
			_dgv.CellValidated -= _dgv_CellValidated;
			// Adding rows raises RowsAdded, which sets each row's header and cell error texts
			// whenever that handler is wired.
			_dgv.Rows.Clear();
			List <object> values;
			foreach (int rowIndx in _tsMatrix.RowKeys) {
				values = new List<object>();
				foreach (int colIndx in _tsMatrix.ColumnKeys) {
					values.Add(_tsMatrix.GetValue(rowIndx,colIndx,0f));
				}
				_dgv.Rows.Add(values.ToArray());
			}
			for (int i = 0; i < _dgv.Columns.Count; i++) {
				int key = _tsMatrix.ColumnKeys[i];
				// Each column's tooltip holds that column's validation message, and
				// _dgv_CellPainting paints the header red when it is non-empty.
				_dgv.Columns[i].ToolTipText = _tsMatrix.IsColumnValid(key).Text;
			}
			_dgv.CellValidated += _dgv_CellValidated;
		}
		/// <summary>
		/// Unregisters DGV UI events that change state in the Matrix
		/// </summary>
		public void UnwireRowsAdded() {
			_dgv.RowsAdded -= _dgv_RowsAdded;
		}
		/// <summary>
		/// Registers DGV UI events that change state in the Matrix
		/// </summary>
		public void WireRowsAdded() {
			// Calling this twice attaches the handler twice, so it would run twice for each added
			// row.
			_dgv.RowsAdded += _dgv_RowsAdded;
		}
		/// <summary>
		/// Updates the row headers according to what is show in matrix/state
		/// </summary>
		public void UpdateRowHeaders() {
			// Grid row i is taken to be RowKeys[i]. Read-only or hidden rows get no header but
			// still use up their index.
			for (int i = 0; i < _dgv.Rows.Count; i++) {
				DataGridViewRow row = _dgv.Rows[i];
				if (row.ReadOnly == false && row.Visible == true) {
					int rowIndx = _tsMatrix.RowKeys[i];
					row.HeaderCell.Value = rowIndx.ToString();
				}
			}
		}

		private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
			if (_tsMatrix == null) {
				return;
			}
			for (int i = 0; i < e.RowCount; i++) {
				// e.RowIndex is the first of the new rows, and each new row gets its key from
				// RowKeys at the same position.
				int index = e.RowIndex + i;
				DataGridViewRow row = _dgv.Rows[index];
				if (row.ReadOnly == false && row.Visible == true) {
					int key = _tsMatrix.RowKeys[index];
					row.HeaderCell.Value = key.ToString();
					for (int c = 0; c < row.Cells.Count; c++) {
						int colKey = _tsMatrix.ColumnKeys[c];
						_dgv[c, index].ErrorText = _tsMatrix.IsValidValue(key, colKey).Text ;
					}
				}
			}
		}
		private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e) {
			if (_tsMatrix == null || _tsMatrix.NumberOfRows < 1 || _tsMatrix.NumberOfColumns < 1) {
				return;
			}
			int row = e.RowIndex;
			int col = e.ColumnIndex;
			// The edited text, since Mono raises this event before the edit is committed.
			string value = _dgv[col, row].EditedFormattedValue == null ? "" : _dgv[col, row].EditedFormattedValue.ToString(); 
			// Accepted text is stored in the matrix. Rejected text is replaced by the matrix's
			// current value as a string, which discards the edit.
			MethodResult b = _tsMatrix.IsStringValidAsValue(value);
			int rowIndx = _tsMatrix.RowKeys[row];
			int colIndx = _tsMatrix.ColumnKeys[col];
			if (b) {
				_tsMatrix.SetValueFromString(rowIndx, colIndx, value);
			} else {				
				_dgv[col, row].Value = _tsMatrix.GetValueAsString(rowIndx, colIndx); ;
			}
			// In both branches the cell's error text and the column tooltip are recomputed.
			// Refresh repaints the grid so the header colour follows the new tooltip.
			_dgv[col, row].ErrorText = _tsMatrix.IsValidValue(rowIndx, colIndx).Text;
			MethodResult mr = _tsMatrix.IsColumnValid(colIndx);
			_dgv.Columns[col].ToolTipText = mr.Text;
			_dgv.Refresh();
		}

		private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
			// A right-click on a data cell makes it the only selected cell and the current cell
			// before the context menu opens. Header clicks have an index of -1 and are ignored.
			if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1) {
				_dgv.ClearSelection();
				_dgv[e.ColumnIndex, e.RowIndex].Selected = true;
				_dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
			}
		}
		#endregion

		#region methods that deal with validation tooltips
		private void _dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			// RowIndex < 0 picks column headers, and ColumnIndex >= 0 leaves out the top-left
			// cell. The red fill is drawn first, the header text on top, and Handled suppresses
			// the default painting.
			if (e.RowIndex < 0 && e.ColumnIndex >= 0 && _dgv.Columns[e.ColumnIndex].ToolTipText!= "") {
				e.Graphics.FillRectangle(Brushes.Red, e.CellBounds);
				e.PaintContent(e.ClipBounds);
				e.Handled = true;
			}
		} 
		private void validation_MouseEnter(object sender, EventArgs e) {
			Control src = (Control)sender;
			string value = _vtt.GetToolTip(src);
			// Empty text means the label has no validation message, so nothing is shown.
			if (value != "") {
				_vtt.Active = true;
				_vtt.Show(value, src);
			}
		}
		private void validation_MouseLeave(object sender, EventArgs e) {
			Control src = (Control)sender;
			if (_vtt.Active) {
				_vtt.Hide(src);
			}
			// The tooltip stays inactive until the next MouseEnter that has a message, matching
			// its inactive state at startup.
			_vtt.Active = false;
		}
		protected override void OnEnter(EventArgs e) {
			base.OnEnter(e);
		}
		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);
		}
		#endregion
	}
}
