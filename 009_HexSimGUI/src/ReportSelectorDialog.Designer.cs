namespace HexSimGUI
{
    partial class ReportSelectorDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblFile = new System.Windows.Forms.Label();
            this._tbxFile = new System.Windows.Forms.TextBox();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._lblReport = new System.Windows.Forms.Label();
            this._cbxReportType = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._lblStepStart = new System.Windows.Forms.Label();
            this._nbxStepStart = new HexSimGUIUtils.NumIntBox();
            this._lblStepStop = new System.Windows.Forms.Label();
            this._nbxStepStop = new HexSimGUIUtils.NumIntBox();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._tSel = new HexSimGUI.TraitSelector();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._chkOutputRawCount = new System.Windows.Forms.CheckBox();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._lblFile, 0, 0);
            this._tlp.Controls.Add(this._tbxFile, 1, 0);
            this._tlp.Controls.Add(this._btnBrowse, 2, 0);
            this._tlp.Controls.Add(this._btnCancel, 2, 9);
            this._tlp.Controls.Add(this._btnOk, 0, 9);
            this._tlp.Controls.Add(this._lblReport, 0, 2);
            this._tlp.Controls.Add(this._cbxReportType, 1, 2);
            this._tlp.Controls.Add(this._lblStepStart, 0, 3);
            this._tlp.Controls.Add(this._nbxStepStart, 1, 3);
            this._tlp.Controls.Add(this._lblStepStop, 0, 4);
            this._tlp.Controls.Add(this._nbxStepStop, 1, 4);
            this._tlp.Controls.Add(this._lblPopulation, 0, 5);
            this._tlp.Controls.Add(this._tSel, 0, 7);
            this._tlp.Controls.Add(this._cbxPopulation, 1, 5);
            this._tlp.Controls.Add(this._chkOutputRawCount, 0, 6);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 10;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(452, 370);
            this._tlp.TabIndex = 2;
            // 
            // _lblFile
            // 
            this._lblFile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblFile.AutoSize = true;
            this._lblFile.Location = new System.Drawing.Point(3, 8);
            this._lblFile.Name = "_lblFile";
            this._lblFile.Size = new System.Drawing.Size(54, 13);
            this._lblFile.TabIndex = 0;
            this._lblFile.Text = "File Name";
            // 
            // _tbxFile
            // 
            this._tbxFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxFile.Location = new System.Drawing.Point(84, 4);
            this._tbxFile.Name = "_tbxFile";
            this._tbxFile.Size = new System.Drawing.Size(284, 20);
            this._tbxFile.TabIndex = 0;
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnBrowse.Location = new System.Drawing.Point(374, 3);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnBrowse.TabIndex = 1;
            this._btnBrowse.Text = "Browse";
            this._btnBrowse.UseVisualStyleBackColor = true;
            this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(374, 344);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 9;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnOk.Location = new System.Drawing.Point(3, 344);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 8;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _lblReport
            // 
            this._lblReport.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblReport.AutoSize = true;
            this._lblReport.Location = new System.Drawing.Point(3, 48);
            this._lblReport.Name = "_lblReport";
            this._lblReport.Size = new System.Drawing.Size(66, 13);
            this._lblReport.TabIndex = 12;
            this._lblReport.Text = "Report Type";
            // 
            // _cbxReportType
            // 
            this._cbxReportType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxReportType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxReportType.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxReportType.FormattingEnabled = true;
            this._cbxReportType.Location = new System.Drawing.Point(84, 44);
            this._cbxReportType.Name = "_cbxReportType";
            this._cbxReportType.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxReportType.Size = new System.Drawing.Size(284, 21);
            this._cbxReportType.TabIndex = 2;
            this._cbxReportType.SelectedIndexChanged += new System.EventHandler(this._cbxReportType_SelectedIndexChanged);
            // 
            // _lblStepStart
            // 
            this._lblStepStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStepStart.AutoSize = true;
            this._lblStepStart.Location = new System.Drawing.Point(3, 74);
            this._lblStepStart.Name = "_lblStepStart";
            this._lblStepStart.Size = new System.Drawing.Size(67, 13);
            this._lblStepStart.TabIndex = 13;
            this._lblStepStart.Text = "Start At Step";
            // 
            // _nbxStepStart
            // 
            this._nbxStepStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxStepStart.Location = new System.Drawing.Point(84, 71);
            this._nbxStepStart.Name = "_nbxStepStart";
            this._nbxStepStart.Number = 0;
            this._nbxStepStart.Size = new System.Drawing.Size(100, 20);
            this._nbxStepStart.TabIndex = 3;
            this._nbxStepStart.Text = "0";
            this._nbxStepStart.Validated += new System.EventHandler(this._nbxStepStart_Validated);
            // 
            // _lblStepStop
            // 
            this._lblStepStop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStepStop.AutoSize = true;
            this._lblStepStop.Location = new System.Drawing.Point(3, 100);
            this._lblStepStop.Name = "_lblStepStop";
            this._lblStepStop.Size = new System.Drawing.Size(67, 13);
            this._lblStepStop.TabIndex = 15;
            this._lblStepStop.Text = "Stop At Step";
            this._nbxStepStop.Validated += new System.EventHandler(this._nbxStepStop_Validated);
            // 
            // _nbxStepStop
            // 
            this._nbxStepStop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxStepStop.Location = new System.Drawing.Point(84, 97);
            this._nbxStepStop.Name = "_nbxStepStop";
            this._nbxStepStop.Number = 0;
            this._nbxStepStop.Size = new System.Drawing.Size(100, 20);
            this._nbxStepStop.TabIndex = 4;
            this._nbxStepStop.Text = "0";
            this._nbxStepStop.Validated += new System.EventHandler(this._nbxStepStop_Validated);
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 127);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 18;
            this._lblPopulation.Text = "Population";
            // 
            // _tSel
            // 
            this._tlp.SetColumnSpan(this._tSel, 2);
            this._tSel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tSel.Location = new System.Drawing.Point(3, 173);
            this._tSel.Name = "_tSel";
            this._tSel.Size = new System.Drawing.Size(365, 153);
            this._tSel.TabIndex = 7;
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(84, 123);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(284, 21);
            this._cbxPopulation.TabIndex = 5;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            // 
            // _chkOutputRawCount
            // 
            this._chkOutputRawCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._chkOutputRawCount.AutoSize = true;
            this._tlp.SetColumnSpan(this._chkOutputRawCount, 2);
            this._chkOutputRawCount.Location = new System.Drawing.Point(3, 150);
            this._chkOutputRawCount.Name = "_chkOutputRawCount";
            this._chkOutputRawCount.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this._chkOutputRawCount.Size = new System.Drawing.Size(143, 17);
            this._chkOutputRawCount.TabIndex = 6;
            this._chkOutputRawCount.Text = "Output Raw Count Data";
            this._chkOutputRawCount.UseVisualStyleBackColor = true;
            this._chkOutputRawCount.CheckedChanged += new System.EventHandler(this._chkOutputRawCount_CheckedChanged);
            // 
            // ReportSelectorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 370);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ReportSelectorDialog";
            this.Text = "Report Generation Selection";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblFile;
        private System.Windows.Forms.TextBox _tbxFile;
        private System.Windows.Forms.Button _btnBrowse;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Label _lblReport;
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxReportType;
        private System.Windows.Forms.Label _lblStepStart;
        private HexSimGUIUtils.NumIntBox _nbxStepStart;
        private System.Windows.Forms.Label _lblStepStop;
        private HexSimGUIUtils.NumIntBox _nbxStepStop;
        private System.Windows.Forms.Label _lblPopulation;
        private HexSimGUI.TraitSelector _tSel;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
        private System.Windows.Forms.CheckBox _chkOutputRawCount;
    }
}
