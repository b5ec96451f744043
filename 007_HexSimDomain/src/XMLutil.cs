/*
 * Reads typed values from child elements and attributes of scenario XML nodes, trimming the text
 * and parsing numbers with the invariant culture. It writes booleans and numbers back as invariant
 * text, so files load the same under any machine locale. Required lookups throw HexSimException
 * naming the element when the child or attribute is missing, while overloads with a default return
 * the default instead. Booleans go through one lenient shared parser, and saved files can be
 * searched for an element by path and name.
 */
using System;
using System.Globalization;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Reads typed values from scenario XML nodes and writes values as culture-invariant text.
    /// </summary>
    public static class XMLutil
    {
        // Characters refused in names that are written into the scenario XML.
        public static readonly char[] FORBIDDEN_XML_CHARS = { '<', '>', '&', '"', '\'' };

        public static string ForbiddenXmlAsString()
        {
            // The characters come out separated by spaces, as < > & " ', ready for use in
            // messages.
            return String.Join(" ", Array.ConvertAll(FORBIDDEN_XML_CHARS, c => c.ToString()));
        }

        public static MethodResult ConfirmNodeName(XmlNode node, string name)
        {
            MethodResult result = new MethodResult(true);
            // A null node fails the same way as a wrong name, and the message shows an empty found
            // name.
            if (node == null || node.Name != name)
            {
                result.Status = false;
                result.Text = String.Format("Expected the XML element \"{0}\" but found \"{1}\".",
                    name, node == null ? "" : node.Name);
            }
            return result;
        }

        #region Elements -------------------------------

        public static XmlNode GetSubNode(XmlNode node, string name)
        {
            // This returns null when there is no such child element, unlike GetString, which
            // throws.
            return node[name];
        }

        public static string GetString(XmlNode node)
        {
            return node.InnerText;
        }

        public static string GetString(XmlNode node, string child)
        {
            XmlNode sub = node[child];
            // A missing element is an error in the file, so the read fails.
            if (sub == null)
                throw new HexSimException(String.Format("The XML element \"{0}\" has no \"{1}\" element.", node.Name, child));
            return sub.InnerText;
        }

        public static double GetDouble(XmlNode node, string child)
        {
            // With the invariant culture, "0.5" parses the same under every machine locale.
            // Malformed text throws FormatException, and a missing element throws from GetString
            // first.
            return Double.Parse(GetString(node, child).Trim(), CultureInfo.InvariantCulture);
        }

        public static float GetFloat(XmlNode node, string child)
        {
            return Single.Parse(GetString(node, child).Trim(), CultureInfo.InvariantCulture);
        }

        public static bool GetBool(XmlNode node, string child)
        {
            return ParseBool(GetString(node, child));
        }

        public static int GetInt32(XmlNode node, string child)
        {
            return Int32.Parse(GetString(node, child).Trim(), CultureInfo.InvariantCulture);
        }

        public static uint GetUInt32(XmlNode node, string child)
        {
            // A negative value such as "-1" fails with OverflowException.
            return UInt32.Parse(GetString(node, child).Trim(), CultureInfo.InvariantCulture);
        }

        public static object GetEnum(XmlNode node, string child, Type enumType)
        {
            // Enum.Parse matches member names case-sensitively and also accepts a numeric string,
            // even one that names no member.
            return Enum.Parse(enumType, GetString(node, child).Trim());
        }

        /// <summary>
        /// Loads the file and returns the first element at the path (searched anywhere in the
        /// document), or null when the file has none.
        /// </summary>
        public static XmlNode GetSavedElement(string file, string elementPath)
        {
            XmlDocument doc = new XmlDocument();
            // The whole file is loaded on every call, so repeated lookups read it again.
            doc.Load(file);
            return doc.SelectSingleNode("//" + elementPath);
        }

        /// <summary>
        /// As above, but returns the element whose "name" child element equals nameKey.
        /// </summary>
        public static XmlNode GetSavedElement(string file, string elementPath, string nameKey)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlNode node in doc.SelectNodes("//" + elementPath))
            {
                // The first element whose name child's text equals nameKey exactly is returned;
                // elements without a name child are skipped.
                if (node["name"] != null && node["name"].InnerText == nameKey)
                    return node;
            }
            return null;
        }

        #endregion

        #region Attributes -------------------------------

        public static string GetAttributeAsString(XmlNode node, string attr)
        {
            XmlAttribute a = node.Attributes[attr];
            if (a == null)
                throw new HexSimException(String.Format("The XML element \"{0}\" has no \"{1}\" attribute.", node.Name, attr));
            return a.Value;
        }

        public static int GetAttributeAsInt32(XmlNode node, string attr)
        {
            return Int32.Parse(GetAttributeAsString(node, attr).Trim(), CultureInfo.InvariantCulture);
        }

        public static int GetAttributeAsInt32(XmlNode node, string attr, int defaultValue)
        {
            XmlAttribute a = node.Attributes[attr];
            // The default applies only when the attribute is absent; a present but malformed value
            // still throws.
            return a == null ? defaultValue : Int32.Parse(a.Value.Trim(), CultureInfo.InvariantCulture);
        }

        public static bool GetAttributeAsBool(XmlNode node, string attr, bool defaultValue)
        {
            XmlAttribute a = node.Attributes[attr];
            // A present attribute with unrecognized text such as "yes" yields false, not the
            // default.
            return a == null ? defaultValue : GetAttributeAsBool(a);
        }

        public static bool GetAttributeAsBool(XmlAttribute attr)
        {
            return ParseBool(attr.Value);
        }

        public static double GetAttributeAsDouble(XmlNode node, string attr)
        {
            return Double.Parse(GetAttributeAsString(node, attr).Trim(), CultureInfo.InvariantCulture);
        }

        public static float GetAttributeAsFloat(XmlNode node, string attr)
        {
            return Single.Parse(GetAttributeAsString(node, attr).Trim(), CultureInfo.InvariantCulture);
        }

        public static object GetAttributeAsEnum(XmlNode node, string attr, Type enumType)
        {
            return Enum.Parse(enumType, GetAttributeAsString(node, attr).Trim());
        }

        #endregion

        #region Output -------------------------------

        public static string MakeString(bool value)
        {
            // XmlConvert writes lowercase "true" or "false", which ParseBool reads back.
            return XmlConvert.ToString(value);
        }

        public static string MakeString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string MakeString(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string MakeString(string format, double value)
        {
            // The format applies with invariant separators, so "F2" turns 3.14159 into "3.14".
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        #endregion

        // Accepts what the writers write: "true"/"false" from MakeString, "True"/"False" from
        // bool.ToString, and "1"/"0".
        private static bool ParseBool(string text)
        {
            text = text.Trim();
            // Any other text, such as "yes" or "2", yields false rather than throwing, while
            // "TRUE" counts as true.
            return text == "1" || String.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
