/*
 * Writes a hexagon grid out as the three files of an ESRI shapefile, then holds the containers for
 * spatial data time-step series and for stream networks. ShapeFile writes the polygon geometry to
 * .shp, builds the .shx index from that writer, and then writes a .dbf attribute table. The scores
 * in that table come from a float array, a HexMap, a binary file of doubles, or every map of a
 * HexMapSeries. SpatialDataSeries keeps time-step objects keyed by step number, and HexMapSeries
 * adds score checks and range queries over its maps. StreamJunctionData, StreamJunctions and
 * StreamNode load or hold junction locations, segment connectivity and per-reach properties, and
 * the loaders read dBASE tables either through IODbfFile or through OLE DB.
 */
using System;
using System.Data;
using System.Xml;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Drawing;

namespace HexSimDomain
{
    /// <summary>
    /// Create shapefiles (shp, shx, dbf) from hexagon grid
    /// </summary>
    public class ShapeFile
    {
        /// <summary>
        /// Widths for the dBASE numeric fields written below. Score is N(14,6): 14 characters in
        /// all with 6 after the decimal point, which leaves 7 for the sign and integer digits.
        /// Hex_ID is N(7,0), so ids up to 9,999,999 fit.
        /// </summary>
        private const int HEXSIM_SHP_FLTWIDTH = 14;
        private const int HEXSIM_SHP_DECWIDTH = 6;
        private const int HEXSIM_SHP_INTWIDTH = 7;


        /// <summary>
        /// _grid supplies the hex count, the hex sizes and the map origin (West, North) used for
        /// every vertex and every record.
        /// </summary>
        private GridGeometry _grid;
        private float[] _data;
        /// <summary>
        /// Only the third constructor sets _output, and the Write overloads that take no output
        /// path rely on it.
        /// </summary>
        private string _output;
        /// <summary>
        /// The step numbers in this list name the Step_ columns of the table written from a binary
        /// input file. Its count also sets how many doubles are read per hex.
        /// </summary>
        private List<int> _timeSeries;
        /// <summary>
        /// Both offsets are added to the grid origin when vertices are placed. They stay 0 unless
        /// the second constructor sets them.
        /// </summary>
        double _northOffset, _westOffset;


        public ShapeFile(GridGeometry grid)
        {
            _grid = grid;
            _data = null;
            _timeSeries = new List<int>();
        }

        public ShapeFile(GridGeometry grid, double northOffset, double westOffset)
        {
            _grid = grid;
            _northOffset = northOffset;
            _westOffset = westOffset;
            _data = null;
            _timeSeries = new List<int>();
        }

        public ShapeFile(GridGeometry grid, string output, float[] data)
        {
            _grid = grid;
            _output = output;
            _data = data;
            _timeSeries = new List<int>();
        }

        /// <summary>
        /// Get or set the grid geometry for the shape file
        /// </summary>
        public GridGeometry Grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        /// <summary>
        /// Write a shape file containing spatial data
        /// </summary>
        /// <param name="output">output file path</param>
        /// <param name="scores">score table</param>
        /// <returns></returns>
        public MethodResult Write(string output, float[] scores)
        {
            // The shape files are written first and the table second. Both always run, and
            // result.AND folds the table result into the shape result.
            MethodResult result = WriteShapeData(output);
            result.AND(WriteScoresData(output, scores));
            return result;
        }

        public bool Write(float[] scores)
        {
            // The bool overloads cast each MethodResult to bool and join them with &&. If the
            // shape files fail, the dbf is never written, and any message text is dropped.
            bool flag = (bool)WriteShapeData(_output);
            flag = flag && (bool)WriteScoresData(_output, scores);
            return flag;
        }

        public bool Write(HexMap hexmap)
        {
            bool flag = (bool)WriteShapeData(_output);
            flag = flag && WriteScoresData(_output, hexmap);
            return flag;
        }

        public bool Write(string output, HexMapSeries series)
        {
            bool flag = (bool)WriteShapeData(output);
            flag = flag && WriteSeriesScores(output, series);
            return flag;
        }

        /// <summary>
        /// Here path is the binary score file read by WriteScoresData(string, string), while all
        /// three output files go to _output.
        /// </summary>
        public bool Write(string path)
        {
            bool flag = (bool)WriteShapeData(_output);
            flag = flag && WriteScoresData(_output, path);
            return flag;
        }


        #region private methods

        /// <summary>
        /// Get the name of the shape (shx) index file
        /// </summary>
        /// <param name="pathname">the shape file path</param>
        /// <returns>the index file shx path</returns>
        private string GetShxPathname(string pathname)
        {
            return SetPathnameExtension(pathname, "shx");
        }

        /// <summary>
        /// Get the name of the shape (dbf) data file
        /// </summary>
        /// <param name="pathname">the shape file path</param>
        /// <returns>the data file dbf path</returns>
        private string GetDbfPathname(string pathname)
        {
            return SetPathnameExtension(pathname, "dbf");
        }

