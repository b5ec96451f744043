/*
 * Walks chains of positive-valued hexagons depth first and fences each chain with edge barriers.
 * ProcessHexagon seeds the walk with StackContinuations and then drains _stack. Each entry is
 * three ints: a hexagon id, a start edge, and the edge toward an unprocessed neighbour.
 * ProcessContinuation consumes them. A hexagon with no unprocessed positive neighbour either
 * closes against a processed one or caps itself with two edges.
 */
using System.Collections.Generic;
using System.Collections;


namespace HexSimDomain
{
    public class LinearEdgeBarrierGenerator : EdgeBarrierGenerator
    {
        Stack _stack;

        public LinearEdgeBarrierGenerator(EdgeBarriers barriers, GridGeometry grid)
            : base(barriers, grid)
        {
            _stack = new Stack();
        }
        /// <summary>
        /// Edge 0 is the start, and a previous hexagon of 0 means none.
        /// </summary>
        protected override void ProcessHexagon(int hexagon, sbyte category)
        {
            StackContinuations(hexagon, 0, 0, category);
            while(_stack.Count != 0 )
                ProcessContinuation(category);
        }

        private void ProcessContinuation(sbyte category)
        {
            // Popped in the reverse of the push order used in StackContinuations.
            int hid = (int)_stack.Pop();
            int start = (int)_stack.Pop();
            int previous = (int)_stack.Pop();

            uint[] neighbors = _grid.GetNeighbors((uint)hid);
            int neighbor = (int)neighbors[previous];
            // A neighbour reached by another branch in the meantime is skipped. Otherwise the
            // neighbour starts one edge past the edge facing hid: previous 2 advances to 3, which
            // converts to 0.
            if (_processed[neighbor] == false)
            {
                AddBarriers(hid, neighbors, start, previous, category);
                StackContinuations(neighbor, ConvertedEdge(Advance(previous, +1)), hid, category);
            }
        }
        private void StackContinuations(int id, int start, int previous, sbyte category)
        {
            Stack stackOfEdges = new Stack();

            // Always, because the nonexistent previous process.
            stackOfEdges.Push(start);

            uint[] neighbors = _grid.GetNeighbors((uint)id);
            int edge, neighbor;
            int linkNeighbor = 0;
            int linkEdge = 0;                // Needed when there's a backtrack continuation.
            // Visits the six edges clockwise from start. Unprocessed positive neighbours become
            // continuations. The first processed positive neighbour that is neither previous nor
            // id 0 becomes the link.
            for (int el = start; el != start + 6; el++)
            {   
                edge = el % 6;
                neighbor = (int)neighbors[edge];
                if (_data[neighbor] > 0f)
                {
                    if (_processed[neighbor] == false)
                    {
                        stackOfEdges.Push(edge);
                        continue;
                    }
                    if (linkNeighbor == 0)
                    {
                        if (neighbor != previous)
                        {
                            linkEdge = edge;
                            linkNeighbor = neighbor;
                        }
                    }
                }
            }

            if (stackOfEdges.Count > 1)         // Continuations found.
            {
                // Example: start 0 with continuations at edges 2 and 4 leaves 0,2,4 on
                // stackOfEdges. This pushes (4,2,id) and then (2,0,id), so edge 2 pops first:
                // edges 0 and 1 get barriers, then the walk moves to that neighbour.
                while (stackOfEdges.Count > 1)
                {
                    _stack.Push((int)stackOfEdges.Pop());
                    _stack.Push((int)stackOfEdges.Peek());
                    _stack.Push(id);
                }
            }   
            else if (linkNeighbor > 0)          // Backtrack to orphaned neighbor found
            {
                AddBarriers(id, neighbors, start, linkEdge, category);
                ConnectToProcessedNeighbor(linkNeighbor, ConvertedEdge(linkEdge), category);
            }
            else                                // No continuations or orphaned neighbor found.
            {
                // Example: start 3 gives finish 5, fencing edges 3 and 4.
                int finish = Advance(start, 2);
                AddBarriers(id, neighbors, start, finish, category);
            }
            _processed[id] = true;
        }
        /// <summary>
        /// Moves from start past the edges already marked as barriers in this category, then adds
        /// barriers over that same run. If start is unmarked, nothing is added.
        /// </summary>
        private void AddBarriersClockwise(int hexagon, uint[] neighbors, int start, sbyte category)
        {
            int si = start;
            while (_barriers.IsBarrier((uint)hexagon, (uint)si, category))
            {
                si = Advance(si, +1);
            }
            AddBarriers(hexagon, neighbors, start, si, category);
        }
        private void ConnectToProcessedNeighbor(int id, int start, sbyte category)
        {
            uint[] neighbors = _grid.GetNeighbors((uint)id);
            AddBarriersClockwise(id, neighbors, Advance(start, +1), category);
        }
    }
}
