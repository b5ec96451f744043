namespace HexSimGUI
{
    partial class SequencedTraitBuilderDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SequencedTraitBuilderDialog));
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblTraitName = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._lblAccumulator = new System.Windows.Forms.Label();
            this._lblStageTrait = new System.Windows.Forms.Label();
            this._tbxTraitName = new System.Windows.Forms.TextBox();
            this._lblTraitValuePrefix = new System.Windows.Forms.Label();
            this._tbxTraitValuePrefix = new System.Windows.Forms.TextBox();
            this._lblNumberOfTraitValues = new System.Windows.Forms.Label();
            this._nbxNumberOfTraitValues = new HexSimGUIUtils.NumIntBox();
            this._lblInitialValue = new System.Windows.Forms.Label();
            this._nbxInitialValue = new HexSimGUIUtils.NumDoubleBox();
            this._lblIncrementValue = new System.Windows.Forms.Label();
            this._nbxIncrementValue = new HexSimGUIUtils.NumDoubleBox();
            this._lblAccumulatorName = new System.Windows.Forms.Label();
            this._tbxAccumulatorName = new System.Windows.Forms.TextBox();
            this._lblFatalError = new System.Windows.Forms.Label();
            this._tlp.SuspendLayout();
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
            // _tlp
            // 
            this._tlp.ColumnCount = 4;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._btnCancel, 3, 13);
            this._tlp.Controls.Add(this._lblTraitName, 0, 1);
            this._tlp.Controls.Add(this._btnOK, 2, 13);
            this._tlp.Controls.Add(this._lblAccumulator, 0, 9);
            this._tlp.Controls.Add(this._lblStageTrait, 0, 0);
            this._tlp.Controls.Add(this._tbxTraitName, 1, 1);
            this._tlp.Controls.Add(this._lblTraitValuePrefix, 0, 3);
            this._tlp.Controls.Add(this._tbxTraitValuePrefix, 2, 3);
            this._tlp.Controls.Add(this._lblNumberOfTraitValues, 0, 4);
            this._tlp.Controls.Add(this._nbxNumberOfTraitValues, 2, 4);
            this._tlp.Controls.Add(this._lblInitialValue, 0, 6);
            this._tlp.Controls.Add(this._nbxInitialValue, 2, 6);
            this._tlp.Controls.Add(this._lblIncrementValue, 0, 7);
            this._tlp.Controls.Add(this._nbxIncrementValue, 2, 7);
            this._tlp.Controls.Add(this._lblAccumulatorName, 0, 10);
            this._tlp.Controls.Add(this._tbxAccumulatorName, 1, 10);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 14;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(372, 314);
            this._tlp.TabIndex = 1;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.Location = new System.Drawing.Point(294, 288);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblTraitName
            // 
            this._lblTraitName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraitName.AutoSize = true;
            this._lblTraitName.Location = new System.Drawing.Point(3, 27);
            this._lblTraitName.Name = "_lblTraitName";
            this._lblTraitName.Size = new System.Drawing.Size(59, 13);
            this._lblTraitName.TabIndex = 9;
            this._lblTraitName.Text = "Trait Name";
            this._lblTraitName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblTraitName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnOK.Location = new System.Drawing.Point(213, 288);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 6;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _lblAccumulator
            // 
            this._lblAccumulator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lblAccumulator.AutoSize = true;
            this._lblAccumulator.BackColor = System.Drawing.SystemColors.Control;
            this._tlp.SetColumnSpan(this._lblAccumulator, 4);
            this._lblAccumulator.Location = new System.Drawing.Point(0, 175);
            this._lblAccumulator.Margin = new System.Windows.Forms.Padding(0);
            this._lblAccumulator.Name = "_lblAccumulator";
            this._lblAccumulator.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this._lblAccumulator.Size = new System.Drawing.Size(372, 21);
            this._lblAccumulator.TabIndex = 14;
            this._lblAccumulator.Text = "Accumulator Parameters";
            this._lblAccumulator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblStageTrait
            // 
            this._lblStageTrait.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lblStageTrait.AutoSize = true;
            this._lblStageTrait.BackColor = System.Drawing.SystemColors.Control;
            this._tlp.SetColumnSpan(this._lblStageTrait, 4);
            this._lblStageTrait.Location = new System.Drawing.Point(0, 0);
            this._lblStageTrait.Margin = new System.Windows.Forms.Padding(0);
            this._lblStageTrait.Name = "_lblStageTrait";
            this._lblStageTrait.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this._lblStageTrait.Size = new System.Drawing.Size(372, 21);
            this._lblStageTrait.TabIndex = 8;
            this._lblStageTrait.Text = "Sequenced Trait Parameters";
            this._lblStageTrait.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbxTraitName
            // 
            this._tbxTraitName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxTraitName, 3);
            this._tbxTraitName.Location = new System.Drawing.Point(68, 24);
            this._tbxTraitName.Name = "_tbxTraitName";
            this._tbxTraitName.Size = new System.Drawing.Size(301, 20);
            this._tbxTraitName.TabIndex = 0;
            this._tbxTraitName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._tbxTraitName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxTraitName.Validated += new System.EventHandler(this._tbxTraitName_Validated);
            // 
            // _lblTraitValuePrefix
            // 
            this._lblTraitValuePrefix.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraitValuePrefix.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblTraitValuePrefix, 2);
            this._lblTraitValuePrefix.Location = new System.Drawing.Point(3, 65);
            this._lblTraitValuePrefix.Name = "_lblTraitValuePrefix";
            this._lblTraitValuePrefix.Size = new System.Drawing.Size(111, 13);
            this._lblTraitValuePrefix.TabIndex = 10;
            this._lblTraitValuePrefix.Text = "Trait Value Prefix Text";
            this._lblTraitValuePrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbxTraitValuePrefix
            // 
            this._tbxTraitValuePrefix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxTraitValuePrefix, 2);
            this._tbxTraitValuePrefix.Location = new System.Drawing.Point(124, 62);
            this._tbxTraitValuePrefix.Name = "_tbxTraitValuePrefix";
            this._tbxTraitValuePrefix.Size = new System.Drawing.Size(245, 20);
            this._tbxTraitValuePrefix.TabIndex = 1;
            this._tbxTraitValuePrefix.Validated += new System.EventHandler(this._tbxTraitValuePrefix_Validated);
            // 
            // _lblNumberOfTraitValues
            // 
            this._lblNumberOfTraitValues.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNumberOfTraitValues.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblNumberOfTraitValues, 2);
            this._lblNumberOfTraitValues.Location = new System.Drawing.Point(3, 91);
            this._lblNumberOfTraitValues.Name = "_lblNumberOfTraitValues";
            this._lblNumberOfTraitValues.Size = new System.Drawing.Size(115, 13);
            this._lblNumberOfTraitValues.TabIndex = 11;
            this._lblNumberOfTraitValues.Text = "Number of Trait Values";
            this._lblNumberOfTraitValues.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblNumberOfTraitValues.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _nbxNumberOfTraitValues
            // 
            this._nbxNumberOfTraitValues.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._tlp.SetColumnSpan(this._nbxNumberOfTraitValues, 2);
            this._nbxNumberOfTraitValues.Location = new System.Drawing.Point(124, 88);
            this._nbxNumberOfTraitValues.Name = "_nbxNumberOfTraitValues";
            this._nbxNumberOfTraitValues.Number = 0;
            this._nbxNumberOfTraitValues.Size = new System.Drawing.Size(100, 20);
            this._nbxNumberOfTraitValues.TabIndex = 2;
            this._nbxNumberOfTraitValues.Text = "0";
            this._nbxNumberOfTraitValues.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxNumberOfTraitValues.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNumberOfTraitValues.Validated += new System.EventHandler(this._nbxNumberOfTraitValues_Validated);
            // 
            // _lblInitialValue
            // 
            this._lblInitialValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblInitialValue.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblInitialValue, 2);
            this._lblInitialValue.Location = new System.Drawing.Point(3, 117);
            this._lblInitialValue.Name = "_lblInitialValue";
            this._lblInitialValue.Size = new System.Drawing.Size(61, 13);
            this._lblInitialValue.TabIndex = 12;
            this._lblInitialValue.Text = "Initial Value";
            this._lblInitialValue.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblInitialValue.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _nbxInitialValue
            // 
            this._nbxInitialValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxInitialValue.AutoFormat = false;
            this._nbxInitialValue.Decimals = 4;
            this._nbxInitialValue.Location = new System.Drawing.Point(124, 114);
            this._nbxInitialValue.Name = "_nbxInitialValue";
            this._nbxInitialValue.Number = 0D;
            this._nbxInitialValue.Size = new System.Drawing.Size(100, 20);
            this._nbxInitialValue.TabIndex = 3;
            this._nbxInitialValue.Text = "0.0000";
            this._nbxInitialValue.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxInitialValue.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxInitialValue.Validated += new System.EventHandler(this._nbxInitialValue_Validated);
            // 
            // _lblIncrementValue
            // 
            this._lblIncrementValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblIncrementValue.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblIncrementValue, 2);
            this._lblIncrementValue.Location = new System.Drawing.Point(3, 143);
            this._lblIncrementValue.Name = "_lblIncrementValue";
            this._lblIncrementValue.Size = new System.Drawing.Size(84, 13);
            this._lblIncrementValue.TabIndex = 13;
            this._lblIncrementValue.Text = "Increment Value";
            this._lblIncrementValue.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblIncrementValue.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _nbxIncrementValue
            // 
            this._nbxIncrementValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxIncrementValue.AutoFormat = false;
            this._nbxIncrementValue.Decimals = 4;
            this._nbxIncrementValue.Location = new System.Drawing.Point(124, 140);
            this._nbxIncrementValue.Name = "_nbxIncrementValue";
            this._nbxIncrementValue.Number = 0D;
            this._nbxIncrementValue.Size = new System.Drawing.Size(100, 20);
            this._nbxIncrementValue.TabIndex = 4;
            this._nbxIncrementValue.Text = "0.0000";
            this._nbxIncrementValue.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxIncrementValue.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxIncrementValue.Validated += new System.EventHandler(this._nbxIncrementValue_Validated);
            // 
            // _lblAccumulatorName
            // 
            this._lblAccumulatorName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblAccumulatorName.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblAccumulatorName, 2);
            this._lblAccumulatorName.Location = new System.Drawing.Point(3, 202);
            this._lblAccumulatorName.Name = "_lblAccumulatorName";
            this._lblAccumulatorName.Size = new System.Drawing.Size(97, 13);
            this._lblAccumulatorName.TabIndex = 15;
            this._lblAccumulatorName.Text = "Accumulator Name";
            this._lblAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tbxAccumulatorName
            // 
            this._tbxAccumulatorName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxAccumulatorName, 2);
            this._tbxAccumulatorName.Location = new System.Drawing.Point(124, 199);
            this._tbxAccumulatorName.Name = "_tbxAccumulatorName";
            this._tbxAccumulatorName.Size = new System.Drawing.Size(245, 20);
            this._tbxAccumulatorName.TabIndex = 5;
            this._tbxAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._tbxAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxAccumulatorName.Validated += new System.EventHandler(this._tbxAccumulatorName_Validated);
            // 
            // _lblFatalError
            // 
            this._lblFatalError.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblFatalError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblFatalError.ForeColor = System.Drawing.Color.Red;
            this._lblFatalError.Location = new System.Drawing.Point(0, 0);
            this._lblFatalError.Name = "_lblFatalError";
            this._lblFatalError.Size = new System.Drawing.Size(372, 314);
            this._lblFatalError.TabIndex = 15;
            this._lblFatalError.Text = "Cannot Create Stage Trait !";
            this._lblFatalError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lblFatalError.Visible = false;
            // 
            // SequencedTraitBuilderDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 314);
            this.Controls.Add(this._tlp);
            this.Controls.Add(this._lblFatalError);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SequencedTraitBuilderDialog";
            this.Text = "Sequenced Trait Builder";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);
        }

        private HexSimGUI.ValidationToolTip _vtt;
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblTraitName;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.TextBox _tbxAccumulatorName;
        private System.Windows.Forms.Label _lblAccumulatorName;
        private System.Windows.Forms.Label _lblAccumulator;
        private System.Windows.Forms.Label _lblStageTrait;
        private System.Windows.Forms.TextBox _tbxTraitName;
        private System.Windows.Forms.Label _lblTraitValuePrefix;
        private System.Windows.Forms.Label _lblNumberOfTraitValues;
        private System.Windows.Forms.TextBox _tbxTraitValuePrefix;
        private HexSimGUIUtils.NumIntBox _nbxNumberOfTraitValues;
        private System.Windows.Forms.Label _lblInitialValue;
        private System.Windows.Forms.Label _lblIncrementValue;
        private HexSimGUIUtils.NumDoubleBox _nbxInitialValue;
        private HexSimGUIUtils.NumDoubleBox _nbxIncrementValue;
        private System.Windows.Forms.Label _lblFatalError;
    }
}
