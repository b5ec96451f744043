/*
 * Models an event that holds its own list of child events and an iteration count, and has no
 * population of its own. The child list is an EventsMgr built lazily by EventList, which also
 * subscribes to the list's Changed event. Changes in the children, and trait or accumulator
 * renames, are re-raised through OnDependencyChanged. Loading reads the iteration count and the
 * child event nodes, and output writes them back inside the elements opened by the base class.
 * Validation requires a non-empty list and folds in the children's own results.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace HexSimDomain
{
    [global::System.ComponentModel.DescriptionAttribute("Event Group")]
    [ControlType("HexSimGUI.EventGroupCtrl")]

    public class EventGroup : HexSimEvent, System.ICloneable
    {
        public static string XmlElementName
        {
            get { return _xmlElementName; }
        }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// Set to 1 in the constructor and on each XML load; the setter stores any value without a
        /// range check.
        /// </summary>
        public int Iterations
        {
            get { return this._iterations; }
            set { this._iterations = value; }
        }

        /// <summary>
        /// Creates the child list on first access, tied to the current scenario, and wires its
        /// Changed event there, so edits to the children raise this event's dependency change.
        /// </summary>
        public EventsMgr EventList
        {
            get
            {
                if (this._eventList == null)
                {
                    this._eventList = new EventsMgr(base.TheScenario);
                    this._eventList.Changed += new EventsMgr.ChangedEventHandler(this.CallDependencyChanged);
                }
                return this._eventList;
            }
        }
        /// <summary>
        /// Always true, matching the constructor and XML load, which both set Population to null.
        /// </summary>
        public override bool IgnoresPopulation
        {
            get { return true; }
        }

        #region Private --------------------------------------------------------------
        private EventsMgr _eventList;
        private int _iterations;

        private Traits TraitsData { get { return (this._pop != null) ? this._pop.TraitsData : null; } }

        /// <summary>
        /// Single element name returned both by the static XmlElementName and by the instance
        /// EventName.
        /// </summary>
        private static string _xmlElementName = "eventGroupEvent";
        #endregion

        public EventGroup(string name, Scenario scenario, PopParameters population) : base(name, scenario, population)
        {
            this._iterations = 1;
            // Derived class sends null so behavior can be ignored anyway.
            this.Population = null;
        }

        public EventGroup() : this(String.Empty, null, null) { }

        /// <summary>
        /// Copies the base state, then replaces the copied list reference with the result of
        /// EventsMgr.Clone; a group whose list was never built keeps null.
        /// </summary>
        public override object Clone()
        {
            EventGroup retVal = (EventGroup)base.Clone();
            retVal._eventList = (this._eventList != null) ? (EventsMgr)this._eventList.Clone() : null;
            return retVal;
        }

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // EventGroup picks up proper event parameters from same population, and so PopulationChanged doesn't
            // need to do anything because behaviors are ignored.
        }


        /// <summary>
        /// Detaches the trait and accumulator rename handlers from the current population before
        /// the base class unwires its own; with no population only the base step runs.
        /// </summary>
        public override void UnwireEvents()
        {
            if (this._pop != null)
            {
                this._pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(this.TraitsData_Renamed);
                this._pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(this.AccumulatorData_Renamed);
            }
            base.UnwireEvents();
        }

        /// <summary>
        /// Snapshots Sequence into a separate list first, so Remove never alters the collection
        /// being enumerated. Reads _eventList directly, so the list must already exist through
        /// EventList, Clone or XML load.
        /// </summary>
        public void RemoveEvents()
        {
            List<HexSimEvent> removeMe = new List<HexSimEvent>();
            foreach (HexSimEvent e in this._eventList.Sequence)
            {
                removeMe.Add(e);
            }
            foreach (HexSimEvent e in removeMe)
            {
                this._eventList.Remove(e);
            }
        }
        #region PUBLIC INTERFACE: Methods---------------------------------------
        /// <summary>
        /// Initialize private members from XmlNode
        /// </summary>
        /// <param name="node"></param>
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            // Set default values for parameters not specified in class constructors
            this._iterations = 1;

            // A missing iterations element leaves the reset value of 1 rather than an earlier
            // count; present text must parse as an int, or int.Parse throws.
            XmlNode nIterations = node.SelectSingleNode("iterations");
            if (nIterations != null)
            {
                this._iterations = int.Parse(nIterations.InnerText);
            }
            XmlNodeList nodes = node.SelectNodes("event");
            // Goes through EventList, so the list is created and its Changed handler wired before
            // the event nodes are loaded into it.
            this.EventList.XMLInitialization(nodes, null);

            this.Population = null;
        }

        /// <summary>
        /// Write out member values in XML format
        /// </summary>
        /// <param name="xmlw"></param>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);
            xmlw.WriteElementString("iterations", this._iterations.ToString());

            // Goes through EventList so the list exists before output. Iterations and child
            // events are written before the end elements so they sit inside the open elements.
            this.EventList.XMLOutput(xmlw);

            // This call and the next close two levels, so base.XMLOutput must leave two elements
            // open.
            xmlw.WriteEndElement();
            // End event node
            xmlw.WriteEndElement();
        }
        #endregion

        #region Protected functions ---------------------------------------------
        /// <summary>
        /// Starts valid and ANDs in each failure. A missing list fails and returns at once, since
        /// there are no children to check. An empty list fails but still goes on to the child
        /// check, so both results are combined.
        /// </summary>
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult results = new MethodResult(true);
            if (this._eventList == null)
            {
                results.AND(new MethodResult(false, "Event must contain at least one event"));
                return results;
            }

            if (this._eventList != null)
            {
                if (this._eventList.Sequence.Count <= 0)
                {
                    results.AND(new MethodResult(false, "Event must contain at least one event"));
                }
            }

            // Dig down and capture error messages from events in the group
            results.AND(this._eventList.ValidForSimulation());

            return results;
        }

        /// <summary>
        /// Only renames that keep the same time step are passed on; a rename that changes the step
        /// is ignored.
        /// </summary>
        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            if (e.OldTimeStep == e.NewTimeStep)
            {
                this.RenameSpatialDataSeries(e.OldSeriesName, e.NewSeriesName, SeriesType.HexMap);
            }
        }

        protected override void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            this.AddedSpatialDataSeries(e.NewName, SeriesType.HexMap);
        }

        /// <summary>
        /// Same time-step filter as HMMgr_Renamed, tagged as a stream network series.
        /// </summary>
        protected override void SNMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            if (e.OldTimeStep == e.NewTimeStep)
            {
                this.RenameSpatialDataSeries(e.OldSeriesName, e.NewSeriesName, SeriesType.StreamNetwork);
            }
        }

        protected override void SNMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            this.AddedSpatialDataSeries(e.NewName, SeriesType.StreamNetwork);
        }

        private void RenameSpatialDataSeries(string oldName, string newName, SeriesType seriesType)
        {
        }

        private void AddedSpatialDataSeries(string newName, SeriesType seriesType)
        {
        }

        /// <summary>
        /// Always valid, since the group holds no population to check.
        /// </summary>
        public override MethodResult ValidPopulation()
        {
            return new MethodResult(true);
        }
        #endregion

        #region Events  ---------------------------------------------------------
        /// <summary>
        /// These handlers re-raise the notification with fresh EventArgs, dropping the original
        /// sender and arguments.
        /// </summary>
        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            this.OnDependencyChanged(new EventArgs());
        }
        private void AccumulatorData_Renamed(object sender, RenamedEventArgs e)
        {
            this.OnDependencyChanged(new EventArgs());
        }
        /// <summary>
        /// Wired to the child list's Changed event in EventList.
        /// </summary>
        private void CallDependencyChanged(object sender, EventArgs e)
        {
            this.OnDependencyChanged(new EventArgs());
        }
        #endregion
    }
}
