using System;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>
	/// Spatial data tree of the whole workspace: every hexmap, barrier and stream network series.
	/// Double-clicking a step displays it.
	/// </summary>
	public class WSSpatialDataTreeView : SpatialDataBaseTreeView
	{
		protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseDoubleClick(e);
			if (IsSeriesNode(e.Node) || !HasGVMgr())
				return;
			SeriesType seriesType = GetSeriesType(e.Node);
			uint seriesStep = GetSeriesStep(e.Node);
			// Stream step nodes are named by their step string, so the step comes from the map.
			if (seriesType == SeriesType.StreamNetwork)
			{
				StreamNetworkSeries ss = GetSeries(e.Node) as StreamNetworkSeries;
				if (ss == null)
					return;
				seriesStep = ss.GetStepFromMap(e.Node.Text);
			}
			GVMgr.OpenViewer(GetSeriesName(e.Node), seriesStep, seriesType);
		}
	}
}
