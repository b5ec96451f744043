using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing;

namespace HexSimDomain
{
  /// <summary>
  /// Reads and writes the ".ctrl" file that sits beside a raster. Attribute lines have the form
  /// "name : number" and category lines the form "id : r g b : text".
  /// </summary>
  public class ControlFile
  {
    private string _fullName; // this file's name (full path incl directory and extension)
    /// <summary>
    /// These flags record which attributes the last read found, so RasterDataFixup derives only the
    /// bounds the file left out.
    /// </summary>
    private bool _northSet;
    private bool _southSet;
    private bool _eastSet;
    private bool _westSet;
    private bool _pixelSet;
    // patterns to match lines in the control file
    private static readonly char[] FIELD_SEP = new char[] { ':' };
    private static readonly string NORTH_TKN = "north";
    private static readonly string SOUTH_TKN = "south";
    private static readonly string EAST_TKN = "east";
    private static readonly string WEST_TKN = "west";
    private static readonly string SIZE_TKN = "size";
    private static readonly string COLOR_SEP_PAT = @"\s+";
    /// <summary>
    /// This matches only a leading integer. ATTRIB_PAT is not anchored at the end, so "North :
    /// 12.5" still matches, and double.Parse then reads the whole field.
    /// </summary>
    private static readonly string DBL_PAT = @"[+-]?\d+";
    /// <summary>
    /// An attribute line is letters, a colon, then a signed number, e.g. "West : -3".
    /// </summary>
    private static readonly string ATTRIB_PAT = @"^\s*[a-zA-Z]+\s*" + FIELD_SEP[0] + @"\s*" + DBL_PAT;
    /// <summary>
    /// A category line looks like "7 : 255 0 12 : water", where the trailing text field is
    /// optional.
    /// </summary>
    private static readonly string CATEGORY_PAT = @"^\s*\d+\s*" + FIELD_SEP[0] + @"\s*\d+\s+\d+\s+\d+\s*";

    #region Properties
    /// <summary>
    /// The source file's full name (full path incl directory and extension)
    /// </summary>
    public string FullName 
    {
      get { return _fullName; }
    }
    /// <summary>
    /// Gets the file name (minus directory info).
    /// </summary>
    public string FileName
    {
      get { return Path.GetFileName(_fullName); }
    }
    #endregion

    #region Construction
    /// <summary>
    /// Create a ControlFile object from a raster file's Full filename
    /// </summary>
    /// <param name="sourceFileFullName">
    /// The full name (including full path and extension) of the grid file whose control file we own
    /// </param>
    public ControlFile(string sourceFileFullName)
    {
      // The control file shares the grid file's path with the extension swapped, e.g.
      // "maps\a.grid" becomes "maps\a.ctrl".
      _fullName = Path.ChangeExtension(sourceFileFullName, ".ctrl");
    }
    #endregion

    #region Interface
    /// <summary>
    /// Do we actually exist in the file system?
    /// </summary>
    /// <returns></returns>
    public bool Exists()
    {
      return File.Exists(_fullName);
    }
    /// <summary>
    /// Read the control file into a RasterData & a set of Pixel Categories
    /// </summary>
    /// <param name="raster"></param>
    /// <param name="categories"></param>
    public void Read(RasterData raster, PixelCategories categories)
    {
      // The flags are reset so that values from an earlier read cannot suppress the fixup.
      _northSet = _southSet = _eastSet = _westSet = _pixelSet = false;
      try
      {
        // With no file this returns before the fixup, so the raster is left untouched.
        if (!Exists())
          return;
        using (StreamReader sr = new StreamReader(_fullName))
        {
          string line;
          while ((line = sr.ReadLine()) != null)
            ParseLine(line, raster, categories);
        }
      }
      catch (Exception ex)
      {
        // Errors only go to the console. Lines parsed before the failure stay applied, and the
        // fixup below still runs.
        Console.WriteLine(ex.ToString());
      }
      // This fills in any bounds the file did not give, using the other bounds, the image size and
      // the pixel size.
      RasterDataFixup(raster);
    }
    public void ReadRaster(RasterData raster)
    // read into a RasterData
    {
      ReadRaster(raster, true);
    }
    public void ReadRaster(RasterData raster, bool forceFixup)
    { // read the attribute portion into a RasterData
      _northSet = _southSet = _eastSet = _westSet = _pixelSet = false;
      try
      {
        if (!Exists())
          return;
        // When the fixup is skipped, a UTM object must exist, because SetRasterDataAttribute
        // writes straight into raster.UTM.
        if (!forceFixup && raster.UTM == null)
          raster.UTM = new UTMcoordinates();
        using (StreamReader sr = new StreamReader(_fullName))
        {
          string line;
          while ((line = sr.ReadLine()) != null)
            ParseLine(line, raster);
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.ToString());
      }
      if (forceFixup)
        RasterDataFixup(raster);
    }
    /// <summary>
    /// Read the category records into a PixelCategories object.
    /// </summary>
    /// <param name="categories"></param>
    public void ReadCategories(PixelCategories categories)
    {
      try
      {
        if (!Exists())
          return;
        using (StreamReader sr = new StreamReader(_fullName))
        {
          string line;
          while ((line = sr.ReadLine()) != null)
            ParseLine(line, categories);
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.ToString());
      }
    }
    /// <summary>
    /// Write the control file from the supplied data.
    /// </summary>
    /// <param name="utm">
    /// The UTM bounding coordinates.
    /// </param>
    /// <param name="categories">
    /// The PixelCategories containing the category record data to write.
    /// </param>
    /// <param name="pixelSize"></param>
    public MethodResult Write(UTMcoordinates utm, PixelCategories categories, double pixelSize)
    {
      // The result starts as success and only a caught exception turns it to failure.
      MethodResult retVal = new MethodResult(true);
      StreamWriter sw = null;
      try
      {
        sw = new StreamWriter(_fullName);
        WriteFileHeader(sw);
        WriteUTMData(sw, utm, pixelSize);
        WriteCategories(sw, categories);
      }
      catch (Exception ex)
      {
        retVal.Status = false;
        retVal.Text = "Write to .ctrl file \"" +_fullName+ "\" failed.\nException Caught:\n" +ex.Message;
      }
      finally
      {
        // Closing here flushes the output even when a write step throws; a partly written file may
        // remain.
        if (sw != null)
          sw.Close();
      }
      return retVal;
    }

