/*
 * Holds three on/off switches for an event that re-evaluates population ranges; every switch is
 * off after construction and reads as off whenever its element is missing from loaded XML. The
 * switches round-trip through XMLInitialization and XMLOutput as boolean elements written after
 * the base event's content. The event also turns off its own two log parameters by default.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Range Dynamics event: re-evaluates the ranges of the population's individuals, optionally
    /// freeing excess resources and improving deficient ranges.
    /// </summary>
    [ControlType("HexSimGUI.RangeDynamicsCtrl")]
    [Description("Range Dynamics")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class RangeDynamics : HexSimEvent
    {
        private static string _xmlElementName = "rangeDynamicsEvent";
        public static string XmlElementName { get { return _xmlElementName; } }

        public override string EventName
        {
            get { return _xmlElementName; }
        }

        private bool _dataChangeActivated;
        private bool _freeExcessResources;
        private bool _improveDeficientRanges;

        public bool DataChangeActivated
        {
            get { return _dataChangeActivated; }
            set { _dataChangeActivated = value; }
        }

        public bool FreeExcessResources
        {
            get { return _freeExcessResources; }
            set { _freeExcessResources = value; }
        }

        public bool ImproveDeficientRanges
        {
            get { return _improveDeficientRanges; }
            set { _improveDeficientRanges = value; }
        }

        public RangeDynamics(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // All three switches start off, and the parameterless constructor goes through here
            // with an empty name and a null scenario and population, so it gets the same defaults.
            _dataChangeActivated = false;
            _freeExcessResources = false;
            _improveDeficientRanges = false;
        }

        /// Used only by construction process
        public RangeDynamics()
            : this(string.Empty, null, null)
        {
        }

        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            // The change arguments are not inspected, because the settings are plain switches with
            // nothing to update; every population change is just passed on as a dependency change
            // of this event.
            OnDependencyChanged(new EventArgs());
        }

        #region XML
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            // The presence check makes a missing element read as false instead of throwing from
            // GetString. A present element counts as on only for "1" or "true" in any letter case,
            // so "True" is on and "yes" is off.
            _dataChangeActivated = node["dataChangeActivated"] != null && XMLutil.GetBool(node, "dataChangeActivated");
            _freeExcessResources = node["freeExcessResources"] != null && XMLutil.GetBool(node, "freeExcessResources");
            _improveDeficientRanges = node["improveDeficientRanges"] != null && XMLutil.GetBool(node, "improveDeficientRanges");
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            xmlw.WriteElementString("dataChangeActivated", XMLutil.MakeString(_dataChangeActivated));
            xmlw.WriteElementString("freeExcessResources", XMLutil.MakeString(_freeExcessResources));
            xmlw.WriteElementString("improveDeficientRanges", XMLutil.MakeString(_improveDeficientRanges));

            // The two end elements must match the number of elements still open on the writer, or
            // the saved scenario is malformed.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }
        #endregion

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            SetLogParameter(LogParams.logRangeDynamicsDeaths, false);
            SetLogParameter(LogParams.logRangeDynamicsRange, false);
        }
    }
}
