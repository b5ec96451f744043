using System;
using System.Text;
using System.Drawing;

namespace HexSimDomain
{
    /// <summary>
    /// A structure for using an arbitrary line in space, both floating-point, so that other things
    /// can use it without having to revert to the equation/levels of existence/etc.
    /// </summary>
    public struct LineF
    {
        /// <summary>
        /// Both points at the origin; IsEmpty is true for this value.
        /// </summary>
        public static LineF Empty { get { return new LineF(PointF.Empty, PointF.Empty); } }
        private PointF _pt1;
        private PointF _pt2;

        public LineF(PointF pt1, PointF pt2)
        {
            _pt1 = pt1;
            _pt2 = pt2;
        }
        public LineF(float x1, float y1, float x2, float y2)
        {
            _pt1 = new PointF(x1, y1);
            _pt2 = new PointF(x2, y2);
        }
        public LineF(double x1, double y1, double x2, double y2)
        {
            _pt1 = new PointF((float)x1, (float)y1);
            _pt2 = new PointF((float)x2, (float)y2);
        }

        /// <summary>
        /// Is this structure set to zero?
        /// </summary>
        public bool IsEmpty { get { return _pt1.IsEmpty && _pt2.IsEmpty; } }
        /// <summary>
        /// The first PointF structure
        /// </summary>
        public PointF PT1 { get { return _pt1; } set { _pt1 = value; } }
        /// <summary>
        /// The second PointF structure
        /// </summary>
        public PointF PT2 { get { return _pt2; } set { _pt2 = value; } }

        /// <summary>
        /// The distance between two floating point values in a plane.
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static float Distance(PointF pt1, PointF pt2)
        {
            // The differences are computed in float, so precision is float even though the sum is
            // squared in double.
            double dx = (float)(pt2.X - pt1.X);
            double dy = (float)(pt2.Y - pt1.Y);

            double sqd = dx * dx + dy * dy;

            return (float)Math.Sqrt(sqd);
        }
        /// <summary>
        /// Given three points, determines if the third point is collinear, left or right of the line they define. ONE point is considered the "origin."
        /// </summary>
        /// <param name="ptOrigin"></param>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static float RelativeDirection(PointF ptOrigin, PointF pt1, PointF pt2)
        {
            float left = (pt1.X - ptOrigin.X) * (pt2.Y - ptOrigin.Y);
            float right = (pt2.X - ptOrigin.X) * (pt1.Y - ptOrigin.Y);

            return left - right;
        }
        /// <summary>
        /// Determines the equation of a line given the end points of the line.
        /// Since this is in 2-d, it's of the form: Y = mX + B
        /// </summary>
        /// <param name="first"></param>
        /// <param name="last"></param>
        /// <returns></returns>
        public static PointF LineSlopeIntercept(PointF first, PointF last)
        {
            float slope;
            float intercept;
            // A vertical line has no finite slope, so float.MaxValue marks it and the intercept
            // field holds the x value instead of a y intercept.
            if (first.X == last.X)
            {
                slope = float.MaxValue;
                intercept = first.X;
            }
            else
            {
                // Slope and intercept come back packed as X and Y of a PointF. For (0,1) to (2,5)
                // the result is (2, 1).
                slope = (last.Y - first.Y) / (last.X - first.X);
                intercept = first.Y - slope * first.X;
            }
            return new PointF(slope, intercept);
        }

        /// <summary>
        /// Given the defined set of points in this side, determines the slope intercept of this segment, having the form y = mx + b.
        /// Assumes that points are collinear already.
        /// </summary>
        /// <returns></returns>
        public PointF LineSlopeIntercept()
        {
            return LineSlopeIntercept(this.PT1, this.PT2);
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{LineF:");
            sb.AppendFormat(" {0},", PT1);
            sb.AppendFormat(" {0}", PT2);
            sb.Append("}");
            return sb.ToString();
        }
    }
}
