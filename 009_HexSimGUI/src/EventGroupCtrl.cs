/*
 * Edits one EventGroup. The iterations box writes its number back when it validates, and an
 * embedded EventSequenceCtrl lists and edits the group's own event list. SetDataSource binds the
 * group and builds the dialog manager once. It passes that manager and the group's EventList to
 * the sequence control, then refreshes. Member editors opened from the sequence go through that
 * manager, so CloseAllEventDialogs can close them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Editor of an event group: its number of iterations and its own event sequence. The member
    /// events open in dialogs of their own, which close with the group's dialog.
    /// </summary>
    public class EventGroupCtrl : HexSimEventCtrl
    {
        private Label _lblIterations;
        private NumIntBox _nbxIterations;
        private GroupBox _gbxEvents;
        private EventSequenceCtrl _esCtrl;

        private EventGroup _curEv;
        private HexSimEventDialogMgr _dialogMgr;

        public EventGroupCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._lblIterations = new Label();
            this._nbxIterations = new NumIntBox();
            this._gbxEvents = new GroupBox();
            this._esCtrl = new EventSequenceCtrl();
            this._gbxEvents.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblIterations
            // 
            this._lblIterations.AutoSize = true;
            this._lblIterations.Location = new Point(3, 7);
            this._lblIterations.Name = "_lblIterations";
            this._lblIterations.Text = "Iterations";
            // 
            // _nbxIterations
            // 
            this._nbxIterations.Location = new Point(64, 4);
            this._nbxIterations.Name = "_nbxIterations";
            this._nbxIterations.Size = new Size(60, 20);
            this._nbxIterations.TabIndex = 0;
            this._nbxIterations.Validated += new EventHandler(this._nbxIterations_Validated);
            // 
            // _gbxEvents
            // 
            this._gbxEvents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._gbxEvents.Controls.Add(this._esCtrl);
            this._gbxEvents.Location = new Point(3, 30);
            this._gbxEvents.Name = "_gbxEvents";
            this._gbxEvents.Size = new Size(294, 317);
            this._gbxEvents.TabIndex = 1;
            this._gbxEvents.TabStop = false;
            this._gbxEvents.Text = "Event Sequence";
            // 
            // _esCtrl
            // 
            this._esCtrl.Dock = DockStyle.Fill;
            this._esCtrl.Name = "_esCtrl";
            this._esCtrl.TabIndex = 0;
            // 
            // EventGroupCtrl
            // 
            this.Controls.Add(this._lblIterations);
            this.Controls.Add(this._nbxIterations);
            this.Controls.Add(this._gbxEvents);
            this.Name = "EventGroupCtrl";
            this.Size = new Size(300, 350);
            this._gbxEvents.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            _curEv = (EventGroup)src;
            // The dialog manager needs the main window, which is known once the editor is in its
            // dialog.
            if (_dialogMgr == null)
                _dialogMgr = new HexSimEventDialogMgr(TheScenario, TheBaseForm);
            _esCtrl.EventsDialogMgr = _dialogMgr;
            // Setting EvMgr already rebuilds the list. The UpdateState below rebuilds it again and
            // also loads the iterations box.
            _esCtrl.EvMgr = _curEv.EventList;
            UpdateState();
        }

        public override void UpdateState()
        {
            if (_curEv == null)
                return;
            _nbxIterations.Number = _curEv.Iterations;
            _esCtrl.UpdateState();
        }

        public override MethodResult Reload()
        {
            // Needs a group bound by SetDataSource first.
            return _curEv.Reload();
        }

        public void CloseAllEventDialogs()
        {
            if (_dialogMgr != null)
                _dialogMgr.CloseAllDialogForms();
        }

        private void _nbxIterations_Validated(object sender, EventArgs e)
        {
            if (_curEv != null)
                _curEv.Iterations = _nbxIterations.Number;
        }
    }
}
