/*
 * Writes a hexagon grid as an indexed-color BMP file, with one palette index per hexagon taken
 * from a SpatialDataAndColor. Write first sizes the image from the grid geometry and the hexagon
 * width, then loads the palette. It then writes the header, color map and pixel rows, in that
 * order, to one stream. Pixel rows are built in a buffer one hexagon tall that is reused for every
 * hexagon row and drawn by a width-specific HexagonTemplate, so buffer memory does not grow with
 * the number of rows.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

namespace HexSimDomain
{
	public class BmpSpatialData : BmpData
	{
		/// <summary>
		/// Grid size and layout copied from the GridGeometry at construction; when _narrow is set,
		/// odd rows hold one hexagon fewer and the image gets no extra half-hexagon of width.
		/// </summary>
		private uint _hexRows;
		private uint _hexCols;
		private bool _narrow;
		/// <summary>
		/// Set by ConfigureImageData from the hexagon width: the hexagon height in pixels, and the
		/// vertical step between the tops of successive hexagon rows.
		/// </summary>
		private int _hexHeight;
		private int _hexIncrement;

		#region Ctors

		public BmpSpatialData( GridGeometry grid )
		{
			_hexRows		= grid.HexRows;
			_hexCols	= grid.HexColumns;
			_narrow		= grid.Narrow;
		}

		#endregion

		public MethodResult Write( string fullName, int hexWidth, SpatialDataAndColor sdColor )
		{
			MethodResult result = new MethodResult( true );
			BinaryWriter bWtr = null;

			try
			{
				ConfigureImageData( hexWidth );
				ConfigureColorData( sdColor );

				// 54 header bytes plus 4 bytes per palette entry plus pixel bytes; both Configure
				// calls must run first because they set _mapLength and _imgLength.
				_fileSize = 54 + 4 * _mapLength + _imgLength;

				bWtr = new BinaryWriter( File.Create( fullName ) );
				result = WriteHeader( bWtr );
				result.AND( WriteColorMap( bWtr ) );
				// The sections are written back to back, so header, map and pixels must stay in
				// this order; AND merges each step's status and text into one result.
				result.AND( WriteImageDataByRow( bWtr, hexWidth, sdColor) );
			}
			catch ( Exception exc )
			{
				result.Status = false;
				result.Text += "\nException occurred during file write:\n" + exc.ToString();
			}
			finally
			{
				// Closes the file on success and failure alike; a file already created stays on
				// disk even when writing failed.
				if ( bWtr != null )
					bWtr.Close();
			}

			if ( !(bool)result )
				result.Text = "Cannnot write data to file \"" + fullName + "\".\n" + result.Text;
			return result;
		}


		private MethodResult WriteHeader(BinaryWriter bWtr)
		{
			Rectangle rect = new Rectangle( 0, 0, _width, _height );
			return WriteHeader( bWtr, rect );
		}

		private MethodResult WriteImageDataByRow(BinaryWriter bWtr, int hexWidth, SpatialDataAndColor sdColor)
		{
			MethodResult result = new MethodResult(true);
			try
			{
				HexagonTemplate hexTemplate = GetHexagonTemplate( (uint)hexWidth );
				hexTemplate.BytesPerLine = Convert.ToUInt32(PixelDataStride);
				hexTemplate.SetImageBuffer( _pixelData );

				// After each row only the first _hexIncrement lines of the buffer are final; the
				// remaining lines are overlapped by the next row up and carry over.
				int hexBandPixelCount = PixelDataStride * _hexIncrement;
				int remainder = _pixelData.Length - hexBandPixelCount;


				// BMP stores pixel lines bottom-up, so hexagon rows are drawn from the last row
				// back to row zero.
				for ( int row = Convert.ToInt32( _hexRows ) - 1; row >= 0; row-- )
				{
					// Moves the carried-over lines to the front of the buffer and blanks the freed
					// tail before drawing; on the first pass this only shifts an empty buffer.
					Array.Copy( _pixelData, hexBandPixelCount, _pixelData, 0, remainder );
					Array.Clear( _pixelData, remainder, hexBandPixelCount );

					KeyValuePair<uint, uint> bounds = FirstAndLastHexagons( Convert.ToUInt32( row ) );
					uint firstHex = bounds.Key;
					uint lastHex = bounds.Value;
					// Odd rows start half a hexagon to the right, e.g. 6 pixels for width 12.
					uint hexIdx = row % 2 != 0 ? Convert.ToUInt32( hexWidth / 2 ) : 0;
					for ( uint hex = firstHex; hex <= lastHex; hex++ )
					{
						sdColor.GetValue( hex );
						byte idx = (byte)sdColor.GetColorIndex( hex );
						hexTemplate.DrawHexagon( idx, hexIdx );
						hexIdx = hexIdx + Convert.ToUInt32( hexWidth );
					}
					bWtr.Write( _pixelData, 0, hexBandPixelCount );
				}

				// Flushes the lines still in the buffer after row zero, so the total written
				// matches _imgLength.
				bWtr.Write( _pixelData, hexBandPixelCount, remainder );
			}
			catch (Exception exc)
			{
				result.Status = false;
				result.Text = "An exception occurred: " + exc.ToString();
			}

			return result;
		}

		private void ConfigureImageData(int hexWidth)
		{
			int rows = Convert.ToInt32( _hexRows );
			int cols = Convert.ToInt32( _hexCols );
			// Height is 2w/√3 rounded to the nearest pixel, e.g. width 12 gives 13.86, which
			// becomes 14.
			double hexHeight = Math.Floor( ( 2 * hexWidth ) / Math.Sqrt( 3 ) + 0.5 );
			_hexHeight = Convert.ToInt32( hexHeight );

			_width = cols * hexWidth;
			if ( !_narrow )
				_width = _width + hexWidth / 2;

			int _hexHeightDelta = _hexHeight / 2;
			// Keeps the part below the delta even so that halving it is exact. Width 12: delta 7
			// leaves 7, so delta drops to 6, the step becomes 6+4=10 and the image height
			// rows*10+4. Width 2 gives height 2 and delta 1, so delta is raised to 2 instead.
			if ( ( _hexHeight - _hexHeightDelta ) % 2 != 0 )
			{
				if ( _hexHeightDelta == 1 )
					_hexHeightDelta++;
				else
					_hexHeightDelta--;
			}
			_hexIncrement = _hexHeightDelta + (_hexHeight - _hexHeightDelta) / 2;

			_height = rows * _hexIncrement + (_hexHeight - _hexHeightDelta) / 2;
			// The buffer spans exactly one hexagon's height in lines.
			_pixelData = new byte[_hexHeight * PixelDataStride];

			_imgLength = _height * PixelDataStride;
		}

		private void ConfigureColorData(SpatialDataAndColor sdColor)
		{
			_colors = sdColor.GetColorMap();
			_mapLength = _colors.Length;
		}

		public HexagonTemplate GetHexagonTemplate( uint hexWidth )
		{
			// Only widths 2, 4, 6 and 12 have a template; any other width throws, and Write turns
			// that into a failed result.
			if (hexWidth == 2)
				return new HexagonTemplate2();
			if ( hexWidth == 4 )
				return new HexagonTemplate4();
			if ( hexWidth == 6 )
				return new HexagonTemplate6();
			if ( hexWidth == 12 )
				return new HexagonTemplate12();

			string message = string.Format( "Unsupported hexagon width: {0}", hexWidth );
			throw new HexSimException(message);
		}

		// row zero based
		private KeyValuePair<uint, uint> FirstAndLastHexagons( uint row )
		{
			// Hexagon numbers are 1-based and run row by row; a pair of rows holds 2*cols
			// hexagons, one fewer when narrow. Example with 5 columns, narrow, row 3: pair size 9,
			// first = 9+1+5 = 15, the row holds 4, last = 18.
			uint hexesPerPair = _hexCols + _hexCols - (uint)(_narrow ? 1 : 0 );
			bool oddRow = row % 2 != 0;
			uint hexesInRow = _narrow && oddRow != false ? _hexCols - 1 : _hexCols;
			uint firstHex = ((row / 2) * hexesPerPair) + 1;
			if ( oddRow ) firstHex = firstHex + _hexCols;
			uint lastHex = firstHex + hexesInRow - 1;
			return new KeyValuePair<uint,uint>( firstHex, lastHex );
		}


		/// <summary>
		/// Private members with empty bodies; Displayable always returns false.
		/// </summary>
		private bool Displayable {
			get { return false; }
		}

		private void Load(string fullName) {}
		private void Write(string fullName, Rectangle area) {}
	
		private void GenerateBitmap() {}
		private void GenerateBitmap( int scale, Rectangle area ) { }
		private void GenerateBitmap( int scale) { }
	
		private void CanDisplay(float wScale, float hScale) {}

	}
}
