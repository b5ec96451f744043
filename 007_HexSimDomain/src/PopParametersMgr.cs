using System;
using System.Collections.Generic;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// The populations of one scenario, looked up by name and kept in the order they were read
    /// or added (the order they are written). Adding or removing a population also adds or
    /// removes its required events and its spatial series references.
    /// </summary>
    public class PopParametersMgr
    {
        private Scenario _scenario;
        private List<PopParameters> _pops;

        public delegate void ChangedEventHandler(object sender, EventArgs e);
        public event ChangedEventHandler Changed;

        private void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        public delegate void RenamedEventHandler(object sender, RenamedEventArgs e);
        public event RenamedEventHandler Renamed;

        private void OnRenamed(RenamedEventArgs e)
        {
            if (Renamed != null)
                Renamed(this, e);
        }

        public PopParametersMgr(Scenario scenario)
        {
            _scenario = scenario;
            _pops = new List<PopParameters>();
        }

        public Scenario TheScenario { get { return _scenario; } }

        /// <summary>
        /// Returns null for an unknown name.
        /// </summary>
        public PopParameters this[string name]
        {
            get { return _pops.Find(delegate(PopParameters p) { return p.Name == name; }); }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public IEnumerable<PopParameters> Values { get { return new List<PopParameters>(_pops); } }

        public bool Empty { get { return _pops.Count == 0; } }

        public string[] GetPopParametersNames()
        {
            List<string> names = new List<string>();
            foreach (PopParameters pop in _pops)
                names.Add(pop.Name);
            return names.ToArray();
        }

        /// <summary>
        /// Names of the populations an event type may use: all of them, unless the type carries
        /// a PopulationTypeRequirementAttribute.
        /// </summary>
        public string[] GetPopParametersNames(Type eventType)
        {
            PopulationTypeRequirementAttribute attr = (PopulationTypeRequirementAttribute)Attribute.GetCustomAttribute(eventType, typeof(PopulationTypeRequirementAttribute));
            if (attr == null)
                return GetPopParametersNames();
            return GetPopParametersNames(attr.PopulationTypeRequirement);
        }

        public string[] GetPopParametersNames(PopParameters.PopulationType popType)
        {
            List<string> names = new List<string>();
            foreach (PopParameters pop in _pops)
            {
                if (pop.PopType == popType)
                    names.Add(pop.Name);
            }
            return names.ToArray();
        }

        /// <summary>
        /// Population data that generators may take as input, in the form the generators keep in
        /// memory: "pop:Range Locations" for each PopHexDataCategory and "pop:accumulator:acc"
        /// for each accumulator.
        /// </summary>
        public string[] GeneratorInputNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (PopParameters pop in _pops)
                {
                    foreach (PopHexDataCategory category in Enum.GetValues(typeof(PopHexDataCategory)))
                        names.Add(String.Format("{0}:{1}", pop.Name, AttributeUtils.GetDescription(category)));
                    foreach (string accName in pop.AccumulatorData.AccumulatorNames)
                        names.Add(String.Format("{0}:accumulator:{1}", pop.Name, accName));
                }
                return names.ToArray();
            }
        }

        #region Add, remove, rename

        /// <summary>
        /// Checks for empty, invalid characters, then a duplicate, and returns the first failure.
        /// </summary>
        public MethodResult IsValidNewName(string newName)
        {
            MethodResult result = new MethodResult(true);
            if (string.IsNullOrEmpty(newName))
            {
                result.SetStatus(MethodResult.FailLevel.Error, "No name specified.");
            }
            else if (newName.IndexOfAny(XMLutil.FORBIDDEN_XML_CHARS) >= 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("The specified name \"{0}\" contains one or more invalid characters.\nPlease provide a name without any of the following:  {1}", newName, XMLutil.ForbiddenXmlAsString()));
            }
            else if (Contains(newName))
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("The specified name \"{0}\" is already in use.\nPlease provide a unique name.", newName));
            }
            return result;
        }

        /// <summary>
        /// Tries NewPopulation_1, NewPopulation_2 and so on, returning the first name not in use.
        /// </summary>
        public string GetDefaultNewName()
        {
            int index = 1;
            string target = "NewPopulation_" + index;
            while (Contains(target))
                target = "NewPopulation_" + ++index;
            return target;
        }

        /// <summary>
        /// Adds a new population with default data and inserts its required initialization
        /// event. An invalid or duplicate name is refused and nothing changes.
        /// </summary>
        public MethodResult Add(string popName, PopParameters.PopulationType popType)
        {
            MethodResult result = IsValidNewName(popName);
            if (!result)
                return result;

            PopParameters pop = new PopParameters(popName, popType, this);
            Insert(pop);
            _scenario.UpdateSpatialReferences(pop, true);
            _scenario.Events.CreatePopulationRequiredEvents(popName);
            OnChanged(new EventArgs());
            return result;
        }

        /// <summary>
        /// Removes the population, its required events and its series references, then tells the
        /// remaining events that use it, so they drop it.
        /// </summary>
        public void Remove(string popName)
        {
            PopParameters pop = this[popName];
            if (pop == null)
                return;

            _scenario.Events.DeletePopulationRequiredEvents(popName);
            _scenario.UpdateSpatialReferences(pop, false);
            _pops.Remove(pop);
            pop.DependencyChanged -= new PopParameters.DependencyChangedEventHandler(Pop_DependencyChanged);
            pop.UnwireEvents();
            pop.CallPopulationDeleted();
            OnChanged(new EventArgs());
        }

        /// <summary>
        /// Renames a population. Events follow through the population's Rename change, and mate
        /// population names that referred to the old name are updated.
        /// </summary>
        public MethodResult Rename(string oldName, string newName)
        {
            PopParameters pop = this[oldName];
            if (pop == null)
                return new MethodResult(false, String.Format("Population \"{0}\" not found.", oldName));

            MethodResult result = IsValidNewName(newName);
            if (!result)
                return result;

            pop.Name = newName;
            foreach (PopParameters other in _pops)
            {
                if (other.MatePopulationName == oldName)
                    other.MatePopulationName = newName;
            }
            pop.CallDependencyChanged(new DependencyChangedEventArgs(ChangeType.Rename, oldName, newName));
            OnRenamed(new RenamedEventArgs(oldName, newName));
            return result;
        }

        private void Insert(PopParameters pop)
        {
            pop.DependencyChanged += new PopParameters.DependencyChangedEventHandler(Pop_DependencyChanged);
            _pops.Add(pop);
        }

        /// <summary>
        /// Any change in a population is a change of the scenario that needs saving.
        /// </summary>
        private void Pop_DependencyChanged(object sender, DependencyChangedEventArgs e)
        {
            OnChanged(e);
        }

        #endregion Add, remove, rename

        #region XML

        /// <summary>
        /// Replaces all populations with those read, then registers their series references. The
        /// populations replaced get no PopulationDeleted, since their events go with them.
        /// </summary>
        public void XMLInitialization(XmlNodeList populationNodes)
        {
            foreach (PopParameters pop in _pops)
            {
                pop.DependencyChanged -= new PopParameters.DependencyChangedEventHandler(Pop_DependencyChanged);
                pop.UnwireEvents();
            }
            _pops.Clear();

            foreach (XmlNode node in populationNodes)
            {
                PopParameters pop = new PopParameters("", PopParameters.PopulationType.terrestrial, this);
                pop.XMLInitialization(node);
                Insert(pop);
            }

            foreach (PopParameters pop in _pops)
                _scenario.UpdateSpatialReferences(pop, true);
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            foreach (PopParameters pop in _pops)
                pop.XMLOutput(xmlw);
        }

        #endregion XML

        /// <summary>
        /// Checks every population; each failure is headed by the population's name.
        /// </summary>
        public MethodResult ValidForSimulation()
        {
            MethodResult finalResult = new MethodResult(true);
            foreach (PopParameters pop in _pops)
            {
                MethodResult result = pop.ValidForSimulation();
                if (!result)
                    result.Text = String.Format("\nPopulation \"{0}\":\n{1}", pop.Name, result.Text);
                finalResult.AND(result);
            }
            return finalResult;
        }
    }
}
