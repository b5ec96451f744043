/*
 * Holds a scenario's locus definitions in a list ordered by MapLocation, plus a linkage flag.
 * Edits go through SetValue, ReplaceOrAdd and Remove, and each raises Changed so dependents can
 * react. ReplaceOrAdd also raises Renamed when it replaces an existing entry. XMLInitialization
 * rebuilds the list by passing each "locus" node through SetValue, so loaded loci come out sorted
 * and unique by name, and XMLOutput writes them back in that order. Name lookups use exact string
 * equality and stop at the first match.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace HexSimDomain
{
    public class Genetics
    {
        #region data members

        /// <summary>
        /// Kept in ascending MapLocation order by SetValue and ReplaceOrAdd, which also keep names
        /// unique by replacing a same-named entry.
        /// </summary>
        private List<LocusInfo> _loci;
        /// <summary>
        /// Only stored, loaded and saved here; it is false by default and when the XML has no
        /// useLinkage element.
        /// </summary>
        private bool _useLinkage;

        #endregion

        public Genetics()
        {
            _loci = new List<LocusInfo>();
            _useLinkage = false;
        }

        #region events

        public delegate void ChangedEventHandler(Object sender, DependencyChangedEventArgs e);
        /// <summary>
        /// Raised after every SetValue, ReplaceOrAdd and Remove call, carrying the kind of change.
        /// </summary>
        public event ChangedEventHandler Changed;

        public delegate void RenamedEventHandler(Object sender, RenamedEventArgs e);
        /// <summary>
        /// Raised by ReplaceOrAdd with the old and new names when it finds an entry named
        /// targetName.
        /// </summary>
        public event RenamedEventHandler Renamed;

        protected virtual void OnChanged(DependencyChangedEventArgs e)
        {
            if (Changed != null) Changed(this, e);
        }

        protected virtual void OnRenamed(RenamedEventArgs e)
        {
            if (Renamed != null) Renamed(this, e);
        }

        #endregion

        #region accessors

        public int Count { get { return _loci.Count; } }

        /// <summary>
        /// Builds a new array on each get, in map-location order, so changing the array does not
        /// change the loci.
        /// </summary>
        public string[] LociNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (LocusInfo info in _loci)
                {
                    names.Add(info.Name);
                }

                return names.ToArray();
            }
        }

        public bool UseLinkage
        {
            get { return _useLinkage; }
            set { _useLinkage = value; }
        }
        #endregion

        #region methods

        /// <summary>
        /// Unlike the other edits, Clear raises no Changed event.
        /// </summary>
        public void Clear()
        {
            _loci.Clear();
        }

        public bool Contains(string aName)
        {
            foreach (LocusInfo info in _loci)
            {
                if (info.Name == aName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a copy, so edits to it reach the stored list only when passed back through
        /// SetValue. Returns null when no name matches.
        /// </summary>
        public LocusInfo GetClone(string aName)
        {
            foreach (LocusInfo info in _loci)
            {
                if (info.Name == aName)
                {
                    return (LocusInfo)info.Clone();
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetClone, this returns the stored instance itself, or null when the name is
        /// absent.
        /// </summary>
        public LocusInfo this[string name]
        {
            get
            {
                return _loci.Find(delegate(LocusInfo x) { return x.Name == name; });
            }
        }

        /// <summary>
        /// Returns 0 for an unknown name, the same value as a locus that has no alleles.
        /// </summary>
        public int GetNumberOfAlleles(string aName)
        {
            foreach (LocusInfo info in _loci)
            {
                if (info.Name == aName)
                {
                    return info.NumberOfAlleles;
                }
            }

            return 0;
        }

        /// <summary>
        /// Tries NewLocus_1, NewLocus_2 and so on, and returns the first unused name. With
        /// NewLocus_1 and NewLocus_2 taken, it returns NewLocus_3.
        /// </summary>
        public string GetDefaultNewName()
        {
            int i = 1;
            string prefix = "NewLocus";
            string ret = string.Format("{0}_{1}", prefix, i);
            while (Contains(ret))
            {
                ret = string.Format("{0}_{1}", prefix, ++i);
                if (i >= int.MaxValue)
                {
                    throw new HexSimException("Could not create a default name for new Locus");
                }

            }
            return ret;
        }

        /// <summary>
        /// Replaces any locus of the same name, then inserts before the first locus with a greater
        /// MapLocation, or at the end when none is greater, so a replaced locus moves to
        /// its sorted place. Equal map locations keep insertion order: with locations 1, 3, 3, 5, a
        /// new 3 goes before the 5.
        /// </summary>
        public void SetValue(LocusInfo aInfo)
        {
            // The default position is the end. It is reset after a removal because the list is
            // then one shorter.
            int newIndex = _loci.Count;

            for (int i = 0; i < _loci.Count; i++)
            {
                if (_loci[i].Name == aInfo.Name)
                {
                    _loci.RemoveAt(i);
                    newIndex = _loci.Count;
                    break;
                }
            }

            // This search runs after any removal, so the replaced entry does not affect the new
            // position.
            for (int i = 0; i < _loci.Count; i++)
            {
                if (_loci[i].MapLocation > aInfo.MapLocation)
                {
                    newIndex = i;
                    break;
                }
            }

            _loci.Insert(newIndex, aInfo);

            OnChanged(new DependencyChangedEventArgs(ChangeType.LocusValueChanged));
        }

        /// <summary>
        /// Works like SetValue, but the entry to replace is matched by targetName instead of the
        /// new locus's name, so a locus can be renamed and moved in one step. If no entry has
        /// targetName, the locus is only added and no Renamed is raised.
        /// </summary>
        public void ReplaceOrAdd(string targetName, LocusInfo aInfo)
        {
            int newIndex = _loci.Count;
 			for (int i = 0; i < _loci.Count; i++)
            {
                if (_loci[i].Name == targetName)
                {
                    _loci.RemoveAt(i);
                    newIndex = _loci.Count;
					// Raised before the insert, so a listener that reads the list at this point
					// finds neither the old name nor the new one.
					OnRenamed(new RenamedEventArgs(targetName, aInfo.Name));
                    break;
                }
            }

            for (int i = 0; i < _loci.Count; i++)
            {
                if (_loci[i].MapLocation > aInfo.MapLocation)
                {
                    newIndex = i;
                    break;
                }
            }

            _loci.Insert(newIndex, aInfo);
			
            OnChanged(new DependencyChangedEventArgs(ChangeType.LocusValueChanged));
        }

        public void Remove(string aName)
        {
            for (int i = 0; i < _loci.Count; i++)
            {
                if (_loci[i].Name == aName)
                {
                    _loci.RemoveAt(i);
                    break;
                }
            }

            // LocusDelete is raised with the name even when no locus matched.
            OnChanged(new DependencyChangedEventArgs(ChangeType.LocusDelete, aName, null));
        }

        public void XMLInitialization(XmlNode node, Scenario theScenario)
        {
            if (node["useLinkage"] != null)
            {
                _useLinkage = XMLutil.GetBool(node, "useLinkage");
            }
            else
            {
                _useLinkage = false;
            }

            XmlNodeList loci = node.SelectNodes("locus");
            // Clearing first means that loading replaces the loci rather than merging with them.
            _loci.Clear();
            for (int i=0; i<loci.Count; i++)
            {
                XmlNode locNode = loci[i];
                LocusInfo info = new LocusInfo(locNode);
                // The scenario is set before SetValue, so Changed listeners see a complete locus.
                info.TheScenario = theScenario;
                // Going through SetValue makes file order irrelevant: loci end up sorted by
                // MapLocation, a later duplicate name replaces the earlier one, and one Changed is
                // raised per locus.
                SetValue(info);
            }
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            // Write out an element for each locus
            xmlw.WriteStartElement("genetics");
            // The output wraps useLinkage and each locus, in stored order, in a "genetics"
            // element; each LocusInfo writes its own element.
            xmlw.WriteElementString("useLinkage", XMLutil.MakeString(_useLinkage));
            foreach (LocusInfo loc in _loci)
            {
                loc.XMLOutput(xmlw);
            }
            xmlw.WriteEndElement();
        }
        /// <summary>
        /// Intended to be used when the user is defining a new name.
        /// </summary>
        /// <param name="newName"></param>
        /// <returns></returns>
        public MethodResult IsValidNewName(string newName)
        {
            // The checks run in order and stop at the first failure: empty or null, already in
            // use, then forbidden XML characters. An existing name fails the second check and gets
            // only that message.
            MethodResult result = new MethodResult(newName != null && newName != "");

            if (!result)
            {
                result.Text = "No name specified.";
                return result;
            }
            result.Status = !Contains(newName);
            if (!result)
            {
                result.Text = string.Format("The specified name \"{0}\" is already in use.\nPlease provide a unique name.", newName);
                return result;
            }
            int indexOfBadTrait = newName.IndexOfAny(XMLutil.FORBIDDEN_XML_CHARS);
            result.Status = indexOfBadTrait < 0;
            if (!result)
            {
                result.Text = string.Format("The specified name \"{0}\" contains one or more invalid characters.\nPlease provide a name without any of the following:  {1}", newName, XMLutil.ForbiddenXmlAsString());
                return result;
            }

            return result;
        }

        public MethodResult ValidForSimulation()
        {
            // Starts as true and ANDs in each locus's result, so an empty list passes.
            MethodResult result = new MethodResult(true);

            foreach (LocusInfo info in _loci)
            {
                result.AND(info.ValidForSimulation());
            }
            return result;
        }
        public MethodResult ValidForSimulation(string locusName)
        {
            LocusInfo info = null;
            foreach (LocusInfo inf in _loci)
            {
                if (inf.Name == locusName)
                {
                    info = inf;
                    break;
                }
            }
            // A missing locus gives a failing result with a not-found message; otherwise the
            // locus's own result replaces this one.
            MethodResult result = new MethodResult(info != null, "", string.Format("Locus {0} not found.", locusName));
            if (result)
            {
                result = info.ValidForSimulation();
            }
            return result;
        }
        #endregion
    }
}
