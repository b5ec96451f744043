using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpatialGraphics;
using HexSimDomain;

namespace HexSimViewer
{
    /// <summary>
    /// The viewer's main window: the map view, the overview over its corner and the status strip,
    /// played back from one results log by SimViewerEngine through the engine's own keys and mouse.
    /// </summary>
    internal class SimViewerForm : Form
    {
        private GridViewCtrl _gvc;
        private NavViewCtrl _nvc;
        private StatusStrip _stsMain;
        private GridGraphics _gg;
        private NavGraphics _ng;
        private PvizFromLogFile _source;
        private SimViewerEngine _engine;

        /// <summary>
        /// The grid is the one in the log's header. LogFile throws an IOException for a missing log
        /// or one without a header.
        /// </summary>
        public SimViewerForm(string logFile)
        {
            LogFile log = new LogFile(logFile);
            GridGeometry grid = new GridGeometry(log.Header.Rows, log.Header.Columns, log.Header.Narrow);
            log.Close();
            InitializeComponent();
            this.Text = "HexSimViewer - " + Path.GetFileName(logFile);
            _gg = new GridGraphics(_gvc, grid);
            _ng = new NavGraphics(_nvc);
            _source = new PvizFromLogFile(logFile);
            _engine = new SimViewerEngine(_gg, _ng, _stsMain, _source);
            _engine.InitializeData();
            _gg.InitDisplay();
            _ng.InitDisplay(_gg.CenterHexId, _gg.Grid);
            // The log's first population is shown, with all its trait combinations.
            _engine.PopulationToUse = _source.GetPopulationsUsed().Values[0];
            _engine.SelectTraitsInPlaybackData(_engine.PopulationToUse, null, null);
            // Every kind of record a log file plays back passes the filter.
            LogFileFilter filter = new LogFileFilter();
            filter.AddFilter(PvizRecordType.SpatialDataSeries);
            filter.AddFilter(PvizRecordType.Group);
            filter.AddFilter(PvizRecordType.TraitCount);
            filter.AddFilter(PvizRecordType.Interaction);
            filter.AddFilter(PvizRecordType.MovePath);
            _engine.SetFilter(filter);
            // The key handler wiring takes the mouse handlers too.
            _engine.WireKeydownHandler();
            _engine.UpdateClockDisp(_engine.Step);
            _engine.UpdateStatusLine();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _engine.StopPlayback();
            _source.CloseFile();
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this._gvc = new GridViewCtrl();
            this._nvc = new NavViewCtrl();
            this._stsMain = new StatusStrip();
            this.SuspendLayout();
            //
            // _gvc
            //
            this._gvc.Dock = DockStyle.Fill;
            this._gvc.Name = "_gvc";
            //
            // _nvc
            //
            this._nvc.Location = new Point(15, 15);
            this._nvc.Name = "_nvc";
            //
            // _stsMain
            //
            this._stsMain.Name = "_stsMain";
            //
            // SimViewerForm
            //
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this._nvc);
            this.Controls.Add(this._gvc);
            this.Controls.Add(this._stsMain);
            this.ActiveControl = this._gvc;
            this.Name = "SimViewerForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
