/*
 * Binds a NetworkReproduction event to a tabbed WinForms editor. Edits to the population, the two
 * accumulator names, the exponent, the standard-deviation fraction and the description are written
 * straight back to the event. SetDataSource stores the event, fills the population list and passes
 * data to the trait selector and log controls, then calls UpdateState to load every field. Picking
 * a population rebuilds both accumulator lists from that population before the stored names are
 * reselected. After each write, the shared validation tooltip is reset from the matching Valid
 * check on the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>
	/// NetworkReproductionCtrl configures a population level
	/// event that moderates network element reproduction.
	/// </summary>
	public class NetworkReproductionCtrl : HexSimEventCtrl
	{
		/// <summary>
		/// The event being edited; it is null until SetDataSource runs, and every handler reads and
		/// writes through it.
		/// </summary>
		private NetworkReproduction _curEv;
		private System.ComponentModel.IContainer components;
		private HexSimGUI.ValidationToolTip _vtt;
		private System.Windows.Forms.TabControl _tabCtrl;
		private System.Windows.Forms.TabPage _tabProps;
		private System.Windows.Forms.TableLayoutPanel _tlpProps;
		private TraitAndCombinationSelectorCtrl _tacCtrl;
		private System.Windows.Forms.Label _lblPopulation;
		private System.Windows.Forms.Label _lblSizeAccumulatorName;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
		private System.Windows.Forms.Label _lblScaleAccumulatorName;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxSizeAccumulatorName;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxScaleAccumulatorName;
		private System.Windows.Forms.TabPage _tabLogData;
		private LogParametersCtrl _logParams;
		private System.Windows.Forms.TabPage _tabDescribe;
		private System.Windows.Forms.TextBox _tbxDescribe;
		private HexSimGUIUtils.NumDoubleBox _nbxExponent;
		private HexSimGUIUtils.NumDoubleBox _nbxStdDevFraction;
		private System.Windows.Forms.Label _lblExponent;
		private System.Windows.Forms.Label _lblSdDevFraction;

		public NetworkReproductionCtrl()
		{
			InitializeComponent();
		}

		public override void SetDataSource(object src, params object[] pars)
		{
			// src must be a NetworkReproduction, or this cast throws InvalidCastException.
			_curEv = (NetworkReproduction)src;

			PopParametersMgr popMgr = _curEv.TheScenario.PopParams;
			string[] names = popMgr.GetPopParametersNames(_curEv.GetType());
			_cbxPopulation.InitSelectionItems(names);

			_tacCtrl.SetDataSource(_curEv.StratifiedData);
			_logParams.SetDataSource(_curEv);

			// Runs last so that the controls show the event's values once all child controls are
			// bound.
			UpdateState();
		}

		public override void InitState()
		{
		}

		public override void UpdateState()
		{
			// Guards against calls made before SetDataSource has supplied an event.
			if (_curEv == null) { return; }

			_tbxDescribe.Text = _curEv.Description;

			// The population state is refreshed first because it refills the accumulator lists
			// that depend on it.
			UpdatePopulationRelatedState();

			_nbxExponent.Number = _curEv.Exponent;

			_vtt.SetValidation(_nbxExponent, _curEv.ValidExponent());

			_nbxStdDevFraction.Number = _curEv.StandardDeviationFraction;
			_vtt.SetValidation(_nbxStdDevFraction, _curEv.ValidStandardDeviationFraction());

			_logParams.UpdateState();
		}

		public override MethodResult Reload()
		{
			return _curEv.Reload();
		}

		private void UpdatePopulationRelatedState()
		{
			_cbxPopulation.SetSelection(_curEv.PopulationName, true);

			_vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());

			_tacCtrl.SetDataSource(_curEv.StratifiedData);

			// If no population is set, this stays empty and both accumulator lists are filled with
			// no names.
			List<String> names = new List<string>();

			if (_curEv.Population != null)
			{
				names.AddRange(_curEv.Population.AccumulatorData.AccumulatorNames);
			}

			// Each list is refilled before its stored name is selected, so the selection is
			// matched against the current population's accumulators.
			_cbxSizeAccumulatorName.InitSelectionItems(names, true);

			_cbxSizeAccumulatorName.SetSelection(_curEv.SizeAccumulatorName, true);

			_vtt.SetValidation(_cbxSizeAccumulatorName, _curEv.ValidSizeAccumulatorName());

			_cbxScaleAccumulatorName.InitSelectionItems(names, true);

			_cbxScaleAccumulatorName.SetSelection(_curEv.ScaleAccumulatorName, true);

			_vtt.SetValidation(_cbxScaleAccumulatorName, _curEv.ValidScaleAccumulatorName());
		}

		private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
		{
			DropDownStringSelectorCtrl cb = sender as DropDownStringSelectorCtrl;

			if (cb != null)
			{
				string popName = cb.GetSelectionText();
				// Looks up the parameters by the chosen name, then refreshes, because the
				// accumulator choices change with the population.
				_curEv.Population = _curEv.TheScenario.PopParams[popName];
				UpdatePopulationRelatedState();
			}
		}

		private void _cbxSizeAccumulatorName_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only this control is revalidated; the other fields keep their current marks.
			_curEv.SizeAccumulatorName = _cbxSizeAccumulatorName.GetSelectionText();

			_vtt.SetValidation(_cbxSizeAccumulatorName, _curEv.ValidSizeAccumulatorName());
		}

		private void _cbxScaleAccumulator_SelectedIndexChanged(object sender, EventArgs e)
		{
			_curEv.ScaleAccumulatorName = _cbxScaleAccumulatorName.GetSelectionText();

			_vtt.SetValidation(_cbxScaleAccumulatorName, _curEv.ValidScaleAccumulatorName());
		}

		private void _nbxExponent_Validated(object sender, EventArgs e)
		{
			// Validated fires after the box passes validation when focus leaves, so the event
			// changes on leaving the box rather than on each keystroke.
			_curEv.Exponent = _nbxExponent.Number;
			_vtt.SetValidation(_nbxExponent, _curEv.ValidExponent());
		}

		private void _nbxStdDevFraction_Validated(object sender, EventArgs e)
		{
			_curEv.StandardDeviationFraction = _nbxStdDevFraction.Number;
			_vtt.SetValidation(_nbxStdDevFraction, _curEv.ValidStandardDeviationFraction());
		}

		private void _tbxDescribe_TextChanged(object sender, EventArgs e)
		{
			// Also fires when UpdateState assigns Text, which writes the same description back.
			_curEv.Description = _tbxDescribe.Text;
		}

		// mouse enters control
		private void validation_MouseEnter(object sender, EventArgs e)
		{
			Control ctrl = (Control)sender;
			string toolTip = _vtt.GetToolTip(ctrl);

			// The tooltip is activated only when the control has text set on it.
			if (toolTip != "")
			{
				_vtt.Active = true;
				_vtt.Show(toolTip, ctrl);
			}
		}

		// mouse leaves control
		private void validation_MouseLeave(object sender, EventArgs e)
		{
			Control ctrl = (Control)sender;
			// Hides only an active tooltip, then always deactivates, so the next MouseEnter
			// decides again whether to show.
			if (_vtt.Active) { _vtt.Hide(ctrl); }
			_vtt.Active = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			// InitState runs before base.OnLoad raises the Load event.
			InitState();
			base.OnLoad(e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns _vtt, which is created with it, so disposing the container also
			// disposes the tooltip.
			if (disposing && components != null)
			{ components.Dispose(); }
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
			this._vtt = new HexSimGUI.ValidationToolTip(this.components);
			this._tabCtrl = new System.Windows.Forms.TabControl();
			this._tabProps = new System.Windows.Forms.TabPage();
			this._tlpProps = new System.Windows.Forms.TableLayoutPanel();
			this._tacCtrl = new TraitAndCombinationSelectorCtrl();
			this._lblPopulation = new System.Windows.Forms.Label();
			this._lblSizeAccumulatorName = new System.Windows.Forms.Label();
			this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._lblScaleAccumulatorName = new System.Windows.Forms.Label();
			this._lblExponent = new System.Windows.Forms.Label();
			this._cbxSizeAccumulatorName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._cbxScaleAccumulatorName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
			this._nbxExponent = new HexSimGUIUtils.NumDoubleBox();
			this._nbxStdDevFraction = new HexSimGUIUtils.NumDoubleBox();
			this._lblSdDevFraction = new System.Windows.Forms.Label();
			this._tabLogData = new System.Windows.Forms.TabPage();
			this._logParams = new HexSimGUI.LogParametersCtrl();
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
			this._tabProps.Location = new System.Drawing.Point(4, 22);
			this._tabProps.Name = "_tabProps";
			this._tabProps.Padding = new System.Windows.Forms.Padding(3);
			this._tabProps.Size = new System.Drawing.Size(492, 334);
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
			this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpProps.Controls.Add(this._tacCtrl, 4, 0);
			this._tlpProps.Controls.Add(this._lblPopulation, 0, 0);
			this._tlpProps.Controls.Add(this._lblSizeAccumulatorName, 0, 2);
			this._tlpProps.Controls.Add(this._cbxPopulation, 1, 0);
			this._tlpProps.Controls.Add(this._lblScaleAccumulatorName, 0, 4);
			this._tlpProps.Controls.Add(this._lblExponent, 0, 6);
			this._tlpProps.Controls.Add(this._cbxSizeAccumulatorName, 1, 2);
			this._tlpProps.Controls.Add(this._cbxScaleAccumulatorName, 1, 4);
			this._tlpProps.Controls.Add(this._nbxExponent, 1, 6);
			this._tlpProps.Controls.Add(this._nbxStdDevFraction, 1, 8);
			this._tlpProps.Controls.Add(this._lblSdDevFraction, 0, 8);
			this._tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlpProps.Location = new System.Drawing.Point(3, 3);
			this._tlpProps.Name = "_tlpProps";
			this._tlpProps.RowCount = 10;
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlpProps.Size = new System.Drawing.Size(486, 328);
			this._tlpProps.TabIndex = 0;
			// 
			// _tacCtrl
			// 
			this._tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tacCtrl.Location = new System.Drawing.Point(330, 3);
			this._tacCtrl.Name = "_tacCtrl";
			this._tlpProps.SetRowSpan(this._tacCtrl, 10);
			this._tacCtrl.Size = new System.Drawing.Size(153, 322);
			this._tacCtrl.TabIndex = 5;
			// 
			// _lblPopulation
			// 
			this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblPopulation.AutoSize = true;
			this._lblPopulation.Location = new System.Drawing.Point(3, 7);
			this._lblPopulation.Name = "_lblPopulation";
			this._lblPopulation.Size = new System.Drawing.Size(57, 13);
			this._lblPopulation.TabIndex = 6;
			this._lblPopulation.Text = "Population";
			this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblSizeAccumulatorName
			// 
			this._lblSizeAccumulatorName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblSizeAccumulatorName.AutoSize = true;
			this._lblSizeAccumulatorName.Location = new System.Drawing.Point(3, 58);
			this._lblSizeAccumulatorName.Name = "_lblSizeAccumulatorName";
			this._lblSizeAccumulatorName.Size = new System.Drawing.Size(89, 13);
			this._lblSizeAccumulatorName.TabIndex = 7;
			this._lblSizeAccumulatorName.Text = "Size Accumulator";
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
			this._cbxPopulation.Location = new System.Drawing.Point(107, 3);
			this._cbxPopulation.Name = "_cbxPopulation";
			this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxPopulation.Size = new System.Drawing.Size(205, 21);
			this._cbxPopulation.TabIndex = 0;
			this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
			this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _lblScaleAccumulatorName
			// 
			this._lblScaleAccumulatorName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblScaleAccumulatorName.AutoSize = true;
			this._lblScaleAccumulatorName.Location = new System.Drawing.Point(3, 93);
			this._lblScaleAccumulatorName.Name = "_lblScaleAccumulatorName";
			this._lblScaleAccumulatorName.Size = new System.Drawing.Size(96, 13);
			this._lblScaleAccumulatorName.TabIndex = 8;
			this._lblScaleAccumulatorName.Text = "Scale Accumulator";
			this._lblScaleAccumulatorName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblExponent
			// 
			this._lblExponent.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblExponent.AutoSize = true;
			this._lblExponent.Location = new System.Drawing.Point(3, 127);
			this._lblExponent.Name = "_lblExponent";
			this._lblExponent.Size = new System.Drawing.Size(52, 13);
			this._lblExponent.TabIndex = 9;
			this._lblExponent.Text = "Exponent";
			this._lblExponent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this._cbxSizeAccumulatorName.Location = new System.Drawing.Point(107, 54);
			this._cbxSizeAccumulatorName.Name = "_cbxSizeAccumulatorName";
			this._cbxSizeAccumulatorName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxSizeAccumulatorName.Size = new System.Drawing.Size(205, 21);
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
			this._cbxScaleAccumulatorName.Location = new System.Drawing.Point(107, 89);
			this._cbxScaleAccumulatorName.Name = "_cbxScaleAccumulatorName";
			this._cbxScaleAccumulatorName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxScaleAccumulatorName.Size = new System.Drawing.Size(205, 21);
			this._cbxScaleAccumulatorName.TabIndex = 2;
			this._cbxScaleAccumulatorName.SelectedIndexChanged += new System.EventHandler(this._cbxScaleAccumulator_SelectedIndexChanged);
			this._cbxScaleAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxScaleAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _nbxExponent
			// 
			this._nbxExponent.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxExponent.AutoFormat = false;
			this._tlpProps.SetColumnSpan(this._nbxExponent, 2);
			this._nbxExponent.Decimals = 4;
			this._nbxExponent.Location = new System.Drawing.Point(107, 124);
			this._nbxExponent.Name = "_nbxExponent";
			this._nbxExponent.Number = 0;
			this._nbxExponent.Size = new System.Drawing.Size(100, 20);
			this._nbxExponent.TabIndex = 3;
			this._nbxExponent.Text = "0.0000";
			this._nbxExponent.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxExponent.Validated += new System.EventHandler(this._nbxExponent_Validated);
			this._nbxExponent.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _nbxStdDevFraction
			// 
			this._nbxStdDevFraction.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxStdDevFraction.AutoFormat = false;
			this._nbxStdDevFraction.Decimals = 4;
			this._nbxStdDevFraction.Location = new System.Drawing.Point(107, 158);
			this._nbxStdDevFraction.Name = "_nbxStdDevFraction";
			this._nbxStdDevFraction.Number = 0;
			this._nbxStdDevFraction.Size = new System.Drawing.Size(100, 20);
			this._nbxStdDevFraction.TabIndex = 4;
			this._nbxStdDevFraction.Text = "0.0000";
			this._nbxStdDevFraction.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxStdDevFraction.Validated += new System.EventHandler(this._nbxStdDevFraction_Validated);
			this._nbxStdDevFraction.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _lblSdDevFraction
			// 
			this._lblSdDevFraction.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblSdDevFraction.AutoSize = true;
			this._lblSdDevFraction.Location = new System.Drawing.Point(3, 155);
			this._lblSdDevFraction.Name = "_lblSdDevFraction";
			this._lblSdDevFraction.Size = new System.Drawing.Size(98, 26);
			this._lblSdDevFraction.TabIndex = 10;
			this._lblSdDevFraction.Text = "Standard Deviation\r\nMean Fraction";
			this._lblSdDevFraction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tabLogData
			// 
			this._tabLogData.Controls.Add(this._logParams);
			this._tabLogData.Location = new System.Drawing.Point(4, 22);
			this._tabLogData.Name = "_tabLogData";
			this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
			this._tabLogData.Size = new System.Drawing.Size(492, 334);
			this._tabLogData.TabIndex = 3;
			this._tabLogData.Text = "Output";
			this._tabLogData.UseVisualStyleBackColor = true;
			// 
			// _logParams
			// 
			this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
			this._logParams.Location = new System.Drawing.Point(3, 3);
			this._logParams.Name = "_logParams";
			this._logParams.Size = new System.Drawing.Size(486, 328);
			this._logParams.TabIndex = 0;
			// 
			// _tabDescribe
			// 
			this._tabDescribe.Controls.Add(this._tbxDescribe);
			this._tabDescribe.Location = new System.Drawing.Point(4, 22);
			this._tabDescribe.Name = "_tabDescribe";
			this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
			this._tabDescribe.Size = new System.Drawing.Size(492, 334);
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
			this._tbxDescribe.Size = new System.Drawing.Size(486, 328);
			this._tbxDescribe.TabIndex = 0;
			this._tbxDescribe.TextChanged += new System.EventHandler(this._tbxDescribe_TextChanged);
			// 
			// NetworkReproductionCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tabCtrl);
			this.Name = "NetworkReproductionCtrl";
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
	}
}
