/*
 * Carries the name of a series in an event; it is set once at construction and only read
 * afterward.
 */
using System;

namespace HexSimDomain
{
    public class SeriesEventArgs : EventArgs
    {
        private string _seriesName;

        public SeriesEventArgs(string seriesName)
        {
            _seriesName = seriesName;
        }

        public string SeriesName { get { return _seriesName; } }
    }
}
