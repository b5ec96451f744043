using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;


namespace HexSimDomain
{
    /// <summary>
    /// Defines a transition event whereby individuals are moved from one probabilistic trait value to another.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A transition event's role in the simulation is to convert one probabilistic trait value into another (e.g. male into female). A transition event depends 
    /// on one population and a transition trait of that population. For each combination of the row traits a 
    /// stratified matrix of values to transition is defined.
    /// </para>
    /// <para>
    /// Rows of a matrix are addressed by a combination of the row traits and columns are addressed by a value of the transition trait.
    /// The values of a matrix lie between zero and one and each row must sum to one.
    /// </para>
    /// </remarks>
    [ControlType("HexSimGUI.TransitionCtrl")] [System.ComponentModel.Description("Transition")]
    public class Transition : HexSimEvent, IHaveMatrices
    {
        private static string _xmlElementName = "transitionEvent";
        private TraitStratifiedFloatMatrix _tsMatrix;

        #region Public Properties
        /// <summary>
        /// Method specified by IHexSimCoreObject interface.
        /// </summary>
        public static string XmlElementName { get { return _xmlElementName; } }

        /// <summary>
        /// Method confirms to HexCore interface.
        /// </summary>
        public override string EventName { get { return Transition.XmlElementName; } }

        /// <summary>
        /// Gets/Sets the trait value that identifies the population one transitions to.
        /// </summary>
        /// <remarks>If there is at least one probabilistic trait in the database the population may not be null.</remarks>
        [System.ComponentModel.Description("Transition Trait")]
        public string TransitionTraitName
        {
            get
            {
                // The single column trait, if any, is the transition trait; an empty string means
                // none is set yet.
                if (_tsMatrix.ColTraits.Count > 0) { return _tsMatrix.ColTraits[0]; }
                else { return ""; }
            }
            set
            {
                // Skipping an unchanged value avoids calling SetTraits, which rebuilds the matrix
                // trait layout.
                if (this.TransitionTraitName != value)
                {
                    List<string> newColTraits = new List<string>();
                    // An empty name yields no column traits rather than a column trait named by an
                    // empty string.
                    if (value != "") { newColTraits.Add(value); }
                    // Row traits are passed through unchanged so only the column side of the
                    // matrix is replaced.
                    _tsMatrix.SetTraits(this.TraitsData, RowTraits, newColTraits);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the traits that are used to identify the stratified rows transitioned from.
        /// </summary>
        [System.ComponentModel.Description("Row Traits")]
        public List<string> RowTraits
        {
            get { return _tsMatrix.RowTraits; }
            // Column traits are kept as they are; only the stratification rows change.
            set { _tsMatrix.SetTraits(this.TraitsData, value, _tsMatrix.ColTraits); }
        }

        /// <summary>
        /// Property must be overridden to add a Renamed event handler.
        /// </summary>
        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                if (_pop != value)
                {
                    // Detach from the old population's traits first so renames there no longer
                    // reach this event.
                    if (_pop != null) { _pop.TraitsData.Renamed -= TraitsData_Renamed; }
                    base.Population = value;
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += TraitsData_Renamed;
                        if (_tsMatrix != null)
                        {
                            // Trait names from the previous population have no meaning in the new
                            // one, so the matrix is reset to no row and no column traits. The null
                            // check covers the base constructor setting the population before the
                            // matrix exists.
                            _tsMatrix.SetTraits(this.TraitsData, new List<string>(), new List<string>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the stratified matrix.
        /// </summary>
        [System.ComponentModel.Description("Stratified Matrices")]
        [GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatMatrix StratifiedMatrix { get { return _tsMatrix; } }

        /// <summary>
        /// Gets the number of matrices in the matrix set.
        /// </summary>
        public int MatrixCount { get { return (int)_tsMatrix.NumberOfMatrices; } }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the traits for the relevant population. Can be null is there is no relevant population.
        /// </summary>
        private Traits TraitsData
        {
            get
            {
                if (_pop != null) { return _pop.TraitsData; }
                else { return null; }
            }
        }
        #endregion
        /// <summary>
        /// This constructor creates the stratified matrix with its value and row validators.
        /// </summary>
        public Transition(string name, Scenario scenario, PopParameters population) : base(name, scenario, population)
        {
            // The matrix starts with no traits; the transition and row traits are set later by the
            // properties or by XML initialization.
            _tsMatrix = new TraitStratifiedFloatMatrix(TraitsData, new List<string>(), new List<string>());
            // Every cell must lie in [0, 1], since cells are probabilities of moving to a column's
            // trait value.
            _tsMatrix.SetCustomValueValidator(new TsRangedFloatValueValidator(0f, 1f));
            // Each row must sum to one, so every individual in a stratum lands in exactly one
            // transition value.
            _tsMatrix.SetCustomRowValidator(new TsFloatSumRowValidator());
        }

        /// <summary>
        /// Constructor for use by Archive.
        /// </summary>
        public Transition() : this(string.Empty, null, null)
        {
        }

        /// <summary>
        /// Provies a deep copy of this object but not the scenario or population references.
        /// Scenario and Population must be set after cloning so dependency checking can work.
        /// </summary>
        public override object Clone()
        {
            Transition a = (Transition)base.Clone();
            // The matrix is cloned explicitly so the copy does not share cells with this event.
            a._tsMatrix = (TraitStratifiedFloatMatrix)this._tsMatrix.Clone();
            // The clone listens for trait renames of its population so its matrix follows name
            // changes as well.
            if (a._pop != null) { a._pop.TraitsData.Renamed += a.TraitsData_Renamed; }
            return a;
        }

        /// <summary>
        /// Method specified by IHexSimCoreObject interface.
        /// </summary>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            PopParameters population = (PopParameters)sender;

            // propagate TraitDelete to the matrix
            if (args.Type == ChangeType.TraitDelete) { StratifiedMatrix.TraitDeletionUpdate(args.OldName); }
            else if (args.Type == ChangeType.TraitValueChange) { StratifiedMatrix.TraitDeletionUpdate(args.OldName); }
            else if (args.Type == ChangeType.ReloadTraitsChanged) { StratifiedMatrix.SetTraits(population.TraitsData, new List<string>(), new List<string>()); }

            // invoke base handler method
            base.OnDependencyChanged(new System.EventArgs());
        }

        /// <summary>
        /// Method specified by IHexSimCoreObject interface.
        /// </summary>
        public override void PopulationDeleted(object sender, System.EventArgs args)
        {
            // break link to population and create empty traits object for Transition traits
            _pop = null;
            // With the population gone TraitsData is null, so the matrix is emptied against no
            // traits.
            this._tsMatrix.SetTraits(this.TraitsData, new List<string>(), new List<string>());

            // call HexSim event population deleted method
            base.PopulationDeleted(sender, args);
        }

        /// <summary>
        /// Method specified by IHexSimCoreObject interface.
        /// </summary>
        public override void UnwireEvents()
        {
            // The rename handler is removed before base unwiring so no handler remains on the
            // population's traits.
            if (_pop != null) { _pop.TraitsData.Renamed -= this.TraitsData_Renamed; }
            base.UnwireEvents();
        }

        /// <summary>
        /// Method makes the cell's row sum to one by inversely changing the transition value (cell).
        /// </summary>
        public void AdjustCellValue(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination)
        {
            // Invalid matrix ids or combinations are ignored silently rather than raising an
            // error.
            if (matrixId < _tsMatrix.NumberOfMatrices &&
                _tsMatrix.RowCombinations.Contains(rowCombination) &&
                _tsMatrix.ColCombinations.Contains(colCombination))
            {
                // Sums every other cell of the row; the chosen cell gets the remainder. Example:
                // others 0.2 and 0.5 give 1 - 0.7 = 0.3. If the others exceed one the result is
                // negative and the value validator will reject it.
                float curValue = 0;
                foreach (var curColC in _tsMatrix.ColCombinations)
                {
                    if (!curColC.Equals(colCombination))
                    {
                        curValue += _tsMatrix.GetValue(matrixId, rowCombination, curColC);
                    }
                }

                _tsMatrix.SetValue(matrixId, rowCombination, colCombination, 1 - curValue);
            }
        }

        /// <summary>
        /// Method specified by IHexSimCoreObject interface. Initializes from an xml node.
        /// </summary>
        public override void XMLInitialization(XmlNode node)
        {
            // call base Event's initialization method
            base.XMLInitialization(node);

            // settings may cause null reference exceptions while setting traits, so initialize matrices before finalizing traits
            string transitionT = "";
            // Row traits start empty so older files without row traits load with no
            // stratification.
            List<string> rowTs = new List<string>();

            // new settings with transitionTrait and traits
            if (node["transitionTrait"] != null)
            {
                transitionT = XMLutil.GetString(node, "transitionTrait");
                XmlNodeList rowTraitsList = node.SelectNodes("trait");
                if (rowTraitsList.Count > 0)
                {
                    foreach (XmlNode rowTraitNode in rowTraitsList)
                    {
                        // Empty trait elements are skipped so they do not become row traits named
                        // by an empty string.
                        if (rowTraitNode.InnerText != null && rowTraitNode.InnerText != "")
                        {
                            rowTs.Add(rowTraitNode.InnerText);
                        }
                    }
                }
            }
            else if (node["trait"] != null)
            { // handle settings from veresions before release 2.6.1
                // Older files stored only the transition trait under "trait", with no row traits.
                transitionT = XMLutil.GetString(node, "trait");
                // rowtrait empty list
            }

            List<string> colTs = new List<string>();
            if (transitionT != "") { colTs.Add(transitionT); }
            // Traits are set before reading the matrix so the matrix data is read against the
            // right layout.
            _tsMatrix.SetTraits(this.TraitsData, rowTs, colTs);
            // The saved matrix set is read last and may override the column traits set just above.
            _tsMatrix.XMLInitialization(node["matrixSet"]); // may set more complicated set of column traits
        }

        /// <summary>
        /// Method specified by IHexSimCoreObject interface.
        /// </summary>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            // call base HexSim event method
            base.XMLOutput(xmlw);

            // store transition trait and non-transition traits
            xmlw.WriteElementString("transitionTrait", this.TransitionTraitName);
            if (this.RowTraits.Count > 0) { foreach (string curTrait in this.RowTraits) { xmlw.WriteElementString("trait", curTrait); } }

            // output matrix
            _tsMatrix.XMLOutput(xmlw);

            // end xml definition of Transition event
            xmlw.WriteEndElement();
            // Two end elements are written; the second closes an element opened before this
            // method's own output.
            xmlw.WriteEndElement();
        }

        /// <summary>
        /// Method confirms to HexSim interface.
        /// </summary>
        public MethodResult ValidTransitionTraitName()
        {
            MethodResult result = new MethodResult(true);

            // Checks run in order and stop at the first failure, so the message always names the
            // earliest problem.
            result.Status = (Population != null);
            if (!result)
            {
                result.Text = "Transition Trait must be validated against a population." +
                    "No population is specified.";
                return result;
            }

            result.Status = TransitionTraitName != "";
            if (!result)
            {
                result.Text = "Transition Trait cannot be left unspecified.";
                return result;
            }

            // GetClone returns null for an unknown trait name, which the next check reports.
            TraitInfo transitionTrait = Population.TraitsData.GetClone(TransitionTraitName);
            result.Status = (transitionTrait != null);
            if (!result)
            {
                result.Text = string.Format("Transition Trait {0} does not exist in population {1}.",
                    TransitionTraitName, Population.Name);
                return result;
            }

            // Only probabilistic traits can be transitioned, since individuals move between their
            // values.
            result.Status = (transitionTrait is ProbabilisticTraitInfo);
            if (!result)
            {
                result.Text = string.Format("Transition Trait {0} is not probabilistic.", TransitionTraitName);
                return result;
            }

            // A trait with no values would give a matrix with no columns.
            result.Status = (transitionTrait.Values.Count > 0);
            if (!result)
            {
                result.Text = string.Format("Transition Trait {0} has zero trait values.", TransitionTraitName);
            }
            return result;
        }

        /// <summary>
        /// Method confirms to HexSim interface.
        /// </summary>
        public MethodResult ValidTraits()
        {
            return Traits.ValidTraits(RowTraits, _pop);
        }

        /// <summary>
        /// Method returns a failed result with a message if the transition trait is in the stratification.
        /// </summary>
        public MethodResult ValidDisjointTraitUsage()
        {
            string badMsgBox = "Transition and Stratification must not specify a common trait.";
            // A trait cannot both stratify the rows and be the target of the transition; an empty
            // transition trait only fails here if an empty name is in the row traits.
            var result = new MethodResult(!RowTraits.Contains(TransitionTraitName), "", badMsgBox);
            return result;
        }

        #region Protected Methods
        /// <summary>
        /// This method is specified by HexSimEvent and tests Transition specific parameters.
        /// </summary>
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult result = ValidTransitionTraitName();
            result.AND(ValidTraits());
            // Matrix contents are checked only when trait checks pass, because a bad trait layout
            // would make the matrix check meaningless; a context switch skips it.
            if (result) { if (!TheScenario.ContextSwitch) { result.AND(this._tsMatrix.ValidForSimulation()); } }
            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Event handler for renamed traits.
        /// </summary>
        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            // Keeps the stored trait names in the matrix matching the population after a rename.
            StratifiedMatrix.ChangeTraitName(e.OldName, e.NewName);

            // invoke base handler method
            base.OnDependencyChanged(new System.EventArgs());
        }
        #endregion
    }
}
