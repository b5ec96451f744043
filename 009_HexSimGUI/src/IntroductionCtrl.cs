/*
 * Provides a tabbed editor panel for an Introduction event, binding its population, initial size,
 * placement source, stream-network settings, forced trait values and description to controls.
 * SetDataSource stores the event, fills the population list and binds the child controls, then
 * calls UpdateState, which copies every model value into the controls and refreshes the validation
 * tooltips. Change and Validated handlers write user edits back to the event, and the numeric
 * handlers then redisplay the model value, so a rejected entry reverts on screen. OnLoad runs
 * InitState so the spatial selectors know the scenario before the panel appears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;


namespace HexSimGUI
{
	public class IntroductionCtrl : HexSimEventCtrl
	{
		/// <summary>
		/// Event being edited; null until SetDataSource runs, and UpdateState does nothing while it
		/// is null.
		/// </summary>
		private Introduction _curEv;

		private System.ComponentModel.IContainer components;

        private ValidationToolTip _vtt;
		private TabControl _tabCtrl;
		private TabPage _tabProps;
        private TableLayoutPanel _tlpMain;
		private Label _lblPopulation;
        private DropDownStringSelectorCtrl _cbxPopulation;
        private TabPage _tabDescribe;
        private TextBox _tbxDescribe;
        private TabPage _tabLogData;
        private LogParametersCtrl _logParams;
        private Label _lblInitialSize;
        private Label _lblInitialPlacement;
        private NumIntBox _nbxInitialSize;
        private SpatialDataSourceCtrl _sdsInitialization;
        private ForcedTraitValueCtrl _ftvCtrl;
        private Label _lblStreamNetwork;
        private Label _lblNetworkInitProperty;
        private Label _lblNetworkInitThreshold;
        private NumDoubleBox _nbxNetworkInitMin;
        private DropDownStringSelectorCtrl _cbxNetworkInitProperty;

        /// <summary>
        /// Exposes the population selector through the base class, so code working with any event
        /// control can reach it.
        /// </summary>
        public override ComboBox PopComboBox
        {
            get
            {
                return _cbxPopulation;
            }
        }

        private SpatialDataSourceCtrl _sdsStreamNetwork;
        private NumDoubleBox _nbxNetworkInitMax;

        public IntroductionCtrl()
		{
			InitializeComponent();

            // The Output tab is detached at construction, so _logParams is still bound and
            // refreshed but the user never sees it.
            _tabCtrl.TabPages.Remove(_tabLogData);

        }


		public override void SetDataSource( object src, params object[] pars )
		{
            _curEv = (Introduction)src;
            // An event marked Permanent keeps its population, so the selector is disabled for it.
            _cbxPopulation.Enabled = !_curEv.Permanent;
            PopParametersMgr mgr = _curEv.TheScenario.PopParams;
            // Only population parameter sets registered for this event's concrete type are
            // offered.
            _cbxPopulation.InitSelectionItems(mgr.GetPopParametersNames(_curEv.GetType()));

            _sdsInitialization.SetDataSource(_curEv.InitializationSpatialData);
            _sdsStreamNetwork.SetDataSource(_curEv.StreamNetworkSpatialData);

            _logParams.SetDataSource(_curEv);

            UpdateState();
        }


        public override void InitState()
        {
            // The placement selector accepts an unspecified source and a population as input,
            // overriding the designer's AllowUnspecified of false; the stream-network selector
            // must have a source and rejects populations.
            _sdsInitialization.TheScenario = TheScenario;
            _sdsInitialization.AllowUnspecified = true;
            _sdsInitialization.AllowPopulationAsInput = true;
            _sdsInitialization.InitState();

            _sdsStreamNetwork.TheScenario = TheScenario;
            _sdsStreamNetwork.AllowUnspecified = false;
            _sdsStreamNetwork.AllowPopulationAsInput = false;
            _sdsStreamNetwork.InitState();
        }


		public override void UpdateState()
		{
            if (_curEv == null)
                return;

            _tbxDescribe.Text = _curEv.Description;

            _cbxPopulation.SetSelection( _curEv.PopulationName, false );
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());

            _nbxInitialSize.Number = (int)_curEv.InitialSize;

            _sdsInitialization.UpdateState();
            _sdsStreamNetwork.UpdateState();

            // The property list depends on the currently chosen stream network series, so it is
            // rebuilt on every refresh rather than once.
            UpdateStreamNetworkPropertySelector(_cbxNetworkInitProperty, _curEv.NetworkInitializationProperty);
            _vtt.SetValidation(_cbxNetworkInitProperty, _curEv.ValidNetworkInitializationProperty());


            _nbxNetworkInitMin.Number = _curEv.NetworkInitializationMin;
            _vtt.SetValidation(_nbxNetworkInitMin, _curEv.ValidNetworkInitializationMin());

            _nbxNetworkInitMax.Number = _curEv.NetworkInitializationMax;
            _vtt.SetValidation(_nbxNetworkInitMax, _curEv.ValidNetworkInitializationMax());


            // Forced trait values are rebound with the current population, so changing the
            // population refreshes the available traits.
            _ftvCtrl.SetDataSource(_curEv.ForcedTraitValues, _curEv.Population);

            _logParams.UpdateState();

            // Visibility is set last, after all values are loaded.
            TogglePopulationTypeDependentCtrls();
        }
 
        
        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }


        /// <summary>
        /// Combines the property names of the event's stream network series with the scenario's
        /// persistent stream data names; with no event or scenario the list stays empty.
        /// </summary>
        private void UpdateStreamNetworkPropertySelector(DropDownStringSelectorCtrl cbx, string selectedText)
        {
            List<string> syms = new List<string>();
            if (_curEv != null && _curEv.TheScenario != null)
            {
                StreamNetworksManager mgr = _curEv.TheScenario.WSMgr.SNMgr;
                syms.AddRange(mgr.GetPropertyNames(_curEv.StreamNetworkSpatialData.SeriesName));
                syms.AddRange(_curEv.TheScenario.GetPersistantStreamDataNames());
            }

            cbx.InitSelectionItems(syms, true);
            cbx.SetSelection(selectedText, true);
        }
        

        /// <summary>
        /// Aquatic populations are placed through a stream network with a property and range, so
        /// the hex placement row is hidden; other populations show only the placement row.
        /// </summary>
        private void TogglePopulationTypeDependentCtrls()
        {
            if (_curEv != null && _curEv.IsAquatic)
            {
                _lblInitialPlacement.Visible = false;
                _sdsInitialization.Visible = false;
                _lblStreamNetwork.Visible = true;
                _sdsStreamNetwork.Visible = true;
                _lblNetworkInitProperty.Visible = true;
                _cbxNetworkInitProperty.Visible = true;
                _lblNetworkInitThreshold.Visible = true;
                _nbxNetworkInitMin.Visible = true;
                _nbxNetworkInitMax.Visible = true;
            }
            else
            {
                _lblInitialPlacement.Visible = true;
                _sdsInitialization.Visible = true;
                _lblStreamNetwork.Visible = false;
                _sdsStreamNetwork.Visible = false;
                _lblNetworkInitProperty.Visible = false;
                _cbxNetworkInitProperty.Visible = false;
                _lblNetworkInitThreshold.Visible = false;
                _nbxNetworkInitMin.Visible = false;
                _nbxNetworkInitMax.Visible = false;
            }
        }


        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;
            if (cbx != null)
            {
                string popName = cbx.GetSelectionText();
                // Looks up the parameter set by the chosen name and reassigns it, then refreshes
                // everything because trait values and validation depend on the population.
                _curEv.Population = _curEv.TheScenario.PopParams[popName];
                UpdateState();
            }
        }


        private void _nbxInitialSize_Validated(object sender, EventArgs e)
        {
            // Negative input is ignored before the cast to uint; the box then shows the model
            // value, so typing -5 when InitialSize is 100 puts 100 back.
            if (_nbxInitialSize.Number >= 0)
                _curEv.InitialSize = (uint)_nbxInitialSize.Number;
            _nbxInitialSize.Number = (int)_curEv.InitialSize;
            _vtt.SetValidation(_nbxInitialSize, _curEv.ValidInitialSize());
        }


        private void _cbxNetworkInitProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            _curEv.NetworkInitializationProperty = _cbxNetworkInitProperty.GetSelectionText();
            _vtt.SetValidation(_cbxNetworkInitProperty, _curEv.ValidNetworkInitializationProperty());
        }


        private void _nbxNetworkInitMin_Validated(object sender, EventArgs e)
        {
            // Only negative minima are rejected here; the minimum is not compared with the
            // maximum.
            if (_nbxNetworkInitMin.Number >= 0.0)
                _curEv.NetworkInitializationMin = _nbxNetworkInitMin.Number;
            _nbxNetworkInitMin.Number = _curEv.NetworkInitializationMin;
            _vtt.SetValidation(_nbxNetworkInitMin, _curEv.ValidNetworkInitializationMin());
        }


        private void _nbxNetworkInitMax_Validated(object sender, EventArgs e)
        {
            // A maximum below the minimum box is rejected: with a minimum of 2.5, entering 1.0
            // leaves the stored maximum unchanged and restores it in the box.
            if (_nbxNetworkInitMax.Number >= _nbxNetworkInitMin.Number)
                _curEv.NetworkInitializationMax = _nbxNetworkInitMax.Number;
            _nbxNetworkInitMax.Number = _curEv.NetworkInitializationMax;
            _vtt.SetValidation(_nbxNetworkInitMax, _curEv.ValidNetworkInitializationMax());
        }


        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            _curEv.Description = _tbxDescribe.Text;
        }
        

        /// <summary>
        /// Shows the error tooltip only when a validation message has been set for the control
        /// under the mouse.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control cbx = (Control)sender;
            string tip = _vtt.GetToolTip(cbx);
            if (tip != "")
            {
                _vtt.Active = true;
                _vtt.Show(tip, cbx);
            }
        }


        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control cbx = (Control)sender;
            // The tooltip is deactivated on leave so it stays silent until the next mouse enter.
            if (_vtt.Active)
                _vtt.Hide( cbx );
            _vtt.Active = false;
        }


		protected override void OnLoad(EventArgs e)
		{
			// InitState must run before the base load so the spatial selectors have the scenario
			// when they first lay out.
			InitState();
			base.OnLoad( e );
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Builds a three-column table with the last column stretching; the forced trait control
		/// spans all columns in the percent-sized row, and the two range boxes share one row.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._lblInitialSize = new System.Windows.Forms.Label();
            this._lblInitialPlacement = new System.Windows.Forms.Label();
            this._nbxInitialSize = new HexSimGUIUtils.NumIntBox();
            this._ftvCtrl = new HexSimGUIUtils.ForcedTraitValueCtrl();
            this._sdsInitialization = new HexSimGUI.SpatialDataSourceCtrl();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._lblStreamNetwork = new System.Windows.Forms.Label();
            this._lblNetworkInitProperty = new System.Windows.Forms.Label();
            this._cbxNetworkInitProperty = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._lblNetworkInitThreshold = new System.Windows.Forms.Label();
            this._nbxNetworkInitMin = new HexSimGUIUtils.NumDoubleBox();
            this._sdsStreamNetwork = new HexSimGUI.SpatialDataSourceCtrl();
            this._nbxNetworkInitMax = new HexSimGUIUtils.NumDoubleBox();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new HexSimGUI.LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._vtt = new ValidationToolTip(this.components);
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpMain.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabLogData);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(388, 400);
            this._tabCtrl.TabIndex = 1;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpMain);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(380, 374);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpMain
            // 
            this._tlpMain.ColumnCount = 3;
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Controls.Add(this._lblPopulation, 0, 0);
            this._tlpMain.Controls.Add(this._lblInitialSize, 0, 2);
            this._tlpMain.Controls.Add(this._lblInitialPlacement, 0, 3);
            this._tlpMain.Controls.Add(this._nbxInitialSize, 1, 2);
            this._tlpMain.Controls.Add(this._ftvCtrl, 0, 8);
            this._tlpMain.Controls.Add(this._sdsInitialization, 1, 3);
            this._tlpMain.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlpMain.Controls.Add(this._lblStreamNetwork, 0, 4);
            this._tlpMain.Controls.Add(this._lblNetworkInitProperty, 0, 5);
            this._tlpMain.Controls.Add(this._cbxNetworkInitProperty, 1, 5);
            this._tlpMain.Controls.Add(this._lblNetworkInitThreshold, 0, 6);
            this._tlpMain.Controls.Add(this._nbxNetworkInitMin, 1, 6);
            this._tlpMain.Controls.Add(this._sdsStreamNetwork, 1, 4);
            this._tlpMain.Controls.Add(this._nbxNetworkInitMax, 2, 6);
            this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpMain.Location = new System.Drawing.Point(3, 3);
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 9;
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpMain.Size = new System.Drawing.Size(374, 368);
            this._tlpMain.TabIndex = 0;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 7);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 7;
            this._lblPopulation.Text = "Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblInitialSize
            // 
            this._lblInitialSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblInitialSize.AutoSize = true;
            this._lblInitialSize.Location = new System.Drawing.Point(3, 45);
            this._lblInitialSize.Name = "_lblInitialSize";
            this._lblInitialSize.Size = new System.Drawing.Size(57, 13);
            this._lblInitialSize.TabIndex = 8;
            this._lblInitialSize.Text = "Individuals";
            this._lblInitialSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblInitialPlacement
            // 
            this._lblInitialPlacement.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblInitialPlacement.AutoSize = true;
            this._lblInitialPlacement.Location = new System.Drawing.Point(3, 73);
            this._lblInitialPlacement.Name = "_lblInitialPlacement";
            this._lblInitialPlacement.Size = new System.Drawing.Size(57, 13);
            this._lblInitialPlacement.TabIndex = 9;
            this._lblInitialPlacement.Text = "Placement";
            this._lblInitialPlacement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxInitialSize
            // 
            this._nbxInitialSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxInitialSize.Location = new System.Drawing.Point(92, 42);
            this._nbxInitialSize.Name = "_nbxInitialSize";
            this._nbxInitialSize.Number = 0;
            this._nbxInitialSize.Size = new System.Drawing.Size(80, 20);
            this._nbxInitialSize.TabIndex = 1;
            this._nbxInitialSize.Text = "0";
            this._nbxInitialSize.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxInitialSize.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxInitialSize.Validated += new System.EventHandler(this._nbxInitialSize_Validated);
            // 
            // _ftvCtrl
            // 
            this._tlpMain.SetColumnSpan(this._ftvCtrl, 3);
            this._ftvCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ftvCtrl.Location = new System.Drawing.Point(3, 189);
            this._ftvCtrl.Name = "_ftvCtrl";
            this._ftvCtrl.Size = new System.Drawing.Size(368, 176);
            this._ftvCtrl.TabIndex = 6;
            // 
            // _sdsInitialization
            // 
            this._sdsInitialization.AllowPopulationAsInput = true;
            this._sdsInitialization.AllowUnspecified = false;
            this._sdsInitialization.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpMain.SetColumnSpan(this._sdsInitialization, 2);
            this._sdsInitialization.EmptyStringText = ">>> Random <<<";
            this._sdsInitialization.Location = new System.Drawing.Point(92, 68);
            this._sdsInitialization.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this._sdsInitialization.Name = "_sdsInitialization";
            this._sdsInitialization.Size = new System.Drawing.Size(274, 23);
            this._sdsInitialization.TabIndex = 2;
            this._sdsInitialization.TheScenario = null;
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpMain.SetColumnSpan(this._cbxPopulation, 2);
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(92, 3);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(279, 21);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblStreamNetwork
            // 
            this._lblStreamNetwork.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStreamNetwork.AutoSize = true;
            this._lblStreamNetwork.Location = new System.Drawing.Point(3, 101);
            this._lblStreamNetwork.Name = "_lblStreamNetwork";
            this._lblStreamNetwork.Size = new System.Drawing.Size(83, 13);
            this._lblStreamNetwork.TabIndex = 10;
            this._lblStreamNetwork.Text = "Stream Network";
            this._lblStreamNetwork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblNetworkInitProperty
            // 
            this._lblNetworkInitProperty.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNetworkInitProperty.AutoSize = true;
            this._lblNetworkInitProperty.Location = new System.Drawing.Point(3, 128);
            this._lblNetworkInitProperty.Name = "_lblNetworkInitProperty";
            this._lblNetworkInitProperty.Size = new System.Drawing.Size(46, 13);
            this._lblNetworkInitProperty.TabIndex = 11;
            this._lblNetworkInitProperty.Text = "Property";
            this._lblNetworkInitProperty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxNetworkInitProperty
            // 
            this._cbxNetworkInitProperty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpMain.SetColumnSpan(this._cbxNetworkInitProperty, 2);
            this._cbxNetworkInitProperty.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxNetworkInitProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxNetworkInitProperty.EmptyStringText = ">>> None Selected <<<";
            this._cbxNetworkInitProperty.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNetworkInitProperty.FormattingEnabled = true;
            this._cbxNetworkInitProperty.Location = new System.Drawing.Point(92, 124);
            this._cbxNetworkInitProperty.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this._cbxNetworkInitProperty.Name = "_cbxNetworkInitProperty";
            this._cbxNetworkInitProperty.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNetworkInitProperty.Size = new System.Drawing.Size(274, 21);
            this._cbxNetworkInitProperty.TabIndex = 4;
            this._cbxNetworkInitProperty.SelectedIndexChanged += new System.EventHandler(this._cbxNetworkInitProperty_SelectedIndexChanged);
            this._cbxNetworkInitProperty.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxNetworkInitProperty.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblNetworkInitThreshold
            // 
            this._lblNetworkInitThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNetworkInitThreshold.AutoSize = true;
            this._lblNetworkInitThreshold.Location = new System.Drawing.Point(3, 154);
            this._lblNetworkInitThreshold.Name = "_lblNetworkInitThreshold";
            this._lblNetworkInitThreshold.Size = new System.Drawing.Size(39, 13);
            this._lblNetworkInitThreshold.TabIndex = 12;
            this._lblNetworkInitThreshold.Text = "Range";
            this._lblNetworkInitThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxNetworkInitMin
            // 
            this._nbxNetworkInitMin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxNetworkInitMin.AutoFormat = false;
            this._nbxNetworkInitMin.Decimals = 4;
            this._nbxNetworkInitMin.Location = new System.Drawing.Point(92, 151);
            this._nbxNetworkInitMin.Name = "_nbxNetworkInitMin";
            this._nbxNetworkInitMin.Number = 0D;
            this._nbxNetworkInitMin.Size = new System.Drawing.Size(100, 20);
            this._nbxNetworkInitMin.TabIndex = 5;
            this._nbxNetworkInitMin.Text = "0.0000";
            this._nbxNetworkInitMin.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxNetworkInitMin.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNetworkInitMin.Validated += new System.EventHandler(this._nbxNetworkInitMin_Validated);
            // 
            // _sdsStreamNetwork
            // 
            this._sdsStreamNetwork.AllowPopulationAsInput = true;
            this._sdsStreamNetwork.AllowUnspecified = false;
            this._sdsStreamNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpMain.SetColumnSpan(this._sdsStreamNetwork, 2);
            this._sdsStreamNetwork.EmptyStringText = ">>> None Selected <<<";
            this._sdsStreamNetwork.Location = new System.Drawing.Point(92, 97);
            this._sdsStreamNetwork.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this._sdsStreamNetwork.Name = "_sdsStreamNetwork";
            this._sdsStreamNetwork.Size = new System.Drawing.Size(274, 21);
            this._sdsStreamNetwork.TabIndex = 3;
            this._sdsStreamNetwork.TheScenario = null;
            // 
            // _nbxNetworkInitMax
            // 
            this._nbxNetworkInitMax.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxNetworkInitMax.AutoFormat = false;
            this._nbxNetworkInitMax.Decimals = 4;
            this._nbxNetworkInitMax.Location = new System.Drawing.Point(198, 151);
            this._nbxNetworkInitMax.Name = "_nbxNetworkInitMax";
            this._nbxNetworkInitMax.Number = 0D;
            this._nbxNetworkInitMax.Size = new System.Drawing.Size(100, 20);
            this._nbxNetworkInitMax.TabIndex = 14;
            this._nbxNetworkInitMax.Text = "0.0000";
            this._nbxNetworkInitMax.Validated += new System.EventHandler(this._nbxNetworkInitMax_Validated);
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(380, 374);
            this._tabLogData.TabIndex = 2;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(374, 368);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(380, 374);
            this._tabDescribe.TabIndex = 1;
            this._tabDescribe.Text = "Description";
            this._tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _tbxDescribe
            // 
            this._tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbxDescribe.Location = new System.Drawing.Point(3, 3);
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbxDescribe.Size = new System.Drawing.Size(374, 368);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            // 
            // IntroductionCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "IntroductionCtrl";
            this.Size = new System.Drawing.Size(388, 400);
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlpMain.ResumeLayout(false);
            this._tlpMain.PerformLayout();
            this._tabLogData.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this.ResumeLayout(false);

		}
    }
}
