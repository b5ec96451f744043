/*
 * Changes Tab in a data grid so that, when MoveByRowFirst is on, the current cell moves down each
 * column before moving on to the next column, instead of across rows. ProcessDialogKey hands Tab
 * to the Enter-key handling. ProcessDataGridViewKey, when StandardTab is off, sets the current
 * cell from GetNextVisibleCell, or from GetPrevVisibleCell when Shift is held. Both helpers step
 * from the current cell in column-major order, wrapping at the grid edges, until they reach a
 * visible cell.
 */
using System.Windows.Forms;

namespace HexSimGUIUtils
{
    /// <summary>
    /// Vertical tab datagridview
    /// </summary>
    public class VtabDataGridVew : DataGridView
    {
        private bool _moveByRowFirst = false;

        public bool MoveByRowFirst
        {
            get { return _moveByRowFirst; }
            set { _moveByRowFirst = value; }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Tab && MoveByRowFirst)
            {
                return this.ProcessEnterKey(keyData);
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && !this.StandardTab && MoveByRowFirst)
            {
                return ProcessCustomTabKeyBehavior(e);
            }
            return base.ProcessDataGridViewKey(e);
        }

        private bool ProcessCustomTabKeyBehavior(KeyEventArgs e)
        {
            // The key is always reported as handled, so the base grid does not move the cell as
            // well; a null CurrentCell stays null.
            CurrentCell = e.Shift ? GetPrevVisibleCell() : GetNextVisibleCell();
            return true;
        }

        private DataGridViewCell GetNextVisibleCell()
        {
            if (CurrentCell == null) return null;
            var curRowIndex = CurrentCell.RowIndex;
            var curColIndex = CurrentCell.ColumnIndex;

            DataGridViewCell nextCellCandidate = null;
            // Cells that are not visible are skipped by repeating the step.
            while (nextCellCandidate == null || !nextCellCandidate.Visible)
            {
                curRowIndex++;
                // Past the last row the walk wraps to row 0 of the next column, and past the last
                // column back to column 0. For example, with 3 rows and 2 columns, the cell after
                // column 0 row 2 is column 1 row 0.
                if (curRowIndex >= RowCount)
                {
                    curRowIndex = 0;
                    curColIndex++;
                    if (curColIndex >= ColumnCount)
                    {
                        curColIndex = 0;
                    }
                }

                // The indexer takes the column first, then the row.
                nextCellCandidate = this[curColIndex, curRowIndex];
            }

            return nextCellCandidate;
        }

        private DataGridViewCell GetPrevVisibleCell()
        {
            if (CurrentCell == null) return null;
            var curRowIndex = CurrentCell.RowIndex;
            var curColIndex = CurrentCell.ColumnIndex;

            DataGridViewCell prevCellCandidate = null;
            while (prevCellCandidate == null || !prevCellCandidate.Visible)
            {
                curRowIndex--;
                // Mirrors the forward walk: before row 0 it wraps to the last row of the previous
                // column, and before column 0 to the last column.
                if (curRowIndex < 0)
                {
                    curRowIndex = RowCount - 1;
                    curColIndex--;
                    if (curColIndex < 0)
                    {
                        curColIndex = ColumnCount - 1;
                    }
                }

                prevCellCandidate = this[curColIndex, curRowIndex];
            }

            return prevCellCandidate;
        }
    }
}
