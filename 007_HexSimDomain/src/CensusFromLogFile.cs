using System;
using System.Collections.Generic;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// Class CensusFromLogFile creates a CSV file for each population found in a log file with census events.
    /// </summary>
    public class CensusFromLogFile
    {
        #region Data members
        private static readonly char[] _commaSep = new char[] { ',' };
        #endregion // Data members

        #region Static data members
        // Map population id to size
        private static SortedList<string, uint> populations_;
        // Map <population id, event name> to census data
        private static SortedList<uint, SortedList<string, List<PopData>>> popData_;
        // Map <population id> to a list of traits
        private static SortedList<uint, List<string>> traits_;
        // Map <population id, trait name> to trait values
        private static SortedList<uint, SortedList<string, List<string>>> traitValues_;
        // Map <population id> to the number of subgroups
        private static SortedList<uint, uint> combos_;
        #endregion // Static data members

        private class PopData
        {
            public uint rep_;
            public uint step_;
            public uint popSize_;
            public uint floaters_;
            public List<uint> combos_;

            public void SetCombos(List<uint> combos)
            {
                combos_ = combos;
            }

            public PopData(uint rep, uint step, uint popSize, uint floaters, List<uint> combos)
            {
                rep_ = rep;
                step_ = step;
                popSize_ = popSize;
                floaters_ = floaters;
                combos_ = combos;

            }

        } // class PopData

        #region Public methods
        /// <summary>
        /// Reads a file line-by-line parsing census statistic lines.  If a line contains a census event 
        /// the line is sent to a function to add the data to a stack
        /// </summary>
        /// <param name="logFileFullName">Full name of the log file to parse lines from</param>
        /// <param name="outputRepStep">Specifies if replicate ans step numbers are written to the console, true = yes</param>
        public static void Create(string logFileFullName, bool outputRepStep)
        {
            try
            {
                // Initialize data structures
                populations_ = new SortedList<string, uint>();
                popData_ = new SortedList<uint, SortedList<string, List<PopData>>>();
                traits_ = new SortedList<uint, List<string>>();
                traitValues_ = new SortedList<uint, SortedList<string, List<string>>>();
                combos_ = new SortedList<uint, uint>();

                // Open the file
                StreamReader reader = new StreamReader( logFileFullName );
                // Process the file
                CollectData(reader, outputRepStep);
                // Create the CSV file
                WriteFile(Path.GetDirectoryName(Path.GetFullPath(logFileFullName)), Path.GetFileNameWithoutExtension(logFileFullName));
                // Close the file
                reader.Close();
            }
            catch (IOException exception)
            {
                Console.WriteLine(String.Format("Error creating csv file: {0}", exception.ToString()));
            }
        }


        public static void Create(string logFileFullName, uint popId, List<string> traits)
        {
            try
            {
                // Initialize data structures
                populations_ = new SortedList<string, uint>();
                popData_ = new SortedList<uint, SortedList<string, List<PopData>>>();
                traits_ = new SortedList<uint, List<string>>();
                traitValues_ = new SortedList<uint, SortedList<string, List<string>>>();
                combos_ = new SortedList<uint, uint>();

                // Open the file
                StreamReader reader = new StreamReader( logFileFullName );
                // Process the file
                CollectData(reader, false);

                // Get all existing indices for the passed customized trait names
                List<int> traitIndices = new List<int>();
                int index;
                foreach (string trait in traits)
                {
                    // Trait names not found for this population are dropped silently, so the
                    // consolidated columns may cover fewer traits than were passed.
                    index = traits_[popId].IndexOf( trait );
                    if (index >= 0)
                    {
                        traitIndices.Add(index);
                    }

                }

                // Consolidate subgroup counts to use only the customized trait names
                ConsolidateCounts(popId, traitIndices);

                // Create the CSV file
                WriteFile(popId, traits, Path.GetDirectoryName(Path.GetFullPath(logFileFullName)), Path.GetFileNameWithoutExtension(logFileFullName));
                // Close the file
                reader.Close();
            }
            catch (IOException exception)
            {
                Console.WriteLine(String.Format("Error creating csv file: {0}", exception.ToString()));
            }
        }

        #endregion // Public methods

        #region Private methods
        /// <summary>
        /// Writes a key for the trait combinations that are indicated by the index values in the 
        /// subgroup section of the census data.  
        /// </summary>
        /// <param name="writer">TextWriter object to write to</param>
        /// <param name="popId">Population key to use when looking for population combinations</param>
        /// <param name="traits">List of customized trait names specified by the group</param>
        private static void WriteKey(TextWriter writer, uint popId, List<string> traits)
        {
            // Values are copied in the order of the given names, so the key's numbering follows
            // the caller's trait order.
            List<List<string>> traitValues = new List<List<string>>();
            List<string> values;
            foreach (string name in traits)
            {
                if (!traitValues_[popId].ContainsKey(name))
                {
                    continue;
                }
                values = new List<string>();
                foreach (string value in traitValues_[popId][name])
                {
                    values.Add(value);
                }
                traitValues.Add(values);
            }

            List<string> allCombos = Traits.BuildTraitCombinations(traitValues);
            for (int i = 0; i < allCombos.Count; i++)
            {
                writer.WriteLine(String.Format("# Trait Combination {0}: {1}", i, allCombos[i]));
            }
        }


        /// <summary>
        /// Writes the header for the CSV file to the TextWriter object
        /// </summary>
        /// <param name="writer">TextWriter to write to</param>
        /// <param name="combos">Number of combinations that will be written to the csv</param>
        private static void WriteHeader(TextWriter writer, uint combos)
        {
            writer.Write(String.Format("{0, 10}, {1, 10}, {2, 16}, {3, 16}, {4, 16}, {5, 16}", "Run", "Time Step", "Pop Size", "Group Members", "Floaters", "Lambda" ));
            for (int i = 0; i < combos; i++)
            {
                writer.Write( String.Format(", Trait Index {0,2}", i));
            }
            writer.WriteLine();
        }


        /// <summary>
        /// Writes the consolidated count statistics to a csv file indicating the lambda value at a time step
        /// </summary>
        /// <param name="dir">The output directory for the file to be saved in</param>
        /// <param name="fileName">The name of the scenario file.  Output name is the same name with a csv extension</param>
        private static void WriteFile( string dir, string  fileName )
        {
            SortedList<string, uint> sizes;
            foreach (uint key in popData_.Keys)
            {
                sizes = new SortedList<string, uint>();
                foreach (string event_ in popData_[key].Keys)
                {
                    // Open the file
                    // Replace file extension with the appropraite csv type
                    string csvName = String.Format( "{0}{1}{2}.{3}.{4}.csv", dir, Path.DirectorySeparatorChar, fileName, key, event_ );
                    // Create truncates any older file before the new content is written.
                    FileStream fs = new FileStream(csvName, FileMode.Create);
                    TextWriter tw = new StreamWriter(fs);

                    // Write the header; a population without traits has no trait line and no combinations
                    WriteHeader(tw, combos_.ContainsKey(key) ? combos_[key] : 0);

                    // Write the data
                    float lambda;
                    foreach (var record in popData_[key][event_])
                    {
                        // Lambda is this record's size divided by the previous record's size for
                        // the same event, so a run of 100 then 120 gives 1.2; the first record, or
                        // one after a size of zero, gets 1.0.
                        lambda = sizes.ContainsKey(event_) && sizes[event_] != 0 ? (float)record.popSize_ / (float)sizes[event_] : 1.0f;
                        // The previous size carries across replicate boundaries, so the first step
                        // of a new run is divided by the last step of the run before it.
                        sizes[event_] = record.popSize_;

                        // Group Members is size minus floaters, computed in uint, so it wraps to a
                        // huge value if a CEN line reports more floaters than its total.
                        tw.Write(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0, 10}, {1, 10}, {2, 16}, {3, 16}, {4, 16}, {5, 16}", record.rep_, record.step_, record.popSize_, record.popSize_ - record.floaters_, record.floaters_, lambda ));
                        
                        foreach (uint value in record.combos_)
                        {
                            tw.Write( String.Format(", {0, 10}", value));
                        }
                        tw.WriteLine();
                    }

                    tw.Close();
                    fs.Close();
                }
            }
        }


        /// <summary>
        /// Writes the given trait subgroup statistics to a csv file indicating the lambda value at a time step
        /// </summary>
        /// <param name="popId">The id of the population the subgroup notation is answing</param>
        /// <param name="traits">The list of user customized trait names to consolidate the data to</param>
        /// <param name="dir">The output directory for the file to be saved in</param>
        /// <param name="fileName">The name of the scenario file.  Output name is the same name with a csv extension</param>
        public static void WriteFile(uint popId, List<string> traits, string dir, string fileName)
        {
            // All rows here are written from consolidated counts, so ConsolidateCounts must run
            // first.
            foreach (string event_ in popData_[popId].Keys)
            {
                // Open the file
                // Replace file extension with the appropraite csv type
                string csvName = String.Format("{0}{1}{2}.{3}.{4}.csv", dir, Path.DirectorySeparatorChar, fileName, popId, event_);

                FileStream fs = new FileStream(csvName, FileMode.Create);
                TextWriter tw = new StreamWriter(fs);

                // Write the subgroup key
                WriteKey(tw, popId, traits);

                // Write the header
                WriteHeader(tw, (uint)popData_[popId][event_][0].combos_.Count);

                // Write the data
                uint previousSize = 0;
                float lambda;
                foreach (var record in popData_[popId][event_])
                {
                    lambda = previousSize != 0 ? (float)record.popSize_ / (float)previousSize : 1.0f;
                    previousSize = record.popSize_;
                    // These rows carry the same six columns before the counts that WriteHeader names.
                    tw.Write(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0, 10}, {1, 10}, {2, 16}, {3, 16}, {4, 16}, {5, 16}", record.rep_, record.step_, record.popSize_, record.popSize_ - record.floaters_, record.floaters_, lambda));

                    foreach (uint value in record.combos_)
                    {
                        tw.Write(String.Format(", {0, 10}", value));
                    }
                    tw.WriteLine();
                }

                tw.Close();
                fs.Close();
            }
        }


        /// <summary>
        /// Look at the header of the log file to grab population and trait information.  Continue parsing the rest of the file collecting census or population size data.
        /// </summary>
        /// <param name="reader">The TextReader object of the open log file.</param>
        public static void CollectData(StreamReader reader, bool outputRepStep)
        {
            try
            {
                // See if reader is null
                if (reader == null)
                    return;

                uint replicate = 0;
                uint step = 0;
                uint replicates = 0;
                uint steps = 0;
                uint population = 0; 

                // Tracks the current event name
                string currentEvent = "";
                
                while (!reader.EndOfStream)
                {   
                    string line = reader.ReadLine();

                    // Add data to the header tables if the line is a header.
                    // This information is expected at the beginning of the log file
                    // before any census data.

                    // Get population names and ids
                    if (line.StartsWith("# Population"))
                    {
                        // Get the text between the parentheses
                        int start = line.IndexOf('(');
                        int end = line.IndexOf(')');
                        // The text between the parentheses is read as "name,size"; the value
                        // stored per name is then used as the population id for traits.
                        string text = line.Substring(start+1, end-start-1);
                        string[] dataParsed = text.Split(_commaSep);

                        uint popSize = uint.Parse(dataParsed[1]);
                        populations_.Add(dataParsed[0], popSize);
                    }

                    // Get trait names and trait values for the given population
                    if (line.StartsWith("# Trait"))
                    {
                        // Get the trait name
                        int start = line.IndexOf('(');
                        int end = line.IndexOf(')');
                        string popName = line.Substring(start+1, end-start-1);

                        // Get the trait and its values
                        int colon = line.IndexOf(':');
                        string text = line.Substring( colon+1 );
                        string[] dataParsed = text.Split(_commaSep);

                        // Get the population's id and add the trait name and values
                        uint popID = populations_[popName];

                        if (!traits_.ContainsKey(popID))
                        {
                            traits_.Add(popID, new List<string>());
                        }                      
                        traits_[popID].Add(dataParsed[0].Trim());

                        // Gor for trait values
                        if (!traitValues_.ContainsKey(popID))
                        {
                            traitValues_.Add(popID, new SortedList<string,List<string>>());
                        }
                        // Adding the same trait name twice for one population throws, and the
                        // exception is caught and printed by CollectData, which stops the rest of
                        // the parse.
                        traitValues_[popID].Add(dataParsed[0].Trim(), new List<string>());
                        for (int i = 1; i < dataParsed.Length; i++)
                        {
                            traitValues_[popID][dataParsed[0].Trim()].Add(dataParsed[i].Trim());
                        }

                       if (!combos_.ContainsKey(popID))
                       {
                           combos_.Add(popID, 1);
                       }
                       // The subgroup count is the product of each trait's value count, so traits
                       // with 2 and 3 values give 6 combinations; a trait line with no values
                       // makes it zero.
                       combos_[popID] = combos_[popID] * (uint)( dataParsed.Length - 1 );
                    }


                    // Total number of replicates for user reference
                    if (line.StartsWith("# Number of Replicates"))
                    {
                        int index = line.IndexOf(':');
                        replicates = uint.Parse(line.Substring(index + 1));
                    }

                    // Total number of steps for user reference
                    if (line.StartsWith("# Time Steps"))
                    {
                        int index = line.IndexOf(':');
                        steps = uint.Parse(line.Substring(index + 1));
                    }


                    // Print current replicate/step
                    if (line.StartsWith("STP"))
                    {
                        if (outputRepStep)
                        {
                            string[] dataParsed = line.Split(_commaSep);
                            replicate = uint.Parse(dataParsed[1]);
                            step = uint.Parse(dataParsed[2]);
                            Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}", replicates, steps, replicate, step);
                        }
                    }

                    // Don't process rest of file until header comments are complete
                    if (line.StartsWith("#"))
                    {
                        continue;
                    }

                    // Parse the log file data
                    string[] data = line.Split(_commaSep);


                    // Extract the lead character which defines the log file data type
                    string firstChar = line.Length > 0 ? data[0] : "\n";
                    
                    // Ignore lines with these tags
                    if (firstChar == "DTS")
                        continue;
                    if (firstChar == "POP")
                        continue;
                    if (firstChar == "GEN")
                        continue;
                    
                    // EVR tag write the data to a stack to be processed once all census reps/steps are in
                    // since multiple census events can occur per time step depending on scenario events.
                    if( data.Length > 4 )
                    {
                        // Update replicate and time step
                        replicate = uint.Parse(data[1]);
                        step = uint.Parse(data[2]);
                        population = uint.Parse( data[3] );
                        // Update event label if this line is an ending line
                        if ( firstChar == "EVR" && data[4] == "Census")
                        {
                            currentEvent = data[5];
                        }
            
                        if (firstChar == "CEN" )
                        {
                            uint total = uint.Parse( data[4] );
                            uint floaters = uint.Parse( data[5] );

                            // Fields from the seventh on are the per-combination counts; their
                            // number is taken from the line, not checked against combos_.
                            int end = data.Length - 6;

                            List<uint> subgroups = new List<uint>();
                            for (int i = 0; i < end; i++)
                            {
                                subgroups.Add( uint.Parse( data[i + 6] ) );
                            }

                            // First time the population has been encountered
                            if (!popData_.ContainsKey(population))
                            {
                                popData_.Add(population, new SortedList<string, List<PopData>>());
                            }
                            
                            // First time the name tag has been encountered
                            if (!popData_[population].ContainsKey(currentEvent))
                            {
                                popData_[population].Add(currentEvent, new List<PopData>());
                            }
                            
                            // Write this line to the population's name key
                            popData_[population][currentEvent].Add(new PopData(replicate, step, total, floaters, subgroups));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Recursively build all possible combinations of population traits.
        /// </summary>
        /// <returns>List of all permutations given the passed popualtion's traits.</returns>
        private static List<List<string>> GenerateAllCombinations( uint popId )
        {
            List<string> traits = new List<string>(traits_[popId]);

            return GenerateCombinations(popId, traits);
        }

        /// <summary>
        /// Recursively build all possible combinations of given population traits.
        /// </summary>
        /// <returns>List of all permutations given the passed popualtion's traits.</returns>
        private static List<List<string>> GenerateCombinations( uint popId, List<string> traits )
        {
            // An empty trait list gives no combinations at all, not one empty combination, so
            // consolidating with no matching traits yields no columns.
            if (traits.Count == 0)
            {
                return new List<List<string>>();
            }

            // Create single element lists out of the values for this leaf-most trait
            if (traits.Count == 1)
            {
                List<string> values = traitValues_[popId][traits[0]];

                List<List<string>> result = new List<List<string>>();

                List<string> allValues;

                foreach (string value in values)
                {
                    allValues = new List<string>();
                    allValues.Add(value);
                    result.Add(allValues);
                }
                return result;
            }

            // For each trait
            string traitName = traits[0];
            List<string> traitValues = traitValues_[popId][traitName];

            // Now that the trait name is stored, remove it from the list that is passed to the children
            traits.RemoveAt(0);

            // Recursive call to the next top-level trait in the list
            List<List<string>> childCombos = GenerateCombinations( popId, traits);

            // Append combined combinations of parent trait and data values
            List<List<string>> combos = new List<List<string>>();
            List<string> newCombo;

            // Values of the first trait vary fastest and are appended last, so with traits
            // A(a1,a2) and B(b1,b2) the order is [b1,a1],[b1,a2],[b2,a1],[b2,a2].
            foreach (List<string> childTraits in childCombos)
            {
                foreach (string traitValue in traitValues)
                {
                    // Build children
                    newCombo = new List<string>(childTraits);
                    // Add parent as the top-most [0] index trait with all of its trait data
                    newCombo.Add(traitValue);
                    // Add the combination to all combinations
                    combos.Add(newCombo);
                }
            }

            // Return list of complete combinations of set of traits
            return combos;
        }

        /// <summary>
        /// Recursively build all possible combinations of given population traits.
        /// </summary>
        /// <returns>List of all permutations given the passed popualtion's traits.</returns>
        private static SortedList<uint, List<int>> GetCombinationIndices( uint popId, List<int> traits )
        {
            List<List<string>> allCombinations = GenerateAllCombinations(popId);

            // Sorting puts the chosen traits into the same relative order as the full trait list,
            // so both combination lists are built alike.
            traits.Sort();
            List<string> passedTraits = new List<string>();
            string trait_;
            foreach (int index in traits)
            {
                trait_ = traits_[popId][index];
                passedTraits.Add( trait_ );
            }

            List<List<string>> passedCombinations = GenerateCombinations(popId, passedTraits);

            SortedList<uint, List<int>> combinationIndices = new SortedList<uint,List<int>>();

            for (uint i = 0; i < passedCombinations.Count; i++)
            {
                List<int> indices = new List<int>();
                List<string> comboA = passedCombinations[(int)i];
                for (uint j = 0; j < allCombinations.Count; j++)
                {
                    List<string> comboB = allCombinations[(int)j];
                    bool isEqual = true;
                    // A full combination matches when it contains every chosen value; this is by
                    // value string, so equal values under two traits can match more than one
                    // column.
                    foreach (string v_ in comboA)
                    {
                        if (!comboB.Contains(v_))
                        {
                            isEqual = false;
                        }
                    }
                    if (isEqual == true)
                    {
                        indices.Add((int)j);
                    }
                }
                combinationIndices.Add(i,indices);
            }

            return combinationIndices;

        }

        /// <summary>
        /// Consolidate all counted trait combinations to combinations involving only user selected trait names.
        /// </summary>
        /// <param name="traits"></param>
        private static void ConsolidateCounts( uint popId, List<int> traits )
        {
            SortedList<uint, List<int>> combinationIndices = GetCombinationIndices( popId, traits );

            foreach (string event_ in popData_[popId].Keys)
            {
                for (int i= 0; i < popData_[popId][event_].Count; i++)
                {
                    PopData record = popData_[popId][event_][i];
                    
                    List<uint> original = record.combos_;
                    List<uint> consolidated = new List<uint>();
                    // Keys are the chosen-combination indices 0..n-1 in order, so the consolidated
                    // list lines up with the chosen combination numbering.
                    foreach (uint key in combinationIndices.Keys)
                    {
                        uint totalSubgroupMembers = 0;

                        foreach (int index in combinationIndices[key])
                        {
                            // Full combination j is assumed to be column j of the logged counts,
                            // which holds only if the log used the same ordering as
                            // GenerateCombinations.
                            totalSubgroupMembers += original[index];

                        }
                        consolidated.Add(totalSubgroupMembers);
                    }

                    record.SetCombos(consolidated);
                }
            }

        }
        #endregion // Private methods
    }
}
