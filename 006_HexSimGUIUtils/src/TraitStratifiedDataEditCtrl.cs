/*
 * A WinForms user control that edits a set of matrices ("flipbook") held by an
 * ITraitStratifiedData source, showing one matrix at a time in a grid whose rows are trait
 * combinations. SetDataSource stores the source, resets to the first matrix and calls UpdateState,
 * which builds the columns (ConfigureDgv), fills the rows (UpdateDgvState), and refreshes the
 * matrix number box and "of N" label. Adding rows raises RowsAdded, which sets the row headers,
 * error text and annotations. A user edit comes back through CellValidated, which writes valid
 * text into the source for the current matrix. _curIndex is the state all these share, and most
 * members read _tsData without a null check, so a data source must be set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUIUtils
{
    /// <summary>
    /// Grid columns are laid out as the data columns 0..NumberOfColumns-1 first, then one
    /// annotation column, then one hidden column holding each row's TraitCombination; grid column
    /// indexes for data cells therefore equal data column numbers.
    /// </summary>
    public class TraitStratifiedDataEditCtrl : UserControl
    {
        /// <summary>
        /// Computes the annotation text for a row from its trait combination; the result fills the
        /// annotation column.
        /// </summary>
        public delegate string AnnotationValueDelegate(TraitCombination rowTc);

        /// <summary>
        /// Owns the context menu, so Dispose releases it with the control.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel _tlpMain;
        private Button _btnAdd;
        private Button _btnDel;
        private DataGridView _dgv;
        private Label _lblOf;
        private Button _btnPrevMatrix;
        private Button _btnNextMatrix;
        private NumIntBox _nbxMatrixId;
        private ContextMenuStrip _ctx;

        /// <summary>
        /// Null until SetDataSource; most members dereference it directly.
        /// </summary>
        private ITraitStratifiedData _tsData;
        /// <summary>
        /// Zero-based index of the matrix shown; the navigation handlers keep it in
        /// 0..NumberOfMatrices-1, or at 0 when there are no matrices.
        /// </summary>
        private uint _curIndex = 0;
        private string _annotationHeaderText;

        /// <summary>
        /// Both trailing columns are recreated on every ConfigureDgv, so these fields always point
        /// at the columns of the current grid.
        /// </summary>
        private DataGridViewTextBoxColumn _colAnnotation;
        private DataGridViewTextBoxColumn _colRowCombo;
        /// <summary>
        /// Header overrides by column number, kept outside the grid so they survive the column
        /// rebuild in ConfigureDgv.
        /// </summary>
        private Dictionary<int, string> _colHeaderText;
        /// <summary>
        /// Back colour overrides by column number, reapplied each time ConfigureDgv rebuilds the
        /// columns.
        /// </summary>
        private Dictionary<int, Color> _colColor;
        private AnnotationValueDelegate _annotationValue;

        protected override void Dispose(bool disposing) 
        {
            if (disposing && this.components != null) this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid spans all seven layout columns of row 0; row 1 holds previous, matrix number,
        /// "of" label, next, Add and Delete, and the last column takes the remaining width. The
        /// initial "99999" and "of 9999" texts are replaced once UpdateState runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this._btnAdd = new System.Windows.Forms.Button();
            this._btnDel = new System.Windows.Forms.Button();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._btnPrevMatrix = new System.Windows.Forms.Button();
            this._nbxMatrixId = new NumIntBox();
            this._lblOf = new System.Windows.Forms.Label();
            this._btnNextMatrix = new System.Windows.Forms.Button();
            this._ctx = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _tlpMain
            // 
            this._tlpMain.ColumnCount = 7;
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Controls.Add(this._btnAdd, 4, 1);
            this._tlpMain.Controls.Add(this._btnDel, 5, 1);
            this._tlpMain.Controls.Add(this._dgv, 0, 0);
            this._tlpMain.Controls.Add(this._btnPrevMatrix, 0, 1);
            this._tlpMain.Controls.Add(this._nbxMatrixId, 1, 1);
            this._tlpMain.Controls.Add(this._lblOf, 2, 1);
            this._tlpMain.Controls.Add(this._btnNextMatrix, 3, 1);
            this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpMain.Location = new System.Drawing.Point(0, 0);
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 2;
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.Size = new System.Drawing.Size(380, 282);
            this._tlpMain.TabIndex = 0;
            // 
            // _btnAdd
            // 
            this._btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnAdd.Location = new System.Drawing.Point(184, 256);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(70, 23);
            this._btnAdd.TabIndex = 2;
            this._btnAdd.Text = "Add";
            this._btnAdd.UseVisualStyleBackColor = true;
            this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
            // 
            // _btnDel
            // 
            this._btnDel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnDel.Location = new System.Drawing.Point(260, 256);
            this._btnDel.Name = "_btnDel";
            this._btnDel.Size = new System.Drawing.Size(70, 23);
            this._btnDel.TabIndex = 3;
            this._btnDel.Text = "Delete";
            this._btnDel.UseVisualStyleBackColor = true;
            this._btnDel.Click += new System.EventHandler(this._btnDel_Click);
            //
            // _dgv
            //
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this._tlpMain.SetColumnSpan(this._dgv, 7);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS Reference Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dgv.DefaultCellStyle = dataGridViewCellStyle2;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(3, 3);
            this._dgv.Name = "_dgv";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._dgv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            this._dgv.RowHeadersWidth = 100;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this._dgv.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(374, 247);
            this._dgv.TabIndex = 0;
            this._dgv.CellValidated += new DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.CellMouseDown += new DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.RowsAdded += new DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
            //
            // _btnPrevMatrix
            //
            this._btnPrevMatrix.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnPrevMatrix.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, 0);
            this._btnPrevMatrix.Location = new System.Drawing.Point(3, 256);
            this._btnPrevMatrix.Name = "_btnPrevMatrix";
            this._btnPrevMatrix.Size = new System.Drawing.Size(38, 23);
            this._btnPrevMatrix.TabIndex = 8;
            this._btnPrevMatrix.Text = "<";
            this._btnPrevMatrix.UseVisualStyleBackColor = true;
            this._btnPrevMatrix.Click += new System.EventHandler(this._btnPrevMatrix_Click);
            //
            // _nbxMatrixId
            //
            this._nbxMatrixId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxMatrixId.Location = new System.Drawing.Point(47, 257);
            this._nbxMatrixId.Name = "_nbxMatrixId";
            this._nbxMatrixId.Number = 99999;
            this._nbxMatrixId.Size = new System.Drawing.Size(41, 20);
            this._nbxMatrixId.TabIndex = 10;
            this._nbxMatrixId.Text = "99999";
            this._nbxMatrixId.TextAlign = HorizontalAlignment.Center;
            this._nbxMatrixId.Validated += new EventHandler(this._nbxMatrixId_Validated);
            //
            // _lblOf
            //
            this._lblOf.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblOf.AutoSize = true;
            this._lblOf.Location = new System.Drawing.Point(91, 261);
            this._lblOf.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this._lblOf.Name = "_lblOf";
            this._lblOf.Size = new System.Drawing.Size(43, 13);
            this._lblOf.TabIndex = 7;
            this._lblOf.Text = "of 9999";
            this._lblOf.TextAlign = ContentAlignment.MiddleLeft;
            //
            // _btnNextMatrix
            //
            this._btnNextMatrix.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, 0);
            this._btnNextMatrix.Location = new System.Drawing.Point(140, 256);
            this._btnNextMatrix.Name = "_btnNextMatrix";
            this._btnNextMatrix.Size = new System.Drawing.Size(38, 23);
            this._btnNextMatrix.TabIndex = 9;
            this._btnNextMatrix.Text = ">";
            this._btnNextMatrix.UseVisualStyleBackColor = true;
            this._btnNextMatrix.Click += new System.EventHandler(this._btnNextMatrix_Click);
            // _ctx
            this._ctx.Name = "_ctx";
            this._ctx.Size = new System.Drawing.Size(153, 26);
            // 
            // TraitStratifiedDataEditCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlpMain);
            this.Name = "TraitStratifiedDataEditCtrl";
            this.Size = new System.Drawing.Size(380, 282);
            this._tlpMain.ResumeLayout(false);
            this._tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #region properties and methods

        /// <summary>
        /// Hidden from designer serialization because it reads the data source at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> RowTraitsOrder 
        {
            get
            {
                if (null != _tsData)
                {
                    // Returns a new list, so changing it does not reorder the source; assign the
                    // property to do that.
                    return new List<string>(_tsData.RowTraits);
                }
                return new List<string>();
            }
            set
            {
                // Requires a data source; rows are rebuilt to the new order, while the columns
                // stay as they are.
                _tsData.SetRowTraitsOrder(value);
                UpdateDgvState();
            }
        }

        /// <summary>
        /// Write-only; the annotation column's visibility is fixed when ConfigureDgv runs, so set
        /// this before SetDataSource or call UpdateState after.
        /// </summary>
        public AnnotationValueDelegate AnnotationValue
        {
            set 
            {
                _annotationValue = value;
            }
        }

        public TraitStratifiedDataEditCtrl() : base()
        {
            this.InitializeComponent();
            _annotationHeaderText = "Annotation";
            _colHeaderText = new Dictionary<int, string>();
            _colColor = new Dictionary<int, Color>();
        }

        /// <summary>
        /// Replaces all menu items and attaches the menu to the grid.
        /// </summary>
        public void SetContextMenu(ToolStripItem[] tlsItems)
        {
            _ctx.Items.Clear();
            _ctx.Items.AddRange(tlsItems);
            _dgv.ContextMenuStrip = _ctx;
            // Removing before adding keeps repeated calls from attaching the Opening handler more
            // than once.
            _ctx.Opening -= _ctx_Opening;
            _ctx.Opening += new System.ComponentModel.CancelEventHandler(_ctx_Opening);
        }

        void _ctx_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        public void SetDataSource(ITraitStratifiedData tsData)
        {
            _tsData = tsData;
            // A new source always starts at its first matrix.
            _curIndex = 0;
            UpdateState();
        }

        // call this from those outside of the control if something external about the data source has changed
        public void UpdateState()
        {
            // Columns must exist before rows: UpdateDgvState returns early on a grid with no
            // columns, and reading a row's combination needs _colRowCombo.
            ConfigureDgv();
            UpdateDgvState();
            UpdateNbxMatrixIdState();
            UpdateMatrixCounter();
        }

        /// <summary>
        /// Refreshes, from the current matrix, every row whose stored combination Equals the given
        /// one: cell values, cell and row error text, and annotation.
        /// </summary>
        public void UpdateDgvRowState(TraitCombination rowCombination)
        {
            foreach (DataGridViewRow row in _dgv.Rows)
            {
                TraitCombination rtc = GetRowTraitCombination(row);
                if (null != rtc && rtc.Equals(rowCombination))
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (IsDataCell(cell))
                        {
                            // Valid as a data column number because data columns sit at the grid's
                            // first indexes.
                            uint c = (uint)cell.ColumnIndex;
                            cell.Value = _tsData.GetValueAsString(_curIndex, rtc, c);
                            cell.ErrorText = _tsData.IsValidValue(_curIndex, rtc, c).Text;
                        }
                    }
                    row.ErrorText = _tsData.IsValidRow(_curIndex, rtc).Text;
                    SetAnnotationText(row);
                }
            }
        }

        /// <summary>
        /// Refreshes one data column in every row; a colId at or past a row's cell count is
        /// ignored, and annotations are not recomputed here.
        /// </summary>
        public void UpdateDgvColState(uint colId)
        {
            foreach (DataGridViewRow row in _dgv.Rows)    // Rows is a DataGridViewRowCollection
            {
                TraitCombination rtc = GetRowTraitCombination(row);
                if (null != rtc && colId < row.Cells.Count)
                {
                    DataGridViewCell cell = row.Cells[(int)colId];
                    if (IsDataCell(cell))   // skip over, eg, anotation columns
                    {
                        cell.Value = _tsData.GetValueAsString(_curIndex, rtc, colId);
                        cell.ErrorText = _tsData.IsValidValue(_curIndex, rtc, colId).Text;
                    }
                    row.ErrorText = _tsData.IsValidRow(_curIndex, rtc).Text;
                }
            }
        }

        public void SetTopLeftCell(string text)
        {
            // The header cell at the corner above the row headers.
            _dgv.TopLeftHeaderCell.Value = text;
        }

        public string TopLeftCellFont()
        {
            // Returns the column header font name, "Arial Unicode MS" as set in
            // InitializeComponent unless changed.
            return _dgv.ColumnHeadersDefaultCellStyle.Font.Name;
        }

        /// <summary>
        /// Stores the override and, if the grid already has that column, applies it at once;
        /// otherwise the next ConfigureDgv applies it.
        /// </summary>
        public void SetColHeaderText(int colNum, string text)
        {
            if (_colHeaderText.ContainsKey(colNum))
            {
                _colHeaderText[colNum] = text;
            }
            else
            {
                _colHeaderText.Add(colNum, text);
            }
            if (colNum < _dgv.ColumnCount)
            {
                _dgv.Columns[colNum].HeaderText = text;
            }

        }

        /// <summary>
        /// Takes effect only when ConfigureDgv next creates the annotation column.
        /// </summary>
        public void SetAnnotationHeaderText(string text)
        {
            _annotationHeaderText = text;
        }

        /// <summary>
        /// Stores the colour and applies it now if the column exists; ConfigureDgv reapplies stored
        /// colours on rebuild.
        /// </summary>
        public void SetColumnColor(int colNum, Color aColor)
        {
            if (_colColor.ContainsKey(colNum))
            {
                _colColor[colNum] = aColor;
            }
            else
            {
                _colColor.Add(colNum, aColor);
            }
            if (colNum < _dgv.ColumnCount && _dgv.Columns[colNum].DefaultCellStyle.BackColor != aColor)
            {
                _dgv.Columns[colNum].DefaultCellStyle.BackColor = aColor;
            }
        }

        /// <summary>
        /// Only the stored overrides are cleared; headers already on the grid keep their text until
        /// ConfigureDgv rebuilds the columns.
        /// </summary>
        public void ClearColHeaders()
        {
            _colHeaderText.Clear();
        }

        public void ClearColColors()
        {
            _colColor.Clear();
            // Every column, the annotation column included, takes the grid's default back colour
            // until the next rebuild restores Aquamarine there.
            foreach (DataGridViewColumn col in _dgv.Columns)
            {
                col.DefaultCellStyle.BackColor = _dgv.DefaultCellStyle.BackColor;
            }
        }

        public uint GetCurrentMatrixId()
        {
            // Zero-based, one less than the number shown in the matrix box.
            return _curIndex;
        }

        // returns null if no row/combination corresponds to the cell
        public TraitCombination GetCurrentRowCombination()
        {
            TraitCombination tc = null;
            // RowIndex >= 0 excludes header cells; hidden rows also yield null.
            if (null != _dgv.CurrentCell && _dgv.CurrentCell.RowIndex >= 0 &&_dgv.CurrentCell.OwningRow.Visible)
            {
                tc = GetRowTraitCombination(_dgv.CurrentCell.OwningRow);
            }
            return tc;
        }

        // returns -1 if no cell is the current cell or no cell/column corresponds to this event
        public int GetCurrentColIndex()
        {
            int colId = -1;
            // Excludes the hidden combination column, but the annotation column passes when
            // visible, so callers may get index NumberOfColumns.
            if (null != _dgv.CurrentCell && _dgv.CurrentCell.ColumnIndex >= 0 && _dgv.CurrentCell.ColumnIndex != this._colRowCombo.Index && _dgv.CurrentCell.OwningColumn.Visible)
            {
                colId = _dgv.CurrentCell.ColumnIndex;
            }
            return colId;
        }

        public MethodResult ImportValues(string fileFullName)
        {
            MethodResult mr = new MethodResult(true);
            if (null == _tsData)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, "Matrix Data source is null; cannot import data to it.");
                return mr;
            }
            // Returns the source's own result in place of the one built above.
            mr = _tsData.ImportValues(fileFullName);
            // Rebuilds the whole grid and returns to the first matrix, whatever the import result.
            SetDataSource(_tsData);
            return mr;
        }

        public MethodResult ExportValues(string fileFullName)
        {
            MethodResult mr = new MethodResult(true);
            if (null == _tsData)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, "Matrix Data source is null; cannot export data from it.");
                return mr;
            }
            // Only reads the source; the grid is left as it is.
            mr = _tsData.ExportValues(fileFullName);
            return mr;
        }


        #endregion

        private string DefaultHeaderText(int colNum)
        {
            // Column 3 gives "3"; used as the column Name and as the header when no override
            // exists.
            return String.Format("{0}", colNum);
        }

        private void ConfigureDgv()
        {
            // Detached so that clearing columns is not taken as user edits; it is reattached at
            // the end.
            _dgv.CellValidated -= this._dgv_CellValidated;
            _dgv.Columns.Clear();
            // With too many columns the grid is left with none, and UpdateDgvState then adds no
            // rows.
            if (_tsData.NumberOfColumns > _tsData.MaxColumns)
            {
                return;
            }
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            for (int colNum = 0; colNum < (int)_tsData.NumberOfColumns; colNum++ )
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = DefaultHeaderText(colNum);
                col.HeaderText = _colHeaderText.ContainsKey(colNum) ? _colHeaderText[colNum] : col.Name;
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                col.MinimumWidth = 60;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                // Example: with 3 data columns, columns 0 to 2 hold data, the annotation is index
                // 3 and the combination is index 4.
                if (_colColor.ContainsKey(colNum) && col.DefaultCellStyle.BackColor != _colColor[colNum])
                {
                    col.DefaultCellStyle.BackColor = _colColor[colNum];
                }
                col.FillWeight = 1;
                columns.Add(col);
            }
            _colAnnotation = new DataGridViewTextBoxColumn();
            _colAnnotation.Name = "_colAnnotation";
            _colAnnotation.HeaderText = _annotationHeaderText;
            _colAnnotation.ValueType = typeof(string);
            // Shown only when an annotation delegate was set before this call.
            _colAnnotation.Visible = null != _annotationValue;
            _colAnnotation.SortMode = DataGridViewColumnSortMode.NotSortable;
            _colAnnotation.ReadOnly = true;
            // Marks the read-only annotation column apart from editable data.
            _colAnnotation.DefaultCellStyle.BackColor = Color.Aquamarine;
            _colAnnotation.FillWeight = 1;
            columns.Add(_colAnnotation);
            // the TraitCombination is stored here for convenience; it requires elements of the table be aware of potentially multiple Trait sets!!
            _colRowCombo = new DataGridViewTextBoxColumn();
            _colRowCombo.Name = "_colRowCombo";
            _colRowCombo.HeaderText = "TraitCombination";
            // The row's TraitCombination object is stored as the cell value, which
            // GetRowTraitCombination casts back.
            _colRowCombo.ValueType = typeof(TraitCombination);
            _colRowCombo.Visible = false;
            _colRowCombo.SortMode = DataGridViewColumnSortMode.NotSortable;
            _colRowCombo.FillWeight = 1;
            columns.Add(_colRowCombo);
            _dgv.Columns.AddRange(columns.ToArray());
            _dgv.CellValidated += this._dgv_CellValidated;
        }

        /// <summary>
        /// Rebuilds every row from the current matrix; each row's values follow column order: data
        /// strings, annotation, then the combination.
        /// </summary>
        private void UpdateDgvState()
        {
            // Detached so filling cells is not written back to the source as an edit.
            _dgv.CellValidated -= this._dgv_CellValidated;
            _dgv.Rows.Clear();
            // No matrices or no columns leaves an empty grid.
            if (_tsData.NumberOfMatrices < 1 || _dgv.Columns.Count < 1)
            {
                return;
            }
            foreach (TraitCombination rtc in _tsData.RowCombinations)
            {
                List<object> values = new List<object>();
                for (uint col = 0; col < _tsData.NumberOfColumns; col++ )
                {
                    values.Add(_tsData.GetValueAsString(_curIndex, rtc, col));
                }
                string annote = (null == _annotationValue) ? "" : _annotationValue(rtc); 
                values.Add(annote);
                values.Add(rtc);
                // Adding rows raises RowsAdded, which sets each row's header, error text and
                // annotation.
                GridRows.Add(_dgv, values.ToArray());
            }
            _dgv.CellValidated += this._dgv_CellValidated;
        }

        private void UpdateNbxMatrixIdState()
        {
            uint numMatrices = _tsData.NumberOfMatrices;
            // One-based for display: _curIndex 2 shows 3; an empty source shows 0.
            _nbxMatrixId.Number = numMatrices > 0 ? (int) _curIndex + 1 : 0; 
        }

        private void UpdateMatrixCounter()
        {
            uint numMatrices = _tsData.NumberOfMatrices;
            // Shows the total, e.g. "of 5".
            _lblOf.Text = "of " + numMatrices.ToString();
        }

        /// <summary>
        /// Returns null for a null row or an empty combination cell.
        /// </summary>
        private TraitCombination GetRowTraitCombination(DataGridViewRow dgvRow)
        {
            TraitCombination rtc = null;
            if (null != dgvRow)
            {
                object o = dgvRow.Cells[this._colRowCombo.Index].Value;
                if (null != o)
                {
                    rtc = (TraitCombination)o;
                }
            }
            return rtc;
        }

        private void SetAnnotationText(DataGridViewRow dgvRow)
        {
            if (null != _annotationValue)
            {
                TraitCombination tc = GetRowTraitCombination(dgvRow);
                // Addressed by column Name, which stays "_colAnnotation" across rebuilds.
                dgvRow.Cells[_colAnnotation.Name].Value = _annotationValue(tc);
            }
        }

        // if the dgvCell belongs to the annotation, row-combo, or other non-data column, then returns false; otherwise, returns true
        private bool IsDataCell(DataGridViewCell dgvCell)
        {
            // Compares column objects, so it works with the columns ConfigureDgv created last.
            return (dgvCell.OwningColumn != this._colAnnotation && dgvCell.OwningColumn != this._colRowCombo);
        }

        /// <summary>
        /// Accepts 1..NumberOfMatrices; any other number leaves _curIndex alone and the box is
        /// rewritten to the current one, e.g. typing 7 with 5 matrices reverts the box.
        /// </summary>
        private void _nbxMatrixId_Validated(object sender, EventArgs e)
        {
            uint oldCurIndex = _curIndex;
            if (this._nbxMatrixId.Number > 0 && this._nbxMatrixId.Number <= _tsData.NumberOfMatrices)
            {
                _curIndex = (uint)(this._nbxMatrixId.Number - 1);
            }
            UpdateNbxMatrixIdState();
            // Rows are rebuilt only when the shown matrix actually changed.
            if (oldCurIndex != _curIndex)
            {
                UpdateDgvState();
            }
        }

        /// <summary>
        /// Runs for rows added by UpdateDgvState; rows added while no source is set are left alone.
        /// </summary>
        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (null == _tsData)
            {
                return;
            }
            for (int r = 0; r < e.RowCount; r++)
            {
                int ri = e.RowIndex + r;
                DataGridViewRow row = _dgv.Rows[ri];
                // Read-only or hidden rows get no header or error text.
                if (row.ReadOnly || !row.Visible)
                {
                    continue;
                }
                TraitCombination rtc = GetRowTraitCombination(row);
                if (null != rtc)
                {
                    // The row header shows the combination text built against the source's
                    // population traits.
                    row.HeaderCell.Value = rtc.GetCombinationText(true, _tsData.PopTraits);
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (!IsDataCell(cell))
                        {
                            continue;
                        }
                        uint c = (uint)cell.OwningColumn.Index;
                        // Sets error text only; values were already supplied when the row was
                        // added.
                        cell.ErrorText = _tsData.IsValidValue(_curIndex, rtc, c).Text;
                    }
                    row.ErrorText = _tsData.IsValidRow(_curIndex, rtc).Text;
                    SetAnnotationText(row);
                }
            }
        }

        // handles the _dgv CellValidated event, which actually enters the data into the table
        private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // No current matrix exists, e.g. after every matrix was removed.
            if (_curIndex < 0 || _curIndex >= _tsData.NumberOfMatrices)
            {
                return;
            }
            if (_tsData.NumberOfRows < 1 || _tsData.NumberOfColumns < 1)
            {
                return;
            }
            // _dgv[c, r] indexes by column first, then row.
            int r = e.RowIndex, c = e.ColumnIndex;
            if (IsDataCell(_dgv[c, r]))
            {
                // The edited text, since Mono raises this event before the edit is committed.
                string v = (null == _dgv[c, r].EditedFormattedValue) ? "" : _dgv[c, r].EditedFormattedValue.ToString();
                // Text the source accepts is stored; otherwise the cell text reverts to the value
                // still stored.
                bool asValid = (bool)_tsData.IsStringValidAsValue(v);
                TraitCombination rtc = GetRowTraitCombination(_dgv.Rows[r]);
                if (asValid)
                {
                    _tsData.SetValueFromString(_curIndex, rtc, (uint)c, v);
                }
                else
                {
                    _dgv[c, r].Value = _tsData.GetValueAsString(_curIndex, rtc, (uint)c);
                }
                // Error texts are computed after the write or revert, so they reflect the stored
                // value.
                _dgv[c, r].ErrorText = _tsData.IsValidValue(_curIndex, rtc, (uint)c).Text;
                _dgv.Rows[r].ErrorText = _tsData.IsValidRow(_curIndex, rtc).Text;
            }
            // Recomputed for any validated cell, since a changed value may change the annotation.
            SetAnnotationText(_dgv.Rows[r]);
        }

        /// <summary>
        /// A right click selects the clicked cell and makes it current, so context menu items see
        /// it through GetCurrentRowCombination and GetCurrentColIndex; header cells (index -1) are
        /// skipped.
        /// </summary>
        void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                _dgv.ClearSelection();
                _dgv[e.ColumnIndex, e.RowIndex].Selected = true;
                _dgv.CurrentCell = _dgv[e.ColumnIndex, e.RowIndex];
            }
        }

        // change to the previous matrix in the flipbook
        private void _btnPrevMatrix_Click(object sender, EventArgs e)
        {
            // Stops at the first matrix; the count is unchanged, so the "of N" label is not
            // updated.
            if (_curIndex > 0)
            {
                _curIndex -= 1;
                UpdateDgvState();
                UpdateNbxMatrixIdState();
            }
        }

        // change to the next matrix in the flipbook 
        private void _btnNextMatrix_Click(object sender, EventArgs e)
        {
            // Clamps at the last matrix: with 4 matrices at index 3 it stays at 3, though the grid
            // is still rebuilt.
            uint numMatrices = _tsData.NumberOfMatrices;
            if (numMatrices < 1)
            {
                _curIndex = 0;
            }
            else
            {
                _curIndex++;
                if (_curIndex >= numMatrices)
                {
                    _curIndex = numMatrices - 1;
                }
            }
            UpdateDgvState();
            UpdateNbxMatrixIdState();
        }

        // Add a new matrix to the flipbook, increment the flipbook size
        private void _btnAdd_Click(object sender, EventArgs e)
        {
            // The new matrix is shown, and the counter is updated because the count grew.
            _tsData.AddMatrix();
            _curIndex = _tsData.NumberOfMatrices - 1;  // new matrix is last, so show the user the new matrix.
            UpdateDgvState();
            UpdateNbxMatrixIdState();
            UpdateMatrixCounter();
            // Warnings come after the rebuild; the columns are not rebuilt here.
            if (_tsData.NumberOfColumns > _tsData.MaxColumns)
            {
                MessageBox.Show("Too many columns to display", "Table Error", MessageBoxButtons.OK);
            }
            if (_tsData.NumberOfRows > _tsData.MaxRows)
            {
                MessageBox.Show("Too many rows to display", "Table Error", MessageBoxButtons.OK);
            }
        }

        // remove the current matrix from the flipbook, decrement the flipbook size, show the item now at that position (or the last one)
        private void _btnDel_Click(object sender, EventArgs e)
        {
            // Keeps the same position after removal: with 5 matrices, deleting index 1 shows the
            // former index 2 at index 1, and deleting index 4 moves to index 3.
            uint tmpIndex = _curIndex;
            _tsData.RemoveMatrix(_curIndex);
            if (_tsData.NumberOfMatrices < 1)
            {
                _curIndex = 0;
            }
            else if (tmpIndex >= _tsData.NumberOfMatrices)
            {
                _curIndex = _tsData.NumberOfMatrices - 1;
            }
            else
            {
                _curIndex = tmpIndex;
            }
            UpdateDgvState();
            UpdateNbxMatrixIdState();
            UpdateMatrixCounter();
        }

        /// <summary>
        /// Sends focus to the grid when there is a matrix to edit, otherwise to Add.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            // Requires a data source; with no matrices focus goes to Add. Mono raises Enter again
            // when a child is selected here, so a child already active is not reselected.
            if (_tsData.NumberOfMatrices > 0) { if (ActiveControl != _dgv && !_dgv.Contains(ActiveControl)) _dgv.Select(); }
            else if (ActiveControl != _btnAdd) _btnAdd.Select();

            // Called after the child is selected.
            base.OnEnter(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Adds nothing to the base behaviour.
            base.OnEnabledChanged(e);
        }

    }
}
