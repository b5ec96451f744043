/*
 * Edits a NetworkMove event through a tabbed WinForms control whose tabs cover properties,
 * distances, stopping, branching, output and description. SetDataSource must run first: it stores
 * the event, fills the population and direction lists, binds the child editors to the event's
 * data, and then calls UpdateState. UpdateState copies event values into the controls and flags
 * invalid choices through the validation tooltip. Each change handler writes its new value
 * straight back to the event. Picking a population rebuilds the three stream-property lists,
 * because their choices come from that population's stream network.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI {
  public class NetworkMoveCtrl : HexSimEventCtrl {
    /// <summary>
    /// Null until SetDataSource. UpdateState checks for null, but the handlers and Reload
    /// dereference it directly, so they depend on SetDataSource having run.
    /// </summary>
    private NetworkMove _curEv = null;

    public override ComboBox PopComboBox {
      get { return _cbxPopulation; }
    }

    public NetworkMoveCtrl() {
      InitializeComponent();
      _tsDistancesCtrl.SetColHeaderText(0, "Distance");
    }

    public override void SetDataSource(object src, params object[] pars) {
      // The direct cast throws if src is not a NetworkMove, and the extra pars are ignored.
      _curEv = (NetworkMove) src;
      PopParametersMgr ppm = _curEv.TheScenario.PopParams;
      // Offers only the population parameter sets that match this event's type.
      string[] popNames = ppm.GetPopParametersNames(_curEv.GetType());
      _cbxPopulation.InitSelectionItems(popNames);
      _cbxMoveDirection.InitSelectionItems(typeof (NetworkMove.MoveDirection));
      _ckbApplyStopping.Checked = _curEv.ApplyStoppingConditions;
      _tacCtrl.SetDataSource(_curEv.StratifiedData);
      _tsDistancesCtrl.SetDataSource(_curEv.DistanceData);
      _logParams.SetDataSource(_curEv);
      // Both condition-set editors share the same event, and the selection value picks the list
      // each one edits: EndCondition for Stopping, Condition for Branching.
      _stoppingCtrl.SetDataSource(_curEv, NetworkMove.ConditionDataSelection.EndCondition);
      _branchingCtrl.SetDataSource(_curEv, NetworkMove.ConditionDataSelection.Condition);
      UpdateState();
    }

    /// <summary>
    /// Does nothing here, although OnLoad still calls it.
    /// </summary>
    public override void InitState() {}

    public override void UpdateState() {
      if (_curEv == null) return;
      _tbxDescribe.Text = _curEv.Description;
      // Runs before the direction and checkbox refresh, and rebuilds the property lists for the
      // event's current population.
      UpdatePopulationRelatedState();
      _cbxMoveDirection.SetSelection(_curEv.Direction);
      _ckbApplyStopping.Checked = _curEv.ApplyStoppingConditions;
      _logParams.UpdateState();
    }

    public override MethodResult Reload() {
      return _curEv.Reload();
    }

    /// <summary>
    /// Besides the selectors and their validation marks, this rebinds the stratified, distance and
    /// condition-set editors, so a population change refreshes them as well.
    /// </summary>
    private void UpdatePopulationRelatedState() {
      _cbxPopulation.SetSelection(_curEv.PopulationName, false);
      _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
      UpdateStreamNetworkPropertySelector(_cbxReachLength, _curEv.ReachLengthProperty);
      _vtt.SetValidation(_cbxReachLength, _curEv.ValidReachLengthProperty());
      UpdateStreamNetworkPropertySelector(_cbxUpStreamScale, _curEv.UpStreamScaleProperty);
      _vtt.SetValidation(_cbxUpStreamScale, _curEv.ValidUpStreamScaleProperty());
      UpdateStreamNetworkPropertySelector(_cbxDownStreamScale, _curEv.DownStreamScaleProperty);
      _vtt.SetValidation(_cbxDownStreamScale, _curEv.ValidDownStreamScaleProperty());
      _tacCtrl.SetDataSource(_curEv.StratifiedData);
      _tsDistancesCtrl.SetDataSource(_curEv.DistanceData);
      _stoppingCtrl.SetDataSource(_curEv, NetworkMove.ConditionDataSelection.EndCondition);
      _branchingCtrl.SetDataSource(_curEv, NetworkMove.ConditionDataSelection.Condition);
    }

    /// <summary>
    /// Builds the choices from the property names of the population's stream network series,
    /// followed by the scenario's persistent stream data names. For example, a network with
    /// properties A and B plus persisted data C gives [A, B, C]. With no population the series name
    /// is "", and with no event the list is empty and the selector is disabled.
    /// </summary>
    private void UpdateStreamNetworkPropertySelector(DropDownStringSelectorCtrl cbx, string selectedText) {
      List<string> itemList = new List<string>();
      if (_curEv != null) {
        string netSeriesName = _curEv.Population != null ? _curEv.Population.StreamNetworkSpatialData.SeriesName : "";
        itemList.AddRange(_curEv.TheScenario.WSMgr.SNMgr.GetPropertyNames(netSeriesName));
        itemList.AddRange(_curEv.TheScenario.GetPersistantStreamDataNames());
      }
      // Items are loaded before the selection is set, so the stored property name can match an
      // entry.
      cbx.InitSelectionItems(itemList, true);
      cbx.SetSelection(selectedText, true);
      cbx.Enabled = _curEv != null;
    }

    private void _tbxDescribe_Validated(object sender, System.EventArgs e) {
      _curEv.Description = _tbxDescribe.Text;
    }

    private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e) {
      DropDownStringSelectorCtrl cbx = sender as DropDownStringSelectorCtrl;
      if (cbx != null) {
        string selectedPopName = cbx.GetSelectionText();
        // Looks the population up by name in the scenario's parameter sets, then refreshes
        // everything that depends on it.
        _curEv.Population = _curEv.TheScenario.PopParams[selectedPopName];
        UpdatePopulationRelatedState();
      }
    }

    private void _cbxMoveDirection_SelectedIndexChanged(object sender, EventArgs e) {
      object item = _cbxMoveDirection.GetSelectionValue();
      // The cast relies on the selector holding MoveDirection values, which SetDataSource loads.
      _curEv.Direction = (NetworkMove.MoveDirection) item;
    }

    private void _ckbApplyStopping_CheckedChanged(object sender, EventArgs e) {
      _curEv.ApplyStoppingConditions = _ckbApplyStopping.Checked;
    }

    private void _cbxReachLength_SelectedIndexChanged(object sender, EventArgs e) {
      _curEv.ReachLengthProperty = _cbxReachLength.GetSelectionText();
      // Revalidates right after the write, so the tooltip reflects the value just stored.
      _vtt.SetValidation(_cbxReachLength, _curEv.ValidReachLengthProperty());
    }

    private void _cbxUpStreamScale_SelectedIndexChanged(object sender, EventArgs e) {
      _curEv.UpStreamScaleProperty = _cbxUpStreamScale.GetSelectionText();
      _vtt.SetValidation(_cbxUpStreamScale, _curEv.ValidUpStreamScaleProperty());
    }

    private void _cbxDownStreamScale_SelectedIndexChanged(object sender, EventArgs e) {
      _curEv.DownStreamScaleProperty = _cbxDownStreamScale.GetSelectionText();
      _vtt.SetValidation(_cbxDownStreamScale, _curEv.ValidDownStreamScaleProperty());
    }

    /// <summary>
    /// Shows a tooltip only when the control has a validation message, so hovering over a valid
    /// control shows nothing.
    /// </summary>
    private void validation_MouseEnter(object sender, EventArgs e) {
      Control ctrl = (Control) sender;
      string msg = _vtt.GetToolTip(ctrl);
      if (msg != "") {
        _vtt.Active = true;
        _vtt.Show(msg, ctrl);
      }
    }

    /// <summary>
    /// Always leaves the tooltip inactive, so it cannot pop up on its own until the next MouseEnter
    /// with a message.
    /// </summary>
    private void validation_MouseLeave(object sender, EventArgs e) {
      Control ctrl = (Control) sender;
      if (_vtt.Active) {
        _vtt.Hide(ctrl);
      }
      _vtt.Active = false;
    }

    #region Override events
    /// <summary>
    /// InitState runs before base.OnLoad raises the Load event.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
      InitState();
      base.OnLoad(e);
    }
    #endregion

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components = null;
    private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxDownStreamScale;
    private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxUpStreamScale;
    private HexSimDomain.TraitStratifiedDataAllCombosCtrl _tsDistancesCtrl;
    private System.Windows.Forms.TableLayoutPanel _tlpProps;
    private System.Windows.Forms.TabPage _tabProps;
    private System.Windows.Forms.Label _lblPopulation;
    private System.Windows.Forms.Label _lblMoveDirection;
    private System.Windows.Forms.TabControl _tabCtrl;
    private System.Windows.Forms.TabPage _tabDescribe;
    private System.Windows.Forms.TextBox _tbxDescribe;
    private System.Windows.Forms.TabPage _tabLogData;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out six tabs. The Properties grid has 5 columns and 9 rows, and column 4 holds _tacCtrl
    /// spanning all rows. Every selector is wired to its change handler and to the shared
    /// validation mouse handlers.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this._vtt = new HexSimGUI.ValidationToolTip(this.components);
      this._tabCtrl = new System.Windows.Forms.TabControl();
      this._tabProps = new System.Windows.Forms.TabPage();
      this._tlpProps = new System.Windows.Forms.TableLayoutPanel();
      this._tacCtrl = new HexSimGUI.TraitAndCombinationSelectorCtrl();
      this._lblPopulation = new System.Windows.Forms.Label();
      this._lblMoveDirection = new System.Windows.Forms.Label();
      this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
      this._lblReachLength = new System.Windows.Forms.Label();
      this._lblUpStreamScale = new System.Windows.Forms.Label();
      this._lblDownStreamScale = new System.Windows.Forms.Label();
      this._cbxReachLength = new HexSimGUIUtils.DropDownStringSelectorCtrl();
      this._cbxUpStreamScale = new HexSimGUIUtils.DropDownStringSelectorCtrl();
      this._cbxDownStreamScale = new HexSimGUIUtils.DropDownStringSelectorCtrl();
      this._cbxMoveDirection = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
      this._tabDistances = new System.Windows.Forms.TabPage();
      this._tsDistancesCtrl = new HexSimDomain.TraitStratifiedDataAllCombosCtrl();
      this._tabStopping = new System.Windows.Forms.TabPage();
      this._stoppingCtrl = new HexSimGUI.NetworkMoveConditionSetCtrl();
      this._tabBranching = new System.Windows.Forms.TabPage();
      this._branchingCtrl = new HexSimGUI.NetworkMoveConditionSetCtrl();
      this._tabLogData = new System.Windows.Forms.TabPage();
      this._logParams = new HexSimGUI.LogParametersCtrl();
      this._tabDescribe = new System.Windows.Forms.TabPage();
      this._tbxDescribe = new System.Windows.Forms.TextBox();
      this._ckbApplyStopping = new System.Windows.Forms.CheckBox();
      this._tabCtrl.SuspendLayout();
      this._tabProps.SuspendLayout();
      this._tlpProps.SuspendLayout();
      this._tabDistances.SuspendLayout();
      this._tabStopping.SuspendLayout();
      this._tabBranching.SuspendLayout();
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
      this._tabCtrl.Controls.Add(this._tabDistances);
      this._tabCtrl.Controls.Add(this._tabStopping);
      this._tabCtrl.Controls.Add(this._tabBranching);
      this._tabCtrl.Controls.Add(this._tabLogData);
      this._tabCtrl.Controls.Add(this._tabDescribe);
      this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tabCtrl.Location = new System.Drawing.Point(0, 0);
      this._tabCtrl.Margin = new System.Windows.Forms.Padding(4);
      this._tabCtrl.Name = "_tabCtrl";
      this._tabCtrl.SelectedIndex = 0;
      this._tabCtrl.Size = new System.Drawing.Size(693, 443);
      this._tabCtrl.TabIndex = 4;
      // 
      // _tabProps
      // 
      this._tabProps.Controls.Add(this._tlpProps);
      this._tabProps.Location = new System.Drawing.Point(4, 25);
      this._tabProps.Margin = new System.Windows.Forms.Padding(4);
      this._tabProps.Name = "_tabProps";
      this._tabProps.Padding = new System.Windows.Forms.Padding(4);
      this._tabProps.Size = new System.Drawing.Size(685, 414);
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
      this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpProps.Controls.Add(this._tacCtrl, 4, 0);
      this._tlpProps.Controls.Add(this._lblPopulation, 0, 0);
      this._tlpProps.Controls.Add(this._lblMoveDirection, 0, 2);
      this._tlpProps.Controls.Add(this._cbxPopulation, 1, 0);
      this._tlpProps.Controls.Add(this._lblReachLength, 0, 4);
      this._tlpProps.Controls.Add(this._lblUpStreamScale, 0, 5);
      this._tlpProps.Controls.Add(this._lblDownStreamScale, 0, 6);
      this._tlpProps.Controls.Add(this._cbxReachLength, 2, 4);
      this._tlpProps.Controls.Add(this._cbxUpStreamScale, 2, 5);
      this._tlpProps.Controls.Add(this._cbxDownStreamScale, 2, 6);
      this._tlpProps.Controls.Add(this._cbxMoveDirection, 2, 2);
      this._tlpProps.Controls.Add(this._ckbApplyStopping, 0, 8);
      this._tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tlpProps.Location = new System.Drawing.Point(4, 4);
      this._tlpProps.Margin = new System.Windows.Forms.Padding(4);
      this._tlpProps.Name = "_tlpProps";
      this._tlpProps.RowCount = 9;
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
      this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpProps.Size = new System.Drawing.Size(677, 406);
      this._tlpProps.TabIndex = 21;
      // 
      // _tacCtrl
      // 
      this._tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tacCtrl.Location = new System.Drawing.Point(396, 4);
      this._tacCtrl.Margin = new System.Windows.Forms.Padding(4);
      this._tacCtrl.Name = "_tacCtrl";
      this._tlpProps.SetRowSpan(this._tacCtrl, 9);
      this._tacCtrl.Size = new System.Drawing.Size(277, 398);
      this._tacCtrl.TabIndex = 3;
      // 
      // _lblPopulation
      // 
      this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblPopulation.AutoSize = true;
      this._lblPopulation.Location = new System.Drawing.Point(4, 7);
      this._lblPopulation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this._lblPopulation.Name = "_lblPopulation";
      this._lblPopulation.Size = new System.Drawing.Size(75, 17);
      this._lblPopulation.TabIndex = 0;
      this._lblPopulation.Text = "Population";
      this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblMoveDirection
      // 
      this._lblMoveDirection.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblMoveDirection.AutoSize = true;
      this._tlpProps.SetColumnSpan(this._lblMoveDirection, 2);
      this._lblMoveDirection.Location = new System.Drawing.Point(4, 68);
      this._lblMoveDirection.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this._lblMoveDirection.Name = "_lblMoveDirection";
      this._lblMoveDirection.Size = new System.Drawing.Size(133, 17);
      this._lblMoveDirection.TabIndex = 1;
      this._lblMoveDirection.Text = "Movement Direction";
      this._lblMoveDirection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
      this._cbxPopulation.Location = new System.Drawing.Point(87, 4);
      this._cbxPopulation.Margin = new System.Windows.Forms.Padding(4);
      this._cbxPopulation.Name = "_cbxPopulation";
      this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxPopulation.Size = new System.Drawing.Size(285, 23);
      this._cbxPopulation.TabIndex = 0;
      this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
      this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _lblReachLength
      // 
      this._lblReachLength.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblReachLength.AutoSize = true;
      this._tlpProps.SetColumnSpan(this._lblReachLength, 2);
      this._lblReachLength.Location = new System.Drawing.Point(4, 114);
      this._lblReachLength.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this._lblReachLength.Name = "_lblReachLength";
      this._lblReachLength.Size = new System.Drawing.Size(97, 17);
      this._lblReachLength.TabIndex = 4;
      this._lblReachLength.Text = "Reach Length";
      this._lblReachLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblUpStreamScale
      // 
      this._lblUpStreamScale.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblUpStreamScale.AutoSize = true;
      this._tlpProps.SetColumnSpan(this._lblUpStreamScale, 2);
      this._lblUpStreamScale.Location = new System.Drawing.Point(4, 145);
      this._lblUpStreamScale.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this._lblUpStreamScale.Name = "_lblUpStreamScale";
      this._lblUpStreamScale.Size = new System.Drawing.Size(108, 17);
      this._lblUpStreamScale.TabIndex = 5;
      this._lblUpStreamScale.Text = "Upstream Scale";
      this._lblUpStreamScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _lblDownStreamScale
      // 
      this._lblDownStreamScale.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblDownStreamScale.AutoSize = true;
      this._tlpProps.SetColumnSpan(this._lblDownStreamScale, 2);
      this._lblDownStreamScale.Location = new System.Drawing.Point(4, 176);
      this._lblDownStreamScale.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this._lblDownStreamScale.Name = "_lblDownStreamScale";
      this._lblDownStreamScale.Size = new System.Drawing.Size(125, 17);
      this._lblDownStreamScale.TabIndex = 6;
      this._lblDownStreamScale.Text = "Downstream Scale";
      this._lblDownStreamScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _cbxReachLength
      // 
      this._cbxReachLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._cbxReachLength.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this._cbxReachLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbxReachLength.EmptyStringText = ">>> None Selected <<<";
      this._cbxReachLength.ForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxReachLength.FormattingEnabled = true;
      this._cbxReachLength.Location = new System.Drawing.Point(145, 111);
      this._cbxReachLength.Margin = new System.Windows.Forms.Padding(4);
      this._cbxReachLength.Name = "_cbxReachLength";
      this._cbxReachLength.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxReachLength.Size = new System.Drawing.Size(227, 23);
      this._cbxReachLength.TabIndex = 7;
      this._cbxReachLength.SelectedIndexChanged += new System.EventHandler(this._cbxReachLength_SelectedIndexChanged);
      this._cbxReachLength.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxReachLength.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _cbxUpStreamScale
      // 
      this._cbxUpStreamScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._cbxUpStreamScale.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this._cbxUpStreamScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbxUpStreamScale.EmptyStringText = ">>> None Selected <<<";
      this._cbxUpStreamScale.ForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxUpStreamScale.FormattingEnabled = true;
      this._cbxUpStreamScale.Location = new System.Drawing.Point(145, 142);
      this._cbxUpStreamScale.Margin = new System.Windows.Forms.Padding(4);
      this._cbxUpStreamScale.Name = "_cbxUpStreamScale";
      this._cbxUpStreamScale.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxUpStreamScale.Size = new System.Drawing.Size(227, 23);
      this._cbxUpStreamScale.TabIndex = 8;
      this._cbxUpStreamScale.SelectedIndexChanged += new System.EventHandler(this._cbxUpStreamScale_SelectedIndexChanged);
      this._cbxUpStreamScale.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxUpStreamScale.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _cbxDownStreamScale
      // 
      this._cbxDownStreamScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._cbxDownStreamScale.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this._cbxDownStreamScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbxDownStreamScale.EmptyStringText = ">>> None Selected <<<";
      this._cbxDownStreamScale.ForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxDownStreamScale.FormattingEnabled = true;
      this._cbxDownStreamScale.Location = new System.Drawing.Point(145, 173);
      this._cbxDownStreamScale.Margin = new System.Windows.Forms.Padding(4);
      this._cbxDownStreamScale.Name = "_cbxDownStreamScale";
      this._cbxDownStreamScale.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxDownStreamScale.Size = new System.Drawing.Size(227, 23);
      this._cbxDownStreamScale.TabIndex = 9;
      this._cbxDownStreamScale.SelectedIndexChanged += new System.EventHandler(this._cbxDownStreamScale_SelectedIndexChanged);
      this._cbxDownStreamScale.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxDownStreamScale.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _cbxMoveDirection
      // 
      this._cbxMoveDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._cbxMoveDirection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this._cbxMoveDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cbxMoveDirection.ForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxMoveDirection.FormattingEnabled = true;
      this._cbxMoveDirection.Location = new System.Drawing.Point(145, 65);
      this._cbxMoveDirection.Margin = new System.Windows.Forms.Padding(4);
      this._cbxMoveDirection.Name = "_cbxMoveDirection";
      this._cbxMoveDirection.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      this._cbxMoveDirection.Size = new System.Drawing.Size(227, 23);
      this._cbxMoveDirection.TabIndex = 2;
      this._cbxMoveDirection.SelectedIndexChanged += new System.EventHandler(this._cbxMoveDirection_SelectedIndexChanged);
      this._cbxMoveDirection.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._cbxMoveDirection.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _tabDistances
      // 
      this._tabDistances.Controls.Add(this._tsDistancesCtrl);
      this._tabDistances.Location = new System.Drawing.Point(4, 25);
      this._tabDistances.Margin = new System.Windows.Forms.Padding(4);
      this._tabDistances.Name = "_tabDistances";
      this._tabDistances.Size = new System.Drawing.Size(685, 414);
      this._tabDistances.TabIndex = 4;
      this._tabDistances.Text = "Distances";
      this._tabDistances.UseVisualStyleBackColor = true;
      // 
      // _tsDistancesCtrl
      // 
      this._tsDistancesCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tsDistancesCtrl.Location = new System.Drawing.Point(0, 0);
      this._tsDistancesCtrl.Margin = new System.Windows.Forms.Padding(4);
      this._tsDistancesCtrl.Name = "_tsDistancesCtrl";
      this._tsDistancesCtrl.Size = new System.Drawing.Size(685, 414);
      this._tsDistancesCtrl.TabIndex = 0;
      // 
      // _tabStopping
      // 
      this._tabStopping.Controls.Add(this._stoppingCtrl);
      this._tabStopping.Location = new System.Drawing.Point(4, 25);
      this._tabStopping.Margin = new System.Windows.Forms.Padding(4);
      this._tabStopping.Name = "_tabStopping";
      this._tabStopping.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
      this._tabStopping.Size = new System.Drawing.Size(685, 414);
      this._tabStopping.TabIndex = 5;
      this._tabStopping.Text = "Stopping";
      this._tabStopping.UseVisualStyleBackColor = true;
      // 
      // _stoppingCtrl
      // 
      this._stoppingCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._stoppingCtrl.Location = new System.Drawing.Point(0, 10);
      this._stoppingCtrl.Margin = new System.Windows.Forms.Padding(4);
      this._stoppingCtrl.Name = "_stoppingCtrl";
      this._stoppingCtrl.Size = new System.Drawing.Size(685, 404);
      this._stoppingCtrl.TabIndex = 0;
      // 
      // _tabBranching
      // 
      this._tabBranching.Controls.Add(this._branchingCtrl);
      this._tabBranching.Location = new System.Drawing.Point(4, 25);
      this._tabBranching.Margin = new System.Windows.Forms.Padding(4);
      this._tabBranching.Name = "_tabBranching";
      this._tabBranching.Size = new System.Drawing.Size(685, 414);
      this._tabBranching.TabIndex = 6;
      this._tabBranching.Text = "Branching";
      this._tabBranching.UseVisualStyleBackColor = true;
      // 
      // _branchingCtrl
      // 
      this._branchingCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._branchingCtrl.Location = new System.Drawing.Point(0, 0);
      this._branchingCtrl.Margin = new System.Windows.Forms.Padding(4);
      this._branchingCtrl.Name = "_branchingCtrl";
      this._branchingCtrl.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
      this._branchingCtrl.Size = new System.Drawing.Size(685, 414);
      this._branchingCtrl.TabIndex = 0;
      // 
      // _tabLogData
      // 
      this._tabLogData.Controls.Add(this._logParams);
      this._tabLogData.Location = new System.Drawing.Point(4, 25);
      this._tabLogData.Margin = new System.Windows.Forms.Padding(4);
      this._tabLogData.Name = "_tabLogData";
      this._tabLogData.Padding = new System.Windows.Forms.Padding(4);
      this._tabLogData.Size = new System.Drawing.Size(685, 414);
      this._tabLogData.TabIndex = 3;
      this._tabLogData.Text = "Output";
      this._tabLogData.UseVisualStyleBackColor = true;
      // 
      // _logParams
      // 
      this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
      this._logParams.Location = new System.Drawing.Point(4, 4);
      this._logParams.Margin = new System.Windows.Forms.Padding(4);
      this._logParams.Name = "_logParams";
      this._logParams.Size = new System.Drawing.Size(677, 406);
      this._logParams.TabIndex = 0;
      // 
      // _tabDescribe
      // 
      this._tabDescribe.Controls.Add(this._tbxDescribe);
      this._tabDescribe.Location = new System.Drawing.Point(4, 25);
      this._tabDescribe.Margin = new System.Windows.Forms.Padding(4);
      this._tabDescribe.Name = "_tabDescribe";
      this._tabDescribe.Padding = new System.Windows.Forms.Padding(4);
      this._tabDescribe.Size = new System.Drawing.Size(685, 414);
      this._tabDescribe.TabIndex = 2;
      this._tabDescribe.Text = "Description";
      this._tabDescribe.UseVisualStyleBackColor = true;
      // 
      // _tbxDescribe
      // 
      this._tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._tbxDescribe.Location = new System.Drawing.Point(4, 4);
      this._tbxDescribe.Margin = new System.Windows.Forms.Padding(4);
      this._tbxDescribe.Multiline = true;
      this._tbxDescribe.Name = "_tbxDescribe";
      this._tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this._tbxDescribe.Size = new System.Drawing.Size(677, 406);
      this._tbxDescribe.TabIndex = 0;
      this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
      // 
      // _ckbApplyStopping
      // 
      this._ckbApplyStopping.AutoSize = true;
      this._tlpProps.SetColumnSpan(this._ckbApplyStopping, 3);
      this._ckbApplyStopping.Location = new System.Drawing.Point(3, 218);
      this._ckbApplyStopping.Name = "_ckbApplyStopping";
      this._ckbApplyStopping.Size = new System.Drawing.Size(278, 21);
      this._ckbApplyStopping.TabIndex = 10;
      this._ckbApplyStopping.Text = "Apply stopping conditions prior to move";
      this._ckbApplyStopping.UseVisualStyleBackColor = true;
      this._ckbApplyStopping.CheckedChanged += new System.EventHandler(this._ckbApplyStopping_CheckedChanged);
      // 
      // NetworkMoveCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._tabCtrl);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "NetworkMoveCtrl";
      this.Size = new System.Drawing.Size(693, 443);
      this._tabCtrl.ResumeLayout(false);
      this._tabProps.ResumeLayout(false);
      this._tlpProps.ResumeLayout(false);
      this._tlpProps.PerformLayout();
      this._tabDistances.ResumeLayout(false);
      this._tabStopping.ResumeLayout(false);
      this._tabBranching.ResumeLayout(false);
      this._tabLogData.ResumeLayout(false);
      this._tabDescribe.ResumeLayout(false);
      this._tabDescribe.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
    /// <summary>
    /// Created with the components container, so Dispose releases it along with the other
    /// components.
    /// </summary>
    private ValidationToolTip _vtt;
    private TraitAndCombinationSelectorCtrl _tacCtrl;
    private DropDownStringSelectorCtrl _cbxPopulation;
    private TabPage _tabDistances;
    private TabPage _tabStopping;
    private TabPage _tabBranching;
    private NetworkMoveConditionSetCtrl _branchingCtrl;
    private LogParametersCtrl _logParams;
    private Label _lblReachLength;
    private Label _lblUpStreamScale;
    private Label _lblDownStreamScale;
    private DropDownStringSelectorCtrl _cbxReachLength;
    private DropDownEnumSelectorCtrl _cbxMoveDirection;
    private CheckBox _ckbApplyStopping;
    /// <summary>
    /// Public, unlike the other fields, so outside code can reach the stopping-conditions editor.
    /// </summary>
    public NetworkMoveConditionSetCtrl _stoppingCtrl;
  }
}
