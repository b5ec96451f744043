/*
 * Shows one condition set of a NetworkMove in a one-column grid and rebuilds that set from the
 * grid after every cell edit or row removal. SetDataSource loads the rows and stores the event,
 * set index and selector that WriteBack uses to fetch the same set again. Until SetDataSource has
 * run, WriteBack does nothing because no event is stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Edits one set of branching or stopping conditions of a network move event: one condition
    /// per grid row. Every edit is written straight back to the event's set; blank rows are
    /// left out.
    /// </summary>
    public class NetworkMoveConditionDataListCtrl : UserControl
    {
        private NetworkMove _curEv;
        private NetworkMove.ConditionDataSelection _setsSelector;
        private int _iSet;
        /// <summary>
        /// True while SetDataSource refills the grid, so any grid events raised by the refill do
        /// not rewrite the set from a half-filled grid.
        /// </summary>
        private bool _filling = false;

        private DataGridView _dgv;
        private DataGridViewTextBoxColumn _colCondition;

        public NetworkMoveConditionDataListCtrl()
        {
            InitializeComponent();
        }

        public void SetDataSource(int iSet, NetworkMove curEv, NetworkMove.ConditionDataSelection setsSelector)
        {
            _iSet = iSet;
            _curEv = curEv;
            _setsSelector = setsSelector;

            _filling = true;
            _dgv.Rows.Clear();
            foreach (string condition in _curEv.GetConditionSet(_iSet, _setsSelector))
                _dgv.Rows.Add(condition);
            _filling = false;
        }

        private void WriteBack()
        {
            if (_filling || _curEv == null)
                return;
            // The fetched list is cleared and refilled from the rows in grid order, so removing a
            // row or reordering cells is reflected directly.
            List<string> conditions = _curEv.GetConditionSet(_iSet, _setsSelector);
            conditions.Clear();
            foreach (DataGridViewRow row in _dgv.Rows)
            {
                // The placeholder row at the bottom of the grid holds no entry yet.
                if (row.IsNewRow)
                    continue;
                // An empty cell has a null value and counts as blank, as does one holding only
                // spaces, so clearing a cell drops that condition.
                string condition = (row.Cells[0].Value as string ?? "").Trim();
                if (condition != "")
                    conditions.Add(condition);
            }
        }

        private void _dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            WriteBack();
        }

        private void _dgv_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            WriteBack();
        }

        private void InitializeComponent()
        {
            this._dgv = new DataGridView();
            this._colCondition = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _colCondition
            // 
            this._colCondition.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._colCondition.HeaderText = "Condition";
            this._colCondition.Name = "_colCondition";
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = true;
            this._dgv.AllowUserToDeleteRows = true;
            this._dgv.Columns.Add(this._colCondition);
            this._dgv.Dock = DockStyle.Fill;
            this._dgv.Location = new Point(0, 0);
            this._dgv.Name = "_dgv";
            this._dgv.Size = new Size(392, 271);
            this._dgv.TabIndex = 0;
            this._dgv.CellValueChanged += new DataGridViewCellEventHandler(this._dgv_CellValueChanged);
            this._dgv.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this._dgv_RowsRemoved);
            // 
            // NetworkMoveConditionDataListCtrl
            // 
            this.Controls.Add(this._dgv);
            this.Name = "NetworkMoveConditionDataListCtrl";
            this.Size = new Size(392, 271);
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
