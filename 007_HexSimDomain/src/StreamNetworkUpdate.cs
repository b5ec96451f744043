/*
 * Inspects and edits the header of a stream network update file, a CSV or DBF table whose columns
 * after the first are named property, property-step or property_step. SetStreamUpdateName picks
 * the format from the extension. ProcessUpdateFile then collects the distinct property names and
 * the lowest and highest step, and UpdateTimeSteps shifts every step number in the header by a
 * delta and writes it back. SetSeries fills a map of step ranges from the file names already in a
 * series directory. ValidateTimeStepRange checks new ranges against that map and GetTimeStepString
 * lists it. UpdateStreamNetworkSeries adds a range to both the map and the series held by the
 * WorkspaceManager.
 */
using System;
using System.Collections.Generic;

namespace HexSimDomain
{
    public class StreamNetworkUpdate
    {
        /// <summary>
        /// The zero value, csvfile, is what _filetype holds until SetStreamUpdateName recognises an
        /// extension.
        /// </summary>
        private enum UpdateFileTypes
        {
            csvfile,
            dbffile
        }

        private WorkspaceManager _sdMgr;
        private UpdateFileTypes _filetype;
        private String _filename;
        private String _series;
        private int _stepLower;
        private int _stepUpper;
        private List<String> _props;
        private string _errorMsg;

        /// <summary>
        /// Maps the first step of each update file to its last step, as written in names such as
        /// 3-7; keyed on the first step, so two files starting at the same step cannot both be
        /// held.
        /// </summary>
        private Dictionary<uint, uint> _timesteps;

        public StreamNetworkUpdate(WorkspaceManager sdMgr)
        {
            _sdMgr = sdMgr;
            _errorMsg = "";
            // -1 marks a bound as unset until a header column carrying a step is parsed; the
            // bounds and _props are never reset, so parsing several files accumulates results.
            _stepLower = -1;
            _stepUpper = -1;
            _props = new List<string>();
            _timesteps = new Dictionary<uint, uint>();
        }

        public void SetStreamUpdateName(string name)
        {
            _filename = name;
            // The comparison ignores case, so .CSV also counts; any other extension leaves
            // _filetype unchanged.
            if (System.IO.Path.GetExtension(_filename).ToLower() == ".csv")
            {
                _filetype = UpdateFileTypes.csvfile;
            }
            else if (System.IO.Path.GetExtension(_filename).ToLower() == ".dbf")
            {
                _filetype = UpdateFileTypes.dbffile;
            }
        }
        public String GetErrorMessage()
        {
            return _errorMsg;
        }
        public int GetStepLower()
        {
            return _stepLower;
        }
        public int GetStepUpper()
        {
            return _stepUpper;
        }
        public List<String> GetProps()
        {
            return _props;
        }

        /// <summary>
        /// Results are read afterwards through GetProps, GetStepLower and GetStepUpper. A CSV parse
        /// error escapes as an exception, while a DBF error is caught, stored for GetErrorMessage
        /// and reported as false.
        /// </summary>
        public bool ProcessUpdateFile()
        {
            if (_filetype == UpdateFileTypes.csvfile)
            {
                return ProcessCSVUpdateFile();
            }
            if (_filetype == UpdateFileTypes.dbffile)
            {
                return ProcessDBFUpdateFile();
            }
            return false;
        }

        /// <summary>
        /// Rewrites the update file in place; on false, GetErrorMessage holds the reason.
        /// </summary>
        public bool UpdateTimeSteps(int delta)
        {
            if (_filetype == UpdateFileTypes.csvfile)
            {
                if (UpdateTimeStepsCSV(delta))
                {
                    return true;
                }
            }
            else if (_filetype == UpdateFileTypes.dbffile)
            {
                if (UpdateTimeStepsDBF(delta))
                {
                    return true;
                }
            }
            return false;
        }

        public void UpdateStreamNetworkSeries(string series, int lowStep, int highStep)
        {
            // The named series must already be a stream network known to the workspace manager,
            // since GetSeries gives null otherwise.
            StreamNetworkSeries networkSeries = (StreamNetworkSeries)_sdMgr.GetSeries(series, SeriesType.StreamNetwork);

            // For lowStep 10 and highStep 20 the map key is "10-20".
            string strSteps = string.Format("{0}-{1}", lowStep, highStep);
            networkSeries.AddStepsToMap(strSteps);
            // Dictionary.Add throws if a range with the same first step is already recorded.
            _timesteps.Add((uint)lowStep, (uint)highStep);

            uint steplookup = networkSeries.GetStepFromMap(strSteps);
            SpatialDataTimeStep step = networkSeries.LocateTimeStep(steplookup, true);
            step.TimeStepPath = _filename;
        }

