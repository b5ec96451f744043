/*
 * Runs a batch of simulation scenarios listed in an XML file, starting a separate engine
 * executable for each scenario replicate, with at most a set number running at once. Main gets the
 * process limit and batch file from the arguments or a file dialog. ReadBatchXML expands the file
 * into (scenario path, replicate index) pairs, and RunScenarios launches them. The Exited handler
 * counts completions on event threads, and the data handlers gather child output into a shared
 * buffer that the launch loop prints; lock(this) guards the counters and the buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
namespace BatchRunner
{
    class BatchRunner
    {
        /// <summary>
        /// Number of processes that have exited, raised in proc_Exited; RunScenarios keeps looping
        /// until this reaches the scenario count.
        /// </summary>
        private uint counter;
        /// <summary>
        /// Number of processes currently running; a new one is started only while this is below
        /// maxProcesses.
        /// </summary>
        private uint runningCounter;
        /// <summary>
        /// Output lines from children waiting to be printed; RunScenarios empties it to "" after
        /// each print.
        /// </summary>
        private string message;
        private uint maxProcesses;
        private string processName;
        private Random random;

        [STAThread]
        static void Main(string[] args)
        {
            string batchFile = null;
            uint maxProcesses = 1;
            bool useFileDialog = false;

            try
            {
                // One argument containing ".xml" is the batch file with the limit left at 1; any
                // other single argument is parsed as the limit and the file is then picked in a
                // dialog.
                if (args.Length == 1)
                {
                    if (args[0].Contains(".xml"))
                        batchFile = args[0];
                    else
                    {
                        maxProcesses = uint.Parse(args[0]);
                        useFileDialog = true;
                    }
                }
                if (args.Length < 1 || useFileDialog)
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.Filter = "Scenario Files (.xml)|*.xml";
                    DialogResult rslt = dlg.ShowDialog();
                    if (rslt != DialogResult.OK)
                        return;         // user cancels out of file dialog
                    batchFile = dlg.FileName;
                }
                else if (args.Length > 1)
                {
                    // With two or more arguments the first is the limit and the second the file;
                    // extra arguments are ignored.
                    batchFile = args[1];
                    maxProcesses = uint.Parse(args[0]);
                }
            }
            catch (Exception)
            {
                Console.WriteLine("Usage: BatchRunner [maxProcesses] [batchfile]");
                return;
            }

            if (Directory.Exists(batchFile) || !File.Exists(batchFile))
            {
                Console.WriteLine("Batch file {0} does not exist.", batchFile);
                return;
            }

            BatchRunner br = new BatchRunner(maxProcesses);


            List<KeyValuePair<string, int>> scenarioKVPList = br.ReadBatchXML(batchFile);
            if (scenarioKVPList.Count == 0)
            {
                Console.WriteLine("Batch file contains no scenarios.");
                return;
            }
            br.RunScenarios(scenarioKVPList);
            // Only a run with no arguments waits for a key before the console closes.
            if (args.Length == 0)
            {
                Console.WriteLine("BatchRunner Done, Hit any key to close.");
                Console.ReadKey();
            }
        }

        public BatchRunner(uint maxProcesses)
        {
            counter = 0;
            runningCounter = 0;
            random = new Random();
            this.maxProcesses = maxProcesses;
            string envName = "PROCESSOR_ARCHITECTURE";
            bool is64Bit = false;
            try
            {
                // The machine-level variable is read; if it is missing, Contains throws and the
                // catch falls back to the 32-bit engine name.
                string path = Environment.GetEnvironmentVariable(envName, EnvironmentVariableTarget.Machine);
                is64Bit = path.Contains("64");
            }
            catch
            {
                is64Bit = false;
            }
            if (is64Bit)
                processName = "HexSimEngine64";
            else
                processName = "HexSimEngine";
        }

        public void RunScenarios(List<KeyValuePair<string, int>> scenarios)
        {
            uint scenarioCounter = 0;
            // Ends only when every launched process has raised Exited, so the last iterations just
            // flush output while waiting.
            while (counter < scenarios.Count)
            {
                // Starts at most one scenario per iteration, only when scenarios remain and a slot
                // is free.
                if (scenarioCounter < scenarios.Count && runningCounter < maxProcesses)
                {
                    lock(this)
                    {
                        runningCounter += 1;
                    }
                    KeyValuePair<string, int> kvp = scenarios[(int)scenarioCounter];
                    string scenario = kvp.Key;
                    RunScenario(scenario, scenarios[(int)scenarioCounter].Value);
                    scenarioCounter += 1;
                }
                lock(this)
                {
                    // Output from the children is printed only on this thread, in batches gathered
                    // since the last pass.
                    if (message != null && message != "")
                    {
                        Console.WriteLine(message);
                        message = "";
                    }
                }
            }
        }

        private void RunScenario(string scenarioFullName, int replicate)
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The engine executable is expected in the same directory as this assembly.
            string args = string.Format("{0}{1}{2}.exe", path, (object)Path.DirectorySeparatorChar, (object)this.processName);
            Process process = new Process();
            process.EnableRaisingEvents = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.FileName = args;
            int randomValue = random.Next();
            // The replicate index goes in as -x and a fresh random number as -r, so replicates of
            // the same scenario get different values.
            process.StartInfo.Arguments = string.Format("-x {2} -r {1} \"{0}\"", (object)scenarioFullName, (object)randomValue.ToString(), (object)replicate);
            // Handlers are attached before Start, so a process that exits quickly still raises
            // Exited and its slot is released.
            process.OutputDataReceived += new DataReceivedEventHandler(proc_OutputDataReceived);
            process.ErrorDataReceived += new DataReceivedEventHandler(proc_ErrorDataReceived);
            process.Exited += new EventHandler(proc_Exited);
            bool started = process.Start();
            if (started == false)
            {
                Console.WriteLine("Couldn't start server.\n");
                return;
            }
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
        }

        void proc_Exited(object sender, EventArgs e)
        {
            lock(this)
            {
                counter += 1;
                runningCounter -= 1;
            }
            Console.WriteLine("Simulation Complete");
        }

        void proc_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            lock(this)
            {
            Process proc;
            proc = (Process)sender;
            string args = proc.StartInfo.Arguments;

            // Recovers the scenario name from the quoted path. For example, with
            // "...\Scenarios\A.xml", start points at "Scenarios\", adding 10 skips those 9 letters
            // and the separator, and the text up to ".xml" gives "A".
            int start = args.LastIndexOf("Scenarios" + Path.DirectorySeparatorChar);
            int end = args.IndexOf(".xml", start);
            string sc = args.Substring(start + 10, end - (start + 10));

            if (message != "")
                message += "\n";
            message += string.Format("{0}: {1}", sc, e.Data);
            }
        }

        void proc_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            lock(this)
            {
                if (message != "")
                    message += "\n";
                message += e.Data;
            }
        }

        /// <summary>
        /// Returns an empty list on any load or parse error, such as a missing workspace element or
        /// a non-numeric replicates value, so Main reports "contains no scenarios".
        /// </summary>
        private List<KeyValuePair<string, int>> ReadBatchXML(string batchFileFullName)
        {
            List<KeyValuePair<string, int>> scenarios = new List<KeyValuePair<string, int>>();
            XmlDocument doc = new XmlDocument();
            XmlTextReader reader = new XmlTextReader(new FileStream(batchFileFullName, FileMode.Open, FileAccess.Read));
            // A null resolver keeps the reader from fetching external entities or DTDs referenced
            // by the file.
            reader.XmlResolver = null;
            try
            {
                doc.Load(reader);
                XmlElement root = doc.DocumentElement;
                XmlNode wksp = root.SelectSingleNode("workspace");
                
                string defaultPath = wksp.InnerText;

                // Finds scenario elements at any depth under the root, whereas workspace must be a
                // direct child.
                XmlNodeList nodeList = root.GetElementsByTagName("scenario");
                foreach (XmlNode node in nodeList)
                {
                    if ((node as XmlElement) != null)
                    {
                        XmlElement scenarioElement = node as System.Xml.XmlElement;
                        string name = scenarioElement.InnerText;
                        string path = scenarioElement.GetAttribute("path");

                        // A scenario with no path attribute, or an empty one, uses the workspace
                        // text as its base directory.
                        if (path == null || path == "")
                            path = defaultPath;

                        int repCount = 1;
                        if (scenarioElement.HasAttribute("replicates"))
                        {
                            repCount = int.Parse(scenarioElement.GetAttribute("replicates"));
                        }

                        // Each replicate becomes its own entry. For example, name "A", path "C:\w"
                        // and replicates="2" give "C:\w\Scenarios\A.xml" twice, with indexes 1 and
                        // 2.
                        for (int repIndex = 1; repIndex <= repCount; repIndex++)
                        {
                            string wholeName = string.Format("{0}{1}Scenarios{1}{2}.xml", path, Path.DirectorySeparatorChar, name);
                            KeyValuePair<string, int> kvp = new KeyValuePair<string, int>(wholeName, repIndex);
                            scenarios.Add(kvp);
                        }
                    }
                }
                return scenarios;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return new List<KeyValuePair<string, int>>();
            }
            finally
            {
                // Closes the reader and its file stream on both the success path and the error
                // path.
                reader.Close();
            }
        }
    }
}
