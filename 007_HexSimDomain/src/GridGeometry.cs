using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
	/// <summary>
	/// This class specifies the arrangement of a hexagon grid.  
	/// The arrangement is defined by the number of rows,the number 
	/// of columns, whether the array is "narrow", the area of each 
	/// hexagon, and the UTM coordinates for the grid.
	/// </summary>
	public class GridGeometry
	{
		public	delegate void ChangedEventHandler(object sender, GridChangeEventArgs e);
		public  event ChangedEventHandler GridChanged;

		private const string	_token       = "PATCH_GRID";
		private	const uint		_fileVersion = 6;

		private GridDimensions	_dimensions;
		private string	_gridPath;
		private HexDimensions	_hex;
		private UTMcoordinates	_utm;

		static readonly double SQRT_3		= HexDimensions.SqRt3;
		static readonly double HEIGHT		= 2.0D / SQRT_3;
		static readonly double EDGE			= 1.0D / SQRT_3;
		static readonly double HEIGHT_1_QRTR= (EDGE / 2.0D);
		static readonly double HEIGHT_3_QRTR= HEIGHT_1_QRTR * 3.0D;

		public uint HexCount			{ get {return _dimensions.HexCount;	 } }
		public uint HexRows				{ get {return _dimensions.HexRows;	 } }
		public uint HexColumns			{ get {return _dimensions.HexColumns;} }
		public bool Narrow				{ get {return _dimensions.Narrow;	 } }

		public double HexArea			
		{ 
			get {return _hex.Area;} 
			set 
			{ 
				_hex.Area		= value; 
				// Changing the area rescales the edge and width, so South and East are recomputed
				// from the fixed North and West corner.
				_utm.South		= _utm.North - ((HexRows*1.5D) + 0.5D) * _hex.Edge;
				double off		= (Narrow) ? 0.0D : (_hex.Width / 2.0D);
				_utm.East		= _utm.West + ((HexColumns * _hex.Width) + off) ;
			} 
		}
		public double HexHectares		{ get {return _hex.Hectares;		 } }

		public double HexWidth			{ get {return _hex.Width;			 } }
		public double HexEdge			{ get {return _hex.Edge;			 } }

		public double North				{ get{return _utm.North;			 } }
		public double West				{ get{return _utm.West;				 } }

		public double South				{ get{return _utm.South;			 } }
		public double East				{ get{return _utm.East;				 } }

		public double DistanceNS		{ get {return _utm.DistanceNS;		 } }
		public double DistanceEW		{ get {return _utm.DistanceEW;		 } }

		public UTMcoordinates UTM		{ get{return _utm;					 } }

		/// <summary>
		/// Returns the absolute path name of the file containing the grid
		/// definition, if written and read from a file.
		/// </summary>
		public string PathName			{ get{return _gridPath;		  } }
				
		/// <summary>
		/// This flag indicates whether the grid has been initialized to contain
		/// at least one hexagon.
		/// </summary>
		public bool Valid				{ get{return(HexCount != 0);  } }

		public float AbsHexHeight		{ get{return (float)HEIGHT;	  } }
		public float AbsHexTriangleHeight { get{return (float)HEIGHT_1_QRTR; } }
		public float AbsHexHeight3Qtr	{ get{return (float)HEIGHT_3_QRTR; } }
		public float AbsHexEdge			{ get{return (float)EDGE;	  } }		

		protected virtual void OnChanged()
		{
			if (GridChanged != null)
			{
				GridChangeEventArgs gcea = new GridChangeEventArgs(
					HexCount,
					HexRows,
					HexColumns,
					Narrow,
					HexArea
					);
				GridChanged(this, gcea);
			}
		}

		public const uint EDGES = 6;

		public GridGeometry()
		{
			_gridPath	= "";
			_hex		= new HexDimensions();
			_utm		= new UTMcoordinates();
		}

		/// <summary>
		/// Constructor to create a "valid" grid with default values.  The hexagons
		/// are 1 meter wide, there is 1 hectare per hexagon, and there are two of
		/// them one row above the other.  Typically, these values would be changed
		/// immediately after construction.  The area occupied by the hexagons is
		/// expanded by one-half hexagon height to the north and south, and expanded
		/// by one-half hexagon width to the east if the grid is "wide".
		/// </summary>
		public GridGeometry(uint rows, uint cols, bool narrow)
		{
			_gridPath	= "";
			_hex		= new HexDimensions(CoordinateType.meters,1.0D);
			_dimensions	= new GridDimensions(rows,cols,narrow);
			_utm		= new UTMcoordinates();

			// This grid is anchored at the origin's south-west, so North is the total grid height:
			// 1.5 edges per row plus a half edge.
			_utm.North	= ((rows*1.5D) + 0.5D) * _hex.Edge;
			_utm.West	= 0.0D;
			_utm.South	= 0.0D;
			double off	= (narrow) ? 0.0D : (_hex.Width / 2.0D);
			_utm.East	= _utm.West + ((cols * _hex.Width) + off) ;
		}

		/// <summary>
		/// Constructor to create a "valid" grid with specified rows, columns, type
		/// and hexagon area.  The hexagons
		/// are 1 meter wide and lie directly below a "half hexagon" and above a "half
		/// hexagon".  The area occupied by the hexagons is
		/// expanded by one-half hexagon height to the north and south, and expanded
		/// by one-half hexagon width to the east if the grid is "wide".
		/// </summary>
		public GridGeometry(uint rows, uint cols, bool narrow, double area)
		{
			_gridPath	= "";
			_hex		= new HexDimensions(CoordinateType.meters,1.0D);
			_hex.Area	= area;
			_dimensions	= new GridDimensions(rows,cols,narrow);
			_utm		= new UTMcoordinates();

			_utm.North	= ((rows*1.5D) + 0.5D) * _hex.Edge;
			_utm.West	= 0.0D;
			_utm.South	= 0.0D;
			double off	= (narrow) ? 0.0D : (_hex.Width / 2.0D);
			_utm.East	= _utm.West + ((cols * _hex.Width) + off) ;
		}

		/// <summary>
		/// Determines whether current definitions of the grid is sufficient to cover
		/// the specified coordinates and the specified hexagon area.  The criteria used 
		/// are whether the grid is initialized, whether the supplied hexagon area is 
		/// equal to the currently defined area of each hexagon, and whether the supplied
		/// coordinates are within the rectangular region defined by this object, with 
		/// adjustments for the entire set of hexagons to overlap each other as expected.
		/// </summary>
		public bool GridCompatible(double area, UTMcoordinates utm)
		{
			// An uninitialised grid accepts any area and region.
			if (HexCount == 0) {
				return true;
			}

			if (!Qualified.Equal(_hex.Area,area)) {
				return false;
			}
			return GridCompatible(utm);
		}

		/// <summary>
		/// Change the grid definition, if needed, to accomodate the supplied hexagon 
		/// area and UTM coordinates.  This method changes the row, column and type in 
		/// such a way that the UTM coordinates are supported and an overlap relationship 
		/// is maintained between consecutive rows and columns.  In some cases this may
		/// produce a larger area of hexagons than specified by the supplied UTM 
		/// coordinates.  
		/// 
		/// Return the number of hexagons in the (changed) geometry
		/// </summary>
		public uint UpdateGeometry(
			HexDimensions hexPixels, 
			UTMcoordinates region,
			double pixelSize, 
			double hexArea			
			) 
		{
			if (DifferentGridGeometry(region, hexArea)) 
			{
				return ChangeGeometry(hexPixels, region, pixelSize, hexArea);
			}
			return HexCount;
		}

		// Note: subtracting row/2 accomplishes the rounding of the hexagonal_index.
		public static uint GetIndex(uint row, uint col, uint hexColumns, bool narrow)
		{
			if (narrow) {
				// Narrow grids lose one hexagon on every odd row, so each completed row pair
				// removes one id. Example with 5 columns: row 2, col 0 gives 0 + 10 - 1 + 1 = 10,
				// after 5 hexagons in row 0 and 4 in row 1.
				return (col + (row * hexColumns) - (row/2) + 1);
			} else {
				// Ids are 1-based, so 0 is never a valid hexagon id. Callers such as GetNeighbors
				// and TranslatedEdge rely on this and use 0 to mean off the grid.
				return (col + (row * hexColumns) + 1);
			}
		}

		public uint GetIndex(uint row, uint col)
		{
			return ( GetIndex(row, col, HexColumns, Narrow) );
		}

		/// <summary>
		/// This method indicates the two-dimensional array [col, row] location
		/// corresponding to a particular hexagon.
		/// </summary>
		/// <param name="hex">The hexagon for which column and row are requested.</param>
		/// <param name="columns">The effective number of columns in each row, including 
		/// creep columns for wide grids.</param>
		/// <param name="narrow">A flag indicating whether the grid is narrow.</param>
		/// <returns>A point containing the row and column of the specified hexagon.
		/// Point coordinates are zero-based.</returns>
		public static Point GetColumnRow(uint hex, uint columns, bool narrow)
		{
			uint row, col;
			// hex must be at least 1. A hex of 0 wraps around to uint.MaxValue and yields a
			// meaningless row and column.
			uint hexZB = (hex - 1);		// hexagon number, zero based.

			if (narrow) 
			{
				// In a narrow grid, a full row pair holds the wide row plus the inset row, which
				// has one hexagon fewer. Example with 5 columns: the pair holds 9 hexagons, and id
				// 7 (zero-based 6) gives row 2*0 + 6/5 = 1 and col 6%5 = 1.
				uint rowLength = 2*columns - 1;
				row = 2 * (hexZB / rowLength) + ((hexZB % rowLength) / columns);
				col = ((hexZB % rowLength) % columns);				
			}
			else 
			{
				row = (hexZB / columns);
				col = (hexZB % columns);
			}
			return (new Point((int)col, (int)row));			
		}

		/// <summary>
		/// This method indicates the two-dimensional array [col, row] location
		/// corresponding to a particular hexagon.
		/// </summary>
		/// <param name="hex">The hexagon for which column and row are requested.</param>
		/// <returns>A point containing the row and column of the specified hexagon.
		/// Point coordinates are zero-based.</returns>
		public Point GetColumnRow(uint hex)
		{
			return ( GetColumnRow(hex, HexColumns, Narrow) );
		}

		/// <summary>
		/// This method tests whether a pair of integers specify a valid location in
		/// the grid.
		/// </summary>
		/// <param name="cr">The point to be tested.</param>
		/// <param name="columns">The number of columns in a "wide" grid.</param>
		/// <param name="rows">The number of grid rows.</param>
		/// <param name="narrow">A flag indicating whether the geometry is "narrow".</param>
		/// <returns>True iff the supplied point is a valid location in the grid 
		/// geometry.</returns>
		public static bool ValidColumnRow(Point cr, uint columns, uint rows, bool narrow)
		{
			if ((cr.Y < 0) || (cr.Y >= rows)) {
				return false;
			}
			uint cols = columns;
			if ((narrow) && (IsInsetRow(cr.Y))) {
				cols--;
			}
			return ((cr.X >= 0) && (cr.X < cols));
		}

		/// <summary>
		/// This method tests whether a pair of integers specify a valid location in
		/// a patch grid.
		/// </summary>
		/// <param name="cr">The point to be tested.</param>
		/// <returns>True iff the supplied point is a valid hexagon location on the grid.</returns>
		public bool ValidColumnRow(Point cr)
		{
			return ( ValidColumnRow(cr, HexColumns, HexRows, Narrow) );
		}

		/// <summary>
		/// This method indicates the (x,y) position of the central vertex of a hexagon
		/// </summary>
		public PointF CentralCoordinates(uint hex)
		{
			return ( HexCoordinates(hex, true) );
		}

		/// <summary>
		/// This method indicates the (x,y) position of the northermost vertex of a hexagon
		/// </summary>
		public PointF NorthCoordinates(uint hex)
		{
			return ( HexCoordinates(hex, false) );
		}
		
		/// <summary>
		/// Returns an integer array containing the hexagon identifiers for those that are
		/// neighbors of the supplied hexagon. The array index corresponds to a 
		/// direction, eg. north_west to south_west, clockwise.  The array
		/// entries will be zero for those neighbors that are not on the grid.
		/// </summary>
		public uint[] GetNeighbors(uint id)
		{
			// WET is the number of ids in one row pair. The remainder modID locates the id within
			// its pair: values 1..HexColumns fall in the even row, and the rest fall in the odd
			// row, where 0 marks the last id of the pair.
			uint WET				= (Narrow) ? 2*HexColumns - 1: 2*HexColumns;
			uint modID				= Convert.ToUInt32(id % WET);
			// firstRowOfPair is false only when modID is past HexColumns, or when it is 0 in a wide
			// grid, because a wide pair ends exactly on a multiple of WET.
			bool firstRowOfPair		= !((!Narrow && modID == 0) || modID > HexColumns);
			// In wide grids, id % HexColumns is 1 for the first column and 0 for the last. Narrow
			// grids cannot use this, because their row lengths alternate.
			uint columnsMinusMod	= (!Narrow) ? (id % HexColumns) : 0;
			uint[] vect				= new uint[EDGES];

			// Because ids are unsigned, this only catches id 0. In that case every neighbour stays
			// 0.
			if (id <= 0) {
				return vect;
			}
			// Hexagons in the top row have no north-west or north-east neighbour.
			if (id <= HexColumns) {
				vect[5] = 0;
				vect[0] = 0;
			} else if (firstRowOfPair && modID == 1) {
				vect[5] = 0;
				vect[0] = id - HexColumns;
				if (Narrow) {vect[0]++;}
			} else {
				vect[5] = id - HexColumns;
				if (!Narrow) { if (firstRowOfPair) vect[5]--; }
				if ((Narrow && modID == HexColumns) || (!Narrow && !firstRowOfPair && columnsMinusMod == 0)) {
					vect[0] = 0;
				} else {
					vect[0] = vect[5] + 1;
				}
			}
			if ((Narrow && (modID == 1 || modID == HexColumns + 1)) || (!Narrow && columnsMinusMod == 1)) {
				vect[4] = 0;
				vect[1] = id + 1;
			} else if ((Narrow && (modID == 0 || modID == HexColumns)) || (!Narrow && columnsMinusMod == 0)) {
				vect[4] = id - 1;
				vect[1] = 0;
			} else {
				vect[4] = id - 1;
				vect[1] = id + 1;
			}
			// The id + HexColumns test alone would wrongly drop southern neighbours for the tail
			// of the second-to-last row in a narrow grid. The exception keeps those neighbours,
			// except for the final hexagon.
			if (id + HexColumns > HexCount && !(Narrow && firstRowOfPair && (modID >= HexColumns) && id != HexCount)) {
				vect[3] = 0;
				vect[2] = 0;
			} else if (firstRowOfPair && modID == 1) {
				vect[3] = 0;
				vect[2] = id + HexColumns;
			} else {
				vect[3] = id + HexColumns - 1;
				// In a wide grid, an odd row is shifted half a hexagon east. Its south-west
				// neighbour is therefore directly below it, one id further on.
				if (!Narrow && !firstRowOfPair) {vect[3]++;}
				if ((Narrow && modID == HexColumns) || (!Narrow && !firstRowOfPair && columnsMinusMod == 0)) {
					vect[2] = 0;
				} else {
					vect[2] = vect[3] + 1;
				}
			}
			return vect;
		}

		/// <summary>
		/// This method translates a vertex/edge relationship into its equivalent in an adjacent hexagon 
		/// on the grid.  The resulting translation will consist of the hexadon identifier and an 
		/// edge/vertex pair that corresponds to the hexagon.  The identifier will be zero if the 
		/// translation is to a non-existent hexadon.  The edge/vertex pair will then correspond to  
		/// vertex of the supplied hexagon. If the translation is to an edge/vertex pair that is on a
		/// hexagon that is on the grid, the resulting edge/vertex vertex pair will have an edge 
		/// equal to (vertex+3) mod 6, and the vertex will be given by the edge number.  
		/// </summary>
		/// <param name="hv">The hexagon and edge number [0,5] to be translated.</param>
		/// <returns>A hexagon/vertex translation of edge relationship.</returns>
		public HexVertex TranslatedEdge(HexVertex hv)
		{
			return ( TranslatedEdge( hv.Hex, hv.Vertex ) );
		}

		/// <summary>
		/// This method translates a vertex/edge relationship into its equivalent in an adjacent hexagon 
		/// on the grid.  The resulting translation will consist of the hexadon identifier and an 
		/// edge/vertex pair that corresponds to the hexagon.  The identifier will be zero if the 
		/// translation is to a non-existent hexadon.  The edge/vertex pair will then correspond to  
		/// vertex of the supplied hexagon. If the translation is to an edge/vertex pair that is on a
		/// hexagon that is on the grid, the resulting edge/vertex vertex pair will have an edge 
		/// equal to (vertex+3) mod 6, and the vertex will be given by the edge number.  
		/// </summary>
		/// <param name="hexId">The hexagon that on which the vertex/edge relationship is translated.</param>
		/// <param name="edge">A edge number [0,5].</param>
		/// <returns>A hexagon/vertex translation of edge relationship.</returns>
		public HexVertex TranslatedEdge(uint hexId, uint edge)
		{
			Point hcr	= GetColumnRow(hexId);

			int row		= hcr.Y;
			// Edges 5 and 0 face the row above, and edges 2 and 3 face the row below. Edges 1 and
			// 4 stay in the same row. Row -1 marks off the grid.
			if (edge == 5 || edge == 0) {
				row--;
			}
			if (edge == 3 || edge == 2) {
				row++;
			}
			if (row < 0 || row >= HexRows) {
				row = -1;
			}

			int col		= hcr.X;
			int columns = (int)HexColumns;
			// Odd rows are offset half a hexagon, so the column step across the north and south
			// edges depends on the parity of the source row.
			if (IsInsetRow(hcr.Y)) {
				if (edge < 3) {
					col++;
				}
				if (edge == 4) {
					col--;
				}
				if (Narrow && row == hcr.Y) {
					columns--;
				}
			} else {
				if (edge == 1) {
					col++;
				}
				if (edge > 2) {
					col--;
				}
				if (!Narrow && row != hcr.Y) {
					columns++;
				}
			}
			// The extra increment moves hexagons in the last column past the column limit, so
			// their eastern neighbours come out as off grid (hex 0).
			if (hcr.X >= columns - 1 && edge < 3) {
				col++;
			}
			if (col < 0 || col >= columns) {
				col = -1;
			}
			uint hex	= (row < 0 || col < 0) ? 0 : GetIndex((uint)row, (uint)col);
			// The matching edge on the neighbour faces the opposite way, three steps around.
			// Example: edge 1 on one hexagon is edge 4 on its neighbour.
			uint vertex = (hex == 0) ? 0 : ((edge + 3) % EDGES);
			return ( new HexVertex(hex,vertex) );
		}

		/// <summary>
		/// This method tests whether a row is an inset row, one that will have
		/// one less hexagon that the maximum number of columns.
		/// </summary>
		/// <param name="rowNum">The row number to be tested.</param>
		/// <returns>True iff the specified number is an inset row. </returns>
		public static bool IsInsetRow(int rowNum)
		{
			return (!(rowNum % 2 == 0)); 
		}

		/// <summary>
		/// This method translates a vertex relationship into its equivalent in an adjacent hexagon 
		/// on the grid.  The resulting translation will consist of the hexadon identifier and an 
		/// vertex pair that corresponds to the hexagon.  The identifier will be zero if the 
		/// translation is to a non-existent hexadon.  The vertex pair will then correspond to  
		/// vertex of the supplied hexagon. If the translation is to an edge/vertex pair that is on a
		/// hexagon that is on the grid, the resulting vertex vertex pair will have a vertex 
		/// equal to (vertex+3) mod 6, and the vertex will be given by the edge number.  
		/// </summary>
		/// <param name="hexId">The hexagon that on which the vertex relationship is translated.</param>
		/// <param name="vertex">A vertex number [0,5].</param>
		/// <returns>A hexagon/vertex translation of edge relationship.</returns>
		public HexVertex TranslatedVertex(uint hexId, uint vertex)
		{
			Point hcr	= GetColumnRow(hexId);

			int row		= hcr.Y;
			if (vertex == 0) {
				row--;
			}
			if (vertex == 3) {
				row++;
			}
			if (row < 0 || row >= HexRows) {
				row = -1;
			}

			int col		= hcr.X;
			if (vertex == 1 || vertex == 2) {
				col++;
			}
			if (vertex == 4 || vertex == 5) {
				col--;
			}
			int columns = (int)HexColumns;
			if (col < 0 || col >= columns) {
				col = -1;
			}
			uint hex	= (row < 0 || col < 0) ? 0 : GetIndex((uint)row, (uint)col);
			uint ver	= (hex == 0) ? 0 : ((vertex + 3) % EDGES);
			return ( new HexVertex(hex,ver) );
		}

		/// <summary>
		/// This method returns an equivalent vertex adjacent to the supplied 
		/// hexadon, clockwise or counterclockwise.  If the 
		/// translated hexagon vertex is not on the grid, an equivalent pair
		/// indicating the vertex will be returned instead.  The new hexagon/vertex pair
		/// is obtained by calling TranslatedEdge or TranslatedVertex depending
		/// on whether the direction indication is clockwise or counterclockwise.  
		/// If the resulting hexagon is not on the grid, the other function will be
		/// called and returned instead.
		/// </summary>
		/// <param name="hexVertex">A hexagon number and a vertex number [0,5].</param>
		/// <param name="clockwise">A flag indicating that the equivalent should be clockwise.</param>
		/// <returns>A hexagon/vertex pair that leads to the equivalent of the supplied
		/// hexagon vertex in a clockwise or counterclockwise of view.
		/// </returns>
		public HexVertex EquivalentVertex(HexVertex hexVertex, bool clockwise)
		{
			uint hex	= hexVertex.Hex;
			uint vertex	= hexVertex.Vertex;

			HexVertex hv;
			uint ver;
			if (clockwise) {
				hv		= TranslatedEdge(hex, vertex);
				// This moves one vertex clockwise on the neighbour, from the opposite edge's start
				// to the shared vertex.
				ver		= (hv.Vertex + 1) % EDGES;
				// If the new vertex is on a hex not on the grid, return the other type of result
				if (hv.Hex == 0) {
					return (TranslatedVertex(hex, vertex));
				} else {
					return (new HexVertex(hv.Hex,ver));
				}
			} else {
				uint ed	= (vertex + 5) % EDGES;
				hv		= TranslatedEdge(hex, ed);
				// If the new vertex is on a hex not on the grid, return the other type of result
				if (hv.Hex == 0) {
					return (TranslatedVertex(hex, vertex));
				} else {
					return (hv);
				}
			}
		}
		
		/// <summary>
		/// This method accepts a specfication of distance in meters
		/// and translates it to hexagons, given the current definition for
		/// the width of each hexagon.
		/// </summary>
		public double GetHexagonDistanceOf(double distMeters)
		{
			return (distMeters/HexWidth);
		}

		/// <summary>
		/// This method accepts a specfication of distance in terms of hexagons
		/// and translates it to equivalent metric distance, given the current 
		/// definition for the width of each hexagon.
		/// </summary>
		public double GetMetricDistanceOf(double hexagons)
		{
			return ( hexagons * HexWidth );
		}

		/// <summary>
		/// This method accepts a specfication of area in terms of hectares
		/// and translates it to hexagons, given the current definition for
		/// the area and width of each hexagon.
		/// </summary>
		public double GetHexagonAreaOf(double areaHectares)
		{
			return ( areaHectares / HexHectares );
		}

		/// <summary>
		/// This method accepts a specfication of area in terms of hexagons
		/// and translates it to hectares, given the current definition for
		/// the area of each hexagon.
		/// </summary>
		public double GetMetricAreaOf(double hexagons)
		{
			return ( hexagons * HexHectares );
		}

		/// <summary>
		/// This method accepts a specfication of area in terms of hectares
		/// and computes an upper bounds estimate of the maximum span of the 
		/// minimum bounding box for any connected group of hexagons adding
		/// up to the supplied area, given the current definition for the 
		/// area and width of each hexagon.
		/// </summary>
		/// <param name="areaHectares">The area of hexagons spec given in hectares.</param>
		/// <returns>A distance equal to the maximum span of all of the connected sets of
		/// hexagons containing the specified area.</returns>
		public double GetMaxSpanLowerBounds(double areaHectares)
		{
			double area		= GetHexagonAreaOf(areaHectares);
			// At most 1 hexagon spans nothing, and up to 3 hexagons span one width. Beyond that,
			// rings of 6*k hexagons are added until they cover the area, and each ring adds 2
			// widths. Example: 7 hexagons gives sum 1, then 7, so N is 2.
			if (Qualified.LTEqual(1,area)) {
				return 0.0D;
			}
			if (Qualified.LTEqual(3,area)) {
				return GetMetricDistanceOf(1.0D);
			}
			double sum		= 1.0D;
			double count	= 1.0D;
			int N			= 0;
			// This loop does not end for a NaN or infinite area, which comes from HexHectares
			// being 0.
			while (Qualified.LThan(area,sum)) { 
				sum		+= 6*count; 
				count	+= 1.0D;	
				N		+= 2;
			}
			return GetMetricDistanceOf(N);
		}

		/// <summary>
		/// Returns the width of a hexagon multiplied by the number of hexagons
		/// corresponding to the supplied area in hectares.
		/// </summary>
		public double GetMaxSpanUpperBounds(double areaHectares)
		{
			return ( HexWidth * GetHexagonAreaOf(areaHectares) );
		}

		/// <summary>
		/// Stores the definition of this grid in the specified file
		/// </summary>
		public bool SaveToFile(string path)
		{
			FileStream		fs = null;
			BinaryWriter	wr = null;	
			bool OK = true;

			try {
				fs = new FileStream(path, FileMode.Create);
				wr = new BinaryWriter(fs);
				// The file layout is the token characters, a version number, count, rows, columns,
				// narrow flag, N, S, W, E and width. ReadFile must read the fields in exactly this
				// order.
				char[] chrs = _token.ToCharArray(0,_token.Length);
				wr.Write(chrs);
				wr.Write(_fileVersion);
				wr.Write(HexCount);
				wr.Write(HexRows);
				wr.Write(HexColumns);
				wr.Write(Narrow);
				wr.Write(North);
				wr.Write(South);
				wr.Write(West);
				wr.Write(East);
				wr.Write(HexWidth);
				_gridPath = path;		// full path name
			}
			catch (Exception )
			{
				// A partly written file is removed so that it cannot later fail or mislead
				// ReadFile. The open stream is still closed in finally after this.
				File.Delete(path);
				OK = false;
			}
			finally 
			{
				if (wr != null) {wr.Close();}
				if (fs != null) {fs.Close();}
			}
			return OK;
		}

		/// <summary>
		/// Retrieve the definition of this grid stored in the specified file.
		/// </summary>
		public bool ReadFile(string path)
		{
			FileStream		fs = null;
			BinaryReader	rd = null;	
			bool			OK = true;
			bool			changed = false;
			try 
			{
				fs = new FileStream(path,FileMode.Open);
				rd = new BinaryReader(fs);
				// The token and version are checked first, so a file from another format or
				// version is rejected before any field is read.
				OK = ValidGridFileVersion(rd);
				if (OK) 
				{
					uint hexes		= rd.ReadUInt32();
					uint rows		= rd.ReadUInt32();
					uint cols		= rd.ReadUInt32();
					bool narrow		= rd.ReadBoolean();
					GridDimensions gd = new GridDimensions(rows,cols,narrow);
					// The stored count must match the count derived from the rows, columns and
					// narrow flag. The object is changed only after this check passes.
					OK = (hexes == gd.HexCount);
					if (OK) 
					{
						changed				= true;
						_dimensions			= gd;
						_utm.North			= rd.ReadDouble();
						_utm.South			= rd.ReadDouble();
						_utm.West			= rd.ReadDouble();
						_utm.East			= rd.ReadDouble();
						_hex.Width			= rd.ReadDouble();
						_gridPath			= path;
					}
				}
			}
			catch (Exception ) 
			{
				OK = false;
			}
			finally 
			{
				if (rd != null) {rd.Close();}
				if (fs != null) {fs.Close();}
				// The event fires even if a later read throws after the dimensions were replaced,
				// because the object has already changed by then.
				if (changed) {OnChanged();}
			}
			return OK;
		}

		public void XMLOutput(XmlTextWriter xmlw)
		{
			xmlw.WriteStartElement("hexagonGrid");
			xmlw.WriteElementString("filename"		, PathName);
			xmlw.WriteElementString("hexCount"		, HexCount.ToString());
			xmlw.WriteElementString("rows"			, HexRows.ToString());
			xmlw.WriteElementString("columns"		, HexColumns.ToString());
			xmlw.WriteElementString("narrow"		, XMLutil.MakeString(Narrow));
			xmlw.WriteElementString("hexagonWidth"	, XMLutil.MakeString(HexWidth));
			xmlw.WriteElementString("north"			, XMLutil.MakeString(North));
			xmlw.WriteElementString("west"			, XMLutil.MakeString(West));
			xmlw.WriteEndElement();
		}

		/// <summary>
		/// Reads the xml specification of a grid geometry that appears in a scenario, 
		/// and compares it with this grid.  The test returns true if the grids are
		/// compatible, in the sense that the scenario can be used without calling
		/// 'SetGridGeometry();' to supply a different grid in the run. 
		/// The specification in the file comprises the rows, columns narrowness,
		/// width, and placement of the hexagons.  The test confirms that the 
		/// placement of hexagons from this grid and that of the one in the scenario
		/// do not conflict.  This is both a more stringent and a more lax requirement
		/// than that of knowing whether two grids are identical.  
		/// </summary>
		/// <param name="scenarioFullName">The full path to the scenario file located in
		/// the Database.</param>
		/// <returns>
		/// true iff the grid defined in the scenario file is compatible with the
		/// current grid.  The MethodResult contains flags and indicative messages
		/// as to whether failures occur and what they are.</returns>
		public MethodResult HasCompatibleGridDimensions(string scenarioFullName)
		{
			XmlDocument xmld = new XmlDocument();
			xmld.Load(scenarioFullName);
			XmlElement xmle	= xmld.DocumentElement;
			XmlNode grid = xmle["hexagonGrid"];
			MethodResult mr	= new MethodResult(grid != null);
			if (!mr) {
				mr.Text =	"The scenario you have selected has no grid geometry data.\n" +
							"The grid currently in use may differ from the one used\n" +
							"to generate this scenario.";			
				return mr;
			}
			uint rows		= XMLutil.GetUInt32(grid,"rows");
			uint cols		= XMLutil.GetUInt32(grid, "columns");
			bool narrow		= XMLutil.GetBool(grid, "narrow");
			double hexWidth	= XMLutil.GetDouble(grid, "hexagonWidth");

			mr.Status =  (HexRows    == rows);
			mr.Status =  mr.Status && (HexColumns == cols);
			mr.Status =  mr.Status && (Narrow     == narrow);
			mr.Status =  mr.Status && (Qualified.Equal(HexWidth ,  hexWidth));
			if (!mr) 
			{
				mr.Text =	"The scenario you have selected was developed using\n"+
							"a grid geometry that differs from the one currently\n" +
							"in use.  Such differences may include the number,\n" +
							"size, and layout of the hexagons.";			
			}
			return mr;
		}

		public SizeF AbstractDimensions()
		{
			float width  = (float)HexColumns;
			if (!Narrow) {width += 0.5f;}
			// Rows overlap by one quarter of the hexagon height, so each row after the first adds
			// 3/4 of the height. Example: 3 rows of height 2/sqrt(3), which is about 1.155, give
			// 2*0.75*1.155 + 1.155, about 2.887.
			float height = ((float)(HexRows-1)*3.0f/4.0f * AbsHexHeight) + AbsHexHeight;
			return ( new SizeF(width,height) );
		}

		public PointF[] GetAbstractPoints(uint hexId)
		{
			PointF[] pt = new PointF[EDGES];
			float h  = AbsHexHeight;
			float th = AbsHexTriangleHeight;
			float th3= AbsHexHeight3Qtr;
			pt[0] = NorthCoordinates(hexId);
			// Vertices run clockwise from the northern point. Hexagons are 1 abstract unit wide,
			// so the side vertices are 0.5 to either side of the point.
			pt[1] = new PointF(pt[0].X + 0.5F, pt[0].Y + th);
			pt[2] = new PointF(pt[1].X       , pt[0].Y + th3);
			pt[3] = new PointF(pt[0].X       , pt[0].Y + h);
			pt[4] = new PointF(pt[0].X - 0.5F, pt[2].Y);
			pt[5] = new PointF(pt[4].X       , pt[1].Y);
			return pt;
		}

		public List<LineF> GetAbstractSegments(List<LineF> utmSegs)
		{
			// Clip the map lines using the inscribed rectangle.
			double eps = HexEdge * 0.1;
			double adj = 2 * eps;
			RectangleF r = new RectangleF( 
				(float)(West  + eps), 
				(float)(South + eps), 
				(float)(DistanceEW  - adj), 
				(float)(DistanceNS - adj));
			List<LineF>clippedSegs = new List<LineF>();
			for (int i = 0; i < utmSegs.Count; i++)
			{
				LineF line = utmSegs[i];
				PointF pt1 = line.PT1;
				// Each y value is mirrored between South and North before clipping.
				pt1.Y = (float)(((float)North - pt1.Y) + (float)South);
				PointF pt2 = utmSegs[i].PT2;
				pt2.Y = (float)(((float)North - pt2.Y) + (float)South);
				clippedSegs.Add( new LineF( pt1, pt2) );
			}
			List<LineF> rasterLines = LbClipEngine.GetClippedSegments(r, clippedSegs);
			for (int i = 0; i < rasterLines.Count; i++)
			{
				rasterLines[i] = AbstractCoordinates(rasterLines[i]);
			}
			return rasterLines;
		}
		/// <summary>
		/// Adjust for the minor creep that accumulates as we travel east and west.
		/// </summary>
		public Point GetColumnRow(PointF absPt)
		{
			// The hexagon could be one of two adjacent columns for a given absolute
			// position.  The algorithm first looks at the complement of the
			// hexagon left/right offset in 'x' (the "inset" amount).  This 
			// has the effect of reducing the width of each hexagon by about 0.5,
			// so that all of the points in the concatenation of odd and even rows
			// are represented.  In the case of a simple grid, we would
			// round down to get the column number.  In the case of the wide grid,
			// we start with the initial guess, and then correct for the 
			// additional insets.  The insets lead to the maximum side-by-side size
			// of the hexagonal "box", if bounded by 1000X750 pixels.
			//
			//      |          /|\ x+=inset                           /|          x+=inset
			//      |          / |                                    /          /
			//     \|/         /\x'  x'=complement(inset in [0,1])  /\x'        /
			//    \ | /___      |  x=max columns in any row          |  |__    /
			//    / |\    \    \|/ width_1=complement(inset)+x       |   /   /\x'
			//     /_\x'\    \  |   width_1'=width_1 - V2X insets    \ /_ /_ /x'\
			//      x-width_1 +- + - - - - - - - - - creep          \ | \/   |  |
			//     ------------|------------range 1400-------------- \ |  \  \x' range 1400-excess creep
			//      |  |___      |   width_2=inset+x          ___    |   |    \ /_ /_
			//     /    x'\ \    \|/   width_2'=width_2 + inset|x'\  |   |     / /
			//    / \       \/     |                          /   \ |  \  \  / /
			//   /   \      /\     /|\                        /     \| /   \/ /
			//\ /    _\ \    \|/         /\x  max. creep        /       \    /
			// | /  /    \    |          /  |                 _ /         \ _/
			//\|/  /_      \  |                                  range 1900
			// |  /  \      \/x     -------- creep
			//     -------|---------------  range 1900
			//
			// In the typical range of SINE scales, 1400 to 1900, the width of
			// each hexagon will fall between 1000 and 700 pixels.  The
			// actual value depends on the central angle.
			// In practice, the amount of creep never exceeds the inset by as much
			// as one-half pixel size.  Similar calculations characterize the 
			// errors in the "row" computation.
			int row 		= (int)Math.Floor(absPt.Y / AbsHexHeight3Qtr);
			float py		= absPt.Y - (row * AbsHexHeight3Qtr);
			// Odd rows are shifted half a hexagon east, so adding 0.5 aligns the x value with that
			// row's columns before taking the floor.
			float inc		= (IsInsetRow(row))  ? 0.5F : 0;
			int col			= (int)Math.Floor(absPt.X + inc);
			float px		= absPt.X + inc - col;
			if (IsInsetRow(row)) col--;

			// If the point is too close to an edge, adjust the row and column
			// to the adjacent hexagon, to keep the direction to the central point
			// within 60 degrees (pi/3 angle) from the horizontal.
			//
			//      |\ 0
			//      |  \      
			//      |    \    
			//      |      \  0y
			//      |        \
			//  0.5 \----------\
			//       \          \
			//        \        y \ - - softEdge
			//         \          \
			//          \          \
			//           \--------hard---edge
			//        x   \          \
			//             \          \
			//              \          \
			//               \        x \
		    //                \          \
			//                 \          \
			//                 y\          \
			//                   \        x \
			//                    \          \
			//                     \          \
			//                      \          \
			//                       \          \
			PointF ot		= new PointF(0.5f, 0f);
			float minx		= 0f;
			float maxx		= 1f;
			float hedge		= ot.Y + AbsHexTriangleHeight;
			// Only points in the top triangular band need a test against the hexagon's upper
			// slanted edges. Points below it lie inside the hexagon chosen above.
			if (py < hedge) {
				PointF pt	= new PointF(px, py);
				if (px < ot.X) {
					PointF mnn		= new PointF(minx, hedge);
					if (LineF.RelativeDirection(ot, pt, mnn) < 0){
						// Need to change row/col
						row--;
						if (IsInsetRow(row)) col--; 
						if (col < 0)  { row++; }
						// The results here can still be out of range. GetClosestHexagon clamps
						// them afterwards.
						if (col >= (int)GetColumnCount((uint)row))	{row--;}
					} else if (col >= GetColumnCount((uint)row)) { 
						// this case can happen in wide narrow grids
						row--;
					} else if (row >= HexRows) {
						col--;
					}
				} else {
					PointF mnx		= new PointF(maxx, hedge);
					if (LineF.RelativeDirection(ot, pt, mnx) > 0)  {
						row--;													// Need to change row/col
						if (!IsInsetRow(row))	{col++; }
						if (col >= (int)GetColumnCount((uint)row))	{ row++;}
					} else {
						if (col < 0)  { row--;}
						if (col >= (int)GetColumnCount((uint)row))	{row--;}
					}
				}
			}
			return ( new Point(col,row) );
		}

		/// <summary>
		/// This method returns the hexagon id of the hexagon for which 
		/// the absolute position supplied is closest to the hexagon headquarters.
		/// </summary>
		/// <param name="absPt">A point in absolute coordinates.</param>
		/// <returns>A point that indicates the index of the closest hexagon.</returns>
		public uint GetClosestHexagon(PointF absPt)
		{
			Point hexCr = GetColumnRow(absPt);
			// The row and column are clamped onto the grid so that every point maps to some
			// hexagon. Narrow odd rows end one column earlier.
			if (hexCr.Y < 0) hexCr.Y = 0;
			if (hexCr.Y >= HexRows) hexCr.Y = (int) (HexRows - 1);
			if (hexCr.X < 0) hexCr.X = 0;
			if (hexCr.X >= (int)GetColumnCount((uint)hexCr.Y)) {
				if (Narrow && (hexCr.Y % 2 == 1)) {
					hexCr.X = (int) HexColumns - 2;
				} else {
					hexCr.X = (int) (HexColumns - 1);
				}
			}
			return ( GetIndex((uint) hexCr.Y, (uint) hexCr.X) );
		}

		/// <summary>
		/// This method returns the hexagon id of the hexagon for which 
		/// the absolute position supplied is closest to the hexagon headquarters.
		/// </summary>
		/// <param name="absPt">A point in absolute coordinates.</param>
		/// <returns>A point that indicates the index of the closest hexagon.</returns>
		public uint GetClosestHexagon2(PointF absPt)
		{
			// The hexagon to be snapped onto could be one of two adjacent columns on 
			// either side of a given absolute position.  The algorithm first looks at the complement 
			// of the hexagon left/right offset in 'x' (the "inset" amount).  This has the effect of 
			// reducing the width of each hexagon by about 0.5, so that all of the points in the 
			// concatenation of odd and even rows are represented.  In the case of a simple grid, we 
			// would round down to get the column number.  In the case of the wide grid, we start with 
			// the initial guess, and then correct for the additional insets.  
			//
			//      |          /|\ x+=inset                           /|          x+=inset
			//      |          / |                                    /          /
			//     \|/         /\x'  x'=complement(inset in [0,1])  /\x'        /
			//    \ | /___      |  x=max columns in any row          |  |__    /
			//    / |\    \    \|/ width_1=complement(inset)+x       |   /   /\x'
			//     /_\x'\    \  |   width_1'=width_1 - V2X insets    \ /_ /_ /x'\
			//      x-width_1 +- + - - - - - - - - - creep           \ | \/   |  |
			//     ------------|------------range 1400-------------- \ |  \  \x' range 1400-excess creep
			//      |  |___      |   width_2=inset+x          ___    |   |    \ /_ /_
			//     /    x'\ \    \|/   width_2'=width_2 + inset|x'\  |   |     / /
			//    / \       \/     |                          /   \ |  \  \  / /
			//   /   \      /\     /|\                        /     \| /   \/ /
			//\ /    _\ \    \|/         /\x  max. creep        /       \    /
			// | /  /    \    |          /  |                 _ /         \ _/
			//\|/  /_      \  |                                  range 1900
			// |  /  \      \/x     -------- creep
			//     -------|---------------  range 1900
			//
			// In the typical range of SINE scales, 1400 to 1900, the width of
			// each hexagon will fall between 1000 and 700 pixels.  The
			// actual value depends on the central angle.
			// In practice, the amount of creep never exceeds the inset by as much
			// as one-half pixel size.  Similar calculations characterize the 
			// errors in the "row" computation.
			//
			// If the point is too close to an edge, adjust the row and column
			// to the adjacent hexagon, to keep the direction to the central point
			// within 60 degrees (pi/3 angle) from the horizontal.
			//
			//      |\ 0
			//      |  \      
			//      |    \    
			//      |      \  0y
			//      |        \
			//  0.5 \----------\
			//       \          \
			//        \        y \ - - softEdge
			//         \          \
			//          \          \
			//           \--------hard---edge
			//        x   \          \
			//             \          \
			//              \          \
			//               \        x \
		    //                \          \
			//                 \          \
			//                 y\          \
			//                   \        x \
			//                    \          \
			//                     \          \
			//                      \          \
			//                       \          \
			int row 		= (int)Math.Floor(absPt.Y / AbsHexHeight3Qtr);
			float py		= absPt.Y - (row * AbsHexHeight3Qtr);
			float inc		= (IsInsetRow(row))  ? 0.5F : 0;
			int col			= (int)Math.Floor(absPt.X + inc);;
			float px		= absPt.X + inc - col;
			if (IsInsetRow(row)) col--;

			PointF ot		= new PointF(0.5f, 0f);
			float minx		= 0f;
			float maxx		= 1f;
			float hedge		= ot.Y + AbsHexTriangleHeight;
			if (py < hedge) {
				PointF pt	= new PointF(px, py);
				if (px < ot.X) {
					PointF mnn		= new PointF(minx, hedge);
					if (LineF.RelativeDirection(ot, pt, mnn) < 0){
						// Need to change row/col
						if (row > 0) {
							row--;
							if (IsInsetRow(row)) {
								col--; 
							}
							if (col < 0) 
							{ 
								col = 0;
								row++; 
							}
							if (col >= GetColumnCount((uint)row))
							{
								col = (int)HexColumns - 1;
								if (row > 0) {
									row--;
								}
							}
						}
					} else if (col >= GetColumnCount((uint)row)) { 
						// this case can happen in wide narrow grids
						col = (int)HexColumns - 1;
						row--;
					} else if (row >= HexRows) {
						if (col > 0) {
							col--;
						}
						row = (int)HexRows - 1;
					}
				} else {
					PointF mnx		= new PointF(maxx, hedge);
					if (LineF.RelativeDirection(ot, pt, mnx) > 0)  {
						// Need to change row/col
						if (row > 0) {
							row--;													
							if (!IsInsetRow(row))	{col++; }
							if (col >= GetColumnCount((uint)row))
							{
								col = (int)HexColumns - 1;
								row++;
							}
						}
					} else {
						if (col < 0)  
						{ 
							col = 0;
							if (row > 0) {
								row--;
							}
						}
						if (col >= GetColumnCount((uint)row))
						{
							col = (int)HexColumns - 1;
							if (row > 0) {
								row--;
							}
						}
					}
				}
			} else {
				if (col < 0) { col = 0;}
				int mcols = (int)GetColumnCount((uint)row);
				if (col >= mcols )	{col = mcols-1;}
			}
			// This branch and the checks below keep the result on the grid. Return 0 means no
			// hexagon, but that result is only reached when the row or column is still negative.
			if (row >= HexRows) {
				row = (int) HexRows - 1;
			}

			if ((row < 0) || (row > HexRows) || (col < 0) || (col > HexColumns)) {
				return 0;
			}
			return ( GetIndex((uint) row, (uint) col) );
		}

		/// <summary>
		/// This method returns the hexdon/vertex combination that most closely 
		/// corresponds to the specified absolute position.  The vertex
		/// positions quadrants to the NW, NE, S, SE, SW and W of the coordinate 
		/// system centered at the hexdon.
		/// </summary>
		/// <param name="absPt">The absolute position</param>
		/// <returns>The vertex/hexagon combination most closely correponding to
		/// the absolute position</returns>
		public HexVertex GetClosestHexVertex(PointF absPt)
		{
			// The search covers only the vertices of the nearest hexagon, and ties go to the
			// lowest vertex number.
			uint hex			= GetClosestHexagon(absPt);
			PointF[] pts		= GetAbstractPoints(hex);
			float distance		= float.MaxValue;
			uint vertex			= 0;
			for (int i = 0; i < pts.Length; i++) {
				float d			= LineF.Distance(absPt, pts[i]);
				if (distance > d) {
					distance	= d;
					vertex		= (uint)i;
				}
			}
			return ( new HexVertex(hex,vertex) );
		}

		/// <summary>
		/// This method converts a pair of coordinates expressed in UTM
		/// units to a pair expressed in abstract or non-metric units that scale 
		/// easily.  It assumes that the grid is rendered as a non-proportional
		/// rectangle, with length and breadth equal to the
		/// RenderSegmentsNS and RenderSegmentsEW member values.  If the inputs
		/// are negative or outside of the grid, i.e., West to West+DistanceEW,
		/// South to South+DistanceNS, the results will not be sensical either.  
		/// There is no need to pass arguments using the Y up presentation form,
		/// since the abstract rendering of the grid retains the UTM convention.
		/// </summary>
		public PointF AbstractCoordinates(float utmX, float utmY)
		{
			SizeF dims	= AbstractDimensions();
			// This scales each axis independently, so the abstract box is non-proportional.
			// DistanceEW or DistanceNS being 0 gives infinite coordinates.
			dims.Width /= (float)DistanceEW;
			dims.Height /= (float)DistanceNS;
			float px = (utmX - (float)West) * dims.Width;
			float py = (utmY - (float)South) * dims.Height;
			return ( new PointF((float)px,(float)py) );
		}
		
		/// <summary>
		/// This method converts a pair of coordinates expressed in UTM
		/// units to a pair expressed in abstract or non-metric units that scale 
		/// easily.  It assumes that the grid is rendered as a non-proportional
		/// rectangle, with length and breadth equal to the
		/// RenderSegmentsNS and RenderSegmentsEW member values.  If the inputs
		/// are negative or outside of the grid, i.e., West to West+DistanceEW,
		/// South to South+DistanceNS, the results will not be sensical either.  
		/// There is no need to pass arguments using the Y up presentation form,
		/// since the abstract rendering of the grid retains the UTM convention.
		/// </summary>
		public PointF AbstractCoordinates(PointF utmPt)
		{
			return ( AbstractCoordinates(utmPt.X, utmPt.Y) );
		}

		/// <summary>
		/// Convert a pair of points expressed as UTM coordinates relative to this grid
		/// to abstract coordinates that conform to a standard grid with 1000 pixel hexagon
		/// width.
		/// </summary>
		public LineF AbstractCoordinates(LineF utmLineSegment)
		{
			return ( new LineF( AbstractCoordinates(utmLineSegment.PT1), AbstractCoordinates(utmLineSegment.PT2)) );
		}

		public List<LineF> AbstractCoordinates(List<LineF> utmLineSegments)
		{
			List<LineF> result = new List<LineF>(utmLineSegments.Count);
			foreach (LineF line in utmLineSegments) {
				result.Add( AbstractCoordinates(line) );
			}
			return result;
		}

		public string AsString()
		{
			string cr = Environment.NewLine;
			StringBuilder sb = new StringBuilder("GridGeometry:");
			sb.Append(cr);
			sb.AppendFormat(" _gridPath=\"{0}\"{1}", _gridPath ?? "", cr); 
			sb.AppendFormat(" HexCount={0}{1}", HexCount, cr);
			sb.AppendFormat("  HexRows={0}{1}", HexRows, cr);
			sb.AppendFormat("  HexColumns={0}{1}", HexColumns, cr);
			sb.AppendFormat("   Narrow={0}{1}", Narrow, cr);
			sb.AppendFormat("_hex ... {0}", _hex.AsString());
			sb.AppendFormat("_utm ... {0}", _utm.AsString());
			sb.AppendFormat(" _fileVersion={0}{1}", _fileVersion, cr);
			sb.AppendFormat("       _token={0}{1}", _token, cr);
			return sb.ToString();
		}

		private bool DifferentGridGeometry(UTMcoordinates region, double hexagonArea)
		{
			// The grid changes if the hexagon area differs or the region is not covered within
			// tolerance.
			return ( !Qualified.Equal(HexArea, hexagonArea) || !GridCompatible(region) );
		}

		/// <summary>
		/// This method indicates whether the grid location is compatible with a new location
		/// specification, as suggested by the overlap of their corresponding square shaped
		/// regions of UTM coordinates.  Compatibility requires that the grid be constructed
		/// on top of the new overlap area.  Since the south grid location is decreased 
		/// slightly below multiples of the horixontal spacing, smaller adjustments are
		/// allowed.
		/// </summary>
		/// <param name="utm">The UTM coordinates of the new location.</param>
		/// <returns>True iff the grid is compatible with the supplied location.</returns>
		private bool GridCompatible(UTMcoordinates utm)
		{
			bool result = false;
			do {
				// North and West must match exactly, within Qualified tolerance, because they
				// anchor the grid. Only South and East may extend beyond the requested region.
				if ( !(Qualified.Equal(North, utm.North)) ) break;
				if ( !(Qualified.Equal(West , utm.West)) ) break;
				if ( !(Qualified.LTEqual(South, utm.South)) ) break;	// This is with _south possibly being too low or not low enough
				if ( !(Qualified.GTEqual(East , utm.East)) ) break;	// This is with _west maybe too high or not high enough
				// Tolerances should be 1.5 the height for the extra bit at the base of the hex point, and  	
				if ( !(Qualified.LThan( _hex.Edge*1.5D		,  South - utm.South )) ) break;
				// one half of each of the extra width (0.5) at the center of the point (only for both narrow & wide grids)
				if ( !(Qualified.LThan( _hex.Width*0.5D, utm.East - East )) ) break;
				result = true;
			} while (false);
			return ( result );
		}

		private uint ChangeGeometry(HexDimensions hexPixels, UTMcoordinates region, double pixelSize, double hexagonArea)
		{
			_utm.North			= region.North;
			_utm.West			= region.West;
			HexArea				= hexagonArea;			
			// Row and column counts must be set before South and East are recomputed, since both
			// derive from them. Setting HexArea above also recomputes them, from the old counts.
			_dimensions.SetDimensions(hexPixels, region, pixelSize);
			// Each row adds 1.5 edges and the last row's lower point adds another half edge.
			// Example: 2 rows with edge 1 gives a height of 3.5.
			_utm.South			= _utm.North - ((HexRows*1.5D) + 0.5D) * _hex.Edge;
			// In wide grids, odd rows shifted east add half a width to the east extent.
			double off			= (Narrow) ? 0.0D : (_hex.Width / 2.0D);
			_utm.East			= _utm.West + ((HexColumns * _hex.Width) + off) ;
			// The geometry no longer matches any saved file, so the path is cleared.
			_gridPath			= "";
			OnChanged();
			return HexCount;
		}
		
		private bool ValidGridFileVersion(BinaryReader input)
		{
			char[] chrs = _token.ToCharArray(0,_token.Length);
			for (uint i = 0; i < chrs.Length; i++) 
			{
				char ch = input.ReadChar();
				if (ch != chrs[i]) {return false;}
			}
			uint version = input.ReadUInt32();
			if (version != _fileVersion)	{return false;}
			return true;
		}

		private PointF HexCoordinates(uint hex, bool central)
		{
			float mod	   = (central) ? 0.5F : 0.0F;
			Point cr	   = GetColumnRow(hex);

			// Column centres sit at col + 1 on odd rows and at col + 0.5 on even rows. Example:
			// col 0 on row 0 has x 0.5, and on row 1 x is 1.0.
			float inset    = cr.X + 1;
			if (!IsInsetRow(cr.Y)) {inset -= 0.5F;}

			// The row start is 3/4 of the height per row. central adds half the height to reach
			// the centre rather than the northern point.
			float baseline = ((float)(cr.Y)*(3.0F/4.0F) + mod)* AbsHexHeight;

			return ( new PointF(inset, baseline) );
		}

		private uint GetColumnCount(uint aRow)
		{
			// Only narrow grids have shorter odd rows.
			return ( ((IsInsetRow((int)aRow))  && Narrow) ?  (HexColumns - 1) :  (HexColumns  ) );
		}

		/// <summary>
		/// Repeats the hexagon snap code for a variety of different offset points,
		/// to discover cases in which the snapping code errs.
		/// </summary>
		public MethodResult TestAllQuads()
		{
			MethodResult result = new MethodResult(true);
			PointF[] testPts   = new PointF[7];
			testPts[0].X	   = -0.45F;
			testPts[0].Y	   = 0.05F;

			testPts[1].X	   = 0.45F;
			testPts[1].Y	   = 0.05F;

			testPts[2].X	   = -0.45F;
			testPts[2].Y	   = AbsHexHeight - 0.05F;

			testPts[3].X	   = 0.45F;
			testPts[3].Y	   = AbsHexHeight - 0.05F;

			testPts[4].X	   = -0.95F;
			testPts[4].Y	   = AbsHexEdge;

			testPts[5].X	   = 0.95F;
			testPts[5].Y	   = AbsHexEdge;

			testPts[6].X	   = 0;
			testPts[6].Y	   = AbsHexHeight3Qtr;
			int count = 0;
			foreach(PointF offPt in testPts) {
				Console.WriteLine("#{0} Testing pt offset: {1}", ++count, offPt);
				result.AND( TestAllHexagons(offPt) );
			}
			return result;
		}

		public MethodResult TestAllHexagons(PointF ofsPt)
		{
			MethodResult result = new MethodResult(true);
			for (uint h = 1; h < HexCount + 1; h++) {
				result.AND( TestSnapCode(ofsPt.X, ofsPt.Y, h) );
			}
			return ( result );
		}

		public MethodResult TestSnapCode(float ofsX, float ofsY, uint hexId)
		{
			MethodResult result	= new MethodResult(true);
			Console.Write("{0,4}", hexId);
			PointF abstCenter	= NorthCoordinates(hexId);
			abstCenter.X		+= ofsX;
			abstCenter.Y		+= ofsY;
			GetClosestHexVertex(abstCenter);
			Console.WriteLine();
			return ( result );
		}

		public bool TestInHexagon(string ptName, PointF testPt, int col, int row)
		{
			StringBuilder msg	= new StringBuilder(" OFF GRID:");
			bool result	= true;
			if (col < 0 || col >= HexColumns) {
				msg.AppendFormat(" col={0}", col);
				result = false;
			}
			if (row < 0 || row >= (int)HexRows) {
				msg.AppendFormat(" row={0}", row);
				result = false;
			}
			if (!result) {
				Console.Write(msg);
				return ( result );
			} else {
				uint hex			= GetIndex( (uint)row, (uint)col );
				PointF[] abstPts	= GetAbstractPoints(hex);
				float dist			= LineF.RelativeDirection(abstPts[0],testPt,abstPts[5]);
				result				= dist >= 0;

				dist				= LineF.RelativeDirection(abstPts[0],testPt,abstPts[1]);
				result				= result && dist <= 0;

				dist				= LineF.RelativeDirection(abstPts[3],testPt,abstPts[2]);
				result				= result && dist >= 0;

				dist				= LineF.RelativeDirection(abstPts[3],testPt,abstPts[4]);
				result				= result && dist <= 0;

				result				= result && testPt.X >= abstPts[5].X;
				result				= result && testPt.X <= abstPts[1].X;
				if (!result) {
					Console.Write(" {0} OUTSIDE Hex# {1}", ptName, hex);
				} else {
					Console.Write(" testPt OK");
				}
				return ( result );
			}
		}
	}
}
