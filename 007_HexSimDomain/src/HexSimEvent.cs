/*
 * Holds the state and behaviour shared by every simulation event: name, population link, display
 * color, time-step triggers, log-parameter flags, XML save and reload, and validation. Assigning
 * Population or TheScenario moves this event's subscriptions from the old object to the new one,
 * so it hears population changes and deletions and spatial-series renames and additions. XMLOutput
 * writes an outer "event" element carrying the trigger attributes around an inner element named by
 * EventName; Reload and XMLInitialization read that same shape back. ValidForSimulation merges
 * name, population, subclass, trigger and log checks into one MethodResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Reflection;

using HexSimDomain;


namespace HexSimDomain
{
    /// <summary>
    /// HexSimEvent is an abstract base class from which specific event types derive.
    /// </summary>
    public abstract class HexSimEvent : ICloneable, ILogParameters, INamedComponent, ISignalChange
    {
        // Used to notify outside objects that the data the event relies on has changed
        public delegate void DependencyChangedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Raised through OnDependencyChanged by PopulationDeleted, Reload, CallDependencyChanged
        /// and SetLogParameter when signalChange is true; Clone resets it so the clone starts with
        /// no subscribers.
        /// </summary>
        public event DependencyChangedEventHandler DependencyChanged;
        private string _name;
        /// <summary>
        /// Key of the element this event was last saved or loaded under; Reload looks up the saved
        /// element with it. XMLOutput and XMLInitialization reset it to Name, so after a rename it
        /// still points at the saved element until the next write.
        /// </summary>
        private string _xmlKey;
        private string _description;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string XmlKey
        {
            get { return _xmlKey; }
            set { _xmlKey = value; }
        }

        /// <summary>
        /// Combines the class description attribute with the instance name; for a description "D"
        /// and name "N" the result is "D ( N )". It is the default qualifiedName written by
        /// XMLOutput and appears in ValidName's message.
        /// </summary>
        public string QualifiedName
        {
            get { return String.Format("{0} ( {1} )", AttributeUtils.GetDescription(GetType()), Name); }
        }

        /// <summary>
        /// Base events use a population; subclasses can override this to report otherwise.
        /// </summary>
        public virtual bool IgnoresPopulation { get { return false; } }

        [GlobalData(GlobalDataType.Description)]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        protected PopParameters _pop;
        public virtual PopParameters Population
        {
            get { return _pop; }
            set
            {
                // Acts only when the reference really changes, so assigning the same population
                // again neither doubles the subscriptions nor broadcasts.
                if (_pop != value)
                {
                    // Detach from the old population first, so it no longer calls this event's
                    // handlers.
                    if (_pop != null)
                    {
                        _pop.DependencyChanged -= new PopParameters.DependencyChangedEventHandler(this.PopulationChanged);
                        _pop.PopulationDeleted -= new PopParameters.PopulationDeletedEventHandler(this.PopulationDeleted);
                    }

                    // The previous value tells a switch of population apart from a first
                    // assignment; only a switch touches the color below.
                    PopParameters oldPop = _pop;
                    _pop = value;

                    if (_pop != null)
                    {
                        _pop.DependencyChanged += new PopParameters.DependencyChangedEventHandler(this.PopulationChanged);
                        _pop.PopulationDeleted += new PopParameters.PopulationDeletedEventHandler(this.PopulationDeleted);

                        // On a switch the event takes the new population's color, or White when
                        // that population has none; since the DisplayColor setter marks the color
                        // as set, both paths leave HasDisplayColor true. A first assignment, as
                        // from the constructor, leaves the color alone.
                        if (oldPop != null && _pop.HasDisplayColor && this.DisplayColor != _pop.DisplayColor)
                            this.DisplayColor = _pop.DisplayColor;
                        if (oldPop != null && !_pop.HasDisplayColor)
                            this.DisplayColor = Color.White;
                    }
                    // Reads _scenario without a null check, which is why the constructor stores
                    // _scenario before assigning Population. Setting null also broadcasts.
                    if (_scenario.Events != null) _scenario.Events.BroadcastHexSimEventChanged();
                }
            }
        }

        /// <summary>
        /// Empty string when there is no population or its name is null; ValidPopulation looks the
        /// population up by this name.
        /// </summary>
        public string PopulationName { get { return (_pop != null) ? (_pop.Name ?? "") : ""; } }

        /// <summary>
        /// Saved by XMLOutput and read back by XMLInitialization; Clone resets it to false.
        /// </summary>
        protected bool _permanent;
        public bool Permanent
        {
            get { return _permanent; }
            set { _permanent = value; }
        }

        private Scenario _scenario;
        /// <summary>
        /// Setting a scenario detaches the six spatial-series handlers from the old scenario's
        /// workspace managers and attaches them to the new one. Re-assigning the same scenario
        /// removes and re-adds them, so they are not doubled. The constructor stores _scenario
        /// directly, so these subscriptions exist only after this setter has been used.
        /// </summary>
        public Scenario TheScenario
        {
            get
            {
                return _scenario;
            }
            set
            {
                if (_scenario != null)
                {
                    // NOTE: use caution with this:  lots of things may not be in correct sequence when _scenario is null
                    // Try to avoid use of HexSimEvent.TheScenario for any logic involving spatial series

                    _scenario.WSMgr.HMMgr.Renamed -= new SpatialSeriesManager<HexMapSeries, HexMap>.RenamedEventHandler(this.HMMgr_Renamed);
                    _scenario.WSMgr.HMMgr.Added -= new SpatialSeriesManager<HexMapSeries, HexMap>.AddedEventHandler(this.HMMgr_Added);
                    _scenario.WSMgr.BMgr.Renamed -= new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.RenamedEventHandler(this.BMgr_Renamed);
                    _scenario.WSMgr.BMgr.Added -= new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.AddedEventHandler(this.BMgr_Added);
                    _scenario.WSMgr.SNMgr.Renamed -= new SpatialSeriesManager<StreamNetworkSeries, StreamNetwork>.RenamedEventHandler(this.SNMgr_Renamed);
                    _scenario.WSMgr.SNMgr.Added -= new SpatialSeriesManager<StreamNetworkSeries, StreamNetwork>.AddedEventHandler(this.SNMgr_Added);
                }

                _scenario = value;

                if (_scenario != null)
                {
                    _scenario.WSMgr.HMMgr.Renamed += new SpatialSeriesManager<HexMapSeries, HexMap>.RenamedEventHandler(this.HMMgr_Renamed);
                    _scenario.WSMgr.HMMgr.Added += new SpatialSeriesManager<HexMapSeries, HexMap>.AddedEventHandler(this.HMMgr_Added);
                    _scenario.WSMgr.BMgr.Renamed += new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.RenamedEventHandler(this.BMgr_Renamed);
                    _scenario.WSMgr.BMgr.Added += new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.AddedEventHandler(this.BMgr_Added);
                    _scenario.WSMgr.SNMgr.Renamed += new SpatialSeriesManager<StreamNetworkSeries, StreamNetwork>.RenamedEventHandler(this.SNMgr_Renamed);
                    _scenario.WSMgr.SNMgr.Added += new SpatialSeriesManager<StreamNetworkSeries, StreamNetwork>.AddedEventHandler(this.SNMgr_Added);
                }
            }
        }

        protected Color _displayColor;
        /// <summary>
        /// Any assignment, even Black or White, marks the color as set; only ClearDisplayColor
        /// clears the flag, and XMLOutput writes displayColor only while it is set.
        /// </summary>
        public Color DisplayColor { get { return _displayColor; } set { _displayColor = value; _hasDisplayColor = true; } }
        protected bool _hasDisplayColor;
        public bool HasDisplayColor { get { return _hasDisplayColor; } }

        /// <summary>
        /// Only-once trigger step; -1 means unset. It excludes the start, stop and period fields,
        /// as ValidTimestep enforces.
        /// </summary>
        private int _timestep;
        public int Timestep { get { return _timestep; } set { _timestep = value; } }
        private bool _eventOff;
        public bool EventOff { get { return _eventOff; } set { _eventOff = value; } }
        /// <summary>
        /// Start of the trigger window; -1 means unset.
        /// </summary>
        private int _initialTimestep;
        public int InitialTimestep { get { return _initialTimestep; } set { _initialTimestep = value; } }
        /// <summary>
        /// End of the trigger window; -1 means unset.
        /// </summary>
        private int _finalTimestep;
        public int FinalTimestep { get { return _finalTimestep; } set { _finalTimestep = value; } }
        /// <summary>
        /// Interval of the repeating trigger; -1 means unset.
        /// </summary>
        private int _period;
        public int Period { get { return _period; } set { _period = value; } }
        private int _periodSteps;
        public int PeriodSteps { get { return _periodSteps; } set { _periodSteps = value; } } // number of steps per period

        /// <summary>
        /// The order of steps matters: _scenario is stored before Population because the Population
        /// setter reads _scenario.Events. SetDefaultLogParameters is virtual and runs here, so a
        /// subclass override executes before that subclass's own constructor body.
        /// ClearDisplayColor runs last, so every new event starts with no color set.
        /// </summary>
        public HexSimEvent(string name, Scenario scenario, PopParameters population)
        {
            this.Name = name;
            _xmlKey = name;
            this.Description = "";
            _scenario = scenario;
            this.Population = population;
            this.Permanent = false;
            this.SetDefaultLogParameters();
            this.ClearDisplayColor();

            // All trigger fields start at -1, the "unset" value that the validators, ClearTriggers
            // and Reload use.
            this._timestep = -1;
            this._initialTimestep = -1;
            this._finalTimestep = -1;
            this._period = -1;
            this._periodSteps = -1;
        }

        /// <summary>
        /// Log flags keyed by parameter; the base type leaves it empty and SetDefaultLogParameters
        /// overrides decide which keys exist. LogParametersCopy hands out a separate dictionary, so
        /// edits to the copy do not reach the event.
        /// </summary>
        protected Dictionary<LogParams, bool> _logParams;
        protected Dictionary<LogParams, bool> LogParametersCopy { get { return new Dictionary<LogParams, bool>(_logParams); } }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone shares _pop and _scenario and
        /// copies the triggers and color. The spatial managers hold delegates bound to the
        /// original, so the clone receives no spatial-series notifications. Its Name is blank, and
        /// ValidName fails until a name is assigned.
        /// </summary>
        public virtual object Clone()
        {
            HexSimEvent clone = (HexSimEvent)this.MemberwiseClone();

            // the clone gets its own copy of the log parameter table
            clone._logParams = new Dictionary<LogParams, bool>(_logParams);
            // the clone starts with no subscribers of its own
            clone.DependencyChanged = null;
            // The event delegate fields were copied too; without clearing them the source's
            // subscribers would receive the clone's notifications.
            clone.Deleted = null;

            clone.Name = "";    // clone should have its own unique name
            // The population's existing subscriptions are bound to the original, so the clone
            // needs its own handlers to hear changes and deletion.
            if (_pop != null)
            {
                // wire events for the clone
                _pop.DependencyChanged += new PopParameters.DependencyChangedEventHandler(clone.PopulationChanged);
                _pop.PopulationDeleted += new PopParameters.PopulationDeletedEventHandler(clone.PopulationDeleted);
            }

            clone.Permanent = false;    // clone not permanent by default

            return clone;
        }

        #region HexSimEvent functions

        /// <summary>
        /// Black is only a placeholder; the false flag makes XMLOutput omit displayColor.
        /// </summary>
        public void ClearDisplayColor() { _displayColor = Color.Black; _hasDisplayColor = false; }

        /// <summary>
        /// Returns every trigger to unset and, unlike the constructor, also turns EventOff back to
        /// false.
        /// </summary>
        public void ClearTriggers()
        {
            this._eventOff = false;
            this._timestep = -1;
            this._initialTimestep = -1;
            this._finalTimestep = -1;
            this._period = -1;
            this._periodSteps = -1;
        }

        /// <summary>
        /// Used by XMLOutput as the name of the inner element inside "event".
        /// </summary>
        public abstract string EventName { get; }

        //Static Functions
        /// <summary>
        /// Returns list of all non-abstract event subtypes
        /// </summary>
        /// <returns></returns>
        public static List<Type> GetEventSubTypes()
        {
        	// Collects every type in the named module that derives from HexSimEvent at any depth;
        	// IsSubclassOf excludes HexSimEvent itself.
        	List<Type> eventSubTypes = new List<Type>();
            // The statment below gets all the reflection of the assembly - only gets loaded libraries right now
            Assembly.GetExecutingAssembly().GetModules();

            // We are referencing GetExecutingAssembly, so best to explicitly name the location
            Module eventModule = Assembly.GetExecutingAssembly().GetModule("HexSim nongui.dll");  //patch to hexsim nongui.dll

            Type[] types = eventModule.GetTypes();
            foreach (Type type in types)
            {
                if (type.IsSubclassOf(typeof(HexSimEvent)))
                {
                	 eventSubTypes.Add(type);
                }
            }

            // Remove any Abstract types -- they don't go in the generic list.
            List<Type> abstractTypes = new List<Type>();
            // A collected type is dropped when it is the direct base of another collected type.
            // Example: with A deriving from HexSimEvent and B from A, both are collected, B's base
            // A is in the list, so only B remains. The choice rests on derivation, not on
            // Type.IsAbstract.
            foreach(Type t in eventSubTypes)
            {
                if(!abstractTypes.Contains(t.BaseType) && eventSubTypes.Contains(t.BaseType))
                {
                    abstractTypes.Add(t.BaseType);
                }
            }

            // Removal happens in a second pass because changing eventSubTypes while enumerating it
            // would throw.
            foreach(Type t in abstractTypes)
            {
                eventSubTypes.Remove(t);
            }

            return eventSubTypes;
        }

        // The subclasses should implement a method to handle this event
        public abstract void PopulationChanged(object sender, DependencyChangedEventArgs args);

        /// <summary>
        /// Clearing Population unsubscribes from the deleted population and broadcasts to the
        /// scenario; listeners of this event are then told through DependencyChanged.
        /// </summary>
        public virtual void PopulationDeleted(object sender, System.EventArgs args)
        {
            Population = null;
            OnDependencyChanged(new EventArgs()); // pop has been nulled
        }

        /// <summary>
        /// Multiplies the number of values of each named trait found in the population; names it
        /// lacks are skipped. Example: traits with 3 and 4 values give 12. An empty list or no
        /// population gives 0, and a list with no matching trait gives 1.
        /// </summary>
        public int TraitCombinationCount(IList<string> traitNames)
        {
            int count = 0;
            if (_pop == null) return 0;

            if (traitNames.Count > 0)
            {
                count = 1;
                foreach (string name in traitNames)
                {
                    if (_pop.TraitsData.Contains(name))
                    {
                        TraitInfo info = _pop.TraitsData.GetClone(name);
                        count *= info.Values.Count;
                    }
                }
            }

            return count;
        }

        // Reload the parameters from preexisting source
        public MethodResult Reload()
        {
            // Starts successful; each failure path sets the status and text and returns early.
            MethodResult result = new MethodResult(true);
            string sfilepath = TheScenario.XmlFullName;
            string tfilepath = TheScenario.TmpFullName;
            XmlNode node = null;

            // The concrete type must expose a public static XmlElementName property; its value
            // names the element that is searched for.
            string eventName = (string)GetType().GetProperty("XmlElementName").GetValue(null, null);

            // The temporary file wins over the scenario file when both exist.
            if (System.IO.File.Exists(tfilepath)) // read from a temporary source first
            {
                node = XMLutil.GetSavedElement(tfilepath, eventName, this.XmlKey);
            }

            else if (System.IO.File.Exists(sfilepath))
            {
                node = XMLutil.GetSavedElement(sfilepath, eventName, this.XmlKey);
            }

            else
            {
                result.Status = false;
                result.Text = "No scenario source file to reload from.";
                return result;
            }

            // The element was not found at the top level, so the search moves on to event groups.
            if (node == null)
            {
                // Grouped events are searched only in the scenario file, never in the temporary
                // one. If the scenario file is absent (the case where only the temporary file
                // exists), nothing is loaded and no group is found.
                string eventGroupPath = "event/" + EventGroup.XmlElementName;
                // look in the event groups, as well
                XmlDocument doc = new XmlDocument();
                if (System.IO.File.Exists(sfilepath))
                    doc.Load(sfilepath);

                // Selects every group element under the scenario's event elements; when there are
                // none, the loop does not run and node stays null.
                string queryPath = string.Format("/scenario/{0}", eventGroupPath);
                XmlNodeList groups = doc.SelectNodes(queryPath);
                foreach (XmlNode group in groups)
                {
                    node = XMLutil.GetSavedElement(sfilepath, eventGroupPath + "/event/" + eventName, this.XmlKey);
                    if (node != null) break;
                }

                if (node == null)
                {
                    result.Status = false;
                    result.Text = "The HexSim Event does not exist in Scenario source file.";
                    return result;
                }
            }

            // Trigger attributes live on the enclosing "event" element. XMLOutput omits values of
            // zero or below and a false EventOff, so missing attributes fall back to -1 and false;
            // for example, a saved period of 0 reloads as -1.
            if (node.ParentNode.Name == "event") // reload the interval triggers
            {
                EventOff = XMLutil.GetAttributeAsBool(node.ParentNode, "eventOff", false);
                Timestep = XMLutil.GetAttributeAsInt32(node.ParentNode, "timestep", -1);
                InitialTimestep = XMLutil.GetAttributeAsInt32(node.ParentNode, "initialTimestep", -1);
                FinalTimestep = XMLutil.GetAttributeAsInt32(node.ParentNode, "finalTimestep", -1);
                Period = XMLutil.GetAttributeAsInt32(node.ParentNode, "period", -1);
                PeriodSteps = XMLutil.GetAttributeAsInt32(node.ParentNode, "periodSteps", -1);
            }

            // ReloadPersistedData2 and UpdateSpatialReferences are called with false before and
            // with true after XMLInitialization; the paired calls surround the re-read and should
            // stay in this order.
            TheScenario.ReloadPersistedData2(TheScenario.Events, false);
            TheScenario.UpdateSpatialReferences(this, false);
            XMLInitialization(node);
            TheScenario.ReloadPersistedData2(TheScenario.Events, true);
            TheScenario.UpdateSpatialReferences(this, true);
            // Dependents are told with plain EventArgs, not a typed change kind.
            OnDependencyChanged(new System.EventArgs()); // assume all dependents will be affected
 
            return result;
        }

        public virtual void XMLInitialization(XmlNode node)
        {
            // The key follows the name read, so a later Reload looks for this same element.
            Name = XMLutil.GetString(node, "name");
            _xmlKey = _name;
            
            // The color is stored as a signed ARGB integer, the value that XMLOutput writes with
            // ToArgb.
            if (node["displayColor"] != null)
            {
                int a = XMLutil.GetInt32(node, "displayColor");
                DisplayColor = Color.FromArgb(a);
            }

            // An empty or unknown population name leaves the event without a population. This runs
            // after the color is read, and when it replaces an existing different population the
            // setter can overwrite that color with the population's color or White.
            string popName = XMLutil.GetString(node, "populationName");
            if (_scenario.PopParams.Contains(popName) == false)
            {
                this.Population = null;
            }
            else
            {
                this.Population = _scenario.PopParams[popName];
            }

            // Missing description and permanent elements fall back to "" and false.
            this.Description = node["description"] == null ? "" : XMLutil.GetString(node, "description");
            this.Permanent = node["permanent"] == null ? false : XMLutil.GetBool(node, "permanent");

            // Flags are reset to the subclass defaults first. Only keys those defaults define are
            // taken from the attributes; names Enum.Parse rejects land in the catch and are
            // skipped, and absent attributes keep their defaults.
            SetDefaultLogParameters();
            if (node["logParams"] != null)
            {
                foreach (XmlAttribute attr in node["logParams"].Attributes)
                {
                    try
                    {
                        LogParams logParam = (LogParams)Enum.Parse(typeof(LogParams), attr.Name);
                        if (HasLogParameter(logParam)) SetLogParameter(logParam, HexSimDomain.XMLutil.GetAttributeAsBool(attr));
                    }
                    catch (Exception e)
                    {
                        string msg = e.Message;
                    }
                }
            }
        }

        public virtual void XMLOutput(XmlTextWriter xmlw)
        {
            // Uses the current QualifiedName as the qualifiedName element.
            XMLOutput(xmlw, this.QualifiedName);
        }

        /// <summary>
        /// Opens the outer "event" element and the inner EventName element but closes neither;
        /// anything written next goes inside the inner element, and the end elements are written
        /// outside this method.
        /// </summary>
        public virtual void XMLOutput(XmlTextWriter xmlw, string qualifiedName)
        {
            // Keeps the key in step with the name being written, so Reload finds this element.
            _xmlKey = Name;
            xmlw.WriteStartElement("event");
            // Each trigger attribute is written only when set; -1 and 0 are omitted, and Reload
            // restores omitted ones as -1.
            if (_eventOff)
                xmlw.WriteAttributeString("eventOff", _eventOff.ToString());
            if (_timestep > 0)
                xmlw.WriteAttributeString("timestep", _timestep.ToString());
            if (_initialTimestep > 0)
                xmlw.WriteAttributeString("initialTimestep", _initialTimestep.ToString());
            if (_finalTimestep > 0)
                xmlw.WriteAttributeString("finalTimestep", _finalTimestep.ToString());
            if (_period > 0)
                xmlw.WriteAttributeString("period", _period.ToString());
            if (_periodSteps > 0)
                xmlw.WriteAttributeString("periodSteps", _periodSteps.ToString());

            xmlw.WriteStartElement(this.EventName);
            xmlw.WriteElementString("name", this.Name);
            xmlw.WriteElementString("description", this.Description);
            xmlw.WriteElementString("qualifiedName", qualifiedName);

            // Written only after a color was assigned; ClearDisplayColor suppresses it.
            if (_hasDisplayColor)
                xmlw.WriteElementString("displayColor", this._displayColor.ToArgb().ToString());

            // An absent population is written as an empty name, which XMLInitialization reads back
            // as no population.
            if (this.Population == null)
            {
                xmlw.WriteElementString("populationName", "");
            }
            else
            {
                xmlw.WriteElementString("populationName", this.Population.Name);
            }

            xmlw.WriteElementString("permanent", XMLutil.MakeString(this.Permanent));

            // Each flag becomes an attribute named after its enum value; an empty table writes no
            // logParams element.
            if (_logParams.Count > 0)
            {
                xmlw.WriteStartElement("logParams");
                foreach (KeyValuePair<LogParams, bool> param in _logParams)
                {
                    xmlw.WriteAttributeString(param.Key.ToString(), XMLutil.MakeString(param.Value));
                }
                xmlw.WriteEndElement();
            }
        }

        /// <summary>
        /// Detaches this event from the scenario's hex-map and barrier rename notifications and
        /// from its population's change and delete notifications.
        /// </summary>
        public virtual void UnwireEvents()
        {
            if (_scenario != null)
            {
                _scenario.WSMgr.HMMgr.Renamed -= new SpatialSeriesManager<HexMapSeries, HexMap>.RenamedEventHandler(this.HMMgr_Renamed);
                _scenario.WSMgr.BMgr.Renamed -= new SpatialSeriesManager<BarrierSeries, EdgeBarriers>.RenamedEventHandler(this.BMgr_Renamed);
            }

            if (_pop != null)
            {
                _pop.DependencyChanged -= new PopParameters.DependencyChangedEventHandler(this.PopulationChanged);
                _pop.PopulationDeleted -= new PopParameters.PopulationDeletedEventHandler(this.PopulationDeleted);
            }
        }

        #endregion

        #region ISignalChange members
        // Used to notify the owner of the Deleted signal
        public delegate void DeletedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Raised only through CallDeleted; Clone clears it.
        /// </summary>
        public event DeletedEventHandler Deleted;

        /// <summary>
        /// The null check covers the case of no subscribers.
        /// </summary>
        protected virtual void OnDependencyChanged(System.EventArgs e)
        {
            if (DependencyChanged != null)
                DependencyChanged(this, e);
        }
        /// <summary>
        /// Lets outside code raise Deleted on this event.
        /// </summary>
        public void CallDeleted()
        {
            this.OnDeleted(new EventArgs());
        }
        protected virtual void OnDeleted(System.EventArgs e)
        {
            if (Deleted != null)
                Deleted(this, e);
        }
        /// <summary>
        /// Lets outside code raise DependencyChanged with a typed change kind.
        /// </summary>
        public void CallDependencyChanged(DependencyChangedEventArgs e)
        {
            OnDependencyChanged(e);
        }
        #endregion
        #region UTILITIES

        /// <summary>
        /// Static check used before a name is accepted: null or empty fails, as does any character
        /// from XMLutil.FORBIDDEN_XML_CHARS, and the message lists that set.
        /// </summary>
        public static MethodResult IsValidName(string evName)
        {
            MethodResult result = new MethodResult(true);
            if ((evName == null) || (evName == ""))
            {
                string err = "HexSim Event Name cannot be left unspecified.";
                result.SetStatus(MethodResult.FailLevel.Error, err);
            }
            else if (evName.IndexOfAny(XMLutil.FORBIDDEN_XML_CHARS) >= 0)
            {
                string err = String.Format("The specified name \"{0}\" contains one or more invalid characters.\nPlease provide a name without any of the following:  {1}", evName, XMLutil.ForbiddenXmlAsString());
                result.SetStatus(MethodResult.FailLevel.Error, err);
            }

            return result;
        }

        /// <summary>
        /// Fails at once when there is no population. Otherwise the checks run in order: parent
        /// scenario, population manager, lookup by PopulationName, then the type required by an
        /// optional PopulationTypeRequirementAttribute on the concrete class. The first two append
        /// to the text; the lookup failure replaces it.
        /// </summary>
        public virtual MethodResult ValidPopulation()
        {
            string error = "Population cannot be left unspecified.";
            MethodResult result = new MethodResult((_pop != null), "", error);
            if (result)
            {
                error = "Population cannot be validated!\n";
                if (_scenario == null)
                {
                    result.Status = false;
                    result.Text += "This HexSimEvent has no parent scenario.";
                }
                else if (_scenario.PopParams == null)
                {
                    result.Status = false;
                    result.Text += "This scenario has no Population Manager.";
                }
                else if (!_scenario.PopParams.Contains(PopulationName))
                {
                    result.Status = false;
                    result.Text = string.Format("Population {0} does not exist.", PopulationName);
                }
                else
                {
                    // Attribute.GetCustomAttribute returns null when the class carries no
                    // requirement, and then any population type passes.
                    PopulationTypeRequirementAttribute attr = (PopulationTypeRequirementAttribute)Attribute.GetCustomAttribute(this.GetType(), typeof(PopulationTypeRequirementAttribute));
                    if ((attr != null) && (_pop.PopType != attr.PopulationTypeRequirement))
                        result.SetStatus(MethodResult.FailLevel.Error, "Referrenced Population's type is invalid.");
                }
            }
            return result;
        }

        /// <summary>
        /// Only checks that a network name is present; null and "" both fail.
        /// </summary>
        public virtual MethodResult ValidNetwork(string netName)
        {
            MethodResult result = new MethodResult(true);
            if ((netName == null) || (netName == ""))
            {
                string err = "Stream network cannot be left unspecified.";
                result.SetStatus(MethodResult.FailLevel.Error, err);
            }
            return result;
        }

        /// <summary>
        /// Failures are combined with AND so their messages gather. Subclass checks run only when
        /// name and population pass, and log checks only when everything else passed. On failure
        /// the text is prefixed with the event description, the fail level and the quoted name.
        /// </summary>
        public virtual MethodResult ValidForSimulation(PopParametersMgr ppm)
        {
            MethodResult result = new MethodResult(true);

            result.AND(ValidName());
            result.AND(ValidPopulation());
            if (result)
            {
                result.AND(ValidEventSpecificParameters());
            }

            // The five trigger checks always run, so every trigger problem is reported together.
            result.AND(ValidTimestep(_timestep, _initialTimestep, _finalTimestep, _period));
            result.AND(ValidInitialTimestep(_timestep, _initialTimestep, _finalTimestep, _period));
            result.AND(ValidFinalTimestep(_timestep, _initialTimestep, _finalTimestep, _period));
            result.AND(ValidPeriod(_timestep, _initialTimestep, _finalTimestep, _period));
            result.AND(ValidPeriodSteps(_timestep, _initialTimestep, _finalTimestep, _period, _periodSteps));

            if (result)
            {
                result.AND(ValidLogParameters());
            }

            if (!result) result.Text = String.Format("{0} Event {1}: \"{2}\"\n{3}",
                AttributeUtils.GetDescription(this), AttributeUtils.GetDescription(result.Level), this.Name, result.Text);

            return result;
        }
        /// <summary>
        /// Values of -1 or below mean unset and skip the check. Example: with 3 simulation steps, a
        /// tStep of 0 fails as "less than one" and 5 fails as "more than last step". Any start,
        /// stop or period set beside it adds an error.
        /// </summary>
        public MethodResult ValidTimestep(int tStep, int initialT, int finalT, int period)
        {
            MethodResult result = new MethodResult(true);

            if (tStep > -1)
            {
                if (tStep < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Only-Once Time Step cannot be less than one.");
                }
                else if ((_scenario != null) && (tStep > _scenario.SimParams.Steps))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Only-Once Time Step cannot be more than last simulation step.");
                }

                if (initialT != -1) result.AND(new MethodResult(MethodResult.FailLevel.Error, "Starting Time Step cannot be set when Triggering Time Step is set."));
                if (finalT != -1) result.AND(new MethodResult(MethodResult.FailLevel.Error, "Stopping Time Step cannot be set when Triggering Time Step is set."));
                if (period != -1) result.AND(new MethodResult(MethodResult.FailLevel.Error, "Period cannot be set when Triggering Time Step is set."));
            }

            return result;
        }
        /// <summary>
        /// Example: start 10 with stop 5 fails. A stop of zero or below skips the ordering check,
        /// and with no scenario the upper bound is not checked.
        /// </summary>
        public MethodResult ValidInitialTimestep(int tStep, int initialT, int finalT, int period)
        {
            MethodResult result = new MethodResult(true);

            if (initialT > -1)
            {
                if (tStep != -1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Starting Time Step cannot be set when Only-Once Time Step is set.");
                }
                else if (initialT < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Starting Time Step cannot be less than one.");
                }
                else if ((_scenario != null) && (initialT > _scenario.SimParams.Steps))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Starting Time Step cannot be more than last simulation step.");
                }
                else if ((finalT > 0) && (initialT > finalT))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Starting Time Step cannot be more than Stopping Time Step.");
                }
            }

            return result;
        }
        /// <summary>
        /// Example: stop 5 with start 10 fails, and so does stop 5 with period 8, because the
        /// period must fit inside the stopping step.
        /// </summary>
        public MethodResult ValidFinalTimestep(int tStep, int initialT, int finalT, int period)
        {
            MethodResult result = new MethodResult(true);

            if (finalT > -1)
            {
                if (tStep != -1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Stopping Time Step cannot be set when Only-Once Time Step is set.");
                }
                else if (finalT < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Stopping Time Step cannot be less than one.");
                }
                else if ((_scenario != null) && (finalT > _scenario.SimParams.Steps))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Stopping Time Step cannot be more than last simulation step.");
                }
                else if ((initialT > 0) && (finalT < initialT))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Stopping Time Step cannot be less than Starting Time Step.");
                }
                else if ((period > 0) && (period > finalT))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Period cannot be more than Stopping Time Step.");
                }
            }

            return result;
        }
        /// <summary>
        /// Example: a period of 0 fails, and with stop 5 a period of 8 fails; a period equal to the
        /// stop step passes.
        /// </summary>
        public MethodResult ValidPeriod(int tStep, int initialT, int finalT, int period)
        {
            MethodResult result = new MethodResult(true);

            if (period > -1)
            {
                if (tStep != -1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Period cannot be set when Only-Once Time Step is set.");
                }
                else if (period < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Period cannot be less than one.");
                }
                else if ((_scenario != null) && (period > _scenario.SimParams.Steps))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Period cannot be more than last simulation step.");
                }
                else if ((finalT > 0) && (period > finalT))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Period cannot be more than Stopping Time Step.");
                }
            }

            return result;
        }
        /// <summary>
        /// Needs a period of at least 1. Example: period 10 with 3 steps passes, 12 steps fail, and
        /// any steps value with period -1 fails.
        /// </summary>
        public MethodResult ValidPeriodSteps(int tStep, int initialT, int finalT, int period, int periodSteps)
        {
            MethodResult result = new MethodResult(true);

            if (periodSteps > -1)
            {
                if (tStep != -1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Steps per Period cannot be set when Only-Once Time Step is set.");
                }
                else if (period < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Steps per Period cannot be set unless valid Period is specified.");
                }
                else if (periodSteps < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Steps per Period cannot be less than one.");
                }
                else if (periodSteps > period)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Steps per Period cannot exceed the Period value.");
                }
                else if ((finalT > 0) && (period > finalT))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Period cannot be more than Stopping Time Step.");
                }
            }

            return result;
        }

        public MethodResult ValidTriggerData()
        {
            // Validates the event's own trigger fields.
            return ValidTriggerData(_timestep, _initialTimestep, _finalTimestep, _period, _periodSteps);
        }
        /// <summary>
        /// With an only-once step set, only ValidTimestep runs, since it already flags any window
        /// fields set beside it; otherwise the four window checks are combined.
        /// </summary>
        public MethodResult ValidTriggerData(int tStep, int initialT, int finalT, int period, int periodSteps)
        {
            MethodResult result;

            if (tStep > -1)
            {
                result = ValidTimestep(tStep, initialT, finalT, period);
            }
            else
            {
                result = ValidInitialTimestep(tStep, initialT, finalT, period);
                result.AND(ValidFinalTimestep(tStep, initialT, finalT, period));
                result.AND(ValidPeriod(tStep, initialT, finalT, period));
                result.AND(ValidPeriodSteps(tStep, initialT, finalT, period, periodSteps));
            }

            return result;
        }

        /// <summary>
        /// This function returns a warning (not an error) if none or only some of the log parameters are set.
        /// </summary>
        /// <returns></returns>
        public virtual MethodResult ValidLogParameters()
        {
            // Example: four flags with two true give the warning "Some of the available log
            // parameters are not set."; none true gives "None of the available log parameters are
            // set." An empty table passes.
            MethodResult result = new MethodResult(true);
            // Count how many of the log parameters are set
            if (_logParams.Keys.Count > 0)
            {
                int paramCount = 0;
                foreach (bool value in _logParams.Values)
                    if (value)
                        paramCount++;

                // If logReproductionGenetics is set, but the population doesn't use genetics,
                // then genetics logging would never occur, so don't penalize it for that.
                if (_logParams.ContainsKey(LogParams.logReproductionGenetics) && (_pop != null) && !_pop.UseGeneticsData)
                    paramCount++;

                // A warning, not an error, so a MethodResult at warning level still carries the
                // message.
                if (paramCount < _logParams.Keys.Count)
                {
                    bool noneSet = (paramCount == 0);
                    result.SetStatus(MethodResult.FailLevel.Warning, String.Format("{0} of the available log parameters {1} set.", noneSet ? "None" : "Some", noneSet ? "are" : "are not"));
                }
            }
            return result;
        }

        #region ILogParameters Members

        /// <summary>
        /// Enum names in the dictionary's enumeration order.
        /// </summary>
        public List<string> LogParameterNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (LogParams param in _logParams.Keys)
                {
                    names.Add(param.ToString());
                }
                return names;
            }
        }

        /// <summary>
        /// Returns the live table, so changes through it alter the event without a change signal;
        /// with no table it returns a new empty one.
        /// </summary>
        [GlobalData(GlobalDataType.LogParameter)]
        public Dictionary<LogParams, bool> LogParameters
        {
            get { return (_logParams != null) ? _logParams : new Dictionary<LogParams, bool>(); }
        }

        public bool HasLogParameter(LogParams param)
        {
            return _logParams.ContainsKey(param);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a key not in the table; check HasLogParameter first.
        /// </summary>
        public bool GetLogParameter(LogParams param)
        {
            return _logParams[param];
        }

        /// <summary>
        /// Sets the specified log parameter to the specified value.  Does not indicate a population change.  Does not signal a change.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="value"></param>
        public void SetLogParameter(LogParams param, bool value)
        {
            this.SetLogParameter(param, value, false);
        }

        /// <summary>
        /// Sets the specified log parameter to the specified value.  Does not indicate a population change.  Optionally signals a change.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="value"></param>
        public void SetLogParameter(LogParams param, bool value, bool signalChange)
        {
            // Adds the key when absent, and signals only when a value is stored; setting true on a
            // flag already true changes and signals nothing.
            if (!_logParams.ContainsKey(param) || _logParams[param] != value)
            {
                _logParams[param] = value;
                if (signalChange)
                    OnDependencyChanged(new DependencyChangedEventArgs(ChangeType.LogParameterChange));
            }
        }

        /// <summary>
        /// DOES NOT SIGNAL A CHANGE TO THE EVENT!!
        /// </summary>
        /// <param name="logSource"></param>
        public void SetAllLogParameters(Dictionary<LogParams, bool> logSource)
        {
            // Refills the same dictionary instance, so references obtained from LogParameters see
            // the new values; the values are copied, so later changes to logSource do not carry
            // over.
            if (_logParams == null) _logParams = new Dictionary<LogParams, bool>();
            else _logParams.Clear();

            foreach (LogParams param in logSource.Keys)
            {
                _logParams[param] = logSource[param];
            }
        }

        /// <summary>
        /// The base version leaves the table empty; an override decides which keys exist, and
        /// XMLInitialization reads only those keys.
        /// </summary>
        protected virtual void SetDefaultLogParameters()
        {
            if (_logParams == null) _logParams = new Dictionary<LogParams, bool>();
            else _logParams.Clear();
        }
        #endregion
        /// <summary>
        /// Empty names fail. Otherwise another event of the same type and name is searched for in
        /// the scenario's top-level list, or, when this event is not top-level, in the group list
        /// found by FindEventGroupEventsManager. A match that is a different object fails, so names
        /// must be unique per type within that list.
        /// </summary>
        protected virtual MethodResult ValidName()
        {
            MethodResult result = new MethodResult(true);
            if (Name == "")
            {
                result.Status = false;
                result.Text += "\nEvent name not valid for " + this.QualifiedName;
            }
            else
            {
                // Need to make sure that scenario.find takes the subevents of an eventgroup into account.
                HexSimEvent e = _scenario.Events.Find(this.GetType(), Name);
                // this is likely the result of the HexSimEvent being in an EventGroup
                if(!_scenario.Events.Sequence.Contains(this))
                {
                    EventsMgr mgr = FindEventGroupEventsManager(_scenario.Events, this);
                    if(mgr != null)
                    {
                        e = mgr.Find(this.GetType(), Name);
                    }
                    
                }
                if (e != null && this != e)
                {
                        result.Status = false;
                        result.Text += "\nEvent name is not unique";
                }
                }
            return result;
        }

        /// <summary>
        /// Checks each EventGroup at this level for ev in its direct list and returns that list;
        /// only after all groups at this level are checked does it descend into them. Returns null
        /// when nothing matches.
        /// </summary>
        private EventsMgr FindEventGroupEventsManager(EventsMgr mgr, HexSimEvent ev)
        {
            List<EventGroup> eventGroupsToSearch = new List<EventGroup>();
            
            foreach(HexSimEvent item in mgr.Sequence)
            {
                if(item is EventGroup)
                {
                    if(((EventGroup)item).EventList.Sequence.Contains(ev))
                        return ((EventGroup)item).EventList;
                    else
                        eventGroupsToSearch.Add((EventGroup)item);
                }
            }
            // search all the subgroups
            foreach(EventGroup group in eventGroupsToSearch)
            {
                EventsMgr mgr2 = FindEventGroupEventsManager(group.EventList, group);
                if(mgr2 != null)
                    return mgr2;
            }
            return null;
        }

        /// <summary>
        /// Hook for subclass-specific checks; the base accepts everything. ValidForSimulation calls
        /// it only after the name and population checks pass.
        /// </summary>
        protected virtual MethodResult ValidEventSpecificParameters()
        {
            return new MethodResult(true);
        }

        /// <summary>
        /// Presence check only: the named affinity must exist in the population.
        /// </summary>
        protected MethodResult ValidAffinityReference(string affinityName)
        {
            return ValidAffinityReference(affinityName, false, AffinityInfo.AffinitySubType.unspecified);
        }

        /// <summary>
        /// Presence check plus a check that the affinity has the given subtype.
        /// </summary>
        protected MethodResult ValidAffinityReference(string affinityName, AffinityInfo.AffinitySubType subType)
        {
            return ValidAffinityReference(affinityName, true, subType);
        }

        private MethodResult ValidAffinityReference(string affinityName, bool doSubTypeCheck, AffinityInfo.AffinitySubType subType)
        {
            MethodResult result = new MethodResult(true);

            // An empty affinity name counts as unset and passes. With a subtype check, the result
            // from AffinitiesData replaces the default success.
            if (affinityName != "")
            {
                if (_pop == null)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, String.Format("No population defined: cannot verify affinity \"{0}\".", affinityName));
                }
                else if (!_pop.AffinitiesData.Contains(affinityName))
                {
                    result.SetStatus(MethodResult.FailLevel.Error, String.Format("No affinity named \"{0}\" exists in the current population.", affinityName));
                }
                else if (doSubTypeCheck)
                {
                    result = _pop.AffinitiesData.IsAffinitySubType(affinityName, subType);
                }
            }

            return result;
        }

        /// <summary>
        /// No-op handlers attached by the TheScenario setter; subclasses override them to react
        /// when hex maps, barriers or stream networks are renamed or added.
        /// </summary>
        protected virtual void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e) { }
        protected virtual void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e) { }
        protected virtual void BMgr_Renamed(object sender, SpatialRenamedEventArgs e) { }
        protected virtual void BMgr_Added(object sender, SpatialSeriesChangedEventArgs e) { }
        protected virtual void SNMgr_Renamed(object sender, SpatialRenamedEventArgs e) { }
        protected virtual void SNMgr_Added(object sender, SpatialSeriesChangedEventArgs e) { }

        #endregion
    }
}
