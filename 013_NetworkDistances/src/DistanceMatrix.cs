/*
 * Models a stream network as reaches that each run from a from-point to a to-point, and derives
 * reach-to-reach distances as the mean of the lengths of adjacent reaches summed along the path.
 * AddReach and the GetReachesFromDbf overloads fill the reach table and two point-indexed
 * adjacency maps, one for reaches ending at a point and one for reaches starting there.
 * ComputeTreeDistanceMatrix finds the outlet with FindRoot, walks the tree with NextNode and fills
 * a square float matrix indexed by RID, which WriteDistanceMatrix prints. The
 * ComputeGraphDistanceMatrix variants instead run Floyd–Warshall over a chosen list of reaches,
 * and WriteDimensions emits width and area figures per reach.
 */
using System;
using System.Collections.Generic;

namespace NetworkDistances
{
    /// <summary>
    /// Plain record for one reach; its public fields are read directly by DistanceMatrix.
    /// </summary>
    class ReachData
    {
        public int _rid;
        public int _to; // toPoint
        public int _from; // fromPoint
        public double _length;
        public double _drainage;

        public ReachData(int rid, int from, int to, double length, double drainage)
        {
            _rid = rid;
            _to = to;
            _from = from;
            _length = length;
            _drainage = drainage;
        }
    }

    class DistanceMatrix
    {
        /// <summary>
        /// Per-reach rows of distances filled by the ComputeGraphDistanceMatrix methods;
        /// ComputeTreeDistanceMatrix returns its own array instead.
        /// </summary>
        SortedList<int, SortedList<int, double>> _distances;

        Dictionary<int, ReachData> _reaches; // lookup by RID

        // RIDs of reaches immediately upstream of RID
        Dictionary<int, List<int>> _reachesTo; // lookup by toPoint

        // RIDs of reaches immediately downstream of RID
        Dictionary<int, List<int>> _reachesFrom;  // lookup by fromPoint

        /// <summary>
        /// Maps a row number (the RID) to the external id read from the id column. Only rows with a
        /// non-zero id get an entry, and WriteDistanceMatrix uses the map to choose and label rows
        /// and columns.
        /// </summary>
        Dictionary<int, int> ids;
        public Dictionary<int, int> Ids
        {
            get { return ids; }
        }
        
        public DistanceMatrix()
        {
            _distances = new SortedList<int, SortedList<int, double>>();
            _reaches = new Dictionary<int, ReachData>();
            _reachesTo = new Dictionary<int, List<int>>();
            _reachesFrom = new Dictionary<int, List<int>>();
            ids = new Dictionary<int, int>();
        }

        /// <summary>
        /// Add throws on a repeated RID. Each point's list keeps reaches in insertion order, and
        /// that order is the sibling order NextNode walks.
        /// </summary>
        public void AddReach(int rid, int from, int to, double length, double drainage)
        {
            _reaches.Add(rid, new ReachData(rid, from, to, length, drainage));

            if (!_reachesTo.ContainsKey(to))
                _reachesTo.Add(to, new List<int>());
            _reachesTo[to].Add(rid);

            if (!_reachesFrom.ContainsKey(from))
                _reachesFrom.Add(from, new List<int>());
            _reachesFrom[from].Add(rid);
        }

        public void GetReachesFromDbf(string dbfFileName, string fromColumn, 
            string toColumn, string lengthColumn)
        {
            GetReachesFromDbf(dbfFileName, fromColumn, toColumn, lengthColumn, "");
        }

