using System.Collections.Generic;

namespace HexSimDomain
{
    /// <summary>
    /// A LogFileDispersalMoves contains a map of all dispersal moves in a simulation.
    /// </summary>
    public class LogFileDispersalMoves
    {
        /// <summary>
        /// Keyed by population, then origin hexagon, then destination hexagon. The value holds the
        /// success count as Key and the failure count as Value.
        /// </summary>
        private SortedList<uint, SortedList<uint, SortedList<uint, KeyValuePair<uint, uint>>>> _dispersalMoves;
        /// <summary>
        /// A map of dispersal moves from an origin hexagon to a destination hexagon
        /// </summary>
        /// <value>The dispersal moves.</value>
        public SortedList<uint, SortedList<uint, SortedList<uint, KeyValuePair<uint, uint>>>> DispersalMoves
        {
            get { return _dispersalMoves; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="LogFileDispersalMoves"/> class.
        /// </summary>
        public LogFileDispersalMoves()
        {
            _dispersalMoves = new SortedList<uint, SortedList<uint, SortedList<uint, KeyValuePair<uint, uint>>>>();
        }
        /// <summary>
        /// Adds a dispersal move to this instance's dispersal hexagon moves map
        /// </summary>
        /// <param name="From">From, origin hexmap.</param>
        /// <param name="To">To, destination hexmap.</param>
        /// <param name="success">Was this move successful?</param>
        public void AddMove(uint popId, uint From, uint To, bool success)
        {
            if (!_dispersalMoves.ContainsKey(popId))
            {
                _dispersalMoves.Add(popId, new SortedList<uint, SortedList<uint, KeyValuePair<uint, uint>>>());
            }
            if (!_dispersalMoves[popId].ContainsKey(From))
            {
                _dispersalMoves[popId].Add(From, new SortedList<uint, KeyValuePair<uint, uint>>());
            }
            if (!_dispersalMoves[popId][From].ContainsKey(To))
            {
                _dispersalMoves[popId][From].Add(To, new KeyValuePair<uint, uint>(0, 0));
            }
            // KeyValuePair cannot be changed in place, so the counts are read out, one is
            // incremented, and a new pair is stored.
            uint success2, ifail;
            success2 = _dispersalMoves[popId][From][To].Key;
            ifail = _dispersalMoves[popId][From][To].Value;
            if (success)
            {
                success2++;
            }
            else
            {
                ifail++;
            }
            _dispersalMoves[popId][From][To] = new KeyValuePair<uint, uint>(success2, ifail);
        }
    }
}
