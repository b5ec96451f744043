/*
 * Edits the smoothing ("moving window") settings of an IMovingWindowData source through a WinForms
 * user control. SetDataSource stores the source, fills the method drop-down and calls UpdateState,
 * which copies the source's values into the widgets and refreshes their validation tooltips. Edits
 * flow back to the source: the checkboxes and drop-down write on change, and the number boxes
 * write on Validated and then ask the source whether the new value is valid. The setting widgets
 * are enabled only while the source's UseMovingWindow flag is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;
using static HexSimDomain.HexMap;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public class MovingWindowCtrl : UserControl
    {
        /// <summary>
        /// The shared source that every handler reads and writes; null means no source is attached.
        /// </summary>
        public IMovingWindowData _curSrc;

        private IContainer components;
        private TableLayoutPanel _tlp;
        private CheckBox _ckbUseMovingWindow;
        private Label _lblThreshold;
        private Label _lblMethod;
        private Label _lblRadius;
        private NumDoubleBox _nbxThreshold;
        private DropDownEnumSelectorCtrl _cbxMethod;
        private NumIntBox _nbxRadius;
        private ValidationToolTip _vtt;
        private Label _lblIterations;
        private NumIntBox _nbxIterations;
        private CheckBox _ckbPreserveSum;

        public MovingWindowCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The number-box Validated handlers use _curSrc without a null check, so a source should
        /// be set before those boxes are edited.
        /// </summary>
        public void SetDataSource(IMovingWindowData curSrc)
        {
            _curSrc = curSrc;
            // The enum items must be loaded before UpdateState selects one of them.
            _cbxMethod.InitSelectionItems(typeof(MovingWindowMethod));
            UpdateState();
        }

        public void UpdateState()
        {
            var haveSrc = _curSrc != null;
            // With no source the widgets show defaults: unchecked boxes, Mean, 1 iteration,
            // threshold 0, radius 1.
            _ckbUseMovingWindow.Checked = haveSrc ? _curSrc.UseMovingWindow : false;
            _ckbPreserveSum.Checked = haveSrc ? _curSrc.MovingWindowPreserveSum : false;
            var curMethod = haveSrc ? _curSrc.SelectedMovingWindowMode : MovingWindowMethod.Mean;
            _cbxMethod.SetSelection(curMethod);
            _nbxIterations.Number = haveSrc ? _curSrc.MovingWindowIterations : 1;
            // Validation is refreshed only when a source exists, so with no source the tooltips
            // keep their previous messages.
            if (haveSrc) _vtt.SetValidation(_nbxIterations, _curSrc.ValidMovingWindowIterations());
            _nbxThreshold.Number = haveSrc ? _curSrc.MovingWindowThreshold : 0;
            if (haveSrc) _vtt.SetValidation(_nbxThreshold, _curSrc.ValidMovingWindowThreshold());
            _nbxRadius.Number = haveSrc ? _curSrc.MovingWindowRadius : 1;
            if (haveSrc) _vtt.SetValidation(_nbxRadius, _curSrc.ValidMovingWindowRadius());
            // This runs last so that the enabled state reflects the values just loaded.
            ToggleDataEnabledState();
        }

        public void ToggleDataEnabledState()
        {
            // Everything except the "Smooth Values" box itself stays disabled when there is no
            // source or the flag is off.
            var useWindow = _curSrc != null && _curSrc.UseMovingWindow;
            _ckbPreserveSum.Enabled = useWindow;
            _cbxMethod.Enabled = useWindow;
            _nbxIterations.Enabled = useWindow;
            _nbxThreshold.Enabled = useWindow;
            _nbxRadius.Enabled = useWindow;
        }

        private void _ckbUseMovingWindow_CheckedChanged(object sender, EventArgs e)
        {
            // The enabled state is toggled even without a source, which leaves the settings
            // disabled.
            if (_curSrc != null) _curSrc.UseMovingWindow = _ckbUseMovingWindow.Checked;
            ToggleDataEnabledState();
        }

        private void _ckbPreserveSum_CheckedChanged(object sender, EventArgs e)
        {
            if (_curSrc == null) return;
            _curSrc.MovingWindowPreserveSum = _ckbPreserveSum.Checked;
            _vtt.SetValidation(_ckbPreserveSum, _curSrc.ValidMovingWindowPreserveSum());
        }

        private void _cbxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_curSrc == null) return;
            var val = _cbxMethod.GetSelectionValue();
            // A null selection falls back to Mean, matching the default UpdateState shows.
            _curSrc.SelectedMovingWindowMode = val == null ? MovingWindowMethod.Mean : (MovingWindowMethod) val;
        }

        /// <summary>
        /// Validated fires after focus leaves the box. The value is written first so the validity
        /// check sees it.
        /// </summary>
        private void _nbxIterations_Validated(object sender, EventArgs e)
        {
            _curSrc.MovingWindowIterations = _nbxIterations.Number;
            _vtt.SetValidation(_nbxIterations, _curSrc.ValidMovingWindowIterations());
        }

        private void _nbxThreshold_Validated(object sender, EventArgs e)
        {
            _curSrc.MovingWindowThreshold = _nbxThreshold.Number;
            _vtt.SetValidation(_nbxThreshold, _curSrc.ValidMovingWindowThreshold());
        }

        private void _nbxRadius_Validated(object sender, EventArgs e)
        {
            _curSrc.MovingWindowRadius = _nbxRadius.Number;
            _vtt.SetValidation(_nbxRadius, _curSrc.ValidMovingWindowRadius());
        }

        /// <summary>
        /// The tooltip is shown only when the hovered control has a validation message stored for
        /// it.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string msg = _vtt.GetToolTip(ctrl);
            if (msg != "")
            {
                _vtt.Active = true;
                _vtt.Show(msg, ctrl);
            }
        }

        /// <summary>
        /// Deactivating the tooltip on leave keeps it from appearing except during a hover.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (_vtt.Active)
            {
                _vtt.Hide(ctrl);
            }
            _vtt.Active = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a grid with 5 columns and 3 rows, where column 2 is a 16-pixel spacer. The
        /// tooltip is created inside components, so Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _tlp = new TableLayoutPanel();
            _ckbPreserveSum = new CheckBox();
            _lblIterations = new Label();
            _ckbUseMovingWindow = new CheckBox();
            _lblMethod = new Label();
            _cbxMethod = new DropDownEnumSelectorCtrl();
            _lblRadius = new Label();
            _nbxRadius = new NumIntBox();
            _nbxThreshold = new NumDoubleBox();
            _lblThreshold = new Label();
            _nbxIterations = new NumIntBox();
            _vtt = new ValidationToolTip(components);
            _tlp.SuspendLayout();
            SuspendLayout();
            //
            // _tlp
            //
            _tlp.ColumnCount = 5;
            _tlp.ColumnStyles.Add(new ColumnStyle());
            _tlp.ColumnStyles.Add(new ColumnStyle());
            _tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
            _tlp.ColumnStyles.Add(new ColumnStyle());
            _tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _tlp.Controls.Add(_ckbPreserveSum, 3, 0);
            _tlp.Controls.Add(_lblIterations, 0, 2);
            _tlp.Controls.Add(_ckbUseMovingWindow, 0, 0);
            _tlp.Controls.Add(_lblMethod, 0, 1);
            _tlp.Controls.Add(_cbxMethod, 1, 1);
            _tlp.Controls.Add(_lblRadius, 3, 1);
            _tlp.Controls.Add(_nbxRadius, 4, 1);
            _tlp.Controls.Add(_nbxThreshold, 4, 2);
            _tlp.Controls.Add(_lblThreshold, 3, 2);
            _tlp.Controls.Add(_nbxIterations, 1, 2);
            _tlp.Dock = DockStyle.Fill;
            _tlp.Location = new Point(0, 0);
            _tlp.Margin = new Padding(0);
            _tlp.Name = "_tlp";
            _tlp.RowCount = 3;
            _tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            _tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            _tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            _tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            _tlp.Size = new Size(515, 108);
            _tlp.TabIndex = 0;
            //
            // _ckbPreserveSum
            //
            _ckbPreserveSum.Anchor = AnchorStyles.Left;
            _ckbPreserveSum.AutoSize = true;
            _tlp.SetColumnSpan(_ckbPreserveSum, 2);
            _ckbPreserveSum.Location = new Point(234, 7);
            _ckbPreserveSum.Margin = new Padding(4, 4, 4, 4);
            _ckbPreserveSum.Name = "_ckbPreserveSum";
            _ckbPreserveSum.Size = new Size(119, 21);
            _ckbPreserveSum.TabIndex = 6;
            _ckbPreserveSum.Text = "Preserve Sum";
            _ckbPreserveSum.UseVisualStyleBackColor = true;
            _ckbPreserveSum.CheckedChanged += new EventHandler(_ckbPreserveSum_CheckedChanged);
            _ckbPreserveSum.MouseEnter += new EventHandler(validation_MouseEnter);
            _ckbPreserveSum.MouseLeave += new EventHandler(validation_MouseLeave);
            //
            // _lblIterations
            //
            _lblIterations.Anchor = AnchorStyles.Left;
            _lblIterations.AutoSize = true;
            _lblIterations.Location = new Point(4, 81);
            _lblIterations.Margin = new Padding(4, 0, 4, 0);
            _lblIterations.Name = "_lblIterations";
            _lblIterations.Size = new Size(66, 17);
            _lblIterations.TabIndex = 4;
            _lblIterations.Text = "Iterations";
            _lblIterations.TextAlign = ContentAlignment.MiddleLeft;
            //
            // _ckbUseMovingWindow
            //
            _ckbUseMovingWindow.Anchor = AnchorStyles.Left;
            _ckbUseMovingWindow.AutoSize = true;
            _tlp.SetColumnSpan(_ckbUseMovingWindow, 2);
            _ckbUseMovingWindow.Location = new Point(4, 7);
            _ckbUseMovingWindow.Margin = new Padding(4, 4, 4, 4);
            _ckbUseMovingWindow.Name = "_ckbUseMovingWindow";
            _ckbUseMovingWindow.Size = new Size(125, 21);
            _ckbUseMovingWindow.TabIndex = 0;
            _ckbUseMovingWindow.Text = "Smooth Values";
            _ckbUseMovingWindow.UseVisualStyleBackColor = true;
            _ckbUseMovingWindow.CheckedChanged += new EventHandler(_ckbUseMovingWindow_CheckedChanged);
            //
            // _lblMethod
            //
            _lblMethod.Anchor = AnchorStyles.Left;
            _lblMethod.AutoSize = true;
            _lblMethod.Location = new Point(4, 45);
            _lblMethod.Margin = new Padding(4, 0, 4, 0);
            _lblMethod.Name = "_lblMethod";
            _lblMethod.Size = new Size(55, 17);
            _lblMethod.TabIndex = 3;
            _lblMethod.Text = "Method";
            _lblMethod.TextAlign = ContentAlignment.MiddleLeft;
            //
            // _cbxMethod
            //
            _cbxMethod.Anchor = AnchorStyles.Left;
            _cbxMethod.DrawMode = DrawMode.OwnerDrawFixed;
            _cbxMethod.ForeColor = SystemColors.WindowText;
            _cbxMethod.FormattingEnabled = true;
            _cbxMethod.Location = new Point(78, 42);
            _cbxMethod.Margin = new Padding(4, 4, 4, 4);
            _cbxMethod.Name = "_cbxMethod";
            _cbxMethod.SelectionForeColor = SystemColors.WindowText;
            _cbxMethod.Size = new Size(132, 23);
            _cbxMethod.TabIndex = 1;
            _cbxMethod.SelectedIndexChanged += new EventHandler(_cbxMode_SelectedIndexChanged);
            //
            // _lblRadius
            //
            _lblRadius.Anchor = AnchorStyles.Left;
            _lblRadius.AutoSize = true;
            _lblRadius.Location = new Point(234, 45);
            _lblRadius.Margin = new Padding(4, 0, 4, 0);
            _lblRadius.Name = "_lblRadius";
            _lblRadius.Size = new Size(52, 17);
            _lblRadius.TabIndex = 2;
            _lblRadius.Text = "Radius";
            _lblRadius.TextAlign = ContentAlignment.MiddleLeft;
            //
            // _nbxRadius
            //
            _nbxRadius.Anchor = AnchorStyles.Left;
            _nbxRadius.Location = new Point(310, 43);
            _nbxRadius.Margin = new Padding(4, 4, 4, 4);
            _nbxRadius.Name = "_nbxRadius";
            _nbxRadius.Number = 0;
            _nbxRadius.Size = new Size(132, 22);
            _nbxRadius.TabIndex = 3;
            _nbxRadius.Text = "0.0000";
            _nbxRadius.MouseEnter += new EventHandler(validation_MouseEnter);
            _nbxRadius.MouseLeave += new EventHandler(validation_MouseLeave);
            _nbxRadius.Validated += new EventHandler(_nbxRadius_Validated);
            //
            // _nbxThreshold
            //
            _nbxThreshold.Anchor = AnchorStyles.Left;
            _nbxThreshold.AutoFormat = false;
            _nbxThreshold.Decimals = 4;
            _nbxThreshold.Location = new Point(310, 79);
            _nbxThreshold.Margin = new Padding(4, 4, 4, 4);
            _nbxThreshold.Name = "_nbxThreshold";
            _nbxThreshold.Number = 0D;
            _nbxThreshold.Size = new Size(132, 22);
            _nbxThreshold.TabIndex = 2;
            _nbxThreshold.Text = "0.0000";
            _nbxThreshold.MouseEnter += new EventHandler(validation_MouseEnter);
            _nbxThreshold.MouseLeave += new EventHandler(validation_MouseLeave);
            _nbxThreshold.Validated += new EventHandler(_nbxThreshold_Validated);
            //
            // _lblThreshold
            //
            _lblThreshold.Anchor = AnchorStyles.Left;
            _lblThreshold.AutoSize = true;
            _lblThreshold.Location = new Point(234, 81);
            _lblThreshold.Margin = new Padding(4, 0, 4, 0);
            _lblThreshold.Name = "_lblThreshold";
            _lblThreshold.Size = new Size(68, 17);
            _lblThreshold.TabIndex = 1;
            _lblThreshold.Text = "Ignore <=";
            _lblThreshold.TextAlign = ContentAlignment.MiddleLeft;
            //
            // _nbxIterations
            //
            _nbxIterations.Anchor = AnchorStyles.Left;
            _nbxIterations.Location = new Point(78, 79);
            _nbxIterations.Margin = new Padding(4, 4, 4, 4);
            _nbxIterations.Name = "_nbxIterations";
            _nbxIterations.Number = 0;
            _nbxIterations.Size = new Size(132, 22);
            _nbxIterations.TabIndex = 5;
            _nbxIterations.Text = "0";
            _nbxIterations.MouseEnter += new EventHandler(validation_MouseEnter);
            _nbxIterations.MouseLeave += new EventHandler(validation_MouseLeave);
            _nbxIterations.Validated += new EventHandler(_nbxIterations_Validated);
            //
            // _vtt
            //
            _vtt.Active = false;
            _vtt.AutomaticDelay = 200;
            _vtt.AutoPopDelay = 2000;
            _vtt.InitialDelay = 200;
            _vtt.ReshowDelay = 40;
            _vtt.ToolTipIcon = ToolTipIcon.Error;
            _vtt.ToolTipTitle = "Invalid Data";
            //
            // MovingWindowCtrl
            //
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_tlp);
            Margin = new Padding(4, 4, 4, 4);
            MinimumSize = new Size(0, 108);
            Name = "MovingWindowCtrl";
            Size = new Size(515, 108);
            _tlp.ResumeLayout(false);
            _tlp.PerformLayout();
            ResumeLayout(false);
        }
    }
}
