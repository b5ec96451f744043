/*
 * Holds the settings that govern range formation, fills them with defaults on construction, and
 * reads them from or writes them to an XML element. After a load or edit, the Valid... methods
 * check each setting, several of them against the hexagon grid and barrier list of the scenario
 * workspace. ValidForSimulation runs those checks together. Clone gives a copy whose spatial
 * sources and resource targets are separate objects but which shares the same scenario. The
 * resource-target settings are kept in a ResourceTargets object, and the trait-name methods pass
 * straight through to it.
 */
using System;
using System.Xml;
using System.Text;

namespace HexSimDomain {
    /// <summary>
    /// The RangeParameters class provides data members to hold range parameters.
    /// RangeParameters inherit from ICloneable.
    /// </summary>
    public class RangeParameters : ICloneable {
        /// <summary>
        /// Default for RangeThreshold, set by the constructor.
        /// </summary>
        private const double DEFAULT_RANGE_MINIMUM = 0.0;

        /// <summary>
        /// Source of the range spatial data; its series name is set to empty when the XML has no
        /// rangeSpatialData element.
        /// </summary>
        private SpatialDataSource _rangeSpatialData;
        /// <summary>
        /// Barrier source, created with SeriesType.Barrier; an empty series name means no barriers
        /// were chosen.
        /// </summary>
        private SpatialDataSource _barrierSeries;
        private double _rangeThreshold; // lowest similarity resulting in a non-zero state
        private int _maxIndivInGroup; // maximum combined number of individuals in the group
        private double _maxRangeDistance;
        private double _maxRangeHectares;
        private ResourceTargets _rtData;
        private double _resourcesTarget; // optimal score
        private double _minRangeResource;
        /// <summary>
        /// Stored as a fraction; FloaterResourcePercentage reads and writes the same field scaled
        /// by 100, so 0.25 here shows as 25.
        /// </summary>
        private double _floaterResourceFraction;
        private bool _isCompetitive;
        private double _competitiveFraction;
        /// <summary>
        /// Read by the validators for the grid, the hexagon area and the barriers manager; Clone
        /// copies this reference, so a clone shares the scenario.
        /// </summary>
        private Scenario _scenario;

        #region Properties
        public SpatialDataSource RangeSpatialData { // range data for habitat
            get { return _rangeSpatialData; }
        }
        public SpatialDataSource Barriers {
            get { return _barrierSeries; }
        }
        public double RangeThreshold {
            get { return _rangeThreshold; }
            set { _rangeThreshold = value; }
        }
        public int MaxIndivInGroup {
            get { return _maxIndivInGroup; }
            set { _maxIndivInGroup = value; }
        }
        public double MaxRangeSpan {
            get { return _maxRangeDistance; }
            set { _maxRangeDistance = value; }
        }
        public double MaxRangeHectares {
            get { return _maxRangeHectares; }
            set { _maxRangeHectares = value; }
        }
        public ResourceTargets ResourceTargetData {
            get { return _rtData; }
            set { _rtData = value; }
        }
        public double ResourcesTarget {
            get { return _resourcesTarget; }
            set { _resourcesTarget = value; }
        }
        public double MinRangeResource {
            get { return _minRangeResource; }
            set { _minRangeResource = value; }
        }
        public double FloaterResourceFraction {
            get { return _floaterResourceFraction; }
            set { _floaterResourceFraction = value; }
        }
        /// <summary>
        /// Percentage view of _floaterResourceFraction: setting 40 stores 0.4.
        /// </summary>
        public double FloaterResourcePercentage {
            get { return _floaterResourceFraction * 100.0; }
            set { _floaterResourceFraction = value / 100.0; }
        }
        public bool IsCompetitive {
            get { return _isCompetitive; }
            set { _isCompetitive = value; }
        }
        public double CompetitiveFraction {
            get { return _competitiveFraction; }
            set { _competitiveFraction = value; }
        }
        /// <summary>
        /// Percentage view of _competitiveFraction: setting 15 stores 0.15.
        /// </summary>
        public double CompetitivePercentage {
            get { return _competitiveFraction * 100.0; }
            set { _competitiveFraction = value / 100.0; }
        }
        public Scenario TheScenario {
            get { return _scenario; }
        }
        #endregion Properties

