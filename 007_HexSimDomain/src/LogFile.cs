using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace HexSimDomain
{
    /// <summary>
    /// Reads a simulation log file: the header through LogFileHeader, then the body lines, one
    /// record kind at a time. Body lines are comma separated and start with a tag. STP lines
    /// (STP,rep,step) open each time step, EVR lines (EVR,rep,step,pop,type,name) name the event
    /// whose records follow, and data lines carry rep, step and population in fields 1 to 3.
    /// </summary>
    public class LogFile
    {
        private static string _logFileSuffix = ".log";
        private static readonly char[] _commaSep = { ',' };

        private string _fileName;
        private StreamReader _reader;
        private LogFileHeader _header;
        /// <summary>
        /// Byte position of every STP line, filled by FillJumpTable.
        /// </summary>
        private ReplicateStepIndices _jumpTable;
        private uint _curRep;
        private uint _curStep;
        private string _eventName = "";
        private string _eventType = "";

        public static string LogFileSuffix
        {
            get { return _logFileSuffix; }
        }

        public LogFileHeader Header
        {
            get { return _header; }
        }

        /// <summary>
        /// Opens the log and reads its header. A file without a header (no population) is
        /// reported with an IOException.
        /// </summary>
        public LogFile(string fileName)
        {
            _fileName = fileName;
            _reader = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            try
            {
                _header = new LogFileHeader(_reader);
            }
            catch (Exception ex)
            {
                this.Close();
                throw new IOException(string.Format("Cannot read the log file header of {0}: {1}", fileName, ex.Message), ex);
            }
            if (_header.PopulationNames.Count == 0)
            {
                this.Close();
                throw new IOException(string.Format("{0} has no log file header.", fileName));
            }
            this.Rewind();
        }

        public void Close()
        {
            if (_reader != null)
            {
                _reader.Close();
                _reader = null;
            }
        }

        /// <summary>
        /// Positions the reader on the first body line, the first STP line.
        /// </summary>
        public void Rewind()
        {
            this.Seek(0);
            for (uint i = 0; i < _header._lineCount && !_reader.EndOfStream; i++)
            {
                _reader.ReadLine();
            }
        }

        public LogFileTallies GetLogFileTallies(bool outputRepStep, uint minStep, uint maxStep, bool useSingleHexagon)
        {
            LogFileTallies tallies = new LogFileTallies(outputRepStep, _reader, minStep, maxStep, useSingleHexagon, _header.Replicates, _header.Steps);
            // The tally and trait files read the births, deaths, usage and trait combinations of
            // every population with records, even when it has none of one kind
            foreach (uint popId in tallies.popIds)
            {
                if (!tallies.births.ContainsKey(popId))
                {
                    tallies.births.Add(popId, new SortedList<uint, float>());
                }
                if (!tallies.deaths.ContainsKey(popId))
                {
                    tallies.deaths.Add(popId, new SortedList<uint, FloatPair>());
                }
                if (!tallies.usage.ContainsKey(popId))
                {
                    tallies.usage.Add(popId, new SortedList<uint, FloatPair>());
                }
                if (!tallies.combos.ContainsKey(popId))
                {
                    tallies.combos.Add(popId, new SortedList<uint, SortedList<long, float>>());
                }
            }
            return tallies;
        }

        /// <summary>
        /// Reduces a full trait index of the named population to an index over the given traits.
        /// </summary>
        public ulong GetAdjustedTraitIndex(ulong traitIndex, List<string> traits, string popName)
        {
            uint popId = _header.PopulationIds[popName];
            List<string> allTraits;
            SortedList<string, List<string>> traitValues;
            if (!_header.TraitNames.TryGetValue(popId, out allTraits))
            {
                allTraits = new List<string>();
            }
            if (!_header.Traits.TryGetValue(popId, out traitValues))
            {
                traitValues = new SortedList<string, List<string>>();
            }
            return CsvFromLogFile.GetAdjustedTraitIndex(traitIndex, traits, popId, allTraits, traitValues);
        }

        #region record readers
        // Each reader returns the next record of its kind, or null at the end of the file.
        // Fields after rep, step and population follow the record's constructor, except where
        // LogFileTallies fixes a position: BTH range 6 and hexagon 7, DTH range 6 and hexagon 8,
        // RGD group 4, size 5 and hexagons from 9, CIN individual 4, trait index 5, hexagon
        // count 8 and hexagons from 9, BAR hexagon 5 and outcome 7, IND second population 4 and
        // hexagon 13, DSP hexagon count 8 and hexagons from 9.

        public LogFileBirth GetNextBirth()
        {
            string[] f = this.ReadFields("BTH");
            return (f == null) ? null : this.ParseBirth(f);
        }

        /// <summary>
        /// Germinations (GIN lines) have the layout of births.
        /// </summary>
        public LogFileBirth GetNextGermination()
        {
            string[] f = this.ReadFields("GIN");
            return (f == null) ? null : this.ParseBirth(f);
        }

        public LogFileDeath GetNextDeath()
        {
            string[] f = this.ReadFields("DTH");
            return (f == null) ? null : this.ParseDeath(f);
        }

        public LogFileGenetics GetNextGenetics()
        {
            string[] f = this.ReadFields("GEN");
            return (f == null) ? null : this.ParseGenetics(f);
        }

        public LogFileGenePop GetNextGenePop()
        {
            string[] f = this.ReadFields("GEN");
            if (f == null)
            {
                return null;
            }
            return new LogFileGenePop(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 5), ToULong(f, 9), GetGenome(f, 10));
        }

        public LogFileGeneLand GetNextGeneLand()
        {
            string[] f = this.ReadFields("GEN");
            if (f == null)
            {
                return null;
            }
            return new LogFileGeneLand(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 5), ToULong(f, 9), ToUInt(f, 4), GetGenome(f, 10));
        }

        public LogFileBarrierInteraction GetNextBarrierInteraction()
        {
            string[] f = this.ReadFields("BAR");
            if (f == null)
            {
                return null;
            }
            char outcome = (f.Length > 7 && f[7].Trim().Length > 0) ? f[7].Trim()[0] : ' ';
            return new LogFileBarrierInteraction(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 4), ToUInt(f, 5), outcome, _eventName, _eventType);
        }

        public LogFileInteraction GetNextInteraction()
        {
            string[] f = this.ReadFields("IND");
            if (f == null)
            {
                return null;
            }
            return new LogFileInteraction(ToUInt(f, 1), ToUInt(f, 2),
                ToUInt(f, 3), ToUInt(f, 5), ToULong(f, 6), ToULong(f, 7),
                ToUInt(f, 4), ToUInt(f, 9), ToULong(f, 10), ToULong(f, 11),
                ToUInt(f, 13), GetString(f, 8), GetString(f, 12), _eventName);
        }

        public LogFileMove GetNextMove()
        {
            string[] f = this.ReadFields("MOV");
            return (f == null) ? null : this.ParseMove(f);
        }

        public LogFileMatrixSelection GetNextMatrixSelection()
        {
            string[] f = this.ReadFields("MXI");
            if (f == null)
            {
                return null;
            }
            return new LogFileMatrixSelection(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 4), _eventName, _eventType);
        }

        public LogFileRange GetNextRange()
        {
            string[] f = this.ReadFields("RGD");
            if (f == null)
            {
                return null;
            }
            return new LogFileRange(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 4), ToUInt(f, 5), ToFloat(f, 6),
                GetHexagons(f, 9, uint.MaxValue), _eventName, _eventType);
        }

        /// <summary>
        /// Samples are read from the individual census lines (CIN).
        /// </summary>
        public LogFileSample GetNextSample()
        {
            string[] f = this.ReadFields("CIN");
            if (f == null)
            {
                return null;
            }
            return new LogFileSample(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 4),
                this.GetTraitValues(ToUInt(f, 3), ToULong(f, 5)), new List<ulong>(), new List<ulong>(), _eventName);
        }

        public LogFileCensus GetNextCensus()
        {
            string[] f = this.ReadFields("CIN");
            return (f == null) ? null : this.ParseCensus(f);
        }

        /// <summary>
        /// The life events of individuals: census (CIN), birth (BTH), network move (NMV) and
        /// death (DTH), each with the individual and the site where it happened.
        /// </summary>
        public LogFileLifeStyle GetNextLifestyle()
        {
            string[] f = this.ReadFields("CIN", "BTH", "NMV", "DTH");
            if (f == null)
            {
                return null;
            }
            uint id = ToUInt(f, 4);
            uint site = ToUInt(f, 5);
            if (f[0] == "CIN")
            {
                site = ToUInt(f, 9);
            }
            else if (f[0] == "BTH")
            {
                id = ToUInt(f, 8);
                site = ToUInt(f, 7);
            }
            else if (f[0] == "DTH")
            {
                site = ToUInt(f, 8);
            }
            return new LogFileLifeStyle(f[0], ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), id, site);
        }

        /// <summary>
        /// POL,rep,step,pop,patches, then patch, pollen count and pollen per hexagon for each patch.
        /// </summary>
        public LogFilePollen GetNextPollen()
        {
            string[] f = this.ReadFields("POL");
            if (f == null)
            {
                return null;
            }
            SortedDictionary<int, int> pollenMap = new SortedDictionary<int, int>();
            SortedDictionary<int, float> pollenDensities = new SortedDictionary<int, float>();
            uint patches = ToUInt(f, 4);
            for (int i = 0; i < patches && 7 + 3 * i < f.Length; i++)
            {
                int patch = int.Parse(f[5 + 3 * i]);
                pollenMap[patch] = int.Parse(f[6 + 3 * i]);
                pollenDensities[patch] = ToFloat(f, 7 + 3 * i);
            }
            return new LogFilePollen(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), pollenMap, pollenDensities);
        }

        /// <summary>
        /// Returns the next birth, death, move, census or genetics record of one individual.
        /// </summary>
        public ILogFileRecord GetNextIndiv(uint popId, uint indivId)
        {
            string[] f;
            while ((f = this.ReadFields("BTH", "DTH", "MOV", "CIN", "GEN")) != null)
            {
                ILogFileRecord record = null;
                uint id = ToUInt(f, 4);
                switch (f[0])
                {
                    case "BTH":
                        record = this.ParseBirth(f);
                        id = ToUInt(f, 8);
                        break;
                    case "DTH":
                        record = this.ParseDeath(f);
                        break;
                    case "MOV":
                        record = this.ParseMove(f);
                        break;
                    case "CIN":
                        record = this.ParseCensus(f);
                        break;
                    case "GEN":
                        record = this.ParseGenetics(f);
                        id = ToUInt(f, 5);
                        break;
                }
                if (record.PopId == popId && id == indivId)
                {
                    return record;
                }
            }
            return null;
        }

        /// <summary>
        /// Fecundity (FCD) or survival (SVD) lines of one population: rep, step, pop, then trait
        /// index, rate, count before and count after for each trait index.
        /// </summary>
        public LogFileVitals GetNextVitals(LogFileVitals.LogFileVitalsType type, uint popId)
        {
            string tag = (type == LogFileVitals.LogFileVitalsType.Reproduction) ? "FCD" : "SVD";
            string[] f;
            while ((f = this.ReadFields(tag)) != null)
            {
                if (ToUInt(f, 3) != popId)
                {
                    continue;
                }
                LogFileVitals vitals = new LogFileVitals(type, ToUInt(f, 1), ToUInt(f, 2), popId, _eventName);
                for (int i = 4; i + 3 < f.Length; i += 4)
                {
                    vitals.AddRate(ToULong(f, i), ToFloat(f, i + 1), ToUInt(f, i + 2), ToUInt(f, i + 3));
                }
                return vitals;
            }
            return null;
        }
        #endregion

        #region aggregates
        /// <summary>
        /// Trait index changes of individuals between census steps, births by parent and child
        /// trait index, and deaths, for steps start to stop. With a population and traits given,
        /// the indices are reduced to those traits.
        /// </summary>
        public LogFileTransitions GetTransitions(bool outputRepStep, uint start, uint stop, string population, List<string> traits)
        {
            LogFileTransitions transitions = new LogFileTransitions();
            bool onePop = (population != null && population != "");
            uint onePopId = onePop ? _header.PopulationIds[population] : 0;
            bool adjust = onePop && traits.Count != 0;
            // Last census trait index and step of each individual, by population
            SortedList<uint, Dictionary<uint, KeyValuePair<ulong, uint>>> last = new SortedList<uint, Dictionary<uint, KeyValuePair<ulong, uint>>>();
            uint rep = 0;
            string[] f;
            while ((f = this.ReadFields("STP", "CIN", "BTH", "DTH")) != null)
            {
                if (f[0] == "STP")
                {
                    this.WriteRepStep(outputRepStep);
                    continue;
                }
                uint step = ToUInt(f, 2);
                uint popId = ToUInt(f, 3);
                if (ToUInt(f, 1) != rep)
                {
                    // Individuals are not followed from one replicate into the next
                    last.Clear();
                    rep = ToUInt(f, 1);
                }
                if (step < start || step > stop || (onePop && popId != onePopId))
                {
                    continue;
                }
                if (!last.ContainsKey(popId))
                {
                    last.Add(popId, new Dictionary<uint, KeyValuePair<ulong, uint>>());
                }
                if (f[0] == "CIN")
                {
                    uint id = ToUInt(f, 4);
                    ulong index = adjust ? this.GetAdjustedTraitIndex(ToULong(f, 5), traits, population) : ToULong(f, 5);
                    KeyValuePair<ulong, uint> prev;
                    if (last[popId].TryGetValue(id, out prev) && prev.Value < step)
                    {
                        transitions.AddTransition(popId, prev.Key, index);
                        CountTransition(transitions, popId, prev.Key);
                    }
                    last[popId][id] = new KeyValuePair<ulong, uint>(index, step);
                }
                else if (f[0] == "BTH")
                {
                    ulong parentIndex = adjust ? this.GetAdjustedTraitIndex(ToULong(f, 5), traits, population) : ToULong(f, 5);
                    ulong childIndex = adjust ? this.GetAdjustedTraitIndex(ToULong(f, 9), traits, population) : ToULong(f, 9);
                    transitions.AddReproduction(popId, parentIndex, childIndex);
                    transitions.AddParent(popId, parentIndex, childIndex, ToUInt(f, 4));
                }
                else
                {
                    ulong index = adjust ? this.GetAdjustedTraitIndex(ToULong(f, 5), traits, population) : ToULong(f, 5);
                    transitions.AddDeath(popId, index);
                    // The dead count in the total of their trait index, so probabilities are
                    // survival rates
                    CountTransition(transitions, popId, index);
                    last[popId].Remove(ToUInt(f, 4));
                }
            }
            return transitions;
        }

        /// <summary>
        /// Births (by child trait index) and deaths of one population for steps start to stop.
        /// </summary>
        public LogFileProductivity GetProductivity(bool outputRepStep, uint start, uint stop, string population, List<string> traits)
        {
            LogFileProductivity productivity = new LogFileProductivity();
            uint popId = _header.PopulationIds[population];
            // The report reads both sides of the asked population, even when no one was born or died
            productivity.Births.Add(popId, new SortedList<ulong, uint>());
            productivity.Deaths.Add(popId, new SortedList<ulong, uint>());
            bool adjust = traits.Count != 0;
            string[] f;
            while ((f = this.ReadFields("STP", "BTH", "DTH")) != null)
            {
                if (f[0] == "STP")
                {
                    this.WriteRepStep(outputRepStep);
                    continue;
                }
                uint step = ToUInt(f, 2);
                if (step < start || step > stop || ToUInt(f, 3) != popId)
                {
                    continue;
                }
                int field = (f[0] == "BTH") ? 9 : 5;
                ulong index = adjust ? this.GetAdjustedTraitIndex(ToULong(f, field), traits, population) : ToULong(f, field);
                if (f[0] == "BTH")
                {
                    productivity.AddBirth(popId, index);
                }
                else
                {
                    productivity.AddDeath(popId, index);
                }
            }
            return productivity;
        }

        /// <summary>
        /// Birth and death hexagon of each individual, by population and replicate.
        /// </summary>
        public LogFileDisplacement GetDisplacement(bool outputRepStep, uint start, uint stop)
        {
            LogFileDisplacement displacement = new LogFileDisplacement();
            string[] f;
            while ((f = this.ReadFields("STP", "BTH", "DTH")) != null)
            {
                if (f[0] == "STP")
                {
                    this.WriteRepStep(outputRepStep);
                    continue;
                }
                uint step = ToUInt(f, 2);
                if (step < start || step > stop)
                {
                    continue;
                }
                if (f[0] == "BTH")
                {
                    uint popId = ToUInt(f, 3);
                    uint rep = ToUInt(f, 1);
                    displacement.AddBirth(popId, rep, ToUInt(f, 8), ToUInt(f, 7));
                    // The report looks up the deaths of each population and replicate with births,
                    // even when no one of them died in the steps asked
                    if (!displacement.Deaths.ContainsKey(popId))
                    {
                        displacement.Deaths.Add(popId, new SortedList<uint, SortedList<uint, uint>>());
                    }
                    if (!displacement.Deaths[popId].ContainsKey(rep))
                    {
                        displacement.Deaths[popId].Add(rep, new SortedList<uint, uint>());
                    }
                }
                else
                {
                    displacement.AddDeath(ToUInt(f, 3), ToUInt(f, 1), ToUInt(f, 4), ToUInt(f, 8));
                }
            }
            return displacement;
        }

        /// <summary>
        /// Every hexagon to hexagon step of the dispersal paths. The dispersal report reads the
        /// count from the pair's Value, so steps are added as unsuccessful moves.
        /// </summary>
        public LogFileDispersalMoves GetDispersalMoves(bool outputRepStep, uint start, uint stop)
        {
            LogFileDispersalMoves moves = new LogFileDispersalMoves();
            string[] f;
            while ((f = this.ReadFields("STP", "DSP")) != null)
            {
                if (f[0] == "STP")
                {
                    this.WriteRepStep(outputRepStep);
                    continue;
                }
                uint step = ToUInt(f, 2);
                if (step < start || step > stop)
                {
                    continue;
                }
                List<uint> path = GetHexagons(f, 9, ToUInt(f, 8));
                for (int i = 1; i < path.Count; i++)
                {
                    moves.AddMove(ToUInt(f, 3), path[i - 1], path[i], false);
                }
            }
            return moves;
        }

        /// <summary>
        /// Start and end hexagon of each dispersal path, counted as a success when the path's
        /// outcome field (6) is not zero.
        /// </summary>
        public LogFileDispersalMoves GetMoveFrequencies(bool outputRepStep, uint start, uint stop)
        {
            LogFileDispersalMoves moves = new LogFileDispersalMoves();
            string[] f;
            while ((f = this.ReadFields("STP", "DSP")) != null)
            {
                if (f[0] == "STP")
                {
                    this.WriteRepStep(outputRepStep);
                    continue;
                }
                uint step = ToUInt(f, 2);
                if (step < start || step > stop)
                {
                    continue;
                }
                List<uint> path = GetHexagons(f, 9, ToUInt(f, 8));
                if (path.Count > 0)
                {
                    moves.AddMove(ToUInt(f, 3), path[0], path[path.Count - 1], ToUInt(f, 6) != 0);
                }
            }
            return moves;
        }
        #endregion

        #region viewer
        /// <summary>
        /// Notes the file position of every STP line, then moves to the given replicate and step.
        /// </summary>
        public void FillJumpTable(uint rep, uint step)
        {
            _jumpTable = new ReplicateStepIndices();
            using (FileStream fs = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                byte[] buffer = new byte[65536];
                StringBuilder head = new StringBuilder();
                long pos = 0;
                long lineStart = 0;
                int n;
                while ((n = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < n; i++, pos++)
                    {
                        if (buffer[i] == '\n')
                        {
                            this.AddJump(head.ToString(), lineStart);
                            head.Length = 0;
                            lineStart = pos + 1;
                        }
                        else if (head.Length < 64)
                        {
                            // STP lines are short, so the start of a line is enough
                            head.Append((char)buffer[i]);
                        }
                    }
                }
                this.AddJump(head.ToString(), lineStart);
            }
            this.JumpToRepStep(rep, step);
        }

        /// <summary>
        /// Moves to the STP line of the given replicate and step; stays put if there is none.
        /// </summary>
        public void JumpToRepStep(uint rep, uint step)
        {
            if (_jumpTable == null)
            {
                this.FillJumpTable(rep, step);
                return;
            }
            long pos = _jumpTable.GetFilePos(rep, step);
            if (pos >= 0)
            {
                this.Seek(pos);
            }
        }

        /// <summary>
        /// Returns the next playback record whose kind the filter holds: spatial data updates
        /// (DTS), group ranges (RGD), trait counts (CIN), interactions (IND) and dispersal paths
        /// (DSP). A clock record is returned for every STP line and PvizEnd at the end of the file.
        /// </summary>
        public PvizData GetNextRecord(LogFileFilter filter)
        {
            string[] f;
            while ((f = this.ReadLineFields()) != null)
            {
                switch (f[0])
                {
                    case "STP":
                        return new PvizSimClock(_curRep, _curStep);
                    case "DTS":
                        if (filter.Contains(PvizRecordType.SpatialDataSeries))
                        {
                            return new PvizSpatialDataUpdate(_curStep);
                        }
                        break;
                    case "RGD":
                        if (filter.Contains(PvizRecordType.Group))
                        {
                            return new PvizGroup(ToUInt(f, 3), GetHexagons(f, 9, uint.MaxValue), 2);
                        }
                        break;
                    case "CIN":
                        if (filter.Contains(PvizRecordType.TraitCount))
                        {
                            return new PvizTraitCount(ToUInt(f, 3), ToULong(f, 5), GetHexagons(f, 9, ToUInt(f, 8)));
                        }
                        break;
                    case "IND":
                        if (filter.Contains(PvizRecordType.Interaction))
                        {
                            return new PvizInteraction(ToUInt(f, 3), ToUInt(f, 13));
                        }
                        break;
                    case "DSP":
                        if (filter.Contains(PvizRecordType.MovePath))
                        {
                            return new PvizMovepath(ToUInt(f, 4), ToUInt(f, 3), ToULong(f, 5), GetHexagons(f, 9, ToUInt(f, 8)));
                        }
                        break;
                }
            }
            return new PvizEnd();
        }
        #endregion

        #region helpers
        private void Seek(long pos)
        {
            _reader.BaseStream.Seek(pos, SeekOrigin.Begin);
            _reader.DiscardBufferedData();
            _eventName = "";
            _eventType = "";
        }

        private void AddJump(string line, long lineStart)
        {
            if (line.StartsWith("STP,"))
            {
                string[] f = line.TrimEnd('\r').Split(_commaSep);
                if (f.Length > 2)
                {
                    _jumpTable.Add(uint.Parse(f[1]), uint.Parse(f[2]), lineStart);
                }
            }
        }

        /// <summary>
        /// Reads and splits the next line, keeping the current replicate, step and event.
        /// Returns null at the end of the file.
        /// </summary>
        private string[] ReadLineFields()
        {
            if (_reader.EndOfStream)
            {
                return null;
            }
            string[] f = _reader.ReadLine().Split(_commaSep);
            if (f[0] == "STP" && f.Length > 2)
            {
                _curRep = uint.Parse(f[1]);
                _curStep = uint.Parse(f[2]);
            }
            else if (f[0] == "EVR" && f.Length > 5)
            {
                _eventType = f[4].Trim();
                _eventName = f[5].Trim();
            }
            return f;
        }

        /// <summary>
        /// Reads on to the next line with one of the tags. Returns null at the end of the file.
        /// </summary>
        private string[] ReadFields(params string[] tags)
        {
            string[] f;
            while ((f = this.ReadLineFields()) != null)
            {
                if (Array.IndexOf(tags, f[0]) >= 0)
                {
                    return f;
                }
            }
            return null;
        }

        private void WriteRepStep(bool outputRepStep)
        {
            if (outputRepStep)
            {
                Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}", _header.Replicates, _header.Steps, _curRep, _curStep);
            }
        }

        private LogFileBirth ParseBirth(string[] f)
        {
            return new LogFileBirth(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 6), ToUInt(f, 4), ToULong(f, 5),
                ToUInt(f, 8), ToULong(f, 9), ToUInt(f, 10), ToUInt(f, 7), _eventName);
        }

        private LogFileDeath ParseDeath(string[] f)
        {
            return new LogFileDeath(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 6), ToUInt(f, 4), ToULong(f, 5), ToUInt(f, 8), _eventName);
        }

        private LogFileGenetics ParseGenetics(string[] f)
        {
            return new LogFileGenetics(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 4), ToUInt(f, 5), ToUInt(f, 6), ToUInt(f, 7), ToUInt(f, 8),
                ToULong(f, 9), GetGenome(f, 10));
        }

        private LogFileCensus ParseCensus(string[] f)
        {
            return new LogFileCensus(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 4),
                this.GetTraitValues(ToUInt(f, 3), ToULong(f, 5)), "", ToUInt(f, 9), _eventName);
        }

        private LogFileMove ParseMove(string[] f)
        {
            LogFileMove move = new LogFileMove(ToUInt(f, 1), ToUInt(f, 2), ToUInt(f, 3), ToUInt(f, 4), ToULong(f, 5), _eventName);
            move.NumberOfDispersals = ToUInt(f, 6);
            move.HexagonsDispersed = ToUInt(f, 7);
            move.MetersDispersed = ToFloat(f, 8);
            move.NumberOfExplorations = ToUInt(f, 9);
            move.HexagonsExplored = ToUInt(f, 10);
            move.Outcome = GetString(f, 11);
            return move;
        }

        /// <summary>
        /// Splits a trait index into the value of each trait, in the header's trait order; the
        /// last trait varies fastest.
        /// </summary>
        private List<uint> GetTraitValues(uint popId, ulong traitIndex)
        {
            List<uint> values = new List<uint>();
            List<string> names;
            if (!_header.TraitNames.TryGetValue(popId, out names))
            {
                return values;
            }
            ulong rest = traitIndex;
            for (int i = names.Count - 1; i >= 0; i--)
            {
                uint count = (uint)_header.Traits[popId][names[i]].Count;
                values.Insert(0, (count > 0) ? (uint)(rest % count) : 0);
                rest = (count > 0) ? rest / count : rest;
            }
            return values;
        }

        private static void CountTransition(LogFileTransitions transitions, uint popId, ulong index)
        {
            if (!transitions.TransitionCounts.ContainsKey(popId))
            {
                transitions.TransitionCounts.Add(popId, new SortedList<ulong, uint>());
            }
            if (!transitions.TransitionCounts[popId].ContainsKey(index))
            {
                transitions.TransitionCounts[popId].Add(index, 0);
            }
            transitions.TransitionCounts[popId][index]++;
        }

        /// <summary>
        /// Up to count hexagon ids starting at field first.
        /// </summary>
        private static List<uint> GetHexagons(string[] f, int first, uint count)
        {
            List<uint> hexagons = new List<uint>();
            for (int i = first; i < f.Length && (uint)(i - first) < count; i++)
            {
                hexagons.Add(uint.Parse(f[i]));
            }
            return hexagons;
        }

        /// <summary>
        /// The genome is the rest of the line, which may itself hold commas.
        /// </summary>
        private static string GetGenome(string[] f, int first)
        {
            return (first < f.Length) ? string.Join(",", f, first, f.Length - first).Trim().Trim('"') : "";
        }

        // Missing trailing fields read as zero or empty.
        private static uint ToUInt(string[] f, int i)
        {
            return (i < f.Length) ? uint.Parse(f[i]) : 0;
        }

        private static ulong ToULong(string[] f, int i)
        {
            return (i < f.Length) ? ulong.Parse(f[i]) : 0;
        }

        private static float ToFloat(string[] f, int i)
        {
            return (i < f.Length) ? float.Parse(f[i], CultureInfo.InvariantCulture) : 0.0f;
        }

        private static string GetString(string[] f, int i)
        {
            return (i < f.Length) ? f[i].Trim() : "";
        }
        #endregion
    }
}
