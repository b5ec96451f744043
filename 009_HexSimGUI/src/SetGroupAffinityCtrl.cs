/*
 * Edits a SetGroupAffinity event through a tabbed control. SetDataSource stores the event, fills
 * the drop-down choices and binds the spatial-data and output controls, then UpdateState copies
 * the event's settings into the inputs. Each input writes back to the event in its Validated,
 * SelectedIndexChanged or CheckedChanged handler, then asks the event to check the value and gives
 * the result to the validation tooltip, which shows the message when the mouse enters a flagged
 * control. InitState, run from OnLoad, gives both spatial-data selectors the scenario and their
 * input rules. Checkboxes and the path-length distribution enable or disable dependent inputs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HexSimDomain;
using static HexSimDomain.Move;
using HexSimGUIUtils;

namespace HexSimGUI
{
  /// <summary>
  /// Most handlers dereference _curEv without a null check, so SetDataSource must bind an event
  /// before the user can edit any input.
  /// </summary>
  public class SetGroupAffinityCtrl : HexSimEventCtrl
  {
    /// <summary>
    /// The event being edited, assigned only in SetDataSource; it stays null until then, which
    /// UpdateState and some toggle helpers test for.
    /// </summary>
    private SetGroupAffinity _curEv;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl _tabCtrl;
    private System.Windows.Forms.TabPage _tabGlobal;
    private System.Windows.Forms.TableLayoutPanel _tlpGlobal;
    private Label _lblPopulation;
    private DropDownStringSelectorCtrl _cbxPopulation;
    private Label _lblBarriers;
    private SpatialDataSourceCtrl _sdsBarriers;
    private Label _lblMaxTotalSearchArea;
    private NumIntBox _nbxMaxExploreCount;
    private System.Windows.Forms.TabPage _tabDispersal;
    private System.Windows.Forms.TableLayoutPanel _tlpDispersal;
    private Label _lblPathDist;
    private DropDownEnumSelectorCtrl _cbxPathDist;
    private NumDoubleBox _nbxAutoCorr;
    private Label _lblAutoCorr;
    private Label _lblLogNormal;
    private CheckBox _ckbStopping;
    private Label _lblDispersalHaltTarget;
    private NumDoubleBox _nbxDispersalHaltTarget;
    private NumIntBox _nbxDispersalHaltMemory;
    private Label _lblTrendPeriod;
    private NumIntBox _nbxTrendPeriod;
    private SpatialDataSourceCtrl _sdsDispersal;
    private Label _lblDispersalSpatialData;
    private Label _lblLogNormSdev;
    private Label _lblLogNormMean;
    private NumDoubleBox _nbxLogNormSdev;
    private NumDoubleBox _nbxLogNormMean;
    private Label _lblMaxSearch;
    private Label _lblMinSearch;
    private NumIntBox _nbxMaxDisperse;
    private NumIntBox _nbxMinDisperse;
    private Label _lblDisperse;
    private System.Windows.Forms.TableLayoutPanel _tlpAutoCorrelation;
    private Label _lblMaxA;
    private Label _lblMinA;
    private Label _lblMinR;
    private Label _lblMaxR;
    private NumDoubleBox _nbxMaxAttraction;
    private NumDoubleBox _nbxMinAttraction;
    private NumDoubleBox _nbxMinRepulsion;
    private NumDoubleBox _nbxMaxRepulsion;
    private Label _lblAttraction;
    private Label _lblRepulsion;
    private Label _lblAutoCorr2;
    private System.Windows.Forms.TabPage _tabExploration;
    private System.Windows.Forms.TableLayoutPanel _tlpExploration;
    private NumIntBox _nbxMaxLocalSearchArea;
    private Label _lblMaxExploredArea;
    private Label _lblAlgorithm;
    private DropDownEnumSelectorCtrl _cbxExplorationAlgorithm;
    private System.Windows.Forms.TabPage _tabDescribe;
    private System.Windows.Forms.TextBox _tbxDescribe;
    private System.Windows.Forms.TabPage _tabLogData;
    private LogParametersCtrl _logParams;
    /// <summary>
    /// Holds one validation message per control; validation_MouseEnter shows a message only when it
    /// is non-empty, so an empty message leaves the control unflagged.
    /// </summary>
    private ValidationToolTip _vtt;
    private DropDownStringSelectorCtrl _cbxAffinity;
    private Label _lblAffinity;
    private Label _lblResourceTarget;
    private NumDoubleBox _nbxResourceTarget;
    private Label _lblDispersalHaltMemory;
    private Label _lblDispersalHaltMinimum;
    private NumIntBox _nbxDispersalHaltMinimum;
    private Label _horizontalLine3;
    private Label _horizontalLine4;
    private CheckBox _ckbWalkUpGradient;
    private CheckBox _ckbGetAutoCorrelation;
    private Label _lblMultA;
    private NumDoubleBox _nbxMultAttraction;

    public override ComboBox PopComboBox { get { return _cbxPopulation; } }

    public SetGroupAffinityCtrl()
    {
      InitializeComponent();
    }

    public override void SetDataSource(object src, params object[] pars)
    {
      // The cast throws if src is not a SetGroupAffinity; pars is not read.
      _curEv = (SetGroupAffinity)src;

      PopParametersMgr mgr = _curEv.TheScenario.PopParams;

      // Only population parameter sets that match the event's runtime type are offered.
      _cbxPopulation.InitSelectionItems(mgr.GetPopParametersNames( ( ( object )_curEv ).GetType()));

      _sdsBarriers.SetDataSource(_curEv.Barriers);
      _sdsDispersal.SetDataSource(_curEv.DispersalSpatialData);

      // The list starts with every ProbabilityDistribution value, and Fixed is then taken out
      // unless the event already uses it.
      _cbxPathDist.InitSelectionItems(typeof(ProbabilityDistribution));
      // The Fixed choice is offered only when the event already uses it, so a loaded event keeps
      // its setting while new choices stay limited to the rest of the distributions.
      if(_curEv.ProbDistribution != ProbabilityDistribution.Fixed)
        _cbxPathDist.RemoveItem(ProbabilityDistribution.Fixed);

      _cbxExplorationAlgorithm.InitSelectionItems(typeof(Algorithm));

      _logParams.SetDataSource(_curEv);

      // The resource target box and its label are hidden for every event, although UpdateState
      // still writes its number.
      _nbxResourceTarget.Visible = false;
      _lblResourceTarget.Visible = false;

      // Runs last so the drop-downs already hold their items when UpdateState selects the event's
      // values in them.
      UpdateState();
    }

    public override void InitState()
    {
      // Each selector gets the scenario before its InitState call. Barriers repeat the flags set
      // at construction: no population as input, and unspecified allowed.
      _sdsDispersal.TheScenario = TheScenario;
      _sdsDispersal.InitState();

      _sdsBarriers.TheScenario = TheScenario;
      _sdsBarriers.AllowPopulationAsInput = false;
      _sdsBarriers.AllowUnspecified = true;
      _sdsBarriers.InitState();
    }

    public override void UpdateState()
    {
      // Nothing to show before SetDataSource has bound an event.
      if(_curEv == null)
        return;

      _tbxDescribe.Text = _curEv.Description;

      // Rebuilds the affinity list for the current population before the affinity selection and
      // its validation mark are set.
      UpdatePopulationRelatedState();

      _sdsBarriers.UpdateState();

      // The event stores counts as uint, while the integer boxes work in int, so each count is
      // cast on the way in and checked for a negative value on the way out.
      _nbxMaxExploreCount.Number = (int)_curEv.MaximumExploreCount;

      _sdsDispersal.UpdateState();

      _cbxPathDist.SetSelection(_curEv.ProbDistribution);

      _nbxLogNormMean.Number = _curEv.LogNormalMean;
      _nbxLogNormSdev.Number = _curEv.LogNormalStandardDeviation;

      _nbxMinDisperse.Number = (int)_curEv.DispersalMinimum;
      _nbxMaxDisperse.Number = (int)_curEv.DispersalMaximum;

      _nbxDispersalHaltTarget.Number = _curEv.DispersalHaltTarget;
      _nbxDispersalHaltMemory.Number = (int)_curEv.DispersalHaltMemory;
      _nbxDispersalHaltMinimum.Number = (int)_curEv.DispersalHaltMinimum;

      _ckbStopping.Checked = _curEv.UseStoppingCriteria;
      // Enables the three stopping inputs to match the stored flag and refreshes their validation
      // marks.
      ToggleDispersalStoppingControls(_curEv.UseStoppingCriteria);

      _ckbWalkUpGradient.Checked = _curEv.WalkUpGradient;
      _ckbGetAutoCorrelation.Checked = _curEv.GetAutoCorrelationFromSpatialData;
      _nbxAutoCorr.Number = _curEv.DispersalAutoCorrelationPercent;

      _nbxMinRepulsion.Number = _curEv.RepulsionMinimum;
      _nbxMaxRepulsion.Number = _curEv.RepulsionMaximum;

      _nbxMinAttraction.Number = _curEv.AttractionMinimum;
      _nbxMaxAttraction.Number = _curEv.AttractionMaximum;

      _nbxMultAttraction.Number = _curEv.AttractionMultiplier;

      _nbxTrendPeriod.Number = (int)_curEv.TrendPeriod;

      _nbxResourceTarget.Number = (double)_curEv.ResourceTarget;

      _nbxMaxLocalSearchArea.Number = (int)_curEv.MaximumLocalSearchArea;

      _cbxExplorationAlgorithm.SetSelection(_curEv.ExplorationAlgorithm);
      // The algorithm's validation mark is refreshed here, since its handler runs only when the
      // selection changes.
      _vtt.SetValidation( _cbxExplorationAlgorithm, _curEv.ValidExplorationAlgorithm() );

      ToggleExplorationAlgorithmDependentCtrls();

      _logParams.UpdateState();
    }

    /// <summary>
    /// Passes the event's own reload result straight back to the caller.
    /// </summary>
    public override MethodResult Reload()
    {
      return _curEv.Reload();
    }

    private void ToggleSpatialData(CheckBox ckb, SpatialDataSourceCtrl sds)
    {
      sds.Enabled = ckb.Checked;
    }

    /// <summary>
    /// The validation marks are refreshed whether the inputs are being enabled or disabled.
    /// </summary>
    private void ToggleDispersalStoppingControls(bool inUse)
    {
      _nbxDispersalHaltTarget.Enabled = inUse;
      _nbxDispersalHaltMemory.Enabled = inUse;
      _nbxDispersalHaltMinimum.Enabled = inUse;

      if(_curEv != null)
      {
        _vtt.SetValidation(_nbxDispersalHaltTarget, _curEv.ValidDispersalHaltTarget());
        _vtt.SetValidation(_nbxDispersalHaltMemory, _curEv.ValidDispersalHaltMemory());
        _vtt.SetValidation(_nbxDispersalHaltMinimum, _curEv.ValidDispersalHaltMinimum());
      }
    }

    /// <summary>
    /// Each of the two checkboxes is disabled while the other is checked, so at most one can be
    /// turned on from here. For example, with WalkUpGradient true and the spatial-data option
    /// false, the spatial-data checkbox, the trend period and every repulsion, attraction and
    /// percent input are disabled, while Walk Up Gradient stays enabled so it can be cleared. The
    /// Group Affinity label on the Global tab follows the same rule.
    /// </summary>
    private void ToggleCorrelationRelatedCtrls()
    {
      _ckbWalkUpGradient.Enabled = !_curEv.GetAutoCorrelationFromSpatialData;
      _ckbGetAutoCorrelation.Enabled = !_curEv.WalkUpGradient;

      _lblTrendPeriod.Enabled = !_curEv.WalkUpGradient;
      _nbxTrendPeriod.Enabled = !_curEv.WalkUpGradient;

      _lblRepulsion.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _lblMaxA.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _lblMinA.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _lblMaxR.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _lblMinR.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _lblMultA.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _lblAttraction.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _lblAutoCorr.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _lblAutoCorr2.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;

      _nbxMaxRepulsion.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _nbxMinRepulsion.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _nbxMaxAttraction.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _nbxMinAttraction.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _nbxMultAttraction.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
      _nbxAutoCorr.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;

      _lblAffinity.Enabled = !_curEv.WalkUpGradient && !_curEv.GetAutoCorrelationFromSpatialData;
    }

    /// <summary>
    /// Only the Fixed distribution disables the minimum path length, leaving the maximum as the
    /// single bound.
    /// </summary>
    private void ToggleDispersalMinMaxControls(DropDownEnumSelectorCtrl cbx)          // this is the distribution of path lengths
    {
      ProbabilityDistribution dist = (ProbabilityDistribution)( object )cbx.GetSelectionValue();

      // For example, Fixed gives onlyMax true and a disabled minimum box; LogNormal gives false
      // and both boxes stay editable.
      bool onlyMax = (dist == ProbabilityDistribution.Fixed);

      _nbxMinDisperse.Enabled = !onlyMax;

      // Both bounds are re-marked together after the distribution changes.
      if(_curEv != null)
      {
        _vtt.SetValidation(_nbxMinDisperse, _curEv.ValidDispersalMinimum());
        _vtt.SetValidation(_nbxMaxDisperse, _curEv.ValidDispersalMaximum());
      }
    }

    /// <summary>
    /// The mean and standard deviation are editable only for the LogNormal distribution.
    /// </summary>
    private void ToggleLogNormalControls(DropDownEnumSelectorCtrl cbx)
    {
      ProbabilityDistribution dist = (ProbabilityDistribution)( object )cbx.GetSelectionValue();

      bool inUse = (dist == ProbabilityDistribution.LogNormal);

      _nbxLogNormMean.Enabled = inUse;
      _nbxLogNormSdev.Enabled = inUse;

      if(_curEv != null)
      {
        _vtt.SetValidation(_nbxLogNormMean, _curEv.ValidLogNormalMean());
        _vtt.SetValidation(_nbxLogNormSdev, _curEv.ValidLogNormalStandardDeviation());
      }
    }

    private void ToggleExplorationAlgorithmDependentCtrls()
    {
      Algorithm alg = _curEv.ExplorationAlgorithm;
    }

    /// <summary>
    /// Keeps the population choice, the list of its group affinities and both validation marks in
    /// step.
    /// </summary>
    private void UpdatePopulationRelatedState()
    {
      _cbxPopulation.SetSelection(_curEv.PopulationName, false);

      // With no population selected the affinity list is empty, so the affinity drop-down shows
      // its empty-selection text.
      string[] names = _curEv.Population == null
        ? new string[0]
        : _curEv.Population.AffinitiesData.GetAffinityNames(AffinityInfo.AffinitySubType.group);
      _cbxAffinity.InitSelectionItems(names, true);
      _cbxAffinity.SetSelection(_curEv.GroupAffinityName, true);
      _vtt.SetValidation( _cbxAffinity, _curEv.ValidGroupAffinity() );

      _vtt.SetValidation( _cbxPopulation, _curEv.ValidPopulation() );
    }

    /// <summary>
    /// Looks up the chosen population's parameters by name and rebuilds the affinity list for it.
    /// The event's affinity name is left as it was, and ValidGroupAffinity then marks it against
    /// the new population.
    /// </summary>
    private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
    {
      DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;

      if(cbx != null)
      {
        string name = cbx.GetSelectionText();
        _curEv.Population = _curEv.TheScenario.PopParams[name];

        UpdatePopulationRelatedState();
      }
    }


    /// <summary>
    /// A negative entry is replaced by the event's stored value before the uint cast; otherwise,
    /// for example, -1 would become 4294967295.
    /// </summary>
    private void _nbxMaxExploreCount_Validated(object sender, EventArgs e)
    {
      if(_nbxMaxExploreCount.Number < 0)
        _nbxMaxExploreCount.Number = (int)_curEv.MaximumExploreCount;
      _curEv.MaximumExploreCount = (uint)_nbxMaxExploreCount.Number;

      _vtt.SetValidation(_nbxMaxExploreCount, _curEv.ValidMaximumExploreCount());
    }

    private void _cbxAffinity_SelectedIndexChanged(object sender, EventArgs e)
    {
      string nm = _cbxAffinity.GetSelectionText();
      // The event is only written when the chosen name differs from its current one.
      if(_curEv.GroupAffinityName != nm)
        _curEv.GroupAffinityName = nm;

      _vtt.SetValidation( _cbxAffinity, _curEv.ValidGroupAffinity() );
    }

    private void _cbxPathDist_SelectedIndexChanged(object sender, EventArgs e)
    {
      DropDownEnumSelectorCtrl cbx = sender as DropDownEnumSelectorCtrl;       // this is the distribution of path-lengths

      if(cbx != null)
      {
        // Guarded so a selection change with no bound event only toggles the dependent inputs.
        if(_curEv != null)
          _curEv.ProbDistribution = (ProbabilityDistribution)( object )cbx.GetSelectionValue();

        // Both toggles read the new choice from the drop-down, and they also re-mark the inputs
        // they enable or disable.
        ToggleLogNormalControls(cbx);
        ToggleDispersalMinMaxControls(cbx);
      }
    }

    /// <summary>
    /// Double values are stored as typed; unlike the integer boxes there is no sign guard.
    /// </summary>
    private void _nbxLogNormMean_Validated(object sender, EventArgs e)
    {
      _curEv.LogNormalMean = _nbxLogNormMean.Number;
      _vtt.SetValidation(_nbxLogNormMean, _curEv.ValidLogNormalMean());
    }

    private void _nbxLogNormSdev_Validated(object sender, EventArgs e)
    {
      _curEv.LogNormalStandardDeviation = _nbxLogNormSdev.Number;
      _vtt.SetValidation(_nbxLogNormSdev, _curEv.ValidLogNormalStandardDeviation());
    }

    /// <summary>
    /// Min and max are both re-marked, because a change to either bound can change whether the pair
    /// is valid.
    /// </summary>
    private void _nbxMinDisperse_Validated(object sender, EventArgs e)      // minimum PATH length
    {
      if(_nbxMinDisperse.Number < 0)
        _nbxMinDisperse.Number = (int)_curEv.DispersalMinimum;
      _curEv.DispersalMinimum = (uint)_nbxMinDisperse.Number;

      _vtt.SetValidation(_nbxMinDisperse, _curEv.ValidDispersalMinimum());
      _vtt.SetValidation(_nbxMaxDisperse, _curEv.ValidDispersalMaximum());
    }

    /// <summary>
    /// Besides both bounds, the log-normal mean and standard deviation marks are refreshed after
    /// the maximum changes.
    /// </summary>
    private void _nbxMaxDisperse_Validated(object sender, EventArgs e)      // maximum PATH length
    {
      if(_nbxMaxDisperse.Number < 0)
        _nbxMaxDisperse.Number = (int)_curEv.DispersalMaximum;
      _curEv.DispersalMaximum = (uint)_nbxMaxDisperse.Number;

      _vtt.SetValidation(_nbxMinDisperse, _curEv.ValidDispersalMinimum());
      _vtt.SetValidation(_nbxMaxDisperse, _curEv.ValidDispersalMaximum());
      _vtt.SetValidation(_nbxLogNormMean, _curEv.ValidLogNormalMean());
      _vtt.SetValidation(_nbxLogNormSdev, _curEv.ValidLogNormalStandardDeviation());
    }

    /// <summary>
    /// Stores the flag first, so the toggle's validation calls check the event with the new
    /// setting.
    /// </summary>
    private void _ckbStopping_CheckedChanged(object sender, EventArgs e)
    {
      _curEv.UseStoppingCriteria = _ckbStopping.Checked;
      ToggleDispersalStoppingControls(_curEv.UseStoppingCriteria);
    }

    private void _nbxDispersalHaltTarget_Validated(object sender, EventArgs e)
    {
      _curEv.DispersalHaltTarget = _nbxDispersalHaltTarget.Number;
      _vtt.SetValidation(_nbxDispersalHaltTarget, _curEv.ValidDispersalHaltTarget());
    }

    private void _nbxDispersalHaltMemory_Validated(object sender, EventArgs e)
    {
      if(_nbxDispersalHaltMemory.Number < 0)
        _nbxDispersalHaltMemory.Number = (int)_curEv.DispersalHaltMemory;
      _curEv.DispersalHaltMemory = (uint)_nbxDispersalHaltMemory.Number;

      _vtt.SetValidation(_nbxDispersalHaltMemory, _curEv.ValidDispersalHaltMemory());
    }

    private void _nbxDispersalHaltMinimum_Validated(object sender, EventArgs e)
    {
      if(_nbxDispersalHaltMinimum.Number < 0)
        _nbxDispersalHaltMinimum.Number = (int)_curEv.DispersalHaltMinimum;
      _curEv.DispersalHaltMinimum = (uint)_nbxDispersalHaltMinimum.Number;

      _vtt.SetValidation(_nbxDispersalHaltMinimum, _curEv.ValidDispersalHaltMinimum());
    }

    private void _nbxMaxRepulsion_Validated(object sender, EventArgs e)
    {
      _curEv.RepulsionMaximum = _nbxMaxRepulsion.Number;
      _vtt.SetValidation(_nbxMaxRepulsion, _curEv.ValidRepulsionMaximum());
    }

    /// <summary>
    /// Re-marks the maximum repulsion and the minimum attraction as well, since their checks are
    /// run again after this value changes.
    /// </summary>
    private void _nbxMinRepulsion_Validated(object sender, EventArgs e)
    {
      _curEv.RepulsionMinimum = _nbxMinRepulsion.Number;
      _vtt.SetValidation(_nbxMaxRepulsion, _curEv.ValidRepulsionMaximum());
      _vtt.SetValidation(_nbxMinRepulsion, _curEv.ValidRepulsionMinimum());
      _vtt.SetValidation(_nbxMinAttraction, _curEv.ValidAttractionMinimum());
    }

    /// <summary>
    /// Re-marks the minimum repulsion too, along with the attraction inputs.
    /// </summary>
    private void _nbxMinAttraction_Validated(object sender, EventArgs e)
    {
      _curEv.AttractionMinimum = _nbxMinAttraction.Number;
      _vtt.SetValidation(_nbxMinRepulsion, _curEv.ValidRepulsionMinimum());
      _vtt.SetValidation(_nbxMinAttraction, _curEv.ValidAttractionMinimum());
      _vtt.SetValidation(_nbxMaxAttraction, _curEv.ValidAttractionMinimum());
    }

    private void _nbxMaxAttraction_Validated(object sender, EventArgs e)
    {
      _curEv.AttractionMaximum = _nbxMaxAttraction.Number;
      _vtt.SetValidation(_nbxMinAttraction, _curEv.ValidAttractionMinimum());
      _vtt.SetValidation(_nbxMaxAttraction, _curEv.ValidAttractionMinimum());
    }

    private void _nbxMultiplierAttraction_Validated(object sender, EventArgs e)
    {
      _curEv.AttractionMultiplier = _nbxMultAttraction.Number;
      _vtt.SetValidation(_nbxMultAttraction, _curEv.ValidAttractionMultiplier());
    }

    /// <summary>
    /// Storing the flag before the toggle matters, because ToggleCorrelationRelatedCtrls reads both
    /// flags from the event, not from the checkboxes.
    /// </summary>
    private void _ckbWalkUpGradient_CheckedChanged(object sender, EventArgs e)
    {
      _curEv.WalkUpGradient = _ckbWalkUpGradient.Checked;
      ToggleCorrelationRelatedCtrls();
    }

    private void _ckbGetAutoCorrelation_CheckedChanged(object sender, EventArgs e)
    {
      _curEv.GetAutoCorrelationFromSpatialData = _ckbGetAutoCorrelation.Checked;
      ToggleCorrelationRelatedCtrls();
    }

    private void _nbxAutoCorr_Validated(object sender, EventArgs e)
    {
      _curEv.DispersalAutoCorrelationPercent = _nbxAutoCorr.Number;
      _vtt.SetValidation(_nbxAutoCorr, _curEv.ValidDispersalAutoCorrelationPercent());
    }

    /// <summary>
    /// Same negative guard as the other integer boxes, here keeping the stored trend period.
    /// </summary>
    private void _nbxTrendPeriod_Validated(object sender, EventArgs e)
    {
      if(_nbxTrendPeriod.Number < 0)
        _nbxTrendPeriod.Number = (int)_curEv.TrendPeriod;
      _curEv.TrendPeriod = (uint)_nbxTrendPeriod.Number;

      _vtt.SetValidation(_nbxTrendPeriod, _curEv.ValidTrendPeriod());
    }

    private void _nbxResourceTarget_Validated(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// A negative area falls back to the stored area before the uint cast.
    /// </summary>
    private void _nbxMaxLocalSearchArea_Validated(object sender, EventArgs e)
    {
      if(_nbxMaxLocalSearchArea.Number < 0)
        _nbxMaxLocalSearchArea.Number = (int)_curEv.MaximumLocalSearchArea;
      _curEv.MaximumLocalSearchArea = (uint)_nbxMaxLocalSearchArea.Number;

      _vtt.SetValidation(_nbxMaxLocalSearchArea, _curEv.ValidMaximumLocalSearchArea());
    }

    private void _cbxAlgorithm_SelectedIndexChanged(object sender, EventArgs e)
    {
      // With no selection the event gets default(Algorithm), the enum member with value zero.
      Enum tmp = _cbxExplorationAlgorithm.GetSelectionValue();
      _curEv.ExplorationAlgorithm = ( tmp == null ) ? default(Algorithm) : ( Algorithm )tmp;

      _vtt.SetValidation(_cbxExplorationAlgorithm, _curEv.ValidExplorationAlgorithm());
      ToggleExplorationAlgorithmDependentCtrls();
    }

    private void _tbxDescribe_Validated(object sender, EventArgs e)
    {
      _curEv.Description = _tbxDescribe.Text;
    }

    /// <summary>
    /// Turns the tooltip on only for a control that has a non-empty validation message.
    /// </summary>
    private void validation_MouseEnter(object sender, System.EventArgs e)
    {
      Control theControl = (Control)sender;
      string theMessage = _vtt.GetToolTip(theControl);

      if (theMessage != "")
      {
        _vtt.Active = true;
        _vtt.Show(theMessage, theControl);
      }
    }

    /// <summary>
    /// Hides the tooltip if it is showing and then deactivates it, so entering a control with no
    /// message afterwards shows nothing.
    /// </summary>
    private void validation_MouseLeave(object sender, System.EventArgs e)
    {
      Control theControl = (Control)sender;
      if (_vtt.Active)
      {
        _vtt.Hide(theControl);
      }
      _vtt.Active = false;
    }

    #region Component Designer generated code

    /// <summary>
    /// InitState runs before base.OnLoad, so both spatial-data selectors have their scenario before
    /// any Load handlers run.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      InitState();

      base.OnLoad(e);
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // _vtt was created with components as its container, so disposing components also releases
      // the tooltip.
      if (disposing )
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Builds five tab pages, Global, Dispersal, Exploration, Output and Description, each laid out
    /// with a TableLayoutPanel. The auto-correlation inputs sit in a nested six-column table on the
    /// Dispersal tab. Layout is suspended while the controls are added and resumed at the end. The
    /// number boxes and drop-downs are wired to the MouseEnter and MouseLeave handlers that show
    /// their validation messages.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._tabCtrl = new System.Windows.Forms.TabControl();
      this._tabGlobal = new System.Windows.Forms.TabPage();
      this._tlpGlobal = new System.Windows.Forms.TableLayoutPanel();
      this._lblPopulation = new System.Windows.Forms.Label();
      this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
      this._lblBarriers = new System.Windows.Forms.Label();
      this._sdsBarriers = new HexSimGUI.SpatialDataSourceCtrl();
      this._lblMaxTotalSearchArea = new System.Windows.Forms.Label();
      this._nbxMaxExploreCount = new HexSimGUIUtils.NumIntBox();
      this._cbxAffinity = new HexSimGUIUtils.DropDownStringSelectorCtrl();
      this._lblAffinity = new System.Windows.Forms.Label();
      this._tabDispersal = new System.Windows.Forms.TabPage();
      this._tlpDispersal = new System.Windows.Forms.TableLayoutPanel();
      this._ckbGetAutoCorrelation = new System.Windows.Forms.CheckBox();
      this._ckbWalkUpGradient = new System.Windows.Forms.CheckBox();
      this._horizontalLine4 = new System.Windows.Forms.Label();
      this._horizontalLine3 = new System.Windows.Forms.Label();
      this._lblPathDist = new System.Windows.Forms.Label();
      this._cbxPathDist = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
      this._nbxAutoCorr = new HexSimGUIUtils.NumDoubleBox();
      this._lblAutoCorr = new System.Windows.Forms.Label();
      this._lblLogNormal = new System.Windows.Forms.Label();
      this._ckbStopping = new System.Windows.Forms.CheckBox();
      this._lblDispersalHaltTarget = new System.Windows.Forms.Label();
      this._nbxDispersalHaltTarget = new HexSimGUIUtils.NumDoubleBox();
      this._lblDispersalHaltMemory = new System.Windows.Forms.Label();
      this._nbxDispersalHaltMemory = new HexSimGUIUtils.NumIntBox();
      this._lblDispersalHaltMinimum = new System.Windows.Forms.Label();
      this._nbxDispersalHaltMinimum = new HexSimGUIUtils.NumIntBox();
      this._lblTrendPeriod = new System.Windows.Forms.Label();
      this._nbxTrendPeriod = new HexSimGUIUtils.NumIntBox();
      this._sdsDispersal = new HexSimGUI.SpatialDataSourceCtrl();
      this._lblDispersalSpatialData = new System.Windows.Forms.Label();
      this._lblLogNormSdev = new System.Windows.Forms.Label();
      this._lblLogNormMean = new System.Windows.Forms.Label();
      this._nbxLogNormSdev = new HexSimGUIUtils.NumDoubleBox();
      this._nbxLogNormMean = new HexSimGUIUtils.NumDoubleBox();
      this._lblMaxSearch = new System.Windows.Forms.Label();
      this._lblMinSearch = new System.Windows.Forms.Label();
      this._nbxMaxDisperse = new HexSimGUIUtils.NumIntBox();
      this._nbxMinDisperse = new HexSimGUIUtils.NumIntBox();
      this._lblDisperse = new System.Windows.Forms.Label();
      this._tlpAutoCorrelation = new System.Windows.Forms.TableLayoutPanel();
      this._lblMaxA = new System.Windows.Forms.Label();
      this._lblMultA = new System.Windows.Forms.Label();
      this._lblMinA = new System.Windows.Forms.Label();
      this._lblMinR = new System.Windows.Forms.Label();
      this._lblMaxR = new System.Windows.Forms.Label();
      this._nbxMaxAttraction = new HexSimGUIUtils.NumDoubleBox();
      this._nbxMultAttraction = new HexSimGUIUtils.NumDoubleBox();
      this._nbxMinAttraction = new HexSimGUIUtils.NumDoubleBox();
      this._nbxMinRepulsion = new HexSimGUIUtils.NumDoubleBox();
      this._nbxMaxRepulsion = new HexSimGUIUtils.NumDoubleBox();
      this._lblAttraction = new System.Windows.Forms.Label();
      this._lblRepulsion = new System.Windows.Forms.Label();
      this._lblAutoCorr2 = new System.Windows.Forms.Label();
      this._tabExploration = new System.Windows.Forms.TabPage();
      this._tlpExploration = new System.Windows.Forms.TableLayoutPanel();
      this._nbxMaxLocalSearchArea = new HexSimGUIUtils.NumIntBox();
      this._lblMaxExploredArea = new System.Windows.Forms.Label();
      this._lblAlgorithm = new System.Windows.Forms.Label();
      this._cbxExplorationAlgorithm = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
      this._lblResourceTarget = new System.Windows.Forms.Label();
      this._nbxResourceTarget = new HexSimGUIUtils.NumDoubleBox();
      this._tabLogData = new System.Windows.Forms.TabPage();
      this._logParams = new HexSimGUI.LogParametersCtrl();
      this._tabDescribe = new System.Windows.Forms.TabPage();
      this._tbxDescribe = new System.Windows.Forms.TextBox();
      this._vtt = new HexSimGUI.ValidationToolTip(this.components);
      this._tabCtrl.SuspendLayout();
      this._tabGlobal.SuspendLayout();
      this._tlpGlobal.SuspendLayout();
      this._tabDispersal.SuspendLayout();
      this._tlpDispersal.SuspendLayout();
      this._tlpAutoCorrelation.SuspendLayout();
      this._tabExploration.SuspendLayout();
      this._tlpExploration.SuspendLayout();
      this._tabLogData.SuspendLayout();
      this._tabDescribe.SuspendLayout();
      this.SuspendLayout();
      // 
      // _tabCtrl
      // 
      this._tabCtrl.Controls.Add(this._tabGlobal);
      this._tabCtrl.Controls.Add(this._tabDispersal);
      this._tabCtrl.Controls.Add(this._tabExploration);
      this._tabCtrl.Controls.Add(this._tabLogData);
      this._tabCtrl.Controls.Add(this._tabDescribe);
      this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tabCtrl.Location = new System.Drawing.Point(0, 0);
      this._tabCtrl.Name = "_tabCtrl";
      this._tabCtrl.SelectedIndex = 0;
      this._tabCtrl.Size = new System.Drawing.Size(440, 467);
      this._tabCtrl.TabIndex = 2;
      // 
      // _tabGlobal
      // 
      this._tabGlobal.Controls.Add(this._tlpGlobal);
      this._tabGlobal.Location = new System.Drawing.Point(4, 22);
      this._tabGlobal.Name = "_tabGlobal";
      this._tabGlobal.Padding = new System.Windows.Forms.Padding(3);
      this._tabGlobal.Size = new System.Drawing.Size(432, 441);
      this._tabGlobal.TabIndex = 3;
      this._tabGlobal.Text = "Global";
      this._tabGlobal.UseVisualStyleBackColor = true;
      // 
      // _tlpGlobal
      // 
      this._tlpGlobal.ColumnCount = 4;
      this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpGlobal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpGlobal.Controls.Add(this._lblPopulation, 0, 1);
      this._tlpGlobal.Controls.Add(this._cbxPopulation, 1, 1);
      this._tlpGlobal.Controls.Add(this._lblBarriers, 0, 3);
      this._tlpGlobal.Controls.Add(this._sdsBarriers, 1, 3);
      this._tlpGlobal.Controls.Add(this._lblMaxTotalSearchArea, 0, 5);
      this._tlpGlobal.Controls.Add(this._nbxMaxExploreCount, 2, 5);
      this._tlpGlobal.Controls.Add(this._cbxAffinity, 1, 7);
      this._tlpGlobal.Controls.Add(this._lblAffinity, 0, 7);
      this._tlpGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tlpGlobal.Location = new System.Drawing.Point(3, 3);
      this._tlpGlobal.Name = "_tlpGlobal";
      this._tlpGlobal.RowCount = 11;
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpGlobal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpGlobal.Size = new System.Drawing.Size(426, 435);
      this._tlpGlobal.TabIndex = 0;
      // 
      // _lblPopulation
      // 
      this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblPopulation.AutoSize = true;
      this._lblPopulation.Location = new System.Drawing.Point(3, 15);
      this._lblPopulation.Name = "_lblPopulation";
      this._lblPopulation.Size = new System.Drawing.Size(57, 13);
      this._lblPopulation.TabIndex = 2;
      this._lblPopulation.Text = "Population";
      this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _cbxPopulation
      // 
      this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._tlpGlobal.SetColumnSpan(this._cbxPopulation, 2);
      this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
      this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxPopulation.FormattingEnabled = true;
      this._cbxPopulation.Location = new System.Drawing.Point(79, 11);
      this._cbxPopulation.Name = "_cbxPopulation";
      this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxPopulation.Size = new System.Drawing.Size(221, 21);
      this._cbxPopulation.TabIndex = 0;
      this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
      this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _lblBarriers
      // 
      this._lblBarriers.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblBarriers.AutoSize = true;
      this._lblBarriers.Location = new System.Drawing.Point(3, 54);
      this._lblBarriers.Name = "_lblBarriers";
      this._lblBarriers.Size = new System.Drawing.Size(42, 13);
      this._lblBarriers.TabIndex = 59;
      this._lblBarriers.Text = "Barriers";
      // 
      // _sdsBarriers
      // 
      this._sdsBarriers.AllowPopulationAsInput = false;
      this._sdsBarriers.AllowUnspecified = true;
      this._sdsBarriers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._tlpGlobal.SetColumnSpan(this._sdsBarriers, 2);
      this._sdsBarriers.EmptyStringText = ">>> None Selected <<<";
      this._sdsBarriers.Location = new System.Drawing.Point(79, 50);
      this._sdsBarriers.Name = "_sdsBarriers";
      this._sdsBarriers.Size = new System.Drawing.Size(221, 21);
      this._sdsBarriers.TabIndex = 1;
      this._sdsBarriers.TheScenario = null;
      // 
      // _lblMaxTotalSearchArea
      // 
      this._lblMaxTotalSearchArea.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblMaxTotalSearchArea.AutoSize = true;
      this._tlpGlobal.SetColumnSpan(this._lblMaxTotalSearchArea, 2);
      this._lblMaxTotalSearchArea.Location = new System.Drawing.Point(3, 92);
      this._lblMaxTotalSearchArea.Name = "_lblMaxTotalSearchArea";
      this._lblMaxTotalSearchArea.Size = new System.Drawing.Size(163, 13);
      this._lblMaxTotalSearchArea.TabIndex = 60;
      this._lblMaxTotalSearchArea.Text = "Maximum Number of Explorations";
      // 
      // _nbxMaxExploreCount
      // 
      this._nbxMaxExploreCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._nbxMaxExploreCount.Location = new System.Drawing.Point(173, 89);
      this._nbxMaxExploreCount.Name = "_nbxMaxExploreCount";
      this._nbxMaxExploreCount.Number = 0;
      this._nbxMaxExploreCount.Size = new System.Drawing.Size(127, 20);
      this._nbxMaxExploreCount.TabIndex = 2;
      this._nbxMaxExploreCount.Text = "9999999";
      this._nbxMaxExploreCount.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMaxExploreCount.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMaxExploreCount.Validated += new System.EventHandler(this._nbxMaxExploreCount_Validated);
      // 
      // _cbxAffinity
      // 
      this._cbxAffinity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._tlpGlobal.SetColumnSpan(this._cbxAffinity, 2);
      this._cbxAffinity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this._cbxAffinity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbxAffinity.EmptyStringText = ">>> None Selected <<<";
      this._cbxAffinity.ForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxAffinity.FormattingEnabled = true;
      this._cbxAffinity.Location = new System.Drawing.Point(79, 127);
      this._cbxAffinity.Name = "_cbxAffinity";
      this._cbxAffinity.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxAffinity.Size = new System.Drawing.Size(221, 21);
      this._cbxAffinity.TabIndex = 3;
      this._cbxAffinity.SelectedIndexChanged += new System.EventHandler(this._cbxAffinity_SelectedIndexChanged);
      this._cbxAffinity.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxAffinity.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _lblAffinity
      // 
      this._lblAffinity.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblAffinity.AutoSize = true;
      this._lblAffinity.Location = new System.Drawing.Point(3, 131);
      this._lblAffinity.Name = "_lblAffinity";
      this._lblAffinity.Size = new System.Drawing.Size(70, 13);
      this._lblAffinity.TabIndex = 64;
      this._lblAffinity.Text = "Group Affinity";
      this._lblAffinity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _tabDispersal
      // 
      this._tabDispersal.Controls.Add(this._tlpDispersal);
      this._tabDispersal.Location = new System.Drawing.Point(4, 22);
      this._tabDispersal.Name = "_tabDispersal";
      this._tabDispersal.Padding = new System.Windows.Forms.Padding(3);
      this._tabDispersal.Size = new System.Drawing.Size(432, 441);
      this._tabDispersal.TabIndex = 4;
      this._tabDispersal.Text = "Dispersal";
      this._tabDispersal.UseVisualStyleBackColor = true;
      // 
      // _tlpDispersal
      // 
      this._tlpDispersal.ColumnCount = 5;
      this._tlpDispersal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpDispersal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpDispersal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpDispersal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpDispersal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpDispersal.Controls.Add(this._ckbGetAutoCorrelation, 1, 18);
      this._tlpDispersal.Controls.Add(this._ckbWalkUpGradient, 0, 18);
      this._tlpDispersal.Controls.Add(this._horizontalLine4, 0, 16);
      this._tlpDispersal.Controls.Add(this._horizontalLine3, 0, 11);
      this._tlpDispersal.Controls.Add(this._lblPathDist, 0, 3);
      this._tlpDispersal.Controls.Add(this._cbxPathDist, 1, 3);
      this._tlpDispersal.Controls.Add(this._nbxAutoCorr, 1, 21);
      this._tlpDispersal.Controls.Add(this._lblAutoCorr, 0, 21);
      this._tlpDispersal.Controls.Add(this._lblLogNormal, 0, 6);
      this._tlpDispersal.Controls.Add(this._ckbStopping, 0, 13);
      this._tlpDispersal.Controls.Add(this._lblDispersalHaltTarget, 1, 12);
      this._tlpDispersal.Controls.Add(this._nbxDispersalHaltTarget, 3, 12);
      this._tlpDispersal.Controls.Add(this._lblDispersalHaltMemory, 1, 13);
      this._tlpDispersal.Controls.Add(this._nbxDispersalHaltMemory, 3, 13);
      this._tlpDispersal.Controls.Add(this._lblDispersalHaltMinimum, 1, 14);
      this._tlpDispersal.Controls.Add(this._nbxDispersalHaltMinimum, 3, 14);
      this._tlpDispersal.Controls.Add(this._lblTrendPeriod, 2, 21);
      this._tlpDispersal.Controls.Add(this._nbxTrendPeriod, 3, 21);
      this._tlpDispersal.Controls.Add(this._sdsDispersal, 1, 1);
      this._tlpDispersal.Controls.Add(this._lblDispersalSpatialData, 0, 1);
      this._tlpDispersal.Controls.Add(this._lblLogNormSdev, 3, 5);
      this._tlpDispersal.Controls.Add(this._lblLogNormMean, 2, 5);
      this._tlpDispersal.Controls.Add(this._nbxLogNormSdev, 3, 6);
      this._tlpDispersal.Controls.Add(this._nbxLogNormMean, 2, 6);
      this._tlpDispersal.Controls.Add(this._lblMaxSearch, 3, 8);
      this._tlpDispersal.Controls.Add(this._lblMinSearch, 2, 8);
      this._tlpDispersal.Controls.Add(this._nbxMaxDisperse, 3, 10);
      this._tlpDispersal.Controls.Add(this._nbxMinDisperse, 2, 10);
      this._tlpDispersal.Controls.Add(this._lblDisperse, 0, 10);
      this._tlpDispersal.Controls.Add(this._tlpAutoCorrelation, 0, 19);
      this._tlpDispersal.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tlpDispersal.Location = new System.Drawing.Point(3, 3);
      this._tlpDispersal.Name = "_tlpDispersal";
      this._tlpDispersal.RowCount = 23;
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpDispersal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpDispersal.Size = new System.Drawing.Size(426, 435);
      this._tlpDispersal.TabIndex = 0;
      // 
      // _ckbGetAutoCorrelation
      // 
      this._ckbGetAutoCorrelation.AutoSize = true;
      this._tlpDispersal.SetColumnSpan(this._ckbGetAutoCorrelation, 3);
      this._ckbGetAutoCorrelation.Location = new System.Drawing.Point(217, 270);
      this._ckbGetAutoCorrelation.Name = "_ckbGetAutoCorrelation";
      this._ckbGetAutoCorrelation.Size = new System.Drawing.Size(205, 17);
      this._ckbGetAutoCorrelation.TabIndex = 87;
      this._ckbGetAutoCorrelation.Text = "Get Auto-Correlation from Spatial Data";
      this._ckbGetAutoCorrelation.UseVisualStyleBackColor = true;
      this._ckbGetAutoCorrelation.CheckedChanged += new System.EventHandler(this._ckbGetAutoCorrelation_CheckedChanged);
      // 
      // _ckbWalkUpGradient
      // 
      this._ckbWalkUpGradient.AutoSize = true;
      this._tlpDispersal.SetColumnSpan(this._ckbWalkUpGradient, 2);
      this._ckbWalkUpGradient.Location = new System.Drawing.Point(3, 270);
      this._ckbWalkUpGradient.Name = "_ckbWalkUpGradient";
      this._ckbWalkUpGradient.Size = new System.Drawing.Size(111, 17);
      this._ckbWalkUpGradient.TabIndex = 86;
      this._ckbWalkUpGradient.Text = "Walk Up Gradient";
      this._ckbWalkUpGradient.UseVisualStyleBackColor = true;
      this._ckbWalkUpGradient.CheckedChanged += new System.EventHandler(this._ckbWalkUpGradient_CheckedChanged);
      // 
      // _horizontalLine4
      // 
      this._horizontalLine4.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._horizontalLine4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._tlpDispersal.SetColumnSpan(this._horizontalLine4, 5);
      this._horizontalLine4.Location = new System.Drawing.Point(3, 260);
      this._horizontalLine4.Name = "_horizontalLine4";
      this._horizontalLine4.Size = new System.Drawing.Size(420, 1);
      this._horizontalLine4.TabIndex = 85;
      // 
      // _horizontalLine3
      // 
      this._horizontalLine3.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._horizontalLine3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._tlpDispersal.SetColumnSpan(this._horizontalLine3, 5);
      this._horizontalLine3.Location = new System.Drawing.Point(3, 169);
      this._horizontalLine3.Name = "_horizontalLine3";
      this._horizontalLine3.Size = new System.Drawing.Size(420, 1);
      this._horizontalLine3.TabIndex = 84;
      // 
      // _lblPathDist
      // 
      this._lblPathDist.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblPathDist.AutoSize = true;
      this._lblPathDist.Location = new System.Drawing.Point(3, 52);
      this._lblPathDist.Name = "_lblPathDist";
      this._lblPathDist.Size = new System.Drawing.Size(137, 13);
      this._lblPathDist.TabIndex = 22;
      this._lblPathDist.Text = "Distribution of Path Lengths";
      // 
      // _cbxPathDist
      // 
      this._cbxPathDist.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._tlpDispersal.SetColumnSpan(this._cbxPathDist, 3);
      this._cbxPathDist.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this._cbxPathDist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbxPathDist.ForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxPathDist.FormattingEnabled = true;
      this._cbxPathDist.Location = new System.Drawing.Point(146, 48);
      this._cbxPathDist.Name = "_cbxPathDist";
      this._cbxPathDist.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxPathDist.Size = new System.Drawing.Size(224, 21);
      this._cbxPathDist.TabIndex = 1;
      this._cbxPathDist.SelectedIndexChanged += new System.EventHandler(this._cbxPathDist_SelectedIndexChanged);
      this._cbxPathDist.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxPathDist.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _nbxAutoCorr
      // 
      this._nbxAutoCorr.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxAutoCorr.AutoFormat = false;
      this._nbxAutoCorr.Decimals = 4;
      this._nbxAutoCorr.Location = new System.Drawing.Point(146, 378);
      this._nbxAutoCorr.Name = "_nbxAutoCorr";
      this._nbxAutoCorr.Number = ((double)(0));
      this._nbxAutoCorr.Size = new System.Drawing.Size(65, 20);
      this._nbxAutoCorr.TabIndex = 11;
      this._nbxAutoCorr.Text = "0.0000";
      this._nbxAutoCorr.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxAutoCorr.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxAutoCorr.Validated += new System.EventHandler(this._nbxAutoCorr_Validated);
      // 
      // _lblAutoCorr
      // 
      this._lblAutoCorr.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this._lblAutoCorr.AutoSize = true;
      this._lblAutoCorr.Location = new System.Drawing.Point(18, 381);
      this._lblAutoCorr.Name = "_lblAutoCorr";
      this._lblAutoCorr.Size = new System.Drawing.Size(122, 13);
      this._lblAutoCorr.TabIndex = 14;
      this._lblAutoCorr.Text = "Percent Auto-Correlation";
      this._lblAutoCorr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblLogNormal
      // 
      this._lblLogNormal.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblLogNormal.AutoSize = true;
      this._tlpDispersal.SetColumnSpan(this._lblLogNormal, 2);
      this._lblLogNormal.Location = new System.Drawing.Point(3, 99);
      this._lblLogNormal.Name = "_lblLogNormal";
      this._lblLogNormal.Size = new System.Drawing.Size(189, 13);
      this._lblLogNormal.TabIndex = 19;
      this._lblLogNormal.Text = "Log Normal Parameters ( in hexagons )";
      this._lblLogNormal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _ckbStopping
      // 
      this._ckbStopping.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._ckbStopping.AutoSize = true;
      this._ckbStopping.Location = new System.Drawing.Point(3, 204);
      this._ckbStopping.Name = "_ckbStopping";
      this._ckbStopping.Size = new System.Drawing.Size(125, 17);
      this._ckbStopping.TabIndex = 6;
      this._ckbStopping.Text = "Use Stopping Criteria";
      this._ckbStopping.UseVisualStyleBackColor = true;
      this._ckbStopping.CheckedChanged += new System.EventHandler(this._ckbStopping_CheckedChanged);
      // 
      // _lblDispersalHaltTarget
      // 
      this._lblDispersalHaltTarget.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblDispersalHaltTarget.AutoSize = true;
      this._tlpDispersal.SetColumnSpan(this._lblDispersalHaltTarget, 2);
      this._lblDispersalHaltTarget.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._lblDispersalHaltTarget.ForeColor = System.Drawing.SystemColors.ControlText;
      this._lblDispersalHaltTarget.Location = new System.Drawing.Point(146, 180);
      this._lblDispersalHaltTarget.Name = "_lblDispersalHaltTarget";
      this._lblDispersalHaltTarget.Size = new System.Drawing.Size(118, 13);
      this._lblDispersalHaltTarget.TabIndex = 17;
      this._lblDispersalHaltTarget.Text = "Mean Resource Quality";
      this._lblDispersalHaltTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _nbxDispersalHaltTarget
      // 
      this._nbxDispersalHaltTarget.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxDispersalHaltTarget.AutoFormat = false;
      this._nbxDispersalHaltTarget.Decimals = 5;
      this._nbxDispersalHaltTarget.Location = new System.Drawing.Point(305, 177);
      this._nbxDispersalHaltTarget.Name = "_nbxDispersalHaltTarget";
      this._nbxDispersalHaltTarget.Number = ((double)(0));
      this._nbxDispersalHaltTarget.Size = new System.Drawing.Size(65, 20);
      this._nbxDispersalHaltTarget.TabIndex = 7;
      this._nbxDispersalHaltTarget.Text = "0.0000";
      this._nbxDispersalHaltTarget.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxDispersalHaltTarget.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxDispersalHaltTarget.Validated += new System.EventHandler(this._nbxDispersalHaltTarget_Validated);
      // 
      // _lblDispersalHaltMemory
      // 
      this._lblDispersalHaltMemory.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblDispersalHaltMemory.AutoSize = true;
      this._tlpDispersal.SetColumnSpan(this._lblDispersalHaltMemory, 2);
      this._lblDispersalHaltMemory.Location = new System.Drawing.Point(146, 206);
      this._lblDispersalHaltMemory.Name = "_lblDispersalHaltMemory";
      this._lblDispersalHaltMemory.Size = new System.Drawing.Size(153, 13);
      this._lblDispersalHaltMemory.TabIndex = 16;
      this._lblDispersalHaltMemory.Text = "Experienced Over Path Length";
      // 
      // _nbxDispersalHaltMemory
      // 
      this._nbxDispersalHaltMemory.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxDispersalHaltMemory.Location = new System.Drawing.Point(305, 203);
      this._nbxDispersalHaltMemory.Name = "_nbxDispersalHaltMemory";
      this._nbxDispersalHaltMemory.Number = 0;
      this._nbxDispersalHaltMemory.Size = new System.Drawing.Size(65, 20);
      this._nbxDispersalHaltMemory.TabIndex = 8;
      this._nbxDispersalHaltMemory.Text = "9999999";
      this._nbxDispersalHaltMemory.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxDispersalHaltMemory.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxDispersalHaltMemory.Validated += new System.EventHandler(this._nbxDispersalHaltMemory_Validated);
      // 
      // _lblDispersalHaltMinimum
      // 
      this._lblDispersalHaltMinimum.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblDispersalHaltMinimum.AutoSize = true;
      this._tlpDispersal.SetColumnSpan(this._lblDispersalHaltMinimum, 2);
      this._lblDispersalHaltMinimum.Location = new System.Drawing.Point(146, 232);
      this._lblDispersalHaltMinimum.Name = "_lblDispersalHaltMinimum";
      this._lblDispersalHaltMinimum.Size = new System.Drawing.Size(147, 13);
      this._lblDispersalHaltMinimum.TabIndex = 15;
      this._lblDispersalHaltMinimum.Text = "Beginning with Dispersal Step";
      this._lblDispersalHaltMinimum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _nbxDispersalHaltMinimum
      // 
      this._nbxDispersalHaltMinimum.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxDispersalHaltMinimum.Location = new System.Drawing.Point(305, 229);
      this._nbxDispersalHaltMinimum.Name = "_nbxDispersalHaltMinimum";
      this._nbxDispersalHaltMinimum.Number = 0;
      this._nbxDispersalHaltMinimum.Size = new System.Drawing.Size(65, 20);
      this._nbxDispersalHaltMinimum.TabIndex = 9;
      this._nbxDispersalHaltMinimum.Text = "9999999";
      this._nbxDispersalHaltMinimum.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxDispersalHaltMinimum.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxDispersalHaltMinimum.Validated += new System.EventHandler(this._nbxDispersalHaltMinimum_Validated);
      // 
      // _lblTrendPeriod
      // 
      this._lblTrendPeriod.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this._lblTrendPeriod.AutoSize = true;
      this._lblTrendPeriod.Location = new System.Drawing.Point(231, 381);
      this._lblTrendPeriod.Name = "_lblTrendPeriod";
      this._lblTrendPeriod.Size = new System.Drawing.Size(68, 13);
      this._lblTrendPeriod.TabIndex = 13;
      this._lblTrendPeriod.Text = "Trend Period";
      this._lblTrendPeriod.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // _nbxTrendPeriod
      // 
      this._nbxTrendPeriod.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxTrendPeriod.Location = new System.Drawing.Point(305, 378);
      this._nbxTrendPeriod.Name = "_nbxTrendPeriod";
      this._nbxTrendPeriod.Number = 0;
      this._nbxTrendPeriod.Size = new System.Drawing.Size(65, 20);
      this._nbxTrendPeriod.TabIndex = 12;
      this._nbxTrendPeriod.Text = "0000000";
      this._nbxTrendPeriod.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxTrendPeriod.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxTrendPeriod.Validated += new System.EventHandler(this._nbxTrendPeriod_Validated);
      // 
      // _sdsDispersal
      // 
      this._sdsDispersal.AllowPopulationAsInput = true;
      this._sdsDispersal.AllowUnspecified = false;
      this._sdsDispersal.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._tlpDispersal.SetColumnSpan(this._sdsDispersal, 3);
      this._sdsDispersal.EmptyStringText = ">>> None Selected <<<";
      this._sdsDispersal.Location = new System.Drawing.Point(146, 11);
      this._sdsDispersal.Name = "_sdsDispersal";
      this._sdsDispersal.Size = new System.Drawing.Size(224, 23);
      this._sdsDispersal.TabIndex = 0;
      this._sdsDispersal.TheScenario = null;
      // 
      // _lblDispersalSpatialData
      // 
      this._lblDispersalSpatialData.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblDispersalSpatialData.AutoSize = true;
      this._lblDispersalSpatialData.Location = new System.Drawing.Point(3, 16);
      this._lblDispersalSpatialData.Name = "_lblDispersalSpatialData";
      this._lblDispersalSpatialData.Size = new System.Drawing.Size(111, 13);
      this._lblDispersalSpatialData.TabIndex = 23;
      this._lblDispersalSpatialData.Text = "Dispersal Spatial Data";
      this._lblDispersalSpatialData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblLogNormSdev
      // 
      this._lblLogNormSdev.AutoSize = true;
      this._tlpDispersal.SetColumnSpan(this._lblLogNormSdev, 2);
      this._lblLogNormSdev.Location = new System.Drawing.Point(305, 80);
      this._lblLogNormSdev.Name = "_lblLogNormSdev";
      this._lblLogNormSdev.Size = new System.Drawing.Size(98, 13);
      this._lblLogNormSdev.TabIndex = 20;
      this._lblLogNormSdev.Text = "Standard Deviation";
      this._lblLogNormSdev.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _lblLogNormMean
      // 
      this._lblLogNormMean.AutoSize = true;
      this._lblLogNormMean.Location = new System.Drawing.Point(217, 80);
      this._lblLogNormMean.Name = "_lblLogNormMean";
      this._lblLogNormMean.Size = new System.Drawing.Size(34, 13);
      this._lblLogNormMean.TabIndex = 21;
      this._lblLogNormMean.Text = "Mean";
      this._lblLogNormMean.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _nbxLogNormSdev
      // 
      this._nbxLogNormSdev.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxLogNormSdev.AutoFormat = false;
      this._nbxLogNormSdev.Decimals = 4;
      this._nbxLogNormSdev.Location = new System.Drawing.Point(305, 96);
      this._nbxLogNormSdev.Name = "_nbxLogNormSdev";
      this._nbxLogNormSdev.Number = ((double)(0));
      this._nbxLogNormSdev.Size = new System.Drawing.Size(65, 20);
      this._nbxLogNormSdev.TabIndex = 3;
      this._nbxLogNormSdev.Text = "0.0000";
      this._nbxLogNormSdev.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxLogNormSdev.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxLogNormSdev.Validated += new System.EventHandler(this._nbxLogNormSdev_Validated);
      // 
      // _nbxLogNormMean
      // 
      this._nbxLogNormMean.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxLogNormMean.AutoFormat = false;
      this._nbxLogNormMean.Decimals = 4;
      this._nbxLogNormMean.Location = new System.Drawing.Point(217, 96);
      this._nbxLogNormMean.Name = "_nbxLogNormMean";
      this._nbxLogNormMean.Number = ((double)(0));
      this._nbxLogNormMean.Size = new System.Drawing.Size(65, 20);
      this._nbxLogNormMean.TabIndex = 2;
      this._nbxLogNormMean.Text = "0.0000";
      this._nbxLogNormMean.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxLogNormMean.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxLogNormMean.Validated += new System.EventHandler(this._nbxLogNormMean_Validated);
      // 
      // _lblMaxSearch
      // 
      this._lblMaxSearch.AutoSize = true;
      this._lblMaxSearch.Location = new System.Drawing.Point(305, 127);
      this._lblMaxSearch.Name = "_lblMaxSearch";
      this._lblMaxSearch.Size = new System.Drawing.Size(51, 13);
      this._lblMaxSearch.TabIndex = 11;
      this._lblMaxSearch.Text = "Maximum";
      this._lblMaxSearch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _lblMinSearch
      // 
      this._lblMinSearch.AutoSize = true;
      this._lblMinSearch.Location = new System.Drawing.Point(217, 127);
      this._lblMinSearch.Name = "_lblMinSearch";
      this._lblMinSearch.Size = new System.Drawing.Size(48, 13);
      this._lblMinSearch.TabIndex = 10;
      this._lblMinSearch.Text = "Minimum";
      this._lblMinSearch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _nbxMaxDisperse
      // 
      this._nbxMaxDisperse.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxMaxDisperse.Location = new System.Drawing.Point(305, 143);
      this._nbxMaxDisperse.Name = "_nbxMaxDisperse";
      this._nbxMaxDisperse.Number = 0;
      this._nbxMaxDisperse.Size = new System.Drawing.Size(65, 20);
      this._nbxMaxDisperse.TabIndex = 5;
      this._nbxMaxDisperse.Text = "9999999";
      this._nbxMaxDisperse.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMaxDisperse.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMaxDisperse.Validated += new System.EventHandler(this._nbxMaxDisperse_Validated);
      // 
      // _nbxMinDisperse
      // 
      this._nbxMinDisperse.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxMinDisperse.Location = new System.Drawing.Point(217, 143);
      this._nbxMinDisperse.Name = "_nbxMinDisperse";
      this._nbxMinDisperse.Number = 0;
      this._nbxMinDisperse.Size = new System.Drawing.Size(65, 20);
      this._nbxMinDisperse.TabIndex = 4;
      this._nbxMinDisperse.Text = "9999999";
      this._nbxMinDisperse.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMinDisperse.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMinDisperse.Validated += new System.EventHandler(this._nbxMinDisperse_Validated);
      // 
      // _lblDisperse
      // 
      this._lblDisperse.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblDisperse.AutoSize = true;
      this._tlpDispersal.SetColumnSpan(this._lblDisperse, 2);
      this._lblDisperse.Location = new System.Drawing.Point(3, 146);
      this._lblDisperse.Name = "_lblDisperse";
      this._lblDisperse.Size = new System.Drawing.Size(176, 13);
      this._lblDisperse.TabIndex = 18;
      this._lblDisperse.Text = "Path Length Bounds ( in hexagons )";
      this._lblDisperse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _tlpAutoCorrelation
      // 
      this._tlpAutoCorrelation.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._tlpAutoCorrelation.ColumnCount = 6;
      this._tlpDispersal.SetColumnSpan(this._tlpAutoCorrelation, 6);
      this._tlpAutoCorrelation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpAutoCorrelation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpAutoCorrelation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpAutoCorrelation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpAutoCorrelation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpAutoCorrelation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpAutoCorrelation.Controls.Add(this._lblMaxA, 4, 2);
      this._tlpAutoCorrelation.Controls.Add(this._lblMultA, 5, 2);
      this._tlpAutoCorrelation.Controls.Add(this._lblMinA, 3, 2);
      this._tlpAutoCorrelation.Controls.Add(this._lblMinR, 1, 2);
      this._tlpAutoCorrelation.Controls.Add(this._lblMaxR, 0, 2);
      this._tlpAutoCorrelation.Controls.Add(this._nbxMaxAttraction, 4, 1);
      this._tlpAutoCorrelation.Controls.Add(this._nbxMultAttraction, 5, 1);
      this._tlpAutoCorrelation.Controls.Add(this._nbxMinAttraction, 3, 1);
      this._tlpAutoCorrelation.Controls.Add(this._nbxMinRepulsion, 1, 1);
      this._tlpAutoCorrelation.Controls.Add(this._nbxMaxRepulsion, 0, 1);
      this._tlpAutoCorrelation.Controls.Add(this._lblAttraction, 3, 0);
      this._tlpAutoCorrelation.Controls.Add(this._lblRepulsion, 0, 0);
      this._tlpAutoCorrelation.Controls.Add(this._lblAutoCorr2, 2, 0);
      this._tlpAutoCorrelation.Location = new System.Drawing.Point(3, 293);
      this._tlpAutoCorrelation.Name = "_tlpAutoCorrelation";
      this._tlpAutoCorrelation.RowCount = 3;
      this._tlpAutoCorrelation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this._tlpAutoCorrelation.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpAutoCorrelation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this._tlpAutoCorrelation.Size = new System.Drawing.Size(420, 67);
      this._tlpAutoCorrelation.TabIndex = 10;
      // 
      // _lblMaxA
      // 
      this._lblMaxA.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this._lblMaxA.AutoSize = true;
      this._lblMaxA.Location = new System.Drawing.Point(288, 46);
      this._lblMaxA.Name = "_lblMaxA";
      this._lblMaxA.Size = new System.Drawing.Size(51, 13);
      this._lblMaxA.TabIndex = 60;
      this._lblMaxA.Text = "Maximum";
      this._lblMaxA.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // _lblMultA
      // 
      this._lblMultA.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this._lblMultA.AutoSize = true;
      this._lblMultA.Location = new System.Drawing.Point(360, 46);
      this._lblMultA.Name = "_lblMultA";
      this._lblMultA.Size = new System.Drawing.Size(48, 13);
      this._lblMultA.TabIndex = 70;
      this._lblMultA.Text = "Multiplier";
      this._lblMultA.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // _lblMinA
      // 
      this._lblMinA.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this._lblMinA.AutoSize = true;
      this._lblMinA.Location = new System.Drawing.Point(218, 46);
      this._lblMinA.Name = "_lblMinA";
      this._lblMinA.Size = new System.Drawing.Size(48, 13);
      this._lblMinA.TabIndex = 59;
      this._lblMinA.Text = "Minimum";
      // 
      // _lblMinR
      // 
      this._lblMinR.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this._lblMinR.AutoSize = true;
      this._lblMinR.Location = new System.Drawing.Point(82, 46);
      this._lblMinR.Name = "_lblMinR";
      this._lblMinR.Size = new System.Drawing.Size(48, 13);
      this._lblMinR.TabIndex = 65;
      this._lblMinR.Text = "Minimum";
      this._lblMinR.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // _lblMaxR
      // 
      this._lblMaxR.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this._lblMaxR.AutoSize = true;
      this._lblMaxR.Location = new System.Drawing.Point(10, 46);
      this._lblMaxR.Name = "_lblMaxR";
      this._lblMaxR.Size = new System.Drawing.Size(51, 13);
      this._lblMaxR.TabIndex = 64;
      this._lblMaxR.Text = "Maximum";
      // 
      // _nbxMaxAttraction
      // 
      this._nbxMaxAttraction.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxMaxAttraction.AutoFormat = false;
      this._nbxMaxAttraction.Decimals = 5;
      this._nbxMaxAttraction.Location = new System.Drawing.Point(281, 23);
      this._nbxMaxAttraction.Name = "_nbxMaxAttraction";
      this._nbxMaxAttraction.Number = ((double)(0));
      this._nbxMaxAttraction.Size = new System.Drawing.Size(65, 20);
      this._nbxMaxAttraction.TabIndex = 3;
      this._nbxMaxAttraction.Text = "0.0000";
      this._nbxMaxAttraction.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMaxAttraction.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMaxAttraction.Validated += new System.EventHandler(this._nbxMaxAttraction_Validated);
      // 
      // _nbxMultAttraction
      // 
      this._nbxMultAttraction.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxMultAttraction.AutoFormat = false;
      this._nbxMultAttraction.Decimals = 5;
      this._nbxMultAttraction.Location = new System.Drawing.Point(352, 23);
      this._nbxMultAttraction.Name = "_nbxMultAttraction";
      this._nbxMultAttraction.Number = ((double)(0));
      this._nbxMultAttraction.Size = new System.Drawing.Size(65, 20);
      this._nbxMultAttraction.TabIndex = 71;
      this._nbxMultAttraction.Text = "10.00000";
      this._nbxMultAttraction.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMultAttraction.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMultAttraction.Validated += new System.EventHandler(this._nbxMultiplierAttraction_Validated);
      // 
      // _nbxMinAttraction
      // 
      this._nbxMinAttraction.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxMinAttraction.AutoFormat = false;
      this._nbxMinAttraction.Decimals = 5;
      this._nbxMinAttraction.Location = new System.Drawing.Point(210, 23);
      this._nbxMinAttraction.Name = "_nbxMinAttraction";
      this._nbxMinAttraction.Number = ((double)(0));
      this._nbxMinAttraction.Size = new System.Drawing.Size(65, 20);
      this._nbxMinAttraction.TabIndex = 2;
      this._nbxMinAttraction.Text = "0.0000";
      this._nbxMinAttraction.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMinAttraction.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMinAttraction.Validated += new System.EventHandler(this._nbxMinAttraction_Validated);
      // 
      // _nbxMinRepulsion
      // 
      this._nbxMinRepulsion.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxMinRepulsion.AutoFormat = false;
      this._nbxMinRepulsion.Decimals = 5;
      this._nbxMinRepulsion.Location = new System.Drawing.Point(74, 23);
      this._nbxMinRepulsion.Name = "_nbxMinRepulsion";
      this._nbxMinRepulsion.Number = ((double)(0));
      this._nbxMinRepulsion.Size = new System.Drawing.Size(65, 20);
      this._nbxMinRepulsion.TabIndex = 1;
      this._nbxMinRepulsion.Text = "0.0000";
      this._nbxMinRepulsion.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMinRepulsion.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMinRepulsion.Validated += new System.EventHandler(this._nbxMinRepulsion_Validated);
      // 
      // _nbxMaxRepulsion
      // 
      this._nbxMaxRepulsion.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxMaxRepulsion.AutoFormat = false;
      this._nbxMaxRepulsion.Decimals = 5;
      this._nbxMaxRepulsion.Location = new System.Drawing.Point(3, 23);
      this._nbxMaxRepulsion.Name = "_nbxMaxRepulsion";
      this._nbxMaxRepulsion.Number = ((double)(0));
      this._nbxMaxRepulsion.Size = new System.Drawing.Size(65, 20);
      this._nbxMaxRepulsion.TabIndex = 0;
      this._nbxMaxRepulsion.Text = "0.0000";
      this._nbxMaxRepulsion.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMaxRepulsion.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMaxRepulsion.Validated += new System.EventHandler(this._nbxMaxRepulsion_Validated);
      // 
      // _lblAttraction
      // 
      this._lblAttraction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._lblAttraction.AutoSize = true;
      this._tlpAutoCorrelation.SetColumnSpan(this._lblAttraction, 3);
      this._lblAttraction.Location = new System.Drawing.Point(210, 7);
      this._lblAttraction.Name = "_lblAttraction";
      this._lblAttraction.Size = new System.Drawing.Size(207, 13);
      this._lblAttraction.TabIndex = 62;
      this._lblAttraction.Text = "Attraction";
      this._lblAttraction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _lblRepulsion
      // 
      this._lblRepulsion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._lblRepulsion.AutoSize = true;
      this._tlpAutoCorrelation.SetColumnSpan(this._lblRepulsion, 2);
      this._lblRepulsion.Location = new System.Drawing.Point(3, 7);
      this._lblRepulsion.Name = "_lblRepulsion";
      this._lblRepulsion.Size = new System.Drawing.Size(136, 13);
      this._lblRepulsion.TabIndex = 0;
      this._lblRepulsion.Text = "Repulsion";
      this._lblRepulsion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _lblAutoCorr2
      // 
      this._lblAutoCorr2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._lblAutoCorr2.AutoSize = true;
      this._lblAutoCorr2.Location = new System.Drawing.Point(145, 20);
      this._lblAutoCorr2.Name = "_lblAutoCorr2";
      this._tlpAutoCorrelation.SetRowSpan(this._lblAutoCorr2, 3);
      this._lblAutoCorr2.Size = new System.Drawing.Size(59, 26);
      this._lblAutoCorr2.TabIndex = 69;
      this._lblAutoCorr2.Text = "Auto-\r\nCorrelation";
      this._lblAutoCorr2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _tabExploration
      // 
      this._tabExploration.Controls.Add(this._tlpExploration);
      this._tabExploration.Location = new System.Drawing.Point(4, 22);
      this._tabExploration.Name = "_tabExploration";
      this._tabExploration.Size = new System.Drawing.Size(432, 441);
      this._tabExploration.TabIndex = 6;
      this._tabExploration.Text = "Exploration";
      this._tabExploration.UseVisualStyleBackColor = true;
      // 
      // _tlpExploration
      // 
      this._tlpExploration.ColumnCount = 5;
      this._tlpExploration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpExploration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpExploration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlpExploration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this._tlpExploration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this._tlpExploration.Controls.Add(this._nbxMaxLocalSearchArea, 2, 3);
      this._tlpExploration.Controls.Add(this._lblMaxExploredArea, 0, 3);
      this._tlpExploration.Controls.Add(this._lblAlgorithm, 0, 5);
      this._tlpExploration.Controls.Add(this._cbxExplorationAlgorithm, 1, 5);
      this._tlpExploration.Controls.Add(this._lblResourceTarget, 0, 1);
      this._tlpExploration.Controls.Add(this._nbxResourceTarget, 1, 1);
      this._tlpExploration.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tlpExploration.Location = new System.Drawing.Point(0, 0);
      this._tlpExploration.Name = "_tlpExploration";
      this._tlpExploration.RowCount = 8;
      this._tlpExploration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
      this._tlpExploration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this._tlpExploration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
      this._tlpExploration.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpExploration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
      this._tlpExploration.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpExploration.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpExploration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpExploration.Size = new System.Drawing.Size(432, 394);
      this._tlpExploration.TabIndex = 1;
      // 
      // _nbxMaxLocalSearchArea
      // 
      this._nbxMaxLocalSearchArea.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxMaxLocalSearchArea.Location = new System.Drawing.Point(195, 57);
      this._nbxMaxLocalSearchArea.Name = "_nbxMaxLocalSearchArea";
      this._nbxMaxLocalSearchArea.Number = 0;
      this._nbxMaxLocalSearchArea.Size = new System.Drawing.Size(65, 20);
      this._nbxMaxLocalSearchArea.TabIndex = 0;
      this._nbxMaxLocalSearchArea.Text = "9999999";
      this._nbxMaxLocalSearchArea.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxMaxLocalSearchArea.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxMaxLocalSearchArea.Validated += new System.EventHandler(this._nbxMaxLocalSearchArea_Validated);
      // 
      // _lblMaxExploredArea
      // 
      this._lblMaxExploredArea.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblMaxExploredArea.AutoSize = true;
      this._tlpExploration.SetColumnSpan(this._lblMaxExploredArea, 2);
      this._lblMaxExploredArea.Location = new System.Drawing.Point(3, 60);
      this._lblMaxExploredArea.Name = "_lblMaxExploredArea";
      this._lblMaxExploredArea.Size = new System.Drawing.Size(186, 13);
      this._lblMaxExploredArea.TabIndex = 62;
      this._lblMaxExploredArea.Text = "Maximum Explored Area (in hexagons)";
      this._lblMaxExploredArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblAlgorithm
      // 
      this._lblAlgorithm.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblAlgorithm.AutoSize = true;
      this._lblAlgorithm.Location = new System.Drawing.Point(3, 99);
      this._lblAlgorithm.Name = "_lblAlgorithm";
      this._lblAlgorithm.Size = new System.Drawing.Size(105, 13);
      this._lblAlgorithm.TabIndex = 10;
      this._lblAlgorithm.Text = "Exploration Algorithm";
      // 
      // _cbxExplorationAlgorithm
      // 
      this._cbxExplorationAlgorithm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._tlpExploration.SetColumnSpan(this._cbxExplorationAlgorithm, 3);
      this._cbxExplorationAlgorithm.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this._cbxExplorationAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbxExplorationAlgorithm.ForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxExplorationAlgorithm.FormattingEnabled = true;
      this._cbxExplorationAlgorithm.Location = new System.Drawing.Point(114, 95);
      this._cbxExplorationAlgorithm.Name = "_cbxExplorationAlgorithm";
      this._cbxExplorationAlgorithm.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxExplorationAlgorithm.Size = new System.Drawing.Size(230, 21);
      this._cbxExplorationAlgorithm.TabIndex = 2;
      this._cbxExplorationAlgorithm.SelectedIndexChanged += new System.EventHandler(this._cbxAlgorithm_SelectedIndexChanged);
      this._cbxExplorationAlgorithm.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxExplorationAlgorithm.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _lblResourceTarget
      // 
      this._lblResourceTarget.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblResourceTarget.AutoSize = true;
      this._lblResourceTarget.Location = new System.Drawing.Point(3, 20);
      this._lblResourceTarget.Name = "_lblResourceTarget";
      this._lblResourceTarget.Size = new System.Drawing.Size(87, 13);
      this._lblResourceTarget.TabIndex = 79;
      this._lblResourceTarget.Text = "Resource Target";
      this._lblResourceTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _nbxResourceTarget
      // 
      this._nbxResourceTarget.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._nbxResourceTarget.AutoFormat = false;
      this._nbxResourceTarget.Decimals = 4;
      this._nbxResourceTarget.Location = new System.Drawing.Point(114, 17);
      this._nbxResourceTarget.Name = "_nbxResourceTarget";
      this._nbxResourceTarget.Number = ((double)(0));
      this._nbxResourceTarget.Size = new System.Drawing.Size(65, 20);
      this._nbxResourceTarget.TabIndex = 80;
      this._nbxResourceTarget.Text = "0.0000";
      this._nbxResourceTarget.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._nbxResourceTarget.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._nbxResourceTarget.Validated += new System.EventHandler(this._nbxResourceTarget_Validated);
      // 
      // _tabLogData
      // 
      this._tabLogData.Controls.Add(this._logParams);
      this._tabLogData.Location = new System.Drawing.Point(4, 22);
      this._tabLogData.Name = "_tabLogData";
      this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
      this._tabLogData.Size = new System.Drawing.Size(432, 441);
      this._tabLogData.TabIndex = 5;
      this._tabLogData.Text = "Output";
      this._tabLogData.UseVisualStyleBackColor = true;
      // 
      // _logParams
      // 
      this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
      this._logParams.Location = new System.Drawing.Point(3, 3);
      this._logParams.Name = "_logParams";
      this._logParams.Size = new System.Drawing.Size(426, 461);
      this._logParams.TabIndex = 0;
      // 
      // _tabDescribe
      // 
      this._tabDescribe.Controls.Add(this._tbxDescribe);
      this._tabDescribe.Location = new System.Drawing.Point(4, 22);
      this._tabDescribe.Name = "_tabDescribe";
      this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
      this._tabDescribe.Size = new System.Drawing.Size(432, 441);
      this._tabDescribe.TabIndex = 2;
      this._tabDescribe.Text = "Description";
      this._tabDescribe.UseVisualStyleBackColor = true;
      // 
      // _tbxDescribe
      // 
      this._tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._tbxDescribe.Location = new System.Drawing.Point(3, 3);
      this._tbxDescribe.Multiline = true;
      this._tbxDescribe.Name = "_tbxDescribe";
      this._tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this._tbxDescribe.Size = new System.Drawing.Size(426, 461);
      this._tbxDescribe.TabIndex = 0;
      this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
      // 
      // _vtt
      // 
      this._vtt.Active = false;
      this._vtt.AutomaticDelay = 200;
      this._vtt.AutoPopDelay = 2000;
      this._vtt.InitialDelay = 200;
      this._vtt.ReshowDelay = 40;
      this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
      this._vtt.ToolTipTitle = "Invalid Data";
      //
      // SetGroupAffinityCtrl
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this._tabCtrl);
      this.Name = "SetGroupAffinityCtrl";
      this.Size = new System.Drawing.Size(440, 467);
      this._tabCtrl.ResumeLayout(false);
      this._tabGlobal.ResumeLayout(false);
      this._tlpGlobal.ResumeLayout(false);
      this._tlpGlobal.PerformLayout();
      this._tabDispersal.ResumeLayout(false);
      this._tlpDispersal.ResumeLayout(false);
      this._tlpDispersal.PerformLayout();
      this._tlpAutoCorrelation.ResumeLayout(false);
      this._tlpAutoCorrelation.PerformLayout();
      this._tabExploration.ResumeLayout(false);
      this._tlpExploration.ResumeLayout(false);
      this._tlpExploration.PerformLayout();
      this._tabLogData.ResumeLayout(false);
      this._tabDescribe.ResumeLayout(false);
      this._tabDescribe.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
