namespace HexSimGUI
{
    partial class HexagonGenerateCtrl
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
            this._flp = new System.Windows.Forms.FlowLayoutPanel();
            this._btnSubmit = new System.Windows.Forms.Button();
            this._tlpHexMapType = new System.Windows.Forms.TableLayoutPanel();
            this._lblHexMapType = new System.Windows.Forms.Label();
            this._rbnScored = new System.Windows.Forms.RadioButton();
            this._rbnEmpty = new System.Windows.Forms.RadioButton();
            this._tlpSeriesStep = new System.Windows.Forms.TableLayoutPanel();
            this._lblSeries = new System.Windows.Forms.Label();
            this._lblStep = new System.Windows.Forms.Label();
            this._cbxSeriesName = new System.Windows.Forms.ComboBox();
            this._cbxSeriesStep = new System.Windows.Forms.ComboBox();
            this._tlpScoreMethod = new System.Windows.Forms.TableLayoutPanel();
            this._cbxScoreMethod = new System.Windows.Forms.ComboBox();
            this._lblScoreMethod = new System.Windows.Forms.Label();
            this._tlpSamplingFrequency = new System.Windows.Forms.TableLayoutPanel();
            this._lblRequiredMinimum = new System.Windows.Forms.Label();
            this._lblSamplingFrequency = new System.Windows.Forms.Label();
            this._nbxRequiredMinimum = new HexSimGUIUtils.NumIntBox();
            this._nbxSamplingFrequency = new HexSimGUIUtils.NumIntBox();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._flp.SuspendLayout();
            this._tlpHexMapType.SuspendLayout();
            this._tlpSeriesStep.SuspendLayout();
            this._tlpScoreMethod.SuspendLayout();
            this._tlpSamplingFrequency.SuspendLayout();
            this.SuspendLayout();
            // 
            // _flp
            // 
            this._flp.Controls.Add(this._btnSubmit);
            this._flp.Controls.Add(this._tlpHexMapType);
            this._flp.Controls.Add(this._tlpSeriesStep);
            this._flp.Controls.Add(this._tlpScoreMethod);
            this._flp.Controls.Add(this._tlpSamplingFrequency);
            this._flp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flp.Location = new System.Drawing.Point(0, 0);
            this._flp.Margin = new System.Windows.Forms.Padding(0);
            this._flp.Name = "_flp";
            this._flp.Size = new System.Drawing.Size(380, 120);
            this._flp.TabIndex = 0;
            // 
            // _btnSubmit
            // 
            this._btnSubmit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnSubmit.Location = new System.Drawing.Point(3, 3);
            this._btnSubmit.Name = "_btnSubmit";
            this._btnSubmit.Size = new System.Drawing.Size(75, 23);
            this._btnSubmit.TabIndex = 0;
            this._btnSubmit.Text = "Save";
            this._btnSubmit.UseVisualStyleBackColor = true;
            this._btnSubmit.Click += new System.EventHandler(this._btnSubmit_Click);
            // 
            // _tlpHexMapType
            // 
            this._tlpHexMapType.ColumnCount = 3;
            this._tlpHexMapType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpHexMapType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpHexMapType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpHexMapType.Controls.Add(this._lblHexMapType, 0, 0);
            this._tlpHexMapType.Controls.Add(this._rbnScored, 1, 0);
            this._tlpHexMapType.Controls.Add(this._rbnEmpty, 2, 0);
            this._tlpHexMapType.Location = new System.Drawing.Point(81, 0);
            this._tlpHexMapType.Margin = new System.Windows.Forms.Padding(0);
            this._tlpHexMapType.Name = "_tlpHexMapType";
            this._tlpHexMapType.RowCount = 1;
            this._tlpHexMapType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpHexMapType.Size = new System.Drawing.Size(165, 30);
            this._tlpHexMapType.TabIndex = 1;
            // 
            // _lblHexMapType
            // 
            this._lblHexMapType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblHexMapType.AutoSize = true;
            this._lblHexMapType.Location = new System.Drawing.Point(3, 8);
            this._lblHexMapType.Name = "_lblHexMapType";
            this._lblHexMapType.Size = new System.Drawing.Size(31, 13);
            this._lblHexMapType.TabIndex = 0;
            this._lblHexMapType.Text = "Type";
            this._lblHexMapType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _rbnScored
            // 
            this._rbnScored.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rbnScored.AutoSize = true;
            this._rbnScored.Location = new System.Drawing.Point(40, 6);
            this._rbnScored.Name = "_rbnScored";
            this._rbnScored.Size = new System.Drawing.Size(59, 17);
            this._rbnScored.TabIndex = 1;
            this._rbnScored.TabStop = true;
            this._rbnScored.Text = "Scored";
            this._rbnScored.UseVisualStyleBackColor = true;
            this._rbnScored.CheckedChanged += new System.EventHandler(this._rbnScored_CheckedChanged);
            // 
            // _rbnEmpty
            // 
            this._rbnEmpty.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rbnEmpty.AutoSize = true;
            this._rbnEmpty.Location = new System.Drawing.Point(105, 6);
            this._rbnEmpty.Name = "_rbnEmpty";
            this._rbnEmpty.Size = new System.Drawing.Size(54, 17);
            this._rbnEmpty.TabIndex = 2;
            this._rbnEmpty.TabStop = true;
            this._rbnEmpty.Text = "Empty";
            this._rbnEmpty.UseVisualStyleBackColor = true;
            this._rbnEmpty.CheckedChanged += new System.EventHandler(this._rbnEmpty_CheckedChanged);
            // 
            // _tlpSeriesStep
            // 
            this._tlpSeriesStep.ColumnCount = 4;
            this._tlpSeriesStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpSeriesStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpSeriesStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpSeriesStep.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpSeriesStep.Controls.Add(this._lblSeries, 0, 0);
            this._tlpSeriesStep.Controls.Add(this._lblStep, 2, 0);
            this._tlpSeriesStep.Controls.Add(this._cbxSeriesName, 1, 0);
            this._tlpSeriesStep.Controls.Add(this._cbxSeriesStep, 3, 0);
            this._tlpSeriesStep.Location = new System.Drawing.Point(0, 30);
            this._tlpSeriesStep.Margin = new System.Windows.Forms.Padding(0);
            this._tlpSeriesStep.Name = "_tlpSeriesStep";
            this._tlpSeriesStep.RowCount = 1;
            this._tlpSeriesStep.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpSeriesStep.Size = new System.Drawing.Size(380, 30);
            this._tlpSeriesStep.TabIndex = 1;
            // 
            // _lblSeries
            // 
            this._lblSeries.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblSeries.AutoSize = true;
            this._lblSeries.Location = new System.Drawing.Point(3, 8);
            this._lblSeries.Name = "_lblSeries";
            this._lblSeries.Size = new System.Drawing.Size(67, 13);
            this._lblSeries.TabIndex = 0;
            this._lblSeries.Text = "Series Name";
            this._lblSeries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblSeries.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblSeries.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblStep
            // 
            this._lblStep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStep.AutoSize = true;
            this._lblStep.Location = new System.Drawing.Point(262, 8);
            this._lblStep.Name = "_lblStep";
            this._lblStep.Size = new System.Drawing.Size(29, 13);
            this._lblStep.TabIndex = 1;
            this._lblStep.Text = "Step";
            this._lblStep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblStep.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblStep.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _cbxSeriesName
            // 
            this._cbxSeriesName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this._cbxSeriesName.FormattingEnabled = true;
            this._cbxSeriesName.Location = new System.Drawing.Point(76, 4);
            this._cbxSeriesName.Name = "_cbxSeriesName";
            this._cbxSeriesName.Size = new System.Drawing.Size(180, 21);
            this._cbxSeriesName.TabIndex = 2;
            this._cbxSeriesName.SelectedIndexChanged += new System.EventHandler(this._cbxSeriesName_SelectedIndexChanged);
            this._cbxSeriesName.TextChanged += new System.EventHandler(this._cbxSeriesName_TextChanged);
            this._cbxSeriesName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxSeriesName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._cbxSeriesName.Validated += new System.EventHandler(this._cbxSeriesName_Validated);
            // 
            // _cbxSeriesStep
            // 
            this._cbxSeriesStep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this._cbxSeriesStep.FormattingEnabled = true;
            this._cbxSeriesStep.Location = new System.Drawing.Point(297, 4);
            this._cbxSeriesStep.Name = "_cbxSeriesStep";
            this._cbxSeriesStep.Size = new System.Drawing.Size(80, 21);
            this._cbxSeriesStep.TabIndex = 3;
            this._cbxSeriesStep.SelectedIndexChanged += new System.EventHandler(this._cbxSeriesStep_SelectedIndexChanged);
            this._cbxSeriesStep.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxSeriesStep.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._cbxSeriesStep.Validated += new System.EventHandler(this._cbxSeriesStep_Validated);
            // 
            // _tlpScoreMethod
            // 
            this._tlpScoreMethod.ColumnCount = 2;
            this._tlpScoreMethod.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpScoreMethod.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpScoreMethod.Controls.Add(this._cbxScoreMethod, 1, 0);
            this._tlpScoreMethod.Controls.Add(this._lblScoreMethod, 0, 0);
            this._tlpScoreMethod.Location = new System.Drawing.Point(0, 60);
            this._tlpScoreMethod.Margin = new System.Windows.Forms.Padding(0);
            this._tlpScoreMethod.Name = "_tlpScoreMethod";
            this._tlpScoreMethod.RowCount = 1;
            this._tlpScoreMethod.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpScoreMethod.Size = new System.Drawing.Size(214, 30);
            this._tlpScoreMethod.TabIndex = 1;
            // 
            // _cbxScoreMethod
            // 
            this._cbxScoreMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this._cbxScoreMethod.FormattingEnabled = true;
            this._cbxScoreMethod.Location = new System.Drawing.Point(91, 4);
            this._cbxScoreMethod.Name = "_cbxScoreMethod";
            this._cbxScoreMethod.Size = new System.Drawing.Size(120, 21);
            this._cbxScoreMethod.TabIndex = 1;
            // 
            // _lblScoreMethod
            // 
            this._lblScoreMethod.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblScoreMethod.AutoSize = true;
            this._lblScoreMethod.Location = new System.Drawing.Point(3, 8);
            this._lblScoreMethod.Name = "_lblScoreMethod";
            this._lblScoreMethod.Size = new System.Drawing.Size(82, 13);
            this._lblScoreMethod.TabIndex = 0;
            this._lblScoreMethod.Text = "Scoring Method";
            this._lblScoreMethod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tlpSamplingFrequency
            // 
            this._tlpSamplingFrequency.ColumnCount = 4;
            this._tlpSamplingFrequency.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpSamplingFrequency.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpSamplingFrequency.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpSamplingFrequency.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpSamplingFrequency.Controls.Add(this._nbxRequiredMinimum, 3, 0);
            this._tlpSamplingFrequency.Controls.Add(this._lblRequiredMinimum, 2, 0);
            this._tlpSamplingFrequency.Controls.Add(this._lblSamplingFrequency, 0, 0);
            this._tlpSamplingFrequency.Controls.Add(this._nbxSamplingFrequency, 1, 0);
            this._tlpSamplingFrequency.Location = new System.Drawing.Point(0, 90);
            this._tlpSamplingFrequency.Margin = new System.Windows.Forms.Padding(0);
            this._tlpSamplingFrequency.Name = "_tlpSamplingFrequency";
            this._tlpSamplingFrequency.RowCount = 1;
            this._tlpSamplingFrequency.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpSamplingFrequency.Size = new System.Drawing.Size(360, 30);
            this._tlpSamplingFrequency.TabIndex = 1;
            // 
            // _lblRequiredMinimum
            // 
            this._lblRequiredMinimum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblRequiredMinimum.AutoSize = true;
            this._lblRequiredMinimum.Location = new System.Drawing.Point(187, 8);
            this._lblRequiredMinimum.Name = "_lblRequiredMinimum";
            this._lblRequiredMinimum.Size = new System.Drawing.Size(94, 13);
            this._lblRequiredMinimum.TabIndex = 0;
            this._lblRequiredMinimum.Text = "Required Minimum";
            this._lblRequiredMinimum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblSamplingFrequency
            // 
            this._lblSamplingFrequency.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblSamplingFrequency.AutoSize = true;
            this._lblSamplingFrequency.Location = new System.Drawing.Point(3, 8);
            this._lblSamplingFrequency.Name = "_lblSamplingFrequency";
            this._lblSamplingFrequency.Size = new System.Drawing.Size(103, 13);
            this._lblSamplingFrequency.TabIndex = 0;
            this._lblSamplingFrequency.Text = "Sampling Frequency";
            this._lblSamplingFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxRequiredMinimum
            // 
            this._nbxRequiredMinimum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this._nbxRequiredMinimum.Location = new System.Drawing.Point(287, 5);
            this._nbxRequiredMinimum.Name = "_nbxRequiredMinimum";
            this._nbxRequiredMinimum.Number = 1234567890;
            this._nbxRequiredMinimum.ReadOnly = true;
            this._nbxRequiredMinimum.Size = new System.Drawing.Size(70, 20);
            this._nbxRequiredMinimum.TabIndex = 1;
            this._nbxRequiredMinimum.TabStop = false;
            this._nbxRequiredMinimum.Text = "1234567890";
            // 
            // _nbxSamplingFrequency
            // 
            this._nbxSamplingFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this._nbxSamplingFrequency.Location = new System.Drawing.Point(112, 5);
            this._nbxSamplingFrequency.Name = "_nbxSamplingFrequency";
            this._nbxSamplingFrequency.Number = 100;
            this._nbxSamplingFrequency.Size = new System.Drawing.Size(69, 20);
            this._nbxSamplingFrequency.TabIndex = 1;
            this._nbxSamplingFrequency.Text = "100";
            this._nbxSamplingFrequency.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxSamplingFrequency.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxSamplingFrequency.Validated += new System.EventHandler(this._nbxSamplingFrequency_Validated);
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 10000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            // 
            // HexagonGenerateCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._flp);
            this.Name = "HexagonGenerateCtrl";
            this.Size = new System.Drawing.Size(380, 120);
            this._flp.ResumeLayout(false);
            this._tlpHexMapType.ResumeLayout(false);
            this._tlpHexMapType.PerformLayout();
            this._tlpSeriesStep.ResumeLayout(false);
            this._tlpSeriesStep.PerformLayout();
            this._tlpScoreMethod.ResumeLayout(false);
            this._tlpScoreMethod.PerformLayout();
            this._tlpSamplingFrequency.ResumeLayout(false);
            this._tlpSamplingFrequency.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel _flp;
        private System.Windows.Forms.Button _btnSubmit;
        private System.Windows.Forms.TableLayoutPanel _tlpHexMapType;
        private System.Windows.Forms.Label _lblHexMapType;
        private System.Windows.Forms.RadioButton _rbnEmpty;
        private System.Windows.Forms.TableLayoutPanel _tlpSeriesStep;
        private System.Windows.Forms.Label _lblSeries;
        private System.Windows.Forms.Label _lblStep;
        private System.Windows.Forms.ComboBox _cbxSeriesName;
        private System.Windows.Forms.ComboBox _cbxSeriesStep;
        private System.Windows.Forms.TableLayoutPanel _tlpScoreMethod;
        private System.Windows.Forms.Label _lblScoreMethod;
        private System.Windows.Forms.ComboBox _cbxScoreMethod;
        private System.Windows.Forms.TableLayoutPanel _tlpSamplingFrequency;
        private System.Windows.Forms.Label _lblSamplingFrequency;
        private HexSimGUIUtils.NumIntBox _nbxSamplingFrequency;
        private System.Windows.Forms.RadioButton _rbnScored;
        private ValidationToolTip _vtt;
        private System.Windows.Forms.Label _lblRequiredMinimum;
        private HexSimGUIUtils.NumIntBox _nbxRequiredMinimum;
    }
}
