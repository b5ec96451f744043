using System.Windows.Forms;
using HexSimGUIUtils;

namespace HexSimGUI {
    partial class PopParametersCtrl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._tlpProps = new System.Windows.Forms.TableLayoutPanel();
            this._lblInitialSize = new System.Windows.Forms.Label();
            this._gbxExclusion = new System.Windows.Forms.GroupBox();
            this._tlpExclusion = new System.Windows.Forms.TableLayoutPanel();
            this._sdsExclusion = new HexSimGUI.SpatialDataSourceCtrl();
            this._rbnExcludeNonZero = new System.Windows.Forms.RadioButton();
            this._rbnExcludeZero = new System.Windows.Forms.RadioButton();
            this._nbxInitialSize = new HexSimGUIUtils.NumIntBox();
            this._lblInitialization = new System.Windows.Forms.Label();
            this._sdsInitialization = new HexSimGUI.SpatialDataSourceCtrl();
            this._ckbGenetics = new System.Windows.Forms.CheckBox();
            this._ckbUseLinkage = new System.Windows.Forms.CheckBox();
            this._lblPopulationType = new System.Windows.Forms.Label();
            this._lblStreamNetwork = new System.Windows.Forms.Label();
            this._sdsStreamNetwork = new HexSimGUI.SpatialDataSourceCtrl();
            this._lblNetworkInitProperty = new System.Windows.Forms.Label();
            this._lblNetworkInitThreshold = new System.Windows.Forms.Label();
            this._cbxNetworkInitProperty = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._nbxNetworkInitMin = new HexSimGUIUtils.NumDoubleBox();
            this._lblMatePopulation = new System.Windows.Forms.Label();
            this._cbxMatePopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._nbxNetworkInitMax = new HexSimGUIUtils.NumDoubleBox();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tabRange = new System.Windows.Forms.TabPage();
            this._tlpRange = new System.Windows.Forms.TableLayoutPanel();
            this._btnCopyRangeTo = new System.Windows.Forms.Button();
            this._btnCopyRangeFrom = new System.Windows.Forms.Button();
            this._rangeCtrl = new HexSimGUI.RangeParametersCtrl();
            this._tabTraits = new System.Windows.Forms.TabPage();
            this._tlpTraits = new System.Windows.Forms.TableLayoutPanel();
            this._traitsCtrl = new HexSimGUI.TraitsCtrl();
            this._splTraits = new System.Windows.Forms.SplitContainer();
            this._accumulatorsCtrl = new HexSimGUI.AccumulatorsCtrl();
            this._geneticsCtrl = new HexSimGUI.GeneticsCtrl();
            this._tabAffinities = new System.Windows.Forms.TabPage();
            this._tlpAffinities = new System.Windows.Forms.TableLayoutPanel();
            this._affinitiesCtrl = new HexSimGUI.AffinitiesCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._dscDescribe = new HexSimGUI.DescriptionCtrl();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tlpProps.SuspendLayout();
            this._gbxExclusion.SuspendLayout();
            this._tlpExclusion.SuspendLayout();
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tabRange.SuspendLayout();
            this._tlpRange.SuspendLayout();
            this._tabTraits.SuspendLayout();
            this._tlpTraits.SuspendLayout();
            this._splTraits.Panel1.SuspendLayout();
            this._splTraits.Panel2.SuspendLayout();
            this._splTraits.SuspendLayout();
            this._tabAffinities.SuspendLayout();
            this._tlpAffinities.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlpProps
            // 
            this._tlpProps.ColumnCount = 4;
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tlpProps.Controls.Add(this._lblInitialSize, 0, 2);
            this._tlpProps.Controls.Add(this._gbxExclusion, 0, 8);
            this._tlpProps.Controls.Add(this._nbxInitialSize, 1, 2);
            this._tlpProps.Controls.Add(this._lblInitialization, 0, 3);
            this._tlpProps.Controls.Add(this._sdsInitialization, 1, 3);
            this._tlpProps.Controls.Add(this._ckbGenetics, 0, 10);
            this._tlpProps.Controls.Add(this._ckbUseLinkage, 0, 11);
            this._tlpProps.Controls.Add(this._lblPopulationType, 0, 1);
            this._tlpProps.Controls.Add(this._lblStreamNetwork, 0, 5);
            this._tlpProps.Controls.Add(this._sdsStreamNetwork, 1, 5);
            this._tlpProps.Controls.Add(this._lblNetworkInitProperty, 0, 6);
            this._tlpProps.Controls.Add(this._lblNetworkInitThreshold, 0, 7);
            this._tlpProps.Controls.Add(this._cbxNetworkInitProperty, 1, 6);
            this._tlpProps.Controls.Add(this._nbxNetworkInitMin, 1, 7);
            this._tlpProps.Controls.Add(this._lblMatePopulation, 0, 4);
            this._tlpProps.Controls.Add(this._cbxMatePopulation, 1, 4);
            this._tlpProps.Controls.Add(this._nbxNetworkInitMax, 2, 7);
            this._tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpProps.Location = new System.Drawing.Point(3, 3);
            this._tlpProps.Name = "_tlpProps";
            this._tlpProps.RowCount = 13;
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.Size = new System.Drawing.Size(406, 425);
            this._tlpProps.TabIndex = 0;
            // 
            // _lblInitialSize
            // 
            this._lblInitialSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblInitialSize.AutoSize = true;
            this._lblInitialSize.Location = new System.Drawing.Point(3, 43);
            this._lblInitialSize.Name = "_lblInitialSize";
            this._lblInitialSize.Size = new System.Drawing.Size(142, 17);
            this._lblInitialSize.TabIndex = 10;
            this._lblInitialSize.Text = "Initial Population Size";
            // 
            // _gbxExclusion
            // 
            this._tlpProps.SetColumnSpan(this._gbxExclusion, 3);
            this._gbxExclusion.Controls.Add(this._tlpExclusion);
            this._gbxExclusion.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gbxExclusion.Location = new System.Drawing.Point(3, 237);
            this._gbxExclusion.Margin = new System.Windows.Forms.Padding(3, 27, 3, 3);
            this._gbxExclusion.Name = "_gbxExclusion";
            this._gbxExclusion.Size = new System.Drawing.Size(376, 90);
            this._gbxExclusion.TabIndex = 3;
            this._gbxExclusion.TabStop = false;
            this._gbxExclusion.Text = "Exclusion Series (only time step 1 will be used)";
            // 
            // _tlpExclusion
            // 
            this._tlpExclusion.ColumnCount = 1;
            this._tlpExclusion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpExclusion.Controls.Add(this._sdsExclusion, 0, 0);
            this._tlpExclusion.Controls.Add(this._rbnExcludeNonZero, 0, 2);
            this._tlpExclusion.Controls.Add(this._rbnExcludeZero, 0, 1);
            this._tlpExclusion.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpExclusion.Location = new System.Drawing.Point(3, 16);
            this._tlpExclusion.Name = "_tlpExclusion";
            this._tlpExclusion.RowCount = 4;
            this._tlpExclusion.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpExclusion.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpExclusion.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpExclusion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpExclusion.Size = new System.Drawing.Size(370, 71);
            this._tlpExclusion.TabIndex = 0;
            // 
            // _sdsExclusion
            // 
            this._sdsExclusion.AllowPopulationAsInput = true;
            this._sdsExclusion.AllowUnspecified = false;
            this._sdsExclusion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._sdsExclusion.EmptyStringText = ">>> None Selected <<<";
            this._sdsExclusion.Location = new System.Drawing.Point(3, 3);
            this._sdsExclusion.Name = "_sdsExclusion";
            this._sdsExclusion.Size = new System.Drawing.Size(364, 21);
            this._sdsExclusion.TabIndex = 0;
            this._sdsExclusion.TheScenario = null;
            this._sdsExclusion.SelectedIndexChanged += new HexSimGUI.SpatialDataSourceCtrl.SelectedIndexChangedHandler(this._sdsExclusion_SelectedIndexChanged);
            // 
            // _rbnExcludeNonZero
            // 
            this._rbnExcludeNonZero.AutoSize = true;
            this._rbnExcludeNonZero.Location = new System.Drawing.Point(3, 57);
            this._rbnExcludeNonZero.Name = "_rbnExcludeNonZero";
            this._rbnExcludeNonZero.Size = new System.Drawing.Size(248, 21);
            this._rbnExcludeNonZero.TabIndex = 2;
            this._rbnExcludeNonZero.Text = "Exclude Hexagons Exceeding Zero";
            this._rbnExcludeNonZero.UseVisualStyleBackColor = true;
            this._rbnExcludeNonZero.CheckedChanged += new System.EventHandler(this._rbnExcludeNonZero_CheckedChanged);
            // 
            // _rbnExcludeZero
            // 
            this._rbnExcludeZero.AutoSize = true;
            this._rbnExcludeZero.Checked = true;
            this._rbnExcludeZero.Location = new System.Drawing.Point(3, 30);
            this._rbnExcludeZero.Name = "_rbnExcludeZero";
            this._rbnExcludeZero.Size = new System.Drawing.Size(228, 21);
            this._rbnExcludeZero.TabIndex = 1;
            this._rbnExcludeZero.TabStop = true;
            this._rbnExcludeZero.Text = "Exclude Zero-Valued Hexagons";
            this._rbnExcludeZero.UseVisualStyleBackColor = true;
            this._rbnExcludeZero.CheckedChanged += new System.EventHandler(this._rbnExcludeZero_CheckedChanged);
            // 
            // _nbxInitialSize
            // 
            this._nbxInitialSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxInitialSize.Location = new System.Drawing.Point(190, 41);
            this._nbxInitialSize.Name = "_nbxInitialSize";
            this._nbxInitialSize.Number = 0;
            this._nbxInitialSize.Size = new System.Drawing.Size(100, 22);
            this._nbxInitialSize.TabIndex = 0;
            this._nbxInitialSize.Text = "0";
            this._nbxInitialSize.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxInitialSize.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxInitialSize.Validated += new System.EventHandler(this._nbxInitialSize_Validated);
            // 
            // _lblInitialization
            // 
            this._lblInitialization.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lblInitialization.AutoSize = true;
            this._lblInitialization.Location = new System.Drawing.Point(3, 71);
            this._lblInitialization.Name = "_lblInitialization";
            this._lblInitialization.Size = new System.Drawing.Size(181, 17);
            this._lblInitialization.TabIndex = 13;
            this._lblInitialization.Text = "Initial Population Placement";
            // 
            // _sdsInitialization
            // 
            this._sdsInitialization.AllowPopulationAsInput = true;
            this._sdsInitialization.AllowUnspecified = false;
            this._sdsInitialization.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpProps.SetColumnSpan(this._sdsInitialization, 2);
            this._sdsInitialization.EmptyStringText = ">>> Random <<<";
            this._sdsInitialization.Location = new System.Drawing.Point(190, 69);
            this._sdsInitialization.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this._sdsInitialization.Name = "_sdsInitialization";
            this._sdsInitialization.Size = new System.Drawing.Size(184, 21);
            this._sdsInitialization.TabIndex = 1;
            this._sdsInitialization.TheScenario = null;
            // 
            // _ckbGenetics
            // 
            this._ckbGenetics.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbGenetics.AutoSize = true;
            this._ckbGenetics.Location = new System.Drawing.Point(3, 357);
            this._ckbGenetics.Name = "_ckbGenetics";
            this._ckbGenetics.Size = new System.Drawing.Size(115, 21);
            this._ckbGenetics.TabIndex = 6;
            this._ckbGenetics.Text = "Use Genetics";
            this._ckbGenetics.UseVisualStyleBackColor = true;
            this._ckbGenetics.CheckedChanged += new System.EventHandler(this._ckbGenetics_CheckedChanged);
            // 
            // _ckbUseLinkage
            // 
            this._ckbUseLinkage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbUseLinkage.AutoSize = true;
            this._ckbUseLinkage.Location = new System.Drawing.Point(3, 384);
            this._ckbUseLinkage.Name = "_ckbUseLinkage";
            this._ckbUseLinkage.Size = new System.Drawing.Size(109, 21);
            this._ckbUseLinkage.TabIndex = 7;
            this._ckbUseLinkage.Text = "Use Linkage";
            this._ckbUseLinkage.UseVisualStyleBackColor = true;
            this._ckbUseLinkage.CheckedChanged += new System.EventHandler(this._ckbUseLinkage_CheckedChanged);
            // 
            // _lblPopulationType
            // 
            this._lblPopulationType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulationType.AutoSize = true;
            this._tlpProps.SetColumnSpan(this._lblPopulationType, 3);
            this._lblPopulationType.Location = new System.Drawing.Point(3, 14);
            this._lblPopulationType.Name = "_lblPopulationType";
            this._lblPopulationType.Size = new System.Drawing.Size(111, 17);
            this._lblPopulationType.TabIndex = 66;
            this._lblPopulationType.Text = "Population Type";
            this._lblPopulationType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblStreamNetwork
            // 
            this._lblStreamNetwork.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStreamNetwork.AutoSize = true;
            this._lblStreamNetwork.Location = new System.Drawing.Point(3, 128);
            this._lblStreamNetwork.Name = "_lblStreamNetwork";
            this._lblStreamNetwork.Size = new System.Drawing.Size(108, 17);
            this._lblStreamNetwork.TabIndex = 65;
            this._lblStreamNetwork.Text = "Stream Network";
            this._lblStreamNetwork.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _sdsStreamNetwork
            // 
            this._sdsStreamNetwork.AllowPopulationAsInput = true;
            this._sdsStreamNetwork.AllowUnspecified = false;
            this._sdsStreamNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpProps.SetColumnSpan(this._sdsStreamNetwork, 2);
            this._sdsStreamNetwork.EmptyStringText = ">>> None Selected <<<";
            this._sdsStreamNetwork.Location = new System.Drawing.Point(190, 126);
            this._sdsStreamNetwork.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this._sdsStreamNetwork.Name = "_sdsStreamNetwork";
            this._sdsStreamNetwork.Size = new System.Drawing.Size(184, 21);
            this._sdsStreamNetwork.TabIndex = 3;
            this._sdsStreamNetwork.TheScenario = null;
            this._sdsStreamNetwork.SelectedIndexChanged += new HexSimGUI.SpatialDataSourceCtrl.SelectedIndexChangedHandler(this._sdsStreamNetwork_SelectedIndexChanged);
            // 
            // _lblNetworkInitProperty
            // 
            this._lblNetworkInitProperty.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNetworkInitProperty.AutoSize = true;
            this._lblNetworkInitProperty.Location = new System.Drawing.Point(3, 156);
            this._lblNetworkInitProperty.Name = "_lblNetworkInitProperty";
            this._lblNetworkInitProperty.Size = new System.Drawing.Size(139, 17);
            this._lblNetworkInitProperty.TabIndex = 67;
            this._lblNetworkInitProperty.Text = "Initialization Property";
            this._lblNetworkInitProperty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblNetworkInitThreshold
            // 
            this._lblNetworkInitThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNetworkInitThreshold.AutoSize = true;
            this._lblNetworkInitThreshold.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblNetworkInitThreshold.Location = new System.Drawing.Point(3, 186);
            this._lblNetworkInitThreshold.Name = "_lblNetworkInitThreshold";
            this._lblNetworkInitThreshold.Size = new System.Drawing.Size(127, 17);
            this._lblNetworkInitThreshold.TabIndex = 68;
            this._lblNetworkInitThreshold.Text = "Initialization Range";
            this._lblNetworkInitThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxNetworkInitProperty
            // 
            this._tlpProps.SetColumnSpan(this._cbxNetworkInitProperty, 2);
            this._cbxNetworkInitProperty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxNetworkInitProperty.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxNetworkInitProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxNetworkInitProperty.EmptyStringText = ">>> None Selected <<<";
            this._cbxNetworkInitProperty.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNetworkInitProperty.FormattingEnabled = true;
            this._cbxNetworkInitProperty.Location = new System.Drawing.Point(190, 153);
            this._cbxNetworkInitProperty.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this._cbxNetworkInitProperty.Name = "_cbxNetworkInitProperty";
            this._cbxNetworkInitProperty.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNetworkInitProperty.Size = new System.Drawing.Size(184, 23);
            this._cbxNetworkInitProperty.TabIndex = 4;
            this._cbxNetworkInitProperty.SelectedIndexChanged += new System.EventHandler(this._cbxNetworkInitProperty_SelectedIndexChanged);
            this._cbxNetworkInitProperty.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxNetworkInitProperty.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _nbxNetworkInitMin
            // 
            this._nbxNetworkInitMin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxNetworkInitMin.AutoFormat = false;
            this._nbxNetworkInitMin.Decimals = 4;
            this._nbxNetworkInitMin.Location = new System.Drawing.Point(190, 184);
            this._nbxNetworkInitMin.Name = "_nbxNetworkInitMin";
            this._nbxNetworkInitMin.Number = 0D;
            this._nbxNetworkInitMin.Size = new System.Drawing.Size(100, 22);
            this._nbxNetworkInitMin.TabIndex = 5;
            this._nbxNetworkInitMin.Text = "0.0000";
            this._nbxNetworkInitMin.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxNetworkInitMin.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNetworkInitMin.Validated += new System.EventHandler(this._nbxNetworkInitMin_Validated);
            // 
            // _lblMatePopulation
            // 
            this._lblMatePopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lblMatePopulation.AutoSize = true;
            this._lblMatePopulation.Location = new System.Drawing.Point(3, 99);
            this._lblMatePopulation.Name = "_lblMatePopulation";
            this._lblMatePopulation.Size = new System.Drawing.Size(181, 17);
            this._lblMatePopulation.TabIndex = 71;
            this._lblMatePopulation.Text = "Mate Population";
            // 
            // _cbxMatePopulation
            // 
            this._tlpProps.SetColumnSpan(this._cbxMatePopulation, 2);
            this._cbxMatePopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxMatePopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxMatePopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxMatePopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxMatePopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxMatePopulation.FormattingEnabled = true;
            this._cbxMatePopulation.Location = new System.Drawing.Point(190, 96);
            this._cbxMatePopulation.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this._cbxMatePopulation.Name = "_cbxMatePopulation";
            this._cbxMatePopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxMatePopulation.Size = new System.Drawing.Size(184, 23);
            this._cbxMatePopulation.TabIndex = 2;
            this._cbxMatePopulation.SelectedIndexChanged += new System.EventHandler(this._cbxMatePopulation_SelectedIndexChanged);
            this._cbxMatePopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxMatePopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _nbxNetworkInitMax
            // 
            this._nbxNetworkInitMax.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxNetworkInitMax.AutoFormat = false;
            this._nbxNetworkInitMax.Decimals = 4;
            this._nbxNetworkInitMax.Location = new System.Drawing.Point(296, 184);
            this._nbxNetworkInitMax.Name = "_nbxNetworkInitMax";
            this._nbxNetworkInitMax.Number = 0D;
            this._nbxNetworkInitMax.Size = new System.Drawing.Size(83, 22);
            this._nbxNetworkInitMax.TabIndex = 72;
            this._nbxNetworkInitMax.Text = "0.0000";
            this._nbxNetworkInitMax.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxNetworkInitMax.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNetworkInitMax.Validated += new System.EventHandler(this._nbxNetworkInitMax_Validated);
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabRange);
            this._tabCtrl.Controls.Add(this._tabTraits);
            this._tabCtrl.Controls.Add(this._tabAffinities);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(420, 460);
            this._tabCtrl.TabIndex = 1;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpProps);
            this._tabProps.Location = new System.Drawing.Point(4, 25);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(412, 431);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tabRange
            // 
            this._tabRange.Controls.Add(this._tlpRange);
            this._tabRange.Location = new System.Drawing.Point(4, 25);
            this._tabRange.Name = "_tabRange";
            this._tabRange.Padding = new System.Windows.Forms.Padding(3);
            this._tabRange.Size = new System.Drawing.Size(412, 431);
            this._tabRange.TabIndex = 1;
            this._tabRange.Text = "Range Data";
            this._tabRange.UseVisualStyleBackColor = true;
            this._tabRange.Enter += new System.EventHandler(this._tabRange_Enter);
            // 
            // _tlpRange
            // 
            this._tlpRange.ColumnCount = 3;
            this._tlpRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpRange.Controls.Add(this._btnCopyRangeTo, 1, 1);
            this._tlpRange.Controls.Add(this._btnCopyRangeFrom, 0, 1);
            this._tlpRange.Controls.Add(this._rangeCtrl, 0, 0);
            this._tlpRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpRange.Location = new System.Drawing.Point(3, 3);
            this._tlpRange.Name = "_tlpRange";
            this._tlpRange.RowCount = 2;
            this._tlpRange.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpRange.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpRange.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpRange.Size = new System.Drawing.Size(406, 425);
            this._tlpRange.TabIndex = 24;
            // 
            // _btnCopyRangeTo
            // 
            this._btnCopyRangeTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnCopyRangeTo.BackColor = System.Drawing.SystemColors.Control;
            this._btnCopyRangeTo.Location = new System.Drawing.Point(108, 399);
            this._btnCopyRangeTo.Name = "_btnCopyRangeTo";
            this._btnCopyRangeTo.Size = new System.Drawing.Size(99, 23);
            this._btnCopyRangeTo.TabIndex = 28;
            this._btnCopyRangeTo.Text = "Copy To";
            this._btnCopyRangeTo.UseVisualStyleBackColor = false;
            this._btnCopyRangeTo.Click += new System.EventHandler(this._btnCopyRangeTo_Click);
            // 
            // _btnCopyRangeFrom
            // 
            this._btnCopyRangeFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnCopyRangeFrom.BackColor = System.Drawing.SystemColors.Control;
            this._btnCopyRangeFrom.Location = new System.Drawing.Point(3, 399);
            this._btnCopyRangeFrom.Name = "_btnCopyRangeFrom";
            this._btnCopyRangeFrom.Size = new System.Drawing.Size(99, 23);
            this._btnCopyRangeFrom.TabIndex = 27;
            this._btnCopyRangeFrom.Text = "Copy From";
            this._btnCopyRangeFrom.UseVisualStyleBackColor = false;
            this._btnCopyRangeFrom.Click += new System.EventHandler(this._btnCopyRangeFrom_Click);
            // 
            // _rangeCtrl
            // 
            this._tlpRange.SetColumnSpan(this._rangeCtrl, 3);
            this._rangeCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rangeCtrl.Location = new System.Drawing.Point(3, 3);
            this._rangeCtrl.MinimumSize = new System.Drawing.Size(334, 294);
            this._rangeCtrl.Name = "_rangeCtrl";
            this._rangeCtrl.Size = new System.Drawing.Size(400, 390);
            this._rangeCtrl.TabIndex = 29;
            this._rangeCtrl.TheScenario = null;
            // 
            // _tabTraits
            // 
            this._tabTraits.Controls.Add(this._tlpTraits);
            this._tabTraits.Location = new System.Drawing.Point(4, 25);
            this._tabTraits.Name = "_tabTraits";
            this._tabTraits.Padding = new System.Windows.Forms.Padding(3);
            this._tabTraits.Size = new System.Drawing.Size(412, 431);
            this._tabTraits.TabIndex = 2;
            this._tabTraits.Text = "Traits";
            this._tabTraits.UseVisualStyleBackColor = true;
            // 
            // _tlpTraits
            // 
            this._tlpTraits.ColumnCount = 3;
            this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpTraits.Controls.Add(this._traitsCtrl, 0, 0);
            this._tlpTraits.Controls.Add(this._splTraits, 2, 0);
            this._tlpTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpTraits.Location = new System.Drawing.Point(3, 3);
            this._tlpTraits.Name = "_tlpTraits";
            this._tlpTraits.RowCount = 1;
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpTraits.Size = new System.Drawing.Size(406, 425);
            this._tlpTraits.TabIndex = 3;
            // 
            // _traitsCtrl
            // 
            this._traitsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._traitsCtrl.Location = new System.Drawing.Point(3, 3);
            this._traitsCtrl.Name = "_traitsCtrl";
            this._traitsCtrl.ParentPpc = null;
            this._traitsCtrl.Size = new System.Drawing.Size(194, 419);
            this._traitsCtrl.TabIndex = 2;
            // 
            // _splTraits
            // 
            this._splTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splTraits.Location = new System.Drawing.Point(209, 3);
            this._splTraits.Name = "_splTraits";
            this._splTraits.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splTraits.Panel1
            // 
            this._splTraits.Panel1.Controls.Add(this._accumulatorsCtrl);
            // 
            // _splTraits.Panel2
            // 
            this._splTraits.Panel2.Controls.Add(this._geneticsCtrl);
            this._splTraits.Size = new System.Drawing.Size(194, 419);
            this._splTraits.SplitterDistance = 188;
            this._splTraits.SplitterWidth = 6;
            this._splTraits.TabIndex = 3;
            // 
            // _accumulatorsCtrl
            // 
            this._accumulatorsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._accumulatorsCtrl.Location = new System.Drawing.Point(0, 0);
            this._accumulatorsCtrl.Margin = new System.Windows.Forms.Padding(0);
            this._accumulatorsCtrl.Name = "_accumulatorsCtrl";
            this._accumulatorsCtrl.Size = new System.Drawing.Size(194, 188);
            this._accumulatorsCtrl.TabIndex = 1;
            // 
            // _geneticsCtrl
            // 
            this._geneticsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._geneticsCtrl.Location = new System.Drawing.Point(0, 0);
            this._geneticsCtrl.Margin = new System.Windows.Forms.Padding(0);
            this._geneticsCtrl.Name = "_geneticsCtrl";
            this._geneticsCtrl.Size = new System.Drawing.Size(194, 225);
            this._geneticsCtrl.TabIndex = 1;
            // 
            // _tabAffinities
            // 
            this._tabAffinities.Controls.Add(this._tlpAffinities);
            this._tabAffinities.Location = new System.Drawing.Point(4, 25);
            this._tabAffinities.Name = "_tabAffinities";
            this._tabAffinities.Size = new System.Drawing.Size(412, 431);
            this._tabAffinities.TabIndex = 4;
            this._tabAffinities.Text = "Affinities";
            this._tabAffinities.UseVisualStyleBackColor = true;
            // 
            // _tlpAffinities
            // 
            this._tlpAffinities.ColumnCount = 2;
            this._tlpAffinities.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpAffinities.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpAffinities.Controls.Add(this._affinitiesCtrl, 0, 0);
            this._tlpAffinities.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpAffinities.Location = new System.Drawing.Point(0, 0);
            this._tlpAffinities.Name = "_tlpAffinities";
            this._tlpAffinities.RowCount = 1;
            this._tlpAffinities.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpAffinities.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpAffinities.Size = new System.Drawing.Size(412, 434);
            this._tlpAffinities.TabIndex = 0;
            // 
            // _affinitiesCtrl
            // 
            this._affinitiesCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._affinitiesCtrl.Location = new System.Drawing.Point(3, 3);
            this._affinitiesCtrl.Name = "_affinitiesCtrl";
            this._affinitiesCtrl.Size = new System.Drawing.Size(200, 428);
            this._affinitiesCtrl.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._dscDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 25);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Size = new System.Drawing.Size(412, 431);
            this._tabDescribe.TabIndex = 3;
            this._tabDescribe.Text = "Description";
            this._tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _dscDescribe
            // 
            this._dscDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dscDescribe.Name = "_dscDescribe";
            this._dscDescribe.Size = new System.Drawing.Size(412, 434);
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
            // PopParametersCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "PopParametersCtrl";
            this.Size = new System.Drawing.Size(420, 460);
            this._tlpProps.ResumeLayout(false);
            this._tlpProps.PerformLayout();
            this._gbxExclusion.ResumeLayout(false);
            this._tlpExclusion.ResumeLayout(false);
            this._tlpExclusion.PerformLayout();
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tabRange.ResumeLayout(false);
            this._tlpRange.ResumeLayout(false);
            this._tabTraits.ResumeLayout(false);
            this._tlpTraits.ResumeLayout(false);
            this._splTraits.Panel1.ResumeLayout(false);
            this._splTraits.Panel2.ResumeLayout(false);
            this._splTraits.ResumeLayout(false);
            this._tabAffinities.ResumeLayout(false);
            this._tlpAffinities.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private TableLayoutPanel _tlpProps;
        private Label _lblInitialSize;
        private NumIntBox _nbxInitialSize;
        private TabControl _tabCtrl;
        private TabPage _tabProps;
        private TabPage _tabRange;
        private TableLayoutPanel _tlpRange;
        private Button _btnCopyRangeFrom;
        private Button _btnCopyRangeTo;
        private TabPage _tabTraits;
        private AccumulatorsCtrl _accumulatorsCtrl;
        private TraitsCtrl _traitsCtrl;
        private TableLayoutPanel _tlpTraits;
        private RangeParametersCtrl _rangeCtrl;
        private ValidationToolTip _vtt;
        private Label _lblInitialization;
        private GroupBox _gbxExclusion;
        private TableLayoutPanel _tlpExclusion;
        private RadioButton _rbnExcludeNonZero;
        private RadioButton _rbnExcludeZero;
        private TabPage _tabDescribe;
        private DescriptionCtrl _dscDescribe;
        private SpatialDataSourceCtrl _sdsInitialization;
        private TabPage _tabAffinities;
        private TableLayoutPanel _tlpAffinities;
        private AffinitiesCtrl _affinitiesCtrl;
        private CheckBox _ckbGenetics;
        private CheckBox _ckbUseLinkage;
        private SplitContainer _splTraits;
        private GeneticsCtrl _geneticsCtrl;
        private Label _lblStreamNetwork;
        private Label _lblPopulationType;
        private SpatialDataSourceCtrl _sdsStreamNetwork;
        private Label _lblNetworkInitProperty;
        private Label _lblNetworkInitThreshold;
        private DropDownStringSelectorCtrl _cbxNetworkInitProperty;
        private NumDoubleBox _nbxNetworkInitMin;
        private SpatialDataSourceCtrl _sdsExclusion;
        private Label _lblMatePopulation;
        private DropDownStringSelectorCtrl _cbxMatePopulation;
        private NumDoubleBox _nbxNetworkInitMax;
    }
}
