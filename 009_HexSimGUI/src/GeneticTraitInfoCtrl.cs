/*
 * Edits one GeneticTraitInfo against its PopParameters: SetDataSource loads the trait name and
 * locus into the text box and drop-down, then builds a grid with a Name column plus one column per
 * allele pair of the chosen locus, holding one row per trait value. Edits flow back through
 * validation handlers: the name box and locus selection write straight into the info object, and
 * grid edits are parsed into the matching GeneticTraitValue. Per-cell error text and column
 * tooltips are then recomputed from the info object's own checks. A context menu adds, deletes,
 * imports and exports values as lines of the form name,(a b p),... and each change rebuilds the
 * rows from the info object. SetDataSource must run before user interaction, since the handlers
 * dereference _curInfo and _curPop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Defines a GUI control to set the data for a GeneticTraitInfo object.
    /// Requires access to the number of allele catagories for a locus.
    /// 
    /// If the wrong Locus is set for the GeneticTraitInfo, then
    /// adding trait values to the _dgv matrix is locked down.
    /// </summary>
    public class GeneticTraitInfoCtrl : UserControl
    {
        //  -----  CLASS VARIABLES  -----
       
        private const string COL_NAME_NAME = "Name";
        //
        private const string ERROR_PREFIX_TEXT = "Error:";
        /// <summary>
        /// GetColumnErrorText appends a line starting with ERROR_PREFIX_TEXT to this text on
        /// failure, and _dgv_CellPainting looks for that prefix to paint a column header red.
        /// </summary>
        private const string DEFAULT_COL_TOOLTIP_TEXT = "Percent likelihood of this allele pair's selection.";

        //  -----  INSTANCE VARIABLES  -----
        private GeneticTraitInfo _curInfo;
        /// <summary>
        /// Source of loci names, allele counts, the population-wide trait names used for uniqueness
        /// checks and the workspace folder for file dialogs; both fields stay null until
        /// SetDataSource is called.
        /// </summary>
        private PopParameters _curPop;




        //  -----  Control Declarations and Initialiazation   -----
        //
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Error tooltip, inactive by default; validation_MouseEnter activates it only when the
        /// hovered control has non-empty tooltip text.
        /// </summary>
        private ValidationToolTip _vtt;
        private System.Windows.Forms.ContextMenuStrip _ctxMenu;
        private System.Windows.Forms.ToolStripMenuItem _ctxAdd;
        private System.Windows.Forms.ToolStripMenuItem _ctxDelete;
        private System.Windows.Forms.ToolStripMenuItem _ctxImport;
        private System.Windows.Forms.ToolStripMenuItem _ctxExport;
        //
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxLocus;
        private System.Windows.Forms.Label _lblLocus;
        private System.Windows.Forms.TextBox _tbxName;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.DataGridView _dgv;
        private System.Windows.Forms.Label _lblTraitValues;


        /// <summary>
        /// The components container owns the tooltip and context menu, so disposing it releases
        /// them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// default Width=300, Height=230
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._vtt = new ValidationToolTip(this.components);

            this._ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxAdd = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxImport = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxExport = new System.Windows.Forms.ToolStripMenuItem();

            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblLocus = new System.Windows.Forms.Label();
            this._lblTraitValues = new System.Windows.Forms.Label();
            this._cbxLocus = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._tbxName = new System.Windows.Forms.TextBox();
            this._lblName = new System.Windows.Forms.Label();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._ctxMenu.SuspendLayout();
            this._tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();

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
            // _ctxMenu
            // 
            this._ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this._ctxAdd, this._ctxDelete, this._ctxImport, this._ctxExport });
            this._ctxMenu.Name = "_ctxMenu";
            //
            this._ctxMenu.Size = new System.Drawing.Size(117, 48);
            this._ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ctxMenu_Opening);

            // 
            // _ctxAdd
            // 
            this._ctxAdd.Name = "_ctxAdd";
            this._ctxAdd.Size = new System.Drawing.Size(116, 22);
            this._ctxAdd.Text = "Add";
            this._ctxAdd.Click += new System.EventHandler(this._ctxAdd_Click);

            // 
            // _ctxDelete
            // 
            this._ctxDelete.Name = "_ctxDelete";
            this._ctxDelete.Size = new System.Drawing.Size(116, 22);
            this._ctxDelete.Text = "Delete";
            this._ctxDelete.Click += new System.EventHandler(this._ctxDelete_Click);

            // 
            // _ctxImport
            // 
            this._ctxImport.Name = "_ctxImport";
            this._ctxImport.Size = new System.Drawing.Size(116, 22);
            this._ctxImport.Text = "Import";
            this._ctxImport.Click += new System.EventHandler(this._ctxImport_Click);

            // 
            // _ctxExport
            // 
            this._ctxExport.Name = "_ctxExport";
            this._ctxExport.Size = new System.Drawing.Size(116, 22);
            this._ctxExport.Text = "Export";
            this._ctxExport.Click += new System.EventHandler(this._ctxExport_Click);

            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 2;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._lblLocus, 0, 2);
            this._tlp.Controls.Add(this._lblTraitValues, 0, 4);
            this._tlp.Controls.Add(this._cbxLocus, 1, 2);
            this._tlp.Controls.Add(this._tbxName, 1, 0);
            this._tlp.Controls.Add(this._lblName, 0, 0);
            this._tlp.Controls.Add(this._dgv, 0, 5);

            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";

            this._tlp.RowCount = 6;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Size = new System.Drawing.Size(300, 230);
            this._tlp.TabIndex = 2;


            // 
            // _lblLocus
            // 
            this._lblLocus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblLocus.AutoSize = true;
            this._lblLocus.Location = new System.Drawing.Point(3, 45);
            this._lblLocus.Name = "_lblLocus";
            this._lblLocus.Size = new System.Drawing.Size(36, 13);
            this._lblLocus.TabIndex = 1;
            this._lblLocus.Text = "Locus";
            this._lblLocus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // _lblTraitValues
            // 
            this._lblTraitValues.AutoSize = true;
            this._lblTraitValues.Location = new System.Drawing.Point(3, 77);
            this._lblTraitValues.Name = "_lblTraitValues";
            this._lblTraitValues.Size = new System.Drawing.Size(63, 13);
            this._lblTraitValues.TabIndex = 4;
            this._lblTraitValues.Text = "Trait Values";
            this._lblTraitValues.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblTraitValues.MouseLeave += new System.EventHandler(this.validation_MouseLeave);

            // 
            // _cbxLocus
            // 
            this._cbxLocus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxLocus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxLocus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxLocus.EmptyStringText = ">>> None Selected <<<";
            this._cbxLocus.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxLocus.FormattingEnabled = true;
            this._cbxLocus.Location = new System.Drawing.Point(72, 41);
            this._cbxLocus.Name = "_cbxLocus";
            this._cbxLocus.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxLocus.Size = new System.Drawing.Size(225, 21);
            this._cbxLocus.TabIndex = 1;
            this._cbxLocus.SelectedIndexChanged += new System.EventHandler(this._cbxLocus_SelectedIndexChanged);
            this._cbxLocus.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxLocus.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tbxName
            // 
            this._tbxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._tbxName.Location = new System.Drawing.Point(72, 3);
            this._tbxName.Name = "_tbxName";
            this._tbxName.Size = new System.Drawing.Size(225, 20);
            this._tbxName.TabIndex = 0;
            this._tbxName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._tbxName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxName_Validating);
            this._tbxName.Validated += new System.EventHandler(this._tbxName_Validated);
 
            // 
            // _lblName
            // 
            this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(3, 6);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(35, 13);
            this._lblName.TabIndex = 8;
            this._lblName.Text = COL_NAME_NAME;
            this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            //
            this._tlp.SetColumnSpan(this._dgv, 2);
            this._dgv.ContextMenuStrip = _ctxMenu;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(3, 93);
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(294, 134);
            this._dgv.TabIndex = 9;
            this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this._dgv_CellPainting);
            this._dgv.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this._dgv_CellParsing);
            this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._dgv_CellValidating);
            this._dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._dgv_DataError);
            this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);

            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;

            // 
            // GeneticTraitInfoCtrl
            // 
            this.Controls.Add(this._tlp);
            this.Name = "GeneticTraitInfoCtrl";
            this.Size = new System.Drawing.Size(300, 230);
            this._ctxMenu.ResumeLayout(false);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);
        }



        //  -----  CLASS PROPERTIES  -----

        private int SelectedRowIndex
        {
            get
            {
                // Returns the row of the first selected cell, or -1 when nothing is selected;
                // _dgv_CellMouseDown makes a right-click select the clicked cell, so Delete acts
                // on that row.
                int selectedRow = -1;
                if (_dgv.SelectedCells.Count > 0)
                {
                    selectedRow = _dgv.SelectedCells[0].RowIndex;
                }

                return selectedRow;
            }
        }





        //  -----  CONSTRUCTORS  -----

        /// <summary>
        /// Uses Designer generated code.
        /// </summary>
        public GeneticTraitInfoCtrl()
        {
            // Designer generated code
            InitializeComponent();

            // Control internal code
            _dgv.ContextMenuStrip = _ctxMenu;
        }




        //  -----  STATE CHANGING METHODS  -----

        /// <summary>
        /// This sets the data source to the proved info object.
        /// </summary>
        /// <param name="curInfo"></param>
        public void SetDataSource(GeneticTraitInfo curInfo, PopParameters curPop)
        {
            // Edits made in this control write directly into curInfo through these fields.
            _curInfo = curInfo;
            _curPop = curPop;

            _tbxName.Text = _curInfo.Name;

            string[] lociNames = _curPop.GeneticsData.LociNames;
            // The drop-down is filled with every locus of the population before the info's current
            // locus is selected in it.
            _cbxLocus.InitSelectionItems(lociNames);
            _cbxLocus.SetSelection(_curInfo.LocusName, true);

            // Columns depend on the locus, so they are built only after the locus is known.
            SetDgvDataSource();
        }

        private void SetDgvDataSource()
        {
            // Every column is dropped and rebuilt; UpdateDgvRows at the end refills the rows to
            // match.
            _dgv.Columns.Clear();

            DataGridViewColumn traitCol = new DataGridViewTextBoxColumn();

            traitCol.Name = COL_NAME_NAME;
            traitCol.HeaderText = COL_NAME_NAME;
            traitCol.ToolTipText = "";
            traitCol.ReadOnly = false;
            traitCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            traitCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            traitCol.MinimumWidth = 60;
            _dgv.Columns.Add(traitCol);

            // The allele count of the current locus decides how many allele pair columns follow
            // the Name column.
            int numberAlleles = _curPop.GeneticsData.GetNumberOfAlleles(_curInfo.LocusName);

            // locus specification
            List<GeneticMappingPair> pairsList
                = LocusInfo.GenerateAllelePairsList(numberAlleles);

            for (int j = 0; j < pairsList.Count; j++)
            {
                DataGridViewColumn alleleCol = new DataGridViewTextBoxColumn();
                // Columns after Name are told apart by position only: handlers map grid column j
                // to allele pair j - 1.
                alleleCol.Name = String.Format("_colAllelePair{0}", j);
                alleleCol.HeaderText = pairsList[j].MappingPairText;
                alleleCol.HeaderCell.Style.Alignment
                    = DataGridViewContentAlignment.MiddleCenter;
                alleleCol.ToolTipText = DEFAULT_COL_TOOLTIP_TEXT;
                alleleCol.SortMode = DataGridViewColumnSortMode.NotSortable;
                alleleCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // Fill weights add up to 100; for example, 4 pairs give each column a weight of
                // 25, so they share the free width evenly.
                alleleCol.FillWeight = 100.0F / pairsList.Count;
                alleleCol.MinimumWidth = 40;
                _dgv.Columns.Add(alleleCol);
            }

            UpdateDgvRows();
        }


        // this changing the rows in _dgv leaves the DataGridView
        // trying to work on things than no longer exist. Apply
        // this method to block the inappropriate processing.
        private void DgvLockingRowsClear()
        {
            // Clearing rows can raise validation events for a current cell whose row no longer
            // matches a value in _curInfo, so both handlers are detached for the clear and
            // attached again afterward.
            _dgv.CellValidating -= new DataGridViewCellValidatingEventHandler(_dgv_CellValidating);
            _dgv.CellValidated -= new DataGridViewCellEventHandler(_dgv_CellValidated);

            _dgv.Rows.Clear();

            _dgv.CellValidated += new DataGridViewCellEventHandler(_dgv_CellValidated);
            _dgv.CellValidating += new DataGridViewCellValidatingEventHandler(_dgv_CellValidating);
        }


        private void UpdateDgvRows()
        {
            // Rows are rebuilt in _curInfo order, so grid row i always stands for _curInfo[i];
            // each added row raises RowsAdded, which sets its validation text.
            DgvLockingRowsClear();

            foreach (GeneticTraitValue value in _curInfo.Values)
            {
                // One slot for the name plus one per allele pair; a value with 3 pairs gives an
                // array of 4, which must match the column count built by SetDgvDataSource.
                object[] rowData = new object[1 + value.AllelePairs.Count];
                rowData[0] = value.Name;
                for (int i = 0; i < value.AllelePairs.Count; i++)
                {
                    rowData[i + 1] = value.AllelePairs[i].PercentLikelihood;
                }

                _dgv.Rows.Add(rowData);
            }

            // The Trait Values label tooltip reflects whether the number of trait values is valid.
            _vtt.SetValidation(_lblTraitValues, _curInfo.ValidTraitValueCount());
        }


        /// <summary>
        /// Passed as the validator delegate of the Add dialog, so new names are checked within this
        /// info only.
        /// </summary>
        MethodResult IsValidTraitValueName(string newName)
        {
            return _curInfo.IsValidNewName(newName);
        }

        /// <summary>
        /// For each allele column, sets the cell error text from that pair's own check and the
        /// column header tooltip from the check across the whole column; row index is used directly
        /// as the position in _curInfo.
        /// </summary>
        private void SetValidation(int iRow)
        {
            // quit when no _curInfo assigned
            if (_curInfo == null || iRow < 0 || iRow > _dgv.Rows.Count)
            {
                return;
            }

            DataGridViewRow traitValRow = _dgv.Rows[iRow];

            // startIndex at 1, because these are count off the Name property
            for (int j = 1; j < traitValRow.Cells.Count; j++)
            {
                // subtract 1, for the name column
                int index = j - 1;

                GeneticTraitValue gtv = (GeneticTraitValue)_curInfo[iRow];

                // set Row Validation
                traitValRow.Cells[j].ErrorText
                    = gtv.AllelePairs[index].ValidPercentLikelihood().Text;

                // set Col Validation
                MethodResult mres = _curInfo.ValidPercentLikelihoodColumn(index);

                _dgv.Columns[j].HeaderCell.ToolTipText
                    = GetColumnErrorText(mres);
            }
        }

        /// <summary>
        /// MethodResult is tested as a boolean here; a failure with text T gives the default
        /// tooltip, a newline, then "Error: T".
        /// </summary>
        private string GetColumnErrorText(MethodResult mres)
        {
            if (!mres)
            {
                return string.Format("{0}\n{1} {2}",
                    DEFAULT_COL_TOOLTIP_TEXT,
                    ERROR_PREFIX_TEXT,
                    mres.Text
                    );
            }
            else
            {
                return DEFAULT_COL_TOOLTIP_TEXT;
            }
        }







        //  -----  CONTROL DELEGATE HANDLERS  -----
        //  Mass Handlers:  validation_MouseEnter and validation_MouseLeave


        private void _tbxName_Validating(object sender, CancelEventArgs e)
        {
            // Rejected names are reverted to the stored name and the event is cancelled, so focus
            // stays in the text box.
            string curText = _tbxName.Text;

            // empty name: restore the old name and cancel
            if (curText == "")
            {
                // Selecting the restored text lets the user type over it at once.
                _tbxName.Text = _curInfo.Name;
                _tbxName.Select(0, _tbxName.Text.Length);
                e.Cancel = true;
                return;
            }

            // no duplicate exist
            if (curText != _curInfo.Name)
            {
                // Uniqueness is checked across all traits of the population, not just within this
                // info; an unchanged name skips the check.
                MethodResult mres = _curPop.TraitsData.IsValidNewName(curText);
                if (!mres)
                {
                    _tbxName.Text = _curInfo.Name;
                    MessageBox.Show(mres.Text, "Invalid Trait Name",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs only when Validating was not cancelled, so curText has already passed the checks.
        /// </summary>
        private void _tbxName_Validated(object sender, EventArgs e)
        {
            string curText = _tbxName.Text;

            if (curText != _curInfo.Name)
            {
                _curInfo.Name = curText;
            }
        }


        private void _cbxLocus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On a new locus the info is resized to that locus's allele count and the whole grid
            // is rebuilt, since the column set changes.
            string curLoc = _cbxLocus.GetSelectionText();

            if (_curInfo.LocusName != curLoc)
            {
                _curInfo.LocusName = curLoc;
                int numAlleles = _curPop.GeneticsData.GetNumberOfAlleles(curLoc);
                _curInfo.SetNumberOfAllelePairs(numAlleles);

                SetDgvDataSource();
            }

            // The locus tooltip is refreshed on every selection event, even when the locus did not
            // change.
            _vtt.SetValidation(_cbxLocus, _curInfo.ValidLocus(_curPop));
        }



        private void _dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
        }


        /// <summary>
        /// Only the Name column is checked here; allele columns are parsed and filtered in
        /// _dgv_CellValidated instead.
        /// </summary>
        private void _dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // only works because the row counts won't change while editing
            int colIndex = e.ColumnIndex;
            int rowIndex = e.RowIndex;

            // Negative indices mean a header cell, which holds no trait data.
            if (colIndex < 0 || rowIndex < 0)
            {
                return;
            }

            DataGridViewCell cell = _dgv[colIndex, rowIndex];

            if (cell.OwningColumn.Name == COL_NAME_NAME)
            {
                // not null
                object fmtObj = e.FormattedValue;
                string editText = (fmtObj == null || fmtObj == DBNull.Value)
                    ? "" : fmtObj.ToString().Trim();

                ITraitValue tv = (ITraitValue)_curInfo[rowIndex];

                if (editText != tv.Name)
                {
                    //validate not null or duplicate name
                    MethodResult mres = _curInfo.IsValidNewName(editText);
                    // Cancelling keeps the cell in edit mode until the user enters a name that is
                    // non-empty and unique within this info.
                    e.Cancel = !mres.Status;
                }
            }
        }

        /// <summary>
        /// Writes a committed cell edit back into _curInfo, matched by row index.
        /// </summary>
        private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // only works because the row counts won't change while editing
            int colIndex = e.ColumnIndex;
            int rowIndex = e.RowIndex;

            if (colIndex < 0 || rowIndex < 0)
            {
                return;
            }

            DataGridViewCell cell = _dgv[colIndex, rowIndex];

            if (cell.OwningColumn.Name == COL_NAME_NAME)
            {
                // not null; the edited text, since Mono raises this event before the edit is
                // committed
                object cellVal = cell.EditedFormattedValue;
                string cellText = (cellVal == null || cellVal == DBNull.Value)
                    ? "" : cellVal.ToString();

                ITraitValue tVal
                    = (ITraitValue)_curInfo[rowIndex];

                // descrepancy between Value.Name and row index number,
                // Reindex the Value.Name association with orderedDictionary
                if (cellText != tVal.Name)
                {
                    // The info is keyed by name, so a rename inserts the value at the same
                    // position under the new key and then removes the old key, keeping row order;
                    // for example, renaming row 1 from "low" to "mid" inserts "mid" at 1 and then
                    // removes "low".
                    string oldName = tVal.Name;
                    tVal.Name = cellText;

                    _curInfo.Insert(rowIndex, cellText, tVal);
                    _curInfo.Remove(oldName);
                }
            }
            else  // allele pair columns
            {
                // Grid column 3, for example, maps to allele pair 2.
                int colalindex = colIndex - 1;
                GeneticTraitValue tVal
                    = (GeneticTraitValue)_curInfo[rowIndex];

                object cellVal = cell.EditedFormattedValue;
                string cellDefString = (cellVal == null || cellVal == DBNull.Value)
                    ? "" : cellVal.ToString();

                // filter bad input first
                float nval;
                // Text that does not parse leaves the stored likelihood as it was; parsing here
                // uses the current culture, while import and export use the invariant culture.
                bool validString = float.TryParse(cellDefString, out nval);
                if (validString)
                {
                    // save to the _curInfo
                    tVal.AllelePairs[colalindex].PercentLikelihood = nval;
                }

                // Writing the stored value back replaces any rejected text with the last good
                // number.
                cell.Value = tVal.AllelePairs[colalindex].PercentLikelihood;
                cell.ErrorText = tVal.AllelePairs[colalindex].ValidPercentLikelihood().Text;

                // A failing column check puts ERROR_PREFIX_TEXT into the column tooltip, which
                // _dgv_CellPainting turns into a red header.
                MethodResult mres = _curInfo.ValidPercentLikelihoodColumn(colalindex);
                _dgv.Columns[colIndex].ToolTipText = GetColumnErrorText(mres);

                // refresh so no old red error text remains
                _dgv.Refresh();
            }
        }


        /// <summary>
        /// Formatting errors are swallowed and the edit is rolled back to the prior cell value
        /// instead of showing the grid's default error dialog.
        /// </summary>
        private void _dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            //toss the exception handled by the cellvalidating and validated
            e.ThrowException = false;
            _dgv.CancelEdit();
        }


        /// <summary>
        /// One event can report several new rows starting at e.RowIndex, so each one is validated
        /// in turn.
        /// </summary>
        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // required for initial startup
            if (_curInfo == null)
            {
                return;
            }

            for (int i = 0; i < e.RowCount; ++i)
            {
                int rowIndex = e.RowIndex + i;
                SetValidation(rowIndex);
                _dgv.Refresh();
            }
        }


        /// <summary>
        /// Without this, a right-click would leave the old selection, and the context menu would
        /// act on a different row.
        /// </summary>
        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            //if right-click on a cell AND the current cell is not in edit mode
            // clear the current selection
            // and select the clicked cell
            if (e.Button == MouseButtons.Right
                && _dgv.CurrentCell != null
                && !_dgv.CurrentCell.IsInEditMode
                && e.ColumnIndex > -1
                && e.RowIndex > -1
                )
            {
                // deselect
                _dgv.ClearSelection();

                // select the new cell
                _dgv[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }


        /// <summary>
        /// Only header cells are handled; a header whose column tooltip carries the error prefix
        /// gets a red background with its text drawn on top, and Handled stops the default
        /// painting.
        /// </summary>
        private void _dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // if column name only
            // is column invalid
            if (e.RowIndex < 0)
            {
                DataGridViewColumn col = _dgv.Columns[e.ColumnIndex];
                if (col.Visible && col.ToolTipText.Contains(ERROR_PREFIX_TEXT) &&
                    col.Index == e.ColumnIndex)
                {
                    e.Graphics.FillRectangle(Brushes.Red, e.CellBounds);
                    e.PaintContent(e.ClipBounds);
                    e.Handled = true;
                }
            }
        }



        // cancel the opening the context menu while
        // the _dgv is in edit mode
        // do not allow add or delete while in an invalid state
        private void _ctxMenu_Opening(object sender, CancelEventArgs e)
        {
            // Add needs a valid locus so new values can be sized to its allele count; Delete needs
            // a current cell; Import and Export are always enabled; the menu is not shown while a
            // cell is being edited.
            bool curNull = (_dgv.CurrentCell == null);
            bool invalid = !_curInfo.ValidLocus(_curPop);

            _ctxAdd.Enabled = !invalid;
            _ctxDelete.Enabled =  !curNull;

            e.Cancel = _dgv.CurrentCell != null && _dgv.CurrentCell.IsInEditMode;
        }

        private void _ctxAdd_Click(object sender, EventArgs e)
        {
            // The dialog validates the name through IsValidTraitValueName before OK is accepted.
            StringChangerForm popup = new StringChangerForm();
            popup.Title = "Enter New Trait Value Name";
            popup.ValidNewText = new StringChangerForm.NewTextValidator(IsValidTraitValueName);
            popup.OldTextVisible = false;
            DialogResult result = popup.ShowDialog();
            if (result == DialogResult.OK)
            {
                string newName = popup.NewText;

                // The new value is always added to the end of the values list.
                _curInfo.AddNewTraitValue(newName);

                // Set the number of the allele pairs so that
                // they align with the number set on the locus.
                GeneticTraitValue tval = (GeneticTraitValue)_curInfo[newName];

                // need a default for first time edit
                // sets default
                if (_curInfo.Count > 0 && _curPop != null)
                {
                    // The new value gets as many allele pairs as the current locus has, so its row
                    // fills every column.
                    int numAllAlleles = _curPop.GeneticsData.GetNumberOfAlleles(_curInfo.LocusName);
                    tval.SetNumberOfAllelePairs(numAllAlleles);
                }

                UpdateDgvRows();
            }
        }

        private void _ctxDelete_Click(object sender, EventArgs e)
        {
            // Works because row order equals the value order in _curInfo.
            int index = SelectedRowIndex;
            if (index > -1)
            {
                _curInfo.RemoveAt(index);
                UpdateDgvRows();
            }
        }


        /// <summary>
        /// Replaces all values from a text file with one line per value: name,(a b p),(a b p),...
        /// The info is cleared before reading, so a failed import leaves only the values read
        /// before the failure.
        /// </summary>
        private void _ctxImport_Click(object sender, EventArgs e)
        {
            // create an open dialog
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
            ofd.Title = "Select file to import";
            ofd.Filter = "Trait Info files (*.txt;*.csv)|*.txt;*.csv";

            // show the open dialog
            DialogResult dlgResult = ofd.ShowDialog();
            if (dlgResult != DialogResult.OK)
            {
                return;
            }

            // disable validation while importing
            _dgv.CellValidating -= new DataGridViewCellValidatingEventHandler(_dgv_CellValidating);
            // Handlers are detached so rows built mid-import are not validated one by one; the
            // finally block attaches them again and rebuilds the grid on every path.
            _dgv.CellValidated -= new DataGridViewCellEventHandler(_dgv_CellValidated);
            _dgv.RowsAdded -= new DataGridViewRowsAddedEventHandler(_dgv_RowsAdded);

            // clear current contents
            _curInfo.Clear();

            //#######################
            // name, (0 0 .33), (0 1 .33), ...
            //#######################    
            StreamReader sr = new StreamReader(ofd.FileName);
            string record;
            int numRecords = 0;
            try
            {
                while ((record = sr.ReadLine()) != null)
                {
                    // separate the different columns
                    string[] colVals = record.Split(',');

                    // create GeneticTraitValue with empty MappingPairs
                    GeneticTraitValue tVal = new GeneticTraitValue(colVals[0]);

                    // Checked on each line: the locus must exist and each line must have exactly
                    // one field per allele pair of that locus.
                    LocusInfo locus = _curPop.GeneticsData[_curInfo.LocusName];
                    if (locus == null)
                    {
                        MessageBox.Show("You must set loci before importing");
                        return;
                    }
                    if (locus.NumberOfAllelePairs != (colVals.Length - 1))
                    {
                        MessageBox.Show("Incorrect number of Allele pairs");
                        return;
                    }

                    // add the MappingPairs 
                    for (int i = 1; i < colVals.Length; i++)
                    {
                        // Trim drops the space after the comma, so "name, (0 0 .33)" is read the
                        // same as "name,(0 0 .33)".
                        string pairVals = colVals[i].Trim();
                        //(0 0 .33)
                        //              Remove '('  and ')'
                        string[] stringValues = pairVals.Substring(1).Substring(0, pairVals.Length - 2).Split(' ');

                        int a = int.Parse(stringValues[0]);     //0
                        int b = int.Parse(stringValues[1]);     //0
                        // The invariant culture means the decimal separator is always '.',
                        // matching what Export writes.
                        float p = float.Parse(stringValues[2], CultureInfo.InvariantCulture); // .33

                        GeneticMappingPair gmp = new GeneticMappingPair(a, b, p);
                        tVal.AllelePairs.Add(gmp);
                    }


                    // insert the name and value pair;
                    // respond with error if not unique
                    if (_curInfo.Contains(colVals[0]))
                    {
                        MessageBox.Show(
                            string.Format("Another instance of {0} already exists.",
                                colVals[0])
                        );
                        return;
                    }

                    _curInfo.Add(colVals[0], tVal);

                    // Rebuilding after each record keeps the grid current, while RowsAdded is
                    // detached so no per-row validation runs yet.
                    UpdateDgvRows();
                    numRecords++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Could not read trait values: {0}", ex.Message));
                return;
            }
            finally
            {
                sr.Close();

                // turn back on the validation
                _dgv.CellValidated += new DataGridViewCellEventHandler(_dgv_CellValidated);
                _dgv.CellValidating += new DataGridViewCellValidatingEventHandler(_dgv_CellValidating);
                _dgv.RowsAdded += new DataGridViewRowsAddedEventHandler(_dgv_RowsAdded);
                UpdateDgvRows();
            }

            // Reached only when every line was read; the early returns skip both the count and the
            // validation pass.
            MessageBox.Show(String.Format("Read {0} trait values", numRecords));

            // validate all the rows
            for (int i = 0; i < _dgv.Rows.Count; ++i)
            {
                // Validation was skipped during the import, so every row is checked now.
                SetValidation(i);
            }

            _dgv.Refresh();
        }

        /// <summary>
        /// Writes one line per value in key order, using the same format Import reads, for example
        /// "tall,(0 0 0.33),(0 1 0.5)".
        /// </summary>
        private void _ctxExport_Click(object sender, EventArgs e)
        {
            // create a save dialog
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
            sfd.Title = "Select file to export";
            sfd.Filter = "Trait Info files (*.csv)|*.csv";

            // show the save dialog
            DialogResult dlgResult = sfd.ShowDialog();
            if (dlgResult != DialogResult.OK)
            {
                return;
            }

            //#######################
            // name, (0 0 .33), (0 1 .33), ...
            //#######################
            StreamWriter sw = new StreamWriter(sfd.FileName);
            foreach (string key in _curInfo.Keys)
            {
                // The written name is the value's Name, which the rename handling keeps equal to
                // its key.
                GeneticTraitValue val = (GeneticTraitValue)_curInfo[key];

                // write the Name out
                sw.Write("{0}", val.Name);

                // write value pairs as: , (0 0 .33)
                foreach (GeneticMappingPair pair in val.AllelePairs)
                {
                    // The invariant culture writes '.' decimals, so the file reads back the same
                    // on any system locale.
                    sw.Write(string.Format(CultureInfo.InvariantCulture, ",({0} {1} {2})",
                        pair.AlleleA, pair.AlleleB, pair.PercentLikelihood));
                }

                // advance to the next Trait Value
                sw.WriteLine();
            }

            sw.Close();

            MessageBox.Show(String.Format("Wrote {0} trait values", _curInfo.Keys.Count));
        }


        //  -----  MASS DELEGATE METHODS  -----

        // used for field errors
        private void validation_MouseEnter(System.Object sender, System.EventArgs e)
        {
            // Shared by the name box, locus drop-down and Trait Values label; the tooltip shows
            // only when a validation call has left error text on the hovered control.
            Control anchor = (Control)sender;
            string toolTipText = _vtt.GetToolTip(anchor);

            if (toolTipText != "")
            {
                _vtt.Active = true;
                _vtt.Show(toolTipText, anchor);
            }
        }

        private void validation_MouseLeave(System.Object sender, System.EventArgs e)
        {
            // Hides the tooltip and deactivates it, so it does not pop up again on its own.
            Control anchor = (Control)sender;
            if (_vtt.Active)
            {
                _vtt.Hide(anchor);
            }
            _vtt.Active = false;
        }

    }
}
