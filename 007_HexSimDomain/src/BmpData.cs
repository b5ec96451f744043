/*
 * Reads an uncompressed 8-bit bitmap into a byte array ordered top line first, with each line
 * padded to a 4-byte stride, whether the file stores its lines bottom-up or top-down. Write crops
 * a rectangle of that array back to a file: it computes _fileSize, and then WriteHeader,
 * WriteColorMap and the bottom-up pixel lines follow in that order. GetColorUsage and
 * GetInvalidColorIndices count palette indices in an area. MakeBitmap builds scaled 8bpp indexed
 * display bitmaps whose palette entries can be overridden by active categories. Write and the
 * display methods work from the _width, _height, _mapLength, _colors and _pixelData that Load
 * fills.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// An 8-bit palettized (256 color, uncompressed) bitmap file: reads it, writes all or part of
    /// it, reports color usage and makes scaled display bitmaps.
    /// Pixel data is held top line first, each line PixelDataStride bytes long.
    /// </summary>
    public class BmpData
    {
        /// <summary>
        /// The file header holds the signature, file size, reserved word and pixel data offset. The
        /// info header holds the 40-byte size, dimension and format fields written by WriteHeader.
        /// </summary>
        private const int FILE_HEADER_SIZE = 14;
        private const int INFO_HEADER_SIZE = 40;

        protected byte[] _pixelData;
        protected int _width;
        protected int _height;
        protected int _mapLength;       // number of palette entries
        /// <summary>
        /// Equals PixelDataStride times _height after Load. Write does not update it.
        /// </summary>
        protected int _imgLength;       // bytes of pixel data in the file
        protected int _fileSize;
        /// <summary>
        /// Palette read by Load. Indices at or above _mapLength have no entry here.
        /// </summary>
        protected Color[] _colors;

        private string _fileName;
        private PixelCategories _categories;

        #region Properties

        public byte[] PixelData
        {
            get { return _pixelData; }
        }

        /// <summary>
        /// Bytes per pixel line: the width rounded up to a multiple of 4.
        /// </summary>
        public int PixelDataStride
        {
            // Example: a width of 10 gives (10 + 3) / 4 * 4 = 12 bytes per line, so 2 padding
            // bytes follow each line.
            get { return (_width + 3) / 4 * 4; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public int Width
        {
            get { return _width; }
        }

        public int Height
        {
            get { return _height; }
        }

        public Color[] ColorEntries
        {
            get { return _colors; }
        }

        /// <summary>
        /// Categories whose colors replace the palette entries of active categories in generated
        /// bitmaps.
        /// </summary>
        public PixelCategories Categories
        {
            set { _categories = value; }
        }

        #endregion

        public BmpData()
        {
            _pixelData = new byte[0];
            _colors = new Color[0];
            _fileName = "";
        }

        #region File IO

        public MethodResult Load(string fullName)
        {
            MethodResult result = new MethodResult(true);
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(fullName)))
                {
                    // The first two bytes must be the "BM" signature.
                    if (br.ReadByte() != 'B' || br.ReadByte() != 'M')
                    {
                        result.Text = "\"" + fullName + "\" is not a bitmap file.";
                        result.Status = false;
                        return result;
                    }
                    br.ReadUInt32();                    // file size
                    br.ReadUInt32();                    // reserved
                    // Offset of the pixel data from the start of the file, used for the seek
                    // below.
                    uint dataOffset = br.ReadUInt32();
                    // Size of the info header. The palette is found right after it, so headers
                    // longer than 40 bytes are still read correctly.
                    uint infoSize = br.ReadUInt32();
                    int width = br.ReadInt32();
                    int height = br.ReadInt32();
                    br.ReadUInt16();                    // planes
                    ushort bitCount = br.ReadUInt16();
                    uint compression = br.ReadUInt32();
                    br.ReadUInt32();                    // image size
                    br.ReadInt32();                     // x pixels per meter
                    br.ReadInt32();                     // y pixels per meter
                    uint colorsUsed = br.ReadUInt32();

                    // Only bitCount 8 with no compression is accepted. A zero height or a
                    // non-positive width is rejected.
                    if (bitCount != 8 || compression != 0 || width <= 0 || height == 0)
                    {
                        result.Text = "\"" + fullName + "\" is not an uncompressed 8-bit (256 color) bitmap.";
                        result.Status = false;
                        return result;
                    }

                    // A top-down bitmap has a negative height.
                    bool bottomUp = height > 0;
                    _width = width;
                    _height = Math.Abs(height);
                    // A colorsUsed of 0 means a full 256-entry palette, and values above 256 are
                    // capped at 256.
                    _mapLength = (colorsUsed == 0 || colorsUsed > 256) ? 256 : (int)colorsUsed;

                    br.BaseStream.Seek(FILE_HEADER_SIZE + infoSize, SeekOrigin.Begin);
                    _colors = new Color[_mapLength];
                    for (int i = 0; i < _mapLength; i++)
                    {
                        byte b = br.ReadByte();
                        byte g = br.ReadByte();
                        byte r = br.ReadByte();
                        br.ReadByte();
                        // The fourth byte of each entry is skipped, so every color is opaque.
                        _colors[i] = Color.FromArgb(r, g, b);
                    }

                    int stride = PixelDataStride;
                    // Example: width 10 and height 3 give 12 * 3 = 36 bytes.
                    _imgLength = stride * _height;
                    _pixelData = new byte[_imgLength];
                    br.BaseStream.Seek(dataOffset, SeekOrigin.Begin);
                    for (int line = 0; line < _height; line++)
                    {
                        int y = bottomUp ? _height - 1 - line : line;
                        // A short read means the file ends early. The exception is caught below
                        // and reported as a read failure.
                        if (br.Read(_pixelData, y * stride, stride) != stride)
                            throw new EndOfStreamException("The bitmap pixel data is incomplete.");
                    }
                    // Records the actual file length, not the header's file size field that was
                    // skipped.
                    _fileSize = (int)br.BaseStream.Length;
                    _fileName = fullName;
                }
            }
            catch (Exception exc)
            {
                result.Status = false;
                result.Text = "Cannot read bitmap file \"" + fullName + "\".\n" + exc.Message;
            }
            return result;
        }

        /// <summary>
        /// Writes the area of the image (image coordinates, top left origin) as a bitmap file.
        /// </summary>
        public MethodResult Write(string fullName, Rectangle area)
        {
            MethodResult result = new MethodResult(true);
            Rectangle image = new Rectangle(0, 0, _width, _height);
            // The area must lie wholly inside the image and have a positive width and height.
            if (!image.Contains(area) || area.Width <= 0 || area.Height <= 0)
            {
                result.Status = false;
                result.Text = "The area to write lies outside the image.";
                return result;
            }

            BinaryWriter bWtr = null;
            try
            {
                // Output lines are padded to 4 bytes. For example, an area 5 wide gives an
                // outStride of 8.
                int outStride = (area.Width + 3) / 4 * 4;
                // Must be set before WriteHeader, which writes it. Example: a 256-color palette
                // and a 5x2 area give 14 + 40 + 1024 + 16 = 1094.
                _fileSize = FILE_HEADER_SIZE + INFO_HEADER_SIZE + 4 * _mapLength + outStride * area.Height;

                bWtr = new BinaryWriter(File.Create(fullName));
                result = WriteHeader(bWtr, area);
                // The result fails if either the header or the color map step fails.
                result.AND(WriteColorMap(bWtr));

                // Lines are stored bottom-up.
                byte[] line = new byte[outStride];
                int stride = PixelDataStride;
                // The bottom row of the area is written first, to match the positive height that
                // WriteHeader writes.
                for (int y = area.Bottom - 1; y >= area.Top; y--)
                {
                    // Only area.Width bytes are copied into line, so its padding bytes keep their
                    // initial zeros.
                    Array.Copy(_pixelData, y * stride + area.X, line, 0, area.Width);
                    bWtr.Write(line);
                }
            }
            catch (Exception exc)
            {
                result.Status = false;
                result.Text = "Cannot write bitmap file \"" + fullName + "\".\n" + exc.Message;
            }
            finally
            {
                if (bWtr != null)
                    bWtr.Close();
            }
            return result;
        }

        /// <summary>
        /// Writes the file and info headers for an image the size of the area, using _fileSize and
        /// _mapLength.
        /// </summary>
        protected MethodResult WriteHeader(BinaryWriter bWtr, Rectangle area)
        {
            // Computed the same way as outStride in Write.
            int stride = (area.Width + 3) / 4 * 4;
            bWtr.Write((byte)'B');
            bWtr.Write((byte)'M');
            bWtr.Write((uint)_fileSize);
            bWtr.Write(0u);                                                         // reserved
            // Pixel data starts right after the headers and the _mapLength 4-byte palette entries
            // that WriteColorMap writes.
            bWtr.Write((uint)(FILE_HEADER_SIZE + INFO_HEADER_SIZE + 4 * _mapLength)); // pixel data offset
            bWtr.Write((uint)INFO_HEADER_SIZE);
            bWtr.Write(area.Width);
            // A positive height declares the bottom-up line order that Write uses.
            bWtr.Write(area.Height);
            bWtr.Write((ushort)1);                                                  // planes
            bWtr.Write((ushort)8);                                                  // bits per pixel
            bWtr.Write(0u);                                                         // no compression
            // Byte size of the padded pixel data.
            bWtr.Write((uint)(stride * area.Height));
            bWtr.Write(0);                                                          // x pixels per meter
            bWtr.Write(0);                                                          // y pixels per meter
            bWtr.Write((uint)_mapLength);                                           // colors used
            bWtr.Write(0u);                                                         // colors important
            return new MethodResult(true);
        }

        /// <summary>
        /// Writes _mapLength palette entries as blue, green, red, 0.
        /// </summary>
        protected MethodResult WriteColorMap(BinaryWriter bWtr)
        {
            for (int i = 0; i < _mapLength; i++)
            {
                // Entries are written in blue, green, red order with a zero fourth byte, the
                // layout that Load reads.
                bWtr.Write(_colors[i].B);
                bWtr.Write(_colors[i].G);
                bWtr.Write(_colors[i].R);
                bWtr.Write((byte)0);
            }
            return new MethodResult(true);
        }

        #endregion

        #region Color data

        public int[] GetColorUsage()
        {
            return GetColorUsage(new Rectangle(0, 0, _width, _height));
        }

        /// <summary>
        /// Pixel count of each of the 256 color indices within the area.
        /// </summary>
        public int[] GetColorUsage(Rectangle area)
        {
            // Indexed directly by pixel byte value, so all 256 possible indices have a slot.
            int[] usage = new int[256];
            // Clips the area to the image. An area wholly outside it becomes empty and every count
            // stays 0.
            area.Intersect(new Rectangle(0, 0, _width, _height));
            int stride = PixelDataStride;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    usage[_pixelData[y * stride + x]]++;
            return usage;
        }

        public byte[] GetInvalidColorIndices()
        {
            return GetInvalidColorIndices(new Rectangle(0, 0, _width, _height));
        }

        /// <summary>
        /// Color indices used within the area that have no palette entry.
        /// </summary>
        public byte[] GetInvalidColorIndices(Rectangle area)
        {
            int[] usage = GetColorUsage(area);
            List<byte> invalid = new List<byte>();
            // Only indices from _mapLength to 255 are checked. With a full 256-entry palette the
            // loop never runs and the result is empty.
            for (int i = _mapLength; i < usage.Length; i++)
                if (usage[i] > 0) invalid.Add((byte)i);
            return invalid.ToArray();
        }

        public Color GetPixelColor(int x, int y)
        {
            // x and y must lie within the image, and the pixel's index must be below _mapLength.
            return _colors[_pixelData[y * PixelDataStride + x]];
        }

        #endregion

        #region Display bitmaps

        public Bitmap GenerateBitmap(int scale)
        {
            return GenerateBitmap(scale, new Rectangle(0, 0, _width, _height));
        }

        /// <summary>
        /// A bitmap of the area, enlarged (scale above 1) or reduced (negative scale).
        /// </summary>
        public Bitmap GenerateBitmap(int scale, Rectangle area)
        {
            // The area's upper-left corner is the source origin. Only the size is scaled.
            return MakeBitmap(scale, area.Location,
                new Size(GetScaledValue(scale, area.Width), GetScaledValue(scale, area.Height)));
        }

        /// <summary>
        /// A bitmap of the image from ulc on, scaled, and cut to maxSize.
        /// </summary>
        public Bitmap GenerateBitmapFitted(int scale, Point ulc, Size maxSize)
        {
            // Example: scale 2, image width 100 and ulc.X 30 give 140, which is then cut to
            // maxSize.Width.
            int width = Math.Min(GetScaledValue(scale, _width - ulc.X), maxSize.Width);
            int height = Math.Min(GetScaledValue(scale, _height - ulc.Y), maxSize.Height);
            return MakeBitmap(scale, ulc, new Size(width, height));
        }

        public int GetScaledWidth(int scale)
        {
            return GetScaledValue(scale, _width);
        }

        public int GetScaledHeight(int scale)
        {
            return GetScaledValue(scale, _height);
        }

        /// <summary>
        /// Image pixels to display pixels: a scale above 1 multiplies, a negative scale divides,
        /// and 0 or 1 leaves the value.
        /// </summary>
        public static int GetScaledValue(int scale, int value)
        {
            // Examples: scale 3 turns 10 into 30, scale -2 turns 10 into 5, and scale 0, 1 or -1
            // leaves 10. Integer division truncates, so scale -3 turns 10 into 3.
            return (scale > 1) ? value * scale : value / ((scale == 0) ? 1 : Math.Abs(scale));
        }

        /// <summary>
        /// Display pixels to image pixels, the reverse of GetScaledValue.
        /// </summary>
        public static int GetUnscaledValue(int scale, int value)
        {
            // Examples: scale 3 turns 31 into 10, and scale -2 turns 5 into 10. A value reduced by
            // truncation does not return to its exact original.
            return (scale > 1) ? value / scale : value * ((scale == 0) ? 1 : Math.Abs(scale));
        }

        private Bitmap MakeBitmap(int scale, Point ulc, Size size)
        {
            // Returns null for an empty size, so callers of the GenerateBitmap methods may receive
            // null.
            if (size.Width <= 0 || size.Height <= 0)
                return null;

            bool bigger = scale > 1;
            int absScale = (scale == 0) ? 1 : Math.Abs(scale);
            Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format8bppIndexed);

            // Entries past the loaded palette are black unless an active category supplies a
            // color.
            ColorPalette pal = bmp.Palette;
            for (int i = 0; i < pal.Entries.Length; i++)
            {
                Color c = (i < _mapLength) ? _colors[i] : Color.Black;
                if (_categories != null && _categories.GetCategory(i).Active)
                    c = _categories.GetCategory(i).Color;
                pal.Entries[i] = c;
            }
            // Bitmap.Palette returns a copy, so the edited palette must be assigned back to take
            // effect.
            bmp.Palette = pal;

            BitmapData bits = bmp.LockBits(new Rectangle(0, 0, size.Width, size.Height),
                ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            // Sized to the locked stride, which can exceed size.Width. The trailing bytes stay
            // zero.
            byte[] line = new byte[bits.Stride];
            int stride = PixelDataStride;
            for (int h = 0; h < size.Height; h++)
            {
                // When enlarging, each source row repeats absScale times: with scale 2, h = 0 and
                // h = 1 both read row ulc.Y. When reducing, every absScale-th row is sampled: with
                // scale -2, h = 1 reads row ulc.Y + 2.
                int y = ulc.Y + (bigger ? h / absScale : h * absScale);
                for (int w = 0; w < size.Width; w++)
                {
                    int x = ulc.X + (bigger ? w / absScale : w * absScale);
                    // Display pixels that map past the image's right or bottom edge get index 0.
                    line[w] = (x < _width && y < _height) ? _pixelData[y * stride + x] : (byte)0;
                }
                // Copies a whole stride-length row into the locked memory at Scan0 + h * Stride.
                System.Runtime.InteropServices.Marshal.Copy(line, 0, bits.Scan0 + h * bits.Stride, bits.Stride);
            }
            // The bits must be unlocked before the bitmap is returned and drawn.
            bmp.UnlockBits(bits);
            return bmp;
        }

        #endregion
    }
}
