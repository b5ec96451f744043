/*
 * Holds one named accumulator's settings: its initialization and birth bounds, optional minimum
 * and maximum limits, a description, and the population traits it depends on, plus one bounds
 * entry per combination of those traits. `_bounds` has a fixed layout. Index 0 is initialization,
 * index 1 is birth, and any trait combination bounds follow from index 2 on. The trait-related
 * methods and XML reading and writing all keep that layout. When traits change,
 * `SetTraitsAndTraitCombinationBounds` rebuilds the combination entries from the parent's
 * population trait data. XML loading adds unnamed combination entries, which
 * `ForceTraitCombinationNamesUpdate` can then name. The validation methods build `MethodResult`
 * objects and join them with `AND`.
 */
namespace HexSimDomain
{
    using HexSimDomain;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Imaging;
    using System.Text;
    using System.Xml;

    #region AccumulatorInfo

    ///<summary>Container for accumulator parameters.</summary>
    public class AccumulatorInfo : ICloneable, INamedComponent, ISignalChange
    {
        /// <summary>
        /// Names for the two sides of a bounds pair; nothing else in this class refers to them.
        /// </summary>
        public const string                 BOUNDS_LOWER_NAME = "Lower";
        public const string                 BOUNDS_UPPER_NAME = "Upper";
        /// <summary>
        /// Fixed positions in `_bounds`. Every constructor adds the initialization entry first and
        /// the birth entry second, so the bound properties below can index these two slots without
        /// checking the list length.
        /// </summary>
        public const int                    INIT_BOUNDS_INDEX = 0;
        public const int                    BIRTH_BOUNDS_INDEX = 1;

        private string                      _name;                  //accumulator unique name (primary key)
        private List<string>                _traits;                //related population traits, in canonical population order
        private List<AccumulatorBounds>     _bounds;                //initialization and birth bounds, plus bounds for each trait combination
        private float                       _maximum;               //climate does not allow values to go over this level, if applicable
        private float                       _minimum;               //climate does not allow values to go below this level, if applicable
        private bool                        _useMinimum;            //if true minimum value is applied in simulation
        private bool                        _useMaximum;            //if true maximum value is applied in simulation
        private string                      _description;           //free form descriptive text for this accumulator
        private Accumulators                _parent;                //owner of this AccumulatorInfo instance

