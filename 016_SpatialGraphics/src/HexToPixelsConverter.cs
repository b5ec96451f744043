/*
 * Turns hexagon grid positions into pixel points, bitmap sizes and vertex lists, reading every
 * shape metric from one HexagonGraphics built with width 24. A hexagon index becomes a column and
 * row through GridGeometry.GetColumnRow. Rows then step down the image, and inset rows shift right
 * by HexHalfWidth. The sizing helpers cut a requested rectangle of rows and columns so it stays
 * inside the grid.
 */
using System;
using System.Drawing;
using HexSimDomain;

namespace SpatialGraphics
{
    public class HexToPixelsConverter
    {
        protected HexagonGraphics _hex;
        public int HexWidth { get { return _hex.Width; } set { _hex.Width=value; } }
        public int HexHalfWidth { get { return _hex.HalfWidth; }  }
        public int TriangleHgt { get { return _hex.TriangleHgt; } }
        public int HexEdge { get { return _hex.EdgeLength; } }
        public int HexHeight3Qtr { get { return _hex.Height3Qtr; } }
        public int HexHeight { get { return _hex.Height; } }

        public HexToPixelsConverter()
        {
            _hex = new HexagonGraphics(24);
        }
        public Point[] GetHexagonPoints(int x, int y) 
        {
            return _hex.GetHexagonPoints(x, y);
        }

        public Point[] GetHexagonPoints(int x, int y, int inset) 
        {
            return _hex.GetHexagonPoints(x, y, inset);
        }

        public PointF TransformedCoordinates(Point columnRow, int unitX, int unitY)
        {
            return _hex.TransformedCoordinates(columnRow, unitX, unitY);
        }


        /// <summary>
        /// Places the hexagon relative to the upper-left row ulcRow and column ulcCol, plus a pixel
        /// offset. For example, a hexagon 2 rows down and 3 columns across gets yOffset
        /// 2*HexHeight3Qtr+offset.Y and xOffset 3*HexWidth+offset.X, and gains HexHalfWidth more if
        /// its row is inset.
        /// </summary>
        public Point[] HexagonVertices(int ulcRow, int ulcCol, uint hexagon, uint columns, bool narrow, Point offset)
        {
            Point columnRow = GridGeometry.GetColumnRow(hexagon, columns,narrow);
            int yOffset = (columnRow.Y-ulcRow) * HexHeight3Qtr + offset.Y;
            int xOffset = (columnRow.X-ulcCol) * HexWidth + offset.X;
            if (GridGeometry.IsInsetRow(columnRow.Y))
            {
                xOffset += HexHalfWidth;
            }
            // TriangleHgt is added to y before the vertices are made, the same term
            // GetUlcPixelCoords adds to each row.
            return _hex.GetHexagonPoints(xOffset, yOffset + TriangleHgt);
        }

        /// <summary>
        /// Rows overlap, so the height is rows times HexHeight3Qtr plus one TriangleHgt and one
        /// pixel. Unless narrow is set, the width gets HexHalfWidth more for the shifted inset
        /// rows.
        /// </summary>
        public Size SizeBitmap(Size hexagons, bool narrow)
        {
            int hgt = hexagons.Height * HexHeight3Qtr + TriangleHgt + 1;
            int wth = hexagons.Width * HexWidth + 1;
            if(!narrow)
            {
                wth += HexHalfWidth;
            }
            return new Size(wth, hgt);
        }

        /// <summary>
        /// The result counts hexagons, not pixels: Width is columns and Height is rows, each cut so
        /// the area does not run past the grid.
        /// </summary>
        public Size SizeRowColumns(Rectangle area, uint rows, uint columns)
        {
            return new Size(GetDrawCols(area, columns), GetDrawRows(area, rows));
        }


        public Point GetUlcPixelCoords(Point columnRow)
        {
            int row = columnRow.Y;
            int col = columnRow.X;
            bool insetRow = GridGeometry.IsInsetRow(row);
            return GetUlcPixelCoords(row, col, insetRow);
        
        }

        public Point GetUlcPixelCoords(int row, int col, bool insetRow) 
        {
            // Each row moves down by HexEdge + TriangleHgt, so row 2 starts at y =
            // 2*(HexEdge+TriangleHgt)+TriangleHgt.
            int hgt = row * (HexEdge + TriangleHgt) + TriangleHgt;
            int width = col * HexWidth;
            if (insetRow)
            {
                width += HexHalfWidth;
            }
            return new Point(width,hgt);
        }

        public Point TransPt(Point ulcPt, uint hexagon, uint columns, bool narrow)
        {
            // The result is the hexagon centre offset from ulcPt.
            Point hexCtrPt = GetCtrPixelCoords((GridGeometry.GetColumnRow(hexagon, columns, narrow)));
            return new Point(hexCtrPt.X - ulcPt.X,hexCtrPt.Y - ulcPt.Y);
        }

        /// <summary>
        /// The test uses the pixel centre (x+0.5, y+0.5). With x = 0 the divisor is 0.5, so the
        /// slope stays finite.
        /// </summary>
        public bool ExceedsHexSlope(int x, int y)
        {
            double slope = (((double)(y)) + 0.5) / ((double)(x) + 0.5);
            return slope > _hex.Slope;
        }

        /// <summary>
        /// Measures from the pixel centre to HexCenter. If the two X values are equal, the double
        /// division gives infinity or NaN rather than throwing.
        /// </summary>
        public double AbsSlopeToHexCenter(int x, int y)
        {
            PointF hexCtr = _hex.HexCenter;
            return Math.Abs((((double)(y)) + 0.5-hexCtr.Y) / ((double)(x) + 0.5-hexCtr.X));
        }

        /// <summary>
        /// Cuts area.Height to the rows left below area.Y, so rows = 10, Y = 7 and Height = 5 gives
        /// 3. There is no lower bound, so a Y past the grid gives a negative count.
        /// </summary>
        private int GetDrawRows(Rectangle area, uint rows)
        {
            int row = area.Y;
            int height = area.Height;
            if(height > ((int)rows - row))
            {
                height = (int)rows - row;
            }
            return height;        
        
        }

        /// <summary>
        /// Same cut as GetDrawRows, applied to area.Width against the columns left after area.X.
        /// </summary>
        private int GetDrawCols(Rectangle area, uint columns)
        {
            int col = area.X;
            int width = area.Width;
            if (width > ((int)columns - col))
            {
                width = (int)columns - col;
            }
            return width;
        }


        /// <summary>
        /// TransPt uses this as the hexagon centre: the upper-left point moved right by
        /// HexHalfWidth and down by TriangleHgt.
        /// </summary>
        private Point GetCtrPixelCoords(Point columnRow)
        {
            Point pt = GetUlcPixelCoords(columnRow);
            pt.X += HexHalfWidth;
            pt.Y += TriangleHgt;
            return pt;
        }
    }
}
