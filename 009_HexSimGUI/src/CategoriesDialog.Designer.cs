namespace HexSimGUI {
	partial class CategoriesDialog {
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
		private void InitializeComponent()
		{
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoriesDialog));
      this._mnuMain = new System.Windows.Forms.MenuStrip();
      this._mnuData = new System.Windows.Forms.ToolStripMenuItem();
      this._mnuZeroScores = new System.Windows.Forms.ToolStripMenuItem();
      this._mnuFromHexmapSeries = new System.Windows.Forms.ToolStripMenuItem();
      this._mnuRampScores = new System.Windows.Forms.ToolStripMenuItem();
      this._dgv = new HexSimGUIUtils.VtabDataGridVew();
      this.PcatScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.PcatText = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._mnuMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
      this.SuspendLayout();
      // 
      // _mnuMain
      // 
      this._mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuData});
      this._mnuMain.Location = new System.Drawing.Point(0, 0);
      this._mnuMain.Name = "_mnuMain";
      this._mnuMain.Size = new System.Drawing.Size(292, 24);
      this._mnuMain.TabIndex = 0;
      this._mnuMain.Text = "menuStrip1";
      this._mnuMain.MenuActivate += new System.EventHandler(this._mnuMain_MenuActivate);
      // 
      // _mnuData
      // 
      this._mnuData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuZeroScores,
            this._mnuFromHexmapSeries,
            this._mnuRampScores});
      this._mnuData.Name = "_mnuData";
      this._mnuData.Size = new System.Drawing.Size(42, 20);
      this._mnuData.Text = "Data";
      // 
      // _mnuZeroScores
      // 
      this._mnuZeroScores.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._mnuZeroScores.Name = "_mnuZeroScores";
      this._mnuZeroScores.Size = new System.Drawing.Size(238, 22);
      this._mnuZeroScores.Text = "Zero all weight values";
      this._mnuZeroScores.Click += new System.EventHandler(this._mnuZeroScores_Click);
      // 
      // _mnuFromHexmapSeries
      // 
      this._mnuFromHexmapSeries.Name = "_mnuFromHexmapSeries";
      this._mnuFromHexmapSeries.Size = new System.Drawing.Size(238, 22);
      this._mnuFromHexmapSeries.Text = "Get weights from series/step ...";
      // 
      // _mnuRampScores
      // 
      this._mnuRampScores.Name = "_mnuRampScores";
      this._mnuRampScores.Size = new System.Drawing.Size(238, 22);
      this._mnuRampScores.Text = "Ramp Selected Weights";
      this._mnuRampScores.Click += new System.EventHandler(this._mnuRampScores_Click);
      // 
      // _dgv
      // 
      this._dgv.AllowUserToAddRows = false;
      this._dgv.AllowUserToDeleteRows = false;
      this._dgv.AllowUserToResizeColumns = false;
      this._dgv.AllowUserToResizeRows = false;
      this._dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this._dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PcatScore,
            this.PcatText});
      this._dgv.Location = new System.Drawing.Point(0, 24);
      this._dgv.MoveByRowFirst = true;
      this._dgv.Name = "_dgv";
      this._dgv.RowHeadersVisible = false;
      this._dgv.Size = new System.Drawing.Size(292, 242);
      this._dgv.TabIndex = 1;
      this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
      // Mono raises CellValidated before the typed value is committed; CellEndEdit comes after.
      this._dgv.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
      this._dgv.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this._dgv_CellParsing);
      // 
      // PcatScore
      // 
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.PcatScore.DefaultCellStyle = dataGridViewCellStyle1;
      this.PcatScore.HeaderText = "Weight";
      this.PcatScore.MinimumWidth = 50;
      this.PcatScore.Name = "PcatScore";
      this.PcatScore.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.PcatScore.Width = 50;
      // 
      // PcatText
      // 
      this.PcatText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.PcatText.HeaderText = "Title";
      this.PcatText.MinimumWidth = 200;
      this.PcatText.Name = "PcatText";
      this.PcatText.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // CategoriesDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(292, 266);
      this.Controls.Add(this._dgv);
      this.Controls.Add(this._mnuMain);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MainMenuStrip = this._mnuMain;
      this.Name = "CategoriesDialog";
      this.Text = "Categories";
      this._mnuMain.ResumeLayout(false);
      this._mnuMain.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

		}

		#endregion

    private System.Windows.Forms.MenuStrip _mnuMain;
    private System.Windows.Forms.ToolStripMenuItem _mnuData;
    private HexSimGUIUtils.VtabDataGridVew _dgv;
    private System.Windows.Forms.ToolStripMenuItem _mnuZeroScores;
    private System.Windows.Forms.ToolStripMenuItem _mnuFromHexmapSeries;
    private System.Windows.Forms.DataGridViewTextBoxColumn PcatScore;
    private System.Windows.Forms.DataGridViewTextBoxColumn PcatText;
    private System.Windows.Forms.ToolStripMenuItem _mnuRampScores;

	}
}