        /// <summary>
        /// A plain setter; renaming does not touch the parent or the trait combination entries.
        /// </summary>
        public                              string Name
        {
            set
            {
                _name = value;
            }
            get
            {
                return _name;
            }
        }
        /// <summary>
        /// Joins the class's `Description` attribute text with the name, e.g. a name "food" gives
        /// "&lt;description&gt; ( food )".
        /// </summary>
        public                              String QualifiedName
        {
            get
            {
                return String.Format("{0} ( {1} )", AttributeUtils.GetDescription(this.GetType()), Name);
            }
        }
        /// <summary>
        /// Reads and writes the `AccumulatorBounds` object held at slot 0 in place, so the change
        /// is seen by anything holding that object or the `Bounds` list.
        /// </summary>
        public                              float LowerBound
        {
            set
            {
                _bounds[INIT_BOUNDS_INDEX].Lower = value;
            }
            get
            {
                return _bounds[INIT_BOUNDS_INDEX].Lower;
            }
        }
        public                              float UpperBound
        {
            set
            {
                _bounds[INIT_BOUNDS_INDEX].Upper = value;
            }
            get
            {
                return _bounds[INIT_BOUNDS_INDEX].Upper;
            }
        }
        /// <summary>
        /// Birth bounds live in slot 1. When the accumulator has traits, XML neither reads nor
        /// writes them.
        /// </summary>
        public                              float BirthLower
        {
            set
            {
                _bounds[BIRTH_BOUNDS_INDEX].Lower = value;
            }
            get
            {
                return _bounds[BIRTH_BOUNDS_INDEX].Lower;
            }
        }
        public                              float BirthUpper
        {
            set
            {
                _bounds[BIRTH_BOUNDS_INDEX].Upper = value;
            }
            get
            {
                return _bounds[BIRTH_BOUNDS_INDEX].Upper;
            }
        }
        public                              float Maximum
        {
            set
            {
                _maximum = value;
            }
            get
            {
                return _maximum;
            }
        }
        public                              float Minimum
        {
            set
            {
                _minimum = value;
            }
            get
            {
                return _minimum;
            }
        }
        public                              bool UseMaximum
        {
            set
            {
                _useMaximum = value;
            }
            get
            {
                return _useMaximum;
            }
        }
        public                              bool UseMinimum
        {
            set
            {
                _useMinimum = value;
            }
            get
            {
                return _useMinimum;
            }
        }
        /// <summary>
        /// Returns the live list, so callers can change the traits without the combination bounds
        /// being rebuilt.
        /// </summary>
        [GlobalData(GlobalDataType.Trait)]
        [Description("Parent Trait")]
        public                              List<string> Traits
        {
            get
            {
                return this._traits;
            }
        }
        /// <summary>
        /// Returns the live list in its fixed layout; callers that add or remove entries must keep
        /// slots 0 and 1 first.
        /// </summary>
        public                              List<AccumulatorBounds> Bounds
        {
            get
            {
                return this._bounds;
            }
        }
        [GlobalData(GlobalDataType.Description)]
        public                              string Description
        {
            set
            {
                this._description = value;
            }
            get
            {
                return this._description;
            }
        }
        public                              Accumulators Parent
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Builds the two fixed bounds entries in slot order. Trait combination entries are added
        /// later by trait updates or XML loading.
        /// </summary>
        public                              AccumulatorInfo(Accumulators parent, string name, float lowerBound, float upperBound, float birthLower, float birthUpper, bool useMinimum, float minimum, bool useMaximum, float maximum)
        {
            _parent                         = parent;
            _name                           = name;
            _description                    = "";
            _traits                         = new List<string>();
            _bounds                         = new List<AccumulatorBounds>();
            _bounds.Add(new AccumulatorBounds("Initialization", lowerBound, upperBound));
            _bounds.Add(new AccumulatorBounds("Birth", birthLower, birthUpper));
            _minimum                        = minimum;
            _useMinimum                     = useMinimum;
            _maximum                        = maximum;
            _useMaximum                     = useMaximum;
        }

        /// <summary>
        /// Defaults: initialization and birth bounds of 0 to 1, minimum and maximum switched off
        /// with their values at -1. The body sets name and description again, the same values the
        /// chained constructor already set.
        /// </summary>
        public                              AccumulatorInfo(Accumulators parent, string name)
            : this(parent, name, 0F, 1F, 0F, 1F, false, -1F, false, -1F)
        {
            _name                           = name;
            _description                    = "";
        }

        /// <summary>
        /// Starts from the same defaults as the name-only constructor and then lets the XML
        /// overwrite them. Any value the node does not supply keeps its default; birth bounds, for
        /// example, stay 0 to 1 when the node lists traits.
        /// </summary>
        public                              AccumulatorInfo(Accumulators parent, XmlNode node)
            : this(parent, "", 0F, 1F, 0F, 1F, false, -1F, false, -1F)
        {
            XMLInitialization(node);
        }

        //implement ICloneable
        public                              object Clone()
        {
            // `MemberwiseClone` copies the scalars and shares `_parent`, name and description. The
            // two lists are then rebuilt, and each bounds entry is cloned, so editing the copy's
            // traits or bounds leaves the original unchanged.
            AccumulatorInfo                 copy = (AccumulatorInfo)this.MemberwiseClone();
            copy._traits                    = new List<string>(this.Traits);
            copy._bounds                    = new List<AccumulatorBounds>(_bounds.Count);
            foreach (AccumulatorBounds bounds in _bounds)
                copy._bounds.Add((AccumulatorBounds)bounds.Clone());
            return copy;
        }

        public                              void ClearTraitCombinationsBounds()
        {
            // Drops everything after the initialization and birth slots. With 5 entries,
            // `RemoveRange(2, 3)` leaves slots 0 and 1.
            if (_bounds.Count > 2)
                _bounds.RemoveRange(2, _bounds.Count - 2);                                          //trait combination bounds always follow init and birth bounds
        }

