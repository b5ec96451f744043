/*
 * Binds a network range expansion event to a tabbed WinForms editor and writes each user edit
 * straight back into that event. SetDataSource fills the population dropdown with the population
 * names the scenario offers for this event type, passes the event to the output panel, then calls
 * UpdateState to copy its values into the controls. Picking a population rebuilds the
 * group-quality choices, which come from that population's stream network. Validation messages
 * from the event go onto the two dropdowns through a tooltip that appears when the mouse hovers
 * over them.
 */
namespace HexSimGUI {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using HexSimGUIUtils;
    using HexSimDomain;
    using SpatialGraphics;

    public class NetworkRangeExpansionCtrl : HexSimEventCtrl {
        /// <summary>
        /// The event being edited, set only by SetDataSource; every handler reads and writes it
        /// directly.
        /// </summary>
        private NetworkRangeExpansion _curEv;

        //
        //	HexSimDomain interface
        //
        public NetworkRangeExpansionCtrl() => InitializeComponent();

        public override void SetDataSource(object src, params object[] pars) {
            // The cast throws if the source is some other type.
            _curEv = (NetworkRangeExpansion)src;
            PopParametersMgr popParams = _curEv.TheScenario.PopParams;
            string[]         names     = popParams.GetPopParametersNames(_curEv.GetType());
            // The items must be loaded before UpdateState tries to select the event's current
            // population name.
            _cbxPopulation.InitSelectionItems(names);
            _logParams.SetDataSource(_curEv);
            UpdateState();
        }

        public override void InitState() { }

        public override void UpdateState() {
            // Returns early until a data source has been set.
            if (_curEv == null) {
                return;
            }
            _tbxDescribe.Text = _curEv.Description;
            UpdatePopulationRelatedState();
            _logParams.UpdateState();
        }

        public override MethodResult Reload() => _curEv.Reload();

        private void UpdatePopulationRelatedState() {
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            MethodResult validPopulationName = _curEv.ValidPopulation();
            _vtt.SetValidation(_cbxPopulation, validPopulationName);
            List<string> names = new List<string>();
            // The options are the property names of the population's stream network series,
            // followed by the scenario's persistent stream data names; with no population the list
            // stays empty.
            if (_curEv.Population != null && _curEv.TheScenario != null) {
                string        seriesName = (_curEv.Population != null) ? _curEv.Population.StreamNetworkSpatialData.SeriesName : "";
                names.AddRange(_curEv.TheScenario.WSMgr.SNMgr.GetPropertyNames(seriesName));
                names.AddRange(_curEv.TheScenario.GetPersistantStreamDataNames());
            }
            // The items are rebuilt before the selection is set, so a saved group-quality name is
            // shown again only if it is still offered.
            _cbxGroupQuality.InitSelectionItems(names, true);
            _cbxGroupQuality.SetSelection(_curEv.GroupQualityName, true);
            _vtt.SetValidation(_cbxGroupQuality, _curEv.ValidGroupQualityName());
            _ckbAllowGroupContraction.Checked = _curEv.AllowGroupContraction;
        }

        //
        //	View
        //
        private void _tbxDescribe_Validated(object sender, EventArgs e) => _curEv.Description = _tbxDescribe.Text;

        /// <summary>
        /// Looks up the population's parameters by the selected name and assigns them, then
        /// refreshes the dependent group-quality list and validation.
        /// </summary>
        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e) {
            if (sender is DropDownStringSelectorCtrl cbx) {
                string                         popName    = cbx.GetSelectionText();
                PopParameters pop   = _curEv.TheScenario.PopParams[popName];
                _curEv.Population = pop;
                UpdatePopulationRelatedState();
            }
        }

        /// <summary>
        /// Validates again at once, so the error tooltip matches the new choice.
        /// </summary>
        private void _cbxGroupQuality_SelectedIndexChanged(object sender, EventArgs e) {
            string propName = _cbxGroupQuality.GetSelectionText();
            _curEv.GroupQualityName = propName;
            _vtt.SetValidation(_cbxGroupQuality, _curEv.ValidGroupQualityName());
        }

        private void _ckbAllowGroupContraction_CheckedChanged(object sender, EventArgs e) => _curEv.AllowGroupContraction = _ckbAllowGroupContraction.Checked;

