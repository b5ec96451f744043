/*
 * Keeps one population's settings and parts for the scenario that owns it through a
 * PopParametersMgr, and turns every change in them into a single DependencyChanged stream with the
 * population as sender. The constructor builds default parts, forwards their Changed events, and
 * subscribes to the workspace's hex map, barrier and stream network managers so that the spatial
 * sources follow series renames; UnwireEvents must undo those subscriptions when the population
 * leaves. Reload and XMLInitialization read a saved population element into the existing parts,
 * while XMLOutput writes it back. The population type decides which placement sources are active,
 * which are saved and which are validated. ValidForSimulation runs every check that applies and
 * merges their results with AND.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// One population of a scenario (the &lt;population&gt; element): its traits, accumulators,
    /// genetics, affinities and range data, and how it is placed at the start of a simulation.
    /// Changes to any of these reach the events through DependencyChanged, raised with the
    /// population itself as sender.
    /// </summary>
    [Description("Population")]
    public class PopParameters : IRangeCopiable, ISignalChange, INamedComponent
    {
        /// <summary>
        /// Terrestrial populations live on the hexagon grid; aquatic ones on a stream network.
        /// </summary>
        public enum PopulationType
        {
            /// <summary>
            /// XMLOutput saves the member name through ToString and XMLInitialization parses it
            /// back with XMLutil.GetEnum, so renaming a member changes what saved scenario files
            /// must contain.
            /// </summary>
            [Description("Terrestrial")]
            terrestrial = 0,
            [Description("Aquatic")]
            aquatic,
        }

        /// <summary>
        /// Raised from OnDependencyChanged for mate changes, dropped genetics, range copies,
        /// reloads, renames and forwarded part changes; the sender is this population even when a
        /// part caused the change.
        /// </summary>
        public delegate void DependencyChangedEventHandler(object sender, DependencyChangedEventArgs e);
        public event DependencyChangedEventHandler DependencyChanged;

        /// <summary>
        /// Raised only through CallPopulationDeleted, which is internal, so only code in this
        /// assembly can announce a deletion.
        /// </summary>
        public delegate void PopulationDeletedEventHandler(object sender, EventArgs e);
        public event PopulationDeletedEventHandler PopulationDeleted;

        /// <summary>
        /// The owning manager; the constructor uses mgr.TheScenario at once, and TheScenario and
        /// ValidMatePopulation reach the scenario and other populations through it, so it must not
        /// be null.
        /// </summary>
        private PopParametersMgr _mgr;
        private string _name;
        private string _description;
        /// <summary>
        /// Assigned only through SetPopType, so the type and the IsActive flags of the three
        /// placement sources stay in step.
        /// </summary>
        private PopulationType _popType;
        private int _initialSize;
        /// <summary>
        /// When false, no displayColor element is written and _displayColor stays Black.
        /// </summary>
        private bool _hasDisplayColor;
        private Color _displayColor;
        /// <summary>
        /// An empty string means no mate population, which ValidMatePopulation accepts.
        /// </summary>
        private string _matePopulationName;

        private Traits _traits;
        private Accumulators _accumulators;
        private Genetics _genetics;
        /// <summary>
        /// Decides whether the genetics element is written and validated; the _genetics object
        /// itself is kept when this is false.
        /// </summary>
        private bool _useGenetics;
        private Affinities _affinities;
        /// <summary>
        /// CopyRangeFrom replaces this object instead of changing it, so a caller that fetched
        /// RangeData earlier still holds the old object afterwards.
        /// </summary>
        private RangeParameters _rangeData;

        private SpatialDataSource _initializationSpatialData;
        private SpatialDataSource _exclusionSpatialData;
        private bool _excludeIfZero;
        private SpatialDataSource _streamNetworkSpatialData;
        /// <summary>
        /// The stream network placement settings default to "", 0 and 1000 and are checked and
        /// saved only for aquatic populations.
        /// </summary>
        private string _networkInitProperty;
        private double _networkInitMin;
        private double _networkInitMax;

        #region Properties

        /// <summary>
        /// The setter raises no event and checks no uniqueness; PopParametersMgr.Rename validates
        /// the new name and raises the Rename change itself.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string QualifiedName
        {
            // Joins the description text found for this object with the name in the form
            // "<description> ( <name> )".
            get { return String.Format("{0} ( {1} )", AttributeUtils.GetDescription(this), Name); }
        }

        [GlobalData(GlobalDataType.Description)]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public PopParametersMgr PopParamsMgr { get { return _mgr; } }
        /// <summary>
        /// Every use of the scenario in this class goes through the manager.
        /// </summary>
        public Scenario TheScenario { get { return _mgr.TheScenario; } }

        /// <summary>
        /// There is no setter; the type changes only at construction or when XMLInitialization
        /// reads a populationType element.
        /// </summary>
        public PopulationType PopType { get { return _popType; } }

        /// <summary>
        /// The setter accepts any value; a negative size is reported later by ValidInitialSize.
        /// </summary>
        public int InitialSize
        {
            get { return _initialSize; }
            set { _initialSize = value; }
        }

        public bool HasDisplayColor { get { return _hasDisplayColor; } }
        public Color DisplayColor { get { return _displayColor; } }

        /// <summary>
        /// Setting a different name tells the dependents, so mate-related checks are redone.
        /// </summary>
        public string MatePopulationName
        {
            get { return _matePopulationName; }
            set
            {
                // Setting the current name again raises nothing; changing "A" to "B" raises
                // MatePopulationChanged carrying "A" and "B".
                if (_matePopulationName != value)
                {
                    string oldName = _matePopulationName;
                    _matePopulationName = value;
                    OnDependencyChanged(new DependencyChangedEventArgs(ChangeType.MatePopulationChanged, oldName, value));
                }
            }
        }

        public Traits TraitsData { get { return _traits; } }
        public Accumulators AccumulatorData { get { return _accumulators; } }
        public Genetics GeneticsData { get { return _genetics; } }
        public Affinities AffinitiesData { get { return _affinities; } }
        public RangeParameters RangeData { get { return _rangeData; } }

        /// <summary>
        /// Switching genetics off drops all loci.
        /// </summary>
        public bool UseGeneticsData
        {
            get { return _useGenetics; }
            set
            {
                // The flag is stored before the loci are cleared, so handlers of the LocusDelete
                // change already see genetics switched off. Setting true, or false with no loci,
                // raises no event.
                _useGenetics = value;
                if (!_useGenetics && _genetics.Count > 0)
                {
                    _genetics.Clear();
                    OnDependencyChanged(new DependencyChangedEventArgs(ChangeType.LocusDelete));
                }
            }
        }

        // The range sources are exposed so that the scenario counts their series references.
        [Description("Range")]
        [GlobalData(GlobalDataType.SpatialData)]
        public SpatialDataSource RangeSpatialData { get { return _rangeData.RangeSpatialData; } }

        /// <summary>
        /// Like RangeSpatialData, this reads through _rangeData each time, so after a range copy it
        /// returns the source of the new range object.
        /// </summary>
        [Description("Range Barriers")]
        [GlobalData(GlobalDataType.Barrier)]
        public SpatialDataSource Barriers { get { return _rangeData.Barriers; } }

        [Description("Initialization")]
        [GlobalData(GlobalDataType.SpatialData)]
        public SpatialDataSource InitializationSpatialData { get { return _initializationSpatialData; } }

        [Description("Exclusion")]
        [GlobalData(GlobalDataType.SpatialData)]
        public SpatialDataSource ExclusionSpatialData { get { return _exclusionSpatialData; } }

        /// <summary>
        /// True excludes hexagons whose exclusion value is zero; false those whose value is not.
        /// </summary>
        public bool ExcludeIfZero
        {
            get { return _excludeIfZero; }
            set { _excludeIfZero = value; }
        }

        [Description("Stream Network")]
        [GlobalData(GlobalDataType.SpatialData)]
        public SpatialDataSource StreamNetworkSpatialData { get { return _streamNetworkSpatialData; } }

        public string NetworkInitializationProperty
        {
            get { return _networkInitProperty; }
            set { _networkInitProperty = value; }
        }

        public double NetworkInitializationMin
        {
            get { return _networkInitMin; }
            set { _networkInitMin = value; }
        }

        public double NetworkInitializationMax
        {
            get { return _networkInitMax; }
            set { _networkInitMax = value; }
        }

        #endregion Properties

        #region Construction

        /// <summary>
        /// Built only by PopParametersMgr, for a new population or one about to be read from XML.
        /// </summary>
        public PopParameters(string name, PopulationType popType, PopParametersMgr mgr)
        {
            // The fields must be assigned before SetPopType and the event wiring below, since both
            // use the objects created here.
            _mgr = mgr;
            _name = name;
            _description = "";
            _initialSize = 0;
            _hasDisplayColor = false;
            _displayColor = Color.Black;
            _matePopulationName = "";

            _traits = new Traits();
            _accumulators = new Accumulators(this);
            _genetics = new Genetics();
            _useGenetics = false;
            _affinities = new Affinities();
            _rangeData = new RangeParameters(mgr.TheScenario);

            _initializationSpatialData = new SpatialDataSource();
            _exclusionSpatialData = new SpatialDataSource();
            _excludeIfZero = true;
            _streamNetworkSpatialData = new SpatialDataSource(SeriesType.StreamNetwork);
            _networkInitProperty = "";
            _networkInitMin = 0.0;
            _networkInitMax = 1000;

            // Must follow the creation of the three placement sources, because it sets their
            // IsActive flags.
            SetPopType(popType);

            // Changes in the parts are passed on with this population as the sender.
            _traits.Changed += new Traits.ChangedEventHandler(Part_Changed);
            _accumulators.Changed += new Accumulators.ChangedEventHandler(Part_Changed);
            _genetics.Changed += new Genetics.ChangedEventHandler(Part_Changed);
            _affinities.Changed += new Affinities.ChangedEventHandler(Part_Changed);

            // Series renames in the workspace are followed, as events do.
            WorkspaceManager wsm = mgr.TheScenario.WSMgr;
            // UnwireEvents removes these three handlers; until then the series managers keep a
            // reference to this population and keep updating its sources.
            wsm.HMMgr.Renamed += new SpatialSeriesManager<HexMapSeries, HexMap>.RenamedEventHandler(HMMgr_Renamed);
            wsm.BMgr.Renamed += new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.RenamedEventHandler(BMgr_Renamed);
            wsm.SNMgr.Renamed += new SpatialSeriesManager<StreamNetworkSeries, StreamNetwork>.RenamedEventHandler(SNMgr_Renamed);
        }

        /// <summary>
        /// Only the sources that the population type uses are active.
        /// </summary>
        private void SetPopType(PopulationType popType)
        {
            _popType = popType;
            // For aquatic, initialization and exclusion become inactive and the stream network
            // active; for terrestrial it is the other way round.
            bool aquatic = (_popType == PopulationType.aquatic);
            _initializationSpatialData.IsActive = !aquatic;
            _exclusionSpatialData.IsActive = !aquatic;
            _streamNetworkSpatialData.IsActive = aquatic;
        }

        /// <summary>
        /// Detaches the workspace handlers when the population leaves its scenario.
        /// </summary>
        internal void UnwireEvents()
        {
            WorkspaceManager wsm = TheScenario.WSMgr;
            // Removing with a new delegate works because delegates compare equal when their target
            // and method match.
            wsm.HMMgr.Renamed -= new SpatialSeriesManager<HexMapSeries, HexMap>.RenamedEventHandler(HMMgr_Renamed);
            wsm.BMgr.Renamed -= new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.RenamedEventHandler(BMgr_Renamed);
            wsm.SNMgr.Renamed -= new SpatialSeriesManager<StreamNetworkSeries, StreamNetwork>.RenamedEventHandler(SNMgr_Renamed);
        }

        #endregion Construction

        #region Events

        protected virtual void OnDependencyChanged(DependencyChangedEventArgs e)
        {
            // With no subscribers the event field is null, so the change is dropped.
            if (DependencyChanged != null)
                DependencyChanged(this, e);
        }

        /// <summary>
        /// Lets the manager raise a change such as Rename with this population as the sender.
        /// </summary>
        public void CallDependencyChanged(DependencyChangedEventArgs e)
        {
            OnDependencyChanged(e);
        }

        internal void CallPopulationDeleted()
        {
            if (PopulationDeleted != null)
                PopulationDeleted(this, new EventArgs());
        }

        /// <summary>
        /// The part's sender is dropped and the arguments are passed on unchanged.
        /// </summary>
        private void Part_Changed(object sender, DependencyChangedEventArgs e)
        {
            OnDependencyChanged(e);
        }

        private void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // A hex map rename touches every grid source of the population: initialization,
            // exclusion and range. Barrier and stream network renames each touch one source.
            _initializationSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
            _exclusionSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
            // _rangeData is read when the event arrives, so after a range copy the current range
            // source is the one updated.
            _rangeData.RangeSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
        }

        private void BMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            _rangeData.Barriers.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
        }

        private void SNMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            _streamNetworkSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
        }

        #endregion Events

        #region IRangeCopiable

        /// <summary>
        /// The spatial reference is re-bound in this scenario before the range data is replaced
        /// by a clone of the source.
        /// </summary>
        public void CopyRangeFrom(RangeParameters sourceRange)
        {
            // The current range's spatial source and the incoming one are passed with the scenario
            // to SpatialDataSource.Assign before the whole range object is swapped for a clone of
            // the source.
            SpatialDataSource.Assign(_rangeData.RangeSpatialData, sourceRange.RangeSpatialData, TheScenario);
            _rangeData = (RangeParameters)sourceRange.Clone();
            OnDependencyChanged(new DependencyChangedEventArgs(ChangeType.RangeChange));
        }

        /// <summary>
        /// Target-trait data is kept only when the source belongs to this population.
        /// </summary>
        public void CopyRangeFrom(IRangeCopiable rangeDataSource)
        {
            // The source may be a population, an event or another range holder; its range is
            // handled as in the other overload.
            RangeParameters srcRange = rangeDataSource.RangeData;
            SpatialDataSource.Assign(_rangeData.RangeSpatialData, srcRange.RangeSpatialData, TheScenario);
            _rangeData = (RangeParameters)srcRange.Clone();

            // For a source that is neither a population nor an event, srcPop stays null, which
            // never equals this, so the resource targets are cleared. Copying from an event whose
            // Population is this keeps them.
            PopParameters srcPop = null;
            if (rangeDataSource is PopParameters)
                srcPop = (PopParameters)rangeDataSource;
            else if (rangeDataSource is HexSimEvent)
                srcPop = ((HexSimEvent)rangeDataSource).Population;

            if (srcPop != this)
                _rangeData.ResourceTargetData.Clear();

            OnDependencyChanged(new DependencyChangedEventArgs(ChangeType.RangeChange));
        }

        #endregion IRangeCopiable

        #region Reload

        /// <summary>
        /// Reads this population again from the temporary scenario file if there is one, else
        /// from the scenario file. Dependents learn whether the traits changed.
        /// </summary>
        public MethodResult Reload()
        {
            // Starts as success; only the two early returns turn it into an error.
            MethodResult result = new MethodResult(true);
            string sfilepath = TheScenario.XmlFullName;
            string tfilepath = TheScenario.TmpFullName;
            XmlNode node = null;

            // Only the existence of each file is checked; the element is looked up by the
            // population's current Name.
            if (System.IO.File.Exists(tfilepath))
                node = XMLutil.GetSavedElement(tfilepath, "population", Name);
            else if (System.IO.File.Exists(sfilepath))
                node = XMLutil.GetSavedElement(sfilepath, "population", Name);
            else
            {
                result.SetStatus(MethodResult.FailLevel.Error, "No scenario source file to reload from.");
                return result;
            }

            // The error text treats a null node as no population with this name in the file.
            if (node == null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "The Population does not exist in Scenario source file.");
                return result;
            }

            // Taken before reading, so it holds the traits as they were before the reload.
            string oldTraits = TraitsAsString();
            // References are removed before reading and added again afterwards, so the scenario's
            // counts follow any series names that the file changes.
            TheScenario.UpdateSpatialReferences(this, false);
            XMLInitialization(node);
            TheScenario.UpdateSpatialReferences(this, true);

            // For example "Sex[Male,Female];" before and after gives Reload; an added, removed,
            // renamed or reordered trait or value gives ReloadTraitsChanged.
            ChangeType type = (oldTraits == TraitsAsString()) ? ChangeType.Reload : ChangeType.ReloadTraitsChanged;
            OnDependencyChanged(new DependencyChangedEventArgs(type));

            return result;
        }

        /// <summary>
        /// Trait names with their value names, to tell whether a reload changed the traits.
        /// </summary>
        private string TraitsAsString()
        {
            StringBuilder sb = new StringBuilder();
            // The string follows TraitNames order, so the same traits in a different order count
            // as a change.
            foreach (string traitName in _traits.TraitNames)
                sb.AppendFormat("{0}[{1}];", traitName, String.Join(",", _traits.GetTraitValueNames(traitName)));
            return sb.ToString();
        }

        #endregion Reload

        #region XML

        /// <summary>
        /// Reads into the existing parts, so handlers attached to them stay attached. Optional
        /// elements that are absent leave defaults: terrestrial, no genetics, empty sources.
        /// </summary>
        public void XMLInitialization(XmlNode node)
        {
            // Name and initialSize are read without the presence checks used for the optional
            // elements.
            _name = XMLutil.GetString(node, "name");
            _description = node["description"] == null ? "" : XMLutil.GetString(node, "description");

            // Going through SetPopType keeps the sources' IsActive flags in step with the type
            // read.
            PopulationType popType = PopulationType.terrestrial;
            if (node["populationType"] != null)
                popType = (PopulationType)XMLutil.GetEnum(node, "populationType", typeof(PopulationType));
            SetPopType(popType);

            _initialSize = XMLutil.GetInt32(node, "initialSize");

            _hasDisplayColor = (node["displayColor"] != null);
            // The colour is stored as its ARGB integer; without the element, HasDisplayColor is
            // false and the colour is Black.
            _displayColor = _hasDisplayColor ? Color.FromArgb(XMLutil.GetInt32(node, "displayColor")) : Color.Black;

            _matePopulationName = node["matePopulationName"] == null ? "" : XMLutil.GetString(node, "matePopulationName");

            // A missing source element empties the series name, so a reload does not keep the name
            // from before.
            ReadSource(node, "initializationSpatialData", _initializationSpatialData);
            ReadSource(node, "exclusionSpatialData", _exclusionSpatialData);
            // These four settings are only assigned when present; otherwise a reload keeps their
            // current values and a new population keeps its defaults.
            if (node["excludeIfZero"] != null)
                _excludeIfZero = XMLutil.GetBool(node, "excludeIfZero");

            ReadSource(node, "streamNetworkSpatialData", _streamNetworkSpatialData);
            if (node["networkInitializationProperty"] != null)
                _networkInitProperty = XMLutil.GetString(node, "networkInitializationProperty");
            if (node["networkPropertyMin"] != null)
                _networkInitMin = XMLutil.GetDouble(node, "networkPropertyMin");
            if (node["networkPropertyMax"] != null)
                _networkInitMax = XMLutil.GetDouble(node, "networkPropertyMax");

            // Traits first: the range's resource targets are checked against them.
            _traits.XMLInitialization(SubNodeOrEmpty(node, "traits"));
            _accumulators.XMLInitialization(SubNodeOrEmpty(node, "accumulators"));

            // Genetics is in use exactly when the element is present.
            _useGenetics = (node["genetics"] != null);
            // Read even when the element is absent, from an empty element, so the loci are reset
            // in either case.
            _genetics.XMLInitialization(SubNodeOrEmpty(node, "genetics"), TheScenario);

            // Unlike traits, accumulators and genetics, affinities get the node as found, without
            // an empty element in its place.
            _affinities.XMLInitialization(node["affinities"]);

            // Without the element, the current range data is left as it is.
            if (node["rangeParameters"] != null)
                _rangeData.XMLInitialization(node["rangeParameters"], this);
        }

        /// <summary>
        /// The source either reads its element or has its series name emptied.
        /// </summary>
        private static void ReadSource(XmlNode node, string element, SpatialDataSource source)
        {
            if (node[element] != null)
                source.XMLInitialization(node[element]);
            else
                source.SetSeriesName("");
        }

        /// <summary>
        /// CreateElement builds a detached element in the same document; it is not inserted, so the
        /// document read is left unchanged.
        /// </summary>
        private static XmlNode SubNodeOrEmpty(XmlNode node, string element)
        {
            return (node[element] != null) ? node[element] : node.OwnerDocument.CreateElement(element);
        }

        /// <summary>
        /// Writes the &lt;population&gt; element. Placement settings are written for the
        /// population type only: grid sources and mate for terrestrial, stream network settings
        /// for aquatic.
        /// </summary>
        public void XMLOutput(XmlTextWriter xmlw)
        {
            // Element order: identity, placement for the type, range, traits, accumulators,
            // optional genetics, affinities.
            xmlw.WriteStartElement("population");
            xmlw.WriteElementString("name", _name);
            xmlw.WriteElementString("description", _description);
            xmlw.WriteElementString("populationType", _popType.ToString());
            xmlw.WriteElementString("initialSize", _initialSize.ToString());

            // Omitted when there is no colour, so reading the file back gives HasDisplayColor
            // false again.
            if (_hasDisplayColor)
                xmlw.WriteElementString("displayColor", _displayColor.ToArgb().ToString());

            // Settings of the other type are not written; on reading, those sources come back with
            // empty series names.
            if (_popType == PopulationType.aquatic)
            {
                _streamNetworkSpatialData.XMLOutput(xmlw, "streamNetworkSpatialData");
                xmlw.WriteElementString("networkInitializationProperty", _networkInitProperty);
                // Numbers and flags go through XMLutil.MakeString, matching the GetDouble and
                // GetBool used when reading.
                xmlw.WriteElementString("networkPropertyMin", XMLutil.MakeString(_networkInitMin));
                xmlw.WriteElementString("networkPropertyMax", XMLutil.MakeString(_networkInitMax));
            }
            else
            {
                xmlw.WriteElementString("matePopulationName", _matePopulationName);
                _initializationSpatialData.XMLOutput(xmlw, "initializationSpatialData");
                _exclusionSpatialData.XMLOutput(xmlw, "exclusionSpatialData");
                xmlw.WriteElementString("excludeIfZero", XMLutil.MakeString(_excludeIfZero));
            }

            // Range, traits, accumulators and affinities are always written, and an empty part is
            // still written.
            _rangeData.XMLOutput(xmlw, "rangeParameters");
            _traits.XMLOutput(xmlw);
            _accumulators.XMLOutput(xmlw);
            // Written only when in use, which matches reading, where the element's presence sets
            // _useGenetics.
            if (_useGenetics)
                _genetics.XMLOutput(xmlw);
            _affinities.XMLOutput(xmlw);

            xmlw.WriteEndElement();
        }

        #endregion XML

        #region Validation

        /// <summary>
        /// Zero is allowed: an Introduction event can bring the population in instead.
        /// </summary>
        public MethodResult ValidInitialSize()
        {
            // Zero passes and -1 fails with the text given.
            return new MethodResult(_initialSize >= 0, "", "Initial Population Size cannot be negative.");
        }

        /// <summary>
        /// No mate population is fine; a named one must be another population of the scenario.
        /// </summary>
        public MethodResult ValidMatePopulation()
        {
            MethodResult result = new MethodResult(true);
            // An unset mate passes without any further check.
            if (_matePopulationName == "")
                return result;

            // The comparisons are exact and case-sensitive, and a population naming itself is
            // reported even though it exists.
            if (_matePopulationName == _name)
                result.SetStatus(MethodResult.FailLevel.Error, "A population cannot be its own mate population.");
            else if (!_mgr.Contains(_matePopulationName))
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Mate population \"{0}\" does not exist.", _matePopulationName));
            return result;
        }

        public MethodResult ValidNetworkInitializationProperty()
        {
            MethodResult result = new MethodResult(true);
            // Terrestrial populations always pass this check.
            if (_popType == PopulationType.aquatic)
            {
                string networkName = _streamNetworkSpatialData.SeriesName;
                // Without a stream network known to the workspace under the source's series name,
                // the property cannot be checked against one.
                if (!TheScenario.WSMgr.SNMgr.Contains(networkName))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Initialization Property depends on Stream Network, which is unspecified.");
                }
                else if (_networkInitProperty == "")
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Initialization Property cannot be left unspecified.");
                }
                else
                {
                    // The network's own answer is kept unless the fallback below turns a failure
                    // into success.
                    result = TheScenario.WSMgr.SNMgr[networkName].ValidPropertyName(_networkInitProperty);

                    // A generated stream property also counts.
                    if (!result && TheScenario.GetPersistantStreamDataNames().Contains(_networkInitProperty))
                        result = new MethodResult(true);
                }
            }
            return result;
        }

        public MethodResult ValidNetworkInitializationMin()
        {
            MethodResult result = new MethodResult(true);
            // Only aquatic populations are checked; for example -1 fails and 0 passes.
            if (_popType == PopulationType.aquatic && _networkInitMin < 0)
                result.SetStatus(MethodResult.FailLevel.Error, "Initialization Threshold minimum must be at least zero.");
            return result;
        }

        public MethodResult ValidNetworkInitializationMax()
        {
            MethodResult result = new MethodResult(true);
            // With min 10, max 5 fails and 10 passes.
            if (_popType == PopulationType.aquatic && _networkInitMax < _networkInitMin)
                result.SetStatus(MethodResult.FailLevel.Error, "Initialization maximum must be at least as large as minimum.");
            return result;
        }

        /// <summary>
        /// Every check runs and the results are combined, so all problems are listed together.
        /// </summary>
        public MethodResult ValidForSimulation()
        {
            MethodResult result = new MethodResult(true);
            // ValidInitialSize is the one population check that applies to both types.
            result.AND(ValidInitialSize());
            if (_popType == PopulationType.aquatic)
            {
                // Aquatic populations check the stream network source and its three settings, and
                // terrestrial ones check the mate and the two grid sources, each source with the
                // second argument true.
                result.AND(_streamNetworkSpatialData.ValidForSimulation(TheScenario));
                result.AND(ValidNetworkInitializationProperty());
                result.AND(ValidNetworkInitializationMin());
                result.AND(ValidNetworkInitializationMax());
            }
            else
            {
                result.AND(ValidMatePopulation());
                result.AND(_initializationSpatialData.ValidSpatialDataSource(TheScenario, true));
                result.AND(_exclusionSpatialData.ValidSpatialDataSource(TheScenario, true));
            }
            // The traits check receives this population, so it can compare against the other
            // parts.
            result.AND(_traits.ValidForSimulation(this));
            result.AND(_accumulators.ValidForSimulation());
            // Unused genetics is not validated, matching XMLOutput, which does not save it.
            if (_useGenetics)
                result.AND(_genetics.ValidForSimulation());
            result.AND(_affinities.ValidForSimulation());
            return result;
        }

        #endregion Validation
    }
}
