/*
 * Stores the settings of an event in which survival is looked up per trait combination, with
 * values held to finite numbers in [0, 1] by a validator. The chosen traits fix the rows of the
 * stratification, so loading sets them before reading the matrix. The traits are cleared when a
 * new population is set, when its traits are reloaded, or when it is deleted. A subscription to
 * the population's trait Renamed event is moved with the population, added for clones and removed
 * in UnwireEvents, which keeps trait names current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Survival event: each individual survives with the mean rate of its trait combination.
    /// </summary>
    [ControlType("HexSimGUI.SurvivalCtrl")]
    [Description("Survival")]
    public class Survival : HexSimEvent
    {
        private static string _xmlElementName = "survivalEvent";
        public static string XmlElementName { get { return _xmlElementName; } }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        // One column, the mean survival rate, per trait combination.
        private TraitStratifiedFloatData _tsData;

        public List<string> Traits
        {
            get { return _tsData.RowTraits; }
            // The list is passed to SetTraits together with the current population's traits, which
            // are null when there is no population.
            set { _tsData.SetTraits(TraitsData, value); }
        }

        [Description("Stratification Data")]
        [GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatData StratifiedData
        {
            get { return _tsData; }
        }

        /// <summary>
        /// Moves the trait Renamed subscription from the old population to the new one; a new
        /// population clears the stratification, since the old traits may not exist in it.
        /// </summary>
        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                // A repeated set of the same population is ignored, so the subscription is never
                // added twice.
                if (_pop != value)
                {
                    if (_pop != null)
                        _pop.TraitsData.Renamed -= new HexSimDomain.Traits.RenamedEventHandler(TraitsData_Renamed);

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new HexSimDomain.Traits.RenamedEventHandler(TraitsData_Renamed);
                        // _tsData is still null if a population is set before the constructor body
                        // runs. A null population unsubscribes but leaves the stratification
                        // untouched.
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

        public Survival(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            _tsData = new TraitStratifiedFloatData(TraitsData, 1, new List<string>());
            // Rates must be finite and within [0, 1], so 0.95 passes while 1.2 or NaN is an error.
            _tsData.SetCustomValueValidator(new TsRangedFloatValueValidator(0.0F, 1.0F));
        }

        /// Used only by construction process
        public Survival()
            : this(string.Empty, null, null)
        {
        }

        public override object Clone()
        {
            Survival clone = (Survival)base.Clone();
            clone._tsData = (TraitStratifiedFloatData)_tsData.Clone();
            // The clone subscribes its own handler, so a trait rename updates its copy of the
            // stratification as well as the original's.
            if (clone._pop != null) clone._pop.TraitsData.Renamed += new HexSimDomain.Traits.RenamedEventHandler(clone.TraitsData_Renamed);
            return clone;
        }

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // The cast requires a PopParameters sender. A deleted trait or a changed value goes
            // through TraitDeletionUpdate, a reload restarts with no traits, and any other change
            // type only raises the dependency change.
            PopParameters pop = (PopParameters)sender;
            if (args.Type == ChangeType.TraitDelete || args.Type == ChangeType.TraitValueChange)
            {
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
            // _pop is cleared before SetTraits because TraitsData reads it.
            _pop = null;
            _tsData.SetTraits(TraitsData, new List<string>());
            base.PopulationDeleted(sender, args);
        }

        public override void UnwireEvents()
        {
            if (_pop != null)
                _pop.TraitsData.Renamed -= new HexSimDomain.Traits.RenamedEventHandler(TraitsData_Renamed);
            base.UnwireEvents();
        }

        #region XML
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            List<string> traits = new List<string>();
            foreach (XmlNode traitNode in node.SelectNodes("trait"))
            {
                // Blank trait elements are skipped, so an empty trait element adds nothing.
                if (traitNode.InnerText != "")
                    traits.Add(traitNode.InnerText);
            }
            // The traits decide the row combinations, so they are set before the matrix is read.
            _tsData.SetTraits(TraitsData, traits);

            if (node["matrixSet"] != null)
                _tsData.XMLInitialization(node["matrixSet"]);
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            // The matrix is written before the traits, although loading reads the traits first;
            // loading finds elements by name, so their order in the file does not matter.
            _tsData.XMLOutput(xmlw);
            foreach (string trait in Traits)
            {
                xmlw.WriteElementString("trait", trait);
            }

            // The two end elements must match the elements still open on the writer.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        public MethodResult ValidTraits()
        {
            return HexSimDomain.Traits.ValidTraits(Traits, _pop, true);
        }

        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult result = ValidTraits();
            result.AND(_tsData.ValidForSimulation());
            return result;
        }
        #endregion

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            SetLogParameter(LogParams.logSurvival, false);
            SetLogParameter(LogParams.logSurvivalDeaths, false);
        }

        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            _tsData.ChangeTraitName(e.OldName, e.NewName);
            OnDependencyChanged(new EventArgs());
        }
    }
}
