namespace HexSimGUI {
    partial class CreateNetworkWorkspaceDialog
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateNetworkWorkspaceDialog));
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblStreamNetwork = new System.Windows.Forms.Label();
            this._txbNetwork = new System.Windows.Forms.TextBox();
            this._btnBrowseNetwork = new System.Windows.Forms.Button();
            this._lblDirectory = new System.Windows.Forms.Label();
            this._lblName = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._txbDirectory = new System.Windows.Forms.TextBox();
            this._lblArea = new System.Windows.Forms.Label();
            this._txbName = new System.Windows.Forms.TextBox();
            this._nbxHectares = new HexSimGUIUtils.NumDoubleBox();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._nbxCols = new HexSimGUIUtils.NumIntBox();
            this._nbxRows = new HexSimGUIUtils.NumIntBox();
            this._lblColumns = new System.Windows.Forms.Label();
            this._lblRows = new System.Windows.Forms.Label();
            this._lglGridConfiguration = new System.Windows.Forms.Label();
            this._btnGridHexDimensions = new System.Windows.Forms.Button();
            this._btnGridMeters = new System.Windows.Forms.Button();
            this._lblWidth = new System.Windows.Forms.Label();
            this._nbxWidth = new HexSimGUIUtils.NumDoubleBox();
            this._rbnNarrow = new System.Windows.Forms.RadioButton();
            this._rbnWide = new System.Windows.Forms.RadioButton();
            this._pnlNarrow = new System.Windows.Forms.Panel();
            this._pnlWide = new System.Windows.Forms.Panel();
            this._lblHexCount = new System.Windows.Forms.Label();
            this._nbxHexCount = new HexSimGUIUtils.NumLongBox();
            this._nbxGridHeight = new HexSimGUIUtils.NumDoubleBox();
            this._nbxGridWidth = new HexSimGUIUtils.NumDoubleBox();
            this._lblGridHeight = new System.Windows.Forms.Label();
            this._lblGridWidth = new System.Windows.Forms.Label();
            this._lblGridDimensions = new System.Windows.Forms.Label();
            this._vtt = new ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 5;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._lblStreamNetwork, 0, 7);
            this._tlp.Controls.Add(this._txbNetwork, 0, 8);
            this._tlp.Controls.Add(this._btnBrowseNetwork, 4, 7);
            this._tlp.Controls.Add(this._lblDirectory, 0, 1);
            this._tlp.Controls.Add(this._lblName, 0, 4);
            this._tlp.Controls.Add(this._btnOK, 0, 22);
            this._tlp.Controls.Add(this._btnCancel, 4, 22);
            this._tlp.Controls.Add(this._txbDirectory, 0, 2);
            this._tlp.Controls.Add(this._lblArea, 0, 10);
            this._tlp.Controls.Add(this._txbName, 0, 5);
            this._tlp.Controls.Add(this._nbxHectares, 1, 10);
            this._tlp.Controls.Add(this._btnBrowse, 4, 1);
            this._tlp.Controls.Add(this._nbxCols, 1, 15);
            this._tlp.Controls.Add(this._nbxRows, 1, 14);
            this._tlp.Controls.Add(this._lblColumns, 0, 15);
            this._tlp.Controls.Add(this._lblRows, 0, 14);
            this._tlp.Controls.Add(this._lglGridConfiguration, 0, 13);
            this._tlp.Controls.Add(this._btnGridHexDimensions, 1, 13);
            this._tlp.Controls.Add(this._btnGridMeters, 4, 13);
            this._tlp.Controls.Add(this._lblWidth, 0, 11);
            this._tlp.Controls.Add(this._nbxWidth, 1, 11);
            this._tlp.Controls.Add(this._rbnNarrow, 0, 18);
            this._tlp.Controls.Add(this._rbnWide, 1, 18);
            this._tlp.Controls.Add(this._pnlNarrow, 0, 19);
            this._tlp.Controls.Add(this._pnlWide, 1, 19);
            this._tlp.Controls.Add(this._lblHexCount, 0, 16);
            this._tlp.Controls.Add(this._nbxHexCount, 1, 16);
            this._tlp.Controls.Add(this._nbxGridHeight, 4, 14);
            this._tlp.Controls.Add(this._nbxGridWidth, 4, 15);
            this._tlp.Controls.Add(this._lblGridHeight, 3, 14);
            this._tlp.Controls.Add(this._lblGridWidth, 3, 15);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 23;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlp.Size = new System.Drawing.Size(549, 633);
            this._tlp.TabIndex = 0;
            // 
            // _lblStreamNetwork
            // 
            this._lblStreamNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblStreamNetwork.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblStreamNetwork, 2);
            this._lblStreamNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblStreamNetwork.Location = new System.Drawing.Point(3, 156);
            this._lblStreamNetwork.Name = "_lblStreamNetwork";
            this._lblStreamNetwork.Size = new System.Drawing.Size(122, 17);
            this._lblStreamNetwork.TabIndex = 29;
            this._lblStreamNetwork.Text = "Stream Network";
            this._lblStreamNetwork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txbNetwork
            // 
            this._txbNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._txbNetwork, 5);
            this._txbNetwork.Location = new System.Drawing.Point(3, 175);
            this._txbNetwork.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._txbNetwork.Name = "_txbNetwork";
            this._txbNetwork.Size = new System.Drawing.Size(543, 22);
            this._txbNetwork.TabIndex = 4;
            this._txbNetwork.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._txbNetwork.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._txbNetwork.Validated += new System.EventHandler(this._txbNetwork_Validated);
            // 
            // _btnBrowseNetwork
            // 
            this._btnBrowseNetwork.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnBrowseNetwork.AutoSize = true;
            this._btnBrowseNetwork.Location = new System.Drawing.Point(466, 138);
            this._btnBrowseNetwork.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnBrowseNetwork.Name = "_btnBrowseNetwork";
            this._btnBrowseNetwork.Size = new System.Drawing.Size(80, 33);
            this._btnBrowseNetwork.TabIndex = 3;
            this._btnBrowseNetwork.Text = "Browse";
            this._btnBrowseNetwork.UseVisualStyleBackColor = true;
            this._btnBrowseNetwork.Click += new System.EventHandler(this._btnBrowseNetwork_Click);
            // 
            // _lblDirectory
            // 
            this._lblDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblDirectory.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblDirectory, 2);
            this._lblDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDirectory.Location = new System.Drawing.Point(3, 30);
            this._lblDirectory.Name = "_lblDirectory";
            this._lblDirectory.Size = new System.Drawing.Size(194, 17);
            this._lblDirectory.TabIndex = 0;
            this._lblDirectory.Text = "New Workspace Directory";
            this._lblDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblDirectory.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblDirectory.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblName
            // 
            this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblName.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblName, 2);
            this._lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblName.Location = new System.Drawing.Point(3, 83);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(169, 17);
            this._lblName.TabIndex = 9;
            this._lblName.Text = "New Workspace Name";
            this._lblName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnOK.AutoSize = true;
            this._btnOK.Location = new System.Drawing.Point(3, 605);
            this._btnOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(80, 26);
            this._btnOK.TabIndex = 9;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.AutoSize = true;
            this._btnCancel.Location = new System.Drawing.Point(466, 605);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(80, 26);
            this._btnCancel.TabIndex = 10;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _txbDirectory
            // 
            this._txbDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._txbDirectory, 5);
            this._txbDirectory.Location = new System.Drawing.Point(3, 49);
            this._txbDirectory.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._txbDirectory.Name = "_txbDirectory";
            this._txbDirectory.Size = new System.Drawing.Size(543, 22);
            this._txbDirectory.TabIndex = 0;
            this._txbDirectory.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._txbDirectory.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._txbDirectory.Validated += new System.EventHandler(this._txbDirectory_Validated);
            // 
            // _lblArea
            // 
            this._lblArea.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblArea.AutoSize = true;
            this._lblArea.Location = new System.Drawing.Point(3, 223);
            this._lblArea.Name = "_lblArea";
            this._lblArea.Size = new System.Drawing.Size(175, 17);
            this._lblArea.TabIndex = 14;
            this._lblArea.Text = "Hexagon Area ( hectares )";
            // 
            // _txbName
            // 
            this._txbName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._txbName, 5);
            this._txbName.Location = new System.Drawing.Point(3, 102);
            this._txbName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._txbName.Name = "_txbName";
            this._txbName.Size = new System.Drawing.Size(543, 22);
            this._txbName.TabIndex = 2;
            this._txbName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._txbName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._txbName.Validated += new System.EventHandler(this._txbName_Validated);
            // 
            // _nbxHectares
            // 
            this._nbxHectares.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxHectares.AutoFormat = false;
            this._nbxHectares.Decimals = 4;
            this._nbxHectares.Location = new System.Drawing.Point(184, 221);
            this._nbxHectares.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._nbxHectares.Name = "_nbxHectares";
            this._nbxHectares.Number = 0D;
            this._nbxHectares.Size = new System.Drawing.Size(132, 22);
            this._nbxHectares.TabIndex = 5;
            this._nbxHectares.Text = "0.0000";
            this._nbxHectares.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxHectares.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxHectares.Validated += new System.EventHandler(this._nbxHectares_Validated);
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnBrowse.AutoSize = true;
            this._btnBrowse.Location = new System.Drawing.Point(466, 12);
            this._btnBrowse.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(80, 33);
            this._btnBrowse.TabIndex = 1;
            this._btnBrowse.Text = "Browse";
            this._btnBrowse.UseVisualStyleBackColor = true;
            this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
            // 
            // _nbxCols
            // 
            this._nbxCols.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxCols.Location = new System.Drawing.Point(184, 361);
            this._nbxCols.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._nbxCols.Name = "_nbxCols";
            this._nbxCols.Number = 0;
            this._nbxCols.Size = new System.Drawing.Size(132, 22);
            this._nbxCols.TabIndex = 6;
            this._nbxCols.Text = "0";
            this._nbxCols.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxCols.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxCols.Validated += new System.EventHandler(this._nbxCols_Validated);
            // 
            // _nbxRows
            // 
            this._nbxRows.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxRows.Location = new System.Drawing.Point(184, 331);
            this._nbxRows.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._nbxRows.Name = "_nbxRows";
            this._nbxRows.Number = 0;
            this._nbxRows.Size = new System.Drawing.Size(132, 22);
            this._nbxRows.TabIndex = 9;
            this._nbxRows.Text = "0";
            this._nbxRows.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxRows.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxRows.Validated += new System.EventHandler(this._nbxRows_Validated);
            // 
            // _lblColumns
            // 
            this._lblColumns.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblColumns.AutoSize = true;
            this._lblColumns.Location = new System.Drawing.Point(3, 363);
            this._lblColumns.Name = "_lblColumns";
            this._lblColumns.Size = new System.Drawing.Size(127, 17);
            this._lblColumns.TabIndex = 2;
            this._lblColumns.Text = "Hexagons per Row";
            // 
            // _lblRows
            // 
            this._lblRows.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblRows.AutoSize = true;
            this._lblRows.Location = new System.Drawing.Point(3, 333);
            this._lblRows.Name = "_lblRows";
            this._lblRows.Size = new System.Drawing.Size(112, 17);
            this._lblRows.TabIndex = 1;
            this._lblRows.Text = "Number of Rows";
            // 
            // _lglGridConfiguration
            // 
            this._lglGridConfiguration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lglGridConfiguration.AutoSize = true;
            this._lglGridConfiguration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lglGridConfiguration.Location = new System.Drawing.Point(4, 300);
            this._lglGridConfiguration.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lglGridConfiguration.Name = "_lglGridConfiguration";
            this._lglGridConfiguration.Size = new System.Drawing.Size(141, 17);
            this._lglGridConfiguration.TabIndex = 16;
            this._lglGridConfiguration.Text = "Grid Configuration";
            this._lglGridConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnGridHexDimensions
            // 
            this._btnGridHexDimensions.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnGridHexDimensions.AutoSize = true;
            this._btnGridHexDimensions.Location = new System.Drawing.Point(184, 292);
            this._btnGridHexDimensions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnGridHexDimensions.Name = "_btnGridHexDimensions";
            this._btnGridHexDimensions.Size = new System.Drawing.Size(108, 33);
            this._btnGridHexDimensions.TabIndex = 7;
            this._btnGridHexDimensions.Text = "Hexagons";
            this._btnGridHexDimensions.UseVisualStyleBackColor = true;
            this._btnGridHexDimensions.Click += new System.EventHandler(this._btnGridHexDimensions_Click);
            // 
            // _btnGridMeters
            // 
            this._btnGridMeters.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnGridMeters.AutoSize = true;
            this._btnGridMeters.Location = new System.Drawing.Point(392, 292);
            this._btnGridMeters.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnGridMeters.Name = "_btnGridMeters";
            this._btnGridMeters.Size = new System.Drawing.Size(80, 33);
            this._btnGridMeters.TabIndex = 8;
            this._btnGridMeters.Text = "Meters";
            this._btnGridMeters.UseVisualStyleBackColor = true;
            this._btnGridMeters.Click += new System.EventHandler(this._btnGridMeters_Click);
            // 
            // _lblWidth
            // 
            this._lblWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblWidth.AutoSize = true;
            this._lblWidth.Location = new System.Drawing.Point(4, 251);
            this._lblWidth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblWidth.Name = "_lblWidth";
            this._lblWidth.Size = new System.Drawing.Size(169, 17);
            this._lblWidth.TabIndex = 17;
            this._lblWidth.Text = "Hexagon Width ( meters )";
            this._lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxWidth
            // 
            this._nbxWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxWidth.AutoFormat = false;
            this._nbxWidth.Decimals = 4;
            this._nbxWidth.Location = new System.Drawing.Point(185, 249);
            this._nbxWidth.Margin = new System.Windows.Forms.Padding(4);
            this._nbxWidth.Name = "_nbxWidth";
            this._nbxWidth.Number = 0D;
            this._nbxWidth.Size = new System.Drawing.Size(132, 22);
            this._nbxWidth.TabIndex = 6;
            this._nbxWidth.TabStop = false;
            this._nbxWidth.Text = "0.0000";
            this._nbxWidth.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxWidth.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxWidth.Validated += new System.EventHandler(this._nbxWidth_Validated);
            // 
            // _rbnNarrow
            // 
            this._rbnNarrow.AutoSize = true;
            this._rbnNarrow.Location = new System.Drawing.Point(4, 431);
            this._rbnNarrow.Margin = new System.Windows.Forms.Padding(4);
            this._rbnNarrow.Name = "_rbnNarrow";
            this._rbnNarrow.Size = new System.Drawing.Size(74, 21);
            this._rbnNarrow.TabIndex = 7;
            this._rbnNarrow.TabStop = true;
            this._rbnNarrow.Text = "Narrow";
            this._rbnNarrow.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this._rbnNarrow.UseVisualStyleBackColor = true;
            this._rbnNarrow.Click += new System.EventHandler(this._rbnNarrow_Click);
            // 
            // _rbnWide
            // 
            this._rbnWide.AutoSize = true;
            this._rbnWide.Location = new System.Drawing.Point(185, 431);
            this._rbnWide.Margin = new System.Windows.Forms.Padding(4);
            this._rbnWide.Name = "_rbnWide";
            this._rbnWide.Size = new System.Drawing.Size(61, 21);
            this._rbnWide.TabIndex = 8;
            this._rbnWide.TabStop = true;
            this._rbnWide.Text = "Wide";
            this._rbnWide.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this._rbnWide.UseVisualStyleBackColor = true;
            this._rbnWide.Click += new System.EventHandler(this._rbnWide_Click);
            // 
            // _pnlNarrow
            // 
            this._pnlNarrow.BackgroundImage = global::HexSimGUI.Properties.Resources.Narrow_1a;
            this._pnlNarrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._pnlNarrow.Location = new System.Drawing.Point(4, 460);
            this._pnlNarrow.Margin = new System.Windows.Forms.Padding(4);
            this._pnlNarrow.Name = "_pnlNarrow";
            this._pnlNarrow.Size = new System.Drawing.Size(111, 56);
            this._pnlNarrow.TabIndex = 19;
            // 
            // _pnlWide
            // 
            this._pnlWide.BackgroundImage = global::HexSimGUI.Properties.Resources.Wide_1;
            this._pnlWide.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._pnlWide.Location = new System.Drawing.Point(185, 460);
            this._pnlWide.Margin = new System.Windows.Forms.Padding(4);
            this._pnlWide.Name = "_pnlWide";
            this._pnlWide.Size = new System.Drawing.Size(107, 56);
            this._pnlWide.TabIndex = 20;
            // 
            // _lblHexCount
            // 
            this._lblHexCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblHexCount.AutoSize = true;
            this._lblHexCount.Location = new System.Drawing.Point(4, 393);
            this._lblHexCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblHexCount.Name = "_lblHexCount";
            this._lblHexCount.Size = new System.Drawing.Size(141, 17);
            this._lblHexCount.TabIndex = 21;
            this._lblHexCount.Text = "Total Hexagon Count";
            this._lblHexCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxHexCount
            // 
            this._nbxHexCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxHexCount.Location = new System.Drawing.Point(185, 391);
            this._nbxHexCount.Margin = new System.Windows.Forms.Padding(4);
            this._nbxHexCount.Name = "_nbxHexCount";
            this._nbxHexCount.Number = 0L;
            this._nbxHexCount.ReadOnly = true;
            this._nbxHexCount.Size = new System.Drawing.Size(132, 22);
            this._nbxHexCount.TabIndex = 22;
            this._nbxHexCount.Text = "0";
            // 
            // _nbxGridHeight
            // 
            this._nbxGridHeight.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxGridHeight.AutoFormat = false;
            this._nbxGridHeight.Decimals = 4;
            this._nbxGridHeight.Location = new System.Drawing.Point(393, 331);
            this._nbxGridHeight.Margin = new System.Windows.Forms.Padding(4);
            this._nbxGridHeight.Name = "_nbxGridHeight";
            this._nbxGridHeight.Number = 0D;
            this._nbxGridHeight.Size = new System.Drawing.Size(76, 22);
            this._nbxGridHeight.TabIndex = 10;
            this._nbxGridHeight.TabStop = false;
            this._nbxGridHeight.Text = "0.0000";
            this._nbxGridHeight.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxGridHeight.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxGridHeight.Validated += new System.EventHandler(this._nbxGridHeight_Validated);
            // 
            // _nbxGridWidth
            // 
            this._nbxGridWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxGridWidth.AutoFormat = false;
            this._nbxGridWidth.Decimals = 4;
            this._nbxGridWidth.Location = new System.Drawing.Point(393, 361);
            this._nbxGridWidth.Margin = new System.Windows.Forms.Padding(4);
            this._nbxGridWidth.Name = "_nbxGridWidth";
            this._nbxGridWidth.Number = 0D;
            this._nbxGridWidth.Size = new System.Drawing.Size(76, 22);
            this._nbxGridWidth.TabIndex = 24;
            this._nbxGridWidth.TabStop = false;
            this._nbxGridWidth.Text = "0.0000";
            this._nbxGridWidth.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxGridWidth.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxGridWidth.Validated += new System.EventHandler(this._nbxGridWidth_Validated);
            // 
            // _lblGridHeight
            // 
            this._lblGridHeight.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblGridHeight.AutoSize = true;
            this._lblGridHeight.Location = new System.Drawing.Point(336, 333);
            this._lblGridHeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblGridHeight.Name = "_lblGridHeight";
            this._lblGridHeight.Size = new System.Drawing.Size(49, 17);
            this._lblGridHeight.TabIndex = 25;
            this._lblGridHeight.Text = "Height";
            this._lblGridHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblGridWidth
            // 
            this._lblGridWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblGridWidth.AutoSize = true;
            this._lblGridWidth.Location = new System.Drawing.Point(336, 363);
            this._lblGridWidth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblGridWidth.Name = "_lblGridWidth";
            this._lblGridWidth.Size = new System.Drawing.Size(44, 17);
            this._lblGridWidth.TabIndex = 27;
            this._lblGridWidth.Text = "Width";
            this._lblGridWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblGridDimensions
            // 
            this._lblGridDimensions.AutoSize = true;
            this._lblGridDimensions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblGridDimensions.Location = new System.Drawing.Point(252, 174);
            this._lblGridDimensions.Name = "_lblGridDimensions";
            this._lblGridDimensions.Size = new System.Drawing.Size(147, 13);
            this._lblGridDimensions.TabIndex = 26;
            this._lblGridDimensions.Text = "Grid Dimensions (meters)";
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
            // CreateNetworkWorkspaceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 633);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "CreateNetworkWorkspaceDialog";
            this.Text = "Create Network Workspace";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblDirectory;
        private System.Windows.Forms.Label _lblRows;
        private System.Windows.Forms.Label _lblColumns;
        private System.Windows.Forms.TextBox _txbDirectory;
        private HexSimGUIUtils.NumIntBox _nbxRows;
        private HexSimGUIUtils.NumIntBox _nbxCols;
        private System.Windows.Forms.Button _btnBrowse;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.TextBox _txbName;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblArea;
        private HexSimGUIUtils.NumDoubleBox _nbxHectares;
        private System.Windows.Forms.Button _btnGridMeters;
        private System.Windows.Forms.Button _btnGridHexDimensions;
        private System.Windows.Forms.Label _lglGridConfiguration;
        private System.Windows.Forms.Label _lblWidth;
        private HexSimGUIUtils.NumDoubleBox _nbxWidth;
        private System.Windows.Forms.RadioButton _rbnNarrow;
        private System.Windows.Forms.RadioButton _rbnWide;
        private System.Windows.Forms.Panel _pnlNarrow;
        private System.Windows.Forms.Panel _pnlWide;
        private ValidationToolTip _vtt;
        private System.Windows.Forms.Label _lblHexCount;
        private HexSimGUIUtils.NumLongBox _nbxHexCount;
        private HexSimGUIUtils.NumDoubleBox _nbxGridHeight;
        private HexSimGUIUtils.NumDoubleBox _nbxGridWidth;
        private System.Windows.Forms.Label _lblGridHeight;
        private System.Windows.Forms.Label _lblGridDimensions;
        private System.Windows.Forms.Label _lblGridWidth;
        private System.Windows.Forms.Label _lblStreamNetwork;
        private System.Windows.Forms.TextBox _txbNetwork;
        private System.Windows.Forms.Button _btnBrowseNetwork;
    }
}
