using System;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace HexSimGUI
{
  /// <summary>
  /// Manage storage of session-linked SpatialDataViewer instances. Maintains registration of and
  /// handles disposal of viewer instances.
  /// 
  /// Form instances are bonded to disposal of application threads. Any visible forms would be closed
  /// if the application thread were terminated.
  /// 
  /// Spatial data grid view forms are prone to exceptions which are indicative of programming bugs.
  /// This is generally due to failures to synchronize events of underlying simulation state changes
  /// with the view state.
  /// </summary>
  public class GridViewManager
  {
    private HexSimDomain.HexmapsManager _hmMgr;
    private HexSimDomain.BarriersManager _bMgr;
    private HexSimDomain.StreamNetworksManager _snMgr;
    private HexSimDomain.GridGeometry _grid;
    private HexSimDomain.WorkspaceManager _wsm;

    /// <summary>
    /// Synchronous list all viewer instances, some of which may be concurrently displayed
    /// </summary>
    List<SpatialDataViewer> _viewerWindows;

    #region Public properties and constructor

    /// <summary>
    /// Queried for zero viewer count by application level compressors to see if
    /// form closing should result in process termination.
    /// </summary>
    public bool Empty
    {
      // True once every registered viewer has raised Closed.
      get { return _viewerWindows.Count == 0; }
    }

    /// <summary>
    /// Setter method synchronizes event subscriptions to new session data source manager
    /// </summary>
    public HexSimDomain.WorkspaceManager SDMgr
    {
      // Assigning a workspace resubscribes all events through Initialize, which also stores the
      // value in _wsm.
      set 
      {
        _wsm = value;
        Initialize(_wsm);
      }
      get { return _wsm; }
    }

    /// <summary>
    /// The viewer manager instance should be kept in synch with the session
    /// associated with any viewer instances. Subscribe() and Unsubscribe()
    /// are provided to help keep viewers in synch with session state.
    /// </summary>
    public GridViewManager()
    {
      _viewerWindows = new List<SpatialDataViewer>();
    }

    #endregion

    #region Subscription methods

    public void Initialize(HexSimDomain.WorkspaceManager wsm)
    {
      // Detaches handlers from any previous session's managers before the fields are overwritten,
      // so old managers stop calling into this instance.
      Unsubscribe();
      _wsm = wsm;
      _hmMgr = _wsm.HMMgr;
      _bMgr = _wsm.BMgr;
      _snMgr = _wsm.SNMgr;
      _grid = _wsm.Grid;

      // Every handler added here has a matching removal in Unsubscribe except GridGeometryChanged,
      // which is not removed there.
      _wsm.GridGeometryChanged += new HexSimDomain.WorkspaceManager.GridGeometryChangedEventHandler(wsm_GridGeometryChanged);
      _hmMgr.Renamed += new HexSimDomain.HexmapsManager.RenamedEventHandler(_hmMgr_Renamed);
      _hmMgr.Deleted += new HexSimDomain.HexmapsManager.DeletedEventHandler(_hmMgr_Deleted);
      _bMgr.Deleted += new HexSimDomain.BarriersManager.DeletedEventHandler(_bMgr_Deleted);
      _bMgr.Renamed += new HexSimDomain.BarriersManager.RenamedEventHandler(_bMgr_Renamed);
      _hmMgr.StepDataChanged += new HexSimDomain.HexmapsManager.StepDataChangedEventHandler(_hmMgr_StepDataChanged);
      _snMgr.Deleted += new HexSimDomain.StreamNetworksManager.DeletedEventHandler(_snMgr_Deleted);
      _snMgr.Renamed += new HexSimDomain.StreamNetworksManager.RenamedEventHandler(_snMgr_Renamed);
    }

    public void Unsubscribe()
    {
      // On the first Initialize the managers are still null, so there is nothing to detach.
      if ((_hmMgr == null) || (_bMgr == null)) return;
      _hmMgr.Renamed -= new HexSimDomain.HexmapsManager.RenamedEventHandler(_hmMgr_Renamed);
      _hmMgr.Deleted -= new HexSimDomain.HexmapsManager.DeletedEventHandler(_hmMgr_Deleted);
      _hmMgr.StepDataChanged -= new HexSimDomain.HexmapsManager.StepDataChangedEventHandler(_hmMgr_StepDataChanged);
      _bMgr.Deleted -= new HexSimDomain.BarriersManager.DeletedEventHandler(_bMgr_Deleted);
      _bMgr.Renamed -= new HexSimDomain.BarriersManager.RenamedEventHandler(_bMgr_Renamed);
      _snMgr.Deleted -= new HexSimDomain.StreamNetworksManager.DeletedEventHandler(_snMgr_Deleted);
      _snMgr.Renamed -= new HexSimDomain.StreamNetworksManager.RenamedEventHandler(_snMgr_Renamed);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Present a view of the surface data identified by text key.
    /// 
    /// Constraint: each distinct constructed surface view should be unique,
    /// displaying all views of said surface.
    /// </summary>
    public void OpenViewer(string seriesName, uint seriesStep, HexSimDomain.SeriesType seriesType)
    {
      // Checks that the series step exists before any viewer is looked up or built; on failure
      // only an error box is shown.
      HexSimDomain.MethodResult r = _wsm.HasSeriesStep(seriesName, seriesStep, seriesType);
      if (!r)
      {
        MessageBox.Show(r.Text, "Spatial Data Display Error",
           MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      List<SpatialDataViewer> viewers = FindViewers(seriesName, seriesStep, seriesType);
      
      // Only the first matching viewer is reused, even when several show the same series step.
      SpatialDataViewer viewer = (viewers.Count > 0) ? viewers[0] : null;
      if (null == viewer)
      {
        // The wait cursor covers viewer construction and data loading, and the previous cursor is
        // restored once the viewer is registered.
        Cursor prevCursor = Cursor.Current;
        Cursor.Current = Cursors.WaitCursor;
        viewer = new SpatialDataViewer(_wsm);
        viewer.InitDisplayData();
        viewer.SetDataSource(seriesName, seriesStep, seriesType);
        viewer.Show();
        // Closed is hooked after Show, and the viewer is registered only after that, so the
        // registry holds just viewers with the removal handler attached.
        viewer.Closed += new EventHandler(ViewerForm_Closed);
        _viewerWindows.Add(viewer);
        Cursor.Current = prevCursor;
        return;
      }
      else if (!viewer.Visible)
        viewer.Show();
      // A minimized window has to be restored first, or Activate would not bring it into view.
      if (viewer.WindowState == FormWindowState.Minimized)
        viewer.WindowState = FormWindowState.Normal;
      viewer.Activate();
    }

    /// <summary>
    /// Counts viewers that are editing this series type and displaying the given series at the
    /// given step.
    /// </summary>
    public int ViewersEditing(string seriesName, uint seriesStep, HexSimDomain.SeriesType seriesType)
    {
      List<SpatialDataViewer> viewers = _viewerWindows.FindAll
      ( delegate(SpatialDataViewer v)
        {
          return v.IsEditingData(seriesType) && v.IsDisplayData(seriesName, seriesStep, seriesType);
        }
      );
      return viewers.Count;
    }

    /// <summary>
    /// Same count without a step, so any step of the named series matches.
    /// </summary>
    public int ViewersEditing(string seriesName, HexSimDomain.SeriesType seriesType)
    {
      List<SpatialDataViewer> viewers = _viewerWindows.FindAll
      ( delegate(SpatialDataViewer v)
        {
          return v.IsEditingData(seriesType) && v.IsDisplayData(seriesName, seriesType);
        }
      );
      return viewers.Count;
    }

    #endregion

    #region Private methods related to closing and updating on events

    private List<SpatialDataViewer> FindViewers(string seriesName, uint seriesStep, HexSimDomain.SeriesType seriesType)
    {
      List<SpatialDataViewer> viewers = _viewerWindows.FindAll
          (delegate(SpatialDataViewer v)
            {
              return v.IsDisplayData(seriesName, seriesStep, seriesType);
            }
       );
      return viewers;
    }

    private void CloseViewer(SpatialDataViewer viewer)
    {
      if (!viewer.IsDisposed)
        viewer.Close();
    }

    private void CloseAllViewers(List<SpatialDataViewer> viewerList)
    {
      if (viewerList.Count > 0)
      {
        CloseViewer(viewerList[0]);
        // Recursion relies on Close raising Closed, which removes the viewer from _viewerWindows,
        // shrinking the list each call. If a viewer is already disposed or its close is cancelled,
        // it stays at index 0 and the recursion never ends.
        CloseAllViewers(viewerList);
      }
    }

    private void ViewerDataRename(string oldName, uint oldStep, string newName, uint newStep, HexSimDomain.SeriesType seriesType)
    {
      List<SpatialDataViewer> viewers = FindViewers(oldName, oldStep, seriesType);
      foreach (SpatialDataViewer viewer in viewers)
      {
        viewer.SetDataSource(newName, newStep, seriesType);
        viewer.Refresh();
      }
    }

    /// <summary>
    /// Refresh any opened viewers of the updated surface after sim event.
    /// Multiple viewers could exist that each need to be updated.
    /// </summary>
    private void RefreshViewer(string seriesName, uint seriesStep, HexSimDomain.SeriesType seriesType)
    {
      List<SpatialDataViewer> viewers = FindViewers(seriesName, seriesStep, seriesType);
      foreach (SpatialDataViewer viewer in viewers)
      {
        viewer.SetDataSource(seriesName, seriesStep, seriesType);
        viewer.Refresh();
      }
    }

    /// <summary>
    /// Force data reload for any matching existing viewers.
    /// If the viewer had editing, any unsaved edits are lost.
    /// </summary>
    private void ClearCurrentViewerData(string seriesName, uint seriesStep, HexSimDomain.SeriesType seriesType)
    {
      List<SpatialDataViewer> viewers = FindViewers(seriesName, seriesStep, seriesType);
      foreach (SpatialDataViewer viewer in viewers)
        ClearDataSource(viewer, seriesType);
    }

    private void ClearStaleViewerData(HexSimDomain.SeriesType seriesType)
    {
      HexSimDomain.ISpatialSeriesManager smgr = _wsm.GetManager(seriesType);
      // Walks backwards because ClearDataSource may close a viewer, and its Closed handler removes
      // it from _viewerWindows during the loop.
      for (int i = _viewerWindows.Count - 1; i >= 0; i--)
      {
        SpatialDataViewer viewer = _viewerWindows[i];
        // Deleted events carry no name, so every viewer is checked against what the series manager
        // still holds for its series type.
        if( ! smgr.Contains(viewer.SeriesName(seriesType), viewer.SeriesStep(seriesType)) )
          ClearDataSource(viewer, seriesType);
      }
    }

    private void ClearDataSource(SpatialDataViewer viewer, HexSimDomain.SeriesType seriesType)
    {
      viewer.ClearDataSource(seriesType);
      // A viewer showing neither a hexmap nor a barrier layer has nothing left to display, so it
      // is closed rather than left empty.
      if ((viewer.SeriesName(HexSimDomain.SeriesType.HexMap) == "") && (viewer.SeriesName(HexSimDomain.SeriesType.Barrier) == ""))
        CloseViewer(viewer);
    }

    #endregion

    #region Private methods for subscribed workspace events

    private void ViewerForm_Closed(object sender, EventArgs e)
    {
      SpatialDataViewer viewer = (SpatialDataViewer)sender;
      // Keeps _viewerWindows limited to open viewers; Empty and the closing loops depend on this
      // removal.
      _viewerWindows.Remove(viewer);
    }

    private void wsm_GridGeometryChanged(object sender, HexSimDomain.GridChangeEventArgs e)
    {
      // Passes the live registry, so each Close shrinks the same list that CloseAllViewers
      // recurses over; a copy would never empty.
      CloseAllViewers(_viewerWindows);
    }

    private void _hmMgr_Renamed(object sender, HexSimDomain.SpatialRenamedEventArgs e)
    {
      // Hexmap viewers keep their data and are only pointed at the new name and step.
      ViewerDataRename(e.OldSeriesName, e.OldTimeStep, e.NewSeriesName, e.NewTimeStep, HexSimDomain.SeriesType.HexMap);
    }

    private void _bMgr_Renamed(object sender, HexSimDomain.SpatialRenamedEventArgs e)
    {
      // Matches on the old name and step and clears the barrier data from those viewers, rather
      // than relabelling them as hexmap renames do.
      ClearCurrentViewerData(e.OldSeriesName, e.OldTimeStep, HexSimDomain.SeriesType.Barrier);
    }

    private void _snMgr_Renamed(object sender, HexSimDomain.SpatialRenamedEventArgs e)
    {
    }

    private void _hmMgr_StepDataChanged(object sender, HexSimDomain.SeriesStepEventArgs e)
    {
      RefreshViewer(e.SeriesName, e.TimeStep, HexSimDomain.SeriesType.HexMap);
    }

    private void _hmMgr_Deleted(object sender, EventArgs e)
    {
      ClearStaleViewerData(HexSimDomain.SeriesType.HexMap);
    }

    private void _bMgr_Deleted(object sender, EventArgs e)
    {
      ClearStaleViewerData(HexSimDomain.SeriesType.Barrier);
    }

    private void _snMgr_Deleted(object sender, EventArgs e)
    {
      ClearStaleViewerData(HexSimDomain.SeriesType.StreamNetwork);
    }

    #endregion
  }
}
