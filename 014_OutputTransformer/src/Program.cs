/*
 * Turns simulation log files into reports chosen by command-line options. Main either passes its
 * arguments straight to Process, or, given one argument naming an XML file, builds an argument
 * array from each args element and calls Process once per array. Process sets one flag per
 * recognised option and keeps the colon-separated text of options that carry fields. It then
 * settles which log to read: a single .log file, or a directory whose subdirectory logs are merged
 * into one combined log. Finally it calls the CsvFromLogFile and CensusFromLogFile builders for
 * each set flag, in a fixed order, and every output shares a base name made from the log's
 * directory and file name.
 */
using System;
using System.IO;
using HexSimDomain;
using System.Collections.Generic;
using System.Xml;


namespace OutputTransformer {
    class Program {
        /// <summary>
        /// Any argument list other than exactly one argument containing ".xml" anywhere in it goes
        /// straight to Process, so a log path alone or several options take the second branch.
        /// Errors while loading or reading the XML happen outside the handler in Process and
        /// propagate out of Main.
        /// </summary>
        static void Main(string[] args) {
            if (args.Length == 1 && args[0].Contains(".xml"))
            {
                XmlDocument argsInfo = new XmlDocument();
                argsInfo.Load(args[0]);
                XmlElement root = argsInfo.DocumentElement;
                if (root == null) {
                    throw new HexSimException("The root element is missing.");
                }
                // Only direct children of the root named args are taken. Each is a separate run
                // with its own option set, so runs share no flags, fields or log path.
                XmlNodeList argsNodes = root.SelectNodes("args");
                foreach (XmlNode argsNode in argsNodes) {
                    XmlNodeList argNodes = argsNode.SelectNodes("arg");
                    // The array is sized to the number of arg children, and their inner text fills
                    // it in document order, so options and the path keep the positions they were
                    // written in.
                    string[] processingArgs = new string[argNodes.Count];
                    for (int i = 0; i < argNodes.Count; i++) {
                        XmlNode node = argNodes[i];
                        XmlElement argEle = (XmlElement)node;
                        processingArgs[i] = argEle.InnerText;
                        // Double quotes are removed anywhere in the text, not only at the ends.
                        // For example, a value written as "-census:2" inside quotes becomes
                        // -census:2.
                        if (processingArgs[i].Contains("\"")) {
                            processingArgs[i] = processingArgs[i].Replace("\"", "");
                        }
                    }

                    // Process catches its own exceptions, so a failing run prints a message and
                    // the loop moves on to the next args element.
                    Process(processingArgs);
                }
            }
            else
            {
                // Plain command-line arguments are passed as they are; only the XML route strips
                // quote characters.
                Process(args);
            }
        }

