/*
 * Clips line segments to a rectangle by treating each as P1 + u * (P2 - P1) for u in 0 to 1 and
 * narrowing that range against each of the four edges. Segments left entirely outside, or reduced
 * to a single point, are dropped; the input list is not changed.
 */
using System.Collections.Generic;
using System.Drawing;

namespace HexSimDomain
{
  public class LbClipEngine
  {
    public static List<LineF> GetClippedSegments(RectangleF clipBox, List<LineF> lineSegs)
    {
      List<LineF> clippedSegs = new List<LineF>();
      foreach (LineF curSeg in lineSegs)
      {
        float x1 = curSeg.PT1.X;
        float y1 = curSeg.PT1.Y;
        float x2 = curSeg.PT2.X;
        float y2 = curSeg.PT2.Y;
        bool retval = Clipper(clipBox , ref x1, ref y1, ref x2, ref y2);
        if (retval == true)
        {
          LineF newLine = new HexSimDomain.LineF(x1, y1, x2, y2);
          if (newLine.PT1 != newLine.PT2)
          {
            clippedSegs.Add(newLine);
          }
        }
      }
      return clippedSegs;
    }

    private static bool Clipper(RectangleF clipBox , ref float x1, ref float y1, ref float x2, ref float y2)
    {
      float xmin = clipBox.X;
      float xmax = clipBox.Right;
      float ymin = clipBox.Y;
      float ymax = clipBox.Bottom;
      float u1 = 0.0f;
      float u2 = 1.0f;
      float dx = x2 - x1;
      // Example: box 0 to 10, segment (-5,5) to (5,5): the left edge gives u1 = 0.5 and the rest
      // leave u2 at 1, so the result is (0,5) to (5,5).
      if (Cliptest(-dx, x1 - xmin, ref u1, ref u2))
      {
        if (Cliptest(dx, xmax - x1, ref u1, ref u2))
        {
          float dy = y2 - y1;
          if (Cliptest(-dy, y1 - ymin, ref u1, ref u2))
          {
            if (Cliptest(dy, ymax - y1, ref u1, ref u2))
            {
              // The end point is moved first because both new points are computed from the
              // original x1 and y1.
              if (u2 < 1.0f)
              {
                x2 = x1 + u2 * dx;
                y2 = y1 + u2 * dy;
              }
              if (u1 > 0.0f)
              {
                x1 = x1 + u1 * dx;
                y1 = y1 + u1 * dy;
              }
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// A negative p marks an edge the segment enters and raises u1, a positive p one it leaves and
    /// lowers u2; p of 0 means parallel, rejected only if q shows it lies outside.
    /// </summary>
    private static bool Cliptest(float p , float q , ref float u1, ref float u2)
    {
      bool retval = true;
      if (p < 0.0f)
      {
        float r = q / p;
        if (r > u2)
        {
          retval = false;
        }
        else
        {
          if (r > u1)
          {
            u1 = r;
          }
        }
      }
      else
      {
        if (p > 0.0f)
        {
          float r = q / p;
          if (r < u1)
          {
            retval = false;
          }
          else
          {
            if (r < u2)
            {
              u2 = r;
            }
          }
        }
        else
        {
          if (q < 0.0f)
          {
            retval = false;
          }
        }
      }
      return retval;
    }

  }
}
