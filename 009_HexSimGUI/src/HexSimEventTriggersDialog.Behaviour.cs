/*
 * Loads a HexSimEvent's trigger timing into checkboxes and numeric boxes, then reads it back
 * through properties that report -1 for any setting not in force. InitializeState fills the
 * controls, and the Toggle methods show, hide, enable or mask them so that only settings that can
 * apply are editable. The checkbox handlers repeat this toggling as the user clicks. After each
 * box is validated, the event's own validation methods rerun on the current property values, and
 * OK closes the dialog only if all four checks pass.
 */
using System;
using System.Windows.Forms;

using HexSimGUIUtils;

using HexSimDomain;


namespace HexSimGUI
{
	/// <summary>
	/// Dialog for editing the trigger settings of a simulation event.
	/// </summary>
	public partial class HexSimEventTriggersDialog
	{
		/// <summary>
		/// Holds the start box value only for a one-shot trigger, and -1 otherwise.
		/// </summary>
		public int Timestep
		{
			get
			{
				int result = this._ckbTriggersOnce.Checked ? this._nbxStartStep.Number : -1;
				return result;
			}
		}

		public int InitialTimestep
		{
			get
			{
				int result = this._ckbTriggersOnce.Checked ? -1 : this._nbxStartStep.Number;
				// With a stop step in force, a start of 1 is reported as -1; for example, start 1
				// with stop 10 gives InitialTimestep -1 and FinalTimestep 10.
				if ( this._ckbStopStep.Checked && result == 1 ) result = -1;
				return result;
			}
		}

		public int FinalTimestep
		{
			get
			{
				bool occursOnce = this._ckbTriggersOnce.Checked;
				bool activeOnly = this._ckbStopStep.Checked;
				// Triggers-once overrides a checked stop box, so a one-shot event never reports a
				// final step.
				int  result = ( activeOnly && !occursOnce ) ? this._nbxStopStep.Number : -1;
				return result;
			}
		}

		public int Period
		{
			get
			{
				bool occursOnce = this._ckbTriggersOnce.Checked;
				bool hasPeriod = this._ckbPeriod.Checked;
				int result = ( hasPeriod && !occursOnce ) ? this._nbxPeriod.Number : -1;
				return result;
			}
		}

		public int PeriodSteps
		{
			get
			{
				bool occursOnce = this._ckbTriggersOnce.Checked;
				bool hasPeriod = this._ckbPeriod.Checked;
				bool activePeriod = this._ckbPeriodSteps.Checked;
				// A value is reported only if period and period steps are both checked and the
				// event recurs; missing any one of these gives -1.
				bool active = hasPeriod && activePeriod && !occursOnce;
				int result = active ? this._nbxPeriodSteps.Number : -1;
				return result; 
			}
		}

		/*
		constructor
		*/
		public HexSimEventTriggersDialog( HexSimEvent ev )
		{
			InitializeComponent();
			InitializeState( ev );
		}


		/*
		handling state
		*/

		private void InitializeState( HexSimEvent ev )
		{
			// With no event, every control except Cancel is disabled and _ev stays null, so each
			// validator returns its default success.
			if ( ev == null ) 
			{
				LockDownDialog();
				return;
			}

			this._ev = ev;
			this._tbxEventName.Text = this._ev.QualifiedName;
			
			// A Timestep above -1 marks a one-shot event, and the start box then shows Timestep
			// instead of InitialTimestep.
			bool occursOnce = ( ev.Timestep > -1 );
			
			this._nbxStartStep.Number = occursOnce ? ev.Timestep : ev.InitialTimestep;
			this._ckbTriggersOnce.Checked = occursOnce;
			
			// Each box receives the raw value, even -1. Checking its box raises the handler wired
			// in InitializeComponent, which lifts a value below 1 to 1; for example, a stored 0
			// becomes 1.
			this._nbxStopStep.Number = this._ev.FinalTimestep;
			this._ckbStopStep.Checked = this._ev.FinalTimestep > -1;

			this._nbxPeriod.Number = this._ev.Period;
			this._ckbPeriod.Checked = this._ev.Period > -1;

			this._nbxPeriodSteps.Number = this._ev.PeriodSteps;
			this._ckbPeriodSteps.Checked = this._ev.PeriodSteps > -1;

			// The start box never loads below 1, so a recurring event with InitialTimestep -1
			// shows 1.
			if ( this._nbxStartStep.Number < 1 ) this._nbxStartStep.Number = 1;

			// Passes true when EventOff is false, which shows and enables the trigger controls;
			// the multi-occurs call afterwards can hide part of them again.
			ToggleEventOffVisibility( !ev.EventOff );

			ToggleMultiOccursVisibility( !occursOnce && !ev.EventOff );

			ToggleValueVisibility( this._nbxStopStep, this._ckbStopStep.Checked );
			ToggleValueVisibility( this._nbxPeriod, this._ckbPeriod.Checked );
			// Period steps can be edited only while the period checkbox is both enabled and
			// checked.
			TogglePeriodStepsEnabled( this._ckbPeriod.Enabled && this._ckbPeriod.Checked );

			UpdateValidationDisplay();
		}

