// Part of the stand-ins for the outside connectivity solvers "Network Flow.exe" and
// "pythonflow/pythonflow.exe" (stubs/PythonFlow compiles this file too). It reads the graph that
// the CAT toolkit's Graphs tab (007's LgfFile) writes, in either of its two forms:
//   LGF:       "@nodes", a header naming the node maps ("label [supply]"), one line per node; then
//              "@arcs", a header naming the arc maps ("label capacity [cost]"), one
//              "source target <maps>" line per arc; then "@attributes".
//   edge list: one "source target capacity [cost]" line per arc, no header.
// An arc's value is its capacity column (1 when there is none), its cost the cost column (1 when
// there is none). Node labels keep the order in which they first appear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace NetworkFlow
{
    class GraphFile
    {
        public class Arc
        {
            public int Source;
            public int Target;
            public double Capacity;
            public double Cost;
        }

        public readonly List<string> Nodes = new List<string>();
        public readonly Dictionary<string, int> Index = new Dictionary<string, int>();
        // Node supplies, when the @nodes section has a supply map; else null.
        public double[] Supply;
        public readonly List<Arc> Arcs = new List<Arc>();

        public static double Number(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public int Node(string label)
        {
            int i;
            if (!Index.TryGetValue(label, out i))
            {
                i = Nodes.Count;
                Index.Add(label, i);
                Nodes.Add(label);
            }
            return i;
        }

        public static GraphFile Read(string fileName)
        {
            GraphFile graph = new GraphFile();
            string[] lines = File.ReadAllLines(fileName);
            List<double> supplies = new List<double>();
            string section = "";
            List<string> maps = null;
            // The edge list has no maps: capacity then cost follow source and target.
            if (lines.Length == 0 || lines[0].Trim() != "@nodes")
                maps = new List<string> { "capacity", "cost" };
            foreach (string line in lines)
            {
                string[] fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                    continue;
                if (fields[0].StartsWith("@"))
                {
                    section = fields[0];
                    maps = null;
                    continue;
                }
                if (section == "@attributes")
                    continue;
                if (maps == null)
                {
                    // The first line of a section names its maps.
                    maps = new List<string>(fields);
                    continue;
                }
                if (section == "@nodes")
                {
                    int supply = maps.IndexOf("supply");
                    graph.Node(fields[Math.Max(0, maps.IndexOf("label"))]);
                    supplies.Add(supply >= 0 && supply < fields.Length ? Number(fields[supply]) : double.NaN);
                }
                else if (fields.Length >= 2)
                {
                    // Arc lines carry source and target before the maps.
                    int capacity = maps.IndexOf("capacity") + 2, cost = maps.IndexOf("cost") + 2;
                    graph.Arcs.Add(new Arc
                    {
                        Source = graph.Node(fields[0]),
                        Target = graph.Node(fields[1]),
                        Capacity = capacity >= 2 && capacity < fields.Length ? Number(fields[capacity]) : 1,
                        Cost = cost >= 2 && cost < fields.Length ? Number(fields[cost]) : 1
                    });
                }
            }
            if (supplies.Exists(s => !double.IsNaN(s)))
            {
                graph.Supply = new double[graph.Nodes.Count];
                for (int i = 0; i < supplies.Count; i++)
                    graph.Supply[i] = double.IsNaN(supplies[i]) ? 0 : supplies[i];
            }
            return graph;
        }

        // A node file: each line whose first field names a node of the graph gives that node and
        // the numbers that follow it ("id value", the HexMaps tab's "Hex_ID, Score" table, or 003's
        // "id x y"). Other lines, such as a header, are skipped.
        public Dictionary<int, double[]> ReadNodeFile(string fileName)
        {
            Dictionary<int, double[]> values = new Dictionary<int, double[]>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] fields = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                int node;
                if (fields.Length > 0 && Index.TryGetValue(fields[0], out node))
                {
                    double[] numbers = new double[fields.Length - 1];
                    for (int i = 1; i < fields.Length; i++)
                        numbers[i - 1] = double.TryParse(fields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]) ? numbers[i - 1] : double.NaN;
                    values[node] = numbers;
                }
            }
            return values;
        }

        // One "node <name>" header line, then one "label value" line per node given.
        public void WriteValues(string fileName, string name, IEnumerable<int> nodes, double[] values)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                writer.WriteLine("node " + name);
                foreach (int node in nodes)
                    writer.WriteLine("{0} {1}", Nodes[node], values[node].ToString("0.######", CultureInfo.InvariantCulture));
            }
        }
    }
}
