using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Reflection;

namespace HexSimDomain
{
    // /////////////////////////////////////////////////////////////////////////
    // // Accumulate - concrete implementation of an event
    // /////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Handles the implementation details of the Accumulate Event
    /// including notification of any change dependencies in the
    /// population model or in spatial data.  This class also
    /// works in coordination with the control that is loaded.
    /// </summary>
    [Description("Accumulate")]
    [ControlType("HexSimGUI.AccumulateCtrl")]
    public class Accumulate : HexSimEvent, System.ICloneable
    {
        #region Public Static Properties and Methods
        /// <summary>
        /// Gets the value that represents the xml element name for this class.
        /// </summary>
        public static string XmlElementName
        {
            get { return _xmlElementName; }
        }
        #endregion

        #region Public properties

        // provide quick access to our population model
        public PopParametersMgr PopulationData
        {
            get {
                return base.Population.PopParamsMgr;
            }
        }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        public override PopParameters Population
        {
            get
            {
                return base.Population;
            }
            set
            {
                // Handlers are detached from the old population before base.Population replaces
                // _pop and attached to the new one afterwards, so rename events from a population
                // this event no longer uses never reach it, and a handler is never attached twice.
                if (_pop != value)
                {
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                        _pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
                    }
                    base.Population = value;
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
                        _pop.AccumulatorData.Renamed += new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
                    }
                    // Any target or source accumulator name missing from the new population is
                    // cleared to "". With a null population, every name is cleared.
                    UpdateUpdaterFunctions(_pop);
                }
            }
        }

        /// <summary>True if there are any global updater functions.</summary>
        public bool HasGlobalUpdaters
        {
            get { return _globalUpdaters.Count > 0; }
        }

        /// <summary>
        /// Property for the updater function collection for
        /// when there are globals and no stratified updaters.
        /// </summary>
        public List<UpdaterFunction> Updaters
        {
            get { return _globalUpdaters; }
            set { _globalUpdaters = value; }
        }

        /// <summary>
        /// The number of stratified updater groupd in the event.
        /// </summary>
        public int NumberOfStratifiedUpdaterGroups
        {
            get { return _stratifiedUpdaters.Count; }
        }

        /// <summary>
        /// The collection of stratified updater groups.  Each group
        /// consists of the associated strata and the collection of updaters.
        /// A given updater group will use the associated strata trait combination
        /// to enable/disable the group and to choose which updater group
        /// to use when the strata enabled.
        /// </summary>
        public List<KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>>> StratifiedUpdaterGroups
        {
            get { return _stratifiedUpdaters; }
        }

        /// <summary>
        /// Gets the traits of the strategified updaters.
        /// </summary> 
        private Traits TraitsData
        {
            get
            {
                if (_pop != null)
                {
                    return _pop.TraitsData;
                }
                return null;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The plain constructor for the event includes name, parameter values
        /// and parent scenario.
        /// </summary>
        public Accumulate(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            _globalUpdaters = new List<UpdaterFunction>();
            _stratifiedUpdaters = new List<KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>>>();
        }

        /// <summary>
        /// Convenience constructor that calls our full constructor with
        /// blank reference to population and event name.
        /// </summary>
        public Accumulate()
            : this(string.Empty, (Scenario)null, (PopParameters)null)
        {
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Clone the given event, but no wiring of events (no state of this)
        /// </summary>
        /// <returns>cloned object that is the same as this</returns>
        public override object Clone()
        {
            // base.Clone is shallow, so the clone would share both updater lists with this event.
            // Both lists are replaced below before the clone is returned, so editing one event
            // never changes the other. Rename handlers are not wired on the clone.
            Accumulate rhs = (Accumulate)base.Clone(); // clone or inherited data -- shallow copy only

            // clone the updater functions.
            rhs.Updaters = new List<UpdaterFunction>();
            foreach (UpdaterFunction uf in this.Updaters)
            {
                UpdaterFunction uf1 = (UpdaterFunction)uf.Clone(); // doesn't copy the parent
                                                                    // and rhs does not point to the correct parent yet.
                uf1.ParentObj = rhs; // make sure rhs not this for new acquire etc.
                rhs.Updaters.Add(uf1); // add the clone
            }

            rhs._stratifiedUpdaters = new List<KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>>>();
            // Need to create the traitStratification and the associated
            // updaters.
            for (int i = 0; i < this.StratifiedUpdaterGroups.Count; ++i)
            { // uses trait list so don't need current in use
                TraitStratifiedFloatData ts0 = this.GetTraitStratification(i);
                TraitStratifiedFloatData ts = (TraitStratifiedFloatData)ts0.Clone();

                // Now copy the in use information
                for (int j = 0; j < ts0.NumberOfRows; ++j)
                {
                    ts.RowCombinations[j].InUse = ts0.RowCombinations[j].InUse;
                }

                List<UpdaterFunction> newUpdaters = new List<UpdaterFunction>();
                // Do the same with the associated updater functions
                foreach (UpdaterFunction uf in this.GetStratifiedUpdaterFunctionList(i))
                {
                    UpdaterFunction uf1 = (UpdaterFunction)uf.Clone(); // doesn't copy the parent
                    // and rhs does not point to the correct parent yet.
                    uf1.ParentObj = rhs; // make sure rhs not this for new acquire etc.
                    newUpdaters.Add(uf1);
                }

                rhs.StratifiedUpdaterGroups.Add(new KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>>(ts, newUpdaters));
            }

            return rhs;
        }


        /// <summary>
        /// Handle the change notification from our population model.
        /// </summary>
        /// <param name="sender">The population that changed.</param>
        /// <param name="args">The change information</param>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            PopParameters pop = (PopParameters)sender;

            if (args.Type == ChangeType.TraitDelete)
            {
                for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
                {
                    GetTraitStratification(i).TraitDeletionUpdate(args.OldName);
                }
            }
            else if (args.Type == ChangeType.TraitValueChange)
            {
                for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
                {
                    GetTraitStratification(i).TraitDeletionUpdate(args.OldName);
                }
            }
            else if (args.Type == ChangeType.ReloadTraitsChanged) 
            {
                for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
                {
                    // A trait reload resets every stratification to the new trait set with no
                    // selected traits, so earlier selections and combinations are dropped.
                    GetTraitStratification(i).SetTraits(pop.TraitsData, new List<string>());
                }
            }

            // This runs for every change type, so accumulator names that are no longer present are
            // cleared even when no trait changed.
            UpdateUpdaterFunctions(pop);

            OnDependencyChanged(new EventArgs());
        }

        /// <summary>
        /// Handle the deletion of our population model.
        /// </summary>
        /// <param name="sender">The population notifiying us.</param>
        /// <param name="args">The event args.</param>
        public override void PopulationDeleted(object sender, EventArgs args)
        {
            // _pop is cleared first so that TraitsData returns null in the loop below, and every
            // stratification is reset to no traits.
            _pop = null;
            for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
            {
                GetTraitStratification(i).SetTraits(TraitsData, new List<string>());
            }

            base.PopulationDeleted(sender, args);
        }

        public override void UnwireEvents()
        {
            // Mirrors the unsubscription in the Population setter. Without it the population would
            // keep calling this event after it is discarded.
            if (_pop != null)
            {
                _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                _pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
            }
            base.UnwireEvents();
        }

        public void UpdateUpdaterFunctions(PopParameters pop)
        {
            if (_globalUpdaters != null)
            {
                UpdateUpdaterFunctions(pop, _globalUpdaters);
            }
            if (_stratifiedUpdaters != null)
            {
                for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
                {
                    // Every group list is checked, in addition to the global list.
                    List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(i);
                    UpdateUpdaterFunctions(pop, ufList);
                }
            }

        }

        /// <summary>
        /// Handle the moving a global updater function up and down.
        /// </summary>
        /// <param name="ufPos">Position of updater function within the global list.</param>
        /// <param name="moveUp">True if moving up.</param>
        /// <returns>True if swapped.</returns>
        public bool ChangeUpdaterFunctionPosition(int ufPos, bool moveUp)
        {
            return ChangeUpdaterFunctionPosition(_globalUpdaters, ufPos, moveUp);
        }
        /// <summary>
        /// Handle the moving an updater function up and down.
        /// </summary>
        /// <param name="index">Index of the stratified updater group.</param>
        /// <param name="ufPos">Position of updater function within group.</param>
        /// <param name="moveUp">True if moving up.</param>
        /// <returns>True if swapped.</returns>
        public bool ChangeUpdaterFunctionPosition(int index, int ufPos, bool moveUp)
        {
            List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(index);
            return ChangeUpdaterFunctionPosition(ufList, ufPos, moveUp);
        }

        public void AddStratifiedUpdaterGroup()
        {
            _stratifiedUpdaters.Add(CreateStratifiedUpdaterGroup());
        }

        public void SetStratifiedUpdaterGroupTraits(int index, List<string> selectedTraits)
        {
            TraitStratifiedFloatData ts = GetTraitStratification(index);
            if (ts != null)
            {
                // Changing the traits rebuilds the row combinations. Every combination then starts
                // as not in use until it is selected again.
                ts.SetTraits(TraitsData, selectedTraits);
                foreach (TraitCombination trtComb in ts.RowCombinations)
                {
                    trtComb.InUse = false;
                }
            }
        }

        public List<UpdaterFunction> GetStratifiedUpdaterFunctionList(int index)
        {
            List<UpdaterFunction> ufList = null;

            // Returns null for an index at or past the end of the group list.
            if (index < _stratifiedUpdaters.Count)
            {
                return _stratifiedUpdaters[index].Value;
            }

            return ufList;
        }

        public TraitStratifiedFloatData GetTraitStratification(int index)
        {
            TraitStratifiedFloatData ts = null;
            // Returns null for an index at or past the end, which the validators report as a
            // missing group.
            if (index < _stratifiedUpdaters.Count)
            {
                return _stratifiedUpdaters[index].Key;
            }

            return ts;
        }

        public KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>> CreateStratifiedUpdaterGroup()
        {
            // With no population, the new group's stratification is built with null traits. The
            // group starts with an empty updater list and is not added to the event here.
            Traits traitsData = _pop == null ? null : _pop.TraitsData;
            KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>> keyValue =
               new KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>>(
                   new TraitStratifiedFloatData(traitsData, 0u, (List<string>)null), new List<UpdaterFunction>());

            return keyValue;
        }

        /// <summary>
        /// Process our xml node and create and init our updater functions.
        /// </summary>
        /// <param name="node">The xml element for our event.</param>
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            // get and init the global updater functions
            XmlNodeList ufNodes = node.SelectNodes("updaterFunction");
            // Both lists are cleared before reading, so a repeated XML initialization replaces the
            // updaters instead of appending to them.
            _globalUpdaters.Clear();
            foreach (XmlNode ufNode in ufNodes)
            {
                string nameSpecified = XMLutil.GetString(ufNode, "function");
                Type type = UpdaterFunction.GetSubtypeByName(nameSpecified);
                // Global entries whose function name resolves to no type are skipped silently.
                // Stratified entries with such a name throw below.
                if (type != null) // constructor requires pointer to this object
                {
                    UpdaterFunction uf = null;

                    if (type == typeof(AvailableResourceUpdaterFunction))
                    {
                        uf = new AcquiredResourceUpdaterFunction(this);
                    }
                    else if ((type == typeof(ExploredRunningMeanUpdaterFunction))
                            || (type == typeof(RunningRangeMeanUpdaterFunction))
                            || (type == typeof(ExploredRunningSumUpdaterFunction))
                            || (type == typeof(RunningRangeSumUpdaterFunction)))
                    {
                        uf = new AvailableResourceUpdaterFunction(this);
                    }
                    else
                    {
                        Type[] typeArray = new Type[1]; typeArray[0] = typeof(Accumulate);
                        // Any other subtype must expose a public constructor that takes a single
                        // Accumulate. Otherwise GetConstructor returns null and the Invoke call
                        // fails.
                        ConstructorInfo constructor = type.GetConstructor(typeArray);
                        object[] parameters = new object[1]; parameters[0] = this;
                        uf = (UpdaterFunction)constructor.Invoke(parameters);
                    }
                    // The updater is built with this event as parent before its own XML is read,
                    // so its initialization can reach the event.
                    uf.XMLInitialization(ufNode);
                    _globalUpdaters.Add(uf);
                }
            }


            // now handle the stratifications
            _stratifiedUpdaters.Clear();
            XmlNodeList stratifiedGroupsNodes = node.SelectNodes("stratifiedUpdaterFunctions");
            foreach (XmlNode sgn in stratifiedGroupsNodes)
            {
                // First create the trait stratification
                KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>> keyval = CreateStratifiedUpdaterGroup();
                TraitStratifiedFloatData tsp = keyval.Key;

                // Now create the traits list
                XmlNodeList traitNodes = sgn.SelectNodes("trait");
                List<string> traits = new List<string>();
                foreach (XmlNode tn in traitNodes)
                {
                    traits.Add(XMLutil.GetString(tn));
                }

                string strCombinations = "";
                // There should be a combinatations string which indicates in-use or not
                if (sgn["traitCombinations"] != null)
                {
                    strCombinations = XMLutil.GetString(sgn, "traitCombinations");
                }

                // The traits must be set before the combination count is checked, because the row
                // combinations are built from them.
                tsp.SetTraits(TraitsData, traits);

                // Now set the in use ... if there was a stratification
                uint[] combinations = ParseString.ToUintArray(strCombinations);
                // The stored 0/1 string must have exactly one entry per row combination. For
                // example, a "1 0 1" string against four rows throws.
                if (combinations.Length != tsp.RowCombinations.Count)
                {
                    throw new HexSimException(string.Format("{0}: Stratified TraitCombinations mismatch.", this.QualifiedName));
                }
                for (int i = 0; i < combinations.Length; ++i)
                {
                    // Only a stored value of exactly 1 marks a combination in use. Every other
                    // value leaves it unused.
                    tsp.RowCombinations[i].InUse = combinations[i] == 1;
                }

                // Now the associated updaters and add the stratification prior
                // to the updaters.
                List<UpdaterFunction> updaterFunctionGroup = keyval.Value;
                ufNodes = sgn.SelectNodes("updaterFunction");
                foreach (XmlNode ufn in ufNodes)
                {
                    string nameSpecified = XMLutil.GetString(ufn, "function");
                    UpdaterFunction uf = CreateUpdaterFunction(nameSpecified);
                    if (uf == null)
                    {
                        throw new HexSimException(
                           string.Format("{0}: Cannot create updater function type {1}",
                                         this.QualifiedName, UpdaterFunction.GetSubtypeByName(nameSpecified)));
                    }
                    uf.XMLInitialization(ufn);
                    updaterFunctionGroup.Add(uf);
                }

                // The group is added only after all its updaters are read, so a throw part way
                // through leaves no partial group in the list.
                _stratifiedUpdaters.Add(new KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>>(tsp, updaterFunctionGroup));
            } // end of foreach stratification

        }


        /// <summary>
        /// Write out our event to xml.
        /// </summary>
        /// <param name="xmlw">The text stream</param>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            // Handle the event specific stuff
            base.XMLOutput(xmlw);

            // handle the global updater functions
            if (HasGlobalUpdaters)
            {
                // The comment is written only when globals exist. The global updater elements
                // themselves are written directly under the event element.
                xmlw.WriteComment("Global Updater Functions");
            }
            foreach (UpdaterFunction uf in _globalUpdaters)
            {
                uf.XMLOutput(xmlw);
            }

            // Handle the stratified updater groups
            for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
            {
                xmlw.WriteComment(string.Format("Stratified Updater Functions Group {0}", i));
                // Element names and order here must match what XMLInitialization reads: trait
                // names, then traitCombinations, then updaterFunction entries.
                xmlw.WriteStartElement("stratifiedUpdaterFunctions");
                // First the associated traits for this group
                TraitStratifiedFloatData ts = GetTraitStratification(i);
                foreach (string traitName in ts.RowTraits)
                {
                    xmlw.WriteElementString("trait", traitName);
                }

                // Next the combinations that are in use or not as a transport 
                // string 0s and 1s.
                xmlw.WriteElementString("traitCombinations", ts.GetRowCombinationUsageString());

                // Now the updater functions.
                List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(i);
                foreach (UpdaterFunction uf in ufList)
                {
                    uf.XMLOutput(xmlw);
                }
                xmlw.WriteEndElement();
            }
            // These close the elements left open by base.XMLOutput. The number of calls must match
            // what the base opens.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }


        public MethodResult ValidUpdaterFunctionsCount()
        {
            MethodResult result = new MethodResult(true);
            // Every stratified group needs at least one updater whether or not globals exist. With
            // no globals and no groups, the event as a whole has none.
            if (_globalUpdaters.Count < 1)
            {
                if (_stratifiedUpdaters.Count < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "No Updater Functions specified.");
                }
                else
                {
                    for( int i = 0; i < _stratifiedUpdaters.Count; ++i)
                    {
                        string prefix = string.Format("Stratified Group {0}", i);
                        List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(i);
                        result.AND(ValidUpdaterFunctionsCount(prefix, ufList));
                    }
                }
            }
            else
            {
                for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
                {
                    string prefix = string.Format("Stratified Group {0}", i);
                    List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(i);
                    result.AND(ValidUpdaterFunctionsCount(prefix, ufList));
                }
            }
            return result;
        }

        public MethodResult ValidUpdaterFunctionsCount(int ufIndex)
        {
            MethodResult result = new MethodResult(true);
            // A negative index counts updaters across the global list and all groups together. For
            // example, 0 globals plus groups holding 0 and 2 updaters gives 2, which passes even
            // though one group is empty.
            if (ufIndex < 0)
            {
                int count = _globalUpdaters.Count;
                for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
                {
                    count += GetStratifiedUpdaterFunctionList(i).Count;
                }
                if (count < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "No Updater Functions specified.");
                }
            }
            else
            {
                string prefix = string.Format("Stratified Group {0}", ufIndex);
                // A non-negative index checks just that one group. An index past the end yields a
                // null list, which is reported as having no updaters.
                List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(ufIndex);
                result = ValidUpdaterFunctionsCount(prefix, ufList);
            }
            return result;


        }


        /// <summary>
        /// Check that our updater functions passed validation.
        /// </summary>
        /// <returns>MethodResult with any failure.</returns>
        public MethodResult ValidUpdaterFunctions()
        {
            MethodResult result = new MethodResult(true);
            // Without a population, nothing else is validated, because the trait and combination
            // checks need it.
            if( _pop == null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "No population specified: cannot validate updater functions.");
            }
            else
            {
                // handle global updater functions
                result.AND(this.ValidUpdaterFunctions("Global:", _globalUpdaters));

                // handle stratified updater functions   
                for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
                {
                    // Each group is checked for valid traits, valid combinations and valid
                    // updaters, and all failures are combined into one result.
                    result.AND(ValidStratifiedTraits(i));
                    result.AND(this.ValidStratificationTraitCombinations(i));

                    List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(i);
                    result.AND(ValidUpdaterFunctions("Stratified:", ufList));
                } // end of for each group
            }
            return result;
        }

        public MethodResult ValidStratifiedTraits(int index)
        {
                MethodResult result = new MethodResult(true);
                TraitStratifiedFloatData ts = GetTraitStratification(index);
                if (ts == null)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, string.Format("Stratified Index {0} does not exist.", index));
                }
                else
                {
                    result = Traits.ValidTraits(ts.RowTraits, _pop);
                    // The "Stratified: " prefix is added only when there is a message, so a
                    // passing result keeps empty text.
                    if (result.Text != "")
                    {
                        result.Text = "Stratified: " + result.Text;
                    }
                }
                return result;
        }

        public MethodResult ValidStratificationTraitCombinations(int index)
        {
            MethodResult result = new MethodResult(true);
            TraitStratifiedFloatData ts = GetTraitStratification(index);
            if (ts == null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, string.Format("Stratified Index {0} does not exist.", index));
            }
            else
            {
                result = Traits.ValidTraitCombinations(ts.RowTraits, ts.RowCombinations, _pop);
                if (result.Text != "")
                {
                    result.Text = "Stratified: " + result.Text;
                }
            }

            return result;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// When population model changes, we need to revalidate our updaters because
        /// they are using names that may have changed (or removed).
        /// </summary>
        /// <param name="pop">the current population model</param>
        /// <param name="ufList">The updaters list.</param>
        private void UpdateUpdaterFunctions(PopParameters pop, List<UpdaterFunction> ufList)
        {
            foreach (UpdaterFunction uf in ufList)
            {
                // Target ok?
                if (pop == null || !pop.AccumulatorData.Contains(uf.TargetAccumulatorName))
                {
                    uf.TargetAccumulatorName = "";
                }

                // Source ok?
                if (pop == null || !pop.AccumulatorData.Contains(uf.SourceAccumulatorName))
                {
                    uf.SourceAccumulatorName = "";
                }
            }
        }

        /// <summary>
        /// Change the position of the given updater function within our list.
        /// </summary>
        /// <param name="ufList">The updater list.</param>
        /// <param name="ufPos">The position.</param>
        /// <param name="moveUp">is it up?</param>
        /// <returns>True if swap was successful.</returns>
        private bool ChangeUpdaterFunctionPosition(List<UpdaterFunction> ufList, int ufPos, bool moveUp)
        {
            int size = ufList.Count; // size of group we are changing

            // check boundary conditions for group and position within it
            int startOK = (moveUp) ? 1 : 0; // don't mess with first
            // For example, with 3 updaters, moving up is allowed from positions 1 to 2 and moving
            // down from 0 to 1. With an empty list neither range holds anything, so the result is
            // false.
            int endOK = (moveUp) ? size -1 : size - 2; // just can't be last.
            if (ufPos < startOK || ufPos > endOK)
            {
                return false;
            }

            // do the swap
            int index2 = (moveUp) ? ufPos - 1 : ufPos + 1; // get index in group of other element
            UpdaterFunction tempUf = ufList[index2];
            ufList[index2] = ufList[ufPos];
            ufList[ufPos] = tempUf;

            return true;
        }


        private UpdaterFunction CreateUpdaterFunction(string xmlName)
        {
            // Returns null when the name resolves to no updater subtype. XMLInitialization turns
            // that into an exception.
            UpdaterFunction uf = null;

            Type type = UpdaterFunction.GetSubtypeByName(xmlName);
            if (type != null) // constructor requires pointer to this object
            {
                if (type == typeof(AvailableResourceUpdaterFunction))
                {
                    uf = new AcquiredResourceUpdaterFunction(this);
                }
                else if ((type == typeof(ExploredRunningMeanUpdaterFunction))
                        || (type == typeof(RunningRangeMeanUpdaterFunction))
                        || (type == typeof(ExploredRunningSumUpdaterFunction))
                        || (type == typeof(RunningRangeSumUpdaterFunction)))
                {
                    uf = new AvailableResourceUpdaterFunction(this);
                }
                else
                {
                    Type[] typeArray = new Type[1]; typeArray[0] = typeof(Accumulate);
                    ConstructorInfo constructor = type.GetConstructor(typeArray);
                    object[] parameters = new object[1]; parameters[0] = this;
                    uf = (UpdaterFunction)constructor.Invoke(parameters);
                }
            }

            return uf;
        }

        /// <summary>
        /// Validate the number of updater functions.  That is, the group must
        /// have one or more updaters in place in order to be succeesful.
        /// </summary>
        /// <param name="ufList">The updaters list.</param>
        /// <returns>MethodResult</returns>
        private MethodResult ValidUpdaterFunctionsCount(string prefix, List<UpdaterFunction> ufList)
        {
            MethodResult result = new MethodResult(true);

            // A null list is treated the same as an empty one.
            if (ufList == null || ufList.Count < 1)
            {
                result.SetStatus(MethodResult.FailLevel.Error, string.Format("{0} has no Updater Functions specified.", prefix));
            }

            return result;
        }


        /// <summary>
        /// Validate each updater in the given group.
        /// </summary>
        /// <param name="prefix">String that conveys its type (global or stratified)</param>
        /// <param name="ufList">The updaters list.</param>
        /// <returns>MethodResult that may have failure information.</returns>
        private MethodResult ValidUpdaterFunctions(string prefix, List<UpdaterFunction> ufList)
        {
            MethodResult result = new MethodResult(true);

            System.Text.StringBuilder message = new System.Text.StringBuilder();

            foreach (UpdaterFunction uf in ufList)
            {
                if (!uf.ValidForSimulation())
                {
                    // Failures are separated by newlines, one line per failing updater, in list
                    // order.
                    if (message.Length > 0)
                    {
                        message.Append("\n");
                    }
                    message.AppendFormat("{0} {1} updater has errors.", prefix, AttributeUtils.GetDescription(uf));
                }
            }
            if (message.Length > 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error, message.ToString());
            }

            return result;
        }
        #endregion
        /// <summary>
        /// Validate the event specific stuff.
        /// </summary>
        /// <returns>The validation result.</returns>
        protected override MethodResult ValidEventSpecificParameters()
        {
            // Count errors and updater errors are combined, so every problem is reported in a
            // single pass.
            MethodResult methodResult = ValidUpdaterFunctionsCount();
            methodResult.AND(ValidUpdaterFunctions());
            return methodResult;
        }

        #region Protected override methods
        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // Series renames are followed only when the time step is unchanged. A rename that also
            // changes the time step is ignored here.
            if (e.OldTimeStep == e.NewTimeStep)
            {
                RenameSpatialDataSeries(e.OldSeriesName, e.NewSeriesName, SeriesType.HexMap);
            }
            OnDependencyChanged(new EventArgs());
        }

        protected override void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            AddedSpatialDataSeries(e.NewName, SeriesType.HexMap);
        }

        protected override void SNMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            if (e.OldTimeStep == e.NewTimeStep)
            {
                RenameSpatialDataSeries(e.OldSeriesName, e.NewSeriesName, SeriesType.StreamNetwork);
            }
        }

        protected override void SNMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            AddedSpatialDataSeries(e.NewName, SeriesType.StreamNetwork);
        }


        #endregion

        #region Private methods

        private void RenameSpatialDataSeries(string oldName, string newName, SeriesType seriesType)
        {
            // Global updater functions first
            foreach (UpdaterFunction uf in _globalUpdaters)
            {
                // Only updaters whose spatial data uses the same series type are renamed. A hex
                // map and a stream network may share a name.
                if (uf.AccumulateSpatialData.SeriesType == seriesType)
                {
                    uf.AccumulateSpatialData.SeriesRenameUpdate(oldName, newName, TheScenario);
                }
            }
            // Now the stratified ones.
            for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
            {
                List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(i);
                foreach (UpdaterFunction uf in ufList)
                {
                    if (uf.AccumulateSpatialData.SeriesType == seriesType)
                    {
                        uf.AccumulateSpatialData.SeriesRenameUpdate(oldName, newName, TheScenario);
                    }
                }
            }
        }

        private void AddedSpatialDataSeries(string newName, SeriesType seriesType)
        {
            // Global updater functions first
            foreach (UpdaterFunction uf in _globalUpdaters)
            {
                // A reference is added once for each matching updater, so two updaters using the
                // same series add two references.
                if (uf.AccumulateSpatialData.SeriesType == seriesType
                    && uf.AccumulateSpatialData.SeriesName == newName)
                {
                    TheScenario.AddReference(newName, seriesType);
                }
            }
            // Now the stratified ones.
            for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
            {
                List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(i);
                foreach (UpdaterFunction uf in ufList)
                {
                    if (uf.AccumulateSpatialData.SeriesType == seriesType
                        && uf.AccumulateSpatialData.SeriesName == newName)
                    {
                        TheScenario.AddReference(newName, seriesType);
                    }
                }
            }
        }

        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            // Trait renames affect only the stratifications. Updaters hold accumulator names, not
            // trait names.
            for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
            {
                GetTraitStratification(i).ChangeTraitName(e.OldName, e.NewName);
            }

            OnDependencyChanged(new EventArgs());
        }

        private void AccumulatorData_Renamed(object sender, RenamedEventArgs e)
        {
            // Global updater functions first
            foreach (UpdaterFunction uf in _globalUpdaters)
            {
                // Target and source are tested separately, so an updater that uses the old name
                // for both has both renamed.
                if (uf.TargetAccumulatorName == e.OldName)
                {
                    uf.TargetAccumulatorName = e.NewName;
                }
                if (uf.SourceAccumulatorName == e.OldName)
                {
                    uf.SourceAccumulatorName = e.NewName;
                }
            }
            // Now the stratified ones.
            for (int i = 0; i < _stratifiedUpdaters.Count; ++i)
            {
                List<UpdaterFunction> ufList = GetStratifiedUpdaterFunctionList(i);
                foreach (UpdaterFunction uf in ufList)
                {
                    if (uf.TargetAccumulatorName == e.OldName)
                    {
                        uf.TargetAccumulatorName = e.NewName;
                    }
                    if (uf.SourceAccumulatorName == e.OldName)
                    {
                        uf.SourceAccumulatorName = e.NewName;
                    }
                }

            }
            OnDependencyChanged(new EventArgs());
        }

        #endregion

        #region Private data members

        // the class static for xml file element
        private static string _xmlElementName = "accumulateEvent";

        // Stored the list of updater functions for when we don't have stratified
        // updater function groups.  This preserved the original implementation.
        private List<UpdaterFunction> _globalUpdaters;

        // For each trait stratification, we can have a separate list of updater functions.
        private List<KeyValuePair<TraitStratifiedFloatData, List<UpdaterFunction>>> _stratifiedUpdaters;

        #endregion
    }

    /// <summary>
    /// Checks a given row to ensure that the sum of the row equals 1 (within
    /// a tolerance of 1e-6).
    /// </summary>
    public class TsFloatSumRowValidator : ITraitStratifiedRowValidator<float>, System.ICloneable
    {
        #region gui run-time context members

        /// <summary>
        /// Create deep copy of an object.
        /// Note:  This is needed because we are cloning an object containing
        /// an instance of this object.
        /// </summary>
        /// <returns>A clone of the object.</returns>
        public object Clone()
        {
            // The class has no fields, so a memberwise copy is a full copy.
            return this.MemberwiseClone();
        }

        #endregion

        #region runtime and simulation context members

        /// <summary>
        /// Checks that the given row' values sums to 1 and contains no
        /// invalid data or negative values.
        /// </summary>
        /// <param name="rowValues">The values of the row to check.</param>
        /// <returns>A MethodResult containing the result.</returns>
        public MethodResult ValidRow(IEnumerable<float> rowValues)
        {
            MethodResult result = new MethodResult(true);
            string validateMsg = "";
            float sum = 0;
            foreach (float rowValue in rowValues)
            {
                // A negative value is still added to the sum. Only NaN and infinite values are
                // left out of it.
                if (rowValue < 0)
                {
                    validateMsg += "Row contains negative values";
                }

                if (float.IsNaN(rowValue) || float.IsInfinity(rowValue))
                {
                    validateMsg += "Row contains invalid data";
                }
                else
                {
                    sum += rowValue;
                }
            }

            // The sum must be within 1e-6 of 1. For example, {0.5, 0.5} passes, {0.4, 0.5} fails,
            // and an empty row sums to 0 and fails.
            if (!Qualified.Equal(1, sum, 1e-6))
            {
                // The wording depends on whether earlier errors exist. A negative entry in a row
                // summing to 0.9 gives "Row contains negative values and does not sum to one.",
                // while the sum error alone gives "Row must sum to one."
                validateMsg += (validateMsg.Length == 0 ? "Row must" : " and does not");
                validateMsg += " sum to one";
            }

            if (validateMsg.Length != 0)
            {
                validateMsg += ".";
                result.SetStatus(MethodResult.FailLevel.Error, validateMsg);
            }

            return result;
        }

        #endregion
    }

    /// <summary>
    /// Represents a spatial data series change and contains information about that change.
    /// </summary>
    public class SpatialSeriesChangedEventArgs : EventArgs
    {
        private SpatialSeriesChangeType _type;
        private string _oldName, _newName;

        /// <summary>
        /// The type of change.
        /// </summary>
        public SpatialSeriesChangeType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// The old name of the series (if applicable, i.e., rename or add).
        /// </summary>
        public string OldName
        {
            get { return _oldName; }
        }

        /// <summary>
        /// The new name of the series (if applicable, i.e., rename or add).
        /// </summary>
        public string NewName
        {
            get { return _newName; }
        }

        /// <summary>
        /// Construct with given names
        /// </summary>
        /// <param name="type">type of change</param>
        /// <param name="oldName">old name</param>
        /// <param name="newName">new name</param>
        public SpatialSeriesChangedEventArgs(SpatialSeriesChangeType type, string oldName, string newName)
        {
            _type = type; _oldName = oldName; _newName = newName;
        }

        /// <summary>
        /// Construct without any names
        /// </summary>
        /// <param name="type">change type</param>
        public SpatialSeriesChangedEventArgs(SpatialSeriesChangeType type)
            : this(type, "", "")
        {
        }
    }

    /// <summary>
    /// Lightweight class to keep records of cycle and ignored time steps for
    /// spatial data series
    /// </summary>
    internal class SpatialDataRecord
    {
        /// <summary>
        /// Cycle number (0 if no cycle). This cannot change
        /// </summary>
        public uint cycle; // can't change

        /// <summary>
        /// list of ignored time steps. This can change
        /// </summary>
        public System.Collections.Generic.List<uint> ignoredSteps;

        /// <summary>
        /// Reference counter (# users of this record). This can change
        /// </summary>
        public int referenceCount;

        /// <summary>
        /// Construct with no ignored time steps
        /// </summary>
        public SpatialDataRecord()
        {
            // The record starts with one reference, counting its creator as the first user.
            referenceCount = 1;
            cycle = 0;
            ignoredSteps = new System.Collections.Generic.List<uint>();
        }

        /// <summary>
        /// Helper method for XML I/O 
        /// </summary>
        /// <returns>all the ignored steps in order, separated by spaces</returns>
        public string IgnoredAsString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (uint i in ignoredSteps)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }
                sb.Append(i.ToString());
            }
            return sb.ToString();
        }
    } // end of class SpatialDataRecord
}
