/*
 * Shows the batch report list of the current workspace in a grid and lets the user reorder
 * entries, remove them and rename their log files. SetDataSource reads the list from the
 * workspace's batch reports file into _reports, and UpdateDgv rebuilds the grid from it. Each
 * entry is a string array holding report args at index 0 and a log file path at index 1. Button
 * and menu handlers change _reports first and then rebuild the grid. Callers read the result
 * through BatchedReports after the dialog closes with OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using HexSimDomain;

namespace HexSimGUI
{
	public class BatchReportsListDialog : System.Windows.Forms.Form
	{
		#region WinForms Designer Generated Code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _tlp;
		private System.Windows.Forms.Button _btnUp;
		private System.Windows.Forms.Button _btnDown;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.DataGridView _dgv;
		private System.Windows.Forms.ContextMenuStrip _ctx;
		private WorkspaceManager _sdMgr;
		/// <summary>
		/// Holds the entries in the order shown; grid row i always shows _reports[i], and the
		/// handlers rely on this to map row indexes back to entries.
		/// </summary>
		private List<string[]> _reports;
		private DataGridViewTextBoxColumn _colReportArgs;
		private DataGridViewTextBoxColumn _colLogFile;
		private System.Windows.Forms.ToolStripMenuItem _mnuRemoveSelected;
		private System.Windows.Forms.ToolStripMenuItem _mnuRemoveAll;
		/// <summary>
		/// Saved in the constructor before any highlighting, so SetButtonStatus can restore the up
		/// and down buttons to their normal look.
		/// </summary>
		private readonly System.Drawing.Color _defaultBtnBackColor;
		/// <summary>
		/// While false, SetButtonStatus does nothing, so selection events fired during a grid
		/// rebuild or selection reset cannot set button states from a half-built grid.
		/// </summary>
		private bool _enableButtonStatusUpdate;
		/// <summary>
		/// Report args to select on the next rebuild; only non-empty while SetDataSource(sdMgr,
		/// initialSelection) runs.
		/// </summary>
		private string _initialSelection;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchReportsListDialog));
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._btnUp = new System.Windows.Forms.Button();
			this._btnDown = new System.Windows.Forms.Button();
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._dgv = new System.Windows.Forms.DataGridView();
			this._ctx = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._tlp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
			this.SuspendLayout();
			// 
			// _ctx
			// 
			this._ctx.Name = "_ctx";
			this._ctx.Size = new System.Drawing.Size(61, 4);
			// 
			// _tlp
			// 
			this._tlp.ColumnCount = 2;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tlp.Controls.Add(this._btnUp, 0, 0);
			this._tlp.Controls.Add(this._btnDown, 0, 2);
			this._tlp.Controls.Add(this._btnOk, 0, 4);
			this._tlp.Controls.Add(this._btnCancel, 1, 4);
			this._tlp.Controls.Add(this._dgv, 0, 1);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(0, 0);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 5;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.Size = new System.Drawing.Size(272, 362);
			this._tlp.TabIndex = 1;
			// 
			// _btnUp
			// 
			this._btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._btnUp.BackColor = System.Drawing.SystemColors.Control;
			this._tlp.SetColumnSpan(this._btnUp, 2);
			this._btnUp.Image = ((System.Drawing.Image)(resources.GetObject("_btnUp.Image")));
			this._btnUp.Location = new System.Drawing.Point(3, 3);
			this._btnUp.Name = "_btnUp";
			this._btnUp.Size = new System.Drawing.Size(266, 20);
			this._btnUp.TabIndex = 2;
			this._btnUp.UseVisualStyleBackColor = false;
			this._btnUp.Click += new System.EventHandler(this._btnUp_Click);
			// 
			// _btnDown
			// 
			this._btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDown.BackColor = System.Drawing.SystemColors.Control;
			this._tlp.SetColumnSpan(this._btnDown, 2);
			this._btnDown.Image = ((System.Drawing.Image)(resources.GetObject("_btnDown.Image")));
			this._btnDown.Location = new System.Drawing.Point(3, 298);
			this._btnDown.Name = "_btnDown";
			this._btnDown.Size = new System.Drawing.Size(266, 20);
			this._btnDown.TabIndex = 3;
			this._btnDown.UseVisualStyleBackColor = false;
			this._btnDown.Click += new System.EventHandler(this._btnDown_Click);
			// 
			// _btnOk
			// 
			this._btnOk.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnOk.Location = new System.Drawing.Point(3, 336);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(75, 23);
			this._btnOk.TabIndex = 4;
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnCancel.Location = new System.Drawing.Point(194, 336);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _dgv
			// 
			this._dgv.AllowUserToAddRows = false;
			this._dgv.AllowUserToDeleteRows = false;
			this._dgv.AllowUserToResizeRows = false;
			this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._tlp.SetColumnSpan(this._dgv, 2);
			this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dgv.Location = new System.Drawing.Point(3, 29);
			this._dgv.Name = "_dgv";
			this._dgv.RowHeadersVisible = false;
			this._dgv.Size = new System.Drawing.Size(266, 263);
			this._dgv.TabIndex = 6;
			this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
			this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
			this._dgv.SelectionChanged += new System.EventHandler(this._dgv_SelectionChanged);
			// 
			// BatchReportsListDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(272, 362);
			this.Controls.Add(this._tlp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BatchReportsListDialog";
			this.Text = "Batch Reports List";
			this._tlp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns an empty string when there is no manager or its current workspace is not valid.
		/// </summary>
		public string WorkspaceFullname
		{
			get
			{
				string fullname = "";
				if (_sdMgr != null && _sdMgr.CurrentWorkspaceIsValid)
				{
					fullname = _sdMgr.CurrentWorkspace.FullName;
				}
				return fullname;
			}
		}
		public string BatchFileFullName
		{
			get
			{
				string fullname = "";
				if (_sdMgr != null && _sdMgr.CurrentWorkspaceIsValid)
				{
					fullname = _sdMgr.CurrentWorkspace.BatchReportsFileFullName;
				}
				return fullname;
			}
		}

		/// <summary>
		/// Returns a fresh list with a copied array for each entry, so later edits in this dialog
		/// do not change lists already handed out.
		/// </summary>
		public List<string[]> BatchedReports
		{
			get
			{
				List<string[]> reports = new List<string[]>(_reports.Count);
				string[] data;
				foreach ( string[] work in _reports )
				{
					data = new string[work.Length];
					Array.Copy(work, data, work.Length);
					reports.Add(data);
				}
				return reports;
			}
		}
		#endregion
		#region Constructor
		
		public BatchReportsListDialog()
		{
			this.InitializeComponent();
			this.InitCtxMenu();
			_enableButtonStatusUpdate = true;
			_initialSelection = "";

			this.ConfigureDgv();

			_dgv.ContextMenuStrip = _ctx;
			_defaultBtnBackColor = _btnUp.BackColor;

			_reports = new List<string[]>();

			// Uses the size set by InitializeComponent, so the dialog cannot shrink below its
			// designed 272 by 362 client layout plus borders.
			this.MinimumSize = this.Size;
		}

		#endregion
		#region Public Methods
		public void SetDataSource(WorkspaceManager sdMgr, string initialSelection)
		{
			// Set only while this load runs and cleared right after, so later rebuilds keep the
			// user's selection instead of jumping back to this entry.
			_initialSelection = initialSelection ?? "";
			SetDataSource(sdMgr);
			_initialSelection = "";
		}
		/// <summary>
		/// Replaces the list with the workspace's batch file contents; with a null manager or an
		/// invalid workspace the list and grid end up empty.
		/// </summary>
		public void SetDataSource(WorkspaceManager sdMgr)
		{
			_reports.Clear();

			_sdMgr = sdMgr;
			WorkspaceInfo current = _sdMgr != null ? _sdMgr.CurrentWorkspace : null;
			if (_sdMgr != null && _sdMgr.CurrentWorkspaceIsValid)
			{
				string fullname = current.BatchReportsFileFullName;
				_reports = BatchReportsXml.ReadBatchXml(fullname);
			}
			UpdateDgv();
		}
		#endregion
		#region Private Methods

		private void InitCtxMenu()
		{
			_ctx.Items.Clear();

			_mnuRemoveSelected = new ToolStripMenuItem();
			_mnuRemoveSelected.Name = "_mnuRemoveSelected";
			_mnuRemoveSelected.Text = "Remove the Selected Report";
			_mnuRemoveSelected.Click += new EventHandler(_mnuRemoveSelected_Click);
			_ctx.Items.Add(_mnuRemoveSelected);


			_mnuRemoveAll = new ToolStripMenuItem();
			_mnuRemoveAll.Name = "_mnuRemoveAll";
			_mnuRemoveAll.Text = "Remove all Reports";
			_mnuRemoveAll.Click += new EventHandler(_mnuRemoveAll_Click);
			_ctx.Items.Add(_mnuRemoveAll);
		}


		private void ConfigureDgv()
		{
			_dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			_dgv.MultiSelect = false;
			// first clear columns
			_dgv.Columns.Clear();

			_colReportArgs = new DataGridViewTextBoxColumn();
			_colReportArgs.Name = "_colReportArgs";
			_colReportArgs.HeaderText = "Report Args";
			_colReportArgs.ReadOnly = true;
			_colReportArgs.SortMode = DataGridViewColumnSortMode.NotSortable;
			_colReportArgs.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_dgv.Columns.Add(_colReportArgs);

			_colLogFile = new DataGridViewTextBoxColumn();
			_colLogFile.Name = "_colLogFile";
			_colLogFile.HeaderText = "Log File";
			_colLogFile.ReadOnly = false;
			_colLogFile.SortMode = DataGridViewColumnSortMode.NotSortable;
			_colLogFile.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_dgv.Columns.Add(_colLogFile);
			// Only the log file column is editable, so this handler is the only path from grid
			// edits back into _reports.
			_dgv.CellEndEdit += new DataGridViewCellEventHandler(_dgv_CellEndEdit);
		}

		private void UpdateDgv()
		{
			// Clearing the rows fires selection events; the flag keeps SetButtonStatus from acting
			// until the grid is fully rebuilt.
			_enableButtonStatusUpdate = false;
			int initialRow = -1;

			// Read before the rows are cleared, so the same row position can be selected again
			// afterwards.
			int saveSelectedRowIndex = GetSelectedRowIndex();

			_dgv.Rows.Clear();
			string reportArgs;
			string logFile;
			foreach ( string[] data in _reports )
			{
				reportArgs = data[0];
				// Only the file name is shown; the folder stays in _reports and _dgv_CellEndEdit
				// adds it back after an edit.
				logFile = Path.GetFileName(data[1]);

				HexSimGUIUtils.GridRows.Add(_dgv, reportArgs, logFile);
				// If several rows have the same args, the last match wins because each match
				// overwrites initialRow.
				if (_initialSelection != "" && _initialSelection == reportArgs)
				{
					initialRow = _dgv.Rows.Count - 1;
				}
			}
			// restore selection, if our selection exists in our values
			int selectedRowIndex = _dgv.Rows.Count > 0 ? 0 : -1;

			// Priority is the requested entry, then the previously selected row index, then row 0,
			// else no selection.
			if (initialRow >= 0 && initialRow < _dgv.Rows.Count)
			{
				// first deal with requested _initialSelection row, if any
				selectedRowIndex = initialRow;
			}
			else if (saveSelectedRowIndex >= 0 && saveSelectedRowIndex < _dgv.Rows.Count)
			{
				// then deal with saved selected row, if any
				selectedRowIndex = saveSelectedRowIndex;
			}

			_enableButtonStatusUpdate = true;
			SetSelectedIndex(selectedRowIndex);

			SetButtonStatus();
		}

		/// <summary>
		/// MultiSelect is off and rows are selected whole, so the first selected cell gives the
		/// single selected row; -1 means none.
		/// </summary>
		private int GetSelectedRowIndex()
		{
			int itemIndex = -1;
			if (_dgv.SelectedCells.Count > 0)
			{
				itemIndex = _dgv.SelectedCells[0].RowIndex;
			}
			return itemIndex;
		}
		private int GetSelectedColIndex()
		{
			int colIndex = -1;
			if (_dgv.SelectedCells.Count > 0)
			{
				colIndex = _dgv.SelectedCells[0].ColumnIndex;
			}
			return colIndex;
		}

		private void SetSelectedIndex(int rowIndex)
		{
			// Out-of-range indexes such as -1 and hidden rows clear the selection without
			// selecting anything.
			bool canSelect = (rowIndex > -1 && rowIndex < _dgv.Rows.Count && _dgv.Rows[rowIndex].Visible);

			_enableButtonStatusUpdate = false;
			_dgv.ClearSelection();
			_dgv.CurrentCell = null;
			_enableButtonStatusUpdate = true;
			if (canSelect)
			{
				_dgv[_colReportArgs.Index, rowIndex].Selected = true;
				_dgv.CurrentCell = _dgv[_colReportArgs.Index, rowIndex];
			}
		}

		private void SetButtonStatus()
		{
			if (!_enableButtonStatusUpdate)
				return;

			int colIndex = GetSelectedColIndex();
			int rowIndex = GetSelectedRowIndex();

			// Up and down are enabled only when a row is selected and the selected cell is not in
			// the log file column. When nothing is selected, rowIndex is -1 and the short-circuit
			// skips Columns[-1].
			bool canSelect = (rowIndex >= 0 && _dgv.Columns[colIndex] != _colLogFile);

            Color btnColor = canSelect ? SystemColors.Highlight : _defaultBtnBackColor;

			_btnDown.Enabled = canSelect;
			_btnDown.BackColor = btnColor;
			_btnUp.Enabled = canSelect;
			_btnUp.BackColor = btnColor;
		}

		private MethodResult ValidReportArgs(string argText)
		{
			MethodResult result = new MethodResult(true);
			// Empty text and the literal marker text "???-MISSING-???" both count as missing and
			// give a Warning; anything else passes.
			if (string.IsNullOrEmpty(argText) || argText == "???-MISSING-???")
			{
				result.SetStatus(MethodResult.FailLevel.Warning, "Missing or Invalid Report");
			}
			return result;
		}
		private MethodResult ValidLogFile(string argText)
		{
			MethodResult result = new MethodResult(true);
			if (string.IsNullOrEmpty(argText) || argText == "???-MISSING-???")
			{
				result.SetStatus(MethodResult.FailLevel.Warning, "Missing or Invalid Log File Name");
			}
			return result;
		}
		#endregion

		#region Event Handlers

		private void _ctx_Opening(object sender, CancelEventArgs e)
		{
			bool canSelect = (_reports.Count > 0);

			_mnuRemoveSelected.Enabled = canSelect;
			_mnuRemoveAll.Enabled = canSelect;

		}
		private void _mnuRemoveSelected_Click(object sender, EventArgs e)
		{
			int itemIndex = GetSelectedRowIndex();
			// Because row i maps to _reports[i], removing at the grid index removes the matching
			// entry; UpdateDgv then keeps the same index selected, or row 0 if it fell off the
			// end.
			if (itemIndex >= 0 && itemIndex < _dgv.Rows.Count)
			{
				_reports.RemoveAt(itemIndex);
				UpdateDgv();
			}
		}
		private void _mnuRemoveAll_Click(object sender, EventArgs e)
		{
			_reports.Clear();
			UpdateDgv();
		}

		private void _dgv_SelectionChanged(object sender, EventArgs e)
		{
			if (_dgv.SelectedCells.Count > 0)
			{
				SetButtonStatus();
			}
		}

		private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Restores the menu in case an earlier click outside the cells removed it.
			_dgv.ContextMenuStrip = _ctx;

			// select the clicked item, then show the context menu
			if (e.Button == MouseButtons.Right)
			{
				// select the underlying cell; this are valid col, row values ??
				if (e.ColumnIndex > -1 && e.ColumnIndex < _dgv.ColumnCount &&
					e.RowIndex > -1 && e.RowIndex < _dgv.RowCount)
				{
					// Right-clicking a cell first moves the selection there, so Remove the
					// Selected Report acts on the clicked row.
					_dgv.ClearSelection();
					_dgv[e.ColumnIndex, e.RowIndex].Selected = true;
					_dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
				}
				else
				{
					// or suppress context menu
					_dgv.ContextMenuStrip = null;
				}
			}
		}

		private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			// Rows added before a manager is set are not checked.
			if (_sdMgr == null)
				return;
			for (int zz = 0; zz < e.RowCount; ++zz)
			{
				int row = e.RowIndex + zz;
				// save content check results in new row
				DataGridViewCell cell = _dgv[_colReportArgs.Index, row];
				// A failing check sets the cell's ErrorText, which the grid shows as an error icon
				// in that cell.
				string text = cell.Value.ToString();
				MethodResult result = ValidReportArgs(text);
				if (result.Level >= MethodResult.FailLevel.Warning)
				{
					cell.ErrorText = result.Text;
				}

				cell = _dgv[_colLogFile.Index, row];
				text = cell.Value.ToString();
				result = ValidLogFile(text);
				if (result.Level >= MethodResult.FailLevel.Warning)
				{
					cell.ErrorText = result.Text;
				}
			}
		}

		private void _dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Copy an edited log file name back into _reports, keeping the original folder.
			if (e.ColumnIndex != _colLogFile.Index || e.RowIndex < 0 || e.RowIndex >= _reports.Count)
				return;
			object value = _dgv[e.ColumnIndex, e.RowIndex].Value;
			string name = value != null ? value.ToString() : "";
			string oldPath = _reports[e.RowIndex][1];
			// Nothing changes when the name was left as it was.
			if (name == Path.GetFileName(oldPath))
				return;
			// Keeps the old folder. For example, old path out\a.log edited to b.log is stored as
			// out\b.log; a path with no folder stores just b.log.
			string dir = Path.GetDirectoryName(oldPath);
			_reports[e.RowIndex][1] = string.IsNullOrEmpty(dir) ? name : Path.Combine(dir, name);
		}

		private void _btnUp_Click(object sender, EventArgs e)
		{
			int itemIndex = GetSelectedRowIndex();

			// The first row cannot move up. For example, with row 2 selected, entries 1 and 2 swap
			// and row 1 is selected.
			if (itemIndex > 0)
			{
				int nextIndex = itemIndex - 1;
				string[] item = _reports[nextIndex];
				_reports[nextIndex] = _reports[itemIndex];
				_reports[itemIndex] = item;
				UpdateDgv();
				// UpdateDgv restores the old index, so the moved entry is selected again
				// explicitly at its new position.
				SetSelectedIndex(nextIndex);
			}
		}

		private void _btnDown_Click(object sender, EventArgs e)
		{
			int itemIndex = GetSelectedRowIndex();

			// The last row cannot move down; the swap mirrors _btnUp_Click using the following
			// entry.
			if (itemIndex >= 0 &&  itemIndex < _dgv.Rows.Count-1)
			{
				int nextIndex = itemIndex + 1;
				string[] item = _reports[nextIndex];
				_reports[nextIndex] = _reports[itemIndex];
				_reports[itemIndex] = item;
				UpdateDgv();
				SetSelectedIndex(nextIndex);
			}
		}

		/// <summary>
		/// Setting DialogResult closes a modally shown dialog; the caller then reads
		/// BatchedReports.
		/// </summary>
		private void _btnOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}


		#endregion

	}
}
