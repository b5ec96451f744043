using System;
using System.Collections.Generic;
using System.Drawing;

namespace HexSimDomain
{
    /// <summary>
    /// Builds a stack of hexagon vertices marking barrier edges along the line y = X*x + Y held in
    /// _slopeIntercept. Subclasses decide which edges to push for one compass direction.
    /// </summary>
    public abstract class BarrierGenerator
    {
        protected GridGeometry _grid;
        /// <summary>
        /// Holds the end vertex plus its two equivalent vertices on neighboring hexes, so the walk
        /// stops whichever of the three names it reaches.
        /// </summary>
        protected List<HexVertex> _lastVertex;
        protected HexVertex _firstVertex;
        protected HexVertex _nextVertex;
        protected PointF _slopeIntercept;
        protected Stack<HexVertex> _barriers;
        protected WorkspaceManager _wsm;

        protected abstract HexVertex AddBarriers();
        protected abstract HexVertex TransformToStartVertex();

        public BarrierGenerator(PointF valuePair, WorkspaceManager wsm)
        {
            _wsm = wsm;
            _grid = _wsm.Grid;
            _slopeIntercept = valuePair;
        }
        public Stack<HexVertex> Generate(HexVertex first, HexVertex last)
        {
            // Copied so that later vertex changes cannot alter the caller's start vertex.
            _firstVertex = new HexVertex(first.Hex, first.Vertex);
            _barriers = new Stack<HexVertex>();
            SetLastVertex(last);
            
            // When start and end coincide, the stack is returned empty and nothing is walked.
            if(IsLastVertex(first))
            {
                return _barriers;
            }

            _nextVertex = _firstVertex;
            // The subclass moves the start onto the vertex its AddBarriers expects, and may push
            // the first barrier on the way.
            _nextVertex = TransformToStartVertex();

            // Most of the heavy lifting is in here.
            while(AddMoreBarriers())
            {
                // Each step pushes one or more barriers and returns the next vertex; hex 0
                // returned here ends the loop.
                _nextVertex = AddBarriers();
            }

            return _barriers;
        }
        protected void SetLastVertex(HexVertex hexVertex)
        {
            _lastVertex = new List<HexVertex>();
            _lastVertex.Add(hexVertex);
            // EquivalentVertex is called with both clockwise values so that all three hexes
            // sharing the corner are covered.
            _lastVertex.Add(_grid.EquivalentVertex(hexVertex, true));
            _lastVertex.Add(_grid.EquivalentVertex(hexVertex, false));
        }
        protected bool AddMoreBarriers()
        {
            // The start vertex is "invalid".  It terminates the loop.
            if ( _nextVertex.Hex == 0)
            {
                return false;
            }

            return ! IsLastVertex(_nextVertex);
        }
        protected bool IsLastVertex(HexVertex hexVertex)
        {
            return _lastVertex.Contains(hexVertex);
        }
        protected bool IsLastBarrier(HexVertex hexVertex)
        {
            return IsLastVertex(hexVertex) || IsLastVertex(NextVertex(hexVertex));
        }

        // Mechanics
        protected HexVertex NextVertex(HexVertex hv)
        {
            // Vertices run 0 to 5, so 5 wraps to 0.
            return new HexVertex(hv.Hex, (hv.Vertex + 1) % GridGeometry.EDGES);
        }
        protected HexVertex AddBarrierThenTranslateVertex(HexVertex hv, bool clockwise)
        {
            // The barrier is pushed before crossing, so the stack keeps the edge on the current
            // hex.
            _barriers.Push(hv);
            // Cross to the neighboring hex.
            HexVertex next = new HexVertex(hv.Hex, (hv.Vertex + 1) % GridGeometry.EDGES);
            
            return _grid.EquivalentVertex(next, clockwise);
        }

        // Convenience Methods
        protected bool TrendNorth(PointF coordinates)
        {
            // Value of the line at the point's x, with X the slope and Y the intercept.
            float fLine = _slopeIntercept.Y + _slopeIntercept.X * coordinates.X;
            return fLine < coordinates.Y; // fLine greater than, since north is down, positive y coordinates.
        }
        protected bool TrendWest(PointF coordinates)
        {
            float fLine;
            // float.MaxValue slope marks a vertical line, whose x position is then held in Y.
            if (_slopeIntercept.X == float.MaxValue)
            {
                fLine = _slopeIntercept.Y;
            }
            else
            {
                // Solves the line for x at the point's y; for example slope 2, intercept 1 and y 5
                // give x 2.
                fLine = (coordinates.Y - _slopeIntercept.Y) / _slopeIntercept.X;
            }

            return fLine < coordinates.X;
        }

        /// <summary>
        /// Thin wrappers so subclasses reach grid coordinates without touching _grid.
        /// </summary>
        protected PointF CentralCoordinates(uint hex)
        {
            return _grid.CentralCoordinates(hex);
        }
        protected PointF NorthCoordinates(uint hex)
        {
            return _grid.NorthCoordinates(hex);
        }

        protected HexVertex LastBarrier(HexVertex hexVertex)
        {
            PointF pNorth =  _grid.NorthCoordinates(hexVertex.Hex);

            if ( TrendNorth( NorthCoordinates(hexVertex.Hex) ) )
            {
                // This barrier is added in EdgeGraphicsTransformToStartVertex0().
                HexVertex temp =_grid.EquivalentVertex(hexVertex, false);
                temp.Vertex = 1;
                return temp;
            }
            return hexVertex;
        }
        protected HexVertex AddFirstBarrierUnconventionally(HexVertex hv, uint vertex)
        {
            // The first hex pre-populates the barrier stack with the hexes which started outside
            // the grid, so finding the first one is different in this special case.
            uint firstHex = hv.Vertex == vertex ? hv.Hex : _grid.EquivalentVertex(hv,false).Hex;

            // hv is a complete NWBarrier at this point.  Since _barriers is empty, hv occupies the top of the stack
            // which is the directional opposite of _nextVertex.
            HexVertex nextBarrier = new HexVertex(firstHex, (vertex + 5) % GridGeometry.EDGES);
            _barriers.Push(nextBarrier);

            return _grid.EquivalentVertex(nextBarrier, false);  // Return the vertex that points into the grid.
        }
        protected HexVertex InvalidVertex(uint vertex)
        {
            string s  = "Invalid hexagon vertex:  " + vertex.ToString() + "\nin EdgeGraphicsTransformToStartVertex0()";
            // Always throws; the return type only lets switch defaults use it in a return
            // statement.
            throw new HexSimException(s);
        }
        protected HexVertex StartGridBoundaryBarrier()
        {
            // With no barriers yet the walk is still at its first vertex.
            if (_barriers.Count == 0)
                return _firstVertex;

            return _barriers.Peek();
        }
    }
}
