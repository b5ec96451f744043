namespace HexSimGUI
{
    partial class ResourceTargetsCtrl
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
            this._lblTraits = new System.Windows.Forms.Label();
            this._lblCombos = new System.Windows.Forms.Label();
            this._ckbTraits = new HexSimGUIUtils.RestrictedCheckedListBox();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._lblTitle = new System.Windows.Forms.Label();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this._tlp.Controls.Add(this._lblTraits, 0, 1);
            this._tlp.Controls.Add(this._lblCombos, 2, 1);
            this._tlp.Controls.Add(this._ckbTraits, 0, 2);
            this._tlp.Controls.Add(this._dgv, 2, 2);
            this._tlp.Controls.Add(this._lblTitle, 0, 0);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 3;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Size = new System.Drawing.Size(350, 200);
            this._tlp.TabIndex = 0;
            // 
            // _lblTraits
            // 
            this._lblTraits.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraits.AutoSize = true;
            this._lblTraits.Location = new System.Drawing.Point(3, 20);
            this._lblTraits.Name = "_lblTraits";
            this._lblTraits.Size = new System.Drawing.Size(33, 13);
            this._lblTraits.TabIndex = 0;
            this._lblTraits.Text = "Traits";
            // 
            // _lblCombos
            // 
            this._lblCombos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCombos.AutoSize = true;
            this._lblCombos.Location = new System.Drawing.Point(113, 20);
            this._lblCombos.Name = "_lblCombos";
            this._lblCombos.Size = new System.Drawing.Size(94, 13);
            this._lblCombos.TabIndex = 1;
            this._lblCombos.Text = "Trait Combinations";
            // 
            // _ckbTraits
            // 
            this._ckbTraits.CheckOnClick = true;
            this._ckbTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ckbTraits.FormattingEnabled = true;
            this._ckbTraits.IntegralHeight = false;
            this._ckbTraits.Location = new System.Drawing.Point(3, 36);
            this._ckbTraits.Name = "_ckbTraits";
            this._ckbTraits.Size = new System.Drawing.Size(96, 161);
            this._ckbTraits.TabIndex = 0;
            this._ckbTraits.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._ckbTraits_MouseDoubleClick);
            this._ckbTraits.SelectedIndexChanged += new System.EventHandler(this._ckbTraits_SelectedIndexChanged);
            this._ckbTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._ckbTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(113, 36);
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersVisible = false;
            this._dgv.Size = new System.Drawing.Size(234, 161);
            this._dgv.TabIndex = 1;
            this._dgv.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this._dgv_CellParsing);
            this._dgv.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._dgv_DataError);
            this._dgv.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblTitle
            // 
            this._lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lblTitle.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblTitle, 3);
            this._lblTitle.Location = new System.Drawing.Point(3, 3);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(344, 13);
            this._lblTitle.TabIndex = 4;
            this._lblTitle.Text = "Control Title";
            this._lblTitle.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblTitle.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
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
            // ResourceTargetsCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "ResourceTargetsCtrl";
            this.Size = new System.Drawing.Size(350, 200);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblTraits;
        private System.Windows.Forms.Label _lblCombos;
        private HexSimGUIUtils.RestrictedCheckedListBox _ckbTraits;
        private System.Windows.Forms.DataGridView _dgv;
        private System.Windows.Forms.Label _lblTitle;
        private ValidationToolTip _vtt;
    }
}