    #endregion Interface

    #region Implementation
    /// <summary>
    /// Height times pixel size spans north to south, and width times pixel size spans east to west.
    /// E.g. 100 rows at size 30 with only South=0 set gives North=3000.
    /// </summary>
    private void RasterDataFixup(RasterData raster)
    {
      // The pixel size defaults to 1 only when the file gave none and the raster holds no positive
      // size.
      if (!_pixelSet && raster.PixelSize <= 0)
        raster.PixelSize = 1;
      double height, width, pixSize;
      height = raster.ImageSize.Height;
      width = raster.ImageSize.Width;
      pixSize = raster.PixelSize;
      // For a degenerate box, North and East are grown from South and West only when both are
      // zero; otherwise the box is left as it is.
      if (raster.UTM.North == raster.UTM.South || raster.UTM.East == raster.UTM.West)
      {
        if (raster.UTM.North == 0 && raster.UTM.East == 0)
        {
          raster.UTM.North = raster.UTM.South + height * pixSize;
          raster.UTM.East = raster.UTM.West + width * pixSize;
        }
        return;
      }
      // North is derived before South. If neither was set, South is recomputed from that North and
      // ends up unchanged.
      if (!_northSet)
        raster.UTM.North = raster.UTM.South + height * pixSize;
      if (!_southSet)
        raster.UTM.South = raster.UTM.North - height * pixSize;
      if (!_eastSet)
        raster.UTM.East = raster.UTM.West + width * pixSize;
      if (!_westSet)
        raster.UTM.West = raster.UTM.East - width * pixSize;
    }
    #region Reader
    /// <summary>
    /// Parse a text line into the RasterData and Pixel Category objects passed.
    /// </summary>
    /// <param name="line">
    /// The line to parse
    /// </param>
    /// <param name="raster">
    /// The target for data destined to become UTM & PixelSize info.
    /// </param>
    /// <param name="categories">
    /// The target for data destined to recreate the pixel categories & colors in the grid file.
    /// </param>
    private void ParseLine(string line, RasterData raster, PixelCategories categories)
    {
      // comment & record type names might start with any character, so test most
      // restrictive patterns first.
      if (Regex.IsMatch(line, ATTRIB_PAT))
        ParseAttribute(line, raster);
      else if (Regex.IsMatch(line, CATEGORY_PAT))
        ParseCategory(line, categories);
    }
    /// <summary>
    /// Parse a text line into the RasterData object passed.
    /// </summary>
    /// <param name="line">
    /// The line to parse
    /// </param>
    /// <param name="raster">
    /// The target for data destined to become UTM & PixelSize info.
    /// </param>
    private void ParseLine(string line, RasterData raster)
    {
      // comment & record type names might start with any character, so test most
      // restrictive patterns first.
      if (Regex.IsMatch(line, ATTRIB_PAT))
        ParseAttribute(line, raster);
    }
    /// <summary>
    /// Parse a text line into the Pixel Category object passed.
    /// </summary>
    /// <param name="line">
    /// The line to parse
    /// </param>
    /// <param name="categories">
    /// The target for data destined to recreate the pixel categories & colors in the grid file.
    /// </param>
    private void ParseLine(string line, PixelCategories categories)
    {
      // comment & record type names might start with any character, so test most
      // restrictive patterns first.
      if (Regex.IsMatch(line, CATEGORY_PAT))
        ParseCategory(line, categories);
    }

