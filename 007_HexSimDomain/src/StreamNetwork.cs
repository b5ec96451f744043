using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

namespace HexSimDomain
{
    /// <summary>
    /// A stream network for one time step: reaches keyed by reach id, their links, accessibility
    /// and numeric properties. It is read from and written to comma-separated text files.
    /// </summary>
    public class StreamNetwork : SpatialDataTimeStep
    {
        /// <summary>
        /// Stream nodes keyed by reach id.
        /// </summary>
        private SortedList<uint, StreamNode> _nodes;

        private static string _fileSuffix = ".snw";

        /// <summary>
        /// Suffix of the coordinate based stream network file.
        /// </summary>
        private static string _tempfileSuffix = ".snx";


        /// <summary>
        /// One entry per reach. The segment holds the in and out hexagon ids.
        /// </summary>
        public struct NetworkData
        {
            public uint _reach;
            public uint[] _segment;
            public List<uint> _crossed_hexagons;
        }

        /// <summary>
        /// The workspace manager.
        /// </summary>
        private WorkspaceManager _wsm;

        /// <summary>
        /// Captures the names of the properites so users can find out what is
        /// available. Note each stream node instance holds values themselves.
        /// </summary>
        protected List<string> _propertyNames;

        #region Extended Class Methods
        /// <summary>
        /// The binary data has has been loaded.
        /// </summary>
        public override bool DataLoaded
        {
            get
            {
                // Always true, because nodes live in memory once read and there is no separate
                // binary load.
                return true;
            }
        }
        #endregion


        /// <summary>
        /// Returns the file suffix indicating this instance represents a stream network file.
        /// </summary>
        public static string FileSuffix
        {
            get { return _fileSuffix; }
        }
        
        /// <summary>
        /// Suffix of the coordinate based stream network file.
        /// </summary>
        public static string TempFileSuffix
        {
            get { return _tempfileSuffix; }
        }
        
        /// <summary>
        /// Property to return instances of NetworkData which contain the segment and reach information.
        /// </summary>
        public List<NetworkData> StreamSegments
        {
            get
            {
                List<NetworkData> streamSegments = new List<NetworkData>();

                NetworkData nD;

                // The list is rebuilt on every access in ascending reach-id order. The
                // crossed-hexagon lists are always empty here.
                foreach (StreamNode sn in _nodes.Values)
                {
                        nD = new NetworkData();
                        nD._segment = new uint[2];
                        nD._segment[0] = sn.InHexId;
                        nD._segment[1] = sn.OutHexId;
                        nD._reach = sn.RID;
                        nD._crossed_hexagons = new List<uint>();

                        streamSegments.Add(nD);

                }
                return streamSegments;
            }
        }


