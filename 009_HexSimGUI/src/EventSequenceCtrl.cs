/*
 * Lists the events of an EventsMgr sequence and acts on the selected one through buttons for
 * adding, deleting, copying, moving and setting triggers. The owner sets EventsDialogMgr and
 * EvMgr, and ChangedHandler lets outside changes rebuild the list. Successful adds, deletes,
 * copies and moves go through EventsMgr and end in a rebuild through UpdateState or SelectEvent,
 * which re-selects rows by event reference. Tick handling ties ItemCheck, ItemChecked and the
 * mouse handlers together through the _updating and _doubleClicking flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// The event sequence of a scenario tab. A ticked event is on; permanent events can be
    /// neither moved, removed nor switched off. New events are inserted after the selected event
    /// (always inside the main region), and a double-click opens the event's editor dialog.
    /// </summary>
    public class EventSequenceCtrl : UserControl
    {
        private ListView _lvwEvents;
        private ColumnHeader _colEvent;
        private ColumnHeader _colPopulation;
        private FlowLayoutPanel _flpButtons;
        private Button _btnNew;
        private Button _btnDelete;
        private Button _btnCopy;
        private Button _btnUp;
        private Button _btnDown;
        private Button _btnTriggers;
        private ContextMenuStrip _ctxEventTypes;

        /// <summary>
        /// Source of the rows. While it is null, UpdateState leaves the list and the buttons as
        /// they are.
        /// </summary>
        private EventsMgr _evMgr;
        /// <summary>
        /// Used only to open editor dialogs. While it is null, a double-click and the open that
        /// follows New do nothing.
        /// </summary>
        private HexSimEventDialogMgr _dialogMgr;
        // True while the list is rebuilt, so the check handler ignores the ticks it sets.
        private bool _updating;
        // True while a double-click is pressed: it opens the event, and the list's own toggle of
        // the tick that comes with it is undone.
        private bool _doubleClicking;

        public EventsMgr EvMgr
        {
            // Setting a manager rebuilds the list at once, so rows of a previous manager do not
            // linger.
            set { _evMgr = value; UpdateState(); }
        }

        public HexSimEventDialogMgr EventsDialogMgr
        {
            set { _dialogMgr = value; }
        }

        public EventSequenceCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._lvwEvents = new ListView();
            this._colEvent = new ColumnHeader();
            this._colPopulation = new ColumnHeader();
            this._flpButtons = new FlowLayoutPanel();
            this._btnNew = new Button();
            this._btnDelete = new Button();
            this._btnCopy = new Button();
            this._btnUp = new Button();
            this._btnDown = new Button();
            this._btnTriggers = new Button();
            this._ctxEventTypes = new ContextMenuStrip();
            this._flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lvwEvents
            // 
            this._colEvent.Text = "Event";
            this._colEvent.Width = 150;
            this._colPopulation.Text = "Population";
            this._colPopulation.Width = 80;
            this._lvwEvents.CheckBoxes = true;
            this._lvwEvents.Columns.AddRange(new ColumnHeader[] { this._colEvent, this._colPopulation });
            this._lvwEvents.Dock = DockStyle.Fill;
            this._lvwEvents.FullRowSelect = true;
            this._lvwEvents.HideSelection = false;
            this._lvwEvents.MultiSelect = false;
            this._lvwEvents.Name = "_lvwEvents";
            this._lvwEvents.TabIndex = 0;
            this._lvwEvents.View = View.Details;
            this._lvwEvents.ItemCheck += new ItemCheckEventHandler(this._lvwEvents_ItemCheck);
            this._lvwEvents.ItemChecked += new ItemCheckedEventHandler(this._lvwEvents_ItemChecked);
            this._lvwEvents.SelectedIndexChanged += new EventHandler(this._lvwEvents_SelectedIndexChanged);
            this._lvwEvents.DoubleClick += new EventHandler(this.OpenEventHandler);
            this._lvwEvents.MouseDown += new MouseEventHandler(this._lvwEvents_MouseDown);
            this._lvwEvents.MouseUp += new MouseEventHandler(this._lvwEvents_MouseUp);
            // 
            // _flpButtons
            // 
            this._flpButtons.AutoSize = true;
            this._flpButtons.Controls.Add(this._btnNew);
            this._flpButtons.Controls.Add(this._btnDelete);
            this._flpButtons.Controls.Add(this._btnCopy);
            this._flpButtons.Controls.Add(this._btnUp);
            this._flpButtons.Controls.Add(this._btnDown);
            this._flpButtons.Controls.Add(this._btnTriggers);
            this._flpButtons.Dock = DockStyle.Bottom;
            this._flpButtons.Name = "_flpButtons";
            this._flpButtons.TabIndex = 1;
            // 
            // buttons
            // 
            InitButton(this._btnNew, "_btnNew", "New", this.NewEventMenuHandler);
            InitButton(this._btnDelete, "_btnDelete", "Delete", this.DeleteEventHandler);
            InitButton(this._btnCopy, "_btnCopy", "Copy", this.CopyEventHandler);
            InitButton(this._btnUp, "_btnUp", "Up", this.MoveUpHandler);
            InitButton(this._btnDown, "_btnDown", "Down", this.MoveDownHandler);
            InitButton(this._btnTriggers, "_btnTriggers", "Triggers", this.TriggersHandler);
            // 
            // _ctxEventTypes
            // 
            this._ctxEventTypes.Name = "_ctxEventTypes";
            // 
            // EventSequenceCtrl
            // 
            this.Controls.Add(this._lvwEvents);
            this.Controls.Add(this._flpButtons);
            this.Name = "EventSequenceCtrl";
            this.Size = new Size(210, 381);
            this._flpButtons.ResumeLayout(false);
            this._flpButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Gives every bottom button the same 60 by 23 size and wires its Click. The flow panel
        /// places the buttons in the order they were added.
        /// </summary>
        private void InitButton(Button btn, string name, string text, EventHandler handler)
        {
            btn.Name = name;
            btn.Size = new Size(60, 23);
            btn.Text = text;
            btn.Click += handler;
        }

        /// <summary>
        /// Any change of the events or populations rebuilds the list.
        /// </summary>
        public void ChangedHandler(object sender, EventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// Rebuilds the list from the sequence and keeps the selected event selected.
        /// </summary>
        public void UpdateState()
        {
            if (_evMgr == null)
                return;
            // Captured before Clear drops the selection. The same object is selected again below,
            // compared by reference.
            HexSimEvent selected = SelectedEvent;
            _updating = true;
            // Suppresses redraws while every row is recreated.
            _lvwEvents.BeginUpdate();
            _lvwEvents.Items.Clear();
            foreach (HexSimEvent ev in _evMgr.Sequence)
            {
                ListViewItem item = new ListViewItem(ev.QualifiedName);
                item.SubItems.Add(ev.PopulationName);
                item.Tag = ev;
                item.Checked = !ev.EventOff;
                // Events without a display colour keep the list's default text colour.
                if (ev.HasDisplayColor)
                    item.ForeColor = ev.DisplayColor;
                _lvwEvents.Items.Add(item);
                if (ev == selected)
                    item.Selected = true;
            }
            _lvwEvents.EndUpdate();
            _updating = false;
            // The buttons follow the restored selection. With no row selected, every button except
            // New is disabled.
            UpdateButtons();
        }

        /// <summary>
        /// Builds an event of the type for the population and inserts it after the selected event
        /// (or at the end of the main region). Returns null when the type cannot be built.
        /// </summary>
        public HexSimEvent AddEvent(Type evType, string popName)
        {
            // A null from the manager is passed straight back, and nothing is inserted here.
            HexSimEvent ev = _evMgr.ConstructNewHexSimEvent(evType, popName);
            if (ev == null)
                return null;
            int idx = SelectedIndex;
            // Rows are built from Sequence in order, so the row index is the sequence index.
            // Example: with events 0 to 4 and row 2 selected, the event goes before index 3, right
            // after the selection. With nothing selected, it goes before Sequence.Count, which is
            // the end.
            _evMgr.InsertInMainBefore(idx < 0 ? _evMgr.Sequence.Count : idx + 1, ev);
            // Rebuilds the list so the new row exists, then selects that row.
            SelectEvent(ev);
            return ev;
        }

        /// <summary>
        /// Removes a non-permanent event; its editor closes when the event is deleted.
        /// </summary>
        public MethodResult RemoveEvent(HexSimEvent ev)
        {
            // The Delete button is already disabled for permanent events. This check also covers
            // callers that bypass the button.
            if (ev.Permanent)
                return new MethodResult(false, string.Format("\"{0}\" cannot be removed.", ev.QualifiedName));
            _evMgr.Remove(ev);
            // The removed event was the selected one, so after the rebuild no row is selected and
            // the buttons disable.
            UpdateState();
            return new MethodResult(true);
        }

        private HexSimEvent SelectedEvent
        {
            // Tag holds the event set in UpdateState. MultiSelect is off, so at most one row is
            // selected.
            get { return (_lvwEvents.SelectedItems.Count > 0) ? (HexSimEvent)_lvwEvents.SelectedItems[0].Tag : null; }
        }

        private int SelectedIndex
        {
            // Gives -1 when nothing is selected.
            get { return (_lvwEvents.SelectedIndices.Count > 0) ? _lvwEvents.SelectedIndices[0] : -1; }
        }

        private void SelectEvent(HexSimEvent ev)
        {
            // Rebuilds first so that a new, copied or moved event has a row. Then it selects the
            // row whose Tag is that same object, deselects all others, and scrolls the selected
            // row into view.
            UpdateState();
            foreach (ListViewItem item in _lvwEvents.Items)
            {
                item.Selected = (item.Tag == ev);
                if (item.Selected)
                    item.EnsureVisible();
            }
        }

        private void UpdateButtons()
        {
            HexSimEvent ev = SelectedEvent;
            // Delete, Copy, Up, Down and Triggers need a selected, non-permanent event.
            bool movable = ev != null && !ev.Permanent;
            _btnNew.Enabled = _evMgr != null;
            _btnDelete.Enabled = movable;
            _btnCopy.Enabled = movable;
            _btnUp.Enabled = movable;
            _btnDown.Enabled = movable;
            _btnTriggers.Enabled = movable;
        }

        private void _lvwEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Ticking switches the event on, unticking switches it off. Permanent events stay on, and
        /// a double-click, which opens the event, leaves its tick as it was.
        /// </summary>
        private void _lvwEvents_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_updating)
                return;
            // e.Index is the row being toggled, which need not be the selected row.
            HexSimEvent ev = (HexSimEvent)_lvwEvents.Items[e.Index].Tag;
            if (ev.Permanent || _doubleClicking)
            {
                // Writing the current value into NewValue cancels the toggle, and EventOff is left
                // as it is.
                e.NewValue = e.CurrentValue;
                return;
            }
            // Example: unticking gives NewValue Unchecked, so EventOff becomes true.
            ev.EventOff = (e.NewValue != CheckState.Checked);
        }

        /// <summary>
        /// Mono ticks or unticks the item whatever ItemCheck left in NewValue, so a tick that
        /// disagrees with the event is put back.
        /// </summary>
        private void _lvwEvents_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Checked equal to EventOff means the tick disagrees with the event, either ticked but
            // off or unticked but on. Example: a permanent event that is on but got unticked has
            // Checked false and EventOff false, so it is ticked again.
            if (_updating || e.Item.Checked != ((HexSimEvent)e.Item.Tag).EventOff)
                return;
            HexSimEvent ev = (HexSimEvent)e.Item.Tag;
            // Raising the flag keeps the corrective tick from being handled by ItemCheck and this
            // handler again.
            _updating = true;
            e.Item.Checked = !ev.EventOff;
            _updating = false;
        }

        private void _lvwEvents_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks exceeds 1 on the second press of a double-click. The flag holds until
            // MouseUp, which covers the toggle that press causes.
            _doubleClicking = e.Clicks > 1;
        }

        private void _lvwEvents_MouseUp(object sender, MouseEventArgs e)
        {
            _doubleClicking = false;
        }

        private void OpenEventHandler(object sender, EventArgs e)
        {
            HexSimEvent ev = SelectedEvent;
            // Opening needs both a selected event and a dialog manager.
            if (ev == null || _dialogMgr == null)
                return;
            // Failures arrive either as a false MethodResult or as an exception, and both end in
            // the same message box.
            try
            {
                MethodResult result = _dialogMgr.OpenEditorDialog(ev, _dialogMgr.TheBaseForm);
                if (!result)
                    MessageBox.Show(result.Text, "Cannot Open Event", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Cannot Open Event", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Offers every event type that has an editor, by its description.
        /// </summary>
        private void NewEventMenuHandler(object sender, EventArgs e)
        {
            // The type menu is built on the first click and reused afterwards.
            if (_ctxEventTypes.Items.Count == 0)
            {
                // Keyed by description, so the menu is sorted alphabetically. Two types with the
                // same description leave only the later one.
                SortedDictionary<string, Type> types = new SortedDictionary<string, Type>();
                Type[] ctorTypes = new Type[] { typeof(string), typeof(Scenario), typeof(PopParameters) };
                foreach (Type evType in HexSimEvent.GetEventSubTypes())
                {
                    ControlTypeAttribute attr = (ControlTypeAttribute)Attribute.GetCustomAttribute(evType, typeof(ControlTypeAttribute));
                    // A type is listed only if its ControlTypeAttribute names a type that
                    // Type.GetType resolves and it has a (string, Scenario, PopParameters)
                    // constructor.
                    if (attr == null || Type.GetType(attr.ControlType) == null || evType.GetConstructor(ctorTypes) == null)
                        continue;
                    types[AttributeUtils.GetDescription(evType)] = evType;
                }
                foreach (KeyValuePair<string, Type> pair in types)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(pair.Key, null, this.NewEventHandler);
                    item.Tag = pair.Value;
                    _ctxEventTypes.Items.Add(item);
                }
            }
            // Drops the menu down just below the New button.
            _ctxEventTypes.Show(_btnNew, new Point(0, _btnNew.Height));
        }

        /// <summary>
        /// The new event takes the first population its type may use, and its editor opens.
        /// </summary>
        private void NewEventHandler(object sender, EventArgs e)
        {
            Type evType = (Type)((ToolStripMenuItem)sender).Tag;
            // Asks for the populations allowed for this event type. If there are none, the event
            // gets an empty population name.
            string[] popNames = _evMgr.TheScenario.PopParams.GetPopParametersNames(evType);
            HexSimEvent ev = AddEvent(evType, popNames.Length > 0 ? popNames[0] : "");
            if (ev == null)
            {
                MessageBox.Show(string.Format("A \"{0}\" event could not be created.", AttributeUtils.GetDescription(evType)), "Cannot Create Event", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // AddEvent left the new event selected, so this opens its editor.
            OpenEventHandler(this, EventArgs.Empty);
        }

        private void DeleteEventHandler(object sender, EventArgs e)
        {
            HexSimEvent ev = SelectedEvent;
            if (ev == null)
                return;
            string msg = string.Format("Delete event \"{0}\"?", ev.QualifiedName);
            // Cancel leaves the sequence untouched.
            if (MessageBox.Show(msg, "Confirm Delete Event", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                return;
            MethodResult result = RemoveEvent(ev);
            if (!result)
                MessageBox.Show(result.Text, "Cannot Delete Event", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void CopyEventHandler(object sender, EventArgs e)
        {
            HexSimEvent ev = SelectedEvent;
            if (ev == null)
                return;
            // Where the copy lands is decided by HexSimEventCopy. A null copy leaves the list as
            // it was.
            HexSimEvent copy = _evMgr.HexSimEventCopy(ev);
            if (copy != null)
                SelectEvent(copy);
        }

        private void MoveUpHandler(object sender, EventArgs e)
        {
            MoveSelectedEvent(true);
        }

        private void MoveDownHandler(object sender, EventArgs e)
        {
            MoveSelectedEvent(false);
        }

        /// <summary>
        /// EventsMgr refuses moves out of the main region; the swap raises no Changed event, so the
        /// list is rebuilt here.
        /// </summary>
        private void MoveSelectedEvent(bool up)
        {
            HexSimEvent ev = SelectedEvent;
            if (ev == null)
                return;
            // The move methods take the position in Sequence.
            int idx = _evMgr.Sequence.IndexOf(ev);
            MethodResult result = up ? _evMgr.MoveEventUp(idx) : _evMgr.MoveEventDown(idx);
            if (!result)
            {
                // A refused move is reported as information, and the list and the selection stay
                // as they were.
                MessageBox.Show(result.Text, "Cannot Move Event", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Selecting by reference after the rebuild keeps the moved event highlighted at its
            // new row.
            SelectEvent(ev);
        }

        private void TriggersHandler(object sender, EventArgs e)
        {
            HexSimEvent ev = SelectedEvent;
            if (ev == null)
                return;
            HexSimEventTriggersDialog dlg = new HexSimEventTriggersDialog(ev);
            // The dialog is modal, and no owner is passed. Only OK copies the five trigger values
            // onto the event; Cancel leaves the event unchanged.
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            ev.Timestep = dlg.Timestep;
            ev.InitialTimestep = dlg.InitialTimestep;
            ev.FinalTimestep = dlg.FinalTimestep;
            ev.Period = dlg.Period;
            ev.PeriodSteps = dlg.PeriodSteps;
        }
    }
}
