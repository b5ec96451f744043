using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace SpatialGraphics
{
    /// <summary>
    /// The main map view. It owns the view position and zoom, and paints its GridViewCtrl
    /// (hexagons through HexGridGraphics, barrier edges through EdgeGraphics, then stream
    /// segments, move paths, polygon and outline overlays and barrier anchors), wiring its own
    /// Paint handler as NavGraphics does.
    /// </summary>
    public class GridGraphics
    {
        public enum ShiftDirection
        {
            Up,
            Down,
            Left,
            Right,
            North = Up,
            South = Down,
            West = Left,
            East = Right
        }

        // data
        private readonly Point _offset = new Point(2, 2);
        private readonly Color _highlightColor = Color.Red;

        private GridViewCtrl _ctrl;
        private GridGeometry _grid;
        private HexToPixelsConverter _pixels;
        private HexGridGraphics _hgg;
        private EdgeGraphics _edges;

        private int _ulcRow;
        private int _ulcCol;
        private bool _suspended;
        private bool _showBarriers;
        private bool _showMovePaths;
        private sbyte _currentCategory;

        /// <summary>
        /// Shared with the owner, which reads and trims the anchors that ProcessMouseEvent adds.
        /// </summary>
        private List<BarrierAnchor> _barAnchors;
        private List<uint> _polygonHexagons;
        private List<uint> _outlineHexagons;
        private List<StreamNetwork.NetworkData> _networkSegments;

        #region Properties
        public GridViewCtrl GVC { get { return _ctrl; } }
        public GridGeometry Grid
        {
            get { return _grid; }
            set { _grid = value; }
        }
        public int HexWidth
        {
            get { return _pixels.HexWidth; }
            set
            {
                _pixels.HexWidth = value;
                Refresh();
            }
        }
        public int Rows { get { return (_grid == null) ? 0 : (int)_grid.HexRows; } }
        public int Cols { get { return (_grid == null) ? 0 : (int)_grid.HexColumns; } }

        /// <summary>
        /// Whole rows that fit inside the control's margins, at least one.
        /// </summary>
        public int RowsVisible
        {
            get { return Math.Max(1, (_ctrl.ClientSize.Height - 2 * _offset.Y - _pixels.TriangleHgt) / _pixels.HexHeight3Qtr); }
        }
        public int ColsVisible
        {
            get { return Math.Max(1, (_ctrl.ClientSize.Width - 2 * _offset.X - _pixels.HexHalfWidth) / _pixels.HexWidth); }
        }
        public int UlcRow { get { ClampView(); return _ulcRow; } }
        public int UlcCol { get { ClampView(); return _ulcCol; } }

        /// <summary>
        /// The hexagon in the middle of the view; 0 without a grid.
        /// </summary>
        public uint CenterHexId
        {
            get
            {
                if (_grid == null || _grid.HexCount == 0) return 0;
                ClampView();
                int row = Math.Min(Rows - 1, _ulcRow + RowsVisible / 2);
                int col = Math.Min(Cols - 1, _ulcCol + ColsVisible / 2);
                // Inset rows of a narrow grid hold one hexagon fewer.
                if (_grid.Narrow && GridGeometry.IsInsetRow(row) && col > Cols - 2) col = Math.Max(0, Cols - 2);
                return _grid.GetIndex((uint)row, (uint)col);
            }
        }

        /// <summary>
        /// Margin in pixels between the control's edge and the drawn hexagons.
        /// </summary>
        public Point Offset { get { return _offset; } }

        public float[] Data { get { return _hgg.Data; } }
        public float MinScore { get { return _hgg.MinScore; } }
        public bool ShowHabitat { get { return _hgg.ShowHabitat; } }
        public bool ForceHexBorder
        {
            get { return _hgg.ForceHexBorder; }
            set { _hgg.ForceHexBorder = value; }
        }
        public Color HexBorderColor { set { _hgg.HexBorderColor = value; } }
        public SortedList<uint, Color> ColorList { set { _hgg.ColorList = value; } }
        public IColorMap ColorMap { set { _hgg.ColorMap = value; } }
        public SortedList<uint, uint> GroupList { set { _hgg.GroupList = value; } }
        public bool ShowMovePaths { set { _showMovePaths = value; } }

        public EdgeBarriers Barriers
        {
            get { return _edges.Barriers; }
            set { _edges.Barriers = value; }
        }
        public bool ShowBarriers
        {
            get { return _showBarriers; }
            set { _showBarriers = value; }
        }
        public sbyte CurrentCategory { set { _currentCategory = value; } }
        public Color BarrierColor { get { return _edges.BarrierColor; } }
        public Color BarrierColor2 { get { return _edges.BarrierColor2; } }

        public List<uint> PolygonHexagons { get { return _polygonHexagons; } }
        public List<uint> OutlineHexagons { get { return _outlineHexagons; } }
        public List<StreamNetwork.NetworkData> NetworkSegments { get { return _networkSegments; } }
        #endregion

        public GridGraphics(GridViewCtrl ctrl, GridGeometry grid)
        {
            _ctrl = ctrl;
            _grid = grid;
            _pixels = new HexToPixelsConverter();
            _hgg = new HexGridGraphics(_pixels);
            _edges = new EdgeGraphics(_pixels);
            _showMovePaths = true;
            _currentCategory = 1;
            _polygonHexagons = new List<uint>();
            _outlineHexagons = new List<uint>();
            _networkSegments = new List<StreamNetwork.NetworkData>();
            _ctrl.Paint += new PaintEventHandler(_ctrl_Paint);
        }

        #region View
        /// <summary>
        /// Shows the grid from its upper-left hexagon.
        /// </summary>
        public void InitDisplay()
        {
            _ulcRow = 0;
            _ulcCol = 0;
            Refresh();
        }

        public void SuspendGraphicsUpdate()
        {
            _suspended = true;
        }

        public void ResumeGraphicsUpdate()
        {
            _suspended = false;
        }

        /// <summary>
        /// Repaints the control now, unless updates are suspended.
        /// </summary>
        public void Refresh()
        {
            if (!_suspended) _ctrl.Refresh();
        }

        /// <summary>
        /// Moves the view so the hexagon sits in the middle, as far as the grid's edges allow.
        /// Hexagon 0 is no hexagon and leaves the view unchanged.
        /// </summary>
        public void CenterAtHex(uint hexId)
        {
            if (_grid == null || hexId == 0 || hexId > _grid.HexCount) return;
            Point cr = _grid.GetColumnRow(hexId);
            _ulcRow = cr.Y - RowsVisible / 2;
            _ulcCol = cr.X - ColsVisible / 2;
            ClampView();
            Refresh();
        }

        /// <summary>
        /// Moves the view by dist rows or columns, stopping at the grid's edges.
        /// </summary>
        public void ShiftView(ShiftDirection dir, int dist)
        {
            switch (dir)
            {
                case ShiftDirection.Up: _ulcRow -= dist; break;
                case ShiftDirection.Down: _ulcRow += dist; break;
                case ShiftDirection.Left: _ulcCol -= dist; break;
                case ShiftDirection.Right: _ulcCol += dist; break;
            }
            ClampView();
            Refresh();
        }

        /// <summary>
        /// The column (X) and row (Y) of the hexagon under a control pixel. The result may lie
        /// outside the grid; callers check it.
        /// </summary>
        public Point GetHexRowCol(int x, int y)
        {
            ClampView();
            int width = _pixels.HexWidth;
            int step = _pixels.HexHeight3Qtr;
            double ax = x - _offset.X + _ulcCol * width;
            double ay = y - _offset.Y + _ulcRow * step;
            // A pixel belongs to the hexagon with the nearest centre; only the hexagons of its
            // row band and the row above can be nearest.
            int row0 = (int)Math.Floor(ay / step);
            Point best = new Point(0, 0);
            double bestDist = double.MaxValue;
            for (int row = row0 - 1; row <= row0; row++)
            {
                int inset = GridGeometry.IsInsetRow(row) ? _pixels.HexHalfWidth : 0;
                int col0 = (int)Math.Floor((ax - inset) / width);
                for (int col = col0 - 1; col <= col0 + 1; col++)
                {
                    double dx = ax - (col * width + inset + _pixels.HexHalfWidth);
                    double dy = ay - (row * step + _pixels.TriangleHgt + _pixels.HexEdge / 2.0);
                    double dist = dx * dx + dy * dy;
                    if (dist < bestDist)
                    {
                        bestDist = dist;
                        best = new Point(col, row);
                    }
                }
            }
            return best;
        }
        #endregion

        #region Scores, colours and paths
        public void SetHabitatData(SpatialDataAndColor hmcAllocator)
        {
            _hgg.SetHabitatData(hmcAllocator);
        }

        public void ClearHabitatData()
        {
            _hgg.ClearHabitatData();
        }

        public void SetHabitatMinAndMax()
        {
            _hgg.SetHabitatMinAndMax();
        }

        /// <summary>
        /// Sets the score of the hexagon under a control pixel; pixels off the grid are ignored.
        /// </summary>
        public void SetHabitatHexagon(int x, int y, float value)
        {
            Point cr = GetHexRowCol(x, y);
            if (!_grid.ValidColumnRow(cr)) return;
            _hgg.SetHabitatHexagon(_grid.GetIndex((uint)cr.Y, (uint)cr.X), value);
        }

        public void SetHabitatHexagon(uint hexagon, float value)
        {
            _hgg.SetHabitatHexagon(hexagon, value);
        }

        public void SpecializeHexagonColor(uint hexagon, byte colorIndex)
        {
            _hgg.SpecializeHexagonColor(hexagon, colorIndex);
        }

        /// <summary>
        /// The colour index of a hexagon; 0 when it has none.
        /// </summary>
        public byte GetHexagonColor(uint hexagon)
        {
            int index = _hgg.GetHexagonColor(hexagon);
            return (index < 0) ? (byte)0 : (byte)index;
        }

        public void AddMovepath(uint[] movepath)
        {
            _hgg.AddMovepath(movepath);
        }

        public void ClearAllMovepaths()
        {
            _hgg.ClearPathsList();
        }
        #endregion

        #region Barriers
        public void SetBarrierAnchorData(List<BarrierAnchor> anchors)
        {
            _barAnchors = anchors;
        }

        /// <summary>
        /// Adds an anchor for a click on a grid hexagon: its nearest vertex, or with toggle set
        /// its nearest edge. Returns false when the click is off the grid or there is no anchor
        /// list.
        /// </summary>
        public bool ProcessMouseEvent(int x, int y, bool toggle)
        {
            if (_barAnchors == null || _grid == null) return false;
            Point cr = GetHexRowCol(x, y);
            if (!_grid.ValidColumnRow(cr)) return false;
            uint hexId = _grid.GetIndex((uint)cr.Y, (uint)cr.X);
            Point[] pts = GetControlHexagonPoints(cr);
            uint index = toggle ? NearestEdge(pts, x, y) : NearestVertex(pts, x, y);
            _barAnchors.Add(new BarrierAnchor(hexId, index));
            return true;
        }

        /// <summary>
        /// Marks the hexagon vertex nearest a control pixel.
        /// </summary>
        public void HighLightPoint(int x, int y)
        {
            Point cr = GetHexRowCol(x, y);
            if (!_grid.ValidColumnRow(cr)) return;
            Point[] pts = GetControlHexagonPoints(cr);
            Point pt = pts[(NearestVertex(pts, x, y) + 1) % GridGeometry.EDGES];
            ControlGDIGraphics g = new ControlGDIGraphics(_ctrl);
            g.DrawPoint(pt.X, pt.Y);
            g.GraphicsObj.Dispose();
        }
        #endregion

        #region Highlights and polygons
        /// <summary>
        /// Outlines the hexagon under a control pixel until the next repaint; with showInfo set
        /// its id and score are written beside it.
        /// </summary>
        public void HighLightHexagon(int x, int y, bool showInfo)
        {
            HighLight(x, y, showInfo, false);
        }

        /// <summary>
        /// As HighLightHexagon, and the info also names the stream reaches through the hexagon.
        /// </summary>
        public void HighLightStreamHexagon(int x, int y, bool showInfo)
        {
            HighLight(x, y, showInfo, true);
        }

        /// <summary>
        /// The column (X) and row (Y) of every hexagon inside or on the polygon through the
        /// centres of PolygonHexagons.
        /// </summary>
        public IEnumerable<Point> GetEnclosedHexagons()
        {
            List<Point> hexagons = new List<Point>();
            if (_polygonHexagons.Count == 0) return hexagons;
            PointF[] poly = new PointF[_polygonHexagons.Count];
            int minRow = int.MaxValue, maxRow = int.MinValue, minCol = int.MaxValue, maxCol = int.MinValue;
            for (int i = 0; i < poly.Length; i++)
            {
                poly[i] = _grid.CentralCoordinates(_polygonHexagons[i]);
                Point cr = _grid.GetColumnRow(_polygonHexagons[i]);
                minRow = Math.Min(minRow, cr.Y);
                maxRow = Math.Max(maxRow, cr.Y);
                minCol = Math.Min(minCol, cr.X);
                maxCol = Math.Max(maxCol, cr.X);
            }
            // Inset rows are offset half a hexagon, so one more column each side is tested.
            for (int row = minRow; row <= maxRow; row++)
            {
                for (int col = Math.Max(0, minCol - 1); col <= maxCol + 1; col++)
                {
                    Point cr = new Point(col, row);
                    if (!_grid.ValidColumnRow(cr)) continue;
                    PointF ctr = _grid.CentralCoordinates(_grid.GetIndex((uint)row, (uint)col));
                    // A hexagon on the boundary is one the boundary passes through its inner
                    // circle (radius one half).
                    if (InsidePolygon(poly, ctr) || DistanceToPolygon(poly, ctr) < 0.5)
                        hexagons.Add(cr);
                }
            }
            return hexagons;
        }
        #endregion

        #region Private methods
        private void ClampView()
        {
            int maxRow = Math.Max(0, Rows - RowsVisible);
            int maxCol = Math.Max(0, Cols - ColsVisible);
            _ulcRow = Math.Max(0, Math.Min(_ulcRow, maxRow));
            _ulcCol = Math.Max(0, Math.Min(_ulcCol, maxCol));
        }

        private Point[] GetControlHexagonPoints(Point colRow)
        {
            Point ulc = _pixels.GetUlcPixelCoords(colRow.Y - _ulcRow, colRow.X - _ulcCol, GridGeometry.IsInsetRow(colRow.Y));
            return _pixels.GetHexagonPoints(ulc.X + _offset.X, ulc.Y + _offset.Y);
        }

        private Point GetControlHexagonCenter(uint hexId)
        {
            Point[] pts = GetControlHexagonPoints(_grid.GetColumnRow(hexId));
            return new Point(pts[1].X, (pts[1].Y + pts[4].Y) / 2);
        }

        // GetHexagonPoints starts at the upper-left vertex while anchor vertices start at the
        // north one, so point n is vertex n-1.
        private uint NearestVertex(Point[] pts, int x, int y)
        {
            int best = 0;
            double bestDist = double.MaxValue;
            for (int i = 0; i < pts.Length; i++)
            {
                double dist = Math.Pow(pts[i].X - x, 2) + Math.Pow(pts[i].Y - y, 2);
                if (dist < bestDist)
                {
                    bestDist = dist;
                    best = i;
                }
            }
            return (uint)((best + 5) % GridGeometry.EDGES);
        }

        // Edge n runs between points n+1 and n+2, as EdgeGraphics draws it.
        private uint NearestEdge(Point[] pts, int x, int y)
        {
            uint best = 0;
            double bestDist = double.MaxValue;
            for (uint edge = 0; edge < GridGeometry.EDGES; edge++)
            {
                Point p0 = pts[(edge + 1) % GridGeometry.EDGES];
                Point p1 = pts[(edge + 2) % GridGeometry.EDGES];
                double dist = Math.Pow((p0.X + p1.X) / 2.0 - x, 2) + Math.Pow((p0.Y + p1.Y) / 2.0 - y, 2);
                if (dist < bestDist)
                {
                    bestDist = dist;
                    best = edge;
                }
            }
            return best;
        }

        private void HighLight(int x, int y, bool showInfo, bool streams)
        {
            if (_grid == null) return;
            Point cr = GetHexRowCol(x, y);
            if (!_grid.ValidColumnRow(cr)) return;
            uint hexId = _grid.GetIndex((uint)cr.Y, (uint)cr.X);
            Point[] pts = GetControlHexagonPoints(cr);
            ControlGDIGraphics g = new ControlGDIGraphics(_ctrl);
            g.DrawLine(_highlightColor, pts[5].X, pts[5].Y, pts[0].X, pts[0].Y, 2.0f);
            for (int i = 0; i < 5; i++)
            {
                g.DrawLine(_highlightColor, pts[i].X, pts[i].Y, pts[i + 1].X, pts[i + 1].Y, 2.0f);
            }
            if (showInfo)
            {
                string info = string.Format("Hex {0} (row {1}, col {2})", hexId, cr.Y + 1, cr.X + 1);
                if (_hgg.ScoresAvailable) info += string.Format("  Score {0:F4}", _hgg.GetHexagonValue(hexId));
                if (streams)
                {
                    foreach (StreamNetwork.NetworkData nd in _networkSegments)
                    {
                        if (nd._segment != null && Array.IndexOf(nd._segment, hexId) >= 0)
                            info += string.Format("  Reach {0}", nd._reach);
                    }
                }
                Font font = _ctrl.Font;
                KeyValuePair<int, int> size = g.MeasureString(info, font);
                int tx = Math.Min(pts[2].X + 2, Math.Max(0, _ctrl.ClientSize.Width - size.Key));
                int ty = pts[1].Y;
                g.FillRectangle(Color.LightYellow, tx, ty, size.Key, size.Value);
                g.DrawString(info, tx, ty, size.Key, size.Value, font, Color.Black);
            }
            g.GraphicsObj.Dispose();
        }

        private static bool InsidePolygon(PointF[] poly, PointF pt)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if (((poly[i].Y > pt.Y) != (poly[j].Y > pt.Y)) &&
                    (pt.X < (poly[j].X - poly[i].X) * (pt.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X))
                    inside = !inside;
            }
            return inside;
        }

        private static double DistanceToPolygon(PointF[] poly, PointF pt)
        {
            double best = double.MaxValue;
            for (int i = 0; i < poly.Length; i++)
            {
                PointF a = poly[i];
                PointF b = poly[(i + 1) % poly.Length];
                double dx = b.X - a.X;
                double dy = b.Y - a.Y;
                double len2 = dx * dx + dy * dy;
                double t = (len2 == 0) ? 0 : Math.Max(0, Math.Min(1, ((pt.X - a.X) * dx + (pt.Y - a.Y) * dy) / len2));
                double ex = a.X + t * dx - pt.X;
                double ey = a.Y + t * dy - pt.Y;
                best = Math.Min(best, Math.Sqrt(ex * ex + ey * ey));
            }
            return best;
        }

        private void _ctrl_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(_ctrl.BackColor);
            if (_grid == null || _grid.HexCount == 0) return;
            ClampView();

            // One more row and column than fit whole fill the partly visible margin.
            Rectangle area = new Rectangle(_ulcCol, _ulcRow, ColsVisible + 1, RowsVisible + 1);
            using (Bitmap bmp = _hgg.GenerateBitmap(area, _grid))
            {
                if (_showBarriers && _edges.Barriers != null)
                {
                    BitmapGDIGraphics bg = new BitmapGDIGraphics(bmp);
                    _edges.DrawBarriers(bg, area, _currentCategory, _grid);
                    bg.Dispose();
                }
                e.Graphics.DrawImage(bmp, _offset.X, _offset.Y);
            }

            foreach (StreamNetwork.NetworkData nd in _networkSegments)
            {
                if (nd._segment == null || nd._segment.Length < 2 || nd._segment[0] == 0 || nd._segment[1] == 0) continue;
                using (Pen pen = new Pen(Color.Blue, 2.0f))
                {
                    e.Graphics.DrawLine(pen, GetControlHexagonCenter(nd._segment[0]), GetControlHexagonCenter(nd._segment[1]));
                }
            }

            if (_showMovePaths)
            {
                List<Point[]> paths = _hgg.GetMovepathPoints(new Point(_ulcCol, _ulcRow), _grid, _offset,
                                                             _ctrl.ClientSize.Width, _ctrl.ClientSize.Height);
                using (Pen pen = new Pen(Color.Black, 2.0f))
                {
                    foreach (Point[] path in paths)
                    {
                        if (path.Length > 1) e.Graphics.DrawLines(pen, path);
                    }
                }
            }

            using (Pen pen = new Pen(_highlightColor, 2.0f))
            {
                foreach (uint hexId in _outlineHexagons)
                {
                    e.Graphics.DrawPolygon(pen, GetControlHexagonPoints(_grid.GetColumnRow(hexId)));
                }
                if (_polygonHexagons.Count > 1)
                {
                    Point[] line = new Point[_polygonHexagons.Count];
                    for (int i = 0; i < line.Length; i++) line[i] = GetControlHexagonCenter(_polygonHexagons[i]);
                    e.Graphics.DrawLines(pen, line);
                }
                foreach (uint hexId in _polygonHexagons)
                {
                    e.Graphics.DrawPolygon(pen, GetControlHexagonPoints(_grid.GetColumnRow(hexId)));
                }
            }

            if (_barAnchors != null)
            {
                foreach (BarrierAnchor anchor in _barAnchors)
                {
                    if (anchor.HexId == 0 || anchor.HexId > _grid.HexCount) continue;
                    Point pt = GetControlHexagonPoints(_grid.GetColumnRow(anchor.HexId))[(anchor.Vertex + 1) % GridGeometry.EDGES];
                    e.Graphics.FillRectangle(Brushes.Black, pt.X - 2, pt.Y - 2, 5, 5);
                }
            }
        }
        #endregion
    }
}
