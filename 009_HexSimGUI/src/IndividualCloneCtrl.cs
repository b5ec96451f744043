/*
 * A WinForms editor panel that binds to one IndividualClone event and keeps its controls and the
 * event's fields in step. SetDataSource stores the event, fills the population list and hands the
 * event to the trait selector and output panels, then UpdateState copies the event's values into
 * the controls. Selection and validation handlers write each edit back into the event, then
 * rebuild the lists that depend on it: a population change rebuilds the tag trait list, which in
 * turn rebuilds the trait value list. The population, tag trait, trait value and clone count each
 * record their validity on the validation tooltip, which shows only when the mouse enters a field
 * holding a message.
 */
namespace HexSimGUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using HexSimDomain;
    using HexSimGUIUtils;

    public class IndividualCloneCtrl : HexSimEventCtrl
    {
        private IContainer components;
        private ValidationToolTip _vtt;
        private TabControl _tabCtrl;
        private TabPage _tabProps;
        private TableLayoutPanel _tlpProps;
        private TraitAndCombinationSelectorCtrl _tacCtrl;
        private Label _lblPopulation;
        private Label _lblTagTraitName;
        private DropDownStringSelectorCtrl _cbxPopulation;
        private Label _lblReachLength;
        private DropDownStringSelectorCtrl _cbxTagTrait;
        private DropDownStringSelectorCtrl _cbxTagTraitValue;
        private TabPage _tabLogData;
        private LogParametersCtrl _logParams;
        private TabPage _tabDescribe;
        private TextBox _tbxDescribe;
        private Label _lblNumberOfClones;
        private NumIntBox _nbxNumberOfClones;

        /// <summary>
        /// The event being edited; null until SetDataSource runs, so UpdateState returns early
        /// while it is null, and the change handlers assume it has been set.
        /// </summary>
        private IndividualClone _curEv;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlpProps = new System.Windows.Forms.TableLayoutPanel();
            this._tacCtrl = new HexSimGUI.TraitAndCombinationSelectorCtrl();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._lblTagTraitName = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._lblReachLength = new System.Windows.Forms.Label();
            this._cbxTagTrait = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._cbxTagTraitValue = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new HexSimGUI.LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._lblNumberOfClones = new System.Windows.Forms.Label();
            this._nbxNumberOfClones = new HexSimGUIUtils.NumIntBox();
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpProps.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabDescribe.SuspendLayout();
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
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabLogData);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(500, 360);
            this._tabCtrl.TabIndex = 0;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpProps);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(492, 334);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpProps
            // 
            this._tlpProps.ColumnCount = 5;
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.Controls.Add(this._tacCtrl, 4, 0);
            this._tlpProps.Controls.Add(this._lblPopulation, 0, 0);
            this._tlpProps.Controls.Add(this._lblTagTraitName, 0, 2);
            this._tlpProps.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlpProps.Controls.Add(this._lblReachLength, 0, 4);
            this._tlpProps.Controls.Add(this._cbxTagTrait, 2, 2);
            this._tlpProps.Controls.Add(this._cbxTagTraitValue, 2, 4);
            this._tlpProps.Controls.Add(this._lblNumberOfClones, 0, 6);
            this._tlpProps.Controls.Add(this._nbxNumberOfClones, 2, 6);
            this._tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpProps.Location = new System.Drawing.Point(3, 3);
            this._tlpProps.Name = "_tlpProps";
            this._tlpProps.RowCount = 8;
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.Size = new System.Drawing.Size(486, 328);
            this._tlpProps.TabIndex = 0;
            // 
            // _tacCtrl
            // 
            this._tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tacCtrl.Location = new System.Drawing.Point(289, 3);
            this._tacCtrl.Name = "_tacCtrl";
            this._tlpProps.SetRowSpan(this._tacCtrl, 8);
            this._tacCtrl.Size = new System.Drawing.Size(194, 322);
            this._tacCtrl.TabIndex = 3;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 7);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 4;
            this._lblPopulation.Text = "Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblTagTraitName
            // 
            this._lblTagTraitName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTagTraitName.AutoSize = true;
            this._tlpProps.SetColumnSpan(this._lblTagTraitName, 2);
            this._lblTagTraitName.Location = new System.Drawing.Point(3, 58);
            this._lblTagTraitName.Name = "_lblTagTraitName";
            this._lblTagTraitName.Size = new System.Drawing.Size(111, 13);
            this._lblTagTraitName.TabIndex = 5;
            this._lblTagTraitName.Text = "Clone Tag Trait Name";
            this._lblTagTraitName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpProps.SetColumnSpan(this._cbxPopulation, 2);
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(66, 3);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(205, 21);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblReachLength
            // 
            this._lblReachLength.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblReachLength.AutoSize = true;
            this._tlpProps.SetColumnSpan(this._lblReachLength, 2);
            this._lblReachLength.Location = new System.Drawing.Point(3, 97);
            this._lblReachLength.Name = "_lblReachLength";
            this._lblReachLength.Size = new System.Drawing.Size(110, 13);
            this._lblReachLength.TabIndex = 6;
            this._lblReachLength.Text = "Clone Tag Trait Value";
            this._lblReachLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxTagTrait
            // 
            this._cbxTagTrait.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxTagTrait.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxTagTrait.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxTagTrait.EmptyStringText = ">>> None Selected <<<";
            this._cbxTagTrait.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxTagTrait.FormattingEnabled = true;
            this._cbxTagTrait.Location = new System.Drawing.Point(120, 54);
            this._cbxTagTrait.Name = "_cbxTagTrait";
            this._cbxTagTrait.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxTagTrait.Size = new System.Drawing.Size(151, 21);
            this._cbxTagTrait.TabIndex = 1;
            this._cbxTagTrait.SelectedIndexChanged += new System.EventHandler(this._cbxTagTrait_SelectedIndexChanged);
            this._cbxTagTrait.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxTagTrait.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _cbxTagTraitValue
            // 
            this._cbxTagTraitValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxTagTraitValue.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxTagTraitValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxTagTraitValue.EmptyStringText = ">>> None Selected <<<";
            this._cbxTagTraitValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxTagTraitValue.FormattingEnabled = true;
            this._cbxTagTraitValue.Location = new System.Drawing.Point(120, 93);
            this._cbxTagTraitValue.Name = "_cbxTagTraitValue";
            this._cbxTagTraitValue.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxTagTraitValue.Size = new System.Drawing.Size(151, 21);
            this._cbxTagTraitValue.TabIndex = 2;
            this._cbxTagTraitValue.SelectedIndexChanged += new System.EventHandler(this._cbxTagTraitValue_SelectedIndexChanged);
            this._cbxTagTraitValue.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxTagTraitValue.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(492, 334);
            this._tabLogData.TabIndex = 3;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(486, 328);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(492, 334);
            this._tabDescribe.TabIndex = 2;
            this._tabDescribe.Text = "Description";
            this._tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _tbxDescribe
            // 
            this._tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbxDescribe.Location = new System.Drawing.Point(3, 3);
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbxDescribe.Size = new System.Drawing.Size(486, 328);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // _lblNumberOfClones
            // 
            this._lblNumberOfClones.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNumberOfClones.AutoSize = true;
            this._tlpProps.SetColumnSpan(this._lblNumberOfClones, 2);
            this._lblNumberOfClones.Location = new System.Drawing.Point(3, 135);
            this._lblNumberOfClones.Name = "_lblNumberOfClones";
            this._lblNumberOfClones.Size = new System.Drawing.Size(91, 13);
            this._lblNumberOfClones.TabIndex = 7;
            this._lblNumberOfClones.Text = "Number of Clones";
            this._lblNumberOfClones.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxNumberOfClones
            // 
            this._nbxNumberOfClones.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxNumberOfClones.Location = new System.Drawing.Point(120, 132);
            this._nbxNumberOfClones.Name = "_nbxNumberOfClones";
            this._nbxNumberOfClones.Number = 0;
            this._nbxNumberOfClones.Size = new System.Drawing.Size(100, 20);
            this._nbxNumberOfClones.TabIndex = 8;
            this._nbxNumberOfClones.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxNumberOfClones.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNumberOfClones.Validated += new System.EventHandler(this._nbxNumberOfClones_Validated);
            // 
            // IndividualCloneCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "IndividualCloneCtrl";
            this.Size = new System.Drawing.Size(500, 360);
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlpProps.ResumeLayout(false);
            this._tlpProps.PerformLayout();
            this._tabLogData.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this.ResumeLayout(false);

        }
        #region Construction and Initialization

        public IndividualCloneCtrl()
        {
            InitializeComponent();
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws if the source is not an IndividualClone.
            _curEv = (IndividualClone)(src);

            PopParametersMgr mgr = _curEv.TheScenario.PopParams;
            // The population choices come from the scenario's manager, asked by this event's
            // runtime type.
            string[] names = mgr.GetPopParametersNames(_curEv.GetType());
            _cbxPopulation.InitSelectionItems(names);

            _tacCtrl.SetDataSource(_curEv.StratifiedData);

            _logParams.SetDataSource(_curEv);

            UpdateState();
        }

        public override void InitState()
        {
        }

        public override void UpdateState()
        {
            if (_curEv == null) return;

            _tbxDescribe.Text = _curEv.Description;

            UpdatePopulationRelatedState();

            _nbxNumberOfClones.Number = _curEv.NumberOfClones;
            _vtt.SetValidation(_nbxNumberOfClones, _curEv.ValidNumberOfClones());

            _logParams.UpdateState();
        }

        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }

        private void UpdatePopulationRelatedState()
        {
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());

            // Re-bound here so that a population change also reaches the trait selector.
            _tacCtrl.SetDataSource(_curEv.StratifiedData);
            List<string> names = new List<string>();
            // With no population the list stays empty, so the tag trait box is cleared rather than
            // left showing traits of a previous population.
            if (_curEv.Population != null) names.AddRange(_curEv.Population.TraitsData.GetProbabilisticTraitNames());
            _cbxTagTrait.InitSelectionItems(names, true);
            _cbxTagTrait.SetSelection(_curEv.TagTraitName, true);
            _vtt.SetValidation(_cbxTagTrait, _curEv.ValidTagTraitName());

            UpdateTagTraitValueState();
        }

        private void UpdateTagTraitValueState()
        {
            List<string> names = new List<string>();
            // Values are looked up by the event's current tag trait name, so the name must be
            // stored before this runs.
            if (_curEv.Population != null) names.AddRange(_curEv.Population.TraitsData.GetTraitValueNames(_curEv.TagTraitName));
            _cbxTagTraitValue.InitSelectionItems(names, true);
            _cbxTagTraitValue.SetSelection(_curEv.TagTraitValueName, true);
            _vtt.SetValidation(_cbxTagTraitValue, _curEv.ValidTagTraitValueName());
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // Saved only when the text box validates, not on each keystroke.
            _curEv.Description = _tbxDescribe.Text;
        }

        #endregion

        #region UI Changers

        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;
            if (cbx != null)
            {
                string name = cbx.GetSelectionText();
                // Looks the chosen name up in the scenario's population parameters, then rebuilds
                // the trait lists so they match the new population.
                _curEv.Population = _curEv.TheScenario.PopParams[name];
                UpdatePopulationRelatedState();
            }
        }

        private void _cbxTagTrait_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored first so that UpdateTagTraitValueState reads the new trait name.
            _curEv.TagTraitName = _cbxTagTrait.GetSelectionText();
            _vtt.SetValidation(_cbxTagTrait, _curEv.ValidTagTraitName());
            UpdateTagTraitValueState();
        }
        private void _cbxTagTraitValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            _curEv.TagTraitValueName = _cbxTagTraitValue.GetSelectionText();
            _vtt.SetValidation(_cbxTagTraitValue, _curEv.ValidTagTraitValueName());
        }

        private void _nbxNumberOfClones_Validated(object sender, EventArgs e)
        {
            // Zero or negative input is ignored and the box is reset to the stored count: if the
            // event holds 5 and the user types 0, the count stays 5 and the box shows 5 again.
            if (_nbxNumberOfClones.Number > 0) _curEv.NumberOfClones = _nbxNumberOfClones.Number;
            _nbxNumberOfClones.Number = _curEv.NumberOfClones;
            _vtt.SetValidation(_nbxNumberOfClones, _curEv.ValidNumberOfClones());
        }
        #endregion

        #region Tooltips for Validation messages
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string validMsg = _vtt.GetToolTip(ctrl);
            // An empty message means the field is valid, so no tooltip is shown.
            if (validMsg != "")
            {
                _vtt.Active = true;
                _vtt.Show(validMsg, ctrl);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (_vtt.Active)
            {
                _vtt.Hide(ctrl);
            }
            // Cleared even when nothing was shown, so the tooltip stays inactive until the next
            // MouseEnter finds a message.
            _vtt.Active = false;
        }
        #endregion

        #region Event Overrides

        protected override void OnLoad(EventArgs e)
        {
            InitState();
            base.OnLoad(e);
        }

        #endregion



    }
}
