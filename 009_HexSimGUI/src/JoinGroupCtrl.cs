/*
 * Edits a JoinGroup event through three tabs. SetDataSource binds the event, fills the population
 * list from the scenario's population parameters, hands the stratified data and log settings to
 * child controls, then UpdateState copies the event's values into the controls. Edits flow back as
 * each control changes or validates, writing straight into the event, and a population change
 * re-reads every population-dependent field. Validation results are attached to controls through
 * the validation tooltip and shown only while the mouse is over a control. SetDataSource must run
 * before any handler fires, since the handlers use the bound event without a null check.
 */
using System;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public partial class JoinGroupCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// Null until SetDataSource; UpdateState returns early while it is null, but Reload and the
        /// handlers assume it is set.
        /// </summary>
        private JoinGroup _curEv = null;

        public JoinGroupCtrl()
        {
            this.InitializeComponent();
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            this._curEv = (JoinGroup)src;
            PopParametersMgr ppm = this._curEv.TheScenario.PopParams;
            string[] parNames = ppm.GetPopParametersNames(this._curEv.GetType());
            this._cbxPopulation.InitSelectionItems(parNames);

            this._tacCtrl.SetDataSource(this._curEv.StratifiedData);
            this._logParams.SetDataSource(this._curEv);

            this.UpdateState();
        }

        public override void InitState()
        {
        }

        public override void UpdateState()
        {
            if (this._curEv == null) {
                return;
            }
            this._tbxDescribe.Text = this._curEv.Description;
            this.UpdatePopulationRelatedState();
            this._logParams.UpdateState();
        }

        public override MethodResult Reload()
        {
            return this._curEv.Reload();
        }

        /// <summary>
        /// Keeps the state and validation display in sync.
        /// </summary>
        private void UpdatePopulationRelatedState()
        {
            this._cbxPopulation.SetSelection(_curEv.PopulationName, false);
            this._vtt.SetValidation(this._cbxPopulation, _curEv.ValidPopulation());

            // Rebinding here keeps the trait selector in step with the event whenever the
            // population handler calls this method.
            this._tacCtrl.SetDataSource(_curEv.StratifiedData);

            this._ckbCreateGroup.Checked = _curEv.CreateGroup;
            this._nbxMaxGroupSize.Number = _curEv.MaxGroupSize;
            this._vtt.SetValidation(_nbxMaxGroupSize, this._curEv.ValidMaxGroupSize());
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            this._curEv.Description = this._tbxDescribe.Text;
        }
        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl ddssc = sender as DropDownStringSelectorCtrl;
            if (ddssc != null) {
                string popName = ddssc.GetSelectionText();
                // The selected text is the key into the scenario's population parameters, so the
                // event's population is replaced before the dependent fields are re-read.
                this._curEv.Population = this._curEv.TheScenario.PopParams[popName];
                this.UpdatePopulationRelatedState();
            }
        }
        private void _ckbCreateGroup_CheckedChanged(object sender, EventArgs e)
        {
            this._curEv.CreateGroup = this._ckbCreateGroup.Checked;
        }
        private void _nbxMaxGroupSize_Validated(object sender, EventArgs e)
        {
            // Values of zero or less are ignored: typing 0 when MaxGroupSize is 100 leaves it at
            // 100, and the next line writes 100 back into the box.
            if (this._nbxMaxGroupSize.Number > 0) {
                this._curEv.MaxGroupSize = this._nbxMaxGroupSize.Number;
            }
            this._nbxMaxGroupSize.Number = this._curEv.MaxGroupSize;
            this._vtt.SetValidation(this._nbxMaxGroupSize, this._curEv.ValidMaxGroupSize());
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string toolTip = this._vtt.GetToolTip(ctrl);
            // An empty tooltip means no validation message is attached, so nothing pops up over a
            // valid control.
            if (toolTip != "") {
                this._vtt.Active = true;
                this._vtt.Show(toolTip, ctrl);
            }
        }
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (this._vtt.Active) {
                this._vtt.Hide(ctrl);
            }
            // Active is reset every time, so the error tooltip stays inactive until the next
            // MouseEnter finds a message.
            this._vtt.Active = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            this.InitState();
            base.OnLoad(e);
        }
    }
}
