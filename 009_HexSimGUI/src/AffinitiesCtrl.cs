using System;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// The population's affinities, one row per affinity name.
    /// </summary>
    public class AffinitiesCtrl : UserControl
    {
        private DataGridView _dgv;
        private DataGridViewTextBoxColumn _colName;

        public AffinitiesCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._dgv = new DataGridView();
            this._colName = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.Columns.AddRange(new DataGridViewColumn[] { this._colName });
            this._dgv.Dock = DockStyle.Fill;
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            this._dgv.ReadOnly = true;
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this._dgv.TabIndex = 0;
            // 
            // _colName
            // 
            this._colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._colName.HeaderText = "Affinities";
            this._colName.Name = "_colName";
            this._colName.ReadOnly = true;
            this._colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AffinitiesCtrl
            // 
            this.Controls.Add(this._dgv);
            this.Name = "AffinitiesCtrl";
            this.Size = new System.Drawing.Size(200, 428);
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lists the population's affinities; a name that is not valid for simulation carries the
        /// reason as the cell's error text.
        /// </summary>
        public void SetDataSource(PopParameters pop)
        {
            _dgv.Rows.Clear();
            if (pop == null)
                return;
            foreach (string name in pop.AffinitiesData.AffinityNames)
            {
                int row = _dgv.Rows.Add(name);
                MethodResult valid = pop.AffinitiesData[name].ValidForSimulation();
                _dgv.Rows[row].Cells[0].ErrorText = valid ? "" : valid.Text;
            }
        }
    }
}
