// Stand-in for the outside simulation engine HexSimEngine.exe, which is not part of this source.
// It runs no simulation. It takes the command lines that 001 BatchRunner and 011 HexSimMonitor
// give it, reads the time step count and the populations from the scenario file, and reports
// one progress record per population and time step, holding each population at its initial size:
// - without -c/-m (BatchRunner), as lines on stdout;
// - with -c/-m (HexSimMonitor), as "1:rep,population,index,step,groupMembers,floaters" lines on
//   the monitor port, while the command port answers "pause" and "resume".
// The seed (-r), the schema (-s) and -t/-d are accepted and not used. Errors go to stderr. It
// writes no results.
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
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(scenarioFile);
                XmlElement root = doc.DocumentElement;
                timeSteps = int.Parse(root.SelectSingleNode("simulationParameters/timesteps").InnerText);
                foreach (XmlNode pop in root.SelectNodes("population"))
                {
                    populations.Add(new KeyValuePair<string, int>(pop["name"].InnerText, int.Parse(pop["initialSize"].InnerText)));
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Error reading scenario {0}: {1}", scenarioFile, ex.Message);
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
                for (int index = 0; index < populations.Count; index++)
                {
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