        public void GetReachesFromDbf(string dbfFileName, string fromColumn,
            string toColumn, string lengthColumn, string idColumn)
        {
            DbfFile dbfFile = new DbfFile(dbfFileName);

            // rid is the row number
            for(int row=0; row<dbfFile.RowCount; row++)
            {
                int from = Int32.Parse(dbfFile.GetData(fromColumn, row));
                int to = Int32.Parse(dbfFile.GetData(toColumn, row));
                double length = Double.Parse(dbfFile.GetData(lengthColumn, row), System.Globalization.CultureInfo.InvariantCulture);

                if (idColumn != null && idColumn != "")
                {
                    // The id is parsed as a float and truncated, so a value stored as 17.0 becomes
                    // 17. An id of 0 counts as absent.
                    int id = (int) Single.Parse(dbfFile.GetData(idColumn, row), System.Globalization.CultureInfo.InvariantCulture);
                    if (id != 0)
                        ids.Add(row, id);
                }

                // Because RIDs run 0..RowCount-1 with no gaps, ComputeTreeDistanceMatrix can use
                // them directly as array indices, and FindRoot can start from RID 0.
                _reaches.Add(row, new ReachData(row, from, to, length, 0/*drainage*/));

                if (!_reachesFrom.ContainsKey(from))
                    _reachesFrom.Add(from, new List<int>());
                _reachesFrom[from].Add(row);

                if (!_reachesTo.ContainsKey(to))
                    _reachesTo.Add(to, new List<int>());
                _reachesTo[to].Add(row);
            }            
        }

        public void GetReachesFromDbf(string dbfFileName, string dbfFileName2,
            string fromColumn,
            string toColumn, string lengthColumn, string drainageColumn, 
            string keyColumn)
        {
            // Drainage may come from the reach table itself or from a second table joined on
            // keyColumn.
            DbfFile dbfFile = new DbfFile(dbfFileName);

            DbfFile dbfFile2 = new DbfFile(dbfFileName2);
            Dictionary<int, double> drainageLookup = new Dictionary<int, double>();
            for (int row = 0; row < dbfFile2.RowCount; row++)
            {
                // Keys in the second table must be unique, because Dictionary.Add throws on a
                // repeat.
                int key = Int32.Parse(dbfFile2.GetData(keyColumn, row));
                double drainage = Double.Parse(dbfFile2.GetData(drainageColumn, row), System.Globalization.CultureInfo.InvariantCulture);
                drainageLookup.Add(key, drainage);
            }


            // rid is the row number
            for (int row = 0; row < dbfFile.RowCount; row++)
            {
                int from = Int32.Parse(dbfFile.GetData(fromColumn, row));
                int to = Int32.Parse(dbfFile.GetData(toColumn, row));
                double length = Double.Parse(dbfFile.GetData(lengthColumn, row), System.Globalization.CultureInfo.InvariantCulture);
                // The key column is read from every row, so it must exist and be numeric in the
                // reach table even when drainage is taken from there.
                int key = Int32.Parse(dbfFile.GetData(keyColumn, row));
                double drainage = 0;
                // A drainage column in the reach table wins. Otherwise the key must exist in the
                // lookup, or the indexer throws KeyNotFoundException.
                if(dbfFile.GetColumnIndex(drainageColumn) != -1)
                    drainage = Double.Parse(dbfFile.GetData(drainageColumn, row), System.Globalization.CultureInfo.InvariantCulture);
                else 
                    drainage = drainageLookup[key];

                _reaches.Add(row, new ReachData(row, from, to, length, drainage));

                if (!_reachesFrom.ContainsKey(from))
                    _reachesFrom.Add(from, new List<int>());
                _reachesFrom[from].Add(row);

                if (!_reachesTo.ContainsKey(to))
                    _reachesTo.Add(to, new List<int>());
                _reachesTo[to].Add(row);
            }
        }

        /* Finds the last downstream reach in a tree */
        public int FindRoot()
        {
            // Starts from RID 0, so a reach with that RID must exist. Each step moves to the first
            // reach starting at the current reach's to-point, one reach downstream, until the
            // to-point starts no reach. In the test network, reach 0 ends at point 0, where
            // nothing starts, so 0 is returned at once.
            int root = _reaches[0]._rid;
            int root_to = _reaches[0]._to;
            while (_reachesFrom.ContainsKey(root_to) &&
                _reachesFrom[root_to].Count != 0)
            {
                root = _reachesFrom[root_to][0];
                root_to = _reaches[root]._to;
            }

            return root;
        }