        #region RangeParameters implementation
        /// <summary>
        /// Sets defaults in which groups hold one individual and range sizes are zero; it also
        /// creates empty spatial sources and resource targets, so the XML and Clone code can use
        /// them without null checks.
        /// </summary>
        public RangeParameters(Scenario scenario) {
            _scenario = scenario;
            // Default values
            RangeThreshold = DEFAULT_RANGE_MINIMUM;
            MaxIndivInGroup = 1; // by default, individuals not searching in pairs
            MaxRangeSpan = 0;
            MaxRangeHectares = 0;
            ResourcesTarget = 0.0; // 0.0 mean no range calculations
            _barrierSeries = new SpatialDataSource(SeriesType.Barrier);
            _rangeSpatialData = new SpatialDataSource();
            _rtData = new ResourceTargets();
            MinRangeResource = 0.0;
            FloaterResourceFraction = 0.0;
            IsCompetitive = false;
            CompetitiveFraction = 0.0;
        }
        /// <summary>
        /// Provides an explicit virtual clone interface (override of MemberwiseClone).
        /// </summary>
        public virtual object Clone() {
            // MemberwiseClone copies every field, including references; the next three lines
            // replace the two spatial sources and the resource targets with their own Clone
            // results, so edits to the copy do not reach those objects of the original.
            RangeParameters newparams = (RangeParameters)(this.MemberwiseClone());
            newparams._rangeSpatialData = (SpatialDataSource)this.RangeSpatialData.Clone();
            newparams.ResourceTargetData = (ResourceTargets)this.ResourceTargetData.Clone();
            newparams._barrierSeries = (SpatialDataSource)this._barrierSeries.Clone();
            return newparams;
        }
        /// <summary>
        /// Missing optional elements are handled two ways: resourcesTarget, resource targets,
        /// isCompetitive and competitiveFraction are reset first, while minRangeResource and
        /// floaterResourceFraction keep whatever value the object already holds; the four range
        /// values are always read through XMLutil.
        /// </summary>
        public void XMLInitialization(XmlNode node, PopParameters popSource) {
            // Reset so a value from an earlier load does not survive when the element is absent.
            _resourcesTarget = 0.0;
            if (node["resourcesTarget"] != null) {
                ResourcesTarget = XMLutil.GetDouble(node, "resourcesTarget");
            }
            // Get resource target data before determining valid range threshold
            _rtData.Clear();
            if (node["resourceTargets"] != null) {
                _rtData.XMLInitialization(node["resourceTargets"], popSource);
            }
            RangeThreshold = XMLutil.GetDouble(node, "rangeThreshold");
            MaxIndivInGroup = XMLutil.GetInt32(node, "maxIndivInGroup");
            MaxRangeSpan = XMLutil.GetDouble(node, "maxRangeDistance");
            MaxRangeHectares = XMLutil.GetDouble(node, "maxRangeHectares");
            if (node["rangeSpatialData"] != null) {
                RangeSpatialData.XMLInitialization(node["rangeSpatialData"]);
            } else {
                // An empty name marks the source as unset; ValidRangeSpatialData reports that as a
                // failure.
                RangeSpatialData.SetSeriesName("");
            }
            if (node["rangeBarriers"] != null) {
                _barrierSeries.XMLInitialization(node["rangeBarriers"]);
            } else {
                // An empty name means no barriers; XMLOutput then skips the rangeBarriers element,
                // and ValidForSimulation accepts it.
                _barrierSeries.SetSeriesName("");
            }
            if (node["minRangeResource"] != null) {
                MinRangeResource = XMLutil.GetDouble(node, "minRangeResource");
            } // do not change from default if not specified.
            if (node["floaterResourceFraction"] != null) {
                FloaterResourceFraction = XMLutil.GetDouble(node, "floaterResourceFraction");
            } // do not change from default if not specified.
            // Reset before the optional read, as with competitiveFraction below, so these two do
            // not carry over from an earlier load.
            _isCompetitive = false;
            if (node["isCompetitive"] != null) {
                _isCompetitive = XMLutil.GetBool(node, "isCompetitive");
            }
            _competitiveFraction = 0.0;
            if( node["competitiveFraction"]!= null) {
                _competitiveFraction = XMLutil.GetDouble(node, "competitiveFraction");
            }
        }
        /// <summary>
        /// Writes each value under the element name XMLInitialization reads; MaxRangeSpan goes out
        /// as maxRangeDistance. The order differs from the read order, which is harmless because
        /// the reader looks children up by name.
        /// </summary>
        public void XMLOutput(XmlTextWriter xmlw, string element) {
            xmlw.WriteStartElement(element);
            xmlw.WriteElementString("resourcesTarget", XMLutil.MakeString(ResourcesTarget));
            xmlw.WriteElementString("rangeThreshold", XMLutil.MakeString(RangeThreshold));
            xmlw.WriteElementString("maxIndivInGroup", MaxIndivInGroup.ToString());
            xmlw.WriteElementString("maxRangeDistance", XMLutil.MakeString(MaxRangeSpan));
            xmlw.WriteElementString("maxRangeHectares", XMLutil.MakeString(MaxRangeHectares));
            RangeSpatialData.XMLOutput(xmlw, "rangeSpatialData");
            // Writes barriers only when a series is named; on reading, the missing element gives
            // back the empty name.
            if (!string.IsNullOrEmpty(_barrierSeries.SeriesName)) {
                _barrierSeries.XMLOutput(xmlw, "rangeBarriers");
            }
            xmlw.WriteElementString("minRangeResource", XMLutil.MakeString(MinRangeResource));
            xmlw.WriteElementString("floaterResourceFraction", XMLutil.MakeString(FloaterResourceFraction));
            _rtData.XMLOutput(xmlw, "resourceTargets");
            xmlw.WriteElementString("isCompetitive", XMLutil.MakeString(_isCompetitive));
            xmlw.WriteElementString("competitiveFraction", XMLutil.MakeString(_competitiveFraction));
            xmlw.WriteEndElement();
        }
        /// <summary>
        /// Builds a multi-line summary with ResourcesTarget labelled OptimumHabitat; floater
        /// preemption shows as both fraction and percent, for example "FloaterResourceFraction=0.25
        /// (25%)". Barriers, competition and resource targets are left out.
        /// </summary>
        public string AsString() {
            StringBuilder bld = new StringBuilder("RangeParameters:");
            bld.AppendFormat("\n{0}", _rangeSpatialData.AsString());
            bld.AppendFormat("\nRangeThreshold={0}", RangeThreshold);
            bld.AppendFormat("\nMaxIndivInGroup={0}", MaxIndivInGroup);
            bld.AppendFormat("\nMaxRangeSpan={0}", MaxRangeSpan);
            bld.AppendFormat("\nMaxRangeHectares={0}", MaxRangeHectares);
            bld.AppendFormat("\nOptimumHabitat={0}", ResourcesTarget);
            bld.AppendFormat("\nMinRangeResource={0}", MinRangeResource);
            bld.AppendFormat("\nFloaterResourceFraction={0}", FloaterResourceFraction);
            bld.AppendFormat(" ({0}%)", FloaterResourcePercentage);
            return bld.ToString();
        }

