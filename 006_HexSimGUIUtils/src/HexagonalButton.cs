/*
 * Draws a button as a hexagon with a colored border that shows its disabled, hover or focus state.
 * Mouse enter and leave events set a hover flag that the next paint reads. Each paint builds an
 * outer and an inset hexagon, clips the control to the outer one, and fills the gap between them
 * as the border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;


namespace HexSimGUIUtils
{
   /// <summary>
   /// A hexagonal button
   /// </summary>
   public class HexagonalButton : Button
   {
      /// <summary>
      /// True between OnMouseEnter and OnMouseLeave; OnPaint uses it to choose the orange outline.
      /// </summary>
      private bool _hasMouse;

      /// <summary>
      /// Constructor
      /// </summary>
      public HexagonalButton()
      {
         InitializeComponent();

         _hasMouse = false;
      }

      /// <summary>
      /// Get a series of points for hexagon in counter-clockwise order starting with top point
      /// </summary>
      /// <param name="boundingRectangle">bounds of the hexagon</param>
      /// <returns>Points of the hexagon</returns>
      private Point[] GetHexagonPoints(Rectangle boundingRectangle)
      {
         // The hexagon has a vertex at top and bottom center, and its side edges span the middle
         // half of the height. For a 40-pixel-tall rectangle: halfHeight 20, quarterheight 10, so
         // the side vertices sit at top+10 and top+30.
         int halfHeight = boundingRectangle.Height / 2;
         int quarterheight = halfHeight / 2;
         int midtopBotton = halfHeight + quarterheight;
         int left = boundingRectangle.Left;
         int middleWidth = left + boundingRectangle.Width / 2;
         int right = boundingRectangle.Right;
         int top = boundingRectangle.Top;
         int midtop = top + quarterheight;
         int midbottom = top + midtopBotton;
         int bottom = boundingRectangle.Bottom;

         // The points run top, right-upper, right-lower, bottom, left-lower, left-upper, so they
         // form one closed polygon with no crossing edges.
         Point[] pts = new Point[6];
         pts[0] = new Point(middleWidth, top);
         pts[1] = new Point(right, midtop);
         pts[2] = new Point(right, midbottom);
         pts[3] = new Point(middleWidth, bottom);
         pts[4] = new Point(left, midbottom);
         pts[5] = new Point(left, midtop);
         return pts;
      }

      #region Mouse, draw overrides
      /// <see cref="Control.OnMouseEnter"/>
      protected override void OnMouseEnter(EventArgs e)
      {
         _hasMouse = true;
         base.OnMouseEnter(e);
      }

      /// <see cref="Control.OnMouseLeave"/>
      protected override void OnMouseLeave(EventArgs e)
      {
         _hasMouse = false;
         base.OnMouseLeave(e);
      }

      /// <see cref="Control.OnPaint"/>
      protected override void OnPaint(PaintEventArgs e)
      {
         Graphics dc = e.Graphics;
         SmoothingMode smoothingMode = dc.SmoothingMode;
         System.Drawing.Drawing2D.GraphicsPath gp = null;
         Brush bgBrush = null;
         System.Drawing.Drawing2D.GraphicsPath gp2 = null;
         Brush bgBrush2 = null;
         Pen pen = null;
         Brush fgBrush = null;
         StringFormat sf = null;
         try
         {
            // Uses the full control size, so the outer hexagon touches all four edges.
            Rectangle r1 = new Rectangle(0, 0, Width, Height);           
            gp = new GraphicsPath();
            gp.AddPolygon(GetHexagonPoints(r1)); // for sizing control
            // Inset by 3 pixels on every side; the outer fill left showing around this inner
            // hexagon is the visible border.
            Rectangle r2 = new Rectangle(3, 3, Width - 6, Height - 6);        
            gp2 = new GraphicsPath();
            gp2.AddPolygon(GetHexagonPoints(r2)); // hexagon for internal part of control fill
            // Clipping the control to the outer hexagon also limits mouse hits to the hexagon. The
            // region is rebuilt on every paint, so it follows any resize.
            Region = new Region(gp);

            // Disabled takes priority over hover, and hover over focus; black is used only when
            // none of these applies.
            Color outlineClr = Color.Black;
            if (!Enabled)
            {
               outlineClr = SystemColors.InactiveBorder;
            }
            else if (_hasMouse)
            {
               outlineClr = Color.Orange;
            }
            else if (Focused)
            {
               outlineClr = Color.CornflowerBlue;
            }

            // The outer fill goes first so that the inner fill covers all of it except the 3-pixel
            // band.
            bgBrush = new SolidBrush(outlineClr);           
            dc.FillPath(bgBrush, gp);

            bgBrush2 = new SolidBrush(BackColor);
            dc.FillPath(bgBrush2, gp2);           

            fgBrush = new SolidBrush(ForeColor);
            sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // Text is centered on the whole client area, not the inner hexagon, so long text can
            // run over the border.
            dc.DrawString(Text, Font, fgBrush, ClientRectangle, sf);

            // The 2-pixel black stroke over the outer path keeps an edge around the colored band.
            pen = new Pen(Color.Black);
            pen.Width = 2.0F;
            dc.DrawPath(pen, gp);
         }
         finally
         {
            // Each object is checked for null because an exception partway through the try block
            // leaves the later ones uncreated.
            if (gp != null)
            {
               gp.Dispose();
            }
            if (bgBrush != null)
            {
               bgBrush.Dispose();
            }
            if (gp2 != null)
            {
               gp2.Dispose();
            }
            if (bgBrush2 != null)
            {
               bgBrush2.Dispose();
            }
            if (fgBrush != null)
            {
               fgBrush.Dispose();
            }

            if (sf != null)
            {
               sf.Dispose();
            }
            if (pen != null)
            {
               pen.Dispose();
            }
         }
      }
      #endregion

      #region Disposal
      /// <see cref="Component.Dispose()"/>
      protected override void Dispose(bool disposing)
      {
         // components is created in InitializeComponent.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #endregion

      #region Windows Form Designer generated code

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() 
      {
         this.components = new System.ComponentModel.Container();
      }
      #endregion
   }
}
