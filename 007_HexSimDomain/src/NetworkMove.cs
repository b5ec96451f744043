/*
 * Holds the settings of a movement event for aquatic populations: which trait combinations move,
 * the distance data, the direction, the stream-network property names it reads and two lists of
 * condition sets. _tsData has no value columns and only marks trait combinations as in use.
 * _distanceData holds one value per row of its own, separately chosen traits. Both tables follow
 * the population through the Population setter, PopulationChanged, PopulationDeleted and the
 * Renamed handler. XMLInitialization and XMLOutput use the same element names. Validation checks
 * the combinations against the population, and the property names against its stream network or
 * the scenario's generated stream data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Stream Network Move event: individuals of the chosen trait combinations move along the
    /// stream network by their stratified distance, with branching and stopping condition sets.
    /// </summary>
    [ControlType("HexSimGUI.NetworkMoveCtrl")]
    [Description("Stream Network Move")]
    [PopulationTypeRequirement(PopParameters.PopulationType.aquatic)]
    public class NetworkMove : HexSimEvent
    {
        /// <summary>
        /// Written to XML by member name and read back with XMLutil.GetEnum, so renaming a member
        /// changes how existing files are read.
        /// </summary>
        public enum MoveDirection
        {
            [Description("Upstream")]
            upstream,
            [Description("Downstream")]
            downstream
        }

        /// <summary>
        /// Selects the branching (Condition) or stopping (EndCondition) condition sets.
        /// </summary>
        public enum ConditionDataSelection
        {
            Condition,
            EndCondition
        }

        private static string _xmlElementName = "networkMoveEvent";
        public static string XmlElementName { get { return _xmlElementName; } }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// Has zero value columns, so only the InUse flags of its rows are used, to pick the trait
        /// combinations that move.
        /// </summary>
        private TraitStratifiedFloatData _tsData;
        /// <summary>
        /// Has one value column, with one distance for each row of its own trait combinations,
        /// whatever traits _tsData uses.
        /// </summary>
        private TraitStratifiedFloatData _distanceData;
        private MoveDirection _direction;
        private bool _applyStoppingConditions;
        /// <summary>
        /// An empty string means unspecified. The reach length property is required, while the two
        /// scale properties may stay empty (see ValidPropertyName).
        /// </summary>
        private string _reachLengthProperty;
        private string _upStreamScaleProperty;
        private string _downStreamScaleProperty;
        // Each condition set is a list of condition expressions.
        private List<List<string>> _conditionSets;
        private List<List<string>> _endConditionSets;

        [Description("Stratification Data")]
        [GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatData StratifiedData
        {
            get { return _tsData; }
        }

        [Description("Distance Data")]
        [GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatData DistanceData
        {
            get { return _distanceData; }
        }

        public MoveDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public bool ApplyStoppingConditions
        {
            get { return _applyStoppingConditions; }
            set { _applyStoppingConditions = value; }
        }

        public string ReachLengthProperty
        {
            get { return _reachLengthProperty; }
            set { _reachLengthProperty = value; }
        }

        public string UpStreamScaleProperty
        {
            get { return _upStreamScaleProperty; }
            set { _upStreamScaleProperty = value; }
        }

        public string DownStreamScaleProperty
        {
            get { return _downStreamScaleProperty; }
            set { _downStreamScaleProperty = value; }
        }

        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                if (_pop != value)
                {
                    if (_pop != null)
                        _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
                        // On a new population both tables lose their traits, because the old
                        // population's traits may not exist in it. The null check skips this when
                        // the tables have not been created yet.
                        if (_tsData != null)
                        {
                            _tsData.SetTraits(TraitsData, new List<string>());
                            _distanceData.SetTraits(TraitsData, new List<string>());
                        }
                    }
                }
            }
        }

        private Traits TraitsData
        {
            // Null when there is no population, and the tables are then given null traits.
            get { return (_pop != null) ? _pop.TraitsData : null; }
        }

        public NetworkMove(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // _tsData is built with zero value columns and _distanceData with one.
            _tsData = new TraitStratifiedFloatData(TraitsData, 0, new List<string>());
            _distanceData = new TraitStratifiedFloatData(TraitsData, 1, new List<string>());
            // Defaults are downstream direction, stopping conditions off, no property names and no
            // condition sets.
            _direction = MoveDirection.downstream;
            _applyStoppingConditions = false;
            _reachLengthProperty = "";
            _upStreamScaleProperty = "";
            _downStreamScaleProperty = "";
            _conditionSets = new List<List<string>>();
            _endConditionSets = new List<List<string>>();
        }

        /// Used only by construction process
        public NetworkMove()
            : this(string.Empty, null, null)
        {
        }

        public override object Clone()
        {
            NetworkMove clone = (NetworkMove)base.Clone();
            // Each table is cloned, then the InUse flags are copied row by row, matching rows by
            // index.
            clone._tsData = (TraitStratifiedFloatData)_tsData.Clone();
            for (int i = 0; i < _tsData.RowCombinations.Count; i++)
            {
                clone._tsData.RowCombinations[i].InUse = _tsData.RowCombinations[i].InUse;
            }
            clone._distanceData = (TraitStratifiedFloatData)_distanceData.Clone();
            clone._conditionSets = new List<List<string>>();
            // Each set is copied into a new list, so editing the clone's conditions leaves this
            // event's conditions unchanged.
            foreach (List<string> set in _conditionSets) clone._conditionSets.Add(new List<string>(set));
            clone._endConditionSets = new List<List<string>>();
            foreach (List<string> set in _endConditionSets) clone._endConditionSets.Add(new List<string>(set));
            // The clone subscribes its own rename handler, so renames update its tables as well.
            if (clone._pop != null) clone._pop.TraitsData.Renamed += new Traits.RenamedEventHandler(clone.TraitsData_Renamed);
            return clone;
        }

        #region Condition sets
        private List<List<string>> GetConditionSets(ConditionDataSelection selection)
        {
            // Any selection other than Condition gives the stopping sets.
            return (selection == ConditionDataSelection.Condition) ? _conditionSets : _endConditionSets;
        }

        public int GetConditionSetsCount(ConditionDataSelection selection)
        {
            return GetConditionSets(selection).Count;
        }

        /// <summary>
        /// Appends an empty condition set and returns its index.
        /// </summary>
        public int AddConditionSet(ConditionDataSelection selection)
        {
            List<List<string>> sets = GetConditionSets(selection);
            sets.Add(new List<string>());
            // The returned index is the last position, and it stays valid until a set before it is
            // removed.
            return sets.Count - 1;
        }

        public void RemoveConditionSet(int index, ConditionDataSelection selection)
        {
            List<List<string>> sets = GetConditionSets(selection);
            // An index out of range is ignored.
            if (index >= 0 && index < sets.Count)
                sets.RemoveAt(index);
        }
        /// <summary>
        /// Returns the stored list itself, so edits change the event directly. An index out of
        /// range throws from the list indexer.
        /// </summary>
        public List<string> GetConditionSet(int index, ConditionDataSelection selection) { return GetConditionSets(selection)[index]; }
        #endregion

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // sender must be a PopParameters. Any other non-null object makes the cast throw
            // InvalidCastException.
            PopParameters pop = (PopParameters)sender;
            if (args.Type == ChangeType.TraitDelete || args.Type == ChangeType.TraitValueChange)
            {
                // Both tables drop the deleted or changed trait named by OldName.
                _tsData.TraitDeletionUpdate(args.OldName);
                _distanceData.TraitDeletionUpdate(args.OldName);
            }
            else if (args.Type == ChangeType.ReloadTraitsChanged)
            {
                // A reload resets both tables to have no traits.
                _tsData.SetTraits(pop.TraitsData, new List<string>());
                _distanceData.SetTraits(pop.TraitsData, new List<string>());
            }
            // Raised for every change type, including the types that change neither table.
            OnDependencyChanged(new EventArgs());
        }

        public override void PopulationDeleted(object sender, EventArgs args)
        {
            // _pop is cleared first, so TraitsData yields null and both tables are reset without
            // the population's traits.
            _pop = null;
            _tsData.SetTraits(TraitsData, new List<string>());
            _distanceData.SetTraits(TraitsData, new List<string>());
            base.PopulationDeleted(sender, args);
        }

        public override void UnwireEvents()
        {
            if (_pop != null)
                _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
            base.UnwireEvents();
        }

        #region XML
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            // Traits are read first because they decide how many row combinations the
            // traitCombinations flags must match.
            List<string> traits = new List<string>();
            foreach (XmlNode traitNode in node.SelectNodes("trait"))
            {
                traits.Add(XMLutil.GetString(traitNode));
            }
            _tsData.SetTraits(TraitsData, traits);

            string traitCombinations = "";
            if (node["traitCombinations"] != null)
                traitCombinations = XMLutil.GetString(node, "traitCombinations");
            // One number per row combination. A 1 marks the row as in use, and any other value
            // leaves it unused. For example, with three combinations, "1 0 1" selects the first
            // and the third.
            uint[] tcAry = ParseString.ToUintArray(traitCombinations);
            // If the number of flags differs from the number of combinations, loading stops with a
            // HexSimException that names the event.
            if (tcAry.Length != _tsData.RowCombinations.Count)
            {
                throw new HexSimException(string.Format("{0}: Trait/Combinations mismatch.", QualifiedName));
            }
            for (int i = 0; i < tcAry.Length; i++)
            {
                _tsData.RowCombinations[i].InUse = tcAry[i] == 1;
            }

            // The distance matrix has its own traits, set before its values are read.
            List<string> distanceTraits = new List<string>();
            XmlNode distanceNode = node["distanceData"];
            if (distanceNode != null)
            {
                foreach (XmlNode traitNode in distanceNode.SelectNodes("trait"))
                {
                    distanceTraits.Add(XMLutil.GetString(traitNode));
                }
            }
            _distanceData.SetTraits(TraitsData, distanceTraits);
            if (distanceNode != null && distanceNode["matrixSet"] != null)
                _distanceData.XMLInitialization(distanceNode["matrixSet"]);

            // A missing direction keeps the current value, which is downstream by default. A
            // missing boolean becomes false, and a missing property name becomes empty.
            if (node["direction"] != null)
                _direction = (MoveDirection)XMLutil.GetEnum(node, "direction", typeof(MoveDirection));
            _applyStoppingConditions = node["applyStoppingConditions"] != null && XMLutil.GetBool(node, "applyStoppingConditions");
            _reachLengthProperty = node["reachLengthProperty"] == null ? "" : XMLutil.GetString(node, "reachLengthProperty");
            _upStreamScaleProperty = node["upStreamScaleProperty"] == null ? "" : XMLutil.GetString(node, "upStreamScaleProperty");
            _downStreamScaleProperty = node["downStreamScaleProperty"] == null ? "" : XMLutil.GetString(node, "downStreamScaleProperty");

            // Each branchingConditions element becomes one branching set, and each
            // stoppingConditions element becomes one stopping set.
            ReadConditionSets(node, "branchingConditions", _conditionSets);
            ReadConditionSets(node, "stoppingConditions", _endConditionSets);
        }

        private void ReadConditionSets(XmlNode node, string element, List<List<string>> sets)
        {
            // Clearing first makes loading replace the sets instead of adding to them.
            sets.Clear();
            foreach (XmlNode setNode in node.SelectNodes(element))
            {
                List<string> set = new List<string>();
                // Each condition child adds one expression, in document order.
                foreach (XmlNode condNode in setNode.SelectNodes("condition"))
                {
                    set.Add(XMLutil.GetString(condNode));
                }
                sets.Add(set);
            }
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            // The trait elements are written as direct children, which is where XMLInitialization
            // selects them.
            foreach (string trait in _tsData.RowTraits)
            {
                xmlw.WriteElementString("trait", trait);
            }

            StringBuilder sb = new StringBuilder();
            // Writes the InUse flags as space-separated 1s and 0s, for example "1 0 1". Trim
            // removes the trailing space.
            foreach (TraitCombination tc in _tsData.RowCombinations)
            {
                sb.AppendFormat("{0} ", tc.InUse ? "1" : "0");
            }
            xmlw.WriteElementString("traitCombinations", sb.ToString().Trim());

            // The distance table's traits and matrix are nested under distanceData, so they stay
            // apart from the stratification traits written above.
            xmlw.WriteStartElement("distanceData");
            foreach (string trait in _distanceData.RowTraits)
            {
                xmlw.WriteElementString("trait", trait);
            }
            _distanceData.XMLOutput(xmlw);
            xmlw.WriteEndElement();

            // Written as the enum member name.
            xmlw.WriteElementString("direction", _direction.ToString());
            xmlw.WriteElementString("applyStoppingConditions", XMLutil.MakeString(_applyStoppingConditions));
            xmlw.WriteElementString("reachLengthProperty", _reachLengthProperty);
            xmlw.WriteElementString("upStreamScaleProperty", _upStreamScaleProperty);
            xmlw.WriteElementString("downStreamScaleProperty", _downStreamScaleProperty);

            WriteConditionSets(xmlw, "branchingConditions", _conditionSets);
            WriteConditionSets(xmlw, "stoppingConditions", _endConditionSets);

            // These two end-element calls close the elements that are still open after
            // base.XMLOutput and this event's content.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }

        private void WriteConditionSets(XmlTextWriter xmlw, string element, List<List<string>> sets)
        {
            foreach (List<string> set in sets)
            {
                // One element per set, so an empty set still writes an empty element and the set
                // count is kept when the file is loaded again.
                xmlw.WriteStartElement(element);
                foreach (string condition in set)
                {
                    xmlw.WriteElementString("condition", condition);
                }
                xmlw.WriteEndElement();
            }
        }
        #endregion

        #region Validation
        public MethodResult ValidReachLengthProperty()
        {
            // The reach length property may not be left empty.
            return ValidPropertyName(_reachLengthProperty, false);
        }

        public MethodResult ValidUpStreamScaleProperty()
        {
            return ValidPropertyName(_upStreamScaleProperty, true);
        }

        public MethodResult ValidDownStreamScaleProperty()
        {
            return ValidPropertyName(_downStreamScaleProperty, true);
        }

        protected override MethodResult ValidEventSpecificParameters()
        {
            // Checks the in-use combinations against the population, then ANDs in the distance
            // data and each property name, so every part must pass.
            MethodResult result = HexSimDomain.Traits.ValidTraitCombinations(_tsData.RowTraits, _tsData.RowCombinations, _pop);
            result.AND(_distanceData.ValidForSimulation());
            result.AND(ValidReachLengthProperty());
            result.AND(ValidUpStreamScaleProperty());
            result.AND(ValidDownStreamScaleProperty());
            return result;
        }

        /// <summary>
        /// The property must belong to the population's stream network, or be one of the
        /// scenario's generated (persistent) stream properties. Scale properties may be left
        /// unspecified.
        /// </summary>
        private MethodResult ValidPropertyName(string propertyName, bool allowUnspecified)
        {
            // An empty name is accepted for the optional scale properties and is an error
            // otherwise. The message names Reach Length because that is the only caller passing
            // false.
            if (propertyName == "")
            {
                return allowUnspecified ? new MethodResult(true)
                    : new MethodResult(MethodResult.FailLevel.Error, "Reach Length property cannot be left unspecified.");
            }

            // The population must be valid before its stream network can be looked up.
            MethodResult retVal = ValidPopulation();
            if ((bool)retVal)
            {
                string gisSeriesName = _pop.StreamNetworkSpatialData.SeriesName;
                // Generated stream property names are accepted before the GIS series is examined,
                // so they pass even when no series is set.
                if (TheScenario.GetPersistantStreamDataNames().Contains(propertyName))
                {
                    retVal = new MethodResult(true);
                }
                else if (gisSeriesName == "")
                {
                    retVal.SetStatus(MethodResult.FailLevel.Error, "Population's Stream Network spatial data is unspecified.");
                }
                else if (!TheScenario.WSMgr.SNMgr.Contains(gisSeriesName))
                {
                    retVal.SetStatus(MethodResult.FailLevel.Error, "Population's specified Stream Network spatial data does not exist.");
                }
                else
                {
                    // Otherwise the named stream network decides whether it has the property.
                    retVal = TheScenario.WSMgr.SNMgr[gisSeriesName].ValidPropertyName(propertyName);
                }
            }
            else
            {
                // Keeps the failure status of the population check but replaces its text.
                retVal.Text = "Cannot validate when population is invalid.";
            }
            return retVal;
        }
        #endregion

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            // Network move logging is off unless it is turned on.
            SetLogParameter(LogParams.logNetworkMove, false);
        }

        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            // Both tables apply the rename, then listeners are notified.
            _tsData.ChangeTraitName(e.OldName, e.NewName);
            _distanceData.ChangeTraitName(e.OldName, e.NewName);
            OnDependencyChanged(new EventArgs());
        }
    }
}
