/*
 * Holds three domain pieces of the simulation model. The first is an introduction event that seeds
 * a population with an initial size, forced trait values and starting spatial data. The second is
 * genetic trait metadata that is read from and written to XML and is validated against loci,
 * allele pairs and thresholds. The third is a per-site record that preallocates trait count arrays
 * from a log header. Setting the introduction's population moves its trait-rename subscription,
 * then switches which of two spatial sources is active (land grid or stream network) and clears
 * the forced traits. Its XML reader mirrors its writer: both choose the active source by the
 * aquatic flag and use one shared element name. Validators build MethodResult values and fold them
 * together with AND.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;

namespace HexSimDomain
{
    #region Events
    #region Introduction

    /// <summary>
    /// Introduction class.
    /// </summary>
    [ControlType("HexSimGUI.IntroductionCtrl")]
    [Description("Introduction")]
    public class Introduction : HexSimEvent
    {
        #region Static Fields

        /// <summary>
        /// One element name serves as both the XML tag and the event name reported by EventName.
        /// </summary>
        private static string _xmlElementName = "introductionEvent";

        public static string XmlElementName
        {
            get { return _xmlElementName; }
        }

        #endregion Static Fields

        #region Instance Fields

        /// <summary>
        /// Unsigned, so ValidInitialSize can only fail on zero.
        /// </summary>
        private uint _initialSize;
        /// <summary>
        /// Maps a trait name to the value forced for it. Entries are renamed or removed as the
        /// population's traits change, and the whole map is emptied whenever the population
        /// changes.
        /// </summary>
        Dictionary<string, string> _forcedTraitValues;

        /// <summary>
        /// The land and stream-network sources are kept with opposite IsActive flags. Which one is
        /// active depends on IsAquatic.
        /// </summary>
        private SpatialDataSource _initializationSpatialData;
        private SpatialDataSource _streamNetworkSpatialData;

        /// <summary>
        /// The network initialization settings matter only for aquatic introductions. They are
        /// written and validated only then, and are reset to "", 0 and 1000 when the population
        /// becomes non-aquatic.
        /// </summary>
        private string _networkInitProperty;
        private double _networkInitMin;
        private double _networkInitMax;

        #endregion Instance Fields

        #region Instance Properties

		public override string EventName
        {
            get { return _xmlElementName; }
        }

        public uint InitialSize
        {
            get { return _initialSize; }
            set { _initialSize = value; }
        }

        [GlobalData(GlobalDataType.SpatialData)]
        [Description("Initialization")]
        public SpatialDataSource InitializationSpatialData
        {
            get { return _initializationSpatialData; }
        }

        [Description("Stream Network")]
        [GlobalData(GlobalDataType.SpatialData)]

        public SpatialDataSource StreamNetworkSpatialData
        {
            get { return _streamNetworkSpatialData; }
        }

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

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public Dictionary<string, string> ForcedTraitValues
        {
            get { return _forcedTraitValues; }
        }

        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                // Reassigning the same population does nothing, so forced traits survive a
                // redundant set.
                if (_pop != value)
                {
                    // The handler must come off the old population before base.Population replaces
                    // _pop. Otherwise the old population's renames would keep reaching this event
                    // and the new one would get a second subscription.
                    if (_pop != null) _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                    base.Population = value;
                    if (_pop != null) _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);

                    // Runs after the new _pop is in place, so IsAquatic reflects the new
                    // population when the sources are switched.
                    UpdatePopulationDependentState();
                }

            }
        }

        /// <summary>
        /// Used to determine if the Introduction is for an aquatic or land species.
        /// </summary>
        /// <remarks>Uses the population referred to by this Introduction.  If the Introduction
        /// does not reference a population, IsAquatic is false.</remarks>
        public bool IsAquatic
        {
            get { return (_pop != null && _pop.PopType == PopParameters.PopulationType.aquatic); }
        }

        #endregion Instance Properties

        #region Constructors

        public Introduction(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // IsAquatic is read twice with the same population, so exactly one of the two sources
            // starts active.
            _initializationSpatialData = new SpatialDataSource();
            _initializationSpatialData.IsActive = !IsAquatic;

            _streamNetworkSpatialData = new SpatialDataSource(SeriesType.StreamNetwork);
            _streamNetworkSpatialData.IsActive = IsAquatic;
            // Series name changes on the stream network are forwarded through OnDependencyChanged
            // (see the handler below).
            _streamNetworkSpatialData.SeriesNameChanged += new SpatialDataSource.SeriesNameChangedHander(_streamNetworkSpatialData_SeriesNameChanged);

            // These defaults are the same values UpdatePopulationDependentState restores for a
            // non-aquatic population.
            _networkInitProperty = "";
            _networkInitMin = 0.0;
            _networkInitMax = 1000;

            _forcedTraitValues = new Dictionary<string, string>();
        }


        /// <summary>
        /// Constructs a new default Introduction with no scenario or population.
        /// </summary>
        public Introduction()
            : this(string.Empty, null, null)
        { }

        #endregion Constructors

        #region Instance Methods

        #region Interface Implementation

        //---------------------------------------------------------------------
        // Clone
        //---------------------------------------------------------------------
        public override object Clone()
        {
            // The dictionary and both sources are replaced with copies, so editing the clone's
            // forced traits or spatial data does not touch the original.
            Introduction clone = (Introduction)base.Clone();
            clone._forcedTraitValues = new Dictionary<string, string>(_forcedTraitValues);
            clone._initializationSpatialData = (SpatialDataSource)_initializationSpatialData.Clone();
            clone._streamNetworkSpatialData = (SpatialDataSource)_streamNetworkSpatialData.Clone();
            // The new handlers are bound to the clone's own methods, so events update the clone
            // rather than the object it was copied from.
            clone._streamNetworkSpatialData.SeriesNameChanged
                += new SpatialDataSource.SeriesNameChangedHander(clone._streamNetworkSpatialData_SeriesNameChanged);
            if (clone._pop != null)
                clone._pop.TraitsData.Renamed += new Traits.RenamedEventHandler(clone.TraitsData_Renamed);
            return clone;
        }

        //---------------------------------------------------------------------
        // PopulationChanged
        //---------------------------------------------------------------------
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // Deleting a trait drops its forced value; Remove is a no-op when the trait had none.
            // Every other change type only triggers the notification below.
            if (args.Type == ChangeType.TraitDelete)
                _forcedTraitValues.Remove(args.OldName);

            OnDependencyChanged(new EventArgs());
        }

        //---------------------------------------------------------------------
        // PopulationDeleted
        //---------------------------------------------------------------------
        public override void PopulationDeleted(object sender, EventArgs args)
        {
            // _pop is cleared before the update, so IsAquatic turns false. The land source becomes
            // active, the stream source and network settings are reset, and forced traits are
            // emptied.
            _pop = null;
            UpdatePopulationDependentState();
            base.PopulationDeleted(sender, args);
        }

        //---------------------------------------------------------------------
        // UnwireEvents
        //---------------------------------------------------------------------
        public override void UnwireEvents()
        {
            // Detaches the trait-rename handler that the Population setter or Clone attached.
            if (_pop != null)
                _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);

            base.UnwireEvents();
        }

        //---------------------------------------------------------------------
        // XMLInitialization
        //---------------------------------------------------------------------

        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            // Reads the required initialSize element.
            _initialSize = XMLutil.GetUInt32(node, "initialSize");

            // Accommodate old-style Introductions that rely on
            // an initializeForStreamNetworks boolean.  If the Population
            // hasn't been loaded yet, there's no way to tell from it
            // whether the Introduction is aquatic or terrestrial, so the
            // element is used instead, falling back to false.
            bool isAquatic = false;

            // A population already assigned takes precedence over the stored
            // initializeForStreamNetworks element. Example: an aquatic population with the element
            // saying false still loads the data as stream-network data.
            if (Population != null)
            {
                // Check the Population first.
                isAquatic = IsAquatic;
            }
            else if (node["initializeForStreamNetworks"] != null)
            {
                // If there's no Population assigned to this Introduction yet,
                // fall back on the initializeForStreamNetworks element.
                isAquatic = XMLutil.GetBool(node, "initializeForStreamNetworks");
            }

            // These three elements are optional; when one is absent, the current value (for a new
            // object, the constructor default) is kept.
            if (node["networkInitializationProperty"] != null)
                _networkInitProperty = XMLutil.GetString(node, "networkInitializationProperty");

            if (node["networkPropertyMin"] != null)
                _networkInitMin = XMLutil.GetDouble(node, "networkPropertyMin");

            if (node["networkPropertyMax"] != null)
                _networkInitMax = XMLutil.GetDouble(node, "networkPropertyMax");

            // The map is emptied before reading. Dictionary.Add throws if the same trait name
            // appears twice under forcedTraits.
            _forcedTraitValues.Clear();
            XmlNodeList forcedNodeList = node.SelectNodes("forcedTraits/trait");
            foreach (XmlNode forcedNode in forcedNodeList)
            {
                string key = XMLutil.GetAttributeAsString(forcedNode, "name");
                string value = XMLutil.GetAttributeAsString(forcedNode, "value");
                _forcedTraitValues.Add(key, value);
            }

            // Both series names are reset first. Then only the source matching isAquatic reads the
            // single initializationSpatialData element, and the other stays blank.
            _initializationSpatialData.SetSeriesName("");
            _streamNetworkSpatialData.SetSeriesName("");
            XmlNode sdsNode = node["initializationSpatialData"];
            if (sdsNode != null)
            {
                SpatialDataSource source = (isAquatic) ? _streamNetworkSpatialData : _initializationSpatialData;
                source.XMLInitialization(sdsNode);
            }
        }

        //---------------------------------------------------------------------
        // XMLOutput
        //---------------------------------------------------------------------

        /// <summary>
        /// Generates the introduction-specific XML.
        /// </summary>
        /// <param name="xmlw">Place to write content.</param>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            // The elements below are the ones XMLInitialization reads back.
            xmlw.WriteElementString("initialSize", _initialSize.ToString());

            // Record whether this Introduction uses stream nets or not.
            xmlw.WriteElementString("initializeForStreamNetworks", XMLutil.MakeString(IsAquatic));

            // Network settings are written only for aquatic introductions. On reload of a land
            // introduction the optional elements are absent, so the defaults stay.
            if (IsAquatic)
            {
                xmlw.WriteElementString("networkInitializationProperty", _networkInitProperty);
                xmlw.WriteElementString("networkPropertyMin", XMLutil.MakeString(_networkInitMin));
                xmlw.WriteElementString("networkPropertyMax", XMLutil.MakeString(_networkInitMax));
            }

            // The forcedTraits element is omitted when empty, which reads back as an empty map
            // because XMLInitialization clears it first.
            if (_forcedTraitValues.Count > 0)
            {
                xmlw.WriteStartElement("forcedTraits");

                foreach (KeyValuePair<string, string> pair in _forcedTraitValues)
                {
                    xmlw.WriteStartElement("trait");
                    xmlw.WriteAttributeString("name", pair.Key);
                    xmlw.WriteAttributeString("value", pair.Value);
                    xmlw.WriteEndElement();
                }

                xmlw.WriteEndElement();
            }

            {
                // Whichever source is active is written under the same element name. On load,
                // XMLInitialization routes it back by the aquatic flag.
                SpatialDataSource sds = (IsAquatic) ? _streamNetworkSpatialData : _initializationSpatialData;
                sds.XMLOutput(xmlw, "initializationSpatialData");

                xmlw.WriteEndElement();
                xmlw.WriteEndElement();
            }
        }

        //---------------------------------------------------------------------
        // ValidInitialSize
        //---------------------------------------------------------------------

        /// <summary>
        /// Checks whether the initial population size is valid, and returns result.
        /// </summary>
        /// <returns>Pass/fail with warning level.</returns>
        public MethodResult ValidInitialSize()
        {
            // InitialSize is unsigned, so "less than one" means exactly zero.
            return new MethodResult(InitialSize != 0, "", "Initial Population is less than one.");
        }

        //---------------------------------------------------------------------
        // ValidNetworkInitializationProperty
        //---------------------------------------------------------------------

        public MethodResult ValidNetworkInitializationProperty()
        {
            // Non-aquatic introductions pass without checks. For aquatic ones the checks run in
            // order: the stream network must exist in the scenario, then the property name must be
            // non-empty, then the network must accept the name.
            MethodResult result = new MethodResult(true);
            if (IsAquatic)
            {
                string networkName = _streamNetworkSpatialData.SeriesName;
                // An unset series name ("") fails here unless the stream network manager holds a
                // network under that name.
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
                    result = TheScenario.WSMgr.SNMgr[networkName].ValidPropertyName(_networkInitProperty);

                    // A name the network rejects still passes when it is one of the scenario's
                    // persistent stream data names.
                    if (!result && TheScenario.GetPersistantStreamDataNames().Contains(_networkInitProperty))
                        result = new MethodResult(true);
                }
            }

            return result;
        }

        public MethodResult ValidNetworkInitializationMin()
        {
            MethodResult result = new MethodResult(true);

            // Only checked for aquatic introductions. Example: a minimum of -0.5 fails, and 0
            // passes.
            if (IsAquatic && _networkInitMin < 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Initialization Threshold minimum must be at least zero.");
            }

            return result;
        }

        public MethodResult ValidNetworkInitializationMax()
        {
            MethodResult result = new MethodResult(true);

            // Equal bounds pass: min 5 and max 5 is valid, while min 5 and max 4 fails.
            if (IsAquatic && _networkInitMax < _networkInitMin)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Initialization maximum must be at least as large as minimum.");
            }

            return result;
        }

        //---------------------------------------------------------------------
        // ValidForcedTraitValues
        //---------------------------------------------------------------------

        public MethodResult ValidForcedTraitValues()
        {
            // Delegates to the shared trait validator with the current population. The final
            // argument is passed as true.
            return Traits.ValidTraitAndValuePairs(_forcedTraitValues, _pop, true);
        }

        //---------------------------------------------------------------------
        // ValidEventSpecificParameters
        //---------------------------------------------------------------------
        /// <summary>
        /// Checks whether parameters specific to derived classes and their XML members are valid and returns the combined result.
        /// </summary>
        /// <returns>MethodResult object with pass or fail, message, and FieldName.</returns>
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult result = new MethodResult(true);

            // ValidInitialSize starts the chain, and each following AND folds in one more check.
            result = ValidInitialSize();
            result.AND(ValidNetworkInitializationProperty());
            result.AND(ValidNetworkInitializationMin());
            result.AND(ValidNetworkInitializationMax());
            result.AND(ValidForcedTraitValues());

            string spatialErrorFormat = "The {0} spatial data is invalid.";

            // An inactive source contributes a passing result, so only the source chosen by the
            // aquatic flag can fail validation.
            MethodResult introValid = new MethodResult(true);
            if (_initializationSpatialData.IsActive)
            {
                // The land source is checked with ValidSpatialDataSource, while the stream source
                // below uses ValidForSimulation. On failure each message is replaced with a
                // generic one naming the source.
                introValid = _initializationSpatialData.ValidSpatialDataSource(TheScenario, true);
                if (!introValid)
                    introValid.Text = string.Format(spatialErrorFormat, "Initialization");
            }

            MethodResult networkValid = new MethodResult(true);
            if (_streamNetworkSpatialData.IsActive)
            {
                networkValid = _streamNetworkSpatialData.ValidForSimulation(TheScenario);
                if (!networkValid)
                    networkValid.Text = string.Format(spatialErrorFormat, "Stream Network");
            }

            // The spatial results are combined last, after all the parameter checks.
            result.AND(introValid);
            result.AND(networkValid);

            return result;
        }

        //---------------------------------------------------------------------
        // SetDefaultLogParameters
        //---------------------------------------------------------------------

        /// <summary>
        /// Sets the default log parameters specific to this event and non-recursive.
        /// </summary>
        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
        }

        #region Wiring

        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // Only renames that keep the same time step are applied. Each one is followed by a
            // dependency notification.
            if (e.OldTimeStep == e.NewTimeStep)
            {
                _initializationSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
                OnDependencyChanged(new EventArgs());
            }
        }

        protected override void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            // When a series is added under the name this source already refers to, the scenario
            // records a reference to it.
            if (_initializationSpatialData.SeriesName == e.NewName)
                TheScenario.AddReference(e.NewName, _initializationSpatialData.SeriesType);
        }

        protected override void SNMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // Same time-step rule as for the land source, applied to the stream network source.
            if (e.OldTimeStep == e.NewTimeStep)
                _streamNetworkSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
        }

        protected override void SNMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            if (_streamNetworkSpatialData.SeriesName == e.NewName)
                TheScenario.AddReference(e.NewName, _streamNetworkSpatialData.SeriesType);
        }

        #endregion Wiring

        #endregion Interface Implementation

        #region Event Handlers

        /// <summary>
        /// Moves a forced value to the trait's new name. Example: {"Sex":"Male"} becomes
        /// {"Gender":"Male"} when Sex is renamed to Gender. If the new name already has an entry,
        /// both entries are left as they are.
        /// </summary>
        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            //Check to see if forced traits data contains the old name
            if (_forcedTraitValues.ContainsKey(e.OldName) && !_forcedTraitValues.ContainsKey(e.NewName))
            {
                //If it does, copy contents and then delete old copy
                _forcedTraitValues.Add(e.NewName, _forcedTraitValues[e.OldName]);
                _forcedTraitValues.Remove(e.OldName);
            }

            // Dependents are notified even when no forced value was affected.
            OnDependencyChanged(new EventArgs());
        }

        private void _streamNetworkSpatialData_SeriesNameChanged(object sender, DependencyChangedEventArgs e)
        {
            OnDependencyChanged(e);
        }

        #endregion

        /// <summary>
        /// Activates the source that matches IsAquatic and clears the other against the scenario.
        /// Each field is null-checked before use.
        /// </summary>
        private void UpdatePopulationDependentState()
        {
            if (IsAquatic)
            {
                if (_initializationSpatialData != null)
                {
                    _initializationSpatialData.Clear(TheScenario);
                    _initializationSpatialData.IsActive = false;
                }

                if (_streamNetworkSpatialData != null)
                {
                    _streamNetworkSpatialData.IsActive = true;
                }
            }
            else
            {
                if (_initializationSpatialData != null)
                {
                    _initializationSpatialData.IsActive = true;
                }
                if (_streamNetworkSpatialData != null)
                {
                    _streamNetworkSpatialData.Clear(TheScenario);
                    _streamNetworkSpatialData.IsActive = false;

                    // The network settings return to the constructor defaults whenever the
                    // population is not aquatic.
                    _networkInitProperty = "";
                    _networkInitMin = 0.0;
                    _networkInitMax = 1000;
                }
            }

            // Forced values name traits of the previous population, so they are dropped on every
            // population change.
            if (_forcedTraitValues != null)
                _forcedTraitValues.Clear();
        }

        #endregion Instance Methods

    } // end of Introduction

    #endregion Introduction
    #endregion Events

    #region Traits

    /// <summary>
    /// Trait metadata whose values are tied to a genetic locus and to allele pair selection
    /// likelihoods.
    /// </summary>
    [Description("Genetic")]
    public class GeneticTraitInfo : TraitInfo
    {
        #region Instance Fields

        /// <summary>
        /// An empty name means the locus is unspecified, which ValidLocus reports as an error.
        /// </summary>
        string _locusName;

        #endregion Instance Fields

        #region Instance Properties

        [GlobalData(GlobalDataType.Locus)]
        [Description("Locus")]
        public string LocusName
        {
            get { return _locusName; }
            set { _locusName = value; }
        }

        #endregion Instance Properties

        #region Constructors

        public GeneticTraitInfo(string name) : base(name)
        {
            _locusName = "";
        }

        public GeneticTraitInfo(GeneticTraitInfo srcInfo) : base(srcInfo)
        {
            // Copies the locus name and description on top of what the base copy constructor sets.
            _locusName = srcInfo.LocusName;
            _description = srcInfo.Description;
        }

        public GeneticTraitInfo(XmlNode node) : base(node) { }

        #endregion Constructors

        #region Instance Methods

        public override object Clone()
        {
            // Cloning goes through the copy constructor.
            GeneticTraitInfo clone = new GeneticTraitInfo(this);
            return clone;
        }

        public void SetNumberOfAllelePairs(int numberOfAlleles)
        {
            // The foreach casts every value, so calling this with any non-genetic value present
            // throws InvalidCastException.
            foreach (GeneticTraitValue value in Values)
                value.SetNumberOfAllelePairs(numberOfAlleles);
        }

        public override void XMLInitialization(XmlNode node)
        {
            // A node whose name is not geneticTrait aborts loading with a HexSimException that
            // carries the check's text.
            MethodResult result = XMLutil.ConfirmNodeName(node, "geneticTrait");
            if (!result) throw new HexSimException(result.Text);
            _name = XMLutil.GetAttributeAsString(node, "name");
            // Uses the locus attribute when present and falls back to the accumulator attribute
            // otherwise. XMLOutput always writes locus, so a reloaded file no longer needs the
            // fallback.
            if (node.Attributes["locus"] != null)
                _locusName = XMLutil.GetAttributeAsString(node, "locus");
            else _locusName = XMLutil.GetAttributeAsString(node, "accumulator");  // Old variable name
            // Existing values are cleared before the new ones are read, so loading replaces rather
            // than merges.
            Clear();
            XmlNodeList valueNodes = node.SelectNodes("value");
			foreach (XmlNode vNode in valueNodes)
			{   // Only genetically represented values (a <value> containing a <mapping>) are read.
				if (vNode["mapping"] != null)
				{
					ITraitValue value = new GeneticTraitValue(vNode);
					base.Add(value.Name, value);
				}	
			}
			// The description is optional; when it is absent, the current description is kept.
			if (node["description"] != null) 
                _description = node["description"].InnerText;
            
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("geneticTrait");
            xmlw.WriteAttributeString("name", this.Name);
            // Name and locus are written as attributes, followed by one element per value and a
            // description element.
            xmlw.WriteAttributeString("locus", _locusName);
            foreach (ITraitValue v in Values)
            {
                v.XMLOutput(xmlw);
            }
            xmlw.WriteElementString("description", _description);
            xmlw.WriteEndElement();
        }

        public MethodResult ValidLocus(PopParameters pop)
        {
            MethodResult result = new MethodResult(true);

            // pop is dereferenced here, so it must not be null. The empty-name check comes before
            // the existence check.
            List<string> lociNames = new List<string>(pop.GeneticsData.LociNames);
            if (_locusName == "")
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Locus cannot be left unspecified.");
            }
            else if (!(lociNames.Contains(_locusName)))
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Specified locus does not exist.");
            }
            return result;
        }

        public MethodResult ValidPercentLikelihoodColumn(int col)
        {
            MethodResult result = new MethodResult(true);

            // Adds up column col's PercentLikelihood across all values. Returns at once with an
            // error as soon as a value has too few allele pairs for that column.
            decimal sum = 0.0m;
            foreach (GeneticTraitValue value in Values)
                if (col < value.AllelePairs.Count)
                    sum += (decimal)value.AllelePairs[col].PercentLikelihood;
                else
                {
                    result.SetStatus(MethodResult.FailLevel.Error, string.Format("Column {0} does not exist.", col));
                    return result;
                }



            // An empty trait passes. The sum is kept in decimal and compared with 100, so
            // likelihoods of 33.3, 33.3 and 33.4 pass.
            if ((Count > 0) && (sum != 100.0m))
            {
                // The message names the column by the mapping text of the first value's pair in
                // that column.
                result.SetStatus(MethodResult.FailLevel.Error, string.Format("Column {0} does not sum to 100%", ((GeneticTraitValue)this[0]).AllelePairs[col].MappingPairText));
            }


            return result;
        }

        public MethodResult ValidThresholdValues()
        {
            MethodResult result = new MethodResult(true);

            // Thresholds are used as float keys, so two values count as duplicates only when their
            // thresholds are exactly equal.
            Dictionary<float, ITraitValue> thresholdValues = new Dictionary<float, ITraitValue>();
            //check to see if threshold values are valid
            bool invalidThresholdValues = false;
            bool orderIncorrect = false;
            bool nonUniqueValue = false;

            // Walks the values from index 0 up to the first GeneticTraitValue. Every value before
            // it is cast to AccumulatedTraitValue.
            for (int i = 0; i < Count; i++)
            {
                //If the first GeneticTraitValue shows up, break out of loop
                if (this[i] is GeneticTraitValue)
                    break;

                AccumulatedTraitValue thisValue = (AccumulatedTraitValue)this[i];
                MethodResult thresholdResult = thisValue.ValidThreshold();
                if (!thresholdResult)
                    invalidThresholdValues = true;

                // Example: thresholds 1, 3, 3 set nonUniqueValue, and 1, 5, 2 set orderIncorrect
                // because 5 > 2.
                if (thresholdValues.ContainsKey(thisValue.Threshold))
                    nonUniqueValue = true;
                else
                    thresholdValues.Add(thisValue.Threshold, thisValue);

                int nextIndex = i + 1;
                // A threshold is compared only with the value right after it, and only if that
                // value is also accumulated. So the last accumulated value is never compared with
                // a following genetic one.
                if (nextIndex < Count && this[nextIndex] is AccumulatedTraitValue)
                {
                    AccumulatedTraitValue nextValue = (AccumulatedTraitValue)this[nextIndex];
                    if (thisValue.Threshold > nextValue.Threshold)
                    {
                        orderIncorrect = true;
                    }
                }
            }

            // Passes only when none of the three problems was found. Each problem found adds its
            // message, separated from the previous one by a newline.
            result.Status = !invalidThresholdValues && !nonUniqueValue && !orderIncorrect;
            if (invalidThresholdValues == true)
                result.Text = "Some Threshold values are invalid.";
            if (nonUniqueValue)
            {
                if (invalidThresholdValues)
                    result.Text += "\n";
                result.Text += "Threshold values must be unique.";
            }
            if (orderIncorrect)
            {
                if (invalidThresholdValues || nonUniqueValue)
                    result.Text += "\n";
                result.Text += "Threshold values must be in ascending order.";
            }

            return result;
        }

        public MethodResult ValidTraitValues()
        {
            // The per-value checks run only if the value count check passes.
            MethodResult result = ValidTraitValueCount();
            if (result)
            {
                int numberOfAlleles = -1;
                int numberOfNonMappedValues = 0;
                int numberOfConflicting = 0;
                int numberOfInvalidValues = 0;

                foreach (ITraitValue value in Values)
                {
                    GeneticTraitValue gtValue = value as GeneticTraitValue;
                    if (gtValue == null)
                        numberOfNonMappedValues++;
                    else
                    {
                        // The first genetic value fixes the expected pair count. Example: if it
                        // has 3 pairs, a later value with 2 counts as conflicting. If there is no
                        // genetic value, the count stays -1 and the column loop below does
                        // nothing.
                        if (numberOfAlleles < 0)
                            numberOfAlleles = gtValue.AllelePairs.Count;

                        // A value whose pair count conflicts is not checked with
                        // ValidForSimulation.
                        if (numberOfAlleles != gtValue.AllelePairs.Count)
                            numberOfConflicting++;
                        else if (!gtValue.ValidForSimulation())
                            numberOfInvalidValues++;
                    }
                }

                if (numberOfNonMappedValues > 0)
                    result.AND(new MethodResult(MethodResult.FailLevel.Error, string.Format("{0} Trait {1} are not Genetic Trait {1}", numberOfNonMappedValues, numberOfNonMappedValues > 1 ? "Values" : "Value")));

                if (numberOfConflicting > 0)
                    result.AND(new MethodResult(MethodResult.FailLevel.Error, "The number of allele pairs differs for some of the Trait Values."));

                if (numberOfInvalidValues > 0)
                    result.AND(new MethodResult(MethodResult.FailLevel.Error, "Some of the Trait Values contain invalid data."));

                // If everything above is valid, then check the columns...
                int invalidColumnCount = 0;
                // Likelihood columns are checked only when everything so far is valid. Each
                // failing column adds to the count, but only one combined message is reported.
                if (result)
                    for (int i = 0; i < numberOfAlleles; i++)
                        if (!ValidPercentLikelihoodColumn(i))
                            invalidColumnCount++;

                if (invalidColumnCount > 0)
                    result.AND(new MethodResult(MethodResult.FailLevel.Error, "Some allele pair selection likelihoods to not sum to 100%."));
            }


            return result;
        }

        public override MethodResult ValidInfoSpecificParameters(PopParameters pop)
        {
            // The locus is checked first, then the values, and both outcomes are combined.
            MethodResult result = ValidLocus(pop);
            result.AND(ValidTraitValues());

            return result;
        }

        #endregion Instance Methods
    }

    #endregion Traits

    #region Log Stuff

    /// <summary>
    /// Class to hold the individual pop data for a particular stream network patch on a particular timestep.
    /// 
    /// The class only holds data that is passed into the constructor.  You must update this class if you want different information from the log.
    /// 
    /// </summary>
    public class StreamSiteData
    {
        /// <summary>
        /// Starts at zero; the constructor sets no other value.
        /// </summary>
        public uint numIndivs;
        public Dictionary<string, uint[]> traitCounts;

        /// <summary>
        /// For each requested trait that the header lists for population pop, allocates a zeroed
        /// count array with one slot per entry the header holds for that trait. Traits the header
        /// lacks get no entry, and a repeated trait name makes Dictionary.Add throw.
        /// </summary>
        public StreamSiteData(List<string> traits, LogFileHeader head, uint pop)
        {
            traitCounts = new Dictionary<string, uint[]>();
            numIndivs = 0;

            foreach (string trait in traits)
            {
                //lookup the dimension and create the stuff
                uint[] count = null;
                // IndexOfKey returns -1 for an unknown trait, so unknown traits are skipped rather
                // than failing.
                if (head.Traits[pop].IndexOfKey(trait) != -1)
                {
                    count = new uint[head.Traits[pop][trait].Count];
                    traitCounts.Add(trait, count);
                }
            }
        }
    }




    #endregion
}
