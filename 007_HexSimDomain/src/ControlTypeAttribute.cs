/*
 * Attribute that stores one type-name string, given to the constructor and read back through
 * ControlType.
 */
using System;

namespace HexSimDomain
{
    public class ControlTypeAttribute: System.Attribute
    {
        private string _type;

        public string ControlType { get { return this._type; } }

        public ControlTypeAttribute(string type)
        {
            this._type = type;
        }
    }
}
