/*
 * Stamps filled hexagon shapes into a shared byte buffer. A caller sets BytesPerLine as the row
 * stride and supplies the buffer. It then calls DrawHexagon with a fill byte and the index of the
 * shape's top-left corner. Each subclass fills rows of fixed widths through SetRange, stepping one
 * stride per row.
 */
using System;

namespace HexSimDomain
{
    public abstract class HexagonTemplate
    {
        public uint BytesPerLine { get { return this._bytesPerLine; } set { this._bytesPerLine = value; } }

        public void SetImageBuffer(Byte[] imageBuffer)
        {
            this._buffer = imageBuffer;
        }

        public abstract void DrawHexagon(byte value, uint offSet);

        /// <summary>
        /// Writes value into count consecutive bytes from startIdx; count 0 writes nothing. Callers
        /// must keep startIdx + count within buf, or the array access throws.
        /// </summary>
        protected static void SetRange(Byte[] buf, uint startIdx, uint count, Byte value)
        {
            uint endIdx = startIdx + count;
            for (uint i = startIdx; i < endIdx; i++)
            {
                buf[i] = value;
            }
        }

        protected Byte[] _buffer;
        private uint _bytesPerLine;
    }

    public class HexagonTemplate2 : HexagonTemplate
    {
        /// <summary>
        /// A 2x2 block: the loop runs for i = 1 and 2, filling offSet and offSet + BytesPerLine.
        /// </summary>
        public override void DrawHexagon(byte value, uint offSet)
        {
            uint index = offSet;

            for (uint i = 1; i < 3; i++)
            {
                SetRange(this._buffer, index, 2, value);
                index += BytesPerLine;
            }
        }
    }

    public class HexagonTemplate4 : HexagonTemplate
    {
        /// <summary>
        /// Four rows with widths 2, 4, 4, 2; each 2-byte row starts at column 1, which centers it
        /// in the 4-byte width.
        /// </summary>
        public override void DrawHexagon(byte value, uint offSet)
        {
            uint index = offSet;
            SetRange(this._buffer, index + 1, 2, value);

            index += BytesPerLine;
            for (uint i = 2; i < 4; i++)
            {
                SetRange(this._buffer, index, 4, value);
                index += BytesPerLine;
            }

            SetRange(this._buffer, index + 1, 2, value);
        }
    }

    public class HexagonTemplate6 : HexagonTemplate
    {
        /// <summary>
        /// Seven rows with widths 2, 4, then 6 for i = 3 to 5, then 4 and 2; narrow rows are
        /// indented by +2 or +1.
        /// </summary>
        public override void DrawHexagon(byte value, uint offSet)
        {
            uint index = offSet;
            SetRange(this._buffer, index + 2, 2, value);

            index += BytesPerLine;
            SetRange(this._buffer, index + 1, 4, value);

            index += BytesPerLine;
            for (uint i = 3; i < 6; i++)
            {
                SetRange(this._buffer, index, 6, value);
                index += BytesPerLine;
            }

            SetRange(this._buffer, index + 1, 4, value);
            index += BytesPerLine;
            SetRange(this._buffer, index + 2, 2, value);
        }
    }

    public class HexagonTemplate12 : HexagonTemplate
    {
        /// <summary>
        /// Fourteen rows: widths 2, 4, 8, 10, then six full rows of 12, then mirrored. The first
        /// row fills offSet + 5 and offSet + 6.
        /// </summary>
        public override void DrawHexagon(byte value, uint offSet)
        {
            uint index = offSet;
            SetRange(this._buffer, index + 5, 2, value);
            index += BytesPerLine;
            SetRange(this._buffer, index + 4, 4, value);
            index += BytesPerLine;
            SetRange(this._buffer, index + 2, 8, value);
            index += BytesPerLine;
            SetRange(this._buffer, index + 1, 10, value);

            index += BytesPerLine;
            for (uint i = 5; i < 11; i++)
            {
                SetRange(this._buffer, index, 12, value);
                index += BytesPerLine;
            }

            SetRange(this._buffer, index + 1, 10, value);
            index += BytesPerLine;
            SetRange(this._buffer, index + 2, 8, value);
            index += BytesPerLine;
            SetRange(this._buffer, index + 4, 4, value);
            index += BytesPerLine;
            SetRange(this._buffer, index + 5, 2, value);
        }
    }
}
