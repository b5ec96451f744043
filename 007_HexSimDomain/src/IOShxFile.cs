using System;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// Writes the shape index (.shx) file for the records an IOShpFile has written.
    /// </summary>
    class IOShxFile
    {
        // starting byte of the first record in the shp file, in 16-bit words
        private const int FIRST_SHAPE_WORD = 50;
        // record header length in 16-bit words
        private const int RECORD_HEADER_LENGTH = 4;
        // IOShpFile writes only hexagon polygon records: shape type (2), bounding box (16), part
        // and point counts (4), part index (2) and 7 points (56), in 16-bit words
        private const int HEXAGON_CONTENT_LENGTH = 80;

        private IOShpFile _shp;
        private BinaryWriter _writer;

        public IOShxFile(IOShpFile shp)
        {
            _shp = shp;
        }

        public bool OpenShxFile(string pathname)
        {
            if (_writer != null)
            {
                _writer.Close();
            }
            try
            {
                FileStream stream = new FileStream(pathname, FileMode.Create);
                _writer = new BinaryWriter(stream);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public void CloseShxFile()
        {
            _writer.Close();
        }

        /// <summary>
        /// The shx header is the shp header, with the file length of the index: the 50-word
        /// header plus 4 words per record.
        /// </summary>
        public bool WriteHeader()
        {
            return _shp.WriteHeader(_writer, FIRST_SHAPE_WORD + 4 * _shp.GetRecordCount());
        }

        /// <summary>
        /// One index record per shape: its offset in the shp file and its content length, both
        /// big endian 16-bit word counts.
        /// </summary>
        public bool WriteIndex()
        {
            _writer.Seek(2 * FIRST_SHAPE_WORD, SeekOrigin.Begin);
            int offset = FIRST_SHAPE_WORD;
            for (int r = 0; r < _shp.GetRecordCount(); r++)
            {
                _shp.WriteIntBigEndian(_writer, offset);
                _shp.WriteIntBigEndian(_writer, HEXAGON_CONTENT_LENGTH);
                offset += RECORD_HEADER_LENGTH + HEXAGON_CONTENT_LENGTH;
            }
            return true;
        }
    }
}
