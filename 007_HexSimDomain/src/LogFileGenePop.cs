/*
 * Holds one individual's genome for a replicate, step and population, and writes it in three text
 * layouts. Every writer reads the genome string the same way. It splits on ')', skips empty
 * pieces, drops the first character of each piece and parses the two space-separated unsigned
 * integers that remain as a pair. WriteRecord prints the pairs one-based after a trait label,
 * WriteArlequinRecords splits each pair across two lines, and WriteStructureRecords keeps each
 * pair on one line. An empty genome gives only the label line in WriteRecord and nothing in the
 * other two.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace HexSimDomain
{
    public class LogFileGenePop : ILogFileRecord
    {
        private uint _rep;
        private uint _step;
        private uint _popId;
        private uint _id;
        private ulong _traitIndex;
        private string _genome;

        public uint Replicate
        {
            get { return _rep; }
        }

        public uint Step
        {
            get { return _step; }
        }
        public uint PopId
        {
            get { return _popId; }
        }

        public uint Id
        {
            get { return _id; }
        }

        public ulong TraitIndex
        {
            get { return _traitIndex; }
        }

        public string Genome
        {
            get { return _genome; }
        }

        public LogFileGenePop(uint rep, uint step, uint popId, uint id, ulong traitIndex, string genome)
        {
            _rep = rep;
            _step = step;
            _popId = popId;
            _id = id;
            _traitIndex = traitIndex;
            _genome = genome;
        }

        public void WriteRecord(TextWriter writer)
        {

        }

        public void WriteRecord(TextWriter writer, uint key)
        {
            // The key is zero-padded to three digits and the ID to ten, so key 5 and ID 42 give
            // "Trait 005 (0000000042),".
            writer.Write(string.Format("Trait {0,3:D3} ({1,10:D10}),",
                key, _id));

            if (_genome != "")
            {
                // For example "(0 1)(2 3)" splits into "(0 1", "(2 3" and a trailing empty piece,
                // which the check below skips.
                string[] posArray = _genome.Split(new char[] { ')' });
                foreach (string posString in posArray)
                {
                    if (posString != "")
                    {
                        // Substring(1) removes the opening character. If a piece lacks two numeric
                        // tokens, uint.Parse throws or pos[1] is out of range, and the line is
                        // left partly written.
                        string[] pos = posString.Substring(1).Split(new char[] { ' ' });
                        uint l = uint.Parse(pos[0]);
                        uint p = uint.Parse(pos[1]);
                        // Values are shifted up by one and zero-padded to three digits, so the
                        // pair 0 and 1 becomes " 001002".
                        writer.Write(string.Format(" {0,3:D3}{1,3:D3}",
                            l + 1, p + 1));
                    }
                }
            }

            writer.WriteLine();
        }

        public void WriteArlequinRecords(TextWriter writer, uint key)
        {
            if (_genome != "")
            {
                StringBuilder pos1 = new StringBuilder();
                StringBuilder pos2 = new StringBuilder();

                // The first line holds the ID in six columns, a fixed 1 and then each first value.
                // The second line starts with a blank prefix in place of that and holds each
                // second value. Both keep the values zero-based, unlike WriteRecord.
                pos1.Append(string.Format("        {0,6}    1       ", _id));
                pos2.Append("                          ");

                string[] posArray = _genome.Split(new char[] { ')' });
                foreach (string posString in posArray)
                {
                    if (posString != "")
                    {
                        string[] pos = posString.Substring(1).Split(new char[] { ' ' });
                        uint l = uint.Parse(pos[0]);
                        uint p = uint.Parse(pos[1]);
                        pos1.Append(string.Format(" {0}", l));
                        pos2.Append(string.Format(" {0}", p));
                    }
                }

                writer.WriteLine(pos1.ToString());
                writer.WriteLine(pos2.ToString());
            }
        }

        public void WriteStructureRecords(TextWriter writer, ulong key)
        {
            if (_genome != "")
            {
                StringBuilder pos = new StringBuilder();

                // One line per individual: the ID right-aligned in six columns, the key, then each
                // pair as two zero-based values. For example ID 42, key 3 and "(0 1)" give "    42
                // 3 0 1".
                pos.Append(string.Format("{0,6}", _id));
                pos.Append(string.Format(" {0}", key));

                string[] posArray = _genome.Split(new char[] { ')' });
                foreach (string posString in posArray)
                {
                    if (posString != "")
                    {
                        string[] position = posString.Substring(1).Split(new char[] { ' ' });
                        uint l = uint.Parse(position[0]);
						uint p = uint.Parse(position[1]);
                        pos.Append(string.Format(" {0} {1}", l, p));
                    }
                }

                writer.WriteLine(pos.ToString());
            }
        }
    }
}
