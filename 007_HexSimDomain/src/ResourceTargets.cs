using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Text;


using System.ComponentModel;

namespace HexSimDomain
{
    /// <summary>
    /// This class stores a data table of Resource target values and a list of related traits.
    /// The data table will contain combinations of the traits, each association with a rank and a target value.
    /// </summary>
    public class ResourceTargets : ICloneable
    {
        // DataTable data:
        public const string TABLE_NAME = "Resource Targets";
        public const string COL_COMBO_VALUE = "Combo";
        public const string COL_COMBO_NAME = "Name";
        public const string COL_RANK_NAME = "Rank";
        public const string COL_TARGET_NAME = "Target";

        private List<string> _traits;
        private DataTable _dt;      // Holds the combination, name, rank and target rows

        // returns true when _traits.Count == 0
        /// <summary>
        /// Indicates whether there are active trait list members.
        /// </summary>
        public bool IsEmpty
        {
            get { return _traits.Count == 0; }
        }

        /// <summary>
        /// Gets the list of trait names.
        /// </summary>
        [Description("Resource Target Trait"), GlobalData(GlobalDataType.Trait)]
        public List<string> Traits
        {
            get { return _traits; }
        }
        /// <summary>
        /// Gets the DataTable.
        /// </summary>
        public DataTable ComboData
        {
            get { return _dt; }
        }

        /// <summary>
        /// Construct a ResourceTargets instance without any related data.
        /// </summary>
        public ResourceTargets()
        {
            InitializeDataTable();
            this._traits = new List<string>();
        }
        /// <summary>
        /// Construct a ResourceTargets instance with detail duplicated from an instance supplied as argument.
        /// </summary>
        /// <param name="rtSource">Resource targets instance to copy data from</param>
        public ResourceTargets(ResourceTargets rtSource)
        {
            // The table and trait list are copied, not shared, so edits to the copy leave the
            // source unchanged. The TraitCombination objects in the rows are still shared
            // references.
            _dt = rtSource.ComboData.Copy();
            _traits = new List<string>(rtSource.Traits);
        }

