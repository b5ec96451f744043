using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using HexSimDomain;

namespace SpatialGraphics
{
    /// <summary>
    /// Owns the overview bitmap and the control's paint and mouse handlers, and hands most display
    /// state to a SqrGridGraphics. Until InitDisplay runs, every setter that forwards to it is
    /// silently ignored and getters return false or null.
    /// </summary>
    public class NavGraphics : IDisposable
    {
        // data
        private readonly Size _fitSize = new Size(300, 300);

        private NavViewCtrl _ctrl;
        private SqrGridGraphics _sgg;
        private Bitmap _bmp;
        private bool _showBarriers;

        /// <summary>
        /// Zero means no hexagon is selected: nothing is highlighted and the mouse handler never
        /// stores zero.
        /// </summary>
        private uint _curHexId;

        // misc properties
        public SortedList<uint, Color> ColorList { set { if (_sgg != null) _sgg.ColorList = value; } }
        public IColorMap ColorMap { set { if (_sgg != null) _sgg.ColorMap = value; } }
        public SortedList<uint, uint> GroupList { set { if (_sgg != null) _sgg.GroupList = value; } }
        public uint CurrentHexId
        {
            get { return _curHexId; }
            set { _curHexId = value;}
        }
        public bool ShowExclusion
        {
            get { return (_sgg == null) ? false : _sgg.ShowExclusion; }
            set { if (_sgg != null) _sgg.ShowExclusion = value; }
        }
        public bool ShowHabitat
        {
            get { return (_sgg == null) ? false : _sgg.ShowHabitat; }
            set { if (_sgg != null) _sgg.ShowHabitat = value; }
        }
        public NavViewCtrl NVC { get { return _ctrl; } }
        public EdgeBarriers Barriers
        {
            get { if ((_sgg != null) && (_sgg.Barriers != null)) return _sgg.Barriers; return null; }
            set { if (_sgg != null) _sgg.Barriers = value; }
        }
        public StreamNetwork Network
        {
            get { if ((_sgg != null) && (_sgg.Network != null)) return _sgg.Network; return null; }
            set { if (_sgg != null) _sgg.Network = value; }
        }
        public bool ShowBarriers
        {
            get { return _showBarriers; }
            set { _showBarriers = value; }
        }

        /// <summary>
        /// Handlers are attached at once, but painting draws nothing until InitDisplay creates the
        /// square-grid graphics.
        /// </summary>
        public NavGraphics(NavViewCtrl ctrl)
        {
            _ctrl = ctrl;
            WireEvents();
        }

        public void Dispose()
        {
            if (_bmp != null) _bmp.Dispose();
            // Removing handlers with new delegate instances works because delegate equality
            // compares target and method.
            UnwireEvents();
        }

        public void WireEvents()
        {
            _ctrl.Paint += new PaintEventHandler(_ctrl_Paint);
            _ctrl.MouseDown += new MouseEventHandler(_ctrl_MouseDown);
            _ctrl.MouseUp += new MouseEventHandler(_ctrl_MouseUp);
        }

        public void UnwireEvents()
        {
            _ctrl.Paint -= new PaintEventHandler(_ctrl_Paint);
            _ctrl.MouseDown -= new MouseEventHandler(_ctrl_MouseDown);
            _ctrl.MouseUp -= new MouseEventHandler(_ctrl_MouseUp);
        }

        /// <summary>
        /// Order matters: the bitmap must exist before the client size is set from it. The extra 2
        /// pixels leave a 1-pixel border on each side for the outline drawn in Paint.
        /// </summary>
        public void InitDisplay(uint hexagon, GridGeometry grid)
        {
            _sgg = new SqrGridGraphics(_fitSize, grid);
            // Forced, because the control may still be hidden at this point and UpdateBitmap
            // otherwise skips hidden controls.
            UpdateBitmap(true);
            _ctrl.ClientSize = new Size(_bmp.Width + 2, _bmp.Height + 2);
            this.CurrentHexId = hexagon;
        }

