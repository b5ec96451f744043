using System.Collections.Generic;

namespace HexSimDomain
{
    /// <summary>
    /// One data set named by a DTS line of a log file: a spatial data series (hexmap or barrier)
    /// that the simulation used.
    /// </summary>
    public class LogFileDataSet
    {
        public enum LogFileDataSetType
        {
            HexMap,
            Other
        }

        private LogFileDataSetType _type;
        private string _name;
        private uint _cycleLength;
        private List<uint> _timeSteps;

        public LogFileDataSetType Type
        {
            get { return _type; }
        }
        public string Name
        {
            get { return _name; }
        }
        public uint CycleLength
        {
            get { return _cycleLength; }
        }
        public IEnumerable<uint> TimeSteps
        {
            get { return _timeSteps; }
        }

        /// <summary>
        /// data holds the numeric DTS fields from field 3 on: the block size, its file position,
        /// then the series cycle length and the time steps of the series.
        /// </summary>
        public LogFileDataSet(LogFileDataSetType type, string name, uint size, List<uint> data)
        {
            _type = type;
            _name = name;
            _cycleLength = (data.Count > 2) ? data[2] : 0;
            _timeSteps = new List<uint>();
            for (int i = 3; i < data.Count; i++)
            {
                _timeSteps.Add(data[i]);
            }
        }
    }
}
