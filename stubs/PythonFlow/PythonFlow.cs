// Stand-in for the outside program "pythonflow/pythonflow.exe", which is not part of this source.
// It takes the command line that 009's CatFileCtrl (the Connectivity tab of CATToolkit) builds,
//   <function> [-x sources] [-y targets] [-a probability] graph output
// reads the graph that the Graphs tab writes (see ../NetworkFlow/GraphFile.cs; arcs are directed,
// an arc's value is its capacity column) and writes the output file: a "node value" line, then
// one "label value" line per node. -x and -y are node files (first field of each line a node id);
// left out, every node is a source or a target. Values are raw sums over the ordered pairs
// (s, t) of distinct nodes, s a source and t a target:
//   -b  Betweenness Centrality: shortest paths by the arc values as lengths (Brandes); a node's
//       value is the sum over all pairs of the share of shortest s-t paths that pass through it.
//   -d  Betweenness Centrality Subset: the same over the pairs from -x to -y.
//   -c  Current-Flow Betweenness Centrality: the graph taken as an electrical network, each pair
//       of joined nodes a conductance (the mean of the values of the arcs between them); a unit
//       current enters at s and leaves at t, and a node's value is the current through it
//       (half the sum of the currents on its links), summed over all pairs with s, t apart.
//   -e  Current-Flow Betweenness Centrality Subset: the same over the pairs from -x to -y.
//   -f  PageRank: a walker follows an out-arc, chosen in proportion to the arc values, with the
//       -a probability (damping), else moves to a random node (as from a node without out-arcs);
//       a node's value is its share of the walker's time (power iteration).
// -a is accepted with -b and -c too, where it is unused. Progress lines go to stdout, which
// CatFileCtrl copies into its log; errors go to stderr, with exit code 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetworkFlow;

namespace PythonFlow
{
    static class PythonFlow
    {
        private static readonly string[] Functions = { "-b", "-d", "-c", "-e", "-f" };

        static int Main(string[] args)
        {
            List<string> files = new List<string>();
            Dictionary<string, string> options = new Dictionary<string, string>();
            string function = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (Array.IndexOf(Functions, args[i]) >= 0)
                    function = args[i];
                else if (args[i] == "-x" || args[i] == "-y" || args[i] == "-a")
                {
                    if (i + 1 >= args.Length)
                        return Fail("option " + args[i] + " needs a value");
                    options[args[i]] = args[++i];
                }
                else if (args[i].StartsWith("-"))
                    return Fail("unknown option " + args[i]);
                else
                    files.Add(args[i]);
            }
            if (function == null)
                return Fail("no function given (" + string.Join(" ", Functions) + ")");
            if (files.Count != 2)
                return Fail("usage: pythonflow <function> [options] graph output");
            foreach (string file in new[] { files[0], options.ContainsKey("-x") ? options["-x"] : null, options.ContainsKey("-y") ? options["-y"] : null })
            {
                if (file != null && !File.Exists(file))
                    return Fail("file not found: " + file);
            }

            try
            {
                GraphFile graph = GraphFile.Read(files[0]);
                int n = graph.Nodes.Count;
                Console.WriteLine("Read graph {0}: {1} nodes, {2} arcs", files[0], n, graph.Arcs.Count);
                bool subset = function == "-d" || function == "-e";
                bool[] sources = Members(graph, subset && options.ContainsKey("-x") ? options["-x"] : null);
                bool[] targets = Members(graph, subset && options.ContainsKey("-y") ? options["-y"] : null);
                double[] values;
                if (function == "-b" || function == "-d")
                    values = Betweenness(graph, sources, targets);
                else if (function == "-c" || function == "-e")
                    values = CurrentFlowBetweenness(graph, sources, targets);
                else
                    values = PageRank(graph, options.ContainsKey("-a") ? GraphFile.Number(options["-a"]) : 0.85);
                graph.WriteValues(files[1], "value", Enumerable.Range(0, n), values);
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
            Console.Error.WriteLine("pythonflow: " + message);
            return 1;
        }

