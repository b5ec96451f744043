/*
 * Holds the settings of one affinity: its name, subtype, site count, minimum site value, selection
 * strategy and two flags. The Description attributes on the enum members give display text for
 * each choice. A new instance gets defaults for its subtype, while an instance loaded from XML
 * takes its values from the node and infers a missing subtype from older fields. The
 * ValidForSimulation method runs every check, and checks on sites, value and strategy are skipped
 * for the group and natal subtypes.
 */
using System;
using System.Text;
using System.Xml;
using System.ComponentModel;


namespace HexSimDomain
{
    /// <summary>
    /// Affinity
    /// </summary>
    public class AffinityInfo : ICloneable
    {
        /// <summary>
        /// unspecified is 0, the default value, and ValidSubType rejects it for simulation.
        /// </summary>
        public enum AffinitySubType
        {
            [Description(">>> Unspecified <<<")]
            unspecified = 0,
            [Description("Natal")]
            natal, // natal-like
            [Description("Reproduction")]
            reproduction, // reproducing-like
            [Description("Resource")]
            resource,
            [Description("Spatial")]
            spatial,
            [Description("Group Movement")]
            group,
        } // AffinitySubType

        public enum SiteSelectionStrategy
        {
            [Description(">>> Unspecified <<<")]
            unspecified = 0,
            [Description("Select Best Hexagon")]
            best,
            [Description("Select Closest Hexagon")]
            closest,
            [Description("Select Random Hexagon")]
            random
        } // SiteSelectionStrategy



        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Unsigned, so the value cannot be negative, and the greater-than-zero check in
        /// ValidMaximumSites only rejects 0. It is stored in XML as "maximumSize".
        /// </summary>
        private uint _maximumSites;
        public uint MaximumSites
        {
            get { return _maximumSites; }
            set { _maximumSites = value; }
        }
        /// <summary>
        /// Stored in XML as "threshold".
        /// </summary>
        private float _minSiteValue;
        public float MinSiteValue
        {
            get { return _minSiteValue; }
            set { _minSiteValue = value; }
        }
        private SiteSelectionStrategy _strategy;
        public SiteSelectionStrategy Strategy
        {
            get { return _strategy; }
            set { _strategy = value; }
        }
        private bool _heritable;
        public bool Heritable
        {
            get { return _heritable; }
            set { _heritable = value; }
        }
        private bool _replaceOnEqual;
        public bool ReplaceOnEqual
        {
            get { return _replaceOnEqual; }
            set { _replaceOnEqual = value; }
        }
        /// <summary>
        /// Read-only; only the constructors and XMLInitialization set it.
        /// </summary>
        private AffinitySubType _subType;
        public AffinitySubType SubType
        {
            get { return _subType;}
        }

        /// <summary>
        /// Defaults come from InitializeToSubType; Heritable and ReplaceOnEqual start false.
        /// </summary>
        public AffinityInfo(string name, AffinitySubType subType) 
        {
            _name = name;
            _subType = subType;
            InitializeToSubType(_subType);
        }

        public AffinityInfo(string name)
            : this(name, AffinitySubType.unspecified)
        { }

        /// <summary>
        /// Every value comes from the node; InitializeToSubType is not called here.
        /// </summary>
        public AffinityInfo(XmlNode node)
        {
            XMLInitialization(node);
        }

        /// <summary>
        /// Clone this instance of AffinityInfo.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Each field is a string, number, bool or enum, so setting a field on the clone leaves
            // the original unchanged.
            AffinityInfo clone = (AffinityInfo)this.MemberwiseClone(); 
            return clone;
        }	// Clone()

        public void XMLInitialization(XmlNode node)
        {
            /* subType not present in older config file versions*/
            _subType = AffinityInfo.AffinitySubType.unspecified;
            // The indexer returns the first child element with this name, or null when there is
            // none.
            if (node["subType"] != null) 
            {
                _subType = (AffinityInfo.AffinitySubType)XMLutil.GetEnum(node, "subType", typeof(AffinityInfo.AffinitySubType));
            }

            _name = XMLutil.GetString(node, "name");
            _maximumSites = XMLutil.GetUInt32(node, "maximumSize");
            _strategy = (AffinityInfo.SiteSelectionStrategy)XMLutil.GetEnum(node, "strategy", typeof(AffinityInfo.SiteSelectionStrategy));
            _minSiteValue = XMLutil.GetFloat(node, "threshold");
            // Optional elements default to false when absent, which matches XMLOutput writing them
            // only when true.
            _heritable = false;
            if (node["heritable"] != null) 
            {
                _heritable = XMLutil.GetBool(node, "heritable");
            }

            _replaceOnEqual = false; 
            if (node["replaceOnEqual"] != null) 
            {
                 _replaceOnEqual = XMLutil.GetBool(node, "replaceOnEqual");
            }

            // older config files reference this variable as "group".
            // "group" was the default affinity group.
            bool isGroup = false;
            if (node["group"] != null)
            {
                isGroup = XMLutil.GetBool(node, "group");
            }

            // The selection range of an affinity sets the subtype as follows.
            if (_subType == AffinityInfo.AffinitySubType.unspecified)
            {
                // If it is an older version of the config file.
                if (_maximumSites == 1 && _minSiteValue == 0
                    && _strategy == AffinityInfo.SiteSelectionStrategy.unspecified
                    && !isGroup)
                {
                    // Example: maximumSize 1, threshold 0, strategy unspecified and no group flag
                    // is read as natal. These are the same values InitializeToSubType gives a
                    // natal affinity.
                    _subType = AffinityInfo.AffinitySubType.natal;
                }
                else if (isGroup)
                {
                    // A group flag forces one site whatever maximumSize held. Any other pattern
                    // leaves the subtype unspecified, which ValidSubType later rejects.
                    _maximumSites = 1;
                    _subType = AffinityInfo.AffinitySubType.group;
                }
            }
        }
        /// <summary>
        /// The subtype is always written, so on reload XMLInitialization reads it directly and
        /// skips the inference from legacy fields.
        /// </summary>
        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("affinity");
            xmlw.WriteElementString("subType", _subType.ToString());
            xmlw.WriteElementString("name", _name);
            xmlw.WriteElementString("maximumSize", _maximumSites.ToString());
            xmlw.WriteElementString("strategy", _strategy.ToString());
            xmlw.WriteElementString("threshold", XMLutil.MakeString(_minSiteValue));
            if (_heritable)
            {
                xmlw.WriteElementString("heritable", XMLutil.MakeString(_heritable));
            }
            if (_replaceOnEqual)
            {
                xmlw.WriteElementString("replaceOnEqual", XMLutil.MakeString(_replaceOnEqual));
            }

