namespace HexSimGUI
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using HexSimDomain;
	using HexSimGUIUtils;
	using SpatialGraphics;

	/// <summary>
	/// Viewer for hexmap, barrier and stream network spatial data.
	/// </summary>
	public class SpatialDataViewer : Form
	{
		#region Fiels and propertos.

		private HexMapSeries _hexmapSeries;
		private HexMap _curHexMap;
		private float _curMinScore, _curMaxScore;
		private float _hexEditScore;
		private HexEditMode _hexEditMode;
		private bool _hexEditDrawRectangle, _hexEditDrawLine;
		private Point _hexEditMouseLocation, _hexEditOldMouseLocation;

		private BarrierSeries _barrierSeries;
		private EdgeBarriers _barriers;
		private BarrierEditMode _barEditMode;
		private bool _catEditMode;
		/// <summary>
		/// Barrier Edit mode enum.  Either toggle current barrier edges, or
		/// modify barrier edges with mouse lines drawn in add or erase mode.
		/// </summary>
		private enum BarrierEditMode : int { None = 0, ToggleBarrier = 1, AddBarriers = 2, DeleteBarriers = 3 };

		private StreamNetworkSeries _streamNetworkSeries;
		private StreamNetwork _curStreamNetwork;

		private bool _polygonSelectMode;				// TRUE if in polygon selection mode
		private List<BarrierAnchor> _barAnchors;

		private WorkspaceManager _wsm;
		private GridGraphics _gg;
		private NavGraphics _ng;
		private sbyte _currentCategory;					// Barrier category for toggling barrier edges.

		/// <summary>
		/// Hexmap edit mode enum.  Either individual hex edit, or use mouse to select hexmap edges.
		/// </summary>
		private enum HexEditMode
		{
			/// <summary>
			/// The Description text is what the hex edit mode selector displays.
			/// </summary>
			[System.ComponentModel.Description( "None" )]
			None = 0,
			[System.ComponentModel.Description( "Stream Flow Edit" )]
			StreamFlow = 1,
			[System.ComponentModel.Description( "Rectangle Edit" )]
			SelectRectange = 2,
			[System.ComponentModel.Description( "Line Edit" )]
			SelectLine = 3,
			[System.ComponentModel.Description( "Polygon Edit" )]
			Polygon = 4,
		};

		#region menus
		private ToolStripMenuItem _mnuSetDataSources;
		private ToolStripMenuItem _mnuNewBarrier;
		private ToolStripMenuItem _mnuHistogram;
		private ToolStripMenuItem _mnuDisplayHexmapSaveAs;
		
		private ToolStripMenuItem _mnuZoomIn;
		private ToolStripMenuItem _mnuZoomOut;
		private ToolStripMenuItem _mnuNavOnOff;
		private ToolStripMenuItem _mnuHexBorderOnOff;
		private ToolStripMenuItem _mnuBarrierOnOff;
		
		private ToolStripMenuItem _mnuEditHexagon;
		private ToolStripMenuItem _mnuEditBarrier;
		private ToolStripMenuItem _mnuEditBarAttribs;
		private ToolStripMenuItem _mnuEditAddCategory;
		private ToolStripMenuItem _mnuDeleteCategoryPair;
		private ToolStripMenuItem _mnuSetCurrentCategory;
		private ToolStripMenuItem _mnuCompactCategories;
		#endregion

		#region toolbox

		private ToolStripComboBox	_cbxSelectHexEditMode;
		private ToolStripTextBox	_ttbHexagonValue;
		private ToolStripButton		_btnAcceptHexmapEdits;		// software must hook these up
		private ToolStripButton		_btnCancelHexmapEdits;		// with a target and handler.

		private ToolStripButton	_btnAddBarrierSegments;
		private ToolStripButton	_btnToggleBarrierSegments;
		private ToolStripButton	_btnRemoveLastSegment;
		private ToolStripButton	_btnEndLine;
		private ToolStripButton	_btnAcceptBarrierEdits;
		private ToolStripButton	_btnCancelBarrierEdits;

		#endregion

		private FileSystemWatcher _watcher;
		private System.ComponentModel.IContainer components;
		private MenuStrip _mnuMain;
		private StatusStrip _stsMain;
		private GridViewCtrl _gvc;
		private NavViewCtrl _nvc;
		private ToolStripStatusLabel _tslblRows;
		private ToolStripStatusLabel _tslblCols;
		private ToolStripStatusLabel _tslblScores;
		private ToolStripMenuItem _mnuView;
		private ToolStripMenuItem _mnuEdit;
		private ToolStripMenuItem _mnuFile;
		private ToolStrip _tlsEdit;
		private ToolStripStatusLabel _tslblCategories;
		private ToolStripStatusLabel _tslblCatA;
		private ToolStripStatusLabel _tslblCatB;
		private readonly int _maxHexWidth = 64;
		private readonly int _minHexWidth = 8;
		private readonly int _hexWidthInc = 8;

		/// <summary>
		/// Return "Title Bar" string for this view instance. 
		/// </summary>
		public string Title { get { return Text; } }
		private int HexWidth { get { return _gg.HexWidth; } set { _gg.HexWidth = value; } }
		private bool IsEditingBarriers { get { return _barEditMode != BarrierEditMode.None || _catEditMode; } }
		private bool IsEditingHexmap { get { return _hexEditMode != HexEditMode.None; } }
		private bool IsEditingStreamNetwork { get { return _hexEditMode == HexEditMode.StreamFlow; } }
		#endregion Fiels and propertos.

		public SpatialDataViewer( WorkspaceManager wsm )
		{
			_wsm = wsm;
			InitializeComponent();

			_gg = new GridGraphics( _gvc, _wsm.Grid );
			_ng = new NavGraphics( _nvc );
			_nvc.Paint += new PaintEventHandler( _nvc_Paint );
			_nvc.MouseUp += new MouseEventHandler( _nvc_MouseUp );

			_polygonSelectMode = false;
			// InitDisplayData hands this same list to _gg, so the form and _gg see the same
			// anchors.
			_barAnchors = new List<BarrierAnchor>();

			#region Setup dynamic menus
			_mnuSetDataSources = new ToolStripMenuItem();
			_mnuSetDataSources.Name = "_mnuSetDataSources";
			_mnuSetDataSources.Text = "Set &Data Sources";
			_mnuSetDataSources.ShortcutKeys = Keys.D | Keys.Alt;
			_mnuSetDataSources.Click += new EventHandler( _mnuSetDataSources_Click );

			_mnuNewBarrier = new ToolStripMenuItem();
			_mnuNewBarrier.Name = "_mnuNewBarrier";
			_mnuNewBarrier.Text = "Create &New Barrier Data";
			_mnuNewBarrier.Click += new EventHandler( _mnuNewBarrier_Click );

			_mnuHistogram = new ToolStripMenuItem();
			_mnuHistogram.Name = "_mnuHistogram";
			_mnuHistogram.Text = "Show Histogram";
			_mnuHistogram.Click += new System.EventHandler( this._mnuHistogram_Click );

			_mnuDisplayHexmapSaveAs = new ToolStripMenuItem();
			_mnuDisplayHexmapSaveAs.Name = "_mnuDisplayHexmapSaveAs";
			_mnuDisplayHexmapSaveAs.Text = "Save As";

			_mnuZoomIn = new ToolStripMenuItem();
			this._mnuZoomIn.Name = "_mnuZoomIn";
			this._mnuZoomIn.Text = "Zoom &In";
			this._mnuZoomIn.ShortcutKeyDisplayString = "+";
			this._mnuZoomIn.Click += new System.EventHandler( this._mnuZoomIn_Click );
			_mnuZoomOut = new ToolStripMenuItem();
			this._mnuZoomOut.Name = "_mnuZoomOut";
			this._mnuZoomOut.Text = "Zoom &Out";
			this._mnuZoomOut.ShortcutKeyDisplayString = "-";
			this._mnuZoomOut.Click += new System.EventHandler( this._mnuZoomOut_Click );
			
			_mnuNavOnOff = new ToolStripMenuItem();
			this._mnuNavOnOff.Name = "_mnuNavOnOff";
			this._mnuNavOnOff.Text = "Show &Navigator";
			this._mnuNavOnOff.ShortcutKeys = Keys.N | Keys.Alt;
			this._mnuNavOnOff.CheckOnClick = true;
			this._mnuNavOnOff.Click += new System.EventHandler( this._mnuNavOnOff_Click );
			
			this._mnuHexBorderOnOff = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuHexBorderOnOff.Name = "_mnuHexBorderOnOff";
			this._mnuHexBorderOnOff.Text = "Show &Grid Lines";
			this._mnuHexBorderOnOff.ShortcutKeys = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Alt;
			this._mnuHexBorderOnOff.CheckOnClick = true;
			this._mnuHexBorderOnOff.Click += new System.EventHandler(_mnuHexBorderOnOff_Click);
			
			_mnuBarrierOnOff = new ToolStripMenuItem();
			this._mnuBarrierOnOff.Name = "_mnuBarrierOnOff";
			this._mnuBarrierOnOff.Text = "Show &Barrier Edges";
			this._mnuBarrierOnOff.ShortcutKeys = Keys.B | Keys.Alt;
			this._mnuBarrierOnOff.CheckOnClick = true;
			this._mnuBarrierOnOff.Click += new System.EventHandler( this._mnuBarrierOnOff_Click );			

			_mnuEditHexagon = new ToolStripMenuItem();
			this._mnuEditHexagon.Name = "_mnuEditHexagon";
			this._mnuEditHexagon.Text = "Edit Hexagons";
			this._mnuEditHexagon.Click += new System.EventHandler( this._mnuEditHexagon_Click );
			
			_mnuEditBarrier = new ToolStripMenuItem();
			this._mnuEditBarrier.Name = "_mnuEditBarrier";
			this._mnuEditBarrier.Text = "Edit Barriers";
			this._mnuEditBarrier.Click += new System.EventHandler( this._mnuEditBarriers_Click );
			
			_mnuEditBarAttribs = new ToolStripMenuItem();
			this._mnuEditBarAttribs.Name = "_mnuEditBarAttribs";
			this._mnuEditBarAttribs.Text = "Edit Barrier Attributes";
			_mnuEditAddCategory = new ToolStripMenuItem();
			this._mnuEditAddCategory.Name = "_mnuEditAddCategory";
			this._mnuEditAddCategory.Text = "Add Barrier Category Pair";
			this._mnuEditAddCategory.Click += new System.EventHandler( this._mnuEditAddCategory_Click );
			_mnuDeleteCategoryPair = new ToolStripMenuItem();
			this._mnuDeleteCategoryPair.Name = "_mnuDeleteCategoryPair";
			this._mnuDeleteCategoryPair.Text = "Delete Barrier Category Pair";
			_mnuSetCurrentCategory = new ToolStripMenuItem();
			this._mnuSetCurrentCategory.Name = "_mnuSetCurrentCategory";
			this._mnuSetCurrentCategory.Text = "Set Current Barrier Category Pair";
			_mnuCompactCategories = new ToolStripMenuItem();
			this._mnuCompactCategories.Name = "_mnuCompactCategories";
			this._mnuCompactCategories.Text = "Compact Barrier Categories";
			this._mnuCompactCategories.Click += new System.EventHandler( this._mnuCompactCategories_Click );
			#endregion

			#region Setup dynamic toolbars

			this._btnAcceptHexmapEdits = new ToolStripButton( "Accept", null, this._btnAcceptHexmapEdits_Click );
			this._btnCancelHexmapEdits = new ToolStripButton( "Cancel", null, this._btnCancelHexmapEdits_Click );
			this._ttbHexagonValue = new System.Windows.Forms.ToolStripTextBox();
			this._ttbHexagonValue.Validated += new System.EventHandler( this._ttbHexagonValue_Validated );
			this._ttbHexagonValue.Text = "0.0";
			this._hexEditScore = 0f;
			this.InitializeHexEditSelector();

			this._btnAcceptBarrierEdits = new ToolStripButton( "Accept", null, this._btnAcceptBarrierEdits_Click );
			this._btnCancelBarrierEdits = new ToolStripButton( "Cancel", null, this._btnCancelBarrierEdits_Click );
			this._btnAddBarrierSegments = new ToolStripButton( "Add Segments", null, this._btnAddBarrierSegments_Click );
			this._btnToggleBarrierSegments = new ToolStripButton( "Toggle Segments", null, this._btnToggleBarrierSegments_Click );
			this._btnRemoveLastSegment = new ToolStripButton( "Remove Last Segment", null, this._btnRemoveLastSegment_Click );
			this._btnEndLine = new ToolStripButton( "End Line", null, this._btnEndLine_Click );
			this._btnRemoveLastSegment.Enabled = false;
			this._btnEndLine.Enabled = false;

			#endregion

			// Category 1 is the odd member of the first pair.
			_currentCategory = 1;

			SetupForStaticViewer();
			SetupToolBarForHexmapEdits();
		}

		/// <summary>
		/// Adds the menu items used when the viewer displays workspace series data.
		/// </summary>
		private void SetupForStaticViewer()
		{
			this._mnuFile.DropDownItems.Add( _mnuSetDataSources );
			this._mnuFile.DropDownItems.Add( _mnuNewBarrier );
			this._mnuFile.DropDownItems.Add( _mnuHistogram );

			this._mnuView.DropDownItems.Add( _mnuZoomIn );
			this._mnuView.DropDownItems.Add( _mnuZoomOut );
			this._mnuView.DropDownItems.Add( new ToolStripSeparator() );
			this._mnuView.DropDownItems.Add( _mnuNavOnOff );
			this._mnuView.DropDownItems.Add( this._mnuHexBorderOnOff );
			this._mnuView.DropDownItems.Add( _mnuBarrierOnOff );

			this._mnuEdit.DropDownItems.Add( _mnuEditHexagon );
			this._mnuEdit.DropDownItems.Add( _mnuEditBarrier );
			this._mnuEdit.DropDownItems.Add( new ToolStripSeparator() );
			this._mnuEdit.DropDownItems.Add( _mnuEditBarAttribs );
			this._mnuEdit.DropDownItems.Add( _mnuEditAddCategory );
			this._mnuEdit.DropDownItems.Add( _mnuDeleteCategoryPair );
			this._mnuEdit.DropDownItems.Add( _mnuSetCurrentCategory );
			this._mnuEdit.DropDownItems.Add( _mnuCompactCategories );
		}

		private void InitializeHexEditSelector()
		{
			// The combo box is created only once. Later calls rebuild only its items.
			if ( _cbxSelectHexEditMode == null ) { this._cbxSelectHexEditMode = new ToolStripComboBox(); }
			var cb = this._cbxSelectHexEditMode.ComboBox;
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			var dict = new Dictionary<Enum, string>();
			foreach ( HexEditMode mode in Enum.GetValues( typeof( HexEditMode ) ) )
			{
				dict.Add( mode, AttributeUtils.GetDescription( mode ) );
			}
			// None and StreamFlow are not offered as hex edit choices.
			dict.Remove( HexEditMode.None );
			dict.Remove( HexEditMode.StreamFlow );
			var list = new List<System.Collections.Generic.KeyValuePair<Enum, string>>();
			foreach ( var kvp in dict ) { list.Add( kvp ); }
			// With ValueMember "Key", SelectedValue is the HexEditMode itself, which the change
			// handler casts back.
			cb.ValueMember = "Key";
			cb.DisplayMember = "Value";
			cb.DataSource = list;
		}

		/// <summary>
		/// Prepare data viewer to display a hexmap--other display data lost.
		/// </summary>
		public void SetupForHexmapDisplay()
		{
			// The File menu is replaced, and the Edit menu and barrier toggle are hidden, since
			// this display has no workspace series.
			this._mnuFile.DropDownItems.Clear();
			this._mnuFile.DropDownItems.Add( new ToolStripMenuItem( "Display HexMap", null, DisplayHexmapHandler ) );
			this._mnuFile.DropDownItems.Add( new ToolStripMenuItem( "Display CSV File", null, DisplayCsvHandler ) );

			var saveas = new ToolStripMenuItem( "Bitmap" );
			saveas.DropDownItems.Add( new ToolStripMenuItem( @"HexWidth 2", null, SaveBitmapHandler ) );
			saveas.DropDownItems.Add( new ToolStripMenuItem( @"HexWidth 4", null, SaveBitmapHandler ) );
			saveas.DropDownItems.Add( new ToolStripMenuItem( @"HexWidth 6", null, SaveBitmapHandler ) );
			saveas.DropDownItems.Add( new ToolStripMenuItem( @"HexWidth 12", null, SaveBitmapHandler ) );

			this._mnuDisplayHexmapSaveAs.DropDownItems.Add( saveas );
			this._mnuDisplayHexmapSaveAs.DropDownItems.Add( new ToolStripMenuItem( "Shape File", null, SaveShapeFileHandler ) );
			this._mnuDisplayHexmapSaveAs.DropDownItems.Add( new ToolStripMenuItem( "CSV File", null, SaveCSVFileHandler ) );
			this._mnuDisplayHexmapSaveAs.DropDownItems.Add( new ToolStripMenuItem( "ASCII Grid File", null, SaveAscFileHandler ) );

			this._mnuFile.DropDownItems.Add( this._mnuDisplayHexmapSaveAs );

			this._mnuBarrierOnOff.Visible = false;
			this._mnuView.DropDownItems.Add( new ToolStripMenuItem( "Polygon Selection", null, PolygonSelectionHandler ) );
			this._mnuEdit.Visible = false;
		}

		/// <summary>
		/// Directly reads hexmap data from file fileFullName; overrides the existing
		/// hexmap
		/// </summary>
		/// <param name="fileFullName"></param>
		public void DisplayHexMap( string fileFullName )
		{
			var hexmap = new HexMap();
			var fileStream = new System.IO.FileStream( fileFullName, FileMode.Open );
			var reader = new System.IO.BinaryReader( fileStream );
			hexmap.ReadHxnHeader( reader );
			// The grid geometry comes from the file header, not the workspace grid.
			var grid = new GridGeometry( hexmap.Rows, hexmap.Columns, hexmap.Narrow );
			var vals = hexmap.GetSpatialValues( reader, grid.HexCount );
			reader.Close();
			fileStream.Close();
			var series = new HexMapSeries();		//// dummy series for the spatial data
			series.AddExistingTimeStep( hexmap, 1 );
			hexmap.TimeStepPath = fileFullName;

			this._gg.Grid = grid;
			this._gg.InitDisplay();
			this._ng.InitDisplay( this._gg.CenterHexId, grid );

			// The extremes are seeded at opposite limits, so the first real score replaces both.
			this._curMaxScore = float.MinValue;
			this._curMinScore = float.MaxValue;
			// Hex ids start at 1 and slot 0 holds no hex, so the scan starts at index 1.
			for ( int i = 1; i < vals.Length; ++i )
			{
				if ( vals[i] > this._curMaxScore ) { this._curMaxScore = vals[i]; }
				if ( vals[i] < this._curMinScore ) { this._curMinScore = vals[i]; }
			}
			hexmap.MaxScore = this._curMaxScore;
			hexmap.MinScore = this._curMinScore;
			var sdColor = new SpatialDataAndColor( hexmap, vals, grid );
			this._gg.SetHabitatData( sdColor );
			this._ng.SetHabitatData( sdColor );
			this.Text = string.Format( "Hexmap Display: {0}", System.IO.Path.GetFileName( fileFullName ) );

			this._gg.ForceHexBorder = true;
			this.RefreshGridViews();
			this.RefreshStatusLine();
			this._mnuHexBorderOnOff.Checked = this._gg.ForceHexBorder;
		}

		/// <summary>
		/// Prompts for a CSV scores file and displays its scores.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DisplayCsvHandler( object sender, EventArgs e )
		{
			var dlg = new ScoresSourceDialog( this._wsm.Grid );
			dlg.InitialDirectory = this._wsm.CurrentWorkspace.ResultsDir.FullName;
			var dlgResult = dlg.ShowDialog();
			if ( dlgResult != DialogResult.OK ) { return; }

			var grid = new GridGeometry( dlg.Rows, dlg.Columns, dlg.Narrow, dlg.HexArea );
			// The array has one slot more than HexCount because hex ids are 1-based and slot 0
			// stays unused.
			var vals = new float[grid.HexCount + 1];
			var hmsData = dlg.ScoreDataSource;
			if ( hmsData == null ) { return; }
			var result = hmsData.FillScores2( vals, dlg.ScoresColumn );
			if ( result )
			{
				var hmap = new HexMap();
				hmap.TimeStepPath = dlg.FileFullName;

				this._gg.Grid = grid;
				this._gg.InitDisplay();
				this._ng.InitDisplay( this._gg.CenterHexId, grid );

				// The maximum starts at 0, not float.MinValue. A file whose scores are all
				// negative therefore reports 0 as its maximum.
				this._curMaxScore = 0f;
				this._curMinScore = float.MaxValue;
				for ( int i = 1; i < vals.Length; ++i )
				{
					if ( vals[i] > this._curMaxScore ) { this._curMaxScore = vals[i]; }
					if ( vals[i] < this._curMinScore ) { this._curMinScore = vals[i]; }
				}
				hmap.MaxScore = this._curMaxScore;
				hmap.MinScore = this._curMinScore;
				var sdColor = new SpatialDataAndColor( hmap, vals, grid );
				this._gg.SetHabitatData( sdColor );
				this._ng.SetHabitatData( sdColor );
				this.Text = string.Format( "Hexmap Display: {0}", System.IO.Path.GetFileName( hmap.TimeStepPath ) );
			}
			else
			{
				MessageBox.Show( result.Text, "CSV file invalid", MessageBoxButtons.OK, MessageBoxIcon.Stop );
			}
			this._gg.ForceHexBorder = true;
			this.RefreshGridViews();
			this.RefreshStatusLine();
			this._polygonSelectMode = false;
			this._mnuHexBorderOnOff.Checked = this._gg.ForceHexBorder;
		}

		/// <summary>
		/// Prompts for a hexmap file and displays it.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DisplayHexmapHandler( object sender, EventArgs e )
		{
			OpenFileDialog fdlg = new OpenFileDialog();
			fdlg.Title = "Select a HexMap file to display";
			fdlg.Filter = "HexMap Files (*.hxn)|*.hxn";
			fdlg.InitialDirectory = this._wsm.CurrentWorkspace.ResultsDir.FullName;
			DialogResult result = fdlg.ShowDialog();
			if ( result != DialogResult.OK) { return; }

			this.DisplayHexMap( fdlg.FileName );
			this._polygonSelectMode = false;
		}

		/// <summary>
		/// Handles Menu Item Event to save the displayed scores as a CSV file.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SaveCSVFileHandler( object sender, EventArgs e )
		{
			string fullPath = System.Environment.CurrentDirectory;
			var saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = fullPath;
			saveFileDialog1.Title = "Specify CSV file name";
			saveFileDialog1.Filter = ".csv file|*.csv||";
			DialogResult result = saveFileDialog1.ShowDialog();
			if ( result != DialogResult.OK ) { return; }

			var ascii = new System.IO.StreamWriter( saveFileDialog1.FileName );
			ascii.WriteLine( "Hex_ID, Score" );
			// This writes one line per hex id, starting at 1, with six decimals.
			for ( int i = 1; i < this._gg.Data.Length; ++i )
			{
				ascii.WriteLine( "{0}, {1}", i, XMLutil.MakeString( "F6", this._gg.Data[i] ) );
			}
			ascii.Close();
		}

		/// <summary>
		/// Handles Menu Item Event to save the displayed scores as an ASCII grid file.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SaveAscFileHandler(object sender, EventArgs e)
		{
			uint pixelsPerHex = 10;		//default
			//// prefs
			string pph = BaseForm.GetPreference( "//FileConversion/pixelsPerHexagon" );
			// An empty preference keeps the default of 10. Any other text must be a non-negative
			// whole number, or uint.Parse throws.
			if ( pph != "" ) { pixelsPerHex = uint.Parse( pph ); }
			string fullPath = System.Environment.CurrentDirectory;
			var saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = fullPath;
			saveFileDialog1.Title = "Specify ASCII Grid file name";
			saveFileDialog1.Filter = ".asc file|*.asc||";
			DialogResult result = saveFileDialog1.ShowDialog();
			if ( result != DialogResult.OK ) { return; }

			#region float[,] way..
			float noData = -9999.0f;
			// The no-data marker must be lower than every real score, so no hex reads as empty.
			// With a minimum score of -10000 it becomes -10001.
			if ( noData > this._gg.MinScore ) { noData = this._gg.MinScore - 1.0f; }
			// The raster size is the grid extent in hex widths times the pixels per hex.
			// DistanceNS 5000, HexWidth 100 and 10 pixels per hex give 500 rows. Each cell is then
			// HexWidth / pixelsPerHex = 10 units wide.
			uint nrows = ( uint )Math.Ceiling( this._wsm.Grid.DistanceNS / this._wsm.Grid.HexWidth * pixelsPerHex );
			uint ncols = ( uint )Math.Ceiling( this._wsm.Grid.DistanceEW / this._wsm.Grid.HexWidth * pixelsPerHex );
			AsciiData data = new AsciiData( ncols, nrows, ( float )( this._wsm.Grid.HexWidth / pixelsPerHex ), noData );
			data.FillFromHexData( this._wsm.Grid, this._gg.Data );
			data.Write( saveFileDialog1.FileName );
			#endregion
		}

		/// <summary>
		/// Handles Menu Item Event for Bitmaps of specific HexWidths (2,4,6,12)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SaveBitmapHandler( object sender, System.EventArgs e )
		{
			// Substring(9) skips the nine characters of "HexWidth ", so "HexWidth 12" yields 12.
			// The bitmap menu texts must keep that exact prefix.
			string menuText = ( ( ToolStripMenuItem )sender ).Text.Substring( 9 );
			uint width = uint.Parse( menuText );
			HexMap map = new HexMap();	//dummy
			float min = float.MaxValue, max = float.MinValue;
			for ( int i = 0; i < _gg.Data.Length; ++i )
			{
				if ( _gg.Data[i] < min ) { min = _gg.Data[i]; }
				if ( _gg.Data[i] > max ) { max = _gg.Data[i]; }
			}
			map.MinScore = min;
			map.MaxScore = max;
			var sdColor = new SpatialDataAndColor( map, _gg.Data, _gg.Grid );
			this.SaveBmp( width, sdColor, this._gg.Grid );
		}

		/// <summary>
		/// Local (overload) to Save bitmaps for HexMaps in the display
		/// </summary>
		/// <param name="hexWidth"></param>
		/// <param name="sdColor"></param>
		/// <param name="grid"></param>
		private void SaveBmp( uint hexWidth, SpatialDataAndColor sdColor, GridGeometry grid )
		{
			string fullPath = System.Environment.CurrentDirectory;
			var saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = fullPath;
			saveFileDialog1.Title = "Specify Bitmap file name";
			saveFileDialog1.Filter = ".bmp file|*.bmp||";
			DialogResult result = saveFileDialog1.ShowDialog();
			if ( result != DialogResult.OK ) { return; }

			var bmpData = new BmpSpatialData( grid );
			MethodResult mr = bmpData.Write( saveFileDialog1.FileName, ( int )hexWidth, sdColor );
			if ( !mr ) { MessageBox.Show( mr.Text, "Bitmap Generation Error", MessageBoxButtons.OK, MessageBoxIcon.Error ); }
		}

		/// <summary>
		/// Handles Menu Item Event for ShapeFile Grid Outputs
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SaveShapeFileHandler(object sender, EventArgs e)
		{
			SaveShapeFile();
		}

		/// <summary>
		/// Event handling method for "Polygon Selection" menu item...
		/// causes polygon corners to be marked with selections.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PolygonSelectionHandler(object sender, EventArgs e)
		{
			this._polygonSelectMode = true;
		}

		#region XML and order file

		private string XMLShapefileOrder( string output )
		{
			// Every score, slot 0 included, is packed as its 4 bytes in BitConverter's byte order.
			// The block is then written as base64 under the data element.
			var bytes = new byte[this._gg.Data.Length * sizeof( float )];
			int i = 0;
			float val;
			foreach ( float p in this._gg.Data )
			{
				val = p;
				byte[] temp = BitConverter.GetBytes( val );
				for ( int j = 0; j < sizeof( float ); ++j ) { bytes[j + i] = temp[j]; }
				i += sizeof( float );
			}
			// The order document goes to a fresh temporary file. The caller receives its path and
			// is responsible for deleting it.
			string tempfile = System.IO.Path.GetTempFileName();
			var doc = new XmlTextWriter( tempfile, null );
			doc.Formatting = Formatting.Indented;
			doc.WriteStartDocument();
			doc.WriteStartElement( "shapefileOrder" );
			doc.WriteElementString( "output", output );
			// The second argument of WriteStartElement is a namespace URI, so the output text also
			// becomes the namespace of hexagonGrid.
			doc.WriteStartElement( "hexagonGrid", output );
			doc.WriteElementString( "rows", this._gg.Grid.HexRows.ToString() );
			doc.WriteElementString( "hexCount", this._gg.Grid.HexCount.ToString() );
			doc.WriteElementString( "columns", this._gg.Grid.HexColumns.ToString() );
			doc.WriteElementString( "narrow", this._gg.Grid.Narrow.ToString() );
			doc.WriteElementString( "hexagonWidth", this._gg.Grid.HexWidth.ToString() );
			doc.WriteElementString( "north", this._gg.Grid.North.ToString() );
			doc.WriteElementString( "west", this._gg.Grid.West.ToString() );
			doc.WriteEndElement();
			doc.WriteStartElement( "data" );
			doc.WriteBase64( bytes, 0, bytes.Length );
			doc.WriteEndElement();
			doc.WriteEndDocument();
			doc.Close();
			return tempfile;
		}

		#endregion

		/// <summary>
		/// Prompts for a shapefile name and offsets, then writes the displayed scores as a shapefile.
		/// </summary>
		private void SaveShapeFile()
		{
			string fullPath = System.Environment.CurrentDirectory;
			var dlg = new SaveShapefileDialog();
			dlg.InitialDirectory = fullPath;
			DialogResult result = dlg.ShowDialog();
			if ( result != DialogResult.OK ) { return; }

			double xOffset = dlg.Xoffset;
			double yOffset = dlg.Yoffset;
			string fileName = dlg.DestinationFullName;
			// The extension test is case-sensitive, so a name ending in ".SHP" still gets ".shp"
			// appended.
			if ( System.IO.Path.GetExtension( fileName ) != ".shp" ) { fileName += ".shp"; }

			Cursor csave = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// ShapeFile takes the y offset before the x offset.
			var shapeFile = new ShapeFile( this._gg.Grid, yOffset, xOffset );
			MethodResult mr = shapeFile.Write( fileName, this._gg.Data );
			Cursor.Current = csave;
			if ( !mr )
			{
				string caption = "Error Saving to ArcInfo shapefile";
				MessageBox.Show( mr.Text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		#region initialize seemingly static data display

		/// <summary>
		/// Initialize the Data Display.<BR/>
		/// Use-> Existing Data Source in Workspace
		/// </summary>
		public void InitDisplayData()
		{
			this._ng.ClearHabitatData();
			this._gg.ClearHabitatData();

			this._gg.ClearAllMovepaths();
			this._gg.ShowMovePaths = false;
			this._gg.SetBarrierAnchorData( this._barAnchors );
			this._gg.InitDisplay();
			this._ng.InitDisplay( this._gg.CenterHexId, this._wsm.Grid );
			this._gg.ForceHexBorder = true;
		}

		#endregion

		#region Expose Set and Read of Display State
		/// <summary>
		/// Implements method to change hexmap, barrier and/or stream network data displays.
		/// </summary>
		/// <param name="seriesName">Specifies the name of the series to be displayed</param>
		/// <param name="seriesStep">Specifies the time step from the sequence to be displayed.</param>
		/// <param name="seriesType">Specifies the class of data to be displayed
		/// either HexMap or BarrierMap or StreanNetwork</param>
		public void SetDataSource( string seriesName, uint seriesStep, SeriesType seriesType )
		{
			this.SetSeriesData( seriesName, seriesStep, seriesType );
			this.RefreshTitle();
			this.RefreshStatusLine();
		}

		public void ClearDataSource( SeriesType seriesType )
		{
			this.ClearSeriesData( seriesType );
			this.RefreshTitle();
			this.RefreshStatusLine();
			this.RefreshGridViews();
		}

		public void ClearBarrierAnchors()
		{
			this._barAnchors.Clear();
			this._btnRemoveLastSegment.Enabled = false;
			this._btnEndLine.Enabled = false;
		}

		public bool IsDisplayData( string seriesName, SeriesType seriesType )
		{
			var curSeries = this.CurrentSeries( seriesType );
			return ( curSeries != null && curSeries.Name == seriesName );
		}

		/// <summary>
		/// Determines if the parameterized series, step and type are in the CURRENT
		/// dataview.  The first step in determining a desire to create a NEW viewer for
		/// a given set of series, step and type.
		/// </summary>
		/// <param name="seriesName">the name of the series.</param>
		/// <param name="seriesStep">the time step of the series.</param>
		/// <param name="seriesType">the type of the enumeration--hexmap or barrierMap or ...</param>
		/// <returns></returns>
		public bool IsDisplayData( string seriesName, uint seriesStep, SeriesType seriesType )
		{
			var curSeries = this.CurrentSeries( seriesType );
			var curStep = this.CurrentStep( seriesType );
			return ( curSeries != null && curSeries.Name == seriesName &&
				curStep != null && curStep.TimeStep == seriesStep );
		}

		/// <summary>
		/// Determines if any series of the parameterized seriesType are in the CURRENT
		/// display mode.
		/// </summary>
		/// <param name="seriesType">the type of the spatial data series we're interested in</param>
		/// <returns></returns>
		public bool IsEditingData( SeriesType seriesType )
		{
			// known cases
			if ( seriesType == SeriesType.HexMap ) { return this.IsEditingHexmap; }
			if ( seriesType == SeriesType.Barrier ) { return this.IsEditingBarriers; }
			if ( seriesType == SeriesType.StreamNetwork ) { return this.IsEditingStreamNetwork; }
			return false;
		}

		/// <summary>
		/// Gets the name string of the series (if any) associated with the
		/// corresponding seriesType
		/// </summary>
		/// <param name="seriesType">the type of the spatial data series we're interested in</param>
		/// <returns></returns>
		public string SeriesName( SeriesType seriesType )
		{
			var curr = this.CurrentSeries( seriesType );
			if ( curr != null ) { return curr.Name; }
			// An empty name stands for "no series" here.
			return "";
		}

		/// <summary>
		/// Gets the TimeStep uint (if any) associated with the
		/// corresponding seriesType
		/// </summary>
		/// <param name="seriesType">the type of the spatial data series we're interested in</param>
		/// <returns></returns>
		public uint SeriesStep( SeriesType seriesType )
		{
			var curr = this.CurrentStep( seriesType );
			if ( curr != null ) { return curr.TimeStep; }
			// uint.MaxValue stands for "no step" here.
			return uint.MaxValue;
		}
		#endregion

		#region Internal helper functions for member access.

		/// <summary>
		/// Looks ups the current data series according to its type.
		/// </summary>
		/// <param name="seriesType">flag identifying the desired data type.</param>
		/// <returns>The series (if any) associated with the seriesType.</returns>
		private ISpatialDataSeries CurrentSeries( SeriesType seriesType )
		{
			ISpatialDataSeries result = null;
			if ( seriesType == SeriesType.HexMap ) { result = this._hexmapSeries; }
			if ( seriesType == SeriesType.Barrier ) { result = this._barrierSeries; }
			if ( seriesType == SeriesType.StreamNetwork ) { result = this._streamNetworkSeries; }
			return result;
		}

		/// <summary>
		/// Looks ups the current timestep according to its seriesType.
		/// </summary>
		/// <param name="seriesType">flag identifying the desired data type.</param>
		/// <returns>The series (if any) associated with the seriesType.</returns>
		private SpatialDataTimeStep CurrentStep( SeriesType seriesType )
		{
			SpatialDataTimeStep result = null;
			if ( seriesType == SeriesType.HexMap ) { result = this._curHexMap; }
			if ( seriesType == SeriesType.Barrier ) { result = this._barriers; }
			if ( seriesType == SeriesType.StreamNetwork ) { result = this._curStreamNetwork; }
			return result;
		}
		#endregion


		#region Local helper functions for management of physical view properties.

		/// <summary>
		/// Reformat the window layout taking dynamic toolbar height into account.
		/// </summary>
		private void RefreshFormLayout()
		{
			// The grid view sits below the menu and, when shown, the edit toolbar, and fills down
			// to the status strip. With a 24 px menu, 25 px toolbar, 441 px client height and 22
			// px status strip: top = 50, height = 441 - 50 - 22 - 1 = 368.
			int fixedTop = this._mnuMain.Height + 1;
			if ( this._tlsEdit.Visible ) { fixedTop += this._tlsEdit.Height; }
			int scrollHeight = this.ClientSize.Height - fixedTop - this._stsMain.Height - 1;

			this.SuspendLayout();
			this._gvc.Size = new Size( this._gvc.Width, scrollHeight );
			this._gvc.Location = new Point( this._gvc.Location.X, fixedTop );
			// The navigator sits 15 pixels below the grid view's top edge.
			this._nvc.Location = new Point( this._nvc.Location.X, fixedTop + 15 );
			this.ResumeLayout();
		}

		/// <summary>
		/// Updates the title string of the view according to series name and time step.
		/// </summary>
		private void RefreshTitle()
		{
			var sb = new System.Text.StringBuilder();
			if ( this.CurrentSeries( SeriesType.HexMap ) != null )
			{
				sb.AppendFormat( "{0} [{1}]", this.SeriesName( SeriesType.HexMap ), this.SeriesStep( SeriesType.HexMap ) );
			}
			if ( this.CurrentSeries( SeriesType.Barrier ) != null )
			{
				if ( sb.Length > 0 ) { sb.Append( " + " ); }
				sb.AppendFormat( "{0} [{1}]", this.SeriesName( SeriesType.Barrier ), this.SeriesStep( SeriesType.Barrier ) );
			}
			if ( this.CurrentSeries( SeriesType.StreamNetwork ) != null )
			{
				if ( sb.Length > 0 ) { sb.Append( " + " ); }
				sb.AppendFormat( "{0} [{1}]", this.SeriesName( SeriesType.StreamNetwork ), this.SeriesStep( SeriesType.StreamNetwork ) );
			}
			this.Text = sb.ToString();
		}

		/// <summary>
		/// Causes Statuslines to be updated to reflect last command.
		/// </summary>
		private void RefreshStatusLine()
		{
			this._tslblRows.Visible = true;
			this._tslblCols.Visible = true;
			bool showCats = ( this._barriers != null );
			if ( showCats )
			{
				// The current category must have attributes in the loaded barriers.
				var nc = this._barriers.GetAttributes( this._currentCategory ).Label;
				this._tslblCategories.Text = string.Format( "Barriers: {0}", nc );
			}

			this._tslblCategories.Visible = showCats;
			this._tslblCatA.Visible = showCats;
			this._tslblCatB.Visible = showCats;

			if ( this._gg != null )
			{
				// The row range is shown 1-based and capped at the grid size. UlcRow 0, 20 rows
				// visible and a 15-row grid give "Rows 1-15 of 15".
				int r1 = this._gg.UlcRow + 1;
				int r2 = r1 + this._gg.RowsVisible;
				if ( r2 > this._gg.Rows ) { r2 = this._gg.Rows; }
				string frmt = @"Rows {0}-{1} of {2}";
				this._tslblRows.Text = string.Format( frmt, r1, r2, this._gg.Rows );
				int c1 = this._gg.UlcCol + 1;
				int c2 = c1 + this._gg.ColsVisible;
				if ( c2 > this._gg.Cols ) { c2 = this._gg.Cols; }
				string frmt2 = "Cols {0}-{1} of {2}";
				this._tslblCols.Text = string.Format( frmt2, c1, c2, this._gg.Cols );
				string frmt3 = "Scores: {0:F4} to {1:F4}";
				// Without a hexmap series (a file or CSV display), the range comes from the scan
				// done when the data was loaded.
				this._tslblScores.Text = this.SeriesName( SeriesType.HexMap ) == ""
					? string.Format( frmt3, this._curMinScore, this._curMaxScore )
					: string.Format( frmt3, this._curHexMap.MinScore, this._curHexMap.MaxScore );
				this._tslblCatA.Text = string.Format( " {0} ", this._currentCategory );
				this._tslblCatA.BackColor = this._gg.BarrierColor;
				// Cat B always shows the even partner, current + 1.
				this._tslblCatB.Text = string.Format( " {0} ", this._currentCategory + 1 );
				this._tslblCatB.BackColor = this._gg.BarrierColor2;
				this._tslblCatB.ForeColor = Color.Black;
			}
			this._stsMain.Refresh();
		}

		/// <summary>
		/// trigger replot the grid and navigator view graphics devices.
		/// </summary>
		private void RefreshGridViews()
		{
			this._gg.Refresh();
			this._ng.Refresh();
		}

		/// <summary>
		/// Function to increment the Hex Width parameter controlling overall zoom execution by
		/// one increment--with saftey measures.
		/// </summary>
		private void IncreaseHexWidth()
		{
			// Zoom is blocked during barrier editing.
			if ( this.IsEditingBarriers ) { return; }
			this._gg.SuspendGraphicsUpdate();
			int width = this.HexWidth;
			// The width moves in steps of 8 between 8 and 64 and stays unchanged at either limit.
			if ( width < this._maxHexWidth ) { width += this._hexWidthInc; }
			this.HexWidth = width;
			RefreshStatusLine();
			this._gg.ResumeGraphicsUpdate();
			// Recentering runs after ResumeGraphicsUpdate, so the navigator's hex stays in the
			// middle at the new size.
			this.CenterAtHex();
		}

		/// <summary>
		/// Function to decrement the Hex Width parameter controlling overall zoom execution by one
		/// increment--with safety measures.
		/// </summary>
		private void DecreaseHexWidth()
		{
			if ( this.IsEditingBarriers ) { return; }
			this._gg.SuspendGraphicsUpdate();
			int width = this.HexWidth;
			if ( width > this._minHexWidth ) { width -= this._hexWidthInc; }
			this.HexWidth = width;
			RefreshStatusLine();
			this._gg.ResumeGraphicsUpdate();
			this.CenterAtHex();
		}

		/// <summary>
		/// Causes a system update to this viewer in event of HexWidth change, data change
		/// grid center change, series name/step change, ...
		/// </summary>
		private void CenterAtHex()
		{
			this._gg.SuspendGraphicsUpdate();
			this._gg.CenterAtHex( this._ng.CurrentHexId );
			// The navigator takes back the grid's actual center, which can differ from the hex
			// requested.
			this._ng.CurrentHexId = this._gg.CenterHexId;
			this._gg.ResumeGraphicsUpdate();
			this.RefreshGridViews();
			this.RefreshStatusLine();
		}

		/// <summary>
		/// global function query methed to set current color of hexborders gridlines.
		/// </summary>
		/// <returns></returns>
		private Color GetHexBorderColor()
		{
			// Grid lines turn light gray while barriers are shown, so barrier edges stand out
			// against them.
			return ( _gg.ShowBarriers ? Color.LightGray : Color.Black );
		}

		/// <summary>
		/// Toggles visibility of the Nav viewer... Updates menu state
		/// and updates Viewer layout.
		/// </summary>
		private void ToggleNavView()
		{
			this._ng.ToggleNavView();
			this.RefreshGridViews();
		}

		/// <summary>
		/// Toggles visibility of barriers edges in viewer... Updates menu state
		/// and updates Viewer layout.
		/// </summary>
		private void ToggleBarrierView()
		{
			if ( this._barriers == null ) { return; }
			// The grid and navigator flags are flipped separately, so they match only if they
			// matched before.
			this._gg.ShowBarriers = !this._gg.ShowBarriers;
			this._ng.ShowBarriers = !this._ng.ShowBarriers;
			this._gg.HexBorderColor = GetHexBorderColor();
			this.RefreshGridViews();
		}

		/// <summary>
		/// Toggle the Hexagon borders values...
		/// </summary>
		/// <param name="hexId"></param>
		/// <param name="edge"></param>
		/// <param name="category"></param>
		private void ToggleBarrierEdge( uint hexId, uint edge, sbyte category )
		{
			// Hex ids start at 1. A hexId of 0 names no hex.
			if ( this._barriers == null || hexId < 1 ) { return; }

			this._barriers.ToggleBarrier( hexId, edge, category );

			//// update the mirrored edge of the neighbouring hex
			if ( hexId > 0 )
			{
				var otherEdge = this._wsm.Grid.TranslatedEdge( hexId, edge );
				// The neighbouring hex sees the same edge from its own side, so its mirrored edge
				// is toggled with the paired category, category + 1. Toggling category 1 on one
				// hex puts category 2 on the neighbour's side of the shared edge. A neighbour id
				// of 0 means the edge lies on the grid border and has no mirror.
				if ( otherEdge.Hex > 0 ) { this._barriers.ToggleBarrier( otherEdge.Hex, otherEdge.Vertex, ( sbyte )( category + 1 ) ); }
			}
		}

		/// <summary>
		/// Shift the View according to ShiftDirection up-down left-right and distance
		/// </summary>
		/// <param name="dir">Enum Up, Down, Left, Right, UlCorner, UrCorner, 
		/// LlCorner, LrCorner.</param>
		/// <param name="dist">Number of HexWidth</param>
		private void ShiftGridView( GridGraphics.ShiftDirection dir, int dist )
		{
			this._gg.ShiftView( dir, dist );
			//// Update Navigator...
			this._ng.CurrentHexId = this._gg.CenterHexId;
			this._ng.Refresh();
			RefreshStatusLine();
		}

		/// <summary>
		/// Event to Open a Dialog to Change Data being displayed.
		/// </summary>
		private void SelectSeriesData()
		{
			SeriesStepSelectorDialog dlg = new SeriesStepSelectorDialog( this._wsm );
			foreach ( SeriesType type in Enum.GetValues( typeof( SeriesType ) ) )
			{
				// The dialog opens with the current selection for every series type.
				dlg.SelectSeriesStep( this.SeriesName( type ), this.SeriesStep( type ), type );
			}

			var dlgResult = dlg.ShowDialog();
			if ( dlgResult != DialogResult.OK ) { return; }
			foreach ( SeriesType type in Enum.GetValues( typeof( SeriesType ) ) )
			{
				string newName = dlg.SelectedSeriesName( type );
				uint newStep = dlg.SelectedSeriesStep( type );
				// An empty name clears that type. An unchanged name and step are not reloaded.
				if ( newName == "" ) { this.ClearSeriesData( type ); }
				else if ( newName != this.SeriesName( type ) || newStep != this.SeriesStep( type ) )
				{
					this.SetDataSource( dlg.SelectedSeriesName( type ),
						dlg.SelectedSeriesStep( type ), type );
				}
			}
			this.RefreshTitle();
			this.RefreshStatusLine();
			this.RefreshGridViews();
		}

		/// <summary>
		/// Worker Method for SetDataSource<br/>
		/// Used to change Hexmap, Barrier and/or StreamNetwork data in the Display.
		/// Overloads only by seriesType.
		/// </summary>
		/// <param name="seriesName">Name of the Source of the TimeSteps</param>
		/// <param name="seriesStep">Specific Step of the Source series</param>
		/// <param name="seriesType">Hexmap? Barriermap? Streamnetwork</param>
		private void SetSeriesData( string seriesName, uint seriesStep, SeriesType seriesType )
		{
			// An unknown series name or step leaves the view unchanged.
			if ( !this._wsm.HasSeriesStep( seriesName, seriesStep, seriesType ) ) { return; }

			var holder = this._wsm.GetSeries( seriesName, seriesType );
			if ( seriesType == SeriesType.HexMap )
			{
				this._hexmapSeries = ( HexMapSeries )holder;
				this._curHexMap = this._hexmapSeries.TimeSequence[seriesStep];
				var sdColor = new SpatialDataAndColor( this._hexmapSeries, this._curHexMap.TimeStep, this._wsm.Grid );
				this._curMinScore = this._curHexMap.MinScore;
				this._curMaxScore = this._curHexMap.MaxScore;
				this._gg.SetHabitatData( sdColor );
				this._ng.SetHabitatData( sdColor );
			}
			else if ( seriesType == SeriesType.Barrier )
			{
				// Barrier data is not swapped while barrier edits are pending.
				if ( this.IsEditingBarriers ) { return; }
				// The previous series and step are kept so a failed load can restore them.
				var bloc = this._barrierSeries;
				var barloc = this._barriers;
				this._barrierSeries = ( BarrierSeries )holder;
				this._barriers = this._barrierSeries.TimeSequence[seriesStep];
				MethodResult result = this._barriers.LoadFromFile( this._barriers.TimeStepPath, false );
				if ( result )
				{
					this._gg.Barriers = this._barriers;
					this._gg.ShowBarriers = ( this._gg.Barriers != null );
					this._gg.HexBorderColor = this.GetHexBorderColor();
					this._ng.Barriers = this._barriers;
					this._ng.ShowBarriers = ( this._ng.Barriers != null );
					//// Grab any non-hidden category as appropriste current category.
					_currentCategory = 0;
					// Only an odd category can become current, since the current category is
					// always the first member of a pair. Data with no odd category is rejected by
					// the exception below.
					foreach ( sbyte bcat in this._barriers.Categories )
					{
						if ( bcat % 2 == 1 ) { this._currentCategory = bcat; break; }
					}
					if ( this._currentCategory == 0 ) { throw new HexSimException( "Bad Barrier Series Data" ); }
				}
				else
				{
					MessageBox.Show( result.Text, "Barrier Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
					this._barrierSeries = bloc;
					this._barriers = barloc;
				}
			}
			else if ( seriesType == SeriesType.StreamNetwork )
			{
				var sloc = this._streamNetworkSeries;
				var nk = this._curStreamNetwork;
				this._streamNetworkSeries = ( StreamNetworkSeries )holder;
				this._curStreamNetwork = this._streamNetworkSeries.TimeSequence[seriesStep];
				MethodResult result;
				// Only the last Read's result is kept. Success is decided by reading this step's
				// own file.
				if ( seriesStep != 0 )
				{
					StreamNetwork snk = this._streamNetworkSeries.TimeSequence[0];
					result = this._curStreamNetwork.Read( snk.TimeStepPath ); ////preread the base step IO
				}
				result = this._curStreamNetwork.Read( this._curStreamNetwork.TimeStepPath );
				if ( result )
				{
					// The segments are copied into the list owned by gg, which is cleared first so
					// segments of an earlier network do not remain.
					this._gg.NetworkSegments.Clear();
					foreach ( HexSimDomain.StreamNetwork.NetworkData strmSeg in this._curStreamNetwork.StreamSegments )
					{
						this._gg.NetworkSegments.Add( strmSeg );
					}
					this._ng.Network = this._curStreamNetwork;
				}
				else
				{
					MessageBox.Show( result.Text, "Stream Network Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
					this._streamNetworkSeries = sloc;
					this._curStreamNetwork = nk;
				}
			}
			else { return; }

			//// Start/Re-Start the file watcher...
			this._watcher = new FileSystemWatcher();
			this._watcher.Path = this._wsm.CurrentWorkspace.GetSeriesDirectoryInfo( seriesName, seriesType ).FullName;
			this._watcher.NotifyFilter = NotifyFilters.LastWrite
				 | NotifyFilters.FileName | NotifyFilters.DirectoryName;
			this._watcher.Filter = "*.hxn";
			this._watcher.Changed += new FileSystemEventHandler( OnChanged );
			this._watcher.Created += new FileSystemEventHandler( OnCreated );
			this._watcher.Deleted += new FileSystemEventHandler( this._watcher_Deleted );
			this._watcher.Renamed += new RenamedEventHandler( OnRenamed );
			this._watcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Clear the data from the Spatial Display according to seriesType.
		/// </summary>
		/// <param name="seriesType"></param>
		private void ClearSeriesData( SeriesType seriesType )
		{
			if ( seriesType == SeriesType.HexMap )
			{
				this._hexmapSeries = null;
				this._curHexMap = null;
				////Clear display data...
				this._gg.ClearHabitatData();
				this._ng.ClearHabitatData();
			}
			else if ( seriesType == SeriesType.Barrier )
			{
				// Barrier data in the middle of an edit is never cleared.
				if ( this.IsEditingBarriers ) { return; }
				this._barrierSeries = null;
				this._barriers = null;
				this._gg.Barriers = this._barriers;
				this._gg.ShowBarriers = ( this._gg.Barriers != null );				// FALSE
				this._gg.HexBorderColor = this.GetHexBorderColor();
				this._ng.Barriers = this._barriers;
				this._ng.ShowBarriers = ( this._ng.Barriers != null );
			}
			else if ( seriesType == SeriesType.StreamNetwork )
			{
				this._streamNetworkSeries = null;
				this._curStreamNetwork = null;
				this._gg.NetworkSegments.Clear();
				this._ng.Network = this._curStreamNetwork;
			}
		}

		/// <summary>
		/// Writes the edited display data to the current hexmap file.
		/// </summary>
		private void WriteSeriesData()
		{
			var hmIO = new HexMapIO( this._gg.Grid );
			// The score range is recomputed from the edited values before saving, so the stored
			// range matches them.
			_curHexMap.FindScoreRange( this._gg.Data );
			hmIO.SaveHexMap( this._curHexMap, this._gg.Data );
		}

		/// <summary>
		/// Reload hexmap.  Used to overwrite Navigator with just read-out data
		/// after a Reject invoke...GridPages don't need to be redisplayed they
		/// are the active editing surface, which doesn't get refreshed on cancel,
		/// but does need to be refreshed on accept.
		/// </summary>
		private void ReloadSeriesData()
		{
			var sdColor = new SpatialDataAndColor( this._hexmapSeries, this._curHexMap.TimeStep, this._wsm.Grid );
			this._gg.SetHabitatData( sdColor );
			this._ng.SetHabitatData( sdColor );
		}

		/// <summary>
		/// Load a barriermap file from the workspace and display
		/// </summary>
		/// <param name="seriesName"></param>
		/// <param name="seriesStep"></param>
		private void LoadBarrierData( string seriesName, uint seriesStep )
		{
			if ( !this._wsm.HasSeriesStep( seriesName, seriesStep, SeriesType.Barrier ) ) { return; }

			//// restore bin and bout
			var binhold = this._barrierSeries;
			var barholdx = this._barriers;
			this._barrierSeries = this._wsm.BMgr[seriesName];
			this._barriers = this._barrierSeries.LocateTimeStep( seriesStep );

			Cursor csave = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// Barriers held by this step are cleared before reading, so edges from the pending
			// edit do not survive the reload.
			this._barriers.ClearAllBarriers();
			MethodResult result = this._barriers.LoadFromFile( this._barriers.TimeStepPath, false );

			Cursor.Current = csave;
			if ( !result )
			{
				MessageBox.Show( result.Text, "Error Reading Barrier Data", MessageBoxButtons.OK, MessageBoxIcon.Error );
				this._barrierSeries = null;
				this._barriers = null;
			}

			// A file without attributes for category 1 is refused like a read failure.
			if ( this._barriers != null && this._barriers.GetAttributes( 1 ) == null )
			{
				string warn = "Barrier File: \n\"" + this._barriers.TimeStepPath + "\"\nSets no attribute data.\nCannot load the barrier file.";
				MessageBox.Show( warn, "Error Reading Barrier Data", MessageBoxButtons.OK, MessageBoxIcon.Error );
				this._barrierSeries = null;
				this._barriers = null;
			}

			// Any failure above brings back the series and step shown before.
			if ( this._barriers == null )
			{
				//// restore barof on failure...
				this._barrierSeries = binhold;
				this._barriers = barholdx;
			}
		}

		/// <summary>
		/// Creates a new barrier data set and sets it as the current data set.
		/// behaves identically to eiter EditBarrierAttribs or AcceptBarrierEdits
		/// in that it writes the "fragment" to disk before finishing.  It's been
		/// created but empty on disk until this is called.  If the data is canceled
		/// the series and the fragment should be removed
		/// </summary>
		/// <param name="category">sbyte category to seed in barrier fragment prior to edit.</param>
		private void CreateBarrierData( sbyte category )
		{
			var BarrierMapMgr = this._wsm.BMgr;
			//// Backup in case of cancel...
			var binhold = this._barrierSeries;
			var barholdx = this._barriers;

			//// prompt user for series name and step
			if ( !this._wsm.CurrentWorkspaceIsValid ) { return; }

			var sel = new SeriesStepChooserForm();
			sel.SetSpatialSeriesManager( BarrierMapMgr );
			var result = sel.ShowDialog();
			if ( result != DialogResult.OK ) { return; }

			//// Initialize barrier series
			string seriesName = sel.SeriesName;
			uint holdstep = sel.TimeStep;
			BarrierMapMgr.GetOrCreateSeries( seriesName );	//// Gives empty series
			this._barrierSeries = BarrierMapMgr[seriesName];

			////return the (empty default BarrierData)
			this._barriers = this._barrierSeries.LocateTimeStep( holdstep, true );

			//// Edit Parameter Attributes
			this.EditBarrierAttribs( this._barrierSeries, this._barriers, category );

			// EditBarrierAttribs assigns a TimeStepPath only when its dialog is accepted, so an
			// empty path here means the user cancelled. The new step is then removed, along with
			// the series if it is left empty.
			bool accepted = this._barriers.TimeStepPath != "";		//// Echo of status built into edit func...
			if ( !accepted )
			{
				this._barrierSeries = binhold;
				this._barriers = barholdx;				//// Restore the hangers
				BarrierMapMgr[seriesName].RemoveTimeStep( holdstep );		//// Delete file/step
				if ( BarrierMapMgr[seriesName].Empty ) { BarrierMapMgr.Remove( seriesName ); }			//// Delete entire empty series
			}

			//// Update UI
			this._gg.Barriers = this._barriers;
			this._ng.Barriers = this._barriers;
			// Barriers are shown only when a new set was accepted.
			this._gg.ShowBarriers = accepted;								
			this._ng.ShowBarriers = accepted;
			this._gg.HexBorderColor = this.GetHexBorderColor();
			this._gg.Refresh();
			this.RefreshTitle();

			//// Notify listeners of the change...
			BarrierMapMgr.BroadcastChanged();
		}

		/// <summary>
		/// Verify and Save a Barriers Fragment file to Disk.  Then invoke a Workspace Rescan and update controller
		/// to reflect any new, altered or deleted amp files.
		/// </summary>
		/// <param name="barrier">EdgeBarriers Data structure</param>
		/// <returns>MethodResult</returns>
		private MethodResult WriteBarrierData( EdgeBarriers barrier )
		{
			var result = new MethodResult( barrier != null );
			if ( !result ) { result.Text = "EdgeBarriers data object is null."; return result; }
			return WriteBarrierDataAndUpdateDataView( barrier );
		}

		/// <summary>
		/// Called from either WriteBarrierData to verify data and before writing
		/// And also from AcceptEdits
		/// </summary>
		/// <param name="barrier">The Barrier to write</param>
		/// <returns>MethodResult -> t/f and text</returns>
		private MethodResult WriteBarrierDataAndUpdateDataView( EdgeBarriers barrier )
		{
			Cursor tmp = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			// The result starts as a failure, so a failed write returns false with its text.
			MethodResult result = new MethodResult( false );

			//// Save
			if ( barrier.WriteDataToFile() )
			{
				//// if brand new, rescan to grab meta data
				result = this._wsm.BMgr.InitializeSeriesEntries( this._wsm.CurrentWorkspace.BarriersDir );
			}
			else { result.Text = "Save Barrier File Failed."; }

			Cursor.Current = tmp;
			return result;
		}

		/// <summary>
		/// Use this to edit parameter information for a hompgeneous category of barriers.
		/// Overloaded internally so that it can be edited in context(eg direct click) or generally category 1
		/// to have something to work with.   behad identically to create in that it's followed by
		/// a "write"
		/// </summary>
		/// <param name="category">the reflection an dmortality information is for all barrier edges with
		/// the same category number...odd and even category together...</param>
		private void EditBarrierAttribs( BarrierSeries series, EdgeBarriers step, sbyte category )
		{
			//// Don't Allow editing if there is no barrier file to work with..
			if ( !this._wsm.CurrentWorkspaceIsValid ) { return; }

			//// Barrier data probably not set yet...
			if ( step == null || series == null ) { return; }	//should exists already

			var abf = new BarrierAttribDialog( category );
			abf.Mortality = step.GetAttributes( category ).Mortality;
			abf.Reflection = step.GetAttributes( category ).Reflection;
			abf.Mortality2 = step.GetAttributes( ( sbyte )( category + 1 ) ).Mortality;
			abf.Reflection2 = step.GetAttributes( ( sbyte )( category + 1 ) ).Reflection;
			abf.Label = step.GetAttributes( category ).Label;
			abf.InfoText = "Clicking Accept will PERMANENTLY ALTER these Barrier Attributes BOTH IN MEMORY AND ON DISK.";
			abf.InfoTextColor = Color.Red;
			// The pair colours appear in the dialog only when it edits the current pair.
			if ( category == this._currentCategory )
			{
				abf.CatATextColor = this._gg.BarrierColor;
				abf.CatBTextColor = this._gg.BarrierColor2;
			}
			DialogResult result = abf.ShowDialog();	////B/C User May cancel on first encounter...
			if ( result != DialogResult.OK ) { return; }
			// Both members of the pair are set from one dialog, and the even member receives the
			// same label as the odd one.
			step.SetAttributes( abf.Mortality, abf.Reflection, category, abf.Label );
			step.SetAttributes( abf.Mortality2, abf.Reflection2, ( sbyte )( category + 1 ), abf.Label );
			////Seed TimeStepPath...thus what series and step
			if ( step.TimeStepPath == "" )
			{
				// Assigning a path is what CreateBarrierData reads as acceptance of a new barrier
				// step.
				this._barriers.AssignTimeStepPath( series.Name, step.TimeStep );
			}
			// Accepting the dialog writes to disk at once, as the dialog text warns.
			this.WriteBarrierData( step );
		}

		/// <summary>
		/// Change status from either BarrierEditMode.None or we're in a barrier edit mode...
		/// change it to accept or cancel.
		/// </summary>
		/// <param name="newMode"></param>
		private void EnterBarrierEditState( BarrierEditMode newMode )
		{
			if ( !this.IsEditingBarriers )
			{
				// Entering barrier editing from no edit makes barriers visible and disables the
				// File menu, so data sources cannot change mid-edit.
				if ( !this._gg.ShowBarriers ) { ToggleBarrierView(); }
				this._mnuFile.Enabled = false;
			}

			this._barEditMode = newMode;
			// The anchors are cleared on every mode change, so a line never spans two modes.
			this.ClearBarrierAnchors();
			this._gvc.Cursor = ( this._barEditMode == BarrierEditMode.None ) ? Cursors.Arrow : Cursors.Cross;
			this.RefreshGridViews();
		}

		/// <summary>
		/// state reset to disable editing. R:esets form and UI....Used to
		/// RETURN FROM EITHER ACCEPT OR CANCEL!!!!!!!!!!!!!!!!!!!!!!!!!!!
		/// </summary>
		private void ExitBarrierEditState()
		{
			// The hex edit mode is reset before the early return, so it is cleared even when no
			// barrier edit was active.
			this._hexEditMode = HexEditMode.None;
			if ( !this.IsEditingBarriers ) { return; }
			this._catEditMode = false;

			this._mnuFile.Enabled = true;
			this.ClearBarrierAnchors();
			this._barEditMode = BarrierEditMode.None;
			this._gvc.Cursor = this.Cursor;
			this.RefreshGridViews();
		}

		/// <summary>
		/// Verify data and write to disk...Overload of the "accept changes" function
		/// as reached from the toolbar or menu.
		/// </summary>
		private void AcceptHexMapEdits()
		{
			if ( this._hexEditMode == HexEditMode.None ) { return; }
			this.WriteSeriesData();			//// save all changes.....
			//// Stop Hex Editing
			this._hexEditMode = HexEditMode.None;
		}

		/// <summary>
		/// Dissregard shadows of changes and restore healthy state...Overload of the "ExitAndDismiss"
		/// function as reached from the toolbar or menu.
		/// </summary>
		private void CancelHexMapEdits()
		{
			if ( this._hexEditMode == HexEditMode.None ) { return; }
			// Reloading from the series replaces the edited values shown with the stored ones.
			this.ReloadSeriesData();
			//// Stop Hex Editing
			this._hexEditMode = HexEditMode.None;
		}

		/// <summary>
		/// Verify data and write to disk before exiting barrier edit mode.
		/// </summary>
		private void AcceptBarrierEdits()
		{
			if ( !this.IsEditingBarriers ) { return; }
			// A failed write is shown and barrier editing goes on, so the edits can be accepted
			// again or cancelled.
			MethodResult result = this.WriteBarrierData( this._barriers );
			if ( !result )
			{
				MessageBox.Show( result.Text, "Barrier Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			this.ExitBarrierEditState();
		}

		/// <summary>
		/// Restore last saved (verified) barrier data.
		/// </summary>
		private void CancelBarrierEdits()
		{
			if ( !this.IsEditingBarriers ) { return; }
			LoadBarrierData( SeriesName( SeriesType.Barrier ), SeriesStep( SeriesType.Barrier ) );
			this.ExitBarrierEditState();
		}

		/// <summary>
		/// Affects actions BEFORE data is added to temporary list of segments....
		/// undoes the last barrier modification (add or delete).
		/// </summary>
		private void UndoLastBarrierEdit()
		{
			if ( this._barriers == null ) { return; }
			sbyte category = this._currentCategory;
			//// Segment Case Delete Last Intersiton to leave one
			if ( _barEditMode == BarrierEditMode.AddBarriers )
			{
				this.AlterLastBarrierSegment( BarrierEditMode.DeleteBarriers, category );
				int i = this._barAnchors.Count - 1;
				if ( i > -1 ) { this._barAnchors.RemoveAt( i ); }
				this._gvc.Refresh();
				this._nvc.Refresh();
			}
			//// Segment Case Add last intersection to leave one
			else if ( _barEditMode == BarrierEditMode.DeleteBarriers )
			{
				this.AlterLastBarrierSegment( BarrierEditMode.AddBarriers, category );
				int i = this._barAnchors.Count - 1;
				if ( i > -1 ) { this._barAnchors.RemoveAt( i ); }
				this._gvc.Refresh();
				this._nvc.Refresh();
			}

			// With no anchors left there is nothing to undo or end.
			if ( _barAnchors.Count == 0 )
			{
				this._btnRemoveLastSegment.Enabled = false;
				this._btnEndLine.Enabled = false;
			}
		}

		/// <summary>
		/// Affects barrier edges modified while editting in "ADD OR DELETE" modes...
		/// these commands place the work in a prelimnary state....the current barrier edge
		/// segment is closed effectively ending the colleciton of new barrier edges.
		/// </summary>
		private void EndCurrentLine()
		{
			if ( this._barEditMode != BarrierEditMode.AddBarriers || this._barEditMode != BarrierEditMode.DeleteBarriers )
			{
				// Clearing the anchors makes the next edge click start a new line instead of
				// continuing from the previous anchor.
				ClearBarrierAnchors();
				this._gvc.Refresh();
			}
		}

		/// <summary>
		/// Used to alter barrier edges last added to _barAnchors.  Executed by UndoLastBarrierEdit
		/// and the grid mouse handlers.
		/// </summary>
		/// <param name="editMode">The opcode issued by the human.</param>
		private void AlterLastBarrierSegment( BarrierEditMode editMode, sbyte category )
		{
			// The segment runs between the last two anchors. With a single anchor, first and last
			// are the same anchor. Toggle uses only the earlier anchor's hex and vertex, and Add
			// needs two anchors.
			if ( this._barriers == null || this._barAnchors.Count < 1 ) { return; }
			int f = this._barAnchors.Count - 2;
			int l = this._barAnchors.Count - 1;
			BarrierAnchor first = ( f >= 0 ) ? this._barAnchors[f] : this._barAnchors[0];
			BarrierAnchor last = this._barAnchors[l];

			if ( editMode == BarrierEditMode.ToggleBarrier )
			{
				this.ToggleBarrierEdge( first.HexId, first.Vertex, category );
			}
			else if ( editMode == BarrierEditMode.AddBarriers )
			{
				if ( this._barAnchors.Count < 2 ) { return; }	//// noop
				this._barriers.SetBarriers( first, last, category );
			}
			else if ( editMode == BarrierEditMode.DeleteBarriers )
			{
				this._barriers.ClearBarriers( first, last, category );
			}
		}

		private void SetupToolBarForHexmapEdits()
		{
			this._tlsEdit.Items.Clear();
			this._tlsEdit.Items.Add( new ToolStripLabel( "Hexagon Value: " ) );
			this._tlsEdit.Items.Add( this._ttbHexagonValue );
			this._tlsEdit.Items.Add( this._cbxSelectHexEditMode );
			this._tlsEdit.Items.Add( this._btnAcceptHexmapEdits );
			this._tlsEdit.Items.Add( this._btnCancelHexmapEdits );
		}

		private void SetupToolBarForBarrierEdits()
		{
			this._tlsEdit.Items.Clear();
			this._tlsEdit.Items.Add( this._btnAddBarrierSegments );
			this._btnAddBarrierSegments.Text = "Add Segments";
			this._tlsEdit.Items.Add( this._btnRemoveLastSegment );
			this._tlsEdit.Items.Add( this._btnEndLine );
			this._tlsEdit.Items.Add( this._btnToggleBarrierSegments );
			this._btnToggleBarrierSegments.Text = "Toggle Segments";
			this._tlsEdit.Items.Add( this._btnAcceptBarrierEdits );
			this._tlsEdit.Items.Add( this._btnCancelBarrierEdits );
		}


		#endregion

		private void _gvc_KeyDown( object sender, KeyEventArgs e )
		{
			bool isControl = ( e.Modifiers & Keys.Control ) == Keys.Control;
			int shiftDist = 1;
			switch ( e.KeyCode )
			{
				case Keys.Up:
					// With Ctrl held, the arrow keys shift by a full screen of rows or columns.
					if ( isControl ) { shiftDist = _gg.RowsVisible; }
					ShiftGridView( GridGraphics.ShiftDirection.Up, shiftDist );
					break;
				case Keys.Down:
					if ( isControl ) { shiftDist = _gg.RowsVisible; }
					ShiftGridView( GridGraphics.ShiftDirection.Down, shiftDist );
					break;
				case Keys.Left:
					if ( isControl ) { shiftDist = _gg.ColsVisible; }
					ShiftGridView( GridGraphics.ShiftDirection.Left, shiftDist );
					break;
				case Keys.Right:
					if ( isControl ) { shiftDist = _gg.ColsVisible; }
					ShiftGridView( GridGraphics.ShiftDirection.Right, shiftDist );
					break;
				case Keys.Oemplus:
				case Keys.Add:
					IncreaseHexWidth();
					break;
				case Keys.OemMinus:
				case Keys.Subtract:
					DecreaseHexWidth();
					break;
				case Keys.Back:
				case Keys.Delete:
					// Back and Delete remove the last polygon vertex, and polygon selection ends
					// once no vertex is left. The barrier undo below runs as well.
					if ( _hexEditMode == HexEditMode.Polygon || _polygonSelectMode )
					{
						if ( _gg.PolygonHexagons.Count > 0 )
						{
							_gg.PolygonHexagons.RemoveAt( _gg.PolygonHexagons.Count - 1 );
							_gg.Refresh();
						}

						if ( _polygonSelectMode && _gg.PolygonHexagons.Count == 0 )
						{
							_polygonSelectMode = false;
						}
					}
					UndoLastBarrierEdit();
					break;
				case Keys.Q:
					if ( isControl ) { EndCurrentLine(); }
					break;
				case Keys.S:
					if ( isControl )
					{
						// Ctrl+S accepts both pending barrier and hex edits. Each call does
						// nothing when its mode is inactive.
						AcceptBarrierEdits();
						AcceptHexMapEdits();
					}
					break;
				case Keys.C:
					if ( isControl ) { CancelBarrierEdits(); }
					break;
			}
		}

		private void _gvc_MouseClick( object sender, MouseEventArgs e )
		{

		}

		/// <summary>
		/// Mouse Double Click Centers View at the point specified.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _gvc_MouseDoubleClick( object sender, MouseEventArgs e )
		{
			this._gg.SuspendGraphicsUpdate();
			var rc = this._gg.GetHexRowCol( e.X, e.Y );
			uint id = this._gg.Grid.GetIndex( ( uint )rc.Y, ( uint )rc.X );
			this._gg.CenterAtHex( id );
			this._ng.CurrentHexId = this._gg.CenterHexId;
			this._gg.ResumeGraphicsUpdate();
			RefreshGridViews();
			this.RefreshStatusLine();
		}

		/// <summary>
		/// Handle MouseDown Events...  Barrier Edit Mode:<br/>
		/// 1) Left button uses selected drawing tool (determined earlier via currentcategory 
		/// direct edit or edit menu selection) to modify the barrier edges...but redundancy
		/// allows for mistake or complicated curves.<br/>
		/// 2 Right Click - Toggles the navigator view.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _gvc_MouseDown( object sender, MouseEventArgs e )
		{
			//// right click toggles the navigator
			if ( e.Button == MouseButtons.Right ) { ToggleNavView(); }

			//// Left button uses selected drawing tool
			else if ( e.Button == MouseButtons.Left )
			{
				if ( !this.IsEditingBarriers )
				{
					if ( _hexEditMode == HexEditMode.SelectRectange )									//// set range frame
					{
						if ( _curHexMap != null )
						{
							// The press point is clamped inside the grid's drawing offset margins.
							// It is stored in screen coordinates because ControlPaint's reversible
							// drawing works in screen space.
							var q = this._gg.Offset;
							Point p = new Point( Math.Max( q.X, Math.Min( e.X, _gvc.Width - this._gg.Offset.X ) ),
								Math.Max( this._gg.Offset.Y, Math.Min( e.Y, _gvc.Height - this._gg.Offset.Y ) ) );
							this._hexEditMouseLocation = _gvc.PointToScreen( p );
							this._hexEditOldMouseLocation = _gvc.PointToScreen( p );
							this._hexEditDrawRectangle = true;
							// The pressed hex is painted at once, so a click without a drag edits
							// exactly one hex.
							float score;
							if ( float.TryParse( _ttbHexagonValue.Text, out score ) )
							{
								Point rc = this._gg.GetHexRowCol( e.X, e.Y );
								if ( rc.X >= 0 && rc.X < this._gg.Grid.HexColumns && rc.Y >= 0 && rc.Y < this._gg.Grid.HexRows )
								{
									this._gg.SetHabitatHexagon( e.X, e.Y, score );
									RefreshStatusLine();
								}
							}
						}
					}
					else if ( _hexEditMode == HexEditMode.SelectLine )									//// set range frame
					{
						if ( _curHexMap != null )
						{
							this._hexEditMouseLocation = _gvc.PointToScreen( e.Location );
							this._hexEditOldMouseLocation = _gvc.PointToScreen( e.Location );
							this._hexEditDrawLine = true;
							float score;
							if ( float.TryParse( _ttbHexagonValue.Text, out score ) )
							{
								Point rc = this._gg.GetHexRowCol( e.X, e.Y );
								if ( rc.X >= 0 && rc.X < this._gg.Grid.HexColumns && rc.Y >= 0 && rc.Y < this._gg.Grid.HexRows )
								{
									this._gg.SetHabitatHexagon( e.X, e.Y, score );
									RefreshStatusLine();
								}
							}
						}
					}
					else if ( _hexEditMode == HexEditMode.Polygon )
					{
						if ( _curHexMap != null )
						{
							Point rc = this._gg.GetHexRowCol( e.X, e.Y );
							uint idx = this._gg.Grid.GetIndex( ( uint )rc.Y, ( uint )rc.X );
							// Only hexes inside the grid become polygon vertices.
							if ( rc.X >= 0 && rc.Y >= 0 && rc.Y < _gg.Rows && rc.X < _gg.Cols && idx < _gg.Grid.HexCount )
							{
								_gg.PolygonHexagons.Add( idx );
							}
						}
					}

					if ( _polygonSelectMode )
					{
						Point rc = this._gg.GetHexRowCol( e.X, e.Y );
						uint idx = this._gg.Grid.GetIndex( ( uint )rc.Y, ( uint )rc.X );
						if ( rc.X >= 0 && rc.Y >= 0 && rc.Y < _gg.Rows && rc.X < _gg.Cols && idx < _gg.Grid.HexCount )
						{
							_gg.PolygonHexagons.Add( idx );
						}
					}

					// The stream variant of the highlight is used whenever a stream network is
					// loaded.
					if ( this.CurrentSeries( SeriesType.StreamNetwork ) != null ) { this._gg.HighLightStreamHexagon( e.X, e.Y, _hexEditMode == HexEditMode.None ); }
					else { this._gg.HighLightHexagon( e.X, e.Y, _hexEditMode == HexEditMode.None ); }
				}
				else
				{
					//// Toggle Barriers...
					var toggle = ( _barEditMode == BarrierEditMode.ToggleBarrier );
					if ( this._gg.ProcessMouseEvent( e.X, e.Y, toggle ) )					//// returns if a valid "edge click" is processed
					{
						if ( _barEditMode == BarrierEditMode.AddBarriers )
						{
							var rc = _gg.GetHexRowCol( e.X, e.Y );
							uint idvalid = _gg.Grid.GetIndex( ( uint )rc.Y, ( uint )rc.X );
							// Only interior hexes, outside the outer row and column, may anchor an
							// added barrier. Otherwise the newest anchor is dropped again.
							if ( rc.X > 0 && rc.Y > 0 && rc.Y < _gg.Rows - 1 && rc.X < _gg.Cols - 1 && idvalid < _gg.Grid.HexCount )
							{
								this._gg.HighLightPoint( e.X, e.Y );
							}
							else { this._barAnchors.RemoveAt( this._barAnchors.Count - 1 ); }
						}
						else if ( _barEditMode == BarrierEditMode.DeleteBarriers )
						{
							// With more than two anchors, the two oldest are removed, so the
							// segment cleared on MouseUp runs between recent anchors.
							if ( _barAnchors.Count > 2 )
							{
								this._barAnchors.RemoveAt( 0 );
								this._barAnchors.RemoveAt( 0 );
								if ( this._barAnchors.Count == 0 )
								{
									this._btnEndLine.Enabled = false;
									this._btnRemoveLastSegment.Enabled = false;
								}
							}
							this._gg.HighLightPoint( e.X, e.Y );
						}
					}
				}
			}
		}

		/// <summary>
		/// Manages BarrierEdit, HexmapEdit... and Polygon Selection modes for the grid viewer
		/// MouseUp Event.  Handles Highlighting, Statusline reporting and Barrier Graphic Updates.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _gvc_MouseUp( object sender, MouseEventArgs e )
		{
			if ( this.IsEditingBarriers )
			{
				// The Remove Last Segment and End Line buttons follow whether any anchor exists.
				this._btnRemoveLastSegment.Enabled = _barAnchors.Count > 0;
				this._btnEndLine.Enabled = _barAnchors.Count > 0;
			}
			sbyte category = _currentCategory;

			// The right button already toggled the navigator on MouseDown.
			if ( e.Button == MouseButtons.Right ) { return; }
			if ( e.Button == MouseButtons.Left )
			{
				if ( _hexEditMode == HexEditMode.SelectRectange )
				{
					this._hexEditDrawRectangle = false;
					// A press without a drag leaves both stored points equal. The pressed hex was
					// already set on MouseDown, so nothing more happens.
					if ( this._hexEditMouseLocation != this._hexEditOldMouseLocation )
					{
						float score;
						if ( float.TryParse( _ttbHexagonValue.Text, out score ) )
						{
							// The corners were kept in screen coordinates for the reversible
							// frame. They are converted back to client coordinates before hexes
							// are hit-tested.
							Point p = _gvc.PointToClient( _hexEditMouseLocation );
							Point o = _gvc.PointToClient( _hexEditOldMouseLocation );
							int sx = Math.Min( p.X, o.X );
							int ex = Math.Max( p.X, o.X );
							int sy = Math.Min( p.Y, o.Y );
							int ey = Math.Max( p.Y, o.Y );
							// The corners are ordered first so the loops run from the upper-left
							// hex. Rows and columns are then clamped into the grid. GetHexRowCol
							// returns the column in X and the row in Y, and GetIndex takes the row
							// first.
							Point stRc = _gg.GetHexRowCol( sx, sy );
							if ( stRc.X < 0 ) { stRc.X = 0; }
							if ( stRc.Y < 0 ) { stRc.Y = 0; }
							Point enRc = _gg.GetHexRowCol( ex, ey );
							if ( enRc.X >= this._gg.Cols ) { enRc.X = this._gg.Cols - 1; }
							if ( enRc.Y >= this._gg.Rows ) { enRc.Y = this._gg.Rows - 1; }
							for ( int c = stRc.X; c <= enRc.X; ++c )
							{
								for ( int r = stRc.Y; r <= enRc.Y; ++r )
								{
									// Inset rows of a narrow grid end a column early.
									if ( !this._gg.Grid.ValidColumnRow( new Point( c, r ) ) ) { continue; }
									uint idx = this._gg.Grid.GetIndex( ( uint )r, ( uint )c );
									this._gg.SetHabitatHexagon( idx, score );
								}
							}
							RefreshStatusLine();
						}
					}
				}
				else if ( _hexEditMode == HexEditMode.SelectLine )
				{
					this._hexEditDrawLine = false;
					if ( this._hexEditMouseLocation != this._hexEditOldMouseLocation )
					{
						Point p = _gvc.PointToClient( _hexEditMouseLocation );
						Point o = _gvc.PointToClient( _hexEditOldMouseLocation );
						float score;
						if ( float.TryParse( _ttbHexagonValue.Text, out score ) )
						{
							// The line is sampled every half hex width along its longer axis, so
							// consecutive samples stay within half a hex of each other. With
							// HexWidth 16 the step is 8. From (0,0) to (80,40), each sample moves
							// y by 40 / 80 * 8 = 4, and q = 80 / 8 = 10 samples are taken.
							double step = this._gg.HexWidth / 2.0;
							int sx = p.X;
							int ex = o.X;
							int sy = p.Y;
							int ey = o.Y;
							// The endpoints are swapped so x grows from sample to sample in the
							// shallow case.
							if ( p.X > o.X )
							{
								sx = o.X;
								ex = p.X;
								sy = o.Y;
								ey = p.Y;
							}
							double slp = ( double )( ey - sy ) / ( double )( ex - sx ) * step;
							int q = ( int )Math.Round( ( ex - sx ) / step );
							// Lines steeper than 45 degrees step along y by half a hex width
							// instead, with the x step taken from the inverse slope. A vertical
							// drag (ex == sx) gives an infinite slope and always lands here.
							if ( Math.Abs( slp ) > Math.Abs( step ) )
							{
								slp = this._gg.HexWidth / 2.0;
								if ( p.Y > o.Y )
								{
									sx = o.X;
									ex = p.X;
									sy = o.Y;
									ey = p.Y;
								}
								else
								{
									sx = p.X;
									ex = o.X;
									sy = p.Y;
									ey = o.Y;
								}
								step = ( double )( ex - sx ) / ( double )( ey - sy ) * slp;
								q = ( int )Math.Round( ( ey - sy ) / slp );
							}
							// i stops below q, so no sample is taken exactly at (ex, ey).
							for ( int i = 0; i < q; ++i )
							{
								double x = sx + i * step;
								double y = sy + i * slp;
								Point rc = this._gg.GetHexRowCol( ( int )Math.Round( x ), ( int )Math.Round( y ) );
								if ( this._gg.Grid.ValidColumnRow( rc ) )
								{
									uint idx = this._gg.Grid.GetIndex( ( uint )rc.Y, ( uint )rc.X );
									this._gg.SetHabitatHexagon( idx, score );
								}
							}
							RefreshStatusLine();
						}
					}
				}
				else if ( _hexEditMode == HexEditMode.Polygon && this._gg.PolygonHexagons.Count > 1 && this._gg.PolygonHexagons[0] == this._gg.PolygonHexagons[this._gg.PolygonHexagons.Count - 1] )
				{
					// A polygon counts as closed once its last clicked hex equals its first. Only
					// then are the enclosed hexes filled and the vertex list emptied.
					var hexrc = _gg.GetEnclosedHexagons();
					float score;
					// The TryParse result is not checked, so text that fails to parse fills the
					// polygon with 0.
					float.TryParse( _ttbHexagonValue.Text, out score );
					foreach ( Point rc in hexrc )
					{
						uint idx = this._gg.Grid.GetIndex( ( uint )rc.Y, ( uint )rc.X );
						this._gg.SetHabitatHexagon( idx, score );
					}
					this._gg.PolygonHexagons.Clear();
				}

				if ( _polygonSelectMode && _gg.PolygonHexagons.Count > 1 && this._gg.PolygonHexagons[0] == this._gg.PolygonHexagons[this._gg.PolygonHexagons.Count - 1] )
				{
					// In selection mode a closed polygon ends the mode. Its scores are listed in a
					// modal window, and the outline highlight is removed once that window closes.
					var hexrc = _gg.GetEnclosedHexagons();
					this._gg.PolygonHexagons.Clear();
					_gg.Refresh();
					this._polygonSelectMode = false;
					var report = new System.Text.StringBuilder();
					report.Append( "Index, Score\n" );
					foreach ( Point rc in hexrc )
					{
						uint idx = this._gg.Grid.GetIndex( ( uint )rc.Y, ( uint )rc.X );
						// Hex ids beyond the end of the displayed data are left out of the report.
						if ( ( long )idx < this._gg.Data.Length )
						{
							float score = this._gg.Data[idx];
							report.Append( string.Format( "{0}, {1}\n", idx, score ) );
							this._gg.OutlineHexagons.Add( idx );
						}
					}
					_gg.Refresh();
					RichMessageForm messageForm = new RichMessageForm( true, false );
					messageForm.Text = "Hex Values";
					messageForm.MessageText = report.ToString();
					messageForm.ShowDialog();
					this._gg.OutlineHexagons.Clear();
					_gg.Refresh();
				}
				// Outside barrier editing, the rest of this handler has nothing to do.
				if ( !this.IsEditingBarriers ) { this.RefreshGridViews(); return; }
				if ( _barEditMode == BarrierEditMode.ToggleBarrier )
				{
					// Toggle mode acts on a single click. The edge under it is toggled, and the
					// anchors are cleared so the next click starts fresh.
					this.AlterLastBarrierSegment( _barEditMode, category );
					ClearBarrierAnchors();
					this.RefreshGridViews();
					return;
				}

				//// check event was on a valid edge click
				else if ( _barEditMode == BarrierEditMode.AddBarriers )
				{
					// This is the same interior-only test as on MouseDown. Hexes in the outer row
					// or column never start or end an added segment.
					var rc = _gg.GetHexRowCol( e.X, e.Y );
					uint idvalid = _gg.Grid.GetIndex( ( uint )rc.Y, ( uint )rc.X );
					if ( rc.X > 0 && rc.Y > 0 && rc.Y < _gg.Rows - 1 && rc.X < _gg.Cols - 1 && idvalid < _gg.Grid.HexCount )
					{
						AlterLastBarrierSegment( _barEditMode, category );
						RefreshGridViews();
					}
					return;
				}
				else if ( _barEditMode == BarrierEditMode.DeleteBarriers )
				{
					AlterLastBarrierSegment( _barEditMode, category );
					RefreshGridViews();
				}
			}
		}

		private void _gvc_MouseMove( object sender, MouseEventArgs e )
		{
			if ( ( ( ( _hexEditMode == HexEditMode.SelectRectange ) && this._hexEditDrawRectangle ) || ( ( this._hexEditMode == HexEditMode.SelectLine ) && this._hexEditDrawLine ) ) )//// set range frame
			{
				//// Need to hide old rectangle...
				if ( _hexEditMouseLocation != _hexEditOldMouseLocation )
				{
					var ul = new Point( Math.Min( _hexEditOldMouseLocation.X, _hexEditMouseLocation.X ),
					Math.Min( _hexEditOldMouseLocation.Y, _hexEditMouseLocation.Y ) );
					var siz = new Size( Math.Abs( _hexEditOldMouseLocation.X - _hexEditMouseLocation.X ),
							Math.Abs( _hexEditOldMouseLocation.Y - _hexEditMouseLocation.Y ) );
					if ( this._hexEditMode == HexEditMode.SelectLine )
					{
						ControlPaint.DrawReversibleLine( _hexEditMouseLocation, _hexEditOldMouseLocation, Color.Black );
					}
					else
					{
						ControlPaint.DrawReversibleFrame( new Rectangle( ul, siz ), Color.Black, FrameStyle.Thick );
					}

				}
				// The current point gets the same margin clamping as the press point.
				Point p = _gvc.PointToScreen( new Point( Math.Max( this._gg.Offset.X, Math.Min( e.Location.X, _gvc.Width - this._gg.Offset.X ) ),
					Math.Max( this._gg.Offset.Y, Math.Min( e.Location.Y, _gvc.Height - this._gg.Offset.Y ) ) ) );

				//// draw new one
				var surPt = new Point( Math.Min( this._hexEditMouseLocation.X, p.X ),
					Math.Min( this._hexEditMouseLocation.Y, p.Y ) );
				var surSiz = new Size( Math.Abs( this._hexEditMouseLocation.X - p.X ),
										Math.Abs( this._hexEditMouseLocation.Y - p.Y ) );
				if ( this._hexEditMode == HexEditMode.SelectLine )
				{
					ControlPaint.DrawReversibleLine( _hexEditMouseLocation, p, Color.Black );
				}
				else
				{
					var surRegion = new Rectangle( surPt, surSiz );
					ControlPaint.DrawReversibleFrame( surRegion, Color.Black, FrameStyle.Thick );
				}

				this._hexEditOldMouseLocation = p;
			}
		}

		/// <summary>
		/// Worker method to redraw 2Dnavigator view and display current location if a sub window.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _nvc_Paint( object sender, PaintEventArgs e )
		{
			e.Graphics.DrawRectangle( Pens.Black, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1 );
			this._ng.UpdateBitmap();
			this._ng.DrawBitmap( e.Graphics );
			if ( this._ng.CurrentHexId > 0 )
			{
				this._ng.HighlightHexagon( e.Graphics, this._ng.CurrentHexId );
			}
		}

		private void _nvc_MouseDown( object sender, MouseEventArgs e )
		{
			switch ( e.Button )
			{
				case MouseButtons.Left:
					uint hexid = this._ng.GetHexId( e.Location );
					// A hex id of 0 means the click missed every hex, so the current hex is kept.
					if ( hexid != 0 ) { this._ng.CurrentHexId = hexid; }
					break;
				case MouseButtons.Right:
					break;
			}
			this.CenterAtHex();
		}

		private void _nvc_MouseUp( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			//// An annoyance parameter (helps keep little red squre from lingering)
			this.Invalidate();
			base.OnMouseUp( e );
		}

		private void _mnuMain_MenuActivate( object sender, EventArgs e )
		{
			bool bmapexist = this._barriers != null;
			bool hexmapexist = this._curHexMap != null;
			int width = this.HexWidth;
			// Zoom is offered only outside barrier editing and within the width limits.
			this._mnuZoomIn.Enabled = !this.IsEditingBarriers && width != 0 && width < _maxHexWidth;
			this._mnuZoomOut.Enabled = !this.IsEditingBarriers && width != 0 && width > _minHexWidth;
			this._mnuNavOnOff.Checked = this._nvc.Visible;
			this._mnuBarrierOnOff.Enabled = bmapexist && !this.IsEditingBarriers && !this.IsEditingHexmap;
			this._mnuBarrierOnOff.Checked = this._gg.ShowBarriers;
			// The edit entries are disabled while any edit is active, so only one edit runs at a
			// time.
			this._mnuEditHexagon.Enabled = hexmapexist && !this.IsEditingBarriers && !this.IsEditingHexmap;
			this._mnuEditBarrier.Enabled = bmapexist && !this.IsEditingBarriers && !this.IsEditingHexmap;
			this._mnuEditBarAttribs.Enabled = bmapexist && !this.IsEditingBarriers && !this.IsEditingHexmap;
		}

		private void _mnuFile_DropDownOpening( object sender, EventArgs e )
		{
			bool seriesExists = ( this._hexmapSeries != null && this._hexmapSeries.Name != "" );
			// Export is offered only when the displayed data holds one value per hex plus the
			// unused slot 0. A grid of 1000 hexes needs Data.Length 1001.
			bool hasfullgrid = ( ( this._gg.Grid.HexCount + 1 == this._gg.Data.Length ) );
			this._mnuDisplayHexmapSaveAs.Enabled = hasfullgrid;
			this._mnuHistogram.Enabled = seriesExists;
		}

		private void _mnuSetDataSources_Click( object sender, System.EventArgs e )
		{
			this.SelectSeriesData();
		}

		private void _mnuNewBarrier_Click( object sender, EventArgs e )
		{
			this.CreateBarrierData( this._currentCategory );
		}

		private void _mnuHistogram_Click( object sender, EventArgs e )
		{
			var hist = new HexMapHistogramViewer();
			hist.SetData( this._gg.Data, this._hexmapSeries.Name );
			hist.Show();
		}

		private void _mnuZoomIn_Click( object sender, System.EventArgs e )
		{
			IncreaseHexWidth();
		}

		private void _mnuZoomOut_Click( object sender, System.EventArgs e )
		{
			this.DecreaseHexWidth();
		}

		private void _mnuNavOnOff_Click( object sender, System.EventArgs e )
		{
			ToggleNavView();
		}

		/// <summary>
		/// Event handler for user input invoke overly colored grid lines to be shown...or toggle the
		/// coloring scheme for barrier edges vs grid edges.
		/// </summary>
		/// <param name="sender"></param>	
		/// <param name="e"></param>
		private void _mnuHexBorderOnOff_Click( object sender, EventArgs e )
		{
			_gg.ForceHexBorder = !_gg.ForceHexBorder;
			this.RefreshGridViews();
		}

		private void _mnuBarrierOnOff_Click( object sender, System.EventArgs e )
		{
			this.ToggleBarrierView();
		}

		/// <summary>
		/// Event handler for UI to place Data Viewer in edit mode for hex cells
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _mnuEditHexagon_Click( object sender, EventArgs e )
		{
			if ( this._barEditMode != BarrierEditMode.None ) { return; }
			if ( this._hexEditMode != HexEditMode.None ) { return; }
			this._mnuEditHexagon.Enabled = false;
			this._mnuEditBarrier.Enabled = false;
			//// Initialize UI for editing HexMap...
			this.InitializeHexEditSelector();
			// Hex editing always starts in rectangle mode.
			this._hexEditMode = HexEditMode.SelectRectange;
			this._cbxSelectHexEditMode.ComboBox.SelectedValue = this._hexEditMode;
			// Removing the handler before adding it keeps a single subscription however often hex
			// editing is entered.
			this._cbxSelectHexEditMode.ComboBox.SelectedValueChanged -= new EventHandler( this._cbxSelectHexEditModeComboBox_SelectedValueChanged );
			this._cbxSelectHexEditMode.ComboBox.SelectedValueChanged += new EventHandler( this._cbxSelectHexEditModeComboBox_SelectedValueChanged );
			this.SetupToolBarForHexmapEdits();
			this._tlsEdit.Visible = true;
			this._tlsEdit.Enabled = true;
		}

		/// <summary>
		/// Event Handler for UI menu item to place viewer in edit mode for barrier edges with editing toolbar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _mnuEditBarriers_Click( object sender, EventArgs e )
		{
			if ( this._barEditMode != BarrierEditMode.None ) { return; }
			if ( this._hexEditMode != HexEditMode.None ) { return; }
			this._mnuEditBarrier.Enabled = false;
			this.SetupToolBarForBarrierEdits();
			this._tlsEdit.Visible = true;
			this._tlsEdit.Enabled = true;
			// No barrier mode is entered until one of the toolbar buttons is pressed.
			this._btnAddBarrierSegments.Enabled = true;
			this._btnRemoveLastSegment.Enabled = false;
			this._btnEndLine.Enabled = false;
		}

		/// <summary>
		/// Populates dialog list of barrier categories...This event handler takes action dialog
		/// opens to enable barrier editing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _mnuEdit_DropDownOpening( object sender, EventArgs e )
		{
			//// Build Categories...
			this._mnuEditBarAttribs.DropDownItems.Clear();
			// The category submenus are rebuilt on every opening to match the current categories.
			this._mnuSetCurrentCategory.DropDownItems.Clear();
			this._mnuDeleteCategoryPair.DropDownItems.Clear();

			this._mnuEditAddCategory.Enabled = this._barriers != null;
			bool haveCats = ( ( this._barriers != null ) && ( this._barriers.Categories.Count > 0 ) );
			this._mnuEditBarAttribs.Enabled = haveCats;
			this._mnuSetCurrentCategory.Enabled = haveCats;
			this._mnuDeleteCategoryPair.Enabled = haveCats;
			this._mnuCompactCategories.Enabled = haveCats;
			if ( this._barriers == null ) { return; }

			//// Build separate menu items for each category to
			//// 1) edit category
			var list = new List<ToolStripMenuItem>();
			//// 2) set current category...(same text as the edit)
			//// 3) delete barriers with this category (same text as edit)

			foreach ( sbyte cat in this._barriers.Categories )
			{
				// Categories come in pairs: an odd one and the even one after it. Only odd members
				// get menu entries, and each entry stands for the whole pair.
				if ( cat % 2 == 1 )
				{
					// The edit, set-current and delete handlers split this text on commas and
					// parse the leading number back. The odd category must stay first, for example
					// "3, 4, Roads".
					string mnuText = string.Format( "{0}, {1}, {2}", cat, cat + 1, this._barriers.GetAttributes( cat ).Label );

					var mnu = new ToolStripMenuItem( mnuText, null, this._mnuEditBarAttribs_Click );
					var mnu1 = new ToolStripMenuItem( mnuText, null, this.SetCategoryHandler );
					var mnu2 = new ToolStripMenuItem( mnuText, null, this._mnuDeleteBarCategory_Click );
					if ( cat == this._currentCategory ) { mnu.Checked = true; mnu1.Checked = true; }

					this._mnuEditBarAttribs.DropDownItems.Add( mnu );
					this._mnuSetCurrentCategory.DropDownItems.Add( mnu1 );
					this._mnuDeleteCategoryPair.DropDownItems.Add( mnu2 );
				}
			}
		}

		/// <summary>
		/// Attached to each of the Barrier Category Edit menu item handlers...opens the form
		/// that allows the category to be changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _mnuEditBarAttribs_Click( object sender, EventArgs e )
		{
			var mnu = ( ToolStripMenuItem )sender;
			// bits[0] is the odd member of the pair, as written first in the menu text.
			string[] bits = mnu.Text.Split( new char[] { ',' } );
			sbyte cat = Convert.ToSByte( bits[0] );
			this.EditBarrierAttribs( _barrierSeries, this._barriers, cat );
			this.RefreshStatusLine();
		}

		/// <summary>
		/// Handler for User selecting ADD menu item...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _mnuEditAddCategory_Click( object sender, EventArgs e )
		{
			//// need odd number plus its increment....1,2 or 3,4 or 5,6 or 7,8
			//// AddCategory returns the odd member of the new pair.
			sbyte cat = this._barriers.AddCategory();
			this._barriers.AddCategory();		////require even increment both always
			EditBarrierAttribs( _barrierSeries, this._barriers, cat );
			this._currentCategory = cat;
			this._gg.CurrentCategory = this._currentCategory;
			this._gg.Refresh();
			this.RefreshStatusLine();
		}

		/// <summary>
		/// Attached to Each of the Delete Barrier Category Pair synthesized menu items.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _mnuDeleteBarCategory_Click( object sender, EventArgs e )
		{
			var mnu = ( ToolStripMenuItem )sender;
			// bits[0] is the odd member of the pair. Both it and its even partner are deleted
			// below.
			string[] bits = mnu.Text.Split( new char[] { ',' } );
			sbyte cat = Convert.ToSByte( bits[0] );
			if ( this._barEditMode != BarrierEditMode.None )
			{
				MessageBox.Show( "Please accept or cancel changes before deleting barrier categories" );
				return;
			}
			// Fewer than three categories means only one pair is left, and that pair is kept.
			if ( this._barriers.Categories.Count < 3 ) { MessageBox.Show( "Can't delete only category pair." ); return; }
			if ( this._barriers.HasBarriers( cat, ( sbyte )( cat + 1 ) ) )
			{
				DialogResult result = MessageBox.Show( "Do you really want to delete?", "Category has corresponding barrier edges", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning );
				if ( result != DialogResult.OK ) { return; }
			}
			this._barriers.DeleteBarrierCategory( cat );
			this._barriers.DeleteBarrierCategory( ( sbyte )( cat + 1 ) );
			this._gvc.Refresh();
			// The current category falls back to the first remaining category.
			this._currentCategory = this._barriers.Categories[0];
			this._gg.CurrentCategory = this._currentCategory;
			this._gg.Refresh();
			this._ng.Refresh();
			RefreshStatusLine();
			// Deleting a pair is written to disk at once, outside the accept and cancel flow of
			// barrier editing.
			this.WriteBarrierData( this._barriers );
		}

		/// <summary>
		/// Attached to CompactCategories Menu Item.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _mnuCompactCategories_Click( object sender, EventArgs e )
		{
			this._barriers.CollapseCategories();
			this.WriteBarrierData( this._barriers );
			// After compacting, the current category is reset to the first pair.
			this._currentCategory = Convert.ToSByte( 1 );
			this._gg.CurrentCategory = this._currentCategory;
			this._gg.Refresh();
			this.RefreshStatusLine();
		}

		/// <summary>
		/// Attached to each of the Barrier Category Set Current synthesized menu items.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SetCategoryHandler( object sender, EventArgs e )
		{
			var mnu = ( ToolStripMenuItem )sender;
			// The menu text starts with the odd member, so the current category is always the
			// first of a pair.
			string[] bits = mnu.Text.Split( new char[] { ',' } );
			this._currentCategory = Convert.ToSByte( bits[0] );
			this._gg.CurrentCategory = this._currentCategory;
			this._gg.Refresh();
			this.RefreshStatusLine();
		}

		private void _tlsEdit_VisibleChanged( object sender, EventArgs e )
		{
			RefreshFormLayout();
		}

		private void _cbxSelectHexEditModeComboBox_SelectedValueChanged( object sender, EventArgs e )
		{
			var val = this._cbxSelectHexEditMode.ComboBox.SelectedValue;
			// A null selection falls back to rectangle mode.
			this._hexEditMode = ( val == null ) ? HexEditMode.SelectRectange : ( HexEditMode )val;
			// Switching mode discards unfinished polygon vertices.
			this._gg.PolygonHexagons.Clear();
			this._gg.Refresh();
			this._ng.Refresh();
			// Focus returns to the grid so keys such as Delete reach _gvc_KeyDown.
			this._gvc.Select();
		}

		/// <summary>
		/// Event handling method for _ttbHexagonValue when its focus is lost...
		/// resets the control so that ONLY THE LAST GOOD VALUE CAN BE FOUND EVER.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _ttbHexagonValue_Validated( object sender, EventArgs e )
		{
			float val;
			bool good = float.TryParse( _ttbHexagonValue.Text, out val );
			// Invalid text reverts to the last valid value. The mouse handlers parse the box text
			// directly.
			if ( good ) { _hexEditScore = val; }
			else { _ttbHexagonValue.Text = _hexEditScore.ToString(); }
		}

		/// <summary>
		/// Overload of "accept edits function" as attached to button selection.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnAcceptHexmapEdits_Click( object sender, EventArgs e )
		{
			this.AcceptHexMapEdits();
			this._hexEditMode = HexEditMode.None;
			this._tlsEdit.Visible = false;
			this._tlsEdit.Enabled = false;
		}

		/// <summary>
		/// Overload of "reject edits function" as attached to button selection.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnCancelHexmapEdits_Click( object sender, EventArgs e )
		{
			this.CancelHexMapEdits();
			this._gg.PolygonHexagons.Clear();
			this._gg.Refresh();
			this._ng.Refresh();
			this._hexEditMode = HexEditMode.None;
			this._tlsEdit.Visible = false;
			this._tlsEdit.Enabled = false;
		}

		private void _btnRemoveLastSegment_Click( object sender, EventArgs e )
		{
			this.UndoLastBarrierEdit();
		}

		private void _btnEndLine_Click( object sender, EventArgs e )
		{
			this.EndCurrentLine();
		}

		private void _btnAddBarrierSegments_Click( object sender, EventArgs e )
		{
			//// click a second time to stop..toggle
			if ( this._barEditMode == BarrierEditMode.AddBarriers )
			{
				// A second click leaves add mode.
				this.EnterBarrierEditState( BarrierEditMode.None );
				this._btnAddBarrierSegments.Text = "Add Segments";
				this._btnRemoveLastSegment.Enabled = false;
				this._btnEndLine.Enabled = false;
				return;
			}

			//// Doing it the first time...
			this.EnterBarrierEditState( BarrierEditMode.AddBarriers );
			this._btnToggleBarrierSegments.Text = "Toggle Segments";
			this._btnAddBarrierSegments.Text = "Adding Segments";
		}

		private void _btnToggleBarrierSegments_Click( object sender, EventArgs e )
		{
			if ( this._barEditMode == BarrierEditMode.ToggleBarrier )
			{
				this.EnterBarrierEditState( BarrierEditMode.None );
				this._btnToggleBarrierSegments.Text = "Toggle Segments";
			}
			else
			{
				this.EnterBarrierEditState( BarrierEditMode.ToggleBarrier );
				this._btnToggleBarrierSegments.Text = "Toggling Segments";
				this._btnAddBarrierSegments.Text = "Add Segments";
			}
			this._btnRemoveLastSegment.Enabled = false;
			this._btnEndLine.Enabled = false;
		}

		/// <summary>
		/// Overload of "accept edits function" as attached to button selection.                    
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnAcceptBarrierEdits_Click( object sender, EventArgs e )
		{
			this.AcceptBarrierEdits();
			// The barrier Accept button also accepts any pending hex edits.
			this.AcceptHexMapEdits();
			if ( this.IsEditingBarriers ) { return; }
			this._tlsEdit.Visible = false;
			this._tlsEdit.Enabled = false;
		}

		/// <summary>
		/// Overload of "reject edits function" as attached to button selection.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _btnCancelBarrierEdits_Click( object sender, EventArgs e )
		{
			this.CancelBarrierEdits();
			this._tlsEdit.Visible = false;
			this._tlsEdit.Enabled = false;
		}

		private void _tslblCatA_Click( object sender, EventArgs e )
		{
			// Both labels open the dialog for the whole current pair.
			this.EditBarrierAttribs( _barrierSeries, this._barriers, this._currentCategory );
		}

		private void _tslblCatB_Click( object sender, EventArgs e )
		{
			this.EditBarrierAttribs( _barrierSeries, this._barriers, this._currentCategory );
		}

		#region FileSystemWatcher logic

		private delegate void HandlerDelegate( Object source, FileSystemEventArgs e );

		/// <summary>
		/// Refreshes the display when a watched file changes.
		/// </summary>
		private void OnChanged( Object source, FileSystemEventArgs e )
		{
			if ( this.IsDisposed ) { return; }
			// Watcher events arrive on a worker thread, so the handler posts itself to the UI
			// thread with BeginInvoke.
			if ( this.InvokeRequired )
			{
				var h = new HandlerDelegate( OnChanged );
				if ( this.IsDisposed ) { return; }
				BeginInvoke( h, new Object[] { source, e } );
			}
			else
			{
				if ( this.IsDisposed ) { return; }
				// The score range of a shown hexmap is recomputed because the file on disk may have changed.
				if ( this._hexmapSeries != null ) { _gg.SetHabitatMinAndMax(); }
				Refresh();
				RefreshStatusLine();
			}
		}

		private void OnCreated( Object source, FileSystemEventArgs e )
		{
			if ( this.IsDisposed ) { return; }
			if ( this.InvokeRequired )
			{
				var h = new HandlerDelegate( OnCreated );
				try
				{
					BeginInvoke( h, new Object[] { source, e } );
				}
				catch ( System.IO.IOException ) { }
			}
			else if ( this._hexmapSeries != null )
			{
				// Creating a file in the watched directory reloads the current hexmap step, if any.
				SetDataSource( this._hexmapSeries.Name, this._curHexMap.TimeStep, SeriesType.HexMap );
			}
		}

		/// <summary>
		/// Renamed files are ignored.
		/// </summary>
		private static void OnRenamed( Object source, System.IO.RenamedEventArgs e )
		{
		}

		private void _watcher_Deleted( object sender, FileSystemEventArgs e )
		{
			if ( this.IsDisposed ) { return; }
			if ( this.InvokeRequired )
			{
				var h = new HandlerDelegate( this._watcher_Deleted );
				if ( this.IsDisposed ) { return; }
				BeginInvoke( h, new Object[] { sender, e } );
			}
			else
			{
				if ( this.IsDisposed ) { return; }
				// Deleting a watched file closes the viewer.
				this.Close();
			}
		}

		#endregion

		#region Controler Interface Strobe and strobe handlers

		protected override void OnLoad( EventArgs e )
		{
			this._barEditMode = BarrierEditMode.None;
			this._mnuNavOnOff.Checked = this._nvc.Enabled;
			this._mnuHexBorderOnOff.Checked = this._gg.ForceHexBorder;
			// The edit toolbar stays hidden until an edit mode shows it.
			this._tlsEdit.Visible = false;
			RefreshStatusLine();
			base.OnLoad( e );
		}

		protected override void OnResize( EventArgs e )
		{
			RefreshStatusLine();
			base.OnResize( e );
		}

		protected override void OnClosing( CancelEventArgs e )
		{
			if ( this.IsEditingBarriers )
			{
				string warn = "Unsaved barriers, OK to save, or Cancel to discard editing changes.";
				DialogResult dialogResult = MessageBox.Show( warn, "Edit Changes Pending", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning );
				// OK saves and Cancel discards the barrier edits. The form closes in either case.
				if ( dialogResult == DialogResult.Cancel ) { this.CancelBarrierEdits(); }
				else { this.AcceptBarrierEdits(); }
			}
			base.OnClosing( e );
		}

		#endregion

		#region Windows Form Designer generated code


		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SpatialDataViewer ) );
			this._mnuMain = new System.Windows.Forms.MenuStrip();
			this._mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuView = new System.Windows.Forms.ToolStripMenuItem();
			this._mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this._stsMain = new System.Windows.Forms.StatusStrip();
			this._tslblRows = new System.Windows.Forms.ToolStripStatusLabel();
			this._tslblCols = new System.Windows.Forms.ToolStripStatusLabel();
			this._tslblScores = new System.Windows.Forms.ToolStripStatusLabel();
			this._tslblCategories = new System.Windows.Forms.ToolStripStatusLabel();
			this._tslblCatA = new System.Windows.Forms.ToolStripStatusLabel();
			this._tslblCatB = new System.Windows.Forms.ToolStripStatusLabel();
			this._nvc = new SpatialGraphics.NavViewCtrl();
			this._gvc = new SpatialGraphics.GridViewCtrl();
			this._tlsEdit = new System.Windows.Forms.ToolStrip();
			this._mnuMain.SuspendLayout();
			this._stsMain.SuspendLayout();
			this.SuspendLayout();
			//
			// _mnuMain
			//
			this._mnuMain.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this._mnuFile,
            this._mnuView,
            this._mnuEdit} );
			this._mnuMain.Location = new System.Drawing.Point( 0, 0 );
			this._mnuMain.Name = "_mnuMain";
			this._mnuMain.Size = new System.Drawing.Size( 467, 24 );
			this._mnuMain.TabIndex = 0;
			this._mnuMain.Text = "menuStrip1";
			this._mnuMain.MenuActivate += new System.EventHandler( this._mnuMain_MenuActivate );
			//
			// _mnuFile
			//
			this._mnuFile.Name = "_mnuFile";
			this._mnuFile.Size = new System.Drawing.Size( 35, 20 );
			this._mnuFile.Text = "File";
			this._mnuFile.DropDownOpening += new System.EventHandler( this._mnuFile_DropDownOpening );
			//
			// _mnuView
			//
			this._mnuView.Name = "_mnuView";
			this._mnuView.Size = new System.Drawing.Size( 41, 20 );
			this._mnuView.Text = "View";
			//
			// _mnuEdit
			//
			this._mnuEdit.Name = "_mnuEdit";
			this._mnuEdit.Size = new System.Drawing.Size( 37, 20 );
			this._mnuEdit.Text = "Edit";
			this._mnuEdit.DropDownOpening += new System.EventHandler( this._mnuEdit_DropDownOpening );
			//
			// _stsMain
			//
			this._stsMain.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this._tslblRows,
            this._tslblCols,
            this._tslblScores,
            this._tslblCategories,
            this._tslblCatA,
            this._tslblCatB} );
			this._stsMain.Location = new System.Drawing.Point( 0, 419 );
			this._stsMain.Name = "_stsMain";
			this._stsMain.Size = new System.Drawing.Size( 467, 22 );
			this._stsMain.TabIndex = 1;
			this._stsMain.Text = "statusStrip1";
			//
			// _tslblRows
			//
			this._tslblRows.BorderSides = ( ( System.Windows.Forms.ToolStripStatusLabelBorderSides )( ( System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right ) ) );
			this._tslblRows.Name = "_tslblRows";
			this._tslblRows.Size = new System.Drawing.Size( 132, 17 );
			this._tslblRows.Text = "Rows 0000-0000 of 0000";
			//
			// _tslblCols
			//
			this._tslblCols.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this._tslblCols.Name = "_tslblCols";
			this._tslblCols.Size = new System.Drawing.Size( 126, 17 );
			this._tslblCols.Text = "Cols 0000-0000 of 0000";
			//
			// _tslblScores
			//
			this._tslblScores.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this._tslblScores.Name = "_tslblScores";
			this._tslblScores.Size = new System.Drawing.Size( 158, 17 );
			this._tslblScores.Text = "Scores: 000.0000 to 999.9999";
			//
			// _tslblCategories
			//
			this._tslblCategories.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this._tslblCategories.Name = "_tslblCategories";
			this._tslblCategories.Size = new System.Drawing.Size( 59, 13 );
			this._tslblCategories.Text = "Categories";
			//
			// _tslblCatA
			//
			this._tslblCatA.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this._tslblCatA.Name = "_tslblCatA";
			this._tslblCatA.Size = new System.Drawing.Size( 34, 13 );
			this._tslblCatA.Text = "Cat A";
			this._tslblCatA.Click += new System.EventHandler( this._tslblCatA_Click );
			//
			// _tslblCatB
			//
			this._tslblCatB.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this._tslblCatB.Name = "_tslblCatB";
			this._tslblCatB.Size = new System.Drawing.Size( 33, 13 );
			this._tslblCatB.Text = "Cat B";
			this._tslblCatB.Click += new System.EventHandler( this._tslblCatB_Click );
			//
			// _nvc
			//
			this._nvc.Location = new System.Drawing.Point( 15, 65 );
			this._nvc.MaximumSize = new System.Drawing.Size( 300, 300 );
			this._nvc.Name = "_nvc";
			this._nvc.Size = new System.Drawing.Size( 198, 248 );
			this._nvc.TabIndex = 3;
			this._nvc.Text = "navViewCtrl1";
			this._nvc.MouseClick += new System.Windows.Forms.MouseEventHandler( this._nvc_MouseDown );
			//
			// _gvc
			//
			this._gvc.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this._gvc.Location = new System.Drawing.Point( 0, 50 );
			this._gvc.Name = "_gvc";
			this._gvc.Size = new System.Drawing.Size( 467, 368 );
			this._gvc.TabIndex = 2;
			this._gvc.Text = "gridViewCtrl1";
			this._gvc.MouseMove += new System.Windows.Forms.MouseEventHandler( this._gvc_MouseMove );
			this._gvc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this._gvc_MouseDoubleClick );
			this._gvc.MouseClick += new System.Windows.Forms.MouseEventHandler( this._gvc_MouseClick );
			this._gvc.MouseDown += new System.Windows.Forms.MouseEventHandler( this._gvc_MouseDown );
			this._gvc.MouseUp += new System.Windows.Forms.MouseEventHandler( this._gvc_MouseUp );
			this._gvc.KeyDown += new System.Windows.Forms.KeyEventHandler( this._gvc_KeyDown );
			//
			// _tlsEdit
			//
			this._tlsEdit.Location = new System.Drawing.Point( 0, 24 );
			this._tlsEdit.Name = "_tlsEdit";
			this._tlsEdit.Size = new System.Drawing.Size( 467, 25 );
			this._tlsEdit.TabIndex = 4;
			this._tlsEdit.Text = "toolStrip1";
			this._tlsEdit.VisibleChanged += new System.EventHandler( this._tlsEdit_VisibleChanged );
			//
			// SpatialDataViewer
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 467, 441 );
			this.Controls.Add( this._tlsEdit );
			this.Controls.Add( this._nvc );
			this.Controls.Add( this._gvc );
			this.Controls.Add( this._stsMain );
			this.Controls.Add( this._mnuMain );
			this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
			this.MainMenuStrip = this._mnuMain;
			this.Name = "SpatialDataViewer";
			this.Text = "SpatialDataViewer";
			this._mnuMain.ResumeLayout( false );
			this._mnuMain.PerformLayout();
			this._stsMain.ResumeLayout( false );
			this._stsMain.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		} //InitializeComponent
		#endregion

	}//end class

}
