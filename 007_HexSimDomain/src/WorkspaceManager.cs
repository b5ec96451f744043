using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Data;
using System.Xml.XPath;

namespace HexSimDomain
{
    /// <summary>
    /// Holds all of the grid geometry, spatial data series (maps and barriers) available in a workspace.
    /// </summary>
    /// <remarks>
    /// A workspace is an instance of a directory containing at least the files "spatial_data.xml" and "grid_data.grid";
    /// </remarks>
    public sealed class WorkspaceManager
    {
        /// <summary>
        /// The grid is created in the constructor with its change handler attached; Clear
        /// replaces it with a new instance and attaches the same handler to it.
        /// </summary>
        private GridGeometry _grid;
        private HexmapsManager _hexmapsMgr;
        private BarriersManager _barriersMgr;
        private StreamNetworksManager _networksMgr;

        private string _currentScenario = null;

        /// <summary>
        /// Open scenario names drive SaveTemporaryScenarios, which writes a temporary copy for each
        /// entry in this list.
        /// </summary>
        private List<string> _openScenarios;                  // A list of Scenario names that are open in the GUI.  Map Viewer Tabs will stay open between Scenario switches   
        public event GridGeometryChangedEventHandler GridGeometryChanged;
        public delegate void GridGeometryChangedEventHandler(object sender, GridChangeEventArgs e);

        /// <summary>
        /// Rebuilt from scratch by LoadScenarios on every successful SetWorkspace; keys come from
        /// each Scenario's Name, so two files yielding the same name make the second Add throw and
        /// that file is reported as a load failure.
        /// </summary>
        private Dictionary<string, Scenario> _scenarios;              // A dictionary of all the Scenarios that are in the Workspace's 'scenarios' directory, Scenario Name is the key

        public string CurrentScenario
        {
            get { return _currentScenario; }
            set { _currentScenario = value; }
        }

        public Dictionary<string, Scenario> Scenarios
        {
            get { return _scenarios; }
        }

        public List<string> OpenScenarios
        {
            get { return _openScenarios; }
        }

        #region Hexmap Properties

        ///<summary>Provides access to the HexMaps collection.</summary>
        public HexmapsManager HMMgr
        {
             get { return _hexmapsMgr;  }
        }

        #endregion

        #region Barriers Properties

        ///<summary>Provides access to the Barriers collection.</summary>
        public BarriersManager BMgr
        {
            get { return _barriersMgr;  }
        }

        #endregion

        #region StreamNetworks Properties

        ///<summary>Provides access to the StreamNetworks collection.</summary>
        public StreamNetworksManager SNMgr
        {
            get { return _networksMgr; }
        }

        #endregion

        #region Grid Properties

        ///<summary>Provides access to the grid.</summary>
        public GridGeometry Grid
        {
            get { return _grid;  }
        }

        ///<summary>Provides the area of a hexagon in hectacres.</summary>
        public double HexagonHectares
        {
            get { return _grid.HexHectares;  }
        }
        #endregion Grid properties

        #region Workspace Properties

        /// <summary>
        /// Provides the name of the current workspace.
        /// </summary>
        /// <remarks>
        /// The workspace is considered current when data has been obtained from it.  The workspace is obtained
        /// as a result of the most recent successful creation or set method.
        /// </remarks>
        public WorkspaceInfo CurrentWorkspace
        {
            // Derived on every call from the grid path rather than stored, so it is null whenever
            // the grid is invalid or has an empty path name.
            get 
            {   // Synchronized via Grid.PathName:  Upon change to the grid path name make the workspace
                // null.
                WorkspaceInfo workspace = null;
                if (Grid.Valid && Grid.PathName != "")
                {
                    workspace = new WorkspaceInfo(Path.GetDirectoryName(Grid.PathName));
                }
                return workspace;
            }
        }

