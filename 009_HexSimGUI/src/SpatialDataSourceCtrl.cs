using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Selector of the series that a SpatialDataSource names. The choices are the workspace
    /// series of the source's type, the scenario's persisted data of that type and, for hexmaps
    /// when AllowPopulationAsInput is set, the population-based generator inputs. A choice is
    /// written to the source through SetSeriesName before SelectedIndexChanged is raised.
    /// </summary>
    public class SpatialDataSourceCtrl : UserControl
    {
        public delegate void SelectedIndexChangedHandler(object sender, EventArgs e);
        public event SelectedIndexChangedHandler SelectedIndexChanged;

        private DropDownStringSelectorCtrl _cbxSeries;
        private ValidationToolTip _vtt;
        private IContainer components;

        private SpatialDataSource _curSrc;
        private Scenario _scenario;
        private bool _allowUnspecified;
        private bool _allowPopulationAsInput;
        // True while the list is refilled, so the selector's own events do not write back.
        private bool _updating;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Scenario TheScenario
        {
            get { return _scenario; }
            set { _scenario = value; }
        }

        /// <summary>
        /// Whether an empty series name is valid.
        /// </summary>
        public bool AllowUnspecified
        {
            get { return _allowUnspecified; }
            set { _allowUnspecified = value; }
        }

        public bool AllowPopulationAsInput
        {
            get { return _allowPopulationAsInput; }
            set { _allowPopulationAsInput = value; }
        }

        /// <summary>
        /// The list text of the empty series name.
        /// </summary>
        public string EmptyStringText
        {
            get { return _cbxSeries.EmptyStringText; }
            set { _cbxSeries.EmptyStringText = value; }
        }

        /// <summary>
        /// The selected series name; "" when none is selected.
        /// </summary>
        public string SeriesName
        {
            get { return _cbxSeries.GetSelectionText(); }
        }

        public SpatialDataSourceCtrl()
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
            this.components = new Container();
            this._cbxSeries = new DropDownStringSelectorCtrl();
            this._vtt = new ValidationToolTip(this.components);
            this.SuspendLayout();
            // 
            // _cbxSeries
            // 
            this._cbxSeries.Dock = DockStyle.Fill;
            this._cbxSeries.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cbxSeries.Name = "_cbxSeries";
            this._cbxSeries.TabIndex = 0;
            this._cbxSeries.SelectedIndexChanged += new EventHandler(this._cbxSeries_SelectedIndexChanged);
            this._cbxSeries.MouseEnter += new EventHandler(this._cbxSeries_MouseEnter);
            this._cbxSeries.MouseLeave += new EventHandler(this._cbxSeries_MouseLeave);
            // 
            // SpatialDataSourceCtrl
            // 
            this.Controls.Add(this._cbxSeries);
            this.Name = "SpatialDataSourceCtrl";
            this.Size = new System.Drawing.Size(204, 23);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Empties the list; the choices are filled once a source is set. TheScenario and the
        /// Allow settings are set before this.
        /// </summary>
        public void InitState()
        {
            _updating = true;
            _cbxSeries.InitSelectionItems(new string[0], true);
            _updating = false;
        }

        public void SetDataSource(SpatialDataSource sds)
        {
            _curSrc = sds;
            UpdateState();
        }

        /// <summary>
        /// Refills the choices, selects the source's series name (adding it when the workspace
        /// no longer has it) and shows whether it is valid.
        /// </summary>
        public void UpdateState()
        {
            if (_curSrc == null || _scenario == null)
                return;
            _updating = true;
            _cbxSeries.InitSelectionItems(GetSeriesNames(), true);
            _cbxSeries.SetSelection(_curSrc.SeriesName, true);
            _updating = false;
            _vtt.SetValidation(_cbxSeries, _curSrc.ValidSpatialDataSource(_scenario, _allowUnspecified));
        }

        private List<string> GetSeriesNames()
        {
            WorkspaceManager wsm = _scenario.WSMgr;
            List<string> names = new List<string>();
            if (_curSrc.SeriesType == SeriesType.HexMap || _curSrc.SeriesType == SeriesType.Persisted)
                names.AddRange(wsm.HMMgr.GeneratorInputNames(_scenario, _allowPopulationAsInput));
            else if (wsm.GetManager(_curSrc.SeriesType) != null)
                names.AddRange(wsm.GetManager(_curSrc.SeriesType).SeriesNames);
            // Names of data that the scenario's own events persist are valid as well.
            if (_curSrc.SeriesType == SeriesType.Persisted)
                names.AddRange(_scenario.GetPersistantDataNames());
            if (_curSrc.SeriesType == SeriesType.StreamNetwork)
                names.AddRange(_scenario.GetPersistantStreamDataNames());
            return names;
        }

        private void _cbxSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updating || _curSrc == null)
                return;
            _curSrc.SetSeriesName(_cbxSeries.GetSelectionText(), _scenario);
            _vtt.SetValidation(_cbxSeries, _curSrc.ValidSpatialDataSource(_scenario, _allowUnspecified));
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        private void _cbxSeries_MouseEnter(object sender, EventArgs e)
        {
            string tipText = _vtt.GetToolTip(_cbxSeries);
            if (tipText != "")
            {
                _vtt.Active = true;
                _vtt.Show(tipText, _cbxSeries);
            }
        }

        private void _cbxSeries_MouseLeave(object sender, EventArgs e)
        {
            if (_vtt.Active)
                _vtt.Hide(_cbxSeries);
            _vtt.Active = false;
        }
    }
}
