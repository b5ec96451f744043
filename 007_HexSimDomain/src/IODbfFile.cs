using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace HexSimDomain
{
    /// <summary>
    /// Reads and writes dBASE III table (.dbf) files: a 32-byte header, 32-byte field descriptors
    /// ended by 0x0D, then fixed-length records that start with a deletion flag byte, then 0x1A.
    /// </summary>
    public class IODbfFile
    {
        private const byte DBF_VERSION = 0x03;          // dBASE III without memo
        private const int HEADER_LENGTH = 32;
        private const byte HEADER_TERMINATOR = 0x0D;
        private const byte END_OF_FILE = 0x1A;
        private const byte RECORD_VALID = 0x20;         // ' ' valid record, '*' deleted record

        private List<DbfFieldDescriptor> _descriptors = new List<DbfFieldDescriptor>();
        private List<string> _fields = new List<string>();   // current record, one string per field

        private FileStream _stream;
        private BinaryReader _reader;
        private BinaryWriter _writer;
        private bool _created;          // true when the file was created for writing

        private int _recCount;
        private int _headerLength;
        private int _recordLength;

        public IODbfFile()
        {
            InitInstance();
        }

        #region Open and close

        /// <summary>
        /// Opens a table for reading, or creates it (replacing any old file) for writing.
        /// </summary>
        public bool OpenDbfFile(string pathname, bool forWrite)
        {
            CloseDbfFile();
            try
            {
                if (forWrite)
                {
                    _stream = new FileStream(pathname, FileMode.Create, FileAccess.ReadWrite);
                    _writer = new BinaryWriter(_stream);
                    _created = true;
                    _recCount = 0;
                }
                else
                {
                    _stream = new FileStream(pathname, FileMode.Open, FileAccess.Read);
                    _reader = new BinaryReader(_stream);
                }
            }
            catch
            {
                CloseDbfFile();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens an existing table to rewrite its header (the descriptors read by ReadHeader,
        /// possibly renamed); the records are left as they are.
        /// </summary>
        public bool OpenDbfFileForModify(string pathname)
        {
            CloseDbfFile();
            try
            {
                _stream = new FileStream(pathname, FileMode.Open, FileAccess.ReadWrite);
                _writer = new BinaryWriter(_stream);
            }
            catch
            {
                CloseDbfFile();
                return false;
            }
            return true;
        }

        /// <summary>
        /// A created table gets its end-of-file marker after the last record. The descriptors and
        /// record count are kept after closing.
        /// </summary>
        public void CloseDbfFile()
        {
            if (_writer != null && _created)
            {
                _writer.Seek(_headerLength + _recCount * _recordLength, SeekOrigin.Begin);
                _writer.Write(END_OF_FILE);
            }
            if (_writer != null) _writer.Close();
            if (_reader != null) _reader.Close();
            if (_stream != null) _stream.Close();
            _writer = null;
            _reader = null;
            _stream = null;
            _created = false;
        }

        #endregion

        #region Header

        /// <summary>
        /// Reads the record count and field descriptors. False when the file is not open or is
        /// not a dBASE table.
        /// </summary>
        public bool ReadHeader()
        {
            _descriptors.Clear();
            _fields.Clear();
            _recCount = 0;
            if (_reader == null)
                return false;
            try
            {
                _stream.Seek(0, SeekOrigin.Begin);
                byte[] header = _reader.ReadBytes(HEADER_LENGTH);
                if (header.Length < HEADER_LENGTH)
                    return false;
                // The low three bits of the version byte are the dBASE level (3 for III to 5).
                int level = header[0] & 0x07;
                if (level != 3 && level != 4 && level != 5)
                    return false;
                int recCount = BitConverter.ToInt32(header, 4);
                int headerLength = BitConverter.ToUInt16(header, 8);
                int recordLength = BitConverter.ToUInt16(header, 10);
                int fieldCount = (headerLength - HEADER_LENGTH - 1) / HEADER_LENGTH;
                if (recCount < 0 || fieldCount < 1 || recordLength < 2 || headerLength > _stream.Length)
                    return false;

                int sumLength = 1;
                for (int i = 0; i < fieldCount; i++)
                {
                    byte[] desc = _reader.ReadBytes(HEADER_LENGTH);
                    // The descriptor array may end early with 0x0D.
                    if (desc.Length < HEADER_LENGTH || desc[0] == HEADER_TERMINATOR)
                        break;
                    StringBuilder name = new StringBuilder();
                    for (int c = 0; c < 11 && desc[c] != 0; c++)
                        name.Append((char)desc[c]);
                    DbfFieldDescriptor fd = new DbfFieldDescriptor(name.ToString().Trim(), desc[11], desc[16], desc[17]);
                    _descriptors.Add(fd);
                    sumLength += desc[16];
                }
                if (_descriptors.Count == 0 || sumLength > recordLength)
                {
                    _descriptors.Clear();
                    return false;
                }

                _recCount = recCount;
                _headerLength = headerLength;
                _recordLength = recordLength;
            }
            catch (IOException)
            {
                _descriptors.Clear();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the header and descriptors at the start of the file, with the number of records
        /// written so far (or read, for a modified table).
        /// </summary>
        public bool WriteHeader()
        {
            if (_writer == null)
                return false;
            try
            {
                // A modified table keeps the lengths it was read with, so its records stay where
                // they are.
                if (_created)
                {
                    _headerLength = HEADER_LENGTH + HEADER_LENGTH * _descriptors.Count + 1;
                    _recordLength = 1;
                    foreach (DbfFieldDescriptor fd in _descriptors)
                        _recordLength += fd.GetFieldLength();
                }

                DateTime today = DateTime.Today;
                _writer.Seek(0, SeekOrigin.Begin);
                _writer.Write(DBF_VERSION);
                _writer.Write((byte)(today.Year - 1900));
                _writer.Write((byte)today.Month);
                _writer.Write((byte)today.Day);
                _writer.Write(_recCount);
                _writer.Write((ushort)_headerLength);
                _writer.Write((ushort)_recordLength);
                _writer.Write(new byte[20]);        // reserved
                foreach (DbfFieldDescriptor fd in _descriptors)
                    _writer.Write(fd.GetDescriptor());
                _writer.Write(HEADER_TERMINATOR);
                _writer.Flush();
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        public int GetDescriptorCount()
        {
            return _descriptors.Count;
        }

        public DbfFieldDescriptor GetDescriptor(int index)
        {
            return _descriptors[index];
        }

        public void SetDescriptor(int index, DbfFieldDescriptor descriptor)
        {
            _descriptors[index] = descriptor;
        }

        /// <summary>
        /// Adds a numeric field of the given width and decimal count (before the file is
        /// written).
        /// </summary>
        public void AddNFieldDesc(string name, int width, int decimals)
        {
            _descriptors.Add(new DbfFieldDescriptor(name, (byte)'N', (byte)width, (byte)decimals));
            _fields.Add("");
        }

        #endregion

        #region Records

        /// <summary>
        /// Reads record recNo (from 0) into the current record. False past the last record.
        /// Deleted records are read like the others, so record numbers stay in file order.
        /// </summary>
        public bool ReadRecord(int recNo)
        {
            if (_reader == null || _descriptors.Count == 0 || recNo < 0 || recNo >= _recCount)
                return false;
            _stream.Seek(_headerLength + (long)recNo * _recordLength, SeekOrigin.Begin);
            byte[] record = _reader.ReadBytes(_recordLength);
            if (record.Length < _recordLength)
                return false;

            _fields.Clear();
            int pos = 1;
            foreach (DbfFieldDescriptor fd in _descriptors)
            {
                int len = fd.GetFieldLength();
                StringBuilder s = new StringBuilder(len);
                // Bytes map straight to chars, as in DbfFieldDescriptor names.
                for (int c = pos; c < pos + len; c++)
                    s.Append((char)record[c]);
                _fields.Add(s.ToString().Trim());
                pos += len;
            }
            return true;
        }

        /// <summary>
        /// Number of fields in the current record.
        /// </summary>
        public int GetColumns()
        {
            return _fields.Count;
        }

        /// <summary>
        /// Text of a field of the current record, without padding.
        /// </summary>
        public string GetColumn(int index)
        {
            return _fields[index];
        }

        /// <summary>
        /// Text of the named field of the current record; dBASE names are not case sensitive.
        /// </summary>
        public string GetString(string columnName)
        {
            for (int i = 0; i < _descriptors.Count; i++)
            {
                if (String.Equals(_descriptors[i].GetName(), columnName, StringComparison.OrdinalIgnoreCase))
                    return _fields[i];
            }
            throw new HexSimException(String.Format("The table has no column \"{0}\".", columnName));
        }

        public int GetInt(string columnName)
        {
            return Int32.Parse(GetString(columnName), CultureInfo.InvariantCulture);
        }

        public void SetFieldData(int field, int value)
        {
            SetField(field, value.ToString(CultureInfo.InvariantCulture));
        }

        public void SetFieldData(int field, double value)
        {
            string format = "F" + _descriptors[field].GetDecimalCount().ToString(CultureInfo.InvariantCulture);
            SetField(field, value.ToString(format, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Appends the current record to the table.
        /// </summary>
        public bool WriteCurrentRecord()
        {
            if (_writer == null)
                return false;
            try
            {
                _writer.Seek(_headerLength + _recCount * _recordLength, SeekOrigin.Begin);
                _writer.Write(RECORD_VALID);
                for (int i = 0; i < _descriptors.Count; i++)
                {
                    string text = _fields[i];
                    int len = _descriptors[i].GetFieldLength();
                    for (int c = 0; c < len; c++)
                        _writer.Write(c < text.Length ? (byte)text[c] : (byte)' ');
                }
                ++_recCount;
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        #endregion

        private void SetField(int field, string text)
        {
            // Numbers are right aligned; one too wide for the field is stored as asterisks, as
            // dBASE does.
            int len = _descriptors[field].GetFieldLength();
            _fields[field] = (text.Length > len) ? new string('*', len) : text.PadLeft(len);
        }

        private void InitInstance()
        {
            _recCount = 0;
            _headerLength = HEADER_LENGTH + 1;
            _recordLength = 1;
            _created = false;
        }
    }
}
