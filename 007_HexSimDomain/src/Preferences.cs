using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// Holds preferences nested as owner, then item, then name to value, stored as XML. It also
    /// exposes a static XML element that the static XPath lookups query.
    /// </summary>
    public class Preferences
    {
        public static XmlElement _thePreferences = null;
        private Dictionary<string, Dictionary<string, Dictionary<string, string>>> _preferences;

        public static XmlElement ThePreferences
        {
            get { return Preferences._thePreferences; }
            set { Preferences._thePreferences = value; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Preferences()
        {
            _preferences = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
        }

        /// <summary>
        /// Method to add the name-value pair to the list of preferences 
        /// with the specified owner and item as specified.
        /// </summary>
        /// <param name="owner">Owner of the item.</param>
        /// <param name="item">Name of the item.</param>
        /// <param name="name">Name of preference value.</param>
        /// <param name="value">Value of the preference.</param>
        public void AddPreference(string owner, string item, string name, string value)
        {
            if (!_preferences.ContainsKey(owner))
                _preferences.Add(owner, new Dictionary<string, Dictionary<string, string>>());
            Dictionary<string, Dictionary<string, string>> items = _preferences[owner];

            if (!items.ContainsKey(item))
                items.Add(item, new Dictionary<string, string>());
            Dictionary<string, string> pairs = items[item];

            // Dictionary.Add throws if the name already exists for this owner and item. Values are
            // not overwritten.
            pairs.Add(name, value);
        }

        /// <summary>
        /// Method to return a value associated with the specified
        /// owner and item and name.
        /// </summary>
        /// <param name="owner">Owner of the item.</param>
        /// <param name="item">Name of the item.</param>
        /// <param name="name">Name of the value being retrieved.</param>
        /// <returns>Null if not found; value if found.</returns>
        public string GetPreference(string owner, string item, string name)
        {
            // A missing owner, item or name all return null. Nothing throws for absent keys.
            if (!_preferences.ContainsKey(owner))
                return null;
            Dictionary<string, Dictionary<string, string>> items = _preferences[owner];

            if (!items.ContainsKey(item))
                return null;
            Dictionary<string, string> pairs = items[item];
            if (!pairs.ContainsKey(name))
                return null;
            return pairs[name];
        }

        /// <summary>
        /// Method to write the list of preferences to the output stream
        /// provided as an XML document.
        /// </summary>
        /// <param name="writer">Output stream to write to.</param>
        public void WritePreferences(TextWriter writer)
        {
            // Produces a preferences root with nested entry elements (owner, then item) holding
            // preference elements with name and value attributes. This matches the shape
            // ReadPreferences parses.
            XmlTextWriter wtr = new XmlTextWriter(writer);
            wtr.Formatting = Formatting.Indented;
            wtr.WriteStartDocument();
            wtr.WriteStartElement("preferences");

            foreach (string owner in _preferences.Keys)
            {
                wtr.WriteStartElement("entry");
                wtr.WriteAttributeString("name", owner);
                foreach (string item in _preferences[owner].Keys)
                {
                    wtr.WriteStartElement("entry");
                    wtr.WriteAttributeString("name", item);
                    foreach (string name in _preferences[owner][item].Keys)
                    {
                        wtr.WriteStartElement("preference");
                        wtr.WriteAttributeString("name", name);
                        wtr.WriteAttributeString("value", _preferences[owner][item][name]);
                        wtr.WriteEndElement();
                    }
                    wtr.WriteEndElement();
                }
                wtr.WriteEndElement();
            }
            wtr.WriteEndElement();
            wtr.WriteEndDocument();
            // Closing the XML writer also closes the TextWriter passed in.
            wtr.Close();
        }

        /// <summary>
        /// Method to read a preferences file.
        /// </summary>
        /// <param name="fullName">Full name of the file.</param>
        /// <returns>Method result instance indicating status.</returns>
        public MethodResult ReadPreferences(string fullName)
        {
            // A missing file is success, and the current preferences are left as they are.
            if (File.Exists(fullName))
            {
                FileStream fsRdr = new FileStream(fullName, FileMode.Open);

                // The stream is handed on and is closed when the read returns.
                using (StreamReader rdr = new StreamReader(fsRdr))
                    return ReadPreferences(rdr);
            }
            else
            {
                // No file, no need to drag along the baggage, provide preferences,
                // just stock
                return new MethodResult(true);
            }
        }


        /// <summary>
        /// Method to read the preferences from an XML formatted stream.
        /// </summary>
        /// <param name="inStream">Stream to read data from.</param>
        /// <returns>Method result instance indicating status.</returns>
        public MethodResult ReadPreferences(TextReader inStream)
        {
            // Existing preferences are cleared first, so a failed read leaves only what was parsed
            // before the failure.
            _preferences.Clear();

            try
            {
                XmlDocument xDoc = new XmlDocument();
                // No resolver is set, so external DTDs and entities referenced in the file are not
                // fetched.
                xDoc.XmlResolver = null;
                xDoc.Load(inStream);

                // A missing root element gives null here, and the NullReferenceException that
                // follows is reported as a read failure.
                XmlNode xPrefs = xDoc["preferences"];
                foreach (XmlNode xOwner in xPrefs.SelectNodes("entry"))
                {
                    string owner = XMLutil.GetAttributeAsString(xOwner, "name");
                    Dictionary<string, Dictionary<string, string>> itemDict =
                        new Dictionary<string, Dictionary<string, string>>();
                    // A duplicate owner, item or name in the file throws from Add, and the read
                    // fails.
                    _preferences.Add(owner, itemDict);
                    foreach (XmlNode xItem in xOwner.SelectNodes("entry"))
                    {
                        string item = XMLutil.GetAttributeAsString(xItem, "name");
                        Dictionary<string, string> pairs = new Dictionary<string, string>();
                        itemDict.Add(item, pairs);
                        foreach (XmlNode xPref in xItem.SelectNodes("preference"))
                        {
                            string name = XMLutil.GetAttributeAsString(xPref, "name");
                            string value = XMLutil.GetAttributeAsString(xPref, "value");

                            pairs.Add(name, value);
                        }
                    }
                }
            }
            catch
            {
                return new MethodResult(false, "Preference File Read Failed");
            }

            return new MethodResult(true);
        }

        /// <summary>
        /// Returns an empty string, never null, when there is no preferences element, no match, or
        /// the match is not an element.
        /// </summary>
        public static string GetPreference(string xpath)
        {
            if (Preferences.ThePreferences == null)
                return "";
            XmlNode xnode = Preferences.ThePreferences.SelectSingleNode(xpath);
            if (xnode == null)
                return "";
            if (!(xnode is XmlElement))
                return "";
            XmlElement pref = (XmlElement)xnode;
            // InnerText concatenates all descendant text, not just an attribute value.
            return pref.InnerText;
        }

        /// <summary>
        /// Same lookup as GetPreference, but returns null on failure and returns the element
        /// itself.
        /// </summary>
        public static XmlElement GetPreferenceElement(string xpath)
        {
            if (Preferences.ThePreferences == null)
                return null;
            XmlNode xnode = Preferences.ThePreferences.SelectSingleNode(xpath);
            if (xnode == null)
                return null;
            if (!(xnode is XmlElement))
                return null;
            XmlElement pref = (XmlElement)xnode;
            return pref;
        }
    }
}
