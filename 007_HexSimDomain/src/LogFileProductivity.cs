/*
 * Keeps per-population birth and death counts keyed by a 64-bit index. AddBirth and AddDeath each
 * create a missing population or index entry on first use, so any stored count is at least 1.
 * Births and Deaths hand out the live lists.
 */
using System.Collections.Generic;

namespace HexSimDomain
{
    /// <summary>
    /// A LogFileProductivity instance contains a sorted list of birth and death
    /// tallies by population, sorted by numeric ID, of individuals who were born and died
    /// in a simulation.
    /// </summary>
    public class LogFileProductivity
    {
        /// <summary>
        /// Outer key is the population id; the inner key is the index passed in, and its value
        /// counts the calls made with that pair.
        /// </summary>
        private SortedList<uint, SortedList<ulong, uint>> _births;
        private SortedList<uint, SortedList<ulong, uint>> _deaths;

        public SortedList<uint, SortedList<ulong, uint>> Births
        {
            get { return _births; }
        }
        public SortedList<uint, SortedList<ulong, uint>> Deaths
        {
            get { return _deaths; }
        }

        public LogFileProductivity()
        {
            _births = new SortedList<uint, SortedList<ulong, uint>>();
            _deaths = new SortedList<uint, SortedList<ulong, uint>>();
        }

        /// <summary>
        /// Example: AddBirth(2, 7) called twice leaves Births[2][7] at 2, because the first call
        /// adds the entry at 0 before incrementing it.
        /// </summary>
        public void AddBirth(uint popId, ulong index)
        {
            if (!_births.ContainsKey(popId))
            {
                _births.Add(popId, new SortedList<ulong, uint>());
            }
            if (!_births[popId].ContainsKey(index))
            {
                _births[popId].Add(index, 0);
            }
            _births[popId][index]++;
        }
        /// <summary>
        /// Works the same way as AddBirth, but on the separate deaths table.
        /// </summary>
        public void AddDeath(uint popId, ulong index)
        {
            if (!_deaths.ContainsKey(popId))
            {
                _deaths.Add(popId, new SortedList<ulong, uint>());
            }
            if (!_deaths[popId].ContainsKey(index))
            {
                _deaths[popId].Add(index, 0);
            }
            _deaths[popId][index]++;
        }
    }
}