        public void SetHabitatData(SpatialDataAndColor hmcAllocator)
        {
            if (_sgg != null) _sgg.SetHabitatData(hmcAllocator);
        }

        public void ClearHabitatData()
        {
            if (_sgg != null) _sgg.ClearHabitatData();
        }

        public void SpecializeHexagonColor(uint hexagon, byte colorIndex)
        {
            if (_sgg != null) _sgg.SpecializeHexagonColor(hexagon, colorIndex);
        }

        public void Refresh()
        {
            // Hidden or disabled views are not repainted, so toggling them off costs no redraw.
            if (_ctrl.Visible && _ctrl.Enabled) _ctrl.Refresh();
        }

        public void ToggleNavView()
        {
            _ctrl.Enabled = !_ctrl.Enabled;
            // Visibility follows the enabled state, so each toggle shows or hides and enables or
            // disables the view together.
            _ctrl.Visible = _ctrl.Enabled;
        }

        // Private methods

        private void UpdateBitmap(bool forceRefresh)
        {
            if (_sgg == null) return;

            // The bitmap is rebuilt on every visible paint so that changes to colours, habitat,
            // streams or barriers show without an explicit rebuild call.
            if (_ctrl.Visible || forceRefresh)
            {
                // The old bitmap is disposed before it is replaced so GDI handles are not leaked
                // on each repaint.
                if (_bmp != null) _bmp.Dispose();
                _bmp = _sgg.GenerateBitmap(_showBarriers);
            }
        }

        public void UpdateBitmap()
        {
            UpdateBitmap(false);
        }

        public void DrawBitmap(Graphics g)
        {
            if (_bmp != null) g.DrawImage(_bmp, 1, 1);
        }

        // Return 0 if failed
        public uint GetHexId(Point rawPt)
        {
            uint hexId = 0;
            if (_sgg != null)
            {
                // Undoes the 1-pixel border offset used when drawing, so client coordinates become
                // bitmap coordinates.
                Point pt = rawPt;
                pt.X -= 1;
                pt.Y -= 1;
                hexId = _sgg.GetSqrIndex(pt);
            }
            return hexId;
        }

        public void HighlightHexagon(Graphics g, uint shapeId)
        {
            if (_sgg == null) return;

            Point ptUlc = _sgg.GetUlcPixelCoords(shapeId);
            // Adds the same 1-pixel border offset used in DrawImage so the marker lines up with
            // the drawn square.
            ptUlc.X += 1;
            ptUlc.Y += 1;
            Rectangle rect = new Rectangle(ptUlc, _sgg.SqrSize);
            g.FillRectangle(Brushes.Black, rect);
            int yHexCtr = ptUlc.Y + _sgg.SqrHeight / 2;
            int xHexCtr = ptUlc.X + _sgg.SqrWidth / 2;
            DrawCross(g, new Point(xHexCtr, yHexCtr));
        }

        private void DrawCross(Graphics g, Point ipt)
        {
            // A wide black line with a thin white line on top stays visible on both light and dark
            // squares.
            System.Drawing.Pen pen = new Pen(Brushes.Black, 3.0f);
            // These lines run the full height and width of the control, so the crosshair extends
            // beyond the square.
            Point ptLeft = new Point(ipt.X, 0);
            Point ptRight = new Point(ipt.X, _ctrl.ClientSize.Height);
            Point ptTop = new Point(0, ipt.Y);
            Point ptBottom = new Point(_ctrl.ClientSize.Width, ipt.Y);
            g.DrawLine(pen, ptLeft, ptRight);
            g.DrawLine(pen, ptTop, ptBottom);
            g.DrawLine(Pens.White, ptLeft, ptRight);
            g.DrawLine(Pens.White, ptTop, ptBottom);
            pen.Dispose();
        }

