/*
 * A dialog that collects the settings for a new workspace: a parent directory, a workspace name,
 * the hexagon size, the grid size and a narrow or wide layout. Each input's Validated handler
 * copies the entry into a private field, refreshes any derived boxes through UpdateHexDimensions,
 * and attaches a MethodResult to the control through the ValidationToolTip, which the mouse enter
 * and leave handlers display. Hexagon area and width share one HexDimensions object: the handlers
 * set one value on it and read the other back. The grid size is entered either as rows and columns
 * or as meters, and two buttons switch which pair of boxes is enabled. OK sets DialogResult.OK
 * only when ValidateAll passes, and callers then read the read-only properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
	public class CreateWorkspaceDialog : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _tlp;
		private System.Windows.Forms.Label _lblDirectory;
		private System.Windows.Forms.Label _lblRows;
		private System.Windows.Forms.Label _lblColumns;
		private System.Windows.Forms.TextBox _txbDirectory;
		private NumIntBox _nbxRows;
		private NumIntBox _nbxCols;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.TextBox _txbName;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Label _lblArea;
		private NumDoubleBox _nbxHectares;
		private System.Windows.Forms.Button _btnGridMeters;
		private System.Windows.Forms.Button _btnGridHexDimensions;
		private System.Windows.Forms.Label _lglGridConfiguration;
		private System.Windows.Forms.Label _lblWidth;
		private NumDoubleBox _nbxWidth;
		private System.Windows.Forms.RadioButton _rbnNarrow;
		private System.Windows.Forms.RadioButton _rbnWide;
		private System.Windows.Forms.Panel _pnlNarrow;
		private System.Windows.Forms.Panel _pnlWide;
		private ValidationToolTip _vtt;
		private System.Windows.Forms.Label _lblHexCount;
		private NumLongBox _nbxHexCount;
		private NumDoubleBox _nbxGridHeight;
		private NumDoubleBox _nbxGridWidth;
		private System.Windows.Forms.Label _lblGridHeight;
		private System.Windows.Forms.Label _lblGridDimensions;
		private System.Windows.Forms.Label _lblGridWidth;

		/// <summary>
		/// Starting folder for the folder browser; unlike _directory it is never changed by user
		/// input.
		/// </summary>
		private string _currentDir;
		private string _directory;
		private string _name;
		private uint _rows;
		private uint _columns;
		/// <summary>
		/// Follows _rbnNarrow.Checked through the radio click handlers and feeds the grid
		/// calculations.
		/// </summary>
		private bool _narrow;
		/// <summary>
		/// Holds the hexagon size; the area and width boxes both read from and write to this one
		/// object.
		/// </summary>
		private HexDimensions _hex;
		/// <summary>
		/// Rebuilt from rows, columns and layout on every UpdateHexDimensions call; only its
		/// HexCount is read.
		/// </summary>
		private GridDimensions _hdim;

		/// <summary>
		/// Disposing components also disposes _vtt, which was created with that container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( CreateWorkspaceDialog ) );
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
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
			this._btnGridMeters = new System.Windows.Forms.Button();
			this._btnGridHexDimensions = new System.Windows.Forms.Button();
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
			this._lblGridDimensions = new System.Windows.Forms.Label();
			this._lblGridWidth = new System.Windows.Forms.Label();
			this._vtt = new ValidationToolTip( this.components );
			this._tlp.SuspendLayout();
			this.SuspendLayout();
			//
			// _tlp
			//
			this._tlp.ColumnCount = 5;
			this._tlp.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this._tlp.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this._tlp.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 8F ) );
			this._tlp.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this._tlp.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._tlp.Controls.Add( this._lblDirectory, 0, 1 );
			this._tlp.Controls.Add( this._lblName, 0, 4 );
			this._tlp.Controls.Add( this._btnOK, 0, 17 );
			this._tlp.Controls.Add( this._btnCancel, 4, 17 );
			this._tlp.Controls.Add( this._txbDirectory, 0, 2 );
			this._tlp.Controls.Add( this._lblArea, 0, 7 );
			this._tlp.Controls.Add( this._txbName, 0, 5 );
			this._tlp.Controls.Add( this._nbxHectares, 1, 7 );
			this._tlp.Controls.Add( this._btnBrowse, 4, 1 );
			this._tlp.Controls.Add( this._nbxCols, 1, 12 );
			this._tlp.Controls.Add( this._nbxRows, 1, 11 );
			this._tlp.Controls.Add( this._lblColumns, 0, 12 );
			this._tlp.Controls.Add( this._lblRows, 0, 11 );
			this._tlp.Controls.Add( this._lglGridConfiguration, 0, 10 );
			this._tlp.Controls.Add( this._btnGridHexDimensions, 1, 10 );
			this._tlp.Controls.Add( this._btnGridMeters, 4, 10 );
			this._tlp.Controls.Add( this._lblWidth, 0, 8 );
			this._tlp.Controls.Add( this._nbxWidth, 1, 8 );
			this._tlp.Controls.Add( this._rbnNarrow, 0, 15 );
			this._tlp.Controls.Add( this._rbnWide, 1, 15 );
			this._tlp.Controls.Add( this._pnlNarrow, 0, 16 );
			this._tlp.Controls.Add( this._pnlWide, 1, 16 );
			this._tlp.Controls.Add( this._lblHexCount, 0, 13 );
			this._tlp.Controls.Add( this._nbxHexCount, 1, 13 );
			this._tlp.Controls.Add( this._nbxGridHeight, 4, 11 );
			this._tlp.Controls.Add( this._nbxGridWidth, 4, 12 );
			this._tlp.Controls.Add( this._lblGridHeight, 3, 11 );
			this._tlp.Controls.Add( this._lblGridWidth, 3, 12 );
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point( 0, 0 );
			this._tlp.Margin = new System.Windows.Forms.Padding( 2 );
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 18;
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 8F ) );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 8F ) );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 8F ) );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 12F ) );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 8F ) );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this._tlp.Size = new System.Drawing.Size( 412, 400 );
			this._tlp.TabIndex = 0;
			//
			// _lblDirectory
			//
			this._lblDirectory.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this._lblDirectory.AutoSize = true;
			this._tlp.SetColumnSpan( this._lblDirectory, 2 );
			this._lblDirectory.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this._lblDirectory.Location = new System.Drawing.Point( 2, 22 );
			this._lblDirectory.Margin = new System.Windows.Forms.Padding( 2, 0, 2, 0 );
			this._lblDirectory.Name = "_lblDirectory";
			this._lblDirectory.Size = new System.Drawing.Size( 155, 13 );
			this._lblDirectory.TabIndex = 0;
			this._lblDirectory.Text = "New Workspace Directory";
			this._lblDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblDirectory.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._lblDirectory.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _lblName
			//
			this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblName.AutoSize = true;
			this._tlp.SetColumnSpan( this._lblName, 2 );
			this._lblName.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this._lblName.Location = new System.Drawing.Point( 2, 67 );
			this._lblName.Margin = new System.Windows.Forms.Padding( 2, 0, 2, 0 );
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size( 136, 13 );
			this._lblName.TabIndex = 9;
			this._lblName.Text = "New Workspace Name";
			this._lblName.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._lblName.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _btnOK
			//
			this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnOK.AutoSize = true;
			this._btnOK.Location = new System.Drawing.Point( 2, 359 );
			this._btnOK.Margin = new System.Windows.Forms.Padding( 2 );
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size( 75, 23 );
			this._btnOK.TabIndex = 9;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler( this._btnOK_Click );
			//
			// _btnCancel
			//
			this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnCancel.AutoSize = true;
			this._btnCancel.Location = new System.Drawing.Point( 335, 359 );
			this._btnCancel.Margin = new System.Windows.Forms.Padding( 2 );
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this._btnCancel.TabIndex = 10;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler( this._btnCancel_Click );
			//
			// _txbDirectory
			//
			this._txbDirectory.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._tlp.SetColumnSpan( this._txbDirectory, 5 );
			this._txbDirectory.Location = new System.Drawing.Point( 2, 37 );
			this._txbDirectory.Margin = new System.Windows.Forms.Padding( 2 );
			this._txbDirectory.Name = "_txbDirectory";
			this._txbDirectory.Size = new System.Drawing.Size( 408, 20 );
			this._txbDirectory.TabIndex = 0;
			this._txbDirectory.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._txbDirectory.Validated += new System.EventHandler( this._txbDirectory_Validated );
			this._txbDirectory.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _lblArea
			//
			this._lblArea.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblArea.AutoSize = true;
			this._lblArea.Location = new System.Drawing.Point( 2, 117 );
			this._lblArea.Margin = new System.Windows.Forms.Padding( 2, 0, 2, 0 );
			this._lblArea.Name = "_lblArea";
			this._lblArea.Size = new System.Drawing.Size( 131, 13 );
			this._lblArea.TabIndex = 14;
			this._lblArea.Text = "Hexagon Area ( hectares )";
			//
			// _txbName
			//
			this._txbName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._tlp.SetColumnSpan( this._txbName, 5 );
			this._txbName.Location = new System.Drawing.Point( 2, 82 );
			this._txbName.Margin = new System.Windows.Forms.Padding( 2 );
			this._txbName.Name = "_txbName";
			this._txbName.Size = new System.Drawing.Size( 408, 20 );
			this._txbName.TabIndex = 2;
			this._txbName.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._txbName.Validated += new System.EventHandler( this._txbName_Validated );
			this._txbName.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _nbxHectares
			//
			this._nbxHectares.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxHectares.AutoFormat = false;
			this._nbxHectares.Decimals = 4;
			this._nbxHectares.Location = new System.Drawing.Point( 137, 114 );
			this._nbxHectares.Margin = new System.Windows.Forms.Padding( 2 );
			this._nbxHectares.Name = "_nbxHectares";
			this._nbxHectares.Number = 0;
			this._nbxHectares.Size = new System.Drawing.Size( 100, 20 );
			this._nbxHectares.TabIndex = 3;
			this._nbxHectares.Text = "0.0000";
			this._nbxHectares.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._nbxHectares.Validated += new System.EventHandler( this._nbxHectares_Validated );
			this._nbxHectares.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _btnBrowse
			//
			this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnBrowse.AutoSize = true;
			this._btnBrowse.Location = new System.Drawing.Point( 335, 10 );
			this._btnBrowse.Margin = new System.Windows.Forms.Padding( 2 );
			this._btnBrowse.Name = "_btnBrowse";
			this._btnBrowse.Size = new System.Drawing.Size( 75, 23 );
			this._btnBrowse.TabIndex = 1;
			this._btnBrowse.Text = "Browse";
			this._btnBrowse.UseVisualStyleBackColor = true;
			this._btnBrowse.Click += new System.EventHandler( this._btnBrowse_Click );
			//
			// _nbxCols
			//
			this._nbxCols.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxCols.Location = new System.Drawing.Point( 137, 216 );
			this._nbxCols.Margin = new System.Windows.Forms.Padding( 2 );
			this._nbxCols.Name = "_nbxCols";
			this._nbxCols.Number = 0;
			this._nbxCols.Size = new System.Drawing.Size( 100, 20 );
			this._nbxCols.TabIndex = 6;
			this._nbxCols.Text = "0";
			this._nbxCols.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._nbxCols.Validated += new System.EventHandler( this._nbxCols_Validated );
			this._nbxCols.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _nbxRows
			//
			this._nbxRows.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxRows.Location = new System.Drawing.Point( 137, 190 );
			this._nbxRows.Margin = new System.Windows.Forms.Padding( 2 );
			this._nbxRows.Name = "_nbxRows";
			this._nbxRows.Number = 0;
			this._nbxRows.Size = new System.Drawing.Size( 100, 20 );
			this._nbxRows.TabIndex = 5;
			this._nbxRows.Text = "0";
			this._nbxRows.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._nbxRows.Validated += new System.EventHandler( this._nbxRows_Validated );
			this._nbxRows.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _lblColumns
			//
			this._lblColumns.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblColumns.AutoSize = true;
			this._lblColumns.Location = new System.Drawing.Point( 2, 219 );
			this._lblColumns.Margin = new System.Windows.Forms.Padding( 2, 0, 2, 0 );
			this._lblColumns.Name = "_lblColumns";
			this._lblColumns.Size = new System.Drawing.Size( 98, 13 );
			this._lblColumns.TabIndex = 2;
			this._lblColumns.Text = "Hexagons per Row";
			//
			// _lblRows
			//
			this._lblRows.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblRows.AutoSize = true;
			this._lblRows.Location = new System.Drawing.Point( 2, 193 );
			this._lblRows.Margin = new System.Windows.Forms.Padding( 2, 0, 2, 0 );
			this._lblRows.Name = "_lblRows";
			this._lblRows.Size = new System.Drawing.Size( 86, 13 );
			this._lblRows.TabIndex = 1;
			this._lblRows.Text = "Number of Rows";
			//
			// _lglGridConfiguration
			//
			this._lglGridConfiguration.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lglGridConfiguration.AutoSize = true;
			this._tlp.SetColumnSpan( this._lglGridConfiguration, 1 );
			this._lglGridConfiguration.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this._lglGridConfiguration.Location = new System.Drawing.Point( 3, 174 );
			this._lglGridConfiguration.Name = "_lglGridConfiguration";
			this._lglGridConfiguration.Size = new System.Drawing.Size( 109, 13 );
			this._lglGridConfiguration.TabIndex = 16;
			this._lglGridConfiguration.Text = "Grid Configuration";
			this._lglGridConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _btnGridMeters
			//
			this._btnGridMeters.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnGridMeters.AutoSize = true;
			this._btnGridMeters.Location = new System.Drawing.Point( 109, 13 );
			this._btnGridMeters.Margin = new System.Windows.Forms.Padding( 2 );
			this._btnGridMeters.Name = "_btnGridMeters";
			this._btnGridMeters.Size = new System.Drawing.Size( 75, 23 );
			this._btnGridMeters.TabIndex = 1;
			this._btnGridMeters.Text = "Meters";
			this._btnGridMeters.UseVisualStyleBackColor = true;
			this._btnGridMeters.Click += new System.EventHandler( this._btnGridMeters_Click );
			//
			// _btnGridHexDimensions
			//
			this._btnGridHexDimensions.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnGridHexDimensions.AutoSize = true;
			this._btnGridHexDimensions.Location = new System.Drawing.Point( 50, 13 );
			this._btnGridHexDimensions.Margin = new System.Windows.Forms.Padding( 2 );
			this._btnGridHexDimensions.Name = "_btnGridHexDimensions";
			this._btnGridHexDimensions.Size = new System.Drawing.Size( 75, 23 );
			this._btnGridHexDimensions.TabIndex = 1;
			this._btnGridHexDimensions.Text = "Hexagons";
			this._btnGridHexDimensions.UseVisualStyleBackColor = true;
			this._btnGridHexDimensions.Click += new System.EventHandler( this._btnGridHexDimensions_Click );
			//
			// _lblWidth
			//
			this._lblWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblWidth.AutoSize = true;
			this._lblWidth.Location = new System.Drawing.Point( 3, 142 );
			this._lblWidth.Name = "_lblWidth";
			this._lblWidth.Size = new System.Drawing.Size( 127, 13 );
			this._lblWidth.TabIndex = 17;
			this._lblWidth.Text = "Hexagon Width ( meters )";
			this._lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _nbxWidth
			//
			this._nbxWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxWidth.AutoFormat = false;
			this._nbxWidth.Decimals = 4;
			this._nbxWidth.Location = new System.Drawing.Point( 138, 139 );
			this._nbxWidth.Name = "_nbxWidth";
			this._nbxWidth.Number = 0;
			this._nbxWidth.Size = new System.Drawing.Size( 100, 20 );
			this._nbxWidth.TabIndex = 4;
			this._nbxWidth.TabStop = false;
			this._nbxWidth.Text = "0.0000";
			this._nbxWidth.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._nbxWidth.Validated += new System.EventHandler( this._nbxWidth_Validated );
			this._nbxWidth.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _rbnNarrow
			//
			this._rbnNarrow.AutoSize = true;
			this._rbnNarrow.Location = new System.Drawing.Point( 3, 276 );
			this._rbnNarrow.Name = "_rbnNarrow";
			this._rbnNarrow.Size = new System.Drawing.Size( 59, 17 );
			this._rbnNarrow.TabIndex = 7;
			this._rbnNarrow.TabStop = true;
			this._rbnNarrow.Text = "Narrow";
			this._rbnNarrow.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			this._rbnNarrow.UseVisualStyleBackColor = true;
			this._rbnNarrow.Click += new System.EventHandler( this._rbnNarrow_Click );
			//
			// _rbnWide
			//
			this._rbnWide.AutoSize = true;
			this._rbnWide.Location = new System.Drawing.Point( 138, 276 );
			this._rbnWide.Name = "_rbnWide";
			this._rbnWide.Size = new System.Drawing.Size( 50, 17 );
			this._rbnWide.TabIndex = 8;
			this._rbnWide.TabStop = true;
			this._rbnWide.Text = "Wide";
			this._rbnWide.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			this._rbnWide.UseVisualStyleBackColor = true;
			this._rbnWide.Click += new System.EventHandler( this._rbnWide_Click );
			//
			// _pnlNarrow
			//
			this._pnlNarrow.BackgroundImage = global::HexSimGUI.Properties.Resources.Narrow_1a;
			this._pnlNarrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._pnlNarrow.Location = new System.Drawing.Point( 3, 299 );
			this._pnlNarrow.Name = "_pnlNarrow";
			this._pnlNarrow.Size = new System.Drawing.Size( 85, 55 );
			this._pnlNarrow.TabIndex = 19;
			//
			// _pnlWide
			//
			this._pnlWide.BackgroundImage = global::HexSimGUI.Properties.Resources.Wide_1;
			this._pnlWide.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this._pnlWide.Location = new System.Drawing.Point( 138, 299 );
			this._pnlWide.Name = "_pnlWide";
			this._pnlWide.Size = new System.Drawing.Size( 85, 55 );
			this._pnlWide.TabIndex = 20;
			//
			// _lblHexCount
			//
			this._lblHexCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblHexCount.AutoSize = true;
			this._lblHexCount.Location = new System.Drawing.Point( 3, 245 );
			this._lblHexCount.Name = "_lblHexCount";
			this._lblHexCount.Size = new System.Drawing.Size( 108, 13 );
			this._lblHexCount.TabIndex = 21;
			this._lblHexCount.Text = "Total Hexagon Count";
			this._lblHexCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _nbxHexCount
			//
			this._nbxHexCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxHexCount.Location = new System.Drawing.Point( 138, 242 );
			this._nbxHexCount.Name = "_nbxHexCount";
			this._nbxHexCount.Number = 0;
			this._nbxHexCount.ReadOnly = true;
			this._nbxHexCount.Size = new System.Drawing.Size( 100, 20 );
			this._nbxHexCount.TabIndex = 22;
			this._nbxHexCount.Text = "0";
			//
			// _nbxGridHeight
			//
			this._nbxGridHeight.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxGridHeight.AutoFormat = false;
			this._nbxGridHeight.Decimals = 4;
			this._nbxGridHeight.Location = new System.Drawing.Point( 296, 190 );
			this._nbxGridHeight.Name = "_nbxGridHeight";
			this._nbxGridHeight.Number = 0;
			this._nbxGridHeight.Size = new System.Drawing.Size( 100, 20 );
			this._nbxGridHeight.TabIndex = 23;
			this._nbxGridHeight.TabStop = false;
			this._nbxGridHeight.Text = "0.0000";
			this._nbxGridHeight.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._nbxGridHeight.Validated += new System.EventHandler( this._nbxGridHeight_Validated );
			this._nbxGridHeight.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _nbxGridWidth
			//
			this._nbxGridWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxGridWidth.AutoFormat = false;
			this._nbxGridWidth.Decimals = 4;
			this._nbxGridWidth.Location = new System.Drawing.Point( 296, 216 );
			this._nbxGridWidth.Name = "_nbxGridWidth";
			this._nbxGridWidth.Number = 0;
			this._nbxGridWidth.Size = new System.Drawing.Size( 100, 20 );
			this._nbxGridWidth.TabIndex = 24;
			this._nbxGridWidth.TabStop = false;
			this._nbxGridWidth.Text = "0.0000";
			this._nbxGridWidth.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
			this._nbxGridWidth.Validated += new System.EventHandler( this._nbxGridWidth_Validated );
			this._nbxGridWidth.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
			//
			// _lblGridHeight
			//
			this._lblGridHeight.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblGridHeight.AutoSize = true;
			this._lblGridHeight.Location = new System.Drawing.Point( 252, 193 );
			this._lblGridHeight.Name = "_lblGridHeight";
			this._lblGridHeight.Size = new System.Drawing.Size( 38, 13 );
			this._lblGridHeight.TabIndex = 25;
			this._lblGridHeight.Text = "Height";
			this._lblGridHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// _lblGridDimensions
			//
			this._lblGridDimensions.AutoSize = true;
			this._tlp.SetColumnSpan( this._lblGridDimensions, 2 );
			this._lblGridDimensions.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this._lblGridDimensions.Location = new System.Drawing.Point( 252, 174 );
			this._lblGridDimensions.Name = "_lblGridDimensions";
			this._lblGridDimensions.Size = new System.Drawing.Size( 147, 13 );
			this._lblGridDimensions.TabIndex = 26;
			this._lblGridDimensions.Text = "Grid Dimensions (meters)";
			//
			// _lblGridWidth
			//
			this._lblGridWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblGridWidth.AutoSize = true;
			this._lblGridWidth.Location = new System.Drawing.Point( 252, 219 );
			this._lblGridWidth.Name = "_lblGridWidth";
			this._lblGridWidth.Size = new System.Drawing.Size( 35, 13 );
			this._lblGridWidth.TabIndex = 27;
			this._lblGridWidth.Text = "Width";
			this._lblGridWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// CreateWorkspaceDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 412, 400 );
			this.Controls.Add( this._tlp );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
			this.Margin = new System.Windows.Forms.Padding( 2 );
			this.Name = "CreateWorkspaceDialog";
			this.Text = "Create Workspace";
			this._tlp.ResumeLayout( false );
			this._tlp.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion // Windows Form Designer generated code

		/// <summary>
		/// Directory user chooses for new directory
		/// </summary>
		public string WorkspaceDirectory
		{
			get { return _directory; }
		}

		/// <summary>
		/// Name user chooses for new directory
		/// </summary>
		public string WorkspaceName
		{
			get { return _name; }
		}

		/// <summary>
		/// Surface rows
		/// </summary>
		public uint Rows
		{
			get { return _rows; }
		}

		/// <summary>
		/// Surface columns
		/// </summary>
		public uint Columns
		{
			get { return _columns; }
		}

		/// <summary>
		/// Narrow alignment
		/// </summary>
		public bool Narrow
		{
			// Reads the radio button directly rather than _narrow, so it reflects the control's
			// state even if no click handler has run.
			get { return _rbnNarrow.Checked; }
		}

		/// <summary>
		/// Suggested hexagon global area in hectares
		/// </summary>
		public double HexHectares
		{
			get { return _hex.Hectares; }
		}

		/// <summary>
		/// Suggested hexagon internal area in system units
		/// </summary>
		public double HexArea
		{
			get { return _hex.Area; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CreateWorkspaceDialog( string currentDirectory )
		{
			// Must run first, because every statement below uses controls that it creates.
			InitializeComponent();

			// The designer leaves AutoFormat off; it is switched on only after the designer's
			// initial Number and Text values have been assigned.
			_nbxHectares.AutoFormat = true;
			_nbxWidth.AutoFormat = true;
			_nbxGridHeight.AutoFormat = true;
			_nbxGridWidth.AutoFormat = true;

			_currentDir = currentDirectory;
			// The directory defaults to the caller's current directory, and OnLoad copies it into
			// the text box.
			_directory = _currentDir;
			_name = "";

			_hex = new HexDimensions( CoordinateType.meters );
			// The default width is 100 meters; the hectare value shown at load comes from this
			// setting.
			_hex.Width = 100;

			_rows = 0;
			_columns = 0;
			_narrow = true;

			// The dialog starts in rows/columns entry mode, the same state that
			// _btnGridHexDimensions_Click sets.
			_nbxGridHeight.Enabled = false;
			_nbxGridWidth.Enabled = false;

			_nbxCols.Enabled = true;
			_nbxRows.Enabled = true;
		}

		/// <summary>
		/// Update hex dimensions
		/// </summary>
		private void UpdateHexDimensions()
		{
			// Update the dimensions object.
			_hdim = new GridDimensions( _rows, _columns, _narrow );

			// Update the hex count.
			_nbxHexCount.Number = (long)_hdim.HexCount;

			// Update the grid height and width.
			double hh = _hex.Width / HexDimensions.SqRt3;
			// In the height calculation below, each row adds havg = 1.5·hh, and one extra hh/2
			// closes the last row. For example, 4 rows give 4·1.5hh + 0.5hh = 6.5hh.
			double hh2 = hh / 2;
			double havg = hh2 + hh;

			double h = (double)_rows * havg;
			// The cap is added only for a non-empty grid, so zero rows shows a height of 0.
			if ( h > 0 ) h += hh2;
			_nbxGridHeight.Number = h;

			double w = (double)_columns * _hex.Width;
			// The wide layout adds half a hexagon for the offset rows. For example, 10 columns at
			// width 100 give 1000 when narrow and 1050 when wide.
			if ( !_narrow ) w += _hex.Width / 2;
			_nbxGridWidth.Number = w;
		}

		/// <summary>
		/// Validate the workspace directory
		/// </summary>
		/// <returns>The validation result</returns>
		private MethodResult ValidWorkspaceDirectory()
		{
			MethodResult result = new MethodResult( true );
			// Checks the committed _directory rather than the live text box, so typed text counts
			// only after its Validated event.
			if ( WorkspaceDirectory == "" )
				result.SetStatus( MethodResult.FailLevel.Error, "New Workspace Directory cannot be left unspecified." );
			else if ( !Directory.Exists( WorkspaceDirectory ) )
				result.SetStatus( MethodResult.FailLevel.Error, String.Format( "Cannot find directory \"{0}\"", WorkspaceDirectory ) );
			return result;
		}

		/// <summary>
		/// Validate the workspace name
		/// </summary>
		/// <returns>The validation result</returns>
		private MethodResult ValidWorkspaceName()
		{
			MethodResult result = new MethodResult( true );
			if ( WorkspaceName == "" )
				result.SetStatus( MethodResult.FailLevel.Error, "New Workspace Name cannot be left unspecified." );
			else
			{
				// The name check needs a valid directory, so the directory result replaces the
				// default result here.
				result = ValidWorkspaceDirectory();
				if ( result )
				{
					// Fails if a folder with this name already exists under the directory.
					String path = String.Format( "{0}{1}{2}", WorkspaceDirectory, Path.DirectorySeparatorChar, WorkspaceName );
					if ( Directory.Exists( path ) )
						result.SetStatus( MethodResult.FailLevel.Error, String.Format( "A workspace named \"{0}\" already exists.\nCannot override existing workspace.", WorkspaceName ) );
				}
				else
				{
					String text = "Cannot validate New Workspace Name without a valid New Workspace Directory.";
					// Keeps the directory's error message and adds a note that the name could not
					// be checked.
					result.Text = String.Format( "{0}\n{1}", result.Text, text );
				}
			}
			return result;
		}

		/// <summary>
		/// Validate the hexagon area
		/// </summary>
		/// <returns>The validation result</returns>
		private MethodResult ValidHectares()
		{
			MethodResult result = new MethodResult( true );
			// Zero passes the handlers' >= 0 filter, so it is caught here.
			if ( HexHectares <= 0 )
				result.SetStatus( MethodResult.FailLevel.Error, "Hexagon Area must be greater than zero." );
			return result;
		}

		/// <summary>
		/// Validate the hexagon width
		/// </summary>
		/// <returns>The validation result</returns>
		private MethodResult ValidHexWidth()
		{
			MethodResult result = new MethodResult( true );
			if ( _hex.Width <= 0 )
				result.SetStatus( MethodResult.FailLevel.Error, "Hexagon Width must be greater than zero." );
			return result;
		}

		/// <summary>
		/// Validate the surface rows
		/// </summary>
		/// <returns>The validation result</returns>
		private MethodResult ValidRows()
		{
			MethodResult result = new MethodResult( true );
			if ( Rows < 1 )
				result.SetStatus( MethodResult.FailLevel.Error, "Rows must be one or more." );
			// The product is taken in ulong so that two uint values cannot overflow. For example,
			// 70000 × 70000 = 4.9e9, which is more than UInt32.MaxValue (4294967295) and so is
			// rejected.
			ulong hexagons = (ulong)Rows * (ulong)Columns;
			if ( hexagons > UInt32.MaxValue )
				result.SetStatus( MethodResult.FailLevel.Error, "Too many total hexagons" );
			return result;
		}

		/// <summary>
		/// Validate the surface columns
		/// </summary>
		/// <returns>The validation result</returns>
		private MethodResult ValidColumns()
		{
			MethodResult result = new MethodResult( true );
			// A narrow layout needs at least two columns.
			if ( Columns == 1 && Narrow )
				result.SetStatus( MethodResult.FailLevel.Error, "Cannot use narrow with a single column." );
			if ( Columns < 1 )
				result.SetStatus( MethodResult.FailLevel.Error, "Columns must be one or more." );
			ulong hexagons = (ulong)Rows * (ulong)Columns;
			if ( hexagons > UInt32.MaxValue )
				result.SetStatus( MethodResult.FailLevel.Error, "Too many total hexagons" );
			return result;
		}

		/// <summary>
		/// Validate all elements
		/// </summary>
		/// <returns>The combined validation result</returns>
		private MethodResult ValidateAll()
		{
			// Every check runs even after an earlier one fails, so that each control gets its own
			// tooltip. AND folds all of them into one result.
			MethodResult result = new MethodResult( true );

			MethodResult childResult = ValidWorkspaceDirectory();
			_vtt.SetValidation( _txbDirectory, childResult );
			_vtt.SetValidation( _lblDirectory, childResult );
			result.AND( childResult );

			childResult = ValidWorkspaceName();
			_vtt.SetValidation( _txbName, childResult );
			_vtt.SetValidation( _lblName, childResult );
			result.AND( childResult );

			childResult = ValidHectares();
			_vtt.SetValidation( _nbxHectares, childResult );
			result.AND( childResult );

			childResult = ValidRows();
			_vtt.SetValidation( _nbxRows, childResult );
			result.AND( childResult );

			childResult = ValidColumns();
			_vtt.SetValidation( _nbxCols, childResult );
			result.AND( childResult );

			return result;
		}

		/// <summary>
		/// Change handler
		/// </summary>
		private void _txbDirectory_Validated( object sender, EventArgs e )
		{
			_directory = _txbDirectory.Text;
			MethodResult childResult = ValidWorkspaceDirectory();
			_vtt.SetValidation( _txbDirectory, childResult );
			_vtt.SetValidation( _lblDirectory, childResult );
			// The name is checked again because its result depends on the directory.
			childResult = ValidWorkspaceName();
			_vtt.SetValidation( _txbName, childResult );
			_vtt.SetValidation( _lblName, childResult );
		}

		/// <summary>
		/// Change handler
		/// </summary>
		private void _txbName_Validated( object sender, EventArgs e )
		{
			_name = _txbName.Text;
			MethodResult childResult = ValidWorkspaceName();
			_vtt.SetValidation( _txbName, childResult );
			_vtt.SetValidation( _lblName, childResult );
		}

		/// <summary>
		/// Change handler
		/// </summary>
		private void _nbxHectares_Validated( object sender, EventArgs e )
		{
			// A negative entry is ignored, and the box is reset to the last accepted value.
			if ( _nbxHectares.Number >= 0 )
				_hex.Hectares = _nbxHectares.Number;
			_nbxHectares.Number = _hex.Hectares;
			// The width box is refreshed from _hex so that it stays consistent with the new area.
			_nbxWidth.Number = _hex.Width;
			UpdateHexDimensions();
			_vtt.SetValidation( _nbxHectares, ValidHectares() );
			_vtt.SetValidation( _nbxWidth, ValidHexWidth() );
		}

		/// <summary>
		/// Change handler
		/// </summary>
		private void _nbxWidth_Validated( object sender, EventArgs e )
		{
			if ( _nbxWidth.Number >= 0 )
				_hex.Width = _nbxWidth.Number;
			// Same pattern as the hectare handler, in the other direction.
			_nbxWidth.Number = _hex.Width;
			_nbxHectares.Number = _hex.Hectares;
			UpdateHexDimensions();
			_vtt.SetValidation( _nbxWidth, ValidHexWidth() );
			_vtt.SetValidation( _nbxHectares, ValidHectares() );
		}

		/// <summary>
		/// Change handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _nbxRows_Validated( object sender, EventArgs e )
		{
			// A negative entry keeps the previous row count, which the box then shows again.
			if ( _nbxRows.Number >= 0 )
				_rows = (uint)_nbxRows.Number;
			_nbxRows.Number = (int)_rows;
			UpdateHexDimensions();
			_vtt.SetValidation( _nbxRows, ValidRows() );
		}

		/// <summary>
		/// Change handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _nbxCols_Validated( object sender, EventArgs e )
		{
			// Mirrors the rows handler for columns.
			if ( _nbxCols.Number >= 0 )
				_columns = (uint)_nbxCols.Number;
			_nbxCols.Number = (int)_columns;
			UpdateHexDimensions();
			_vtt.SetValidation( _nbxCols, ValidColumns() );
		}

		/// <summary>
		/// Change handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _nbxGridHeight_Validated( object sender, EventArgs e )
		{
			double hh = _hex.Width / HexDimensions.SqRt3;
			double hh2 = hh / 2;
			double havg = hh2 + hh;

			if ( _nbxGridHeight.Number >= 0 )
			{
				// Meters are turned into rows by truncating division with a minimum of 1. For
				// example, a height of 3.9·havg gives 3 rows.
				_rows = (uint)( _nbxGridHeight.Number / havg );
				if ( _rows < 1 ) _rows = 1;
				_nbxRows.Number = (int)_rows;
			}
			_nbxGridHeight.Number = (double)_nbxRows.Number * havg;
			// This call recomputes the height box as rows·havg plus the hh/2 cap.
			UpdateHexDimensions();
			_vtt.SetValidation( _nbxRows, ValidRows() );
		}

		/// <summary>
		/// Change handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _nbxGridWidth_Validated( object sender, EventArgs e )
		{
			if ( _nbxGridWidth.Number >= 0 )
			{
				// Columns are meters divided by the hexagon width, truncated, with a minimum of 1.
				// For example, 950 m at width 100 gives 9 columns.
				_columns = (uint)( _nbxGridWidth.Number / _hex.Width );
				if ( _columns < 1 ) _columns = 1;
				_nbxCols.Number = (int)_columns;
			}
			_nbxGridWidth.Number = (double)_nbxCols.Number * _hex.Width;
			UpdateHexDimensions();
			_vtt.SetValidation( _nbxCols, ValidColumns() );
		}

		/// <summary>
		/// Change handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _rbnNarrow_Click( object sender, EventArgs e )
		{
			// Both radio handlers read _rbnNarrow.Checked, so clicking Wide also clears the narrow
			// flag.
			_narrow = _rbnNarrow.Checked;
			UpdateHexDimensions();
		}

		/// <summary>
		/// Change handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _rbnWide_Click( object sender, EventArgs e )
		{
			_narrow = _rbnNarrow.Checked;
			UpdateHexDimensions();
		}

		/// <summary>
		/// Click handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnOK_Click( object sender, EventArgs e )
		{
			// Validate the data.
			MethodResult result = ValidateAll();

			// Plain vanilla dialog close if result is valid.
			if ( !result )
			{
				// The dialog stays open on failure; the field tooltips show which entries are
				// wrong.
				MessageBox.Show( "The current set of values cannot be used to created a new workspace.", "Invalid Workspace Definition", MessageBoxButtons.OK, MessageBoxIcon.Stop );
				return;
			}
			// Setting DialogResult on a modal form closes it with that result.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Click handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnCancel_Click( object sender, EventArgs e )
		{
			// Closes the dialog without validating, leaving the fields as entered.
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Click handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnBrowse_Click( object sender, EventArgs e )
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			// Browsing always starts from the caller's directory, not from the directory typed in
			// the box.
			dialog.SelectedPath = _currentDir;
			DialogResult result = dialog.ShowDialog();
			if ( result == DialogResult.OK )
			{
				_txbDirectory.Text = dialog.SelectedPath;
				// Setting Text from code does not raise Validated, so _directory is assigned here
				// as well.
				_directory = dialog.SelectedPath;
			}
			// Validation runs again even when browsing is cancelled.
			MethodResult childResult = ValidWorkspaceDirectory();
			_vtt.SetValidation( _txbDirectory, childResult );
			_vtt.SetValidation( _lblDirectory, childResult );
			childResult = ValidWorkspaceName();
			_vtt.SetValidation( _txbName, childResult );
			_vtt.SetValidation( _lblName, childResult );
		}

		/// <summary>
		/// Click handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnGridMeters_Click( object sender, EventArgs e )
		{
			// Switches to meter entry: the grid height and width boxes drive rows and columns, so
			// the row and column boxes are locked.
			_nbxGridHeight.Enabled = true;
			_nbxGridWidth.Enabled = true;
			_nbxCols.Enabled = false;
			_nbxRows.Enabled = false;
		}

		/// <summary>
		/// Click handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnGridHexDimensions_Click( object sender, EventArgs e )
		{
			// Switches back to entering rows and columns directly.
			_nbxGridHeight.Enabled = false;
			_nbxGridWidth.Enabled = false;
			_nbxCols.Enabled = true;
			_nbxRows.Enabled = true;
		}

		/// <summary>
		/// Event handler
		/// </summary>
		private void validation_MouseEnter( object sender, EventArgs e )
		{
			Control control = (Control)sender;
			String text = _vtt.GetToolTip( control );
			// Shows a tip only when the tooltip holds text for this control; _vtt stays inactive
			// otherwise, so it never pops up on its own.
			if ( text != "" )
			{
				_vtt.Active = true;
				_vtt.Show( text, control );
			}
		}

		/// <summary>
		/// Event handler
		/// </summary>
		private void validation_MouseLeave( object sender, EventArgs e )
		{
			Control control = (Control)sender;
			if ( _vtt.Active )
				_vtt.Hide( control );
			// Deactivates the tooltip so it remains hidden until the next explicit Show.
			_vtt.Active = false;
		}

		/// <summary>
		/// OnLoad handler
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Makes the form's size at load the smallest size it can be resized to.
			this.MinimumSize = this.Size;

			// Copies the constructor's defaults into the controls before validating, because
			// validation and the tooltips read the fields.
			_txbDirectory.Text = _directory;
			_txbName.Text = _name;
			_nbxRows.Number = (int)_rows;
			_nbxCols.Number = (int)_columns;
			_nbxHectares.Number = _hex.Hectares;
			_nbxWidth.Number = _hex.Width;
			_rbnNarrow.Checked = _narrow;
			// Runs validation once so that empty required fields are flagged as soon as the dialog
			// opens.
			ValidateAll();
			// Fills in the derived hexagon count and grid size boxes for the initial values.
			UpdateHexDimensions();
			_txbName.Select();
		}
	}
}
