/*
 * Builds one tab for each SeriesType value for which the workspace returns a manager, and each tab
 * holds a selector control filled from the workspace. _selectors maps each such type to its
 * control. The caller presets a step with SelectSeriesStep before showing the dialog and reads the
 * result back with SelectedSeriesName and SelectedSeriesStep afterwards. For a type without a tab,
 * the setter does nothing and the getters return "" and uint.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;
using SpatialGraphics;

namespace HexSimGUI
{
    /// <summary>
    /// Chooses one series step of each kind of workspace spatial data, one tab per kind that has
    /// a series manager (hexmaps, barriers, stream networks). Other kinds always read back as no
    /// selection: "" and uint.MaxValue.
    /// </summary>
    public class SeriesStepSelectorDialog : Form
    {
        private TabControl _tabs;
        private Panel _pnlButtons;
        private Button _btnOK;
        private Button _btnCancel;
        /// <summary>
        /// Holds only the types that got a tab; every public method checks it before indexing.
        /// </summary>
        private Dictionary<SeriesType, SeriesStepSelectorCtrl> _selectors;

        public SeriesStepSelectorDialog(WorkspaceManager wsm)
        {
            _selectors = new Dictionary<SeriesType, SeriesStepSelectorCtrl>();
            InitializeComponent();
            // Tabs appear in the enum's value order.
            foreach (SeriesType type in Enum.GetValues(typeof(SeriesType)))
            {
                // A type with no manager gets no tab and no entry in _selectors.
                if (wsm.GetManager(type) == null)
                    continue;
                SeriesStepSelectorCtrl ctrl = new SeriesStepSelectorCtrl();
                ctrl.Dock = DockStyle.Fill;
                ctrl.SetDgvData(wsm, type);
                TabPage page = new TabPage(AttributeUtils.GetDescription(type));
                page.Controls.Add(ctrl);
                _tabs.TabPages.Add(page);
                _selectors.Add(type, ctrl);
            }
        }

        private void InitializeComponent()
        {
            this._tabs = new TabControl();
            this._pnlButtons = new Panel();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this._pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabs
            // 
            this._tabs.Dock = DockStyle.Fill;
            this._tabs.Name = "_tabs";
            this._tabs.TabIndex = 0;
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this._btnOK);
            this._pnlButtons.Controls.Add(this._btnCancel);
            this._pnlButtons.Dock = DockStyle.Bottom;
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(384, 32);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(216, 4);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(300, 4);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            // 
            // SeriesStepSelectorDialog
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 340);
            this.Controls.Add(this._tabs);
            this.Controls.Add(this._pnlButtons);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "SeriesStepSelectorDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Spatial Data";
            this._pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public void SelectSeriesStep(string seriesName, uint seriesStep, SeriesType seriesType)
        {
            if (_selectors.ContainsKey(seriesType))
                _selectors[seriesType].SelectSeriesStep(seriesName, seriesStep);
        }

        public string SelectedSeriesName(SeriesType seriesType)
        {
            return _selectors.ContainsKey(seriesType) ? _selectors[seriesType].SelectedSeriesName : "";
        }

        public uint SelectedSeriesStep(SeriesType seriesType)
        {
            // uint.MaxValue stands for no step, matching the "" name.
            return _selectors.ContainsKey(seriesType) ? _selectors[seriesType].SelectedSeriesStep : uint.MaxValue;
        }
    }
}
