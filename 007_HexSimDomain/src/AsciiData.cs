/*
 * Holds a single-band raster as a row-major float array, in the text grid layout that Write emits:
 * ncols, nrows, xllcorner, yllcorner, cellsize and nodata_value lines, then one line per row. Load
 * fills the array and the Min/Max range from such a file, FillFromHexData resamples per-hexagon
 * values onto the existing cells, and Write saves them back out. GenerateBitmapFitted calls
 * GetColorIndex for every output pixel to render a zoomed or shrunk 8-bit view.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;

namespace HexSimDomain
{
  public class AsciiData
  {
    private string _fullName;
    private uint _width;
    private uint _height;
    private float _xOffset;
    private float _yOffset;
    private float _pixelWidth;
    private float _noData;
    /// <summary>
    /// Cell (row h, column w) sits at h * width + w, first file row first, so with width 4 row 2
    /// column 1 is index 9.
    /// </summary>
    private float[] _data;
    private float _min;
    private float _max;

    public float Max 
    { 
      get 
      { 
        return _max; 
      } 
    }
    public float Min 
    { 
      get 
      { 
        return _min; 
      } 
    }
    public float NoData 
    { 
      get 
      { 
        return _noData; 
      } 
    }
    public string FileName
    {
      get
      {
        return _fullName;
      }
    }

    public AsciiData()
    {
       // Sentinels so the first value Load reads replaces both; Load compares against these fields
       // without resetting them.
       _min = float.MaxValue;
       _max= float.MinValue;
    }

    public AsciiData(uint width, uint height, float pixelWidth, float noData)
    {
      _width = width;
      _height = height;
      _pixelWidth = pixelWidth;
      _noData = noData;
      _data = new float[_width * _height];
      _min = 0f;
      _max = 0f;
    }

    public MethodResult Load(string fullName)
    {
      StreamReader sr = null;
      try
      {
        sr = new StreamReader(fullName);
        _fullName = fullName;

        // Each header line is split on spaces and only its second word is used; labels are not
        // checked, so the five lines must come in the order ncols, nrows, xllcorner, yllcorner,
        // cellsize.
        char[] delims = new char[] { ' ' };
        string textLine = sr.ReadLine();
        string[] words = textLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);
        _width = UInt32.Parse(words[1]);
        textLine = sr.ReadLine();
        words = textLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);
        _height = UInt32.Parse(words[1]);
        textLine = sr.ReadLine();
        words = textLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);
        _xOffset = Single.Parse(words[1], CultureInfo.InvariantCulture);
        textLine = sr.ReadLine();
        words = textLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);
        _yOffset = Single.Parse(words[1], CultureInfo.InvariantCulture);
        textLine = sr.ReadLine();
        words = textLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);
        _pixelWidth = Single.Parse(words[1], CultureInfo.InvariantCulture); 
        
        textLine = sr.ReadLine();
        words = textLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);

        // The sixth line counts as the nodata line only when its first word contains NODATA or
        // nodata, as nodata_value from Write does; otherwise it is kept as the first data row and
        // _noData keeps its earlier value.
        if (words.Length > 0)
        {
          if (words[0].Contains("NODATA") || words[0].Contains("nodata"))
          {
            _noData = Single.Parse(words[1], CultureInfo.InvariantCulture);
            textLine = sr.ReadLine();
            words = textLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);
          }
        }

        _data = new float[_width * _height];
        for (int h = 0; h < _height; h++)
        {
          // Each row line must hold exactly _width values; a short or long row throws and Load
          // reports failure.
          if (words.Length != _width)
          {
            throw new Exception();
          }
          for (int w = 0; w < _width; w++)
          { 
            float curData = Single.Parse(words[w], CultureInfo.InvariantCulture);
            if (curData != _noData && curData > _max)
            {
              _max = curData;
            }
            if (curData != _noData && curData < _min)
            {
              _min = curData;
            }
            _data[h * _width + w] = curData;
          }
          // After the last row the next line may be missing or present, and lines beyond row
          // _height are ignored; a null line before the last row throws, so a file with too few
          // rows fails.
          textLine = sr.ReadLine();
          if (textLine == null)
          {
            if (h < _height - 1)
            {
              throw new Exception();
            }
            break;
          }
          words = textLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);
        }
        return new MethodResult(true);
      }
      catch(Exception e)
      {
        // Any error, including a missing file, a short header or an unparsable number, returns
        // this same message.
        return new MethodResult(false, "Invalid ascii grid value");
      }
      finally
      {
        if (sr != null)
        {
          sr.Close();
        }
      }
    }

    public MethodResult Write(string fullName)
    {
      StreamWriter sw = null;
      try
      {
        sw = new StreamWriter(fullName);

        sw.Write("ncols ");
        sw.WriteLine(_width);
        sw.Write("nrows ");
        sw.WriteLine(_height);
        sw.Write("xllcorner ");
        sw.WriteLine(_xOffset.ToString(CultureInfo.InvariantCulture));
        sw.Write("yllcorner ");
        sw.WriteLine(_yOffset.ToString(CultureInfo.InvariantCulture));
        sw.Write("cellsize ");
        sw.WriteLine(_pixelWidth.ToString(CultureInfo.InvariantCulture));
        sw.Write("nodata_value ");
        sw.WriteLine(_noData.ToString(CultureInfo.InvariantCulture));
        
        for (uint h = 0; h < _height; h++)
        {
          for (uint w = 0; w < _width; w++)
          {
            uint index = (uint)((h * _width) + w);
            sw.Write(String.Format(CultureInfo.InvariantCulture, "{0} ", _data[index]));
          }
          sw.WriteLine();
        }

        sw.Close();
        return new MethodResult(true);
      }
      catch(Exception e)
      {
        if (sw != null)
        {
          sw.Close();
        }
        return new MethodResult(false, "Error writing ascii grid file");
      }

    }

    public UInt32 Width { get { return _width; } }
    public UInt32 Height { get { return _height; } }
    public Single XOffset { get { return _xOffset; } }
    public Single YOffset { get { return _yOffset; } }
    public Single PixelWidth { get { return _pixelWidth; } }
    public float[] Data { get { return _data; } }

    public MethodResult FillFromHexData(GridGeometry grid, float[] hexData)
    {
      for (UInt32 h = 0; h < _height; h++)
      {
        for (UInt32 w = 0; w < _width; w++)
        {
          Single hexVal = 0;
          // Samples each cell at its centre: with _pixelWidth 10, column 3 gives x = 35; cells
          // whose centre lies beyond the grid's east-west or north-south extent stay 0.
          Single x = (Single)w * _pixelWidth + (_pixelWidth / 2);
          Single y = (Single)h * _pixelWidth + (_pixelWidth / 2);
          if (x < grid.DistanceEW)
          {
            if (y < grid.DistanceNS)
            {
              PointF abstract_pt = grid.AbstractCoordinates(x, y);
              Point colRow = grid.GetColumnRow(abstract_pt);
              UInt32 numCols = grid.HexColumns;
              // On narrow grids odd rows hold one hexagon fewer, so a column valid on even rows
              // can fall outside an odd row.
              if (grid.Narrow)
              {
                if (colRow.Y % 2 == 1)
                {
                  numCols = grid.HexColumns - 1;
                }
              }
              if (colRow.Y >= 0 && colRow.Y < grid.HexRows && colRow.X >= 0 && colRow.X < numCols)
              {
                UInt32 index = grid.GetIndex((UInt32)colRow.Y, (UInt32)colRow.X);
                // Hexagon values equal to this raster's _noData, like positions off the grid,
                // leave the cell at 0.
                if (hexData[index] != _noData)
                {
                  hexVal = hexData[index];
                }
              }
            }
          }
          _data[h * _width + w] = hexVal;
        }
      }
      return new MethodResult(true);
    }

    /// <summary>
    /// Maps a value onto palette entries 0 to 254, with 255 kept for nodata; when Max equals Min
    /// every value maps to entry 0.
    /// </summary>
    public Int32 GetColorIndex(Int32 index)
    {
      float curVal = _data[index];
      if (curVal == NoData)
      {
        return 255;
      }
      else
      {
        // Example: Min 10, Max 20 and value 15 give (5 / 10) * 254 = 127; the cast truncates
        // toward zero.
        return (Max == Min) ? 0 : (int)((curVal - Min) / (Max - Min) * 254f);
      }
    }

    public System.Drawing.Bitmap GenerateBitmapFitted(Int32 scale, Point ulc, Size maxSize)
    {
      Bitmap bmp = null;
      try
      {
        // Only scales above 1 magnify; 0 is treated as 1, and 1 or any negative value takes the
        // sampling branch, so 1 and -1 both render cells one to one while -4 takes every fourth
        // cell.
        Boolean bigger = scale > 1;
        Int32 absScale = (scale == 0) ? 1 : Math.Abs(scale);
        // Output covers the grid right of and below ulc, scaled, then capped by maxSize: width
        // 100, ulc.X 20 and scale 3 give 240 pixels, while scale -4 gives 20.
        Int32 widthRemaining = (Int32)Width - ulc.X;
        Int32 heightRemaining = (Int32)Height - ulc.Y;
        Int32 widthScaled = bigger ? widthRemaining * absScale : widthRemaining / absScale;
        Int32 heightScaled = bigger ? heightRemaining * absScale : heightRemaining / absScale;
        Int32 width = Math.Min(widthScaled, maxSize.Width);
        Int32 height = Math.Min(heightScaled, maxSize.Height);
        
        bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
        System.Drawing.Imaging.ColorPalette pal = bmp.Palette;
        // Entries 0 to 254 form a grey ramp and entry 255, the nodata index from GetColorIndex, is
        // red.
        for (Int32 x = 0; x < 255; x++)
        {
          pal.Entries[x] = Color.FromArgb(255, x, x, x);
        }
        pal.Entries[255] = Color.FromArgb(255, 255, 0, 0);
        bmp.Palette = pal;

        System.Drawing.Imaging.BitmapData bitData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
          System.Drawing.Imaging.ImageLockMode.WriteOnly, 
          System.Drawing.Imaging.PixelFormat.Format8bppIndexed);

        unsafe
        {
          Byte* bmpData = (Byte*)(void*)bitData.Scan0;

          if (bigger)
          {
            for (Int32 h = 0; h < bitData.Height; h++)
            {
              Int32 heightOffset = ulc.Y + (h / absScale);
              for (Int32 w = 0; w < bitData.Width; w++)
              {
                Int32 widthOffset = ulc.X + (w / absScale);
                Int32 index = (Int32)(heightOffset * Width) + widthOffset;
                // Bitmap rows can be padded, so each row starts at h * Stride rather than h *
                // width.
                Int32 byteIndex = (h * bitData.Stride) + w;
                bmpData[byteIndex] = (Byte)GetColorIndex(index);
              }
            }
          }
          else //smaller
          {
            Int32 heightOffset = ulc.Y;
            for (Int32 h = 0; h < bitData.Height; h++)
            {
              Int32 widthOffset = ulc.X;
              for (Int32 w = 0; w < bitData.Width; w++)
              {
                Int32 index = (Int32)(heightOffset * Width) + widthOffset;
                Int32 byteIndex = (h * bitData.Stride) + w;
                bmpData[byteIndex] = (Byte)GetColorIndex(index);
                widthOffset += absScale;
              }
              heightOffset += absScale;
            }
          }
        }

        bmp.UnlockBits(bitData);

      }
      catch(Exception e)
      {
        // Any failure, such as a zero-sized bitmap when ulc lies at or past the grid edge, returns
        // null.
        return null;
      }
      return bmp;
    }
  }
}
