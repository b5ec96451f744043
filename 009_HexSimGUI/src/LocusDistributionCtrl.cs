/*
 * Shows and edits a LocusInfo. SetDataSource stores the locus, fills the distribution choices and
 * calls UpdateState. UpdateState reloads every selector from the locus, attaches validation
 * tooltips, shows the series and interval fields only for a regional distribution, and hands the
 * locus to the frequency grid. Each handler writes one value into the locus and then calls
 * UpdateState to show the result, while the _updating flag keeps the refills from writing back.
 * Tooltips appear only while the mouse is over a control that has validation text.
 */
using System;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Edits how a locus's alleles are first distributed: the distribution type, for a regional
    /// distribution its hexmap series and number of intervals, and the allele frequencies of each
    /// interval. Changes are written to the locus at once.
    /// </summary>
    public class LocusDistributionCtrl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _tlp;
        private Label _lblDistribution;
        private Label _lblRegionSeries;
        private Label _lblNumberOfIntervals;
        private DropDownEnumSelectorCtrl _cbxDistribution;
        private DropDownStringSelectorCtrl _cbxRegionSeries;
        private NumIntBox _nbxNumberOfIntervals;
        private LocusAlleleFrequenciesCtrl _lafCtrl;
        private ValidationToolTip _vtt;

        /// <summary>
        /// Null until SetDataSource runs, and while it is null, UpdateState and every handler do
        /// nothing.
        /// </summary>
        private LocusInfo _curInfo;
        // True while the selectors are refilled, so their own events do not write back.
        private bool _updating;

        public LocusDistributionCtrl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tlp = new TableLayoutPanel();
            this._lblDistribution = new Label();
            this._lblRegionSeries = new Label();
            this._lblNumberOfIntervals = new Label();
            this._cbxDistribution = new DropDownEnumSelectorCtrl();
            this._cbxRegionSeries = new DropDownStringSelectorCtrl();
            this._nbxNumberOfIntervals = new NumIntBox();
            this._lafCtrl = new LocusAlleleFrequenciesCtrl();
            this._vtt = new ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 2;
            this._tlp.ColumnStyles.Add(new ColumnStyle());
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._lblDistribution, 0, 0);
            this._tlp.Controls.Add(this._cbxDistribution, 1, 0);
            this._tlp.Controls.Add(this._lblRegionSeries, 0, 1);
            this._tlp.Controls.Add(this._cbxRegionSeries, 1, 1);
            this._tlp.Controls.Add(this._lblNumberOfIntervals, 0, 2);
            this._tlp.Controls.Add(this._nbxNumberOfIntervals, 1, 2);
            this._tlp.Controls.Add(this._lafCtrl, 0, 3);
            this._tlp.Dock = DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Margin = new Padding(0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 4;
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tlp.Size = new System.Drawing.Size(390, 249);
            this._tlp.TabIndex = 0;
            // 
            // _lblDistribution
            // 
            this._lblDistribution.Anchor = AnchorStyles.Left;
            this._lblDistribution.AutoSize = true;
            this._lblDistribution.Name = "_lblDistribution";
            this._lblDistribution.TabIndex = 0;
            this._lblDistribution.Text = "Initial Distribution";
            // 
            // _cbxDistribution
            // 
            this._cbxDistribution.Anchor = AnchorStyles.Left;
            this._cbxDistribution.DrawMode = DrawMode.OwnerDrawFixed;
            this._cbxDistribution.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbxDistribution.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxDistribution.FormattingEnabled = true;
            this._cbxDistribution.Name = "_cbxDistribution";
            this._cbxDistribution.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxDistribution.Size = new System.Drawing.Size(150, 21);
            this._cbxDistribution.TabIndex = 1;
            this._cbxDistribution.SelectedIndexChanged += new EventHandler(this._cbxDistribution_SelectedIndexChanged);
            this._cbxDistribution.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._cbxDistribution.MouseLeave += new EventHandler(this.validation_MouseLeave);
            // 
            // _lblRegionSeries
            // 
            this._lblRegionSeries.Anchor = AnchorStyles.Left;
            this._lblRegionSeries.AutoSize = true;
            this._lblRegionSeries.Name = "_lblRegionSeries";
            this._lblRegionSeries.TabIndex = 2;
            this._lblRegionSeries.Text = "Region Spatial Data";
            // 
            // _cbxRegionSeries
            // 
            this._cbxRegionSeries.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._cbxRegionSeries.DrawMode = DrawMode.OwnerDrawFixed;
            this._cbxRegionSeries.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbxRegionSeries.EmptyStringText = ">>> None Selected <<<";
            this._cbxRegionSeries.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxRegionSeries.FormattingEnabled = true;
            this._cbxRegionSeries.Name = "_cbxRegionSeries";
            this._cbxRegionSeries.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxRegionSeries.Size = new System.Drawing.Size(250, 21);
            this._cbxRegionSeries.TabIndex = 3;
            this._cbxRegionSeries.SelectedIndexChanged += new EventHandler(this._cbxRegionSeries_SelectedIndexChanged);
            this._cbxRegionSeries.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._cbxRegionSeries.MouseLeave += new EventHandler(this.validation_MouseLeave);
            // 
            // _lblNumberOfIntervals
            // 
            this._lblNumberOfIntervals.Anchor = AnchorStyles.Left;
            this._lblNumberOfIntervals.AutoSize = true;
            this._lblNumberOfIntervals.Name = "_lblNumberOfIntervals";
            this._lblNumberOfIntervals.TabIndex = 4;
            this._lblNumberOfIntervals.Text = "Number of Intervals";
            // 
            // _nbxNumberOfIntervals
            // 
            this._nbxNumberOfIntervals.Anchor = AnchorStyles.Left;
            this._nbxNumberOfIntervals.Name = "_nbxNumberOfIntervals";
            this._nbxNumberOfIntervals.Number = 0;
            this._nbxNumberOfIntervals.Size = new System.Drawing.Size(100, 20);
            this._nbxNumberOfIntervals.TabIndex = 5;
            this._nbxNumberOfIntervals.Text = "0";
            this._nbxNumberOfIntervals.Validated += new EventHandler(this._nbxNumberOfIntervals_Validated);
            this._nbxNumberOfIntervals.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._nbxNumberOfIntervals.MouseLeave += new EventHandler(this.validation_MouseLeave);
            // 
            // _lafCtrl
            // 
            this._tlp.SetColumnSpan(this._lafCtrl, 2);
            this._lafCtrl.Dock = DockStyle.Fill;
            this._lafCtrl.Name = "_lafCtrl";
            this._lafCtrl.TabIndex = 6;
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            // 
            // LocusDistributionCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "LocusDistributionCtrl";
            this.Size = new System.Drawing.Size(390, 249);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);
        }

        public void SetDataSource(LocusInfo curInfo)
        {
            _curInfo = curInfo;

            _updating = true;
            // Refilling the choices can raise SelectedIndexChanged, and the flag keeps that from
            // writing a selection into the locus.
            _cbxDistribution.InitSelectionItems(typeof(LocusInfo.DistributionType));
            _updating = false;

            UpdateState();
        }

        /// <summary>
        /// Shows the locus again, for example after its number of alleles changed: the frequency
        /// grid is rebuilt with one column per allele.
        /// </summary>
        public void UpdateState()
        {
            if (_curInfo == null)
                return;

            _updating = true;
            _cbxDistribution.SetSelection(_curInfo.Distribution);
            _vtt.SetValidation(_cbxDistribution, _curInfo.ValidDistributionType());

            // Only a regional distribution has a series and a choice of intervals; a simple one
            // always has the one interval.
            bool regional = (_curInfo.Distribution == LocusInfo.DistributionType.regional);
            _lblRegionSeries.Visible = regional;
            _cbxRegionSeries.Visible = regional;
            _lblNumberOfIntervals.Visible = regional;
            _nbxNumberOfIntervals.Visible = regional;
            if (regional)
            {
                // A locus without a scenario gets an empty series list.
                string[] names = (_curInfo.TheScenario != null) ? _curInfo.TheScenario.WSMgr.HMMgr.SeriesNames : new string[0];
                _cbxRegionSeries.InitSelectionItems(names, true);
                _cbxRegionSeries.SetSelection(_curInfo.RegionSeriesName, true);
                _vtt.SetValidation(_cbxRegionSeries, _curInfo.ValidRegionalSpatialData());
            }
            // Loaded and validated even while the field is hidden.
            _nbxNumberOfIntervals.Number = _curInfo.NumberOfIntervals;
            _vtt.SetValidation(_nbxNumberOfIntervals, _curInfo.ValidNumberOfIntervals());
            _updating = false;

            // A random distribution takes its alleles from the gene pool and has no frequencies.
            _lafCtrl.Visible = (_curInfo.NumberOfIntervals > 0);
            _lafCtrl.SetDataSource(_curInfo);
        }

        private void _cbxDistribution_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updating || _curInfo == null)
                return;
            // An empty selection gives null and is ignored, and reselecting the current type
            // changes nothing.
            Enum value = _cbxDistribution.GetSelectionValue();
            if (value == null)
                return;
            LocusInfo.DistributionType dt = (LocusInfo.DistributionType)value;
            // Changing the type clears the frequencies and sets the intervals the type needs.
            if (_curInfo.Distribution != dt)
            {
                _curInfo.Distribution = dt;
                UpdateState();
            }
        }

        private void _cbxRegionSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updating || _curInfo == null)
                return;
            // Stored without a same-value check, so reselecting the same series still runs
            // UpdateState.
            _curInfo.RegionSeriesName = _cbxRegionSeries.GetSelectionText();
            // The interval headers show the score range of the series.
            UpdateState();
        }

        /// <summary>
        /// Runs once the box has lost focus and passed validation. For example, with 3 intervals,
        /// an entry of 1 or 3 is not stored and the box shows 3 again. An entry of 5 is stored, the
        /// state is reloaded and the box shows 5.
        /// </summary>
        private void _nbxNumberOfIntervals_Validated(object sender, EventArgs e)
        {
            if (_curInfo == null)
                return;
            // A regional distribution needs two intervals or more; a smaller entry is dropped.
            if (_nbxNumberOfIntervals.Number >= 2 && _nbxNumberOfIntervals.Number != _curInfo.NumberOfIntervals)
            {
                _curInfo.NumberOfIntervals = _nbxNumberOfIntervals.Number;
                UpdateState();
            }
            // Puts the locus's count back in the box whether or not the entry was taken.
            _nbxNumberOfIntervals.Number = _curInfo.NumberOfIntervals;
        }

        /// <summary>
        /// Turns the tooltip on only while the mouse is over a control that has tooltip text, so
        /// validation messages show on demand.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            string s = _vtt.GetToolTip(c);
            if (s != "")
            {
                _vtt.Active = true;
                _vtt.Show(s, c);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            if (_vtt.Active)
            {
                _vtt.Hide(c);
            }
            // Turned off on every leave, so the next hover decides again.
            _vtt.Active = false;
        }
    }
}
