/*
 * Event data for renaming a series or one of its time steps, holding the old and new series names
 * and the old and new steps, all set at construction.
 */
using System;


namespace HexSimDomain
{
    public class SpatialRenamedEventArgs : EventArgs
    {
        private string _oldSeries;
        private uint _oldStep;
        private string _newSeries;
        private uint _newStep;

        /// <summary>
        /// Series-only rename: both steps are filled with uint.MaxValue rather than a real step
        /// number.
        /// </summary>
        public SpatialRenamedEventArgs(string oldSeries, string newSeries)
            :
            this(oldSeries, uint.MaxValue, newSeries, uint.MaxValue)
        { }

        /// <summary>
        /// Step rename within one series: the same name fills both the old and new series fields.
        /// </summary>
        public SpatialRenamedEventArgs(string series, uint oldStep, uint newStep)
            :
            this(series, oldStep, series, newStep)
        { }

        public SpatialRenamedEventArgs(string oldSeries, uint oldStep,
                                        string newSeries, uint newStep)
        {
            _oldSeries = oldSeries;
            _oldStep = oldStep;
            _newSeries = newSeries;
            _newStep = newStep;

        }

        public string OldSeriesName { get { return _oldSeries; } }

        public uint OldTimeStep { get { return _oldStep; } }

        public string NewSeriesName { get { return _newSeries; } }

        public uint NewTimeStep { get { return _newStep; } }



    }
}