        public string GetTimeStepString()
        {
            string stepstring = "";
            // For ranges 1-5 and 10-20 this yields "1-5,10-20", in the dictionary's enumeration
            // order.
            foreach (KeyValuePair<uint, uint> kvp in _timesteps)
            {
                if (stepstring.Length > 0)
                {
                    stepstring += ',';
                }
                string strSteps = string.Format("{0}-{1}", kvp.Key, kvp.Value);
                stepstring += strSteps;
            }
            return stepstring;
        }

        public void SetSeries(string series)
        {
            _series = series;

            _timesteps.Clear();
            // need to populate all the different timesteps
            string path = string.Format(@"{0}\{1}", _sdMgr.CurrentWorkspace.StreamNetworkDataDir.FullName, series);
            // Update files are named series.steps.extension, such as rivers.3-7.csv or
            // rivers.4.dbf. A name with another number of dots, another series prefix, or an
            // extension other than lowercase csv or dbf is ignored.
            List<string> files = new List<string>(System.IO.Directory.GetFiles(path, "*.*.*"));
            foreach (string filename in files)
            {
                string name = System.IO.Path.GetFileName(filename);
                string[] parts = name.Split(new char[] { '.' });
                if (parts.Length == 3)
                {
                    if (parts[0] == series)
                    {
                        if (parts[2] == "csv" || parts[2] == "dbf")
                        {
                            uint step1, step2;
                            int indx = parts[1].IndexOf('-');
                            // A single step such as 4 becomes the range 4-4, and 3-7 splits at the
                            // dash into 3 and 7. Non-numeric parts make Convert throw, and a
                            // repeated first step makes Add throw.
                            if (indx == -1)
                            {
                                step1 = Convert.ToUInt32(parts[1]);
                                step2 = step1;
                            }
                            else
                            {
                                step1 = Convert.ToUInt32(parts[1].Substring(0, indx));
                                step2 = Convert.ToUInt32(parts[1].Substring(indx + 1, parts[1].Length - indx - 1));
                            }
                            _timesteps.Add(step1, step2);
                        }
                    }
                }
            }
        }

        public MethodResult ValidateTimeStepRange(uint minStep, uint numSteps)
        {
            MethodResult result = new MethodResult(true);
            string overlapMsg = "New timestep range overlaps one or more of the current update files";

            foreach (KeyValuePair<uint, uint> kvp in _timesteps)
            {
                // Overlap means the new range reaches an existing first step and starts no later
                // than that file's last step, with the new end taken as minStep + numSteps.
                // Against an existing 10-20, minStep 5 with numSteps 3 ends at 8 and passes.
                // numSteps 5 ends at 10 and fails, and minStep 21 passes.
                if (minStep >= kvp.Key || minStep + numSteps >= kvp.Key)
                {
                    if (minStep <= kvp.Value)
                    {
                        // Each overlapping file ANDs a failing result into the combined result.
                        result.AND(new MethodResult(false, overlapMsg));
                    }
                }
            }
            return result;
        }

