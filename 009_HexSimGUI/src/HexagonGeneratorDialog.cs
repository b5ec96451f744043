/*
 * Drives the dialog that turns a raster image (.bmp or .asc) into HexMap builds for the current
 * workspace: the user loads a raster, places the hexagon grid over it with the toolbar boxes, sets
 * categories and build options, then saves parameters or queues an empty map. Each save writes a
 * "<series>_<step>.HexMapParams.xml" file into the workspace bitmap folder and adds its path to
 * _xmlParamsFullNamesList; empty-map requests are queued as "EmptyHexmap:<series>:<step>" keys
 * instead. The Generate menu rebuilds itself from that queue, and each entry is built either
 * in-process as an empty map or by an external HexSimBuilder process whose output drives a
 * progress display. When the builder exits, cleanup returns to the UI thread, refreshes the
 * WorkspaceManager and updates the generate panel. Grid Y values in the toolbar are measured from
 * the bottom of the image, while the view control keeps the grid's upper-left corner, so each Y
 * edit converts between the two.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;
using SpatialGraphics;
using System.Xml.Serialization;

namespace HexSimGUI
{
  public partial class HexagonGeneratorDialog : Form
  {
    #region Class Declarations
    /// <summary>
    /// Menu toggle texts name the action the next click will perform, so each Get*Text helper picks
    /// the opposite of the current state.
    /// </summary>
    private const string CAT_SHOW_TEXT = "Show Categories";
    private const string CAT_HIDE_TEXT = "Hide Categories";
    private const string GEN_SHOW_TEXT = "Show Generate Controls";
    private const string GEN_HIDE_TEXT = "Hide Generate Controls";
    /// <summary>
    /// With ShiftByHalfScreen true the menu offers whole-screen panning, and with it false the menu
    /// offers half-screen panning.
    /// </summary>
    private const string SHIFT_WHOLE_TEXT = "Pan by Whole-Screen";
    private const string SHIFT_HALF_TEXT = "Pan by Half-Screen";

    /// <summary>
    /// Captured from the designer's Text before any raster is loaded; UpdateFormTitle always
    /// rebuilds the title from this base.
    /// </summary>
    private readonly string _defaultTitle;

    /// <summary>
    /// Last window state seen by _bvc_Paint; a change means the window was maximized, minimized or
    /// restored, so the status strip must be recomputed.
    /// </summary>
    private FormWindowState _cachedWindowState;

    private WorkspaceManager _wMgr;
    private HexMapSource _hmSource;
    /// <summary>
    /// Pending builds in the order they were queued: either the full path of a saved parameters
    /// file, or an "EmptyHexmap:&lt;series&gt;:&lt;step&gt;" key for a map with no raster data. The
    /// Generate menu and its handlers all read this list.
    /// </summary>
    private List<string> _xmlParamsFullNamesList;

    /// <summary>
    /// Null until a raster loads successfully; most menu and toolbar handlers return early or
    /// disable themselves while it is null.
    /// </summary>
    private RasterData _raster;
    private PixelCategories _categories;

    private ToolStripMenuItem _mnuGetHexmapParams;
    private ToolStripMenuItem _mnuZoomIn;
    private ToolStripMenuItem _mnuZoomOut;
    private ToolStripMenuItem _mnuShiftAmount;
    private ToolStripMenuItem _mnuSetViewToGrid;
    private ToolStripMenuItem _mnuShowHisto;
    private ToolStripMenuItem _mnuShowCategories;
    private ToolStripMenuItem _mnuShowGenerate;
    private ToolStripSeparator _mnuShowCatSep;
    private ToolStripMenuItem _mnuShowIndices;
    private ToolStripMenuItem _mnuShowAllCats;
    private ToolStripMenuItem _mnuSetWorkspace;
    private ToolStripMenuItem _mnuGenerateAll;

    /// <summary>
    /// The builder process last started by GenerateFromSavedParameters; OnFormClosing uses it to
    /// kill a running build.
    /// </summary>
    private GenerateProcess _generateProc;
    /// <summary>
    /// True from just before a builder starts until its Exited handler runs, a start failure is
    /// caught, or the user kills it on close; while true, new saves are refused and closing is
    /// cancelled.
    /// </summary>
    private bool _processRunning;

    #endregion Class Declarations

    #region Construction
    // Called by HexSimGUI.
    public HexagonGeneratorDialog(WorkspaceManager wMgr)
    {
      // Designer controls must exist before the handlers and extra menu items below are attached
      // to them.
      InitializeComponent();

      _bvc.Paint += new System.Windows.Forms.PaintEventHandler(this._bvc_Paint);

      this._wMgr = wMgr;
      // Read after InitializeComponent so it holds the designer title "Generate HexMap".
      _defaultTitle = Text;

      // Kept disabled until _mnuOpen_Click loads a raster, because the grid and pixel-size boxes
      // act on _raster.
      _tlsMain.Enabled = false;
      _tlsMain.TabStop = true;

      _bvc.KeyUp += new KeyEventHandler(_bvc_KeyUp);
      _bvc.MouseUp += new MouseEventHandler(_bvc_MouseUp);
      _bvc.MouseDoubleClick += new MouseEventHandler(_bvc_MouseDoubleClick);
      _categories = new PixelCategories();

      // Writes "1.0000" into the Meters/Pixel box; the box shows four decimals through
      // TlsTbxWriteback.
      TlsTbxWriteback(_tlsTbxMetersPerPixel, 1.0);
      TlsTbxWriteback(_tlsTbxGridPosX, _bvc.GridUlcX);

      // At construction _raster is still null, so the Y box starts at 1.0; the full formula is the
      // same bottom-origin conversion used in UpdateToolStrip.
      double ofsY = (_raster == null) ? 1.0 : (_raster.ImageSize.Height * _raster.PixelSize) - (_bvc.GridUlcY + _wMgr.Grid.DistanceNS);

      TlsTbxWriteback(_tlsTbxGridPosY, ofsY);
      TlsTbxWriteback(_tlsTbxGridShift, _bvc.GridShift);
      // The categories panel starts hidden; _mnuShowCategories toggles it and
      // _mnuView_DropDownOpening shows the category options only while it is open.
      _splMain.Panel2Collapsed = true;

      // The separator and the HexMap-parameters item follow the designer's "Set Image" item, so
      // "Set Workspace" can later be inserted above all of them at index 0.
      _mnuFile.DropDownItems.Add(new ToolStripSeparator());
      _mnuGetHexmapParams = new ToolStripMenuItem("Get Parameters From HexMap", null, _mnuGetHexmapParams_Click);
      _mnuFile.DropDownItems.Add(_mnuGetHexmapParams);

      _mnuZoomIn = new ToolStripMenuItem("Zoom In", null, _mnuZoomIn_Click);
      // ShortcutKeyDisplayString only labels the menu; the "+" and "-" keys themselves are handled
      // by the view control.
      _mnuZoomIn.ShortcutKeyDisplayString = "+";
      _mnuView.DropDownItems.Add(_mnuZoomIn);

      _mnuZoomOut = new ToolStripMenuItem("Zoom Out", null, _mnuZoomOut_Click);
      _mnuZoomOut.ShortcutKeyDisplayString = "-";
      _mnuView.DropDownItems.Add(_mnuZoomOut);

      // Text is chosen from the view's current ShiftByHalfScreen value so the label matches the
      // designer's initial setting of false.
      _mnuShiftAmount = new ToolStripMenuItem(GetShiftScreenText(), null, _mnuShiftAmount_Click);
      _mnuView.DropDownItems.Add(_mnuShiftAmount);

      _mnuSetViewToGrid = new ToolStripMenuItem("Set View to Grid Corner", null, _mnuSetViewToGrid_Click);
      _mnuSetViewToGrid.ShortcutKeys = (Keys.G | Keys.Alt);
      _mnuView.DropDownItems.Add(_mnuSetViewToGrid);
      _mnuView.DropDownItems.Add(new ToolStripSeparator());

      // Parent item only; its two sub-items build a histogram over the whole raster or over the
      // area under the grid.
      _mnuShowHisto = new ToolStripMenuItem("Build Histogram");

      ToolStripMenuItem mnuShowHistoBmp = new ToolStripMenuItem("Complete Bitmap", null, _mnuShowHistoBmp_Click);
      _mnuShowHisto.DropDownItems.Add(mnuShowHistoBmp);

      ToolStripMenuItem mnuShowHistoGrid = new ToolStripMenuItem("Grid Region", null, _mnuShowHistoGrid_Click);
      _mnuShowHisto.DropDownItems.Add(mnuShowHistoGrid);
      _mnuView.DropDownItems.Add(_mnuShowHisto);
      _mnuView.DropDownItems.Add(new ToolStripSeparator());

      _mnuShowGenerate = new ToolStripMenuItem(GetShowGenText(), null, _mnuShowGenerate_Click);
      _mnuShowGenerate.ShortcutKeys = (Keys.B | Keys.Alt);
      _mnuView.DropDownItems.Add(_mnuShowGenerate);

      _mnuShowCategories = new ToolStripMenuItem(GetShowCatText(), null, _mnuShowCategories_Click);
      _mnuShowCategories.ShortcutKeys = (Keys.C | Keys.Alt);
      _mnuView.DropDownItems.Add(_mnuShowCategories);

      _mnuShowCatSep = new ToolStripSeparator();
      _mnuView.DropDownItems.Add(_mnuShowCatSep);

      _mnuShowIndices = new ToolStripMenuItem("Display Category Indices", null, _mnuShowIndices_Click);
      _mnuShowIndices.CheckOnClick = true;
      // Check states are seeded from the categories control so the menu matches its designer
      // values; CheckOnClick then flips them before the click handlers copy them back.
      _mnuShowIndices.Checked = _catCtrl.ShowIndices;
      _mnuView.DropDownItems.Add(_mnuShowIndices);

      _mnuShowAllCats = new ToolStripMenuItem("Display Inactive Categories", null, _mnuShowAllCats_Click);
      _mnuShowAllCats.CheckOnClick = true;
      _mnuShowAllCats.Checked = _catCtrl.ShowAllCategories;
      _mnuView.DropDownItems.Add(_mnuShowAllCats);

      // Created always, but added to the File menu only while the workspace is invalid;
      // _mnuSetWorkspace_Click removes it again after a successful set.
      _mnuSetWorkspace = new ToolStripMenuItem("Set Workspace", null, _mnuSetWorkspace_Click);

      _mnuGenerateAll = new ToolStripMenuItem("Generate All", null, _mnuGenerateAll_Click);

      // if not a valid workspace..
      if (!_wMgr.CurrentWorkspaceIsValid)
      {
        // Without a valid workspace there is no bitmap folder or grid to work with, so viewing and
        // image loading stay disabled until a workspace is chosen.
        _mnuView.Enabled = false;
        _mnuOpen.Enabled = false;
        _mnuFile.DropDownItems.Insert(0, _mnuSetWorkspace);
      }

      _xmlParamsFullNamesList = new List<string>();

      // _raster is still null here, so the generate panel starts without a data source.
      _genCtrl.SetDataSource(_wMgr, _raster);
      _genCtrl.Visible = _wMgr.CurrentWorkspaceIsValid;
      // The panel's submit button is the single entry point for saving parameters or queuing an
      // empty map.
      _genCtrl.SubmitButtonClicked += new HexagonGenerateCtrl.SubmitButtonClickedHandler(_genCtrl_SaveButtonClicked);

      _processRunning = false;
      // Fixes the designed size as the smallest the window may shrink to.
      MinimumSize = this.Size;
    }

    /// <summary>
    /// Rewrites the grid X and Y boxes from the view's grid corner; needs both a WorkspaceManager
    /// and a grid, and leaves the boxes unchanged otherwise.
    /// </summary>
    private void UpdateToolStrip()
    {
      if ((_wMgr != null) && (_wMgr.Grid != null))
      {
        // Y is shown from the bottom of the image: image height in meters minus (grid top + grid
        // north-south extent). For 1000 rows at 30 m/pixel, GridUlcY 20000 and DistanceNS 5000,
        // the box shows 30000 - 25000 = 5000.
        double ofsY = (_raster == null) ? 1.0 : (_raster.ImageSize.Height * _raster.PixelSize) - (_bvc.GridUlcY + _wMgr.Grid.DistanceNS);

        TlsTbxWriteback(_tlsTbxGridPosX, _bvc.GridUlcX);
        TlsTbxWriteback(_tlsTbxGridPosY, ofsY);
      }
    }

    /// <summary>
    /// Builds the status line from the view's scale, visible column and row ranges, and grid
    /// presence; called after any pan, zoom, resize or grid change.
    /// </summary>
    private void UpdateStatusStrip()
    {
      StringBuilder strbldr = new StringBuilder();

      if (_raster == null)
      {
        strbldr.Append("(No Raster Data)");
      }
      else
      {
        // A positive ImageScale reads "Scale: n"; zero or negative reads "Scale 1/n" using the
        // absolute value, e.g. -2 shows "Scale 1/2".
        string scaleFmt = (_bvc.ImageScale > 0) ? " Scale: {0}" : " Scale 1/{0}";
        strbldr.AppendFormat(scaleFmt, Math.Abs(_bvc.ImageScale));
        strbldr.Append(" | ");

        // A positive image offset means the image is narrower than the view, so the whole width is
        // visible and the range is 0 to the image width.
        bool wholeWidth = (_bvc.ImageOffset.X > 0);
        int xMin = (wholeWidth) ? 0 : _bvc.ImageUlc.X;
        // Otherwise the range starts at the view's upper-left column and spans the client width
        // converted back to image pixels by BmpData.GetUnscaledValue.
        int xMax = (wholeWidth) ? _raster.ImageSize.Width : xMin + BmpData.GetUnscaledValue(_bvc.ImageScale, _bvc.ClientSize.Width);

        strbldr.AppendFormat("Cols {0} to {1} of {2}", xMin, xMax, _raster.ImageSize.Width);

        strbldr.Append(" | ");

        bool wholeHeight = (_bvc.ImageOffset.Y > 0);
        int yMin = (wholeHeight) ? 0 : _bvc.ImageUlc.Y;
        int yMax = (wholeHeight) ? _raster.ImageSize.Height : yMin + BmpData.GetUnscaledValue(_bvc.ImageScale, _bvc.ClientSize.Height);

        strbldr.AppendFormat("Rows {0} to {1} of {2}", yMin, yMax, _raster.ImageSize.Height);

        strbldr.Append(" |");
      }

      if ((_wMgr == null) || (_wMgr.Grid == null))
      {
        strbldr.Append(" (No Grid)");
      }

      _stsLabel1.Text = strbldr.ToString();
    }

    /// <summary>
    /// Produces "Generate HexMap : &lt;raster name&gt; (&lt;width&gt;x&lt;height&gt;)" once a
    /// raster is loaded, or the bare default title otherwise.
    /// </summary>
    private void UpdateFormTitle()
    {
      StringBuilder strbldr = new StringBuilder(_defaultTitle);

      if (_raster != null)
      {
        // Skips the " : " joiner when the default title is empty so the title does not start with
        // a separator.
        if (_defaultTitle != "")
        {
          strbldr.Append(" : ");
        }

        strbldr.Append(Path.GetFileNameWithoutExtension(_raster.PathName));
        strbldr.AppendFormat(" ({0}x{1})", _raster.ImageSize.Width, _raster.ImageSize.Height);
      }

      this.Text = strbldr.ToString();
    }

    private string GetShowCatText()
    {
      return (_splMain.Panel2Collapsed) ? CAT_SHOW_TEXT : CAT_HIDE_TEXT;
    }

    private string GetShowGenText()
    {
      return (_genCtrl.Visible == false) ? GEN_SHOW_TEXT : GEN_HIDE_TEXT;
    }

    private string GetShiftScreenText()
    {
      return (_bvc.ShiftByHalfScreen) ? SHIFT_WHOLE_TEXT : SHIFT_HALF_TEXT;
    }

    /// <summary>
    /// Recovers the series part of a queued parameters path: the ".HexMapParams.xml" suffix and
    /// folders are stripped, then everything from the last '_' on is removed.
    /// "...\\Forest_3.HexMapParams.xml" gives "Forest".
    /// </summary>
    private string ExtractSeriesName(string xmlParamsFullName)
    {
      string result = "";
      if (!string.IsNullOrEmpty(xmlParamsFullName))
      {
        // remove extensions + path
        result = xmlParamsFullName.Replace(".HexMapParams.xml", "");
        result = Path.GetFileName(result);

        int idx = result.LastIndexOf('_');
        // idx > 0 keeps a name with no '_' or with '_' only in the first position unchanged.
        if (idx > 0)
        {
          result = result.Remove(idx); // goes to the end
        }
      }

      return result;
    }

    /// <summary>
    /// Recovers the step from the text after the last '_' of the stripped file name; "Forest_3"
    /// gives 3, and a non-numeric or missing part gives 0.
    /// </summary>
    private uint ExtractSeriesStep(string xmlParamsFullName)
    {
      uint result = 0;
      if (!string.IsNullOrEmpty(xmlParamsFullName))
      {
        // remove extensions + path
        string name = xmlParamsFullName.Replace(".HexMapParams.xml", "");
        name = Path.GetFileName(name);

        // Split always returns at least one element, so lastIdx is never negative, and a name
        // without '_' is parsed whole.
        string[] splitName = name.Split('_');
        int lastIdx = splitName.Length - 1;
        uint temp;

        bool isParse = uint.TryParse(splitName[lastIdx], out temp);
        if (isParse)
        {
          result = temp;
        }
      }
      return result;
    }

    /// <summary>
    /// Saves the generate hexmap parameters used to open a hexmap
    /// </summary>
    private void SaveGenerateParameters()
    {
      try
      {
        // Commits any edit still open in the categories control before the category totals below
        // are checked.
        _catCtrl.ForceFocusWriteback();
        // Both workspace and raster problems are collected first so one message box reports all of
        // them.
        StringBuilder error = new StringBuilder();

        if ((_wMgr == null) || (!_wMgr.CurrentWorkspaceIsValid))
          error.Append("No valid workspace available.");

        if (_raster == null)
          error.Append("No Raster Data Specified.");

        if (error.Length > 0)
        {
          MessageBox.Show(error.ToString(), "Cannot Build Hexmap", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        MethodResult result = _genCtrl.ValidForGenerate();

        // ASCII rasters carry their own values, so only bitmap rasters must have at least one
        // active category with a positive maximum weight.
        if (!string.Equals(Path.GetExtension(_raster.PathName), ".asc", StringComparison.OrdinalIgnoreCase))
        {
          if ((_categories.Active < 1) || (_categories.MaxWeight <= 0))
          {
            // AND folds the category failure into the panel's own validation result so both
            // messages appear together.
            result.AND(new MethodResult(false, "No Categories Data Specified."));
          }
        }

        if (!result)
        {
          MessageBox.Show(result.Text, "Invalid Build Parameters", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        HexDimensions dims = new HexDimensions(CoordinateType.meters);
        // Hexagon size comes from the workspace grid, in meters.
        dims.Area = _wMgr.Grid.HexArea;

        // Create actual sample region
        double north = _bvc.GridUlcY;
        // The sample region is the grid rectangle in meters: north is the grid top, south lies
        // DistanceNS below it, and east lies DistanceEW to the right of the grid's left edge.
        double south = _bvc.GridUlcY - _wMgr.Grid.DistanceNS;
        double east = _bvc.GridUlcX + _wMgr.Grid.DistanceEW;
        double west = _bvc.GridUlcX;
        double top = _bvc.GridUlcX;
        double left = _bvc.GridUlcY;

        SampleRegion region = new SampleRegion(_raster, north, south, east, west, top, left);
        // Series name and step come from the generate panel; the rest ties the build to this
        // workspace's grid, the loaded raster, its region and categories.
        _hmSource = new HexMapSource(_genCtrl.SeriesName,
                                     _genCtrl.SeriesStep,
                                     dims,
                                     _wMgr.Grid,
                                     _raster,
                                     region,
                                     _categories,
                                     _genCtrl.ScoreMethod,
                                     _genCtrl.SamplingFrequency,
                                     _wMgr);

        // using the current represented region & time step as destination...
        // copy the selected bitmap file into the destination workspace folder
        string srcPath = _raster.PathName;

        // Copy to selected bitmap file into the destination workspace folder.
        string fileName = Path.GetFileName(srcPath);
        // Destination is "<workspace bitmap folder><separator><raster file name>".
        string dstPath = string.Format("{0}{1}{2}", _wMgr.CurrentWorkspace.BitmapDataDir.FullName, Path.DirectorySeparatorChar, fileName);

        // The copy is skipped when the raster path already contains the workspace path as a
        // substring; otherwise an existing file of the same name is replaced only after the user
        // agrees.
        if (!_raster.PathName.Contains(_wMgr.CurrentWorkspace.FullName))
        {
          if (File.Exists(dstPath))
          {
            DialogResult dlg = MessageBox.Show(String.Format("Replace \"{0}\"\nwith \"{1}\" ?", srcPath, dstPath),
                                               "File already exists in the current workspace.",
                                               MessageBoxButtons.YesNo,
                                               MessageBoxIcon.Error);

            if (dlg != DialogResult.Yes)
            {
              // Declining the replacement abandons the save before any parameters file is written.
              return;
            }

            File.Copy(srcPath, dstPath, true);
          }
          else
          {
            File.Copy(srcPath, dstPath, true);
          }
        }

        string path = _wMgr.CurrentWorkspace.BitmapDataDir.FullName;
        // Parameter files are named "<series>_<step>.HexMapParams.xml" in the bitmap folder, e.g.
        // "Forest_3.HexMapParams.xml"; ExtractSeriesName, ExtractSeriesStep and
        // _mnuGenerateAll_Click all parse this pattern.
        string srcXmlPath = string.Format("{0}{1}{2}_{3}.HexMapParams.xml", path, Path.DirectorySeparatorChar,
                                                                         _hmSource.Series, _hmSource.TimeStep);

        if (File.Exists(srcXmlPath))
        {
          // warn that the file exists, and we will replace it.
          DialogResult dlg = MessageBox.Show(String.Format("Replace {0}?", srcXmlPath),
                                             "File already exists in the current workspace.",
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Warning);

          if (dlg != DialogResult.Yes)
          {
            return;
          }
        }

        // Only a successful write queues the file; a path already in the queue is not added twice,
        // so re-saving the same series and step overwrites one entry.
        MethodResult operationResult = _hmSource.WriteHexMapParameterFile(srcXmlPath);

        if (operationResult.Status)
        {
          if (!_xmlParamsFullNamesList.Contains(srcXmlPath))
          {
            _xmlParamsFullNamesList.Add(srcXmlPath);
          }
        }
        else
        {
          MessageBox.Show(operationResult.Text, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        Refresh();

      }
      catch (Exception ex)
      {
        // Any exception from validation, copying or writing ends the save with a message; nothing
        // is queued in that case.
        MessageBox.Show(String.Format("Exception: {0}", ex.Message), "HexMapGenerationError", MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Starts the external builder on one saved parameters file and returns at once; progress,
    /// errors and completion arrive later through the process event handlers.
    /// </summary>
    private void GenerateFromSavedParameters(string xmlParamsFullName)
    {
      try
      {
        // determine proper process name
        string envVar = "PROCESSOR_ARCHITECTURE";
        bool is64bit = false;
        try
        {
          // Reads the machine-level PROCESSOR_ARCHITECTURE value; if the variable is absent the
          // null result makes Contains throw, and the catch leaves is64bit false.
          string archEnv = System.Environment.GetEnvironmentVariable(
              envVar,
              EnvironmentVariableTarget.Machine);
          is64bit = archEnv.Contains("64");
        }
        catch
        {
          is64bit = false;
        }

        string exeName = "HexSimBuilder.exe";
        if (is64bit)
        {
          exeName = "HexSimBuilder64.exe";
        }

        // The builder must sit in the same folder as the running assembly; a missing executable is
        // reported and nothing starts.
        string buildProcessPath = string.Format("{0}{1}{2}",
                                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                    Path.DirectorySeparatorChar,
                                    exeName);

        string buildProcessName = String.Format("\"{0}\"", buildProcessPath);

        if (!File.Exists(buildProcessPath))
        {
          MessageBox.Show(string.Format("Missing generator {0}", buildProcessPath),
                                       "HexMapGenerationError", MessageBoxButtons.OK);

          return;
        }

        // args for constructors
        _generateProc = new GenerateProcess(xmlParamsFullName);

        // instance args for process
        _generateProc.EnableRaisingEvents = true;
        // Redirected streams require UseShellExecute false; both are read asynchronously through
        // the Begin*ReadLine calls after Start.
        _generateProc.StartInfo.RedirectStandardError = true;
        _generateProc.StartInfo.RedirectStandardOutput = true;
        _generateProc.StartInfo.FileName = buildProcessPath;

        // The builder receives "-n" followed by the quoted parameters path and the literal "true".
        string args = String.Format("-n \"{0}\" true", @xmlParamsFullName);

        _generateProc.StartInfo.Arguments = args;
        _generateProc.StartInfo.UseShellExecute = false;
        _generateProc.StartInfo.CreateNoWindow = true;
        // Handlers are attached before Start so no early output line or exit is missed.
        _generateProc.OutputDataReceived += new DataReceivedEventHandler(generateProc_OutputDataReceived);
        _generateProc.ErrorDataReceived += new DataReceivedEventHandler(generateProc_ErrorDataReceived);
        _generateProc.Exited += new EventHandler(generateProc_Exited);

        // The progress display is opened before Start so the first "Hexagon:" line has something
        // to update.
        _generateProc.ShowProgress();

        // The flag is set before Start; a failure inside Start clears it in the catch below.
        _processRunning = true;
        _generateProc.Start();
        // These must follow Start, because asynchronous reading needs the redirected streams of a
        // running process.
        _generateProc.BeginErrorReadLine();
        _generateProc.BeginOutputReadLine();
      }
      catch (Exception ex)
      {
        // A builder that failed to start raises no Exited, so its progress and flag are cleared here.
        if (_processRunning)
        {
          _generateProc.CloseProgress();
          _processRunning = false;
        }
        MessageBox.Show(String.Format("Exception: {0}", ex.Message), "HexMapGenerationError", MessageBoxButtons.OK);
      }
    }
    /// <summary>
    /// Special case for circumstance when  Generate() is called with no
    /// associated data source -- generate empty Hexmap file using current
    /// grid & workspace dims
    /// </summary>
    /// <param name="seriesName"></param>
    /// <param name="timeStep"></param>
    private void GenerateEmptyHexMap(string seriesName, uint timeStep)
    {
      // Empty maps are written to "<hexagons folder>/<series>/<series>.<step><HexMap suffix>",
      // e.g. series "Forest", step 2 gives "Forest/Forest.2" plus the suffix.
      string recentDir = string.Format("{0}{1}{2}",
                                       _wMgr.CurrentWorkspace.HexagonsDir,
                                       Path.DirectorySeparatorChar,
                                       seriesName);

      string hexFilename = string.Format("{0}.{1}{2}", seriesName, timeStep, HexMap.FileSuffix);
      string pathName = string.Format("{0}{1}{2}", recentDir, Path.DirectorySeparatorChar, hexFilename);

      // An existing map file for this series and step is never overwritten; a missing series
      // folder is created first.
      if (Directory.Exists(recentDir))
      {
        if (File.Exists(pathName))
        {
          MessageBox.Show("HexMap Already Exists", "Cannot Build HexMap", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      }
      else
      {
        Directory.CreateDirectory(recentDir);
      }

      // Create the empty HexMap
      HexMapIO hmIO = new HexMapIO(_wMgr.Grid);
      // The data array has one more element than the grid's hexagon count, holding only zeros.
      float[] nullData = new float[_wMgr.Grid.HexCount + 1];

      HexMap map = new HexMap(timeStep, _wMgr);
      map.History.SourceFile = pathName;
      map.TimeStepPath = pathName;
      
      hmIO.SaveHexMap(map, nullData);

      // Update the WorkspaceManager...
      _wMgr.SetWorkspace(_wMgr.CurrentWorkspace);

      // Update WorkspaceManager's context
      _wMgr.HMMgr.ProcessHexmapGenerationOutcome(seriesName, timeStep, true);

      // Update Generate Panel if it's displayed.
      _genCtrl.UpdateState();
    }

    /// <summary>
    /// Runs off the UI thread for each line the builder writes to standard error; the final null
    /// line that marks end of stream is ignored.
    /// </summary>
    private void generateProc_ErrorDataReceived(object sender, DataReceivedEventArgs e)
    {
      string error = e.Data;
      if (null != error)
      {
        MessageBox.Show(error, "HexMap Generation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Parses progress lines of the form "Hexagon:&lt;size&gt;,&lt;count&gt;": Substring(8) drops
    /// the 8-character prefix, so "Hexagon:500,120" gives size 500 and count 120.
    /// </summary>
    private void generateProc_OutputDataReceived(object sender, DataReceivedEventArgs e)
    {
      string line = e.Data;

      if ((null != line) && (line.StartsWith("Hexagon:")))
      {
        string[] vals = line.Split(',');

        uint hexsize = uint.Parse(vals[0].Substring(8));
        uint hexagons = uint.Parse(vals[1]);

        // Relay back to the progress bar on another thread
        GenerateProcess process = (GenerateProcess)sender;
        // Note the argument order: the count goes first and the size second.
        process.SetProgress(hexagons, hexsize);
      }
      else if ((null != line) && (line.StartsWith("Exception:")))
      {
        MessageBox.Show(line, "HexMap Generation Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Runs on a non-UI thread when the builder exits; the progress display is closed and the flag
    /// cleared here, and the workspace updates are handed to Exited.
    /// </summary>
    private void generateProc_Exited(object sender, EventArgs e)
    {
      string genFile = ((GenerateProcess)sender).GetGenerateFile();
      ((GenerateProcess)sender).CloseProgress();

      _processRunning = false;

      Exited(genFile);
    }

    /// <summary>
    /// This is an invoke call to cleanup on event.exited. It happens on the
    /// thread generateProc lives on. This will callback to the hexagon generator
    /// dialog on the appropriate thread.
    /// </summary>
    delegate void ExitedCallback(string generateFile);
    /// <summary>
    /// When called off the UI thread it reposts itself through BeginInvoke, unless the form is
    /// already disposed, in which case the cleanup is dropped; on the UI thread it deletes the
    /// process's generate file and refreshes the workspace and panel.
    /// </summary>
    private void Exited(string generateFile)
    {
      if (this.InvokeRequired)
      {
        ExitedCallback d = new ExitedCallback(Exited);
        if (!this.IsDisposed)
        {
          this.BeginInvoke(d, new object[] { generateFile });
        }
      }
      else
      {
        // Delete the temporary file.
        File.Delete(generateFile);

        // Update WorkspaceManager.
        _wMgr.SetWorkspace(_wMgr.CurrentWorkspace);

        // Update the WorkspaceManager's context
        _wMgr.HMMgr.ProcessHexmapGenerationOutcome(_hmSource.Series, _hmSource.TimeStep, true);

        // Update the Generate Panel.
        _genCtrl.UpdateState();
      }
    }

    /// <summary>
    /// The wait cursor covers only the histogram computation, which can be slow on large regions;
    /// the result is shown in a modal RichMessageForm offset 16 pixels right and down from this
    /// form.
    /// </summary>
    private void ShowHistogram(SampleRegion region)
    {
      Cursor oldCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;

      string histoText = region.HistogramReportText(_categories);

      Cursor.Current = oldCursor;

      RichMessageForm dlg = new RichMessageForm();

      dlg.Text = "Histogram Data";

      if ((_wMgr != null) && _wMgr.CurrentWorkspaceIsValid)
      {
        // Saving from the histogram window starts in the workspace analysis folder when a valid
        // workspace exists.
        dlg.InitialDirectory = _wMgr.CurrentWorkspace.AnalysisDir.FullName;
      }

      dlg.MessageText = histoText;
      Point dlgLocation = this.Location;
      dlgLocation.Offset(16, 16);
      dlg.Location = dlgLocation;
      dlg.ShowDialog();
    }

    /// <summary>
    /// Every toolbar box is written through here so values always show four decimals, e.g. 30
    /// becomes "30.0000", with the caret placed after the text.
    /// </summary>
    private void TlsTbxWriteback(ToolStripTextBox tbx, double val)
    {
      tbx.Text = String.Format("{0:F04}", val);
      tbx.SelectionStart = tbx.Text.Length;
    }

    /// <summary>
    /// Checks the pixel size and grid offsets read from a HexMap's history; each must be finite and
    /// not negative, while zero is accepted. Every failure adds its own line under one heading.
    /// </summary>
    private MethodResult ValidContextData(HexMapContext context)
    {
      // context == null
      MethodResult result = new MethodResult(context != null);
      if (!result)
      {
        result.SetStatus(MethodResult.FailLevel.Error, "HexMap Context Data is null.");
      }
      else
      {
        StringBuilder msg = new StringBuilder();
        if ((context.History.PixelSize < 0) || double.IsInfinity(context.History.PixelSize) || double.IsNaN(context.History.PixelSize))
        {
          msg.AppendFormat("\nMeters-per-Pixel value of {0} is unacceptable.", context.History.PixelSize);
        }

        if ((context.History.XOffset < 0) || double.IsInfinity(context.History.XOffset) || double.IsNaN(context.History.XOffset))
        {
          msg.AppendFormat("\nGrid X-offset value of {0} is unacceptable.", context.History.XOffset);
        }

        if ((context.History.YOffset < 0) || double.IsInfinity(context.History.YOffset) || double.IsNaN(context.History.YOffset))
        {
          msg.AppendFormat("\nGrid Y-offset value of {0} is unacceptable.", context.History.YOffset);
        }

        if (msg.Length > 0)
        {
          msg.Insert(0, "The HexMap Parameters source file contains invalid data:");
          result.SetStatus(MethodResult.FailLevel.Error, msg.ToString());
        }
      }
      return result;
    }

    #endregion Construction

    #region Event handling
    private void _mnuFile_DropDownOpening(object sender, EventArgs e)
    {
      // Reading parameters from a HexMap writes into _raster, so the item is enabled only once a
      // raster is loaded.
      _mnuGetHexmapParams.Enabled = (_raster != null);
    }

    private void _mnuOpen_Click(object sender, EventArgs e)
    {
      FileDialog dlg = new OpenFileDialog();
      dlg.Title = "Select Raster Data File";
      dlg.Filter = "raster files (*.bmp;*.asc)|*.bmp;*.asc";

      if ((_wMgr != null) && _wMgr.CurrentWorkspaceIsValid)
      {
        dlg.InitialDirectory = _wMgr.CurrentWorkspace.BitmapDataDir.FullName;
      }

      DialogResult result = dlg.ShowDialog();
      if (result != DialogResult.OK)
      {
        return;
      }

      // Dialog OK, clear "temporary" user data 
      Cursor oldCursor = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;

      // Categories from a previous raster are discarded before the new file is loaded, even if
      // that load then fails.
      _categories.Clear();

      // A .bmp gets the plain raster type and the full set of scoring options; any other chosen
      // file is loaded as ASCII raster data, for which the non-zero-biased option is removed.
      if (string.Equals(Path.GetExtension(dlg.FileName), ".bmp", StringComparison.OrdinalIgnoreCase))
      {
        // A fresh raster data source, fresh menu & ui.
        _raster = new RasterData();
        _genCtrl.ResetMethodOptions();
      }
      else
      {
        // remove the nonzero bias mode option here
        _raster = new AscRasterData();
        _genCtrl.RemoveNonZeroBiasedModeOption();
      }

      MethodResult result2 = _raster.Load(dlg.FileName, true);
      // On a failed load the dialog returns to the no-raster state: toolbar disabled and generate
      // panel given a null raster.
      if (!result2)
      {
        Cursor.Current = oldCursor;

        MessageBox.Show(result2.Text, "Unuseable Raster Data", MessageBoxButtons.OK, MessageBoxIcon.Error);

        _raster = null;
        _tlsMain.Enabled = false;
        _genCtrl.SetDataSource(_wMgr, _raster);
        return;
      }

      // Generate Pixel Categories
      _categories.SetCategoriesByPixel(_raster);
      _raster.SetBitmapPalette(_categories);

      _bvc.SetDataSource(_raster, _categories, _wMgr.Grid);
      // The raster's own pixel size becomes the view scale and the Meters/Pixel box value.
      _bvc.MetersPerPixel = _raster.PixelSize;

      TlsTbxWriteback(_tlsTbxMetersPerPixel, _raster.PixelSize);

      _catCtrl.SetDataSource(_categories, _wMgr);

      Cursor.Current = oldCursor;

      _tlsMain.Enabled = true;

      _genCtrl.SetDataSource(_wMgr, _raster);
      UpdateToolStrip();
      UpdateStatusStrip();
      UpdateFormTitle();

      // Focus goes back to the view so its keyboard panning and zoom keys work right away.
      _bvc.Select();
    }

    private void _mnuGetHexmapParams_Click(object sender, EventArgs e)
    {
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.Title = "Select a HexMap file to display";
      dlg.Filter = "HexMap Files (*.hxn)|*.hxn";
      // Assumes a valid workspace, since this item is reachable only after a raster has been
      // opened, which needs the Open item enabled.
      dlg.InitialDirectory = _wMgr.CurrentWorkspace.HexagonsDir.FullName;

      DialogResult result = dlg.ShowDialog();
      if (result != DialogResult.OK)
      {
        return;
      }

      string pathName = dlg.FileName;

      HexMapContext context = HexMapContext.GetContext(pathName);

      MethodResult checkIt = ValidContextData(context);
      if (!checkIt)
      {
        MessageBox.Show(checkIt.Text, "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // Copies the pixel size recorded in the chosen HexMap into the loaded raster, then updates
      // view, panel and box to match.
      _raster.PixelSize = context.History.PixelSize;
      _bvc.MetersPerPixel = _raster.PixelSize;
      _genCtrl.UpdateSamplesPerPixelState();

      TlsTbxWriteback(_tlsTbxMetersPerPixel, _raster.PixelSize);

      double ofsX, ofsY;
      // Grid offsets in meters are (pixel origin + recorded offset) × pixel size; for origin X 10,
      // X offset 2.5 and 30 m/pixel, X becomes 375 m.
      ofsX = (context.History.PixelOrigin.X + context.History.XOffset) * _raster.PixelSize;
      ofsY = (context.History.PixelOrigin.Y + context.History.YOffset) * _raster.PixelSize;
      _bvc.SetGridOffset(ofsX, ofsY);

      // Grid nudges are set to one pixel's width in meters.
      _bvc.GridShift = _raster.PixelSize;
      TlsTbxWriteback(_tlsTbxGridShift, _bvc.GridShift);

      UpdateToolStrip();
      UpdateStatusStrip();
    }

    private void _mnuView_DropDownOpening(object sender, EventArgs e)
    {
      // Either no raster exists.
      // Or a raster in ASCII format (no histo present).
      // Or a raster in BITMAP format
      _mnuZoomIn.Enabled = (_raster != null);
      _mnuZoomOut.Enabled = (_raster != null);
      _mnuShiftAmount.Enabled = (_raster != null);
      _mnuSetViewToGrid.Enabled = (_raster != null);
      // Histograms are offered only for bitmap rasters, not for ASCII raster data.
      _mnuShowHisto.Enabled = (_raster != null) && !(_raster is AscRasterData);

      // The category display options appear only while the categories panel is open.
      bool show = !_splMain.Panel2Collapsed;
      _mnuShowCatSep.Enabled = show;
      _mnuShowCatSep.Visible = show;
      _mnuShowIndices.Enabled = show;
      _mnuShowIndices.Visible = show;
      _mnuShowAllCats.Enabled = show;
      _mnuShowAllCats.Visible = show;
    }

    private void _mnuZoomIn_Click(object sender, EventArgs e)
    {
      if (_raster == null) return;

      _bvc.ZoomIn();
      _bvc.Select(); // to return focus to the viewCtrl for the t-key and a-key and z-key.
    }

    private void _mnuShiftAmount_Click(object sender, EventArgs e)
    {
      if (_raster == null) return;

      // Toggles the view's pan step, then relabels the item to offer the other step next time.
      _bvc.ShiftByHalfScreen = !_bvc.ShiftByHalfScreen;
      _mnuShiftAmount.Text = GetShiftScreenText();
    }

    private void _mnuSetViewToGrid_Click(object sender, EventArgs e)
    {
      if (_raster == null) return;

      // Recentres the view on the grid corner; the status strip is refreshed because the visible
      // rows and columns change.
      _bvc.CenterViewOnGridCorner();
      UpdateStatusStrip();
    }

    private void _mnuZoomOut_Click(object sender, EventArgs e)
    {
      if (_raster == null) return;

      _bvc.ZoomOut();
      _bvc.Select(); // to return focus to the viewCtrl for the t-key and a-key and z-key.
    }

    private void _mnuShowHistoBmp_Click(object sender, EventArgs e)
    {
      if (_raster == null) return;

      // Covers the whole raster in meters, from 0 to width × pixel size east and 0 to height ×
      // pixel size north.
      double north = _raster.ImageSize.Height * _raster.PixelSize;
      double south = 0.0;
      double east = _raster.ImageSize.Width * _raster.PixelSize;
      double west = 0.0;
      SampleRegion region = new SampleRegion(_raster, north, south, east, west);

      ShowHistogram(region);
    }

    private void _mnuShowHistoGrid_Click(object sender, EventArgs e)
    {
      if (_raster == null) return;

      // Uses the same grid rectangle as SaveGenerateParameters, with the grid corner passed as the
      // last two arguments.
      double north = _bvc.GridUlcY;
      double south = _bvc.GridUlcY - _wMgr.Grid.DistanceNS;
      double east = _bvc.GridUlcX + _wMgr.Grid.DistanceEW;
      double west = _bvc.GridUlcX;
      SampleRegion region = new SampleRegion(_raster, north, south, east, west, _bvc.GridUlcX, _bvc.GridUlcY);

      ShowHistogram(region);
    }

    private void _mnuShowCategories_Click(object sender, EventArgs e)
    {
      // Opening or closing the panel relabels the menu item; focus returns to the view only when
      // the panel closes.
      _splMain.Panel2Collapsed = !_splMain.Panel2Collapsed;
      _mnuShowCategories.Text = GetShowCatText();

      if (_splMain.Panel2Collapsed)
      {
        _bvc.Select();
        // to return focus to the viewCtrl for the t-key and a-key and z-key.
      }

      Refresh();
    }

    private void _mnuShowGenerate_Click(object sender, EventArgs e)
    {
      // Visibility toggles; the panel's height is recalculated when shown, and the menu text
      // follows through _genCtrl_VisibleChanged.
      _genCtrl.Visible = (_genCtrl.Visible == false);

      if (_genCtrl.Visible)
      {
        _genCtrl.OptimizeClientHeight();
      }
      else
      {
        _bvc.Select();
        // to return focus to the viewCtrl for the t-key and a-key and z-key.

      }

    }

    private void _mnuShowIndices_Click(object sender, EventArgs e)
    {
      _catCtrl.ShowIndices = _mnuShowIndices.Checked;
    }

    private void _mnuShowAllCats_Click(object sender, EventArgs e)
    {
      _catCtrl.ShowAllCategories = _mnuShowAllCats.Checked;
    }

    /// <summary>
    /// Rebuilds the Generate menu each time it opens so it mirrors the current queue: "Generate
    /// All" first, disabled when the queue is empty, then one item per entry with Generate and
    /// Remove sub-items.
    /// </summary>
    private void _mnuGenerate_DropDownOpening(object sender, EventArgs e)
    {
      _mnuGenerate.DropDownItems.Clear();
      bool hasHanging = _xmlParamsFullNamesList.Count > 0;
      _mnuGenerateAll.Enabled = hasHanging;
      _mnuGenerate.DropDownItems.Add(_mnuGenerateAll);
      if (hasHanging)
      {
        _mnuGenerate.DropDownItems.Add(new ToolStripSeparator());
      }

      ToolStripMenuItem mnuGenerateItem;
      string name;
      string step;

      foreach (string xmlParamsFullName in _xmlParamsFullNamesList)
      {
        name = ExtractSeriesName(xmlParamsFullName);
        step = ExtractSeriesStep(xmlParamsFullName).ToString();

        // A parameters path such as ".../Forest_3.HexMapParams.xml" is labelled "Forest 3".
        string menuString = name + " " + step;

        // Empty-map keys split on ':' into "EmptyHexmap", series and step, so
        // "EmptyHexmap:Forest:3" is labelled "Empty Hexmap Forest 3".
        if (xmlParamsFullName.Contains("EmptyHexmap"))
        {
          string[] split = xmlParamsFullName.Split(':');
          name = split[1];
          step = split[2];

          menuString = "Empty Hexmap " + name + " " + step;
        }

        mnuGenerateItem = new ToolStripMenuItem(menuString);
        // The tooltip carries the exact queue entry; the sub-item handlers read it back through
        // OwnerItem to know which entry was chosen.
        mnuGenerateItem.ToolTipText = xmlParamsFullName;
        mnuGenerateItem.DropDownItems.Add("Generate", null, _mnuGenerate_SubItemGenerate_Click);
        mnuGenerateItem.DropDownItems.Add("Remove", null, _mnuGenerate_SubItemRemove_Click);

        _mnuGenerate.DropDownItems.Add(mnuGenerateItem);
      }
    }

    private void _mnuGenerate_SubItemGenerate_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem selectedItem = sender as ToolStripMenuItem;
      if (selectedItem != null)
      {
        string xmlParamsFullName = selectedItem.OwnerItem.ToolTipText;

        // Empty-map keys are built in-process; anything else is passed to the external builder as
        // a parameters file path.
        if (xmlParamsFullName.Contains("EmptyHexmap"))
        {
          string[] split = xmlParamsFullName.Split(':');
          GenerateEmptyHexMap(split[1], uint.Parse(split[2]));
        }
        else
        {
          GenerateFromSavedParameters(xmlParamsFullName);
        }

        // The entry leaves the queue whether or not the build started; the parameters file itself
        // stays on disk.
        _xmlParamsFullNamesList.Remove(xmlParamsFullName);
      }
    }

    private void _mnuGenerate_SubItemRemove_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem selectedItem = sender as ToolStripMenuItem;
      if (selectedItem != null)
      {
        string xmlParamsFullName = selectedItem.OwnerItem.ToolTipText;
        RemoveXmlParamsFile(xmlParamsFullName);
      }
    }

    /// <summary>
    /// First groups queued entries by series and step, then warns for each series that has no step
    /// 1 either queued or already in the workspace, then builds every entry in queue order and
    /// empties the queue.
    /// </summary>
    private void _mnuGenerateAll_Click(object sender, EventArgs e)
    {
      // Check to see there exists a Step 1 Hexmap for all dirty series
      Dictionary<string, List<uint>> seriesDict = new Dictionary<string, List<uint>>();

      // first parse everything up
      foreach (string xmlParam in _xmlParamsFullNamesList)
      {
        if (xmlParam.Contains("EmptyHexmap"))
        {
          string[] split = xmlParam.Split(':');
          if (!seriesDict.ContainsKey(split[1]))
          {
            seriesDict.Add(split[1], new List<uint>());
          }

          seriesDict[split[1]].Add(uint.Parse(split[2]));
        }
        else
        {
          // plain old normal process
          int idx = xmlParam.LastIndexOf(Path.DirectorySeparatorChar);
          // This parse relies on the "<series>_<step>.HexMapParams.xml" names written by
          // SaveGenerateParameters. It uses the text after the last separator, up to the first '.',
          // split at the last '_'. For example, "...\\Forest_3.HexMapParams.xml" gives series
          // "Forest" and step 3.
          string name = xmlParam.Substring(idx + 1, xmlParam.Length - (idx + 1));

          // The step text ends at the first '.', so "Forest_3" is left; a name with no '.' or no
          // '_' makes Substring throw.
          idx = name.IndexOf('.');
          name = name.Substring(0, idx);
          idx = name.LastIndexOf('_');
          string series = name.Substring(0, idx);
          uint start = uint.Parse(name.Substring(idx + 1, name.Length - idx - 1));

          if (!seriesDict.ContainsKey(series))
          {
            seriesDict.Add(series, new List<uint>());
          }

          seriesDict[series].Add(start);
        }
      }

      //check for the start
      IList<uint> steps;
      foreach (string seriesName in seriesDict.Keys)
      {
        // A step 1 queued here satisfies the check; otherwise the workspace's HexMap manager is
        // consulted for that series.
        if (!seriesDict[seriesName].Contains(1))
        {
          if (_wMgr.HMMgr.Contains(seriesName))
          {
            // check workspace
            steps = _wMgr.HMMgr[seriesName].TimeSteps;
            if (!steps.Contains(1))
            {
              // The missing-step warning is advisory only; the entries are still built below.
              MessageBox.Show(string.Format("Missing initial step for series {0}", seriesName),
                "Missing Step 1",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            }
          }
          else
          {
            MessageBox.Show(string.Format("Missing initial step for series {0}", seriesName),
                    "Missing Step 1",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
          }
        }
      }

      // generate all the others
      string[] splitName;

      // Each parameters entry starts its own builder process; empty maps are written at once on
      // this thread.
      foreach (string params1 in _xmlParamsFullNamesList)
      {
        if (params1.Contains("EmptyHexmap"))
        {
          splitName = params1.Split(':');
          GenerateEmptyHexMap(splitName[1], uint.Parse(splitName[2]));
        }
        else
        {
          GenerateFromSavedParameters(params1);
        }
      }

      // The whole queue is cleared even though the builders started above may still be running.
      _xmlParamsFullNamesList.Clear();
    }

    /// <summary>
    /// Drops the entry from the queue first, then deletes its file if present; a failed delete is
    /// only reported, and the entry stays out of the queue.
    /// </summary>
    private void RemoveXmlParamsFile(string xmlParamsFullName)
    {
      _xmlParamsFullNamesList.Remove(xmlParamsFullName);
      if (File.Exists(xmlParamsFullName))
      {
        try
        {
          File.Delete(xmlParamsFullName);
        }
        catch (Exception ex)
        {
          String ttl = "Params File Cleanup Failed";
          String msg = "Cannot remove params file\n\"" + xmlParamsFullName
                       + "\"\nfrom the file system.\nError was: " + ex.Message;
          MessageBox.Show(msg, ttl, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }
    #region Tool Bar Events

    private void TlsTbx_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Marks Enter as handled so the text box does not take it as input; the KeyDown handlers
      // apply the value.
      e.Handled = (e.KeyChar == '\r');
    }

    private void _tlsTbxMetersPerPixel_KeyDown(object sender, KeyEventArgs e)
    {
      // Only Enter applies the value, and only with a raster loaded; an unparsable entry leaves
      // everything unchanged.
      if ((e.KeyCode != Keys.Return) || (_raster == null)) return;

      ToolStripTextBox tbx = sender as ToolStripTextBox;

      double newVal;
      bool isParse = double.TryParse(tbx.Text, out newVal);
      if (isParse)
      {
        _raster.PixelSize = newVal;
        _bvc.MetersPerPixel = _raster.PixelSize;
        // The view is repainted because the grid's size in screen pixels depends on meters per
        // pixel.
        _bvc.Refresh();
        _genCtrl.UpdateSamplesPerPixelState();

        e.Handled = true;
      }
    }

    /// <summary>
    /// Applies the box when focus leaves it, then always rewrites the box from _raster.PixelSize,
    /// so bad text reverts to the last good value.
    /// </summary>
    private void _tlsTbxMetersPerPixel_Validated(object sender, EventArgs e)
    {
      if (_raster == null) return;

      ToolStripTextBox tbx = sender as ToolStripTextBox;

      double newVal;
      bool isParse = double.TryParse(tbx.Text, out newVal);
      if (isParse)
      {
        _raster.PixelSize = newVal;
      }

      TlsTbxWriteback(tbx, _raster.PixelSize);

      // Repainting and toolbar updates happen only when the scale actually changed.
      if (_bvc.MetersPerPixel != _raster.PixelSize)
      {
        _bvc.MetersPerPixel = _raster.PixelSize;
        _bvc.Refresh();
        UpdateToolStrip();
      }

      _genCtrl.UpdateSamplesPerPixelState();
      // After the focus change that validated the box: a Select within it starts that change over under Mono.
      BeginInvoke(new MethodInvoker(_bvc.Select));
      // to return focus to the viewCtrl for the t-key and a-key and z-key.
    }

    /// <summary>
    /// Enter applies both grid boxes together, since SetGridOffset takes X and Y at once; the box's
    /// bottom-origin Y is turned into the view's top value first.
    /// </summary>
    private void _tlsTbxGridPosX_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        double xOfs, yOfs;
        bool isParse = TryParseGridOffsets(out xOfs, out yOfs);
        if (isParse)
        {
          // adjust y for display:
          double adjYOfs = (_raster == null) ? 1.0 : (_raster.ImageSize.Height * _raster.PixelSize) - (yOfs + _wMgr.Grid.DistanceNS);
          _bvc.SetGridOffset(xOfs, adjYOfs);
          TlsTbxWriteback(_tlsTbxGridPosX, _bvc.GridUlcX);
          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// Applies on focus loss when both boxes parse; X is then rewritten from the view either way,
    /// so rejected text reverts.
    /// </summary>
    private void _tlsTbxGridPosX_Validated(object sender, EventArgs e)
    {
      double xOfs, yOfs;
      bool isParse = TryParseGridOffsets(out xOfs, out yOfs);
      double adjYOfs = (_raster == null) ? 1.0 : (_raster.ImageSize.Height * _raster.PixelSize) - (yOfs + _wMgr.Grid.DistanceNS);

      if (isParse)
      {
        _bvc.SetGridOffset(xOfs, adjYOfs);
      }

      TlsTbxWriteback(_tlsTbxGridPosX, _bvc.GridUlcX);
      BeginInvoke(new MethodInvoker(_bvc.Select));
      // to return focus to the viewCtrl for the t-key and a-key and z-key.
    }

    private void _tlsTbxGridPosY_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        double xOfs, yOfs;
        bool isParse = TryParseGridOffsets(out xOfs, out yOfs);
        if (isParse)
        {
          // Converts the box's bottom-origin Y into the view's top value as in
          // _tlsTbxGridPosX_KeyDown.
          _bvc.SetGridOffset(xOfs, (_raster == null) ? 1.0 : (_raster.ImageSize.Height * _raster.PixelSize) - (yOfs + _wMgr.Grid.DistanceNS));

          // Reads Y back from the view; when the view keeps the value passed in, this returns the
          // typed number, and any change the view made shows in the box.
          double adjYOfs = (_raster == null) ? 1.0 : (_raster.ImageSize.Height * _raster.PixelSize) - (_bvc.GridUlcY + _wMgr.Grid.DistanceNS);

          TlsTbxWriteback(_tlsTbxGridPosY, adjYOfs);
          e.Handled = true;
        }
      }
    }

    private void _tlsTbxGridPosY_Validated(object sender, EventArgs e)
    {
      double xOfs, yOfs;
      bool isParse = TryParseGridOffsets(out xOfs, out yOfs);
      double adjYOfs = (_raster == null) ? 1.0 : (_raster.ImageSize.Height * _raster.PixelSize) - (yOfs + _wMgr.Grid.DistanceNS);

      if (isParse)
      {
        _bvc.SetGridOffset(xOfs, adjYOfs);
      }

      // Recomputed from the view after the update so the box shows the value actually in effect.
      adjYOfs = (_raster == null) ? 1.0 : (_raster.ImageSize.Height * _raster.PixelSize) - (_bvc.GridUlcY + _wMgr.Grid.DistanceNS);

      TlsTbxWriteback(_tlsTbxGridPosY, adjYOfs);
      BeginInvoke(new MethodInvoker(_bvc.Select));
      // to return focus to the viewCtrl for the t-key and a-key and z-key.
    }

    /// <summary>
    /// Returns true only when both X and Y boxes parse; the caller then gets both offsets, still in
    /// the boxes' bottom-origin Y convention.
    /// </summary>
    private bool TryParseGridOffsets(out double xOfs, out double yOfs)
    {
      xOfs = yOfs = -1.0;

      bool parsedX = double.TryParse(_tlsTbxGridPosX.Text, out xOfs);
      bool parsedY = double.TryParse(_tlsTbxGridPosY.Text, out yOfs);
      return parsedX && parsedY;
    }

    private void _tlsTbxGridShift_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        ToolStripTextBox tbx = sender as ToolStripTextBox;

        double newVal;
        bool isParse = double.TryParse(tbx.Text, out newVal);
        if (isParse)
        {
          // GridShift is the step by which the grid is moved; an unparsable entry leaves it
          // unchanged.
          _bvc.GridShift = newVal;

          e.Handled = true;
        }
      }
    }

    private void _tlsTbxGridShift_Validated(object sender, EventArgs e)
    {
      ToolStripTextBox tbx = sender as ToolStripTextBox;

      double newVal;
      bool isParse = double.TryParse(tbx.Text, out newVal);
      if (isParse)
      {
        _bvc.GridShift = newVal;
      }

      // The box is rewritten from the view, so it shows the value the view kept.
      TlsTbxWriteback(tbx, _bvc.GridShift);
      BeginInvoke(new MethodInvoker(_bvc.Select));
      // to return focus to the viewCtrl for the t-key and a-key and z-key.

    }

    private void _tlsBtnGenerate_Click(object sender, EventArgs e)
    {
      // The toolbar button is hidden in the designer; if it is shown, its click only points the
      // user to the generate panel.
      MessageBox.Show("Please use the Generate button in the Generate Controls Panel.", "Outdated Code",
                      MessageBoxButtons.OK,MessageBoxIcon.Information);
    }



    #endregion

    #endregion

    #region Display Control Events

    /// <summary>
    /// Pans and zooms by keyboard change the view, so the toolbar and status strip are refreshed
    /// after every key release.
    /// </summary>
    public void _bvc_KeyUp(object sender, KeyEventArgs e)
    {
      UpdateToolStrip();
      UpdateStatusStrip();
    }

    private void _bvc_MouseUp(object sender, MouseEventArgs e)
    {
      UpdateToolStrip();
      UpdateStatusStrip();
      // Selecting the panel and then the view makes the view take keyboard focus after a mouse
      // action.
      _splMain.Panel1.Select();
      _bvc.Select();
      // to return focus to the viewCtrl for the t-key and a-key and z-key.
    }

    private void _bvc_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      // Double-click recentring applies only when the view reports no image offset.
      if ((_bvc.ImageOffset.X == 0) && (_bvc.ImageOffset.Y == 0))
      {
        Point clientCenter = new Point(_bvc.ClientSize.Width / 2, _bvc.ClientSize.Height / 2);

        // The click's distance from the client centre becomes a shift of the image's upper-left
        // corner, converted to image pixels by BmpData.GetUnscaledValue.
        int deltaPixX = e.X - clientCenter.X;
        int deltaPixY = e.Y - clientCenter.Y;

        int deltaX = BmpData.GetUnscaledValue(_bvc.ImageScale, deltaPixX);
        int deltaY = BmpData.GetUnscaledValue(_bvc.ImageScale, deltaPixY);

        Point target = new Point(this._bvc.ImageUlc.X + deltaX, this._bvc.ImageUlc.Y + deltaY);

        // A target left of or above the image origin is ignored instead of clamped.
        if ((target.X >= 0) && (target.Y >= 0))
        {
          _bvc.ImageUlc = target;
        }
      }
    }

    private void _bvc_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // Maximizing, minimizing or restoring the window changes the visible area without the user
      // dragging an edge, so the window state is compared on each paint to refresh the status
      // strip.
      if (WindowState != _cachedWindowState)
      {
        _cachedWindowState = WindowState;
        UpdateStatusStrip();
      }
    }
    #endregion

    #region Menu Events

    /// <summary>
    /// Treats the folder holding the chosen .grid file as the workspace; on success the Set
    /// Workspace item is removed and the disabled menus are enabled.
    /// </summary>
    private void _mnuSetWorkspace_Click(object sender, EventArgs e)
    {
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.Title = "Select a .grid file to define the HexSim Workspace";
      dlg.Filter = "HexSim Grid Files (*.grid)|*.grid";
      DialogResult result = dlg.ShowDialog();
      if (result != DialogResult.OK)
      {
        return;
      }

      string gFile = dlg.FileName;
      string dir = System.IO.Path.GetDirectoryName(gFile);
      MethodResult workspaceResult = _wMgr.SetWorkspace(dir);
      if (!workspaceResult)
      {
        MessageBox.Show(workspaceResult.Text, "Set Workspace Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else
      {
        // remove the menu item :)
        _mnuFile.DropDownItems.Remove(_mnuSetWorkspace);
        _mnuView.Enabled = true;
        _mnuOpen.Enabled = true;
      }
      // The generate panel is re-sourced and its visibility follows workspace validity whether or
      // not the set succeeded.
      _genCtrl.SetDataSource(_wMgr, _raster);
      _genCtrl.Visible = _wMgr.CurrentWorkspaceIsValid;
    }

    private void _genCtrl_VisibleChanged(object sender, EventArgs e)
    {
      // Guards against the event arriving before the constructor has created the menu item.
      if (_mnuShowGenerate != null)
      {
        _mnuShowGenerate.Text = GetShowGenText();
      }
    }

    private void _genCtrl_SaveButtonClicked(object sender, EventArgs e)
    {
      // Only one builder is tracked at a time, so saves are refused while one runs.
      if (_processRunning)
      {
        MessageBox.Show("Currently generating a hexmap, please wait for process to complete", "Process Running");
        return;
      }

      // An empty build needs only a valid series name and step; no raster, categories or region
      // are checked.
      if (_genCtrl.IsEmptyBuild)
      {
        MethodResult result = _genCtrl.ValidSeriesStep();
        result.AND(_genCtrl.ValidSeriesName());
        
        if (!result)
        {
          MessageBox.Show(result.Text, "Invalid Build Parameters", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        string path = _wMgr.CurrentWorkspace.BitmapDataDir.FullName;
        string srcXmlPath = string.Format("{0}{1}{2}_{3}.HexMapParams.xml", path, Path.DirectorySeparatorChar,
                                                                         _genCtrl.SeriesName,
                                                                         _genCtrl.SeriesStep);
        // A saved parameters file for the same series and step is deleted after confirmation,
        // since the empty map takes its place; that file's path is not removed from the queue
        // here.
        if (File.Exists(srcXmlPath))
        {
          DialogResult dlg = MessageBox.Show(string.Format("Replace with empty hexmap?"),
                                             "File already exists in the current workspace.",
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Warning);

          if (dlg != DialogResult.Yes)
          {
            return;
          }

          File.Delete(srcXmlPath);
        }

        // Queued as "EmptyHexmap:<series>:<step>"; the Generate menu and its handlers recognise
        // this form by its prefix and split it on ':'.
        string addString = String.Format("EmptyHexmap:{0}:{1}", _genCtrl.SeriesName, _genCtrl.SeriesStep);
        if (!_xmlParamsFullNamesList.Contains(addString))
        {
          _xmlParamsFullNamesList.Add(addString);
        }
      }
      else
      {
        SaveGenerateParameters();
      }
    }

    #endregion Menu Events

    #region Form Events

    protected override void OnLoad(EventArgs e)
    {
      // Seeding the cached state keeps the first paint from treating the initial window state as a
      // change.
      _cachedWindowState = WindowState;
      UpdateToolStrip();
      UpdateStatusStrip();
      UpdateFormTitle();
      // Sizes the generate panel to its content before the form is first shown.
      _genCtrl.OptimizeClientHeight();
      base.OnLoad(e);
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // Keeps the panel's height fitted as the width changes.
      _genCtrl.OptimizeClientHeight();
    }

    /// <summary>
    /// A finished drag-resize changes the visible columns and rows, so the status strip and view
    /// are refreshed.
    /// </summary>
    protected override void OnResizeEnd(EventArgs e)
    {
      base.OnResizeEnd(e);
      UpdateStatusStrip();
      _bvc.Refresh();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // With a build running the user can kill it; declining keeps _processRunning true, which
      // cancels the close below and keeps the parameter files.
      if (_processRunning)
      {
        DialogResult hexGenerateDlgRslt = MessageBox.Show("Generate processes is still running, exit and kill process?.",
                                                          "Process Running",
                                                          MessageBoxButtons.YesNo);
        if (hexGenerateDlgRslt == DialogResult.Yes)
        {
          // Handlers are detached before Kill so the exit does not run the normal cleanup on a
          // closing form.
          _generateProc.OutputDataReceived -= generateProc_OutputDataReceived;
          _generateProc.ErrorDataReceived -= generateProc_ErrorDataReceived;
          _generateProc.Exited -= generateProc_Exited;
          _generateProc.Kill();
          // Waiting ensures the builder has ended before its progress display is closed.
          _generateProc.WaitForExit();
          _generateProc.CloseProgress();
          _processRunning = false;
        }
      }

      try
      {
        // Unless closing is cancelled below, every *.HexMapParams.xml in the bitmap folder is
        // deleted, including files not in the queue. Unbuilt queue entries are lost with them.
        if (!_processRunning && _wMgr.CurrentWorkspace != null)
        {
          DirectoryInfo dataDir = _wMgr.CurrentWorkspace.BitmapDataDir;
          FileInfo[] origHmParamFiles = dataDir.GetFiles("*.HexMapParams.xml");

          foreach (FileInfo hmParamFile in origHmParamFiles)
          {
            hmParamFile.Delete();
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(string.Format("Problem deleting HexMap parameters file. {0}", ex.Message));
      }
      // Closing is cancelled exactly when a build is still running.
      e.Cancel = _processRunning;
      base.OnFormClosing(e);
    }

    #endregion

    #region Debugging

    /// <summary>
    /// Writes the control tree to the console from srcCtrl down, marking the focused control;
    /// descent stops at a focused control, and a control with no children ends its line with " |".
    /// </summary>
    private void DisplayFocus(Control srcCtrl)
    {
      Console.Write("{0}",(srcCtrl.Name == "") ? srcCtrl.ToString() : srcCtrl.Name);
      if (srcCtrl.Focused)
      {
        Console.WriteLine(" -> FOCUSED");
        return;
      }
      else if (srcCtrl.Controls.Count < 1)
      {
        Console.WriteLine(" |");
        return;
      }

      foreach(Control sub in srcCtrl.Controls)
      {
        Console.Write(" -> ");
        DisplayFocus(sub);
      }
    }
    #endregion
  }
}
