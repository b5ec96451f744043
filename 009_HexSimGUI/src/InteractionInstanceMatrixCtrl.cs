using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// A 2-D matrix that shows
    /// outcome traits as distinct columns
    /// instance traits as distinct rows
    /// and each cell contains an outcome ordinal and its likelihood (or the null string/empty).
    /// 
    /// Supports right-click context menus to add/edit/delete outcome data for
    /// pairwise combinations of interaction trait values and instance trait values.
    /// </summary>
    public partial class InteractionInstanceMatrixCtrl : UserControl
    {
        // # Fields -------------------------------

        // constants
        private const string DEFAULT_HEADER_TEXT = "All Traits";

        // combination headers -- fetched dynamically
        private List<string> _interactionCombos;
        private List<string> _instanceCombos;

        // source data, which provides row and column headers for the dgv
        // such that each write back updates the dgv so that it reflects
        // the current state of the data
        private InteractionInstance _curSrc;

        // copy buffer
        private InteractionOutcome _curCopy;
        
        //  # Properties ------------------------------

        /// <summary>
        /// Handy property get/set "the currently selected DataGridViewCell"
        /// Sure to be useful in this class.
        /// </summary>
        private DataGridViewCell SelectedDgvCell
        {
            get
            {
                // MultiSelect is off, so at most one cell is selected; null means nothing is
                // selected.
                return (_dgv.SelectedCells.Count >= 1) ? _dgv.SelectedCells[0] : null;
            }
        }

        // # Constructor -------------------------

        /// <summary>
        /// Boilerplate constructor + typcial Reference Data Constructor pattern
        /// </summary>
        public InteractionInstanceMatrixCtrl()
        {
            // Must run before the font test below, which reads the header font set by the
            // designer; the Unicode arrows are used only with that font.
            InitializeComponent();
            _interactionCombos = new List<string>();
            _instanceCombos = new List<string>();

            // Font Support
            if (_dgv.ColumnHeadersDefaultCellStyle.Font.Name == "Arial Unicode MS")
                _dgv.TopLeftHeaderCell.Value = "Primary ⇒\nSecondary ⇓";
            else
                _dgv.TopLeftHeaderCell.Value = "Primary ->\nSecondary v";
        }

        /// <summary>
        /// Typical DataSource = setter implementation for Reference Data.
        /// </summary>
        public void SetDataSource(object src)
        {
            // A non-null object of another type throws InvalidCastException here; null is accepted
            // and leaves the grid as it was.
            _curSrc = (InteractionInstance)src;
            UpdateState();
        }

        /// <summary>
        /// Typical UpdateState implementation for Reference Data.
        /// </summary>
        public void UpdateState()
        {
            // With no source, every update entry point is a no-op.
            if (_curSrc == null)
                return;
            UpdateInteractionPopulation();
        }

        // # Update Locals -------------------------

        /// <summary>
        /// Typical UpdateLocals implementation for Reference Data with external refs.
        /// </summary>
        public void UpdateInteractionPopulation()
        {
            if (_curSrc == null)
                return;
            FullDgvUpdate();
        }

        /// <summary>
        /// All four update entry points rebuild the whole grid in the same way.
        /// </summary>
        public void UpdateInstancePopulation()
        {
            if (_curSrc == null)
                return;
            FullDgvUpdate();
        }

        public void UpdateInteractionTraits()
        {
            if (_curSrc == null)
                return;
            FullDgvUpdate();
        }

        public void UpdateInstanceTraits()
        {
            if (_curSrc == null)
                return;
            FullDgvUpdate();
        }


        // # Private Methods ----------------------

        /// <summary>
        /// Recreate the entire matrix view.
        /// </summary>
        private void FullDgvUpdate()
        {
            // save the selected cell -- restore after the repopulation
            DataGridViewCell selected = SelectedDgvCell;
            // With no selection, restoration falls back to the top-left cell (row 0, column 0).
            int j = ((selected == null) ? 0 : selected.RowIndex);
            int k = ((selected == null) ? 0 : selected.ColumnIndex);

            // clean table -- set up defaults
            _dgv.Rows.Clear();
            _dgv.Columns.Clear();

            // set up for combination headers
            PopParameters interPop = ((HexSimEvent)_curSrc.Parent).Population;

            // fetch the population from the data model
            // given the interaction columns traits
            // set up columns, but don't add them to the table to avoid lots of row notifications
            if (interPop != null)
            {
                // An empty combination list becomes a single "All Traits" column, so a grid with
                // no selected traits still has one cell.
                _interactionCombos = interPop.TraitsData.GetTraitCombinations(_curSrc.P1TraitsList);
                if (_interactionCombos.Count == 0)
                    _interactionCombos.Add(DEFAULT_HEADER_TEXT);

                List<DataGridViewTextBoxColumn> columns = new List<DataGridViewTextBoxColumn>();
                foreach (string s in _interactionCombos)
                {
                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    c.Name = s;
                    c.HeaderText = s;
                    c.SortMode = DataGridViewColumnSortMode.NotSortable;
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    c.FillWeight = 1;
                    columns.Add(c);
                }

                // add all columns at once -- and setup ColumnHeaderStyleMode to match the column headers
                _dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                _dgv.Columns.AddRange(columns.ToArray());
            }

            // fetch the population from the data model
            // given the instance rows traits
            // all in another scope for variable reuse
            {
                PopParameters instPop = _curSrc.Population;
                // Rows are added only when columns exist, because a DataGridView throws when a row
                // is added while it has no columns.
                if (_dgv.Columns.Count > 0 && instPop != null)
                {
                    // _instanceCombos must be filled before any row is added, since each Rows.Add
                    // raises RowsAdded, which reads the header text by row index from this list.
                    _instanceCombos = _curSrc.Population.TraitsData.GetTraitCombinations(_curSrc.P2TraitsList);
                    if (_instanceCombos.Count == 0)
                        _instanceCombos.Add(DEFAULT_HEADER_TEXT);
                    foreach (string s in _instanceCombos)
                    {
                        // Each call raises RowsAdded for one row, which sets its header and
                        // validates its cells before any outcome label is written below.
                        _dgv.Rows.Add();
                    }
                }
            }

            // populate the dgv table outcome-by-outcome
            for (int i = 0; i < _curSrc.Outcomes.Count; ++i)
            {
                // get the relevant outcome & primary|secondary index
                InteractionOutcome o = _curSrc.Outcomes[i];
                // Outcomes whose indices fall outside the current grid, for example after a trait
                // list shrinks, are skipped rather than shown.
                int cInt = o.P1ComboIndex;   // -- shouldn't exceed total number of columns, but sanity check anyway
                int cInst = o.P2ComboIndex;  // -- ditto re: exceeding rows

                // show results
                if (cInt >= 0 && cInt < _dgv.Columns.Count && cInst >= 0 && cInst < _dgv.Rows.Count)
                    _dgv[cInt, cInst].Value = GetOutcomeLabelText(i + 1, o);
            }

            // clear selected state of dgv
            _dgv.ClearSelection();

            // restore selection and current cell position
            if (j >= _dgv.Rows.Count)
                j = 0;
            // The second check catches an empty grid: with 0 rows, j goes from 0 to -1 and no cell
            // is reselected.
            if (j >= _dgv.Rows.Count)
                j = -1;
            if (k >= _dgv.Columns.Count)
                k = 0;
            if (k >= _dgv.Columns.Count)
                k = -1;
            // Selection is restored only when the grid has at least one row and one column.
            if (k >= 0 && j >= 0)
            {
                _dgv[k, j].Selected = true;
                _dgv.CurrentCell = _dgv[k, j];
            }
        }

        /// <summary>
        /// One consistent way to compose outcome label text.
        /// </summary>
        private string GetOutcomeLabelText(int ordinal, InteractionOutcome iOutcome)
        {
            // For ordinal 3 and likelihood 12.46 this gives "# 3 is 12.5 %"; F1 rounds to one
            // decimal place.
            return String.Format("# {0} is {1:F1} %", ordinal, iOutcome.OutcomeLikelihood);
        }

        /// <summary>
        /// Combination = list of static traits != combination instances
        /// Get the interaction combination as a string in the same way
        /// that it was created by the model.
        /// </summary>
        private string GetInteractionCombo(int index)
        {
            // Commas are stripped from the header, so a header "a,b" becomes "ab".
            return _dgv.Columns[index].HeaderText.Replace(",", "");
        }

        /// <summary>
        /// Combination = list of static traits != combination instances
        /// Get the instance combination as a string in the same way
        /// that it was created by the model.
        /// </summary>
        private string GetInstanceCombo(int index)
        {
            return _dgv.Rows[index].HeaderCell.Value.ToString().Replace(",", "");
        }

        /// <summary>
        /// Get a data row if there is one.
        /// </summary>
        private InteractionOutcome GetDataFromCell(DataGridViewCell dgvCell)
        {
            InteractionOutcome o = null;
            if (dgvCell != null)
            {
                int c = dgvCell.ColumnIndex;
                int r = dgvCell.RowIndex;
                // Lookups are keyed as (column, row), that is (primary combo, secondary combo).
                o = _curSrc.GetOutcome(c, r);
            }
            return o;
        }

        /// <summary>
        /// Does the selected cell have data?
        /// </summary>
        private bool HasDataForCell(DataGridViewCell dgvCell)
        {
            bool e = false;
            if (dgvCell != null)
            {
                int c = dgvCell.ColumnIndex;
                int r = dgvCell.RowIndex;
                e = _curSrc.ContainsOutcome(c, r);
            }
            return e;
        }

        /// <summary>
        /// Edit an interaction outcome.
        /// </summary>
        private void EditInteractionOutcome(DataGridViewCell dgvCell)
        {
            if (dgvCell == null)
                return;
            int c = dgvCell.ColumnIndex;
            int r = dgvCell.RowIndex;

            //  editable copy
            InteractionOutcome iOutcome = _curSrc.GetOutcome(c, r);
            if (iOutcome == null)
            {
                // A new outcome takes the cell's column as its primary index and its row as its
                // secondary index.
                iOutcome = new InteractionOutcome();
                iOutcome.P1ComboIndex = dgvCell.ColumnIndex;
                iOutcome.P2ComboIndex = dgvCell.RowIndex;
            }
            else
            {
                // Edit a clone so that cancelling the dialog leaves the stored outcome untouched.
                iOutcome = (InteractionOutcome)iOutcome.Clone();
            }

            // edit
            InteractionOutcomeDialog2 dlg = new InteractionOutcomeDialog2();
            dlg.SetDataSource(_curSrc, iOutcome);
            DialogResult res = dlg.ShowDialog();

            // conditional copy back
            if (res == DialogResult.OK)
            {
                _curSrc.SetOutcome(iOutcome);
                // A full rebuild, because the ordinals shown in the labels come from positions in
                // Outcomes.
                FullDgvUpdate();
            }
        }

        /// <summary>
        /// Delete an Interaction Outcome.
        /// </summary>
        private void DeleteInteractionOutcome(DataGridViewCell dgvCell)
        {
            if (dgvCell == null)
                return;
            int c = dgvCell.ColumnIndex;
            int r = dgvCell.RowIndex;
            // Redraw only when an outcome was actually removed.
            if (_curSrc.RemoveOutcome(c, r))
            {
                FullDgvUpdate();
            }
        }

        /// <summary>
        /// Set a copy reference.
        /// </summary>
        private void SetInteractionOutcomeCopyReference(DataGridViewCell dgvCell)
        {
            if (dgvCell == null)
                return;
            int c = dgvCell.ColumnIndex;
            int r = dgvCell.RowIndex;
            // This keeps the returned reference, not a copy; the clone is taken only at paste
            // time, so later edits to this outcome carry into the paste.
            _curCopy = _curSrc.GetOutcome(c, r);
        }

        /// <summary>
        /// Paste Interaction Outcome copy.
        /// </summary>
        private void PasteInteractionOutcomeCopy(DataGridViewCell dgvCell)
        {
            if (dgvCell == null || _curCopy == null)
                return;

            // ask the developer for confirmation, if they are going to overwrite
            if (HasDataForCell(SelectedDgvCell))
            {
                DialogResult result = MessageBox.Show("You are about to replace an existing Interaction Outcome." ,
                        "OK to Replace?",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Exclamation);
                if (result != System.Windows.Forms.DialogResult.OK)
                    return;
            }

            // copy and update the indeces
            InteractionOutcome iOutcome = (InteractionOutcome)_curCopy.Clone();
            // The pasted clone is rebound to the target cell, otherwise it would land back on the
            // cell it was copied from.
            iOutcome.P1ComboIndex = dgvCell.ColumnIndex;
            iOutcome.P2ComboIndex = dgvCell.RowIndex;
            _curSrc.SetOutcome(iOutcome);

            FullDgvUpdate();
        }

        private void SetValidation(DataGridViewCell dgvCell)
        {
            // ErrorText is only set here and never cleared; each full rebuild creates fresh cells,
            // so an old error does not carry over.
            int c = dgvCell.ColumnIndex;
            int r = dgvCell.RowIndex;
            InteractionOutcome o = _curSrc.GetOutcome(c, r);
            if (o != null)
            {
                MethodResult res = o.ValidForSimulation(((HexSimEvent)_curSrc.Parent).Population, _curSrc.P1TraitsList, _curSrc.Population, _curSrc.P2TraitsList);
                // res is false when validation fails; its Text becomes the cell's error text,
                // shown by the grid as an error icon with a tooltip.
                if (!res)
                {
                    dgvCell.ErrorText = res.Text;
                }
            }
        }

        // # UI Event Handling Methods ------------------

        /// <summary>
        /// Select the cell before the context menu is shown.
        /// </summary>
        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click on a data cell selects it, so the menu's Opening handler and the menu
            // items act on the clicked cell. Header clicks carry index -1 and are ignored.
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                _dgv.ClearSelection();
                _dgv[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Double-click to edit the selected cell.
        /// </summary>
        private void _dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // On an empty cell this adds an outcome; on a filled cell it edits one, as the menu
            // entries do.
            EditInteractionOutcome(this.SelectedDgvCell);
        }

        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (_curSrc == null)
                return;

            for (int i = 0; i < e.RowCount; i++)
            {
                int ii = e.RowIndex + i;
                // This relies on row index ii matching position ii in _instanceCombos, which holds
                // only while rows are added by the loop in FullDgvUpdate.
                _dgv.Rows[ii].HeaderCell.Value = _instanceCombos[ii];
                foreach (DataGridViewCell c in _dgv.Rows[ii].Cells)
                {
                    // Validation reads the outcome from _curSrc rather than the cell value, so
                    // running it before the labels are written still gives the right result.
                    this.SetValidation(c);
                }
            }
        }

        /// <summary>
        /// Context menu opening -- dynamically pre-enable/disable
        /// context menu entries to help the user cope, experiment, and learn.
        /// </summary>
        private void _ctx_Opening(object sender, CancelEventArgs e)
        {
            // Add is offered only on an empty cell. Edit, Delete, Copy and Likelihood need an
            // outcome. Paste needs a filled buffer and may overwrite.
            bool selected = (this.SelectedDgvCell != null);
            bool hasData = HasDataForCell(SelectedDgvCell);
            _ctxAdd.Enabled = selected && !hasData;
            _ctxEdit.Enabled = selected && hasData;
            _ctxDelete.Enabled = selected && hasData;
            _ctxCopy.Enabled = selected && hasData;
            _ctxPaste.Enabled = selected && _curCopy != null;
            _ctxLikelihood.Enabled = selected && hasData;
        }

        /// <summary>
        /// Add -- aka Edit an Interaction Outcome (when empty)
        /// </summary>
        private void _ctxAdd_Click(object sender, EventArgs e)
        {
            EditInteractionOutcome(SelectedDgvCell);
        }

        /// <summary>
        /// Edit an Interaction Outcome (when prefilled)
        /// </summary>
        private void _ctxEdit_Click(object sender, EventArgs e)
        {
            EditInteractionOutcome(SelectedDgvCell);
        }

        /// <summary>
        /// Delete an Interaction Outcome.
        /// </summary>
        private void _ctxDelete_Click(object sender, EventArgs e)
        {
            DeleteInteractionOutcome(SelectedDgvCell);
        }

        /// <summary>
        /// Copy the selected cell to the copy buffer.
        /// </summary>
        private void _ctxCopy_Click(object sender, EventArgs e)
        {
            SetInteractionOutcomeCopyReference(SelectedDgvCell);
        }

        /// <summary>
        /// Paste copied data to the selected cell.
        /// </summary>
        private void _ctxPaste_Click(object sender, EventArgs e)
        {
            PasteInteractionOutcomeCopy(SelectedDgvCell);
        }

        /// <summary>
        /// Set the likelihood of the selected Interaction Outcome.
        /// </summary>
        private void _ctxLikelihood_Click(object sender, EventArgs e)
        {
            InteractionOutcome o = GetDataFromCell(SelectedDgvCell);
            if (o == null)
                return;

            InteractionOutcomeLikelihoodDialog dlg = new InteractionOutcomeLikelihoodDialog();
            dlg.OutcomeLikelihood = o.OutcomeLikelihood;
            DialogResult res = dlg.ShowDialog();

            // conditional copy back
            if (res == DialogResult.OK)
            {
                o.OutcomeLikelihood = dlg.OutcomeLikelihood;
                // Only this cell's label is refreshed, not the whole grid; the ordinal is
                // recomputed as in FullDgvUpdate. IndexOf returns -1 if o is not in Outcomes,
                // giving ordinal 0.
                int index = _curSrc.Outcomes.IndexOf(o);
                SelectedDgvCell.Value = GetOutcomeLabelText(index + 1, o);
            }
        }

        // # Standard Code --------------------------------------

        /// <summary>
        /// Clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
