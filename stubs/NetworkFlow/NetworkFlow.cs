// Stand-in for the outside network flow solver "Network Flow.exe", which is not part of this
// source. It takes the command line that 009's CatFileCtrl (the Connectivity tab of CATToolkit)
// builds,
//   <function> [-s] [-n noData] [-d maxDistance] -t threads -f supplyFraction [-i inputFile] graph output
// reads the graph that the Graphs tab writes (see GraphFile.cs; arc values are capacities) and
// writes the output file: a "node flow" line, then one "label value" line per node taking part.
// Maximum flows are QuikGraph's Edmonds-Karp; minimum-cost flows are successive shortest paths
// (queue-based Bellman-Ford on the arc costs, 1 per arc when the graph has no cost map).
// "Pairs" are the ordered pairs (s, t) of distinct nodes taking part, s a source; flow "through"
// a node counts what it sends as a source and what enters it on arcs.
//   -mft   Max Flow: for each pair, the maximum s-t flow; a node's value is the flow through it,
//          summed over all pairs.
//   -mfvt  Max Flow Value: a node's value is the sum of its maximum flows to every target.
//   -mfnt  Max Flow Normalized: the -mft value divided by the sum of all pairs' maximum flows, so
//          the node's share of all flow.
//   -mc    Min Cut: a node's value is its smallest maximum flow to any target, which is the
//          capacity of the minimum cut that separates it from another node.
//   -mcft2 Min Cost Flow: for each pair, the supply fraction of its maximum flow sent from s to t
//          at least cost; a node's value is the flow through it, summed over all pairs.
//   -mcf2  Time-Series Min Cost Flow: the graph's node supplies (the Graphs tab writes them on a
//          graph of two or more hexmaps: positive on the first layer, negative on the last) are
//          moved at least cost: each positive node sends the supply fraction of its supply, each
//          negative node takes up to its demand; a node's value is the flow through it. It
//          fails on a graph without supplies.
// The nodes that take part: all, less those whose data value equals the -n no-data value (data
// is the -i file's second column, else the node's supply); arcs whose capacity equals it are left
// out too. Without -d, a -i file lists the sources of the pairs (one node id a line, as a
// "node value" file or the HexMaps tab's table). With -d (Coordinate Data) the -i file is 003's "id x y" file, and only
// pairs at most maxDistance apart are taken (0: any distance). -s divides every value by the
// largest one. -t is accepted and unused. Progress lines go to stdout, which CatFileCtrl copies
// into its log; errors go to stderr, with exit code 1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using QuikGraph;
using QuikGraph.Algorithms.MaximumFlow;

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
            Dictionary<string, string> options = new Dictionary<string, string>();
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
                    options[arg] = args[i];
                }
                else if (arg == "-s")
                {
                    options[arg] = "";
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
                GraphFile graph = GraphFile.Read(files[0]);
                Console.WriteLine("Read graph {0}: {1} nodes, {2} arcs", files[0], graph.Nodes.Count, graph.Arcs.Count);
                double[] values = Solve(graph, function, options);
                if (values == null)
                    return Fail("-mcf2 needs node supplies, and the graph has none: make it from two or more hexmaps");
                if (options.ContainsKey("-s") && values.Max() > 0)
                {
                    double max = values.Max();
                    for (int v = 0; v < values.Length; v++)
                        values[v] /= max;
                }
                graph.WriteValues(files[1], "flow", Enumerable.Range(0, graph.Nodes.Count).Where(v => !double.IsNaN(values[v])), values);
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

        // Each node's value, NaN for the nodes that take no part.
        private static double[] Solve(GraphFile graph, string function, Dictionary<string, string> options)
        {
            int n = graph.Nodes.Count;
            bool useNoData = options.ContainsKey("-n"), byDistance = options.ContainsKey("-d");
            double noData = useNoData ? GraphFile.Number(options["-n"]) : 0;
            double maxDistance = byDistance ? GraphFile.Number(options["-d"]) : 0;
            double fraction = options.ContainsKey("-f") ? GraphFile.Number(options["-f"]) : 1;
            Dictionary<int, double[]> input = options.ContainsKey("-i") ? graph.ReadNodeFile(options["-i"]) : null;

            bool[] part = new bool[n];
            for (int v = 0; v < n; v++)
            {
                double data = input != null && !byDistance ? (input.ContainsKey(v) && input[v].Length > 0 ? input[v][0] : double.NaN)
                    : graph.Supply != null ? graph.Supply[v] : double.NaN;
                part[v] = !useNoData || data != noData;
            }
            List<GraphFile.Arc> arcs = graph.Arcs.Where(a => part[a.Source] && part[a.Target] && (!useNoData || a.Capacity != noData)).ToList();
            double[] values = new double[n];
            for (int v = 0; v < n; v++)
                values[v] = part[v] ? 0 : double.NaN;

            if (function == "-mcf2")
            {
                if (graph.Supply == null)
                    return null;
                CostFlow supplyFlow = new CostFlow(n + 2, arcs);
                for (int v = 0; v < n; v++)
                {
                    if (part[v] && graph.Supply[v] > 0)
                        supplyFlow.AddArc(n, v, fraction * graph.Supply[v], 0);
                    else if (part[v] && graph.Supply[v] < 0)
                        supplyFlow.AddArc(v, n + 1, -graph.Supply[v], 0);
                }
                supplyFlow.Send(n, n + 1, double.PositiveInfinity, values);
                return values;
            }

            // Sources, and the pairs they make.
            List<int> sources = Enumerable.Range(0, n).Where(v => part[v] && (input == null || byDistance || input.ContainsKey(v))).ToList();
            Func<int, int, bool> paired = (s, t) => s != t && part[t];
            if (byDistance && maxDistance > 0)
            {
                paired = (s, t) => s != t && part[t] && input.ContainsKey(s) && input.ContainsKey(t)
                    && Math.Sqrt(Math.Pow(input[s][0] - input[t][0], 2) + Math.Pow(input[s][1] - input[t][1], 2)) <= maxDistance;
            }

            AdjacencyGraph<int, Edge<int>> flowGraph = new AdjacencyGraph<int, Edge<int>>();
            Dictionary<Edge<int>, double> capacities = new Dictionary<Edge<int>, double>();
            flowGraph.AddVertexRange(Enumerable.Range(0, n));
            foreach (GraphFile.Arc arc in arcs)
            {
                Edge<int> edge = new Edge<int>(arc.Source, arc.Target);
                flowGraph.AddEdge(edge);
                capacities[edge] = arc.Capacity;
            }
            EdgeFactory<int, Edge<int>> edgeFactory = (s, t) => new Edge<int>(s, t);
            ReversedEdgeAugmentorAlgorithm<int, Edge<int>> reversed = new ReversedEdgeAugmentorAlgorithm<int, Edge<int>>(flowGraph, edgeFactory);
            reversed.AddReversedEdges();
            EdmondsKarpMaximumFlowAlgorithm<int, Edge<int>> maxFlow = new EdmondsKarpMaximumFlowAlgorithm<int, Edge<int>>(
                flowGraph, e => capacities.TryGetValue(e, out double c) ? c : 0, edgeFactory, reversed);
            CostFlow costFlow = function == "-mcft2" ? new CostFlow(n, arcs) : null;

            double total = 0;
            int pairs = 0;
            foreach (int s in sources)
            {
                double minCut = double.PositiveInfinity;
                for (int t = 0; t < n; t++)
                {
                    if (!paired(s, t))
                        continue;
                    double flow = maxFlow.Compute(s, t);
                    total += flow;
                    pairs++;
                    if (function == "-mft" || function == "-mfnt")
                    {
                        values[s] += flow;
                        foreach (KeyValuePair<Edge<int>, double> edge in capacities)
                            values[edge.Key.Target] += Math.Max(0, edge.Value - maxFlow.ResidualCapacities[edge.Key]);
                    }
                    else if (function == "-mfvt")
                    {
                        values[s] += flow;
                    }
                    else if (function == "-mc")
                    {
                        minCut = Math.Min(minCut, flow);
                    }
                    else if (function == "-mcft2" && flow > 0)
                    {
                        values[s] += fraction * flow;
                        costFlow.Send(s, t, fraction * flow, values);
                    }
                }
                if (function == "-mc")
                    values[s] = double.IsInfinity(minCut) ? 0 : minCut;
            }
            if (function == "-mfnt" && total > 0)
            {
                for (int v = 0; v < n; v++)
                    values[v] /= total;
            }
            Console.WriteLine("{0} pairs, total maximum flow {1}", pairs, total.ToString(CultureInfo.InvariantCulture));
            return values;
        }

        // Minimum-cost flow by successive shortest paths: arcs 2k and 2k + 1 are an arc and its
        // residual reverse.
        private class CostFlow
        {
            private readonly List<int> _from = new List<int>(), _to = new List<int>();
            private readonly List<double> _capacity = new List<double>(), _cost = new List<double>();
            private readonly List<int>[] _out;

            public CostFlow(int nodes, List<GraphFile.Arc> arcs)
            {
                _out = new List<int>[nodes];
                for (int v = 0; v < nodes; v++)
                    _out[v] = new List<int>();
                foreach (GraphFile.Arc arc in arcs)
                    AddArc(arc.Source, arc.Target, arc.Capacity, arc.Cost);
            }

            public void AddArc(int from, int to, double capacity, double cost)
            {
                _out[from].Add(_to.Count);
                _from.Add(from); _to.Add(to); _capacity.Add(capacity); _cost.Add(cost);
                _out[to].Add(_to.Count);
                _from.Add(to); _to.Add(from); _capacity.Add(0); _cost.Add(-cost);
            }

            // Sends up to amount from s to t along cheapest residual paths and adds to each node
            // below values.Length the flow that enters it on an arc.
            public void Send(int s, int t, double amount, double[] values)
            {
                double[] residual = _capacity.ToArray();
                double left = amount;
                int nodes = _out.Length;
                while (left > 1e-9)
                {
                    double[] distance = Enumerable.Repeat(double.PositiveInfinity, nodes).ToArray();
                    int[] via = new int[nodes];
                    bool[] queued = new bool[nodes];
                    Queue<int> queue = new Queue<int>();
                    distance[s] = 0;
                    queue.Enqueue(s);
                    while (queue.Count > 0)
                    {
                        int u = queue.Dequeue();
                        queued[u] = false;
                        foreach (int a in _out[u])
                        {
                            if (residual[a] > 1e-9 && distance[u] + _cost[a] < distance[_to[a]] - 1e-12)
                            {
                                distance[_to[a]] = distance[u] + _cost[a];
                                via[_to[a]] = a;
                                if (!queued[_to[a]]) { queued[_to[a]] = true; queue.Enqueue(_to[a]); }
                            }
                        }
                    }
                    if (double.IsInfinity(distance[t]))
                        break;
                    double push = left;
                    for (int v = t; v != s; v = _from[via[v]])
                        push = Math.Min(push, residual[via[v]]);
                    for (int v = t; v != s; v = _from[via[v]])
                    {
                        residual[via[v]] -= push;
                        residual[via[v] ^ 1] += push;
                    }
                    left -= push;
                }
                for (int a = 0; a < _to.Count; a += 2)
                {
                    double flow = _capacity[a] - residual[a];
                    if (flow > 0 && _to[a] < values.Length && !double.IsNaN(values[_to[a]]))
                        values[_to[a]] += flow;
                }
            }
        }
    }
}
