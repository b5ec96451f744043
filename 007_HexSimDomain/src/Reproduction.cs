using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;


using System.ComponentModel;

namespace HexSimDomain
{
    /// <summary>
    /// HexSim has several event types nested in a parent Sequence class...  This class involves the event 
    /// type carrying data necessary to simulate reproduction processes.  The purpose of this event/class 
    /// is to support generating a number of offspring in each of a parent population's individuals patches.
    /// </summary>
    [Description("Reproduction"), ControlType("HexSimGUI.ReproductionCtrl")]
    public class Reproduction : HexSimEvent, IHaveMatrices
    {
        /// <summary>
        /// Each row sums its per-column probabilities to 1; with one column per birth count from 0
        /// to the maximum, MaximumNumberOfBirths is the column count minus 1.
        /// </summary>
        private TraitStratifiedFloatData    _tsData;        // The matrix data is in essence a collection of 2D matrices - one such matrix for each mate combination
        private TraitStratifiedFloatData    _mateData;      // Use this set of traits and traitCombinations to select a mate.
        private bool                        _useMateSelection;
        private bool                        _useMateReplacement;
        private string                      _natalAffinityName;     // <natalAffinity> element in the <reproduction> element - set via GUI combo box
        private string                      _breedingAffinityName;  // <breedingAffinity> element in the <reproduction> element - set via GUI combo box
        private string                      _mateAccumulatorName;

        private static string _xmlElementName = "reproductionEvent";        // access _xmlElementName as XmlElementName through subsequent property

        /// <summary>
        /// label used in output file; also for reading this class from scenario xml file
        /// </summary>
        public static string XmlElementName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// Reproduction events have a fixed name.
        /// </summary>
        public override string EventName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// Gets or sets the natal affinity name.
        /// </summary>
        [Description("Natal Affinity"), GlobalData(GlobalDataType.Affinity)]
        public string NatalAffinityName { get { return _natalAffinityName; } set { _natalAffinityName = value; } }

        /// <summary>
        /// Gets or sets the breeding affinity name.
        /// </summary>
        [Description("Breeding Affinity"), GlobalData(GlobalDataType.Affinity)]
        public string BreedingAffinityName { get { return _breedingAffinityName; } set { _breedingAffinityName = value; } }

        public string MateAccumulatorName { get { return _mateAccumulatorName; } set { _mateAccumulatorName = value; } }


        public List<string> Traits
        {
            get { return _tsData.RowTraits; }
            set { _tsData.SetTraits(TraitsData, value); }
        }

        /// <summary>
        /// Gets/sets traitlist.
        /// </summary>
        public List<string> MateTraits
        {
            get { return _mateData.RowTraits; }
            set { _mateData.SetTraits(TraitsData, value); }
        }

