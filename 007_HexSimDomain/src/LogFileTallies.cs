/*
 * Reads the body of a HexSim log line by line and accumulates per-population, per-hexagon tallies
 * into public sorted lists. It keeps a current replicate and step, taken from STP lines and from
 * each record's own fields, and uses them to filter lines against minStep and maxStep. The tallies
 * cover dispersal paths, range membership, census combinations, births, deaths, barrier records
 * and interactions. Births and deaths that name a range are split over the hexagons of the last
 * RGD record for that range, so range definitions must come before the records that use them.
 * Reading ends at end of stream, once past maxStep in the last replicate, or at the first
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// A sparse collection of tallies extracted from a log file.
    /// </summary>
    public class LogFileTallies
    {
        /// <summary>
        /// Identifiers of populations in this log file
        /// </summary>
        public List<uint> popIds = new List<uint>();
        /// <summary>
        /// Tallies of individuals at each hexagon in each population at the current
        /// time. The top level index is the population id, the next level is
        /// the hexagon id, and the associated value is the size of the population
        /// at that hexagon.
        /// </summary>
        public SortedList<uint, SortedList<uint, ulong>> indivs = new SortedList<uint, SortedList<uint, ulong>>();
        /// <summary>
        /// Tallies of clusters in each population at the current hexagon at the current
        /// time. The top level index is the population id, the next level is
        /// the hexagon id, and the associated list contains the number of individuals
        /// in each clump of individuals.
        /// </summary>
        public SortedList<uint, SortedList<uint, List<uint>>> groups = new SortedList<uint, SortedList<uint, List<uint>>>();
        /// <summary>
        /// Random number generator uses for sampling tallies.
        /// </summary>
        private Random _rnum;
        /// <summary>
        /// Keyed by population, then hexagon, then the combination code from CIN field 5. The float
        /// is a count that becomes fractional when a record is split across several hexagons.
        /// </summary>
        public SortedList<uint, SortedList<uint, SortedList<long, float>>> combos = new SortedList<uint, SortedList<uint, SortedList<long, float>>>();
        /// <summary>
        /// Keyed by population, then range id, holding the hexagons of that range's most recent RGD
        /// record. Each RGD replaces the list rather than appending to it.
        /// </summary>
        public SortedList<uint, SortedList<uint, List<uint>>> ranges = new SortedList<uint, SortedList<uint, List<uint>>>();
        /// <summary>
        /// Keyed by population, then hexagon, counting IND records at that hexagon. A population is
        /// counted whether it is the record's own population or the one named in field 4.
        /// </summary>
        public SortedList<uint, SortedList<uint, uint>> interactions = new SortedList<uint, SortedList<uint, uint>>();
        /// <summary>
        /// Keyed by population, then hexagon, counting births. A birth inside a range of n hexagons
        /// adds 1/n to each of them.
        /// </summary>
        public SortedList<uint, SortedList<uint, float>> births = new SortedList<uint, SortedList<uint, float>>();
        /// <summary>
        /// _first holds deaths attributed through a range, whole or split; _second holds deaths
        /// logged directly at a hexagon with range 0.
        /// </summary>
        public SortedList<uint, SortedList<uint, FloatPair>> deaths = new SortedList<uint, SortedList<uint, FloatPair>>();
        /// <summary>
        /// Filled by CIN records. In single-hexagon mode, _first counts records with a nonzero miss
        /// field and _second counts those with zero. In multi-hexagon mode only nonzero-miss
        /// records add to _first, split as 1/n. RGD records create the population entry but add
        /// nothing.
        /// </summary>
        public SortedList<uint, SortedList<uint, FloatPair>> usage = new SortedList<uint, SortedList<uint, FloatPair>>();
        /// <summary>
        /// Keyed by population, then hexagon, counting how many times the hexagon is listed in DSP
        /// paths.
        /// </summary>
        public SortedList<uint, SortedList<uint, float>> dispersalUsage = new SortedList<uint, SortedList<uint, float>>();
        /// <summary>
        /// Counts BAR records keyed by population, then BAR field 7, then BAR field 5.
        /// </summary>
        public SortedList<uint, SortedList<uint, SortedList<uint, float>>> barrierInteractions = new SortedList<uint, SortedList<uint, SortedList<uint, float>>>();
        private static readonly char[] _commaSep = { ',' };
        /// <summary>
        /// When reading the log file tallies, the current replicate being tallied.
        /// </summary>
        public uint curRep;
        /// <summary>
        /// When reading the log file tallies, the current step being tallied.
        /// </summary>
        public uint curStep;
        /// <summary>
        /// This is the largest hexagon id seen so far in dispersal, range, census, birth, death,
        /// barrier or interaction records, and it stays 0 if there are none.
        /// </summary>
        public uint maxHexagon;
        /// <summary>
        ///		Reads the tallies of every logged step, with no lower or upper step limit.
        /// </summary>
        /// <param name="reader"></param>
        public LogFileTallies(bool outputRepStep, StreamReader reader, bool useSingleHex, uint reps, uint steps)
            : this(outputRepStep, reader, 0, uint.MaxValue, useSingleHex, reps, steps)
        {
            // This assignment runs after the chained constructor has read the whole stream, so the
            // reading itself uses the Random that constructor creates.
            _rnum = new Random();
        }
        /// <summary>
        /// 	Used if both a reader and a min/max step are provided.  Lines before the minimum
        ///		step are skipped (range definitions excepted), and once we pass the maxStep in
        ///		the last replicate we quit reading.
        /// </summary>
        /// <param name="reader"></param>
        public LogFileTallies(bool outputRepStep, StreamReader reader, uint minStep, uint maxStep, bool useSingleHexagon, uint reps, uint steps)
        {
            string curLine = null;
            _rnum = new Random();
            // Counts RangeDynamics and Exploration EVR records per population within the current
            // step. It is cleared at every STP line and is not exposed outside the constructor.
            SortedList<uint, uint> repeats = new SortedList<uint, uint>();
            try
            {
                // The loop also ends at the break once past maxStep in the last replicate, or when
                // any parse throws into the catch at the bottom.
                while ((!(reader.EndOfStream)))
                {
                    curLine = reader.ReadLine();
                    // An STP line opens a step: the per-step tables are reset and curRep and
                    // curStep are set. Those values decide whether the lines that follow are kept,
                    // until the next STP or a record overwrites them.
                    if (curLine.StartsWith("STP,"))
                    {
                        // indivs and groups describe only the current step, so they are emptied
                        // before that step's lines are read.
                        indivs.Clear();
                        groups.Clear();
                        repeats.Clear();
                        string[] data = curLine.Split(_commaSep);
                        curRep = uint.Parse(data[1]);
                        curStep = uint.Parse(data[2]);
                        if (outputRepStep)
                        {
                            Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}", reps, steps, curRep, curStep);
                        }
                        continue;
                    }
                    else if ((curStep < minStep) && !(curLine.StartsWith("RGD")))
                    {
                        // Before minStep, only RGD lines are processed, so ranges defined early
                        // are known when later births and deaths refer to them. Example: with
                        // minStep 5, an RGD in step 3 still stores its hexagons, while a BTH in
                        // step 3 is skipped.
                        continue;
                    }
                    //	If we're past the requested time frame, cut the cord and run
                    if (curStep > maxStep && curRep < reps)
                    {
                        // Past maxStep in a replicate below reps, the rest of that replicate is
                        // skipped but reading goes on for later replicates. Example: with maxStep
                        // 10 and reps 3, step 11 of replicate 1 is skipped, not ended.
                        continue;
                    }
                    if (curStep > maxStep && curRep >= reps)
                    {
                        // Once curRep has reached reps and the step is past maxStep, nothing
                        // further is read.
                        break;
                    }
                    if (curLine.StartsWith("END"))
                    {
                        // END clears only indivs; groups stays until the next STP.
                        indivs.Clear();
                    }
                    //	Next Individuals table
                    //	Store all individuals by hexagon
                    else if (curLine.StartsWith("IDV,"))
                    {
                        // An IDV line holds a hexagon id followed by pairs of id and 64-bit value.
                        // An odd trailing field makes data[x + 1] throw. The same id twice within
                        // one hexagon in a step throws from Add. Either case ends reading through
                        // the catch.
                        string[] data = curLine.Split(_commaSep);
                        uint hexId = uint.Parse(data[1]);
                        if (!(indivs.ContainsKey(hexId)))
                        {
                            indivs.Add(hexId, new SortedList<uint, ulong>());
                        }

                        for (int x = 2; x < data.Length; x += 2)
                        {
                            uint indivId = uint.Parse(data[x]);
                            ulong data2 = ulong.Parse(data[x + 1]);
                            indivs[hexId].Add(indivId, data2);
                        }
                    }
                    else if (curLine.StartsWith("GRP,"))
                    {
                        // A GRP line holds a hexagon id, a population id, then group sizes. The
                        // sizes are appended to any already stored for that population and hexagon
                        // in the current step.
                        string[] data = curLine.Split(_commaSep);
                        uint hexId = uint.Parse(data[1]);
                        uint popId = uint.Parse(data[2]);

                        if (!(groups.ContainsKey(popId)))
                        {
                            groups.Add(popId, new SortedList<uint, List<uint>>());
                        }
                        if (!groups[popId].ContainsKey(hexId))
                        {
                            groups[popId].Add(hexId, new List<uint>());
                        }

                        for (int x = 3; x < data.Length; x++)
                        {
                            groups[popId][hexId].Add(uint.Parse(data[x]));
                        }
                    }
                    else if (curLine.StartsWith("GIN,") || (curLine.StartsWith("ERR,")) || (curLine.StartsWith("#")))
                    {
                        // GIN, ERR and comment lines carry nothing that is tallied here.
                        continue;
                    }
                    else
                    {
                        //
                        //	Data lines, many lines with misc data
                        //
                        string[] fields = curLine.Split(_commaSep);
                        // An empty line gives tok0 a newline. That matches no record type and
                        // leaves a single field, so the line is ignored.
                        string tok0 = (curLine.Length > 0) ? fields[0] : "\n";
                        if (tok0 == "DTS" || tok0 == "POP")
                        {
                            // DTS and POP lines describe the header's data sets and definitions
                            // and are not tallied.
                            continue;
                        }

                        // Every tallied record starts with type, replicate, step and population;
                        // records with four or fewer fields are ignored. These fields overwrite
                        // curRep and curStep, so the step filters on the next line use the
                        // record's own values.
                        if (fields.Length > 4)
                        {
                            curRep = uint.Parse(fields[1]);
                            curStep = uint.Parse(fields[2]);
                            uint popId = uint.Parse(fields[3]);
                            // popIds lists each population once, in order of first appearance.
                            if (!popIds.Contains(popId))
                            {
                                popIds.Add(popId);
                            }

                            if (tok0 == "EVR")
                            {
                                //	Count dispersal events per rep
                                string tok2 = fields[4];
                                // Only RangeDynamics and Exploration event records are counted,
                                // once per EVR line.
                                if (tok2 == "RangeDynamics" || tok2 == "Exploration")
                                {
                                    if (repeats.ContainsKey(popId))
                                    {
                                        repeats[popId]++;
                                    }
                                    else
                                    {
                                        repeats[popId] = 1;
                                    }
                                }
                            }

                            if (tok0 == "DSP")
                            {
                                //	Dispersal hexagon data
                                uint ids = uint.Parse(fields[4]);
                                // DSP: field 8 gives n, the number of hexagon ids that follow from
                                // field 9. If fewer than n fields are present, the parse throws.
                                uint len = uint.Parse(fields[8]);

                                if (!dispersalUsage.ContainsKey(popId))
                                {
                                    dispersalUsage.Add(popId, new SortedList<uint, float>());
                                }

                                for (int x = 9; x < (9 + len); x++)
                                {
                                    //
                                    //	Track dispersal hexagons
                                    //
                                    uint hex = uint.Parse(fields[x]);
                                    // maxHexagon only ever grows and is never reset, so it spans
                                    // every replicate and step read.
                                    if (hex > maxHexagon)
                                    {
                                        maxHexagon = hex;
                                    }

                                    // Each listed hexagon adds 1, so a hexagon listed twice in one
                                    // path counts 2.
                                    if (dispersalUsage[popId].ContainsKey(hex))
                                    {
                                        dispersalUsage[popId][hex]++;
                                    }
                                    else
                                    {
                                        dispersalUsage[popId][hex] = 1;
                                    }
                                }
                            }
                            else if (tok0 == "RGD")
                            {
                                //	Track range extensions by population and hexagon
                                uint rid;
                                // RGD: field 4 is the range id, and every field from 9 to the end
                                // of the line is a hexagon in that range.
                                rid = uint.Parse(fields[4]);
                                uint cnt = uint.Parse(fields[5]);
                                uint tim = uint.Parse(fields[8]);

                                if (!usage.ContainsKey(popId))
                                {
                                    usage.Add(popId, new SortedList<uint, FloatPair>());
                                }
                                if (!ranges.ContainsKey(popId))
                                {
                                    ranges[popId] = new SortedList<uint, List<uint>>();
                                }
                                if (!ranges[popId].ContainsKey(rid))
                                {
                                    ranges[popId][rid] = new List<uint>();
                                }
                                // Clearing first means the latest RGD replaces the range's
                                // hexagons. Example: a range logged as 4,5,6 and later as 5,7 ends
                                // up as 5,7.
                                ranges[popId][rid].Clear();

                                for (int x = 9; x < fields.Length; x++)
                                {
                                    uint hex = uint.Parse(fields[x]);
                                    if (hex > maxHexagon)
                                    {
                                        maxHexagon = hex;
                                    }
                                    ranges[popId][rid].Add(hex);
                                }
                            }
                            else if (tok0 == "CIN")
                            {
                                //	Count individual combinations found at hexagons
                                uint expId = uint.Parse(fields[4]);
                                // CIN: field 6 is the miss flag and field 8 is the count n of
                                // hexagon ids starting at field 9. The loop below only updates
                                // maxHexagon.
                                long combo = long.Parse(fields[5]);
                                uint miss = uint.Parse(fields[6]);
                                uint hexLen = uint.Parse(fields[8]);
                                for (int x = 9; x < (9 + hexLen); x++)
                                {
                                    uint hex = uint.Parse(fields[x]);
                                    if (hex > maxHexagon)
                                    {
                                        maxHexagon = hex;
                                    }
                                }

                                // A record with no hexagons updates neither usage nor combos.
                                if (hexLen > 0)
                                {
                                    uint hexId = 0;

                                    // With several hexagons, one listed id is picked at random;
                                    // the modulo keeps the index in 0..n-1. The picked id is used
                                    // only in single-hexagon mode, because the multi-hexagon
                                    // branches read every id again.
                                    if (hexLen > 1)
                                    {
                                        int index = (int)(_rnum.Next() % hexLen);
                                        hexId = uint.Parse(fields[9 + index]);
                                    }
                                    else
                                    {
                                        hexId = uint.Parse(fields[9]);
                                    }

                                    if (!usage.ContainsKey(popId))
                                    {
                                        usage[popId] = new SortedList<uint, FloatPair>();
                                    }

                                    if (useSingleHexagon)
                                    {
                                        //
                                        //	If using a single hexagon to log results, pick the
                                        //	first hexagon id we have and track that
                                        //
                                        if (!(usage[popId].ContainsKey(hexId)))
                                        {
                                            // A new pair starts at zero in both halves before the
                                            // first increment.
                                            usage[popId][hexId] = new FloatPair();
                                            usage[popId][hexId]._first = 0;
                                            usage[popId][hexId]._second = 0;
                                        }

                                        // A nonzero miss counts in _first and a zero miss in
                                        // _second.
                                        if (miss != 0)
                                        {
                                            usage[popId][hexId]._first++;
                                        }
                                        else
                                        {
                                            usage[popId][hexId]._second++;
                                        }
                                    }
                                    else
                                    {
                                        //
                                        //	If using multiple hexagons, for regular combos
                                        //	split the hit among all the contributing hexagons
                                        //
                                        if (miss != 0)
                                        {
                                            // Example: n = 4 with a nonzero miss adds 0.25 to
                                            // _first at each of the four hexagons. Records with
                                            // miss 0 add nothing in this mode.
                                            for (int x = 0; x < hexLen; x++)
                                            {
                                                hexId = uint.Parse(fields[9 + x]);
                                                if (!usage[popId].ContainsKey(hexId))
                                                {
                                                    usage[popId][hexId] = new FloatPair();
                                                    usage[popId][hexId]._first = 0;
                                                }
                                                usage[popId][hexId]._first += 1.0f / hexLen;
                                            }
                                        }
                                    }

                                    if (!combos.ContainsKey(popId))
                                    {
                                        combos.Add(popId, new SortedList<uint, SortedList<long, float>>());
                                    }

                                    // Either way each record adds a total of 1 for its
                                    // combination: a whole 1 at the one picked hexagon, or 1/n at
                                    // each listed hexagon.
                                    if (useSingleHexagon)
                                    {
                                        //
                                        //	If using a single hexagon to log results, pick the
                                        //	first hexagon id we have and track that
                                        //
                                        if (!(combos[popId].ContainsKey(hexId)))
                                        {
                                            combos[popId].Add(hexId, new SortedList<long, float>());
                                        }
                                        if (!combos[popId][hexId].ContainsKey(combo))
                                        {
                                            combos[popId][hexId].Add(combo, 0.0f);
                                        }
                                        combos[popId][hexId][combo]++;
                                    }
                                    else
                                    {
                                        //
                                        //	If tracking using multiple hexagons, split
                                        //	the results among all contributing hexagons
                                        //
                                        for (int x = 0; x < hexLen; x++)
                                        {
                                            hexId = uint.Parse(fields[9 + x]);
                                            if (!combos[popId].ContainsKey(hexId))
                                            {
                                                combos[popId].Add(hexId, new SortedList<long, float>());
                                            }
                                            if (!combos[popId][hexId].ContainsKey(combo))
                                            {
                                                combos[popId][hexId].Add(combo, 0.0f);
                                            }
                                            // Example: with three hexagons, each gets about 0.333
                                            // added for this combination.
                                            combos[popId][hexId][combo] += 1.0f / hexLen;
                                        }
                                    }
                                }

                            }
                            else if (tok0 == "BTH")
                            {
                                //	Count births per hexagon
                                uint range = uint.Parse(fields[6]);
                                // BTH: field 6 is the range id (0 for a birth at a single hexagon)
                                // and field 7 is the hexagon.
                                uint lhex = uint.Parse(fields[7]);
                                if (lhex > maxHexagon)
                                {
                                    maxHexagon = lhex;
                                }

                                if (!births.ContainsKey(popId))
                                {
                                    births[popId] = new SortedList<uint, float>();
                                }

                                // Range 0 counts a whole birth at the hexagon in field 7.
                                if (range == 0)
                                {
                                    //
                                    //	Individual is in a hexagon, record that
                                    //
                                    if (!births[popId].ContainsKey(lhex))
                                    {
                                        births[popId][lhex] = 1.0f;
                                    }
                                    else
                                    {
                                        births[popId][lhex]++;
                                    }
                                }
                                else if (ranges.ContainsKey(popId) && ranges[popId].ContainsKey(range) && ranges[popId][range].Count > 0)
                                {
                                    //
                                    //	If we have a range, split the result among the hexagons
                                    //
                                    float div = (float)(1.0 / ranges[popId][range].Count);
                                    // A birth in a known, non-empty range adds 1/n to each of its
                                    // n hexagons; for example, a 4-hexagon range gets 0.25 each.
                                    // Field 7's hexagon is not tallied in this case. A birth
                                    // naming a range with no RGD yet is not counted.
                                    foreach (uint x in ranges[popId][range])
                                    {
                                        if (!births[popId].ContainsKey(x))
                                        {
                                            births[popId][x] = div;
                                        }
                                        else
                                        {
                                            births[popId][x] += div;
                                        }
                                    }
                                }
                            }
                            else if (tok0 == "DTH")
                            {
                                // DTH: field 6 is the range id and field 8 is the hexagon, unlike
                                // BTH, which takes the hexagon from field 7.
                                uint range = uint.Parse(fields[6]);
                                uint lhex = uint.Parse(fields[8]);
                                if (lhex > maxHexagon)
                                {
                                    maxHexagon = lhex;
                                }

                                if (!deaths.ContainsKey(popId))
                                {
                                    deaths[popId] = new SortedList<uint, FloatPair>();
                                }

                                // knownRange requires an RGD with at least one hexagon, which
                                // keeps the modulo and the division below away from zero.
                                bool knownRange = ranges.ContainsKey(popId) && ranges[popId].ContainsKey(range) && ranges[popId][range].Count > 0;
                                // Range 0, or a known range in single-hexagon mode, records one
                                // whole death at a single hexagon. A nonzero range that is unknown
                                // reaches neither branch, so the death is dropped, though the
                                // population entry has already been created.
                                if ((range == 0) || (useSingleHexagon && knownRange))
                                {
                                    //
                                    //	If we're tracking a single hexagon, record it there
                                    //
                                    if (range != 0)
                                    {
                                        // In single-hexagon mode a death that has a range goes
                                        // entirely to one randomly picked hexagon in that range.
                                        int index = _rnum.Next() % ranges[popId][range].Count;
                                        lhex = ranges[popId][range][index];
                                    }
                                    // Range deaths go to _first and direct deaths to _second; a
                                    // new entry starts its counted half at 1.
                                    if (!deaths[popId].ContainsKey(lhex))
                                    {
                                        deaths[popId][lhex] = new FloatPair();
                                        if (range != 0)
                                        {
                                            deaths[popId][lhex]._first = 1.0f;
                                        }
                                        else
                                        {
                                            deaths[popId][lhex]._second = 1.0f;
                                        }
                                    }
                                    else if (range != 0)
                                    {
                                        deaths[popId][lhex]._first++;
                                    }
                                    else
                                    {
                                        deaths[popId][lhex]._second++;
                                    }
                                }
                                else if (knownRange)
                                {
                                    //
                                    //	If we have a range, split the results among the hexagons in
                                    //	the individuals range
                                    //
                                    float div = (float)(1.0 / (ranges[popId][range].Count));
                                    // In multi-hexagon mode a range death is split as 1/n into
                                    // _first of each range hexagon; for example, 0.5 each for a
                                    // two-hexagon range.
                                    foreach (uint x in ranges[popId][range])
                                    {
                                        if (!deaths[popId].ContainsKey(x))
                                        {
                                            deaths[popId][x] = new FloatPair();
                                            deaths[popId][x]._first = div;
                                        }
                                        else
                                        {
                                            deaths[popId][x]._first += div;
                                        }
                                    }
                                }
                            }
                            else if (tok0 == "BAR")
                            {
                                uint x, y;
                                x = uint.Parse(fields[4]);
                                y = uint.Parse(fields[5]);

                                uint xHex = uint.Parse(fields[6]);
                                uint xInd = uint.Parse(fields[7]);
                                // BAR: only field 5 is checked against maxHexagon, and it is also
                                // the innermost key of the count.
                                if (y > maxHexagon)
                                {
                                    maxHexagon = y;
                                }

                                if (!barrierInteractions.ContainsKey(popId))
                                {
                                    barrierInteractions[popId] = new SortedList<uint, SortedList<uint, float>>();
                                }
                                if (!barrierInteractions[popId].ContainsKey(xInd))
                                {
                                    barrierInteractions[popId][xInd] = new SortedList<uint, float>();
                                }
                                if (!barrierInteractions[popId][xInd].ContainsKey(y))
                                {
                                    barrierInteractions[popId][xInd][y] = 1.0f;
                                }
                                else
                                {
                                    barrierInteractions[popId][xInd][y]++;
                                }
                            }
                            else if (tok0 == "IND")
                            {
                                // IND: field 4 names a second population and field 13 the hexagon.
                                // A line with fewer than 14 fields throws here.
                                uint linPopId = uint.Parse(fields[4]);
                                uint linHex = uint.Parse(fields[13]);
                                if (linHex > maxHexagon)
                                {
                                    maxHexagon = linHex;
                                }

                                // Both populations' tables are created first, so neither increment
                                // below meets a missing key.
                                if (!(interactions.ContainsKey(popId)))
                                {
                                    interactions[popId] = new SortedList<uint, uint>();
                                }
                                if (!(interactions.ContainsKey(linPopId)))
                                {
                                    interactions[linPopId] = new SortedList<uint, uint>();
                                }

                                if (!interactions[popId].ContainsKey(linHex))
                                {
                                    interactions[popId][linHex] = 1;
                                }
                                else
                                {
                                    interactions[popId][linHex]++;
                                }
                                // This is skipped when the two populations match, so a
                                // self-interaction adds only 1 to that population's count.
                                if (popId != linPopId)
                                {
                                    if (!interactions[linPopId].ContainsKey(linHex))
                                    {
                                        interactions[linPopId][linHex] = 1;
                                    }
                                    else
                                    {
                                        interactions[linPopId][linHex]++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a non-numeric or missing field, stops reading at that line.
                // Everything tallied so far is kept, and the constructor returns normally after
                // printing the message.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
