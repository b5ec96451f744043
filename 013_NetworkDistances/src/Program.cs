/*
 * Command-line entry for two jobs: building reach distance matrices from dBASE reach tables
 * through DistanceMatrix, and walking a StreamNetwork out from chosen reaches while writing a CSV
 * row for each reach passed. Main chooses the job from the argument count and a leading "-dm"
 * flag, and a single argument names an XML settings file read by Process. Both GetNodes walks
 * recurse through InNodes and OutNodes, passing the node they came from so they do not step
 * straight back, and stop a branch when a distance or property limit is hit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Xml;
using HexSimDomain; // interop stuff

namespace NetworkDistances
{
    class Program
    {
        /// <summary>
        /// Set by the temperature branch of the distance GetNodes and tested by the loop in
        /// GetNodes2; nothing resets it.
        /// </summary>
        static bool done = false;
        /// <summary>
        /// Chooses how the control-property GetNodes limits the walk: STATIC tests each reach's own
        /// value, and ACCUMULATE tests the running sum.
        /// </summary>
        enum ControlType
        {
            STATIC,
            ACCUMULATE
        }

        static void Main(string[] args)
        {
            // "-dm" alone runs the built-in six-reach test.
            if (args.Length == 1 && args[0] == "-dm")
            {

                TestDistanceMatrix();
            }
            else
            {
                // Six args: dbf, from column, to column, length column, output path.
                if (args.Length == 6 && args[0] == "-dm")
                {
                    DistanceMatrix dm = new DistanceMatrix();
                    dm.GetReachesFromDbf(args[1], args[2], args[3], args[4]);
                    float[][] distances = dm.ComputeTreeDistanceMatrix();
                    dm.WriteDistanceMatrix(distances, args[5], dm.Ids);
                }
                else if (args.Length == 7 && args[0] == "-dm")
                {
                    // Seven args add an id column before the output path, so only reaches with a
                    // non-zero id are written.
                    DistanceMatrix dm = new DistanceMatrix();
                    dm.GetReachesFromDbf(args[1], args[2], args[3], args[4], args[5]);
                    float[][] distances = dm.ComputeTreeDistanceMatrix();
                    dm.WriteDistanceMatrix(distances, args[6], dm.Ids);
                }
                else if (args.Length == 9 && args[0] == "-dm")
                {
                    // Nine args: reach dbf, drainage dbf, from, to, length, drainage and key
                    // columns, then the output path. A dimensions file is also written beside the
                    // output.
                    DistanceMatrix dm = new DistanceMatrix();
                    dm.GetReachesFromDbf(args[1], args[2], args[3], args[4], args[5], args[6], args[7]);
                    float[][] distances = dm.ComputeTreeDistanceMatrix();
                    dm.WriteDistanceMatrix(distances, args[8], dm.Ids);
                    string path = Path.Combine(Path.GetDirectoryName(args[8]), "segment.dimensions.txt");
                    dm.WriteDimensions(path);

                }
                else if (args.Length == 1)
                {
                    // A lone argument other than "-dm" is taken as the XML settings file.
                    Process(args[0]);
                }
                else if (args.Length < 3)
                {
                    Console.WriteLine("Usage: NetworkDistances network rid [maxDistance | temp] lengthProp tempProp op");
                    return;
                }
                else
                {
                    // Otherwise the args are: network file, start RID, limit, then optional length
                    // property, temperature property and comparison operator.
                    StreamNetwork network = new StreamNetwork();
                    network.Read(args[0]);

                    uint rid = UInt32.Parse(args[1]);
                    // Read as a distance limit, or as a temperature threshold when a temperature
                    // property is given. It is parsed with the current culture.
                    float maxDistance = Single.Parse(args[2]);

                    string lengthProp = "";
                    string tempProp = "";
                    if (args.Length > 3) lengthProp = args[3];
                    if (args.Length > 4) tempProp = args[4];
                    // Any operator other than <=, >= or == is treated as <.
                    string op = "<";
                    if (args.Length > 5) op = args[5];

                    // Output goes beside the executable; for example, RID 42 gives
                    // NetworkDistances42.csv.
                    string outputFile = string.Format("{0}{1}NetworkDistances{2}.csv",
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        Path.DirectorySeparatorChar,
                        rid
                        );
                    StreamWriter writer = new StreamWriter(outputFile);

                    // if tempProp != null, maxDistance is interpreted as maxTemp
                    StreamNode startNode = network.GetNode(rid);
                    if (startNode != null)
                    {
                        // The start reach is written first with distance 0, and later rows come
                        // from GetNodes.
                        writer.WriteLine("{0},{1}", startNode.RID, 0);
                        GetNodes(writer, network, startNode, null, 0, maxDistance, lengthProp, tempProp, true, op);
                    }
                    writer.Close();
                    Console.WriteLine("done");
                }
            }
            
        }

        /// <summary>
        /// Reads settings from the root element: network file, output path, and start RIDs from rid
        /// elements or, failing that, one per line from the ridsPath file. It also reads the
        /// control property and type, maxValue, operator, and the static and accumulator property
        /// names. It then writes one CSV row per start reach and one per reach reached from it.
        /// </summary>
        static void Process(string xmlFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);
            XmlElement element1 = doc.DocumentElement;


            String network = XMLutil.GetString(element1, "network");
            String output = XMLutil.GetString(element1, "output");

            XmlNodeList rids = element1.GetElementsByTagName("rid");
            List<uint> ridl = new List<uint>();
            if (rids.Count > 0)
            {
                foreach (XmlNode rid in rids)
                {
                    uint r = UInt32.Parse(rid.InnerText);
                    ridl.Add(r);
                }
            }
            else
            {
                String path = XMLutil.GetString(element1, "ridsPath");
                StreamReader file = new StreamReader(path);
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();
                    uint rid = UInt32.Parse(line);
                    ridl.Add(rid);
                }

            }

            String control = XMLutil.GetString(element1, "controlProperty");
            String controlTypeS = XMLutil.GetString(element1, "controlType");
            // Any controlType other than "static" means ACCUMULATE.
            ControlType controlType = ControlType.ACCUMULATE;
            if (controlTypeS == "static")
                controlType = ControlType.STATIC;

            double maxValue = XMLutil.GetDouble(element1, "maxValue");
            String op = XMLutil.GetString(element1, "operator");

            XmlNodeList staticProps = element1.GetElementsByTagName("staticProperty");
            XmlNodeList accumulateProps = element1.GetElementsByTagName("accumulatorProperty");

            // SortedDictionary keeps names sorted, so the header and every row list columns in the
            // same order. A repeated name makes Add throw, and the values are only working storage
            // for the walk.
            SortedDictionary<string, double> staticNames = new SortedDictionary<string, double>();
            foreach (XmlNode sp in staticProps)
                staticNames.Add(sp.InnerText, 0);

            SortedDictionary<string, double> accumulateNames = new SortedDictionary<string, double>();
            foreach (XmlNode ap in accumulateProps)
                accumulateNames.Add(ap.InnerText, 0);

            StreamNetwork sgraph = new StreamNetwork();
            sgraph.Read(network);

            StreamWriter writer = new StreamWriter(output);
            writer.Write("rid");
            // The columns are start RID then reached RID, so the start row shows its RID twice.
            writer.Write(", rid");

            foreach (string key in accumulateNames.Keys)
                writer.Write(", {0}", key);

            foreach(string key in staticNames.Keys)
                writer.Write(", {0}", key);

            writer.WriteLine();
            foreach (uint startRid in ridl)
            {
                StreamNode startNode = sgraph.GetNode(startRid);
                // RIDs with no node in the network produce no rows.
                if (startNode != null)
                {
                    writer.Write("{0}", startRid);
                    writer.Write(", {0}", startNode.RID);
                    // Accumulated values start at 0 on the start row.
                    foreach (string name in accumulateNames.Keys)
                        writer.Write(", {0}", 0);
                    foreach (string name in staticNames.Keys)
                        writer.Write(", {0}", XMLutil.MakeString(startNode.GetProperty(name)));
                    writer.WriteLine();
                    GetNodes(writer, startRid, sgraph, startNode, null,
                        control, controlType, 0, (float)maxValue, accumulateNames, staticNames,
                        true, op);

                }
            }
            writer.Close();
 
        }

        /// <summary>
        /// Breadth-first variant: takes the front of the queue and appends unseen in- and
        /// out-neighbours. It adds each visited node's length (200 without a length property) to
        /// one running total and writes a row, repeating until done is set by the temperature or
        /// distance test.
        /// </summary>
        static void GetNodes2(StreamWriter writer, StreamNetwork network, uint node,
            float distance, float maxValue, string lengthProp, string tempProp, string op)
        {
            List<uint> visited = new List<uint>();
            List<uint> stack = new List<uint>();

            stack.Add(node);

            float length = 200;
            float temp = 0;
            while(!done)
            { 
                StreamNode sn = network.GetNode(stack[0]);
                visited.Add(stack[0]);
                stack.RemoveAt(0);

                foreach(uint n in sn.InNodes)
                {
                    if(!visited.Contains(n) && !stack.Contains(n))
                        stack.Add(n);
                }

                foreach(uint n in sn.OutNodes)
                {
                    if(!visited.Contains(n) && !stack.Contains(n))
                        stack.Add(n);
                }


                if(lengthProp != null && lengthProp != "")
                    length = sn.GetProperty(lengthProp);
                if(tempProp != null && tempProp != "")
                    temp = sn.GetProperty(tempProp);

                distance += length;

                if(tempProp != null && tempProp != "")
                    writer.WriteLine("{0},{1},{2}", sn.RID, distance, temp);
                else
                    writer.WriteLine("{0},{1}", sn.RID, distance);
                
                if(tempProp != null && tempProp != "")
                {
                    if((op == "<=" && temp <= maxValue)||
                        (op == ">=" && temp >= maxValue) ||
                        (op == "==" && temp == maxValue) ||
                        ((op != "<=" && op != ">=" && op != "==") && temp < maxValue))
                            done = true;
                }
                else
                {
                    if(distance > maxValue)
                        done = true;
                }
            }
        }

        // Write the reaches that are within maxDistance (or maxTemp)
        static void GetNodes(StreamWriter writer, StreamNetwork network,
            StreamNode node, StreamNode fromNode,
            float distance, float maxValue, 
            string lengthProp, string tempProp,
            bool upstream, string op)
        {
            // The node's own length (200 with no length property) is added before any test, so a
            // neighbour's distance includes the path through the current reach. upstream is true
            // when this node was entered through InNodes. The first call passes true with no
            // fromNode.
            float length = 200;
            float temp = 0;
            if (lengthProp != null && lengthProp != "")
                length = node.GetProperty(lengthProp);
            if (tempProp != null && tempProp != "")
                temp = node.GetProperty(tempProp);

            distance += length;

            // Temperature mode: the first reach meeting the comparison is written with its
            // distance and temperature, and that ends this branch. done is not checked here, so
            // sibling branches still run.
            if(tempProp != null && tempProp != "")
            {
                if((op == "<=" && temp <= maxValue)||
                    (op == ">=" && temp >= maxValue) ||
                    (op == "==" && temp == maxValue) ||
                    ((op != "<=" && op != ">=" && op != "==") && temp < maxValue))
                {
                    writer.WriteLine("{0},{1},{2}", node.RID, XMLutil.MakeString(distance), XMLutil.MakeString(temp));
                    done = true;
                    return;
                }
            }
            else
            {
                // Distance mode: the reach has already been written, so exceeding the limit only
                // stops the walk going further.
                if(distance > maxValue)
                    return;
            }
            List<uint> inNodes = node.InNodes;
            List<uint> outNodes = node.OutNodes;
            
            foreach(uint n in inNodes)
            {
                StreamNode next = network.GetNode(n);
                // Skipping fromNode stops the walk from going straight back along the link it came
                // in by.
                if(fromNode == null || next.RID != fromNode.RID)
                {
                    float newDistance = distance;
                    // If this node was entered through OutNodes and the walk now leaves through
                    // InNodes, its length is taken off again. For example, distance 900 at a reach
                    // of length 300 passes 600 on.
                    if(!upstream && distance > length)
                        newDistance = distance - length;

                    // In temperature mode neighbours are not written here; only the reach that
                    // meets the comparison is.
                    if(tempProp == null || tempProp == "")
                        writer.WriteLine("{0},{1}", next.RID, XMLutil.MakeString(newDistance));
                    GetNodes(writer, network, next, node, newDistance, maxValue, 
                        lengthProp, tempProp, true, op);
                }
            }

            foreach(uint n in outNodes)
            {
                StreamNode next = network.GetNode(n);
                if(fromNode == null || next.RID != fromNode.RID)
                {
                    float newDistance = distance;
                    // The mirror case: entered through InNodes and now leaving through OutNodes.
                    // At the start node the distance equals its own length, so the strict > leaves
                    // it unchanged.
                    if(upstream && distance > length)
                        newDistance = distance - length;
                    if(tempProp == null || tempProp == "")
                        writer.WriteLine("{0},{1}", next.RID, XMLutil.MakeString(newDistance));
                    GetNodes(writer, network, next, node, newDistance, maxValue, lengthProp, 
                      tempProp,  false, op);
                }
            }
        }

        /// <summary>
        /// Walk driven by Process. rid is the start RID repeated on every row, control names the
        /// property that limits the walk (200 per reach when empty), and value is the running sum
        /// for ACCUMULATE. Each neighbour except fromNode gets a row with accumulated and static
        /// property columns before the walk recurses into it.
        /// </summary>
        static void GetNodes(StreamWriter writer, uint rid, StreamNetwork network, 
            StreamNode node, StreamNode fromNode, String control, ControlType controlType,
            float value,
            float maxValue, 
            SortedDictionary<string, double> accumulateProps,
            SortedDictionary<string, double> staticProps,
            bool upstream, string op)
        {
            float length = 200;
            if (control != null && control != "")
                length = node.GetProperty(control);

            // ACCUMULATE stops once the running sum passes maxValue. STATIC with operator "less"
            // stops at reaches below maxValue; any other operator stops at reaches at or above it.
            // The start reach is tested too, so a start reach that fails gets only its own row
            // from Process.
            if (controlType == ControlType.ACCUMULATE)
            {
                value += length;
                if (value > maxValue)
                    return;
            }
            else if(op == "less")
            {
                if (length < maxValue)
                    return;
            }
            else if (length>= maxValue)
            {
                return;
            }

            List<uint> inNodes = node.InNodes;
            List<uint> outNodes = node.OutNodes;

            foreach (uint n in inNodes)
            {
                StreamNode next = network.GetNode(n);
                if (fromNode == null || next.RID != fromNode.RID)
                {
                    writer.Write("{0}", rid);
                    writer.Write(", {0}", next.RID);
                    // A fresh copy per neighbour keeps one branch's sums out of its siblings. The
                    // current reach's value is added, then taken back at the start reach, or when
                    // the node was entered through OutNodes and the walk now goes through InNodes.
                    SortedDictionary<string, double> propDown = new SortedDictionary<string, double>(accumulateProps);
                    foreach (string key in accumulateProps.Keys)
                    {
                        float n1 = next.GetProperty(key);
                        float n2 = (node == null) ? 0 : node.GetProperty(key);
                        propDown[key] = accumulateProps[key] + n2;
                        if(fromNode == null || !upstream)
                            propDown[key] = propDown[key] - n2;
                        writer.Write(", {0}", XMLutil.MakeString(propDown[key]));
                    }

                    // staticProps is one shared dictionary used as scratch. Its keys are copied to
                    // a list before values are assigned, and each value is overwritten with the
                    // neighbour's before being written.
                    List<string> staticKeys = new List<string>(staticProps.Keys);
                    foreach (string key in staticKeys)
                    {
                        double n1 = next.GetProperty(key);
                        staticProps[key] = n1;
                        writer.Write(", {0}", XMLutil.MakeString(staticProps[key]));

                    }

                    writer.WriteLine();
                    GetNodes(writer, rid, network, next, node, control, controlType,
                        value, maxValue, propDown, staticProps, true, op);
                }
            }

            foreach (uint n in outNodes)
            {
                StreamNode next = network.GetNode(n);
                if (fromNode == null || next.RID != fromNode.RID)
                {
                    writer.Write("{0}", rid);
                    writer.Write(", {0}", next.RID);

                    // Same as the InNodes case, but the current reach's value is taken back only
                    // at the start reach, or when the node was entered through InNodes.
                    SortedDictionary<string, double> propUp = new SortedDictionary<string, double>(accumulateProps);
                    foreach (string key in accumulateProps.Keys)
                    {
                        float n1 = next.GetProperty(key);
                        float n2 = (node == null) ? 0 : node.GetProperty(key);
                        propUp[key] = accumulateProps[key] + n2;
                        if(fromNode == null || upstream)
                            propUp[key] = propUp[key] - n2;
                        writer.Write(", {0}", XMLutil.MakeString(propUp[key]));
                    }

                    List<string> staticKeys = new List<string>(staticProps.Keys);
                    foreach (string key in staticKeys)
                    {
                        double n1 = next.GetProperty(key);
                        staticProps[key] = n1;
                        writer.Write(", {0}", XMLutil.MakeString(staticProps[key]));
                    }


                    writer.WriteLine();

                    GetNodes(writer, rid, network, next, node, control, controlType,
                        value, maxValue, propUp, staticProps, false, op);
                }
            }
        }

        /// <summary>
        /// Builds a six-reach tree: reaches 0 and 1 end at outlet point 0, reaches 2 and 3 end at
        /// point 1 where 0 starts, and reaches 4 and 5 end at point 2 where 1 starts. It prints the
        /// root (0) and the NextNode order 2, 3, 1, 4, 5, -1, then writes the full matrix to
        /// testdistance.txt in the working directory.
        /// </summary>
        public static void TestDistanceMatrix()
        {
            DistanceMatrix dm = new DistanceMatrix();
            dm.AddReach(0, 1, 0, 10, 0);
            dm.AddReach(1, 2, 0, 15, 0);
            dm.AddReach(2, 3, 1, 5, 0);
            dm.AddReach(3, 4, 1, 8, 0);
            dm.AddReach(4, 5, 2, 12, 0);
            dm.AddReach(5, 6, 2, 6, 0);

            int root = dm.FindRoot();
            Console.WriteLine("Root = {0}", root);

            root = dm.NextNode(root);
            Console.WriteLine("Next node = {0}", root);

            while (root != -1)
            {
                root = dm.NextNode(root);
                Console.WriteLine("Next node = {0}", root);
            }

            float[][] dist = dm.ComputeTreeDistanceMatrix();
            dm.WriteDistanceMatrix(dist, "testdistance.txt", null);
        }
    }
}