		private void LockDownDialog()
		{
			// Only children of _tlp are disabled; Cancel is then re-enabled so a locked dialog can
			// still close.
			foreach ( Control ctrl in this._tlp.Controls ) ctrl.Enabled = false;
			this._btnCancel.Enabled = true;
		}

		private void ToggleValueVisibility( NumIntBox nbx, bool showValue )
		{
			// A space as PasswordChar masks the digits, so an inactive value looks blank but is
			// kept in Number.
			nbx.PasswordChar = showValue ? '\0' : ' ';
			nbx.Enabled = showValue;
		}

		private void ToggleMultiOccursVisibility( bool showCtrls )
		{
			this._ckbStopStep.Enabled = showCtrls;
			this._ckbStopStep.Visible = showCtrls;
			this._nbxStopStep.Visible = showCtrls;
					
			this._ckbPeriod.Enabled = showCtrls;
			this._ckbPeriod.Visible = showCtrls;
			this._nbxPeriod.Visible = showCtrls;
			// Period steps depends on the period checkbox's enabled state, which was just changed,
			// so it must be recomputed here.
			this.TogglePeriodStepsEnabled( this._ckbPeriod.Enabled && this._ckbPeriod.Checked );

			this._ckbPeriodSteps.Visible = showCtrls;
			this._nbxPeriodSteps.Visible = showCtrls;
		}

		private void ToggleEventOffVisibility( bool eventOff )
		{
			this._ckbTriggersOnce.Enabled = eventOff;
			this._ckbTriggersOnce.Visible = eventOff;

			this._ckbStopStep.Enabled = eventOff;
			this._ckbStopStep.Visible = eventOff;

			this._lblStartStep.Visible = eventOff;
			this._nbxStartStep.Visible = eventOff;
			this._nbxStopStep.Visible = eventOff;
					
			this._ckbPeriod.Enabled = eventOff;
			this._ckbPeriod.Visible = eventOff;
			this._nbxPeriod.Visible = eventOff;
			this.TogglePeriodStepsEnabled( eventOff );

			this._ckbPeriodSteps.Visible = eventOff;
			this._nbxPeriodSteps.Visible = eventOff;
		}

		private void TogglePeriodStepsEnabled( bool isActive ) 
		{
			this._ckbPeriodSteps.Enabled = isActive;
			// Unchecking a disabled period-steps box stops a hidden setting from counting in
			// PeriodSteps.
			if ( !isActive && this._ckbPeriodSteps.Checked ) this._ckbPeriodSteps.Checked = false;

			bool showValue = isActive && this._ckbPeriodSteps.Checked;
			ToggleValueVisibility( this._nbxPeriodSteps, showValue );
		}

		/*
		validation
		*/
		private MethodResult ValidStartStep()
		{
			MethodResult result = new MethodResult(true);
			bool occursOnce = this._ckbTriggersOnce.Checked;
			if ( this._ev != null ) 
			{
				// A one-shot start is checked by ValidTimestep, and a recurring start by
				// ValidInitialTimestep. Both receive the properties, so unset settings arrive as
				// -1.
				result = occursOnce ? this._ev.ValidTimestep( this.Timestep, this.InitialTimestep, this.FinalTimestep, this.Period ) : this._ev.ValidInitialTimestep( this.Timestep, this.InitialTimestep, this.FinalTimestep, this.Period );
			}
			return result;
		}

		private MethodResult ValidStopStep()
		{
			MethodResult result = new MethodResult(true);
			if ( this._ev != null ) result = this._ev.ValidFinalTimestep( this.Timestep, this.InitialTimestep, this.FinalTimestep, this.Period );
			return result;
		}

		private MethodResult ValidPeriod()
		{
			MethodResult result = new MethodResult(true);
			if ( this._ev != null ) result = this._ev.ValidPeriod( this.Timestep, this.InitialTimestep, this.FinalTimestep, this.Period );
			return result;
		}

