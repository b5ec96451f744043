/*
 * Holds one secondary population's side of an Interaction event: the population, presence and
 * colocation modes, an optional colocation series, the two trait lists and the outcomes stored per
 * trait-combination cell. XMLInitialization reads these in the same order XMLOutput writes them,
 * with outcomes last because they are built with this instance as context. The owning scenario is
 * reached only through the parent Interaction, so with no parent the population lookup yields null
 * and the series name is set without a scenario. ValidForSimulation joins the field checks and
 * checks outcomes only when those pass. Clone copies the lists, outcomes and spatial data but
 * shares the parent and population objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// One secondary interaction of an Interaction event: the members of the event's (primary)
    /// population meet the members of this instance's (secondary) population. The primary traits
    /// (P1) and the secondary traits (P2) span a matrix of trait combinations; each cell
    /// (P1 combination index, P2 combination index) can hold one InteractionOutcome.
    /// Written as an &lt;interaction&gt; element inside the &lt;interactionEvent&gt;.
    /// </summary>
    public class InteractionInstance : ICloneable
    {
        #region Private members

        private string _name;
        private Interaction _parent;
        private PopParameters _population;
        private InteractionPresenceMode _presence;
        private InteractionColocationMode _colocationValue;
        private SpatialDataSource _colocationSpatialData;
        /// <summary>
        /// Outcome combination indexes are positions relative to these trait lists, which is why
        /// renaming replaces a name in place rather than removing and re-adding it.
        /// </summary>
        private List<string> _p1Traits;
        private List<string> _p2Traits;
        /// <summary>
        /// SetOutcome keeps at most one outcome per cell, but XMLInitialization adds outcomes
        /// without that check; GetOutcome returns the first match in list order.
        /// </summary>
        private List<InteractionOutcome> _outcomes;

        #endregion

        #region Public properties

        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// The Interaction event this instance belongs to; its population is the primary one.
        /// </summary>
        public Interaction Parent { get { return _parent; } set { _parent = value; } }

        /// <summary>
        /// The secondary population.
        /// </summary>
        public PopParameters Population { get { return _population; } set { _population = value; } }

        /// <summary>
        /// Falls back to an empty string when there is no population or it has no name, so
        /// XMLOutput never writes a null element value.
        /// </summary>
        public string PopulationName { get { return (_population != null) ? (_population.Name ?? "") : ""; } }

        public InteractionPresenceMode Presence { get { return _presence; } set { _presence = value; } }

        public InteractionColocationMode ColocationValue
        {
            get { return _colocationValue; }
            set
            {
                _colocationValue = value;
                // As in Interaction, the series is required only for weighted colocation.
                _colocationSpatialData.IsActive = (_colocationValue == InteractionColocationMode.weighted);
            }
        }

        [GlobalData(GlobalDataType.SpatialData)]
        [Description("Colocation Series")]
        public SpatialDataSource ColocationSpatialData { get { return _colocationSpatialData; } }

        public bool ColocationSeriesRequired { get { return _colocationSpatialData.IsActive; } }

        public string ColocationSeriesName
        {
            get { return _colocationSpatialData.SeriesName; }
            // TheScenario is null for an instance with no parent.
            set { _colocationSpatialData.SetSeriesName(value, TheScenario); }
        }

        public List<string> P1TraitsList { get { return _p1Traits; } }

        public List<string> P2TraitsList { get { return _p2Traits; } }

        public List<InteractionOutcome> Outcomes { get { return _outcomes; } }

        #endregion

        #region Constructors

        public InteractionInstance(Interaction parent)
        {
            _parent = parent;
            _name = "";
            _presence = InteractionPresenceMode.explored;
            // Must be created before ColocationValue is assigned on the next line, because that
            // setter dereferences this object.
            _colocationSpatialData = new SpatialDataSource();
            // Goes through the property rather than the field so the series starts inactive for
            // uniform colocation.
            ColocationValue = InteractionColocationMode.uniform;
            _p1Traits = new List<string>();
            _p2Traits = new List<string>();
            _outcomes = new List<InteractionOutcome>();
        }

        public InteractionInstance(Interaction parent, XmlNode node)
            : this(parent)
        {
            XMLInitialization(node);
        }

        #endregion

        #region Cloning

        public object Clone()
        {
            // MemberwiseClone leaves _parent and _population pointing at the same objects as the
            // original; only the fields reassigned below become independent copies.
            InteractionInstance clone = (InteractionInstance)this.MemberwiseClone();
            clone._colocationSpatialData = (SpatialDataSource)_colocationSpatialData.Clone();
            clone._p1Traits = new List<string>(_p1Traits);
            clone._p2Traits = new List<string>(_p2Traits);
            clone._outcomes = new List<InteractionOutcome>();
            foreach (InteractionOutcome o in _outcomes)
                clone._outcomes.Add((InteractionOutcome)o.Clone());
            return clone;
        }

        #endregion

        #region Outcomes

        /// <summary>
        /// The outcome for a (primary combination, secondary combination) cell, or null.
        /// </summary>
        public InteractionOutcome GetOutcome(int p1ComboIndex, int p2ComboIndex)
        {
            foreach (InteractionOutcome o in _outcomes)
            {
                if (o.P1ComboIndex == p1ComboIndex && o.P2ComboIndex == p2ComboIndex)
                    return o;
            }
            return null;
        }

        public bool ContainsOutcome(int p1ComboIndex, int p2ComboIndex)
        {
            return GetOutcome(p1ComboIndex, p2ComboIndex) != null;
        }

        /// <summary>
        /// Stores the outcome in its cell, replacing the outcome already there.
        /// </summary>
        public void SetOutcome(InteractionOutcome outcome)
        {
            // Replacing at the old index keeps list order: with outcomes for cells (0,0) and
            // (1,0), setting a new (1,0) outcome leaves it second, not appended third.
            InteractionOutcome old = GetOutcome(outcome.P1ComboIndex, outcome.P2ComboIndex);
            if (old == null)
                _outcomes.Add(outcome);
            else
                _outcomes[_outcomes.IndexOf(old)] = outcome;
        }

        public bool RemoveOutcome(int p1ComboIndex, int p2ComboIndex)
        {
            InteractionOutcome old = GetOutcome(p1ComboIndex, p2ComboIndex);
            // Short-circuits, so a missing cell returns false without touching the list.
            return (old != null) && _outcomes.Remove(old);
        }

        #endregion

        #region Renaming

        public void RenameP1Trait(string oldName, string newName)
        {
            // Only the first occurrence is renamed, and an unknown old name is ignored.
            int i = _p1Traits.IndexOf(oldName);
            if (i >= 0)
                _p1Traits[i] = newName;
        }

        public void RenameP1Accumulator(string oldName, string newName)
        {
            // Accumulator names live in the outcomes, so each outcome applies the rename itself.
            foreach (InteractionOutcome o in _outcomes)
                o.RenameP1Accumulator(oldName, newName);
        }

        #endregion

        #region xml Input/Output and validation

        public void XMLInitialization(XmlNode node)
        {
            _name = XMLutil.GetString(node, "name");

            string popName = XMLutil.GetString(node, "populationName");
            Scenario scenario = TheScenario;
            // The population is found by name in the scenario; a missing scenario or an unknown
            // name leaves it null, which ValidPopulation later reports.
            _population = (scenario != null && scenario.PopParams.Contains(popName)) ? scenario.PopParams[popName] : null;

            _presence = (InteractionPresenceMode)XMLutil.GetEnum(node, "presence", typeof(InteractionPresenceMode));

            XmlNode colocationNode = node["colocation"];
            // Assigned through the property so IsActive is updated before the next line tests it;
            // the data attribute is read only for weighted colocation.
            ColocationValue = (InteractionColocationMode)XMLutil.GetAttributeAsEnum(colocationNode, "type", typeof(InteractionColocationMode));
            if (ColocationSeriesRequired)
                _colocationSpatialData.SetSeriesName(XMLutil.GetAttributeAsString(colocationNode, "data"));

            _p1Traits.Clear();
            // The XPath is relative to this interaction element, so only its own trait children
            // are read.
            foreach (XmlNode traitNode in node.SelectNodes("p1Traits/trait"))
                _p1Traits.Add(XMLutil.GetString(traitNode));
            _p2Traits.Clear();
            foreach (XmlNode traitNode in node.SelectNodes("p2Traits/trait"))
                _p2Traits.Add(XMLutil.GetString(traitNode));

            // Outcomes are read last: the older outcome format looks up the trait lists above.
            _outcomes.Clear();
            foreach (XmlNode outcomeNode in node.SelectNodes("outcome"))
                _outcomes.Add(new InteractionOutcome(outcomeNode, this));
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("interaction");
            xmlw.WriteElementString("name", _name);
            xmlw.WriteElementString("populationName", PopulationName);
            xmlw.WriteElementString("presence", _presence.ToString());

            xmlw.WriteStartElement("colocation");
            xmlw.WriteAttributeString("type", _colocationValue.ToString());
            // Mirrors reading: the series attribute exists only when weighted colocation makes it
            // required.
            if (ColocationSeriesRequired)
                xmlw.WriteAttributeString("data", _colocationSpatialData.SeriesName);
            xmlw.WriteEndElement();

            xmlw.WriteStartElement("p1Traits");
            foreach (string trait in _p1Traits)
                xmlw.WriteElementString("trait", trait);
            xmlw.WriteEndElement();

            xmlw.WriteStartElement("p2Traits");
            foreach (string trait in _p2Traits)
                xmlw.WriteElementString("trait", trait);
            xmlw.WriteEndElement();

            // Written after both trait lists, matching the order XMLInitialization needs when it
            // reads them back.
            foreach (InteractionOutcome o in _outcomes)
                o.XMLOutput(xmlw, this);

            xmlw.WriteEndElement();
        }

        public MethodResult ValidPopulation()
        {
            Scenario scenario = TheScenario;
            // Without a scenario any non-null population passes; with one, the population must
            // still be registered under its name, so one removed from the scenario fails.
            bool pass = (_population != null) && (scenario == null || scenario.PopParams.Contains(_population.Name));
            return new MethodResult(pass, "", "The secondary population is not specified.");
        }

        public MethodResult ValidPresence()
        {
            // Each mode check fails only on the unspecified value; every other enum value passes.
            bool pass = !(_presence == InteractionPresenceMode.unspecified);
            return new MethodResult(pass, "", "Presence cannot be left unknown.");
        }

        public MethodResult ValidColocationValue()
        {
            bool pass = !(_colocationValue == InteractionColocationMode.unspecified);
            return new MethodResult(pass, "", "Colocation value cannot be left unknown.");
        }

        public MethodResult ValidColocationSeriesName()
        {
            // The series is validated only when weighted colocation makes it active; otherwise
            // this check passes.
            return ColocationSeriesRequired
                ? _colocationSpatialData.ValidSpatialDataSource(TheScenario, false)
                : new MethodResult(true);
        }

        public MethodResult ValidForSimulation()
        {
            // Starts from the population check and folds the others in with AND, so failures from
            // several checks are gathered into one result.
            MethodResult result = ValidPopulation();
            result.AND(ValidPresence());
            result.AND(ValidColocationValue());
            result.AND(ValidColocationSeriesName());
            // Outcomes can only be checked against an existing secondary population.
            if (result)
            {
                // With no parent the primary population is passed as null to each outcome check.
                PopParameters primary = (_parent != null) ? _parent.Population : null;
                foreach (InteractionOutcome o in _outcomes)
                    result.AND(o.ValidForSimulation(primary, _p1Traits, _population, _p2Traits));
            }
            if (!result)
                result.Text = string.Format("Interaction \"{0}\":\n{1}", _name, result.Text);
            return result;
        }

        #endregion

        /// <summary>
        /// The scenario is reached only through the parent, giving null for a detached instance;
        /// the lookup, series and validation code above allow for that null.
        /// </summary>
        private Scenario TheScenario
        {
            get { return (_parent != null) ? _parent.TheScenario : null; }
        }
    }
}
