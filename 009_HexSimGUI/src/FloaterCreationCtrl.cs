/*
 * Edits a floater-creation event through tabs for global settings, output logging and a
 * description. SetDataSource casts the event, fills the population choices, binds the log control
 * and calls UpdateState, which copies event values into the controls and rebuilds the trait list
 * and the combination grid bound to the event's ComboData table. Control events write edits back
 * to the event and refresh the validation tooltips. In the grid, priority 0 is shown and typed as
 * "Always Float" and uint.MaxValue as "Never Float". Handlers use a grid row index as a ComboData
 * row index, so grid rows must stay in table order, which is why sorting is turned off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;
using SpatialGraphics;

namespace HexSimGUI
{
	public class FloaterCreationCtrl : HexSimEventCtrl
	{
		/// <summary>
		/// Null until SetDataSource runs. UpdateState and row validation return early while it is
		/// null, but most other handlers use it directly.
		/// </summary>
		private FloaterCreation _curEv = null;

		public bool HasPopulation
		{
			get
			{
				return (_curEv != null && _curEv.Population != null);
			}
		}

		/// <summary>
		/// Built once by InitializeDgvCtxMenu and copied into _ctx by SetDgvCtxMenu.
		/// </summary>
		private List<ToolStripMenuItem> _dgvCtxMenuItems;
		private ToolStripMenuItem _mnuDgvAlwaysFloat;
		private ToolStripMenuItem _mnuDgvNeverFloat;

		private System.ComponentModel.IContainer components;
		private ValidationToolTip _vtt;
		private TabControl _tabCtrl;
		private TabPage _tabGlobal;
		private TableLayoutPanel _tlpGlobal;
		private Label _lblPopulation;
		private DropDownStringSelectorCtrl _cbxPopulation;
		private RestrictedCheckedListBox _ckbTraits;
		private Label _lblTraits;
		private TabPage _tabDescribe;
		private TextBox _tbxDescribe;
		private TabPage _tabLogData;
		private LogParametersCtrl _logParams;
		private CheckBox _cbkEnforceGroupSize;
		private DataGridView _dgv;
		private Label _lblComboData;
		private ContextMenuStrip _ctx;
		private Label _lblResourceThresholdPercentage;
		private NumDoubleBox _nbxResourceThresholdPercentage;
		private Label _lblResourceThresholdStatus;
		private SplitContainer _splTraitsCombos;
		private TableLayoutPanel _tlpTraits;
		private TableLayoutPanel _tlpCombos;
		public override ComboBox PopComboBox
		{
			get
			{
				return _cbxPopulation;
			}
		}

		public FloaterCreationCtrl() : base()
		{
			InitializeComponent();
			// Mono raises CellValidated before the typed priority is committed; CellEndEdit comes
			// after.
			this._dgv.CellEndEdit += _dgv_CellValidated;
			// The list must exist before SetDgvCtxMenu copies it into _ctx. In the other order,
			// ToArray would be called on a null list and throw.
			InitializeDgvCtxMenu();
			SetDgvCtxMenu();
		}

		public override void SetDataSource(object src, params object[] pars)
		{
			// The cast throws if src is not a FloaterCreation. The extra pars are not used.
			_curEv = (FloaterCreation)src;
			PopParametersMgr m = TheScenario.PopParams;
			_cbxPopulation.InitSelectionItems(m.GetPopParametersNames(_curEv.GetType()));
			this._logParams.SetDataSource(_curEv);
			int logCount = _curEv.LogParameters.Keys.Count;
			// Nothing in this control adds the Output tab back once it has been removed here.
			if (logCount < 1)
			{
				this._tabCtrl.TabPages.Remove(this._tabLogData);
			}
			UpdateState();
		}

		public override void InitState()
		{
		}

		public override void UpdateState()
		{
			if (_curEv == null)
			{
				return;
			}
			_tbxDescribe.Text = _curEv.Description;
			// This rebuilds the trait list and rebinds the grid, so every UpdateState resets the
			// combination view.
			UpdatePopulationRelatedState();
			_nbxResourceThresholdPercentage.Number = _curEv.ResourceThresholdPercentage;
			_vtt.SetValidation(_nbxResourceThresholdPercentage, _curEv.ValidResourceThresholdPercentage());
			_lblResourceThresholdStatus.Text = _curEv.ResourceThresholdStatusText;
			_cbkEnforceGroupSize.Checked = _curEv.EnforceGroupSize;
			_logParams.UpdateState();
		}

		public override MethodResult Reload()
		{
			return _curEv.Reload();
		}

		public void InitializeDgvCtxMenu()
		{
			_dgvCtxMenuItems = new List<ToolStripMenuItem>();
			_mnuDgvAlwaysFloat = new ToolStripMenuItem();
			_mnuDgvAlwaysFloat.Name = "_mnuDgvAlwaysFloat";
			_mnuDgvAlwaysFloat.Text = "Always Float";
			_mnuDgvAlwaysFloat.Click += AlwaysFloat_Click;
			_dgvCtxMenuItems.Add(_mnuDgvAlwaysFloat);

			_mnuDgvNeverFloat = new ToolStripMenuItem();
			_mnuDgvNeverFloat.Name = "_mnuDgvNeverFloat";
			_mnuDgvNeverFloat.Text = "Never Float";
			_mnuDgvNeverFloat.Click += NeverFloat_Click;
			_dgvCtxMenuItems.Add(_mnuDgvNeverFloat);
		}

		private void SetDgvCtxMenu()
		{
			this._ctx.Items.Clear();
			this._ctx.ShowCheckMargin = false;
			this._ctx.ShowImageMargin = false;
			this._ctx.ShowItemToolTips = false;

			this._ctx.Items.AddRange(this._dgvCtxMenuItems.ToArray());

			this._ctx.Opening += DgvCtxMenu_Opening;
		}

		private void DgvCtxMenu_Opening(object sender, CancelEventArgs e)
		{
			// With no current cell, the menu is left to open.
			if (_dgv.CurrentCell == null)
			{
				return;
			}
			int colIndex = _dgv.CurrentCell.ColumnIndex;
			string colName = _dgv.Columns[colIndex].Name;
			// The menu opens only over the Priority column. For example, a right-click on a Name
			// cell makes that cell current (see CellMouseDown), colName is "Name", and the opening
			// is cancelled.
			e.Cancel = colName != "Priority";
		}

		private void UpdateCombinationsState()
		{
			// Binding makes one column per table column. The name lookups below return null for a
			// missing column, and the property sets on it would then throw.
			_dgv.DataSource = _curEv.ComboData;
			_dgv.Columns["Never Float"].HeaderText = "Never\nFloat";
			_dgv.Columns["Resource"].HeaderText = "% Target\nResource";

			_dgv.Columns["Combo"].ReadOnly = true;
			_dgv.Columns["Combo"].Visible = false;
			_dgv.Columns["Name"].ReadOnly = true;

			_dgv.Columns["Combo"].SortMode = DataGridViewColumnSortMode.NotSortable;
			_dgv.Columns["Name"].SortMode = DataGridViewColumnSortMode.NotSortable;
			_dgv.Columns["Never Float"].SortMode = DataGridViewColumnSortMode.NotSortable;
			_dgv.Columns["Priority"].SortMode = DataGridViewColumnSortMode.NotSortable;
			_dgv.Columns["Resource"].SortMode = DataGridViewColumnSortMode.NotSortable;

			_dgv.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_dgv.Columns["Never Float"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			_dgv.Columns["Priority"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			_dgv.Columns["Resource"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

			_dgv.Columns["Name"].FillWeight = 100.0f;
			// "Never Float" is hidden because the handlers below set it from Priority.
			_dgv.Columns["Never Float"].Visible = false;

			// "(No Combinations)" is shown when no traits are chosen or the grid has no rows.
			_lblComboData.Text = (_curEv.Traits.Count == 0 || _dgv.RowCount == 0) ? "(No Combinations)" : "Combinations";
			MethodResult mr = _curEv.ValidTraitCombinationIndices();
			_vtt.SetValidation(_dgv, mr);
			_vtt.SetValidation(_lblComboData, mr);
			// Sets error text on each row, on top of the grid-wide result set just above.
			ValidateDgvTraitCombinations();
		}

		private void UpdateTraitsAndCombinationsState()
		{
			// Repainting is paused while the list is refilled. Each trait of the population is
			// checked when the event's Traits already contains it.
			_ckbTraits.BeginUpdate();
			_ckbTraits.Items.Clear();
			if (_curEv != null && _curEv.Population != null)
			{
				List<string> tnames = new List<string>(_curEv.Population.TraitsData.TraitNames);

				foreach (string name in tnames)
				{
					bool chk = _curEv.Traits.Contains(name);
					_ckbTraits.Items.Add(name, chk);
				}
			}
			_ckbTraits.EndUpdate();

			// Runs even when no population is set, so ComboData is rebound in that case too.
			UpdateCombinationsState();
			_lblTraits.Text = (_ckbTraits.Items.Count == 0) ? "(No Traits)" : "Traits";
			{
				MethodResult mr1 = _curEv.ValidTraits();
				_vtt.SetValidation(_ckbTraits, mr1);
				_vtt.SetValidation(_lblTraits, mr1);
			}
		}

		private void ValidateDgvTraitCombination(int rowIndex)
		{
			if (_curEv == null)
			{
				return;
			}
			// Rows outside the grid are ignored. MethodResult is tested as a bool, and success
			// writes empty error text, which clears the cell's error icon.
			if (rowIndex >= 0 && rowIndex < _dgv.Rows.Count)
			{
				MethodResult mr = _curEv.ValidTraitCombinationRow(rowIndex);
				_dgv["Name", rowIndex].ErrorText = mr ? "" : mr.Text;
				mr = _curEv.ValidResourceValue(rowIndex);
				_dgv["Resource", rowIndex].ErrorText = mr ? "" : mr.Text;
			}
		}

		private void ValidateDgvTraitCombinations()
		{
			foreach (DataGridViewRow row in _dgv.Rows)
			{
				ValidateDgvTraitCombination(row.Index);
			}
		}

		private void TraitsAndCombinationsStateWriteback()
		{
			List<string> traits = new List<string>();
			foreach (string name in this._ckbTraits.CheckedItems)
			{
				traits.Add(name);
			}

			// Combinations are rebuilt only when the checked names differ from the event's traits,
			// as judged by SameContents. A click that does not change any check leaves ComboData
			// as it is.
			if (!SameContents(_curEv.Traits, traits))
			{
				_curEv.SetTraitsAndCombinations(traits);
			}
		}

		/// <summary>
		/// Maps the current cell to its DataRow's position in ComboData through DataBoundItem.
		/// Returns -1 when there is no table, no grid, no current cell or no bound item.
		/// </summary>
		private int GetCurrentDataTableRowIndex()
		{
			int index = -1;

			if (_curEv.ComboData != null && this._dgv != null && this._dgv.CurrentCell != null)
			{
				object cellValue = this._dgv.CurrentCell.OwningRow.DataBoundItem;
				if (cellValue != null)
				{
					index = _curEv.ComboData.Rows.IndexOf(((DataRowView)cellValue).Row);
				}
			}

			return index;
		}

		private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
		{
			DropDownStringSelectorCtrl ctrl = sender as DropDownStringSelectorCtrl;
			if (ctrl != null)
			{
				string selection = ctrl.GetSelectionText();
				// Looks up the population parameters by the selected text, then rebuilds the
				// traits and the grid for the new population.
				_curEv.Population = _curEv.TheScenario.PopParams[selection];
				UpdatePopulationRelatedState();
			}
		}

		private void _nbxResourceThresholdPercentage_Validated(object sender, EventArgs e)
		{
			// Writes the threshold back and then re-reads validation and status from the event, so
			// the label shows the event's view of the new value.
			_curEv.ResourceThresholdPercentage = _nbxResourceThresholdPercentage.Number;
			_vtt.SetValidation(_nbxResourceThresholdPercentage, _curEv.ValidResourceThresholdPercentage());
			_lblResourceThresholdStatus.Text = _curEv.ResourceThresholdStatusText;
		}

		private void _cbkEnforceGroupSize_CheckedChanged(object sender, EventArgs e)
		{
			_curEv.EnforceGroupSize = _cbkEnforceGroupSize.Checked;
		}

		private void _ckbTraits_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Writes the checked traits back first, so the validation and label updates that
			// follow see the new trait set.
			TraitsAndCombinationsStateWriteback();
			MethodResult mr = _curEv.ValidTraits();
			_vtt.SetValidation(_ckbTraits, mr);
			_vtt.SetValidation(_lblTraits, mr);
			_lblComboData.Text = (_curEv.Traits.Count == 0 || _dgv.RowCount == 0) ? "(No Combinations)" : "Combinations";
			mr = _curEv.ValidTraitCombinationIndices();
			_vtt.SetValidation(_dgv, mr);
			_vtt.SetValidation(_lblComboData, mr);
		}

		private void _ckbTraits_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double-click runs the same writeback and validation as a selection change.
			this._ckbTraits_SelectedIndexChanged(sender, e);
		}

		private void _dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// When a Priority value cannot be stored, the row's Never Float flag is cleared. The
			// event is cancelled for every column.
			if (e.ColumnIndex == this._dgv.Columns["Priority"].Index)
			{
				DataRow row = this._curEv.ComboData.Rows[e.RowIndex];
				row["Never Float"] = false;
			}
			e.Cancel = true;
		}

		/// <summary>
		/// Also wired to CellEndEdit, so it can run twice per edit. Each run reads only the table,
		/// so a second run gives the same result. For example, 0 gives Always Float with Resource
		/// locked, uint.MaxValue gives Never Float, and 5 gives an ordinary priority with Resource
		/// editable.
		/// </summary>
		private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex < 0 || e.RowIndex < 0)
			{
				return;
			}
			if (e.ColumnIndex == this._dgv.Columns["Priority"].Index)
			{
				DataGridViewRow dgvRow = this._dgv.Rows[e.RowIndex];
				DataRow tblRow = this._curEv.ComboData.Rows[e.RowIndex];
				// This is an unboxing cast, so it needs the Priority column to hold uint values.
				uint priority = (uint)tblRow["Priority"];
				if (priority == 0)
				{
					tblRow["Never Float"] = false;
					// The Resource value is zeroed only when it fails validation, so a valid value
					// is kept even though the cell becomes read-only.
					if (!_curEv.ValidResourceValue(e.RowIndex))
					{
						tblRow["Resource"] = 0.0f;
					}
					dgvRow.Cells["Resource"].ReadOnly = true;
				}
				else if (priority == uint.MaxValue)
				{
					tblRow["Never Float"] = true;
					dgvRow.Cells["Resource"].ReadOnly = false;
				}
				else
				{
					tblRow["Never Float"] = false;
					dgvRow.Cells["Resource"].ReadOnly = false;
				}
			}
			ValidateDgvTraitCombination(e.RowIndex);
		}

		private void _dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if (e.ColumnIndex < 0 || e.RowIndex < 0)
			{
				return;
			}
			// Empty text puts back the stored table value for that cell, in any column.
			if (e.Value.ToString() == "")
			{
				// if there's nothing in the text field put the old value back in
				e.Value = this._curEv.ComboData.Rows[e.RowIndex][e.ColumnIndex];
				e.ParsingApplied = true;
				return;
			}

			if (e.ColumnIndex == this._dgv.Columns["Priority"].Index)
			{
				// The keywords match regardless of case, so "never float" also gives
				// uint.MaxValue. Any other text is left to the grid's default parsing.
				if (e.Value.ToString().ToUpper() == "ALWAYS FLOAT")
				{
					e.Value = (uint)0;
					e.ParsingApplied = true;
					return;
				}
				else if (e.Value.ToString().ToUpper() == "NEVER FLOAT")
				{
					e.Value = uint.MaxValue;
					e.ParsingApplied = true;
				}
			}
		}

		/// <summary>
		/// The reverse of CellParsing: 0 is shown as "Always Float", uint.MaxValue as "Never
		/// Float", and any other number as it is.
		/// </summary>
		private void _dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex < 0 || e.RowIndex < 0)
			{
				return;
			}
			DataGridViewCell cell = _dgv[e.ColumnIndex, e.RowIndex];
			if (e.ColumnIndex == this._dgv.Columns["Priority"].Index)
			{
				uint priority = 0;
				object value = this._dgv[e.ColumnIndex, e.RowIndex].Value;
				bool ok = uint.TryParse(value.ToString(), out priority);
				if (ok)
				{
					if (priority == 0)
					{
						e.Value = "Always Float";
						e.FormattingApplied = true;
						return;
					}
					else if (priority == uint.MaxValue)
					{
						e.Value = "Never Float";
						e.FormattingApplied = true;
					}
				}
			}
		}

		/// <summary>
		/// A right-click makes the clicked cell current before the context menu opens, so the
		/// Opening check and the menu handlers act on that cell.
		/// </summary>
		private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
			{
				_dgv.ClearSelection();
				_dgv[e.ColumnIndex, e.RowIndex].Selected = true;
				_dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
			}
		}

		private void _dgv_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
		{
			if (e.StateChanged == DataGridViewElementStates.ReadOnly)
			{
				// Read-only cells, such as Resource under Always Float, are drawn light gray.
				e.Cell.Style.ForeColor = e.Cell.ReadOnly ? Color.LightGray : _dgv.DefaultCellStyle.ForeColor;
			}
		}

		/// <summary>
		/// Runs when binding adds rows. For example, RowIndex 3 with RowCount 2 handles rows 3 and
		/// 4, validating each and locking Resource where Priority is 0, the same rule CellValidated
		/// applies.
		/// </summary>
		private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			if (_curEv == null)
			{
				return;
			}
			for (int i = 0; i < e.RowCount; i++)
			{
				int rowIndx = e.RowIndex + i;
				this.ValidateDgvTraitCombination(rowIndx);
				DataRow row = _curEv.ComboData.Rows[rowIndx];
				uint priority = (uint)row["Priority"];
				_dgv["Resource", rowIndx].ReadOnly = (priority == 0);
			}
		}

		private void _tbxDescribe_Validated(object sender, EventArgs e)
		{
			this._curEv.Description = this._tbxDescribe.Text;
		}

		private void UpdatePopulationRelatedState()
		{
			// Shows the event's population in the combo box before its validity is checked and the
			// traits are rebuilt.
			_cbxPopulation.SetSelection(_curEv.PopulationName, false);
			_vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());

			UpdateTraitsAndCombinationsState();
		}

		/// <summary>
		/// Applies the same changes as a typed priority of 0. Resource is zeroed only if it is
		/// invalid, then it is locked.
		/// </summary>
		private void AlwaysFloat_Click(object sender, EventArgs e)
		{
			if (_dgv.CurrentCell == null)
			{
				return;
			}
			int rowIndex = _dgv.CurrentCell.RowIndex;
			if (rowIndex > -1)
			{
				DataGridViewRow dgvRow = _dgv.Rows[rowIndex];
				DataRow tblRow = _curEv.ComboData.Rows[rowIndex];
				if (!_curEv.ValidResourceValue(rowIndex))
				{
					tblRow["Resource"] = 0.0f;
				}
				dgvRow.Cells["Resource"].ReadOnly = true;
				tblRow["Never Float"] = false;
				tblRow["Priority"] = (uint)0;
				ValidateDgvTraitCombination(rowIndex);
				_dgv.Focus();
			}
		}

		/// <summary>
		/// Applies the same changes as a typed uint.MaxValue: Resource is unlocked and Never Float
		/// is set.
		/// </summary>
		private void NeverFloat_Click(object sender, EventArgs e)
		{
			if (_dgv.CurrentCell == null)
			{
				return;
			}
			int rowIndex = _dgv.CurrentCell.RowIndex;
			if (rowIndex > -1)
			{
				DataGridViewRow dgvRow = _dgv.Rows[rowIndex];
				dgvRow.Cells["Resource"].ReadOnly = false;
				DataRow tblRow = _curEv.ComboData.Rows[rowIndex];
				tblRow["Never Float"] = true;
				tblRow["Priority"] = uint.MaxValue;
				_dgv.Focus();
			}
		}

		/// <summary>
		/// The tooltip is turned on only while the pointer is over a control that has validation
		/// text, so it appears on hover only.
		/// </summary>
		private void validation_MouseEnter(object sender, EventArgs e)
		{
			Control ctl = (Control)sender;
			string text = this._vtt.GetToolTip(ctl);
			if (text != "")
			{
				this._vtt.Active = true;
				this._vtt.Show(text, ctl);
			}
		}

		private void validation_MouseLeave(object sender, EventArgs e)
		{
			Control ctl = (Control)sender;
			if (this._vtt.Active)
			{
				this._vtt.Hide(ctl);
			}
			// The tooltip is turned off on every leave, whether or not it was showing.
			this._vtt.Active = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			// InitState does nothing here, but it still runs before the base load.
			InitState();
			base.OnLoad(e);
		}

		protected override void Dispose(bool disposing)
		{
			// components owns _vtt and _ctx, so disposing it also disposes them.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._vtt = new ValidationToolTip(this.components);
			this._tabCtrl = new TabControl();
			this._tabGlobal = new TabPage();
			this._tlpGlobal = new TableLayoutPanel();
			this._lblPopulation = new Label();
			this._cbkEnforceGroupSize = new CheckBox();
			this._lblResourceThresholdPercentage = new Label();
			this._cbxPopulation = new DropDownStringSelectorCtrl();
			this._nbxResourceThresholdPercentage = new NumDoubleBox();
			this._lblResourceThresholdStatus = new Label();
			this._splTraitsCombos = new SplitContainer();
			this._tlpTraits = new TableLayoutPanel();
			this._lblTraits = new Label();
			this._ckbTraits = new HexSimGUIUtils.RestrictedCheckedListBox();
			this._tlpCombos = new TableLayoutPanel();
			this._dgv = new DataGridView();
			this._ctx = new ContextMenuStrip(components);
			this._lblComboData = new Label();
			this._tabLogData = new TabPage();
			this._logParams = new LogParametersCtrl();
			this._tabDescribe = new TabPage();
			this._tbxDescribe = new TextBox();
			this._tabCtrl.SuspendLayout(); this._tabGlobal.SuspendLayout();
			this._tlpGlobal.SuspendLayout(); this._splTraitsCombos.Panel1.SuspendLayout();
			this._splTraitsCombos.Panel2.SuspendLayout(); this._splTraitsCombos.SuspendLayout();
			this._tlpTraits.SuspendLayout(); this._tlpCombos.SuspendLayout();
			((ISupportInitialize)this._dgv).BeginInit(); this._tabLogData.SuspendLayout();
			this._tabDescribe.SuspendLayout(); SuspendLayout(); //
			// _vtt
			//
			this._vtt.Active = false; this._vtt.AutomaticDelay = 200; this._vtt.AutoPopDelay = 2000; this._vtt.InitialDelay = 200; this._vtt.ReshowDelay = 40; this._vtt.ToolTipIcon = ToolTipIcon.Error; this._vtt.ToolTipTitle = "Invalid Data"; //
			// _tabCtrl
			//
			this._tabCtrl.Controls.Add(this._tabGlobal); this._tabCtrl.Controls.Add(this._tabLogData); this._tabCtrl.Controls.Add(this._tabDescribe); this._tabCtrl.Dock = DockStyle.Fill; this._tabCtrl.Location = new Point(0, 0); this._tabCtrl.Name = "_tabCtrl"; this._tabCtrl.SelectedIndex = 0; this._tabCtrl.Size = new Size(500, 440); this._tabCtrl.TabIndex = 1; //
			// _tabGlobal
			//
			this._tabGlobal.Controls.Add(this._tlpGlobal); this._tabGlobal.Location = new Point(4, 22); this._tabGlobal.Name = "_tabGlobal"; this._tabGlobal.Padding = new Padding(3); this._tabGlobal.Size = new Size(492, 414); this._tabGlobal.TabIndex = 3; this._tabGlobal.Text = "Global"; this._tabGlobal.UseVisualStyleBackColor = true; //
			// _tlpGlobal
			//
			this._tlpGlobal.ColumnCount = 4; this._tlpGlobal.ColumnStyles.Add(new ColumnStyle()); this._tlpGlobal.ColumnStyles.Add(new ColumnStyle()); this._tlpGlobal.ColumnStyles.Add(new ColumnStyle()); this._tlpGlobal.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f)); this._tlpGlobal.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20.0f)); this._tlpGlobal.Controls.Add(this._lblPopulation, 0, 1); this._tlpGlobal.Controls.Add(this._cbkEnforceGroupSize, 0, 5); this._tlpGlobal.Controls.Add(this._lblResourceThresholdPercentage, 0, 3); this._tlpGlobal.Controls.Add(this._cbxPopulation, 1, 1); this._tlpGlobal.Controls.Add(this._nbxResourceThresholdPercentage, 2, 3); this._tlpGlobal.Controls.Add(this._lblResourceThresholdStatus, 3, 3); this._tlpGlobal.Controls.Add(this._splTraitsCombos, 0, 8); this._tlpGlobal.Dock = DockStyle.Fill; this._tlpGlobal.Location = new Point(3, 3); this._tlpGlobal.Name = "_tlpGlobal"; this._tlpGlobal.RowCount = 9; this._tlpGlobal.RowStyles.Add(new RowStyle(SizeType.Absolute, 8.0f)); this._tlpGlobal.RowStyles.Add(new RowStyle()); this._tlpGlobal.RowStyles.Add(new RowStyle(SizeType.Absolute, 12.0f)); this._tlpGlobal.RowStyles.Add(new RowStyle()); this._tlpGlobal.RowStyles.Add(new RowStyle(SizeType.Absolute, 12.0f)); this._tlpGlobal.RowStyles.Add(new RowStyle()); this._tlpGlobal.RowStyles.Add(new RowStyle(SizeType.Absolute, 12.0f)); this._tlpGlobal.RowStyles.Add(new RowStyle()); this._tlpGlobal.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f)); this._tlpGlobal.Size = new Size(486, 408); this._tlpGlobal.TabIndex = 0; //
			// _lblPopulation
			//
			this._lblPopulation.Anchor = AnchorStyles.Left; this._lblPopulation.AutoSize = true; this._lblPopulation.Location = new Point(3, 15); this._lblPopulation.Name = "_lblPopulation"; this._lblPopulation.Size = new Size(57, 13); this._lblPopulation.TabIndex = 2; this._lblPopulation.Text = "Population"; this._lblPopulation.TextAlign = ContentAlignment.MiddleLeft; //
			// _cbkEnforceGroupSize
			//
			this._cbkEnforceGroupSize.Anchor = AnchorStyles.Left; this._cbkEnforceGroupSize.AutoSize = true; this._tlpGlobal.SetColumnSpan(this._cbkEnforceGroupSize, 3); this._cbkEnforceGroupSize.Location = new Point(3, 88); this._cbkEnforceGroupSize.Name = "_cbkEnforceGroupSize"; this._cbkEnforceGroupSize.Size = new Size(165, 17); this._cbkEnforceGroupSize.TabIndex = 2; this._cbkEnforceGroupSize.Text = "Enforce Maximum Group Size"; this._cbkEnforceGroupSize.UseVisualStyleBackColor = true; this._cbkEnforceGroupSize.CheckedChanged += _cbkEnforceGroupSize_CheckedChanged; //
			// _lblResourceThresholdPercentage
			//
			this._lblResourceThresholdPercentage.Anchor = AnchorStyles.Left; this._lblResourceThresholdPercentage.AutoSize = true; this._tlpGlobal.SetColumnSpan(this._lblResourceThresholdPercentage, 2); this._lblResourceThresholdPercentage.Location = new Point(3, 53); this._lblResourceThresholdPercentage.Name = "_lblResourceThresholdPercentage"; this._lblResourceThresholdPercentage.Size = new Size(126, 13); this._lblResourceThresholdPercentage.TabIndex = 64; this._lblResourceThresholdPercentage.Text = "Resource Threshold ( % )"; this._lblResourceThresholdPercentage.TextAlign = ContentAlignment.MiddleLeft; //
			// _cbxPopulation
			//
			this._cbxPopulation.Anchor = AnchorStyles.Left | AnchorStyles.Right; this._tlpGlobal.SetColumnSpan(this._cbxPopulation, 3); this._cbxPopulation.DrawMode = DrawMode.OwnerDrawFixed; this._cbxPopulation.DropDownStyle = ComboBoxStyle.DropDownList; this._cbxPopulation.EmptyStringText = ">>> None Selected <<<"; this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText; this._cbxPopulation.FormattingEnabled = true; this._cbxPopulation.Location = new Point(66, 11); this._cbxPopulation.Name = "_cbxPopulation"; this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText; this._cbxPopulation.Size = new Size(417, 21); this._cbxPopulation.TabIndex = 0; this._cbxPopulation.SelectedIndexChanged += _cbxPopulation_SelectedIndexChanged; this._cbxPopulation.MouseEnter += validation_MouseEnter; this._cbxPopulation.MouseLeave += validation_MouseLeave; //
			// _nbxResourceThresholdPercentage
			//
			this._nbxResourceThresholdPercentage.Anchor = AnchorStyles.Left; this._nbxResourceThresholdPercentage.AutoFormat = false; this._nbxResourceThresholdPercentage.Decimals = 4; this._nbxResourceThresholdPercentage.Location = new Point(135, 50); this._nbxResourceThresholdPercentage.Name = "_nbxResourceThresholdPercentage"; this._nbxResourceThresholdPercentage.Number = 100.0; this._nbxResourceThresholdPercentage.Size = new Size(65, 20); this._nbxResourceThresholdPercentage.TabIndex = 1; this._nbxResourceThresholdPercentage.Text = "100.0000"; this._nbxResourceThresholdPercentage.MouseLeave += validation_MouseLeave; this._nbxResourceThresholdPercentage.Validated += _nbxResourceThresholdPercentage_Validated; this._nbxResourceThresholdPercentage.MouseEnter += validation_MouseEnter; //
			// _lblResourceThresholdStatus
			//
			this._lblResourceThresholdStatus.Anchor = AnchorStyles.Left; this._lblResourceThresholdStatus.AutoSize = true; this._lblResourceThresholdStatus.ForeColor = System.Drawing.Color.Blue; this._lblResourceThresholdStatus.Location = new Point(206, 53); this._lblResourceThresholdStatus.Name = "_lblResourceThresholdStatus"; this._lblResourceThresholdStatus.Size = new Size(152, 13); this._lblResourceThresholdStatus.TabIndex = 82; this._lblResourceThresholdStatus.Text = "( Resource Status Goes Here )"; this._lblResourceThresholdStatus.TextAlign = ContentAlignment.MiddleLeft; //
			// _splTraitsCombos
			//
			this._tlpGlobal.SetColumnSpan(this._splTraitsCombos, 4); this._splTraitsCombos.Dock = DockStyle.Fill; this._splTraitsCombos.FixedPanel = FixedPanel.Panel1; this._splTraitsCombos.Location = new Point(3, 123); this._splTraitsCombos.Name = "_splTraitsCombos"; //
			// _splTraitsCombos.Panel1
			//
			this._splTraitsCombos.Panel1.Controls.Add(this._tlpTraits); //
			// _splTraitsCombos.Panel2
			//
			this._splTraitsCombos.Panel2.Controls.Add(this._tlpCombos); this._splTraitsCombos.Size = new Size(480, 282); this._splTraitsCombos.SplitterDistance = 160; this._splTraitsCombos.SplitterWidth = 6; this._splTraitsCombos.TabIndex = 83; //
			// _tlpTraits
			//
			this._tlpTraits.ColumnCount = 1; this._tlpTraits.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f)); this._tlpTraits.Controls.Add(this._lblTraits, 0, 0); this._tlpTraits.Controls.Add(this._ckbTraits, 0, 1); this._tlpTraits.Dock = DockStyle.Fill; this._tlpTraits.Location = new Point(0, 0); this._tlpTraits.Margin = new Padding(0); this._tlpTraits.Name = "_tlpTraits"; this._tlpTraits.RowCount = 2; this._tlpTraits.RowStyles.Add(new RowStyle()); this._tlpTraits.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f)); this._tlpTraits.Size = new Size(160, 282); this._tlpTraits.TabIndex = 0; //
			// _lblTraits
			//
			this._lblTraits.Anchor = AnchorStyles.Left; this._lblTraits.AutoSize = true; this._lblTraits.Location = new Point(3, 0); this._lblTraits.Name = "_lblTraits"; this._lblTraits.Size = new Size(33, 13); this._lblTraits.TabIndex = 57; this._lblTraits.Text = "Traits"; this._lblTraits.TextAlign = ContentAlignment.MiddleLeft; this._lblTraits.MouseLeave += validation_MouseLeave; this._lblTraits.MouseEnter += validation_MouseEnter; //
			// _ckbTraits
			//
			this._ckbTraits.CheckOnClick = true; this._ckbTraits.Dock = DockStyle.Fill; this._ckbTraits.FormattingEnabled = true; this._ckbTraits.IntegralHeight = false; this._ckbTraits.Location = new Point(0, 13); this._ckbTraits.Margin = new Padding(0); this._ckbTraits.Name = "_ckbTraits"; this._ckbTraits.Size = new Size(160, 269); this._ckbTraits.TabIndex = 0; this._ckbTraits.MouseDoubleClick += _ckbTraits_MouseDoubleClick; this._ckbTraits.SelectedIndexChanged += _ckbTraits_SelectedIndexChanged; this._ckbTraits.MouseEnter += validation_MouseEnter; this._ckbTraits.MouseLeave += validation_MouseLeave; //
			// _tlpCombos
			//
			this._tlpCombos.ColumnCount = 1; this._tlpCombos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f)); this._tlpCombos.Controls.Add(this._dgv, 0, 1); this._tlpCombos.Controls.Add(this._lblComboData, 0, 0); this._tlpCombos.Dock = DockStyle.Fill; this._tlpCombos.Location = new Point(0, 0); this._tlpCombos.Margin = new Padding(0); this._tlpCombos.Name = "_tlpCombos"; this._tlpCombos.RowCount = 2; this._tlpCombos.RowStyles.Add(new RowStyle()); this._tlpCombos.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f)); this._tlpCombos.Size = new Size(314, 282); this._tlpCombos.TabIndex = 0; //
			// _dgv
			//
			this._dgv.AllowUserToAddRows = false; this._dgv.AllowUserToDeleteRows = false; this._dgv.AllowUserToResizeRows = false; this._dgv.BackgroundColor = System.Drawing.SystemColors.Window; this._dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this._dgv.ContextMenuStrip = this._ctx; this._dgv.Dock = DockStyle.Fill; this._dgv.Location = new Point(0, 13); this._dgv.Margin = new Padding(0); this._dgv.Name = "_dgv"; this._dgv.RowHeadersVisible = false; this._dgv.SelectionMode = DataGridViewSelectionMode.CellSelect; this._dgv.Size = new Size(314, 269); this._dgv.TabIndex = 0; this._dgv.CellValidated += _dgv_CellValidated; this._dgv.CellMouseDown += _dgv_CellMouseDown; this._dgv.CellParsing += _dgv_CellParsing; this._dgv.CellFormatting += _dgv_CellFormatting; this._dgv.CellStateChanged += _dgv_CellStateChanged; this._dgv.RowsAdded += _dgv_RowsAdded; this._dgv.MouseLeave += validation_MouseLeave; this._dgv.DataError += _dgv_DataError; this._dgv.MouseEnter += validation_MouseEnter; //
			// _ctx
			//
			this._ctx.Name = "_ctx"; this._ctx.Size = new Size(61, 4); //
			// _lblComboData
			//
			this._lblComboData.Anchor = AnchorStyles.Left; this._lblComboData.AutoSize = true; this._lblComboData.Location = new Point(3, 0); this._lblComboData.Name = "_lblComboData"; this._lblComboData.Size = new Size(115, 13); this._lblComboData.TabIndex = 63; this._lblComboData.Text = "Trait Combination Data"; this._lblComboData.TextAlign = ContentAlignment.MiddleLeft; this._lblComboData.MouseLeave += validation_MouseLeave; this._lblComboData.MouseEnter += validation_MouseEnter; //
			// _tabLogData
			//
			this._tabLogData.Controls.Add(this._logParams); this._tabLogData.Location = new Point(4, 22); this._tabLogData.Name = "_tabLogData"; this._tabLogData.Padding = new Padding(3); this._tabLogData.Size = new Size(492, 414); this._tabLogData.TabIndex = 5; this._tabLogData.Text = "Output"; this._tabLogData.UseVisualStyleBackColor = true; //
			// _logParams
			//
			this._logParams.Dock = DockStyle.Fill; this._logParams.Location = new Point(3, 3); this._logParams.Name = "_logParams"; this._logParams.Size = new Size(486, 408); this._logParams.TabIndex = 0; //
			// _tabDescribe
			//
			this._tabDescribe.Controls.Add(this._tbxDescribe); this._tabDescribe.Location = new Point(4, 22); this._tabDescribe.Name = "_tabDescribe"; this._tabDescribe.Padding = new Padding(3); this._tabDescribe.Size = new Size(492, 414); this._tabDescribe.TabIndex = 2; this._tabDescribe.Text = "Description"; this._tabDescribe.UseVisualStyleBackColor = true; //
			// _tbxDescribe
			//
			this._tbxDescribe.Dock = DockStyle.Fill; this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0)); this._tbxDescribe.Location = new Point(3, 3); this._tbxDescribe.Multiline = true; this._tbxDescribe.Name = "_tbxDescribe"; this._tbxDescribe.ScrollBars = ScrollBars.Vertical; this._tbxDescribe.Size = new Size(486, 408); this._tbxDescribe.TabIndex = 0; this._tbxDescribe.Validated += _tbxDescribe_Validated; //
			// FloaterCreationCtrl
			//
			this.AutoScaleMode = AutoScaleMode.Inherit; this.Controls.Add(this._tabCtrl); this.Name = "FloaterCreationCtrl"; this.Size = new Size(500, 440); this._tabCtrl.ResumeLayout(false); this._tabGlobal.ResumeLayout(false);
			this._tlpGlobal.ResumeLayout(false); this._tlpGlobal.PerformLayout(); this._splTraitsCombos.Panel1.ResumeLayout(false);
			this._splTraitsCombos.Panel2.ResumeLayout(false); this._splTraitsCombos.ResumeLayout(false); this._tlpTraits.ResumeLayout(false);
			this._tlpTraits.PerformLayout(); this._tlpCombos.ResumeLayout(false); this._tlpCombos.PerformLayout();
			((ISupportInitialize)this._dgv).EndInit(); this._tabLogData.ResumeLayout(false); this._tabDescribe.ResumeLayout(false); this._tabDescribe.PerformLayout(); ResumeLayout(false);
		}
		#endregion
	}
}