        private void _ctrl_Paint(object sender, PaintEventArgs e)
        {
            // Outline the perimeter
            e.Graphics.DrawRectangle(Pens.Black, 0, 0, _ctrl.ClientSize.Width - 1, _ctrl.ClientSize.Height - 1);

            UpdateBitmap();
            if (_bmp != null) e.Graphics.DrawImage(_bmp, 1, 1);

            // The highlight is drawn last so it sits on top of the bitmap.
            if (this.CurrentHexId > 0) HighlightHexagon(e.Graphics, this.CurrentHexId);
        }

        private void _ctrl_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:

                    uint tmpHexId = this.GetHexId(e.Location);
                    // GetSqrIndex clamps points to the grid, but a result of zero is still treated
                    // as a miss and keeps the previous selection.
                    if (tmpHexId != 0) this.CurrentHexId = tmpHexId;
                    break;

                case MouseButtons.Right:

                    break;
            }
        }

        private void _ctrl_MouseUp(object sender, MouseEventArgs e)
        {
            // Repaints on release, so a new selection made on mouse-down appears once the button
            // comes up.
            _ctrl.Invalidate();
        }
    }

    // index is linear
    public class SqrGridGraphics
    {
        // Overlay a square grid on the hexagon grid
        // Use sqr rotated by approx 30 deg to approximate hexagons in display

        // Data
        private Size _sqr; // pixels, size of sqare in bitmap
        /// <summary>
        /// Each drawn square stands for a _scale x _scale block of hexagons; only the top-left
        /// hexagon of the block is sampled.
        /// </summary>
        private int _scale; // DRAFT, 1 is full resolution
        private GridGeometry _grid;
        private bool _showExclusion;
        private bool _showHabitat;
        private SpatialDataAndColor _hmcAllocator;

        private SortedList<uint, Color> _colorList;
        private IColorMap _colorMap;
        private SortedList<uint, uint> _groupList;
        private EdgeBarriers _barriers;

        private StreamNetwork _streamNetwork; // show if not null
        private int _colorCount = 0;
        private Dictionary<uint, uint> _reachBinColorMap;

        private int _widthCount = 0;
        private Dictionary<uint, uint> _reachBinWidthMap;

        #region PropertiesAndClassDefinitions
        // There are several modes
        // 1. In exclusion mode, 1st color index (hex grp 1) is excluded area
        // 2. Composite exclusion mode, 1st color index = neither,  2, 3, 4 are
        //    combinations
        // 3. In Code mode (eg critical habitat designations), 1st color bin = none, others
        //    are critical designations
        // 4. Box 3, but also Habitat overlay mode, use to toggle off/on color display

        public SortedList<uint, Color> ColorList
        {
            get { return _colorList; }
            set { _colorList = value; }
        }
        public IColorMap ColorMap
        {
            get { return _colorMap; }
            set { _colorMap = value; }
        }
        public Color DefColor
        {
            set { _defColor = value; }
        }
        public int ColorCount
        {
            set { _colorCount = value; }
        }
        public Dictionary<uint, uint> StreamNetworkColorBins
        {
            get { return _reachBinColorMap; }
            set { _reachBinColorMap = value; }
        }
        public int WidthCount
        {
            set { _widthCount = value; }
        }
        public Dictionary<uint, uint> StreamNetworkWidthBins
        {
            get { return _reachBinWidthMap; }
            set { _reachBinWidthMap = value; }
        }
        public SortedList<uint, uint> GroupList
        {
            get { return _groupList; }
            set { _groupList = value; }
        }
        public bool ShowExclusion
        {
            get { return _showExclusion; }
            set { _showExclusion = value; }
        }
        public bool ShowHabitat
        {
            // Habitat is only reported as shown when data is loaded, so GenerateBitmap can call
            // _hmcAllocator without a null check.
            get { return this.ScoresAvailable && _showHabitat; }
            set { _showHabitat = value; }
        }
        public bool ScoresAvailable
        {
            get { return (_hmcAllocator != null) && (_hmcAllocator.HasData); }
        }
        public uint Rows { get { return _grid.HexRows; } }
        public uint Columns { get { return _grid.HexColumns; } }
        public bool Narrow { get { return _grid.Narrow; } }
        public Size SqrSize { get { return _sqr; } }
        public int SqrHeight { get { return _sqr.Height; } }
        public int SqrWidth { get { return _sqr.Width; } }
        public EdgeBarriers Barriers
        {
            get { return _barriers; }
            set { _barriers = value; }
        }
        public StreamNetwork Network
        {
            get { return _streamNetwork; }
            set { _streamNetwork = value; }
        }

        #endregion

        #region Constructors
        public SqrGridGraphics(Size fitPixels, GridGeometry grid)
            : this(grid)
        {
            this.SetScaleToFit(fitPixels);
        }

        #endregion

        #region Public methods
        public SqrGridGraphics(GridGeometry grid)
        {
            _grid = grid;
            // Fixed at 2x2 pixels. SetScaleToFit changes only _scale, never the square size.
            _sqr = new Size(2, 2);
            _scale = 1;
            this.ColorList = new SortedList<uint, Color>();
            this.GroupList = new SortedList<uint, uint>();
            // critical habitat specific
            this.ShowHabitat = true;
            // stream network - support both coings and widths
            _reachBinColorMap = new Dictionary<uint, uint>();
            _reachBinWidthMap = new Dictionary<uint, uint>();
        }

        public void SetHabitatData(SpatialDataAndColor hmcAllocator)
        {
            _hmcAllocator = hmcAllocator;
        }

        public void ClearHabitatData()
        {
            _hmcAllocator = null;
        }

        // For gridded maps (as approximation of hexagonal grid), a square of pixels
        // will be generated for each set of Hexagons (5 rows x 8 columns of square pixels
        // will corresepond to a square of hexagons on a normal grid, but on a narrow
        // grid, the last column is ignored - 8 rows of square pixels correspond to
        // 4.5 rows of hexagons.  Pixels in excess or pixels that aren't covered by a square
        // of hexagons are handled by moving the last row and column only.
        //
        // Draft mode means that the hexagon squares are tooo big to give full resolution
        // of display.  Ie.g. a 10 x 10 square of hexagons might get represented as a
        // 2 x 2 square of color.
        public Bitmap GenerateBitmap(bool showBarriers)
        {
            // Figure out the dimensions of the bitmap
            int rows = Math.Max(1, (int)this.Rows / _scale);
            int cols = Math.Max(1, (int)this.Columns / _scale);

            int heightBmp = rows * this.SqrHeight;
            int widthBmp = cols * this.SqrWidth;
            // Regular grids need half a square more width because inset rows are shifted right; on
            // narrow grids inset rows drop their last column instead.
            if (!this.Narrow) widthBmp += this.SqrWidth / 2;

            Bitmap bmp = new Bitmap(widthBmp, heightBmp);

            // Draw each square, start with background color, then whether habitat is shown or not
            // (in which case we use the single color for that square
            using (Graphics g = Graphics.FromImage(bmp))
            {
                for (int row = 0; row < rows; row++)
                {
                    // The inset test uses the real grid row, so at scale 2 with rows 0, 2, 4 the
                    // offset follows the sampled hexagon rather than the bitmap row.
                    int gridRow = row * _scale; // Offset based on (1, 2, 3, or 4))?
                    bool inset = GridGeometry.IsInsetRow(gridRow);
                    int cols2 = cols;
                    if (this.Narrow) if (inset) cols2 -= 1;
                    for (int col = 0; col < cols2; col++)
                    {
                        // _scale determines whether the sqr area is sampled 1:1 (detailed), or
                        // represented by a top point
                        int gridCol = col * _scale;
                        int y0 = row * this.SqrHeight;
                        int x0 = col * this.SqrWidth;
                        if (inset) x0 += this.SqrWidth / 2;

                        uint index = _grid.GetIndex((uint)gridRow, (uint)gridCol);
                        uint colorIndex = this.GetColorIndex(index);
                        Color c = this.GetHexColor(colorIndex);

                        // Over-ride with habitat color if that's being shown
                        Color habitatColor = this.ShowHabitat ? _hmcAllocator.GetColor(index) :
                            c;

                        // Exclusion is applied after the habitat colour, so excluded hexagons
                        // (group 1) cover habitat.
                        if (this.ShowExclusion && colorIndex == 1) habitatColor = _exclusionColor;
                        this.DrawSqr(g, x0, y0, habitatColor);
                    }
                }
            }

            // over-lay the stream network if it has been supplied
            if (_streamNetwork != null) OverlayStreamNetwork(bmp, _streamNetwork);

            // over-lay the barriers if they have been supplied, and the view is on
            if (_barriers != null)
                if (showBarriers) OverlayBarriers(bmp, _barriers);

            return bmp;
        }

        public uint GetSqrIndex(Point rawPt)
        {
            // accomodate non-square grids
            int maxRow = Math.Max(0, (int)this.Rows / _scale - 1) * _scale;
            int maxCol = Math.Max(0, (int)this.Columns / _scale - 1) * _scale;
            int x = rawPt.X;
            // Integer division snaps the pixel to a square, and multiplying back by _scale gives
            // the sampled grid row. For example, y=7 with height 2 and scale 3 gives square 3,
            // which is grid row 9.
            int row = rawPt.Y / this.SqrHeight * _scale;
            if (GridGeometry.IsInsetRow(row))
            {
                // Inset rows are drawn half a square to the right, so the shift is removed before
                // the column is found.
                x -= this.SqrWidth / 2;
                // stop inset columns from going off the edge
                if (this.Narrow) maxCol -= _scale;
            }
            int col = x / this.SqrWidth * _scale;
            // Clamping keeps clicks on the border or beyond the last square inside the grid, so a
            // valid index is always returned.
            if (row < 0) row = 0;
            if (row > maxRow) row = maxRow;
            if (col < 0) col = 0;
            if (col > maxCol) col = maxCol;

            return _grid.GetIndex((uint)row, (uint)col);
        }

        public Point GetUlcPixelCoords(uint index)
        {
            Point rowCol = _grid.GetColumnRow(index);
            // Dividing and multiplying by the scale maps any hexagon to the square of the block
            // that contains it.
            int y = rowCol.Y / _scale * SqrHeight;
            int x = (rowCol.X / _scale) * SqrWidth;
            if (GridGeometry.IsInsetRow(rowCol.Y / _scale * _scale)) x += this.SqrWidth / 2; // row starts half a hex to right of edge
            return new Point(x, y);
        }

        public void SpecializeHexagonColor(uint hexagon, byte colorIndex)
        {
            // Adds or replaces the entry, so a later call for the same hexagon wins.
            _groupList[hexagon] = colorIndex;
        }
        #endregion
        #region Private methods

        private void SetScaleToFit(Size fitPixels)
        {
            // Adjust scale to make number of pixels not too much higher than size indicated by
            // fitPixels.  Preserve aspect of hexagons.
            double heightPixels = fitPixels.Height;
            double widthPixels = fitPixels.Width;
            double heightPx = (double)Rows * this.SqrHeight;
            double widthPx = (double)Columns * this.SqrWidth;

            if (!Narrow) widthPx += this.SqrWidth / 2.0;
            // A dimension that already fits gets scale 1. Otherwise the ratio is rounded up, and
            // the larger of the two is used so both dimensions fit. For example, 1000 rows x 2 px
            // = 2000 px against 300 gives 6.67, rounded up to 7.
            double rowScale = heightPx > heightPixels ? heightPx / heightPixels : 1;
            double colScale = widthPx > widthPixels ? widthPx / widthPixels : 1;
            _scale = (int)Math.Ceiling(rowScale < colScale ? colScale : rowScale);
        }

        private uint GetColorIndex(uint hexId)
        {
            if (_groupList.ContainsKey(hexId))
                return _groupList[hexId];
            else
                return 0;
        }

        private Color GetHexColor(uint colorIndex)
        {
            // Index 0 means the hexagon has no group and gets the default grey.
            if (colorIndex == 0)
                return _defColor;
            else
            {
                if (_colorMap != null && _colorMap.HasColor((int)colorIndex))
                    return _colorMap.GetColor((int)colorIndex);
                else
                    return _defColor;
            }
        }

        private Color GetGroupColor(uint hexId)
        {
            // Handle the case where not hexId not present as well as color codes not available
            Color c = _defColor;
            if (_groupList.ContainsKey(hexId))
            {
                uint groupId = _groupList[hexId]; // Ordering makes sure inserts at correct point
                if (groupId == 1) c = this.ShowExclusion ? _exclusionColor : _defColor;
                else
                {
                    if (_colorMap.HasColor((int)groupId)) c = _colorMap.GetColor((int)groupId);
                }
            }
            return c;
        }

        private void OverlayBarriers(Bitmap srcBmp, EdgeBarriers barriers)
        {
            // This must match the bitmap sizing in GenerateBitmap, or the size check below skips
            // all barriers.
            int rows = Math.Max(1, (int)Rows / _scale);
            int cols = Math.Max(1, (int)Columns / _scale);

            int heightBmp = rows * this.SqrHeight;
            int widthBmp = cols * this.SqrWidth;
            if (!this.Narrow) widthBmp += this.SqrWidth / 2;

            // Trying to write over wrong sized bitmap - fail silently
            if ((srcBmp.Width != widthBmp) || (srcBmp.Height != heightBmp))
                return;

            // Draw each barrier
            using (Graphics g = Graphics.FromImage(srcBmp))
            {
                for (int row = 0; row < rows; row++)
                {
                    int gridRow = row * _scale; // Offset based on (1, 2, 3, or 4))?
                    bool inset = GridGeometry.IsInsetRow(gridRow);
                    int cols2 = cols;
                    if (this.Narrow) if (inset) cols2 -= 1;
                    for (int col = 0; col < cols2; col++)
                    {
                        int gridCol = col * _scale;
                        int y0 = row * this.SqrHeight;
                        int x0 = col * this.SqrWidth;
                        if (inset) x0 += this.SqrWidth / 2;

                        uint hexIdx = _grid.GetIndex((uint)gridRow, (uint)gridCol);

                        if (barriers.IsBarrier(hexIdx))
                            DrawBarrierSqr(g, x0, y0, hexIdx, barriers);
                    }
                }
            }
        }

        private void OverlayStreamNetwork(Bitmap srcbmp, StreamNetwork network)
        {
            Color[] colorMap = SpatialDataAndColor.GetCurrentColorMap();

            using (Graphics g = Graphics.FromImage(srcbmp))
            {
                foreach (StreamNetwork.NetworkData nd in network.StreamSegments)
                {
                    // DrawLine from one Hexagon to an adjoining hexagon
                    // segment[0] = lower HexId
                    Point pt1 = GetPixelLocation(nd._segment[0], true);
                    Point pt2 = GetPixelLocation(nd._segment[1], true);

                    // Color of segment is based on the color bin of the reach (or default) and width of segment is based both on
                    // stream bins, and whether reach segment is over multiple hexagons
                    Color segColor = Color.Blue;
                    float width = 1.0F;

                    if (StreamNetworkColorBins.Count > 0)
                    {
                        uint firstColorBin = StreamNetworkColorBins[nd._reach];
                        // Spreads the bins across the colour map in steps of 100/(_colorCount-1)
                        // starting at entry 1. For example, with 5 colours, bin 2 maps to entry
                        // 1+2*25 = 51. _colorCount must be above 1, and every reach must have a
                        // bin, or this throws.
                        segColor = colorMap[1 + firstColorBin * (100 / (_colorCount - 1))];
                    }
                    if (StreamNetworkWidthBins.Count > 0)
                    {
                        uint widthBin = StreamNetworkWidthBins[nd._reach];
                        // Each width bin adds 2 pixels: bin 0 is 1 px wide and bin 2 is 5 px wide.
                        width += (float)widthBin * 2.0F;
                    }

                    Pen p = new Pen(segColor, width);
                    DrawConnectionLine(g, pt1, pt2, p);
                }
            }
        }
        #endregion

        #region HelperMethods
        // These serve no purpose other than to construct .NET Graphics and Color objects
        private int GetEdgeOfNeighborHex(uint hexId, uint neighborHexId)
        {
            int edgeNdx = -1;
            if (hexId != 0)
            {
                // Returns the position of the neighbour in the neighbour list, taken as the edge
                // index, or -1 when it is not a neighbour or hexId is 0.
                List<uint> neighbors = new List<uint>(_grid.GetNeighbors(hexId));
                edgeNdx = neighbors.IndexOf(neighborHexId);
            }
            return edgeNdx;
        }

        #endregion

        private Color _defColor = Color.FromArgb(200, 200, 200);
        private readonly Color _exclusionColor = SystemColors.Control;

        private Point GetPixelLocation(uint hexId, bool applyScaling)
        {
            Point pt = _grid.GetColumnRow(hexId);
            int x = pt.X * this.SqrWidth;
            int y = pt.Y * this.SqrHeight;
            if (applyScaling)
            {
                // The position is scaled after multiplying by the square size, which keeps some
                // precision but differs from GetUlcPixelCoords, which divides first.
                x /= _scale;
                y /= _scale;
            }
            // The inset test uses the unscaled grid row.
            if (GridGeometry.IsInsetRow(pt.Y)) x += this.SqrWidth / 2;
            return new Point(x, y);
        }

        private bool IsVisibleDithered(uint hexId)
        {
            Point pt = _grid.GetColumnRow(hexId);
            return pt.X % _scale == 0 && pt.Y % _scale == 0;
        }

        private void DrawSqr(Graphics g, int x, int y, Color c)
        {
            using (SolidBrush brush = new SolidBrush(c))
            {
                g.FillRectangle(brush, x, y, this.SqrWidth, this.SqrHeight);
            }
        }

        private void DrawConnectionLine(Graphics g, Point aPt, Point bPt, Pen linePen)
        {
            // Squares 2 pixels or smaller are not offset to their centre, so lines start at the
            // corner.
            int xIncr = (this.SqrWidth > 2) ? this.SqrWidth / 2 : 0;
            int yIncr = (this.SqrHeight > 2) ? this.SqrHeight / 2 : 0;
            Point pt1 = new Point(aPt.X + xIncr, aPt.Y + yIncr);
            Point pt2 = new Point(bPt.X + xIncr, bPt.Y + yIncr);
            g.DrawLine(linePen, pt1, pt2);
        }

        private void DrawSqrEdge(Graphics g, Pen edgePen, int x, int y, int edgeId)
        {
            int left = x;
            int right = x + this.SqrWidth;
            int mid = left + this.SqrWidth / 2;
            int top = y;
            int bottom = y + this.SqrHeight;

            // Hexagon edges are approximated on the square: diagonal edges become half of the top
            // or bottom side, and the side edges become the full left or right side.
            if (edgeId == 0)// top right
            {
                g.DrawLine(edgePen, mid, top, right, top);
            }
            else if (edgeId == 1) // right middle
            {
                g.DrawLine(edgePen, right, top, right, bottom);
            }
            else if (edgeId == 2) // bottom right
            {
                g.DrawLine(edgePen, mid, bottom, right, bottom);
            }
            else if (edgeId == 3) // bottom left
            {
                g.DrawLine(edgePen, left, bottom, mid, bottom);
            }
            else if (edgeId == 4) // left middle
            {
                g.DrawLine(edgePen, left, top, left, bottom);
            }
            else if (edgeId == 5) // top left
            {
                g.DrawLine(edgePen, left, top, mid, top);
            }
        }

        private void DrawBarrierSqr(Graphics g, int x, int y, uint hexId, EdgeBarriers barriers)
        {
            Pen pen = Pens.Blue;
            for (int edgeId = 0; edgeId < GridGeometry.EDGES; edgeId++)
            {
                if (barriers.IsBarrier(hexId, (uint)edgeId))
                    DrawSqrEdge(g, pen, x, y, edgeId);
            }
        }
    }
}
