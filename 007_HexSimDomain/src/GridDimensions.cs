/*
 * Describes a hexagon grid by rows, columns and a narrow flag. These are either given directly or
 * derived from a region's extent, a pixel size and the hexagon's pixel dimensions. In a narrow
 * grid, half the rows, rounded down, hold one hexagon fewer, which HexCount and InsetHexColumns
 * account for. SetDimensions overwrites all three fields in place.
 */
using System.Text;

namespace HexSimDomain
{
	public struct GridDimensions
	{
		private uint _hexRows;
		public uint HexRows
		{
			get { return _hexRows; }
		}
		private uint _hexCols;
		public uint HexColumns
		{
			get { return _hexCols; }
		}
		private bool _narrow;
		public bool Narrow
		{
			get { return _narrow; }
		}
		public uint InsetHexColumns
		{
			get
			{
				// if narrow the last column is not a column.
				uint cols = 0;
				// Guarding zero avoids uint underflow when subtracting one.
				if (_hexCols > 0)
					cols = _narrow ? _hexCols - 1 : _hexCols;
				return cols;
			}
		}
		public string NarrowText
		{
			get
			{
				return _narrow ? "Narrow" : "Wide";
			}
		}

		public uint HexCount
		{
			get
			{
				uint count = 0;
				if (_narrow)
				{
					// For example, a narrow grid with 5 rows and 4 columns gives pairs 2, lastCol
					// 2*3=6 and firstCol 3*4=12, so 18 hexagons.
					uint pairs = _hexRows / 2;
					uint lastCol = pairs * (_hexCols - 1);
					uint firstCol = (_hexRows % 2 == 0) ? pairs * _hexCols : (pairs + 1) * _hexCols;
					count = firstCol + lastCol;
				}
				else
				{
					count = _hexRows * _hexCols;
				}
				return count;
			}
		}

		public GridDimensions(HexDimensions hexPixels, UTMcoordinates region, double pixelSize)
		{
			_hexRows = 0;
			_hexCols = 0;
			_narrow = false;
			// A struct constructor must assign every field before it calls an instance method.
			SetDimensions(hexPixels, region, pixelSize);
		}
		public GridDimensions(uint rows, uint cols, bool narrow)
		{
			if (rows == 0 || cols == 0)
			{
				this._hexRows = 0;
				this._hexCols = 0;
			}
			else
			{
				this._hexRows = rows;
				this._hexCols = cols;
			}

			this._narrow = narrow;
		}

		public void SetDimensions(HexDimensions hexPixels, UTMcoordinates region, double pixelSize)
		{
			double width = region.DistanceEW / pixelSize;
			double height = region.DistanceNS / pixelSize;
			double hpWidth = hexPixels.Width;
			double hpEdge = hexPixels.Edge;

			// Check for insufficient horizontal or vertical area to contain a single hexagon.
			if (Qualified.LThan(hpWidth, width) || Qualified.LThan(2 * hpEdge, height))
			{
				_hexCols = 0;
				_hexRows = 0;
				_narrow = false;
				return;
			}

			_hexCols = (uint)Qualified.Floor(width / hpWidth);
			// Rows are the height less half an edge, divided by 1.5 edges: edge 10 and height 50
			// give 45/15 = 3.
			double notTallRatio = (height - hpEdge * 0.5) / (1.5 * hpEdge);
			_hexRows = (uint)Qualified.Floor(notTallRatio);
			double roundedWidth = (_hexCols + 0.5) * hpWidth;
			// Width 110 with hex width 20 gives 5 columns and a rounded width of 110.
			_narrow = !Qualified.LTEqual(width, roundedWidth);	// if (width-round_width) < (delta_tolerance) then considered equal).
		}
		public string AsString()
		{
			StringBuilder sb = new StringBuilder("GridDimensions:");
			sb.AppendFormat(" HexColumns={0}", HexColumns);
			sb.AppendFormat(" HexRows={0}", HexRows);
			sb.AppendFormat(" Narrow={0}", Narrow);
			sb.AppendFormat(" HexCount={0}", HexCount);
			return sb.ToString();
		}
	}
}
