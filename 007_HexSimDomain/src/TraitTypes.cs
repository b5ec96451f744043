/*
 * Defines the values a trait can take and the combination of chosen values across several traits.
 * AccumulatedTraitValue holds a float threshold, GeneticTraitValue a list of allele pairs with
 * percent likelihoods, GeneticTraitValue2 a double threshold, and ProbabilisticTraitValue integer
 * initial and birth values. Each draws its ID from TraitInfo.GetNextTraitValueIndex when
 * constructed. Each reads itself from a "value" XML node, writes the same attributes back,
 * compares by content through IsDeeplyEqual and reports problems as a MethodResult.
 * TraitCombination maps trait names to value IDs in a fixed order and renders them as text through
 * a Traits collection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    // Some introductory comments to help explain some of the terminolgy...
    // A trait is a characteristic, such as blood type, that has several possibile values
    // associated with that characteristic.  Blood-type could have A,B,AB, and O as its values.
    public class AccumulatedTraitValue : ITraitValue, ICloneable
    {
        private string _name;
        private uint _id;
        private float _threshold;

        #region Interface and Object overloads
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The ID has no setter; it is fixed at construction from the shared counter and is neither
        /// read from nor written to XML.
        /// </summary>
        public uint ID
        {
            get { return _id; }
        }

        #endregion

        public float Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }
        
        /// <summary>
        /// Every constructor call draws a fresh ID, including the XML constructor that chains here.
        /// </summary>
        public AccumulatedTraitValue(string name, float threshold)
        {
            _name = name;
            _threshold = threshold;
            _id = TraitInfo.GetNextTraitValueIndex();
        }

        /// <summary>
        /// Chaining to the name constructor draws the ID before XMLInitialization overwrites the
        /// name and threshold; a node not named "value" throws HexSimException.
        /// </summary>
        public AccumulatedTraitValue(XmlNode node)
            : this("", 0f)
        {
            XMLInitialization(node);
        }
        #region Implementation of ICloneable
        /// <summary>
        /// MemberwiseClone copies _id, so the clone keeps the source's ID rather than drawing a new
        /// one.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as AccumulatedTraitValue;
        }

        #endregion

        #region Implementation of ITraitValue
        /// <summary>
        /// ID is never compared; names only when checkName is set. A value of another ITraitValue
        /// type is unequal, and a NaN threshold makes even a self-comparison return false, since
        /// NaN != NaN.
        /// </summary>
        public bool IsDeeplyEqual(ITraitValue itv, bool checkName)
        {
            if (null == itv) { return false; }
            if (checkName)
            {
                if (Name != itv.Name)
                {
                    return false;
                }
            }
            AccumulatedTraitValue atv = itv as AccumulatedTraitValue;
            if (null == atv) { return false; }

            if (_threshold != atv._threshold) { return false; }
            return true;
        }

        public string AsString()
        {
            return string.Format(@"AccumulatedTraitValue: ""{0}"" _id={1} _threshold={2}", _name, _id, _threshold);
        }
        #endregion
        #region XML Support
        /// <summary>
        /// Assigns through the properties; the ID drawn by the constructor is left unchanged.
        /// </summary>
        public void XMLInitialization(XmlNode node)
        {
            MethodResult mr = XMLutil.ConfirmNodeName(node, "value");
            if (!mr) { throw new HexSimException(mr.Text); }
            Name = XMLutil.GetAttributeAsString(node, "name");
            Threshold = XMLutil.GetAttributeAsFloat(node, "threshold");
        }

        /// <summary>
        /// Writes the same two attributes XMLInitialization reads, so a round trip keeps the name
        /// and threshold but not the ID.
        /// </summary>
        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("value");
            xmlw.WriteAttributeString("name", Name);
            xmlw.WriteAttributeString("threshold", XMLutil.MakeString(Threshold));
            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        /// <summary>
        /// Only NaN fails; negative and infinite thresholds pass.
        /// </summary>
        public MethodResult ValidThreshold()
        {
            MethodResult result = new MethodResult(true);
            if (float.IsNaN(_threshold))
            { result.SetStatus(MethodResult.FailLevel.Error, "Threshold value is NaN."); }
            return result;
        }
        public MethodResult ValidForSimulation()
        {
            // The name check is the starting status, and AND folds the threshold check into it.
            MethodResult result = new MethodResult(Name != "", "", "Name is unspecified.");
            result.AND(ValidThreshold());
            return result;
        }
        #endregion
    }
    #region Genetic TraitValues
    public class GeneticTraitValue : ITraitValue, ICloneable
    {
        /// <summary>
        /// Order matters: IsDeeplyEqual compares the pairs position by position.
        /// </summary>
        private List<GeneticMappingPair> _allelePairs = new List<GeneticMappingPair>();

        private string _name;
        private uint _id;

        #region Interface and Object overloads
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public uint ID
        {
            get { return _id; }
        }
        #endregion

        /// <summary>
        /// Returns the live list, so callers that add or edit pairs change this value directly.
        /// </summary>
        public List<GeneticMappingPair> AllelePairs
        {
            get { return _allelePairs; }
        }
        
        public GeneticTraitValue(string name)
        {
            _name = name;
            _id = TraitInfo.GetNextTraitValueIndex();
        }

        public GeneticTraitValue(XmlNode node)
            : this("")
        {
            XMLInitialization(node);
        }

        #region Implementation of ICloneable
        public object Clone()
        {
            // MemberwiseClone alone would share _allelePairs with the source, so the clone gets
            // its own list of cloned pairs and later edits to either side stay separate.
            GeneticTraitValue result = this.MemberwiseClone() as GeneticTraitValue;
            result._allelePairs = new List<GeneticMappingPair>(_allelePairs.Count);
            foreach (GeneticMappingPair gmp in _allelePairs)
            {
                result._allelePairs.Add(gmp.Clone() as GeneticMappingPair);
            }
            return result;
        }
        #endregion

        #region Implementation of ITraitValue
        /// <summary>
        /// Pairs are matched by index with GeneticMappingPair.Equals, which also requires an
        /// exactly equal likelihood, so the same pairs in a different order compare unequal.
        /// </summary>
        public bool IsDeeplyEqual(ITraitValue itv, bool checkName)
        {
            if (null == itv) { return false; }
            if (checkName)
            {
                if (Name != itv.Name)
                {
                    return false;
                }
            }
            GeneticTraitValue gtv = itv as GeneticTraitValue;
            if (null == gtv) { return false; }
            if (_allelePairs.Count != gtv._allelePairs.Count) { return false; }
            for (int i = 0; i < _allelePairs.Count; i++)
            {
                if (false == _allelePairs[i].Equals(gtv._allelePairs[i]))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Rebuilds the list from LocusInfo.GenerateAllelePairsList. A generated entry whose
        /// alleles match an existing pair is replaced by a clone of that pair, keeping its
        /// likelihood; for example an existing (1,2) at 60% stays 60% at the generated position.
        /// Existing pairs with no match are dropped, and the generated order wins.
        /// </summary>
        public void SetNumberOfAllelePairs(int numberOfAlleles)
        {
            List<GeneticMappingPair> allelePairsList = LocusInfo.GenerateAllelePairsList(numberOfAlleles);
            for (int i = 0; i < _allelePairs.Count; i++)
            {
                for (int j = 0; j < allelePairsList.Count; j++)
                {
                    int alleleA = _allelePairs[i].AlleleA;
                    int alleleB = _allelePairs[i].AlleleB;
                    int alleleAp = allelePairsList[j].AlleleA;
                    int alleleBp = allelePairsList[j].AlleleB;
                    if (alleleAp == alleleA && alleleBp == alleleB)
                    {
                        allelePairsList[j] = _allelePairs[i].Clone() as GeneticMappingPair;
                        // Only the first generated entry with the same alleles takes the old
                        // likelihood.
                        break;
                    }
                }
            }
            // Clearing and refilling keeps the same list object, so references obtained from
            // AllelePairs see the new pairs.
            _allelePairs.Clear();
            _allelePairs.AddRange(allelePairsList);
        }

        public string AsString()
        {
            StringBuilder sb = new StringBuilder("GeneticTraitValue:");
            sb.AppendFormat(" \"{0}\" _id={1}", _name, _id);
            foreach (GeneticMappingPair gmp in _allelePairs)
            {
                sb.AppendFormat(" {0}={1}%", gmp.MappingPairText, gmp.PercentLikelihood);
            }
            return sb.ToString();
        }

        #region XML Support
        /// <summary>
        /// Clears the pairs first so loading replaces rather than appends; each child "mapping"
        /// node becomes one pair, and a wrongly named child throws from the GeneticMappingPair
        /// constructor.
        /// </summary>
        public void XMLInitialization(XmlNode node)
        {
            MethodResult mr = XMLutil.ConfirmNodeName(node, "value");
            if (!mr) { throw new HexSimException(mr.Text); }
            _name = XMLutil.GetAttributeAsString(node, "name");
            _allelePairs.Clear();
            XmlNodeList nodeList = node.SelectNodes("mapping");
            foreach (XmlNode valueNode in nodeList)
            {
                _allelePairs.Add(new GeneticMappingPair(valueNode));
            }
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("value");

            xmlw.WriteAttributeString("name", _name);

            foreach (GeneticMappingPair gmp in _allelePairs)
            {
                gmp.XMLOutput(xmlw);
            }

            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        /// <summary>
        /// Checks stop at the first failing stage: empty name, then no pairs, then likelihood
        /// ranges. All out-of-range pairs are gathered into one message, e.g. two bad pairs give
        /// "invalid allele pairs :  (1,2) (2,2)".
        /// </summary>
        public MethodResult ValidForSimulation()
        {
            MethodResult result = new MethodResult(true);

            if ("" == _name)
            { result.SetStatus(MethodResult.FailLevel.Error, "Trait Value Name is unspecified."); }
            else if (_allelePairs.Count < 1)
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    string.Format(@"Trait Value ""{0}"" has no allele pairs specified.", _name));
            }
            else
            {
                StringBuilder invalidPairs = new StringBuilder();
                int invalidCount = 0;
                foreach (GeneticMappingPair gmp in _allelePairs)
                {
                    MethodResult pairMR = gmp.ValidPercentLikelihood();
                    if (false == pairMR)
                    {
                        invalidPairs.AppendFormat(" {0}", gmp.MappingPairText);
                        ++invalidCount;
                    }
                }
                if (invalidCount > 0)
                {
                    string pairPlural = invalidCount > 1 ? "allele pairs" : "allele pair";
                    result.SetStatus(MethodResult.FailLevel.Error,
                        string.Format(@"Trait Value ""{0}"" invalid {1} : {2}",
                        _name, pairPlural, invalidPairs.ToString()));
                }
            }
            return result;
        }
        #endregion
    }
    public class GeneticTraitValue2 : ITraitValue, ICloneable
    {
        private string _name;
        private uint _id;
        /// <summary>
        /// Double, unlike the float threshold in AccumulatedTraitValue.
        /// </summary>
        private double _threshold;

        #region Interface and Object overloads
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public uint ID
        {
            get { return _id; }
        }
        #endregion

        public double Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }
        
        public GeneticTraitValue2(string name)
        {
            _name = name;
            _id = TraitInfo.GetNextTraitValueIndex();
            _threshold = 0.0;
        }

        public GeneticTraitValue2(XmlNode node)
            : this("")
        {
            XMLInitialization(node);
        }

        #region Implementation of ICloneable
        public object Clone()
        {
            // All fields are values or strings, so the memberwise copy is complete; the clone
            // shares the source ID.
            GeneticTraitValue2 result = this.MemberwiseClone() as GeneticTraitValue2;
            return result;
        }
        #endregion

        #region Implementation of ITraitValue
        /// <summary>
        /// Only the type and, when checkName is set, the name are compared; the threshold is not.
        /// </summary>
        public bool IsDeeplyEqual(ITraitValue itv, bool checkName)
        {
            if (null == itv) { return false; }
            if (checkName)
            {
                if (Name != itv.Name)
                {
                    return false;
                }
            }
            GeneticTraitValue2 gtv = itv as GeneticTraitValue2;
            if (null == gtv) { return false; }

            return true;
        }
        #endregion

        public string AsString()
        {
            StringBuilder sb = new StringBuilder("GeneticTraitValue:");
            sb.AppendFormat(" \"{0}\" _id={1} _threshold={2}", _name, _id, _threshold);
            return sb.ToString();
        }
        #region XML Support
        /// <summary>
        /// Throws HexSimException if the node is not named "value"; the threshold is read as a
        /// double.
        /// </summary>
        public void XMLInitialization(XmlNode node)
        {
            MethodResult mr = XMLutil.ConfirmNodeName(node, "value");
            if (!mr) { throw new HexSimException(mr.Text); }
            _name = XMLutil.GetAttributeAsString(node, "name");
            _threshold = XMLutil.GetAttributeAsDouble(node, "threshold");
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("value");

            xmlw.WriteAttributeString("name", _name);
            // The threshold is written with XMLutil.MakeString, as the other types use.
            xmlw.WriteAttributeString("threshold", XMLutil.MakeString(_threshold));

            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        /// <summary>
        /// Only the name is checked; any threshold, including NaN, passes.
        /// </summary>
        public MethodResult ValidForSimulation()
        {
            MethodResult result = new MethodResult(true);

            if ("" == _name)
            { result.SetStatus(MethodResult.FailLevel.Error, "Trait Value Name is unspecified."); }
            return result;
        }
        #endregion
    }


    public class GeneticMappingPair : ICloneable
    {
        private int _alleleA;
        private int _alleleB;
        /// <summary>
        /// Stored as a percentage (0 to 100), while XML holds the 0 to 1 probability.
        /// </summary>
        private float _percentLikelihood;

        public int AlleleA
        {
            get { return _alleleA; }
        }

        public int AlleleB
        {
            get { return _alleleB; }
        }

        public float PercentLikelihood
        {
            get { return _percentLikelihood; }
            set { _percentLikelihood = value; }
        }

        public double Probability
        {
            // The division happens in float before widening to double, e.g. 25f gives 0.25.
            get { return Convert.ToDouble(_percentLikelihood / 100.0f); }
        }

        public string MappingPairText
        {
            get { return string.Format("({0},{1})", _alleleA, _alleleB); }
        }

        public string MutationPairText
        {
            // Same alleles as MappingPairText, formatted as a transition, e.g. "1 to 2" instead of
            // "(1,2)".
            get { return string.Format("{0} to {1}", _alleleA, _alleleB); }
        }

        public GeneticMappingPair()
            : this(0, 0, 0)
        {
        }

        public GeneticMappingPair(int allele1, int allele2, float percentLikelihood)
        {
            _alleleA = allele1;
            _alleleB = allele2;
            _percentLikelihood = percentLikelihood;
        }

        public GeneticMappingPair(XmlNode node)
            : this(0, 0, 0)
        {
            XMLInitialization(node);
        }

        #region Implementation of ICloneable
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        /// <summary>
        /// Both alleles and an exactly equal likelihood must match; order of alleles counts, so
        /// (1,2) differs from (2,1).
        /// </summary>
        public override bool Equals(object obj)
        {
            GeneticMappingPair gmp = obj as GeneticMappingPair;

            if (null != gmp)
            {
                if (_alleleA != gmp._alleleA) { return false; }
                if (_alleleB != gmp._alleleB) { return false; }
                if (_percentLikelihood != gmp._percentLikelihood) { return false; }
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Equal pairs give equal sums, keeping this consistent with Equals. Convert.ToInt32
            // rounds to nearest with ties to even, so 12.5 adds 12; (1,2) and (2,1) collide.
            return _alleleA + _alleleB + Convert.ToInt32(_percentLikelihood);
        }

        public override string ToString()
        {
            // Returns only the likelihood text, without the alleles.
            return XMLutil.MakeString(_percentLikelihood);
        }

        #region XML Support
        public void XMLInitialization(XmlNode node)
        {
            MethodResult mr = XMLutil.ConfirmNodeName(node, "mapping");
            if (!mr) { throw new HexSimException(mr.Text); }
            _alleleA = XMLutil.GetAttributeAsInt32(node, "allele1");
            _alleleB = XMLutil.GetAttributeAsInt32(node, "allele2");
            float prob = XMLutil.GetAttributeAsFloat(node, "probability");
            // XML stores a 0 to 1 probability, so 0.25 becomes 25 here; XMLOutput divides by 100
            // again through Probability.
            _percentLikelihood = prob * 100.0f;
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("mapping");
            xmlw.WriteAttributeString("allele1", _alleleA.ToString());
            xmlw.WriteAttributeString("allele2", _alleleB.ToString());
            xmlw.WriteAttributeString("probability", XMLutil.MakeString(Probability));
            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation

        /// <summary>
        /// The range is inclusive, so exactly 0 and exactly 100 are valid.
        /// </summary>
        public MethodResult ValidPercentLikelihood()
        {
            MethodResult mr = new MethodResult(true);
            if (_percentLikelihood < 0.0f || _percentLikelihood > 100.0f)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, "Selection likelihood value must in the range [0..100]");
            }

            return mr;
        }
        #endregion

    }
    #endregion

    #region Probabilistic TraitValue
    public class ProbabilisticTraitValue : ITraitValue, ICloneable
    {
        private string _name;
        private uint _id;
        /// <summary>
        /// Both values are validated as percentages by ValueCheck.ValidAsPercentage.
        /// </summary>
        private int _initialValue;
        private int _birthValue;
        #region Interface and Object overloads
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public uint ID
        {
            get { return _id; }
        }
        #endregion

        public int InitialValue
        {
            get { return _initialValue; }
            set { _initialValue = value; }
        }

        public int BirthValue
        {
            get { return _birthValue; }
            set { _birthValue = value; }
        }
        
        public ProbabilisticTraitValue(string name, int initialValue, int birthValue)
        {
            _name = name;
            _birthValue = birthValue;
            _initialValue = initialValue;
            _id = TraitInfo.GetNextTraitValueIndex();
        }

        /// <summary>
        /// The ID is drawn by the chained constructor before the XML attributes overwrite name and
        /// values.
        /// </summary>
        public ProbabilisticTraitValue(XmlNode node)
            : this("", 0, 0)
        {
            XMLInitialization(node);
        }
        
        #region Implementation of ICloneable
        public object Clone()
        {
            ProbabilisticTraitValue gtv = this.MemberwiseClone() as ProbabilisticTraitValue;
            return gtv;
        }
        #endregion

        #region Implementation of ITraitValue
        public bool IsDeeplyEqual(ITraitValue itv, bool checkName)
        {
            if (null == itv) { return false; }
            if (checkName)
            {
                if (Name != itv.Name)
                {
                    return false;
                }
            }
            ProbabilisticTraitValue ptv = itv as ProbabilisticTraitValue;
            if (null == ptv) { return false; }

            if (_initialValue != ptv._initialValue) { return false; }
            if (_birthValue != ptv._birthValue) { return false; }
            return true;
        }

        public string AsString()
        {
            return string.Format(@"ProbabilisticTraitValue: ""{0}"" _id={1} _initialValue={2} _birthValue={3}", _name, _id, _initialValue, _birthValue);
        }
        #endregion
        #region XML Support
        public void XMLInitialization(XmlNode node)
        {
            MethodResult mr = XMLutil.ConfirmNodeName(node, "value");
            if (!mr) { throw new HexSimException(mr.Text); }
            Name = XMLutil.GetAttributeAsString(node, "name");
            // The XML attribute names are "init" and "birth", not the property names.
            InitialValue = XMLutil.GetAttributeAsInt32(node, "init");
            BirthValue = XMLutil.GetAttributeAsInt32(node, "birth");
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("value");
            xmlw.WriteAttributeString("name", Name);
            xmlw.WriteAttributeString("init", InitialValue.ToString());
            xmlw.WriteAttributeString("birth", BirthValue.ToString());
            xmlw.WriteEndElement();
        }
        #endregion

        #region Validation
        /// <summary>
        /// Prefixes the shared percentage message so the user can tell which of the two values
        /// failed.
        /// </summary>
        public MethodResult ValidInitialValue()
        {
            MethodResult mr = ValueCheck.ValidAsPercentage(InitialValue);
            if (!mr)
            {
                mr.Text = "Initialization " + mr.Text;
            }
            return mr;
        }

        public MethodResult ValidBirthValue()
        {
            MethodResult mr = ValueCheck.ValidAsPercentage(BirthValue);
            if (!mr)
            {
                mr.Text = "Birth " + mr.Text;
            }
            return mr;
        }

        public MethodResult ValidForSimulation()
        {
            // Starts from the name check, then AND-combines both percentage checks.
            MethodResult result = new MethodResult(Name != "", "", "Name is unspecified.");
            result.AND(ValidInitialValue());
            result.AND(ValidBirthValue());
            return result;
        }
        #endregion
    }
    #endregion

    // a trait combination is a collection of <traitName, traitValueIndex> pairs.
    public class TraitCombination : ICloneable, IEquatable<TraitCombination>
    {
        /// <summary>
        /// Key is the trait name, value is the ID of the chosen trait value, as BuildComboText
        /// resolves it with GetValueById.
        /// </summary>
        private Dictionary<string, uint> _combination;
        /// <summary>
        /// Holds the same names as the dictionary keys and fixes their display order.
        /// </summary>
        private List<string> _traitOrder;
        private bool _inUse;

        public bool InUse
        {
            get { return _inUse; }
            set { _inUse = value; }
        }

        public TraitCombination(Dictionary<string, uint> combination, List<string> traitOrder, bool inUse)
        {
            // Copies both inputs so later changes by the caller do not alter the combination; a
            // mismatched count or an order name that is not a key throws HexSimException.
            _combination = new Dictionary<string, uint>(combination);
            // sanity checks ...
            if (traitOrder.Count != _combination.Keys.Count)
            { throw new HexSimException("Invalid Trait Ordering");}
            foreach (string name in traitOrder)
            {
                if (!_combination.ContainsKey(name)) { throw new HexSimException("Invalid Trait Ordering"); }
            }
            _traitOrder = new List<string>(traitOrder);
            _inUse = inUse;
        }

        public TraitCombination(Dictionary<string, uint> combination, List<string> traitOrder)
            : this(combination, traitOrder, true)
        {
        }

        #region Implementation of ICloneable
        public object Clone()
        {
            // Going through the constructor re-copies both collections and repeats the ordering
            // checks.
            TraitCombination tc = new TraitCombination(_combination, _traitOrder, _inUse);
            return tc;
        }
        #endregion

        #region Implmentation of IEquatable
        /// <summary>
        /// Compares only the name-to-ID map; trait order and InUse are ignored.
        /// </summary>
        public bool Equals(TraitCombination rhs)
        {
            if (rhs == null)
            {
                return false;
            }
            if (_combination.Count != rhs._combination.Count)
            {
                return false;
            }
            foreach (string traitName in _combination.Keys)
            {
                if (!rhs._combination.ContainsKey(traitName))
                {
                    return false;
                }
                if (_combination[traitName] != rhs._combination[traitName])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Implementation of Object Overrides
        public override int GetHashCode()
        {
            // Sums the IDs without the names; equal combinations have the same values, so they
            // hash alike.
            int hashCode = 0;
            foreach (uint index in _combination.Values)
            {
                hashCode += (int)index;
            }
            return hashCode;
        }

        public List<string> GetTraitOrder()
        {
            // better to return a copy than the actual object.
            List<string> rslt = new List<string>(_traitOrder);
            return rslt;
        }

        public string GetCombinationText(bool commaDelimited, Traits traits)
        {
            return BuildComboText(commaDelimited, traits, _traitOrder);
        }

        public string GetCombinationText(bool commaDelimited, Traits traits, List<string> traitOrder)
        {
            // Falls back to the dictionary's key order when the requested order is null, the wrong
            // length, or names an unknown trait.
            if ((null == traitOrder) || (traitOrder.Count != _combination.Keys.Count))
            {
                return BuildComboText(commaDelimited, traits, _combination.Keys);
            }
            foreach (string name in traitOrder)
            {
                if (!_combination.ContainsKey(name))
                {
                    return BuildComboText(commaDelimited, traits, _combination.Keys);
                }
            }
            return BuildComboText(commaDelimited, traits, traitOrder);
        }

        public void RenameTrait(string oldName, string newName)
        {
            // Keeps the ID and the name's position in the order; nothing changes if oldName is
            // absent. If newName is already a key, Add throws after oldName has been removed.
            if (_combination.ContainsKey(oldName))
            {
                uint index = _combination[oldName];
                _combination.Remove(oldName);
                _combination.Add(newName, index);
                int idx = _traitOrder.IndexOf(oldName);
                _traitOrder[idx] = newName;
            }
        }

        private string BuildComboText(bool commaDelimited, Traits traits, IEnumerable<string> traitNameOrder)
        {
            StringBuilder sb = new StringBuilder();
            // Each name is written with a trailing separator, e.g. "Red, Adult, ", and TrimEnd
            // removes the last one to give "Red, Adult".
            string fmt = commaDelimited ? "{0}, " : "{0} ";
            foreach (string name in traitNameOrder)
            {
                // Each trait name must resolve through traits and its stored ID; the shown code
                // has no fallback for a missing one.
                string className = traits.GetClone(name).GetValueById(_combination[name]).Name;
                sb.AppendFormat(fmt, className);
            }
            return sb.ToString().TrimEnd(new char[] { ' ', ',' });
        }

        #endregion
    }
}