        // The nodes a node file names, or every node when there is no file.
        private static bool[] Members(GraphFile graph, string file)
        {
            bool[] members = new bool[graph.Nodes.Count];
            Dictionary<int, double[]> listed = file == null ? null : graph.ReadNodeFile(file);
            for (int v = 0; v < members.Length; v++)
                members[v] = listed == null || listed.ContainsKey(v);
            return members;
        }

        // Brandes' algorithm with Dijkstra's shortest paths, counting only targets in the
        // dependency sums.
        private static double[] Betweenness(GraphFile graph, bool[] sources, bool[] targets)
        {
            int n = graph.Nodes.Count;
            List<GraphFile.Arc>[] outArcs = new List<GraphFile.Arc>[n];
            for (int v = 0; v < n; v++)
                outArcs[v] = new List<GraphFile.Arc>();
            foreach (GraphFile.Arc arc in graph.Arcs)
                outArcs[arc.Source].Add(arc);
            double[] values = new double[n];
            for (int s = 0; s < n; s++)
            {
                if (!sources[s])
                    continue;
                double[] distance = Enumerable.Repeat(double.PositiveInfinity, n).ToArray();
                double[] paths = new double[n];
                List<int>[] before = new List<int>[n];
                Stack<int> settled = new Stack<int>();
                SortedSet<Tuple<double, int>> queue = new SortedSet<Tuple<double, int>>();
                distance[s] = 0;
                paths[s] = 1;
                queue.Add(Tuple.Create(0.0, s));
                while (queue.Count > 0)
                {
                    Tuple<double, int> first = queue.Min;
                    queue.Remove(first);
                    int u = first.Item2;
                    settled.Push(u);
                    foreach (GraphFile.Arc arc in outArcs[u])
                    {
                        int w = arc.Target;
                        double d = distance[u] + arc.Capacity;
                        if (d < distance[w] && !AlmostEqual(d, distance[w]))
                        {
                            queue.Remove(Tuple.Create(distance[w], w));
                            distance[w] = d;
                            paths[w] = 0;
                            before[w] = new List<int>();
                            queue.Add(Tuple.Create(d, w));
                        }
                        if (AlmostEqual(d, distance[w]) && w != s)
                        {
                            paths[w] += paths[u];
                            before[w].Add(u);
                        }
                    }
                }
                double[] dependency = new double[n];
                while (settled.Count > 0)
                {
                    int w = settled.Pop();
                    if (w == s)
                        continue;
                    double carried = (targets[w] ? 1 : 0) + dependency[w];
                    foreach (int v in before[w])
                        dependency[v] += paths[v] / paths[w] * carried;
                    values[w] += dependency[w];
                }
            }
            return values;
        }

        // a is finite, b may be infinite.
        private static bool AlmostEqual(double a, double b)
        {
            return Math.Abs(a - b) <= 1e-9 * Math.Max(1, Math.Abs(a));
        }

