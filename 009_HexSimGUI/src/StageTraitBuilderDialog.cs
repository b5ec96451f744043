/*
 * Collects the settings for a new stage trait (name, stage count, prefix, trait type, accumulator
 * name and event name) and exposes them through read-only properties. The constructor and OnLoad
 * both call SetInitialState, which picks unique default names against the population's traits,
 * accumulators and events, and swaps the layout for a red error label when the population or
 * scenario is null. Each Validated handler copies trimmed text into a private field and attaches a
 * validation result to the box and its label, which the mouse handlers show as a tooltip. Choosing
 * a trait type also switches the event type and re-checks the event name. OK re-runs IsValidData
 * over the fields and sets DialogResult.OK only when every check passes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI
{
    public partial class StageTraitBuilderDialog : Form
    {
        /// <summary>
        /// {0} receives AttributeUtils.GetDescription of the current event type, so the section
        /// header and the name label follow the trait type choice.
        /// </summary>
        private const string EV_SECTION_FORMAT  = "Associated {0} Event";
        private const string EV_NAME_FORMAT     = "{0} Event Name";

        private string      _traitName;
        private int         _numberOfStages;
        private string      _stagePrefix;
        /// <summary>
        /// Holds AccumulatedTraitInfo or ProbabilisticTraitInfo; _evType holds the paired
        /// Accumulate or Transition type, and TraitSelection_Click keeps the two in step.
        /// </summary>
        private Type        _trait;

        private Type        _evType;
        private String      _accumulatorName;
        private string      _evName;

        private PopParameters _pop;

        // test for valid params
        public MethodResult IsValidData {
            get 
            { 
                // Stricter than SetInitialState because it also requires Events. When this fails,
                // the remaining checks are skipped, since each of them dereferences _pop.
                bool populationOK = _pop != null && _pop.TheScenario != null && _pop.TheScenario.Events != null; 
                MethodResult result = new MethodResult(populationOK, "", "Bad Population Reference.");

                if ( result )
                {
                    // Each AND folds another MethodResult into result, so one failing check makes
                    // the whole result fail.
                    result.AND( _pop.TraitsData.IsValidNewName( _traitName ) );
                    result.AND( ValidNumberOfStages() );

                    // The accumulator name is checked only for accumulated traits, because its
                    // controls are hidden for probabilistic ones.
                    if ( _trait == typeof(AccumulatedTraitInfo) )
                        result.AND( _pop.AccumulatorData.IsValidNewName( _accumulatorName ) );

                    // The name is checked together with _evType, so switching the trait type can
                    // change the outcome for the same name.
                    result.AND( _pop.TheScenario.Events.IsValidNewName( _evType, _evName ) );
                }

                return result;
            }
        }

        // users are encouraged to use these arguments when feasible
        public string StageTraitName    { get { return _traitName; } }
        public int NumberOfStages       { get { return _numberOfStages; } }
        public string StagePrefix       { get { return _stagePrefix; } }
        public Type StageTraitType      { get { return _trait; } }
        public String AccumulatorName   { get { return _accumulatorName; } }
        public String StageEventName    { get { return _evName; } }
        public Type StageEventType      { get { return _evType; } }

        public StageTraitBuilderDialog() : this( null ) { }

        public StageTraitBuilderDialog( PopParameters pop )
        {
            InitializeComponent();

            _pop = pop;
            SetInitialState();
            // Runs after the designer has sized the form to 372x314, which makes that size the
            // smallest allowed.
            this.MinimumSize = Size;
        }

        private void SetInitialState()
        {
            // Unlike IsValidData, this does not require Events; evm below is null when the
            // scenario is missing.
            bool populationOK = _pop != null && _pop.TheScenario != null;

            // stage trait initial values
            TextUtils.GetUniqueText( "Stages", 
                                    2, 
                                    delegate( string t ) { return !populationOK || !_pop.TraitsData.Contains( t ); }, 
                                    out _traitName );
            _tbxTraitName.Text = _traitName;

            // This default equals the minimum that ValidNumberOfStages accepts.
            _numberOfStages = 2;
            _nbxNumberOfStages.Number = _numberOfStages;

            _stagePrefix = "Stage";
            _tbxStagePrefix.Text = _stagePrefix;

            _trait = typeof( AccumulatedTraitInfo );
            _evType = typeof( Accumulate );
            _rbnAccumulated.Checked = true;

            // accumulate initial values
            TextUtils.GetUniqueText( "Age", 
                                    2, 
                                    delegate( string t ) { return !populationOK || !_pop.AccumulatorData.Contains( t ); }, 
                                    out _accumulatorName );
            _tbxAccumulatorName.Text = _accumulatorName;

            // age increment initial values
            _evName = "";
            EventsMgr evm = populationOK ? _pop.TheScenario.Events : null;
            TextUtils.GetUniqueText( "Increment Age",
                                    2,
                                    delegate( string t ) { return evm == null || evm.IsValidNewName( _evType, t ); },
                                    out _evName );
            _tbxHexSimEventName.Text = _evName;

            // Runs after _evType and _evName are set, so the labels and the event-name indicator
            // reflect the defaults.
            UpdateTraitTypeDependentCtrls();

            // ui enabled/visible based on operands being valid
            _tlp.Enabled = populationOK;
            _tlp.Visible = populationOK;
            _lblFatalError.Enabled = !populationOK;
            _lblFatalError.Visible = !populationOK;
        }

        private void UpdateTraitTypeDependentCtrls()
        {
            ToggleAccumulatorCtrls( _trait == typeof( AccumulatedTraitInfo ) );

            _lblHexSimEvent.Text = string.Format( EV_SECTION_FORMAT, AttributeUtils.GetDescription( _evType ) );
            _lblHexSimEventName.Text = string.Format( EV_NAME_FORMAT, AttributeUtils.GetDescription( _evType ) );

            // retoggle the validation indicators on the event, since the event type has changed
            EventsMgr evm = _pop != null && _pop.TheScenario != null ? _pop.TheScenario.Events : null;
            // With no events manager, the name is treated as valid, which clears any stale
            // indicator.
            MethodResult mr = evm == null ? new MethodResult( true ) : evm.IsValidNewName( _evType, _evName );
            _vtt.SetValidation( _tbxHexSimEventName, mr );
            _vtt.SetValidation( _lblHexSimEventName, mr );
        }

        private void ToggleSectionBackColors( Color color )
        {
            _lblStageTrait.BackColor = color;
            _lblAccumulator.BackColor = color;
            _lblHexSimEvent.BackColor = color;
        }

        private void ToggleAccumulatorCtrls( bool enabledState )
        {
            _lblAccumulator.Enabled = enabledState;
            _lblAccumulator.Visible = enabledState;

            _lblAccumulatorName.Enabled = enabledState;
            _lblAccumulatorName.Visible = enabledState;
            _tbxAccumulatorName.Enabled = enabledState;
            _tbxAccumulatorName.Visible = enabledState;
        }

        private void ToggleHexSimEventCtrls( bool enabledState )
        {
            _lblHexSimEvent.Enabled = enabledState;
            _lblHexSimEvent.Visible = enabledState;

            _lblHexSimEventName.Enabled = enabledState;
            _lblHexSimEventName.Visible = enabledState;
            _tbxHexSimEventName.Enabled = enabledState;
            _tbxHexSimEventName.Enabled = enabledState;
        }

        #region Validation routines
        private MethodResult ValidNumberOfStages()
        {
            MethodResult  result = new MethodResult( true );

            // For example, 1 fails with the message below and 2 passes.
            if ( _numberOfStages < 2 )
            {
                result.Status = false;
                result.Text = "Number of Stages must be two or more.";
            }

            return result;
        }
        #endregion

        #region Event Handlers
        private void _tbxTraitName_Validated(object sender, EventArgs e)
        {
            _traitName = _tbxTraitName.Text.Trim();

            MethodResult mr = _pop.TraitsData.IsValidNewName( _traitName );
            _vtt.SetValidation( _tbxTraitName, mr );
            _vtt.SetValidation( _lblTraitName, mr );
        }

        private void _nbxNumberOfStages_Validated(object sender, EventArgs e)
        {
            // A value below 2 is rejected and the previous value is kept; typing 1 when the field
            // held 3 puts 3 back in the box.
            if ( _nbxNumberOfStages.Number >= 2 )
                _numberOfStages = _nbxNumberOfStages.Number;

            _nbxNumberOfStages.Number = _numberOfStages;    // force display

            // The field only ever receives values of 2 or more here, so this check clears any
            // earlier error indicator.
            MethodResult mr = ValidNumberOfStages();
            _vtt.SetValidation( _nbxNumberOfStages, mr );
            _vtt.SetValidation( _lblNumberOfStages, mr );
        }

        private void _tbxStagePrefix_Validated(object sender, EventArgs e)
        {
            _stagePrefix = _tbxStagePrefix.Text.Trim();
        }

        private void TraitSelection_Click(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, and it reads Checked rather than sender, so
            // either click gives the same result.
            _trait = _rbnAccumulated.Checked ? typeof( AccumulatedTraitInfo ) : typeof( ProbabilisticTraitInfo );
            _evType = _trait == typeof( AccumulatedTraitInfo ) ? typeof( Accumulate ) : typeof( Transition );

            UpdateTraitTypeDependentCtrls();
        }

        private void _tbxAccumulatorName_Validated(object sender, EventArgs e)
        {
            _accumulatorName = _tbxAccumulatorName.Text.Trim();

            MethodResult mr = _pop.AccumulatorData.IsValidNewName( _accumulatorName );
            _vtt.SetValidation( _tbxAccumulatorName, mr );
            _vtt.SetValidation( _lblAccumulatorName, mr );
        }

        private void _tbxHexSimEventName_Validated(object sender, EventArgs e)
        {
            _evName = _tbxHexSimEventName.Text.Trim();

            MethodResult mr = _pop.TheScenario.Events.IsValidNewName( _evType, _evName );
            _vtt.SetValidation( _tbxHexSimEventName, mr );
            _vtt.SetValidation( _lblHexSimEventName, mr );
        }

        /// <summary>
        /// Every control wired to this handler in the designer is a Control, which makes the cast
        /// hold. An empty tip means no message is attached.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            String tip = _vtt.GetToolTip( ctrl );
            if ( tip != "" )
            {
                // The designer leaves the tooltip inactive, so it is turned on only while the
                // pointer is over a control that carries a message.
                _vtt.Active = true;
                _vtt.Show( tip, ctrl );
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if ( _vtt.Active )
                _vtt.Hide( ctrl );

            _vtt.Active = false;
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // IsValidData reads the fields, not the text boxes. Clicking the button moves focus
            // away from the box being edited, which fires that box's Validated handler first, so
            // the fields hold the latest text.
            MethodResult mr = IsValidData;
            if ( !mr )
            {
                MessageBox.Show( mr.Text, "Cannot Create Stage Trait!", MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Re-derives unique defaults when the form is shown, so names taken since construction
            // are avoided.
            SetInitialState();
            base.OnLoad( e );
        }

        protected override void OnActivated(EventArgs e)
        {
            // The section headers take on the active or inactive border colour. ValidateChildren
            // refreshes all indicators, but it is skipped when the layout is disabled because the
            // population is unusable.
            ToggleSectionBackColors( SystemColors.ActiveBorder );
            if ( _tlp.Enabled )
                ValidateChildren();

            base.OnActivated( e );
        }

        protected override void OnDeactivate(EventArgs e)
        {
            ToggleSectionBackColors( SystemColors.InactiveBorder );
            if ( _tlp.Enabled )
                ValidateChildren();

            base.OnDeactivate( e );
        }
        #endregion
    }

}
