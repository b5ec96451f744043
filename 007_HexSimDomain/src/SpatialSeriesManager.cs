using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// This class manages a set of SpatialDataSeries objects.
    /// It is generic to support creating manager of HexMapSeries, EdgeBarrierSeries, StreamNetworkSeries
    /// </summary>
    /// <typeparam name="T">HexMapSeries, EdgeBarrierSeries, StreamNetworkSeries.  Must be SpatialDataSeries type</typeparam>
    /// <typeparam name="U">HexMap, EdgeBarrier, StreamNetwork.  Must be SpatialDataTimeStep type</typeparam>
    public class SpatialSeriesManager<T, U> : Dictionary<String, T>, ISpatialSeriesManager where T : SpatialDataSeries<U>, new() where U : SpatialDataTimeStep, new()
    {
        #region Data Members
        protected     SeriesType       _datatype;        // Hexmap, EdgeBarriers, StreamNetworks
        protected WorkspaceManager     _sdMgr;           // Manages checked out spatialdata from current and other workspace
        protected    string            _oldFileSuffix;    
        #endregion

        # region Events

        #region Changed

        public delegate void ChangedEventHandler(object sender, SpatialSeriesChangedEventArgs e );
        /// <summary>
        /// Event that indicates something about the series has changed.
        /// </summary>
        public event ChangedEventHandler Changed;

        /// <summary>
        /// Send Changed event to subscribers.
        /// </summary>
        protected void OnSpatialSeriesChanged(SpatialSeriesChangedEventArgs e)
        {
            //  do not broadcast changes while we are reading in and validating the series
            if (!IsConsistent) { return; }

            if (Changed != null) Changed(this, e);
        }
        #endregion

        #region Renamed

        public delegate void RenamedEventHandler(object sender, SpatialRenamedEventArgs e);
        /// <summary>
        /// Event is raised when series was renamed.
        /// </summary>
        public event RenamedEventHandler Renamed;

        /// <summary>
        /// Send Renamed event to subscribers.
        /// </summary>
        protected virtual void OnRenamed(SpatialRenamedEventArgs e)
        {
            if (Renamed != null) Renamed(this, e);
        }
        #endregion

        #region Added

        public delegate void AddedEventHandler(object sender, SpatialSeriesChangedEventArgs  e);
        /// <summary>
        /// Event is raised when series was added to the workspace.
        /// </summary>
        public event AddedEventHandler Added;

        /// <summary>
        /// Send Added event to subscribers.
        /// </summary>
        protected virtual void OnAdded(SpatialSeriesChangedEventArgs e)
        {
            if (Added != null) Added(this, e);
        }
        #endregion

        #region Deleted

        public delegate void DeletedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Event is raised when one or more series are deleted
        /// </summary>
        public event DeletedEventHandler Deleted;

        /// <summary>
        /// Send Deleted event to subscribers.
        /// </summary>
        protected void OnDeleted(System.EventArgs e)
        {
            if (Deleted != null) Deleted(this, e);
        }
        #endregion

        #region StepDataChanged

        public delegate void StepDataChangedEventHandler(object sender, SeriesStepEventArgs e);
        /// <summary>
        /// Event that indicates the data for  one particualar spatial data step has changed.
        /// </summary>
        public event StepDataChangedEventHandler StepDataChanged;

        /// <summary>
        /// Send StepDataChanged event to subscribers.
        /// </summary>
        protected void OnStepDataChanged(SeriesStepEventArgs e)
        {
            if (StepDataChanged != null) StepDataChanged(this, e);
        }
        #endregion
        
        #endregion

          #region Properties
        
        /// <summary>
        /// Type of series managed by this object
        /// </summary>
        public SeriesType DataType
        {
            get { return _datatype; }
        }

        /// <summary>
        /// Filename suffix for type of data this manages
        /// </summary>
        public string FileSuffix
        {
            get 
            { 
                // Chooses the suffix by the step type U. Any other type gets an empty suffix.
                if (typeof(U) == typeof(HexMap))
                    { return HexMap.FileSuffix; }
                else if (typeof(U) == typeof(EdgeBarriers))
                    { return EdgeBarriers.FileSuffix; }
                else if (typeof(U) == typeof(StreamNetwork))
                    { return StreamNetwork.FileSuffix; }
                else
                    { return ""; }
            }
        }

        public string OldFileSuffix
        {
            get { return _oldFileSuffix; }
        }

        public string[] SeriesNames
        {
            get
            {
                string[] names = new string[this.Count];
                this.Keys.CopyTo(names, 0);
                return names;
            }
        }

        /// <summary>
        /// Returns true if there is no data on record
        /// </summary>
        public bool Empty
        {
            get { return this.Count == 0; }
        }

        public bool IsConsistent
        {
            get { return StateIsConsistent(); }
        }

        public WorkspaceManager SDMgr
        {
            get { return _sdMgr; }
            set { _sdMgr = value; }
        }
        #endregion

        #region Constructors

        public void SeriesDataManager() { }

        #endregion

        #region Public Methods
        /// <summary>
        /// Causes BroadcastChanged to fire
        /// </summary>
        public void BroadcastChanged()
        {
            OnSpatialSeriesChanged(new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Unknown));
        }

        /// <summary>
        /// Add a named series of spatial data to memory.
        /// </summary>
        /// <param name="seriesName">Series running name</param>
        /// <param name="series">Series spatial data</param>
        public void Add(String seriesName, T series)
        {
            //  Add it to memory
            base.Add(seriesName, series);

            //  Fire subscribers
            OnSpatialSeriesChanged
                (new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Added, "", seriesName));
            OnAdded
                (new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Added, "", seriesName));
        }

        /// <summary>
        /// Attempts to retrieve the series with the specified name from memory.
        /// If not found, creates a series under that name and stores it in memory.
        /// </summary>
        /// <param name="seriesName">Name of series to return</param>
        /// <returns>Specified series or a new blank series if there is none with
        /// the specified name.</returns>
        public T GetOrCreateSeries(String seriesName)
        {
            // A new series is added before its Name and SDMgr are set. Add fires events while the
            // new series is still empty, so Changed is suppressed by the consistency check.
            if (!Contains(seriesName))
            {
                //  Not already in memory, so add a new blank series
                Add(seriesName, new T());

                //  Set it's name
                base[seriesName].Name = seriesName;

                //  Set it's SpatialDataManager
                base[seriesName].SDMgr = this.SDMgr;
            }
            //  Return the contents of memory under this name
            return base[seriesName];
        }

        /// <summary>
        /// Check if  there is a series with the specified name in memory
        /// </summary>
        public bool Contains(String seriesName)
        {
            return ContainsKey(seriesName);
        }

        /// <summary>
        /// Check if there is a series with the specified name and step in memory
        /// </summary>
        public bool Contains(String seriesName, uint seriesStep)
        {
            //  Check if there is a series with the specified name in memory
            if (ContainsKey(seriesName))
            {
                //  Check if there is a series with the specified name and step in memory
                return base[seriesName].TimeSequence.ContainsKey(seriesStep);
            }
            //  Failed to find named series
            else
                { return false; }
        }

        /// <summary>
        /// Remove all series from memory
        /// </summary>
        public void Clear()
        {
            base.Clear();
            OnDeleted(new EventArgs());
        }     

        /// <summary>
        /// Check if the specified series has exactly one step and the specified
        /// seriesStep is that step
        /// </summary>
        public bool IsOnlyStepInSeries(String seriesName, uint seriesStep)
        {
            //  Check if series is in memory
            if (Contains(seriesName))
            {   
                //  Check if series has the specified step
                if (base[seriesName].TimeSequence.ContainsKey(seriesStep)
                    // and has only one step 
                    && base[seriesName].TimeSequence.Count == 1)
                { return true; }
            }
            //  Fallen through
            return false;
        }

        /// <summary>
        /// Removes the referenced series step and removes it from the current workspace
        /// </summary>
        public MethodResult DestroySpatialData(String seriesName, uint seriesStep)
        {
            MethodResult result = CanModifyStep(seriesName, seriesStep);
            if (result)
            {
                // Removing the last step of a series removes the whole series, so no empty series
                // is ever left in memory.
                result = IsOnlyStepInSeries(seriesName, seriesStep)?
                //  Delete the only step in the series, which means deleting the whole series
                   DestroySeries(seriesName, false)
                //  Delete the specified step only, not the series
                : DestroyStep(seriesName, seriesStep, false);

                //  Fire subscribers
                OnSpatialSeriesChanged(new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Deleted));
                OnDeleted(new EventArgs());
            }
            return result;
        }
        
        /// <summary>
        /// Removes the referenced series and all its steps previously exported to the current workspace
        /// </summary>
        public MethodResult DestroySpatialData(String seriesName)
        {
            MethodResult result = CanModifySeries(seriesName);
            if (result)
            {
                result = DestroySeries(seriesName, false);
                OnSpatialSeriesChanged(new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Deleted, seriesName, ""));
                OnDeleted(new EventArgs());
            }
            return result;
        }

        /// <summary>
        /// Changes a series name
        /// </summary>
        public MethodResult ChangeSeriesName(String oldName, String newName)
        {
            MethodResult result = CanModifySeries(oldName);

            //  Any errors?
            if (!result) { return result; }

            try
            {
                WorkspaceInfo workspace = SDMgr.CurrentWorkspace;

                //  Already exists?
                DirectoryInfo oldDir = workspace.GetSeriesDirectoryInfo(oldName, DataType);
                DirectoryInfo newDir = workspace.GetSeriesDirectoryInfo(newName, DataType);
                // The rename is refused if the target series directory already exists, so two
                // series are never merged.
                result.Status = !newDir.Exists;    //  Good if doesn't exist
                if (!result)
                {
                    result.Text = "A spatial data series directory named\n"
                        + "\"" + workspace.GetSeriesFullName(newName, DataType)
                        + "\"\nalready exists.";
                    return result;
                }

                T series = base[oldName];
                // Each step keeps its number and only its series changes. The result is the AND of
                // every step move, so one failure fails the rename while the other steps still
                // move.
                foreach (uint step in series.TimeSequence.Steps)
                    { result.AND(ChangeStepName(oldName, step, newName, step)); } 

                //  Fire subscribers
                OnSpatialSeriesChanged(
                    new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Rename, oldName, newName));
                OnRenamed(new SpatialRenamedEventArgs(oldName, newName));
            }
            catch (Exception exc)
            {
                result.Status = false;
                result.Text += "An unexpected exception occurred\n"
                    + "in method SpatialSeriesManager.ChangeSeriesName:\n"
                    + "oldName=\"" + oldName + "\"\n"
                    + "newName=\"" + newName + "\"\n"
                    + "Exception Message:\n" + exc.Message;
            }

            return result;
        }

        /// <summary>
        /// Renames the referenced series step with a new name.
        /// (Enhanced to handle network step data files)
        /// </summary>
        public MethodResult ChangeStepName(String oldName, uint oldStep, String newName, uint newStep)
        {
            WorkspaceInfo workspace = SDMgr.CurrentWorkspace;
            FileInfo oldFileInfo;
            FileInfo newFileInfo;

            MethodResult result = CanModifyStep(oldName, oldStep);

            //  Any errors?
            if (!result) { return result; }

            if (typeof(U) != typeof(StreamNetwork))
            {
                // For HexMap or EdgeBarrier data, these hold actual name of the file and aren't
                // set from the name of the series.
                //  Get the old series step fileInfo checking for old or new naming conventions
                oldFileInfo = workspace.GetStepFileInfo(oldName, oldStep, DataType);
                // Build expected filenames
                newFileInfo = workspace.GetStepFileInfo(newName, newStep, DataType);
            }
            else
            {
                // This is an overly complicated workaround because of the screw ups with the step name
                // originally associated with the Network.x.StreamNetwork.dbf files
                // Get actual network file name.
                StreamNetworkSeries series = base[oldName] as StreamNetworkSeries;
                // Network step files do not follow the <series>.<step> naming, so the real file
                // name is taken from the stored step path.
                StreamNetwork startStep = series.TimeSequence[oldStep];
                string startStepPath = startStep.TimeStepPath;
                string actualNetworkPath = Path.GetFileName(startStepPath);
                // Build oldFileInfo with actual file name, needed for buildpaths to work.
                oldFileInfo = workspace.GetStepFileInfo(oldName, actualNetworkPath, DataType);

                // Build expected name.
                string stepPath = actualNetworkPath.Replace(oldName, newName);
                // Build expected filenames
                newFileInfo = workspace.GetStepFileInfo(newName,  stepPath, DataType);
            }

            result.Status = !newFileInfo.Exists;
            if (!result)
            {
                result.Text = "Cannot change time step data file name\n"
                    + "from:\n"
                    + "\"" + oldFileInfo.FullName + "\"\n"
                    + "to:\n"
                    + "\"" + newFileInfo.FullName + "\"\nbecause a file with that name already exists.";
                return result;
            }

            //  Change step name
            try
            {
                //  Create the directory if changing series names and it doesn't already exist
                if (oldName != newName)
                {
                    //  Create the target series directory if it doesn't already exist
                    DirectoryInfo newDir = workspace.GetSeriesDirectoryInfo(newName, DataType);
                    if (!newDir.Exists) { newDir.Create(); }
                }

                //  Create the target time step file and it doesn't already exist
                oldFileInfo.MoveTo(newFileInfo.FullName);

                //  Move the reference in SpatialDataManager to the new file
                result.AND(MoveToDifferentSeries(oldName, oldStep, newName, newStep));
                // MoveToDifferentSeries may already have removed the emptied old series from
                // memory. In that case Contains fails, isEmpty stays true, and the old directory
                // is checked for cleanup.
                if (result)
                {
                    bool isEmpty = true;

                    //  Was old file in the series?
                    if (this.Contains(oldName))
                    {
                        T series = this[oldName];

                        isEmpty = series.Empty;
                    }

                    //  Check if the last step file was renamed
                    if (isEmpty)
                    {
                        DirectoryInfo oldDir = workspace.GetSeriesDirectoryInfo(oldName, DataType);

                        //  Last file in series was renamed?
                        if (oldDir.Exists && oldDir.GetFileSystemInfos().Length < 1)
                        {
                            try
                            { oldDir.Delete(); }
                            catch { }
                        }
                    }
                }

                if (result)
                {
                    //  Adjust names                
                    T          series = this[newName];
                    // The moved step object keeps its old path until this line points it at the
                    // renamed file.
                    U        uSeries  = series.TimeSequence[newStep];
                    uSeries.TimeStepPath = newFileInfo.FullName;

                    //  Fire subscribers
                    OnSpatialSeriesChanged
                        (new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.RenameStep, oldName, newName));
                }
            }
            catch (Exception exc)
            {
                result.Status = false;
                result.Text += "An unexpected exception occurred\n"
                    + "in method SpatialSeriesManager.ChangeStepName:\n"
                    + "oldSeriesName=\"" + oldName + "\"\n"
                    + "oldStep=\"" + oldStep.ToString() + "\"\n"
                    + "newSeriesName=\"" + newName + "\"\n"
                    + "newStep=\"" + newStep.ToString() + "\"\n"
                    + "Exception Message:\n" + exc.Message;
            }

            return result;
        }

        /// <summary>
        /// Copies member SpatialDataSeries hexmap from current workspace and saves it as a new series with the specified name
        /// Copy fails if a referenced series already exists as the same name.
        /// </summary>
        public MethodResult CopySeries(string srcSeries, string tgtSeries)
        {
            MethodResult mirResult = SDMgr.CurrentWorkspaceIsValid;
            if (!mirResult) { return mirResult; }

            //  Copy each step in series
            T series = base[srcSeries];
            foreach (uint step in series.TimeSteps)
                { mirResult.AND(this.DoCopySeriesStep(srcSeries, step, tgtSeries, step)); }

            //  Refresh series list in workspace treeview
            WorkspaceInfo workspace = SDMgr.CurrentWorkspace;
            // The folder is rescanned so the copied files show up as series and steps in memory.
            mirResult.AND(InitializeSeriesEntries(workspace.GetSeriesRootInfo(this._datatype)));

            //  Broadcast changes to subscribers
            OnSpatialSeriesChanged(new SpatialSeriesChangedEventArgs
                (SpatialSeriesChangeType.Copied, srcSeries, tgtSeries));

            return mirResult;
        }

        /// <summary>
        /// Copies member SpatialDataSeries hexmap from current workspace and saves it as a new series with the specified name
        /// Copy fails if a referenced series already exists as the same name.
        /// </summary>
        public MethodResult CopySeriesStep(String srcSeries, uint srcStep, 
            String tgtSeries, uint tgtStep)
        {
            MethodResult mirResult = SDMgr.CurrentWorkspaceIsValid;
            if (!mirResult) { return mirResult; }

            //  Copy series
            mirResult = this.DoCopySeriesStep(srcSeries, srcStep, tgtSeries, tgtStep);

            //  Refresh series list in workspace treeview
            WorkspaceInfo workspace = SDMgr.CurrentWorkspace;            
            mirResult.AND(InitializeSeriesEntries(workspace.GetSeriesRootInfo(this._datatype)));

            //  Broadcast changes to subscribers
            OnSpatialSeriesChanged(new SpatialSeriesChangedEventArgs
                (SpatialSeriesChangeType.Copied, srcSeries, tgtSeries));

            return mirResult;
        }

        /// <summary>
        /// Checks if a series is compatible with the current workspace.
        /// (Presently, compatibility only includes spatial projection)
        /// </summary>
        public bool HasCompatibleSeries(WorkspaceInfo workspace)
        {// Check cached spatial grid
            // The cached grid is treated as incompatible only when it is invalid and the workspace
            // is complete.
            if (!_sdMgr.Grid.Valid && workspace.IsComplete)
                { return false; }

            // Check series grid
            GridGeometry grid = new GridGeometry();
            if (!grid.ReadFile(workspace.GridFileFullName))
                { return false; }

            bool result;
            // The series grid is compatible only when rows, columns and the Narrow flag all match
            // the cached grid.
            result = _sdMgr.Grid.HexRows == grid.HexRows;
            result = result && (_sdMgr.Grid.HexColumns == grid.HexColumns);
            result = result && (_sdMgr.Grid.Narrow == grid.Narrow);
            return result;
        }

        /// <summary>
        /// Returns an ordered list of step indices and SpatialDataTimeseries
        /// for the specified series name.  
        /// Return value is never null: if the series doesn't exist, an empty
        /// list will be returned.
        /// </summary>
        public TimeStepMap<U> GetSeriesTimeSequence(string seriesName)
        {
            T series;

            // Returns a fresh empty map instead of null for a missing name, a null name, or a null
            // entry.
            if (seriesName == null || !TryGetValue(seriesName, out series) || series == null)
                { return new TimeStepMap<U>(); }

            return series.TimeSequence;
        }

        /// <summary>
        /// Checks if specified new name is a valid file name and does not
        /// conflict with any existing files
        /// </summary>
        public MethodResult IsValidNewName(string newName)
        {
            MethodResult result = new MethodResult(true);
            List<char> invalidChars = new List<char>();
            invalidChars.AddRange(XMLutil.FORBIDDEN_XML_CHARS);
            invalidChars.AddRange(Path.GetInvalidFileNameChars());

            // Only the empty string is caught here. A null name would reach Contains and the
            // dictionary lookup.
            if (newName == "")
            {
                result.SetStatus(MethodResult.FailLevel.Error, "No name specified.");
            }
            else if (Contains(newName))
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    string.Format("The specified name \"{0}\" is already in use.\n"
                        + "Please provide a unique name.", newName));
            }
            else if (SDMgr.HasPersistHexmapName(newName))
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    string.Format("The specified name \"{0}\" is already used by a "
                        + " Persistent HexMap in this workspace.\n"
                        + "Please provide a unique name.", newName));
            }
            else if (newName.LastIndexOfAny(invalidChars.ToArray()) >= 0)
            {
                StringBuilder illegalChars = new StringBuilder();
                foreach(char c in invalidChars)
                { illegalChars.AppendFormat("{0} ", c); }
                
                result.SetStatus(MethodResult.FailLevel.Error,
                    string.Format("The specified name \"{0}\" contains one or more "
                        +"invalid characters.\n"
                        + "Please provide a name without any of the following:  {1}",
                        newName, illegalChars.ToString().Trim()));
            }
            return result;
        }

        /// <summary>
        /// Return all names in the specified list of series names 
        /// that are not strings in memory
        /// </summary>
        public IList<string> InvalidSeriesNames(IList<string> seriesNames)
        {
            List<string> invalidNames = new List<string>(seriesNames.Count);
            foreach (string name in seriesNames)
            { if (!Contains(name)) { invalidNames.Add(name); } }
            return invalidNames;
        }

        /// <summary>
        /// Returns a descending ordered list of step numbers that are in
        /// the specified series.
        /// </summary>
        public IList<uint> SeriesTimeSteps(string series)
        {
            T seriesSteps = base[series];
            return seriesSteps.TimeSteps;
        }

        /// <summary>
        /// Subclass should override this if it references time-series data (2010-05-13)
        /// </summary>
        public virtual MethodResult ValidTimeSeriesData(Scenario scenario)
        {
            List<string> seriesRefns = GetReferencedSeries(scenario);
            return ValidTimeSeriesData(seriesRefns);
        }

        /// <summary>
        /// Series must have step 1, and if has steps then step 1 is required
        /// </summary>
        public MethodResult ValidSeriesStepSequence(string seriesName)
        {
            // The doubled braces leave a literal {0} in the message, which is filled in by the
            // second Format below.
            string message = String.Format("{0} series \"{1}\" {{0}}", 
                AttributeUtils.GetDescription(_datatype), seriesName);

            MethodResult result;
            result = new MethodResult(true);
            if (!Contains(seriesName))
            { 
                message = String.Format(message, "not found.");
                result.SetStatus(MethodResult.FailLevel.Error, message);
            }
            else
            {
                IList<uint> steps = SeriesTimeSteps(seriesName);
                // Step 1 must be present. A series with no steps fails too.
                if (steps.Count == 0 || !steps.Contains(1u))
                {
                    message = String.Format(message, "missing step 1.");
                    result.SetStatus(MethodResult.FailLevel.Error, message);
                }
            }
            return result;
        }
        
        /// <summary>
        /// For all hexmap series files in the current workspace, checks if the file names conform and don't conflict.
        /// (Note:  Does not test if actual projection is compatible with HexSim currently defined map)
        /// </summary>
        public MethodResult ValidTimestepFiles(string workspace, DirectoryInfo dir)
        {
            string invalidStr;
            List<string> filePaths = GetAllStepFileNames(dir);

            //  Does a file path violate the file name convention?
            //  The most restrictive version of the file name convention is <series>.<step>.<hexmap|nwfeature>
            invalidStr = InvalidFilename(filePaths);
            // Any badly named file stops the whole load.
            if (invalidStr != "")
            {
                string filenameerr = "ERROR:  Invalid " + FileSuffix
                    + " filename:\n" + invalidStr
                    + "\n\nViolates <series>.<time step>" + FileSuffix
                    + " pattern\n\nNo spatial data loaded!";
                return new MethodResult(false, filenameerr);
            }

            //  Are there any two file paths with the same file name (i.e. only differ by directory
            //  name).  This can happen if multiple export directories newer happened 
            //  to map to the same workspace.  Intended to be un-recoverable because
            //  we wouldn't know which one was intended for a given step.  This would
            //  of course be less likely now that we do an automatic date stamp for the
            //  export folder name.
            string dup;
            // The same file name in two series folders is treated as unrecoverable, because it
            // cannot be known which file belongs to the step.
            invalidStr = DuplicateFiles(filePaths, out dup);
            if (invalidStr != "")
            {
                string dupFile = "ERROR:  Duplicate "
                + FileSuffix
                + " files found:\n" + invalidStr + "\n"
                   + "   and\n" + dup + ".\n\nBoth are associated with\n"
                   + workspace + "\n\nNo spatial data loaded!";
                return new MethodResult(false, dupFile);
            }

            return new MethodResult(true);
        }
        
        /// <summary>
        /// Add a series entry in memory for each spatial data series found in the specified directory.
        /// Assumes the active workspace is valid.
        /// </summary>
        public virtual MethodResult InitializeSeriesEntries(DirectoryInfo dir)
        {
            MethodResult result = new MethodResult(true);

            try
            {
                List<string> spatialFilenames = GetAllStepFileNames(dir);

                //  Add filenames to series and time steps
                foreach (string stepPath in spatialFilenames)
                {
                    // The series name and step number come from the file name. Each file creates
                    // or reuses its series and its step.
                    T series = GetOrCreateSeries(HexSimFilename.ExtractSeriesName(stepPath));
                    uint step = HexSimFilename.ExtractTimeStep(stepPath);

                    //  Find the spatial data time step object in the series for the indicated step
                    //  Creates one if it doesn't exist.
                    SpatialDataTimeStep timestep = (SpatialDataTimeStep)series.LocateTimeStep(step, true);

                    //  Record spatial data file name
                    timestep.TimeStepPath = stepPath;
                }
            }
            catch
            {
                result.Status = false;
                result.Text = "Failed to read spatial data from\n" + dir;
            }
            return result;
        }

        /// <summary>
        /// Initialize cycle length and ignored steps for the specified scenario from the 
        /// specified XmlNode
        /// </summary>
        public void XMLInitialization(XmlNode node, Scenario scenario)
        {
            string seriesName = XMLutil.GetString(node, "name");
            if (Contains(seriesName))
            {
                T series = base[seriesName];

                //  Set series cycle length
                scenario.SetCycleLength
                    (XMLutil.GetUInt32(node, "cycleLength"),
                    seriesName, this._datatype);

                //  Set this scenario's ignored step names 
                //  Can't call InitializeIgnoredSteps because Scenario caches ignored
                //  steps as strings, not as UInt32 under the series key

                //  To handle older HXS files (2010-05-13)
                if (node["ignoredTimeSteps"] != null)
                {
                    string ignoredStepsString = XMLutil.GetString(node, "ignoredTimeSteps");
                    uint[] ignoredSteps = ParseString.ToUintArray(ignoredStepsString);
                    foreach (uint step in ignoredSteps)
                    {
                        if (series.TimeSequence.ContainsKey(step))
                        { scenario.AddIgnoredStep(step, seriesName, _datatype); }
                    }
                }
            }
        } 
        #endregion

        #region Protected Methods

        /// <summary>
        /// Subclass should override this if it references time-series data (2010-05-13)
        /// </summary>
        protected virtual List<string> GetReferencedSeries(Scenario scenario)
        {
            return new List<string>();
        }

        protected MethodResult ValidTimeSeriesData(List<string> seriesRefs)
        {
            MethodResult result = new MethodResult(true);
            foreach (string series in seriesRefs)
            {
                MethodResult namecheck =
                    ValidSpatialDataReference(series);
                // Data is validated only for references that name a series in memory. Missing
                // references add their own error.
                if (namecheck)
                { result.AND(this[series].ValidData()); }
                else
                { result.AND(namecheck); }
            }
            return result;
        }

        /// <summary>
        /// Determine if the referenced series can be modified in the current workspace 
        /// (i.e. it is not locked).  This method is used to determine if we can change
        /// the series name, or destroy the series.
        /// </summary>
        protected MethodResult CanModifySeries(String seriesName)
        {
            // Checks run in order: workspace, series in memory, directory present, directory
            // attributes. The first failure returns with its message.
            MethodResult result = new MethodResult((bool)SDMgr.CurrentWorkspaceIsValid);
            if (!result) { result.Text = "No workspace set.\nNo action possible."; return result; }

            //  Memory problem? - series not defined!
            result.Status = this.Contains(seriesName);
            if (!result) 
                { result.Text = "Spatial data series \"" + seriesName + "\" not found in memory.\n\n"
                    + "Please report this error to HexSim development."; return result; }

            //  Folder missing?
            WorkspaceInfo workspace = SDMgr.CurrentWorkspace;
            DirectoryInfo dir = workspace.GetSeriesDirectoryInfo(seriesName, this.DataType);
            result.Status = dir.Exists;
            if (!result) 
                { result.Text = "Spatial data series directory\n"
                    + "\"" + workspace.GetSeriesFullName(seriesName, DataType)
                    + "\"\nnot found in current workspace\n"
                    + "\"" + workspace.FullName
                    + "\"\n\nPlease report this error to HexSim development."; return result; }

            //  Check if it is physically non-existent or disabled by the user (i.e. read only)
            FileAttributes attributes = dir.Attributes;
            // A directory marked Offline or ReadOnly blocks modification.
            bool isNotOffline = !((attributes & FileAttributes.Offline) == FileAttributes.Offline);
            bool isNotReadOnly = !((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
            result.Status = isNotOffline && isNotReadOnly;
            if (!result)
            {
                result.Text = "Spatial data series directory\n"
                    + "\"" + workspace.GetSeriesFullName(seriesName, DataType)
                    + "\"\nhas attributes set that prevent changing it.";
            }
            return result;
        }

        /// <summary>
        /// Determine if the referenced series step can be modified in the current
        /// workspace (i.e. it is not locked).
        /// </summary>
        protected MethodResult CanModifyStep(String seriesName, uint seriesStep)
        {
            MethodResult result = this.CanModifySeries(seriesName);
            if (!result) { return result; }

            //  Memory problem?
            T series = base[seriesName];
            result.Status = series.TimeSequence.ContainsKey(seriesStep);
            if (!result) 
                { result.Text = "Spatial data series \"" + seriesName + "\" does not have step "
                        + seriesStep.ToString() + " in memory.\n\n"
                        + "Please report this error to HexSim development."; return result; }

            //  Folder missing?
            String actualTimeStepPath = series.TimeSequence[seriesStep].TimeStepPath;
            String actualPathFileName = Path.GetFileName(actualTimeStepPath);
            WorkspaceInfo workspace = SDMgr.CurrentWorkspace;
            FileInfo stepFileInfo = workspace.GetStepFileInfo(seriesName, actualPathFileName, DataType);
            result.Status = stepFileInfo.Exists;
            if (!result) 
                { result.Text = "Spatial data series directory\n"
                    + "\"" + workspace.GetSeriesFullName(seriesName, DataType)
                    + "\"\ndoes not contain step data file\n\""
                    + series.TimeSequence[seriesStep].TimeStepPath
                    + "\"\n\nPlease report this error to HexSim development."; return result; }

            //  Check if it is physically non-existent or disabled by the user (i.e. read only)
            FileAttributes attributes = stepFileInfo.Attributes;
            bool isNotOffline = !((attributes & FileAttributes.Offline) == FileAttributes.Offline);
            bool isNotReadOnly = !((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
            result.Status = isNotOffline && isNotReadOnly;
            if (!result)
            {
                result.Text = "Series step data file\n\""
                    + series.TimeSequence[seriesStep].TimeStepPath
                    + "\"\nhas attributes set that prevent changing it.";
            }
            return result;
        }

        /// <summary>
        /// Delete a series from memory.  Does not delete anything from the workspace.
        /// </summary>
        protected MethodResult DeleteSeries(String seriesName)
        {
            MethodResult result = new MethodResult(true);
            if (this.Contains(seriesName))
            {
                this.Remove(seriesName);

                //  Fire subscribers
                OnSpatialSeriesChanged(new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Deleted, seriesName, ""));
                OnDeleted(new EventArgs());
            }
            else
            {
                result.Text = "ERROR: Cannot delete series " + seriesName;
                result.Status = false;
            }
            return result;
        }

        /// <summary>
        /// Remove all steps in a given hexmap series from the current workspace and delete the series
        /// </summary>
        protected MethodResult DestroySeries(String seriesName, bool permanently)
        {
            MethodResult result = new MethodResult(true);
            try
            {
                WorkspaceInfo workspace = SDMgr.CurrentWorkspace;
                DirectoryInfo series_dir = workspace.GetSeriesDirectoryInfo(seriesName, DataType);
                T series = base[seriesName];

                //  Destroy all series steps
                foreach (uint steps in series.TimeSequence.Steps)
                {
                    //  Check if step can be deleted
                    MethodResult stepResult = CanModifyStep(seriesName, steps);

                    //  OK to destory?
                    if (stepResult)
                    { result.AND(this.DestroyStep(seriesName, steps, false)); }

                    //  Not OK to destroy?
                    else
                    { result.AND(stepResult); }
                }

                //  Any errors during step deletion?
                if (!result)
                {
                    string operation = permanently ? "destroying" : "deleting";
                    result.Text = String.Format("Errors occurred while {0} series steps:\n{1}", operation, result.Text);
                    return result;
                }

                //  If workspace directory has no more entries, remove it.                
                if (series_dir.GetFileSystemInfos().Length < 1)
                {
                    Interop.RemoveDirectory(series_dir.FullName, false, true);
                }

                //  Remove series from memory
                Remove(seriesName);

                //  Delete all scenario references to the series
                foreach (Scenario scenario in _sdMgr.Scenarios.Values)
                {
                    scenario.RemoveReference(seriesName, DataType);
                }
            }
            catch (Exception exc)
            {
                result.Status = false;
                result.Text += "An exception occurred in method\n"
                    + "SpatialSeriesManager.DestroySeries:\n"
                    + "seriesName=\"" + seriesName + "\"\n"
                    + "Exception Message:\n" + exc.Message;
            }
            return result;
        }

        /// <summary>
        /// Remove the specified step from the current workspace.  Does not remove the
        /// series from memory.
        /// </summary>
        protected MethodResult DestroyStep(String seriesName, uint seriesStep, bool permanently)
        {
            MethodResult result = new MethodResult(true);
            try
            {
                T series = base[seriesName];

                //  We have to build the name from the actual file name stored with the step,
                //  not from the name of the series.  This is necessary for network
                //  types of step maps because of the screwed up method that was originally
                //  used to associate time steps with .dbf files.
                string timeStepPath = series.TimeSequence[seriesStep].TimeStepPath;
                string actualFile = Path.GetFileName(timeStepPath);
                WorkspaceInfo workspace = SDMgr.CurrentWorkspace;
                FileInfo fileInfo = workspace.GetStepFileInfo(seriesName, actualFile, DataType);

                // The file is removed before the step is dropped from memory. If removal throws,
                // the step stays in memory.
                Interop.RemoveFile(fileInfo.FullName, false);

                //  Remove the step from memory
                series.RemoveTimeStep(seriesStep);

                //  Fire subscribers
                OnSpatialSeriesChanged(new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Deleted, seriesName, ""));
                OnDeleted(new EventArgs());
            }
            catch (Exception exc)
            {
                result.Status = false;
                result.Text += "An exception occurred in method\n"
                    + "SpatialSeriesManager.DestroyStep:\n"
                    + "seriesName=\"" + seriesName + "\"\n"
                    + "seriesStep=" + seriesStep.ToString() + "\n"
                    + "Exception Message:\n" + exc.Message;
            }
            return result;
        }

        /// <summary>
        /// Move the specified step from one series type to the same type with a different
        /// series name.  It is assumed the file for the step has already been renamed
        /// accodingly by the calling function.
        /// </summary>
        protected MethodResult MoveToDifferentSeries(String oldName, uint oldStep,
            String newName, uint newStep)
        {
            //  Set up return value
            MethodResult result = new MethodResult(true);

            //  Make sure the old series is defined
            if (this.Contains(oldName))
            {
                T series = base[oldName];

                //  Get a ref to the old step
                U oldStepRef = series.LocateTimeStep(oldStep);
                if (oldStepRef == null)
                {
                    result.Text = "Time step " + oldStep.ToString()
                        + " of series " + oldName + " cannot be accessed";
                    result.Status = false;
                }
                else
                {
                    //  Get a ref to the new series (NOTE: if the steady state map is unnamed
                    //  then oldName = "" and will create a new, named (after the map) series 
                    //  that has no steps.  If that screws things up, will have to remove this.)
                    T newSeries = this.GetOrCreateSeries(newName);

                    //  Move the time step at index oldStep to newSeries as index newStep
                    newSeries.AddExistingTimeStep(oldStepRef, newStep);

                    //  However, the new projection style implies that stream segment step numbers match time step file.step numbering.
                    //  Also, the step names now have to match, so that the options can name the associated .dbf and .prj files.
                    //  Since the old file naming convention made it difficult to determine this, we'll cratch up a workaround.
                    //  Assume we only use the first step in the files.
                    if (typeof(U) == typeof(StreamNetwork))
                    {
                        // Build the map for the new series
                        StreamNetworkSeries oldStreamSeries = (StreamNetworkSeries)_sdMgr.GetSeries(oldName, SeriesType.StreamNetwork);
                        StreamNetworkSeries newStreamSeries = (StreamNetworkSeries)_sdMgr.GetSeries(newName, SeriesType.StreamNetwork);
                        string timeStep = oldStreamSeries.GetStepStringFromStep(oldStep);
                        // A network step string of "Network" is mapped to step "1" for the new
                        // series' step map.
                        if (timeStep == "Network")
                        { timeStep = "1"; }
                        newStreamSeries.AddStepsToMap(timeStep);
                    }

                    //  Remove the old reference
                    if (series.RemoveTimeStep(oldStep))
                    {
                        //  Deal with the old series if it is now empty
                        UpdateSeriesState(series);
                    }
                }
            }
            else
            {
                result.Text = "Series " + oldName + " cannot be accessed";
                result.Status = false;
            }
            return result;
        }

        /// <summary>
        /// Copies the file associated with the specified source series step to the specified target series and step
        /// if a file by that name doesn't already exist.  Otherwise fails.
        /// </summary>
        protected MethodResult DoCopySeriesStep(String srcSeries, uint srcStep, string tgtSeries, uint tgtStep)
        {
            //  The current workspace is certainly necessary
            MethodResult result = SDMgr.CurrentWorkspaceIsValid;
            if (!result) { return result; }

            try
            {

                WorkspaceInfo workspace = SDMgr.CurrentWorkspace;
                //  Make sure that the source directory is legit
                DirectoryInfo srcDirectory = workspace.GetSeriesDirectoryInfo(srcSeries, _datatype);
                result.Status = srcDirectory.Exists;
                if (!result) { result.Text = "Missing source series directory:\n\"" + srcDirectory.FullName + "\""; return result; }

                //  Make sure that the target directory exits, if not make it
                DirectoryInfo tgtDirectory = workspace.GetSeriesDirectoryInfo(tgtSeries, _datatype);
                // Create does nothing if the directory already exists.
                tgtDirectory.Create();

                FileInfo srcInfo = null;
                if (typeof(U) != typeof(StreamNetwork))
                {
                    // Make sure the source  step file exists
                    srcInfo = workspace.GetStepFileInfo(srcSeries, srcStep, _datatype);
                }
                else  // Network so files are of the form HexNetwork.x.HexNetwork.dbf instead of HexNetwork.step.HexNetwork.dbf, so extra effort required.
                {
                    StreamNetworkSeries series = base[srcSeries] as StreamNetworkSeries;
                    StreamNetwork startStep = series.TimeSequence[srcStep];
                    string startStepPath = startStep.TimeStepPath;
                    string fileName = Path.GetFileName(startStepPath);
                    srcInfo = workspace.GetStepFileInfo(srcSeries, fileName, _datatype);
                }
                result.Status = srcInfo.Exists;
                if (!result) { result.Text = "Missing source step file: \n\"" + srcInfo.FullName + "\""; return result; }

                //  Make sure the target step file doesn't exist
                FileInfo tgtInfo = null;
                if (typeof(U) != typeof(StreamNetwork))
                {
                    // Build the target step file info
                    tgtInfo = workspace.GetStepFileInfo(tgtSeries, tgtStep, _datatype);
                }
                else  // Network so files are of the form HexNetwork.x.HexNetwork.dbf instead of HexNetwork.step.HexNetwork.dbf, so extra effort required.
                {
                    // Get the source path
                    StreamNetworkSeries series = base[srcSeries] as StreamNetworkSeries;
                    StreamNetwork startStep = series.TimeSequence[srcStep];
                    string startStepPath = startStep.TimeStepPath;
                    // Every occurrence of the source series name in the full path is replaced,
                    // directory parts included. The target file name is then taken from the
                    // result.
                    startStepPath = startStepPath.Replace(srcSeries, tgtSeries); // Create the filename from the source path
                    string fileName = Path.GetFileName(startStepPath);
                    tgtInfo = workspace.GetStepFileInfo(tgtSeries, fileName, _datatype);
                }
                // Copying never overwrites an existing target file.
                result.Status = !tgtInfo.Exists;
                if (!result) { result.Text = "Target step file already exists:\n\"" + tgtInfo.FullName + "\""; return result; }

                //  Attempt the file copy
                srcInfo.CopyTo(tgtInfo.FullName);
            }
            catch (Exception exc)
            {
                result.Status = false;
                result.Text = "An exception occurred:\n" + exc.ToString();
            }

            return result;
        }

        /// <summary>
        /// Removes and updates the series as needed.  By default, deletes the series from memory if it is empty,
        /// then updates any listeners.
        /// </summary>
        protected virtual void UpdateSeriesState(T series)
        {
            //  Deletes empty series from memory if it has no steps.
            if (series.Empty)
            {
                Remove(series.Name);

                //  Fire subscribers
                OnSpatialSeriesChanged(new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Deleted, series.Name, ""));
                OnDeleted(new EventArgs());
            }
        }

        /// <summary>
        /// State of object is considered inconsitent if there are any empty series
        /// </summary>
        protected bool StateIsConsistent()
        {
            //  Return false if any series have any issues
            foreach (T series in this.Values)
            {
                // An empty series is the only thing that counts as inconsistent.
                if (series.TimeSequence.Count < 1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks that the specified reference is not empty and that it refers 
        /// to a series currently contained in memory.  MethodResult.Text is propagated 
        /// on success or failure.
        /// </summary>
        public MethodResult ValidSpatialDataReference(string seriesName)
        {
            MethodResult result = new MethodResult(this.Contains(seriesName));
            if (!result)
            {
                // An empty name is reported as a missing reference rather than an unknown series.
                if (seriesName == "")
                {
                    result.Text = "A required series reference is missing.";
                }
                else
                {
                    result.Text = string.Format("Series \"{0}\" does not exist.", seriesName);
                }
            }
            return result;
        }

        /// <summary>
        /// Return a list of the full path file names of the step files in all series folders.
        /// If a file doesn't match the required file name convention, it will not be included.
        /// Returns an empty list if there are no defining files.
        /// </summary>
        protected List<string> GetAllStepFileNames(DirectoryInfo seriesTypeDir)
        {
            List<string> seriesNames = new List<string>();
            if (seriesTypeDir != null && seriesTypeDir.Exists)
            {
                //  Find the entry for each folder
                foreach (DirectoryInfo dir in seriesTypeDir.GetDirectories())
                {
                    //  Find the entry for each step file
                    seriesNames.AddRange(GetStepFileNames(dir));
                }
            }
            return seriesNames;
        }

        /// <summary>
        /// Return a default ordered list of full filenames included in the specified directory that
        /// match the series step name convention.  Uses the FileSuffix property.
        /// </summary>
        protected List<string> GetStepFileNames(DirectoryInfo seriesDir)
        {
            List<string> namesFound = new List<string>();
            // To handle Hexmap and EdgeBarrier data
            string search = string.Format("{0}.*{1}", seriesDir.Name, FileSuffix);
            foreach (FileInfo step in seriesDir.GetFiles(search))
            {
                namesFound.Add(step.FullName);
            }

            // To handle network data
            if (typeof(U) == typeof(StreamNetwork))
            {
                // This is necessary to get the name.dbf files - these files a MAY not be referenced in config file
                // since the same stream network object can describe different realities.
                search = string.Format("{0}.*{1}", seriesDir.Name, ".dbf");
                foreach (FileInfo step in seriesDir.GetFiles(search))
                {
                    namesFound.Add(step.FullName);
                }

                // I originally had projection files created in the FileSuffix folder! *DOH*
                search = string.Format("{0}.*{1}", seriesDir.Name, ".csv");
                foreach (FileInfo step in seriesDir.GetFiles(search))
                {
                    namesFound.Add(step.FullName);
                }
            }
            return namesFound;
        }

        /// <summary>
        /// Check if there is a file name that doesn't conform to the series.step.<FileSuffix>
        /// required pattern.  Returns empty string if nothing invalid is found, otherwise returns
        /// the first invalid file path found.
        /// </summary>
        /// 
        protected string InvalidFilename(List<string> fileNames)
        {
            //  Check against the most restrictive filename pattern:  <series>.<step>.<FileSuffix>
            foreach (string path in fileNames)
            {
                //  Slicing out the last '.'
                int peroid1 = path.LastIndexOf('.') - 1;

                //  Go backward to the next '.', making sure there are only digits in between
                int period0 = peroid1;
                // Scans backward from the character before the last '.' over digits and '-'. For
                // ".../Map.12.hxm" the scan stops on the '.' before "12".
                while (Char.IsDigit(path, period0) || path[period0]=='-')
                    { --period0; }

                //  Must have found a '.'
                //  Must be some digits in between '.'s
                if (path[period0] != '.' || period0 == peroid1)
                    { return path; }
            }
            return "";
        }

        /// <summary>
        /// Check if there are any duplicate file names.  Returns empty string if there
        /// are none.  Otherwise returns the first file found to have the same name as
        /// the previous file.
        /// </summary>
        protected string DuplicateFiles(List<string> paths, out string duplicate)
        {
            string fileName;
            // Keys are bare file names, so two paths that differ only by folder collide here. The
            // first path seen is reported as the duplicate.
            SortedList<string, string> names = new SortedList<string, string>();
            foreach (string path in paths)
            {
                fileName = Path.GetFileName(path);
                if (names.ContainsKey(fileName))
                {
                    duplicate = names[fileName];
                    return path;
                }
                else
                { names.Add(fileName, path); }
            }
            duplicate = "";
            return duplicate;
        }
        #endregion
        #region Debugging
        public void DumpState()
        {
            Console.WriteLine("SpatialSeriesManager.DumpState :");
            foreach (KeyValuePair<string, T> kvp in this)
            {
                Console.WriteLine("[Key \"{0}\"]", kvp.Key);
                ((T)kvp.Value).DumpState();
            }
        }
        #endregion
    }
}