        //for trait change
        public                              void SetTraitsAndTraitCombinationBounds(List<string> newTraits)
        {
            // Clearing comes first, so even when there is no parent population the old combination
            // bounds are gone, while `_traits` keeps its previous contents.
            ClearTraitCombinationsBounds();

            if (_parent == null || _parent.Population == null)                    //no trait combination, no trait combination bounds to set
                return;

            // The combinations are worked out from the reordered list, so the new entries follow
            // canonical population order. Each new entry starts at 0 to 0 and is named after its
            // combination.
            _traits                         = _parent.Population.TraitsData.GetCanonicalTraitsOrder(newTraits);       //re-order traits to match canonical population order
            List<String> traitCombinations  = _parent.Population.TraitsData.GetTraitCombinations(_traits);
            foreach (String combo in traitCombinations)                                                     //trait combinations are canonically ordered
                _bounds.Add(new AccumulatorBounds(combo, 0F, 0F));
        }

        public                              void ForceTraitCombinationNamesUpdate()
        {
            // Needs a parent with a population. It renames entries in place and never adds or
            // removes any.
            List<String> traitCombinations  = _parent.Population.TraitsData.GetTraitCombinations(_traits);
            // Renames only as many entries as exist on both sides. For example, 4 combinations and
            // 5 bounds entries (3 combination slots) renames slots 2 to 4 and ignores the fourth
            // combination.
            int comboCount                  = Math.Min(traitCombinations.Count, this._bounds.Count - 2);
            for (int b = 0; b < comboCount; b++)                                                     //trait combinations are canonically ordered
                this._bounds[b + 2].Name    = traitCombinations[b];
        }

        public                              void XMLInitialization(XmlNode node)
        {
            // Throws `HexSimException` with the helper's text when the node is not an
            // `accumulator` element.
            MethodResult mr                 = XMLutil.ConfirmNodeName(node, "accumulator");
            if (!mr)
                throw new HexSimException(mr.Text);

            Name                            = XMLutil.GetAttributeAsString(node, "name");
            LowerBound                      = XMLutil.GetAttributeAsFloat(node, "lowerBound");
            UpperBound                      = XMLutil.GetAttributeAsFloat(node, "upperBound");

            XmlNodeList traitNodes          = node.SelectNodes("trait");                            //trait combination bounds are imported from "traits" list
            // With traits present, the trait names are appended to `_traits` as written, with no
            // reordering. The birth attributes are not read.
            if (traitNodes.Count > 0)                                                               //traits are used...ignore un-combined birth bounds
            {
                foreach (XmlNode traitNode in traitNodes)                                           //get trait list, in canonical order
                    _traits.Add(traitNode.InnerText);
                float[] lowerBounds         = ParseString.ToFloatArray(XMLutil.GetString(node, "lowerBounds"));    //get trait bounds, in canonical order
                float[] upperBounds         = ParseString.ToFloatArray(XMLutil.GetString(node, "upperBounds"));    //get trait bounds, in canonical order
                // Builds one entry per index up to the shorter array. For example, 4 lower values
                // and 3 upper values give 3 entries. The entries get empty names;
                // `ForceTraitCombinationNamesUpdate` can fill them in later.
                for (int traitCombo = Math.Min(lowerBounds.Length, upperBounds.Length), t = 0; t < traitCombo; t++) //add bounds but don't overwrite traits list
                    _bounds.Add(new AccumulatorBounds("", lowerBounds[t], upperBounds[t]));
            }
            else                                                                                    //assume no trait combination bounds to import
            {
                BirthLower                  = XMLutil.GetAttributeAsFloat(node,  "birthLower");
                BirthUpper                  = XMLutil.GetAttributeAsFloat(node,  "birthUpper");
            }

            // Each limit is switched on only by the presence of its attribute. When the attribute
            // is absent, the stored value is kept but switched off.
            UseMinimum                      = false;
            if (node.Attributes["min"] != null)
            {
                Minimum                     = XMLutil.GetAttributeAsFloat(node, "min");
                UseMinimum                  = true;
            }

            UseMaximum                      = false;
            if (node.Attributes["max"] != null)
            {
                Maximum                     = XMLutil.GetAttributeAsFloat(node, "max");
                UseMaximum                  = true;
            }

            // Reads the optional description child element. When it is missing, the description
            // keeps its current value.
            if (node["description"] != null)
                this._description           = node["description"].InnerText;
        }

        /// <summary>
        /// Writes the same shape that `XMLInitialization` reads. Birth attributes appear only when
        /// there are no traits, and min and max appear only when enabled, so they reload as
        /// switched on.
        /// </summary>
        public                              void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("accumulator");

