/*
 * Implements the two hooks that BarrierGenerator.Generate calls. TransformToStartVertex converts
 * the first vertex to its vertex-2 form. AddBarriers repeats until it yields the hex-0 sentinel or
 * a vertex in _lastVertex. The negation of TrendNorth at the current hex's centre selects the
 * branch.
 */
using System.Drawing;

namespace HexSimDomain
{
    public class NWBarrierGenerator : BarrierGenerator
    {
        public NWBarrierGenerator(PointF valuePair, WorkspaceManager wsm)
            : base(valuePair, wsm)
        {
        }
        /// <summary>
        /// Each call pushes two barriers on the current hex: _nextVertex and vertex 3, or vertices
        /// 1 and 0. The first branch crosses through vertex 4; the second crosses through the
        /// counterclockwise equivalent of vertex 0.
        /// </summary>
        protected override HexVertex AddBarriers()
        {
            uint hex = _nextVertex.Hex;

            if (! TrendNorth(CentralCoordinates(hex))) // down
            {
                _barriers.Push(_nextVertex);
                HexVertex hv = new HexVertex(hex, 3);
                // Hex 0 halts the base loop; vertex 3 is not pushed.
                if (IsLastVertex(hv)) return new HexVertex(0, 0);

                return AddBarrierThenTranslateVertex(hv, clockwise: true);
            }

            // This is from TransformToStartVertex(), but they vary.
            _barriers.Push(new HexVertex(hex, 1));
            // Vertex 1 stays on the stack even though the walk stops here.
            if (IsLastVertex(_barriers.Peek())) return new HexVertex(0, 0);
        
            HexVertex hvB = new HexVertex(hex, 0);
            _barriers.Push(hvB);
            return _grid.EquivalentVertex(hvB, clockwise: false);
        }
        /// <summary>
        /// Vertex 2 is returned as is, and 0 and 4 become their equivalent vertices. Vertices 3, 5
        /// and 1 push a barrier and cross.
        /// </summary>
        protected override HexVertex TransformToStartVertex()
        {
            switch(_nextVertex.Vertex)
            {
                case 2:
                    return _nextVertex;
                case 0:
                    return _grid.EquivalentVertex(_nextVertex, clockwise:false);
                case 4:
                    return _grid.EquivalentVertex(_nextVertex, clockwise: true);
                case 3:
                    if ( _nextVertex.Hex == 0 )
                    {
                        // For hex 0 the first barrier goes on vertex (1 + 5) % 6 = 0 of the first
                        // hex, the vertex AddBarriers pushes as hvB.
                        return AddFirstBarrierUnconventionally(_nextVertex, 1);
                    }

                    return AddBarrierThenTranslateVertex(_nextVertex, true);
                case 5:
                    {
                        HexVertex cc = _grid.EquivalentVertex(_nextVertex, clockwise: true);
                        if (cc.Hex == 0)
                        {
                            return AddFirstBarrierUnconventionally(_nextVertex, 1);
                        }

                        return AddBarrierThenTranslateVertex(cc, clockwise: true); 
                    }
                case 1:
                    {
                        HexVertex cc = _grid.EquivalentVertex(_nextVertex, clockwise: false);
                        if (cc.Hex == 0)
                        {
                            return AddFirstBarrierUnconventionally(_nextVertex, 1);
                        }

                        return AddBarrierThenTranslateVertex(cc, clockwise: true); 
                    }
                default:
                    return InvalidVertex(_nextVertex.Vertex);
            }
        }
    }
}
