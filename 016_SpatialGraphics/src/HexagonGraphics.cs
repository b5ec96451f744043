using System;
using System.Drawing;

namespace SpatialGraphics
{
    /// <summary>
    /// Pixel geometry of one hexagon of a given width, pointy side up. Vertices run clockwise
    /// from the upper-left one, so edge n (the GridGeometry.GetNeighbors order, 0 = north-east)
    /// lies between points n+1 and n+2.
    /// </summary>
    public class HexagonGraphics
    {
        private static readonly double _sqrt3 = Math.Sqrt(3.0);

        private int _width;
        private int _halfWidth;
        private int _edge;
        private int _triangleHgt;
        private int _height3Qtr;

        public int Width
        {
            get { return _width; }
            set { _width = value; SetDimensions(); }
        }
        public int HalfWidth { get { return _halfWidth; } }
        public int EdgeLength { get { return _edge; } }
        public int TriangleHgt { get { return _triangleHgt; } }
        public int Height { get { return _edge + 2 * _triangleHgt; } }

        /// <summary>
        /// The vertical step from one row to the next: the edge plus one triangle cap.
        /// </summary>
        public int Height3Qtr { get { return _height3Qtr; } }

        /// <summary>
        /// Slope of the upper edges, rise over half the width.
        /// </summary>
        public double Slope { get { return (double)_triangleHgt / (double)_halfWidth; } }

        /// <summary>
        /// Centre of the hexagon relative to the upper-left corner of its bounding box.
        /// </summary>
        public PointF HexCenter { get { return new PointF(_width / 2.0f, Height / 2.0f); } }

        public HexagonGraphics(int width)
        {
            Width = width;
        }

        private void SetDimensions()
        {
            // The row step and the cap are rounded from the exact sizes (width * sqrt(3) / 2 and
            // width / (2 * sqrt(3))) and the edge takes the rest, so rows stay evenly spaced.
            _halfWidth = _width / 2;
            _height3Qtr = (int)Math.Round(_width * _sqrt3 / 2.0);
            _triangleHgt = (int)Math.Round(_width / (2.0 * _sqrt3));
            _edge = _height3Qtr - _triangleHgt;
        }

        /// <summary>
        /// The six vertices, clockwise from the upper-left vertex at (x, y).
        /// </summary>
        public Point[] GetHexagonPoints(int x, int y)
        {
            Point[] pts = new Point[6];
            pts[0] = new Point(x, y);
            pts[1] = new Point(x + _halfWidth, y - _triangleHgt);
            pts[2] = new Point(x + _width, y);
            pts[3] = new Point(x + _width, y + _edge);
            pts[4] = new Point(x + _halfWidth, y + _edge + _triangleHgt);
            pts[5] = new Point(x, y + _edge);
            return pts;
        }

        public Point[] GetHexagonPoints(int x, int y, int inset)
        {
            return InsetCoords(GetHexagonPoints(x, y), inset);
        }

        /// <summary>
        /// The centre of the hexagon at columnRow, in units of unitX pixels across and unitY
        /// pixels down.
        /// </summary>
        public PointF TransformedCoordinates(Point columnRow, int unitX, int unitY)
        {
            float x = columnRow.X * _width + _halfWidth;
            if ((columnRow.Y % 2) != 0) x += _halfWidth;
            float y = columnRow.Y * _height3Qtr + Height / 2.0f;
            return new PointF(x / unitX, y / unitY);
        }

        /// <summary>
        /// Moves each vertex toward the centre so every edge lies inset pixels inside the
        /// original one. An inset of 0 returns the same points.
        /// </summary>
        public static Point[] InsetCoords(Point[] pts, int inset)
        {
            if (inset == 0) return pts;
            float cx = 0;
            float cy = 0;
            foreach (Point p in pts)
            {
                cx += p.X;
                cy += p.Y;
            }
            cx /= pts.Length;
            cy /= pts.Length;
            // A vertex moves along its bisector, which is 30 degrees off the edge normals, so it
            // travels inset / cos(30) to move each edge by inset.
            double dist = inset * 2.0 / _sqrt3;
            Point[] ins = new Point[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                double dx = cx - pts[i].X;
                double dy = cy - pts[i].Y;
                double len = Math.Sqrt(dx * dx + dy * dy);
                if (len == 0)
                {
                    ins[i] = pts[i];
                    continue;
                }
                ins[i] = new Point((int)Math.Round(pts[i].X + dx / len * dist),
                                   (int)Math.Round(pts[i].Y + dy / len * dist));
            }
            return ins;
        }
    }
}
