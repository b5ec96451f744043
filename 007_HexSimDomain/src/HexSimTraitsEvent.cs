/*
 * Stores the trait names and the chosen trait combinations for events that add traits, and keeps
 * them in line with the population's trait data. Combinations are picked by their position in the
 * list that Traits.GetCombinations builds from the current traits, so trait order and a set _pop
 * both matter. TraitXMLInitialization reads two XML layouts: trait elements with a 0/1 mask, or
 * trait names given as an attribute on traitCombinations. TraitXMLOutput writes only the mask
 * layout. UpdateTraitsAndCombinations drops traits the population no longer has and then clears
 * every combination.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.ComponentModel;

namespace HexSimDomain
{
    ///<summary>
    ///<para>Inheritied by events that deal with new traits or trait combinations being added to the population.</para>
    ///</summary>
    public abstract class HexSimTraitsEvent : HexSimEvent
    {
        /// <summary>
        /// Trait names in the order used to generate combinations, so combination positions and
        /// mask digits follow this order.
        /// </summary>
        protected List<string> _traits;
        /// <summary>
        /// The chosen subset of the combinations generated from _traits.
        /// </summary>
        protected List<TraitCombination> _traitCombinations;
        public HexSimTraitsEvent(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            _traits = new List<string>();
            _traitCombinations = new List<TraitCombination>();
        }

        public override object Clone()
        {
            // The lists are copied so that adding to or removing from the clone leaves this
            // event's lists alone. The TraitCombination objects inside them are still shared.
            HexSimTraitsEvent other = (HexSimTraitsEvent)base.Clone();
            other._traits = new List<string>(this.Traits);
            other._traitCombinations = new List<TraitCombination>(_traitCombinations);
            return other;
        }

        [Description("Trait"), GlobalData(GlobalDataType.Trait)]
        public List<String> Traits
        {
            get { return _traits; }
        }

        public List<TraitCombination> TraitCombinations
        {
            get
            {
                return _traitCombinations;
            }
        }

        public bool HasTraits() { return (Traits.Count != 0); }

        /// <summary>
        /// Different classes will have different restrictions with regard to updating traits, so this should be overridden.
        /// </summary>
        virtual public void UpdateTraitsAndCombinations(PopParameters pop)
        {
            if (_traits == null) { return; }
            List<string> deleteTraits = new List<string>();

            List<string> tempTraits;
            // Missing traits are gathered first because removing from _traits inside this foreach
            // would throw for a modified collection.
            foreach (string trait in _traits)
            {
                tempTraits = new List<string>(pop.TraitsData.TraitNames);
                if (!tempTraits.Contains(trait))
                {
                    deleteTraits.Add(trait);
                }
            }
            foreach (string trait in deleteTraits)
            {
                _traits.Remove(trait);
            }

            if (deleteTraits.Count != 0)
            {
                //Everything will be messed up, so rather than find the right ones, just clear them out
                _traitCombinations.Clear();
            }
        }

        public void AddTraitCombination(int i)
        {
            // i is a position in the list generated from the current traits. A negative i passes
            // this check and throws when the list is indexed.
            List<TraitCombination> combinations = HexSimDomain.Traits.GetCombinations(_traits, _pop.TraitsData);
            if (i >= combinations.Count) { throw new Exception("Invalid trait index"); }
            _traitCombinations.Add(combinations[i]);
        }

        virtual public MethodResult ValidTraits()
        {
            return (HexSimDomain.Traits.ValidTraits(_traits, _pop));
        }

        virtual public MethodResult ValidTraitCombinationIndices()
        {
            return HexSimDomain.Traits.ValidTraitCombinations(_traits, _traitCombinations, _pop);
        }

        #region Traits XML

        protected void TraitXMLInitialization(XmlNode node)
        {
            _traits.Clear();
            _traitCombinations.Clear();
            if (_pop == null) { return; } //They can't be valid until _pop is set, externally

            XmlNodeList traits = node.SelectNodes("trait");
            // The mask layout is used only when there is at least one trait element and a
            // traitCombinations element. Any other node is read as the attribute layout.
            if (traits.Count != 0 && node["traitCombinations"] != null)
            {
                //Organize the traits into the List<string>
                foreach (XmlNode traitNode in traits)
                {
                    // Empty trait elements are skipped, so they never shift combination positions.
                    if (traitNode.InnerText != null && traitNode.InnerText != "")
                    {
                        _traits.Add(traitNode.InnerText);
                    }
                }

                List<string> listTraitCombinationStrings = _pop.TraitsData.GetTraitCombinations(_traits);
                List<TraitCombination> listTraitCombinations = HexSimDomain.Traits.GetCombinations(new List<string>(_traits), _pop.TraitsData);
                string combinationsString = XMLutil.GetString(node, "traitCombinations");
                // The mask has one digit per generated combination. For example, "1 0 1" selects
                // combinations 0 and 2. Positions past the end of the mask count as unselected,
                // and extra digits are ignored.
                uint[] combinationZO = ParseString.ToUintArray(combinationsString);
                for (int i = 0; i < listTraitCombinationStrings.Count; i++)
                {
                    if (i < combinationZO.Length)
                    {
                        if (combinationZO[i] > 0)
                            _traitCombinations.Add(listTraitCombinations[i]);
                    }
                }
            }
            else
            {
                //This is the old version, where traitCombinations have attribute traits.
                if (node["traitCombinations"] != null)
                {
                    XmlNode combinationsNode = XMLutil.GetSubNode(node, "traitCombinations");
                    string combinationTraits = XMLutil.GetAttributeAsString(combinationsNode, "traits");

                    //Organize the traits into the List<string>
                    string[] combinationTraitsArray = combinationTraits.Split(); //default splits on whitespace
                    for (int i = 0; i < combinationTraitsArray.Length; i++)
                    {
                        _traits.Add(combinationTraitsArray[i]);
                    }

                    List<string> listTraitCombinationStrings = _pop.TraitsData.GetTraitCombinations(_traits);
                    List<TraitCombination> listTraitCombinations = HexSimDomain.Traits.GetCombinations(new List<string>(_traits), _pop.TraitsData);
                    XmlNodeList xmlCombinations = combinationsNode.SelectNodes("traitCombination");
                    foreach (XmlNode combinationNode in xmlCombinations)
                    {
                        // Stored combinations are space-separated and are rewritten in comma-space
                        // form to match the generated strings, so "A B" becomes "A, B". A
                        // combination that matches nothing is dropped.
                        int index = listTraitCombinationStrings.IndexOf(combinationNode.InnerText.Replace(" ", ", "));
                        if (index >= 0)
                            _traitCombinations.Add(listTraitCombinations[index]);
                    }
                }
            }
        }

        protected void TraitXMLOutput(XmlWriter xmlw)
        {
            // An event that has traits but no chosen combination writes no trait elements at all.
            // On reload it therefore comes back with empty lists.
            if (_pop == null || _traits.Count == 0 || _traitCombinations.Count == 0) { return; }
            foreach (string traitName in _traits)
            {
                xmlw.WriteElementString("trait", traitName);
            }
            List<TraitCombination> listTraitCombinations = HexSimDomain.Traits.GetCombinations(new List<string>(_traits), _pop.TraitsData);
            StringBuilder sbTraitCombos = new StringBuilder();
            for (int i = 0; i < listTraitCombinations.Count; i++)
            {
                // Writes one digit per generated combination, for example "1 0 1", which
                // TraitXMLInitialization reads back as its mask.
                sbTraitCombos.AppendFormat("{0} ", _traitCombinations.Contains(listTraitCombinations[i]) ? "1" : "0");
            }
            xmlw.WriteElementString("traitCombinations", sbTraitCombos.ToString().Trim());
        }

        #endregion

    }
}
