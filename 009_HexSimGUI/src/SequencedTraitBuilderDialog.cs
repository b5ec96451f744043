/*
 * Collects the settings for a new sequenced trait and its accumulator against one population, and
 * lets the caller read them back through the read-only properties after the dialog returns OK. The
 * constructor stores the population and calls SetInitialState, which OnLoad repeats, to fill
 * defaults and decide whether the inputs or the error label are shown. Each Validated handler
 * copies its control into a backing field, runs the matching check and attaches the result to both
 * the input and its label on _vtt, where the mouse handlers display it. IsValidData reruns every
 * check on the backing fields before OK may close the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    public partial class SequencedTraitBuilderDialog : Form
    {
        /// <summary>
        /// Smallest accepted increment; zero, negatives and anything below 0.000001 fail
        /// ValidIncrementValue.
        /// </summary>
        private const float MIN_INCREMENT_VALUE = 1e-6f;

        /// <summary>
        /// The backing fields hold the last values accepted by the Validated handlers, not the live
        /// control text, and are what the public properties and IsValidData read.
        /// </summary>
        private String _traitName;
        private String _traitValuePrefix;
        private Int32 _numberOfTraitValues;
        private Single _initialValue;
        private Single _incrementValue;
        private String _accumulatorName;
        /// <summary>
        /// Null when the parameterless constructor is used; the inputs are then hidden and
        /// disabled.
        /// </summary>
        private PopParameters _pop;
        
        public MethodResult IsValidData
        {
            get
            {
                Boolean populationOK = (_pop != null) && (_pop.TheScenario != null) && (_pop.TheScenario.Events != null);
                MethodResult ok = new MethodResult(populationOK, "", "Bad Population Reference.");
                // The five field checks all reach _pop, so they run only when the population check
                // passed; otherwise the result carries just the bad-reference message.
                if (ok == true)
                {
                    ok.AND(_pop.TraitsData.IsValidNewName(_traitName));
                    ok.AND(ValidNumberOfTraitValues());
                    ok.AND(ValidInitialValue());
                    ok.AND(ValidIncrementValue());
                    ok.AND(_pop.AccumulatorData.IsValidNewName(_accumulatorName));
                }

                return ok;
            }
        }
        
             
        public String TraitName
        {
            get { return _traitName; }
        }

        public String TraitValuePrefix
        {
            get { return _traitValuePrefix; }
        }
               
        public Int32 NumberOfTraitValues
        {
            get { return _numberOfTraitValues; }
        }

        public Single InitialValue
        {
            get { return _initialValue; }
        }
               
        public Single IncrementValue
        {
            get { return _incrementValue; }
        }
       
        public String AccumulatorName
        {
            get { return _accumulatorName; }
        }

        /// <summary>
        /// Passing null makes SetInitialState show the fatal error label instead of the inputs.
        /// </summary>
        public SequencedTraitBuilderDialog()
            : this(null)
        {
        
        }

        public SequencedTraitBuilderDialog(PopParameters pop)
        {
            InitializeComponent();

            _pop = pop;
            SetInitialState();
            // Taken after layout so the window cannot be shrunk below its designed size.
            this.MinimumSize = this.Size;
        }

        /// <summary>
        /// Resets both the backing fields and their controls, so they agree before any validation
        /// runs; the name defaults come from GetUniqueText with a predicate rejecting names already
        /// in the population, or accepting any name when there is none.
        /// </summary>
        private void SetInitialState()
        {
            Boolean populationOK = (_pop != null) && (_pop.TheScenario != null);
                       
            // Set default values for property fields

            // Trait Name
            TextUtils.GetUniqueText("Sequenced", 2, (t) => { return _pop == null || !_pop.TraitsData.Contains(t); }, out _traitName);
            _tbxTraitName.Text = _traitName;

            // NumberOfTraitValues
            _numberOfTraitValues = 2;
            _nbxNumberOfTraitValues.Number = _numberOfTraitValues;

            // _traitValuePrefix
            _traitValuePrefix = "";
            _tbxTraitValuePrefix.Text = _traitValuePrefix;

            // InitialValue
            _initialValue = 0f;
            // Seven decimals let values as small as MIN_INCREMENT_VALUE be entered and shown.
            _nbxInitialValue.Decimals = 7; // default is 4
            _nbxInitialValue.Number = _initialValue;

            // IncrementValue
            _incrementValue = 1f;
            _nbxIncrementValue.Decimals = 7; // default is 4
            _nbxIncrementValue.Number = _incrementValue;

            // Accumulator Name
            TextUtils.GetUniqueText("Index", 2, (t) => { return _pop == null || !_pop.AccumulatorData.Contains(t); }, out _accumulatorName);

            _tbxAccumulatorName.Text = _accumulatorName;

            // Exactly one of the input table and the error label is visible and enabled.
            _tlp.Enabled = populationOK;
            _tlp.Visible = populationOK;
            _lblFatalError.Enabled = !populationOK;
            _lblFatalError.Visible = !populationOK;
        }

        /// <summary>
        /// Section headers are recoloured to follow the form's active or inactive state.
        /// </summary>
        private void ToggleSectionBackColors(Color color)
        {
            _lblStageTrait.BackColor = color;
            _lblAccumulator.BackColor = color;
        }

        private MethodResult ValidNumberOfTraitValues()
        {
            MethodResult ok = new MethodResult(true);

            // A sequence needs at least two values, so a count of 0 or 1 fails.
            if (_numberOfTraitValues < 2)
            {
                ok.Status = false;
                ok.Text = "Number of Trait Values must be two or more.";
            }

            return ok;
        }

        private MethodResult ValidInitialValue()
        {
            MethodResult ok = new MethodResult(true);

            if (Single.IsNaN(_initialValue) || Single.IsInfinity(_initialValue))
            {
                ok.SetStatus(MethodResult.FailLevel.Error, "Initial Value must be a valid number.");
            }

            return ok;
        }

        private MethodResult ValidIncrementValue()
        {
            MethodResult ok = new MethodResult(true);

            // NaN must be tested first: every comparison with NaN is false, so NaN <
            // MIN_INCREMENT_VALUE would not catch it; positive infinity also passes that
            // comparison.
            if (Single.IsNaN(_incrementValue) || Single.IsInfinity(_incrementValue)) // Other invalid cases will be caught below
            {
                ok.SetStatus(MethodResult.FailLevel.Error, "Increment Value must be a valid number.");
            }
            else if (_incrementValue < MIN_INCREMENT_VALUE) // too small of Increment (e.g., 0.0) makes it useless
            {
                String text = string.Format("Increment Value must be greater than {0}", MIN_INCREMENT_VALUE);
                ok.SetStatus(MethodResult.FailLevel.Error, text);
            }

            return ok;
        }

        private void _tbxTraitName_Validated(object sender, EventArgs e)
        {
            // Trimmed before the uniqueness check, so surrounding spaces are not part of the name.
            _traitName = _tbxTraitName.Text.Trim();
            MethodResult validResult = _pop.TraitsData.IsValidNewName(_traitName);

            // Setting the result on both the box and its label shows the same message when
            // hovering over either.
            _vtt.SetValidation(_tbxTraitName, validResult);
            _vtt.SetValidation(_lblTraitName, validResult);
        }

        private void _tbxTraitValuePrefix_Validated(object sender, EventArgs e)
        {
            _traitValuePrefix = _tbxTraitValuePrefix.Text.Trim();
        }
       
        private void _nbxNumberOfTraitValues_Validated(object sender, EventArgs e)
        {
            if (_nbxNumberOfTraitValues.Number >= 2)
            {
                _numberOfTraitValues = _nbxNumberOfTraitValues.Number;
            }
            
            _nbxNumberOfTraitValues.Number = _numberOfTraitValues;

            MethodResult validResult = ValidNumberOfTraitValues();

            _vtt.SetValidation(_nbxNumberOfTraitValues, validResult);
            _vtt.SetValidation(_lblNumberOfTraitValues, validResult);
        }

        private void _nbxInitialValue_Validated(object sender, EventArgs e)
        {
            // The box holds a double; a value outside single range, such as 1e40, becomes infinity
            // in the cast and is reported by ValidInitialValue.
            _initialValue = (Single)_nbxInitialValue.Number;

            MethodResult validResult = ValidInitialValue();

            _vtt.SetValidation(_nbxInitialValue, validResult);
            _vtt.SetValidation(_lblInitialValue, validResult);
        }

        private void _nbxIncrementValue_Validated(object sender, EventArgs e)
        {
            // The cast can also underflow: 1e-50 becomes 0 and fails the minimum-increment check.
            _incrementValue = (Single)_nbxIncrementValue.Number;

            MethodResult validResult = ValidIncrementValue();

            _vtt.SetValidation(_nbxIncrementValue, validResult);
            _vtt.SetValidation(_lblIncrementValue, validResult);
        }

        private void _tbxAccumulatorName_Validated(object sender, EventArgs e)
        {
            _accumulatorName = _tbxAccumulatorName.Text.Trim();
            MethodResult validResult = _pop.AccumulatorData.IsValidNewName(_accumulatorName);
        
            _vtt.SetValidation(_tbxAccumulatorName, validResult);
            _vtt.SetValidation(_lblAccumulatorName, validResult);
        }

        /// <summary>
        /// A tooltip appears only for controls that carry a non-empty validation message; Active
        /// stays false otherwise.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            String text = _vtt.GetToolTip(control);

            if (text != "")
            {
                _vtt.Active = true;
                _vtt.Show(text, control);
            }
        }

        /// <summary>
        /// Deactivating after hiding keeps the tooltip from reappearing on its own until the next
        /// MouseEnter.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control control = (Control)sender;

            if (_vtt.Active)
            {
                _vtt.Hide(control);
            }
            
            _vtt.Active = false;
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Rechecks every field here because a control may never have been validated; on
            // failure the dialog stays open.
            MethodResult result = this.IsValidData;

            if (!result)
            {
                MessageBox.Show(result.Text, "Cannot Create Sequenced Trait!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            
            // Setting DialogResult on a modal form closes it with that result.
            DialogResult = DialogResult.OK;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs again at load, overwriting any field values changed after construction with the
            // defaults.
            SetInitialState();

            base.OnLoad(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            ToggleSectionBackColors(SystemColors.ActiveBorder);

            // ValidateChildren fires every Validated handler, refreshing fields and messages; it
            // is skipped when the table is disabled because those handlers reach _pop.
            if (_tlp.Enabled)
            {
                this.ValidateChildren();
            }

            base.OnActivated(e);
        }
        
        protected override void OnDeactivate(EventArgs e)
        {
            // Revalidates on leaving as well, so the stored values match the controls while
            // another window has focus.
            ToggleSectionBackColors(SystemColors.InactiveBorder);

            if (_tlp.Enabled)
            {
                this.ValidateChildren();
            }

            base.OnDeactivate(e);
        }
    }
}
