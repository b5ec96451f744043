namespace HexSimDomain
{
    /// <summary>
    /// One end of a barrier line drawn in the viewer: a hexagon and one of its vertices (0..5,
    /// clockwise from north). Two anchors give the line that EdgeBarriers.SetBarriers and
    /// ClearBarriers follow.
    /// </summary>
    public class BarrierAnchor
    {
        private uint _hexId;
        private uint _vertex;

        /// <summary>
        /// 1-up hexagon id.
        /// </summary>
        public uint HexId
        {
            get { return _hexId; }
        }

        /// <summary>
        /// Vertex of the hexagon, 0..5.
        /// </summary>
        public uint Vertex
        {
            get { return _vertex; }
        }

        public BarrierAnchor(uint hexId, uint vertex)
        {
            _hexId = hexId;
            _vertex = vertex;
        }
    }
}
