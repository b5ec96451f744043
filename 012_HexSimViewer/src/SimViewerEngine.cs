/*
 * Plays back a stream of simulation visualization records into two linked hexagon displays, a main
 * grid view (_gg) and a smaller navigation view (_ng), and keeps a status strip in step with them.
 * The stepping methods pull PvizData records from the IHexSimViewerSource in a loop and hand each
 * one to its ProcessData with this engine as the IPvizProcessor, so the Do* methods below receive
 * the record contents and update group lists, colour maps, move paths and the clock on both views.
 * Two internal events, GridChanged and ClockChanged, are wired in the constructor to handlers that
 * redraw the views and refresh the labels. The flags _inPlayback, _clearMoves and _clearGroupList
 * are shared by the stepping loops and the callbacks: a clock record arms them so the next group,
 * trait or path record starts from empty buffers. InitializeData must run before stepping or
 * colour records arrive, because it creates the population name map and the header colour list
 * that those paths use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using SpatialGraphics;
using HexSimDomain;

namespace HexSimViewer
{
    #region SimViewerEngine class
    /// <summary>
    /// Implements IPvizProcessor so that data records can report groups, traits, paths,
    /// explorations and clock ticks back through the public Do* methods.
    /// </summary>
    internal class SimViewerEngine : IPvizProcessor
    {
        #region Delegates
        public delegate void GridChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised after zoom changes and resets; the constructor subscribes UpdateGridHandler,
        /// which redraws both views and rewrites the row and column labels.
        /// </summary>
        public event GridChangedEventHandler GridChanged;
        protected virtual void OnGridChanged(EventArgs e)
        {
            // With no subscriber the event field is null and raising it is skipped.
            if (GridChanged != null)
            {
                GridChanged(this, e);
            }
        }
        //
        public delegate void ClockChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised on clock records, individual stepping, explorations and resets;
        /// UpdateClockHandler rewrites the replicate, year and individual labels from the current
        /// Step.
        /// </summary>
        public event ClockChangedEventHandler ClockChanged;
        protected virtual void OnClockChanged(EventArgs e)
        {
            if (ClockChanged != null)
            {
                ClockChanged(this, e);
            }
        }
        #endregion
        #region Properties
        public uint Replicate { get { return _rep; } }
        public uint Step { get { return _timeStep; } }
        /// <summary>
        /// Record callbacks compare each record's popId with this value and ignore records for any
        /// other population.
        /// </summary>
        public uint PopulationToUse 
        { 
            get { return _populationToUse; } 
            set { _populationToUse = value; } 
        }
        public bool InPlayback { get { return _inPlayback; } }
        public HexMapSeries Series { get { return _series; } }
        public BarrierSeries BSeries { get { return _bSeries; } }
        /// <summary>
        /// One less than the stored time step, held at 0 when the step is 0; for example step 5
        /// gives 4. The jump dialog is seeded with this value.
        /// </summary>
        public uint VisibleYear { get { return _timeStep >= 1 ? _timeStep - 1 : 0; } }
        /// <summary>
        /// Set to -1 by ResetPlayback and to the individual of the latest path, exploration or
        /// range record drawn; shown as "i.N" on the status strip in individual mode.
        /// </summary>
        public long IndivId { get { return _indivId; } set { _indivId = value; } }
        public uint IndivHexId { get { return _indivHexId; } }
        public int MaxHexWidth { get { return _maxHexWidth; } }
        public int MinHexWidth { get { return _minHexWidth; } }
        /// <summary>
        /// When true, both DoExploration overloads and DoRange return at once; EnterInitialState
        /// sets it back to false.
        /// </summary>
        public bool IgnoreExplore { get { return _ignoreExplore; } set { _ignoreExplore = value; } }
        /// <summary>
        /// In individual mode StepNYears also counts exploration and move-path records as steps,
        /// and the status strip shows the individual id.
        /// </summary>
        public bool ByIndiv { get { return _byIndiv; } set { _byIndiv = value; } }
        /// <summary>
        /// Mouse handlers on the grid view return early unless the grid has at least one row and
        /// one column.
        /// </summary>
        private bool HasGeometry 
        {
            get { return (_gg.Rows > 0 && _gg.Cols > 0); }
        }
        //
        public IHexSimViewerSource ViewerSource { get { return _fe; } set { _fe = value; } }
        public ToolStripProgressBar ProgressBar { get { return _tsProgressBar; } }
        public bool Running { get { return _running; } }
        public bool AtEnd { get { return _atEnd; } }
        public string ScenarioName { get { return _fe.GetScenarioName(); } }
        /// <summary>
        /// Zoom limits and step in pixels: IncreaseHexWidth adds 8 while the width is below 64,
        /// DecreaseHexWidth subtracts 8 while it is above 8.
        /// </summary>
        private readonly int _maxHexWidth = 64;
        private readonly int _minHexWidth = 8;
        private readonly int _hexWidthInc = 8;
        /// <summary>
        /// Quoted in error messages; EnterInitialState resets it to an empty string.
        /// </summary>
        private string _pvizFullName = "";
        private GridGraphics _gg;
        private NavGraphics _ng;
        private IHexSimViewerSource _fe;
        //
        private bool _inPlayback = false;
        private bool _byIndiv = false;
        /// <summary>
        /// When true, the next move-path, exploration or range record clears the paths already
        /// drawn before adding its own; clock records and DoEnd set it, drawing records clear it.
        /// </summary>
        private bool _clearMoves = true;
        /// <summary>
        /// When true, the next group, trait, interaction, path, exploration or range record
        /// replaces both group lists with empty ones before colouring; DoSimClock sets it when its
        /// clear argument is false.
        /// </summary>
        private bool _clearGroupList = true;
        private bool _ignoreExplore = false;
        private long _indivId;
        private uint _indivHexId;
        //
        private Cursor _saveCursor;
        private uint _rep;
        private uint _timeStep;
        private uint _event;
        //
        // for grid data display
        private HexMapSeries _series;
        private BarrierSeries _bSeries;
        //
        private Dictionary<string, uint> _populationNameMap;
        private uint _populationToUse;
        /// <summary>
        /// Highest colour index reached by trait and interaction records since the group list was
        /// last reset; used to scale the gradient colour map.
        /// </summary>
        private uint _maxTraitColor = 0;
        private uint _maxColor = 0;
        /// <summary>
        /// Per-hex running sum of trait weights, keyed by hex id; rebuilt each time DoTrait starts
        /// a new group list.
        /// </summary>
        private SortedList<uint, float> _currentTraitCounts;
        // track keyframe initial colors and group list
        private SortedList<uint, Color> _hdrColorList;
        private IColorMap _groupColors;
        // Status bar
        private StatusStrip _stsStrip;
        private ToolStripStatusLabel _tslblProgress;
        private ToolStripProgressBar _tsProgressBar;
        private ToolStripStatusLabel _tslblRows;
        private ToolStripStatusLabel _tslblCols;
        private ToolStripStatusLabel _tslblFiller;
        private ToolStripStatusLabel _tslblRep;
        private ToolStripStatusLabel _tslblYear;
        private ToolStripStatusLabel _tslblStep;
        //
        private bool _running = false;
        private bool _atEnd = false;
        #endregion
        #region Constructors and wiring/unwiring
        /// <summary>
        /// Starts at replicate 1, step 0, builds the status labels and fills the strip; it does not
        /// call InitializeData or wire any mouse or key handler.
        /// </summary>
        public SimViewerEngine(
            GridGraphics gg, NavGraphics ng, StatusStrip statusBar, 
            IHexSimViewerSource source)
        {
            _gg = gg;
            _ng = ng;
            _stsStrip = statusBar;
            _rep = 1;
            _timeStep = 0;
            _fe = source;
            // wire up my delegates
            this.GridChanged += new GridChangedEventHandler(UpdateGridHandler);
            this.ClockChanged += new ClockChangedEventHandler(UpdateClockHandler);
            this._tslblProgress = new ToolStripStatusLabel("Loading File ");
            this._tsProgressBar = new ToolStripProgressBar();
            this._tslblRows = new ToolStripStatusLabel("Rows: ");
            this._tslblCols = new ToolStripStatusLabel("Columns: ");
            this._tslblFiller = new ToolStripStatusLabel("");
            this._tslblFiller.TextAlign = ContentAlignment.MiddleCenter;
            // Spring lets the empty filler take up spare width, which pushes the replicate, year
            // and step labels to the right end of the strip.
            this._tslblFiller.Spring = true;
            this._tslblRep = new ToolStripStatusLabel("Rep: ");
            this._tslblYear = new ToolStripStatusLabel("Year: ");
            this._tslblStep = new ToolStripStatusLabel("Step: ");
            SetupStatusBarForVisualization();
        }
        //
        public void WireMouseHandler()
        {
            _ng.NVC.MouseDown += new System.Windows.Forms.MouseEventHandler(this._nvc_MouseDown);
            _ng.NVC.MouseUp += new System.Windows.Forms.MouseEventHandler(this._nvc_MouseUp);
            _gg.GVC.MouseClick += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseClick);
            _gg.GVC.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDoubleClick);
            _gg.GVC.MouseDown += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDown);
            _gg.GVC.MouseUp += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseUp);
        }
        public void UnwireMouseHandler()
        {
            // Removal with a new delegate works because delegates compare equal when they share
            // target and method.
            _ng.NVC.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._nvc_MouseDown);
            _ng.NVC.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._nvc_MouseUp);
            _gg.GVC.MouseClick -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseClick);
            _gg.GVC.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDoubleClick);
            _gg.GVC.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDown);
            _gg.GVC.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseUp);
        }
        //
        public void WireKeydownHandler()
        {
            _ng.NVC.MouseDown += new System.Windows.Forms.MouseEventHandler(this._nvc_MouseDown);
            _ng.NVC.MouseUp += new System.Windows.Forms.MouseEventHandler(this._nvc_MouseUp);

            _gg.GVC.KeyDown += new System.Windows.Forms.KeyEventHandler(this._gvc_KeyDown);
            _gg.GVC.MouseClick += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseClick);
            _gg.GVC.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDoubleClick);
            _gg.GVC.MouseDown += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDown);
            _gg.GVC.MouseUp += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseUp);
        }
        /// <summary>
        /// Detaches handlers attached by WireKeydownHandler; call it before switching modes so a
        /// handler is not attached twice.
        /// </summary>
        public void UnwireKeydownHandler()
        {
            _ng.NVC.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._nvc_MouseDown);
            _ng.NVC.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._nvc_MouseUp);

            _gg.GVC.KeyDown -= new System.Windows.Forms.KeyEventHandler(this._gvc_KeyDown);
            _gg.GVC.MouseClick -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseClick);
            _gg.GVC.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDown);
            _gg.GVC.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseUp);
        }
        /// <summary>
        /// Viewer mode: the same mouse handlers plus _gvc_Viewer_KeyDown, which only pans and
        /// zooms.
        /// </summary>
        public void WireViewerKeydownHandler()
        {
            _ng.NVC.MouseDown += new System.Windows.Forms.MouseEventHandler(this._nvc_MouseDown);
            _ng.NVC.MouseUp += new System.Windows.Forms.MouseEventHandler(this._nvc_MouseUp);

            _gg.GVC.KeyDown += new System.Windows.Forms.KeyEventHandler(this._gvc_Viewer_KeyDown);
            _gg.GVC.MouseClick += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseClick);
            _gg.GVC.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDoubleClick);
            _gg.GVC.MouseDown += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDown);
            _gg.GVC.MouseUp += new System.Windows.Forms.MouseEventHandler(this._gvc_MouseUp);
        }
        public void UnwireViewerKeydownHandler()
        {
            _ng.NVC.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._nvc_MouseDown);
            _ng.NVC.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._nvc_MouseUp);

            _gg.GVC.KeyDown -= new System.Windows.Forms.KeyEventHandler(this._gvc_Viewer_KeyDown);
            _gg.GVC.MouseClick -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseClick);
            _gg.GVC.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDoubleClick);
            _gg.GVC.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseDown);
            _gg.GVC.MouseUp -= new System.Windows.Forms.MouseEventHandler(this._gvc_MouseUp);
        }
            #endregion
        #region StatusBar Setup
        /// <summary>
        /// Empties the strip and adds the labels in a fixed left-to-right order, then hides the
        /// progress label and bar until a load enables them.
        /// </summary>
        public void SetupStatusBarForVisualization()
        {
            _stsStrip.Items.Clear();
            _stsStrip.Items.Add(_tslblProgress);
            _stsStrip.Items.Add(_tsProgressBar);
            _stsStrip.Items.Add(_tslblRows);
            _stsStrip.Items.Add(_tslblCols);
            _stsStrip.Items.Add(_tslblFiller);
            _stsStrip.Items.Add(_tslblRep);
            _stsStrip.Items.Add(_tslblYear);
            _stsStrip.Items.Add(_tslblStep);
            ToggleProgressBar(false);
        }
        /// <summary>
        /// Appends the row and column labels to whatever the strip already holds, without clearing
        /// it.
        /// </summary>
        public void SetupStatusBarForViewing()
        {
            _stsStrip.Items.Add(_tslblRows);
            _stsStrip.Items.Add(_tslblCols);
        }
        //
        public void InitializeData()
        {
            _hdrColorList = new SortedList<uint, Color>();
            _populationNameMap = new Dictionary<string, uint>();
        }
        #endregion
        #region ControlPanel API
        public bool Ready()
        {
            return (_fe != null);
        }
        /// <summary>
        /// Reads records until playback is stopped, the source runs dry, or an end record has been
        /// processed; a null record is treated as unreadable data.
        /// </summary>
        public void StepToEnd()
        {
            // Returns at once if a playback loop is already running, for example when E is pressed
            // again while DoEvents is pumping keys.
            if (!EnterPlaybackState()) return;
            _populationNameMap.Clear();
            _running = true;
            while (_inPlayback && _fe.DataAvailable)
            {
                PvizData pvd = _fe.GetData();
                if (pvd == null)
                {
                    // DoPvizError closes the source and ends playback itself, so the loop returns
                    // without the cleanup below.
                    DoPvizError();
                    return;
                }
                ProcessPvizData(pvd);
                if (pvd is PvizEnd) break;
                // Pumps pending UI messages so the view repaints and keys such as S can call
                // StopPlayback, which ends this loop on its next check.
                Application.DoEvents();
            }
            _running = false;
            ExitPlaybackState();
        }
        /// <summary>
        /// Advances until nYears counted records have been processed. A clock record counts as one
        /// and redraws; in individual mode exploration and move-path records also count, so
        /// StepNYears(1) with ByIndiv true stops after the next individual's record instead of
        /// after a whole year.
        /// </summary>
        public void StepNYears(uint nYears)
        {
            // nYears is unsigned, so only 0 takes this branch.
            if (nYears < 1) return;  // no-op
            if (!EnterPlaybackState()) return;
            _populationNameMap.Clear();
            int yearsPassed = 0;
            while (_inPlayback && _fe.DataAvailable && yearsPassed < nYears)
            {
                PvizData pvd = _fe.GetData();
                if (pvd == null)
                {
                    DoPvizError();
                    return;
                }
                ProcessPvizData(pvd);
                if (pvd is PvizSimClock)
                {
                    yearsPassed++;
                    UpdateGridViews();
                }
                // The deprecated exploration record counts as a step but, unlike the newer records
                // below, triggers no clock event or redraw here.
                if (pvd is Pviz_deprecatedExploration && _byIndiv)
                {
                    yearsPassed++;
                }
                if (pvd is PvizExploration && _byIndiv)
                {
                    yearsPassed++;
                    OnClockChanged(new EventArgs());
                    UpdateGridViews();
                }
                if (pvd is PvizMovepath && _byIndiv)
                {
                    yearsPassed++;
                    OnClockChanged(new EventArgs());
                    UpdateGridViews();
                }
                if (pvd is PvizEnd)
                {
                    break;
                }
                Application.DoEvents();
            }
            // Ends playback after the counted records, the end record or an exhausted source.
            ExitPlaybackState();
        }
        /// <summary>
        /// Stops any running playback, asks the source to seek, clears paths and leaves individual
        /// mode, then plays forward so the display is rebuilt at the new position. The result is
        /// true in every path shown.
        /// </summary>
        public MethodResult JumpToStep(uint rep, uint step)
        {
            if (_inPlayback) StopPlayback();
            _fe.SetReplicateAndStep(rep, step);
            _gg.ClearAllMovepaths();
            // False keeps the paths drawn by the first records after the seek from being wiped by
            // the next clock-armed clear before they are shown.
            _clearMoves = false;
            _byIndiv = false;
            // move till new position is reached
            if (_fe is PvizFromLogFile)
            {
                StepNYears(1); // log file moves forward one year at time
            }
            else
            {
                StepNYears(2); // pviz move forward two years at time
            }
            return new MethodResult(true);
        }
        public void ExitPlaybackState()
        {
            _inPlayback = false;
        }
        /// <summary>
        /// Replaces both group lists with empty ones and removes the move paths from the main view.
        /// </summary>
        public void ResetBuffers()
        {
            _gg.GroupList = new SortedList<uint, uint>();
            _ng.GroupList = new SortedList<uint, uint>();
            _gg.ClearAllMovepaths();
        }
        /// <summary>
        /// Rewinds the source and restores the start state: replicate 1, step 0, no individual,
        /// header colours and empty group lists, then reloads spatial data for step 0 and raises
        /// both events so the views and labels redraw.
        /// </summary>
        public MethodResult ResetPlayback()
        {
            if (_inPlayback == true)
            {
                string msg = "Cannot Reset while playback running\n" +
                    ".First Stop playback, then Reset.";
                return new MethodResult(false, msg);
            }
            // No source means nothing to rewind; this counts as success.
            if (_fe == null) return new MethodResult(true);
            _fe.RewindFile();
            _atEnd = false;
            _rep = 1;
            _timeStep = 0;
            _indivId = -1;
            _indivHexId = 0;
            _clearMoves = true;
            // With step 0, GetCurrentStepNum falls back to the earliest entry unless one of the
            // later entries is 0, so the first habitat layer is shown.
            SetHabitatData(this._series, _timeStep);
            SetBarrierData(this._bSeries, _timeStep);
            _gg.ColorList = this._hdrColorList;
            _gg.GroupList = new SortedList<uint, uint>();
            _gg.ClearAllMovepaths();
            _ng.ColorList = this._hdrColorList;
            _ng.GroupList = new SortedList<uint, uint>();
            OnGridChanged(new EventArgs());
            OnClockChanged(new EventArgs());
            return new MethodResult(true);
        }
        public void StopPlayback()
        {
            _inPlayback = false;
        }
        /// <summary>
        /// Suspending graphics around the width change gives one redraw, and the final CenterAtHex
        /// keeps the hex under the navigation marker in the middle. For example 16 becomes 24; at
        /// 64 the width stays 64.
        /// </summary>
        public void IncreaseHexWidth()
        {
            _gg.SuspendGraphicsUpdate();
            int curWidth = _gg.HexWidth;
            if (curWidth < this._maxHexWidth)
            {
                curWidth += this._hexWidthInc;
            }
            _gg.HexWidth = curWidth;
            OnGridChanged(new EventArgs());
            _gg.ResumeGraphicsUpdate();
            CenterAtHex();
        }
        /// <summary>
        /// Same pattern as IncreaseHexWidth in the other direction; 16 becomes 8, and at 8 the
        /// width stays 8.
        /// </summary>
        public void DecreaseHexWidth()
        {
            _gg.SuspendGraphicsUpdate();
            int curWidth = _gg.HexWidth;
            if (curWidth > this._minHexWidth)
            {
                curWidth -= this._hexWidthInc;
            }
            _gg.HexWidth = curWidth;
            OnGridChanged(new EventArgs());
            _gg.ResumeGraphicsUpdate();
            CenterAtHex();
        }
        #endregion
        #region Spatial Data Display Interface
        /// <summary>
        /// Drops both habitat and barrier series, redraws both views and raises ClockChanged to
        /// refresh the labels.
        /// </summary>
        public void ClearSeriesData()
        {
            _series = null;
            ClearHabitatData();
            _bSeries = null;
            ClearBarrierData();
            UpdateGridViews();
            OnClockChanged(new EventArgs());
        }

        public void ClearHabitatData()
        {
            _series = null;
            _gg.ClearHabitatData();
            _ng.ClearHabitatData();
        }
        //
        public void ClearMoveAndGroupData()
        {
            _gg.ClearAllMovepaths();
            _gg.GroupList = new SortedList<uint, uint>();
            _ng.GroupList = new SortedList<uint, uint>();
            UpdateGridViews();
        }
        //
        public void SetHabitatData(HexMapSeries series, uint seriesStep)
        {
            _series = series;
            if (series == null) return;
            uint stepNum = GetCurrentStepNum(SeriesType.HexMap, series, seriesStep);
            SpatialDataAndColor dac = new SpatialDataAndColor(series, stepNum, _gg.Grid);
            _gg.SetHabitatData(dac);
            _ng.SetHabitatData(dac);
        }
        //
        public void DisplayHexmap(HexMap hexmap, float[] scores, GridGeometry grid)
        {
            SpatialDataAndColor dac = new SpatialDataAndColor(hexmap, scores, grid);
            _gg.SetHabitatData(dac);
            _ng.SetHabitatData(dac);
        }
        //
        public void ClearBarrierData()
        {
            _bSeries = null;
            _gg.Barriers = null;
            _ng.Barriers = null;
        }
        //
        public void SetBarrierData(BarrierSeries series, uint seriesStep)
        {
            _bSeries = series;
            if (series == null) return;
            uint stepNum = GetCurrentStepNum(SeriesType.Barrier, series, seriesStep);
            EdgeBarriers barriers = _bSeries.LocateTimeStep(stepNum, false);
            if (barriers != null)
            {
                MethodResult rslt = barriers.LoadFromFile(barriers.TimeStepPath, false);
                if (rslt == false)
                {
                    MessageBox.Show(
                        rslt.Text, "Barrier Data Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    barriers = null;
                }
            }
            if (barriers != null) _gg.Barriers = barriers;
            if (_gg.Barriers != null) _ng.Barriers = barriers;
        }
        #endregion
        #region spatial data processing
        //
        public uint GetCurrentStepNum(SeriesType seriesType, ISpatialDataSeries series, uint year)
        {
            // map visualization timeStep to equivalent cyclic time step
            uint equivalent = EquivalentCyclicTimeStep(seriesType, series.Name, year);
            IList<uint> steps = series.TimeSteps;
            int index = steps.Count - 1;
            while (index > 0 && steps[index] > equivalent)
            {
                index--;
            }
            return steps[index];
        }
        //
        public uint EquivalentCyclicTimeStep(SeriesType seriesType, string seriesName, uint tVal)
        {
            uint cycleLength = 0;
            if (_fe != null)
            {
                if (seriesType == SeriesType.HexMap)
                {
                    Dictionary<string, PvizSpatialDataSeries> sdUsed = _fe.GetSpatialDataUsed();
                    if (sdUsed.ContainsKey(seriesName))
                    {
                        cycleLength = sdUsed[seriesName].CycleLength;
                    }
                }
                else if (seriesType == SeriesType.Barrier)
                {
                    Dictionary<string, PvizSpatialDataSeries> sdUsed = _fe.GetBarriersUsed();
                    if (sdUsed.ContainsKey(seriesName))
                    {
                        cycleLength = sdUsed[seriesName].CycleLength;
                    }
                }
            }
            if (cycleLength > 1)
            {
                // Years below the cycle length pass through; later years wrap into 1 through
                // cycleLength. With a cycle of 12: 5 stays 5, 12 gives ((11 % 12) + 1) = 12, 13
                // gives 1, and 25 gives 1.
                uint timeStep = tVal < cycleLength ? 
                    tVal :
                    ((tVal - 1) % cycleLength) + 1;
                return timeStep;
            }
            return tVal;
        }
        #endregion
        #region trait selection and filter for playback data
        /// <summary>
        /// These three methods forward trait selection, filtering and record-type queries straight
        /// to the source, so they require ViewerSource to be set.
        /// </summary>
        public void SelectTraitsInPlaybackData(uint popId, List<string> traits, List<ulong> indices)
        {
            _fe.SelectTraitsInPlaybackData(popId, traits, indices);
        }
        public void SetFilter(LogFileFilter filter)
        {
            _fe.SetFilter(filter);
        }
        public List<PvizRecordType> GetRecordTypes()
        {
            return _fe.GetRecordTypes();
        }
        #endregion
        #region Accessibility colors
        /// <summary>
        /// Gradient maps are used by trait and interaction records, scaled to the highest colour
        /// index seen.
        /// </summary>
        public IColorMap GetGradientColors()
        {
            return new GradientColorMap();
        }
        public IColorMap GetGradientColors(uint maxValue)
        {
            return new GradientColorMap(maxValue);
        }
        #endregion
        #region StatusBar controls
        /// <summary>
        /// Shows or hides the loading label and progress bar together and repaints the strip at
        /// once.
        /// </summary>
        public void ToggleProgressBar(bool isEnabled)
        {
            _tslblProgress.Enabled = isEnabled;
            _tslblProgress.Visible = isEnabled;
            _tsProgressBar.Enabled = isEnabled;
            _tsProgressBar.Visible = isEnabled;
            _stsStrip.Refresh();
        }
        #endregion
        #region IPvizProcessor Members
        public void DoDefaultAction(PvizData pvd)
        {
            if (pvd is PvizMovepath || pvd is PvizExploration)
            {
            }
        }
        public void DoPvizError()
        {
            DoPvizError(null);
        }
        /// <summary>
        /// Closes the source and ends playback, writes back the replicate, year and step label text
        /// saved on entry, marks the rows label "ERROR!" with the file name beside it, and shows
        /// the message. It then resets the display through EnterInitialState and refreshes the
        /// status line; both of those rewrite labels when a grid exists.
        /// </summary>
        private void DoPvizError(string message)
        {
            string rep = this._tslblRep.Text;
            string y = this._tslblYear.Text;
            string t = this._tslblStep.Text;
            string w = this._pvizFullName;
            // Without a caller message the text quotes the replicate and step reached and the file
            // name.
            string msg = message != null ?
                message :
                "Playback halted at replicate: " + Replicate + ", time step: " + Step +
                "\nCannot read correct data from:\n\"" + w + "\"\n" +
                "Open a different file or exit the application.\n";
            if (_fe != null)
            {
                _fe.CloseFile();
            }
            ExitPlaybackState();
            this._tslblRep.Text = rep;
            this._tslblYear.Text = y;
            this._tslblStep.Text = t;
            this._tslblRows.Text = "ERROR!";
            this._tslblCols.Text = w;
            MessageBox.Show(msg, "Visualization Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            EnterInitialState();
            UpdateStatusLine();
        }
        //
        public void DoEnd()
        {
            _atEnd = true;
            SetHabitatData(this._series, _timeStep);
            SetBarrierData(this._bSeries, _timeStep);
            OnClockChanged(new EventArgs());
            UpdateGridViews();
            _clearMoves = true;
            ExitPlaybackState();
        }
        /// <summary>
        /// Builds one GroupColors map from the record's list and puts it and the list on both
        /// views. The first non-empty list is kept as the header list that ResetPlayback restores;
        /// _hdrColorList must already exist from InitializeData.
        /// </summary>
        public void DoColors(SortedList<uint, Color> colorList)
        {
            _groupColors = new GroupColors(colorList);
            _gg.ColorMap = _groupColors;
            _ng.ColorMap = _groupColors;
            _gg.ColorList = colorList;
            _ng.ColorList = colorList;
            if (_hdrColorList.Count < 1) _hdrColorList = colorList;
        }
        /// <summary>
        /// Clears the main view's paths for any population, then, for the chosen population only,
        /// paints each listed hex with the group colour index. The first group record after an
        /// arming clock record starts both group lists afresh and restores the group colour map.
        /// </summary>
        public void DoGroup(uint popId, List<uint> hexagons, byte index)
        {
            _gg.ClearAllMovepaths();
            _clearMoves = false;
            if (popId == _populationToUse)
            {
                if (_clearGroupList == true)
                {
                    _gg.GroupList = new SortedList<uint, uint>();
                    _ng.GroupList = new SortedList<uint, uint>();
                    _gg.ColorMap = _groupColors;
                    _ng.ColorMap = _groupColors;
                    _clearGroupList = false;
                }
                foreach (uint acell in hexagons)
                {
                    _gg.SpecializeHexagonColor(acell, index);
                    _ng.SpecializeHexagonColor(acell, index);
                }
            }
        }
        /// <summary>
        /// Each record spreads a total weight of 1 over its n hexes, and a hex's colour index is
        /// the ceiling of its running sum. A record with 4 hexes adds 0.25 to each; a hex in two
        /// such records sums to 0.5 and gets index 1, and in five records to 1.25 and gets index 2.
        /// </summary>
        public void DoTrait(uint popId, ulong traitIndex, List<uint> hexagons)
        {
            if (popId == _populationToUse && _fe.UsesTraitIndex(traitIndex, popId))
            {
                _gg.ClearAllMovepaths();
                _clearMoves = false;
                // Starting a new group list also resets the per-hex sums and the maximum, so trait
                // colours describe only records since the last clock record.
                if (_clearGroupList == true)
                {
                    _gg.GroupList = new SortedList<uint, uint>();
                    _ng.GroupList = new SortedList<uint, uint>();
                    _clearGroupList = false;
                    _currentTraitCounts = new SortedList<uint, float>();
                    _maxTraitColor = 0;
                    _clearGroupList = false;
                }
                // Covers a trait record that arrives before any list reset has created the
                // dictionary.
                if (_currentTraitCounts == null) _currentTraitCounts = new SortedList<uint, float>();
                int hexCount = hexagons.Count;
                foreach (uint acell in hexagons)
                {
                    if (_currentTraitCounts.ContainsKey(acell))
                    {
                        _currentTraitCounts[acell] += (float)(1.0 / hexCount);
                    }
                    else
                    {
                        _currentTraitCounts[acell] = (float)(1.0 / hexCount);
                    }
                    byte traitValue = (byte)Math.Ceiling(_currentTraitCounts[acell]);
                    if (traitValue > _maxTraitColor) _maxTraitColor = traitValue;
                    _gg.SpecializeHexagonColor(acell, traitValue);
                    _ng.SpecializeHexagonColor(acell, traitValue);
                }
                // The gradient spans at least 5 levels, so a maximum of 2 uses a 5-level scale and
                // a maximum of 9 uses 9.
                uint colorMax = _maxTraitColor < 5 ? 5 : _maxTraitColor;
                _gg.ColorMap = GetGradientColors(colorMax);
                _ng.ColorMap = GetGradientColors(colorMax);
            }
        }
        /// <summary>
        /// Counts interactions per hex for the chosen population: each record adds 1 to the hex's
        /// current colour index on the main view, and both views get the new value. Paths are
        /// cleared for every population.
        /// </summary>
        public void DoInteraction(uint popId, uint hexagon)
        {
            _gg.ClearAllMovepaths();
            _clearMoves = false;
            if (popId == _populationToUse)
            {
                if (_clearGroupList == true)
                {
                    _gg.GroupList = new SortedList<uint, uint>();
                    _ng.GroupList = new SortedList<uint, uint>();
                    _clearGroupList = false;
                    _maxColor = 0;
                    _clearGroupList = false;
                }
                byte traitValue = _gg.GetHexagonColor(hexagon);
                // The byte cast wraps 255 back to 0.
                traitValue = (byte)(traitValue + 1);
                if (traitValue > _maxColor) _maxColor = traitValue;
                _gg.SpecializeHexagonColor(hexagon, traitValue);
                _ng.SpecializeHexagonColor(hexagon, traitValue);
                // As in DoTrait, the gradient has at least 5 levels.
                uint colorMax = _maxColor < 5 ? 5 : _maxColor;
                _gg.ColorMap = GetGradientColors(colorMax);
                _ng.ColorMap = GetGradientColors(colorMax);
            }
        }
        /// <summary>
        /// Replaces both group lists with the given values, each truncated toward zero (2.9 becomes
        /// 2), and installs the caller's colour map; the clear flags are left as they are.
        /// </summary>
        public void DoHexagons(SortedList<uint, float> hexValues, IColorMap colors)
        {
            SortedList<uint, uint> grpDat = new SortedList<uint, uint>();
            foreach (uint acell in hexValues.Keys)
            {
                grpDat[acell] = (uint)hexValues[acell];
            }
            _gg.GroupList = grpDat;
            _gg.ColorMap = colors;
            _ng.GroupList = grpDat;
            _ng.ColorMap = colors;
        }
        //
        public void DoMovePath(uint indivId, uint popId, ulong traitIndex, uint[] theMovepath)
        {
            if (popId == _populationToUse && _fe.UsesTraitIndex(traitIndex, popId))
            {
                if (_clearGroupList == true)
                {
                    _gg.GroupList = new SortedList<uint, uint>();
                    _ng.GroupList = new SortedList<uint, uint>();
                    _clearGroupList = false;
                }
                if (_clearMoves == true)
                {
                    _gg.ClearAllMovepaths();
                    _clearMoves = false;
                }
                uint[] toPath;
                // A path with no elements stops playback and throws; StepNYears and StepToEnd do
                // not catch it, so it reaches their caller.
                if (theMovepath.Length < 1)
                {
                    string msg = "File: \"" + _pvizFullName + "\"\n" +
                        "Contains a movepath record with no path data.\n" +
                        "Playback will be stopped; file is probably\n" +
                        "incomplete or contains corrupted data.";
                    StopPlayback();
                    throw new Exception(msg);
                }
                // A path starting with 0 is reduced to its third and fourth elements as a two-hex
                // path, so such a record needs at least four elements.
                if (theMovepath[0] == 0)
                {
                    toPath = new uint[] { theMovepath[2], theMovepath[3] };
                }
                else
                {
                    toPath = theMovepath;
                }
                _indivId = indivId;
                _indivHexId = toPath[0];
                _gg.AddMovepath(toPath);
            }
        }
        /// <summary>
        /// Reads hex ids in batches ended by 0. Batches before the last are painted with colour
        /// index 7; the batch ended by a 0 in the final position becomes a path. Hexes after the
        /// last 0 are not used. For example [5, 6, 0, 7, 8, 0] paints 5 and 6 and draws the path
        /// [8, 7].
        /// </summary>
        public void DoExploration(long id, uint[] exploredPath, uint start, uint end)
        {
            if (_ignoreExplore) return;
            _gg.ClearAllMovepaths();
            _clearMoves = false;
            if (_clearGroupList == true)
            {
                _gg.GroupList = new SortedList<uint, uint>();
                _clearGroupList = false;
            }
            Stack<uint> btch = new Stack<uint>();
            int i = 0;
            foreach (uint acell in exploredPath)
            {
                i++;
                if (acell == 0)
                {
                    if (i == exploredPath.Length)
                    {
                        // Stack.ToArray returns items in pop order, so the path runs from the last
                        // pushed hex back to the first.
                        _gg.AddMovepath(btch.ToArray());
                    }
                    else
                    {
                        foreach (uint hexId in btch)
                        {
                            _gg.SpecializeHexagonColor(hexId, (byte)7);
                        }
                    }
                    btch.Clear();
                }
                else
                {
                    btch.Push(acell);
                }
            }
            // A nonzero start marks the end hex with colour index 8.
            if (start != 0)
            {
                _gg.SpecializeHexagonColor(end, (byte)8);
            }
            _indivId = id;
            _indivHexId = 0;
            // Unlike the other record callbacks, this one raises the clock event and redraws
            // straight away.
            OnClockChanged(new EventArgs());
            UpdateGridViews();
        }
        /// <summary>
        /// The data is a run of blocks, each made of a type, a count and that many hex ids. Type 1
        /// hexes get colour index 8, type 2 hexes index 7 with the first one remembered as the
        /// individual's hex, and type 3 hexes are queued and drawn as one path when the count is
        /// reached. For example [1, 2, 10, 11, 3, 3, 20, 21, 22] colours 10 and 11 and draws the
        /// path 20, 21, 22.
        /// </summary>
        public void DoExploration(long indivId, uint popId, ulong traitIndex, uint[] data)
        {
            if (_ignoreExplore) return;
            if (popId == _populationToUse && _fe.UsesTraitIndex(traitIndex, popId))
            {
                if (_clearMoves == true)
                {
                    _gg.ClearAllMovepaths();
                    _clearMoves = false;
                }
                if (_clearGroupList == true)
                {
                    _gg.GroupList = new SortedList<uint, uint>();
                    _ng.GroupList = new SortedList<uint, uint>();
                    _gg.ColorMap = _groupColors;
                    _ng.ColorMap = _groupColors;
                    _clearGroupList = false;
                }
                Queue<uint> hexBatch = new Queue<uint>();
                uint rec = 0;
                uint batchSize = 0;
                int batchProcessed = 0;
                _indivHexId = 0;
                foreach (uint acell in data)
                {
                    if (rec == 0)
                    {
                        rec = acell;
                    }
                    else if (batchSize == 0)
                    {
                        batchSize = acell;
                    }
                    else
                    {
                        if (rec == 1)
                        {
                            _gg.SpecializeHexagonColor(acell, (byte)8);
                            _ng.SpecializeHexagonColor(acell, (byte)8);
                        }
                        else if (rec == 2)
                        {
                            _gg.SpecializeHexagonColor(acell, (byte)7);
                            _ng.SpecializeHexagonColor(acell, (byte)7);
                            if (_indivHexId == 0) _indivHexId = acell;
                        }
                        else
                        {
                            hexBatch.Enqueue(acell);
                        }
                        batchProcessed++;
                        // When the count is reached the block ends, and the next value is read as
                        // a new type.
                        if (batchProcessed == batchSize)
                        {
                            if (rec == 3)
                            {
                                _gg.AddMovepath(hexBatch.ToArray());
                                hexBatch.Clear();
                            }
                            rec = 0;
                            batchSize = 0;
                            batchProcessed = 0;
                        }
                    }
                }
                _indivId = indivId;
            }
        }
        /// <summary>
        /// Paints every listed hex with colour index 8 on both views for the chosen population and
        /// active trait.
        /// </summary>
        public void DoRange(long indivId, uint popId, ulong traitIndex, uint[] data)
        {
            if (_ignoreExplore) return;
            if (popId == _populationToUse && _fe.UsesTraitIndex(traitIndex, popId))
            {
                if (_clearMoves == true)
                {
                    _gg.ClearAllMovepaths();
                    _clearMoves = false;
                }
                if (_clearGroupList == true)
                {
                    _gg.GroupList = new SortedList<uint, uint>();
                    _ng.GroupList = new SortedList<uint, uint>();
                    _gg.ColorMap = _groupColors;
                    _ng.ColorMap = _groupColors;
                    _clearGroupList = false;
                }
                foreach (uint acell in data)
                {
                    _gg.SpecializeHexagonColor(acell, (byte)8);
                    _ng.SpecializeHexagonColor(acell, (byte)8);
                }
                _indivId = indivId;
            }
        }
        /// <summary>
        /// Reloads habitat and barrier layers for the engine's current _timeStep.
        /// </summary>
        public void DoSpatialDataUpdate(uint step)
        {
            SetHabitatData(this._series, _timeStep);
            SetBarrierData(this._bSeries, _timeStep);
        }
        /// <summary>
        /// The view is drawn and the labels refreshed before the new replicate and step are stored,
        /// so what is painted is the state built since the previous clock record, labelled with
        /// that record's step.
        /// </summary>
        public void DoSimClock(uint rep, uint step, uint eventNum, bool clear)
        {
            OnClockChanged(new EventArgs());
            UpdateGridViews();
            _rep = rep;
            _timeStep = step;
            _event = eventNum;
            _clearMoves = true;
            // With clear set, the group lists are emptied now and no later record empties them
            // again in this step; otherwise the next group-style record does it.
            if (clear == true)
            {
                _gg.GroupList = new SortedList<uint, uint>();
                _ng.GroupList = new SortedList<uint, uint>();
                _gg.ColorMap = _groupColors;
                _ng.ColorMap = _groupColors;
                _clearGroupList = false;
            }
            else
            {
                _clearGroupList = true;
            }
        }
        /// <summary>
        /// Empties paths and group lists on the spot, restores the group colours and refreshes the
        /// labels without redrawing the views.
        /// </summary>
        public void DoClockReset()
        {
            _gg.ClearAllMovepaths();
            _clearMoves = false;
            _gg.GroupList = new SortedList<uint, uint>();
            _ng.GroupList = new SortedList<uint, uint>();
            _gg.ColorMap = _groupColors;
            _ng.ColorMap = _groupColors;
            OnClockChanged(new EventArgs());
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The record's own ProcessData calls back into the Do* methods on this engine;
        /// DefaultAction does nothing.
        /// </summary>
        private void ProcessPvizData(PvizData pvd)
        {
            pvd.ProcessData(this);
            DefaultAction(pvd);
        }
        private void DefaultAction(PvizData pvd)
        {
        }
        /// <summary>
        /// Take actions to ready app for viewer playback.
        /// </summary>
        private bool EnterPlaybackState()
        {
            _atEnd = false;
            if (_inPlayback) return false;
            _inPlayback = true;
            return true;
        }
        /// <summary>
        /// Reinitialises both views when a grid exists, clears the file name, turns exploration
        /// drawing back on and rewrites the clock and status labels.
        /// </summary>
        private void EnterInitialState()
        {
            if (_gg != null && _gg.Grid != null)
            {
                _gg.InitDisplay();
                _ng.InitDisplay(_gg.CenterHexId, _gg.Grid);
            }
            _pvizFullName = "";
            _saveCursor = Cursor.Current;
            this.IgnoreExplore = false;
            UpdateClockDisp(Step);
            UpdateStatusLine();
        }
        /// <summary>
        /// Centres the main view on the navigation view's current hex, then writes back the centre
        /// the main view actually chose so both views agree.
        /// </summary>
        public void CenterAtHex()
        {
            _gg.SuspendGraphicsUpdate();
            _gg.CenterAtHex(_ng.CurrentHexId);
            _ng.CurrentHexId = _gg.CenterHexId;
            _gg.ResumeGraphicsUpdate();
            UpdateGridViews();
            UpdateStatusLine();
        }
        /// <summary>
        /// Same as CenterAtHex() but the target hex is given.
        /// </summary>
        public void CenterAtHex(uint hexId)
        {
            _gg.SuspendGraphicsUpdate();
            _gg.CenterAtHex(hexId);
            _ng.CurrentHexId = _gg.CenterHexId;
            _gg.ResumeGraphicsUpdate();
            UpdateGridViews();
            UpdateStatusLine();
        }
        /// <summary>
        /// Default barrier colour when habitat is loaded and shown, purple otherwise.
        /// </summary>
        private Color GetBarrierColor()
        {
            Color newColor = _series != null && _gg.ShowHabitat == true ?
                EdgeGraphics.DefaultBarrierColor :
                Color.Purple;
            return newColor;
        }
        /// <summary>
        /// Right-click on the main view shows or hides the navigation view; visibility follows the
        /// enabled state.
        /// </summary>
        private void ToggleNavView()
        {
            _ng.NVC.Enabled = !_ng.NVC.Enabled;
            _ng.NVC.Visible = _ng.NVC.Enabled;
        }
        /// <summary>
        /// After panning, the navigation marker moves to the main view's new centre and the row and
        /// column labels are rewritten.
        /// </summary>
        private void ShiftGridView(GridGraphics.ShiftDirection dir, int dist)
        {
            _gg.ShiftView(dir, dist);
            _ng.CurrentHexId = _gg.CenterHexId;
            _ng.Refresh();
            UpdateStatusLine();
        }
        #endregion

        #region Drawing/Status methods
        /// <summary>
        /// Shows replicate and year only when a grid exists; the individual label is shown only in
        /// individual mode. Without a grid all three are hidden and the strip is not repainted.
        /// </summary>
        public void UpdateClockDisp(uint year)
        {
            if (_gg != null && _gg.Grid != null)
            {
                _tslblRep.Visible = true;
                _tslblYear.Visible = true;
                _tslblRep.Text = String.Format("R = {0}", Replicate);
                _tslblYear.Text = String.Format("T = {0}", year);
                _tslblStep.Visible = _byIndiv;
                if (_tslblStep.Visible)
                {
                    _tslblStep.Text = String.Format("i.{0}", IndivId);
                }
            }
            else
            {
                _tslblRep.Visible = false;
                _tslblYear.Visible = false;
                _tslblStep.Visible = false;
                return;
            }
            _stsStrip.Refresh();
        }
        /// <summary>
        /// The navigation view is redrawn only when it is both enabled and visible.
        /// </summary>
        private void UpdateGridViews()
        {
            _gg.Refresh();
            if (_ng.NVC.Enabled && _ng.NVC.Visible)
            {
                _ng.Refresh();
            }
        }
        /// <summary>
        /// Reports the 1-based first visible row and column and the last, held at the grid size.
        /// With UlcRow 0, RowsVisible 20 and 100 rows the label reads "Rows 1-21 of 100"; with
        /// UlcRow 90 the end is held at 100.
        /// </summary>
        public void UpdateStatusLine()
        {

            if (_gg != null && _gg.Grid != null)
            {
                _tslblRows.Visible = true;
                _tslblCols.Visible = true;
                string rStr = "Rows {0}-{1} of {2}";
                int gb = _gg.UlcRow + 1;
                int gf = gb + _gg.RowsVisible;
                if (gf > _gg.Rows) gf = _gg.Rows;
                _tslblRows.Text = String.Format(rStr, gb, gf, _gg.Rows);
                string cStr = "Cols {0}-{1} of {2}";
                gb = _gg.UlcCol + 1;
                gf = gb + _gg.ColsVisible;
                if (gf > _gg.Cols) gf = _gg.Cols;
                _tslblCols.Text = String.Format(cStr, gb, gf, _gg.Cols);
            }
            else
            {
                _tslblRows.Text = "No Grid";
                _tslblCols.Visible = false;
                return;
            }
            _stsStrip.Refresh();
        }
        #endregion

        #region Dialog methods
        /// <summary>
        /// Opens the replicate and step dialog seeded with the current replicate and visible year,
        /// and jumps only when the user confirms.
        /// </summary>
        public void JumpToStep()
        {
            RepStepSelectorDialog rssd = new RepStepSelectorDialog();
            rssd.Replicate = this.Replicate;
            rssd.Step = this.VisibleYear;
            DialogResult rslt = rssd.ShowDialog();
            if (rslt != DialogResult.OK) return;
            uint rep = rssd.Replicate;
            uint step = rssd.Step;
            JumpToStep(rep, step);
        }
        #endregion

        #region Mouse &  Keydown Event Handlers
        // control panel keydown
        private void _gvc_KeyDown(object sender, KeyEventArgs e)
        {
            bool sh = (e.Modifiers & Keys.Shift) == Keys.Shift;
            bool cn = (e.Modifiers & Keys.Control) == Keys.Control;
            int distance = 1;
            switch (e.KeyCode)
            {

                case Keys.E:
                    StepToEnd();
                    break;
                // ByIndiv is set before stepping, so StepNYears(1) stops after the next
                // exploration or move-path record.
                case Keys.I:
                    ByIndiv = true;
                    StepNYears(1);
                    if (sh && this._indivHexId > 0)
                    {
                        _ng.CurrentHexId = _indivHexId;
                        CenterAtHex();
                    }
                    break;
                case Keys.J:
                    JumpToStep();
                    break;
                case Keys.S:
                    StopPlayback();
                    break;
                case Keys.T:
                    ByIndiv = false;
                    StepNYears(1);
                    break;
                case Keys.Z:
                    ResetPlayback();
                    break;
                case Keys.Up:
                    if (cn) distance = _gg.RowsVisible;
                    ShiftGridView(GridGraphics.ShiftDirection.North, distance);
                    break;
                case Keys.Down:
                    if (cn) distance = _gg.RowsVisible;
                    ShiftGridView(GridGraphics.ShiftDirection.South, distance);
                    break;
                case Keys.Left:
                    if (cn) distance = _gg.ColsVisible;
                    ShiftGridView(GridGraphics.ShiftDirection.West, distance);
                    break;
                case Keys.Right:
                    if (cn) distance = _gg.ColsVisible;
                    ShiftGridView(GridGraphics.ShiftDirection.East, distance);
                    break;
                case Keys.OemMinus:
                case Keys.Subtract:
                    DecreaseHexWidth();
                    break;
                case Keys.Oemplus:
                case Keys.Add:
                    IncreaseHexWidth();
                    break;
                case Keys.Oemcomma:
                case Keys.Separator:
                    break;
            }
        }
        // viewer keydown
        private void _gvc_Viewer_KeyDown(object sender, KeyEventArgs e)
        {
            Keys mods = e.Modifiers;
            bool cn = (e.Modifiers & Keys.Control) == Keys.Control;
            int distance = 1;
            switch (e.KeyCode)
            {

                case Keys.Up:
                    if (cn) distance = this._gg.RowsVisible;
                    ShiftGridView(GridGraphics.ShiftDirection.North, distance);
                    break;
                case Keys.Down:
                    if (cn) distance = _gg.RowsVisible;
                    ShiftGridView(GridGraphics.ShiftDirection.South, distance);
                    break;
                case Keys.Left:
                    if (cn) distance = this._gg.ColsVisible;
                    ShiftGridView(GridGraphics.ShiftDirection.West, distance);
                    break;
                case Keys.Right:
                    if (cn) distance = _gg.ColsVisible;
                    ShiftGridView(GridGraphics.ShiftDirection.East, distance);
                    break;
                case Keys.OemMinus:
                case Keys.Subtract:
                    DecreaseHexWidth();
                    break;
                case Keys.Oemplus:
                case Keys.Add:
                    IncreaseHexWidth();
                    break;
                case Keys.Oemcomma:
                case Keys.Separator:
                    break;
            }
        }
        //
        private void _gvc_MouseClick(object sender, MouseEventArgs e)
        {
            if (HasGeometry == false) return;
            if (e.Button == MouseButtons.Right)
            {
                ToggleNavView();
            }
        }
        //
        private void _gvc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (HasGeometry == false) return;
            _gg.SuspendGraphicsUpdate();
            Point hex = _gg.GetHexRowCol(e.X, e.Y);
            uint id = _gg.Grid.GetIndex((uint)hex.Y, (uint)hex.X);
            _gg.CenterAtHex(id);
            _ng.CurrentHexId = _gg.CenterHexId;
            _gg.ResumeGraphicsUpdate();
            UpdateGridViews();
            UpdateStatusLine();
        }
        //
        private void _gvc_MouseDown(object sender, MouseEventArgs e)
        {
            if (HasGeometry == false) return;
            if (e.Button == MouseButtons.Left)
            {
                _gg.HighLightHexagon(e.X, e.Y, true);
            }
        }
        //
        private void _gvc_MouseUp(object sender, MouseEventArgs e)
        {
            _gg.Refresh();
        }
        // navview mouse handlers
        //
        private void _nvc_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(Pens.Black,
                0, 0, _ng.NVC.ClientSize.Width - 1, _ng.NVC.ClientSize.Height - 1);
            _ng.UpdateBitmap();
            _ng.DrawBitmap(e.Graphics);
            if (_ng.CurrentHexId > 0)
            {
                _ng.HighlightHexagon(e.Graphics, _ng.CurrentHexId);
            }
        }
        //
        private void _nvc_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    uint newId = _ng.GetHexId(e.Location);
                    if (newId != 0)
                    {
                        _ng.CurrentHexId = newId;
                    }
                    break;
                case MouseButtons.Right:
                    break;
            }
            CenterAtHex();
        }
        //
        private void _nvc_MouseUp(object sender, MouseEventArgs e)
        {
            _ng.NVC.Invalidate();
        }
        #endregion
        #region Event handlers
        /// <summary>
        /// Reads Step at the moment the event is raised, so during DoSimClock the year shown is
        /// that of the step just finished.
        /// </summary>
        private void UpdateClockHandler(object sender, EventArgs e)
        {
            UpdateClockDisp(Step);
            UpdateStatusLine();
        }
        //
        private void UpdateGridHandler(object sender, EventArgs e)
        {
            UpdateGridViews();
            UpdateStatusLine();
        }
        #endregion
    }
    #endregion
}
