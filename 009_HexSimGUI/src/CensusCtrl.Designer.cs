namespace HexSimGUI {
    partial class CensusCtrl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent () {
            this.components = new System.ComponentModel.Container();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._spl = new System.Windows.Forms.SplitContainer();
            this._tlpTraits = new System.Windows.Forms.TableLayoutPanel();
            this._ckbTraits = new HexSimGUIUtils.RestrictedCheckedListBox();
            this._lblTraits = new System.Windows.Forms.Label();
            this._tlpCombos = new System.Windows.Forms.TableLayoutPanel();
            this._lblCombos = new System.Windows.Forms.Label();
            this._rbxCombos = new System.Windows.Forms.RichTextBox();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new LogParametersCtrl();
            this._vtt = new ValidationToolTip(this.components);
            this._tabDescribe.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpMain.SuspendLayout();
            this._spl.Panel1.SuspendLayout();
            this._spl.Panel2.SuspendLayout();
            this._spl.SuspendLayout();
            this._tlpTraits.SuspendLayout();
            this._tlpCombos.SuspendLayout();
            this._tabCtrl.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(392, 294);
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
            this._tbxDescribe.Size = new System.Drawing.Size(386, 288);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpMain);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(392, 294);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpMain
            // 
            this._tlpMain.ColumnCount = 2;
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Controls.Add(this._lblPopulation, 0, 1);
            this._tlpMain.Controls.Add(this._cbxPopulation, 1, 1);
            this._tlpMain.Controls.Add(this._spl, 0, 3);
            this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpMain.Location = new System.Drawing.Point(3, 3);
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 4;
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Size = new System.Drawing.Size(386, 288);
            this._tlpMain.TabIndex = 21;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 15);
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
            this._cbxPopulation.Location = new System.Drawing.Point(66, 11);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(317, 21);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _spl
            // 
            this._tlpMain.SetColumnSpan(this._spl, 2);
            this._spl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spl.Location = new System.Drawing.Point(0, 43);
            this._spl.Margin = new System.Windows.Forms.Padding(0);
            this._spl.Name = "_spl";
            this._spl.Panel1.Controls.Add(this._tlpTraits);
            this._spl.Panel2.Controls.Add(this._tlpCombos);
            this._spl.Size = new System.Drawing.Size(386, 245);
            this._spl.SplitterDistance = 130;
            this._spl.TabIndex = 3;
            // 
            // _tlpTraits
            // 
            this._tlpTraits.ColumnCount = 1;
            this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Controls.Add(this._ckbTraits, 0, 1);
            this._tlpTraits.Controls.Add(this._lblTraits, 0, 0);
            this._tlpTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpTraits.Location = new System.Drawing.Point(0, 0);
            this._tlpTraits.Name = "_tlpTraits";
            this._tlpTraits.RowCount = 2;
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Size = new System.Drawing.Size(130, 245);
            this._tlpTraits.TabIndex = 0;
            // 
            // _ckbTraits
            // 
            this._ckbTraits.CheckOnClick = true;
            this._ckbTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ckbTraits.FormattingEnabled = true;
            this._ckbTraits.IntegralHeight = false;
            this._ckbTraits.Location = new System.Drawing.Point(3, 16);
            this._ckbTraits.Name = "_ckbTraits";
            this._ckbTraits.Size = new System.Drawing.Size(124, 226);
            this._ckbTraits.TabIndex = 1;
            this._ckbTraits.SelectedIndexChanged += new System.EventHandler(this._ckbTraits_SelectedIndexChanged);
            this._ckbTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._ckbTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblTraits
            // 
            this._lblTraits.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraits.AutoSize = true;
            this._lblTraits.Location = new System.Drawing.Point(3, 0);
            this._lblTraits.Name = "_lblTraits";
            this._lblTraits.Size = new System.Drawing.Size(33, 13);
            this._lblTraits.TabIndex = 2;
            this._lblTraits.Text = "Traits";
            this._lblTraits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _tlpCombos
            // 
            this._tlpCombos.ColumnCount = 1;
            this._tlpCombos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Controls.Add(this._lblCombos, 0, 0);
            this._tlpCombos.Controls.Add(this._rbxCombos, 0, 1);
            this._tlpCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpCombos.Location = new System.Drawing.Point(0, 0);
            this._tlpCombos.Name = "_tlpCombos";
            this._tlpCombos.RowCount = 2;
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Size = new System.Drawing.Size(252, 245);
            this._tlpCombos.TabIndex = 1;
            // 
            // _lblCombos
            // 
            this._lblCombos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCombos.AutoSize = true;
            this._lblCombos.Location = new System.Drawing.Point(3, 0);
            this._lblCombos.Name = "_lblCombos";
            this._lblCombos.Size = new System.Drawing.Size(135, 13);
            this._lblCombos.TabIndex = 0;
            this._lblCombos.Text = "Indexed Trait Combinations";
            // 
            // _rbxCombos
            // 
            this._rbxCombos.BackColor = System.Drawing.SystemColors.Window;
            this._rbxCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rbxCombos.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rbxCombos.Location = new System.Drawing.Point(3, 16);
            this._rbxCombos.Name = "_rbxCombos";
            this._rbxCombos.ReadOnly = true;
            this._rbxCombos.Size = new System.Drawing.Size(246, 226);
            this._rbxCombos.TabIndex = 0;
            this._rbxCombos.Text = "";
            this._rbxCombos.WordWrap = false;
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
            this._tabCtrl.Size = new System.Drawing.Size(400, 320);
            this._tabCtrl.TabIndex = 0;
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(392, 294);
            this._tabLogData.TabIndex = 3;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(386, 288);
            this._logParams.TabIndex = 0;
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
            // CensusCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "CensusCtrl";
            this.Size = new System.Drawing.Size(400, 320);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this._tabProps.ResumeLayout(false);
            this._tlpMain.ResumeLayout(false);
            this._tlpMain.PerformLayout();
            this._spl.Panel1.ResumeLayout(false);
            this._spl.Panel2.ResumeLayout(false);
            this._spl.ResumeLayout(false);
            this._tlpTraits.ResumeLayout(false);
            this._tlpTraits.PerformLayout();
            this._tlpCombos.ResumeLayout(false);
            this._tlpCombos.PerformLayout();
            this._tabCtrl.ResumeLayout(false);
            this._tabLogData.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TextBox _tbxDescribe;
        private System.Windows.Forms.TabPage _tabProps;
        private System.Windows.Forms.TableLayoutPanel _tlpMain;
        private System.Windows.Forms.Label _lblPopulation;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TabPage _tabLogData;
        private LogParametersCtrl _logParams;
        private ValidationToolTip _vtt;
        private HexSimGUIUtils.RestrictedCheckedListBox _ckbTraits;
        private System.Windows.Forms.Label _lblTraits;
        private System.Windows.Forms.SplitContainer _spl;
        private System.Windows.Forms.TableLayoutPanel _tlpTraits;
        private System.Windows.Forms.TableLayoutPanel _tlpCombos;
        private System.Windows.Forms.Label _lblCombos;
        private System.Windows.Forms.RichTextBox _rbxCombos;
    }
}
