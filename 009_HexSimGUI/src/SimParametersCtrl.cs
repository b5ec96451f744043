/*
 * Edits a scenario's simulation parameters: the number of time steps, the step at which logging
 * starts, and the matrix stochasticity mode, each marked valid or not through a tooltip.
 * SetDataSource must run before any other member, because every handler reads _scenario and
 * _simPar. It fills the mode list and then calls UpdateState, which copies model values into the
 * controls and refreshes their validation. Each edit handler writes back to _simPar, reloads the
 * stored value into its control and revalidates. Only a changed step count is broadcast to the
 * scenario's listeners.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using HexSimDomain;


namespace HexSimGUI
{
	public partial class SimParametersCtrl : System.Windows.Forms.UserControl
	{	
		#region constructors

		/// <summary>
		/// Returns null when the control is not on a form, and throws if the parent form is not a
		/// BaseForm.
		/// </summary>
		public BaseForm TheBaseForm
		{
			get { return (BaseForm) this.ParentForm; }
		}

		public SimParametersCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		private SimParameters _simPar;
		private Scenario _scenario;

		public void SetDataSource(Scenario scenario) 
		{
			_scenario = scenario;
			_simPar = _scenario.SimParams;

			_cbxMatrixStochasticity.InitSelectionItems( typeof( SimParameters.MatrixStochasticityMode ) );
			// none cannot be picked here; an empty selection later falls back to random.
			_cbxMatrixStochasticity.RemoveItem( SimParameters.MatrixStochasticityMode.none );

			UpdateState();
		}

		public void UpdateState() 
		{
			_nbxSteps.Number = (int) _simPar.Steps;
			_vtt.SetValidation( _nbxSteps, _simPar.ValidSteps() );

			_nbxStartLogStep.Number = (int) _simPar.StartLogStep;
			_vtt.SetValidation( _nbxStartLogStep, _simPar.ValidStartLogStep() );

			_cbxMatrixStochasticity.SetSelection( _simPar.MatrixStochasticity );
			_vtt.SetValidation( _cbxMatrixStochasticity, _simPar.ValidMatrixStochasticity() );
		}

		public void ChangeHandler( object sender, EventArgs e )
		{
			UpdateState();
		}

		private void _nbxSteps_Validated(object sender, EventArgs e) 
		{
			if (_nbxSteps.Number != _simPar.Steps) 
			{
				// A negative entry is ignored, and the next line puts the stored value back, so
				// typing -5 shows the previous step count again.
				if (_nbxSteps.Number > -1) 
					_simPar.Steps = (uint) _nbxSteps.Number;
				
				_nbxSteps.Number = (int) _simPar.Steps;

				// ContextSwitch is true only for the duration of the broadcast.
				_scenario.ContextSwitch = true;
				_scenario.Events.BroadcastHexSimEventChanged();
				_scenario.ContextSwitch = false;

				_vtt.SetValidation( _nbxSteps, _simPar.ValidSteps() );
			}
		}

		private void _nbxStartLogStep_Validated(object sender, EventArgs e)
		{
			// Unlike the step count, this runs even when the value is unchanged and broadcasts
			// nothing.
			if (_nbxStartLogStep.Number > -1) 
			{
				_simPar.StartLogStep = (uint) _nbxStartLogStep.Number;
			}
			
			_nbxStartLogStep.Number = (int) _simPar.StartLogStep;

			_vtt.SetValidation( _nbxStartLogStep, _simPar.ValidStartLogStep() );
		}

		private void _cbxMatrixStochasticity_SelectedIndexChanged(object sender, EventArgs e)
		{
			object selValue = _cbxMatrixStochasticity.GetSelectionValue();
			// An empty selection stores random.
			_simPar.MatrixStochasticity = (selValue == null ) ? SimParameters.MatrixStochasticityMode.random : (SimParameters.MatrixStochasticityMode) selValue;
			_vtt.SetValidation( _cbxMatrixStochasticity, _simPar.ValidMatrixStochasticity() );
		}


		private void validation_MouseEnter(object sender, EventArgs e)
		{
			Control c = (Control) sender;
			string text = _vtt.GetToolTip( c );
			// Empty tooltip text means there is nothing to report, so the tooltip stays inactive.
			if (text != "")
			{
				_vtt.Active = true;
				_vtt.Show( text, c);
			}
		}

		private void validation_MouseLeave(object sender, EventArgs e)
		{
			Control c = (Control) sender;
			if (_vtt.Active)
				_vtt.Hide( c );
			// Always deactivated on leave, so the tooltip shows only while the mouse is over a
			// control that has text.
			_vtt.Active = false;
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
		}

	}
}