        /// <summary>
        /// Returns the list of stream node property names.
        /// </summary>
        public List<string> PropertyNames
        {
            get { return _propertyNames; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StreamNetwork()
            : this(0, null)
        {
            // These collections were already created by the chained constructor. This replaces
            // them with fresh empty ones.
            _nodes = new SortedList<uint, StreamNode>();
            _propertyNames = new List<string>();
        }

        /// <summary>
        /// Constructor with the time step but not the data file.
        /// </summary>
        /// <param name="step"></param>
        public StreamNetwork(uint step, WorkspaceManager wsm)
            : base(step)
        {
            _wsm = wsm;
            _nodes = new SortedList<uint, StreamNode>();
            _propertyNames = new List<string>();
        }

        /// <summary>
        /// Add a stream node to the collection.
        /// </summary>
        /// <param name="rid">Reach id of the node.</param>
        /// <param name="node">Node to add.</param>
        public void AddNode(uint rid, StreamNode node)
        {
            // SortedList.Add throws on a duplicate reach id. The file readers overwrite by index
            // instead.
            _nodes.Add(rid, node);
            AddPropertyNames(node);
        }


        /// <summary>
        /// Method to return the stream node with the specified reach id.
        /// </summary>
        /// <param name="rid">Reach id of stream to return.</param>
        public StreamNode GetNode(uint rid)
        {
            if (!_nodes.ContainsKey(rid))
                return null;
            return _nodes[rid];
        }

        /// <summary>
        /// Assigned the data file to this instance based on a directory and file series name.
        /// The time step is appended to the series name to find the binary data file.
        /// </summary>
        /// <param name="series">Series name</param>
        /// <param name="step">Step to append to series name</param>
        public override void AssignTimeStepPath(string series, uint step)
        {
            // For series "S" at step 3 this gives "<StreamNetworkDataDir>/S/S.3.snw".
            string fPath = series + "." + step.ToString() + FileSuffix;
            TimeStepPath = string.Format("{0}{1}{2}{1}{3}", _wsm.CurrentWorkspace.StreamNetworkDataDir,
                Path.DirectorySeparatorChar, series, fPath);
        }


        /// <summary>
        /// No ClearSpatialData is needed for Stream Networks.
        /// </summary>
        public override void ClearSpatialData()
        {
        }

        /// <summary>
        /// Method to propagate, for every reach, its id to all reaches downstream of it,
        /// so each reach records the reaches from which it is accessible.
        /// </summary>
        public void SetAccessibleReaches()
        {
            foreach (StreamNode node in _nodes.Values)
            {
                foreach (uint outNode in node.OutNodes)
                {
                    // Out-links to reach ids not in the network are skipped.
                    if (_nodes.ContainsKey(outNode))
                        this.SetAccessibleReaches(_nodes[outNode], node);
                }
            }
        }

        /// <summary>
        /// Method to read a stream network file.
        /// </summary>
        /// <param name="fileName">Name of file to read.</param>
        /// <returns>Method result instance indicating status.</returns>
        public MethodResult Read(string fileName)
        {
            MethodResult res = new MethodResult(true);
            StreamReader rdr = null;
            try
            {
                // The extension check is case-insensitive. Any other extension reads nothing and
                // still returns success.
                if( Path.GetExtension(fileName).ToLower() == ".snw") {
                rdr = new StreamReader(fileName);
                while (!rdr.EndOfStream)
                {
                    string line = rdr.ReadLine();
                    // Line layout: rid, inHex, outHex, nIn, in ids, nOut, out ids, nAccess,
                    // accessible ids, then name,value pairs. For example,
                    // "7,10,11,1,6,1,8,0,depth,2.5," gives in [6], out [8], no accessible reaches
                    // and depth=2.5.
                    string[] toks = line.Split(',');
                    int max = toks.Length;
                    // A trailing comma produces an empty last token, which is excluded from the
                    // property pairs.
                    if (toks[toks.Length - 1] == "")
                        max -= 1;

                    StreamNode node = new StreamNode();
                    node.RID = uint.Parse(toks[0]);
                    node.InHexId = uint.Parse(toks[1]);
                    node.OutHexId = uint.Parse(toks[2]);

                    int numIn = int.Parse(toks[3]);
                    for (int n = 0; n < numIn; n++)
                    {
                        node.InNodes.Add(uint.Parse(toks[4 + n]));
                    }
                    int numOut = int.Parse(toks[4 + numIn]);
                    for (int n = 0; n < numOut; n++)
                    {
                        node.OutNodes.Add(uint.Parse(toks[4 + numIn + n + 1]));
                    }
                    int numAccess = int.Parse(toks[5 + numIn + numOut]);
                    for (int n = 0; n < numAccess; n++)
                    {
                        node.AccessibleReaches.Add(uint.Parse(toks[5 + numIn + numOut + n + 1]));
                    }
                    // Properties start right after the accessible-reach list. For counts 1,1,0
                    // that is index 8.
                    for (int n = 6 + numIn + numOut + numAccess; n < max; n += 2)
                    {
                        node.AddProperty(toks[n], float.Parse(toks[n + 1], System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Indexer assignment lets a later line with the same reach id replace the
                    // earlier node.
                    _nodes[node.RID] = node;
                    // New property names are merged into the network-wide list.
                    this.AddPropertyNames(node);
                }
                }
                else if (Path.GetExtension(fileName).ToLower() == ".dbf" || Path.GetExtension(fileName).ToLower() == ".csv")
                 {
                    StreamNetworkUpdate ur = new StreamNetworkUpdate(this._wsm);
                    ur.SetStreamUpdateName(fileName);

                    // Property names come from the update file. They are added without a duplicate
                    // check, unlike AddPropertyNames.
                    if (ur.ProcessUpdateFile())
                    {
                        List<string> names = ur.GetProps();

                        for (int i = 0; i < names.Count; i++)
                        {
                            this.AddPropertyName(names[i]);
                        }
                    }
                }
                }
                catch (Exception e)
            {
                // Any parse, index or IO error fails the whole read. Nodes parsed before the error
                // remain in the network.
                res.SetStatus(MethodResult.FailLevel.Error, string.Format("Cannot read Stream Network from file \"{0}\".",fileName));
                return res;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }
            return res;
        }

        /// <summary>
        /// Method to read a coordinate based stream network file.
        /// </summary>
        /// <param name="fileName">Name of file to read.</param>
        /// <returns>Method result instance indicating status.</returns>
        public MethodResult ReadSNX(string fileName, float offsetX, float offsetY)
        {
            MethodResult res = new MethodResult(true);
            GridGeometry g = _wsm.Grid;
            StreamReader rdr = null;
            try
            {
                // Other extensions read nothing and return success.
                if (Path.GetExtension(fileName).ToLower() == ".snx")
                {
                    rdr = new StreamReader(fileName);
                    while (!rdr.EndOfStream)
                    {
                        string line = rdr.ReadLine();
                        // Layout is as in .snw, except that the hex ids are replaced by four
                        // floats: inX, inY, outX, outY.
                        string[] toks = line.Split(',');
                        int max = toks.Length;
                        if (toks[toks.Length - 1] == "")
                            max -= 1;

                        StreamNode node = new StreamNode();
                        node.RID = uint.Parse(toks[0]);
                        node.InX = float.Parse(toks[1], System.Globalization.CultureInfo.InvariantCulture);
                        node.InY = float.Parse(toks[2], System.Globalization.CultureInfo.InvariantCulture);
                        node.OutX = float.Parse(toks[3], System.Globalization.CultureInfo.InvariantCulture);
                        node.OutY = float.Parse(toks[4], System.Globalization.CultureInfo.InvariantCulture);

                        // The offsets are added, then Y is flipped against the grid's north-south
                        // extent before snapping to the nearest hexagon. For example, y=10, offset
                        // 5 and DistanceNS 100 give 85.
                        PointF pIn = g.AbstractCoordinates(node.InX + offsetX,
                            (float)g.DistanceNS - (node.InY + offsetY));
                        node.InHexId = g.GetClosestHexagon(pIn);
                        PointF pOut = g.AbstractCoordinates(node.OutX + offsetX,
                            (float)g.DistanceNS - (node.OutY + offsetY));
                        node.OutHexId = g.GetClosestHexagon(pOut);

                        int numIn = int.Parse(toks[5]);
                        for (int n = 0; n < numIn; n++)
                        {
                            node.InNodes.Add(uint.Parse(toks[6 + n]));
                        }
                        int numOut = int.Parse(toks[6 + numIn]);
                        for (int n = 0; n < numOut; n++)
                        {
                            node.OutNodes.Add(uint.Parse(toks[6 + numIn + n + 1]));
                        }
                        int numAccess = int.Parse(toks[7 + numIn + numOut]);
                        for (int n = 0; n < numAccess; n++)
                        {
                            node.AccessibleReaches.Add(uint.Parse(toks[7 + numIn + numOut + n + 1]));
                        }
                        for (int n = 8 + numIn + numOut + numAccess; n < max; n += 2)
                        {
                            node.AddProperty(toks[n], float.Parse(toks[n + 1], System.Globalization.CultureInfo.InvariantCulture));
                        }
                        _nodes[node.RID] = node;
                        this.AddPropertyNames(node);
                    }
                }
            }
            catch (Exception e)
            {
                res.SetStatus(MethodResult.FailLevel.Error, string.Format("Cannot read Stream Network from file \"{0}\".", fileName));
                return res;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }
            return res;
        }

        public MethodResult ReadProperties(string fileName)
        {
            MethodResult res = new MethodResult(true);
            StreamReader rdr = null;
            try
            {
                rdr = new StreamReader(fileName);
                while (!rdr.EndOfStream)
                {
                    string line = rdr.ReadLine();
                    string[] toks = line.Split(',');
                    int max = toks.Length;
                    if (toks[toks.Length - 1] == "")
                        max -= 1;

                    uint rid = uint.Parse(toks[0]);
                    // The indexer throws for a reach id that is not in the network, so the whole
                    // read reports failure.
                    StreamNode node = _nodes[rid];
                    if (node != null)
                    {
                        // Existing properties are replaced, not merged, for every reach listed in
                        // the file.
                        node.ClearProperties();
                        // Each line is the reach id followed by name,value pairs.
                        for (int n = 1; n < max; n += 2)
                        {
                            node.AddProperty(toks[n], float.Parse(toks[n + 1], System.Globalization.CultureInfo.InvariantCulture));
                        }
                        this.AddPropertyNames(node);
                    }
                }
            }
            catch (Exception e)
            {
                res.SetStatus(MethodResult.FailLevel.Error, string.Format("Cannot read Stream Network from file \"{0}\".", fileName));
                return res;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }
            return res;
        }

        /// <summary>
        /// Method to convert a coordinate based stream network file into a stream network file.
        /// </summary>
        /// <param name="snxFile">Name of file to read.</param>
        /// <param name="snwFile">Name of file to write.</param>
        /// <returns>Method result instance indicating status.</returns>
        public MethodResult ConvertSNXtoSNW(string snxFile, string snwFile, float offsetX, float offsetY)
        {
            MethodResult res = new MethodResult(true);
            res = this.ReadSNX(snxFile, offsetX, offsetY);
            // Writes the .snw only when the .snx read succeeded. The write itself is not reflected
            // in the result.
            if ((bool)res)
                this.Write(snwFile);
            return res;
        }

        /// <summary>
        /// Method to write a stream network file.
        /// </summary>
        /// <param name="fileName">Name of file to write.</param>
        public void Write(string fileName)
        {
            // Overwrites the file. The output uses the layout that Read parses, with '\n' line
            // endings and no trailing comma.
            StreamWriter wtr = new StreamWriter(fileName);

            foreach (StreamNode node in _nodes.Values)
            {
                wtr.Write(node.RID); wtr.Write(',');
                wtr.Write(node.InHexId); wtr.Write(',');
                wtr.Write(node.OutHexId); wtr.Write(',');
                wtr.Write(node.InNodes.Count);
                foreach (uint inNode in node.InNodes)
                {
                    // Ids are written through an int cast, so values above int.MaxValue appear as
                    // negative numbers that uint.Parse rejects on reading.
                    int tmp = (int)inNode;
                    wtr.Write(',');
                    wtr.Write(tmp);
                }
                wtr.Write(',');
                wtr.Write(node.OutNodes.Count);
                foreach (uint outNode in node.OutNodes)
                {
                    int tmp = (int)outNode;
                    wtr.Write(',');
                    wtr.Write(tmp);
                }
                wtr.Write(',');
                wtr.Write(node.AccessibleReaches.Count);
                foreach (uint accReach in node.AccessibleReaches)
                {
                    int tmp = (int)accReach;
                    wtr.Write(',');
                    wtr.Write(tmp);
                }
                foreach (String prop in node.PropertyNames)
                {
                    wtr.Write(','); wtr.Write(prop);
                    wtr.Write(','); wtr.Write(XMLutil.MakeString(node.GetProperty(prop)));
                }
                wtr.Write('\n');
            }
            wtr.Close();
        }

        public void WriteSNX(string fileName)
        {
            // Same layout as Write, with the coordinates in place of the hex ids, matching what
            // ReadSNX parses.
            StreamWriter wtr = new StreamWriter(fileName);

            foreach (StreamNode node in _nodes.Values)
            {
                wtr.Write(node.RID); wtr.Write(',');
                wtr.Write(XMLutil.MakeString(node.InX)); wtr.Write(',');
                wtr.Write(XMLutil.MakeString(node.InY)); wtr.Write(',');
                wtr.Write(XMLutil.MakeString(node.OutX)); wtr.Write(',');
                wtr.Write(XMLutil.MakeString(node.OutY)); wtr.Write(',');
                wtr.Write(node.InNodes.Count);
                foreach (uint inNode in node.InNodes)
                {
                    int tmp = (int)inNode;
                    wtr.Write(',');
                    wtr.Write(tmp);
                }
                wtr.Write(',');
                wtr.Write(node.OutNodes.Count);
                foreach (uint outNode in node.OutNodes)
                {
                    int tmp = (int)outNode;
                    wtr.Write(',');
                    wtr.Write(tmp);
                }
                wtr.Write(',');
                wtr.Write(node.AccessibleReaches.Count);
                foreach (uint accReach in node.AccessibleReaches)
                {
                    int tmp = (int)accReach;
                    wtr.Write(',');
                    wtr.Write(tmp);
                }
                foreach (String prop in node.PropertyNames)
                {
                    wtr.Write(','); wtr.Write(prop);
                    wtr.Write(','); wtr.Write(XMLutil.MakeString(node.GetProperty(prop)));
                }
                wtr.Write('\n');
            }
            wtr.Close();
        }

        public void WriteProperties(string fileName)
        {
            // Writes one line per reach in the layout ReadProperties expects: the id followed by
            // name,value pairs.
            StreamWriter wtr = new StreamWriter(fileName);

            foreach (StreamNode node in _nodes.Values)
            {
                wtr.Write(node.RID); 
                foreach (String prop in node.PropertyNames)
                {
                    wtr.Write(','); wtr.Write(prop);
                    wtr.Write(','); wtr.Write(XMLutil.MakeString(node.GetProperty(prop)));
                }
                wtr.Write('\n');
            }
            wtr.Close();
        }

        /// <summary>
        /// Method to add the property names of the stream node to the
        /// list of all property names.
        /// </summary>
        /// <param name="node">StreamNode to process.</param>
        public void AddPropertyNames(StreamNode node)
        {
            if (node != null)
            {
                foreach (string prop in node.PropertyNames)
                {
                    // Keeps the network-wide name list free of duplicates, in first-seen order.
                    if (!_propertyNames.Contains(prop))
                        _propertyNames.Add(prop);
                }
            }
        }
        #region Private Methods

        /// <summary>
        /// Recursive method to propagate the accessibility of a reach from the specified node.
        /// </summary>
        /// <param name="toNode">The current node to process.</param>
        /// <param name="originalFromNode">The node from which the upstream accessibility originated.</param>
        private void SetAccessibleReaches(StreamNode toNode, StreamNode originalFromNode)
        {
            // Stops at the starting reach itself and at reaches that already hold its id. This
            // ends the recursion on cycles and avoids revisiting shared downstream branches.
            if (toNode.RID != originalFromNode.RID && !toNode.AccessibleReaches.Contains(originalFromNode.RID))
            {
                toNode.AccessibleReaches.Add(originalFromNode.RID);
                foreach (uint outNode in toNode.OutNodes)
                {
                    if (_nodes.ContainsKey(outNode))
                        this.SetAccessibleReaches(_nodes[outNode], originalFromNode);
                }
            }
        }

        private void AddPropertyName(string name)
        {
            _propertyNames.Add(name);
        }
        #endregion

    }
}
