/*
 * Shows a population's genetics loci in one grid and, in a second grid, the weighted alleles that
 * a genetic trait assigns to the locus currently selected in the first. SetDataSource stores the
 * trait info and population that every other method reads, then rebuilds the loci grid before the
 * alleles grid, because the alleles grid is filled from the loci grid's current cell. Edits to
 * allele cells are written back into the trait's WeightedAllele objects from CellValidated, using
 * the old value captured in CellValidating. Context-menu handlers change, import or export the
 * trait's alleles or loci, then refresh the grids, the validation tooltips on the labels and the
 * locus row colors.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;


using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI {
  public partial class GeneticTraitInfo2LociAndAllelesCtrl : UserControl {
    #region column names
    private const string COL_LOCUS_NAME = "_colLocusName";

    private const string COL_ALLELE_LOCUS_NAME = "_colAlleleLocusName";
    private const string COL_ALLELE_INDEX = "_colAlleleIndex";
    private const string COL_HETEROZYGOUS_VALUE = "_colHeterozygousValue";
    private const string COL_HOMOZYGOUS_VALUE = "_colHomozygousValue";
    #endregion

    /// <summary>
    /// Returns "" when the loci grid has no current cell. Otherwise it returns the text of that
    /// row's single column, which UpdateLociDgvRows always fills with a locus name.
    /// </summary>
    public string SelectedLocusName {
      get { 
        string locusNameInSelectedLociRow = "";
        int iSelLociRow = SelectedLociRowIndex;
        if (iSelLociRow >= 0) {
          locusNameInSelectedLociRow = _dgvLoci[COL_LOCUS_NAME, iSelLociRow].Value.ToString();
        }
        return locusNameInSelectedLociRow;
      }
    }

    /// <summary>
    /// Both indexes come from the grid's current cell, not its selection, and are -1 when there is
    /// none.
    /// </summary>
    public int SelectedLociRowIndex { get { return GetSelectedRowIndex(_dgvLoci); } }
    public int SelectedAllelesRowIndex { get { return GetSelectedRowIndex(_dgvAlleles); } }

    #region constructor and setup methods
    readonly string _lociBaseText;
    /// <summary>
    /// The alleles label is rebuilt from this captured designer text on every refresh, so the
    /// appended locus name is replaced rather than piling up.
    /// </summary>
    readonly string _allelesBaseText;
    /// <summary>
    /// Background for loci cells whose locus already has weighted alleles in the trait; other loci
    /// keep the grid's default cell color.
    /// </summary>
    readonly Color _locusWithWeightedAllelesColor = Color.DarkSeaGreen;

    public GeneticTraitInfo2LociAndAllelesCtrl() {

      InitializeComponent();

      _lociBaseText = _lblLoci.Text;
      _allelesBaseText = _lblAlleles.Text;

      ConfigureLociDgv();
      ConfigureAllelesDgv();
    }
  
    /// <summary>
    /// Shared by every handler and set only through SetDataSource; the label, color and menu
    /// methods dereference _curInfo without a null check, so it must be set before any of them run.
    /// </summary>
    GeneticTraitInfo2 _curInfo;
    PopParameters _curPop;

    public void SetDataSource(GeneticTraitInfo2 curInfo, PopParameters curPop) {
      _curInfo = curInfo;
      _curPop = curPop;

      // Rebuilds both grids for the new data.
      UpdateState();
    }

    /// <summary>
    /// The loci grid must be rebuilt first: UpdateAllelesDgvRows reads SelectedLocusName, which
    /// depends on the loci grid's current row.
    /// </summary>
    public void UpdateState() {
      UpdateLociDgvRows();
      UpdateAllelesDgvRows();
    }
    #endregion

    #region dgv and row update methods
    /// <summary>
    /// Builds one read-only, unsortable column with no header that fills the grid's width, and
    /// attaches the loci import/export menu.
    /// </summary>
    private void ConfigureLociDgv() {
      _dgvLoci.Rows.Clear();
      _dgvLoci.MultiSelect = false;
      _dgvLoci.RowHeadersVisible = false;
      _dgvLoci.SelectionMode = DataGridViewSelectionMode.CellSelect;

      _dgvLoci.Columns.Clear();
      _dgvLoci.ColumnHeadersVisible = false;
      DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
      col.Name = COL_LOCUS_NAME;
      col.ReadOnly = true;
      col.SortMode = DataGridViewColumnSortMode.NotSortable;
      col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      col.FillWeight = 100;
      _dgvLoci.Columns.Add(col);

      _dgvLoci.ContextMenuStrip = _ctxMenu2;
    }

    /// <summary>
    /// An absent population, or one not using genetics data, leaves the grid empty. Each Rows.Add
    /// raises RowsAdded, which colors the new row and sets its tooltip. A current-cell change
    /// caused by clearing or adding rows raises CurrentCellChanged, which rebuilds the alleles
    /// grid.
    /// </summary>
    private void UpdateLociDgvRows() { 
      _dgvLoci.Rows.Clear();
      if (_curPop != null && _curPop.UseGeneticsData) {
        foreach (string locusName in _curPop.GeneticsData.LociNames) {
          _dgvLoci.Rows.Add(new object[] { locusName });
        }
      }

      UpdateLociLabelText();
    }

    /// <summary>
    /// The first column is hidden and read-only. It stores each row's locus name so the edit
    /// handlers can find the right WeightedAlleles without consulting the loci grid. The index
    /// column is editable and sized to its header, and the two value columns split the remaining
    /// width 50/50.
    /// </summary>
    private void ConfigureAllelesDgv() {
      _dgvAlleles.Rows.Clear();
      _dgvAlleles.MultiSelect = false;
      _dgvAlleles.RowHeadersVisible = false;
      _dgvAlleles.SelectionMode = DataGridViewSelectionMode.CellSelect;

      _dgvAlleles.Columns.Clear();
      _dgvAlleles.ColumnHeadersVisible = true;
      DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
      col.Name = COL_ALLELE_LOCUS_NAME;
      col.HeaderText = COL_ALLELE_LOCUS_NAME;
      col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
      col.SortMode = DataGridViewColumnSortMode.NotSortable;
      col.Visible = false;
      col.ReadOnly = true;
      _dgvAlleles.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.Name = COL_ALLELE_INDEX;
      col.HeaderText = "Allele ID";
      col.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      col.SortMode = DataGridViewColumnSortMode.NotSortable;
      col.ReadOnly = false;
      _dgvAlleles.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.Name = COL_HETEROZYGOUS_VALUE;
      col.HeaderText = "Heterozygous";
      col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      col.FillWeight = 50;
      col.SortMode = DataGridViewColumnSortMode.NotSortable;
      col.ReadOnly = false;
      _dgvAlleles.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.Name = COL_HOMOZYGOUS_VALUE;
      col.HeaderText = "Homozygous";
      col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      col.FillWeight = 50;
      col.SortMode = DataGridViewColumnSortMode.NotSortable;
      col.ReadOnly = false;
      _dgvAlleles.Columns.Add(col);

      _dgvAlleles.ContextMenuStrip = _ctxMenu;
    }

    /// <summary>
    /// The write-back handlers are detached only while the rows are removed. Any validation raised
    /// during the clear therefore cannot write stale cell values into the trait.
    /// </summary>
    private void UpdateAllelesDgvRows() {
      // unhook edits while updating
      _dgvAlleles.CellValidating -= new DataGridViewCellValidatingEventHandler(_dgvAlleles_CellValidating);
      _dgvAlleles.CellValidated -= new DataGridViewCellEventHandler(_dgvAlleles_CellValidated);

      _dgvAlleles.Rows.Clear();

      // rehook edits when done
      _dgvAlleles.CellValidated += new DataGridViewCellEventHandler(_dgvAlleles_CellValidated);
      _dgvAlleles.CellValidating += new DataGridViewCellValidatingEventHandler(_dgvAlleles_CellValidating);

      // With no locus selected, or none stored for it in the trait, the grid stays empty and only
      // the label is refreshed.
      string locusName = SelectedLocusName;
      if (!string.IsNullOrEmpty(locusName)) {
    
        WeightedAlleles curWeightedAlleles = _curInfo.LocusWeightedAllele(locusName);
        if (curWeightedAlleles != null) {
          foreach (WeightedAllele curWallele in curWeightedAlleles.Alleles) {
            // The values follow the column order: hidden locus name, allele index, heterozygous
            // value, homozygous value.
            _dgvAlleles.Rows.Add(new object[] { locusName, curWallele._index, curWallele._heterozygousValue, curWallele._homozygousValue });
          }

        }
      }

      UpdateAllelesLabelText();
    }
    #endregion

    #region label update methods
    private void UpdateLociLabelText() {
      // Only the tooltip content changes here; the loci label text stays as the designer set it.
      _vtt.SetValidation(_lblLoci, _curInfo.ValidLociCollection(_curPop));
    }

    private void UpdateAllelesLabelText() {
      string locusNameInSelectedLociRow = SelectedLocusName;

      // For a selected locus "L1" the label becomes "Weighted Alleles ( L1 ) ". With no locus it
      // is just the base text, and validation is still queried with the empty name.
      StringBuilder lblText = new StringBuilder(_allelesBaseText);
      if (!string.IsNullOrEmpty(locusNameInSelectedLociRow)) {
        lblText.Append(" ( ");
        lblText.Append(locusNameInSelectedLociRow);
        lblText.Append(" ) ");
      }
      _lblAlleles.Text = lblText.ToString();

      _vtt.SetValidation(_lblAlleles, _curInfo.ValidAllelesCollection(locusNameInSelectedLociRow, _curPop));
    }
    #endregion

    #region helper methods for handling dgv's

    private int GetSelectedRowIndex(DataGridView dgv) {
      int iRow = -1;
      if (dgv != null && dgv.CurrentCell != null) {
        iRow = dgv.CurrentCell.RowIndex;
      }
      return iRow;
    }

    /// <summary>
    /// Returns "" for a null grid, an unknown column or an out-of-range row instead of throwing.
    /// </summary>
    private string GetCellValueAsString(DataGridView dgv, string colName, int rowIndex) {
      string retVal = "";
      if (dgv != null && dgv.Columns.Contains(colName) && rowIndex >= 0 && rowIndex < dgv.Rows.Count) {
        retVal = GetCellValueAsString(dgv[colName, rowIndex]);
      }
      return retVal;
    }

    private string GetCellValueAsString(DataGridViewCell dgvCell) {
      // The edited text, since Mono raises CellValidated before the edit is committed.
      object obj = dgvCell.EditedFormattedValue;
      // Null and DBNull both become "", which the numeric parsers below treat as unparseable.
      if (obj != null && obj != DBNull.Value) {
        return obj.ToString();
      } else { return ""; }
    }

    /// <summary>
    /// Falls back to defaultValue when the text is not an integer; for example "", "abc" and "2.5"
    /// all return the default.
    /// </summary>
    private int GetCellValueAsInt(DataGridViewCell dgvCell, int defaultValue) {
      int retVal;
      bool isOk = int.TryParse(GetCellValueAsString(dgvCell), out retVal);
      if (!isOk) { return defaultValue; }
      else { return retVal; }
    }

    /// <summary>
    /// Same fallback for doubles, so an emptied or garbled value cell keeps the caller's default.
    /// </summary>
    private double GetCellValueAsDouble(DataGridViewCell dgvCell, double defaultValue) {
      double retVal;
      bool isOk = double.TryParse(GetCellValueAsString(dgvCell), out retVal);
      if (!isOk) { return defaultValue; }
      else { return retVal; }
    }

    /// <summary>
    /// Unlike GetCellValueAsString, this reads the committed Value, not the text being edited. It
    /// returns -1 for a row out of range, an empty cell or non-integer text.
    /// </summary>
    private int GetAlleleIndexAtRow(int rowIndex) {
      int rowAlleleIndex = -1;
      if (_dgvAlleles != null && rowIndex >= 0 && rowIndex < _dgvAlleles.Rows.Count) {
        object curAlleleIndexValue = _dgvAlleles[COL_ALLELE_INDEX, rowIndex].Value;
        if (curAlleleIndexValue != null) {
          int iTest = rowAlleleIndex;
          bool isOk = int.TryParse(curAlleleIndexValue.ToString(), out iTest);
          if (isOk) {
            rowAlleleIndex = iTest;
          }
        }
      }
      return rowAlleleIndex;
    }

    private void SetLociRowColor(int iRow) {
      string locusName = GetCellValueAsString(_dgvLoci, COL_LOCUS_NAME, iRow);
      // The color is decided per locus from the trait's current data, so it must be recomputed
      // after every add, remove or import.
      Color cellColor = _curInfo.HasLocusWeightedAlleles(locusName) ? _locusWithWeightedAllelesColor : _dgvLoci.DefaultCellStyle.BackColor;
      _dgvLoci[COL_LOCUS_NAME, iRow].Style.BackColor = cellColor;
    }

    private void SetLociRowToolTip(int iRow) {
      string locusName = GetCellValueAsString(_dgvLoci, COL_LOCUS_NAME, iRow);
      // For a locus "L1" with four alleles the tooltip reads "L1: Allele Index Range is [0, 3]".
      _dgvLoci[COL_LOCUS_NAME, iRow].ToolTipText = locusName + ": Allele Index Range is " + GetAllelesIndexRangeText(locusName);
    }

    /// <summary>
    /// Allele indexes run from 0 to count - 1. For example, 4 alleles give iEnd 3 and "[0, 3]"; 1
    /// allele gives "[0]"; 0 alleles give iEnd -1 and "".
    /// </summary>
    private string GetAllelesIndexRangeText(string locusName) {
      string allelesRangeText = "";
      int iNAlleles = _curPop.GeneticsData.GetNumberOfAlleles(locusName);
      int iEnd = iNAlleles - 1;
      if (iEnd >= 0) { allelesRangeText = (iEnd > 0) ? "[0, " + iEnd + "]" : "[0]"; } 
      return allelesRangeText;
    }

    /// <summary>
    /// Linear search that stops at the first row whose locus name matches exactly, returning -1
    /// when none does.
    /// </summary>
    private int GetLociRowIndex(string locusName) {
      int iRow = -1;
      for (int iRowTest = 0; iRow < 0 && iRowTest < _dgvLoci.Rows.Count; iRowTest++) {
        string curRowLocusName = GetCellValueAsString(_dgvLoci, COL_LOCUS_NAME, iRowTest);
        if (curRowLocusName == locusName) {
          iRow = iRowTest;
        }
      }
      return iRow;
    }
    #endregion

    #region dgv edit methods
    private void _dgvLoci_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
      // this can happen during init
      if (_curInfo == null || _curPop == null) { return; }

      // Colors and tooltips every row in the added block, from e.RowIndex through e.RowIndex +
      // e.RowCount - 1.
      for (int iRow0 = 0; iRow0 < e.RowCount; iRow0++) {
        int iRow = e.RowIndex + iRow0;
        SetLociRowColor(iRow);
        SetLociRowToolTip(iRow);
      }
    }

    /// <summary>
    /// Moving to another locus rebuilds the alleles grid for that locus.
    /// </summary>
    private void _dgvLoci_CurrentCellChanged(object sender, EventArgs e) {
      UpdateAllelesDgvRows();
    }

    private void _dgvAlleles_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
      // On a right-click outside edit mode, the clicked cell is made current and highlighted
      // before the context menu opens.
      if (e.Button == MouseButtons.Right && 
          _dgvAlleles.CurrentCell != null && 
          !_dgvAlleles.CurrentCell.IsInEditMode &&
          e.ColumnIndex > -1 && e.RowIndex > -1) {

        _dgvAlleles.ClearSelection();
        _dgvAlleles.CurrentCell = _dgvAlleles[e.ColumnIndex, e.RowIndex];
        _dgvAlleles[e.ColumnIndex, e.RowIndex].Selected = true;
      }
    }

    /// <summary>
    /// Holds the committed value of the cell about to be validated. CellValidating runs before the
    /// edit is committed, so Value still holds the old content; only AlleleIndex_CellValidated
    /// reads this.
    /// </summary>
    private object _lastAlleleIndexObj;
    private void _dgvAlleles_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {

      int iCol = e.ColumnIndex;
      int iRow = e.RowIndex;

      if (iCol < 0 || iRow < 0) { return; }

      DataGridViewCell dgvCell = _dgvAlleles[iCol, iRow];

      _lastAlleleIndexObj = dgvCell.Value;
    }

    /// <summary>
    /// Index-column edits go to AlleleIndex_CellValidated. Every other editable column holds a
    /// heterozygous or homozygous value and goes to Zygote_CellValidated; the hidden locus column
    /// is read-only.
    /// </summary>
    private void _dgvAlleles_CellValidated(object sender, DataGridViewCellEventArgs e) {
      int iCol = e.ColumnIndex;
      int iRow = e.RowIndex;

      if (iCol < 0 || iRow < 0) { return; }

      DataGridViewCell dgvCell = _dgvAlleles[iCol, iRow];
      if (dgvCell.OwningColumn.Name == COL_ALLELE_INDEX) {
        AlleleIndex_CellValidated(dgvCell);
      } else {
        Zygote_CellValidated(dgvCell);
      }
    }

    /// <summary>
    /// Unchanged text returns at once. Text that is not an integer, or is negative, restores the
    /// old value. Otherwise the trait re-keys the allele; for example, old "2" and new "5" call
    /// ChangeAlleleIndex(2, 5, count), and on failure the error is shown and "2" is restored.
    /// </summary>
    private void AlleleIndex_CellValidated(DataGridViewCell dgvCell) {
      string newVal = GetCellValueAsString(dgvCell);
      string oldVal = null == _lastAlleleIndexObj ? "" : _lastAlleleIndexObj.ToString();

      if (newVal == oldVal) { return; }

      int iNewAlleleIndex;
      bool isOk = int.TryParse(newVal, out iNewAlleleIndex);

      if (isOk && iNewAlleleIndex >= 0) {
        string locusName = GetCellValueAsString(dgvCell.DataGridView, COL_ALLELE_LOCUS_NAME, dgvCell.RowIndex);
        WeightedAlleles curWA = _curInfo.LocusWeightedAllele(locusName);

        // This parse relies on the old value being an integer, which holds for rows filled by
        // UpdateAllelesDgvRows.
        int iOldAlleleIndex = int.Parse(_lastAlleleIndexObj.ToString());
        int iTotalAlleleIndexCount = _curPop.GeneticsData.GetNumberOfAlleles(locusName);
        MethodResult mr = curWA.ChangeAlleleIndex(iOldAlleleIndex, iNewAlleleIndex, iTotalAlleleIndexCount);
        if (!mr) {
          MessageBox.Show(mr.Text, "Allele Index Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          dgvCell.Value = oldVal;
        }
      } else {
        dgvCell.Value = oldVal;
      }
    }

    private void Zygote_CellValidated(DataGridViewCell dgvCell) {
      // getting and setting value via the WA cached by locus and not using zygote info (like container col refs) is intentional,
      // because adding or removing data via ctx:remove and add will repopulate the zygote column refs and we don't want orphaned
      // refs becoming refreshed.  Instead, this approach always refreshes the display from the source data dictionary.

      string locusName = GetCellValueAsString(dgvCell.DataGridView, COL_ALLELE_LOCUS_NAME, dgvCell.RowIndex);
      // The allele is looked up by the committed index in the same row, not by row position.
      int alleleIndex = GetAlleleIndexAtRow(dgvCell.RowIndex);

      WeightedAlleles curWA = _curInfo.LocusWeightedAllele(locusName);
      WeightedAllele valWA = curWA.get(alleleIndex);
      System.Diagnostics.Debug.Assert(valWA != null);

      // The default is the currently stored value, so unparseable input leaves the trait unchanged
      // and the cell is rewritten with that stored value.
      double defaultValue = 0;
      if (dgvCell.OwningColumn.Name == COL_HETEROZYGOUS_VALUE) {
        defaultValue = valWA._heterozygousValue;
      } else if (dgvCell.OwningColumn.Name == COL_HOMOZYGOUS_VALUE) {
        defaultValue = valWA._homozygousValue;
      }

      double newVal = GetCellValueAsDouble(dgvCell, defaultValue);
      if (dgvCell.OwningColumn.Name == COL_HETEROZYGOUS_VALUE) {
        valWA._heterozygousValue = newVal;
      } else if (dgvCell.OwningColumn.Name == COL_HOMOZYGOUS_VALUE) {
        valWA._homozygousValue = newVal;
      }


      // Storing the round-trip string makes the display exactly match the stored double.
      dgvCell.Value = newVal.ToString("R");   // R specifies several digits of precision, indeed.
    }

    /// <summary>
    /// Formatting or parsing errors are swallowed, and the edit is cancelled, which restores the
    /// cell's committed value.
    /// </summary>
    private void _dgvAlleles_DataError(object sender, DataGridViewDataErrorEventArgs e) {
      e.ThrowException = false;
      _dgvAlleles.CancelEdit();
    }

    private void _dgvAlleles_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
      for (int iRow0 = 0; iRow0 < e.RowCount; iRow0++) {
      }
    }
    #endregion

    #region dgv ctx menu methods
    private void _ctxMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
      string locusName = SelectedLocusName;
      bool isRowSelected = SelectedAllelesRowIndex >= 0;
      bool isLocusSelected = !string.IsNullOrEmpty(locusName);

      // Example: a locus with 4 alleles and 4 weighted entries disables both add items, while 4
      // alleles with 2 weighted entries enables them. Delete needs a current allele row, and
      // export needs at least one weighted allele.
      int nAlleles = isLocusSelected ? _curPop.GeneticsData.GetNumberOfAlleles(locusName) : 0;
      WeightedAlleles curWAs = _curInfo.LocusWeightedAllele(locusName);
      int nWAlleles = isLocusSelected && curWAs != null ? curWAs.Alleles.Count : 0;

      _ctxAdd.Enabled = isLocusSelected && nWAlleles < nAlleles;
      _ctxDelete.Enabled = isRowSelected && nWAlleles > 0;

      _ctxAddAll.Enabled = isLocusSelected && nWAlleles < nAlleles;
      _ctxDeleteAll.Enabled = nWAlleles > 0;

      _ctxImport.Enabled = isLocusSelected;
      _ctxExport.Enabled = nWAlleles > 0;

      // The menu is suppressed while a cell is being edited, so menu actions cannot run against an
      // uncommitted edit.
      e.Cancel = _dgvAlleles.CurrentCell != null && _dgvAlleles.CurrentCell.IsInEditMode;
    }

    /// <summary>
    /// GetNextUnusedAlleleIndex returns a negative value when nothing is free, and then nothing
    /// changes. A new allele starts with both values at 0.0. After it is added, the alleles grid,
    /// the loci label validation and the selected locus row's color are refreshed, in that order.
    /// </summary>
    private void _ctxAdd_Click(object sender, EventArgs e) {
      string locusName = SelectedLocusName;
      int nAlleleCoeffts = _curPop.GeneticsData.GetNumberOfAlleles(locusName);
      int iNextIndex = _curInfo.GetNextUnusedAlleleIndex(locusName, nAlleleCoeffts);

      if (iNextIndex >= 0) {
        _curInfo.AddWeightedAllele(locusName, new WeightedAllele(iNextIndex, 0.0, 0.0));
        UpdateAllelesDgvRows();
        UpdateLociLabelText();
        SetLociRowColor(SelectedLociRowIndex);
      }
    }

    /// <summary>
    /// Removes by the allele index stored in the row, not by row position; a row without a readable
    /// index is ignored.
    /// </summary>
    private void _ctxDelete_Click(object sender, EventArgs e) {
      string locusName = SelectedLocusName;
      int iRow = SelectedAllelesRowIndex;

      if (iRow > -1) {
        int alleleIndex = GetAlleleIndexAtRow(iRow);
        if (alleleIndex > -1) {
          _curInfo.RemoveWeightedAllele(locusName, alleleIndex);
          UpdateAllelesDgvRows();
          UpdateLociLabelText();
          SetLociRowColor(SelectedLociRowIndex);
        }
      }
    }

    /// <summary>
    /// Adds only the missing indexes. For example, with 4 alleles and index 1 already weighted, it
    /// adds 0, 2 and 3 with values 0.0 and leaves index 1's values untouched.
    /// </summary>
    private void _ctxAddAll_Click(object sender, EventArgs e) {
      string locusName = SelectedLocusName;
      int nAlleleCoeffts = _curPop.GeneticsData.GetNumberOfAlleles(locusName);
      for (int iAllele = 0; iAllele < nAlleleCoeffts; iAllele++) {
        if (!_curInfo.HasAlleleIndex(locusName, iAllele)) {
          _curInfo.AddWeightedAllele(locusName, new WeightedAllele(iAllele, 0.0, 0.0));
        }
      }

      UpdateAllelesDgvRows();
      UpdateLociLabelText();
      SetLociRowColor(SelectedLociRowIndex);
    }

    /// <summary>
    /// Clears every weighted allele of the selected locus, then refreshes the same three views as
    /// the other edits.
    /// </summary>
    private void _ctxDeleteAll_Click(object sender, EventArgs e) {
      string locusName = SelectedLocusName;
      _curInfo.RemoveAllWeightedAlleles(locusName);
      UpdateAllelesDgvRows();
      UpdateLociLabelText();
      SetLociRowColor(SelectedLociRowIndex);
    }

    private void _ctxImport_Click(object sender, EventArgs e) {
      string locusName = SelectedLocusName;
      if (string.IsNullOrEmpty(locusName)) { return; }

      // The file dialog starts in the scenario's current workspace folder; a cancelled dialog
      // changes nothing.
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
      dlg.Title = "Specify Import File";
      dlg.Filter = "Comma-separated Alleles files (*.txt;*.csv)|*.txt;*.csv";
      DialogResult dr = dlg.ShowDialog();

      if (dr != DialogResult.OK) { return; }

      MethodResult mr = _curInfo.ImportAlleles(locusName, dlg.FileName);

      // The views are refreshed whatever the import result, before the result message appears.
      UpdateAllelesDgvRows();
      UpdateLociLabelText();
      SetLociRowColor(SelectedLociRowIndex);

      // Any level below Error counts as completed. The icon follows the result level, so warnings
      // can still show under "Import Completed".
      string msg = (int)mr.Level < (int)MethodResult.FailLevel.Error ? "Import Completed" : "Import Failed";
      MessageBoxIcon mbi = MethodResultGui.GetLevelIcon(mr);
      MessageBox.Show(mr.Text, msg, MessageBoxButtons.OK, mbi);
    }

    private void _ctxExport_Click(object sender, EventArgs e) {
      string locusName = SelectedLocusName;
      if (string.IsNullOrEmpty(locusName)) { return; }

      SaveFileDialog dlg = new SaveFileDialog();
      dlg.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
      dlg.Title = "Specify Export File";
      dlg.Filter = "Comma-separated Alleles files (*.csv)|*.csv";
      DialogResult dr = dlg.ShowDialog();

      if (dr != DialogResult.OK) { return; }

      // Export only reads the trait, so no grid is refreshed.
      MethodResult mr = _curInfo.ExportAlleles(locusName, dlg.FileName);

      MessageBoxIcon mbi = MethodResultGui.GetLevelIcon(mr);
      string msg = (int)mr.Level < (int)MethodResult.FailLevel.Error ? "Export Completed" : "Export Failed";

      MessageBox.Show(mr.Text, msg, MessageBoxButtons.OK, mbi);
    }

    /// <summary>
    /// Not tied to a selected locus, so this can run with an empty alleles grid.
    /// </summary>
    private void _ctxImportLoci_Click(object sender, EventArgs e) {
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
      dlg.Title = "Specify Import File";
      dlg.Filter = "Comma-separated Locus files (*.txt;*.csv)|*.txt;*.csv";
      DialogResult dr = dlg.ShowDialog();

      if (dr != DialogResult.OK) { return; }

      MethodResult mr = _curInfo.ImportLoci(_curPop, dlg.FileName);
      // Rebuilding the loci rows also recolors them and resets their tooltips through
      // _dgvLoci_RowsAdded.
      UpdateLociDgvRows();
      UpdateLociLabelText();

      string msg = (int)mr.Level < (int)MethodResult.FailLevel.Error ? "Import Completed" : "Import Failed";
      MessageBoxIcon mbi = MethodResultGui.GetLevelIcon(mr);
      MessageBox.Show(mr.Text, msg, MessageBoxButtons.OK, mbi);
    }

    private void _ctxExportLoci_Click(object sender, EventArgs e) {

      SaveFileDialog dlg = new SaveFileDialog();
      dlg.InitialDirectory = _curPop.TheScenario.WSMgr.CurrentWorkspace.FullName;
      dlg.Title = "Specify Export File";
      dlg.Filter = "Comma-separated Locus files (*.csv)|*.csv";
      DialogResult dr = dlg.ShowDialog();

      if (dr != DialogResult.OK) { return; }

      // Writes the trait's loci to the chosen file; the title and icon follow the result level
      // exactly as for allele export.
      MethodResult mr = _curInfo.ExportLoci(dlg.FileName);

      MessageBoxIcon mbi = MethodResultGui.GetLevelIcon(mr);
      string msg = (int)mr.Level < (int)MethodResult.FailLevel.Error ? "Export Completed" : "Export Failed";

      MessageBox.Show(mr.Text, msg, MessageBoxButtons.OK, mbi);
    }
    #endregion

    /// <summary>
    /// The error tooltip is activated only when validation has stored text for the hovered label,
    /// so a valid label shows nothing.
    /// </summary>
    private void validation_MouseEnter(object sender, EventArgs e) {
      Control ctrl = sender as Control;
      string tt = _vtt.GetToolTip(ctrl);
      if (tt != "") {
        _vtt.Active = true;
        _vtt.Show(tt, ctrl);
      }
    }

    /// <summary>
    /// The tooltip is deactivated on leave, so it appears only while the pointer is over a label.
    /// </summary>
    private void validation_MouseLeave(object sender, EventArgs e) {
      Control ctrl = sender as Control;
      if (_vtt.Active) {
        _vtt.Hide(ctrl);
      }
      _vtt.Active = false;
    }

  }
}
