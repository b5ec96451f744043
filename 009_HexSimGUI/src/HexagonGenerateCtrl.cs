/*
 * A WinForms user control that gathers the settings for building a hex map: empty or scored build,
 * target series name and step, scoring method and sampling frequency. SetDataSource stores the
 * workspace manager and raster that every property and check reads, then UpdateState rebuilds the
 * series lists, the required minimum and the enabled state. Validation is reported in two ways.
 * The public Valid* methods return MethodResult values for a caller, while _vtt holds an error
 * tooltip for the sampling frequency box that appears on hover. The Save button only raises
 * SubmitButtonClicked and runs no checks of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public partial class HexagonGenerateCtrl : UserControl
    {
        public delegate void SubmitButtonClickedHandler(object sender, EventArgs e);
        public event SubmitButtonClickedHandler SubmitButtonClicked;
        /// <summary>
        /// Raises SubmitButtonClicked with this control as sender; nothing happens when no handler
        /// is attached.
        /// </summary>
        protected virtual void OnSubmitButtonClicked(EventArgs e)
        {
            if (SubmitButtonClicked != null)
                SubmitButtonClicked(this, e);
        }

        #region Members
        /// <summary>
        /// Both stay null until SetDataSource is called, and every property below treats null as
        /// "not available".
        /// </summary>
        private WorkspaceManager _wMgr;
        private RasterData _raster;

        /// <summary>
        /// Starts at 100 to match the designer's box value. It changes only when the box is
        /// validated, not on each keystroke.
        /// </summary>
        private uint _samplingFrequency;
        #endregion

        #region Properties
        public bool HasValidWorkspace
        { get { return _wMgr != null && _wMgr.CurrentWorkspaceIsValid; } }
        public bool CanAllowEmptyBuilds
        { get { bool retVal = HasValidWorkspace; return retVal; } }
        /// <summary>
        /// A scored build needs a raster to sample as well as a valid workspace.
        /// </summary>
        public bool CanAllowScoredBuilds
        { get { bool retVal = HasValidWorkspace && _raster != null; return retVal; } }

        public bool IsEmptyBuild
        { get { return _rbnEmpty.Checked; } }

        public string SeriesName
        {
            get
            { return _cbxSeriesName.Text; }
        }
        public uint SeriesStep
        {
            get
            {
                // uint.MaxValue serves as the "not a number" sentinel, so ValidSeriesStep also
                // rejects a typed 4294967295.
                uint retVal = uint.MaxValue;
                uint test;
                if (uint.TryParse(_cbxSeriesStep.Text, out test))
                { retVal = test; }
                return retVal;
            }
        }

        public HexMapSource.Method ScoreMethod
        { get { return (HexMapSource.Method)_cbxScoreMethod.SelectedValue; } }

        public uint SamplingFrequency
        { get { return _samplingFrequency; } }
        public uint RequiredMinimumSamplingFrequency
        {
            get
            {
                uint retVal = 0;
                if (_wMgr != null &&
                    _raster != null &&
                    _raster.PixelSize != 0)
                {
                    // Twice the hexagon width in pixels, rounded up. For example, HexWidth 30 over
                    // PixelSize 4 gives 7.5, which rounds to 8, so the minimum is 16. It stays 0
                    // without a raster or with a zero pixel size.
                    retVal = (uint)Math.Ceiling(PixelsPerHexagon) * 2;
                }
                return retVal;
            }
        }
        public double PixelsPerHexagon
        {
            get
            {
                double retVal = 0.0;
                if (_wMgr != null &&
                    _raster != null &&
                    _raster.PixelSize != 0)
                { retVal = _wMgr.Grid.HexWidth / _raster.PixelSize; }
                return retVal;
            }
        }
        #endregion

        #region Constructors
        public HexagonGenerateCtrl()
            : base()
        {
            InitializeComponent();

            // Builds start as empty, so the score method and sampling panels begin disabled.
            _rbnEmpty.Checked = true;

            _cbxScoreMethod.DataSource = EnumUtils.ToList(typeof(HexMapSource.Method));
            _cbxScoreMethod.DisplayMember = @"Value";
            _cbxScoreMethod.ValueMember = @"Key";
            // DataSource is bound first so that the Key member exists when the value is selected;
            // mean is the default method.
            _cbxScoreMethod.SelectedValue = HexMapSource.Method.mean;

            _samplingFrequency = 100;
        }
        #endregion

        #region Methods

        #region Public Methods
        public void SetDataSource(WorkspaceManager wMgr, RasterData raster)
        {
            _wMgr = wMgr;
            _raster = raster;

            // The name is cleared before UpdateState so that it does not carry a series name over
            // from the previous workspace.
            _cbxSeriesName.Text = @"";

            UpdateState();
        }

        public void UpdateState()
        {
            // The typed name is captured before the items are cleared so it can be put back once
            // the list is rebuilt.
            string savedSelectedSeriesName = SeriesName;

            _cbxSeriesName.Items.Clear();
            _cbxSeriesStep.Items.Clear();
            if (_wMgr != null)
            {
                _cbxSeriesName.Items.AddRange(_wMgr.HMMgr.SeriesNames);
                _cbxSeriesName.Text = savedSelectedSeriesName;
            }
            else
            {
                _cbxSeriesName.Text = @"";
            }

            // Steps depend on the restored name and the required minimum depends on the new
            // raster, so both are refreshed before the enabled state.
            UpdateSeriesStepsState();
            UpdateSamplesPerPixelState();

            UpdateGlobalEnabledState();
        }
        public void UpdateSamplesPerPixelState()
        {
            // The read-only box shows the value that ValidSamplingFrequency checks against, and
            // the tooltip is refreshed for it.
            _nbxRequiredMinimum.Number = (int)RequiredMinimumSamplingFrequency;
            _vtt.SetValidation(_nbxSamplingFrequency, ValidSamplingFrequency());
        }

        public void OptimizeClientHeight()
        {
            int optimalControlHeight = GetRequiredClientHeight();

            Size currentClientSize = ClientSize;

            // Assigns only on a real change, which avoids a resize when the height is already
            // right.
            if (currentClientSize.Height != optimalControlHeight)
                ClientSize = new Size(ClientSize.Width, optimalControlHeight);
        }

        public void RemoveModeOption()
        {
            // Each call starts again from the full enum list. After RemoveModeOption and then
            // RemoveNonZeroBiasedModeOption, only nonzerobiasedmode is missing.
            List<KeyValuePair<Enum, string>> options = new List<KeyValuePair<Enum, string>>(EnumUtils.ToList(typeof(HexMapSource.Method)));
            // The pair has to match both the enum key and its description text, because
            // KeyValuePair equality compares both parts.
            int unionIndex = options.IndexOf(
                new KeyValuePair<Enum, string>(
                    HexMapSource.Method.mode,
                    AttributeUtils.GetDescription(HexMapSource.Method.mode)));
            if (unionIndex != -1)
            { options.RemoveAt(unionIndex); }

            // DataSource is set before the members, and mean is selected again after every
            // rebind.
            _cbxScoreMethod.DataSource = options; 
            _cbxScoreMethod.DisplayMember = @"Value";
            _cbxScoreMethod.ValueMember = @"Key";
            _cbxScoreMethod.SelectedValue = HexMapSource.Method.mean;
        }
        /// <summary>
        /// Works the same way as RemoveModeOption, but drops nonzerobiasedmode instead.
        /// </summary>
        public void RemoveNonZeroBiasedModeOption()
        {
            List<KeyValuePair<Enum, string>> options = new List<KeyValuePair<Enum, string>>(EnumUtils.ToList(typeof(HexMapSource.Method)));
            int unionIndex = options.IndexOf(
                new KeyValuePair<Enum, string>(
                    HexMapSource.Method.nonzerobiasedmode,
                    AttributeUtils.GetDescription(HexMapSource.Method.nonzerobiasedmode)));
            if (unionIndex != -1)
            { options.RemoveAt(unionIndex); }

            _cbxScoreMethod.DataSource = options; 
            _cbxScoreMethod.DisplayMember = @"Value";
            _cbxScoreMethod.ValueMember = @"Key";
            _cbxScoreMethod.SelectedValue = HexMapSource.Method.mean;
        }
        public void ResetMethodOptions()
        {
            List<KeyValuePair<Enum, string>> options = new List<KeyValuePair<Enum, string>>(EnumUtils.ToList(typeof(HexMapSource.Method)));

            _cbxScoreMethod.DataSource = options;
            _cbxScoreMethod.DisplayMember = @"Value";
            _cbxScoreMethod.ValueMember = @"Key";
            _cbxScoreMethod.SelectedValue = HexMapSource.Method.mean;
        }

        public MethodResult ValidSeriesName()
        {
            MethodResult retVal = new MethodResult(true);

            if (string.IsNullOrEmpty(SeriesName))
            { retVal.SetStatus(MethodResult.FailLevel.Error, @"Series Name cannot be left unspecified."); }
            else if (SeriesName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            { retVal.SetStatus(MethodResult.FailLevel.Error, @"Series Name contains one or more invalid characters."); }

            return retVal;
        }
        public MethodResult ValidSeriesStep()
        {
            MethodResult retVal = new MethodResult(true);

            if (_cbxSeriesStep.Text == @"")
            { retVal.SetStatus(MethodResult.FailLevel.Error, @"Series Step cannot be left unspecified."); }
            else if (SeriesStep == uint.MaxValue)
            { retVal.SetStatus(MethodResult.FailLevel.Error, @"Series Step is invalid."); }
            else if (HasValidWorkspace &&
                     _wMgr.HMMgr.Contains(SeriesName) &&
                     _wMgr.HMMgr[SeriesName].TimeSteps.Contains(SeriesStep))
            { retVal.SetStatus(MethodResult.FailLevel.Error, string.Format(@"Series ""{0}"" already contains Step {1}.", SeriesName, SeriesStep)); }

            return retVal;
        }
        public MethodResult ValidSamplingFrequency()
        {
            MethodResult retVal = new MethodResult(true);
            // Empty builds do no sampling, so they always pass. Without a raster the minimum is 0,
            // so any frequency passes as well.
            if (!IsEmptyBuild)
            {
                const string sampFreqValMsgErrFormat = "The current hexagon width is {0:F4} pixels.\nThe Sampling Frequency must {1}\n(The Required Minimum displays this minimum sampling frequency.)";
                string sampFreqValMsg = @"";
                // At one pixel or less per hexagon the minimum is 2. For example, 0.5 rounds up to
                // 1, which doubles to 2, so the message states that floor rather than "twice the
                // width".
                if (PixelsPerHexagon <= 1)
                { sampFreqValMsg = string.Format(sampFreqValMsgErrFormat, PixelsPerHexagon, @"never be less than 2."); }
                else
                { sampFreqValMsg = string.Format(sampFreqValMsgErrFormat, PixelsPerHexagon, @"be at least twice the hexagon width, in pixels."); }

                if (SamplingFrequency < RequiredMinimumSamplingFrequency)
                { retVal.SetStatus(MethodResult.FailLevel.Error, sampFreqValMsg); }
            }

            return retVal;
        }

        public MethodResult ValidForGenerate()
        {
            // Starts from the name result and ANDs in the other two, so all three checks run every
            // time.
            MethodResult retVal = ValidSeriesName();
            retVal.AND(ValidSeriesStep());
            retVal.AND(ValidSamplingFrequency());

            return retVal;
        }
        #endregion       

        #region Private Helpers
        private void UpdateGlobalEnabledState()
        {
            // Without a valid workspace the whole panel is disabled, Save button included.
            _flp.Enabled = HasValidWorkspace;

            _rbnEmpty.Enabled = CanAllowEmptyBuilds;
            _rbnScored.Enabled = CanAllowScoredBuilds;

            UpdateGenerateTypeDependentCtrls();
        }
        private void UpdateGenerateTypeDependentCtrls()
        {
            // Both panels need Scored checked and a raster present; checking only the radio would
            // leave them enabled after the raster is removed.
            _tlpScoreMethod.Enabled = _rbnScored.Checked && CanAllowScoredBuilds;
            _tlpSamplingFrequency.Enabled = _rbnScored.Checked && CanAllowScoredBuilds;

            _vtt.SetValidation(_nbxSamplingFrequency, ValidSamplingFrequency());
        }
        private void UpdateSeriesStepsState()
        {
            // Without a workspace the step list stays as UpdateState cleared it.
            if (!HasValidWorkspace) { return; }

            _cbxSeriesStep.BeginUpdate();
            _cbxSeriesStep.Items.Clear();
            List<object> availableToAdd = new List<object>();
            if (_wMgr.HMMgr.Contains(SeriesName))
            {
                IList<uint> steps = _wMgr.HMMgr[SeriesName].TimeSteps;
                if (steps.Count > 0)
                {
                    // The last entry is taken as the highest step. For steps [1,2,5] this gives 6,
                    // the loop adds the gaps 3 and 4, and the list becomes [3,4,6] with 3
                    // preselected.
                    uint testStep = steps[steps.Count - 1] + 1;
                    for (uint step = 1; step < testStep; step++)
                    {
                        if (!steps.Contains(step))
                        { availableToAdd.Add(step); }
                    }
                    availableToAdd.Add(testStep);
                }
            }
            // A new series, or one with no steps, offers a free-text box that starts at step 1.
            if (availableToAdd.Count < 1)
            {
                _cbxSeriesStep.Text = @"1";
                _cbxSeriesStep.DropDownStyle = ComboBoxStyle.Simple;
            }
            else
            {
                _cbxSeriesStep.Items.AddRange(availableToAdd.ToArray());
                _cbxSeriesStep.Text = _cbxSeriesStep.Items[0].ToString();
                _cbxSeriesStep.DropDownStyle = ComboBoxStyle.DropDown;
                _cbxSeriesStep.Enabled = true;
            }

            _cbxSeriesStep.EndUpdate();
        }

        /// <summary>
        /// Simulates the flow panel's wrapping. Control widths are added up, and a new row starts
        /// whenever the running total passes the panel width. The row count times the tallest
        /// control, plus the panel's vertical margin, gives the height.
        /// </summary>
        private int GetRequiredClientHeight()
        {
            int maxControlHeight = int.MinValue,
                numRows = 1,
                accumulatedControlWidth = 0,
                coHeight, coWidth;
            foreach (Control ctrl in _flp.Controls)
            {
                coWidth = ctrl.Width + ctrl.Margin.Vertical;
                coHeight = ctrl.Height + ctrl.Margin.Vertical;

                accumulatedControlWidth += coWidth;
                if (maxControlHeight < ctrl.Height)
                { maxControlHeight = coHeight; }
                if (accumulatedControlWidth > _flp.ClientRectangle.Width)
                {
                    ++numRows;
                    accumulatedControlWidth = coWidth;
                }
            }
            int retVal = maxControlHeight * numRows;

            return retVal + _flp.Margin.Vertical;
        }

        #endregion

        #endregion

        #region Events
        private void _btnSubmit_Click(object sender, EventArgs e)
        {
            OnSubmitButtonClicked(new EventArgs());
        }
        private void _rbnScored_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// This handler also covers the Scored case, because checking either radio button unchecks
        /// the other and raises this event.
        /// </summary>
        private void _rbnEmpty_CheckedChanged(object sender, EventArgs e)
        {
            UpdateGenerateTypeDependentCtrls();
        }
        /// <summary>
        /// Both typing and picking a name rebuild the step list, since the free steps depend on
        /// which series is named.
        /// </summary>
        private void _cbxSeriesName_TextChanged(object sender, EventArgs e)
        {
            UpdateSeriesStepsState();
        }
        private void _cbxSeriesName_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSeriesStepsState();
        }
        private void _cbxSeriesName_Validated(object sender, EventArgs e)
        {
        }
        private void _cbxSeriesStep_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void _cbxSeriesStep_Validating(object sender, CancelEventArgs e)
        {
            uint test;
            e.Cancel = !uint.TryParse(_cbxSeriesStep.Text, out test);
        }
        private void _cbxSeriesStep_Validated(object sender, EventArgs e)
        {
        }
        private void _nbxSamplingFrequency_Validated(object sender, EventArgs e)
        {
            // The box value is copied into the field that SamplingFrequency returns; validation
            // then runs on the new value.
            if ((int)_samplingFrequency != _nbxSamplingFrequency.Number)
            { _samplingFrequency = (uint)_nbxSamplingFrequency.Number; }

            _vtt.SetValidation(_nbxSamplingFrequency, ValidSamplingFrequency());
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;

            // The tooltip is activated only when it holds text for the hovered control. _vtt
            // starts inactive, so nothing shows for valid input.
            string message = _vtt.GetToolTip(ctrl);
            if (message != @"")
            {
                _vtt.Active = true;
                _vtt.Show(message, ctrl);
            }
        }
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            // Hides the tooltip and deactivates it so that it does not pop up by itself on other
            // controls.
            if (_vtt.Active)
            { _vtt.Hide(ctrl); }
            _vtt.Active = false;
        }

        #endregion
    }
}
