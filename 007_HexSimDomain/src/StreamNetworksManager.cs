using System;
using System.Collections.Generic;
using System.IO;

using HexSimDomain;

//
// This class contains the methods for the stream networks manager, a collection object centering on the library of 
// stream network series that exist in the HexSim workspace.  Functionality provided here is supported by a set of
// default classes including:
//
//    - StreamNetworkSeries - subclass of the SpatialSeries, adding specialization for working with Stream Networks.
//    - StreamNetwork - subclass of SpatialData, functioning to handle the spatial data piece of Stream Networks.  
//      Also has some limited support for reading stream network values when its parent StreamNetworkSeries object 
//      is initializing its allotment of Stream Networks.
//
namespace HexSimDomain
{
    /// <summary>
    /// Provides methods for using the workspace stream data directories.
    /// </summary>
    public class StreamNetworksManager : SpatialSeriesManager <StreamNetworkSeries, StreamNetwork>
    {
        /// <summary>
        /// Responds to a stream network series map contents rename operation.
        /// </summary>
        /// <param name="e">arguments</param>
        protected override void OnRenamed(SpatialRenamedEventArgs e)
        {
            base.OnRenamed(e);
        }
        /// <summary>
        /// Responds to a stream network series map contents addition operation.
        /// </summary>
        /// <param name="e">arguments</param>
        protected override void OnAdded(SpatialSeriesChangedEventArgs e)
        {
            base.OnAdded(e);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public StreamNetworksManager() : base()
        {
            _datatype = SeriesType.StreamNetwork;
        }
        /// <summary>
        /// Verifies that the series referenced in the scenario have valid series entries.
        /// </summary>
        /// <param name="scenario">Scenario containing references to the stream network series</param>
        /// <returns>status of the check</returns>
        public override MethodResult ValidTimeSeriesData(Scenario scenario)
        {
            List<string> refeSeries = GetReferencedSeries(scenario);

            MethodResult testResult = ValidTimeSeriesData(refeSeries);

            if (!testResult)
                testResult.Text = string.Format("\n{0} Series errors:\n{1}\n", DataType, testResult.Text);

            return testResult;
        }
        /// <summary>
        /// Initializes the series entries of all distinct stream networks series.
        /// </summary>
        /// <param name="dir">series storage container</param>
        /// <returns>method execution result, including messages in case of problems</returns>
        public override MethodResult InitializeSeriesEntries(DirectoryInfo dir)
        {
            StreamNetworkSeries thisSeries = null;
            MethodResult success = new MethodResult(true);

            List<string> fileNameCollection = GetAllStepFileNames(dir);

            // First, map init step stream networks - meaning 1.shp and 1.snw.shp etc... 
            foreach (string fname in fileNameCollection)
            {

                // The name is stripped of its extension twice, so "1.snw.shp" gives series name
                // "1" and extension ".shp" from the first call only; the ".snw" test below
                // therefore matches names like "name.1.snw".
                string seriesName = System.IO.Path.GetFileNameWithoutExtension(fname);
                seriesName = System.IO.Path.GetFileNameWithoutExtension(seriesName);
                string fext = System.IO.Path.GetExtension(fname);
                string timestep = HexSimFilename.ExtractTimeSteps(fname);

                // Only step "1" of the ".snw" files is mapped here, and it is stored at step 0 so
                // the initial network occupies the first slot before any step data is attached.
                if (fext == ".snw" && timestep == "1") 
                {
                    thisSeries = GetOrCreateSeries(seriesName);
                    thisSeries.AddStepsToMap(timestep);

                    // Passing true to LocateTimeStep lets the step entry be created when it is not
                    // yet in the sequence.
                    SpatialDataTimeStep stepObj = thisSeries.LocateTimeStep(0, true);
                    stepObj.TimeStepPath = fname;
                    thisSeries.SetMainSpatialDataFile(fname);
                }
            }

            // Second, map the step data files of the stream networks - *.snw.dbf or *.snw.csv
            foreach (string fname in fileNameCollection)
            {
                string seriesName = System.IO.Path.GetFileNameWithoutExtension(fname);
                seriesName = System.IO.Path.GetFileNameWithoutExtension(seriesName);
                string fext = System.IO.Path.GetExtension(fname);
                string timestep = HexSimFilename.ExtractTimeSteps(fname);

                // This pass runs after the init pass so the series already exists and holds its
                // main spatial file before the per-step attribute tables are added.
                if (fext == ".dbf" || fext == ".csv") // *.snw.dbf or *.snw.csv
                {
                    // The series name here comes from ExtractSeriesName rather than from the
                    // stripped file name used in the first pass.
                    thisSeries = GetOrCreateSeries(HexSimFilename.ExtractSeriesName(fname));
                    thisSeries.AddStepsToMap(timestep);

                    // The step key in the file name is translated through the series' step map, so
                    // the stored index can differ from the number in the file name.
                    uint stepnum = thisSeries.GetStepFromMap(timestep);
                    SpatialDataTimeStep stepObj = thisSeries.LocateTimeStep(stepnum, true);
                    stepObj.TimeStepPath = fname;
                }
            }

            // Third, read the headers of all stream networks to get a complete accounting of 'PropertyNames'...
            string[] keys = new string[this.Keys.Count];
            this.Keys.CopyTo(keys, 0);
            foreach (string seriesKey in keys)
            {
                thisSeries = this[seriesKey];

                uint[] stepKeys = new uint[thisSeries.TimeSequence.Count];
                thisSeries.TimeSequence.Keys.CopyTo(stepKeys, 0);
                foreach (uint timestep in stepKeys)
                {
                    StreamNetwork ds = thisSeries.TimeSequence[timestep];

                    // A failed read is ANDed into the overall result and the loop goes on, so
                    // every file is tried and all failures are gathered in one result.
                    success.AND(ds.Read(ds.TimeStepPath));

                    // The series property list becomes the union of the property names over all of
                    // its steps.
                    foreach (var propName in ds.PropertyNames)
                    {
                        thisSeries.AddPropertyName(propName);
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Perform additional processing after the base class has registered data files.
        /// </summary>
        /// <param name="seriesName">name of the series to register</param>
        /// <returns>overall status of registering the series data files</returns>
        public MethodResult RegisterSeries(string seriesName)
        {
            MethodResult success = new MethodResult(true);

            try
            {

                // Without a manager or a valid workspace there is no stream network directory to
                // build the path from, so the method stops with an error.
                if (this._sdMgr == null || !this._sdMgr.CurrentWorkspaceIsValid)
                {
                    success.SetStatus(MethodResult.FailLevel.Error, "Invalid Workspace.");
                    return success;
                }

                DirectoryInfo theSeriesDir = new DirectoryInfo(
                    string.Format("{0}{1}{2}",
                    this._sdMgr.CurrentWorkspace.StreamNetworkDataDir, 
                    System.IO.Path.DirectorySeparatorChar, seriesName));
                
                if (!theSeriesDir.Exists)
                {
                    success.SetStatus(MethodResult.FailLevel.Error, string.Format("Cannot find Stream Series directory \"{0}\".", theSeriesDir.FullName));
                    return success;
                }

                StreamNetworkSeries thisSeries = GetOrCreateSeries(seriesName);
                List<string> fileNames = GetStepFileNames(theSeriesDir);
                foreach (string fname in fileNames)
                {
                    string timestep = HexSimFilename.ExtractTimeSteps(fname);
                    thisSeries.AddStepsToMap(timestep);

                    uint myStep = HexSimFilename.ExtractTimeStep(fname);
                    // Step 1 is folded onto step 0 so that the "1.snw"/"1.shp" init data lands in
                    // the same slot that InitializeSeriesEntries uses.
                    if (myStep == 1) myStep = 0; // new file naming breaks on 1.snw/1.shp init data, so do this switch
                    StreamNetwork sn = thisSeries.LocateTimeStep(myStep, true);
                    sn.TimeStepPath = fname;

                    success.AND(sn.Read(sn.TimeStepPath));

                    foreach (var propName in sn.PropertyNames)
                    {
                        // This goes through the manager's AddPropertyName, which does nothing
                        // unless the series is registered; GetOrCreateSeries above sets that up.
                        this.AddPropertyName(seriesName, propName);
                    }
                }
            }
            catch (Exception x)
            {
                // Any exception is turned into an error result, so callers get a MethodResult and
                // never a thrown exception.
                success.SetStatus(MethodResult.FailLevel.Error, string.Format("Caught an exception while registering Stream Series data:\n{0}", x.Message));
            }

            return success;
        }
        /// <summary>
        /// Gets all property names for a series.
        /// </summary>
        /// <param name="seriesName">string identifier for the series</param>
        /// <returns>the series' property names as an array of strings</returns>
        public string[] GetPropertyNames(string seriesName)
        {
            if (Contains(seriesName))
            {
                return this[seriesName].GetPropertyNames();
            }

            // An unknown series yields an empty array, never null.
            return new string [0];
        }
        /// <summary>
        /// Adds a name to a series property name list.
        /// </summary>
        /// <param name="seriesName">series name</param>
        /// <param name="propertyName">proposed property name</param>
        /// <returns>true if the series property name list contains the proposed property name after the method is completed; false otherwise</returns>
        public bool AddPropertyName(string seriesName, string propertyName)
        {
            // Returns false without adding anything when the series is not registered.
            return  Contains(seriesName) && this[seriesName].AddPropertyName(propertyName);
        }
    }
}
