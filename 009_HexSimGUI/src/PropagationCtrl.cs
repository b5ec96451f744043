/*
 * Binds a Propagation event to the tabbed editor and keeps the two in step. SetDataSource stores
 * the event in _curEv, fills the population list, hands the stratified data and the event to the
 * child controls, then calls UpdateState to copy the event's values into the controls. Choosing a
 * population rebuilds the accumulator and affinity drop-downs, because their choices are read from
 * that population. Each selection handler writes its choice back to _curEv and refreshes the
 * validation tooltip that the mouse enter and leave handlers show and hide. SetDataSource must run
 * before any handler or Reload, since those use _curEv without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
	#region ParameterControl type Control
	
	public partial class PropagationCtrl
		: HexSimEventCtrl
	{
		/// <summary>
		/// The event being edited; it is null until SetDataSource runs, and every handler reads and
		/// writes through it.
		/// </summary>
		private Propagation _curEv;

		#region constructor
		public PropagationCtrl()
		{
			InitializeComponent();
		}
		#endregion

		#region HexSimEventCtrl methods and overrides
		/// <summary>
		/// Assigns this control to a data source.
		/// Use Reload to reset to the state of the data as of the last save.
		/// </summary>
		/// <param name="src">The HexSimEvent data.</param>
		/// <param name="pars">Optional, unanticipated requirements</param>
		public override void SetDataSource(object src, params object[] pars)
		{
			// The cast throws if src is not a Propagation; pars is not used.
			_curEv = (Propagation)src;
			PopParametersMgr pMgr = _curEv.TheScenario.PopParams;

			// Asks the manager for population names that match the event's runtime type, so the
			// list holds only those names.
			string[] popNames = pMgr.GetPopParametersNames(_curEv.GetType());
			_cbxPopulation.InitSelectionItems(popNames);

			_tacCtrl.SetDataSource(_curEv.StratifiedData);
			_logParams.SetDataSource(_curEv);

			// Runs after the population list is filled, so that SetSelection can find the event's
			// current population name.
			UpdateState();
		}

		public override void InitState()
		{

		}

		/// <summary>
		/// Updates the state of everything
		/// </summary>
		public override void UpdateState()
		{
			// Lets UpdateState be called before any data source is set without doing anything.
			if (null == _curEv)
			{
				return;
			}

			_tbxDescribe.Text = _curEv.Description;

			UpdatePopulationRelatedState();
			_logParams.UpdateState();

			return;
		}

		/// <summary>
		/// Use this command to discard any changes that have been
		/// made to the event data
		/// </summary>
		public override MethodResult Reload()
		{
			// Only the event data is reset; the controls keep their old values until UpdateState
			// runs.
			return (_curEv.Reload());
		}
		#endregion
		
        /// <summary>
        /// Rebuilds every control that depends on the chosen population. For each drop-down, the
        /// items are loaded first, then the event's current name is selected, then its validity is
        /// shown, because selecting needs the items in place.
        /// </summary>
        private void UpdatePopulationRelatedState()
        {
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            _tacCtrl.SetDataSource(_curEv.StratifiedData);

            //All of the accumulator name related items depend strictly on the population
            List<string> accNames = new List<string>();
            // With no population, accNames stays empty, so all three accumulator drop-downs get an
            // empty item list.
            if (null != _curEv.Population)
            {
                accNames.AddRange(_curEv.Population.AccumulatorData.AccumulatorNames);
            }

            _cbxSizeAccumulatorName.InitSelectionItems(accNames, true);
            _cbxSizeAccumulatorName.SetSelection(_curEv.SizeAccumulatorName, true);
            _vtt.SetValidation(_cbxSizeAccumulatorName, _curEv.ValidSizeAccumulatorName());

            _cbxScaleAccumulatorName.InitSelectionItems(accNames, true);
            _cbxScaleAccumulatorName.SetSelection(_curEv.ScaleAccumulatorName, true);
            _vtt.SetValidation(_cbxScaleAccumulatorName, _curEv.ValidScaleAccumulatorName());

            _cbxMateAccumulatorName.InitSelectionItems(accNames, true);
            _cbxMateAccumulatorName.SetSelection(_curEv.MateAccumulatorName, true);
            _vtt.SetValidation(_cbxMateAccumulatorName, _curEv.ValidMateAccumulatorName());


            //Set up the Affinities
            string[] natalAffinityNames = (null != _curEv.Population)
                ? _curEv.Population.AffinitiesData.GetAffinityNames(AffinityInfo.AffinitySubType.natal)
                : new string[] { };

            // The natal and reproduction lists come from the same population but are filtered by
            // different affinity subtypes.
            _cbxNatalAffinity.InitSelectionItems(natalAffinityNames, true);
            _cbxNatalAffinity.SetSelection(_curEv.NatalAffinityName, true);
            _vtt.SetValidation(_cbxNatalAffinity, _curEv.ValidNatalAffinityName());

            

            string[] breedingAffinityNames = (null != _curEv.Population)
                ? _curEv.Population.AffinitiesData.GetAffinityNames(AffinityInfo.AffinitySubType.reproduction)
                : new string[] { };
            _cbxBreedingAffinity.InitSelectionItems(breedingAffinityNames, true);
            _cbxBreedingAffinity.SetSelection(_curEv.BreedingAffinityName, true);
            _vtt.SetValidation(_cbxBreedingAffinity, _curEv.ValidBreedingAffinityName());
        }

        

        

        #region Control Event Handlers

        
        #region Misc Handles
		/// <summary>
		/// The description is copied only on Validated, so text typed in the box reaches the event
		/// once the box loses focus and passes validation.
		/// </summary>
		private void _tbxDescribe_Validated(object sender, EventArgs e)
		{
			_curEv.Description = _tbxDescribe.Text;
		}
        #endregion

        #region Population
        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;
            if (null != cbx)
            {
                string selectionText = cbx.GetSelectionText();
                // Looks up the population by its displayed name, then rebuilds the dependent
                // drop-downs so their choices match the new population.
                _curEv.Population = _curEv.TheScenario.PopParams[selectionText];

                //Make sure that the related info gets updated
                UpdatePopulationRelatedState();
            }
        }
        #endregion

        #region Size Accumulator
        private void _cbxSizeAccumulatorName_SelectedIndexChanged(object sender, EventArgs e)
        {
            _curEv.SizeAccumulatorName = _cbxSizeAccumulatorName.GetSelectionText();
            _vtt.SetValidation(_cbxSizeAccumulatorName, _curEv.ValidSizeAccumulatorName());
            // Both the size and scale validations are refreshed after either one changes, so each
            // tooltip reflects the current pair of names.
            _vtt.SetValidation(_cbxScaleAccumulatorName, _curEv.ValidScaleAccumulatorName());
        }
        #endregion

        #region Scale Accumulator
        private void _cbxScaleAccumulator_SelectedIndexChanged(object sender, EventArgs e)
        {
            _curEv.ScaleAccumulatorName = _cbxScaleAccumulatorName.GetSelectionText();
            _vtt.SetValidation(_cbxScaleAccumulatorName, _curEv.ValidScaleAccumulatorName());
            _vtt.SetValidation(_cbxSizeAccumulatorName, _curEv.ValidSizeAccumulatorName());
        }
        #endregion

        #region Mate Accumulator
        private void _cbxMateAccumulator_SelectedIndexChanged(object sender, EventArgs e)
        {
            _curEv.MateAccumulatorName = _cbxMateAccumulatorName.GetSelectionText();
            // Only the mate control's validation is refreshed here, unlike the paired size and
            // scale handlers.
            _vtt.SetValidation(_cbxMateAccumulatorName, _curEv.ValidMateAccumulatorName());
        }
        #endregion

        #region Natal Affinity
        private void _cbxNatalAffinity_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectionText = _cbxNatalAffinity.GetSelectionText();
            // The property is assigned only when the text differs, so reselecting the same name
            // leaves the event untouched.
            if (_curEv.NatalAffinityName != selectionText)
            {
                _curEv.NatalAffinityName = selectionText;
            }
            _vtt.SetValidation(_cbxNatalAffinity, _curEv.ValidNatalAffinityName());
        }
        #endregion

        #region Breeding Affinity
        private void _cbxBreedingAffinity_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectionText = _cbxBreedingAffinity.GetSelectionText();
            if (_curEv.BreedingAffinityName != selectionText)
            {
                _curEv.BreedingAffinityName = selectionText;
            }
            _vtt.SetValidation(_cbxBreedingAffinity, _curEv.ValidBreedingAffinityName());
        }
        #endregion

        #endregion

        #region ToolTip Code

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control itm = (Control)sender;
            string txt = _vtt.GetToolTip(itm);
            // The tooltip is turned on and shown only when SetValidation left message text for
            // this control.
            if (("" != txt))
            {
                _vtt.Active = true;
                _vtt.Show(txt, itm);
            }

            return;
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control itm = (Control)sender;
            if (_vtt.Active)
            {
                _vtt.Hide(itm);
            }
            // Active is cleared on every leave, so the tooltip stays off until the next hover over
            // a control with a message.
            _vtt.Active = false;

            return;
        }

		protected override void OnLoad(EventArgs e)
		{
			// InitState runs before the base class raises the Load event.
			InitState();

			base.OnLoad(e);
		}
		#endregion


	    private void _lblScaleAccumulatorName_Click(object sender, EventArgs e)
	    {
	        
	    }

	    private void _lblMateAccumulatorName_Click(object sender, EventArgs e)
	    {
	        
	    }
    }
	#endregion
}
