/*
 * Edits a domain RangeParameters object in a WinForms panel. SetDataSource stores the object and
 * its population, passes sub-objects to the child spatial-source and resource-target controls,
 * then UpdateState copies every value into the boxes. Range area and range span each appear in two
 * boxes, one metric and one in hexagons, converted through the scenario grid; the two buttons
 * enable one box of each pair and disable the other. Each Validated handler writes its box back
 * into the object, refreshes the paired box and posts the object's validation result to a hover
 * tooltip. InitState needs TheScenario to be set first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{
	/// <summary>
	/// A collection of parameters.
	/// </summary>
	public class RangeParametersCtrl : HexSimEventCtrl {

		/// <summary>
		/// The RangeParameters being edited.
		/// </summary>
		HexSimDomain.RangeParameters _curSrc = null;

		/// <summary>
		/// The population parameters.
		/// </summary>
		HexSimDomain.PopParameters _curPop = null;

		/// <summary>
		/// Designer container that owns the validation tooltip; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private TableLayoutPanel _tlp1;
		private Label _lblMinRangeResource;
		private HexSimGUIUtils.NumDoubleBox _nbxMinRangeResource;
		private Button _btnSetMetric;
		private Button _btnSetHex;
		private HexSimGUIUtils.NumDoubleBox _nbxMaxRange;
		private Label _lblMaxGroup;
		private HexSimGUIUtils.NumDoubleBox _nbxMaxRangeHex;
		private HexSimGUIUtils.NumDoubleBox _nbxMaxDist;
		private HexSimGUIUtils.NumDoubleBox _nbxMaxDistEdges;
		private Label _lblMaxRange;
		private Label _lblMaxDist;
		private HexSimGUIUtils.NumIntBox _nbxMaxGroup;
		private HexSimGUIUtils.NumDoubleBox _nbxMinHabitat;
		private Label _lblMinHabitat;
		private Label _lblRange;
		private Label _lblFloaterResourcePercent;
		private HexSimGUIUtils.NumDoubleBox _nbxFloaterResourcePercent;
		private SpatialDataSourceCtrl _sdsSource;
		private SpatialDataSourceCtrl _sdsBarriers;
		private Label _lblBarriers;
		private ValidationToolTip _vtt;
		private ResourceTargetsCtrl _rtDataCtrl;
		private CheckBox _ckbIsCompetitive;
		private HexSimGUIUtils.NumDoubleBox _nbxCompetitivePercentage;

		/// <summary>
		/// Creates a new instance of the object. 
		/// </summary>
		public RangeParametersCtrl() {
			// Must run first: the lines below use the child controls it creates.
			InitializeComponent();

			// set some initial control parameters

			_sdsSource.AllowUnspecified = false;

			// One menu instance serves both span boxes; ctx_Opening finds which box opened it
			// through SourceControl.
			_nbxMaxDist.ContextMenuStrip = CreateMaxDistCtxMenu();
			_nbxMaxDistEdges.ContextMenuStrip = _nbxMaxDist.ContextMenuStrip;

		}

		/// <summary>
		/// Sets the data source.
		/// </summary>
		/// <param name="src">a RangeParameters object</param>
		/// <param name="pars">the current population as optional argument</param>
		public override void SetDataSource(object src, params object[] pars) {
			// save the source
			_curSrc = (HexSimDomain.RangeParameters)src;
			// The population must be the first extra argument; an empty pars array makes this
			// index throw.
			_curPop = (HexSimDomain.PopParameters)pars[0];

			// let children handle it
			_sdsBarriers.SetDataSource(_curSrc.Barriers);
			_sdsSource.SetDataSource(_curSrc.RangeSpatialData);
			// The resource-target child receives the population as well as its own data.
			_rtDataCtrl.SetDataSource(_curSrc.ResourceTargetData, _curPop);

			// Loads the new object into the boxes now; otherwise they keep the previous object's
			// values.
			UpdateState();
		}

		/// <summary>
		/// Initializes the state the control.
		/// </summary>
		public override void InitState() {

			// Each spatial source needs the scenario before its own InitState runs.
			_sdsSource.TheScenario = TheScenario;
			_sdsSource.InitState();

			_sdsBarriers.TheScenario = TheScenario;
			// Unlike the range source, which the constructor marks as required, barriers may be
			// left unspecified and cannot take a population as input.
			_sdsBarriers.AllowPopulationAsInput = false;
			_sdsBarriers.AllowUnspecified = true;
			_sdsBarriers.InitState();

			// The control starts with the metric box of each pair editable.
			SetDualCtrlsMetric();
		}

		/// <summary>
		/// Synchronizes the grid with current state
		/// </summary>
		/// <remarks>assumes components have already been initialized</remarks>
		public override void UpdateState() {
			// no data, no display
			if (_curSrc == null) {
				// Before any SetDataSource call there is nothing to show, so the boxes keep their
				// designer defaults.
				return;
			}

			_nbxMaxGroup.Number = _curSrc.MaxIndivInGroup;
			_nbxMinHabitat.Number = _curSrc.RangeThreshold;
			_nbxMaxRange.Number = _curSrc.MaxRangeHectares;
			_nbxMaxDist.Number = _curSrc.MaxRangeSpan;

			// The object holds only the metric values; the hexagon figures are recomputed from
			// them each time and never stored.
			_nbxMaxRangeHex.Number = GetHexagonAreaOf(_nbxMaxRange.Number);
			_nbxMaxDistEdges.Number = GetHexagonDistanceOf(_nbxMaxDist.Number);

			_nbxMinRangeResource.Number = _curSrc.MinRangeResource;
			_nbxFloaterResourcePercent.Number = _curSrc.FloaterResourcePercentage;

			// Setting Checked raises CheckedChanged only when the value changes, so the explicit
			// toggle below covers the case where it stays the same.
			_ckbIsCompetitive.Checked = _curSrc.IsCompetitive;
			_nbxCompetitivePercentage.Number = _curSrc.CompetitivePercentage;
			ToggleCompetitionCtrlState();

			_sdsSource.UpdateState();
			_sdsBarriers.UpdateState();

			_rtDataCtrl.UpdateState();
		}

		/// <summary>
		/// Sets display mode to metric, for both pairs of text box controls.
		/// </summary>
		private void SetDualCtrlsMetric() {
			// Metric mode: hectares and meters are editable, and the hexagon boxes only display
			// the converted values.
			_nbxMaxRangeHex.Enabled = false;
			_nbxMaxRange.Enabled    = true;
			_nbxMaxDistEdges.Enabled = false;
			_nbxMaxDist.Enabled = true;
		}
		/// <summary>
		/// Sets display mode to hexagons, for both pairs of text box controls.
		/// </summary>
		private void SetDualCtrlsHex() {
			_nbxMaxRangeHex.Enabled = true;
			_nbxMaxRange.Enabled    = false;
			_nbxMaxDistEdges.Enabled = true;
			_nbxMaxDist.Enabled = false;
		}

		/// <summary>
		/// number of hexagons in a specific metric area
		/// </summary>
		/// <param name="metricArea">this number of hectares</param>
		/// <returns>that number of hexagons </returns>
		private double GetHexagonAreaOf(double metricArea) {
			// Needs TheScenario and its workspace grid; the grid geometry performs the actual
			// conversion.
			HexSimDomain.GridGeometry grid = TheScenario.WSMgr.Grid;

			return grid.GetHexagonAreaOf(metricArea);
		}

		/// <summary>
		/// number of hexagon edges in a specific metric distance
		/// </summary>
		/// <param name="metricDist">this number of meters</param>
		/// <returns>that number of hexagon edges</returns>
		private double GetHexagonDistanceOf(double metricDist) {
			HexSimDomain.GridGeometry grid = TheScenario.WSMgr.Grid;

			return grid.GetHexagonDistanceOf(metricDist);
		}

		/// <summary>
		/// Sets control states based on whether competition is enabled.
		/// </summary>
		private void ToggleCompetitionCtrlState() {
			if (_curSrc == null) return;

			// The percentage box is editable only while competition is on, but its validation is
			// refreshed either way.
			_nbxCompetitivePercentage.Enabled = _curSrc.IsCompetitive;

			HexSimDomain.MethodResult mr = _curSrc.ValidCompetitivePercentage();
			_vtt.SetValidation(_nbxCompetitivePercentage, mr);

		}

		#region Input Field Context Menu

		/// <summary>
		/// Creates the context menu for the MaxDist fields.
		/// </summary>
		/// <returns></returns>
		private ContextMenuStrip CreateMaxDistCtxMenu() {
			// Layout is suspended while the two items are added and resumed before returning.
			var ctx = new ContextMenuStrip();
			ctx.SuspendLayout();

			ToolStripMenuItem it = new ToolStripMenuItem();
			it.ShowShortcutKeys = false;
			it.DisplayStyle = ToolStripItemDisplayStyle.Text;
			it.Text = "Set Approximate Lower Bound";
			// Each item's Name repeats its display text.
			it.Name = it.Text;
			it.Click += MaxDistLower_Click;
			ctx.Items.Add(it);

			it = new ToolStripMenuItem();
			it.ShowShortcutKeys = false;
			it.DisplayStyle = ToolStripItemDisplayStyle.Text;
			it.Text = "Set Approximate Upper Bound";
			it.Name = it.Text;
			it.Click += MaxDistUpper_Click;
			ctx.Items.Add(it);

			ctx.ShowCheckMargin = false;
			ctx.ShowImageMargin = false;
			ctx.Opening += ctx_Opening;
			ctx.ResumeLayout();

			return ctx;
		}

		/// <summary>
		/// Prepare the context menu for shows.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ctx_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			ContextMenuStrip ctx = (sender as ContextMenuStrip);

			// Cancels the menu when the sender is not a ContextMenuStrip.
			e.Cancel = ctx == null;
			if (e.Cancel) return;

			TextBox txt = ctx.SourceControl as TextBox;

			// Also cancels unless the menu was opened over a TextBox.
			e.Cancel = txt == null;
			if (e.Cancel) return;

			// Focuses the box and selects all of its text, so the value the menu item will replace
			// is highlighted.
			if (!txt.Focused) {
				txt.Select();
			}

			// make sure text is fully selected
			txt.SelectionStart = 0;
			txt.SelectionLength = txt.Text.Length;
		}
		#endregion

		/// <summary>
		/// Respond to a context menu 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void MaxDistLower_Click(object sender, EventArgs e) {
			// Derives a span from the current hectares box through the grid, then recomputes the
			// edge count from that span.
			HexSimDomain.GridGeometry grid = TheScenario.WSMgr.Grid;

			// get the best approximate distance for the range area
			_nbxMaxDist.Number = grid.GetMaxSpanLowerBounds(_nbxMaxRange.Number);
			_nbxMaxDistEdges.Number = GetHexagonDistanceOf(_nbxMaxDist.Number);
		}

		/// <summary>
		/// Respond to a context menu 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void MaxDistUpper_Click(object sender, EventArgs e) {
			HexSimDomain.GridGeometry grid = TheScenario.WSMgr.Grid;

			// get the biggest allowable span for the range area
			_nbxMaxDistEdges.Number = _nbxMaxRangeHex.Number - 1;
			_curSrc.MaxRangeSpan = grid.GetMetricDistanceOf(_nbxMaxDistEdges.Number);
			_nbxMaxDist.Number = _curSrc.MaxRangeSpan;
		}


		#region Respond to the UI choices

		/// <summary>
		/// Respond to the MaxRangeHectares updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxMaxRange_Validated(object sender, System.EventArgs e) {
			// Reading the value back makes the box show whatever the object holds after the
			// assignment; the hexagon box is then derived from it.
			_curSrc.MaxRangeHectares = _nbxMaxRange.Number;
			_nbxMaxRange.Number = _curSrc.MaxRangeHectares;
			_nbxMaxRangeHex.Number = GetHexagonAreaOf(_curSrc.MaxRangeHectares);

			// Both boxes of the pair get the same result, so an error shows on either one.
			HexSimDomain.MethodResult valid = _curSrc.ValidMaxRangeHectares();
			_vtt.SetValidation(_nbxMaxRange, valid);
			_vtt.SetValidation(_nbxMaxRangeHex, valid);
		}

		/// <summary>
		/// Respond to the MaxRangeHectares (in hexagons) updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxMaxRangeHex_Validated(object sender, System.EventArgs e) {
			HexSimDomain.GridGeometry grid = TheScenario.WSMgr.Grid;
			double value = _nbxMaxRangeHex.Number;

			// Converts the typed hexagon count to hectares and stores that. The hexagon box is
			// then recomputed from the stored hectares, so it shows the round-tripped figure
			// rather than the typed one.
			_nbxMaxRange.Number = grid.GetMetricAreaOf(value);
			_curSrc.MaxRangeHectares = _nbxMaxRange.Number;

			_nbxMaxRange.Number = _curSrc.MaxRangeHectares;
			_nbxMaxRangeHex.Number = GetHexagonAreaOf(_curSrc.MaxRangeHectares);

			HexSimDomain.MethodResult valid = _curSrc.ValidMaxRangeHectares();
			_vtt.SetValidation(_nbxMaxRange, valid);
			_vtt.SetValidation(_nbxMaxRangeHex, valid);
		}

		/// <summary>
		/// Respond to the MaxRangeSpan updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxMaxDist_Validated(object sender, System.EventArgs e) {
			// Same write, read-back and pair refresh as the area handler, but for the span in
			// meters.
			_curSrc.MaxRangeSpan = _nbxMaxDist.Number;

			_nbxMaxDist.Number = _curSrc.MaxRangeSpan;
			_nbxMaxDistEdges.Number = GetHexagonDistanceOf(_curSrc.MaxRangeSpan);

			HexSimDomain.MethodResult valid = _curSrc.ValidMaxRangeDistance();
			_vtt.SetValidation(_nbxMaxDist, valid);
			_vtt.SetValidation(_nbxMaxDistEdges, valid);
		}
		/// <summary>
		/// Respond to the MaxRangeSpan (in hexagon edges) updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxMaxDistEdges_Validated(object sender, System.EventArgs e) {
			HexSimDomain.GridGeometry grid = TheScenario.WSMgr.Grid;
			double value = _nbxMaxDistEdges.Number;

			// Edges are converted to meters for storage; the edge box is then recomputed from the
			// stored meters.
			_nbxMaxDist.Number = grid.GetMetricDistanceOf(value);
			_curSrc.MaxRangeSpan = _nbxMaxDist.Number;

			_nbxMaxDist.Number = _curSrc.MaxRangeSpan;
			_nbxMaxDistEdges.Number = GetHexagonDistanceOf(_curSrc.MaxRangeSpan);

			HexSimDomain.MethodResult valid = _curSrc.ValidMaxRangeDistance();
			_vtt.SetValidation(_nbxMaxDist, valid);
			_vtt.SetValidation(_nbxMaxDistEdges, valid);
		}

		/// <summary>
		/// Respond to the MaxIndivInGroup updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxMaxGroup_Validated(object sender, EventArgs e) {
			// Integer box; the group size is validated right after it is stored.
			_curSrc.MaxIndivInGroup = _nbxMaxGroup.Number;
			_vtt.SetValidation(_nbxMaxGroup, _curSrc.ValidMaxIndivInGroup());
		}

		/// <summary>
		/// Respond to the RangeThreshold updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxMinHabitat_Validated(object sender, EventArgs e) {
			// Unlike the other handlers, this one stores the threshold without posting a
			// validation result.
			_curSrc.RangeThreshold = _nbxMinHabitat.Number;
		}

		/// <summary>
		/// Respond to the MinRangeResource updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxMinRangeResource_Validated(object sender, EventArgs e) {
			_curSrc.MinRangeResource = _nbxMinRangeResource.Number;
			_vtt.SetValidation(_nbxMinRangeResource, _curSrc.ValidMinRangeResource());
		}

		/// <summary>
		/// Respond to the FloaterResourcePercentage updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxFloaterResourcePercent_Validated(object sender, EventArgs e) {
			_curSrc.FloaterResourcePercentage = _nbxFloaterResourcePercent.Number;
			_vtt.SetValidation(_nbxFloaterResourcePercent, _curSrc.ValidFloaterResourcePercentage());
		}

		/// <summary>
		/// Respond to the IsCompetitive updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		private void _ckbIsCompetitive_CheckedChanged(object sender, EventArgs e) {
			// Reacts on CheckedChanged instead of Validated, so the change reaches the object and
			// the percentage box right away.
			_curSrc.IsCompetitive = _ckbIsCompetitive.Checked;
			ToggleCompetitionCtrlState();
		}

		/// <summary>
		/// Respond to the CompetitivePercentage updating.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _nbxCompetitivePercentage_Validated(object sender, EventArgs e) {
			// Validated after storing, so the tooltip reflects the value just entered.
			_curSrc.CompetitivePercentage = _nbxCompetitivePercentage.Number;
			_vtt.SetValidation(_nbxCompetitivePercentage, _curSrc.ValidCompetitivePercentage());
		}


		#endregion

		#region ValidationTooltips
		/// <summary>
		/// Shows the stored validation message for the hovered box, and only when that message is
		/// not empty.
		/// </summary>
		private void validation_MouseEnter(object sender, EventArgs e) {
			Control focus = ((Control)sender);
			string tip = _vtt.GetToolTip(focus);
			if (tip != "") {
				_vtt.Active = true;
				_vtt.Show(tip, focus);
			}
		}

		// validation mouse leave event
		private void validation_MouseLeave(object sender, EventArgs e) {
			Control focus = ((Control)sender);
			// Hides the tip and deactivates the tooltip, so it stays hidden until the next
			// MouseEnter finds a message.
			if (_vtt.Active) {
				_vtt.Hide(focus);
			}
			_vtt.Active = false;
		}

		#endregion

		/// <summary>
		/// Click event.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _btnSetMetric_Click(object sender, EventArgs e) {
			// Makes hectares and meters editable again.
			SetDualCtrlsMetric();
		}

		/// <summary>
		/// Click event.
		/// </summary>
		/// <param name="sender">unused</param>
		/// <param name="e">unused</param>
		void _btnSetHex_Click(object sender, EventArgs e) {
			// Makes the hexagon and edge boxes editable.
			SetDualCtrlsHex();
		}

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Disposing the container also disposes the tooltip created with it.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a five-column grid: labels in column 0, metric boxes in column 2 and hexagon or
		/// single-value boxes in column 4, with 8-pixel spacer columns between them. The
		/// resource-target control spans the last row, which takes the remaining height.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._tlp1 = new System.Windows.Forms.TableLayoutPanel();
			this._lblMinRangeResource = new System.Windows.Forms.Label();
			this._nbxMinRangeResource = new HexSimGUIUtils.NumDoubleBox();
			this._btnSetMetric = new System.Windows.Forms.Button();
			this._btnSetHex = new System.Windows.Forms.Button();
			this._nbxMaxRange = new HexSimGUIUtils.NumDoubleBox();
			this._lblMaxGroup = new System.Windows.Forms.Label();
			this._nbxMaxRangeHex = new HexSimGUIUtils.NumDoubleBox();
			this._nbxMaxDist = new HexSimGUIUtils.NumDoubleBox();
			this._nbxMaxDistEdges = new HexSimGUIUtils.NumDoubleBox();
			this._lblMaxRange = new System.Windows.Forms.Label();
			this._lblMaxDist = new System.Windows.Forms.Label();
			this._nbxMaxGroup = new HexSimGUIUtils.NumIntBox();
			this._nbxMinHabitat = new HexSimGUIUtils.NumDoubleBox();
			this._lblMinHabitat = new System.Windows.Forms.Label();
			this._lblRange = new System.Windows.Forms.Label();
			this._lblFloaterResourcePercent = new System.Windows.Forms.Label();
			this._nbxFloaterResourcePercent = new HexSimGUIUtils.NumDoubleBox();
			this._sdsSource = new HexSimGUI.SpatialDataSourceCtrl();
			this._sdsBarriers = new HexSimGUI.SpatialDataSourceCtrl();
			this._lblBarriers = new System.Windows.Forms.Label();
			this._rtDataCtrl = new HexSimGUI.ResourceTargetsCtrl();
			this._ckbIsCompetitive = new System.Windows.Forms.CheckBox();
			this._nbxCompetitivePercentage = new HexSimGUIUtils.NumDoubleBox();
			this._vtt = new HexSimGUI.ValidationToolTip(this.components);
			this._tlp1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tlp1
			// 
			this._tlp1.ColumnCount = 5;
			this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp1.Controls.Add(this._lblMinRangeResource, 0, 10);
			this._tlp1.Controls.Add(this._nbxMinRangeResource, 4, 10);
			this._tlp1.Controls.Add(this._btnSetMetric, 2, 4);
			this._tlp1.Controls.Add(this._btnSetHex, 4, 4);
			this._tlp1.Controls.Add(this._nbxMaxRange, 2, 5);
			this._tlp1.Controls.Add(this._lblMaxGroup, 0, 8);
			this._tlp1.Controls.Add(this._nbxMaxRangeHex, 4, 5);
			this._tlp1.Controls.Add(this._nbxMaxDist, 2, 6);
			this._tlp1.Controls.Add(this._nbxMaxDistEdges, 4, 6);
			this._tlp1.Controls.Add(this._lblMaxRange, 0, 5);
			this._tlp1.Controls.Add(this._lblMaxDist, 0, 6);
			this._tlp1.Controls.Add(this._nbxMaxGroup, 4, 8);
			this._tlp1.Controls.Add(this._nbxMinHabitat, 4, 9);
			this._tlp1.Controls.Add(this._lblMinHabitat, 0, 9);
			this._tlp1.Controls.Add(this._lblRange, 0, 0);
			this._tlp1.Controls.Add(this._lblFloaterResourcePercent, 0, 11);
			this._tlp1.Controls.Add(this._nbxFloaterResourcePercent, 4, 11);
			this._tlp1.Controls.Add(this._sdsSource, 2, 0);
			this._tlp1.Controls.Add(this._sdsBarriers, 2, 2);
			this._tlp1.Controls.Add(this._lblBarriers, 0, 2);
			this._tlp1.Controls.Add(this._rtDataCtrl, 0, 13);
			this._tlp1.Controls.Add(this._ckbIsCompetitive, 0, 12);
			this._tlp1.Controls.Add(this._nbxCompetitivePercentage, 4, 12);
			this._tlp1.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp1.Location = new System.Drawing.Point(0, 0);
			this._tlp1.Name = "_tlp1";
			this._tlp1.RowCount = 14;
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp1.Size = new System.Drawing.Size(400, 430);
			this._tlp1.TabIndex = 24;
			// 
			// _lblMinRangeResource
			// 
			this._lblMinRangeResource.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblMinRangeResource.AutoSize = true;
			this._tlp1.SetColumnSpan(this._lblMinRangeResource, 3);
			this._lblMinRangeResource.Location = new System.Drawing.Point(3, 219);
			this._lblMinRangeResource.Name = "_lblMinRangeResource";
			this._lblMinRangeResource.Size = new System.Drawing.Size(132, 13);
			this._lblMinRangeResource.TabIndex = 26;
			this._lblMinRangeResource.Text = "Minimum Range Resource";
			this._lblMinRangeResource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxMinRangeResource
			// 
			this._nbxMinRangeResource.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxMinRangeResource.AutoFormat = false;
			this._nbxMinRangeResource.Decimals = 4;
			this._nbxMinRangeResource.Location = new System.Drawing.Point(244, 216);
			this._nbxMinRangeResource.Name = "_nbxMinRangeResource";
			this._nbxMinRangeResource.Number = 0;
			this._nbxMinRangeResource.Size = new System.Drawing.Size(99, 20);
			this._nbxMinRangeResource.TabIndex = 10;
			this._nbxMinRangeResource.Text = "12345678";
			this._nbxMinRangeResource.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxMinRangeResource.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMinRangeResource.Validated += new System.EventHandler(this._nbxMinRangeResource_Validated);
			this._nbxMinRangeResource.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _btnSetMetric
			// 
			this._btnSetMetric.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnSetMetric.BackColor = System.Drawing.SystemColors.Control;
			this._btnSetMetric.Location = new System.Drawing.Point(131, 75);
			this._btnSetMetric.Name = "_btnSetMetric";
			this._btnSetMetric.Size = new System.Drawing.Size(99, 23);
			this._btnSetMetric.TabIndex = 2;
			this._btnSetMetric.Text = "hectares && meters";
			this._btnSetMetric.UseVisualStyleBackColor = false;
			this._btnSetMetric.Click += new System.EventHandler(this._btnSetMetric_Click);
			// 
			// _btnSetHex
			// 
			this._btnSetHex.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnSetHex.BackColor = System.Drawing.SystemColors.Control;
			this._btnSetHex.Location = new System.Drawing.Point(244, 75);
			this._btnSetHex.Name = "_btnSetHex";
			this._btnSetHex.Size = new System.Drawing.Size(99, 23);
			this._btnSetHex.TabIndex = 3;
			this._btnSetHex.Text = "hexagons";
			this._btnSetHex.UseVisualStyleBackColor = false;
			this._btnSetHex.Click += new System.EventHandler(this._btnSetHex_Click);
			// 
			// _nbxMaxRange
			// 
			this._nbxMaxRange.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxMaxRange.AutoFormat = true;
			this._nbxMaxRange.Decimals = 4;
			this._nbxMaxRange.Location = new System.Drawing.Point(131, 104);
			this._nbxMaxRange.Name = "_nbxMaxRange";
			this._nbxMaxRange.Number = 0;
			this._nbxMaxRange.Size = new System.Drawing.Size(99, 20);
			this._nbxMaxRange.TabIndex = 4;
			this._nbxMaxRange.Text = "12345678";
			this._nbxMaxRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxMaxRange.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMaxRange.Validated += new System.EventHandler(this._nbxMaxRange_Validated);
			this._nbxMaxRange.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _lblMaxGroup
			// 
			this._lblMaxGroup.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblMaxGroup.AutoSize = true;
			this._tlp1.SetColumnSpan(this._lblMaxGroup, 3);
			this._lblMaxGroup.Location = new System.Drawing.Point(3, 167);
			this._lblMaxGroup.Name = "_lblMaxGroup";
			this._lblMaxGroup.Size = new System.Drawing.Size(129, 13);
			this._lblMaxGroup.TabIndex = 20;
			this._lblMaxGroup.Text = "Maximum Group Members";
			this._lblMaxGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxMaxRangeHex
			// 
			this._nbxMaxRangeHex.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxMaxRangeHex.AutoFormat = true;
			this._nbxMaxRangeHex.Decimals = 4;
			this._nbxMaxRangeHex.Location = new System.Drawing.Point(244, 104);
			this._nbxMaxRangeHex.Name = "_nbxMaxRangeHex";
			this._nbxMaxRangeHex.Number = 0;
			this._nbxMaxRangeHex.Size = new System.Drawing.Size(99, 20);
			this._nbxMaxRangeHex.TabIndex = 6;
			this._nbxMaxRangeHex.Text = "0.0000";
			this._nbxMaxRangeHex.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxMaxRangeHex.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMaxRangeHex.Validated += new System.EventHandler(this._nbxMaxRangeHex_Validated);
			this._nbxMaxRangeHex.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _nbxMaxDist
			// 
			this._nbxMaxDist.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxMaxDist.AutoFormat = true;
			this._nbxMaxDist.Decimals = 4;
			this._nbxMaxDist.Location = new System.Drawing.Point(131, 130);
			this._nbxMaxDist.Name = "_nbxMaxDist";
			this._nbxMaxDist.Number = 0;
			this._nbxMaxDist.Size = new System.Drawing.Size(99, 20);
			this._nbxMaxDist.TabIndex = 5;
			this._nbxMaxDist.Text = "12345678";
			this._nbxMaxDist.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxMaxDist.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMaxDist.Validated += new System.EventHandler(this._nbxMaxDist_Validated);
			this._nbxMaxDist.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _nbxMaxDistEdges
			// 
			this._nbxMaxDistEdges.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxMaxDistEdges.AutoFormat = true;
			this._nbxMaxDistEdges.Decimals = 4;
			this._nbxMaxDistEdges.Location = new System.Drawing.Point(244, 130);
			this._nbxMaxDistEdges.Name = "_nbxMaxDistEdges";
			this._nbxMaxDistEdges.Number = 0;
			this._nbxMaxDistEdges.Size = new System.Drawing.Size(99, 20);
			this._nbxMaxDistEdges.TabIndex = 7;
			this._nbxMaxDistEdges.Text = "0.0000";
			this._nbxMaxDistEdges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxMaxDistEdges.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMaxDistEdges.Validated += new System.EventHandler(this._nbxMaxDistEdges_Validated);
			this._nbxMaxDistEdges.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _lblMaxRange
			// 
			this._lblMaxRange.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblMaxRange.AutoSize = true;
			this._lblMaxRange.Location = new System.Drawing.Point(3, 107);
			this._lblMaxRange.Name = "_lblMaxRange";
			this._lblMaxRange.Size = new System.Drawing.Size(111, 13);
			this._lblMaxRange.TabIndex = 10;
			this._lblMaxRange.Text = "Maximum Range Area";
			this._lblMaxRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblMaxDist
			// 
			this._lblMaxDist.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblMaxDist.AutoSize = true;
			this._lblMaxDist.Location = new System.Drawing.Point(3, 133);
			this._lblMaxDist.Name = "_lblMaxDist";
			this._lblMaxDist.Size = new System.Drawing.Size(114, 13);
			this._lblMaxDist.TabIndex = 11;
			this._lblMaxDist.Text = "Maximum Range Span";
			this._lblMaxDist.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxMaxGroup
			// 
			this._nbxMaxGroup.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxMaxGroup.Location = new System.Drawing.Point(244, 164);
			this._nbxMaxGroup.Name = "_nbxMaxGroup";
			this._nbxMaxGroup.Number = 0;
			this._nbxMaxGroup.Size = new System.Drawing.Size(99, 20);
			this._nbxMaxGroup.TabIndex = 8;
			this._nbxMaxGroup.Text = "12345678";
			this._nbxMaxGroup.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxMaxGroup.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMaxGroup.Validated += new System.EventHandler(this._nbxMaxGroup_Validated);
			this._nbxMaxGroup.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _nbxMinHabitat
			// 
			this._nbxMinHabitat.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxMinHabitat.AutoFormat = false;
			this._nbxMinHabitat.Decimals = 4;
			this._nbxMinHabitat.Location = new System.Drawing.Point(244, 190);
			this._nbxMinHabitat.Name = "_nbxMinHabitat";
			this._nbxMinHabitat.Number = 0;
			this._nbxMinHabitat.Size = new System.Drawing.Size(99, 20);
			this._nbxMinHabitat.TabIndex = 9;
			this._nbxMinHabitat.Text = "12345678";
			this._nbxMinHabitat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxMinHabitat.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMinHabitat.Validated += new System.EventHandler(this._nbxMinHabitat_Validated);
			this._nbxMinHabitat.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _lblMinHabitat
			// 
			this._lblMinHabitat.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblMinHabitat.AutoSize = true;
			this._tlp1.SetColumnSpan(this._lblMinHabitat, 3);
			this._lblMinHabitat.Location = new System.Drawing.Point(3, 193);
			this._lblMinHabitat.Name = "_lblMinHabitat";
			this._lblMinHabitat.Size = new System.Drawing.Size(216, 13);
			this._lblMinHabitat.TabIndex = 13;
			this._lblMinHabitat.Text = "Hexagons Range-Eligible if Value is At Least";
			this._lblMinHabitat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblRange
			// 
			this._lblRange.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblRange.AutoSize = true;
			this._lblRange.Location = new System.Drawing.Point(3, 8);
			this._lblRange.Name = "_lblRange";
			this._lblRange.Size = new System.Drawing.Size(100, 13);
			this._lblRange.TabIndex = 18;
			this._lblRange.Text = "Range Spatial Data";
			this._lblRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblFloaterResourcePercent
			// 
			this._lblFloaterResourcePercent.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblFloaterResourcePercent.AutoSize = true;
			this._tlp1.SetColumnSpan(this._lblFloaterResourcePercent, 3);
			this._lblFloaterResourcePercent.Location = new System.Drawing.Point(3, 245);
			this._lblFloaterResourcePercent.Name = "_lblFloaterResourcePercent";
			this._lblFloaterResourcePercent.Size = new System.Drawing.Size(216, 13);
			this._lblFloaterResourcePercent.TabIndex = 23;
			this._lblFloaterResourcePercent.Text = "Floater Preemption of Group Resources ( % )";
			this._lblFloaterResourcePercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxFloaterResourcePercent
			// 
			this._nbxFloaterResourcePercent.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxFloaterResourcePercent.AutoFormat = false;
			this._nbxFloaterResourcePercent.Decimals = 4;
			this._nbxFloaterResourcePercent.Location = new System.Drawing.Point(244, 242);
			this._nbxFloaterResourcePercent.Name = "_nbxFloaterResourcePercent";
			this._nbxFloaterResourcePercent.Number = 0;
			this._nbxFloaterResourcePercent.Size = new System.Drawing.Size(99, 20);
			this._nbxFloaterResourcePercent.TabIndex = 11;
			this._nbxFloaterResourcePercent.Text = "-1.0";
			this._nbxFloaterResourcePercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxFloaterResourcePercent.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxFloaterResourcePercent.Validated += new System.EventHandler(this._nbxFloaterResourcePercent_Validated);
			this._nbxFloaterResourcePercent.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _sdsSource
			// 
			this._sdsSource.AllowPopulationAsInput = true;
			this._sdsSource.AllowUnspecified = false;
			this._sdsSource.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._tlp1.SetColumnSpan(this._sdsSource, 3);
			this._sdsSource.EmptyStringText = ">>> None Selected <<<";
			this._sdsSource.Location = new System.Drawing.Point(131, 3);
			this._sdsSource.Name = "_sdsSource";
			this._sdsSource.Size = new System.Drawing.Size(204, 23);
			this._sdsSource.TabIndex = 0;
			this._sdsSource.TheScenario = null;
			// 
			// _sdsBarriers
			// 
			this._sdsBarriers.AllowPopulationAsInput = false;
			this._sdsBarriers.AllowUnspecified = true;
			this._sdsBarriers.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._tlp1.SetColumnSpan(this._sdsBarriers, 3);
			this._sdsBarriers.EmptyStringText = ">>> None Selected <<<";
			this._sdsBarriers.Location = new System.Drawing.Point(131, 40);
			this._sdsBarriers.Name = "_sdsBarriers";
			this._sdsBarriers.Size = new System.Drawing.Size(204, 21);
			this._sdsBarriers.TabIndex = 1;
			// 
			// _lblBarriers
			// 
			this._lblBarriers.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblBarriers.AutoSize = true;
			this._lblBarriers.Location = new System.Drawing.Point(3, 44);
			this._lblBarriers.Name = "_lblBarriers";
			this._lblBarriers.Size = new System.Drawing.Size(77, 13);
			this._lblBarriers.TabIndex = 30;
			this._lblBarriers.Text = "Range Barriers";
			// 
			// _rtDataCtrl
			// 
			this._tlp1.SetColumnSpan(this._rtDataCtrl, 5);
			this._rtDataCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._rtDataCtrl.Location = new System.Drawing.Point(3, 294);
			this._rtDataCtrl.Name = "_rtDataCtrl";
			this._rtDataCtrl.Size = new System.Drawing.Size(394, 133);
			this._rtDataCtrl.SubtitlesVisible = false;
			this._rtDataCtrl.TabIndex = 12;
			this._rtDataCtrl.TitleBackColor = System.Drawing.SystemColors.ControlDark;
			this._rtDataCtrl.TitleText = "Resource Targets";
			this._rtDataCtrl.TitleVisible = true;
			// 
			// _ckbIsCompetitive
			// 
			this._ckbIsCompetitive.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._ckbIsCompetitive.AutoSize = true;
			this._tlp1.SetColumnSpan(this._ckbIsCompetitive, 3);
			this._ckbIsCompetitive.Location = new System.Drawing.Point(3, 269);
			this._ckbIsCompetitive.Name = "_ckbIsCompetitive";
			this._ckbIsCompetitive.Size = new System.Drawing.Size(134, 17);
			this._ckbIsCompetitive.TabIndex = 31;
			this._ckbIsCompetitive.Text = "Competitive Ability ( % )";
			this._ckbIsCompetitive.UseVisualStyleBackColor = true;
			this._ckbIsCompetitive.CheckedChanged += new System.EventHandler(this._ckbIsCompetitive_CheckedChanged);
			// 
			// _nbxCompetitivePercentage
			// 
			this._nbxCompetitivePercentage.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxCompetitivePercentage.AutoFormat = false;
			this._nbxCompetitivePercentage.Decimals = 4;
			this._nbxCompetitivePercentage.Location = new System.Drawing.Point(244, 268);
			this._nbxCompetitivePercentage.Name = "_nbxCompetitivePercentage";
			this._nbxCompetitivePercentage.Number = 0;
			this._nbxCompetitivePercentage.Size = new System.Drawing.Size(99, 20);
			this._nbxCompetitivePercentage.TabIndex = 32;
			this._nbxCompetitivePercentage.Text = "-1.0";
			this._nbxCompetitivePercentage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._nbxCompetitivePercentage.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxCompetitivePercentage.Validated += new System.EventHandler(this._nbxCompetitivePercentage_Validated);
			this._nbxCompetitivePercentage.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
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
			// RangeParametersCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tlp1);
			this.Name = "RangeParametersCtrl";
			this.Size = new System.Drawing.Size(400, 430);
			this._tlp1.ResumeLayout(false);
			this._tlp1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
