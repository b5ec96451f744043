/*
 * Shows the weight and title of 256 pixel categories in a grid, one row per category index, and
 * hides rows whose category is inactive. Cell edits flow back into the matching PixelCategory when
 * a cell is validated or its edit ends, and when the form loses focus; the row is then redrawn
 * from the category. The Data menu zeroes weights, ramps the selected weights through a
 * CategoriesRampDialog, or copies weights from a hexmap series step, and each of these refreshes
 * the whole grid. The form is resized to fit the active categories whenever a category set is
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI {
  public partial class CategoriesDialog : Form {

    /// <summary>
    /// The order matters: InitializeComponent creates the grid, InitializeDgv adds the 256 rows,
    /// and only then can SetCategories fill those rows.
    /// </summary>
    public CategoriesDialog(PixelCategories categories, WorkspaceManager wsm) {
      _wsm = wsm;
      InitializeComponent();
      InitializeDgv();
      SetCategories(categories);
    }

    /// <summary>
    /// With null, the grid is left as it is and UpdateFormSize keeps the current client size.
    /// </summary>
    public void SetCategories(PixelCategories categories) {
      _categories = categories;
      UpdateDgv();
      UpdateFormSize();
    }

    /// <summary>
    /// The int ValueType is what _dgv_CellParsing checks to find the weight column. The row count
    /// is fixed, so a row index is always the category index.
    /// </summary>
    private void InitializeDgv() {
      var pcatScore = _dgv.Columns["PcatScore"];
      pcatScore.ValueType = typeof(int);
      pcatScore.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
      _dgv.Rows.Add(256);
    }

    private void UpdateDgv() {
      if (_categories == null) {
        return;
      }
      // The current cell is put on the first active row, or on row 0 when no category is active.
      int firstActive = -1;
      for (int i = 0; i < 256; i++) {
        PixelCategory pxlCat = _categories.GetCategory(i);
        if (firstActive < 0 && pxlCat.Active) {
          firstActive = i;
        }
        _dgv.Rows[i].Visible = pxlCat.Active;
        UpdateDgvRow(_dgv.Rows[i], pxlCat);
      }
      if (firstActive < 0) {
        firstActive = 0;
      }
      _dgv.CurrentCell = _dgv[0, firstActive];
    }

    /// <summary>
    /// Sizes the form to show every active row. For example, with a 24-pixel menu, a 23-pixel
    /// header, 22-pixel rows and 10 active categories, the fixed height is 24+23+1=48 and the
    /// visible height is 48+10*22=268.
    /// </summary>
    private void UpdateFormSize() {
      SuspendLayout();
      // non-client height and width: title bar and borders.
      int margin = Height - ClientSize.Height;
      int margin2 = Width - ClientSize.Width;

      // calculate needed fixed height
      int fixedHeight = _mnuMain.Height;
      fixedHeight += _dgv.ColumnHeadersHeight;
      fixedHeight++;
      // calculate needed fixed width...
      int fixedWidth = _dgv.Columns["PcatScore"].Width;
      fixedWidth += _dgv.Columns["PcatText"].MinimumWidth;
      fixedWidth += SystemInformation.VerticalScrollBarWidth;
      // plus datagridview border
      fixedWidth++;
      int visHeight = (_categories == null) ? ClientSize.Height
        : fixedHeight + _categories.Active * _dgv.RowTemplate.Height;
      int visWidth = (_categories == null) ? ClientSize.Width : fixedWidth;
      int finalHeight = margin + visHeight;
      int finalWidth = margin2 + visWidth;
      Size newSize = new Size(finalWidth, finalHeight);
      // Limits and size are only reset when the computed size differs from the current one.
      if (Size != newSize) {
        int minWidth = finalWidth;
        // The minimum height leaves room for four rows, or for the whole content when it is
        // shorter than that.
        int minHeight = margin + fixedHeight + 4 * _dgv.RowTemplate.Height;
        if (finalHeight < minHeight) {
          minHeight = finalHeight;
        }
        MinimumSize = new Size(minWidth, minHeight);

        Rectangle wholeDesktop = SystemInformation.VirtualScreen;
        int maxWidth = wholeDesktop.Width;
        // The height may not exceed the working area or the content, so the form can only be made
        // shorter than its fitted size.
        int maxHeight = SystemInformation.WorkingArea.Height;
        if (finalHeight < maxHeight) {
          maxHeight = finalHeight;
        }
        MaximumSize = new Size(maxWidth, maxHeight);
        Size = newSize;
      }
      ResumeLayout();
    }

    private void UpdateDgvRow(DataGridViewRow dgvRow, PixelCategory pxlCat) {
      int weight = pxlCat.Weight;
      string title = pxlCat.Text;
      Color pixelColor = pxlCat.Color;
      // The value order must match the column order: weight first, then title.
      dgvRow.SetValues(new Object[] { weight, title });
      dgvRow.Cells["PcatText"].Style.BackColor = pixelColor;
      // Dark category colors get white text and the others get black.
      dgvRow.Cells["PcatText"].Style.ForeColor = DrawingUtils.BackColorTooDark(pixelColor) ? Color.White : Color.Black;
    }

    private void UpdatePixelCategory(PixelCategory pxlCat, DataGridViewRow dgvRow) {
      // A null cell becomes weight 0 and an empty title.
      int weight = Convert.ToInt32(dgvRow.Cells["PcatScore"].Value);
      string title = Convert.ToString(dgvRow.Cells["PcatText"].Value);
      pxlCat.Weight = weight;
      pxlCat.Text = title;
    }

    /// <summary>
    /// The row is written back from the category, so it shows the values the category holds after
    /// the assignment.
    /// </summary>
    private void CatRowValidationUpdate(int idx) {
      var dgvRow = _dgv.Rows[idx];
      var pxlCat = _categories.GetCategory(idx);
      UpdatePixelCategory(pxlCat, dgvRow);
      UpdateDgvRow(dgvRow, pxlCat);
    }

    /// <summary>
    /// While the manager is empty, the old items are kept. Each item's text has the form "series :
    /// step", which GetScores_Click parses. Series are sorted by name, and steps follow the key
    /// order of TimeSequence.
    /// </summary>
    private void BuildHexmapSeriesSubmenu() {
      HexmapsManager hmm = _wsm.HMMgr;
      if (hmm.Empty) {
        return;
      }
      _mnuFromHexmapSeries.DropDown.Items.Clear();
      List<string> seriesNames = new List<string>(hmm.SeriesNames);
      seriesNames.Sort();
      foreach (string hmName in seriesNames) {
        HexMapSeries hmSeries = hmm[hmName];
        foreach (uint seriesStep in hmSeries.TimeSequence.Keys) {
          string seriesStepItem = hmSeries.Name + " : " + seriesStep;
          EventHandler itemClick = new EventHandler(GetScores_Click);
          ToolStripMenuItem toolItem = new ToolStripMenuItem(seriesStepItem, null, itemClick);
          _mnuFromHexmapSeries.DropDown.Items.Add(toolItem);
        }
      }
    }

    #region Form Event Handlers
    private void _mnuMain_MenuActivate(object sender, EventArgs e) {
      // Enabling is worked out each time the menu opens, so it reflects the current selection and
      // workspace.
      _mnuZeroScores.Enabled = (_categories != null) && (_categories.Active > 0);
      _mnuFromHexmapSeries.Enabled = !_wsm.HMMgr.Empty;
      _mnuRampScores.Enabled = _dgv.SelectedCells.Count > 1;
    }

    private void _mnuZeroScores_Click(object sender, EventArgs e) {
      int rowIdx = _dgv.CurrentCell.RowIndex;
      int colIdx = _dgv.CurrentCell.ColumnIndex;
      // Clearing the current cell commits and validates any pending edit before the weights are
      // zeroed. The original cell is restored afterwards.
      _dgv.CurrentCell = null;
      _categories.ZeroActiveWeights();
      UpdateDgv();
      _dgv.CurrentCell = _dgv[colIdx, rowIdx];
    }

    private void _mnuRampScores_Click(object sender, EventArgs e) {
      if (_dgv.SelectedCells.Count < 2) {
        return;
      }
      // After sorting, the first and last entries are the top and bottom selected rows. They seed
      // the dialog with their titles and colors, and the top row supplies the starting weight.
      List<int> rowIdxs = new List<int>(_dgv.SelectedCells.Count);
      foreach (DataGridViewCell dgvCell in _dgv.SelectedCells) {
        rowIdxs.Add(dgvCell.RowIndex);
      }
      rowIdxs.Sort();
      DataGridViewRow firstRow = _dgv.Rows[rowIdxs[0]];
      DataGridViewRow lastRow = _dgv.Rows[rowIdxs[rowIdxs.Count - 1]];
      CategoriesRampDialog rampDlg = new CategoriesRampDialog();
      {
        string catName = Convert.ToString(firstRow.Cells["PcatText"].Value);
        Color catPixelBack = firstRow.Cells["PcatText"].Style.BackColor;
        Color catPixelFore = firstRow.Cells["PcatText"].Style.ForeColor;
        rampDlg.SetFirstCategory(catName, catPixelBack, catPixelFore);
        catName = Convert.ToString(lastRow.Cells["PcatText"].Value);
        catPixelBack = lastRow.Cells["PcatText"].Style.BackColor;
        catPixelFore = lastRow.Cells["PcatText"].Style.ForeColor;
        rampDlg.SetLastCategory(catName, catPixelBack, catPixelFore);
        int initialWeight = Convert.ToInt32(firstRow.Cells["PcatScore"].Value);
        rampDlg.SetIntialValue(initialWeight);
      }
      DialogResult result = rampDlg.ShowDialog();
      if (result != DialogResult.OK) {
        return;
      }
      MethodResult actionResult = _categories.RampSpecifiedWeights(rowIdxs.ToArray(),
        rampDlg.InitialValue, rampDlg.IncrementValue);
      // UpdateDgv moves the current cell, so the cursor and the weight-cell selection are put back
      // on the ramped rows before any message is shown.
      UpdateDgv();
      _dgv.CurrentCell = _dgv["PcatScore", rowIdxs[0]];
      foreach (int idx in rowIdxs) {
        _dgv.Rows[idx].Cells["PcatScore"].Selected = true;
      }
      // A result above Warning is reported as an error. A result above Information, up to Warning,
      // is reported as a warning.
      if (actionResult.Level > MethodResult.FailLevel.Warning) {
        MessageBox.Show(actionResult.Text, "Ramp Operation Failed",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if (actionResult.Level > MethodResult.FailLevel.Information) {
        MessageBox.Show(actionResult.Text, "Incomplete Ramp Operation",
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    private void GetScores_Click(object sender, EventArgs e) {
      HexmapsManager hmm = _wsm.HMMgr;
      string seriesStepItem = (sender as ToolStripDropDownItem).Text;
      // For "Habitat : 12", the colon is at index 8, so the name is Substring(0, 7) = "Habitat",
      // dropping the space, and " 12" parses to 12 because surrounding whitespace is allowed.
      // LastIndexOf lets a series name itself contain a colon.
      int idx = seriesStepItem.LastIndexOf(':');
      string seriesName = seriesStepItem.Substring(0, idx - 1);
      string timeStepStr = seriesStepItem.Substring(idx + 1);
      uint timeStep = UInt32.Parse(timeStepStr);
      PixelCategories refPixelCat = hmm.GetTimeSeriesDerivation(seriesName, timeStep);
      MethodResult result = _categories.SetWeightsByIndex(refPixelCat);
      UpdateDgv();
      if (!result) {
        MessageBox.Show(result.Text, "Inexact Weight Assignment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Only the int weight column is handled. "12" becomes 12, while text that is not an integer,
    /// such as "abc", keeps the cell's previous value. ParsingApplied stops the grid's own
    /// conversion.
    /// </summary>
    private void _dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
      int colIdx = e.ColumnIndex;
      int rowIdx = e.RowIndex;
      DataGridView dgv = sender as DataGridView;
      DataGridViewColumn dgvColumn = dgv.Columns[colIdx];
      if (dgvColumn.ValueType != typeof(int)) {
        return;
      }
      int val;
      bool parsed = Int32.TryParse(e.Value.ToString(), out val);
      // if coercion fails, don't let the new value in.
      e.Value = (parsed) ? val : dgv[colIdx, rowIdx].Value;
      e.ParsingApplied = true;
    }

    private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e) {
      // The whole row is pushed to its category whichever column changed.
      CatRowValidationUpdate(e.RowIndex);
    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
    }

    protected override void OnActivated(EventArgs e) {
      // Rebuilt on each activation so the submenu lists series and steps added while the form was
      // inactive.
      BuildHexmapSeriesSubmenu();
      base.OnActivated(e);
    }

    protected override void OnDeactivate(EventArgs e) {
      // Committing the pending edit first keeps text typed just before switching windows.
      _dgv.EndEdit();
      CatRowValidationUpdate(_dgv.CurrentRow.Index);
      base.OnDeactivate(e);
    }
    #endregion // Form Event Handlers

    #region Private fields
    /// <summary>
    /// Null until a category set is assigned. The handlers that read it assume it has been set.
    /// </summary>
    private PixelCategories _categories;
    private WorkspaceManager _wsm;
    #endregion
  }
}
