/*
 * Holds the settings of a group-joining event: a trait stratification (chosen row traits and an
 * in-use flag per trait combination), a create-group flag and a maximum group size. The
 * stratification is tied to the current population's traits. A Renamed handler is attached
 * whenever a population is set or cloned, and detached on change or unwiring. Population changes,
 * deletion and trait reloads reset or prune the selection. XML loading and saving round-trip the
 * traits, then the flags as space-separated digits, and validation joins the trait-combination
 * check with the size check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Join Group event: floaters of the chosen trait combinations join a group, or start one
    /// when CreateGroup is set, up to MaxGroupSize members.
    /// </summary>
    [ControlType("HexSimGUI.JoinGroupCtrl")]
    [Description("Join Group")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class JoinGroup : HexSimEvent
    {
        private static string _xmlElementName = "joinGroupEvent";
        public static string XmlElementName { get { return _xmlElementName; } }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        private TraitStratifiedFloatData _tsData;
        private bool _createGroup;
        private int _maxGroupSize;

        [Description("Stratification Data")]
        [GlobalData(GlobalDataType.Trait)]
        public TraitStratifiedFloatData StratifiedData
        {
            get { return _tsData; }
        }

        public bool CreateGroup
        {
            get { return _createGroup; }
            set { _createGroup = value; }
        }

        public int MaxGroupSize
        {
            get { return _maxGroupSize; }
            set { _maxGroupSize = value; }
        }

        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                // Nothing happens when the same population is set again. Otherwise the old
                // population's handler is removed first, so its trait data stops calling into this
                // event. The selection is then reset to no traits, since the old trait names need
                // not exist in the new population.
                if (_pop != value)
                {
                    if (_pop != null)
                        _pop.TraitsData.Renamed -= new HexSimDomain.Traits.RenamedEventHandler(TraitsData_Renamed);

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new HexSimDomain.Traits.RenamedEventHandler(TraitsData_Renamed);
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

        public JoinGroup(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // With no population, as from the parameterless constructor, TraitsData is null and
            // the stratification starts with no row traits.
            _tsData = new TraitStratifiedFloatData(TraitsData, 0, new List<string>());
            _createGroup = false;
            // One is the smallest size that ValidMaxGroupSize accepts.
            _maxGroupSize = 1;
        }

        /// Used only by construction process
        public JoinGroup()
            : this(string.Empty, null, null)
        {
        }

        public override object Clone()
        {
            JoinGroup clone = (JoinGroup)base.Clone();
            clone._tsData = (TraitStratifiedFloatData)_tsData.Clone();
            // The clone's combinations take their in-use flags from this instance, index by index,
            // so the clone starts with the same selection.
            for (int i = 0; i < _tsData.RowCombinations.Count; i++)
            {
                clone._tsData.RowCombinations[i].InUse = _tsData.RowCombinations[i].InUse;
            }
            // The clone attaches its own handler, so later renames also update the clone's
            // stratification and not only this one's.
            if (clone._pop != null) clone._pop.TraitsData.Renamed += new HexSimDomain.Traits.RenamedEventHandler(clone.TraitsData_Renamed);
            return clone;
        }

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            PopParameters pop = (PopParameters)sender;
            // Deleting a trait and changing its values are handled alike, by the old name. A
            // reload clears the selection. Any other change type only raises OnDependencyChanged.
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
            // _pop is cleared first so that TraitsData returns null and the stratification is
            // emptied.
            _pop = null;
            _tsData.SetTraits(TraitsData, new List<string>());
            base.PopulationDeleted(sender, args);
        }

        public override void UnwireEvents()
        {
            // Mirrors the subscription made in the Population setter and in Clone.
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
                traits.Add(XMLutil.GetString(traitNode));
            }
            // The traits must be set before the flags are read, because they fix how many
            // combinations exist.
            _tsData.SetTraits(TraitsData, traits);

            string traitCombinations = "";
            if (node["traitCombinations"] != null)
                traitCombinations = XMLutil.GetString(node, "traitCombinations");
            // One in-use flag per combination of the traits just loaded.
            uint[] tcAry = ParseString.ToUintArray(traitCombinations);
            // There must be one flag per combination. For example, six combinations with the text
            // "1 0 1" gives three flags, and the load throws.
            if (tcAry.Length != _tsData.RowCombinations.Count)
            {
                throw new HexSimException(string.Format("{0}: Trait/Combinations mismatch.", QualifiedName));
            }
            for (int i = 0; i < tcAry.Length; i++)
            {
                // Only the value 1 marks a combination as in use; any other number leaves it
                // unused.
                _tsData.RowCombinations[i].InUse = tcAry[i] == 1;
            }

            // A missing createGroup element reads as false. A missing maxGroupSize keeps the
            // current value, which is 1 on a new object.
            _createGroup = node["createGroup"] != null && XMLutil.GetBool(node, "createGroup");
            if (node["maxGroupSize"] != null)
                _maxGroupSize = XMLutil.GetInt32(node, "maxGroupSize");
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
                // For three combinations with only the middle one in use, this builds "0 1 0 ",
                // which is trimmed below to "0 1 0", the form XMLInitialization reads back.
                sb.AppendFormat("{0} ", tc.InUse ? "1" : "0");
            }
            xmlw.WriteElementString("traitCombinations", sb.ToString().Trim());

            xmlw.WriteElementString("createGroup", XMLutil.MakeString(_createGroup));
            xmlw.WriteElementString("maxGroupSize", _maxGroupSize.ToString());

            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        public MethodResult ValidMaxGroupSize()
        {
            MethodResult result = new MethodResult(true);
            if (_maxGroupSize < 1)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Maximum Group Size must be at least one.");
            }
            return result;
        }

        protected override MethodResult ValidEventSpecificParameters()
        {
            // The trait-combination check over the chosen traits and flags is combined by AND with
            // the group size check.
            MethodResult result = HexSimDomain.Traits.ValidTraitCombinations(_tsData.RowTraits, _tsData.RowCombinations, _pop);
            result.AND(ValidMaxGroupSize());
            return result;
        }
        #endregion

        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            // The stored trait name follows the rename, so the chosen traits and their flags carry
            // over, and dependents are then notified.
            _tsData.ChangeTraitName(e.OldName, e.NewName);
            OnDependencyChanged(new EventArgs());
        }
    }
}