        /// <summary>
        /// The tooltip is turned on only when the control has a non-empty validation message, so
        /// valid controls show nothing on hover.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e) {
            Control  control = (Control)sender;
            string   msg     = _vtt.GetToolTip(control);
            if (msg != "") {
                _vtt.Active = true;
                _vtt.Show(msg, control);
            }
        }

        /// <summary>
        /// Turning the tooltip off on leave stops it from popping up by itself over other controls.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e) {
            Control control = (Control)sender;
            if (_vtt.Active) {
                _vtt.Hide(control);
            }
            _vtt.Active = false;
        }

        /// <summary>
        /// InitState runs before the base load raises the Load event.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            InitState();
            base.OnLoad(e);
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the validation tooltip.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        ///  Required method for Designer support - do not modify the contents of
        ///  this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            _vtt                        = new ValidationToolTip(components);
            _tabCtrl                    = new System.Windows.Forms.TabControl();
            _tabProps                   = new System.Windows.Forms.TabPage();
            _tlpProps                   = new System.Windows.Forms.TableLayoutPanel();
            _lblPopulation              = new System.Windows.Forms.Label();
            _cbxPopulation              = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            _ckbAllowGroupContraction   = new System.Windows.Forms.CheckBox();
            _tabLogData                 = new System.Windows.Forms.TabPage();
            _logParams                  = new HexSimGUI.LogParametersCtrl();
            _tabDescribe                = new System.Windows.Forms.TabPage();
            _tbxDescribe                = new System.Windows.Forms.TextBox();
            _cbxGroupQuality            = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            _lblGroupQuality            = new System.Windows.Forms.Label();
            _tabCtrl.SuspendLayout();
            _tabProps.SuspendLayout();
            _tlpProps.SuspendLayout();
            _tabLogData.SuspendLayout();
            _tabDescribe.SuspendLayout();
            this.SuspendLayout();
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
            // _tabCtrl
            // 
            _tabCtrl.Controls.Add(_tabProps);
            _tabCtrl.Controls.Add(_tabLogData);
            _tabCtrl.Controls.Add(_tabDescribe);
            _tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            _tabCtrl.Location = new System.Drawing.Point(0, 0);
            _tabCtrl.Name = "_tabCtrl";
            _tabCtrl.SelectedIndex = 0;
            _tabCtrl.Size = new System.Drawing.Size(500, 360);
            _tabCtrl.TabIndex = 0;
            // 
            // _tabProps
            // 
            _tabProps.Controls.Add(_tlpProps);
            _tabProps.Location = new System.Drawing.Point(4, 25);
            _tabProps.Name = "_tabProps";
            _tabProps.Padding = new System.Windows.Forms.Padding(3);
            _tabProps.Size = new System.Drawing.Size(492, 331);
            _tabProps.TabIndex = 0;
            _tabProps.Text = "Properties";
            _tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpProps
            // 
            _tlpProps.ColumnCount = 5;
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            _tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tlpProps.Controls.Add(_lblPopulation, 0, 0);
            _tlpProps.Controls.Add(_lblGroupQuality, 0, 2);
            _tlpProps.Controls.Add(_cbxPopulation, 1, 0);
            _tlpProps.Controls.Add(_cbxGroupQuality, 1, 2);
            _tlpProps.Controls.Add(_ckbAllowGroupContraction, 0, 1);
            _tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
            _tlpProps.Location = new System.Drawing.Point(3, 3);
            _tlpProps.Name = "_tlpProps";
            _tlpProps.RowCount = 5;
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tlpProps.Size = new System.Drawing.Size(486, 325);
            _tlpProps.TabIndex = 0;
            // 
            // _lblPopulation
            // 
            _lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _lblPopulation.AutoSize = true;
            _lblPopulation.Location = new System.Drawing.Point(3, 15);
            _lblPopulation.Name = "_lblPopulation";
            _lblPopulation.Size = new System.Drawing.Size(75, 17);
            _lblPopulation.TabIndex = 6;
            _lblPopulation.Text = "Population";
            _lblPopulation.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _cbxPopulation
            // 
            _cbxPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _tlpProps.SetColumnSpan(_cbxPopulation, 2);
            _cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            _cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            _cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            _cbxPopulation.FormattingEnabled = true;
            _cbxPopulation.Location = new System.Drawing.Point(102, 12);
            _cbxPopulation.Name = "_cbxPopulation";
            _cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            _cbxPopulation.Size = new System.Drawing.Size(150, 23);
            _cbxPopulation.TabIndex = 0;
            _cbxPopulation.SelectedIndexChanged += new System.EventHandler(_cbxPopulation_SelectedIndexChanged);
            _cbxPopulation.MouseEnter += new System.EventHandler(validation_MouseEnter);
            _cbxPopulation.MouseLeave += new System.EventHandler(validation_MouseLeave);
            // 
            // _ckbAllowGroupContraction
            // 
            _ckbAllowGroupContraction.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _ckbAllowGroupContraction.AutoSize = true;
            _tlpProps.SetColumnSpan(_ckbAllowGroupContraction, 3);
            _ckbAllowGroupContraction.Location = new System.Drawing.Point(3, 55);
            _ckbAllowGroupContraction.Name = "_ckbAllowGroupContraction";
            _ckbAllowGroupContraction.Size = new System.Drawing.Size(177, 21);
            _ckbAllowGroupContraction.TabIndex = 15;
            _ckbAllowGroupContraction.Text = "Allow group contraction";
            _ckbAllowGroupContraction.UseVisualStyleBackColor = true;
            _ckbAllowGroupContraction.CheckedChanged += new System.EventHandler(_ckbAllowGroupContraction_CheckedChanged);
            // 
            // _tabLogData
            // 
            _tabLogData.Controls.Add(_logParams);
            _tabLogData.Location = new System.Drawing.Point(4, 25);
            _tabLogData.Name = "_tabLogData";
            _tabLogData.Padding = new System.Windows.Forms.Padding(3);
            _tabLogData.Size = new System.Drawing.Size(492, 331);
            _tabLogData.TabIndex = 3;
            _tabLogData.Text = "Output";
            _tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            _logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            _logParams.Location = new System.Drawing.Point(3, 3);
            _logParams.Name = "_logParams";
            _logParams.Size = new System.Drawing.Size(486, 325);
            _logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            _tabDescribe.Controls.Add(_tbxDescribe);
            _tabDescribe.Location = new System.Drawing.Point(4, 25);
            _tabDescribe.Name = "_tabDescribe";
            _tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            _tabDescribe.Size = new System.Drawing.Size(492, 331);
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
            _tbxDescribe.Size = new System.Drawing.Size(486, 325);
            _tbxDescribe.TabIndex = 0;
            _tbxDescribe.Validated += new System.EventHandler(_tbxDescribe_Validated);
            // 
            // _cbxGroupQuality
            // 
            _cbxGroupQuality.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _tlpProps.SetColumnSpan(_cbxGroupQuality, 2);
            _cbxGroupQuality.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            _cbxGroupQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbxGroupQuality.EmptyStringText = ">>> None Selected <<<";
            _cbxGroupQuality.ForeColor = System.Drawing.SystemColors.WindowText;
            _cbxGroupQuality.FormattingEnabled = true;
            _cbxGroupQuality.Location = new System.Drawing.Point(102, 90);
            _cbxGroupQuality.Name = "_cbxGroupQuality";
            _cbxGroupQuality.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            _cbxGroupQuality.Size = new System.Drawing.Size(150, 23);
            _cbxGroupQuality.TabIndex = 1;
            _cbxGroupQuality.SelectedIndexChanged += new System.EventHandler(_cbxGroupQuality_SelectedIndexChanged);
            _cbxGroupQuality.MouseEnter += new System.EventHandler(validation_MouseEnter);
            _cbxGroupQuality.MouseLeave += new System.EventHandler(validation_MouseLeave);
            // 
            // _lblGroupQuality
            // 
            _lblGroupQuality.Anchor = System.Windows.Forms.AnchorStyles.Left;
            _lblGroupQuality.AutoSize = true;
            _lblGroupQuality.Location = new System.Drawing.Point(3, 93);
            _lblGroupQuality.Name = "_lblGroupQuality";
            _lblGroupQuality.Size = new System.Drawing.Size(93, 17);
            _lblGroupQuality.TabIndex = 7;
            _lblGroupQuality.Text = "Group quality";
            _lblGroupQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NetworkRangeExpansionCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(_tabCtrl);
            this.Name = "NetworkRangeExpansionCtrl";
            this.Size = new System.Drawing.Size(500, 360);
            _tabCtrl.ResumeLayout(false);
            _tabProps.ResumeLayout(false);
            _tlpProps.ResumeLayout(false);
            _tlpProps.PerformLayout();
            _tabLogData.ResumeLayout(false);
            _tabDescribe.ResumeLayout(false);
            _tabDescribe.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private IContainer                    components = null;
        private ValidationToolTip             _vtt;
        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TabPage    _tabProps;
        private System.Windows.Forms.TableLayoutPanel _tlpProps;
        private System.Windows.Forms.Label            _lblPopulation;
        private DropDownStringSelectorCtrl            _cbxPopulation;
        private System.Windows.Forms.TabPage          _tabLogData;
        private LogParametersCtrl                     _logParams;
        private System.Windows.Forms.TabPage          _tabDescribe;
        private System.Windows.Forms.TextBox          _tbxDescribe;
        private System.Windows.Forms.CheckBox         _ckbAllowGroupContraction;
        private System.Windows.Forms.Label            _lblGroupQuality;
        private DropDownStringSelectorCtrl            _cbxGroupQuality;
    }
}
