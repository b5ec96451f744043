/**
 * @file EsriSupport.cs
 * @brief Data structures that provide low-level ESRI shapfile access.
 * 
 * This file contains a set of data structures and methods to support the writing
 * and reading of ESRI .shp files.  ESRI shapefiles normally contain sets of
 * distinctive data spatial data (specifically, point or polyline records), and
 * also a complementary set of metadata that defines both the extent and the 
 * content of its associated point/polyline records.
 *
 * This file defines structures that support these files:
 *  - EsriUtils to provide general support
 *  - EsriMainHeader to support ESRI shapefile header records
 *  - EsriBoundingBox to encapsulate shapFileExtent metadata
 *  - EsriBoundingRange to encpsulate the different X-Y-M shapeFileExtents
 *
 * It provides two readers for .shp files,
 * files that are expected to be in ESRI's ".shp" format, as described in
 * the ESRI (1998) document titled "ESRI Shapefile
 * Technical Description" (available at:
 * http://www.esri.com/library/whitepapers/pdfs/shapefile.pdf)  
 * The two supported record types are point and polyline.
 *
 * EsriPointShpFileReader
 * EsriPolyLineShpFileReader
 * 
 * Both readers have a constructor that takes a
 * fullname that is the path+name of the file to be accessed.  Neither
 * has a default constructor. 
 *
 * Usage:
 *
 * EsriPointShpFileReader dataIn = new EsriPointShpFileReader( dataArchive );
 * try
 * {
 *     while ( dataIn.DataAvailable )
 *     {
 *         EsriPointRecord etr = dataIn.GetNextRecord();
 *         // ...do stuff with the obtained record...
 *     }
 * }
 * catch ( HexSimException ex )
 * {
 * //...oops...error handling goes here...
 * }
 * finally
 * {
 *     dataIn.Close();  // IMPORTANT! 
 * }
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


namespace HexSimDomain
{
    /// <summary>
    /// Provides various ESRI utilities & conversions to support shape file
    /// read & write.
    /// </summary>
    public class EsriUtils
    {
        /// <summary>
        /// Casts ints to have the "other" byte ordering.  That is,
        /// | 1 | 2 | 3 | 4 | becomes | 4 | 3 | 2 | 1 |.  This is necessary
        /// because some shape-file integers are stored as big-endian, while
        /// BinaryReader and BinaryWriter read and write little-endian.
        /// </summary>
        public static int FlipEndian(int iVal)
        {
            byte[] src = BitConverter.GetBytes(iVal);
            // The result always has four bytes, the length of an Int32, so indexes 0 to 3 are
            // valid.
            byte[] dst = new byte[src.Length];
            dst[0] = src[3];
            dst[1] = src[2];
            dst[2] = src[1];
            dst[3] = src[0];
            // Applying this twice gives back the original value, so the same call is used for both
            // reading and writing.
            return BitConverter.ToInt32(dst, 0);
        }
    }

    /// <summary>
    /// An (X^,Y^) 2D point structure in original coordinates with standard Cartesian ordering
    /// </summary>
    public struct EsriPoint : IEsriShpElement
    {
        private double _x;
        /// <summary>
        /// Encapsulates Esri source-domain left & right position information
        /// </summary>
        public double X
        {
            get { return _x; }
            set { _x = value; }
        }
        private double _y;
        /// <summary>
        /// Encapsulates Esri source-domain bottom & top position information.
        /// </summary>
        public double Y
        {
            get { return _y; }
            set { _y = value; }
        }
        /// <summary>
        /// Provides byte count of X & Y double-precision fields; excludes any padding
        /// insert by the run-time compiler for memory access efficiency.
        /// </summary>
        public int ByteCount
        {
            get { return (2 * sizeof(double)); }
        }
        /// <summary>
        /// Constructor to support input/output of X-Y fields found in some shape-file sets.
        /// </summary>
        public EsriPoint(double x, double y)
        {
            _x = x;
            _y = y;
        }
        /// <summary>
        /// Reads double-precision X & Y fields only.
        /// </summary>
        public void Read(BinaryReader bRdr)
        {
            _x = bRdr.ReadDouble();
            _y = bRdr.ReadDouble();
        }
        /// <summary>
        /// Writes double-precision X & Y fields only.
        /// </summary>
        public void Write(BinaryWriter bWtr)
        {
            bWtr.Write(_x);
            bWtr.Write(_y);
        }
        /// <summary>
        /// Provice in-line string of current contents.
        /// </summary>
        public string AsString()
        {
            StringBuilder sb = new StringBuilder("EsriPoint: ");
            sb.AppendFormat(" x={0}, y={1}", X, Y);
            return sb.ToString();
        }
    }
    /// <summary>
    /// Defines 1D extent (min,max) between which a set of all values fall into.
    /// </summary>
    public struct EsriBoundingRange : IEsriShpElement
    {
        private double _min;
        /// <summary>
        /// Qualifying entity regarding lower limit of unsorted data.
        /// </summary>
        public double Min
        {
            get { return _min; }
            set { _min = value; }
        }
        private double _max;
        /// <summary>
        /// Qualifying entity regarding higher limit of unsorted data.
        /// </summary>
        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }
        /// <summary>
        /// Provides number of bytes, excluding runtime padding.
        /// </summary>
        public int ByteCount
        {
            get { return (2 * (sizeof(double))); }
        }
        /// <summary>
        /// Initializes Esri boundary range in one supplied axis.
        /// </summary>
        public EsriBoundingRange(double min, double max)
        {
            _min = min;
            _max = max;
        }
        /// <summary>
        /// Reads ESRI double Min & Max (for file format) members.
        /// </summary>
        public void Read(BinaryReader bRdr)
        {
            _min = bRdr.ReadDouble();
            _max = bRdr.ReadDouble();
            // Ranges read from a file must have min ≤ max; an inverted range stops the read.
            if (_min > _max)
            {
                throw new HexSimException("Read values: min > max");
            }
        }
        /// <summary>
        /// Writes ESRI double Min & Max (for file format) members.
        /// </summary>
        public void Write(BinaryWriter bWtr)
        {
            bWtr.Write(_min);
            bWtr.Write(_max);
        }
        /// <summary>
        /// Provides string convenience given a Read()-loaded range.
        /// </summary>
        public string AsString()
        {
            StringBuilder sb = new StringBuilder("EsriBoundingRange:");
            sb.AppendFormat(" min={0} max={1}", _min, _max);
            return sb.ToString();
        }
    }
    /// <summary>
    /// Defines a contiguous 2D block, having X & Y bounding range
    /// </summary>
    public struct EsriBoundingBox : IEsriShpElement
    {
        private EsriBoundingRange _xRange;
        /// <summary>
        /// X-axis minimum.
        /// </summary>
        public double Xmin
        {
            get { return _xRange.Min; }
            set { _xRange.Min = value; }
        }
        /// <summary>
        /// X-axis maximum.  Xmax() - Xmin() == width of projection domain.
        /// </summary>
        public double Xmax
        {
            get { return _xRange.Max; }
            set { _xRange.Max = value; }
        }
        private EsriBoundingRange _yRange;
        /// <summary>
        /// Y-axis minimum.
        /// </summary>
        public double Ymin
        {
            get { return _yRange.Min; }
            set { _yRange.Min = value; }
        }
        /// <summary>
        /// Y-axis maximum; Ymax() - Ymin() == height of projection domain.
        /// </summary>
        public double Ymax
        {
            get { return _yRange.Max; }
            set { _yRange.Max = value; }
        }
        /// <summary>
        /// Provides count of all bounding-box member field bytes.
        /// </summary>
        public int ByteCount
        {
            get { return _xRange.ByteCount + _yRange.ByteCount;  }
        }
        /// <summary>
        /// Initialization constructor for two ranges.
        /// </summary>
        public EsriBoundingBox(double xMin, double yMin, double xMax, double yMax)
        {
            _xRange = new EsriBoundingRange(xMin, xMax);
            _yRange = new EsriBoundingRange(yMin, yMax);
        }
        /// <summary>
        /// Reads Esri boundry box for two ranges, four doubles total.
        /// </summary>
        public void Read(BinaryReader bRdr)
        {
            // The file order is Xmin, Ymin, Xmax, Ymax rather than min and max per axis; Write
            // keeps the same order.
            double xMin = bRdr.ReadDouble();
            double yMin = bRdr.ReadDouble();
            double xMax = bRdr.ReadDouble();
            double yMax = bRdr.ReadDouble();
            _xRange = new EsriBoundingRange(xMin, xMax);
            _yRange = new EsriBoundingRange(yMin, yMax);
        }
        /// <summary>
        /// Writes Esri boundry box for two ranges, four doubles total.
        /// </summary>
        public void Write(BinaryWriter bWtr)
        {
            bWtr.Write(_xRange.Min);
            bWtr.Write(_yRange.Min);
            bWtr.Write(_xRange.Max);
            bWtr.Write(_yRange.Max);
        }
        /// <summary>
        /// Provice multi-line, human-readable description of member-field contents.
        /// </summary>
        public string AsString()
        {
            StringBuilder sb = new StringBuilder("EsriBoundingBox:");
            sb.Append(Environment.NewLine);
            sb.AppendFormat("(X) {0}", _xRange.AsString());
            sb.Append(Environment.NewLine);
            sb.AppendFormat("(Y) {0}", _yRange.AsString());
            return sb.ToString();
        }
    }
    /// <summary>
    /// Controls read/write of standard format-independent single-type 
    /// (read=write type: either point or polyline) Esri .shp shape file.
    /// </summary>
    public struct EsriMainHeader : IEsriShpRecord
    {
        private const int ESRI_SHP_FILE_CODE = 9994;
        private const int ESRI_SHP_VERSION = 1000;

        // _fileCode is preset to 9994
        private int _fileCode;
        // _fileLength is set by the caller through FileLength.
        private int _fileLength;
        // _version is preset to 1000.
        private int _version;
        private EsriShapeType _shapeType;
        /// <summary>
        /// Read-only ESRI shape identifier; type describes the content of
        /// the file's records.
        /// </summary>
        public EsriShapeType ShapeType { get { return _shapeType; } }

        // _xyBox encapsulates a contiguous 2D section of the coordinate space
        private EsriBoundingBox _xyBox;

        // _zBox, if used at all, is written as _zBox( 0.0, 0.0 ) so that arbitrary
        // ArcGIS .shp files can be read, exercising their minimal Z-value support.
        private EsriBoundingRange _zBox;

        // _mBox, if used at all, is written _mBox( 0.0, 0.0 ) so that arbitrary
        // ArcGIS .shp files can be read, exercising their minimal M-value support.
        private EsriBoundingRange _mBox;

        /// <summary>
        /// Summarizes number of bytes of the main header: 36 bytes of
        /// integer fields plus the _xyBox, _zBox and _mBox sizes.
        /// </summary>
        public int ByteCount
        {
            // The 36 bytes are nine Int32 fields: the code, 5 unused values, the length, the
            // version and the type; with 64 bytes of boxes the total is 100.
            get { return 36 + _xyBox.ByteCount + _zBox.ByteCount + _mBox.ByteCount; }
        }
        /// <summary>
        /// File length as stored in the header; set by the caller after
        /// counting the bytes written to the file.
        /// </summary>
        public int FileLength
        {
            get { return _fileLength; }
            set { _fileLength = value; }
        }

        /// <summary>
        /// The minimum bounding rectangle (using rectangles as convenient shorthand) as
        /// described in the header record of a .shp file.
        /// </summary>
        public System.Drawing.RectangleF BoundingRectangleF
        {
            get
            {
                float xmin = (float)_xyBox.Xmin;
                float ymin = (float)_xyBox.Ymin;
                float width = (float)(_xyBox.Xmax - _xyBox.Xmin);
                float height = (float)(_xyBox.Ymax - _xyBox.Ymin);
                return new System.Drawing.RectangleF(xmin, ymin, width, height);
            }
        }

        /// <summary>
        /// Default-range constructor for header of shape type includes z- and
        /// m-extents, all preset to (0.0, 0.0).
        /// </summary>
        public EsriMainHeader(EsriShapeType shapeType)
            : this(shapeType, new EsriBoundingBox(0, 0, 0, 0),
            new EsriBoundingRange(0, 0), new EsriBoundingRange(0, 0))
        { }
        /// <summary>
        /// Alternative constructor with z- and m-box zero.
        /// </summary>
        public EsriMainHeader(EsriShapeType shapeType, EsriBoundingBox xyBox)
            : this(shapeType, xyBox, new EsriBoundingRange(0, 0), new EsriBoundingRange(0, 0))
        { }
        /// <summary>
        /// Full constructor includes z- and m-extents.
        /// </summary>
        public EsriMainHeader(EsriShapeType shapeType,
            EsriBoundingBox xyBox, EsriBoundingRange zBox, EsriBoundingRange mBox)
        {
            _fileCode = ESRI_SHP_FILE_CODE;
            // Default file length.
            _fileLength = 50;
            _version = ESRI_SHP_VERSION;
            _shapeType = shapeType;
            _xyBox = xyBox;
            _zBox = zBox;
            _mBox = mBox;
        }
        /// <summary>
        /// Provides support for IEsriRecord Read().
        /// </summary>
        public void Read(BinaryReader bRdr)
        {
            // The file code and the length are big-endian, while the version and the shape type
            // are little-endian, so only these two are flipped.
            _fileCode = EsriUtils.FlipEndian(bRdr.ReadInt32());
            // Skip five (5) otherwise unused 32-bit int values.
            bRdr.BaseStream.Seek((5 * sizeof(Int32)), SeekOrigin.Current);
            // Adjust for dual-endian-ness.
            _fileLength = EsriUtils.FlipEndian(bRdr.ReadInt32());
            // The read values are not checked, so a wrong code, version or shape type does not
            // cause this method to fail.
            _version = bRdr.ReadInt32();
            _shapeType = (EsriShapeType)bRdr.ReadInt32();
            _xyBox.Read(bRdr);
            _zBox.Read(bRdr);
            _mBox.Read(bRdr);
        }
        /// <summary>
        /// Provides support for IEsriRecord Write(); unknown or invalid EsriType values 
        /// do not successfully write & will cause failure of readers expecting conformant
        /// files.
        /// </summary>
        public void Write(BinaryWriter bWtr)
        {
            bWtr.Write(EsriUtils.FlipEndian(_fileCode));
            // Five unused 32-bit ints, i.e. 20 bytes of zeros.
            Int32 zInt = 0;
            for (int i = 0; i < 5; i++)
            {
                bWtr.Write(zInt);
            }
            bWtr.Write(EsriUtils.FlipEndian(_fileLength));
            bWtr.Write(_version);
            bWtr.Write((Int32)_shapeType);
            _xyBox.Write(bWtr);
            _zBox.Write(bWtr);
            _mBox.Write(bWtr);
        }

        #region Description

        /// <summary>
        /// Provides multi-line, human-readable description of internal state.
        /// </summary>
        public string AsString()
        {
            string nl = Environment.NewLine;
            StringBuilder sb = new StringBuilder("= EsriMainHeader:");
            sb.AppendFormat("{0}File Code = {1}", nl, _fileCode);
            sb.AppendFormat("{0}File Length = {1}", nl, _fileLength);
            sb.AppendFormat("{0}File Version = {1}", nl, _version);
            sb.AppendFormat("{0}Shape Type = {1}", nl, (int)_shapeType);
            sb.AppendFormat(" (\"{0}\")", _shapeType);
            sb.AppendFormat("{0}(_xyBox) = {1}", nl, _xyBox.AsString());
            sb.AppendFormat("{0}(_zBox) = {1}", nl, _zBox.AsString());
            sb.AppendFormat("{0}(_mBox) = {1}", nl, _mBox.AsString());
            return sb.ToString();
        }

        #endregion // Description
    }
    /// <summary>
    /// Record (not .shp header) containing type information & shape location.
    /// </summary>
    public class EsriPointRecord : IEsriShpRecord
    {
        private EsriPoint _pt;
        /// <summary>
        /// The const is unused here; ShapeType gives Point directly.
        /// </summary>
        private const EsriShapeType _shapeType = EsriShapeType.Point;
        /// <summary>
        /// The X value of the point.
        /// </summary>
        public double X
        {
            get { return _pt.X; }
            set { _pt.X = value; }
        }
        /// <summary>
        /// The Y value of the point.
        /// </summary>
        public double Y
        {
            get { return _pt.Y; }
            set { _pt.Y = value; }
        }
        /// <summary>
        /// Shape/record type, always point.
        /// </summary>
        public EsriShapeType ShapeType 
        { get { return EsriShapeType.Point; } }
        /// <summary>
        /// Number of bytes of the record's content: the shape type plus the
        /// point; excludes padding added by the .NET run-time framework.
        /// </summary>
        public int ByteCount
        {
            get { return sizeof(Int32) + _pt.ByteCount; }
        }
        /// <summary>
        /// Constructor is only way to initialize point contents.
        /// </summary>
        public EsriPointRecord(double x, double y)
        {
            _pt = new EsriPoint(x, y);
        }
        /// <summary>
        /// Provides support for IEsriRecord Read().  Records for non-valid types do not successfully read.
        /// </summary>
        public void Read(BinaryReader bRdr)
        {
            EsriShapeType foundType = (EsriShapeType)bRdr.ReadInt32();
            // A record of any other shape type throws, so one bad record ends reading of the file.
            if (foundType != this.ShapeType)
            {
                string msg = "Unexpected ESRI shape type.\n" +
                    "Expected type: \"" + this.ShapeType + "\"\n" +
                    "Found type: \"" + foundType + "\"\n";
                throw new HexSimException(msg);
            }
            _pt.Read(bRdr);
        }
        /// <summary>
        /// Provides support for IEsriRecord Write().
        /// </summary>
        public void Write(BinaryWriter bWtr)
        {
            // Write the record type...
            bWtr.Write((Int32)EsriShapeType.Point);
            // ...then record content.
            _pt.Write(bWtr);
        }
    }

    /// <summary>
    /// Polyline record provides generalized support for simple and multi-part line-segment strings
    /// composed of paired XY coordinates.  A simple polyline has one part;  a multi-part set of points
    /// track the course of a multi-branch system of lines.  The AddLinePart( ... ) interface should
    /// be used to construct all polyline records.  Currently supports no other variants.
    /// </summary>
    public class EsriPolyLineRecord : IEsriShpRecord
    {
        /// <summary>
        /// The extents start inverted, so the first point added sets all four bounds; an empty
        /// record keeps these sentinel values.
        /// </summary>
        private EsriBoundingBox _xyBox = new EsriBoundingBox(Int32.MaxValue, Int32.MaxValue, Int32.MinValue, Int32.MinValue);
        private List<List<EsriPoint>> _parts = new List<List<EsriPoint>>();
        private const EsriShapeType _shapeType = EsriShapeType.PolyLine;

        /// <summary>
        /// Default constructor provides extents limits, so that first line-part entry will copy
        /// defaults from first point.
        /// </summary>
        public EsriPolyLineRecord()
        { }
        /// <summary>
        /// Supports simple case of a single series of points that interconnect as Part #1
        /// of a single-part polyline set.
        /// </summary>
        /// <param name="linePart">points interconnected as a polyline</param>
        public EsriPolyLineRecord(List<EsriPoint> linePart)
        {
            // An empty list gives an empty record instead of the throw from AddLinePart.
            if (linePart.Count > 0)
            {
                this.AddLinePart(linePart);
            }
        }
        /// <summary>
        /// Flattens a set of polyline parts into a simple list of line segments.
        /// </summary>
        public List<LineF> ToSegmentsList()
        {
            List<LineF> segments = new List<LineF>();
            foreach (List<EsriPoint> part in _parts)
            {
                // Each part must have at least one point, and AddLinePart and Read both require
                // two; for example, a part with 3 points gives 2 segments.
                double x0 = part[0].X;
                double y0 = part[0].Y;
                for (int i = 1; i < part.Count; i++)
                {
                    double xnext = part[i].X;
                    double ynext = part[i].Y;
                    segments.Add(new LineF(x0, y0, xnext, ynext));
                    x0 = xnext;
                    y0 = ynext;
                }
            }
            return segments;
        }

        /// <summary>
        /// Adds a supplied set of points as an independent polyline segment
        /// having at least two points, and updates content metadata.
        /// </summary>
        public void AddLinePart(List<EsriPoint> linePart)
        {
            // A part with fewer than 2 points throws before the bounds change, so a rejected part
            // leaves the record untouched.
            if (linePart.Count < 2)
            {
                throw new HexSimException("linePart arg has < 2 points.");
            }
            foreach (EsriPoint pt in linePart)
            {
                if (pt.X < _xyBox.Xmin) { _xyBox.Xmin = pt.X; }
                if (pt.X > _xyBox.Xmax) { _xyBox.Xmax = pt.X; }
                if (pt.Y < _xyBox.Ymin) { _xyBox.Ymin = pt.Y; }
                if (pt.Y > _xyBox.Ymax) { _xyBox.Ymax = pt.Y; }
            }
            // The list is stored by reference, so if the caller changes it later the bounds will
            // no longer match.
            _parts.Add(linePart);
        }
        /// <summary>
        /// Provide count of line parts in polyline.  Value is an integer that correctly is
        /// zero (0) when no line parts exist.
        /// </summary>
        public int NumParts
        {
            get { return _parts.Count; }
        }
        /// <summary>
        /// Provides total  number of polyline points in all contained lines
        /// </summary>
        public int NumPoints
        {
            get 
            {
                int numPoints = 0;
                foreach (List<EsriPoint> part in _parts)
                {
                    numPoints += part.Count;
                }
                return numPoints;
            }
        }
        /// <summary>
        /// Fixed shape type identifier for polyline record types.
        /// </summary>
        public EsriShapeType ShapeType { get { return EsriShapeType.PolyLine; } }

        /// <summary>
        /// Provides count of bytes NOT including pad bytes that .NET applies.
        /// </summary>
        public int ByteCount
        {
            get
            {
                // Point instance used to obtain the per-point byte count.
                EsriPoint dummy = new EsriPoint(0.0, 0.0);
                // Byte count includes one 4-byte shape-type identifier,
                int size = sizeof(Int32);
                // one structure containing 2 XY tuples of type double,
                size += this._xyBox.ByteCount;
                // plus two 4-byte-integers including NumParts & NumPoints,
                size += sizeof(Int32) * 2;
                // and a data structure holding NumParts indexes into the polyline parts list,
                size += sizeof(Int32) * this.NumParts;
                // and polyline part lists
                size += (dummy.ByteCount * this.NumPoints);
                // For example, 1 part of 2 points gives 4 + 32 + 8 + 4 + 32 = 80 bytes.
                return size;
            }
        }
        /// <summary>
        /// Describes record in approximately ESRI-style prose.
        /// </summary>
        public string AsString()
        {
            string nl = Environment.NewLine;
            StringBuilder sb = new StringBuilder("EsriPolyLineRecord:");
            sb.AppendFormat("{0}ShapeType {1}", nl, (Int32)this.ShapeType);
            sb.AppendFormat(" (\"{0}\")", this.ShapeType);
            sb.AppendFormat("{0}(_xyBox) {1}", nl, this._xyBox.AsString());
            sb.AppendFormat("{0}NumParts {1}", nl, this.NumParts);
            sb.AppendFormat("{0}NumPoint {1}", nl, this.NumPoints);
            foreach (List<EsriPoint> linePart in _parts)
            {
                sb.AppendFormat("{0}Line Part:", nl);
                foreach (EsriPoint esriPt in linePart)
                {
                    sb.AppendFormat("{0}{1}", nl, esriPt.AsString());
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Implements {interface IEsriShpRecord}.Read(...)
        /// </summary>
        /// <param name="bRdr">Supplied BinaryReader</param>
        public void Read(BinaryReader bRdr)
        {
            EsriShapeType foundType = (EsriShapeType)bRdr.ReadInt32();
            // Only polyline records are accepted.
            if (foundType != this.ShapeType)
            {
                string msg = "Unexpected ESRI shape type.\n" +
                    "Expected type: \"" + this.ShapeType + "\"\n" +
                    "Found type: \"" + foundType + "\"\n";
                throw new HexSimException(msg);
            }
            _xyBox.Read(bRdr);
            int numParts = bRdr.ReadInt32();
            int numPoints = bRdr.ReadInt32();
            // Negative counts would break the array size and the sizes checked below.
            if (numParts < 0 || numPoints < 0)
            {
                throw new HexSimException("read negative polyline part or point count");
            }
            if (bRdr.BaseStream.CanSeek)
            {
                long remaining = bRdr.BaseStream.Length - bRdr.BaseStream.Position;
                // The counts are widened to long, so a large value cannot overflow before it is
                // compared with the remaining bytes.
                long needed = (long)numParts * sizeof(Int32) + (long)numPoints * (2 * sizeof(double));
                if (needed > remaining)
                {
                    throw new HexSimException("polyline part or point count exceeds record data");
                }
            }
            // The extra last slot holds numPoints, so the size of the last part comes out of the
            // same subtraction as the rest.
            int[] delimiters = new int[numParts+1];
            for (int i = 0; i < numParts; i++)
            {
                delimiters[i] = bRdr.ReadInt32();
                // Each index must fall between 0 and numPoints; order is not checked, and a
                // falling index makes partSize negative, so that part reads no points and throws.
                if (delimiters[i] < 0 || delimiters[i] > numPoints)
                {
                    throw new HexSimException("read polyline part index out of range");
                }
            }
            delimiters[numParts] = numPoints;
            // Parts left over from an earlier use are cleared, but _xyBox comes from the file and
            // is not worked out from the points.
            _parts.Clear();
            for (int i = 0; i < numParts; i++)
            {
                int partSize = delimiters[i + 1] - delimiters[i];
                List<EsriPoint> aLinePart = new List<EsriPoint>();
                for (int j = 0; j < partSize; j++)
                {
                    EsriPoint point = new EsriPoint();
                    point.Read(bRdr);
                    aLinePart.Add(point);
                }
                // The size is checked after the points are read; the throw still ends the record.
                if (partSize < 2)
                {
                    throw new HexSimException("read line part with < 2 points");
                }
                _parts.Add(aLinePart);
            }
        }
        /// <summary>
        /// Implements IEsriShpRecord.Write()
        /// </summary>
        /// <param name="bWtr">Supplied BinaryWriter</param>
        public void Write(BinaryWriter bWtr)
        {
            bWtr.Write((int)this.ShapeType);
            this._xyBox.Write(bWtr);
            bWtr.Write(this.NumParts);
            bWtr.Write(this.NumPoints);

            // Write the preamble's index values
            int index = 0;
            foreach (List<EsriPoint> linePart in _parts)
            {
                // Each index is the number of points in all earlier parts; for example, parts of 3
                // and 2 points write 0 then 3.
                bWtr.Write(index);
                index += linePart.Count;
            }

            // Write the actual (x,y) points of each line part
            foreach (List<EsriPoint> linePart in _parts)
            {
                foreach (EsriPoint pt in linePart)
                {
                    pt.Write(bWtr);
                }
            }
        }
    }
    /// <summary>
    /// Class encapsulating contents & interaction with an entire .shp file of single-type 
    /// point records
    /// </summary>
    public class EsriPointShpFileReader
    {
        private BinaryReader _bRdr;
        private EsriMainHeader _header;

        /// <summary>
        /// True when the file is still open and has not reached its end.
        /// </summary>
        public bool DataAvailable
        {
            get
            {
                if (_bRdr == null)
                {
                    return false;
                }
                else
                {
                    // The check is only on position against length; a truncated final record
                    // passes here and fails inside Read.
                    bool available = (_bRdr.BaseStream.Position < _bRdr.BaseStream.Length);
                    return available;
                }
            }
        }
        /// <summary>
        /// The minimum bounding rectangle (using rectangles as convenient shorthand) as
        /// described in the header record of a .shp file.
        /// </summary>
        public System.Drawing.RectangleF BoundingRectangleF { get { return _header.BoundingRectangleF; } }
            
        /// <summary>
        /// Constructor opens the file and reads its main header.
        /// </summary>
        /// <param name="fullName">path & name of file to be read</param>
        public EsriPointShpFileReader(string fullName)
        {
            // On a new object the reader is still null, so this call does nothing.
            this.Close();
            // If the header read below throws, the constructor fails and the open stream is never
            // closed by this object.
            _bRdr = new BinaryReader(File.OpenRead(fullName));
            this._header = new EsriMainHeader(EsriShapeType.Point);
            this._header.Read(_bRdr);
        }

        /// <summary>
        /// Wraps next record from an already-open file.  Recommended method.
        /// </summary>
        public EsriPointRecord GetNextRecord()
        {
            // If no data is left, a record at (0, 0) is returned, which looks the same as a real
            // point at the origin; check DataAvailable first.
            EsriPointRecord esriRec = new EsriPointRecord(0.0, 0.0);
            if (DataAvailable)
            {
                // Skip over the per-record header (ignored):
                int recordNum = EsriUtils.FlipEndian(_bRdr.ReadInt32());
                // ...which is immediately followed by the record length,
                // which is also ignored.
                int nextByteCount = EsriUtils.FlipEndian(_bRdr.ReadInt32());
                // Read the record content.
                esriRec.Read(_bRdr);
            }
            return esriRec;
        }
        /// <summary>
        /// Method to close file supervised by this object.
        /// <br>IMPORTANT!!! This method MUST be called or file errors ensue.
        /// </summary>
        public void Close()
        {
            // Close does not set the reader to null, so DataAvailable then touches a closed
            // stream.
            if (_bRdr != null)
            {
                this._bRdr.Close();
            }
        }

    }

    #region Converters

    /// <summary>
    /// Class encapsulating contents & interaction with an entire .shp file of single-type 
    /// polyline records
    /// </summary>
    public class EsriPolyLineShpFileReader
    {
        private BinaryReader _bRdr;
        private EsriMainHeader _header;

        /// <summary>
        /// Returns "true" when more data-record filebytes remain to be read.
        /// </summary>
        public bool DataAvailable
        {
            get
            {
                if (_bRdr == null)
                {
                    return false;
                }
                else
                {
                    bool available = (_bRdr.BaseStream.Position < _bRdr.BaseStream.Length);
                    return available;
                }
            }
        }
        /// <summary>
        /// The minimum bounding rectangle (using rectangles as convenient shorthand) as
        /// described in the header record of a .shp file.
        /// </summary>
        public System.Drawing.RectangleF BoundingRectangleF { get { return _header.BoundingRectangleF; } }

        /// <summary>
        /// Constructor opens the file and reads its main header.
        /// </summary>
        /// <param name="fullName">path & name of file to be read</param>
        public EsriPolyLineShpFileReader(string fullName)
        {
            this.Close();
            _bRdr = new BinaryReader(File.OpenRead(fullName));
            this._header = new EsriMainHeader(EsriShapeType.PolyLine);
            this._header.Read(_bRdr);
        }

        /// <summary>
        /// Wraps next record from an already-open file.  Recommended method.
        /// </summary>
        public EsriPolyLineRecord GetNextRecord()
        {
            // If no data is left, an empty record with no parts is returned.
            EsriPolyLineRecord esriRec = new EsriPolyLineRecord();
            if (DataAvailable)
            {
                // Skip over the per-record header (ignored):
                int recordNum = EsriUtils.FlipEndian(_bRdr.ReadInt32());
                // ...which is immediately followed by the record length,
                // which is also ignored.
                int nextByteCount = EsriUtils.FlipEndian(_bRdr.ReadInt32());
                // Read the record content.
                esriRec.Read(_bRdr);
            }
            return esriRec;
        }
        /// <summary>
        /// Method to close file supervised by this object.
        /// <br>IMPORTANT!!! This method MUST be called or file errors ensue.
        /// </summary>
        public void Close()
        {
            if (_bRdr != null)
            {
                this._bRdr.Close();
            }
        }

    }
    #endregion // Converters
}