        // --------------------------------------------------
        /// <summary>
        /// Clone
        /// </summary>
        public object Clone()
        {
            ResourceTargets resTarg = new ResourceTargets(this);
            return resTarg;
        }
        /// <summary>
        /// Clears the instance's trait list name and removes the combo/rank/target data.
        /// </summary>
        public void Clear()
        {
            _traits.Clear();

            _dt.Rows.Clear();
        }
        /// <summary>
        /// Sets all lines of target data to the supplied target value.
        /// </summary>
        /// <param name="targetVal">value to be used as the target</param>
        /// <param name="popSource">some details are referenced to/from the source population</param>
        public void SetToSingleValue(double targetVal, PopParameters popSource)
        {
            this.SetState(popSource.TraitsData.TraitNames, popSource, targetVal);
        }
        /// <summary>
        /// Sets all of the resource targets object state: traits to those supplied, picks out the active combinations, and stores the combination names with a default rank of 0 and the specified default target value.
        /// </summary>
        /// <param name="traitNames">traits supplied with the new state</param>
        /// <param name="popSource">some details are referenced to/from the source population</param>
        /// <param name="initialTarget">default target to use in the new state</param>
        public void SetState(IList<string> traitNames, PopParameters popSource, double initialTarget)
        {
            // A snapshot of the current rows is taken before clearing, so that existing ranks and
            // targets can be kept for combinations that still exist.
            DataTable storeDT = this._dt.Copy();

            this.Clear();
            // A null population leaves the object cleared and empty.
            if (popSource == null)
                return;

            foreach (string traitName in traitNames)
            {
                if (popSource.TraitsData.Contains(traitName))
                {
                    _traits.Add(traitName);
                }
            }

            // Combinations are built only from the supplied names that the population contains,
            // as kept in _traits above.
            List<string> traitList = new List<string>(_traits);
            List<TraitCombination> cNs = HexSimDomain.Traits.GetCombinations(traitList, popSource.TraitsData);
            foreach (TraitCombination cN in cNs)
            {
                bool success = false;
                foreach (DataRow dr in storeDT.Rows)
                {
                    TraitCombination crtCN = (TraitCombination)dr[COL_COMBO_VALUE];
                    if (cN.Equals(crtCN))
                    {
                        success = true;
                        // A matching row keeps its old rank and target, but its display name is
                        // rebuilt because trait names may have changed.
                        _dt.ImportRow(dr);
                        DataRow lastRow = _dt.Rows[_dt.Rows.Count - 1];
                        lastRow[COL_COMBO_NAME] = cN.GetCombinationText(true, popSource.TraitsData);
                        break;
                    }
                }

                if (!success)
                {
                    // A new combination gets rank 0 and the supplied initial target.
                    _dt.Rows.Add(new object[] { cN, cN.GetCombinationText(true, popSource.TraitsData), 0, initialTarget });
                }
            }
        }
        
        
        /// <summary>
        /// Adjusts the trait and combination state to synch with reference to the supplied population PopParameters instance.
        /// </summary>
        /// <param name="popSource">supplied population object for synchronization of trait and combination names</param>
        public void UpdateTraitsAndCombinations(PopParameters popSource)
        {
            List<string> newTraits = new List<string>(popSource.TraitsData.TraitNames);
            List<string> traitList = new List<string>(_traits);

            // Traits that are no longer in the population are dropped; existing rows keep their
            // values through SetState, and any new combinations get a target of 0.
            foreach (string traitN in _traits)
            {
                if (!newTraits.Contains(traitN))
                {
                    traitList.Remove(traitN);
                }
            }
            
            SetState(traitList, popSource, 0.0);
        }
        /// <summary>
        /// Changes the specified trait name to the name provided.
        /// Looks for the trait in the class's TraitList and CombinationList. 
        /// </summary>
        /// <param name="oldName">old trait name to search for</param>
        /// <param name="newName">new trait name internal value</param>
        public void ChangeTraitName(string oldName, string newName)
        {
            if (oldName != newName)
            {
                int ndx = _traits.IndexOf(oldName);
                if (ndx >= 0)
                {
                    _traits[ndx] = newName;
                }

                foreach (DataRow dr in _dt.Rows)
                {
                    TraitCombination cN = (TraitCombination)dr[COL_COMBO_VALUE];
                    // Each combination object is renamed in place; the Name column text is left
                    // unchanged.
                    cN.RenameTrait(oldName, newName);
                }
            }
        }
        /// <summary>
        /// Updates the resource targets TraitList. 
        /// If a change occurs, replace the CombinationList with TraitCombination objects 
        /// representing this list.
        /// </summary>
        /// <param name="traitName">name of the trait, if supplied is in the TraitList, to be removed</param>
        /// <param name="popSource">some details are referenced to/from the source population</param>
        public void RemoveTraitName(string traitName, PopParameters popSource)
        {
            List<string> localTraits = new List<string>(this._traits);
            localTraits.Remove(traitName);
            // SetState is run only when the trait was actually in the list, so removing an absent
            // name keeps the data as it is.
            if (localTraits.Count != this._traits.Count)    // the trait was in the list
            {
                SetState(localTraits, popSource, 0.0);
            }
        }
        /// <summary>
        /// Initialize the resource targets node from content supplied by the scenario xml.
        /// </summary>
        /// <param name="node">Xml node with populated content for the instance</param>
        /// <param name="popSource">some details are referenced to/from the source population</param>
        public void XMLInitialization(System.Xml.XmlNode node, PopParameters popSource)
        {
            this.Clear();
            // With no population, the object stays cleared and the node is not read.
            if (popSource == null)
                return;

            XmlNodeList traitsNL = node.SelectNodes("trait");
            foreach (XmlNode traitX in traitsNL)
            {
                if (traitX.InnerText != null && traitX.InnerText != "")
                {
                    _traits.Add(traitX.InnerText);
                }
            }

            // This chunk for backwards compatibility - trying to read from a series of flat lists...
            if (node["rank"] != null)
            {
                List<TraitCombination> tcList = HexSimDomain.Traits.GetCombinations(_traits, popSource.TraitsData);

                uint[] rankList = ParseString.ToUintArray(XMLutil.GetString(node, "rank"));
                double[] targetList = ParseString.ToDoubleArray(XMLutil.GetString(node, "target"));

                // Use the longer of the rank and target lists, limited to the number of combinations...
                int count = Math.Max(rankList.Length, targetList.Length);
                if (count > tcList.Count) count = tcList.Count;
                for (int i = 0; i < count; ++i)
                {
                    uint rank = (i < rankList.Length) ? rankList[i] : 0;
                    double target = (i < targetList.Length) ? targetList[i] : 0.0D;
                    _dt.Rows.Add(new object[] { tcList[i], tcList[i].GetCombinationText(true, popSource.TraitsData), rank, target });
                }

                return;
            }

            throw new HexSimException("Cannot handle Resource Targets legacy XML");
        }
        /// <summary>
        /// Writes simulation output xml.
        /// </summary>
        public void XMLOutput(System.Xml.XmlTextWriter xmlw, string element)
        {
            xmlw.WriteStartElement(element);

            // Reference trait list to output...
            foreach (string traitName in _traits)
            {
                xmlw.WriteElementString("trait", traitName);
            }

            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            foreach (DataRow dRow in _dt.Rows)
            {
                // The casts depend on the column types set in InitializeDataTable; changing those
                // types would break these unboxing casts.
                uint rank = (uint)dRow[COL_RANK_NAME];
                double target = (double)dRow[COL_TARGET_NAME];
                sb1.AppendFormat("{0} ", rank);
                sb2.AppendFormat("{0} ", XMLutil.MakeString(target));
            }
            // The rank and target values are written in row order, which has to match the
            // combination order that the reader regenerates from the traits.
            xmlw.WriteElementString("rank", sb1.ToString().Trim());
            xmlw.WriteElementString("target", sb2.ToString().Trim());

            xmlw.WriteEndElement();		// end of ResourceTargets
        }
        /// <summary>
        /// Verifies that the resource targets has traitnames fitting the context of the supplied population object: the traits must exist in the population.
        /// </summary>
        /// <param name="popSource">some details are referenced to/from the source population</param>
        /// <returns>status of the traits check in the resource targets object</returns>
        public MethodResult ValidTraits(PopParameters popSource)
        {
            return HexSimDomain.Traits.ValidTraits(_traits, popSource);
        }
        /// <summary>
        /// Verifies that the resource targets combinations associated with in-use settings 
        /// are also associated with ranks greater than or equal to zero.
        /// </summary>
        /// <param name="popSource">some details are referenced to/from the source population</param>
        /// <returns>status of the resource target combinations check in the resource targets object</returns>
        public MethodResult ValidTraitCombinationIndices(PopParameters popSource)
        {
            List<int> indices = new List<int>();
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                indices.Add(i);
            }

