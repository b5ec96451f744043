/*
 * Provides an editor panel for an Interaction event. The panel's selectors cover the primary
 * population, presence mode, colocation rule and colocation spatial data, and it also holds one
 * tab per secondary instance, output parameters and a free-text description. SetDataSource stores
 * the event and fills the selector lists, then calls UpdateState, which copies the event's values
 * into the controls and rebuilds the instance tabs. Handlers write each user edit straight back
 * into the event and refresh the validation tooltips. In the instance tab strip, tab 0 is the
 * fixed "[ New Tab ]" page, so tab i maps to Interactions[i - 1].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SpatialGraphics;
using HexSimDomain;
using HexSimGUIUtils;
using System.Drawing;

namespace HexSimGUI
{
	public class InteractionCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// Prefix for the names of the dynamically built "Add" submenu items; _ctxAdd_Click strips
        /// it to get the population name back, so an item named "_mnuWolves" yields "Wolves".
        /// </summary>
        const string _mnuPrefix = "_mnu";

        private System.Windows.Forms.TabControl _tabCtrl;
        private System.Windows.Forms.TabPage _tabProps;
        private System.Windows.Forms.TableLayoutPanel _tlp1;
        private System.Windows.Forms.Label _lblPopulation;
        private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TextBox _tbxDescribe;
        private System.Windows.Forms.ContextMenuStrip _ctxMenuInst;
        private System.Windows.Forms.ToolStripMenuItem _ctxDelete;
        private System.Windows.Forms.Label _lblPresence;
        private System.Windows.Forms.Label _lblColocation;
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxColocation;
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxPresence;
        private System.Windows.Forms.Label _lblColocationSeries;
        private SpatialDataSourceCtrl _sdsColocationSeries;
        private System.Windows.Forms.TabControl _tabCtrlInstances;
        private TabPage _tabInstDefault;
        private System.Windows.Forms.ContextMenuStrip _ctxMenuDefault;
        private ToolStripMenuItem _ctxAdd;
        private Label _lblMessage;
        private ToolStripMenuItem _ctxRename;
        private ValidationToolTip _vtt;
        private System.ComponentModel.IContainer components;
        private TabPage _tabLogData;
        private LogParametersCtrl _logParams;
        /// <summary>
        /// The event being edited, which stays null until SetDataSource runs. Most handlers use it
        /// without a null check, so they need SetDataSource to have run first.
        /// </summary>
        private Interaction _curEv = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Designer Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._sdsColocationSeries = new SpatialDataSourceCtrl();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._lblPresence = new System.Windows.Forms.Label();
            this._cbxPresence = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._lblColocation = new System.Windows.Forms.Label();
            this._lblColocationSeries = new System.Windows.Forms.Label();
            this._cbxColocation = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._tabCtrlInstances = new System.Windows.Forms.TabControl();
            this._tabInstDefault = new System.Windows.Forms.TabPage();
            this._lblMessage = new System.Windows.Forms.Label();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._ctxMenuInst = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxRename = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxMenuDefault = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxAdd = new System.Windows.Forms.ToolStripMenuItem();
            this._vtt = new ValidationToolTip(this.components);
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlp1.SuspendLayout();
            this._tabCtrlInstances.SuspendLayout();
            this._tabInstDefault.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this._ctxMenuInst.SuspendLayout();
            this._ctxMenuDefault.SuspendLayout();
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
            this._tabCtrl.Size = new System.Drawing.Size(520, 400);
            this._tabCtrl.TabIndex = 1;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlp1);
            this._tabProps.Location = new System.Drawing.Point(4, 25);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(512, 371);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlp1
            // 
            this._tlp1.ColumnCount = 4;
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._tlp1.Controls.Add(this._lblPopulation, 0, 1);
            this._tlp1.Controls.Add(this._sdsColocationSeries, 3, 2);
            this._tlp1.Controls.Add(this._cbxPopulation, 0, 2);
            this._tlp1.Controls.Add(this._lblPresence, 1, 1);
            this._tlp1.Controls.Add(this._cbxPresence, 1, 2);
            this._tlp1.Controls.Add(this._lblColocation, 2, 1);
            this._tlp1.Controls.Add(this._lblColocationSeries, 3, 1);
            this._tlp1.Controls.Add(this._cbxColocation, 2, 2);
            this._tlp1.Controls.Add(this._tabCtrlInstances, 0, 4);
            this._tlp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp1.Location = new System.Drawing.Point(3, 3);
            this._tlp1.Name = "_tlp1";
            this._tlp1.RowCount = 5;
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp1.Size = new System.Drawing.Size(506, 365);
            this._tlp1.TabIndex = 21;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 4);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(75, 34);
            this._lblPopulation.TabIndex = 0;
            this._lblPopulation.Text = "Primary Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _sdsColocationSeries
            // 
            this._sdsColocationSeries.AllowPopulationAsInput = false;
            this._sdsColocationSeries.AllowUnspecified = false;
            this._sdsColocationSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._sdsColocationSeries.EmptyStringText = ">>> None Selected <<<";
            this._sdsColocationSeries.Location = new System.Drawing.Point(381, 42);
            this._sdsColocationSeries.Name = "_sdsColocationSeries";
            this._sdsColocationSeries.Size = new System.Drawing.Size(122, 21);
            this._sdsColocationSeries.TabIndex = 3;
            this._sdsColocationSeries.TheScenario = null;
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(3, 41);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(120, 23);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectionChangeCommitted += new System.EventHandler(this._cbxPopulation_SelectionChangeCommitted);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblPresence
            // 
            this._lblPresence.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPresence.AutoSize = true;
            this._lblPresence.Location = new System.Drawing.Point(129, 12);
            this._lblPresence.Name = "_lblPresence";
            this._lblPresence.Size = new System.Drawing.Size(118, 17);
            this._lblPresence.TabIndex = 2;
            this._lblPresence.Text = "Zone of Influence";
            // 
            // _cbxPresence
            // 
            this._cbxPresence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxPresence.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPresence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPresence.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPresence.FormattingEnabled = true;
            this._cbxPresence.Location = new System.Drawing.Point(129, 41);
            this._cbxPresence.Name = "_cbxPresence";
            this._cbxPresence.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPresence.Size = new System.Drawing.Size(120, 23);
            this._cbxPresence.TabIndex = 1;
            this._cbxPresence.SelectionChangeCommitted += new System.EventHandler(this._cbxPresence_SelectionChangeCommitted);
            this._cbxPresence.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPresence.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._cbxPresence.Validated += new System.EventHandler(this._cbx_Validated);
            // 
            // _lblColocation
            // 
            this._lblColocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblColocation.AutoSize = true;
            this._lblColocation.Location = new System.Drawing.Point(255, 12);
            this._lblColocation.Name = "_lblColocation";
            this._lblColocation.Size = new System.Drawing.Size(98, 17);
            this._lblColocation.TabIndex = 3;
            this._lblColocation.Text = "Influence Rule";
            // 
            // _lblColocationSeries
            // 
            this._lblColocationSeries.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblColocationSeries.AutoSize = true;
            this._lblColocationSeries.Location = new System.Drawing.Point(381, 12);
            this._lblColocationSeries.Name = "_lblColocationSeries";
            this._lblColocationSeries.Size = new System.Drawing.Size(85, 17);
            this._lblColocationSeries.TabIndex = 9;
            this._lblColocationSeries.Text = "Spatial Data";
            // 
            // _cbxColocation
            // 
            this._cbxColocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxColocation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxColocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxColocation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxColocation.FormattingEnabled = true;
            this._cbxColocation.Location = new System.Drawing.Point(255, 41);
            this._cbxColocation.Name = "_cbxColocation";
            this._cbxColocation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxColocation.Size = new System.Drawing.Size(120, 23);
            this._cbxColocation.TabIndex = 2;
            this._cbxColocation.SelectionChangeCommitted += new System.EventHandler(this._cbxColocation_SelectionChangeCommitted);
            this._cbxColocation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxColocation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._cbxColocation.Validated += new System.EventHandler(this._cbx_Validated);
            // 
            // _tabCtrlInstances
            // 
            this._tlp1.SetColumnSpan(this._tabCtrlInstances, 4);
            this._tabCtrlInstances.Controls.Add(this._tabInstDefault);
            this._tabCtrlInstances.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrlInstances.Location = new System.Drawing.Point(3, 74);
            this._tabCtrlInstances.Name = "_tabCtrlInstances";
            this._tabCtrlInstances.SelectedIndex = 0;
            this._tabCtrlInstances.Size = new System.Drawing.Size(500, 288);
            this._tabCtrlInstances.TabIndex = 10;
            this._tabCtrlInstances.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabCtrl_MouseUp);
            // 
            // _tabInstDefault
            // 
            this._tabInstDefault.Controls.Add(this._lblMessage);
            this._tabInstDefault.Location = new System.Drawing.Point(4, 25);
            this._tabInstDefault.Name = "_tabInstDefault";
            this._tabInstDefault.Padding = new System.Windows.Forms.Padding(3);
            this._tabInstDefault.Size = new System.Drawing.Size(492, 259);
            this._tabInstDefault.TabIndex = 0;
            this._tabInstDefault.Text = "[ New Tab ]";
            this._tabInstDefault.ToolTipText = "Add a new secondary instance to this interation event.";
            this._tabInstDefault.UseVisualStyleBackColor = true;
            // 
            // _lblMessage
            // 
            this._lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMessage.Location = new System.Drawing.Point(3, 3);
            this._lblMessage.Name = "_lblMessage";
            this._lblMessage.Size = new System.Drawing.Size(486, 253);
            this._lblMessage.TabIndex = 0;
            this._lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 25);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(512, 371);
            this._tabLogData.TabIndex = 3;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(506, 368);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 25);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(512, 371);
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
            this._tbxDescribe.Size = new System.Drawing.Size(506, 368);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.TextChanged += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // _ctxMenuInst
            // 
            this._ctxMenuInst.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxRename,
            this._ctxDelete});
            this._ctxMenuInst.Name = "_ctxMenu";
            this._ctxMenuInst.ShowImageMargin = false;
            this._ctxMenuInst.Size = new System.Drawing.Size(191, 48);
            // 
            // _ctxRename
            // 
            this._ctxRename.Name = "_ctxRename";
            this._ctxRename.Size = new System.Drawing.Size(190, 22);
            this._ctxRename.Text = "Rename this Item";
            this._ctxRename.Click += new System.EventHandler(this._ctxRename_Click);
            // 
            // _ctxDelete
            // 
            this._ctxDelete.Name = "_ctxDelete";
            this._ctxDelete.Size = new System.Drawing.Size(190, 22);
            this._ctxDelete.Text = "Delete this Secondary Item";
            this._ctxDelete.Click += new System.EventHandler(this._ctxDelete_Click);
            // 
            // _ctxMenuDefault
            // 
            this._ctxMenuDefault.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxAdd});
            this._ctxMenuDefault.Name = "_ctxInstDefaultMenu";
            this._ctxMenuDefault.ShowImageMargin = false;
            this._ctxMenuDefault.Size = new System.Drawing.Size(192, 26);
            this._ctxMenuDefault.Opening += new System.ComponentModel.CancelEventHandler(this._ctxInstDefaultMenu_Opening);
            // 
            // _ctxAdd
            // 
            this._ctxAdd.Name = "_ctxAdd";
            this._ctxAdd.Size = new System.Drawing.Size(191, 22);
            this._ctxAdd.Text = "Add a New Secondary Item";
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
            // InteractionCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "InteractionCtrl";
            this.Size = new System.Drawing.Size(520, 400);
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlp1.ResumeLayout(false);
            this._tlp1.PerformLayout();
            this._tabCtrlInstances.ResumeLayout(false);
            this._tabInstDefault.ResumeLayout(false);
            this._tabLogData.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this._ctxMenuInst.ResumeLayout(false);
            this._ctxMenuDefault.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
            
        public Interaction TheInteraction { get { return _curEv; } }
        /// <summary>
        /// False when no event is loaded or the event has no primary population; it gates every
        /// path that adds secondary instances.
        /// </summary>
        public bool HasPopulation { get { return (_curEv == null)? false : _curEv.Population != null; } }

        public override ComboBox PopComboBox { get { return _cbxPopulation; } }

        public InteractionCtrl()
        {
			InitializeComponent();
		}

        /// <summary>
        /// src must be an Interaction, because the cast throws for any other type, and pars is not
        /// used. The population list is filtered by the event's runtime type, and the spatial data
        /// selector is enabled only while the event says a colocation series is required.
        /// </summary>
        public override void SetDataSource(object src, params object[] pars)
        {
            _curEv = (Interaction)src;

            PopParametersMgr popMgr = TheScenario.PopParams;
            _cbxPopulation.InitSelectionItems(popMgr.GetPopParametersNames(_curEv.GetType()));
            _cbxPresence.InitSelectionItems(typeof(InteractionPresenceMode));
            _cbxColocation.InitSelectionItems(typeof(InteractionColocationMode));
            _sdsColocationSeries.SetDataSource(_curEv.ColocationSpatialData);
            _sdsColocationSeries.Enabled = _curEv.ColocationSeriesRequired;

            _logParams.SetDataSource(_curEv);

            UpdateState();
        }

        /// <summary>
        /// Gives the spatial data selector the scenario before its own InitState runs; OnLoad calls
        /// this.
        /// </summary>
        public override void InitState()
        {
            _sdsColocationSeries.TheScenario = TheScenario;
            _sdsColocationSeries.InitState();
        }

        /// <summary>
        /// Does nothing when no event is loaded. Otherwise it pushes every event value into its
        /// control and re-evaluates the population and colocation validation markers.
        /// </summary>
        public override void UpdateState()
        {
            if(_curEv == null)
                return;

            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());
            _cbxPresence.SetSelection(_curEv.Presence);
            _sdsColocationSeries.UpdateState();            
            _cbxColocation.SetSelection(_curEv.ColocationValue);
            _sdsColocationSeries.Enabled = _curEv.ColocationSeriesRequired;
            _vtt.SetValidation(_cbxColocation, _curEv.ValidColocationValue());
            _tbxDescribe.Text = _curEv.Description;

            UpdateInstanceTabs();
            _logParams.UpdateState();
        }

        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }

        /// <summary>
        /// Rebuilds the instance strip from scratch: first the default tab, then a newly created
        /// page and InteractionInstanceCtrl for each instance in order.
        /// </summary>
        private void UpdateInstanceTabs()
        {
            int selTabIndex = _tabCtrlInstances.SelectedIndex;

            _tabCtrlInstances.SuspendLayout();
            _tabCtrlInstances.TabPages.Clear();
            _tabCtrlInstances.TabPages.Add(_tabInstDefault);
            if (_curEv != null)
            {
                for (int i = 0; i < _curEv.Interactions.Count; i++)
                    this.AddInstanceTabPage(_curEv.Interactions[i]);
                // Without a primary population, the default tab shows a red prompt instead of an
                // empty label.
                if (_curEv.Population == null)
                {
                    _lblMessage.Text = "Set the Interaction Population before adding secondary items.";
                    _lblMessage.ForeColor = Color.Red;
                }
                else
                {
                    _lblMessage.Text = "";
                    _lblMessage.ForeColor = SystemColors.ControlText;
                }
            }

            // Restores the previous selection but prefers the first instance tab over the default
            // one. For example, a previous index of -1 or 0 becomes 1. With no instances the tab
            // count is 1, so index 1 is not applied. Likewise, an old index of 3 with only two
            // instances (tab count 3) is skipped.
            if (selTabIndex < 1)
                selTabIndex = 1;
            if (selTabIndex < _tabCtrlInstances.TabCount)
                _tabCtrlInstances.SelectedIndex = selTabIndex;

            _tabCtrlInstances.ResumeLayout();

        }

        /// <summary>
        /// Appends a page whose caption is the instance name and returns it so callers can select
        /// it. Pages are always appended after the existing ones, which keeps the index-minus-one
        /// mapping intact.
        /// </summary>
        private TabPage AddInstanceTabPage(InteractionInstance theInstance)
        {
            InteractionInstanceCtrl instCtrl = new InteractionInstanceCtrl(this);
            instCtrl.Dock = DockStyle.Fill;
            instCtrl.TheScenario = this.TheScenario;
            instCtrl.SetDataSource(theInstance);
            TabPage tabPage = new TabPage();
            tabPage.Text = theInstance.Name;
            tabPage.Controls.Add(instCtrl);

            _tabCtrlInstances.TabPages.Add(tabPage);

            return tabPage;
        }

        /// <summary>
        /// Looks up the chosen name in the scenario's population table, assigns it and then clears
        /// all secondary instances. The full UpdateState afterwards rebuilds the now-empty instance
        /// strip and the prompt.
        /// </summary>
        private void _cbxPopulation_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            DropDownStringSelectorCtrl control = sender as DropDownStringSelectorCtrl;
            if (control != null)
            {
                string newPop = control.GetSelectionText();
                _curEv.Population = _curEv.TheScenario.PopParams[newPop];
                _curEv.ClearInteractionInstances();
                UpdateState();
            }
        }
        private void _cbxPresence_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Writes the chosen presence mode into the event and refreshes only the presence
            // validation marker.
            _curEv.Presence = (InteractionPresenceMode)_cbxPresence.GetSelectionValue();
            _vtt.SetValidation(_cbxPresence, _curEv.ValidPresence());
        }
        private void _cbxColocation_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // A null selection maps to the enum's default value. The spatial data selector's
            // enabled state follows the new rule, because the rule decides whether a series is
            // required.
            object val = _cbxColocation.GetSelectionValue();
            _curEv.ColocationValue =  (val == null) ? default(InteractionColocationMode) :
                (InteractionColocationMode) val;
            _sdsColocationSeries.Enabled = _curEv.ColocationSeriesRequired;
            _vtt.SetValidation(_cbxColocation, _curEv.ValidColocationValue());
        }
        /// <summary>
        /// Shared Validated handler that re-evaluates the validation marker for whichever selector
        /// raised it.
        /// </summary>
        private void _cbx_Validated(object sender, System.EventArgs e)
        {
            if (sender == null)
                return;

            if (sender == _cbxPresence)
                _vtt.SetValidation((DropDownEnumSelectorCtrl)sender, _curEv.ValidPresence());
            else if (sender == _cbxColocation)
                _vtt.SetValidation((DropDownEnumSelectorCtrl)sender, _curEv.ValidColocationValue());
            else if (sender == _sdsColocationSeries)
                _vtt.SetValidation((DropDownStringSelectorCtrl)sender, _curEv.ValidColocationSeriesName());
        }
        /// <summary>
        /// Wired to TextChanged, so the description in the event is updated on every keystroke.
        /// </summary>
        private void _tbxDescribe_Validated(object sender, System.EventArgs e)
        {
            _curEv.Description = _tbxDescribe.Text;
        }

        private void validation_MouseEnter(object sender, System.EventArgs e)
        {
            // The tooltip is activated and shown only when validation has left a non-empty message
            // on the control.
            Control control = (Control)sender;
            string toolTip = _vtt.GetToolTip(control);
            if (toolTip != "")
            {
                _vtt.Active = true;
                _vtt.Show(toolTip, control);
            }
        }
        /// <summary>
        /// The tooltip is deactivated on every leave, so it appears only while the pointer is over
        /// an invalid control.
        /// </summary>
        private void validation_MouseLeave(object sender, System.EventArgs e)
        {
            Control control = (Control)sender;
            if (_vtt.Active)
                _vtt.Hide(control);
            _vtt.Active = false;
        }

        /// <summary>
        /// Builds one menu item for each population of the same type as the primary population,
        /// each named with the prefix plus the population name. It returns an empty array when
        /// there is no primary population.
        /// </summary>
        private ToolStripMenuItem[] CreateAddSubMenu()
        {
            List<ToolStripMenuItem> menuItems = new List<ToolStripMenuItem>();
            if (!HasPopulation)
                return menuItems.ToArray();

            PopParameters.PopulationType popType = _curEv.Population.PopType;
            string[] popParametersNames = _curEv.TheScenario.PopParams.GetPopParametersNames(popType);

            ToolStripMenuItem toolStripMenuItem;
            foreach (string popParamName in popParametersNames)
            {
                toolStripMenuItem = new ToolStripMenuItem();
                toolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
                toolStripMenuItem.Name = _mnuPrefix + popParamName;
                toolStripMenuItem.Text = popParamName;
                toolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
                toolStripMenuItem.Click += new EventHandler(_ctxAdd_Click);
                menuItems.Add(toolStripMenuItem);
            }

            return menuItems.ToArray();
        }

        /// <summary>
        /// The submenu is rebuilt each time the menu opens, so it reflects the scenario's current
        /// populations. The "Add" item is disabled when there is no primary population.
        /// </summary>
        private void _ctxInstDefaultMenu_Opening(object sender, CancelEventArgs e)
        {
            _ctxAdd.DropDownItems.Clear();
            _ctxAdd.DropDownItems.AddRange(CreateAddSubMenu());

            _ctxAdd.Enabled = HasPopulation;
        }

        /// <summary>
        /// Only the generated submenu items are wired to this handler. It recovers the population
        /// name by removing the prefix, creates an instance for that population, then appends and
        /// selects its tab.
        /// </summary>
        private void _ctxAdd_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
            string name = toolStripMenuItem.Name.Remove(0, _mnuPrefix.Length);

            InteractionInstance newInst = _curEv.CreateInstance("New Interaction with Primary Population",
                _curEv.TheScenario.PopParams[name]);

            _tabCtrlInstances.SuspendLayout();
            _tabCtrlInstances.SelectedTab = AddInstanceTabPage(newInst);
            _tabCtrlInstances.ResumeLayout();

        }

        /// <summary>
        /// The selected tab index minus one gives the instance, so the default tab (index 0) is
        /// ignored. On OK the trimmed text becomes the instance name, and the tab caption is then
        /// read back from the instance.
        /// </summary>
        private void _ctxRename_Click(object sender, EventArgs e)
        {
            if (_curEv == null)
                return;

            int tabIndex = _tabCtrlInstances.SelectedIndex;
            if (tabIndex > 0)
            {
                string oldName = _curEv.Interactions[tabIndex - 1].Name;
                StringChangerForm newNameForm = new StringChangerForm(oldName);
                newNameForm.Title = "Rename Interation";
                newNameForm.OldText = oldName;
                newNameForm.OldTextVisible = true;
                DialogResult result = newNameForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    InteractionInstance interactionInstance = _curEv.Interactions[tabIndex - 1];
                    interactionInstance.Name = newNameForm.NewText.Trim();
                    _tabCtrlInstances.SelectedTab.Text = interactionInstance.Name;
                }
            }
        }

        /// <summary>
        /// Removes the instance from the event and its tab at matching positions. If the last tab
        /// was removed, selection steps back one. For example, with tabs [default, A, B], deleting
        /// B at index 2 leaves a count of 2, so index 1 (A) is selected. Deleting the only instance
        /// selects the default tab.
        /// </summary>
        private void _ctxDelete_Click(object sender, System.EventArgs e)
        {
            int tabIndex = _tabCtrlInstances.SelectedIndex;
            if(tabIndex > 0)
            {
                _curEv.RemoveInteractionInstanceAt(tabIndex - 1);

                _tabCtrlInstances.TabPages.RemoveAt(tabIndex);
                if (tabIndex >= _tabCtrlInstances.TabCount)
                    tabIndex--;
                _tabCtrlInstances.SelectedIndex = tabIndex;
            }
        }

        /// <summary>
        /// A right click finds the tab under the pointer and shows a menu just below it. The
        /// default tab gets the "Add" menu. Any other tab is selected first, so that rename and
        /// delete act on it. Any other button, when the default tab is selected and a population
        /// exists, creates an instance with a null secondary population and selects its new tab.
        /// </summary>
        private void tabCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            TabControl tabCtrl = sender as TabControl;
            if (tabCtrl == null)
                return;

            if (e.Button == MouseButtons.Right)
            {
                // unlike other tab controls, tabCtrlInstances can have context menu
                // else nothing happens
                for (int i = 0; i < tabCtrl.TabCount; i++)
                {
                    Rectangle tabRect = tabCtrl.GetTabRect(i);
                    if (tabRect.Contains(e.Location))
                    {
                        Point location = tabRect.Location;
                        location.Offset(0, tabRect.Height);
                        if (tabCtrl.TabPages[i] == _tabInstDefault)
                        {
                            _ctxMenuDefault.Show(tabCtrl, location);
                            return;
                        }
                        tabCtrl.SelectedIndex = i;
                        _ctxMenuInst.Show(tabCtrl, location);
                        break;
                    }
                }
            }
            else
            {
                if (HasPopulation && tabCtrl.SelectedTab == _tabInstDefault)
                {
                    tabCtrl.SuspendLayout();
                    tabCtrl.SelectedTab = AddInstanceTabPage(_curEv.CreateInstance("New Interaction with Primary Population", null));
                    tabCtrl.ResumeLayout();
                }
            }

        }

        /// <summary>
        /// InitState runs before base.OnLoad, so the spatial data selector has the scenario before
        /// any Load handlers run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.InitState();
            base.OnLoad(e);
        }

    }
}
