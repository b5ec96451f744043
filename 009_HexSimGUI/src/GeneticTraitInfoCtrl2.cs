/*
 * Edits one genetic trait: its name in a text box, its loci and alleles through a nested control,
 * and its ordered trait values in a grid bound through a BindingSource to the trait's value
 * collection. SetDataSource must run before the user interacts, since most handlers read _curInfo
 * and _curPop without checks. Grid name edits are checked in CellValidating and committed in
 * CellValidated by re-keying the value. Row styling and error text are refreshed whenever rows are
 * added or the current item changes. A context menu adds, deletes, imports and exports trait
 * values, keeping the trait and the binder in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
	public partial class GeneticTraitInfoCtrl2 : UserControl
	{

		public GeneticTraitInfoCtrl2()
		{
			InitializeComponent();
			// The binder lives as long as the control; later calls only swap its DataSource, so
			// this handler stays attached throughout.
			_itvBinder = new BindingSource();
			_itvBinder.CurrentItemChanged += _itvBinder_CurrentItemChanged;
			_dgv.ContextMenuStrip = _ctxMenu;
		}

		#region constants

		/// <summary>
		/// The grid binds each column to the property named here, so these must match property
		/// names on the trait value objects.
		/// </summary>
		private const string COL_NAME_NAME = "Name";
		private const string COL_THRESHOLD_NAME = "Threshold";
		private const string COL_INITIAL_NAME = "InitialValue";
		private const string COL_BIRTH_NAME = "BirthValue";

		#endregion

		#region data elements

		private GeneticTraitInfo2 _curInfo;
		private PopParameters _curPop;
		private BindingSource _itvBinder;

		#endregion

		#region init and data setup
		/// <summary>
		/// Gives the row of the first selected cell, or -1 when nothing is selected; the
		/// right-click handler narrows the selection to the clicked cell, so this is usually that
		/// cell's row.
		/// </summary>
		private int SelectedRowIndex
		{
			get
			{
				int result = -1;
				if (_dgv.SelectedCells.Count > 0)
				{
					result = _dgv.SelectedCells[0].RowIndex;
				}
				return result;
			}
		}
		public void SetDataSource(GeneticTraitInfo2 curInfo, PopParameters curPop)
		{
			_curInfo = curInfo;
			_curPop = curPop;
			_tbxName.Text = _curInfo.Name;
			_gtlaCtrl.SetDataSource(curInfo, curPop);
			SetDgvDataSource();
		}

		private void SetDgvDataSource()
		{
			SetDgvToAccumulatedTraitData();
		}

		/// <summary>
		/// Rebuilds the grid from scratch with two hand-made columns. When the trait has no values,
		/// a value named TEMP exists only while the columns are set up; it is then removed from
		/// both the trait and the binder, so the grid ends up empty.
		/// </summary>
		private void SetDgvToAccumulatedTraitData()
		{
			_dgv.DataSource = null;
			_dgv.Columns.Clear();
			var useTemp = _curInfo.Values.Count < 1;
			if (useTemp)
			{
				var result = _curInfo.AddNewTraitValue("TEMP");
			}

			_itvBinder.Clear();
			_itvBinder.DataSource = _curInfo.Values;

			// Columns are added by hand below; with auto-generation on, binding would also create
			// a column for each public property of the value type.
			_dgv.AutoGenerateColumns = false;

			_dgv.DataSource = _itvBinder;

			DataGridViewColumn dgvc = new DataGridViewTextBoxColumn();
			dgvc.DataPropertyName = COL_NAME_NAME;
			dgvc.Name = COL_NAME_NAME;
			dgvc.HeaderText = COL_NAME_NAME;
			dgvc.ToolTipText = "";
			dgvc.ReadOnly = false;
			dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
			dgvc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dgvc.FillWeight = 60F;
			_dgv.Columns.Add(dgvc);

			dgvc = new DataGridViewTextBoxColumn();
			dgvc.DataPropertyName = COL_THRESHOLD_NAME;
			dgvc.Name = COL_THRESHOLD_NAME;
			dgvc.HeaderText = COL_THRESHOLD_NAME;
			dgvc.ToolTipText = "";
			dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
			dgvc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dgvc.FillWeight = 40F;
			_dgv.Columns.Add(dgvc);

			if (useTemp)
			{
				_curInfo.Remove("TEMP");
				_itvBinder.RemoveAt(0);
			}
		}

		private MethodResult IsValidTraitValueName(string newName)
		{
			return _curInfo.IsValidNewName(newName);
		}

		private void SetValidation(int index)
		{
			if (_curInfo == null)
			{
				return;
			}

			var itv = _itvBinder[index] as ITraitValue;

			SetRowValidation(index, _curInfo, itv);
			// The label's tooltip reflects how many values are valid across the whole trait, so it
			// is refreshed whenever any single row is checked.
			_vtt.SetValidation(_lblTraitValues, _curInfo.ValidTraitValueCount());
		}

		private void SetRowValidation(int rowIndex, GeneticTraitInfo2 gti, ITraitValue itv)
		{
			// Handlers are detached while error text and cell styles change, so these updates
			// cannot re-enter validation or the CurrentItemChanged handler, which itself calls
			// back into this method.
			_itvBinder.CurrentItemChanged -= _itvBinder_CurrentItemChanged;
			_dgv.CellValidating -= _dgv_CellValidating;
			_dgv.CellValidated -= _dgv_CellValidated;
			_dgv.CellParsing -= _dgv_CellParsing;

			AccumulatedTraitValue atv = itv as AccumulatedTraitValue;
			if (atv != null && _dgv.Columns.Contains(COL_THRESHOLD_NAME))
			{
				_dgv[COL_THRESHOLD_NAME, rowIndex].ErrorText = atv.ValidThreshold().Text;
				_dgv.Columns[COL_THRESHOLD_NAME].ToolTipText = gti.ValidThresholdValues().Text;
				// A first row whose threshold is negative infinity is locked and shaded gold;
				// every other row gets the default, editable style, which also resets a row that
				// has moved away from index 0.
				if (rowIndex == 0 && Single.IsNegativeInfinity(atv.Threshold))
				{
					_dgv[COL_THRESHOLD_NAME, rowIndex].ReadOnly = true;
					_dgv[COL_THRESHOLD_NAME, rowIndex].Style.BackColor = Color.Gold;
					_dgv[COL_THRESHOLD_NAME, rowIndex].Style.ForeColor = SystemColors.InactiveCaption;
				}
				else
				{
					_dgv[COL_THRESHOLD_NAME, rowIndex].ReadOnly = false;
					_dgv[COL_THRESHOLD_NAME, rowIndex].Style.BackColor =
						_dgv.DefaultCellStyle.BackColor;
					_dgv[COL_THRESHOLD_NAME, rowIndex].Style.ForeColor =
						_dgv.DefaultCellStyle.ForeColor;
				}
			}

			_itvBinder.CurrentItemChanged += _itvBinder_CurrentItemChanged;
			_dgv.CellValidating += _dgv_CellValidating;
			_dgv.CellValidated += _dgv_CellValidated;
			_dgv.CellParsing += _dgv_CellParsing;

		}

		#endregion

		#region data manipulation

		private void _tbxName_Validating(object sender, CancelEventArgs e)
		{
			// Empty text restores the old name and keeps focus; an unchanged name passes; any
			// other name must be accepted by the population's trait collection, or the old name is
			// restored, an error box shown and focus kept.
			string newName = _tbxName.Text;
			if (newName == "")
			{
				_tbxName.Text = _curInfo.Name;
				_tbxName.Select(0, _tbxName.Text.Length);
				e.Cancel = true;
				return;
			}

			if (newName == _curInfo.Name)
			{
				return;
			}

			var mr = _curPop.TraitsData.IsValidNewName(newName);
			if (mr.Status)
			{
				return;
			}

			_tbxName.Text = _curInfo.Name;
			MessageBox.Show(mr.Text, "Invalid Trait Name",
				MessageBoxButtons.OK, MessageBoxIcon.Stop);
			e.Cancel = true;
			return;
		}

		private void _tbxName_Validated(object sender, EventArgs e)
		{
			// Trimming happens only here, after Validating checked the untrimmed text: " Size " is
			// tested as typed but stored as "Size".
			string newName = _tbxName.Text.Trim();
			if (newName != _curInfo.Name)
			{
				_curInfo.Name = newName;
			}
		}

		private void _dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
		}

		private void _dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Only the Name column is checked. Null or DBNull input becomes the empty string; the
			// trimmed text is compared with the row's current name, and a changed name that
			// IsValidNewName rejects cancels the edit, keeping the cell in edit mode.
			int colIndex = e.ColumnIndex;
			int rowIndex = e.RowIndex;
			if (colIndex < 0 || rowIndex < 0)
			{
				return;
			}
			DataGridViewCell cell = _dgv[colIndex, rowIndex];

			if (cell.OwningColumn.Name == COL_NAME_NAME)
			{
				var oldValue = e.FormattedValue;
				string newName = oldValue == null || oldValue == DBNull.Value
					? "": oldValue.ToString().Trim();
				var itv = _curInfo[rowIndex] as ITraitValue;
				if (newName != itv.Name)
				{
					var mr = _curInfo.IsValidNewName(newName);
					e.Cancel = !mr.Status;
				}
			}
		}

		private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			int colIndex = e.ColumnIndex;
			int rowIndex = e.RowIndex;
			if (colIndex < 0 || rowIndex < 0)
			{
				return;
			}
			DataGridViewCell cell = _dgv[colIndex, rowIndex];


			if (cell.OwningColumn.Name == COL_NAME_NAME)
			{
				// Values are keyed by name in row order; the old key is found by copying the keys,
				// and on a rename the same value is inserted at the row under the new key, then
				// the old entry, shifted to rowIndex + 1, is removed. For keys [A, B], renaming
				// row 1 to C gives [A, C, B], then [A, C].
				var hashKeys = new object[_curInfo.Keys.Count];
				_curInfo.Keys.CopyTo(hashKeys, 0);
				string oldKey = (string)hashKeys[rowIndex];
				var value = _curInfo[rowIndex] as ITraitValue;
				// The edited text is the new name: Mono raises this event before the grid writes
				// the name into the value object, .NET after.
				string newName = cell.EditedFormattedValue.ToString();
				if (oldKey != newName)
				{
					_curInfo.Insert(rowIndex, newName, value);
					_curInfo.RemoveAt(rowIndex + 1);
				}
			}
		}

		private void _dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// Values the grid cannot convert are not thrown; the edit is cancelled, so the cell
			// goes back to the stored value.
			e.ThrowException = false;
			_dgv.CancelEdit();
		}

		private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			// Each new row gets its threshold styling and error text; nothing is done until a
			// trait has been set.
			if (_curInfo == null)
			{
				return;
			}
			for (int i = 0; i < e.RowCount; i++)
			{
				int rowIndex = e.RowIndex + i;
				SetValidation(rowIndex);
			}
			_dgv.Refresh();
		}



		#endregion

		#region event wiring

		private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A right-click outside edit mode moves the selection to the clicked cell, so Delete
			// acts on the row under the pointer.
			if (e.Button == MouseButtons.Right && _dgv.CurrentCell != null && !_dgv.CurrentCell.IsInEditMode &&
				e.ColumnIndex > -1 && e.RowIndex > -1)
			{
				_dgv.ClearSelection();
				_dgv[e.ColumnIndex, e.RowIndex].Selected = true;
			}
		}

		private void _dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Header cells of columns with tooltip text are painted red; SetRowValidation sets the
			// Threshold column's tooltip from the trait's threshold check, so that header turns
			// red whenever the check returns text.
			if (e.RowIndex < 0)
			{
				DataGridViewColumn col = _dgv.Columns[e.ColumnIndex];
				if (col.Visible && col.ToolTipText != "" && col.Index == e.ColumnIndex)
				{
					e.Graphics.FillRectangle(Brushes.Red, e.CellBounds);
					e.PaintContent(e.ClipBounds);
					e.Handled = true;
				}
			}
		}

		#endregion

		private void _itvBinder_CurrentItemChanged(object sender, EventArgs e)
		{
			// An item the binder cannot find gives -1, and an index past the grid's rows is
			// skipped too; the grid is repainted in every case.
			var itv = _itvBinder.Current as ITraitValue;
			int rowIndex = _itvBinder.IndexOf(itv);
			if (rowIndex > -1 && rowIndex < _dgv.Rows.Count)
			{
				SetValidation(rowIndex);
			}

			_dgv.Refresh();
		}

		#region context menu
		private void _ctxMenu_Opening(object sender, CancelEventArgs e)
		{
			// Delete needs a current cell, Export needs at least one value, and the menu does not
			// open at all while a cell is being edited.
			var canDelete = _dgv.CurrentCell != null;
			_ctxDelete.Enabled = canDelete;
			_ctxExport.Enabled = _curInfo.Count > 0;
			e.Cancel = _dgv.CurrentCell != null && _dgv.CurrentCell.IsInEditMode;
		}

		private void _ctxAdd_Click(object sender, EventArgs e)
		{
			// The dialog receives IsValidTraitValueName as its name check; on OK the value is
			// added to the trait, and the same object, fetched by name, is added to the binder.
			StringChangerForm frm = new StringChangerForm();
			frm.Title = "Enter New Trait Value Name";
			frm.ValidNewText = IsValidTraitValueName;
			frm.OldTextVisible = false;
			DialogResult dr = frm.ShowDialog();
			if (dr == DialogResult.OK)
			{
				string newName = frm.NewText;
				var result = _curInfo.AddNewTraitValue(newName);
				_itvBinder.Add(_curInfo[newName]);
			}
		}

		private void _ctxDelete_Click(object sender, EventArgs e)
		{
			// The value is removed from the trait by name and from the binder by index; row 0 is
			// then revalidated, since deleting the first row can bring a new row to index 0 whose
			// threshold may need locking.
			int rowIndex = SelectedRowIndex;
			if (rowIndex > -1)
			{
				var itv = _itvBinder[rowIndex] as ITraitValue;
				_curInfo.Remove(itv.Name);
				_itvBinder.RemoveAt(rowIndex);
				if (_curInfo.Count > 0)
				{
					SetValidation(0);
				}
			}
		}

		private void _ctxImport_Click(object sender, EventArgs e)
		{
			var ofd = new OpenFileDialog();
			ofd.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
			ofd.Title = "Specify Import File";
			ofd.Filter = "Comma-separated Alleles files (*.txt;*.csv)|*.txt;*.csv";
			var dr = ofd.ShowDialog();
			if (dr != DialogResult.OK)
			{
				return;
			}
			// The binder is detached before the trait reloads its values from the file; the grid
			// is then rebuilt and each row revalidated.
			_itvBinder.DataSource = null;
			MethodResult mr = _curInfo.ImportTraitValues(ofd.FileName);
			SetDgvToAccumulatedTraitData();
			for (int i = 0; i < _dgv.Rows.Count; i++)
			{
				SetValidation(i);
			}
			MessageBoxIcon icn = MethodResultGui.GetLevelIcon(mr);
			// Result levels below Error are reported as completed; the icon still follows the
			// result's level.
			string caption = mr.Level < MethodResult.FailLevel.Error ?
				"Import Completed" :
				"Import Failed";
			MessageBox.Show(mr.Text, caption, MessageBoxButtons.OK, icn);
		}

		private void _ctxExport_Click(object sender, EventArgs e)
		{
			// Writes the trait's values to a CSV file chosen by the user, starting in the current
			// workspace folder, and reports the result the same way as import.
			var sfd = new SaveFileDialog();
			sfd.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
			sfd.Title = "Specify Export File";
			sfd.Filter = "Comma-separated Trait Value files (*.csv)|*.csv";
			var dr = sfd.ShowDialog();
			if (dr != DialogResult.OK)
			{
				return;
			}
			MethodResult mr = _curInfo.ExportTraitValues(sfd.FileName);
			MessageBoxIcon icn = MethodResultGui.GetLevelIcon(mr);
			string caption = mr.Level < MethodResult.FailLevel.Error ?
				"Export Completed" :
				"Export Failed";
			MessageBox.Show(mr.Text, caption, MessageBoxButtons.OK, icn);
		}



		#endregion

		#region ToolTipValidation
		private void validation_MouseEnter(object sender, EventArgs e)
		{
			// The tooltip is activated only while the pointer is over a control that has
			// validation text, and is deactivated when the pointer leaves.
			Control c = (Control)sender;
			string tip = _vtt.GetToolTip(c);
			if (tip != System.String.Empty)
			{
				_vtt.Active = true;
				_vtt.Show(tip, c);
			}
		}

		private void validation_MouseLeave(object sender, EventArgs e)
		{
			Control c = (Control)sender;
			if (_vtt.Active)
				_vtt.Hide(c);
			_vtt.Active = false;
		}
		#endregion

	}
}
