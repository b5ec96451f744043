/*
 * Turns reflection metadata into display text. Each overload returns the text of a
 * DescriptionAttribute on a property, a type, an object's runtime type or an enum member, and
 * falls back to a name when there is no attribute. The property, type and object overloads return
 * an empty string for null input.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace HexSimDomain
{
    public class AttributeUtils
    {
        public  static string GetDescription(PropertyInfo pInfo)
        {
            string ret = "";
            if (pInfo != null)
            {
                DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(pInfo, typeof(DescriptionAttribute));
                // Without the attribute, the property's own Name is used.
                ret = attr == null ? pInfo.Name : attr.Description;
            }
            return ret;
        }
        public  static string GetDescription(Type aType)
        {
            string ret = "";
            if (aType != null)
            {

                DescriptionAttribute attr = 
                    (DescriptionAttribute)Attribute.GetCustomAttribute(aType, typeof(DescriptionAttribute));
                if (attr != null)
                {
                    ret = attr.Description;
                }
                else
                {
                    // Type.ToString gives the namespace-qualified name, so splitting on dots keeps
                    // the last part: HexSimDomain.Census becomes Census.
                    string[] names = aType.ToString().Split('.');
                    ret = names[names.Length - 1];
                }
            }
            return ret;
        }
        public  static string GetDescription(object obj)
        {
            string ret = "";
            if (obj != null)
            {

                DescriptionAttribute attr = 
                    (DescriptionAttribute)Attribute.GetCustomAttribute(obj.GetType(), typeof(DescriptionAttribute));
                if (attr != null)
                {
                    ret = attr.Description;
                }
                else
                {
                    // This fallback uses the object's ToString, not its type's name, so it gives
                    // the type name only when ToString is not overridden.
                    string[] names = obj.ToString().Split('.');
                    ret = names[names.Length - 1];
                }
            }
            return ret;
        }

        public static  string GetDescription(System.Enum value)
        {
            // An enum value's ToString is its member name, which finds the declared field that
            // carries the attribute.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
            {
                DescriptionAttribute atrib = attributes[0];
                return atrib.Description;
            }
            else
            {
                return value.ToString();
            }
        }

    }
}
