/*
 * Configures a simulation event that ties a hex map series to a stream network series and carries
 * the event's settings: stream property name, an optional associations table, the direction of
 * interaction, a hex scoring mode and a save interval. The event ignores populations: it clears
 * Population, reports IgnoresPopulation as true, accepts any population and does nothing on
 * population changes. XMLInitialization reads each setting from an event node, and XMLOutput
 * writes them back. ValidEventSpecificParameters ANDs the three Valid* checks with the validity of
 * both spatial sources. Series renames and additions in the hex map and stream network managers
 * are passed on to the matching source.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    [ControlType("HexSimGUI.HexMapStreamInteractionCtrl")]
    [Description("Network-Hexmap Interaction")]
    [PopulationTypeRequirement( PopParameters.PopulationType.aquatic )]
    public class HexMapStreamInteraction : HexSimEvent, ICloneable
    {
        /// <summary>
        /// Hex map source; built without a series type and given an empty series name until XML or
        /// the user sets one.
        /// </summary>
        private SpatialDataSource _hexMapSpatialData;
        [GlobalData(GlobalDataType.SpatialData)]
        [Description("HexMap")]
        public SpatialDataSource HexMapSpatialData
        {
            get { return _hexMapSpatialData; }
        }

        /// <summary>
        /// Stream network source; its SeriesNameChanged event is wired to this event's dependency
        /// notification, both here and in each clone.
        /// </summary>
        private SpatialDataSource _streamNetworkSpatialData;
        [Description("Stream Network")]
        [GlobalData(GlobalDataType.SpatialData)]
        public SpatialDataSource StreamNetworkSpatialData
        {
            get { return _streamNetworkSpatialData; }
        }

        private string _streamPropertyName;
        public string StreamPropertyName
        {
            get { return _streamPropertyName; }
            set { _streamPropertyName = value; }
        }

        /// <summary>
        /// After XMLInitialization this flag is true only when a non-empty table name was read;
        /// XMLOutput writes the table name only while it is true.
        /// </summary>
        private bool _useAssociationsTable;
        public bool UseAssociationsTable
        {
            get { return _useAssociationsTable; }
            set { _useAssociationsTable = value; }
        }

        private string _associationsTableName;
        public string AssociationsTableName
        {
            get { return _associationsTableName; }
            set { _associationsTableName = value; }
        }

        /// <summary>
        /// True by default; in this direction a property name not yet on the network can pass
        /// validation, and XMLOutput writes hexScoresMode only when this is true.
        /// </summary>
        private bool _isHexToStream;
        public bool IsHexToStream
        {
            get { return _isHexToStream; }
            set { _isHexToStream = value; }
        }

        private HexMap.StreamInteractionMethod _hexScoresMode;
        public HexMap.StreamInteractionMethod HexScoresMode
        {
            get { return _hexScoresMode; }
            set { _hexScoresMode = value; }
        }

        /// <summary>
        /// Valid range is 0 up to the scenario's step count, inclusive; XMLInitialization leaves
        /// this field unchanged when the node has no saveFrequency element.
        /// </summary>
        private int _saveFrequency;
        public int SaveFrequency
        {
            get { return _saveFrequency; }
            set { _saveFrequency = value; }
        }

        /// <summary>
        /// Serves both as the static element name and as this event's EventName.
        /// </summary>
        private static string _xmlElementName = "hexMapStreamInteractionEvent";
        public static string XmlElementName
        {
            get { return HexMapStreamInteraction._xmlElementName; }
        }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        public override bool IgnoresPopulation
        {
            get { return true; }
        }

        public HexMapStreamInteraction(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // Series names start empty; ValidStreamPropertyName fails while the stream network
            // name is not found in the stream network manager.
            _hexMapSpatialData = new SpatialDataSource();
            _hexMapSpatialData.SetSeriesName("");

            _streamNetworkSpatialData = new SpatialDataSource(SeriesType.StreamNetwork);
            _streamNetworkSpatialData.SetSeriesName("");
            _streamNetworkSpatialData.SeriesNameChanged
                += new SpatialDataSource.SeriesNameChangedHander(_streamNetworkSpatialData_SeriesNameChanged);

            _streamPropertyName = "";
            _useAssociationsTable = false;
            _associationsTableName = "";
            _isHexToStream = true;
            _hexScoresMode = HexMap.StreamInteractionMethod.Mean;

            // Set after the base constructor runs, so any population passed in is discarded.
            Population = null;
        }

        public HexMapStreamInteraction()
            : this(string.Empty, null, null)
        {
        }

        /// <summary>
        /// Replaces both spatial sources in the copy with their own clones, so the copy does not
        /// keep the original's source objects; the copy's handler is then attached to its new
        /// stream source so name changes there raise the copy's dependency event, not the
        /// original's.
        /// </summary>
        public override object Clone()
        {
            HexMapStreamInteraction result = (HexMapStreamInteraction)base.Clone();

            result._hexMapSpatialData = (SpatialDataSource)_hexMapSpatialData.Clone();

            result._streamNetworkSpatialData = (SpatialDataSource)_streamNetworkSpatialData.Clone();
            result._streamNetworkSpatialData.SeriesNameChanged
                += new SpatialDataSource.SeriesNameChangedHander(result._streamNetworkSpatialData_SeriesNameChanged);

            return result;
        }

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Each setting is reset to its default before its optional element is read, so a node
        /// lacking an element yields the default, not the value from an earlier load; saveFrequency
        /// has no reset.
        /// </summary>
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            _hexMapSpatialData.SetSeriesName("");
            if (node["hexMapSpatialData"] != null)
            {
                _hexMapSpatialData.XMLInitialization(node["hexMapSpatialData"]);
            }

            _streamNetworkSpatialData.SetSeriesName("");
            if ( node[ "streamNetworkSpatialData" ] != null)
            {
                _streamNetworkSpatialData.XMLInitialization( node[ "streamNetworkSpatialData" ] );
            }

            _streamPropertyName = "";
            if (node["streamPropertyName"] != null)
            {
                _streamPropertyName = XMLutil.GetString(node, "streamPropertyName");
            }

            _associationsTableName = "";
            // The flag is first set from the element's presence and then recomputed from the text
            // read, so an element with empty text, or no element, leaves the table unused.
            _useAssociationsTable = node["associationsTableName"] != null;
            if (_useAssociationsTable)
            {
                _associationsTableName = XMLutil.GetString(node, "associationsTableName");
            }
            _useAssociationsTable = !string.IsNullOrEmpty( _associationsTableName );

            _isHexToStream = true;
            if (node["hexToStream"] != null)
            {
                _isHexToStream = XMLutil.GetBool(node, "hexToStream");
            }

            _hexScoresMode = HexMap.StreamInteractionMethod.Mean;
            if (node["hexScoresMode"] != null)
            {
                _hexScoresMode = (HexMap.StreamInteractionMethod)(XMLutil.GetEnum(node, "hexScoresMode", typeof(HexMap.StreamInteractionMethod)));
            }

            // If this element is absent, the current value is kept, which for a new instance is
            // zero.
            if (node["saveFrequency"] != null)
            {
                _saveFrequency = XMLutil.GetInt32(node, "saveFrequency");
            }
        }

        /// <summary>
        /// Writes the settings as child elements in a fixed order that XMLInitialization can read
        /// back by name; hexScoresMode is skipped in stream-to-hex mode and reloads as Mean.
        /// </summary>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            _hexMapSpatialData.XMLOutput(xmlw, "hexMapSpatialData");

            _streamNetworkSpatialData.XMLOutput(xmlw, "streamNetworkSpatialData");

            xmlw.WriteElementString("streamPropertyName", _streamPropertyName);
            if (_useAssociationsTable)
            {
                xmlw.WriteElementString("associationsTableName", _associationsTableName);
            }
            xmlw.WriteElementString("hexToStream", XMLutil.MakeString(_isHexToStream));
            if (_isHexToStream)
            {
                xmlw.WriteElementString("hexScoresMode", _hexScoresMode.ToString());
            }
            xmlw.WriteElementString("saveFrequency", _saveFrequency.ToString());

            // These two calls close elements not started in this method, so they must match two
            // start elements written before this method's own output.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }

        /// <summary>
        /// Checks in order and stops at the first failure: the stream network must exist, the
        /// property name must be non-empty, then the network judges the name. In hex-to-stream mode
        /// a name the network does not yet have passes if it is a valid new property name; in
        /// stream-to-hex mode only an existing property passes.
        /// </summary>
        public MethodResult ValidStreamPropertyName()
        {
            MethodResult result = new MethodResult(true);

            string streamNetworkName = _streamNetworkSpatialData.SeriesName;
            if ( !TheScenario.WSMgr.SNMgr.Contains(streamNetworkName))
            {
                string msg = "Specified Stream Property depends on an unspecified or missing Stream Network.";
                result.SetStatus(MethodResult.FailLevel.Error, msg);
            }
            else
                if (_streamPropertyName == "")
                {
                    string msg = "Stream Property cannot be left unspecified.";
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
                else
                    if (IsHexToStream)
                    {
                        result = TheScenario.WSMgr.SNMgr[streamNetworkName].ValidPropertyName(_streamPropertyName);
                        if (!(bool)result)
                        {
                            result = TheScenario.WSMgr.SNMgr[streamNetworkName].ValidNewPropertyName(_streamPropertyName);
                        }
                    }
                    else
                    {
                        result = TheScenario.WSMgr.SNMgr[streamNetworkName].ValidPropertyName(_streamPropertyName);
                    }

            return result;
        }

        /// <summary>
        /// Reports success whenever the table is unused; otherwise checks the scenario, the
        /// workspace manager, workspace validity and a non-empty name in that order, and only then
        /// asks the current workspace about the name.
        /// </summary>
        public MethodResult ValidAssociationsTableName()
        {
            MethodResult result = new MethodResult(true);

            if (_useAssociationsTable)
            {
                string methodIssue = " cannot validate Association Table Name.";

                if (TheScenario == null)
                {
                    string msg = "Scenario reference is null:" + methodIssue;
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
                else if (TheScenario.WSMgr == null)
                {
                    string msg = "Workspace Manager reference is null:" + methodIssue;
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
                else if (!(bool)TheScenario.WSMgr.CurrentWorkspaceIsValid)
                {
                    string msg = "Workspace is invalid:" + methodIssue;
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
                else if (_associationsTableName == "")
                {
                    string msg = "When specified for use, Association Table Name cannot be left blank.";
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
                else
                {
                    result = TheScenario.WSMgr.CurrentWorkspace.ValidAssociationsTableName(_associationsTableName);
                }
            }

            return result;
        }

        /// <summary>
        /// With 100 simulation steps, values 0 through 100 pass, while -1 and 101 fail; any
        /// non-negative value fails when there is no scenario.
        /// </summary>
        public MethodResult ValidSaveFrequency()
        {
            MethodResult result = new MethodResult(true);

            if (_saveFrequency < 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                "Save Interval cannot be less than zero.");
            }
            else
            {
                if (TheScenario == null)
                {
                    result.SetStatus(MethodResult.FailLevel.Error,
                        "Scenario uspecified: cannot validate Save Interval value.");
                }
                else if (_saveFrequency > TheScenario.SimParams.Steps)
                {
                    result.SetStatus(MethodResult.FailLevel.Error,
                        "Save Interval value exceeds simulation time steps.");
                }
            }

            return result;
        }

        public override MethodResult ValidPopulation()
        {
            return new MethodResult(true);
        }

        /// <summary>
        /// Every check runs even after one fails, and their results are combined with AND, so the
        /// result holds the outcome of all of them.
        /// </summary>
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult result = new MethodResult(true);

            result.AND(ValidStreamPropertyName());
            result.AND(ValidAssociationsTableName());
            result.AND(ValidSaveFrequency());

            {
                string methodIssue = "The {0} spatial data is invalid.";

                // A failing spatial check has its text replaced with a message naming which source
                // failed, for example "The HexMap spatial data is invalid.", before it is
                // combined.
                MethodResult validForSimulation = HexMapSpatialData.ValidForSimulation(TheScenario);
                if ( !(bool)validForSimulation )
                {
                	validForSimulation.Text = string.Format(methodIssue, "HexMap");
                }
                result.AND(validForSimulation);

                validForSimulation = StreamNetworkSpatialData.ValidForSimulation(TheScenario);
                if (!(bool)validForSimulation)
                {
                    validForSimulation.Text = string.Format(methodIssue, "Stream Network");
                }
                result.AND(validForSimulation);
            }           

            return result;
        }

        /// <summary>
        /// The hex map source is updated only when the rename keeps the time step, but the
        /// dependency-changed event is raised for every rename.
        /// </summary>
        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            if (e.OldTimeStep == e.NewTimeStep)
            {
                HexMapSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
            }

            OnDependencyChanged(new EventArgs());
        }

        /// <summary>
        /// Registers a scenario reference only when the added series is the one this event's hex
        /// map source names.
        /// </summary>
        protected override void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            if (HexMapSpatialData.SeriesName == e.NewName)
            {
                TheScenario.AddSpatialDataReference(e.NewName);
            }
        }

        /// <summary>
        /// As with the hex map, only renames that keep the time step are applied to the stream
        /// network source.
        /// </summary>
        protected override void SNMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            if (e.OldTimeStep == e.NewTimeStep)
            {
                _streamNetworkSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
            }
        }

        /// <summary>
        /// Registers the added series as a stream network reference only when it matches this
        /// event's stream network source.
        /// </summary>
        protected override void SNMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            if (_streamNetworkSpatialData.SeriesName == e.NewName)
            {
                TheScenario.AddReference(e.NewName, SeriesType.StreamNetwork);
            }
        }

        /// <summary>
        /// Relays the source's dependency change through this event's own notification.
        /// </summary>
        private void _streamNetworkSpatialData_SeriesNameChanged(object sender, DependencyChangedEventArgs e)
        {
            OnDependencyChanged(e);
        }
    }
}