        /// <summary>
        /// Provides true if there is currently a valid workspace.
        /// </summary>
        /// <remarks>
        /// </remarks>
        public MethodResult CurrentWorkspaceIsValid
        {
            get
            {
                // Checks run in order and stop at the first failure, so the message always names
                // the earliest problem: no grid, then no path, then an incomplete workspace.
                MethodResult result = new MethodResult(Grid.Valid);
                if (!result)
                {
                    result.Text = "There is currently no valid grid data.";
                }
                else
                {
                    // The null-coalesce treats a null path name the same as an empty one.
                    result = new MethodResult((Grid.PathName ?? "") != "");
                    if (!result)
                    {
                        result.Text = "There is currently no workspace.";
                    }
                    else
                    {
                        result = new MethodResult(CurrentWorkspace.IsComplete);
                        if (!result)
                        {
                            result.Text = "The current workspace is not valid.";
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Provides the parent of the current workspace or the default workspace parent if there is not currently a valid workspace.
        /// </summary>
        /// <remarks>
        /// </remarks>
        public DirectoryInfo CurrentWorkspaceParent
        {
            get
            {
                DirectoryInfo theParent;
                if (CurrentWorkspaceIsValid)
                {
                    theParent = new DirectoryInfo(CurrentWorkspace.FullName).Parent;
                } 
                else 
                {
                    theParent = IOutils.DefaultWorkspacesPlace;
                }
                return theParent;
            }
        }

        /// <summary>
        /// The full path to the workspace cache file.
        /// </summary>
        private static string CachedWorkspaceFullName
        {
             // Two separators are never inserted here; the result is the app data directory, one
             // separator, then "workspace.bin".
             get { return string.Format(@"{0}{1}{2}",IOutils.HexSimAppDataDirName,Path.DirectorySeparatorChar,"workspace.bin");  }
        }

        #endregion Workspace Properties
        
        #region Static Methods
        /// <summary>
        /// Provides the file suffix used for the specified series type.
        /// </summary>
        /// <param name="seriesType">The series type for which the suffix is provided.</param>
        /// <returns>A string beginning with a period which is the file suffix used for the series type.</returns>
        /// <remarks>
        /// </remarks>
        public static string FileSuffix(SeriesType seriesType)
        {
            // An unrecognised series type yields an empty suffix rather than an error.
            string fileSuffix = "";
            switch (seriesType)
            {
                case SeriesType.HexMap:
                    fileSuffix = HexMap.FileSuffix;
                    break;
                case SeriesType.Barrier:
                    fileSuffix = EdgeBarriers.FileSuffix;
                    break;
                case SeriesType.StreamNetwork:
                    fileSuffix = StreamNetwork.FileSuffix;
                    break;
            }
            return fileSuffix;
        }
        #endregion

        #region Constructors

        /// <summary> Initialize to empty state. </summary>
        public WorkspaceManager()
        {
            _grid = new GridGeometry();
            // The manager relays grid change notifications to its own subscribers through
            // OnGridGeometryChanged.
            _grid.GridChanged += new GridGeometry.ChangedEventHandler(this.GridChanged );

            _hexmapsMgr = new HexmapsManager();
            // Each series manager gets a back-reference to this workspace manager before any
            // series is loaded.
            _hexmapsMgr.SDMgr = this;
            _barriersMgr = new BarriersManager();
            _barriersMgr.SDMgr = this;
            _networksMgr = new StreamNetworksManager();
            _networksMgr.SDMgr = this;

            _scenarios = new Dictionary<string, Scenario>();
            _openScenarios = new List<string>();
            
        }

        #endregion Constructors
        #region Geotool-related methods

        /// <summary> The default scenario name. </summary>
        public static String DEFAULT_SCENARIO_NAME = "HexSim Default";

        ///<summary>Provides an ISpatialDataSeries of the series name and type.</summary>
        ///<remarks>If the series is not found a null value is provided.</remarks>
        ///<param name="seriesName">The series name.</param>
        ///<param name="seriesType">The series type.</param>
        ///<returns>A spatialDataSeries or a null value if the series was not found.</returns>
        public ISpatialDataSeries GetSeries(string seriesName, SeriesType seriesType)
        {
            // Contains is checked before indexing so an unknown name yields null instead of
            // whatever the indexer does on a missing key.
            ISpatialDataSeries series = null;
            switch (seriesType)
            {
                case SeriesType.HexMap:
                    if (_hexmapsMgr.Contains(seriesName)) series = _hexmapsMgr[seriesName];
                    break;
                case SeriesType.Barrier:
                    if (_barriersMgr.Contains(seriesName)) series = _barriersMgr[seriesName];
                    break;
                case SeriesType.StreamNetwork:
                    if (_networksMgr.Contains(seriesName)) series = _networksMgr[seriesName];
                    break;
            }
            return series;
        }

        /// <summary>
        /// Provides the manager of the seriesType specified.
        /// </summary>
        /// <param name="seriesType">The type of series for which the manager is requested.</param>
        /// <returns>The manager of the series.</returns>
        /// <remarks>
        /// </remarks>
        public ISpatialSeriesManager GetManager(SeriesType seriesType)
        {
            ISpatialSeriesManager manager = null;
            switch (seriesType)
            {
                case SeriesType.HexMap:
                    manager = HMMgr;
                    break;
                case SeriesType.Barrier:
                    manager = BMgr;
                    break;
                case SeriesType.StreamNetwork:
                    manager = SNMgr;
                    break;
            }
            return manager;
        }

        /// <summary> The column name of series names in spatial series tables. </summary>
        public static String COL_SERIES_NAME = "SeriesName";
        /// <summary> The column name of series types in spatial series tables. </summary>
        public static String COL_SERIES_TYPE = "SeriesType";

        /// <summary> Creates an empty table of series names. </summary>
        private DataTable CreateSeriesNamesTable()
        {
            DataTable table = new DataTable("SeriesData");
            table.Columns.Add(COL_SERIES_TYPE, typeof(SeriesType));
            table.Columns.Add(COL_SERIES_NAME, typeof(String));
            return table;
        }

        ///<summary>Provides a DataTable of spatial data series.</summary>
        ///<remarks>The schema of the table is treated as an internal implementation detail subject to change.</remarks>
        public DataTable GetSeriesNamesTable()
        {
            DataTable dt = CreateSeriesNamesTable();
            SeriesType type;
            // Rows are added in a fixed order: hex maps, then barriers, then stream networks.
            foreach (String key in _hexmapsMgr.Keys)
            {
                type = SeriesType.HexMap;
                dt.Rows.Add(type, key);
            }
            foreach (String key in _barriersMgr.Keys)
            {
                type = SeriesType.Barrier;
                dt.Rows.Add(type, key);
            }
            foreach (string key in _networksMgr.Keys)
            {
                type = SeriesType.StreamNetwork;
                dt.Rows.Add(type, key);
            }
            return dt;
        }

        ///<summary>Provides a DataTable of all the spatial data series referenced in a scenario.</summary>
        ///<remarks>The schema of the table is treated as an internal implementation detail subject to change.</remarks>
        ///<param name="scenarioName">The scenario from which to provide the spatial data series names.</param>
        public DataTable GetSeriesNamesTable(string scenarioName)
        {
            DataTable dt = CreateSeriesNamesTable();
            // An unknown scenario name yields an empty table with the normal schema rather than
            // null.
            if (_scenarios.ContainsKey(scenarioName))
            {
                Scenario scenario = _scenarios[scenarioName];
                SeriesType type;

                foreach (string key in scenario.GetSpatialDataNames())
                {
                    type = SeriesType.HexMap;
                    dt.Rows.Add(type, key);
                }
                foreach (string key in scenario.GetBarrierNames())
                {
                    type = SeriesType.Barrier;
                    dt.Rows.Add(type, key);
                }
                foreach (string key in scenario.GetReferencedSeriesNames(SeriesType.StreamNetwork))
                {
                    type = SeriesType.StreamNetwork;
                    dt.Rows.Add(type, key);
                }
                foreach (string key in scenario.GetPersistantDataNames())
                {
                    type = SeriesType.Persisted;
                    dt.Rows.Add(type, key);
                }
                foreach (string key in scenario.GetPersistantStreamDataNames())
                {
                    type = SeriesType.PersistedStreamData;
                    dt.Rows.Add(type, key);
                }
            }
            return dt;
        }
        #endregion Geotool-related methods
        /// <summary> Provide a determination of whether the data series-time step pair exists as a file. </summary>
        public MethodResult HasSeriesStep(String seriesName, uint seriesStep, SeriesType seriesType)
        {
            // The result object from CurrentWorkspaceIsValid is reused and its Status overwritten,
            // so any Text it carried stays unless a later failure replaces it.
            MethodResult result = CurrentWorkspaceIsValid;
            if (!result)
            {
                return result;
            }
            ISpatialDataSeries series = GetSeries(seriesName, seriesType);

            result.Status = !(series == null);
            if (!result)
            {
                string msg = "{0} series \"{1}\" does not exist.";
                result.Text = string.Format(msg, seriesType, seriesName);
                return result;
            }

            // Only the exact step number counts; a step inside a range file is not matched here.
            result.Status = series.TimeSteps.Contains(seriesStep);
            if (!result)
            {
                string msg = @"Step {0} of {1} series ""{2}"" does not exist.";
                result.Text = string.Format(msg, seriesStep, seriesType, seriesName);
                return result;
            }
            return result;
        }

        /// <summary>Provides whether the named persisted data entry exists as referenced from any scenario.</summary>
        public bool HasPersistHexmapName(string persistHexmapName)
        {
            foreach (Scenario scenario in Scenarios.Values)
            {
                if (scenario.HasPersistantDataReference(persistHexmapName))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Clears all spatial data series and replaces the grid with an empty grid.
        /// </summary>
        public void Clear()
        {
            HMMgr.Clear();
            BMgr.Clear();
            SNMgr.Clear();
            // The grid is replaced rather than reset, so the GridChanged subscription set up in
            // the constructor is attached to the new grid.
            _grid = new GridGeometry();
            _grid.GridChanged += new GridGeometry.ChangedEventHandler(this.GridChanged );
        }

        /// <summary>
        /// Creates a workspace if one does not exist and populates it with a grid geometry file and grid.
        /// </summary>
        /// <param name="gridFileFullName">
        /// The full path name of the grid file to create in the workspace.
        /// </param>
        /// <param name="theGrid">
        /// The grid which should exist in the workspace.
        /// </param>
        /// <remarks>
        /// Workspace creation process:
        /// 1) Confirm there is a valid grid specified
        /// 2) Confirm that the grid name is not already in use as a directory name
        /// 3) Create a directory according to the name.
        /// 4) Write a grid file according to the name.
        /// 
        /// The workspace persists as a result of the creation method.
        /// </remarks>
        public MethodResult CreateWorkspace(string gridFileFullName, GridGeometry theGrid)
        {
            MethodResult result = new MethodResult(theGrid.Valid);
            if (!result)
            {
                result.Text = "There is currently no grid data.";
                return result;
            }

            string workspaceName = Path.GetDirectoryName(gridFileFullName);

            WorkspaceInfo workspace = new WorkspaceInfo(workspaceName);
            // Refuses any existing directory, so a grid file is never written into a workspace
            // that already exists.
            result = new MethodResult(!workspace.Exists);
            if (!result)
            {
                result.Text = "Cannot overwrite current workspace.";
                return result;
            }

            result = workspace.Create();
            if (!result) return result;

            // When the directory was created but the grid cannot be written, the empty directory
            // stays behind.
            if (!theGrid.SaveToFile(gridFileFullName))
            {
                result.Status = false;
                result.Text = "An error occurred while writing the grid data.";
                return result;
            }
            return result;
        }

        /// <summary>
        /// Sets the workspace to the specified workspace, and loads the grid, time-step-files, and scenarios.
        /// </summary>
        /// <param name="workspaceFullName">The full path name of the workspace to set.</param>
        /// <remarks>
        /// If the workspace cannot be loaded then the workspace is cleared and a method result with status
        /// false is provided explaining the error encountered.  There are two possible situations when the workspace
        /// cannot be loaded:
        /// 1) the default workspace, or some other valid workspace may exist already;
        /// 2) there may not be any existing workspace.
        /// If the workspace cannot be loaded and an existing workspace is valid then that workspace is loaded.  If no
        /// workspace is valid the everything remains cleared and no workspace exists.
        /// 
        /// If the workspace name is null or empty provide a method result with a false status and a message
        /// explaining that no workspace name was specified.
        /// </remarks>
        public MethodResult SetWorkspace(string workspaceFullName)
        {
            MethodResult result = new MethodResult((workspaceFullName ?? "") != "");
            if (!result)
            {
                result.Text = "No workspace name specified.";
                return result;
            }
            WorkspaceInfo workspace = new WorkspaceInfo(workspaceFullName);
            return SetWorkspace(workspace);
        }

        /// <summary>
        /// Sets the workspace to the specified workspace, and loads the grid, time-step-files, and scenarios.
        /// </summary>
        /// <param name="workspace">The WorkspaceInfo of the workspace to set.</param>
        /// <remarks>
        /// If the workspace cannot be loaded then the workspace is cleared and a method result with status
        /// false is provided explaining the error encountered.  There are two possible situations when the workspace
        /// cannot be loaded:
        /// 1) the default workspace, or some other valid workspace may exist already;
        /// 2) there may not be any existing workspace.
        /// If the workspace cannot be loaded and an existing workspace is valid then that workspace is loaded.  If no
        /// workspace is valid then everything remains cleared and no workspace exists.
        /// </remarks>
        public MethodResult SetWorkspace(WorkspaceInfo workspace)
        {
            // Captured before loading because LoadWorkspace may read a new grid file and change
            // Grid.PathName.
            string previousGridPath = Grid.PathName ?? "";
            MethodResult result = LoadWorkspace(workspace);
            if (!result)
            {
                // On failure:
                // 1) Record failure message
                // 2) If it wasn't already clear
                // 3)     Clear workspace then ...
                // 4)	  Reload the original workspace.
                string wsName = "";
                if (workspace != null && !string.IsNullOrEmpty(workspace.FullName)) wsName = workspace.FullName;
                StringBuilder message = new StringBuilder();
                message.AppendFormat(@"Cannot set workspace ""{0}""", wsName);
                message.Append(System.Environment.NewLine);
                message.Append(System.Environment.NewLine);
                message.Append(result.Text);
                // An empty previous path means there was no workspace to fall back to, so
                // everything is cleared.
                if (previousGridPath == "")
                {
                    Clear();
                    result.Text = message.ToString();
                    return result;
                }
                message.Append(System.Environment.NewLine);
                WorkspaceInfo previous = new WorkspaceInfo(Path.GetDirectoryName(previousGridPath));
                // A previous workspace that vanished or became ambiguous is not reloaded.
                if (!previous.Exists || previous.IsAmbiguous)
                {
                    Clear();
                    message.Append(@"Previous workspace is no longer valid.");
                    message.Append(System.Environment.NewLine);
                    message.Append(@"HexSim workspace cleared.");
                    result.Text = message.ToString();
                    return result;
                }
                // Only the grid and series are reloaded here; LoadScenarios is not called on this
                // path, so the scenario dictionary keeps whatever it held.
                if (!LoadWorkspace(previous))
                {
                    Clear();
                    message.Append("Cannot reload previous workspace.");
                    message.Append(System.Environment.NewLine);
                    message.Append(@"HexSim workspace cleared.");
                    result.Text = message.ToString();
                }
                else
                {
                    message.Append("Previous workspace reloaded.");
                    result.Text = message.ToString();
                }
                return result;
            }
            // Scenarios load only after the grid and series succeed; scenario load errors are
            // ANDed in without undoing the workspace change.
            result.AND(LoadScenarios());
            return result;
        }

        public void CopyWorkspaceDirectory(string fromdir, string todir)
        {
            // cp copy the directory from fromdir, to todir
            string tofile;
            // files
            foreach (string fromfile in Directory.GetFiles(fromdir))
            {
                // The format repeats the separator, producing a doubled separator between
                // directory and file name.
                tofile = string.Format(@"{0}{1}{1}{2}", todir, Path.DirectorySeparatorChar, Path.GetFileName(fromfile));
                // Scenario XML files in the scenarios directory are rewritten to point at the copy
                // instead of being copied byte for byte.
                if (Path.GetFileName(fromdir) == CurrentWorkspace.ScenariosDir.Name && Path.GetExtension(fromfile) == ".xml")
                {
                    // scenario files reference the workspace, point them at the copy
                    XmlDocument xmldoc = new XmlDocument();
                    // A null resolver stops the XML loader from fetching external DTDs or
                    // entities.
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(fromfile);
                    XmlElement root = xmldoc.DocumentElement;
                    XmlNodeList nodes = root.SelectNodes(@"workspace");
                    // Takes the first "workspace" child of the root; a scenario file without one
                    // makes this null and the assignment below throws.
                    XmlElement ele = (XmlElement)nodes[0];
                    ele.InnerText = Path.GetDirectoryName(todir);

                    using (FileStream fileStream = new System.IO.FileStream(tofile, System.IO.FileMode.Create))
                    {
                        xmldoc.Save(fileStream);
                    }
                }
                else
                {
                    // File.Copy without overwrite throws if the target file already exists.
                    File.Copy(fromfile, tofile);
                }
            }

            string todirpath;
            // diretories
            foreach (string fromdirpath in Directory.GetDirectories(fromdir))
            {
                todirpath = string.Format(@"{0}{1}{2}", todir, Path.DirectorySeparatorChar, Path.GetFileName(fromdirpath));
                Directory.CreateDirectory(todirpath);
                // Recurses depth-first; each subdirectory is created before its contents are
                // copied into it.
                CopyWorkspaceDirectory(fromdirpath, todirpath);
            }
        }

        public void CopyWorkspace(string remoteDirectory)
        {
            // The target must not exist yet; an existing directory is rejected with an exception
            // rather than a MethodResult.
            if (Directory.Exists(remoteDirectory))
            {
                throw new Exception("Directory Exists");
            }
            else
            {
                Directory.CreateDirectory(remoteDirectory);
                CopyWorkspaceDirectory(this.CurrentWorkspace.FullName, remoteDirectory);
            }
            
        }

        public MethodResult SaveTemporaryScenarios()
        {
            MethodResult result = new MethodResult(true);
            // Every open scenario is attempted even after a failure; failures are accumulated with
            // AND.
            foreach (string scenarioName in this._openScenarios)
            {
                result.AND(SaveTemporaryScenario(scenarioName));
            }
            return result;
        }

        /// <summary>
        /// Saves the named scenario as temporary data in the workspace scenario directory if it does not match the
        /// existing non-temporary scenario file.
        /// </summary>
        /// <param name="scenarioName">The name of the scenario to save.</param>
        public MethodResult SaveTemporaryScenario(string scenarioName)
        {
            //1) check xml's existence
            //2) check tmp's existence
            //3) save tmp
            //4) compare tmp and xml
            //5) if they are same, delete tmp.
            string fullPathName = Scenario.GetXmlFullName(this, scenarioName);
            string tmpFullPathName = Scenario.GetTmpFullName(this, scenarioName);

            if (_scenarios.ContainsKey(scenarioName))
            {
                //save the temproary file
                Scenario scenario = _scenarios[scenarioName];
                // The temporary copy is always written first, then removed if it matches the saved
                // XML, so it only survives when the scenario has unsaved changes.
                MethodResult result = scenario.Save(scenario.Name, tmpFullPathName);

                //compare two files
                if (File.Exists(fullPathName) && IOutils.FileCompare(tmpFullPathName, fullPathName))
                {
                    try
                    {
                        File.Delete(tmpFullPathName);
                        // Cleared only after the delete succeeds, so a failed delete leaves the
                        // scenario marked as sourced from the temporary file.
                        scenario.SourceFromTemporary = false;
                    }
                    catch
                    {
                        result.AND(new MethodResult(false, string.Format(@"Temporary file {0} could not be deleted.", tmpFullPathName)));
                    }
                }
                return result;
            }
            // Reached when the name is not loaded; the message text does not match that condition.
            return new MethodResult(false, string.Format("Scenario {0} already exists, can't save", scenarioName));
        }

        /// <summary>
        /// Provides a name that can be used as a default new scenario name.
        /// </summary>
        /// <remarks>
        /// If there is no current workspace an empty string is returned.
        /// More than 32,766 scenarios may force the return of an empty string to avoid a non-ending search of
        /// potential currently-unused scenario names.
        /// For performance reasons, this method should not be called repeatedly without the user typing
        /// the new name in and you should cache the name returned, and only check availability.
        /// </remarks>
        public string GetUniqueNewScenarioName()
        {
            string newName = "";
            if (CurrentWorkspaceIsValid)
            {
                string defaultName = "New Scenario";
                string name = string.Format(@"{0}", defaultName);
                // A short counter caps the search at Int16.MaxValue suffixes; hitting the cap
                // returns an empty name instead of looping forever.
                short suffix = 1;
                // A name counts as taken if it is loaded or has an XML or temporary file on disk,
                // so names of unloaded files are also avoided.
                while (suffix < Int16.MaxValue &&
                    (
                        (Scenarios.ContainsKey(name)) ||
                        (File.Exists(Scenario.GetXmlFullName(this, name))) ||
                        (File.Exists(Scenario.GetTmpFullName(this, name)))
                    )
                )
                {
                    // Post-increment: the first retry is "New Scenario 1", then "New Scenario 2",
                    // and so on.
                    name = string.Format(@"{0} {1}", defaultName, suffix++);
                }
                // Fails only when the cap is reached, which rejects even a free name found on the
                // last suffix.
                if (suffix < Int16.MaxValue)
                {
                    newName = name;
                }
            }
            return newName;
        }

        /// <summary>
        /// Provides a result with a status indicating whether the scenario's grid dimensions are compatible with the grid.
        /// </summary>
        public MethodResult HasCompatibleGridDimensions(string scenarioFullName)
        {
            return Grid.HasCompatibleGridDimensions(scenarioFullName);
        }

        #region Xml Output and Input

        /// <summary>
        /// Handles the initialization of the spatial data series collections from the spatialDataSeries and
        /// spatialDataLayer nodes.
        /// </summary>
        public void XMLInitialization(XmlNode rootNode, Scenario scenario)
        {
            if (rootNode == null)
            {
                throw new HexSimException("The root element is missing.");
            }

            // Initialize spatial data
            SpatialDataConfiguration(rootNode.SelectNodes("spatialDataSeries"), scenario);
            // Both element names feed the same configuration routine.
            SpatialDataConfiguration(rootNode.SelectNodes("spatialDataLayer"), scenario);
        }

        /// <summary>
        /// Writes the workspace path and the grid geometry.
        /// </summary>
        /// <param name="xmlw"></param>
        public void XMLOutput(XmlTextWriter xmlw, IList<string> series, IList<string> barriers, Scenario scenario)
        {
            // The workspace element written here is the one CopyWorkspaceDirectory later rewrites
            // in copied scenario files.
            xmlw.WriteElementString("workspace", CurrentWorkspace.FullName);
            Grid.XMLOutput(xmlw);
        }

        #endregion XML Output and Input   

        #region Validation

        /// <summary> Confirms there are not hex maps with NODATA or BADDATA cells. </summary>
        public MethodResult ValidForSimulation(Scenario scenario)
        {
            MethodResult result = new MethodResult(true);
            // An invalid grid adds a failure but does not stop the series checks, so all problems
            // are reported together.
            if (!Grid.Valid || !(Grid.PathName != ""))
            {
                result.Status = false;
                result.Text = "\nInvalid hexagon grid geometry.";
            }

            result.AND(_hexmapsMgr.ValidTimeSeriesData(scenario));
            result.AND(_barriersMgr.ValidTimeSeriesData(scenario));
            return result;
        }

        #endregion Validation        

        #region Workspace construction

        /// <summary>
        /// Clears all spatial data series.
        /// </summary>
        private void ClearAllSeries()
        {
            HMMgr.Clear();
            BMgr.Clear();
            SNMgr.Clear();
        }

        /// <summary>
        /// Performs the XML configuration for each spatial data series.
        /// </summary>
        /// <param name="seriesNodes"> A list of all the individual nodes in the spatialDataSeries section of the configured file, which
        /// are parsed here.
        /// </param>
        private void SpatialDataConfiguration(XmlNodeList seriesNodes, Scenario scenario)
        {
            string datatype = null;
            foreach (XmlNode node in seriesNodes)
            {
                // A node with no datatype element is treated as a hex map.
                if (node["datatype"] == null)
                {
                    HMMgr.XMLInitialization(node, scenario); // Default to Hexmap
                }
                else
                {
                    datatype = XMLutil.GetString(node, "datatype");

                    // Stream networks go to their own manager; any other datatype than exactly
                    // "HexMap" goes to the barriers manager.
                    if (datatype == "HexMap")
                    {
                        HMMgr.XMLInitialization(node, scenario);
                    }
                    else if (datatype == "StreamNetwork")
                    {
                        SNMgr.XMLInitialization(node, scenario);
                    }
                    else
                    {
                        BMgr.XMLInitialization(node, scenario);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the gidded data store metadata (matrix dimensions, cell properties)
        /// and spatial data metadata (series names, series steps, and intermediary file names).
        /// </summary>
        /// <remarks>
        /// The possible reasons for a failure are that:
        /// 1) the workspace and one or more spatial data series dimensions do not match; or
        /// 2) a valid grid.grid file cannot be read; or
        /// 3) the workspace is not valid.
        /// </remarks>
        private MethodResult LoadWorkspace(WorkspaceInfo workspace)
        {
            bool wsValid = (workspace == null) ? false : workspace.IsComplete;
            MethodResult result = new MethodResult(wsValid);
            if (!result)
            {
                result.Text = "The workspace is invalid or incomplete.";
                return result;
            }
            // Each series type is validated only if the previous one passed; the first failure is
            // returned.
            result = HMMgr.ValidTimestepFiles(workspace.FullName, workspace.HexagonsDir);
            if (result) result = BMgr.ValidTimestepFiles(workspace.FullName, workspace.BarriersDir);
            if (result) result = SNMgr.ValidTimestepFiles(workspace.FullName, workspace.StreamNetworkDataDir);
            if (result)
            {
                // The grid is reread and all series cleared only when switching to a different
                // workspace; reloading the same workspace keeps existing series entries.
                if (workspace.FullName != _grid.PathName)
                {
                    if (_grid.ReadFile(workspace.GridFileFullName))
                    {
                        // Series are cleared only after the new grid reads successfully, so a bad
                        // grid file leaves the old series in place.
                        ClearAllSeries();
                    }
                    else
                    {
                        string formattedErr = string.Format(@"Couldn't read .grid file ""{0}""", workspace.GridFileFullName);
                        return new MethodResult(false, formattedErr);
                    }
                }
                // All three initializations run regardless of earlier failures and their results
                // are combined.
                result = HMMgr.InitializeSeriesEntries(workspace.HexagonsDir);
                result.AND(BMgr.InitializeSeriesEntries(workspace.BarriersDir));
                result.AND(SNMgr.InitializeSeriesEntries(workspace.StreamNetworkDataDir));
                if (result)
                {
                    // Missing spatial data and analysis directories are created only after a fully
                    // successful load.
                    workspace.GuaranteeSpatialDataDirectoriesExist();
                    workspace.GuaranteeAnalysisDirectoryExists();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads scenario data from the current workspace's ScenariosDir directory.
        /// </summary>
        private MethodResult LoadScenarios()
        {
            MethodResult result = new MethodResult(true);
            // Cleared up front, so a failure partway through leaves only the scenarios read so
            // far.
            _scenarios.Clear();
            DirectoryInfo dirInfo = CurrentWorkspace.ScenariosDir;
            FileSystemInfo[] fileInfos = dirInfo.GetFileSystemInfos();
            List<string> successfullyRead = new List<string>();
            List<string> unsuccessfullyRead = new List<string>();
            foreach (FileSystemInfo fileInfo in fileInfos)
            {
                if (fileInfo is FileInfo)
                {
                    FileInfo aFile = fileInfo as FileInfo;
                    string aFileName = aFile.FullName;
                    if (Scenario.IsScenarioFile(aFileName))
                    {
                        // A trailing '~' marks the temporary copy of a scenario file; it is paired
                        // with its base file when that exists.
                        if (aFile.FullName[aFileName.Length - 1] == '~')
                        {
                            string unmodFileName = aFileName.Substring(0, aFileName.Length - 1);
                            if (File.Exists(unmodFileName))
                            {
                                if (!successfullyRead.Contains(unmodFileName))
                                {
                                    // With a base file present, only the base name is queued; the
                                    // temporary copy is found again below by appending '~'.
                                    successfullyRead.Add(unmodFileName);
                                }
                            }
                            else
                            {
                                // A temporary file with no base file is loaded on its own later
                                // and marked as sourced from the temporary file.
                                if (!unsuccessfullyRead.Contains(aFileName))
                                {
                                    unsuccessfullyRead.Add(aFileName);
                                }
                            }
                        }
                        else if (!successfullyRead.Contains(aFileName))
                        {
                            successfullyRead.Add(aFileName);
                        }
                    }
                }
            }
            foreach (string aFileName in successfullyRead)
            {
                try
                {
                    string temproary = string.Format(@"{0}~", aFileName);
                    Scenario loaded = null;
                    // The temporary copy wins over the saved XML when it exists; if it cannot be
                    // parsed it is deleted and the saved file is used.
                    if (File.Exists(temproary))
                    {
                        try
                        {
                            loaded = new Scenario(temproary, this);
                            loaded.SourceFromTemporary = true;
                        }
                        catch
                        {
                            File.Delete(temproary);
                            loaded = new Scenario(aFileName, this);
                            loaded.SourceFromTemporary = false;
                        }
                    }
                    else loaded = new Scenario(aFileName, this);
                    _scenarios.Add(loaded.Name, loaded);
                }
                catch (Exception e)
                {
                    result.AND(new MethodResult(false, e.Message));
                }
            }
            foreach (string aFileName in unsuccessfullyRead)
            {
                // Rechecked because the file may have been removed since the directory listing was
                // taken.
                if (File.Exists(aFileName))//because there is 2 possibility, with xml, or without, the without is modified
                {
                    try
                    {
                        Scenario loaded = new Scenario(aFileName, this);
                        _scenarios.Add(loaded.Name, loaded);
                        loaded.SourceFromTemporary = true;
                    }
                    catch (Exception e)
                    {
                        result.AND(new MethodResult(false, e.Message));
                    }
                }
            }
            return result;
        }

        #endregion Workspace construction

        /// <summary>
        /// Handle the grid geometry change event notification from the grid, notify clients.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="args">The arguments for the event</param>
        private void GridChanged(object sender, GridChangeEventArgs args)
        {
            OnGridGeometryChanged(args);
        }

        private void OnGridGeometryChanged(GridChangeEventArgs e)
        {
            if (GridGeometryChanged != null)
            {
                // Invoked through a captured check of the event field; subscribers receive this
                // manager as sender, not the grid.
                GridGeometryChanged(this, e);
            }
        }
        public void DumpState()
        {
            Console.WriteLine("SpatialDataManager.DumpState :");
            // Stream networks are not included in the dump.
            HMMgr.DumpState();
            BMgr.DumpState();
        }
    }
}