        /// <summary>
        /// Runs one conversion: it parses args into flags, settles the log file, then writes each
        /// requested report. Everything sits in one try block, so the first exception, such as a
        /// malformed number in any field, ends the run and skips every report after it in the fixed
        /// order below. Reports earlier in that order have already been produced.
        /// </summary>
        private static void Process(string[] args) {
	try
	{
            // parse command line arguments
            bool tallies = false;
            bool hexmap = false;
            bool csv = false;
            // Maps a fixed key per option to the full argument text. A repeated option replaces
            // the earlier text, so the last one given wins.
            Dictionary<string, string> argFor = new Dictionary<string, string>();
            bool census = false;
            bool pviz = false;
            bool birthsCsv = false;
            bool deathsCsv = false;
            bool germinationsCsv = false;
            bool sampleCsv = false;
            bool geneticsCsv = false;
            bool vitalsCsv = false;
            bool rangesCsv = false;
            bool barriersCsv = false;
            bool matricesCsv = false;
            bool interactionsCsv = false;
            bool moveCsv = false;
            bool pollenCsv = false;
            bool dispersalCsv = false;
            bool dispersalFrequencyCsv = false;
            bool transitionsCsv = false;
            bool productivityCsv = false;
            // Set by any argument beginning with -output and passed unchanged to every report
            // builder.
            bool outputFlag = false;
            bool indivsCsv = false;
            bool genepopReport = false;
            bool genelandReport = false;
            bool arlequinReport = false;
            bool structureReport = false;
            bool displacementCsv = false;
            bool fullcensusCsv = false;
            bool traitsPerReachCsv = false;
            bool fishPerReachCsv = false;
            bool lifecycleCsv = false;
            // Stays null if every argument starts with a dash. Directory.Exists and File.Exists
            // are then both false, so the run prints that the file does not exist and makes no
            // report.
            string logfilePath = null;
            // Branches are tried in order and the first match wins. Options with fields use
            // StartsWith, so "-tallies:x" and even "-talliesX" match, while plain switches such as
            // -pviz or -births need an exact match in one of the listed spellings.
            foreach (string s in args) {
                if (s.StartsWith("-output")) { // format
                    outputFlag = true;
                }
                else if (s.StartsWith("-tallies")) {
                    tallies = true;
                    // Options that take ":"-separated fields store their full text here, each under
                    // its own option's name, so each report reads only its own fields.
                    argFor["tallies"] = s;
                }
                else if (s.StartsWith("-hexmap")) {
                    hexmap = true;
                    argFor["hexmap"] = s;
                }
                else if (s.StartsWith("-csv")) {
                    csv = true;
                    argFor["csv"] = s;
                }
                else if (s == "-pviz") {
                    pviz = true;
                }
                else if (s.StartsWith("-census")) {
                    census = true;
                    argFor["census"] = s;
                }
                else if (s == "-births" || s == "-Births") {
                    birthsCsv = true;
                }
                else if (s == "-deaths" || s == "-Deaths") {
                    deathsCsv = true;
                }
                else if (s == "-germinations" || s == "-Germinations") {
                    germinationsCsv = true;
                }
                else if (s == "-sample" || s == "-Sample") {
                    sampleCsv = true;
                }
                else if (s == "-genetics" || s == "-Genetics") {
                    geneticsCsv = true;
                }
                else if (s == "-vitals" || s == "-Vitals") {
                    vitalsCsv = true;
                }
                else if (s == "-ranges" || s == "-Ranges") {
                    rangesCsv = true;
                }
                else if (s == "-barriers" || s == "-Barriers") {
                    barriersCsv = true;
                }
                else if (s == "-matrices" || s == "-Matrices") {
                    matricesCsv = true;
                }
                else if (s == "-interactions" || s == "-Interactions") {
                    interactionsCsv = true;
                }
                else if (s == "-movement" || s == "-Movement") {
                    moveCsv = true;
                }
                else if (s == "-pollen" || s == "-Pollen") {
                    pollenCsv = true;
                }
                else if (s.StartsWith("-dispersalsteps") || s.StartsWith("-dispersalSteps") || s.StartsWith("-DispersalSteps")) {
                    dispersalCsv = true;
                    argFor["dispersalsteps"] = s;
                }
                else if (s.StartsWith("-dispersalpaths") || s.StartsWith("-dispersalPaths") || s.StartsWith("-DispersalPaths")) {
                    dispersalFrequencyCsv = true;
                    argFor["dispersalpaths"] = s;
                }
                else if (s.StartsWith("-projectionMatrix") || s.StartsWith("-ProjectionMatrix")) {
                    transitionsCsv = true;
                    argFor["projectionMatrix"] = s;
                }
                else if (s.StartsWith("-productivity") || s.StartsWith("-Productivity")) {
                    productivityCsv = true;
                    argFor["productivity"] = s;
                }
                else if (s.StartsWith("-displacement") || s.StartsWith("-Displacement")) {
                    displacementCsv = true;
                    argFor["displacement"] = s;
                }
                else if (s.StartsWith("-genepop") || s.StartsWith("-GenePop")) {
                    genepopReport = true;
                    argFor["genepop"] = s;
                }
                else if (s.StartsWith("-geneland") || s.StartsWith("-GeneLand")) {
                    genelandReport = true;
                    argFor["geneland"] = s;
                }
                else if (s.StartsWith("-arlequin") || s.StartsWith("-Arlequin")) {
                    arlequinReport = true;
                    argFor["arlequin"] = s;
                }
                else if (s.StartsWith("-structure") || s.StartsWith("-Structure")) {
                    structureReport = true;
                    argFor["structure"] = s;
                }
                else if (s.StartsWith("-indivs") || s.StartsWith("-Indivs")) {
                    indivsCsv = true;
                    argFor["indivs"] = s;
                } 
                else if (s.StartsWith("-fullcensus") || s.StartsWith("-FullCensus")) {
                    fullcensusCsv = true;
                    argFor["fullcensus"] = s;
                }
                else if (s.StartsWith("-traitsperreach") || s.StartsWith("-TraitsPerReach")) {
                    traitsPerReachCsv = true;
                    argFor["traitsperreach"] = s;
                }
                else if (s.StartsWith("-fishperreach") || s.StartsWith("-FishPerReach")) {
                    fishPerReachCsv = true;
                    argFor["fishperreach"] = s;
                }
                else if (s.StartsWith("-lifecycle") || s.StartsWith("-Lifecycle")) {
                    lifecycleCsv = true;
                    argFor["lifecycle"] = s;
                }
                else if (s[0] != '-') { // logfile path
                    logfilePath = s;
                }
                else {
                    // An unknown option is only reported; parsing continues and the recognised
                    // options still run.
                    Console.WriteLine("Unknown argument {0}", s);
                }
            }

            // get list of log files if specifying and entire directory
            if (Directory.Exists(logfilePath)) {
                List<string> logfiles = new List<string>();
                DirectoryInfo d = new DirectoryInfo(logfilePath);

                //first, loop through every simulation directory, build a list of .log files
                foreach (DirectoryInfo simDirecs in d.GetDirectories()) { //loop for each simulation
                    foreach (FileInfo fileslist in simDirecs.GetFiles()) {
                        if (Path.GetExtension(fileslist.FullName) == ".log") {
                            logfiles.Add(fileslist.FullName);
                        }
                    }
                }
                // When no logs are found, the run ends with the same message used for a missing
                // file.
                if (logfiles.Count < 1) {
                    Console.WriteLine(string.Format("File {0} does not exist.", logfilePath));
                    return;
                }

                //Concatenate all the logfiles:
                FileStream logs = File.Create(string.Format("{0}{1}{2}Combined.log", logfilePath, Path.DirectorySeparatorChar, Path.GetFileName(logfilePath)));
                StreamWriter sw = new StreamWriter(logs);
                bool firstFile = true;
                foreach (string s in logfiles) {
                    // Each reader is closed before the next one opens, so at most one source log
                    // is open at a time.
                    StreamReader sr = new StreamReader(s);
                    while (!sr.EndOfStream) {
                        string lin = sr.ReadLine();
                        // Lines starting with # are copied only from the first file, so they
                        // appear once. Later files contribute only their other lines, appended in
                        // the order directories and files were listed.
                        if ((firstFile) || !lin.StartsWith("#")) { sw.WriteLine(lin); }
                    }
                    sr.Close();
                    firstFile = false;
                }

                // From here on every report reads the combined log, and its full name also sets
                // the output directory and base name. Closing the writer flushes the buffered
                // lines and closes the stream, which has to happen before any report below opens
                // the file.
                logfilePath = logs.Name;
                sw.Close();
            }
            else if (!File.Exists(logfilePath)) {
                Console.WriteLine(string.Format("File {0} does not exist.", logfilePath));
                return;
            }
            else if (Path.GetExtension(logfilePath) != ".log") {
                Console.WriteLine(string.Format("File {0} is not a log file.", logfilePath));
                return;
            }

            // Outputs are written next to the log. With logs/run1.log, every base name below is
            // logs, the separator, then run1, and each builder receives that base name.
            string logfileDir = Path.GetDirectoryName(Path.GetFullPath(logfilePath));

            // create file names for csv files
            if (tallies) {
                string[] a = argFor["tallies"].Split(':');
                bool groups = true;
                bool floaters = true;
                if (a.GetLength(0) == 1) {
                    String fileName = string.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                    CsvFromLogFile.Create(outputFlag, logfilePath, fileName, 0, UInt32.MaxValue, groups, floaters);
                }
                else {
                    string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                    CsvFromLogFile.Create(outputFlag, logfilePath, fileName, 0, UInt32.MaxValue, groups, floaters);
                }
            }
            // The simple reports below differ only in the report name passed to CreateReport. Each
            // runs when its flag is set, in this fixed order, whatever order the options were
            // given in.
            if (birthsCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "births", logfilePath, fileName);
            }
            if (deathsCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "deaths", logfilePath, fileName);
            }
            if (germinationsCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "germinations", logfilePath, fileName);
            }
            if (sampleCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "sample", logfilePath, fileName);
            }
            if (pollenCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "pollen", logfilePath, fileName);
            }
            if (geneticsCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "genetics", logfilePath, fileName);
            }
            if (genepopReport) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                // Field 0 is the option text itself, so values start at field 1. For example,
                // "-genepop:5:Elk:A:B" gives min 5, population Elk and trait keys A and B.
                string[] Args = argFor["genepop"].Split(':');
                // Minimum and population are read only when there are at least three fields;
                // "-genepop:5" alone leaves min at 0 and the population empty. Fields from index 3
                // on are trait names.
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                string population = Args.Length > 2 ? Args[2] : "";
                List<string> traitKeys = new List<string>();
                for(int i = 3; i < Args.Length; i++) {
                    traitKeys.Add(Args[i]);
                }
                // The last argument is true here and false in the arlequin block, which otherwise
                // parses exactly the same fields.
                CsvFromLogFile.CreateGenePopReport(outputFlag, logfilePath, fileName, min, population, traitKeys, true);
            }
            if (arlequinReport) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                string[] Args = argFor["arlequin"].Split(':');
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                string population = Args.Length > 2 ? Args[2] : "";
                List<string> traitKeys = new List<string>();
                for (int i = 3; i < Args.Length; i++) {
                    traitKeys.Add(Args[i]);
                }
                CsvFromLogFile.CreateGenePopReport(outputFlag, logfilePath, fileName, min, population, traitKeys, false);
            }
            // Geneland reads a min and max instead of a population. "-geneland:5:20:A" gives min
            // 5, max 20 and trait key A; with fewer than three fields both are 0.
            if (genelandReport) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                string[] Args = argFor["geneland"].Split(':');
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                uint max = Args.Length > 2 ? UInt32.Parse(Args[2]) : 0;
                List<string> traitKeys = new List<string>();
                for (int i = 3; i < Args.Length; i++) {
                    traitKeys.Add(Args[i]);
                }
                CsvFromLogFile.CreateGenelandReport(outputFlag, logfilePath, fileName, min, max, traitKeys);
            }
            // Uses the genepop layout, but field 1 is passed as the year. "-structure:100:Elk:A"
            // gives year 100, population Elk and key A.
            if (structureReport) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                string[] Args = argFor["structure"].Split(':');
                uint year = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                string population = Args.Length > 2 ? Args[2] : "";
                List<string> traitKeys = new List<string>();
                for (int i = 3; i < Args.Length; i++) {
                    traitKeys.Add(Args[i]);
                }
                CsvFromLogFile.CreateStructureReport(outputFlag, logfilePath, fileName, year, population, traitKeys);
            }
            if (vitalsCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateVitalsReport(outputFlag, logfilePath, fileName);
            }
            if (rangesCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "ranges", logfilePath, fileName);
            }
            if (barriersCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "barriers", logfilePath, fileName);
            }
            if (moveCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "move", logfilePath, fileName);
            }
            if (matricesCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "matrices", logfilePath, fileName);
            }
            if (interactionsCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateReport(outputFlag, "interactions", logfilePath, fileName);
            }
            // Both numeric fields are required: "-indivs:10:20" passes 10 and 20. With fewer
            // fields the indexing throws, and the catch ends the run here.
            if (indivsCsv) {
                string[] Args = argFor["indivs"].Split(':');
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateIndivReport(outputFlag, logfilePath, fileName, UInt32.Parse(Args[1]), UInt32.Parse(Args[2]));
            }
            // Min and max are read only when there are at least three fields, so
            // "-dispersalsteps:10" alone gives 0 for both. UInt32.Parse throws on negatives or
            // non-digits, which ends the run.
            if (dispersalCsv) {
                string[] Args = argFor["dispersalsteps"].Split(':');
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                uint max = Args.Length > 2 ? UInt32.Parse(Args[2]) : 0;
                CsvFromLogFile.CreateDispersalReport(outputFlag, logfilePath, fileName, min, max);
            }
            // Parses the same min and max layout as the dispersal steps option:
            // "-dispersalpaths:3:9" gives min 3 and max 9.
            if(dispersalFrequencyCsv) {
                string[] Args = argFor["dispersalpaths"].Split(':');
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                uint max = Args.Length > 2 ? UInt32.Parse(Args[2]) : 0;
                CsvFromLogFile.CreateMoveFrequencyReport(outputFlag, logfilePath, fileName, min, max);
            }
            if (transitionsCsv) {
                string[] Args = argFor["projectionMatrix"].Split(':');
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                uint max = Args.Length > 2 ? UInt32.Parse(Args[2]) : 0;
                // Without the switch in field 3, the population is field 3 and trait keys start at
                // field 4. "-projectionMatrix:10:50:Elk:A" gives min 10, max 50, population Elk
                // and key A.
                uint indexToStartReportingKeys = 3;
                bool transitions = true;
                // A fourth field of "true" turns on the non-transition mode and shifts the
                // population to field 4 and the trait keys to field 5 onward. For example
                // "-projectionMatrix:10:50:true:Elk:A:B" gives min 10, max 50, population Elk, keys A
                // and B.
                if (Args.Length > 3 && Args[3].ToLower() == "true") {
                    indexToStartReportingKeys = 4;
                    transitions = false;
                }
                // With no field at the population position the population is left empty.
                string population = (Args.Length > indexToStartReportingKeys) ? Args[indexToStartReportingKeys] : "";
                List<string> traitKeys = new List<string>();
                for (int i = (int)indexToStartReportingKeys + 1; i < Args.Length; i++) {
                    traitKeys.Add(Args[i]);
                }
                CsvFromLogFile.CreateTransitionsReport(outputFlag, logfilePath, fileName, min, max, population, traitKeys, transitions);
            }
            if (productivityCsv) {
                string[] Args = argFor["productivity"].Split(':');
                String fileName = string.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                uint max = Args.Length > 2 ? UInt32.Parse(Args[2]) : 0;
                // A third field alone is enough for the min and max, but the population needs a
                // fourth; trait names start at field 4.
                string population = Args.Length > 3 ? Args[3] : "";
                List<string> traitsToInclude = new List<String>();
                for(int i = 4; i < Args.Length; i++) {
                    traitsToInclude.Add(Args[i]);
                }
                // For example, "-productivity:1:10:Elk:A:B" gives min 1, max 10, population Elk
                // and traits A and B. "-productivity:1:10" gives the same range with an empty
                // population and no traits.
                CsvFromLogFile.CreateProductivityReport(outputFlag, logfilePath, fileName, min, max, population, traitsToInclude); 
            }
            // Uses the same min and max rule: both are 0 unless at least three fields are present.
            if (displacementCsv) {
                string[] Args = argFor["displacement"].Split(':');
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                uint max = Args.Length > 2 ? UInt32.Parse(Args[2]) : 0;
                CsvFromLogFile.CreateDisplacementReport(outputFlag, logfilePath, fileName, min, max);
            }
            // Full census, fish per reach and lifecycle take no fields. Each passes a fixed report
            // name with the shared base name.
            if (fullcensusCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateStreamFullCensusReport(outputFlag, "fullcensus", logfilePath, fileName);
            }
            if (traitsPerReachCsv) {
                // For example, "-traitsperreach:0:100:Elk:A" gives min 0, max 100, population Elk
                // and key A.
                string[] Args = argFor["traitsperreach"].Split(':');
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                uint min = Args.Length > 2 ? UInt32.Parse(Args[1]) : 0;
                uint max = Args.Length > 2 ? UInt32.Parse(Args[2]) : 0;
                // Same layout as productivity: min, max, population, then trait keys from field 4.
                string population = Args.Length > 3 ? Args[3] : "";
                List<string> traitKeys = new List<string>();
                for (int i = 4; i < Args.Length; i++) {
                    traitKeys.Add(Args[i]);
                }
                CsvFromLogFile.CreateStreamTraitsPerReachReport(outputFlag, "traitsperreach", logfilePath, fileName, min, max, population, traitKeys);
            }
            if (fishPerReachCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateStreamFishPerReachReport(outputFlag, "indivsperreach", logfilePath, fileName);
            }
            if (lifecycleCsv) {
                string fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                CsvFromLogFile.CreateStreamLifecycleReport(outputFlag, "lifecycle", logfilePath, fileName);
            }
            if (hexmap || csv) {
                // When both hexmap and csv are given only the hexmap is written, from its own fields.
                string[] Args = argFor[hexmap ? "hexmap" : "csv"].Split(':');
                // Groups and floaters start on; only the comma pair further down can turn them
                // off.
                bool groups = true;
                bool floaters = true;
                
                // A bare -hexmap or -csv makes the same full tally call as -tallies, over all time
                // steps with groups and floaters on.
                if (Args.GetLength(0) == 1) {
                    String fileName = String.Format("{0}{1}{2}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
                    CsvFromLogFile.Create(outputFlag, logfilePath, fileName, 0, UInt32.MaxValue, groups, floaters);

                }
                else {
                    // The detailed form needs at least type letter, rows, columns and narrow
                    // flag, for example "-hexmap:b:10:0:true".
                    if (Args.GetLength(0) < 5) {
                        System.Console.WriteLine("Insufficent arguments for writing tally hexmap");
                        return;
                    }

                    // A letter not in this list leaves the type as Tallies and the title empty, so
                    // the output name ends in "_".
                    CsvFromLogFile.FileContentType fct = CsvFromLogFile.FileContentType.Tallies;
                    string title = "";
                    // Field 1 is compared as a case-sensitive string, so "B" does not match "b"
                    // and keeps the Tallies default.
                    if (Args[1] == "b") {
                        fct = CsvFromLogFile.FileContentType.Births;
                        title = "Births";
                    }
                    else if (Args[1] == "d") {
                        fct = CsvFromLogFile.FileContentType.Deaths;
                        title = "Deaths";
                    }
                    else if (Args[1] == "n") {
                        fct = CsvFromLogFile.FileContentType.BirthsMinusDeaths;
                        title = "BirthsMinusDeaths";
                    }
                    else if (Args[1] == "u") {
                        fct = CsvFromLogFile.FileContentType.Usage;
                        title = "Occupancy";
                    }
                    else if (Args[1] == "o") {
                        fct = CsvFromLogFile.FileContentType.DispersalUsage;
                        title = "DispersalFlux";
                    }
                    else if (Args[1] == "x") {
                        fct = CsvFromLogFile.FileContentType.BarrierDeaths;
                        title = "BarrierDeaths";
                    }
                    else if (Args[1] == "y") {
                        fct = CsvFromLogFile.FileContentType.BarrierDeflects;
                        title = "BarrierDeflects";
                    }
                    else if (Args[1] == "z") {
                        fct = CsvFromLogFile.FileContentType.BarrierTransmits;
                        title = "BarrierTransmits";
                    }
                    else if (Args[1] == "i") {
                        fct = CsvFromLogFile.FileContentType.Interactions;
                        title = "Interactions";
                    }
                    else if (Args[1] == "t") {
                        fct = CsvFromLogFile.FileContentType.Traits;
                        title = "Traits";
                    }

                    // Convert.ToUInt32 and Convert.ToBoolean throw on text they cannot read, such
                    // as "yes" for the narrow flag, and the catch then ends the run.
                    UInt32 rows = Convert.ToUInt32(Args[2]);
                    UInt32 columns = Convert.ToUInt32(Args[3]);
                    Boolean narrow = Convert.ToBoolean(Args[4]);
                    // left marks the first field not yet consumed. It starts at 5 and moves right
                    // past each optional field that is found.
                    int left = 5;
                    UInt32 timeStepMin = 0;
                    UInt32 timeStepMax = UInt32.MaxValue;
                    // A field at position 5 containing a dash is read as a time-step range:
                    // "20-80" gives min 20 and max 80 and moves left to 6. Without it, every time
                    // step from 0 to UInt32.MaxValue is used. Only the first two parts of the
                    // split are read.
                    if ((Args.Length > 5) && (Args[5].Contains("-"))) {
                        left = 6;
                        String[] timeStepMinMax = Args[5].Split('-');
                        timeStepMin = UInt32.Parse(timeStepMinMax[0]);
                        timeStepMax = UInt32.Parse(timeStepMinMax[1]);
                    }

                    // An optional pair such as "false,true" sets groups and floaters;
                    // it is recognised by a comma and also moves later fields right by one.
                    if ((Args.Length > left) && (Args[left].Contains(","))) {
                        string[] CharComp = Args[left].Split(',');
                        groups = Boolean.Parse(CharComp[0]);
                        floaters = Boolean.Parse(CharComp[1]);
                        left++;
                    }

                    // Unlike the other reports, the title is appended after an underscore. For
                    // logs/run1.log with letter b, the base name is logs, the separator, then
                    // run1_Births.
                    String fileName = string.Format("{0}{1}{2}_{3}", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath), title);
                    
                    // Trait output reads two numbers from fields left and left+1, then trait keys
                    // after them. "-hexmap:t:10:20:false:0-100:true,false:3:7:A:B" gives rows 10,
                    // columns 20, time steps 0 to 100, floaters off, left 7, numbers 3 and 7, and
                    // keys A and B. The trait calls take floaters but not groups.
                    if (fct == CsvFromLogFile.FileContentType.Traits) {
                        if (Args.Length > left+2) {
                            List<string> traitKeys = new List<string>();
                            for (int i = left + 2; i < Args.Length; i++) {
                                traitKeys.Add(Args[i]);
                            }

                            if (hexmap) {
                                CsvFromLogFile.CreateTraitHexmap(outputFlag, UInt32.Parse(Args[left]), logfilePath, fileName,
                                                         rows, columns, narrow, timeStepMin, timeStepMax, UInt32.Parse(Args[left + 1]), traitKeys, floaters);

                            }
                            else {
                                CsvFromLogFile.CreateTraitCsv(outputFlag, UInt32.Parse(Args[left]), logfilePath, fileName,
                                                         rows, columns, narrow, timeStepMin, timeStepMax, UInt32.Parse(Args[left + 1]), traitKeys, floaters);
                            }
                        }
                        else if (hexmap) {
                            CsvFromLogFile.CreateTraitHexmap(outputFlag, logfilePath, fileName,
                                                     rows, columns, narrow, timeStepMin, timeStepMax, UInt32.Parse(Args[left]), floaters);
                        }
                    }
                    else {
                        // Every other content type passes the chosen type, the time-step range and
                        // both groups and floaters to the hexmap or csv builder.
                        if (hexmap) {
                            CsvFromLogFile.CreateHexmap(outputFlag, logfilePath, fileName, fct,
                                                     rows, columns, narrow, timeStepMin, timeStepMax, groups, floaters);
                        }
                        else {
                            CsvFromLogFile.CreateCsv(outputFlag, logfilePath, fileName, fct,
                                                     rows, columns, narrow, timeStepMin, timeStepMax, groups, floaters);
                        }
                    }
                }
            }
            if (pviz) {
                string fileName = String.Format("{0}{1}{2}.pviz", logfileDir, Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(logfilePath));
            }
            if (census) {
                String[] Args = argFor["census"].Split(':');
                // With a population id field the census covers that population for the given trait keys;
                // without it the whole log is summarised using the output flag.
                if (Args.Length > 1) {
                    // For example, "-census:2:A:B" gives population id 2 and trait keys A and B. A
                    // non-numeric id throws and ends the run.
                    UInt32 popId = UInt32.Parse(Args[1]);
                    List<string> fullTraitKeys = new List<string>();
                    for (int i = 2; i < Args.Length; i++) {
                        fullTraitKeys.Add(Args[i]);
                    }
                    CensusFromLogFile.Create(logfilePath,popId, fullTraitKeys);
                }
                else {
                    CensusFromLogFile.Create(logfilePath, outputFlag);
                }

            }
        }
        catch (Exception ex)
        {
            // Only the exception message is printed, not the option that caused it. The method
            // then returns normally, so Main goes on to any further XML run.
            System.Console.WriteLine("Unexpected exception: {0}", ex.Message);
        }
    }
}
}
