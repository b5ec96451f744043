namespace SensitivityAnalysis
{
    partial class SensitivityAnalysisDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensitivityAnalysisDialog));
            this._btnSelect = new System.Windows.Forms.Button();
            this._btnGenerate = new System.Windows.Forms.Button();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnSelect
            // 
            this._btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnSelect.Location = new System.Drawing.Point(2, 339);
            this._btnSelect.Margin = new System.Windows.Forms.Padding(2);
            this._btnSelect.Name = "_btnSelect";
            this._btnSelect.Size = new System.Drawing.Size(96, 24);
            this._btnSelect.TabIndex = 0;
            this._btnSelect.Text = "Select Scenario";
            this._btnSelect.UseVisualStyleBackColor = true;
            this._btnSelect.Click += new System.EventHandler(this._btnSelect_Click);
            // 
            // _btnGenerate
            // 
            this._btnGenerate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnGenerate.Location = new System.Drawing.Point(493, 339);
            this._btnGenerate.Name = "_btnGenerate";
            this._btnGenerate.Size = new System.Drawing.Size(96, 24);
            this._btnGenerate.TabIndex = 1;
            this._btnGenerate.Text = "Generate";
            this._btnGenerate.UseVisualStyleBackColor = true;
            this._btnGenerate.Click += new System.EventHandler(this._btnGenerate_Click);
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 2;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.Controls.Add(this._btnSelect, 0, 1);
            this._tlp.Controls.Add(this._btnGenerate, 1, 1);
            this._tlp.Controls.Add(this._dgv, 0, 0);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 2;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(592, 366);
            this._tlp.TabIndex = 2;
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeColumns = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._tlp.SetColumnSpan(this._dgv, 2);
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(3, 3);
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(586, 330);
            this._dgv.TabIndex = 2;
            this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellContentDoubleClick);
            this._dgv.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this._dgv_CellParsing);
            this._dgv.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._dgv_CellFormatting);
            this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
            this._dgv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellContentClick);
            // 
            // SensitivityAnalysisDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 366);
            this.Controls.Add(this._tlp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SensitivityAnalysisDialog";
            this.Text = "Sensitivity Analysis";
            this._tlp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn _colDataIndex;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _colCkbIsActive;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colContainerType;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colContainerName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colParameterName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colMinValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colCurValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colMaxValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colIncrements;
        private System.Windows.Forms.Button _btnSelect;
        private System.Windows.Forms.Button _btnGenerate;
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.DataGridView _dgv;
    }
}
