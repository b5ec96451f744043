using System;
using System.Collections.Generic;
using System.Xml;


namespace HexSimDomain
{
    /// <summary>
    /// Named collection of the affinities of a population, kept sorted by name. Like Accumulators,
    /// affinities are edited through clones and stored back with SetValue or ReplaceOrSetValue.
    /// </summary>
    public class Affinities
    {
        public delegate void ChangedEventHandler(object sender, DependencyChangedEventArgs e);
        public event ChangedEventHandler Changed;

        protected virtual void OnChanged(DependencyChangedEventArgs e)
        {
            if (Changed != null) Changed(this, e);
        }

        public delegate void RenamedEventHandler(object sender, RenamedEventArgs e);
        public event RenamedEventHandler Renamed;

        protected virtual void OnRenamed(RenamedEventArgs e)
        {
            if (Renamed != null) Renamed(this, e);
        }

        private SortedList<string, AffinityInfo> _affinities;

        public Affinities()
        {
            _affinities = new SortedList<string, AffinityInfo>();
        }

        public int Count { get { return _affinities.Count; } }

        public string[] AffinityNames
        {
            get
            {
                List<string> l = new List<string>(_affinities.Keys);
                return l.ToArray();
            }
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing.
        /// </summary>
        public AffinityInfo this[string name]
        {
            get
            {
                if (_affinities.ContainsKey(name))
                    return _affinities[name];
                return null;
            }
        }

        public bool Contains(string affinityName)
        {
            return _affinities.ContainsKey(affinityName);
        }

        /// <summary>
        /// Names of the affinities of one subtype, in name order.
        /// </summary>
        public string[] GetAffinityNames(AffinityInfo.AffinitySubType subType)
        {
            List<string> names = new List<string>();
            foreach (AffinityInfo info in _affinities.Values)
            {
                if (info.SubType == subType)
                    names.Add(info.Name);
            }
            return names.ToArray();
        }

        public MethodResult IsAffinitySubType(string affinityName, AffinityInfo.AffinitySubType subType)
        {
            MethodResult result = new MethodResult(true);
            if (!Contains(affinityName))
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("No affinity named \"{0}\" exists in the current population.", affinityName));
            }
            else if (_affinities[affinityName].SubType != subType)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Affinity \"{0}\" is not of type \"{1}\".",
                    affinityName, AttributeUtils.GetDescription(subType)));
            }
            return result;
        }

        public AffinityInfo GetClone(string affinityName)
        {
            if (Contains(affinityName))
                return (AffinityInfo)_affinities[affinityName].Clone();
            return null;
        }

        /// <summary>
        /// Adds or overwrites by info.Name; Changed is skipped when the affinity is new.
        /// </summary>
        public void SetValue(AffinityInfo info, bool newAffinity)
        {
            _affinities[info.Name] = info;
            if (!newAffinity)
                OnChanged(new DependencyChangedEventArgs(ChangeType.AffinityValueChange, info.Name, info.Name));
        }

        /// <summary>
        /// When targetName exists its entry is replaced by info, stored under info.Name; Renamed
        /// fires first when the name changed, then Changed.
        /// </summary>
        public void ReplaceOrSetValue(string targetName, AffinityInfo info, bool newAffinity)
        {
            if (Contains(targetName))
            {
                _affinities.Remove(targetName);
                _affinities[info.Name] = info;
                if (targetName != info.Name)
                {
                    OnRenamed(new RenamedEventArgs(targetName, info.Name));
                    OnChanged(new DependencyChangedEventArgs(ChangeType.AffinityRename, targetName, info.Name));
                }
                else
                    OnChanged(new DependencyChangedEventArgs(ChangeType.AffinityValueChange, info.Name, info.Name));
            }
            else
            {
                SetValue(info, newAffinity);
            }
        }

        /// <summary>
        /// Changed fires only when something was actually removed.
        /// </summary>
        public void Remove(string affinityName)
        {
            if (Contains(affinityName))
            {
                _affinities.Remove(affinityName);
                OnChanged(new DependencyChangedEventArgs(ChangeType.AffinityDelete, affinityName, null));
            }
        }

        /// <summary>
        /// Rejects an empty name or one holding a character that cannot be written into the XML.
        /// </summary>
        public static MethodResult IsValidNameText(string name)
        {
            MethodResult result = new MethodResult(true);
            if (string.IsNullOrEmpty(name))
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Affinity name cannot be left unspecified.");
            }
            else if (name.IndexOfAny(XMLutil.FORBIDDEN_XML_CHARS) >= 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("The specified name \"{0}\" contains one or more invalid characters.\nPlease provide a name without any of the following:  {1}", name, XMLutil.ForbiddenXmlAsString()));
            }
            return result;
        }

        /// <summary>
        /// Checks for empty, invalid characters, then a duplicate, and returns the first failure.
        /// </summary>
        public MethodResult IsValidNewName(string newName)
        {
            MethodResult result = IsValidNameText(newName);
            if (result && Contains(newName))
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("The specified name \"{0}\" is already in use.\nPlease provide a unique name.", newName));
            }
            return result;
        }

        /// <summary>
        /// Replaces all affinities with the &lt;affinity&gt; children of node; a null node leaves
        /// the collection empty. No events fire.
        /// </summary>
        public void XMLInitialization(XmlNode node)
        {
            _affinities.Clear();
            if (node == null)
                return;

            foreach (XmlNode affNode in node.SelectNodes("affinity"))
            {
                AffinityInfo info = new AffinityInfo(affNode);
                _affinities[info.Name] = info;
            }
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            // Nothing is written when empty, as for accumulators.
            if (Count < 1)
                return;
            xmlw.WriteStartElement("affinities");
            foreach (AffinityInfo info in _affinities.Values)
                info.XMLOutput(xmlw);
            xmlw.WriteEndElement();
        }

        public MethodResult ValidForSimulation()
        {
            MethodResult result = new MethodResult(true);
            foreach (AffinityInfo info in _affinities.Values)
                result.AND(info.ValidForSimulation());
            return result;
        }
    }
}