        /// <summary>
        /// Trait-name upkeep only touches the resource targets, the one member here that refers to
        /// traits.
        /// </summary>
        public void ChangeTraitName(string oldName, string newName) {
            _rtData.ChangeTraitName(oldName, newName);
        }

        /// <summary>
        /// Remove traitName where ever it is used.
        /// </summary>
        public void RemoveTraitName(string traitName,PopParameters popSource) {
            _rtData.RemoveTraitName(traitName, popSource);
        }

        public void UpdateTraitsAndCombinations(PopParameters popSource) {
            _rtData.UpdateTraitsAndCombinations(popSource);
        }

        #region MethodResult Valid... functions

        /// <summary>
        /// Passes only when at least one individual is allowed per group.
        /// </summary>
        public MethodResult ValidMaxIndivInGroup() {
            return new MethodResult(MaxIndivInGroup > 0,"", "Maximum Individuals in Group is less than 1");
        }

        /// <summary>
        /// With a valid grid, the span is limited only when the hectare limit allows two or more
        /// hexagons. Example: 1 ha hexagons, MaxRangeHectares 3, HexWidth 100 and span 50 fail,
        /// because a span under one hex width cannot reach a second hexagon. Without a valid grid,
        /// only a negative span fails.
        /// </summary>
        public MethodResult ValidMaxRangeDistance() {
            MethodResult tmpRes = new MethodResult(true);
            if (_scenario.WSMgr.Grid.Valid) {
                if (MaxRangeHectares >= (2 * _scenario.WSMgr.HexagonHectares) && MaxRangeSpan < _scenario.WSMgr.Grid.HexWidth) {
                    tmpRes.Status = false;
                    tmpRes.Text = "Maximum Range Span must equal or exceed " + _scenario.WSMgr.Grid.HexWidth.ToString()
                        + " meters\nto allow a range area larger than one hexagon";
                }
            } else {
                if (MaxRangeSpan < 0) {
                    tmpRes.Status = false;
                    tmpRes.Text = "Maximum Range Span is less than zero.";
                }
            }
            return tmpRes;
        }

        /// <summary>
        /// With a valid grid, the limit must cover at least one hexagon's area; without one, only a
        /// negative value fails. No upper bound is checked.
        /// </summary>
        public MethodResult ValidMaxRangeHectares() {
            MethodResult tmpRes = new MethodResult(true);
            if (_scenario.WSMgr.Grid.Valid) {
                if (MaxRangeHectares < _scenario.WSMgr.HexagonHectares) {
                    tmpRes.Status = false;
                    tmpRes.Text = "Maximum Range Hectares is less than the area (" + _scenario.WSMgr.HexagonHectares.ToString()
                        + " hectares) in one hexagon.";
                }
            } else if (MaxRangeHectares < 0) {
                tmpRes.Status = false;
                tmpRes.Text = "Maximum Range Hectares is less than zero.";
            }
            return tmpRes;
        }

