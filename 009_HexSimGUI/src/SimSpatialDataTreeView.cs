using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>
	/// Spatial data tree of one scenario: only the series the scenario refers to are listed, and
	/// steps the scenario ignores get the crossed-arrow icon. Double-clicking a step displays it.
	/// </summary>
	public class SimSpatialDataTreeView : SpatialDataBaseTreeView
	{
		private Scenario _scenario;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Scenario TheScenario
		{
			get { return _scenario; }
			set { _scenario = value; }
		}

		/// <summary>
		/// Without a scenario the table is empty.
		/// </summary>
		protected override DataTable ApplicableSeriesTable()
		{
			return _wsm.GetSeriesNamesTable(_scenario == null ? "" : _scenario.Name);
		}

		protected override string GetStepNodeImageKey(SeriesType seriesType, string seriesName, uint seriesStep)
		{
			if (_scenario != null && _scenario.HasIgnoredStep(seriesName, seriesStep, seriesType))
				return "RtXArrowReg";
			return base.GetStepNodeImageKey(seriesType, seriesName, seriesStep);
		}

		protected override string GetStepNodeSelectedImageKey(SeriesType seriesType, string seriesName, uint seriesStep)
		{
			if (_scenario != null && _scenario.HasIgnoredStep(seriesName, seriesStep, seriesType))
				return "RtXArrowSel";
			return base.GetStepNodeSelectedImageKey(seriesType, seriesName, seriesStep);
		}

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
