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

		public DataTable ReplacementTable
		{
			get { return _table; }
		}

		public ScoreConversionsCtrl()
		{
			// Every cell has a default, so a new row never holds DBNull, which the dialog's casts
			// cannot take.
			_table = new DataTable("ScoreConversions");
			AddColumn(ColLoIntervalName, typeof(bool), true);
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
			_dgv.DataSource = _table;
			Controls.Add(_dgv);
		}

		private void AddGridColumn(DataGridViewColumn col, string name, string headerText)
		{
			col.Name = name;
			col.DataPropertyName = name;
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
