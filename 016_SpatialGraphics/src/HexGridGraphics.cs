namespace SpatialGraphics {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using HexSimDomain;

    /// <summary>
    /// Class to manage how hexagons are drawn for a given grid. The class uses
    /// HexToPixelsConverter to get locations on the screen represented by a hexagon coordinate.
    /// </summary>
    public class HexGridGraphics {

        private readonly Color _defColor = Color.FromArgb(200, 200, 200);
        private readonly Color _exclusionColor = SystemColors.Control;
        private Color _hexBorderColor = Color.Black;

        private HexToPixelsConverter _pixels;
        private bool _showExclusion;
        private bool _showHabitat;
        private bool _forceHexBorder;

        private SpatialDataAndColor _hmcAllocator;
        private SortedList<uint, Color> _colorList;
        private IColorMap _colorMap;
        private SortedList<uint, uint> _groupList;
        private List<uint[]> _pathsList;

        /// <summary>
        /// Construct the HexGridGraphics instance.
        /// </summary>
        /// <param name="coreGr">converter from hexagon coordinates to pixels</param>
        public HexGridGraphics(HexToPixelsConverter coreGr) {
            _pixels = coreGr;
            ColorList = new SortedList<uint, Color>();
            GroupList = new SortedList<uint, uint>();
            _pathsList = new List<uint[]>();
            _forceHexBorder = false;
            ShowHabitat = true;
        }

        #region Properties
        /// <summary>
        /// Gets and sets the system colors defined for this grid. Each 
        /// index value maps to a color.
        /// </summary>
        public SortedList<uint, Color> ColorList {
            get { return _colorList; }
            set { _colorList = value; }
        }
        public IColorMap ColorMap {
            get { return _colorMap; }
            set { _colorMap = value; }
        }

        /// <summary>
        /// Get and set the list of group indexes for grid locations.
        /// </summary>
        public SortedList<uint, uint> GroupList {
            get { return _groupList; }
            set { _groupList = value; }
        }

        /// <summary>
        /// Gets and sets whether exclusion memberships should overlap colors.
        /// </summary>
        public bool ShowExclusion {
            get { return _showExclusion; }
            set { _showExclusion = value; }
        }

        /// <summary>
        /// Gets and sets whether habitat colors should override normal colors.
        /// </summary>
        public bool ShowHabitat {
            // Habitat display is reported only while score data is attached, so a true setting
            // with no scores draws group colours.
            get { return ScoresAvailable && _showHabitat; }
            set { _showHabitat = value; }
        }

        /// <summary>
        /// Returns true when scores have been set manually or by a system.
        /// </summary>
        public bool ScoresAvailable {
            // A null allocator and an allocator without data both count as no scores.
            get { return _hmcAllocator != null && _hmcAllocator.HasData; }
        }

        /// <summary>
        /// Exchange score values with a simulation system.
        /// </summary>
        public float[] Data {
            get { 
                return _hmcAllocator != null ? _hmcAllocator.Data : new float[0];
            }
        }
        public float MaxScore {
            // These throw when no score data has been attached; check ScoresAvailable first.
            get { return _hmcAllocator.MaxScore; }
        }
        public float MinScore {
            get { return _hmcAllocator.MinScore; }
        }

        /// <summary>
        /// Access the border drawing option for hexagons.
        /// </summary>
        /// <remarks>
        /// When true, borders are drawn for all the map locations. When false, borders are
        /// only drawn for hexagons that have neither the default nor the exclusion color.
        /// </remarks>
        public bool ForceHexBorder {
            get { return _forceHexBorder; }
            set { _forceHexBorder = value; }
        }
        public Color HexBorderColor {
            get { return _hexBorderColor; }
            set { _hexBorderColor = value; }
        }
        public int PathsListCount {
            get { return _pathsList.Count; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Set the score for a given hexagon.
        /// </summary>
        /// <param name="hexagon">a valid hexagon index</param>
        /// <param name="value">a score value</param>
        public void SetHabitatHexagon(uint hexagon, float value) {
            _hmcAllocator.SetValue(hexagon, value);
        }
        /// <summary>
        /// Attach score data and colors to the grid for drawing.
        /// </summary>
        /// <param name="hmcAllocator">an exchange object to exchange simulation data</param>
        public void SetHabitatData(SpatialDataAndColor hmcAllocator) {
            _hmcAllocator = hmcAllocator;
        }
        /// <summary>
        /// Turn off score display.
        /// </summary>
        public void ClearHabitatData() {
            _hmcAllocator = null;
        }
        /// <summary>
        /// Enumerate the score values to find the maximum and minimum.
        /// </summary>
        public void SetHabitatMinAndMax() {
            _hmcAllocator.SetMinimumAndMaximumValues();
        }        
        /// <summary>
        /// Generate a bitmap corresponding to our grid. The bitmaps are usually 1 pixel
        /// per hexagon, so this is usually used for the navigation viewer.
        /// 
        /// Each point in the row-column area corresponds to a hexagon, so the left-right
        /// coordinates come from "c" values and the up-down coordinates come from the "r"
        /// values.
        /// 
        /// If the right column is before the screen bound and this is a narrow grid, remove
        /// the extra hexagons where necesssary.
        /// </summary>
        /// <param name="area">defines the region inside the grid</param>
        /// <param name="grid">geometry of the grid</param>
        /// <returns>a bitmap for the area</returns>
        public Bitmap GenerateBitmap(Rectangle area, GridGeometry grid) {
            int r = area.Y;
            int c = area.X;
            Bitmap fullMap = null;
            Size areaSize = _pixels.SizeRowColumns(area, grid.HexRows, grid.HexColumns);
            Size bmsize = _pixels.SizeBitmap(areaSize, grid.Narrow);
            fullMap = new Bitmap(bmsize.Width, bmsize.Height);
            IViewerGraphics g = new BitmapGDIGraphics(fullMap);
            // On a narrow grid, when the area reaches the last column, inset rows hold one hexagon
            // fewer. Example: 10 columns with an area from X 3 and width 7 gives 3 + 7 > 9, so
            // inset rows draw 6 hexagons.
            bool last0 = grid.Narrow && (area.X + areaSize.Width > grid.HexColumns - 1);
            for (int i = 0; i < areaSize.Height; i++) { // rows
                int rr = r + i;
                int w = areaSize.Width;
                bool isinset = GridGeometry.IsInsetRow(rr);
                if (last0) { // edge is ragged and this row uses zeros
                    if (isinset) w--; // the last column of tiles is not there
                }
                for (int j = 0; j < w; j++) { // columns
                    int cc = c + j;
                    uint idx = grid.GetIndex((uint)rr, (uint)cc);
                    // Group index 0 means no group and 1 is tested below as exclusion; any other
                    // index is looked up in the colour map.
                    uint dcolor = GetColorIndex(idx);
                    Color hcolor = GetHexColor(dcolor);
                    // The habitat colour replaces the group colour for filling, but hcolor still
                    // decides whether a border is drawn.
                    Color hOverlay = ShowHabitat ? _hmcAllocator.GetColor(idx) : hcolor;
                    // Exclusion is applied after habitat, so an excluded hexagon shows the
                    // exclusion colour even when scores are shown.
                    if (ShowExclusion && dcolor == 1) hOverlay = _exclusionColor;
                    Point ulc = _pixels.GetUlcPixelCoords(i, j, isinset);
                    Point[] pts = _pixels.GetHexagonPoints(ulc.X, ulc.Y);
                    FillHexagon(g, hOverlay, pts);
                    if (_forceHexBorder) {
                        OutlineHexagon(g, HexBorderColor, pts, 0);
                    } else if (hcolor != _defColor && hcolor != _exclusionColor) { // outlined groups
                        OutlineHexagon(g, HexBorderColor, pts, 1);
                    }
                }
            }
            ((BitmapGDIGraphics)g).Dispose();
            return fullMap;
        }
        /// <summary>
        /// Generate a color swatch bitmap that can be attached to a PictureBox 
        /// and located in a panel that is as tall as bitmap.
        /// </summary>
        /// <param name="width">the width in pixels of the image</param>
        /// <param name="hexId">an existing grid position for which we get color</param>
        /// <returns>a bitmap or NULL</returns>
        public Bitmap GenerateHabitatSpectrumBitmap(int width, uint hexId, Font font) {
            Bitmap map = null;
            Graphics g = null;
            Brush brush = null;
            StringFormat format = null;
            // Without score data there is no spectrum, so the caller gets null.
            if (_hmcAllocator == null) return map;
            try {
                // create a bitmap with a spectrum of color
                map = new Bitmap(width, font.Height + 4);
                Rectangle txtar = new Rectangle(0, 0, map.Width, map.Height);
                g = Graphics.FromImage(map);
                int hcolor = _hmcAllocator.GetColorIndex(hexId); // hexagon color index corresponding to score
                // scores for the limits
                Color[] colors = _hmcAllocator.GetColorMap(); // no-score color is first index
                string minscore = String.Format("{0:F4}",_hmcAllocator.MinScore);
                string maxscore = String.Format("{0:F4}",_hmcAllocator.MaxScore);
                // Show a color for each step
                int stepcount = colors.Length - 2;
                int stepwidth = map.Width / stepcount;
                // Leftover pixels are spread one each over the first steps. Example: width 103
                // with 10 steps gives stepwidth 10 and remainder 3, so steps 1 to 3 get 11 pixels.
                int remainder = map.Width - stepcount * stepwidth;
                int xpos = 0;
                int markpos = -1;
                for (int i = 1; i < colors.Length-1; i++) {
                    int wid = (i - 1 < remainder) ? stepwidth + 1 : stepwidth;
                    if (brush != null) brush.Dispose();
                    brush = new SolidBrush(colors[i]);
                    g.FillRectangle(brush, xpos, 0, wid, map.Height);
                    if (i == hcolor) { // mark the sample value
                        markpos = xpos;
                    }
                    xpos += wid;
                }
                // draw the location point
                if (markpos >= 0) {
                    // The marker sits near the middle of its step, using the base step width even
                    // for widened steps.
                    markpos += stepwidth / 2;
                    // White lines on both sides keep the black marker visible against any step
                    // colour.
                    g.DrawLine(Pens.White, markpos-1, 0, markpos-1, map.Height);
                    g.DrawLine(Pens.Black, markpos, 0, markpos, map.Height);
                    g.DrawLine(Pens.White, markpos+1, 0, markpos+1, map.Height);
                }
                // write text
                g.DrawRectangle(SystemPens.Control, 0, 0, map.Width - 1, map.Height - 1);
                format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(minscore, font, Brushes.DarkBlue, txtar,format);
                // The same rectangle and format are reused so the max score is right-aligned
                // opposite the left-aligned min score.
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(maxscore, font, Brushes.DarkBlue, txtar, format);
            } catch { // drawing may fail, then return a NULL bitmap
                if (map != null) {
                    map.Dispose();
                    map = null;
                }
            } finally {
                if (g != null) g.Dispose();
                if (brush != null) brush.Dispose();
                if (format != null) format.Dispose();
            }
            return map;
        }
        /// <summary>
        /// Get the hexagon value. If there is no habitat, this returns zero.
        /// </summary>
        /// <param name="index">the grid location</param>
        /// <returns>a float value in the domain range [0,1]</returns>
        public float GetHexagonValue(uint index) {
            float value = 0;
            if (_hmcAllocator != null && _hmcAllocator.HasData) {
                value = _hmcAllocator.GetValue(index);
            }
            return value;
        }
        /// <summary>
        /// Override a hexagon color for "group" purposes. If the 
        /// index is zero it resets back to default.
        /// </summary>
        /// <param name="hexagon">a grid location</param>
        /// <param name="colorIndex">any valid color index</param>
        public void SpecializeHexagonColor(uint hexagon, byte colorIndex) {
            // Indexer assignment adds or overwrites, so setting a hexagon twice keeps the last
            // index.
            _groupList[hexagon] = colorIndex;
        }
        public int GetHexagonColor(uint hexagon) {
            if (!_groupList.ContainsKey(hexagon))
                return -1;
            return (int)_groupList[hexagon];
        }
        /// <summary>
        /// Get an array of Point objects for each movepath for line drawing.
        /// Partially visible hexagons are clipped. This uses the reference point
        /// which currently is UL hexagon.
        /// </summary>
        /// <param name="ulcHex">the upper left hexagon of the view</param>
        /// <param name="grid">geometry of the grid</param>
        /// <param name="offset">the control offset in pixels</param>
        /// <param name="width">the view width in pixels</param>
        /// <param name="height">the view height in pixels</param>
        /// <returns>array of Point objects</returns>
        public List<Point[]> GetMovepathPoints(Point ulcHex, GridGeometry grid, Point offset, int width, int height) {
            // The reference point is moved from control coordinates to view coordinates, then by
            // half a hexagon for an inset row and by the triangle height, so path points land on
            // hexagon centres.
            Point refpt = _pixels.GetUlcPixelCoords(ulcHex);  // reference point including control offset
            refpt.X -= offset.X;
            refpt.Y -= offset.Y;
            if (GridGeometry.IsInsetRow(ulcHex.Y)) refpt.X -= _pixels.HexHalfWidth;
            refpt.Y -= _pixels.TriangleHgt;
            List<Point[]> ptsArray = new List<Point[]>(_pathsList.Count);
            foreach (uint[] fpath in _pathsList) {
                List<Point> pts = new List<Point>();
                // A path whose first entry is 0 is read as the pair in entries 1 and 2 and is
                // never clipped, so a line can leave the view. Such a path needs at least three
                // entries.
                if (fpath[0] == 0) { // assume the path has just two places src-dst
                    pts.Add(_pixels.TransPt(refpt, fpath[1], grid.HexColumns, grid.Narrow));
                    pts.Add(_pixels.TransPt(refpt, fpath[2], grid.HexColumns, grid.Narrow));
                } else { // clip hexes outside the view rectangle
                    for (int i = 0; i < fpath.Length; i++) {
                        Point pt = _pixels.TransPt(refpt, fpath[i], grid.HexColumns, grid.Narrow);
                        // Points exactly on the right or bottom edge are kept; a path with every
                        // point outside gives an empty array, not a skipped entry.
                        if (pt.X >= 0 && pt.X <= width && pt.Y >= 0 && pt.Y <= height) {
                            pts.Add(pt);
                        }
                    }
                }
                ptsArray.Add(pts.ToArray());
            }
            return ptsArray;
        }
        /// <summary>
        /// Add another path defined by the chosen algorithm.
        /// </summary>
        /// <param name="movepath"></param>
        public void AddMovepath(uint[] movepath) {
            // The array is stored, not copied, so later changes by the caller show up in drawing.
            _pathsList.Add(movepath);
        }
        /// <summary>
        /// Erase all paths.
        /// </summary>
        public void ClearPathsList() {
            _pathsList.Clear();
        }
        #endregion

        #region Private methods
        private uint GetColorIndex(uint hexId) {
            if (_groupList.ContainsKey(hexId)) {
                if (_groupList[hexId] != 0) {
                    return _groupList[hexId];
                } else return 0;
            }
            return 0;
        }
        private Color GetHexColor(uint colorIndex) {
            if (colorIndex == 0) {
                return _defColor;
            } else if (_colorMap != null && _colorMap.HasColor((int)colorIndex)) {
                return _colorMap.GetColor((int)colorIndex);
            }
            return _defColor;
        }
        private Color GetGroupColor(uint hexId) {
            Color c = _defColor;
            if (_groupList.ContainsKey(hexId)) {
                uint idx = _groupList[hexId];
                // Index 1 is the exclusion group; it falls back to the default colour when
                // exclusion is hidden.
                if (idx == 1) {
                    c = ShowExclusion ? _exclusionColor : _defColor;
                } else if (_colorMap.HasColor((int)idx)) {
                    c = _colorMap.GetColor((int)idx);
                }
            }
            return c;
        }
        private void DrawHexagon(IViewerGraphics g, Color c, Point[] pts) {
            SolidBrush brush = new SolidBrush(c);
            g.FillPolygon(c, pts);
            g.DrawPolygon(Color.Black, pts);
            brush.Dispose();
        }
        private void FillHexagon(IViewerGraphics g, Color c, Point[] pts) {
            g.FillPolygon(c, pts);
        }
        private void OutlineHexagon(IViewerGraphics g, Color c, Point[] pts, int inset) {
            g.DrawPolygon(c, HexagonGraphics.InsetCoords(pts, inset));
        }
        private void DrawHexagonText(IViewerGraphics g, int x, int y, string s, Font font, StringFormat format) {
            g.DrawString(s, x, y, _pixels.HexWidth, _pixels.HexEdge, font, Color.Black, format);
        }
        #endregion
    }
}
