namespace HexSimGUI {
	partial class GeneticTraitInfo2LociAndAllelesCtrl {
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
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._spl = new System.Windows.Forms.SplitContainer();
			this._tlpLoci = new System.Windows.Forms.TableLayoutPanel();
			this._lblLoci = new System.Windows.Forms.Label();
			this._dgvLoci = new System.Windows.Forms.DataGridView();
			this._tlpAlleles = new System.Windows.Forms.TableLayoutPanel();
			this._lblAlleles = new System.Windows.Forms.Label();
			this._dgvAlleles = new System.Windows.Forms.DataGridView();
			this._ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ctxMenu2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ctxAdd = new System.Windows.Forms.ToolStripMenuItem();
			this._ctxDelete = new System.Windows.Forms.ToolStripMenuItem();
			this._ctxSep1 = new System.Windows.Forms.ToolStripSeparator();
			this._ctxAddAll = new System.Windows.Forms.ToolStripMenuItem();
			this._ctxDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
			this._ctxSep2 = new System.Windows.Forms.ToolStripSeparator();
			this._ctxImport = new System.Windows.Forms.ToolStripMenuItem();
			this._ctxExport = new System.Windows.Forms.ToolStripMenuItem();
			this._ctxImportLoci = new System.Windows.Forms.ToolStripMenuItem();
			this._ctxExportLoci = new System.Windows.Forms.ToolStripMenuItem();
			this._vtt = new ValidationToolTip(this.components);
			this._spl.Panel1.SuspendLayout();
			this._spl.Panel2.SuspendLayout();
			this._spl.SuspendLayout();
			this._tlpLoci.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgvLoci)).BeginInit();
			this._tlpAlleles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgvAlleles)).BeginInit();
			this._ctxMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _spl
			// 
			this._spl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._spl.Location = new System.Drawing.Point(0, 0);
			this._spl.Name = "_spl";
			// 
			// _spl.Panel1
			// 
			this._spl.Panel1.Controls.Add(this._tlpLoci);
			// 
			// _spl.Panel2
			// 
			this._spl.Panel2.Controls.Add(this._tlpAlleles);
			this._spl.Size = new System.Drawing.Size(380, 200);
			this._spl.SplitterDistance = 126;
			this._spl.TabIndex = 0;
			// 
			// _tlpLoci
			// 
			this._tlpLoci.ColumnCount = 1;
			this._tlpLoci.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpLoci.Controls.Add(this._lblLoci, 0, 0);
			this._tlpLoci.Controls.Add(this._dgvLoci, 0, 1);
			this._tlpLoci.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpLoci.Location = new System.Drawing.Point(0, 0);
			this._tlpLoci.Margin = new System.Windows.Forms.Padding(0);
			this._tlpLoci.Name = "_tlpLoci";
			this._tlpLoci.RowCount = 2;
			this._tlpLoci.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpLoci.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpLoci.Size = new System.Drawing.Size(126, 200);
			this._tlpLoci.TabIndex = 0;
			// 
			// _lblLoci
			// 
			this._lblLoci.AutoSize = true;
			this._lblLoci.Location = new System.Drawing.Point(3, 0);
			this._lblLoci.Name = "_lblLoci";
			this._lblLoci.Size = new System.Drawing.Size(27, 13);
			this._lblLoci.TabIndex = 0;
			this._lblLoci.Text = "Loci";
			this._lblLoci.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblLoci.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._lblLoci.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _dgvLoci
			// 
			this._dgvLoci.AllowUserToAddRows = false;
			this._dgvLoci.AllowUserToDeleteRows = false;
			this._dgvLoci.AllowUserToResizeColumns = false;
			this._dgvLoci.AllowUserToResizeRows = false;
			this._dgvLoci.BackgroundColor = System.Drawing.SystemColors.Window;
			this._dgvLoci.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dgvLoci.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dgvLoci.Location = new System.Drawing.Point(0, 13);
			this._dgvLoci.Margin = new System.Windows.Forms.Padding(0);
			this._dgvLoci.Name = "_dgvLoci";
			this._dgvLoci.ReadOnly = true;
			this._dgvLoci.Size = new System.Drawing.Size(126, 187);
			this._dgvLoci.TabIndex = 0;
			this._dgvLoci.CurrentCellChanged += new System.EventHandler(this._dgvLoci_CurrentCellChanged);
			this._dgvLoci.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgvLoci_RowsAdded);
			// 
			// _tlpAlleles
			// 
			this._tlpAlleles.ColumnCount = 1;
			this._tlpAlleles.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpAlleles.Controls.Add(this._lblAlleles, 0, 0);
			this._tlpAlleles.Controls.Add(this._dgvAlleles, 0, 1);
			this._tlpAlleles.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpAlleles.Location = new System.Drawing.Point(0, 0);
			this._tlpAlleles.Margin = new System.Windows.Forms.Padding(0);
			this._tlpAlleles.Name = "_tlpAlleles";
			this._tlpAlleles.RowCount = 2;
			this._tlpAlleles.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpAlleles.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpAlleles.Size = new System.Drawing.Size(250, 200);
			this._tlpAlleles.TabIndex = 0;
			// 
			// _lblAlleles
			// 
			this._lblAlleles.AutoSize = true;
			this._lblAlleles.Location = new System.Drawing.Point(3, 0);
			this._lblAlleles.Name = "_lblAlleles";
			this._lblAlleles.Size = new System.Drawing.Size(86, 13);
			this._lblAlleles.TabIndex = 0;
			this._lblAlleles.Text = "Weighted Alleles";
			this._lblAlleles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblAlleles.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._lblAlleles.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _dgvAlleles
			// 
			this._dgvAlleles.AllowUserToAddRows = false;
			this._dgvAlleles.AllowUserToDeleteRows = false;
			this._dgvAlleles.AllowUserToResizeColumns = false;
			this._dgvAlleles.AllowUserToResizeRows = false;
			this._dgvAlleles.BackgroundColor = System.Drawing.SystemColors.Window;
			this._dgvAlleles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dgvAlleles.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dgvAlleles.Location = new System.Drawing.Point(0, 13);
			this._dgvAlleles.Margin = new System.Windows.Forms.Padding(0);
			this._dgvAlleles.Name = "_dgvAlleles";
			this._dgvAlleles.Size = new System.Drawing.Size(250, 187);
			this._dgvAlleles.TabIndex = 0;
			this._dgvAlleles.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgvAlleles_CellMouseDown);
			this._dgvAlleles.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvAlleles_CellValidated);
			this._dgvAlleles.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._dgvAlleles_CellValidating);
			this._dgvAlleles.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._dgvAlleles_DataError);
			this._dgvAlleles.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgvAlleles_RowsAdded);
			// 
			// _ctxMenu
			// 
			this._ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxAdd,
            this._ctxDelete,
            this._ctxSep1,
            this._ctxAddAll,
            this._ctxDeleteAll,
            this._ctxSep2,
            this._ctxImport,
            this._ctxExport});
			this._ctxMenu.Name = "_ctxMenu";
			this._ctxMenu.Size = new System.Drawing.Size(164, 170);
			this._ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ctxMenu_Opening);
			// 
			// _ctxMenu2
			// 
			this._ctxMenu2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxImportLoci,
            this._ctxExportLoci});
			this._ctxMenu2.Name = "_ctxMenu2";
			this._ctxMenu2.Size = new System.Drawing.Size(164, 170);
			// 
			// _ctxAdd
			// 
			this._ctxAdd.Name = "_ctxAdd";
			this._ctxAdd.Size = new System.Drawing.Size(163, 22);
			this._ctxAdd.Text = "Add an Allele";
			this._ctxAdd.Click += new System.EventHandler(this._ctxAdd_Click);
			// 
			// _ctxDelete
			// 
			this._ctxDelete.Name = "_ctxDelete";
			this._ctxDelete.Size = new System.Drawing.Size(163, 22);
			this._ctxDelete.Text = "Delete Allele";
			this._ctxDelete.Click += new System.EventHandler(this._ctxDelete_Click);
			// 
			// _ctxSep1
			// 
			this._ctxSep1.Name = "_ctxSep1";
			this._ctxSep1.Size = new System.Drawing.Size(160, 6);
			// 
			// _ctxAddAll
			// 
			this._ctxAddAll.Name = "_ctxAddAll";
			this._ctxAddAll.Size = new System.Drawing.Size(163, 22);
			this._ctxAddAll.Text = "Add All Alleles";
			this._ctxAddAll.Click += new System.EventHandler(this._ctxAddAll_Click);
			// 
			// _ctxDeleteAll
			// 
			this._ctxDeleteAll.Name = "_ctxDeleteAll";
			this._ctxDeleteAll.Size = new System.Drawing.Size(163, 22);
			this._ctxDeleteAll.Text = "Delete All Alleles";
			this._ctxDeleteAll.Click += new System.EventHandler(this._ctxDeleteAll_Click);
			// 
			// _ctxSep2
			// 
			this._ctxSep2.Name = "_ctxSep2";
			this._ctxSep2.Size = new System.Drawing.Size(160, 6);
			// 
			// _ctxImport
			// 
			this._ctxImport.Name = "_ctxImport";
			this._ctxImport.Size = new System.Drawing.Size(163, 22);
			this._ctxImport.Text = "Import Alleles";
			this._ctxImport.Click += new System.EventHandler(this._ctxImport_Click);
			// 
			// _ctxExport
			// 
			this._ctxExport.Name = "_ctxExport";
			this._ctxExport.Size = new System.Drawing.Size(163, 22);
			this._ctxExport.Text = "Export Alleles";
			this._ctxExport.Click += new System.EventHandler(this._ctxExport_Click);
			// 
			// _ctxExportLoci
			// 
			this._ctxExportLoci.Name = "_ctxExportLoci";
			this._ctxExportLoci.Size = new System.Drawing.Size(163, 22);
			this._ctxExportLoci.Text = "Export Loci";
			this._ctxExportLoci.Click += new System.EventHandler(this._ctxExportLoci_Click);
			// 
			// _ctxImportLoci
			// 
			this._ctxImportLoci.Name = "_ctxImportLoci";
			this._ctxImportLoci.Size = new System.Drawing.Size(163, 22);
			this._ctxImportLoci.Text = "Import Loci";
			this._ctxImportLoci.Click += new System.EventHandler(this._ctxImportLoci_Click);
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
			// GeneticTraitInfo2LociAndAllelesCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._spl);
			this.Name = "GeneticTraitInfo2LociAndAllelesCtrl";
			this.Size = new System.Drawing.Size(380, 200);
			this._spl.Panel1.ResumeLayout(false);
			this._spl.Panel2.ResumeLayout(false);
			this._spl.ResumeLayout(false);
			this._tlpLoci.ResumeLayout(false);
			this._tlpLoci.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgvLoci)).EndInit();
			this._tlpAlleles.ResumeLayout(false);
			this._tlpAlleles.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgvAlleles)).EndInit();
			this._ctxMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer _spl;
		private System.Windows.Forms.TableLayoutPanel _tlpLoci;
		private System.Windows.Forms.Label _lblLoci;
		private System.Windows.Forms.TableLayoutPanel _tlpAlleles;
		private System.Windows.Forms.Label _lblAlleles;
		private System.Windows.Forms.DataGridView _dgvLoci;
		private System.Windows.Forms.DataGridView _dgvAlleles;
		private System.Windows.Forms.ContextMenuStrip _ctxMenu;
		private System.Windows.Forms.ToolStripMenuItem _ctxAdd;
		private System.Windows.Forms.ToolStripMenuItem _ctxDelete;
		private System.Windows.Forms.ToolStripMenuItem _ctxImport;
		private System.Windows.Forms.ToolStripMenuItem _ctxExport;
		private ValidationToolTip _vtt;
		private System.Windows.Forms.ToolStripSeparator _ctxSep1;
		private System.Windows.Forms.ToolStripMenuItem _ctxAddAll;
		private System.Windows.Forms.ToolStripMenuItem _ctxDeleteAll;
		private System.Windows.Forms.ToolStripSeparator _ctxSep2;
		private System.Windows.Forms.ContextMenuStrip _ctxMenu2;
		private System.Windows.Forms.ToolStripMenuItem _ctxImportLoci;
		private System.Windows.Forms.ToolStripMenuItem _ctxExportLoci;
	}
}
