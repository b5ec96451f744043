/*
 * Shows a population's affinities in a one-column read-only grid and edits them through a context
 * menu and double clicks. SetDataSource stores the population and rebuilds every row. Each add,
 * edit or delete calls SetDataSource again once its change is written, so the grid is refreshed
 * from the population's affinity data after each change. Adding and editing both go through
 * EditAffinityInfo, which runs an AffinityInfoDialog and writes the result back under the name the
 * affinity had before. Rows exist only after a non-null population is bound, so the row handlers
 * can use _pop without a null check.
 */
using System;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// The population's affinities, one row per affinity name. The context menu adds an affinity
    /// of each kind, and edits and deletes affinities; an affinity is edited in an
    /// AffinityInfoDialog.
    /// </summary>
    public class AffinitiesCtrl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private DataGridView _dgv;
        private DataGridViewTextBoxColumn _colName;
        private ContextMenuStrip _ctxMenu;
        private ToolStripMenuItem _ctxAdd;
        private ToolStripSeparator _ctxSep1;
        private ToolStripMenuItem _ctxEdit;
        private ToolStripMenuItem _ctxDelete;
        /// <summary>
        /// The population whose affinities are shown; it is null until SetDataSource gets one, and
        /// the context menu will not open while it is null.
        /// </summary>
        private PopParameters _pop;

        public AffinitiesCtrl()
        {
            InitializeComponent();

            // One Add item per kind of affinity; an affinity cannot be left unspecified.
            foreach (AffinityInfo.AffinitySubType subType in Enum.GetValues(typeof(AffinityInfo.AffinitySubType)))
            {
                if (subType == AffinityInfo.AffinitySubType.unspecified)
                    continue;
                // The Tag carries the kind, so the one shared handler can tell which item was
                // clicked; the item text is the enum value's description.
                ToolStripMenuItem item = new ToolStripMenuItem(AttributeUtils.GetDescription(subType), null, new EventHandler(AddAffinityOfSubTypeHandler));
                item.Tag = subType;
                _ctxAdd.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Returns "" when there is no current cell, so the context menu can disable Edit and
        /// Delete.
        /// </summary>
        private string CurrentName
        {
            get
            {
                string name = "";
                // With a single column, Cells[0] of the owning row is the current cell itself; a
                // current cell without a value yields the empty name.
                if (_dgv.CurrentCell != null && _dgv.CurrentCell.Value != null)
                    name = _dgv.CurrentCell.OwningRow.Cells[0].Value.ToString();
                return name;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._dgv = new DataGridView();
            this._colName = new DataGridViewTextBoxColumn();
            this._ctxMenu = new ContextMenuStrip(this.components);
            this._ctxAdd = new ToolStripMenuItem();
            this._ctxSep1 = new ToolStripSeparator();
            this._ctxEdit = new ToolStripMenuItem();
            this._ctxDelete = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this._ctxMenu.SuspendLayout();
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
            this._dgv.ContextMenuStrip = this._ctxMenu;
            this._dgv.Dock = DockStyle.Fill;
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            this._dgv.ReadOnly = true;
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this._dgv.TabIndex = 0;
            this._dgv.CellMouseDown += new DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this._dgv_CellMouseDoubleClick);
            // 
            // _colName
            // 
            this._colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._colName.HeaderText = "Affinities";
            this._colName.Name = "_colName";
            this._colName.ReadOnly = true;
            this._colName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // _ctxMenu
            // 
            this._ctxMenu.Items.AddRange(new ToolStripItem[] {
            this._ctxAdd,
            this._ctxSep1,
            this._ctxEdit,
            this._ctxDelete});
            this._ctxMenu.Name = "_ctxMenu";
            this._ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ctxMenu_Opening);
            // 
            // _ctxAdd
            // 
            this._ctxAdd.Name = "_ctxAdd";
            this._ctxAdd.Text = "Add";
            // 
            // _ctxEdit
            // 
            this._ctxEdit.Name = "_ctxEdit";
            this._ctxEdit.Text = "Edit";
            this._ctxEdit.Click += new EventHandler(this._ctxEdit_Click);
            // 
            // _ctxDelete
            // 
            this._ctxDelete.Name = "_ctxDelete";
            this._ctxDelete.Text = "Delete";
            this._ctxDelete.Click += new EventHandler(this._ctxDelete_Click);
            // 
            // AffinitiesCtrl
            // 
            this.Controls.Add(this._dgv);
            this.Name = "AffinitiesCtrl";
            this.Size = new System.Drawing.Size(200, 428);
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this._ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lists the population's affinities; a name that is not valid for simulation carries the
        /// reason as the cell's error text.
        /// </summary>
        public void SetDataSource(PopParameters pop)
        {
            _pop = pop;
            // Rows are cleared before the null test, so binding null leaves an empty grid.
            _dgv.Rows.Clear();
            if (pop == null)
                return;
            foreach (string name in pop.AffinitiesData.AffinityNames)
            {
                int row = _dgv.Rows.Add(name);
                // The result is tested as a bool; a valid name gets empty error text, so no error
                // icon is shown on its cell.
                MethodResult valid = pop.AffinitiesData[name].ValidForSimulation();
                _dgv.Rows[row].Cells[0].ErrorText = valid ? "" : valid.Text;
            }
        }

        /// <summary>
        /// The dialog edits info in place. On OK it is stored under the name it had before, so a
        /// rename replaces the old entry; on cancel nothing is written.
        /// </summary>
        private void EditAffinityInfo(AffinityInfo info, bool newAffinity)
        {
            if (info == null)
                return;

            string priorAffinityName = info.Name;

            AffinityInfoDialog dlg = new AffinityInfoDialog();
            dlg.SetDataSource(info, _pop);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // newAffinity is true only on the Add path and false on both edit paths.
                _pop.AffinitiesData.ReplaceOrSetValue(priorAffinityName, info, newAffinity);
                SetDataSource(_pop);
            }
        }

        private void DeleteAffinityInfo(string affinityName)
        {
            DialogResult dlgRes = MessageBox.Show(String.Format("Removing affinity \"{0}\" from the affinity list\nwill invalidate any events that reference it.", affinityName), "Confirm Affinity Deletion", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            // Only OK removes the affinity; Cancel or closing the box leaves it in place.
            if (dlgRes == DialogResult.OK)
            {
                _pop.AffinitiesData.Remove(affinityName);
                SetDataSource(_pop);
            }
        }

        private void AddAffinityOfSubTypeHandler(object sender, EventArgs e)
        {
            AffinityInfo.AffinitySubType subType = (AffinityInfo.AffinitySubType)((ToolStripMenuItem)sender).Tag;
            // A new affinity is named after its kind, numbered when that name is taken.
            string name;
            // A candidate name is accepted only when the population has no affinity of that name;
            // the chosen name comes back through name.
            TextUtils.GetUniqueText(AttributeUtils.GetDescription(subType), 2, delegate(string t) { return !_pop.AffinitiesData.Contains(t); }, out name);
            // The new affinity is stored only if the dialog returns OK, so cancelling adds
            // nothing.
            EditAffinityInfo(new AffinityInfo(name, subType), true);
        }

        private void _ctxEdit_Click(object sender, EventArgs e)
        {
            // Passes the entry that GetClone returns for the current row's name; Edit is disabled
            // when that name is empty.
            EditAffinityInfo(_pop.AffinitiesData.GetClone(CurrentName), false);
        }

        private void _ctxDelete_Click(object sender, EventArgs e)
        {
            DeleteAffinityInfo(CurrentName);
        }

        private void _ctxMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Nothing can be added before a population is bound.
            if (_pop == null)
            {
                e.Cancel = true;
                return;
            }
            // An empty name from CurrentName means no cell is current, as when the grid has no
            // rows.
            bool emptyRowName = (CurrentName == "");
            _ctxEdit.Enabled = !emptyRowName;
            _ctxDelete.Enabled = !emptyRowName;
        }

        private void _dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A negative row index is the column header, which has no affinity to edit.
            if (e.RowIndex > -1)
                EditAffinityInfo(_pop.AffinitiesData.GetClone(CurrentName), false);
        }

        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click leaves only the clicked cell selected and current before the menu
            // opens, so Edit and Delete act on that row.
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                _dgv.ClearSelection();
                _dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
            }
        }
    }
}
