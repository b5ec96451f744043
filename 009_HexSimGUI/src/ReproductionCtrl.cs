/*
 * Edits a Reproduction event through a tabbed WinForms control. SetDataSource binds the control to
 * the event and to its scenario's population parameters, then UpdateState copies the event's
 * values into the widgets. Each handler writes its edit straight back to the event and refreshes
 * that control's validation result in the shared ValidationToolTip. The Rates and Mate Selection
 * tabs are inserted or removed at run time, depending on whether the maximum-births value is valid
 * and whether mate selection is on, and the Mate tab is always placed after Rates. A context menu
 * on the rates grid adjusts, fills, imports, exports and reorders matrix rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>
	/// Editor control for Reproduction event.
	/// </summary>
	public class ReproductionCtrl : HexSimEventCtrl
	{
        /// <summary>
        /// The event being edited. It stays null until SetDataSource runs. UpdateState returns
        /// early while it is null, but the handlers and ExpectedResult use it without a check, so
        /// they depend on SetDataSource having been called first.
        /// </summary>
        Reproduction _curEv;

        /// <summary>
        /// Menu items for the rates grid, built on the first call to InitTraitStratifiedCtrlCtxMenu
        /// and reused on later calls.
        /// </summary>
        List<ToolStripItem> _ctxMenuItems = null;

        /// <summary>
        /// See <see cref="HexSimEventCtrl.PopComboBox"/>
        /// </summary>
        public override ComboBox PopComboBox { get { return _cbxPopulation; } }

        /// <summary>
        /// Default constructor.
        /// </summary>
		public ReproductionCtrl()
		{
			InitializeComponent();

            // Set up event handlers.

            _tabCtrl.SelectedIndexChanged += new System.EventHandler(this._tabCtrl_SelectedIndexChanged);

            // Initialize and configure subordinate controls.

            if (_tsdCtrl.TopLeftCellFont() == "Arial Unicode MS")
            {
                // The arrow glyphs are used only when the grid's top-left cell font is Arial
                // Unicode MS; every other font gets the plain ASCII labels in the else branch.
                _tsdCtrl.SetTopLeftCell("Births ⇒\nCombinations ⇓");
            }
            else
            {
                _tsdCtrl.SetTopLeftCell("Births ->\nCombinations vv");
            }

            InitTraitStratifiedCtrlCtxMenu();

            _tsdCtrl.SetAnnotationHeaderText("Expected\nValue");
            // The grid calls this delegate for each row to fill its Expected Value column.
            // ExpectedResult reads _curEv, so the grid must not ask for values before a data
            // source is set.
            _tsdCtrl.AnnotationValue = ExpectedResult;
		}

        /// <summary>
        /// See <see cref="HexSimEventCtrl.SetDataSource(object, object[])"/> .
        /// </summary>
        /// <param name="src">See <see cref="HexSimEventCtrl"/></param>
        /// <param name="pars">None</param>
        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws InvalidCastException for anything other than a Reproduction, and
            // pars is ignored.
            _curEv = (Reproduction)src;

            PopParametersMgr mgr = _curEv.TheScenario.PopParams;

            // Only population parameter sets that the scenario offers for this event type are
            // listed.
            _cbxPopulation.InitSelectionItems(mgr.GetPopParametersNames(_curEv.GetType()));

            InitTraitsList(_ckbTraits, _curEv.Population);

            // Both grids are bound here and bound again by UpdatePopulationRelatedState, which
            // UpdateState calls next.
            _tsdCtrl.SetDataSource(_curEv.StratifiedData);
            _tacCtrl.SetDataSource(_curEv.MateData);

            _logParams.SetDataSource(_curEv);

            UpdateState();
        }

        /// <summary>
        /// See <see cref="HexSimEventCtrl.InitState"/> .
        /// </summary>
        public override void InitState()
        {
        }

        /// <summary>
        /// See <see cref="HexSimEventCtrl.UpdateState"/> .
        /// </summary>
        public override void UpdateState()
        {
            if (_curEv == null)
            {
                return;
            }

            _tbxDescribe.Text = _curEv.Description;

            UpdatePopulationRelatedState();

            _nbxMaxBirths.Number = _curEv.MaximumNumberOfBirths;
            // Besides showing the validation result, this adds or removes the Rates tab, so the
            // tab set follows the loaded value.
            ValidateMaxBirths();

            _logParams.UpdateState();
        }

        /// <summary>
        /// See <see cref="HexSimEventCtrl.Reload"/> .
        /// </summary>
        /// <returns>None</returns>
        public override MethodResult Reload()
        {
            // Delegates to the event; calling it before SetDataSource dereferences a null _curEv.
            return _curEv.Reload();
        }

        /// <summary>
        /// Provides expected number from input array of probabilities.
        /// </summary>
        /// <param name="rowTc">Row (combination) to compute from.</param>
        /// <returns>Expected result as a string.</returns>
        public string ExpectedResult(TraitCombination rowTc)
        {
            // The result is the sum of column index times probability, treating column j as j
            // births. For example, probabilities 0.2, 0.5 and 0.3 in columns 0, 1 and 2 give 0×0.2
            // + 1×0.5 + 2×0.3 = 1.1.
            float result = 0.0F;

            uint numCol = _curEv.StratifiedData.NumberOfColumns;

            for (uint j = 0; j < numCol; j++)
            {
                // The values are read from whichever matrix the grid is currently showing, so the
                // annotation changes when the user switches matrices.
                float prob = _curEv.StratifiedData.GetValue(_tsdCtrl.GetCurrentMatrixId(), rowTc, j);
                result += (prob * (float) j);
            }

            // The "{0}" format renders the float with the current culture's number formatting.
            return string.Format("{0}", result);
        }

        #region Skinning helper methods

        /// <summary>
        /// Re-syncs every widget whose contents depend on the chosen population. It runs from
        /// UpdateState and again whenever the population selection changes.
        /// </summary>
        void UpdatePopulationRelatedState()
        {
            // Population-related information.

            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());

            _tsdCtrl.SetDataSource(_curEv.StratifiedData);
            _tacCtrl.SetDataSource(_curEv.MateData);

            // Fill in affinity choices and set current choices, if any.

            string[] natalAffinityNames =
                (_curEv.Population != null) ? _curEv.Population.AffinitiesData.GetAffinityNames(AffinityInfo.AffinitySubType.natal) : new string[0];
            // When no population is set, an empty name array clears the choices, and the current
            // name is then selected against that empty list.
            _cbxNatalAffinity.InitSelectionItems(natalAffinityNames, true);
            _cbxNatalAffinity.SetSelection(_curEv.NatalAffinityName, true);
            _vtt.SetValidation(_cbxNatalAffinity, _curEv.ValidNatalAffinityName());

            string[] breedAffinityNames =
                (_curEv.Population != null) ? _curEv.Population.AffinitiesData.GetAffinityNames(AffinityInfo.AffinitySubType.reproduction) : new string[0];
            _cbxBreedingAffinity.InitSelectionItems(breedAffinityNames, true);
            _cbxBreedingAffinity.SetSelection(_curEv.BreedingAffinityName, true);
            _vtt.SetValidation(_cbxBreedingAffinity, _curEv.ValidBreedingAffinityName());

            // Handle state of mate accumulator controls - "enabled" state dependent on whether population uses genetics.
            bool useGeneticsData = (_curEv.Population != null) ? _curEv.Population.UseGeneticsData : false;
            // Visibility of the accumulator row follows the genetics flag. Its Enabled value is
            // overwritten shortly afterwards by ToggleMateSelectionCtrls, so the final enabled
            // state depends on the mate-selection flag.
            _cbxMateAccumulator.Visible = useGeneticsData;
            _cbxMateAccumulator.Enabled = useGeneticsData;
            _lblMateAccumulator.Visible = useGeneticsData;
            _lblMateAccumulator.Enabled = useGeneticsData;

            // Fill in accumulator choices and set current choices, if any.
            string[] accumulatorNames = (_curEv.Population != null) ? _curEv.Population.AccumulatorData.AccumulatorNames : new string[0];
            _cbxMateAccumulator.InitSelectionItems(accumulatorNames, true);
            _cbxMateAccumulator.SetSelection(_curEv.MateAccumulatorName, true);
            _vtt.SetValidation(_cbxMateAccumulator, _curEv.ValidMateAccumulator());

            // Select or deselect checkboxes to indicate selection and replacement, as current.

            _ckbUseMateSelection.Checked = _curEv.UseMateSelection;
            // Assigning Checked raises the CheckedChanged handlers. Those handlers compare the box
            // against the event's flags, which already match, so nothing is written back; the tab
            // toggling is done by the explicit call that follows.
            _ckbUseMateReplacement.Checked = _curEv.UseMateReplacement;
            ToggleMateSelectionCtrls();

            ToggleByPopulation(_curEv.PopulationName, _tabMatrices);

            ToggleByPopulation(_curEv.PopulationName, _tabMate);

            // Trait checkbox list.

            InitTraitsList(_ckbTraits, _curEv.Population);

            SetSelectedTraitNames(_ckbTraits, _curEv.Traits);
            // The label reads "(No Traits)" when the population offers no traits at all.
            _lblTraits.Text = _ckbTraits.Items.Count == 0 ? "(No Traits)" : "Traits";
            // A single validation result is attached to both the label and the list, so hovering
            // over either shows the same message.
            MethodResult vrTraits = _curEv.ValidTraits();
            _vtt.SetValidation(_lblTraits, vrTraits);
            _vtt.SetValidation(_ckbTraits, vrTraits);
        }

        /// <summary>
        /// Called after the traits or the maximum births change, because both alter the grid's row
        /// and column layout.
        /// </summary>
        void UpdateMatrixCtrlState()
        {
            _tsdCtrl.UpdateState();
        }

        /// <summary>
        /// The Rates tab is present only while the maximum-births value validates. It is inserted
        /// at index 1, directly after Properties, so that ToggleMateSelectionCtrls can rely on that
        /// position.
        /// </summary>
        void ValidateMaxBirths()
        {
            MethodResult validEdit = _curEv.ValidMaximumBirthNumber();
            _vtt.SetValidation(_nbxMaxBirths, validEdit);
            if (validEdit)
            {
                if (!_tabCtrl.TabPages.Contains(_tabMatrices))
                {
                    _tabCtrl.TabPages.Insert(1, _tabMatrices);
                }
            }
            else
            {
                if (_tabCtrl.TabPages.Contains(_tabMatrices))
                {
                    _tabCtrl.TabPages.Remove(_tabMatrices);
                }
            }
        }

        /// <summary>
        /// Shows or hides the Mate tab from the event's flag. It also disables accumulator
        /// selection while mate selection is on, and validates the mate traits and combinations
        /// onto the checkbox.
        /// </summary>
        void ToggleMateSelectionCtrls()
        {
            if (_curEv.UseMateSelection)
            {
                // Show Mate tab. Must be after the matrix tab if present.

                if (!_tabCtrl.TabPages.Contains(_tabMate))
                {
                    // The Mate tab goes after Properties and, when Rates is present, after Rates
                    // too. For example, with Properties and Rates showing, the Mate tab is
                    // inserted at index 2; with only Properties, at index 1.
                    int index = 1;
                    if (_tabCtrl.TabPages.Contains(_tabMatrices))
                    {
                        index++;
                    }
                    _tabCtrl.TabPages.Insert(index, _tabMate);
                }
            }
            else
            {
                // Remove Mate tab.

                if (_tabCtrl.TabPages.Contains(_tabMate))
                {
                    _tabCtrl.TabPages.Remove(_tabMate);
                }
            }

            // Disable Mate Accumulator selection if using Mate Selection.

            _cbxMateAccumulator.Enabled = !_curEv.UseMateSelection;

            // Set validation on 'Use Mate Selection' checkbox.

            MethodResult ccval = _curEv.ValidMateTraits();
            // AND merges the combination result into the trait result, so the checkbox shows a
            // failure from either check.
            ccval.AND(_curEv.ValidMateTraitCombinations());
            _vtt.SetValidation(_ckbUseMateSelection, ccval);
        }

#endregion

#region Event Handlers

        void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            var ctrl = sender as DropDownStringSelectorCtrl;
            // The handler acts only when the sender is the custom drop-down, because it needs
            // GetSelectionText to read the chosen name.
            if (ctrl != null)
            {
                string popName = ctrl.GetSelectionText();
                // The population is looked up by its display name, and every dependent widget is
                // then rebuilt.
                _curEv.Population = _curEv.TheScenario.PopParams[popName];

                UpdatePopulationRelatedState();
            }
        }
        
        void _cbxNatalAffinity_SelectedIndexChanged(object sender, EventArgs e)
        {
            string natAff = _cbxNatalAffinity.GetSelectionText();
            // The event is assigned only when the name differs, while validation is refreshed in
            // every case.
            if (_curEv.NatalAffinityName != natAff)
            {
                _curEv.NatalAffinityName = natAff;
            }
            _vtt.SetValidation(_cbxNatalAffinity, _curEv.ValidNatalAffinityName());
        }

        void _cbxBreedingAffinity_SelectedIndexChanged(object sender, EventArgs e)
        {
            string repAff = _cbxBreedingAffinity.GetSelectionText();
            if (_curEv.BreedingAffinityName != repAff)
            {
                _curEv.BreedingAffinityName = repAff;
            }
            _vtt.SetValidation(_cbxBreedingAffinity, _curEv.ValidBreedingAffinityName());
        }

        void _cbxMateAccumulator_SelectedIndexChanged(object sender, EventArgs e)
        {
            string mateAccum = _cbxMateAccumulator.GetSelectionText();
            // Unlike the affinity handlers, this one assigns the name on every selection change,
            // even when it is unchanged.
            _curEv.MateAccumulatorName = mateAccum;
            _vtt.SetValidation(_cbxMateAccumulator, _curEv.ValidMateAccumulator());
        }

        void _ckbTraits_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Convert selected state of checkboxes into a list of selected categories.
            // Note that a CheckState value of 'Indeterminate' is *not* handled currently.

            var lstTraits = new List<string>(_curEv.Traits);
            // ItemCheck fires before the list's checked state changes, so the new state comes from
            // e.NewValue rather than from CheckedItems. The list holds plain strings.
            string traitName = (string)_ckbTraits.Items[e.Index];
            if (e.NewValue == CheckState.Checked)
            {
                // The event's trait list is rebuilt from a copy and reassigned as a whole. The
                // Contains checks stop duplicates and skip removing a trait that is absent, in
                // which case the grid is not refreshed.
                if (!lstTraits.Contains(traitName))
                {
                    lstTraits.Add(traitName);
                    _curEv.Traits = lstTraits;
                    UpdateMatrixCtrlState();
                }
            }
            else
            {
                if (lstTraits.Contains(traitName))
                {
                    lstTraits.Remove(traitName);
                    _curEv.Traits = lstTraits;
                    UpdateMatrixCtrlState();
                }
            }

            MethodResult vrTraits = _curEv.ValidTraits();
            _vtt.SetValidation(_lblTraits, vrTraits);
            _vtt.SetValidation(_ckbTraits, vrTraits);
        }

        // Event handlers for use of matrix for mate selection.

        void _ckbUseMateSelection_CheckedChanged(object sender, EventArgs e)
        {
            // This guard makes the programmatic Checked assignment in UpdatePopulationRelatedState
            // a no-op, and it lets a real user click through.
            if (_ckbUseMateSelection.Checked != _curEv.UseMateSelection)
            {
                _curEv.UseMateSelection = _ckbUseMateSelection.Checked;
                // The mate selector is refreshed before the tabs are toggled, so it reflects the
                // new flag when the Mate tab appears.
                _tacCtrl.UpdateState();
                ToggleMateSelectionCtrls();
            }
        }

        void _ckbUseReplacement_CheckedChanged(object sender, EventArgs e)
        {
            if (_ckbUseMateReplacement.Checked != _curEv.UseMateReplacement)
            {
                _curEv.UseMateReplacement = _ckbUseMateReplacement.Checked;
            }
        }

        void _nbxMaxBirths_Validated(object sender, EventArgs e)
        {
            // Values of zero or less are ignored, as are unchanged values. The box is then reset
            // from the event, so a rejected entry reverts; for example, typing 0 while the event
            // holds 3 shows 3 again.
            if ((_nbxMaxBirths.Number > 0) && (_curEv.MaximumNumberOfBirths != _nbxMaxBirths.Number))
            {
                _curEv.MaximumNumberOfBirths = _nbxMaxBirths.Number;
                UpdateMatrixCtrlState();
            }
            _nbxMaxBirths.Number = _curEv.MaximumNumberOfBirths;
            ValidateMaxBirths();
        }

        /// <summary>
        /// The description is stored when the text box passes validation on losing focus, not on
        /// every keystroke.
        /// </summary>
        void _tbxDescribe_Validated(object sender, EventArgs e) { _curEv.Description = _tbxDescribe.Text; }

        #endregion

        #region TraitStratifiedCtrl Context Menu

        void InitTraitStratifiedCtrlCtxMenu()
        {
            // The items are created only once, so repeated calls do not attach their Click
            // handlers twice.
            if (_ctxMenuItems == null)
            {
                _ctxMenuItems = new List<ToolStripItem>();
                ToolStripMenuItem item;

                item = new ToolStripMenuItem();
                item.Name = "_mnuAdjust";
                item.Text = "Adjust Cell Value";
                item.Click += ctxAdjust_Click;
                _ctxMenuItems.Add(item);

                item = new ToolStripMenuItem();
                item.Name = "_mnuFill";
                item.Text = "Fill Columns";
                item.Click += ctxFill_Click;
                _ctxMenuItems.Add(item);

                _ctxMenuItems.Add(new ToolStripSeparator());

                item = new ToolStripMenuItem();
                item.Name = "_mnuImport";
                item.Text = "Import Values";
                item.Click += ctxImport_Click;
                _ctxMenuItems.Add(item);

                item = new ToolStripMenuItem();
                item.Name = "_mnuExport";
                item.Text = "Export Values";
                item.Click += ctxExport_Click;
                _ctxMenuItems.Add(item);

                _ctxMenuItems.Add(new ToolStripSeparator());

                item = new ToolStripMenuItem();
                item.Name = "_mnuOrder";
                item.Text = "Order Rows by Selected Traits";
                item.Click += ctxOrder_Click;
                _ctxMenuItems.Add(item);
            }

            // The grid receives a fresh array of the same item instances on each call.
            _tsdCtrl.SetContextMenu(_ctxMenuItems.ToArray());
        }

        void ctxOrder_Click(object sender, EventArgs e)
        {
            TraitOrderDialog ordDialog = new TraitOrderDialog();
            ordDialog.SetDataSource(_tsdCtrl.RowTraitsOrder);
            // Row order changes only when the dialog returns OK; any other result leaves the grid
            // untouched.
            DialogResult result = ordDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                _tsdCtrl.RowTraitsOrder = ordDialog.OrderedTraitNames;
                return;
            }
        }
        void ctxAdjust_Click(object sender, EventArgs e)
        {
            uint myMatrixId = _tsdCtrl.GetCurrentMatrixId();
            TraitCombination myRowTc = _tsdCtrl.GetCurrentRowCombination();
            int myColId = _tsdCtrl.GetCurrentColIndex();

            // Nothing happens when no row is current or the column index is negative. Otherwise
            // only the affected row is redrawn.
            if ((myRowTc != null) && (myColId >= 0))
            {
                _curEv.AdjustCellValue(myMatrixId, myRowTc, (uint)myColId);
                _tsdCtrl.UpdateDgvRowState(myRowTc);
            }
        }

        void ctxFill_Click(object sender, EventArgs e)
        {
            uint myMatrixId = _tsdCtrl.GetCurrentMatrixId();
            FillColumnsDialog dlog = new FillColumnsDialog();
            // The dialog receives the matrix currently shown and the whole stratified data set.
            dlog.SetDataSource(myMatrixId, _curEv.StratifiedData);
            DialogResult ok = dlog.ShowDialog();
            if (ok != DialogResult.OK)
            {
                return;
            }

            // Handle rows that were selected.

            DataTable dt = dlog.GetParametersTable();

            foreach (DataRow row in dt.Rows)
            {
                // The casts expect the dialog's table to hold a bool, a TraitCombination and two
                // floats in these named columns, so a differently typed or null cell throws.
                if ((bool) row["Set"])
                {
                    TraitCombination myRowTc = (TraitCombination) row["Row"];
                    float myMean = (float) row["Mean"];
                    float mySd = (float) row["Standard Deviation"];

                    // The uniform fill ignores the row's mean and standard deviation; only the
                    // normal fill uses them.
                    if (dlog.FillAlgorithm == FillColumnsDialog.FillAlgorithmMode.uniform)
                    {
                        _curEv.StratifiedData.UniformFillRow(myMatrixId, myRowTc);
                    }
                    else
                    {
                        _curEv.StratifiedData.NormalFillRow(myMatrixId, myRowTc, myMean, mySd);
                    }

                    _tsdCtrl.UpdateDgvRowState(myRowTc);
                }
            }

            return;
        }

        void ctxImport_Click(object sender, EventArgs e)
        {
            // The menu is inert until an event with stratified data is bound.
            if ((_curEv == null) || (_curEv.StratifiedData == null)) { return; }

            OpenFileDialog dlogOpen = new OpenFileDialog();
            // The dialog opens in the workspace's analysis folder only when a valid workspace
            // exists; otherwise it keeps its default folder.
            if (TheBaseForm.WSMgr.CurrentWorkspaceIsValid)
            {
                dlogOpen.InitialDirectory = TheBaseForm.WSMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            dlogOpen.Title = "Select Matrix Data File";
            dlogOpen.Filter = "(*.txt;*.csv)|*.txt;*.csv";
            DialogResult ok = dlogOpen.ShowDialog();
            if (ok != DialogResult.OK)
            {
                return;
            }

            MethodResult mr = _tsdCtrl.ImportValues(dlogOpen.FileName);
            // Only a result at Error level is shown as a failure; every other level, including any
            // warnings, is reported with the information icon.
            string caption = ((mr.Level == MethodResult.FailLevel.Error) ? "Import Failed" : "Values Imported");
            MessageBoxIcon mbicon = ((mr.Level == MethodResult.FailLevel.Error) ? MessageBoxIcon.Error : MessageBoxIcon.Information);
            System.Windows.Forms.MessageBox.Show(mr.Text, caption, MessageBoxButtons.OK, mbicon);
        }

        void ctxExport_Click(object sender, EventArgs e)
        {
            if ((_curEv == null) || (_curEv.StratifiedData == null)) { return; }

            SaveFileDialog dlogSave = new SaveFileDialog();
            if (TheBaseForm.WSMgr.CurrentWorkspaceIsValid)
            {
                dlogSave.InitialDirectory = TheBaseForm.WSMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            dlogSave.Title = "Specify a File to Receive the Matrix Data";
            // Export offers only .txt, although import also accepts .csv.
            dlogSave.Filter = "(*.txt)|*.txt";
            DialogResult ok = dlogSave.ShowDialog();
            if (ok != DialogResult.OK)
            {
                return;
            }

            MethodResult mr = _tsdCtrl.ExportValues(dlogSave.FileName);
            // Success and failure are reported the same way as for import, using the result's text
            // as the message body.
            string caption = ((mr.Level == MethodResult.FailLevel.Error) ? "Export Failed" : "Values Exported");
            MessageBoxIcon mbicon = ((mr.Level == MethodResult.FailLevel.Error) ? MessageBoxIcon.Error : MessageBoxIcon.Information);
            System.Windows.Forms.MessageBox.Show(mr.Text, caption, MessageBoxButtons.OK, mbicon);
        }
        #endregion

        void _tabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage curTab = ((TabControl)sender).SelectedTab;
            // Focus moves to the first child of the newly selected tab when it has one.
            if (curTab.Controls.Count > 0)
            {
                Control curCtrl = curTab.Controls[0];
                curCtrl.Focus();
            }

            // Properties is the only tab whose validation is recomputed when it is selected.
            if (curTab == _tabProps)
            {
                // Re-check all selected traits valid in case there are now trait changes.
                MethodResult ccval = _curEv.ValidMateTraits();
                ccval.AND(_curEv.ValidMateTraitCombinations());
                _vtt.SetValidation(_ckbUseMateSelection, ccval);
            }
        }


        #region ValidationToolTip Handlers

        void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            // The tooltip holds each control's validation message. It is activated and shown only
            // when that message is non-empty, so hovering over a control with no message shows
            // nothing.
            string ttipText = _vtt.GetToolTip(ctrl);
            if (ttipText != "")
            {
                _vtt.Active = true;
                _vtt.Show(ttipText, ctrl);
            }
        }

        void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            // The tooltip is hidden only if it was active, and it is always left inactive so a
            // later hover must re-enable it.
            if (_vtt.Active)
            {
                _vtt.Hide(ctrl);
            }
            _vtt.Active = false;
        }

        #endregion

        #region Code hiding the Designer

        protected override void OnLoad(EventArgs e)
        {
            // InitState runs before base.OnLoad, so Load subscribers see the initialized state. In
            // this class InitState does nothing.
            InitState();
            base.OnLoad(e);
        }

        // ********** Implementation ********** //

        #region Dispose

        /// <summary>
        /// Provides method for disposing of <see cref="ReproductionCtrl"/>.
        /// </summary>
        /// <param name="disposing">true if dispose has been called, false otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container owns the validation tooltip, so disposing the
            // container releases the tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            _tabProps = new System.Windows.Forms.TabPage();
            _tlpProps = new System.Windows.Forms.TableLayoutPanel();
            _lblPopulation = new System.Windows.Forms.Label();
            _cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            _ckbTraits = new System.Windows.Forms.CheckedListBox();
            _lblTraits = new System.Windows.Forms.Label();
            _lblMaxBirths = new System.Windows.Forms.Label();
            _lblNatalAffinity = new System.Windows.Forms.Label();
            _lblBreedingAffinity = new System.Windows.Forms.Label();
            _cbxNatalAffinity = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            _cbxBreedingAffinity = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            _nbxMaxBirths = new HexSimGUIUtils.NumIntBox();
            _lblMateAccumulator = new System.Windows.Forms.Label();
            _cbxMateAccumulator = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            _ckbUseMateSelection = new System.Windows.Forms.CheckBox();
            _tabMatrices = new System.Windows.Forms.TabPage();
            _tsdCtrl = new HexSimGUIUtils.TraitStratifiedDataEditCtrl();
            _tabMate = new System.Windows.Forms.TabPage();
            _tlpMate = new System.Windows.Forms.TableLayoutPanel();
            _ckbUseMateReplacement = new System.Windows.Forms.CheckBox();
            _tacCtrl = new TraitAndCombinationSelectorCtrl();
            _tabLogData = new System.Windows.Forms.TabPage();
            _logParams = new LogParametersCtrl();
            _tabDescribe = new System.Windows.Forms.TabPage();
            _tbxDescribe = new System.Windows.Forms.TextBox();
            _vtt = new ValidationToolTip(this.components);
            _tabCtrl.SuspendLayout();
            _tabProps.SuspendLayout();
            _tlpProps.SuspendLayout();
            _tabMatrices.SuspendLayout();
            _tabMate.SuspendLayout();
            _tlpMate.SuspendLayout();
            _tabLogData.SuspendLayout();
            _tabDescribe.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(_tabProps);
            this._tabCtrl.Controls.Add(_tabMatrices);
            this._tabCtrl.Controls.Add(_tabMate);
            this._tabCtrl.Controls.Add(_tabLogData);
            this._tabCtrl.Controls.Add(_tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(446, 360);
            this._tabCtrl.TabIndex = 3;
            // 
            // _tabProps
            // 
            _tabProps.Controls.Add(_tlpProps);
            _tabProps.Location = new System.Drawing.Point(4, 22);
            _tabProps.Name = "_tabProps";
            _tabProps.Padding = new System.Windows.Forms.Padding(3);
            _tabProps.Size = new System.Drawing.Size(438, 334);
            _tabProps.TabIndex = 0;
            _tabProps.Text = "Properties";
            _tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpProps
            // 
            _tlpProps.ColumnCount = 6;
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tlpProps.Controls.Add(_lblPopulation, 0, 0);
            _tlpProps.Controls.Add(_cbxPopulation, 1, 0);
            _tlpProps.Controls.Add(_ckbTraits, 5, 1);
            _tlpProps.Controls.Add(_lblTraits, 5, 0);
            _tlpProps.Controls.Add(_lblMaxBirths, 0, 2);
            _tlpProps.Controls.Add(_lblNatalAffinity, 0, 4);
            _tlpProps.Controls.Add(_lblBreedingAffinity, 0, 5);
            _tlpProps.Controls.Add(_cbxNatalAffinity, 1, 4);
            _tlpProps.Controls.Add(_cbxBreedingAffinity, 1, 5);
            _tlpProps.Controls.Add(_nbxMaxBirths, 2, 2);
            _tlpProps.Controls.Add(_lblMateAccumulator, 0, 7);
            _tlpProps.Controls.Add(_cbxMateAccumulator, 1, 7);
            _tlpProps.Controls.Add(_ckbUseMateSelection, 0, 9);
            _tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
            _tlpProps.Location = new System.Drawing.Point(3, 3);
            _tlpProps.Name = "_tlpProps";
            _tlpProps.RowCount = 11;
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tlpProps.Size = new System.Drawing.Size(432, 328);
            _tlpProps.TabIndex = 21;
            // 
            // _lblPopulation
            // 
            _lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _lblPopulation.AutoSize = true;
            _lblPopulation.Location = new System.Drawing.Point(3, 7);
            _lblPopulation.Name = "_lblPopulation";
            _lblPopulation.Size = new System.Drawing.Size(57, 13);
            _lblPopulation.TabIndex = 0;
            _lblPopulation.Text = "Population";
            _lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxPopulation
            // 
            _cbxPopulation.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            _tlpProps.SetColumnSpan(_cbxPopulation, 3);
            _cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            _cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            _cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            _cbxPopulation.FormattingEnabled = true;
            _cbxPopulation.Location = new System.Drawing.Point(133, 3);
            _cbxPopulation.Name = "_cbxPopulation";
            _cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            _cbxPopulation.Size = new System.Drawing.Size(180, 21);
            _cbxPopulation.TabIndex = 0;
            _cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            _cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            _cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _ckbTraits
            // 
            _ckbTraits.CheckOnClick = true;
            _ckbTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            _ckbTraits.FormattingEnabled = true;
            _ckbTraits.IntegralHeight = false;
            _ckbTraits.Location = new System.Drawing.Point(331, 30);
            _ckbTraits.Name = "_ckbTraits";
            _tlpProps.SetRowSpan(_ckbTraits, 10);
            _ckbTraits.Size = new System.Drawing.Size(98, 295);
            _ckbTraits.TabIndex = 6;
            _ckbTraits.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._ckbTraits_ItemCheck);
            _ckbTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            _ckbTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblTraits
            // 
            _lblTraits.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _lblTraits.AutoSize = true;
            _lblTraits.Location = new System.Drawing.Point(331, 7);
            _lblTraits.Name = "_lblTraits";
            _lblTraits.Size = new System.Drawing.Size(33, 13);
            _lblTraits.TabIndex = 8;
            _lblTraits.Text = "Traits";
            _lblTraits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _lblTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            _lblTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblMaxBirths
            // 
            _lblMaxBirths.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _lblMaxBirths.AutoSize = true;
            _tlpProps.SetColumnSpan(_lblMaxBirths, 2);
            _lblMaxBirths.Location = new System.Drawing.Point(3, 57);
            _lblMaxBirths.Name = "_lblMaxBirths";
            _lblMaxBirths.Size = new System.Drawing.Size(132, 13);
            _lblMaxBirths.TabIndex = 10;
            _lblMaxBirths.Text = "Maximum Number of Births";
            // 
            // _lblNatalAffinity
            // 
            _lblNatalAffinity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _lblNatalAffinity.AutoSize = true;
            _lblNatalAffinity.Location = new System.Drawing.Point(3, 108);
            _lblNatalAffinity.Name = "_lblNatalAffinity";
            _lblNatalAffinity.Size = new System.Drawing.Size(85, 13);
            _lblNatalAffinity.TabIndex = 11;
            _lblNatalAffinity.Text = "Set Natal Affinity";
            _lblNatalAffinity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblBreedingAffinity
            // 
            _lblBreedingAffinity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _lblBreedingAffinity.AutoSize = true;
            _lblBreedingAffinity.Location = new System.Drawing.Point(3, 135);
            _lblBreedingAffinity.Name = "_lblBreedingAffinity";
            _lblBreedingAffinity.Size = new System.Drawing.Size(124, 13);
            _lblBreedingAffinity.TabIndex = 12;
            _lblBreedingAffinity.Text = "Set Reproduction Affinity";
            _lblBreedingAffinity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxNatalAffinity
            // 
            _cbxNatalAffinity.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            _tlpProps.SetColumnSpan(_cbxNatalAffinity, 3);
            _cbxNatalAffinity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            _cbxNatalAffinity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbxNatalAffinity.EmptyStringText = ">>> None Selected <<<";
            _cbxNatalAffinity.ForeColor = System.Drawing.SystemColors.WindowText;
            _cbxNatalAffinity.FormattingEnabled = true;
            _cbxNatalAffinity.Location = new System.Drawing.Point(133, 104);
            _cbxNatalAffinity.Name = "_cbxNatalAffinity";
            _cbxNatalAffinity.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            _cbxNatalAffinity.Size = new System.Drawing.Size(180, 21);
            _cbxNatalAffinity.TabIndex = 2;
            _cbxNatalAffinity.SelectedIndexChanged += new System.EventHandler(this._cbxNatalAffinity_SelectedIndexChanged);
            _cbxNatalAffinity.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            _cbxNatalAffinity.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _cbxBreedingAffinity
            // 
            _cbxBreedingAffinity.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            _tlpProps.SetColumnSpan(_cbxBreedingAffinity, 3);
            _cbxBreedingAffinity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            _cbxBreedingAffinity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbxBreedingAffinity.EmptyStringText = ">>> None Selected <<<";
            _cbxBreedingAffinity.ForeColor = System.Drawing.SystemColors.WindowText;
            _cbxBreedingAffinity.FormattingEnabled = true;
            _cbxBreedingAffinity.Location = new System.Drawing.Point(133, 131);
            _cbxBreedingAffinity.Name = "_cbxBreedingAffinity";
            _cbxBreedingAffinity.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            _cbxBreedingAffinity.Size = new System.Drawing.Size(180, 21);
            _cbxBreedingAffinity.TabIndex = 3;
            _cbxBreedingAffinity.SelectedIndexChanged += new System.EventHandler(this._cbxBreedingAffinity_SelectedIndexChanged);
            _cbxBreedingAffinity.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            _cbxBreedingAffinity.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _nbxMaxBirths
            // 
            _nbxMaxBirths.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _nbxMaxBirths.Location = new System.Drawing.Point(141, 54);
            _nbxMaxBirths.Name = "_nbxMaxBirths";
            _nbxMaxBirths.Number = 0;
            _nbxMaxBirths.Size = new System.Drawing.Size(80, 20);
            _nbxMaxBirths.TabIndex = 1;
            _nbxMaxBirths.Text = "0";
            _nbxMaxBirths.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            _nbxMaxBirths.Validated += new System.EventHandler(this._nbxMaxBirths_Validated);
            _nbxMaxBirths.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblMateAccumulator
            // 
            _lblMateAccumulator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _lblMateAccumulator.AutoSize = true;
            _lblMateAccumulator.Location = new System.Drawing.Point(3, 187);
            _lblMateAccumulator.Name = "_lblMateAccumulator";
            _lblMateAccumulator.Size = new System.Drawing.Size(93, 13);
            _lblMateAccumulator.TabIndex = 13;
            _lblMateAccumulator.Text = "Mate Accumulator";
            _lblMateAccumulator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxMateAccumulator
            // 
            _cbxMateAccumulator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _tlpProps.SetColumnSpan(_cbxMateAccumulator, 3);
            _cbxMateAccumulator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            _cbxMateAccumulator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbxMateAccumulator.EmptyStringText = ">>> None Selected <<<";
            _cbxMateAccumulator.ForeColor = System.Drawing.SystemColors.WindowText;
            _cbxMateAccumulator.FormattingEnabled = true;
            _cbxMateAccumulator.Location = new System.Drawing.Point(133, 183);
            _cbxMateAccumulator.Name = "_cbxMateAccumulator";
            _cbxMateAccumulator.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            _cbxMateAccumulator.Size = new System.Drawing.Size(180, 21);
            _cbxMateAccumulator.TabIndex = 4;
            _cbxMateAccumulator.SelectedIndexChanged += new System.EventHandler(this._cbxMateAccumulator_SelectedIndexChanged);
            _cbxMateAccumulator.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            _cbxMateAccumulator.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _ckbUseMateSelection
            // 
            _ckbUseMateSelection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _ckbUseMateSelection.AutoSize = true;
            _ckbUseMateSelection.Location = new System.Drawing.Point(3, 236);
            _ckbUseMateSelection.Name = "_ckbUseMateSelection";
            _ckbUseMateSelection.Size = new System.Drawing.Size(119, 17);
            _ckbUseMateSelection.TabIndex = 5;
            _ckbUseMateSelection.Text = "Use Mate Selection";
            _ckbUseMateSelection.UseVisualStyleBackColor = true;
            _ckbUseMateSelection.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            _ckbUseMateSelection.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            _ckbUseMateSelection.CheckedChanged += new System.EventHandler(this._ckbUseMateSelection_CheckedChanged);
            // 
            // _tabMatrices
            // 
            _tabMatrices.Controls.Add(_tsdCtrl);
            _tabMatrices.Location = new System.Drawing.Point(4, 22);
            _tabMatrices.Name = "_tabMatrices";
            _tabMatrices.Padding = new System.Windows.Forms.Padding(3);
            _tabMatrices.Size = new System.Drawing.Size(438, 334);
            _tabMatrices.TabIndex = 1;
            _tabMatrices.Text = "Rates";
            _tabMatrices.UseVisualStyleBackColor = true;
            // 
            // _tsdCtrl
            // 
            _tsdCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            _tsdCtrl.Location = new System.Drawing.Point(3, 3);
            _tsdCtrl.Name = "_tsdCtrl";
            _tsdCtrl.Size = new System.Drawing.Size(432, 328);
            _tsdCtrl.TabIndex = 0;
            // 
            // _tabMate
            // 
            _tabMate.Controls.Add(_tlpMate);
            _tabMate.Location = new System.Drawing.Point(4, 22);
            _tabMate.Name = "_tabMate";
            _tabMate.Size = new System.Drawing.Size(438, 334);
            _tabMate.TabIndex = 4;
            _tabMate.Text = "Mate Selection";
            _tabMate.UseVisualStyleBackColor = true;
            // 
            // _tlpMate
            // 
            _tlpMate.ColumnCount = 1;
            _tlpMate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tlpMate.Controls.Add(_ckbUseMateReplacement, 0, 1);
            _tlpMate.Controls.Add(_tacCtrl, 0, 3);
            _tlpMate.Dock = System.Windows.Forms.DockStyle.Fill;
            _tlpMate.Location = new System.Drawing.Point(0, 0);
            _tlpMate.Name = "_tlpMate";
            _tlpMate.RowCount = 4;
            _tlpMate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            _tlpMate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlpMate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            _tlpMate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tlpMate.Size = new System.Drawing.Size(438, 334);
            _tlpMate.TabIndex = 0;
            // 
            // _ckbUseMateReplacement
            // 
            _ckbUseMateReplacement.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _ckbUseMateReplacement.AutoSize = true;
            _ckbUseMateReplacement.Location = new System.Drawing.Point(3, 11);
            _ckbUseMateReplacement.Name = "_ckbUseMateReplacement";
            _ckbUseMateReplacement.Size = new System.Drawing.Size(180, 17);
            _ckbUseMateReplacement.TabIndex = 0;
            _ckbUseMateReplacement.Text = "Choose Mate With Replacement";
            _ckbUseMateReplacement.UseVisualStyleBackColor = true;
            _ckbUseMateReplacement.CheckedChanged += new System.EventHandler(this._ckbUseReplacement_CheckedChanged);
            // 
            // _tacCtrl
            // 
            _tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            _tacCtrl.Location = new System.Drawing.Point(3, 46);
            _tacCtrl.Name = "_tacCtrl";
            _tacCtrl.Size = new System.Drawing.Size(432, 285);
            _tacCtrl.TabIndex = 1;
            // 
            // _tabLogData
            // 
            _tabLogData.Controls.Add(_logParams);
            _tabLogData.Location = new System.Drawing.Point(4, 22);
            _tabLogData.Name = "_tabLogData";
            _tabLogData.Padding = new System.Windows.Forms.Padding(3);
            _tabLogData.Size = new System.Drawing.Size(438, 334);
            _tabLogData.TabIndex = 3;
            _tabLogData.Text = "Output";
            _tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            _logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            _logParams.Location = new System.Drawing.Point(3, 3);
            _logParams.Name = "_logParams";
            _logParams.Size = new System.Drawing.Size(432, 328);
            _logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            _tabDescribe.Controls.Add(_tbxDescribe);
            _tabDescribe.Location = new System.Drawing.Point(4, 22);
            _tabDescribe.Name = "_tabDescribe";
            _tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            _tabDescribe.Size = new System.Drawing.Size(438, 334);
            _tabDescribe.TabIndex = 2;
            _tabDescribe.Text = "Description";
            _tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _tbxDescribe
            // 
            _tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
            _tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            _tbxDescribe.Location = new System.Drawing.Point(3, 3);
            _tbxDescribe.Multiline = true;
            _tbxDescribe.Name = "_tbxDescribe";
            _tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            _tbxDescribe.Size = new System.Drawing.Size(432, 328);
            _tbxDescribe.TabIndex = 0;
            _tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // _vtt
            // 
            _vtt.Active = false;
            _vtt.AutomaticDelay = 200;
            _vtt.AutoPopDelay = 2000;
            _vtt.InitialDelay = 200;
            _vtt.ReshowDelay = 40;
            _vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            _vtt.ToolTipTitle = "Invalid Data";
            // 
            // ReproductionCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "ReproductionCtrl";
            this.Size = new System.Drawing.Size(446, 360);
            _tabCtrl.ResumeLayout(false);
            _tabProps.ResumeLayout(false);
            _tlpProps.ResumeLayout(false);
            _tlpProps.PerformLayout();
            _tabMatrices.ResumeLayout(false);
            _tabMate.ResumeLayout(false);
            _tlpMate.ResumeLayout(false);
            _tlpMate.PerformLayout();
            _tabLogData.ResumeLayout(false);
            _tabDescribe.ResumeLayout(false);
            _tabDescribe.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private TabControl _tabCtrl;
		private TabPage _tabProps;
        private Label _lblPopulation;
        private CheckedListBox _ckbTraits;
        TableLayoutPanel _tlpProps;
        Label _lblTraits;
        Label _lblMaxBirths;
        Label _lblNatalAffinity;
        Label _lblBreedingAffinity;
        DropDownStringSelectorCtrl _cbxNatalAffinity;
        DropDownStringSelectorCtrl _cbxBreedingAffinity;
        NumIntBox _nbxMaxBirths;
        Label _lblMateAccumulator;
        DropDownStringSelectorCtrl _cbxMateAccumulator;
        DropDownStringSelectorCtrl _cbxPopulation;
        private TabPage _tabMatrices;
        private TabPage _tabDescribe;
        TextBox _tbxDescribe;
        TabPage _tabLogData;
        LogParametersCtrl _logParams;
        /// <summary>
        /// Stores a validation result for each control and shows it as an error tooltip on hover.
        /// </summary>
        private ValidationToolTip _vtt;
        /// <summary>
        /// The rates grid, bound to the event's StratifiedData and refreshed through
        /// UpdateMatrixCtrlState.
        /// </summary>
        private TraitStratifiedDataEditCtrl _tsdCtrl;
        private TabPage _tabMate;
        private CheckBox _ckbUseMateSelection;
        private TableLayoutPanel _tlpMate;
        private CheckBox _ckbUseMateReplacement;
        /// <summary>
        /// Trait and combination selector for mate selection, bound to the event's MateData.
        /// </summary>
        TraitAndCombinationSelectorCtrl _tacCtrl;
        #endregion
    }

}
