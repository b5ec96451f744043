/*
 * Tags properties with a GlobalDataType value and uses reflection to find which properties of an
 * object carry a given tag. GetAttributedProperties walks the properties of the object's runtime
 * type and passes each one to HasAttribute, which compares each attached attribute's Type with the
 * requested value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace HexSimDomain
{
    public class GlobalDataAttribute : System.Attribute
    {
        /// <summary>
        /// Set only by the constructor and compared by HasAttribute.
        /// </summary>
        private GlobalDataType _type;
        public GlobalDataType Type { get { return _type; } }

        public GlobalDataAttribute(GlobalDataType type)
        {
            _type = type;
        }
        /// <summary>
        /// Determines which properties in an object implement the type of attribute defined in the 
        /// function call.
        /// </summary>
        /// <param name="curObj"></param>
        /// <param name="findType"></param>
        /// <returns></returns>
        public static List<PropertyInfo> GetAttributedProperties(Object curObj, GlobalDataType findType)
        {
            List<PropertyInfo> ret = new List<PropertyInfo>();

            // A null object gives an empty list rather than an exception.
            if (curObj != null)
            {
                BindingFlags attribFinding = (BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
                // GetType returns the runtime type, so a derived object's own properties are
                // included.
                Type global = curObj.GetType();
                // Only public instance properties are scanned, so static and non-public properties
                // never match.
                PropertyInfo[] properties = global.GetProperties(attribFinding);
                foreach (PropertyInfo info in properties)
                {
                    if (GlobalDataAttribute.HasAttribute(info, findType))
                    {
                        ret.Add(info);
                    }
                }
            }

            return ret;
        }
        public static bool HasAttribute(PropertyInfo pInfo, GlobalDataType findType)
        {
            if (pInfo != null)
            {
                // Returns true at the first attribute whose Type equals findType; a null property
                // or no match gives false.
                Attribute[] atts = System.Attribute.GetCustomAttributes(pInfo, typeof(GlobalDataAttribute));
                foreach (Attribute att in atts)
                {
                    GlobalDataAttribute gdAtt = att as GlobalDataAttribute;
                    if (gdAtt != null && gdAtt.Type == findType)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
