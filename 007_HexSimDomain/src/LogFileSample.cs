/*
 * Holds one sampled individual's record for a replicate, step and population, with its trait
 * values and lists of new births and deaths, all set once in the constructor. WriteRecord prints a
 * comma-separated row whose columns follow the order WriteHeader names. The birth and death lists
 * are only exposed through properties and are not written.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace HexSimDomain
{
    public class LogFileSample : ILogFileRecord
    {
        private uint _rep;
        private uint _step;
        private uint _popId;
        private uint _id;
        private List<uint> _traits;

        private List<ulong> _newBirths;
        private List<ulong> _newDeaths;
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

        public uint Id
        {
            get { return _id; }
        }

        public List<uint> Traits
        {
            get { return _traits; }
        }

        public List<ulong> NewBirths
        {
            get { return _newBirths; }
        }

        public List<ulong> NewDeaths
        {
            get { return _newDeaths; }
        }

        public LogFileSample(uint rep, uint step, uint popId, uint Id, List<uint> traits, List<ulong> newBirths, List<ulong> newDeaths, string EventName)
        {
            _rep = rep;
            _step = step;
            _popId = popId;
            _id = Id;
            _traits = traits;
            _newBirths = newBirths;
            _newDeaths = newDeaths;
            _eventName = EventName;
        }

        public static void WriteHeader(TextWriter writer)
        {
            writer.WriteLine("  Replicate,  Time Step, Event Name,        ID,   Pop ID,  Traits");
        }

        public void WriteRecord(TextWriter writer)
        {
            // Each of the five leading fields is right-aligned in ten characters. Longer values,
            // such as a long event name, are not cut and shift the rest of the row.
            writer.Write(string.Format("{0,10}, {1,10}, {2,10}, {3,10}, {4,10}",
                       _rep, _step, _eventName, _id, _popId));

            for (int i = 0; i < _traits.Count; i++)
            {
                // Each trait adds " ,value", so traits [4, 9] append " ,4 ,9". With no traits the
                // row ends at the population ID.
                writer.Write(string.Format(" ,{0}", _traits[i]));
            }
            writer.WriteLine();
        }
    }
}
