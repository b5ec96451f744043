/*
 * Supplies the two hooks that BarrierGenerator.Generate drives. TransformToStartVertex turns the
 * first vertex into its vertex-3 form. AddBarriers then runs until it returns the hex-0 sentinel
 * or lands on a vertex in _lastVertex. TrendWest at the centre of the current hex picks the
 * branch.
 */
using System.Drawing;

namespace HexSimDomain
{
    public class NBarrierGenerator : BarrierGenerator
    {
        public NBarrierGenerator(PointF valuePair, WorkspaceManager wsm)
            : base(valuePair, wsm)
        {
        }
        /// <summary>
        /// Each pass pushes two barriers on the current hex: either _nextVertex and vertex 4, or
        /// vertices 2 and 1. The first branch crosses through vertex 5, the second through the
        /// counterclockwise equivalent of vertex 1.
        /// </summary>
        protected override HexVertex AddBarriers() // -> WBarrier
        {
            uint hex = _nextVertex.Hex;

            if (TrendWest(CentralCoordinates(hex))) // right
            {
                _barriers.Push(_nextVertex);
                HexVertex hv = new HexVertex(hex, 4);
                // Hex 0 ends the base loop; vertex 4 is not pushed in this case.
                if (IsLastVertex(hv)) return new HexVertex(0, 0);

                return AddBarrierThenTranslateVertex(hv, clockwise: true);
            }

            // This is from TransformToStartVertex(), but they vary.
            _barriers.Push(new HexVertex(hex, 2));
            // Here vertex 2 is already on the stack when the walk ends.
            if (IsLastVertex(_barriers.Peek())) return new HexVertex(0, 0);
        
            HexVertex hvB = new HexVertex(hex, 1);
            _barriers.Push(hvB);
            return _grid.EquivalentVertex(hvB, clockwise: false);
        }
        /// <summary>
        /// Vertex 3 passes through, and 1 and 5 become their equivalent vertices. Vertices 4, 0 and
        /// 2 push a barrier and cross.
        /// </summary>
        protected override HexVertex TransformToStartVertex() // -> WBarrier
        {
            switch(_nextVertex.Vertex)
            {
                case 3:
                    return _nextVertex;
                case 1:
                    return _grid.EquivalentVertex(_nextVertex, clockwise:false);
                case 5:
                    return _grid.EquivalentVertex(_nextVertex, clockwise: true);
                case 4:
                    if ( _nextVertex.Hex == 0 )
                    {
                        // Hex 0 takes the special path: the barrier goes on vertex (2 + 5) % 6 = 1
                        // of the first hex, the same vertex that AddBarriers pushes as hvB.
                        return AddFirstBarrierUnconventionally(_nextVertex, 2);
                    }

                    return AddBarrierThenTranslateVertex(_nextVertex, true);
                case 0:
                    {
                        HexVertex cc = _grid.EquivalentVertex(_nextVertex, clockwise: true);
                        if (cc.Hex == 0)
                        {
                            return AddFirstBarrierUnconventionally(_nextVertex, 2);
                        }

                        return AddBarrierThenTranslateVertex(cc, clockwise: true); 
                    }
                case 2:
                    {
                        HexVertex cc = _grid.EquivalentVertex(_nextVertex, clockwise: false);
                        if (cc.Hex == 0)
                        {
                            return AddFirstBarrierUnconventionally(_nextVertex, 2);
                        }

                        return AddBarrierThenTranslateVertex(cc, clockwise: true); 
                    }
                default:
                    return InvalidVertex(_nextVertex.Vertex);
            }
        }
    }
}
