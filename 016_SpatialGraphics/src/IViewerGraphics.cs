/*
 * Declares the drawing operations a viewer surface offers: points, hexagon and polygon outlines
 * and fills, rectangles, lines, text drawing and measuring, copying another surface, and a reset.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SpatialGraphics
{
    public interface IViewerGraphics
    {
        void DrawPoint(int x,int y);
        void DrawHexagon(Point[] pts, Color col);
        void DrawString(string s, int x, int y, int width, int height, Font f, Color c);
        void DrawString(string s, int x, int y, int width, int height, Font f, Color c, StringFormat sf);
        KeyValuePair<int,int> MeasureString(string s, Font f); //width, height
        void FillRectangle(int x, int y, int width, int height);
        void FillRectangle(Color c, int x, int y, int width, int height);
        void FillPolygon(Color c, Point[] pts);
        /// <summary>
        /// The source is another IViewerGraphics, so one surface can be drawn onto another at x, y.
        /// </summary>
        void DrawImage(IViewerGraphics g, int x, int y);
        void DrawLines(Pen p, Point[] pts);
        void DrawLine(Color c,int x1, int y1, int x2, int y2, float width);
        void DrawPolygon(Color c,Point[] pts);
        void Reset();
    }
}
