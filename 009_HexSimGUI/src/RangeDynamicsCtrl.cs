/*
 * Binds one RangeDynamics event to the tabbed editor. SetDataSource stores the event, enables the
 * population list only for non-permanent events, fills it with population names for this event
 * type, and hands the event to the log panel; UpdateState then copies the event's values into the
 * controls. The change handlers write each edited control value back to the event, and the
 * validation tooltip shows a population error only while the mouse is over the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;


namespace HexSimGUI
{
    public partial class RangeDynamicsCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// Null until SetDataSource runs; only UpdateState checks for null, so the handlers and
        /// Reload expect a data source to be set first.
        /// </summary>
        private RangeDynamics  _curEv;

        public override ComboBox PopComboBox   { get { return _cbxPopulation; } }

        public RangeDynamicsCtrl()
        {
            InitializeComponent();
        }
        public override void SetDataSource(object src, params object [] pars)
        {
            _curEv = (RangeDynamics)src;

            _cbxPopulation.Enabled = !_curEv.Permanent;
            // The names are looked up by the event's runtime type, so the list offers only
            // populations registered for that kind of event.
            IEnumerable<string> popNames = _curEv.TheScenario.PopParams.GetPopParametersNames(_curEv.GetType());
            _cbxPopulation.InitSelectionItems(popNames);
            _logParams.SetDataSource(_curEv);
            UpdateState();
        }
        public override void         InitState()
        {
        }
        public override void         UpdateState()
        {
            if (_curEv == null) return;
            _tbxDescribe.Text     = _curEv.Description;
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            // Setting Checked raises the CheckedChanged handlers, which write the same value back
            // to the event.
            _ckbDataChangeActivated.Checked = _curEv.DataChangeActivated;
            _ckbFreeExcessResources.Checked = _curEv.FreeExcessResources;
            _ckbImproveDeficientRanges.Checked = _curEv.ImproveDeficientRanges;
            _logParams.UpdateState();
        }
        public override MethodResult      Reload()
        {
            return _curEv.Reload();
        }
        //=====================================================================
        //   handlers
        //=====================================================================

        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl c = sender as DropDownStringSelectorCtrl;
            if (c != null)
            {
                string popName = c.GetSelectionText();
                // The selected name is resolved through the scenario's population parameters, and
                // UpdateState then refreshes the validation tooltip for the new choice.
                _curEv.Population = _curEv.TheScenario.PopParams[popName];
                UpdateState();
            }
        }
        private void _ckbDataChangeActivated_CheckedChanged(object sender, EventArgs e)
        {
            _curEv.DataChangeActivated = _ckbDataChangeActivated.Checked;
        }
        private void _ckbFreeExcessResources_CheckedChanged(object sender, EventArgs e)
        {
            _curEv.FreeExcessResources = _ckbFreeExcessResources.Checked;
        }
        private void _ckbImproveDeficientRanges_CheckedChanged(object sender, EventArgs e)
        {
            _curEv.ImproveDeficientRanges = _ckbImproveDeficientRanges.Checked;
        }
        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // Validated fires after focus leaves the box, so the description is stored once per
            // edit rather than on every keystroke.
            _curEv.Description  = _tbxDescribe.Text;
        }
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control        c  = (Control)sender;
            string         tt = _vtt.GetToolTip(c);
            // An empty tooltip string means the population is valid, so nothing is shown.
            if (tt != "")
            {
                _vtt.Active = true;
                _vtt.Show(tt, c);
            }
        }
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            if (_vtt.Active) _vtt.Hide(c);
            _vtt.Active   = false;
        }
        protected override void OnLoad(EventArgs e)
        {
            InitState();
            base.OnLoad(e);
        }

    }
}
