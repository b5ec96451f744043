/*
 * Loads georeferenced raster images and places them in UTM coordinates, then gives access to their
 * pixels, colors and generated bitmaps. `RasterData` wraps a bitmap. When it loads, it registers
 * the bitmap from a world file or by default, and then checks that the coordinate extent agrees
 * with image size times pixel size. `AscRasterData` replaces the bitmap with ASCII grid data. It
 * takes its placement from the grid header and draws values as gray levels. `TimeStepMap` keeps
 * per-step spatial data sorted by step number.
 */
namespace HexSimDomain
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Resources;

    //use for sortedlist
    public class TimeStepMap<T> : SortedList<uint, T> where T : SpatialDataTimeStep
    {
        /// <summary>
        /// `SortedList` keeps its keys in ascending order, so this returns the step numbers sorted.
        /// A new array is built on each call.
        /// </summary>
        public                              uint[] Steps
        {
            get
            {
                List<uint> keys             = new List<uint>(this.Keys);
                return keys.ToArray();
            }
        }
    }
}

namespace HexSimDomain
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.IO.Compression;

    /// <summary>
    /// Most members check `_bmpData` for null and return an empty or null result until `Load` has
    /// run. `GetScaledWidth`, `GetScaledHeight` and `GetBitmapRegion` call it without that check,
    /// so they need a loaded image.
    /// </summary>
    public class RasterData
    {
        /// <summary>
        /// Extent of the image in map units, and the ground size of one pixel, which
        /// `RasterToGridOffsets` divides by.
        /// </summary>
        private             UTMcoordinates  _utm;
        private             double          _pixelSize;
        private             BmpData         _bmpData;

        #region Properties

        public                      byte[] Data
        {
            get
            {
                return (_bmpData == null) ? new byte[0] : _bmpData.PixelData;
            }
        }

        public virtual              string PathName
        {
            get
            {
                return (_bmpData == null) ? "" : _bmpData.FileName;
            }
        }

        public virtual  Size        ImageSize
        {
            get
            {
                return (_bmpData == null) ? new Size(0, 0) : new Size(_bmpData.Width, _bmpData.Height);
            }
        }

        public              int     ImageStride
        {
            get
            {
                return (_bmpData == null) ? 0 : _bmpData.PixelDataStride;
            }
        }

        public              Color[] ImageColors
        {
            get
            {
                return (_bmpData == null) ? new Color[0] : _bmpData.ColorEntries;
            }
        }

        public              double  PixelSize
        {
            get
            {
                return _pixelSize;
            }
            set
            {
                _pixelSize                  = value;
            }
        }

        public              UTMcoordinates UTM
        {
            get
            {
                return _utm;
            }
            set
            {
                _utm                        = value;
            }
        }
        #endregion Properties

        public RasterData()
        {
            _pixelSize                      = 0.0d;
            _bmpData                        = null;
        }

        /// <summary>
        /// Fails with "No Image Data Available" before any image is loaded. Otherwise it returns
        /// the bitmap writer's own result.
        /// </summary>
        public MethodResult WriteBmpFile(string fullName, Rectangle area)
        {
            MethodResult                    r = new MethodResult(null != _bmpData);
            if (!r)
            {
                r.Text                      = "No Image Data Available";
                return r;
            }
            r                               = _bmpData.Write(fullName, area);
            return r;
        }
        public virtual MethodResult Load(string bmpName, bool forceDefaultRegistration)
        {
            MethodResult                    r = new MethodResult(true);

            // A new `BmpData` replaces any earlier image before loading, even when the load then
            // fails.
            _bmpData                        = new BmpData();

            r                               = _bmpData.Load(bmpName);
            // Only failures above the Information level stop here. A load that only yields
            // information-level messages still goes on to registration.
            if ((!r) && (r.Level > MethodResult.FailLevel.Information))
                return r;

            // a raster data set doesn't have to  have an spatial information. in this case, by default it is located at 0, and use its own row and column as coordinates.
            // this should be handled here by assigning 0 to north, west; and bmp height and width to south and east
            _utm                            = new UTMcoordinates();
            // World-file registration is tried only when a world file exists next to the image. If
            // reading it fails, default registration is used instead.
            if (forceDefaultRegistration)
                RegisterByDefault();
            else if (File.Exists(EsriWorldFile.GetWorldFileFullName(bmpName)))
            {
                if (!RegisterByWorldFile())
                    RegisterByDefault();
            }
            else
                RegisterByDefault();

            // Checks are skipped once an error-level result exists. The extent must have North
            // above South and East above West, so a zero-height or inverted extent fails.
            if ((r.Level < MethodResult.FailLevel.Error) && ((UTM.North <= UTM.South) || (UTM.East <= UTM.West)))
            {
                r.Text = "Raster Data Dimension Error(s).";
                r.Status = false;
            }

            // The north-south span must match rows times pixel size. For example, 100 rows at 30
            // per pixel need a span of 3000. The east-west check below does the same with columns.
            if (r.Level < MethodResult.FailLevel.Error)
                if (!Qualified.Equal(UTM.DistanceNS, ImageSize.Height * PixelSize))
                {
                    r.Text                  = String.Format("Raster dimensions inconsistent.\nNorth-to-South = {0}\nbmp height * pixel size = {1}", UTM.DistanceNS, ImageSize.Height * PixelSize);
                    r.Status                = false;
                }
            if (r.Level < MethodResult.FailLevel.Error)
                if (!Qualified.Equal(UTM.DistanceEW, ImageSize.Width * PixelSize))
                {
                    r.Text = String.Format("Raster dimensions inconsistent.\nEast-to-West = {0}\nbmp width * pixel size = {1}", UTM.DistanceEW, ImageSize.Width * PixelSize);
                    r.Status                = false;
                }
            return r;
        }

        /// <summary>
        /// Uses world-file registration when a world file is available.
        /// </summary>
        public MethodResult Load(string bmpName)
        {
            return Load(bmpName, false);
        }

        public int[] GetColorUsage(Rectangle area)
        {
            return (_bmpData == null) ? new int[0] : _bmpData.GetColorUsage(area);
        }

        public int[] GetColorUsage()
        {
            return (_bmpData == null) ? new int[0] : _bmpData.GetColorUsage();
        }

        public byte[] GetInvalidColorIndices()
        {
            return (_bmpData == null) ? new Byte[0] : _bmpData.GetInvalidColorIndices();
        }

        public byte[] GetInvalidColorIndices(Rectangle area)
        {
            return (_bmpData == null) ? new Byte[0] : _bmpData.GetInvalidColorIndices(area);
        }

        /// <summary>
        /// Throws `HexSimException` when nothing is loaded or the pixel array is empty.
        /// </summary>
        public virtual  Color GetPixelColor(int x, int y)
        {
            if ((_bmpData == null) || (_bmpData.PixelData.Length < 1))
                throw new HexSimException("No Image Data Loaded");
            return _bmpData.GetPixelColor(x, y);
        }

        public void SetBitmapPalette(PixelCategories categories)
        {
            if (_bmpData != null)
                _bmpData.Categories         = categories;
        }

        // assuming you already resized area and pixel size according to scale
        public Bitmap GenerateBitmap(int scale, Rectangle sampleRect)
        {
            return (_bmpData == null) ? null : _bmpData.GenerateBitmap(scale, sampleRect);
        }

        public virtual   Bitmap GenerateBitmapFitted(int scale, Point ulc, Size maxSize)
        {
            return (_bmpData == null) ? null : _bmpData.GenerateBitmapFitted(scale, ulc, maxSize);
        }

        public virtual int GetScaledWidth(int scale)
        {
            return _bmpData.GetScaledWidth(scale);
        }

        public virtual int GetScaledHeight(int scale)
        {
            return _bmpData.GetScaledHeight(scale);
        }

        public Bitmap GenerateBitmap(int scale)
        {
            return (_bmpData == null) ? null : _bmpData.GenerateBitmap(scale);
        }

        public Bitmap GetBitmapRegion(Rectangle sampleRect)
        {
            return _bmpData.GenerateBitmap(1, sampleRect);
        }

        /// <summary>
        /// Converts a point to fractional pixel positions measured from the north and west edges,
        /// keeping only the fraction. For example, North 1000, nGrid 955 and pixel size 30 give
        /// 1.5, so First is 0.5.
        /// </summary>
        public DoublePair RasterToGridOffsets(double nGrid, double wGrid)
        {
            DoublePair                      ofs = new DoublePair();
            double                          nOfs = (UTM.North - nGrid) / _pixelSize;                        // nOfs = N-S  @ node
            double                          wOfs = (wGrid - UTM.West) / _pixelSize;                         // wOfs = W-E  @ node
            ofs.First                       = nOfs - Math.Floor(nOfs);                                      // fraction between pixel center below & grid cell
            ofs.Second                      = wOfs - Math.Floor(wOfs);                                      // fraction between pixel center right & grid cell
            return ofs;
        }

        /// <summary>
        /// Sets pixel size 1 and puts North and East at the image height and width. South and West
        /// keep the values the fresh `UTMcoordinates` was given in `Load`.
        /// </summary>
        private void RegisterByDefault()
        {
            if (_utm == null  ||  _bmpData == null)
                return;
            _pixelSize                      = 1;                                                    // default  pixel size in meters
            _utm.North                      = _bmpData.Height;                                      // default: local cartesian coordinates
            _utm.East                       = _bmpData.Width;
        }

        /// <summary>
        /// Reads registration for this raster from its world file through `EsriWorldFile` and
        /// returns that result, which `Load` uses to decide on falling back.
        /// </summary>
        private MethodResult RegisterByWorldFile()
        {
            return EsriWorldFile.ReadRaster(this);
        }

    }  // end class Raster

    #region AscRasterate
    /// <summary>
    /// Keeps its data in `_ascData` and never fills the base bitmap. Base members that read the
    /// bitmap stay empty here unless this class overrides them.
    /// </summary>
    public class AscRasterData : RasterData
    {
        private         AsciiData   _ascData;

        #region Properties
        public override  Size        ImageSize
        {
            get
            {
                return (_ascData == null) ? new Size(0, 0) : new Size((int)_ascData.Width, (int)_ascData.Height);
            }
        }
        public override  string      PathName
        {
            get
            {
                return (_ascData == null) ? "" : _ascData.FileName;
            }
        }
        #endregion Properties
        public AscRasterData()
            : base()
        { }

        /// <summary>
        /// Unlike the base, a failed load returns at once, and there are no world-file or extent
        /// checks. On success it always returns a new true result.
        /// </summary>
        public override  MethodResult Load(string bmpName, bool forceDefaultRegistration)
        {
            _ascData                        = new AsciiData();
            MethodResult                    r = _ascData.Load(bmpName);
            if (!r)
                return r;
            UTM                             = new UTMcoordinates();
            UTM.West                        = _ascData.XOffset;
            UTM.South                       = _ascData.YOffset;
            // The extent comes from the grid's lower-left offset plus size times cell width. The
            // same cell width is used on both axes. For example, an x offset of 500 with 10
            // columns of 25 gives East 750.
            UTM.East                        = _ascData.XOffset + (_ascData.Width * _ascData.PixelWidth);
            UTM.North                       = _ascData.YOffset + (_ascData.Height * _ascData.PixelWidth);
            PixelSize                       = _ascData.PixelWidth;
            return new MethodResult(true);
        }

        public override int GetScaledWidth(int scale)
        {
            // Scales the grid size with the shared `BmpData` helper, so grids and bitmaps scale
            // alike.
            return BmpData.GetScaledValue(scale, (int)_ascData.Width);
        }

        public override int GetScaledHeight(int scale)
        {
            return BmpData.GetScaledValue(scale, (int)_ascData.Height);
        }

        public override  Bitmap GenerateBitmapFitted(int scale, Point ulc, Size maxSize)
        {
            return (_ascData == null) ? null : _ascData.GenerateBitmapFitted(scale, ulc, maxSize);
        }

        public override  Color GetPixelColor(int x, int y)
        {
            // return a shade of gray, corresponding to float value
            if ((_ascData == null) || (_ascData.Data.Length < 1))
                throw new HexSimException("No Image Data Loaded");
            // Data is stored row by row: pixel (x, y) is at y * Width + x. Cells equal to `NoData`
            // are drawn opaque red.
            if (_ascData.Data[y * _ascData.Width + x] == _ascData.NoData)
                return Color.FromArgb(0xff, 0xff, 0, 0);                                     // color for NoData
            // Scales the value linearly into 0 to 255. If Max equals Min, every value maps to 0.
            int rgbLevel = (_ascData.Max == _ascData.Min) ? 0 : (int)((_ascData.Data[y * _ascData.Width + x] - _ascData.Min) / ((_ascData.Max - _ascData.Min) / 0xff));
            return Color.FromArgb(0xff, rgbLevel, rgbLevel, rgbLevel);
        }

    } // end class AscRasterData
    #endregion AscRasterData
}
