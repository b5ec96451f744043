using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>SpatialDataBaseTreeView is used to navigate series / cycles.
	/// </summary>
	public class SpatialDataBaseTreeView : TreeView
	{
		#region Attributes

		/// <summary>
		/// Separates series name from series type in a node key, e.g. "Rivers*StreamNetwork";
		/// parsing splits at the first occurrence, so a series name containing "*" would split in
		/// the wrong place.
		/// </summary>
		private const string SERIES_SEP = "*";
		
		private List<string> _expandedSeries;
		private IHaveBaseForm _baseFormSource;
		protected WorkspaceManager _wsm;

		#endregion Attributes

		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public IHaveBaseForm BaseFormSource {
			get { return _baseFormSource;  }
			set { _baseFormSource = value; }
		}

		/// <summary>Get reference to GridViewManager, which provides information about
		/// which datasets are currently being edited
		/// </summary>
		public GridViewManager GVMgr {
			// Returns null when there is no base form source or base form, so callers must check;
			// HasGVMgr does this for the edit-status helpers.
			get { 
				GridViewManager result = null;
				if (BaseFormSource != null && BaseFormSource.TheBaseForm != null) {
					result = BaseFormSource.TheBaseForm.GVMgr;					
				}
				return result;
			}			
		}			

		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public WorkspaceManager WSMgr {
			get { return _wsm; }
			set { _wsm = value; }
		}
		
		#region Initialization

		public SpatialDataBaseTreeView()
		{
			Scrollable = true;
			InitImageList();
			// Holds the Name keys of series nodes the user has expanded, so RefreshTreeData can
			// reopen them after Nodes.Clear() discards every node.
			_expandedSeries = new List<string>();
		}

		#endregion Initialization
		
		#region Public update methods
		/// <summary>Refresh tree, clearing and reloading from WorkspaceManager instance</summary>
		public void RefreshTreeData() {		
			// BeginUpdate/EndUpdate stop redrawing while every node is rebuilt; an exception in
			// between leaves updating suspended.
			BeginUpdate();
			Nodes.Clear();

			DataTable dt = ApplicableSeriesTable();
			// LIKE '%' keeps only rows whose series name is not null, since a null value never
			// matches LIKE.
			string filter = string.Format("{0} LIKE '%'", WorkspaceManager.COL_SERIES_NAME);
			string sortExp = string.Format("{0}, {1}", WorkspaceManager.COL_SERIES_TYPE, WorkspaceManager.COL_SERIES_NAME);
			// Constraints are cleared before Select; note this changes the table returned by
			// ApplicableSeriesTable, not a copy made here.
			dt.Constraints.Clear();
			// Rows are sorted by type then name, and Sorted is set false afterwards so the control
			// keeps that order instead of sorting by text.
			DataRow[] rows = dt.Select(filter, sortExp);
			foreach (DataRow row in rows) {
				string seriesName = (string)row[WorkspaceManager.COL_SERIES_NAME];
				SeriesType seriesType = (SeriesType)row[WorkspaceManager.COL_SERIES_TYPE];
				string key = GetKeyName(seriesName, seriesType);
				Nodes.Add(key, GetDisplayName(seriesName, seriesType));
			}		

			// Note: need to retain expanded nodes
			//       but unlike SpatialDataPackageTreeView
			//       use keys, not nodes and build a new list
			//       as streams change name when expanded
			List<string> streamSeriesNames = new List<string>();
			Sorted = false;
			ISpatialDataSeries series = null;
			foreach (TreeNode seriesNode in Nodes) {
				string seriesName = GetSeriesName(seriesNode.Name);
				SeriesType seriesType = GetSeriesType(seriesNode.Name);
				RefreshTreeNode(seriesNode);
				// GenHex series get only a top-level node with no step children, so they are never
				// re-expanded and their keys fall out of the expanded list.
				if (seriesType != SeriesType.Persisted) {
					series = _wsm.GetSeries(seriesName, seriesType);
					if (series != null) {
						// get and refresh child nodes
						foreach (uint seriesStep in series.TimeSteps) {
							string stepName;
							if (seriesType == SeriesType.StreamNetwork) {
								StreamNetworkSeries stream = (StreamNetworkSeries)series;
								stepName = stream.GetStepStringFromStep(seriesStep);
							} else {
								stepName = seriesStep.ToString();
							}
							TreeNode stepNode = seriesNode.Nodes.Add(stepName, stepName);
							RefreshTreeNode(stepNode);
						}
						if (_expandedSeries.Contains(seriesNode.Name)) {
							// Expand() raises OnAfterExpand, which skips the add because the key
							// is already in the old list; the key is recorded in the new list on
							// the next line instead.
							seriesNode.Expand();
							streamSeriesNames.Add(seriesNode.Name);
						}
					}
				}
			}
			// Replacing the list keeps only keys that were re-expanded in this pass, so keys of
			// series that no longer exist or have no series object are dropped.
			_expandedSeries = streamSeriesNames;
			
			EndUpdate();
		
		}
		
		/// <summary>Refresh an individual node by seriesType and name (tree-based only)</summary>
		public void RefreshTreeNode(string seriesName, SeriesType seriesType) 
		{
			string keyName = GetKeyName(seriesName, seriesType);
			if (Nodes.ContainsKey(keyName)) {
				TreeNode node = Nodes[keyName];
				RefreshTreeNode(node);
			}
		}
		/// <summary>Refresh an individual node by seriesType, name, and stepNum (tree-based only)</summary>
		public void RefreshTreeNode(string seriesName, uint stepNum, SeriesType seriesType) 
		{
			string keyName = GetKeyName(seriesName, seriesType);
			if (Nodes.ContainsKey(keyName)) {
				TreeNode node = Nodes[keyName];
				string stepString = stepNum.ToString();
				// Step nodes are looked up by stepNum.ToString(), which matches only non-stream
				// series; stream step nodes are keyed by their step string, so a stream step is
				// not found here unless that string equals the number.
				if (node.Nodes.ContainsKey(stepString)) {
					RefreshTreeNode(node.Nodes[stepString]);
				}
			}
		}
		#endregion Public update methods
		
		#region Node updating

		/// <summary>Return valid SpatialDataSeries - used to initialize list of series.
		/// Note normal implementation is to just return associated WSM series table.
		/// </summary>
		virtual protected DataTable ApplicableSeriesTable() {	
			return _wsm.GetSeriesNamesTable();
		}
		

		/// <summary>
		/// Series nodes get an icon by type and their display text; step nodes get the icons from
		/// the overridable step-image methods, and only while the series and step still exist.
		/// </summary>
		virtual protected void RefreshTreeNode(TreeNode node) {
			string seriesName = GetSeriesName(node);
			SeriesType seriesType = GetSeriesType(node);
			if (IsSeriesNode(node)) {  // series - not step
				if (seriesType == SeriesType.Persisted) {
					node.ImageKey = "GenHexReg";
					node.SelectedImageKey = "GenHexSel";
				} else if (seriesType == SeriesType.StreamNetwork) {
					node.ImageKey = "StreamReg";
					node.SelectedImageKey = "StreamSel";
				} else if (seriesType == SeriesType.Barrier) {
					node.ImageKey = "BarrierReg";
					node.SelectedImageKey = "BarrierSel";
				} else {
					node.ImageKey = "HexMapReg";
					node.SelectedImageKey = "HexMapSel";
				}
				node.Text = GetDisplayName(seriesName, seriesType);
				return;
			}
			// refresh element node
			
			// just in case series or time step has been deleted
			ISpatialDataSeries series = _wsm.GetSeries(seriesName, seriesType);
			if (series == null) {
				return;
			}
			uint seriesStep; 
			if (seriesType == SeriesType.StreamNetwork) {
				StreamNetworkSeries ss = (StreamNetworkSeries)series;
				// Stream step nodes carry a step string rather than the raw number, so the step is
				// recovered from the node text instead of parsed from the node name.
				seriesStep = ss.GetStepFromMap(node.Text);
			} else {
				seriesStep = GetSeriesStep(node);
			}
			// A step deleted since the tree was built keeps whatever image it already had rather
			// than failing.
			if (!series.TimeSteps.Contains(seriesStep)) {
				return;
			}
			
			node.ImageKey = GetStepNodeImageKey(seriesType, seriesName, seriesStep);
			node.SelectedImageKey = GetStepNodeSelectedImageKey(seriesType, seriesName, seriesStep);
			
			
		}
		
		/// <summary>
		/// Subclasses can override this to show a different step icon, such as the clock or
		/// crossed-arrow images loaded in InitImageList.
		/// </summary>
		virtual protected string GetStepNodeImageKey(SeriesType seriesType, string seriesName, uint seriesStep) {
			return "RtArrowReg";			
		}
		
		virtual protected string GetStepNodeSelectedImageKey(SeriesType seriesType, string seriesName, uint seriesStep) {
			return "RtArrowSel";
		}
		
		virtual protected string GetDisplayName(string seriesName, SeriesType seriesType) {
			return seriesName;
		}
		#endregion Node updating
		
		#region Helper methods
		
		#region Node-based helpers

		/// <summary>Is this node a series node (as compared to a step node)</summary>
		protected bool IsSeriesNode(TreeNode node) {	
			// The tree has two levels: top-level nodes are series, their children are steps.
			return  node.Parent == null;
		}
		
		/// <summary>Get ISpatialDataSeries for a node, performing lookup to _wsm</summary>
		protected ISpatialDataSeries GetSeries(TreeNode node) {
			ISpatialDataSeries result = null;
			string seriesName = GetSeriesName(node);
			SeriesType seriesType = GetSeriesType(node);
			// A null node gives an empty name, in which case no lookup is made and null is
			// returned.
			if (seriesName != "") {
				result = _wsm.GetSeries(seriesName, seriesType);
			}
			return result;
		}

		protected string GetSeriesName(TreeNode node) {
			string result = "";
			if (node != null) {
				// Step nodes take series name and type from their parent's key, so only top-level
				// nodes need the "name*type" format.
				string keyName = (IsSeriesNode(node) ? node.Name : node.Parent.Name);
				result = GetSeriesName(keyName);
			}
			return result;
		}
		
		protected SeriesType GetSeriesType(TreeNode node) {
			// Zero cast to SeriesType stands for "no node"; it is whatever member has value 0, not
			// a distinct marker.
			SeriesType result = (SeriesType)0;
			if (node != null) {
				string keyName = (IsSeriesNode(node) ? node.Name : node.Parent.Name);
				result = GetSeriesType(keyName);
			}
			return result;
		}
		
		protected uint GetSeriesStep(TreeNode node) {
			// UInt32.MaxValue is returned for series nodes, null nodes, and step names that do not
			// parse as an unsigned number.
			uint result = UInt32.MaxValue;
			if (node != null) {
				if (!IsSeriesNode(node)) {
					uint val;
					bool ok = UInt32.TryParse(node.Name, out val);
					if (ok) {
						result = val;
					}
				}
			}
			return result;
			
		}

		#endregion Node-based helpers
		
		#region Edit status helpers

		/// <summary>Is GridViewManager valid?</summary>
		protected bool HasGVMgr() {
			return !(GVMgr == null);
		}
		
		/// <summary>Does TimeSeriesGridView exist which is currently editing series?
		/// Note the intent is that these views are not used in-line,
		/// but are subordinate to tree views, in which cases if any view line is true,
		/// the current tree view must be too.
		/// </summary>
		protected bool HasViewersEditing(string seriesName, SeriesType seriesType) {
			bool result = false;
			if (HasGVMgr()) {
				int count = GVMgr.ViewersEditing(seriesName, seriesType);
				result = count > 0;
			}
			return result;
		}	
		/// <summary>Does TimeSeriesGridView exist which is currently editing a particular series step?
		/// Note the intent is that these views are not used in-line,
		/// but are subordinate to tree views, in which cases if any view line is true,
		/// the current tree view must be too.
		/// </summary>
		protected bool HasViewersEditing(string seriesName, uint stepNum, SeriesType seriesType) {
			bool result = false;
			if (HasGVMgr()) {
				int count = GVMgr.ViewersEditing(seriesName, stepNum, seriesType);
				result = count > 0;
			}
			return result;
		}	
		#endregion Edit status helpers
		#endregion Helper methods
		
		
		#region Initialization


		/// <summary>
		/// Image keys added here must match the strings used in RefreshTreeNode and the step-image
		/// methods; an unknown key leaves the node without an icon.
		/// </summary>
		private void InitImageList() {
			Bitmap seriesReg = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.HexMap.bmp"));
			Bitmap seriesSel = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.HexMapSelected.bmp"));
			Bitmap stepReg = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.LayerCycleClockReg.bmp"));
			Bitmap stepSel = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.LayerCycleClockSel.bmp"));
			Bitmap arrowReg = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.LayerRtArrowReg.bmp"));
			Bitmap arrowSel = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.LayerRtArrowSel.bmp"));
			Bitmap xArrowReg = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.LayerRtXArrowReg.bmp"));
			Bitmap xArrowSel = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.LayerRtXArrowSel.bmp"));
			Bitmap barrierReg = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.Barrier.bmp"));
			Bitmap barrierSel = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.BarrierSelected.bmp"));
			Bitmap streamReg = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.StreamSeries.bmp"));
			Bitmap streamSel = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.StreamSeriesSelected.bmp"));
			Bitmap genhexReg = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.GenHexMap.bmp"));
			Bitmap genhexSel = 
					new Bitmap(this.GetType().Assembly.GetManifestResourceStream("HexSimGUI.GenHexMapSelected.bmp"));
			ImageList = new ImageList();
			ImageList.Images.Add("HexMapReg", seriesReg);
			ImageList.Images.Add("HexMapSel", seriesSel);
			ImageList.Images.Add("CycleClockReg", stepReg);
			ImageList.Images.Add("CycleClockSel", stepSel);
			ImageList.Images.Add("RtArrowReg", arrowReg);
			ImageList.Images.Add("RtArrowSel", arrowSel);
			ImageList.Images.Add("RtXArrowReg", xArrowReg);
			ImageList.Images.Add("RtXArrowSel", xArrowSel);
			ImageList.Images.Add("BarrierReg", barrierReg);
			ImageList.Images.Add("BarrierSel", barrierSel);
			ImageList.Images.Add("StreamReg", streamReg);
			ImageList.Images.Add("StreamSel", streamSel);
			ImageList.Images.Add("GenHexReg", genhexReg);
			ImageList.Images.Add("GenHexSel", genhexSel);
		}

		#region Series-step key and name management methods
		
		/// <summary>Get the name of the series from the key name
		/// assumes node name is of the format
		/// "seriesName*seriesType"
		/// </summary>
		private string GetSeriesName(string keyName) {
			int idx = keyName.IndexOf(SERIES_SEP);
			// If the key has no separator, IndexOf returns -1 and Substring throws
			// ArgumentOutOfRangeException; every key made by GetKeyName contains one.
			return keyName.Substring(0, idx); 
		}
		
		/// <summary>Get the series type from the key name
		/// assumes node name is of the format
		/// "seriesName*seriesType"
		/// </summary>
		private SeriesType GetSeriesType(string keyName) {
			int idx = keyName.IndexOf(SERIES_SEP);
			string typeName = keyName.Substring(idx+1);
			// Enum.Parse throws if the text after the separator is not a SeriesType name; keys
			// from GetKeyName always write the enum name.
			return (SeriesType)Enum.Parse(typeof(SeriesType), typeName); 
		}
		
		/// <summary>Get a key-name from a seriesName and seriesType
		/// pair
		/// </summary>
		private string GetKeyName(string seriesName, SeriesType seriesType) {
			string format = "{0}{1}{2}";
			return string.Format(format, seriesName, SERIES_SEP, seriesType);
		}
		
		#endregion Series-step key and name management methods

		#endregion Initialization
	
		#region Control Events

		#region Tree View Events
		/// <summary>Mark series node as not expanded</summary>
		protected override void OnAfterCollapse (TreeViewEventArgs e) {
			// Collapsing a step node passes a key that is not in the list, so Remove does nothing.
			_expandedSeries.Remove(e.Node.Name);
			base.OnAfterCollapse (e);
		}
		/// <summary>Mark series node as expanded</summary>
		protected override void OnAfterExpand (TreeViewEventArgs e) {
			// The check prevents duplicate keys when a node is expanded more than once.
			if (!_expandedSeries.Contains(e.Node.Name)) {
				_expandedSeries.Add(e.Node.Name);
			}
			base.OnAfterExpand (e);
		}
		#endregion Tree View Events
		#endregion Control Events
	}
}
