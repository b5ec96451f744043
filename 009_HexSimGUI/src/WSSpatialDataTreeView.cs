using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>
	/// Spatial data tree of the whole workspace: every hexmap, barrier and stream network series.
	/// Double-clicking a step displays it. The context menu displays, renames, copies and deletes
	/// series and steps, replaces score ranges of hexmaps, and imports hexmap scores, barriers and
	/// stream networks. The managers' Changed events refresh the tree through WSControls.
	/// </summary>
	public class WSSpatialDataTreeView : SpatialDataBaseTreeView
	{
		private ContextMenuStrip _menu;
		private ToolStripMenuItem _mnuDisplay;
		private ToolStripMenuItem _mnuRename;
		private ToolStripMenuItem _mnuCopy;
		private ToolStripMenuItem _mnuDelete;
		private ToolStripMenuItem _mnuReplaceRanges;
		private ToolStripMenuItem _mnuImportScores;
		private ToolStripMenuItem _mnuImportBarriers;
		private ToolStripMenuItem _mnuImportStreamNetwork;

		public WSSpatialDataTreeView()
		{
			_mnuDisplay = new ToolStripMenuItem("Display", null, DisplayHandler);
			_mnuRename = new ToolStripMenuItem("Rename...", null, RenameHandler);
			_mnuCopy = new ToolStripMenuItem("Copy...", null, CopyHandler);
			_mnuDelete = new ToolStripMenuItem("Delete", null, DeleteHandler);
			_mnuReplaceRanges = new ToolStripMenuItem("Replace Score Ranges...", null, ReplaceRangesHandler);
			_mnuImportScores = new ToolStripMenuItem("Import Hexmap Scores...", null, ImportScoresHandler);
			_mnuImportBarriers = new ToolStripMenuItem("Import Barriers...", null, ImportBarriersHandler);
			_mnuImportStreamNetwork = new ToolStripMenuItem("Import Stream Network...", null, ImportStreamNetworkHandler);
			_menu = new ContextMenuStrip();
			_menu.Items.AddRange(new ToolStripItem[] {
				_mnuDisplay, _mnuRename, _mnuCopy, _mnuDelete, new ToolStripSeparator(),
				_mnuReplaceRanges, new ToolStripSeparator(),
				_mnuImportScores, _mnuImportBarriers, _mnuImportStreamNetwork });
			_menu.Opening += MenuOpeningHandler;
			ContextMenuStrip = _menu;
		}

		#region Node helpers

		/// <summary>
		/// Stream step nodes are named by their step string, so their step comes from the map.
		/// UInt32.MaxValue for series nodes and unknown steps.
		/// </summary>
		private uint GetNodeStep(TreeNode node)
		{
			if (IsSeriesNode(node) || GetSeriesType(node) != SeriesType.StreamNetwork)
				return GetSeriesStep(node);
			StreamNetworkSeries ss = GetSeries(node) as StreamNetworkSeries;
			return (ss == null) ? UInt32.MaxValue : ss.GetStepFromMap(node.Text);
		}

		private void DisplayNode(TreeNode node)
		{
			if (node == null || IsSeriesNode(node) || !HasGVMgr())
				return;
			uint seriesStep = GetNodeStep(node);
			if (seriesStep == UInt32.MaxValue)
				return;
			GVMgr.OpenViewer(GetSeriesName(node), seriesStep, GetSeriesType(node));
		}

		private static void ShowFailure(MethodResult result, string caption)
		{
			if (!result)
				MessageBox.Show(result.Text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		#endregion Node helpers

		#region Control events

		protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseDoubleClick(e);
			DisplayNode(e.Node);
		}

		/// <summary>
		/// A right click selects the node under the mouse as the button goes down, before the
		/// context menu opens, so the menu enables its commands for that node.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && GetNodeAt(e.Location) != null)
				SelectedNode = GetNodeAt(e.Location);
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Series commands need a series or step of a managed type (not a persisted hexmap) that
		/// no viewer is editing; the imports need a valid workspace.
		/// </summary>
		private void MenuOpeningHandler(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool validWorkspace = _wsm != null && _wsm.CurrentWorkspaceIsValid;
			TreeNode node = SelectedNode;
			bool managed = validWorkspace && node != null && _wsm.GetManager(GetSeriesType(node)) != null;
			bool editing = managed && (IsSeriesNode(node)
				? HasViewersEditing(GetSeriesName(node), GetSeriesType(node))
				: HasViewersEditing(GetSeriesName(node), GetNodeStep(node), GetSeriesType(node)));
			_mnuDisplay.Enabled = managed && !IsSeriesNode(node) && HasGVMgr();
			_mnuRename.Enabled = managed && !editing;
			_mnuCopy.Enabled = managed;
			_mnuDelete.Enabled = managed && !editing;
			_mnuReplaceRanges.Enabled = managed && !editing && GetSeriesType(node) == SeriesType.HexMap;
			_mnuImportScores.Enabled = validWorkspace;
			_mnuImportBarriers.Enabled = validWorkspace;
			_mnuImportStreamNetwork.Enabled = validWorkspace;
		}

		private void DisplayHandler(object sender, EventArgs e)
		{
			DisplayNode(SelectedNode);
		}

		/// <summary>
		/// Asks for the series name of a renamed or copied series, or the series name and step
		/// of a renamed or copied step.
		/// </summary>
		private bool ChooseSeriesStep(TreeNode node, string title, string okText, out string newName, out uint newStep)
		{
			using (SeriesStepChooserForm chooser = IsSeriesNode(node)
				? new SeriesStepChooserForm(GetSeriesName(node))
				: new SeriesStepChooserForm(GetSeriesName(node), GetNodeStep(node)))
			{
				chooser.SetSpatialSeriesManager(_wsm.GetManager(GetSeriesType(node)));
				chooser.Title = title;
				chooser.OkButtonText = okText;
				bool ok = chooser.ShowDialog() == DialogResult.OK;
				newName = chooser.SeriesName;
				newStep = chooser.TimeStep;
				return ok;
			}
		}

		private void RenameHandler(object sender, EventArgs e)
		{
			TreeNode node = SelectedNode;
			string newName;
			uint newStep;
			if (node == null || !ChooseSeriesStep(node, "Rename Spatial Data", "Rename", out newName, out newStep))
				return;
			ISpatialSeriesManager mgr = _wsm.GetManager(GetSeriesType(node));
			MethodResult result = IsSeriesNode(node)
				? mgr.ChangeSeriesName(GetSeriesName(node), newName)
				: mgr.ChangeStepName(GetSeriesName(node), GetNodeStep(node), newName, newStep);
			ShowFailure(result, "Cannot Rename Spatial Data");
		}

		private void CopyHandler(object sender, EventArgs e)
		{
			TreeNode node = SelectedNode;
			string newName;
			uint newStep;
			if (node == null || !ChooseSeriesStep(node, "Copy Spatial Data", "Copy", out newName, out newStep))
				return;
			ISpatialSeriesManager mgr = _wsm.GetManager(GetSeriesType(node));
			MethodResult result = IsSeriesNode(node)
				? mgr.CopySeries(GetSeriesName(node), newName)
				: mgr.CopySeriesStep(GetSeriesName(node), GetNodeStep(node), newName, newStep);
			ShowFailure(result, "Cannot Copy Spatial Data");
		}

		private void DeleteHandler(object sender, EventArgs e)
		{
			TreeNode node = SelectedNode;
			if (node == null)
				return;
			string seriesName = GetSeriesName(node);
			uint seriesStep = GetNodeStep(node);
			ISpatialSeriesManager mgr = _wsm.GetManager(GetSeriesType(node));
			string text = IsSeriesNode(node)
				? string.Format("Delete spatial data series \"{0}\" and all of its steps?", seriesName)
				: string.Format("Delete step {0} of spatial data series \"{1}\"?", node.Text, seriesName);
			if (MessageBox.Show(text, "Delete Spatial Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			MethodResult result = IsSeriesNode(node)
				? mgr.DestroySpatialData(seriesName)
				: mgr.DestroySpatialData(seriesName, seriesStep);
			ShowFailure(result, "Cannot Delete Spatial Data");
		}

		/// <summary>
		/// The dialog offers every step of the hexmap series. When the user asked for new spatial
		/// data, the dialog comes back with another series name or step: the selected steps are
		/// copied there first and the conversions are applied to the copies.
		/// </summary>
		private void ReplaceRangesHandler(object sender, EventArgs e)
		{
			TreeNode node = SelectedNode;
			if (node == null)
				return;
			string seriesName = GetSeriesName(node);
			HexmapsManager mgr = _wsm.HMMgr;
			List<string> steps = new List<string>();
			foreach (uint step in mgr.SeriesTimeSteps(seriesName))
				steps.Add(step.ToString());
			using (ReplaceRangeDialog dlg = new ReplaceRangeDialog(_wsm))
			{
				dlg.SetTimeStepList(seriesName, steps.ToArray());
				if (dlg.ShowDialog() != DialogResult.OK)
					return;

				string[] targetSteps = dlg.SelectedTimeSteps;
				MethodResult result = new MethodResult(true);
				if (dlg.SeriesName != seriesName || dlg.CreateStep != targetSteps[0])
				{
					if (targetSteps.Length == 1)
					{
						result = mgr.CopySeriesStep(seriesName, Convert.ToUInt32(targetSteps[0]), dlg.SeriesName, Convert.ToUInt32(dlg.CreateStep));
						targetSteps = new string[] { dlg.CreateStep };
					}
					else
					{
						foreach (string step in targetSteps)
							result.AND(mgr.CopySeriesStep(seriesName, Convert.ToUInt32(step), dlg.SeriesName, Convert.ToUInt32(step)));
					}
				}
				if (result)
					result = mgr.ReplaceScoreRanges(dlg.SeriesName, targetSteps, dlg.ReplacementTable);
				ShowFailure(result, "Cannot Replace Score Ranges");
			}
		}

		/// <summary>
		/// Each score column of the table becomes a step of a new hexmap series.
		/// </summary>
		private void ImportScoresHandler(object sender, EventArgs e)
		{
			using (ScoreSourceForm dlg = new ScoreSourceForm())
			{
				dlg.InitialDirectory = _wsm.CurrentWorkspace.SpatialDataDir.FullName;
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
				MethodResult result = _wsm.HMMgr.LoadTimeSeriesData(dlg.SeriesName, dlg.ScoreDataSource);
				// A series made while loading raises no Changed event of its own.
				_wsm.HMMgr.BroadcastChanged();
				ShowFailure(result, "Cannot Import Hexmap Scores");
			}
		}

		/// <summary>
		/// The dialog's polyline shapefile or .hbf file becomes the chosen barrier series step.
		/// </summary>
		private void ImportBarriersHandler(object sender, EventArgs e)
		{
			using (ImportBarrierDialog dlg = new ImportBarrierDialog(_wsm))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
				MethodResult result = _wsm.BMgr.ImportBarriers(dlg.SourceFullName, dlg.SeriesName, dlg.SeriesStep, dlg.Category, dlg.Xoffset, dlg.Yoffset);
				_wsm.BMgr.BroadcastChanged();
				ShowFailure(result, "Cannot Import Barriers");
			}
		}

		/// <summary>
		/// The shapefile, its nodes and its reach relationships are converted into the network
		/// file of the chosen series step, which is then registered.
		/// </summary>
		private void ImportStreamNetworkHandler(object sender, EventArgs e)
		{
			using (ImportStreamNetworkDialog dlg = new ImportStreamNetworkDialog(_wsm))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
				WorkspaceInfo workspace = _wsm.CurrentWorkspace;
				workspace.GetSeriesDirectoryInfo(dlg.SeriesName, SeriesType.StreamNetwork).Create();
				string networkFullName = workspace.GetStepFileInfo(dlg.SeriesName, dlg.SeriesStep, SeriesType.StreamNetwork).FullName;
				ShapeFileToNetwork converter = new ShapeFileToNetwork(dlg.ShapefileFullName, networkFullName, _wsm.Grid);
				MethodResult result = converter.CreateStreamJunctions(dlg.JunctionsFileFullName, dlg.JunctionsReachId, dlg.JunctionsFrom, dlg.JunctionsTo);
				if (result)
					result = converter.CreateStreamJunctionData(dlg.NodesFileFullName, dlg.NodesNodeId, dlg.NodesXcoord, dlg.NodesYcoord);
				// The same 32/64-bit split as ShapeFileToNetwork uses for its tables.
				if (result)
					result = (IntPtr.Size == 8)
						? converter.Create2((float)dlg.Xoffset, (float)dlg.Yoffset, dlg.SelectedProperties, dlg.ShapefileReachId)
						: converter.Create((float)dlg.Xoffset, (float)dlg.Yoffset, dlg.SelectedProperties, dlg.ShapefileReachId);
				if (result)
					result = _wsm.SNMgr.RegisterSeries(dlg.SeriesName);
				_wsm.SNMgr.BroadcastChanged();
				ShowFailure(result, "Cannot Import Stream Network");
			}
		}

		#endregion Control events
	}
}
