/*
 * Draws the barrier edges of the hexagons visible in a rectangle of a hex grid onto an
 * IViewerGraphics surface. DrawBarriers walks the covered rows and columns, gets each hexagon's
 * corner points from the shared HexToPixelsConverter, and hands them to DrawHexagonBarrierEdges.
 * That method colours each barrier edge by comparing its category with the requested one. Colours
 * start from static defaults copied in the constructor and can be changed through the properties.
 * If Barriers has not been set, nothing is drawn.
 */
using System.Drawing;
using HexSimDomain;

namespace SpatialGraphics
{
    public class EdgeGraphics
    {
        // Handles all of Hexagon graphics drawing, but not HexGridInMemory

        // Data
        private HexToPixelsConverter _pixels;
        private readonly static  Color _defColor = Color.FromArgb(200, 200, 200);
        private readonly static Color _defBarColor = Color.Blue;
        private readonly static Color _defBarColor2 = Color.Cyan;
        private readonly static Color _defOtherBarColor = Color.Black;
        private readonly static Color _defOtherBarColor2 = Color.White;

        private readonly static Color _defConfBarColor = Color.Magenta;
        private readonly static Color _defConfBarColor2 = Color.Magenta;
        /// <summary>
        /// Per-instance colours used when drawing. The constructor sets them from the static
        /// defaults and the public properties can replace them.
        /// </summary>
        private Color _barColor;
        private Color _otherBarColor;
        private Color _confBarColor;
        private Color _barColor2;
        private Color _otherBarColor2;
        private Color _confBarColor2;

        private EdgeBarriers _barriers;
        private enum RotateDirection
        { Clockwise, CounterClockwise };


        // props
        // value of barrier will be -1 if undefined
        public EdgeBarriers Barriers
        {
            get { return _barriers; }
            set { _barriers = value; }
        }
        /// <summary>
        /// Each instance colour property has a matching static Default property that reports the
        /// value the constructor started from.
        /// </summary>
        public Color BarrierColor { get { return _barColor; } set { _barColor = value; } }
        public Color BarrierColor2 { get { return _barColor2; } set { _barColor2 = value; } }
        public Color OtherBarrierColor { get { return _otherBarColor; } set { _otherBarColor = value; } }
        public Color OtherBarrierColor2 { get { return _otherBarColor2; } set { _otherBarColor2 = value; } }
        public Color ConflictingBarrierColor { get { return _confBarColor; } set { _confBarColor = value; } }
        public Color ConflictingBarrierColor2 { get { return _confBarColor2; } set { _confBarColor2 = value; } }
        public static Color DefaultBarrierColor { get { return _defBarColor; } }
        public static Color DefaultBarrierColor2 { get { return _defBarColor2; } }
        public static Color DefaultOtherBarrierColor { get { return _defOtherBarColor; } }
        public static Color DefaultOtherBarrierColor2 { get { return _defOtherBarColor2; } }
        public static Color DefaultConfBarrierColor { get { return _defConfBarColor; } }
        public static Color DefaultConfBarrierColor2 { get { return _defConfBarColor2; } }

        // constructor
        public EdgeGraphics(HexToPixelsConverter coreGr)
        {
            _pixels = coreGr;
            _barColor = _defBarColor;
            _barColor2 = _defBarColor2;
            _otherBarColor = _defOtherBarColor;
            _otherBarColor2 = _defOtherBarColor2;
            _confBarColor = _defConfBarColor;
            _confBarColor2 = _defConfBarColor2;
        }

