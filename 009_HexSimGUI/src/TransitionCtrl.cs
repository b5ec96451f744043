/*
 * Edits a Transition event on three tabs: the population, the transition trait and the
 * row-stratifying traits; the trait-stratified matrices; and a free-text description.
 * SetDataSource fills the population list, hands the event's stratified matrix to the matrix
 * editor, and then UpdateState copies the event into the controls. Each list handler writes one
 * property back to the event, refreshes the dependent lists and validation tooltips, and redraws
 * the matrix editor. The _updating flag stops those handlers from writing back while the code
 * refills the lists itself. A context menu on the matrix editor adds import, export, row ordering
 * and single-cell row-sum adjustment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Edit control for a Transition event: population, the probabilistic trait whose values are
    /// transitioned between (the matrix columns), the traits that stratify the rows, the
    /// stratified transition matrices and a description.
    /// </summary>
    public class TransitionCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// The event being edited. It is null until SetDataSource runs, and the handlers that check
        /// it do nothing before then.
        /// </summary>
        private Transition _curEv = null;
        // True while the lists are refilled, so their change events do not write back.
        private bool _updating;

        private System.ComponentModel.IContainer components;
        private TabControl _tabCtrl;
        private TabPage _tabProps;
        private TableLayoutPanel _tlpProps;
        private Label _lblPopulation;
        private DropDownStringSelectorCtrl _cbxPopulation;
        private Label _lblTransitionTrait;
        private DropDownStringSelectorCtrl _cbxTransitionTrait;
        private Label _lblTraits;
        private CheckedListBox _ckbTraits;
        private TabPage _tabMatrices;
        private TraitStratifiedMatrixEditCtrl _tsmCtrl;
        private TabPage _tabDescribe;
        private TextBox _tbxDescribe;
        private ValidationToolTip _vtt;

        public TransitionCtrl()
        {
            InitializeComponent();
            // The top-left cell labels both axes: the columns are the values being transitioned
            // to, and the rows are the trait combinations.
            _tsmCtrl.SetTopLeftCell("Transition To ->\nCombinations v");
            // The menu is built once and handed to the matrix editor, which shows it over the
            // matrices.
            InitMatrixCtxMenu();
        }

        public override ComboBox PopComboBox
        {
            get { return _cbxPopulation; }
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws InvalidCastException if src is not a Transition.
            _curEv = (Transition)src;
            // Filling the list can change its selection. The flag keeps
            // _cbxPopulation_SelectedIndexChanged from assigning a population to the event while
            // this happens.
            _updating = true;
            // Population names are requested with the event's runtime type.
            _cbxPopulation.InitSelectionItems(_curEv.TheScenario.PopParams.GetPopParametersNames(_curEv.GetType()));
            _updating = false;
            // The matrix editor gets its source before UpdateState, because UpdateState calls
            // _tsmCtrl.UpdateState.
            _tsmCtrl.SetDataSource(_curEv.StratifiedMatrix);
            UpdateState();
        }

        public override void UpdateState()
        {
            if (_curEv == null)
                return;

            _tbxDescribe.Text = _curEv.Description;
            UpdatePopulationRelatedState();
            _tsmCtrl.UpdateState();
        }

        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }

        /// <summary>
        /// The transition trait is chosen among the population's probabilistic traits; the rows
        /// may be stratified by any of its traits.
        /// </summary>
        private void UpdatePopulationRelatedState()
        {
            // pop is null when no population is chosen. The transition trait list is then emptied,
            // and InitTraitsList receives the null.
            PopParameters pop = _curEv.Population;
            // The flag covers every refill below, so selection changes and ItemCheck events raised
            // by the code are ignored.
            _updating = true;
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _cbxTransitionTrait.InitSelectionItems((pop != null) ? pop.TraitsData.GetProbabilisticTraitNames() : new string[0], true);
            _cbxTransitionTrait.SetSelection(_curEv.TransitionTraitName, true);
            InitTraitsList(_ckbTraits, pop);
            SetSelectedTraitNames(_ckbTraits, _curEv.RowTraits);
            _updating = false;

            // The label is set after the list is refilled so that it reflects the new item count.
            _lblTraits.Text = _ckbTraits.Items.Count == 0 ? "(No Traits)" : "Stratify Rows by Traits";
            ToggleByPopulation(_curEv.PopulationName, _tabMatrices);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            UpdateTraitsValidation();
        }

        private void UpdateTraitsValidation()
        {
            _vtt.SetValidation(_cbxTransitionTrait, _curEv.ValidTransitionTraitName());
            // The traits are valid only if both ValidTraits and ValidDisjointTraitUsage pass. The
            // label and the list get the same result, so the tip appears over either one.
            MethodResult validTraits = _curEv.ValidTraits();
            validTraits.AND(_curEv.ValidDisjointTraitUsage());
            _vtt.SetValidation(_lblTraits, validTraits);
            _vtt.SetValidation(_ckbTraits, validTraits);
        }

        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updating || _curEv == null)
                return;
            // The population is looked up by its displayed name. Everything that depends on the
            // population is then rebuilt, because the trait lists come from it.
            _curEv.Population = _curEv.TheScenario.PopParams[_cbxPopulation.GetSelectionText()];
            UpdatePopulationRelatedState();
            _tsmCtrl.UpdateState();
        }

        /// <summary>
        /// A new transition trait replaces the matrix columns, which clears the matrices.
        /// </summary>
        private void _cbxTransitionTrait_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updating || _curEv == null)
                return;
            _curEv.TransitionTraitName = _cbxTransitionTrait.GetSelectionText();
            // The population is unchanged, so only the trait validation needs refreshing, not the
            // lists.
            UpdateTraitsValidation();
            _tsmCtrl.UpdateState();
        }

        /// <summary>
        /// ItemCheck fires before the check changes, so the new row traits are built from the
        /// event's list and e.NewValue. New row traits clear the matrices.
        /// </summary>
        private void _ckbTraits_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_updating || _curEv == null)
                return;
            // The new list is built on a copy and assigned back as a whole through the RowTraits
            // setter, rather than editing the event's list in place.
            List<string> traitNames = new List<string>(_curEv.RowTraits);
            string name = (string)_ckbTraits.Items[e.Index];
            bool changed = false;
            // Example: with RowTraits {A}, checking B gives {A, B} and unchecking A gives {}. If
            // the requested state already matches the list, changed stays false and the matrices
            // are left alone.
            if (e.NewValue == CheckState.Checked && !traitNames.Contains(name))
            {
                traitNames.Add(name);
                changed = true;
            }
            else if (e.NewValue != CheckState.Checked && traitNames.Contains(name))
            {
                traitNames.Remove(name);
                changed = true;
            }
            if (changed)
            {
                _curEv.RowTraits = traitNames;
                _tsmCtrl.UpdateState();
            }
            // Validation is refreshed even when nothing changed.
            UpdateTraitsValidation();
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // Validated fires when focus leaves the box, so the description is written once per
            // edit rather than on each keystroke.
            _curEv.Description = _tbxDescribe.Text;
        }

        #region Matrix context menu

        private void InitMatrixCtxMenu()
        {
            // The items appear in order: Import, Export, a separator, Order and Adjust.
            List<ToolStripItem> items = new List<ToolStripItem>();
            ToolStripMenuItem it = new ToolStripMenuItem("Import Values");
            it.Name = "_mnuImport";
            it.Click += ctxImport_Click;
            items.Add(it);
            it = new ToolStripMenuItem("Export Values");
            it.Name = "_mnuExport";
            it.Click += ctxExport_Click;
            items.Add(it);
            items.Add(new ToolStripSeparator());
            it = new ToolStripMenuItem("Order Rows by Selected Traits");
            it.Name = "_mnuOrder";
            it.Click += ctxOrder_Click;
            items.Add(it);
            it = new ToolStripMenuItem("Adjust Cell So Its Row Sums to One");
            it.Name = "_mnuAdjustCell";
            it.Click += ctxAdjustCell_Click;
            items.Add(it);
            _tsmCtrl.SetContextMenu(items.ToArray());
        }

        private void ctxImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // The dialog starts in the workspace's analysis directory only when a valid workspace
            // is open; otherwise it uses the dialog's default folder.
            if (TheScenario.WSMgr.CurrentWorkspaceIsValid)
                dlg.InitialDirectory = TheScenario.WSMgr.CurrentWorkspace.AnalysisDir.FullName;
            dlg.Title = "Select Matrix Data File";
            dlg.Filter = "(*.txt;*.csv)|*.txt;*.csv";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            MethodResult res = _tsmCtrl.ImportValues(dlg.FileName);
            // Only the Error level counts as failure. Any other level is reported as imported,
            // with res.Text as the message.
            bool failed = res.Level == MethodResult.FailLevel.Error;
            MessageBox.Show(res.Text, failed ? "Import Failed" : "Values Imported", MessageBoxButtons.OK, failed ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }

        private void ctxExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            if (TheScenario.WSMgr.CurrentWorkspaceIsValid)
                dlg.InitialDirectory = TheScenario.WSMgr.CurrentWorkspace.AnalysisDir.FullName;
            dlg.Title = "Specify a File to Receive the Matrix Data";
            // Export writes only .txt, while import also accepts .csv.
            dlg.Filter = "(*.txt)|*.txt";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            MethodResult res = _tsmCtrl.ExportValues(dlg.FileName);
            bool failed = res.Level == MethodResult.FailLevel.Error;
            MessageBox.Show(res.Text, failed ? "Export Failed" : "Values Exported", MessageBoxButtons.OK, failed ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }

        private void ctxOrder_Click(object sender, EventArgs e)
        {
            TraitOrderDialog dlg = new TraitOrderDialog();
            // The dialog starts from the current row trait order, and the new order is applied
            // only on OK.
            dlg.SetDataSource(_tsmCtrl.RowTraitsOrder);
            if (dlg.ShowDialog() == DialogResult.OK)
                _tsmCtrl.RowTraitsOrder = dlg.OrderedTraitNames;
        }

        /// <summary>
        /// The current cell gets whatever the rest of its row leaves to one.
        /// </summary>
        private void ctxAdjustCell_Click(object sender, EventArgs e)
        {
            TraitCombination row = _tsmCtrl.GetCurrentRowCombination();
            TraitCombination col = _tsmCtrl.GetCurrentColCombination();
            // Without a current cell in both directions, there is no cell to adjust.
            if (row == null || col == null)
                return;
            // The event changes the value in the current matrix, and only the affected row of the
            // grid is redrawn.
            _curEv.AdjustCellValue(_tsmCtrl.GetCurrentMatrixId(), row, col);
            _tsmCtrl.UpdateDgvRowState(row);
        }

        #endregion

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            string tip = _vtt.GetToolTip(c);
            // An empty tip means the control is valid, so no tooltip is shown.
            if (tip != "")
            {
                _vtt.Active = true;
                _vtt.Show(tip, c);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            if (_vtt.Active)
                _vtt.Hide(c);
            // The tooltip is switched off again so that it does not pop up by itself over other
            // controls.
            _vtt.Active = false;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns _vtt, so the tooltip is disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Properties table puts labels in column 0 and selectors in column 1. The traits label
        /// and list span both columns, and the list's last row fills the remaining height. The
        /// validation mouse handlers are wired to every control that gets a validation result.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new TabControl();
            this._tabProps = new TabPage();
            this._tlpProps = new TableLayoutPanel();
            this._lblPopulation = new Label();
            this._cbxPopulation = new DropDownStringSelectorCtrl();
            this._lblTransitionTrait = new Label();
            this._cbxTransitionTrait = new DropDownStringSelectorCtrl();
            this._lblTraits = new Label();
            this._ckbTraits = new CheckedListBox();
            this._tabMatrices = new TabPage();
            this._tsmCtrl = new TraitStratifiedMatrixEditCtrl();
            this._tabDescribe = new TabPage();
            this._tbxDescribe = new TextBox();
            this._vtt = new ValidationToolTip(this.components);
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpProps.SuspendLayout();
            this._tabMatrices.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabMatrices);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = DockStyle.Fill;
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.TabIndex = 0;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpProps);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new Padding(3);
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpProps
            // 
            this._tlpProps.ColumnCount = 2;
            this._tlpProps.ColumnStyles.Add(new ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tlpProps.Controls.Add(this._lblPopulation, 0, 0);
            this._tlpProps.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlpProps.Controls.Add(this._lblTransitionTrait, 0, 1);
            this._tlpProps.Controls.Add(this._cbxTransitionTrait, 1, 1);
            this._tlpProps.Controls.Add(this._lblTraits, 0, 2);
            this._tlpProps.Controls.Add(this._ckbTraits, 0, 3);
            this._tlpProps.SetColumnSpan(this._lblTraits, 2);
            this._tlpProps.SetColumnSpan(this._ckbTraits, 2);
            this._tlpProps.Dock = DockStyle.Fill;
            this._tlpProps.Name = "_tlpProps";
            this._tlpProps.RowCount = 4;
            this._tlpProps.RowStyles.Add(new RowStyle());
            this._tlpProps.RowStyles.Add(new RowStyle());
            this._tlpProps.RowStyles.Add(new RowStyle());
            this._tlpProps.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tlpProps.TabIndex = 0;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Text = "Population";
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._cbxPopulation.DrawMode = DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new EventHandler(this.validation_MouseLeave);
            // 
            // _lblTransitionTrait
            // 
            this._lblTransitionTrait.Anchor = AnchorStyles.Left;
            this._lblTransitionTrait.AutoSize = true;
            this._lblTransitionTrait.Name = "_lblTransitionTrait";
            this._lblTransitionTrait.Text = "Transition Trait";
            // 
            // _cbxTransitionTrait
            // 
            this._cbxTransitionTrait.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._cbxTransitionTrait.DrawMode = DrawMode.OwnerDrawFixed;
            this._cbxTransitionTrait.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbxTransitionTrait.EmptyStringText = ">>> None Selected <<<";
            this._cbxTransitionTrait.Name = "_cbxTransitionTrait";
            this._cbxTransitionTrait.TabIndex = 1;
            this._cbxTransitionTrait.SelectedIndexChanged += new EventHandler(this._cbxTransitionTrait_SelectedIndexChanged);
            this._cbxTransitionTrait.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._cbxTransitionTrait.MouseLeave += new EventHandler(this.validation_MouseLeave);
            // 
            // _lblTraits
            // 
            this._lblTraits.Anchor = AnchorStyles.Left;
            this._lblTraits.AutoSize = true;
            this._lblTraits.Name = "_lblTraits";
            this._lblTraits.Text = "Stratify Rows by Traits";
            this._lblTraits.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._lblTraits.MouseLeave += new EventHandler(this.validation_MouseLeave);
            // 
            // _ckbTraits
            // 
            this._ckbTraits.CheckOnClick = true;
            this._ckbTraits.Dock = DockStyle.Fill;
            this._ckbTraits.IntegralHeight = false;
            this._ckbTraits.Name = "_ckbTraits";
            this._ckbTraits.TabIndex = 2;
            this._ckbTraits.ItemCheck += new ItemCheckEventHandler(this._ckbTraits_ItemCheck);
            this._ckbTraits.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._ckbTraits.MouseLeave += new EventHandler(this.validation_MouseLeave);
            // 
            // _tabMatrices
            // 
            this._tabMatrices.Controls.Add(this._tsmCtrl);
            this._tabMatrices.Name = "_tabMatrices";
            this._tabMatrices.Padding = new Padding(3);
            this._tabMatrices.Text = "Matrices";
            this._tabMatrices.UseVisualStyleBackColor = true;
            // 
            // _tsmCtrl
            // 
            this._tsmCtrl.Dock = DockStyle.Fill;
            this._tsmCtrl.Name = "_tsmCtrl";
            this._tsmCtrl.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new Padding(3);
            this._tabDescribe.Text = "Description";
            this._tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _tbxDescribe
            // 
            this._tbxDescribe.Dock = DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F);
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.ScrollBars = ScrollBars.Vertical;
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new EventHandler(this._tbxDescribe_Validated);
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            // 
            // TransitionCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "TransitionCtrl";
            this.Size = new System.Drawing.Size(466, 360);
            this._tlpProps.ResumeLayout(false);
            this._tlpProps.PerformLayout();
            this._tabProps.ResumeLayout(false);
            this._tabMatrices.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this._tabCtrl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
