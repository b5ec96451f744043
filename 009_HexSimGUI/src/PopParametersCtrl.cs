/*
 * Edits one PopParameters object through a tabbed user control with Properties, Range Data,
 * Traits, Affinities and Description pages. SetDataSource binds the population, configures each
 * spatial selector and then calls UpdateState, which copies every stored value into the controls.
 * The event handlers then write each user edit straight back into _curPop and refresh the error
 * tooltip kept by _vtt, so the control and the population stay in step without a separate save
 * step. TogglePopulationTypeDependentCtrls switches the visible rows and tab pages between the
 * aquatic layout and the terrestrial layout. Range data is imported from other events through
 * RangeSourcesDialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI {
    public partial class PopParametersCtrl : UserControl { 

        /// <summary>
        /// The population being edited, set only by SetDataSource. Most handlers dereference it
        /// without a null check, so SetDataSource must run before the user can interact with the
        /// control. UpdateTraitsCtrls and the two selector builders are the exceptions, because
        /// they test for null.
        /// </summary>
        private PopParameters _curPop;
        private List<String> _invalidBarrierNames;

        #region construction
        /// <summary>
        /// InitializeComponent has to run first, because it creates every control that the
        /// following lines touch.
        /// </summary>
        public PopParametersCtrl() {
            InitializeComponent();

            // Gives the traits control a reference back to this control.
            _traitsCtrl.ParentPpc = this;
            _invalidBarrierNames = new List<String>();

            // The Copy To path is hidden and disabled, and Copy From is relabelled Import, so only
            // importing range data into this population can be reached from the UI.
            _btnCopyRangeTo.Enabled = false;
            _btnCopyRangeTo.Visible = false;
            _btnCopyRangeFrom.Text = "Import";
        }

        /// <summary>
        /// Each spatial selector is configured in a fixed order: scenario, then the Allow flags,
        /// then InitState, then SetDataSource. The flags are applied before InitState, and
        /// AllowPopulationAsInput set here replaces the designer value of true. Only the
        /// initialization and exclusion selectors allow an unspecified choice.
        /// </summary>
        public void SetDataSource(PopParameters pop) {
            _curPop = pop;

            _rangeCtrl.TheScenario = _curPop.TheScenario;
            _rangeCtrl.InitState();
            _rangeCtrl.SetDataSource(_curPop.RangeData, new object[]{_curPop});

            _sdsInitialization.TheScenario = _curPop.TheScenario;
            _sdsInitialization.AllowUnspecified = true;
            _sdsInitialization.AllowPopulationAsInput = false;
            _sdsInitialization.InitState();
            _sdsInitialization.SetDataSource(_curPop.InitializationSpatialData);

            _sdsStreamNetwork.TheScenario = _curPop.TheScenario;
            _sdsStreamNetwork.AllowUnspecified = false;
            _sdsStreamNetwork.AllowPopulationAsInput = false;
            _sdsStreamNetwork.InitState();
            _sdsStreamNetwork.SetDataSource(_curPop.StreamNetworkSpatialData);

            _sdsExclusion.TheScenario = _curPop.TheScenario;
            _sdsExclusion.AllowUnspecified = true;
            _sdsExclusion.AllowPopulationAsInput = false;
            _sdsExclusion.InitState();
            _sdsExclusion.SetDataSource(_curPop.ExclusionSpatialData);
            // The zero and non-zero radio buttons are enabled only while an exclusion series is
            // chosen, that is, while its name is not empty.
            SetExclusionSelectorLocks(_curPop.ExclusionSpatialData.SeriesName != "");

            _dscDescribe.SetDataSource(_curPop);

            UpdateState();
        }

        /// <summary>
        /// Setting the checkboxes and radio buttons here raises their CheckedChanged handlers.
        /// Those handlers write back the same values just read from _curPop, so refreshing the
        /// control leaves the population unchanged.
        /// </summary>
        public void UpdateState() {
            _nbxInitialSize.Number = _curPop.InitialSize;

            _rangeCtrl.SetDataSource(_curPop.RangeData, new object[]{_curPop});

            // The mate list is rebuilt before it is validated, so the tooltip reflects the current
            // list of populations.
            UpdateMatePopulationSelector(_cbxMatePopulation, _curPop.MatePopulationName);
            _vtt.SetValidation(_cbxMatePopulation, _curPop.ValidMatePopulation());

            _sdsInitialization.SetDataSource(_curPop.InitializationSpatialData);

            _sdsStreamNetwork.SetDataSource(_curPop.StreamNetworkSpatialData);
            // This must follow the stream network SetDataSource call, because the property names
            // are read from the selected network series.
            UpdateStreamNetworkPropertySelector(_cbxNetworkInitProperty, _curPop.NetworkInitializationProperty);
            _vtt.SetValidation(_cbxNetworkInitProperty, _curPop.ValidNetworkInitializationProperty());
            _nbxNetworkInitMin.Number = _curPop.NetworkInitializationMin;
            _nbxNetworkInitMax.Number = _curPop.NetworkInitializationMax;

            UpdateTraitsCtrls();
            _affinitiesCtrl.SetDataSource(_curPop);

            // The two radio buttons share _tlpExclusion as their parent, so checking one unchecks
            // the other. Both handlers then set ExcludeIfZero to the same value.
            if (_curPop.ExcludeIfZero) {
                _rbnExcludeZero.Checked = true;
            } else {
                _rbnExcludeNonZero.Checked = true;
            }
            SetExclusionSelectorLocks(_curPop.ExclusionSpatialData.SeriesName != "");

            // The genetics handler does nothing here, because the new Checked value equals
            // UseGeneticsData.
            _ckbGenetics.Checked = _curPop.UseGeneticsData;
            _ckbUseLinkage.Checked = _curPop.GeneticsData.UseLinkage;
            UpdateGeneticsCtrls();
            TogglePopulationTypeDependentCtrls();
        }

        /// <summary>
        /// Does nothing until a population is bound, so it can be called before SetDataSource.
        /// </summary>
        public void UpdateTraitsCtrls() {
            if(_curPop != null) {
                _traitsCtrl.SetDataSource(_curPop);
                _accumulatorsCtrl.SetDataSource(_curPop);
            }
        }

        private void SetExclusionSelectorLocks(bool enable) {
            _rbnExcludeZero.Enabled = enable;
            _rbnExcludeNonZero.Enabled = enable;
        }

        /// <summary>
        /// Lists every population in the scenario except the one being edited, so a population
        /// cannot pick itself as mate. For example, with populations A, B and C, editing B offers A
        /// and C. With no population bound, the list is empty and the selector is disabled.
        /// </summary>
        private void UpdateMatePopulationSelector(DropDownStringSelectorCtrl cbx, string selectedText) {
            List<string> names = new List<string>();
            if ((null != _curPop) && (null != _curPop.TheScenario)) {
                names.AddRange(_curPop.TheScenario.PopParams.GetPopParametersNames());
                names.Remove(_curPop.Name);
            }
            cbx.InitSelectionItems(names, true);
            cbx.SetSelection(selectedText, true);
            cbx.Enabled = (null != _curPop);
        }

        /// <summary>
        /// With no population or scenario bound, the list is empty, and the selector is disabled
        /// when no population is bound.
        /// </summary>
        private void UpdateStreamNetworkPropertySelector(DropDownStringSelectorCtrl cbx, string selectedText) {
            List<string> names = new List<string>();
            if ((null != _curPop) && (null != _curPop.TheScenario)) {
                // Property names come from the currently selected stream network series. The list
                // is rebuilt when UpdateState runs and when another series is chosen.
                string seriesName = _curPop.StreamNetworkSpatialData.SeriesName;
                names.AddRange(_curPop.TheScenario.WSMgr.SNMgr.GetPropertyNames(seriesName));
            }
            cbx.InitSelectionItems(names, true);
            cbx.SetSelection(selectedText, true);
            cbx.Enabled = (null != _curPop);
        }


        /// <summary>
        /// Use Linkage is shown and enabled only while genetics is on. When genetics is off, the
        /// genetics panel is collapsed and the accumulators panel takes the full height of the
        /// splitter.
        /// </summary>
        private void UpdateGeneticsCtrls() {
            _geneticsCtrl.SetDataSource(_curPop);

            _ckbUseLinkage.Enabled = _curPop.UseGeneticsData;
            _ckbUseLinkage.Visible = _ckbUseLinkage.Enabled;

            _splTraits.Panel2Collapsed = !_curPop.UseGeneticsData;
        }

        /// <summary>
        /// The heading reads as the type's description followed by "Population". Aquatic
        /// populations get the stream network, initialization property and range rows, and lose
        /// placement, exclusion, mate and genetics controls plus the Affinities tab. Terrestrial
        /// populations get the reverse and keep both tabs.
        /// </summary>
        private void TogglePopulationTypeDependentCtrls() {
            _lblPopulationType.Text = String.Format("{0} Population", AttributeUtils.GetDescription(_curPop.PopType));

            if (_curPop.PopType == PopParameters.PopulationType.aquatic) {
                // for stream populations
                _lblInitialization.Visible = false;
                _sdsInitialization.Visible = false;
                _gbxExclusion.Visible = false;
                ToggleRangeDataTab(true);
                ToggleAffinitiesDataTab(false);

                _lblStreamNetwork.Visible = true;
                _sdsStreamNetwork.Visible = true;
                _lblNetworkInitProperty.Visible = true;
                _cbxNetworkInitProperty.Visible = true;
                _lblNetworkInitThreshold.Visible = true; 
                _nbxNetworkInitMin.Visible = true; 
                _nbxNetworkInitMax.Visible = true;

                _ckbGenetics.Visible = false;
                _lblMatePopulation.Visible = false;
                _cbxMatePopulation.Visible = false;
            } else {
                // for terrestrial populations
                _lblInitialization.Visible = true;
                _sdsInitialization.Visible = true;
                _gbxExclusion.Visible = true;
                ToggleRangeDataTab(true);
                ToggleAffinitiesDataTab(true);

                _lblStreamNetwork.Visible = false;
                _sdsStreamNetwork.Visible = false;
                _lblNetworkInitProperty.Visible = false;
                _cbxNetworkInitProperty.Visible = false;
                _lblNetworkInitThreshold.Visible = false;
                _nbxNetworkInitMin.Visible = false;
                _nbxNetworkInitMax.Visible = false;

                _ckbGenetics.Visible = true;
                _lblMatePopulation.Visible = true;
                _cbxMatePopulation.Visible = true;
            }
        }

        /// <summary>
        /// The Contains checks keep the page from being added twice or removed when it is absent.
        /// Both toggle helpers insert at index 1, so order depends on call order. For example,
        /// after an aquatic population removes Affinities, showing a terrestrial one gives the
        /// order Properties, Affinities, Range Data, Traits, Description.
        /// </summary>
        private void ToggleRangeDataTab(bool visible) {
            // assumption: tab page will be second
            if (visible) {
                if (!_tabCtrl.TabPages.Contains(_tabRange)) {
                    _tabCtrl.TabPages.Insert(1, _tabRange);
                }
            } else {
                if (_tabCtrl.TabPages.Contains(_tabRange)) {
                    _tabCtrl.TabPages.Remove(_tabRange);
                }
            }
        }

        private void ToggleAffinitiesDataTab(bool visible) {
            // assumption: tab page will be second
            if (visible) {
                if (!_tabCtrl.TabPages.Contains(_tabAffinities)) {
                    _tabCtrl.TabPages.Insert(1, _tabAffinities);
                }
            } else {
                if (_tabCtrl.TabPages.Contains(_tabAffinities)) {
                    _tabCtrl.TabPages.Remove(_tabAffinities);
                }
            }
        }
        #endregion construction


        #region commit changes when validated
        /// <summary>
        /// Negative input is discarded and the box is reset to the stored size. A warning appears
        /// only when a valid entry drops a positive size to zero. For example, 50 changed to 0
        /// warns, 0 left at 0 does not, and -3 reverts the box to the previous size.
        /// </summary>
        private void _nbxInitialSize_Validated(object sender, EventArgs e) {
            int prev = _curPop.InitialSize;

            if (_nbxInitialSize.Number < 0) {
                _nbxInitialSize.Number = _curPop.InitialSize;
            }

            _curPop.InitialSize = _nbxInitialSize.Number;
            MethodResult vr = _curPop.ValidInitialSize();
            if (vr && (prev > 0) && (_curPop.InitialSize < 1)) {
                string message = "At least one Introduction event must reference this population for it to be simulated.";
                MessageBox.Show(message, "Zero Initial Size Reminder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            _vtt.SetValidation(_nbxInitialSize, vr);
        }

        /// <summary>
        /// A negative minimum is rejected, and the box is always reset to the stored value, so it
        /// never shows an unaccepted number.
        /// </summary>
        private void _nbxNetworkInitMin_Validated(object sender, EventArgs e) {
            if (_nbxNetworkInitMin.Number >= 0.0) {
                _curPop.NetworkInitializationMin = _nbxNetworkInitMin.Number;
            }
            _nbxNetworkInitMin.Number = _curPop.NetworkInitializationMin;
            _vtt.SetValidation(_nbxNetworkInitMin, _curPop.ValidNetworkInitializationMin());
        }

        /// <summary>
        /// The maximum is accepted only when it is at least the value in the minimum box. For
        /// example, with a minimum of 2.5, an entered 1.0 is dropped and the previous maximum
        /// reappears.
        /// </summary>
        private void _nbxNetworkInitMax_Validated(object sender, EventArgs e) {
            if (_nbxNetworkInitMax.Number >= _nbxNetworkInitMin.Number) {
                _curPop.NetworkInitializationMax = _nbxNetworkInitMax.Number;
            }
            _nbxNetworkInitMax.Number = _curPop.NetworkInitializationMax;
            _vtt.SetValidation(_nbxNetworkInitMax, _curPop.ValidNetworkInitializationMax());
        }

        /// <summary>
        /// The selection is committed immediately, with no separate validated step, and then
        /// checked.
        /// </summary>
        private void _cbxMatePopulation_SelectedIndexChanged(object sender, EventArgs e) {
            _curPop.MatePopulationName = _cbxMatePopulation.GetSelectionText();
            _vtt.SetValidation(_cbxMatePopulation, _curPop.ValidMatePopulation());
        }

        private void _cbxNetworkInitProperty_SelectedIndexChanged(object sender, EventArgs e) {
            _curPop.NetworkInitializationProperty = _cbxNetworkInitProperty.GetSelectionText();
            _vtt.SetValidation(_cbxNetworkInitProperty, _curPop.ValidNetworkInitializationProperty());
        }

        #endregion commit changes when validated

        #region commit changes when checked
        /// <summary>
        /// The inequality test stops the handler from acting again when it resets Checked itself,
        /// or when UpdateState sets the box to the stored value. Turning genetics off while loci
        /// exist asks for confirmation, and Cancel restores the checkbox.
        /// </summary>
        private void _ckbGenetics_CheckedChanged(object sender, EventArgs e) {
            if (_curPop.UseGeneticsData != _ckbGenetics.Checked) {

                if (!_ckbGenetics.Checked && (_curPop.GeneticsData.Count > 0)) {
                    DialogResult dr = MessageBox.Show("All existing Genetics Loci Data will be lost.\n" +
                                                      "All existing Loci references will be invalidated.", 
                                                      "Confirm Genetics Deactivation", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (dr != DialogResult.OK) {
                        _ckbGenetics.Checked = _curPop.UseGeneticsData;
                        return;
                    }
                }

                _curPop.UseGeneticsData = _ckbGenetics.Checked;
                UpdateGeneticsCtrls();
            }
        }

        private void _ckbUseLinkage_CheckedChanged(object sender, EventArgs e) {
            if (_curPop.GeneticsData.UseLinkage != _ckbUseLinkage.Checked) {
                _curPop.GeneticsData.UseLinkage = _ckbUseLinkage.Checked;
            }
        }

        /// <summary>
        /// Fires for both the newly checked and the newly unchecked button. This handler and the
        /// one below compute the same result, so their order does not matter.
        /// </summary>
        private void _rbnExcludeZero_CheckedChanged(object sender, EventArgs e) {
            _curPop.ExcludeIfZero = _rbnExcludeZero.Checked;
        }

        private void _rbnExcludeNonZero_CheckedChanged(object sender, EventArgs e) {
            _curPop.ExcludeIfZero = !_rbnExcludeNonZero.Checked;
        }
        #endregion commit changes when checked

        #region change events
        /// <summary>
        /// Re-evaluates the radio-button lock from the exclusion series name stored on the
        /// population.
        /// </summary>
        private void _sdsExclusion_SelectedIndexChanged(object sender, EventArgs e) {
            SetExclusionSelectorLocks(_curPop.ExclusionSpatialData.SeriesName != "");
        }
        /// <summary>
        /// Rebuilds the property list for the newly chosen network series and reapplies the stored
        /// property name.
        /// </summary>
        private void _sdsStreamNetwork_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateStreamNetworkPropertySelector(_cbxNetworkInitProperty, _curPop.NetworkInitializationProperty);
        }
        #endregion change events

        #region validation event handlers
        /// <summary>
        /// The error tooltip is activated only when a non-empty tip is registered for the hovered
        /// control. It is deactivated again on mouse leave, so it appears only while hovering.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e) {
            Control control = (Control)sender;

            String vTip = _vtt.GetToolTip(control);
            if (vTip != "") {
                _vtt.Active = true;
                _vtt.Show(vTip, control);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e) {
            Control control = (Control)sender;

            if (_vtt.Active) {
                _vtt.Hide(control);
            }

            _vtt.Active = false;
        }
        #endregion validation event handlers

        #region ranges
        /// <summary>
        /// Refreshes the range control each time its tab page is entered.
        /// </summary>
        private void _tabRange_Enter(object sender, EventArgs e) {
            _rangeCtrl.UpdateState();
        }

        /// <summary>
        /// Candidate sources are the events returned by GetRangeSources(false) whose Population is
        /// this population. When toSelection is true, this population's range is copied into every
        /// selected source. Otherwise only the first selected source is copied into this
        /// population, which is the path the Import button takes.
        /// </summary>
        private void ChangeRangeData(PopParameters curPop, bool toSelection) {
            Scenario scenario = curPop.TheScenario;

            if (curPop.PopType == PopParameters.PopulationType.aquatic) {
                MessageBox.Show("Cannot import Range Data to an aquatic population.",
                                "Import Not Possible", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            List<Object> rangeSources = new List<object>();

                foreach (Object o in scenario.Events.GetRangeSources(false)) {
                    HexSimEvent hse = (HexSimEvent)o;
                    if (hse.Population == curPop) {
                        rangeSources.Add(o);
                    }
                }

                int count = rangeSources.Count;

                if (count < 1) {
                    MessageBox.Show("No other applicable Range Data sources are available.",
                                    "No Available Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                RangeSourcesDialog ncsd = new RangeSourcesDialog(scenario.Events);
                ncsd.SetForObject(curPop.GetType(), curPop.Name);
                ncsd.AddRangeSources(rangeSources);
                ncsd.CopyToSelection = toSelection;

                DialogResult dr = ncsd.ShowDialog();
                if (dr != DialogResult.OK) {
                    return;
                }

                IRangeCopiable[] irrFroms = ncsd.GetSelectedSourceItems();

                if (irrFroms.Length > 0) {
                    IRangeCopiable irrTo = curPop;

                    if (toSelection) {
                        foreach (IRangeCopiable irrFrom in irrFroms) {
                            irrFrom.CopyRangeFrom(irrTo);
                        }
                    } else {
                        irrTo.CopyRangeFrom(irrFroms[0]);
                    }
                }
            
        }

        private void _btnCopyRangeFrom_Click(object sender, EventArgs e) {
            ChangeRangeData(_curPop, false);
        }

        private void _btnCopyRangeTo_Click(object sender, EventArgs e) {
            ChangeRangeData(_curPop, true);
        }
        #endregion ranges

        #region overrides
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
        }

        protected override void OnEnter(EventArgs e) {
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
        }

        /// <summary>
        /// The components container owns the validation tooltip, so disposing it also releases
        /// _vtt.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion overrides
    }
}
