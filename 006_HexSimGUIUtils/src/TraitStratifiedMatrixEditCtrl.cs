/*
 * Edits a set of same-shaped matrices from an ITraitStratifiedMatrix, one matrix at a time, in a
 * DataGridView whose rows and columns are labeled by trait combinations. The grid carries two
 * hidden carriers: a last column holding each row's TraitCombination and a first row holding each
 * column's. Through them any cell maps back to a key of matrix index, row combination and column
 * combination. SetDataSource or UpdateState rebuilds the columns and then the rows, and the
 * navigation buttons and number box move a zero-based current index that the user sees as
 * one-based. Edited cells are checked against the matrix, stored when valid and reverted
 * otherwise, and their cell and row error texts are refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUIUtils
{
  public class TraitStratifiedMatrixEditCtrl : UserControl
  {
    private IContainer components;
    private TableLayoutPanel _tlpMain;
    private Button _btnAdd;
    private Button _btnDel;
    private DataGridView _dgv;
    private Button _btnPrevMatrix;
    private NumIntBox _nbxMatrixId;
    private Label _lblOf;
    private Button _btnNextMatrix;
    private ContextMenuStrip _ctx;

    /// <summary>
    /// Many members dereference this without a null check, so SetDataSource must run before the
    /// control is entered or used.
    /// </summary>
    private ITraitStratifiedMatrix _tsMatrix;
    /// <summary>
    /// Zero-based index of the matrix on display; the number box shows it plus one.
    /// </summary>
    private uint _curIndex;
    /// <summary>
    /// Hidden, read-only last column, recreated by ConfigureDgv; each data row's cell in it holds
    /// that row's TraitCombination.
    /// </summary>
    private DataGridViewTextBoxColumn _colRowCombo;
    /// <summary>
    /// Index of the hidden row that holds column combinations. It is never assigned, so it stays 0,
    /// which is where the first Rows.Add after Rows.Clear in UpdateDgvState puts that row.
    /// </summary>
    private readonly Int32 _rowColComboIndex;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The grid fills row 0 across all seven layout columns; prev, number box, counter label, next,
    /// Add and Delete sit along row 1. The placeholder texts here are overwritten by UpdateState.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
      this._tlpMain = new TableLayoutPanel();
      this._btnAdd = new Button();
      this._btnDel = new Button();
      this._dgv = new DataGridView();
      this._btnPrevMatrix = new Button();
      this._nbxMatrixId = new NumIntBox();
      this._lblOf = new Label();
      this._btnNextMatrix = new Button();
      this._ctx = new ContextMenuStrip(this.components);
      this._tlpMain.SuspendLayout();
      ((ISupportInitialize)(this._dgv)).BeginInit();
      this.SuspendLayout();
      //
      // _tlpMain
      //
      this._tlpMain.ColumnCount = 7;
      this._tlpMain.ColumnStyles.Add(new ColumnStyle());
      this._tlpMain.ColumnStyles.Add(new ColumnStyle());
      this._tlpMain.ColumnStyles.Add(new ColumnStyle());
      this._tlpMain.ColumnStyles.Add(new ColumnStyle());
      this._tlpMain.ColumnStyles.Add(new ColumnStyle());
      this._tlpMain.ColumnStyles.Add(new ColumnStyle());
      this._tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this._tlpMain.Controls.Add(this._btnAdd, 4, 1);
      this._tlpMain.Controls.Add(this._btnDel, 5, 1);
      this._tlpMain.Controls.Add(this._dgv, 0, 0);
      this._tlpMain.Controls.Add(this._btnPrevMatrix, 0, 1);
      this._tlpMain.Controls.Add(this._nbxMatrixId, 1, 1);
      this._tlpMain.Controls.Add(this._lblOf, 2, 1);
      this._tlpMain.Controls.Add(this._btnNextMatrix, 3, 1);
      this._tlpMain.Dock = DockStyle.Fill;
      this._tlpMain.Location = new Point(0, 0);
      this._tlpMain.Name = "_tlpMain";
      this._tlpMain.RowCount = 2;
      this._tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this._tlpMain.RowStyles.Add(new RowStyle());
      this._tlpMain.Size = new Size(380, 282);
      this._tlpMain.TabIndex = 1;
      //
      // _btnAdd
      //
      this._btnAdd.Anchor = AnchorStyles.Left;
      this._btnAdd.Location = new Point(184, 256);
      this._btnAdd.Name = "_btnAdd";
      this._btnAdd.Size = new Size(70, 23);
      this._btnAdd.TabIndex = 2;
      this._btnAdd.Text = "Add";
      this._btnAdd.UseVisualStyleBackColor = true;
      this._btnAdd.Click += new EventHandler(this._btnAdd_Click);
      //
      // _btnDel
      //
      this._btnDel.Anchor = AnchorStyles.Left;
      this._btnDel.Location = new Point(260, 256);
      this._btnDel.Name = "_btnDel";
      this._btnDel.Size = new Size(70, 23);
      this._btnDel.TabIndex = 3;
      this._btnDel.Text = "Delete";
      this._btnDel.UseVisualStyleBackColor = true;
      this._btnDel.Click += new EventHandler(this._btnDel_Click);
      //
      // _dgv
      //
      this._dgv.AllowUserToAddRows = false;
      this._dgv.AllowUserToDeleteRows = false;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = SystemColors.Control;
      dataGridViewCellStyle1.Font = new Font("Arial Unicode MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
      dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
      this._dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this._dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
      this._tlpMain.SetColumnSpan(this._dgv, 7);
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = SystemColors.Window;
      dataGridViewCellStyle2.Font = new Font("MS Reference Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
      this._dgv.DefaultCellStyle = dataGridViewCellStyle2;
      this._dgv.Dock = DockStyle.Fill;
      this._dgv.Location = new Point(3, 3);
      this._dgv.Name = "_dgv";
      dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = SystemColors.Control;
      dataGridViewCellStyle3.Font = new Font("Arial Unicode MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
      dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
      this._dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this._dgv.RowHeadersWidth = 100;
      this._dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
      dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
      this._dgv.RowsDefaultCellStyle = dataGridViewCellStyle4;
      this._dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
      this._dgv.Size = new Size(374, 247);
      this._dgv.TabIndex = 0;
      this._dgv.CellValidated += new DataGridViewCellEventHandler(this._dgv_CellValidated);
      this._dgv.CellMouseDown += new DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
      this._dgv.RowsAdded += new DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
      //
      // _btnPrevMatrix
      //
      this._btnPrevMatrix.Anchor = AnchorStyles.Left;
      this._btnPrevMatrix.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
      this._btnPrevMatrix.Location = new Point(3, 256);
      this._btnPrevMatrix.Name = "_btnPrevMatrix";
      this._btnPrevMatrix.Size = new Size(38, 23);
      this._btnPrevMatrix.TabIndex = 8;
      this._btnPrevMatrix.Text = "<";
      this._btnPrevMatrix.UseVisualStyleBackColor = true;
      this._btnPrevMatrix.Click += new EventHandler(this._btnPrevMatrix_Click);
      //
      // _nbxMatrixId
      //
      this._nbxMatrixId.Anchor = AnchorStyles.Left;
      this._nbxMatrixId.Location = new Point(47, 257);
      this._nbxMatrixId.Name = "_nbxMatrixId";
      this._nbxMatrixId.Number = 99999;
      this._nbxMatrixId.Size = new Size(41, 20);
      this._nbxMatrixId.TabIndex = 10;
      this._nbxMatrixId.Text = "99999";
      this._nbxMatrixId.TextAlign = HorizontalAlignment.Center;
      this._nbxMatrixId.Validated += new EventHandler(this._nbxMatrixId_Validated);
      //
      // _lblOf
      //
      this._lblOf.Anchor = AnchorStyles.Left;
      this._lblOf.AutoSize = true;
      this._lblOf.Location = new Point(91, 261);
      this._lblOf.Margin = new Padding(0, 0, 3, 0);
      this._lblOf.Name = "_lblOf";
      this._lblOf.Size = new Size(43, 13);
      this._lblOf.TabIndex = 7;
      this._lblOf.Text = "of 9999";
      this._lblOf.TextAlign = ContentAlignment.MiddleLeft;
      //
      // _btnNextMatrix
      //
      this._btnNextMatrix.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
      this._btnNextMatrix.Location = new Point(140, 256);
      this._btnNextMatrix.Name = "_btnNextMatrix";
      this._btnNextMatrix.Size = new Size(38, 23);
      this._btnNextMatrix.TabIndex = 9;
      this._btnNextMatrix.Text = ">";
      this._btnNextMatrix.UseVisualStyleBackColor = true;
      this._btnNextMatrix.Click += new EventHandler(this._btnNextMatrix_Click);
      //
      // _ctx
      //
      this._ctx.Name = "_ctx";
      this._ctx.Size = new Size(153, 26);
      //
      // TraitStratifiedMatrixEditCtrl
      //
      this.AutoScaleMode = AutoScaleMode.Inherit;
      this.Controls.Add(this._tlpMain);
      this.Name = "TraitStratifiedMatrixEditCtrl";
      this.Size = new Size(380, 282);
      this._tlpMain.ResumeLayout(false);
      this._tlpMain.PerformLayout();
      ((ISupportInitialize)(this._dgv)).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Not serialized by the designer. The getter returns a copy of the row trait names, or an
    /// empty list when no source is set; the setter needs a source and redraws the rows.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<String> RowTraitsOrder
    {
      get
      {
        return _tsMatrix != null ? new List<String>(_tsMatrix.RowTraits) : new List<String>();
      }
      set
      {
        _tsMatrix.SetRowTraitsOrder(value);
        UpdateDgvState();
      }
    }

    public TraitStratifiedMatrixEditCtrl()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Replaces all menu items and attaches the menu to the grid; right-clicks select the clicked
    /// cell first, so item handlers can read it through GetCurrentRowCombination and
    /// GetCurrentColCombination.
    /// </summary>
    public void SetContextMenu(ToolStripItem[] tlsItems)
    {
      _ctx.Items.Clear();
      _ctx.Items.AddRange(tlsItems);
      _dgv.ContextMenuStrip = _ctx;
    }

    /// <summary>
    /// Resets to the first matrix and rebuilds everything; tsMatrix must not be null, because
    /// UpdateState reads its counts.
    /// </summary>
    public void SetDataSource(ITraitStratifiedMatrix tsMatrix)
    {
      _tsMatrix = tsMatrix;
      _curIndex = 0;
      UpdateState();
    }

    public void UpdateState()
    {
      ConfigureDgv(); // deal with changing number of columns
      // Rows are filled only after the columns exist, since each row carries one value per column
      // plus its hidden combination.
      UpdateDgvState();
      UpdateNbxMatrixIdState();
      UpdateMatrixCounter();
    }

    /// <summary>
    /// Refreshes values and error texts only in the row whose hidden combination equals
    /// rowCombination; the Visible check skips the hidden combination column.
    /// </summary>
    public void UpdateDgvRowState(TraitCombination rowCombination)
    {
      foreach (DataGridViewRow dgvRow in _dgv.Rows)
      {
        TraitCombination rowCombo = GetRowTraitCombination(dgvRow);
        if (rowCombo != null && rowCombo.Equals(rowCombination))
        {
          foreach (DataGridViewCell cell in dgvRow.Cells)
          {
            if (cell.OwningColumn.Visible)
            {
              TraitCombination colCombo = GetColTraitCombination(cell.ColumnIndex);
              cell.Value = _tsMatrix.GetValueAsString(_curIndex, rowCombo, colCombo);
              cell.ErrorText = _tsMatrix.IsValidValue(_curIndex, rowCombo, colCombo).Text;
            }
          }
          dgvRow.ErrorText = _tsMatrix.IsValidRow(_curIndex, rowCombo).Text;
        }
      }
    }

    public void SetTopLeftCell(String text)
    {
      _dgv.TopLeftHeaderCell.Value = text;
    }

    public String TopLeftCellFont()
    {
      return _dgv.ColumnHeadersDefaultCellStyle.Font.Name;
    }

    public UInt32 GetCurrentMatrixId()
    {
      return _curIndex;
    }

    /// <summary>
    /// Returns null when no cell is current, or when the current cell is on the hidden
    /// column-combination row or any other hidden row.
    /// </summary>
    public TraitCombination GetCurrentRowCombination()
    {
      TraitCombination comboVal = null;
      if (_dgv.CurrentCell != null && _dgv.CurrentCell.RowIndex >= 0 && _dgv.CurrentCell.RowIndex != _rowColComboIndex && _dgv.CurrentCell.OwningRow.Visible)
      {
        comboVal = GetRowTraitCombination(_dgv.CurrentCell.OwningRow);
      }
      return comboVal;
    }

    /// <summary>
    /// Returns null for the hidden row-combination column or any other hidden column, as well as
    /// when no cell is current.
    /// </summary>
    public TraitCombination GetCurrentColCombination()
    {
      TraitCombination comboVal = null;
      if (_dgv.CurrentCell != null && _dgv.CurrentCell.ColumnIndex >= 0 && _dgv.CurrentCell.ColumnIndex != _colRowCombo.Index && _dgv.CurrentCell.OwningColumn.Visible)
      {
        comboVal = GetColTraitCombination(_dgv.CurrentCell.ColumnIndex);
      }
      return comboVal;
    }

    /// <summary>
    /// With no source it fails and leaves the display alone. Otherwise it imports, then calls
    /// SetDataSource to rebuild columns and rows and return to the first matrix, whatever the
    /// import result.
    /// </summary>
    public MethodResult ImportValues(String fileFullName)
    {
      MethodResult res = new MethodResult(true);
      if (_tsMatrix == null)
      {
        res.SetStatus(MethodResult.FailLevel.Error, "Matrix Data source is null; cannot import data to it.");
        return res;
      }
      res = _tsMatrix.ImportValues(fileFullName);
      this.SetDataSource(_tsMatrix); // update matrix display
      return res;
    }

    public MethodResult ExportValues(String fileFullName)
    {
      MethodResult res = new MethodResult(true);
      if (_tsMatrix == null)
      {
        res.SetStatus(MethodResult.FailLevel.Error, "Matrix Data source is null; cannot export data from it.");
        return res;
      }
      res = _tsMatrix.ExportValues(fileFullName);
      return res;
    }

    #region Internals

    private String DefaultHeaderText(Int32 colNum)
    {
      return String.Format("{0}", colNum);
    }

    private void ConfigureDgv()
    {
      // CellValidated is detached while the columns are cleared and rebuilt, so no validation
      // during the rebuild writes into the matrix.
      _dgv.CellValidated -= _dgv_CellValidated;
      _dgv.Columns.Clear();
      List<DataGridViewColumn> dgvColumns = new List<DataGridViewColumn>();
      // One visible column per matrix column. The hidden combination column is appended after
      // them, so its Index equals NumberOfColumns: with 3 data columns it sits at index 3.
      for (var c = 0; c < _tsMatrix.NumberOfColumns; ++c)
      {
        DataGridViewTextBoxColumn dgvColumn = new DataGridViewTextBoxColumn();
        // Names are just the zero-based position, such as "0"; the visible header text is set
        // later in UpdateDgvState.
        dgvColumn.Name = DefaultHeaderText(c);
        dgvColumn.ValueType = typeof(Object);
        dgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        dgvColumn.MinimumWidth = 60;
        dgvColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

        dgvColumn.FillWeight = 1.0f;

        dgvColumns.Add(dgvColumn);
      }
      _colRowCombo = new DataGridViewTextBoxColumn();
      _colRowCombo.Name = "_colRowCombo";
      _colRowCombo.HeaderText = "TraitCombination";
      _colRowCombo.ValueType = typeof(TraitCombination);
      _colRowCombo.ReadOnly = true;
      _colRowCombo.Visible = false;
      _colRowCombo.SortMode = DataGridViewColumnSortMode.NotSortable;

      _colRowCombo.FillWeight = 1.0f;

      dgvColumns.Add(_colRowCombo);

      _dgv.Columns.AddRange(dgvColumns.ToArray());
      _dgv.CellValidated += new DataGridViewCellEventHandler(_dgv_CellValidated);
    }

    private void UpdateDgvState()
    {
      // Detached for the same reason as in ConfigureDgv: values filled in by code must not be
      // handled as user edits.
      _dgv.CellValidated -= _dgv_CellValidated;
      _dgv.Rows.Clear();
      // With no matrices the grid keeps its columns but has no rows.
      if (_tsMatrix.NumberOfMatrices < 1)
      {
        // skip it
        return;
      }
      // RowsAdded skips this row, because its combination cell is still empty when the event
      // fires.
      _dgv.Rows.Add(); // hidden-readonly row for col combinations
      _dgv.Rows[_rowColComboIndex].ReadOnly = true;
      _dgv.Rows[_rowColComboIndex].Visible = false;
      Int32 col = 0;
      // Column i gets the i-th column combination, so ColCombinations must not have more entries
      // than NumberOfColumns.
      foreach (TraitCombination combo in _tsMatrix.ColCombinations)
      {
        _dgv.Columns[col].HeaderText = combo.GetCombinationText(true, _tsMatrix.PopTraits);
        _dgv[col, _rowColComboIndex].Value = combo;
        ++col;
      }
      foreach (TraitCombination combo in _tsMatrix.RowCombinations)
      {
        List<Object> row = new List<object>();
        foreach (TraitCombination c in _tsMatrix.ColCombinations)
        {
          row.Add(_tsMatrix.GetValueAsString(_curIndex, combo, c));
        }
        // The last value lands in the hidden combination column, which RowsAdded and the edit
        // handlers read back.
        row.Add(combo);
        GridRows.Add(_dgv, row.ToArray());
      }
      _dgv.CellValidated += new DataGridViewCellEventHandler(_dgv_CellValidated);
    }

    private void UpdateNbxMatrixIdState()
    {
      UInt32 numMatrices = _tsMatrix.NumberOfMatrices;
      // Shows 0 when there are no matrices; otherwise index 2, for example, shows as 3.
      _nbxMatrixId.Number = numMatrices > 0 ? (Int32)_curIndex + 1 : 0;
    }

    private void UpdateMatrixCounter()
    {
      UInt32 numMatrices = _tsMatrix.NumberOfMatrices;
      _lblOf.Text = String.Format("of {0}", numMatrices);
    }

    /// <summary>
    /// Returns null for a null row and for the hidden column-combination row, whose cell in the
    /// combination column is never set.
    /// </summary>
    private TraitCombination GetRowTraitCombination(DataGridViewRow dgvRow)
    {
      TraitCombination comboVal = null;
      if (dgvRow != null)
      {
        Object value = dgvRow.Cells[_colRowCombo.Index].Value;
        if (value != null)
        {
          comboVal = (TraitCombination)value;
        }
      }
      return comboVal;
    }

    /// <summary>
    /// Returns null for an index out of range or a hidden column; this is how the hidden
    /// combination column is filtered out.
    /// </summary>
    private TraitCombination GetColTraitCombination(Int32 columnIndex)
    {
      TraitCombination comboVal = null;
      if (columnIndex >= 0 && columnIndex < _dgv.Columns.Count)
      {
        if (_dgv.Columns[columnIndex].Visible)
        {
          Object value = _dgv[columnIndex, _rowColComboIndex].Value;
          if (value != null)
          {
            comboVal = (TraitCombination)value;
          }
        }
      }
      return comboVal;
    }
    #endregion Internals

    #region Event handlers

    /// <summary>
    /// Accepts only 1 to NumberOfMatrices. With 3 matrices, typing 5 leaves the index unchanged and
    /// the box is reset to the current number; the grid is redrawn only when the index changed.
    /// </summary>
    private void _nbxMatrixId_Validated(object sender, EventArgs e)
    {
      UInt32 oldMatrixId = _curIndex;
      if (_nbxMatrixId.Number > 0 && _nbxMatrixId.Number <= _tsMatrix.NumberOfMatrices)
      {
        _curIndex = (UInt32)_nbxMatrixId.Number - 1;
      }
      UpdateNbxMatrixIdState();
      if (oldMatrixId != _curIndex)
      {
        UpdateDgvState();
      }
    }

    private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
    {
      if (_tsMatrix == null)
        return;

      for (int i = 0; i < e.RowCount; i++)
      {
        Int32 rowNum = e.RowIndex + i;
        DataGridViewRow dgvRow = _dgv.Rows[rowNum];
        // Skips the hidden column-combination row once it is configured, along with any other
        // read-only or hidden row.
        if (dgvRow.ReadOnly || dgvRow.Visible == false)
          continue;

        TraitCombination rowCombination = GetRowTraitCombination(dgvRow);
        if (rowCombination != null)
        {
          dgvRow.HeaderCell.Value = rowCombination.GetCombinationText(true, _tsMatrix.PopTraits);

          // The hidden combination column has no column combination and is skipped; the matrix
          // cannot name a null column in its message.
          foreach (DataGridViewCell cell in dgvRow.Cells)
          {
            TraitCombination colCombination = GetColTraitCombination(cell.OwningColumn.Index);
            if (colCombination == null)
              continue;
            cell.ErrorText = _tsMatrix.IsValidValue(_curIndex, rowCombination, colCombination).Text;
          }
          dgvRow.ErrorText = _tsMatrix.IsValidRow(_curIndex, rowCombination).Text;
        }
      }
    }

    private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
    {
      // Nothing is stored when no matrix is on display or the matrix has no rows or columns.
      if (_curIndex < 0 || _curIndex >= _tsMatrix.NumberOfMatrices)
        return;
      if (_tsMatrix.NumberOfRows < 1 || _tsMatrix.NumberOfColumns < 1)
        return;

      Int32 rowNum = e.RowIndex;
      Int32 colNum = e.ColumnIndex;
      // An empty cell is validated as an empty string. The edited text is read, since Mono raises
      // this event before the edit is committed.
      String value = _dgv[colNum, rowNum].EditedFormattedValue == null ? "" : _dgv[colNum, rowNum].EditedFormattedValue.ToString();
      MethodResult valueValidity = _tsMatrix.IsStringValidAsValue(value);
      TraitCombination rowCombination = GetRowTraitCombination(_dgv.Rows[rowNum]);
      TraitCombination colCombination = GetColTraitCombination(colNum);
      // The MethodResult is tested as a bool: valid text is stored, and invalid text is dropped so
      // the cell shows the stored value again.
      if (valueValidity)
      {
        _tsMatrix.SetValueFromString(_curIndex, rowCombination, colCombination, value);
      }
      else
      {
        _dgv[colNum, rowNum].Value = _tsMatrix.GetValueAsString(_curIndex, rowCombination, colCombination);
      }

      // Error texts are refreshed in both cases, because a stored value can also change the
      // validity of the whole row.
      _dgv[colNum, rowNum].ErrorText = _tsMatrix.IsValidValue(_curIndex, rowCombination, colCombination).Text;
      _dgv.Rows[rowNum].ErrorText = _tsMatrix.IsValidRow(_curIndex, rowCombination).Text;
    }

    private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      // select on R-click
      if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
      {
        _dgv.ClearSelection();
        _dgv[e.ColumnIndex, e.RowIndex].Selected = true;
        // Setting CurrentCell makes the right-clicked cell the one the GetCurrent methods read
        // when a context menu item runs.
        _dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
      }
    }

    /// <summary>
    /// Stops at the first matrix; the counter label is left alone because the number of matrices
    /// does not change.
    /// </summary>
    private void _btnPrevMatrix_Click(object sender, EventArgs e)
    {
      if (_curIndex > 0)
      {
        --_curIndex;
        UpdateDgvState();
        UpdateNbxMatrixIdState();
      }
    }

    private void _btnNextMatrix_Click(object sender, EventArgs e)
    {
      // Clamps at the last matrix. With 3 matrices at index 2, the index goes to 3 and back to 2;
      // with none it stays 0.
      UInt32 numMatrices = _tsMatrix.NumberOfMatrices;
      if (numMatrices < 1)
      {
        _curIndex = 0;
      }
      else
      {
        ++_curIndex;
        if (_curIndex >= numMatrices)
        {
          _curIndex = numMatrices - 1;
        }
      }
      UpdateDgvState();
      UpdateNbxMatrixIdState();
    }

    /// <summary>
    /// Appends a matrix and shows it; the size warnings appear only after the new matrix is already
    /// displayed.
    /// </summary>
    private void _btnAdd_Click(object sender, EventArgs e)
    {
      _tsMatrix.AddMatrix();
      _curIndex = _tsMatrix.NumberOfMatrices - 1;
      UpdateDgvState();
      UpdateNbxMatrixIdState();
      UpdateMatrixCounter();

      if (_tsMatrix.NumberOfColumns > _tsMatrix.MaxColumns) {
        MessageBox.Show("Too many columns to display", "Table Error", MessageBoxButtons.OK);
      }
      if (_tsMatrix.NumberOfRows > _tsMatrix.MaxRows) {
        MessageBox.Show("Too many rows to display", "Table Error", MessageBoxButtons.OK);
      }
    }

    private void _btnDel_Click(object sender, EventArgs e)
    {
      // After removal the index stays put and shows the matrix that followed, unless the removed
      // one was last. Deleting index 2 of 3 leaves 2 matrices and moves to index 1.
      UInt32 oldIndex = _curIndex;
      _tsMatrix.RemoveMatrix(_curIndex);
      if (_tsMatrix.NumberOfMatrices < 1)
      {
        _curIndex = 0;
      }
      else if (oldIndex >= _tsMatrix.NumberOfMatrices)
      {
        _curIndex = _tsMatrix.NumberOfMatrices - 1;
      }
      else
      {
        _curIndex = oldIndex;
      }
      UpdateDgvState();
      UpdateNbxMatrixIdState();
      UpdateMatrixCounter();
    }

    protected override void OnEnter(EventArgs e)
    {
      // Requires SetDataSource to have been called before the control gets focus. Mono raises
      // Enter again when a child is selected here, so a child already active is not reselected.
      if (_tsMatrix.NumberOfMatrices > 0)
      {
        if (ActiveControl != _dgv && !_dgv.Contains(ActiveControl))
          _dgv.Select();    // put focus on matrix values
      }
      else
      {
        if (ActiveControl != _btnAdd)
          _btnAdd.Select(); // no matrix values, so put focus on add btn
      }
      base.OnEnter(e);
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      base.OnEnabledChanged(e);
    }

    #endregion Event handlers
  }
}
