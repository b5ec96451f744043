/*
 * Defines the shared base for a named trait whose values are held in insertion order and keyed by
 * value name, plus one concrete kind, AccumulatedTraitInfo, whose values each carry a threshold
 * and which names an accumulator. The base class handles name checks, default value creation,
 * lookup by id, copying, comparison with another instance and the validation chain for simulation.
 * Each subclass supplies cloning, XML reading and writing, and its own parameter checks.
 * Validation runs population, then name, then subclass checks, and stops at the first failing
 * stage. AccumulatedTraitInfo overrides Add, Remove and RemoveAt so that the first value's
 * threshold is set to negative infinity after each of those changes.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;

namespace HexSimDomain
{
    //-------------------------------------------------------------
    public abstract class TraitInfo : OrderedDictionary, ICloneable, INamedComponent, ISignalChange
    //-------------------------------------------------------------
    {
        //-------------------------------
        // Class (static) private data
        //-------------------------------
        private static uint _traitValueIndex;

        //-------------------------------
        // Instance private data
        //-------------------------------
        protected string _name;
        /// <summary>
        /// Free text that is not tied to any one value; the copy constructor below resets it to
        /// empty, so a subclass that wants it copied must do so itself.
        /// </summary>
        protected string _description;

        //-------------------------------
        // Properties
        //-------------------------------
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string QualifiedName
        {
            // Combines the Description attribute of the runtime subclass with the instance name,
            // e.g. an AccumulatedTraitInfo named Size gives "Accumulated ( Size )".
            get { return String.Format("{0} ( {1} )", AttributeUtils.GetDescription(GetType()), Name); }
        }
        public string[] TraitValueNames
        {
            get
            {
                // Builds a fresh array on each call, in the dictionary's insertion order, so
                // changing the returned array does not affect the stored keys.
                List<string> nameList = new List<string>();
                foreach (string key in this.Keys)
                {
                    nameList.Add(key);
                }
                return nameList.ToArray();
            }
        }

        [GlobalData(GlobalDataType.Description)]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        //-------------------------------
        // Constructors
        //-------------------------------
        protected TraitInfo(string name)
        {
            // Starts with no values; callers add them afterwards through Add or AddNewTraitValue.
            _name = name;
            _description = "";
        }
        protected TraitInfo(TraitInfo srcInfo)
        {
            // Each source value is cloned before it is added, so the copy and the source never
            // share value objects and editing one leaves the other unchanged.
            _name = srcInfo._name;
            _description = "";
            this.Clear();
            foreach (ITraitValue srcValue in srcInfo.Values)
            {
                // Add is virtual, so a subclass override such as the threshold reset in
                // AccumulatedTraitInfo runs here, even though the subclass constructor body has
                // not started yet.
                this.Add(srcValue.Name, (ITraitValue)srcValue.Clone());
            }
        }
        protected TraitInfo(XmlNode node)
        {
            // The abstract call dispatches to the subclass override before the subclass
            // constructor body runs, so that override must not depend on anything the subclass
            // constructor sets up.
            XMLInitialization(node);
        }

        //-------------------------------
        // Class methods
        //-------------------------------
        public static uint GetNextTraitValueIndex()
        {
            // Post-increment: the first call returns 0, the next returns 1, and so on. The counter
            // is static, so all instances of all subclasses draw from one sequence.
            return _traitValueIndex++;
        }

        //-------------------------------
        public static List<Type> GetTraitInfoSubTypes()
        {
            // Collects every type in the named module that derives from TraitInfo at any depth;
            // TraitInfo itself is not its own subclass and so is never included.
            List<Type> availableTraitInfoTypes = new List<Type>();
            System.Reflection.Assembly.GetExecutingAssembly().GetModules();
            Module module = System.Reflection.Assembly.GetExecutingAssembly().GetModule("HexSim nongui.dll");
            foreach (Type type in module.GetTypes())
            {
                if (type.IsSubclassOf(typeof(TraitInfo)))
                {
                    availableTraitInfoTypes.Add(type);
                }
            }
            // Drops any found type that is the direct base of another found type, so only the most
            // derived types remain. For C deriving from B and B from A, B goes because of C and A
            // goes because of B, which leaves C.
            List<Type> baseTypesToRemove = new List<Type>();
            foreach (Type type in availableTraitInfoTypes)
            {
                if (!baseTypesToRemove.Contains(type.BaseType))
                    if (availableTraitInfoTypes.Contains(type.BaseType))
                        baseTypesToRemove.Add(type.BaseType);
            }
            foreach (Type type in baseTypesToRemove)
            {
                availableTraitInfoTypes.Remove(type);
            }
            return availableTraitInfoTypes;
        }

        //-------------------------------
        public enum TraitValueDifference
        {
            /// <summary>
            /// none means the two infos match completely, refresh means the same values with the
            /// same ids but different parameters, and changed means the set or order of values
            /// differs.
            /// </summary>
            none,
            refresh,
            changed
        }
        public TraitValueDifference GetTraitValueDifference(TraitInfo info)
        {
            // Any difference in runtime type or value count counts as a structural change, so the
            // per-value loop below can index both collections safely.
            if (info == null || this.GetType() != info.GetType() || this.Count != info.Count)
                return TraitValueDifference.changed;
            bool parametersDiffer = false;
            for (int i = 0; i < this.Count; i++)
            {
                // Values are compared by position, so the same values in a different order differ
                // by ID and give changed rather than refresh.
                ITraitValue thisValue = (ITraitValue)this[i];
                ITraitValue thatValue = (ITraitValue)info[i];
                if (thisValue.ID != thatValue.ID)
                    return TraitValueDifference.changed;
                // A parameter difference does not end the loop, because a later ID mismatch still
                // has to be able to raise the result to changed.
                if (!thisValue.IsDeeplyEqual(thatValue, true))
                    parametersDiffer = true;
            }
            if (parametersDiffer == false)
                return TraitValueDifference.none;
            else
                return TraitValueDifference.refresh;
        }

        //-------------------------------
        // Clone -- OVERRIDE THIS
        //-------------------------------
        public abstract object Clone();

        //-------------------
        // XMLInitialization -- OVERRIDE THIS
        //-------------------
        public abstract void XMLInitialization(XmlNode node);

        //-------------------
        // XMLOutput -- OVERRIDE THIS
        //-------------------
        public abstract void XMLOutput(XmlTextWriter xmlw);

        //----------------------------
        // IsValidNewName
        //----------------------------
        public MethodResult IsValidNewName(string newName)
        {
            // The checks run in order (non-empty, unused as a key, no forbidden XML characters)
            // and return at the first failure, so the message always names a single problem.
            MethodResult result = new MethodResult(newName != null && newName != "");
            if (!result)
            {
                result.Text = "No name specified.";
                return result;
            }
            // Contains on the OrderedDictionary tests keys, which are the value names, so this
            // rejects a name that is already in use.
            result.Status = !this.Contains(newName);
            if (!result)
            {
                result.Text = string.Format("The specified name \"{0}\" is already in use.\n"
                + "Please provide a unique name.", newName);
                return result;
            }
            int index = newName.IndexOfAny(XMLutil.FORBIDDEN_XML_CHARS);
            result.Status = (index < 0);
            if (!result)
            {
                result.Text = string.Format("The specified name \"{0}\" contains one or more invalid characters.\n"
                + "Please provide a name without any of the following:  {1}", newName, XMLutil.ForbiddenXmlAsString());
                return result;
            }
            return result;
        }

        //----------------------------
        // AddNewTraitValue
        //----------------------------
        public ITraitValue AddNewTraitValue()          // Convenience method -- automatically creates a default name
        {                                              //                       assuming one is available.
            // Returns the newly stored value, or null when the generated name fails
            // IsValidNewName, for example because it holds a forbidden character.
            string newTraitName = GetDefaultNewName();
            if (AddNewTraitValue(newTraitName))
                return this[newTraitName] as ITraitValue;
            return null;
        }
        public MethodResult AddNewTraitValue(string newName)
        {
            MethodResult result = IsValidNewName(newName);
            if (result)
            {
                // The first test that matches chooses the value type, so the order of these checks
                // decides the result for any info that passes more than one of them.
                if (this is AccumulatedTraitInfo || this is GeneticTraitInfo2)
                {
                    // The first value gets negative infinity and every later value gets 0, so a
                    // new value never lands below the existing lowest one.
                    float value = (Count > 0) ? 0f : float.NegativeInfinity;
                    AccumulatedTraitValue traitValue = new AccumulatedTraitValue(newName, value);
                    this.Add(traitValue.Name, traitValue);
                }
                else if (this is GeneticTraitInfo)
                {
                    GeneticTraitValue traitValue = new GeneticTraitValue(newName);
                    this.Add(traitValue.Name, traitValue);
                }
                else
                {
                    // Any other info kind gets a probabilistic value with both numeric arguments
                    // set to zero.
                    ProbabilisticTraitValue traitValue = new ProbabilisticTraitValue(newName, 0, 0);
                    this.Add(traitValue.Name, traitValue);
                }
            }
            return result;
        }
        public string GetDefaultNewName()
        {
            // Tries NewTraitValue_1, NewTraitValue_2 and so on until a free key is found; with _1
            // and _2 already taken it returns NewTraitValue_3.
            int number = 1;
            string name = "NewTraitValue";
            string test = String.Format("{0}_{1}", name, number);
            while (this.Contains(test))
            {
                test = String.Format("{0}_{1}", name, ++number);
                if (number >= Int32.MaxValue)
                    throw new HexSimException("Could not create a default name for new Trait");
            }
            return test;
        }

        //----------------------------
        // Add
        //----------------------------
        public virtual void Add(object key, object value)
        {
            // These three methods are virtual hooks so that subclasses can keep rules about value
            // order after each insert or removal.
            base.Add(key, value);
        }

        //----------------------------
        // Remove
        //----------------------------
        public virtual void Remove(object key)
        {
            base.Remove(key);
        }

        //----------------------------
        // RemoveAt
        //----------------------------
        public virtual void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        //----------------------------
        // GetValueById
        //----------------------------
        public ITraitValue GetValueById(uint id)
        {
            // Linear search in insertion order that returns the first value whose ID matches, or
            // null when none does.
            foreach (ITraitValue value in this.Values)
            {
                if (value.ID == id)
                    return value;
            }
            return null;
        }

        //----------------------------
        // RemoveById
        //----------------------------
        public void RemoveById(uint id)
        {
            // Removes through the virtual Remove by name, so subclass rules still apply; an
            // unknown id does nothing.
            ITraitValue value = GetValueById(id);
            if (value != null)
                this.Remove(value.Name);
        }

        //----------------------------
        // AsString, for debug purposes
        //----------------------------
        public string AsString()
        {
            // Debug text that includes the static value counter as well as every key and that
            // value's own AsString output.
            StringBuilder result = new StringBuilder();
            result.AppendFormat("TraitInfo: \"{0}\"", this._name);
            result.AppendFormat(" _traitValueIndex={0}", _traitValueIndex);
            result.AppendFormat(" type={0}", this.GetType());
            foreach (string key in this.Keys)
            {
                result.AppendFormat("\nkey=\"{0}\"", key);
                ITraitValue value = (ITraitValue)this[key];
                result.AppendFormat(" -> {0}", value.AsString());
            }
            return result.ToString();
        }

        //----------------------------
        public void RecoverIds(TraitInfo from)
        {
            // Each value in this info whose name also appears in from is replaced, in the same
            // slot, by from's object itself rather than a clone, so its ID and all parameters come
            // from from and both infos share that object. Values with no name match stay as they
            // are.
            for (int i = 0; i < this.Count; i++)
            {
                foreach (ITraitValue value in from.Values)
                {
                    if (value.Name == ((ITraitValue)this[i]).Name)
                    {
                        // base.RemoveAt is called directly and Insert is not overridden, so the
                        // subclass RemoveAt and Add rules, such as the threshold reset, do not run
                        // here.
                        base.RemoveAt(i);
                        Insert(i, value.Name, value);
                        break;
                    }
                }
            }
        }

        //----------------------------
        public void CallDependencyChanged(DependencyChangedEventArgs args)
        {
        }

        //----------------------------
        // ValidPopulation
        //----------------------------
        public MethodResult ValidPopulation(PopParameters pop)
        {
            // Starts as a pass and fails only when pop is null; ValidForSimulation relies on this
            // check to protect ValidName, which reads pop's members without a null check.
            MethodResult result = new MethodResult(true);
            if (pop == null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Population reference is null -- cannot validate.");
            }
            return result;
        }

        //----------------------------
        // ValidName
        //----------------------------
        public MethodResult ValidName(PopParameters pop)
        {
            // An empty name fails before pop is used; otherwise the trait must be listed by name
            // in the population's TraitsData.
            MethodResult result = new MethodResult(true);
            if (this.Name == "")
            {
                result.Status = false;
                result.Text = "No trait name specified.";
            }
            else if (!pop.TraitsData.Contains(this.Name))
            {
                result.Status = false;
                result.Text = string.Format("Trait \"{0}\" is not a member of Population \"{1}\"", this.Name, pop.Name);
            }
            return result;
        }

        //------------------------------------
        // ValidTraitValueCount
        //------------------------------------
        public MethodResult ValidTraitValueCount()
        {
            // Zero values and one value give different messages, and two or more values pass.
            MethodResult result = new MethodResult(true);
            if (Count <= 0)
                result.SetStatus(MethodResult.FailLevel.Error, "No Trait Values specified");
            else if (Count < 2)
                result.SetStatus(MethodResult.FailLevel.Error, "Must specify at least two Trait Values.");
            return result;
        }

        //------------------------------------
        // ValidForSimulation
        //------------------------------------
        public MethodResult ValidForSimulation(PopParameters pop)
        {
            // Each later stage runs only while the result still passes, so ValidName never sees a
            // null pop and the subclass checks never run for an unknown trait.
            MethodResult result = this.ValidPopulation(pop);
            if (result)
                result.AND(this.ValidName(pop));
            if (result)
                result.AND(this.ValidInfoSpecificParameters(pop));
            // On failure the combined text is prefixed with the trait name, so the messages from
            // all stages appear under one heading.
            if (!result)
                result.Text = string.Format("Trait \"{0}\" errors:\n{1}", this.Name, result.Text);
            return result;
        }

        //----------------------------
        // ValidInfoSpecificParameters -- SPECIALIZE THIS
        //----------------------------
        public abstract MethodResult ValidInfoSpecificParameters(PopParameters pop);


    }//end class TraitInfo

    //------------------------------------------------------
    /*********************************************************
      XSD for <accumulatedTrait>:

          <xs:element name="accumulatedTrait">
            <xs:complexType>
              <xs:sequence>
                <xs:element ref="value" maxOccurs="unbounded" />
              </xs:sequence>
              <xs:attribute name="name" type="xs:NCName" />
              <xs:attribute name="accumulator" type="xs:NCName" />
            </xs:complexType>
          </xs:element>
     
     *********************************************************/
    //------------------------------------------------------
    [System.ComponentModel.Description("Accumulated")]
    public class AccumulatedTraitInfo : TraitInfo
    {
        //------------------------------------------------------
        // Instance data
        //------------------------------------------------------
        private string _accumulatorName;

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------
        [GlobalData(GlobalDataType.Accumulator)]
        [System.ComponentModel.Description("Accumulator")]
        public string AccumulatorName
        {
            // Names an entry that ValidAccumulator looks up in the population's AccumulatorData;
            // an empty value fails validation.
            get { return _accumulatorName; }
            set { _accumulatorName = value; }
        }

        //------------------------------------------------------
        // Constructors
        //------------------------------------------------------
        public AccumulatedTraitInfo(string name)
            : base(name)
        {
            // Starts with an empty accumulator name, which ValidAccumulator reports as an error
            // until it is set.
            _accumulatorName = "";
        }
        public AccumulatedTraitInfo(AccumulatedTraitInfo srcInfo)
            : base(srcInfo)
        {
            // The base copy constructor clears the description, so it is copied again here; the
            // values have already been cloned by the base class.
            _accumulatorName = srcInfo.AccumulatorName;
            _description = srcInfo.Description;
        }
        /// <summary>
        /// All state, including the name, accumulator, values and description, comes from
        /// XMLInitialization, which the base constructor calls.
        /// </summary>
        public AccumulatedTraitInfo(XmlNode node)
            : base(node)
        {
        }

        //------------------------------------------------------
        public override object Clone()
        {
            // Deep copy through the copy constructor, so the clone's values are separate objects
            // from this instance's values.
            return new AccumulatedTraitInfo(this);
        }

        //----------------------------
        // Add is specialized so that the threshold of the lowest trait value will be negative infinity.
        //----------------------------
        public override void Add(object key, object value)
        {
            // Only the value added to an empty collection is changed; later values keep the
            // thresholds they arrive with, so XML loading and AddNewTraitValue both end up with
            // negative infinity at the bottom.
            if (this.Count < 1)
            {
                AccumulatedTraitValue traitValue = value as AccumulatedTraitValue;
                if (traitValue != null)
                {
                    traitValue.Threshold = Single.NegativeInfinity;
                }
            }
            base.Add(key, value);
        }

        //----------------------------
        // Remove is specialized so that the threshold of the lowest trait value will be negative infinity.
        //----------------------------
        public override void Remove(object key)
        {
            // Removal happens first so that whichever value is now first gets the reset. For
            // thresholds -inf, 2, 5, removing the first value leaves 2 in front, and it becomes
            // -inf.
            base.Remove(key);
            if (Count > 0)
            {
                AccumulatedTraitValue traitValue = (this[0] as AccumulatedTraitValue);
                if (traitValue != null)
                {
                    traitValue.Threshold = Single.NegativeInfinity;
                }
            }
        }

        //----------------------------
        // RemoveAt is specialized so that the threshold of the lowest trait value will be negative infinity.
        //----------------------------
        public override void RemoveAt(int index)
        {
            // Same reset as Remove, for removal by position; removing any value other than the
            // first rewrites the first value's already negative-infinite threshold with the same
            // value.
            base.RemoveAt(index);
            if (Count > 0)
            {
                AccumulatedTraitValue traitValue = (this[0] as AccumulatedTraitValue);
                if (traitValue != null)
                {
                    traitValue.Threshold = Single.NegativeInfinity;
                }
            }
        }

        //------------------------------------------------------
        // XMLInitialization
        //------------------------------------------------------
        public override void XMLInitialization(XmlNode node)
        {
            // A node with any other name aborts loading with an exception, leaving the object
            // partly built.
            MethodResult result = XMLutil.ConfirmNodeName(node, "accumulatedTrait");
            if (!result)
                throw new HexSimException(result.Text);
            // Name and accumulator are read as attribute strings to match the accumulatedTrait
            // schema shown above.
            this._name = XMLutil.GetAttributeAsString(node, "name");
            this._accumulatorName = XMLutil.GetAttributeAsString(node, "accumulator");
            // Clearing first means values from an earlier state never mix with the loaded ones,
            // and the next Add then treats the first loaded value as the lowest.
            this.Clear();
            XmlNodeList nodes = node.SelectNodes("value");
            foreach (XmlNode valueNode in nodes)
            {
                AccumulatedTraitValue traitValue = new AccumulatedTraitValue(valueNode);
                this.Add(traitValue.Name, traitValue);
            }
            // The description element is optional; when it is absent the field keeps whatever it
            // held before.
            if (node["description"] != null)
                this._description = node["description"].InnerText;
        }

        //------------------------------------------------------
        // XMLOutput
        //------------------------------------------------------
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            // Writes the values in insertion order, followed by a description element, which is
            // the layout XMLInitialization reads back.
            xmlw.WriteStartElement("accumulatedTrait");
            xmlw.WriteAttributeString("name", Name);
            xmlw.WriteAttributeString("accumulator", _accumulatorName);
            foreach (ITraitValue traitValue in this.Values)
            {
                traitValue.XMLOutput(xmlw);
            }
            xmlw.WriteElementString("description", _description);
            xmlw.WriteEndElement();
        }

        //------------------------------------
        // ValidAccumulator
        //------------------------------------
        public MethodResult ValidAccumulator(PopParameters pop)
        {
            // Fails on an empty name before looking up the population, and otherwise fails when
            // AccumulatorData has no entry with that name.
            MethodResult result = new MethodResult(true);
            if (this._accumulatorName == "")
                result.SetStatus(MethodResult.FailLevel.Error, "Accumulator cannot be left unspecified.");
            else if (!pop.AccumulatorData.Contains(_accumulatorName))
                result.SetStatus(MethodResult.FailLevel.Error, "Specified accumulator does not exist.");
            return result;
        }

        //------------------------------------
        // ValidThresholdValues
        //------------------------------------
        public MethodResult ValidThresholdValues()
        {
            // Makes one pass that records three kinds of fault and reports all of them together
            // instead of stopping at the first.
            MethodResult result = new MethodResult(true);
            Dictionary<float, ITraitValue> dictionary = new Dictionary<float, ITraitValue>();
            bool foundInvalidThreshold = false;
            bool foundThresholdsOutOfOrder = false;
            bool foundDuplicateThresholds = false;
            for (int index = 0; index < this.Count; index++)
            {
                AccumulatedTraitValue thisTraitValue = (AccumulatedTraitValue)this[index];
                if (!thisTraitValue.ValidThreshold())
                    foundInvalidThreshold = true;
                // The dictionary is keyed by threshold, so a second value with a threshold already
                // seen marks a duplicate; thresholds -inf, 3, 3 fail here.
                if (dictionary.ContainsKey(thisTraitValue.Threshold))
                    foundDuplicateThresholds = true;
                else
                    dictionary.Add(thisTraitValue.Threshold, thisTraitValue);
                // Only neighbouring pairs are compared, which is enough to catch any descending
                // step; thresholds -inf, 5, 2 fail because 5 > 2.
                int nextIndex = index + 1;
                if (nextIndex < this.Count)
                {
                    AccumulatedTraitValue nextTraitValue = (AccumulatedTraitValue)this[nextIndex];
                    if (thisTraitValue.Threshold > nextTraitValue.Threshold)
                        foundThresholdsOutOfOrder = true;
                }
            }
            // The message lines are joined with newlines in a fixed order (invalid, duplicate,
            // then order), and a separator is added only when an earlier line exists.
            result.Status = !foundInvalidThreshold && !foundThresholdsOutOfOrder && !foundDuplicateThresholds;
            if (foundInvalidThreshold)
                result.Text = "Some Threshold values are invalid.";
            if (foundDuplicateThresholds)
            {
                if (foundInvalidThreshold)
                    result.Text += "\n";
                result.Text += "Threshold values must be unique.";
            }
            if (foundThresholdsOutOfOrder)
            {
                if (foundInvalidThreshold || foundDuplicateThresholds)
                    result.Text += "\n";
                result.Text += "Threshold values must be in ascending order.";
            }
            return result;
        }

        //----------------------------
        public MethodResult ValidTraitValues()
        {
            // Both checks always run and their results are combined, so a count error and
            // threshold errors can be reported together.
            MethodResult result = ValidTraitValueCount();
            result.AND(ValidThresholdValues());
            return result;
        }

        //----------------------------
        // ValidInfoSpecificParameters for an AccumulatedTraitInfo
        //----------------------------
        public override MethodResult ValidInfoSpecificParameters(PopParameters pop)
        {
            // The accumulator check and the value checks both run, and their results are combined,
            // so ValidForSimulation reports every failure found in this stage at once.
            MethodResult result = this.ValidAccumulator(pop);
            result.AND(this.ValidTraitValues());
            return result;
        }

    }//end class AccumulatedTraitInfo


}// end namespace HexSimDomain
