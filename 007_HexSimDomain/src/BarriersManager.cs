using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// Manager of the collection of barrier series in the workspace "Spatial Data/Barriers" folder.
    /// </summary>
    public class BarriersManager : SpatialSeriesManager<BarrierSeries, EdgeBarriers>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BarriersManager()
        {
            _datatype = SeriesType.Barrier;
        }

        /// <summary>
        /// Verifies that the barrier series referenced in the scenario have valid series entries.
        /// </summary>
        public override MethodResult ValidTimeSeriesData(Scenario scenario)
        {
            MethodResult result = ValidTimeSeriesData(GetReferencedSeries(scenario));
            if (!result)
            {
                result.Text = "\n" + DataType.ToString() + " Series errors:\n" + result.Text + "\n";
            }
            return result;
        }

        /// <summary>
        /// Writes barrier step seriesStep of seriesName from a source file. An .hbf file is taken
        /// as it is. Each segment of a polyline shapefile, its points less the offsets of the
        /// grid's west and south edges, becomes barriers of the category pair (category on one
        /// side, category + 1 on the other) between the hexagon vertices nearest its ends; they are
        /// added to the step's barriers if the step exists. The series entries are then read again.
        /// </summary>
        public MethodResult ImportBarriers(string sourceFullName, string seriesName, uint seriesStep, sbyte category, double xOffset, double yOffset)
        {
            EdgeBarriers barriers = new EdgeBarriers(seriesStep, SDMgr);
            barriers.AssignTimeStepPath(seriesName, seriesStep);
            bool hbf = Path.GetExtension(sourceFullName).ToLower() == EdgeBarriers.FileSuffix;
            MethodResult result = new MethodResult(true);
            if (hbf || File.Exists(barriers.TimeStepPath))
                result = barriers.LoadFromFile(hbf ? sourceFullName : barriers.TimeStepPath, false);
            if (result && !hbf)
            {
                // The pair's attributes are those the viewer gives a new category pair.
                while (barriers.GetAttributes((sbyte)(category + 1)) == null)
                    barriers.AddCategory();
                EsriPolyLineShpFileReader reader = null;
                try
                {
                    reader = new EsriPolyLineShpFileReader(sourceFullName);
                    while (reader.DataAvailable)
                    {
                        foreach (LineF segment in reader.GetNextRecord().ToSegmentsList())
                            barriers.SetBarriers(ClosestAnchor(segment.PT1, xOffset, yOffset), ClosestAnchor(segment.PT2, xOffset, yOffset), category);
                    }
                }
                catch (Exception exc)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Cannot read polyline shapefile\n" + sourceFullName + "\n" + exc.Message);
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            if (result && !barriers.WriteDataToFile())
                result.SetStatus(MethodResult.FailLevel.Error, "Cannot write barrier file\n" + barriers.TimeStepPath);
            if (result)
                result = InitializeSeriesEntries(SDMgr.CurrentWorkspace.BarriersDir);
            return result;
        }

        /// <summary>
        /// The hexagon vertex nearest a shapefile point; y is measured from the grid's north edge,
        /// as ShapeFileToNetwork does.
        /// </summary>
        private BarrierAnchor ClosestAnchor(PointF pt, double xOffset, double yOffset)
        {
            GridGeometry grid = SDMgr.Grid;
            HexVertex hv = grid.GetClosestHexVertex(grid.AbstractCoordinates(pt.X - (float)xOffset, (float)grid.DistanceNS - (pt.Y - (float)yOffset)));
            return new BarrierAnchor(hv.Hex, hv.Vertex);
        }

        /// <summary>
        /// Returns the barrier series names referenced by the scenario.
        /// </summary>
        protected override List<string> GetReferencedSeries(Scenario scenario)
        {
            return scenario.GetBarrierNames();
        }
    }
}
