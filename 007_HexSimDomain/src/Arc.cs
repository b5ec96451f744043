/*
 * Stores a pair of integer endpoints and a string-to-string map of attribute values. Each key is
 * added once and later read back by key, and ToString joins the endpoints and values into one
 * string.
 */
namespace HexSimDomain
{
using System.Collections.Generic;
using System.Text;
class Arc
{
    private int _source;
    private int _target;
    private Dictionary<string, string> _mapValues;

    public int Source
        {
            get { return _source; }
        }
    public int Target
        {
            get { return _target; }
        }
    public List<string> MapKeys
        {
            get
            {
                // Returns a new list on each call, so callers can change it without changing the
                // map.
                return new List<string>( _mapValues.Keys);
            }
        }

    public Arc(int source, int target)
    {
        _source = source;
        _target = target;
        _mapValues = new Dictionary<string,string>();
    }

    public void AddMapValue(string key, string value)
    {
        // Dictionary.Add throws ArgumentException when the key is already present, so each key can
        // be set only once.
        _mapValues.Add(key, value);
    }

    public string GetMapValue(string key)
    {
        // Throws KeyNotFoundException if the key was never added.
        return _mapValues[key];
    }

    public override string ToString()
    {
        StringBuilder buf = new StringBuilder();
        // Nothing separates the appended parts: source 1 with target 23 and source 12 with target
        // 3 both produce "123". Keys are left out, and values come in the dictionary's own
        // enumeration order.
        buf.Append(_source);
        buf.Append(_target);
        foreach (string key in _mapValues.Keys)
        {
            buf.Append(_mapValues[key]);
        }
        return buf.ToString();
    }
}
}
