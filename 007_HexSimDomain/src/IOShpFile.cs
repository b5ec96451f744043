using System;
using System.IO;
using System.Collections.Generic;

namespace HexSimDomain
{
    class IOShpFile
    {
        private string _path;
        private string _name;

        private const int ESRI_FILE_CODE = 9994;
        private const int ESRI_VER_NUM = 1000;

        BinaryWriter _writer;

        int _shapeType;         // Point shape or LineArc or polygon - no mixing of shape types

        // fileLength - length of file in words 16-bit, initial value 50 words for header
        int _fileLength;
        // record count
        int _rCount;
        // unused words
        const int UNUSED_INT = 0;
        // starting byte in Shp file
        const int FIRST_SHAPE_POS = 100; 

        double _Xmin, _Xmax, _Ymin, _Ymax, _Zmin, _Zmax, _Mmin, _Mmax;


        public IOShpFile()
        {
            InitInstance();
        }

        public IOShpFile(string path, string name)
        {
            _path = path;
            _name = name;
            InitInstance();
        }

        /// <summary>
        /// The file is created, or truncated if it already exists, so no older bytes remain
        /// past what is written.
        /// </summary>
        public bool OpenShpFile(string pathname)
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

        public void CloseShpFile()
        {
            _writer.Close();
        }

        public bool WriteHeader()
        {
            return WriteHeader(_writer, _fileLength);
        }

        /// <summary>
        /// Byte order follows the shapefile layout: the file code and length are big endian, and
        /// the rest is little endian. BinaryWriter writes little endian.
        /// </summary>
        public bool WriteHeader(BinaryWriter writer, int len)
        {
            // position stream at start of the file
            writer.Seek(0, SeekOrigin.Begin);

            // code is read with BigEndian byte order
            WriteIntBigEndian(writer, ESRI_FILE_CODE);

            // unused bytes
            WriteIntBigEndian(writer, 0);
            WriteIntBigEndian(writer, 0);
            WriteIntBigEndian(writer, 0);
            WriteIntBigEndian(writer, 0);
            WriteIntBigEndian(writer, 0);

            // length of file in 16-bit words
            WriteIntBigEndian(writer, len);

            // version number
            writer.Write(ESRI_VER_NUM);
            // shape code
            writer.Write(_shapeType);
            // bounding box of entire file
             writer.Write(_Xmin);
             writer.Write(_Ymin);
             writer.Write(_Xmax);
             writer.Write(_Ymax);
             writer.Write(_Zmin);
             writer.Write(_Zmax);
             writer.Write(_Mmin);
             writer.Write(_Mmax);
             return true;

        }

        // input - a vector of x,y points in a polygon - assume: x0,y0==xN,yN
        public bool WriteHexagon(List <KeyValuePair <double, double>> pts)
        {
            int parts = 1;
            int numPoints = pts.Count;
            int ptType = 0;
            
            // Only closed hexagons are accepted: six corners plus the first point repeated.
            if (numPoints != 7)
                return false;

            // first time called - polygon
            if (_rCount <= 0)
            {
                // Shape type 5 is polygon.
                _shapeType = 5;
            }
            ++_rCount;

            // record content length in 16-bit words
            int clen = 0;
            // shape type, a 32 bit integer
            clen = clen + 2;

            // bounding box, 4 doubles
            clen = clen + 8 * 2;

            // number of parts and number of points
            clen = clen + 4;
            // part index
            clen = clen + 2;
            // 7 points of 2 doubles each
            clen = clen + 56;

            // find Min, Max for this shape
            double xmin = double.MaxValue,
                ymin = double.MaxValue,
                xmax = double.MinValue,
                ymax = double.MinValue;
            foreach (KeyValuePair<double, double> PAIRS in pts)
            {
                if (PAIRS.Key < xmin)
                {
                    xmin = PAIRS.Key;
                }
                if (PAIRS.Key > xmax)
                {
                    xmax = PAIRS.Key;
                }
                if (PAIRS.Value < ymin)
                {
                    ymin = PAIRS.Value;
                }
                if (PAIRS.Value > ymax)
                {
                    ymax = PAIRS.Value;
                }
                if (PAIRS.Key < _Xmin)
                {
                    _Xmin = PAIRS.Key;
                }
                if (PAIRS.Key > _Xmax)
                {
                    _Xmax = PAIRS.Key;
                }
                if (PAIRS.Value < _Ymin)
                {
                    _Ymin = PAIRS.Value;
                }
                if (PAIRS.Value > _Ymax)
                {
                    _Ymax = PAIRS.Value;
                }
            }

            //
            // write record
            //

            WriteIntBigEndian(_writer, _rCount);
            WriteIntBigEndian(_writer, clen);

            // write shape
            _writer.Write(_shapeType);
            // write MBRs of this shape
            _writer.Write(xmin);
            _writer.Write(ymin);
            _writer.Write(xmax);
            _writer.Write(ymax);

            // number of parts  == 1
            _writer.Write(parts);
            // number of points == 7
            _writer.Write(numPoints);

            // index of first point of the part == 0
            _writer.Write(ptType);

            // write pair values as doubles
            foreach (KeyValuePair<double, double> PAIRS in pts)
            {
                _writer.Write(PAIRS.Key);
                _writer.Write(PAIRS.Value);
            }

            // Each record adds an 8-byte header (4 words) plus its content to the file length.
            _fileLength += 4; // for record header
            _fileLength += clen; // number of 16 bit words in record

            return true;
        }

        public int GetRecordCount()
        {
            return _rCount;
        }

        private void InitInstance()
        {
            _shapeType = 0; // unknown type
            _rCount = 0;

            // file header is 100 bytes or 50 16-bit words
            _fileLength = 50;

            // The extremes start inverted so that the first point sets them. With no records
            // written, the header bounds stay at these extremes.
            _Xmin = double.MaxValue;
            _Xmax = double.MinValue;
            _Ymin = double.MaxValue;
            _Ymax = double.MinValue;
            _Zmin = _Zmax = 0.0;
            _Mmin = _Mmax = 0.0;
        }

        public void WriteIntBigEndian(BinaryWriter writer, int iVal)
        {
            // This takes the bytes in reverse order, which assumes BitConverter is little endian.
            byte[] b = BitConverter.GetBytes(iVal);
            writer.Write(b[3]);
            writer.Write(b[2]);
            writer.Write(b[1]);
            writer.Write(b[0]);
        }
    }
}