        /// <summary>
        /// Gets/sets population
        /// </summary>
        public override PopParameters Population
        {
            get { return base.Population; }
            set 
            {
                // Assigning the same population again does nothing, so handlers are never attached
                // twice and trait selections are not wiped.
                if (_pop != value)
                {
                    // If _pop already refers to a population, stop listening...
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                        _pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
                        _pop.AffinitiesData.Renamed -= new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
                    }

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
                        _pop.AccumulatorData.Renamed += new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
                        _pop.AffinitiesData.Renamed += new Affinities.RenamedEventHandler(AffinitiesData_Renamed);

                        // With a new population, both trait selections are reset to empty because
                        // trait names from the old population may not exist in the new one.
                        if (this._tsData != null)
                            this._tsData.SetTraits(TraitsData, new List<string>());

                        if (this._mateData != null)
                            this._mateData.SetTraits(TraitsData, new List<string>());

                        // A mate accumulator only has meaning when the population uses genetics
                        // data, so it is cleared otherwise.
                        if (!_pop.UseGeneticsData)
                            _mateAccumulatorName = "";
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the event's maximum number of offspring per parent location on the habitat raster.
        /// </summary>
        public int MaximumNumberOfBirths
        {
            // Column 0 stands for zero births, so for example 4 columns means at most 3 births.
            get { return (int)_tsData.NumberOfColumns - 1; }
            set
            {
                // One column is added for the zero-births case; a value of 3 becomes 4 columns.
                uint col = (uint)(value + 1);
                _tsData.SetMatrixColumns(col);
            }
        }

        /// <summary>
        /// Gets the collection of matrices.
        /// </summary>
        [Description("Matrix Data"), GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatData StratifiedData { get { return _tsData; } }

        /// <summary>
        /// Gets the number of matrices held in the reproductive event.
        /// </summary>
        public int MatrixCount { get { return (int)_tsData.NumberOfMatrices; } }
        /// <summary>
        /// Gets the mate selection data.
        /// </summary>
        [Description("Mate Data"), GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatData MateData { get { return _mateData; } }

        /// <summary>
        /// Gets/sets whether to use mate selection.
        /// </summary>
        public bool UseMateSelection
        {
            get { return _useMateSelection; }
            set
            {
                if (this._useMateSelection != value)
                {
                    _useMateSelection = value;

                    // Turning mate selection off also drops the mate traits, so turning it back on
                    // starts from an empty trait list.
                    if (!_useMateSelection)
                        this._mateData.SetTraits(TraitsData, new List<string>());
                }
            }
        }

        /// <summary>
        /// Gets/sets the mate replacement option.
        /// </summary>
        public bool UseMateReplacement
        {
            get { return _useMateReplacement; }
            set { _useMateReplacement = value; }
        }

        // internal...
        private Traits TraitsData
        {
            get
            {
                return this._pop != null ? this._pop.TraitsData : null;
            }
        }

        /// <summary>
        /// Construct a Reproduction instance with explicit attributes.
        /// </summary>
        public Reproduction(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // Cell values are limited to the range 0 to 1 and each row must sum to 1; a new event
            // starts with one column, which means at most 0 births.
            _tsData = new TraitStratifiedFloatData(TraitsData, 1, new List<string>());
            _tsData.SetCustomValueValidator(new TsRangedFloatValueValidator(0.0F, 1.0F));
            _tsData.SetCustomRowValidator(new TsFloatSumRowValidator());

            _mateData = new TraitStratifiedFloatData(TraitsData, 0, new List<string>());

            this._natalAffinityName = "";
            this._breedingAffinityName = "";
            this._mateAccumulatorName = "";
        }
        /// <summary>
        /// Create a Reproduction instance with default parameters.
        /// </summary>
        public Reproduction() : this(string.Empty, null, null) { }

        // --------------------------------------------------
        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
        {
            Reproduction repro = (Reproduction)base.Clone();
            
            repro._tsData = (TraitStratifiedFloatData)this._tsData.Clone();
            repro._mateData = (TraitStratifiedFloatData)this._mateData.Clone();

            // Do the wires...
            if (repro._pop != null)
            {
                repro._pop.TraitsData.Renamed += repro.TraitsData_Renamed;
                repro._pop.AccumulatorData.Renamed += repro.AccumulatorData_Renamed;
                repro._pop.AffinitiesData.Renamed += repro.AffinitiesData_Renamed;
            }

            // Copy the in-use settings of the mate selection combinations...
            for (int i = 0; i < this._mateData.NumberOfCombinations; ++i)
            {
                repro._mateData.RowCombinations[i].InUse = _mateData.RowCombinations[i].InUse;
            }

            return repro;
        }
        // --------------------------------------------------
        /// <summary>
        /// Called when one of its Population's dependency changes.
        /// </summary>
        public override void PopulationChanged(System.Object sender, DependencyChangedEventArgs args)
        {
            PopParameters pop = (PopParameters)sender;

            // Pass it on...
            if (args.Type == ChangeType.TraitDelete)
            {
                _tsData.TraitDeletionUpdate(args.OldName);
                _mateData.TraitDeletionUpdate(args.OldName);
            }
            else if (args.Type == ChangeType.TraitValueChange)
            {
                _tsData.TraitDeletionUpdate(args.OldName);
                _mateData.TraitDeletionUpdate(args.OldName);
            }
            else if (args.Type == ChangeType.ReloadTraitsChanged)
            {
                this._tsData.SetTraits(pop.TraitsData, new List<string>());
                this._mateData.SetTraits(pop.TraitsData, new List<string>());
            }
            else if (args.Type == ChangeType.AccumulatorDelete)
            {
                List<string> accumNames = new List<string>(_pop.AccumulatorData.AccumulatorNames);
                if (_mateAccumulatorName != "" && !accumNames.Contains(_mateAccumulatorName))
                {
                    _mateAccumulatorName = "";
                }
            }

            // This check runs for every change type, so a population that turns genetics off
            // always loses its mate accumulator.
            if (!pop.UseGeneticsData)
                _mateAccumulatorName = "";

            OnDependencyChanged(new EventArgs());
        }
        /// <summary>
        /// Respond to the loss of a reproduction parameter's population.
        /// </summary>
        public override void PopulationDeleted(System.Object sender, EventArgs args)
        {
            // _pop is cleared first so that TraitsData returns null for the SetTraits calls below.
            _pop = null;

            _tsData.SetTraits(TraitsData, new List<string>());
            _mateData.SetTraits(TraitsData, new List<string>());

            base.PopulationDeleted(sender, args);
        }
        /// <summary>
        /// Removes event handling wires.
        /// </summary>
        public override void UnwireEvents()
        {
            // If _pop already refers to a population, stop listening...
            if (_pop != null)
            {
                _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                _pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
                _pop.AffinitiesData.Renamed -= new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
            }

            base.UnwireEvents();
        }
        /// <summary>
        /// Adjust the cell value of the resource's matrix, specified by matrix Id and colummn: modify the 
        /// remaining cell values in the row s.t. the row sums to 1.0F.
        /// </summary>
        public void AdjustCellValue(uint matrixId, TraitCombination rowCombination, uint colId)
        {
            // Calls that are out of range are ignored rather than throwing.
            if (matrixId >= this._tsData.NumberOfMatrices || !this._tsData.RowCombinations.Contains(rowCombination) || colId >= this._tsData.NumberOfColumns)
                return;

            // The chosen cell takes whatever is left of 1.0 after the other cells; with others 0.2
            // and 0.5 it is set to 0.3. The result is not clamped and can go below zero.
            float colSum = 0.0F;
            for (uint i = 0; i < this._tsData.NumberOfColumns; ++i)
            {
                if (i != colId)
                {
                    colSum += this._tsData.GetValue(matrixId, rowCombination, i);
                }
            }

            this._tsData.SetValue(matrixId, rowCombination, colId, (1.0F - colSum));
        }
        /// <summary>
        /// Read simulation scenario xml into the class.
        /// </summary>
        /// <param name="node">xml from HexSim scenario xml</param>
        public override void XMLInitialization(System.Xml.XmlNode node)
        {
            base.XMLInitialization(node);

            if (node["natalAffinity"] != null)
            {
                this._natalAffinityName = XMLutil.GetString(node, "natalAffinity");
            }
            if (node["breedingAffinity"] != null)
            {
                this._breedingAffinityName = XMLutil.GetString(node, "breedingAffinity");
            }

            // We support the repro event's trait list:
            List<string> traitList = new List<string>();
            XmlNodeList traitsNL = node.SelectNodes("trait");
            if (traitsNL.Count > 0)
            {
                foreach (XmlNode traitX in traitsNL)
                {
                    if (traitX.InnerText != null && traitX.InnerText != "")
                    {
                        traitList.Add(traitX.InnerText);
                    }
                }
            }
            // The traits have to be set before the matrix set is read, because they decide the row
            // combinations the matrix data is laid out against.
            this._tsData.SetTraits(TraitsData, traitList);

            // Matrix Data
            _tsData.XMLInitialization(node["matrixSet"]);

            // mate accumulator
            if (node["mateAccumulator"] != null)
            {
                this._mateAccumulatorName = XMLutil.GetString(node, "mateAccumulator");
            }

            // Mate data selection switch
            XmlNode matingX = node["mateTraits"];
            // Mate selection is on exactly when a "mateTraits" element is present.
            _useMateSelection = (matingX != null);

            // valid test 
            List<string> mateTraits = new List<string>();

            // mate traitCombinations 
            string mateTraitCombos = "";

            if (_useMateSelection)
            {
                if (matingX["withReplacement"] != null)
                {
                    this._useMateReplacement = XMLutil.GetBool(matingX, "withReplacement");
                }

                XmlNodeList traitX = matingX.SelectNodes("mateTrait");
                if (traitX.Count > 0)
                {
                    foreach (XmlNode trait in traitX)
                    {
                        if (trait.InnerText != null && trait.InnerText != "")
                        {
                            mateTraits.Add(trait.InnerText);
                        }
                    }
                }

                if (matingX["mateTraitCombinations"] != null)
                {
                    mateTraitCombos = XMLutil.GetString(matingX, "mateTraitCombinations");
                }
            }

            // The mate traits are set even when mate selection is off, so the mate data is always
            // reset.
            this._mateData.SetTraits(TraitsData, mateTraits);

            // The in-use list must have one entry per combination, or loading fails; when mate
            // selection is off and there are no combinations, an empty string passes.
            uint[] mtc = ParseString.ToUintArray(mateTraitCombos);
            if (mtc.Length != this._mateData.RowCombinations.Count)
            {
                throw new HexSimException(String.Format("{0}: Mate Selection Trait/Combinations mismatch.", QualifiedName));
            }

            for (int i = 0; i < mtc.Length; ++i)
            {
                // Only a value of exactly 1 marks a combination as in use; any other number marks
                // it unused.
                this._mateData.RowCombinations[i].InUse = (mtc[i] == 1);
            }
        }
        /// <summary>
        /// Writes simulation output xml.
        /// </summary>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            xmlw.WriteElementString("natalAffinity", this._natalAffinityName);
            xmlw.WriteElementString("breedingAffinity", this._breedingAffinityName);

            _tsData.XMLOutput(xmlw);

            // Output the trait list as distinct elements
            if (this.Traits.Count != 0)
            {
                foreach (string traitX in this.Traits)
                {
                    xmlw.WriteElementString("trait", traitX);
                }
            }

            // NEW - check useMateSelection when writing mate Accum...
            if (!_useMateSelection && this._mateAccumulatorName != "")
            {
                xmlw.WriteElementString("mateAccumulator", this._mateAccumulatorName);
            }

            // Mate data selection switch...
            if (_useMateSelection)
            {
                xmlw.WriteStartElement("mateTraits");
                xmlw.WriteElementString("withReplacement", XMLutil.MakeString(this._useMateReplacement));

                // Output the mating trait list as distinct elements
                foreach (string traitX in this.MateTraits)
                {
                    xmlw.WriteElementString("mateTrait", traitX);
                }

                // traitCombination Settings
                StringBuilder sb2 = new StringBuilder();
                foreach (TraitCombination trtCmb in this._mateData.RowCombinations)
                {
                    // The in-use flags are written in row combination order as space-separated 1/0
                    // values, which is the format the reader parses back.
                    sb2.AppendFormat("{0} ", (trtCmb.InUse ? "1" : "0"));
                }

                xmlw.WriteElementString("mateTraitCombinations", sb2.ToString().Trim());
                xmlw.WriteEndElement();
            }

            // Two elements are closed here: the event element and the enclosing event sequence
            // element.
            xmlw.WriteEndElement();		// end of reproduction event
            xmlw.WriteEndElement();		// end of event Sequence
        }

        /// <summary>
        /// Verify the event's list of traits names.
        /// </summary>
        public MethodResult ValidTraits()
        {
            return HexSimDomain.Traits.ValidTraits(this.Traits, this._pop);
        }
        /// <summary>
        /// Verify the event's list of mate traits names.
        /// </summary>
        public MethodResult ValidMateTraits()
        {
            MethodResult success = new MethodResult(true);

            if (_useMateSelection)
            {
                success = HexSimDomain.Traits.ValidTraits(this.MateTraits, this._pop);
            }

            if (!success)
                success.Text = string.Format("Mate Selection: {0}", success.Text);

            return success;
        }

        /// <summary>
        /// Verify the event's list of mate traits combinations.
        /// </summary>
        public MethodResult ValidMateTraitCombinations()
        {
            MethodResult success = new MethodResult(true);
            if (_useMateSelection)
            {
                success = HexSimDomain.Traits.ValidTraitCombinations(this.MateTraits, this._mateData.RowCombinations, this._pop);
            }

            if (!success)
                success.Text = string.Format("Mate Selection: {0}", success.Text);

            return success;
        }

        /// <summary>
        /// Verify the event's maximum number of offspring per parent location value
        /// </summary>
        public MethodResult ValidMaximumBirthNumber()
        {
            // The check fails for zero or fewer births, so the default of one column is not valid
            // for a run.
            bool status = (this.MaximumNumberOfBirths > 0);
            string text = "Maximum Number of Births must be greater than zero.";
            return new MethodResult(status, "", text);
        }
        /// <summary>
        /// Validates an ReproductionEvent instance's NatalAffinityName
        /// </summary>
        public MethodResult ValidNatalAffinityName()
        {
            MethodResult success = ValidAffinityReference(this.NatalAffinityName, AffinityInfo.AffinitySubType.natal);
            if (!success)
                success.Text = string.Format("Natal Affinity: {0}", success.Text);

            return success;
        }
        /// <summary>
        /// Validates an ReproductionEvent instance's BreedingAffinityName
        /// </summary>
        public MethodResult ValidBreedingAffinityName()
        {
            MethodResult success = ValidAffinityReference(this.BreedingAffinityName, AffinityInfo.AffinitySubType.reproduction);
            if (!success)
                success.Text = string.Format("Breeding Affinity: {0}", success.Text);

            return success;
        }
        /// <summary>
        /// Validates an ReproductionEvent instance's MateAccumulatorName
        /// </summary>
        public MethodResult ValidMateAccumulator()
        {
            MethodResult success = new MethodResult(true);

            // MateAccumulatorName has meaning only in the context of a PopParameters with Genetics
            if (!this._useMateSelection && this._mateAccumulatorName != "")
            {
                if (_pop == null)
                {
                    success.Status = false;
                    success.Text = "Cannot validate Mate Accumulator without a population reference.";
                }
                else if (!_pop.UseGeneticsData)
                {
                    success.Status = false;
                    success.Text = "Population has no Genetics data: Mate Accumulator must be set Unspecified.";
                }
                else
                {
                    success = _pop.AccumulatorData.ValidAsMateAccumulator(_mateAccumulatorName);
                }
            }
            return success;
        }
        // overridden from HexSimEvent
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult success = ValidMaximumBirthNumber();
            success.AND(ValidNatalAffinityName());
            success.AND(ValidBreedingAffinityName());
            success.AND(ValidTraits());

            // Mate concerns must be defered until well after scenario start-up because 
            // a population's Genetics data (allele/locus/traits/etc) don't become 
            // available until the association with spatial data occurs.
            if (success && !TheScenario.ContextSwitch)
            {
                success.AND(this._tsData.ValidForSimulation());
                success.AND(ValidMateTraits());
                success.AND(ValidMateTraitCombinations());
            }

            // MateAccumulatorName has meaning only in the context of a PopParameters with Genetics
            success.AND(ValidMateAccumulator());

            return success;
        }

        // overridden from HexSimEvent
        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            SetLogParameter(LogParams.logReproductionBirths, true);
            SetLogParameter(LogParams.logReproductionFecundity, true);
            SetLogParameter(LogParams.logReproductionGenetics, true);
        }

        // DELEGATES
        private void TraitsData_Renamed(System.Object sender, RenamedEventArgs e)
        {
            _tsData.ChangeTraitName(e.OldName, e.NewName);
            _mateData.ChangeTraitName(e.OldName, e.NewName);
            OnDependencyChanged(new EventArgs());
        }

        private void AccumulatorData_Renamed(System.Object sender, RenamedEventArgs e)
        {
            if (_mateAccumulatorName == e.OldName)
            {
                _mateAccumulatorName = e.NewName;
            }

            OnDependencyChanged(new EventArgs());
        }

        private void AffinitiesData_Renamed(System.Object sender, RenamedEventArgs e)
        {
            if (_natalAffinityName == e.OldName)
            {
                _natalAffinityName = e.NewName;
            }

            if (_breedingAffinityName == e.OldName)
            {
                _breedingAffinityName = e.NewName;
            }

            OnDependencyChanged(new EventArgs());
        }

    }
}
