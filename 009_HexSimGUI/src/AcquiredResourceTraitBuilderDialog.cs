/*
 * Collects the settings for a new acquired-resource trait for one population: the trait name, a
 * number of acquisition levels, a level label prefix, a resource accumulator name and an
 * accumulate event name. The constructor and OnLoad fill each editor with a default that does not
 * clash with existing names. Each editor's Validated handler copies its trimmed text into a
 * private field and attaches the check result to the ValidationToolTip. The public properties
 * return those fields, and IsValidData rechecks them together when OK is pressed. If the
 * population or its scenario is missing, the input table is hidden and a red error label fills the
 * form instead.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace HexSimGUI
{
    public class AcquiredResourceTraitBuilderDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _tlp;
        private Label _lblTrait;
        private Label _lblAccumulator;
        private Label _lblHexSimEvent;
        private Button _btnOK;
        private Button _btnCancel;
        private Label _lblTraitName;
        private Label _lblNumberOfLevels;
        private Label _lblTraitLevelPrefix;
        private HexSimGUIUtils.NumIntBox _nbxNumberOfLevels;
        private TextBox _tbxTraitName;
        private TextBox _tbxLevelPrefix;
        private Label _lblAccumulatorName;
        private Label _lblHexSimEventName;
        private TextBox _tbxHexSimEventName;
        private TextBox _tbxAccumulatorName;
        private Label _lblFatalError;

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Lays the editors out in a three-column table whose middle column takes the spare width.
        /// Most editors and their labels share the MouseEnter and MouseLeave handlers, so their
        /// validation messages appear on hover.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcquiredResourceTraitBuilderDialog));
            this._tlp = new TableLayoutPanel();
            this._tbxAccumulatorName = new TextBox();
            this._lblTrait = new Label();
            this._lblAccumulator = new Label();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this._lblTraitName = new Label();
            this._lblNumberOfLevels = new Label();
            this._lblTraitLevelPrefix = new Label();
            this._tbxTraitName = new TextBox();
            this._tbxLevelPrefix = new TextBox();
            this._lblAccumulatorName = new Label();
            this._lblHexSimEvent = new Label();
            this._lblHexSimEventName = new Label();
            this._tbxHexSimEventName = new TextBox();
            this._lblFatalError = new Label();
            this._nbxNumberOfLevels = new HexSimGUIUtils.NumIntBox();
            this._vtt = new ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new ColumnStyle());
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new ColumnStyle());
            this._tlp.Controls.Add(this._tbxAccumulatorName, 1, 6);
            this._tlp.Controls.Add(this._lblTrait, 0, 0);
            this._tlp.Controls.Add(this._lblAccumulator, 0, 5);
            this._tlp.Controls.Add(this._btnCancel, 2, 11);
            this._tlp.Controls.Add(this._lblTraitName, 0, 1);
            this._tlp.Controls.Add(this._lblNumberOfLevels, 0, 2);
            this._tlp.Controls.Add(this._lblTraitLevelPrefix, 0, 3);
            this._tlp.Controls.Add(this._nbxNumberOfLevels, 1, 2);
            this._tlp.Controls.Add(this._tbxTraitName, 1, 1);
            this._tlp.Controls.Add(this._tbxLevelPrefix, 1, 3);
            this._tlp.Controls.Add(this._lblAccumulatorName, 0, 6);
            this._tlp.Controls.Add(this._lblHexSimEvent, 0, 8);
            this._tlp.Controls.Add(this._lblHexSimEventName, 0, 9);
            this._tlp.Controls.Add(this._tbxHexSimEventName, 1, 9);
            this._tlp.Controls.Add(this._btnOK, 0, 11);
            this._tlp.Dock = DockStyle.Fill;
            this._tlp.Location = new Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 12;
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._tlp.Size = new Size(412, 274);
            this._tlp.TabIndex = 0;
            // 
            // _tbxAccumulatorName
            // 
            this._tbxAccumulatorName.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this._tlp.SetColumnSpan(this._tbxAccumulatorName, 2);
            this._tbxAccumulatorName.Location = new Point(156, 135);
            this._tbxAccumulatorName.Name = "_tbxAccumulatorName";
            this._tbxAccumulatorName.Size = new Size(253, 20);
            this._tbxAccumulatorName.TabIndex = 3;
            this._tbxAccumulatorName.MouseLeave += new EventHandler(validation_MouseLeave);
            this._tbxAccumulatorName.Validated += new EventHandler(this._tbxAccumulatorName_Validated);
            this._tbxAccumulatorName.MouseEnter += new EventHandler(validation_MouseEnter);
            // 
            // _lblTrait
            // 
            this._lblTrait.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this._lblTrait.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblTrait, 3);
            this._lblTrait.Location = new Point(0, 0);
            this._lblTrait.Margin = new Padding(0);
            this._lblTrait.Name = "_lblTrait";
            this._lblTrait.Padding = new Padding(0, 4, 0, 4);
            this._lblTrait.Size = new Size(412, 21);
            this._lblTrait.TabIndex = 0;
            this._lblTrait.Text = "Resource Trait Parameters";
            this._lblTrait.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _lblAccumulator
            // 
            this._lblAccumulator.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this._lblAccumulator.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblAccumulator, 3);
            this._lblAccumulator.Location = new Point(0, 111);
            this._lblAccumulator.Margin = new Padding(0);
            this._lblAccumulator.Name = "_lblAccumulator";
            this._lblAccumulator.Padding = new Padding(0, 4, 0, 4);
            this._lblAccumulator.Size = new Size(412, 21);
            this._lblAccumulator.TabIndex = 1;
            this._lblAccumulator.Text = "Resource Accumulator Parameters";
            this._lblAccumulator.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Left;
            this._btnOK.Location = new Point(3, 248);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Right;
            this._btnCancel.Location = new Point(334, 248);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new EventHandler(this._btnCancel_Click);
            // 
            // _lblTraitName
            // 
            this._lblTraitName.Anchor = AnchorStyles.Left;
            this._lblTraitName.AutoSize = true;
            this._lblTraitName.Location = new Point(3, 27);
            this._lblTraitName.Name = "_lblTraitName";
            this._lblTraitName.Size = new Size(108, 13);
            this._lblTraitName.TabIndex = 10;
            this._lblTraitName.Text = "Resource Trait Name";
            this._lblTraitName.TextAlign = ContentAlignment.MiddleLeft;
            this._lblTraitName.MouseLeave += new EventHandler(validation_MouseLeave);
            this._lblTraitName.MouseEnter += new EventHandler(validation_MouseEnter);
            // 
            // _lblNumberOfLevels
            // 
            this._lblNumberOfLevels.Anchor = AnchorStyles.Left;
            this._lblNumberOfLevels.AutoSize = true;
            this._lblNumberOfLevels.Location = new Point(3, 53);
            this._lblNumberOfLevels.Name = "_lblNumberOfLevels";
            this._lblNumberOfLevels.Size = new Size(147, 13);
            this._lblNumberOfLevels.TabIndex = 11;
            this._lblNumberOfLevels.Text = "Number of  Acquisition Levels";
            this._lblNumberOfLevels.TextAlign = ContentAlignment.MiddleLeft;
            this._lblNumberOfLevels.MouseLeave += new EventHandler(validation_MouseLeave);
            this._lblNumberOfLevels.MouseEnter += new EventHandler(validation_MouseEnter);
            // 
            // _lblTraitLevelPrefix
            // 
            this._lblTraitLevelPrefix.Anchor = AnchorStyles.Left;
            this._lblTraitLevelPrefix.AutoSize = true;
            this._lblTraitLevelPrefix.Location = new Point(3, 79);
            this._lblTraitLevelPrefix.Name = "_lblTraitLevelPrefix";
            this._lblTraitLevelPrefix.Size = new Size(115, 13);
            this._lblTraitLevelPrefix.TabIndex = 12;
            this._lblTraitLevelPrefix.Text = "Level Label Prefix Text";
            this._lblTraitLevelPrefix.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _tbxTraitName
            // 
            this._tbxTraitName.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this._tlp.SetColumnSpan(this._tbxTraitName, 2);
            this._tbxTraitName.Location = new Point(156, 24);
            this._tbxTraitName.Name = "_tbxTraitName";
            this._tbxTraitName.Size = new Size(253, 20);
            this._tbxTraitName.TabIndex = 0;
            this._tbxTraitName.MouseLeave += new EventHandler(validation_MouseLeave);
            this._tbxTraitName.Validated += new EventHandler(this._tbxTraitName_Validated);
            this._tbxTraitName.MouseEnter += new EventHandler(validation_MouseEnter);
            // 
            // _tbxLevelPrefix
            // 
            this._tbxLevelPrefix.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this._tbxLevelPrefix.Location = new Point(156, 76);
            this._tbxLevelPrefix.Name = "_tbxLevelPrefix";
            this._tbxLevelPrefix.Size = new Size(172, 20);
            this._tbxLevelPrefix.TabIndex = 2;
            this._tbxLevelPrefix.Validated += new EventHandler(this._tbxLevelPrefix_Validated);
            // 
            // _lblAccumulatorName
            // 
            this._lblAccumulatorName.Anchor = AnchorStyles.Left;
            this._lblAccumulatorName.AutoSize = true;
            this._lblAccumulatorName.Location = new Point(3, 138);
            this._lblAccumulatorName.Name = "_lblAccumulatorName";
            this._lblAccumulatorName.Size = new Size(146, 13);
            this._lblAccumulatorName.TabIndex = 16;
            this._lblAccumulatorName.Text = "Resource Accumulator Name";
            this._lblAccumulatorName.TextAlign = ContentAlignment.MiddleLeft;
            this._lblAccumulatorName.MouseLeave += new EventHandler(validation_MouseLeave);
            this._lblAccumulatorName.MouseEnter += new EventHandler(validation_MouseEnter);
            // 
            // _lblHexSimEvent
            // 
            this._lblHexSimEvent.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this._lblHexSimEvent.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblHexSimEvent, 3);
            this._lblHexSimEvent.Location = new Point(0, 170);
            this._lblHexSimEvent.Margin = new Padding(0);
            this._lblHexSimEvent.Name = "_lblHexSimEvent";
            this._lblHexSimEvent.Padding = new Padding(0, 4, 0, 4);
            this._lblHexSimEvent.Size = new Size(412, 21);
            this._lblHexSimEvent.TabIndex = 2;
            this._lblHexSimEvent.Text = "Associated Accumulate Event";
            this._lblHexSimEvent.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _lblHexSimEventName
            // 
            this._lblHexSimEventName.Anchor = AnchorStyles.Left;
            this._lblHexSimEventName.AutoSize = true;
            this._lblHexSimEventName.Location = new Point(3, 197);
            this._lblHexSimEventName.Name = "_lblHexSimEventName";
            this._lblHexSimEventName.Size = new Size(125, 13);
            this._lblHexSimEventName.TabIndex = 18;
            this._lblHexSimEventName.Text = "Accumulate Event Name";
            this._lblHexSimEventName.TextAlign = ContentAlignment.MiddleLeft;
            this._lblHexSimEventName.MouseLeave += new EventHandler(validation_MouseLeave);
            this._lblHexSimEventName.MouseEnter += new EventHandler(validation_MouseEnter);
            // 
            // _tbxHexSimEventName
            // 
            this._tbxHexSimEventName.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
            this._tlp.SetColumnSpan(this._tbxHexSimEventName, 2);
            this._tbxHexSimEventName.Location = new Point(156, 194);
            this._tbxHexSimEventName.Name = "_tbxHexSimEventName";
            this._tbxHexSimEventName.Size = new Size(253, 20);
            this._tbxHexSimEventName.TabIndex = 4;
            this._tbxHexSimEventName.MouseLeave += new EventHandler(validation_MouseLeave);
            this._tbxHexSimEventName.Validated += new EventHandler(this._tbxHexSimEventName_Validated);
            this._tbxHexSimEventName.MouseEnter += new EventHandler(validation_MouseEnter);
            // 
            // _lblFatalError
            // 
            this._lblFatalError.Dock = DockStyle.Fill;
            this._lblFatalError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lblFatalError.ForeColor = Color.Red;
            this._lblFatalError.Location = new Point(0, 0);
            this._lblFatalError.Name = "_lblFatalError";
            this._lblFatalError.Size = new Size(412, 274);
            this._lblFatalError.TabIndex = 1;
            this._lblFatalError.Text = "Cannot Create Acquired Resource Trait !";
            this._lblFatalError.TextAlign = ContentAlignment.MiddleCenter;
            this._lblFatalError.Visible = false;
            // 
            // _nbxNumberOfLevels
            // 
            this._nbxNumberOfLevels.Anchor = AnchorStyles.Left;
            this._tlp.SetColumnSpan(this._nbxNumberOfLevels, 2);
            this._nbxNumberOfLevels.Location = new Point(156, 50);
            this._nbxNumberOfLevels.Name = "_nbxNumberOfLevels";
            this._nbxNumberOfLevels.Number = 0;
            this._nbxNumberOfLevels.Size = new Size(83, 20);
            this._nbxNumberOfLevels.TabIndex = 1;
            this._nbxNumberOfLevels.Text = "0";
            this._nbxNumberOfLevels.MouseLeave += new EventHandler(validation_MouseLeave);
            this._nbxNumberOfLevels.Validated += new EventHandler(this._nbxNumberOfStages_Validated);
            this._nbxNumberOfLevels.MouseEnter += new EventHandler(validation_MouseEnter);
            // 
            // AcquiredResourceTraitBuilderDialog
            // 
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(412, 274);
            this.Controls.Add(this._tlp);
            this.Controls.Add(this._lblFatalError);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AcquiredResourceTraitBuilderDialog";
            this.Text = "Acquired Resource Trait Builder";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// First checks that the population, scenario and event list exist. Only if that passes are
        /// the four field checks combined into the same result with AND.
        /// </summary>
        public HexSimDomain.MethodResult IsValidData
        {
            get
            {
                Boolean dataOk = (_pop != null) && (_pop.TheScenario != null) && (_pop.TheScenario.Events != null);
                var r = new HexSimDomain.MethodResult(dataOk, "", "Bad Population Reference." );

                if (r)
                {
                    r.AND(_pop.TraitsData.IsValidNewName(_traitName));
                    r.AND(ValidNumberOfLevels());
                    r.AND(_pop.AccumulatorData.IsValidNewName(_accumulatorName));
                    r.AND(_pop.TheScenario.Events.IsValidNewName(typeof(HexSimDomain.Accumulate), _evName));
                }

                return r;
            }
        }

        public string ResourceTraitName
        {
            get { return _traitName; }
        }

        public int NumberOfLevels
        {
            get { return _numberOfLevels; }
        }

        public string LevelPrefix
        {
            get { return _levelPrefix; }
        }

        public string AccumulatorName
        {
            get { return _accumulatorName; }
        }

        public string ResourceEventName
        {
            get { return _evName; }
        }

        #endregion

        #region Ctor

        public AcquiredResourceTraitBuilderDialog(HexSimDomain.PopParameters pop)
        {
            InitializeComponent();

            _pop = pop;
            SetInitialState();
            // Fixes the designed size as the minimum, so the form cannot be resized smaller than
            // its layout.
            this.MinimumSize = this.Size;
        }
        #endregion

        #region SetInitialState

        /// <summary>
        /// Runs from both the constructor and OnLoad, so the defaults are regenerated when the form
        /// loads. It also chooses whether the input table or the fatal-error label is shown.
        /// </summary>
        private void SetInitialState()
        {
            Boolean ready = ((_pop != null) && (_pop.TheScenario != null));

            if (ready)
            {
                // GetUniqueText derives a name from the base text for which the lambda returns
                // true; here that means a name not already used by a trait.
                HexSimDomain.TextUtils.GetUniqueText("Resource Acquisition", 2, (t) => (!_pop.TraitsData.Contains(t)),out _traitName);
                _tbxTraitName.Text = _traitName;

                _numberOfLevels =2;
                _nbxNumberOfLevels.Number = _numberOfLevels;

                _levelPrefix = "Resource Level";
                _tbxLevelPrefix.Text = _levelPrefix;

                HexSimDomain.TextUtils.GetUniqueText("Acquired Resources", 2, (t) => (!_pop.AccumulatorData.Contains(t)), out _accumulatorName);
                _tbxAccumulatorName.Text = _accumulatorName;

                var evm = _pop.TheScenario.Events;
                // A missing event list accepts any candidate here. The OK check still fails in
                // that case, because IsValidData requires Events.
                HexSimDomain.TextUtils.GetUniqueText("Evaluate Resources", 2, (t) => (evm == null) || evm.IsValidNewName(typeof(HexSimDomain.Accumulate), t), out _evName);
                _tbxHexSimEventName.Text = _evName;
            }

            // Enabled also gates the ValidateChildren calls in OnActivated and OnDeactivate. This
            // keeps the Validated handlers, which dereference _pop, from running when the table is
            // not ready.
            _tlp.Enabled = ready;
            _tlp.Visible = ready;

            _lblFatalError.Enabled = !ready;
            _lblFatalError.Visible = !ready;
        }

        private void ToggleSectionBackColors(Color color)
        {
            _lblTrait.BackColor = color;
            _lblAccumulator.BackColor = color;
            _lblHexSimEvent.BackColor = color;
        }
        #endregion

        #region ValidNumberOfLevels
        HexSimDomain.MethodResult ValidNumberOfLevels()
        {
            var r = new HexSimDomain.MethodResult(true);

            // Counts below two fail with an error; for example, 1 fails and 2 passes.
            if (_numberOfLevels < 2)
            {
                r.SetStatus(HexSimDomain.MethodResult.FailLevel.Error, "Number of Levels must be two or more.");
            }
            return r;
        }
        #endregion

        #region Event handling

        private void _tbxTraitName_Validated(object sender, EventArgs e)
        {
            _traitName = _tbxTraitName.Text.Trim();

            HexSimDomain.MethodResult r = _pop.TraitsData.IsValidNewName(_traitName);
            _vtt.SetValidation(_tbxTraitName, r);
            _vtt.SetValidation(_lblTraitName, r);
        }

        /// <summary>
        /// Accepts the box value only when it is at least two; otherwise the box is reset to the
        /// last accepted count. For example, if the last count was 3 and the user types 1, the box
        /// shows 3 again and the check passes.
        /// </summary>
        private void _nbxNumberOfStages_Validated(object sender, EventArgs e)
        {
            if (_nbxNumberOfLevels.Number >= 2)
            {
                _numberOfLevels = _nbxNumberOfLevels.Number;
            }

            _nbxNumberOfLevels.Number = _numberOfLevels;

            var r = ValidNumberOfLevels();
            _vtt.SetValidation(_nbxNumberOfLevels, r);
            _vtt.SetValidation(_lblNumberOfLevels, r);
        }

        private void _tbxLevelPrefix_Validated(object sender, EventArgs e)
        {
            _levelPrefix = _tbxLevelPrefix.Text.Trim();
        }

        private void _tbxAccumulatorName_Validated(object sender, EventArgs e)
        {
            _accumulatorName = _tbxAccumulatorName.Text.Trim();

            HexSimDomain.MethodResult r = _pop.AccumulatorData.IsValidNewName(_accumulatorName);
            _vtt.SetValidation(_tbxAccumulatorName, r);
            _vtt.SetValidation(_lblAccumulatorName, r);
        }

        private void _tbxHexSimEventName_Validated(object sender, EventArgs e)
        {
            _evName = _tbxHexSimEventName.Text.Trim();

            HexSimDomain.MethodResult r = _pop.TheScenario.Events.IsValidNewName(typeof(HexSimDomain.Accumulate), _evName);
            _vtt.SetValidation(_tbxHexSimEventName, r);
            _vtt.SetValidation(_lblHexSimEventName, r);
        }

        /// <summary>
        /// Shows the error text stored for the control, if there is any, and activates the tooltip
        /// only for that hover. Because _vtt starts inactive, nothing pops up on its own.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            string toolTipText = _vtt.GetToolTip(c);

            if (toolTipText != "")
            {
                _vtt.Active = true;
                _vtt.Show(toolTipText, c);
            }
        }

        /// <summary>
        /// Deactivates the tooltip after each hover, whether or not a message was shown.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            if (_vtt.Active)
            {
                _vtt.Hide(c);
            }
            _vtt.Active = false;
        }

        /// <summary>
        /// Only a passing combined check sets DialogResult to OK, which closes the modal dialog.
        /// Otherwise the failure text is shown and the form stays open for edits.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            HexSimDomain.MethodResult r = IsValidData;
            
            if (r)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(r.Text, "Cannot Create Available Resource Trait!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            SetInitialState();
            base.OnLoad(e);
        }

        /// <summary>
        /// Section headers take the active border colour. All editors are revalidated so each
        /// stored value and tooltip reflects the current population data.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            ToggleSectionBackColors(SystemColors.ActiveBorder);

            if (_tlp.Enabled)
                this.ValidateChildren();

            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            ToggleSectionBackColors(SystemColors.InactiveBorder);

            if (_tlp.Enabled)
                this.ValidateChildren();

            base.OnDeactivate(e);
        }
        
        #endregion

        #region Private data members

        /// <summary>
        /// Holds the validation messages for each control. The fields below are the values last
        /// taken from the editors and returned by the public properties.
        /// </summary>
        ValidationToolTip _vtt;
        string _traitName;
        int _numberOfLevels;
        string _levelPrefix;
        string _accumulatorName;
        string _evName;

        HexSimDomain.PopParameters _pop;

        #endregion
    }
}
