/*
 * Editor panel for a SetSpatialAffinity event, laid out on Global, Output and Description tabs.
 * SetDataSource binds the event to each sub-control and fills the population and strategy lists,
 * then UpdateState copies the event's current values into the controls. The selection and text
 * handlers write the user's choices straight back into the event. Choosing a population refills
 * the spatial affinity list from that population and re-checks both selections, whose
 * ValidationToolTip messages appear only while the mouse is over the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI
{
    public class SetSpatialAffinityCtrl : HexSimEventCtrl
    {
        #region Private fields

        /// <summary>
        /// Event being edited; null until SetDataSource, and UpdateState does nothing while it is.
        /// </summary>
        private SetSpatialAffinity _curEv;

        #endregion

        public override ComboBox PopComboBox
        {
            get { return _cbxPopulation; }
        }

        public SetSpatialAffinityCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set the data source for this control.
        /// </summary>
        /// <param name="src">An HexSimEvent object.</param>
        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws InvalidCastException if src is not a SetSpatialAffinity; pars is not
            // read.
            _curEv = (SetSpatialAffinity)src;
            PopParametersMgr ppMgr = _curEv.TheScenario.PopParams;

            // Only the population names GetPopParametersNames returns for this event's type are
            // offered.
            _cbxPopulation.InitSelectionItems(ppMgr.GetPopParametersNames(_curEv.GetType()));

            // spatial data selection
            _sdsSpatialData.SetDataSource(_curEv.SpatialData);

            // strategy selection
            _cbxStrategy.InitSelectionItems(typeof(SetSpatialAffinity.Strategy));

            // stratified trait/combination selection:
            _tacCtrl.SetDataSource(_curEv.StratifiedData);

            // logging controls:
            _logParams.SetDataSource(_curEv);

            // Runs last so the lists filled above already hold their items before selections are
            // set on them.
            UpdateState();
        }

        /// <summary>
        /// Initialize the state of this control.
        /// </summary>
        public override void InitState()
        {
            // Runs from OnLoad: the selector gets its scenario and options, which match the
            // designer settings, before its own InitState is called.
            _sdsSpatialData.TheScenario = TheScenario;
            _sdsSpatialData.AllowPopulationAsInput = false;
            _sdsSpatialData.AllowUnspecified = true;
            _sdsSpatialData.InitState();
        }

        /// <summary>
        /// Update the state of this control.
        /// </summary>
        public override void UpdateState()
        {
            if (_curEv == null)
                return;

            // description tab:
            _tbxDescribe.Text = _curEv.Description;

            // set population-related state
            UpdatePopulationRelatedState();

            // strategy selection
            _cbxStrategy.SetSelection(_curEv.StrategyValue);

            // spatial data selection
            _sdsSpatialData.UpdateState();

            // logging controls:
            _logParams.UpdateState();
        }

        /// <summary>
        /// Reload the event's data.
        /// </summary>
        /// <returns>Result of the event's reload.</returns>
        public override MethodResult Reload()
        {
            // Delegates entirely to the event; the control's displayed state is not refreshed
            // here.
            return _curEv.Reload();
        }

        /// <summary>
        /// Sets spatial data control enabled=checkbox.Checked.
        /// </summary>
        private void ToggleSpatialData(CheckBox ckb, SpatialDataSourceCtrl sds)
        {
            sds.Enabled = ckb.Checked;
        }

        private void UpdatePopulationRelatedState()
        {
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
           
            string[] affinities;
            // With no population chosen the affinity list gets an empty array, so no affinity can
            // be picked; otherwise only the population's spatial-subtype affinity names are
            // listed.
            if (_curEv.Population != null)
                affinities = _curEv.Population.AffinitiesData.GetAffinityNames(
                                AffinityInfo.AffinitySubType.spatial);
            else
                affinities = new string[] {};
            _cbxAffinity.InitSelectionItems(affinities, true);
            _cbxAffinity.SetSelection(_curEv.SpatialAffinityName, true);
            // Rebinds the trait/combination selector on every population refresh, not only in
            // SetDataSource.
            _tacCtrl.SetDataSource(_curEv.StratifiedData);
           
            // The tooltip message for each list comes from the event's own ValidAffinity and
            // ValidPopulation results, recomputed after the list is refilled.
            _vtt.SetValidation(_cbxAffinity, _curEv.ValidAffinity());
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
        }

        #region Event handlers

        protected override void OnLoad(EventArgs e)
        {
            // InitState runs before base.OnLoad, so the spatial selector is configured before the
            // Load event reaches other subscribers.
            InitState();
            base.OnLoad(e);
        }

        /// <summary>
        /// Event handler for the population selection-changed event.  Sets the event's
        /// population and refreshes the population-related state.
        /// </summary>
        void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;
            if (cbx != null)
            {
                string popName = cbx.GetSelectionText();
                // The name is looked up in the scenario's PopParametersMgr; the refresh that
                // follows rebuilds the affinity list for the newly chosen population.
                _curEv.Population = _curEv.TheScenario.PopParams[popName];
                UpdatePopulationRelatedState();
            }
        }
        void _cbxAffinity_SelectedIndexChanged(object sender, EventArgs e)
        {
            string affName = _cbxAffinity.GetSelectionText();
            // The name is written only when it differs, but its validity is re-shown either way.
            if (_curEv.SpatialAffinityName != affName)
            {
                _curEv.SpatialAffinityName = affName;
            }
            _vtt.SetValidation(_cbxAffinity, _curEv.ValidAffinity());
        }
        void _cbxStrategy_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownEnumSelectorCtrl cbx = sender as DropDownEnumSelectorCtrl;
            // Selection changes arriving while no event is bound are ignored.
            if ((cbx != null) && (_curEv != null))
            {
                _curEv.StrategyValue = (SetSpatialAffinity.Strategy)
                                        _cbxStrategy.GetSelectionValue();
            }
        }
        void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // Validated fires when focus leaves the text box, so the description is saved then
            // rather than on every keystroke.
            _curEv.Description = _tbxDescribe.Text;
        }

        void validation_MouseEnter(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            string msg = _vtt.GetToolTip(c);
            // An empty message means no error is set for that control, as for the strategy list,
            // which never gets one, so nothing is shown.
            if (msg != "")
            {
                _vtt.Active = true;
                _vtt.Show(msg, c);
            }
        }
        void validation_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            if (_vtt.Active)
                _vtt.Hide(c);
            // Active is reset on every leave, so the tooltip stays off until the next hover over a
            // control with a message.
            _vtt.Active = false;
        }
        #endregion

        #region Designer code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabGlobal = new System.Windows.Forms.TabPage();
            this._tlpGlobal = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._lblSpatialData = new System.Windows.Forms.Label();
            this._sdsSpatialData = new HexSimGUI.SpatialDataSourceCtrl();
            this._cbxAffinity = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._lblAffinity = new System.Windows.Forms.Label();
            this._lblStrategy = new System.Windows.Forms.Label();
            this._cbxStrategy = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._tacCtrl = new HexSimGUI.TraitAndCombinationSelectorCtrl();
            this._logParams = new HexSimGUI.LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tabCtrl.SuspendLayout();
            this._tabGlobal.SuspendLayout();
            this._tlpGlobal.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabGlobal);
            this._tabCtrl.Controls.Add(this._tabLogData);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(440, 467);
            this._tabCtrl.TabIndex = 2;
            // 
            // _tabGlobal
            // 
            this._tabGlobal.Controls.Add(this._tlpGlobal);
            this._tabGlobal.Location = new System.Drawing.Point(4, 22);
            this._tabGlobal.Name = "_tabGlobal";
            this._tabGlobal.Padding = new System.Windows.Forms.Padding(3);
            this._tabGlobal.Size = new System.Drawing.Size(432, 441);
            this._tabGlobal.TabIndex = 3;
            this._tabGlobal.Text = "Global";
            this._tabGlobal.UseVisualStyleBackColor = true;
            // 
            // _tlpGlobal
            // 
            this._tlpGlobal.ColumnCount = 6;
            this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpGlobal.Controls.Add(this._lblPopulation, 0, 1);
            this._tlpGlobal.Controls.Add(this._cbxPopulation, 1, 1);
            this._tlpGlobal.Controls.Add(this._lblSpatialData, 0, 3);
            this._tlpGlobal.Controls.Add(this._sdsSpatialData, 1, 3);
            this._tlpGlobal.Controls.Add(this._cbxAffinity, 1, 7);
            this._tlpGlobal.Controls.Add(this._lblAffinity, 0, 7);
            this._tlpGlobal.Controls.Add(this._lblStrategy, 0, 5);
            this._tlpGlobal.Controls.Add(this._cbxStrategy, 1, 5);
            this._tlpGlobal.Controls.Add(this._tacCtrl, 5, 0);
            this._tlpGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpGlobal.Location = new System.Drawing.Point(3, 3);
            this._tlpGlobal.Name = "_tlpGlobal";
            this._tlpGlobal.RowCount = 11;
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpGlobal.Size = new System.Drawing.Size(600, 400);
            this._tlpGlobal.TabIndex = 0;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 15);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 2;
            this._lblPopulation.Text = "Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpGlobal.SetColumnSpan(this._cbxPopulation, 2);
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(79, 11);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(221, 21);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblSpatialData
            // 
            this._lblSpatialData.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblSpatialData.AutoSize = true;
            this._lblSpatialData.Location = new System.Drawing.Point(3, 54);
            this._lblSpatialData.Name = "_lblSpatialData";
            this._lblSpatialData.Size = new System.Drawing.Size(42, 13);
            this._lblSpatialData.TabIndex = 59;
            this._lblSpatialData.Text = "Spatial Series";
            // 
            // _sdsSpatialData
            // 
            this._sdsSpatialData.AllowPopulationAsInput = false;
            this._sdsSpatialData.AllowUnspecified = true;
            this._sdsSpatialData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpGlobal.SetColumnSpan(this._sdsSpatialData, 2);
            this._sdsSpatialData.EmptyStringText = ">>> None Selected <<<";
            this._sdsSpatialData.Location = new System.Drawing.Point(79, 50);
            this._sdsSpatialData.Name = "_sdsSpatialData";
            this._sdsSpatialData.Size = new System.Drawing.Size(221, 21);
            this._sdsSpatialData.TabIndex = 1;
            this._sdsSpatialData.TheScenario = null;
            // 
            // _cbxAffinity
            // 
            this._cbxAffinity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpGlobal.SetColumnSpan(this._cbxAffinity, 2);
            this._cbxAffinity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxAffinity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxAffinity.EmptyStringText = ">>> None Selected <<<";
            this._cbxAffinity.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxAffinity.FormattingEnabled = true;
            this._cbxAffinity.Location = new System.Drawing.Point(79, 127);
            this._cbxAffinity.Name = "_cbxAffinity";
            this._cbxAffinity.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxAffinity.Size = new System.Drawing.Size(221, 21);
            this._cbxAffinity.TabIndex = 3;
            this._cbxAffinity.SelectedIndexChanged += new System.EventHandler(this._cbxAffinity_SelectedIndexChanged);
            this._cbxAffinity.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxAffinity.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblAffinity
            // 
            this._lblAffinity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblAffinity.AutoSize = true;
            this._lblAffinity.Location = new System.Drawing.Point(3, 131);
            this._lblAffinity.Name = "_lblAffinity";
            this._lblAffinity.Size = new System.Drawing.Size(70, 13);
            this._lblAffinity.TabIndex = 64;
            this._lblAffinity.Text = "Spatial Affinity";
            this._lblAffinity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblStrategy
            // 
            this._lblStrategy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStrategy.AutoSize = true;
            this._lblStrategy.Location = new System.Drawing.Point(3, 52);
            this._lblStrategy.Name = "_lblStrategy";
            this._lblStrategy.Size = new System.Drawing.Size(137, 13);
            this._lblStrategy.TabIndex = 22;
            this._lblStrategy.Text = "Strategy";
            // 
            // _cbxStrategy
            // 
            this._cbxStrategy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._tlpGlobal.SetColumnSpan(this._cbxStrategy, 3);
            this._cbxStrategy.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxStrategy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxStrategy.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxStrategy.FormattingEnabled = true;
            this._cbxStrategy.Location = new System.Drawing.Point(146, 48);
            this._cbxStrategy.Name = "_cbxStrategy";
            this._cbxStrategy.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxStrategy.Size = new System.Drawing.Size(224, 21);
            this._cbxStrategy.TabIndex = 1;
            this._cbxStrategy.SelectedIndexChanged += new System.EventHandler(this._cbxStrategy_SelectedIndexChanged);
            this._cbxStrategy.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxStrategy.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tacCtrl
            // 
            this._tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tacCtrl.Location = new System.Drawing.Point(249, 3);
            this._tacCtrl.Name = "_tacCtrl";
            this._tlpGlobal.SetRowSpan(this._tacCtrl, 11);
            this._tacCtrl.Size = new System.Drawing.Size(234, 319);
            this._tacCtrl.TabIndex = 5;
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(432, 441);
            this._tabLogData.TabIndex = 5;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(426, 461);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(432, 441);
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
            this._tbxDescribe.Size = new System.Drawing.Size(426, 461);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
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
            // SetSpatialAffinityCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "SetSpatialAffinityCtrl";
            this.Size = new System.Drawing.Size(600, 400);
            this._tabCtrl.ResumeLayout(false);
            this._tabGlobal.ResumeLayout(false);
            this._tlpGlobal.ResumeLayout(false);
            this._tlpGlobal.PerformLayout();
            this._tabLogData.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TabPage _tabGlobal;
        private System.Windows.Forms.TableLayoutPanel _tlpGlobal;
        private System.Windows.Forms.Label _lblPopulation;
        private DropDownStringSelectorCtrl _cbxPopulation;
        private System.Windows.Forms.Label _lblSpatialData;
        private SpatialDataSourceCtrl _sdsSpatialData;
        private System.Windows.Forms.Label _lblStrategy;
        private DropDownEnumSelectorCtrl _cbxStrategy;
        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TextBox _tbxDescribe;
        private System.Windows.Forms.TabPage _tabLogData;
        private LogParametersCtrl _logParams;
        /// <summary>
        /// Holds per-control error messages set by SetValidation; shown only by the mouse-enter
        /// handler.
        /// </summary>
        private ValidationToolTip _vtt;
        private DropDownStringSelectorCtrl _cbxAffinity;
        private System.Windows.Forms.Label _lblAffinity;
        private TraitAndCombinationSelectorCtrl _tacCtrl;
        #endregion


    }
}
