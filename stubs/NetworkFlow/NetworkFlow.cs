// Stand-in for the outside network flow solver "Network Flow.exe", which is not part of this
// source. It solves nothing. It takes the command line that 009's CatFileCtrl (the Connectivity
// tab of CATToolkit) builds,
//   <function> [-s] [-n noData] [-d maxDistance] -t threads -f supplyFraction [-i inputFile] graph output
// with <function> one of -mft -mfvt -mfnt -mc -mcft2 -mcf2, reads the node labels of the graph
// (the @nodes section of an LGF file, or the first two columns of an edge list) and writes the
// output file with one "label flow" line per node, every flow 0. Progress lines go to stdout,
// which CatFileCtrl copies into its log; errors go to stderr, with exit code 1.
using System;
using System.Collections.Generic;
using System.IO;

namespace NetworkFlow
{
    static class NetworkFlow
    {
        private static readonly string[] Functions = { "-mft", "-mfvt", "-mfnt", "-mc", "-mcft2", "-mcf2" };
        // Options that are followed by a value.
        private static readonly string[] ValueOptions = { "-n", "-d", "-t", "-f", "-i" };

        static int Main(string[] args)
        {
            List<string> files = new List<string>();
            string function = null;
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (Array.IndexOf(Functions, arg) >= 0)
                {
                    function = arg;
                }
                else if (Array.IndexOf(ValueOptions, arg) >= 0)
                {
                    if (++i >= args.Length)
                        return Fail("option " + arg + " needs a value");
                    if (arg == "-i" && !File.Exists(args[i]))
                        return Fail("input file not found: " + args[i]);
                }
                else if (arg == "-s")
                {
                }
                else if (arg.StartsWith("-"))
                {
                    return Fail("unknown option " + arg);
                }
                else
                {
                    files.Add(arg);
                }
            }
            if (function == null)
                return Fail("no function given (" + string.Join(" ", Functions) + ")");
            if (files.Count != 2)
                return Fail("usage: \"Network Flow\" <function> [options] graph output");
            if (!File.Exists(files[0]))
                return Fail("graph file not found: " + files[0]);

            try
            {
                List<string> nodes = ReadNodeLabels(files[0]);
                Console.WriteLine("Read graph {0}: {1} nodes", files[0], nodes.Count);
                using (StreamWriter writer = new StreamWriter(files[1]))
                {
                    writer.WriteLine("node flow");
                    foreach (string node in nodes)
                        writer.WriteLine("{0} 0", node);
                }
                Console.WriteLine("{0} done", function);
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
            return 0;
        }

        private static int Fail(string message)
        {
            Console.Error.WriteLine("Network Flow: " + message);
            return 1;
        }

        // Node labels in the order they first appear.
        private static List<string> ReadNodeLabels(string graphFile)
        {
            List<string> nodes = new List<string>();
            HashSet<string> seen = new HashSet<string>();
            string[] lines = File.ReadAllLines(graphFile);
            bool lgf = lines.Length > 0 && lines[0].Trim() == "@nodes";
            bool inNodes = false;
            bool header = false;
            foreach (string line in lines)
            {
                string[] fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                    continue;
                if (lgf)
                {
                    if (fields[0].StartsWith("@"))
                    {
                        inNodes = fields[0] == "@nodes";
                        header = inNodes;
                        continue;
                    }
                    // The first line after @nodes names the node maps.
                    if (!inNodes || header)
                    {
                        header = false;
                        continue;
                    }
                    if (seen.Add(fields[0]))
                        nodes.Add(fields[0]);
                }
                else
                {
                    for (int i = 0; i < 2 && i < fields.Length; i++)
                    {
                        if (seen.Add(fields[i]))
                            nodes.Add(fields[i]);
                    }
                }
            }
            return nodes;
        }
    }
}
