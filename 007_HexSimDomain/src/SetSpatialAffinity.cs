/*
 * Stores the settings of an event that sets a named spatial affinity for chosen trait combinations
 * from a spatial series, using one of three pick strategies. For the stratification, only the
 * trait names and an in-use flag per combination are saved. The chosen traits are cleared when a
 * new population is set, when its traits are reloaded, or when it is deleted. Subscriptions to the
 * population's trait and affinity Renamed events are moved with the population, added for each
 * clone and removed in UnwireEvents, so renames keep the stored names current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Set Spatial Affinity event: individuals of the chosen trait combinations set their spatial
    /// affinity to a location picked from a spatial series by the chosen strategy.
    /// </summary>
    [ControlType("HexSimGUI.SetSpatialAffinityCtrl")]
    [Description("Set Spatial Affinity")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class SetSpatialAffinity : HexSimEvent
    {
        /// <summary>
        /// How the affinity location is picked from the spatial series.
        /// </summary>
        public enum Strategy
        {
            [Description("Highest Score")]
            highestScore,
            [Description("Lowest Score")]
            lowestScore,
            [Description("Score-Weighted Random")]
            weightedRandom
        }

        private static string _xmlElementName = "setSpatialAffinityEvent";
        public static string XmlElementName { get { return _xmlElementName; } }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// This is built with 0 where Survival passes 1; this event saves and validates only the
        /// trait rows and their in-use flags.
        /// </summary>
        private TraitStratifiedFloatData _tsData;
        private string _spatialAffinityName;
        private SpatialDataSource _spatialData;
        private Strategy _strategy;

        [Description("Stratification Data")]
        [GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatData StratifiedData
        {
            get { return _tsData; }
        }

        [Description("Spatial Affinity")]
        [GlobalData(GlobalDataType.Affinity)]
        public string SpatialAffinityName
        {
            get { return _spatialAffinityName; }
            set { _spatialAffinityName = value; }
        }

        [Description("Spatial Series")]
        [GlobalData(GlobalDataType.SpatialData)]
        public SpatialDataSource SpatialData
        {
            get { return _spatialData; }
        }

        public Strategy StrategyValue
        {
            get { return _strategy; }
            set { _strategy = value; }
        }

        /// <summary>
        /// Moves the trait and affinity Renamed subscriptions to the new population; a new
        /// population clears the stratification.
        /// </summary>
        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                // Setting the same population again does nothing, so the subscriptions are never
                // added twice.
                if (_pop != value)
                {
                    if (_pop != null)
                    {
                        // Removing with a fresh delegate works because delegates compare equal by
                        // target and method; doing it before the base setter replaces _pop ties
                        // the removal to the old population.
                        _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                        _pop.AffinitiesData.Renamed -= new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
                    }

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
                        _pop.AffinitiesData.Renamed += new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
                        // _tsData is assigned only in the constructor body, so this check covers a
                        // population set before then. Traits chosen for the old population may not
                        // exist in the new one, so the list restarts empty. Setting null
                        // unsubscribes but leaves the stratification as it was.
                        if (_tsData != null)
                            _tsData.SetTraits(TraitsData, new List<string>());
                    }
                }
            }
        }

        private Traits TraitsData
        {
            get { return (_pop != null) ? _pop.TraitsData : null; }
        }

        public SetSpatialAffinity(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            _tsData = new TraitStratifiedFloatData(TraitsData, 0, new List<string>());
            _spatialAffinityName = "";
            _spatialData = new SpatialDataSource();
            _strategy = Strategy.highestScore;
        }

        /// Used only by construction process
        public SetSpatialAffinity()
            : this(string.Empty, null, null)
        {
        }

        public override object Clone()
        {
            SetSpatialAffinity clone = (SetSpatialAffinity)base.Clone();
            clone._tsData = (TraitStratifiedFloatData)_tsData.Clone();
            // Each row's in-use flag is copied by index, so the clone keeps the same selected
            // combinations; this relies on both having the same rows in the same order.
            for (int i = 0; i < _tsData.RowCombinations.Count; i++)
            {
                clone._tsData.RowCombinations[i].InUse = _tsData.RowCombinations[i].InUse;
            }
            clone._spatialData = (SpatialDataSource)_spatialData.Clone();
            // The clone needs its own Renamed subscriptions on its population; without them a
            // later trait or affinity rename would leave stale names in the clone.
            if (clone._pop != null)
            {
                clone._pop.TraitsData.Renamed += new Traits.RenamedEventHandler(clone.TraitsData_Renamed);
                clone._pop.AffinitiesData.Renamed += new Affinities.RenamedEventHandler(clone.AffinitiesData_Renamed);
            }
            return clone;
        }

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // The sender must be a PopParameters, or the cast throws.
            PopParameters pop = (PopParameters)sender;
            if (args.Type == ChangeType.TraitDelete || args.Type == ChangeType.TraitValueChange)
            {
                // A deleted trait and a changed trait value both go through TraitDeletionUpdate
                // with the old name; any other change type only raises the dependency change
                // below.
                _tsData.TraitDeletionUpdate(args.OldName);
            }
            else if (args.Type == ChangeType.ReloadTraitsChanged)
            {
                _tsData.SetTraits(pop.TraitsData, new List<string>());
            }
            OnDependencyChanged(new EventArgs());
        }

        public override void PopulationDeleted(object sender, EventArgs args)
        {
            // _pop is cleared first because TraitsData reads it, so the stratification is reset
            // with a null trait set and no traits.
            _pop = null;
            _tsData.SetTraits(TraitsData, new List<string>());
            base.PopulationDeleted(sender, args);
        }

        public override void UnwireEvents()
        {
            if (_pop != null)
            {
                _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                _pop.AffinitiesData.Renamed -= new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
            }
            base.UnwireEvents();
        }

        #region XML
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            List<string> traits = new List<string>();
            foreach (XmlNode traitNode in node.SelectNodes("trait"))
            {
                traits.Add(XMLutil.GetString(traitNode));
            }
            // Unlike the Survival loader, an empty trait element is kept as an empty name here.
            _tsData.SetTraits(TraitsData, traits);

            string traitCombinations = "";
            if (node["traitCombinations"] != null)
                traitCombinations = XMLutil.GetString(node, "traitCombinations");
            // One in-use flag per combination of the traits just loaded.
            uint[] tcAry = ParseString.ToUintArray(traitCombinations);
            // A count mismatch stops loading with the event's qualified name in the message; for
            // example, with four combinations the text "1 0 1" throws.
            if (tcAry.Length != _tsData.RowCombinations.Count)
            {
                throw new HexSimException(string.Format("{0}: Trait/Combinations mismatch.", QualifiedName));
            }
            for (int i = 0; i < tcAry.Length; i++)
            {
                // Only 1 marks a combination in use, and 0 or any other number leaves it unused,
                // so "1 0 2 1" selects the first and last of four.
                _tsData.RowCombinations[i].InUse = tcAry[i] == 1;
            }

            _spatialAffinityName = node["spatialAffinity"] == null ? "" : XMLutil.GetString(node, "spatialAffinity");

            // Without a spatialData element, the series name is set to empty rather than left over
            // from earlier state.
            if (node["spatialData"] != null)
                _spatialData.XMLInitialization(node["spatialData"]);
            else
                _spatialData.SetSeriesName("");

            // A missing strategy element keeps the current value, which is highestScore for a
            // newly built event. Enum.Parse matches names case-sensitively and throws on an
            // unknown one.
            if (node["strategy"] != null)
                _strategy = (Strategy)XMLutil.GetEnum(node, "strategy", typeof(Strategy));
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            foreach (string trait in _tsData.RowTraits)
            {
                xmlw.WriteElementString("trait", trait);
            }

            StringBuilder sb = new StringBuilder();
            foreach (TraitCombination tc in _tsData.RowCombinations)
            {
                // The flags are written space-separated with the trailing space trimmed, for
                // example "1 0 0 1", which is the form XMLInitialization parses back.
                sb.AppendFormat("{0} ", tc.InUse ? "1" : "0");
            }
            xmlw.WriteElementString("traitCombinations", sb.ToString().Trim());

            xmlw.WriteElementString("spatialAffinity", _spatialAffinityName);
            _spatialData.XMLOutput(xmlw, "spatialData");
            xmlw.WriteElementString("strategy", _strategy.ToString());

            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        public MethodResult ValidAffinity()
        {
            MethodResult valid = new MethodResult(true);
            // An empty name fails here before the reference lookup, so ValidAffinityReference is
            // only asked about a named affinity of the spatial subtype.
            if (_spatialAffinityName == "")
            {
                valid.SetStatus(MethodResult.FailLevel.Error, "Spatial Affinity name cannot be left unspecified.");
            }
            else
            {
                valid = ValidAffinityReference(_spatialAffinityName, AffinityInfo.AffinitySubType.spatial);
            }
            return valid;
        }

        protected override MethodResult ValidEventSpecificParameters()
        {
            // All three checks are always evaluated, and their results are merged through AND.
            MethodResult result = ValidAffinity();
            result.AND(HexSimDomain.Traits.ValidTraitCombinations(_tsData.RowTraits, _tsData.RowCombinations, _pop));
            result.AND(_spatialData.ValidSpatialDataSource(TheScenario, true));
            return result;
        }
        #endregion

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            SetLogParameter(LogParams.logSpatialAffinity, false);
        }

        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            _tsData.ChangeTraitName(e.OldName, e.NewName);
            OnDependencyChanged(new EventArgs());
        }

        private void AffinitiesData_Renamed(object sender, RenamedEventArgs e)
        {
            // Only a rename of the chosen affinity changes the stored name, but the dependency
            // change is raised for every rename.
            if (_spatialAffinityName == e.OldName)
                _spatialAffinityName = e.NewName;
            OnDependencyChanged(new EventArgs());
        }
    }
}
