using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;

namespace HexSimDomain
{
  public class HexMapSource
  {
    #region Public Enums
    public enum Method
    {
      [Description("Mean")]
      mean,
      [Description("Mode")]
      mode,
      [Description("Nonzero Biased Mode")]
      nonzerobiasedmode,
      [Description("Occurrence")]
      occurrence,
      [Description("Sum")]
      sum
    }
    #endregion

    #region Private Attributes
    private readonly RasterData _raster;
    private readonly SampleRegion _region;
    private readonly HexDimensions _hex;
    private readonly PixelCategories _categories;

    private GridGeometry _grid;
    private string _series;
    private uint _timeStep;
    private Method _method;
    private uint _minimumResolution;
    private WorkspaceManager _wsm;
    #endregion Private Attributes

    #region Public Properties
    /// <summary>
    /// Scenario name
    /// </summary>
    public string Series
    {
      get { return _series; }
    }

    /// <summary>
    /// The timestep for which the generated data file will assume
    /// data contained in the raster file.
    /// </summary>
    public uint TimeStep
    {
      get { return _timeStep; }
    }

    /// <summary>
    /// The area of the hexagon for the grid context of this HexMap.
    /// </summary>
    public double HexagonArea
    {
      get { return _hex.Area; }
    }
    /// <summary>
    /// Property access to the <see cref="RasterData"/> component of
    /// this class.
    /// </summary>
    public RasterData Raster
    {
      get { return _raster; }
    }
    /// <summary>
    /// Property access to the <see cref="GridGeometry"/> component of
    /// this class.
    /// </summary>
    public GridGeometry Grid
    {
      get { return _grid; }
    }
    /// <summary>
    /// Property access to the <see cref="PixelCategories"/> component 
    /// of this class.
    /// </summary>
    public PixelCategories Categories
    {
      get { return _categories; }
    }
    /// <summary>
    /// Property access to the pixel size value from the RasterData component 
    /// </summary>
    public double PixelSize
    {
      get { return _raster.PixelSize; }
    }
    /// <summary>
    /// Property access to the "name" of the rasterData object.
    /// </summary>
    public string RasterSourceFile
    {
      get { return _raster.PathName; }
    }
    /// <summary>
    /// Property access to the setting for the selected computation
    /// method.
    /// </summary>
    public Method CalculationMethod
    {
      get { return _method; }
    }
    /// <summary>
    /// Property access to the user selected minimum resolution
    /// setting.
    /// </summary>
    public uint MinimumResolution
    {
      get { return _minimumResolution; }
    }
    /// <summary>
    /// Property access to the calculated pixel origin point.
    /// </summary>
    public Point PixelOrigin
    {
      get
      {
        // Pixel origin is the sample offset divided by pixel size, rounded down; for example an
        // offset of 250 with 100-unit pixels gives pixel 2.
        return new Point
          (Qualified.Floor(_region.Xoffset / _raster.PixelSize),
          Qualified.Floor(_region.Yoffset / _raster.PixelSize));
      }
    }
    #endregion Public Properties

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="seriesName">Scenario name</param>
    /// <param name="timeStep">The timestep for which the generated data file will assume
    /// data contained in the raster file.</param>
    /// <param name="raster">Representation of the content of a raster data file.</param>
    /// <param name="wsm">A WorkSpaceManager instance.</param>
    public HexMapSource(string seriesName, uint timeStep, HexDimensions hex, GridGeometry grid, RasterData raster, SampleRegion region, PixelCategories categories, Method method, uint minimumResolution, WorkspaceManager wsm)
    {
      _wsm = wsm;
      _series = seriesName;
      _timeStep = timeStep;
      _hex = hex;
      _grid = grid;
      _raster = raster;
      _region = region;
      _categories = categories;
      _minimumResolution = minimumResolution;
      _method = method;
    }
    /// <summary>
    /// Write a HexMap parameter file using this object.
    /// </summary>
    /// <param name="fullPath">Drive letter, directory path, file name and extension
    /// to which the new file is to be written.</param>
    /// <returns>A MethodResult object containing a component string reporting any
    /// problem with performing the method and a bool component indicating whether the
    /// method executed without error.</returns>
    public MethodResult WriteHexMapParameterFile(string fullPath)
    {
      // Nothing is written unless the workspace check passes; the failing result is returned as
      // is.
      MethodResult result = _wsm.CurrentWorkspaceIsValid;
      if (!result)
      {
        return result;
      }

      XmlTextWriter paramFile = null;
      try
      {
        string fnameNoExt = System.IO.Path.GetFileNameWithoutExtension(RasterSourceFile);
        paramFile = new System.Xml.XmlTextWriter(fullPath, null);
        paramFile.WriteStartDocument();

        paramFile.WriteStartElement("hexmapParameters");

        paramFile.WriteElementString("workspace", _wsm.CurrentWorkspace.FullName);
        paramFile.WriteElementString("seriesName", Series);
        paramFile.WriteElementString("method", CalculationMethod.ToString());
        paramFile.WriteElementString("minimumResolution", _minimumResolution.ToString());

        // The extension test is case-sensitive, so ".BMP" takes the ascii branch. Bitmaps are
        // recorded by bare file name, ascii grids by full path.
        if (System.IO.Path.GetExtension(RasterSourceFile) == ".bmp")
        {
          paramFile.WriteStartElement("bitmaps");
          paramFile.WriteStartElement("bitmap");
          paramFile.WriteAttributeString("timeStep", TimeStep.ToString());
          paramFile.WriteString(fnameNoExt);
          paramFile.WriteEndElement();
          paramFile.WriteEndElement();
        }
        else
        {
          paramFile.WriteStartElement("asciis");
          paramFile.WriteStartElement("ascii");
          paramFile.WriteAttributeString("timeStep", TimeStep.ToString());
          paramFile.WriteString(RasterSourceFile);
          paramFile.WriteEndElement();
          paramFile.WriteEndElement();
        }

        // The control file name always comes from the raster name without its extension, for
        // either raster kind.
        paramFile.WriteElementString("controlFile", fnameNoExt);
        paramFile.WriteElementString("pixelSize", XMLutil.MakeString(_raster.PixelSize));
        paramFile.WriteElementString("gridOffsetX", XMLutil.MakeString(_region.West));
        paramFile.WriteElementString("gridOffsetY", XMLutil.MakeString(_region.North));

        paramFile.WriteStartElement("weights");

        // Only the 256 possible byte category values are scanned, and only active categories
        // become weight elements.
        for (int x = 0; x < 256; x++)
        {
          PixelCategory cat = Categories.GetCategory(x);
          if (cat.Active)
          {
            paramFile.WriteStartElement("weight");
            paramFile.WriteAttributeString("index", x.ToString());
            paramFile.WriteAttributeString("text", cat.Text);
            // Colour is stored as a signed ARGB integer, so fully opaque colours appear as
            // negative numbers.
            paramFile.WriteAttributeString("color", (cat.Color.ToArgb()).ToString());
            paramFile.WriteString(XMLutil.MakeString(cat.Weight));
            paramFile.WriteEndElement();
          }
        }

        paramFile.WriteEndElement();

        // Area, offsets and extents go through XMLutil.MakeString, like pixel size and grid offsets.
        paramFile.WriteElementString("area", XMLutil.MakeString(HexagonArea));
        paramFile.WriteElementString("xOffset", XMLutil.MakeString(_region.Xoffset));
        paramFile.WriteElementString("yOffset", XMLutil.MakeString(_region.Yoffset));

        paramFile.WriteElementString("width", XMLutil.MakeString(_region.DistanceEW));
        paramFile.WriteElementString("height", XMLutil.MakeString(_region.DistanceNS));

        paramFile.WriteEndDocument();
      }
      catch (Exception ex)
      {
        // Any exception turns the result into a failure carrying the message; a partly written
        // file may remain on disk.
        result.Status = false;
        result.Text = ex.Message;
      }
      finally
      {
        // The writer is closed on every path so the file handle is released.
        if (paramFile != null)
        {
          paramFile.Close();
        }
      }
      return result;
    }
  }
}