        List<int> ComputeTreeDistanceMatrixRecursive(int root)
        {
            List<int> stack = new List<int>();
            if (_reachesTo[root].Count == 0)
                return stack;

            List<List<int>> subs = new List<List<int>>();
            foreach (int sub in _reachesTo[root])
            {
                _distances[root][sub] = (_reaches[root]._length + _reaches[sub]._length) / 2;
                List<int> children = ComputeTreeDistanceMatrixRecursive(sub);
                foreach (int child in children)
                    _distances[root][child] = _distances[root][sub] + _distances[sub][child];

                subs.Add(children);
            }
            foreach (List<int> lhs in subs)
            {
                foreach (List<int> rhs in subs)
                {
                    if (lhs == rhs)
                        continue;
                    foreach (int lhsr in lhs)
                    {
                        foreach (int rhsr in rhs)
                        {                        
                            _distances[lhsr][rhsr] = _distances[root][lhsr] + _distances[root][rhsr];
                        }
                    }
                }
            }

            return stack;
        }

        /// <summary>
        /// Returns the reach after the given one in a depth-first walk that goes into reaches
        /// ending at a reach's from-point first, or -1 when the walk is over. With such reaches
        /// present it enters the first of them. Otherwise it moves to the next sibling ending at
        /// the same to-point, and when siblings run out it steps downstream until a reach has a
        /// later sibling. The test network order from 0 is 2, 3, 1, 4, 5, then -1.
        /// </summary>
        public int NextNode(int reach)
        {
            int from = _reaches[reach]._from;
            int to = _reaches[reach]._to;
            if (!_reachesTo.ContainsKey(from)||
                _reachesTo[from].Count == 0)
            {
                // Nothing ends at this reach's from-point, so the walk goes sideways or back down.
                // The reach's own to-point list always contains it, so IndexOf finds it.
                List<int> tos = _reachesTo[to];
                int index = tos.IndexOf(reach);
                if (index < tos.Count - 1)
                    return tos[index + 1];
                // The last sibling at a point that starts no reach means every branch has been
                // visited.
                if (!_reachesFrom.ContainsKey(to))
                    return -1;
                // Only the first reach leaving a point is followed.
                int nextTo = _reachesFrom[to][0];

                // Each pass moves one reach downstream and looks for that reach's next sibling. In
                // the test network, reach 3 reaches this loop, steps to reach 0 and returns 0's
                // sibling, reach 1.
                int done = 0;
                while (done == 0)
                {
                    from = _reaches[nextTo]._from;
                    to = _reaches[nextTo]._to;
                    if (!_reachesTo.ContainsKey(to) ||
                        _reachesTo[to].Count == 0)
                        return -1;
                    tos = _reachesTo[to];
                    index = tos.IndexOf(nextTo);
                    if (index < tos.Count - 1)
                        return tos[index + 1];

                    // A to-point that starts no reach means the outlet was passed with no sibling
                    // left.
                    if (!_reachesFrom.ContainsKey(to) ||
                        _reachesFrom[to].Count == 0)
                        return -1;
                    nextTo = _reachesFrom[to][0];
                }
                return tos[index + 1];
            }
            // Descend first, into the first reach ending where this one starts.
            return _reachesTo[from][0];
        }

