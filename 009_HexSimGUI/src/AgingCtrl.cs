/*
 * Binds one Aging event to a tabbed editor for its population, the accumulator it uses and a
 * description. SetDataSource fills the population list and calls UpdateState, which shows the
 * description and leaves the two selectors and their validation tips to
 * UpdatePopulationRelatedState. Changing the population rebuilds the accumulator list from the new
 * population, while changing the accumulator only writes and revalidates that name. The _updating
 * flag is set around each programmatic change to the selectors, so their change handlers do not
 * write back to the event.
 */
using System;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Edit control for an Aging event: its population and the accumulator that holds each
    /// individual's age, and a description.
    /// </summary>
    public class AgingCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// The event being edited; it is null until SetDataSource, and UpdateState and both
        /// selector handlers return while it is null.
        /// </summary>
        private Aging _curEv = null;
        // True while the selectors are refilled, so their change events do not write back.
        private bool _updating;

        private System.ComponentModel.IContainer components;
        private TabControl _tabCtrl;
        private TabPage _tabProps;
        private TableLayoutPanel _tlpMain;
        private Label _lblPopulation;
        private DropDownStringSelectorCtrl _cbxPopulation;
        private Label _lblAccumulator;
        private DropDownStringSelectorCtrl _cbxAccumulator;
        private TabPage _tabDescribe;
        private TextBox _tbxDescribe;
        private ValidationToolTip _vtt;

        public AgingCtrl()
        {
            InitializeComponent();
        }

        public override ComboBox PopComboBox
        {
            get { return _cbxPopulation; }
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws for any other event type.
            _curEv = (Aging)src;
            // A permanent event keeps its population.
            _cbxPopulation.Enabled = !_curEv.Permanent;
            _updating = true;
            // Offers the population names PopParams returns for this event type; the flag stops
            // the refill from reassigning the event's population.
            _cbxPopulation.InitSelectionItems(_curEv.TheScenario.PopParams.GetPopParametersNames(_curEv.GetType()));
            _updating = false;
            UpdateState();
        }

        public override void UpdateState()
        {
            // Nothing is shown until a data source is set.
            if (_curEv == null)
                return;

            _tbxDescribe.Text = _curEv.Description;
            UpdatePopulationRelatedState();
        }

        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }

        /// <summary>
        /// The accumulators offered are those of the event's population; a name the population
        /// no longer has is still shown, so it can be seen as invalid.
        /// </summary>
        private void UpdatePopulationRelatedState()
        {
            _updating = true;
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            // With no population there are no accumulators, so the list is emptied rather than
            // left over from the previous population.
            string[] names = (_curEv.Population != null) ? _curEv.Population.AccumulatorData.AccumulatorNames : new string[0];
            _cbxAccumulator.InitSelectionItems(names, true);
            _cbxAccumulator.SetSelection(_curEv.AccumulatorName, true);
            _updating = false;

            // Validation runs after the flag is cleared and is computed from the event, not from
            // the controls.
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            _vtt.SetValidation(_cbxAccumulator, _curEv.ValidAccumulatorName());
        }

        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updating || _curEv == null)
                return;
            // Once the new population is set, the accumulator list is rebuilt from it, the event's
            // accumulator name is selected again and both validation tips are recomputed.
            _curEv.Population = _curEv.TheScenario.PopParams[_cbxPopulation.GetSelectionText()];
            UpdatePopulationRelatedState();
        }

        private void _cbxAccumulator_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updating || _curEv == null)
                return;
            // Only the accumulator tip is refreshed, since the population has not changed.
            _curEv.AccumulatorName = _cbxAccumulator.GetSelectionText();
            _vtt.SetValidation(_cbxAccumulator, _curEv.ValidAccumulatorName());
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // Saved once the box loses focus and passes validation.
            _curEv.Description = _tbxDescribe.Text;
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            // The tip is activated only for a control whose validation text is not empty.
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
        /// Row 0 is a fixed 8-pixel gap, rows 1 and 2 hold the population and accumulator
        /// selectors, and the last row takes the remaining height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new TabControl();
            this._tabProps = new TabPage();
            this._tlpMain = new TableLayoutPanel();
            this._lblPopulation = new Label();
            this._cbxPopulation = new DropDownStringSelectorCtrl();
            this._lblAccumulator = new Label();
            this._cbxAccumulator = new DropDownStringSelectorCtrl();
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
            this._tlpMain.ColumnCount = 2;
            this._tlpMain.ColumnStyles.Add(new ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tlpMain.Controls.Add(this._lblPopulation, 0, 1);
            this._tlpMain.Controls.Add(this._cbxPopulation, 1, 1);
            this._tlpMain.Controls.Add(this._lblAccumulator, 0, 2);
            this._tlpMain.Controls.Add(this._cbxAccumulator, 1, 2);
            this._tlpMain.Dock = DockStyle.Fill;
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 4;
            this._tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            this._tlpMain.RowStyles.Add(new RowStyle());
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
            // _lblAccumulator
            // 
            this._lblAccumulator.Anchor = AnchorStyles.Left;
            this._lblAccumulator.AutoSize = true;
            this._lblAccumulator.Name = "_lblAccumulator";
            this._lblAccumulator.Text = "Accumulator";
            // 
            // _cbxAccumulator
            // 
            this._cbxAccumulator.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._cbxAccumulator.DrawMode = DrawMode.OwnerDrawFixed;
            this._cbxAccumulator.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbxAccumulator.EmptyStringText = ">>> None Selected <<<";
            this._cbxAccumulator.Name = "_cbxAccumulator";
            this._cbxAccumulator.TabIndex = 1;
            this._cbxAccumulator.SelectedIndexChanged += new EventHandler(this._cbxAccumulator_SelectedIndexChanged);
            this._cbxAccumulator.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._cbxAccumulator.MouseLeave += new EventHandler(this.validation_MouseLeave);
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
            // AgingCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "AgingCtrl";
            this.Size = new System.Drawing.Size(360, 160);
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