        /// <summary>
        /// Writes the .shp at pathname and then the .shx beside it. It returns at once only when a
        /// file cannot be opened. Later write errors are collected in error_log and reported at
        /// Error level, and the remaining steps still run so both writers get closed.
        /// </summary>
        private MethodResult WriteShapeData(string pathname)
        {
            StringBuilder error_log = new StringBuilder();

            IOShpFile shp = new IOShpFile();
            if (!shp.OpenShpFile(pathname))
            {
                return new MethodResult(false, "Shape file open failed");
            }

            // write shape file header data
            bool flag = shp.WriteHeader();
            if (!flag) { error_log.Append("Error writing header\n"); }

            // write the hexagon vertices
            flag = true;
            // Hex ids run from 1 to HexCount. Because flag is part of the loop condition, the loop
            // stops at the first hexagon that fails to write, and later hexagons are left out of
            // the file.
            for (uint hex_id = 1; flag && hex_id <= _grid.HexCount; hex_id++)
            {
                List<KeyValuePair<double, double>> pts = GetHexagonVertices(hex_id);
                flag = flag && shp.WriteHexagon(pts);
            }
            if (!flag) { error_log.Append("Error writing hexagons\n"); }

            // write shape data file header
            flag = shp.WriteHeader();
            // The header is written a second time after the body. In the shapefile format the main
            // header carries the file length and bounding box, which can only be final once every
            // record exists.
            if (!flag) { error_log.Append("Error writing header\n"); }

            // The shp writer is closed before IOShxFile is built from it. shx.WriteIndex takes no
            // data of its own, so the index comes from the shp writer, and the shx must follow a
            // complete shp.
            shp.CloseShpFile();

            // shape index (shx) file

            IOShxFile shx = new IOShxFile(shp);
            if (!shx.OpenShxFile(GetShxPathname(pathname)))
            {
                return new MethodResult(false, "Shx file open failed");
            }

            // Follows the same header, body, header pattern as the shp file.
            flag = shx.WriteHeader();
            if (!flag) { error_log.Append("Error writing shx header\n"); }
            flag = shx.WriteIndex();
            if (!flag) { error_log.Append("Error writing shx index\n"); }
            flag = shx.WriteHeader();
            if (!flag) { error_log.Append("Error writing shx header\n"); }

            shx.CloseShxFile();

            MethodResult result = new MethodResult(true);
            if (error_log.Length > 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error, error_log.ToString());
            }

            return result;
        }


        /// <summary>
        /// Write the scores data to a Dbf table
        /// </summary>
        /// <param name="pathname">output file path</param>
        /// <param name="scores">score table</param>
        /// <returns></returns>

        private MethodResult WriteScoresData(string pathname, float[] scores)
        {
            // scores is indexed by hex id, so it needs at least HexCount + 1 entries and index 0
            // is never read. For example, with HexCount 3, scores[1] to scores[3] become the Score
            // values of records 1 to 3.
            StringBuilder error_log = new StringBuilder();

            IODbfFile dbf = new IODbfFile();
            // "Hex_ID N(7,0); "Score" N(14,6);
            dbf.AddNFieldDesc("Hex_ID", HEXSIM_SHP_INTWIDTH, 0);
            // The order of the field descriptors sets the field indices: Hex_ID is field 0 and
            // Score is field 1, as SetFieldData uses below.
            dbf.AddNFieldDesc("Score", HEXSIM_SHP_FLTWIDTH, HEXSIM_SHP_DECWIDTH);

            // The second argument is true here, where the table is written. The junction loaders
            // pass false and then read the table.
            if (!dbf.OpenDbfFile(GetDbfPathname(pathname), true))
            {
                return new MethodResult(false, "Error opening dbf file");
            }

            bool flag = dbf.WriteHeader();
            if (!flag) { error_log.Append("Error writing dbf header\n"); }

            // write the data file records
            flag = true;
            // Unlike the shape loop, this loop visits every hex. After a failed record, && skips
            // WriteCurrentRecord for all remaining hexes, so the records end at the first failure.
            for (int hex_id = 1; hex_id <= _grid.HexCount; hex_id++)
            {
                dbf.SetFieldData(0, hex_id);
                dbf.SetFieldData(1, (double)scores[hex_id]);

                flag = flag && dbf.WriteCurrentRecord();
            }
            if (!flag) { error_log.Append("Error writing dbf records\n"); }

            // The dbf header is rewritten after the records because a dBASE header holds the
            // record count.
            flag = dbf.WriteHeader();
            if (!flag) { error_log.Append("Error writing dbf header\n"); }

            dbf.CloseDbfFile();

            MethodResult result = new MethodResult(true);
            if (error_log.Length > 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error, error_log.ToString());
            }

