using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>
	/// Provides a form for generating hexagon map information from an assigned bitmap.
	/// </summary>
	public class HexagonBuilderForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The components container.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The main layout control.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel _tlpMain;

		/// <summary>
		/// The raster data group box.
		/// </summary>
		private System.Windows.Forms.GroupBox _gbxRasterData;
			/// <summary>
			/// Container for the raster data group box.
			/// </summary>
			private System.Windows.Forms.TableLayoutPanel _tlpRasterData;

			/// <summary>
			/// The raster file dialog label.
			/// </summary>
			private System.Windows.Forms.Label _lblDataFile;

			/// <summary>
			/// The raster filename text box.
			/// </summary>
			private System.Windows.Forms.TextBox _tbxDatafileName;

			/// <summary>
			/// The ancillary data label control.
			/// </summary>
			private System.Windows.Forms.Label _lblAncillary;

			/// <summary>
			/// The ancillary datasource combo box control.
			/// </summary>
			private System.Windows.Forms.ComboBox _cbxAncillary;

		/// <summary>
		/// The sample region group box.
		/// </summary>
		private System.Windows.Forms.GroupBox _gbxRegion;
			/// <summary>
			/// Container for the sample region group box.
			/// </summary>
			private System.Windows.Forms.TableLayoutPanel _tlpRegion;

			/// <summary>
			/// Sample Region Northern edge label.
			/// </summary>
			private System.Windows.Forms.Label _lblNorth;

			/// <summary>
			/// Sample Region Southern edge label.
			/// </summary>
			private System.Windows.Forms.Label _lblSouth;

			/// <summary>
			/// Sample Region Western edge label.
			/// </summary>
			private System.Windows.Forms.Label _lblWest;

			/// <summary>
			/// Sample Region Eastern edge label.
			/// </summary>
			private System.Windows.Forms.Label _lblEast;

			/// <summary>
			/// Sample Region Height label.
			/// </summary>
			private System.Windows.Forms.Label _lblHeight;

			/// <summary>
			/// Sample Region Width label.
			/// </summary>
			private System.Windows.Forms.Label _lblWidth;

			/// <summary>
			/// Sample Region Shift label.
			/// </summary>
			private System.Windows.Forms.Label _lblShift;

			/// <summary>
			/// Sample Region Northern Edge Textbox.
			/// </summary>
			private HexSimGUIUtils.NumDoubleBox _nbxNorth;

			/// <summary>
			/// Sample Region Southern Edge Textbox.
			/// </summary>
			private HexSimGUIUtils.NumDoubleBox _nbxSouth;

			/// <summary>
			/// Sample Region Eastern Edge Textbox.
			/// </summary>
			private HexSimGUIUtils.NumDoubleBox _nbxEast;

			/// <summary>
			/// Sample Region Western Edge Textbox.
			/// </summary>
			private HexSimGUIUtils.NumDoubleBox _nbxWest;

			/// <summary>
			/// Sample Region North/South Distance Textbox.
			/// </summary>
			private HexSimGUIUtils.NumDoubleBox _nbxWidth;

			/// <summary>
			/// Sample Region East/West Distance Textbox.
			/// </summary>
			private HexSimGUIUtils.NumDoubleBox _nbxHeight;

			/// <summary>
			/// Sample Region Shift Value Textbox.
			/// </summary>
			private HexSimGUIUtils.NumDoubleBox _nbxShift;

			/// <summary>
			/// Sample Region Meters Radio Button.
			/// </summary>
			private System.Windows.Forms.RadioButton _rbnMeters;

			/// <summary>
			/// Sample Region Pixels Radio Button.
			/// </summary>
			private System.Windows.Forms.RadioButton _rbnPixels;

			/// <summary>
			/// Sample Region Units Label.
			/// </summary>
			private System.Windows.Forms.Label _lblCoordinateType;

		/// <summary>
		/// The hexagon data group box.
		/// </summary>
		private System.Windows.Forms.GroupBox _gbxHexagon;
			/// <summary>
			/// Container for the hexagon data control group box.
			/// </summary>
			private System.Windows.Forms.TableLayoutPanel _tlpHexagon;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblGEvenCol;			

			/// <summary>
			/// Hexagon Data Display Group Box.
			/// </summary>
			private System.Windows.Forms.GroupBox _gbxScoring;
				/// <summary>
				/// The Calulation Type Radio Button.
				/// </summary>
				private System.Windows.Forms.RadioButton _rbnSum;            

				/// <summary>
				/// The Calulation Type Radio Button.
				/// </summary>
				private System.Windows.Forms.RadioButton _rbnOccurrence;    

				/// <summary>
				/// The Calulation Type Radio Button.
				/// </summary>
				private System.Windows.Forms.RadioButton _rbnMode;            

				/// <summary>
				/// The Calulation Type Radio Button.
				/// </summary>
				private System.Windows.Forms.RadioButton _rbnMean;            

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblInSampleRegion;          

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblInCurrentGrid;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblGOddCol;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblGRows;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblHectares;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblGHectares;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblGCount;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblZEvenCol;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblCount;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblZOddCol;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblZRows;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblZCount;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblRows;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblEvenCol;

			/// <summary>
			/// Hexagon Data Display Label.
			/// </summary>
			private System.Windows.Forms.Label _lblOddCol;

			/// <summary>
			/// Hexagon Data Display NumDouble Box.
			/// </summary>
			private HexSimGUIUtils.NumDoubleBox _nbxZHectares;

			/// <summary>
			/// The Generate Hexagon Control Button.
			/// </summary>
			private System.Windows.Forms.Button _btnGenerateHexmap; 

		/// <summary>
		/// The main menu strip.
		/// </summary>
		private System.Windows.Forms.MenuStrip _mnu;

			/// <summary>
			/// File menu.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuFile;

			/// <summary>
			/// Edit menu.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuEdit;

			/// <summary>
			/// Read raster data menu item.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuReadRaster;

			/// <summary>
			/// Show raster data menu item.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuShowRaster;

			/// <summary>
			/// Save bitmap file menu item.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuSaveBmp;

			/// <summary>
			/// Exit menu item.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuExit;

			/// <summary>
			/// Show region categories menu item.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuCategories;

			/// <summary>
			/// Build histogram menu item.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuHistogram;

			/// <summary>
			/// Snap region to grid menu item.
			/// </summary>
			private System.Windows.Forms.ToolStripMenuItem _mnuSnapToGrid;

		/// <summary>
		/// A separator line.
		/// </summary>
		private System.Windows.Forms.ToolStripSeparator _mnuSep1;

		/// <summary>
		/// The Manager of the workspace.
		/// </summary>
		private WorkspaceManager _sdMgr;

		/// <summary>
		/// The manager of the hexagon maps of the workspace.
		/// </summary>
		private HexmapsManager _hmm;

			/// <summary>
			/// The shortcut to the _hmm.Grid.
			/// </summary>
			GridGeometry _grid;

			/// <summary>
			/// The dimensions of the next grid to be built.
			/// </summary>
			GridDimensions _nextDim;

			/// <summary>
			/// Size and position of hexagon build area.
			/// </summary>
			HexDimensions _hex;

			/// <summary>
			/// The pixel map.
			/// </summary>
			RasterData _raster;

			/// <summary>
			/// The pixel alteration parameters.
			/// </summary>
			PixelCategories _categories;

			/// <summary>
			/// The sample region of the raster.
			/// </summary>
			SampleRegion _region;

			/// <summary>
			/// The window shift setting.
			/// </summary>
			double _shiftVal;

		/// <summary>
		/// A form to view the RasterData.
		/// </summary>
		private SampleRegionViewForm _zvForm;

		/// <summary>
		/// A form to modify _categories.
		/// </summary>
		private CategoriesDialog _catForm;

		/// <summary>
		/// The method to run to request that the workspace be changed.
		/// </summary>
		private SetWorkspaceDelegate _workspaceSetter;

		/// <summary>
		/// FullName of current ancillary data source, or empty if none.
		/// </summary>
		string _ancillaryFullName;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HexagonBuilderForm));
			this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this._gbxHexagon = new System.Windows.Forms.GroupBox();
			this._tlpHexagon = new System.Windows.Forms.TableLayoutPanel();
			this._btnGenerateHexmap = new System.Windows.Forms.Button();
			this._lblGEvenCol = new System.Windows.Forms.Label();
			this._gbxScoring = new System.Windows.Forms.GroupBox();
			this._rbnSum = new System.Windows.Forms.RadioButton();
			this._rbnOccurrence = new System.Windows.Forms.RadioButton();
			this._rbnMode = new System.Windows.Forms.RadioButton();
			this._rbnMean = new System.Windows.Forms.RadioButton();
			this._lblInSampleRegion = new System.Windows.Forms.Label();
			this._lblInCurrentGrid = new System.Windows.Forms.Label();
			this._lblGOddCol = new System.Windows.Forms.Label();
			this._lblGRows = new System.Windows.Forms.Label();
			this._nbxZHectares = new HexSimGUIUtils.NumDoubleBox();
			this._lblHectares = new System.Windows.Forms.Label();
			this._lblGHectares = new System.Windows.Forms.Label();
			this._lblGCount = new System.Windows.Forms.Label();
			this._lblZEvenCol = new System.Windows.Forms.Label();
			this._lblCount = new System.Windows.Forms.Label();
			this._lblZOddCol = new System.Windows.Forms.Label();
			this._lblZRows = new System.Windows.Forms.Label();
			this._lblZCount = new System.Windows.Forms.Label();
			this._lblRows = new System.Windows.Forms.Label();
			this._lblEvenCol = new System.Windows.Forms.Label();
			this._lblOddCol = new System.Windows.Forms.Label();
			this._gbxRegion = new System.Windows.Forms.GroupBox();
			this._tlpRegion = new System.Windows.Forms.TableLayoutPanel();
			this._nbxShift = new HexSimGUIUtils.NumDoubleBox();
			this._nbxHeight = new HexSimGUIUtils.NumDoubleBox();
			this._nbxWidth = new HexSimGUIUtils.NumDoubleBox();
			this._lblHeight = new System.Windows.Forms.Label();
			this._lblWidth = new System.Windows.Forms.Label();
			this._lblShift = new System.Windows.Forms.Label();
			this._nbxNorth = new HexSimGUIUtils.NumDoubleBox();
			this._nbxEast = new HexSimGUIUtils.NumDoubleBox();
			this._nbxWest = new HexSimGUIUtils.NumDoubleBox();
			this._lblNorth = new System.Windows.Forms.Label();
			this._lblWest = new System.Windows.Forms.Label();
			this._lblEast = new System.Windows.Forms.Label();
			this._nbxSouth = new HexSimGUIUtils.NumDoubleBox();
			this._lblSouth = new System.Windows.Forms.Label();
			this._rbnMeters = new System.Windows.Forms.RadioButton();
			this._rbnPixels = new System.Windows.Forms.RadioButton();
			this._lblCoordinateType = new System.Windows.Forms.Label();
			this._gbxRasterData = new System.Windows.Forms.GroupBox();
			this._tlpRasterData = new System.Windows.Forms.TableLayoutPanel();
			this._lblDataFile = new System.Windows.Forms.Label();
			this._tbxDatafileName = new System.Windows.Forms.TextBox();
			this._lblAncillary = new System.Windows.Forms.Label();
			this._cbxAncillary = new System.Windows.Forms.ComboBox();
			this._mnu = new System.Windows.Forms.MenuStrip();
			this._mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuReadRaster = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuShowRaster = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuSaveBmp = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuCategories = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuHistogram = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuSnapToGrid = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuSep1 = new System.Windows.Forms.ToolStripSeparator();
			this._tlpMain.SuspendLayout();
			this._gbxHexagon.SuspendLayout();
			this._tlpHexagon.SuspendLayout();
			this._gbxScoring.SuspendLayout();
			this._gbxRegion.SuspendLayout();
			this._tlpRegion.SuspendLayout();
			this._gbxRasterData.SuspendLayout();
			this._tlpRasterData.SuspendLayout();
			this._mnu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tlpMain
			// 
			this._tlpMain.ColumnCount = 1;
			this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpMain.Controls.Add(this._gbxHexagon, 0, 2);
			this._tlpMain.Controls.Add(this._gbxRegion, 0, 1);
			this._tlpMain.Controls.Add(this._gbxRasterData, 0, 0);
			this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpMain.Location = new System.Drawing.Point(0, 24);
			this._tlpMain.Name = "_tlpMain";
			this._tlpMain.RowCount = 3;
			this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpMain.Size = new System.Drawing.Size(469, 504);
			this._tlpMain.TabIndex = 0;
			// 
			// _gbxHexagon
			// 
			this._gbxHexagon.Controls.Add(this._tlpHexagon);
			this._gbxHexagon.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gbxHexagon.Location = new System.Drawing.Point(3, 277);
			this._gbxHexagon.Name = "_gbxHexagon";
			this._gbxHexagon.Size = new System.Drawing.Size(463, 224);
			this._gbxHexagon.TabIndex = 3;
			this._gbxHexagon.TabStop = false;
			this._gbxHexagon.Text = "Hexagon Data";
			// 
			// _tlpHexagon
			// 
			this._tlpHexagon.ColumnCount = 4;
			this._tlpHexagon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpHexagon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpHexagon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpHexagon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpHexagon.Controls.Add(this._btnGenerateHexmap, 0, 6);
			this._tlpHexagon.Controls.Add(this._lblGEvenCol, 2, 5);
			this._tlpHexagon.Controls.Add(this._gbxScoring, 3, 0);
			this._tlpHexagon.Controls.Add(this._lblInSampleRegion, 1, 0);
			this._tlpHexagon.Controls.Add(this._lblInCurrentGrid, 2, 0);
			this._tlpHexagon.Controls.Add(this._lblGOddCol, 2, 4);
			this._tlpHexagon.Controls.Add(this._lblGRows, 2, 3);
			this._tlpHexagon.Controls.Add(this._lblHectares, 0, 1);
			this._tlpHexagon.Controls.Add(this._lblGHectares, 2, 1);
			this._tlpHexagon.Controls.Add(this._lblGCount, 2, 2);
			this._tlpHexagon.Controls.Add(this._lblZEvenCol, 1, 5);
			this._tlpHexagon.Controls.Add(this._lblCount, 0, 2);
			this._tlpHexagon.Controls.Add(this._lblZOddCol, 1, 4);
			this._tlpHexagon.Controls.Add(this._lblZRows, 1, 3);
			this._tlpHexagon.Controls.Add(this._nbxZHectares, 1, 1);
			this._tlpHexagon.Controls.Add(this._lblZCount, 1, 2);
			this._tlpHexagon.Controls.Add(this._lblRows, 0, 3);
			this._tlpHexagon.Controls.Add(this._lblEvenCol, 0, 5);
			this._tlpHexagon.Controls.Add(this._lblOddCol, 0, 4);
			this._tlpHexagon.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpHexagon.Location = new System.Drawing.Point(3, 16);
			this._tlpHexagon.Name = "_tlpHexagon";
			this._tlpHexagon.RowCount = 7;
			this._tlpHexagon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this._tlpHexagon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this._tlpHexagon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this._tlpHexagon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this._tlpHexagon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this._tlpHexagon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this._tlpHexagon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this._tlpHexagon.Size = new System.Drawing.Size(457, 205);
			this._tlpHexagon.TabIndex = 0;
			// 
			// _btnGenerateHexmap
			// 
			this._btnGenerateHexmap.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this._tlpHexagon.SetColumnSpan(this._btnGenerateHexmap, 4);
			this._btnGenerateHexmap.Location = new System.Drawing.Point(164, 179);
			this._btnGenerateHexmap.Name = "_btnGenerateHexmap";
			this._btnGenerateHexmap.Size = new System.Drawing.Size(128, 23);
			this._btnGenerateHexmap.TabIndex = 1;
			this._btnGenerateHexmap.Text = "Build Hexagon Data";
			this._btnGenerateHexmap.Click += new System.EventHandler(this._btnGenerateHexmap_Click);
			// 
			// _lblGEvenCol
			// 
			this._lblGEvenCol.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblGEvenCol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblGEvenCol.Location = new System.Drawing.Point(219, 149);
			this._lblGEvenCol.Name = "_lblGEvenCol";
			this._lblGEvenCol.Size = new System.Drawing.Size(80, 20);
			this._lblGEvenCol.TabIndex = 38;
			this._lblGEvenCol.Text = "0";
			this._lblGEvenCol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _gbxScoring
			// 
			this._gbxScoring.Controls.Add(this._rbnSum);
			this._gbxScoring.Controls.Add(this._rbnOccurrence);
			this._gbxScoring.Controls.Add(this._rbnMode);
			this._gbxScoring.Controls.Add(this._rbnMean);
			this._gbxScoring.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gbxScoring.Location = new System.Drawing.Point(318, 3);
			this._gbxScoring.Margin = new System.Windows.Forms.Padding(16, 3, 3, 3);
			this._gbxScoring.Name = "_gbxScoring";
			this._tlpHexagon.SetRowSpan(this._gbxScoring, 5);
			this._gbxScoring.Size = new System.Drawing.Size(136, 139);
			this._gbxScoring.TabIndex = 29;
			this._gbxScoring.TabStop = false;
			this._gbxScoring.Text = "Calculate";
			// 
			// _rbnSum
			// 
			this._rbnSum.Location = new System.Drawing.Point(8, 88);
			this._rbnSum.Name = "_rbnSum";
			this._rbnSum.Size = new System.Drawing.Size(88, 24);
			this._rbnSum.TabIndex = 3;
			this._rbnSum.TabStop = true;
			this._rbnSum.Text = "Sum";
			this._rbnSum.UseVisualStyleBackColor = true;
			// 
			// _rbnOccurrence
			// 
			this._rbnOccurrence.Location = new System.Drawing.Point(8, 64);
			this._rbnOccurrence.Name = "_rbnOccurrence";
			this._rbnOccurrence.Size = new System.Drawing.Size(88, 24);
			this._rbnOccurrence.TabIndex = 2;
			this._rbnOccurrence.Text = "Occurrence";
			// 
			// _rbnMode
			// 
			this._rbnMode.Location = new System.Drawing.Point(8, 40);
			this._rbnMode.Name = "_rbnMode";
			this._rbnMode.Size = new System.Drawing.Size(88, 24);
			this._rbnMode.TabIndex = 1;
			this._rbnMode.Text = "Mode";
			// 
			// _rbnMean
			// 
			this._rbnMean.Checked = true;
			this._rbnMean.Location = new System.Drawing.Point(8, 16);
			this._rbnMean.Name = "_rbnMean";
			this._rbnMean.Size = new System.Drawing.Size(88, 24);
			this._rbnMean.TabIndex = 0;
			this._rbnMean.TabStop = true;
			this._rbnMean.Text = "Mean";
			// 
			// _lblInSampleRegion
			// 
			this._lblInSampleRegion.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblInSampleRegion.AutoSize = true;
			this._lblInSampleRegion.Location = new System.Drawing.Point(133, 8);
			this._lblInSampleRegion.Name = "_lblInSampleRegion";
			this._lblInSampleRegion.Size = new System.Drawing.Size(55, 13);
			this._lblInSampleRegion.TabIndex = 22;
			this._lblInSampleRegion.Text = "Next Build";
			this._lblInSampleRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblInCurrentGrid
			// 
			this._lblInCurrentGrid.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblInCurrentGrid.AutoSize = true;
			this._lblInCurrentGrid.Location = new System.Drawing.Point(219, 8);
			this._lblInCurrentGrid.Name = "_lblInCurrentGrid";
			this._lblInCurrentGrid.Size = new System.Drawing.Size(63, 13);
			this._lblInCurrentGrid.TabIndex = 23;
			this._lblInCurrentGrid.Text = "Current Grid";
			this._lblInCurrentGrid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblGOddCol
			// 
			this._lblGOddCol.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblGOddCol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblGOddCol.Location = new System.Drawing.Point(219, 120);
			this._lblGOddCol.Name = "_lblGOddCol";
			this._lblGOddCol.Size = new System.Drawing.Size(80, 20);
			this._lblGOddCol.TabIndex = 36;
			this._lblGOddCol.Text = "0";
			this._lblGOddCol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblGRows
			// 
			this._lblGRows.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblGRows.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblGRows.Location = new System.Drawing.Point(219, 91);
			this._lblGRows.Name = "_lblGRows";
			this._lblGRows.Size = new System.Drawing.Size(80, 20);
			this._lblGRows.TabIndex = 37;
			this._lblGRows.Text = "0";
			this._lblGRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblHectares
			// 
			this._lblHectares.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblHectares.AutoSize = true;
			this._lblHectares.Location = new System.Drawing.Point(13, 37);
			this._lblHectares.Name = "_lblHectares";
			this._lblHectares.Size = new System.Drawing.Size(114, 13);
			this._lblHectares.TabIndex = 20;
			this._lblHectares.Text = "Hectares per Hexagon";
			this._lblHectares.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lblGHectares
			// 
			this._lblGHectares.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblGHectares.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblGHectares.Location = new System.Drawing.Point(219, 33);
			this._lblGHectares.Name = "_lblGHectares";
			this._lblGHectares.Size = new System.Drawing.Size(80, 20);
			this._lblGHectares.TabIndex = 26;
			this._lblGHectares.Text = "0";
			this._lblGHectares.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblGCount
			// 
			this._lblGCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblGCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblGCount.Location = new System.Drawing.Point(219, 62);
			this._lblGCount.Name = "_lblGCount";
			this._lblGCount.Size = new System.Drawing.Size(80, 20);
			this._lblGCount.TabIndex = 27;
			this._lblGCount.Text = "0";
			this._lblGCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblZEvenCol
			// 
			this._lblZEvenCol.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblZEvenCol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblZEvenCol.Location = new System.Drawing.Point(133, 149);
			this._lblZEvenCol.Name = "_lblZEvenCol";
			this._lblZEvenCol.Size = new System.Drawing.Size(80, 20);
			this._lblZEvenCol.TabIndex = 32;
			this._lblZEvenCol.Text = "0";
			this._lblZEvenCol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblCount
			// 
			this._lblCount.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblCount.AutoSize = true;
			this._lblCount.Location = new System.Drawing.Point(39, 66);
			this._lblCount.Name = "_lblCount";
			this._lblCount.Size = new System.Drawing.Size(88, 13);
			this._lblCount.TabIndex = 21;
			this._lblCount.Text = "Hexagons in Grid";
			this._lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lblZOddCol
			// 
			this._lblZOddCol.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblZOddCol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblZOddCol.Location = new System.Drawing.Point(133, 120);
			this._lblZOddCol.Name = "_lblZOddCol";
			this._lblZOddCol.Size = new System.Drawing.Size(80, 20);
			this._lblZOddCol.TabIndex = 30;
			this._lblZOddCol.Text = "0";
			this._lblZOddCol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblZRows
			// 
			this._lblZRows.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblZRows.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblZRows.Location = new System.Drawing.Point(133, 91);
			this._lblZRows.Name = "_lblZRows";
			this._lblZRows.Size = new System.Drawing.Size(80, 20);
			this._lblZRows.TabIndex = 31;
			this._lblZRows.Text = "0";
			this._lblZRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxZHectares
			// 
			this._nbxZHectares.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxZHectares.AutoFormat = false;
			this._nbxZHectares.Decimals = 6;
			this._nbxZHectares.Location = new System.Drawing.Point(133, 33);
			this._nbxZHectares.Name = "_nbxZHectares";
			this._nbxZHectares.Number = 0;
			this._nbxZHectares.Size = new System.Drawing.Size(80, 20);
			this._nbxZHectares.TabIndex = 0;
			this._nbxZHectares.Text = "1234567.0000";
			// 
			// _lblZCount
			// 
			this._lblZCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblZCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._lblZCount.Location = new System.Drawing.Point(133, 62);
			this._lblZCount.Name = "_lblZCount";
			this._lblZCount.Size = new System.Drawing.Size(80, 20);
			this._lblZCount.TabIndex = 25;
			this._lblZCount.Text = "0";
			this._lblZCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblRows
			// 
			this._lblRows.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblRows.AutoSize = true;
			this._lblRows.Location = new System.Drawing.Point(60, 95);
			this._lblRows.Name = "_lblRows";
			this._lblRows.Size = new System.Drawing.Size(67, 13);
			this._lblRows.TabIndex = 34;
			this._lblRows.Text = "Rows in Grid";
			this._lblRows.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lblEvenCol
			// 
			this._lblEvenCol.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblEvenCol.AutoSize = true;
			this._lblEvenCol.Location = new System.Drawing.Point(3, 153);
			this._lblEvenCol.Name = "_lblEvenCol";
			this._lblEvenCol.Size = new System.Drawing.Size(124, 13);
			this._lblEvenCol.TabIndex = 35;
			this._lblEvenCol.Text = "Hexagons in Even Rows";
			this._lblEvenCol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lblOddCol
			// 
			this._lblOddCol.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblOddCol.AutoSize = true;
			this._lblOddCol.Location = new System.Drawing.Point(8, 124);
			this._lblOddCol.Name = "_lblOddCol";
			this._lblOddCol.Size = new System.Drawing.Size(119, 13);
			this._lblOddCol.TabIndex = 33;
			this._lblOddCol.Text = "Hexagons in Odd Rows";
			this._lblOddCol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _gbxRegion
			// 
			this._gbxRegion.Controls.Add(this._tlpRegion);
			this._gbxRegion.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gbxRegion.Location = new System.Drawing.Point(3, 87);
			this._gbxRegion.Name = "_gbxRegion";
			this._gbxRegion.Size = new System.Drawing.Size(463, 184);
			this._gbxRegion.TabIndex = 2;
			this._gbxRegion.TabStop = false;
			this._gbxRegion.Text = "Sample Region Control";
			// 
			// _tlpRegion
			// 
			this._tlpRegion.ColumnCount = 8;
			this._tlpRegion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRegion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRegion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this._tlpRegion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRegion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRegion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRegion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRegion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRegion.Controls.Add(this._nbxShift, 1, 3);
			this._tlpRegion.Controls.Add(this._nbxHeight, 1, 1);
			this._tlpRegion.Controls.Add(this._nbxWidth, 1, 2);
			this._tlpRegion.Controls.Add(this._lblHeight, 0, 1);
			this._tlpRegion.Controls.Add(this._lblWidth, 0, 2);
			this._tlpRegion.Controls.Add(this._lblShift, 0, 3);
			this._tlpRegion.Controls.Add(this._nbxNorth, 4, 1);
			this._tlpRegion.Controls.Add(this._nbxEast, 6, 2);
			this._tlpRegion.Controls.Add(this._nbxWest, 3, 2);
			this._tlpRegion.Controls.Add(this._lblNorth, 5, 0);
			this._tlpRegion.Controls.Add(this._lblWest, 3, 1);
			this._tlpRegion.Controls.Add(this._lblEast, 7, 1);
			this._tlpRegion.Controls.Add(this._nbxSouth, 4, 3);
			this._tlpRegion.Controls.Add(this._lblSouth, 5, 4);
			this._tlpRegion.Controls.Add(this._rbnMeters, 6, 5);
			this._tlpRegion.Controls.Add(this._rbnPixels, 7, 5);
			this._tlpRegion.Controls.Add(this._lblCoordinateType, 4, 5);
			this._tlpRegion.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpRegion.Location = new System.Drawing.Point(3, 16);
			this._tlpRegion.Name = "_tlpRegion";
			this._tlpRegion.RowCount = 6;
			this._tlpRegion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
			this._tlpRegion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
			this._tlpRegion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
			this._tlpRegion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
			this._tlpRegion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
			this._tlpRegion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
			this._tlpRegion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._tlpRegion.Size = new System.Drawing.Size(457, 165);
			this._tlpRegion.TabIndex = 0;
			// 
			// _nbxShift
			// 
			this._nbxShift.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxShift.AutoFormat = false;
			this._nbxShift.Decimals = 4;
			this._nbxShift.Location = new System.Drawing.Point(47, 84);
			this._nbxShift.Name = "_nbxShift";
			this._nbxShift.Number = 0;
			this._nbxShift.Size = new System.Drawing.Size(100, 20);
			this._nbxShift.TabIndex = 2;
			this._nbxShift.Text = "0.0000";
			// 
			// _nbxHeight
			// 
			this._nbxHeight.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxHeight.AutoFormat = false;
			this._nbxHeight.Decimals = 4;
			this._nbxHeight.Location = new System.Drawing.Point(47, 30);
			this._nbxHeight.Name = "_nbxHeight";
			this._nbxHeight.Number = 0;
			this._nbxHeight.Size = new System.Drawing.Size(100, 20);
			this._nbxHeight.TabIndex = 0;
			this._nbxHeight.Text = "0.0000";
			// 
			// _nbxWidth
			// 
			this._nbxWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxWidth.AutoFormat = false;
			this._nbxWidth.Decimals = 4;
			this._nbxWidth.Location = new System.Drawing.Point(47, 57);
			this._nbxWidth.Name = "_nbxWidth";
			this._nbxWidth.Number = 0;
			this._nbxWidth.Size = new System.Drawing.Size(100, 20);
			this._nbxWidth.TabIndex = 1;
			this._nbxWidth.Text = "0.0000";
			// 
			// _lblHeight
			// 
			this._lblHeight.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblHeight.AutoSize = true;
			this._lblHeight.Location = new System.Drawing.Point(3, 34);
			this._lblHeight.Name = "_lblHeight";
			this._lblHeight.Size = new System.Drawing.Size(38, 13);
			this._lblHeight.TabIndex = 18;
			this._lblHeight.Text = "Height";
			this._lblHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblWidth
			// 
			this._lblWidth.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblWidth.AutoSize = true;
			this._lblWidth.Location = new System.Drawing.Point(3, 61);
			this._lblWidth.Name = "_lblWidth";
			this._lblWidth.Size = new System.Drawing.Size(35, 13);
			this._lblWidth.TabIndex = 19;
			this._lblWidth.Text = "Width";
			this._lblWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblShift
			// 
			this._lblShift.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblShift.AutoSize = true;
			this._lblShift.Location = new System.Drawing.Point(3, 88);
			this._lblShift.Name = "_lblShift";
			this._lblShift.Size = new System.Drawing.Size(28, 13);
			this._lblShift.TabIndex = 20;
			this._lblShift.Text = "Shift";
			this._lblShift.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxNorth
			// 
			this._nbxNorth.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this._nbxNorth.AutoFormat = false;
			this._tlpRegion.SetColumnSpan(this._nbxNorth, 3);
			this._nbxNorth.Decimals = 4;
			this._nbxNorth.Location = new System.Drawing.Point(248, 31);
			this._nbxNorth.Name = "_nbxNorth";
			this._nbxNorth.Number = 0;
			this._nbxNorth.Size = new System.Drawing.Size(100, 20);
			this._nbxNorth.TabIndex = 3;
			this._nbxNorth.Text = "1234567.0000";
			this._nbxNorth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _nbxEast
			// 
			this._nbxEast.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxEast.AutoFormat = false;
			this._tlpRegion.SetColumnSpan(this._nbxEast, 2);
			this._nbxEast.Decimals = 4;
			this._nbxEast.Location = new System.Drawing.Point(324, 57);
			this._nbxEast.Name = "_nbxEast";
			this._nbxEast.Number = 0;
			this._nbxEast.Size = new System.Drawing.Size(100, 20);
			this._nbxEast.TabIndex = 5;
			this._nbxEast.Text = "1234567.0000";
			this._nbxEast.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _nbxWest
			// 
			this._nbxWest.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxWest.AutoFormat = false;
			this._tlpRegion.SetColumnSpan(this._nbxWest, 2);
			this._nbxWest.Decimals = 4;
			this._nbxWest.Location = new System.Drawing.Point(177, 57);
			this._nbxWest.Name = "_nbxWest";
			this._nbxWest.Number = 0;
			this._nbxWest.Size = new System.Drawing.Size(100, 20);
			this._nbxWest.TabIndex = 4;
			this._nbxWest.Text = "1234567.0000";
			this._nbxWest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _lblNorth
			// 
			this._lblNorth.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this._lblNorth.AutoSize = true;
			this._lblNorth.Location = new System.Drawing.Point(284, 14);
			this._lblNorth.Name = "_lblNorth";
			this._lblNorth.Size = new System.Drawing.Size(33, 13);
			this._lblNorth.TabIndex = 27;
			this._lblNorth.Text = "North";
			this._lblNorth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblWest
			// 
			this._lblWest.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this._lblWest.AutoSize = true;
			this._lblWest.Location = new System.Drawing.Point(177, 41);
			this._lblWest.Name = "_lblWest";
			this._lblWest.Size = new System.Drawing.Size(32, 13);
			this._lblWest.TabIndex = 29;
			this._lblWest.Text = "West";
			this._lblWest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblEast
			// 
			this._lblEast.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this._lblEast.AutoSize = true;
			this._lblEast.Location = new System.Drawing.Point(387, 41);
			this._lblEast.Name = "_lblEast";
			this._lblEast.Size = new System.Drawing.Size(28, 13);
			this._lblEast.TabIndex = 30;
			this._lblEast.Text = "East";
			this._lblEast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _nbxSouth
			// 
			this._nbxSouth.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._nbxSouth.AutoFormat = false;
			this._tlpRegion.SetColumnSpan(this._nbxSouth, 3);
			this._nbxSouth.Decimals = 4;
			this._nbxSouth.Location = new System.Drawing.Point(248, 84);
			this._nbxSouth.Name = "_nbxSouth";
			this._nbxSouth.Number = 0;
			this._nbxSouth.Size = new System.Drawing.Size(100, 20);
			this._nbxSouth.TabIndex = 6;
			this._nbxSouth.Text = "1234567.0000";
			this._nbxSouth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _lblSouth
			// 
			this._lblSouth.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._lblSouth.AutoSize = true;
			this._lblSouth.Location = new System.Drawing.Point(283, 108);
			this._lblSouth.Name = "_lblSouth";
			this._lblSouth.Size = new System.Drawing.Size(35, 13);
			this._lblSouth.TabIndex = 28;
			this._lblSouth.Text = "South";
			this._lblSouth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _rbnMeters
			// 
			this._rbnMeters.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._rbnMeters.AutoSize = true;
			this._rbnMeters.Checked = true;
			this._rbnMeters.Location = new System.Drawing.Point(324, 141);
			this._rbnMeters.Name = "_rbnMeters";
			this._rbnMeters.Size = new System.Drawing.Size(57, 17);
			this._rbnMeters.TabIndex = 7;
			this._rbnMeters.TabStop = true;
			this._rbnMeters.Text = "Meters";
			// 
			// _rbnPixels
			// 
			this._rbnPixels.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._rbnPixels.AutoSize = true;
			this._rbnPixels.Location = new System.Drawing.Point(387, 141);
			this._rbnPixels.Name = "_rbnPixels";
			this._rbnPixels.Size = new System.Drawing.Size(52, 17);
			this._rbnPixels.TabIndex = 8;
			this._rbnPixels.Text = "Pixels";
			// 
			// _lblCoordinateType
			// 
			this._lblCoordinateType.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblCoordinateType.AutoSize = true;
			this._tlpRegion.SetColumnSpan(this._lblCoordinateType, 2);
			this._lblCoordinateType.Location = new System.Drawing.Point(215, 143);
			this._lblCoordinateType.Name = "_lblCoordinateType";
			this._lblCoordinateType.Size = new System.Drawing.Size(85, 13);
			this._lblCoordinateType.TabIndex = 24;
			this._lblCoordinateType.Text = "Coordinate Type";
			this._lblCoordinateType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _gbxRasterData
			// 
			this._gbxRasterData.Controls.Add(this._tlpRasterData);
			this._gbxRasterData.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gbxRasterData.Location = new System.Drawing.Point(3, 3);
			this._gbxRasterData.Name = "_gbxRasterData";
			this._gbxRasterData.Size = new System.Drawing.Size(463, 78);
			this._gbxRasterData.TabIndex = 0;
			this._gbxRasterData.TabStop = false;
			this._gbxRasterData.Text = "Raster Data";
			// 
			// _tlpRasterData
			// 
			this._tlpRasterData.ColumnCount = 3;
			this._tlpRasterData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRasterData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpRasterData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpRasterData.Controls.Add(this._lblDataFile, 0, 0);
			this._tlpRasterData.Controls.Add(this._tbxDatafileName, 1, 0);
			this._tlpRasterData.Controls.Add(this._lblAncillary, 0, 1);
			this._tlpRasterData.Controls.Add(this._cbxAncillary, 1, 1);
			this._tlpRasterData.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpRasterData.Location = new System.Drawing.Point(3, 16);
			this._tlpRasterData.Name = "_tlpRasterData";
			this._tlpRasterData.RowCount = 2;
			this._tlpRasterData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tlpRasterData.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tlpRasterData.Size = new System.Drawing.Size(457, 59);
			this._tlpRasterData.TabIndex = 0;
			// 
			// _lblDataFile
			// 
			this._lblDataFile.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblDataFile.AutoSize = true;
			this._lblDataFile.Location = new System.Drawing.Point(3, 8);
			this._lblDataFile.Name = "_lblDataFile";
			this._lblDataFile.Size = new System.Drawing.Size(80, 13);
			this._lblDataFile.TabIndex = 0;
			this._lblDataFile.Text = "Current Datafile";
			this._lblDataFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbxDatafileName
			// 
			this._tbxDatafileName.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this._tlpRasterData.SetColumnSpan(this._tbxDatafileName, 2);
			this._tbxDatafileName.Location = new System.Drawing.Point(118, 4);
			this._tbxDatafileName.Name = "_tbxDatafileName";
			this._tbxDatafileName.ReadOnly = true;
			this._tbxDatafileName.Size = new System.Drawing.Size(336, 20);
			this._tbxDatafileName.TabIndex = 0;
			this._tbxDatafileName.TabStop = false;
			this._tbxDatafileName.WordWrap = false;
			// 
			// _lblAncillary
			// 
			this._lblAncillary.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblAncillary.AutoSize = true;
			this._lblAncillary.Location = new System.Drawing.Point(3, 37);
			this._lblAncillary.Name = "_lblAncillary";
			this._lblAncillary.Size = new System.Drawing.Size(109, 13);
			this._lblAncillary.TabIndex = 2;
			this._lblAncillary.Text = "Ancillary Data Source";
			this._lblAncillary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbxAncillary
			// 
			this._cbxAncillary.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this._tlpRasterData.SetColumnSpan(this._cbxAncillary, 2);
			this._cbxAncillary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxAncillary.FormattingEnabled = true;
			this._cbxAncillary.Location = new System.Drawing.Point(118, 33);
			this._cbxAncillary.Name = "_cbxAncillary";
			this._cbxAncillary.Size = new System.Drawing.Size(336, 21);
			this._cbxAncillary.TabIndex = 1;
			this._cbxAncillary.SelectionChangeCommitted += new System.EventHandler(this._cbxAncillary_SelectionChangeCommitted);
			// 
			// _mnu
			// 
			this._mnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._mnuFile,
			this._mnuEdit});
			this._mnu.Location = new System.Drawing.Point(0, 0);
			this._mnu.Name = "_mnu";
			this._mnu.Size = new System.Drawing.Size(469, 24);
			this._mnu.TabIndex = 1;
			this._mnu.Text = "menuStrip1";
			// 
			// _mnuFile
			// 
			this._mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._mnuReadRaster,
			this._mnuShowRaster,
			this._mnuSaveBmp,
			this._mnuSep1,
			this._mnuExit});
			this._mnuFile.Name = "_mnuFile";
			this._mnuFile.Size = new System.Drawing.Size(35, 20);
			this._mnuFile.Text = "File";
			this._mnuFile.DropDownOpening += new System.EventHandler(this._mnuFile_DropDownOpening);
			// 
			// _mnuReadRaster
			// 
			this._mnuReadRaster.Name = "_mnuReadRaster";
			this._mnuReadRaster.Size = new System.Drawing.Size(219, 22);
			this._mnuReadRaster.Text = "&Read Raster Data";
			this._mnuReadRaster.Click += new System.EventHandler(this._mnuReadRaster_Click);
			// 
			// _mnuShowRaster
			// 
			this._mnuShowRaster.Name = "_mnuShowRaster";
			this._mnuShowRaster.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D;
			this._mnuShowRaster.Size = new System.Drawing.Size(219, 22);
			this._mnuShowRaster.Text = "&Display Raster Data";
			this._mnuShowRaster.Click += new System.EventHandler(this._mnuShowRaster_Click);
			// 
			// _mnuSaveBmp
			// 
			this._mnuSaveBmp.Name = "_mnuSaveBmp";
			this._mnuSaveBmp.Size = new System.Drawing.Size(219, 22);
			this._mnuSaveBmp.Text = "Save Bitmap";
			this._mnuSaveBmp.Click += new System.EventHandler(this._mnuSaveBmp_Click);
			// 
			// _mnuExit
			// 
			this._mnuExit.Name = "_mnuExit";
			this._mnuExit.Size = new System.Drawing.Size(219, 22);
			this._mnuExit.Text = "E&xit";
			this._mnuExit.Click += new System.EventHandler(this._mnuExit_Click);
			// 
			// _mnuEdit
			// 
			this._mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._mnuCategories,
			this._mnuHistogram,
			this._mnuSnapToGrid});
			this._mnuEdit.Name = "_mnuEdit";
			this._mnuEdit.Size = new System.Drawing.Size(37, 20);
			this._mnuEdit.Text = "Edit";
			this._mnuEdit.DropDownOpening += new System.EventHandler(this._mnuEdit_DropDownOpening);
			// 
			// _mnuCategories
			// 
			this._mnuCategories.Name = "_mnuCategories";
			this._mnuCategories.Size = new System.Drawing.Size(183, 22);
			this._mnuCategories.Text = "Show &Categories";
			this._mnuCategories.Click += new System.EventHandler(this._mnuCategories_Click);
			// 
			// _mnuHistogram
			// 
			this._mnuHistogram.Name = "_mnuHistogram";
			this._mnuHistogram.Size = new System.Drawing.Size(183, 22);
			this._mnuHistogram.Text = "Build &Histogram";
			this._mnuHistogram.Click += new System.EventHandler(this._mnuHistogram_Click);
			// 
			// _mnuSnapToGrid
			// 
			this._mnuSnapToGrid.Name = "_mnuSnapToGrid";
			this._mnuSnapToGrid.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
			this._mnuSnapToGrid.Size = new System.Drawing.Size(183, 22);
			this._mnuSnapToGrid.Text = "S&nap to Grid";
			this._mnuSnapToGrid.Click += new System.EventHandler(this._mnuSnapToGrid_Click);
			// 
			// _mnuSep1
			// 
			this._mnuSep1.Name = "_mnuSep1";
			this._mnuSep1.Size = new System.Drawing.Size(216, 6);
			// 
			// HexagonBuilderForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(469, 528);
			this.Controls.Add(this._tlpMain);
			this.Controls.Add(this._mnu);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this._mnu;
			this.MaximizeBox = false;
			this.Name = "HexagonBuilderForm";
			this.Text = "Hexagon Data Constructor";
			this._tlpMain.ResumeLayout(false);
			this._gbxHexagon.ResumeLayout(false);
			this._tlpHexagon.ResumeLayout(false);
			this._tlpHexagon.PerformLayout();
			this._gbxScoring.ResumeLayout(false);
			this._gbxRegion.ResumeLayout(false);
			this._tlpRegion.ResumeLayout(false);
			this._tlpRegion.PerformLayout();
			this._gbxRasterData.ResumeLayout(false);
			this._tlpRasterData.ResumeLayout(false);
			this._tlpRasterData.PerformLayout();
			this._mnu.ResumeLayout(false);
			this._mnu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Gets or sets the workspace setter delegate.
		/// If a workspace is changed, this tool needs to request MainForm
		/// to change the workspace.
		/// </summary>
		public SetWorkspaceDelegate WorkspaceSetter
		{
			set
			{
				_workspaceSetter = value;
			}
		}

		/// <summary>
		/// The supplied workspace will be the one that is checked against to
		/// ensure that hexagon data generated is acceptable to the workspace.
		/// The MainForm decides whether to show this form based on whether
		/// the workspace is valid to start with.
		/// </summary>
		/// <param name="sdMgr">The workspace object to use.</param>
		public HexagonBuilderForm(WorkspaceManager sdMgr)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These may be null at this point in time.
			_sdMgr = sdMgr;
			// _hmm must not be null by now, because its Changed event is subscribed below. _hmm
			// and _grid are assigned only here and never refreshed after a workspace change.
			_hmm = _sdMgr.HMMgr;
			_grid = _sdMgr.Grid;

			// Initialize information.
			_hex = new HexDimensions();

			// Initialize with defaults. This form is designed to make it
			// difficult to specify new category weights that could cause
			// the workspace to be misaligned. A category index number only
			// makes sense when external categories are the same.
			_categories = new PixelCategories();

			// Set the current Hexagon size settings.
			_nbxZHectares.Number = 0;

			// Attempt to initialize samaple region to something usable.
			_region = new SampleRegion();

			// Initialize the window controls.
			UpdateSampleRegionControls();

			// Use the non-clashing event handler to set anything related to
			// the selected window control value.
			SetSampleRegionEvents();

			// Use the non-clashing event handler to set anything related to
			// the hectare setting.
			SetSampleAreaCountEvents();

			// Use the appropriate grid size on changes to the HexMap Manager.
			_hmm.Changed += new HexSimDomain.SpatialSeriesManager<HexMapSeries,HexMap>.ChangedEventHandler(_hmm_Changed);

			// Catch NumDoubleBox KeyUp.
			_nbxHeight.KeyUp += new KeyEventHandler(_nbx_KeyUp);
			// Every number box shares one Enter-key handler.
			_nbxWidth.KeyUp += new KeyEventHandler(_nbx_KeyUp);
			_nbxShift.KeyUp += new KeyEventHandler(_nbx_KeyUp);
			_nbxNorth.KeyUp += new KeyEventHandler(_nbx_KeyUp);
			_nbxWest.KeyUp += new KeyEventHandler(_nbx_KeyUp);
			_nbxEast.KeyUp += new KeyEventHandler(_nbx_KeyUp);
			_nbxSouth.KeyUp += new KeyEventHandler(_nbx_KeyUp);
			_nbxZHectares.KeyUp += new KeyEventHandler(_nbx_KeyUp);
		}

		/// <summary>
		/// Request that the Main Form set the Current Workspace.
		/// </summary>
		/// <param name="workspaceFullName">The full path to the new workspace.</param>
		/// <returns>A MethodResult. The MainForm should inform the user if the method
		/// is not successful.</returns>
		private MethodResult DoSetWorkspace(string workspaceFullName)
		{
			// A missing delegate gives a failed result with a message instead of an exception.
			MethodResult result = new MethodResult (_workspaceSetter != null);

			if (!result) {
				result.Text =
					"No SetWorkspace delegate method assigned!\n" +
					"Please report this error to HexSim development.";
			}
			else {
				result = _workspaceSetter(workspaceFullName);
			}

			return result;
		}

		/// <summary>
		/// Saves the current sample region to a bitmap file.
		/// </summary>
		private void DoSaveBmp()
		{
			if (_region.RasterData == null) {
				MessageBox.Show(
					"There is currently no sample region to save an image of.",
					"Raster Data Unavailable",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			// Ask for, and validate, the proposed filename.
			SaveFileDialog fileDialog = new SaveFileDialog();
			fileDialog.Title = "Save Sample Region Image";
			fileDialog.Filter = "bmp files (*.bmp)|*.bmp";

			DialogResult dResult;
			dResult = fileDialog.ShowDialog();

			if (dResult != DialogResult.OK) {
				return;
			}

			string imageFileName = fileDialog.FileName;
			string extString = Path.GetExtension(imageFileName);
			ImageFormat imageFormat;
			string callerInfo;
			// The extension comparison ignores case. A name with no extension gives an empty
			// string and is rejected.
			if (".bmp" == extString.ToLower()) {
				imageFormat = ImageFormat.Bmp;
			}
			else {
				callerInfo = "Cannot save image data as a \"" + extString + "\" file.";
				MessageBox.Show(
					callerInfo,
					"Unsupported Format",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			System.Drawing.Rectangle pixelArea;
			UTMcoordinates utm;
			// The pixel rectangle and its UTM edges come from one call, so the bitmap and its
			// control file describe the same area.
			_region.GetPixelRegistration (out pixelArea, out utm);

			// Check for invalid data.
			byte[] invalidIndexList = _region.RasterData.GetInvalidColorIndices (pixelArea);

			// Unmapped colour indices are a warning only. OK saves anyway.
			if (invalidIndexList.Length > 0) {
				callerInfo = GetInvalidIndexWarningString (invalidIndexList);
				dResult = MessageBox.Show(
					callerInfo,
					"Invalid Color Data Exists",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Exclamation);
				if (dResult != DialogResult.OK) {
					return;
				}
			}

			Cursor dataStoredCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			MethodResult result = _region.RasterData.WriteBmpFile(imageFileName, pixelArea);

			if (result) {
				// The control file is written only after the bitmap succeeds, and it shares the
				// bitmap's base name.
				string controlFileName = Path.ChangeExtension (imageFileName, ".ctrl");
				ControlFile clFile = new ControlFile (controlFileName);
				result = clFile.Write (utm, _categories, _region.RasterData.PixelSize);
			}
		
			// The cursor is restored before any failure message is shown.
			Cursor.Current = dataStoredCursor;

			if (!result) {
				callerInfo =
					"Unable to generate the requested bitmap file.\n" +
					result.Text;
				MessageBox.Show(
					callerInfo,
					"Save Bitmap Failed",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Snap the sample region to the nearest whole hex cell so as to align the centers
		/// of the pixels at the corners of the sample region with the centers of
		/// the hexes of the grid.
		/// </summary>
		private void DoSnapToGrid()
		{
			if (_region.RasterData == null) {
				string title = "Raster Data Unavailable";
				string message = "There is currently no sample region to snap.";
				MessageBox.Show(
					message,
					title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}
			if (!_grid.Valid) {
				string title = "No Grid Geometry";
				string message = "Cannot set sample region to grid without grid data.";
				MessageBox.Show(
					message,
					title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			_region.SetRegion(_grid.UTM);
		}

		/// <summary>
		/// Handle the process of reading in and informing other controls of
		/// new raster data.
		/// </summary>
		private void DoReadRasterData()
		{
			// Pick up raster data file.
			FileDialog fileDialog = new OpenFileDialog();
			fileDialog.Title = "Select Raster Data File";
			fileDialog.Filter = "bmp files (*.bmp)|*.bmp";
			if (_sdMgr.CurrentWorkspaceIsValid) {
				// Make using a workspace a little easier.
				fileDialog.InitialDirectory = _sdMgr.CurrentWorkspace.BitmapDataDir.FullName;
			}

			DialogResult dResult = fileDialog.ShowDialog();
			if (dResult != DialogResult.OK) {
				return;
			}

			// Read in any new raster data.
			Cursor dataStoredCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// The old raster is kept so that a failed or declined load can put it back. The new
			// object has to replace _raster before Load, because Load fills the object it is
			// called on.
			RasterData savedRaster = _raster;
			_raster = new RasterData();
			MethodResult result = _raster.Load(fileDialog.FileName);
			if (!result) {
				// Only an Error level aborts outright. Lesser failures describe inconsistent data
				// that the user may accept with OK.
				if (result.Level == MethodResult.FailLevel.Error) {
					MessageBox.Show(
						result.Text,
						"Unuseable Raster Data",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					_raster = savedRaster;
					return;
				}
				else {
					dResult = MessageBox.Show(
						result.Text,
						"Inconsistent Raster Data",
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Error);
					if (dResult != DialogResult.OK) {
						_raster = savedRaster;
						return;
					}
				}
			}
			// Categories are cleared before the control file is read, so categories from the
			// previous raster cannot mix with the new one.
			_categories.Clear();

			// Make sure object and file contents match.
			ControlFile controlFile = new ControlFile(fileDialog.FileName);
			if (controlFile.Exists())
			{
				controlFile.ReadCategories(_categories);
			}

			// An empty category set means no control file, or one with no active categories. In
			// that case categories are derived from the pixel values themselves.
			if (_categories.Active == 0) {
				_categories.SetCategoriesByPixel(_raster);
			}
			// The palette is built only after the category set is final, because it is derived
			// from _categories.
			_raster.SetBitmapPalette(_categories);
			// Make sure a .ctrl file exists for every .bmp file.
			if (!controlFile.Exists()) {
				// A control file is written only when none exists, so an existing file is never
				// replaced here. A failure is reported as a warning and the load continues.
				result = controlFile.Write (_raster.UTM, _categories, _raster.PixelSize);
				if (!result) {
					string infoString = "The specified .bmp file does not have a matching .ctrl file and\n" +
										"the attempt to create a .ctrl file failed for the following reason:\n\n" +
										result.Text + "\n\n" +
										"The .bmp data is usable as-is, but .ctrl file data is not available for editing.";
					MessageBox.Show(infoString, "Ctrl File Creation Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			// This will force the data to be accessible.
			_region.RasterData = _raster;
			if (_grid.Valid) {
				// Use the saved grid edges as the initial region placement, if present.
				_region.SetRegion(_grid.UTM);
			}

			// Make sure controls reflect new data.
			UpdateSampleRegionControls();
			// Removing before adding keeps repeated loads from stacking handlers. Removing a
			// handler that was never added does nothing.
			_region.UTMChanged -= new HexSimDomain.SampleRegion.UTMChangedEventHandler(_regionUTMChanged);
			_region.UTMChanged += new HexSimDomain.SampleRegion.UTMChangedEventHandler(_regionUTMChanged);

			// The new raster data may have an associated ancilary data source.
			_ancillaryFullName = controlFile.FullName;
			UpdateAncillaryDataControl(fileDialog.FileName);
			Cursor.Current = dataStoredCursor;

			// Make sure the category dialog reflects the new data.
			if (_catForm != null && !_catForm.IsDisposed) {
				_catForm.SetCategories(_categories);
			}

			// Make sure the region viewer reflects the new data.
			if (_zvForm != null && !_zvForm.IsDisposed) {
				_zvForm.ResetState(_region, _categories);
			}

			// Show the end of the file name in the text box.
			_tbxDatafileName.Text = _raster.PathName;
			_tbxDatafileName.Focus();
			_tbxDatafileName.SelectionStart = _tbxDatafileName.Text.Length;

			// Initialize hexagon area.
			InitializeSampleHexAreaCount();
			UpdateSampleHexCount();

			SetChangePermission(_raster != null);
		}

		/// <summary>
		/// Create a workspace and hxn file for the current sample region and hex area count
		/// parameters.
		/// </summary>
		private void DoGenerateHexmap()
		{
			if (!ValidHexMapGenerationParameterization()) {
				return;
			}

			MethodResult result;
			DialogResult dResult;

			// Make sure user understands a grid relocation event,
			// get a new workspace name and relocate, if needed.
			string workspaceFullName = _sdMgr.CurrentWorkspaceIsValid ? _sdMgr.CurrentWorkspace.FullName : "";
			string workspaceGridFullName = _sdMgr.CurrentWorkspaceIsValid ? _sdMgr.CurrentWorkspace.GridFileFullName : "";
			StringBuilder buildStr = new StringBuilder();

			// A new workspace is required when the chosen hexagon area and region do not fit the
			// current grid, or when there is no valid workspace. The explanatory text is added
			// only for the first case.
			bool bNewWSnecessary = !_grid.GridCompatible(_hex.Area, _region);

			if (bNewWSnecessary) {
				buildStr.Append("The sampling grid geometry differs from the");
				buildStr.Append(" current workspace's grid geometry.");
				buildStr.Append(Environment.NewLine);
				buildStr.Append(Environment.NewLine);
			}

			bNewWSnecessary |= !_sdMgr.CurrentWorkspaceIsValid;

			if (bNewWSnecessary) {
				buildStr.Append("You must specifiy a new workspace for hexagon ");
				buildStr.Append(" data generated from this sampling geometry.");
				SaveWorkspaceDialog workspaceDialog = new SaveWorkspaceDialog ( _sdMgr );
				workspaceDialog.InfoText = buildStr.ToString();
				workspaceDialog.InfoTextColor = System.Drawing.Color.Red;

				dResult = workspaceDialog.ShowDialog();
				if (dResult != DialogResult.OK) {
					return;
				}

				workspaceFullName = workspaceDialog.WorkspaceFullName;
				workspaceGridFullName = workspaceDialog.GridFileFullName;
			}

			// Get parameters.
			SeriesStepChooserForm stepDialog = new SeriesStepChooserForm();
			// When a new workspace is being created, no series manager is passed, because _hmm
			// still belongs to the current workspace.
			stepDialog.SetSpatialSeriesManager(bNewWSnecessary ? null : _hmm);

			dResult = stepDialog.ShowDialog();
			if (dResult != DialogResult.OK) {
				return;
			}
			// Make sure the rest of the dialog has been drawn into.
			this.Refresh();

			Cursor dataStoredCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// Set the parameterization to create an objectified representation of the data
			// and its source that can be serialized/deserialized.
			HexMapSource mapSource = new HexMapSource(
				stepDialog.SeriesName,
				stepDialog.TimeStep,
				_hex,
				_grid,
				_raster,
				_region,
				_categories,
				GetScoring(),
				100u,
				_sdMgr);

			if (bNewWSnecessary)
			{
				// Create a workspace on the new grid.
				GridGeometry newGrid = new GridGeometry();
				// The hexagon width is kept in meters and converted to pixels for the new grid.
				// For example, 150 m hexagons on 30 m pixels are 5 pixels wide.
				HexDimensions width = new HexDimensions (CoordinateType.pixels, _hex.Width / _raster.PixelSize);
				newGrid.UpdateGeometry (width, _region, _raster.PixelSize, _hex.Area);
				result = _sdMgr.CreateWorkspace(workspaceGridFullName, newGrid);
				if (!result) {
					result.Text =
						"Could not create workspace:\n" +
						"\"" + workspaceFullName +"\"" +
						"\n\n" +
						result.Text;
					MessageBox.Show(
						result.Text,
						"Hexagon Data Generation Failed",
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
					return;
				}
				// Initialize HexMaps available for association with bitmap.
				result = DoSetWorkspace (workspaceFullName);
				if (!result) {
					MessageBox.Show(
						result.Text,
						"Hexagon Data Generation Failed",
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
					return;
				}
			}

			// The associated data needs to also exist in the workspace.
			string srcFileName = _raster.PathName;
			string dataFileName = Path.GetFileName ( srcFileName );
			// The destination is the workspace's Spatial Data\Bitmaps folder under the same file
			// name, for example <workspace>\Spatial Data\Bitmaps\land.bmp.
			string dstFileName = string.Format (
				"{0}{1}Spatial Data{1}Bitmaps{1}{2}",
				workspaceFullName,
				Path.DirectorySeparatorChar,
				dataFileName);
			string srcControlFileName = Path.ChangeExtension (srcFileName, ".ctrl");
			string dstControlFileName = Path.ChangeExtension (dstFileName, ".ctrl");

			// Copy the data unless it already comes from the workspace.
			if (!_raster.PathName.Contains(workspaceFullName)) {
				//We could be overwriting data.
				if (File.Exists (dstFileName) || File.Exists (dstControlFileName)) {
					// Existing bitmap or control files in the workspace are replaced only on Yes.
					// No aborts the whole build, and the builder is not run.
					dResult = MessageBox.Show (
						"Overwrite bitmap and control file?",
						"File(s) already exist in the current workspace.",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Error);
					if (dResult == DialogResult.Yes) {
						File.Copy(srcFileName, dstFileName, true);
						if (File.Exists (srcControlFileName)) {
							File.Copy(srcControlFileName, dstControlFileName, true);
						}
					} else {
						return;
					}
				}
				else {
					//No existing files, don't question user on action.
					File.Copy(srcFileName, dstFileName, true);
					if (File.Exists (srcControlFileName)) {
						File.Copy(srcControlFileName, dstControlFileName, true);
					}
				}
			}

			// Write a file to be read and used by an external process.
			mapSource.WriteHexMapParameterFile(
				string.Format ("{0}{1}Spatial Data{1}Bitmaps{1}{2}.HexMapParams.xml", workspaceFullName, Path.DirectorySeparatorChar, mapSource.Series));

			Process hexMapBuilder = new Process();
			hexMapBuilder.EnableRaisingEvents = true;

			string thisDir = Path.GetDirectoryName ( Assembly.GetExecutingAssembly().Location );
			// The builder executable is expected beside this assembly. The path is not quoted:
			// FileName is taken as it is, spaces included.
			string builderEXE = string.Format ("{0}{1}HexSimBuilder.exe", thisDir, Path.DirectorySeparatorChar);
			hexMapBuilder.StartInfo.FileName = builderEXE;

			//Note: The name should always be the default name.
			hexMapBuilder.StartInfo.Arguments = string.Format (
				"\"{0}{1}Spatial Data{1}Bitmaps{1}{2}.HexMapParams.xml\"",
				workspaceFullName,
				Path.DirectorySeparatorChar,
				mapSource.Series);
			// UseShellExecute must be false for CreateNoWindow to take effect.
			hexMapBuilder.StartInfo.UseShellExecute = false;
			hexMapBuilder.StartInfo.CreateNoWindow = true;

			// Start throws if the builder executable cannot be found. WaitForExit then blocks the
			// UI thread until the builder ends, which is why the wait cursor and the earlier
			// Refresh come first.
			hexMapBuilder.Start();

			// Wait for the builder to finish.
			hexMapBuilder.WaitForExit();

			// The workspace has to be reloaded after a build finishes,
			// since the build process runs outside of this application.
			result = DoSetWorkspace (workspaceFullName);
			if (!result) {
				MessageBox.Show(
					result.Text,
					"Hexagon Data Generation Failed",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			// Update the grid display.
			UpdateGridHexagonData();
			// After a build, the ancillary selection points at the control file copied into the
			// workspace. The list itself is rebuilt from the raster's own path and the workspace's
			// hexagon maps.
			_ancillaryFullName = dstControlFileName;
			UpdateAncillaryDataControl(_raster.PathName);
			Cursor.Current = dataStoredCursor;
		}

		/// <summary>
		/// The category dialog show backend.
		/// </summary>
		private void DoShowCategories()
		{
			if (_categories == null ||
				_categories.Active < 1) {
				string title = "Categories Data Unavailable";
				string message = "There is currently no categories data to display or modify.";
				MessageBox.Show(
					message,
					title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			// A single dialog instance is reused. It is recreated only after it has been closed
			// and disposed.
			if (_catForm == null || _catForm.IsDisposed) {
				_catForm = new CategoriesDialog(_categories, _sdMgr);
			}

			_catForm.Show();
			_catForm.Activate();
			if (_catForm.WindowState == FormWindowState.Minimized) {
				_catForm.WindowState = FormWindowState.Normal;
			}
		}

		/// <summary>
		/// The viewer backend.
		/// </summary>
		private void DoShowRegion()
		{
			if (_region.RasterData == null) {
				string title = "Raster Data Unavailable";
				string message = "There is currently no raster data to display.";
				MessageBox.Show(
					message,
					title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			if (_zvForm == null || _zvForm.IsDisposed) {
				_zvForm = new SampleRegionViewForm(_region, _categories, _grid);
				// The mouse handler is attached once per viewer instance, so a recreated viewer
				// gets it again.
				_zvForm.ImageMouseDown += new SampleRegionViewForm.ImageMouseDownEventHandler(_zvForm_MouseDown);
			}

			_zvForm.Show();
			_zvForm.Activate();
			if (_zvForm.WindowState == FormWindowState.Minimized) {
				_zvForm.WindowState = FormWindowState.Normal;
			}
		}

		/// <summary>
		/// Builds and displays a histogram using the data in the sample region.
		/// </summary>
		private void DoShowHistogram()
		{
			string title;
			string message;
			if (_region.RasterData == null) {
				title = "Raster Data Unavailable";
				message = "Please read in some raster data before generating histogram data.";
				MessageBox.Show(
					message,
					title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			Cursor dataStoredCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			string reportStr = _region.HistogramReportText (_categories);
			Cursor.Current = dataStoredCursor;

			RichMessageForm messageForm = new RichMessageForm();
			messageForm.Text = "Histogram Data";
			messageForm.MessageText = reportStr;
			messageForm.ShowDialog();
		}

		/// <summary>
		/// Copies raster image, and control file if one exists for the raster, to
		/// the current workspace if appropriate.
		/// </summary>
		/// <param name="raster">The raster that needs to have data linked to it.</param>
		/// <returns>A method result containing success if possible, and failure information
		/// elsewise.</returns>
		private MethodResult ArchiveRasterFile(RasterData raster)
		{
			// A bool converts to a MethodResult, so an invalid workspace returns failure at once.
			MethodResult result = _sdMgr.CurrentWorkspaceIsValid;
			if (!result) {
				return result;
			}

			try {
				// Check to make sure the raster data is part of the current workspace.
				// Before actully copying, do a sanity check on existence of data.
				WorkspaceInfo currWS = _sdMgr.CurrentWorkspace;
				string srcFileName = raster.PathName;
				string srcDir = Path.GetDirectoryName ( srcFileName );
				string bmpFileName = Path.GetFileName ( srcFileName );
				// The directory comparison is an exact string match. A path differing only in case
				// or a trailing separator counts as outside the workspace.
				if (srcDir != currWS.BitmapDataDir.FullName) {
					string dstFileName = string.Format (
						"{0}{1}{2}",
						currWS.BitmapDataDir.FullName,
						Path.DirectorySeparatorChar,
						bmpFileName);

					string srcCtrlName = Path.ChangeExtension (srcFileName, ".ctrl");
					string dstCtrlName = Path.ChangeExtension (dstFileName, ".ctrl");

					// Unlike the build step, this never overwrites. Any existing bitmap or control
					// file refuses the copy.
					bool dataExists = File.Exists (dstFileName) || File.Exists (dstCtrlName);

					result.Status = !dataExists;
					if (!result) {
						result.Text =
							"Cannot overwrite existing image data.";
					}
					else {
						File.Copy(srcFileName, dstFileName);
						// Here the control file is optional and is copied only when present.
						if ( File.Exists ( srcCtrlName ) ) {
							File.Copy(srcCtrlName, dstCtrlName);
						}
					}
				}
			}
			catch (Exception e) {
				// Any exception from the file operations becomes a failed result instead of
				// propagating.
				result.Status = false;
				result.Text = "An exception occurred:\n"
						+ e.ToString();
			}

			return result;
		}

		/// <summary>
		/// Generate a warning string. This notifies the user that invalid index values exist
		/// and generating the requested data may cause existing indice references to appear invalid.
		/// </summary>
		/// <param name="idxList">The list of invalid indices that currently exist.</param>
		/// <returns>A string suitable for a message box warning level message.</returns>
		private string GetInvalidIndexWarningString (byte[] idxList)
		{
			StringBuilder str = new StringBuilder();
			bool multiple = idxList.Length > 1;

			str.Append ("The current sample region contains");
			str.Append (" invalid color data.\n");
			str.AppendFormat (
				"\nThere {0} no {1} defined for color index {2}:",
				multiple ? "are" : "is",
				multiple ? "colors" : "color",
				multiple ? "references" : "reference",
				multiple ? ":\n" : " ");

			// Generate list.
			for (int i = 0; i < idxList.Length; i++) {
				// Items are comma-separated and the last ends the line. For example, indices 3 and
				// 7 give " 3, 7" followed by a newline.
				bool bEOL = i >= idxList.Length - 1;
				str.AppendFormat (
					" {0}{1}",
					idxList[i],
					bEOL ? "\n" : ",");
			}

			str.Append ("\nA Bitmap file created from this sample region may");
			str.Append (" contain missing or invalid colors.");
			str.Append ("\n\nClick OK to use the data anyway or");
			str.Append (" Cancel to avoid saving the selected sample region.");

			return str.ToString();
		}

		/// <summary>
		/// Set whether this dialog allows the user to make changes.
		/// This is part of a global state machine.
		/// </summary>
		/// <param name="val">Whether the user may change the state.</param>
		private void SetChangePermission(bool val)
		{
			_gbxRasterData.Enabled = val;
			_gbxRegion.Enabled = val;
			_gbxHexagon.Enabled = val;
		}

		/// <summary>
		/// Searches for datafiles in the current workspace, that contain usable category data.
		/// Presents these sources of data to the user to choose from.
		/// </summary>
		/// <param name="bmpFullName">The FullName of the current bitmap file, for
		/// a ctrl file match.</param>
		/// <returns>A dictionary containing the name of the file as the Dictionary key,
		/// and the title of the file as the Dictionary value.</returns>
		private Dictionary<string, string> GetAncillaryDataSources(string bmpFullName)
		{
			Dictionary<string, string> result = new Dictionary<string, string>(); 

			// Look for ctrl file matching current bitmap.
			string ctrlFullName = Path.ChangeExtension (bmpFullName, ".ctrl");
			// Keys are full paths, and Dictionary.Add throws on a duplicate key.
			if (File.Exists (ctrlFullName)) {
				string fileName = Path.GetFileName (ctrlFullName);
				result.Add (ctrlFullName, fileName);
			}

			// Look for HexMap files in current workspace.
			if (_sdMgr != null &&
				_sdMgr.CurrentWorkspaceIsValid) {
				WorkspaceInfo curWS = _sdMgr.CurrentWorkspace;
				foreach (FileInfo file in curWS.GetAllHexMapInfo()) {
					result.Add (file.FullName, file.Name);
				}
			}

			return result;
		}

		/// <summary>
		/// Updates the sample area ancillary data datasource listing controls.
		/// </summary>
		/// <param name="bmpFullName">The FullName of the current raster data.</param>
		private void UpdateAncillaryDataControl(string bmpFullName)
		{
			// Get HexMaps from workspace.
			Dictionary<string, string> sources = GetAncillaryDataSources (bmpFullName);

			// Make a list available.
			BindingSource src = new BindingSource (sources, null);

			// Binding on Key makes SelectedValue the full path, while the list shows only the file
			// name.
			_cbxAncillary.DataSource = src;
			_cbxAncillary.ValueMember = "Key";
			_cbxAncillary.DisplayMember = "Value";

			// Set to current member, if able to choose.
			_cbxAncillary.SelectedValue = _ancillaryFullName;
		}

		/// <summary>
		/// Checks the HexMap referenced by the hxnFullName parameter for proper header
		/// information and no corrupted data, copies the HexMap header information to
		/// _categories and _raster where applicable.
		/// </summary>
		/// <param name="hxnFullName">The HexMap to register pixel data to.</param>
		/// <returns>A MethodResult containing success and associated registration
		/// information, or error/warning containing a message.</returns>
		private MethodResult RegisterToHxnData(string hxnFullName)
		{
			MethodResult result = new MethodResult (true);

			// This reads _ancillaryFullName rather than the hxnFullName parameter. The only caller
			// passes that same value.
			HexMapContext context = HexMapContext.GetContext(_ancillaryFullName);

			if (context == null) {
				result.SetStatus (
					MethodResult.FailLevel.Error,
					string.Format (
						"Cannot read data from File \"{0}\".\nNo action performed.",
						Path.GetFileName (_ancillaryFullName)));
				return result;
			}

			HexMapHistory ancillaryHistory = context.History;

			// Check to see if file contains *anything* useable.
			// i.e. version number 6 or above contains source file name (GridMeta) information.
			if (context.Version < 6 ||
				(context.History.SourceFile ?? "") == ""
			) {
				result.SetStatus (
					MethodResult.FailLevel.Error,
					string.Format (
						"File \"{0}\" contains no usable data.\nNo action performed.",
						Path.GetFileName (_ancillaryFullName)));
				return result;
			}

			// Files of version 6 or 7 are downgraded to a warning. They still supply habitat
			// weights, but none of their placement values are used.
			if (context.Version < 8) {
				result.SetStatus (
					MethodResult.FailLevel.Warning,
					string.Format(
						"File \"{0}\" contains no usable registration data.\nOnly Category data will be set.",
						Path.GetFileName(_ancillaryFullName)));
			}

			// Copy relevant parameter information to Categories and RasterData.
			if (result.Level < MethodResult.FailLevel.Warning) {
				// pixelOrigin remains constant through absolute tracking.
				double PixelSize = ancillaryHistory.PixelSize;
				// Registration is copied only when the level is below Warn, so only files of
				// version 8 or above reach this step. Offsets are in pixels and are turned into
				// meters. For example, PixelOrigin.X 10 plus XOffset 5 at 30 m pixels gives 450 m.
				double xOffsetGridMeta, yOffsetGridMeta;
				System.Drawing.Point pixelOrigin = ancillaryHistory.PixelOrigin;

				xOffsetGridMeta = 
					(pixelOrigin.X + ancillaryHistory.XOffset) * PixelSize;
				yOffsetGridMeta = 
					(ancillaryHistory.PixelOrigin.Y + ancillaryHistory.YOffset) * PixelSize;

				UTMcoordinates utmCoords = new UTMcoordinates ();
				// The raster's north edge lies yOffsetGridMeta above the grid's north edge, and
				// its west edge lies xOffsetGridMeta west of the grid's west edge. South and East
				// then follow from the image size. For example, 1000 columns at 30 m puts East
				// 30,000 m past West.
				utmCoords.North = _grid.UTM.North + yOffsetGridMeta;
				utmCoords.South = utmCoords.North - _raster.ImageSize.Height * PixelSize;
				utmCoords.West = _grid.UTM.West - xOffsetGridMeta;
				utmCoords.East = utmCoords.West + _raster.ImageSize.Width * PixelSize;
				_raster.UTM = utmCoords;
				_raster.PixelSize = PixelSize;
			}

			// This relies on FailLevel ordering Warn below Error. Category weights are set for
			// both clean and warning results, and never after an Error.
			if (result.Level < MethodResult.FailLevel.Error) {
				result.AND (_categories.SetWeightsByIndex (ancillaryHistory.Habitats));
			}

			return result;
		}

		/// <summary>
		/// Handler for the _btnGenerateHexmap click event.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _btnGenerateHexmap_Click(object sender, System.EventArgs e)
		{
			DoGenerateHexmap();
		}

		/// <summary>
		/// Handle changes to the _cbxAncillary control.
		/// </summary>
		/// <param name="sender">Not Used.</param>
		/// <param name="e">Not Used.</param>
		private void _cbxAncillary_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Re-choosing the current source returns early, so the category weights are not reset.
			if (_ancillaryFullName == (string)_cbxAncillary.SelectedValue) {
				return;
			}

			MethodResult result = new MethodResult (true);
			try {
				// The new name is stored before the file is read. If reading throws,
				// _ancillaryFullName keeps the new value anyway.
				_ancillaryFullName = (string)_cbxAncillary.SelectedValue;
				// Get the control FileName, which has the same extents as the HexMap.
				if (_ancillaryFullName.EndsWith (".ctrl")) {
					// Read the files in for the OSF header values.
					ControlFile ctrl = new ControlFile (_ancillaryFullName);
					PixelCategories tempCategories = new PixelCategories ();
					ctrl.ReadCategories (tempCategories);
					// We don't actually need this bitmap.
					RasterData tempRaster = new RasterData ();
					ctrl.ReadRaster (tempRaster, false);

					// RasterData/Categories.
					_raster.UTM = tempRaster.UTM;
					_raster.PixelSize = tempRaster.PixelSize;

					// Set the weights to those found in the Ctrl file.
					if (tempCategories != null) {
						// Weights are matched by category index, so the source must share this
						// raster's category numbering.
						result = _categories.SetWeightsByIndex (tempCategories);
					}
					else {
						result.SetStatus (
							MethodResult.FailLevel.Error,
							"Cannot extract category data from ancillary data.");
					}
				}
				else if (_ancillaryFullName.EndsWith (HexMap.FileSuffix)) {
					// A selection ending in neither suffix does nothing, and the result stays
					// successful.
					result.AND (RegisterToHxnData (_ancillaryFullName));
				}
			}
			catch (System.Exception exc) {
				result.Status = false;
				result.Text =
					string.Format(
						"An exception occurred:\n{0}",
						exc.Message);
			}

			// Make sure the category dialog reflects the new data.
			if (_catForm != null && !_catForm.IsDisposed) {
				_catForm.SetCategories(_categories);
			}

			// Make sure the region viewer reflects the new data.
			if (_zvForm != null && !_zvForm.IsDisposed) {
				_zvForm.ResetState(_region, _categories);
				_zvForm.Refresh();
			}

			if (!result) {
				bool bError = result.Level == MethodResult.FailLevel.Error;
				string title = bError ? "Ancillary Data Error" : "Incomplete Ancillary Data";
				MessageBoxIcon icon = bError ? MessageBoxIcon.Exclamation : MessageBoxIcon.Hand;
				MessageBox.Show (result.Text, title, MessageBoxButtons.OK, icon);
			}
		}

		/// <summary>
		/// On opening the file menu, enable or disable items depending
		/// on whether data exists.
		/// </summary>
		/// <param name="sender">Not Used.</param>
		/// <param name="e">Not Used.</param>
		private void _mnuFile_DropDownOpening(object sender, System.EventArgs e)
		{
			bool bDataExists = _raster != null;
			_mnuShowRaster.Enabled = bDataExists;
			_mnuSaveBmp.Enabled = bDataExists;
		}

		/// <summary>
		/// On opening the edit menu, enable or disable items depending
		/// on whether data exists.
		/// </summary>
		/// <param name="sender">Not Used.</param>
		/// <param name="e">Not Used.</param>
		private void _mnuEdit_DropDownOpening(object sender, System.EventArgs e)
		{
			bool bDataExists = _raster != null;
			_mnuCategories.Enabled = bDataExists;
			_mnuHistogram.Enabled = bDataExists;
			_mnuSnapToGrid.Enabled = bDataExists;
		}

		/// <summary>
		/// Calls the read data frontend.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _mnuReadRaster_Click(object sender, System.EventArgs e)
		{
			DoReadRasterData();
		}

		/// <summary>
		/// Calls the show raster data frontend.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _mnuShowRaster_Click(object sender, System.EventArgs e)
		{
			DoShowRegion();
		}

		/// <summary>
		/// Calls the save raster as bitmap frontend.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _mnuSaveBmp_Click(object sender, System.EventArgs e)
		{
			DoSaveBmp();
		}

		/// <summary>
		/// Exit the form.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Calls the show categories frontend.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _mnuCategories_Click(object sender, System.EventArgs e)
		{
			DoShowCategories();
		}

		/// <summary>
		/// Calls the show histogram frontend.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _mnuHistogram_Click(object sender, System.EventArgs e)
		{
			DoShowHistogram();
		}

		/// <summary>
		/// Calls the snap to grid frontend.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _mnuSnapToGrid_Click(object sender, System.EventArgs e)
		{
			DoSnapToGrid();
		}

		#region Event Initialization

		/// <summary>
		/// Set the validation events for the sample region controls.
		/// </summary>
		private void SetSampleRegionEvents()
		{
			_nbxNorth.Validated += new EventHandler(RegionControl_Validated);
			_nbxSouth.Validated += new EventHandler(RegionControl_Validated);
			_nbxEast.Validated  += new EventHandler(RegionControl_Validated);
			_nbxWest.Validated  += new EventHandler(RegionControl_Validated);

			_nbxHeight.Validated += new EventHandler(RegionControl_Validated);
			_nbxWidth.Validated  += new EventHandler(RegionControl_Validated);
			_nbxShift.Validated  += new EventHandler(RegionControl_Validated);

			_rbnMeters.CheckedChanged += new EventHandler(_regionUTMChanged);
			_rbnPixels.CheckedChanged += new EventHandler(_regionUTMChanged);
		}

		/// <summary>
		/// Set the validation events for the hexagon count and area handling controls.
		/// </summary>
		private void SetSampleAreaCountEvents()
		{
			_nbxZHectares.Validated += new EventHandler(nbxZHectares_Validated);
		}

		#endregion

		#region Backing Variable Event Handlers
		// The backing variable should be set in the Region object *first*.
		// Then the Region object should throw some kind of signal to update the interface.


		/// <summary>
		/// Handle validation of the sample Region controls.
		/// Set Region information appropriately.
		/// </summary>
		/// <param name="sender">The sample region control group box.</param>
		/// <param name="e">Not used.</param>
		private void RegionControl_Validated(object sender, System.EventArgs e)
		{
			// The cast assumes the sender is one of the NumDoubleBox controls wired in
			// SetSampleRegionEvents.
			HexSimGUIUtils.NumDoubleBox currentCtrl = (HexSimGUIUtils.NumDoubleBox)sender;
			if (currentCtrl == _nbxNorth) { _region.North =
					GetUTMPosition(currentCtrl.Number, true); }
			if (currentCtrl == _nbxSouth) { _region.South =
					GetUTMPosition(currentCtrl.Number, true); }
			if (currentCtrl == _nbxEast)  { _region.East  =
					GetUTMPosition(currentCtrl.Number, false); }
			if (currentCtrl == _nbxWest)  { _region.West  =
					GetUTMPosition(currentCtrl.Number, false); }
			if (currentCtrl == _nbxHeight){ _region.DistanceNS  =
					GetMeters(currentCtrl.Number); }
			if (currentCtrl == _nbxWidth) { _region.DistanceEW  =
					GetMeters(currentCtrl.Number); }
			// The shift is stored in meters, whatever units are displayed.
			if (currentCtrl == _nbxShift) { _shiftVal  =
					GetMeters(currentCtrl.Number); }
		}

		/// <summary>
		/// Handles the hectare entry box's region control changed event.
		/// </summary>
		/// <param name="sender">Not Used.</param>
		/// <param name="e">Not used.</param>
		private void nbxZHectares_Validated(object sender, System.EventArgs e)
		{
			UpdateSampleHexArea();
			UpdateSampleHexCount();
		}

		/// <summary>
		/// Handle events that change based on what kind of values the user
		/// wants to see. I.E. meters or pixels.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void _regionUTMChanged(object sender, System.EventArgs e)
		{
			// Both radio buttons raise CheckedChanged on a switch, so this runs twice per change
			// of units.
			UpdateSampleRegionControls();
			// Maybe just a pixel -> meters change, not a change in actual value.
			UpdateSampleHexCount();
		}

		/// <summary>
		/// Handle events that change data based on a user clicking on the view form.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Argument providing mouse button information.</param>
		private void _zvForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button) {
				// Create a new region centered around the click location.
				case MouseButtons.Right:
					// Only the right button moves the region, by the stored shift in meters. Other
					// buttons are ignored.
					_region.ShiftRegion((double)e.X, (double)e.Y, _shiftVal);
					break;
			}
		}

		#endregion

		/// <summary>
		/// Handles changing dimensions and then setting focus.
		/// </summary>
		/// <param name="sender">A NumDoubleBox object.</param>
		/// <param name="e">Not Used.</param>
		private void _nbx_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) {
				Control currNBX = (Control) sender;
				// Moving focus away and back makes the box raise Validated, so Enter commits the
				// value. END then puts the caret back at the end of the text.
				_tbxDatafileName.Focus();
				currNBX.Focus();
				System.Windows.Forms.SendKeys.Send("{END}");
			}
		}

		private void _hmm_Changed(object sender, System.EventArgs e)
		{
		}

		#region Update Display Values

		private void UpdateSampleRegionControls()
		{
			if (GetUnits() == CoordinateType.meters) {
				_nbxNorth.Number = _region.North;
				_nbxSouth.Number = _region.South;
				_nbxWest.Number = _region.West;
				_nbxEast.Number = _region.East;
				_nbxHeight.Number = _region.DistanceNS;
				_nbxWidth.Number = _region.DistanceEW;
				_nbxShift.Number = _shiftVal;
				return;
			}

			// Pixel display needs the raster's pixel size. Without raster data, the boxes keep
			// their previous values.
			if (_region.RasterData == null) {
				return;
			}

			// Scale Meters to pixels.
			double PixelSize	= _region.RasterData.PixelSize;
			// Pixel values count from the raster's north-west corner. For example, raster North
			// 5,000,000, region South 4,997,000 and 30 m pixels give a south box of 100.
			_nbxNorth.Number	= _region.Yoffset / PixelSize;
			double southDelta   = _region.RasterData.UTM.North - _region.South;
			_nbxSouth.Number	= southDelta / PixelSize;
			_nbxWest.Number		= _region.Xoffset / PixelSize;
			// East is shown as the pixel distance from the raster's west edge.
			southDelta			= _region.East - _region.RasterData.UTM.West;
			_nbxEast.Number		= southDelta / PixelSize;
			_nbxHeight.Number	= _region.DistanceNS / PixelSize;
			_nbxWidth.Number	= _region.DistanceEW / PixelSize;
			_nbxShift.Number	= _shiftVal / PixelSize;
		}


		/// <summary>
		/// Initializes the sample region to display something close to all pixel information.
		/// </summary>
		private void InitializeSampleHexAreaCount()
		{
			// Don't re-initialize if the area is non-zero.
			if (_hex.Area != 0) {
				return;
			}

			// Increase hectares to some reasonable initial estimate.
			_hex.Area = _grid.HexArea;
			// The candidate width is the largest hexagon the region can hold, capped at the width
			// implied by the grid's hexagon area. A zero result means nothing can be sized, and
			// _nextDim is left as it was.
			double hexLargestDim = _hex.LargestHexagon (_region.Size);
			if (hexLargestDim >= _hex.Width) {
				hexLargestDim = _hex.Width;
			}

			if (hexLargestDim == 0) {
				return;
			}

			// Work to come up with the smallest hexagon.
			HexDimensions wPixelsHex = new HexDimensions (CoordinateType.pixels);
			// Each pass shrinks the hexagon width by 0.01%, for example 1000 then 999.9 then
			// 999.80001, until at least one hexagon fits the region. A zero pixel size ends the
			// loop after one pass.
			do {
				_hex.Width = hexLargestDim;
				_nbxZHectares.Number = _hex.Hectares;
				wPixelsHex.Width = _hex.Width / _raster.PixelSize;
				_nextDim.SetDimensions (wPixelsHex, _region, _raster.PixelSize);
				hexLargestDim *= .9999;
			} while (_raster.PixelSize != 0 && _nextDim.HexCount == 0);

			UpdateNextGridDimensions();
		}

		/// <summary>
		/// Implementation of the on validation step of the _nbxZHectares control,
		/// which sets the hexagon display fields to their appropriate values.
		/// </summary>
		private void UpdateSampleHexArea()
		{
			// Make it easy to see problems, don't autocalc hectares value on bad input.
			if (_grid == null || _raster == null || _hex == null) {
				// With no grid, raster or hexagon object, the area is shown as zero. A zero or
				// negative entry leaves _hex at its previous size.
				_nbxZHectares.Number = 0;
			}
			if (_nbxZHectares.Number > 0) {
				_hex.Hectares = _nbxZHectares.Number;
			}
		}

		/// <summary>
		/// Computes the number of hexagons that exist within the current SampleRegion, given the
		/// current Hexagon area parameter.
		/// </summary>
		private void UpdateSampleHexCount()
		{
			if (_grid == null ||
				_raster == null ||
				_hex == null
			) {
				return;
			}

			// This converts the hexagon width from meters to pixels. For example, 150 m over 30 m
			// pixels gives 5.
			double newWidth = _hex.Width / _raster.PixelSize;
			HexDimensions wPixelsHex = new HexDimensions (CoordinateType.pixels, newWidth);

			_nextDim.SetDimensions (wPixelsHex, _region, _raster.PixelSize);

			UpdateNextGridDimensions();
		}

		/// <summary>
		/// Set the display values for the display area that represents the
		/// next grid.
		/// </summary>
		private void UpdateNextGridDimensions()
		{
			// These don't correspond to Grid display because
			// Next Display is reflecting only a SetRegion.
			_lblZCount.Text    = _nextDim.HexCount.ToString();
			_lblZRows.Text     = _nextDim.HexRows.ToString();
			_lblZOddCol.Text   = _nextDim.HexColumns.ToString();
			_lblZEvenCol.Text  = _nextDim.InsetHexColumns.ToString();
		}

		/// <summary>
		/// Set the display values for the display area that represents the
		/// current grid.
		/// </summary>
		private void UpdateGridHexagonData()
		{
			if (_grid == null || _grid.HexCount == 0) {
				string tempStr = "none";
				_lblGHectares.Text  = tempStr;
				_lblGCount.Text     = tempStr;
				_lblGOddCol.Text    = tempStr;
				_lblGRows.Text      = tempStr;
				_lblGEvenCol.Text   = tempStr;
				return;
			}

			_lblGHectares.Text = _grid.HexHectares.ToString("F6");
			_lblGCount.Text    = _grid.HexCount.ToString();
			_lblGRows.Text     = _grid.HexRows.ToString();
			uint cwidth        = _grid.HexColumns;
			// In a narrow grid, the inset rows hold one column fewer. For example, 40 columns
			// gives 39.
			uint iwidth        = _grid.Narrow ? cwidth - 1 : cwidth;
			_lblGOddCol.Text   = cwidth.ToString();
			_lblGEvenCol.Text  = iwidth.ToString();
		}

		#endregion

		#region Conversion Utilities

		private double GetMeters(double val)
		{
			if (GetUnits() == CoordinateType.meters) {
				return val;
			}
			// For example, 5 pixels at 30 m per pixel give 150 m.
			return val * _raster.PixelSize;
		}

		private double GetUTMPosition(double val, bool nORs)
		{
			if (GetUnits() == CoordinateType.meters) {
				return val;
			}
			// Here the val is a pixel value, which we need to scale.
			// The Raster data knows the size.
			if (nORs) {
				// Pixel rows count southward from the raster's north edge. For example, row 100 at
				// 30 m lies 3000 m south of North.
				return _region.RasterData.UTM.North - val * _raster.PixelSize;
			}
			// Pixel columns count eastward from the raster's west edge.
			return _region.RasterData.UTM.West + val * _raster.PixelSize;
		}

		#endregion

		/// <summary>
		/// Get the Coordinate type that the user selected.
		/// </summary>
		/// <returns>The coordinate type currently chosen.</returns>
		private CoordinateType GetUnits()
		{
			if (_rbnPixels.Checked)  return CoordinateType.pixels;
			return CoordinateType.meters;
		}

		/// <summary>
		/// Get the field for calculating hexagon contribution to
		/// pixel data that the user selected.
		/// </summary>
		/// <returns>The field that ws chosen.</returns>
		private HexMapSource.Method GetScoring()
		{
			// The first checked button wins. Mean is the designer default.
			if (_rbnMean.Checked)		return HexMapSource.Method.mean;
			if (_rbnMode.Checked)		return HexMapSource.Method.mode;
			if (_rbnOccurrence.Checked)	return HexMapSource.Method.occurrence;
			if (_rbnSum.Checked)		return HexMapSource.Method.sum;

			// This should never occur.
			string title = "\"Calculate\" Radio Box Error";
			string message =
				"Cannot resolve enumerator value,\n" +
				"  defaulting to use of mean";
			MessageBox.Show(
				message,
				title,
				MessageBoxButtons.OK,
				MessageBoxIcon.Hand);

			return HexMapSource.Method.mean;
		}

		/// <summary>
		/// Determines if the current sample region will generate a map.
		/// </summary>
		/// <returns>true if valid parameters given.</returns>
		private bool ValidHexMapGenerationParameterization()
		{
			if (_raster == null) {
				string title = "No Raster Data Available";
				string message =
					"Use the \"Read Raster Data\" button to load raster data" +
					" before generating a grid.";
				MessageBox.Show(
					message,
					title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return false;
			}
			// The count check reads the label text written by UpdateNextGridDimensions. The label
			// must always hold an integer string, since int.Parse throws otherwise.
			if (int.Parse (_lblZCount.Text) <= 0) {
				string title = "Hexagon Count Is Zero";
				string message =
					"Reduce the hexagon area or enlarge the sample region" +
					" dimensions before generating a grid.";
				MessageBox.Show(
					message,
					title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return false;
			}
			// At least one category needs a positive weight, or every hexagon would score zero.
			if (_categories.MaxWeight <= 0) {
				string title = "No Category Values Set";
				string message =
					"Set one or more of the category values before" +
					" generating a grid.";
				MessageBox.Show(
					message,
					title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return false;
			}

			return true;
		}

		protected override void OnLoad(EventArgs e)
		{
			// We want to change permissions after new data is loaded.
			SetChangePermission (_raster != null);
			base.OnLoad(e);
		}

		protected override void OnActivated(EventArgs e)
		{
			// The current-grid labels are refreshed on every activation, picking up workspace
			// changes made elsewhere.
			UpdateGridHexagonData();
			base.OnActivated(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Close any sub dialogs that may have been opened.
			if (_catForm != null && !_catForm.IsDisposed) {
				// Child dialogs are closed with this form so they do not outlive it.
				_catForm.Close();
			}
			if (_zvForm != null && !_zvForm.IsDisposed) {
				_zvForm.Close();
			}

			// Help the finalizer out if we are long-lived.
			_zvForm = null;
			_raster	= null;
			_region	= null;

			GC.Collect();

			base.OnClosing (e);
		}

		/// <summary>
		/// Utility function for printing out the relevant internal state of the form.
		/// </summary>
		private void DisplayValues()
		{
			StringBuilder messageStr = new StringBuilder();
			// The name is right-aligned in 15 characters and the value left-aligned with four
			// decimals.
			string spec = "{0,15} = {1,-15:F4}  {2,15} = {3,-15:F4}\n";

			messageStr.AppendFormat(spec, _nbxNorth.Name, _nbxNorth.Number, "_region.North", _region.North);
			messageStr.AppendFormat(spec, _nbxSouth.Name, _nbxSouth.Number, "_region.South", _region.South);
			messageStr.AppendFormat(spec, _nbxEast.Name, _nbxEast.Number,   "_region.East", _region.East);
			messageStr.AppendFormat(spec, _nbxWest.Name, _nbxWest.Number,   "_region.West", _region.West);
			messageStr.AppendFormat(spec, _nbxHeight.Name, _nbxHeight.Number,   "_region.DistanceNS", _region.DistanceNS);
			messageStr.AppendFormat(spec, _nbxWidth.Name, _nbxWidth.Number,   "_region.DistanceEW", _region.DistanceEW);

			MessageBox.Show (messageStr.ToString(), "DisplayValues()");
		}
	}
}
