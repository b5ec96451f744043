/*
 * Edits a Mutate event. The user picks a population, picks which genetic loci carry mutators in a
 * one-column grid, ticks the traits for the current locus, and edits that locus's trait-stratified
 * rate matrices on a Rates tab that is shown only when the locus has mutator data. SetDataSource
 * stores the event and fills the lists, and UpdateState then pushes the event's values into the
 * controls. The grid's current cell is the shared state: most handlers read it through
 * GetCurrentLocusName to decide which locus to act on. Edits are written straight into the event,
 * and validation results are shown as error tooltips and as grid cell error text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI {
    public partial class MutateCtrl : HexSimEventCtrl {
        /// <summary>
        /// Event being edited; null until SetDataSource runs, and several handlers dereference it
        /// without a null check.
        /// </summary>
        Mutate _curEv;
        /// <summary>
        /// Context menu items for the matrix control and for the mutator grid; each set is built
        /// once and then reused.
        /// </summary>
        List<ToolStripItem> _tsdMenuItems;
        List<ToolStripItem> _dgvMenuItems;
        ToolStripMenuItem _mnuZeroData;
        ToolStripMenuItem _mnuAddMutator;
        ToolStripMenuItem _mnuDelMutator;
        /// <summary>
        /// Name of the grid's only column, used to index cells in every row lookup.
        /// </summary>
        const string COL_LOCUS_NAME = "_colLocusName";

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because every later step touches the controls it
        /// creates; the grid column has to exist before any rows are added.
        /// </summary>
        public MutateCtrl() : base() {
            InitializeComponent();
            InitializeMutatorsDgv();
            _tabCtrl.SelectedIndexChanged += _tabCtrl_SelectedIndexChanged;
            // Uses the arrow characters only when the matrix control reports that font, and falls
            // back to plain ASCII text otherwise.
            if (_tsdCtrl.TopLeftCellFont() == "Arial Unicode MS") {
                _tsdCtrl.SetTopLeftCell("Allele Pairs ⇒\nCombinations ⇓");
            } else {
                _tsdCtrl.SetTopLeftCell("Allele Pairs ->\nCombinations vv");
            }
            InitTraitStratifiedCtrlCtxMenu();
            InitMutatorsDgvCtrlCtxMenu();
        } // end ctor
        #endregion

        #region IEventCtrl methods

        /// <summary>
        /// Gives the base class and host access to the population selector.
        /// </summary>
        public override ComboBox PopComboBox {
            get {
                return _cbxPopulation;
            }
        }

        /// <summary>
        /// The cast throws if src is not a Mutate. Population names are filtered by the event's
        /// type, and the trait list and log parameters are set before UpdateState copies values
        /// into the controls.
        /// </summary>
        public override void SetDataSource(object src, params object[] pars) {
            _curEv = (Mutate)src;
            PopParametersMgr popMgr = _curEv.TheScenario.PopParams;
            _cbxPopulation.InitSelectionItems(popMgr.GetPopParametersNames(_curEv.GetType()));
            InitTraitsList(_ckbTraits, _curEv.Population);
            _logParams.SetDataSource(_curEv);
            UpdateState();
        }

        /// <summary>
        /// Empty; OnLoad calls it.
        /// </summary>
        public override void InitState() {
        }

        /// <summary>
        /// Returns without doing anything when no event has been set.
        /// </summary>
        public override void UpdateState() {
            if (_curEv == null) {
                return;
            }
            _tbxDescribe.Text = _curEv.Description;
            UpdatePopulationRelatedState();
            _logParams.UpdateState();
        }

        public override MethodResult Reload() {
            return _curEv.Reload();
        }
        #endregion

        #region Host methods

        /// <summary>
        /// Rebuilding the grid replaces its rows and current cell, so the matrix data is loaded
        /// afterwards for whichever locus is current once the rebuild is done.
        /// </summary>
        void UpdatePopulationRelatedState() {
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            UpdateMutatorsDgvState();
            SetMutatorDataSource(GetCurrentLocusName());
        }

        /// <summary>
        /// Label choice, for example: an empty trait list gives "(No Traits)"; traits but no
        /// current cell gives "(No Mutator Selected)"; otherwise "L1: mutator Traits" for locus L1.
        /// Validation still runs when the locus name is "".
        /// </summary>
        void UpdateTraitsCtrlState(ITraitStratifiedData tsData) {
            string curLocusName = GetCurrentLocusName();
            SetSelectedTraitNames(_ckbTraits, tsData.RowTraits);
            if (_ckbTraits.Items.Count == 0) {
                _lblTraits.Text = "(No Traits)";
            } else if (curLocusName == "") {
                _lblTraits.Text = "(No Mutator Selected)";
            } else {
                _lblTraits.Text = String.Format("{0}: mutator Traits", curLocusName);
            }
            MethodResult mrLoc = _curEv.ValidTraits(curLocusName);
            _vtt.SetValidation(_lblTraits, mrLoc);
            _vtt.SetValidation(_ckbTraits, mrLoc);
        } // end UpdateTraitsCtrlState()

        void UpdateMatrixCtrlState() {
            _tsdCtrl.UpdateState();
        }

        /// <summary>
        /// When the locus has no mutator data (including ""), an empty float matrix set with zero
        /// alleles and the population's traits is shown instead, so the matrix control always gets
        /// a source.
        /// </summary>
        void SetMutatorDataSource(string curLocusName) {
            ITraitStratifiedData tsData = _curEv.GetMutatorData(curLocusName);
            bool hasData = tsData != null;
            int nAlleles = 0;
            Traits tsTraits;
            Genetics geneticsData;
            if (!hasData) {
                tsTraits = (_curEv.Population == null) ? null : _curEv.Population.TraitsData;
                tsData = new TraitStratifiedFloatData(tsTraits, (uint)nAlleles, new List<string>());
            } else {
                geneticsData = (_curEv.Population == null) ? null : _curEv.Population.GeneticsData;
                nAlleles = geneticsData.GetNumberOfAlleles(curLocusName);
            }
            UpdateTraitsCtrlState(tsData);
            _tsdCtrl.SetDataSource(tsData);
            // Column headers come from the allele-pair list. Every other segment of segmentLength
            // columns is tinted: with a segmentLength of 2 and 6 columns, ii / 2 gives segments
            // 0,0,1,1,2,2, so only columns 2 and 3 turn Aquamarine.
            List<GeneticMappingPair> genePairList = LocusInfo.GenerateMutatorPairsList(nAlleles);
            int segmentLength = LocusInfo.GetMutationPairCount(nAlleles);
            _tsdCtrl.ClearColColors();
            for (int ii = 0; ii < genePairList.Count; ii++) {
                _tsdCtrl.SetColHeaderText(ii, genePairList[ii].MutationPairText);
                int segmentIndex = ii / segmentLength;
                if ((segmentIndex % 2) != 0) {
                    _tsdCtrl.SetColumnColor(ii, Color.Aquamarine);
                }
            }
            // The trait list is rebuilt here, so the check states are applied a second time to
            // match the rebuilt items.
            InitTraitsList(_ckbTraits, _curEv.Population);
            UpdateTraitsCtrlState(tsData);
            _ckbTraits.Enabled = hasData;
            // The Rates tab is reinserted at index 1, directly after Properties, and renamed to
            // the locus; with no data it is removed so it cannot be opened.
            if (hasData) {
                if (!_tabCtrl.TabPages.Contains(_tabMatrices)) {
                    _tabCtrl.TabPages.Insert(1, _tabMatrices);
                }
                _tabMatrices.Text = curLocusName;
            } else {
                // hasData == false
                if (_tabCtrl.TabPages.Contains(_tabMatrices)) {
                    _tabCtrl.TabPages.Remove(_tabMatrices);
                }
                _tabMatrices.Text = "(No Rates)";
            }
        } // end SetMutatorDataSource()

        #endregion

        #region Event Handling
        /// <summary>
        /// Looks the chosen name up in the scenario's population parameters, assigns that
        /// population, and refreshes everything that depends on it.
        /// </summary>
        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e) {
            DropDownStringSelectorCtrl dmCtrl = sender as DropDownStringSelectorCtrl;
            if (dmCtrl != null) {
                string popName = dmCtrl.GetSelectionText();
                _curEv.Population = _curEv.TheScenario.PopParams[popName];
                UpdatePopulationRelatedState();
            }
        } // end _cbxPopulation_SelectedIndexChanged()


        /// <summary>
        /// ItemCheck fires before the box changes, so the new state comes from e.NewValue rather
        /// than the checked items. Returns early when the locus has no trait list, e.g. when no
        /// mutator is selected.
        /// </summary>
        private void _ckbTraits_ItemCheck(object sender, ItemCheckEventArgs e) {
            string curLocusName = GetCurrentLocusName();
            List<string> traitNames = _curEv.GetTraitNames(curLocusName);
            if (traitNames == null) {
                return;
            }
            var traitItemName = (string)_ckbTraits.Items[e.Index];
            // A name is added only if absent and removed only if present, so duplicates never
            // enter the list; the matrix view is refreshed only when the list actually changed.
            if (e.NewValue == CheckState.Checked) {
                if (!traitNames.Contains(traitItemName)) {
                    traitNames.Add(traitItemName);
                    _curEv.SetTraitNames(curLocusName, traitNames);
                    UpdateMatrixCtrlState();
                }
            } else if (traitNames.Contains(traitItemName)) {
                traitNames.Remove(traitItemName);
                _curEv.SetTraitNames(curLocusName, traitNames);
                UpdateMatrixCtrlState();
            }
            // Validation is refreshed on every check, together with the error text on the locus's
            // grid row.
            MethodResult mrTrait = _curEv.ValidTraits(curLocusName);
            _vtt.SetValidation(_lblTraits, mrTrait);
            _vtt.SetValidation(_ckbTraits, mrTrait);
            ValidateLocusNameRow(curLocusName);
        } // end _ckbTraits_ItemCheck()

        /// <summary>
        /// Validated fires after focus leaves the box, so the description is committed once per
        /// edit, not on each keystroke.
        /// </summary>
        private void _tbxDescribe_Validated(object sender, EventArgs e) {
            _curEv.Description = _tbxDescribe.Text;
        }

        #region MutatorsDGV Handling
        /// <summary>
        /// One read-only, non-sortable column that fills the grid width; its cells hold the locus
        /// names.
        /// </summary>
        void InitializeMutatorsDgv() {
            _dgvMutators.Columns.Clear();
            DataGridViewTextBoxColumn dgvTbc = new DataGridViewTextBoxColumn();
            dgvTbc.Name = COL_LOCUS_NAME;
            dgvTbc.HeaderText = "Locus Name";
            dgvTbc.ReadOnly = true;
            dgvTbc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvTbc.FillWeight = 100f;
            dgvTbc.SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgvMutators.Columns.Add(dgvTbc);
        } // end InitializeMutatorsDgv()

        /// <summary>
        /// The current-cell handler is detached while rows are cleared and refilled, so the
        /// transient current cells of the rebuild do not each reload matrix data; it is reattached
        /// once the rows are in.
        /// </summary>
        void UpdateMutatorsDgvState() {
            _dgvMutators.CurrentCellChanged -= _dgvMutators_CurrentCellChanged;
            _dgvMutators.Rows.Clear();
            if (_curEv == null) {
                return;
            }
            // Each added row raises RowsAdded, which sets that row's error text.
            foreach (string locusName in _curEv.LocusNames) {
                GridRows.Add(_dgvMutators, locusName);
            }
            _dgvMutators.CurrentCellChanged += _dgvMutators_CurrentCellChanged;
            _lblLoci.Text = (_curEv.LocusNames.Count > 0) ? "Mutators" : "(No Mutators)";
            _vtt.SetValidation(_lblLoci, _curEv.ValidMutatorCollection());
        } // end UpdateMutatorsDgvState()

        /// <summary>
        /// Returns "" when there is no current cell; callers treat "" as "no mutator selected".
        /// </summary>
        string GetCurrentLocusName() {
            string retVal = "";
            DataGridViewCell nameCell = _dgvMutators.CurrentCell;
            if (nameCell != null) {
                retVal = nameCell.Value.ToString();
            }
            return retVal;
        } // end GetCurrentLocusName()

        /// <summary>
        /// Linear scan that returns the first row with a matching name, or null when none matches.
        /// </summary>
        DataGridViewRow FindLocusNameRow(string locusName) {
            foreach (DataGridViewRow dgvr in _dgvMutators.Rows) {
                string curName = dgvr.Cells[COL_LOCUS_NAME].Value.ToString();
                if (curName == locusName) {
                    return dgvr;
                }
            }
            return null;
        } // end FindLocusNameRow()

        /// <summary>
        /// Does nothing when the locus has no row, for example for "".
        /// </summary>
        void ValidateLocusNameRow(string locusName) {
            DataGridViewRow dgvRowLocusNameTarget = FindLocusNameRow(locusName);
            if (dgvRowLocusNameTarget != null) {
                dgvRowLocusNameTarget.Cells[COL_LOCUS_NAME].ErrorText = _curEv.ValidMutatorData(locusName).Text;
            }
        } // end ValidateLocusNameRow()

        /// <summary>
        /// Moving to another cell loads that locus's matrices and traits and refreshes the row's
        /// validation text.
        /// </summary>
        private void _dgvMutators_CurrentCellChanged(object sender, EventArgs e) {
            string curLocusName = GetCurrentLocusName();
            SetMutatorDataSource(curLocusName);
            ValidateLocusNameRow(curLocusName);
        } // end _dgvMutators_CurrentCellChanged()

        /// <summary>
        /// A right-click on a data cell makes that cell current, so the context menu's Delete acts
        /// on the clicked row; header clicks have index -1 and are skipped. Setting CurrentCell
        /// also fires the current-cell handler.
        /// </summary>
        private void _dgvMutators_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
            if ((e.Button == MouseButtons.Right) && (e.ColumnIndex > -1) && (e.RowIndex > -1)) {
                _dgvMutators.ClearSelection();
                _dgvMutators[e.ColumnIndex, e.RowIndex].Selected = true;
                _dgvMutators.CurrentCell = _dgvMutators.SelectedCells[0];
            }
        } // _dgvMutators_CellMouseDown()

        /// <summary>
        /// Jumps to the Rates tab only when the population uses genetics data and at least one
        /// mutator exists.
        /// </summary>
        private void _dgvMutators_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if ((_curEv != null) && (_curEv.Population != null) && _curEv.Population.UseGeneticsData && (_curEv.LocusNames.Count > 0)) {
                _tabCtrl.SelectedTab = _tabMatrices;
            }
        } // end _dgvMutators_CellDoubleClick()


        /// <summary>
        /// RowsAdded can report several rows at once, so each index from e.RowIndex through
        /// e.RowIndex + RowCount - 1 gets its own validation text.
        /// </summary>
        private void _dgvMutators_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
            if (_curEv == null) {
                return;
            }
            for (int ii = 0; ii < e.RowCount; ii++) {
                int rowIndex = e.RowIndex + ii;
                DataGridViewCell nameCell = _dgvMutators[COL_LOCUS_NAME, rowIndex];
                string locusName = nameCell.Value.ToString();
                nameCell.ErrorText = _curEv.ValidMutatorData(locusName).Text;
            } // end for
        } // end _dgvMutators_RowsAdded()
        #endregion

        #region Mutator DGV CTX Menu Handling
        /// <summary>
        /// The items are created once; the strip is cleared and refilled on each call so the items
        /// are not added twice. "Add Locus" has no click handler because its submenu is built when
        /// the menu opens.
        /// </summary>
        void InitMutatorsDgvCtrlCtxMenu() {
            if (_dgvMenuItems == null) {
                _dgvMenuItems = new List<ToolStripItem>();
                _mnuAddMutator = new ToolStripMenuItem();
                _mnuAddMutator.Name = "_mnuAddMutator";
                _mnuAddMutator.Text = "Add Locus";
                _dgvMenuItems.Add(_mnuAddMutator);
                _mnuDelMutator = new ToolStripMenuItem();
                _mnuDelMutator.Name = "_mnuDelMutator";
                _mnuDelMutator.Text = "Delete this Locus";
                _mnuDelMutator.Click += ctxDgvDelete_Click;
                _dgvMenuItems.Add(_mnuDelMutator);
            }
            _ctxDgv.Items.Clear();
            _ctxDgv.Items.AddRange(_dgvMenuItems.ToArray());
            _dgvMutators.ContextMenuStrip = _ctxDgv;
        } // end InitMutatorsDgvCtrlCtxMenu()

        /// <summary>
        /// The menu is cancelled when there is no event, no population, or a population without
        /// genetics data.
        /// </summary>
        private void ctxDgv_Opening(object sender, CancelEventArgs e) {
            e.Cancel = (_curEv == null) 
                    || (_curEv.Population == null)
                    || (!_curEv.Population.UseGeneticsData);
            if (!e.Cancel) {
                Genetics geneticsData = _curEv.Population.GeneticsData;
                _mnuAddMutator.DropDownItems.Clear();
                List<string> locusNames = _curEv.LocusNames;
                List<string> availableLocusNames = new List<string>();
                // Offers only loci that are not yet mutators. A locus with fewer than two alleles
                // is listed but disabled; for example, a one-allele locus appears greyed out.
                foreach (string lName in geneticsData.LociNames) {
                    if (!locusNames.Contains(lName)) {
                        availableLocusNames.Add(lName);
                    }
                }
                int pos = 0;
                foreach (string locusName in availableLocusNames) {
                    int nAlleles = geneticsData.GetNumberOfAlleles(locusName);
                    var mnuI = new ToolStripMenuItem();
                    mnuI.Name = String.Format("_mnu{0}", pos++);
                    mnuI.Text = locusName;
                    mnuI.Enabled = (nAlleles > 1);
                    mnuI.Click += ctxDgvAdd_Click;
                    _mnuAddMutator.DropDownItems.Add(mnuI);
                }
                // Delete is enabled only when at least one mutator exists.
                _mnuDelMutator.Enabled = _curEv.LocusNames.Count > 0;
            } // end if not cancelled
        } // end ctxDgv_Opening()

        /// <summary>
        /// The submenu item's text is the locus name. After adding, the grid is rebuilt, the new
        /// locus is made current, and its data is loaded explicitly, which covers the case where
        /// the current cell does not change.
        /// </summary>
        private void ctxDgvAdd_Click(object sender, EventArgs e) {
            ToolStripMenuItem senderItem = sender as ToolStripMenuItem;
            if ((_curEv != null) && (senderItem != null)) {
                string locusName = senderItem.Text;
                _curEv.AddMutatorData(locusName);
                UpdateMutatorsDgvState();
                SetCurrentLocusName(locusName);
                SetMutatorDataSource(locusName);
            }
        } // end ctxDgvAdd_Click()

        /// <summary>
        /// After a delete the previous locus in the list becomes current. With loci [A, B, C],
        /// deleting B (index 1) selects A, and deleting A (index 0) gives "". Entries before the
        /// removed index keep their positions, so locusNames[newIndex] is the right name either
        /// way.
        /// </summary>
        private void ctxDgvDelete_Click(object sender, EventArgs e) {
            if (_curEv == null) {
                return;
            }
            string locusName = GetCurrentLocusName();
            List<string> locusNames = _curEv.LocusNames;
            int curLocusIndex = locusNames.IndexOf(locusName);
            if (curLocusIndex >= 0) {
                _curEv.DeleteMutatorData(locusName);
                int newIndex = curLocusIndex - 1;
                string newLocusName = (newIndex < 0) ? "" : locusNames[newIndex];
                UpdateMutatorsDgvState();
                SetCurrentLocusName(newLocusName);
                SetMutatorDataSource(newLocusName);
            }
        } // end ctxDgvDelete_Click()


        /// <summary>
        /// Each non-matching row visited resets the current cell to the first row, and a later
        /// match overrides that. So an unknown name, including "", leaves the first row current,
        /// while an empty grid leaves the current cell unchanged.
        /// </summary>
        void SetCurrentLocusName(string locusName) {
            foreach (DataGridViewRow dgvr in _dgvMutators.Rows) {
                if (dgvr.Cells[COL_LOCUS_NAME].Value.ToString() == locusName) {
                    _dgvMutators.CurrentCell = dgvr.Cells[COL_LOCUS_NAME];
                    return;
                }
                _dgvMutators.CurrentCell = (_dgvMutators.Rows.Count > 0) ? _dgvMutators.Rows[0].Cells[COL_LOCUS_NAME] : null;
            }
        } // end SetCurrentLocusName()
        #endregion


        #region _tsdCtrl CTX Menu Handling
        /// <summary>
        /// Built once: a Zero submenu (row, column, current matrix, all matrices), then Import and
        /// Export, then trait ordering, with separators between the groups.
        /// </summary>
        void InitTraitStratifiedCtrlCtxMenu() {
            if (_tsdMenuItems == null) {
                _tsdMenuItems = new List<ToolStripItem>();
                _mnuZeroData = new ToolStripMenuItem();
                _mnuZeroData.Name = "_mnuZeroData";
                _mnuZeroData.Text = "Zero All the Data in ...";
                _tsdMenuItems.Add(_mnuZeroData);
                var mnu = new ToolStripMenuItem();
                mnu.Name = "_mnuZeroRowData";
                mnu.Text = "The Current Cell's Row";
                mnu.Click += ctxZeroRow_Click;
                _mnuZeroData.DropDownItems.Add(mnu);
                mnu = new ToolStripMenuItem();
                mnu.Name = "_mnuZeroColData";
                mnu.Text = "The Current Cell's Column";
                mnu.Click += ctxZeroCol_Click;
                _mnuZeroData.DropDownItems.Add(mnu);
                mnu = new ToolStripMenuItem();
                mnu.Name = "_mnuZeroMatrixData";
                mnu.Text = "The Current Matrix";
                mnu.Click += ctxZeroMatrix_Click;
                _mnuZeroData.DropDownItems.Add(mnu);
                mnu = new ToolStripMenuItem();
                mnu.Name = "_mnuZeroAllMatrixData";
                mnu.Text = "All the Matrices";
                mnu.Click += ctxZeroAllMatrices_Click;
                _mnuZeroData.DropDownItems.Add(mnu);
                _tsdMenuItems.Add(new ToolStripSeparator());
                mnu = new ToolStripMenuItem();
                mnu.Name = "_mnuImport";
                mnu.Text = "Import Values";
                mnu.Click += ctxImport_Click;
                _tsdMenuItems.Add(mnu);
                mnu = new ToolStripMenuItem();
                mnu.Name = "_mnuExport";
                mnu.Text = "Export Values";
                mnu.Click += ctxExport_Click;
                _tsdMenuItems.Add(mnu);
                _tsdMenuItems.Add(new ToolStripSeparator());
                mnu = new ToolStripMenuItem();
                mnu.Name = "_mnuOrder";
                mnu.Text = "Order Rows by Selected Traits";
                mnu.Click += ctxOrder_Click;
                _tsdMenuItems.Add(mnu);
            } // end if menuItems == null
            _tsdCtrl.SetContextMenu(_tsdMenuItems.ToArray());
        } // end InitTraitStratifiedCtrlCtxMenu()


        /// <summary>
        /// Needs a selected locus plus a current row and column. It zeroes the whole
        /// trait-combination row in the current matrix and then redraws only that row.
        /// </summary>
        private void ctxZeroRow_Click(object sender, EventArgs e) {
            string curLocusName = GetCurrentLocusName();
            if (curLocusName == "") {
                return;
            }
            uint matrixId = _tsdCtrl.GetCurrentMatrixId();
            TraitCombination tcRow = _tsdCtrl.GetCurrentRowCombination();
            int colIndex = _tsdCtrl.GetCurrentColIndex();
            if ((tcRow != null) && (colIndex >= 0)) {
                _curEv.SetRowValues(curLocusName, matrixId, tcRow, 0.0f);
                _tsdCtrl.UpdateDgvRowState(tcRow);
            }
        } // end ctxZeroRow_Click()


        /// <summary>
        /// Zeroes the current column of the current matrix for every trait combination and then
        /// redraws only that column.
        /// </summary>
        private void ctxZeroCol_Click(object sender, EventArgs e) {
            string curLocusName = GetCurrentLocusName();
            if (curLocusName == "") {
                return;
            }
            uint matrixId = _tsdCtrl.GetCurrentMatrixId();
            TraitCombination tcRow = _tsdCtrl.GetCurrentRowCombination();
            int colIndex = _tsdCtrl.GetCurrentColIndex();
            if ((tcRow != null) && (colIndex >= 0)) {
                _curEv.SetColValues(curLocusName, matrixId, (uint)colIndex, 0.0f);
                _tsdCtrl.UpdateDgvColState((uint)colIndex);
            }
        } // end ctxZeroCol_Click()

        /// <summary>
        /// Zeroes every value in the matrix currently shown for this locus, then redraws the
        /// control.
        /// </summary>
        private void ctxZeroMatrix_Click(object sender, EventArgs e) {
            string curLocusName = GetCurrentLocusName();
            if (curLocusName == "") {
                return;
            }
            uint matrixId = _tsdCtrl.GetCurrentMatrixId();
            _curEv.SetMatrixValues(curLocusName, matrixId, 0.0f);
            _tsdCtrl.UpdateState();
        } // end ctxZeroMatrix_Click()

        /// <summary>
        /// Zeroes every matrix of the current locus, not just the one on screen.
        /// </summary>
        private void ctxZeroAllMatrices_Click(object sender, EventArgs e) {
            string curLocusName = GetCurrentLocusName();
            if (curLocusName == "") {
                return;
            }
            _curEv.SetAllMatricesValues(curLocusName, 0.0f);
            _tsdCtrl.UpdateState();
        } // end ctxZeroAllMatrices_Click()


        /// <summary>
        /// The new row order is applied only if the dialog closes with OK; cancelling leaves it
        /// unchanged.
        /// </summary>
        private void ctxOrder_Click(object sender, EventArgs e) {
            TraitOrderDialog dlg = new TraitOrderDialog();
            dlg.SetDataSource(_tsdCtrl.RowTraitsOrder);
            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK) {
                _tsdCtrl.RowTraitsOrder = dlg.OrderedTraitNames;
            }
        }

        /// <summary>
        /// Needs an event and a selected locus. The dialog opens in the workspace's analysis folder
        /// when a valid workspace exists; only Error-level results get the failure title and icon,
        /// and every other level is reported as a success.
        /// </summary>
        private void ctxImport_Click(object sender, EventArgs e) {
            string locusName = GetCurrentLocusName();
            if ((_curEv == null) || ((locusName ?? "") == "")) {
                return;
            }
            OpenFileDialog ofd = new OpenFileDialog();
            if (TheBaseForm.WSMgr.CurrentWorkspaceIsValid) {
                ofd.InitialDirectory = TheBaseForm.WSMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            ofd.Title = "Select Matrix Data File";
            ofd.Filter = "(*.txt;*.csv)|*.txt;*.csv";
            DialogResult dr = ofd.ShowDialog();
            if (dr != DialogResult.OK) {
                return;
            }
            MethodResult mr = _tsdCtrl.ImportValues(ofd.FileName);
            string title = (mr.Level == MethodResult.FailLevel.Error) ? "Import Failed" : "Values Imported";
            MessageBoxIcon iconMBI = (mr.Level == MethodResult.FailLevel.Error) ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            MessageBox.Show(mr.Text, title, MessageBoxButtons.OK, iconMBI);
            return;
        }

        /// <summary>
        /// Mirrors import but offers only .txt files as the target.
        /// </summary>
        private void ctxExport_Click(object sender, EventArgs e) {
            string locusName = GetCurrentLocusName();
            if ((_curEv == null) || ((locusName ?? "") == "")) {
                return;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            if (TheBaseForm.WSMgr.CurrentWorkspaceIsValid) {
                sfd.InitialDirectory = TheBaseForm.WSMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            sfd.Title = "Specify a File to Receive the Matrix Data";
            sfd.Filter = "(*.txt)|*.txt";
            DialogResult dr = sfd.ShowDialog();
            if (dr != DialogResult.OK) {
                return;
            }

            MethodResult mr = _tsdCtrl.ExportValues(sfd.FileName);
            string title = (mr.Level == MethodResult.FailLevel.Error) ? "Export Failed" : "Values Exported";
            MessageBoxIcon iconMBI = (mr.Level == MethodResult.FailLevel.Error) ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            MessageBox.Show(mr.Text, title, MessageBoxButtons.OK, iconMBI);
            return;
        }

        #endregion

        #region Other
        /// <summary>
        /// Returning to Properties refreshes the current locus row's error text, since rate edits
        /// may have changed its validity. Focus then moves to the first child of the newly selected
        /// tab.
        /// </summary>
        private void _tabCtrl_SelectedIndexChanged(object sender, EventArgs e) {
            string curLocusName = GetCurrentLocusName();
            if (_tabCtrl.SelectedTab == _tabProps) {
                ValidateLocusNameRow(curLocusName);
            }
            TabPage tp = ((TabControl)sender).SelectedTab;
            if (tp.Controls.Count > 0) {
                tp.Controls[0].Focus();
            }
        } // end _tabCtrl_SelectedIndexChanged()

        /// <summary>
        /// The tooltip is activated only when the control has validation text, so valid controls
        /// show nothing on hover.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e) {
            Control ctrl = (Control)sender;
            string tt = _vtt.GetToolTip(ctrl);
            if (tt != "") {
                _vtt.Active = true;
                _vtt.Show(tt, ctrl);
            }
        } // end validation_MouseEnter()

        /// <summary>
        /// Leaves the tooltip inactive so it does not pop up on its own between hovers.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e) {
            Control ctrl = (Control)sender;
            if (_vtt.Active) {
                _vtt.Hide(ctrl);
            }
            _vtt.Active = false;
        } // end validation_MouseLeave()

        /// <summary>
        /// InitState runs before the base OnLoad raises the Load event.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            InitState();
            base.OnLoad(e);
        }
        #endregion

        #endregion
    } // end MutateCtrl
} // end namespace HexSimGUI
