using System;
using System.Xml;


using System.ComponentModel;

namespace HexSimDomain
{
    // HexSim's Aging class is an event that can be scheduled during the course of 
    // simulation...
    /// <summary>
    /// Aging event
    /// </summary>
    [Description("Aging"), ControlType("HexSimGUI.AgingCtrl")]
    public class Aging : HexSimEvent, ICloneable
    {
        /// <summary>
        /// The event name and the XML element name share this one field, so renaming it changes
        /// both what is read and what is written.
        /// </summary>
        private static string _xmlElementName = "agingEvent";       // access _xmlElementName as XmlElementName through subsequent property

        /// <summary>
        /// label used in output file; also for reading this class from scenario xml file
        /// </summary>
        public static string XmlElementName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// Aging events have a fixed name.
        /// </summary>
        public override string EventName
        {
            get { return _xmlElementName; }
        }

        private string _accumulatorName;

        /// <summary>
        /// Gets or sets the event's accumulator name.
        /// </summary>
        [Description("Accumulator"), GlobalData(GlobalDataType.Accumulator)]
        public string AccumulatorName { get { return _accumulatorName; } set { _accumulatorName = value; } }

        /// <summary>
        /// Gets/sets population
        /// </summary>
        public override PopParameters Population
        {
            get { return base.Population; }
            // The accumulator rename handler has to move from the old population to the new one;
            // if it stayed on the old one, renames in the new population would be missed.
            set
            {
                // Assigning the same population again does nothing, so the handler is never
                // attached twice.
                if (_pop != value)
                {
                    // If _pop already refers to a population, stop listening...
                    if (_pop != null)
                    {
                        // The handler is detached before base.Population replaces _pop, because
                        // after that call the old population can no longer be reached.
                        _pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
                    }

                    base.Population = value;

                    if (_pop != null)
                    {
                        _pop.AccumulatorData.Renamed += new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
                    }
                }
            }
        }

        /// <summary>
        /// Create a Aging instance with an explicit name and reference to a population
        /// </summary>
        /// <param name="name">string</param>
        /// <param name="scenario">parent scenario</param>
        /// <param name="population">parent population</param>
        public Aging(string name, Scenario scenario, PopParameters population) : 
            base (name, scenario, population) 
        {
            _accumulatorName = "";
        }
        /// <summary>
        /// Create an Aging instance with default parameters.
        /// </summary>
        public Aging() : this(string.Empty, null, null) { }

        // --------------------------------------------------
        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
        {
            Aging aging = (Aging)base.Clone();
            return aging;
        }

        // --------------------------------------------------
        /// <summary>
        /// Handling a population's dependency changed event.
        /// </summary>
        public override void PopulationChanged(System.Object sender, DependencyChangedEventArgs args)
        {
            OnDependencyChanged(new EventArgs());
        }
        /// <summary>
        /// Read simulation scenario xml into the class.
        /// </summary>
        /// <param name="node">xml from HexSim scenario xml</param>
        public override void XMLInitialization(System.Xml.XmlNode node)
        {
            base.XMLInitialization(node);

            // A missing "accumulator" element leaves the name empty, and ValidAccumulatorName then
            // reports it as unspecified.
            _accumulatorName = (node["accumulator"] != null ? XMLutil.GetString(node, "accumulator") : "");
        }
        /// <summary>
        /// Writes simulation output xml.
        /// </summary>
        /// <param name="xmlw"></param>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            xmlw.WriteElementString("accumulator", this._accumulatorName);

            // Two elements are closed here: this event's own element and the enclosing event
            // sequence element, which base.XMLOutput is expected to have opened.
            xmlw.WriteEndElement();		// end of aging event
            xmlw.WriteEndElement();		// end of event Sequence
        }
        /// <summary>
        /// Validates an Aging instance's accumulator name.
        /// </summary>
        public MethodResult ValidAccumulatorName()
        {
            MethodResult valid = new MethodResult(true);

            // Checks run in order and only the first failure is reported; the accumulator can be
            // looked up only when a population exists.
            if (_pop == null)
            {
                valid.Status = false;
                valid.Text = "Cannot validate accumulator when population is unspecified.";
            }
            else if (_accumulatorName == "")
            {
                valid.Status = false;
                valid.Text = "Accumulator cannot be left unspecified.";
            }
            else if (!_pop.AccumulatorData.Contains(_accumulatorName))
            {
                valid.Status = false;
                valid.Text = string.Format("Accumulator \"{0}\" not found.", _accumulatorName);
            }

            return valid;
        }

        // overridden from HexSimEvent
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult valid = ValidAccumulatorName();

            return valid;
        }
        // DELEGATE
        private void AccumulatorData_Renamed(System.Object sender, RenamedEventArgs e)
        {
            // Only an exact match with the old name is rewritten; renames of other accumulators
            // leave this event alone.
            if (_accumulatorName == e.OldName)
            {
                _accumulatorName = e.NewName;
            }
        }
    }
}
