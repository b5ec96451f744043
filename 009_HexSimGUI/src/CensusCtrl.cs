/*
 * Edits a Census event. SetDataSource stores the event, fills the population drop-down from the
 * scenario's population parameters, binds the output panel, then calls UpdateState, which copies
 * the description, the chosen population, the trait check boxes and a numbered list of trait
 * combinations into the controls. Edits flow back: picking a population replaces the event's
 * Population and refreshes everything, while checking traits rewrites the event's Traits list and
 * redraws only validation and combinations. SetDataSource must run before any handler fires, since
 * the handlers use _curEv directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI {
    public partial class CensusCtrl : HexSimEventCtrl {
        /// <summary>
        /// The event being edited; null until SetDataSource runs.
        /// </summary>
        private Census _curEv = null;

        public override void SetDataSource (object src, params object[] pars) {
            _curEv = (Census)src;
            // A permanent event keeps its population, so the selector is locked.
            _cbxPopulation.Enabled = !_curEv.Permanent;
            PopParametersMgr p = _curEv.TheScenario.PopParams;

            // Offers only population names that match this event's runtime type.
            _cbxPopulation.InitSelectionItems(p.GetPopParametersNames(_curEv.GetType()));

            _logParams.SetDataSource(_curEv);
            UpdateState();
        }

        public override void InitState () {
        }

        public override void UpdateState () {
            if (_curEv == null) return;

            _tbxDescribe.Text = _curEv.Description;
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            UpdateTraitsState();
            UpdateTraitCombinations();
            _logParams.UpdateState();
        }

        public override MethodResult Reload () {
            return _curEv.Reload();
        }

        private void UpdateTraitsState () {
            _ckbTraits.BeginUpdate();
            _ckbTraits.Items.Clear();
            // With no population chosen the list stays empty and the label reads "(No Traits)".
            if (_curEv != null && _curEv.Population != null) {
                bool chk;
                foreach (string name in _curEv.Population.TraitsData.TraitNames) {
                    // A trait is pre-checked when its name is already in the event's Traits list.
                    chk = _curEv.Traits.Contains(name);
                    _ckbTraits.Items.Add(name, chk );
                }
            }
            _ckbTraits.EndUpdate();

            _lblTraits.Text = _ckbTraits.Items.Count == 0 ? "(No Traits)" : "Traits";

            // The same result goes on the list and its label, so hovering either shows the error.
            MethodResult r = _curEv.ValidTraits();
            _vtt.SetValidation(_ckbTraits, r);
            _vtt.SetValidation(_lblTraits, r);
        }

        public void UpdateTraitCombinations () {
            _rbxCombos.Text = "";
            List<TraitCombination> combos = _curEv.Population != null ? Traits.GetCombinations(_curEv.Traits, _curEv.Population.TraitsData) : new List<TraitCombination>();
            // Pads indexes to the digit count of the total: 12 combinations give w = 2, so index 3
            // prints as " 3 :  text".
            int w = combos.Count.ToString().Length;
            string fmt = "{0," + w.ToString() + "} :  {1}";
            List<string> lines = new List<string> ();
            string txt;
            for (int i = 0; i < combos.Count; i++) {
                txt = combos[i].GetCombinationText(true, _curEv.Population.TraitsData);
                lines.Add(string.Format(fmt, i, txt));
            }
            _rbxCombos.Lines = lines.ToArray();
        }

        private void _cbxPopulation_SelectedIndexChanged (object sender, EventArgs e) {
            DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;
            if (cbx != null) {
                string selPopName = cbx.GetSelectionText();
                // After the population is replaced by name, UpdateState rebuilds the trait list
                // for the new population.
                _curEv.Population = _curEv.TheScenario.PopParams[selPopName];
                UpdateState();
            }
        }

        private void _ckbTraits_SelectedIndexChanged (object sender, EventArgs e) {
            // The list is rebuilt from all checked items rather than toggled one by one, so its
            // order follows the check list.
            _curEv.Traits.Clear();
            foreach (string item in _ckbTraits.CheckedItems) {
                _curEv.Traits.Add(item);
            }
            MethodResult r = _curEv.ValidTraits();
            _vtt.SetValidation(_ckbTraits, r);
            _vtt.SetValidation(_lblTraits, r);
            UpdateTraitCombinations();
        }

        private void _ckbTraits_MouseDoubleClick (object sender, MouseEventArgs e) {
            _ckbTraits_SelectedIndexChanged(sender, e);
        }

        private void _tbxDescribe_Validated (object sender, EventArgs e) {
            // The description is saved only when the text box validates, not on each keystroke.
            _curEv.Description = _tbxDescribe.Text;
        }

        private void validation_MouseEnter (object sender, EventArgs e) {
            Control c = (Control)sender;
            string tip = _vtt.GetToolTip(c);
            // An empty tip means the control passed validation, so nothing is shown.
            if (tip != "") {
                // The tooltip stays inactive so it never pops up by itself; it is switched on only
                // for this explicit Show.
                _vtt.Active = true;  // hack attack
                _vtt.Show(tip, c);
            }
        }

        private void validation_MouseLeave (object sender, EventArgs e) {
            Control c = (Control)sender;
            // Switched off again so hovering a valid control shows nothing.
            if (_vtt.Active) _vtt.Hide(c);
            _vtt.Active = false;    // hack attack
        }

        #region Controllable Implementation

        protected override void OnLoad (EventArgs e) {
            // State is set up before the base class raises Load.
            InitState();
            base.OnLoad(e);
        }

        #endregion

        public CensusCtrl () {
            InitializeComponent();
        }

        public override ComboBox PopComboBox {
            get { return _cbxPopulation; }
        }
    }
}