            //  The group flag is written for older config file versions.
            bool isGroup = _subType == AffinityInfo.AffinitySubType.group ;
            // On reload this flag matters only when the subtype comes back unspecified.
            xmlw.WriteElementString("group", XMLutil.MakeString(isGroup));
            xmlw.WriteEndElement();
        }

        /// <summary>
        /// Naming rules are delegated to Affinities.IsValidNameText.
        /// </summary>
        public MethodResult ValidName()
        {
            return Affinities.IsValidNameText(_name);
        }

        public MethodResult ValidSubType()
        {
            MethodResult result = new MethodResult(true);
            if (_subType == AffinityInfo.AffinitySubType.unspecified) 
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    "Affinity Type cannot be unspecified for simulation.");
            }
            return result;
        }

        /// <summary>
        /// Group and natal affinities pass without checks. For other subtypes only a count of 0
        /// fails.
        /// </summary>
        public MethodResult ValidMaximumSites()
        {
            MethodResult result = new MethodResult(true);
            if (_subType == AffinitySubType.group ||
                _subType == AffinitySubType.natal)
            {
                return result;
            }
            if (_maximumSites <= 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    "Maximum Number of Affinity Sites must be greater than zero.");
            }
            return result;
        }

        /// <summary>
        /// Group and natal pass without checks. A negative value is an error, and a reproduction
        /// value must also be a whole number: 2.0 passes and 2.5 fails. Both failures can be
        /// reported together.
        /// </summary>
        public MethodResult ValidMinSiteValue()
        {
            MethodResult result = new MethodResult(true);
            if (_subType == AffinitySubType.group ||
                _subType == AffinitySubType.natal)
            {
                return result;
            }
            if (_minSiteValue < 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    "Minimum Affinity Site Value cannot be a negative amount.");
            }
            if (_subType == AffinitySubType.reproduction)
            {
                double mod = _minSiteValue;
                // The float is widened to double and compared with its floor; -3 passes this test
                // but has already failed the negative check.
                bool isInt = ( mod == Math.Floor(mod) );
                if ( !isInt )
                {
                    string msg = "Reproduction Minimum Affinity Site value is not an integer.";
                    result.AND(new MethodResult(false, msg));
                }
            }
            return result;
        }

        public MethodResult ValidStrategy()
        {
            MethodResult result = new MethodResult(true);
            if (_subType == AffinitySubType.group ||
                _subType == AffinitySubType.natal)
            {
                return result;
            }
            // A strategy is required only when more than one site can be chosen: 3 sites with an
            // unspecified strategy fails, 1 site passes.
            if (_maximumSites > 1 && _strategy == AffinityInfo.SiteSelectionStrategy.unspecified)
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    "Affinities with more than one site must specify a strategy.");
            }
            return result;
        }

        /// <summary>
        /// Runs every check even after one fails, and merges the results with AND.
        /// </summary>
        public MethodResult ValidForSimulation()
        {
            MethodResult result = ValidSubType();
            result.AND( ValidName() );
            result.AND( ValidMaximumSites() );
            result.AND( ValidMinSiteValue() );
            result.AND( ValidStrategy() );
            return  result;
        }

        /// <summary>
        /// All subtypes start at one site with a minimum value of 0. Natal gets an unspecified
        /// strategy; every other subtype, including unspecified, gets random.
        /// </summary>
        private void InitializeToSubType(AffinitySubType subType)
        {
            _maximumSites = 1;
            _minSiteValue = 0;
            if (subType == AffinitySubType.group)
            {
                _strategy = AffinityInfo.SiteSelectionStrategy.random;
                return;
            }
            if (subType == AffinitySubType.natal)
            {
                _strategy = AffinityInfo.SiteSelectionStrategy.unspecified;
                return;
            }
            _strategy = AffinityInfo.SiteSelectionStrategy.random;

        }


    }

}
