namespace HexSimGUI
{
    partial class SurvivalCtrl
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
            this._tlpProps = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._ckbTraits = new System.Windows.Forms.CheckedListBox();
            this._lblTraits = new System.Windows.Forms.Label();
            this._tabMatrices = new System.Windows.Forms.TabPage();
            this._tsdCtrl = new HexSimGUIUtils.TraitStratifiedDataEditCtrl();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new HexSimGUI.LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpProps.SuspendLayout();
            this._tabMatrices.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabMatrices);
            this._tabCtrl.Controls.Add(this._tabLogData);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(466, 360);
            this._tabCtrl.TabIndex = 3;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpProps);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(458, 334);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpProps
            // 
            this._tlpProps.ColumnCount = 4;
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.Controls.Add(this._lblPopulation, 0, 0);
            this._tlpProps.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlpProps.Controls.Add(this._ckbTraits, 3, 1);
            this._tlpProps.Controls.Add(this._lblTraits, 3, 0);
            this._tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpProps.Location = new System.Drawing.Point(3, 3);
            this._tlpProps.Name = "_tlpProps";
            this._tlpProps.RowCount = 2;
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpProps.Size = new System.Drawing.Size(452, 328);
            this._tlpProps.TabIndex = 21;
            this._tlpProps.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tlpProps.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 7);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 0;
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
            this._cbxPopulation.Size = new System.Drawing.Size(227, 21);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _ckbTraits
            // 
            this._ckbTraits.CheckOnClick = true;
            this._ckbTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ckbTraits.FormattingEnabled = true;
            this._ckbTraits.IntegralHeight = false;
            this._ckbTraits.Location = new System.Drawing.Point(311, 30);
            this._ckbTraits.Name = "_ckbTraits";
            this._ckbTraits.Size = new System.Drawing.Size(138, 295);
            this._ckbTraits.TabIndex = 7;
            this._ckbTraits.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._ckbTraits_ItemCheck);
            this._ckbTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._ckbTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblTraits
            // 
            this._lblTraits.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._lblTraits.AutoSize = true;
            this._lblTraits.Location = new System.Drawing.Point(311, 7);
            this._lblTraits.Name = "_lblTraits";
            this._lblTraits.Size = new System.Drawing.Size(33, 13);
            this._lblTraits.TabIndex = 8;
            this._lblTraits.Text = "Traits";
            this._lblTraits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tabMatrices
            // 
            this._tabMatrices.Controls.Add(this._tsdCtrl);
            this._tabMatrices.Location = new System.Drawing.Point(4, 22);
            this._tabMatrices.Name = "_tabMatrices";
            this._tabMatrices.Padding = new System.Windows.Forms.Padding(3);
            this._tabMatrices.Size = new System.Drawing.Size(458, 334);
            this._tabMatrices.TabIndex = 1;
            this._tabMatrices.Text = "Rates";
            this._tabMatrices.UseVisualStyleBackColor = true;
            // 
            // _tsdCtrl
            // 
            this._tsdCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tsdCtrl.Location = new System.Drawing.Point(3, 3);
            this._tsdCtrl.Name = "_tsdCtrl";
            this._tsdCtrl.Size = new System.Drawing.Size(452, 328);
            this._tsdCtrl.TabIndex = 0;
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(458, 334);
            this._tabLogData.TabIndex = 3;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(452, 328);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(458, 334);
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
            this._tbxDescribe.Size = new System.Drawing.Size(452, 328);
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
            // SurvivalCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "SurvivalCtrl";
            this.Size = new System.Drawing.Size(466, 360);
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlpProps.ResumeLayout(false);
            this._tlpProps.PerformLayout();
            this._tabMatrices.ResumeLayout(false);
            this._tabLogData.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TabPage _tabProps;
        private System.Windows.Forms.TableLayoutPanel _tlpProps;
        private System.Windows.Forms.Label _lblPopulation;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
        private System.Windows.Forms.CheckedListBox _ckbTraits;
        private System.Windows.Forms.Label _lblTraits;
        private System.Windows.Forms.TabPage _tabMatrices;
        private System.Windows.Forms.TabPage _tabLogData;
        private HexSimGUI.LogParametersCtrl _logParams;
        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TextBox _tbxDescribe;
        private ValidationToolTip _vtt;
        private HexSimGUIUtils.TraitStratifiedDataEditCtrl _tsdCtrl;
    }
}
