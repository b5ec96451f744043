using System.Collections.Generic;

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
        /// Returns the barrier series names referenced by the scenario.
        /// </summary>
        protected override List<string> GetReferencedSeries(Scenario scenario)
        {
            return scenario.GetBarrierNames();
        }
    }
}
