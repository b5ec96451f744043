/*
 * Routes each drawing request to the Graphics returned by GraphicsObj. The base returns null, so a
 * subclass must override GraphicsObj before any drawing method here can run without a null
 * dereference. Brushes and pens built from a color are disposed after each call. Reset is empty
 * here, and subclasses may override it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SpatialGraphics
{
    public class ViewerGDIGraphics : IViewerGraphics
    {
        public virtual Graphics GraphicsObj => null;

        public virtual void DrawPoint(int rawX, int rawY)
        {
            // Fills a 5x5 square centered on the point. For example, (10, 10) covers x and y from
            // 8 through 12.
            Rectangle recNode = new Rectangle(rawX - 2, rawY - 2, 5, 5);
            GraphicsObj.FillRectangle(Brushes.Black, recNode);
        }

        public virtual void DrawHexagon(Point[] pts, Color c)
        {
            SolidBrush fillColor = new SolidBrush(c);
            GraphicsObj.FillPolygon(fillColor, pts);
            // The outline is drawn after the fill, so the black border stays on top.
            GraphicsObj.DrawPolygon(Pens.Black, pts);
            fillColor.Dispose();
        }

        public virtual void DrawString(string s, int x, int y, int width, int height, Font f, Color c)
        {
            Rectangle rec = new Rectangle(x, y, width, height);
            using (SolidBrush brush = new SolidBrush(c))
            {
                GraphicsObj.DrawString(s, f, brush, rec);
            }
        }

        public virtual void DrawString(string s, int x, int y, int width, int height, Font f, Color c, StringFormat sf)
        {
            Rectangle rec = new Rectangle(x, y, width, height);
            using (SolidBrush brush = new SolidBrush(c))
            {
                GraphicsObj.DrawString(s, f, brush, rec, sf);
            }
        }

        public virtual KeyValuePair<int, int> MeasureString(string s, Font f)
        {
            // An "i" is appended, so the measured width exceeds that of s alone. ToSize truncates
            // the float size to whole pixels.
            Size size = GraphicsObj.MeasureString(s + "i", f).ToSize();
            // Key holds the width and Value holds the height.
            return new KeyValuePair<int, int>(size.Width, size.Height);
        }

        public virtual void FillRectangle(int x, int y, int width, int height)
        {
            Rectangle recNode = new Rectangle(x, y, width, height);
            // This overload always uses the fixed AntiqueWhite brush.
            GraphicsObj.FillRectangle(Brushes.AntiqueWhite, recNode);
        }

        public virtual void FillRectangle(Color c, int x, int y, int width, int height)
        {
            Rectangle recNode = new Rectangle(x, y, width, height);
            using (SolidBrush b = new SolidBrush(c))
            {
                GraphicsObj.FillRectangle(b, recNode);
            }
        }

        public virtual void FillPolygon(Color c, Point[] pts)
        {
            SolidBrush fillColor = new SolidBrush(c);
            GraphicsObj.FillPolygon(fillColor, pts);
            fillColor.Dispose();
        }

        public virtual void DrawImage(IViewerGraphics vg, int x, int y)
        {
            // Only a BitmapGDIGraphics source is drawn. Any other IViewerGraphics draws nothing.
            if (vg is BitmapGDIGraphics)
            {
                BitmapGDIGraphics bg = (BitmapGDIGraphics)vg;
                GraphicsObj.DrawImage(bg.TheImage, x, y);
            }
        }

        public virtual void DrawLines(Pen p, Point[] pts)
        {
            GraphicsObj.DrawLines(p, pts);
        }

        public virtual void DrawLine(Color c, int x1, int y1, int x2, int y2, float width)
        {
            using (Pen p = new Pen(c))
            {
                // The width is set before drawing because a Pen created from a color alone has a
                // default width.
                p.Width = width;
                GraphicsObj.DrawLine(p, x1, y1, x2, y2);
            }
        }

        public virtual void DrawPolygon(Color c, Point[] pts)
        {
            using (Pen p = new Pen(c))
            {
                GraphicsObj.DrawPolygon(p, pts);
            }
        }

        public virtual void Reset()
        {
            
        }
    }
}
