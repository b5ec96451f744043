using System;
using System.Collections.Generic;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// LogFileHeader encapsulates the information contained in a HexSim output
    /// file's header. Upon calling the constructor the header section of the file
    /// is read and its information made available in a LogFileHeader instance.
    /// </summary>
    public class LogFileHeader
    {
        /// <summary>
        /// Name of this simulation scenario.
        /// </summary>
        private string _scenario;
        /// <summary>
        /// Path to the scenario file for this simulation
        /// </summary>
        private string _scenarioPath;
        /// <summary>
        /// Map of population ids by population name for each population
        /// in a simulation.
        /// </summary>
        private SortedList<string, uint> _populationIds;
        /// <summary>
        /// Map of population names by population id for each population
        /// in a simulation.
        /// </summary>
        private SortedList<uint, string> _populationNames;
        /// <summary>
        /// List of traits of an individual in a population.
        /// </summary>
        private SortedList<uint, SortedList<string, List<string>>> _traits;
        private SortedList<uint, List<string>> _traitNames;
        private SortedList<uint, SortedList<string, uint>> _traitIndices;
        private SortedList<uint, uint> _traitComboCounts;
        private uint _replicates;
        /// <summary>
        /// Number of steps in a replicate (time steps)
        /// </summary>
        private uint _steps;
        /// <summary>
        /// Number of hexagons in this simulation's world.
        /// </summary>
        private uint _hexagons;
        /// <summary>
        /// Number of rows in this simulation's world.
        /// </summary>
        private uint _rows;
        /// <summary>
        /// Number of columns in this simulation's world.
        /// </summary>
        private uint _cols;
        /// <summary>
        /// True if this simulation's world is narrow.
        /// </summary>
        private bool _narrow;
        private float _hexWidth;
        private List<LogFileDataSet> _dataSets;
        private bool _hasDispersal;
        private bool _hasExploration;
        private bool _hasRange;
        private bool _hasTraitCounts;
        private bool _hasInteractions;
        private static readonly char[] _commaSep = { ',' };
        public uint _lineCount;
        /// <summary>
        /// Number of hexagonal rows in this simulation's world.
        /// </summary>
        /// <value>The rows.</value>
        public uint Rows
        {
            get { return _rows; }
        }
        /// <summary>
        /// Number of hexagonal columns in this simulation's world.
        /// </summary>
        /// <value>The columns.</value>
        public uint Columns
        {
            get { return _cols; }
        }
        /// <summary>
        /// True if this simulation's world is "narrow"; otherwise, false.
        /// </summary>
        /// <seealso cref="Narrow"/>
        public bool Narrow
        {
            get { return _narrow; }
        }
        /// <summary>
        /// The width of hexagons in a simulation's world.
        /// </summary>
        /// <value>The width of the hex.</value>
        public float HexWidth
        {
            get { return _hexWidth; }
        }
        /// <summary>
        /// A sorted list of genetic traits of individuals comprising each population
        /// in a simulation.
        /// </summary>
        /// <value>The traits.</value>
        public SortedList<uint, SortedList<string, List<string>>> Traits
        {
            get { return _traits; }
        }
        /// <summary>
        /// Gets the trait names.
        /// </summary>
        /// <value>The trait names.</value>
        public SortedList<uint, List<string>> TraitNames
        {
            get { return _traitNames; }
        }
        /// <summary>
        /// Gets the trait indices.
        /// </summary>
        /// <value>The trait indices.</value>
        public SortedList<uint, SortedList<string, uint>> TraitIndices
        {
            get { return _traitIndices; }
        }

        /// <summary>
        /// Gets the trait combo counts.
        /// </summary>
        /// <value>The trait combo counts.</value>
        public SortedList<uint, uint> TraitComboCounts
        {
            get { return _traitComboCounts; }
        }

        /// <summary>
        /// Gets a sorted list of population names keyed by numeric population ID.
        /// </summary>
        /// <value>The population names.</value>
        public SortedList<uint, string> PopulationNames
        {
            get { return _populationNames; }
        }
        /// <summary>
        /// Gets a sorted list of population IDs keyed by population name.
        /// </summary>
        /// <value>The population ids.</value>
        public SortedList<string, uint> PopulationIds
        {
            get { return _populationIds; }
        }
        /// <summary>
        /// Gets the number of replicates in a simulation.
        /// </summary>
        /// <value>The replicates.</value>
        public uint Replicates
        {
            get { return _replicates; }
        }
        /// <summary>
        /// Gets the steps.
        /// </summary>
        /// <value>The steps.</value>
        public uint Steps
        {
            get { return _steps; }
        }
        /// <summary>
        /// Data sets describe large blocks of data found in the body of a log file.
        /// </summary>
        /// <value>The data sets.</value>
        public List<LogFileDataSet> DataSets
        {
            get { return _dataSets; }
        }
        /// <summary>
        /// True if this log file contains events of type "dispersal"; otherwise, false.
        /// </summary>
        /// <value><c>true</c> if this instance has dispersal; otherwise, <c>false</c>.</value>
        public bool HasDispersal
        {
            get { return _hasDispersal; }
        }
        /// <summary>
        /// True if this log file contains events of type "exploration"; otherwise, false.
        /// </summary>
        /// <value><c>true</c> if this instance has exploration; otherwise, <c>false</c>.</value>
        public bool HasExploration
        {
            get { return _hasExploration; }
        }
        /// <summary>
        /// True if this log file contains events of type "range dynamics"; otherwise, false.
        /// </summary>
        /// <value><c>true</c> if this instance has ranges; otherwise, <c>false</c>.</value>
        public bool HasRanges
        {
            get { return _hasRange; }
        }
        /// <summary>
        /// True if this log file contains events of type "trait count; otherwise, false.
        /// </summary>
        /// <value><c>true</c> if this instance has trait counts; otherwise, <c>false</c>.</value>
        public bool HasTraitCounts
        {
            get { return _hasTraitCounts; }
        }
        /// <summary>
        /// True if this log file contaings events of type "interaction"; otherwise, false.
        /// </summary>
        /// <value><c>true</c> if this instance has interactions; otherwise, <c>false</c>.</value>
        public bool HasInteractions
        {
            get { return _hasInteractions; }
        }
        /// <summary>
        /// Gets the scenario name.
        /// </summary>
        /// <value>The scenario.</value>
        public string Scenario
        {
            get { return _scenario; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="LogFileHeader"/> class.
        /// </summary>
        /// <param name="reader">Reader.</param>
        public LogFileHeader(StreamReader reader)
        {
            _populationNames = new SortedList<uint, string>();
            _populationIds = new SortedList<string, uint>();
            _traits = new SortedList<uint, SortedList<string, List<string>>>();
            _traitNames = new SortedList<uint, List<string>>();
            _traitIndices = new SortedList<uint, SortedList<string, uint>>();
            _traitComboCounts = new SortedList<uint, uint>();
            _dataSets = new List<LogFileDataSet>();

            //
            //	Read the file, interpreting as we go
            //
            uint traitIndex = 0, lc = 0;

            while (!(reader.EndOfStream))
            {
                //
                //	It supports tracking position in our log file
                //	at run time, but we don't use it
                //
                long lineStart = reader.BaseStream.Position;
                string line = reader.ReadLine();
                lc++;
                if (line.StartsWith("STP,"))
                {
                    // Header parsing stops at the first STP line, which opens the body. The count
                    // excludes that line, so _lineCount is the number of header lines read before
                    // it. The reader is left positioned just past the STP line.
                    _lineCount = lc = lc - 1;
                    return;
                }
                if (line.StartsWith("# Scenario"))
                {
                    int colon = line.IndexOf(':');
                    // Everything after the first colon is kept with its leading space. It is
                    // stored as the path, and its file name without extension becomes the scenario
                    // name. If there is no colon, IndexOf returns -1 and the whole line is kept.
                    string str = line.Substring(colon + 1);
                    _scenario = Path.GetFileNameWithoutExtension(str);
                    _scenarioPath = str;
                }
                else if (line.StartsWith("# Population"))
                { // # Population(parasite, 0)
                    int p = line.IndexOf('(');
                    int l = line.LastIndexOf(')');
                    // The text between the first '(' and the last ')' is split on commas into name
                    // and id, e.g. "parasite, 0" gives "parasite" and " 0". uint.Parse accepts the
                    // leading space. A duplicate name or id makes Add throw.
                    string pn = line.Substring(p + 1, l - p - 1);
                    string[] popnm = pn.Split(_commaSep);
                    uint data = uint.Parse(popnm[1]);
                    _populationIds.Add(popnm[0], data);
                    _populationNames.Add(data, popnm[0]);
                    // Trait indices are numbered from zero within each population block. Trait
                    // lines must therefore follow their own Population line, or indices carry on
                    // from the previous population.
                    traitIndex = 0;
                }
                else if (line.StartsWith("# Trait"))
                {
                    //
                    // Read a trait definition
                    // # Traits(Parasite)[Resist,0,0,0]
                    //
                    int paren = line.IndexOf('(');

                    // This scans for the ')' that matches the first '(', counting nested
                    // parentheses, so an actor name that itself contains parentheses stays whole.
                    // On exit, i is one past the matching ')'.
                    int pc = 1;
                    int i; for (i = paren + 1; ((pc > 0) && (i < line.Length)); i++)
                    {
                        if (line[i] == '(')
                        {
                            pc++;
                        }
                        if (line[i] == ')')
                        {
                            pc--;
                        }
                    }
                    // i - paren - 2 drops the closing parenthesis. For "(Parasite)" this yields
                    // "Parasite". If the name was never declared by a Population line, the
                    // dictionary lookup throws KeyNotFoundException.
                    string actor = line.Substring(paren + 1, i - paren - 2).Trim();
                    uint population = _populationIds[actor];
                    if (!(_traits.ContainsKey(population)))
                    {
                        _traits.Add(population, new SortedList<string, List<string>>());
                    }

                    if (!(_traitNames.ContainsKey(population)))
                    {
                        _traitNames.Add(population, new List<string>());
                    }

                    if (!(_traitIndices.ContainsKey(population)))
                    {
                        _traitIndices.Add(population, new SortedList<string, uint>());
                    }

                    if (!(_traitComboCounts.ContainsKey(population)))
                    {
                        // The combination count starts at 1 so that it can be multiplied by each
                        // trait's number of values.
                        _traitComboCounts.Add(population, 1);
                    }

                    int colon2 = line.IndexOf(':', i);
                    // Text after the colon that follows the actor, skipping one character, is
                    // split into the trait name and then its values. If no colon is found, IndexOf
                    // returns -1 and the substring starts at index 1 of the line.
                    string[] traits = line.Substring(colon2 + 2).Split(_commaSep);
                    _traitNames[population].Add(traits[0].Trim());
                    // A trait name repeated within one population makes Add throw.
                    _traitIndices[population].Add(traits[0].Trim(), traitIndex++);
                    // The number of combinations is the product of value counts across traits. For
                    // example, traits with 3 and 4 values give 12. A trait listed with no values
                    // multiplies the count by zero.
                    _traitComboCounts[population] *= (uint)(traits.Length - 1);
                    _traits[population].Add(traits[0].Trim(), new List<string>());
                    for (int j = 1; j < traits.Length; j++)
                    {
                        _traits[population][traits[0].Trim()].Add(traits[j].Trim());
                    }
                }
                else if (line.StartsWith("# Number of Replicates"))
                {
                    int c = line.IndexOf(':');
                    _replicates = uint.Parse(line.Substring(c + 1));
                }
                else if (line.StartsWith("# Time Steps"))
                {  //	Parse out the number of time steps
                    int c = line.IndexOf(':');
                    _steps = uint.Parse(line.Substring(c + 1));
                }
                else if (line.StartsWith("# Number of Hexagons"))
                {
                    int c = line.IndexOf(':');
                    _hexagons = uint.Parse(line.Substring(c + 1));
                }
                else if (line.StartsWith("# Number of Rows"))
                {
                    int c = line.IndexOf(':');
                    _rows = uint.Parse(line.Substring(c + 1));
                }
                else if (line.StartsWith("# Number of Columns"))
                {
                    int c = line.IndexOf(':');
                    _cols = uint.Parse(line.Substring(c + 1));
                }
                else if (line.StartsWith("# Is Narrow"))
                {
                    int c = line.IndexOf(':');
                    string data = line.Substring(c + 1).Trim();
                    // Only "1", "true" and "True" count as narrow. Any other text, such as "TRUE",
                    // is read as false.
                    _narrow = (data == "1" || data == "true" || data == "True");
                }
                else if (line.StartsWith("# Hexagon Width"))
                {
                    int c = line.IndexOf(':');
                    string data = line.Substring(c + 1).Trim();
                    // The width is read in the invariant culture, as the log's other numbers are.
                    _hexWidth = float.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (line.StartsWith("# POP,"))
                {
                    // This compact header line gives replicates, steps, hexagons, rows, columns
                    // and the narrow flag in fixed positions 1 to 6. It overrides any values read
                    // from the separate "# ..." lines that came earlier.
                    string[] def = line.Split(_commaSep);
                    _replicates = uint.Parse(def[1]);
                    _steps = uint.Parse(def[2]);
                    _hexagons = uint.Parse(def[3]);
                    _rows = uint.Parse(def[4]);
                    _cols = uint.Parse(def[5]);
                    // Here only "1" means narrow, which is stricter than the "# Is Narrow" form.
                    _narrow = ((def[6] == "1") ? true : false);
                }
                else if (line.StartsWith("DTS,") || line.StartsWith("# DTS,"))
                {  //	Parse a block of data at once, skipping forward in the log a bit
                    string[] flds = line.Split(_commaSep);
                    LogFileDataSet.LogFileDataSetType nftype = (flds[1] == "HEXMAP") ? LogFileDataSet.LogFileDataSetType.HexMap : LogFileDataSet.LogFileDataSetType.Other;

                    string nfname = flds[2];
                    if (nfname.StartsWith("\""))
                    {
                        // A name wrapped in double quotes is reduced by one character at each end.
                        // The name must not contain commas, because the line was split on every
                        // comma.
                        nfname = nfname.Substring(1, nfname.Length - 2);
                    }
                    uint nfsize = uint.Parse(flds[3]);
                    // The value is parsed only to check that it is numeric; it is never used after
                    // this.
                    long neftell = uint.Parse(flds[4]);    //skip over header as we are only a header reader here

                    List<uint> data = new List<uint>();
                    // The stored data list begins at field 3, so its first element repeats the
                    // size and the second is the same value read into neftell.
                    for (int x = 3; x < flds.Length; x++)
                    {
                        data.Add(uint.Parse(flds[x]));
                    }
                    LogFileDataSet lfds = new LogFileDataSet(nftype, nfname, nfsize, data);
                    _dataSets.Add(lfds);
                }
                else if (line.StartsWith("# Event") || line.StartsWith("EVT"))
                {  //	Parse a description of an event type
                    // For "# Event" lines the split starts at the colon, so field 1 is the event
                    // type. For "EVT" lines the whole line is split and field 1 is again the type.
                    // A line without a second field throws.
                    int colon = (line.StartsWith("#")) ? line.IndexOf(':') : 0;
                    string[] flds = line.Substring(colon).Split(_commaSep);
                    if (flds[1] == "Dispersal") _hasDispersal = true;
                    // Exploration events also produce range data, so they set the range flag as
                    // well.
                    if (flds[1] == "Exploration") { _hasExploration = true; _hasRange = true; }
                    if (flds[1] == "RangeDynamics") _hasRange = true;
                    if (flds[1] == "Census") _hasTraitCounts = true;
                    if (flds[1] == "Interaction") _hasInteractions = true;
                }
            }
        }
    }
}