        // Potentials from the inverse of each connected part's Laplacian, one node of each part
        // grounded.
        private static double[] CurrentFlowBetweenness(GraphFile graph, bool[] sources, bool[] targets)
        {
            int n = graph.Nodes.Count;
            double[,] sum = new double[n, n];
            int[,] count = new int[n, n];
            foreach (GraphFile.Arc arc in graph.Arcs)
            {
                if (arc.Source == arc.Target)
                    continue;
                foreach (int[] p in new[] { new[] { arc.Source, arc.Target }, new[] { arc.Target, arc.Source } })
                {
                    sum[p[0], p[1]] += arc.Capacity;
                    count[p[0], p[1]]++;
                }
            }
            double[,] conductance = new double[n, n];
            for (int u = 0; u < n; u++)
                for (int v = 0; v < n; v++)
                    conductance[u, v] = count[u, v] > 0 ? sum[u, v] / count[u, v] : 0;

            // Connected parts, and the inverse reduced Laplacian of each (the grounded node's
            // potential is 0).
            int[] part = Enumerable.Repeat(-1, n).ToArray();
            double[,] inverse = new double[n, n];
            for (int root = 0; root < n; root++)
            {
                if (part[root] >= 0)
                    continue;
                List<int> members = new List<int> { root };
                part[root] = root;
                for (int i = 0; i < members.Count; i++)
                {
                    for (int v = 0; v < n; v++)
                    {
                        if (part[v] < 0 && conductance[members[i], v] > 0)
                        {
                            part[v] = root;
                            members.Add(v);
                        }
                    }
                }
                members.RemoveAt(0);
                int m = members.Count;
                double[,] a = new double[m, 2 * m];
                for (int i = 0; i < m; i++)
                {
                    a[i, m + i] = 1;
                    for (int v = 0; v < n; v++)
                        a[i, i] += conductance[members[i], v];
                    for (int j = 0; j < m; j++)
                        if (i != j)
                            a[i, j] = -conductance[members[i], members[j]];
                }
                Invert(a, m);
                for (int i = 0; i < m; i++)
                    for (int j = 0; j < m; j++)
                        inverse[members[i], members[j]] = a[i, m + j];
            }

            double[] values = new double[n];
            double[] potential = new double[n];
            for (int s = 0; s < n; s++)
            {
                for (int t = 0; t < n; t++)
                {
                    if (!sources[s] || !targets[t] || s == t || part[s] != part[t])
                        continue;
                    for (int v = 0; v < n; v++)
                        potential[v] = inverse[v, s] - inverse[v, t];
                    for (int v = 0; v < n; v++)
                    {
                        if (v == s || v == t || part[v] != part[s])
                            continue;
                        double current = 0;
                        for (int u = 0; u < n; u++)
                            current += conductance[v, u] * Math.Abs(potential[v] - potential[u]);
                        values[v] += current / 2;
                    }
                }
            }
            return values;
        }

        // Gauss-Jordan elimination with partial pivoting on [A | I], leaving A's inverse on the
        // right.
        private static void Invert(double[,] a, int m)
        {
            for (int c = 0; c < m; c++)
            {
                int pivot = c;
                for (int r = c + 1; r < m; r++)
                    if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c]))
                        pivot = r;
                for (int k = 0; k < 2 * m; k++)
                {
                    double swap = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = swap;
                }
                double d = a[c, c];
                for (int k = 0; k < 2 * m; k++)
                    a[c, k] /= d;
                for (int r = 0; r < m; r++)
                {
                    double f = a[r, c];
                    if (r == c || f == 0)
                        continue;
                    for (int k = 0; k < 2 * m; k++)
                        a[r, k] -= f * a[c, k];
                }
            }
        }

        private static double[] PageRank(GraphFile graph, double damping)
        {
            int n = graph.Nodes.Count;
            double[] outWeight = new double[n];
            foreach (GraphFile.Arc arc in graph.Arcs)
                outWeight[arc.Source] += Math.Max(0, arc.Capacity);
            double[] rank = Enumerable.Repeat(1.0 / n, n).ToArray();
            for (int iteration = 0; iteration < 1000; iteration++)
            {
                double stranded = 0;
                for (int v = 0; v < n; v++)
                    if (outWeight[v] <= 0)
                        stranded += rank[v];
                double[] next = Enumerable.Repeat((1 - damping) / n + damping * stranded / n, n).ToArray();
                foreach (GraphFile.Arc arc in graph.Arcs)
                    if (arc.Capacity > 0)
                        next[arc.Target] += damping * rank[arc.Source] * arc.Capacity / outWeight[arc.Source];
                double change = 0;
                for (int v = 0; v < n; v++)
                    change += Math.Abs(next[v] - rank[v]);
                rank = next;
                if (change < 1e-12)
                    break;
            }
            return rank;
        }
    }
}
