namespace HexSimGUI
{
	partial class PropagationCtrl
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._vtt = new ValidationToolTip(this.components);
			this._tabCtrl = new System.Windows.Forms.TabControl();
			this._tabProps = new System.Windows.Forms.TabPage();
			this._tlpProps = new System.Windows.Forms.TableLayoutPanel();
			this._lblAffin = new System.Windows.Forms.Label();
			this._tacCtrl = new TraitAndCombinationSelectorCtrl();
			this._lblPopulation = new System.Windows.Forms.Label();
			this._lblAccum = new System.Windows.Forms.Label();
			this._lblSizeAccumulatorName = new System.Windows.Forms.Label();
			this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._lblScaleAccumulatorName = new System.Windows.Forms.Label();
			this._lblMateAccumulatorName = new System.Windows.Forms.Label();
			this._cbxSizeAccumulatorName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxScaleAccumulatorName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxMateAccumulatorName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._lblNatalAffinity = new System.Windows.Forms.Label();
			this._lblBreedingAffinity = new System.Windows.Forms.Label();
			this._cbxNatalAffinity = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxBreedingAffinity = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._tabLogData = new System.Windows.Forms.TabPage();
			this._logParams = new LogParametersCtrl();
			this._tabDescribe = new System.Windows.Forms.TabPage();
			this._tbxDescribe = new System.Windows.Forms.TextBox();
			this._tabCtrl.SuspendLayout();
			this._tabProps.SuspendLayout();
			this._tlpProps.SuspendLayout();
			this._tabLogData.SuspendLayout();
			this._tabDescribe.SuspendLayout();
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
			// _tabCtrl
			// 
			this._tabCtrl.Controls.Add(this._tabProps);
			this._tabCtrl.Controls.Add(this._tabLogData);
			this._tabCtrl.Controls.Add(this._tabDescribe);
			this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabCtrl.Location = new System.Drawing.Point(0, 0);
			this._tabCtrl.Name = "_tabCtrl";
			this._tabCtrl.SelectedIndex = 0;
			this._tabCtrl.Size = new System.Drawing.Size(500, 360);
			this._tabCtrl.TabIndex = 0;
			// 
			// _tabProps
			// 
			this._tabProps.Controls.Add(this._tlpProps);
			this._tabProps.Location = new System.Drawing.Point(4, 25);
			this._tabProps.Name = "_tabProps";
			this._tabProps.Padding = new System.Windows.Forms.Padding(3);
			this._tabProps.Size = new System.Drawing.Size(492, 331);
			this._tabProps.TabIndex = 0;
			this._tabProps.Text = "Properties";
			this._tabProps.UseVisualStyleBackColor = true;
			// 
			// _tlpProps
			// 
			this._tlpProps.ColumnCount = 5;
			this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 9F));
			this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpProps.Controls.Add(this._lblAffin, 1, 7);
			this._tlpProps.Controls.Add(this._tacCtrl, 4, 0);
			this._tlpProps.Controls.Add(this._lblPopulation, 0, 0);
			this._tlpProps.Controls.Add(this._lblAccum, 1, 2);
			this._tlpProps.Controls.Add(this._lblSizeAccumulatorName, 0, 3);
			this._tlpProps.Controls.Add(this._cbxPopulation, 1, 0);
			this._tlpProps.Controls.Add(this._lblScaleAccumulatorName, 0, 4);
			this._tlpProps.Controls.Add(this._lblMateAccumulatorName, 0, 5);
			this._tlpProps.Controls.Add(this._cbxSizeAccumulatorName, 1, 3);
			this._tlpProps.Controls.Add(this._cbxScaleAccumulatorName, 1, 4);
			this._tlpProps.Controls.Add(this._cbxMateAccumulatorName, 1, 5);
			this._tlpProps.Controls.Add(this._lblNatalAffinity, 0, 8);
			this._tlpProps.Controls.Add(this._lblBreedingAffinity, 0, 9);
			this._tlpProps.Controls.Add(this._cbxNatalAffinity, 1, 8);
			this._tlpProps.Controls.Add(this._cbxBreedingAffinity, 1, 9);
			this._tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpProps.Location = new System.Drawing.Point(3, 3);
			this._tlpProps.Name = "_tlpProps";
			this._tlpProps.RowCount = 10;
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpProps.Size = new System.Drawing.Size(486, 325);
			this._tlpProps.TabIndex = 0;
			// 
			// _lblAffin
			// 
			this._lblAffin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._lblAffin.AutoSize = true;
			this._tlpProps.SetColumnSpan(this._lblAffin, 2);
			this._lblAffin.Location = new System.Drawing.Point(84, 212);
			this._lblAffin.Name = "_lblAffin";
			this._lblAffin.Size = new System.Drawing.Size(150, 17);
			this._lblAffin.TabIndex = 14;
			this._lblAffin.Text = "Affinities";
			this._lblAffin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _tacCtrl
			// 
			this._tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tacCtrl.Location = new System.Drawing.Point(249, 3);
			this._tacCtrl.Name = "_tacCtrl";
			this._tlpProps.SetRowSpan(this._tacCtrl, 11);
			this._tacCtrl.Size = new System.Drawing.Size(234, 319);
			this._tacCtrl.TabIndex = 5;
			// 
			// _lblPopulation
			// 
			this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblPopulation.AutoSize = true;
			this._lblPopulation.Location = new System.Drawing.Point(3, 15);
			this._lblPopulation.Name = "_lblPopulation";
			this._lblPopulation.Size = new System.Drawing.Size(75, 17);
			this._lblPopulation.TabIndex = 6;
			this._lblPopulation.Text = "Population";
			this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _lblAccum
			// 
			this._lblAccum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._lblAccum.AutoSize = true;
			this._tlpProps.SetColumnSpan(this._lblAccum, 2);
			this._lblAccum.Location = new System.Drawing.Point(84, 75);
			this._lblAccum.Name = "_lblAccum";
			this._lblAccum.Size = new System.Drawing.Size(150, 17);
			this._lblAccum.TabIndex = 13;
			this._lblAccum.Text = "Accumulators";
			this._lblAccum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _lblSizeAccumulatorName
			// 
			this._lblSizeAccumulatorName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblSizeAccumulatorName.AutoSize = true;
			this._lblSizeAccumulatorName.Location = new System.Drawing.Point(3, 99);
			this._lblSizeAccumulatorName.Name = "_lblSizeAccumulatorName";
			this._lblSizeAccumulatorName.Size = new System.Drawing.Size(43, 17);
			this._lblSizeAccumulatorName.TabIndex = 7;
			this._lblSizeAccumulatorName.Text = "Mean";
			this._lblSizeAccumulatorName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbxPopulation
			// 
			this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlpProps.SetColumnSpan(this._cbxPopulation, 2);
			this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
			this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxPopulation.FormattingEnabled = true;
			this._cbxPopulation.Location = new System.Drawing.Point(84, 12);
			this._cbxPopulation.Name = "_cbxPopulation";
			this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxPopulation.Size = new System.Drawing.Size(150, 23);
			this._cbxPopulation.TabIndex = 0;
			this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
			this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _lblScaleAccumulatorName
			// 
			this._lblScaleAccumulatorName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblScaleAccumulatorName.AutoSize = true;
			this._lblScaleAccumulatorName.Location = new System.Drawing.Point(3, 126);
			this._lblScaleAccumulatorName.Name = "_lblScaleAccumulatorName";
			this._lblScaleAccumulatorName.Size = new System.Drawing.Size(58, 17);
			this._lblScaleAccumulatorName.TabIndex = 8;
			this._lblScaleAccumulatorName.Text = "Std Dev";
			this._lblScaleAccumulatorName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblScaleAccumulatorName.Click += new System.EventHandler(this._lblScaleAccumulatorName_Click);
			// 
			// _lblMateAccumulatorName
			// 
			this._lblMateAccumulatorName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblMateAccumulatorName.AutoSize = true;
			this._lblMateAccumulatorName.Location = new System.Drawing.Point(3, 152);
			this._lblMateAccumulatorName.Name = "_lblMateAccumulatorName";
			this._lblMateAccumulatorName.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this._lblMateAccumulatorName.Size = new System.Drawing.Size(39, 17);
			this._lblMateAccumulatorName.TabIndex = 8;
			this._lblMateAccumulatorName.Text = "Mate";
			this._lblMateAccumulatorName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblMateAccumulatorName.Click += new System.EventHandler(this._lblMateAccumulatorName_Click);
			// 
			// _cbxSizeAccumulatorName
			// 
			this._cbxSizeAccumulatorName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlpProps.SetColumnSpan(this._cbxSizeAccumulatorName, 2);
			this._cbxSizeAccumulatorName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxSizeAccumulatorName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxSizeAccumulatorName.EmptyStringText = ">>> None Selected <<<";
			this._cbxSizeAccumulatorName.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxSizeAccumulatorName.FormattingEnabled = true;
			this._cbxSizeAccumulatorName.Location = new System.Drawing.Point(84, 99);
			this._cbxSizeAccumulatorName.Name = "_cbxSizeAccumulatorName";
			this._cbxSizeAccumulatorName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxSizeAccumulatorName.Size = new System.Drawing.Size(150, 23);
			this._cbxSizeAccumulatorName.TabIndex = 1;
			this._cbxSizeAccumulatorName.SelectedIndexChanged += new System.EventHandler(this._cbxSizeAccumulatorName_SelectedIndexChanged);
			this._cbxSizeAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxSizeAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _cbxScaleAccumulatorName
			// 
			this._cbxScaleAccumulatorName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlpProps.SetColumnSpan(this._cbxScaleAccumulatorName, 2);
			this._cbxScaleAccumulatorName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxScaleAccumulatorName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxScaleAccumulatorName.EmptyStringText = ">>> None Selected <<<";
			this._cbxScaleAccumulatorName.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxScaleAccumulatorName.FormattingEnabled = true;
			this._cbxScaleAccumulatorName.Location = new System.Drawing.Point(84, 123);
			this._cbxScaleAccumulatorName.Name = "_cbxScaleAccumulatorName";
			this._cbxScaleAccumulatorName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxScaleAccumulatorName.Size = new System.Drawing.Size(150, 23);
			this._cbxScaleAccumulatorName.TabIndex = 2;
			this._cbxScaleAccumulatorName.SelectedIndexChanged += new System.EventHandler(this._cbxScaleAccumulator_SelectedIndexChanged);
			this._cbxScaleAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxScaleAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _cbxMateAccumulatorName
			// 
			this._cbxMateAccumulatorName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlpProps.SetColumnSpan(this._cbxMateAccumulatorName, 2);
			this._cbxMateAccumulatorName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxMateAccumulatorName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxMateAccumulatorName.EmptyStringText = ">>> None Selected <<<";
			this._cbxMateAccumulatorName.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxMateAccumulatorName.FormattingEnabled = true;
			this._cbxMateAccumulatorName.Location = new System.Drawing.Point(84, 152);
			this._cbxMateAccumulatorName.Name = "_cbxMateAccumulatorName";
			this._cbxMateAccumulatorName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxMateAccumulatorName.Size = new System.Drawing.Size(150, 23);
			this._cbxMateAccumulatorName.TabIndex = 2;
			this._cbxMateAccumulatorName.SelectedIndexChanged += new System.EventHandler(this._cbxMateAccumulator_SelectedIndexChanged);
			this._cbxMateAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxMateAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _lblNatalAffinity
			// 
			this._lblNatalAffinity.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblNatalAffinity.AutoSize = true;
			this._lblNatalAffinity.Location = new System.Drawing.Point(3, 239);
			this._lblNatalAffinity.Name = "_lblNatalAffinity";
			this._lblNatalAffinity.Size = new System.Drawing.Size(41, 17);
			this._lblNatalAffinity.TabIndex = 11;
			this._lblNatalAffinity.Text = "Natal";
			this._lblNatalAffinity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblBreedingAffinity
			// 
			this._lblBreedingAffinity.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblBreedingAffinity.AutoSize = true;
			this._lblBreedingAffinity.Location = new System.Drawing.Point(3, 265);
			this._lblBreedingAffinity.Name = "_lblBreedingAffinity";
			this._lblBreedingAffinity.Size = new System.Drawing.Size(47, 17);
			this._lblBreedingAffinity.TabIndex = 12;
			this._lblBreedingAffinity.Text = "Repro";
			this._lblBreedingAffinity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbxNatalAffinity
			// 
			this._cbxNatalAffinity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlpProps.SetColumnSpan(this._cbxNatalAffinity, 2);
			this._cbxNatalAffinity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxNatalAffinity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxNatalAffinity.EmptyStringText = ">>> None Selected <<<";
			this._cbxNatalAffinity.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxNatalAffinity.FormattingEnabled = true;
			this._cbxNatalAffinity.Location = new System.Drawing.Point(84, 236);
			this._cbxNatalAffinity.Name = "_cbxNatalAffinity";
			this._cbxNatalAffinity.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxNatalAffinity.Size = new System.Drawing.Size(150, 23);
			this._cbxNatalAffinity.TabIndex = 2;
			this._cbxNatalAffinity.SelectedIndexChanged += new System.EventHandler(this._cbxNatalAffinity_SelectedIndexChanged);
			this._cbxNatalAffinity.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxNatalAffinity.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _cbxBreedingAffinity
			// 
			this._cbxBreedingAffinity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlpProps.SetColumnSpan(this._cbxBreedingAffinity, 2);
			this._cbxBreedingAffinity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxBreedingAffinity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxBreedingAffinity.EmptyStringText = ">>> None Selected <<<";
			this._cbxBreedingAffinity.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxBreedingAffinity.FormattingEnabled = true;
			this._cbxBreedingAffinity.Location = new System.Drawing.Point(84, 265);
			this._cbxBreedingAffinity.Name = "_cbxBreedingAffinity";
			this._cbxBreedingAffinity.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxBreedingAffinity.Size = new System.Drawing.Size(150, 23);
			this._cbxBreedingAffinity.TabIndex = 3;
			this._cbxBreedingAffinity.SelectedIndexChanged += new System.EventHandler(this._cbxBreedingAffinity_SelectedIndexChanged);
			this._cbxBreedingAffinity.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxBreedingAffinity.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _tabLogData
			// 
			this._tabLogData.Controls.Add(this._logParams);
			this._tabLogData.Location = new System.Drawing.Point(4, 25);
			this._tabLogData.Name = "_tabLogData";
			this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
			this._tabLogData.Size = new System.Drawing.Size(492, 331);
			this._tabLogData.TabIndex = 3;
			this._tabLogData.Text = "Output";
			this._tabLogData.UseVisualStyleBackColor = true;
			// 
			// _logParams
			// 
			this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
			this._logParams.Location = new System.Drawing.Point(3, 3);
			this._logParams.Name = "_logParams";
			this._logParams.Size = new System.Drawing.Size(486, 325);
			this._logParams.TabIndex = 0;
			// 
			// _tabDescribe
			// 
			this._tabDescribe.Controls.Add(this._tbxDescribe);
			this._tabDescribe.Location = new System.Drawing.Point(4, 25);
			this._tabDescribe.Name = "_tabDescribe";
			this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
			this._tabDescribe.Size = new System.Drawing.Size(492, 331);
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
			this._tbxDescribe.Size = new System.Drawing.Size(486, 325);
			this._tbxDescribe.TabIndex = 0;
			this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
			// 
			// PropagationCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tabCtrl);
			this.Name = "PropagationCtrl";
			this.Size = new System.Drawing.Size(500, 360);
			this._tabCtrl.ResumeLayout(false);
			this._tabProps.ResumeLayout(false);
			this._tlpProps.ResumeLayout(false);
			this._tlpProps.PerformLayout();
			this._tabLogData.ResumeLayout(false);
			this._tabDescribe.ResumeLayout(false);
			this._tabDescribe.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private ValidationToolTip _vtt;
		private System.Windows.Forms.TabControl _tabCtrl;
		private System.Windows.Forms.TabPage _tabProps;
		private System.Windows.Forms.TableLayoutPanel _tlpProps;
		private TraitAndCombinationSelectorCtrl _tacCtrl;
		private System.Windows.Forms.Label _lblPopulation;
		private System.Windows.Forms.Label _lblSizeAccumulatorName;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
		private System.Windows.Forms.Label _lblScaleAccumulatorName;
		private System.Windows.Forms.Label _lblMateAccumulatorName;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxSizeAccumulatorName;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxScaleAccumulatorName;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxMateAccumulatorName;
		private System.Windows.Forms.TabPage _tabLogData;
		private LogParametersCtrl _logParams;
		private System.Windows.Forms.TabPage _tabDescribe;
		private System.Windows.Forms.TextBox _tbxDescribe;
		private System.Windows.Forms.Label _lblNatalAffinity;
		private System.Windows.Forms.Label _lblBreedingAffinity;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxNatalAffinity;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxBreedingAffinity;
		private System.Windows.Forms.Label _lblAccum;
		private System.Windows.Forms.Label _lblAffin;
	}
}
