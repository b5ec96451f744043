namespace HexSimGUI
{
    partial class PersistStreamPropertyCtrl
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
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._cbxNetwork = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._networkLabel = new System.Windows.Forms.Label();
            this._sdgCtrl = new StreamSpatialDataGeneratorCtrl();
            this._lblSaveFrequency = new System.Windows.Forms.Label();
            this._lblStreamPropertyName = new System.Windows.Forms.Label();
            this._lblSaveFrequenceyPostfix = new System.Windows.Forms.Label();
            this._nbxSaveFrequency = new HexSimGUIUtils.NumIntBox();
            this._tbxStreamPropertyName = new System.Windows.Forms.TextBox();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._vtt = new ValidationToolTip(this.components);
            this._tabDescribe.SuspendLayout();
            this._tlp.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tabCtrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tbxDescribe
            // 
            this._tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbxDescribe.Location = new System.Drawing.Point(3, 3);
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbxDescribe.Size = new System.Drawing.Size(186, 65);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 25);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(192, 71);
            this._tabDescribe.TabIndex = 1;
            this._tabDescribe.Text = "Description";
            this._tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._cbxNetwork, 1, 0);
            this._tlp.Controls.Add(this._networkLabel, 0, 0);
            this._tlp.Controls.Add(this._sdgCtrl, 0, 6);
            this._tlp.Controls.Add(this._lblSaveFrequency, 0, 4);
            this._tlp.Controls.Add(this._lblStreamPropertyName, 0, 2);
            this._tlp.Controls.Add(this._lblSaveFrequenceyPostfix, 2, 4);
            this._tlp.Controls.Add(this._nbxSaveFrequency, 1, 4);
            this._tlp.Controls.Add(this._tbxStreamPropertyName, 1, 2);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(3, 3);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 9;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.Size = new System.Drawing.Size(385, 424);
            this._tlp.TabIndex = 0;
            this._tlp.Paint += new System.Windows.Forms.PaintEventHandler(this._tlp_Paint);
            // 
            // _cbxNetwork
            // 
            this._cbxNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._cbxNetwork, 2);
            this._cbxNetwork.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxNetwork.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxNetwork.EmptyStringText = ">>> None Selected <<<";
            this._cbxNetwork.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNetwork.FormattingEnabled = true;
            this._cbxNetwork.Location = new System.Drawing.Point(112, 3);
            this._cbxNetwork.Name = "_cbxNetwork";
            this._cbxNetwork.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNetwork.Size = new System.Drawing.Size(270, 23);
            this._cbxNetwork.TabIndex = 17;
            this._cbxNetwork.SelectedIndexChanged += new System.EventHandler(this._cbxNetwork_SelectedIndexChanged);
            this._cbxNetwork.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxNetwork.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _networkLabel
            // 
            this._networkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._networkLabel.AutoSize = true;
            this._networkLabel.Location = new System.Drawing.Point(3, 6);
            this._networkLabel.Name = "_networkLabel";
            this._networkLabel.Size = new System.Drawing.Size(100, 17);
            this._networkLabel.TabIndex = 16;
            this._networkLabel.Text = "Network Name";
            this._networkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _sdgCtrl
            // 
            this._tlp.SetColumnSpan(this._sdgCtrl, 3);
            this._sdgCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._sdgCtrl.Location = new System.Drawing.Point(3, 124);
            this._sdgCtrl.Name = "_sdgCtrl";
            this._sdgCtrl.Size = new System.Drawing.Size(379, 285);
            this._sdgCtrl.TabIndex = 2;
            // 
            // _lblSaveFrequency
            // 
            this._lblSaveFrequency.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblSaveFrequency.AutoSize = true;
            this._lblSaveFrequency.Location = new System.Drawing.Point(27, 86);
            this._lblSaveFrequency.Name = "_lblSaveFrequency";
            this._lblSaveFrequency.Size = new System.Drawing.Size(79, 17);
            this._lblSaveFrequency.TabIndex = 12;
            this._lblSaveFrequency.Text = "Save every";
            this._lblSaveFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblStreamPropertyName
            // 
            this._lblStreamPropertyName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStreamPropertyName.AutoSize = true;
            this._lblStreamPropertyName.Location = new System.Drawing.Point(3, 46);
            this._lblStreamPropertyName.Name = "_lblStreamPropertyName";
            this._lblStreamPropertyName.Size = new System.Drawing.Size(103, 17);
            this._lblStreamPropertyName.TabIndex = 1;
            this._lblStreamPropertyName.Text = "Property Name";
            this._lblStreamPropertyName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblStreamPropertyName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblStreamPropertyName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblSaveFrequenceyPostfix
            // 
            this._lblSaveFrequenceyPostfix.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblSaveFrequenceyPostfix.AutoSize = true;
            this._lblSaveFrequenceyPostfix.Location = new System.Drawing.Point(178, 86);
            this._lblSaveFrequenceyPostfix.Name = "_lblSaveFrequenceyPostfix";
            this._lblSaveFrequenceyPostfix.Size = new System.Drawing.Size(200, 17);
            this._lblSaveFrequenceyPostfix.TabIndex = 14;
            this._lblSaveFrequenceyPostfix.Text = "time steps (zero = never save)";
            this._lblSaveFrequenceyPostfix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxSaveFrequency
            // 
            this._nbxSaveFrequency.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxSaveFrequency.Location = new System.Drawing.Point(112, 84);
            this._nbxSaveFrequency.Name = "_nbxSaveFrequency";
            this._nbxSaveFrequency.Number = 0;
            this._nbxSaveFrequency.Size = new System.Drawing.Size(60, 22);
            this._nbxSaveFrequency.TabIndex = 1;
            this._nbxSaveFrequency.Text = "0";
            this._nbxSaveFrequency.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxSaveFrequency.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxSaveFrequency.Validated += new System.EventHandler(this._nbxSaveFrequency_Validated);
            // 
            // _tbxStreamPropertyName
            // 
            this._tbxStreamPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxStreamPropertyName, 2);
            this._tbxStreamPropertyName.Location = new System.Drawing.Point(112, 44);
            this._tbxStreamPropertyName.Name = "_tbxStreamPropertyName";
            this._tbxStreamPropertyName.Size = new System.Drawing.Size(270, 22);
            this._tbxStreamPropertyName.TabIndex = 0;
            this._tbxStreamPropertyName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._tbxStreamPropertyName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxStreamPropertyName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxStreamPropertyName_Validating);
            this._tbxStreamPropertyName.Validated += new System.EventHandler(this._tbxStreamPropertyName_Validated);
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlp);
            this._tabProps.Location = new System.Drawing.Point(4, 25);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(391, 430);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(399, 459);
            this._tabCtrl.TabIndex = 2;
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
            // PersistStreamPropertyCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "PersistStreamPropertyCtrl";
            this.Size = new System.Drawing.Size(399, 459);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this._tabProps.ResumeLayout(false);
            this._tabCtrl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TextBox _tbxDescribe;
        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblStreamPropertyName;
        private System.Windows.Forms.TabPage _tabProps;
        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TextBox _tbxStreamPropertyName;
        private ValidationToolTip _vtt;
        private StreamSpatialDataGeneratorCtrl _sdgCtrl;
        private System.Windows.Forms.Label _lblSaveFrequency;
        private HexSimGUIUtils.NumIntBox _nbxSaveFrequency;
        private System.Windows.Forms.Label _lblSaveFrequenceyPostfix;
        private System.Windows.Forms.Label _networkLabel;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxNetwork;


    }
}