            return HexSimDomain.Traits.ValidTraitCombinationIndices(_traits, indices, popSource);
        }
        /// <summary>
        /// Verifies that the resource targets object will be feasible at simulation runtime, relative to the supplied population.
        /// </summary>
        /// <param name="popSource">some details are referenced to/from the source population</param>
        /// <returns>the resource targets will be feasible at simulation runtime</returns>
        public MethodResult ValidForSimulation(PopParameters popSource)
        {
            MethodResult result = ValidPopSource(popSource);
            // Traits are checked only when a population is present, because validating them needs
            // one.
            if (result)
            {
                result.AND(HexSimDomain.Traits.ValidTraits(_traits, popSource));
            }

            if (!result)
                result.Text = string.Format("ResourceTargets errors:\n{0}", result.Text);

            return result;
        }

        // INTERNAL SUPPORT
        // Initial table programming
        private void InitializeDataTable()
        {
            _dt = new DataTable(TABLE_NAME);

            _dt.Columns.Add(COL_COMBO_VALUE, typeof(TraitCombination));
            _dt.Columns.Add(COL_COMBO_NAME, typeof(string));
            _dt.Columns.Add(COL_RANK_NAME, typeof(uint));
            _dt.Columns.Add(COL_TARGET_NAME, typeof(double));
        }
        private MethodResult ValidPopSource(PopParameters popSource)
        {
            MethodResult result = new MethodResult(popSource != null);
            if (!result)
            {
                result.Text = "No population available.\nResourceTargets must be validated relative to a specific population.";
            }

            return result;
        }

    }
}
