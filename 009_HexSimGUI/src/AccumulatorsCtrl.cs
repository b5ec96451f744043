/*
 * A user control lists a population's accumulator names in a one-column grid and lets the user
 * add, edit or delete them through a right-click menu or by double-clicking. SetDataSource stores
 * the PopParameters and its accumulator collection, then fills the grid. Edits go through
 * EditAccumulatorInfo and deletions through DeleteAccumulatorInfo; both update the traits data and
 * the accumulator collection first, then rebuild the grid with UpdateDgv. The RowsAdded handler
 * validates each row as it is added and shows the collection's message as the cell's error text.
 * SetDataSource must run before any menu action, because the add and edit handlers use
 * _accumulators without a null check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public class AccumulatorsCtrl : UserControl
    {
        private Accumulators _accumulators;
        private PopParameters _pop;
        /// <summary>
        /// Returns the current cell's row index, or -1 when no cell is current or the current cell
        /// has no value, so -1 means nothing usable is selected.
        /// </summary>
        private int CurrentRowIndex
        {
            get
            {
                int rowIndex = -1;
                if (_dgv.CurrentCell != null)
                {
                    if (_dgv.CurrentCell.Value != null)
                        rowIndex = _dgv.CurrentCell.RowIndex;
                }
                return rowIndex;
            }
        }
        /// <summary>
        /// Reads the name from column 0 of the current cell's row, or returns the empty string when
        /// no cell is current or it holds no value; the context menu relies on that empty string.
        /// </summary>
        private string CurrentName
        {
            get
            {
                string name = "";
                if (_dgv.CurrentCell != null)
                {
                    if (_dgv.CurrentCell.Value != null)
                        name = _dgv.CurrentCell.OwningRow.Cells[0].Value.ToString();
                }
                return name;
            }
        }

        public AccumulatorsCtrl()
        {
            InitializeComponent();
        }

        public void SetDataSource(PopParameters pop)
        {
            _pop = pop;
            _accumulators = pop.AccumulatorData;

            UpdateDgv(_accumulators, false);
        }
        /// <summary>
        /// Clears the grid, adds one row per name and reselects the row index that was current
        /// before the clear if it still exists; with row 3 current and two rows left, nothing is
        /// reselected.
        /// </summary>
        private void UpdateDgv(Accumulators accumulators, bool newAccumulator)
        {
            // For a new accumulator the RowsAdded handler is detached, so rebuilt rows skip
            // validation; it is attached again at the end.
            if (newAccumulator)
                _dgv.RowsAdded -= new DataGridViewRowsAddedEventHandler(_dgv_RowsAdded);

            // The index must be read before Rows.Clear, which removes the current cell.
            int rowIndex = CurrentRowIndex;
            _dgv.Rows.Clear();

            if (_accumulators == null)
                return;

            foreach (string s in accumulators.AccumulatorNames)
            {
                GridRows.Add(_dgv, s);
            }


            if (rowIndex >= 0 && rowIndex < _dgv.Rows.Count)
                _dgv[0, rowIndex].Selected = true;

            if (newAccumulator)
                _dgv.RowsAdded += new DataGridViewRowsAddedEventHandler(_dgv_RowsAdded);
            return;
        }
        /// <summary>
        /// The name is saved before the dialog opens because the dialog may rename it. On OK,
        /// traits are renamed from the saved name and the entry under that name is replaced or set
        /// before the grid is rebuilt. Callers pass a clone or a new object, so Cancel leaves the
        /// collection untouched; null input returns without a dialog.
        /// </summary>
        private void EditAccumulatorInfo(AccumulatorInfo aInfo, bool newAccumulator)
        {
            if (aInfo == null)
                return;

            string priorAccumulatorName = aInfo.Name;            

            AccumulatorDialog dlg = new AccumulatorDialog();
            dlg.SetDataSource(aInfo, _pop);
            DialogResult dlgRes = dlg.ShowDialog();
            if (dlgRes == DialogResult.OK)
            {
                _pop.TraitsData.RenameAccumulator(priorAccumulatorName, aInfo.Name);
                _accumulators.ReplaceOrSetValue(priorAccumulatorName, aInfo, newAccumulator);
                UpdateDgv(_accumulators, newAccumulator);
            }
            return;
        }
        /// <summary>
        /// Asks for confirmation, then removes the name from the traits data before removing the
        /// accumulator itself and rebuilding the grid; Cancel changes nothing.
        /// </summary>
        private void DeleteAccumulatorInfo(string accumulatorName)
        {
            DialogResult dlgRes = MessageBox.Show(String.Format("Removing accumulator \"{0}\" from the accumulator list\nwill invalidate any traits that reference it.", accumulatorName), "Confirm Accumulator Deletion", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (dlgRes == DialogResult.OK)
            {
                _pop.TraitsData.RemoveAccumulator(accumulatorName);
                _accumulators.Remove(accumulatorName);
                UpdateDgv(_accumulators, false);
            }
            return;

        }
        /// <summary>
        /// Clears the first cell's error text, then sets it to the validation message when
        /// ValidForSimulation tests false; a null cell value is checked as the empty string.
        /// </summary>
        private void SetValidation(DataGridViewRow dgvRow)
        {
            if (_accumulators == null || dgvRow == null)
                return;

            DataGridViewCell cell = dgvRow.Cells[0];
            cell.ErrorText = "";
            object obj = cell.Value;
            string accumulatorName = (obj == null ? "" : obj.ToString());

            MethodResult vRes = _accumulators.ValidForSimulation(accumulatorName);
            if (!vRes)
                cell.ErrorText = vRes.Text;

            return;
        }

        private void _dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            EditAccumulatorInfo(_accumulators.GetClone(CurrentName), false);
        }
        /// <summary>
        /// A right-click on a data cell makes it current and selected so the context menu acts on
        /// that row; header clicks have index -1 and are ignored.
        /// </summary>
        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                _dgv.ClearSelection();
                _dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
                _dgv[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }
        /// <summary>
        /// Validates every newly added row: with RowIndex 2 and RowCount 3, rows 2, 3 and 4 are
        /// checked.
        /// </summary>
        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (_accumulators == null)
                return;

            for (int i = 0; i < e.RowCount; i++)
            {
                int rowIndex = e.RowIndex + i;
                SetValidation(_dgv.Rows[rowIndex]);
            }
            return;
        }
        /// <summary>
        /// Edit and Delete are disabled when no named row is current; Add stays enabled.
        /// </summary>
        private void _ctxMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool emptyRowName = (CurrentName == "");
            _ctxEdit.Enabled = !emptyRowName;
            _ctxDelete.Enabled = !emptyRowName;
        }
        /// <summary>
        /// The new entry takes the collection's default name, and true marks it as new for
        /// ReplaceOrSetValue and UpdateDgv.
        /// </summary>
        private void _ctxAdd_Click(object sender, EventArgs e)
        {
            EditAccumulatorInfo(new AccumulatorInfo(_accumulators, _accumulators.GetDefaultNewName()), true);
        }
        private void _ctxEdit_Click(object sender, EventArgs e)
        {
            EditAccumulatorInfo(_accumulators.GetClone(CurrentName), false);
        }
        private void _ctxDelete_Click(object sender, EventArgs e)
        {
            DeleteAccumulatorInfo(CurrentName);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxAdd = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxSep1 = new System.Windows.Forms.ToolStripSeparator();
            this._ctxEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.AccumulatorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this._ctxMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeColumns = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgv.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AccumulatorName});
            this._dgv.ContextMenuStrip = this._ctxMenu;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._dgv.Location = new System.Drawing.Point(0, 0);
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(150, 200);
            this._dgv.TabIndex = 0;
            this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
            this._dgv.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDoubleClick);
            // 
            // _ctxMenu
            // 
            this._ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxAdd,
            this._ctxSep1,
            this._ctxEdit,
            this._ctxDelete});
            this._ctxMenu.Name = "_ctxMenuDgv";
            this._ctxMenu.ShowImageMargin = false;
            this._ctxMenu.Size = new System.Drawing.Size(80, 76);
            this._ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ctxMenu_Opening);
            // 
            // _ctxAdd
            // 
            this._ctxAdd.Name = "_ctxAdd";
            this._ctxAdd.Size = new System.Drawing.Size(79, 22);
            this._ctxAdd.Text = "Add";
            this._ctxAdd.Click += new System.EventHandler(this._ctxAdd_Click);
            // 
            // _ctxSep1
            // 
            this._ctxSep1.Name = "_ctxSep1";
            this._ctxSep1.Size = new System.Drawing.Size(76, 6);
            // 
            // _ctxEdit
            // 
            this._ctxEdit.Name = "_ctxEdit";
            this._ctxEdit.Size = new System.Drawing.Size(79, 22);
            this._ctxEdit.Text = "Edit";
            this._ctxEdit.Click += new System.EventHandler(this._ctxEdit_Click);
            // 
            // _ctxDelete
            // 
            this._ctxDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._ctxDelete.Name = "_ctxDelete";
            this._ctxDelete.ShowShortcutKeys = false;
            this._ctxDelete.Size = new System.Drawing.Size(79, 22);
            this._ctxDelete.Text = "Delete";
            this._ctxDelete.Click += new System.EventHandler(this._ctxDelete_Click);
            // 
            // AccumulatorName
            // 
            this.AccumulatorName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AccumulatorName.HeaderText = "Accumulators";
            this.AccumulatorName.Name = "AccumulatorName";
            this.AccumulatorName.ReadOnly = true;
            this.AccumulatorName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AccumulatorsCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._dgv);
            this.Name = "AccumulatorsCtrl";
            this.Size = new System.Drawing.Size(150, 200);
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this._ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// The grid has one read-only column; rows come only from UpdateDgv because users cannot
        /// add or delete rows.
        /// </summary>
        private DataGridView _dgv;
        private ContextMenuStrip _ctxMenu;
        private ToolStripMenuItem _ctxAdd;
        private ToolStripMenuItem _ctxEdit;
        private ToolStripMenuItem _ctxDelete;
        private ToolStripSeparator _ctxSep1;
        private DataGridViewTextBoxColumn AccumulatorName;
    }
}
