namespace HexSimDomain
{
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing.Imaging;
    using System.Resources;
    using System.Text;

    public class DbfFieldDescriptor
    {
        /// <summary>
        /// The array size depends on FIELD_DESC_LENGTH, a static field that is initialized before
        /// any instance is created.
        /// </summary>
        private byte[]                      _descriptor = new byte[FIELD_DESC_LENGTH]; // the descriptor of the field: length of descriptor = 32 bytes

        private static int FIELD_DESC_LENGTH = 32;                      // 32 bytes for every field descriptor
        private static byte _ofsName = 0x00;                            // first byte of name in the descriptor array
        private static byte _ofsType = 0x0b;                            // field type is at the 12th byte of the field descriptor
        private static byte _ofsFieldLen = 0x10;                        // field length is at the 17th byte of the descriptor
        private static byte _ofsDecCount = 0x11;                        // decimal point count is at the 18th byte of the descriptor
        private static byte _nameBytes = 0x0b;                          // 10 bytes for name

        public DbfFieldDescriptor(string name, byte type, byte length, byte decimals)
        {
            InitInstance();
            SetName(name);
            SetType(type);
            SetFieldLength(length);
            SetDecimalCount(decimals);
        }

        public void SetName(String fieldName)
        {                // field name max. 10 chars
            // The loop stops at _nameBytes - 1, so at most 10 characters are copied. Longer names
            // are cut short. Unused bytes are set to zero, which is what ends the name in GetName.
            for (int c = _ofsName; c < (_nameBytes - 1); c++)
                if (c < fieldName.Length)
                    _descriptor[c] = (byte)fieldName[c];
                else
                    _descriptor[c] = 0;
        }

        public String GetName()
        {
            StringBuilder s = new StringBuilder();
            for (int c=_ofsName; c < (_nameBytes - 1); c++)
            {
                if (_descriptor[c] == 0)
                    break;
                // Each byte maps straight to a char, so only single-byte characters round-trip.
                s.Append((char)_descriptor[c]);
            }
            return s.ToString();
        }

        public void SetType(byte type)
        {                // field type
            _descriptor[_ofsType] = type;
        }

        public void SetFieldLength(byte length)
        {            // field length
            _descriptor[_ofsFieldLen] = length;
        }

        public void SetDecimalCount(byte decimals)
        {       // decimal point count
            _descriptor[_ofsDecCount] = decimals;
        }

        public byte Type
        {
            get
            {
                return _descriptor[_ofsType];
            }
        }

        public byte GetFieldLength()
        {
            return _descriptor[_ofsFieldLen];
        }

        public byte GetDecimalCount()
        {
            return _descriptor[_ofsDecCount];
        }

        public byte[] GetDescriptor()
        {
            // Returns the live array and not a copy, so changes made by the caller change this
            // descriptor.
            return _descriptor;                 // for output to the database
        }

        public int GetLength()
        {
            return FIELD_DESC_LENGTH;
        }


        private void InitInstance()
        {
        }

    }

}
