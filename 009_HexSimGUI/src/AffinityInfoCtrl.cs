/*
 * A WinForms control that edits one AffinityInfo object in place, using its PopParameters only to
 * check new names. SetDataSource stores both objects, fills the strategy drop-down from the enum
 * and calls UpdateState. UpdateState copies each field into its editor, sets the error tooltips
 * and shows, hides or locks controls by sub-type. User edits go back through Validated,
 * SelectedIndexChanged and CheckedChanged handlers that write straight into _curInfo. Those
 * handlers read _curInfo without a null check, so SetDataSource must run before the user can edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI
{
    public class AffinityInfoCtrl : UserControl
    {
        /// <summary>
        /// active enables a control, locked disables an input or turns a label red, and hidden
        /// hides either kind.
        /// </summary>
        private enum ControlStatus {active, locked, hidden };

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _tlp;
        private ValidationToolTip _vtt;
        private Label _lblName;
        private Label _lblMaximumSites;
        private Label _lblStrategy;
        private Label _lblMinSiteValue;
        private CheckBox _ckbHeritable;
        private CheckBox _ckbReplaceOnEqual;
        private TextBox _tbxName;
        private NumIntBox _nbxMaximumSites;
        private DropDownEnumSelectorCtrl _cbxStrategy;
        private NumDoubleBox _nbxMinSiteValue;

        /// <summary>
        /// The object being edited; handlers change it directly, so the caller sees each edit at
        /// once.
        /// </summary>
        private AffinityInfo _curInfo;
        /// <summary>
        /// Used only to check a new name through AffinitiesData.IsValidNewName.
        /// </summary>
        private PopParameters _curPop;

        public AffinityInfoCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The components container owns the validation tooltip, so disposing it also releases
        /// _vtt.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows 0 and 2 are fixed 8-pixel spacers, rows 1 and 3 to 7 hold the editors, and the 100%
        /// row 8 absorbs extra height. The tooltip starts inactive and is switched on only by
        /// validation_MouseEnter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblName = new System.Windows.Forms.Label();
            this._lblMaximumSites = new System.Windows.Forms.Label();
            this._nbxMaximumSites = new HexSimGUIUtils.NumIntBox();
            this._lblStrategy = new System.Windows.Forms.Label();
            this._lblMinSiteValue = new System.Windows.Forms.Label();
            this._nbxMinSiteValue = new HexSimGUIUtils.NumDoubleBox();
            this._cbxStrategy = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._ckbHeritable = new System.Windows.Forms.CheckBox();
            this._ckbReplaceOnEqual = new System.Windows.Forms.CheckBox();
            this._tbxName = new System.Windows.Forms.TextBox();
            this._vtt = new ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 4;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._lblName, 0, 1);
            this._tlp.Controls.Add(this._tbxName, 1, 1);
            this._tlp.Controls.Add(this._lblMaximumSites, 0, 3);
            this._tlp.Controls.Add(this._nbxMaximumSites, 3, 3);
            this._tlp.Controls.Add(this._lblStrategy, 0, 5);
            this._tlp.Controls.Add(this._lblMinSiteValue, 0, 4);
            this._tlp.Controls.Add(this._nbxMinSiteValue, 3, 4);
            this._tlp.Controls.Add(this._cbxStrategy, 3, 5);
            this._tlp.Controls.Add(this._ckbReplaceOnEqual, 0, 7);
            this._tlp.Controls.Add(this._ckbHeritable, 0, 6);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 9;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.Size = new System.Drawing.Size(300, 174);
            this._tlp.TabIndex = 0;
            // 
            // _lblName
            // 
            this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(3, 14);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(35, 13);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Name";
            this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblMaximumSites
            // 
            this._lblMaximumSites.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblMaximumSites.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblMaximumSites, 3);
            this._lblMaximumSites.Location = new System.Drawing.Point(3, 48);
            this._lblMaximumSites.Name = "_lblMaximumSites";
            this._lblMaximumSites.Size = new System.Drawing.Size(163, 13);
            this._lblMaximumSites.TabIndex = 1;
            this._lblMaximumSites.Text = "Maximum Number of Affinity Sites";
            this._lblMaximumSites.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxMaximumSites
            // 
            this._nbxMaximumSites.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxMaximumSites.Location = new System.Drawing.Point(172, 45);
            this._nbxMaximumSites.Name = "_nbxMaximumSites";
            this._nbxMaximumSites.Number = 0;
            this._nbxMaximumSites.Size = new System.Drawing.Size(125, 20);
            this._nbxMaximumSites.TabIndex = 2;
            this._nbxMaximumSites.Text = "0";
            this._nbxMaximumSites.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxMaximumSites.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxMaximumSites.Validated += new System.EventHandler(this._nbxMaximumSites_Validated);
            // 
            // _lblStrategy
            // 
            this._lblStrategy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStrategy.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblStrategy, 3);
            this._lblStrategy.Location = new System.Drawing.Point(3, 101);
            this._lblStrategy.Name = "_lblStrategy";
            this._lblStrategy.Size = new System.Drawing.Size(148, 13);
            this._lblStrategy.TabIndex = 2;
            this._lblStrategy.Text = "Affinity Site Selection Strategy";
            this._lblStrategy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblMinSiteValue
            // 
            this._lblMinSiteValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblMinSiteValue.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblMinSiteValue, 3);
            this._lblMinSiteValue.Location = new System.Drawing.Point(3, 74);
            this._lblMinSiteValue.Name = "_lblMinSiteValue";
            this._lblMinSiteValue.Size = new System.Drawing.Size(133, 13);
            this._lblMinSiteValue.TabIndex = 3;
            this._lblMinSiteValue.Text = "Minimum Affinity Site Value";
            this._lblMinSiteValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxMinSiteValue
            // 
            this._nbxMinSiteValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nbxMinSiteValue.AutoFormat = false;
            this._nbxMinSiteValue.Decimals = 4;
            this._nbxMinSiteValue.Location = new System.Drawing.Point(172, 71);
            this._nbxMinSiteValue.Name = "_nbxMinSiteValue";
            this._nbxMinSiteValue.Number = 0D;
            this._nbxMinSiteValue.Size = new System.Drawing.Size(125, 20);
            this._nbxMinSiteValue.TabIndex = 3;
            this._nbxMinSiteValue.Text = "0.0000";
            this._nbxMinSiteValue.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxMinSiteValue.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxMinSiteValue.Validated += new System.EventHandler(this._nbxMinSiteValue_Validated);
            // 
            // _cbxStrategy
            // 
            this._cbxStrategy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxStrategy.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxStrategy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxStrategy.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxStrategy.FormattingEnabled = true;
            this._cbxStrategy.Location = new System.Drawing.Point(172, 97);
            this._cbxStrategy.Name = "_cbxStrategy";
            this._cbxStrategy.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxStrategy.Size = new System.Drawing.Size(125, 21);
            this._cbxStrategy.TabIndex = 4;
            this._cbxStrategy.SelectedIndexChanged += new System.EventHandler(this._cbxStrategy_SelectedIndexChanged);
            this._cbxStrategy.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxStrategy.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _ckbHeritable
            // 
            this._ckbHeritable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbHeritable.AutoSize = true;
            this._ckbHeritable.Location = new System.Drawing.Point(3, 124);
            this._ckbHeritable.Name = "_ckbHeritable";
            this._ckbHeritable.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this._ckbHeritable.Size = new System.Drawing.Size(104, 17);
            this._ckbHeritable.TabIndex = 4;
            this._ckbHeritable.Text = "Heritable Affinity";
            this._ckbHeritable.UseVisualStyleBackColor = true;
            this._ckbHeritable.CheckedChanged += new System.EventHandler(this._ckbHeritable_CheckedChanged);
            // 
            // _ckbReplaceOnEqual
            // 
            this._ckbReplaceOnEqual.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ckbReplaceOnEqual.AutoSize = true;
            this._ckbReplaceOnEqual.Location = new System.Drawing.Point(3, 147);
            this._ckbReplaceOnEqual.Name = "_ckbReplaceOnEqual";
            this._ckbReplaceOnEqual.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this._ckbReplaceOnEqual.Size = new System.Drawing.Size(130, 17);
            this._ckbReplaceOnEqual.TabIndex = 4;
            this._ckbReplaceOnEqual.Text = "Replace When Equal";
            this._ckbReplaceOnEqual.UseVisualStyleBackColor = true;
            this._ckbReplaceOnEqual.CheckedChanged += new System.EventHandler(this._ckbReplaceOnEqual_CheckedChanged);
            // 
            // _tbxName
            // 
            this._tbxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxName, 3);
            this._tbxName.Location = new System.Drawing.Point(139, 11);
            this._tbxName.Name = "_tbxName";
            this._tbxName.Size = new System.Drawing.Size(158, 20);
            this._tbxName.TabIndex = 0;
            this._tbxName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxName_Validating);
            this._tbxName.Validated += new System.EventHandler(this._tbxName_Validated);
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
            // AffinityInfoCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "AffinityInfoCtrl";
            this.Size = new System.Drawing.Size(300, 174);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fills the strategy list from the SiteSelectionStrategy enum before UpdateState, which
        /// then selects the stored strategy in that list.
        /// </summary>
        public void SetDataSource(AffinityInfo curInfo, PopParameters curPop)
        {
            _curInfo = curInfo;
            _curPop = curPop;

            _cbxStrategy.InitSelectionItems(typeof(AffinityInfo.SiteSelectionStrategy));

            UpdateState();
        }

        /// <summary>
        /// Does nothing until a data source is set. Assigning Checked raises CheckedChanged only
        /// when the value changes, and the handler then writes the same value back.
        /// </summary>
        public void UpdateState()
        {
            if (_curInfo == null) return;

            _tbxName.Text = _curInfo.Name;

            _cbxStrategy.SetSelection(_curInfo.Strategy);
            _vtt.SetValidation(_cbxStrategy, _curInfo.ValidStrategy());

            _nbxMaximumSites.Number = (int)_curInfo.MaximumSites;
            _vtt.SetValidation(_nbxMaximumSites, _curInfo.ValidMaximumSites());

            _nbxMinSiteValue.Number = (double)_curInfo.MinSiteValue;
            _vtt.SetValidation(_nbxMinSiteValue, _curInfo.ValidMinSiteValue());

            // Runs after MinSiteValue is loaded, so the precision is chosen from the stored value.
            UpdateMinSiteValueDecimals();

            _ckbHeritable.Checked = _curInfo.Heritable;
            _ckbReplaceOnEqual.Checked = _curInfo.ReplaceOnEqual;

            // Visibility is applied last and depends only on SubType.
            UpdateSubTypeRelatedState(_curInfo.SubType);
        }

        // Helper functions
        private void SetCtrlStatus(Control ctrl, ControlStatus status)
        {
            // A label is never disabled; when locked it stays enabled but turns red. Any other
            // control is disabled in both the locked and hidden states.
            if (ctrl is Label)
            {
                ctrl.ForeColor = (status == ControlStatus.locked) ? Color.Red : SystemColors.ControlText;
                ctrl.Visible = !(status == ControlStatus.hidden);
            }
            else
            {
                ctrl.Enabled = status == ControlStatus.active;
                ctrl.Visible = !(status == ControlStatus.hidden);
            }
        }

        /// <summary>
        /// natal and group sub-types show only the name. resource, spatial and reproduction show
        /// every field, but Heritable shows only for reproduction. Any other sub-type keeps every
        /// control visible but locked.
        /// </summary>
        private void UpdateSubTypeRelatedState(AffinityInfo.AffinitySubType subType)
        {
            if ((subType == AffinityInfo.AffinitySubType.natal) ||
                (subType == AffinityInfo.AffinitySubType.group))
            {
                SetCtrlStatus(_lblName, ControlStatus.active);
                SetCtrlStatus(_tbxName, ControlStatus.active);
                SetCtrlStatus(_lblMaximumSites, ControlStatus.hidden);
                SetCtrlStatus(_nbxMaximumSites, ControlStatus.hidden);
                SetCtrlStatus(_lblMinSiteValue, ControlStatus.hidden);
                SetCtrlStatus(_nbxMinSiteValue, ControlStatus.hidden);
                SetCtrlStatus(_lblStrategy, ControlStatus.hidden); 
                SetCtrlStatus(_cbxStrategy, ControlStatus.hidden);
                SetCtrlStatus(_ckbHeritable, ControlStatus.hidden);
                SetCtrlStatus(_ckbReplaceOnEqual, ControlStatus.hidden);
            }
            else if ((subType == AffinityInfo.AffinitySubType.resource) ||
                (subType == AffinityInfo.AffinitySubType.spatial) ||
                (subType == AffinityInfo.AffinitySubType.reproduction))
            {
                SetCtrlStatus(_lblName, ControlStatus.active);
                SetCtrlStatus(_tbxName, ControlStatus.active);
                SetCtrlStatus(_lblMaximumSites, ControlStatus.active);
                SetCtrlStatus(_nbxMaximumSites, ControlStatus.active);
                SetCtrlStatus(_lblMinSiteValue, ControlStatus.active);
                SetCtrlStatus(_nbxMinSiteValue, ControlStatus.active);
                SetCtrlStatus(_lblStrategy, ControlStatus.active);
                SetCtrlStatus(_cbxStrategy, ControlStatus.active);
                // The heritable option appears only for reproduction.
                SetCtrlStatus(_ckbHeritable, (subType == AffinityInfo.AffinitySubType.reproduction) ? ControlStatus.active : ControlStatus.hidden);
                SetCtrlStatus(_ckbReplaceOnEqual, ControlStatus.active);
            }
            else
            {
                SetCtrlStatus(_lblName, ControlStatus.locked);
                SetCtrlStatus(_tbxName, ControlStatus.locked);
                SetCtrlStatus(_lblMaximumSites, ControlStatus.locked);
                SetCtrlStatus(_nbxMaximumSites, ControlStatus.locked);
                SetCtrlStatus(_lblMinSiteValue, ControlStatus.locked);
                SetCtrlStatus(_nbxMinSiteValue, ControlStatus.locked);
                SetCtrlStatus(_lblStrategy, ControlStatus.locked);
                SetCtrlStatus(_cbxStrategy, ControlStatus.locked);
                SetCtrlStatus(_ckbHeritable, ControlStatus.locked);
                SetCtrlStatus(_ckbReplaceOnEqual, ControlStatus.locked);
            }
        }

        /// <summary>
        /// Resource and spatial use 0 decimals for whole numbers and 8 otherwise. Other sub-types
        /// keep the 4 decimals set in the designer.
        /// </summary>
        private void UpdateMinSiteValueDecimals()
        {
            if (_curInfo == null) return;

            if (_curInfo.SubType == HexSimDomain.AffinityInfo.AffinitySubType.resource ||
                _curInfo.SubType == HexSimDomain.AffinityInfo.AffinitySubType.spatial)
            {
                double siteValue = (double)_curInfo.MinSiteValue;
                // Only resource and spatial switch precision: 3.0 shows as "3" with 0 decimals, 2.5
                // shows with 8 decimals. Other kinds keep the designer's 4.
                bool isIntValue = (siteValue == Math.Floor(siteValue));

                _nbxMinSiteValue.Decimals = isIntValue ? 0 : 8;
                _nbxMinSiteValue.Number = _nbxMinSiteValue.Number;
            }
        }

        // EVENT FUNCTIONS
        //
        private void _tbxName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Validating decides whether the new text is accepted; _tbxName_Validated stores it
            // only if this handler does not cancel.
            String textValue = _tbxName.Text;

            // Name can't be empty
            if (textValue == "")
            {
                _tbxName.Text = _curInfo.Name;
                _tbxName.Select(0, _tbxName.Text.Length);
                e.Cancel = true;
                return;
            }

            // If name is actually changing check if new name is valid
            if (textValue != _curInfo.Name)
            {
                // Checked only when the text differs, so re-entering the current name never
                // clashes with itself.
                HexSimDomain.MethodResult isValid = _curPop.AffinitiesData.IsValidNewName(textValue);

                // If invalid alert the user
                if (!isValid)
                {
                    _tbxName.Text = _curInfo.Name;
                    MessageBox.Show(isValid.Text, "Invalid Affinity Name", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
        }

        private void _tbxName_Validated(object sender, System.EventArgs e)
        {
            // Reached only after Validating accepted the text, so the name here is non-empty and
            // accepted.
            String textValue = _tbxName.Text;

            //  if new name set it
            if (textValue != _curInfo.Name)
            {
                _curInfo.Name = textValue;
            }
        }

        /// <summary>
        /// A negative entry is ignored, and the box is then reset from the stored value. For
        /// example, typing -3 over 5 leaves MaximumSites at 5 and shows 5 again.
        /// </summary>
        private void _nbxMaximumSites_Validated(object sender, System.EventArgs e)
        {
            if (_nbxMaximumSites.Number >= 0)
            {
                _curInfo.MaximumSites = (uint)_nbxMaximumSites.Number;
            }

            _nbxMaximumSites.Number = (int)_curInfo.MaximumSites;

            _vtt.SetValidation(_nbxMaximumSites, _curInfo.ValidMaximumSites());
            // The strategy tooltip is refreshed here too, so it reflects the new site count.
            _vtt.SetValidation(_cbxStrategy, _curInfo.ValidStrategy());
        }

        private void _nbxMinSiteValue_Validated(object sender, System.EventArgs e)
        {
            // Stored as float. For resource and spatial, UpdateMinSiteValueDecimals then shows a
            // value such as 2.5 with 8 decimals.
            _curInfo.MinSiteValue = (float)_nbxMinSiteValue.Number;

            _vtt.SetValidation(_nbxMinSiteValue, _curInfo.ValidMinSiteValue());

            UpdateMinSiteValueDecimals();
        }

        private void _cbxStrategy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reads the selected enum value; it is null when nothing is selected.
            Object enumValueObj = _cbxStrategy.GetSelectionValue();

            // An empty selection counts as best, so the stored strategy always has a value.
            AffinityInfo.SiteSelectionStrategy enumValue = (enumValueObj == null) ? AffinityInfo.SiteSelectionStrategy.best : (AffinityInfo.SiteSelectionStrategy)enumValueObj;

            // Writes only when the selection actually differs from the stored strategy.
            if (_curInfo.Strategy != enumValue)
            {
                _curInfo.Strategy = enumValue;
            }

            _vtt.SetValidation(_cbxStrategy, _curInfo.ValidStrategy());
        }

        private void _ckbHeritable_CheckedChanged(object sender, System.EventArgs e)
        {
            _curInfo.Heritable = _ckbHeritable.Checked;
        }

        private void _ckbReplaceOnEqual_CheckedChanged(object sender, System.EventArgs e)
        {
            _curInfo.ReplaceOnEqual = _ckbReplaceOnEqual.Checked;
        }

        // Generic form management tools
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            // A control with an empty tip is valid, so the tooltip is switched on only for
            // controls that have an error text.
            Control ctrl = (Control)sender;
            string tip = _vtt.GetToolTip(ctrl);
            if (tip != "")
            {
                _vtt.Active = true;
                _vtt.Show(tip, ctrl);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;

            // Hides the tip and deactivates the tooltip, so an error shows only while the mouse is
            // over its control.
            if (_vtt.Active)
            {
                _vtt.Hide(ctrl);
            }
            _vtt.Active = false;
        }
    }
}
