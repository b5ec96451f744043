/*
 * Turns a simulation log, read through LogFile, into report files. The outputs are per-population
 * CSV and text tables, binary hexagon maps written through HexMap, and Genepop, Arlequin and
 * Structure genetic input files. Each public Create method opens its own LogFile and then takes
 * one of two paths. It either streams records with a GetNext call until that returns null, keeping
 * one population's records and rewinding before each population's pass, or it asks LogFile for
 * aggregated tallies and hands them to the private writers below. The static index helpers convert
 * between a combination over all of a population's traits and one over a chosen subset of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;

namespace HexSimDomain
{
    /// <summary>
    /// Every method is static and each Create call opens and closes its own LogFile, so calls do
    /// not depend on one another's order.
    /// </summary>
    public class CsvFromLogFile
    {
        /// <summary>
        /// Computes tallies once for the step range and writes two outputs from the same
        /// LogFileTallies: the per-hexagon TALLY csv files and the _traits csv of trait combination
        /// counts. The floaters flag goes both into the tally computation and into the writer,
        /// where it also decides whether floater deaths and usage are added in.
        /// </summary>
        public static void Create(bool outputRepStep, string logFileFullName, string csvFileFullName, uint minStep, uint maxStep, bool groups, bool floaters)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);
                // The tallies are computed before any file is opened, so a failure while reading
                // the log leaves no partial output from this method.
                LogFileTallies tallies = logFile.GetLogFileTallies(outputRepStep, minStep, maxStep, floaters);

                // write tallies
                WriteTallies(csvFileFullName, tallies.popIds, tallies.maxHexagon, groups, floaters, minStep, maxStep, 
                    tallies.births, tallies.deaths, tallies.usage, tallies.barrierInteractions, logFile.Header.PopulationNames);
                // write trait data
                WriteTraitData(csvFileFullName, tallies.popIds, tallies.maxHexagon, tallies.combos, logFile.Header.PopulationNames);

                logFile.Close();
            }
            catch (IOException e)
            {
                // Only IOException is caught, and it is printed to the console rather than
                // rethrown; any other exception leaves the method. The other Create methods handle
                // errors the same way unless noted otherwise.
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Maps a report type name to the matching LogFile reader and returns its next record, or
        /// null for a name not listed, which ends a caller's read loop at once. Both "fullcensus"
        /// and "traitsperreach" read census records, and "lifecycle" reads through
        /// GetNextLifestyle. Names are compared exactly and case-sensitively.
        /// </summary>
        private static ILogFileRecord GetNextRecord(string type, LogFile logFile)
        {
            if (type == "births")
            {
                return logFile.GetNextBirth();
            }
            else if (type == "deaths")
            {
                return logFile.GetNextDeath();
            }
            else if (type == "germinations")
            {
                return logFile.GetNextGermination();
            }
            else if (type == "genetics")
            {
                return logFile.GetNextGenetics();
            }
            else if (type == "barriers")
            {
                return logFile.GetNextBarrierInteraction();
            }
            else if (type == "interactions")
            {
                return logFile.GetNextInteraction();
            }
            else if (type == "move")
            {
                return logFile.GetNextMove();
            }
            else if (type == "matrices")
            {
                return logFile.GetNextMatrixSelection();
            }
            else if (type == "ranges")
            {
                return logFile.GetNextRange();
            }
            else if (type == "sample")
            {
                return logFile.GetNextSample();
            }
            else if (type == "fullcensus")
            {
                return logFile.GetNextCensus();
            }
            else if (type == "traitsperreach")
            {
                return logFile.GetNextCensus();
            }
            else if (type == "lifecycle")
            {
                return logFile.GetNextLifestyle();
            }
            else if (type == "pollen")
            { 
                return logFile.GetNextPollen();
            }
            return null;
        }

        /// <summary>
        /// Writes the column header for a report type. Some names differ from those GetNextRecord
        /// knows: census records get their header under "stream", "indivs" gets a blank line,
        /// "vitals" is written with a trait combination count of 0, and "germinations" reuses the
        /// birth header. Types not listed here, such as "fullcensus" or "lifecycle", get no header
        /// line.
        /// </summary>
        private static void WriteReportHeader(string type, TextWriter writer)
        {
            if (type == "births")
            {
                LogFileBirth.WriteHeader(writer);
            }
            if (type == "deaths")
            {
                LogFileDeath.WriteHeader(writer);
            }
            if (type == "germinations")
            {
                LogFileBirth.WriteHeader(writer);
            }
            if (type == "genetics")
            {
                LogFileGenetics.WriteHeader(writer);
            }
            if (type == "indivs")
            {
                writer.WriteLine("");
            }
            if (type == "barriers")
            {
                LogFileBarrierInteraction.WriteHeader(writer);
            }
            if (type == "interactions")
            {
                LogFileInteraction.WriteHeader(writer);
            }
            if (type == "move")
            {
                LogFileMove.WriteHeader(writer);
            }
            if (type == "matrices")
            {
                LogFileMatrixSelection.WriteHeader(writer);
            }
            if (type == "ranges")
            {
                LogFileRange.WriteHeader(writer);
            }
            if (type == "vitals")
            {
                LogFileVitals.WriteHeader(writer, 0);
            }
            if (type == "sample")
            {
                LogFileSample.WriteHeader(writer);
            }
            if (type == "stream")
            {
                LogFileCensus.WriteHeader(writer);
            }
            if (type == "pollen")
            {
                LogFilePollen.WriteHeader(writer);
            }
        }
        /// <summary>
        /// Writes one file per population, named csvFileFullName_REPORT_type_population.csv. Each
        /// file comes from a full pass over the log that keeps only records whose PopId matches, so
        /// with N populations the log is read N times. With outputRepStep set, every record read
        /// prints a progress line, including records belonging to other populations.
        /// </summary>
        public static void CreateReport(bool outputRepStep, string type, string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    // Each population's pass begins with Rewind, because the previous pass read
                    // until the reader returned null.
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_{1}_{2}.csv", csvFileFullName, type, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    ILogFileRecord logFileRecord = null;

                    // The header is written before any record. A type with a header but no reader
                    // in GetNextRecord, such as "vitals", leaves the file holding only its header.
                    WriteReportHeader(type, writer);

                    while ((logFileRecord = GetNextRecord(type, logFile)) != null)
                    {
                        if (outputRepStep)
                        {
                            Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}",
                                logFile.Header.Replicates, logFile.Header.Steps, logFileRecord.Replicate, logFileRecord.Step);
                        }
                        // The filter runs after the progress line, so the console shows every
                        // record while the file gets only this population's records.
                        if (logFileRecord.PopId == popId)
                        {
                            logFileRecord.WriteRecord(writer);
                        }
                    }

                    // The writer is closed before the stream so that its buffered text reaches the
                    // stream first.
                    writer.Close();
                    fileStream.Close();
                }
                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// Writes each population's census records under a header built from that population's
        /// trait names: "Time Step, Indiv ID," then one column per trait in header order, then
        /// "Site". Each record writes itself, so its column order has to agree with this header.
        /// Unlike CreateReport, it prints no progress lines.
        /// </summary>
        public static void CreateStreamFullCensusReport(bool outputRepStep, string type, string logFileFullName, string csvFileFullName)
        {
            SortedDictionary<uint, StreamSiteData> rows = new SortedDictionary<uint, StreamSiteData>();

            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_{1}_{2}.csv", csvFileFullName, type, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    ILogFileRecord logFileRecord = null;

                    // For example, traits "Age" and "Sex" give the header "  Time Step,      Indiv
                    // ID,   Age,Sex,     Site".
                    string headerLine = "  Time Step,      Indiv ID,   ";
                    for (int j = 0; j < logFile.Header.TraitNames[popId].Count; j++)
                    {
                        headerLine += logFile.Header.TraitNames[popId][j];
                        headerLine += ",";
                    }
                    headerLine += "     Site";
                    writer.WriteLine(headerLine);

                    while ((logFileRecord = GetNextRecord(type, logFile)) != null)
                    {
                        if (logFileRecord.PopId == popId)
                        {
                            logFileRecord.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }
                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// For each population, groups census records from steps start to stop by step and site. It
        /// writes one text line per site per step, holding the individual count and, for each trait
        /// named in traits, how many individuals hold each of that trait's values. Trait columns
        /// follow the header's trait order, not the order of the traits list.
        /// </summary>
        public static void CreateStreamTraitsPerReachReport(bool outputRepStep, string type, string logFileFullName, string csvFileFullName, uint start, uint stop, string population, List<string> traits)
        {
            SortedDictionary<uint, StreamSiteData> rows = new SortedDictionary<uint, StreamSiteData>();

            try
            {
                // build file part
                StringBuilder fileNamePart = new StringBuilder();
                // Trait names go into the file name in brackets, so traits {"Age","Sex"} give
                // "[Age][Sex]" ahead of the .txt extension.
                foreach (string str in traits)
                {
                    fileNamePart.Append(string.Format("[{0}]", str));
                }

                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();
                    string pathName = string.Format("{0}_REPORT_{1}_{2}_{3}_{4}_{5}.txt", csvFileFullName, type, logFile.Header.PopulationNames[popId], start, stop, fileNamePart.ToString());
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    ILogFileRecord logFileRecord = null;
                    // Each selected trait adds a right-aligned column of width 10, for example "
                    // Step,    Reach,    Count,        Age".
                    string headerLine = "    Step,    Reach,    Count";

                    for (int j = 0; j < logFile.Header.TraitNames[popId].Count; j++)
                    {
                        if (traits.Contains(logFile.Header.TraitNames[popId][j]))
                        {
                            string moreTraits = string.Format(", {0,10}", logFile.Header.TraitNames[popId][j]);
                            headerLine += moreTraits;
                        }
                    }
                    writer.WriteLine(headerLine);

                    // Records are accumulated into rows until the step number changes. At that
                    // point, and at the end of the file, the previous step's reaches are written
                    // and rows is reset; the record that opens a step counts in that step.
                    uint Step = 0;
                    // The second condition keeps the loop going once more after the last record
                    // while rows still holds data. On that pass logFileRecord is null, and the
                    // flush below writes the final step.
                    while ((logFileRecord = GetNextRecord(type, logFile)) != null || rows.Count > 0)
                    {
                        // Casting null gives null, which marks the end-of-log pass. A record that
                        // is not a LogFileCensus would throw InvalidCastException here, so type
                        // must name a census reader.
                        LogFileCensus lfc = (LogFileCensus)logFileRecord;
                        string line = "";
                        // Only this population's census records in steps start to stop count
                        if (lfc != null && (lfc.PopId != popId || lfc.Step < start || lfc.Step > stop))
                        {
                            continue;
                        }
                        // Step starts at 0. A first record at step 0 is counted without a flush,
                        // while a first record at a later step flushes the still-empty rows before
                        // Step takes its value. Records of one step are grouped only while they
                        // are contiguous; a step seen again later writes a second block.
                        if (lfc == null || logFileRecord.Step != Step)
                        {
                            foreach (KeyValuePair<uint, StreamSiteData> Site in rows)
                            {
                                if (Site.Value.numIndivs > 0)
                                {
                                    // For example, step 12 at site 4 with 3 individuals, where a
                                    // two-valued trait is held as value 0 by 2 of them and value 1
                                    // by 1, writes 12, 4, 3 and then (2,1), each right-aligned in
                                    // its field.
                                    writer.Write(string.Format("{0,8}, {1,8}, {2,8}", Step, Site.Key, Site.Value.numIndivs));
                                    for (int j = 0; j < logFile.Header.TraitNames[popId].Count; j++)
                                    {
                                        string curTrait = logFile.Header.TraitNames[popId][j];
                                        if (traits.Contains(curTrait))
                                        {
                                            line = "(";
                                            // There is one count per value of the trait, in the
                                            // order of the array StreamSiteData built, joined by
                                            // commas inside parentheses with no trailing comma.
                                            for (int k = 0; k < Site.Value.traitCounts[curTrait].Length; k++)
                                            {
                                                line += Site.Value.traitCounts[curTrait][k];
                                                if (k != Site.Value.traitCounts[curTrait].Length - 1)
                                                    line += ","; ;
                                            }
                                            line += ")";
                                            writer.Write(string.Format(", {0,10}", line));
                                        }
                                    }
                                    writer.WriteLine("");
                                }
                            }
                            // Cleared after each flush so that one step's counts never carry into
                            // the next.
                            rows.Clear();
                            if (lfc == null)
                            {
                                break;
                            }
                            // The record that triggered the flush falls through to the block below
                            // and is counted in its new step.
                            Step = logFileRecord.Step;
                        }
                        {
                            if (rows.ContainsKey(lfc.Site))
                            {
                                rows[lfc.Site].numIndivs++;
                            }
                            else
                            {
                                // A site seen for the first time gets a fresh StreamSiteData for
                                // the selected traits and starts at one individual.
                                StreamSiteData loc = new StreamSiteData(traits, logFile.Header, popId);
                                loc.numIndivs = 1;
                                rows.Add(lfc.Site, loc);
                            }
                            for (int j = 0; j < logFile.Header.TraitNames[popId].Count; j++)
                            {
                                string curTrait = logFile.Header.TraitNames[popId][j];
                                // TraitValues is indexed by the header trait position j, and the
                                // value found there indexes that trait's count array, so it must
                                // be below that array's length.
                                uint curValue = lfc.TraitValues[j];
                                if (traits.Contains(curTrait))
                                {
                                    rows[lfc.Site].traitCounts[curTrait][curValue]++;
                                }
                            }
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }
                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating txt file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Writes, per population, a table of how many census records fall at each site in each
        /// step. There is one row per step in ascending order and one column per site from the
        /// smallest to the largest site seen for that population, with 0 where a step has no record
        /// at a site. It always reads "fullcensus" records; type only appears in the file name.
        /// </summary>
        public static void CreateStreamFishPerReachReport(bool outputRepStep, string type, string logFileFullName, string csvFileFullName)
        {
            // Declared once but cleared after every population's table, so counts never mix across
            // populations.
            SortedDictionary<uint, SortedDictionary<uint, uint>> rows = new SortedDictionary<uint, SortedDictionary<uint, uint>>();

            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_{1}_{2}.csv", csvFileFullName, type, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    ILogFileRecord logFileRecord = null;

                    // Both bounds start inverted so that the first matching record sets them; they
                    // are declared again for each population.
                    uint minReach = uint.MaxValue;
                    uint maxReach = 0;
                    while ((logFileRecord = GetNextRecord("fullcensus", logFile)) != null)
                    {
                        LogFileCensus lfc = (LogFileCensus)logFileRecord;
                        if (lfc.PopId == popId)
                        {
                            if (lfc.Site > maxReach)
                                maxReach = lfc.Site;
                            if (lfc.Site < minReach)
                                minReach = lfc.Site;
                            // rows maps a step to a map from site to record count. Both levels are
                            // sorted, so steps and sites come out in ascending order.
                            if (rows.ContainsKey(lfc.Step))
                            {
                                if (rows[lfc.Step].ContainsKey(lfc.Site))
                                {
                                    rows[lfc.Step][lfc.Site]++;
                                }
                                else
                                {
                                    rows[lfc.Step].Add(lfc.Site, 1);
                                }
                            }
                            else
                            {
                                SortedDictionary<uint, uint> loc = new SortedDictionary<uint, uint>();
                                loc.Add(lfc.Site, 1);
                                rows.Add(lfc.Step, loc);
                            }
                        }
                    }

                    // A population with no census records gets an empty file, without even a
                    // header.
                    if (rows.Count > 0)
                    {
                        string headerLine = "Step,";
                        // With sites 3 to 5, the header is "Step,Reach3,Reach4,Reach5". A step 10
                        // with 2 records at site 3 and 1 at site 5 writes "10,2,0,1".
                        for (uint i = minReach; i <= maxReach; i++)
                        {
                            headerLine += string.Format("Reach{0}", i);
                            if (i != maxReach)
                                headerLine += ","; 
                        }
                        writer.WriteLine(headerLine);
                        foreach (KeyValuePair<uint, SortedDictionary<uint, uint>> row in rows)
                        {
                            writer.Write(string.Format("{0},", row.Key));
                            for (uint i = minReach; i <= maxReach; i++)
                            {
                                uint count = 0;
                                if (row.Value.ContainsKey(i))
                                {
                                    count = row.Value[i];
                                }
                                writer.Write(string.Format("{0}", count));
                                if (i != maxReach)
                                    writer.Write(",");
                            }
                            writer.WriteLine("");
                        }
                    }
                    rows.Clear();
                    writer.Close();
                    fileStream.Close();
                }
                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating txt file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// Builds a list of life events for each individual from lifecycle records and writes one
        /// line per individual ID, in ascending order, for each population. Operands map to event
        /// types: "BTH" to birth, "NMV" to move, "DTH" to death, and "CIN" or any other code to
        /// initial. Within one individual, events keep the order in which the log holds them.
        /// </summary>
        public static void CreateStreamLifecycleReport(bool outputRepStep, string type, string logFileFullName, string csvFileFullName)
        {
            // currentInfo is assigned field by field while still unassigned, which C# allows only
            // for a struct. Each Add below therefore stores a copy, and reusing the variable does
            // not change earlier entries.
            LifeEventData currentInfo;
            SortedDictionary<uint, List<LifeEventData>> indivInfo = new SortedDictionary<uint, List<LifeEventData>>();

            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_{1}_{2}.txt", csvFileFullName, type, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    ILogFileRecord logFileRecord = null;
                    while ((logFileRecord = GetNextRecord("lifecycle", logFile)) != null)
                    {
                        LogFileLifeStyle lfls = (LogFileLifeStyle)logFileRecord;
                        if (lfls.PopId == popId)
                        {
                            if (lfls.Operand == "CIN")
                            {
                                // A "CIN" record is kept only if the individual has no events yet;
                                // later census entries for an individual already listed are
                                // skipped.
                                if (indivInfo.ContainsKey(lfls.IndivId))
                                    continue;
                                currentInfo.eType = LifeEventData.EventType.initial;
                            }
                            else if (lfls.Operand == "BTH")
                                currentInfo.eType = LifeEventData.EventType.birth;
                            else if (lfls.Operand == "NMV")
                                currentInfo.eType = LifeEventData.EventType.move;
                            else if (lfls.Operand == "DTH")
                                currentInfo.eType = LifeEventData.EventType.death;
                            else
                                currentInfo.eType = LifeEventData.EventType.initial;
                            // Site and step are set for every event, whatever its type.
                            currentInfo.site = lfls.Site; currentInfo.step = lfls.Step;
                            if (indivInfo.ContainsKey(lfls.IndivId))
                                indivInfo[lfls.IndivId].Add(currentInfo);
                            else
                            {
                                indivInfo.Add(lfls.IndivId, new List<LifeEventData>());
                                indivInfo[lfls.IndivId].Add(currentInfo);
                            }
                        }
                    }

                    if (indivInfo.Count > 0)
                    {
                        writer.WriteLine(string.Format("Individual ID: <list of life events>"));
                        writer.WriteLine(string.Format("     Life events are of the form: timestep(event-type, reach) "));
                        writer.WriteLine("----------------------- ");
                        //report indivInfo in order by indiv Id:

                        foreach (KeyValuePair<uint, List<LifeEventData>> record in indivInfo)
                        {
                            // For example, individual 17, born at step 5 in site 3 and dying at
                            // step 12 in site 4, writes "        17:   5(born,3)  12(died,4)  ",
                            // with the ID right-aligned in 10 characters.
                            writer.Write(string.Format("{0,10}:   ", record.Key));
                            foreach (LifeEventData event_data in record.Value)
                            {
                                string toOut = event_data.step.ToString();
                                if (event_data.eType == LifeEventData.EventType.birth)
                                    toOut += "(born,";
                                else if (event_data.eType == LifeEventData.EventType.death)
                                    toOut += "(died,";
                                else if (event_data.eType == LifeEventData.EventType.alive)
                                    toOut += "(live,";
                                else if (event_data.eType == LifeEventData.EventType.move)
                                    toOut += "(move,";
                                else toOut += "(init,";

                                writer.Write(string.Format("{0}", toOut));
                                toOut = event_data.site.ToString() + ")";
                                writer.Write(string.Format("{0}  ", toOut));
                            }
                            writer.WriteLine("");
                        }
                    }
                    // Cleared for each population because indivInfo is declared outside the
                    // population loop.
                    indivInfo.Clear();
                    writer.Close();
                    fileStream.Close();
                }
                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating txt file: {0}", e.ToString()));
            }
        }



        /// <summary>
        /// Writes one square matrix per population of trait combination counts that
        /// LogFile.GetTransitions gathered over steps start to stop. Each cell adds the transition
        /// and reproduction counts, and with probabilities set the sum is divided by the count
        /// recorded for its column. If population is null or empty, every population with
        /// transitions gets a file; otherwise only the named one does.
        /// </summary>
        public static void CreateTransitionsReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint start, uint stop, string population, List<string> traits, bool probabilities)
        {
            LogFile logFile = null;

            try
            {
                logFile = new LogFile(logFileFullName);
                logFile.Rewind();
                // All transitions are computed in one call before any output, so the
                // per-population loop below does not read the log again.
                LogFileTransitions transitions = logFile.GetTransitions(outputRepStep, start, stop, population, traits);

                StringBuilder fileNamePart = new StringBuilder();
                foreach (string str in traits)
                {
                    fileNamePart.Append(string.Format("[{0}]", str));
                }

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    if (transitions.Transitions.ContainsKey(popId))
                    {
                        // This catch takes every exception type, so a failed population name
                        // lookup is printed rather than thrown.
                        if (population == null || population == "" || popId == logFile.Header.PopulationIds[population])
                        {
                            // The file name ends with the probabilities flag as "True" or "False",
                            // so count and probability matrices for the same inputs do not
                            // overwrite each other.
                            string pathName = string.Format("{0}_REPORT_projection_{1}_{2}_{3}_{4}_{5}.csv", csvFileFullName, logFile.Header.PopulationNames[popId], start, stop, fileNamePart.ToString(), probabilities);
                            FileStream fileStream = new FileStream(pathName, FileMode.Create);
                            TextWriter writer = new StreamWriter(fileStream);

                            // The matrix size is the header's full combination count. Only when a
                            // population is named and traits are given does it become the product
                            // of those traits' value counts; for example, traits with 3 and 2
                            // values give a 6 by 6 matrix.
                            uint maxPossibleTraitCombo = logFile.Header.TraitComboCounts[popId];

                            if (population != null && population != "" && traits.Count != 0)
                            {
                                maxPossibleTraitCombo = 1;
                                foreach (string trait in traits)
                                {
                                    maxPossibleTraitCombo *= (uint)logFile.Header.Traits[popId][trait].Count;
                                }
                            }

                            SortedList<uint, uint> num_destinations = new SortedList<uint, uint>();
                            SortedList<uint, uint> num_offspring = new SortedList<uint, uint>();

                            for (uint row = 0; row < maxPossibleTraitCombo; row++)
                            {
                                if (transitions.Transitions.ContainsKey(popId) &&
                                    transitions.Transitions[popId].ContainsKey(row))
                                {
                                    num_destinations.Add(row, (uint)transitions.Transitions[popId][row].Count);
                                }
                                if (transitions.Reproductions.ContainsKey(popId) &&
                                    transitions.Reproductions[popId].ContainsKey(row))
                                {
                                    num_offspring.Add(row, (uint)transitions.Reproductions[popId][row].Count);
                                }
                            }

                            for (uint row = 0; row < maxPossibleTraitCombo; row++)
                            {
                                for (uint column = 0; column < maxPossibleTraitCombo; column++)
                                {
                                    double value = 0.0f;

                                    if (transitions.Transitions.ContainsKey(popId) &&
                                        transitions.Transitions[popId].ContainsKey(column) &&
                                        transitions.Transitions[popId][column].ContainsKey(row))
                                    {
                                        // Cell (row, column) reads
                                        // Transitions[popId][column][row]: the outer key picks the
                                        // column and the inner key the row, and the same holds for
                                        // Reproductions.
                                        value += transitions.Transitions[popId][column][row];
                                    }
                                    if (transitions.Reproductions.ContainsKey(popId) &&
                                        transitions.Reproductions[popId].ContainsKey(column) &&
                                        transitions.Reproductions[popId][column].ContainsKey(row))
                                    {
                                        value += transitions.Reproductions[popId][column][row];
                                    }

                                    // Cells that are zero skip the division, so TransitionCounts
                                    // needs an entry only for columns with a nonzero cell. For
                                    // example, a column count of 10 with 3 transitions and 1
                                    // reproduction into row 0 gives 4, or 0.4 with probabilities
                                    // set.
                                    if (value > 0.0f)
                                    {
                                        if (probabilities)
                                            value /= transitions.TransitionCounts[popId][column];
                                    }

                                    // InvariantCulture keeps '.' as the decimal mark, so the comma
                                    // separators stay unambiguous in any locale. The last column
                                    // has no trailing separator.
                                    if (column == maxPossibleTraitCombo - 1)
                                        writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", value));
                                    else writer.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, ", value));
                                }
                                writer.WriteLine();
                            }

                            writer.Close();
                            fileStream.Close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
            finally
            {
                // The finally closes the log whether the try finished or an exception was caught.
                if (logFile != null)
                {
                    logFile.Close();
                }
            }
        }

        /// <summary>
        /// For one named population, writes births and deaths per trait index from
        /// LogFile.GetProductivity over steps start to stop, together with their difference. Only
        /// IOException is caught, so any other exception leaves the method after the finally has
        /// closed the log.
        /// </summary>
        public static void CreateProductivityReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint start, uint stop, string population, List<string> traits)
        {
            LogFile logFile = null;

            try
            {
                StringBuilder fileNamePart = new StringBuilder();
                foreach (string str in traits)
                {
                    fileNamePart.Append(string.Format("[{0}]", str));
                }

                logFile = new LogFile(logFileFullName);
                logFile.Rewind();
                LogFileProductivity productivity = logFile.GetProductivity(outputRepStep, start, stop, population, traits);

                // The population name itself, not its id, goes into the file name, followed by the
                // bracketed trait names.
                string pathName = string.Format("{0}_REPORT_productivity_{1}_{2}_{3}_{4}.csv", csvFileFullName, population, start, stop, fileNamePart.ToString());
                uint popId = logFile.Header.PopulationIds[population];
                FileStream fileStream = new FileStream(pathName, FileMode.Create);
                TextWriter writer = new StreamWriter(fileStream);

                writer.WriteLine("Trait Index, Births, Deaths, Births - Deaths");

                // The rows are the union of birth and death indices, sorted, so an index with only
                // deaths still gets a row with 0 births. For example, births {1:7} and deaths
                // {1:3, 4:2} give the rows "1, 7, 3, 4" and "4, 0, 2, -2".
                List<ulong> indices = new List<ulong>(productivity.Births[popId].Keys);
                foreach (ulong index in productivity.Deaths[popId].Keys)
                {
                    uint trait_index = (uint)index;
                    if (!indices.Contains(trait_index))
                    {
                        indices.Add(trait_index);
                    }
                }
                indices.Sort();
                foreach (ulong index in indices)
                {
                    uint trait_index = (uint)index;
                    // Counts are cast to int so that the difference can go negative.
                    int birthCount = productivity.Births[popId].ContainsKey(trait_index) ? (int)productivity.Births[popId][trait_index] : 0;
                    int deathCount = productivity.Deaths[popId].ContainsKey(trait_index) ? (int)productivity.Deaths[popId][trait_index] : 0;
                    writer.WriteLine("{0}, {1}, {2}, {3}", trait_index, birthCount, deathCount, birthCount - deathCount);
                }
                writer.Close();
                fileStream.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
            finally
            {
                if (logFile != null)
                {
                    logFile.Close();
                }
            }
        }

        /// <summary>
        /// For each population with birth data from LogFile.GetDisplacement over steps start to
        /// stop, pairs every individual's birth hexagon with its death hexagon in the same
        /// replicate. It writes the straight-line distance between the two hexagon centers, scaled
        /// by the header's hex width. Individuals with a birth but no death in that replicate are
        /// left out.
        /// </summary>
        public static void CreateDisplacementReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint start, uint stop)
        {
            LogFile logFile = null;

            try
            {
                logFile = new LogFile(logFileFullName);
                logFile.Rewind();

                LogFileDisplacement displacements = logFile.GetDisplacement(outputRepStep, start, stop);

                uint rows = logFile.Header.Rows;
                uint columns = logFile.Header.Columns;
                bool narrow = logFile.Header.Narrow;
                float width = logFile.Header.HexWidth;
                float height = width * (float)Math.Sqrt(3.0f) * width / 2.0f;

                // The grid layout comes from the log header, so the centers match the grid the log
                // was written for.
                GridGeometry gridGeom = new GridGeometry(rows, columns, narrow, height);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    if (displacements.Births.ContainsKey(popId))
                    {
                        string pathName = string.Format("{0}_REPORT_displacement_{1}_{2}_{3}.csv", csvFileFullName, logFile.Header.PopulationNames[popId], start, stop);
                        FileStream fileStream = new FileStream(pathName, FileMode.Create);
                        TextWriter writer = new StreamWriter(fileStream);

                        writer.WriteLine("Individual ID, Replicate, Birth Hexagon, Death Hexagon, Meters Displaced");

                        // Births and Deaths are keyed by population, then replicate, then
                        // individual id, and hold hexagon ids.
                        foreach (uint replicate in displacements.Births[popId].Keys)
                        {
                            foreach (uint indivId in displacements.Births[popId][replicate].Keys)
                            {
                                if (displacements.Deaths.ContainsKey(popId) &&
                                    displacements.Deaths[popId][replicate].ContainsKey(indivId))
                                {
                                    uint birthHexagon = displacements.Births[popId][replicate][indivId];
                                    uint deathHexagon = displacements.Deaths[popId][replicate][indivId];
                                    PointF birthPoint = gridGeom.CentralCoordinates(birthHexagon);
                                    PointF deathPoint = gridGeom.CentralCoordinates(deathHexagon);
                                    // For example, centers at (0,0) and (3,4) give 5 grid units,
                                    // which is written as 5 times width.
                                    double disp = Math.Sqrt(Math.Pow(birthPoint.X - deathPoint.X, 2) + Math.Pow(birthPoint.Y - deathPoint.Y, 2));
                                    writer.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}, {4}", indivId, replicate, birthHexagon, deathHexagon, disp * width));
                                }
                            }
                        }
                        writer.Close();
                        fileStream.Close();
                    }
                }
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
            finally
            {
                if (logFile != null)
                {
                    logFile.Close();
                }
            }
        }

        /// <summary>
        /// Writes, per population, one line for each GeneLand record in steps start to stop. Each
        /// line holds the individual id, the step, the trait index reduced to the given traits, the
        /// hexagon, the hexagon center in meters and the genome string.
        /// </summary>
        public static void CreateGenelandReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint start, uint stop, List<string> traits)
        {
            LogFile logFile = null;

            try
            {
                logFile = new LogFile(logFileFullName);

                uint rows = logFile.Header.Rows;
                uint columns = logFile.Header.Columns;
                bool narrow = logFile.Header.Narrow;
                float width = logFile.Header.HexWidth;
                float height = width * (float)Math.Sqrt(3.0f) * width / 2.0f;

                GridGeometry gridGeom = new GridGeometry(rows, columns, narrow, height);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    // Each population reads the GeneLand records from the start again, keeping
                    // only its own records within the step range.
                    logFile.Rewind();
                    string thisPopName = logFile.Header.PopulationNames[popId];

                    string pathName = string.Format("{0}_REPORT_geneland_{1}_{2}_{3}.csv", csvFileFullName, logFile.Header.PopulationNames[popId], start, stop);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    writer.WriteLine("Individual ID, TimeStep, Trait Index, Hexagon, X (meters), Y (meters), Genome");

                    LogFileGeneLand geneLand = null;
                    
                    while ((geneLand = logFile.GetNextGeneLand()) != null)
                    {
                        if (geneLand.Step >= start && geneLand.Step <= stop && geneLand.PopId == popId)
                        {
                            PointF center = gridGeom.CentralCoordinates(geneLand.Hexagon);
                            ulong trait_index = logFile.GetAdjustedTraitIndex(geneLand.TraitIndex, traits, thisPopName);

                            // X is the center X scaled by the hex width. Y is gridGeom.North minus
                            // the scaled center Y, so a larger center Y gives a smaller reported
                            // Y. InvariantCulture keeps the decimal point fixed.
                            writer.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}, {4}, {5}, {6}",
                                geneLand.Id, geneLand.Step, trait_index, geneLand.Hexagon, center.X * gridGeom.HexWidth, gridGeom.North - center.Y * gridGeom.HexWidth, geneLand.Genome));
                        }
                    }
                    writer.Close();
                    fileStream.Close();
                }
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
            finally
            {
                if (logFile != null)
                {
                    logFile.Close();
                }
            }
        }

        /// <summary>
        /// Writes "From, To, Count" lines for each population with data from
        /// LogFile.GetDispersalMoves over steps start to stop. Count is the Value half of each
        /// stored pair.
        /// </summary>
        public static void CreateDispersalReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint start, uint stop)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);
                logFile.Rewind();
                LogFileDispersalMoves dispersalMoves = logFile.GetDispersalMoves(outputRepStep, start, stop);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    if (dispersalMoves.DispersalMoves.ContainsKey(popId))
                    {
                        string pathName = string.Format("{0}_REPORT_dispersal_steps_{1}_{2}_{3}.csv", csvFileFullName, logFile.Header.PopulationNames[popId], start, stop);
                        FileStream fileStream = new FileStream(pathName, FileMode.Create);
                        TextWriter writer = new StreamWriter(fileStream);

                        writer.WriteLine("From, To, Count");

                        foreach (uint from in dispersalMoves.DispersalMoves[popId].Keys)
                        {
                            foreach (uint to in dispersalMoves.DispersalMoves[popId][from].Keys)
                            {
                                writer.WriteLine("{0}, {1}, {2}", from, to, dispersalMoves.DispersalMoves[popId][from][to].Value);
                            }
                        }

                        writer.Close();
                        fileStream.Close();
                    }
                }
                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Uses the same layout as the dispersal report, but the data comes from GetMoveFrequencies
        /// and both halves of each stored pair are written: Key under Successes and Value under
        /// Failures. The file name says "dispersal_paths" instead of "dispersal_steps".
        /// </summary>
        public static void CreateMoveFrequencyReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint start, uint stop)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);
                logFile.Rewind();
                LogFileDispersalMoves dispersalMoves = logFile.GetMoveFrequencies(outputRepStep, start, stop);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    if (dispersalMoves.DispersalMoves.ContainsKey(popId))
                    {
                        string pathName = string.Format("{0}_REPORT_dispersal_paths_{1}_{2}_{3}.csv", csvFileFullName, logFile.Header.PopulationNames[popId], start, stop);
                        FileStream fileStream = new FileStream(pathName, FileMode.Create);
                        TextWriter writer = new StreamWriter(fileStream);

                        writer.WriteLine("From, To, Successes, Failures");

                        // The outer test has already required popId, so this check always passes
                        // here.
                        if (dispersalMoves.DispersalMoves.ContainsKey(popId))
                        {
                            foreach (uint from in dispersalMoves.DispersalMoves[popId].Keys)
                            {
                                foreach (uint to in dispersalMoves.DispersalMoves[popId][from].Keys)
                                {
                                    writer.WriteLine("{0}, {1}, {2}, {3}", from, to, dispersalMoves.DispersalMoves[popId][from][to].Key, dispersalMoves.DispersalMoves[popId][from][to].Value);
                                }
                            }
                        }
                        writer.Close();
                        fileStream.Close();
                    }
                }
                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Writes every record that LogFile.GetNextIndiv returns for one individual of one
        /// population to csvFileFullName_indivs_population_id.csv, below a fixed "Indiv header"
        /// line. popId must be a key of PopulationNames, or building the file name throws before
        /// any file is created.
        /// </summary>
        public static void CreateIndivReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint popId, uint indivId)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);
                logFile.Rewind();

                string pathName = string.Format("{0}_indivs_{1}_{2}.csv", csvFileFullName, logFile.Header.PopulationNames[popId], indivId);
                FileStream fileStream = new FileStream(pathName, FileMode.Create);
                TextWriter writer = new StreamWriter(fileStream);

                ILogFileRecord logFileRecord = null;
                writer.WriteLine("Indiv header");
                
                while ((logFileRecord = logFile.GetNextIndiv(popId, indivId)) != null)
                {
                    if (outputRepStep)
                    {
                        Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}",
                            logFile.Header.Replicates, logFile.Header.Steps, logFileRecord.Replicate, logFileRecord.Step);
                    }
                    // GetNextIndiv already receives the population, and this PopId test still
                    // filters whatever it returns.
                    if (logFileRecord.PopId == popId)
                    {
                        logFileRecord.WriteRecord(writer);
                    }
                }

                writer.Close();
                fileStream.Close();

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// Follows CreateReport's pattern for type "births" but prints no progress. The next eight
        /// report methods repeat this pattern, each with its own reader, header and file name.
        /// </summary>
        public static void CreateBirthReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_births_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileBirth birth = null;
                    LogFileBirth.WriteHeader(writer);
                    while ((birth = logFile.GetNextBirth()) != null)
                    {
                        if (birth.PopId == popId)
                        {
                            birth.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Germinations are read as LogFileBirth records and written under the birth header, with
        /// "germinationss" in the file name.
        /// </summary>
        public static void CreateGerminationReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_germinationss_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileBirth germination = null;
                    LogFileBirth.WriteHeader(writer);
                    while ((germination = logFile.GetNextGermination()) != null)
                    {
                        if (germination.PopId == popId)
                        {
                            germination.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// Death records, one file per population under the LogFileDeath header.
        /// </summary>
        public static void CreateDeathReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_deaths_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileDeath death = null;
                    LogFileDeath.WriteHeader(writer);
                    while ((death = logFile.GetNextDeath()) != null)
                    {
                        if (death.PopId == popId)
                        {
                            death.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// Genetics records per population; this file name has "_genetics_" and no "_REPORT" part.
        /// </summary>
        public static void CreateGeneticsReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_genetics_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileGenetics genetics = null;
                    LogFileGenetics.WriteHeader(writer);
                    while ((genetics = logFile.GetNextGenetics()) != null)
                    {
                        if (genetics.PopId == popId)
                        {
                            genetics.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Builds a Genepop (.txt) or Arlequin (.arp) input file for one named population at the
        /// single step start. Records are grouped by trait index reduced to the chosen traits, and
        /// each group becomes one sample: a "Pop" section in Genepop, or a SampleName, SampleSize
        /// and SampleData block in Arlequin. All records are collected before any header is
        /// written, because the Arlequin profile needs the sample count.
        /// </summary>
        public static void CreateGenePopReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint start, string population, List<string> traits, bool genePop)
        {
            try
            {
                StringBuilder fileNamePart = new StringBuilder();
                foreach (string str in traits)
                {
                    fileNamePart.Append(string.Format("[{0}]", str));
                }

                LogFile logFile = new LogFile(logFileFullName);
                uint popId = logFile.Header.PopulationIds[population];

                logFile.Rewind();

                // genePop picks both the name part and the extension: "genepop" with .txt, or
                // "arlequin" with .arp.
                string reportType = genePop ? "genepop" : "arlequin";
                string reportExt = genePop ? "txt" : "arp";
                string pathName = string.Format("{0}_REPORT_{1}_{2}_{3}_{4}.{5}", csvFileFullName, reportType, logFile.Header.PopulationNames[popId], start, fileNamePart.ToString(), reportExt);
                FileStream fileStream = new FileStream(pathName, FileMode.Create);
                fileStream.Seek(0, SeekOrigin.Begin);
                TextWriter writer = new StreamWriter(fileStream);

                LogFileGenePop gp = null;

                // output args
                StringBuilder sb = new StringBuilder();
                // Trait names are joined with ", " for the header lines; the text is empty when no
                // traits are given.
                if (traits.Count > 0)
                {
                    sb.Append(traits[0]);
                    for (int i = 1; i < traits.Count; i++)
                    {
                        sb.Append(", ");
                        sb.Append(traits[i]);
                    }
                }

                // collect samples organized by trait index
                SortedDictionary<ulong, List<LogFileGenePop>> indivs = new SortedDictionary<ulong, List<LogFileGenePop>>();
                ulong trait_index = 0;
                while ((gp = logFile.GetNextGenePop()) != null)
                {
                    if (outputRepStep)
                    {
                        Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}",
                            logFile.Header.Replicates, logFile.Header.Steps, gp.Replicate, gp.Step);
                    }
                    // Only records at exactly step start for this population are kept; all other
                    // records are read and dropped.
                    if (gp.PopId == popId && gp.Step == start)
                    {
                        trait_index = logFile.GetAdjustedTraitIndex(gp.TraitIndex, traits, population);
                        if (!indivs.ContainsKey(trait_index))
                        {
                            indivs.Add(trait_index, new List<LogFileGenePop>());
                        }
                        indivs[trait_index].Add(gp);
                    }
                }

                // output headers
                if (genePop)
                {
                    writer.WriteLine(string.Format("HexSim Genepop input report : Time Step = {0} : Population = {1} : traits = {2}", start, population, sb.ToString()));
                }
                else
                {
                    writer.WriteLine("# HexSim Arlequin Input Report");
                    writer.WriteLine("#");
                    writer.WriteLine(string.Format("# Time Step = {0}", start));
                    writer.WriteLine(string.Format("# Population = {0}", population));
                    writer.WriteLine(string.Format("# Traits = {0}", sb.ToString()));
                    writer.WriteLine();
                    writer.WriteLine("[Profile]");
                    writer.WriteLine("    Title=\"HexSim Simulation Output\"");
                    // NbSamples is the number of distinct reduced trait indices found; for
                    // example, 3 groups give NbSamples=3.
                    writer.WriteLine("    NbSamples={0}", indivs.Count);
                    writer.WriteLine("    DataType=STANDARD");
                    writer.WriteLine("    GenotypicData=1");
                    writer.WriteLine("    GameticPhase=0");
                    writer.WriteLine("    LocusSeparator=WHITESPACE");

                    writer.WriteLine();
                    writer.WriteLine("[Data]");
                    writer.WriteLine();
                    writer.WriteLine("[[Samples]]");
                    writer.WriteLine();
                }

                if (indivs.Keys.Count > 0)
                {
                    // output alleles headers
                    List<ulong> trait_indices = new List<ulong>(indivs.Keys);
                    // Locus names come from the first sample's first genome split at '('. A split
                    // into 4 pieces writes locus-0, locus-1 and locus-2, one fewer than the number
                    // of pieces.
                    string[] alleles = indivs[trait_indices[0]][0].Genome.Split(new char[] { '(' });

                    // output alleles headers
                    if (genePop)
                    {
                        if (alleles.Length > 0)
                            writer.Write("locus-0");
                        for (int i = 1; i < alleles.Length - 1; i++)
                        {
                            writer.Write(string.Format(", locus-{0}", i));
                        }
                        writer.WriteLine();
                    }

                    // output samples
                    foreach (ulong index in indivs.Keys)
                    {
                        // Samples are written in ascending trait index because indivs is a
                        // SortedDictionary. The key is narrowed to uint for the sample label and
                        // widened back for the lookup.
                        uint sampleIndex = (uint)index;
                        List<LogFileGenePop> gpList = indivs[sampleIndex];

                        if (genePop)
                        {
                            writer.WriteLine("Pop");
                        }
                        else
                        {
                            // For example, trait index 2 with 5 records writes SampleName="Trait
                            // Index 2" and SampleSize=5, and the records follow before the closing
                            // brace.
                            writer.WriteLine(string.Format("    SampleName=\"Trait Index {0}\"", sampleIndex));
                            writer.WriteLine(string.Format("    SampleSize={0}", indivs[sampleIndex].Count));
                            writer.WriteLine("    SampleData={");
                        }

                        foreach (LogFileGenePop gp2 in gpList)
                        {
                            if (genePop)
                            {
                                gp2.WriteRecord(writer, sampleIndex);
                            }
                            else
                            {
                                gp2.WriteArlequinRecords(writer, sampleIndex);
                            }
                        }

                        if (!genePop)
                        {
                            writer.WriteLine("    }");
                            writer.WriteLine();
                        }
                    }
                }

                writer.Close();
                fileStream.Close();

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating txt file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// Writes a Structure input file for one population at step start. Each matching record
        /// goes straight to the file through WriteStructureRecords with its reduced trait index, in
        /// log order, with no grouping and no header line.
        /// </summary>
        public static void CreateStructureReport(bool outputRepStep, string logFileFullName, string csvFileFullName, uint start, string population, List<string> traits)
        {
            try
            {
                StringBuilder fileNamePart = new StringBuilder();
                foreach (string str in traits)
                {
                    fileNamePart.Append(string.Format("[{0}]", str));
                }

                LogFile logFile = new LogFile(logFileFullName);
                uint popId = logFile.Header.PopulationIds[population];

                logFile.Rewind();

                string reportExt = "txt";
                string pathName = string.Format("{0}_REPORT_{1}_{2}_{3}_{4}.{5}", csvFileFullName, "structure", logFile.Header.PopulationNames[popId], start, fileNamePart.ToString(), reportExt);
                FileStream fileStream = new FileStream(pathName, FileMode.Create);
                fileStream.Seek(0, SeekOrigin.Begin);
                TextWriter writer = new StreamWriter(fileStream);

                LogFileGenePop gp = null;

                // output args
                StringBuilder sb = new StringBuilder();
                if (traits.Count > 0)
                {
                    sb.Append(traits[0]);
                    for (int i = 1; i < traits.Count; i++)
                    {
                        sb.Append(", ");
                        sb.Append(traits[i]);
                    }
                }

                // collect samples organized by trait index
                ulong trait_index = 0;
                while ((gp = logFile.GetNextGenePop()) != null)
                {
                    if (outputRepStep)
                    {
                        Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}",
                            logFile.Header.Replicates, logFile.Header.Steps, gp.Replicate, gp.Step);
                    }
                    if (gp.PopId == popId && gp.Step == start)
                    {
                        trait_index = logFile.GetAdjustedTraitIndex(gp.TraitIndex, traits, population);
                        gp.WriteStructureRecords(writer, trait_index);
                    }
                }


                writer.Close();
                fileStream.Close();

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating txt file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// Range records, one file per population under the LogFileRange header.
        /// </summary>
        public static void CreateRangeReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_ranges_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileRange range = null;

                    LogFileRange.WriteHeader(writer);
                    while ((range = logFile.GetNextRange()) != null)
                    {
                        if (range.PopId == popId)
                        {
                            range.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Move records per population; this file name has "_move_" and no "_REPORT" part.
        /// </summary>
        public static void CreateMoveReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_move_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileMove move = null;
                    LogFileMove.WriteHeader(writer);
                    while ((move = logFile.GetNextMove()) != null)
                    {
                        if (move.PopId == popId)
                        {
                            move.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Barrier interaction records, one file per population.
        /// </summary>
        public static void CreateBarrierReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_barriers_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileBarrierInteraction interaction = null;
                    LogFileBarrierInteraction.WriteHeader(writer);
                    while ((interaction = logFile.GetNextBarrierInteraction()) != null)
                    {
                        if (interaction.PopId == popId)
                        {
                            interaction.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }
        /// <summary>
        /// Interaction records, one file per population.
        /// </summary>
        public static void CreateInteractionReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_interactions_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileInteraction interaction = null;
                    LogFileInteraction.WriteHeader(writer);
                    while ((interaction = logFile.GetNextInteraction()) != null)
                    {
                        if (interaction.PopId == popId)
                        {
                            interaction.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Matrix selection records, one file per population.
        /// </summary>
        public static void CreateMatrixReport(string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_matrices_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileMatrixSelection selection = null;
                    LogFileMatrixSelection.WriteHeader(writer);
                    while ((selection = logFile.GetNextMatrixSelection()) != null)
                    {
                        if (selection.PopId == popId)
                        {
                            selection.WriteRecord(writer);
                        }
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// For each population, writes reproduction records and then survival records into one file
        /// under a single header sized by that population's trait combination count. The log is
        /// read twice per population, with a rewind in between, because each GetNextVitals pass is
        /// asked for one vitals type and one population.
        /// </summary>
        public static void CreateVitalsReport(bool outputRepStep, string logFileFullName, string csvFileFullName)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                foreach (uint popId in logFile.Header.PopulationNames.Keys)
                {
                    logFile.Rewind();

                    string pathName = string.Format("{0}_REPORT_vitals_{1}.csv", csvFileFullName, logFile.Header.PopulationNames[popId]);
                    FileStream fileStream = new FileStream(pathName, FileMode.Create);
                    TextWriter writer = new StreamWriter(fileStream);

                    LogFileVitals vitals = null;
                    LogFileVitals.WriteHeader(writer, logFile.Header.TraitComboCounts[popId]);

                    while ((vitals = logFile.GetNextVitals(LogFileVitals.LogFileVitalsType.Reproduction, popId)) != null)
                    {
                        if (outputRepStep)
                        {
                            Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}",
                                logFile.Header.Replicates, logFile.Header.Steps, vitals.Replicate, vitals.Step);
                        }
                        vitals.WriteRecord(writer);
                    }

                    // Without this rewind, the survival pass would start where the reproduction
                    // pass stopped and return nothing.
                    logFile.Rewind();

                    while ((vitals = logFile.GetNextVitals(LogFileVitals.LogFileVitalsType.Survival, popId)) != null)
                    {
                        if (outputRepStep)
                        {
                            Console.WriteLine("Replicates: {0}, Steps: {1}, Replicate: {2}, Step: {3}",
                                logFile.Header.Replicates, logFile.Header.Steps, vitals.Replicate, vitals.Step);
                        }
                        vitals.WriteRecord(writer);
                    }

                    writer.Close();
                    fileStream.Close();
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Writes one hexmap per population whose value at each hexagon is the raw tally of the
        /// full trait combination traitIndex over steps minStep to maxStep. The grid size is taken
        /// from the log header.
        /// </summary>
        public static void CreateTraitHexmap(bool outputRepStep, string logFileFullName, string csvFileFullName, uint rows, uint columns, bool narrow, uint minStep, uint maxStep, uint traitIndex, bool useSingleHexagon)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                // The fourth argument here is useSingleHexagon, where Create and CreateHexmap pass
                // floaters.
                LogFileTallies tallies = logFile.GetLogFileTallies(outputRepStep, minStep, maxStep, useSingleHexagon);

                WriteTraitHexmap(csvFileFullName, 
                    logFile.Header.Rows, logFile.Header.Columns, logFile.Header.Narrow, tallies.popIds, tallies.maxHexagon, 
                    minStep, maxStep, traitIndex, tallies.combos, logFile.Header.PopulationNames);

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Writes a hexmap for the single population popId. Trait names are turned into header
        /// positions, and each hexagon's value is the sum over every full combination that reduces
        /// to traitIndex over those traits.
        /// </summary>
        public static void CreateTraitHexmap(bool outputRepStep, uint popId, string logFileFullName, string csvFileFullName, uint rows, uint columns, bool narrow, uint minStep, uint maxStep, uint traitIndex, List<string> traits, bool useSingleHexagon)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                List<int> indices = new List<int>();
                foreach (string trait in traits)
                {
                    // Positions are stored instead of names; WriteTraitData turns them back into
                    // names before reducing each combination.
                    indices.Add((int)logFile.Header.TraitIndices[popId][trait]);
                }

                LogFileTallies tallies = logFile.GetLogFileTallies(outputRepStep, minStep, maxStep, useSingleHexagon);

                WriteTraitData(csvFileFullName,
                    logFile.Header.Rows, logFile.Header.Columns, logFile.Header.Narrow, popId, tallies.maxHexagon,
                    minStep, maxStep, indices, traitIndex, tallies.combos, logFile.Header.TraitNames, logFile.Header.Traits,
                    logFile.Header.PopulationNames, useSingleHexagon, true);

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating hxn file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Same as the hexmap overload above, except that the final flag makes WriteTraitData write
        /// a csv.
        /// </summary>
        public static void CreateTraitCsv(bool outputRepStep, uint popId, string logFileFullName, string csvFileFullName, uint rows, uint columns, bool narrow, uint minStep, uint maxStep, uint traitIndex, List<string> traits, bool useSingleHexagon)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                List<int> indices = new List<int>();
                foreach (string trait in traits)
                {
                    indices.Add((int)logFile.Header.TraitIndices[popId][trait]);
                }

                LogFileTallies tallies = logFile.GetLogFileTallies(outputRepStep, minStep, maxStep, useSingleHexagon);

                WriteTraitData(csvFileFullName,
                    logFile.Header.Rows, logFile.Header.Columns, logFile.Header.Narrow, popId, tallies.maxHexagon,
                    minStep, maxStep, indices, traitIndex, tallies.combos, logFile.Header.TraitNames, logFile.Header.Traits,
                    logFile.Header.PopulationNames, useSingleHexagon, false);

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Computes tallies, then writes the TALLY csv tables when type is Tallies, or otherwise
        /// one hexmap per population of the single quantity that type selects.
        /// </summary>
        public static void CreateHexmap(bool outputRepStep, string logFileFullName, string csvFileFullName, FileContentType type, uint rows, uint columns, bool narrow, uint minStep, uint maxStep, bool groups, bool floaters)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                // compute first
                LogFileTallies tallies = logFile.GetLogFileTallies(outputRepStep, minStep, maxStep, floaters);

                if (type == FileContentType.Tallies)
                {
                    // write tallies
                    WriteTallies(csvFileFullName, tallies.popIds, tallies.maxHexagon, groups, floaters, minStep, maxStep,
                        tallies.births, tallies.deaths, tallies.usage, tallies.barrierInteractions, logFile.Header.PopulationNames);
                }
                else
                {
                    // write one
                    WriteTallyData(csvFileFullName, logFile.Header.Rows, logFile.Header.Columns, logFile.Header.Narrow,
                        tallies.popIds, tallies.maxHexagon, type, groups, floaters, minStep, maxStep,
                        tallies.interactions, tallies.births, tallies.deaths, tallies.usage, tallies.dispersalUsage, tallies.barrierInteractions, logFile.Header.PopulationNames, true);
                }

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Csv counterpart of CreateHexmap's single-quantity branch. It has no Tallies branch, and
        /// besides IOException it also catches and prints any other exception.
        /// </summary>
        public static void CreateCsv(bool outputRepStep, string logFileFullName, string csvFileFullName, FileContentType type, uint rows, uint columns, bool narrow, uint minStep, uint maxStep, bool groups, bool floaters)
        {
            try
            {
                LogFile logFile = new LogFile(logFileFullName);

                // compute first.
                LogFileTallies tallies = logFile.GetLogFileTallies(outputRepStep, minStep, maxStep, floaters);

                // write one
                WriteTallyData(csvFileFullName, logFile.Header.Rows, logFile.Header.Columns, logFile.Header.Narrow,
                    tallies.popIds, tallies.maxHexagon, type, groups, floaters, minStep, maxStep,
                    tallies.interactions, tallies.births, tallies.deaths, tallies.usage, tallies.dispersalUsage, tallies.barrierInteractions, logFile.Header.PopulationNames, false);

                logFile.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine(string.Format("Error creating csv file: {0}", e.ToString()));
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("Unexpected exception: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Fixed-width header that lines up with WriteRecord's seven fields of width 10.
        /// </summary>
        private static void WriteHeader(TextWriter writer)
        {
            writer.WriteLine("    Hex_ID,     Births,     Deaths,  Net_Value,   Deflects,  BarDeaths,      Usage");
        }

        private static void WriteRecord(TextWriter writer, uint id, uint births, uint deaths, float net, uint deflects, uint bDeaths, uint usage)
        {
            // Every field is right-aligned in 10 characters, matching the header columns.
            writer.WriteLine(string.Format("{0,10}, {1,10}, {2,10}, {3,10}, {4,10}, {5,10}, {6,10}", id, births, deaths, net, deflects, bDeaths, usage));
        }

        /// <summary>
        /// Writes a binary hexmap: the HexMap header for the grid first, then the scores array as
        /// the spatial values. FileMode.Create replaces any existing file.
        /// </summary>
        private static void WriteHexmap(string fileFullName, uint rows, uint columns, bool narrow, float[] scores)
        {
            FileStream fileStream = new FileStream(fileFullName, FileMode.Create);
            BinaryWriter binWriter = new BinaryWriter(fileStream);
            HexMap map = new HexMap();
            map.WriteHxnHeader(binWriter, rows, columns, narrow);
            map.WriteSpatialValues(binWriter, scores);
            binWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Writes hexagon id and value for ids 1 to scores.Length - 1, so slot 0 is never written.
        /// Values use six decimals and the invariant culture; for example, 2.5 becomes "2.500000".
        /// </summary>
        private static void WriteCsv(string fileFullName, float[] scores)
        {
            FileStream fileStream = new FileStream(fileFullName, FileMode.Create);
            TextWriter writer = new StreamWriter(fileStream);

            writer.WriteLine("{0}, {1}", "Hexagon ID", "Value");
            for (uint i = 1; i < scores.Length; i++)
            {
                writer.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1:f6}", i, scores[i]));
            }
            writer.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Writes, for each population, a fixed-width table of births, deaths, barrier deflections,
        /// barrier deaths and usage for every hexagon id from 0 to maxHexagon that has any nonzero
        /// value. groups adds the _first half of each death and usage pair, floaters adds the
        /// _second half, both flags add both, and neither leaves 0. births, deaths and usage must
        /// contain popId; barrierInteractions may lack it.
        /// </summary>
        private static void WriteTallies(string csvFileFullName, List<uint> popIds, uint maxHexagon, bool groups, bool floaters, uint minStep, uint maxStep,
            SortedList<uint, SortedList<uint, float>> births, SortedList<uint, SortedList<uint, FloatPair>> deaths, SortedList<uint, SortedList<uint, FloatPair>> usage,
            SortedList<uint, SortedList<uint, SortedList<uint, float>>> barrierInteractions, SortedList<uint, string> popNames)
        {
            foreach (uint popId in popIds)
            {
                // output csv file
                string fileType = groups ? "groups" : "";

                if (floaters)
                {
                    // groups with floaters gives "groupsfloaters", floaters alone "floaters" and
                    // neither an empty field. An example name is
                    // csvFileFullName_TALLY_Fish_groupsfloaters_1_10.csv.
                    fileType = string.Format("{0}floaters", fileType);
                }

                string csvFile = string.Format("{0}_TALLY_{1}_{2}_{3}_{4}.csv", 
                    csvFileFullName, popNames[popId], fileType, minStep, maxStep);

                FileStream fileStream = new FileStream(csvFile, FileMode.Create);
                TextWriter writer = new StreamWriter(fileStream);

                WriteHeader(writer);

                for (uint hexId = 0; hexId <= maxHexagon; hexId++)
                {
                    float b = births[popId].ContainsKey(hexId) ? births[popId][hexId] : 0f;
                    float d = 0f;
                    if (deaths[popId].ContainsKey(hexId))
                    {
                        if (groups)
                        {
                            d += deaths[popId][hexId]._first;
                        }
                        if (floaters)
                        {
                            d += deaths[popId][hexId]._second;
                        }
                    }
                    float x = 0f;
                    float dA = 0f;
                    if (barrierInteractions.ContainsKey(popId))
                    {
                        // Barrier interaction key 3 feeds the BarDeaths column and key 2 the
                        // Deflects column; WriteTallyData uses the same keys, plus key 1 for
                        // transmits.
                        if (barrierInteractions[popId].ContainsKey(3) && barrierInteractions[popId][3].ContainsKey(hexId))
                        {
                            dA = barrierInteractions[popId][3][hexId];
                        }
                        if (barrierInteractions[popId].ContainsKey(2) && barrierInteractions[popId][2].ContainsKey(hexId))
                        {
                            x = barrierInteractions[popId][2][hexId];
                        }
                    }
                    uint u = 0;
                    if (usage[popId].ContainsKey(hexId))
                    {
                        if (groups)
                        {
                            u += (uint)usage[popId][hexId]._first;
                        }
                        if (floaters)
                        {
                            u += (uint)usage[popId][hexId]._second;
                        }
                    }

                    // Rows where every value is zero are dropped. Values are truncated to whole
                    // numbers on output, and Net_Value is written as 0.
                    if (b != 0.0f || d != 0.0f || x != 0.0f || dA != 0.0f || u != 0.0f)
                    {
                        WriteRecord(writer, hexId, (uint)b, (uint)d, 0.0f, (uint)x, (uint)dA, u);
                    }
                }

                writer.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Writes one hexmap per population in which each hexagon holds the tally recorded for the
        /// full combination traitIndex, or 0 if there is none.
        /// </summary>
        private static void WriteTraitHexmap(string fileFullName, uint rows, uint columns, bool narrow, List<uint> popIds, uint maxHexagon, uint minStep, uint maxStep, uint traitIndex, 
            SortedList<uint, SortedList<uint, SortedList<long, float>>> combos, SortedList<uint, string> popNames)
        {
            // With narrow set, the count is built from rows/2. Rows 5 and columns 4 give 2*3 = 6
            // plus 3*4 = 12, so 18 instead of 20; rows 4 and columns 4 give 6 + 8 = 14.
            uint hexCount = rows * columns;
            if (narrow)
            {
                uint columnOffset = rows / 2;
                uint hexOffset = columnOffset * (columns - 1);
                uint min_columnSize = rows % 2 == 0 ? columnOffset * columns : (columnOffset + 1) * columns;
                hexCount = min_columnSize + hexOffset;
            }
            // Raised to maxHexagon so every tallied id fits, and the array has hexCount + 1 slots
            // so the largest id is a valid index.
            if (maxHexagon > hexCount)
            {
                hexCount = maxHexagon;
            }
            float[] scores = new float[hexCount + 1];

            // scores is shared across populations, but every slot up to maxHexagon is rewritten
            // for each one before its file is written.
            foreach (uint popId in popIds)
            {
                // scores is shared across populations, and every slot up to maxHexagon is
                // overwritten for each population.
                for (uint hexagon = 0; hexagon <= maxHexagon; hexagon++)
                {
                    scores[hexagon] = 0.0f;

                    if (combos[popId].ContainsKey(hexagon))
                    {
                        // The combos inner keys are long, so the uint traitIndex is widened for
                        // this lookup.
                        if (combos[popId][hexagon].ContainsKey(traitIndex))
                        {
                            scores[hexagon] = combos[popId][hexagon][traitIndex];
                        }
                    }
                }
                // For example, population Fish, trait index 3 and steps 1 to 10 give
                // fileFullName_Fish_3_1_10 followed by HexMap.FileSuffix.
                string pathName = string.Format("{0}_{1}_{2}_{3}_{4}{5}", fileFullName, popNames[popId], traitIndex.ToString(), minStep, maxStep, HexMap.FileSuffix);
                WriteHexmap(pathName, rows, columns, narrow, scores);
            }
        }

        /// <summary>
        /// For one population and each hexagon, sums every tallied full combination whose index,
        /// reduced to the chosen traits, equals traitIndex, then writes the result as a hexmap or a
        /// csv. For example, with traits A (3 values), B (2) and C (4) and A and C chosen,
        /// traitIndex 11 (A value 2, C value 3) collects full combinations 19 and 23.
        /// </summary>
        private static void WriteTraitData(string fileFullName, uint rows, uint columns, bool narrow, uint popId, uint maxHexagon, uint minStep, uint maxStep, List<int> traits, uint traitIndex, 
            SortedList<uint, SortedList<uint, SortedList<long, float>>> combos, SortedList<uint, List<string>> allTraits, 
            SortedList<uint, SortedList<string, List<string>>> allTraitValues, SortedList<uint, string> popNames, bool useSingleHexagon, bool hexmap)
        {
            // build file part
            StringBuilder fileNamePart = new StringBuilder();
            foreach (int i in traits)
            {
                // The file name part holds the trait positions, not their names, for example
                // "[0][2]".
                fileNamePart.Append(string.Format("[{0}]", i));
            }

            // Here hexCount is not raised to maxHexagon, so maxHexagon must not exceed it or the
            // loop below indexes past scores.
            uint hexCount = 0;
            if (narrow)
            {
                uint columnOffset = rows / 2;
                uint hexOffset = columnOffset * (columns - 1);
                uint min_columnSize = rows % 2 == 0 ? columnOffset * columns : (columnOffset + 1) * columns;
                hexCount = min_columnSize + hexOffset;
            }
            else
            {
                hexCount = rows * columns;
            }

            // convert count to an array with inicies that match
            float[] scores = new float[hexCount + 1];

            // traits holds header positions; they become names here because GetAdjustedTraitIndex
            // matches traits by name.
            List<string> traitValues = new List<string>();
            foreach (int index in traits)
            {
                string trait = allTraits[popId][index];
                traitValues.Add(trait);
            }

            for (uint hexagon = 0; hexagon <= maxHexagon; hexagon++)
            {
                scores[hexagon] = 0.0f;

                if (combos.ContainsKey(popId) && combos[popId].ContainsKey(hexagon))
                {
                    if (combos[popId].ContainsKey(hexagon))
                    {
                        foreach (long combination in combos[popId][hexagon].Keys)
                        {
                            ulong traitIndexForCombination = (ulong)combination;
                            ulong usableIndex = GetAdjustedTraitIndex(traitIndexForCombination, traitValues, popId, allTraits[popId], allTraitValues[popId]);

                            // Several full combinations can reduce to the same traitIndex, so
                            // their counts are added together.
                            if (usableIndex == traitIndex)
                            {
                                scores[hexagon] += (float)combos[popId][hexagon][combination];
                            }
                        }
                    }
                }
            }

            // write out data
            if (hexmap)
            {
                // Both file names end in "floatersgroups" whatever tallies were used, and include
                // the step range, traitIndex and the bracketed positions.
                string pathName2 = string.Format("{0}_TALLY_{1}_{2}_{3}_{4}_{5}_floatersgroups{6}", fileFullName, popNames[popId], minStep, maxStep, traitIndex.ToString(), fileNamePart.ToString(), HexMap.FileSuffix);
                WriteHexmap(pathName2, rows, columns, narrow, scores);
            }
            else
            {
                string pathName = string.Format("{0}_TALLY_{1}_{2}_{3}_{4}_{5}_floatersgroups.csv", fileFullName, popNames[popId], minStep, maxStep, traitIndex.ToString(), fileNamePart.ToString());
                WriteCsv(pathName, scores);
            }
        }

        /// <summary>
        /// Writes, for each population, a _traits csv that lists every hexagon id from 0 to
        /// maxHexagon that has tallies, with its full combination indices and counts in ascending
        /// combination order, for example "12, [3, 2], [7, 1]". Hexagons without tallies get no
        /// line, and combos must contain every popId.
        /// </summary>
        private static void WriteTraitData(string fileFullName, List<uint> popIds, uint maxHexagon, SortedList<uint, SortedList<uint, SortedList<long, float>>> combos, SortedList<uint, string> popNames)
        {
            // output individual hexagon results
            foreach (uint popId in popIds)
            {
                // output csv file
                string csvFile = string.Format("{0}_traits_{1}.csv", fileFullName, popNames[popId]);

                FileStream fileStream = new FileStream(csvFile, FileMode.Create);
                TextWriter writer = new StreamWriter(fileStream);

                writer.WriteLine("Hexagon [trait combination, count]");

                for (uint row = 0; row <= maxHexagon; row++)
                {
                    // for trait files
                    if (combos[popId].ContainsKey(row))
                    {
                        SortedList<long, float> cols = combos[popId][row];
                        StringBuilder sb = new StringBuilder();
                        int j = 0;
                        foreach (KeyValuePair<long, float> kvp in cols)
                        {
                            if (j != 0)
                            {
                                sb.Append(", ");
                            }
                            sb.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}, {1}]", kvp.Key, kvp.Value));
                            j++;
                        }
                        writer.WriteLine(string.Format("{0}, {1,6}", row, sb.ToString()));
                    }
                }
                writer.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// For each population, fills a fresh score array with the one quantity that type selects
        /// and writes it as a hexmap or a csv. The branches form an else-if chain: a matching type
        /// whose tally lacks popId falls through to later tests, none of which match, so the array
        /// stays zero. groups and floaters pick the death and usage halves as in WriteTallies.
        /// </summary>
        private static void WriteTallyData(string fileFullName, uint rows, uint columns, bool narrow, List<uint> popIds, uint maxHexagon, FileContentType type, bool groups, bool floaters, uint minStep, uint maxStep,
            SortedList<uint, SortedList<uint, uint>> interactions, SortedList<uint, SortedList<uint, float>> births, SortedList<uint, SortedList<uint, FloatPair>> deaths, SortedList<uint, SortedList<uint, FloatPair>> usage,
            SortedList<uint, SortedList<uint, float>> dispersalUsage, SortedList<uint, SortedList<uint, SortedList<uint, float>>> barrierInteractions, SortedList<uint, string> populations, bool hexmap)
        {
            // Sized as in WriteTraitHexmap and raised to maxHexagon, so every id in the loop below
            // has a slot.
            uint hexCount = rows * columns;
            if (narrow)
            {
                uint columnOffset = rows / 2;
                uint hexOffset = columnOffset * (columns - 1);
                uint min_columnSize = rows % 2 == 0 ? columnOffset * columns : (columnOffset + 1) * columns;
                hexCount = min_columnSize + hexOffset;
            }
            if (maxHexagon > hexCount)
            {
                hexCount = maxHexagon;
            }

            foreach (uint popId in popIds)
            {
                // convert count to an array with inicies that match
                // scores[hexId] = value
                float[] scores = new float[hexCount + 1];
                float min = float.MaxValue;
                for (uint id = 0; id <= maxHexagon; id++)
                {
                    if (type == CsvFromLogFile.FileContentType.Interactions && interactions.ContainsKey(popId))
                    {
                        scores[id] = interactions[popId].ContainsKey(id) ? (float)interactions[popId][id] : 0.0f;
                    }
                    else if (type == FileContentType.Births && births.ContainsKey(popId))
                    {
                        scores[id] = births[popId].ContainsKey(id) ? births[popId][id] : 0.0f;
                    }
                    else if (type == FileContentType.Deaths && deaths.ContainsKey(popId))
                    {
                        if (deaths[popId].ContainsKey(id))
                        {
                            scores[id] = 0;
                            if (groups)
                            {
                                scores[id] += deaths[popId][id]._first;
                            }
                            if (floaters)
                            {
                                scores[id] += deaths[popId][id]._second;
                            }
                        }
                    }
                    else if (type == FileContentType.BirthsMinusDeaths)
                    {
                        // BirthsMinusDeaths starts at 0, subtracts the selected death halves and
                        // adds births. For example, births 5 and deaths of 2 (groups) plus 1
                        // (floaters) give 2 with both flags and 3 with groups only. Unlike the
                        // other branches, it runs without first checking either tally for popId.
                        scores[id] = 0;
                        if (deaths.ContainsKey(popId) && deaths[popId].ContainsKey(id))
                        {
                            if (groups)
                            {
                                scores[id] -= deaths[popId][id]._first;
                            }
                            if (floaters)
                            {
                                scores[id] -= deaths[popId][id]._second;
                            }
                        }
                        if (births.ContainsKey(popId) && births[popId].ContainsKey(id))
                        {
                            scores[id] += births[popId][id];
                        }

                        if (scores[id] < min)
                            min = scores[id];

                    }
                    else if (type == FileContentType.Usage && usage.ContainsKey(popId))
                    {
                        if (usage[popId].ContainsKey(id))
                        {
                            scores[id] = 0;
                            if (groups)
                            {
                                scores[id] += usage[popId][id]._first;
                            }
                            if (floaters)
                            {
                                scores[id] += usage[popId][id]._second;
                            }
                        }
                    }
                    else if (type == FileContentType.DispersalUsage && dispersalUsage.ContainsKey(popId))
                    {
                        scores[id] = dispersalUsage[popId].ContainsKey(id) ? dispersalUsage[popId][id] : 0.0f;
                    }
                    else if (barrierInteractions.ContainsKey(popId))
                    {
                        // Barrier key 3 means deaths, key 2 deflections and key 1 transmissions; a
                        // hexagon missing from its key's list keeps 0.
                        if (type == FileContentType.BarrierDeaths && barrierInteractions[popId].ContainsKey(3) && barrierInteractions[popId][3].ContainsKey(id))
                        {
                            scores[id] = barrierInteractions[popId][3][id];
                        }
                        else if (type == FileContentType.BarrierDeflects && barrierInteractions[popId].ContainsKey(2) && barrierInteractions[popId][2].ContainsKey(id))
                        {
                            scores[id] = barrierInteractions[popId][2][id];
                        }
                        else if (type == FileContentType.BarrierTransmits && barrierInteractions[popId].ContainsKey(1) && barrierInteractions[popId][1].ContainsKey(id))
                        {
                            scores[id] = barrierInteractions[popId][1][id];
                        }
                    }
                }

                // Here the order is floaters then groups, so both flags give "floatersgroups".
                string fileType = string.Format("{0}{1}", floaters ? "floaters" : "", groups ? "groups" : "");
                if (hexmap)
                {
                    string filePath = string.Format("{0}_TALLY_{1}_{2}_{3}_{4}_{5}",
                        fileFullName, populations[popId], minStep, maxStep, fileType, HexMap.FileSuffix);

                    WriteHexmap(filePath, rows, columns, narrow, scores);
                }
                else
                {
                    string filePath = string.Format("{0}_TALLY_{1}_{2}_{3}_{4}.csv",
                        fileFullName, populations[popId], minStep, maxStep, fileType);

                    WriteCsv(filePath, scores);
                }
            }
        }

        /// <summary>
        /// Lists every combination of values for the given traits as lists of value strings, with
        /// the last trait varying fastest. A {a0,a1} and B {b0,b1,b2} give a0 b0, a0 b1, a0 b2, a1
        /// b0, a1 b1, a1 b2. An empty trait list gives an empty list, not one empty combination.
        /// </summary>
        private static List<List<string>> GenerateCombinations(uint popId, List<string> traits, SortedList<uint, SortedList<string,List<string>>> allTraitValues)
        {
            if (traits.Count == 0)
            {
                return new List<List<string>>();
            }
            else if (traits.Count == 1)
            {
                List<string> t = allTraitValues[popId][traits[0]];
                List<List<string>> ret = new List<List<string>>();
                foreach (string s in t)
                {
                    List<string> temp = new List<string>();
                    temp.Add(s);
                    ret.Add(temp);
                }
                return ret;
            }
            else
            {
                string trait = traits[traits.Count - 1];
                List<string> myTs = allTraitValues[popId][trait];
                // Removing the last name before recursing leaves the caller's list holding only
                // its first entry, so callers pass a list they own.
                traits.RemoveAt(traits.Count - 1);
                List<List<string>> prefixCombinations = GenerateCombinations(popId, traits, allTraitValues);
                List<List<string>> ret = new List<List<string>>();
                foreach (List<string> prefix in prefixCombinations)
                {
                    foreach (string lastTraitValue in myTs)
                    {
                        List<string> temp = new List<string>(prefix);
                        temp.Add(lastTraitValue);
                        ret.Add(temp);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns every full combination index whose values for the selected traits equal those
        /// encoded in combination, where combination is numbered over the selected traits alone.
        /// For example, with A (3 values), B (2) and C (4), selecting positions 0 and 2 with
        /// combination 11 returns 19 and 23.
        /// </summary>
        public static List<ulong> GetContainingCombinationsAsIndices(uint popId, List<int> traits, uint combination, SortedList<uint, List<string>> allTraits,
            SortedList<uint, SortedList<string, List<string>>> allTraitValues)
        {
            List<string> selectedTraits = new List<string>();
            foreach (int index in traits)
            {
                string trait = allTraits[popId][index];
                selectedTraits.Add(trait);
            }
            List<ulong> ret = new List<ulong>();

            // here, we compute an array of covariate indices, parallel to the array of all traits, describing how to match a combination
            SortedList<string, uint> covariateSelectedTraitIndices = new SortedList<string, uint>();
            // combination is decoded over the selected traits with the last one varying fastest:
            // for A (3) and C (4), 11 gives C = 11 % 4 = 3 and then A = 2 % 3 = 2.
            for (int i = traits.Count - 1; i >= 0; i--)
            {
                uint traitMax = (uint)allTraitValues[popId][selectedTraits[i]].Count;
                covariateSelectedTraitIndices[selectedTraits[i]] = combination % traitMax;
                combination /= traitMax;
            }

            // The total number of full combinations is the product of all value counts; 3, 2 and 4
            // values give 24. Each one is decoded below, so the cost grows with this product.
            ulong calculatedComboMax = 1;
            foreach (string tn in allTraits[popId])
            {
                calculatedComboMax *= (ulong)allTraitValues[popId][tn].Count;
            }

            // here we compute a brute force match and when the brute forced combination matches the selected criteria, add it to the list
            for (ulong i = 0; i < calculatedComboMax; i++)
            {
                ulong myc = i;
                SortedList<string, ulong> traitValueByTraitName = new SortedList<string, ulong>();
                // Each candidate i is decoded over all traits with the same last-fastest order, so
                // 19 gives C 3, B 0 and A 2.
                for (int k = allTraits[popId].Count - 1; k >= 0; k--)
                {
                    string tn = allTraits[popId][k];
                    uint maxSize = (uint)allTraitValues[popId][tn].Count;
                    traitValueByTraitName[tn] = myc % maxSize;
                    myc = myc / maxSize;
                }

                // A candidate matches when each selected trait's decoded value equals the target;
                // in the example, only 19 and 23 pass.
                bool match = true;
                foreach (string traitName in selectedTraits)
                {
                    if (covariateSelectedTraitIndices.ContainsKey(traitName) && covariateSelectedTraitIndices[traitName] != traitValueByTraitName[traitName])
                    {
                        match = false;
                    }
                }
                if (match)
                {
                    ret.Add(i);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the positions, in GenerateCombinations order, of every full combination
        /// containing all the value strings of the selected-traits combination numbered
        /// combination. traits is sorted in place, so the caller sees it reordered. A combination
        /// number past the selected count, or an empty traits list, gives an empty list.
        /// </summary>
        public static List<int> GetCombinationIndices(uint popId, List<int> traits, uint combination, SortedList<uint, List<string>> allTraits, 
            SortedList<uint, SortedList<string, List<string>>> allTraitValues)
        {
            // here, we have to build the order of the arranged combinations during simulation, starting with leftmost covariate varying slowest
            // since combination is the array returned by each movement.
            List<string> traitNames = new List<string>(allTraits[popId]);
            List<List<string>> allPossibleCombinations = GenerateCombinations(popId, traitNames, allTraitValues);

            // Sort the index number that matches useCovariateIndexed to maintain a sense of increasing order in the main matrix loop 
            traits.Sort();

            // selecteTraits now contain only the names of the traits that we are looking at, eg {"1dMove"}
            List<string> selectedTraits = new List<string>();
            foreach (int index in traits)
            {
                string trait = allTraits[popId][index];
                selectedTraits.Add(trait);
            }
            // selectedCombinations computes all combinations just like allPossibleCombinations but with ONLY the desired traits, eg {{1},{0}}
            List<List<string>> selectedCombinations = GenerateCombinations(popId, selectedTraits, allTraitValues);

            List<int> ret = new List<int>();
            if (combination >= selectedCombinations.Count)
            {
                return ret;
            }

            List<string> ourActiveCombo = selectedCombinations[(int)combination];

            for (int i = 0; i < allPossibleCombinations.Count; i++)
            {
                List<string> extendedCombo = allPossibleCombinations[i];
                bool match = true;
                // Each selected value string only needs to appear somewhere in the full
                // combination, not at a particular trait position.
                foreach (string str in ourActiveCombo)
                {
                    if (!extendedCombo.Contains(str))
                    {
                        match = false;
                    }
                }
                if (match)
                {
                    ret.Add(i);
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps an index over all traits to an index over only the traits named in traits, keeping
        /// each named trait's value. Both encodings put the last trait fastest. If no named trait
        /// is among allTraits, the result is 0.
        /// </summary>
        public static ulong GetAdjustedTraitIndex(ulong index, List<string> traits, uint popId, List<string> allTraits, SortedList<string,List<string>> traitValues)
        {
            // full size
            int dimensionality = allTraits.Count;
            uint[] fullOffsets = new uint[allTraits.Count];

            // defines dimensions that we want.
            Dictionary<int, int> dimensionScale = new Dictionary<int, int>();
            int mult = 1;

            int value;
            // fullOffsets[i] is the product of the value counts of the traits after i, so the last
            // trait has step 1. dimensionScale gives each named trait its step in the reduced
            // space, built from the last named trait outward.
            for (int i = allTraits.Count - 1; i >= 0; i--)
            {
                value = i == allTraits.Count - 1 ? 1 : traitValues[allTraits[i + 1]].Count;                
                fullOffsets[i] = i == allTraits.Count - 1 ? 1 : (uint)((long)fullOffsets[i + 1] * value);

                if (traits.Contains(allTraits[i]))
                {
                    dimensionScale.Add(i, mult);
                    mult *= traitValues[allTraits[i]].Count;
                }
            }

            int[] dims = new int[allTraits.Count];
            ulong tempIndex = index;

            for (int i = 0; i < dimensionality; i++)
            {
                // Repeated subtraction performs the division, taking each trait's value in turn
                // from the first trait to the last.
                while (tempIndex >= fullOffsets[i])
                {
                    dims[i]++;
                    tempIndex -= fullOffsets[i];
                }
            }

            ulong ret = 0;
            // For example, A (3), B (2) and C (4) with A and C named give offsets 8, 4 and 1 and
            // scales 4 for A and 1 for C. Index 19 splits into A 2, B 0 and C 3 and becomes 2*4 +
            // 3 = 11.
            for(int i =0; i < allTraits.Count; i++)
            {
                if (dimensionScale.ContainsKey(i))
                {
                    ret += (uint)(dims[i] * dimensionScale[i]);
                }
            }

            return ret;
        }

        private static readonly char[] _commaSep = new char[] { ',' };
        private static readonly char[] _quoteSep = new char[] { '"' };

        /// <summary>
        /// Static, so a single list is shared by every call in the process.
        /// </summary>
        private static SortedList<uint, string> populations = new SortedList<uint, string>();

        /// <summary>
        /// Selects the quantity that CreateHexmap and CreateCsv write. Tallies makes CreateHexmap
        /// write the TALLY tables instead, and in WriteTallyData any value without a branch of its
        /// own leaves every score at zero.
        /// </summary>
        public enum FileContentType
        {
            Tallies,
            Births,
            Deaths,
            BirthsMinusDeaths,
            Usage,
            DispersalUsage,
            BarrierDeaths,
            BarrierDeflects,
            BarrierTransmits,
            Interactions,
            Traits,
            Sample,
        }
    }
}
