/*
 * Holds the settings for a disperse-then-explore move that steers a terrestrial population toward
 * a group affinity. It loads them from a scenario XML node in XMLInitialization, writes them back
 * in XMLOutput, and checks them through the Valid* methods, which ValidEventSpecificParameters
 * ANDs into one result. All of these share the private fields below, and several of those fields
 * are derived from others on load, so the read and write paths have to be kept in step. The
 * Population setter and UnwireEvents attach and detach an affinity-rename handler. The protected
 * handlers keep the group affinity, dispersal and barrier series names current when those objects
 * are renamed or added elsewhere in the scenario.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Text;
using static HexSimDomain.AffinityInfo;

namespace HexSimDomain {
    /// <summary>
    /// Directs a single grouping of afinity levels toward a Target
    /// </summary>
    [ControlType("HexSimGUI.SetGroupAffinityCtrl")]
    [Description("Set Group Affinity")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class SetGroupAffinity : HexSimEvent {
        /// <summary>
        /// Static, so the XML tag is known without an instance; EventName and XmlElementName both
        /// return it.
        /// </summary>
        private static string _xmlElementName = "setGroupAffinityEvent";

        /// <summary>
        /// Defines the Xml tag for the derived class.
        /// </summary>
        static public string XmlElementName {
            get {
                return _xmlElementName;
            }
        }

        /// <summary>
        /// Replaced with its own clone in Clone, so a copied event does not share this object with
        /// the original.
        /// </summary>
        private SpatialDataSource _dispersalSpatialData;
        /// <summary>
        /// Created with SeriesType.Barrier in the constructor; XMLOutput writes it only when its
        /// series name is non-empty.
        /// </summary>
        private SpatialDataSource _barrierSeries;
        /// <summary>
        /// Must be at least one (ValidMaximumExploreCount); AvoidExploredArea is derived from it
        /// rather than stored.
        /// </summary>
        private uint _maximumExploreCount;
        private string _groupAffinityName;
        /// <summary>
        /// Has no public property; it is set only from the priorityExplore XML element and written
        /// back unchanged.
        /// </summary>
        private bool _priorityExplore;
        /// <summary>
        /// After XMLInitialization this never holds Fixed, because a loaded Fixed is turned into
        /// Uniform with equal bounds.
        /// </summary>
        private Move.ProbabilityDistribution _probDistribution;
        private double _logNormalMean;
        private double _logNormalSdev;
        private uint _dispersalMin, _dispersalMax;
        private double _dispersalHaltTarget;
        private uint _dispersalHaltMemory;
        private uint _dispersalHaltMinimum;
        /// <summary>
        /// Not read from XML; on load it becomes true exactly when the halt memory is non-zero.
        /// </summary>
        private bool _useStoppingCriteria;
        private double _repulsionMin;
        private double _repulsionMax;
        private double _attractionMin;
        private double _attractionMax;
        private double _attractionMultiplier;
        private uint _trendPeriod;
        private double _dispersalAutoCorrelation;
        private bool _walkUpGradient;
        private bool _getAutoCorrelationFromSpatialData;
        private float _resourceTarget;
        private uint _explorationMax;
        /// <summary>
        /// Readonly and set only in the constructor, so every instance carries EstablishGroup;
        /// XMLOutput writes it but XMLInitialization never reads it.
        /// </summary>
        private readonly Move.Goal _explorationGoal;
        private Move.Algorithm _explorationAlgorithm;

        /// <summary>
        /// Name of event (forwarded XmlElementName).
        /// </summary>
        public override string EventName {
            get {
                return _xmlElementName;
            }
        }

        /// <summary>
        /// Reference to the population this move event will use
        /// </summary>
        public override PopParameters Population {
            get {
                return base.Population;
            }
            set {
                // Only a real change of population does anything, which keeps the rename handler
                // from being attached twice to the same population.
                if(_pop != value) {
                    if(_pop != null) {
                        // The handler is detached from the old population before the base setter
                        // replaces it; removing a new delegate works because delegates compare
                        // equal by target and method.
                        _pop.AffinitiesData.Renamed -= new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
                    }

                    base.Population = value;

                    // _pop is read again after the base assignment, so the handler is attached to
                    // whatever population the base setter leaves there, and nothing is attached
                    // when that is null.
                    if(_pop != null) {
                        _pop.AffinitiesData.Renamed += new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
                    }
                }

            }
        }

        [Description("Dispersal")]
        [GlobalData(GlobalDataType.SpatialData)]
        public SpatialDataSource DispersalSpatialData {
            get {
                return _dispersalSpatialData;
            }
        }

        [Description("Barriers")]
        [GlobalData(GlobalDataType.Barrier)]
        public SpatialDataSource Barriers {
            get {
                return _barrierSeries;
            }
        }

        [Description("Group Affinity")]
        [GlobalData(GlobalDataType.Affinity)]
        public string GroupAffinityName {
            get {
                return _groupAffinityName;
            }
            set {
                _groupAffinityName = value;
            }
        }

        public uint MaximumExploreCount {
            get {
                return _maximumExploreCount;
            }
            set {
                _maximumExploreCount = value;
            }
        }

        public Move.ProbabilityDistribution ProbDistribution {
            get {
                return _probDistribution;
            }
            set {
                _probDistribution = value;
            }
        }

        public double LogNormalMean {
            get {
                return _logNormalMean;
            }
            set {
                _logNormalMean = value;
            }
        }

        public double LogNormalStandardDeviation {
            get {
                return _logNormalSdev;
            }
            set {
                _logNormalSdev = value;
            }
        }

        /// <summary>
        /// Minimum number of dispersal steps
        /// </summary>
        public uint DispersalMinimum {
            get {
                return _dispersalMin;
            }
            set {
                _dispersalMin = value;
            }
        }

        /// <summary>
        /// Maximum number of dispersal steps
        /// </summary>
        public uint DispersalMaximum {
            get {
                return _dispersalMax;
            }
            set {
                _dispersalMax = value;
            }
        }

        public double DispersalHaltTarget {
            get {
                return _dispersalHaltTarget;
            }
            set {
                _dispersalHaltTarget = value;
            }
        }

        public uint DispersalHaltMemory {
            get {
                return _dispersalHaltMemory;
            }
            set {
                _dispersalHaltMemory = value;
            }
        }

        public uint DispersalHaltMinimum {
            get {
                return _dispersalHaltMinimum;
            }
            set {
                _dispersalHaltMinimum = value;
            }
        }

        public bool UseStoppingCriteria {
            get {
                return _useStoppingCriteria;
            }
            set {
                _useStoppingCriteria = value;
            }
        }

        public bool AvoidExploredArea {
            get {
                // Derived, read-only: a count of 1 gives false and 2 or more gives true; it is
                // written to XML but not read back.
                return MaximumExploreCount > 1;
            }
        }

        public bool WalkUpGradient {
            get {
                return _walkUpGradient;
            }
            set {
                _walkUpGradient = value;
            }
        }

        public bool GetAutoCorrelationFromSpatialData {
            get {
                return _getAutoCorrelationFromSpatialData;
            }
            set {
                _getAutoCorrelationFromSpatialData = value;
            }
        }

        /// <summary>
        /// Lower limit on the resource level at which dispersal leans towards greater
        /// distance traveled, rather than exploring local hexes.
        /// </summary>
        public double RepulsionMinimum {
            get {
                return _repulsionMin;
            }
            set {
                _repulsionMin = value;
            }
        }

        /// <summary>
        /// Upper limit on the resource level at which dispersal leans towards greater
        /// distance traveled, rather than exploring local hexes.
        /// </summary>
        public double RepulsionMaximum {
            get {
                return _repulsionMax;
            }
            set {
                _repulsionMax = value;
            }
        }

        /// <summary>
        /// Lower limit on the resource level at which dispersal leans towards local
        /// exploration, rather than greater distance traveled.
        /// </summary>
        public double AttractionMinimum {
            get {
                return _attractionMin;
            }
            set {
                _attractionMin = value;
            }
        }

        /// <summary>
        /// Upper limit on the resource level at which dispersal leans towards local
        /// exploration, rather than greater distance traveled.
        /// </summary>
        public double AttractionMaximum {
            get {
                return _attractionMax;
            }
            set {
                _attractionMax = value;
            }
        }

        /// <summary>
        /// The amount weight given to local exploration in the dispersal decision.
        /// The uneffected directional weight is one unit.
        /// </summary>
        public double AttractionMultiplier {
            get {
                return _attractionMultiplier;
            }
            set {
                _attractionMultiplier = value;
            }
        }

        public double DispersalAutoCorrelation {
            get {
                return _dispersalAutoCorrelation;
            }
            set {
                _dispersalAutoCorrelation = value;
            }
        }

        /// <summary>
        /// Same value on a 0–100 scale: a stored 0.25 reads as 25, and setting 40 stores 0.4.
        /// </summary>
        public double DispersalAutoCorrelationPercent {
            get {
                return DispersalAutoCorrelation * 100.0;
            }
            set {
                DispersalAutoCorrelation = value / 100.0;
            }
        }

        public uint TrendPeriod {
            get {
                return _trendPeriod;
            }
            set {
                _trendPeriod = value;
            }
        }

        public Move.Algorithm ExplorationAlgorithm {
            get {
                return _explorationAlgorithm;
            }
            set {
                _explorationAlgorithm = value;
            }
        }

        public float ResourceTarget {
            get {
                return _resourceTarget;
            }
            set {
                _resourceTarget = value;
            }
        }

        public uint MaximumLocalSearchArea {
            get {
                return _explorationMax;
            }
            set {
                _explorationMax = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="scenario"></param>
        /// <param name="population"></param>
        public SetGroupAffinity(string name, Scenario scenario, PopParameters population)
                : base(name, scenario, population) {
            // Empty means unspecified; ValidGroupAffinity reports it as an error until a name is
            // set.
            _groupAffinityName = "";
            _barrierSeries = new SpatialDataSource(SeriesType.Barrier);
            _maximumExploreCount = 1;
            _priorityExplore = false;
            _dispersalSpatialData = new SpatialDataSource();
            // Goes through the property setter, which only assigns the field.
            ProbDistribution = Move.ProbabilityDistribution.Uniform;
            _dispersalHaltTarget = 0.0;
            _dispersalHaltMemory = 0;
            _dispersalHaltMinimum = 0;
            _useStoppingCriteria = false;
            _walkUpGradient = false;
            _getAutoCorrelationFromSpatialData = false;

            // MUST allow full range of moves!
            _repulsionMax = -1;
            _repulsionMin = -1;
            // These defaults pass the ordering checks: repulsion max −1 ≤ repulsion min −1,
            // repulsion min −1 ≤ attraction min 2, and 0 < 2 ≤ 100.
            _attractionMin = 2;
            _attractionMax = 100;
            TrendPeriod = 5;

            // Zero is rejected by ValidResourceTarget, so a usable event needs a positive target
            // from XML or the property.
            _resourceTarget = 0;
            // Zero fails ValidMaximumLocalSearchArea until a value of one or more is supplied.
            _explorationMax = 0;
            _explorationGoal = Move.Goal.EstablishGroup;
            _explorationAlgorithm = Move.Algorithm.Adaptive;
        }

        /// <summary>
        /// Default constructor - used for cloning functionality
        /// </summary>
        public SetGroupAffinity()
            : this(string.Empty, null, null) {
        }

        #region ICloneable Members

        public override object Clone() {
            // Fields other than the two spatial sources come across however base.Clone copies
            // them; those two are cloned explicitly so edits to the copy stay separate.
            SetGroupAffinity newEvent = (SetGroupAffinity)base.Clone();
            newEvent._dispersalSpatialData = (SpatialDataSource)DispersalSpatialData.Clone();
            newEvent._barrierSeries = (SpatialDataSource)_barrierSeries.Clone();

            return newEvent;
        }
        #endregion

        /// <summary>
        /// This gets called when the population changes.
        /// ValidGrouping can change without the event being notified.
        /// This passes those population changes to the event's hierarchy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args) {
            // The arguments are ignored; any population change is forwarded as a dependency change
            // so listeners on this event re-check it.
            OnDependencyChanged(new EventArgs());
        }

        /// <summary>
        /// Population specific implementation of UnwireEvents
        /// </summary>
        public override void UnwireEvents() {
            // Detaches the same handler the Population setter attached, before the base class does
            // its own unwiring.
            if(_pop != null) {
                _pop.AffinitiesData.Renamed -= new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
            }
            base.UnwireEvents();
        }

        public override void XMLInitialization(XmlNode node) {
            // Runs after the constructor, so an absent element keeps the constructor default
            // unless this method resets it explicitly, as it does for group affinity, the three
            // halt values and resource target.
            base.XMLInitialization(node);

            _groupAffinityName = ""; // you'll find out during simulation initialization
            if(node["groupAffinity"] != null) {
                _groupAffinityName = XMLutil.GetString(node, "groupAffinity");
            }

            if(node["maximumExploreCount"] != null) {
                _maximumExploreCount = XMLutil.GetUInt32(node, "maximumExploreCount");
            }

            if(node["dispersalSpatialData"] != null) {
                _dispersalSpatialData.XMLInitialization(node["dispersalSpatialData"]);
            } else {
                // A missing element leaves the dispersal source with an empty series name rather
                // than the previous one.
                _dispersalSpatialData.SetSeriesName("");
            }

            if(node["barrierSeries"] != null) {
                _barrierSeries.XMLInitialization(node["barrierSeries"]);
            } else {
                _barrierSeries.SetSeriesName(""); // you'll find out during simulation initialization
            }

            // With no probabilityDistribution element the result is LogNormal, not the
            // constructor's Uniform.
            Move.ProbabilityDistribution probDist = Move.ProbabilityDistribution.LogNormal;
            if(node["probabilityDistribution"] != null) {
                probDist = (Move.ProbabilityDistribution)XMLutil.GetEnum(node, "probabilityDistribution", typeof(Move.ProbabilityDistribution));
            }

            if(node["logNormalMean"] != null) {
                _logNormalMean = XMLutil.GetDouble(node, "logNormalMean");
            }

            if(node["logNormalStandardDeviation"] != null) {
                _logNormalSdev = XMLutil.GetDouble(node, "logNormalStandardDeviation");
            }

            if(node["dispersalMinimum"] != null) {
                _dispersalMin = XMLutil.GetUInt32(node, "dispersalMinimum");
            }

            if(node["dispersalMaximum"] != null) {
                _dispersalMax = XMLutil.GetUInt32(node, "dispersalMaximum");
            }

            _dispersalHaltMinimum = 0;
            if(node["dispersalHaltMinimum"] != null) {
                _dispersalHaltMinimum = XMLutil.GetUInt32(node, "dispersalHaltMinimum");
            }

            _dispersalHaltTarget = 0;
            if(node["dispersalHaltTarget"] != null) {
                _dispersalHaltTarget = XMLutil.GetDouble(node, "dispersalHaltTarget");
            }

            _dispersalHaltMemory = 0;
            if(node["dispersalHaltMemory"] != null) {
                _dispersalHaltMemory = XMLutil.GetUInt32(node, "dispersalHaltMemory");
            }

            // Stopping criteria are inferred from memory: memory 0 gives false, and memory 3 gives
            // true whatever the halt target or minimum are.
            _useStoppingCriteria = !(_dispersalHaltMemory == 0);

            if(node["walkUpGradient"] != null) {
                _walkUpGradient = XMLutil.GetBool(node, "walkUpGradient");
            }

            if(node["getAutoCorrelationFromSpatialData"] != null) {
                _getAutoCorrelationFromSpatialData = XMLutil.GetBool(node, "getAutoCorrelationFromSpatialData");
            }

            if (node["attractionCoefficients"] != null) {
                string attractionCoefString = XMLutil.GetString(node, "attractionCoefficients");
                // The string is split into numbers; "-1 -1 2 100" yields four values, while "1 2
                // 3" leaves one missing and throws.
                double[] values = ParseString.ToDoubleArray(attractionCoefString);
                int missing = 4 - values.Length;
                if(missing > 0) {
                    string message = string.Format("Missing {0} attraction coefficients.", missing);
                    throw new HexSimDomain.HexSimException(message);
                }

                // ignore any more
                _repulsionMax = values[0];
                _repulsionMin = values[1];
                _attractionMin = values[2];
                _attractionMax = values[3];
            }

            if(node["dispersalAutoCorrelation"] != null) {
                _dispersalAutoCorrelation = XMLutil.GetDouble(node, "dispersalAutoCorrelation");
            }

            if(node["trendPeriod"] != null) {
                _trendPeriod = XMLutil.GetUInt32(node, "trendPeriod");
            }

            // This must run after dispersalMaximum and dispersalHaltMinimum are read, because the
            // Fixed case overwrites both.
            switch(probDist) {
                case Move.ProbabilityDistribution.Fixed:
                    // Fixed becomes a Uniform range with equal bounds: with maximum 10, minimum
                    // and halt minimum both become 10.
                    _dispersalMin = _dispersalMax;
                    _dispersalHaltMinimum = _dispersalMax;
                    _probDistribution = Move.ProbabilityDistribution.Uniform;
                    break;

                default:
                    _probDistribution = probDist;
                    break;
            }

            // Reset first so an absent element gives zero instead of any earlier value.
            _resourceTarget = 0;
            if (node["resourceTarget"] != null) {
                _resourceTarget = XMLutil.GetFloat(node, "resourceTarget");
            }

            if (node["maximumLocalSearchArea"] != null) {
                _explorationMax = XMLutil.GetUInt32(node, "maximumLocalSearchArea");
            }

            // ExplorationGoal is not user specified, obsolete
            if (node["explorationAlgorithm"] != null) {
                _explorationAlgorithm = (Move.Algorithm)XMLutil.GetEnum(node, "explorationAlgorithm", typeof(Move.Algorithm));
            }

            if (node["priorityExplore"] != null) {
                _priorityExplore = XMLutil.GetBool(node, "priorityExplore");
            }
        }

        public override void XMLOutput(XmlTextWriter xmlw) {
            // The base output comes first, and the children below follow it in the same element.
            base.XMLOutput(xmlw);

            // Always records the disperse-then-explore strategy; XMLInitialization does not read
            // this element.
            xmlw.WriteElementString("moveStrategy", Move.Strategy.disperseThenExplore.ToString());
            xmlw.WriteElementString("groupAffinity", _groupAffinityName);
            xmlw.WriteElementString("maximumExploreCount", MaximumExploreCount.ToString());
            // Written even when the series name is empty, unlike the barrier source below.
            _dispersalSpatialData.XMLOutput(xmlw, "dispersalSpatialData");

            if(!string.IsNullOrEmpty(_barrierSeries.SeriesName)) {
                _barrierSeries.XMLOutput(xmlw, "barrierSeries");
            }

            xmlw.WriteElementString("walkUpGradient", XMLutil.MakeString(_walkUpGradient));
            xmlw.WriteElementString("getAutoCorrelationFromSpatialData", XMLutil.MakeString(_getAutoCorrelationFromSpatialData));
            xmlw.WriteElementString("probabilityDistribution", _probDistribution.ToString());
            xmlw.WriteElementString("logNormalMean", XMLutil.MakeString(_logNormalMean));
            xmlw.WriteElementString("logNormalStandardDeviation", XMLutil.MakeString(_logNormalSdev));
            xmlw.WriteElementString("dispersalMinimum", DispersalMinimum.ToString()); // forever backwards compatible
            xmlw.WriteElementString("dispersalMaximum", DispersalMaximum.ToString()); // forever backwards compatible

            // Halt settings are only written when active; on reload their absence resets all three
            // to zero and turns stopping criteria off.
            if(UseStoppingCriteria && _dispersalHaltMemory > 0) {
                xmlw.WriteElementString("dispersalHaltMinimum", _dispersalHaltMinimum.ToString());
                xmlw.WriteElementString("dispersalHaltTarget", XMLutil.MakeString(_dispersalHaltTarget));
                xmlw.WriteElementString("dispersalHaltMemory", _dispersalHaltMemory.ToString());
            }

            // Written from the derived property, so it tracks MaximumExploreCount and is not read
            // back.
            xmlw.WriteElementString("avoidExploredArea", XMLutil.MakeString(AvoidExploredArea));

            StringBuilder builder = new StringBuilder();
            // Each coefficient is rounded to five decimals with midpoints away from zero and then
            // formatted with F5, so the four space-separated values read back through ParseString
            // in XMLInitialization.
            double roundedValue = Math.Round(_repulsionMax, 5, MidpointRounding.AwayFromZero);
            builder.Append(XMLutil.MakeString("F5", roundedValue));
            roundedValue = Math.Round(_repulsionMin, 5, MidpointRounding.AwayFromZero);
            builder.AppendFormat(" {0}", XMLutil.MakeString("F5", roundedValue));
            roundedValue = Math.Round(_attractionMin, 5, MidpointRounding.AwayFromZero);
            builder.AppendFormat(" {0}", XMLutil.MakeString("F5", roundedValue));
            roundedValue = Math.Round(_attractionMax, 5, MidpointRounding.AwayFromZero);
            builder.AppendFormat(" {0}", XMLutil.MakeString("F5", roundedValue));
            xmlw.WriteElementString("attractionCoefficients", builder.ToString());

            xmlw.WriteElementString("dispersalAutoCorrelation", XMLutil.MakeString(_dispersalAutoCorrelation));
            xmlw.WriteElementString("trendPeriod", TrendPeriod.ToString());
            xmlw.WriteElementString("resourceTarget", XMLutil.MakeString(_resourceTarget));
            xmlw.WriteElementString("maximumLocalSearchArea", MaximumLocalSearchArea.ToString());
            // The fixed exploration goal is written for readers of the file, even though loading
            // ignores it.
            xmlw.WriteElementString("explorationGoal", _explorationGoal.ToString());
            xmlw.WriteElementString("explorationAlgorithm", _explorationAlgorithm.ToString());
            xmlw.WriteElementString("priorityExplore", XMLutil.MakeString(_priorityExplore));

            // Two end tags are written here, so two elements must still be open at this point, or
            // the XmlWriter throws.
            xmlw.WriteEndElement();

            xmlw.WriteEndElement();
        }

        public MethodResult ValidBarriers(bool allowUnspecified) {
            // The barrier source does its own check against the scenario; a true allowUnspecified
            // lets an empty barrier name pass.
            return _barrierSeries.ValidSpatialDataSource(TheScenario, allowUnspecified);
        }

        public MethodResult ValidMaximumExploreCount() {
            MethodResult result = new MethodResult(true);
            if(_maximumExploreCount < 1) {
                result.SetStatus(MethodResult.FailLevel.Error, "Maximum Explore Count must be at least one.");
            }
            return result;
        }

        public MethodResult ValidGroupAffinity() {
            MethodResult valid = new MethodResult(true);
            // An empty name fails without a lookup; any other name must refer to an affinity of
            // the group subtype.
            if(_groupAffinityName == "") {
                valid.SetStatus(MethodResult.FailLevel.Error, "Group Affinity name cannot be left unspecified.");
            } else {
                valid = this.ValidAffinityReference(_groupAffinityName, AffinitySubType.group);
            }
            return valid;
        }

        public MethodResult ValidDispersalMinimum() {
            MethodResult valid = new MethodResult(true);
            // The range check is skipped for Fixed, where the bounds are made equal on load.
            if((_probDistribution != Move.ProbabilityDistribution.Fixed)
                 && (_dispersalMin > _dispersalMax)) {
                valid.Status = false;
                valid.Text = "Dispersal Minimum exceeds Maximum.";
            }

            return valid;
        }

        public MethodResult ValidDispersalMaximum() {
            // validate is not zero, is at least the minimum when using a range.

            MethodResult result = new MethodResult(true);

            // Two checks are combined: max 0 fails the first, and max 5 with min 8 fails the
            // second; under Fixed only the first applies.
            bool valid = _dispersalMax != 0;
            string ifErrorMessage = "Dispersal Maximum is less than one.";
            result = new MethodResult(valid, "", ifErrorMessage);
            if(_probDistribution != Move.ProbabilityDistribution.Fixed) {
                valid = _dispersalMax >= _dispersalMin;
                ifErrorMessage = "Dispersal Maximum is less than Minimum.";
                result.AND(new MethodResult(valid, "", ifErrorMessage));
            }

            return result;
        }

        public MethodResult ValidProbabilityDistribution() {
            MethodResult valid = new MethodResult(true);
            // Fixed is also rejected here, though XMLInitialization never stores it, so it can
            // only arrive through the ProbDistribution setter.
            if(_probDistribution == Move.ProbabilityDistribution.unspecified) {
                valid.SetStatus(MethodResult.FailLevel.Error, "Probability distribution cannot be left unspecified.");
            }
            else if(_probDistribution == Move.ProbabilityDistribution.Fixed) {
                valid.SetStatus(MethodResult.FailLevel.Error, string.Format("Probability distribution {0} is no longer supported.",
                                AttributeUtils.GetDescription(Move.ProbabilityDistribution.Fixed)));
            }

            return valid;
        }

        public MethodResult ValidDispersalAutoCorrelation() {
            MethodResult valid = new MethodResult(true);
            // The accepted range is 0 to 1 inclusive, the fraction that
            // DispersalAutoCorrelationPercent shows as 0 to 100.
            if(_dispersalAutoCorrelation < 0) {
                valid.Status = false;
                valid.Text = "Auto Correlation is less than zero.";
            }
            else if(_dispersalAutoCorrelation > 1) {
                valid.Status = false;
                valid.Text = "Auto Correlation is greater than one.";
            }

            return valid;
        }

        public MethodResult ValidDispersalAutoCorrelationPercent() {
            MethodResult valid = new MethodResult(true);
            // The same bounds as ValidDispersalAutoCorrelation, checked on the percent scale, so
            // 1.0 stored reads 100 and passes.
            if(this.DispersalAutoCorrelationPercent < 0) {
                valid.Status = false;
                valid.Text = "Auto Correlation is less than 0%.";
            } else if(DispersalAutoCorrelationPercent > 100) {
                valid.Status = false;
                valid.Text = "Auto Correlation is greater than 100%.";
            }

            return valid;
        }

        public MethodResult ValidLogNormalMean() {
            MethodResult valid = new MethodResult(true);
            // The mean is only checked under LogNormal; for other distributions any value passes.
            if(_probDistribution == Move.ProbabilityDistribution.LogNormal) {
                if(this.LogNormalMean <= 0) {
                    valid.Status = false;
                    valid.Text = "LogNormal mean must be greater than zero.";
                }
            }

            return valid;
        }

        public MethodResult ValidLogNormalStandardDeviation() {
            MethodResult valid = new MethodResult(true);
            if(_probDistribution == Move.ProbabilityDistribution.LogNormal) {
                // Under LogNormal the deviation must be strictly above one, so exactly 1.0 fails.
                if(this.LogNormalStandardDeviation <= 1) {
                    valid.Status = false;
                    valid.Text = "LogNormal standard deviation must be greater than one.";
                }
            }

            return valid;
        }

        public MethodResult ValidTrendPeriod() {
            MethodResult valid = new MethodResult(true);
            // A trend period of zero is the only failing value for this unsigned field.
            if(TrendPeriod < 1) {
                valid.SetStatus(MethodResult.FailLevel.Error, "Trend period must be one or more.");
            }
            return valid;
        }

        /// <summary>
        /// Repulsion Maximum may not exceed Repulsion Minimum.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidRepulsionMaximum() {
            MethodResult valid = new MethodResult(true);

            // Repulsion max must not be above repulsion min: the defaults −1 and −1 pass, while 3
            // and 2 fail.
            bool test = this.RepulsionMaximum <= RepulsionMinimum;
            string ifFalse = "Repulsion Maximum exceeds Repulsion Minimum.";
            valid = new MethodResult(test, "", ifFalse);

            return valid;
        }

        /// <summary>
        /// Repulsion Minimum may not exceed Attraction Minimum.
        /// Ok to be equal, but not exceed.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidRepulsionMinimum() {
            MethodResult valid = new MethodResult(true);

            bool test = RepulsionMinimum <= AttractionMinimum;
            string ifFalse = "Repulsion Minimum exceeds Attraction Minimum.";
            valid = new MethodResult(test, "", ifFalse);

            return valid;
        }

        public MethodResult ValidAttractionMinimum() {
            MethodResult valid = new MethodResult(true);
            // Attraction min must be positive and no greater than attraction max: 0 fails the
            // first test, and 150 with max 100 fails the second.
            if(_attractionMin <= 0) {
                valid.SetStatus(MethodResult.FailLevel.Error, "Attraction Minimum is less than one.");
            } else if(_attractionMin > _attractionMax) {
                valid.SetStatus(MethodResult.FailLevel.Error, "Attraction Minimum exceeds Attraction Maximum.");
            }

            return valid;
        }

        public MethodResult ValidAttractionMultiplier() {
            MethodResult valid = new MethodResult(true);
            return valid;
        }

        public MethodResult ValidDispersalHaltTarget() {
            MethodResult valid = new MethodResult(true);
            // Skipped when stopping criteria are off, so a zero target is then accepted.
            if(UseStoppingCriteria) {
                if(_dispersalHaltTarget <= 0) {
                    valid.SetStatus(MethodResult.FailLevel.Error, "Stopping Criteria minimum resource must be greater than zero.");
                }
            }
            return valid;
        }

        public MethodResult ValidDispersalHaltMemory() {
            MethodResult valid = new MethodResult(true);
            // Only checked with stopping criteria on; after a load that flag already means memory
            // is non-zero, so this mainly catches values set through the properties.
            if(UseStoppingCriteria) {
                if(_dispersalHaltMemory < 1) {
                    valid.SetStatus(MethodResult.FailLevel.Error, "Stopping Criteria path length is less than one.");
                }
            }
            return valid;
        }

        public MethodResult ValidDispersalHaltMinimum() {
            MethodResult valid = new MethodResult(true);
            // With stopping criteria on, the step at which halting may begin must be one or later.
            if(UseStoppingCriteria) {
                if(_dispersalHaltMinimum < 1) {
                    valid.SetStatus(MethodResult.FailLevel.Error, "Stopping Criteria beginning dispersal step is less than one.");
                }
            }
            return valid;
        }

        public MethodResult ValidResourceTarget() {
            MethodResult valid = new MethodResult(true);
            // Zero and negative targets both fail.
            if(_resourceTarget <= 0) {
                valid.SetStatus(MethodResult.FailLevel.Error, "Resource Target must be greater than zero.");
            }
            return valid;
        }

        public MethodResult ValidMaximumLocalSearchArea() {
            MethodResult valid = new MethodResult(true);
            // Counted in hexagons; zero fails.
            if(_explorationMax < 1) {
                valid.SetStatus(MethodResult.FailLevel.Error, "Maximum local search area must be at least one hexagon.");
            }
            return valid;
        }

        public MethodResult ValidExplorationGoal() {
            MethodResult valid = new MethodResult(true);
            // The goal is fixed in the constructor to EstablishGroup, so this reports an error
            // only if that constructor value changes.
            if(_explorationGoal == Move.Goal.unspecified) {
                valid.SetStatus(MethodResult.FailLevel.Error, "Exploration Goal cannot be left unspecified.");
            }
            return valid;
        }

        public MethodResult ValidExplorationAlgorithm() {
            MethodResult valid = new MethodResult(true);
            // Adaptive is the constructor default; only an unspecified value loaded from XML or
            // set through the property fails.
            if(_explorationAlgorithm == Move.Algorithm.unspecified) {
                valid.SetStatus(MethodResult.FailLevel.Error, "Exploration Algorithm cannot be left unspecified.");
            }
            return valid;
        }

        protected override MethodResult ValidEventSpecificParameters() {
            // Each check is ANDed into one result, starting from the group affinity check;
            // barriers are validated with unspecified allowed.
            MethodResult valid = this.ValidGroupAffinity();
            valid.AND(this.ValidMaximumExploreCount());
            valid.AND(this.ValidBarriers(true));
            valid.AND(this.ValidProbabilityDistribution());
            valid.AND(this.ValidLogNormalMean());
            valid.AND(this.ValidLogNormalStandardDeviation());
            valid.AND(this.ValidDispersalMaximum());
            valid.AND(this.ValidRepulsionMaximum());
            valid.AND(this.ValidRepulsionMinimum());
            valid.AND(this.ValidAttractionMinimum());
            valid.AND(this.ValidDispersalHaltTarget());
            valid.AND(this.ValidDispersalHaltMemory());
            valid.AND(this.ValidDispersalHaltMinimum());
            valid.AND(this.ValidDispersalAutoCorrelation());
            valid.AND(this.ValidTrendPeriod());
            valid.AND(this.ValidMaximumLocalSearchArea());
            valid.AND(this.ValidExplorationGoal());
            valid.AND(this.ValidExplorationAlgorithm());

            // The dispersal source is checked against the scenario separately, and on failure its
            // text is replaced with one fixed message before it joins the others.
            MethodResult rdsValid = DispersalSpatialData.ValidForSimulation(TheScenario);

            if(!(bool)rdsValid) {
                rdsValid.Text = "The Dispersal spatial data source is invalid.";
            }

            valid.AND(rdsValid);

            return valid;
        }

        protected override void SetDefaultLogParameters() {
            base.SetDefaultLogParameters();
            // Adds group-affinity logging to whatever defaults the base class sets.
            this.SetLogParameter(LogParams.logGroupAffinity, true);
        }

        /// <summary>
        /// Process renamed events by the managed object.
        /// </summary>
        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e) {
            // Only renames that keep the time step are applied to the dispersal source, and a
            // dependency change is then raised.
            if(e.OldTimeStep == e.NewTimeStep) {
                this.DispersalSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, this.TheScenario);
                this.OnDependencyChanged(new System.EventArgs());
            }
        }

        /// <summary>
        /// Updates reference information based on the message provided by the external object.
        /// </summary>
        protected override void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e) {
            // When the added series has the name this event already refers to, the scenario
            // records a spatial data reference to it.
            if(this.DispersalSpatialData.SeriesName == e.NewName) {
                this.TheScenario.AddSpatialDataReference(e.NewName);
            }
        }

        /// <summary>
        /// Process renamed events by the managed object.
        /// </summary>
        protected override void BMgr_Renamed(object sender, SpatialRenamedEventArgs e) {
            // Same-time-step renames update the barrier source; unlike the dispersal handler, no
            // dependency change is raised here.
            if(e.OldTimeStep == e.NewTimeStep) {
                this._barrierSeries.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, this.TheScenario);
            }
        }

        /// <summary>
        /// Updates reference information based on the message provided by the external object.
        /// </summary>
        protected override void BMgr_Added(object sender, SpatialSeriesChangedEventArgs e) {
            // A barrier series added under the name this event uses is registered with the
            // scenario as a Barrier reference.
            if(this._barrierSeries.SeriesName == e.NewName) {
                this.TheScenario.AddReference(e.NewName, SeriesType.Barrier);
            }
        }

        void AffinitiesData_Renamed(object sender, RenamedEventArgs e) {
            // Only a rename of the affinity this event points at changes the stored name, but
            // listeners are notified after every affinity rename.
            if(_groupAffinityName == e.OldName) {
                _groupAffinityName = e.NewName;
            }

            this.OnDependencyChanged(new EventArgs());
        }
    }
}
