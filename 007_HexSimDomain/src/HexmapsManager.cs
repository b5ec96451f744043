using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// Manager of collection of hexagonal-map series' objects.
    /// </summary>
    public class HexmapsManager : SpatialSeriesManager<HexMapSeries, HexMap>
    {
        #region Generator input names
        /// <summary>
        /// Release 3.2:  Return value is string of SpatialDataFile-based input names.
        /// </summary>
        public string[] GeneratorInputNames(Scenario scenario)
        {
            // The one-argument overload always includes the population-based generator names.
            return GeneratorInputNames(scenario, true);
        }

        /// <summary>
        /// Provides entire set of spatial-data-based input names which
        /// exemplify what is eligible for generator status.
        /// Optionally includes the population-based generator input names.
        /// </summary>
        public string[] GeneratorInputNames(Scenario scenario, bool allowPopulationAsInput)
        {
            // Series names come first, so a spatial series hides nothing; duplicates with
            // population names are kept as they are.
            List<string> names = new List<string>(this.SeriesNames);
            if (allowPopulationAsInput)
            {
                names.AddRange(scenario.PopParams.GeneratorInputNames);
            }
            return names.ToArray();
        }
        #endregion // Generator input names

        #region Public methods

        /// <summary>
        /// Constructor for spatial data manager.
        /// </summary>
        public HexmapsManager()
        {
            // The data type is fixed here so that messages built from DataType, such as the header
            // in ValidTimeSeriesData, name hexagon maps.
            this._datatype = SeriesType.HexMap;
        }

        /// <summary>
        /// Saves a spatial data step of an existing spatial data series,
        /// where data is in float[] form.  Fails if the series does not exist.
        /// </summary>
        public MethodResult SaveHexMap(WorkspaceInfo workspace, string seriesName,
            uint stepNum, float[] scores)
        {
            // The series has to exist already; a missing name is reported and nothing is written.
            MethodResult result = new MethodResult(this.Contains(seriesName));
            if (!result)
            {
                result.Text = "Spatial series \"" + seriesName + "\" does not exist.";
                return result;
            }

            HexMapSeries series = this[seriesName];
            result = WriteSeriesStep(workspace, series, stepNum, scores);
            return result;
        }

        /// <summary>
        /// The completion code is either true or false, depending on the
        /// legitemacy of the newly processed step.  In the former case the
        /// series' changed notification is sent.
        /// </summary>
        /// <param name="seriesName">name of derived series, if any</param>
        /// <param name="timeStep">step within a series</param>
        /// <param name="ok">"true" if outputFull exists, else "false"</param>
        public bool ProcessHexmapGenerationOutcome(string seriesName, uint timeStep, bool ok)
        {
            if (ok)
            {
                // The outcome is rejected when the series was not registered in the hexagon-map
                // manager that SDMgr holds.
                if (!SDMgr.HMMgr.ContainsKey(seriesName))
                {
                    return false;
                }

                SpatialSeriesChangedEventArgs ssArgs =
                    new SpatialSeriesChangedEventArgs(SpatialSeriesChangeType.Unknown);
                // A series with exactly one time step is taken as new, so listeners get Added; any
                // other count sends the change type Unknown.
                if (SDMgr.HMMgr[seriesName].TimeSteps.Count == 1)
                {
                    ssArgs = new SpatialSeriesChangedEventArgs(
                        SpatialSeriesChangeType.Added, "", seriesName);
                }
                this.OnSpatialSeriesChanged(ssArgs);
            }
            else
            {
                // On failure the step that was just generated is dropped, so a failed output
                // leaves no time step behind.
                HexMapSeries series = this[seriesName];
                series.RemoveTimeStep(timeStep);

                // The series state is refreshed only after the last step is gone.
                if (series.Empty)
                {
                    this.UpdateSeriesState(series);
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the derivation data of a series time step from the current
        /// workspace and returns it.  Throws a HexSimException if loading fails.
        /// </summary>
        public PixelCategories GetTimeSeriesDerivation(string seriesName, uint seriesStep)
        {
            // The derivation is loaded from disk first, so the series entry read on the next line
            // is current.
            MethodResult result = LoadTimeSeriesDerivation(seriesName, seriesStep);
            if (!result)
            {
                throw new HexSimException(result.Text);
            }
            PixelCategories pc = this[seriesName].GetTimeStepDerivation(seriesStep);
            return pc;
        }

        /// <summary>
        /// Replaces score ranges in each of the specified timesteps of the
        /// specified series, using a supplied DataTable of replacement values.
        /// Raises StepDataChanged for each processed timestep.
        /// </summary>
        public MethodResult ReplaceScoreRanges(string seriesName, string[] stepStrs, 
            DataTable replacementTable)
        {
            MethodResult result = new MethodResult(this.Contains(seriesName));
            if (!result)
            {
                result.Text = "Spatial data series \"" + seriesName + "\" not found.";
                return result;
            }

            foreach (string strStep in stepStrs)
            {
                // Each step string must parse as an unsigned integer; otherwise Convert throws and
                // the steps after it are not processed.
                uint stepNum = Convert.ToUInt32(strStep);
                // The results are combined with AND, so a single failed step makes the whole call
                // fail while the other steps are still processed.
                result.AND(this[seriesName].ReplaceScoreRanges(stepNum, replacementTable));
                // StepDataChanged is raised for every step, including a step whose replacement
                // failed.
                this.OnStepDataChanged(new SeriesStepEventArgs(seriesName, stepNum));
            }

            return result;
        }

        /// <summary>
        /// Rescales the scores of a series time step to a requested min & max
        /// range, then raises StepDataChanged for that time step.
        /// </summary>
        public MethodResult ScaleScoreRange(string seriesName, uint stepNum, float newMin, float newMax)
        {
            MethodResult result = new MethodResult(this.Contains(seriesName));
            if (!result)
            {
                result.Text = string.Format("Spatial data series \"{0}\" not found.", seriesName);
                return result;
            }
            // The step is checked here, so the series method is called only for a step that
            // exists.
            result.Status = this[seriesName].TimeSequence.ContainsKey(stepNum);
            if (!result)
            {
                result.Text = string.Format(
                    "Spatial data series \"{0}\", time step {1} not found.", seriesName, stepNum);
                return result;
            }

            result = this[seriesName].ScaleScoreRange(stepNum, newMin, newMax);
            // The event is raised even when the rescale result reports failure.
            this.OnStepDataChanged(new SeriesStepEventArgs(seriesName, stepNum));
            return result;
        }

        /// <summary>
        /// Provides spatial smoothing by (possibly) iterating a moving-window 
        /// algorithm.  The window is of radiusInHexagons-radius around each 
        /// hexagon to be evaluated.
        /// </summary>
        public MethodResult MovingWindowSmoothing(string seriesName, uint stepNum, int radiusInHexagons,
            HexMap.MovingWindowMethod method, float threshold, int iterations )
        {
            MethodResult result = new MethodResult(this.Contains(seriesName));
            if (!result)
            {
                result.Text = string.Format("Spatial data series \"{0}\" not found.", seriesName);
                return result;
            }
            // The window smoothing runs only on a step that exists; radius, threshold and
            // iterations are passed on as given.
            result.Status = this[seriesName].TimeSequence.ContainsKey(stepNum);
            if (!result)
            {
                result.Text = string.Format(
                    "Spatial data series \"{0}\", time step {1} not found.", seriesName, stepNum);
                return result;
            }

            result = this[seriesName].MovingWindowSmoothing(stepNum, radiusInHexagons, method, threshold, iterations );
            // The event is raised whatever the result of the smoothing.
            this.OnStepDataChanged(new SeriesStepEventArgs(seriesName, stepNum));
            return result;
        }
        #endregion // Public methods

        #region Overridden methods to support series entries

        /// <summary>
        /// This method:
        /// 1) Iterates each series in the manager;
        /// 2) Iterates on each TimeStep of the series;
        /// 3) Loads the header of each time step's .hxn file;
        /// 4) Removes any time step whose header cannot be loaded;
        /// 5) Rewrites deprecated-format files in the current format.
        /// </summary>
        public override MethodResult InitializeSeriesEntries(DirectoryInfo dir)
        {
            // The series entries are built by the base class first; the headers can be checked
            // only after those entries exist.
            MethodResult result = base.InitializeSeriesEntries(dir);
            if (!result)
            {
                return result;
            }
            HexMapIO hmIo = new HexMapIO(SDMgr.Grid, dir.FullName);

            // Copy the series names, since series may change while iterating.
            string[] seriesNames = new string[this.Keys.Count];
            // The keys are copied to an array, because removing steps and updating the series
            // state inside the loop could change the key collection.
            Keys.CopyTo(seriesNames, 0);
            foreach (string seriesName in seriesNames)
            {
                // Get series from the manager.
                HexMapSeries hexMapSeries = this[seriesName];

                // Copy the time steps, since time steps may be removed while iterating.
                uint[] seriesSteps = new uint[hexMapSeries.TimeSequence.Count];
                // The steps are copied too, because RemoveTimeStep below changes TimeSequence
                // during the loop.
                hexMapSeries.TimeSequence.Keys.CopyTo(seriesSteps, 0);
                foreach (uint thisStep in seriesSteps)
                {
                    HexMap hexMap = hexMapSeries.TimeSequence[thisStep];
                    // Loading the header also sets DeprecatedFormat, which the check below depends
                    // on.
                    MethodResult hmResult = hmIo.LoadHexMapHeader(hexMap);
                    if (!hmResult)
                    {
                        // The header could not be loaded: drop the time step.
                        hexMapSeries.RemoveTimeStep(hexMap.TimeStep);
                        // The state is refreshed after each removal, so a series that loses all
                        // its steps is handled here.
                        this.UpdateSeriesState(hexMapSeries);
                        continue;
                    }

                    // Deprecated-format files are loaded and rewritten in the current format.
                    if (hexMap.DeprecatedFormat)
                    {
                        // Obtain the hexagon-ordered scores, based on header content
                        float[] scores = hmIo.LoadHexMap(hexMap);
                        // The scores are written back to the same file, so a failed write could
                        // leave the file half old and half new; hence the throw rather than going
                        // on.
                        MethodResult saveResult = hmIo.SaveHexMap(hexMap, scores);
                        // Big trouble if this fails!
                        if (!saveResult)
                        {
                            string msg = "Deprecated-format .hxn file rewrite failed.";
                            throw new HexSimException(msg);
                        }
                    }
                }
            }

            return result;
        }
        #endregion // Overridden methods to support series entries

        #region Public methods to load spatial data files from internal storage

        /// <summary>
        /// Creates a new time series entry from a set of HexMapSeries *.hxn files located 
        /// at the full path to the HexMapSeries-containing directory.  The created entry is 
        /// suitable for use as a generator source.
        /// </summary>
        public MethodResult AddGeneratedSeriesEntry(string seriesFullPath)
        {
            MethodResult result = new MethodResult(true);
            // Placeholder {0} takes the series name and {1} takes the cause, which begins with a
            // newline.
            string tmpStr = "Cannot register Generated spatial data series \"{0}\"" + "for use.{1}";

            DirectoryInfo dir = new DirectoryInfo(seriesFullPath);
            if (!dir.Exists)
            {
                string cause = string.Format("\nSpecified location \"{0}\" does not exist.", seriesFullPath);
                result.SetStatus(MethodResult.FailLevel.Error,
                    string.Format(tmpStr, Path.GetFileName(seriesFullPath), cause));
                return result;
            }

            // The series name is the directory name.
            string seriesName = Path.GetFileName(seriesFullPath);

            // Because of this check, an existing series is never replaced by a generated one.
            if (this.Contains(seriesName))
            {
                string cause = "\nA non-generated spatial data series by that name already exists.";
                result.SetStatus(MethodResult.FailLevel.Error,
                    string.Format(tmpStr, seriesName, cause));
                return result;
            }

            try
            {
                HexMapSeries hmSeries = this.GetOrCreateSeries(seriesName);

                //---Locate all HexMapSeries *.hxn files in the source directory;
                //---Register them as time steps of their series.
                List<string> hmFileNames = GetStepFileNames(dir);
                foreach (string hmFileName in hmFileNames)
                {
                    // Each file's step is registered in the series named after the directory,
                    // so no other series is made or extended.
                    uint tmpStep = HexSimFilename.ExtractTimeStep(hmFileName);
                    SpatialDataTimeStep sdts = hmSeries.LocateTimeStep(tmpStep, true);
                    sdts.TimeStepPath = hmFileName;
                }

                //---Verify that all .hxn files can be opened but no data scores are loaded.
                //---Only do this so that any failure will occur before anything else
                //---is disturbed.
                HexMapIO hmIo = new HexMapIO(SDMgr.Grid, dir.FullName);
                // Only the headers are read; any exception jumps to the catch, which removes the
                // new series before anything else is changed.
                foreach (uint thisStep in hmSeries.TimeSequence.Keys)
                {
                    HexMap hexMap = hmSeries.TimeSequence[thisStep];
                    // The result of the header load is ignored here; only an exception stops the
                    // registration.
                    hmIo.LoadHexMapHeader(hexMap);
                }

                //---As a last step, rename the entry properly for generators
                hmSeries.Name = seriesName;

                // The directory is scanned again, so every file's step is added to the series
                // named after the directory, whatever series name the file itself carries.
                List<string> filePaths = GetStepFileNames(dir);
                foreach (string filePath in filePaths)
                {
                    uint timestep = HexSimFilename.ExtractTimeStep(filePath);

                    SpatialDataTimeStep sdts = hmSeries.LocateTimeStep(timestep, true);
                    sdts.TimeStepPath = filePath;
                }
            }
            catch (System.Exception ex)
            {
                // The catch removes the entry named after the directory, the only one made here.
                this.Remove(seriesName);
                string cause = string.Format("\nEncountered exception: {0}", ex.Message);
                result.SetStatus(MethodResult.FailLevel.Error,
                    string.Format(tmpStr, seriesName, cause));
            }
            return result;
        }
        #endregion // Public methods to load spatial data files from storage

        #region Public methods to load spatial data files from user space

        /// <summary>
        /// Imports and adds a new time series entry.  Creates the series if
        /// it does not exist.  Fails if a series of that name already exists:
        /// no provision for overwriting.
        /// </summary>
        public MethodResult LoadTimeSeriesData(string name, HexMapScoreData hmScores)
        {
            MethodResult result = new MethodResult(true);
            try
            {
                // Step 1) Check existence & count of time/score columns;
                int hexIDOffset = (hmScores.HasHexIdColumn == true) ? 1 : 0;
                // At least one score column is needed; for example, a file whose only column is
                // the ID column fails here.
                result.Status = (hexIDOffset < hmScores.Columns);
                if (!result)
                {
                    result.Text = "Not enough data columns exist\n" + "in file \"" + hmScores.SourceFile + "\".";
                    return result;
                }

                // Step 2) Check existence of name.
                result.Status = !this.Contains(name);
                if (!result)
                {
                    result.Text = "A spatial data series named \"" + name + "\"" +
                        " already exists.\n" + "Scores cannot be added to an existing series.\n" +
                        "Please choose a new series name.";
                    return result;
                }

                // Create the series (it is only empty so far).
                HexMapSeries series = this.GetOrCreateSeries(name);

                // Step 3) load and save scores for each column of score data.
                for (int scoreColumn = hexIDOffset; scoreColumn < hmScores.Columns; scoreColumn++)
                {
                    // Sequentially increasing time steps from user.
                    uint tStep = (uint)((hmScores.HasHexIdColumn) ? scoreColumn : scoreColumn + 1);
                    HexMap hexMap = series.LocateTimeStep(tStep, true);
                    MethodResult tmpRes = hexMap.SetSpatialValues(hmScores, scoreColumn, SDMgr.Grid.HexCount);
                    // If setting the values fails, remove the time step to avoid memory debris.
                    if (!tmpRes)
                    {
                        // A step that failed is removed and its failure joins the combined result,
                        // but the other columns go on loading.
                        series.RemoveTimeStep(hexMap.TimeStep);
                        result.AND(tmpRes);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception discards the whole series, including any steps already loaded.
                this.DeleteSeries(name);
                result.Status = false;
                result.Text = "An exception occurred:\n" + ex.ToString();
            }
            return result;
        }
        #endregion // Loading spatial data subsection

        #region Public methods to load HexMaps from active workspace

        /// <summary>
        /// Loads and returns a floating-point array version of an per-timestep series
        /// overlaid across entire projection domain, from the current workspace.
        ///</summary>
        public MethodResult LoadTimeSeriesData(string seriesName, uint stepNum, out float[] scores, bool forSimulation)
        {
            scores = null;
            // When the workspace is invalid its result is returned as it stands, with scores left
            // null.
            MethodResult result = SDMgr.CurrentWorkspaceIsValid;
            if (!result)
            {
                return result;
            }

            try
            {
                WorkspaceInfo ws = SDMgr.CurrentWorkspace;
                // A null name is checked first, so Contains is never called with null.
                result.Status = (seriesName == null || !this.Contains(seriesName)) ? false : true;
                if (!result)
                {
                    result.Text = "Spatial data series \"" + ((seriesName != null) ? seriesName : "") + "\" does not exist.";
                    return result;
                }

                HexMapSeries series = this[seriesName];
                GridGeometry sdGeom = SDMgr.Grid;
                HexMapIO hmIo = new HexMapIO(sdGeom, ws.HexagonsDir.FullName);
                result = hmIo.LoadHexMap(series, stepNum, out scores, forSimulation);
            }
            catch (System.Exception ex)
            {
                // Scores are set to null again, so a caller never sees a partly filled array after
                // an exception.
                scores = null;
                result.Status = false;
                result.Text = "Cannot load series step \"" + stepNum.ToString() + "\".\n" +
                    "An exception occurred:\n" + ex.ToString();
            }
            return result;
        }
        #endregion // Loading HexMaps from active workspace

        #region VerifySeriesEntries and supporting methods

        /// <summary>
        /// Finds spatial series referenced by the scenario, then insures that each
        /// referenced series is registered & content-complete.
        /// </summary>
        public override MethodResult ValidTimeSeriesData(Scenario scenario)
        {
            List<string> spatialNames = this.GetReferencedSeries(scenario);
            MethodResult result = this.ValidTimeSeriesData(spatialNames);
            if (!result)
            {
                // The header names the data type, and newlines on both sides keep it separate from
                // any other manager's errors.
                result.Text = "\n" + DataType.ToString() + " Series errors:\n" + result.Text + "\n";
            }
            return result;
        }

        /// <summary>
        /// Returns the spatial data series names referenced by the scenario.
        /// </summary>
        protected override List<string> GetReferencedSeries(Scenario scenario)
        {
            List<string> names = scenario.GetSpatialDataNames();
            return names;
        }

        #endregion // VerifySeriesReferences and supporting methods

        #region Files...
        // Helper method using HexMapIO
        private MethodResult WriteSeriesStep(WorkspaceInfo workspace,
            HexMapSeries series, uint stepNum, float[] scores)
        {
            // A null workspace counts as incomplete rather than throwing.
            bool result = (workspace == null) ? false : workspace.IsComplete;
            MethodResult mr = new MethodResult(result);
            if (!mr)
            {
                mr.Text = "The workspace is invalid or incomplete.";
                return mr;
            }

            HexMapIO hmIO = new HexMapIO(SDMgr.Grid, workspace.HexagonsDir.FullName);
            mr = hmIO.SaveHexMap(series, stepNum, scores);
            return mr;
        }

        private MethodResult LoadTimeSeriesDerivation(string seriesName, uint seriesStep)
        {
            MethodResult tsResult = SDMgr.CurrentWorkspaceIsValid;
            if (!tsResult)
            {
                return tsResult;
            }

            try
            {
                WorkspaceInfo ws = SDMgr.CurrentWorkspace;
                // The same checks as the score loader, but they lead to the derivation file.
                tsResult.Status = (seriesName == null || !this.Contains(seriesName)) ? false : true;
                if (!tsResult)
                {
                    tsResult.Text = "Spatial data series \"" + ((seriesName != null) ? seriesName : "") + "\" does not exist.";
                    return tsResult;
                }

                HexMapSeries series = this[seriesName];
                GridGeometry sdGeom = SDMgr.Grid;
                HexMapIO hmIo = new HexMapIO(sdGeom, ws.HexagonsDir.FullName);
                tsResult = hmIo.LoadHexMapDerivation(series, seriesStep);
            }
            catch (System.Exception ex)
            {
                tsResult.Status = false;
                tsResult.Text = "Cannot load derivation data for series step \"" + seriesStep.ToString() + "\".\n" +
                    "An exception occurred:\n" + ex.ToString();
            }
            return tsResult;
        }
        #endregion // Files...
    }
}