        /// <summary>
        /// Builds a symmetric N×N matrix indexed by RID, so RIDs must be 0..N-1 as the dbf loaders
        /// make them. Reaches are placed in NextNode order. Each new reach is linked to currNode,
        /// an already placed neighbour, at the mean of their lengths. Its distance to every earlier
        /// reach is that reach's distance to currNode plus the link. currNode is the reach leaving
        /// the new reach's to-point, which the walk reaches first, so its row is already filled.
        /// </summary>
        public float[][] ComputeTreeDistanceMatrix()
        {
            float[][] distances = new float[_reaches.Count][];
            for (int y = 0; y < _reaches.Count; y++)
                distances[y] = new float[_reaches.Count];

            int tree_root = FindRoot();
            List<int> reached = new List<int>();
            reached.Add(tree_root);

            int currNode = tree_root;
            int nextNode = NextNode(tree_root);

            while (nextNode != -1)
            {
                Console.WriteLine("nextNode = {0}", nextNode);

                // Test network: currNode 0 (length 10) and nextNode 2 (length 5) are 7.5 apart.
                distances[currNode][nextNode] = (float)((_reaches[currNode]._length + _reaches[nextNode]._length) / 2);
                distances[nextNode][currNode] = (float)((_reaches[currNode]._length + _reaches[nextNode]._length) / 2);

                int cnt = 0;
                foreach (int r in reached)
                {
                    // currNode is skipped because its entry was just set. Every other earlier
                    // reach gets a path through currNode; for example, reach 2 to reach 3 is 7.5 +
                    // 9 = 16.5.
                    if(r != currNode)
                    {
                        distances[r][nextNode] = distances[r][currNode] + distances[currNode][nextNode];
                        distances[nextNode][r] = distances[nextNode][currNode] + distances[currNode][r];
                        cnt++;
                    }
                }
                reached.Add(nextNode);

                nextNode = NextNode(nextNode);
                if(nextNode != -1)
                {
                    // Picks the reach the coming nextNode attaches to, normally the reach leaving
                    // its to-point.
                    int to = _reaches[nextNode]._to;
                    if (_reachesFrom.ContainsKey(to))
                        currNode = _reachesFrom[to][0];
                    else
                    {
                        // At the outlet no reach leaves the to-point, so a later outlet reach is
                        // linked to the first one. In the test network, reach 1 is tied to reach 0
                        // at 12.5.
                        List<int> tos = _reachesTo[to];
                        int index = tos.IndexOf(nextNode);
                        if (index > 0)
                            currNode = tos[0];
                        else
                            currNode = -1;
                    }
                }
            }

            return distances;
        }

        /// <summary>
        /// Runs Floyd–Warshall over the given reaches in a local table, then copies the result into
        /// _distances with zeros on the diagonal. Edges run one way, from a reach to each reach
        /// starting at its to-point, weighted by the mean of the two lengths. Every reach ending at
        /// a listed reach's from-point must also be listed, or distances[u] is missing and the
        /// indexer throws.
        /// </summary>
        public void ComputeGraphDistanceMatrix2(List<int> reaches)
        {
            Dictionary<int, Dictionary<int, double>> distances = new Dictionary<int, Dictionary<int, double>>();
            // Pairs with no downstream path between them stay infinite.
            foreach (int r in reaches)
            {
                distances[r] = new Dictionary<int, double>();
                _distances[r] = new SortedList<int, double>();
                foreach (int c in reaches)
                    distances[r][c] = Double.PositiveInfinity;
            }
            foreach(int r in reaches)
            {
                ReachData rd = _reaches[r];
                // Nothing leaves the outlet's to-point and nothing ends at a headwater's from-point.
                List<int> rdToUs = _reachesFrom.ContainsKey(_reaches[r]._to) ? _reachesFrom[_reaches[r]._to] : new List<int>();

                List<int> rdFromUs = _reachesTo.ContainsKey(_reaches[r]._from) ? _reachesTo[_reaches[r]._from] : new List<int>();

                foreach (int u in rdToUs)
                {
                    // Edge from r to the reach u leaving r's to-point; lengths 10 and 5 give 7.5.
                    distances[r][u] = (rd._length + _reaches[u]._length) / 2;
                }

                foreach (int u in rdFromUs)
                {
                    // u ends where r starts, so this edge runs from u to r. It matches the edge
                    // set when u itself is processed.
                    distances[u][r] = (rd._length + _reaches[u]._length) / 2;
                } 
            }
            // k must be the outer loop for Floyd–Warshall to give shortest paths. The cost is
            // cubic in the number of reaches.
            foreach (int k in reaches)
                foreach (int i in reaches)
                    foreach (int j in reaches)
                        distances[i][j] = Math.Min(distances[i][j],
                            distances[i][k] + distances[k][j]);
     
            foreach(int i in reaches)
                foreach (int j in reaches)
                {
                    // The local diagonal was never set to 0, so it is overwritten here.
                    if (i == j)
                        _distances[i][j] = 0;
                    else
                    {
                        _distances[i][j] = distances[i][j];
                        _distances[j][i] = distances[j][i];
                    }
                }
        }

