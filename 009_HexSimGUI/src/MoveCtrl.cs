/*
 * Edits a Move event through six tab pages, whose layout is built in code by small factory
 * helpers. SetDataSource takes the event, fills the fixed enum lists and the population names, and
 * wires the three spatial data controls and the log parameter page. UpdateState then copies every
 * event value into the controls while the _updating flag is set. Each control handler is skipped
 * during filling through Ignore; otherwise it writes one value straight into the event and usually
 * calls Changed, which recomputes the enabled fields and the validation marks. A population change
 * reruns the whole of UpdateState, because the dependent lists, traits and combinations all come
 * from the population.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;
using static HexSimDomain.Move;

namespace HexSimGUI
{
    /// <summary>
    /// Edit control for a Movement event. The Properties page holds the population, strategy,
    /// explore count, distance accumulator, barriers and mortality layer; the Traits page the
    /// traits and the trait combinations the event moves; the Dispersal and Exploration pages
    /// the settings of the two phases, enabled only when the strategy has that phase. Every
    /// change is written to the event at once and the fields are revalidated.
    /// </summary>
    public class MoveCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// Null until SetDataSource runs. UpdateState returns early while it is null, and so does
        /// every control handler, through Ignore.
        /// </summary>
        private Move _curEv = null;
        // True while the controls are filled from the event, so their change events do not write
        // back.
        private bool _updating;
        // The combinations of the event's traits, in the order of the combinations list.
        private List<TraitCombination> _combos = new List<TraitCombination>();

        /// <summary>
        /// Owns the validation tooltip, so Dispose releases it together with this control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds one validation message per control. It stays inactive until the mouse enters a
        /// watched control that has a non-empty message.
        /// </summary>
        private ValidationToolTip _vtt;
        private TabControl _tabCtrl;
        private TabPage _tabProps;
        private TabPage _tabTraits;
        private TabPage _tabDispersal;
        private TabPage _tabExploration;
        private TabPage _tabLogData;
        private TabPage _tabDescribe;
        private TableLayoutPanel _tlpProps;
        private TableLayoutPanel _tlpDispersal;
        private TableLayoutPanel _tlpExploration;
        private SplitContainer _splTraits;

        // Properties
        private DropDownStringSelectorCtrl _cbxPopulation;
        private DropDownEnumSelectorCtrl _cbxStrategy;
        /// <summary>
        /// Shows the event's text for the chosen strategy. It is set again whenever the strategy
        /// changes.
        /// </summary>
        private Label _lblStrategyInfo;
        private NumIntBox _nbxMaxExploreCount;
        private DropDownStringSelectorCtrl _cbxDistanceAccumulator;
        private SpatialDataSourceCtrl _sdsBarriers;
        private CheckBox _ckbMortality;
        private SpatialDataSourceCtrl _sdsMortality;
        // Traits
        private Label _lblTraits;
        /// <summary>
        /// The checked items are read back by name into the event's Traits in _ckbTraits_ItemCheck.
        /// </summary>
        private CheckedListBox _ckbTraits;
        private Label _lblCombos;
        /// <summary>
        /// Item i stands for _combos[i], so the list and _combos must always be rebuilt together,
        /// as UpdateCombosList does.
        /// </summary>
        private CheckedListBox _ckbCombos;
        // Dispersal
        private SpatialDataSourceCtrl _sdsDispersal;
        private DropDownEnumSelectorCtrl _cbxPathDist;
        private NumDoubleBox _nbxLogNormMean;
        private NumDoubleBox _nbxLogNormSdev;
        private NumIntBox _nbxMinDisperse;
        private NumIntBox _nbxMaxDisperse;
        private NumDoubleBox _nbxMaxRepulsion;
        private NumDoubleBox _nbxMinRepulsion;
        private NumDoubleBox _nbxMinAttraction;
        private NumDoubleBox _nbxMaxAttraction;
        private NumDoubleBox _nbxMultAttraction;
        private NumDoubleBox _nbxAutoCorr;
        private NumIntBox _nbxTrendPeriod;
        private CheckBox _ckbWalkUpGradient;
        private CheckBox _ckbGetAutoCorrelation;
        private DropDownStringSelectorCtrl _cbxDispersalAffinity;
        private CheckBox _ckbStopping;
        private NumDoubleBox _nbxDispersalHaltTarget;
        private NumIntBox _nbxDispersalHaltMemory;
        private NumIntBox _nbxDispersalHaltMinimum;
        private DropDownStringSelectorCtrl _cbxLocationSelector;
        private DropDownStringSelectorCtrl _cbxLocationIndex;
        // Exploration
        private NumIntBox _nbxMaxLocalSearchArea;
        private DropDownEnumSelectorCtrl _cbxGoal;
        private DropDownEnumSelectorCtrl _cbxAlgorithm;
        private DropDownStringSelectorCtrl _cbxExplorationAffinity;
        private CheckBox _ckbPurgeAffinity;
        private NumDoubleBox _nbxResourceThreshold;
        private CheckBox _ckbPriorityExplore;
        private CheckBox _ckbZeroExplored;
        // Output and description
        private LogParametersCtrl _logParams;
        private TextBox _tbxDescribe;

        public MoveCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the population selector itself, so code working through the base class reaches
        /// this control's population list.
        /// </summary>
        public override ComboBox PopComboBox
        {
            get { return _cbxPopulation; }
        }

        /// <summary>
        /// The data source must be a Move. The fixed selection lists are filled here; the lists
        /// that depend on the population are filled by UpdateState.
        /// </summary>
        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws for any source that is not a Move. The pars array is not read here.
            _curEv = (Move)src;
            // A permanent (initialization) event keeps its population.
            _cbxPopulation.Enabled = !_curEv.Permanent;

            // With the flag set, any selection event raised while these lists are filled is
            // ignored by the handlers, so nothing is written back to the event.
            _updating = true;
            // The population names come from the scenario and are filtered by the event's type.
            _cbxPopulation.InitSelectionItems(_curEv.TheScenario.PopParams.GetPopParametersNames(_curEv.GetType()));
            _cbxStrategy.InitSelectionItems(typeof(Strategy));
            _cbxPathDist.InitSelectionItems(typeof(ProbabilityDistribution));
            // Fixed is no longer supported; it is offered only when the event still uses it.
            if (_curEv.ProbDistribution != ProbabilityDistribution.Fixed)
                _cbxPathDist.RemoveItem(ProbabilityDistribution.Fixed);
            _cbxGoal.InitSelectionItems(typeof(Goal));
            _cbxAlgorithm.InitSelectionItems(typeof(Algorithm));
            _updating = false;

            // Runs before the spatial data controls receive their sources, so each one already has
            // the scenario and its options.
            InitState();
            _sdsBarriers.SetDataSource(_curEv.Barriers);
            _sdsMortality.SetDataSource(_curEv.MortalitySpatialData);
            _sdsDispersal.SetDataSource(_curEv.DispersalSpatialData);
            _logParams.SetDataSource(_curEv);

            // Fills every other field, the population-dependent lists, the enabled states and the
            // validation marks.
            UpdateState();
        }

        /// <summary>
        /// Each spatial data control needs the scenario before its own InitState runs. Barriers
        /// may be left unspecified and cannot take a population as input.
        /// </summary>
        public override void InitState()
        {
            _sdsDispersal.TheScenario = TheScenario;
            _sdsDispersal.InitState();

            _sdsMortality.TheScenario = TheScenario;
            _sdsMortality.InitState();

            _sdsBarriers.TheScenario = TheScenario;
            _sdsBarriers.AllowPopulationAsInput = false;
            _sdsBarriers.AllowUnspecified = true;
            _sdsBarriers.InitState();
        }

        public override void UpdateState()
        {
            // Calling this before SetDataSource does nothing.
            if (_curEv == null)
                return;

            // Setting a control raises its change event. While this flag is set, the handler
            // returns without writing the value back.
            _updating = true;
            _tbxDescribe.Text = _curEv.Description;

            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _cbxStrategy.SetSelection(_curEv.MoveStrategy);
            _lblStrategyInfo.Text = _curEv.MoveStrategyInfoText;
            // Unsigned event values are cast to int for the box. ToUInt turns them back into
            // unsigned values when the box is validated.
            _nbxMaxExploreCount.Number = (int)_curEv.MaximumExploreCount;
            _ckbMortality.Checked = _curEv.UseMortalitySpatialData;

            _cbxPathDist.SetSelection(_curEv.ProbDistribution);
            _nbxLogNormMean.Number = _curEv.LogNormalMean;
            _nbxLogNormSdev.Number = _curEv.LogNormalStandardDeviation;
            _nbxMinDisperse.Number = (int)_curEv.DispersalMinimum;
            _nbxMaxDisperse.Number = (int)_curEv.DispersalMaximum;
            _nbxMaxRepulsion.Number = _curEv.RepulsionMaximum;
            _nbxMinRepulsion.Number = _curEv.RepulsionMinimum;
            _nbxMinAttraction.Number = _curEv.AttractionMinimum;
            _nbxMaxAttraction.Number = _curEv.AttractionMaximum;
            _nbxMultAttraction.Number = _curEv.AttractionMultiplier;
            _nbxAutoCorr.Number = _curEv.DispersalAutoCorrelationPercent;
            _nbxTrendPeriod.Number = (int)_curEv.TrendPeriod;
            _ckbWalkUpGradient.Checked = _curEv.WalkUpGradient;
            _ckbGetAutoCorrelation.Checked = _curEv.GetAutoCorrelationFromSpatialData;
            _ckbStopping.Checked = _curEv.UseStoppingCriteria;
            _nbxDispersalHaltTarget.Number = _curEv.DispersalHaltTarget;
            _nbxDispersalHaltMemory.Number = (int)_curEv.DispersalHaltMemory;
            _nbxDispersalHaltMinimum.Number = (int)_curEv.DispersalHaltMinimum;

            _nbxMaxLocalSearchArea.Number = (int)_curEv.MaximumLocalSearchArea;
            _cbxGoal.SetSelection(_curEv.ExplorationGoal);
            _cbxAlgorithm.SetSelection(_curEv.ExplorationAlgorithm);
            _ckbPurgeAffinity.Checked = _curEv.PurgeAffinity;
            _nbxResourceThreshold.Number = _curEv.ResourceThresholdPercentage;
            _ckbPriorityExplore.Checked = _curEv.PriorityExplore;
            _ckbZeroExplored.Checked = _curEv.ZeroExplored;

            // Runs inside the _updating block because it also sets selections and check marks.
            UpdatePopulationRelatedState();
            // The child controls refresh after the flag is cleared. Each of them holds its own
            // data source rather than going through these handlers.
            _updating = false;

            _sdsBarriers.UpdateState();
            _sdsMortality.UpdateState();
            _sdsDispersal.UpdateState();
            _logParams.UpdateState();

            // Runs after the fields are filled. It reads the event, not the controls, so its
            // result matches what was just loaded.
            ToggleCtrls();
            UpdateValidation();
        }

        public override MethodResult Reload()
        {
            // Only the event reloads here. The controls keep showing their old values until
            // UpdateState runs.
            return _curEv.Reload();
        }

        /// <summary>
        /// Fills the lists taken from the population: accumulators, affinities, locator traits,
        /// the traits and their combinations. A stored name the population lacks is still shown,
        /// so it can be seen as invalid.
        /// </summary>
        private void UpdatePopulationRelatedState()
        {
            // With no population, each selector gets an empty list and the combinations list ends
            // up empty.
            PopParameters pop = _curEv.Population;
            _cbxDistanceAccumulator.InitSelectionItems((pop != null) ? pop.AccumulatorData.AccumulatorNames : new string[0], true);
            _cbxDistanceAccumulator.SetSelection(_curEv.DistanceAccumulatorName, true);
            _cbxDispersalAffinity.InitSelectionItems((pop != null) ? pop.AffinitiesData.AffinityNames : new string[0], true);
            _cbxDispersalAffinity.SetSelection(_curEv.DispersalUseAffinityName, true);
            // Unlike the dispersal list, which offers every affinity, the exploration list offers
            // only affinities of the resource subtype.
            _cbxExplorationAffinity.InitSelectionItems((pop != null) ? pop.AffinitiesData.GetAffinityNames(AffinityInfo.AffinitySubType.resource) : new string[0], true);
            _cbxExplorationAffinity.SetSelection(_curEv.ExplorationSetAffinityName, true);
            _cbxLocationSelector.InitSelectionItems((pop != null) ? pop.TraitsData.GetProbabilisticTraitNames() : new string[0], true);
            _cbxLocationSelector.SetSelection(_curEv.LocationSelectorTraitName, true);
            _cbxLocationIndex.InitSelectionItems((pop != null) ? pop.TraitsData.GetAccumulatedTraitNames() : new string[0], true);
            _cbxLocationIndex.SetSelection(_curEv.LocationIndexTraitName, true);

            InitTraitsList(_ckbTraits, pop);
            SetSelectedTraitNames(_ckbTraits, _curEv.Traits);
            // For example, a population with no traits leaves the list empty, and the label reads
            // "(No Traits)".
            _lblTraits.Text = _ckbTraits.Items.Count == 0 ? "(No Traits)" : "Traits";
            UpdateCombosList();
        }

        /// <summary>
        /// Lists every combination of the event's traits, ticking those the event uses.
        /// </summary>
        private void UpdateCombosList()
        {
            // The previous flag is saved and restored. This method runs inside UpdateState, where
            // the flag must stay set, and also from _ckbTraits_ItemCheck, where it must be false
            // again afterwards.
            bool updating = _updating;
            _updating = true;
            // A combination is ticked when the event's TraitCombinations holds an equal one. With
            // no population, _combos is empty, so the loop below, which reads the population's
            // TraitsData, never runs.
            _combos = (_curEv.Population != null) ? Traits.GetCombinations(_curEv.Traits, _curEv.Population.TraitsData) : new List<TraitCombination>();
            _ckbCombos.BeginUpdate();
            _ckbCombos.Items.Clear();
            foreach (TraitCombination tc in _combos)
                _ckbCombos.Items.Add(tc.GetCombinationText(true, _curEv.Population.TraitsData), _curEv.TraitCombinations.Contains(tc));
            _ckbCombos.EndUpdate();
            _lblCombos.Text = _combos.Count == 0 ? "(No Combinations)" : "Trait Combinations";
            _updating = updating;
        }

        /// <summary>
        /// Fields apply only to strategies with the matching phase; the rest follow the
        /// distribution, stopping, correlation and mortality choices.
        /// </summary>
        private void ToggleCtrls()
        {
            // For example, onlyExplore disables the whole Dispersal page and keeps Exploration.
            // onlyDisperse does the reverse and also disables the explore count. resetExplored
            // disables both Dispersal and the explore count but keeps the Exploration page.
            Strategy s = _curEv.MoveStrategy;
            bool disperses = (s != Strategy.onlyExplore && s != Strategy.resetExplored);
            bool explores = (s != Strategy.onlyDisperse);
            // Every control in a page table, labels included, first takes the page state. The code
            // below then narrows the enabled fields one by one, but only on a page that stays
            // enabled.
            foreach (Control c in _tlpDispersal.Controls)
                c.Enabled = disperses;
            foreach (Control c in _tlpExploration.Controls)
                c.Enabled = explores;
            _nbxMaxExploreCount.Enabled = (s != Strategy.onlyDisperse && s != Strategy.resetExplored);
            // The mortality source is usable only while the mortality box is ticked.
            _sdsMortality.Enabled = _curEv.UseMortalitySpatialData;
            if (disperses)
            {
                ProbabilityDistribution dist = _curEv.ProbDistribution;
                _nbxLogNormMean.Enabled = (dist == ProbabilityDistribution.LogNormal);
                _nbxLogNormSdev.Enabled = (dist == ProbabilityDistribution.LogNormal);
                // Only the minimum path is disabled for Fixed. The maximum path stays editable.
                _nbxMinDisperse.Enabled = (dist != ProbabilityDistribution.Fixed);
                // Walking up the gradient and taking the correlation from the spatial data
                // exclude each other and the manual correlation settings.
                bool manual = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
                _ckbWalkUpGradient.Enabled = !_curEv.GetAutoCorrelationFromSpatialData;
                _ckbGetAutoCorrelation.Enabled = !_curEv.WalkUpGradient;
                // For example, with WalkUpGradient ticked, manual is false, so all six repulsion,
                // attraction and correlation boxes are disabled and the spatial correlation check
                // box is greyed.
                _nbxMaxRepulsion.Enabled = manual;
                _nbxMinRepulsion.Enabled = manual;
                _nbxMinAttraction.Enabled = manual;
                _nbxMaxAttraction.Enabled = manual;
                _nbxMultAttraction.Enabled = manual;
                _nbxAutoCorr.Enabled = manual;
                // The trend period also depends on UseAffinity, a value of the event that no
                // control on this page sets directly.
                _nbxTrendPeriod.Enabled = !_curEv.WalkUpGradient && !_curEv.UseAffinity;
                _nbxDispersalHaltTarget.Enabled = _curEv.UseStoppingCriteria;
                _nbxDispersalHaltMemory.Enabled = _curEv.UseStoppingCriteria;
                _nbxDispersalHaltMinimum.Enabled = _curEv.UseStoppingCriteria;
                // The location selector and location index traits apply only to the
                // migrateThenExplore strategy.
                _cbxLocationSelector.Enabled = (s == Strategy.migrateThenExplore);
                _cbxLocationIndex.Enabled = (s == Strategy.migrateThenExplore);
            }
            if (explores)
            {
                // These three follow flags read from the event. No control on this page sets those
                // flags.
                _nbxResourceThreshold.Enabled = !_curEv.IgnoreResourceThresholdPercentage;
                _ckbPriorityExplore.Enabled = _curEv.UsePriorityExplore;
                _ckbZeroExplored.Enabled = _curEv.UseZeroExplored;
            }
        }

        /// <summary>
        /// Every mark is recomputed from the event on each change, because one value can make
        /// another field valid or invalid. Check boxes and spatial data controls get no mark here.
        /// </summary>
        private void UpdateValidation()
        {
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            _vtt.SetValidation(_cbxStrategy, _curEv.ValidMoveStrategy());
            _vtt.SetValidation(_nbxMaxExploreCount, _curEv.ValidMaximumExploreCount());
            _vtt.SetValidation(_cbxDistanceAccumulator, _curEv.ValidDistanceAccumulatorName());

            // The same result is set on the label and on the list, so hovering over either one
            // shows the message.
            MethodResult validTraits = _curEv.ValidTraits();
            _vtt.SetValidation(_lblTraits, validTraits);
            _vtt.SetValidation(_ckbTraits, validTraits);
            MethodResult validCombos = _curEv.ValidTraitCombinationIndices();
            _vtt.SetValidation(_lblCombos, validCombos);
            _vtt.SetValidation(_ckbCombos, validCombos);

            // Dispersal and exploration fields get their marks whatever their enabled state.
            _vtt.SetValidation(_cbxPathDist, _curEv.ValidProbabilityDistribution());
            _vtt.SetValidation(_nbxLogNormMean, _curEv.ValidLogNormalMean());
            _vtt.SetValidation(_nbxLogNormSdev, _curEv.ValidLogNormalStandardDeviation());
            _vtt.SetValidation(_nbxMinDisperse, _curEv.ValidDispersalMinimum());
            _vtt.SetValidation(_nbxMaxDisperse, _curEv.ValidDispersalMaximum());
            _vtt.SetValidation(_nbxMaxRepulsion, _curEv.ValidRepulsionMaximum());
            _vtt.SetValidation(_nbxMinRepulsion, _curEv.ValidRepulsionMinimum());
            _vtt.SetValidation(_nbxMinAttraction, _curEv.ValidAttractionMinimum());
            _vtt.SetValidation(_nbxMaxAttraction, _curEv.ValidAttractionMaximum());
            _vtt.SetValidation(_nbxMultAttraction, _curEv.ValidAttractionMultiplier());
            _vtt.SetValidation(_nbxAutoCorr, _curEv.ValidDispersalAutoCorrelationPercent());
            _vtt.SetValidation(_nbxTrendPeriod, _curEv.ValidTrendPeriod());
            _vtt.SetValidation(_cbxDispersalAffinity, _curEv.ValidDispersalUseAffinity());
            _vtt.SetValidation(_nbxDispersalHaltTarget, _curEv.ValidDispersalHaltTarget());
            _vtt.SetValidation(_nbxDispersalHaltMemory, _curEv.ValidDispersalHaltMemory());
            _vtt.SetValidation(_nbxDispersalHaltMinimum, _curEv.ValidDispersalHaltMinimum());
            _vtt.SetValidation(_cbxLocationSelector, _curEv.ValidLocationSelectorTraitName());
            _vtt.SetValidation(_cbxLocationIndex, _curEv.ValidLocationIndexTraitName());

            _vtt.SetValidation(_nbxMaxLocalSearchArea, _curEv.ValidMaximumLocalSearchArea());
            _vtt.SetValidation(_cbxGoal, _curEv.ValidExplorationGoal());
            _vtt.SetValidation(_cbxAlgorithm, _curEv.ValidExplorationAlgorithm());
            _vtt.SetValidation(_cbxExplorationAffinity, _curEv.ValidExplorationSetAffinity());
            _vtt.SetValidation(_nbxResourceThreshold, _curEv.ValidResourceThresholdPercentage());
        }

        /// <summary>
        /// After a field is written: the enabled states and all validation marks are refreshed,
        /// since many Move checks depend on more than one field.
        /// </summary>
        private void Changed()
        {
            ToggleCtrls();
            UpdateValidation();
        }

        /// <summary>
        /// A negative entry is replaced by the stored value, so the unsigned field never wraps.
        /// </summary>
        private static uint ToUInt(NumIntBox nbx, uint stored)
        {
            // For example, stored 10 and a box showing -3: the box is reset to 10, and 10 is
            // returned. A box showing 5 returns 5 unchanged.
            if (nbx.Number < 0)
                nbx.Number = (int)stored;
            return (uint)nbx.Number;
        }

        #region Control handlers

        /// <summary>
        /// True while the controls are being filled or before an event is set. Every handler
        /// returns at once in either case.
        /// </summary>
        private bool Ignore
        {
            get { return _updating || _curEv == null; }
        }

        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            // The event drops traits and combinations the new population does not have.
            _curEv.Population = _curEv.TheScenario.PopParams[_cbxPopulation.GetSelectionText()];
            // The selected text is the key into the scenario's population parameters. A full
            // UpdateState follows, because the accumulator, affinity, location and trait lists all
            // depend on the population.
            UpdateState();
        }

        private void _cbxStrategy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            Enum value = _cbxStrategy.GetSelectionValue();
            // A null selection maps to unspecified instead of being cast.
            _curEv.MoveStrategy = (value == null) ? Strategy.unspecified : (Strategy)value;
            _lblStrategyInfo.Text = _curEv.MoveStrategyInfoText;
            // The dispersal spatial control is refreshed after the new strategy has been written
            // to the event.
            _sdsDispersal.UpdateState();
            Changed();
        }

        private void _nbxMaxExploreCount_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.MaximumExploreCount = ToUInt(_nbxMaxExploreCount, _curEv.MaximumExploreCount);
            Changed();
        }

        private void _cbxDistanceAccumulator_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.DistanceAccumulatorName = _cbxDistanceAccumulator.GetSelectionText();
            Changed();
        }

        private void _ckbMortality_CheckedChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.UseMortalitySpatialData = _ckbMortality.Checked;
            Changed();
        }

        /// <summary>
        /// ItemCheck fires before the check changes, so the new traits are read from the list
        /// with e.NewValue in place of the clicked item. Combinations of the old traits that are
        /// not combinations of the new ones are dropped.
        /// </summary>
        private void _ckbTraits_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // With no population, the click only changes the list, and nothing is written to the
            // event.
            if (Ignore || _curEv.Population == null) return;
            List<string> traitNames = new List<string>();
            for (int i = 0; i < _ckbTraits.Items.Count; i++)
            {
                // For example, items A, B and C with A checked, and the user ticks C: at i = 2 the
                // list still reads unchecked, so NewValue is used, and the new traits are A and C.
                bool chk = (i == e.Index) ? (e.NewValue == CheckState.Checked) : _ckbTraits.GetItemChecked(i);
                if (chk)
                    traitNames.Add((string)_ckbTraits.Items[i]);
            }
            // The event's Traits list is refilled in place, in the list's own order of names.
            _curEv.Traits.Clear();
            _curEv.Traits.AddRange(traitNames);
            List<TraitCombination> combos = Traits.GetCombinations(_curEv.Traits, _curEv.Population.TraitsData);
            // Old combinations are compared with the new ones through TraitCombination equality,
            // and only those still present are kept.
            _curEv.TraitCombinations.RemoveAll(delegate(TraitCombination tc) { return !combos.Contains(tc); });
            // The combinations are rebuilt while _updating is false. UpdateCombosList sets the
            // flag itself, so its own check marks are not written back.
            UpdateCombosList();
            Changed();
        }

        private void _ckbCombos_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (Ignore) return;
            // The index fits _combos because the list items were added in the same order.
            TraitCombination combo = _combos[e.Index];
            // Every equal entry is removed first, so ticking never adds a duplicate and unticking
            // removes every copy.
            _curEv.TraitCombinations.RemoveAll(delegate(TraitCombination tc) { return tc.Equals(combo); });
            if (e.NewValue == CheckState.Checked)
                _curEv.TraitCombinations.Add(combo);
            Changed();
        }

        private void _cbxPathDist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            Enum value = _cbxPathDist.GetSelectionValue();
            // A null selection maps to unspecified instead of being cast.
            _curEv.ProbDistribution = (value == null) ? ProbabilityDistribution.unspecified : (ProbabilityDistribution)value;
            Changed();
        }

        private void _nbxLogNormMean_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.LogNormalMean = _nbxLogNormMean.Number;
            Changed();
        }

        private void _nbxLogNormSdev_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.LogNormalStandardDeviation = _nbxLogNormSdev.Number;
            Changed();
        }

        private void _nbxMinDisperse_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.DispersalMinimum = ToUInt(_nbxMinDisperse, _curEv.DispersalMinimum);
            Changed();
        }

        private void _nbxMaxDisperse_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.DispersalMaximum = ToUInt(_nbxMaxDisperse, _curEv.DispersalMaximum);
            Changed();
        }

        private void _nbxMaxRepulsion_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.RepulsionMaximum = _nbxMaxRepulsion.Number;
            Changed();
        }

        private void _nbxMinRepulsion_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.RepulsionMinimum = _nbxMinRepulsion.Number;
            Changed();
        }

        private void _nbxMinAttraction_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.AttractionMinimum = _nbxMinAttraction.Number;
            Changed();
        }

        private void _nbxMaxAttraction_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.AttractionMaximum = _nbxMaxAttraction.Number;
            Changed();
        }

        private void _nbxMultAttraction_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.AttractionMultiplier = _nbxMultAttraction.Number;
            Changed();
        }

        private void _nbxAutoCorr_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.DispersalAutoCorrelationPercent = _nbxAutoCorr.Number;
            Changed();
        }

        private void _nbxTrendPeriod_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.TrendPeriod = ToUInt(_nbxTrendPeriod, _curEv.TrendPeriod);
            Changed();
        }

        private void _ckbWalkUpGradient_CheckedChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.WalkUpGradient = _ckbWalkUpGradient.Checked;
            Changed();
        }

        private void _ckbGetAutoCorrelation_CheckedChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.GetAutoCorrelationFromSpatialData = _ckbGetAutoCorrelation.Checked;
            Changed();
        }

        private void _cbxDispersalAffinity_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.DispersalUseAffinityName = _cbxDispersalAffinity.GetSelectionText();
            Changed();
        }

        /// <summary>
        /// The halt settings are the quality stopping criteria, the only ones the event saves
        /// together with the halt values.
        /// </summary>
        private void _ckbStopping_CheckedChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.UseStoppingCriteria = _ckbStopping.Checked;
            _curEv.StoppingCriteriaValue = _ckbStopping.Checked ? StoppingCriteria.quality : StoppingCriteria.none;
            Changed();
        }

        private void _nbxDispersalHaltTarget_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.DispersalHaltTarget = _nbxDispersalHaltTarget.Number;
            Changed();
        }

        private void _nbxDispersalHaltMemory_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.DispersalHaltMemory = ToUInt(_nbxDispersalHaltMemory, _curEv.DispersalHaltMemory);
            Changed();
        }

        private void _nbxDispersalHaltMinimum_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.DispersalHaltMinimum = ToUInt(_nbxDispersalHaltMinimum, _curEv.DispersalHaltMinimum);
            Changed();
        }

        private void _cbxLocationSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.LocationSelectorTraitName = _cbxLocationSelector.GetSelectionText();
            Changed();
        }

        private void _cbxLocationIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.LocationIndexTraitName = _cbxLocationIndex.GetSelectionText();
            Changed();
        }

        private void _nbxMaxLocalSearchArea_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.MaximumLocalSearchArea = ToUInt(_nbxMaxLocalSearchArea, _curEv.MaximumLocalSearchArea);
            Changed();
        }

        private void _cbxGoal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            Enum value = _cbxGoal.GetSelectionValue();
            _curEv.ExplorationGoal = (value == null) ? Goal.unspecified : (Goal)value;
            Changed();
        }

        private void _cbxAlgorithm_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            Enum value = _cbxAlgorithm.GetSelectionValue();
            _curEv.ExplorationAlgorithm = (value == null) ? Algorithm.unspecified : (Algorithm)value;
            Changed();
        }

        private void _cbxExplorationAffinity_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.ExplorationSetAffinityName = _cbxExplorationAffinity.GetSelectionText();
            Changed();
        }

        private void _ckbPurgeAffinity_CheckedChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.PurgeAffinity = _ckbPurgeAffinity.Checked;
        }

        private void _nbxResourceThreshold_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.ResourceThresholdPercentage = _nbxResourceThreshold.Number;
            Changed();
        }

        private void _ckbPriorityExplore_CheckedChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.PriorityExplore = _ckbPriorityExplore.Checked;
        }

        private void _ckbZeroExplored_CheckedChanged(object sender, EventArgs e)
        {
            if (Ignore) return;
            _curEv.ZeroExplored = _ckbZeroExplored.Checked;
        }

        /// <summary>
        /// A spatial data choice is written by the spatial data control itself; the event's own
        /// checks are refreshed here.
        /// </summary>
        private void _sds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the states are refreshed here. The new choice is already in the spatial data
            // control's own source.
            if (Ignore) return;
            Changed();
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            if (Ignore) return;
            // Saved without Changed: neither ToggleCtrls nor UpdateValidation reads the
            // description.
            _curEv.Description = _tbxDescribe.Text;
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            string tip = _vtt.GetToolTip(c);
            // The tooltip is switched on only for a control that has a message. An empty message
            // shows nothing.
            if (tip != "")
            {
                _vtt.Active = true;
                _vtt.Show(tip, c);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            // Hide is called only while the tooltip is active. It is left inactive either way
            // until the next hover.
            if (_vtt.Active)
                _vtt.Hide(c);
            _vtt.Active = false;
        }

        #endregion

        #region Layout

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A page table of four columns: label, field, label, field.
        /// </summary>
        private static TableLayoutPanel NewTable(string name)
        {
            // RowCount starts at zero. AddRow, AddPair and EndTable each add one row together with
            // its style.
            TableLayoutPanel tlp = new TableLayoutPanel();
            tlp.Name = name;
            tlp.Dock = DockStyle.Fill;
            tlp.AutoScroll = true;
            tlp.ColumnCount = 4;
            tlp.ColumnStyles.Add(new ColumnStyle());
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlp.ColumnStyles.Add(new ColumnStyle());
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tlp.RowCount = 0;
            return tlp;
        }

        /// <summary>
        /// A last row that takes the rest of the page, so the rows above keep their heights.
        /// </summary>
        private static void EndTable(TableLayoutPanel tlp)
        {
            // Every other row gets a default RowStyle, which sizes to its content. This filler row
            // takes all the remaining height.
            tlp.RowCount++;
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        }

        private static TabPage NewPage(string name, string text, Control content)
        {
            TabPage page = new TabPage();
            page.Name = name;
            page.Text = text;
            page.Padding = new Padding(3);
            page.UseVisualStyleBackColor = true;
            page.Controls.Add(content);
            return page;
        }

        private static Label NewLabel(string text)
        {
            Label lbl = new Label();
            lbl.Anchor = AnchorStyles.Left;
            lbl.AutoSize = true;
            lbl.Text = text;
            return lbl;
        }

        /// <summary>
        /// Adds a row: a label (or a check box) in the first column and, when given, a field
        /// spanning the other three.
        /// </summary>
        private static void AddRow(TableLayoutPanel tlp, Control lead, Control field)
        {
            // The post-increment gives the index of the new row. For example, the first call gets
            // 0, and RowCount becomes 1.
            int row = tlp.RowCount++;
            tlp.RowStyles.Add(new RowStyle());
            tlp.Controls.Add(lead, 0, row);
            // A lead with no field, such as a lone check box, spans all four columns.
            if (field == null)
            {
                tlp.SetColumnSpan(lead, 4);
                return;
            }
            tlp.Controls.Add(field, 1, row);
            tlp.SetColumnSpan(field, 3);
        }

        /// <summary>
        /// Adds a row of two labelled fields; the second pair may be left out.
        /// </summary>
        private static void AddPair(TableLayoutPanel tlp, string text1, Control field1, string text2, Control field2)
        {
            int row = tlp.RowCount++;
            tlp.RowStyles.Add(new RowStyle());
            tlp.Controls.Add(NewLabel(text1), 0, row);
            tlp.Controls.Add(field1, 1, row);
            // The second label is added only together with its field, so text2 is ignored when
            // field2 is null.
            if (field2 != null)
            {
                tlp.Controls.Add(NewLabel(text2), 2, row);
                tlp.Controls.Add(field2, 3, row);
            }
        }

        /// <summary>
        /// Hooks the hover handlers that show a control's validation message. Check boxes and
        /// spatial data controls are never passed here.
        /// </summary>
        private void Watch(Control c)
        {
            c.MouseEnter += new EventHandler(this.validation_MouseEnter);
            c.MouseLeave += new EventHandler(this.validation_MouseLeave);
        }

        private NumIntBox NewIntBox(string name, EventHandler validated)
        {
            NumIntBox nbx = new NumIntBox();
            nbx.Name = name;
            nbx.Anchor = AnchorStyles.Left;
            nbx.Size = new System.Drawing.Size(70, 20);
            // MinimumSize equal to Size keeps the box from shrinking below 70 by 20 in the layout.
            nbx.MinimumSize = nbx.Size;
            // The value is written on Validated, after focus leaves the box, not on each
            // keystroke.
            nbx.Validated += validated;
            Watch(nbx);
            return nbx;
        }

        private NumDoubleBox NewDoubleBox(string name, int decimals, EventHandler validated)
        {
            NumDoubleBox nbx = new NumDoubleBox();
            nbx.Name = name;
            nbx.Anchor = AnchorStyles.Left;
            nbx.AutoFormat = false;
            nbx.Decimals = decimals;
            nbx.Size = new System.Drawing.Size(70, 20);
            nbx.MinimumSize = nbx.Size;
            nbx.Validated += validated;
            Watch(nbx);
            return nbx;
        }

        /// <summary>
        /// Changes are taken on SelectedIndexChanged, so a choice is written as soon as it is
        /// picked.
        /// </summary>
        private DropDownStringSelectorCtrl NewStringSelector(string name, EventHandler changed)
        {
            DropDownStringSelectorCtrl cbx = new DropDownStringSelectorCtrl();
            cbx.Name = name;
            cbx.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cbx.DrawMode = DrawMode.OwnerDrawFixed;
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.SelectedIndexChanged += changed;
            Watch(cbx);
            return cbx;
        }

        private DropDownEnumSelectorCtrl NewEnumSelector(string name, EventHandler changed)
        {
            DropDownEnumSelectorCtrl cbx = new DropDownEnumSelectorCtrl();
            cbx.Name = name;
            cbx.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cbx.DrawMode = DrawMode.OwnerDrawFixed;
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.SelectedIndexChanged += changed;
            Watch(cbx);
            return cbx;
        }

        private static CheckBox NewCheckBox(string name, string text, EventHandler changed)
        {
            CheckBox ckb = new CheckBox();
            ckb.Name = name;
            ckb.Anchor = AnchorStyles.Left;
            ckb.AutoSize = true;
            ckb.Text = text;
            ckb.CheckedChanged += changed;
            return ckb;
        }

        /// <summary>
        /// Every spatial data control reports through the one shared handler, which only refreshes
        /// states.
        /// </summary>
        private SpatialDataSourceCtrl NewSpatialDataSource(string name)
        {
            SpatialDataSourceCtrl sds = new SpatialDataSourceCtrl();
            sds.Name = name;
            sds.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            sds.SelectedIndexChanged += new SpatialDataSourceCtrl.SelectedIndexChangedHandler(this._sds_SelectedIndexChanged);
            return sds;
        }

        /// <summary>
        /// CheckOnClick lets a single click toggle an item, so ItemCheck fires on the first click.
        /// </summary>
        private static CheckedListBox NewCheckedList(string name, ItemCheckEventHandler itemCheck)
        {
            CheckedListBox ckb = new CheckedListBox();
            ckb.Name = name;
            ckb.CheckOnClick = true;
            ckb.Dock = DockStyle.Fill;
            ckb.IntegralHeight = false;
            ckb.ItemCheck += itemCheck;
            return ckb;
        }

        /// <summary>
        /// Creates each field through the helpers, which attach its handler, then places the fields
        /// row by row. The order of the AddRow and AddPair calls is the order on screen. The pages
        /// are added as Properties, Traits, Dispersal, Exploration, Output and Description.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._vtt = new ValidationToolTip(this.components);
            this._vtt.Active = false;
            this.SuspendLayout();
            // 
            // Properties
            // 
            this._cbxPopulation = NewStringSelector("_cbxPopulation", this._cbxPopulation_SelectedIndexChanged);
            this._cbxStrategy = NewEnumSelector("_cbxStrategy", this._cbxStrategy_SelectedIndexChanged);
            this._lblStrategyInfo = NewLabel("");
            this._nbxMaxExploreCount = NewIntBox("_nbxMaxExploreCount", this._nbxMaxExploreCount_Validated);
            this._cbxDistanceAccumulator = NewStringSelector("_cbxDistanceAccumulator", this._cbxDistanceAccumulator_SelectedIndexChanged);
            this._sdsBarriers = NewSpatialDataSource("_sdsBarriers");
            this._ckbMortality = NewCheckBox("_ckbMortality", "Mortality", this._ckbMortality_CheckedChanged);
            this._sdsMortality = NewSpatialDataSource("_sdsMortality");
            this._tlpProps = NewTable("_tlpProps");
            AddRow(this._tlpProps, NewLabel("Population"), this._cbxPopulation);
            AddRow(this._tlpProps, NewLabel("Move Strategy"), this._cbxStrategy);
            AddRow(this._tlpProps, NewLabel(""), this._lblStrategyInfo);
            AddPair(this._tlpProps, "Maximum Explore Count", this._nbxMaxExploreCount, null, null);
            AddRow(this._tlpProps, NewLabel("Distance Accumulator"), this._cbxDistanceAccumulator);
            AddRow(this._tlpProps, NewLabel("Barriers"), this._sdsBarriers);
            AddRow(this._tlpProps, this._ckbMortality, this._sdsMortality);
            EndTable(this._tlpProps);
            // 
            // Traits
            // 
            this._lblTraits = NewLabel("Traits");
            this._ckbTraits = NewCheckedList("_ckbTraits", this._ckbTraits_ItemCheck);
            this._lblCombos = NewLabel("Trait Combinations");
            this._ckbCombos = NewCheckedList("_ckbCombos", this._ckbCombos_ItemCheck);
            Watch(this._lblTraits);
            Watch(this._ckbTraits);
            Watch(this._lblCombos);
            Watch(this._ckbCombos);
            this._splTraits = new SplitContainer();
            this._splTraits.Name = "_splTraits";
            this._splTraits.Dock = DockStyle.Fill;
            this._splTraits.Panel1.Controls.Add(this._ckbTraits);
            this._splTraits.Panel1.Controls.Add(this._lblTraits);
            this._splTraits.Panel2.Controls.Add(this._ckbCombos);
            this._splTraits.Panel2.Controls.Add(this._lblCombos);
            this._lblTraits.Dock = DockStyle.Top;
            this._lblCombos.Dock = DockStyle.Top;
            // 
            // Dispersal
            // 
            this._sdsDispersal = NewSpatialDataSource("_sdsDispersal");
            this._cbxPathDist = NewEnumSelector("_cbxPathDist", this._cbxPathDist_SelectedIndexChanged);
            this._nbxLogNormMean = NewDoubleBox("_nbxLogNormMean", 4, this._nbxLogNormMean_Validated);
            this._nbxLogNormSdev = NewDoubleBox("_nbxLogNormSdev", 4, this._nbxLogNormSdev_Validated);
            this._nbxMinDisperse = NewIntBox("_nbxMinDisperse", this._nbxMinDisperse_Validated);
            this._nbxMaxDisperse = NewIntBox("_nbxMaxDisperse", this._nbxMaxDisperse_Validated);
            this._nbxMaxRepulsion = NewDoubleBox("_nbxMaxRepulsion", 5, this._nbxMaxRepulsion_Validated);
            this._nbxMinRepulsion = NewDoubleBox("_nbxMinRepulsion", 5, this._nbxMinRepulsion_Validated);
            this._nbxMinAttraction = NewDoubleBox("_nbxMinAttraction", 5, this._nbxMinAttraction_Validated);
            this._nbxMaxAttraction = NewDoubleBox("_nbxMaxAttraction", 5, this._nbxMaxAttraction_Validated);
            this._nbxMultAttraction = NewDoubleBox("_nbxMultAttraction", 5, this._nbxMultAttraction_Validated);
            this._nbxAutoCorr = NewDoubleBox("_nbxAutoCorr", 2, this._nbxAutoCorr_Validated);
            this._nbxTrendPeriod = NewIntBox("_nbxTrendPeriod", this._nbxTrendPeriod_Validated);
            this._ckbWalkUpGradient = NewCheckBox("_ckbWalkUpGradient", "Walk Up Gradient", this._ckbWalkUpGradient_CheckedChanged);
            this._ckbGetAutoCorrelation = NewCheckBox("_ckbGetAutoCorrelation", "Auto-Correlation From Spatial Data", this._ckbGetAutoCorrelation_CheckedChanged);
            this._cbxDispersalAffinity = NewStringSelector("_cbxDispersalAffinity", this._cbxDispersalAffinity_SelectedIndexChanged);
            this._ckbStopping = NewCheckBox("_ckbStopping", "Use Stopping Criteria", this._ckbStopping_CheckedChanged);
            this._nbxDispersalHaltTarget = NewDoubleBox("_nbxDispersalHaltTarget", 4, this._nbxDispersalHaltTarget_Validated);
            this._nbxDispersalHaltMemory = NewIntBox("_nbxDispersalHaltMemory", this._nbxDispersalHaltMemory_Validated);
            this._nbxDispersalHaltMinimum = NewIntBox("_nbxDispersalHaltMinimum", this._nbxDispersalHaltMinimum_Validated);
            this._cbxLocationSelector = NewStringSelector("_cbxLocationSelector", this._cbxLocationSelector_SelectedIndexChanged);
            this._cbxLocationIndex = NewStringSelector("_cbxLocationIndex", this._cbxLocationIndex_SelectedIndexChanged);
            this._tlpDispersal = NewTable("_tlpDispersal");
            AddRow(this._tlpDispersal, NewLabel("Spatial Data"), this._sdsDispersal);
            AddRow(this._tlpDispersal, NewLabel("Path Distribution"), this._cbxPathDist);
            AddPair(this._tlpDispersal, "Log-Normal Mean", this._nbxLogNormMean, "Std. Deviation", this._nbxLogNormSdev);
            AddPair(this._tlpDispersal, "Minimum Path", this._nbxMinDisperse, "Maximum Path", this._nbxMaxDisperse);
            AddPair(this._tlpDispersal, "Repulsion Maximum", this._nbxMaxRepulsion, "Minimum", this._nbxMinRepulsion);
            AddPair(this._tlpDispersal, "Attraction Minimum", this._nbxMinAttraction, "Maximum", this._nbxMaxAttraction);
            AddPair(this._tlpDispersal, "Attraction Multiplier", this._nbxMultAttraction, "Auto-Correlation %", this._nbxAutoCorr);
            AddPair(this._tlpDispersal, "Trend Period", this._nbxTrendPeriod, null, null);
            AddRow(this._tlpDispersal, this._ckbWalkUpGradient, this._ckbGetAutoCorrelation);
            AddRow(this._tlpDispersal, NewLabel("Use Affinity"), this._cbxDispersalAffinity);
            AddRow(this._tlpDispersal, this._ckbStopping, null);
            AddPair(this._tlpDispersal, "Minimum Resource", this._nbxDispersalHaltTarget, "Path Length", this._nbxDispersalHaltMemory);
            AddPair(this._tlpDispersal, "Beginning Step", this._nbxDispersalHaltMinimum, null, null);
            AddRow(this._tlpDispersal, NewLabel("Location Selector Trait"), this._cbxLocationSelector);
            AddRow(this._tlpDispersal, NewLabel("Location Index Trait"), this._cbxLocationIndex);
            EndTable(this._tlpDispersal);
            // 
            // Exploration
            // 
            this._nbxMaxLocalSearchArea = NewIntBox("_nbxMaxLocalSearchArea", this._nbxMaxLocalSearchArea_Validated);
            this._cbxGoal = NewEnumSelector("_cbxGoal", this._cbxGoal_SelectedIndexChanged);
            this._cbxAlgorithm = NewEnumSelector("_cbxAlgorithm", this._cbxAlgorithm_SelectedIndexChanged);
            this._cbxExplorationAffinity = NewStringSelector("_cbxExplorationAffinity", this._cbxExplorationAffinity_SelectedIndexChanged);
            this._ckbPurgeAffinity = NewCheckBox("_ckbPurgeAffinity", "Purge Affinity", this._ckbPurgeAffinity_CheckedChanged);
            this._nbxResourceThreshold = NewDoubleBox("_nbxResourceThreshold", 2, this._nbxResourceThreshold_Validated);
            this._ckbPriorityExplore = NewCheckBox("_ckbPriorityExplore", "Priority Explore", this._ckbPriorityExplore_CheckedChanged);
            this._ckbZeroExplored = NewCheckBox("_ckbZeroExplored", "Zero Explored", this._ckbZeroExplored_CheckedChanged);
            this._tlpExploration = NewTable("_tlpExploration");
            AddPair(this._tlpExploration, "Maximum Explored Area (hexagons)", this._nbxMaxLocalSearchArea, null, null);
            AddRow(this._tlpExploration, NewLabel("Exploration Goal"), this._cbxGoal);
            AddRow(this._tlpExploration, NewLabel("Exploration Algorithm"), this._cbxAlgorithm);
            AddRow(this._tlpExploration, NewLabel("Set Affinity"), this._cbxExplorationAffinity);
            AddRow(this._tlpExploration, this._ckbPurgeAffinity, null);
            AddPair(this._tlpExploration, "Resource Threshold %", this._nbxResourceThreshold, null, null);
            AddRow(this._tlpExploration, this._ckbPriorityExplore, this._ckbZeroExplored);
            EndTable(this._tlpExploration);
            // 
            // Output and description
            // 
            this._logParams = new LogParametersCtrl();
            this._logParams.Name = "_logParams";
            this._logParams.Dock = DockStyle.Fill;
            this._tbxDescribe = new TextBox();
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.Dock = DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F);
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.ScrollBars = ScrollBars.Vertical;
            this._tbxDescribe.Validated += new EventHandler(this._tbxDescribe_Validated);
            // 
            // _tabCtrl
            // 
            this._tabProps = NewPage("_tabProps", "Properties", this._tlpProps);
            this._tabTraits = NewPage("_tabTraits", "Traits", this._splTraits);
            this._tabDispersal = NewPage("_tabDispersal", "Dispersal", this._tlpDispersal);
            this._tabExploration = NewPage("_tabExploration", "Exploration", this._tlpExploration);
            this._tabLogData = NewPage("_tabLogData", "Output", this._logParams);
            this._tabDescribe = NewPage("_tabDescribe", "Description", this._tbxDescribe);
            this._tabCtrl = new TabControl();
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.Dock = DockStyle.Fill;
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabTraits);
            this._tabCtrl.Controls.Add(this._tabDispersal);
            this._tabCtrl.Controls.Add(this._tabExploration);
            this._tabCtrl.Controls.Add(this._tabLogData);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            // 
            // MoveCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "MoveCtrl";
            this.Size = new System.Drawing.Size(480, 470);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