            return result;
        }

        /// <summary>
        /// Write the shape scores data (dbf) file
        /// </summary>
        /// <param name="pathname">output pathname</param>
        /// <param name="hexmap">score map</param>
        /// <returns></returns>
        private bool WriteScoresData(string pathname, HexMap hexmap)
        {
            IODbfFile dbf = new IODbfFile();
            // "Hex_ID" N(7,0); "Score" N(14,6);
            dbf.AddNFieldDesc("Hex_ID", HEXSIM_SHP_INTWIDTH, 0);
            dbf.AddNFieldDesc("Score", HEXSIM_SHP_FLTWIDTH, HEXSIM_SHP_DECWIDTH);
            if (!dbf.OpenDbfFile(GetDbfPathname(pathname), true))
            {
                return false;
            }

            // The array is one longer than HexCount so that its index equals the hex id. The
            // scores are filled from the history's source file using the grid's column count, not
            // from values already held by the map.
            float[] scores = new float[_grid.HexCount + 1];
            HexMapScoreData history = new HexMapScoreData(hexmap.History.SourceFile);
            history.FillScores2(scores, (int)_grid.HexColumns);

            bool flag = dbf.WriteHeader();

            // flag is in the loop condition here, so writing stops at the first failed record. The
            // closing header write below is then skipped by &&.
            for (int hex_id = 1; flag && hex_id <= _grid.HexCount; hex_id++)
            {
                dbf.SetFieldData(0, hex_id);
                dbf.SetFieldData(1, (double)scores[hex_id]);
                flag = flag && dbf.WriteCurrentRecord();
            }

            // The closing header is written only if every record succeeded, but the file is closed
            // in either case.
            flag = flag && dbf.WriteHeader();

            dbf.CloseDbfFile();

            return flag;
        }

        /// <summary>
        /// Write the scores data against a time series
        /// </summary>
        /// <param name="pathname">output file path</param>
        /// <param name="input">input file path</param>
        /// <returns></returns>
        private bool WriteScoresData(string pathname, string input)
        {
            IODbfFile dbf = new IODbfFile();
            // "Hex_ID "N(7,0); "Step_<N> N(14,6);

            dbf.AddNFieldDesc("Hex_ID", HEXSIM_SHP_INTWIDTH, 0);

            // Adds one Step_<n> column for each entry of _timeSeries. For example, steps 1 and 5
            // give the columns Hex_ID, Step_1 and Step_5, and an empty list gives Hex_ID alone.
            foreach (int step in _timeSeries)
            {
                dbf.AddNFieldDesc("Step_" + step, HEXSIM_SHP_FLTWIDTH, HEXSIM_SHP_DECWIDTH);
            }

            if (!dbf.OpenDbfFile(GetDbfPathname(pathname), true))
            {
                return false;
            }

            // The input is a flat run of doubles in hex-major order: for each hex from 1 to
            // HexCount there is one double per entry of _timeSeries. For example, 3 hexes with 2
            // steps need 6 doubles, and the first two belong to hex 1. A shorter file makes
            // ReadDouble throw EndOfStreamException.
            FileStream file = new FileStream(input, FileMode.Open);
            BinaryReader reader = new BinaryReader(file);

            bool flag = dbf.WriteHeader();

            double value;

            for (uint hex_id = 1; flag && (hex_id <= _grid.HexCount); hex_id++)
            {
                dbf.SetFieldData(0, (int)hex_id);

                // step is 1-based, so it doubles as the field index, with field 0 being Hex_ID.
                // The column names come from the values in _timeSeries, but the read position
                // depends only on their count.
                for (uint step = 1; step <= _timeSeries.Count; step++)
                {
                    value = reader.ReadDouble();
                    dbf.SetFieldData(((int)step), value);
                }
                flag = flag && dbf.WriteCurrentRecord();
            }

            flag = flag && dbf.WriteHeader();

            dbf.CloseDbfFile();

            reader.Close();
            file.Close();

            return flag;
        }

        /// <summary>
        /// Loads every map of the series into memory through HexMapIO before writing any record.
        /// Column names follow series.TimeSteps, while values are taken by position from
        /// TimeSequence.Values, so the pairing relies on the two listing steps in the same order.
        /// </summary>
        private bool WriteSeriesScores(string pathname, HexMapSeries series)
        {
            IODbfFile dbf = new IODbfFile();
            dbf.AddNFieldDesc("Hex_ID", HEXSIM_SHP_INTWIDTH, 0);

            foreach (uint step in series.TimeSteps)
            {
                dbf.AddNFieldDesc("Step_" + step, HEXSIM_SHP_FLTWIDTH, HEXSIM_SHP_DECWIDTH);
            }

            if (!dbf.OpenDbfFile(GetDbfPathname(pathname), true))
            {
                return false;
            }

            bool flag = dbf.WriteHeader();

            HexMapIO mapio = new HexMapIO(_grid);
            List<float[]> seriesScores = new List<float[]>();
            foreach (HexMap map in series.TimeSequence.Values)
            {
                float[] scores = mapio.LoadHexMap(map);
                seriesScores.Add(scores);
            }
            for (uint hexid = 1; flag && (hexid <= _grid.HexCount); hexid++)
            {
                dbf.SetFieldData(0, (int)hexid);

                for (int step = 1; step <= series.TimeSequence.Count; step++)
                {
                    // seriesScores[step-1] holds the map for column step, and hexid indexes into
                    // it, so each loaded array needs at least HexCount + 1 entries.
                    double value = seriesScores[step-1][hexid];
                    dbf.SetFieldData(step, value);
                }
                flag = flag && dbf.WriteCurrentRecord();
            }

            flag = flag && dbf.WriteHeader();

            dbf.CloseDbfFile();

            return flag;
        }


        /// <summary>
        /// Any existing extension is dropped and replaced; for example, "dir/map.shp" with "dbf"
        /// becomes "dir/map.dbf". A pathname with no directory part gives a bare file name.
        /// </summary>
        private string SetPathnameExtension(string pathname, string ext)
        {
            return Path.Combine(Path.GetDirectoryName(pathname),
                                string.Format("{0}.{1}",
                                Path.GetFileNameWithoutExtension(pathname),
                                ext));
        }

        /// <summary>
        /// Converts points from grid-relative offsets, with x to the right and y downward, into map
        /// coordinates. For example, with West 100, North 500 and zero offsets, (4, 2) becomes
        /// (104, 498).
        /// </summary>
        private List<KeyValuePair<double, double>> TransformXOrigin(List<KeyValuePair<double, double>> pts)
        {
            List<KeyValuePair<double, double>> new_pts = new List<KeyValuePair<double, double>>();

            for (int i = 0; i < pts.Count; i++)
            {
                double x = _grid.West + _westOffset + pts[i].Key;
                double y = _grid.North + _northOffset - pts[i].Value;
                new_pts.Add(new KeyValuePair<double, double>(x, y));
            }

            return new_pts;
        }

        /// <summary>
        /// Builds the closed ring of one pointy-topped hexagon. Rows lie hexside (1.5 × HexEdge)
        /// apart, and odd rows are shifted right by half a hex width so that they nest between the
        /// hexes of even rows.
        /// </summary>
        private List<KeyValuePair<double, double>> GetHexagonVertices(uint hex_id)
        {
            List<KeyValuePair<double, double>> pts = new List<KeyValuePair<double, double>>();

            double hexhalfw = _grid.HexWidth / 2.0;
            double hexhalfe = _grid.HexEdge / 2.0;
            double hexside = _grid.HexEdge + hexhalfe;

            Point cr = _grid.GetColumnRow(hex_id);

            // Point.Y is the row. Row 0 and the other even rows start at the grid's west edge, and
            // odd rows start half a width further east.
            double xorg = (cr.Y % 2 == 1) ? (_grid.HexWidth / 2.0) : 0.0;

            double x0 = _grid.West + _westOffset + (cr.X * _grid.HexWidth) + xorg;
            // (x0, y0) is the upper-left corner, half an edge below the top of its row. For
            // example, with HexWidth 10 and HexEdge 6, halfw is 5, halfe is 3 and hexside is 9.
            // Column 2 of row 1 then gives x0 = West + 25 and y0 = North − 12 with zero offsets.
            double y0 = _grid.North + _northOffset - ((cr.Y * hexside) + hexhalfe);

            // The vertices run upper-left, top apex, upper-right, lower-right, bottom apex,
            // lower-left, then upper-left again. With y growing north this is clockwise, the
            // orientation the shapefile format uses for outer rings, and the repeated first point
            // closes the ring. Continuing the example, the points relative to West and North are
            // (25,−12), (30,−9), (35,−12), (35,−18), (30,−21), (25,−18) and (25,−12).
            pts.Add(new KeyValuePair<double, double>(x0, y0));
            pts.Add(new KeyValuePair<double, double>(pts[0].Key + hexhalfw, pts[0].Value + hexhalfe));
            pts.Add(new KeyValuePair<double, double>(pts[0].Key + _grid.HexWidth, pts[0].Value));
            pts.Add(new KeyValuePair<double, double>(pts[2].Key, pts[0].Value - _grid.HexEdge));
            pts.Add(new KeyValuePair<double, double>(pts[1].Key, pts[0].Value - (_grid.HexEdge + hexhalfe)));
            pts.Add(new KeyValuePair<double, double>(pts[0].Key, pts[3].Value));
            pts.Add(new KeyValuePair<double, double>(pts[0].Key, pts[0].Value));

            return pts;
        }

        #endregion

    }

    /// <summary>
    /// A named sequence of spatial data time steps
    /// </summary>
    /// <typeparam name="T">time step type</typeparam>
    public abstract class SpatialDataSeries<T> : ISpatialDataSeries
        where T : SpatialDataTimeStep, new()
    {
        protected string _name;
        protected SeriesType _datatype;
        protected TimeStepMap<T> _sequence;     // time step sequence
        /// <summary>
        /// _wsm is handed to every time step that LocateTimeStep creates, so SDMgr should be set
        /// before steps are created.
        /// </summary>
        protected WorkspaceManager _wsm;

        public SpatialDataSeries()
        {
            _sequence = new TimeStepMap<T>();
        }

        public uint LastTimeStep
        {
            get
            {
                // Returns 0 for an empty series. Otherwise it returns the key at the last position
                // of Keys, which is the largest step when the map keeps its keys sorted.
                uint last = 0;
                if (_sequence.Count > 0)
                {
                    last = _sequence.Keys[_sequence.Count - 1];
                }
                return last;

            }
        }

        public bool Empty
        {
            get { return (_sequence.Count == 0); }
        }

        /// <summary>
        /// Access to the workspace
        /// </summary>
        public WorkspaceManager SDMgr
        {
            get { return _wsm; }
            set { _wsm = value; }
        }

        /// <summary>
        /// series name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public IList<uint> TimeSteps
        {
            get { return _sequence.Keys; }
        }

        /// <summary>
        /// series data type
        /// </summary>
        public SeriesType DataType
        {
            get { return _datatype; }
        }

        public TimeStepMap<T> TimeSequence
        {
            get { return _sequence; }
        }

        /// <summary>
        /// Check if a given time step already exists
        /// </summary>
        /// <param name="step">time step</param>
        /// <returns>true if time step exists, else false</returns>
        public bool HasTimeStep(uint step)
        {
            return _sequence.ContainsKey(step);
        }

        /// <summary>
        /// If the time step exists, return it. Otherwise, the true flag invokes creation of the time step. False yields null.
        /// </summary>
        /// <param name="step">a time step</param>
        /// <param name="create">flag to create an instance of time step</param>
        /// <returns>time step</returns>
        public virtual T LocateTimeStep(uint step, bool create)
        {
            // A newly created step is stored before it is returned, so a second call with the same
            // step yields the same object.
            if (!_sequence.ContainsKey(step))
            {
                if (create)
                {
                    _sequence[step] = NewTimeStep(step, SDMgr);
                }
                else
                {
                    return null;
                }
            }

            return _sequence[step];
        }

        public T LocateTimeStep(uint step)
        {
            return LocateTimeStep(step, false);
        }

        public virtual bool RemoveTimeStep(uint step)
        {
            // Returns false and changes nothing when the step is absent.
            if (!_sequence.ContainsKey(step))
            {
                return false;
            }

            _sequence.Remove(step);

            return true;
        }

        public bool ResetTimeStep(uint old, uint fresh)
        {
            // Renumbers a step by moving its object from old to fresh and stamping its TimeStep.
            // It fails if old is missing or fresh is taken, and the fresh check also makes old ==
            // fresh fail. For example, resetting 3 to 5 leaves no entry at 3 and the object at 5
            // with TimeStep 5.
            if (!_sequence.ContainsKey(old))
            {
                return false;
            }

            if (_sequence.ContainsKey(fresh))
            {
                return false;
            }

            _sequence[fresh] = _sequence[old];
            T item = _sequence[fresh];
            item.TimeStep = fresh;
            _sequence.Remove(old);

            return true;
        }

        public void AddExistingTimeStep(T item, uint step)
        {
            // The indexer assignment replaces any object already stored at this step without
            // notice.
            _sequence[step] = item;
            item.TimeStep = step;
        }

        public virtual T CopyTimeStep(T item, uint step)
        {
            // Copy's result is cast through object to T, and the copy is stored under the new
            // step. The original object stays where it was.
            T copy = (T)(object)item.Copy();
            AddExistingTimeStep(copy, step);
            return copy;
        }

        public MethodResult ValidData()
        {
            // Time step 1 must exist. After that, the first step whose own check fails decides the
            // result; if none fails, the last step's result is returned. Because step 1 exists,
            // the loop runs at least once and result is never null.
            if (!HasTimeStep(1))
            {
                string s1 = "\nTime step 1 missing for " + Name;
                return new MethodResult(false, s1);
            }

            MethodResult result = null;
            foreach (T item in _sequence.Values)
            {
                result = item.ValidData();
                if (!result.Status)
                {
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// This method writes the data series time sequence to the data source
        /// </summary>
        /// <param name="xmlw"></param>
        public void XMLOutput(XmlTextWriter xmlw, string sequence, Scenario scenario)
        {
            xmlw.WriteStartElement("spatialDataSeries");
            xmlw.WriteElementString("name", Name);
            xmlw.WriteElementString("datatype", DataType.ToString());
            xmlw.WriteElementString("timeSeries", sequence);

            // When scenario is null, the ignoredTimeSteps and cycleLength elements are left out.
            // Otherwise the series type passed to the scenario is HexMap for a HexMapSeries and
            // Barrier for any other subclass.
            if (scenario != null)
            {
                SeriesType type = (this is HexMapSeries) ? SeriesType.HexMap : SeriesType.Barrier;

                xmlw.WriteElementString("ignoredTimeSteps", scenario.GetIgnoredStepsAsString(Name, type));
                xmlw.WriteElementString("cycleLength", scenario.GetCycleLength(Name, type).ToString());
            }

            xmlw.WriteEndElement();
        }

        public void DumpState()
        {
            Console.WriteLine("{0} DumpState", _datatype);
            Console.WriteLine("Name \"{0}\"", Name);

            foreach (KeyValuePair<uint, T> kvp in _sequence)
            {
                Console.WriteLine("[Key \"{0}\"]", kvp.Key);
                T map = kvp.Value;
                map.DumpState();
            }
        }

        /// <summary>
        /// Subclasses build an empty step here. It is called only from LocateTimeStep when create
        /// is true.
        /// </summary>
        protected abstract T NewTimeStep(uint step, WorkspaceManager mgr);
    }

    /// <summary>
    /// A HexMapSeries is a sequence of HexMaps, one per time step.
    /// </summary>
    public class HexMapSeries : SpatialDataSeries<HexMap>
    {
        /// <summary>
        /// HexMapSeries Constructor; sets _datatype to HexMap.
        /// </summary>
        public HexMapSeries()
        {
            _datatype = SeriesType.HexMap;
        }

        public MethodResult AllSpatialValuesArePositive
        {
            get
            {
                // A fresh result is built on each read. A score of zero passes, and only a
                // MinScore below 0 fails. Each failing step appends its own line, for example
                // "Spatial Data Series "Rain": Step 4 has negative values."
                MethodResult result = new MethodResult(true);
                string positiveError = "\nSpatial Data Series \"{0}\": Step {1} has negative values.";
                foreach (HexMap hm in _sequence.Values)
                {
                    if (hm.MinScore < 0.0F)
                    {
                        result.Status = false;
                        result.Text += string.Format(positiveError, Name, hm.TimeStep);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Replace score ranges for given range 
        /// </summary>
        /// <param name="step">time step</param>
        /// <param name="replacementTable">from/to score range values</param>
        /// <returns>a MethodResult</returns>
        public MethodResult ReplaceScoreRanges(uint step, DataTable replacementTable)
        {
            // This method, ScaleScoreRange and MovingWindowSmoothing each forward to the HexMap
            // stored at the given step and return its result. Unlike GetTimeStepDerivation, they
            // do not check first that the step exists.
            MethodResult result = TimeSequence[step].ReplaceScoreRanges(replacementTable);
            return result;
        }

        /// <summary>
        /// Make range scaleable
        /// </summary>
        /// <param name="stepNum">the time step number</param>
        /// <param name="newMin">new range minimum</param>
        /// <param name="newMax">new range maximum</param>
        /// <returns>a method result object</returns>
        public MethodResult ScaleScoreRange(uint stepNum, float newMin, float newMax)
        {
            MethodResult result = TimeSequence[stepNum].ScaleScoreRange(newMin, newMax);
            return result;
        }

        /// <summary>
        /// Apply moving window smooting to all habitats in the given map
        /// </summary>
        /// <param name="stepNum">time step number</param>
        /// <param name="radiusInHexagons">window radius in hexagons</param>
        /// <param name="method">set above or below threshold</param>
        /// <param name="threshold">score threshold</param>
        /// <param name="iterations">smoothing frequency</param>
        /// <returns>a method result object</returns>
        public MethodResult MovingWindowSmoothing(uint stepNum, int radiusInHexagons, HexMap.MovingWindowMethod method, float threshold, int iterations)
        {
            MethodResult result = TimeSequence[stepNum].MovingWindowSmoothing(radiusInHexagons, method, threshold, iterations);
            return result;
        }

        public PixelCategories GetTimeStepDerivation(uint step)
        {
            // Returns the habitat categories recorded in the step's history, and throws
            // HexSimException when the step is absent.
            if (_sequence.ContainsKey(step))
            {
                return _sequence[step].History.Habitats;
            }

            string err = "No data for GetTimeStepDerivation()";
            throw new HexSimException(err);
        }

        /// <summary>
        /// Determine the maximum and minimum score values found across the entire series
        /// </summary>
        public void DetermineMinMaxRange(out float minimum, out float maximum)
        {
            // The limits start inverted, so an empty series returns minimum float.MaxValue and
            // maximum float.MinValue. A map with MaxScore below MinScore resets both to these
            // values and ends the scan. For example, maps with ranges [0,5] and [-2,3] give
            // minimum −2 and maximum 5. Callers can detect the no-range case by minimum > maximum.
            maximum = float.MinValue;
            minimum = float.MaxValue;

            foreach (HexMap map in _sequence.Values)
            {
                if (map.MaxScore < map.MinScore)
                {
                    maximum = float.MinValue;
                    minimum = float.MaxValue;
                    return;
                }

                if (map.MaxScore > maximum)
                {
                    maximum = map.MaxScore;
                }
                if (map.MinScore < minimum)
                {
                    minimum = map.MinScore;
                }
            }
        }

        protected override HexMap NewTimeStep(uint step, WorkspaceManager mgr)
        {
            // The step's path is derived from the series Name, so Name should be set before steps
            // are created.
            HexMap hexMap = new HexMap(step, mgr);
            hexMap.AssignTimeStepPath(Name, step);
            return hexMap;
        }
    }


    /// <summary>
    /// Collection of stream junction locations and types
    /// </summary>
    public class StreamJunctionData
    {
        public enum JunctionType { source = 0, confluence = 1 }

        /// <summary>
        /// Both dictionaries are keyed by junction id. Each loaded record adds to both, so they
        /// hold the same keys.
        /// </summary>
        private Dictionary<uint, PointF> _locations;
        private Dictionary<uint, JunctionType> _types;

        public StreamJunctionData()
        {
            _locations = new Dictionary<uint, PointF>();
            _types = new Dictionary<uint, JunctionType>();
        }


        /// <summary>
        /// Load the junction locations and types from a stream junction file
        /// </summary>
        /// <param name="nodeFile">junction file pathname</param>
        /// <param name="idColumn">junction id column</param>
        /// <param name="xColumn">x coordinate column</param>
        /// <param name="yColumn">y coordinate column</param>
        /// <returns>a method result object</returns>
        public MethodResult Create2(string nodeFile, string idColumn, string xColumn, string yColumn)
        {
            // Reads the junction table with IODbfFile, taking records from index 0 until
            // ReadRecord returns false. Any exception, such as a bad number, a missing column or a
            // duplicate id rejected by Dictionary.Add, returns failure with no message, and the
            // junctions added before the error stay loaded.
            try
            {
                // step 1: index the data columns
                IODbfFile nodes = new IODbfFile();
                nodes.OpenDbfFile(nodeFile, false);
                nodes.ReadHeader();

                SortedList<string, int> hdrs = new SortedList<string, int>();
                for (int i = 0; i < nodes.GetDescriptorCount(); i++)
                {
                    hdrs.Add(nodes.GetDescriptor(i).GetName(), i);
                }

                int j = 0;
                while (nodes.ReadRecord(j++))
                {
                    List<string> tmp = new List<string>();
                    for (int i = 0; i < nodes.GetColumns(); i++)
                    {
                        string str = nodes.GetColumn(i);
                        tmp.Add(str);
                    }

                    uint id = (uint)nodes.GetInt(idColumn);
                    // The coordinates are parsed with the invariant culture, so the decimal
                    // separator is '.' whatever the machine's locale.
                    float x = float.Parse(nodes.GetString(xColumn), System.Globalization.CultureInfo.InvariantCulture);
                    float y = float.Parse(nodes.GetString(yColumn), System.Globalization.CultureInfo.InvariantCulture);
                    // The junction type is read by position from the fourth column, not by name.
                    // Only the exact text "source" gives a source junction, and any other value
                    // gives a confluence.
                    string ntype = nodes.GetColumn(3);

                    _locations.Add(id, new PointF(x, y));
                    _types.Add(id, (ntype.Equals("source")) ? JunctionType.source : JunctionType.confluence);
                }

                nodes.CloseDbfFile();
            }
            catch (Exception )
            {
                return new MethodResult(false);
            }

            return new MethodResult(true);
        }

        public MethodResult Create(string nodeFile, string idColumn, string xColumn, string yColumn)
        {
            // Reads the same kind of table through the Jet OLE DB dBASE IV provider. The data
            // source is the file's folder, and the table name is the file name returned by
            // Interop.GetShortFileName.
            string cstr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=dBASE IV;",
                                        Path.GetDirectoryName(nodeFile));
            string cmdstr = "SELECT * FROM [" + Interop.GetShortFileName(nodeFile) + "]";

            System.Data.OleDb.OleDbConnection con = null;
            System.Data.OleDb.OleDbCommand cmd = null;
            try
            {
                con = new System.Data.OleDb.OleDbConnection(cstr);
                cmd = new System.Data.OleDb.OleDbCommand(cmdstr, con);

                con.Open();

                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                DataTable table = dr.GetSchemaTable();

                Dictionary<string, int> hdrs = new Dictionary<string, int>();
                // Each schema-table row describes one column, with ColumnName in field 0 and
                // ColumnOrdinal in field 1. This gives a map from name to ordinal, and a requested
                // column missing from it throws inside the try.
                foreach (DataRow row in table.Rows)
                {
                    string name = row[0].ToString();
                    int col = (int)row[1];
                    hdrs.Add(name, col);
                }

                while (dr.Read())
                {
                    uint id = uint.Parse(dr[hdrs[idColumn]].ToString());
                    // Here float.Parse uses the current culture, unlike Create2.
                    float x = float.Parse(dr[hdrs[xColumn]].ToString());
                    float y = float.Parse(dr[hdrs[yColumn]].ToString());
                    string ntype = dr[3].ToString();

                    _locations.Add(id, new PointF(x, y));
                    _types.Add(id, (ntype.Equals("source")) ? JunctionType.source : JunctionType.confluence);
                }

                dr.Close();
                con.Close();
            }
            catch (Exception ex)
            {
                return new MethodResult(false, string.Format("Error creating stream junction data {0}", ex.Message));
            }
            finally
            {
                // The command and connection are disposed on both the success and the failure
                // paths.
                if (cmd != null) { cmd.Dispose(); }
                if (con != null) { con.Dispose(); }
            }

            return new MethodResult(true);
        }

        /// <summary>
        /// Get the node's map location
        /// </summary>
        /// <param name="nodeId">junction id</param>
        /// <returns>the junction XY location</returns>
        public PointF GetLocation(uint nodeId)
        {
            // An unknown id throws KeyNotFoundException, and GetJunctionType behaves the same way.
            return _locations[nodeId];
        }

        /// <summary>
        /// Find the node at the given location
        /// </summary>
        /// <param name="location">XY location</param>
        /// <returns>junction id</returns>
        public uint GetNode(PointF location)
        {
            // Does a linear search with exact PointF equality and no tolerance, so a location that
            // differs by 0.0001 from a stored one is not found and the method throws.
            foreach (uint n in _locations.Keys)
            {
                if (_locations[n].Equals(location))
                {
                    return n;
                }
            }

            throw new Exception("Node not found.");
        }


        public JunctionType GetJunctionType(uint nodeId)
        {
            return _types[nodeId];
        }

    }//class


    /// <summary>
    /// Represents a table of stream surface layer hierarchy relationships
    /// </summary>
    public class StreamJunctions
    {
        /// <summary>
        /// Maps keyed by node id: _inSegments lists the segments ending at a node, and _outSegments
        /// lists those starting there. _segIn and _segOut map a segment id to its from node and to
        /// node. The loaders fill _nodeOut with the same entries as _outSegments.
        /// </summary>
        private Dictionary<uint, List<uint>> _inSegments;
        private Dictionary<uint, List<uint>> _outSegments;

        private Dictionary<uint, uint> _segIn;
        private Dictionary<uint, uint> _segOut;
        private Dictionary<uint, List<uint>> _nodeOut;

        public StreamJunctions()
        {
            _inSegments = new Dictionary<uint, List<uint>>();
            _outSegments = new Dictionary<uint, List<uint>>();

            _segIn = new Dictionary<uint, uint>();
            _segOut = new Dictionary<uint, uint>();
            _nodeOut = new Dictionary<uint, List<uint>>();
        }

        public MethodResult Create2(string junctionsFile, string ridColumn, string fromColumn, string toColumn)
        {
            // Each record gives a segment id with its from node and to node. For example, segment
            // 7 from node 2 to node 4 appears in GetInSegments(4), in GetOutSegments(2) and in
            // GetNodeOut(2). A repeated segment id makes _segIn.Add throw, which returns failure
            // and keeps the entries added before it.
            try
            {
                // step 1: index the data columns
                IODbfFile segs = new IODbfFile();
                segs.OpenDbfFile(junctionsFile, false);
                segs.ReadHeader();

                SortedList<string, int> hdrs = new SortedList<string, int>();
                for (int i = 0; i < segs.GetDescriptorCount(); i++)
                {
                    hdrs.Add(segs.GetDescriptor(i).GetName(), i);
                }

                int j = 0;
                while (segs.ReadRecord(j++))
                {
                    List<string> tmp = new List<string>();
                    for (int i = 0; i < segs.GetColumns(); i++)
                    {
                        string str = segs.GetColumn(i);
                        tmp.Add(str);
                    }

                    // The values are parsed as unsigned text, so a blank, negative or non-numeric
                    // field throws and ends loading.
                    uint rid = uint.Parse(segs.GetString(ridColumn));
                    uint from = uint.Parse(segs.GetString(fromColumn));
                    uint to = uint.Parse(segs.GetString(toColumn));

                    AddInSegment(to, rid);
                    AddOutSegment(from, rid);
                    _segIn.Add(rid, from);
                    _segOut.Add(rid, to);

                    AddOutNode(from, rid);
                }

                segs.CloseDbfFile();
            }
            catch (Exception)
            {
                return new MethodResult(false);
            }

            return new MethodResult(true);
        }

        public MethodResult Create(string junctionsFile, string ridColumn, string fromColumn, string toColumn)
        {
            // Builds the same tables as Create2, but reads the file through the Jet OLE DB dBASE
            // IV provider and reports the exception text on failure.
            string cstr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=dBASE IV;",
                                        Path.GetDirectoryName(junctionsFile));
            string cmdstr = "SELECT * FROM [" + Interop.GetShortFileName(junctionsFile) + "]";

            System.Data.OleDb.OleDbConnection con = null;
            System.Data.OleDb.OleDbCommand cmd = null;
            try
            {
                con = new System.Data.OleDb.OleDbConnection(cstr);
                cmd = new System.Data.OleDb.OleDbCommand(cmdstr, con);

                con.Open();

                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
                DataTable table = dr.GetSchemaTable();

                Dictionary<string, int> hdrs = new Dictionary<string, int>();
                foreach (DataRow row in table.Rows)
                {
                    string name = row[0].ToString();
                    int col = (int)row[1];
                    hdrs.Add(name, col);
                }

                while (dr.Read())
                {
                    uint rid = uint.Parse(dr[hdrs[ridColumn]].ToString());
                    uint from = uint.Parse(dr[hdrs[fromColumn]].ToString());
                    uint to = uint.Parse(dr[hdrs[toColumn]].ToString());

                    AddInSegment(to, rid);
                    AddOutSegment(from, rid);
                    _segIn.Add(rid, from);
                    _segOut.Add(rid, to);

                    AddOutNode(from, rid);
                }

                dr.Close();
                con.Close();
            }
            catch (Exception ex)
            {
                return new MethodResult(false, string.Format("Error creating stream junctions {0}", ex.Message));
            }
            finally
            {
                if (cmd != null) { cmd.Dispose(); }
                if (con != null) { con.Dispose(); }
            }

            return new MethodResult(true);
        }


        public void AddInSegment(uint segmentId, uint inSegment)
        {
            // The loaders pass a node id as the first argument. A node's list is created on first
            // use, and duplicate entries are kept.
            if (!_inSegments.ContainsKey(segmentId))
            {
                _inSegments.Add(segmentId, new List<uint>());
            }
            _inSegments[segmentId].Add(inSegment);
        }

        public void AddOutSegment(uint segmentId, uint outSegment)
        {
            if (!_outSegments.ContainsKey(segmentId))
            {
                _outSegments.Add(segmentId, new List<uint>());
            }
            _outSegments[segmentId].Add(outSegment);
        }

        public void AddOutNode(uint node, uint segment)
        {
            if (!_nodeOut.ContainsKey(node))
            {
                _nodeOut.Add(node, new List<uint>());
            }
            _nodeOut[node].Add(segment);
        }

        /// <summary>
        /// Confluence connectivity information
        /// </summary>
        /// <param name="nodeId">junction id</param>
        /// <returns>list of in-segments from the junction</returns>
        public List<uint> GetInSegments(uint nodeId)
        {
            // Returns the stored list itself, so changes made by a caller alter the table. A node
            // with no entry gets a new empty list that is not stored.
            if (!_inSegments.ContainsKey(nodeId))
            {
                return new List<uint>();
            }
            return _inSegments[nodeId];
        }


        /// <summary>
        /// Source node connectivity information
        /// </summary>
        /// <param name="nodeId">junction id</param>
        /// <returns>list of out-segments from the junction</returns>
        public List<uint> GetOutSegments(uint nodeId)
        {
            if (!_outSegments.ContainsKey(nodeId))
            {
                return new List<uint>();
            }

            return _outSegments[nodeId];
        }

        public List<uint> GetNodeOut(uint node)
        {
            if (!_nodeOut.ContainsKey(node))
            {
                return new List<uint>();
            }
            return _nodeOut[node];
        }



    }//class



    /// <summary>
    /// A stream network node of information
    /// </summary>
    public class StreamNode
    {
        private uint _rid;

        private List<uint> _inNodes;
        private List<uint> _outNodes;

        private uint _inHexId;
        private uint _outHexId;

        private float _inX;
        private float _inY;
        private float _outX;
        private float _outY;

        /// <summary>
        /// Properties are keyed by name. AddProperty throws ArgumentException for a name already
        /// present, and GetProperty throws KeyNotFoundException for an unknown one.
        /// </summary>
        private Dictionary<string, float> _properties;

        private List<uint> _accessibleReaches;

        /// <summary>
        /// Initialize with defaut values
        /// </summary>
        public StreamNode()
        {
            _inNodes = new List<uint>();
            _outNodes = new List<uint>();
            _accessibleReaches = new List<uint>();

            _properties = new Dictionary<string, float>();
        }

        public uint RID
        {
            get { return _rid; }
            set { _rid = value; }
        }

        public List<uint> InNodes
        {
            // InNodes, OutNodes and AccessibleReaches return the node's own lists and have no
            // setters, so callers fill or edit them in place.
            get { return _inNodes; }
        }

        public List<uint> OutNodes
        {
            get { return _outNodes; }
        }

        public uint InHexId
        {
            get { return _inHexId; }
            set { _inHexId = value; }
        }

        public uint OutHexId
        {
            get { return _outHexId; }
            set { _outHexId = value; }
        }

        public float InX
        {
            get { return _inX; }
            set { _inX = value; }
        }

        public float InY
        {
            get { return _inY; }
            set { _inY = value; }
        }

        public float OutX
        {
            get { return _outX; }
            set { _outX = value; }
        }

        public float OutY
        {
            get { return _outY; }
            set { _outY = value; }
        }

        public void AddProperty(string name, float value)
        {
            _properties.Add(name, value);
        }

        public float GetProperty(string name)
        {
            return _properties[name];
        }

        public void ClearProperties()
        {
            _properties.Clear();
        }

        public List<string> PropertyNames
        {
            // Returns a copy of the property names, so changing it does not touch the node.
            get { return new List<string>(_properties.Keys); }
        }

        public List<uint> AccessibleReaches
        {
            get { return _accessibleReaches; }
        }

    }
}
