using System;
using System.Collections.Generic;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Event that outputs a file containing detailed info
    /// about each indivdual.
    /// </summary>
    [ControlType("HexSimGUI.CensusCtrl")]
    [System.ComponentModel.Description("Census")]
    public class Census : HexSimEvent, System.ICloneable
    {
        private static string _xmlElementName = "censusEvent";

        public static string XmlElementName { get { return Census._xmlElementName; } }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        //“The census is based upon which TRAITS you have activated.”
        //"Census default to ALL traits""
        //"Census needs a default set of traits.
        private List<string> _traits;
        /// <summary>
        /// Moves the trait Renamed subscription from the old population to the new one so renames
        /// are tracked on only one source. A new non-null population clears the chosen traits,
        /// because names from the old population may not exist in it.
        /// </summary>
        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                // Assigning the same population does nothing, so the subscription is never
                // doubled.
                if (_pop != value)
                {
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                    }
                    base.Population = value;
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
                        if (_traits != null) _traits.Clear();
                    }
                }
            }
        }

        [System.ComponentModel.Description("Trait")]
        [GlobalData(GlobalDataType.Trait)]
        public List<string> Traits
        {
            get { return _traits; }
        }

        public Census(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            _traits = new List<string>();
        }

        /// Used only by construction process
        public Census()
            : this(string.Empty, null, null)
        {
        }

        #region ICloneable members
        /// <summary>
        /// Clones a Census.  This is a complete copy, but it should not be complete with regard to its place in the population, since the population is not also deep copied.  The population should be set after the deep copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // base.Clone copies the _traits reference, so a new list is needed to keep edits on
            // the clone apart from the original.
            Census ret = (Census)base.Clone();
            ret._traits = new List<string>(_traits);
            // The clone gets its own subscription, so renames update its list too.
            if (ret._pop != null) ret._pop.TraitsData.Renamed += new Traits.RenamedEventHandler(ret.TraitsData_Renamed);
            return ret;
        }
        #endregion
        #region IDependency members

        /// <summary>
        /// Registers a change based on a change of a related population.
        /// </summary>
        /// <param name="pop"></param>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            PopParameters pop = (PopParameters)sender;
            UpdateTraits(pop);
            OnDependencyChanged(new EventArgs());
        }


        /// <summary>
        /// Updates the traits that this census uses based on the list of all traits for the specified population.  This should be called any time after the TraitData list has been modified.
        /// </summary>
        /// <param name="pop"></param>
        public void UpdateTraits(PopParameters pop)
        {
            if (pop != null && _traits != null && _traits.Count > 0)
            {
                List<string> deleteThem = new List<string>();

                foreach (string s in _traits)
                {
                    // Rebuilds the full name list for every chosen trait.
                    List<string> allTraits = new List<string>(pop.TraitsData.TraitNames);
                    if (!allTraits.Contains(s))
                    {
                        deleteThem.Add(s);
                    }
                }
                foreach (string s in deleteThem)
                {
                    _traits.Remove(s);
                }
            }
        }

        public override void UnwireEvents()
        {
            if (_pop != null)
            {
                _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
            }
            base.UnwireEvents();
        }

        #endregion

        #region XML methods

        /// <summary>
        /// Traits are loaded only when a population is already set. When no trait elements exist,
        /// every trait of the population is chosen, and empty trait elements are skipped.
        /// </summary>
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);
            _traits.Clear();
            if (_pop != null)
            {
                XmlNodeList traits = node.SelectNodes("trait");
                if (traits.Count > 0)
                {
                    foreach (XmlNode trait in traits)
                    {
                        if (trait.InnerText != null && trait.InnerText != "")
                        {
                            _traits.Add(trait.InnerText);
                        }
                    }
                }
                else
                {//special case.  default to ALL traits.
                    _traits.AddRange(_pop.TraitsData.TraitNames);
                }
            }
            // A loaded census is never left permanent.
            if (Permanent)
            {
                Permanent = false;
            }
        }
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            // Write trait params out to file
            if (_pop != null && _traits.Count > 0)
            {
                foreach (string trait in _traits)
                {
                    xmlw.WriteElementString("trait", trait);
                }
            }
            // Closes the elements that base.XMLOutput left open, so these must come after the
            // trait elements.
            xmlw.WriteEndElement(); // "instance"
            xmlw.WriteEndElement(); // element
        }

        #endregion

        #region validation methods
        public override MethodResult ValidLogParameters()
        {
            MethodResult result = new MethodResult(true);
            // Turning off logCensus gives only a warning, not a failure.
            if (!_logParams[LogParams.logCensus])
            {
                result.SetStatus(MethodResult.FailLevel.Warning,
                   "Some of the available log parameters are not set.");
            }
            return result;
        }
        public MethodResult ValidTraits() {
            // allTraits is true when there is no population or it has no traits.
            bool allTraits = _pop == null||(_pop!=null && _pop.TraitsData.Count==0);
            return HexSimDomain.Traits.ValidTraits(_traits, _pop, allTraits);
        }
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult result = ValidTraits();
            return result;
        }
        #endregion
        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            SetLogParameter(LogParams.logCensus, true);
            SetLogParameter(LogParams.logCensusGenomes, false);
        }
        /// <summary>
        /// Renames matching entries in place, keeping their order, then tells dependents.
        /// </summary>
        private void TraitsData_Renamed(Object sender, RenamedEventArgs e)
        {
            for (int i = 0; i < _traits.Count; i++)
            {
                if (_traits[i] == e.OldName)
                {
                    _traits[i] = e.NewName;
                }
            }
            OnDependencyChanged(new EventArgs());
        }
    }
}
