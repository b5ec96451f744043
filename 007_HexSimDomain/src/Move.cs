/*
 * Holds the settings of a terrestrial movement event: the strategy (dispersal, exploration,
 * migration or rebuilding explored areas), the dispersal distance distribution, stopping criteria,
 * attraction and repulsion coefficients, exploration goal and algorithm, and the names of the
 * spatial data, barriers, accumulator, traits and affinities it refers to. XMLInitialization fills
 * these from a move event node, supplying defaults and translating older values, and XMLOutput
 * writes back only the elements the current strategy uses. ValidEventSpecificParameters picks
 * per-parameter checks by strategy and merges them with AND. While a population is attached,
 * rename handlers on its traits, accumulators and affinities, plus the spatial and barrier manager
 * overrides, keep the stored names current.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Xml;


namespace HexSimDomain {
	[Description("Movement")]
	[ControlType("HexSimGUI.MoveCtrl")]
	[PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
	public class Move : HexSimTraitsEvent {
		/// <summary>
		/// Fixed is still accepted on load: XMLInitialization turns it into Uniform with minimum
		/// equal to maximum, and ValidProbabilityDistribution rejects it if it is set afterwards.
		/// </summary>
		public enum ProbabilityDistribution { [Description(">>> Unspecified <<<")] unspecified, [Description("Constant")] Fixed, [Description("Log Normal")] LogNormal, [Description("Uniform")] Uniform };
		/// <summary>
		/// Chooses which halt settings XMLOutput writes. quality writes the halt minimum, target
		/// and memory, and resistance writes resistanceThreshold. On load the choice is rebuilt
		/// from those values.
		/// </summary>
		public enum StoppingCriteria { [Description("None")] none, [Description("Quality")] quality, [Description("Resistance")] resistance }
		/// <summary>
		/// The strategy decides which other settings apply. onlyExplore and resetExplored turn off
		/// the dispersal spatial data and skip the dispersal checks and output, and onlyDisperse
		/// skips the exploration checks and output.
		/// </summary>
		public enum Strategy { [Description(">>> Unspecified <<<")] unspecified, [Description("Migration Then Exploration")] migrateThenExplore, [Description("Dispersal Then Exploration")] disperseThenExplore, [Description("Exploration Then Dispersal")] exploreThenDisperse, [Description("Dispersal Only")] onlyDisperse, [Description("Exploration Only")] onlyExplore, [Description("Construct Explored Areas")] resetExplored, }
		/// <summary>
		/// With unspecified or EstablishGroup the resource threshold is ignored, as shown by
		/// IgnoreResourceThresholdPercentage.
		/// </summary>
		public enum Goal { [Description(">>> Unspecified <<<")] unspecified, [Description("Start a New Group")] EstablishGroup, [Description("Join an Existing Group")] JoinGroup, [Description("Join Existing else Start New")] JoinThenEstablish, [Description("Start New else Join Existing")] EstablishThenJoin, [Description("Start New else Join Existing New")] EstablishThenJoinNew, [Description("Join Existing New else Start New")] JoinNewThenEstablish }
		public enum Algorithm { [Description(">>> Unspecified <<<")] unspecified, [Description("Adaptive")] Adaptive, [Description("Greedy")] Greedy, [Description("Uniform")] Uniform }
		/// <summary>
		/// Also returned by EventName, so the static and instance names always match.
		/// </summary>
		private static string _xmlElementName = "moveEvent";


		// GUI Move Parameters
		private SpatialDataSource _dispersalSpatialData;
		/// <summary>
		/// Its IsActive flag is the only storage behind UseMortalitySpatialData.
		/// </summary>
		private SpatialDataSource _mortalitySpatialData;
		/// <summary>
		/// Created with SeriesType.Barrier. It is written to XML only when it has a series name.
		/// </summary>
		private SpatialDataSource _barrierSeries;
		private Strategy _strategy;
		/// <summary>
		/// Validated against the strategy in ValidMaximumExploreCount. Together with the strategy
		/// it also decides AvoidExploredArea.
		/// </summary>
		private uint _maximumExploreCount;
		private bool _priorityExplore;
		/// <summary>
		/// Read and written only for the resetExplored strategy (see UseZeroExplored).
		/// </summary>
		private bool _zeroExplored;
		/// <summary>
		/// An empty string means no distance accumulator. Any other name must exist in the
		/// population's accumulators.
		/// </summary>
		private string _distanceAccumulatorName;
		private ProbabilityDistribution _probDistribution;
		private double _logNormalMean;
		private double _logNormalSdev;
		private uint _dispersalMin;
		private uint _dispersalMax;
		/// <summary>
		/// The halt target, memory and minimum are the quality stopping-criteria settings. On load
		/// they reset to zero when their elements are missing.
		/// </summary>
		private double _dispersalHaltTarget;
		private uint _dispersalHaltMemory;
		private uint _dispersalHaltMinimum;
		private bool _useStoppingCriteria;
		private StoppingCriteria _stoppingCriteria;
		private bool _walkUpGradient;
		private bool _getAutoCorrelationFromSpatialData;
		/// <summary>
		/// The four coefficients travel together in the attractionCoefficients element, in the
		/// order repulsion maximum, repulsion minimum, attraction minimum, attraction maximum.
		/// Validation requires them to be in ascending order.
		/// </summary>
		private double _repulsionMin;
		private double _repulsionMax;
		private double _attractionMin;
		private double _attractionMax;
		private double _attractionMultiplier;
		private uint _trendPeriod;
		/// <summary>
		/// Kept as a fraction from 0 to 1. DispersalAutoCorrelationPercent shows the same value
		/// scaled to 0 to 100.
		/// </summary>
		private double _dispersalAutoCorrelation;
		/// <summary>
		/// An empty string means dispersal uses no affinity, and then trendPeriod is written and
		/// validated instead.
		/// </summary>
		private string _dispersalUseAffinityName;
		private string _locationSelectorTraitName;
		private string _locationIndexTraitName;
		private double _resistanceThreshold;
		/// <summary>
		/// Exposed as MaximumLocalSearchArea and serialized as maximumLocalSearchArea.
		/// </summary>
		private uint _explorationMax;
		/// <summary>
		/// Kept as a percentage from 0 to 100. The XML resourceThreshold element holds the same
		/// value as a fraction.
		/// </summary>
		private double _resourceThresholdPercentage;
		private Goal _explorationGoal;
		private Algorithm _explorationAlgorithm;
		private string _explorationSetAffinityName;
		private bool _purgeAffinity;

		public static string XmlElementName {
			get { return _xmlElementName; }
		}
		public override string EventName {
			get { return _xmlElementName; }
		}
		public override PopParameters Population {
			get {
				return base.Population;
			}
			set {
				// When the same population is assigned again the guard skips everything, so the
				// handlers are not subscribed a second time.
				if (_pop != value) {
					if (_pop != null) {
						// Handlers come off the old population before the base setter replaces it.
						// A new delegate for the same target and method compares equal, so
						// removing it this way works.
						_pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
						_pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
						_pop.AffinitiesData.Renamed -= new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
					}

					base.Population = value;

					if (_pop != null) {
						_pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
						_pop.AccumulatorData.Renamed += new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
						_pop.AffinitiesData.Renamed += new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
						// Once the new population is wired, the event's traits and combinations
						// are brought in line with it.
						UpdateTraitsAndCombinations(_pop);
					}
				}
			}
		}
		[Description("Dispersal")]
		[GlobalData(GlobalDataType.SpatialData)]
		public SpatialDataSource DispersalSpatialData {
			get { return _dispersalSpatialData; }
		}
		[Description("Mortality")]
		[GlobalData(GlobalDataType.SpatialData)]
		public SpatialDataSource MortalitySpatialData {
			get { return _mortalitySpatialData; }
		}
		public bool UseMortalitySpatialData {
			// There is no separate flag, so the value is whatever the mortality source's IsActive
			// currently holds.
			get { return _mortalitySpatialData.IsActive; }
			set { _mortalitySpatialData.IsActive = value; }
		}
		[Description("Barriers")]
		[GlobalData(GlobalDataType.Barrier)]
		public SpatialDataSource Barriers {
			get { return _barrierSeries; }
		}
		[Description("Dispersal Use Affinity")]
		[GlobalData(GlobalDataType.Affinity)]
		public string DispersalUseAffinityName {
			get { return _dispersalUseAffinityName; }
			set { _dispersalUseAffinityName = value; }
		}
		public bool UseAffinity {
			// Only the empty string counts as "no affinity". Any other value, null included,
			// reports that an affinity is in use.
			get {return (_dispersalUseAffinityName != ""); }
		}
		[Description("Exploration Set Affinity")]
		[GlobalData(GlobalDataType.Affinity)]
		public string ExplorationSetAffinityName {
			get { return _explorationSetAffinityName; }
			set { _explorationSetAffinityName = value; }
		}
		public Strategy MoveStrategy {
			get { return _strategy; }
			set {
				_strategy = value;
				if (_dispersalSpatialData != null) {
					// Keeps the dispersal source's active state in step with the strategy: it is
					// inactive for onlyExplore and resetExplored and active otherwise. The null
					// check lets the setter run before that source exists.
					_dispersalSpatialData.IsActive = (_strategy != Strategy.onlyExplore && _strategy != Strategy.resetExplored);
				}
			}
		}
		public bool MoveStrategyIncludesDispersal {
			// migrateThenExplore is not counted here, even though XMLOutput still writes dispersal
			// elements for it.
			get { return (_strategy == Strategy.disperseThenExplore || _strategy == Strategy.exploreThenDisperse || _strategy == Strategy.onlyDisperse); }
		}
		public string MoveStrategyInfoText {
			get {
				// An unspecified strategy gives no text. Only resetExplored is described as
				// covering groups as well as floaters.
				if (_strategy == Strategy.unspecified) { return ""; } else if (_strategy == Strategy.resetExplored) {
					return "This movement strategy operates on both floaters and groups.";
				} else {
					return "This movement strategy only operates on floaters.";
				}
			}
		}
		public uint MaximumExploreCount {
			get { return _maximumExploreCount; }
			set { _maximumExploreCount = value; }
		}
		[Description("Distance Accumulator")]
		[GlobalData(GlobalDataType.Accumulator)]
		public string DistanceAccumulatorName {
			get { return _distanceAccumulatorName; }
			set { _distanceAccumulatorName = value; }
		}
		public bool PriorityExplore {
			get { return _priorityExplore; }
			set { _priorityExplore = value; }
		}
		public bool UsePriorityExplore {
			// Priority exploration is offered for every strategy except onlyDisperse and
			// resetExplored.
			get { return (_strategy != Strategy.onlyDisperse && _strategy != Strategy.resetExplored); }
		}
		public bool ZeroExplored {
			get { return _zeroExplored; }
			set { _zeroExplored = value; }
		}
		public bool UseZeroExplored {
			get { return (_strategy == Strategy.resetExplored); }
		}
		public ProbabilityDistribution ProbDistribution {
			get { return _probDistribution; }
			set { _probDistribution = value; }
		}
		public double LogNormalMean {
			get { return _logNormalMean; }
			set { _logNormalMean = value; }
		}
		public double LogNormalStandardDeviation {
			get { return _logNormalSdev; }
			set { _logNormalSdev = value; }
		}
		public uint DispersalMinimum {
			get { return _dispersalMin; }
			set { _dispersalMin = value; }
		}
		public uint DispersalMaximum {
			get { return _dispersalMax; }
			set { _dispersalMax = value; }
		}
		public double DispersalHaltTarget {
			get { return _dispersalHaltTarget; }
			set { _dispersalHaltTarget = value; }
		}
		public uint DispersalHaltMemory {
			get { return _dispersalHaltMemory; }
			set { _dispersalHaltMemory = value; }
		}
		public uint DispersalHaltMinimum {
			get { return _dispersalHaltMinimum; }
			set { _dispersalHaltMinimum = value; }
		}
		public double ResistanceThreshold {
			get { return _resistanceThreshold; }
			set { _resistanceThreshold = value; }
		}
		public bool UseStoppingCriteria {
			get { return _useStoppingCriteria; }
			set { _useStoppingCriteria = value; }
		}
		public StoppingCriteria StoppingCriteriaValue {
			get { return _stoppingCriteria; }
			set { _stoppingCriteria = value; }
		}
		public bool AvoidExploredArea {
			// Derived, not stored. It is true only when dispersal and exploration are combined and
			// more than one exploration is allowed. For example, disperseThenExplore with a count
			// of 3 gives true, and the same strategy with a count of 1 gives false.
			get { return ((_strategy == Strategy.disperseThenExplore || _strategy == Strategy.exploreThenDisperse) && (_maximumExploreCount > 1)); }
		}
		public bool WalkUpGradient {
			get { return _walkUpGradient; }
			set { _walkUpGradient = value; }
		}
		public bool GetAutoCorrelationFromSpatialData {
			get { return _getAutoCorrelationFromSpatialData; }
			set { _getAutoCorrelationFromSpatialData = value; }
		}
		public double RepulsionMinimum {
			get { return _repulsionMin; }
			set { _repulsionMin = value; }
		}
		public double RepulsionMaximum {
			get { return _repulsionMax; }
			set { _repulsionMax = value; }
		}
		public double AttractionMinimum {
			get { return _attractionMin; }
			set { _attractionMin = value; }
		}
		public double AttractionMaximum {
			get { return _attractionMax; }
			set { _attractionMax = value; }
		}
		public double AttractionMultiplier {
			get { return _attractionMultiplier; }
			set { _attractionMultiplier = value; }
		}
		public double DispersalAutoCorrelation {
			get { return _dispersalAutoCorrelation; }
			set { _dispersalAutoCorrelation = value; }
		}
		public double DispersalAutoCorrelationPercent {
			// Scales by 100 in both directions. For example, 0.25 reads as 25, and setting 40
			// stores 0.4.
			get { return (DispersalAutoCorrelation * (double)100); }
			set { DispersalAutoCorrelation = (value / (double)100); }
		}
		public uint TrendPeriod {
			get { return _trendPeriod; }
			set { _trendPeriod = value; }
		}
		[Description("Location Selector Trait")]
		public string LocationSelectorTraitName {
			get { return _locationSelectorTraitName; }
			set { _locationSelectorTraitName = value; }
		}
		[Description("Location Index Trait")]
		public string LocationIndexTraitName {
			get { return _locationIndexTraitName; }
			set { _locationIndexTraitName = value; }
		}
		public Goal ExplorationGoal {
			get { return _explorationGoal; }
			set { _explorationGoal = value; }
		}
		public Algorithm ExplorationAlgorithm {
			get { return _explorationAlgorithm; }
			set { _explorationAlgorithm = value; }
		}
		public uint MaximumLocalSearchArea {
			get { return _explorationMax; }
			set { _explorationMax = value; }
		}
		public double ResourceThresholdPercentage {
			get { return _resourceThresholdPercentage; }
			set { _resourceThresholdPercentage = value; }
		}
		public bool IgnoreResourceThresholdPercentage {
			get {
				// The threshold does not apply when there is no exploration or when the goal never
				// joins an existing group. In that case ValidResourceThresholdPercentage passes
				// without checking.
				return (_strategy == Strategy.onlyDisperse || _explorationGoal == Goal.unspecified || _explorationGoal == Goal.EstablishGroup);
			}
		}
		public bool PurgeAffinity {
			get { return _purgeAffinity; }
			set { _purgeAffinity = value; }
		}

		/// <summary>
		/// Option constructor
		/// </summary>
		public Move(string name, Scenario scenario, PopParameters population) : base(name, scenario, population) {
			_mortalitySpatialData = new SpatialDataSource();
			// Sets the mortality source's IsActive to false, so mortality data stays off until it
			// is turned on.
			UseMortalitySpatialData = false;

			_barrierSeries = new SpatialDataSource(SeriesType.Barrier);
			_dispersalSpatialData = new SpatialDataSource();
			// Goes through the property rather than the field, so the dispersal source created
			// just above is marked active for disperseThenExplore. The source therefore has to
			// exist before this line.
			MoveStrategy = Strategy.disperseThenExplore;
			_maximumExploreCount = 1;
			_distanceAccumulatorName = "";
			_probDistribution = ProbabilityDistribution.Uniform;
			_dispersalHaltTarget = 0;
			_dispersalHaltMemory = 0;
			_dispersalHaltMinimum = 0;
			_useStoppingCriteria = false;
			_walkUpGradient = false;
			_getAutoCorrelationFromSpatialData = false;
			// These defaults satisfy the validation chain repulsion maximum <= repulsion minimum
			// <= attraction minimum <= attraction maximum, since -1 <= -1 <= 2 <= 100.
			_repulsionMax = -1;
			_repulsionMin = -1;
			_attractionMin = 2;
			_attractionMax = 100;
			_attractionMultiplier = 10;
			// A value of 5 passes ValidTrendPeriod, which requires at least 1 when no affinity is
			// used.
			TrendPeriod = 5;
			_locationSelectorTraitName = "";
			_locationIndexTraitName = "";
			_dispersalUseAffinityName = "";
			// Starts at 0. ValidMaximumLocalSearchArea requires at least 1 for any strategy that
			// explores, so it must be set before such an event validates.
			_explorationMax = 0;
			// 100 percent is written to XML as 1.
			_resourceThresholdPercentage = 100;
			_explorationGoal = Goal.EstablishThenJoin;
			_explorationAlgorithm = Algorithm.Adaptive;
			_explorationSetAffinityName = "";
			_purgeAffinity = false;
			_priorityExplore = false;
			// Matches the default XMLInitialization uses when zeroExplored is absent.
			_zeroExplored = true;
		}
		/// <summary>
		/// Builds a default event with an empty name and no scenario or population, so no rename
		/// handlers are subscribed.
		/// </summary>
		public Move() : this(string.Empty, null, null) {
		}
		public override object Clone() {
			// The three spatial sources below are replaced with clones of this event's sources, so
			// the copy gets its own objects.
			Move move = (Move)base.Clone();
			move._dispersalSpatialData = (SpatialDataSource)DispersalSpatialData.Clone();
			move._mortalitySpatialData = (SpatialDataSource)MortalitySpatialData.Clone();
			move._barrierSeries = (SpatialDataSource)_barrierSeries.Clone();

			if (move._pop != null) {
				// The copy subscribes its own handlers, so renames in the population update the
				// copy independently of this event.
				move._pop.TraitsData.Renamed += new Traits.RenamedEventHandler(move.TraitsData_Renamed);
				move._pop.AccumulatorData.Renamed += new Accumulators.RenamedEventHandler(move.AccumulatorData_Renamed);
				move._pop.AffinitiesData.Renamed += new Affinities.RenamedEventHandler(move.AffinitiesData_Renamed);
			}

			return move;
		}
		public override void PopulationChanged(object sender, DependencyChangedEventArgs args) {
			// if this is the default event
			if ((Permanent) && (args.Type == ChangeType.Rename) && Name.StartsWith("Initialization")) {
				// A permanent default initialization event follows the population's name. For
				// example, renaming the population to Wolves gives "Initialization: Wolves".
				Name = string.Format("Initialization: {0}", args.NewName);
			}
			if ((args.Type == ChangeType.TraitValueChange) && _traits.Contains(args.NewName)) {
				// A value change on a trait this event uses clears its trait combinations so they
				// can be rebuilt below.
				_traitCombinations.Clear();
			}

			// The sender is cast directly, so a sender that is not a PopParameters throws
			// InvalidCastException.
			PopParameters pop = (PopParameters)sender;
			UpdateTraitsAndCombinations(pop);
			OnDependencyChanged(new EventArgs ());
		}
		public override void UnwireEvents() {
			if (_pop != null) {
				// Removes the handlers added in the Population setter or in Clone before the base
				// unwires its own events.
				_pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
				_pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
				_pop.AffinitiesData.Renamed -= new Affinities.RenamedEventHandler(AffinitiesData_Renamed);
			}

			base.UnwireEvents();
		}

		/// <summary>
		/// Set parameter values used for group initialization
		/// </summary>
		public void SetForInitialization() {
			// Set through the property, so the dispersal source becomes inactive for exploration
			// only. The series names are then cleared and the local search area is set to 10
			// hexagons.
			MoveStrategy = Strategy.onlyExplore;
			_maximumExploreCount = 1;
			_distanceAccumulatorName = "";
			_dispersalSpatialData.SetSeriesName("");
			_mortalitySpatialData.SetSeriesName("");
			UseMortalitySpatialData = false;
			_barrierSeries.SetSeriesName("");
			_explorationMax = 10;
			_explorationAlgorithm = Algorithm.Adaptive;
		}

		#region XML import/export methods
		/// <summary>
		/// Import XML data and fill local variables.
		/// </summary>
		public override void XMLInitialization(XmlNode node) {
			// Read common event attributes
			base.XMLInitialization(node);

			// Read move event attributes
			string sMoveStrategy = XMLutil.GetString(node, "moveStrategy");
			// The older value translocateThenExplore is read as migrateThenExplore. Any other text
			// must parse as a Strategy name.
			if (sMoveStrategy == "translocateThenExplore") {
				MoveStrategy = Strategy.migrateThenExplore;
			} else {
				// Set through the property so the dispersal source's active state follows the
				// loaded strategy.
				MoveStrategy = (Strategy)XMLutil.GetEnum(node, "moveStrategy", typeof(Strategy));
			}
			// Defaults to true when the element is absent, matching the constructor.
			_zeroExplored = true;
			if (node["zeroExplored"] != null) {
				_zeroExplored = XMLutil.GetBool(node, "zeroExplored");
			}
			// When this element is absent, the count keeps its current value instead of being
			// reset, and several later fields behave the same way.
			if (node["maximumExploreCount"] != null) {
				_maximumExploreCount = XMLutil.GetUInt32(node, "maximumExploreCount");
			}
			// Reset to empty first, so a missing element means no accumulator rather than a value
			// left from earlier.
			_distanceAccumulatorName = "";
			if (node["distanceAccumulator"] != null) {
				_distanceAccumulatorName = XMLutil.GetString(node, "distanceAccumulator");
			}

			TraitXMLInitialization(node);

			// A missing element clears the series name, so no earlier series name carries over.
			if (node["dispersalSpatialData"] != null) {
				_dispersalSpatialData.XMLInitialization(node["dispersalSpatialData"]);
			} else {
				_dispersalSpatialData.SetSeriesName("");
			}

			if (node["mortalitySpatialData"] != null) {
				_mortalitySpatialData.XMLInitialization(node["mortalitySpatialData"]);
				// Mortality data is turned on only when the loaded source names a series.
				UseMortalitySpatialData = (_mortalitySpatialData.SeriesName != "");
			} else {
				_mortalitySpatialData.SetSeriesName("");
				_mortalitySpatialData.IsActive = false;
				UseMortalitySpatialData = false;
			}

			if (node["barrierSeries"] != null) {
				_barrierSeries.XMLInitialization(node["barrierSeries"]);
			} else {
				_barrierSeries.SetSeriesName("");
			}

			// When no distribution is given the default is LogNormal, not the current value. pd is
			// applied only after the min, max and halt minimum are read, because the Fixed case
			// overwrites them.
			ProbabilityDistribution pd = ProbabilityDistribution.LogNormal;
			if (node["probabilityDistribution"] != null) {
				pd = (ProbabilityDistribution)XMLutil.GetEnum(node, "probabilityDistribution", typeof(ProbabilityDistribution));
			}
			if (node["logNormalMean"] != null) {
				_logNormalMean = XMLutil.GetDouble(node, "logNormalMean");
			}
			if (node["logNormalStandardDeviation"] != null) {
				_logNormalSdev = XMLutil.GetDouble(node, "logNormalStandardDeviation");
			}
			if (node["dispersalMinimum"] != null) {
				_dispersalMin = XMLutil.GetUInt32(node, "dispersalMinimum");
			}
			if (node["dispersalMaximum"] != null) {
				_dispersalMax = XMLutil.GetUInt32(node, "dispersalMaximum");
			}
			// The three halt values reset to zero when absent. A nonzero halt memory is what marks
			// the quality stopping criterion.
			_dispersalHaltMinimum = 0;
			if (node["dispersalHaltMinimum"] != null) {
				_dispersalHaltMinimum = XMLutil.GetUInt32(node, "dispersalHaltMinimum");
			}
			_dispersalHaltTarget = 0;
			if (node["dispersalHaltTarget"] != null) {
				_dispersalHaltTarget = XMLutil.GetDouble(node, "dispersalHaltTarget");
			}
			_dispersalHaltMemory = 0;
			if (node["dispersalHaltMemory"] != null) {
				_dispersalHaltMemory = XMLutil.GetUInt32(node, "dispersalHaltMemory");
			}
			// Stopping criteria start as enabled only if a halt memory was read. The branch below
			// can also enable them for resistance.
			_useStoppingCriteria = (_dispersalHaltMemory != 0);
			if (node["resistanceThreshold"] != null) {
				_resistanceThreshold = XMLutil.GetDouble(node, "resistanceThreshold");
			}
			// Memory takes precedence over resistance. For example, memory 3 gives quality even if
			// a threshold is present, and memory 0 with threshold 0.5 gives resistance and enables
			// the criteria. resistanceThreshold keeps its previous value when its element is
			// missing.
			if (_dispersalHaltMemory != 0) {
				_stoppingCriteria = StoppingCriteria.quality;
			} else if (_resistanceThreshold > 0) {
				_stoppingCriteria = StoppingCriteria.resistance;
				_useStoppingCriteria = true;
			} else {
				_stoppingCriteria = StoppingCriteria.none;
			}
			if (node["walkUpGradient"] != null) {
				_walkUpGradient = XMLutil.GetBool(node, "walkUpGradient");
			}
			if (node["getAutoCorrelationFromSpatialData"] != null) {
				_getAutoCorrelationFromSpatialData = XMLutil.GetBool(node, "getAutoCorrelationFromSpatialData");
			}
			if (node["attractionCoefficients"] != null) {
				// The coefficient text is parsed into doubles. Fewer than four values throws, and
				// values after the fourth are ignored.
				string coefficients = XMLutil.GetString(node, "attractionCoefficients");
				double[] asDouble = ParseString.ToDoubleArray(coefficients);

				// assign to variables, ignoring extra values
				int deficit = 4 - asDouble.Length;
				// For example, three parsed values give a deficit of 1 and the message "Missing 1
				// attraction coefficients."
				if (deficit > 0) {
					string msg = string.Format("Missing {0} attraction coefficients.", deficit);
					throw new HexSimException(msg);
				}

				// This order is the same order XMLOutput writes them in.
				_repulsionMax = asDouble[0];
				_repulsionMin = asDouble[1];
				_attractionMin = asDouble[2];
				_attractionMax = asDouble[3];
			}
			if (node["attractionMultiplier"] != null) {
				_attractionMultiplier = XMLutil.GetDouble(node, "attractionMultiplier");
			}
			if (node["dispersalAutoCorrelation"] != null) {
				_dispersalAutoCorrelation = XMLutil.GetDouble(node, "dispersalAutoCorrelation");
			}
			if (node["trendPeriod"] != null) {
				_trendPeriod = XMLutil.GetUInt32(node, "trendPeriod");
			}
			if (node["dispersalUseAffinity"] != null) {
				_dispersalUseAffinityName = XMLutil.GetString(node, "dispersalUseAffinity");
			}
			_locationSelectorTraitName = "";
			if (node["locationSelector"] != null) {
				_locationSelectorTraitName = XMLutil.GetString(node, "locationSelector");
			}
			_locationIndexTraitName = "";
			if (node["locationIndex"] != null) {
				_locationIndexTraitName = XMLutil.GetString(node, "locationIndex");
			}

			// Fixed becomes Uniform with the minimum and the halt minimum both forced to the
			// maximum. For example, a maximum of 20 gives a minimum of 20 and a halt minimum of
			// 20, so every draw is 20.
			if (pd == ProbabilityDistribution.Fixed) {
				_dispersalMin = _dispersalMax;
				_dispersalHaltMinimum = _dispersalMax;
				_probDistribution = ProbabilityDistribution.Uniform;
			} else {
				_probDistribution = pd;
			}

			if (node["maximumLocalSearchArea"] != null) {
				_explorationMax = XMLutil.GetUInt32(node, "maximumLocalSearchArea");
			}

			if (node["explorationGoal"] != null) {
				// XMLOutput writes ExplorationOnlyFloatersAndGroups as the goal for resetExplored,
				// and this branch reads it back as that strategy. The field is set directly, so
				// the goal itself is left unchanged.
				if (XMLutil.GetString(node, "explorationGoal").Contains("ExplorationOnly")) {
					_strategy = Strategy.resetExplored;
				} else {
					_explorationGoal = (Goal)XMLutil.GetEnum(node, "explorationGoal", typeof(Goal));
				}
			}

			if (node["explorationAlgorithm"] != null) {
				_explorationAlgorithm = (Algorithm)XMLutil.GetEnum(node, "explorationAlgorithm", typeof(Algorithm));
			}
			if (node["explorationSetAffinity"] != null) {
				_explorationSetAffinityName = XMLutil.GetString(node, "explorationSetAffinity");
			}
			if (node["purgeAffinity"] != null) {
				_purgeAffinity = XMLutil.GetBool(node, "purgeAffinity");
			}
			if (node["priorityExplore"] != null) {
				_priorityExplore = XMLutil.GetBool(node, "priorityExplore");
			}
			if (node["resourceThreshold"] != null) {
				double d = XMLutil.GetDouble(node, "resourceThreshold");
				// The XML holds a fraction. For example, 0.4 becomes 40 percent.
				_resourceThresholdPercentage = d * 100;
			}
		}
		/// <summary>
		/// Output XML file nodes and data.
		/// </summary>
		public override void XMLOutput(XmlTextWriter xmlw) {
			// Write out the common simulation elements
			base.XMLOutput(xmlw);

			// Written by enum name, which XMLInitialization parses back.
			xmlw.WriteElementString("moveStrategy", _strategy.ToString());

			// Written only for resetExplored, the one strategy that uses it.
			if (UseZeroExplored) {
				xmlw.WriteElementString("zeroExplored", XMLutil.MakeString(_zeroExplored));
			}

			// The count is written only when the strategy explores and is not resetExplored, which
			// matches the strategies ValidMaximumExploreCount checks.
			if (_strategy != Strategy.onlyDisperse) {
				if (_strategy != Strategy.resetExplored) {
					xmlw.WriteElementString("maximumExploreCount", _maximumExploreCount.ToString());
				}
			}
			// Always written, even when empty, because on load an empty value means no
			// accumulator.
			xmlw.WriteElementString("distanceAccumulator", _distanceAccumulatorName);

			TraitXMLOutput(xmlw);

			// Skipped for the strategies that deactivate the dispersal source in the MoveStrategy
			// setter.
			if ((_strategy != Strategy.onlyExplore) && (_strategy != Strategy.resetExplored)) {
				_dispersalSpatialData.XMLOutput(xmlw, "dispersalSpatialData");
			}

			// Written only when mortality is on and names a series. On load a missing element
			// turns mortality off.
			if ((UseMortalitySpatialData) && (_mortalitySpatialData.SeriesName != "")) {
				_mortalitySpatialData.XMLOutput(xmlw, "mortalitySpatialData");
			}

			if (!string.IsNullOrEmpty(_barrierSeries.SeriesName)) {
				_barrierSeries.XMLOutput(xmlw, "barrierSeries");
			}

			xmlw.WriteElementString("walkUpGradient", XMLutil.MakeString(_walkUpGradient));
			xmlw.WriteElementString("getAutoCorrelationFromSpatialData", XMLutil.MakeString(_getAutoCorrelationFromSpatialData));
			// The whole dispersal block is skipped when the strategy has no dispersal, and loading
			// leaves those fields unchanged.
			if ((_strategy != Strategy.onlyExplore) && (_strategy != Strategy.resetExplored)) {
				xmlw.WriteElementString("probabilityDistribution", _probDistribution.ToString());
				xmlw.WriteElementString("logNormalMean", XMLutil.MakeString(_logNormalMean));
				xmlw.WriteElementString("logNormalStandardDeviation", XMLutil.MakeString(_logNormalSdev));
				xmlw.WriteElementString("dispersalMinimum", _dispersalMin.ToString());
				xmlw.WriteElementString("dispersalMaximum", _dispersalMax.ToString());
				// Only the settings for the selected criterion are written. On load, a nonzero
				// halt memory restores quality and a positive threshold restores resistance.
				if ((UseStoppingCriteria) && (StoppingCriteriaValue == StoppingCriteria.quality)) {
					xmlw.WriteElementString("dispersalHaltMinimum", _dispersalHaltMinimum.ToString());
					xmlw.WriteElementString("dispersalHaltTarget", XMLutil.MakeString(_dispersalHaltTarget));
					xmlw.WriteElementString("dispersalHaltMemory", _dispersalHaltMemory.ToString());
				}
				if ((UseStoppingCriteria) && (StoppingCriteriaValue == StoppingCriteria.resistance)) {
					xmlw.WriteElementString("resistanceThreshold", XMLutil.MakeString(_resistanceThreshold));
				}
				// Derived from the strategy and explore count. XMLInitialization never reads it
				// back.
				xmlw.WriteElementString("avoidExploredArea", XMLutil.MakeString(AvoidExploredArea));
				StringBuilder sb = new StringBuilder();
				// Each coefficient is rounded to 5 decimals with midpoints away from zero,
				// formatted F5 and separated by spaces. For example, 2.000005 is written as
				// 2.00001.
				sb.Append(XMLutil.MakeString("F5", Math.Round(_repulsionMax, 5, MidpointRounding.AwayFromZero)));
				sb.AppendFormat(" {0}", XMLutil.MakeString("F5", Math.Round(_repulsionMin, 5, MidpointRounding.AwayFromZero)));
				sb.AppendFormat(" {0}", XMLutil.MakeString("F5", Math.Round(_attractionMin, 5, MidpointRounding.AwayFromZero)));
				sb.AppendFormat(" {0}", XMLutil.MakeString("F5", Math.Round(_attractionMax, 5, MidpointRounding.AwayFromZero)));
				xmlw.WriteElementString("attractionCoefficients", sb.ToString());
				xmlw.WriteElementString("attractionMultiplier", XMLutil.MakeString("F5", _attractionMultiplier));
				xmlw.WriteElementString("dispersalAutoCorrelation", XMLutil.MakeString(_dispersalAutoCorrelation));
				// The trend period matters only without an affinity, as in ValidTrendPeriod.
				if (!UseAffinity) {
					xmlw.WriteElementString("trendPeriod", _trendPeriod.ToString());
				}

				xmlw.WriteElementString("dispersalUseAffinity", _dispersalUseAffinityName);

				// The locator traits belong only to the migration strategy.
				if (_strategy == Strategy.migrateThenExplore) {
					xmlw.WriteElementString("locationSelector", _locationSelectorTraitName);
					xmlw.WriteElementString("locationIndex", _locationIndexTraitName);
				}
			}

			// Exploration settings are skipped for dispersal only. resetExplored writes a marker
			// goal instead of the stored one, and XMLInitialization turns that marker back into
			// the strategy.
			if (_strategy != Strategy.onlyDisperse) {
				xmlw.WriteElementString("maximumLocalSearchArea", _explorationMax.ToString());
				if (_strategy != Strategy.resetExplored) {
					xmlw.WriteElementString("explorationGoal", _explorationGoal.ToString());
				} else {
					xmlw.WriteElementString("explorationGoal", "ExplorationOnlyFloatersAndGroups");
				}
				xmlw.WriteElementString("explorationAlgorithm", _explorationAlgorithm.ToString());

				xmlw.WriteElementString("explorationSetAffinity", _explorationSetAffinityName);
				xmlw.WriteElementString("purgeAffinity", XMLutil.MakeString(_purgeAffinity));
			}

			xmlw.WriteElementString("priorityExplore", XMLutil.MakeString(_priorityExplore));
			// Converted back to a fraction. For example, 100 is written as 1.
			double threshold = _resourceThresholdPercentage / (double)100;
			xmlw.WriteElementString("resourceThreshold", XMLutil.MakeString(threshold));

			// This method opens no element itself, so these two calls close elements that were
			// left open before it ran.
			xmlw.WriteEndElement();
			xmlw.WriteEndElement();
		}
		#endregion

		#region Validation methods
		public MethodResult ValidBarriers(bool allowUnspecified) {
			// ValidEventSpecificParameters passes true here, so an unspecified barrier series is
			// allowed.
			return _barrierSeries.ValidSpatialDataSource(TheScenario, allowUnspecified);
		}
		public MethodResult ValidMoveStrategy() {
			MethodResult result = new MethodResult(true);
			if (_strategy == Strategy.unspecified) {
				result.SetStatus(MethodResult.FailLevel.Error, "Move strategy cannot not be left unspecified.");
			}
			return result;
		}
		/// <summary>
		/// Dispersal only and resetExplored are not checked. Otherwise the count must be at least
		/// 1, exactly 1 for migrateThenExplore and onlyExplore, and at least 2 for
		/// exploreThenDisperse. For example, exploreThenDisperse with a count of 1 fails with the
		/// "at least two" message.
		/// </summary>
		public MethodResult ValidMaximumExploreCount() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyDisperse) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			if (_maximumExploreCount < 1) {
				result.SetStatus(MethodResult.FailLevel.Error, "Maximum Explore Count must be at least one.");
			} else {
				if (_strategy == Strategy.migrateThenExplore || _strategy == Strategy.onlyExplore) {
					if (_maximumExploreCount != 1) {
						result.SetStatus(MethodResult.FailLevel.Error, "Maximum Explore Count value must be set to \"1\" when there is no dispersal.");
					}
				}

				if (_strategy == Strategy.exploreThenDisperse) {
					if (_maximumExploreCount < 2) {
						result.SetStatus(MethodResult.FailLevel.Error, "Maximum Explore Count must be at least two when exploring first.");
					}
				}
			}
			return result;
		}
		public MethodResult ValidDistanceAccumulatorName() {
			MethodResult result = new MethodResult(true);

			// An empty name needs no check. A name can only be checked once a population is
			// present, and it must be one of that population's accumulators.
			if (_distanceAccumulatorName != "") {
				if (Population == null) {
					result.SetStatus(MethodResult.FailLevel.Error, "The Distance Accumulator must be validated against a population.\nNo population is specified.");
				} else {
					if (!Population.AccumulatorData.Contains(_distanceAccumulatorName)) {
						string msg = string.Format("Distance Accumulator {0} does not exist in population {1}.", _distanceAccumulatorName, Population.Name);
						result.SetStatus(MethodResult.FailLevel.Error, msg);
					}
				}
			}
			return result;
		}
		public MethodResult ValidDispersalMinimum() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// Fixed is exempt, since loading sets the minimum equal to the maximum for it.
			if (_probDistribution != ProbabilityDistribution.Fixed) {
				if (_dispersalMin > _dispersalMax) {
					result.Status = false;
					result.Text = "Dispersal Minimum exceeds Maximum.";
				}
			}
			return result;
		}
		public MethodResult ValidDispersalMaximum() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// Zero is the only unsigned value below one. When the distribution is not Fixed, AND
			// adds a second check. For example, minimum 5 and maximum 3 fail that second check.
			bool ok = (_dispersalMax != 0);
			string msg = "Dispersal Maximum is less than one.";
			result = new MethodResult(ok, "", msg);

			if (_probDistribution != ProbabilityDistribution.Fixed) {
				ok = (_dispersalMax >= _dispersalMin);
				msg = "Dispersal Maximum is less than Minimum.";
				result.AND(new MethodResult(ok, "", msg));
			}

			return result;
		}
		public MethodResult ValidProbabilityDistribution() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// Fixed fails here as well as unspecified, so a Fixed value set after loading cannot
			// pass validation.
			if (_probDistribution == ProbabilityDistribution.unspecified) {
				result.SetStatus(MethodResult.FailLevel.Error, "Probability distribution cannot be left unspecified.");
			} else if (_probDistribution == ProbabilityDistribution.Fixed) {
				string msg = string.Format("Probability distribution {0} is no longer supported.", AttributeUtils.GetDescription(ProbabilityDistribution.Fixed));
				result.SetStatus(MethodResult.FailLevel.Error, msg);
			}
			return result;
		}
		public MethodResult ValidDispersalAutoCorrelation() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// The fraction must lie in the closed range 0 to 1. The percent variant below applies
			// the same limit on the 0 to 100 scale.
			if (_dispersalAutoCorrelation < 0) {
				result.Status = false;
				result.Text = "Auto Correlation is less than zero.";
			} else if (_dispersalAutoCorrelation > 1) {
				result.Status = false;
				result.Text = "Auto Correlation is greater than one.";
			}
			return result;
		}
		public MethodResult ValidDispersalAutoCorrelationPercent() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			if (DispersalAutoCorrelationPercent < 0) {
				result.Status = false;
				result.Text = "Auto Correlation is less than 0%.";
			} else if (DispersalAutoCorrelationPercent > 100) {
				result.Status = false;
				result.Text = "Auto Correlation is greater than 100%.";
			}
			return result;
		}
		public MethodResult ValidLogNormalMean() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// Checked only for LogNormal. Zero and negative means fail.
			if ((_probDistribution == ProbabilityDistribution.LogNormal) && (LogNormalMean <= 0)) {
				result.Status = false;
				result.Text = "LogNormal mean must be greater than zero.";
			}
			return result;
		}
		public MethodResult ValidLogNormalStandardDeviation() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// The bound is strict, so a standard deviation of exactly 1 fails.
			if (_probDistribution == ProbabilityDistribution.LogNormal && LogNormalStandardDeviation <= 1) {
				result.Status = false;
				result.Text = "LogNormal standard deviation must be greater than one.";
			}
			return result;
		}
		public MethodResult ValidTrendPeriod() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// When an affinity is used the trend period is neither written nor checked.
			if (!UseAffinity) {
				result.Status = (TrendPeriod >= 1);
				if (!result) {
					result.Text = "Trend Period period must be one or more.";
				}
			}
			return result;
		}
		public MethodResult ValidRepulsionMaximum() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// The condition is written as a valid state: it passes while the repulsion maximum is
			// at most the repulsion minimum. With the defaults, -1 <= -1 passes.
			bool ok = (RepulsionMaximum <= RepulsionMinimum);
			string msg = "Repulsion Maximum exceeds Repulsion Minimum.";
			result = new MethodResult(ok, "", msg);

			return result;
		}
		public MethodResult ValidRepulsionMinimum() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// This is the middle link of the ascending chain. It passes for the defaults, since -1
			// <= 2.
			bool ok = (RepulsionMinimum <= AttractionMinimum);
			string msg = "Repulsion Minimum exceeds Attraction Minimum.";
			result = new MethodResult(ok, "", msg);
			return result;
		}
		public MethodResult ValidAttractionMinimum() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// This is the last link of the chain. It passes for the defaults, since 2 <= 100.
			if (_attractionMin > _attractionMax) {
				result.SetStatus(MethodResult.FailLevel.Error, "Attraction Minimum exceeds Attraction Maximum.");
			}
			return result;
		}
		public MethodResult ValidAttractionMaximum() {
			MethodResult result = new MethodResult(true);
			return result;
		}
		public MethodResult ValidAttractionMultiplier() {
			MethodResult result = new MethodResult(true);
			return result;
		}
		public MethodResult ValidDispersalHaltTarget() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// These halt checks apply whenever stopping criteria are enabled, whichever criterion
			// is selected.
			if (UseStoppingCriteria) {
				if (_dispersalHaltTarget <= 0) {
					result.SetStatus(MethodResult.FailLevel.Error, "Stopping Criteria minimum resource must be greater than zero.");
				}
			}
			return result;
		}
		public MethodResult ValidDispersalHaltMemory() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			if (UseStoppingCriteria) {
				if (_dispersalHaltMemory < 1) {
					result.SetStatus(MethodResult.FailLevel.Error, "Stopping Criteria path length is less than one.");
				}
			}
			return result;
		}
		public MethodResult ValidDispersalHaltMinimum() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			if (UseStoppingCriteria) {
				if (_dispersalHaltMinimum < 1) {
					result.SetStatus(MethodResult.FailLevel.Error, "Stopping Criteria beginning dispersal step is less than one.");
				}
			}

			return result;
		}
		public MethodResult ValidDispersalUseAffinity() {
			MethodResult result = new MethodResult(true);

			if ((_strategy == Strategy.onlyExplore) || (_strategy == Strategy.resetExplored)) {
				return result;
			}

			// An empty name means no affinity and passes. Any other name must be a valid affinity
			// reference, and a failure message gets a prefix naming this field.
			if (_dispersalUseAffinityName == "") { return result; }
			result = ValidAffinityReference(_dispersalUseAffinityName);
			if (!result) {
				result.Text = string.Format("Dispersal Use Affinity: {0}", result.Text);
			} else {
				// make sure it is not an affinity being created by a subsequent exploration event
				if ((_strategy != Strategy.onlyDisperse) && (_explorationSetAffinityName == _dispersalUseAffinityName)) {
					result.SetStatus(MethodResult.FailLevel.Error, "Dispersal may not use the same affinity Exploration sets.");
				}
			}

			return result;
		}
		public MethodResult ValidLocationSelectorTraitName() {
			// The location selector must be a probabilistic trait and the location index must be
			// an accumulated trait. Both are checked only for migrateThenExplore.
			return ValidLocatorTraitName("Location Selection", _locationSelectorTraitName, "probabilistic", typeof(ProbabilisticTraitInfo));
		}
		public MethodResult ValidLocationIndexTraitName() {
			return ValidLocatorTraitName("Location Index", _locationIndexTraitName, "accumulated", typeof(AccumulatedTraitInfo));
		}
		public MethodResult ValidMaximumLocalSearchArea() {
			MethodResult result = new MethodResult(true);

			if (_strategy == Strategy.onlyDisperse) {
				return result;
			}

			// Exploration needs a search area of at least one hexagon, which the constructor's 0
			// does not meet.
			if (_explorationMax < 1) {
				result.SetStatus(MethodResult.FailLevel.Error, "Maximum local search area must be at least one hexagon.");
			}
			return result;
		}
		public MethodResult ValidResourceThresholdPercentage() {
			MethodResult result = new MethodResult(true);

			if (IgnoreResourceThresholdPercentage) {
				return result;
			}

			// When the threshold applies, both ends are inclusive, so 0 and 100 pass.
			if (_resourceThresholdPercentage < 0 || _resourceThresholdPercentage > 100) {
				result.SetStatus(MethodResult.FailLevel.Error, "Resource Threshold must be between 0 and 100%.");
			}

			return result;
		}
		public MethodResult ValidExplorationGoal() {
			MethodResult result = new MethodResult(true);

			if (_strategy == Strategy.onlyDisperse) {
				return result;
			}

			if (_explorationGoal == Goal.unspecified) {
				result.SetStatus(MethodResult.FailLevel.Error, "Exploration Goal cannot be left unspecified.");
			}
			return result;
		}
		public MethodResult ValidExplorationAlgorithm() {
			if (_strategy == Strategy.onlyDisperse) {
				return new MethodResult(true);
			}
			MethodResult result = new MethodResult(true);

			if (_explorationAlgorithm == Algorithm.unspecified) {
				result.SetStatus(MethodResult.FailLevel.Error, "Exploration Algorithm cannot be left unspecified.");
			}

			return result;
		}
		public MethodResult ValidExplorationSetAffinity() {
			MethodResult result = new MethodResult(true);

			if (_strategy == Strategy.onlyDisperse) {
				return result;
			}

			if (_explorationSetAffinityName == "") { return result; }

			// The exploration affinity must be of the resource subtype. When the event also
			// disperses, it cannot be the affinity dispersal uses.
			result = ValidAffinityReference(_explorationSetAffinityName, AffinityInfo.AffinitySubType.resource);
			if (!result) {
				result.Text = string.Format("Exploration Set Affinity: {0}", result.Text);
			} else {
				// make sure it is not also being used by this event for dispersal
				if ((_strategy != Strategy.onlyExplore) && (_explorationSetAffinityName == _dispersalUseAffinityName)) {
					result.SetStatus(MethodResult.FailLevel.Error, "Exploration may not set the same affinity Dispersal uses.");
				}
			}

			return result;
		}
		override protected MethodResult ValidEventSpecificParameters() {
			// All check results are merged with AND in order. Strategy, explore count, accumulator
			// and barrier checks run for every strategy.
			MethodResult result = ValidMoveStrategy();
			result.AND(ValidMaximumExploreCount());
			result.AND(ValidDistanceAccumulatorName());
			// validate libraries in case one was deleted
			result.AND(ValidBarriers(true));

			// The dispersal checks run only for strategies with a separate dispersal phase.
			// migrateThenExplore is excluded here and gets the locator-trait checks instead.
			if ((_strategy != Strategy.unspecified) && (_strategy != Strategy.onlyExplore) && (_strategy != Strategy.resetExplored) && (_strategy != Strategy.migrateThenExplore)) {
				result.AND(ValidProbabilityDistribution());
				result.AND(ValidLogNormalMean());
				result.AND(ValidLogNormalStandardDeviation());
				result.AND(ValidDispersalMaximum());
				result.AND(ValidRepulsionMaximum());
				result.AND(ValidRepulsionMinimum());
				result.AND(ValidAttractionMinimum());
				result.AND(ValidDispersalHaltTarget());
				result.AND(ValidDispersalHaltMemory());
				result.AND(ValidDispersalHaltMinimum());
				result.AND(ValidDispersalAutoCorrelation());
				result.AND(ValidTrendPeriod());
				result.AND(ValidDispersalUseAffinity());
			}

			if (_strategy == Strategy.migrateThenExplore) {
				result.AND(ValidLocationSelectorTraitName());
				result.AND(ValidLocationIndexTraitName());
			}

			// The exploration checks run for every specified strategy except dispersal only.
			if ((_strategy != Strategy.unspecified) && (_strategy != Strategy.onlyDisperse)) {
				result.AND(ValidMaximumLocalSearchArea());
				result.AND(ValidExplorationGoal());
				result.AND(ValidExplorationAlgorithm());
				result.AND(ValidExplorationSetAffinity());
			}

			result.AND(ValidTraits());
			result.AND(ValidTraitCombinationIndices());

			// let the GUI handle paradoxical checkbox conditions internally
			string errTxt = @"The {0} spatial data is invalid.";
			MethodResult dispResult = new MethodResult(true);
			if (_dispersalSpatialData.IsActive) {
				dispResult = _dispersalSpatialData.ValidForSimulation(TheScenario);
				if (!dispResult) {
					dispResult.Text = string.Format(errTxt, "Dispersal");
				}
			}

			MethodResult mortResult = new MethodResult(true);
			if (_mortalitySpatialData.IsActive) {
				mortResult = _mortalitySpatialData.ValidForSimulation(TheScenario);
				if (!mortResult) {
					mortResult.Text = string.Format(errTxt, "Mortality");
				}
			}

			result.AND(dispResult);
			result.AND(mortResult);
			return result;
		}
		#endregion

		/// <summary>
		/// Set all of the parameters used for model logging
		/// </summary>
		override protected void SetDefaultLogParameters() {
			// The base defaults are applied first, then every dispersal and exploration log flag
			// is switched on.
			base.SetDefaultLogParameters();
			SetLogParameter(LogParams.logDispersal, true);
			SetLogParameter(LogParams.logDispersalDeaths, true);
			SetLogParameter(LogParams.logDispersalBarriers, true);
			SetLogParameter(LogParams.logExplorationPath, true);
			SetLogParameter(LogParams.logExplorationDeaths, true);
			SetLogParameter(LogParams.logExplorationRange, true);
			SetLogParameter(LogParams.logRangeColor, true);
		}

		#region Event Handlers
		private void TraitsData_Renamed(object sender, RenamedEventArgs e) {
			// A trait rename is applied to both locator names, to every matching entry in the
			// trait list and to each combination, and then dependants are notified.
			if (_locationSelectorTraitName == e.OldName) {
				_locationSelectorTraitName = e.NewName;
			}

			if (_locationIndexTraitName == e.OldName) {
				_locationIndexTraitName = e.NewName;
			}
			for (int i = 0; i < _traits.Count; i++) {
				if (_traits[i] == e.OldName) {
					_traits[i] = e.NewName;
				}
			}

			foreach (TraitCombination tc in _traitCombinations) {
				tc.RenameTrait(e.OldName, e.NewName);
			}
			OnDependencyChanged(new EventArgs());
		}
		private void AccumulatorData_Renamed(object sender, RenamedEventArgs e) {
			// Only the distance accumulator refers to accumulators here, so it is the only name
			// updated.
			if (_distanceAccumulatorName == e.OldName) {
				_distanceAccumulatorName = e.NewName;
			}
			OnDependencyChanged(new EventArgs());
		}
		private void AffinitiesData_Renamed(object sender, RenamedEventArgs e) {
			// Both affinity names are checked separately, since the validators forbid but do not
			// prevent them from being equal.
			if (_dispersalUseAffinityName == e.OldName) {
				_dispersalUseAffinityName = e.NewName;
			}
			if (_explorationSetAffinityName == e.OldName) {
				_explorationSetAffinityName = e.NewName;
			}
			OnDependencyChanged(new EventArgs());
		}
		#endregion Event Handlers

		#region overrided library series manager event
		override protected void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e) {
			// Renames that also change the time step leave the names unchanged. Dependants are
			// still notified in either case. Barriers are handled in BMgr_Renamed.
			if (e.OldTimeStep == e.NewTimeStep) {
				DispersalSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
				MortalitySpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
			}

			OnDependencyChanged(new EventArgs());
		}
		override protected void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e) {
			// Each source that names the added series registers a reference. If both sources use
			// that name, the reference is added twice.
			if (DispersalSpatialData.SeriesName == e.NewName) {
				TheScenario.AddSpatialDataReference(e.NewName);
			}

			if (MortalitySpatialData.SeriesName == e.NewName) {
				TheScenario.AddSpatialDataReference(e.NewName);
			}
		}
		override protected void BMgr_Renamed(object sender, SpatialRenamedEventArgs e) {
			// Follows the same time-step rule as HMMgr_Renamed but does not raise a dependency
			// change.
			if (e.OldTimeStep == e.NewTimeStep) {
				_barrierSeries.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
			}
		}
		override protected void BMgr_Added(object sender, SpatialSeriesChangedEventArgs e) {
			// The reference is registered as a barrier series, unlike the spatial data references
			// above.
			if (_barrierSeries.SeriesName == e.NewName) {
				TheScenario.AddReference(e.NewName, SeriesType.Barrier);
			}
		}
		#endregion
		/// <summary>
		/// Common validation for Location traits
		/// </summary>
		private MethodResult ValidLocatorTraitName(string msgPrefix, string locatorTraitName, string typeText, Type requiredTraitType) {
			MethodResult result = new MethodResult(true);

			// Checks are made only for the migration strategy and stop at the first failure:
			// population present, name set, trait exists, exact type match, at least one value.
			// The type test compares exact types, so a subclass of the required trait type fails.
			if (_strategy == Strategy.migrateThenExplore) {
				result.Status = (Population != null);
				if (!result) {
					result.Text = msgPrefix + " Trait must be validated against a population.\nNo population is specified.";
					return result;
				}

				result.Status = (locatorTraitName != "");
				if (!result) {
					result.Text = msgPrefix + " Trait cannot be left unspecified.";
					return result;
				}

				// Looks the trait up through GetClone. A null result means the population has no
				// trait with that name.
				TraitInfo traitInfo = Population.TraitsData.GetClone(locatorTraitName);
				result.Status = (traitInfo != null);
				if (!result) {
					result.Text = string.Format("{0} Trait {1} does not exist in population {2}.", msgPrefix, locatorTraitName, Population.Name);
					return result;
				}

				result.Status = (traitInfo.GetType() == requiredTraitType);
				if (!result) {
					result.Text = string.Format("{0} Trait {1} is not {2}.", msgPrefix, locatorTraitName, typeText);
					return result;
				}

				result.Status = (traitInfo.Values.Count > 0);
				if (!result) {
					result.Text = string.Format("{0} Trait {1} has zero trait values.", msgPrefix, locatorTraitName);
				}
			}
			return result;
		}
	}
};
