/*
 * Shows one group's updater functions from an Accumulate event in a read-only grid, one row per
 * function with its description and target accumulator, and changes that list through a context
 * menu. UpdaterFunctions picks either the event's global list or a stratified group's list from
 * _iGroup on every access, so the control keeps no list of its own. Every change is made on the
 * event's list and is followed by UpdateDgv, which rebuilds the grid, restores the current row and
 * refreshes validation. New and existing functions are edited in a modal dialog that hosts
 * UpdaterFunctionCtrl2. SetDataSource must run first; until then the list is null and most actions
 * do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// The updater functions of one group of an Accumulate event, in the order they run. Group -1
    /// is the event's global list; any other group is the list of that stratified group. Its
    /// context menu adds (by function type), edits, deletes and moves functions; a function is
    /// edited with UpdaterFunctionCtrl2 in a small dialog.
    /// </summary>
    public class UpdaterFunctionListCtrl : UserControl, IHaveColumnValidation
    {
        /// <summary>
        /// The scenario is passed to the function editor and to AccumulateSpatialData.Clear.
        /// </summary>
        private Scenario _scenario;
        private Accumulate _curEv;
        /// <summary>
        /// Starts at -1, the global list, until SetDataSource sets the group.
        /// </summary>
        private int _iGroup;

        /// <summary>
        /// The group shown: -1 for the global updaters, else the stratified group index. The
        /// Accumulate editor lowers it when an earlier group is deleted.
        /// </summary>
        public int IGroup
        {
            get { return _iGroup; }
            set { _iGroup = value; }
        }

        /// <summary>
        /// The list of the group, or null before SetDataSource.
        /// </summary>
        private List<UpdaterFunction> UpdaterFunctions
        {
            get
            {
                if (_curEv == null)
                    return null;
                return (_iGroup < 0) ? _curEv.Updaters : _curEv.GetStratifiedUpdaterFunctionList(_iGroup);
            }
        }

        /// <summary>
        /// Returns -1 when no row is current.
        /// </summary>
        private int CurrentRowIndex
        {
            get { return (_dgv.CurrentCell != null) ? _dgv.CurrentCell.RowIndex : -1; }
        }

        public UpdaterFunctionListCtrl()
        {
            InitializeComponent();
            // Shows the global list by default until SetDataSource names a group.
            _iGroup = -1;
            InitAddMenu();
        }

        public void SetDataSource(Scenario scenario, Accumulate curEv, int iGroup)
        {
            _scenario = scenario;
            _curEv = curEv;
            _iGroup = iGroup;

            UpdateState();
        }

        public void UpdateState()
        {
            // The current row is read before the grid is cleared, so the same position stays
            // current after the refresh, clamped to the last row.
            UpdateDgv(CurrentRowIndex);
        }

        #region IHaveColumnValidation Members

        /// <summary>
        /// Marks each function that is not ready for simulation, and marks the list when the group
        /// has no updater functions. For the global group the count covers every group of the
        /// event, so it changes when a stratified group gains or loses functions.
        /// </summary>
        public void UpdateColumnValidation()
        {
            List<UpdaterFunction> ufList = UpdaterFunctions;
            if (ufList == null)
                return;

            // The loop is bounded by both counts, because a caller may run this after the list has
            // changed but before the grid is rebuilt.
            for (int i = 0; i < _dgv.Rows.Count && i < ufList.Count; i++)
            {
                MethodResult mr = ufList[i].ValidForSimulation();
                // MethodResult is tested as a bool here. An empty text clears the row's error
                // marker.
                _dgv.Rows[i].ErrorText = mr ? "" : mr.Text;
            }
            // The count result is attached to the grid itself and appears as the tooltip when the
            // pointer enters it.
            _vtt.SetValidation(_dgv, _curEv.ValidUpdaterFunctionsCount(_iGroup));
        }

        #endregion

        private void UpdateDgv(int rowIndex)
        {
            // The grid is cleared first, so a null list leaves it empty.
            _dgv.Rows.Clear();

            List<UpdaterFunction> ufList = UpdaterFunctions;
            if (ufList == null)
                return;

            foreach (UpdaterFunction uf in ufList)
                _dgv.Rows.Add(new object[] { AttributeUtils.GetDescription(uf), uf.TargetAccumulatorName });

            // Example: after the last of 3 rows is deleted, index 2 is clamped to 1. With an empty
            // list the index becomes -1, and no cell is made current.
            if (rowIndex >= _dgv.Rows.Count)
                rowIndex = _dgv.Rows.Count - 1;
            if (rowIndex >= 0)
                _dgv.CurrentCell = _dgv[0, rowIndex];

            UpdateColumnValidation();
        }

        /// <summary>
        /// One Add item per updater function type that the menu offers, by description.
        /// </summary>
        private void InitAddMenu()
        {
            // Keying by description sorts the menu alphabetically. Two types with the same
            // description produce one item, for the type listed later.
            SortedList<string, Type> types = new SortedList<string, Type>();
            foreach (Type t in UpdaterFunction.GetMenuItemUpdaterFunctionSubtypes())
                types[AttributeUtils.GetDescription(t)] = t;

            foreach (KeyValuePair<string, Type> kvp in types)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(kvp.Key);
                // The Tag carries the type to _ctxAddType_Click, which creates an instance of it.
                item.Tag = kvp.Value;
                item.Click += new EventHandler(_ctxAddType_Click);
                _ctxAdd.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Shows the function in UpdaterFunctionCtrl2, which writes every change to it at once.
        /// Only a new function can be cancelled; the caller then drops it.
        /// </summary>
        private DialogResult EditUpdaterFunction(UpdaterFunction uf, bool newUpdater)
        {
            PopParameters pop = _curEv.Population;

            UpdaterFunctionCtrl2 ufCtrl = new UpdaterFunctionCtrl2();
            ufCtrl.TheScenario = _scenario;
            // Without a population, the editor gets null accumulator and trait data.
            ufCtrl.SetDataSource(uf, pop != null ? pop.AccumulatorData : null, pop != null ? pop.TraitsData : null, _scenario.PopParams);
            ufCtrl.Dock = DockStyle.Fill;

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            // The Cancel button is hidden when editing an existing function, and Escape maps to OK
            // at the CancelButton line below, because those edits are already written.
            btnCancel.Visible = newUpdater;

            FlowLayoutPanel flpButtons = new FlowLayoutPanel();
            flpButtons.FlowDirection = FlowDirection.RightToLeft;
            flpButtons.Dock = DockStyle.Bottom;
            // The panel is sized to hold one row of buttons.
            flpButtons.Height = btnOK.Height + btnOK.Margin.Vertical + flpButtons.Padding.Vertical;
            // With right-to-left flow, Cancel, added first, sits at the right edge and OK sits to
            // its left.
            flpButtons.Controls.Add(btnCancel);
            flpButtons.Controls.Add(btnOK);

            // using disposes the form and its child controls, including ufCtrl, once ShowDialog
            // returns.
            using (Form dlg = new Form())
            {
                dlg.Text = newUpdater ? "New Updater Function" : "Edit Updater Function";
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.MaximizeBox = false;
                dlg.MinimizeBox = false;
                dlg.ShowInTaskbar = false;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.Controls.Add(ufCtrl);
                dlg.Controls.Add(flpButtons);
                dlg.AcceptButton = btnOK;
                dlg.CancelButton = newUpdater ? btnCancel : btnOK;
                // The rows of the function's inputs are only visible once the dialog shows, so
                // the height is taken then.
                dlg.Load += delegate(object sender, EventArgs e)
                {
                    Size sz = ufCtrl.GetDesiredSize();
                    dlg.ClientSize = new Size(sz.Width, sz.Height + flpButtons.Height);
                };
                return dlg.ShowDialog(this);
            }
        }

        private void _ctxAddType_Click(object sender, EventArgs e)
        {
            List<UpdaterFunction> ufList = UpdaterFunctions;
            if (ufList == null)
                return;

            Type type = (Type)((ToolStripItem)sender).Tag;
            // Every updater function type has a constructor that takes its parent event.
            UpdaterFunction uf = (UpdaterFunction)Activator.CreateInstance(type, new object[] { _curEv });
            // The function joins the list only after OK, so a cancelled new function never enters
            // it.
            if (EditUpdaterFunction(uf, true) == DialogResult.OK)
            {
                ufList.Add(uf);
                // The new function is appended, and its row becomes current.
                UpdateDgv(ufList.Count - 1);
            }
            else
            {
                // Gives back the scenario reference a chosen spatial data series took.
                uf.AccumulateSpatialData.Clear(_scenario);
            }
        }

        private void _ctxEdit_Click(object sender, EventArgs e)
        {
            List<UpdaterFunction> ufList = UpdaterFunctions;
            int rowIndex = CurrentRowIndex;
            if (ufList == null || rowIndex < 0 || rowIndex >= ufList.Count)
                return;

            // The result is ignored because the editor has already written every change to the
            // function.
            EditUpdaterFunction(ufList[rowIndex], false);
            UpdateDgv(rowIndex);
        }

        private void _ctxDelete_Click(object sender, EventArgs e)
        {
            List<UpdaterFunction> ufList = UpdaterFunctions;
            int rowIndex = CurrentRowIndex;
            if (ufList == null || rowIndex < 0 || rowIndex >= ufList.Count)
                return;

            // The function's spatial data is released, as for a cancelled new function, before the
            // function leaves the list.
            ufList[rowIndex].AccumulateSpatialData.Clear(_scenario);
            ufList.RemoveAt(rowIndex);
            // Keeping the same index makes the next function current. If the last row was deleted,
            // the index is clamped to the new last row.
            UpdateDgv(rowIndex);
        }

        private void _ctxMoveUp_Click(object sender, EventArgs e)
        {
            MoveCurrent(true);
        }

        private void _ctxMoveDown_Click(object sender, EventArgs e)
        {
            MoveCurrent(false);
        }

        private void MoveCurrent(bool moveUp)
        {
            int rowIndex = CurrentRowIndex;
            if (_curEv == null || rowIndex < 0)
                return;

            // The event makes the move and reports whether one happened. Example: moving row 2 up
            // makes row 1 current. A refused move leaves the grid as it is.
            bool moved = (_iGroup < 0) ? _curEv.ChangeUpdaterFunctionPosition(rowIndex, moveUp)
                                       : _curEv.ChangeUpdaterFunctionPosition(_iGroup, rowIndex, moveUp);
            if (moved)
                UpdateDgv(moveUp ? rowIndex - 1 : rowIndex + 1);
        }

        private void _ctxMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int rowIndex = CurrentRowIndex;
            int count = _dgv.Rows.Count;
            // Example with 3 rows: Move Up is enabled for rows 1 and 2, and Move Down for rows 0
            // and 1. With no current row, only Add can be enabled.
            _ctxAdd.Enabled = (_curEv != null);
            _ctxEdit.Enabled = (rowIndex >= 0);
            _ctxDelete.Enabled = (rowIndex >= 0);
            _ctxMoveUp.Enabled = (rowIndex > 0);
            _ctxMoveDown.Enabled = (rowIndex >= 0 && rowIndex < count - 1);
        }

        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click makes the clicked row current before the menu opens, because the menu
            // acts on the current row. Header cells report index -1 and are ignored.
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
                _dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
        }

        private void _dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Double-clicking a column header reports row -1, which does not open the editor.
            if (e.RowIndex > -1)
                _ctxEdit_Click(sender, e);
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string toolTip = _vtt.GetToolTip(ctrl);
            // The tooltip shows only while the pointer is over a list that has a message.
            if (toolTip != "")
            {
                _vtt.Active = true;
                _vtt.Show(toolTip, ctrl);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (_vtt.Active)
                _vtt.Hide(ctrl);
            _vtt.Active = false;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// components owns _ctxMenu and _vtt, so both are disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is read-only with single full-row selection and no user adding or deleting of
        /// rows. The function column takes 60 parts of the width and the target column 40. The
        /// tooltip is styled as an error with the title "Invalid Data".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._colFunction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colTarget = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxAdd = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxSep1 = new System.Windows.Forms.ToolStripSeparator();
            this._ctxEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxSep2 = new System.Windows.Forms.ToolStripSeparator();
            this._ctxMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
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
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colFunction,
            this._colTarget});
            this._dgv.ContextMenuStrip = this._ctxMenu;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(0, 0);
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            this._dgv.ReadOnly = true;
            this._dgv.RowHeadersWidth = 24;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgv.ShowCellToolTips = true;
            this._dgv.Size = new System.Drawing.Size(300, 200);
            this._dgv.TabIndex = 0;
            this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDoubleClick);
            this._dgv.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._dgv.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _colFunction
            // 
            this._colFunction.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colFunction.FillWeight = 60F;
            this._colFunction.HeaderText = "Updater Function";
            this._colFunction.Name = "_colFunction";
            this._colFunction.ReadOnly = true;
            this._colFunction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _colTarget
            // 
            this._colTarget.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colTarget.FillWeight = 40F;
            this._colTarget.HeaderText = "Target Accumulator";
            this._colTarget.Name = "_colTarget";
            this._colTarget.ReadOnly = true;
            this._colTarget.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _ctxMenu
            // 
            this._ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxAdd,
            this._ctxSep1,
            this._ctxEdit,
            this._ctxDelete,
            this._ctxSep2,
            this._ctxMoveUp,
            this._ctxMoveDown});
            this._ctxMenu.Name = "_ctxMenu";
            this._ctxMenu.ShowImageMargin = false;
            this._ctxMenu.Size = new System.Drawing.Size(120, 126);
            this._ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ctxMenu_Opening);
            // 
            // _ctxAdd
            // 
            this._ctxAdd.Name = "_ctxAdd";
            this._ctxAdd.Size = new System.Drawing.Size(119, 22);
            this._ctxAdd.Text = "Add";
            // 
            // _ctxSep1
            // 
            this._ctxSep1.Name = "_ctxSep1";
            this._ctxSep1.Size = new System.Drawing.Size(116, 6);
            // 
            // _ctxEdit
            // 
            this._ctxEdit.Name = "_ctxEdit";
            this._ctxEdit.Size = new System.Drawing.Size(119, 22);
            this._ctxEdit.Text = "Edit";
            this._ctxEdit.Click += new System.EventHandler(this._ctxEdit_Click);
            // 
            // _ctxDelete
            // 
            this._ctxDelete.Name = "_ctxDelete";
            this._ctxDelete.Size = new System.Drawing.Size(119, 22);
            this._ctxDelete.Text = "Delete";
            this._ctxDelete.Click += new System.EventHandler(this._ctxDelete_Click);
            // 
            // _ctxSep2
            // 
            this._ctxSep2.Name = "_ctxSep2";
            this._ctxSep2.Size = new System.Drawing.Size(116, 6);
            // 
            // _ctxMoveUp
            // 
            this._ctxMoveUp.Name = "_ctxMoveUp";
            this._ctxMoveUp.Size = new System.Drawing.Size(119, 22);
            this._ctxMoveUp.Text = "Move Up";
            this._ctxMoveUp.Click += new System.EventHandler(this._ctxMoveUp_Click);
            // 
            // _ctxMoveDown
            // 
            this._ctxMoveDown.Name = "_ctxMoveDown";
            this._ctxMoveDown.Size = new System.Drawing.Size(119, 22);
            this._ctxMoveDown.Text = "Move Down";
            this._ctxMoveDown.Click += new System.EventHandler(this._ctxMoveDown_Click);
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            // 
            // UpdaterFunctionListCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._dgv);
            this.Name = "UpdaterFunctionListCtrl";
            this.Size = new System.Drawing.Size(300, 200);
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this._ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DataGridView _dgv;
        private DataGridViewTextBoxColumn _colFunction;
        private DataGridViewTextBoxColumn _colTarget;
        private ContextMenuStrip _ctxMenu;
        private ToolStripMenuItem _ctxAdd;
        private ToolStripSeparator _ctxSep1;
        private ToolStripMenuItem _ctxEdit;
        private ToolStripMenuItem _ctxDelete;
        private ToolStripSeparator _ctxSep2;
        private ToolStripMenuItem _ctxMoveUp;
        private ToolStripMenuItem _ctxMoveDown;
        private ValidationToolTip _vtt;
    }
}
