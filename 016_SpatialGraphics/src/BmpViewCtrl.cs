namespace SpatialGraphics {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using HexSimDomain;

    /// <summary>
    /// The BmpViewCtrl class shows a raster image, zoomed in or out, with the hexagon grid laid
    /// over it where the grid's upper-left corner sits. Arrow keys scroll the image by a whole
    /// or half screen; with Ctrl they move the grid by GridShift metres; + and - zoom.
    /// </summary>
    public class BmpViewCtrl : System.Windows.Forms.Control {

        private const int _maxScale = 16;
        private const int _minScale = -64;
        // Hexagons narrower than this on screen are not outlined; only the grid's frame is drawn.
        private const int _minHexPixels = 6;

        private RasterData _raster;
        private GridGeometry _grid;
        private double _metersPerPixel;
        private double _gridShift;
        private double _gridUlcX;
        private double _gridUlcY;
        private bool _shiftByHalfScreen;
        private Point _imageUlc;
        private int _scale;

        /// <summary>
        /// Construct a double-buffered, focusable raster view.
        /// </summary>
        public BmpViewCtrl() {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            _metersPerPixel = 1.0;
            _gridShift = 1.0;
            _scale = 1;
        }

        #region Properties
        public double MetersPerPixel {
            get { return _metersPerPixel; }
            set { _metersPerPixel = value; Invalidate(); }
        }

        /// <summary>
        /// Metres the grid moves for each Ctrl+arrow key.
        /// </summary>
        public double GridShift {
            get { return _gridShift; }
            set { _gridShift = value; }
        }

        public bool ShiftByHalfScreen {
            get { return _shiftByHalfScreen; }
            set { _shiftByHalfScreen = value; }
        }

        /// <summary>
        /// The image pixel shown at the view's upper-left corner; kept inside the image.
        /// </summary>
        public Point ImageUlc {
            get { return _imageUlc; }
            set { _imageUlc = value; ClampImageUlc(); Invalidate(); }
        }

        /// <summary>
        /// Where the image is drawn in the control; above zero when the scaled image is smaller
        /// than the control in that direction, so it is centred.
        /// </summary>
        public Point ImageOffset {
            get {
                if (_raster == null) return new Point(0, 0);
                int x = (ClientSize.Width - _raster.GetScaledWidth(_scale)) / 2;
                int y = (ClientSize.Height - _raster.GetScaledHeight(_scale)) / 2;
                return new Point(Math.Max(0, x), Math.Max(0, y));
            }
        }

        /// <summary>
        /// Above 1 each image pixel is drawn that many times larger; below 0 one screen pixel
        /// holds that many image pixels.
        /// </summary>
        public int ImageScale { get { return _scale; } }

        /// <summary>
        /// Metres from the image's left edge to the grid's west edge.
        /// </summary>
        public double GridUlcX { get { return _gridUlcX; } }

        /// <summary>
        /// Metres from the image's top edge down to the grid's north edge.
        /// </summary>
        public double GridUlcY { get { return _gridUlcY; } }
        #endregion

        #region Public methods
        /// <summary>
        /// The categories' colours reach the view through the raster's palette
        /// (RasterData.SetBitmapPalette), so they are not kept here.
        /// </summary>
        public void SetDataSource(RasterData raster, PixelCategories categories, GridGeometry grid) {
            _raster = raster;
            _grid = grid;
            _scale = 1;
            _imageUlc = new Point(0, 0);
            Invalidate();
        }

        /// <summary>
        /// Places the grid's upper-left corner; a negative offset is refused.
        /// </summary>
        public void SetGridOffset(double x, double y) {
            if (x < 0 || y < 0) return;
            _gridUlcX = x;
            _gridUlcY = y;
            Invalidate();
        }

        public void ZoomIn() {
            if (_scale >= _maxScale) return;
            Point center = GetViewCenter();
            _scale = (_scale < -2) ? _scale / 2 : (_scale == -2) ? 1 : _scale * 2;
            SetViewCenter(center);
        }

        public void ZoomOut() {
            if (_scale <= _minScale) return;
            Point center = GetViewCenter();
            _scale = (_scale > 1) ? _scale / 2 : (_scale == 1) ? -2 : _scale * 2;
            SetViewCenter(center);
        }

        /// <summary>
        /// Scrolls the image so the grid's upper-left corner is in the middle of the view.
        /// </summary>
        public void CenterViewOnGridCorner() {
            SetViewCenter(new Point((int)(_gridUlcX / _metersPerPixel), (int)(_gridUlcY / _metersPerPixel)));
        }
        #endregion

        #region Private methods
        private Point GetViewCenter() {
            return new Point(_imageUlc.X + BmpData.GetUnscaledValue(_scale, ClientSize.Width / 2),
                             _imageUlc.Y + BmpData.GetUnscaledValue(_scale, ClientSize.Height / 2));
        }

        private void SetViewCenter(Point center) {
            ImageUlc = new Point(center.X - BmpData.GetUnscaledValue(_scale, ClientSize.Width / 2),
                                 center.Y - BmpData.GetUnscaledValue(_scale, ClientSize.Height / 2));
        }

        private void ClampImageUlc() {
            if (_raster == null) return;
            int maxX = Math.Max(0, _raster.ImageSize.Width - BmpData.GetUnscaledValue(_scale, ClientSize.Width));
            int maxY = Math.Max(0, _raster.ImageSize.Height - BmpData.GetUnscaledValue(_scale, ClientSize.Height));
            _imageUlc = new Point(Math.Max(0, Math.Min(_imageUlc.X, maxX)), Math.Max(0, Math.Min(_imageUlc.Y, maxY)));
        }

        /// <summary>
        /// Screen position of a point given in metres from the image's upper-left corner.
        /// </summary>
        private PointF MetersToScreen(double x, double y) {
            Point ofs = ImageOffset;
            double factor = (_scale > 1) ? _scale : 1.0 / ((_scale == 0) ? 1 : Math.Abs(_scale));
            return new PointF((float)((x / _metersPerPixel - _imageUlc.X) * factor + ofs.X),
                              (float)((y / _metersPerPixel - _imageUlc.Y) * factor + ofs.Y));
        }

        private void DrawGrid(Graphics g) {
            double hexWidth = _grid.HexWidth;
            PointF ulc = MetersToScreen(_gridUlcX, _gridUlcY);
            PointF lrc = MetersToScreen(_gridUlcX + _grid.DistanceEW, _gridUlcY + _grid.DistanceNS);
            float hexPixels = (float)((lrc.X - ulc.X) * hexWidth / _grid.DistanceEW);
            if (hexPixels < _minHexPixels || _grid.HexCount == 0) {
                g.DrawRectangle(Pens.Red, ulc.X, ulc.Y, lrc.X - ulc.X, lrc.Y - ulc.Y);
                return;
            }
            // Only the rows and columns that can reach the view are outlined. Grid points are in
            // units of one hexagon width, with y growing southward.
            float rowStep = _grid.AbsHexHeight3Qtr * hexPixels;
            int row0 = Math.Max(0, (int)Math.Floor(-ulc.Y / rowStep) - 1);
            int row1 = Math.Min((int)_grid.HexRows - 1, (int)Math.Ceiling((ClientSize.Height - ulc.Y) / rowStep));
            int col0 = Math.Max(0, (int)Math.Floor(-ulc.X / hexPixels) - 1);
            int col1 = Math.Min((int)_grid.HexColumns - 1, (int)Math.Ceiling((ClientSize.Width - ulc.X) / hexPixels));
            PointF[] pts = new PointF[GridGeometry.EDGES];
            for (int row = row0; row <= row1; row++) {
                for (int col = col0; col <= col1; col++) {
                    if (!_grid.ValidColumnRow(new Point(col, row))) continue;
                    PointF[] abs = _grid.GetAbstractPoints(_grid.GetIndex((uint)row, (uint)col));
                    for (int i = 0; i < GridGeometry.EDGES; i++) {
                        pts[i] = new PointF(ulc.X + abs[i].X * hexPixels, ulc.Y + abs[i].Y * hexPixels);
                    }
                    g.DrawPolygon(Pens.Red, pts);
                }
            }
        }
        #endregion

        #region Overrides
        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.Clear(BackColor);
            if (_raster != null) {
                Bitmap bmp = _raster.GenerateBitmapFitted(_scale, _imageUlc, ClientSize);
                if (bmp != null) {
                    Point ofs = ImageOffset;
                    e.Graphics.DrawImage(bmp, ofs.X, ofs.Y, bmp.Width, bmp.Height);
                    bmp.Dispose();
                }
                if (_grid != null && _grid.DistanceEW > 0 && _metersPerPixel > 0) DrawGrid(e.Graphics);
            }
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e) {
            ClampImageUlc();
            base.OnResize(e);
        }

        protected override bool IsInputKey(Keys keyData) {
            switch (keyData & Keys.KeyCode) {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            if (_raster == null) return;
            int dx = 0;
            int dy = 0;
            switch (e.KeyCode) {
                case Keys.Up: dy = -1; break;
                case Keys.Down: dy = 1; break;
                case Keys.Left: dx = -1; break;
                case Keys.Right: dx = 1; break;
                case Keys.Oemplus:
                case Keys.Add:
                    ZoomIn();
                    return;
                case Keys.OemMinus:
                case Keys.Subtract:
                    ZoomOut();
                    return;
                default:
                    return;
            }
            if (e.Control) {
                // The grid cannot move past the image's upper-left corner.
                SetGridOffset(Math.Max(0, _gridUlcX + dx * _gridShift), Math.Max(0, _gridUlcY + dy * _gridShift));
            } else {
                int div = _shiftByHalfScreen ? 2 : 1;
                int stepX = BmpData.GetUnscaledValue(_scale, ClientSize.Width / div);
                int stepY = BmpData.GetUnscaledValue(_scale, ClientSize.Height / div);
                ImageUlc = new Point(_imageUlc.X + dx * stepX, _imageUlc.Y + dy * stepY);
            }
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            Focus();
            base.OnMouseDown(e);
        }
        #endregion
    }
}
