/*
 * Turns group members into floaters by trait combination, keeping the chosen trait names and a
 * table with one row per combination of those traits, each row holding a priority, a never-float
 * flag and a resource percentage. SetTraitsAndCombinations rebuilds that table, and loading,
 * population replacement, population changes and population deletion all go through it, so rows
 * for combinations that survive keep their values. Trait renames come in through a handler on the
 * population's TraitsData, which the Population setter, Clone and UnwireEvents attach and detach.
 * XML stores priorities and resources as space-separated lists in row order, so loading rebuilds
 * the rows from the traits before it applies those lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Floater Creation event: group members whose resources fall below the threshold become
    /// floaters, in the priority order of their trait combination. Priority 0 always floats,
    /// uint.MaxValue never floats.
    /// </summary>
    [ControlType("HexSimGUI.FloaterCreationCtrl")]
    [Description("Floater Creation")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class FloaterCreation : HexSimEvent
    {
        /// <summary>
        /// The same name is returned as EventName.
        /// </summary>
        private static string _xmlElementName = "floaterCreationEvent";
        public static string XmlElementName { get { return _xmlElementName; } }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        // DataTable columns, as the editor's grid names them.
        private const string COL_COMBO = "Combo";
        private const string COL_NAME = "Name";
        private const string COL_NEVER_FLOAT = "Never Float";
        private const string COL_PRIORITY = "Priority";
        private const string COL_RESOURCE = "Resource";

        /// <summary>
        /// Trait names whose combinations define the rows of _dt.
        /// </summary>
        private List<string> _traits;
        /// <summary>
        /// The Never Float column is derived from Priority, set to priority == uint.MaxValue where
        /// rows are built or loaded.
        /// </summary>
        private DataTable _dt;
        private double _resourceThresholdPercentage;
        private bool _enforceGroupSize;

        [Description("Trait")]
        [GlobalData(GlobalDataType.Trait)]
        public List<string> Traits
        {
            get { return _traits; }
        }

        public DataTable ComboData
        {
            get { return _dt; }
        }

        public double ResourceThresholdPercentage
        {
            get { return _resourceThresholdPercentage; }
            set { _resourceThresholdPercentage = value; }
        }

        public string ResourceThresholdStatusText
        {
            get
            {
                return String.Format("Groups holding less than {0}% of their target resource shed floaters.",
                    XMLutil.MakeString(_resourceThresholdPercentage));
            }
        }

        public bool EnforceGroupSize
        {
            get { return _enforceGroupSize; }
            set { _enforceGroupSize = value; }
        }

        /// <summary>
        /// A new population clears the traits and combinations, since the old names may not
        /// exist in it.
        /// </summary>
        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                // Assigning the same population again keeps the subscription and the table as they
                // are.
                if (_pop != value)
                {
                    // Detach from the current population's rename event first, so it stops
                    // renaming entries here.
                    if (_pop != null)
                        _pop.TraitsData.Renamed -= new HexSimDomain.Traits.RenamedEventHandler(TraitsData_Renamed);

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new HexSimDomain.Traits.RenamedEventHandler(TraitsData_Renamed);
                        // The base constructor runs before this class's constructor body creates
                        // _dt, so the table may not exist yet when the setter runs.
                        if (_dt != null)
                            SetTraitsAndCombinations(new List<string>());
                    }
                }
            }
        }

        public FloaterCreation(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            _traits = new List<string>();
            _dt = new DataTable("Floater Combinations");
            // Column order matters, because SetTraitsAndCombinations adds rows as positional
            // object arrays in this order.
            _dt.Columns.Add(COL_COMBO, typeof(TraitCombination));
            _dt.Columns.Add(COL_NAME, typeof(string));
            _dt.Columns.Add(COL_NEVER_FLOAT, typeof(bool));
            _dt.Columns.Add(COL_PRIORITY, typeof(uint));
            _dt.Columns.Add(COL_RESOURCE, typeof(float));
            // Default threshold is 100 percent, and it is kept on load when the XML has no
            // threshold element.
            _resourceThresholdPercentage = 100.0;
            _enforceGroupSize = false;
        }

        /// Used only by construction process
        public FloaterCreation()
            : this(string.Empty, null, null)
        {
        }

        public override object Clone()
        {
            FloaterCreation clone = (FloaterCreation)base.Clone();
            // The clone gets its own copies of the trait list and table.
            clone._traits = new List<string>(_traits);
            clone._dt = _dt.Copy();
            // Subscribe the clone's own handler, so renames update the clone's traits and rows as
            // well as this one's.
            if (clone._pop != null) clone._pop.TraitsData.Renamed += new HexSimDomain.Traits.RenamedEventHandler(clone.TraitsData_Renamed);
            return clone;
        }

        /// <summary>
        /// Sets the traits and rebuilds one row per combination. Rows of combinations that still
        /// exist keep their priority and resource; new rows get priority 1 and resource 0.
        /// </summary>
        public void SetTraitsAndCombinations(List<string> traitNames)
        {
            // Snapshot the old rows before clearing, so values can be carried over to combinations
            // that still exist.
            DataTable oldDt = _dt.Copy();
            _traits = new List<string>(traitNames);
            // Rows are cleared before the population check, so with no population the table ends
            // up empty while the new trait list is kept.
            _dt.Rows.Clear();
            if (_pop == null)
                return;

            foreach (TraitCombination tc in HexSimDomain.Traits.GetCombinations(_traits, _pop.TraitsData))
            {
                string text = tc.GetCombinationText(true, _pop.TraitsData);
                uint priority = 1;
                float resource = 0.0f;
                // Linear search, with the first old row whose combination Equals this one
                // supplying the values.
                foreach (DataRow oldRow in oldDt.Rows)
                {
                    if (tc.Equals((TraitCombination)oldRow[COL_COMBO]))
                    {
                        priority = (uint)oldRow[COL_PRIORITY];
                        resource = (float)oldRow[COL_RESOURCE];
                        break;
                    }
                }
                // Example: a carried-over priority of uint.MaxValue gives Never Float true, and a
                // new row with priority 1 gives false.
                _dt.Rows.Add(new object[] { tc, text, priority == uint.MaxValue, priority, resource });
            }
        }

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // A deleted trait, or one whose values changed, is dropped and the rows are rebuilt.
            // Remove takes only the first match, and the table is rebuilt even if the name is not
            // in the list.
            if (args.Type == ChangeType.TraitDelete || args.Type == ChangeType.TraitValueChange)
            {
                List<string> traits = new List<string>(_traits);
                traits.Remove(args.OldName);
                SetTraitsAndCombinations(traits);
            }
            else if (args.Type == ChangeType.ReloadTraitsChanged)
            {
                // A reload of the population's traits clears every trait and row.
                SetTraitsAndCombinations(new List<string>());
            }
            // Dependants are notified for every change type, including those that change nothing
            // here.
            OnDependencyChanged(new EventArgs());
        }

        public override void PopulationDeleted(object sender, EventArgs args)
        {
            // With _pop null, the rebuild clears the traits and rows and returns before building
            // any.
            _pop = null;
            SetTraitsAndCombinations(new List<string>());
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
                traits.Add(XMLutil.GetString(traitNode));
            }
            // Rows must exist before the stored per-row lists can be applied to them.
            SetTraitsAndCombinations(traits);

            // Priorities and resources are stored in row order, which follows the combination
            // order rebuilt from the traits.
            uint[] priorities = ParseString.ToUintArray(node["priority"] == null ? "" : XMLutil.GetString(node, "priority"));
            double[] resources = ParseString.ToDoubleArray(node["resource"] == null ? "" : XMLutil.GetString(node, "resource"));
            // Example: if the rebuild gives four rows and the priority text is "1 4294967295 2",
            // rows 0 to 2 take those values with row 1 marked never-float, and row 3 keeps the
            // priority of 1 from the rebuild. Extra values past the last row are ignored.
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                if (i < priorities.Length)
                {
                    _dt.Rows[i][COL_PRIORITY] = priorities[i];
                    _dt.Rows[i][COL_NEVER_FLOAT] = priorities[i] == uint.MaxValue;
                }
                if (i < resources.Length)
                    _dt.Rows[i][COL_RESOURCE] = (float)resources[i];
            }

            if (node["resourceThresholdPercentage"] != null)
                _resourceThresholdPercentage = XMLutil.GetDouble(node, "resourceThresholdPercentage");
            // An absent element leaves group-size enforcement off.
            _enforceGroupSize = node["enforceGroupSize"] != null && XMLutil.GetBool(node, "enforceGroupSize");
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            foreach (string trait in _traits)
            {
                xmlw.WriteElementString("trait", trait);
            }

            StringBuilder sbPriority = new StringBuilder();
            StringBuilder sbResource = new StringBuilder();
            foreach (DataRow row in _dt.Rows)
            {
                // Each value is followed by a space, and the trailing one is trimmed before
                // writing.
                sbPriority.AppendFormat("{0} ", (uint)row[COL_PRIORITY]);
                sbResource.AppendFormat("{0} ", XMLutil.MakeString((float)row[COL_RESOURCE]));
            }
            xmlw.WriteElementString("priority", sbPriority.ToString().Trim());
            xmlw.WriteElementString("resource", sbResource.ToString().Trim());

            xmlw.WriteElementString("resourceThresholdPercentage", XMLutil.MakeString(_resourceThresholdPercentage));
            xmlw.WriteElementString("enforceGroupSize", XMLutil.MakeString(_enforceGroupSize));

            // This method writes no start element of its own; these two calls close elements left
            // open before it.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        public MethodResult ValidTraits()
        {
            return HexSimDomain.Traits.ValidTraits(_traits, _pop);
        }

        public MethodResult ValidTraitCombinationIndices()
        {
            // One index per row, from 0 to row count minus 1.
            List<int> indices = new List<int>();
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                indices.Add(i);
            }
            return HexSimDomain.Traits.ValidTraitCombinationIndices(_traits, indices, _pop);
        }

        /// <summary>
        /// The row must exist and its combination must still be one of the population's.
        /// </summary>
        public MethodResult ValidTraitCombinationRow(int rowIndex)
        {
            MethodResult result = new MethodResult(true);
            // The range check comes first, so the row lookup below cannot fail on a bad index.
            if (rowIndex < 0 || rowIndex >= _dt.Rows.Count)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Trait combination row {0} does not exist.", rowIndex));
            }
            else if (_pop == null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Population cannot be left unspecified.");
            }
            else
            {
                List<TraitCombination> combos = new List<TraitCombination>();
                combos.Add((TraitCombination)_dt.Rows[rowIndex][COL_COMBO]);
                // The population's check of this single combination becomes the whole result.
                result = _pop.TraitsData.ValidTraitCombinations(_traits, combos);
            }
            return result;
        }

        /// <summary>
        /// The resource is a percentage of the target resource, from 0 to 100.
        /// </summary>
        public MethodResult ValidResourceValue(int rowIndex)
        {
            MethodResult result = new MethodResult(true);
            if (rowIndex < 0 || rowIndex >= _dt.Rows.Count)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Trait combination row {0} does not exist.", rowIndex));
            }
            else
            {
                float resource = (float)_dt.Rows[rowIndex][COL_RESOURCE];
                // NaN is tested on its own because every comparison with NaN is false, so it would
                // pass the range test.
                if (float.IsNaN(resource) || resource < 0.0f || resource > 100.0f)
                    result.SetStatus(MethodResult.FailLevel.Error, "Resource must be a percentage from 0 to 100.");
            }
            return result;
        }

        public MethodResult ValidResourceThresholdPercentage()
        {
            MethodResult result = new MethodResult(true);
            // The same NaN rule applies to the threshold.
            if (double.IsNaN(_resourceThresholdPercentage) || _resourceThresholdPercentage < 0.0 || _resourceThresholdPercentage > 100.0)
                result.SetStatus(MethodResult.FailLevel.Error, "Resource Threshold must be a percentage from 0 to 100.");
            return result;
        }

        protected override MethodResult ValidEventSpecificParameters()
        {
            // AND combines the results, so every check runs, each row's resource included.
            MethodResult result = ValidTraits();
            result.AND(ValidTraitCombinationIndices());
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                result.AND(ValidResourceValue(i));
            }
            result.AND(ValidResourceThresholdPercentage());
            return result;
        }
        #endregion

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            // Floater creation logging is off by default.
            SetLogParameter(LogParams.logFloaterCreation, false);
        }

        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            // Only the first matching trait name is renamed. Combinations are renamed in place on
            // the row objects, so rows and their values stay as they are and nothing is rebuilt.
            int ndx = _traits.IndexOf(e.OldName);
            if (ndx >= 0)
                _traits[ndx] = e.NewName;
            foreach (DataRow row in _dt.Rows)
            {
                ((TraitCombination)row[COL_COMBO]).RenameTrait(e.OldName, e.NewName);
            }
            OnDependencyChanged(new EventArgs());
        }
    }
}