        /// <summary>
        /// Same Floyd–Warshall as ComputeGraphDistanceMatrix2, but done in place on _distances,
        /// with the diagonal zeroed before relaxing. A reach u ending at a listed reach's
        /// from-point but not listed itself has no row in _distances, so _distances[u] throws.
        /// </summary>
        public void ComputeGraphDistanceMatrix(List<int> reaches)
        {
            // Pairs with no downstream path between them stay infinite.
            foreach (int r in reaches)
            {
                _distances[r] = new SortedList<int, double>();
                foreach (int c in reaches)
                    _distances[r][c] = Double.PositiveInfinity;
            }
            for (int i = 0; i < reaches.Count; i++)
                _distances[reaches[i]][reaches[i]] = 0;

            foreach (int rid in reaches)
            {
                ReachData rd = _reaches[rid];
                // Nothing leaves the outlet's to-point and nothing ends at a headwater's from-point.
                List<int> rdToUs = _reachesFrom.ContainsKey(_reaches[rid]._to) ? _reachesFrom[_reaches[rid]._to] : new List<int>();

                List<int> rdFromUs = _reachesTo.ContainsKey(_reaches[rid]._from) ? _reachesTo[_reaches[rid]._from] : new List<int>();

                foreach (int u in rdToUs)
                {
                    // Downstream neighbours outside the list still gain an entry in this
                    // SortedList row, but the triple loop never reads it.
                    _distances[rid][u] = (rd._length + _reaches[u]._length) / 2;
                }

                foreach (int u in rdFromUs)
                {
                    _distances[u][rid] = (rd._length + _reaches[u]._length) / 2;
                } 
            }
            // Infinity plus any finite value stays infinity, so unconnected pairs never beat a
            // real path.
            foreach (int k in reaches)
                foreach (int i in reaches)
                    foreach (int j in reaches)
                        _distances[i][j] = Math.Min(_distances[i][j], 
                            _distances[i][k] + _distances[k][j]);
        }

        /// <summary>
        /// With a non-empty ids map, writes a header of all ids, then only the rows and columns
        /// whose RID has an id, each row led by its id. With null or empty ids, writes the whole
        /// matrix. Values use invariant culture and are space-separated with a trailing space.
        /// </summary>
        public void WriteDistanceMatrix(float[][] distances, string path, Dictionary<int, int> ids)
        {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(path);
            if (ids != null && ids.Count > 0)
            {
                foreach(int row in ids.Keys)
                    writer.Write("{0} ", ids[row]);
                writer.WriteLine();
            }
                
            for (int y = 0; y < distances.Length; y++)
            {
                if(ids != null && ids.Count > 0 && ids.ContainsKey(y))
                    writer.Write("{0} ", ids[y]);

                if (ids == null || ids.Count == 0 || ids.ContainsKey(y))
                {
                    // Width is taken from row 0 because the matrix is square.
                    for (int x = 0; x < distances[0].Length; x++)
                    {
                        if (ids == null || ids.Count == 0 || ids.ContainsKey(x))
                            writer.Write(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ", distances[y][x]));
                    }
                    writer.WriteLine();
                }
            }
            writer.Close();
        }

        /// <summary>
        /// Writes one line per reach in _reaches enumeration order: wetwidth = 0.516 ×
        /// drainage^0.6, stwidth = the reach length, and wetarea as their product. For example,
        /// drainage 32 gives 0.516 × 8 = 4.128, and with length 100 the area is 412.8. Reaches
        /// loaded without drainage have 0, which gives a width and area of 0.
        /// </summary>
        public void WriteDimensions(string path)
        {
            System.IO.StreamWriter writer = new System.IO.StreamWriter(path);

            foreach (ReachData rd in _reaches.Values)
            {
                double stwidth = rd._length;
                double wetwidth = 0.516 * Math.Pow(rd._drainage, 0.6);
                double wetarea = stwidth * wetwidth;

                writer.WriteLine(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", wetwidth, stwidth, wetarea));
            }
            writer.Close();
        }
    }
}
