using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// One time step of a barrier series: the barrier edges of the hexagons, each with a category,
    /// and the BarrierAttributes (mortality, reflection, label) of each category. Categories come
    /// in pairs: the odd one is used on one side of an edge, the even one (odd + 1) on the
    /// neighbouring hexagon's side of the same edge. A negative category marks an edge claimed by
    /// two categories (a conflict).
    /// The data is stored in a .hbf file:
    ///   token "EDGE_BARRIERS" (chars), uint version,
    ///   int category count, then per category: sbyte category, float mortality, float reflection, string label,
    ///   uint barrier count, then per barrier edge: uint hexagon, byte edge, sbyte category.
    /// </summary>
    public class EdgeBarriers : SpatialDataTimeStep
    {
        private const string _fileSuffix = ".hbf";
        private const string _token = "EDGE_BARRIERS";
        private const uint _fileVersion = 1;

        private WorkspaceManager _wsm;
        // Per hexagon, the category of each of its 6 edges (0 = no barrier).
        private SortedDictionary<uint, sbyte[]> _edges;
        private SortedList<sbyte, BarrierAttributes> _attributes;
        private bool _loaded;

        #region Properties

        public static string FileSuffix
        {
            get { return _fileSuffix; }
        }

        public override bool DataLoaded
        {
            get { return _loaded; }
        }

        /// <summary>
        /// The defined categories, in ascending order.
        /// </summary>
        public List<sbyte> Categories
        {
            get { return new List<sbyte>(_attributes.Keys); }
        }

        #endregion

        #region Constructors

        public EdgeBarriers()
            : this(0, null)
        {
        }

        public EdgeBarriers(uint timestep, WorkspaceManager wsm)
            : base(timestep)
        {
            _wsm = wsm;
            _edges = new SortedDictionary<uint, sbyte[]>();
            _attributes = new SortedList<sbyte, BarrierAttributes>();
            // A new step starts with one category pair, so its attributes can be edited before
            // any barrier is drawn.
            AddCategory();
            AddCategory();
        }

        #endregion

        #region SpatialDataTimeStep

        public override void ClearSpatialData()
        {
            _edges.Clear();
            _loaded = false;
        }

        public override void AssignTimeStepPath(string seriesName, uint seriesStep)
        {
            TimeStepPath = "";
            if (_wsm != null && _wsm.CurrentWorkspaceIsValid)
                TimeStepPath = string.Format("{0}{1}{2}{1}{2}.{3}{4}",
                    _wsm.CurrentWorkspace.BarriersDir, Path.DirectorySeparatorChar, seriesName, seriesStep, FileSuffix);
        }

        public override SpatialDataTimeStep Copy()
        {
            EdgeBarriers copy = (EdgeBarriers)base.Copy();
            // The memberwise copy shares the collections; the copy gets its own.
            copy._edges = new SortedDictionary<uint, sbyte[]>();
            foreach (KeyValuePair<uint, sbyte[]> kvp in _edges)
                copy._edges[kvp.Key] = (sbyte[])kvp.Value.Clone();
            copy._attributes = new SortedList<sbyte, BarrierAttributes>();
            foreach (KeyValuePair<sbyte, BarrierAttributes> kvp in _attributes)
                copy._attributes[kvp.Key] = new BarrierAttributes(kvp.Value);
            return copy;
        }

        #endregion

        #region Categories

        public BarrierAttributes GetAttributes(sbyte category)
        {
            BarrierAttributes attributes;
            return _attributes.TryGetValue(category, out attributes) ? attributes : null;
        }

        public void SetAttributes(float mortality, float reflection, sbyte category, string label)
        {
            _attributes[category] = new BarrierAttributes(mortality, reflection, label);
        }

        /// <summary>
        /// Adds the category after the highest one, with attributes that reflect every crossing,
        /// and returns it.
        /// </summary>
        public sbyte AddCategory()
        {
            sbyte category = (_attributes.Count == 0) ? (sbyte)1 : (sbyte)(_attributes.Keys[_attributes.Count - 1] + 1);
            _attributes[category] = new BarrierAttributes(0.0F, 1.0F, "Barriers " + (((category + 1) / 2)).ToString());
            return category;
        }

        /// <summary>
        /// Removes a category and every barrier edge that has it.
        /// </summary>
        public void DeleteBarrierCategory(sbyte category)
        {
            _attributes.Remove(category);
            foreach (sbyte[] cats in _edges.Values)
            {
                for (int e = 0; e < cats.Length; ++e)
                {
                    if (Math.Abs((int)cats[e]) == category)
                        cats[e] = 0;
                }
            }
        }

        /// <summary>
        /// True if any edge has either of the two categories.
        /// </summary>
        public bool HasBarriers(sbyte category1, sbyte category2)
        {
            foreach (sbyte[] cats in _edges.Values)
            {
                foreach (sbyte c in cats)
                {
                    int cat = Math.Abs((int)c);
                    if (c != 0 && (cat == category1 || cat == category2))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Renumbers the category pairs so they run 1,2 3,4 ... without gaps, keeping odd
        /// categories odd and the order of the pairs. Barrier edges follow their categories.
        /// </summary>
        public void CollapseCategories()
        {
            Dictionary<int, sbyte> map = new Dictionary<int, sbyte>();
            SortedList<sbyte, BarrierAttributes> collapsed = new SortedList<sbyte, BarrierAttributes>();
            int lastPair = 0;
            int newPair = 0;
            foreach (KeyValuePair<sbyte, BarrierAttributes> kvp in _attributes)
            {
                int pair = (kvp.Key + 1) / 2;
                if (pair != lastPair)
                {
                    lastPair = pair;
                    ++newPair;
                }
                sbyte newCat = (sbyte)(2 * newPair - 1 + ((kvp.Key % 2 == 0) ? 1 : 0));
                map[kvp.Key] = newCat;
                collapsed[newCat] = kvp.Value;
            }
            _attributes = collapsed;

            foreach (sbyte[] cats in _edges.Values)
            {
                for (int e = 0; e < cats.Length; ++e)
                {
                    if (cats[e] == 0)
                        continue;
                    int cat = Math.Abs((int)cats[e]);
                    // An edge whose category has no attributes keeps its number.
                    if (map.ContainsKey(cat))
                        cats[e] = (sbyte)((cats[e] < 0) ? -map[cat] : map[cat]);
                }
            }
        }

        #endregion

        #region Barrier edges

        /// <summary>
        /// Adds a barrier on an edge. An edge that already has another category becomes a
        /// conflict (the negative of the added category).
        /// </summary>
        public void Add(uint hex, uint edge, sbyte category)
        {
            sbyte[] cats = GetEdges(hex, true);
            if (cats[edge] == 0 || cats[edge] == category)
                cats[edge] = category;
            else
                cats[edge] = (sbyte)(-category);
        }

        public bool IsBarrier(uint hex, uint edge, sbyte category)
        {
            return Category(hex, edge) == category;
        }

        public bool IsBarrier(uint hex, uint edge)
        {
            return Category(hex, edge) != 0;
        }

        /// <summary>
        /// True if any edge of the hexagon is a barrier.
        /// </summary>
        public bool IsBarrier(uint hex)
        {
            sbyte[] cats = GetEdges(hex, false);
            if (cats == null)
                return false;
            foreach (sbyte c in cats)
            {
                if (c != 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Category of an edge; 0 when the edge has no barrier, negative for a conflict.
        /// </summary>
        public sbyte Category(uint hex, uint edge)
        {
            sbyte[] cats = GetEdges(hex, false);
            return (cats == null || edge >= GridGeometry.EDGES) ? (sbyte)0 : cats[edge];
        }

        /// <summary>
        /// Removes the barrier if the edge has this category, else sets the edge to it.
        /// </summary>
        public void ToggleBarrier(uint hex, uint edge, sbyte category)
        {
            sbyte[] cats = GetEdges(hex, true);
            cats[edge] = (cats[edge] == category) ? (sbyte)0 : category;
        }

        /// <summary>
        /// Puts barriers of the category on the edges along the line between two anchors, and
        /// the paired category (category + 1) on the neighbouring hexagons' side of those edges.
        /// </summary>
        public void SetBarriers(BarrierAnchor first, BarrierAnchor last, sbyte category)
        {
            foreach (HexVertex hv in LineEdges(first, last))
            {
                Add(hv.Hex, hv.Vertex, category);
                HexVertex other = _wsm.Grid.TranslatedEdge(hv);
                if (other.Hex > 0)
                    Add(other.Hex, other.Vertex, (sbyte)(category + 1));
            }
        }

        /// <summary>
        /// Removes the barriers of the category (and of category + 1 on the neighbouring side)
        /// along the line between two anchors.
        /// </summary>
        public void ClearBarriers(BarrierAnchor first, BarrierAnchor last, sbyte category)
        {
            foreach (HexVertex hv in LineEdges(first, last))
            {
                ClearEdge(hv.Hex, hv.Vertex, category);
                HexVertex other = _wsm.Grid.TranslatedEdge(hv);
                if (other.Hex > 0)
                    ClearEdge(other.Hex, other.Vertex, (sbyte)(category + 1));
            }
        }

        public void ClearAllBarriers()
        {
            _edges.Clear();
        }

        #endregion

        #region File IO

        /// <summary>
        /// Reads a .hbf file, replacing the categories and barrier edges held. With headerOnly
        /// only the categories are read.
        /// </summary>
        public MethodResult LoadFromFile(string path, bool headerOnly)
        {
            MethodResult result = new MethodResult(true);
            FileStream fs = null;
            BinaryReader br = null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);

                foreach (char c in _token.ToCharArray())
                {
                    if (br.ReadChar() != c)
                    {
                        result.SetStatus(MethodResult.FailLevel.Error, "Unrecognized " + FileSuffix + " file format:\n" + path);
                        return result;
                    }
                }
                uint version = br.ReadUInt32();
                if (version > _fileVersion)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, string.Format("Unsupported {0} file version {1}:\n{2}", FileSuffix, version, path));
                    return result;
                }

                SortedList<sbyte, BarrierAttributes> attributes = new SortedList<sbyte, BarrierAttributes>();
                int categories = br.ReadInt32();
                for (int i = 0; i < categories; ++i)
                {
                    sbyte category = br.ReadSByte();
                    float mortality = br.ReadSingle();
                    float reflection = br.ReadSingle();
                    string label = br.ReadString();
                    attributes[category] = new BarrierAttributes(mortality, reflection, label);
                }
                _attributes = attributes;
                if (headerOnly)
                    return result;

                SortedDictionary<uint, sbyte[]> edges = new SortedDictionary<uint, sbyte[]>();
                uint count = br.ReadUInt32();
                for (uint i = 0; i < count; ++i)
                {
                    uint hex = br.ReadUInt32();
                    byte edge = br.ReadByte();
                    sbyte category = br.ReadSByte();
                    if (edge >= GridGeometry.EDGES)
                        throw new HexSimException(string.Format("Edge {0} of hexagon {1} is out of range", edge, hex));
                    sbyte[] cats;
                    if (!edges.TryGetValue(hex, out cats))
                    {
                        cats = new sbyte[GridGeometry.EDGES];
                        edges[hex] = cats;
                    }
                    cats[edge] = category;
                }
                _edges = edges;
                _loaded = true;
            }
            catch (Exception exc)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Cannot read barrier file\n" + path + "\n" + exc.Message);
            }
            finally
            {
                if (br != null)
                    br.Close();
                if (fs != null)
                    fs.Close();
            }
            return result;
        }

        /// <summary>
        /// Writes the categories and barrier edges to the .hbf file at TimeStepPath, creating
        /// its series folder if needed.
        /// </summary>
        public bool WriteDataToFile()
        {
            if (string.IsNullOrEmpty(TimeStepPath))
                return false;

            FileStream fs = null;
            BinaryWriter bw = null;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(TimeStepPath));
                fs = new FileStream(TimeStepPath, FileMode.Create, FileAccess.Write);
                bw = new BinaryWriter(fs);

                bw.Write(_token.ToCharArray());
                bw.Write(_fileVersion);

                bw.Write(_attributes.Count);
                foreach (KeyValuePair<sbyte, BarrierAttributes> kvp in _attributes)
                {
                    bw.Write(kvp.Key);
                    bw.Write(kvp.Value.Mortality);
                    bw.Write(kvp.Value.Reflection);
                    bw.Write(kvp.Value.Label ?? "");
                }

                uint count = 0;
                foreach (sbyte[] cats in _edges.Values)
                {
                    foreach (sbyte c in cats)
                    {
                        if (c != 0)
                            ++count;
                    }
                }
                bw.Write(count);
                foreach (KeyValuePair<uint, sbyte[]> kvp in _edges)
                {
                    for (int e = 0; e < kvp.Value.Length; ++e)
                    {
                        if (kvp.Value[e] == 0)
                            continue;
                        bw.Write(kvp.Key);
                        bw.Write((byte)e);
                        bw.Write(kvp.Value[e]);
                    }
                }
                _loaded = true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (bw != null)
                    bw.Close();
                if (fs != null)
                    fs.Close();
            }
            return true;
        }

        #endregion

        #region Private methods

        private sbyte[] GetEdges(uint hex, bool create)
        {
            sbyte[] cats;
            if (!_edges.TryGetValue(hex, out cats) && create)
            {
                cats = new sbyte[GridGeometry.EDGES];
                _edges[hex] = cats;
            }
            return cats;
        }

        private void ClearEdge(uint hex, uint edge, sbyte category)
        {
            sbyte[] cats = GetEdges(hex, false);
            if (cats != null && Math.Abs((int)cats[edge]) == category)
                cats[edge] = 0;
        }

        /// <summary>
        /// The edges (hexagon, edge) along the straight line from the first anchor's vertex to
        /// the last one's. The walk is done by the BarrierGenerator for the line's direction.
        /// </summary>
        private Stack<HexVertex> LineEdges(BarrierAnchor first, BarrierAnchor last)
        {
            GridGeometry grid = _wsm.Grid;
            HexVertex hv0 = new HexVertex(first.HexId, first.Vertex);
            HexVertex hv1 = new HexVertex(last.HexId, last.Vertex);
            PointF p0 = grid.GetAbstractPoints(hv0.Hex)[hv0.Vertex];
            PointF p1 = grid.GetAbstractPoints(hv1.Hex)[hv1.Vertex];

            // Grid y grows southward, so it is negated for the compass angle.
            double angle = Math.Atan2(-(p1.Y - p0.Y), p1.X - p0.X) * 180.0 / Math.PI;
            if (angle < 0.0)
                angle += 360.0;

            // The line y = X*x + Y; a vertical line has slope float.MaxValue and its x in Y.
            PointF slopeIntercept;
            if (p1.X == p0.X)
            {
                slopeIntercept = new PointF(float.MaxValue, p0.X);
            }
            else
            {
                float slope = (p1.Y - p0.Y) / (p1.X - p0.X);
                slopeIntercept = new PointF(slope, p0.Y - slope * p0.X);
            }

            BarrierGenerator generator;
            if (angle < 60.0)
                generator = new NEBarrierGenerator(slopeIntercept, _wsm);
            else if (angle < 120.0)
                generator = new NBarrierGenerator(slopeIntercept, _wsm);
            else if (angle < 180.0)
                generator = new NWBarrierGenerator(slopeIntercept, _wsm);
            else if (angle < 240.0)
                generator = new SWBarrierGenerator(slopeIntercept, _wsm);
            else if (angle < 300.0)
                generator = new SBarrierGenerator(slopeIntercept, _wsm);
            else
                generator = new SEBarrierGenerator(slopeIntercept, _wsm);

            Stack<HexVertex> edges = new Stack<HexVertex>();
            foreach (HexVertex hv in generator.Generate(hv0, hv1))
            {
                if (hv.Hex > 0 && hv.Hex <= grid.HexCount)
                    edges.Push(hv);
            }
            return edges;
        }

        #endregion
    }
}
