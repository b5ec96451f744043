/*
 * Command-line front end that reads its first argument as an operation name and runs one of six
 * jobs: combine log files, validate a scenario XML file against a schema, import spatial data into
 * a workspace series, export hex map files to CSV, or convert one step of a series to CSV or to an
 * ASCII raster grid. Each workspace job first calls WorkspaceManager.SetWorkspace and then uses
 * that manager's Grid and HMMgr. Failures are printed to the console rather than thrown back to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.IO;

using HexSimDomain;
using HexSimGUI;
using HexSimGUI.Properties;

namespace HexSimCommandLine
{
    class Program
    {
        /// <summary>
        /// Member names double as the command-line option text, because Main passes the argument
        /// straight to Enum.Parse, which is case-sensitive here, so "-exportcsv" is not recognised.
        /// </summary>
        enum CommandOption
        {
            combineLogFiles,
            validateScenario,
            importSpatialData,
            exportCSV,
            convertHxnToCSV,
            convertHxnToAsc
        }

        static void Main(string[] args)
        {
            List<string> optionNames = new List<string>(Enum.GetNames(typeof(CommandOption)));
            if (args.Length < 1)
            {
                Console.WriteLine("Options include: -combineLogFiles logFileDir, ");
                Console.WriteLine("                 -validateScenario scenarioFile schemaFile, ");
                Console.WriteLine("                 -importSpatialData workspacePath importFilePath seriesName hasHeader hasIndex, ");
                Console.WriteLine("                 -exportCSV workspacePath sourceFileOrDirectory outputFile");
                Console.WriteLine("                 -convertHxnToCSV workspacePath seriesName seriesStep outputFile");
                Console.WriteLine("                 -convertHxnToAsc workspacePath seriesName seriesStep pixelsPerHexagon outputFile");
                return;
            }

            // Drops the first character whatever it is, so "-exportCSV" and "/exportCSV" both
            // become "exportCSV".
            string arg = args[0].Substring(1);
            try
            {
                // An unknown name throws and lands in the catch below. Enum.Parse also accepts
                // digits: "-3" parses to exportCSV, while "-9" gives an undefined value that
                // reaches the default branch.
                CommandOption option = (CommandOption)Enum.Parse(typeof(CommandOption), arg);
                switch (option)
                {
                    case CommandOption.combineLogFiles:
                        // This is the only option that takes "at least" a count, so extra
                        // arguments are ignored; every other option needs an exact count.
                        if (args.Length < 2)
                        {
                            Console.WriteLine("Missing Log File parameter");
                            return;
                        }
                        HexSimGUI.ScenarioCtrl.CombineLogFiles(args[1]);
                        Console.WriteLine("Finished combining log files.");
                        break;

                    case CommandOption.validateScenario:
                        if (args.Length == 3)
                        {
                            ValidateScenario(args[1], args[2]);
                            Console.WriteLine("Finished validating scenario");
                        }
                        else
                        {
                            Console.WriteLine("Wrong number of parameters to validateScenario");
                        }
                        break;

                    case CommandOption.importSpatialData:
                        if (args.Length == 6)
                        {
                            // Boolean.Parse accepts "true" or "false" in any letter case; any
                            // other text throws, and the outer catch reports it as "Unknown
                            // option".
                            ImportSpatialData(args[1], args[2], args[3], Boolean.Parse(args[4]), Boolean.Parse(args[5]));
                            Console.WriteLine("Finished importing spatial data.");
                        }
                        else
                        {
                            Console.WriteLine("Wrong number of parameters to importSpatialData");
                        }
                        break;

                    case CommandOption.exportCSV:
                        if (args.Length == 4)
                        {
                            ExportCSV(args[1], args[2], args[3]);
                            Console.WriteLine("Finished exporting to CSV");
                        }
                        else
                        {
                            Console.WriteLine("Wrong number of arguments to exportCSV");
                        }
                        break;

                    case CommandOption.convertHxnToCSV:
                        if (args.Length == 5)
                        {
                            // A negative or non-numeric step makes UInt32.Parse throw, which is
                            // also reported as "Unknown option".
                            ConvertHxnToCSV(args[1], args[2], UInt32.Parse(args[3]), args[4]);
                            Console.WriteLine("Finished converting to CSV");
                        }
                        else
                        {
                            Console.WriteLine("Wrong number of arguments to convertHxnToCSV");
                        }
                        break;

                    case CommandOption.convertHxnToAsc:
                        if (args.Length == 6)
                        {
                            ConvertHxnToAsc(args[1], args[2], UInt32.Parse(args[3]), UInt32.Parse(args[4]), args[5]);
                            Console.WriteLine("Finished converting to Asc");
                        }
                        else
                        {
                            Console.WriteLine("Wrong number of arguments to convertHxnToAsc");
                        }
                        break;

                    // Reached only for a numeric option that names no enum member, because
                    // non-numeric unknown names already threw in Enum.Parse.
                    default:
                        Console.WriteLine("Unknown Option");
                        break;
                }
            }
            catch (Exception)
            {
                // Catches parse failures as well as any exception escaping CombineLogFiles or
                // ImportSpatialData, neither of which has its own handler, so all of these print
                // the same message.
                Console.WriteLine("Unknown option");
            }
        }

        /// <summary>
        /// The schema is registered with an empty target namespace. Because the reader has schema
        /// validation turned on and no handler attached, the first validation error during Load
        /// throws, and the catch prints it, so Validate below runs only on a document that loaded
        /// cleanly.
        /// </summary>
        private static void ValidateScenario(string scenarioPath, string schemaPath)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas.Add("", schemaPath);
                settings.ValidationType = ValidationType.Schema;

                XmlReader reader = XmlReader.Create(scenarioPath, settings);
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);

                ValidationEventHandler eventHandler = new ValidationEventHandler(ValidationEventHandler);
                // A second pass over the loaded document sends any error or warning to
                // ValidationEventHandler instead of throwing.
                doc.Validate(eventHandler);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return;
        }

        /// <summary>
        /// Prints each validation problem with its severity. Only the Error and Warning severities
        /// exist, so every event is printed.
        /// </summary>
        private static void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            switch (e.Severity)
            {
                case XmlSeverityType.Error:
                    Console.WriteLine("Error: {0}", e.Message);
                    break;

                case XmlSeverityType.Warning:
                    Console.WriteLine("Warning {0}", e.Message);
                    break;
            }
        }

        /// <summary>
        /// Has no try block, so a bad path or a failing score file goes up to Main's catch. A
        /// failure that LoadTimeSeriesData reports through its MethodResult is printed with its
        /// text.
        /// </summary>
        private static void ImportSpatialData(string workspacePath, string sourceFile, string seriesName, bool hasHeader, bool hasIndexColumn)
        {
            WorkspaceManager Mgr = new WorkspaceManager();
            Mgr.SetWorkspace(workspacePath);

            HexMapScoreData scoreData = new HexMapScoreData(sourceFile, hasHeader, hasIndexColumn);

            // Loads the parsed scores into the time series named seriesName in the workspace's hex
            // map manager; the result is tested as a boolean.
            MethodResult r = Mgr.HMMgr.LoadTimeSeriesData(seriesName, scoreData);
            if (!r)
            {
                Console.WriteLine(String.Format("Error importing spatial data: {0}", r.Text));
            }
        }

        /// <summary>
        /// When the source is a single file, writes a two-column CSV. When it is a directory,
        /// writes one row per hexagon and one column per .hxn file in that directory.
        /// </summary>
        private static void ExportCSV(string workspacePath, string sourceFileOrDirectory, string outputFile)
        {
            try
            {
                bool isFile = File.Exists(sourceFileOrDirectory);
                string directoryName = System.IO.Path.GetDirectoryName(sourceFileOrDirectory);

                WorkspaceManager WksManager = new WorkspaceManager();
                WksManager.SetWorkspace(workspacePath);
                if (!WksManager.CurrentWorkspaceIsValid)
                {
                    Console.WriteLine("Invalid workspace");
                    return;
                }

                MethodResult r = new MethodResult(false);
                HexMapTextFileIO textFileIO = new HexMapTextFileIO(WksManager);

                if (!isFile)
                {
                    if (!Directory.Exists(sourceFileOrDirectory))
                    {
                        Console.WriteLine("Source directory does not exist");
                        return;
                    }

                    // GetFiles is not recursive. The natural sort fixes the column order, and the
                    // header loop below walks the same sorted array with the same extension test,
                    // so header names stay aligned with valueList.
                    string[] fileNames = Directory.GetFiles(sourceFileOrDirectory);
                    Array.Sort(fileNames, new MyComparer());
                    List<float[]> valueList = new List<float[]>();
                    foreach (string name in fileNames)
                    {
                        string extension = System.IO.Path.GetExtension(name);
                        // The comparison is exact and case-sensitive: "a.HXN" is skipped. If no
                        // file matches, the output holds only the "HexID" header and bare ID rows.
                        if (extension == ".hxn")
                        {
                            HexMapIO HexMapIO = new HexMapIO(WksManager.Grid);
                            HexMap hexMap = new HexMap();
                            hexMap.TimeStepPath = name;
                            float[] values = HexMapIO.LoadHexMap(hexMap);

                            valueList.Add(values);
                        }
                    }

                    // FileMode.Create overwrites any existing output file.
                    FileStream fs = new FileStream(outputFile, FileMode.Create);
                    StreamWriter streamWriter = new StreamWriter(fs);

                    // Write the file header.
                    streamWriter.Write("HexID");
                    // Headers are written for the .hxn maps only, so they line up with valueList.
                    foreach (string name in fileNames)
                    {
                        if (System.IO.Path.GetExtension(name) != ".hxn")
                            continue;
                        streamWriter.Write(", {0}", System.IO.Path.GetFileNameWithoutExtension(name));
                    }
                    streamWriter.WriteLine();

                    // Hex IDs run from 1 to HexCount inclusive and are used directly as array
                    // indexes, so each loaded array needs at least HexCount+1 elements and element
                    // 0 is never written. For example, HexCount 3 gives rows 1, 2 and 3, which
                    // read values[1] to values[3].
                    for (int hexID = 1; hexID <= WksManager.Grid.HexCount; hexID++)
                    {
                        streamWriter.Write(hexID);
                        for (int j = 0; j < valueList.Count; j++)
                        {
                            streamWriter.Write(", ");
                            streamWriter.Write(XMLutil.MakeString(valueList[j][hexID]));
                        }
                        streamWriter.WriteLine();
                    }

                    // Closing the writer flushes its buffered text to the stream before the stream
                    // itself is closed.
                    streamWriter.Close();
                    fs.Close();
                }
                else if (File.Exists(sourceFileOrDirectory))
                {
                    string extension = System.IO.Path.GetExtension(sourceFileOrDirectory);
                    // A single source file with any other extension produces no output file and
                    // prints no message.
                    if (extension == ".hxn")
                    {
                        HexMapIO HexMapIO = new HexMapIO(WksManager.Grid);
                        HexMap hexMap = new HexMap();
                        hexMap.TimeStepPath = sourceFileOrDirectory;
                        float[] values = HexMapIO.LoadHexMap(hexMap);

                        FileStream fs = new FileStream(outputFile, FileMode.Create);
                        StreamWriter streamWriter = new StreamWriter(fs);

                        // Write the file header.
                        streamWriter.WriteLine("HexID, Score");

                        // Same 1-based indexing as the directory branch, producing rows such as
                        // "1, value".
                        for (int hexID = 1; hexID <= WksManager.Grid.HexCount; hexID++)
                        {
                            streamWriter.WriteLine("{0}, {1}", hexID, XMLutil.MakeString(values[hexID]));
                        }

                        streamWriter.Close();
                        fs.Close();
                    }
                }
                else
                {
                    Console.WriteLine("Source file or directory does not exist");
                } 
                return;
            }
            catch (Exception e)
            {
                Console.WriteLine("Unexpected error exporting CSV: " + e.Message);
                return;
            }
        }

        /// <summary>
        /// Delegates the whole conversion to HexMapTextFileIO.Write, which selects the map by
        /// series name and step; a failed MethodResult is printed with its text.
        /// </summary>
        public static void ConvertHxnToCSV(string workspacePath, string seriesName, uint seriesStep, string outputPath)
        {
            try
            {
                WorkspaceManager WksManager = new WorkspaceManager();
                WksManager.SetWorkspace(workspacePath);
                if (!WksManager.CurrentWorkspaceIsValid)
                {
                    Console.WriteLine("Invalid workspace");
                    return;
                }

                HexMapTextFileIO textFileIO = new HexMapTextFileIO(WksManager);
                // The step is passed through unchanged; this method does no range check of its
                // own.
                MethodResult r = textFileIO.Write(outputPath, seriesName, seriesStep);
                if (!r)
                {
                    Console.WriteLine("Error converting hxn file: " + r.Text);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Unexpected error converting hxn file: " + e.Message);
            }
        }

        /// <summary>
        /// Rasterises one step of a named series onto a square-cell grid, with pixelsPerHexagon
        /// cells across each hexagon's width, and writes it to outputPath.
        /// </summary>
        public static void ConvertHxnToAsc(string workspacePath, string seriesName, uint seriesStep, uint pixelsPerHexagon,
            string outputPath)
        {
            try
            {
                WorkspaceManager WksManager = new WorkspaceManager();
                WksManager.SetWorkspace(workspacePath);
                if (!WksManager.CurrentWorkspaceIsValid)
                {
                    Console.WriteLine("Invalid workspace");
                    return;
                }

                HexMapIO HexMapIO = new HexMapIO(WksManager.Grid);
                // Looks up the series by name and then the step by index; any exception from a
                // missing series or step is caught below and reported.
                HexMap Hxn = WksManager.HMMgr[seriesName].TimeSequence[seriesStep];
                float[] values = HexMapIO.LoadHexMap(Hxn);

                // The no-data marker defaults to -9999 but is moved below the map's minimum when
                // that minimum is lower. For example, MinScore -12000 gives noData -12001, so no
                // real score can be read back as missing.
                float noData = (float)-9999.0;
                if (noData > Hxn.MinScore) noData = Hxn.MinScore - 1;

                // The grid extent divided by the cell size, rounded up. For example, DistanceNS
                // 1000, HexWidth 100 and 4 pixels per hexagon give 40 rows of 25-unit cells.
                uint rowCount = (uint)System.Math.Ceiling(WksManager.Grid.DistanceNS / WksManager.Grid.HexWidth * pixelsPerHexagon);
                uint colCount = (uint)System.Math.Ceiling((WksManager.Grid.DistanceEW / WksManager.Grid.HexWidth * pixelsPerHexagon));

                // Column count comes before row count; the cell size is HexWidth /
                // pixelsPerHexagon, matching the row and column arithmetic above.
                AsciiData asc = new AsciiData(colCount, rowCount,
                     (float)(WksManager.Grid.HexWidth / pixelsPerHexagon), noData);

                MethodResult r = asc.FillFromHexData(WksManager.Grid, values);

                // asc.Write is evaluated as an argument, so the file is written even when the fill
                // failed. Its result is folded into r before the single check below.
                r.AND(asc.Write(outputPath));

                if (!r)
                {
                    Console.WriteLine("Error converting hexmap: " + r.Text);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Unexpected error converting Hxn file: " + e.Message);
            }
        }
    }
}
