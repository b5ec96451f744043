// Stand-in for the outside simulation engine HexSimEngine.exe, which is not part of this source.
// It runs no simulation. It takes the command lines that 001 BatchRunner and 011 HexSimMonitor
// give it, reads the time step count, the populations with their traits and the hexagon grid from
// the scenario file, and reports one progress record per population and time step, holding each
// population at its initial size, all in groups and no floaters:
// - without -c/-m (BatchRunner), as lines on stdout;
// - with -c/-m (HexSimMonitor), as "1:rep,population,index,step,groupMembers,floaters" lines on
//   the monitor port, while the command port answers "pause" and "resume".
// It writes the same figures as the results log of its replicate, where the program's readers
// look for it: <workspace>/Results/<scenario>/<scenario>-<replicate>/<scenario>.log, the workspace
// being the folder above the scenario's folder. The log holds one replicate, numbered 1 (Generate
// Combined LogFile numbers the runs when it joins them): a header with the scenario, each
// population with its traits and the "# POP,replicates,steps,hexagons,rows,columns,narrow" line,
// then for each step an STP line and, for each population, a census (EVR ... Census and
// "CEN,rep,step,population,size,floaters", without trait combination counts, since it gives
// individuals no traits). No other record kinds.
// The seed (-r) is not used: every run of a scenario writes the same figures. The schema (-s) and
// -t/-d are accepted and not used. Errors go to stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace HexSimEngine
{
    static class HexSimEngine
    {
        // Time between steps, so that a run can be watched and paused.
        private const int STEP_MILLISECONDS = 100;
        private static volatile bool _paused;

        static int Main(string[] args)
        {
            // -x replicate, -r seed, -c command port, -m monitor port, -s schema; -t and -d take
            // no value. The remaining argument is the scenario file.
            int replicate = 1;
            int commandPort = 0;
            int monitorPort = 0;
            string scenarioFile = null;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "-x": replicate = int.Parse(args[++i]); break;
                        case "-r": i++; break;
                        case "-c": commandPort = int.Parse(args[++i]); break;
                        case "-m": monitorPort = int.Parse(args[++i]); break;
                        case "-s": i++; break;
                        case "-t": case "-d": break;
                        default: scenarioFile = args[i]; break;
                    }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine("Usage: HexSimEngine [-t] [-d] [-r seed] [-x replicate] [-c commandPort -m monitorPort] [-s schema] scenario.xml");
                return 1;
            }

            int timeSteps;
            List<KeyValuePair<string, int>> populations = new List<KeyValuePair<string, int>>();
            StringBuilder header = new StringBuilder();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(scenarioFile);
                XmlElement root = doc.DocumentElement;
                timeSteps = int.Parse(root.SelectSingleNode("simulationParameters/timesteps").InnerText);
                header.AppendFormat("# Scenario: {0}\n", Path.GetFullPath(scenarioFile));
                foreach (XmlNode pop in root.SelectNodes("population"))
                {
                    header.AppendFormat("# Population({0}, {1})\n", pop["name"].InnerText, populations.Count);
                    // Each trait (probabilistic, accumulated or genetic) with its value names
                    foreach (XmlElement trait in pop.SelectNodes("traits/*[@name]"))
                    {
                        header.AppendFormat("# Trait({0}) : {1}", pop["name"].InnerText, trait.GetAttribute("name"));
                        foreach (XmlElement value in trait.SelectNodes("value"))
                        {
                            header.AppendFormat(", {0}", value.GetAttribute("name"));
                        }
                        header.Append("\n");
                    }
                    populations.Add(new KeyValuePair<string, int>(pop["name"].InnerText, int.Parse(pop["initialSize"].InnerText)));
                }
                XmlNode grid = root.SelectSingleNode("hexagonGrid");
                if (grid != null)
                {
                    header.AppendFormat("# Hexagon Width: {0}\n", XmlConvert.ToString(XmlConvert.ToSingle(grid["hexagonWidth"].InnerText)));
                }
                header.AppendFormat("# POP,1,{0},{1},{2},{3},{4}\n", timeSteps,
                    grid == null ? "0" : grid["hexCount"].InnerText, grid == null ? "0" : grid["rows"].InnerText,
                    grid == null ? "0" : grid["columns"].InnerText, grid != null && XmlConvert.ToBoolean(grid["narrow"].InnerText) ? 1 : 0);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error reading scenario {0}: {1}", scenarioFile, ex.Message);
                return 1;
            }

            // <workspace>/Results/<scenario>/<scenario>-<replicate>/<scenario>.log
            string name = Path.GetFileNameWithoutExtension(scenarioFile);
            string logFile = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(scenarioFile))),
                "Results", name, string.Format("{0}-{1}", name, replicate), name + ".log");
            StreamWriter log;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(logFile));
                log = new StreamWriter(logFile);
                log.NewLine = "\n";
                log.Write(header.ToString());
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error writing results log {0}: {1}", logFile, ex.Message);
                return 1;
            }

            TextWriter output = Console.Out;
            TcpListener monitorListener = null;
            if (commandPort != 0 || monitorPort != 0)
            {
                // The monitor reads these two messages as a port conflict.
                TcpListener commandListener;
                try
                {
                    commandListener = new TcpListener(IPAddress.Loopback, commandPort);
                    commandListener.Start();
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error creating command socket");
                    return 1;
                }
                try
                {
                    monitorListener = new TcpListener(IPAddress.Loopback, monitorPort);
                    monitorListener.Start();
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("Error creating monitor thread");
                    return 1;
                }
                Thread commands = new Thread(() => AnswerCommands(commandListener));
                commands.IsBackground = true;
                commands.Start();

                TcpClient monitor = monitorListener.AcceptTcpClient();
                output = new StreamWriter(monitor.GetStream(), new UTF8Encoding(false));
                ((StreamWriter)output).AutoFlush = true;
            }

            for (int step = 1; step <= timeSteps; step++)
            {
                while (_paused)
                {
                    Thread.Sleep(STEP_MILLISECONDS);
                }
                Thread.Sleep(STEP_MILLISECONDS);
                log.WriteLine("STP,1,{0}", step);
                for (int index = 0; index < populations.Count; index++)
                {
                    log.WriteLine("EVR,1,{0},{1},Census,Census", step, index);
                    log.WriteLine("CEN,1,{0},{1},{2},{3}", step, index, populations[index].Value, 0);
                    if (monitorListener != null)
                    {
                        output.Write("1:{0},{1},{2},{3},{4},{5}\n", replicate, populations[index].Key, index, step, populations[index].Value, 0);
                    }
                    else
                    {
                        output.WriteLine("Replicate {0}, time step {1} of {2}, population {3}: {4}", replicate, step, timeSteps, populations[index].Key, populations[index].Value);
                    }
                }
            }
            log.Close();
            if (monitorListener != null)
            {
                // Closing the monitor connection ends the monitor's reading of this replicate.
                output.Close();
            }
            return 0;
        }

        // Each connection carries one command, "pause" or "resume", and gets one reply.
        private static void AnswerCommands(TcpListener listener)
        {
            byte[] buffer = new byte[100];
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    string command = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)).Trim();
                    if (command == "pause")
                    {
                        _paused = true;
                    }
                    else if (command == "resume")
                    {
                        _paused = false;
                    }
                    byte[] reply = Encoding.ASCII.GetBytes(command == "pause" || command == "resume" ? "OK" : "Unknown command");
                    stream.Write(reply, 0, reply.Length);
                }
            }
        }
    }
}
