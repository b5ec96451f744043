/*
 * Shows the 256 pixel categories of a PixelCategories object as a grid of index, weight and title,
 * and writes user edits back into that object. SetDataSource stores the categories and workspace
 * and calls UpdateDgv, which rebuilds every row; RowsAdded then styles each new row from its
 * category's Active flag and Color and hides inactive rows unless ShowAllCategories is set. Typed
 * weights pass through CellParsing, which keeps the old value for non-numeric text, and
 * CellValidated copies the row's weight and title into the category. Context-menu actions change
 * the categories directly and then call UpdateDgv, with the series submenus rebuilt from the
 * workspace's hexmaps each time the menu opens.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Collections.Generic;

using HexSimDomain;

namespace HexSimGUIUtils
{
    public partial class CategoriesCtrl : UserControl
    {
        /// <summary>
        /// These names serve as column Name, header text and cell lookup key; UpdateDgv and
        /// SetValues pass values positionally as index, weight, title, so the column order in
        /// InitializeDgv must stay the same.
        /// </summary>
        private const  string   COL_CAT_INDEX           = "Index";
        private const  string   COL_CAT_WEIGHT          = "Weight";
        private const  string   COL_CAT_TITLE           = "Title";

        #region definitions
        private readonly Color                  ActiveTitleBackColor    = System.Drawing.SystemColors.ActiveCaption;
        private readonly Color                  ActiveTitleForeColor    = System.Drawing.SystemColors.ActiveCaptionText;
        private readonly Color                  InactiveTitleBackColor  = System.Drawing.SystemColors.InactiveCaption;
        private readonly Color                  InactiveTitleForeColor  = System.Drawing.SystemColors.InactiveCaptionText;
        /// <summary>
        /// Built in the constructor as a copy of the grid's default style with gray text, and
        /// applied by RowsAdded to rows of inactive categories.
        /// </summary>
        private readonly DataGridViewCellStyle  InactiveCellStyle;
        #endregion

        #region attributes
        private WorkspaceManager    _wsm        = null;
        private PixelCategories     _categories = null;
        private bool                _showIndices;
        private bool                _showAllCats;

        /// <summary>
        /// Created in InitializeCtx; the two series items get no Click handler, because their
        /// dropdowns are rebuilt with handler-bearing step items on every menu opening.
        /// </summary>
        private ToolStripMenuItem   _mnuZeroWeights;
        private ToolStripMenuItem   _mnuGetWeightsFromSeries;
        private ToolStripMenuItem   _mnuGetTextFromSeries;
        private ToolStripMenuItem   _mnuRampWeights;
        private ToolStripMenuItem   _mnuRampByIndex;

        /// <summary>
        /// Held as fields so that BuildHexMapSeriesSubmenu can attach the same delegate to every
        /// generated series/step item.
        /// </summary>
        private EventHandler        _ehGetWeights;
        private EventHandler        _ehGetTitles;
        #endregion

        #region constructor
        public CategoriesCtrl()
        {
            // Must run first: InitializeDgv and InitializeCtx use _dgv and _ctx created here, and
            // InactiveCellStyle copies the grid's DefaultCellStyle.
            InitializeComponent();
            _ehGetWeights       = new EventHandler(GetWeights_Click);
            _ehGetTitles        = new EventHandler(GetTitles_Click);

            InitializeDgv();
            InitializeCtx();

            InactiveCellStyle   = new DataGridViewCellStyle(_dgv.DefaultCellStyle);
            InactiveCellStyle.ForeColor = SystemColors.GrayText;

            _showIndices = false;
            _showAllCats = false;
            _dgv.RowHeadersVisible   = _showIndices;
            // The row header holds the category index, so it is sized to fit the widest index
            // "255" plus 26 pixels, and resizing is disabled to keep that width.
            Size rhSizeIdxMax = TextRenderer.MeasureText("255", _dgv.Font);
            _dgv.RowHeadersWidth     = 26 + rhSizeIdxMax.Width;
            _dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _lblTitle.ForeColor     = InactiveTitleForeColor;
            _lblTitle.BackColor     = InactiveTitleBackColor;
        }
        #endregion

        #region properties
        /// <summary>
        /// Shows or hides the row headers, which carry the index text set in RowsAdded; the Index
        /// column itself stays hidden.
        /// </summary>
        public bool ShowIndices
        {
            get { return _showIndices; }
            set
            {
                if (_showIndices != value)
                {
                    _showIndices = value;
                    _dgv.RowHeadersVisible = _showIndices;
                }
            }
        }

        /// <summary>
        /// Active rows are visible in both modes; inactive rows are visible only when this is true.
        /// The loop assumes the 256 rows that UpdateDgv adds whenever categories are set, and it
        /// returns early with no categories.
        /// </summary>
        public bool ShowAllCategories
        {
            get { return _showAllCats; }
            set
            {
                if (_showAllCats != value)
                {
                    _showAllCats = value;
                    if (_categories == null) return;

                    for (int idx = 0; idx < 256; ++idx)
                    {
                        if (_showAllCats) _dgv.Rows[idx].Visible = true;
                        else _dgv.Rows[idx].Visible = _categories.GetCategory(idx).Active;
                    }
                }
            }
        }

        #endregion

        #region external methods
        /// <summary>
        /// Both references are replaced before the rebuild; a null category set leaves the grid
        /// empty.
        /// </summary>
        public void SetDataSource(PixelCategories cats, WorkspaceManager wsm)
        {
            _categories     = cats;
            _wsm            = wsm;
            UpdateDgv();
        }

        //  Allow minimal writeback on focus change to category
        public void ForceFocusWriteback()
        {
            // EndEdit commits any pending edit first, so the cells hold the typed values before
            // they are copied into the category.
            if (_categories == null || _dgv.CurrentCell == null) return;

            _dgv.EndEdit();
            DataGridViewCell currCell = _dgv.CurrentCell;
            if ((currCell.RowIndex <0) || (currCell.ColumnIndex < 0)) return;

            DataGridViewRow row = currCell.OwningRow;
            // The row index equals the category index because UpdateDgv adds rows 0 to 255 in
            // order.
            PixelCategory cat   = _categories.GetCategory(currCell.RowIndex);

            cat.Weight          = Convert.ToInt32(row.Cells[COL_CAT_WEIGHT].Value);
            cat.Text            = Convert.ToString(row.Cells[COL_CAT_TITLE].Value);
            // Rewrites the row with the values read back from the category, so the grid shows what
            // the category holds.
            row.SetValues(currCell.RowIndex, cat.Weight, cat.Text);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Clears any designer items and rebuilds the menu in display order: zero, weights from
        /// series, titles from series, ramp selected, ramp by index.
        /// </summary>
        private void InitializeCtx()
        {
            _ctx.Items.Clear();
            _mnuZeroWeights = new ToolStripMenuItem();
            _mnuZeroWeights.Name        = "_mnuZeroWeights";
            _mnuZeroWeights.Text        = "Zero All Weight Values";
            _mnuZeroWeights.TextAlign   = ContentAlignment.MiddleLeft;
            _mnuZeroWeights.Click      += new EventHandler(_mnuZeroWeights_Click);
            _ctx.Items.Add(_mnuZeroWeights);

            _mnuGetWeightsFromSeries = new ToolStripMenuItem();
            _mnuGetWeightsFromSeries.Name  = "_mnuFromHexMapSeries";
            _mnuGetWeightsFromSeries.Text  = "Get Weights From Series/Step ...";
            _mnuGetWeightsFromSeries.TextAlign = ContentAlignment.MiddleLeft;
            _ctx.Items.Add(_mnuGetWeightsFromSeries);

            _mnuGetTextFromSeries = new ToolStripMenuItem();
            _mnuGetTextFromSeries.Name  = "_mnuGetTextFromSeries";
            _mnuGetTextFromSeries.Text  = "Get Titles From Series/Step ...";
            _mnuGetTextFromSeries.TextAlign = ContentAlignment.MiddleLeft;
            _ctx.Items.Add(_mnuGetTextFromSeries);

            _mnuRampWeights             = new ToolStripMenuItem();
            _mnuRampWeights.Name        = "_mnuRampWeights";
            _mnuRampWeights.Text        = "Ramp Selected Weights";
            _mnuRampWeights.TextAlign   = ContentAlignment.MiddleLeft;
            _mnuRampWeights.Click      += new EventHandler(_mnuRampWeights_Click);
            _ctx.Items.Add(_mnuRampWeights);

            _mnuRampByIndex             = new ToolStripMenuItem();
            _mnuRampByIndex.Name        = "_mnuRampByIndex";
            _mnuRampByIndex.Text        = "Ramp Weights By Index";
            _mnuRampByIndex.TextAlign   = ContentAlignment.MiddleLeft;
            _mnuRampByIndex.Click      += new EventHandler(_mnuRampByIndex_Click);
            _ctx.Items.Add(_mnuRampByIndex);
        }

        /// <summary>
        /// Index is hidden and read-only; Weight and Index are int-typed, so CellParsing handles
        /// them, and Title fills the remaining width with a 50-pixel minimum.
        /// </summary>
        private void InitializeDgv()
        {
            _dgv.Columns.Clear();
            _dgv.RowHeadersVisible   = false;

            DataGridViewTextBoxColumn col;
            col                 = new DataGridViewTextBoxColumn();
            col.Name            = COL_CAT_INDEX;
            col.HeaderText      = COL_CAT_INDEX;
            col.ValueType       = typeof(int);
            col.ReadOnly        = true;
            col.Visible         = false;
            col.SortMode        = DataGridViewColumnSortMode.NotSortable;
            col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            col.AutoSizeMode    = DataGridViewAutoSizeColumnMode.ColumnHeader;
            col.MinimumWidth    = 10;
            _dgv.Columns.Add(col);

            col                 = new DataGridViewTextBoxColumn();
            col.Name            = COL_CAT_WEIGHT;
            col.HeaderText      = COL_CAT_WEIGHT;
            col.ValueType       = typeof(int);
            col.ReadOnly        = false;
            col.Visible         = true;
            col.SortMode        = DataGridViewColumnSortMode.NotSortable;
            col.HeaderCell.Style.Alignment  = DataGridViewContentAlignment.MiddleCenter;
            col.CellTemplate.Style.Alignment= DataGridViewContentAlignment.MiddleCenter;
            col.AutoSizeMode    = DataGridViewAutoSizeColumnMode.AllCells;
            col.MinimumWidth    = 10;
            _dgv.Columns.Add(col);

            col                 = new DataGridViewTextBoxColumn();
            col.Name            = COL_CAT_TITLE;
            col.HeaderText      = COL_CAT_TITLE;
            col.ValueType       = typeof(string);
            col.ReadOnly        = false;
            col.Visible         = true;
            col.SortMode        = DataGridViewColumnSortMode.NotSortable;
            col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            col.AutoSizeMode    = DataGridViewAutoSizeColumnMode.Fill;
            col.FillWeight      = 100.0F;
            col.MinimumWidth    = 50;
            _dgv.Columns.Add(col);
        }

        /// <summary>
        /// CellValidated is detached while rows are cleared, added and the current cell moved, so
        /// this rebuild does not copy grid values back into the categories; it is attached again at
        /// the end.
        /// </summary>
        private void UpdateDgv()
        {
            _dgv.CellValidated -= new DataGridViewCellEventHandler(_dgv_CellValidated);
            _dgv.Rows.Clear();

            if (_categories == null) return;

            // The current cell lands on the weight of the first active category; for example, with
            // categories 0 to 2 inactive and 3 active it becomes row 3, Weight. With no active
            // category the current cell is left unset.
            int firstCat = -1;
            for (int idx = 0; idx < 256; ++idx)
            {
                PixelCategory cat = _categories.GetCategory(idx);
                _dgv.Rows.Add(idx, cat.Weight, cat.Text);
                if (firstCat < 0 && cat.Active) firstCat = idx;
            }
            if (firstCat >= 0)  _dgv.CurrentCell = _dgv[COL_CAT_WEIGHT, firstCat];
            _dgv.CellValidated += new DataGridViewCellEventHandler(_dgv_CellValidated);
        }

        /// <summary>
        /// Leaves the dropdown empty when there is no workspace, no categories or no hexmaps.
        /// Series are listed in name order; a series with more than one time step gets its own
        /// submenu with one item per step, and a single-step series gets one direct item. Item text
        /// has the form "name : step", which GetWeights_Click and GetTitles_Click parse back.
        /// </summary>
        private void BuildHexMapSeriesSubmenu(ToolStripMenuItem mnuItem, EventHandler eh)
        {
            mnuItem.DropDown.Items.Clear();
            if (_wsm == null) return;
            if (_categories == null) return;

            HexmapsManager hmMgr   = _wsm.HMMgr;
            if (hmMgr.Empty) return;

            List<string>    seriesNameList = new List<string>(hmMgr.SeriesNames);
            seriesNameList.Sort();
            foreach (string seriesName in seriesNameList)
            {
                HexMapSeries hmSeries = hmMgr[seriesName];
                if (hmSeries.TimeSequence.Keys.Count > 1)
                {
                    ToolStripMenuItem mnuSubItem  = new ToolStripMenuItem(hmSeries.Name);
                    foreach (uint stepInSeries in hmSeries.TimeSequence.Keys)
                    {
                        string mapName      = hmSeries.Name + " : " + stepInSeries;
                        ToolStripMenuItem mnuSeriesStepItem = new ToolStripMenuItem(mapName, null, eh);
                        mnuSubItem.DropDown.Items.Add(mnuSeriesStepItem);
                    }
                    mnuItem.DropDown.Items.Add(mnuSubItem);
                }
                else
                {
                    string mapName      = hmSeries.Name + " : " + hmSeries.TimeSequence.Keys[0];
                    ToolStripMenuItem mnuSeriesStepItem = new ToolStripMenuItem(mapName, null, eh);
                    mnuItem.DropDown.Items.Add(mnuSeriesStepItem);
                }
            }
        }
        #endregion

        #region GUI event handlers
        private void _lblTitle_Click(object sender, EventArgs e)
        {
            _dgv.Focus();
        }
        #endregion

        #region context menu event handlers
        /// <summary>
        /// The submenus are rebuilt on every opening so they match the current hexmaps. Both ramp
        /// actions are disabled while all categories are shown, and ramping the selection also
        /// needs more than one selected cell.
        /// </summary>
        private void _ctx_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BuildHexMapSeriesSubmenu(_mnuGetWeightsFromSeries, _ehGetWeights);
            BuildHexMapSeriesSubmenu(_mnuGetTextFromSeries, _ehGetTitles);

            bool bValidCtx          = (_wsm != null);
            bool bActiveCategories  = ((_categories != null) && (_categories.Active > 0));
            bool bMultipleSelected  = (_dgv.SelectedCells.Count > 1);

            _mnuZeroWeights.Enabled             = bActiveCategories;
            _mnuGetWeightsFromSeries.Enabled    = bValidCtx && bActiveCategories;
            _mnuRampWeights.Enabled             = bActiveCategories && (!_showAllCats) && bMultipleSelected;
            _mnuRampByIndex.Enabled             = bActiveCategories && (!_showAllCats);
        }

        /// <summary>
        /// The categories object zeroes the weights of its active categories, and the grid is then
        /// rebuilt to show the result.
        /// </summary>
        private void _mnuZeroWeights_Click(object sender, EventArgs e)
        {
            if (_categories == null) return;
            _categories.ZeroActiveWeights();
            UpdateDgv();
        }

        private void _mnuRampWeights_Click(object sender, EventArgs e)
        {
            if (_categories == null) return;

            // Collects each selected row once, keeping only active categories; for example,
            // selected cells in rows 7, 3, 3 and 5 give 7, 3, 5, which is sorted to 3, 5, 7 below.
            List<int> cellList  = new List<int>(_dgv.SelectedCells.Count);
            foreach (DataGridViewCell cell in _dgv.SelectedCells)
            {
                if (cellList.Contains(cell.RowIndex)) continue;
                if (_categories.GetCategory(cell.RowIndex).Active) cellList.Add(cell.RowIndex);
            }

            // At least two distinct active rows are needed. After sorting, the first and last
            // entries are the lowest and highest indices, and they seed the dialog with their
            // titles, title-cell colors and the first row's weight.
            if (cellList.Count < 2) return;
            cellList.Sort();

            DataGridViewRow rowFirst    = _dgv.Rows[cellList[0]];
            DataGridViewRow rowLast     = _dgv.Rows[cellList[cellList.Count-1]];
            CategoriesRampDialog crd    = new CategoriesRampDialog();

            string  fcCat   = Convert.ToString(rowFirst.Cells[COL_CAT_TITLE].Value);
            Color   fcCol   = rowFirst.Cells[COL_CAT_TITLE].Style.BackColor;
            Color   fcTxt   = rowFirst.Cells[COL_CAT_TITLE].Style.ForeColor;
            crd.SetFirstCategory(fcCat, fcCol, fcTxt);

            string  lcCat   = Convert.ToString(rowLast.Cells[COL_CAT_TITLE].Value);
            Color   lcCol   = rowLast.Cells[COL_CAT_TITLE].Style.BackColor;
            Color   lcTxt   = rowLast.Cells[COL_CAT_TITLE].Style.ForeColor;
            crd.SetLastCategory(lcCat, lcCol, lcTxt);

            int     iValue  = Convert.ToInt32(rowFirst.Cells[COL_CAT_WEIGHT].Value);
            crd.SetIntialValue(iValue);

            if (crd.ShowDialog() != DialogResult.OK) return;

            MethodResult mr = _categories.RampSpecifiedWeights(cellList.ToArray(),
                crd.InitialValue, crd.IncrementValue);

            // UpdateDgv clears all rows, so the current cell and the weight-cell selection of the
            // ramped rows are restored afterwards.
            UpdateDgv();

            _dgv.CurrentCell = _dgv[COL_CAT_WEIGHT, cellList[0]];
            foreach (int i in cellList) _dgv.Rows[i].Cells[COL_CAT_WEIGHT].Selected = true;

            // The higher threshold is checked first and returns, so each result shows at most one
            // message: an error above Warning, or an exclamation above Information.
            if (mr.Level > MethodResult.FailLevel.Warning)
            {
                MessageBox.Show(mr.Text, "Ramp Operation Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (mr.Level > MethodResult.FailLevel.Information)
            {
                MessageBox.Show(mr.Text, "Incomplete Ramp Operation",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void _mnuRampByIndex_Click(object sender, EventArgs e)
        {
            if (_categories == null) return;
            _categories.RampWeightsByIndex();
            UpdateDgv();
        }

        /// <summary>
        /// Splits the clicked item's "series : step" text at the last colon. For "Pop : 12" the
        /// colon is at 4, the series name is "Pop" (the space before the colon is dropped by
        /// coIdx-1), and " 12" parses to 12, since uint.Parse accepts surrounding white space.
        /// </summary>
        private void GetWeights_Click(object sender, EventArgs e)
        {
            HexmapsManager hmMgr   = _wsm.HMMgr;
            string  mapSpecText     = ((ToolStripDropDownItem)sender).Text;
            int     coIdx           = mapSpecText.LastIndexOf(':');
            string  seriesName      = mapSpecText.Substring(0,coIdx-1);
            string  tsStepText      = mapSpecText.Substring(coIdx+1);
            uint    tsStep          = uint.Parse(tsStepText);
            PixelCategories cats    = hmMgr.GetTimeSeriesDerivation(seriesName, tsStep);
            // Weights are copied index by index from the derived category set, and the grid is
            // rebuilt; when the result tests false, its text is shown as a warning.
            MethodResult mr         = _categories.SetWeightsByIndex(cats);
            UpdateDgv();
            if (!mr)
            {
                MessageBox.Show(mr.Text, "Inexact Weight Assignment",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Parses the item text the same way as GetWeights_Click, but copies category titles
        /// instead of weights.
        /// </summary>
        private void GetTitles_Click(object sender, EventArgs e)
        {
            HexmapsManager hmMgr   = _wsm.HMMgr;
            string  mapSpecText     = ((ToolStripDropDownItem)sender).Text;
            int     coIdx           = mapSpecText.LastIndexOf(':');
            string  seriesName      = mapSpecText.Substring(0,coIdx-1);
            string  tsStepText      = mapSpecText.Substring(coIdx+1);
            uint    tsStep          = uint.Parse(tsStepText);
            PixelCategories cats    = hmMgr.GetTimeSeriesDerivation(seriesName, tsStep);
            MethodResult mr         = _categories.SetTextByIndex(cats);
            UpdateDgv();
            if (!mr)
            {
                MessageBox.Show(mr.Text, "Inexact Weight Assignment",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region document event handlers
        /// <summary>
        /// Applies only to int-typed columns, in practice Weight, since Index is read-only.
        /// Unparseable text keeps the cell's current value rather than raising a data error; for
        /// example, typing "abc" over 5 leaves 5.
        /// </summary>
        private void _dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.DesiredType == typeof(int))
            {
                int v;
                bool b  = int.TryParse(e.Value.ToString(), out v);
                e.Value = b ? v : _dgv[e.ColumnIndex,e.RowIndex].Value;
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Also wired to CellEndEdit, which fires after the value is committed. Both the weight and
        /// the title are copied into the category whichever cell changed, and the row is then
        /// rewritten from the category.
        /// </summary>
        private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (_categories == null) return;
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            DataGridViewRow row = _dgv.Rows[e.RowIndex];

            PixelCategory cat   = _categories.GetCategory(e.RowIndex);
            cat.Weight          = Convert.ToInt32(row.Cells[COL_CAT_WEIGHT].Value);
            cat.Text            = Convert.ToString(row.Cells[COL_CAT_TITLE].Value);
            row.SetValues(e.RowIndex, cat.Weight, cat.Text);
        }

        /// <summary>
        /// Each new row's index is taken to be its category index. Its header shows the index text,
        /// and inactive rows are made read-only, gray and hidden unless all categories are shown.
        /// The title cell of an active row takes the category color, with white text when
        /// DrawingUtils.BackColorTooDark says the color is too dark and black text otherwise.
        /// </summary>
        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (_categories == null) return;

            for (int rowToAdd = 0; rowToAdd < e.RowCount; ++rowToAdd)
            {
                int insertionRow                = e.RowIndex + rowToAdd;
                DataGridViewRow gridRow         = _dgv.Rows[insertionRow];
                PixelCategory cat               = _categories.GetCategory(insertionRow);
                gridRow.HeaderCell.Value        = insertionRow.ToString();
                gridRow.ReadOnly                = !cat.Active;
                if (cat.Active)
                {
                    gridRow.Cells[COL_CAT_TITLE].Style.BackColor = cat.Color;
                    gridRow.Cells[COL_CAT_TITLE].Style.ForeColor = (DrawingUtils.BackColorTooDark(cat.Color)) ? System.Drawing.Color.White : System.Drawing.Color.Black;
                }
                gridRow.DefaultCellStyle        = cat.Active ? _dgv.DefaultCellStyle : InactiveCellStyle;

                _dgv.Rows[insertionRow].Visible = _showAllCats || _categories.GetCategory(insertionRow).Active;
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// While focus is inside the control, the title label uses the active caption colors;
        /// OnLeave and the constructor set the inactive ones.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            _lblTitle.ForeColor     = ActiveTitleForeColor;
            _lblTitle.BackColor     = ActiveTitleBackColor;
            base.OnEnter(e);
        }   // end OnEnter override


        protected override void OnLeave(EventArgs e)
        {
            _lblTitle.ForeColor     = InactiveTitleForeColor;
            _lblTitle.BackColor     = InactiveTitleBackColor;
            base.OnLeave(e);
        }   // end OnLeave override
        #endregion
    }   // end class CategoriesCtrl
}   // end namespace HexSimGUIUtils
