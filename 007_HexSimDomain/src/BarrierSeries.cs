namespace HexSimDomain
{
    /// <summary>
    /// A BarrierSeries is a sequence of EdgeBarriers, one per time step.
    /// </summary>
    public class BarrierSeries : SpatialDataSeries<EdgeBarriers>
    {
        /// <summary>
        /// BarrierSeries Constructor; sets _datatype to Barrier.
        /// </summary>
        public BarrierSeries()
        {
            _datatype = SeriesType.Barrier;
        }

        protected override EdgeBarriers NewTimeStep(uint step, WorkspaceManager mgr)
        {
            // The path is left empty: the viewer assigns it when a new step is accepted, and a
            // workspace scan sets it from the file found.
            return new EdgeBarriers(step, mgr);
        }
    }
}
