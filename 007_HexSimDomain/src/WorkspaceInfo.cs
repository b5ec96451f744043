/*
 * Maps a HexSim workspace root directory onto a fixed layout of subfolders, reports whether the
 * root holds exactly one grid file and the core folders, and builds, copies, upgrades or fills
 * that layout. Every path is built from the single stored DirectoryInfo by joining strings, and
 * each directory property returns a fresh DirectoryInfo, so its Exists check reads the disk at the
 * time of the call. Create, CopyTo and UpdateFormat first test Exists and IsAmbiguous, then do the
 * file work, and turn any exception into a failed MethodResult that carries the message. Upgrading
 * moves every root entry aside into a holding folder, rebuilds the layout with Create, then moves
 * the grid file back and sorts step files, bitmaps and XML files into their folders.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;


namespace HexSimDomain
{
    /// <summary>
    /// Wrapper class around a HexSim workspace.
    /// 
    /// An instance represents a specified workspace directory,
    /// but that directory need not yet exist in the filesystem
    /// and that directory may not be a "valid" HexSim workspace.
    /// 
    /// Class has functionality to (1) create new, guarnteed-to-be-valid
    /// HexSim workspaces at the specified directory location, and (2) to
    /// update workspaces that were created earlier, but before the current
    /// structure of the workspace was established.
    /// </summary>
    [Serializable()]
    public class WorkspaceInfo
    {
        /// <summary>
        /// Names of the first-level folders under the root; Create makes only Spatial Data,
        /// Scenarios and Results, not Analysis or Parameters.
        /// </summary>
        private const string _spatialDataDirName = "Spatial Data";
        private const string _scenariosDirName = "Scenarios";
        private const string _resultsDirName = "Results";
        private const string _analysisDirName = "Analysis";
        private const string _parametersDirName = "Parameters";

        /// <summary>
        /// Second-level folders under Spatial Data; Create makes only Bitmaps, Hexagons and
        /// Barriers, and Association Tables is made on demand by
        /// GuaranteeAssociationTablesDirectoryExists.
        /// </summary>
        private const string _bitmapDataDirName = "Bitmaps";
        private const string _hexagonsDirName = "Hexagons";
        private const string _barriersDirName = "Barriers";
        private const string _streamNetworkDataDirName = "Stream Networks";
        private const string _associationTablesDirName = "Association Tables";

        /// <summary>
        /// Base names of the two XML files kept in the root; BatchFileFullName and
        /// BatchReportsFileFullName append .xml to them.
        /// </summary>
        private const string _batchFileName = "batchFile_Scenarios";
        private const string _batchReportsFileName = "batchFile_Reports";


        /// <summary>
        /// Search pattern for the grid definition file; the count of top-level root files matching
        /// it decides Exists and IsAmbiguous. The association-table pattern below matches every
        /// file in that folder.
        /// </summary>
        private const string _reGrid = "*.grid";
        private const string _reAssociationTables = "*.*";
        /// <summary>
        /// Holding folder in the root into which UpdateFromOldStyle moves every existing entry
        /// before rebuilding; whatever the sorting steps do not pick up stays there.
        /// </summary>
        private const string _saveDirName = "Your Other Data";

        /// <summary>
        /// The only state on an instance: the root directory, which need not exist. Every path
        /// below is derived from its FullName.
        /// </summary>
        private DirectoryInfo _workspace;


        /// <summary>
        /// False for a null or missing root; Exists and IsAmbiguous test it first so GetFiles is
        /// never called on a missing directory.
        /// </summary>
        public bool RootDirExists { get { return _workspace != null && _workspace.Exists; } }

        /// <summary>
        /// A workspace counts as existing when the root holds exactly one grid file in its top
        /// level; subfolders are not searched and no folder is required.
        /// </summary>
        public bool Exists { get { return (RootDirExists && _workspace.GetFiles(_reGrid).Length == 1); } }

        /// <summary>
        /// Two or more grid files in the root make the workspace ambiguous, which Create, CopyTo
        /// and UpdateFormat all reject; at any one moment Exists and IsAmbiguous cannot both be
        /// true.
        /// </summary>
        public bool IsAmbiguous { get { return (RootDirExists && _workspace.GetFiles(_reGrid).Length > 1); } }

        /// <summary>
        /// Complete means exactly one grid file plus the Spatial Data, Scenarios and Results
        /// folders, the same first-level folders Create makes. UpdateFormat refuses a complete
        /// workspace, and CopyTo uses this test to pick its copy routine.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                bool check = this.Exists;
                check = check && this.SpatialDataDir.Exists;
                check = check && this.ScenariosDir.Exists;
                check = check && this.ResultsDir.Exists;
                return check;
            }
        }

        /// <summary>
        /// True when exactly one Spatial Data folder exists and it holds a Layers folder but no
        /// Hexagons folder, which is the layout RenameLayersDir changes. The root must exist,
        /// because GetDirectories on a missing directory throws.
        /// </summary>
        public bool ConvertLayersDir
        {
            get
            {
                if (_workspace.GetDirectories(_spatialDataDirName).Length == 1)
                {
                    // Re-reads the entry by name to get its full path; the exact-name count check
                    // above makes the first match that folder.
                    FileSystemInfo[] fs = _workspace.GetFileSystemInfos(_spatialDataDirName);
                    DirectoryInfo d = new DirectoryInfo(fs[0].FullName);
                    if (d.GetDirectories(_hexagonsDirName).Length != 1 && d.GetDirectories("Layers").Length == 1)
                        return true;
                }
                return false;
            }
        }

        public string FullName { get { return _workspace.FullName; } }

        /// <summary>
        /// Returns an empty string unless Exists holds, so an ambiguous or missing workspace yields
        /// no grid path.
        /// </summary>
        public string GridFileFullName
        {
            get
            {
                string name = "";

                if (this.Exists)
                {
                    FileInfo[] files = _workspace.GetFiles(_reGrid);
                    if (files.Length > 0)
                        name = files[0].FullName;
                }
                return name;
            }
        }

        /// <summary>
        /// Unlike GridFileFullName, this skips the Exists check: it returns null when no grid file
        /// is present, returns the first match when there are several, and throws if the root is
        /// missing.
        /// </summary>
        public FileInfo GridFileInfo
        {
            get
            {
                FileInfo[] files = _workspace.GetFiles(_reGrid);
                if (files.Length < 1)
                    return null;
                else
                    return files[0];
            }
        }

        /// <summary>
        /// Each directory property builds a new DirectoryInfo from the root path on every call, so
        /// nothing is cached on this instance and its Exists value reflects the disk when the
        /// property is read.
        /// </summary>
        public DirectoryInfo SpatialDataDir
        {
            get { return new DirectoryInfo(this.GetL1Path(_spatialDataDirName)); }
        }

        public DirectoryInfo StreamNetworkDataDir
        {
            get
            {
                return new DirectoryInfo(this.GetL2Path(_spatialDataDirName, _streamNetworkDataDirName));
            }
        }

        public DirectoryInfo AssociationTablesDataDir
        {
            get
            {
                return new DirectoryInfo(this.GetL2Path(_spatialDataDirName, _associationTablesDirName));
            }
        }

        public DirectoryInfo ParametersDir
        {
            get { return new DirectoryInfo(this.GetL1Path(_parametersDirName)); }
        }

        public DirectoryInfo ScenariosDir
        {
            get { return new DirectoryInfo(this.GetL1Path(_scenariosDirName)); }
        }

        public DirectoryInfo ResultsDir
        {
            get { return new DirectoryInfo(this.GetL1Path(_resultsDirName)); }
        }

        public DirectoryInfo AnalysisDir
        {
            get { return new DirectoryInfo(this.GetL1Path(_analysisDirName)); }
        }


        public DirectoryInfo BitmapDataDir
        {
            get
            {
                return new DirectoryInfo(this.GetL2Path(_spatialDataDirName, _bitmapDataDirName));
            }
        }

        public DirectoryInfo HexagonsDir
        {
            get
            {
                return new DirectoryInfo(this.GetL2Path(_spatialDataDirName, _hexagonsDirName));
            }
        }

        public DirectoryInfo BarriersDir
        {
            get
            {
                return new DirectoryInfo(this.GetL2Path(_spatialDataDirName, _barriersDirName));
            }
        }

        /// <summary>
        /// Each subfolder of Results is one named result set; an empty array comes back when
        /// Results is missing, and files lying directly in Results are ignored.
        /// </summary>
        public string[] ExistingResultsNames
        {
            get
            {
                List<string> list = new List<string>();

                if (this.ResultsDir.Exists)
                {
                    DirectoryInfo[] dirs = this.ResultsDir.GetDirectories();
                    foreach (DirectoryInfo d in dirs)
                        list.Add(d.Name);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Returns bare file names, without paths, of every file directly in Association Tables, or
        /// an empty array when that folder is missing; GetAssociationsTableFullName turns a name
        /// back into a full path.
        /// </summary>
        public string[] ExistingAssociationsTableFileNames
        {
            get
            {
                List<string> list = new List<string>();

                if (this.AssociationTablesDataDir.Exists)
                {
                    FileInfo[] files = this.AssociationTablesDataDir.GetFiles(_reAssociationTables);
                    foreach (FileInfo file in files)
                        list.Add(file.Name);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// The root path, the platform separator and batchFile_Scenarios.xml joined as plain text;
        /// the file need not exist.
        /// </summary>
        public string BatchFileFullName
        {
            get
            {
                return string.Format("{0}{1}{2}.xml",
                                        this.FullName,
                                        Path.DirectorySeparatorChar,
                                        _batchFileName);
            }
        }

        public string BatchReportsFileFullName
        {
            get
            {
                return string.Format("{0}{1}{2}.xml",
                                        this.FullName,
                                        Path.DirectorySeparatorChar,
                                        _batchReportsFileName);
            }
        }


        /// <summary>
        /// Only wraps the path; nothing is created or checked on disk, so any state is valid until
        /// the checks above are read.
        /// </summary>
        public WorkspaceInfo(string path)
        {
            _workspace = new DirectoryInfo(path);
        }

        // Create a new, valid HexSim workspace.
        public MethodResult Create()
        {
            // Starts as success; each refusal or caught exception sets Status false with a message
            // naming the root.
            MethodResult result = new MethodResult(true);

            try
            {
                // Refuses when exactly one grid file is present, then when several are; only a
                // root with no grid file in its top level, including a missing root, reaches the
                // creation branch.
                if (this.Exists)
                {
                    result.Status = false;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Cannot create new workspace");
                    sb.Append(Environment.NewLine);
                    sb.AppendFormat("\"{0}\"", _workspace.FullName);
                    sb.Append(Environment.NewLine);
                    sb.Append("A valid workspace already exists ");
                    sb.Append("at the specified location.");
                    result.Text = sb.ToString();
                }
                else if (this.IsAmbiguous)
                {
                    result.Status = false;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Cannot create new workspace");
                    sb.Append(Environment.NewLine);
                    sb.AppendFormat("\"{0}\"", _workspace.FullName);
                    sb.Append(Environment.NewLine);
                    sb.Append("The specified location contains multiple ");
                    sb.Append("HexSim grid definition files.");
                    result.Text = sb.ToString();
                }
                else  // looks okay to create
                {
                    // Creating a root that already exists does nothing, so a plain folder without
                    // a grid file becomes a workspace in place. No grid file is written, so Exists
                    // stays false until one is placed in the root.
                    _workspace.Create();

                    // Keeps the Spatial Data DirectoryInfo so its three subfolders can be made
                    // under it; Parameters, Analysis, Stream Networks and Association Tables are
                    // not created here.
                    DirectoryInfo spatData = _workspace.CreateSubdirectory(_spatialDataDirName);
                    _workspace.CreateSubdirectory(_scenariosDirName);
                    _workspace.CreateSubdirectory(_resultsDirName);

                    spatData.CreateSubdirectory(_bitmapDataDirName);
                    spatData.CreateSubdirectory(_hexagonsDirName);
                    spatData.CreateSubdirectory(_barriersDirName);
                }
            }
            catch (Exception e)
            {
                // Any filesystem error, such as missing permission, is returned as text rather
                // than thrown, and folders made before the failure stay in place.
                result.Status = false;
                StringBuilder sb = new StringBuilder();
                sb.Append("During the attempt to create the workspace");
                sb.Append(Environment.NewLine);
                sb.AppendFormat("\"{0}\"", _workspace.FullName);
                sb.Append(Environment.NewLine);
                sb.Append("The following exception occurred:");
                sb.Append(Environment.NewLine);
                sb.Append(e.Message);
                result.Text = sb.ToString();
            }

            return result;
        }

        // Create a new, valid HexSim workspace by copying the contents of another workspace
        public MethodResult CopyTo(string destFullName)
        {
            MethodResult result = new MethodResult(true);

            try
            {
                // Copying needs exactly one grid file in the source; a missing root, no grid file
                // and several grid files all end here.
                if (!this.Exists || this.IsAmbiguous)
                {
                    result.Status = false;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Cannot make a copy of workspace");
                    sb.Append(Environment.NewLine);
                    sb.AppendFormat("\"{0}\"", _workspace.FullName);
                    sb.Append(Environment.NewLine);
                    sb.Append("because it is not a valid HexSim workspace.");
                    result.Text = sb.ToString();
                }
                else
                {
                    // A complete layout and an older layout that lacks one of the core folders are
                    // copied by different routines.
                    if (this.IsComplete)
                    {
                        this.CopyFromNewStyleTo(destFullName);
                    }
                    else
                    {
                        this.CopyFromOldStyleTo(destFullName);
                    }
                }
            }

            catch (Exception e)
            {
                // Any exception from either copy routine is caught here, so callers only see a
                // failed result naming both the source and destination paths.
                result.Status = false;
                StringBuilder sb = new StringBuilder();
                sb.Append("During the attempt to copy the workspace");
                sb.Append(Environment.NewLine);
                sb.AppendFormat("\"{0}\"", _workspace.FullName);
                sb.Append(Environment.NewLine);
                sb.Append("to new workspace");
                sb.Append(Environment.NewLine);
                sb.AppendFormat("\"{0}\"", destFullName);
                sb.Append(Environment.NewLine);
                sb.Append("The following exception occurred:");
                sb.Append(Environment.NewLine);
                sb.Append(e.Message);
                result.Text = sb.ToString();
            }
            return result;
        }

        public MethodResult UpdateFormat()
        {
            MethodResult result = new MethodResult(true);

            try
            {
                // Only a workspace with exactly one grid file that is missing at least one of
                // Spatial Data, Scenarios and Results is eligible for the update.
                if (!this.Exists || this.IsAmbiguous)
                {
                    result.Status = false;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Cannot update the current workspace");
                    sb.Append(Environment.NewLine);
                    sb.AppendFormat("\"{0}\"", _workspace.FullName);
                    sb.Append(Environment.NewLine);
                    sb.Append("because it is not valid as a HexSim workspace.");
                    result.Text = sb.ToString();
                }
                else if (this.IsComplete)
                {
                    result.Status = false;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Cannot update the current workspace");
                    sb.Append(Environment.NewLine);
                    sb.AppendFormat("\"{0}\"", _workspace.FullName);
                    sb.Append(Environment.NewLine);
                    sb.Append("It is a complete, valid HexSim workspace.");
                    result.Text = sb.ToString();
                }
                else
                {   // looks okay to update
                    // HexMap and Barrier step files anywhere under the root are checked before
                    // anything moves; result is replaced by the HexMap check and combined with the
                    // Barrier check through AND, and the next line returns before any move if
                    // either fails.
                    result = this.HasNoStepFileCollisions(_workspace.FullName, SeriesType.HexMap);
                    result.AND(this.HasNoStepFileCollisions(_workspace.FullName,
                                                            SeriesType.Barrier));
                    if (!result) return result;
                    
                    this.UpdateFromOldStyle();
                }
            }
            catch (Exception e)
            {
                result.Status = false;
                StringBuilder sb = new StringBuilder();
                sb.Append("During the attempt to update the workspace");
                sb.Append(Environment.NewLine);
                sb.AppendFormat("\"{0}\"", _workspace.FullName);
                sb.Append(Environment.NewLine);
                sb.Append("The following exception occurred:");
                sb.Append(Environment.NewLine);
                sb.Append(e.Message);
                result.Text = sb.ToString();
            }
            return result;
        }


        /// <summary>
        /// Renames a Parameters folder to Scenarios. If Scenarios already exists, the result is
        /// Information and Parameters is left alone; a missing Parameters folder gives an Error;
        /// any exception also becomes an Error.
        /// </summary>
        public MethodResult UpdateFromParametersDir()
        {
            MethodResult result = new MethodResult(true);

            try
            {

                if (this.ScenariosDir.Exists)
                {
                    result.SetStatus(MethodResult.FailLevel.Information,
                        string.Format("{0} directory already exists.\nNo update performed.",
                                        this.ScenariosDir.Name));
                }
                else if (!this.ParametersDir.Exists)
                {
                    result.SetStatus(MethodResult.FailLevel.Error,
                        string.Format("{0} directory does not exist.\nCannot perform update.",
                                        this.ParametersDir.Name));
                }
                else
                {   // do the update
                    // MoveTo within the same parent acts as a rename; the target comes from a
                    // fresh ScenariosDir that was just seen not to exist.
                    this.ParametersDir.MoveTo(this.ScenariosDir.FullName);
                }
            }
            catch (Exception e)
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    string.Format("An exception occurred:\n{0}", e.Message));
            }


            return result;
        }

        /// <summary>
        /// Moves the Layers folder under Spatial Data to Hexagons and is meant to follow a true
        /// ConvertLayersDir. A missing Spatial Data or Layers folder makes the array index throw;
        /// the bare catch turns that into a fixed message and drops the exception's own text.
        /// </summary>
        public MethodResult RenameLayersDir()
        {
            MethodResult result = new MethodResult(true);

            try
            {
                DirectoryInfo[] dirs = _workspace.GetDirectories(_spatialDataDirName);
                DirectoryInfo[] subdir = dirs[0].GetDirectories("Layers");
                subdir[0].MoveTo(dirs[0].FullName + "\\Hexagons");
            }
            catch
            {
                result.Text = "Directory Renaming Failed\n";
                result.Status = false;
            }
            return result;
        }


        /// <summary>
        /// Directory.CreateDirectory also makes any missing parent folders, so this builds the root
        /// and Spatial Data as well when needed; folders that already exist are left untouched.
        /// </summary>
        public void GuaranteeSpatialDataDirectoriesExist()
        {
            if (!Directory.Exists(this.BitmapDataDir.FullName))
                Directory.CreateDirectory(this.BitmapDataDir.FullName);

            if (!Directory.Exists(this.HexagonsDir.FullName))
                Directory.CreateDirectory(this.HexagonsDir.FullName);

            if (!Directory.Exists(this.BarriersDir.FullName))
                Directory.CreateDirectory(this.BarriersDir.FullName);
        }

        /// <summary>
        /// Analysis is one of the folders Create does not make, so callers that need it call this
        /// first.
        /// </summary>
        public void GuaranteeAnalysisDirectoryExists()
        {
            if (!this.AnalysisDir.Exists)
                this.AnalysisDir.Create();
        }

        public void GuaranteeAssociationTablesDirectoryExists()
        {
            if (!this.AssociationTablesDataDir.Exists)
                this.AssociationTablesDataDir.Create();
        }

        /// <summary>
        /// Deletes a named result set together with its contents; a result set that is already
        /// missing counts as success.
        /// </summary>
        public MethodResult DeleteResults(string resultsName)
        {
            MethodResult result = new MethodResult(true);

            DirectoryInfo resultsDir = this.GetResultsDirectoryInfo(resultsName);
            if (!resultsDir.Exists)
                return result;

            try
            {
                resultsDir.Delete(true);
            }
            catch (IOException e)
            {
                // After an IOException, the folder is listed again: failure is reported only if
                // entries remain, so a delete that emptied the folder but could not remove it
                // still counts as success. Any other exception reports its full text.
                if (resultsDir.GetFileSystemInfos().Length > 0)
                {
                    result.Status = false;
                    result.Text = e.Message;
                }
            }
            catch (Exception e)
            {
                result.Status = false;
                result.Text = "An exception occurred:\n" + e.ToString();
            }
            return result;
        }

        public DirectoryInfo GetResultsDirectoryInfo(string resultsName)
        {
            return new DirectoryInfo(this.GetResultsFullName(resultsName));
        }

        /// <summary>
        /// The result set name is appended under Results as given, with no check on its content.
        /// </summary>
        public string GetResultsFullName(string resultsName)
        {
            StringBuilder sb = new StringBuilder(this.GetL1Path(_resultsDirName));
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(resultsName);
            return sb.ToString();
        }

        /// <summary>
        /// Joins the Association Tables path and the table name; the file may or may not exist.
        /// </summary>
        public string GetAssociationsTableFullName(string tableName)
        {
            StringBuilder sb = new StringBuilder(this.AssociationTablesDataDir.FullName);
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(tableName);
            return sb.ToString();
        }

        public bool HasAssociationsTableFile(string tableName)
        {
            return File.Exists(this.GetAssociationsTableFullName(tableName));
        }

        /// <summary>
        /// Copies a table file into Association Tables under its own file name, creating that
        /// folder first if needed. With allowOverwrite false, an existing file of that name makes
        /// File.Copy throw, which becomes an Error result carrying the exception message.
        /// </summary>
        public MethodResult ImportAssociationsTable(string associationsTableFullName,
                                                    bool allowOverwrite)
        {
            MethodResult result = new MethodResult(true);
            try
            {
                this.GuaranteeAssociationTablesDirectoryExists();
                string destFullName =
                    this.GetAssociationsTableFullName(Path.GetFileName(associationsTableFullName));
                File.Copy(associationsTableFullName, destFullName, allowOverwrite);
            }
            catch (Exception e)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Import Failed for file \"");
                sb.Append(associationsTableFullName);
                sb.Append("\"");
                // The exception's message line is added only when it has text.
                if (!string.IsNullOrEmpty(e.Message))
                {
                    sb.Append(Environment.NewLine);
                    sb.Append(e.Message);
                }
                result.SetStatus(MethodResult.FailLevel.Error, sb.ToString());
            }
            return result;
        }

        /// <summary>
        /// Gives an Error result only when the file is absent; the file's contents are never read.
        /// </summary>
        public MethodResult ValidAssociationsTableName(string tableName)
        {
            return this.ValidAssociationsTableFullName(this.GetAssociationsTableFullName(tableName));
        }

        public MethodResult ValidAssociationsTableFullName(string tableFullName)
        {
            MethodResult result = new MethodResult(true);
            if (!File.Exists(tableFullName))
            {
                string msg = "Specified Associations Table \"" + tableFullName + "\" does not exist.";
                result.SetStatus(MethodResult.FailLevel.Error, msg);
            }
            return result;
        }

        /// <summary>
        /// Returns the root folder for each of the three series types; any other type gives null,
        /// whereas GetSeriesFullName sends every other type to Hexagons.
        /// </summary>
        public DirectoryInfo GetSeriesRootInfo(SeriesType seriesType)
        {
            if (seriesType == SeriesType.StreamNetwork)
                return this.StreamNetworkDataDir;
            else if (seriesType == SeriesType.Barrier)
                return this.BarriersDir;
            else if (seriesType == SeriesType.HexMap)
                return this.HexagonsDir;
            return null;
            
        }


        public DirectoryInfo GetSeriesDirectoryInfo(string seriesName, SeriesType seriesType)
        {
            return new DirectoryInfo(this.GetSeriesFullName(seriesName, seriesType));
        }

        /// <summary>
        /// Series folder path: Spatial Data, the type's folder, then the series name. Example: a
        /// Barrier series named b gives the root, Spatial Data, Barriers and b joined by
        /// separators.
        /// </summary>
        public string GetSeriesFullName(string seriesName, SeriesType seriesType)
        {
            string dirType;
            if (seriesType == SeriesType.StreamNetwork)
                dirType = _streamNetworkDataDirName;
            else if (seriesType == SeriesType.Barrier)
                dirType = _barriersDirName;
            else
                dirType = _hexagonsDirName;

            StringBuilder sb = new StringBuilder(this.GetL2Path(_spatialDataDirName, dirType));
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(seriesName);
            return sb.ToString();
        }

        /// <summary>
        /// Builds the step file path from a file name used as given, inside the series folder.
        /// </summary>
        public FileInfo GetStepFileInfo(string seriesName, string stepFilename, SeriesType seriesType)
        {
            StringBuilder sb = new StringBuilder(this.GetSeriesFullName(seriesName, seriesType));
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(stepFilename);
            return new FileInfo(sb.ToString());
        }

        /// <summary>
        /// The step file name is the series name, a dot, the step number and the suffix from
        /// WorkspaceManager.FileSuffix; for series elev at step 3 that is elev.3 plus the suffix,
        /// inside the elev series folder.
        /// </summary>
        public FileInfo GetStepFileInfo(string seriesName, uint seriesStep, SeriesType seriesType)
        {
            StringBuilder sb = new StringBuilder(this.GetSeriesFullName(seriesName, seriesType));
            sb.Append(Path.DirectorySeparatorChar);
            string suffix = WorkspaceManager.FileSuffix(seriesType);
            sb.AppendFormat("{0}.{1}{2}", seriesName, seriesStep, suffix);
            return new FileInfo(sb.ToString());
        }

        /// <summary>
        /// Collects HexMap files one level down: each direct subfolder of Hexagons is searched
        /// without recursion, and files in Hexagons itself are skipped. Hexagons must exist, since
        /// GetDirectories on a missing folder throws.
        /// </summary>
        public FileInfo[] GetAllHexMapInfo()
        {
            List<FileInfo> fileList = new List<FileInfo>();
            foreach (DirectoryInfo dir in this.HexagonsDir.GetDirectories())
            {
                string searchPattern = string.Format("*{0}", HexMap.FileSuffix);
                foreach (FileInfo file in dir.GetFiles(searchPattern))
                    fileList.Add(file);
            }
            return fileList.ToArray();
        }

        /// <summary>
        /// Upgrades an older layout in place. The grid path is captured first because the grid is
        /// moved out with everything else and later moved back to that same path.
        /// </summary>
        private void UpdateFromOldStyle()
        {
            // Cache off the file that we will keep in the root dir...
            //   ...which should be the only file in the root dir.
            string gridFile = this.GridFileFullName;

            // Cache the FileInfos for all entities in the _workspace directory...
            // ...which will include sub-dirs and the grid file...
            List<FileSystemInfo> infos =
                new List<FileSystemInfo>(_workspace.GetFileSystemInfos());

            // Create place for all the un-needed user directories...
            StringBuilder sb = new StringBuilder(_workspace.FullName);
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(_saveDirName);
            // The holding folder is the root plus Your Other Data.
            DirectoryInfo defaultDir = new DirectoryInfo(sb.ToString());

            MethodResult result;

            // If the holding folder already exists, nothing is moved: only Create runs, and a
            // refusal from it is thrown as a HexSimException with Create's text.
            if (defaultDir.Exists)
            {   // safety. don't know how this could happen
                result = this.Create();
                if (!result) throw new HexSimException(result.Text);
                return;
            }

            // We have a workspace root directory to which we want to move
            // the existing contents so that we can also Guarantee the
            // presence of the correct contents.
            defaultDir.Create();

            FileInfo _f;
            DirectoryInfo _d;
            // The snapshot was taken before the holding folder was made, so the loop moves every
            // original root entry into it, files by name and folders whole; the name test also
            // keeps the holding folder from being moved into itself.
            foreach (FileSystemInfo info in infos)
            {
                if (info is FileInfo)
                {
                    _f = info as FileInfo;
                    // GetDestName keeps only the name part of its first argument, so passing the
                    // bare Name gives the same result as a full path.
                    _f.MoveTo(this.GetDestName(_f.Name, defaultDir.FullName));
                }
                else
                {
                    _d = info as DirectoryInfo;
                    if (_d.FullName != (defaultDir.FullName))
                        _d.MoveTo(this.GetDestName(_d.Name, defaultDir.FullName));
                }
            }

            // move existing contents is done, so make the structure valid
            result = this.Create();
            // Create builds folders only when the root holds no grid file, which is now the case
            // because the grid was moved into the holding folder; a refusal is raised as a
            // HexSimException.
            if (!result) throw new HexSimException(result.Text);

            // The grid file sits in the top level of the holding folder, so a non-recursive search
            // finds it; it goes back to its original root path before the sorting steps.
            FileInfo[] gridFiles = defaultDir.GetFiles(_reGrid);
            gridFiles[0].MoveTo(gridFile);
            // Each move below searches the whole holding tree recursively and flattens the matches
            // into its target, so an xml file in any old subfolder ends up directly in Scenarios;
            // anything that matches none of these patterns stays in the holding folder.
            this.MoveStepFilesTo(defaultDir, this.HexagonsDir, SeriesType.HexMap);
            this.MoveFiles(defaultDir, this.BitmapDataDir, "*.bmp");
            this.MoveFiles(defaultDir, this.BitmapDataDir, "*.ctrl");
            this.MoveStepFilesTo(defaultDir, this.BarriersDir, SeriesType.Barrier);
            this.MoveFiles(defaultDir, this.ScenariosDir, "*.xml");
        }


        /// <summary>
        /// Copies an older-layout workspace into a new layout at destFullName: Create builds the
        /// destination, the grid file goes to its root, and step files, bitmaps, control files and
        /// xml files are collected from the whole source tree. The source is only read.
        /// </summary>
        private void CopyFromOldStyleTo(string destFullName)
        {
            WorkspaceInfo destWorkspace = new WorkspaceInfo(destFullName);
            destWorkspace.Create();

            // get the grid file
            FileInfo grid = this.GridFileInfo;
            // copy the grid file...
            grid.CopyTo(this.GetDestName(grid.FullName, destFullName));

            // Unlike the move path, step files copied here take their series name from their
            // parent folder rather than from the file name.
            this.CopyStepFilesTo(destWorkspace.HexagonsDir, SeriesType.HexMap);
            this.CopyFilesTo(destWorkspace.BitmapDataDir, "*.bmp");
            this.CopyFilesTo(destWorkspace.BitmapDataDir, "*.ctrl");
            this.CopyStepFilesTo(destWorkspace.BarriersDir, SeriesType.Barrier);
            this.CopyFilesTo(destWorkspace.ScenariosDir, "*.xml");
        }

        private void CopyFromNewStyleTo(string destFullname)
        {
            throw new HexSimException("CopyFromNewStyleTo() NOT IMPLEMENTED!");
        }


        /// <summary>
        /// Moves every file matching the pattern anywhere under source into destination, flattening
        /// the tree. Destination is created only when there is at least one match, and each target
        /// name is passed through IOutils.GetUniqueFileName.
        /// </summary>
        private void MoveFiles(DirectoryInfo source, DirectoryInfo destination, string searchPattern)
        {
            FileInfo[] files = source.GetFiles(searchPattern, SearchOption.AllDirectories);
            if (files.Length > 0)
            {
                if (!destination.Exists)
                    destination.Create();

                string destPath = destination.FullName;

                foreach (FileInfo f in files)
                {
                    string dest = this.GetDestName(f.FullName, destPath);
                    dest = IOutils.GetUniqueFileName(dest);
                    f.MoveTo(dest);
                }
            }
        }

        /// <summary>
        /// The copy counterpart of MoveFiles, except that it always searches the whole workspace
        /// root instead of a given source folder.
        /// </summary>
        private void CopyFilesTo(DirectoryInfo destination, string searchPattern)
        {
            FileInfo[] files = _workspace.GetFiles(searchPattern, SearchOption.AllDirectories);
            if (files.Length > 0)
            {
                if (!destination.Exists)
                    destination.Create();

                string destPath = destination.FullName;

                foreach (FileInfo f in files)
                {
                    string dest = this.GetDestName(f.FullName, destPath);
                    dest = IOutils.GetUniqueFileName(dest);
                    f.CopyTo(dest);
                }
            }
        }

        /// <summary>
        /// Moves step files of one series type from anywhere under source into destination, one
        /// subfolder per series. The series name comes from HexSimFilename.ExtractSeriesName on the
        /// file path, so files of one series from different old folders meet in one folder.
        /// </summary>
        private void MoveStepFilesTo(DirectoryInfo source, DirectoryInfo destination, SeriesType seriesType)
        {
            string filenameRe = GetFilenameRe(seriesType);
            FileInfo[] files = source.GetFiles(filenameRe, SearchOption.AllDirectories);

            if (files.Length > 0)
            {
                if (!destination.Exists)
                    destination.Create();

                string destPath = destination.FullName;

                foreach (FileInfo f in files)
                {
                    // The Series name is taken from the step file name.
                    string series = HexSimFilename.ExtractSeriesName(f.FullName);
                    StringBuilder sb = new StringBuilder(destPath);
                    sb.Append(Path.DirectorySeparatorChar);
                    sb.Append(series);
                    // The series folder is made once, the first time a series appears; later files
                    // of that series reuse it.
                    if (!Directory.Exists(sb.ToString()))
                        destination.CreateSubdirectory(series);

                    // get the full file name we want for this file
                    string dest = this.GetDestName(f.FullName, sb.ToString());
                    // there is a chance that it will end up not being unique
                    dest = IOutils.GetUniqueFileName(dest);

                    // Now we can move the file to its new home.
                    f.MoveTo(dest);
                }
            }

            // And if we are working with HexMaps, we know there is a chance
            // that old style step-0 files are present and need recasting...
            if (seriesType == SeriesType.HexMap) this.RecastHxnZeroFiles(destination);
        }

        /// <summary>
        /// Fixes old step-0 HexMaps in each series folder, considering only the file named after
        /// its folder. Example: a folder elev holding elev.0 and no elev.1 gets elev.0 renamed to
        /// elev.1; if elev.1 exists, the step-0 file keeps its name with -INVALID appended.
        /// </summary>
        private void RecastHxnZeroFiles(DirectoryInfo seriesDir)
        {
            // Old-style HexSim  added a step "0" indicates that a raw csv was
            // imported into a HexMap series. The filename would  be either:
            // ".[rpt,lc,hc,hl]dump.0.txt" or
            // SeriesName.0.[lc,hl].hxn
            // So we need find those cases and do the right thing.

            // At the root level of the series directory, we should only have
            // directories. Each directory should hold hexmaps for a single series.
            DirectoryInfo[] dirs = seriesDir.GetDirectories();
            foreach (DirectoryInfo d in dirs)
            {
                // Full paths of the step 0 and step 1 files for the series named by folder d.
                string f0 = string.Format("{0}{1}{2}.0{3}",
                            d.FullName,
                            Path.DirectorySeparatorChar,
                            d.Name, HexMap.FileSuffix);

                string f1 = string.Format("{0}{1}{2}.1{3}",
                            d.FullName,
                            Path.DirectorySeparatorChar,
                            d.Name, HexMap.FileSuffix);

                if (File.Exists(f0))
                {
                    // The HexMap declared by the step 0 file at an earlier
                    // time is a document of the raw data that was  imported
                    // into HexSim.  This document is not the operational
                    // HexMap.  That is provided by the step 1 file. If we
                    // already have a step 1 file, just rename the step 0 file
                    //  to indicate that it is garbage.
                    string newF1 = File.Exists(f1) ? string.Format("{0}-INVALID", f0) : f1;
                    File.Move(f0, newF1);
                }
            }
        }


        /// <summary>
        /// Copies step files of one series type from anywhere under the root into destination,
        /// using the file's current parent folder name as the series subfolder; a step file lying
        /// directly in the root would therefore use the root folder's own name.
        /// </summary>
        private void CopyStepFilesTo(DirectoryInfo destination, SeriesType seriesType)
        {
            string filenameRe = GetFilenameRe(seriesType);
            FileInfo[] files = _workspace.GetFiles(filenameRe, SearchOption.AllDirectories);

            if (files.Length > 0)
            {
                if (!destination.Exists)
                    destination.Create();

                string destPath = destination.FullName;

                foreach (FileInfo f in files)
                {
                    // We want to know the name of the dir where the
                    // file is currently located as the Series name.
                    string series = Path.GetDirectoryName(f.FullName);
                    series = Path.GetFileName(series);
                    StringBuilder sb = new StringBuilder(destPath);
                    sb.Append(Path.DirectorySeparatorChar);
                    sb.Append(series);
                    if (!Directory.Exists(sb.ToString()))
                        destination.CreateSubdirectory(series);

                    // get the full file name we want for this file
                    string dest = this.GetDestName(f.FullName, sb.ToString());
                    // there is a chance that it will end up not being unique
                    dest = IOutils.GetUniqueFileName(dest);

                    // Now we can copy the file to its new home.
                    f.CopyTo(dest);
                }
            }
        }

        /// <summary>
        /// Builds the search pattern *.* followed by the type's suffix from WorkspaceManager, which
        /// picks step files of that type out by their ending.
        /// </summary>
        private string GetFilenameRe(SeriesType seriesType)
        {
            string suffix = WorkspaceManager.FileSuffix(seriesType);
            return string.Format("*.*{0}", suffix);
        }

        /// <summary>
        /// Joins destPath with only the file-name part of fullName, so any folder part of fullName
        /// is dropped.
        /// </summary>
        private string GetDestName(string fullName, string destPath)
        {
            StringBuilder sb = new StringBuilder(destPath);
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(Path.GetFileName(fullName));
            return sb.ToString();
        }

        /// <summary>
        /// Plain string joining with the platform separator; the resulting path is not normalized
        /// or checked on disk.
        /// </summary>
        private string GetL1Path(string dirName)
        {
            StringBuilder sb = new StringBuilder(_workspace.FullName);
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(dirName);
            return sb.ToString();
        }

        private string GetL2Path(string dirNameL1, string dirNameL2)
        {
            StringBuilder sb = new StringBuilder(this.GetL1Path(dirNameL1));
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(dirNameL2);
            return sb.ToString();
        }

        /// <summary>
        /// Finds step files of one series type anywhere under topDirName that share a file name,
        /// before UpdateFormat gathers them into series folders. Example: two files with the same
        /// name in different old folders give Status false and a message listing both full paths.
        /// </summary>
        private MethodResult HasNoStepFileCollisions(string topDirName, SeriesType seriesType)
        {
            MethodResult result = new MethodResult(true);

            try
            {
                DirectoryInfo source = new DirectoryInfo(topDirName);
                // A missing top folder fails at once with its own message instead of searching.
                result.Status = source.Exists;
                if (!result)
                {
                    result.Text = "Could not determine if there are " + seriesType.ToString() +
                                    " series step filename collisions.\n" +
                                    "The top-level directory set for searching:\n" +
                                    "\"" + source.FullName + "\"\n" +
                                    "does not Exists.";
                    return result;
                }


                string filenameRe = this.GetFilenameRe(seriesType);
                FileInfo[] files =
                    source.GetFiles(filenameRe, SearchOption.AllDirectories);
                if (files.Length > 0)
                {
                    // Groups full paths by bare file name; any name with more than one path is a
                    // collision.
                    Dictionary<string, List<string>> d = new Dictionary<string, List<string>>();
                    foreach (FileInfo f in files)
                    {
                        if (d.ContainsKey(f.Name))
                        {
                            d[f.Name].Add(f.FullName);
                        }
                        else
                        {
                            List<string> names = new List<string>();
                            names.Add(f.FullName);
                            d.Add(f.Name, names);
                        }
                    }

                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<string, List<string>> kvp in d)
                    {
                        if (kvp.Value.Count > 1)
                        {
                            result.Status = false;
                            sb.Append("=> Duplicate ");
                            sb.AppendFormat("{0} files named ", seriesType);
                            sb.AppendFormat("\"{0}\" exist at:", kvp.Key);
                            foreach (string name in kvp.Value)
                            {
                                sb.Append(Environment.NewLine);
                                sb.AppendFormat("\"{0}\"", name);
                            }
                            sb.Append(Environment.NewLine);
                        }
                    }

                    // The heading is inserted at the front only after the scan, because it depends
                    // on whether any collision was found.
                    if (!result)
                    {
                        sb.Insert(0, Environment.NewLine);
                        sb.Insert(0, "Found file name collisions.");
                        sb.Append(Environment.NewLine);
                        sb.Append("Unique names must be provided for these ");
                        sb.Append("files");
                        sb.Append(Environment.NewLine);
                        sb.Append("before HexSim updates the workspace.");
                        result.Text = sb.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                // Search errors are reported as failures, so UpdateFormat does not go ahead when
                // the check could not run.
                result.Status = false;
                result.Text = "Could not determine if there are " + seriesType.ToString() +
                                " filename collisions.\n" +
                                "An unexpected exception occurred:\n" +
                                e.Message;
            }


            return result;
        }
    }
}
