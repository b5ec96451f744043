using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
	public partial class UpdaterFunctionCtrl2 : UserControl
	{
		UpdaterFunction 		_updater;
		Scenario				_scenario;
		Accumulators			_accumulators;
		Traits					_traits;
		PopParametersMgr		_popParams;

		public UpdaterFunction CurrentUpdater
		{
			get
			{
				return _updater;
			}
		}

		public Scenario TheScenario
		{
			get
			{
				return _scenario;
			}
			set
			{
				_scenario = value;
				// The spatial data source control needs the scenario too, so it is kept in step
				// here.
				_sdsSource.TheScenario = _scenario;
			}
		}

		/// <summary>
		/// Taken right after InitializeComponent, so it holds the designer width (300);
		/// GetDesiredSize keeps this width and only computes a height.
		/// </summary>
		readonly Size _ctorClientSize;

		#region GUI handlers
		public UpdaterFunctionCtrl2()
		{
			InitializeComponent();

			_updater = null;
			_accumulators = null;
			_traits = null;
			_popParams = null;
			_ctorClientSize = ClientSize;
		}

		/// <summary>
		/// InitState must run before UpdateState, because SetSelection picks from items that
		/// InitState loads. Null accumulators fall back to the accumulators of the parent event's
		/// Population, which needs ParentObj to be a HexSimEvent or the cast throws. popParams has
		/// no fallback, and InitState reads it.
		/// </summary>
		public void SetDataSource(UpdaterFunction updater, Accumulators accumulators, Traits traits, PopParametersMgr popParams)
		{
			if (updater == null)
				throw new Exception("Null updater function passed");

			_updater = updater;
			_accumulators    = (accumulators != null)   ?  accumulators :  new Accumulators(((HexSimEvent)_updater.ParentObj).Population);
			_traits    = (traits != null)   ?  traits :  new Traits();
			_popParams = popParams;
			InitState();
			
			_cbxTgtAccumulatorName.Visible = true;
			_lblTgtAccumulatorName.Visible = true;
			_tbxTgtTraits.Visible = true;
			_lblTgtTraits.Visible = true;

			// The source accumulator and source trait rows share table cell (1,3), so these flags
			// decide which of the two is seen.
			_cbxSrcAccumulatorName.Enabled = _updater.HasSourceAccumulatorName;
			_cbxSrcAccumulatorName.Visible = _updater.HasSourceAccumulatorName;
			_lblSrcAccumulatorName.Visible = _updater.HasSourceAccumulatorName;

			_cbxSrcTraitName.Enabled = _updater.HasSourceTraitName;
			_cbxSrcTraitName.Visible = _updater.HasSourceTraitName;
			_lblSrcTraitName.Visible = _updater.HasSourceTraitName;
			
			// The source traits box follows the accumulator flag, not the trait flag.
			_tbxSrcTraits.Visible = _updater.HasSourceAccumulatorName;
			_lblSrcTraits.Visible = _updater.HasSourceAccumulatorName;

			_cbxSourcePopulation.Enabled = _updater.HasSourcePopulation;
			_cbxSourcePopulation.Visible = _updater.HasSourcePopulation;
			_lblSourcePopulation.Visible = _updater.HasSourcePopulation;

			_sdsSource.SetDataSource(_updater.AccumulateSpatialData);
			bool allowSrcSpatialDataSource = _updater.UsingSpatialData;
			_sdsSource.Enabled = allowSrcSpatialDataSource;
			_sdsSource.Visible = allowSrcSpatialDataSource;
			_lblSpatialData.Visible = allowSrcSpatialDataSource;

			_parametersCtrl.SetDataSource(_updater);
			// The parameters list appears only when the table has at least one row.
			bool allowParameters = ( _updater.ParametersTable.Rows.Count > 0 );
			_parametersCtrl.Enabled = allowParameters;
			_parametersCtrl.Visible = allowParameters;

			UpdateState();
		}



		/// <summary>
		/// Labels are skipped because each shares its row with a taller edit control, and hidden
		/// rows add nothing. The parameters list is counted by its own desired height rather than
		/// its current one. E.g. two visible 21px combos with 3+3 margins give 54 before the
		/// parameters are added.
		/// </summary>
		public Size GetDesiredSize()
		{
			int desiredClientHeight = 0;
			foreach (Control control in _tlp.Controls)
			{
				if (control.Visible && (!(control is Label)) && (!(control is UpdaterFunctionParametersListCtrl)) )
				{
					desiredClientHeight += control.Height;
					desiredClientHeight += control.Margin.Vertical;
				}
			}
			desiredClientHeight += _parametersCtrl.GetDesiredSize().Height;
			desiredClientHeight += _parametersCtrl.Margin.Vertical;

			return new Size(_ctorClientSize.Width, desiredClientHeight);
		}

		void InitState()
		{
			var accumulatorNames = new List<string>(_accumulators.AccumulatorNames);
			_cbxTgtAccumulatorName.InitSelectionItems(accumulatorNames.ToArray(), true);
			_cbxSrcAccumulatorName.InitSelectionItems(accumulatorNames.ToArray(), true);

			var traitNames = new List<string>(_traits.TraitNames);
			_cbxSrcTraitName.InitSelectionItems(traitNames.ToArray(), true);

			var popNames = new List<string>(_popParams.GetPopParametersNames());
			_cbxSourcePopulation.InitSelectionItems(popNames.ToArray(), true);

			_sdsSource.InitState();
		}

		void UpdateState()
		{
			// The updater's class must carry a DescriptionAttribute; otherwise this returns null
			// and the next line throws.
			var descriptionAttribute = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(_updater.GetType(), typeof(DescriptionAttribute));
			_tbxFunction.Text = descriptionAttribute.Description;
			_cbxTgtAccumulatorName.SetSelection(_updater.TargetAccumulatorName, true);
			_cbxSrcAccumulatorName.SetSelection(_updater.SourceAccumulatorName, true);
			_cbxSrcTraitName.SetSelection(_updater.SourceTraitName, true);
			_cbxSourcePopulation.SetSelection(_updater.SourcePopulation, true);
			_sdsSource.UpdateState();
		}

		/// <summary>
		/// Writes the choice into the updater, then shows the traits tied to that accumulator and
		/// sets or clears the error text for this combo.
		/// </summary>
		void _cbxTgtAccumulatorName_SelectedIndexChanged(object sender, EventArgs e)
		{
			_updater.TargetAccumulatorName = _cbxTgtAccumulatorName.GetSelectionText();
			_tbxTgtTraits.Text = _updater.TargetAssociatedTraits;
			_vtt.SetValidation(_cbxTgtAccumulatorName, _updater.ValidTargetAccumulator());
		}

		void _cbxSrcAccumulatorName_SelectedIndexChanged(object sender, EventArgs e)
		{
			_updater.SourceAccumulatorName = _cbxSrcAccumulatorName.GetSelectionText();
			_tbxSrcTraits.Text = _updater.SourceAssociatedTraits;
			_vtt.SetValidation(_cbxSrcAccumulatorName, _updater.ValidSourceAccumulator());
		}

		void _cbxSrcTraitName_SelectedIndexChanged(object sender, EventArgs e)
		{
			_updater.SourceTraitName = _cbxSrcTraitName.GetSelectionText();
			_vtt.SetValidation(_cbxSrcTraitName, _updater.ValidSourceTrait());
		}

		void _cbxSourcePopulation_SelectedIndexChanged(object sender, EventArgs e)
		{
			_updater.SourcePopulation = _cbxSourcePopulation.GetSelectionText();
			_vtt.SetValidation(_cbxSourcePopulation, _updater.ValidSourcePopulation());
		}

		/// <summary>
		/// A new spatial data source refreshes the parameters list.
		/// </summary>
		void _sdsSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			_parametersCtrl.UpdateState();
		}

		/// <summary>
		/// The tooltip is switched on only when this control has error text, so valid fields show
		/// nothing on hover.
		/// </summary>
		void validation_MouseEnter(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			string toolTip = _vtt.GetToolTip(control);
			if (toolTip != "")
			{
				_vtt.Active = true;
				_vtt.Show(toolTip, control);
			}
		}

		void validation_MouseLeave(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			if (_vtt.Active)
			{
				_vtt.Hide(control);
			}
			// Turned off on every leave, so a tooltip only shows while the pointer is over an
			// invalid control.
			_vtt.Active = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}
		#endregion
	}
}