        #region Methods - drawing
        /// <summary>
        /// The X and Y of area are used as the starting hex column and row, not as pixels. The
        /// number of rows and columns drawn comes from SizeRowColumns.
        /// </summary>
        public void DrawBarriers(IViewerGraphics g, Rectangle area, sbyte category, GridGeometry grid)
        {
            if (_barriers == null) return;

            int hexRow0 = area.Y;
            int hexCol0 = area.X;
            Size rowsCols = _pixels.SizeRowColumns(area, grid.HexRows, grid.HexColumns);
            // On a narrow grid whose visible span reaches past the last column, inset rows draw
            // one column fewer. For example, hexCol0 5, Width 10 and HexColumns 15 give 15 > 14,
            // so inset rows draw 9 hexagons.
            bool narrow = grid.Narrow && (hexCol0 + rowsCols.Width > grid.HexColumns - 1);

            for (int rowNdx = 0; rowNdx < rowsCols.Height; rowNdx++)
            {
                int hexRow = hexRow0 + rowNdx;
                int colCnt = rowsCols.Width;
                bool odd = GridGeometry.IsInsetRow(hexRow);
                if (narrow)
                    if (odd) colCnt--;

                for (int colNdx = 0; colNdx < colCnt; colNdx++)
                {
                    int hexCol = hexCol0 + colNdx;
                    // Pixel placement uses the view-relative row and column, while the hex index
                    // below uses the absolute grid row and column.
                    Point ulc = _pixels.GetUlcPixelCoords(rowNdx, colNdx, odd);
                    Point[] pts = _pixels.GetHexagonPoints(ulc.X, ulc.Y, 2);

                    uint hexId = grid.GetIndex((uint)hexRow, (uint)hexCol);

                    // DrawHexagon
                    DrawHexagonBarrierEdges(g, hexId, pts, category);
                }
            }
        }

        /// <summary>
        /// Looks at one edge per corner point and draws only the edges that the barriers report as
        /// barriers.
        /// </summary>
        private void DrawHexagonBarrierEdges(IViewerGraphics g, uint hexId, Point[] pts, sbyte category)
        {
            for (uint edgeNdx = 0; edgeNdx < pts.Length; edgeNdx++)
            {
                if (_barriers.IsBarrier(hexId, edgeNdx))
                {
                    // Edge n runs between points n+1 and n+2, wrapping modulo EDGES; if EDGES is
                    // 6, edge 5 joins points 0 and 1.
                    uint pt0Ndx = (edgeNdx + 1) % GridGeometry.EDGES;
                    uint pt1Ndx = (edgeNdx + 2) % GridGeometry.EDGES;
                    Color barColor;
                    // An exact category match gives the primary colour and category+1 the
                    // secondary; the sbyte cast makes 127+1 wrap to -128. Negative categories use
                    // the conflict colours, odd or even by C# remainder, where -3 % 2 is -1. Other
                    // positive odd and even categories use the other colours. With category 2,
                    // edge categories 3, 5 and -2 give BarrierColor2, OtherBarrierColor and
                    // ConflictingBarrierColor2.
                    if (_barriers.Category(hexId, edgeNdx) == category)
                        barColor = _barColor;
                    else if (_barriers.Category(hexId, edgeNdx) == (sbyte)(category + 1))
                        barColor = _barColor2;
                    else if (_barriers.Category(hexId, edgeNdx) < 0 && _barriers.Category(hexId, edgeNdx) % 2 == -1)
                        barColor = _confBarColor;
                    else if (_barriers.Category(hexId, edgeNdx) < 0)
                        barColor = _confBarColor2;
                    else if (_barriers.Category(hexId, edgeNdx) % 2 == 1)
                        barColor = _otherBarColor;
                    else
                        barColor = _otherBarColor2;

                    g.DrawLine(barColor, pts[pt0Ndx].X, pts[pt0Ndx].Y, pts[pt1Ndx].X, pts[pt1Ndx].Y, 2.0f);
                }
            }
        }

        /// <summary>
        /// Draws s in black inside a box HexWidth wide and HexHeight high whose top-left corner is
        /// (x, y).
        /// </summary>
        private void DrawHexagonText(IViewerGraphics g,
                        int x, int y, string s, Font font, StringFormat format)
        {
            // Given as top left point, text size of hex edge
            Rectangle rect = new Rectangle(x, y, _pixels.HexWidth, _pixels.HexEdge);
            g.DrawString(s, x, y, _pixels.HexWidth, _pixels.HexHeight, font, Color.Black, format);
        }

        #endregion
    }
}
