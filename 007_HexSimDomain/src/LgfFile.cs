/*
 * Builds directed graphs from per-hexagon score arrays, with optional cost arrays, on a hex grid
 * and writes them as text. The text is either a sectioned file with @nodes, @arcs and @attributes
 * blocks, or a bare edge list. Nodes are stored by label and arcs by (source, target) pair, and
 * the map keys of every inserted node or arc are merged into column lists that drive the writers.
 * The single-layer ConvertHexmapToLgf links each usable hex to its grid neighbours. The layered
 * overload calls AddArcs recursively to build stacked layer nodes whose IDs are offset by
 * multiples of the hex count, and WriteNodeLabelKey writes a CSV that maps those IDs back to
 * layer, step and hexagon. The graph type picks the arc value formula and the writer: the two
 * LEMON types get the sectioned file with label and supply maps, and the others get an edge list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.ComponentModel;

namespace HexSimDomain
{
    public class LgfFile
    {
        /// <summary>
        /// The chosen member selects the formula in ArcValue, whether arcs get a "label" map and
        /// nodes a "supply" map, and whether Write or WriteGeneric produces the output.
        /// </summary>
        public enum LgfGraphType { [Description("LGF Directed")] LEMONDIRECTED, [Description("LGF Undirected")] LEMONUNDIRECTED, [Description("Edge List - Distance [Betweenness]")] NXLOAD, [Description("Edge List - Conductance [Current Flow]")] NXCURRENTFLOWBETWEENNESS, [Description("Edge List - Directed [PageRank]")] NXPAGERANK };
        static string _fileSuffix = ".lgf";
        public static string FileSuffix { get { return LgfFile._fileSuffix; } }

        private Dictionary<string, Node> _nodes;
        /// <summary>
        /// KeyValuePair is a struct whose default equality compares both fields, so a new pair
        /// built from the same two IDs finds the stored arc.
        /// </summary>
        private Dictionary<KeyValuePair<int, int>, Arc> _arcs;
        private Dictionary<string, string> _attributes;
        /// <summary>
        /// Union of the map keys of all added nodes, in first-seen order; WriteNodes emits one
        /// column per entry, and _arcMapKeys plays the same role for arcs.
        /// </summary>
        private List<string> _nodeMapKeys;
        private List<string> _arcMapKeys;

        public LgfFile()
        {
            _nodes = new Dictionary<string, Node>();
            _arcs = new Dictionary<KeyValuePair<int, int>, Arc>();
            _attributes = new Dictionary<string, string>();
            _nodeMapKeys = new List<string>();
            _arcMapKeys = new List<string>();
        }

        /// <summary>
        /// Keys are merged into the column list before Dictionary.Add, so a duplicate label throws
        /// but its keys stay registered; callers test GetNode for null first to avoid that.
        /// </summary>
        void AddNode(string label, Node node) 
        {
            foreach (string key in node.MapKeys)
            {
                if (!_nodeMapKeys.Contains(key))
                {
                    _nodeMapKeys.Add(key);
                }
            }

            _nodes.Add(label, node);    
        }
        /// <summary>
        /// Returns null for an unknown label; the converters treat null as "create this node now".
        /// </summary>
        Node GetNode(string label)
        {
            if (_nodes.ContainsKey(label)) 
            {
                return _nodes[label];    
            }
            return null;
        }

        /// <summary>
        /// Same ordering as AddNode: keys are merged first, and a repeated (source, target) pair
        /// makes Dictionary.Add throw.
        /// </summary>
        void AddArc(int source, int target, Arc arc)
        {
            foreach (string key in arc.MapKeys)
            {
                if (!_arcMapKeys.Contains(key))
                {
                    _arcMapKeys.Add(key);
                }
            }

            KeyValuePair<int, int> ids = new KeyValuePair<int, int>(source, target);
            _arcs.Add(ids, arc);
        }
        Arc GetArc(int source, int target)
        {
            KeyValuePair<int, int> ids = new KeyValuePair<int, int>(source, target);
            if (_arcs.ContainsKey(ids)) 
            {
                return _arcs[ids];
            }
            return null;
        }

        void AddAttribute(string key, string value)
        {
            _attributes.Add(key, value);
        }
        /// <summary>
        /// Returns an empty string instead of throwing when the key is absent.
        /// </summary>
        string GetAttribute(string key)
        {
            if (_attributes.ContainsKey(key)) 
            {
                return _attributes[key];
            }
            return "";
        }

        public void Read(string fullName)
        { 
        }

        /// <summary>
        /// Writes a header of "label" followed by every merged node key, then one row per node with
        /// its label and its value for each key in header order; every token is followed by a
        /// space.
        /// </summary>
        private void WriteNodes(StreamWriter writer)
        {
            writer.WriteLine("@nodes");
            StringBuilder header = new StringBuilder();
            header.Append("label ");
            foreach (string key in _nodeMapKeys)
            {
                header.Append(key);
                header.Append(" ");
            }
            writer.WriteLine(header.ToString());

            foreach (string nodeLabel in _nodes.Keys)
            {
                writer.Write(nodeLabel);
                writer.Write(" ");

                foreach (string key in _nodeMapKeys)
                {
                    writer.Write(_nodes[nodeLabel].GetMapValue(key));
                    writer.Write(" ");
                }
                writer.WriteLine();
            }        
        }
        /// <summary>
        /// The header starts with blanks where the source and target columns sit, then lists the
        /// arc keys; each row is source ID, target ID and one value per key.
        /// </summary>
        private void WriteArcs(StreamWriter writer)
        {
            writer.WriteLine("@arcs");
            StringBuilder header = new StringBuilder();
            header.Append("     ");
            foreach (string key in _arcMapKeys)
            {
                header.Append(key);
                header.Append(" ");
            }
            writer.WriteLine(header.ToString());

            foreach (KeyValuePair<int, int> key in _arcs.Keys)
            {
                writer.Write(key.Key);
                writer.Write(" ");
                writer.Write(key.Value);
                writer.Write(" ");

                foreach (string mappingKey in _arcMapKeys)
                {
                    writer.Write(_arcs[key].GetMapValue(mappingKey));
                    writer.Write(" ");
                }
                writer.WriteLine();
            }
        }
        /// <summary>
        /// One line per attribute, with key and value separated by a single space.
        /// </summary>
        private void WriteAttributes(StreamWriter writer)
        {
            writer.WriteLine("@attributes");
            foreach (string key in _attributes.Keys)
            {
                writer.WriteLine(string.Format("{0} {1}",key, _attributes[key]));
            }
        }

        /// <summary>
        /// The StreamWriter constructor replaces any existing file, and Close flushes the buffered
        /// text; the sections always come in the order nodes, arcs, attributes.
        /// </summary>
        public void Write(string fullName)
        {
            StreamWriter writer = new StreamWriter(fullName);

            WriteNodes(writer);
            WriteArcs(writer);
            WriteAttributes(writer);

            writer.Close();
        }
        /// <summary>
        /// Writes arc rows only, with no header, so nodes that have no arcs do not appear. For the
        /// non-LEMON types no "label" key is added, so each row reads source, target, capacity and,
        /// when costs were given, cost.
        /// </summary>
        public void WriteGeneric(string fullName)
        {
            StreamWriter writer = new StreamWriter(fullName);

            foreach (KeyValuePair<int, int> key in _arcs.Keys)
            {
                writer.Write(key.Key);
                writer.Write(" ");
                writer.Write(key.Value);
                writer.Write(" ");

                foreach (string mappingKey in _arcMapKeys)
                {
                    writer.Write(_arcs[key].GetMapValue(mappingKey));
                    writer.Write(" ");
                }

                writer.WriteLine();
            }
            
            writer.Close();
        }

        /// <summary>
        /// Worked values for scores 3 and 5: LEMONDIRECTED gives 3; LEMONUNDIRECTED and
        /// NXCURRENTFLOWBETWEENNESS give the mean 4; NXLOAD gives 2/8 = 0.25, the inverse of the
        /// mean; NXPAGERANK gives the neighbour's 5. A zero sum under NXLOAD returns float.MaxValue
        /// instead of dividing by zero, and any other enum value returns the hex's own score.
        /// </summary>
        private static float ArcValue(float hexScore, float neighborScore, LgfGraphType type)
        {
            if (type == LgfGraphType.LEMONDIRECTED)
            {
                return hexScore;
            }
            else if (type == LgfGraphType.LEMONUNDIRECTED)
            {
                return (hexScore + neighborScore) / 2;
            }
            else if (type == LgfGraphType.NXCURRENTFLOWBETWEENNESS)
			{
                return (hexScore + neighborScore) / 2;
            }
            else if (type == LgfGraphType.NXLOAD)
            {
                if (hexScore + neighborScore != 0)
                {
                    return 2.0f / (hexScore + neighborScore);
                }
                else
                {
                    return float.MaxValue;
                }
			}
            else if (type == LgfGraphType.NXPAGERANK)
            {
                return neighborScore;
            }

            return hexScore;            
        }

        /// <summary>
        /// Lines starting with '#' describe the inputs, then a CSV of node, layer, step and hexagon
        /// follows. Each file opened here must exist, because FileMode.Open throws otherwise, and
        /// only its header is read to size the grid. hexCount is used only in the "# layer size"
        /// line.
        /// </summary>
        public static void WriteNodeLabelKey(List<string> hxnFileNames, string keyFileName, uint hexCount)
        {
            StreamWriter writer = new StreamWriter(keyFileName);

            writer.WriteLine("# Number of Layers = {0}", hxnFileNames.Count);
            for (int i = 0; i < hxnFileNames.Count; i++)
            {
                string currentFullName = hxnFileNames[i];
                writer.WriteLine("# File {0} = step {1}", currentFullName, i);
            }
            writer.WriteLine("# layer size = {0}", hexCount);
            writer.WriteLine("node,layer,step,hexagon");
            
            
            for (int i = 0; i < hxnFileNames.Count; i++)
            {
                string currentFullName = hxnFileNames[i];
                HexMap map = new HexMap();
                FileStream stream = new FileStream(currentFullName, FileMode.Open);
                BinaryReader reader = new BinaryReader(stream);
                map.ReadHxnHeader(reader);
                reader.Close();
                stream.Close();
                GridGeometry grid = new GridGeometry(map.Rows, map.Columns, map.Narrow);

                for (int hex = 1; hex <= grid.HexCount; hex++)
                {
                    string lowerLayerNode;
                    string upperLayerNode;
                    // IDs match the offsets AddArcs uses. With 2 files and 100 hexes, hex 5 of
                    // step 0 gets lower 3*100+5 = 305 and upper 205, and step 1 gets 105 and 5.
                    // That equals AddArcs' layer-1 and middle nodes at the top level and the
                    // node+HexCount and bare-hex nodes of its last layer.
                    long lowerLayerID = ((hxnFileNames.Count - i) * 2 - 1) * grid.HexCount + hex;
                    lowerLayerNode = lowerLayerID.ToString();
                    long upperLayerID = ((hxnFileNames.Count - i) * 2 - 2) * grid.HexCount + hex;
                    upperLayerNode = upperLayerID.ToString();

                    writer.WriteLine(string.Format("{0},1,{1},{2}", lowerLayerNode, i, hex));
                    writer.WriteLine(string.Format("{0},2,{1},{2}", upperLayerNode, i, hex));
                }
            }

            writer.Close();
        }

        /// <summary>
        /// Every array is indexed directly by hex number from 1 to HexCount, so each must hold at
        /// least HexCount+1 entries. Costs are used only when the two lists have the same number of
        /// layers; otherwise costList stays null and no arc gets a "cost" value.
        /// </summary>
        public static void ConvertHexmapToLgf(List<float[]> scoresList, List<float[]> costsList, string lgfFullName, 
            LgfGraphType type, GridGeometry grid, 
            bool useNoData, float noData, 
            bool useConversionPrecesion, int conversionPrecision, int expansionOrder)
        {            
            LgfFile file = new LgfFile();
            int arcId = 0;

            for (uint hex = 1; hex <= grid.HexCount; hex++)
			{
                // Only the first layer's score decides whether a hex starts a chain; deeper layers
                // are tested inside AddArcs.
                if (!useNoData || scoresList[0][hex] != noData)
                {
                    // AddArcs calls RemoveAt on the list it is given, so each hex gets a fresh
                    // list holding the same array references, and scoresList still has all its
                    // layers for the next hex.
                    List<float[]> hexList = new List<float[]>(scoresList);
                    List<float[]> costList = null;
                    if (costsList != null && costsList.Count == scoresList.Count)
                    {
                        costList = new List<float[]>(costsList);
                    }
                    // arcId is passed in and returned so arc labels keep rising across all hexes
                    // instead of restarting at zero.
                    arcId = AddArcs(file, (int) hex, hexList, costList, type, grid, useNoData, noData, 
                        useConversionPrecesion, conversionPrecision, arcId, true, expansionOrder);
                }
			}

            if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
            {
                file.Write(lgfFullName);
            }
            else
            {
                file.WriteGeneric(lgfFullName);
            }
        }

        /// <summary>
        /// Order 0 gives no targets, and order 1 or below gives the grid's direct neighbours. Each
        /// higher order adds every neighbour of the previous set that is not yet listed. Order 2 is
        /// therefore the first ring plus the second ring, without duplicates. List.Contains makes
        /// each check linear in the list size.
        /// </summary>
        private static List<uint> GetTargetNodes(int node, GridGeometry grid, int order)
        {
            if (order == 0)
            {
                return new List<uint>();
            }

            if (order < 2)
            {
                return new List<uint>(grid.GetNeighbors((uint)node));
            }

            List<uint> prevNeighbors = GetTargetNodes(node, grid, order - 1);
            List<uint> currentNeighbors = new List<uint>(prevNeighbors);
            foreach (uint currentNeighbor in prevNeighbors)
            {
                uint[] hexNeighbors = grid.GetNeighbors(currentNeighbor);
                foreach (uint hexNeighbor in hexNeighbors)
                {
                    if (!currentNeighbors.Contains(hexNeighbor))
                    {
                        currentNeighbors.Add(hexNeighbor);
                    }
                }
            }
            return currentNeighbors;
        }

        /// <summary>
        /// Returns the next free arc ID. With no layers it does nothing. With one layer it makes
        /// the bottom node, labelled by the bare hex number, and an arc into it from node+HexCount;
        /// both are created only once thanks to the null checks. With two or more layers it builds
        /// this step's three nodes and two vertical arcs, recurses on the remaining layers, then
        /// links to the target hexes.
        /// </summary>
        private static int AddArcs(LgfFile lgf, int node, List<float[]> scores, 
            List<float[]> costs, LgfGraphType type, GridGeometry grid, bool useNoData, 
            float noData, bool useConversionPrecision, int conversionPrecision, 
            int arcId, bool firstLayer, int expansionOrder)
        {

            if (scores.Count < 1)
            {
                return arcId;
            }
            else if (scores.Count == 1)
            {
                float[] Scores = scores[0];
                float nodeScore = Scores[node];
                float[] Costs = null;
                if (costs != null && costs.Count >= 1)
                {
                    Costs = costs[0];
                }

                int HexCount = (int) grid.HexCount;

                // The arc into the bottom node carries the hex's score as capacity. A LEMON-type
                // bottom node gets the negated score as supply, making it a sink: score 0.25 at
                // precision 2 gives ceil(-25) = -25 supply and capacity ceil(25) = 25.
                if (!useNoData || nodeScore != noData)
                {
                    string currentNodeLabel = node.ToString();

                    if (lgf.GetNode(currentNodeLabel) == null)
                    {
                        Node n = new Node(currentNodeLabel);
                        if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                        {
                            if (useConversionPrecision)
                            {
                                n.AddMapValue("supply", XMLutil.MakeString(Math.Ceiling(-nodeScore * Math.Pow(10, conversionPrecision))));
                            }
                            else {
                                n.AddMapValue("supply", XMLutil.MakeString(-nodeScore));
                            }
                        }

                        lgf.AddNode(currentNodeLabel, n);
                    }

                    if (lgf.GetArc(node + HexCount, node) == null)
                    {
                        Arc a = new Arc(node + HexCount, node);
                        if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                        {
                            a.AddMapValue("label", arcId.ToString());
                        }
                        arcId++;

                        float capacity = Scores[node];
                        if (useConversionPrecision)
                        {
                            capacity = Convert.ToSingle(Math.Ceiling(capacity * Math.Pow(10, conversionPrecision)));
                        }
                        a.AddMapValue("capacity", XMLutil.MakeString(capacity));

                        // Costs[node] is reached only when the cost list had at least one layer; a
                        // non-null list with zero layers leaves Costs null.
                        if (costs != null)
                        {
                            float cost = Costs[node];
                            if (useConversionPrecision)
                            {
                                cost = Convert.ToSingle(Math.Ceiling(cost * Math.Pow(10, conversionPrecision)));
                            }
                            a.AddMapValue("cost", XMLutil.MakeString(cost));
                        }

                        lgf.AddArc(node + HexCount, node, a);
                    } 
                }

                return arcId;
            }

            // Target hexes and both layer arrays are captured before RemoveAt below, so later
            // index lookups still see this step's two layers.
            List<uint> targetNodes = GetTargetNodes(node, grid, expansionOrder);

            float[] hexScore = scores[0];
            float[] neighborScore = scores[1];

            float[] hexCost = null;
            float[] neighborCost = null;
            if (costs != null && costs.Count >= 2)
            {
                hexCost = costs[0];
                neighborCost = costs[1];
            }

            float hexScor = hexScore[node];
            float neighborScor = neighborScore[node];

            // With L layers left and H hexes, offsets are (2L-1)H for the layer-1 node, (2L-2)H
            // for the middle node and (2L-3)H for the layer-2 node. For L=2, H=100 and hex 5 that
            // gives 305, 205 and 105. 105 is also the node+HexCount node the one-layer case
            // builds, which chains the steps together.
            int hexLayer1ID = (2 * scores.Count - 1) * (int)grid.HexCount;
            int hexLayer2ID = hexLayer1ID - 2 * (int)grid.HexCount;
            int hexLayerNID = hexLayer1ID - (int)grid.HexCount;

            // This mutates the caller's list; costs are trimmed only when a second cost layer
            // existed, keeping both lists in step.
            scores.RemoveAt(0);
            if (costs != null && costs.Count >= 2)
            {
                costs.RemoveAt(0);
            }

            // && binds tighter than ||, so this reads as "no-data disabled, or both this layer and
            // the next are valid at this hex".
            if (!useNoData || hexScor != noData && neighborScor != noData)
            {
                string hexLayer1NodeLabel = (node + hexLayer1ID).ToString();

                if (lgf.GetNode(hexLayer1NodeLabel) == null)
                {
                    Node n = new Node(hexLayer1NodeLabel);
                    if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                    {
                        // Only the top-level call passes firstLayer=true, so only the outermost
                        // layer-1 node receives the hex's score as positive supply, with Ceiling
                        // applied at the given precision; all deeper nodes get supply 0.
                        if (firstLayer)
                        {
                            if (useConversionPrecision)
                            {
                                n.AddMapValue("supply", XMLutil.MakeString(Math.Ceiling(hexScor * Math.Pow(10, conversionPrecision))));
                            }
                            else
                            {
                                n.AddMapValue("supply", XMLutil.MakeString(hexScor));
                            }
                        }
                        else
                        {
                            n.AddMapValue("supply", "0");
                        }
                    }
                    lgf.AddNode(hexLayer1NodeLabel, n);
                }

                string hexLayer2NodeLabel = (node + hexLayer2ID).ToString();
                if (lgf.GetNode(hexLayer2NodeLabel) == null)
                {
                    Node n = new Node(hexLayer2NodeLabel);
                    if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                    {
                        n.AddMapValue("supply", "0");
                    }
                    lgf.AddNode(hexLayer2NodeLabel, n);
                }

                string hexLayerNNodeLabel = (node + hexLayerNID).ToString(); ;
                if (lgf.GetNode(hexLayerNNodeLabel) == null)
                {
                    Node n = new Node(hexLayerNNodeLabel);
                    if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                    {
                        n.AddMapValue("supply", "0");
                    }
                    lgf.AddNode(hexLayerNNodeLabel, n);
                }

                // Arcs a and b are added without a GetArc check, so their (source, target) pairs
                // must not exist yet or AddArc throws.
                Arc a = new Arc(node + hexLayer1ID, node + hexLayerNID);
                if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                {
                    a.AddMapValue("label", arcId.ToString());
                }
                arcId++;

                float capacity = hexScore[node];
                if (useConversionPrecision)
                {
                    capacity = Convert.ToSingle(Math.Ceiling(capacity * Math.Pow(10, conversionPrecision)));
                }
                a.AddMapValue("capacity", XMLutil.MakeString(capacity));
                if (costs != null)
                {
                    float cost = hexCost[node];
                    if (useConversionPrecision)
                    {
                        cost = Convert.ToSingle(Math.Ceiling(cost * Math.Pow(10, conversionPrecision)));
                    }
                    a.AddMapValue("cost", XMLutil.MakeString(cost));
                }

                lgf.AddArc(node + hexLayer1ID, node + hexLayerNID, a);

                Arc b = new Arc(node + hexLayerNID, node + hexLayer2ID);
                if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                {
                    b.AddMapValue("label", arcId.ToString());
                }
                arcId++;

                // The middle-to-layer-2 arc at the same hex combines this step's score with the
                // next layer's score at that hex, using the graph type's formula.
                float capacityB = ArcValue(hexScore[node], neighborScore[node], type);
                if (useConversionPrecision)
                {
                    capacityB = Convert.ToSingle(Math.Ceiling(capacityB * Math.Pow(10, conversionPrecision)));
                }
                b.AddMapValue("capacity", XMLutil.MakeString(capacityB));
                if (costs != null)
                {
                    float cost = ArcValue(hexCost[node], neighborCost[node], type);
                    if (useConversionPrecision)
                    {
                        cost = Convert.ToSingle(Math.Ceiling(cost * Math.Pow(10, conversionPrecision)));
                    }
                    b.AddMapValue("cost", XMLutil.MakeString(cost));
                }

                lgf.AddArc(node + hexLayerNID, node + hexLayer2ID, b);                
            }


            // add arcs and nodes for recursive call
            arcId = AddArcs(lgf, node, scores, costs, type, grid, useNoData, 
                noData, useConversionPrecision, conversionPrecision, 
                arcId, false, expansionOrder);

            // The recursive call just above got the same list object, so its RemoveAt calls are
            // visible here: the recursions for each target hex below see the trimmed list. Every
            // non-zero target is recursed into, even one that failed the no-data test.
            foreach (uint neighbor in targetNodes)
            {
                // Hex numbers start at 1 in every loop here, so an entry of 0 from the grid is not
                // a hexagon and is skipped.
                if (neighbor == 0)
                {
                    continue;
                }

                // The source hex is tested with this layer's score, and the target hex with the
                // next layer's score at the target.
                if (!useNoData || hexScor != noData && neighborScore[neighbor] != noData)
                {

                    string u = (node + hexLayerNID).ToString();
                    if (lgf.GetNode(u) == null)
                    {
                        Node m = new Node(u);
                        if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                        {
                            m.AddMapValue("supply", "0");
                        }
                        lgf.AddNode(u, m);
                    }

                    string v = (neighbor + hexLayer2ID).ToString();
                    if (lgf.GetNode(v) == null)
                    {
                        Node m = new Node(v);
                        if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                        {
                            m.AddMapValue("supply", "0");
                        }
                        lgf.AddNode(v, m);
                    }

                    // Overlapping neighbourhoods can reach the same middle-to-target pair more
                    // than once, so the arc is created only if it is not yet stored.
                    if (lgf.GetArc(node + hexLayerNID, (int)(neighbor + hexLayer2ID)) == null)
                    {
                        Arc a = new Arc(node + hexLayerNID, (int)(neighbor + hexLayer2ID));
                        if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                        {
                            a.AddMapValue("label", arcId.ToString());
                        }
                        arcId++;

                        // Capacity combines the source's score in this layer with the target's
                        // score in the next layer, and cost uses the matching cost layers.
                        float capacity = ArcValue(hexScore[node], neighborScore[neighbor], type);
                        if (useConversionPrecision)
                        {
                            capacity = Convert.ToSingle(Math.Ceiling(capacity * Math.Pow(10, conversionPrecision)));
                        }
                        a.AddMapValue("capacity", XMLutil.MakeString(capacity));

                        if (costs != null)
                        {
                            float cost = ArcValue(hexCost[node], neighborCost[neighbor], type);
                            if (useConversionPrecision)
                            {
                                cost = Convert.ToSingle(Math.Ceiling(cost * Math.Pow(10, conversionPrecision)));
                            }
                            a.AddMapValue("cost", XMLutil.MakeString(cost));
                        }

                        lgf.AddArc(node + hexLayerNID, (int)(neighbor + hexLayer2ID), a);
                    } 
                }

                // call recursive function for neighbor
                arcId = AddArcs(lgf, (int)neighbor, scores, costs, type, grid, useNoData, 
                    noData, useConversionPrecision, conversionPrecision, arcId, false, 
                    expansionOrder);
            }
            return arcId;
        }

        /// <summary>
        /// Unlike the layered overload, grid comes before type, and rounding uses Math.Floor
        /// instead of Math.Ceiling. Capacity 1.25 at precision 1 becomes floor(12.5) = 12. Costs
        /// apply only when the cost array has the same length as the scores.
        /// </summary>
        public static void ConvertHexmapToLgf(float[] scores, float[] costs, string lgfFullName, 
            GridGeometry grid, LgfGraphType type, 
            bool useNoData, float noData, 
            bool useConversionPrecision, int conversionPrecision)
        {
            bool useCosts = costs != null && scores.Length == costs.Length;
            LgfFile file = new LgfFile();
            int arcId = 0;
            for (uint hex = 1; hex <= grid.HexCount; hex++)
			{
                if (!useNoData || scores[hex] != noData)
                {
                    // Nodes carry no map values here, so the @nodes header is just "label". A
                    // usable hex becomes a node even if none of its neighbours is usable.
                    Node n = new Node(hex.ToString());
                    file.AddNode(hex.ToString(), n);

                    uint[] neighbors = grid.GetNeighbors(hex);

                    foreach (uint neighbor in neighbors)
                    {
                        if (neighbor == 0)
                        {
                            continue;
                        }

                        if (!useNoData || scores[neighbor] != noData)
                        {
                            // Each usable hex adds an arc to every usable neighbour, so a pair of
                            // usable hexes can end up linked in both directions, each direction
                            // valued by ArcValue with the source hex first.
                            Arc a = new Arc((int)hex, (int)neighbor);
                            if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
                            {
                                a.AddMapValue("label", arcId.ToString());
                            }
                            arcId++;

                            float capacity = ArcValue(scores[hex], scores[neighbor], type);
                            if (useConversionPrecision)
                            {
                                capacity = Convert.ToSingle(Math.Floor(capacity * Math.Pow(10, conversionPrecision)));
                            }
                            a.AddMapValue("capacity", XMLutil.MakeString(capacity));

                            if (useCosts)
                            {
                                float cost = ArcValue(costs[hex], costs[neighbor], type);
                                if (useConversionPrecision)
                                {
                                    cost = Convert.ToSingle(Math.Floor(cost * Math.Pow(10, conversionPrecision)));
                                }
                                a.AddMapValue("cost", XMLutil.MakeString(cost));
                            }

                            file.AddArc((int)hex, (int)neighbor, a);
                        }
                    }
                }
			}

            // The LEMON types need the node section and supply maps, while the edge-list types
            // read arcs only.
            if (type == LgfGraphType.LEMONDIRECTED || type == LgfGraphType.LEMONUNDIRECTED)
            {
                file.Write(lgfFullName);
            }
            else 
            {
                file.WriteGeneric(lgfFullName);
            }
        }
    }
}
