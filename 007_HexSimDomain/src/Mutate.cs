/*
 * Keeps, for one population, a rate table for each mutated locus, and keeps those tables in step
 * with the population's traits and genetics. Each table is a TraitStratifiedFloatData. Its rows
 * come from the chosen stratifying traits, and its column count is the number of mutator pairs for
 * the locus's alleles. Values are limited to 0 to 1. _locusNames and _mutators are added to,
 * removed from, renamed and cleared together, so they hold the same loci. _locusNames fixes the
 * order used for XML output and validation. Changes to the population, its traits and its loci
 * reach the tables through the Population setter, PopulationChanged, PopulationDeleted and the
 * Renamed handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Mutation event: for each mutated locus, a trait-stratified table of the rates at which
    /// one allele mutates into another. The columns are the ordered allele pairs of
    /// LocusInfo.GenerateMutatorPairsList.
    /// </summary>
    [ControlType("HexSimGUI.MutateCtrl")]
    [Description("Mutation")]
    public class Mutate : HexSimEvent
    {
        private static string _xmlElementName = "mutateEvent";
        public static string XmlElementName { get { return _xmlElementName; } }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        // Locus names in the order they were added, and each locus's rate table.
        private List<string> _locusNames;
        /// <summary>
        /// Keyed by locus name. Each table belongs to this event alone, and Clone copies it instead
        /// of sharing it.
        /// </summary>
        private Dictionary<string, TraitStratifiedFloatData> _mutators;

        public List<string> LocusNames
        {
            // Returns a copy, so callers can add or remove loci only through AddMutatorData and
            // DeleteMutatorData.
            get { return new List<string>(_locusNames); }
        }

        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                // Assigning the same population again does nothing, so the Renamed handler is not
                // subscribed twice by this setter.
                if (_pop != value)
                {
                    // Unsubscribes from the old population's traits before switching, so renames
                    // there no longer reach these tables.
                    if (_pop != null)
                        _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
                        // Loci of the old population may not exist in the new one.
                        if (_mutators != null)
                        {
                            // The tables are cleared, not rebuilt, because their loci may not
                            // exist in the new population. The null check skips this when the
                            // collections have not been created yet.
                            _locusNames.Clear();
                            _mutators.Clear();
                        }
                    }
                }
            }
        }

        public Mutate(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            _locusNames = new List<string>();
            _mutators = new Dictionary<string, TraitStratifiedFloatData>();
        }

        /// Used only by construction process
        public Mutate()
            : this(string.Empty, null, null)
        {
        }

        public override object Clone()
        {
            // After base.Clone, the collections are replaced with new ones that hold cloned
            // tables, so edits to the clone do not reach this event.
            Mutate clone = (Mutate)base.Clone();
            clone._locusNames = new List<string>(_locusNames);
            clone._mutators = new Dictionary<string, TraitStratifiedFloatData>();
            foreach (KeyValuePair<string, TraitStratifiedFloatData> kvp in _mutators)
            {
                clone._mutators[kvp.Key] = (TraitStratifiedFloatData)kvp.Value.Clone();
            }
            // The clone subscribes its own handler, so trait renames in its population update its
            // own tables.
            if (clone._pop != null) clone._pop.TraitsData.Renamed += new Traits.RenamedEventHandler(clone.TraitsData_Renamed);
            return clone;
        }

        #region Mutator data
        /// <summary>
        /// Adds an empty rate table for the locus, one column per allele pair. Does nothing when
        /// the locus is already mutated or there is no population.
        /// </summary>
        public void AddMutatorData(string locusName)
        {
            if (_pop == null || _mutators.ContainsKey(locusName))
                return;

            // The column count follows the locus's allele count at this moment. ValidMutatorData
            // later rejects the table if that count has changed since.
            int nAlleles = _pop.GeneticsData.GetNumberOfAlleles(locusName);
            uint columns = (uint)LocusInfo.GenerateMutatorPairsList(nAlleles).Count;
            // Rows start with no stratifying traits. SetTraitNames sets them later.
            TraitStratifiedFloatData tsData = new TraitStratifiedFloatData(_pop.TraitsData, columns, new List<string>());
            // Every rate must lie between 0 and 1.
            tsData.SetCustomValueValidator(new TsRangedFloatValueValidator(0.0F, 1.0F));
            _mutators[locusName] = tsData;
            _locusNames.Add(locusName);
            OnDependencyChanged(new EventArgs());
        }

        public void DeleteMutatorData(string locusName)
        {
            // Remove returns false for an unknown locus, so nothing changes and no notification is
            // raised.
            if (_mutators.Remove(locusName))
            {
                _locusNames.Remove(locusName);
                OnDependencyChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Returns null when the locus has no rate table.
        /// </summary>
        public ITraitStratifiedData GetMutatorData(string locusName)
        {
            TraitStratifiedFloatData tsData;
            return _mutators.TryGetValue(locusName, out tsData) ? tsData : null;
        }

        /// <summary>
        /// Returns a copy of the locus's stratifying traits, or null when the locus has no rate
        /// table.
        /// </summary>
        public List<string> GetTraitNames(string locusName)
        {
            TraitStratifiedFloatData tsData;
            return _mutators.TryGetValue(locusName, out tsData) ? new List<string>(tsData.RowTraits) : null;
        }

        /// <summary>
        /// Does nothing for a locus without a table. With no population, the traits are set against
        /// null.
        /// </summary>
        public void SetTraitNames(string locusName, List<string> traitNames)
        {
            TraitStratifiedFloatData tsData;
            if (_mutators.TryGetValue(locusName, out tsData))
            {
                tsData.SetTraits(_pop == null ? null : _pop.TraitsData, traitNames);
            }
        }

        /// <summary>
        /// Sets every column of one row to the value, which means every allele-pair rate for that
        /// trait combination in one matrix.
        /// </summary>
        public void SetRowValues(string locusName, uint matrixId, TraitCombination row, float value)
        {
            TraitStratifiedFloatData tsData;
            if (_mutators.TryGetValue(locusName, out tsData))
            {
                for (uint col = 0; col < tsData.NumberOfColumns; col++)
                    tsData.SetValue(matrixId, row, col, value);
            }
        }

        /// <summary>
        /// Sets one column, one allele pair, for every trait combination in the matrix.
        /// </summary>
        public void SetColValues(string locusName, uint matrixId, uint col, float value)
        {
            TraitStratifiedFloatData tsData;
            if (_mutators.TryGetValue(locusName, out tsData))
            {
                foreach (TraitCombination row in tsData.RowCombinations)
                    tsData.SetValue(matrixId, row, col, value);
            }
        }

        /// <summary>
        /// Fills the whole matrix, every row and every column, with one value.
        /// </summary>
        public void SetMatrixValues(string locusName, uint matrixId, float value)
        {
            TraitStratifiedFloatData tsData;
            if (_mutators.TryGetValue(locusName, out tsData))
            {
                foreach (TraitCombination row in tsData.RowCombinations)
                    for (uint col = 0; col < tsData.NumberOfColumns; col++)
                        tsData.SetValue(matrixId, row, col, value);
            }
        }

        /// <summary>
        /// Fills every matrix by calling SetMatrixValues once for each matrix index, and
        /// SetMatrixValues repeats the lookup.
        /// </summary>
        public void SetAllMatricesValues(string locusName, float value)
        {
            TraitStratifiedFloatData tsData;
            if (_mutators.TryGetValue(locusName, out tsData))
            {
                for (uint m = 0; m < tsData.NumberOfMatrices; m++)
                    SetMatrixValues(locusName, m, value);
            }
        }
        #endregion

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // sender must be a PopParameters. Any other non-null object makes the cast throw
            // InvalidCastException.
            PopParameters pop = (PopParameters)sender;
            // A deleted trait, or one whose values changed, is named by OldName and is removed
            // from the rows of every table.
            if (args.Type == ChangeType.TraitDelete || args.Type == ChangeType.TraitValueChange)
            {
                foreach (TraitStratifiedFloatData tsData in _mutators.Values)
                    tsData.TraitDeletionUpdate(args.OldName);
            }
            else if (args.Type == ChangeType.ReloadTraitsChanged)
            {
                // When the traits are reloaded, every table is reset to have no stratifying
                // traits.
                foreach (TraitStratifiedFloatData tsData in _mutators.Values)
                    tsData.SetTraits(pop.TraitsData, new List<string>());
            }
            else if (args.Type == ChangeType.LocusDelete)
            {
                // Removes the table if the locus had one. Otherwise nothing changes.
                DeleteMutatorData(args.OldName);
            }
            else if (args.Type == ChangeType.LocusRename && _mutators.ContainsKey(args.OldName))
            {
                // The table moves to the new key, and the name is replaced at the same place in
                // _locusNames, so the locus keeps its output order.
                _mutators[args.NewName] = _mutators[args.OldName];
                _mutators.Remove(args.OldName);
                _locusNames[_locusNames.IndexOf(args.OldName)] = args.NewName;
            }
            // Raised for every change type, including the types this event ignores.
            OnDependencyChanged(new EventArgs());
        }

        public override void PopulationDeleted(object sender, EventArgs args)
        {
            // Clearing _pop and the loci first leaves the event with no population and no tables
            // before the base class handles the deletion.
            _pop = null;
            _locusNames.Clear();
            _mutators.Clear();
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

            // Loading replaces all existing tables rather than merging with them.
            _locusNames.Clear();
            _mutators.Clear();
            foreach (XmlNode mutatorNode in node.SelectNodes("mutator"))
            {
                string locusName = XMLutil.GetString(mutatorNode, "locus");
                // This needs _pop. Without it no table is made, SetTraitNames does nothing and the
                // ContainsKey check skips the matrix. A repeated locus keeps its first table, and
                // that table's traits and matrix are read again.
                AddMutatorData(locusName);
                List<string> traits = new List<string>();
                foreach (XmlNode traitNode in mutatorNode.SelectNodes("trait"))
                {
                    traits.Add(XMLutil.GetString(traitNode));
                }
                // Traits are set before the matrix set is read, because the rows that the values
                // fill come from the trait combinations.
                SetTraitNames(locusName, traits);
                if (_mutators.ContainsKey(locusName) && mutatorNode["matrixSet"] != null)
                    _mutators[locusName].XMLInitialization(mutatorNode["matrixSet"]);
            }
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            // Loci are written in _locusNames order, so the file lists them in the order they were
            // added.
            foreach (string locusName in _locusNames)
            {
                TraitStratifiedFloatData tsData = _mutators[locusName];
                xmlw.WriteStartElement("mutator");
                xmlw.WriteElementString("locus", locusName);
                foreach (string trait in tsData.RowTraits)
                {
                    xmlw.WriteElementString("trait", trait);
                }
                tsData.XMLOutput(xmlw);
                xmlw.WriteEndElement();
            }

            // These two end-element calls close the elements that are still open after
            // base.XMLOutput and this event's content.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        public MethodResult ValidTraits(string locusName)
        {
            List<string> traits = GetTraitNames(locusName);
            // A locus without a table has no traits to check, so it passes here. ValidMutatorData
            // reports the missing table.
            if (traits == null)
                return new MethodResult(true);
            return HexSimDomain.Traits.ValidTraits(traits, _pop, true);
        }

        /// <summary>
        /// The locus must exist in the population's genetics with at least two alleles, and its
        /// rate table must be complete and in range.
        /// </summary>
        public MethodResult ValidMutatorData(string locusName)
        {
            MethodResult result = new MethodResult(true);
            // The checks run in order, and only the first failing one is reported.
            if (_pop == null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Population cannot be left unspecified.");
            }
            else if (!_mutators.ContainsKey(locusName))
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("No mutator data for locus \"{0}\".", locusName));
            }
            else if (!_pop.UseGeneticsData || !_pop.GeneticsData.Contains(locusName))
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Locus \"{0}\" does not exist in the population's genetics.", locusName));
            }
            else if (_pop.GeneticsData.GetNumberOfAlleles(locusName) < 2)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Locus \"{0}\" needs at least two alleles to mutate.", locusName));
            }
            else if (_mutators[locusName].NumberOfColumns != (uint)LocusInfo.GenerateMutatorPairsList(_pop.GeneticsData.GetNumberOfAlleles(locusName)).Count)
            {
                // Catches a table built for a different allele count, for example one made before
                // alleles were added to the locus.
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Mutator data for locus \"{0}\" does not match its number of alleles.", locusName));
            }
            else
            {
                // Only a table that passed every structural check reaches this point. Trait
                // validity and the table's own simulation check are combined with AND, so both
                // must pass.
                result = ValidTraits(locusName);
                result.AND(_mutators[locusName].ValidForSimulation());
            }
            return result;
        }

        public MethodResult ValidMutatorCollection()
        {
            MethodResult result = new MethodResult(true);
            if (_locusNames.Count == 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "At least one locus mutator must be specified.");
            }
            return result;
        }

        protected override MethodResult ValidEventSpecificParameters()
        {
            // Starts from the collection check and ANDs in every locus, so an empty collection or
            // any failing locus fails the event.
            MethodResult result = ValidMutatorCollection();
            foreach (string locusName in _locusNames)
            {
                result.AND(ValidMutatorData(locusName));
            }
            return result;
        }
        #endregion

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            // Mutation logging is off unless it is turned on.
            SetLogParameter(LogParams.logMutations, false);
        }

        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            // Applies the rename to the traits of every table, then notifies listeners.
            foreach (TraitStratifiedFloatData tsData in _mutators.Values)
                tsData.ChangeTraitName(e.OldName, e.NewName);
            OnDependencyChanged(new EventArgs());
        }
    }
}
