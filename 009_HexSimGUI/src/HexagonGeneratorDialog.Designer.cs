namespace HexSimGUI
{
  partial class HexagonGeneratorDialog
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HexagonGeneratorDialog));
      this._mnuMain = new System.Windows.Forms.MenuStrip();
      this._mnuFile = new System.Windows.Forms.ToolStripMenuItem();
      this._mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
      this._mnuView = new System.Windows.Forms.ToolStripMenuItem();
      this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
      this._splMain = new System.Windows.Forms.SplitContainer();
      this._bvc = new SpatialGraphics.BmpViewCtrl();
      this._catCtrl = new HexSimGUIUtils.CategoriesCtrl();
      this._genCtrl = new HexagonGenerateCtrl();
      this._stsMain = new System.Windows.Forms.StatusStrip();
      this._stsLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this._tlsMain = new System.Windows.Forms.ToolStrip();
      this._tlsLblMetersPerPixel = new System.Windows.Forms.ToolStripLabel();
      this._tlsTbxMetersPerPixel = new System.Windows.Forms.ToolStripTextBox();
      this._tlsSep1 = new System.Windows.Forms.ToolStripSeparator();
      this._tlsLblGridPos = new System.Windows.Forms.ToolStripLabel();
      this._tlsLblGpX = new System.Windows.Forms.ToolStripLabel();
      this._tlsTbxGridPosX = new System.Windows.Forms.ToolStripTextBox();
      this._tlsLblGpY = new System.Windows.Forms.ToolStripLabel();
      this._tlsTbxGridPosY = new System.Windows.Forms.ToolStripTextBox();
      this._tlsLblGridShift = new System.Windows.Forms.ToolStripLabel();
      this._tlsTbxGridShift = new System.Windows.Forms.ToolStripTextBox();
      this._tlsSep2 = new System.Windows.Forms.ToolStripSeparator();
      this._tlsBtnGenerate = new System.Windows.Forms.ToolStripButton();
      this._mnuGenerate = new System.Windows.Forms.ToolStripMenuItem();
      this._mnuMain.SuspendLayout();
      this._tlpMain.SuspendLayout();
      this._splMain.Panel1.SuspendLayout();
      this._splMain.Panel2.SuspendLayout();
      this._splMain.SuspendLayout();
      this._stsMain.SuspendLayout();
      this._tlsMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // _mnuMain
      // 
      this._mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuFile,
            this._mnuView,
            this._mnuGenerate});
      this._mnuMain.Location = new System.Drawing.Point(0, 0);
      this._mnuMain.Name = "_mnuMain";
      this._mnuMain.Size = new System.Drawing.Size(640, 24);
      this._mnuMain.TabIndex = 0;
      this._mnuMain.Text = "menuStrip1";
      // 
      // _mnuFile
      // 
      this._mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuOpen});
      this._mnuFile.Name = "_mnuFile";
      this._mnuFile.Size = new System.Drawing.Size(37, 20);
      this._mnuFile.Text = "File";
      this._mnuFile.DropDownOpening += new System.EventHandler(this._mnuFile_DropDownOpening);
      // 
      // _mnuOpen
      // 
      this._mnuOpen.Name = "_mnuOpen";
      this._mnuOpen.Size = new System.Drawing.Size(152, 22);
      this._mnuOpen.Text = "Set Image";
      this._mnuOpen.Click += new System.EventHandler(this._mnuOpen_Click);
      // 
      // _mnuView
      // 
      this._mnuView.Name = "_mnuView";
      this._mnuView.Size = new System.Drawing.Size(44, 20);
      this._mnuView.Text = "View";
      this._mnuView.DropDownOpening += new System.EventHandler(this._mnuView_DropDownOpening);
      // 
      // _tlpMain
      // 
      this._tlpMain.ColumnCount = 1;
      this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpMain.Controls.Add(this._splMain, 0, 1);
      this._tlpMain.Controls.Add(this._genCtrl, 0, 0);
      this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tlpMain.Location = new System.Drawing.Point(0, 51);
      this._tlpMain.Name = "_tlpMain";
      this._tlpMain.RowCount = 2;
      this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpMain.Size = new System.Drawing.Size(640, 473);
      this._tlpMain.TabIndex = 0;
      // 
      // _splMain
      // 
      this._splMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this._splMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this._splMain.Location = new System.Drawing.Point(3, 71);
      this._splMain.Name = "_splMain";
      // 
      // _splMain.Panel1
      // 
      this._splMain.Panel1.Controls.Add(this._bvc);
      // 
      // _splMain.Panel2
      // 
      this._splMain.Panel2.Controls.Add(this._catCtrl);
      this._splMain.Panel2MinSize = 3;
      this._splMain.Size = new System.Drawing.Size(634, 399);
      this._splMain.SplitterDistance = 392;
      this._splMain.SplitterWidth = 6;
      this._splMain.TabIndex = 5;
      // 
      // _bvc
      // 
      this._bvc.Dock = System.Windows.Forms.DockStyle.Fill;
      this._bvc.GridShift = 1D;
      this._bvc.ImageUlc = new System.Drawing.Point(0, 0);
      this._bvc.Location = new System.Drawing.Point(0, 0);
      this._bvc.MetersPerPixel = 1D;
      this._bvc.Name = "_bvc";
      this._bvc.ShiftByHalfScreen = false;
      this._bvc.Size = new System.Drawing.Size(392, 399);
      this._bvc.TabIndex = 0;
      this._bvc.Text = "bmpViewCtrl1";
      // 
      // _catCtrl
      // 
      this._catCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._catCtrl.Location = new System.Drawing.Point(0, 0);
      this._catCtrl.Name = "_catCtrl";
      this._catCtrl.ShowAllCategories = false;
      this._catCtrl.ShowIndices = false;
      this._catCtrl.Size = new System.Drawing.Size(236, 399);
      this._catCtrl.TabIndex = 0;
      // 
      // _genCtrl
      // 
      this._genCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._genCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._genCtrl.Location = new System.Drawing.Point(3, 3);
      this._genCtrl.Name = "_genCtrl";
      this._genCtrl.Size = new System.Drawing.Size(634, 62);
      this._genCtrl.TabIndex = 6;
      this._genCtrl.VisibleChanged += new System.EventHandler(this._genCtrl_VisibleChanged);
      // 
      // _stsMain
      // 
      this._stsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._stsLabel1});
      this._stsMain.Location = new System.Drawing.Point(0, 524);
      this._stsMain.Name = "_stsMain";
      this._stsMain.Size = new System.Drawing.Size(640, 22);
      this._stsMain.TabIndex = 2;
      this._stsMain.Text = "statusStrip1";
      // 
      // _stsLabel1
      // 
      this._stsLabel1.Name = "_stsLabel1";
      this._stsLabel1.Size = new System.Drawing.Size(118, 17);
      this._stsLabel1.Text = "toolStripStatusLabel1";
      // 
      // _tlsMain
      // 
      this._tlsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tlsLblMetersPerPixel,
            this._tlsTbxMetersPerPixel,
            this._tlsSep1,
            this._tlsLblGridPos,
            this._tlsLblGpX,
            this._tlsTbxGridPosX,
            this._tlsLblGpY,
            this._tlsTbxGridPosY,
            this._tlsLblGridShift,
            this._tlsTbxGridShift,
            this._tlsSep2,
            this._tlsBtnGenerate});
      this._tlsMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this._tlsMain.Location = new System.Drawing.Point(0, 24);
      this._tlsMain.Name = "_tlsMain";
      this._tlsMain.Padding = new System.Windows.Forms.Padding(0);
      this._tlsMain.Size = new System.Drawing.Size(640, 27);
      this._tlsMain.TabIndex = 2;
      // 
      // _tlsLblMetersPerPixel
      // 
      this._tlsLblMetersPerPixel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tlsLblMetersPerPixel.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
      this._tlsLblMetersPerPixel.Name = "_tlsLblMetersPerPixel";
      this._tlsLblMetersPerPixel.Size = new System.Drawing.Size(72, 23);
      this._tlsLblMetersPerPixel.Text = "Meters/Pixel";
      this._tlsLblMetersPerPixel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _tlsTbxMetersPerPixel
      // 
      this._tlsTbxMetersPerPixel.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
      this._tlsTbxMetersPerPixel.Name = "_tlsTbxMetersPerPixel";
      this._tlsTbxMetersPerPixel.Size = new System.Drawing.Size(75, 23);
      // Mono lays a hosted text box out at the width of its text: the minimum keeps the designed width.
      this._tlsTbxMetersPerPixel.TextBox.MinimumSize = new System.Drawing.Size(75, 0);
      this._tlsTbxMetersPerPixel.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tlsTbxMetersPerPixel_KeyDown);
      this._tlsTbxMetersPerPixel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TlsTbx_KeyPress);
      this._tlsTbxMetersPerPixel.Validated += new System.EventHandler(this._tlsTbxMetersPerPixel_Validated);
      // 
      // _tlsSep1
      // 
      this._tlsSep1.Name = "_tlsSep1";
      this._tlsSep1.Size = new System.Drawing.Size(6, 27);
      // 
      // _tlsLblGridPos
      // 
      this._tlsLblGridPos.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tlsLblGridPos.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
      this._tlsLblGridPos.Name = "_tlsLblGridPos";
      this._tlsLblGridPos.Size = new System.Drawing.Size(32, 23);
      this._tlsLblGridPos.Text = "Grid:";
      // 
      // _tlsLblGpX
      // 
      this._tlsLblGpX.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tlsLblGpX.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
      this._tlsLblGpX.Name = "_tlsLblGpX";
      this._tlsLblGpX.Size = new System.Drawing.Size(14, 23);
      this._tlsLblGpX.Text = "X";
      // 
      // _tlsTbxGridPosX
      // 
      this._tlsTbxGridPosX.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
      this._tlsTbxGridPosX.Name = "_tlsTbxGridPosX";
      this._tlsTbxGridPosX.Size = new System.Drawing.Size(75, 23);
      this._tlsTbxGridPosX.TextBox.MinimumSize = new System.Drawing.Size(75, 0);
      this._tlsTbxGridPosX.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tlsTbxGridPosX_KeyDown);
      this._tlsTbxGridPosX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TlsTbx_KeyPress);
      this._tlsTbxGridPosX.Validated += new System.EventHandler(this._tlsTbxGridPosX_Validated);
      // 
      // _tlsLblGpY
      // 
      this._tlsLblGpY.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tlsLblGpY.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
      this._tlsLblGpY.Name = "_tlsLblGpY";
      this._tlsLblGpY.Size = new System.Drawing.Size(14, 23);
      this._tlsLblGpY.Text = "Y";
      // 
      // _tlsTbxGridPosY
      // 
      this._tlsTbxGridPosY.Margin = new System.Windows.Forms.Padding(0, 2, 1, 2);
      this._tlsTbxGridPosY.Name = "_tlsTbxGridPosY";
      this._tlsTbxGridPosY.Size = new System.Drawing.Size(75, 23);
      this._tlsTbxGridPosY.TextBox.MinimumSize = new System.Drawing.Size(75, 0);
      this._tlsTbxGridPosY.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tlsTbxGridPosY_KeyDown);
      this._tlsTbxGridPosY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TlsTbx_KeyPress);
      this._tlsTbxGridPosY.Validated += new System.EventHandler(this._tlsTbxGridPosY_Validated);
      // 
      // _tlsLblGridShift
      // 
      this._tlsLblGridShift.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tlsLblGridShift.Margin = new System.Windows.Forms.Padding(1, 2, 0, 2);
      this._tlsLblGridShift.Name = "_tlsLblGridShift";
      this._tlsLblGridShift.Size = new System.Drawing.Size(31, 23);
      this._tlsLblGridShift.Text = "Shift";
      // 
      // _tlsTbxGridShift
      // 
      this._tlsTbxGridShift.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
      this._tlsTbxGridShift.Name = "_tlsTbxGridShift";
      this._tlsTbxGridShift.Size = new System.Drawing.Size(75, 23);
      this._tlsTbxGridShift.TextBox.MinimumSize = new System.Drawing.Size(75, 0);
      this._tlsTbxGridShift.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tlsTbxGridShift_KeyDown);
      this._tlsTbxGridShift.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TlsTbx_KeyPress);
      this._tlsTbxGridShift.Validated += new System.EventHandler(this._tlsTbxGridShift_Validated);
      // 
      // _tlsSep2
      // 
      this._tlsSep2.Name = "_tlsSep2";
      this._tlsSep2.Size = new System.Drawing.Size(6, 27);
      // 
      // _tlsBtnGenerate
      // 
      this._tlsBtnGenerate.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this._tlsBtnGenerate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tlsBtnGenerate.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._tlsBtnGenerate.Margin = new System.Windows.Forms.Padding(1, 2, 0, 2);
      this._tlsBtnGenerate.Name = "_tlsBtnGenerate";
      this._tlsBtnGenerate.Size = new System.Drawing.Size(58, 21);
      this._tlsBtnGenerate.Text = "Generate";
      this._tlsBtnGenerate.ToolTipText = "Generate a new HexMap with the current settings.";
      this._tlsBtnGenerate.Visible = false;
      this._tlsBtnGenerate.Click += new System.EventHandler(this._tlsBtnGenerate_Click);
      // 
      // _mnuGenerate
      // 
      this._mnuGenerate.Name = "_mnuGenerate";
      this._mnuGenerate.Size = new System.Drawing.Size(66, 20);
      this._mnuGenerate.Text = "Generate";
      this._mnuGenerate.DropDownOpening += new System.EventHandler(this._mnuGenerate_DropDownOpening);
      // 
      // HexagonGeneratorDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(640, 546);
      this.Controls.Add(this._tlpMain);
      this.Controls.Add(this._tlsMain);
      this.Controls.Add(this._mnuMain);
      this.Controls.Add(this._stsMain);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MainMenuStrip = this._mnuMain;
      this.Name = "HexagonGeneratorDialog";
      this.Text = "Generate HexMap";
      this._mnuMain.ResumeLayout(false);
      this._mnuMain.PerformLayout();
      this._tlpMain.ResumeLayout(false);
      this._splMain.Panel1.ResumeLayout(false);
      this._splMain.Panel2.ResumeLayout(false);
      this._splMain.ResumeLayout(false);
      this._stsMain.ResumeLayout(false);
      this._stsMain.PerformLayout();
      this._tlsMain.ResumeLayout(false);
      this._tlsMain.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private System.Windows.Forms.MenuStrip _mnuMain;
    private System.Windows.Forms.ToolStripMenuItem _mnuFile;
    private System.Windows.Forms.ToolStripMenuItem _mnuOpen;
    private System.Windows.Forms.TableLayoutPanel _tlpMain;
    private System.Windows.Forms.StatusStrip _stsMain;
    private System.Windows.Forms.ToolStripStatusLabel _stsLabel1;
    private SpatialGraphics.BmpViewCtrl _bvc;
    private System.Windows.Forms.SplitContainer _splMain;
    private HexSimGUIUtils.CategoriesCtrl _catCtrl;
    private System.Windows.Forms.ToolStripMenuItem _mnuView;
    private System.Windows.Forms.ToolStrip _tlsMain;
    private System.Windows.Forms.ToolStripLabel _tlsLblGridPos;
    private System.Windows.Forms.ToolStripLabel _tlsLblGpX;
    private System.Windows.Forms.ToolStripTextBox _tlsTbxGridPosX;
    private System.Windows.Forms.ToolStripLabel _tlsLblGpY;
    private System.Windows.Forms.ToolStripTextBox _tlsTbxGridPosY;
    private System.Windows.Forms.ToolStripTextBox _tlsTbxGridShift;
    private System.Windows.Forms.ToolStripLabel _tlsLblGridShift;
    private System.Windows.Forms.ToolStripTextBox _tlsTbxMetersPerPixel;
    private System.Windows.Forms.ToolStripButton _tlsBtnGenerate;
    private System.Windows.Forms.ToolStripSeparator _tlsSep1;
    private System.Windows.Forms.ToolStripSeparator _tlsSep2;
    private System.Windows.Forms.ToolStripLabel _tlsLblMetersPerPixel;
    private HexagonGenerateCtrl _genCtrl;
    private System.Windows.Forms.ToolStripMenuItem _mnuGenerate;

  }
}
