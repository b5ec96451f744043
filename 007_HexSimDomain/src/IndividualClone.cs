/*
 * Holds the settings of a simulation event built on HexSimEvent: a table of trait-stratified
 * values whose row combinations can be switched in or out, a tag trait and tag trait value, and a
 * clone count. It also defines the event-argument type used to report population changes. The
 * stratified table is tied to the current population's traits: the Population setter moves the
 * rename subscription and empties the table, while rename and dependency notices rewrite it and
 * are passed on through OnDependencyChanged. XMLInitialization and XMLOutput read and write the
 * same elements, trait list first, so the row combinations exist before their in-use flags are
 * applied. ValidEventSpecificParameters combines all the checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.ComponentModel;

namespace HexSimDomain
{
        /// <summary>
        /// Carries a change type and, for renames or deletions, the old and new names; the
        /// one-argument constructor sets both names to empty strings for changes that involve no
        /// name.
        /// </summary>
        public class DependencyChangedEventArgs : EventArgs
	{
		private ChangeType _type;
		private string _oldName;
		private string _newName;

		public ChangeType Type { get { return _type; } }
		public string OldName { get { return _oldName; } }
		public string NewName { get { return _newName; } }

		public DependencyChangedEventArgs(ChangeType type, string oldName, string newName)
		{
			_type = type;
			_oldName = oldName;
			_newName = newName;
		}
		
		public DependencyChangedEventArgs(ChangeType type) : this(type, "", "")
		{
		}
	}
	//====================================================end=class=DependencyChangedEventArgs
	
    [ControlType("HexSimGUI.IndividualCloneCtrl")]
    [Description("Clone Individual")]
	public class IndividualClone : HexSimEvent
	{
        /// <summary>
        /// Stratified value table whose columns are the chosen traits and whose rows are their
        /// combinations; it is rebuilt whenever the population or its traits change.
        /// </summary>
        private TraitStratifiedFloatData _tsData;
        private string _tagTraitName;
        private string _tagTraitValueName;
        /// <summary>
        /// Starts at 1 and must stay at least 1 to pass ValidNumberOfClones.
        /// </summary>
        private int _numberOfClones;

        public static string XmlElementName
        {
            get
            {
                return _xmlElementName;
            }
        }
        public override string EventName
        {
            get
            {
                return _xmlElementName;
            }
        }

        /// <summary>
        /// Reads the column traits from the stratified data; setting them rebuilds the table
        /// against the current population's traits, so the row combinations and their in-use flags
        /// follow the new trait list.
        /// </summary>
        public List<string> Traits
        {
            get
            {
                return _tsData.RowTraits;
            }
            set
            {
                _tsData.SetTraits(TraitsData, value);
            }
        }

        // Returns a TraitStratifiedFloatData object containing all of the data entered within
        // the Stratification control -- TraitCombinations (rows), Traits (columns), and Values (data cells)
        [Description("Stratification Data")]
        [GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatData StratifiedData
        {
            get { return _tsData; }
        }

        [GlobalData(GlobalDataType.Trait)]
        [Description("Tag Trait")]
        public string TagTraitName
        {
            get
            {
                return _tagTraitName;
            }
            set
            {
                _tagTraitName = value;
            }
        }

        public string TagTraitValueName
        {
            get
            {
                return _tagTraitValueName;
            }
            set
            {
                _tagTraitValueName = value;
            }
        }

        public int NumberOfClones
        {
            get
            {
                return _numberOfClones;
            }
            set
            {
                _numberOfClones = value;
            }
        }


        public override PopParameters Population
        {
            get
            {
                return base.Population;
            }
            set
            {
                if (_pop != value)
                {
                    // The rename handler is removed from the old population before the base setter
                    // replaces it, because afterward _pop no longer points at the object that
                    // still holds the subscription.
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                    }
                    base.Population = value;
                    // Setting the population to null leaves the stratified data as it was; only a
                    // non-null population empties it.
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
                        // clear existing trait-stratified data/settings (and hook up to new pop, in the process)
                        if (_tsData != null)
                        {
                            _tsData.SetTraits(TraitsData, new List<String>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null whenever no population is set, as after the parameterless constructor and after
        /// PopulationDeleted.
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

        public IndividualClone(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // Built with no traits; when no population is given, TraitsData passes null here.
            _tsData = new TraitStratifiedFloatData(TraitsData, 0, new List<String>());
            _tagTraitName = "";
            _tagTraitValueName = "";
            _numberOfClones = 1;
        }

        public IndividualClone() : this(string.Empty, null, null)
        {
        }

        #region ICloneable Members

        public override object Clone()
        {
            IndividualClone clone = (IndividualClone)base.Clone();
            // Clone data class...
            clone._tsData = (TraitStratifiedFloatData)_tsData.Clone();
            // Force combination-in-use settings to remain...
            for (int rowIndex = 0; rowIndex < _tsData.NumberOfCombinations; rowIndex++)
            {
                // Rows are matched by position, which relies on the cloned table having the same
                // NumberOfCombinations as the source.
                clone._tsData.RowCombinations[rowIndex].InUse = _tsData.RowCombinations[rowIndex].InUse;
            }

            return clone;
        }

        #endregion

        #region IDependency Members

        /// <summary>
        /// Chooses by change type: deleted or value-changed traits go to TraitDeletionUpdate with
        /// the old name, a reload empties the trait list against the sender's traits, and any other
        /// type leaves the table alone. Dependents are notified in every case.
        /// </summary>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // The sender must be a PopParameters; the cast throws for any other object.
            PopParameters pop = (PopParameters)sender;
            if (args.Type == ChangeType.TraitDelete)
            {
                _tsData.TraitDeletionUpdate(args.OldName);
            }
            else if (args.Type == ChangeType.TraitValueChange)
            {
                _tsData.TraitDeletionUpdate(args.OldName);
            }
            else if (args.Type == ChangeType.ReloadTraitsChanged)
            {
                _tsData.SetTraits(pop.TraitsData, new List<String>());
            }
            OnDependencyChanged(new EventArgs());
        }

        /// <summary>
        /// _pop is cleared before SetTraits so that TraitsData yields null and the table is emptied
        /// with no population behind it; the base handler runs last.
        /// </summary>
        public override void PopulationDeleted(object sender, EventArgs args)
        {
            _pop = null;
            _tsData.SetTraits(TraitsData, new List<String>());
            base.PopulationDeleted(sender, args);
        }
        
        /// <summary>
        /// Detaches only the rename handler that the Population setter attached; the rest is left
        /// to the base.
        /// </summary>
        public override void UnwireEvents()
        {
            if (_pop != null)
            {
                _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
            }
            base.UnwireEvents();
        }
        #endregion

        #region IXMLInitialization and IXMLOutput Members

        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            // Traits can be entered before population is set, therefore _tsData is able to maintain a set
            // of Traits separate from those in the population.  However, after population is ultimately set
            // (in PopulationChanged), _tsData's set of Trait values are merged with those of the population.
            List<string> traits = new List<string>();
            // load traits into a temporary data structure
            XmlNodeList traitNodes = node.SelectNodes("trait");
            foreach (XmlNode traitNode in traitNodes)
            {
                traits.Add(XMLutil.GetString(traitNode));
            }
            // SetTraits must run before the in-use flags are read, because it fixes how many row
            // combinations the flag list is checked against.
            _tsData.SetTraits(TraitsData, traits);

            string traitCombination = "";
            if (node["traitCombinations"] != null)
            {
                traitCombination = XMLutil.GetString(node, "traitCombinations");
            }
            // Example: if the traits give four rows, "1 0 0 1" marks the first and last rows in
            // use, and a list of any other length throws.
            uint[] traitCombinations = ParseString.ToUintArray(traitCombination);
            if (traitCombinations.Length != _tsData.RowCombinations.Count)
            {
                string msg = "{0}: Trait/Combinations mismatch.";
                throw new HexSimException(string.Format(msg, QualifiedName));
            }

            for (int i = 0; i < traitCombinations.Length; i++)
            {
                // Only a value of exactly 1 marks a row in use; 0 or any other number leaves it
                // unused.
                _tsData.RowCombinations[i].InUse = (traitCombinations[i] == 1) ? true : false;
            }
            
            // get tag attributes
            _tagTraitName = XMLutil.GetString(node, "tagTrait");
            _tagTraitValueName = XMLutil.GetString(node, "tagTraitValue");

            // Files without a numberOfClones element load with the default of 1.
            _numberOfClones = 1;
            if (node["numberOfClones"] != null)
            {
                _numberOfClones = XMLutil.GetInt32(node, "numberOfClones");
            }

        }

        /// <summary>
        /// Writes the traits, then the in-use flags as a 0/1 list in row order, then the tag names
        /// and clone count, which is the layout XMLInitialization reads back.
        /// </summary>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            if (Traits.Count != 0)
            {
                foreach (string trait in Traits)
                {
                    xmlw.WriteElementString("trait", trait);
                }
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (TraitCombination tc in _tsData.RowCombinations)
            {
                sb.AppendFormat("{0} ", tc.InUse ? "1" : "0");
            }
            // Each flag is followed by a space and Trim drops the last one, so three rows give,
            // for example, "1 0 1".
            xmlw.WriteElementString("traitCombinations", sb.ToString().Trim());

            xmlw.WriteElementString("tagTrait", _tagTraitName);
            xmlw.WriteElementString("tagTraitValue", _tagTraitValueName);
            xmlw.WriteElementString("numberOfClones", _numberOfClones.ToString());


            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }

        #endregion

        #region Validity Checks
        public MethodResult ValidTraits()
        {
            return HexSimDomain.Traits.ValidTraits(Traits, _pop);
        }

        public MethodResult ValidTraitCombinations()
        {
            return HexSimDomain.Traits.ValidTraitCombinations(Traits, _tsData.RowCombinations, _pop);
        }

        /// <summary>
        /// Starts from ValidPopulation's result; when that fails, only its text is replaced, so the
        /// failure level it set is kept.
        /// </summary>
        public MethodResult ValidTagTraitName()
        {
            MethodResult result = ValidPopulation();
            if (result)
            {
                if (_tagTraitName == "")
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Tag Trait cannot be left unspecified.");
                }
                else
                {
                    // The tag trait must be one of the population's probabilistic traits; an empty
                    // name is reported separately, before this lookup.
                    List<string> probabilisticTraitNames = new List<string>(_pop.TraitsData.GetProbabilisticTraitNames());
                    if (!probabilisticTraitNames.Contains(_tagTraitName))
                    {
                        result.SetStatus(MethodResult.FailLevel.Error, "Specified Tag Trait is not a valid, probablistic trait.");
                    }
                }

            }
            else
            {
                result.Text = "Cannot validate Tag Trait when population is invalid.";
            }

            return result;
        }

        /// <summary>
        /// Runs ValidTagTraitName first, so a missing population or a bad tag trait also fails
        /// here; the value is looked up among the tag trait's own value names only when that check
        /// passes.
        /// </summary>
        public MethodResult ValidTagTraitValueName()
        {
            MethodResult result = ValidTagTraitName();
            if (result)
            {
                if (_tagTraitValueName == "")
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Tag Trait Value cannot be left unspecified.");
                }
                else
                {
                    List<String> traitValueNames = new List<String>(_pop.TraitsData.GetTraitValueNames(_tagTraitName));
                    if (!traitValueNames.Contains(_tagTraitValueName))
                    {
                        result.SetStatus(MethodResult.FailLevel.Error, "Specified Tag Trait Value is invalid.");
                    }
                }
            }
            else
            {
                result.Text = "Cannot validate Tag Trait Value when Tag Trait is invalid.";
            }
            return result;
        }
        public MethodResult ValidNumberOfClones()
        {
            MethodResult result = new MethodResult(true);
            if (_numberOfClones < 1)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Number of Clones must exceed 0");
            }

            return result;
        }

        #endregion

        #region abstract defaults

        /// <summary>
        /// Each check is combined with AND; the tag trait check runs twice, once directly and once
        /// inside ValidTagTraitValueName.
        /// </summary>
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult result = new MethodResult(true);

            result.AND(ValidNumberOfClones());
            result.AND(ValidTagTraitName());
            result.AND(ValidTagTraitValueName());
            result.AND(ValidTraits());
            result.AND(ValidTraitCombinations());
            return result;
        }

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            // Clone logging is switched on by default for this event type, in addition to the base
            // defaults.
            SetLogParameter(LogParams.logClone, true);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Keeps the table's column names in step when a population trait is renamed, then tells
        /// dependents.
        /// </summary>
        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            _tsData.ChangeTraitName(e.OldName, e.NewName);
            OnDependencyChanged(new EventArgs());
        }

        #endregion

        /// <summary>
        /// Element name used for this event in XML; EventName and XmlElementName both return it.
        /// </summary>
        private static string _xmlElementName = "cloneEvent";

    }
}
