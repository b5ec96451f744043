/*
 * Connects a Morph event to a tabbed editor. SetDataSource fills both population drop-downs with
 * the scenario's population parameter names, gives the event's stratified data to the trait
 * selector and the event to the log panel, then calls UpdateState to copy the event's current
 * values into the controls. Edits go back the other way: picking a population looks its name up in
 * the scenario's population parameters, assigns it to the event, then refreshes that drop-down,
 * its validation tooltip and the trait selector. Reload and the event handlers use _curEv without
 * a null check, so SetDataSource must run first.
 */
using System;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public partial class MorphCtrl : HexSimEventCtrl
    {
        private Morph _curEv = null;

        #region Standard Methods

        public MorphCtrl() { InitializeComponent(); }

        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws if src is not a Morph.
            _curEv = (Morph)src;

            PopParametersMgr ppm = _curEv.TheScenario.PopParams;
            string[] pNames = ppm.GetPopParametersNames(_curEv.GetType());
            _cbxPopulation.InitSelectionItems(pNames);
            _cbxNewPopulation.InitSelectionItems(pNames);

            _tacCtrl.SetDataSource(_curEv.StratifiedData);
            _logParams.SetDataSource(_curEv);

            UpdateState();
        }

        public override void InitState() {}

        public override void UpdateState()
        {
            // Lets UpdateState be called safely before any data source is set.
            if (_curEv == null) return;

            _tbxDescribe.Text = _curEv.Description;
            UpdatePopulationRelatedState();
            UpdateNewPopulationRelatedState();

            _logParams.UpdateState();
        }

        public override MethodResult Reload() { return _curEv.Reload(); }

        #endregion

        #region Private Methods

        private void UpdatePopulationRelatedState()
        {
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());

            // The trait selector is re-bound after each population change so it shows
            // StratifiedData as it is now.
            _tacCtrl.SetDataSource(_curEv.StratifiedData);
        }

        private void UpdateNewPopulationRelatedState()
        {
            _cbxNewPopulation.SetSelection(_curEv.NewPopulationName, false);
            _vtt.SetValidation(_cbxNewPopulation, _curEv.ValidNewPopulation());

            _tacCtrl.SetDataSource(_curEv.StratifiedData);
        }

        #endregion

        #region Property Events

        /// <summary>
        /// Validated fires only after focus leaves and validation passes, so Description is not
        /// written on each keystroke.
        /// </summary>
        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            _curEv.Description = _tbxDescribe.Text;
        }

        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;
            if (cbx == null) return;

            string str = cbx.GetSelectionText();
            // The selected text is used as the key into PopParams.
            _curEv.Population = _curEv.TheScenario.PopParams[str];
            UpdatePopulationRelatedState();
        }

        private void _cbxNewPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;
            if (cbx == null) return;

            string str = cbx.GetSelectionText();
            _curEv.NewPopulation = _curEv.TheScenario.PopParams[str];
            UpdateNewPopulationRelatedState();
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control cv = (Control)sender;
            string ttxt = _vtt.GetToolTip(cv);
            // A control with no tooltip text shows nothing and leaves the tooltip inactive.
            if (ttxt == "") return;
            _vtt.Active = true;
            _vtt.Show(ttxt, cv);
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control cv = (Control)sender;
            if (_vtt.Active) _vtt.Hide(cv);
            _vtt.Active = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            // InitState runs before base.OnLoad raises the Load event.
            InitState();

            base.OnLoad(e);
        }

        #endregion
    }
}