        private bool ProcessCSVUpdateFile()
        {
            System.IO.FileInfo fileinfo = new System.IO.FileInfo(_filename);
            // Only the header line is read; the reader is closed before parsing.
            System.IO.StreamReader reader = fileinfo.OpenText();
            string line = reader.ReadLine();
            reader.Close();
            if (String.IsNullOrEmpty(line))
            {
                return false;
            }

            // Each pass skips to the next comma and reads the field after it, so the first field
            // is never taken as a property. For a,b-1,c-2 the passes read b-1 and then c-2. After
            // the first pass i rests on a comma, so the skip loop does nothing.
            for (int i = 0; i < line.Length;)
            {
                // read off fromid
                while (i < line.Length && line[i] != ',')
                {
                    i++;
                }
                i++;

                // copy the ID to string
                int right = (i);
                while (i < line.Length && line[i] != ',')
                {
                    i++;
                }
                string colname = line.Substring(right, i - right);
                colname = colname.Trim();
                // One double quote on each side is removed, so a quoted "flow-3" parses like
                // flow-3.
                if (colname[0] == '"')
                {
                    colname = colname.Substring(1, colname.Length - 1);
                }
                if (colname[colname.Length - 1] == '"')
                {
                    colname = colname.Substring(0, colname.Length - 1);
                }

                // The last '-' is the split point, and '_' is used only when the name has no '-'.
                // So flow_a-3 gives property flow_a and step 3, and depth_12 gives depth and 12.
                int loc = colname.LastIndexOf('-');
                if (loc == -1)
                {
                    loc = colname.LastIndexOf('_');
                }

                if (loc == -1)
                {
                    // Columns without a separator are still recorded as properties but carry no
                    // step.
                    if (!_props.Contains(colname))
                    {
                        _props.Add(colname);
                    }
                }
                else
                {
                    string propname = colname.Substring(0, loc);
                    if (!_props.Contains(propname))
                    {
                        _props.Add(propname);
                    }

                    string ssteps = colname.Substring(loc + 1);
                    // The whole tail must be an integer; otherwise Convert throws, and with no
                    // catch here the exception reaches the caller.
                    int steps = Convert.ToInt32(ssteps);
                    // With columns flow-3, flow-9 and depth-5 the bounds end as 3 and 9.
                    if (_stepLower == -1 || steps < _stepLower)
                    {
                        _stepLower = steps;
                    }
                    if (_stepUpper == -1 || steps > _stepUpper)
                    {
                        _stepUpper = steps;
                    }
                }
            }
            return true;
        }

        private bool ProcessDBFUpdateFile()
        {
            try
            {
                IODbfFile dbfFile = new IODbfFile();
                dbfFile.OpenDbfFile(_filename, false);
                dbfFile.ReadHeader();
                // Descriptor 0 is skipped, as the first CSV field is.
                for (int i = 1; i < dbfFile.GetDescriptorCount(); i++)
                {
                    DbfFieldDescriptor desc = dbfFile.GetDescriptor(i);
                    string colname = desc.GetName();
                    int loc = colname.LastIndexOf('-');
                    if (loc == -1)
                    {
                        loc = colname.LastIndexOf('_');
                    }

                    if (loc == -1)
                    {
                        if (!_props.Contains(colname))
                        {
                            _props.Add(colname);
                        }
                    }
                    else
                    {
                        string propname = colname.Substring(0, loc);
                        if (!_props.Contains(propname))
                        {
                            _props.Add(propname);
                        }

                        string ssteps = colname.Substring(loc + 1);
                        int steps = Convert.ToInt32(ssteps);
                        if (_stepLower == -1 || steps < _stepLower)
                        {
                            _stepLower = steps;
                        }
                        if (_stepUpper == -1 || steps > _stepUpper)
                        {
                            _stepUpper = steps;
                        }
                    }
                }
                dbfFile.CloseDbfFile();
                return true;
            }
            catch (Exception e)
            {
                // Any failure opening, reading or parsing lands here; the message is kept for
                // GetErrorMessage.
                string msg = string.Format("Unable to parse dbf file: \n{0}", e.Message);
                _errorMsg = msg;
            }
            return false;
        }

