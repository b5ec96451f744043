namespace HexSimGUI {
    partial class SaveLgfFileDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveLgfFileDialog));
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblHxnFullName = new System.Windows.Forms.Label();
            this._tbxHxnFullName = new System.Windows.Forms.TextBox();
            this._btnHxnBrowse = new System.Windows.Forms.Button();
            this._lblLgfFullName = new System.Windows.Forms.Label();
            this._tbxLgfFullName = new System.Windows.Forms.TextBox();
            this._btnLgfBrowse = new System.Windows.Forms.Button();
            this._lblGraphType = new System.Windows.Forms.Label();
            this._cbxGraphType = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._ckbDecimals = new System.Windows.Forms.CheckBox();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblDecimals = new System.Windows.Forms.Label();
            this._nbxDecimals = new HexSimGUIUtils.NumIntBox();
            this._ckbNoData = new System.Windows.Forms.CheckBox();
            this._nbxNoData = new HexSimGUIUtils.NumDoubleBox();
            this._lblNoData = new System.Windows.Forms.Label();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._lblCostFullName = new System.Windows.Forms.Label();
            this._tbxCostFullName = new System.Windows.Forms.TextBox();
            this._btnCostBrowse = new System.Windows.Forms.Button();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._lblHxnFullName, 0, 1);
            this._tlp.Controls.Add(this._tbxHxnFullName, 1, 1);
            this._tlp.Controls.Add(this._btnHxnBrowse, 2, 1);
            this._tlp.Controls.Add(this._lblLgfFullName, 0, 3);
            this._tlp.Controls.Add(this._tbxLgfFullName, 1, 3);
            this._tlp.Controls.Add(this._btnLgfBrowse, 2, 3);
            this._tlp.Controls.Add(this._lblGraphType, 0, 4);
            this._tlp.Controls.Add(this._cbxGraphType, 1, 4);
            this._tlp.Controls.Add(this._ckbDecimals, 0, 9);
            this._tlp.Controls.Add(this._btnOK, 0, 12);
            this._tlp.Controls.Add(this._btnCancel, 2, 12);
            this._tlp.Controls.Add(this._lblDecimals, 1, 10);
            this._tlp.Controls.Add(this._nbxDecimals, 0, 10);
            this._tlp.Controls.Add(this._ckbNoData, 0, 6);
            this._tlp.Controls.Add(this._nbxNoData, 0, 7);
            this._tlp.Controls.Add(this._lblNoData, 1, 7);
            this._tlp.Controls.Add(this._lblCostFullName, 0, 2);
            this._tlp.Controls.Add(this._tbxCostFullName, 1, 2);
            this._tlp.Controls.Add(this._btnCostBrowse, 2, 2);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 13;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(392, 284);
            this._tlp.TabIndex = 0;
            // 
            // _lblHxnFullName
            // 
            this._lblHxnFullName.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._lblHxnFullName.AutoSize = true;
            this._lblHxnFullName.Location = new System.Drawing.Point(3, 16);
            this._lblHxnFullName.Name = "_lblHxnFullName";
            this._lblHxnFullName.Size = new System.Drawing.Size(84, 13);
            this._lblHxnFullName.TabIndex = 9;
            this._lblHxnFullName.Text = "HexMap Source";
            this._lblHxnFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblHxnFullName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblHxnFullName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _tbxHxnFullName
            // 
            this._tbxHxnFullName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxHxnFullName.Location = new System.Drawing.Point(93, 12);
            this._tbxHxnFullName.Name = "_tbxHxnFullName";
            this._tbxHxnFullName.ReadOnly = true;
            this._tbxHxnFullName.Size = new System.Drawing.Size(215, 20);
            this._tbxHxnFullName.TabIndex = 10;
            this._tbxHxnFullName.TabStop = false;
            this._tbxHxnFullName.WordWrap = false;
            // 
            // _btnHxnBrowse
            // 
            this._btnHxnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this._btnHxnBrowse.Location = new System.Drawing.Point(314, 11);
            this._btnHxnBrowse.Name = "_btnHxnBrowse";
            this._btnHxnBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnHxnBrowse.TabIndex = 11;
            this._btnHxnBrowse.Text = "Browse";
            this._btnHxnBrowse.UseVisualStyleBackColor = true;
            this._btnHxnBrowse.Click += new System.EventHandler(this._btnHxnBrowse_Click);
            // 
            // _lblLgfFullName
            // 
            this._lblLgfFullName.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._lblLgfFullName.AutoSize = true;
            this._lblLgfFullName.Location = new System.Drawing.Point(3, 75);
            this._lblLgfFullName.Name = "_lblLgfFullName";
            this._lblLgfFullName.Size = new System.Drawing.Size(81, 13);
            this._lblLgfFullName.TabIndex = 0;
            this._lblLgfFullName.Text = "Output File";
            this._lblLgfFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblLgfFullName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblLgfFullName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _tbxLgfFullName
            // 
            this._tbxLgfFullName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxLgfFullName.Location = new System.Drawing.Point(93, 71);
            this._tbxLgfFullName.Name = "_tbxLgfFullName";
            this._tbxLgfFullName.ReadOnly = true;
            this._tbxLgfFullName.Size = new System.Drawing.Size(215, 20);
            this._tbxLgfFullName.TabIndex = 4;
            this._tbxLgfFullName.TabStop = false;
            this._tbxLgfFullName.WordWrap = false;
            // 
            // _btnLgfBrowse
            // 
            this._btnLgfBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this._btnLgfBrowse.Location = new System.Drawing.Point(314, 70);
            this._btnLgfBrowse.Name = "_btnLgfBrowse";
            this._btnLgfBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnLgfBrowse.TabIndex = 0;
            this._btnLgfBrowse.Text = "Browse";
            this._btnLgfBrowse.UseVisualStyleBackColor = true;
            this._btnLgfBrowse.Click += new System.EventHandler(this._btnLgfBrowse_Click);
            // 
            // _lblGraphType
            // 
            this._lblGraphType.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._lblGraphType.AutoSize = true;
            this._lblGraphType.Location = new System.Drawing.Point(3, 103);
            this._lblGraphType.Name = "_lblGraphType";
            this._lblGraphType.Size = new System.Drawing.Size(63, 13);
            this._lblGraphType.TabIndex = 1;
            this._lblGraphType.Text = "Graph Type";
            this._lblGraphType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxGraphType
            // 
            this._cbxGraphType.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._cbxGraphType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxGraphType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxGraphType.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxGraphType.FormattingEnabled = true;
            this._cbxGraphType.Location = new System.Drawing.Point(93, 99);
            this._cbxGraphType.Name = "_cbxGraphType";
            this._cbxGraphType.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxGraphType.Size = new System.Drawing.Size(215, 21);
            this._cbxGraphType.TabIndex = 1;
            this._cbxGraphType.SelectedIndexChanged += new System.EventHandler(this._cbxGraphType_SelectedIndexChanged);
            // 
            // _ckbDecimals
            // 
            this._ckbDecimals.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._ckbDecimals.AutoSize = true;
            this._tlp.SetColumnSpan(this._ckbDecimals, 2);
            this._ckbDecimals.Location = new System.Drawing.Point(3, 191);
            this._ckbDecimals.Name = "_ckbDecimals";
            this._ckbDecimals.Size = new System.Drawing.Size(182, 17);
            this._ckbDecimals.TabIndex = 4;
            this._ckbDecimals.Text = "Convert Scores to Integer Values";
            this._ckbDecimals.UseVisualStyleBackColor = true;
            this._ckbDecimals.CheckedChanged += new System.EventHandler(this._ckbDecimals_CheckedChanged);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._btnOK.Location = new System.Drawing.Point(3, 258);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 6;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this._btnCancel.Location = new System.Drawing.Point(314, 258);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblDecimals
            // 
            this._lblDecimals.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._lblDecimals.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblDecimals, 2);
            this._lblDecimals.Location = new System.Drawing.Point(93, 217);
            this._lblDecimals.Name = "_lblDecimals";
            this._lblDecimals.Size = new System.Drawing.Size(160, 13);
            this._lblDecimals.TabIndex = 3;
            this._lblDecimals.Text = "decimals of conversion precision";
            this._lblDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxDecimals
            // 
            this._nbxDecimals.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this._nbxDecimals.Location = new System.Drawing.Point(27, 214);
            this._nbxDecimals.Name = "_nbxDecimals";
            this._nbxDecimals.Number = 0;
            this._nbxDecimals.Size = new System.Drawing.Size(60, 20);
            this._nbxDecimals.TabIndex = 5;
            this._nbxDecimals.Text = "0";
            this._nbxDecimals.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxDecimals.Validated += new System.EventHandler(this._nbxDecimals_Validated);
            this._nbxDecimals.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _ckbNoData
            // 
            this._ckbNoData.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._ckbNoData.AutoSize = true;
            this._tlp.SetColumnSpan(this._ckbNoData, 2);
            this._ckbNoData.Location = new System.Drawing.Point(3, 134);
            this._ckbNoData.Name = "_ckbNoData";
            this._ckbNoData.Size = new System.Drawing.Size(134, 17);
            this._ckbNoData.TabIndex = 2;
            this._ckbNoData.Text = "Specify No-Data Value";
            this._ckbNoData.UseVisualStyleBackColor = true;
            this._ckbNoData.CheckedChanged += new System.EventHandler(this._ckbNoData_CheckedChanged);
            // 
            // _nbxNoData
            // 
            this._nbxNoData.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this._nbxNoData.AutoFormat = false;
            this._nbxNoData.Decimals = 4;
            this._nbxNoData.Location = new System.Drawing.Point(27, 157);
            this._nbxNoData.Name = "_nbxNoData";
            this._nbxNoData.Number = 0D;
            this._nbxNoData.Size = new System.Drawing.Size(60, 20);
            this._nbxNoData.TabIndex = 8;
            this._nbxNoData.Text = "0.0000";
            this._nbxNoData.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNoData.Validated += new System.EventHandler(this._nbxNoData_Validated);
            this._nbxNoData.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblNoData
            // 
            this._lblNoData.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._lblNoData.AutoSize = true;
            this._lblNoData.Location = new System.Drawing.Point(93, 160);
            this._lblNoData.Name = "_lblNoData";
            this._lblNoData.Size = new System.Drawing.Size(96, 13);
            this._lblNoData.TabIndex = 8;
            this._lblNoData.Text = "No-Data Cell value";
            this._lblNoData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // _lblCostFullName
            // 
            this._lblCostFullName.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._lblCostFullName.AutoSize = true;
            this._lblCostFullName.Location = new System.Drawing.Point(3, 45);
            this._lblCostFullName.Name = "_lblCostFullName";
            this._lblCostFullName.Size = new System.Drawing.Size(71, 13);
            this._lblCostFullName.TabIndex = 12;
            this._lblCostFullName.Text = "Cost HexMap";
            this._lblCostFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblCostFullName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblCostFullName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _tbxCostFullName
            // 
            this._tbxCostFullName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxCostFullName.Location = new System.Drawing.Point(93, 42);
            this._tbxCostFullName.Name = "_tbxCostFullName";
            this._tbxCostFullName.ReadOnly = true;
            this._tbxCostFullName.Size = new System.Drawing.Size(215, 20);
            this._tbxCostFullName.TabIndex = 13;
            this._tbxCostFullName.TabStop = false;
            this._tbxCostFullName.WordWrap = false;
            // 
            // _btnCostBrowse
            // 
            this._btnCostBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this._btnCostBrowse.Location = new System.Drawing.Point(314, 40);
            this._btnCostBrowse.Name = "_btnCostBrowse";
            this._btnCostBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnCostBrowse.TabIndex = 14;
            this._btnCostBrowse.Text = "Browse";
            this._btnCostBrowse.UseVisualStyleBackColor = true;
            this._btnCostBrowse.Click += new System.EventHandler(this._btnCostBrowse_Click);
            // 
            // SaveLgfFileDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 284);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SaveLgfFileDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Specify File Parameters";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblLgfFullName;
        private System.Windows.Forms.Label _lblGraphType;
        private System.Windows.Forms.Label _lblDecimals;
        private System.Windows.Forms.TextBox _tbxLgfFullName;
        private System.Windows.Forms.Button _btnLgfBrowse;
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxGraphType;
        private System.Windows.Forms.CheckBox _ckbDecimals;
        private HexSimGUIUtils.NumIntBox _nbxDecimals;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private ValidationToolTip _vtt;
        private System.Windows.Forms.CheckBox _ckbNoData;
        private HexSimGUIUtils.NumDoubleBox _nbxNoData;
        private System.Windows.Forms.Label _lblNoData;
        private System.Windows.Forms.Label _lblHxnFullName;
        private System.Windows.Forms.TextBox _tbxHxnFullName;
        private System.Windows.Forms.Button _btnHxnBrowse;
        private System.Windows.Forms.Label _lblCostFullName;
        private System.Windows.Forms.TextBox _tbxCostFullName;
        private System.Windows.Forms.Button _btnCostBrowse;
    }
}
