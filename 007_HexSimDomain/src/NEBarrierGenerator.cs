/*
 * Supplies the two hooks driven by BarrierGenerator.Generate. TransformToStartVertex brings the
 * first vertex to its vertex-4 form. AddBarriers is then called until it returns the hex-0
 * sentinel or reaches a vertex in _lastVertex. TrendNorth at the centre of the current hex decides
 * which pair of barriers is laid.
 */
using System.Drawing;

namespace HexSimDomain
{
    public class NEBarrierGenerator : BarrierGenerator
    {
        public NEBarrierGenerator(PointF valuePair, WorkspaceManager wsm)
            : base(valuePair, wsm)
        {
        }
        /// <summary>
        /// Either branch pushes two barriers on the current hex: _nextVertex and vertex 5, or
        /// vertices 3 and 2. The first branch crosses through vertex 0, since (5 + 1) % 6 = 0; the
        /// second crosses through the counterclockwise equivalent of vertex 2.
        /// </summary>
        protected override HexVertex AddBarriers() // -> NWBarrier
        {
            uint hex = _nextVertex.Hex;

            if (TrendNorth(CentralCoordinates(hex))) // up
            {
                _barriers.Push(_nextVertex);
                HexVertex hv = new HexVertex(hex, 5);
                // Returning hex 0 stops the base loop, and vertex 5 is left off the stack.
                if (IsLastVertex(hv)) return new HexVertex(0, 0);

                return AddBarrierThenTranslateVertex(hv, clockwise: true);
            }

            // This is from TransformToStartVertex(), but they vary.
            _barriers.Push(new HexVertex(hex, 3));
            // Vertex 3 has already been pushed when this test ends the walk.
            if (IsLastVertex(_barriers.Peek())) return new HexVertex(0, 0);
        
            HexVertex hvB = new HexVertex(hex, 2);
            _barriers.Push(hvB);
            return _grid.EquivalentVertex(hvB, clockwise: false);
        }
        /// <summary>
        /// Vertex 4 is kept and 2 and 0 are swapped for their equivalent vertices. Vertices 5, 1
        /// and 3 push a barrier and cross.
        /// </summary>
        protected override HexVertex TransformToStartVertex() // -> NWBarrier
        {
            switch(_nextVertex.Vertex)
            {
                case 4:
                    return _nextVertex;
                case 2:
                    return _grid.EquivalentVertex(_nextVertex, clockwise:false);
                case 0:
                    return _grid.EquivalentVertex(_nextVertex, clockwise: true);
                case 5:
                    if ( _nextVertex.Hex == 0 )
                    {
                        // With hex 0 the first barrier is placed specially, on vertex (3 + 5) % 6
                        // = 2 of the first hex, matching hvB in AddBarriers.
                        return AddFirstBarrierUnconventionally(_nextVertex, 3);
                    }

                    return AddBarrierThenTranslateVertex(_nextVertex, true);
                case 1:
                    {
                        HexVertex cc = _grid.EquivalentVertex(_nextVertex, clockwise: true);
                        if (cc.Hex == 0)
                        {
                            return AddFirstBarrierUnconventionally(_nextVertex, 3);
                        }

                        return AddBarrierThenTranslateVertex(cc, clockwise: true); 
                    }
                case 3:
                    {
                        HexVertex cc = _grid.EquivalentVertex(_nextVertex, clockwise: false);
                        if (cc.Hex == 0)
                        {
                            return AddFirstBarrierUnconventionally(_nextVertex, 3);
                        }

                        return AddBarrierThenTranslateVertex(cc, clockwise: true); 
                    }
                default:
                    return InvalidVertex(_nextVertex.Vertex);
            }
        }
    }
}
