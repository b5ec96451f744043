/*
 * Packages a grid's hex count, row and column counts, narrow flag and hex area as event data that
 * the constructor sets once and nothing can change afterward.
 */
using System;

namespace HexSimDomain
{
    /// <summary>
    /// Used when sending grid change messages.
    /// </summary>
    public class GridChangeEventArgs : EventArgs
    {
        public readonly uint _hexCount;
        public readonly uint _hexRows;
        public readonly uint _hexCols;
        public readonly bool _narrow;
        public readonly double _hexArea;

        /// <summary>
        /// Values are stored unchecked, so count need not equal rows times cols.
        /// </summary>
        public GridChangeEventArgs(uint count, uint rows, uint cols, bool narrow, double area)
        {
            _hexCount = count;
            _hexRows = rows;
            _hexCols = cols;
            _narrow = narrow;
            _hexArea = area;
        }
    }
}
