#pragma warning disable 1591

namespace HexSimGUI
{
	partial class UpdaterFunctionCtrl2
	{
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
			components = new System.ComponentModel.Container();
			_tlp = new System.Windows.Forms.TableLayoutPanel();
			_tbxSrcTraits = new System.Windows.Forms.TextBox();
			_lblFunction = new System.Windows.Forms.Label();
			_lblTgtAccumulatorName = new System.Windows.Forms.Label();
			_cbxTgtAccumulatorName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			_tbxFunction = new System.Windows.Forms.TextBox();
			_parametersCtrl = new UpdaterFunctionParametersListCtrl();
			_sdsSource = new SpatialDataSourceCtrl();
			_tbxTgtTraits = new System.Windows.Forms.TextBox();
			_lblSpatialData = new System.Windows.Forms.Label();
			_cbxSrcAccumulatorName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			_cbxSrcTraitName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			_lblTgtTraits = new System.Windows.Forms.Label();
			_lblSrcAccumulatorName = new System.Windows.Forms.Label();
			_lblSrcTraitName = new System.Windows.Forms.Label();
			_lblSrcTraits = new System.Windows.Forms.Label();
			_lblSourcePopulation = new System.Windows.Forms.Label();
			_cbxSourcePopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			_vtt = new ValidationToolTip(this.components);
			_tlp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tlp
			// 
			_tlp.ColumnCount = 2;
			_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_tlp.Controls.Add(_tbxSrcTraits, 1, 4);
			_tlp.Controls.Add(_lblFunction, 0, 0);
			_tlp.Controls.Add(_lblTgtAccumulatorName, 0, 1);
			_tlp.Controls.Add(_cbxTgtAccumulatorName, 1, 1);
			_tlp.Controls.Add(_tbxFunction, 1, 0);
			_tlp.Controls.Add(_parametersCtrl, 0, 7);
			_tlp.Controls.Add(_sdsSource, 1, 5);
			_tlp.Controls.Add(_tbxTgtTraits, 1, 2);
			_tlp.Controls.Add(_lblSpatialData, 0, 5);
			_tlp.Controls.Add(_cbxSrcAccumulatorName, 1, 3);
			_tlp.Controls.Add(_cbxSrcTraitName, 1, 3);
			_tlp.Controls.Add(_lblTgtTraits, 0, 2);
			_tlp.Controls.Add(_lblSrcAccumulatorName, 0, 3);
			_tlp.Controls.Add(_lblSrcTraitName, 0, 3);
			_tlp.Controls.Add(_lblSrcTraits, 0, 4);
			_tlp.Controls.Add(_lblSourcePopulation, 0, 6);
			_tlp.Controls.Add(_cbxSourcePopulation, 1, 6);
			_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			_tlp.Location = new System.Drawing.Point(0, 0);
			_tlp.Name = "_tlp";
			_tlp.RowCount = 8;
			_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_tlp.Size = new System.Drawing.Size(300, 230);
			_tlp.TabIndex = 1;
			// 
			// _tbxSrcTraits
			// 
			_tbxSrcTraits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			_tbxSrcTraits.Location = new System.Drawing.Point(112, 109);
			_tbxSrcTraits.Name = "_tbxSrcTraits";
			_tbxSrcTraits.ReadOnly = true;
			_tbxSrcTraits.Size = new System.Drawing.Size(185, 20);
			_tbxSrcTraits.TabIndex = 10;
			_tbxSrcTraits.TabStop = false;
			// 
			// _lblFunction
			// 
			_lblFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			_lblFunction.AutoSize = true;
			_lblFunction.Location = new System.Drawing.Point(3, 6);
			_lblFunction.Name = "_lblFunction";
			_lblFunction.Size = new System.Drawing.Size(75, 13);
			_lblFunction.TabIndex = 1;
			_lblFunction.Text = "Function Type";
			_lblFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblTgtAccumulatorName
			// 
			_lblTgtAccumulatorName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			_lblTgtAccumulatorName.AutoSize = true;
			_lblTgtAccumulatorName.Location = new System.Drawing.Point(3, 33);
			_lblTgtAccumulatorName.Name = "_lblTgtAccumulatorName";
			_lblTgtAccumulatorName.Size = new System.Drawing.Size(100, 13);
			_lblTgtAccumulatorName.TabIndex = 2;
			_lblTgtAccumulatorName.Text = "Target Accumulator";
			_lblTgtAccumulatorName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbxTgtAccumulatorName
			// 
			_cbxTgtAccumulatorName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			_cbxTgtAccumulatorName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			_cbxTgtAccumulatorName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			_cbxTgtAccumulatorName.EmptyStringText = ">>> None Selected <<<";
			_cbxTgtAccumulatorName.ForeColor = System.Drawing.SystemColors.WindowText;
			_cbxTgtAccumulatorName.FormattingEnabled = true;
			_cbxTgtAccumulatorName.Location = new System.Drawing.Point(112, 29);
			_cbxTgtAccumulatorName.Name = "_cbxTgtAccumulatorName";
			_cbxTgtAccumulatorName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			_cbxTgtAccumulatorName.Size = new System.Drawing.Size(185, 21);
			_cbxTgtAccumulatorName.TabIndex = 1;
			_cbxTgtAccumulatorName.SelectedIndexChanged += new System.EventHandler(_cbxTgtAccumulatorName_SelectedIndexChanged);
			_cbxTgtAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			_cbxTgtAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _tbxFunction
			// 
			_tbxFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			_tbxFunction.Location = new System.Drawing.Point(112, 3);
			_tbxFunction.Name = "_tbxFunction";
			_tbxFunction.ReadOnly = true;
			_tbxFunction.Size = new System.Drawing.Size(185, 20);
			_tbxFunction.TabIndex = 0;
			_tbxFunction.TabStop = false;
			// 
			// _parametersCtrl
			// 
			_tlp.SetColumnSpan(_parametersCtrl, 2);
			_parametersCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			_parametersCtrl.Location = new System.Drawing.Point(3, 200);
			_parametersCtrl.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			_parametersCtrl.Name = "_parametersCtrl";
			_parametersCtrl.Size = new System.Drawing.Size(294, 27);
			_parametersCtrl.TabIndex = 4;
			// 
			// _sdsSource
			// 
			_sdsSource.AllowPopulationAsInput = true;
			_sdsSource.AllowUnspecified = false;
			_sdsSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			_sdsSource.EmptyStringText = ">>> None Selected <<<";
			_sdsSource.Location = new System.Drawing.Point(112, 135);
			_sdsSource.Name = "_sdsSource";
			_sdsSource.Size = new System.Drawing.Size(185, 23);
			_sdsSource.TabIndex = 3;
			_sdsSource.TheScenario = null;
			_sdsSource.SelectedIndexChanged += new SpatialDataSourceCtrl.SelectedIndexChangedHandler(this._sdsSource_SelectedIndexChanged);
			// 
			// _tbxTgtTraits
			// 
			_tbxTgtTraits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			_tbxTgtTraits.Location = new System.Drawing.Point(112, 56);
			_tbxTgtTraits.Name = "_tbxTgtTraits";
			_tbxTgtTraits.ReadOnly = true;
			_tbxTgtTraits.Size = new System.Drawing.Size(185, 20);
			_tbxTgtTraits.TabIndex = 6;
			_tbxTgtTraits.TabStop = false;
			// 
			// _lblSpatialData
			// 
			_lblSpatialData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			_lblSpatialData.AutoSize = true;
			_lblSpatialData.Location = new System.Drawing.Point(3, 140);
			_lblSpatialData.Name = "_lblSpatialData";
			_lblSpatialData.Size = new System.Drawing.Size(102, 13);
			_lblSpatialData.TabIndex = 3;
			_lblSpatialData.Text = "Spatial Data Source";
			_lblSpatialData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbxSrcAccumulatorName
			// 
			_cbxSrcAccumulatorName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			_cbxSrcAccumulatorName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			_cbxSrcAccumulatorName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			_cbxSrcAccumulatorName.EmptyStringText = ">>> None Selected <<<";
			_cbxSrcAccumulatorName.ForeColor = System.Drawing.SystemColors.WindowText;
			_cbxSrcAccumulatorName.FormattingEnabled = true;
			_cbxSrcAccumulatorName.Location = new System.Drawing.Point(112, 82);
			_cbxSrcAccumulatorName.Name = "_cbxSrcAccumulatorName";
			_cbxSrcAccumulatorName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			_cbxSrcAccumulatorName.Size = new System.Drawing.Size(185, 21);
			_cbxSrcAccumulatorName.TabIndex = 2;
			_cbxSrcAccumulatorName.SelectedIndexChanged += new System.EventHandler(_cbxSrcAccumulatorName_SelectedIndexChanged);
			_cbxSrcAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			_cbxSrcAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _cbxSrcTraitName
			// 
			_cbxSrcTraitName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			_cbxSrcTraitName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			_cbxSrcTraitName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			_cbxSrcTraitName.EmptyStringText = ">>> None Selected <<<";
			_cbxSrcTraitName.ForeColor = System.Drawing.SystemColors.WindowText;
			_cbxSrcTraitName.FormattingEnabled = true;
			_cbxSrcTraitName.Location = new System.Drawing.Point(112, 82);
			_cbxSrcTraitName.Name = "_cbxSrcTraitName";
			_cbxSrcTraitName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			_cbxSrcTraitName.Size = new System.Drawing.Size(185, 21);
			_cbxSrcTraitName.TabIndex = 2;
			_cbxSrcTraitName.SelectedIndexChanged += new System.EventHandler(_cbxSrcTraitName_SelectedIndexChanged);
			_cbxSrcTraitName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			_cbxSrcTraitName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _lblTgtTraits
			// 
			_lblTgtTraits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			_lblTgtTraits.AutoSize = true;
			_lblTgtTraits.Location = new System.Drawing.Point(3, 59);
			_lblTgtTraits.Name = "_lblTgtTraits";
			_lblTgtTraits.Size = new System.Drawing.Size(74, 13);
			_lblTgtTraits.TabIndex = 5;
			_lblTgtTraits.Text = "Target\'s Traits";
			// 
			// _lblSrcAccumulatorName
			// 
			_lblSrcAccumulatorName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			_lblSrcAccumulatorName.AutoSize = true;
			_lblSrcAccumulatorName.Location = new System.Drawing.Point(3, 86);
			_lblSrcAccumulatorName.Name = "_lblSrcAccumulatorName";
			_lblSrcAccumulatorName.Size = new System.Drawing.Size(103, 13);
			_lblSrcAccumulatorName.TabIndex = 8;
			_lblSrcAccumulatorName.Text = "Source Accumulator";
			_lblSrcAccumulatorName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblSrcTraitName
			// 
			_lblSrcTraitName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			_lblSrcTraitName.AutoSize = true;
			_lblSrcTraitName.Location = new System.Drawing.Point(3, 86);
			_lblSrcTraitName.Name = "_lblSrcTraitName";
			_lblSrcTraitName.Size = new System.Drawing.Size(103, 13);
			_lblSrcTraitName.TabIndex = 8;
			_lblSrcTraitName.Text = "Source Trait";
			_lblSrcTraitName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblSrcTraits
			// 
			_lblSrcTraits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			_lblSrcTraits.AutoSize = true;
			_lblSrcTraits.Location = new System.Drawing.Point(3, 112);
			_lblSrcTraits.Name = "_lblSrcTraits";
			_lblSrcTraits.Size = new System.Drawing.Size(77, 13);
			_lblSrcTraits.TabIndex = 11;
			_lblSrcTraits.Text = "Source\'s Traits";
			_lblSrcTraits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblSourcePopulation
			// 
			_lblSourcePopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			_lblSourcePopulation.AutoSize = true;
			_lblSourcePopulation.Location = new System.Drawing.Point(3, 168);
			_lblSourcePopulation.Name = "_lblSourcePopulation";
			_lblSourcePopulation.Size = new System.Drawing.Size(94, 13);
			_lblSourcePopulation.TabIndex = 12;
			_lblSourcePopulation.Text = "Source Population";
			_lblSourcePopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbxSourcePopulation
			// 
			_cbxSourcePopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			_cbxSourcePopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			_cbxSourcePopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			_cbxSourcePopulation.EmptyStringText = ">>> None Selected <<<";
			_cbxSourcePopulation.ForeColor = System.Drawing.SystemColors.WindowText;
			_cbxSourcePopulation.FormattingEnabled = true;
			_cbxSourcePopulation.Location = new System.Drawing.Point(112, 164);
			_cbxSourcePopulation.Name = "_cbxSourcePopulation";
			_cbxSourcePopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			_cbxSourcePopulation.Size = new System.Drawing.Size(185, 21);
			_cbxSourcePopulation.TabIndex = 1;
			_cbxSourcePopulation.SelectedIndexChanged += new System.EventHandler(_cbxSourcePopulation_SelectedIndexChanged);
			_cbxSourcePopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			_cbxSourcePopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _vtt
			// 
			_vtt.Active = false;
			_vtt.AutomaticDelay = 200;
			_vtt.AutoPopDelay = 2000;
			_vtt.InitialDelay = 200;
			_vtt.ReshowDelay = 40;
			_vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			_vtt.ToolTipTitle = "Invalid Data";
			// 
			// UpdaterFunctionCtrl2
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(_tlp);
			this.Name = "UpdaterFunctionCtrl2";
			this.Size = new System.Drawing.Size(300, 230);
			_tlp.ResumeLayout(false);
			_tlp.PerformLayout();
			this.ResumeLayout(false);
		}

	

		#endregion

		private System.ComponentModel.IContainer components;
		private ValidationToolTip _vtt;
		private System.Windows.Forms.TableLayoutPanel _tlp;
		private System.Windows.Forms.Label _lblFunction;
		private System.Windows.Forms.Label _lblTgtAccumulatorName;
		private System.Windows.Forms.Label _lblSpatialData;
		private HexSimGUI.SpatialDataSourceCtrl _sdsSource;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxTgtAccumulatorName;
		private System.Windows.Forms.TextBox _tbxFunction;
		private System.Windows.Forms.Label _lblTgtTraits;
		private System.Windows.Forms.TextBox _tbxTgtTraits;
		private UpdaterFunctionParametersListCtrl _parametersCtrl;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxSrcAccumulatorName;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxSrcTraitName;
		private System.Windows.Forms.Label _lblSrcAccumulatorName;
		private System.Windows.Forms.Label _lblSrcTraitName;
		private System.Windows.Forms.TextBox _tbxSrcTraits;
		private System.Windows.Forms.Label _lblSrcTraits;
		private System.Windows.Forms.Label _lblSourcePopulation;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxSourcePopulation;
	}
}
