using System;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// The format version and derivation history read from a .hxn file.
    /// </summary>
    public class HexMapContext
    {
        private uint _version;
        private HexMapHistory _history;

        public uint Version
        {
            get { return _version; }
        }

        public HexMapHistory History
        {
            get { return _history; }
        }

        private HexMapContext(uint version, HexMapHistory history)
        {
            _version = version;
            _history = history;
        }

        /// <summary>
        /// Reads the header and history of a .hxn file. Returns null when the file cannot be read
        /// or is not a hexmap. A file of an unsupported version, or with no history, gives an
        /// empty history.
        /// </summary>
        public static HexMapContext GetContext(string hxnPath)
        {
            try
            {
                using (BinaryReader br = new BinaryReader(new FileStream(hxnPath, FileMode.Open, FileAccess.Read)))
                {
                    HexMap hexMap = new HexMap();
                    MethodResult mr = hexMap.ReadHxnHeader(br);
                    if (hexMap.Version == 0)
                        return null;
                    HexMapHistory hist = new HexMapHistory();
                    if (mr)
                    {
                        // Skip the HexCount + 1 scores to reach the history.
                        GridDimensions griddims = new GridDimensions(hexMap.Rows, hexMap.Columns, hexMap.Narrow);
                        br.BaseStream.Seek((griddims.HexCount + 1) * 4, SeekOrigin.Current);
                        if (!hist.ReadHistory(br))
                            hist = new HexMapHistory();
                    }
                    return new HexMapContext(hexMap.Version, hist);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
