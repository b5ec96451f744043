/*
 * Edits a Survival event. SetDataSource binds the event, fills the population drop-down and trait
 * checklist, hands the event's stratified data to the rates grid and the event itself to the
 * output-parameters control, then calls UpdateState to copy the event's values into every control.
 * User edits go straight back to the bound event: picking a population replaces it and rebuilds
 * the trait-dependent state, checking a trait rewrites the event's trait list, and the description
 * is stored on validation. Because the edit handlers read _curEv directly, SetDataSource must run
 * before the user can edit. A validation tooltip shows each control's error message while the
 * mouse is over it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI {
    /// <summary>
    /// SurvivalCtrl - an edit control for an event that sets survival rates
    /// </summary>
    public partial class SurvivalCtrl : HexSimEventCtrl {
        /// <summary>
        /// The event being edited. It is null until SetDataSource runs, and UpdateState does
        /// nothing while it is null.
        /// </summary>
        private Survival _curEv;
        /// <summary>
        /// Built once, on the first call to InitTraitStratifiedCtrlCtxMenu. Later calls reuse the
        /// same items.
        /// </summary>
        private List<ToolStripItem> _ctxMenuItems = null;

        #region CONSTRUCTION

        public SurvivalCtrl() {
            InitializeComponent();
            _tabCtrl.SelectedIndexChanged += _tabCtrl_SelectedIndexChanged;
            // set the top left cell and mean survival rate column header text
            if (_tsdCtrl.TopLeftCellFont() == "Arial Unicode MS") {
                // The arrow glyphs are used only when the grid's top-left font is exactly this
                // one. Any other font gets the ASCII form.
                _tsdCtrl.SetTopLeftCell("Survival ⇒\nCombinations ⇓");
            }
            else {
                _tsdCtrl.SetTopLeftCell("Survival ->\nCombinations v");
            }
            _tsdCtrl.SetColHeaderText(0, "Mean Rate");

            // context menu
            InitTraitStratifiedCtrlCtxMenu();
        }

        /// <summary>
        /// Exposes the population drop-down to the base class as a plain ComboBox.
        /// </summary>
        public override ComboBox PopComboBox {
            get { return _cbxPopulation; }
        }

        #endregion CONSTRUCTION

        #region IMPLEMENTATION - HexSimEventCtrl

        /// <summary>
        /// The cast throws if src is not a Survival, and pars is ignored. Only population names
        /// that suit this event's type are offered.
        /// </summary>
        public override void SetDataSource(object src, params object[] pars) {
            _curEv = (Survival)src;

            // get list of ALL populations
            PopParametersMgr mgr = _curEv.TheScenario.PopParams;

            // Introduce these populations to the combobox
            _cbxPopulation.InitSelectionItems(mgr.GetPopParametersNames(_curEv.GetType()));

            // enter all choices to our checklistbox
            InitTraitsList(_ckbTraits, _curEv.Population);

            _tsdCtrl.SetDataSource(_curEv.StratifiedData);

            _logParams.SetDataSource(_curEv);

            // UpdatePopulationRelatedState binds the grid to StratifiedData a second time, so the
            // data the grid ends with is whatever the event holds after the population selection
            // has been synced.
            UpdateState();
        }

        /// <summary>
        /// Has no body. OnLoad calls it before the base load runs.
        /// </summary>
        public override void InitState() {
        }

        public override void UpdateState() {
            if (_curEv == null) {
                return;
            }

            // Event description
            _tbxDescribe.Text = _curEv.Description;

            UpdatePopulationRelatedState();
            UpdateMatrixCtrlState();
            _logParams.UpdateState();
        }

        /// <summary>
        /// Delegates entirely to the event and returns its result unchanged.
        /// </summary>
        public override MethodResult Reload() {
            return _curEv.Reload();
        }

        /// <summary>
        /// Runs both on binding and on every population change. The trait list is rebuilt from the
        /// population before the event's traits are checked in it, so the checks apply to the
        /// current items. The rates tab is enabled or disabled according to the population.
        /// </summary>
        private void UpdatePopulationRelatedState() {
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());

            _tsdCtrl.SetDataSource(_curEv.StratifiedData);

            // is our population compatible with the Phenotype matrices interface?
            ToggleByPopulation(_curEv.PopulationName, _tabMatrices);

            // update our trait selection
            InitTraitsList(_ckbTraits, _curEv.Population);
            SetSelectedTraitNames(_ckbTraits, _curEv.Traits);
            // An empty checklist, for example a population with no traits, changes the label to
            // "(No Traits)".
            _lblTraits.Text = _ckbTraits.Items.Count == 0 ? "(No Traits)" : "Traits";
            // One validation result is shared by the label and the list, so both show the same
            // message.
            MethodResult validTraits = _curEv.ValidTraits();
            _vtt.SetValidation(_lblTraits, validTraits);
            _vtt.SetValidation(_ckbTraits, validTraits);
        }

        private void UpdateMatrixCtrlState() {
            _tsdCtrl.UpdateState();
        }

        #endregion IMPLEMENTATION - HexSimEventCtrl

        #region CONTROLS EVENTS
        
        /// <summary>
        /// Senders of any other type are ignored. The population is looked up by its display name
        /// in the scenario's population parameters.
        /// </summary>
        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e) {
            DropDownStringSelectorCtrl wDDSS = sender as DropDownStringSelectorCtrl;

            if (wDDSS != null) {
                string wPopName = wDDSS.GetSelectionText();
                _curEv.Population = _curEv.TheScenario.PopParams[wPopName];
                UpdatePopulationRelatedState();
            }
        }

        /// <summary>
        /// ItemCheck fires before the box changes state, so the new state comes from e.NewValue,
        /// not from the list. The event's traits are copied, changed and assigned back. The grid is
        /// refreshed only when the list really changes: checking a trait the event already holds
        /// leaves the grid alone. Validation is refreshed in every case.
        /// </summary>
        private void _ckbTraits_ItemCheck(object sender, ItemCheckEventArgs e) {
            List<string> wTraitNames = new List<string>(_curEv.Traits);
            string wItemText = (string)_ckbTraits.Items[e.Index];

            if (e.NewValue == CheckState.Checked) {
                if (!wTraitNames.Contains(wItemText)) {
                    wTraitNames.Add(wItemText);
                    _curEv.Traits = wTraitNames;
                    UpdateMatrixCtrlState();
                }
            }
            else {
                if (wTraitNames.Contains(wItemText)) {
                    wTraitNames.Remove(wItemText);
                    _curEv.Traits = wTraitNames;
                    UpdateMatrixCtrlState();
                }
            }

            MethodResult validTraits = _curEv.ValidTraits();
            _vtt.SetValidation(_lblTraits, validTraits);
            _vtt.SetValidation(_ckbTraits, validTraits);
        }

        /// <summary>
        /// The text is stored only when the box passes validation, typically as focus leaves it,
        /// not on each keystroke.
        /// </summary>
        private void _tbxDescribe_Validated(object sender, EventArgs e) {
            _curEv.Description = _tbxDescribe.Text;
        }

        private void InitTraitStratifiedCtrlCtxMenu() {
            if (_ctxMenuItems == null) {
                _ctxMenuItems = new  List<ToolStripItem>();
                ToolStripMenuItem wCtxItem = null;

                // Import
                wCtxItem = new ToolStripMenuItem();
                wCtxItem.Name = "_mnuImport";
                wCtxItem.Text = "Import Values";
                wCtxItem.Click += ctxImport_Click;
                _ctxMenuItems.Add(wCtxItem);

                // Export
                wCtxItem = new ToolStripMenuItem();
                wCtxItem.Name = "_mnuExport";
                wCtxItem.Text = "Export Values";
                wCtxItem.Click += ctxExport_Click;
                _ctxMenuItems.Add(wCtxItem);

                // separator
                _ctxMenuItems.Add(new ToolStripSeparator());

                // order
                wCtxItem = new ToolStripMenuItem();
                wCtxItem.Name = "_mnuOrder";
                wCtxItem.Text = "Order Rows by Selected Traits";
                wCtxItem.Click += ctxOrder_Click;
                _ctxMenuItems.Add(wCtxItem);

            }

            // The same item instances are handed to the grid on each call.
            _tsdCtrl.SetContextMenu(_ctxMenuItems.ToArray());
        }

        /// <summary>
        /// The grid's row order changes only when the dialog returns OK. Cancel leaves it as it
        /// was.
        /// </summary>
        private void ctxOrder_Click(object sender, EventArgs e) {
            TraitOrderDialog wOrderDlg = new TraitOrderDialog();
            wOrderDlg.SetDataSource(_tsdCtrl.RowTraitsOrder);
            DialogResult wResult = wOrderDlg.ShowDialog();
            if (wResult == DialogResult.OK) {
                _tsdCtrl.RowTraitsOrder = wOrderDlg.OrderedTraitNames;
            }
        }

        /// <summary>
        /// Returns silently when there is no event or no stratified data. The dialog starts in the
        /// workspace's analysis folder only if the workspace is valid.
        /// </summary>
        private void ctxImport_Click(object sender, EventArgs e) {
            if (_curEv == null || _curEv.StratifiedData == null) {
                return;
            }

            OpenFileDialog wDlg = new OpenFileDialog();

            if (TheBaseForm.WSMgr.CurrentWorkspaceIsValid) {
                wDlg.InitialDirectory = TheBaseForm.WSMgr.CurrentWorkspace.AnalysisDir.FullName;
            }

            wDlg.Title = "Select Matrix Data File";
            wDlg.Filter = "(*.txt;*.csv)|*.txt;*.csv";

            DialogResult wRes = wDlg.ShowDialog();
            if (wRes != DialogResult.OK) {
                return;
            }

            MethodResult wExpRes = _tsdCtrl.ImportValues(wDlg.FileName);
            // Only an Error level counts as a failure. Any other level, warnings included, is
            // shown as "Values Imported" with an information icon.
            string wHeader = wExpRes.Level == MethodResult.FailLevel.Error ? "Import Failed" : "Values Imported";
            MessageBoxIcon wIcon = wExpRes.Level == MethodResult.FailLevel.Error ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            MessageBox.Show(wExpRes.Text, wHeader, MessageBoxButtons.OK, wIcon);
        }

        /// <summary>
        /// Mirrors import, but only offers .txt files.
        /// </summary>
        private void ctxExport_Click(object sender, EventArgs e) {
            if (_curEv == null || _curEv.StratifiedData == null) {
                return;
            }

            SaveFileDialog wDlg = new SaveFileDialog();

            if (TheBaseForm.WSMgr.CurrentWorkspaceIsValid) {
                wDlg.InitialDirectory = TheBaseForm.WSMgr.CurrentWorkspace.AnalysisDir.FullName;
            }

            wDlg.Title = "Specify a File to Receive the Matrix Data";
            wDlg.Filter = "(*.txt)|*.txt";

            DialogResult wRes = wDlg.ShowDialog();
            if (wRes != DialogResult.OK) {
                return;
            }

            MethodResult wExpRes = _tsdCtrl.ExportValues(wDlg.FileName);
            string wHeader = wExpRes.Level == MethodResult.FailLevel.Error ? "Export Failed" : "Values Exported";
            MessageBoxIcon wIcon = wExpRes.Level == MethodResult.FailLevel.Error ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            MessageBox.Show(wExpRes.Text, wHeader, MessageBoxButtons.OK, wIcon);
        }

        #endregion CONTROLS EVENTS

        // When the selected tab is changed, focus on the first item in the tab
        private void _tabCtrl_SelectedIndexChanged(object sender, EventArgs e) {
            // Focuses the first child control of the newly selected tab.
            TabPage wSelectedTab = ((TabControl)sender).SelectedTab;
            wSelectedTab.Controls[0].Focus();
        }

        /// <summary>
        /// The tooltip is activated and shown only when the control has a non-empty validation
        /// message, so controls without an error show nothing on hover.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e) {
            Control wCtrl = (Control)sender;
            var wTT = _vtt.GetToolTip(wCtrl);
            if (wTT != "") {
                _vtt.Active = true;
                _vtt.Show(wTT, wCtrl);
            }
        }

        /// <summary>
        /// The tooltip is deactivated on every leave, so it appears only while the mouse is over
        /// the control.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e) {
            Control wCtrl = (Control)sender;
            if (_vtt.Active) {
                _vtt.Hide(wCtrl);
            }
            _vtt.Active = false;
        }

        protected override void OnLoad(EventArgs e) {
            InitState();
            base.OnLoad(e);
        }

    }
}
