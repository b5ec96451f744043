/*
 * Scans per-hexagon values and passes each hexagon whose value is positive and not yet marked in
 * _processed to the subclass's ProcessHexagon. That method records edge barriers through
 * AddBarriers. The constructor sets neither _data nor _processed, so both must be assigned before
 * FindBarriers runs.
 */
using System;
using System.Collections;

namespace HexSimDomain
{
    public abstract class EdgeBarrierGenerator
    {
        protected EdgeBarriers _barriers;
        protected GridGeometry _grid;
        protected float[] _data;
        protected BitArray _processed;

        protected abstract void ProcessHexagon(Int32 id, sbyte category);

        public EdgeBarrierGenerator(EdgeBarriers barriers, GridGeometry grid)
        {
            _barriers = barriers;
            _grid = grid;
        }
        protected bool FindBarriers(sbyte category)
        {
            for (int id = 0; id < _data.Length; ++id)
            {
                bool initialized = _processed[id];
                bool notBarrier = !(_data[id] > 0);

                if (!initialized) 
                {
                    if (!notBarrier)
                    {
                        ProcessHexagon(id, category);
                    }
                }
                // Every id is marked, whether or not it is a barrier; hexagons the subclass has
                // already marked are skipped by the check above.
                _processed[id] = true;
            }
            return true;
        }

        /// <summary>
        /// Covers the edges from start up to, but not including, finish. Equal values add nothing,
        /// and finish must be 0 to 5 for the loop to end.
        /// </summary>
        protected void AddBarriers(Int32 id, uint[] neighbors, int start, int finish, sbyte category)
        {
            for (int si = start; si != finish; si = Advance(si, 1))
            {
                AddBarrier(id, si, category);
                // The neighbour's facing edge, three steps round, gets the next category.
                AddBarrier((int)neighbors[si], Advance(si, +3), (sbyte)(category + 1));
            }
        }
        protected void AddBarrier(Int32 id, int edge, sbyte category)
        {
            _barriers.Add((uint)id, (uint)edge, category);
        }
        #region Mechanics------------------------
        /// <summary>
        /// Example: Advance(1, -2) lifts -2 to 4 and returns 5.
        /// </summary>
        protected int Advance(int edge, int distance)
        {
            int d = distance;
            while (d < 0)
            {
                d += 6; // Advancing through a negative distance is inconsistent in C#
            }

            return (edge + d) % 6;
        }
        protected int ConvertedEdge(int edge)
        {
            return (edge + 3) % 6;
        }
        #endregion
    }
}
