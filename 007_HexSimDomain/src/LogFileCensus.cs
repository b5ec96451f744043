/*
 * Holds one individual's census values for a replicate, time step and population, set once in the
 * constructor and read back through properties. WriteRecord prints them as a row lined up under
 * the header from WriteHeader. Only the step, individual ID, trait values and site are written;
 * the other fields are kept but not printed.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace HexSimDomain
{
    public class LogFileCensus : ILogFileRecord
    {
        private uint _rep;
        private uint _step;
        private uint _popId;
        private uint _indivId; // for identifying this instance across log files
        private List<uint> _traitValues; // list of traits
        private string _genome;
        private uint _site;
        private string _eventName;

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

        public uint IndivId
        {
            get { return _indivId; }
        }

        public List<uint> TraitValues
        {
            get { return _traitValues; }
        }

        public string Genome
        {
            get { return _genome; }
        }

        public uint Site
        {
            get { return _site; }
        }

        public LogFileCensus(uint rep, uint step, uint popId, uint indivId, List<uint> traitValues, string genome, uint site, string eventname)
        {
            _rep = rep;
            _step = step;
            _popId = popId;
            _indivId = indivId;
            // The caller's list is stored by reference, so later changes to it show up in
            // TraitValues and in rows written afterwards.
            _traitValues = traitValues;
            _genome = genome;
            _site = site;
            _eventName = eventname;
        }

        public static void WriteHeader(TextWriter writer)
        {
            writer.WriteLine("  Time Step,      Indiv ID,   Traits,      Reach");
        }
        public void WriteRecord(TextWriter writer)
        {
            writer.Write(string.Format("{0,10}, {1,10},", _step, _indivId));
            // Each trait is followed by a comma, so [3, 7] gives "3,7," and an empty list gives an
            // empty string. The result is right-aligned in 40 characters; a longer string is not
            // cut but pushes the site column right.
            string str = "";
            for (int i = 0; i < _traitValues.Count; i++)
            {
                str += _traitValues[i];
                str += ",";
            }
            writer.WriteLine(string.Format("{0,40} {1, 20}", str, _site));
        }

    }
}
