using System;
using System.Data;
using System.Windows.Forms;

namespace HexSimGUI
{
	/// <summary>
	/// Grid of score conversion rules for ReplaceRangeDialog: each row replaces the hexagon values
	/// from LoValue to HiValue with NewValue, each end closed (included) when its interval box is
	/// checked. The column names are the ones HexMap.ReplaceScoreRanges reads.
	/// </summary>
	public class ScoreConversionsCtrl : UserControl
	{
		private DataGridView _dgv;
		private DataTable _table;

		public string ColLoIntervalName
		{
			get { return "LoInterval"; }
		}

		public string ColLoValueName
		{
			get { return "LoValue"; }
		}

		public string ColHiValueName
		{
			get { return "HiValue"; }
		}

		public string ColHiIntervalName
		{
			get { return "HiInterval"; }
		}

		public string ColNewValueName
		{
			get { return "NewValue"; }
		}

		/// <summary>
		/// The rules of the grid, its new row left out, each cell left empty taking its
		/// default. The grid is not bound to the table: Mono's bound grid keeps its blank new row
		/// as a rule and fails when that row is deleted.
		/// </summary>
		public DataTable ReplacementTable
		{
			get
			{
				_table.Rows.Clear();
				foreach (DataGridViewRow row in _dgv.Rows)
				{
					if (row.IsNewRow)
						continue;
					DataRow rule = _table.NewRow();
					foreach (DataGridViewCell cell in row.Cells)
					{
						if (Convert.ToString(cell.Value) != "")
							rule[cell.OwningColumn.Name] = cell.Value;
					}
					_table.Rows.Add(rule);
				}
				return _table;
			}
		}

		public ScoreConversionsCtrl()
		{
			// Every cell has a default, so a rule never holds DBNull, which the dialog's casts
			// cannot take. An empty check box cell shows unchecked, so it is read as false.
			_table = new DataTable("ScoreConversions");
			AddColumn(ColLoIntervalName, typeof(bool), false);
			AddColumn(ColLoValueName, typeof(float), 0.0f);
			AddColumn(ColHiValueName, typeof(float), 0.0f);
			AddColumn(ColHiIntervalName, typeof(bool), false);
			AddColumn(ColNewValueName, typeof(float), 0.0f);

			_dgv = new DataGridView();
			_dgv.Dock = DockStyle.Fill;
			_dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			_dgv.AutoGenerateColumns = false;
			AddGridColumn(new DataGridViewCheckBoxColumn(), ColLoIntervalName, "Low Closed");
			AddGridColumn(new DataGridViewTextBoxColumn(), ColLoValueName, "Low Value");
			AddGridColumn(new DataGridViewTextBoxColumn(), ColHiValueName, "High Value");
			AddGridColumn(new DataGridViewCheckBoxColumn(), ColHiIntervalName, "High Closed");
			AddGridColumn(new DataGridViewTextBoxColumn(), ColNewValueName, "New Value");
			_dgv.CellValidating += _dgv_CellValidating;
			Controls.Add(_dgv);
		}

		/// <summary>
		/// A value that is not a number is refused, so that every rule can be read as numbers.
		/// </summary>
		private void _dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			float number;
			string text = Convert.ToString(e.FormattedValue);
			e.Cancel = _dgv.Columns[e.ColumnIndex].ValueType == typeof(float) && text != "" && !float.TryParse(text, out number);
			_dgv.Rows[e.RowIndex].ErrorText = e.Cancel ? "Not a number" : "";
		}

		private void AddGridColumn(DataGridViewColumn col, string name, string headerText)
		{
			col.Name = name;
			col.ValueType = _table.Columns[name].DataType;
			col.HeaderText = headerText;
			_dgv.Columns.Add(col);
		}

		private void AddColumn(string name, Type type, object defaultValue)
		{
			DataColumn col = _table.Columns.Add(name, type);
			col.AllowDBNull = false;
			col.DefaultValue = defaultValue;
		}
	}
}