            xmlw.WriteAttributeString("name",       Name);
            xmlw.WriteAttributeString("lowerBound", XMLutil.MakeString(LowerBound));
            xmlw.WriteAttributeString("upperBound", XMLutil.MakeString(UpperBound));
            if (_traits.Count == 0)
            {
                xmlw.WriteAttributeString("birthLower", XMLutil.MakeString(BirthLower));
                xmlw.WriteAttributeString("birthUpper", XMLutil.MakeString(BirthUpper));
            }
            if (UseMinimum)
                xmlw.WriteAttributeString("min",        XMLutil.MakeString(Minimum));
            if (UseMaximum)
                xmlw.WriteAttributeString("max",        XMLutil.MakeString(Maximum));

            foreach (String trait in _traits)
                xmlw.WriteElementString("trait", trait);

            // output trait combination bounds as well, even if redundant with birth bounds
            if (_traits.Count > 0 && _bounds.Count > 2)                                     //write space-separated values
            {
                StringBuilder lowers        = new StringBuilder();
                StringBuilder uppers        = new StringBuilder();
                // Walks only the combination slots from index 2. For example, lowers 0 and 1.5
                // give "0 1.5 " before `Trim` removes the trailing space.
                for (int traitCombination = 2; traitCombination < _bounds.Count; traitCombination++)
                {
                    lowers.AppendFormat("{0} ", XMLutil.MakeString(_bounds[traitCombination].Lower));
                    uppers.AppendFormat("{0} ", XMLutil.MakeString(_bounds[traitCombination].Upper));
                }
                xmlw.WriteElementString("lowerBounds", lowers.ToString().Trim());
                xmlw.WriteElementString("upperBounds", uppers.ToString().Trim());
            }

            // Always written, even when empty, so a reload sets the description from this element.
            xmlw.WriteElementString("description", this._description);                                                 //even optional nodes should be written, if not null

            xmlw.WriteEndElement();
        }

        enum RelativeTo { Upper, Lower };                                                           //use to distinguish between lower and upper bounds

        //*****************
        // Validation methods
        //*****************

        public MethodResult                 ValidAsMateAccumulator()
        {
            MethodResult                    r = new MethodResult(true);
            // A mate accumulator needs zero initialization and birth bounds and no combination
            // entries. An accumulator built with the default 0 to 1 bounds fails until they are
            // zeroed.
            bool                            valid = this.LowerBound == 0F && this.UpperBound == 0F;
            valid                          &= BirthLower == 0F && BirthUpper == 0F;
            valid                          &= this._bounds.Count < 3;                   //index 0 and 1 are initialization and birth bounds; index>1 are trait combinations (if any) and always come after init and birth
            if (!valid)
                r.SetStatus(MethodResult.FailLevel.Error, String.Format("Accumulator \"{0}\" is not valid for use as a mate accumulator.", Name));
            return r;
        }

        public                              void CallDependencyChanged(DependencyChangedEventArgs args)
        {
            // no dependencies relative to Accumulators
        }