        public MethodResult ValidResourcesTarget() {
            return new MethodResult(ResourcesTarget >= 0,"", "Optimum Habitat value is less than zero.");
        }

        public MethodResult ValidMinRangeResource() {
            return new MethodResult(MinRangeResource >= 0, "", "Minimum Range Score is less than zero.");
        }

        /// <summary>
        /// Both ends are inclusive, so 0 and 1 pass. The two checks cannot both fail for one value,
        /// so at most one message is set.
        /// </summary>
        public MethodResult ValidFloaterResourceFraction() {
            MethodResult tmpRes = new MethodResult(true);
            if (FloaterResourceFraction > 1.0) {
                tmpRes.Status = false;
                tmpRes.Text = "Floater Preemption value is greater than one.";
            }
            if (FloaterResourceFraction < 0) {
                tmpRes.Status = false;
                tmpRes.Text = "Floater Preemption value is less than zero.";
            }
            return tmpRes;
        }

        /// <summary>
        /// The same rule in percent; since the percentage is derived from the fraction, it agrees
        /// with ValidFloaterResourceFraction.
        /// </summary>
        public MethodResult ValidFloaterResourcePercentage() {
            MethodResult tmpRes = new MethodResult(true);
            if (FloaterResourcePercentage > 100.0) {
                tmpRes.Status = false;
                tmpRes.Text = "Floater Preemption value is more than 100%.";
            }
            if (FloaterResourcePercentage < 0) {
                tmpRes.Status = false;
                tmpRes.Text = "Floater Preemption value is less than zero.";
            }
            return tmpRes;
        }

        /// <summary>
        /// Checked only when competition is on. The stored fraction is tested against [0, 1], while
        /// the message is given in percent.
        /// </summary>
        public MethodResult ValidCompetitivePercentage() {
            MethodResult tmpRes = new MethodResult(true);
            if (_isCompetitive) {
                if ((_competitiveFraction < 0) || (_competitiveFraction > 1.0)) {
                    tmpRes.SetStatus(MethodResult.FailLevel.Error, "Competitive Resources Percentage must be in the range [0.0, 100.0]");
                }
            }
            return tmpRes;
        }

        /// <summary>
        /// A named series must exist in the workspace barriers manager; an empty name passes only
        /// when allowUnspecified is true.
        /// </summary>
        public MethodResult ValidBarriers(bool allowUnspecified) {
            MethodResult res = new MethodResult(true);
            BarriersManager barriersMgr = _scenario.WSMgr.BMgr;
            if (_barrierSeries.SeriesName != "") {
                res.Status = barriersMgr.Contains(_barrierSeries.SeriesName);
                if (!res) {
                    res.Text = "Barrier series name not in workspace.";
                }
            } else {
                if (!allowUnspecified) {
                    res.Status = false;
                    res.Text = "This barrier series cannot be left unspecified.";
                }
            }
            return res;
        }

        public MethodResult ValidRangeSpatialData() {
            // The source's own checks run first; an empty series name then adds a failure on top
            // of them.
            MethodResult res = RangeSpatialData.ValidSpatialDataSource(_scenario, true);
            if (RangeSpatialData.SeriesName == "") {
                res.AND(new MethodResult(false, "Range Spatial Data is not set."));
            }
            return res;
        }

        /// <summary>
        /// Folds each check into one result with AND. Barriers are checked with allowUnspecified
        /// true, and ValidResourcesTarget and ValidFloaterResourcePercentage are not called here.
        /// On failure, a heading is put before the collected text.
        /// </summary>
        public MethodResult ValidForSimulation(PopParameters popSource) {
            MethodResult valid = new MethodResult(true);
            valid.AND(ValidMaxIndivInGroup());
            valid.AND(ValidMaxRangeDistance());
            valid.AND(ValidMaxRangeHectares());
            valid.AND(_rtData.ValidForSimulation(popSource));
            valid.AND(ValidMinRangeResource());
            valid.AND(ValidFloaterResourceFraction());
            valid.AND(ValidCompetitivePercentage());
            valid.AND(ValidBarriers(true));
            valid.AND(ValidRangeSpatialData());
            if (!valid) {
                valid.Text = "Invalid Range Data:\n" + valid.Text;
            }
            return valid;
        }

        #endregion // MethodResult Valid... functions
        #endregion // RangeParameters implementation
    }
}
