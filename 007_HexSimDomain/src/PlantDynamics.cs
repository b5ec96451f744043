/*
 * Configures a plant reproduction event for terrestrial populations. It keeps trait-stratified
 * production tables for pollen and ovules, pollen and seed movement matrices keyed by patch ids
 * read from a patch hex map, an ovule fertilization curve and two accumulator names. When the
 * patch map series is renamed, the patch ids are rebuilt and both matrices are reset; population
 * events rename or drop traits and accumulators and are passed upward. The same state is read from
 * and written to XML, deep-copied by Clone, and checked by the validation methods, which skip
 * pollen data whenever pollen is not in play.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Plant Dynamics")]
    [ControlType("HexSimGUI.PlantDynamicsCtrl")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]   // Plant Dynamics specific to terrestrial species
    public class PlantDynamics : HexSimEvent
    {
        // - - -  constants  - - -
        public enum PlantAspect
        {
            /// <summary>
            /// Each value keys an entry of the production collection, and its lowercased name plus
            /// "Production" names its XML element, e.g. ovuleProduction.
            /// </summary>
            Pollen,
            Ovule
        }
        // MoveAspect and PlantAspect are both present to handle different phenomena
        public enum MoveAspect
        {
            Pollen,
            Seed
        }
        /// <summary>
        /// Only SelfPollinationOnly turns off pollen data; the other two values leave pollen active
        /// when SimulatePollen is on.
        /// </summary>
        public enum FertilizationStrategy
        {
            [Description("Cross-Pollination Only")]
            CrossPollinationOnly,

            [Description("Self-Pollination Only")]
            SelfPollinationOnly,

            [Description("Cross-Pollination and Self-Pollination")]
            CrossPollinationAndSelfPollination
        }
        // - - -  static members  - - -
        private static String _xmlElementName = "plantDynamicsEvent";
        public static String XmlElementName{get { return _xmlElementName; }}


        // - - -  instance members  - - - 

        private SpatialDataSource _patchSpatialData;

        /* _patchIds are the ids of patches found in _patchSpatialData; the integers are the count of hexes with that id
         */
        protected Dictionary<int, int> _patchIds;

        /// <summary>
        /// One trait-stratified table per PlantAspect, each created with one matrix; a matrix is
        /// added again after every trait reset so a table is never left with none.
        /// </summary>
        private Dictionary< PlantAspect, TraitStratifiedUIntData >  _tsDataCollection;

        private PiecewiseFunctionData _ovuleFertilizationData;  // probability of ovule getting fertilized as a function of number of fertile ovules
       
        /// <summary>
        /// One matrix per MoveAspect, with rows and columns keyed by patch id; both are reset from
        /// the patch ids whenever those are refreshed.
        /// </summary>
        private Dictionary<MoveAspect, IntKeyedMatrix> _patchMatrices;
        /// <summary>
        /// Single validator instances shared by both movement matrices; the validator classes
        /// declare no fields.
        /// </summary>
        private MoveAspectColumnValidator _ikmColumnValidator;
        private MoveAspectValueValidator _ikmValueValidator;

        // - - -   GUI-only members?   - - - 
        private bool _simulatePollen;
        private FertilizationStrategy _selectedFertilizationStrategy;
        /// <summary>
        /// Compared with a matrix's column count: only matrices with at most this many columns are
        /// validated, e.g. at 100 a 150-column matrix is skipped.
        /// </summary>
        private int _largeMatrixThreshold;  // set to prevent validation for large matrices
        /// <summary>
        /// An empty string means no accumulator is chosen; accumulator rename and delete events
        /// keep these two names in step with the population.
        /// </summary>
        private string _inputAccumulatorName;
        private string _outputAccumulatorName;


        // - - -  (new) property accessors  - - -

        public override string EventName { get {
            return _xmlElementName;
        } }

        
        [GlobalData(GlobalDataType.SpatialData)]
        [Description("Patch")]
        public SpatialDataSource PatchSpatialData { get { return _patchSpatialData; } }

        /// <summary>
        /// Returns a fresh copy of the keys, so callers can't change the stored counts through it.
        /// </summary>
        public List<int> PatchIds { get { return new List<int>(_patchIds.Keys); } /* probably not must used in gui */ }

        public IntKeyedMatrix PollenMovementData { get { return _patchMatrices[MoveAspect.Pollen]; } }
        public IntKeyedMatrix SeedMovementData { get { return _patchMatrices[MoveAspect.Seed]; } }

        [GlobalData(GlobalDataType.Trait)]
        [Description("Pollen Trait")]
        public TraitStratifiedUIntData PollenProductionData {get { return _tsDataCollection[PlantAspect.Pollen]; } }

        [GlobalData(GlobalDataType.Trait)]
        [Description("Ovule Trait")]
        public TraitStratifiedUIntData OvuleProductionData {get { return _tsDataCollection[PlantAspect.Ovule]; } }
        
        public PiecewiseFunctionData OvuleFertilizationData { get { return _ovuleFertilizationData; } }

        public bool SimulatePollen                  { get { return _simulatePollen;                         } set { _simulatePollen = value;                        } }
        /// <summary>
        /// True only when pollen is simulated and the strategy allows cross-pollination, e.g.
        /// SimulatePollen on with CrossPollinationAndSelfPollination gives true, while
        /// SelfPollinationOnly gives false.
        /// </summary>
        public bool IsPollenDataActive              { get { return _simulatePollen && !(_selectedFertilizationStrategy == FertilizationStrategy.SelfPollinationOnly); } }
        public FertilizationStrategy SelectedFertilizationStrategy { 
                                              get { return _selectedFertilizationStrategy; } set { _selectedFertilizationStrategy = value; } }
        /// <summary>
        /// Unlike IsPollenDataActive this ignores SimulatePollen, so it tells whether the pollen
        /// option itself applies under the chosen strategy.
        /// </summary>
        public bool IsSimulatePollenActive { get {return _selectedFertilizationStrategy != FertilizationStrategy.SelfPollinationOnly;} }
        public int LargeMatrixThreshold             { get { return _largeMatrixThreshold;                   } set { _largeMatrixThreshold = value;                  } }
        public string InputAccumulatorName          { get { return _inputAccumulatorName;                   } set { _inputAccumulatorName = value;                  } }
        public string OutputAccumulatorName         { get { return _outputAccumulatorName;                  } set { _outputAccumulatorName = value;                 } }

        public override PopParameters Population
        {
            get
            {
                return base.Population;
            }
            set
            {
                // Assigning the same population again does nothing, so trait selections are
                // cleared only on a real change.
                if (_pop != value)
                {
                    // Detach from the old population's trait renames before switching, so a
                    // replaced population no longer drives this event's tables.
                    if (_pop != null) { _pop.TraitsData.Renamed -= TraitsData_Renamed; }

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += TraitsData_Renamed;
                        
                        // The collection is null when this setter runs before the constructor body
                        // has built it; otherwise each aspect's trait selection is cleared against
                        // the new population's traits.
                        if (_tsDataCollection != null)
                        {
                            foreach (PlantAspect plantaspect in Enum.GetValues(typeof(PlantAspect)))
                            {
                                if (_tsDataCollection.ContainsKey(plantaspect))
                                {
                                    SetTraits(plantaspect, new List<string>());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null when no population is set; SetTraits passes this value on, so the trait tables then
        /// get no traits source.
        /// </summary>
        private Traits TraitsData { get { return _pop == null ? null : _pop.TraitsData; } }

        // HexSimEvent no-argument constructor needed for overridden Clone()
        public PlantDynamics(String name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // With this subscription, any change of the patch series name refreshes the patch ids
            // and resets both movement matrices.
            _patchSpatialData = new SpatialDataSource (SeriesType.HexMap);
            _patchSpatialData.SeriesNameChanged += _patchSpatialData_SeriesNameChanged;

            _patchIds = new Dictionary<int, int>();

            _selectedFertilizationStrategy = FertilizationStrategy.CrossPollinationOnly;

            // Fertilization probability curve: y is limited to 0..1 and stored with a scale factor
            // of 100, while XML reads and writes the unscaled values.
            _ovuleFertilizationData = new PiecewiseFunctionData();
            _ovuleFertilizationData.ScaleFactor = 100;
            _ovuleFertilizationData.MinimumValidY = 0;
            _ovuleFertilizationData.MaximumValidY = 1;

            // For new movement matrices

            _ikmColumnValidator = new MoveAspectColumnValidator();
            _ikmValueValidator = new MoveAspectValueValidator();

            _patchMatrices = new Dictionary<MoveAspect, IntKeyedMatrix>();
            IntKeyedMatrix matrix;
            // Both movement matrices get the same two validators, which require every value and
            // every column sum to lie in [0, 1].
            foreach (MoveAspect movAspect in Enum.GetValues(typeof(MoveAspect)))
            {
                matrix = new IntKeyedMatrix();
                matrix.SetCustomColumnValidator(_ikmColumnValidator);
                matrix.SetCustomValueValidator(_ikmValueValidator);

                _patchMatrices.Add(movAspect, matrix);
            }


            _tsDataCollection = new Dictionary<PlantAspect, TraitStratifiedUIntData>();
            TraitStratifiedUIntData tsData;
            // Each production table starts with no stratifying traits and one matrix; TraitsData
            // is null here when no population was given.
            foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
            {
                tsData = new TraitStratifiedUIntData(TraitsData, 1, new List<string>());
                tsData.AddMatrix();
                
                _tsDataCollection.Add(plantAspect, tsData);
            }

            // Defaults: pollen simulated, cross-pollination only, a large-matrix threshold of 100
            // and no accumulators chosen.
            _simulatePollen = true;

            _largeMatrixThreshold = 100;

            _inputAccumulatorName = "";
            _outputAccumulatorName = "";
        }

        public PlantDynamics() : this(String.Empty, null, null) { }
        
        public override object Clone()
        {
            // The fields replaced below get new copies made by Clone, so the clone does not share
            // the original's maps, matrices, tables or curve.
            PlantDynamics clone = (PlantDynamics)base.Clone();

            clone._patchSpatialData = (SpatialDataSource)PatchSpatialData.Clone();
            // The clone's spatial source is a new object, so it needs its own SeriesNameChanged
            // subscription. The handler is the one bound to the clone, so it updates the
            // clone's patch ids.
            clone._patchSpatialData.SeriesNameChanged += clone._patchSpatialData_SeriesNameChanged;

            // Copies the id counts into a new dictionary rather than sharing the original's.
            clone._patchIds = new Dictionary<int, int>(_patchIds);


            clone._patchMatrices = new Dictionary<MoveAspect, IntKeyedMatrix>();
            IntKeyedMatrix patchMatrix;
            foreach (MoveAspect movAspect in Enum.GetValues(typeof(MoveAspect)))
            {
                patchMatrix = (IntKeyedMatrix)(_patchMatrices[movAspect].Clone()); 
                clone._patchMatrices.Add(movAspect, patchMatrix);
            }


            clone._tsDataCollection = new Dictionary<PlantAspect, TraitStratifiedUIntData>();
            TraitStratifiedUIntData tsData;
            foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
            {
                tsData = (TraitStratifiedUIntData)(_tsDataCollection[plantAspect].Clone()); 
                clone._tsDataCollection.Add(plantAspect, tsData);
            }
            clone._ovuleFertilizationData = (PiecewiseFunctionData)_ovuleFertilizationData.Clone();

            // The clone needs its own Renamed subscription so its trait tables follow renames in
            // the population it refers to.
            if (clone._pop != null) clone._pop.TraitsData.Renamed += clone.TraitsData_Renamed;

            _inputAccumulatorName = clone._inputAccumulatorName;
            _outputAccumulatorName = clone._outputAccumulatorName;

            return clone;
        }

        /// <summary>
        /// Updates trait tables or accumulator names to match the change described by args, then
        /// always forwards the event through OnDependencyChanged.
        /// </summary>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            PopParameters thisPop = (PopParameters)sender;

            if (args.Type == ChangeType.TraitDelete)
            {
                // If a table has no matrix left after the trait is removed, one is added back so
                // each table keeps at least one.
                foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
                {
                    _tsDataCollection[plantAspect].TraitDeletionUpdate(args.OldName);
                    if (_tsDataCollection[plantAspect].NumberOfMatrices == 0)
                    {
                        _tsDataCollection[plantAspect].AddMatrix();
                    }
                }
            }
            else if (args.Type == ChangeType.TraitValueChange)
            {
                // Handled the same way as a trait deletion, with the old name passed to
                // TraitDeletionUpdate and a matrix added back if none remains.
                foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
                {
                    _tsDataCollection[plantAspect].TraitDeletionUpdate(args.OldName);
                    if (_tsDataCollection[plantAspect].NumberOfMatrices == 0)
                    {
                        _tsDataCollection[plantAspect].AddMatrix();
                    }
                }
            }
            else if (args.Type == ChangeType.TraitValueRename)
            {
                foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
                {
                    _tsDataCollection[plantAspect].ChangeTraitName(args.OldName, args.NewName);
                }
            }
            else if (args.Type == ChangeType.ReloadTraitsChanged)
            {
                // A full reload clears each table's trait selection against the sender's reloaded
                // traits and adds a matrix.
                foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
                {
                    _tsDataCollection[plantAspect].SetTraits(thisPop.TraitsData, new List<string>());
                    _tsDataCollection[plantAspect].AddMatrix();
                }
            }

                // Accumulator events are sent by the AccumulatorData class to any subscribers to PopParameters.PopulationChanged
            else if (args.Type == ChangeType.AccumulatorRename)
            {
                if (args.OldName == _outputAccumulatorName) _outputAccumulatorName = args.NewName;
                if (args.OldName == _inputAccumulatorName) _inputAccumulatorName = args.NewName;
            }
            else if (args.Type == ChangeType.AccumulatorDelete)
            {
                // After a delete, any chosen name missing from the population's list is cleared;
                // e.g. with {A, B} left, an input name C becomes empty while an output name B
                // stays.
                List<string> remainingAcc = new List<string>(_pop.AccumulatorData.AccumulatorNames);
                if (_outputAccumulatorName != "" && !remainingAcc.Contains(_outputAccumulatorName)) _outputAccumulatorName = "";
                if (_inputAccumulatorName != "" && !remainingAcc.Contains(_inputAccumulatorName)) _inputAccumulatorName = "";
            }

            OnDependencyChanged(args); // trickle up
        }


        public override void PopulationDeleted(object sender, EventArgs args)
        {
            // Cleared first so SetTraits below gets null from TraitsData, resetting both tables to
            // no traits before the base handler runs.
            _pop = null;

            foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
            {
                SetTraits(plantAspect, new List<string>());
            }

            base.PopulationDeleted(sender, args);
        }

        public override void UnwireEvents()
        {
            if (_pop != null) { _pop.TraitsData.Renamed -= TraitsData_Renamed; }

            base.UnwireEvents();                       // sub-classes should call base version in case we need to unwire somewhere else
        }


        public TraitStratifiedUIntData GetProductionData(PlantAspect plantAspect)
        {
            return _tsDataCollection[plantAspect];
        }
        public IntKeyedMatrix GetPatchMatrix(MoveAspect moveAspect)
        {
            return _patchMatrices[moveAspect];
        }
        /// <summary>
        /// Replaces the stratifying traits for one aspect and then adds a matrix, the pattern every
        /// trait reset in this class follows.
        /// </summary>
        public void SetTraits(PlantAspect plantAspect, List<string> selectedTraits)
        {
            _tsDataCollection[plantAspect].SetTraits(TraitsData, selectedTraits);
            _tsDataCollection[plantAspect].AddMatrix();
        }
        // - - -  Patch Manipulation - - -
        public virtual void UpdatePatchIds()
        {
            // Rebuilds the id counts from time step 1 of the patch series; any failure leaves the
            // ids empty, and both matrices are reset from the result either way.
            _patchIds.Clear();

            try
            {
                if (TheScenario != null)
                {
                    HexmapsManager hmm = TheScenario.WSMgr.GetManager(_patchSpatialData.SeriesType) as HexmapsManager;
                    HexMapIO hmio = new HexMapIO(TheScenario.WSMgr.Grid);

                    HexMap hmap = (hmm[_patchSpatialData.SeriesName]).TimeSequence[1];

                    float[] patchData = hmio.LoadHexMap(hmap);

                    // Counts hexes per id from element 1 onward; e.g. values 3, 3, 5 after element
                    // 0 give {3: 2, 5: 1}.
                    for (int i = 1; i < patchData.Length; i++)
                    {
                        int patchNum = (int)patchData[i];
                        if (_patchIds.ContainsKey(patchNum))
                        {
                            _patchIds[patchNum] = _patchIds[patchNum] + 1;
                        }
                        else
                        {
                            _patchIds.Add(patchNum, 1);
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                String m = String.Format("Cannot load Patch IDs from {0}\n" +
                                          "Exception caught: {1}", _patchSpatialData.SeriesName, ex.Message);
                // A failed load leaves no partial counts behind, so the matrices below are reset
                // to no patches.
                _patchIds.Clear();

            }

            UpdatePatchMatrices();
        }

        public void UpdatePatchMatrices()
        {
            foreach (MoveAspect moveAspect in Enum.GetValues(typeof(MoveAspect)))
            {
                UpdatePatchMatrix(moveAspect);
            }
        }

        public void UpdatePatchMatrix(MoveAspect currentAspect)
        {
            // A null or empty id map gives an empty key list, so the matrix is reset to no
            // patches.
            List<int> patchIds = _patchIds == null || _patchIds.Keys.Count < 1 ? new List<int>() : new List<int>(_patchIds.Keys);

            _patchMatrices[currentAspect].Reset(patchIds, 0);
        }


        #region Input and Output

        /// <summary>
        /// Missing simulatePollen or accumulator elements keep the current values, while a missing
        /// fertilizationStrategy resets it to cross-pollination only.
        /// </summary>
        public override void XMLInitialization(System.Xml.XmlNode node)
        {
            base.XMLInitialization(node);

            if (node["simulatePollen"] != null) _simulatePollen = XMLutil.GetBool(node, "simulatePollen");

            _selectedFertilizationStrategy = FertilizationStrategy.CrossPollinationOnly;
            if (node["fertilizationStrategy"] != null)
            {
                _selectedFertilizationStrategy = (FertilizationStrategy)XMLutil.GetEnum(node,
                                                    "fertilizationStrategy",
                                                    typeof(FertilizationStrategy));
            }
            if (node["inputAccumulator"] != null) _inputAccumulatorName = XMLutil.GetString(node, "inputAccumulator");
            if (node["outputAccumulator"] != null) _outputAccumulatorName = XMLutil.GetString(node, "outputAccumulator");

            // must be initialized before Hexmaps
            if (node["patchSpatialData"] != null)
            {
                // If loading changes the series name, the SeriesNameChanged handler refreshes the
                // patch ids that the movement matrices below are keyed from.
                _patchSpatialData.XMLInitialization(node["patchSpatialData"]);
            }
            else
            {
                _patchSpatialData.SetSeriesName("");
            }


            // Each movement matrix is reset to the current patch ids before its stored values, if
            // any, are applied.
            XmlNode migrationNode = node["pollenMovement"];
            XMLInitializationPatchMatrixData(migrationNode, MoveAspect.Pollen);

            migrationNode = node["seedMovement"];
            XMLInitializationPatchMatrixData(migrationNode, MoveAspect.Seed);



            // N.B. I think we're saving pollen data no matter what the value of SimulatePollen, because
            // it would otherwise get discarded when no population is associated with PlantDynamics, which
            // would mean that a save of population would lose the info
            foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
            {
                XMLInitializationProductionRateData(node, plantAspect);
            }

            // ovule fertilization data
            if (node["ovuleFertilization"] != null) XMLInitializationOvuleFertilizationData(node);
        }

        /// <summary>
        /// Writes every setting regardless of SimulatePollen or strategy; XMLInitialization finds
        /// each one again by element name.
        /// </summary>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            xmlw.WriteElementString("simulatePollen", XMLutil.MakeString(_simulatePollen));
            xmlw.WriteElementString("fertilizationStrategy", _selectedFertilizationStrategy.ToString());
            xmlw.WriteElementString("inputAccumulator", _inputAccumulatorName);
            xmlw.WriteElementString("outputAccumulator", _outputAccumulatorName);

            _patchSpatialData.XMLOutput(xmlw, "patchSpatialData");

            XMLOutputPatchMatrixData(xmlw, MoveAspect.Pollen, "pollenMovement");
            XMLOutputPatchMatrixData(xmlw, MoveAspect.Seed, "seedMovement");

            foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
            {
                XMLOutputProductionRateData(xmlw, plantAspect);
            }

            XMLOutputOvuleFertilizationData(xmlw);

            // These two calls close enclosing elements still open at this point, so any new output
            // must be written before them.
            xmlw.WriteEndElement();  // xml
            xmlw.WriteEndElement();  // hexsim
        }

        /// <summary>
        /// Resets the aspect's table to no traits first, so a missing production element leaves an
        /// empty single-matrix table; otherwise it applies the listed trait elements in order and
        /// then loads the matrixSet child.
        /// </summary>
        private void XMLInitializationProductionRateData(XmlNode eventNode, PlantAspect plantAspect)
        {
            // Fetched before SetTraits; the calls below act on this same table object, which stays
            // in the dictionary.
            TraitStratifiedUIntData tsuData = _tsDataCollection[plantAspect];
            SetTraits(plantAspect, new List<string>());

            String eleTag = GetProductionTagText(plantAspect); ;
            XmlNode migrationNode = eventNode[eleTag];

            if (migrationNode != null)
            {              
                List<String> stratTraits = new List<String>();
                XmlNodeList traitNodes = migrationNode.SelectNodes("trait");
                if (traitNodes.Count > 0)
                {
                    foreach (XmlNode traitNode in traitNodes)
                    {
                        String trait = traitNode.InnerText ?? "";
                        stratTraits.Add(trait);
                    }
                }
                SetTraits(plantAspect, stratTraits);  // includes AddMatrix()
                tsuData.XMLInitialization(migrationNode["matrixSet"]);
            }
        }

        /// <summary>
        /// Any missing element ends the load early, leaving the matrix as UpdatePatchMatrix just
        /// reset it.
        /// </summary>
        private void XMLInitializationPatchMatrixData(XmlNode dataNode, MoveAspect moveAspect)
        {
            UpdatePatchMatrix(moveAspect);

            IntKeyedMatrix ikm = _patchMatrices[moveAspect];

            if (dataNode == null) return;

            XmlNode keyedMatrixSetNode = dataNode["keyedMatrixSet"];
            if (keyedMatrixSetNode == null) return;

            XmlNode rowNode = keyedMatrixSetNode["rows"];
            if (rowNode == null) return;

            XmlNode columnNode = keyedMatrixSetNode["columns"];
            if (columnNode == null) return;

            XmlNode matricesNode = keyedMatrixSetNode["matrices"];
            if (matricesNode == null) return;


            String rowContents = XMLutil.GetString(rowNode);
            int[] rowKeys = ParseString.ToIntArray(rowContents);
            
            String columnContents = XMLutil.GetString(columnNode);
            int[] columnKeys = ParseString.ToIntArray(columnContents);
            
            String matrixContents = XMLutil.GetString(matricesNode);
            float[] values = ParseString.ToFloatArray(matrixContents);

            // Values are read row by row: for rows 1 2 and columns 4 5, values a b c d set
            // (1,4)=a, (1,5)=b, (2,4)=c, (2,5)=d; cells past the last value are left as reset.
            int n = 0;
            foreach (int toPatchId in rowKeys)
            {
                foreach (int fromPatchId in columnKeys)
                {
                    if (n >= values.Length) break;

                    ikm.SetValue(toPatchId, fromPatchId, values[n]);
                    ++n;
                }
            }
        }
        
        /// <summary>
        /// Replaces the curve with the stored points; each dataPoint gives an integer xValue and an
        /// unscaled double yValue.
        /// </summary>
        private void XMLInitializationOvuleFertilizationData(XmlNode evNode)
        {
            _ovuleFertilizationData.clear();

            XmlNode ovuleFertilizationNode = evNode["ovuleFertilization"];

            XmlNode plNode = ovuleFertilizationNode["piecewiseFunction"];
            XmlNodeList dplNodes = plNode.SelectNodes("dataPoint");

            foreach (XmlNode dataPointNode in dplNodes)
            {
                int xvalue = XMLutil.GetAttributeAsInt32(dataPointNode, "xValue");
                double yvalue = XMLutil.GetAttributeAsDouble(dataPointNode, "yValue");
                _ovuleFertilizationData.setUnscaledDataPoint(xvalue, yvalue);
            }
        }

        /// <summary>
        /// Writes the matrix under the given tag with its transposed and rowsReversed flags, matrix
        /// count, row keys, column keys and the values string.
        /// </summary>
        private void XMLOutputPatchMatrixData(XmlTextWriter xmlw, MoveAspect moveAspect, String elTagText)
        {
            IntKeyedMatrix ikm = _patchMatrices[moveAspect];  // ikm.RowKeys accesses _rows.Keys;
            
            xmlw.WriteStartElement(elTagText);


            xmlw.WriteStartElement("keyedMatrixSet");

            xmlw.WriteAttributeString("transposed", XMLutil.MakeString(ikm.IsTransposed));
            xmlw.WriteAttributeString("rowsReversed", XMLutil.MakeString(ikm.RowsReveresed));


            xmlw.WriteElementString("matrixCount", ikm.NumberOfMatrices.ToString());

            string rowString = ParseString.MakeString(ikm.RowKeys, false);
            xmlw.WriteElementString("rows", rowString);

            string columnString = ParseString.MakeString(ikm.ColumnKeys, false);
            xmlw.WriteElementString("columns", columnString);

            string matrixString = ikm.MatrixAsString();
            xmlw.WriteElementString("matrices", matrixString);


            xmlw.WriteEndElement(); // keyedMatrixSet
            xmlw.WriteEndElement(); // migration or persistence
        }

        /// <summary>
        /// The matrix set is written first and the trait elements after it, inside the element
        /// named by GetProductionTagText; reading looks both up by name.
        /// </summary>
        private void XMLOutputProductionRateData(XmlTextWriter xmlw, PlantAspect plantAspect)
        {
            TraitStratifiedUIntData tsuData = _tsDataCollection[plantAspect];

            String tagText = GetProductionTagText(plantAspect);

            xmlw.WriteStartElement(tagText);

            tsuData.XMLOutput(xmlw);

            if (tsuData.RowTraits.Count != 0)
            {
                foreach (String trait in tsuData.RowTraits)
                {
                    xmlw.WriteElementString("trait", trait);
                }
            }
            xmlw.WriteEndElement();  // replication or induction
        }

        private void XMLOutputOvuleFertilizationData(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("ovuleFertilization");
            xmlw.WriteStartElement("piecewiseFunction");

            // Writes one dataPoint per stored X with its unscaled Y, the form
            // XMLInitializationOvuleFertilizationData reads back.
            foreach (int X in _ovuleFertilizationData.Xvalues)
            {
                xmlw.WriteStartElement("dataPoint");

                xmlw.WriteAttributeString("xValue", X.ToString());

                double Y = _ovuleFertilizationData.getUnscaledY(X, 0);
                xmlw.WriteAttributeString("yValue", XMLutil.MakeString(Y));

                xmlw.WriteEndElement();  // dataPoint
            }

            xmlw.WriteEndElement();  // piecewiseFunction
            xmlw.WriteEndElement();  // ovuleFertilization
        }

        /// <summary>
        /// Gives pollenProduction or ovuleProduction, the element names used both when writing and
        /// when reading.
        /// </summary>
        private String GetProductionTagText(PlantAspect plantAspect)
        {
            return (plantAspect.ToString().ToLower()) + "Production";
        }

        #endregion



        #region Validation

        /// <summary>
        /// Warns when either the germination or the genetics log is off; the pollen log, off by
        /// default, is not checked.
        /// </summary>
        public override MethodResult ValidLogParameters()
        {
            MethodResult result = new MethodResult(true);

            if (!_logParams[LogParams.logPlantDynamicsGerminations] || !_logParams[LogParams.logPlantDynamicsGenetics])
                result.SetStatus(MethodResult.FailLevel.Warning, "Some of the available log parameters are not set.");

            return result;
        }


        public MethodResult ValidTraits()
        {
            MethodResult result = new MethodResult(true);
            foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
            {
                result.AND(ValidTraits(plantAspect));
            }
            return result;
        }

        public MethodResult ValidTraits(PlantAspect currentAspect)
        {
            // Pollen traits are not checked while pollen data is inactive; a failure's text is
            // prefixed with the aspect name, e.g. "Ovule " followed by the table's message.
            if (currentAspect == PlantAspect.Pollen && !IsPollenDataActive) return new MethodResult(true);

            MethodResult result = _tsDataCollection[currentAspect].ValidTraits();
            if (!result)
            {
                result.Text = String.Format("{0} {1}", currentAspect, result.Text);
            }
            return result;
        }
        public MethodResult ValidSelectedFertilizationStrategy()
        {
            MethodResult retval = new MethodResult(true);

            // Without pollen simulation only self-pollination is accepted, so e.g. SimulatePollen
            // off with CrossPollinationOnly gives an error naming the required strategy.
            if (!_simulatePollen && _selectedFertilizationStrategy != FertilizationStrategy.SelfPollinationOnly)
            {
                String m = String.Format("Use \"{0}\" when Simulate Pollen is OFF",
                              AttributeUtils.GetDescription(FertilizationStrategy.SelfPollinationOnly));

                retval.SetStatus(MethodResult.FailLevel.Error, m);
            }
            ;
            return retval;
        }
        public MethodResult ValidMovementMatrix(MoveAspect aspect)
        {
            return _patchMatrices[aspect].ValidForSimulation();
        }

        public MethodResult ValidAccumulator()
        {
            MethodResult results = new MethodResult(true);

            // Fails only when pollen is simulated, an input accumulator is named and no population
            // is attached to check it against.
            if (_simulatePollen && _inputAccumulatorName != "" && _pop == null)
            {
                results.Status = false;
                results.Text = "Cannot validate Accumulator without a population reference.";
            }
            return results;
        }

        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // Acts only when the time step is unchanged, i.e. the series itself was renamed, and
            // then notifies dependents.
            if (e.OldTimeStep == e.NewTimeStep)
            {
                _patchSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
                OnDependencyChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Combines trait, strategy, production table, fertilization curve, movement matrix and
        /// patch map checks with AND, skipping every pollen part when pollen data is inactive.
        /// </summary>
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult retval = ValidTraits();

            retval.AND(ValidSelectedFertilizationStrategy());


            MethodResult t;
            // Production tables are checked only when the scenario is not in a context switch.
            if (!TheScenario.ContextSwitch)
            {
                foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
                {
                   if (plantAspect != PlantAspect.Pollen || IsPollenDataActive)
                    {
                        t = _tsDataCollection[plantAspect].ValidForSimulation();
                        if (!t)
                        {
                            t.Text = plantAspect.ToString() + " Data:\n" + t.Text;
                        }
                        retval.AND(t);
                    }
                }
            }

            MethodResult tr;
            if (IsPollenDataActive)
            {
                
                tr = _ovuleFertilizationData.ValidForSimulation();
                
                if (!tr)
                {
                    tr.Text = "Ovule Fertilization:\n" + tr.Text;
                }
                
                retval.AND(tr);
            }

            MethodResult tsp;
            foreach (MoveAspect moveAspect in Enum.GetValues(typeof(MoveAspect)))
            {
                if (moveAspect == MoveAspect.Pollen && !IsPollenDataActive) continue;

                // Matrices wider than the threshold are not validated, e.g. with the default of
                // 100 a 250-patch map skips this check.
                if (_patchMatrices[moveAspect].NumberOfColumns <= _largeMatrixThreshold)
                {
                    tsp = _patchMatrices[moveAspect].ValidForSimulation();
                    if (!tsp)
                    {
                        tsp.Text = moveAspect.ToString() + " Movement:\n" + tsp.Text;
                    }
                    retval.AND(tsp);
                }
            }

            String text = "The {0} spatial data is invalid.";

            // The patch map is always checked, and on failure its text is replaced by a fixed
            // message naming the Patch Map.
            MethodResult ms = _patchSpatialData.ValidForSimulation(TheScenario);
            if (!ms)
            {
                ms.Text = String.Format(text, "Patch Map");
            }
            retval.AND(ms);

            return retval;
        }

        /// <summary>
        /// A single-step series passes at once. Otherwise each later step may use only ids from
        /// step 1 and must have as many distinct ids, so its set equals step 1's; e.g. step 1
        /// {1,2,3} with step 2 {1,2} reports missing patches.
        /// </summary>
        private MethodResult SpatialSeriesValidForPlantDynamics(String seriesName)
        {
            MethodResult retval = new MethodResult(true);

            HexmapsManager hmMgr = TheScenario.WSMgr.GetManager(_patchSpatialData.SeriesType) as HexmapsManager;
            if (!hmMgr.ContainsKey(seriesName)) return new MethodResult(false, "Spatial series not found");

            if (hmMgr[seriesName].TimeSequence.Count == 1) return retval;

            HexMapIO hmio = new HexMapIO(TheScenario.WSMgr.Grid);

            SortedDictionary<int, bool> patchIdsStep1 = new SortedDictionary<int, bool>();

            foreach (uint tstep in hmMgr[seriesName].TimeSequence.Keys)
            {
                SortedDictionary<int, bool> patchIdsStepN = new SortedDictionary<int, bool>();

                HexMap hmap = hmMgr[seriesName].TimeSequence[tstep];
                float[] patchData = hmio.LoadHexMap(hmap);

                foreach (float idi in patchData)
                {
                    int patchId = (int)idi;
                    if (tstep == 1)
                    {
                        if (!patchIdsStep1.ContainsKey(patchId)) patchIdsStep1.Add(patchId, true);
                        continue;
                    }

                    if (!patchIdsStep1.ContainsKey(patchId)) retval.AND(new MethodResult(false, String.Format("Series step {0} has patch not in step 1", tstep)));
                    if (!patchIdsStepN.ContainsKey(patchId)) patchIdsStepN.Add(patchId, true);
                }

                if (tstep != 1 && patchIdsStepN.Keys.Count != patchIdsStep1.Keys.Count)
                {
                    retval.AND(new MethodResult(false, String.Format("Series step {0} missing patchs from step 1", tstep)));
                }

            }
            return retval;
        }

        /// <summary>
        /// Germination and genetics logs start on and pollen logging off; ValidLogParameters warns
        /// if either of the first two is turned off.
        /// </summary>
        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();

            SetLogParameter(LogParams.logPlantDynamicsGerminations, true);
            SetLogParameter(LogParams.logPlantDynamicsGenetics, true);
            SetLogParameter(LogParams.logPlantDynamicsPollen, false);

        }
        
        #endregion

        #region Event Handlers

        /// <summary>
        /// Reloads patch ids, and through them resets both movement matrices, only when the name
        /// actually differs.
        /// </summary>
        private void _patchSpatialData_SeriesNameChanged(Object sender, DependencyChangedEventArgs e)
        {
            // invalidate everything if new map!
            if (e.NewName != e.OldName)
            {
                UpdatePatchIds();
            }
        }

        /// <summary>
        /// Keeps trait names in both production tables in step with renames in the population's
        /// traits, then tells dependents.
        /// </summary>
        private void TraitsData_Renamed(Object sender, RenamedEventArgs e)
        {
            foreach (PlantAspect plantAspect in Enum.GetValues(typeof(PlantAspect)))
            {
                _tsDataCollection[plantAspect].ChangeTraitName(e.OldName, e.NewName);
            }
            OnDependencyChanged(new EventArgs());
        }





        #endregion

        #region Value and Column Validators for IntKeyedMatrix
        // copied from mig-mortality, added here

        protected class MoveAspectValueValidator : IIntKeyedMatrixValueValidator
        {
            /// <summary>
            /// The class declares no fields, so a shallow copy is a full copy.
            /// </summary>
            public object Clone()
            {
                return MemberwiseClone();
            }
            /// <summary>
            /// Rejects NaN, infinities and anything outside [0, 1]; the bounds 0 and 1 themselves
            /// pass.
            /// </summary>
            public MethodResult ValidValue(float testValue)
            {
                MethodResult retval = new MethodResult(true);
                if (Single.IsNaN(testValue))
                {
                    retval.SetStatus(MethodResult.FailLevel.Error, "NaN is not a permitted value.");
                }
                else if (Single.IsInfinity(testValue))
                {
                    retval.SetStatus(MethodResult.FailLevel.Error, "Infinity is not a permitted value.");
                }
                else if (testValue < 0 || testValue > 1)
                {
                    retval.SetStatus(MethodResult.FailLevel.Error, "Value must be within the range [0, 1].");
                }
                return retval;
            }
        }

        protected class MoveAspectColumnValidator : IIntKeyedMatrixColumnValidator
        {
            public object Clone()
            {
                return MemberwiseClone();
            }
            /// <summary>
            /// Requires a non-null, non-empty column whose values sum to within [0, 1]; e.g. 0.4
            /// and 0.5 sum to 0.9 and pass, while 0.6 and 0.7 sum to 1.3 and fail.
            /// </summary>
            public MethodResult ValidColumn(float[] columnValues)
            {
                MethodResult retval = new MethodResult(true);
                if (columnValues == null)
                {
                    retval.SetStatus(MethodResult.FailLevel.Error, "Null column data.");
                }
                else if (columnValues.Length < 1)
                {
                    retval.SetStatus(MethodResult.FailLevel.Error, "No column data available.");
                }
                else
                {
                    float sum = 0;
                    foreach (float value in columnValues)
                    {
                        float currentMatrixValue = value;
                        sum = sum += currentMatrixValue;
                    }
                    if (sum < 0)
                    {
                        retval.SetStatus(MethodResult.FailLevel.Error, "Column sum is less than zero.");
                    }
                    else if (sum > 1)
                    {
                        retval.SetStatus(MethodResult.FailLevel.Error, "Column sum is greater than one.");
                    }
                }
                return retval;
            }
        }
        #endregion

    }
}
