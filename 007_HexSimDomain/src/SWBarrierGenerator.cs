/*
 * Provides the two hooks that BarrierGenerator.Generate uses. TransformToStartVertex turns the
 * first vertex into its vertex-1 form. AddBarriers then runs until it returns the hex-0 sentinel
 * or reaches a vertex in _lastVertex. The negation of TrendNorth at the centre of the current hex
 * picks the branch.
 */
using System.Drawing;

namespace HexSimDomain
{
    public class SWBarrierGenerator : BarrierGenerator
    {
        public SWBarrierGenerator(PointF valuePair, WorkspaceManager wsm)
            : base(valuePair, wsm)
        {
        }
        /// <summary>
        /// Each pass pushes two barriers on the current hex: _nextVertex and vertex 2, or vertices
        /// 0 and 5. The first branch crosses through vertex 3; the second crosses through the
        /// counterclockwise equivalent of vertex 5.
        /// </summary>
        protected override HexVertex AddBarriers() // -> WBarrier
        {
            uint hex = _nextVertex.Hex;

            if (! TrendNorth(CentralCoordinates(hex))) // down
            {
                _barriers.Push(_nextVertex);
                HexVertex hv = new HexVertex(hex, 2);
                // Hex 0 ends the base loop, so vertex 2 is not pushed.
                if (IsLastVertex(hv)) return new HexVertex(0, 0);

                return AddBarrierThenTranslateVertex(hv, clockwise: true);
            }

            // This is from TransformToStartVertex(), but they vary.
            _barriers.Push(new HexVertex(hex, 0));
            // Vertex 0 is already on the stack when this check ends the walk.
            if (IsLastVertex(_barriers.Peek())) return new HexVertex(0, 0);
        
            HexVertex hvB = new HexVertex(hex, 5);
            _barriers.Push(hvB);
            return _grid.EquivalentVertex(hvB, clockwise: false);
        }
        /// <summary>
        /// Vertex 1 is returned unchanged, and 5 and 3 become their equivalent vertices. Vertices
        /// 2, 4 and 0 push a barrier and cross.
        /// </summary>
        protected override HexVertex TransformToStartVertex() // -> WBarrier
        {
            switch(_nextVertex.Vertex)
            {
                case 1:
                    return _nextVertex;
                case 5:
                    return _grid.EquivalentVertex(_nextVertex, clockwise:false);
                case 3:
                    return _grid.EquivalentVertex(_nextVertex, clockwise: true);
                case 2:
                    if ( _nextVertex.Hex == 0 )
                    {
                        // At hex 0 the first barrier goes on vertex (0 + 5) % 6 = 5 of the first
                        // hex, the vertex AddBarriers pushes as hvB.
                        return AddFirstBarrierUnconventionally(_nextVertex, 0);
                    }

                    return AddBarrierThenTranslateVertex(_nextVertex, true);
                case 4:
                    {
                        HexVertex cc = _grid.EquivalentVertex(_nextVertex, clockwise: true);
                        if (cc.Hex == 0)
                        {
                            return AddFirstBarrierUnconventionally(_nextVertex, 0);
                        }

                        return AddBarrierThenTranslateVertex(cc, clockwise: true); 
                    }
                case 0:
                    {
                        HexVertex cc = _grid.EquivalentVertex(_nextVertex, clockwise: false);
                        if (cc.Hex == 0)
                        {
                            return AddFirstBarrierUnconventionally(_nextVertex, 0);
                        }

                        return AddBarrierThenTranslateVertex(cc, clockwise: true); 
                    }
                default:
                    return InvalidVertex(_nextVertex.Vertex);
            }
        }
    }
}
