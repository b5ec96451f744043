/*
 * Holds the four edges of a rectangle in UTM meters and derives the north-south and east-west
 * extents by subtracting opposite edges. It compares its edges with another rectangle's using
 * tolerant comparisons and formats the edges as multi-line text.
 */
using System;
using System.Text;

namespace HexSimDomain
{
    /// <summary>
    /// A rectangular region in UTM coordinates (meters).
    /// </summary>
    public class UTMcoordinates
    {
        private double _north;
        private double _south;
        private double _east;
        private double _west;

        public UTMcoordinates()
        {
        }

        public double North
        {
            get { return _north; }
            set { _north = value; }
        }

        public double South
        {
            get { return _south; }
            set { _south = value; }
        }

        public double East
        {
            get { return _east; }
            set { _east = value; }
        }

        public double West
        {
            get { return _west; }
            set { _west = value; }
        }

        public double DistanceNS
        {
            // No order of the edges is enforced: north 5000 and south 2000 give 3000, while
            // swapped edges give -3000.
            get { return _north - _south; }
        }

        public double DistanceEW
        {
            // East 700 and west 200 give 500.
            get { return _east - _west; }
        }

        /// <summary>
        /// The region's extent as (DistanceNS, DistanceEW), the order HexDimensions.LargestHexagon takes.
        /// </summary>
        public DoublePair Size
        {
            get { return new DoublePair(DistanceNS, DistanceEW); }
        }

        /// <summary>
        /// True when the inner region lies within this one, within Qualified tolerance.
        /// </summary>
        public bool WithinQualifiedBounds(UTMcoordinates inner)
        {
            return Qualified.LTEqual(_north, inner.North)
                && Qualified.GTEqual(_south, inner.South)
                && Qualified.LTEqual(_east, inner.East)
                && Qualified.GTEqual(_west, inner.West);
        }

        public string AsString()
        {
            string nl = Environment.NewLine;
            // Each field goes on its own line, and the east and west labels get an extra leading
            // space so their "=" lines up with the longer north and south labels.
            StringBuilder sb = new StringBuilder("UTMcoordinates:");
            sb.Append(nl);
            sb.AppendFormat(" _north={0}{1}", _north, nl);
            sb.AppendFormat(" _south={0}{1}", _south, nl);
            sb.AppendFormat("  _east={0}{1}", _east, nl);
            sb.AppendFormat("  _west={0}{1}", _west, nl);
            return sb.ToString();
        }
    }
}