    /// <summary>
    /// Parse a line as an Attribute
    /// </summary>
    /// <param name="line"></param>
    /// <param name="raster"></param>
    private void ParseAttribute(string line, RasterData raster)
    {
      // The value is the second ':' field. A parse failure throws to the caller's catch, which
      // ends the whole read.
      string[] sArr = line.Trim().Split(FIELD_SEP);
      string attr = sArr[0].ToLower().Trim();
      // double.Parse reads the invariant culture's number format, as WriteUTMData writes it.
      double val = double.Parse(sArr[1], CultureInfo.InvariantCulture);
      SetRasterDataAttribute(raster, attr, val);
    }

    /// <summary>
    /// Parse a control file line containing category record data.
    /// </summary>
    /// <param name="line">
    /// The line to parse
    /// </param>
    /// <param name="categories">
    /// The target for the Category record data.
    /// </param>
    private void ParseCategory(string line, PixelCategories categories)
    {
      string[] sArr = line.Trim().Split(FIELD_SEP);
      // Each colour component must lie in 0–255, or byte.Parse throws and the read stops.
      int catId = int.Parse(sArr[0]);
      string[] sRGB = Regex.Split(sArr[1].Trim(), COLOR_SEP_PAT);
      byte r = byte.Parse(sRGB[0]);
      byte g = byte.Parse(sRGB[1]);
      byte b = byte.Parse(sRGB[2]);
      // Only the third field is kept, so a comment containing ':' is cut at that colon.
      string cmnt = sArr.Length > 2 ? sArr[2].Trim() : "";
      PixelCategory pc = new PixelCategory();
      // The colour is built fully opaque.
      pc.Color = Color.FromArgb(r, g, b);
      pc.Text = cmnt;
      categories.SetCategory(catId, pc);
    }
    private void SetRasterDataAttribute(RasterData raster, string token, double value)
    {
      // The token arrives lower-cased, so attribute names in the file are case-insensitive.
      if (token == NORTH_TKN)
      {
        raster.UTM.North = value;
        _northSet = true;
        return;
      }
      if (token == SOUTH_TKN)
      {
        raster.UTM.South = value;
        _southSet = true;
        return;
      }
      if (token == EAST_TKN)
      {
        raster.UTM.East = value;
        _eastSet = true;
        return;
      }
      if (token == WEST_TKN)
      {
        raster.UTM.West = value;
        _westSet = true;
        return;
      }
      if (token == SIZE_TKN)
      {
        raster.PixelSize = value;
        _pixelSet = true;
        return;
      }
      // Unknown names are reported and then ignored.
      Console.WriteLine("Unknown Attribute Token> \"{0}\"", token);
    }
    #endregion Reader
    #region Writer
    private void WriteFileHeader(TextWriter tw)
    {
      tw.WriteLine("#");
      tw.WriteLine("# HexSim model control file");
      tw.WriteLine("#");
    }
    private void WriteUTMData(TextWriter tw, UTMcoordinates utm, double pixelSize)
    {
      tw.WriteLine();
      // F12 writes twelve decimals; the 10 is only a minimum width.
      tw.WriteLine(String.Format(CultureInfo.InvariantCulture, "North : {0,10:F12}", utm.North));
      tw.WriteLine(String.Format(CultureInfo.InvariantCulture, "South : {0,10:F12}", utm.South));
      tw.WriteLine(String.Format(CultureInfo.InvariantCulture, "East  : {0,10:F12}", utm.East));
      tw.WriteLine(String.Format(CultureInfo.InvariantCulture, "West  : {0,10:F12}", utm.West));
      tw.WriteLine(String.Format(CultureInfo.InvariantCulture, "Size  : {0,10:F12}", pixelSize));
    }
    private void WriteCategories(TextWriter tw, PixelCategories categories)
    {
      tw.WriteLine();
      // Category ids run from 0 to 255, and only active categories are written.
      for (int i = 0; i < 256; i++)
      {
        PixelCategory pc = categories.GetCategory(i);
        if (pc.Active)
        {
          tw.Write("{0,3} : ", i);
          tw.Write("{0,3} ", pc.Color.R);
          tw.Write("{0,3} ", pc.Color.G);
          tw.Write("{0,3} ", pc.Color.B);
          // The text follows a second colon, which matches the split in ParseCategory.
          tw.WriteLine(": {0}", pc.Text);
        }
      }
    }
    #endregion Writer
    #endregion
  }
}
