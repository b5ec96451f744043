/*
 * Binds one Adjust Range Parameters event to a tabbed editor and writes user edits straight back
 * to it. SetDataSource fills the population list, prepares the embedded range editor and then
 * calls UpdateState. UpdateState pushes the event's description, population, validation tip and
 * range data into the controls. Changing the population or copying range data from another event
 * alters the event and then calls UpdateState again, so the range editor is bound to whatever
 * RangeData the event now holds. The _updating flag is set around each programmatic change to the
 * population list, so those changes do not loop back into the event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Edit control for an Adjust Range Parameters event: its population and the range data it
    /// sets, edited by the same RangeParametersCtrl as the population's own range data. The range
    /// data can also be copied from another range event of the same population.
    /// </summary>
    public class AdjustRangeParametersCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// The event being edited; it is null until SetDataSource runs, and UpdateState and the
        /// population handler do nothing while it is.
        /// </summary>
        private AdjustRangeParameters _curEv = null;
        // True while the population list is refilled, so its change event does not write back.
        private bool _updating;

        private System.ComponentModel.IContainer components;
        private TabControl _tabCtrl;
        private TabPage _tabProps;
        private TableLayoutPanel _tlpMain;
        private Label _lblPopulation;
        private DropDownStringSelectorCtrl _cbxPopulation;
        private Button _btnCopyRangeFrom;
        private RangeParametersCtrl _rangeCtrl;
        private TabPage _tabDescribe;
        private TextBox _tbxDescribe;
        private ValidationToolTip _vtt;

        public AdjustRangeParametersCtrl()
        {
            InitializeComponent();
        }

        public override ComboBox PopComboBox
        {
            get { return _cbxPopulation; }
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws if src is not an AdjustRangeParameters, so callers must pass this
            // event type.
            _curEv = (AdjustRangeParameters)src;
            _cbxPopulation.Enabled = !_curEv.Permanent;
            _updating = true;
            // Only the population names that PopParams returns for this event type are offered,
            // and the flag keeps the refill from setting the event's population.
            _cbxPopulation.InitSelectionItems(_curEv.TheScenario.PopParams.GetPopParametersNames(_curEv.GetType()));
            _updating = false;
            // The range editor needs the scenario before its own InitState, as in the population
            // editor.
            InitState();
            UpdateState();
        }

        public override void InitState()
        {
            // Takes this control's own TheScenario rather than the event's.
            _rangeCtrl.TheScenario = TheScenario;
            _rangeCtrl.InitState();
        }

        public override void UpdateState()
        {
            if (_curEv == null)
                return;

            _tbxDescribe.Text = _curEv.Description;
            _updating = true;
            // Setting the selection raises SelectedIndexChanged; the flag makes that handler
            // return, so it does not reassign the population it is only displaying.
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _updating = false;
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            // The event replaces its RangeData when it is copied, so the editor is bound again
            // each time.
            _rangeCtrl.SetDataSource(_curEv.RangeData, new object[] { _curEv.Population });
            ToggleByPopulation(_curEv.PopulationName, _btnCopyRangeFrom);
        }

        public override MethodResult Reload()
        {
            // Delegates to the event; the controls are not refreshed here.
            return _curEv.Reload();
        }

        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updating || _curEv == null)
                return;
            // The chosen name is looked up in the scenario's population parameters, and the full
            // UpdateState that follows binds the range editor again with the new population as its
            // parameter.
            _curEv.Population = _curEv.TheScenario.PopParams[_cbxPopulation.GetSelectionText()];
            UpdateState();
        }

        /// <summary>
        /// Offers the other range events of this event's population; the one picked is copied
        /// into this event.
        /// </summary>
        private void _btnCopyRangeFrom_Click(object sender, EventArgs e)
        {
            List<object> rangeSources = new List<object>();
            // Candidates are the scenario's range sources, minus this event itself and any event
            // of another population; the population test compares references, so only the same
            // population object qualifies.
            foreach (HexSimEvent ev in _curEv.TheScenario.Events.GetRangeSources(false))
            {
                if (ev != _curEv && ev.Population == _curEv.Population)
                    rangeSources.Add(ev);
            }
            if (rangeSources.Count < 1)
            {
                MessageBox.Show("No other applicable Range Data sources are available.",
                                "No Available Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            RangeSourcesDialog dlg = new RangeSourcesDialog(_curEv.TheScenario.Events);
            dlg.SetForObject(_curEv.GetType(), _curEv.Name);
            dlg.AddRangeSources(rangeSources);
            dlg.CopyToSelection = false;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            IRangeCopiable[] froms = dlg.GetSelectedSourceItems();
            // Only the first selected source is copied; an OK with nothing selected leaves the
            // event unchanged.
            if (froms.Length > 0)
            {
                _curEv.CopyRangeFrom(froms[0]);
                UpdateState();
            }
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // Validated fires after the box loses focus and passes validation, so the description
            // is saved then rather than on each keystroke.
            _curEv.Description = _tbxDescribe.Text;
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            // Shared by the validated controls: the tip appears only when SetValidation left
            // non-empty text for the control under the mouse.
            Control c = (Control)sender;
            string tip = _vtt.GetToolTip(c);
            if (tip != "")
            {
                _vtt.Active = true;
                _vtt.Show(tip, c);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            // Hide is called only if the tip was activated on enter, and the tip is set inactive
            // either way.
            if (_vtt.Active)
                _vtt.Hide(c);
            _vtt.Active = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a Properties tab with the population label, selector and copy button in one
        /// row, above the range editor, which spans all three columns and takes the remaining
        /// height; a Description tab holds a multi-line text box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new TabControl();
            this._tabProps = new TabPage();
            this._tlpMain = new TableLayoutPanel();
            this._lblPopulation = new Label();
            this._cbxPopulation = new DropDownStringSelectorCtrl();
            this._btnCopyRangeFrom = new Button();
            this._rangeCtrl = new RangeParametersCtrl();
            this._tabDescribe = new TabPage();
            this._tbxDescribe = new TextBox();
            this._vtt = new ValidationToolTip(this.components);
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpMain.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = DockStyle.Fill;
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.TabIndex = 0;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpMain);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new Padding(3);
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpMain
            // 
            this._tlpMain.ColumnCount = 3;
            this._tlpMain.ColumnStyles.Add(new ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tlpMain.ColumnStyles.Add(new ColumnStyle());
            this._tlpMain.Controls.Add(this._lblPopulation, 0, 0);
            this._tlpMain.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlpMain.Controls.Add(this._btnCopyRangeFrom, 2, 0);
            this._tlpMain.Controls.Add(this._rangeCtrl, 0, 1);
            this._tlpMain.SetColumnSpan(this._rangeCtrl, 3);
            this._tlpMain.Dock = DockStyle.Fill;
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 2;
            this._tlpMain.RowStyles.Add(new RowStyle());
            this._tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tlpMain.TabIndex = 0;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Text = "Population";
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._cbxPopulation.DrawMode = DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new EventHandler(this.validation_MouseLeave);
            // 
            // _btnCopyRangeFrom
            // 
            this._btnCopyRangeFrom.AutoSize = true;
            this._btnCopyRangeFrom.Name = "_btnCopyRangeFrom";
            this._btnCopyRangeFrom.TabIndex = 1;
            this._btnCopyRangeFrom.Text = "Copy Range From...";
            this._btnCopyRangeFrom.UseVisualStyleBackColor = true;
            this._btnCopyRangeFrom.Click += new EventHandler(this._btnCopyRangeFrom_Click);
            // 
            // _rangeCtrl
            // 
            this._rangeCtrl.Dock = DockStyle.Fill;
            this._rangeCtrl.MinimumSize = new System.Drawing.Size(334, 294);
            this._rangeCtrl.Name = "_rangeCtrl";
            this._rangeCtrl.TabIndex = 2;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new Padding(3);
            this._tabDescribe.Text = "Description";
            this._tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _tbxDescribe
            // 
            this._tbxDescribe.Dock = DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F);
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.ScrollBars = ScrollBars.Vertical;
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new EventHandler(this._tbxDescribe_Validated);
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            // 
            // AdjustRangeParametersCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "AdjustRangeParametersCtrl";
            this.Size = new System.Drawing.Size(420, 500);
            this._tlpMain.ResumeLayout(false);
            this._tlpMain.PerformLayout();
            this._tabProps.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this._tabCtrl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