		private MethodResult ValidPeriodSteps()
		{
			MethodResult result = new MethodResult(true);
			if ( this._ev != null ) result = this._ev.ValidPeriodSteps( this.Timestep, this.InitialTimestep, this.FinalTimestep, this.Period, this.PeriodSteps );
			return result;
		}

		/// <summary>
		/// Attaches each result to its box through _vtt; a box's hover tip reads from here.
		/// </summary>
		private void UpdateValidationDisplay()
		{
			this._vtt.SetValidation( this._nbxStartStep, this.ValidStartStep() );
			this._vtt.SetValidation( this._nbxStopStep, this.ValidStopStep() );
			this._vtt.SetValidation( this._nbxPeriod, this.ValidPeriod() );
			this._vtt.SetValidation( this._nbxPeriodSteps, this.ValidPeriodSteps() );
		}

		/*
		ui response
		*/

		private void _ckbOccursOnce_CheckedChanged( object sender, System.EventArgs e )
		{
			bool occursOnce = this._ckbTriggersOnce.Checked;
			// set the start label text
			this._lblStartStep.Text = occursOnce ? "Only At Time Step" : "Starting At Time Step";
			// set the controls
			ToggleMultiOccursVisibility( !occursOnce );
		}

		private void _ckbStopStep_CheckedChanged(object sender, System.EventArgs e)
		{
			bool activeStop = this._ckbStopStep.Checked;
			// Checking the stop box lifts a value below 1 to 1; for example, a loaded -1 shows as
			// 1.
			if ( activeStop && this._nbxStopStep.Number < 1 ) this._nbxStopStep.Number = 1;
			ToggleValueVisibility( this._nbxStopStep, activeStop );
		}

		private void _ckbPeriod_CheckedChanged(object sender, System.EventArgs e)
		{
			bool activePeriod = this._ckbPeriod.Checked;
			if ( activePeriod && this._nbxPeriod.Number < 1 ) this._nbxPeriod.Number = 1;

			ToggleValueVisibility( this._nbxPeriod, activePeriod );
			// Period steps follows the period checkbox, and is unchecked and masked when period is
			// turned off.
			TogglePeriodStepsEnabled( activePeriod );
		}

	
		private void _ckbPeriodSteps_CheckedChanged(object sender, System.EventArgs e)
		{
			// The period-steps value shows only while period is also checked.
			bool showValue = this._ckbPeriod.Checked && this._ckbPeriodSteps.Checked ;
			if ( showValue && this._nbxPeriodSteps.Number < 1 ) this._nbxPeriodSteps.Number = 1;
			ToggleValueVisibility( this._nbxPeriodSteps, showValue );
		}

		private void _nbxStartStep_Validated(object sender, System.EventArgs e)
		{
			UpdateValidationDisplay();
		}

		private void _nbxStopStep_Validated(object sender, System.EventArgs e)
		{
			UpdateValidationDisplay();
		}

		private void _nbxPeriod_Validated( object sender, System.EventArgs e )
		{
			UpdateValidationDisplay();
		}	
		
		private void _nbxPeriodSteps_Validated(object sender, System.EventArgs e)
		{
			UpdateValidationDisplay();
		}

		private void validation_MouseEnter(object sender, System.EventArgs e)
		{
			Control ctrl = (Control)sender;
			string tipText = this._vtt.GetToolTip( ctrl );
			// Shows a tip only for a box whose validation left text.
			if ( tipText != "" )
			{
				this._vtt.Active = true;
				this._vtt.Show( tipText, ctrl );
			}
		}

		private void validation_MouseLeave(object sender, System.EventArgs e)
		{
			Control ctrl = (Control)sender;
			if ( this._vtt.Active ) this._vtt.Hide( ctrl );
			// Active is reset so that no tip appears until the next MouseEnter finds text.
			this._vtt.Active = false;
		}

		/*
		bottom buttons
		*/

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			MethodResult result = new MethodResult(true);
			// Folds the four results into one, whose Text is shown if any check fails; the dialog
			// then stays open.
			result.AND( this.ValidStartStep() );
			result.AND( this.ValidStopStep() );
			result.AND( this.ValidPeriod() );
			result.AND( this.ValidPeriodSteps() );
			if ( ! (bool)result ) 
			{
				MessageBox.Show( result.Text, "Invalid Event Trigger Settings", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			// Setting DialogResult closes a modal form, and the caller can then read the timing
			// properties.
			this.DialogResult = DialogResult.OK;
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}


	}
}
