namespace HexSimGUI
{
    partial class RangeDynamicsCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._ckbDataChangeActivated = new System.Windows.Forms.CheckBox();
            this._ckbFreeExcessResources = new System.Windows.Forms.CheckBox();
            this._ckbImproveDeficientRanges = new System.Windows.Forms.CheckBox();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new HexSimGUI.LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlp1.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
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
            this._tabCtrl.Size = new System.Drawing.Size(388, 308);
            this._tabCtrl.TabIndex = 0;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlp1);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(380, 282);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlp1
            // 
            this._tlp1.ColumnCount = 3;
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp1.Controls.Add(this._lblPopulation, 0, 0);
            this._tlp1.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlp1.Controls.Add(this._ckbDataChangeActivated, 0, 2);
            this._tlp1.Controls.Add(this._ckbFreeExcessResources, 0, 3);
            this._tlp1.Controls.Add(this._ckbImproveDeficientRanges, 0, 4);
            this._tlp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp1.Location = new System.Drawing.Point(3, 3);
            this._tlp1.Name = "_tlp1";
            this._tlp1.RowCount = 6;
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp1.Size = new System.Drawing.Size(374, 276);
            this._tlp1.TabIndex = 0;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 7);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 1;
            this._lblPopulation.Text = "Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(66, 3);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(271, 21);
            this._cbxPopulation.TabIndex = 2;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _ckbDataChangeActivated
            // 
            this._ckbDataChangeActivated.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbDataChangeActivated.AutoSize = true;
            this._tlp1.SetColumnSpan(this._ckbDataChangeActivated, 2);
            this._ckbDataChangeActivated.Location = new System.Drawing.Point(3, 45);
            this._ckbDataChangeActivated.Name = "_ckbDataChangeActivated";
            this._ckbDataChangeActivated.Size = new System.Drawing.Size(203, 17);
            this._ckbDataChangeActivated.TabIndex = 3;
            this._ckbDataChangeActivated.Text = "Evaluate Only If Landscape Changed";
            this._ckbDataChangeActivated.UseVisualStyleBackColor = true;
            this._ckbDataChangeActivated.CheckedChanged += new System.EventHandler(this._ckbDataChangeActivated_CheckedChanged);
            // 
            // _ckbFreeExcessResources
            // 
            this._ckbFreeExcessResources.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbFreeExcessResources.AutoSize = true;
            this._tlp1.SetColumnSpan(this._ckbFreeExcessResources, 2);
            this._ckbFreeExcessResources.Location = new System.Drawing.Point(3, 75);
            this._ckbFreeExcessResources.Name = "_ckbFreeExcessResources";
            this._ckbFreeExcessResources.Size = new System.Drawing.Size(138, 17);
            this._ckbFreeExcessResources.TabIndex = 4;
            this._ckbFreeExcessResources.Text = "Free Excess Resources";
            this._ckbFreeExcessResources.UseVisualStyleBackColor = true;
            this._ckbFreeExcessResources.CheckedChanged += new System.EventHandler(this._ckbFreeExcessResources_CheckedChanged);
            // 
            // _ckbImproveDeficientRanges
            // 
            this._ckbImproveDeficientRanges.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbImproveDeficientRanges.AutoSize = true;
            this._tlp1.SetColumnSpan(this._ckbImproveDeficientRanges, 2);
            this._ckbImproveDeficientRanges.Location = new System.Drawing.Point(3, 105);
            this._ckbImproveDeficientRanges.Name = "_ckbImproveDeficientRanges";
            this._ckbImproveDeficientRanges.Size = new System.Drawing.Size(149, 17);
            this._ckbImproveDeficientRanges.TabIndex = 5;
            this._ckbImproveDeficientRanges.Text = "Improve Deficient Ranges";
            this._ckbImproveDeficientRanges.UseVisualStyleBackColor = true;
            this._ckbImproveDeficientRanges.CheckedChanged += new System.EventHandler(this._ckbImproveDeficientRanges_CheckedChanged);
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(380, 282);
            this._tabLogData.TabIndex = 2;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(374, 276);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(380, 282);
            this._tabDescribe.TabIndex = 1;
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
            this._tbxDescribe.Size = new System.Drawing.Size(374, 276);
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
            // RangeDynamicsCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "RangeDynamicsCtrl";
            this.Size = new System.Drawing.Size(388, 308);
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlp1.ResumeLayout(false);
            this._tlp1.PerformLayout();
            this._tabLogData.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TabPage _tabProps;
        private System.Windows.Forms.TableLayoutPanel _tlp1;
        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TabPage _tabLogData;
        private System.Windows.Forms.Label _lblPopulation;
        private System.Windows.Forms.TextBox _tbxDescribe;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
        private LogParametersCtrl _logParams;
        private ValidationToolTip _vtt;
        private System.Windows.Forms.CheckBox _ckbDataChangeActivated;
        private System.Windows.Forms.CheckBox _ckbFreeExcessResources;
        private System.Windows.Forms.CheckBox _ckbImproveDeficientRanges;
    }
}
