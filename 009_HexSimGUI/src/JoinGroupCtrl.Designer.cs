namespace HexSimGUI
{
    partial class JoinGroupCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._vtt = new ValidationToolTip(this.components);
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlpProps = new System.Windows.Forms.TableLayoutPanel();
            this._tacCtrl = new TraitAndCombinationSelectorCtrl();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._ckbCreateGroup = new System.Windows.Forms.CheckBox();
            this._lblMaxGroupSize = new System.Windows.Forms.Label();
            this._nbxMaxGroupSize = new HexSimGUIUtils.NumIntBox();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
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
            this._tabProps.Location = new System.Drawing.Point(4, 25);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(492, 331);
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
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.Controls.Add(this._tacCtrl, 4, 0);
            this._tlpProps.Controls.Add(this._lblPopulation, 0, 0);
            this._tlpProps.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlpProps.Controls.Add(this._ckbCreateGroup, 0, 1);
            this._tlpProps.Controls.Add(this._lblMaxGroupSize, 0, 2);
            this._tlpProps.Controls.Add(this._nbxMaxGroupSize, 1, 2);
            this._tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpProps.Location = new System.Drawing.Point(3, 3);
            this._tlpProps.Name = "_tlpProps";
            this._tlpProps.RowCount = 4;
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpProps.Size = new System.Drawing.Size(486, 325);
            this._tlpProps.TabIndex = 0;
            // 
            // _tacCtrl
            // 
            this._tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tacCtrl.Location = new System.Drawing.Point(277, 3);
            this._tacCtrl.Name = "_tacCtrl";
            this._tlpProps.SetRowSpan(this._tacCtrl, 4);
            this._tacCtrl.Size = new System.Drawing.Size(206, 319);
            this._tacCtrl.TabIndex = 5;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 15);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(75, 17);
            this._lblPopulation.TabIndex = 6;
            this._lblPopulation.Text = "Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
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
            this._cbxPopulation.Location = new System.Drawing.Point(112, 12);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(150, 23);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _ckbCreateGroup
            // 
            this._ckbCreateGroup.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbCreateGroup.AutoSize = true;
            this._tlpProps.SetColumnSpan(this._ckbCreateGroup, 3);
            this._ckbCreateGroup.Location = new System.Drawing.Point(3, 55);
            this._ckbCreateGroup.Name = "_ckbCreateGroup";
            this._ckbCreateGroup.Size = new System.Drawing.Size(142, 21);
            this._ckbCreateGroup.TabIndex = 15;
            this._ckbCreateGroup.Text = "Create new group";
            this._ckbCreateGroup.UseVisualStyleBackColor = true;
            this._ckbCreateGroup.CheckedChanged += new System.EventHandler(this._ckbCreateGroup_CheckedChanged);
            // 
            // _lblMaxGroupSize
            // 
            this._lblMaxGroupSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblMaxGroupSize.AutoSize = true;
            this._lblMaxGroupSize.Location = new System.Drawing.Point(3, 93);
            this._lblMaxGroupSize.Name = "_lblMaxGroupSize";
            this._lblMaxGroupSize.Size = new System.Drawing.Size(103, 17);
            this._lblMaxGroupSize.TabIndex = 16;
            this._lblMaxGroupSize.Text = "Max group size";
            // 
            // _nbxMaxGroupSize
            // 
            this._nbxMaxGroupSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpProps.SetColumnSpan(this._nbxMaxGroupSize, 2);
            this._nbxMaxGroupSize.Location = new System.Drawing.Point(112, 91);
            this._nbxMaxGroupSize.Name = "_nbxMaxGroupSize";
            this._nbxMaxGroupSize.Number = 100;
            this._nbxMaxGroupSize.ShortcutsEnabled = false;
            this._nbxMaxGroupSize.Size = new System.Drawing.Size(150, 22);
            this._nbxMaxGroupSize.TabIndex = 17;
            this._nbxMaxGroupSize.Text = "100";
            this._nbxMaxGroupSize.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxMaxGroupSize.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxMaxGroupSize.Validated += new System.EventHandler(this._nbxMaxGroupSize_Validated);
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 25);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(492, 331);
            this._tabLogData.TabIndex = 3;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(486, 325);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 25);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(492, 331);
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
            this._tbxDescribe.Size = new System.Drawing.Size(486, 325);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // JoinGroupCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "JoinGroupCtrl";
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

        private ValidationToolTip _vtt;
        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TabPage _tabProps;
        private System.Windows.Forms.TableLayoutPanel _tlpProps;
        private TraitAndCombinationSelectorCtrl _tacCtrl;
        private System.Windows.Forms.Label _lblPopulation;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
        private System.Windows.Forms.TabPage _tabLogData;
        private LogParametersCtrl _logParams;
        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TextBox _tbxDescribe;
        private System.Windows.Forms.CheckBox _ckbCreateGroup;
        private System.Windows.Forms.Label _lblMaxGroupSize;
        private HexSimGUIUtils.NumIntBox _nbxMaxGroupSize;
    }
}
