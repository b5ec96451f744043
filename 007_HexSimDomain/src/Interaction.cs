using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace HexSimDomain
{
    /// <summary>
    /// Interactions. They occur between the members of a single population of agents that contain the same primary trait.
    /// </summary>
    [ControlType("HexSimGUI.InteractionCtrl")]
    [Description("Interaction")]
    public class Interaction : HexSimEvent, ICloneable
    {
        #region Static constants

        private static string _xmlElementName = "interactionEvent";

        /// <summary>
        /// Returns the xml element name for interactions. All <code>Interaction</code> objects are contained
        /// within a section with this name, and also all <code>InteractionInstance</code> objects refer
        /// to their parent <code>Interaction</code> object by this name.
        /// </summary>
        public static string XmlElementName { get { return _xmlElementName; } }

        #endregion

        #region Private members

        private InteractionPresenceMode _presence;
        private InteractionColocationMode _colocationValue;
        private SpatialDataSource _colocationSpatialData;
        private List<InteractionInstance> _interactionInsts;

        #endregion

        #region Overridden properties

        /// <summary>
        /// Gets the name of the event.
        /// </summary>
        public override String EventName { get { return _xmlElementName; } }

        /// <summary>
        /// Gets or sets the <code>Population</code> object that is the subject for the <code>HexSimEvent</code>.
        /// </summary>
        public override PopParameters Population
        {
            get { return base.Population; }
            set
            {
                // Reference comparison; reassigning the same population must not unsubscribe and
                // resubscribe the rename handler, and skipping the check would not change the
                // handler count, only do needless work.
                if (_pop != value)
                {
                    // Detach from the old population's trait data before replacing it, or renames
                    // on a population no longer used would still rewrite this event's trait names.
                    if (_pop != null)
                        _pop.TraitsData.Renamed -= TraitsData_Renamed;
                    // The base setter assigns _pop, so the subscription below attaches to the new
                    // population; a null value leaves nothing subscribed.
                    base.Population = value;
                    if (_pop != null)
                        _pop.TraitsData.Renamed += TraitsData_Renamed;
                }
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the <code>InteractionPresenceMode</code> value for the <code>Interaction</code>.
        /// </summary>
        public InteractionPresenceMode Presence { get { return _presence; } set { _presence = value; } }

        /// <summary>
        /// Gets or sets the <code>InteractionColocationMode</code> value for the <code>Interaction</code>.
        /// </summary>
        public InteractionColocationMode ColocationValue
        {
            get { return _colocationValue; }
            set
            {
                _colocationValue = value;
                // Keeps IsActive in step with the mode, so the series is required, written and
                // validated only when colocation is weighted.
                if (_colocationSpatialData != null)
                    _colocationSpatialData.IsActive = (ColocationValue == InteractionColocationMode.weighted);
            }
        }

        /// <summary>
        /// Gets the <code>SpatialDataSource</code> object that is the source for the colocation values.
        /// </summary>
        [GlobalData(GlobalDataType.SpatialData)]
        [Description("Colocation Series")]
        public SpatialDataSource ColocationSpatialData { get { return _colocationSpatialData; } }

        /// <summary>
        /// Returns a boolean indicating when the colocation series is required input to the simulation.
        /// </summary>
        public bool ColocationSeriesRequired { get { return _colocationSpatialData.IsActive; } }

        /// <summary>
        /// Gets or sets the name of the spatial data series that is the source for the colocation values.
        /// </summary>
        public String ColocationSeriesName
        {
            get { return _colocationSpatialData.SeriesName; }
            set { _colocationSpatialData.SetSeriesName(value, TheScenario); }
        }

        /// <summary>
        /// Gets or sets the list of interactions for the interaction event.
        /// </summary>
        public List<InteractionInstance> Interactions { get { return _interactionInsts; } set { _interactionInsts = value; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new, basic <code>Interaction</code> object.
        /// </summary>
        public Interaction(String name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // The series source must exist before ColocationValue is set, because the setter only
            // syncs IsActive when the source is non-null.
            _presence = InteractionPresenceMode.explored;
            _colocationSpatialData = new SpatialDataSource();
            // Set through the property, not the field, so the new series source is marked inactive
            // for uniform colocation.
            ColocationValue = InteractionColocationMode.uniform;
            _interactionInsts = new List<InteractionInstance>();
        }

        /// <summary>
        /// Initializes a new, basic <code>Interaction</code> object for use in the UI.
        /// </summary>
        public Interaction()
            : this(string.Empty, null, null) { }

        #endregion

        #region Cloning

        /// <summary>
        /// Returns a new, independent copy of this object.
        /// </summary>
        public override Object Clone()
        {
            Interaction clone = (Interaction)base.Clone();

            // The base clone copies the list reference; a fresh list with cloned instances
            // re-parented to the clone keeps edits to the copy from reaching the original.
            clone._interactionInsts = new List<InteractionInstance>();
            foreach (InteractionInstance i in _interactionInsts)
            {
                InteractionInstance clonedInst = (InteractionInstance)i.Clone();
                clonedInst.Parent = clone;
                clone._interactionInsts.Add(clonedInst);
            }

            // Cloned separately so the copy's series name and IsActive can change without
            // affecting this event.
            clone._colocationSpatialData = (SpatialDataSource)_colocationSpatialData.Clone();

            // The base clone does not carry this subscription over; without it the clone would
            // miss trait renames. A clone without a population has nothing to subscribe to.
            if (clone._pop != null)
                clone._pop.TraitsData.Renamed += clone.TraitsData_Renamed;

            return clone;
        }

        #endregion

        #region Change events

        /// <summary>
        /// Alerts any subscribers that a dependency has changed.
        /// </summary>
        public void BroadcastDependencyChanged()
        {
            OnDependencyChanged(new System.EventArgs());
        }

        /// <summary>
        /// Handles the event when the <code>Population</code> object in the scenario is changed.
        /// </summary>
        /// <param name="args">Data on the change.</param>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            PopParameters pop = (PopParameters)sender;

            // These changes invalidate every trait combination, so all instances are dropped
            // instead of repaired one by one.
            if (args.Type == ChangeType.ReloadTraitsChanged || args.Type == ChangeType.Substituted || args.Type == ChangeType.Deleted)
            {
                // The population has changed base trait assumptions. Modifications are required.

                // This will clear the list of secondary interactions
                ClearInteractionInstances();
            }
            else if (args.Type == ChangeType.TraitDelete)
            {
                foreach (InteractionInstance inst in _interactionInsts)
                {
                    // An instance using a deleted trait loses its whole trait list and its
                    // outcomes, since outcomes are tied to that trait combination.
                    if (inst.P1TraitsList.Contains(args.OldName))
                    {
                        inst.P1TraitsList.Clear();
                        inst.Outcomes.Clear();
                    }
                } // Foreach secondary interaction instance
            }
            else if (args.Type == ChangeType.TraitRename && args.OldName != args.NewName)
            {
                // Go through all the interactions and adjust the names of primary traits accordingly.
                foreach (InteractionInstance inst in _interactionInsts)
                {
                    inst.RenameP1Trait(args.OldName, args.NewName);
                } // Foreach secondary interaction instance
            }
            else if (args.Type == ChangeType.AccumulatorRename && args.OldName != args.NewName)
            {
                // Go through all the interactions and adjust the names of accumulators accordingly.
                foreach (InteractionInstance inst in _interactionInsts)
                    inst.RenameP1Accumulator(args.OldName, args.NewName);
            }
            else if (args.Type == ChangeType.TraitValueChange)
            {
                foreach (InteractionInstance inst in _interactionInsts)
                {
                    // Null names become empty strings so Contains can be called safely; an
                    // instance matching either the old or the new value is reset.
                    if (inst.P1TraitsList.Contains(args.OldName ?? "") || inst.P1TraitsList.Contains(args.NewName ?? ""))
                    {
                        inst.P1TraitsList.Clear();
                        inst.Outcomes.Clear();
                    }
                } // Foreach secondary interaction instance
            } // if (args.Type == ChangeType.TraitValueChange)
            else
            {
                // Other change types need no edits here and are only traced in debug output; the
                // dependency notification below still fires.
                System.Diagnostics.Debug.Print("{0}\t{1}\t{2}", args.Type.ToString(),
                    args.OldName == null ? "(null)" : args.OldName,
                    args.NewName == null ? "(null)" : args.NewName);
            }

            // Raised for every change type, including the ones that modify nothing, so dependants
            // always refresh.
            OnDependencyChanged(new System.EventArgs());
        }

        /// <summary>
        /// Handles the event when the <code>Population</code> object in the scenario is Deleted.
        /// </summary>
        public override void PopulationDeleted(object sender, System.EventArgs args)
        {
            // Instances are cleared before the base handler runs so their colocation series
            // references are released first.
            ClearInteractionInstances();
            base.PopulationDeleted(sender, args);
        }

        public override void UnwireEvents()
        {
            // Mirrors the Population setter; without this the trait data would keep a handler
            // pointing at this event.
            if (_pop != null)
                _pop.TraitsData.Renamed -= TraitsData_Renamed;
            base.UnwireEvents();
        }

        #endregion

        #region Interaction instances

        /// <summary>
        /// This method creates a new interaction instance.
        /// </summary>
        /// <param name="instName">The name of the new instance.</param>
        /// <param name="population">The primary population.</param>
        /// <returns>The new instance.</returns>
        public InteractionInstance CreateInstance(String instName, PopParameters population)
        {
            // Create the instance
            InteractionInstance instance = new InteractionInstance(this);
            instance.Population = population;
            instance.Name = instName;

            // Add it to the interaction event
            Interactions.Add(instance);
            return instance;
        }

        /// <summary>
        /// Clears all interaction instances.
        /// </summary>
        public void ClearInteractionInstances()
        {
            // Blanking each instance's series name before the list is cleared releases its series
            // reference; clearing the list alone would skip that.
            foreach (InteractionInstance ii in _interactionInsts)
                ii.ColocationSeriesName = "";

            _interactionInsts.Clear();
        }

        /// <summary>
        /// Removes the interaction instance at the specified position in the list.
        /// </summary>
        /// <param name="pos">The position in the list.</param>
        public void RemoveInteractionInstanceAt(int pos)
        {
            // An out-of-range position is ignored instead of throwing.
            if ((pos >= 0) && (pos < _interactionInsts.Count))
            {
                _interactionInsts[pos].ColocationSeriesName = "";
                _interactionInsts.RemoveAt(pos);
            }
        }

        #endregion

        #region xml Input/Output and validation

        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            // Presence
            _presence = (InteractionPresenceMode)XMLutil.GetEnum(node, "presence", typeof(InteractionPresenceMode));

            // colocation
            XmlNode colocationNode = node["colocation"];
            // Set through the property so IsActive follows the loaded mode before
            // ColocationSeriesRequired is read on the next line.
            ColocationValue = (InteractionColocationMode)XMLutil.GetAttributeAsEnum(colocationNode, "type", typeof(InteractionColocationMode));
            // The data attribute is read only for weighted colocation, matching what XMLOutput
            // writes.
            if (ColocationSeriesRequired)
                _colocationSpatialData.SetSeriesName(XMLutil.GetAttributeAsString(colocationNode, "data"));

            // instances
            XmlNodeList instanceNodes = node.SelectNodes("interaction");
            // Existing instances are cleared, releasing their series references, so loading into a
            // reused object does not append duplicates.
            ClearInteractionInstances();
            foreach (XmlNode instanceNode in instanceNodes)
                _interactionInsts.Add(new InteractionInstance(this, instanceNode));
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            // Presence
            xmlw.WriteElementString("presence", _presence.ToString());

            // Colocation
            xmlw.WriteStartElement("colocation");
            xmlw.WriteAttributeString("type", _colocationValue.ToString());
            if (ColocationSeriesRequired)
                xmlw.WriteAttributeString("data", _colocationSpatialData.SeriesName);
            xmlw.WriteEndElement();

            // Now the interactions
            foreach (InteractionInstance instance in _interactionInsts)
                instance.XMLOutput(xmlw);

            // Two end elements close the colocation-independent elements left open by the base
            // output; the base opens them, so removing either makes the XML unbalanced.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }

        public MethodResult ValidPresence()
        {
            // Only unspecified fails; any other presence mode passes.
            bool pass = !(_presence == InteractionPresenceMode.unspecified);
            String text = "Presence cannot be left unknown.";
            return (new MethodResult(pass, "", text));
        }

        public MethodResult ValidColocationValue()
        {
            bool pass = !(_colocationValue == InteractionColocationMode.unspecified);
            String text = "Colocation value cannot be left unknown.";
            return (new MethodResult(pass, "", text));
        }

        public MethodResult ValidColocationSeriesName()
        {
            // A uniform colocation needs no series, so it always passes.
            MethodResult result = (ColocationSeriesRequired
                ? _colocationSpatialData.ValidSpatialDataSource(TheScenario, false)
                : new MethodResult(true));
            return result;
        }

        public MethodResult ValidInteractionInstances()
        {
            // An empty instance list fails with its own message, and no per-instance checks run
            // then; otherwise every instance's result is ANDed in.
            MethodResult result = new MethodResult((_interactionInsts.Count > 0));
            if (result)
            {
                // Check every instance
                foreach (InteractionInstance ii in _interactionInsts)
                    result.AND(ii.ValidForSimulation());
            }
            else
                result.Text = "Primary Interaction must have at least one secondary.";

            return result;
        }

        protected override MethodResult ValidEventSpecificParameters()
        {
            // All checks run and are ANDed, so every failure is gathered instead of stopping at
            // the first.
            MethodResult result = ValidPresence();
            result.AND(ValidColocationValue());
            result.AND(ValidColocationSeriesName());
            result.AND(ValidInteractionInstances());
            return result;
        }

        #endregion

        #region private methods

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            SetLogParameter(LogParams.logInteractionDeaths, true);
        }

        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // Only a rename of the series name itself is handled; a change that moves a series to
            // a different time step is ignored here.
            if (e.OldTimeStep == e.NewTimeStep)
            {
                // Need to check all interaction instances
                _colocationSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
                foreach (InteractionInstance instance in _interactionInsts)
                    if (instance.ColocationSeriesName == e.OldSeriesName)
                        instance.ColocationSeriesName = e.NewSeriesName;

                // Update the UI
                OnDependencyChanged(new System.EventArgs());
            }
        }

        protected override void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            if (e.Type == SpatialSeriesChangeType.Added)
            {
                // One reference is added for each match, so an event-level match plus two instance
                // matches adds three references to the same new series.
                if (_colocationSpatialData.SeriesName == e.NewName)
                    TheScenario.AddSpatialDataReference(e.NewName);
                foreach (InteractionInstance instance in _interactionInsts)
                    if (instance.ColocationSeriesName == e.NewName)
                        TheScenario.AddSpatialDataReference(e.NewName);
            }
        }

        /// <summary>
        /// Checks to see if this population contains the necessary traits and accumulators for the interactions.
        /// </summary>
        /// <param name="pop">The population to check.</param>
        /// <returns>True if this population can be combined with this interactions legally.</returns>
        private bool IsPopulationEquivalent(PopParameters pop)
        {
            // Copied into lists so that Contains works the same for trait names and accumulator
            // names.
            List<String> identifiedTraitNames = new List<String>(pop.TraitsData.TraitNames);
            List<String> identifiedAccumulatorNames = new List<String>(pop.AccumulatorData.AccumulatorNames);

            // Go through all the interactions
            foreach (InteractionInstance instance in _interactionInsts)
            {
                // Check primary trait combinations
                foreach (String trait in instance.P1TraitsList)
                    if (!identifiedTraitNames.Contains(trait))
                        return false;

                // Every outcome's accumulators must exist in the population, and its trait
                // combination must be valid for it; the first miss returns false.
                foreach (InteractionOutcome outcome in instance.Outcomes)
                {
                    // Check accumulators in this collection
                    foreach (InteractionChange ic in outcome.P1ChangesList)
                        if (!identifiedAccumulatorNames.Contains(ic.AccumulatorName))
                            return false;

                    // And check for any combos contained elsewhere
                    if (!outcome.ValidPrimaryCombo(pop, instance.P1TraitsList))
                        return false;
                } // Outcomes
            } // interaction instances (name/sex combinations)

            // PASS! This population is acceptable for the collection
            return true;
        }

        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            // A rename to the same name changes no instances, but the dependency notification
            // still fires.
            if (e.OldName != e.NewName)
            {
                foreach (InteractionInstance ii in _interactionInsts)
                    ii.RenameP1Trait(e.OldName, e.NewName);
            }
            OnDependencyChanged(new System.EventArgs());
        }

        #endregion
    } // class Interaction
}
