namespace HexSimGUI
{
    partial class PlantDynamicsCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new HexSimGUI.LogParametersCtrl();
            this._tabSeedMove = new System.Windows.Forms.TabPage();
            this._ikmSeedMove = new HexSimGUI.IntKeyedMatrixCtrl();
            this._tabPollenMove = new System.Windows.Forms.TabPage();
            this._ikmPollenMove = new HexSimGUI.IntKeyedMatrixCtrl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._splMain = new System.Windows.Forms.SplitContainer();
            this._tcdPollen = new HexSimGUI.TraitAndCombinationDataCtrl();
            this._tcdOvule = new HexSimGUI.TraitAndCombinationDataCtrl();
            this._ckbSimulatePollen = new System.Windows.Forms.CheckBox();
            this._lblPatch = new System.Windows.Forms.Label();
            this._sdsPatch = new HexSimGUI.SpatialDataSourceCtrl();
            this._lblPatchWarning = new System.Windows.Forms.Label();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabOvuleFertilization = new System.Windows.Forms.TabPage();
            this._tlpOvuleFertilization = new System.Windows.Forms.TableLayoutPanel();
            this._pfdOvuleFertilization = new HexSimGUI.PiecewiseFunctionDataCtrl();
            this._lblFetilizationStrategy = new System.Windows.Forms.Label();
            this._cbxFertilizationStrategy = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._lblInputFertilizedFractionAccumulator = new System.Windows.Forms.Label();
            this._cbxInputFertilizedFractionAccumulator = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._lblOutputFertilizedFractionAccumulator = new System.Windows.Forms.Label();
            this._cbxOutputFertilizedFractionAccumulator = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._tabDescribe.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabSeedMove.SuspendLayout();
            this._tabPollenMove.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpMain.SuspendLayout();
            this._splMain.Panel1.SuspendLayout();
            this._splMain.Panel2.SuspendLayout();
            this._splMain.SuspendLayout();
            this._tabCtrl.SuspendLayout();
            this._tabOvuleFertilization.SuspendLayout();
            this._tlpOvuleFertilization.SuspendLayout();
            this.SuspendLayout();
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
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(532, 434);
            this._tabDescribe.TabIndex = 2;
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
            this._tbxDescribe.Size = new System.Drawing.Size(526, 428);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(532, 434);
            this._tabLogData.TabIndex = 3;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(526, 428);
            this._logParams.TabIndex = 0;
            // 
            // _tabSeedMove
            // 
            this._tabSeedMove.Controls.Add(this._ikmSeedMove);
            this._tabSeedMove.Location = new System.Drawing.Point(4, 22);
            this._tabSeedMove.Name = "_tabSeedMove";
            this._tabSeedMove.Size = new System.Drawing.Size(532, 434);
            this._tabSeedMove.TabIndex = 6;
            this._tabSeedMove.Text = "Seed Movement";
            this._tabSeedMove.UseVisualStyleBackColor = true;
            // 
            // _ikmSeedMove
            // 
            this._ikmSeedMove.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ikmSeedMove.LeftSideTitle = "Seed Movement Fractions";
            this._ikmSeedMove.Location = new System.Drawing.Point(0, 0);
            this._ikmSeedMove.Name = "_ikmSeedMove";
            this._ikmSeedMove.RightSideTitle = "Right Side Title Text";
            this._ikmSeedMove.Size = new System.Drawing.Size(532, 434);
            this._ikmSeedMove.TabIndex = 0;
            this._ikmSeedMove.TheScenario = null;
            // 
            // _tabPollenMove
            // 
            this._tabPollenMove.Controls.Add(this._ikmPollenMove);
            this._tabPollenMove.Location = new System.Drawing.Point(4, 22);
            this._tabPollenMove.Name = "_tabPollenMove";
            this._tabPollenMove.Size = new System.Drawing.Size(532, 434);
            this._tabPollenMove.TabIndex = 5;
            this._tabPollenMove.Text = "Pollen Movement";
            this._tabPollenMove.UseVisualStyleBackColor = true;
            // 
            // _ikmPollenMove
            // 
            this._ikmPollenMove.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ikmPollenMove.LeftSideTitle = "Pollen Movement Fractions";
            this._ikmPollenMove.Location = new System.Drawing.Point(0, 0);
            this._ikmPollenMove.Name = "_ikmPollenMove";
            this._ikmPollenMove.RightSideTitle = "Right Side Title Text";
            this._ikmPollenMove.Size = new System.Drawing.Size(532, 434);
            this._ikmPollenMove.TabIndex = 0;
            this._ikmPollenMove.TheScenario = null;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpMain);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(532, 434);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpMain
            // 
            this._tlpMain.ColumnCount = 3;
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpMain.Controls.Add(this._lblPopulation, 0, 1);
            this._tlpMain.Controls.Add(this._cbxPopulation, 1, 1);
            this._tlpMain.Controls.Add(this._splMain, 0, 3);
            this._tlpMain.Controls.Add(this._ckbSimulatePollen, 2, 1);
            this._tlpMain.Controls.Add(this._lblPatch, 0, 5);
            this._tlpMain.Controls.Add(this._sdsPatch, 1, 5);
            this._tlpMain.Controls.Add(this._lblPatchWarning, 2, 5);
            this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpMain.Location = new System.Drawing.Point(3, 3);
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 7;
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpMain.Size = new System.Drawing.Size(526, 428);
            this._tlpMain.TabIndex = 21;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 15);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 0;
            this._lblPopulation.Text = "Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(68, 11);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(224, 21);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _splMain
            // 
            this._tlpMain.SetColumnSpan(this._splMain, 3);
            this._splMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splMain.Location = new System.Drawing.Point(0, 43);
            this._splMain.Margin = new System.Windows.Forms.Padding(0);
            this._splMain.Name = "_splMain";
            this._splMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splMain.Panel1
            // 
            this._splMain.Panel1.Controls.Add(this._tcdPollen);
            // 
            // _splMain.Panel2
            // 
            this._splMain.Panel2.Controls.Add(this._tcdOvule);
            this._splMain.Size = new System.Drawing.Size(526, 334);
            this._splMain.SplitterDistance = 166;
            this._splMain.SplitterWidth = 8;
            this._splMain.TabIndex = 4;
            // 
            // _tcdPollen
            // 
            this._tcdPollen.CombinationsHeaderText = "Pollen Production";
            this._tcdPollen.DataColumnHeaderTextPrefix = "";
            this._tcdPollen.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tcdPollen.Location = new System.Drawing.Point(0, 0);
            this._tcdPollen.Name = "_tcdPollen";
            this._tcdPollen.Size = new System.Drawing.Size(526, 166);
            this._tcdPollen.TabIndex = 0;
            this._tcdPollen.TraitsHeaderText = "Pollen Traits";
            // 
            // _tcdOvule
            // 
            this._tcdOvule.CombinationsHeaderText = "Ovule Production";
            this._tcdOvule.DataColumnHeaderTextPrefix = "";
            this._tcdOvule.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tcdOvule.Location = new System.Drawing.Point(0, 0);
            this._tcdOvule.Margin = new System.Windows.Forms.Padding(0);
            this._tcdOvule.Name = "_tcdOvule";
            this._tcdOvule.Size = new System.Drawing.Size(526, 160);
            this._tcdOvule.TabIndex = 0;
            this._tcdOvule.TraitsHeaderText = "Ovule Traits";
            // 
            // _ckbSimulatePollen
            // 
            this._ckbSimulatePollen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbSimulatePollen.AutoSize = true;
            this._ckbSimulatePollen.Location = new System.Drawing.Point(315, 13);
            this._ckbSimulatePollen.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this._ckbSimulatePollen.Name = "_ckbSimulatePollen";
            this._ckbSimulatePollen.Size = new System.Drawing.Size(98, 17);
            this._ckbSimulatePollen.TabIndex = 1;
            this._ckbSimulatePollen.Text = "Simulate Pollen";
            this._ckbSimulatePollen.UseVisualStyleBackColor = true;
            this._ckbSimulatePollen.CheckedChanged += new System.EventHandler(this._ckbSimulatePollen_CheckedChanged);
            // 
            // _lblPatch
            // 
            this._lblPatch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPatch.AutoSize = true;
            this._lblPatch.Location = new System.Drawing.Point(3, 396);
            this._lblPatch.Name = "_lblPatch";
            this._lblPatch.Size = new System.Drawing.Size(59, 13);
            this._lblPatch.TabIndex = 61;
            this._lblPatch.Text = "Patch Map";
            this._lblPatch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _sdsPatch
            // 
            this._sdsPatch.AllowPopulationAsInput = true;
            this._sdsPatch.AllowUnspecified = false;
            this._sdsPatch.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this._sdsPatch.EmptyStringText = ">>> None Selected <<<";
            this._sdsPatch.Location = new System.Drawing.Point(68, 392);
            this._sdsPatch.Name = "_sdsPatch";
            this._sdsPatch.Size = new System.Drawing.Size(224, 21);
            this._sdsPatch.TabIndex = 62;
            this._sdsPatch.TheScenario = null;
            this._sdsPatch.SelectedIndexChanged += new HexSimGUI.SpatialDataSourceCtrl.SelectedIndexChangedHandler(this._sdsPatch_SelectedIndexChanged);
            this._sdsPatch.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._sdsPatch.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblPatchWarning
            // 
            this._lblPatchWarning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPatchWarning.AutoSize = true;
            this._lblPatchWarning.ForeColor = System.Drawing.Color.Blue;
            this._lblPatchWarning.Location = new System.Drawing.Point(298, 389);
            this._lblPatchWarning.Name = "_lblPatchWarning";
            this._lblPatchWarning.Size = new System.Drawing.Size(218, 26);
            this._lblPatchWarning.TabIndex = 63;
            this._lblPatchWarning.Text = "Every time step must have the same number of patches";
            this._lblPatchWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabOvuleFertilization);
            this._tabCtrl.Controls.Add(this._tabPollenMove);
            this._tabCtrl.Controls.Add(this._tabSeedMove);
            this._tabCtrl.Controls.Add(this._tabLogData);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(540, 460);
            this._tabCtrl.TabIndex = 1;
            // 
            // _tabOvuleFertilization
            // 
            this._tabOvuleFertilization.Controls.Add(this._tlpOvuleFertilization);
            this._tabOvuleFertilization.Location = new System.Drawing.Point(4, 22);
            this._tabOvuleFertilization.Name = "_tabOvuleFertilization";
            this._tabOvuleFertilization.Size = new System.Drawing.Size(532, 434);
            this._tabOvuleFertilization.TabIndex = 8;
            this._tabOvuleFertilization.Text = "Ovule Fertilization";
            this._tabOvuleFertilization.UseVisualStyleBackColor = true;
            // 
            // _tlpOvuleFertilization
            // 
            this._tlpOvuleFertilization.ColumnCount = 3;
            this._tlpOvuleFertilization.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpOvuleFertilization.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpOvuleFertilization.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpOvuleFertilization.Controls.Add(this._pfdOvuleFertilization, 0, 2);
            this._tlpOvuleFertilization.Controls.Add(this._lblFetilizationStrategy, 0, 1);
            this._tlpOvuleFertilization.Controls.Add(this._cbxFertilizationStrategy, 1, 1);
            this._tlpOvuleFertilization.Controls.Add(this._lblInputFertilizedFractionAccumulator, 2, 3);
            this._tlpOvuleFertilization.Controls.Add(this._lblOutputFertilizedFractionAccumulator, 2, 7);
            this._tlpOvuleFertilization.Controls.Add(this._cbxInputFertilizedFractionAccumulator, 2, 5);
            this._tlpOvuleFertilization.Controls.Add(this._cbxOutputFertilizedFractionAccumulator, 2, 9);
            this._tlpOvuleFertilization.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpOvuleFertilization.Location = new System.Drawing.Point(0, 0);
            this._tlpOvuleFertilization.Name = "_tlpOvuleFertilization";
            this._tlpOvuleFertilization.RowCount = 11;
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpOvuleFertilization.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpOvuleFertilization.Size = new System.Drawing.Size(532, 434);
            this._tlpOvuleFertilization.TabIndex = 0;
            // 
            // _pfdOvuleFertilization
            // 
            this._tlpOvuleFertilization.SetColumnSpan(this._pfdOvuleFertilization, 2);
            this._tlpOvuleFertilization.SetRowSpan(this._pfdOvuleFertilization, 9);
            this._pfdOvuleFertilization.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pfdOvuleFertilization.KeyHeaderText = "";
            this._pfdOvuleFertilization.Location = new System.Drawing.Point(3, 72);
            this._pfdOvuleFertilization.Name = "_pfdOvuleFertilization";
            this._pfdOvuleFertilization.Size = new System.Drawing.Size(260, 359);
            this._pfdOvuleFertilization.TabIndex = 2;
            this._pfdOvuleFertilization.TheScenario = null;
            this._pfdOvuleFertilization.Title = "Ovule Fertilization";
            this._pfdOvuleFertilization.ValHeaderText = "";
            // 
            // _lblFetilizationStrategy
            // 
            this._lblFetilizationStrategy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblFetilizationStrategy.AutoSize = true;
            this._lblFetilizationStrategy.Location = new System.Drawing.Point(3, 15);
            this._lblFetilizationStrategy.Name = "_lblFetilizationStrategy";
            this._lblFetilizationStrategy.Size = new System.Drawing.Size(101, 13);
            this._lblFetilizationStrategy.TabIndex = 4;
            this._lblFetilizationStrategy.Text = "Fertilization Strategy";
            this._lblFetilizationStrategy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxFertilizationStrategy
            // 
            this._cbxFertilizationStrategy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._tlpOvuleFertilization.SetColumnSpan(this._cbxFertilizationStrategy, 2);
            this._cbxFertilizationStrategy.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxFertilizationStrategy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxFertilizationStrategy.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxFertilizationStrategy.FormattingEnabled = true;
            this._cbxFertilizationStrategy.Location = new System.Drawing.Point(138, 11);
            this._cbxFertilizationStrategy.Name = "_cbxFertilizationStrategy";
            this._cbxFertilizationStrategy.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxFertilizationStrategy.Size = new System.Drawing.Size(244, 21);
            this._cbxFertilizationStrategy.TabIndex = 0;
            this._cbxFertilizationStrategy.SelectedIndexChanged += new System.EventHandler(this._cbxFertilizationStrategy_SelectedIndexChanged);
            this._cbxFertilizationStrategy.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxFertilizationStrategy.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblInputFertilizedFractionAccumulator
            // 
            this._lblInputFertilizedFractionAccumulator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblInputFertilizedFractionAccumulator.AutoSize = true;
            this._lblInputFertilizedFractionAccumulator.Location = new System.Drawing.Point(3, 15);
            this._lblInputFertilizedFractionAccumulator.Name = "_lblInputFertilizedFractionAccumulator";
            this._lblInputFertilizedFractionAccumulator.Size = new System.Drawing.Size(101, 20);
            this._lblInputFertilizedFractionAccumulator.TabIndex = 4;
            this._lblInputFertilizedFractionAccumulator.Text = "Input Fertilized Fraction Accumulator";
            this._lblInputFertilizedFractionAccumulator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblOutputFertilizedFractionAccumulator
            // 
            this._lblOutputFertilizedFractionAccumulator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblOutputFertilizedFractionAccumulator.AutoSize = true;
            this._lblOutputFertilizedFractionAccumulator.Location = new System.Drawing.Point(3, 15);
            this._lblOutputFertilizedFractionAccumulator.Name = "_lblOutputFertilizedFractionAccumulator";
            this._lblOutputFertilizedFractionAccumulator.Size = new System.Drawing.Size(101, 20);
            this._lblOutputFertilizedFractionAccumulator.TabIndex = 4;
            this._lblOutputFertilizedFractionAccumulator.Text = "Output Fertilized Fraction Accumulator";
            this._lblOutputFertilizedFractionAccumulator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxInputFertilizedFractionAccumulator
            // 
            this._cbxInputFertilizedFractionAccumulator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._cbxInputFertilizedFractionAccumulator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxInputFertilizedFractionAccumulator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxInputFertilizedFractionAccumulator.EmptyStringText = ">>> None Selected <<<";
            this._cbxInputFertilizedFractionAccumulator.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxInputFertilizedFractionAccumulator.FormattingEnabled = true;
            this._cbxInputFertilizedFractionAccumulator.Location = new System.Drawing.Point(133, 183);
            this._cbxInputFertilizedFractionAccumulator.Name = "_cbxInputFertilizedFractionAccumulator";
            this._cbxInputFertilizedFractionAccumulator.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxInputFertilizedFractionAccumulator.Size = new System.Drawing.Size(180, 21);
            this._cbxInputFertilizedFractionAccumulator.TabIndex = 4;
            this._cbxInputFertilizedFractionAccumulator.SelectedIndexChanged += new System.EventHandler(this._cbxInputFertilizedFractionAccumulator_SelectedIndexChanged);
            this._cbxInputFertilizedFractionAccumulator.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxInputFertilizedFractionAccumulator.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _cbxOutputFertilizedFractionAccumulator
            // 
            this._cbxOutputFertilizedFractionAccumulator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._cbxOutputFertilizedFractionAccumulator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxOutputFertilizedFractionAccumulator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxOutputFertilizedFractionAccumulator.EmptyStringText = ">>> None Selected <<<";
            this._cbxOutputFertilizedFractionAccumulator.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxOutputFertilizedFractionAccumulator.FormattingEnabled = true;
            this._cbxOutputFertilizedFractionAccumulator.Location = new System.Drawing.Point(133, 183);
            this._cbxOutputFertilizedFractionAccumulator.Name = "_cbxOutputFertilizedFractionAccumulator";
            this._cbxOutputFertilizedFractionAccumulator.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxOutputFertilizedFractionAccumulator.Size = new System.Drawing.Size(180, 21);
            this._cbxOutputFertilizedFractionAccumulator.TabIndex = 4;
            this._cbxOutputFertilizedFractionAccumulator.SelectedIndexChanged += new System.EventHandler(this._cbxOutputFertilizedFractionAccumulator_SelectedIndexChanged);
            this._cbxOutputFertilizedFractionAccumulator.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxOutputFertilizedFractionAccumulator.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // PlantDynamicsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tabCtrl);
            this.Name = "PlantDynamicsCtrl";
            this.Size = new System.Drawing.Size(540, 460);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this._tabLogData.ResumeLayout(false);
            this._tabSeedMove.ResumeLayout(false);
            this._tabPollenMove.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlpMain.ResumeLayout(false);
            this._tlpMain.PerformLayout();
            this._splMain.Panel1.ResumeLayout(false);
            this._splMain.Panel2.ResumeLayout(false);
            this._splMain.ResumeLayout(false);
            this._tabCtrl.ResumeLayout(false);
            this._tabOvuleFertilization.ResumeLayout(false);
            this._tlpOvuleFertilization.ResumeLayout(false);
            this._tlpOvuleFertilization.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private HexSimGUI.ValidationToolTip _vtt;
        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TextBox _tbxDescribe;
        private System.Windows.Forms.TabPage _tabLogData;
        private HexSimGUI.LogParametersCtrl _logParams;
        private System.Windows.Forms.TabPage _tabSeedMove;
        private System.Windows.Forms.TabPage _tabPollenMove;
        private System.Windows.Forms.TabPage _tabProps;
        private System.Windows.Forms.TableLayoutPanel _tlpMain;
        private System.Windows.Forms.Label _lblPopulation;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.CheckBox _ckbSimulatePollen;
        private System.Windows.Forms.SplitContainer _splMain;
        private HexSimGUI.TraitAndCombinationDataCtrl _tcdPollen;
        private HexSimGUI.TraitAndCombinationDataCtrl _tcdOvule;
        private HexSimGUI.IntKeyedMatrixCtrl _ikmPollenMove;
        private HexSimGUI.IntKeyedMatrixCtrl _ikmSeedMove;
        private System.Windows.Forms.TabPage _tabOvuleFertilization;
        private System.Windows.Forms.TableLayoutPanel _tlpOvuleFertilization;
        private HexSimGUI.PiecewiseFunctionDataCtrl _pfdOvuleFertilization;
        private System.Windows.Forms.Label _lblPatch;
        private HexSimGUI.SpatialDataSourceCtrl _sdsPatch;
        private System.Windows.Forms.Label _lblPatchWarning;
        private System.Windows.Forms.Label _lblFetilizationStrategy;
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxFertilizationStrategy;
        private System.Windows.Forms.Label _lblInputFertilizedFractionAccumulator;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxInputFertilizedFractionAccumulator;
        private System.Windows.Forms.Label _lblOutputFertilizedFractionAccumulator;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxOutputFertilizedFractionAccumulator;
    }
}
