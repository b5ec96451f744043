/*
 * Edits one Accumulate event through its population, description, global updater list and one
 * "Stratified" tab per stratified updater group. SetDataSource must run first: it stores the event
 * in _curEv, which every later handler reads, then loads the population choices and calls
 * UpdateState. UpdateState copies the event's values into the controls and rebuilds the stratified
 * tabs from the event's group list. Right-clicking a tab header opens menus that add or delete
 * groups. These keep tab page k (k ≥ 1) paired with group k − 1, since page 0 is always the Global
 * tab.
 */
namespace HexSimGUI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using HexSimDomain;
	using HexSimGUIUtils;

	public class AccumulateCtrl : HexSimEventCtrl
	{
		/// <summary>
		/// Owns the validation tooltip and both context menus, so Dispose releases them through
		/// this container.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl _tabCtrl;
		private System.Windows.Forms.TabPage _tabProps;
		private System.Windows.Forms.TableLayoutPanel _tlp1;
		private System.Windows.Forms.Label _lblPopulation;
		private HexSimGUIUtils.DropDownStringSelectorCtrl _cbxPopulation;
		private System.Windows.Forms.TabPage _tabDescribe;
		private System.Windows.Forms.TextBox _tbxDescribe;
		private HexSimGUI.ValidationToolTip _vtt;
        private UpdaterFunctionListCtrl _ufListCtrl;
		private System.Windows.Forms.TabControl _tabUpdatersCtrl;
		private System.Windows.Forms.TabPage _tabGlobalUpdaters;
		private System.Windows.Forms.ContextMenuStrip _ctxGlobal;
        private System.Windows.Forms.ToolStripMenuItem _ctxGlobalAdd;
		private System.Windows.Forms.ContextMenuStrip _ctxStratified;
        private System.Windows.Forms.ToolStripMenuItem _ctxStratifiedAdd;
        private System.Windows.Forms.ToolStripMenuItem _ctxStratifiedDelete;

        /// <summary>
        /// The event being edited, set only by SetDataSource; null until then, and UpdateState does
        /// nothing while it is null.
        /// </summary>
        private Accumulate _curEv;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._tabUpdatersCtrl = new System.Windows.Forms.TabControl();
            this._tabGlobalUpdaters = new System.Windows.Forms.TabPage();
            this._ufListCtrl = new HexSimGUI.UpdaterFunctionListCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._vtt = new ValidationToolTip(this.components);
            this._ctxGlobal = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxGlobalAdd = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxStratified = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxStratifiedAdd = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxStratifiedDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlp1.SuspendLayout();
            this._tabUpdatersCtrl.SuspendLayout();
            this._tabGlobalUpdaters.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this._ctxGlobal.SuspendLayout();
            this._ctxStratified.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(480, 360);
            this._tabCtrl.TabIndex = 1;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlp1);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(472, 334);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlp1
            // 
            this._tlp1.ColumnCount = 3;
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tlp1.Controls.Add(this._lblPopulation, 0, 0);
            this._tlp1.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlp1.Controls.Add(this._tabUpdatersCtrl, 0, 2);
            this._tlp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp1.Location = new System.Drawing.Point(3, 3);
            this._tlp1.Name = "_tlp1";
            this._tlp1.RowCount = 4;
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp1.Size = new System.Drawing.Size(466, 328);
            this._tlp1.TabIndex = 0;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 7);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 1;
            this._lblPopulation.Text = "Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(66, 3);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(373, 21);
            this._cbxPopulation.TabIndex = 2;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tabUpdatersCtrl
            // 
            this._tlp1.SetColumnSpan(this._tabUpdatersCtrl, 3);
            this._tabUpdatersCtrl.Controls.Add(this._tabGlobalUpdaters);
            this._tabUpdatersCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabUpdatersCtrl.Location = new System.Drawing.Point(0, 35);
            this._tabUpdatersCtrl.Margin = new System.Windows.Forms.Padding(0);
            this._tabUpdatersCtrl.Name = "_tabUpdatersCtrl";
            this._tabUpdatersCtrl.SelectedIndex = 0;
            this._tabUpdatersCtrl.Size = new System.Drawing.Size(466, 285);
            this._tabUpdatersCtrl.TabIndex = 4;
            this._tabUpdatersCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabCtrl_MouseUp);
            this._tabUpdatersCtrl.SelectedIndexChanged += new System.EventHandler(this._tabUpdatersCtrl_SelectedIndexChanged);
            // 
            // _tabGlobalUpdaters
            // 
            this._tabGlobalUpdaters.Controls.Add(this._ufListCtrl);
            this._tabGlobalUpdaters.Location = new System.Drawing.Point(4, 22);
            this._tabGlobalUpdaters.Name = "_tabGlobalUpdaters";
            this._tabGlobalUpdaters.Padding = new System.Windows.Forms.Padding(3);
            this._tabGlobalUpdaters.Size = new System.Drawing.Size(458, 259);
            this._tabGlobalUpdaters.TabIndex = 0;
            this._tabGlobalUpdaters.Text = "Global";
            this._tabGlobalUpdaters.UseVisualStyleBackColor = true;
            // 
            // _ufListCtrl
            // 
            this._ufListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ufListCtrl.Location = new System.Drawing.Point(3, 3);
            this._ufListCtrl.Name = "_ufListCtrl";
            this._ufListCtrl.Size = new System.Drawing.Size(452, 253);
            this._ufListCtrl.TabIndex = 3;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(472, 334);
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
            this._tbxDescribe.Size = new System.Drawing.Size(466, 328);
            this._tbxDescribe.TabIndex = 1;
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
            // _ctxGlobal
            // 
            this._ctxGlobal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxGlobalAdd});
            this._ctxGlobal.Name = "_ctxInstDefaultMenu";
            this._ctxGlobal.ShowImageMargin = false;
            this._ctxGlobal.Size = new System.Drawing.Size(228, 26);
            // 
            // _ctxGlobalAdd
            // 
            this._ctxGlobalAdd.Name = "_ctxGlobalAdd";
            this._ctxGlobalAdd.Size = new System.Drawing.Size(227, 22);
            this._ctxGlobalAdd.Text = "Add a New Stratified Updaters Tab";
            this._ctxGlobalAdd.Click += new System.EventHandler(this._ctxAdd_Click);
            // 
            // _ctxStratified
            // 
            this._ctxStratified.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxStratifiedAdd,
            this._ctxStratifiedDelete});
            this._ctxStratified.Name = "_ctxMenu";
            this._ctxStratified.ShowImageMargin = false;
            this._ctxStratified.Size = new System.Drawing.Size(228, 48);
            // 
            // _ctxStratifiedAdd
            // 
            this._ctxStratifiedAdd.Name = "_ctxStratifiedAdd";
            this._ctxStratifiedAdd.Size = new System.Drawing.Size(227, 22);
            this._ctxStratifiedAdd.Text = "Add a New Stratified Updaters Tab";
            this._ctxStratifiedAdd.Click += new System.EventHandler(this._ctxAdd_Click);
            // 
            // _ctxStratifiedDelete
            // 
            this._ctxStratifiedDelete.Name = "_ctxStratifiedDelete";
            this._ctxStratifiedDelete.Size = new System.Drawing.Size(227, 22);
            this._ctxStratifiedDelete.Text = "Delete this Stratified Tab";
            this._ctxStratifiedDelete.Click += new System.EventHandler(this._ctxDelete_Click);
            // 
            // AccumulateCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "AccumulateCtrl";
            this.Size = new System.Drawing.Size(480, 360);
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlp1.ResumeLayout(false);
            this._tlp1.PerformLayout();
            this._tabUpdatersCtrl.ResumeLayout(false);
            this._tabGlobalUpdaters.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this._ctxGlobal.ResumeLayout(false);
            this._ctxStratified.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	    public override ComboBox PopComboBox
	    {
	        get { return _cbxPopulation; }
	    }

	    public AccumulateCtrl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Calling UpdateState before selecting the Global tab matters, because
        /// UpdateStratifiedTabs moves the selection to a stratified tab when one exists. The last
        /// line then returns the user to Global.
        /// </summary>
        public override void SetDataSource(object src, params object[] pars)
        {
            _curEv = (Accumulate)src;

            PopParametersMgr popMgr = _curEv.TheScenario.PopParams;
            _cbxPopulation.InitSelectionItems(popMgr.GetPopParametersNames(_curEv.GetType()));

            _ufListCtrl.SetDataSource(TheScenario, _curEv, -1);

            UpdateState();

            _tabUpdatersCtrl.SelectedTab = _tabGlobalUpdaters;
        }

        public override void InitState()
        {
        }

        /// <summary>
        /// Besides filling the fields, this refreshes the population validation tooltip and
        /// rebuilds every stratified tab, so it is the single way to resync the display after the
        /// event changes.
        /// </summary>
        public override void UpdateState()
	    {
            if (_curEv == null) return;

	        _tbxDescribe.Text = _curEv.Description;
            _cbxPopulation.SetSelection(_curEv.PopulationName, false);
            _vtt.SetValidation(_cbxPopulation, _curEv.ValidPopulation());


            _ufListCtrl.UpdateState();

            UpdateStratifiedTabs();
		}

        /// <summary>
        /// Delegates to the event; the result comes straight from Accumulate.Reload.
        /// </summary>
        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }

        #region Updaters

        /// <summary>
        /// Rebuilds the tab strip from scratch but tries to keep the old selected index. An index
        /// below 1 is raised to 1. For example, with Global selected (0) and two groups, the first
        /// Stratified tab (1) gets selected. It is only applied if that tab exists, so with no
        /// groups the selection is not set here.
        /// </summary>
        private void UpdateStratifiedTabs()
        {
            int iActive = _tabUpdatersCtrl.SelectedIndex;
            _tabUpdatersCtrl.SuspendLayout();

            // reset
            _tabUpdatersCtrl.TabPages.Clear();
            _tabUpdatersCtrl.TabPages.Add(_tabGlobalUpdaters);

            // basic display setup
            if (_curEv != null)
            {
                for (int i = 0; i < _curEv.StratifiedUpdaterGroups.Count; i++)
                    AddStratifiedUpdatersTabPage(_curEv, i);
            }

            // select
            if (iActive < 1) iActive = 1;
            if (iActive < _tabUpdatersCtrl.TabCount) _tabUpdatersCtrl.SelectedIndex = iActive;

            _tabUpdatersCtrl.ResumeLayout();
        }

        /// <summary>
        /// The new list control gets the group index, and that index is what _ctxDelete_Click reads
        /// back from the page.
        /// </summary>
        private TabPage AddStratifiedUpdatersTabPage(Accumulate ev, int iGroup)
        {
            // the control
            var ctrl = new StratifiedUpdaterFunctionsListCtrl();
            ctrl.Dock = DockStyle.Fill;
            ctrl.SetDataSource(ev, iGroup);

            // the tab
            var tabPage = new TabPage();
            tabPage.Text = "Stratified";
            tabPage.Controls.Add(ctrl);

            _tabUpdatersCtrl.TabPages.Add(tabPage);
            return tabPage;
        }

        #endregion


        #region Control Event Handlers

        /// <summary>
        /// Looks up the population parameters by the selected text and stores them on the event. It
        /// then calls UpdateState so the validation tooltip reflects the new choice.
        /// </summary>
        private void _cbxPopulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cbx = sender as DropDownStringSelectorCtrl;
            if (cbx == null) return;

            string selection = cbx.GetSelectionText();
            _curEv.Population = _curEv.TheScenario.PopParams[selection];
            UpdateState();
        }

        /// <summary>
        /// Only controls that implement IHaveColumnValidation on the newly shown page are asked to
        /// refresh their column validation.
        /// </summary>
        private void _tabUpdatersCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_tabUpdatersCtrl.SelectedTab == null) return;
            foreach (Control ctrl in _tabUpdatersCtrl.SelectedTab.Controls)
            {
                IHaveColumnValidation withValidation = ctrl as IHaveColumnValidation;
                if (withValidation != null)
                    withValidation.UpdateColumnValidation();
            }
        }

        /// <summary>
        /// Runs on Validated rather than TextChanged, so the description is written to the event
        /// only when focus leaves the box.
        /// </summary>
        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            _curEv.Description = _tbxDescribe.Text;
        }

        /// <summary>
        /// The new group is always appended, so its index is Count − 1. Adding its page last keeps
        /// tab k matched to group k − 1.
        /// </summary>
        private void _ctxAdd_Click(object sender, EventArgs e)
        {
            _curEv.AddStratifiedUpdaterGroup();
            int iGroup = _curEv.StratifiedUpdaterGroups.Count - 1;

            _tabUpdatersCtrl.SuspendLayout();
            _tabUpdatersCtrl.SelectedTab = AddStratifiedUpdatersTabPage(_curEv, iGroup);
            _tabUpdatersCtrl.ResumeLayout();
        }

        /// <summary>
        /// Index 0 is the Global tab and -1 means no selection; neither can be deleted.
        /// </summary>
        private void _ctxDelete_Click(object sender, EventArgs e)
        {
            int iTabPage = _tabUpdatersCtrl.SelectedIndex;
            if (iTabPage <= 0) return;

            // find the group of this tab page
            int iDeleteGroup = 0;
            // Reads the group index stored on the page's list control; it stays 0 if the page
            // holds none.
            foreach (Control ctrl in _tabUpdatersCtrl.TabPages[iTabPage].Controls)
            {
                if (ctrl is StratifiedUpdaterFunctionsListCtrl)
                    iDeleteGroup = ((StratifiedUpdaterFunctionsListCtrl) ctrl).IGroup;
            }

            // remove it from the data and the gui
            _curEv.StratifiedUpdaterGroups.RemoveAt(iTabPage - 1);
            // Once the tab is gone, later pages shift down one slot. If the last tab was removed,
            // iTabPage is stepped back so it still names an existing page.
            _tabUpdatersCtrl.TabPages.RemoveAt(iTabPage);

            // adjust the active tab pages if we just ran off the end of the list
            if (iTabPage >= _tabUpdatersCtrl.TabCount) iTabPage--;

            // adjust the group number of all the later tab pages
            foreach (TabPage tabPage in _tabUpdatersCtrl.TabPages)
            {
                foreach (Control ctrl in tabPage.Controls)
                {
                    if ((ctrl is StratifiedUpdaterFunctionsListCtrl) && 
                        (((StratifiedUpdaterFunctionsListCtrl)ctrl).IGroup > iDeleteGroup))
                    {
                        ((StratifiedUpdaterFunctionsListCtrl)ctrl).IGroup--;
                    }
                }
            }
            // Selects the page that took the deleted page's slot, or the new last page.
            _tabUpdatersCtrl.SelectedIndex = iTabPage;
        }

        /// <summary>
        /// Handles right-clicks by hit-testing each tab header rectangle, then shows the matching
        /// menu just below that header.
        /// </summary>
        private void tabCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            var tabCtrl = sender as TabControl;
            if (tabCtrl == null) return;

            if (e.Button == MouseButtons.Right)
            {
                for (int i = 0; i < tabCtrl.TabCount; i++)
                {
					Rectangle tabRect = tabCtrl.GetTabRect(i);
					if (tabRect.Contains(e.Location))
					{
						Point loc = tabRect.Location;
						loc.Offset(0, tabRect.Height);

						// The Global tab gets a menu with only Add. Any other tab is selected
						// first, so Delete in its menu acts on the clicked tab.
						if (tabCtrl.TabPages[i] == _tabGlobalUpdaters)
						{
							_ctxGlobal.Show(tabCtrl, loc);
						}
						else
						{
							tabCtrl.SelectedIndex = i;
							_ctxStratified.Show(tabCtrl, loc);
						}

						return;
					}
                }
            }
        }

        /// <summary>
        /// The tooltip is turned on only when the control has a non-empty validation message. Valid
        /// controls therefore show nothing on hover.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string sTTText = _vtt.GetToolTip(ctrl);
            if (sTTText != "")
            {
                _vtt.Active = true;
                _vtt.Show(sTTText, ctrl);
            }
        }

        /// <summary>
        /// Hides the tooltip if it was shown and always leaves it inactive, ready for the next
        /// MouseEnter check.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (_vtt.Active) _vtt.Hide(ctrl);
            _vtt.Active = false;
        }

        #endregion

        /// <summary>
        /// InitState runs before base.OnLoad, so it happens before the Load event is raised.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            InitState();
            base.OnLoad(e);
        }
    }
}
