/*
 * Pairs a string label with a string-to-string map of attribute values. Each key is added once and
 * read back by key, and ToString concatenates the label and the values.
 */
namespace HexSimDomain
{
using System.Collections.Generic;
using System.Text;

class Node
{
    private string _label;
    private Dictionary<string, string> _mapValues;

    public string Label
    {
        get { return _label; }
    }
    public List<string> MapKeys
    {
        get
        {
            // Returns a new list each time, so changing it leaves the map as it is.
            return new List<string>(_mapValues.Keys);
        }
    }

    public Node(string label)
    {
        _label = label;
        _mapValues = new Dictionary<string, string>();
    }

    public void AddMapValue(string key, string value)
    {
        // A key that is already present makes Dictionary.Add throw ArgumentException.
        _mapValues.Add(key, value);
    }

    public string GetMapValue(string key)
    {
        // Throws KeyNotFoundException for a key that was never added.
        return _mapValues[key];
    }

    public override string ToString()
    {
        StringBuilder buf = new StringBuilder();
        // The label and values are joined with no separator and without keys, in the dictionary's
        // enumeration order.
        buf.Append(_label);
        foreach (string key in _mapValues.Keys)
        {
            buf.Append(_mapValues[key]);
        }
        return buf.ToString();
    }
}
}