        private bool UpdateTimeStepsCSV(int delta)
        {
            try
            {
                // The rewritten file is built in a temporary file and replaces the original only
                // after the whole input has been read.
                string tmpFileName = System.IO.Path.GetTempFileName();
                System.IO.FileInfo fileinfoTmp = new System.IO.FileInfo(tmpFileName);
                System.IO.StreamWriter writer = fileinfoTmp.CreateText();

                System.IO.FileInfo fileinfo = new System.IO.FileInfo(_filename);
                System.IO.StreamReader reader = fileinfo.OpenText();
                string line = reader.ReadLine();
                if (String.IsNullOrEmpty(line))
                {
                    reader.Close();
                    writer.Close();
                    return false;
                }

                // Same field walk as ProcessCSVUpdateFile, but the first field is copied verbatim.
                // Each later field is written back after its comma, trimmed of surrounding spaces.
                for (int i = 0; i < line.Length;)
                {
                    // write off fromid
                    while (i < line.Length && line[i] != ',')
                    {
                        writer.Write(line[i]);
                        i++;
                    }
                    i++;

                    // read off toid
                    int right = (i);
                    while (i < line.Length && line[i] != ',')
                    {
                        i++;
                    }
                    string colname = line.Substring(right, i - right);
                    colname = colname.Trim();

                    // '-' is preferred as the step separator; '_' is used only when no '-' is
                    // present, matching ProcessCSVUpdateFile.
                    int loc = colname.LastIndexOf('-');
                    if (loc == -1)
                    {
                        loc = colname.LastIndexOf('_');
                    }
                    if (loc == -1)
                    {
                        // Columns with no step are written unchanged.
                        writer.Write(',');
                        writer.Write(colname);
                    }
                    else
                    {
                        writer.Write(',');
                        string propname = colname.Substring(0, loc);
                        string ssteps = "";
                        int j = loc + 1;
                        // Only the digit run after the separator is shifted, and anything after
                        // it, such as a closing quote, is kept as a suffix. With delta 5,
                        // "flow-12" is written as "flow-17"; with delta -3, depth_4 becomes
                        // depth_1.
                        while (j < colname.Length && Char.IsDigit(colname[j]))
                        {
                            ssteps += colname[j];
                            j++;
                        }

                        string sfix = "";
                        while (j < colname.Length)
                        {
                            sfix += colname[j];
                            j++;
                        }

                        int steps = Convert.ToInt32(ssteps);
                        steps += delta;
                        ssteps = Convert.ToString(steps);

                        // Quotes are not stripped before parsing here; the step must start right
                        // after the separator.
                        colname = string.Format("{0}{1}{2}{3}", propname, colname[loc], ssteps, sfix);
                        writer.Write(colname);
                    }
                }

                // The header ends here; every following data line is copied unchanged.
                writer.WriteLine();
                string readerline;
                while ((readerline = reader.ReadLine()) != null)
                {
                    writer.WriteLine(readerline);
                }
                reader.Close();
                writer.Close();

                // The original is deleted first because File.Copy without overwrite fails when the
                // target exists.
                fileinfo.Delete();
                System.IO.File.Copy(tmpFileName, _filename);
                return true;
            }
            catch (Exception e)
            {
                // Errors from any step, including a non-numeric step, are kept for GetErrorMessage
                // before false is returned.
                string msg = string.Format("Unable to parse csv file: \n{0}", e.Message);
                _errorMsg = msg;
            }
            return false;
        }

        private bool UpdateTimeStepsDBF(int delta)
        {
            try
            {
                IODbfFile dbfFile = new IODbfFile();
                dbfFile.OpenDbfFile(_filename, false);
                dbfFile.ReadHeader();
                // Starts at descriptor 1, matching ProcessDBFUpdateFile; '-' is preferred as the
                // step separator and '_' is used only when no '-' is present, and the full tail
                // after it must be an integer.
                for (int i = 1; i < dbfFile.GetDescriptorCount(); i++)
                {
                    DbfFieldDescriptor desc = dbfFile.GetDescriptor(i);
                    string colname = desc.GetName();
                    int loc = colname.LastIndexOf('-');
                    if (loc == -1)
                    {
                        loc = colname.LastIndexOf('_');
                    }
                    if (loc != -1)
                    {
                        string propname = colname.Substring(0, loc);
                        string ssteps = colname.Substring(loc + 1);
                        int steps = Convert.ToInt32(ssteps);
                        steps += delta;
                        ssteps = Convert.ToString(steps);

                        // The original separator character is kept, so flow_12 with delta 5
                        // becomes flow_17.
                        colname = string.Format("{0}{1}{2}", propname, colname[loc], ssteps);

                        desc.SetName(colname);
                        // The new name is stored in the descriptors held by dbfFile; nothing
                        // reaches disk until the header is written below.
                        dbfFile.SetDescriptor(i, desc);
                    }
                }
                dbfFile.CloseDbfFile();

                // now write it back out
                dbfFile.OpenDbfFileForModify(_filename);
                dbfFile.WriteHeader();
                dbfFile.CloseDbfFile();

                return true;
            }
            catch (Exception e)
            {
                string msg = string.Format("Unable to parse dbf file: \n{0}", e.Message);
                _errorMsg = msg;
            }
            return false;
        }

    }
}
