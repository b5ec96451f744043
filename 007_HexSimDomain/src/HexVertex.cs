namespace HexSimDomain
{
    /// <summary>
    /// This struct represents either the position of a hexagon (with Vertex = uint.MaxValue) or
    /// the position of a vertex on the grid. Valid hex IDs are 1..N, and valid vertices
    /// are in the range 0..5, where they orient from due north moving clockwise by 60 degrees
    /// for each step in the vertex ID, and starting with the leading vertex of the hex
    /// being 0.
    /// </summary>
    public struct HexVertex
    {
        /// <summary>
        /// 1-up indexed hex ID.
        /// </summary>
        private uint _hex;

        /// <summary>
        /// The vertex ID, starting with 0 at north, increasing CW for each vertex.
        /// uint.MaxValue is a marker value that has no meaning.
        /// </summary>
        private uint _vertex;


        /// <summary>
        /// Gets the hex ID (valid range: 1..N)
        /// </summary>
        public uint Hex { get => _hex; }

        /// <summary>
        /// Gets the vertex ID. Returns uint.MaxValue when it's just a hex value.
        /// Valid range: 0..5
        /// </summary>
        public uint Vertex { get => _vertex; set => _vertex=value; }

        /// <summary>
        /// Creates a HexVertex.
        /// </summary>
        /// <param name="hex">The hex (1..N)</param>
        /// <param name="vertex">The vertex (0..5, or uint.MaxValue if it's a hex)</param>
        public HexVertex(uint hex, uint vertex)
        {
            // Neither value is range-checked; a vertex of uint.MaxValue marks a plain hex
            // position, and anything outside 0..5 otherwise is accepted as given.
            _hex = hex;
            _vertex = vertex;
        }
    }
}
