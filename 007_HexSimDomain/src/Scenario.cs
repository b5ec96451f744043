/*
 * Holds one simulation scenario: its population parameters, simulation parameters and event
 * sequence. It also keeps five reference-counted dictionaries that record which workspace spatial
 * series the scenario uses: hexmaps, barriers, stream networks, and persisted hexmap and
 * stream-property outputs. Load reads a scenario XML document, rebuilds the persisted references
 * from persist events, then hands the population, simulation, event and workspace parts to their
 * managers in that order. Save writes those parts back, followed by one spatialDataSeries element
 * per referenced series. Editing code keeps the dictionaries current through
 * UpdateSpatialReferences, which walks events and parameters by reflection, and the add and remove
 * methods raise Changed when a name appears or disappears.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;

// Have this class "implement" INamedComponent so I can access
// its Name in a consistent manner, if need be.
namespace HexSimDomain {
    public class Scenario : INamedComponent {
        /// <summary>
        /// Name of the XSD that SchemaValidate loads from the directory holding the executing
        /// assembly.
        /// </summary>
        public const string SCHEMA_FILENAME = "scenario.xsd";

        /// <summary>
        /// Referenced hexmap series, keyed by series name; each SpatialDataRecord carries a
        /// reference count, a cycle length and a list of ignored time steps.
        /// </summary>
        private Dictionary<string, SpatialDataRecord> _spatialData;
        /// <summary>
        /// Referenced barrier series, keyed by name, with the same record layout as the hexmap
        /// dictionary.
        /// </summary>
        private Dictionary<string, SpatialDataRecord> _barrierData;
        /// <summary>
        /// Referenced stream network series; unlike the other four dictionaries, Load does not
        /// clear this one.
        /// </summary>
        private Dictionary<string, SpatialDataRecord> _streamNetworkData;
        /// <summary>
        /// Names of hexmaps produced by persist-hexmap events; Save writes them with a fixed time
        /// series of "1" and no ignored steps.
        /// </summary>
        private Dictionary<string, SpatialDataRecord> _persistantData;
        /// <summary>
        /// Names of stream properties produced by persist-stream-property events, saved the same
        /// fixed way as persisted hexmaps.
        /// </summary>
        private Dictionary<string, SpatialDataRecord> _persistantStreamData;

        private string _name;
        private SimParameters _simParams;
        private PopParametersMgr _popParams;
        private EventsMgr _evMgr;
        private WorkspaceManager _wsMgr;
        /// <summary>
        /// True when the scenario was loaded from the temporary ".xml~" copy; it adds a "* " prefix
        /// to DisplayName and switches FullPathName to the temporary extension.
        /// </summary>
        private bool _sourceFromTemporary = false;
        /// <summary>
        /// Collects schema validation messages; SchemaValidate resets it to a header line and
        /// ValidationCallBack appends one line per error.
        /// </summary>
        private string _errors;
        private bool _contextSwitch = false;

        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Combines the description that AttributeUtils.GetDescription returns for this object with
        /// the name, for example "Scenario ( Run1 )" if the description is "Scenario".
        /// </summary>
        public string QualifiedName { get { return String.Format("{0} ( {1} )", (AttributeUtils.GetDescription(this)), Name); } }

        /// <summary>
        /// Marks a scenario read from the temporary file, so "Run1" shows as "* Run1".
        /// </summary>
        public string DisplayName {
            get {
                if (_sourceFromTemporary)
                    return String.Format("* {0}", _name);
                else
                    return _name;
            }
        }

        /// <summary>
        /// Builds the path of the file the scenario came from, or returns an empty string when
        /// there is no valid workspace or the file does not exist on disk.
        /// </summary>
        public string FullPathName {
            get {
                string result = "";

                if ((WSMgr != null) && (WSMgr.CurrentWorkspaceIsValid)) {
                    // With a scenarios directory "D:\ws\Scenarios" and name "Run1", this gives
                    // "D:\ws\Scenarios\Run1.xml", or "Run1.xml~" when the source was temporary.
                    result = String.Format("{0}{1}{2}{3}"
                        , WSMgr.CurrentWorkspace.ScenariosDir.FullName
                        , Path.DirectorySeparatorChar
                        , _name
                        , _sourceFromTemporary ? ".xml~" : ".xml");

                    // Returning an empty string for a missing file lets Save() fail through its
                    // catch block instead of creating a file at a guessed path.
                    if (!File.Exists(result))
                        result = "";
                }

                return result;
            }
        }

        /// <summary>
        /// Unlike FullPathName, these two paths are built whether or not the file exists and ignore
        /// SourceFromTemporary.
        /// </summary>
        public string XmlFullName { get { return GetXmlFullName(WSMgr, _name); } }
        public string TmpFullName { get { return GetTmpFullName(WSMgr, _name); } }
        public SimParameters SimParams { get { return _simParams; } }
        public EventsMgr Events { get { return _evMgr; } }
        public PopParametersMgr PopParams { get { return _popParams; } }
        public WorkspaceManager WSMgr { get { return _wsMgr; } }

        public bool SourceFromTemporary {
            get { return _sourceFromTemporary; }
            set { _sourceFromTemporary = value; }
        }

        public bool ContextSwitch {
            get { return _contextSwitch; }
            set { _contextSwitch = value; }
        }

        public static string ScenarioFileExtension { get { return ".xml"; } }
        public static string TemporaryScenarioFileExtension { get { return ".xml~"; } }

        /// <summary>
        /// Chains to the workspace constructor first so the dictionaries and managers exist before
        /// Load fills them.
        /// </summary>
        public Scenario(string filename, WorkspaceManager wsm)
            : this(wsm) {
            Load(filename);
        }

        public Scenario(WorkspaceManager wsm) {
            // The workspace manager must be set before Load is called, because Load and Save both
            // dereference it without a null check.
            _wsMgr = wsm;

            _spatialData = new Dictionary<string, SpatialDataRecord>();
            _barrierData = new Dictionary<string, SpatialDataRecord>();
            _streamNetworkData = new Dictionary<string, SpatialDataRecord>();
            _persistantData = new Dictionary<string, SpatialDataRecord>();
            _persistantStreamData = new Dictionary<string, SpatialDataRecord>();

            // The parameter and event managers receive this scenario as their owner, so they are
            // created only after the dictionaries they may reach through it.
            _simParams = new SimParameters(this);
            _popParams = new PopParametersMgr(this);
            _evMgr = new EventsMgr(this);
        }

        /// <summary>
        /// Reports whether a path looks like a scenario: it must exist, carry a ".xml" or ".xml~"
        /// extension in any letter case, and have a root element named "scenario".
        /// </summary>
        public static bool IsScenarioFile(string fullName) {
            if (!File.Exists(fullName))
                return false;

            if ((Path.GetExtension(fullName).ToLower() != ScenarioFileExtension) &&
                (Path.GetExtension(fullName).ToLower() != TemporaryScenarioFileExtension))
                return false;

            // The reader is declared outside the try so the finally block can close it on every
            // return path.
            XmlTextReader reader = null;

            try {
                reader = new XmlTextReader(fullName);
                // A null resolver keeps the reader from fetching external DTDs or entities while
                // it probes the file.
                reader.XmlResolver = null;
                // MoveToContent skips the declaration, comments and whitespace, so Name is the
                // root element's name.
                reader.MoveToContent();

                if (reader.Name != "scenario")
                    return false;
            } catch {
                return false;
            } finally {
                if (reader != null)
                    reader.Close();
            }

            return true;
        }

        /// <summary>
        /// Loads from a file path; the scenario name is the file name without its extension, so
        /// "Run1.xml~" becomes "Run1".
        /// </summary>
        public void Load(string xmlFileSpec) {
            XmlDocument doc = new XmlDocument();
            // External resources are not resolved while parsing the scenario document.
            doc.XmlResolver = null;
            doc.Load(xmlFileSpec);

            Load(Path.GetFileNameWithoutExtension(xmlFileSpec), doc);
        }

        /// <summary>
        /// Rebuilds the scenario from a parsed document; an empty document with no root element is
        /// rejected before any state is cleared.
        /// </summary>
        public void Load(string name, XmlDocument doc) {
            XmlElement root = doc.DocumentElement;
            if (root == null)
                throw new HexSimException("The root element is missing.");

            _name = name;
            // Resetting these dictionaries first means reloading the same scenario does not double
            // its reference counts.
            ClearSpatialData();
            ClearBarrierData();
            ClearPersistantData();
            ClearPersistantStreamData();

            // The leading "//" finds persist events at any depth, including inside event groups,
            // and each occurrence adds one reference, so two events persisting "Habitat" give it a
            // count of two under SpatialDataRecord's counting.
            string xpath = "//persistHexmapEvent/hexmapName";
            XmlNodeList nl = root.SelectNodes(xpath);
            foreach (XmlNode child in nl) {
                XmlNode parent = child.ParentNode;
                // The value is read back through the parent element so XMLutil.GetString handles
                // the element lookup and conversion.
                string hmName = XMLutil.GetString(parent, "hexmapName");
                AddPersistantDataReference(hmName);
            }

            xpath = "//persistStreamPropertyEvent/streamPropertyName";
            nl = root.SelectNodes(xpath);
            foreach (XmlNode child in nl) {
                XmlNode parent = child.ParentNode;
                string spName = XMLutil.GetString(parent, "streamPropertyName");
                AddPersistantStreamDataReference(spName);
            }

            // Only direct children of the root are selected here; the same population node list is
            // passed on to the event manager below.
            XmlNodeList popNodeSet = root.SelectNodes("population");
            PopParams.XMLInitialization(popNodeSet);

            XmlNode simNode = XMLutil.GetSubNode(root, "simulationParameters");
            // Simulation parameters are initialized before events, and events receive the
            // population nodes, so events can resolve the populations they name.
            SimParams.XMLInitialize(simNode);

            XmlNodeList evNodeSet = root.SelectNodes("event");
            Events.XMLInitialization(evNodeSet, popNodeSet);

            // The workspace part runs last, after populations and events exist, and gets the
            // scenario itself so it can register the series references it finds.
            WSMgr.XMLInitialization(root, this);

            // Raised through the static event, so every subscriber hears about loads of any
            // Scenario instance.
            OnScenarioLoaded(new System.EventArgs());
        }

        /// <summary>
        /// Asks simulation parameters, every population and every top-level event to reload
        /// themselves; nested group events are left to their own Reload.
        /// </summary>
        public void Reload() {
            _simParams.Reload();

            foreach (PopParameters pop in _popParams.Values)
                pop.Reload();

            foreach (HexSimEvent ev in _evMgr.Sequence)
                ev.Reload();
        }

        /// <summary>
        /// Walks an event sequence, recursing into event groups, and adds or removes one
        /// persisted-data reference per persist event, depending on the adding flag.
        /// </summary>
        public void ReloadPersistedData2(EventsMgr mgr, bool adding) {
            foreach (HexSimEvent ev in mgr.Sequence) {
                if (ev is PersistHexmap) {
                    if (adding)
                        AddPersistantDataReference(((PersistHexmap)ev).HexmapName);
                    else
                        RemovePersistantDataReference(((PersistHexmap)ev).HexmapName);
                } else if (ev is PersistStreamProperty) {
                    if (adding)
                        AddPersistantStreamDataReference(((PersistStreamProperty)ev).StreamPropertyName);
                    else
                        RemovePersistantStreamDataReference(((PersistStreamProperty)ev).StreamPropertyName);
                } else if (ev is EventGroup)
                    ReloadPersistedData2(((EventGroup)ev).EventList, adding);
            }
        }

        /// <summary>
        /// Shared by schema loading and document validation; each message becomes one "Validation
        /// error: ..." line.
        /// </summary>
        private void ValidationCallBack(object sender, ValidationEventArgs args) {
            _errors += String.Format("Validation error: {0}\n", args.Message);
        }

        /// <summary>
        /// Validates the saved ".xml" file, not the temporary copy, against the XSD beside the
        /// executing assembly, and returns the collected report as text.
        /// </summary>
        public string SchemaValidate() {
            // Let's get the schema first.
            string schemaFile = String.Format("{0}{1}{2}"
                , System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                , Path.DirectorySeparatorChar
                , SCHEMA_FILENAME);
            // FileMode.Open throws if the schema file is absent; the exception reaches the caller.
            FileStream fsschema = new FileStream(schemaFile, FileMode.Open);
            XmlSchema schema = XmlSchema.Read(fsschema, new ValidationEventHandler(ValidationCallBack));

            // Now let's get the file.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas.Add(schema);
            settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
            // Schema validation mode makes the reader raise ValidationEventHandler for each
            // violation instead of throwing.
            settings.ValidationType = System.Xml.ValidationType.Schema;
            FileStream fsXmlDoc = new FileStream(XmlFullName, FileMode.Open);
            XmlReader reader = XmlReader.Create(fsXmlDoc, settings);

            // The report starts with a "Validating <name>" line, so a document without errors
            // returns just that single line.
            _errors = String.Format("Validating {0}\n", Name);

            // Now let's read it.
            while (reader.Read()) ;
            // close the validating reader
            reader.Close();
            // The reader is closed before the underlying streams it was created over.
            fsXmlDoc.Close();
            fsschema.Close();

            return _errors;
        }

        /// <summary>
        /// Saves over the source file; when FullPathName is empty the writer cannot open the path
        /// and the failure comes back in the MethodResult.
        /// </summary>
        public MethodResult Save() {
            return Save(FullPathName);
        }

        /// <summary>
        /// The scenario name passed on is derived from the file name, for example "Run2" for
        /// "C:\x\Run2.xml".
        /// </summary>
        public MethodResult Save(string filename) {
            return Save(Path.GetFileNameWithoutExtension(filename), filename);
        }

        /// <summary>
        /// Writes the whole scenario as indented XML; any exception is turned into a failed
        /// MethodResult carrying the exception message.
        /// </summary>
        public MethodResult Save(string scenarioName, string filename) {
            // Let's rewrite the file.
            XmlTextWriter writer = null;

            try {
                // A null encoding makes XmlTextWriter write UTF-8 without naming an encoding in
                // the declaration.
                writer = new XmlTextWriter(filename, null);
                writer.Formatting = Formatting.Indented;

                writer.WriteStartDocument();
                writer.WriteStartElement("scenario");

                // The element order written here (populations, events, simulation parameters,
                // workspace data, then spatial series) is what Load reads back.
                PopParams.XMLOutput(writer);
                Events.XMLOutput(writer);
                SimParams.XMLOutput(writer);
                // The workspace writer receives the current hexmap and barrier names so it can
                // write the series this scenario uses.
                WSMgr.XMLOutput(writer, GetSpatialDataNames(), GetBarrierNames(), this);

                // Now let's save the movement guys.
                SaveSpatialSeries(writer);

                // WriteEndDocument closes the still-open "scenario" element, so no explicit
                // WriteEndElement is needed.
                writer.WriteEndDocument();
            } catch (System.Exception e) {
                return new MethodResult(false, String.Format("Couldn't write scenario file: {0}", e.Message));
            } finally {
                // Closing in finally flushes and releases the file on both the success and the
                // error path.
                if (writer != null)
                    writer.Close();

            }

            return new MethodResult(true);
        }

        /// <summary>
        /// Writes one spatialDataSeries element per referenced series; names are sorted so the
        /// output order does not depend on dictionary order.
        /// </summary>
        protected void SaveSpatialSeries(XmlWriter xmlw) {
            List<string> keys = new List<string>(this._spatialData.Keys);
            keys.Sort();
            foreach (string name in keys) {
                // Hexmap names that the workspace no longer holds are skipped, so a dangling
                // reference is dropped from the saved file.
                if (_wsMgr.HMMgr.ContainsKey(name)) {
                    HexMapSeries hm = _wsMgr.HMMgr[name];

                    // The time series string already excludes ignored steps, while the ignored
                    // steps are also written separately.
                    SaveSeries(xmlw, SeriesType.HexMap, name
                        , GetIgnoredStepsAsString(name, SeriesType.HexMap)
                        , GetCycleLength(name, SeriesType.HexMap)
                        , GetTimeSeriesAsString(name, SeriesType.HexMap));
                }
            }

            keys = new List<string>(this._barrierData.Keys);
            keys.Sort();
            foreach (string name in keys) {
                if (_wsMgr.BMgr.ContainsKey(name)) {
                    BarrierSeries hm = _wsMgr.BMgr[name];

                    SaveSeries(xmlw, SeriesType.Barrier, name
                        , GetIgnoredStepsAsString(name, SeriesType.Barrier)
                        , GetCycleLength(name, SeriesType.Barrier)
                        , GetTimeSeriesAsString(name, SeriesType.Barrier));
                }
            }

            keys = new List<string>(this._persistantData.Keys);
            keys.Sort();
            // Persisted series have no workspace time steps yet, so they are written with no
            // ignored steps, a cycle of 0 and a single step "1".
            foreach (string name in keys)
                SaveSeries(xmlw, SeriesType.Persisted, name, "", 0, "1");

            keys = new List<string>(this._streamNetworkData.Keys);
            keys.Sort();
            foreach (string name in keys) {
                // Stream networks follow the same rule as hexmaps and barriers: only series still
                // known to the workspace are written.
                if (_wsMgr.SNMgr.ContainsKey(name)) {
                    StreamNetworkSeries hm = _wsMgr.SNMgr[name];

                    SaveSeries(xmlw, SeriesType.StreamNetwork, name
                        , GetIgnoredStepsAsString(name, SeriesType.StreamNetwork)
                        , GetCycleLength(name, SeriesType.StreamNetwork)
                        , GetTimeSeriesAsString(name, SeriesType.StreamNetwork));
                }
            }

            keys = new List<string>(this._persistantStreamData.Keys);
            keys.Sort();
            foreach (string name in keys)
                SaveSeries(xmlw, SeriesType.PersistedStreamData, name, "", 0, "1");
        }

        /// <summary>
        /// Produces the element layout name, datatype, timeSeries, ignoredTimeSteps and
        /// cycleLength, with datatype taken from the enum name such as "HexMap".
        /// </summary>
        private void SaveSeries(XmlWriter xmlw, SeriesType type, string name, string ignoredSteps, uint cycleLength, string sequence) {
            xmlw.WriteStartElement("spatialDataSeries");
            xmlw.WriteElementString("name", name);
            xmlw.WriteElementString("datatype", type.ToString());
            xmlw.WriteElementString("timeSeries", sequence);
            xmlw.WriteElementString("ignoredTimeSteps", ignoredSteps);
            xmlw.WriteElementString("cycleLength", cycleLength.ToString());
            xmlw.WriteEndElement();
        }

        /// <summary>
        /// Returns 0 both for an unknown series type and for a name that is not referenced.
        /// </summary>
        protected int GetReferenceCount(string seriesName, SeriesType seriesType) {
            int refCount = 0;

            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if (sdd != null && sdd.ContainsKey(seriesName))
                refCount = sdd[seriesName].referenceCount;

            return refCount;
        }

        /// <summary>
        /// Maps the five tracked series types to their dictionaries; any other type gives null,
        /// which every caller treats as "nothing to do".
        /// </summary>
        private Dictionary<string, SpatialDataRecord> GetSeriesData(SeriesType seriesType) {
            if (seriesType == SeriesType.HexMap)
                return _spatialData;
            if (seriesType == SeriesType.Barrier)
                return _barrierData;
            if (seriesType == SeriesType.StreamNetwork)
                return _streamNetworkData;
            if (seriesType == SeriesType.Persisted)
                return _persistantData;
            if (seriesType == SeriesType.PersistedStreamData)
                return _persistantStreamData;

            return null;
        }

        /// <summary>
        /// Empties one dictionary without raising Changed.
        /// </summary>
        public void ClearReferenceData(SeriesType seriesType) {
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if (sdd != null)
                sdd.Clear();
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching the dictionary.
        /// </summary>
        public List<string> GetReferencedSeriesNames(SeriesType seriesType) {
            List<string> result = new List<string>();

            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);
            if (sdd != null)
                result.AddRange(sdd.Keys);

            return result;
        }

        /// <summary>
        /// A known name gains one reference; a new non-empty name gets a fresh record and raises
        /// Changed, while an empty name is ignored.
        /// </summary>
        public void AddReference(string seriesName, SeriesType seriesType) {
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if (sdd == null)
                return;

            // Repeated adds only bump the count and do not raise Changed.
            if (sdd.ContainsKey(seriesName))
                sdd[seriesName].referenceCount++;
            else {
                if (seriesName != "") {
                    sdd[seriesName] = new SpatialDataRecord();
                    OnChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Drops the entry, and raises Changed, when its count is exactly 1; otherwise it
        /// decrements. Unknown names are ignored.
        /// </summary>
        public void RemoveReference(string seriesName, SeriesType seriesType) {
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if (sdd == null)
                return;

            if (sdd.ContainsKey(seriesName)) {
                if (sdd[seriesName].referenceCount == 1) {
                    sdd.Remove(seriesName);
                    OnChanged(new System.EventArgs());
                } else {
                    sdd[seriesName].referenceCount--;
                }
            }
        }

        /// <summary>
        /// Moves a reference to a new name and carries over the cycle length and ignored steps.
        /// </summary>
        public void RenameReference(string seriesName, string newName, SeriesType seriesType) {
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if (sdd == null)
                return;

            if (sdd.ContainsKey(seriesName)) {
                // Cycle and ignored steps are copied before RemoveReference, because that call may
                // delete the record they live in.
                uint cycle = GetCycleLength(seriesName, seriesType);
                List<uint> ignores = new List<uint>(sdd[seriesName].ignoredSteps);
                RemoveReference(seriesName, seriesType);
                AddReference(newName, seriesType);
                // This indexer throws if newName is empty, because AddReference skips empty names
                // and so creates no entry. Changed is raised again once the settings are taken
                // over, so the scenario's tree shows the ignored steps of the renamed series.
                sdd[newName].cycle = cycle;
                sdd[newName].ignoredSteps = ignores;
                OnChanged(new System.EventArgs());
            }
        }

        /// <summary>
        /// Returns 0 when the type or name is not tracked.
        /// </summary>
        public uint GetCycleLength(string seriesName, SeriesType seriesType) {
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            uint cycle = 0;
            if (sdd != null && sdd.ContainsKey(seriesName))
                cycle = sdd[seriesName].cycle;

            return cycle;
        }

        /// <summary>
        /// Only tracked names can take a cycle length; the value is stored as given and Changed is
        /// raised.
        /// </summary>
        public void SetCycleLength(uint cycle, string seriesName, SeriesType seriesType) {
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if (sdd != null && sdd.ContainsKey(seriesName)) {
                sdd[seriesName].cycle = cycle;
                OnChanged(new System.EventArgs());
            }
        }

        /// <summary>
        /// False for an unknown type or name as well as for a step that is not ignored.
        /// </summary>
        public bool HasIgnoredStep(string seriesName, uint stepNum, SeriesType seriesType) {
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            bool result = false;
            if (sdd != null && sdd.ContainsKey(seriesName) && sdd[seriesName].ignoredSteps.Contains(stepNum))
                result = true;

            return result;
        }

        /// <summary>
        /// Appends without checking for duplicates and without raising Changed; this fits bulk
        /// loading where the caller refreshes afterwards.
        /// </summary>
        public void AddIgnoredStep(uint ignore, string seriesName, SeriesType seriesType) {
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if (sdd != null && sdd.ContainsKey(seriesName))
                sdd[seriesName].ignoredSteps.Add(ignore);
        }

        /// <summary>
        /// Switches one time step between used and ignored after checking it in order: the series
        /// must exist, contain the step, not be step 1, and have at least two steps.
        /// </summary>
        public MethodResult ToggleIgnoreSeriesStep(string seriesName, uint stepNum, SeriesType seriesType) {
            MethodResult result = new MethodResult(true);
            ISpatialDataSeries series = _wsMgr.GetSeries(seriesName, seriesType);

            if (series == null)
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Cannot reference series \"{0}\".", seriesName));
            else if (!series.TimeSteps.Contains(stepNum))
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Cannot reference step {0} of series \"{1}\".", stepNum, seriesName));
            else if (stepNum == 1)
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Cannot ignore step {0} of series \"{1}\".", stepNum, seriesName));
            else if (series.TimeSteps.Count < 2)
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Cannot ignore only step of series \"{0}\".", seriesName));
            else {
                Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

                // A series that passes the checks but is not referenced by this scenario is left
                // unchanged.
                if (sdd != null && sdd.ContainsKey(seriesName)) {
                    List<uint> ignores = sdd[seriesName].ignoredSteps;

                    // Toggle: a step already ignored is restored, otherwise it is added; for steps
                    // {1,2,3} with 2 ignored, toggling 2 makes all three used again.
                    if (ignores.Contains(stepNum))
                        ignores.Remove(stepNum);
                    else
                        ignores.Add(stepNum);

                    OnChanged(new System.EventArgs());
                }

                OnChanged(new System.EventArgs());
            }

            return result;
        }

        /// <summary>
        /// Gives the ignored steps as a space-separated string in insertion order, for example "5
        /// 3" when 5 was ignored before 3; unknown names give "".
        /// </summary>
        public string GetIgnoredStepsAsString(string seriesName, SeriesType seriesType) {
            StringBuilder result = new StringBuilder();

            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if (sdd != null && sdd.ContainsKey(seriesName)) {
                List<uint> ignores = sdd[seriesName].ignoredSteps;

                // Each step is followed by a space, and Trim removes the final one.
                foreach (uint step in ignores)
                    result.AppendFormat("{0} ", step);
            }

            return result.ToString().Trim();
        }

        /// <summary>
        /// Lists the series' time steps that are not ignored, for example "1 3" for steps 1, 2, 3
        /// with step 2 ignored; it is empty unless both the workspace manager and this scenario
        /// know the name.
        /// </summary>
        public string GetTimeSeriesAsString(string seriesName, SeriesType seriesType) {
            StringBuilder result = new StringBuilder();

            ISpatialSeriesManager mgr = WSMgr.GetManager(seriesType);
            Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

            if ((mgr != null) && (mgr.Contains(seriesName)) && (sdd != null) && (sdd.ContainsKey(seriesName))) {
                List<uint> ignores = sdd[seriesName].ignoredSteps;

                foreach (uint step in mgr.SeriesTimeSteps(seriesName))
                    if (!ignores.Contains(step))
                        if (seriesType == SeriesType.StreamNetwork) {
                            if (step != 0) {
                                // The series is looked up again for each step; the cast assumes
                                // that the stream network manager returns StreamNetworkSeries
                                // objects.
                                StreamNetworkSeries networkSeries = (StreamNetworkSeries)WSMgr.GetSeries(seriesName, seriesType);
                                string year = networkSeries.GetStepStringFromStep(step);
                                result.AppendFormat("{0} ", year);
                            }
                        } else
                            result.AppendFormat("{0} ", step);
            }

            return result.ToString().Trim();
        }

        private void ClearSpatialData() {
            _spatialData.Clear();
        }

        /// <summary>
        /// Hexmap-specific form of AddReference, with the same rules: duplicates count up, empty
        /// names are skipped, and only a new name raises Changed.
        /// </summary>
        public void AddSpatialDataReference(string seriesName) {
            if (_spatialData.ContainsKey(seriesName))
                _spatialData[seriesName].referenceCount++;
            else {
                if (seriesName != "") {
                    _spatialData[seriesName] = new SpatialDataRecord();
                    OnChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Hexmap-specific form of RemoveReference: the entry goes away, and Changed is raised,
        /// only when its count is 1.
        /// </summary>
        public void RemoveSpatialDataReference(string seriesName) {
            if (_spatialData.ContainsKey(seriesName)) {
                if (_spatialData[seriesName].referenceCount == 1) {
                    _spatialData.Remove(seriesName);
                    OnChanged(new System.EventArgs());
                } else {
                    _spatialData[seriesName].referenceCount--;
                }
            }
        }

        /// <summary>
        /// Removes the hexmap entry whatever its count, for when every use of a series goes at
        /// once.
        /// </summary>
        public void RemoveSpatialDataReferences(string seriesName) {
            if (_spatialData.ContainsKey(seriesName)) {
                _spatialData.Remove(seriesName);
                OnChanged(new System.EventArgs());
            }
        }

        /// <summary>
        /// Copies the cycle length and ignored steps before removal; unlike RenameReference, it
        /// raises no Changed beyond what the remove and add calls raise, and an empty newName makes
        /// the indexer throw.
        /// </summary>
        public void RenameSpatialDataReference(string seriesName, string newName) {
            if (_spatialData.ContainsKey(seriesName)) {
                uint cycle = GetCycleLength(seriesName, SeriesType.HexMap);
                List<uint> ignores = new List<uint>(_spatialData[seriesName].ignoredSteps);
                RemoveSpatialDataReference(seriesName);
                AddSpatialDataReference(newName);
                _spatialData[newName].cycle = cycle;
                _spatialData[newName].ignoredSteps = ignores;
            }
        }

        public List<string> GetSpatialDataNames() {
            List<string> result = new List<string>();
            foreach (string name in _spatialData.Keys)
                result.Add(name);

            return result;
        }

        /// <summary>
        /// Adds or removes references for every series named by an object's properties, choosing
        /// how to search by the object's runtime type; null owners are ignored.
        /// </summary>
        public void UpdateSpatialReferences(object owner, bool isAdding) {
            if (owner == null)
                return;

            if (owner is Accumulate) {
                Accumulate acc = (Accumulate)owner;

                // In this branch only the updater functions are scanned, both the plain list and
                // every stratified group; the Accumulate's own properties are not.
                foreach (UpdaterFunction uf in acc.Updaters) {
                    PropertyInfo[] accUpdArray = uf.GetType().GetProperties();
                    foreach (PropertyInfo prop in accUpdArray)
                        ProcessProp(prop, uf, isAdding);
                }

                for (int i = 0; i < acc.NumberOfStratifiedUpdaterGroups; i++) {
                    List<UpdaterFunction> strat = acc.GetStratifiedUpdaterFunctionList(i);
                    foreach (UpdaterFunction uf in strat) {
                        PropertyInfo[] accUpdArray = uf.GetType().GetProperties();
                        foreach (PropertyInfo prop in accUpdArray)
                            ProcessProp(prop, uf, isAdding);
                    }
                }
            } else if (owner is Interaction) {
                Interaction inter = (Interaction)owner;
                // Interactions name colocation hexmaps both on the event and on each instance, and
                // all of them are counted.
                this.ProcessSeriesName(inter.ColocationSeriesName, SeriesType.HexMap, isAdding);

                foreach (InteractionInstance ii in inter.Interactions)
                    this.ProcessSeriesName(ii.ColocationSeriesName, SeriesType.HexMap, isAdding);
            } else if (owner is PersistHexmap) {
                PersistHexmap ph = (PersistHexmap)owner;

                // Generator inputs of a persist event are ordinary hexmaps the generator reads, so
                // they are counted in the hexmap dictionary; the persisted output is tracked
                // elsewhere.
                foreach (string genSeriesName in ph.GeneratorData.GeneratorInputNames)
                    this.ProcessSeriesName(genSeriesName, SeriesType.HexMap, isAdding);
            } else if (owner is PersistStreamProperty) {
                PersistStreamProperty ss = (PersistStreamProperty)owner;

                // Stream-property generator inputs are counted as stream network references.
                foreach (string genSeriesName in ss.GeneratorData.GeneratorInputNames)
                    this.ProcessSeriesName(genSeriesName, SeriesType.StreamNetwork, isAdding);
            } else if (owner is EventGroup) {

                EventGroup eg = (EventGroup)owner;

                // Members are handled first by recursion, then the group's own attributed
                // properties.
                foreach (HexSimEvent ev in eg.EventList.Sequence)
                    UpdateSpatialReferences(ev, isAdding);

                PropertyInfo[] groupProps = owner.GetType().GetProperties();

                foreach (PropertyInfo prop in groupProps)
                    ProcessProp(prop, owner, isAdding);
            } else if (owner is PopParameters) {
                PopParameters pp = (PopParameters)owner;

                // Genetics.
                foreach (string locusName in pp.GeneticsData.LociNames) {
                    // Each locus may name a region hexmap; names the workspace does not know are
                    // skipped by ProcessSeriesName.
                    string regName = pp.GeneticsData[locusName].RegionSeriesName;
                    this.ProcessSeriesName(regName, SeriesType.HexMap, isAdding);
                }

                PropertyInfo[] popProps = owner.GetType().GetProperties();

                foreach (PropertyInfo prop in popProps)
                    ProcessProp(prop, owner, isAdding);
            } else {
                // Any other owner type is searched only through its public properties that carry
                // GlobalDataAttribute.
                PropertyInfo[] props = owner.GetType().GetProperties();

                foreach (PropertyInfo prop in props)
                    ProcessProp(prop, owner, isAdding);
            }
        }

        private void ProcessProp(PropertyInfo prop, object owner, bool isAdding) {
            // Only the first GlobalDataAttribute on a property is checked, and only the SpatialData and
            // Barrier types are handled. A property value can be either a series name or a
            // SpatialDataSource.
            Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

            // First let's see if it's a HexMap
            if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == GlobalDataType.SpatialData)) {
                // The property is read only after its attribute matches, so unattributed getters
                // are never invoked.
                object seriesName = prop.GetValue(owner, null);

                if (seriesName is string)
                    this.ProcessSeriesName((string)seriesName, SeriesType.HexMap, isAdding);
                else if (seriesName is SpatialDataSource)
                    this.ProcessSpatialDataSource((SpatialDataSource)seriesName, isAdding);
            } else if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == GlobalDataType.Barrier)) {
                object seriesName = prop.GetValue(owner, null);

                if (seriesName is string)
                    this.ProcessSeriesName((string)seriesName, SeriesType.Barrier, isAdding);
                else if (seriesName is SpatialDataSource)
                    this.ProcessSpatialDataSource((SpatialDataSource)seriesName, isAdding);
            }
        }

        /// <summary>
        /// Counts only names the workspace manager for that type currently holds, so empty or stale
        /// names never enter the dictionaries.
        /// </summary>
        private void ProcessSeriesName(string seriesName, SeriesType seriesType, bool isAdding) {
            // We need to ensure that the seriesname refers to something in the CWD's
            // list of available Hexmaps.
            ISpatialSeriesManager mgr = _wsMgr.GetManager(seriesType);

            if ((mgr != null) && (mgr.Contains(seriesName))) {
                if (isAdding)
                    this.AddReference(seriesName, seriesType);
                else
                    this.RemoveReference(seriesName, seriesType);
            }
        }

        /// <summary>
        /// Handles a source object that carries its own series type and name; null sources and
        /// types without a workspace manager are ignored.
        /// </summary>
        private void ProcessSpatialDataSource(SpatialDataSource sds, bool isAdding) {
            if (sds == null)
                return;

            // Deal with static references.
            ISpatialSeriesManager mgr = WSMgr.GetManager(sds.SeriesType);
            if (mgr == null)
                return;

            // A hexmap name that a persist event produces is already tracked in the persisted
            // dictionary, so it is not counted again as a static hexmap.
            if ((sds.SeriesType == SeriesType.HexMap) && (HasPersistantDataReference(sds.SeriesName)))
                return;

            // Static Stream Networks may be persistent as well, so that's why we're checking
            // and bailing out early.
            if ((sds.SeriesType == SeriesType.StreamNetwork) && (HasPersistantStreamDataReference(sds.SeriesName)))
                return;

            if (mgr.Contains(sds.SeriesName)) {
                if (isAdding)
                    this.AddReference(sds.SeriesName, sds.SeriesType);
                else
                    this.RemoveReference(sds.SeriesName, sds.SeriesType);
            }
        }

        private void ClearPersistantData() {
            _persistantData.Clear();
        }

        private void ClearPersistantStreamData() {
            _persistantStreamData.Clear();
        }

        /// <summary>
        /// Same counting rules as AddReference, applied to hexmaps that persist events produce.
        /// </summary>
        public void AddPersistantDataReference(string seriesName) {
            if (_persistantData.ContainsKey(seriesName))
                _persistantData[seriesName].referenceCount++;
            else {
                if (seriesName != "") {
                    _persistantData[seriesName] = new SpatialDataRecord();
                    OnChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Same counting rules, applied to stream properties that persist events produce.
        /// </summary>
        public void AddPersistantStreamDataReference(string seriesName) {
            if (_persistantStreamData.ContainsKey(seriesName))
                _persistantStreamData[seriesName].referenceCount++;
            else {
                if (seriesName != "") {
                    _persistantStreamData[seriesName] = new SpatialDataRecord();
                    OnChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Removes the persisted name at count 1, otherwise decrements; this mirrors
        /// ReloadPersistedData2's removing path.
        /// </summary>
        public void RemovePersistantDataReference(string seriesName) {
            if (_persistantData.ContainsKey(seriesName)) {
                if (_persistantData[seriesName].referenceCount == 1) {
                    _persistantData.Remove(seriesName);
                    OnChanged(new System.EventArgs());
                } else {
                    _persistantData[seriesName].referenceCount--;
                }
            }
        }

        public void RemovePersistantStreamDataReference(string seriesName) {
            if (_persistantStreamData.ContainsKey(seriesName)) {
                if (_persistantStreamData[seriesName].referenceCount == 1) {
                    _persistantStreamData.Remove(seriesName);
                    OnChanged(new System.EventArgs());
                } else {
                    _persistantStreamData[seriesName].referenceCount--;
                }
            }
        }

        public List<string> GetPersistantDataNames() {
            List<string> result = new List<string>();
            foreach (string name in _persistantData.Keys)
                result.Add(name);

            return result;
        }

        public List<string> GetPersistantStreamDataNames() {
            List<string> result = new List<string>();
            foreach (string name in _persistantStreamData.Keys)
                result.Add(name);

            return result;
        }

        public bool HasPersistantDataReference(string seriesName) {
            return _persistantData.ContainsKey(seriesName);
        }

        public bool HasPersistantStreamDataReference(string seriesName) {
            return _persistantStreamData.ContainsKey(seriesName);
        }

        /// <summary>
        /// Checks top-level events only, and tells the source event apart from the others by its
        /// Name, so another PersistHexmap with the same Name is not reported.
        /// </summary>
        public bool HasPersistHexmapNameCollision(PersistHexmap sourceEv, string hexmapName) {
            foreach (HexSimEvent ev in this.Events.Sequence)
                if (ev is PersistHexmap && ev.Name != sourceEv.Name && ((PersistHexmap)ev).HexmapName == hexmapName)
                    return true;

            return false;
        }

        /// <summary>
        /// Blanks the output name of every top-level PersistHexmap that uses it; the persisted-data
        /// counts are not changed here.
        /// </summary>
        public void ResolvePersistHexmapNameCollisions(string name) {
            foreach (HexSimEvent ev in this.Events.Sequence)
                if (ev is PersistHexmap && ((PersistHexmap)ev).HexmapName == name)
                    ((PersistHexmap)ev).HexmapName = "";
        }

        private void ClearBarrierData() {
            _barrierData.Clear();
        }

        /// <summary>
        /// Barrier-specific form of AddReference, following the same count and empty-name rules.
        /// </summary>
        public void AddBarrierReference(string seriesName) {
            if (_barrierData.ContainsKey(seriesName))
                _barrierData[seriesName].referenceCount++;
            else {
                if (seriesName != "") {
                    _barrierData[seriesName] = new SpatialDataRecord();
                    OnChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Replaces the barrier set wholesale from a list; a repeated name increments its count,
        /// empty names are skipped, and a single Changed is raised at the end even for an empty
        /// list.
        /// </summary>
        public void AddBarrierList(List<string> barriers) {
            _barrierData.Clear();
            foreach (string name in barriers) {
                if (_barrierData.ContainsKey(name))
                    _barrierData[name].referenceCount++;
                else {
                    if (name != "")
                        _barrierData[name] = new SpatialDataRecord();
                }
            }

            OnChanged(new System.EventArgs());
        }

        /// <summary>
        /// Removes the barrier entry at count 1, otherwise decrements; unknown names are ignored.
        /// </summary>
        public void RemoveBarrierReference(string seriesName) {
            if (_barrierData.ContainsKey(seriesName)) {
                if (_barrierData[seriesName].referenceCount == 1) {
                    _barrierData.Remove(seriesName);
                    OnChanged(new System.EventArgs());
                } else {
                    _barrierData[seriesName].referenceCount--;
                }
            }
        }

        public List<string> GetBarrierNames() {
            var result = new List<string>();
            foreach (string name in _barrierData.Keys)
                result.Add(name);

            return result;
        }

        /// <summary>
        /// Builds "&lt;scenarios dir&gt;&lt;separator&gt;&lt;name&gt;.xml" without checking the
        /// disk; with no valid workspace or a null name it returns "".
        /// </summary>
        public static string GetXmlFullName(WorkspaceManager wsm, string scenarioName) {
            string result = "";

            if (wsm != null && wsm.CurrentWorkspaceIsValid && scenarioName != null)
                result = String.Format("{0}{1}{2}{3}"
                    , wsm.CurrentWorkspace.ScenariosDir.FullName
                    , Path.DirectorySeparatorChar
                    , scenarioName
                    , ScenarioFileExtension);

            return result;
        }

        /// <summary>
        /// The temporary path is the XML path with "~" appended, so "Run1.xml" becomes "Run1.xml~".
        /// </summary>
        public static string GetTmpFullName(WorkspaceManager wsm, string scenarioName) {
            return (GetXmlFullName(wsm, scenarioName) + "~");
        }

        public static event ScenarioLoadedEventHandler ScenarioLoaded;

        /// <summary>
        /// Subscribers receive a new plain object as the sender, not the scenario that loaded.
        /// </summary>
        private static void OnScenarioLoaded(System.EventArgs e) {
            if (ScenarioLoaded != null)
                ScenarioLoaded(new object(), e);
        }

        public event ChangedEventHandler Changed;

        /// <summary>
        /// Instance event raised by the reference-tracking methods with this scenario as sender.
        /// </summary>
        private void OnChanged(System.EventArgs e) {
            if (Changed != null)
                Changed(this, e);
        }

        /// <summary>
        /// Collects (owner, property) pairs for every property whose first GlobalDataAttribute has
        /// the requested type, so callers can read or set those values through reflection on the
        /// owner.
        /// </summary>
        public List<KeyValuePair<object, PropertyInfo>> GetGlobalDataAttributes(GlobalDataType type) {
            List<KeyValuePair<object, PropertyInfo>> result = new List<KeyValuePair<object, PropertyInfo>>();

            // Loop through each event to get associated parameters.
            foreach (HexSimEvent ev in _evMgr.Sequence) {
                // Accumulate events contribute their own properties and those of each updater
                // function, plain and stratified; the owner stored is the object that declares the
                // property.
                if (ev is Accumulate) {
                    Accumulate acc = (Accumulate)ev;

                    PropertyInfo[] accProps = ev.GetType().GetProperties();

                    foreach (PropertyInfo prop in accProps) {
                        Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                        if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                            result.Add(new KeyValuePair<object, PropertyInfo>(ev, prop));
                    }

                    foreach (UpdaterFunction uf in acc.Updaters) {
                        PropertyInfo[] accUpdArray = uf.GetType().GetProperties();

                        foreach (PropertyInfo prop in accUpdArray) {
                            Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                            if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                                result.Add(new KeyValuePair<object, PropertyInfo>(uf, prop));
                        }
                    }

                    for (int i = 0; i < acc.NumberOfStratifiedUpdaterGroups; i++) {
                        List<UpdaterFunction> strat = acc.GetStratifiedUpdaterFunctionList(i);
                        foreach (UpdaterFunction uf in strat) {
                            PropertyInfo[] accUpdArray = uf.GetType().GetProperties();

                            foreach (PropertyInfo prop in accUpdArray) {
                                Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                                if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                                    result.Add(new KeyValuePair<object, PropertyInfo>(uf, prop));
                            }
                        }
                    }
                } else if (ev is Interaction) {
                    PropertyInfo[] propArray = ev.GetType().GetProperties();

                    foreach (PropertyInfo prop in propArray) {
                        Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                        if ((attribs.Length > 0) && (((GlobalDataAttribute)(attribs[0])).Type == type))
                            result.Add(new KeyValuePair<object, PropertyInfo>(ev, prop));
                    }

                    Interaction inter = (Interaction)ev;

                    // Each interaction instance is its own owner, so a caller can set that
                    // instance's property.
                    foreach (InteractionInstance ii in inter.Interactions) {
                        PropertyInfo[] iiProps = ii.GetType().GetProperties();

                        foreach (PropertyInfo prop in iiProps) {
                            Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));
                            if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                                result.Add(new KeyValuePair<object, PropertyInfo>(ii, prop));
                        }
                    }
                }

                // Event groups are searched member by member through GetEventGlobalDataAttributes;
                // other events have their own properties scanned here.
                if (ev is EventGroup) {
                    foreach (HexSimEvent grpev in ((EventGroup)ev).EventList.Sequence)
                        GetEventGlobalDataAttributes(grpev, type, result);
                } else {
                    PropertyInfo[] propArray = ev.GetType().GetProperties();

                    foreach (PropertyInfo prop in propArray) {
                        Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                        if ((attribs.Length > 0) && (((GlobalDataAttribute)(attribs[0])).Type == type))
                            result.Add(new KeyValuePair<object, PropertyInfo>(ev, prop));
                    }
                }
            }

            // After the events, each population contributes its own properties and those of its
            // traits, accumulators and genetic loci.
            foreach (string popName in _popParams.GetPopParametersNames()) {
                PopParameters pp = _popParams[popName];
                PropertyInfo[] propArray = pp.GetType().GetProperties();

                // First the basic props
                foreach (PropertyInfo prop in propArray) {
                    Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                    if ((attribs.Length > 0) && (((GlobalDataAttribute)(attribs[0])).Type == type))
                        result.Add(new KeyValuePair<object, PropertyInfo>(pp, prop));
                }

                Traits traits = pp.TraitsData;
                foreach (string traitName in traits.TraitNames) {
                    TraitInfo ti = traits.Get(traitName);
                    propArray = ti.GetType().GetProperties();

                    foreach (PropertyInfo prop in propArray) {
                        Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                        if ((attribs.Length > 0) && (((GlobalDataAttribute)(attribs[0])).Type == type))
                            result.Add(new KeyValuePair<object, PropertyInfo>(ti, prop));
                    }
                }

                Accumulators accumulators = pp.AccumulatorData;
                foreach (string accumulatorName in accumulators.AccumulatorNames) {
                    AccumulatorInfo ai = accumulators[accumulatorName];
                    propArray = ai.GetType().GetProperties();

                    foreach (PropertyInfo prop in propArray) {
                        Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                        if ((attribs.Length > 0) && (((GlobalDataAttribute)(attribs[0])).Type == type))
                            result.Add(new KeyValuePair<object, PropertyInfo>(ai, prop));
                    }
                }

                Genetics genetics = pp.GeneticsData;
                foreach (string locusName in genetics.LociNames) {
                    LocusInfo li = genetics[locusName];
                    propArray = li.GetType().GetProperties();

                    foreach (PropertyInfo prop in propArray) {
                        Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                        if ((attribs.Length > 0) && (((GlobalDataAttribute)(attribs[0])).Type == type))
                            result.Add(new KeyValuePair<object, PropertyInfo>(li, prop));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Recursive counterpart for events inside groups; it appends to the caller's list and
        /// follows the same order: Accumulate and Interaction extras first, then group members or
        /// the event's own properties.
        /// </summary>
        public void GetEventGlobalDataAttributes(HexSimEvent obj, GlobalDataType type, List<KeyValuePair<object, PropertyInfo>> info) {
            if (obj is Accumulate) {
                Accumulate acc = (Accumulate)obj;

                PropertyInfo[] propArray = obj.GetType().GetProperties();

                foreach (PropertyInfo prop in propArray) {
                    Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                    if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                        info.Add(new KeyValuePair<object, PropertyInfo>(obj, prop));
                }

                foreach (UpdaterFunction uf in acc.Updaters) {
                    PropertyInfo[] accUpdArray = uf.GetType().GetProperties();

                    foreach (PropertyInfo prop in accUpdArray) {
                        Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                        if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                            info.Add(new KeyValuePair<object, PropertyInfo>(uf, prop));
                    }
                }

                for (int i = 0; i < acc.NumberOfStratifiedUpdaterGroups; i++) {
                    List<UpdaterFunction> strat = acc.GetStratifiedUpdaterFunctionList(i);
                    foreach (UpdaterFunction uf in strat) {
                        PropertyInfo[] accUpdArray = uf.GetType().GetProperties();

                        foreach (PropertyInfo prop in accUpdArray) {
                            Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                            if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                                info.Add(new KeyValuePair<object, PropertyInfo>(uf, prop));
                        }
                    }
                }
            } else if (obj is Interaction) {
                PropertyInfo[] propArray = obj.GetType().GetProperties();

                foreach (PropertyInfo prop in propArray) {
                    Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                    if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                        info.Add(new KeyValuePair<object, PropertyInfo>(obj, prop));
                }

                Interaction inter = (Interaction)obj;

                foreach (InteractionInstance ii in inter.Interactions) {
                    PropertyInfo[] iiProps = ii.GetType().GetProperties();

                    foreach (PropertyInfo prop in iiProps) {
                        Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                        if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0])).Type == type)
                            info.Add(new KeyValuePair<object, PropertyInfo>(ii, prop));
                    }
                }
            }

            if (obj is EventGroup) {
                EventGroup eg = (EventGroup)obj;

                // Nested groups recurse to any depth.
                foreach (HexSimEvent ev in eg.EventList.Sequence)
                    GetEventGlobalDataAttributes(ev, type, info);
            } else {
                PropertyInfo[] propArray = obj.GetType().GetProperties();

                foreach (PropertyInfo prop in propArray) {
                    Attribute[] attribs = Attribute.GetCustomAttributes(prop, typeof(GlobalDataAttribute));

                    if ((attribs.Length > 0) && (((GlobalDataAttribute)attribs[0]).Type == type))
                        info.Add(new KeyValuePair<object, PropertyInfo>(obj, prop));
                }
            }
        }

        /// <summary>
        /// Adds a copy of an event from another scenario: the clone is renamed to be unique with an
        /// "imported" name, its XML key follows that name, and its population is rebound to this
        /// scenario's population of the same name.
        /// </summary>
        public void ImportEvent(HexSimEvent sourceEv) {
            if (sourceEv != null) {
                HexSimEvent ev = (HexSimEvent)sourceEv.Clone();
                Events.SetUniqueName(ev, "imported");
                // The key is reset so the copy does not share the source event's XML identity.
                ev.XmlKey = ev.Name;

                if (ev.Population != null) {
                    // A population this scenario lacks leaves the event with none; a same-named
                    // population object from the source is swapped for this scenario's own.
                    if (!this.PopParams.Contains(ev.Population.Name))
                        ev.Population = null;
                    else if (PopParams[ev.Population.Name] != ev.Population)
                        ev.Population = PopParams[ev.Population.Name];
                }

                // The owner is set before the event is added to the manager.
                ev.TheScenario = this;
                Events.Add(ev);
            }
        }

        /// <summary>
        /// Runs every check and ANDs its result into one MethodResult, so all failure messages are
        /// gathered instead of stopping at the first.
        /// </summary>
        public MethodResult ValidForSimulation() {
            MethodResult result = new MethodResult(true);

            // An empty population set fails directly but still lets the other checks add their
            // messages.
            if (this.PopParams.Empty) {
                result.Status = false;
                result.Text += "No Population data loaded.";
            }

            result.AND(this.PopParams.ValidForSimulation());

            result.AND(this.WSMgr.ValidForSimulation(this));

            result.AND(this.ValidSpatialDataReferences());
            result.AND(this.ValidBarrierReferences());
            result.AND(this.ValidPersistHexMapReferences());
            result.AND(this.ValidPersistStreamPropertyReferences());

            result.AND(this.Events.ValidForSimulation());

            result.AND(this.SimParams.ValidParameters());

            return result;
        }

        /// <summary>
        /// General form of the per-type checks: persisted types go to the event-based checks, and
        /// other types have each referenced name's step sequence validated by the workspace
        /// manager.
        /// </summary>
        private MethodResult ValidSpatialDataSeriesReferences(SeriesType seriesType) {
            MethodResult result = new MethodResult(true);

            if (seriesType == SeriesType.Persisted) {
                result = ValidPersistHexMapReferences();
            } else if (seriesType == SeriesType.PersistedStreamData) {
                result = ValidPersistStreamPropertyReferences();
            } else {
                ISpatialSeriesManager series = _wsMgr.GetManager(seriesType);
                Dictionary<string, SpatialDataRecord> sdd = this.GetSeriesData(seriesType);

                if (series == null)
                    result.SetStatus(MethodResult.FailLevel.Error, String.Format("Cannot validate {0} references: missing series manager.", AttributeUtils.GetDescription(seriesType)));
                else if (sdd == null)
                    result.SetStatus(MethodResult.FailLevel.Error, String.Format("Cannot validate {0} references: missing series dictionary.", AttributeUtils.GetDescription(seriesType)));
                else
                    foreach (string name in sdd.Keys)
                        result.AND(series.ValidSeriesStepSequence(name));
            }

            return result;
        }

        private MethodResult ValidSpatialDataReferences() {
            MethodResult result = new MethodResult(true);
            // Each referenced hexmap must have a valid step sequence in the workspace manager.
            foreach (string name in _spatialData.Keys)
                result.AND(_wsMgr.HMMgr.ValidSeriesStepSequence(name));

            return result;
        }

        private MethodResult ValidBarrierReferences() {
            MethodResult result = new MethodResult(true);
            foreach (string name in _barrierData.Keys)
                result.AND(_wsMgr.BMgr.ValidSeriesStepSequence(name));

            return result;
        }

        /// <summary>
        /// Each persisted hexmap name must be produced by some PersistHexmap event, at top level or
        /// inside nested groups, or a "not found" failure is added for that name.
        /// </summary>
        private MethodResult ValidPersistHexMapReferences() {
            MethodResult result = new MethodResult(true);
            bool found;
            foreach (string name in _persistantData.Keys) {
                found = false;
                foreach (HexSimEvent ev in _evMgr.Sequence) {
                    if ((ev is PersistHexmap) && (((PersistHexmap)ev).HexmapName == name))
                        found = true;

                    if (ev is EventGroup) {
                        // OR-ing keeps a match once found, even if later events do not match.
                        found |= ValidEventGroupPersistHexMapReferences((EventGroup)ev, name);
                    }

                }

                if (!found)
                    result.AND(new MethodResult(false, String.Format("Generated Hexmap \"{0}\" not found.", name)));
            }

            return result;
        }

        /// <summary>
        /// Searches a group and all nested groups for a PersistHexmap that produces the name.
        /// </summary>
        private bool ValidEventGroupPersistHexMapReferences(EventGroup evgrp, string hexmapName) {
            bool result = false;

            foreach (HexSimEvent ev in evgrp.EventList.Sequence) {
                if ((ev is PersistHexmap) && (((PersistHexmap)ev).HexmapName == hexmapName))
                    result = true;

                if (ev is EventGroup)
                    result |= ValidEventGroupPersistHexMapReferences((EventGroup)ev, hexmapName);
            }

            return result;
        }

        /// <summary>
        /// Same check as for persisted hexmaps, applied to stream properties and
        /// PersistStreamProperty events.
        /// </summary>
        private MethodResult ValidPersistStreamPropertyReferences() {
            MethodResult result = new MethodResult(true);
            foreach (string name in _persistantStreamData.Keys) {
                bool found = false;
                foreach (HexSimEvent ev in _evMgr.Sequence) {
                    if ((ev is PersistStreamProperty) && (((PersistStreamProperty)ev).StreamPropertyName == name))
                        found = true;

                    if (ev is EventGroup)
                        found |= ValidEventGroupPersistStreamPropertyReferences((EventGroup)ev, name);
                }

                if (!found)
                    result.AND(new MethodResult(false, String.Format("Generated Stream Property \"{0}\" not found.", name)));
            }

            return result;
        }

        /// <summary>
        /// Searches a group and its nested groups for a PersistStreamProperty that produces the
        /// name.
        /// </summary>
        private bool ValidEventGroupPersistStreamPropertyReferences(EventGroup evgrp, string streamPropertyName) {
            bool result = false;

            foreach (HexSimEvent ev in evgrp.EventList.Sequence) {
                if ((ev is PersistStreamProperty) && (((PersistStreamProperty)ev).StreamPropertyName == streamPropertyName))
                    result = true;

                if (ev is EventGroup)
                    result |= ValidEventGroupPersistStreamPropertyReferences((EventGroup)ev, streamPropertyName);
            }

            return result;
        }

        /// <summary>
        /// Handler signature for the instance Changed event.
        /// </summary>
        public delegate void ChangedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Handler signature for the static ScenarioLoaded event.
        /// </summary>
        public delegate void ScenarioLoadedEventHandler(object sender, System.EventArgs e);
    }
}