        /// <summary>
        /// Succeeds for 0 to Count-1. Other indexes fail with a message naming the index.
        /// </summary>
        public                              MethodResult ValidBoundsIndex(int index)                { return new MethodResult(index >= 0 && index < this._bounds.Count, "", String.Format("No bounds value available at specified index {0}.", index)); }
        public                              MethodResult ValidLowerBounds(int index)
        {
            // Checks in order: index, then the entry's own lower check, then the enabled minimum
            // and maximum. The limit checks run only when the entry's own check passes, and their
            // results are combined with `AND`.
            MethodResult r = this.ValidBoundsIndex(index);
            if (r)
            {
                r = _bounds[index].ValidLower();
                if (r)
                {
                    r.AND(this.ValidRelativeToMinimum(this._bounds[index].Lower, "Lower bounds"));
                    r.AND(this.ValidRelativeToMaximum(this._bounds[index].Lower, "Lower bounds"));
                }
            }
            return r;
        }
        public                              MethodResult ValidUpperBounds(int index)
        {
            // Same sequence as `ValidLowerBounds`, applied to the upper value.
            MethodResult r = this.ValidBoundsIndex(index);
            if (r)
            {
                r = _bounds[index].ValidUpper();
                if (r)
                {
                    r.AND(this.ValidRelativeToMinimum(this._bounds[index].Upper, "Upper bounds"));
                    r.AND(this.ValidRelativeToMaximum(this._bounds[index].Upper, "Upper bounds"));
                }
            }
            return r;
        }
        public                              MethodResult ValidBounds(int index)
        {
            // Combines the lower and upper checks with the entry's own lower-versus-upper check,
            // once the index is known to be in range.
            MethodResult r                  = this.ValidBoundsIndex(index);
            if (r)
            {
                r.AND(this.ValidLowerBounds(index));
                r.AND(this.ValidUpperBounds(index));
                r.AND(this._bounds[index].ValidRelativeBounds());
            }
            return r;
        }
        // bounds from base class : these validation conditions involve traits stored in *Accumulator
        public                              MethodResult ValidParentTraits()
        {
            // Requires a parent with a population. It adds one failure message for each trait name
            // the population trait data does not contain, so two unknown traits give two messages.
            MethodResult                    r = new MethodResult(true);
            foreach(String traitName in Traits)
                if (!_parent.Population.TraitsData.Contains(traitName))
                    r.AND(new MethodResult(false, String.Format("Trait {0} not in population traits.", traitName)));
            return r;
        }
        public                              MethodResult ValidForSimulation()
        {
            // Every bounds entry is checked, and only the count of failures is reported. For
            // example, 2 failing out of 5 gives "2 of 5 accumulator bounds are invalid."
            MethodResult                    r = new MethodResult(true);
            int                             invalidBounds = 0;
            for (int i = 0; i < this._bounds.Count; i++)
                if (!this.ValidBounds(i))
                    invalidBounds++;
            if (invalidBounds > 0)
            {
                String msg                  = String.Format("{0} of {1} accumulator bounds are invalid.", invalidBounds, _bounds.Count);
                r.AND(new MethodResult(false, msg));
            }
            // The accumulator-name prefix is added before the trait check runs, so trait failures
            // are appended after the prefixed text rather than under it.
            if (!r)
                r.Text = String.Format("Accumulator \"{0}\" errors:\n{1}", _name, r.Text);
            r.AND(this.ValidParentTraits());
            return r;
        }
        //accumulator specific
        public                              MethodResult ValidMaximum()                             { MethodResult r = new MethodResult(true); if (UseMaximum && UseMinimum && Maximum < Minimum) r.SetStatus(MethodResult.FailLevel.Error, "Maximum is less than Minimum."); return r; }
        /// <summary>
        /// `ValidMaximum` and `ValidMinimum` test the same condition from opposite sides. Each
        /// fails only when both limits are enabled. For example, min 5 and max 3 fail, while min 5
        /// with max switched off passes.
        /// </summary>
        public                              MethodResult ValidMinimum()                             { MethodResult r = new MethodResult(true); if (UseMinimum && UseMaximum && Minimum > Maximum) r.SetStatus(MethodResult.FailLevel.Error, "Minimum is greater than Maximum."); return r; }
        private                             MethodResult ValidRelativeToMinimum(float boundsValue, string msgPrefix)
        {
            MethodResult                    r = new MethodResult(true);
            // A null or empty prefix falls back to "Value "; "Lower bounds" gives "Lower bounds
            // value is less than Minimum."
            String str                      = (msgPrefix ?? "") == "" ? "Value " : String.Format("{0} value ", msgPrefix);
            if (UseMinimum && boundsValue < Minimum)
                r.SetStatus(MethodResult.FailLevel.Error, String.Format("{0}{1}", str, "is less than Minimum."));
            return r;
        }
        private                             MethodResult ValidRelativeToMaximum(float boundsValue, string msgPrefix)
        {
            MethodResult                    r = new MethodResult(true);
            String str                      = (msgPrefix ?? "") == "" ? "Value " : String.Format("{0} value ", msgPrefix);
            // Applied only when the maximum is enabled. A value equal to the maximum passes.
            if (UseMaximum && boundsValue > Maximum)
                r.SetStatus(MethodResult.FailLevel.Error, String.Format("{0}{1}", str, "is greater than Maximum."));
            return r;
        }
    }
    #endregion AccumulatorInfo
}
