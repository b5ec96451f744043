/*
 * Edits one PlantDynamics event held in _curEv. SetDataSource binds the event, fills the pickers
 * and child editors, then calls UpdateState, which copies the event's values back into the
 * controls and rebuilds the ones that depend on the population, the patch map and pollen. The
 * change handlers write each user edit straight into _curEv and re-run the matching update helper,
 * so they assume SetDataSource has already run. OnLoad calls InitState, which passes the scenario
 * to the children that need it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SpatialGraphics;

using HexSimGUIUtils;
using HexSimDomain;

using HexSimGUI.Properties;

namespace HexSimGUI
{
    public partial class PlantDynamicsCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// The event being edited. It stays null until SetDataSource runs, and UpdateState returns
        /// early while it is null.
        /// </summary>
        private PlantDynamics _curEv = null;

        /// <summary>
        /// Hands the population combo box to the base class instead of exposing the field.
        /// </summary>
        public override ComboBox PopComboBox
        {
            get { return _cbxPopulation; }
        }

        public PlantDynamicsCtrl()
        {
            InitializeComponent();

            // Set here because the designer leaves both header texts empty.
            _pfdOvuleFertilization.KeyHeaderText = "Pollen Per Hexagon";
            _pfdOvuleFertilization.ValHeaderText = "Fertilization Rate ( % )";

            string tlcFontName = "Arial Unicode MS";

            string wordWrappedTopLeftCell = "From Patch ID ⇒\nTo Patch ID⇓";
            string nonWordWrappedTopLeftCell = "From Patch ID ->\nTo Patch ID -v";

            // The arrow-glyph header is used only when a grid reports its top-left font as exactly
            // "Arial Unicode MS". Any other font name gets the plain ASCII text.
            bool defaultFontFound = _ikmPollenMove.TopLeftCellFont() == tlcFontName;
            _ikmPollenMove.SetTopLeftCell(defaultFontFound ? wordWrappedTopLeftCell : nonWordWrappedTopLeftCell);
            defaultFontFound = _ikmSeedMove.TopLeftCellFont() == tlcFontName;
            _ikmSeedMove.SetTopLeftCell(defaultFontFound ? wordWrappedTopLeftCell : nonWordWrappedTopLeftCell);
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            // A direct cast, so any src that is not a PlantDynamics throws InvalidCastException.
            // The pars argument is not read.
            _curEv = (PlantDynamics)src;

            // Set large & display threshold.
            string sz = HexSimGUI.BaseForm.GetPreference( "//PlantDynamics/LargeMatrixThreshold" );
            // An empty preference falls back to 100. Otherwise the text must parse as an int, or
            // int.Parse throws. For example, "250" gives a threshold of 250.
            _curEv.LargeMatrixThreshold = sz == "" ? 100 : int.Parse(sz);

            //
            // Population
            //
            PopParametersMgr ppMgr = _curEv.TheScenario.PopParams;
            // Only population names registered for this event's runtime type are offered.
            _cbxPopulation.InitSelectionItems( ppMgr.GetPopParametersNames( _curEv.GetType() ) );
            
            //
            // Fertilization Strategy
            //
            _cbxFertilizationStrategy.InitSelectionItems(typeof(PlantDynamics.FertilizationStrategy));

            _tcdPollen.SetDataSource( _curEv.PollenProductionData, 0, 0 );

            _tcdOvule.SetDataSource( _curEv.OvuleProductionData, 0, 0 );

            _pfdOvuleFertilization.SetDataSource( _curEv.OvuleFertilizationData );

            // Both grids get word wrapping when the pollen matrix has no more columns than the
            // threshold. With a threshold of 100, 80 columns turns wrapping on and 150 leaves it
            // off. The seed grid follows the pollen column count.
            bool wordWrapping = false;
            int mxCols = _curEv.PollenMovementData.NumberOfColumns;
            if ( mxCols <= _curEv.LargeMatrixThreshold )
            {
                wordWrapping = true;
            }

            _ikmPollenMove.SetDataSource( _curEv.PollenMovementData, wordWrapping );
            _ikmSeedMove.SetDataSource( _curEv.SeedMovementData, wordWrapping );

            // context menu
            ToolStripMenuItem m1 = new ToolStripMenuItem("Validate", null, ValidatePollenMovementMatrix);
            _ikmPollenMove.AddContextMenuItem(m1);
            ToolStripMenuItem m2 = new ToolStripMenuItem("Validate", null, ValidateSeedMovementMatrix);
            _ikmSeedMove.AddContextMenuItem(m2);

            // spatial data
            _sdsPatch.SetDataSource(_curEv.PatchSpatialData);

            _logParams.SetDataSource(_curEv);

            // Runs last so every control shows the event that was just bound.
            UpdateState();
        }

        /// <summary>
        /// Checks only res.Status from the event's pollen movement check. The result's other
        /// contents are not shown to the user.
        /// </summary>
        private void ValidatePollenMovementMatrix( object sender, EventArgs e )
        {
            MethodResult res = _curEv.ValidMovementMatrix(PlantDynamics.MoveAspect.Pollen);
            if (res.Status == false)
                MessageBox.Show("Pollen movement matrix invalid.  Import from valid source.");
            else
                MessageBox.Show("Pollen movement matrix valid.");
        }

        /// <summary>
        /// Same as the pollen check, but for the seed movement aspect.
        /// </summary>
        private void ValidateSeedMovementMatrix(object sender, EventArgs e)
        {
            MethodResult res = _curEv.ValidMovementMatrix(PlantDynamics.MoveAspect.Seed);
            if (res.Status == false)
                MessageBox.Show("Seed movement matrix invalid.  Import from valid source.");
            else
                MessageBox.Show("Seed movement matrix valid.");
        }

        /// <summary>
        /// Passes the base class's TheScenario to the patch selector, the fertilization function
        /// editor and both movement grids. The patch selector also re-initialises itself.
        /// </summary>
        public override void InitState()
        {
            _sdsPatch.TheScenario = TheScenario;
            _sdsPatch.InitState();

            _pfdOvuleFertilization.TheScenario = TheScenario;

            _ikmPollenMove.TheScenario = TheScenario;
            _ikmSeedMove.TheScenario = TheScenario;
        }

        public override void UpdateState()
        {
            // Guards against a refresh before any event is bound.
            if (_curEv == null) return;

            _tbxDescribe.Text = _curEv.Description;


            // Pollen Production
            _ckbSimulatePollen.Checked = _curEv.SimulatePollen;
            _cbxFertilizationStrategy.SetSelection(_curEv.SelectedFertilizationStrategy);
            _vtt.SetValidation(_cbxFertilizationStrategy, _curEv.ValidSelectedFertilizationStrategy());

            UpdatePopulationRelatedCtrlsState();

            // if spatial map wasn't re-selected by the user, 
            // We need to update the movement grids - in case the scenario that we're
            // displaying has been updated by one of the steps (e.g. creating patch
            // matrix in one step and using it (before display refresh) in the next step.
            bool spatialSeriesNameChanged = _sdsPatch.SeriesName != _curEv.PatchSpatialData.SeriesName;
            
            _sdsPatch.UpdateState();
            if (spatialSeriesNameChanged == false)
            {
                UpdateSpatialDataRelatedState();
            }
            
            _pfdOvuleFertilization.UpdateState();

            _logParams.UpdateState();

            UpdatePollenRelatedCtrls();
        }
        
        /// <summary>
        /// Delegates straight to the event, so SetDataSource must already have run.
        /// </summary>
        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }

        #region Private Method(s) - Update

        /// <summary>
        /// The trait grids are rebound because their data belongs to the chosen population. Both
        /// accumulator lists are rebuilt from the population's accumulator names. With no
        /// population, both lists are empty.
        /// </summary>
        private void UpdatePopulationRelatedCtrlsState()
        {
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());

            _tcdPollen.SetDataSource(_curEv.PollenProductionData, 0, 0);
            _tcdOvule.SetDataSource(_curEv.OvuleProductionData, 0, 0);

            string[] accuNames = (_curEv.Population != null) ? _curEv.Population.AccumulatorData.AccumulatorNames : new string[0];
            _cbxInputFertilizedFractionAccumulator.InitSelectionItems(accuNames, true);
            _cbxInputFertilizedFractionAccumulator.SetSelection(_curEv.InputAccumulatorName, true);
            _vtt.SetValidation(_cbxInputFertilizedFractionAccumulator, _curEv.ValidAccumulator());

            _cbxOutputFertilizedFractionAccumulator.InitSelectionItems(accuNames, true);
            _cbxOutputFertilizedFractionAccumulator.SetSelection(_curEv.OutputAccumulatorName, true);
            _vtt.SetValidation(_cbxInputFertilizedFractionAccumulator, _curEv.ValidAccumulator());
        }

        /// <summary>
        /// Titles show the selected map name. The grids keep their data only while the pollen patch
        /// matrix has no more columns than the threshold. Otherwise both grids are bound without
        /// wrapping, cleared, and tagged. For example, with a threshold of 100 and 120 columns, a
        /// title reads "( map ) NOT DISPLAYED". The seed grid follows the pollen matrix size.
        /// </summary>
        private void UpdateSpatialDataRelatedState()
        {
            _ikmPollenMove.RightSideTitle = getSdsSelectionText();
            _ikmSeedMove.RightSideTitle = getSdsSelectionText();

            if (_curEv.GetPatchMatrix(PlantDynamics.MoveAspect.Pollen).NumberOfColumns <= _curEv.LargeMatrixThreshold)
            {
                _ikmPollenMove.SetDataSource(_curEv.PollenMovementData, true);
                _ikmSeedMove.SetDataSource(_curEv.SeedMovementData, true);
            }
            else
            {
                _ikmPollenMove.SetDataSource(_curEv.PollenMovementData, false);
                _ikmSeedMove.SetDataSource(_curEv.SeedMovementData, false);

                _ikmPollenMove.ClearDgv();
                _ikmSeedMove.ClearDgv();

                _ikmPollenMove.RightSideTitle += " NOT DISPLAYED";
                _ikmSeedMove.RightSideTitle += " NOT DISPLAYED";
            }
        }

        /// <summary>
        /// Every pollen-dependent control follows IsPollenDataActive. When it is false, the pollen
        /// trait panel collapses, the fertilization function and output accumulator are disabled,
        /// and the pollen movement tab is removed.
        /// </summary>
        private void UpdatePollenRelatedCtrls()
        {

            _tcdPollen.Enabled = _curEv.IsPollenDataActive;
            _splMain.Panel1Collapsed = !_curEv.IsPollenDataActive;

            _pfdOvuleFertilization.Enabled = _curEv.IsPollenDataActive;
            _pfdOvuleFertilization.UpdateState();

            // Index 2 puts the tab back after Properties and Ovule Fertilization, which matches
            // the designer's tab order.
            ToggleTabPageVisibility(_tabPollenMove, _curEv.IsPollenDataActive, 2 );

            _pfdOvuleFertilization.Enabled = _curEv.IsPollenDataActive;

            bool itemsOn = _curEv.IsPollenDataActive;
            _lblOutputFertilizedFractionAccumulator.Enabled = itemsOn;
            _cbxOutputFertilizedFractionAccumulator.Enabled = itemsOn;

            _vtt.SetValidation(_cbxFertilizationStrategy, _curEv.ValidSelectedFertilizationStrategy());
        }

        private void UpdateSimulatePollenCtrlState()
        {
            _ckbSimulatePollen.Enabled = _curEv.IsSimulatePollenActive;
        }
        
        /// <summary>
        /// Inserts only when the page is absent and removes only when it is present, so repeated
        /// calls change nothing. The removed TabPage stays referenced by its field, so it can be
        /// reinserted later.
        /// </summary>
        private void ToggleTabPageVisibility( TabPage tabPage, bool visible, int insertPos )
        {
            if ( visible )
            {
                if ( !_tabCtrl.TabPages.Contains( tabPage ) )
                {
                    _tabCtrl.TabPages.Insert( insertPos, tabPage );
                }
            }
            else
            {
                if ( _tabCtrl.TabPages.Contains( tabPage ) )
                {
                    _tabCtrl.TabPages.Remove( tabPage );
                }
            }
        }


#endregion

        #region Control Events

        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl comboBox = sender as DropDownStringSelectorCtrl;

            if (comboBox != null)
            {
                // Looks up the population by its displayed name, then refreshes the controls that
                // depend on it.
                string pop = comboBox.GetSelectionText();
                _curEv.Population = _curEv.TheScenario.PopParams[pop];
                UpdatePopulationRelatedCtrlsState();
            }
        }

        private void _cbxFertilizationStrategy_SelectedIndexChanged(object sender, EventArgs e)
        {
            object val = _cbxFertilizationStrategy.GetSelectionValue();
            // No selection is stored as FertilizationStrategy.CrossPollinationOnly.
            _curEv.SelectedFertilizationStrategy = val != null ? (PlantDynamics.FertilizationStrategy)val : PlantDynamics.FertilizationStrategy.CrossPollinationOnly;
            // Runs after the strategy is stored, so both helpers read the updated event.
            UpdateSimulatePollenCtrlState();
            UpdatePollenRelatedCtrls();
            _vtt.SetValidation(_cbxFertilizationStrategy, _curEv.ValidSelectedFertilizationStrategy());
        }

        private void _sdsPatch_SelectedIndexChanged( object sender, EventArgs e )
        {
            // RowsAdded handling is switched off while the grids are rebound, so the rebuild does
            // not trigger it. It is then rewired and the row headers are refreshed.
            _ikmPollenMove.UnwireRowsAdded();
            _ikmSeedMove.UnwireRowsAdded();

            UpdateSpatialDataRelatedState();

            _ikmPollenMove.WireRowsAdded();
            _ikmSeedMove.WireRowsAdded();

            _ikmPollenMove.UpdateRowHeaders();
            _ikmSeedMove.UpdateRowHeaders();
        }

        private string getSdsSelectionText()
        {
            // Stays empty only when _sdsPatch is null. A series named "patches" gives "( patches
            // )", and a null or empty name gives "( No Map Selected )".
            string txt = "";
            if (_sdsPatch != null)
            {
                txt = String.IsNullOrEmpty(_sdsPatch.SeriesName) ? "( No Map Selected )" : "( " + _sdsPatch.SeriesName + " )";
            }
            return txt;
        }

        private void _ckbSimulatePollen_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the flag first, because UpdatePollenRelatedCtrls reads IsPollenDataActive
            // from the event.
            _curEv.SimulatePollen = _ckbSimulatePollen.Checked;
            UpdatePollenRelatedCtrls();
        }

        private void _cbxInputFertilizedFractionAccumulator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the selected display text as the accumulator name.
            _curEv.InputAccumulatorName = _cbxInputFertilizedFractionAccumulator.GetSelectionText();
        }

        private void _cbxOutputFertilizedFractionAccumulator_SelectedIndexChanged(object sender, EventArgs e)
        {
            _curEv.OutputAccumulatorName = _cbxOutputFertilizedFractionAccumulator.GetSelectionText();
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // Validated fires only after focus leaves and validation succeeds, so the description
            // is written once per edit, not per keystroke.
            _curEv.Description = _tbxDescribe.Text;
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, so the children have the scenario before Load subscribers
            // run.
            InitState();
            base.OnLoad(e);
        }

        /// <summary>
        /// Shows the tooltip only when this control has non-empty validation text. The tooltip is
        /// activated just for the hover.
        /// </summary>
        private void validation_MouseEnter( object sender, EventArgs e )
        {
            Control sendCtrl = (Control)sender;
            string vtxt = _vtt.GetToolTip(sendCtrl);
            if ( vtxt != "" )
            {
                _vtt.Active = true;
                _vtt.Show( vtxt, sendCtrl );
            }
        }

        private void validation_MouseLeave( object sender, EventArgs e )
        {
            Control sendCtrl = (Control)sender;
            if ( _vtt.Active )
            {
                _vtt.Hide(sendCtrl);
            }

            // Always deactivated on leave, so the tooltip cannot pop up on its own between hovers.
            _vtt.Active = false;
        }
    }
}
