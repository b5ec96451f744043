/*
 * Event data naming a series and one time step within it; both values are set once in the
 * constructor and only read afterward.
 */
using System;

namespace HexSimDomain
{
    public class SeriesStepEventArgs : EventArgs
    {
        private string _seriesName;
        private uint _timeStep;


        public SeriesStepEventArgs(string series, uint step)
        {
            _seriesName = series;
            _timeStep = step;
        }

        public string SeriesName { get { return _seriesName; } }

        public uint TimeStep { get { return _timeStep; } }

    }
}
