namespace HexSimGUI
{
    partial class LgfFileCtrl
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
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblLgfFullName = new System.Windows.Forms.Label();
            this._tbxLgfFullName = new System.Windows.Forms.TextBox();
            this._btnLgfBrowse = new System.Windows.Forms.Button();
            this._lblGraphType = new System.Windows.Forms.Label();
            this._ckbNoData = new System.Windows.Forms.CheckBox();
            this._btnRun = new System.Windows.Forms.Button();
            this._ckbDecimals = new System.Windows.Forms.CheckBox();
            this._lblNeighborhoodRadius = new System.Windows.Forms.Label();
            this._lblDecimals = new System.Windows.Forms.Label();
            this._cbxGraphType = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._hxnFilesCtrl = new HexSimGUI.OrderedFileListCtrl();
            this._nbxNoData = new HexSimGUIUtils.NumDoubleBox();
            this._costFilesCtrl = new HexSimGUI.OrderedFileListCtrl();
            this._nbxDecimals = new HexSimGUIUtils.NumIntBox();
            this._cbxNeighborhoodRadius = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._lblLgfFullName, 0, 2);
            this._tlp.Controls.Add(this._tbxLgfFullName, 1, 2);
            this._tlp.Controls.Add(this._btnLgfBrowse, 2, 2);
            this._tlp.Controls.Add(this._lblGraphType, 0, 3);
            this._tlp.Controls.Add(this._cbxGraphType, 1, 3);
            this._tlp.Controls.Add(this._ckbNoData, 0, 5);
            this._tlp.Controls.Add(this._btnRun, 1, 12);
            this._tlp.Controls.Add(this._hxnFilesCtrl, 0, 0);
            this._tlp.Controls.Add(this._nbxNoData, 1, 5);
            this._tlp.Controls.Add(this._costFilesCtrl, 0, 1);
            this._tlp.Controls.Add(this._ckbDecimals, 0, 7);
            this._tlp.Controls.Add(this._lblNeighborhoodRadius, 0, 10);
            this._tlp.Controls.Add(this._nbxDecimals, 0, 8);
            this._tlp.Controls.Add(this._lblDecimals, 1, 8);
            this._tlp.Controls.Add(this._cbxNeighborhoodRadius, 1, 10);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Margin = new System.Windows.Forms.Padding(0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 13;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(392, 414);
            this._tlp.TabIndex = 1;
            // 
            // _lblLgfFullName
            // 
            this._lblLgfFullName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblLgfFullName.AutoSize = true;
            this._lblLgfFullName.Location = new System.Drawing.Point(3, 202);
            this._lblLgfFullName.Name = "_lblLgfFullName";
            this._lblLgfFullName.Size = new System.Drawing.Size(58, 13);
            this._lblLgfFullName.TabIndex = 0;
            this._lblLgfFullName.Text = "Output File";
            this._lblLgfFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblLgfFullName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblLgfFullName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tbxLgfFullName
            // 
            this._tbxLgfFullName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxLgfFullName.Location = new System.Drawing.Point(119, 198);
            this._tbxLgfFullName.Name = "_tbxLgfFullName";
            this._tbxLgfFullName.ReadOnly = true;
            this._tbxLgfFullName.Size = new System.Drawing.Size(189, 20);
            this._tbxLgfFullName.TabIndex = 4;
            this._tbxLgfFullName.TabStop = false;
            this._tbxLgfFullName.WordWrap = false;
            // 
            // _btnLgfBrowse
            // 
            this._btnLgfBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnLgfBrowse.Location = new System.Drawing.Point(314, 197);
            this._btnLgfBrowse.Name = "_btnLgfBrowse";
            this._btnLgfBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnLgfBrowse.TabIndex = 2;
            this._btnLgfBrowse.Text = "Browse";
            this._btnLgfBrowse.UseVisualStyleBackColor = true;
            this._btnLgfBrowse.Click += new System.EventHandler(this._btnLgfBrowse_Click);
            // 
            // _lblGraphType
            // 
            this._lblGraphType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblGraphType.AutoSize = true;
            this._lblGraphType.Location = new System.Drawing.Point(3, 230);
            this._lblGraphType.Name = "_lblGraphType";
            this._lblGraphType.Size = new System.Drawing.Size(63, 13);
            this._lblGraphType.TabIndex = 1;
            this._lblGraphType.Text = "Graph Type";
            this._lblGraphType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ckbNoData
            // 
            this._ckbNoData.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbNoData.AutoSize = true;
            this._ckbNoData.Location = new System.Drawing.Point(3, 262);
            this._ckbNoData.Name = "_ckbNoData";
            this._ckbNoData.Size = new System.Drawing.Size(96, 17);
            this._ckbNoData.TabIndex = 4;
            this._ckbNoData.Text = "No Data Value";
            this._ckbNoData.UseVisualStyleBackColor = true;
            this._ckbNoData.Click += new System.EventHandler(this._ckbNoData_CheckedChanged);
            // 
            // _btnRun
            // 
            this._btnRun.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._btnRun.Location = new System.Drawing.Point(176, 387);
            this._btnRun.Name = "_btnRun";
            this._btnRun.Size = new System.Drawing.Size(75, 23);
            this._btnRun.TabIndex = 8;
            this._btnRun.Text = "Run";
            this._btnRun.UseVisualStyleBackColor = true;
            this._btnRun.Click += new System.EventHandler(this._btnRun_Click);
            // 
            // _ckbDecimals
            // 
            this._ckbDecimals.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbDecimals.AutoSize = true;
            this._tlp.SetColumnSpan(this._ckbDecimals, 2);
            this._ckbDecimals.Location = new System.Drawing.Point(3, 295);
            this._ckbDecimals.Name = "_ckbDecimals";
            this._ckbDecimals.Size = new System.Drawing.Size(182, 17);
            this._ckbDecimals.TabIndex = 6;
            this._ckbDecimals.Text = "Convert Scores to Integer Values";
            this._ckbDecimals.UseVisualStyleBackColor = true;
            this._ckbDecimals.Click += new System.EventHandler(this._ckbDecimals_CheckedChanged);
            // 
            // _lblNeighborhoodRadius
            // 
            this._lblNeighborhoodRadius.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNeighborhoodRadius.AutoSize = true;
            this._lblNeighborhoodRadius.Location = new System.Drawing.Point(3, 356);
            this._lblNeighborhoodRadius.Name = "_lblNeighborhoodRadius";
            this._lblNeighborhoodRadius.Size = new System.Drawing.Size(110, 13);
            this._lblNeighborhoodRadius.TabIndex = 9;
            this._lblNeighborhoodRadius.Text = "Neighborhood Radius";
            this._lblNeighborhoodRadius.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblDecimals
            // 
            this._lblDecimals.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDecimals.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblDecimals, 2);
            this._lblDecimals.Location = new System.Drawing.Point(119, 321);
            this._lblDecimals.Name = "_lblDecimals";
            this._lblDecimals.Size = new System.Drawing.Size(160, 13);
            this._lblDecimals.TabIndex = 3;
            this._lblDecimals.Text = "decimals of conversion precision";
            this._lblDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxGraphType
            // 
            this._cbxGraphType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._cbxGraphType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxGraphType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxGraphType.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxGraphType.FormattingEnabled = true;
            this._cbxGraphType.Location = new System.Drawing.Point(119, 226);
            this._cbxGraphType.Name = "_cbxGraphType";
            this._cbxGraphType.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxGraphType.Size = new System.Drawing.Size(189, 21);
            this._cbxGraphType.TabIndex = 3;
            this._cbxGraphType.SelectedIndexChanged += new System.EventHandler(this._cbxGraphType_SelectedIndexChanged);
            this._cbxGraphType.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxGraphType.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _hxnFilesCtrl
            // 
            this._hxnFilesCtrl.AllowEmpty = false;
            this._hxnFilesCtrl.AllowFileBrowserMultiSelect = false;
            this._tlp.SetColumnSpan(this._hxnFilesCtrl, 3);
            this._hxnFilesCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._hxnFilesCtrl.Location = new System.Drawing.Point(0, 0);
            this._hxnFilesCtrl.Margin = new System.Windows.Forms.Padding(0);
            this._hxnFilesCtrl.Name = "_hxnFilesCtrl";
            this._hxnFilesCtrl.Size = new System.Drawing.Size(392, 97);
            this._hxnFilesCtrl.TabIndex = 0;
            // 
            // _nbxNoData
            // 
            this._nbxNoData.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxNoData.AutoFormat = false;
            this._nbxNoData.Decimals = 4;
            this._nbxNoData.Location = new System.Drawing.Point(119, 261);
            this._nbxNoData.Name = "_nbxNoData";
            this._nbxNoData.Number = 0D;
            this._nbxNoData.Size = new System.Drawing.Size(60, 20);
            this._nbxNoData.TabIndex = 5;
            this._nbxNoData.Text = "0.0000";
            this._nbxNoData.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxNoData.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNoData.Validated += new System.EventHandler(this._nbxNoData_Validated);
            // 
            // _costFilesCtrl
            // 
            this._costFilesCtrl.AllowEmpty = false;
            this._costFilesCtrl.AllowFileBrowserMultiSelect = false;
            this._tlp.SetColumnSpan(this._costFilesCtrl, 3);
            this._costFilesCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._costFilesCtrl.Location = new System.Drawing.Point(0, 97);
            this._costFilesCtrl.Margin = new System.Windows.Forms.Padding(0);
            this._costFilesCtrl.Name = "_costFilesCtrl";
            this._costFilesCtrl.Size = new System.Drawing.Size(392, 97);
            this._costFilesCtrl.TabIndex = 1;
            // 
            // _nbxDecimals
            // 
            this._nbxDecimals.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._nbxDecimals.Location = new System.Drawing.Point(53, 318);
            this._nbxDecimals.Name = "_nbxDecimals";
            this._nbxDecimals.Number = 0;
            this._nbxDecimals.Size = new System.Drawing.Size(60, 20);
            this._nbxDecimals.TabIndex = 7;
            this._nbxDecimals.Text = "0";
            this._nbxDecimals.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxDecimals.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxDecimals.Validated += new System.EventHandler(this._nbxDecimals_Validated);
            // 
            // _cbxNeighborhoodRadius
            // 
            this._cbxNeighborhoodRadius.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._cbxNeighborhoodRadius.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxNeighborhoodRadius.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxNeighborhoodRadius.EmptyStringText = ">>> None Selected <<<";
            this._cbxNeighborhoodRadius.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNeighborhoodRadius.FormattingEnabled = true;
            this._cbxNeighborhoodRadius.Location = new System.Drawing.Point(119, 352);
            this._cbxNeighborhoodRadius.Name = "_cbxNeighborhoodRadius";
            this._cbxNeighborhoodRadius.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNeighborhoodRadius.Size = new System.Drawing.Size(60, 21);
            this._cbxNeighborhoodRadius.TabIndex = 10;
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
            // LgfFileCtrl
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "LgfFileCtrl";
            this.Size = new System.Drawing.Size(392, 414);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblLgfFullName;
        private System.Windows.Forms.TextBox _tbxLgfFullName;
        private System.Windows.Forms.Button _btnLgfBrowse;
        private System.Windows.Forms.Label _lblGraphType;
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxGraphType;
        private System.Windows.Forms.CheckBox _ckbDecimals;
        private System.Windows.Forms.Button _btnRun;
        private System.Windows.Forms.Label _lblDecimals;
        private HexSimGUIUtils.NumIntBox _nbxDecimals;
        private System.Windows.Forms.CheckBox _ckbNoData;
        private HexSimGUIUtils.NumDoubleBox _nbxNoData;
        private ValidationToolTip _vtt;
        private OrderedFileListCtrl _hxnFilesCtrl;
        private OrderedFileListCtrl _costFilesCtrl;
        private System.Windows.Forms.Label _lblNeighborhoodRadius;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxNeighborhoodRadius;
    }
}
