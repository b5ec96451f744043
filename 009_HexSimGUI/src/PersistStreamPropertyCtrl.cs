/*
 * Edits a PersistStreamProperty event. SetDataSource stores the event and UpdateState copies its
 * fields into the controls, fills the network drop-down from the scenario's stream network series
 * names, and passes the generator data to the nested spatial data generator control. Edits flow
 * back through the Validated and SelectedIndexChanged handlers, which write to the event and then
 * refresh the validation tooltip for the edited control. The tooltip is kept inactive except while
 * the mouse is over a control that has a message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public partial class PersistStreamPropertyCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// The event being edited, shared by every handler; the handlers use it without a null
        /// check, so SetDataSource must come before any user edit.
        /// </summary>
        private PersistStreamProperty _curEv;
        #region Common Component Functions

        public PersistStreamPropertyCtrl()
        {
            InitializeComponent();
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            _curEv = (PersistStreamProperty)src;
            UpdateState();
        }

        public override void InitState()
        {

        }

        public override void UpdateState()
        {
            // With no source, the controls keep the values set by InitializeComponent.
            if (_curEv == null) { return; }

            _tbxDescribe.Text = _curEv.Description;   // description is special, because we need direct access for scripting

            _tbxStreamPropertyName.Text = _curEv.StreamPropertyName;


            StreamNetworksManager mgr = _curEv.TheScenario.WSMgr.SNMgr;
            List<string> names = new List<string>();

            foreach (string nameOfNetwork in mgr.SeriesNames) 
            {
                // A missing network name defaults to the first series name: with series A and B
                // and a null name, NetworkName becomes A, and later passes skip this because it is
                // no longer null.
                if (_curEv.NetworkName == null) { _curEv.NetworkName = nameOfNetwork; }

                names.Add(nameOfNetwork);
            }
        
            // The items are filled first, then the stored name is selected and validated, so the
            // name to select is already in the list.
            UpdateComboBox(names);
            UpdateNetworkRelatedState();

            _nbxSaveFrequency.Number = _curEv.SaveFrequency;
            _vtt.SetValidation(_nbxSaveFrequency, _curEv.ValidSaveFrequency());

            _sdgCtrl.SetDataSource(_curEv.GeneratorData, _curEv.TheScenario, true, true, true);
        }

        private void UpdateNetworkRelatedState()
        {
            _cbxNetwork.SetSelection(_curEv.NetworkName,false);
            _vtt.SetValidation(_cbxNetwork, ValidNetwork());
        }

        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }
        #endregion Common Component Functions

        private void UpdateComboBox(List<string> inputNames) 
        {
           // A null list leaves the existing items as they are.
           if (inputNames != null) {this._cbxNetwork.Items.Clear();
           this._cbxNetwork.Items.AddRange(inputNames.ToArray());
           }
   
        }

        private MethodResult ValidNetwork()
        {
            return _curEv.ValidNetwork(_curEv.NetworkName);
        }



        private void _cbxNetwork_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl ctrl = sender as DropDownStringSelectorCtrl;
            if (ctrl != null)
            {
                // Writes the chosen name back to the event, then re-applies the selection and
                // re-validates it.
                _curEv.NetworkName = ctrl.GetSelectionText();
                UpdateNetworkRelatedState();
            }
        }

        private void _tbxStreamPropertyName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }

        private void _tbxStreamPropertyName_Validated(object sender, EventArgs e)
        {
            // The event is written only when the text changed, but validation runs either way so
            // the tooltip always reflects the current name.
            if (_tbxStreamPropertyName.Text != _curEv.StreamPropertyName)
            {
                _curEv.StreamPropertyName = _tbxStreamPropertyName.Text;
            }
            
            MethodResult result = _curEv.ValidStreamPropertyName();
            _vtt.SetValidation(_tbxStreamPropertyName, result);
            _vtt.SetValidation(_lblStreamPropertyName, result);
            
        }

        private void _nbxSaveFrequency_Validated(object sender, EventArgs e)
        {
            // Negative entries are ignored and the box is then reset to the stored value, so
            // typing -3 with 10 stored shows 10 again; zero is accepted.
            if (_nbxSaveFrequency.Number >= 0)
            {
                _curEv.SaveFrequency = _nbxSaveFrequency.Number;
            }

            _nbxSaveFrequency.Number = _curEv.SaveFrequency;

            _vtt.SetValidation(_nbxSaveFrequency, _curEv.ValidSaveFrequency());
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            _curEv.Description = _tbxDescribe.Text;
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control snd = (Control)sender;
            // An empty string means the control currently has no validation message.
            string tt = _vtt.GetToolTip(snd);
            if (tt != "")
            {           // do not re-pop the ToolTip, else user's interactions with the object will lead, after a long interval, to the tooltip being popped up again after the object has Validated correctly.
                _vtt.Active = true;
                _vtt.Show(tt, snd);
            }

        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control snd = (Control)sender;

            // Hide only a tooltip that may be showing, then deactivate it so it cannot pop up by
            // itself.
            if (_vtt.Active) { _vtt.Hide(snd); }
            _vtt.Active = false;
        }

 
        #region Event Handlers
        protected override void OnLoad(EventArgs e)
        {
            // Runs InitState before base.OnLoad, so it happens before any Load event handlers.
            InitState();
            base.OnLoad(e);
        }

        private void _tlp_Paint(object sender, PaintEventArgs e)
        {

        }


        #endregion Event Handlers


    }
}
