/*
 * Exercises BatchRunner.exe end to end by launching it through TestUtil.Run and checking its
 * console text, and tests one piece of its internals by building the runner by reflection and
 * calling its private output and error handlers directly. Each test works in a fresh directory
 * from TestUtil.NewDir and writes a batch file whose workspace element points at a folder holding
 * Scenarios/<name>.xml. The full-run test then reads each replicate's results log back through
 * LogFile and CensusFromLogFile, so it also checks that the runner's engine runs produce logs the
 * domain classes can read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using HexSimDomain;
using Xunit;

namespace Tests
{
    public class BatchRunnerTests
    {
        [Fact]
        public void BadArgumentsPrintUsage()
        {
            // A first argument that is not a number gets the usage line in reply, not a run.
            string output = TestUtil.Run("BatchRunner.exe", "notanumber", out _);
            Assert.Contains("Usage: BatchRunner [maxProcesses] [batchfile]", output);
        }

        [Fact]
        public void MissingBatchFileIsReported()
        {
            string missing = Path.Combine(TestUtil.NewDir("br"), "none.xml");
            // The path is quoted so a space in the temporary directory still passes as one
            // argument; the expected message echoes the path exactly as given.
            string output = TestUtil.Run("BatchRunner.exe", "2 \"" + missing + "\"", out _);
            Assert.Contains("Batch file " + missing + " does not exist.", output);
        }

        [Fact]
        public void BatchFileWithoutScenariosOrWorkspaceRunsNothing()
        {
            string dir = TestUtil.NewDir("br");
            string empty = Path.Combine(dir, "empty.xml");
            File.WriteAllText(empty, "<batchFile><workspace>" + dir + "</workspace></batchFile>");
            // The only argument is taken as the batch file, since the reply concerns the file's
            // contents rather than usage.
            Assert.Contains("Batch file contains no scenarios.", TestUtil.Run("BatchRunner.exe", "\"" + empty + "\"", out _));

            // Without its workspace element the file is read as holding no scenarios at all.
            string noWorkspace = Path.Combine(dir, "noworkspace.xml");
            File.WriteAllText(noWorkspace, "<batchFile><scenario>fish</scenario></batchFile>");
            Assert.Contains("Batch file contains no scenarios.", TestUtil.Run("BatchRunner.exe", "\"" + noWorkspace + "\"", out _));
        }

        // The engine's lines are labelled with the scenario's name even when a folder above the
        // workspace has "Scenarios" in its name.
        [Fact]
        public void OutputIsLabelledWithTheScenarioName()
        {
            // The outer folder "MyScenarios" and the batch file's name both contain "Scenarios",
            // so the expected label "fish" only appears if the runner takes it from the scenario
            // file's own name.
            string ws = Path.Combine(TestUtil.NewDir("br"), "MyScenarios", "ws");
            Directory.CreateDirectory(Path.Combine(ws, "Scenarios"));
            File.WriteAllText(Path.Combine(ws, "Scenarios", "fish.xml"), "<scenario><population><name>fish</name><initialSize>5</initialSize></population>"
                + "<simulationParameters><timesteps>1</timesteps></simulationParameters></scenario>");
            string batch = Path.Combine(ws, "batchFile_Scenarios.xml");
            File.WriteAllText(batch, "<batchFile><workspace>" + ws + "</workspace><scenario>fish</scenario></batchFile>");

            string output = TestUtil.Run("BatchRunner.exe", "1 \"" + batch + "\"", out _);

            // Putting a newline in front of both the output and the expected text makes "fish:"
            // match only at the start of a line.
            Assert.Contains("\nfish: Replicate 1, time step 1 of 1, population fish: 5", "\n" + output);
        }

        // An engine's error line (or the end of its error stream) does not wipe the output lines
        // of other engines that are waiting to be printed.
        [Fact]
        public void ErrorLineKeepsPendingOutput()
        {
            // The type is found by its assembly-qualified name, so the test needs no compile-time
            // reference to it; the constructor takes a uint.
            object runner = Activator.CreateInstance(Type.GetType("BatchRunner.BatchRunner, BatchRunner"), (uint)2);
            Process fish = new Process();
            // Only the arguments are set, and the expected "fish: " prefix is derived from the
            // scenario path's file name in them.
            fish.StartInfo.Arguments = "-x 1 -r 7 \"/ws/Scenarios/fish.xml\"";
            // DataReceivedEventArgs has no public constructor, so its non-public one taking the
            // line's text is invoked by reflection.
            Func<string, DataReceivedEventArgs> line = data => (DataReceivedEventArgs)Activator.CreateInstance(typeof(DataReceivedEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { data }, null);

            TestUtil.Call(runner, "proc_OutputDataReceived", fish, line("Replicate 1, time step 1 of 3, population fish: 5"));
            TestUtil.Call(runner, "proc_ErrorDataReceived", fish, line("Error reading scenario"));
            // A null line is how Process reports that a stream has closed, so this call mimics the
            // end of the error stream.
            TestUtil.Call(runner, "proc_ErrorDataReceived", fish, line(null));

            // The private message field holds text that has not yet been printed.
            string pending = TestUtil.Field<string>(runner, "message");
            Assert.Contains("fish: Replicate 1, time step 1 of 3, population fish: 5", pending);
            Assert.Contains("Error reading scenario", pending);
        }

        // A batch of one scenario with 2 replicates runs the engine (the stand-in in bin/) once per
        // replicate, prints its output under the scenario's name and reports each completion. Each
        // replicate leaves its results log in its own run folder under the scenario's results
        // folder, with both populations, every step and a census of each population.
        [Fact]
        public void BatchRunsEachReplicateThroughTheEngine()
        {
            string ws = Path.Combine(TestUtil.NewDir("br"), "ws");
            Directory.CreateDirectory(Path.Combine(ws, "Scenarios"));
            File.WriteAllText(Path.Combine(ws, "Scenarios", "fish.xml"), "<scenario><population><name>fish</name><initialSize>50</initialSize><traits><accumulatedTrait name=\"Age\" accumulator=\"Years\">"
                + "<value name=\"Young\" threshold=\"0\" /><value name=\"Old\" threshold=\"2\" /></accumulatedTrait></traits></population>"
                + "<population><name>heron</name><initialSize>4</initialSize><traits><probabilisticTrait name=\"Sex\">"
                + "<value name=\"Female\" init=\"50\" birth=\"50\" /><value name=\"Male\" init=\"50\" birth=\"50\" /></probabilisticTrait></traits></population>"
                + "<simulationParameters><timesteps>3</timesteps></simulationParameters></scenario>");
            string batch = Path.Combine(ws, "batchFile_Scenarios.xml");
            // replicates="2" asks for two runs of the one scenario, and each run reports its own
            // completion.
            File.WriteAllText(batch, "<batchFile><workspace>" + ws + "</workspace><scenario replicates=\"2\">fish</scenario></batchFile>");

            string output = TestUtil.Run("BatchRunner.exe", "2 \"" + batch + "\"", out _);

            Assert.Equal(2, Regex.Matches(output, "Simulation Complete").Count);
            Assert.Contains("fish: Replicate 1, time step 3 of 3, population fish: 50", output);
            Assert.Contains("fish: Replicate 2, time step 3 of 3, population fish: 50", output);

            for (int rep = 1; rep <= 2; rep++)
            {
                // Each replicate writes to its own folder, named after the scenario and the
                // replicate number, under Results/<scenario>.
                string logPath = Path.Combine(ws, "Results", "fish", "fish-" + rep, "fish.log");
                LogFile log = new LogFile(logPath);
                Assert.Equal(new[] { "fish", "heron" }, log.Header.PopulationNames.Values);
                Assert.Equal(new[] { "Young", "Old" }, log.Header.Traits[0]["Age"]);
                Assert.Equal(new[] { "Female", "Male" }, log.Header.Traits[1]["Sex"]);
                List<uint> steps = new List<uint>();
                // Records are read while each is a PvizSimClock; the first record of another type,
                // or a null, ends the loop, so only a run of clock records counts.
                for (PvizData r = log.GetNextRecord(new LogFileFilter()); r is PvizSimClock clock; r = log.GetNextRecord(new LogFileFilter()))
                    steps.Add(clock.TimeStep);
                log.Close();
                Assert.Equal(new uint[] { 1, 2, 3 }, steps);

                // Builds the census CSV from the log; it is read back from the same replicate
                // folder.
                CensusFromLogFile.Create(logPath, false);
                string[] census = File.ReadAllLines(Path.Combine(ws, "Results", "fish", "fish-" + rep, "fish.1.Census.csv"));
                Assert.Equal(4, census.Length);
                // TestUtil.Cells splits the last census line into its cells for comparison.
                Assert.Equal(new[] { "1", "3", "4", "4", "0", "1" }, TestUtil.Cells(census[3]));
            }
        }
    }
}
