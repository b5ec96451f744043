namespace HexSimGUIUtils
{
	partial class ScoresSourceDialog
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
			if ( disposing && ( components != null ) )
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScoresSourceDialog));
			this._tlpScores = new System.Windows.Forms.TableLayoutPanel();
			this._btnBrowse = new System.Windows.Forms.Button();
			this._chkHasHeaderRow = new System.Windows.Forms.CheckBox();
			this._chkHasHexIdColumn = new System.Windows.Forms.CheckBox();
			this._lblScoresColumn = new System.Windows.Forms.Label();
			this._nudScoresColumn = new System.Windows.Forms.NumericUpDown();
			this._tbxFileName = new System.Windows.Forms.TextBox();
			this._lblColumnCount = new System.Windows.Forms.Label();
			this._tbxColumnName = new System.Windows.Forms.TextBox();
			this._lblScores = new System.Windows.Forms.Label();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this._tlpGeometry = new System.Windows.Forms.TableLayoutPanel();
			this._lblRows = new System.Windows.Forms.Label();
			this._lblColumns = new System.Windows.Forms.Label();
			this._lblHectares = new System.Windows.Forms.Label();
			this._lblWidthGeometry = new System.Windows.Forms.Label();
			this._rbnNarrow = new System.Windows.Forms.RadioButton();
			this._rbnWide = new System.Windows.Forms.RadioButton();
			this._lblGeometry = new System.Windows.Forms.Label();
			this._nbxCols = new NumIntBox();
			this._nbxHectares = new NumDoubleBox();
			this._nbxRows = new NumIntBox();
			this._tlpScores.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudScoresColumn)).BeginInit();
			this._tlpMain.SuspendLayout();
			this._tlpGeometry.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tlpScores
			// 
			this._tlpScores.ColumnCount = 3;
			this._tlpMain.SetColumnSpan(this._tlpScores, 2);
			this._tlpScores.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpScores.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpScores.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpScores.Controls.Add(this._btnBrowse, 0, 3);
			this._tlpScores.Controls.Add(this._chkHasHeaderRow, 0, 5);
			this._tlpScores.Controls.Add(this._chkHasHexIdColumn, 0, 6);
			this._tlpScores.Controls.Add(this._lblScoresColumn, 0, 8);
			this._tlpScores.Controls.Add(this._nudScoresColumn, 1, 8);
			this._tlpScores.Controls.Add(this._tbxFileName, 1, 3);
			this._tlpScores.Controls.Add(this._lblColumnCount, 0, 10);
			this._tlpScores.Controls.Add(this._tbxColumnName, 2, 8);
			this._tlpScores.Controls.Add(this._lblScores, 0, 1);
			this._tlpScores.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpScores.Location = new System.Drawing.Point(3, 3);
			this._tlpScores.Name = "_tlpScores";
			this._tlpScores.RowCount = 12;
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpScores.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpScores.Size = new System.Drawing.Size(446, 177);
			this._tlpScores.TabIndex = 0;
			// 
			// _btnBrowse
			// 
			this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnBrowse.AutoSize = true;
			this._btnBrowse.Location = new System.Drawing.Point(3, 30);
			this._btnBrowse.Name = "_btnBrowse";
			this._btnBrowse.Size = new System.Drawing.Size(104, 23);
			this._btnBrowse.TabIndex = 1;
			this._btnBrowse.Text = "Set Data Source";
			this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
			// 
			// _chkHasHeaderRow
			// 
			this._chkHasHeaderRow.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._chkHasHeaderRow.AutoSize = true;
			this._tlpScores.SetColumnSpan(this._chkHasHeaderRow, 3);
			this._chkHasHeaderRow.Location = new System.Drawing.Point(3, 71);
			this._chkHasHeaderRow.Name = "_chkHasHeaderRow";
			this._chkHasHeaderRow.Size = new System.Drawing.Size(146, 17);
			this._chkHasHeaderRow.TabIndex = 2;
			this._chkHasHeaderRow.Text = "Ignore first row in data file";
			// 
			// _chkHasHexIdColumn
			// 
			this._chkHasHexIdColumn.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._chkHasHexIdColumn.AutoSize = true;
			this._tlpScores.SetColumnSpan(this._chkHasHexIdColumn, 3);
			this._chkHasHexIdColumn.Location = new System.Drawing.Point(3, 94);
			this._chkHasHexIdColumn.Name = "_chkHasHexIdColumn";
			this._chkHasHexIdColumn.Size = new System.Drawing.Size(229, 17);
			this._chkHasHexIdColumn.TabIndex = 3;
			this._chkHasHexIdColumn.Text = "First data column contains hexagon indices";
			this._chkHasHexIdColumn.CheckedChanged += new System.EventHandler(this._chkHasHexIdColumn_CheckedChanged);
			// 
			// _lblScoresColumn
			// 
			this._lblScoresColumn.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblScoresColumn.AutoSize = true;
			this._lblScoresColumn.Location = new System.Drawing.Point(3, 132);
			this._lblScoresColumn.Name = "_lblScoresColumn";
			this._lblScoresColumn.Size = new System.Drawing.Size(124, 13);
			this._lblScoresColumn.TabIndex = 10;
			this._lblScoresColumn.Text = "Hexagon Scores Column";
			// 
			// _nudScoresColumn
			// 
			this._nudScoresColumn.Location = new System.Drawing.Point(133, 129);
			this._nudScoresColumn.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this._nudScoresColumn.Name = "_nudScoresColumn";
			this._nudScoresColumn.Size = new System.Drawing.Size(68, 20);
			this._nudScoresColumn.TabIndex = 4;
			this._nudScoresColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._nudScoresColumn.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this._nudScoresColumn.ValueChanged += new System.EventHandler(this._nudScoresColumn_ValueChanged);
			// 
			// _tbxFileName
			// 
			this._tbxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlpScores.SetColumnSpan(this._tbxFileName, 2);
			this._tbxFileName.Location = new System.Drawing.Point(133, 31);
			this._tbxFileName.Name = "_tbxFileName";
			this._tbxFileName.ReadOnly = true;
			this._tbxFileName.Size = new System.Drawing.Size(310, 20);
			this._tbxFileName.TabIndex = 4;
			this._tbxFileName.TabStop = false;
			// 
			// _lblColumnCount
			// 
			this._lblColumnCount.AutoSize = true;
			this._tlpScores.SetColumnSpan(this._lblColumnCount, 2);
			this._lblColumnCount.Location = new System.Drawing.Point(3, 156);
			this._lblColumnCount.Name = "_lblColumnCount";
			this._lblColumnCount.Size = new System.Drawing.Size(124, 13);
			this._lblColumnCount.TabIndex = 11;
			this._lblColumnCount.Text = "( #of Available Columns )";
			this._lblColumnCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbxColumnName
			// 
			this._tbxColumnName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tbxColumnName.Location = new System.Drawing.Point(204, 129);
			this._tbxColumnName.Name = "_tbxColumnName";
			this._tbxColumnName.ReadOnly = true;
			this._tbxColumnName.Size = new System.Drawing.Size(239, 20);
			this._tbxColumnName.TabIndex = 12;
			this._tbxColumnName.TabStop = false;
			// 
			// _lblScores
			// 
			this._lblScores.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._lblScores.AutoSize = true;
			this._lblScores.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this._tlpScores.SetColumnSpan(this._lblScores, 3);
			this._lblScores.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblScores.Location = new System.Drawing.Point(0, 4);
			this._lblScores.Margin = new System.Windows.Forms.Padding(0);
			this._lblScores.Name = "_lblScores";
			this._lblScores.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this._lblScores.Size = new System.Drawing.Size(446, 19);
			this._lblScores.TabIndex = 0;
			this._lblScores.Text = "Scores Data Source";
			this._lblScores.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(374, 328);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnOK.AutoSize = true;
			this._btnOK.Location = new System.Drawing.Point(3, 328);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _tlpMain
			// 
			this._tlpMain.ColumnCount = 2;
			this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tlpMain.Controls.Add(this._btnOK, 0, 4);
			this._tlpMain.Controls.Add(this._btnCancel, 1, 4);
			this._tlpMain.Controls.Add(this._tlpScores, 0, 0);
			this._tlpMain.Controls.Add(this._tlpGeometry, 0, 2);
			this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpMain.Location = new System.Drawing.Point(0, 0);
			this._tlpMain.Name = "_tlpMain";
			this._tlpMain.RowCount = 5;
			this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpMain.Size = new System.Drawing.Size(452, 354);
			this._tlpMain.TabIndex = 6;
			// 
			// _tlpGeometry
			// 
			this._tlpGeometry.ColumnCount = 5;
			this._tlpMain.SetColumnSpan(this._tlpGeometry, 2);
			this._tlpGeometry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpGeometry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpGeometry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
			this._tlpGeometry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpGeometry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpGeometry.Controls.Add(this._lblRows, 0, 3);
			this._tlpGeometry.Controls.Add(this._nbxCols, 1, 4);
			this._tlpGeometry.Controls.Add(this._nbxHectares, 1, 5);
			this._tlpGeometry.Controls.Add(this._nbxRows, 1, 3);
			this._tlpGeometry.Controls.Add(this._lblColumns, 0, 4);
			this._tlpGeometry.Controls.Add(this._lblHectares, 0, 5);
			this._tlpGeometry.Controls.Add(this._lblWidthGeometry, 3, 3);
			this._tlpGeometry.Controls.Add(this._rbnNarrow, 3, 4);
			this._tlpGeometry.Controls.Add(this._rbnWide, 3, 5);
			this._tlpGeometry.Controls.Add(this._lblGeometry, 0, 1);
			this._tlpGeometry.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpGeometry.Location = new System.Drawing.Point(3, 194);
			this._tlpGeometry.Name = "_tlpGeometry";
			this._tlpGeometry.RowCount = 7;
			this._tlpGeometry.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this._tlpGeometry.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpGeometry.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this._tlpGeometry.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpGeometry.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpGeometry.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpGeometry.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpGeometry.Size = new System.Drawing.Size(446, 114);
			this._tlpGeometry.TabIndex = 0;
			// 
			// _lblRows
			// 
			this._lblRows.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblRows.AutoSize = true;
			this._lblRows.Location = new System.Drawing.Point(3, 33);
			this._lblRows.Name = "_lblRows";
			this._lblRows.Size = new System.Drawing.Size(88, 13);
			this._lblRows.TabIndex = 2;
			this._lblRows.Text = "Number Of Rows";
			// 
			// _lblColumns
			// 
			this._lblColumns.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblColumns.AutoSize = true;
			this._lblColumns.Location = new System.Drawing.Point(3, 59);
			this._lblColumns.Name = "_lblColumns";
			this._lblColumns.Size = new System.Drawing.Size(99, 13);
			this._lblColumns.TabIndex = 3;
			this._lblColumns.Text = "Hexagons Per Row";
			// 
			// _lblHectares
			// 
			this._lblHectares.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblHectares.AutoSize = true;
			this._lblHectares.Location = new System.Drawing.Point(3, 85);
			this._lblHectares.Name = "_lblHectares";
			this._lblHectares.Size = new System.Drawing.Size(131, 13);
			this._lblHectares.TabIndex = 6;
			this._lblHectares.Text = "Hexagon Area ( hectares )";
			// 
			// _lblWidthGeometry
			// 
			this._lblWidthGeometry.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblWidthGeometry.AutoSize = true;
			this._lblWidthGeometry.Location = new System.Drawing.Point(288, 33);
			this._lblWidthGeometry.Name = "_lblWidthGeometry";
			this._lblWidthGeometry.Size = new System.Drawing.Size(52, 13);
			this._lblWidthGeometry.TabIndex = 7;
			this._lblWidthGeometry.Text = "Geometry";
			// 
			// _rbnNarrow
			// 
			this._rbnNarrow.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._rbnNarrow.AutoSize = true;
			this._rbnNarrow.Location = new System.Drawing.Point(288, 57);
			this._rbnNarrow.Name = "_rbnNarrow";
			this._rbnNarrow.Size = new System.Drawing.Size(59, 17);
			this._rbnNarrow.TabIndex = 3;
			this._rbnNarrow.TabStop = true;
			this._rbnNarrow.Text = "Narrow";
			this._rbnNarrow.UseVisualStyleBackColor = true;
			this._rbnNarrow.Click += new System.EventHandler(this._rbnNarrow_Click);
			// 
			// _rbnWide
			// 
			this._rbnWide.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._rbnWide.AutoSize = true;
			this._rbnWide.Location = new System.Drawing.Point(288, 83);
			this._rbnWide.Name = "_rbnWide";
			this._rbnWide.Size = new System.Drawing.Size(50, 17);
			this._rbnWide.TabIndex = 4;
			this._rbnWide.TabStop = true;
			this._rbnWide.Text = "Wide";
			this._rbnWide.UseVisualStyleBackColor = true;
			this._rbnWide.Click += new System.EventHandler(this._rbnWide_Click);
			// 
			// _lblGeometry
			// 
			this._lblGeometry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._lblGeometry.AutoSize = true;
			this._lblGeometry.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this._tlpGeometry.SetColumnSpan(this._lblGeometry, 5);
			this._lblGeometry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblGeometry.Location = new System.Drawing.Point(0, 4);
			this._lblGeometry.Margin = new System.Windows.Forms.Padding(0);
			this._lblGeometry.Name = "_lblGeometry";
			this._lblGeometry.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this._lblGeometry.Size = new System.Drawing.Size(446, 19);
			this._lblGeometry.TabIndex = 0;
			this._lblGeometry.Text = "Grid Configuration";
			this._lblGeometry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxCols
			// 
			this._nbxCols.Location = new System.Drawing.Point(140, 56);
			this._nbxCols.Name = "_nbxCols";
			this._nbxCols.Number = 0;
			this._nbxCols.Size = new System.Drawing.Size(100, 20);
			this._nbxCols.TabIndex = 1;
			this._nbxCols.Text = "0";
			this._nbxCols.Validated += new System.EventHandler(this._nbxCols_Validated);
			// 
			// _nbxHectares
			// 
			this._nbxHectares.AutoFormat = false;
			this._nbxHectares.Decimals = 4;
			this._nbxHectares.Location = new System.Drawing.Point(140, 82);
			this._nbxHectares.Name = "_nbxHectares";
			this._nbxHectares.Number = 0D;
			this._nbxHectares.Size = new System.Drawing.Size(100, 20);
			this._nbxHectares.TabIndex = 2;
			this._nbxHectares.Text = "0.0000";
			this._nbxHectares.Validated += new System.EventHandler(this._nbxHectares_Validated);
			// 
			// _nbxRows
			// 
			this._nbxRows.Location = new System.Drawing.Point(140, 30);
			this._nbxRows.Name = "_nbxRows";
			this._nbxRows.Number = 0;
			this._nbxRows.Size = new System.Drawing.Size(100, 20);
			this._nbxRows.TabIndex = 0;
			this._nbxRows.Text = "0";
			this._nbxRows.Validated += new System.EventHandler(this._nbxRows_Validated);
			// 
			// ScoresSourceDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(452, 354);
			this.Controls.Add(this._tlpMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ScoresSourceDialog";
			this.Text = "Define Scores Data Source";
			this._tlpScores.ResumeLayout(false);
			this._tlpScores.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudScoresColumn)).EndInit();
			this._tlpMain.ResumeLayout(false);
			this._tlpMain.PerformLayout();
			this._tlpGeometry.ResumeLayout(false);
			this._tlpGeometry.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _tlpScores;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.TextBox _tbxFileName;
		private System.Windows.Forms.CheckBox _chkHasHeaderRow;
		private System.Windows.Forms.CheckBox _chkHasHexIdColumn;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Label _lblScoresColumn;
		private System.Windows.Forms.NumericUpDown _nudScoresColumn;
		private System.Windows.Forms.Label _lblColumnCount;
		private System.Windows.Forms.TextBox _tbxColumnName;
		private System.Windows.Forms.TableLayoutPanel _tlpMain;
		private System.Windows.Forms.TableLayoutPanel _tlpGeometry;
		private System.Windows.Forms.Label _lblScores;
		private System.Windows.Forms.Label _lblGeometry;
		private NumIntBox _nbxRows;
		private System.Windows.Forms.Label _lblRows;
		private System.Windows.Forms.Label _lblColumns;
		private NumIntBox _nbxCols;
		private NumDoubleBox _nbxHectares;
		private System.Windows.Forms.Label _lblHectares;
		private System.Windows.Forms.Label _lblWidthGeometry;
		private System.Windows.Forms.RadioButton _rbnNarrow;
		private System.Windows.Forms.RadioButton _rbnWide;
	}
}
