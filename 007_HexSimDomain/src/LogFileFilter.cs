using System.Collections.Generic;

namespace HexSimDomain
{
    /// <summary>
    /// The kinds of playback record that LogFile.GetNextRecord returns. Clock and end-of-file
    /// records are always returned, because playback counts steps and stops by them.
    /// </summary>
    public class LogFileFilter
    {
        private List<PvizRecordType> _recordTypes;

        public LogFileFilter()
        {
            _recordTypes = new List<PvizRecordType>();
        }

        public void AddFilter(PvizRecordType recordType)
        {
            if (!_recordTypes.Contains(recordType))
            {
                _recordTypes.Add(recordType);
            }
        }

        public bool Contains(PvizRecordType recordType)
        {
            return _recordTypes.Contains(recordType);
        }
    }
}
