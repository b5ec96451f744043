using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// The "Log Data" page of an event editor: one check box per log parameter of the event,
    /// shown by the parameter's description. A check change is written to the event at once.
    /// </summary>
    public class LogParametersCtrl : UserControl
    {
        private CheckedListBox _ckbLogParams;

        private ILogParameters _curSrc;
        // The parameter shown at each list index.
        private List<LogParams> _params = new List<LogParams>();
        // True while the list is refilled, so the check events do not write back.
        private bool _updating;

        public LogParametersCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._ckbLogParams = new CheckedListBox();
            this.SuspendLayout();
            // 
            // _ckbLogParams
            // 
            this._ckbLogParams.CheckOnClick = true;
            this._ckbLogParams.Dock = DockStyle.Fill;
            this._ckbLogParams.IntegralHeight = false;
            this._ckbLogParams.Name = "_ckbLogParams";
            this._ckbLogParams.TabIndex = 0;
            this._ckbLogParams.ItemCheck += new ItemCheckEventHandler(this._ckbLogParams_ItemCheck);
            // 
            // LogParametersCtrl
            // 
            this.Controls.Add(this._ckbLogParams);
            this.Name = "LogParametersCtrl";
            this.Size = new System.Drawing.Size(300, 200);
            this.ResumeLayout(false);
        }

        public void SetDataSource(ILogParameters src)
        {
            _curSrc = src;
            UpdateState();
        }

        /// <summary>
        /// Lists the source's log parameters with their current values.
        /// </summary>
        public void UpdateState()
        {
            _updating = true;
            _ckbLogParams.BeginUpdate();
            _ckbLogParams.Items.Clear();
            _params.Clear();
            if (_curSrc != null)
            {
                foreach (KeyValuePair<LogParams, bool> kvp in _curSrc.LogParameters)
                {
                    _params.Add(kvp.Key);
                    _ckbLogParams.Items.Add(AttributeUtils.GetDescription(kvp.Key), kvp.Value);
                }
            }
            _ckbLogParams.EndUpdate();
            _updating = false;
        }

        private void _ckbLogParams_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_updating || _curSrc == null)
                return;
            _curSrc.SetLogParameter(_params[e.Index], e.NewValue == CheckState.Checked, true);
        }
    }
}
