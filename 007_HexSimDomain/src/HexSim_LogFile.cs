/*
 * Keeps simulation events in memory and writes them out as comma-separated text lines. Two classes
 * tally events into nested sorted lists keyed first by population ID. LogFileDisplacement records
 * the hexagon of each birth and death, and LogFileTransitions counts trait-index changes,
 * reproductions, deaths and parent IDs. Each of these classes builds its inner levels the first
 * time a key is seen. The other classes each hold one event's values, fixed at construction, with
 * a static WriteHeader and an instance WriteRecord. A caller writes the header once and then one
 * WriteRecord per record, so the columns line up with the header's labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// Container to hold all births and deaths of individuals in a yearly simulation
    /// </summary>
    public class LogFileDisplacement
    {
        /// <summary>
        /// Maps population ID to replicate to individual ID to the hexagon of the birth. Because
        /// the innermost level is a SortedList, each individual can hold only one birth hexagon per
        /// population and replicate.
        /// </summary>
        private SortedList<uint /*_popId*/, SortedList<uint /*_rep*/, SortedList<uint /*_indivId*/, uint /*HexId*/>>> _births = null;
        private SortedList<uint/*_popId*/, SortedList<uint /*_rep*/, SortedList<uint /*_indivId*/, uint /*HexId*/>>> _deaths = null;

        /// <summary>
        /// Births and Deaths return the live nested lists, not copies, so anything a caller changes
        /// there changes this container's contents.
        /// </summary>
        public SortedList<uint /*_popId*/, SortedList<uint /*_rep*/, SortedList<uint /*_indivId*/, uint /*HexId*/>>> Births { get { return this._births; } }
        public SortedList<uint/*_popId*/, SortedList<uint /*_rep*/, SortedList<uint /*_indivId*/, uint /*HexId*/>>> Deaths { get { return this._deaths; } }

        /// <summary>
        /// Create a container of log information
        /// </summary>
        public LogFileDisplacement()
        {
            // Both outer lists exist from construction on, so AddBirth and AddDeath never need a
            // null check; the middle and inner levels appear only when first used.
            this._births = new SortedList<uint, SortedList<uint, SortedList<uint, uint>>>();
            this._deaths = new SortedList<uint, SortedList<uint, SortedList<uint, uint>>>();            
        }

        /// <summary>
        /// Add a birth to the container of all births and deaths. 
        /// </summary>
        /// <param name="popId">Population ID, used as the first key</param>
        /// <param name="replicate">Replicate number</param>
        /// <param name="indivId">UID of the individual, used in the third key</param>
        /// <param name="hexId">Hexagon ID</param>
        public void AddBirth(uint popId, uint replicate, uint indivId, uint hexId)
        {
            // The population level and then the replicate level are created on first sight. For
            // example, AddBirth(2, 0, 17, 905) on an empty container creates the entries for
            // population 2 and replicate 0 before storing 17 → 905.
            if (!this._births.ContainsKey(popId))
            {
                this._births.Add(popId, new SortedList<uint, SortedList<uint, uint>>());
            }
            if (!this._births[popId].ContainsKey(replicate))
            {
                this._births[popId].Add(replicate, new SortedList<uint, uint>());
            }
            // SortedList.Add throws ArgumentException when the key already exists. A second birth
            // for the same individual ID in the same population and replicate therefore fails
            // instead of replacing the hexagon.
            this._births[popId][replicate].Add(indivId, hexId);
        }

        /// <summary>
        /// Add a death to the container of all births and deaths. 
        /// </summary>
        /// <param name="popId">Population ID, used as the first key</param>
        /// <param name="replicate">Replicate number</param>
        /// <param name="indivId">UID of the individual, used in the third key</param>
        /// <param name="hexId">Hexagon ID</param>
        public void AddDeath(uint popId, uint replicate, uint indivId, uint hexId)
        {
            // Mirrors AddBirth on its own separate list, so an individual may appear in both
            // Births and Deaths with different hexagons.
            if (!this._deaths.ContainsKey(popId))
            {
                this._deaths.Add(popId, new SortedList<uint, SortedList<uint, uint>>());
            }
            if (!this._deaths[popId].ContainsKey(replicate))
            {
                this._deaths[popId].Add(replicate, new SortedList<uint, uint>());
            }
            // As with births, a repeated individual ID within one population and replicate throws
            // instead of overwriting the first death hexagon.
            this._deaths[popId][replicate].Add(indivId, hexId);
        }

    } // End class LogFileDisplacement.

    /// <summary>
    /// A container for a genetic profile of an individual
    /// </summary>
    public class LogFileGeneLand
    {
        /// <summary>
        /// Set only by the constructor and exposed through read-only properties, so a record does
        /// not change after it is created.
        /// </summary>
        private uint _rep = 0u;
        private uint _step = 0u;
        private uint _popId = 0u;
        private uint _id = 0u;
        private UInt64 _traitIndex = 0u;
        private uint _hex = 0u;
        /// <summary>
        /// Holds the genome text exactly as given; this class does no parsing or checking of its
        /// format.
        /// </summary>
        private string _genome = null;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint Id { get { return this._id; } }
        public UInt64 TraitIndex { get { return this._traitIndex; } }
        public uint Hexagon { get { return this._hex; } }
        public string Genome { get { return this._genome; } }


        /// <summary>
        /// Copies each argument into the matching field with no validation; a null genome is stored
        /// as null.
        /// </summary>
        public LogFileGeneLand(
            uint rep,
            uint step,
            uint popId,
            uint id,
            UInt64 traitIndex,
            uint hex,
            string genome)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._id = id;
            this._traitIndex = traitIndex;
            this._hex = hex;
            this._genome = genome;
        }
    }; // End class LogFileGeneLand.

    /// <summary>
    /// Container to hold trait transitions, reproductions, deaths and parents of individuals
    /// </summary>
    public class LogFileTransitions
    {
        /// <summary>
        /// Both maps go from population ID to the trait index before to the trait index after,
        /// ending in a running count. Each matching call adds one to a single cell.
        /// </summary>
        private SortedList<uint /*_popId*/, SortedList<ulong /*_from*/, SortedList<ulong /*_to*/, uint /*_count*/>>> _transitions = null;
        private SortedList<uint /*_popId*/, SortedList<ulong /*_from*/, SortedList<ulong /*_to*/, uint /*_count*/>>> _reproductions = null;

        /// <summary>
        /// Maps population ID to trait index to the number of deaths recorded at that index.
        /// </summary>
        private SortedList<uint /*_popId*/, SortedList<ulong /*_index*/, uint /*_count*/>> _deaths = null;

        /// <summary>
        /// Maps population ID to parent trait index to child trait index, ending in a list of
        /// parent IDs. A list is used so that every call is kept, and the same parent ID can appear
        /// more than once.
        /// </summary>
        private SortedList<uint /*_popId*/, SortedList<ulong /*parentIndex*/, SortedList<ulong /*childIndex*/, List<uint>/*parentId*/>>> _parents = null;

        /// <summary>
        /// These two counting maps start empty and are only exposed through their properties. No
        /// Add method in this class writes to them, so any entries come from code holding the
        /// returned references.
        /// </summary>
        private SortedList<uint /*PopID*/, SortedList<ulong /*traitId*/, uint /*count*/>> _transitionCounts;
        private SortedList<uint /*PopID*/, SortedList<uint /*count*/, uint /*size*/>> _reproductionCounts;

        /// <summary>
        /// All properties hand out the live collections, so reading code sees later additions and
        /// writing code changes this object's state.
        /// </summary>
        public SortedList<uint /*_popId*/, SortedList<ulong /*_from*/, SortedList<ulong /*_to*/, uint /*_count*/>>> Transitions { get { return this._transitions; } }
        public SortedList<uint /*_popId*/, SortedList<ulong /*_from*/, SortedList<ulong /*_to*/, uint /*_count*/>>> Reproductions { get { return this._reproductions; } }

        public SortedList<uint /*_popId*/, SortedList<ulong /*_index*/, uint /*_count*/>> Deaths { get { return this._deaths; } }

        public SortedList<uint /*_popId*/, SortedList<ulong /*parentIndex*/, SortedList<ulong /*childIndex*/, List<uint>/*parentId*/>>> Parents { get { return this._parents; } }

        public SortedList<uint /*PopID*/, SortedList<ulong /*traitId*/, uint /*count*/>> TransitionCounts { get { return this._transitionCounts; } }
        public SortedList<uint /*PopID*/, SortedList<uint /*count*/, uint /*size*/>> ReproductionCounts { get { return this._reproductionCounts; } }

        /// <summary>
        /// Create a container of log information
        /// </summary>
        public LogFileTransitions()
        {
            // Each outer list is created here so the Add methods can always check ContainsKey on
            // it directly.
            this._transitions = new SortedList<uint, SortedList<ulong, SortedList<ulong, uint>>>();
            this._reproductions = new SortedList<uint, SortedList<ulong, SortedList<ulong, uint>>>();
            this._deaths = new SortedList<uint, SortedList<ulong, uint>>();

            this._parents = new SortedList<uint, SortedList<ulong, SortedList<ulong, List<uint>>>>();

            this._transitionCounts = new SortedList<uint, SortedList<ulong, uint>>();
            this._reproductionCounts = new SortedList<uint, SortedList<uint, uint>>();
        }

        /// <summary>
        /// Count a transition from one trait index to another. 
        /// </summary>
        /// <param name="popId">Population ID, used as the first key</param>
        /// <param name="From">Trait index before the transition</param>
        /// <param name="To">Trait index after the transition</param>
        public void AddTransition(uint popId, UInt64 From, UInt64 To)
        {
            // Missing levels are created top-down and a new cell starts at zero, so the increment
            // below always finds a cell to add to. Tracing two calls AddTransition(1, 3, 5) on an
            // empty container leaves Transitions[1][3][5] == 2.
            if (!this._transitions.ContainsKey(popId))
            {
                this._transitions.Add(popId, new SortedList<ulong, SortedList<ulong, uint>>());
            }
            if (!this._transitions[popId].ContainsKey(From))
            {
                this._transitions[popId].Add(From, new SortedList<ulong, uint>());
            }
            if (!this._transitions[popId][From].ContainsKey(To))
            {
                this._transitions[popId][From].Add(To, 0);
            }
            // A call whose From equals To is counted like any other, under the same index on both
            // levels.
            this._transitions[popId][From][To]++;
        }

        /// <summary>
        /// Count a reproduction from a parent trait index to a child trait index. 
        /// </summary>
        /// <param name="popId">Population ID, used as the first key</param>
        /// <param name="From">Trait index of the parent</param>
        /// <param name="To">Trait index of the child</param>
        public void AddReproduction(uint popId, UInt64 From, UInt64 To)
        {
            // Same build-then-increment steps as AddTransition, on a separate map, so reproduction
            // counts never mix with transition counts.
            if (!this._reproductions.ContainsKey(popId))
            {
                this._reproductions.Add(popId, new SortedList<ulong, SortedList<ulong, uint>>());
            }
            if (!this._reproductions[popId].ContainsKey(From))
            {
                this._reproductions[popId].Add(From, new SortedList<ulong, uint>());
            }
            if (!this._reproductions[popId][From].ContainsKey(To))
            {
                this._reproductions[popId][From].Add(To, 0);
            }
            this._reproductions[popId][From][To]++;
        }

        /// <summary>
        /// Count a death at a trait index. 
        /// </summary>
        /// <param name="popId">Population ID, used as the first key</param>
        /// <param name="index">Trait index of the deceased</param>
        public void AddDeath(uint popId, UInt64 index)
        {
            // Two levels are enough here because a death needs only the population and the trait
            // index. Three calls for population 0 at index 8 give Deaths[0][8] == 3.
            if (!this._deaths.ContainsKey(popId))
            {
                this._deaths.Add(popId, new SortedList<ulong, uint>());
            }
            if (!this._deaths[popId].ContainsKey(index))
            {
                this._deaths[popId].Add(index, 0);
            }
            this._deaths[popId][index]++;
        }

        /// <summary>
        /// Add a parent to the container of all parents. 
        /// </summary>
        /// <param name="popId">Population ID, used as the first key</param>
        /// <param name="parentIndex">Trait index of the parent, used as the second key</param>
        /// <param name="childIndex">Trait index of the child, used as the third key</param>
        /// <param name="parentId">UID of the parent</param>
        public void AddParent(uint popId, UInt64 parentIndex, UInt64 childIndex, uint parentId)
        {
            // Each nesting level is created on first use, so the innermost List is ready before
            // the ID is appended.
            if (!this._parents.ContainsKey(popId))
            {
                this._parents.Add(popId, new SortedList<ulong, SortedList<ulong, List<uint>>>());
            }
            if (!this._parents[popId].ContainsKey(parentIndex))
            {
                this._parents[popId].Add(parentIndex, new SortedList<ulong, List<uint>>());
            }
            if (!this._parents[popId][parentIndex].ContainsKey(childIndex))
            {
                this._parents[popId][parentIndex].Add(childIndex, new List<uint>());
            }
            // Appends without checking for an existing entry, so the list length is the number of
            // calls for that population, parent index and child index.
            this._parents[popId][parentIndex][childIndex].Add(parentId);
        }

    } // End class LogFileTransitions.


    /// <summary>
    /// A container for dips of an individual's lifetime reproductive success or an individual's survivorship
    /// </summary>
    public class LogFileVitals
    {
        /// <summary>
        /// Written into the output by its name ("Reproduction" or "Survival"), because
        /// string.Format renders an enum value as its name.
        /// </summary>
        public enum LogFileVitalsType { Reproduction, Survival };

        /// <summary>
        /// Type, replicate, step, population and event name are fixed by the constructor; only the
        /// rate list and the two totals change afterwards.
        /// </summary>
        private LogFileVitalsType _type = LogFileVitalsType.Reproduction;
        private uint _rep = 0u;
        private uint _step = 0u;
        private uint _popId = 0u;
        /// <summary>
        /// Running totals summed over every AddRate call; WriteRecord divides one by the other to
        /// get the overall rate.
        /// </summary>
        private uint _before = 0u;
        private uint _after = 0u;
        /// <summary>
        /// Rates per trait index, kept sorted by key so WriteRecord emits them in ascending
        /// trait-index order.
        /// </summary>
        private SortedList<UInt64, float> _rates = null;
        private string _eventName = "";

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }

        public SortedList<UInt64, float> Rates { get { return this._rates; } }
        public string EventName { get { return this._eventName; } }

        /// <summary>
        /// Starts with an empty rate list and both totals at zero, so a record written before any
        /// AddRate shows an overall rate of 1.
        /// </summary>
        public LogFileVitals(LogFileVitalsType type, uint rep, uint step, uint popId, string EventName)
        {
            this._type = type;
            this._rep = rep;
            this._step = step;
            this._popId = popId;

            this._rates = new SortedList<ulong, float>();
            this._eventName = EventName;
        }

        /// <summary>
        /// Add throws ArgumentException on a trait index already present. Because it runs first, a
        /// failed call leaves both totals unchanged.
        /// </summary>
        public void AddRate(UInt64 traitIndex, float rate, uint before, uint after)
        {
            this._rates.Add(traitIndex, rate);

            // Sums rather than replaces, so the overall rate weights each trait index by its
            // counts. For example, 10→5 and 30→25 give 30/40 = 0.75, not the 0.67 mean of the two
            // rates.
            this._before += before;
            this._after += after;
        }
        /// <summary>
        /// Writes one fixed label line; the per-trait rates that follow in each record all fall
        /// under the last label, however many there are.
        /// </summary>
        public static void WriteHeader(TextWriter writer, uint rateCount)
        {
            // Write the header for the .csv file
            writer.Write("Replicate, Time Step, Type, Event Name, Pop ID, Rate, Rates by Trait Index");

            // Done, end the line
            writer.WriteLine();
        }

        /// <summary>
        /// Writes one line: replicate, step, type, event name, population ID and the overall rate,
        /// then one comma-led column per trait-index rate.
        /// </summary>
        public void WriteRecord(TextWriter writer)
        {
            uint i;

            float rate = 0.0f;

            // A zero "before" total would make the division undefined, so the overall rate is
            // reported as 1.0 in that case.
            if(this._before == 0)
            {
                rate = 1.0f;
            }
            else
            {
                // Both totals are cast to float before dividing so the result is fractional. After
                // 30 and 40, 30/40 gives 0.75; without the casts, integer division would give 0.
                rate = (float)this._after / (float)this._before;
            }

            // The invariant culture keeps '.' as the decimal separator, so a comma in a number
            // cannot be confused with the field separators.
            writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,10}, {1,10}, {2,10}, {3,10}, {4, 10}, {5, 10}",
                this._rep, this._step, this._type, this._eventName, this._popId, rate));
        
            // then, the rates by trait index
            foreach (UInt64 key in this._rates.Keys)
            {
                i = (uint)key;
                writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, ",{0, 10}", this.Rates[key]));
            }

            // Ends the record; WriteRecord writes exactly one line per call.
            writer.WriteLine();

        }

    }; // End class LogFileVitals.

    /// <summary>
    /// Utility class to contain information about the past range of the species.
    /// </summary>
    public class LogFileRange : ILogFileRecord
    {
        /// <summary>
        /// Holds one group's range for a time step: its identity, size, resources and the hexagons
        /// it covers.
        /// </summary>
        uint _rep, _step, _popId, _groupId, _groupSize;
        float _resource;
        List<uint> _hexagons;
        string _eventName, _eventType;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint GroupId { get { return this._groupId; } }
        public uint GroupSize { get { return this._groupSize; } }
        public float Resources { get { return this._resource; } }
        public List<uint> Hexagons { get { return this._hexagons; } }
        public string EventName { get { return this._eventName; } }
        public string EventType { get { return this._eventType; } }

        /// <summary>
        /// Copies scalars directly and takes its own copy of the hexagon list.
        /// </summary>
        public LogFileRange(uint rep, uint step, uint popId, uint groupId, uint groupSize, float resource, List<uint> hexagons, string EventName, string EventType)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._groupId = groupId;
            this._groupSize = groupSize;
            this._resource = resource;
            // A new List is built from the argument, so later changes to the caller's list do not
            // change this record. A null list makes this constructor throw ArgumentNullException.
            this._hexagons = new List<uint>(hexagons);
            this._eventName = EventName;
            this._eventType = EventType;
        }

        /// <summary>
        /// Create the header for range log records
        /// </summary>
        /// <param name="writer">A text writer with an open destination</param>
        static public void WriteHeader(TextWriter writer)
        {
            // The header ends with the single label Hexagons, under which a varying number of
            // values follows.
            writer.WriteLine("  Replicate,  Time Step, Event Name, Event Type,    Pop ID, Group ID, Group Size, Resources,  Number of Hexagons, Hexagons");
        }

        /// <summary>
        /// Write a single line of the log record for a range to an open writer
        /// </summary>
        /// <param name="writer">A text writer with an open destination</param>
        public void WriteRecord(TextWriter writer)
        {
            // Write the replicate number, time step, event name, event type, population id, group id, group size, resources, number of hexagons
            writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}, {6, 10}, {7, 10}, {8, 10}",
                this._rep, this._step, this._eventName, this._eventType, this._popId, this._groupId, this._groupSize, this._resource, this._hexagons.Count
                ));

            // Each hexagon becomes its own comma-led column after the count column. Rows differ in
            // length, and the count tells a reader how many trailing values belong to the row: a
            // count of 3 means three values follow.
            foreach (uint h in this._hexagons)
                writer.Write(", {0}", h);

            // Finishes the line only after all hexagons, so one record is always one line.
            writer.WriteLine();
        }
    }

    /// <summary>
    /// Utility class to contain information about a barrier interaction
    /// </summary>
    public class LogFileBarrierInteraction : ILogFileRecord
    {

        /// <summary>
        /// Holds one barrier crossing attempt: where it happened (edge and hexagon) and the result
        /// character.
        /// </summary>
        uint _rep, _step, _popId, _edge, _hexagon;
        /// <summary>
        /// Stored and written as a char; the header's legend pairs the values 1, 2 and 3 with
        /// transmission, deflection and death.
        /// </summary>
        char _outcome;
        string _eventName, _eventType;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint Edge { get { return this._edge; } }
        public uint Hexagon { get { return this._hexagon; } }
        public char Outcome { get { return this._outcome; } }
        public string EventName { get { return this._eventName; } }
        public string EventType { get { return this._eventType; } }

        /// <summary>
        /// Stores the arguments unchanged; the outcome character is not checked against the
        /// header's legend.
        /// </summary>
        public LogFileBarrierInteraction(uint rep, uint step, uint popId, uint edge, uint hexagon, char outcome, string EventName, string EventType)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._edge = edge;
            this._hexagon = hexagon;
            this._outcome = outcome;
            this._eventName = EventName;
            this._eventType = EventType;
        }

        static public void WriteHeader(TextWriter writer)
        {
            // The eighth label doubles as the legend for the outcome codes written in that column.
            writer.WriteLine("  Replicate,  Time Step, Event Name, Event Type,    Pop ID,     Edge,    Hexagon,   Outcome [Transmission 1] [Deflection 2] [Death 3]");
        }
        /// <summary>
        /// Columns follow the header order, with the event name before the event type and the
        /// population ID. The char outcome prints as the character itself.
        /// </summary>
        public void WriteRecord(TextWriter writer)
        {
            writer.WriteLine(
                "{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}, {6, 10}, {7, 10}",
                this._rep, this._step, this._eventName, this._eventType, this._popId, this._edge, this._hexagon, this._outcome
                );
        }
    }

    /// <summary>
    /// Utility class to contain information on a link selection event
    /// </summary>
    public class LogFileMatrixSelection : ILogFileRecord
    {
        /// <summary>
        /// Holds which matrix ID was selected for a population at a given replicate and step.
        /// </summary>
        uint _rep, _step, _popId, _matrixId;
        string _eventName, _eventType;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint MatrixId { get { return this._matrixId; } }
        public string EventName { get { return this._eventName; } }
        public string EventType { get { return this._eventType; } }

        /// <summary>
        /// Stores each argument unchanged, with no checks.
        /// </summary>
        public LogFileMatrixSelection(uint rep, uint step, uint popId, uint matrixId, string EventName, string EventType)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._matrixId = matrixId;
            this._eventName = EventName;
            this._eventType = EventType;
        }

        static public void WriteHeader(TextWriter writer)
        {
            // Six labels, matching the six fields WriteRecord writes in the same order.
            writer.WriteLine("  Replicate,  Time Step, Event Name, Event Type,    Pop ID,   Matrix ID");
        }
        /// <summary>
        /// Every field is right-aligned to width 10 and the line is ended by WriteLine, giving one
        /// record per line.
        /// </summary>
        public void WriteRecord(TextWriter writer)
        {
            writer.WriteLine(
                "{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}",
                this._rep, this._step, this._eventName, this._eventType, this._popId, this._matrixId
                );
        }
    }

    /// <summary>
    /// Utility class to contain information about an interaction between two individuals
    /// </summary>
    public class LogFileInteraction : ILogFileRecord
    {
        /// <summary>
        /// Holds both sides of an interaction: each individual's population, ID, trait index before
        /// and after, and status, plus the hexagon where it took place.
        /// </summary>
        uint _rep, _step, _primaryPopId, _secondaryPopId, _primaryIndivId, _secondaryIndivId, _hexagon;
        UInt64 _primaryTraitIndex, _secondaryTraitIndex, _primaryTraitIndexAfter, _secondaryTraitIndexAfter;
        string _primaryStatus, _secondaryStatus, _eventName;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        /// <summary>
        /// PopId reports the primary individual's population; the second individual's population is
        /// available through SecondaryPopId.
        /// </summary>
        public uint PopId { get { return this._primaryPopId; } }

        public uint PrimaryIndivId { get { return this._primaryIndivId; } }
        public UInt64 PrimaryTraitIndex { get { return this._primaryTraitIndex; } }
        public UInt64 PrimaryTraitIndexAfter { get { return this._primaryTraitIndexAfter; } }

        public uint SecondaryPopId { get { return this._secondaryPopId; } }
        public uint SecondaryIndivId { get { return this._secondaryIndivId; } }
        public UInt64 SecondaryTraitIndex { get { return this._secondaryTraitIndex; } }
        public UInt64 SecondaryTraitIndexAfter { get { return this._secondaryTraitIndexAfter; } }
        public string PrimaryStatus { get { return this._primaryStatus; } }
        public string SecondaryStatus { get { return this._secondaryStatus; } }
        public uint Hexagon { get { return this._hexagon; } }
        public string EventName { get { return this._eventName; } }

        /// <summary>
        /// The argument order groups each individual's IDs and trait indices, with both statuses
        /// near the end. The output order differs: there, each status follows its own individual's
        /// trait indices.
        /// </summary>
        public LogFileInteraction(
            uint rep, uint step,
            uint primaryPopId, uint primaryIndivId, UInt64 primaryTraitIndex, UInt64 primaryTraitIndexAfter,
            uint secondaryPopId, uint secondaryIndivId, UInt64 secondaryTraitIndex, UInt64 secondaryTraitIndexAfter,
            uint hexagon,
            string primaryStatus, string secondaryStatus, string EventName)
        {
            this._rep = rep;
            this._step = step;

            this._primaryPopId = primaryPopId;
            this._primaryIndivId = primaryIndivId;
            this._primaryTraitIndex = primaryTraitIndex;
            this._primaryTraitIndexAfter = primaryTraitIndexAfter;
            this._primaryStatus = primaryStatus;

            this._secondaryPopId = secondaryPopId;
            this._secondaryIndivId = secondaryIndivId;
            this._secondaryTraitIndex = secondaryTraitIndex;
            this._secondaryTraitIndexAfter = secondaryTraitIndexAfter;
            this._secondaryStatus = secondaryStatus;

            this._hexagon = hexagon;
            this._eventName = EventName;
        }

        /// <summary>
        /// The Location column is filled from the hexagon field, and the two Trait Index and Status
        /// label pairs refer to the primary and then the secondary individual.
        /// </summary>
        static public void WriteHeader(TextWriter writer)
        {

            writer.WriteLine("Replicate, Time Step, Event Name, Location, Primary Pop ID, Primary Indiv ID, Trait Index(before), Trait Index(after), Status, Secondary Pop ID, Secondary Indiv ID, Trait Index(before), Trait Index(after), Status");

        }


        /// <summary>
        /// Writes fourteen fields in header order: event name, then hexagon, then all primary
        /// fields, then all secondary fields.
        /// </summary>
        public void WriteRecord(TextWriter writer)
        {
            writer.WriteLine(
                "{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}, {6,10}, {7, 10}, {8, 10}, {9, 10}, {10, 10}, {11, 10}, {12, 10}, {13, 10}",
                this._rep, this._step, this._eventName, this._hexagon,
                this._primaryPopId, this._primaryIndivId, this._primaryTraitIndex, this._primaryTraitIndexAfter, this._primaryStatus,
                this._secondaryPopId, this._secondaryIndivId, this._secondaryTraitIndex, this._secondaryTraitIndexAfter, this._secondaryStatus);
        }
    }

    /// <summary>
    /// Utility class to contain information about a moving individual
    /// </summary>
    public class LogFileMove : ILogFileRecord
    {
        /// <summary>
        /// The dispersal and exploration counts, the distance and the outcome are not set by the
        /// constructor. Counts start at zero and the outcome at null until set through the
        /// properties.
        /// </summary>
        uint _rep, _step, _popId, _id, _numberOfDispersals, _hexagonsDispersed, _numberOfExplorations, _hexagonsExplored;
        UInt64 _traitIndex;
        float _metersdispersed;
        string _outcome, _eventName;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint ID { get { return this._id; } }
        public UInt64 TraitIndex { get { return this._traitIndex; } }
        /// <summary>
        /// These properties have setters, so a mover's record can be created first and then filled
        /// in as the movement is tallied.
        /// </summary>
        public uint NumberOfDispersals { get { return this._numberOfDispersals; } set { this._numberOfDispersals = value; } }
        public uint HexagonsDispersed { get { return this._hexagonsDispersed; } set { this._hexagonsDispersed = value; } }
        public float MetersDispersed { get { return this._metersdispersed; } set { this._metersdispersed = value; } }
        public uint NumberOfExplorations { get { return this._numberOfExplorations; } set { this._numberOfExplorations = value; } }
        public uint HexagonsExplored { get { return this._hexagonsExplored; } set { this._hexagonsExplored = value; } }
        public string Outcome { get { return this._outcome; } set { this._outcome = value; } }
        public string EventName { get { return this._eventName; } }

        /// <summary>
        /// Records only identity and trait index; the movement results are left for the setters.
        /// </summary>
        public LogFileMove(uint rep, uint step, uint popId, uint id, UInt64 traitIndex, string EventName)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._id = id;
            this._traitIndex = traitIndex;
            this._eventName = EventName;
        }

        /// <summary>
        /// Create the header for movement log records
        /// </summary>
        /// <param name="writer">A text writer with an open destination</param>
        static public void WriteHeader(TextWriter writer)
        {
            // Twelve labels; "Meters Displaced" heads the column filled from the dispersed
            // distance.
            writer.WriteLine(" Replicate, Time Step, Event Name, Pop ID, ID, Trait Index, Number of Dispersals, Hexagons Dispersed, Meters Displaced, Number of Explorations, Hexagons Explored, Outcome");
        }

        /// <summary>
        /// Write a single line of the log record for a movement to an open writer
        /// </summary>
        /// <param name="writer">A text writer with an open destination</param>
        public void WriteRecord(TextWriter writer)
        {
            // Writes the distance with four decimals under the invariant culture, so 1234.5
            // appears as 1234.5000 right-aligned to width 10. An outcome that was never set is
            // null and prints as an empty field.
            writer.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}, {6,10}, {7,10}, {8,10:F4}, {9,10}, {10,10}, {11,10}",
                this._rep, this._step, this._eventName, this._popId, this._id, this._traitIndex, this._numberOfDispersals, this._hexagonsDispersed,
                this._metersdispersed, this._numberOfExplorations, this._hexagonsExplored, this._outcome
                ));
        }
    }

    /// <summary>
    /// Utility class to contain information about a birth event of an individual 
    /// </summary>
    public class LogFileBirth : ILogFileRecord
    {
        /// <summary>
        /// Holds one birth: the parent and its trait index, the child and its trait index, the
        /// mate, the group and the hexagon.
        /// </summary>
        uint _rep, _step, _popId, _groupId, _parentId, _id, _mateId, _hexagon;
        UInt64 _parentTraitIndex, _traitIndex;
        string _eventName;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint GroupId { get { return this._groupId; } }
        public uint ParentId { get { return this._parentId; } }
        public UInt64 ParentTraitIndex { get { return this._parentTraitIndex; } }
        public uint ID { get { return this._id; } }
        public UInt64 TraitIndex { get { return this._traitIndex; } }
        public uint MateId { get { return this._mateId; } }
        public uint Hexagon { get { return this._hexagon; } }
        public string EventName { get { return this._eventName; } }

        /// <summary>
        /// Stores all eleven arguments unchanged.
        /// </summary>
        public LogFileBirth(uint rep, uint step, uint popId, uint groupId, uint parentId, UInt64 parentTraitIndex, uint id, UInt64 traitIndex, uint mateId, uint hexagon, string EventName)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._groupId = groupId;
            this._parentId = parentId;
            this._parentTraitIndex = parentTraitIndex;
            this._id = id;
            this._traitIndex = traitIndex;
            this._mateId = mateId;
            this._hexagon = hexagon;
            this._eventName = EventName;
        }

        static public void WriteHeader(TextWriter writer)
        {
            // Ten labels, in the order WriteRecord writes its fields; the hexagon has no column
            // here.
            writer.WriteLine("  Replicate,  Time Step, Event Name,    Pop ID, Group ID,  Parent ID, Parent Trait Index, Child ID, Child Trait Index, Mate ID");
        }
        /// <summary>
        /// Writes the parent's ID and trait index, then the child's ID and trait index, then the
        /// mate ID, matching the header.
        /// </summary>
        public void WriteRecord(TextWriter writer)
        {
            writer.WriteLine(
                "{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}, {6,10}, {7, 10}, {8, 10}, {9, 10}",
                this._rep, this._step, this._eventName, this._popId, this._groupId, this._parentId, this._parentTraitIndex, this._id, this._traitIndex, this._mateId
                );
        }
    }

    /// <summary>
    /// Utility class to contain information about a death event of an individual 
    /// </summary>
    public class LogFileDeath : ILogFileRecord
    {
        /// <summary>
        /// Holds one death: the group, the deceased's ID and trait index, and the hexagon.
        /// </summary>
        uint _rep, _step, _popId, _groupId, _id, _hexagon;
        UInt64 _traitIndex;
        string _eventName;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint GroupId { get { return this._groupId; } }
        public uint ID { get { return this._id; } }
        public UInt64 TraitIndex { get { return this._traitIndex; } }
        public uint Hexagon { get { return this._hexagon; } }
        public string EventName { get { return this._eventName; } }

        /// <summary>
        /// Stores all arguments unchanged.
        /// </summary>
        public LogFileDeath(uint rep, uint step, uint popId, uint groupId, uint id, UInt64 traitIndex, uint hexagon, string EventName)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._groupId = groupId;
            this._id = id;
            this._traitIndex = traitIndex;
            this._hexagon = hexagon;
            this._eventName = EventName;
        }

        /// <summary>
        /// Seven labels, matching the seven fields that WriteRecord writes.
        /// </summary>
        static public void WriteHeader(TextWriter writer)
        {
            writer.WriteLine("  Replicate,  Time Step, Event Name,    Pop ID, Group ID,  Deceased ID, Deceased Trait Index");
        }
        /// <summary>
        /// The hexagon stays available through its property but is not part of the written line.
        /// </summary>
        public void WriteRecord(TextWriter writer)
        {
            writer.WriteLine(
                "{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}, {6,10}",
                this._rep, this._step, this._eventName, this._popId, this._groupId, this._id, this._traitIndex);
        }
    }

    /// <summary>
    /// Utility class to contain information about the genetic profile of an individual.
    /// </summary>
    public class LogFileGenetics : ILogFileRecord
    {
        /// <summary>
        /// Holds one newborn's genetic record: parents, sex, natal hexagon, trait index and genome
        /// text.
        /// </summary>
        uint _rep, _step, _popId, _natalHexagon, _childId, _motherId, _fatherId, _childSex;
        UInt64 _traitIndex;
        string _genome;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint NatalHexagon { get { return this._natalHexagon; } }
        public uint ChildId { get { return this._childId; } }
        public uint MotherId { get { return this._motherId; } }
        public uint FatherId { get { return this._fatherId; } }
        public uint ChildSex { get { return this._childSex; } }
        public UInt64 TraitIndex { get { return this._traitIndex; } }
        public string Genome { get { return this._genome; } }

        /// <summary>
        /// Stores the genome string as given; it is parsed only later, by WriteGenePopRecord.
        /// </summary>
        public LogFileGenetics(uint rep, uint step, uint popId, uint natalHexagon, uint childId, uint motherId, uint fatherId, uint childSex, UInt64 traitIndex, string genome)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._natalHexagon = natalHexagon;
            this._childId = childId;
            this._motherId = motherId;
            this._fatherId = fatherId;
            this._childSex = childSex;
            this._traitIndex = traitIndex;
            this._genome = genome;
        }

        static public void WriteHeader(TextWriter writer)
        {
            // Eight labels; the genome comes last so that it can be any length.
            writer.WriteLine("  Replicate,  Time Step, Pop ID, Child ID, Mother ID, Father ID, Child Trait Index, Child Genome");
        }
        /// <summary>
        /// The genome is written without a width, as the final field, so embedded commas in it
        /// extend the line rather than shifting the earlier columns.
        /// </summary>
        public void WriteRecord(TextWriter writer)
        {
            writer.WriteLine(
                "{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}, {6,10}, {7}",
                this._rep, this._step, this._popId, this._childId, this._motherId, this._fatherId, this._traitIndex, this._genome);
        }

        /// <summary>
        /// Writes a genotype information in GenePop format (for Chromosomes)
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="key">A unique key indicating the xth record of this individual</param>
        public void WriteGenePopRecord(TextWriter writer, uint key)
        {
            //Indiv , 0001      109109     109107   ...
            writer.Write(String.Format("Indiv ({0,6:D6}, {1,6:D6}),", this._childId , key));

            // Genome on a gene by gene basis
            string[] geneLoci = this._genome.Split(new char[] {','});
            // The genome must be comma-separated loci, each holding exactly two alleles split by
            // one space, with no other spaces. A locus with a leading space yields an empty first
            // piece, so the parse below throws.
            foreach(string geneLocus in geneLoci)
            {
                // The first piece loses its first character and the second piece loses its last,
                // so each locus must carry one wrapping character on each side. For example, "(3
                // 7)" splits into "(3" and "7)" and parses to 3 and 7.
                string[] alleles = geneLocus.Split(new char[] { ' ' });
                // uint.Parse throws FormatException when what remains is not a plain non-negative
                // number, and the exception stops the line mid-write.
                uint o = uint.Parse(alleles[0].Substring(1).Trim());
                // A single-character second piece leaves an empty string, which also makes
                // uint.Parse throw.
                uint r = uint.Parse(alleles[1].Substring(0, alleles[1].Length - 1).Trim());
                // Increment both fields by 1, since traits are 0 based, but genepop files are 1 based
                writer.Write(String.Format(" {0,3:D3}{1,3:D3}", (o + 1) , (r + 1) ));
            }

            // D3 is a minimum width, so an allele of 999 or more, after the +1, widens its field
            // and breaks the fixed six-digit pairing per locus. For example, 3 and 7 are written
            // as " 004008".
            writer.WriteLine();
        }

    } // End class LogFileGenetics

    /// <summary>
    /// Utility class to contain information about a pollen distribution
    /// </summary>
    public class LogFilePollen : ILogFileRecord
    {
        /// <summary>
        /// Holds pollen counts and per-hexagon densities by patch for one population, replicate and
        /// step.
        /// </summary>
        uint _rep, _step, _popId;
        /// <summary>
        /// Both dictionaries are kept by reference, not copied, so changes the caller makes after
        /// construction show up when the record is written.
        /// </summary>
        SortedDictionary<int, int> _pollenMap;
        SortedDictionary<int, float> _pollenDensities;

        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public SortedDictionary<int, int> PollenMap { get { return this._pollenMap; } }
        public SortedDictionary<int, float> PollenDensities { get { return this._pollenDensities; } }

        /// <summary>
        /// A null map is accepted here but makes WriteRecord throw when it reads Count or the keys.
        /// </summary>
        public LogFilePollen(uint rep, uint step, uint popId, SortedDictionary<int, int> pollenMap, SortedDictionary<int,float> pollenDensities)
        {
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._pollenMap = pollenMap;            
            this._pollenDensities = pollenDensities;

        }

        static public void WriteHeader(TextWriter writer)
        {
            // The label after the patch count is quoted because it names a repeating group of
            // three values, whose commas would otherwise split it into separate columns.
            writer.WriteLine("  Replicate,  Time Step, Pop ID, Number of patches, \"[Patch, Pollen Count, Pollen per Hexagon]...\"");
        }
        public void WriteRecord(TextWriter writer)
        {
            // Writes the fixed fields and the number of patches, which tells a reader how many
            // triples follow on the line.
            writer.Write(
                "{0,10}, {1,10}, {2,10}, {3,10}",
                this._rep, this._step, this._popId, this._pollenMap.Count);

            // Patches come out in ascending order because SortedDictionary enumerates its keys
            // sorted.
            foreach(int patch in this._pollenMap.Keys)
            {
                // Every patch in the pollen map must also be a key in the density map, or the
                // indexer throws KeyNotFoundException. The invariant culture keeps '.' in the
                // densities.
                writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, ", {0}, {1}, {2}", patch, this._pollenMap[patch], this._pollenDensities[patch]));
            }

            // Ends the line after the last triple, so a map with no patches yields just the four
            // leading fields.
            writer.WriteLine();
        }
    } // End class LogFilePollen

    /// <summary>
    /// Utility class to contain information about a life style operator being chosen for an individual
    /// </summary>
    public class LogFileLifeStyle : ILogFileRecord
    {
        /// <summary>
        /// Holds the chosen operand, the individual and the site, along with replicate, step and
        /// population.
        /// </summary>
        string _operand;
        uint _rep, _step, _popId, _indivId, _site;

        public string Operand { get { return this._operand; } }
        public uint Replicate { get { return this._rep; } }
        public uint Step { get { return this._step; } }
        public uint PopId { get { return this._popId; } }
        public uint IndivId { get { return this._indivId; } }
        public uint Site { get { return this._site; } }

        /// <summary>
        /// The operand is the first argument, ahead of the identifying numbers; all are stored
        /// unchanged.
        /// </summary>
        public LogFileLifeStyle(string op, uint rep, uint step, uint popId, uint indivId, uint site)
        {
            this._operand = op;
            this._rep = rep;
            this._step = step;
            this._popId = popId;
            this._indivId = indivId;
            this._site = site;
        }

        static public void WriteHeader(TextWriter writer)
        {
            // Three labels, matching the three fields WriteRecord writes.
            writer.WriteLine("  Replicate,  Time Step, Pop ID");
        }
        public void WriteRecord(TextWriter writer)
        {
            // Only replicate, step and population ID are written; the operand, individual ID and
            // site stay available through the properties only.
            writer.WriteLine(
                "{0,10}, {1,10}, {2,10}", this._rep, this._step, this._popId);
        }
    }
}
