/*
 * Keeps a population's accumulators in a list sorted by name, so name lists, XML output and
 * validation all run in name order. Editing works by copy: a caller takes a clone with GetClone,
 * changes it, and writes it back with SetValue or ReplaceOrSetValue, which raise the Changed event
 * and, for a replace, also the Renamed event. XMLInitialization rebuilds the whole set from XML
 * without raising events. The validation methods ask each accumulator to check itself and merge
 * the results.
 */
using System;
using System.Collections.Generic;
using System.Xml;


namespace HexSimDomain
{
/// <summary>
/// Named collection of the accumulators of a population. Accumulators are edited through clones
/// so that parameters can be changed without altering the original values.
/// </summary>
public class Accumulators
{
    /// <summary>
    /// Raised on delete, on a value change of an existing accumulator and on replace; loading from
    /// XML and RenameParentTrait raise nothing.
    /// </summary>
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

    //accumulators sorted by name.
    private SortedList<string, AccumulatorInfo> _accumulators; 
    
    public int Count {get {return _accumulators.Count;}} 
    /// <summary>
    /// Builds a new array on each call, in sorted key order, so changing the array leaves the
    /// collection unchanged.
    /// </summary>
    public string[] AccumulatorNames { get {
        	List<string> l = new List<string>(_accumulators.Keys);
	        return l.ToArray();
        } 
    } 

    /// <summary>The population that owns these accumulators</summary>
    private PopParameters _pop;
    public PopParameters Population { get { return _pop; } } 
   
    public Accumulators(PopParameters pop) 
    {
        _pop = pop;
        _accumulators = new SortedList<string, AccumulatorInfo>();
    } // constructor 

   public bool Contains(string accumulatorName) 
   { 
		return _accumulators.ContainsKey(accumulatorName);
   } // Contains
   
   /// <summary>
   /// An unknown name returns null instead of throwing; a known name returns the stored instance,
   /// not a clone.
   /// </summary>
   public  AccumulatorInfo  this[string name]
   { 
	   get
       {
		   if ( _accumulators.ContainsKey(name) )
           {
			   return _accumulators[name];
           }
           return null;
       } // get
   }

   /// <summary>
   /// No event is raised when the name is not present.
   /// </summary>
   public void Remove(string accumulatorName) 
   {
		if (Contains(accumulatorName)) 
        {
			_accumulators.Remove(accumulatorName);
            OnChanged(new DependencyChangedEventArgs(ChangeType.AccumulatorDelete,null, null));
        }
   } // Remove

    /// <summary>
    /// To facilitate editing of parameters by the GUI affinity editor clone an instance then change the values. Use the 
    /// SetValue call to replace the orginal when done with editing.
    ///  Never use this accumulators imstance directly. use the clone only.
    /// </summary>
    /// <param name="accumulatorName"></param>
    /// <returns></returns>
   public AccumulatorInfo GetClone(string accumulatorName) {
		if (Contains(accumulatorName)) 
        {
			return  (AccumulatorInfo) _accumulators[accumulatorName].Clone();
        }
        return null;
   } // GetClone

   /// <summary>
   /// Stores info under its own Name, replacing any entry with that name. Passing newAccumulator as
   /// true suppresses the Changed event.
   /// </summary>
   public void SetValue(AccumulatorInfo info, bool newAccumulator)
   {
		if ( Contains(info.Name) ) 
        {
			_accumulators[info.Name] = info;
        }
        else 
        {
			_accumulators.Add(info.Name, info);
        }
        if (!newAccumulator)
        {
		    OnChanged(new DependencyChangedEventArgs(ChangeType.AccumulatorValueChange, null, null));
        }

	} // SetValue

   /// <summary>
   /// When targetName exists, info takes its place even if the name changed: with target "A" and
   /// info.Name "B", "B" is added, "A" is removed, then Renamed(A, B) and
   /// Changed(AccumulatorRename, A, B) are raised. Both events are also raised when the name is
   /// unchanged. A missing target falls through to SetValue, and no rename event is raised.
   /// </summary>
   public void ReplaceOrSetValue(string targetName, AccumulatorInfo info, bool newAccumulator) 
    {
		if ( Contains(targetName) ) 
        {
            // Add throws if info.Name belongs to another accumulator; the target is then still
            // in place.
            if (targetName != info.Name) {
                _accumulators.Add(info.Name, info);
                _accumulators.Remove( targetName );
            } else
                _accumulators[targetName] = info;
            // accumulator replace
            OnRenamed(new RenamedEventArgs(targetName, info.Name));
            OnChanged(new DependencyChangedEventArgs(ChangeType.AccumulatorRename, targetName,info.Name));
        }
        else 
        {
			SetValue(info, newAccumulator);
        }
   
	} // ReplaceOrSetValue

    /// <summary>
    /// The checks run in order (empty, already used, forbidden XML characters), and the method
    /// returns at the first failure, so the result carries at most one message.
    /// </summary>
    public MethodResult IsValidNewName(string newName)
    {
	    MethodResult result = new MethodResult(!string.IsNullOrEmpty(newName));
	    if (!result) 
        {
		    result.Text = "No name specified.";
		    return result;
	    }

    result.Status = ! Contains(newName);
		    if (! result) 
            {
			    result.Text = String.Format("The specified name \"{0}\" is already in use.\nPlease provide a unique name.", newName);
			    return result;
		    }
		int badCharIndex = newName.IndexOfAny(XMLutil.FORBIDDEN_XML_CHARS);
		result.Status = badCharIndex < 0;
		if (!result)
		{
			result.Text = String.Format("The specified name \"{0}\" contains one or more invalid characters.\nPlease provide a name without any of the following:  {1}", newName, XMLutil.ForbiddenXmlAsString());
			return result;
		}
	    return result;
        
    } // IsValidNewName

    /// <summary>
    /// Tries NewAccumulator_1, NewAccumulator_2 and so on, and returns the first unused name; with
    /// _1 and _2 taken it returns NewAccumulator_3.
    /// </summary>
    public string GetDefaultNewName()
    {
        int index = 1;
        string name = "NewAccumulator";
        string target = name + "_" + index;
        while (Contains(target))
        {
            target = name + "_" + ++index;
            if (index >= int.MaxValue)
            {
                throw new HexSimException("Could not create a default name for new Accumulator");
            }
        }
        return target;
    }

    /// <summary>
    /// Replaces every matching entry in each accumulator's Traits list in place. No Changed event
    /// is raised.
    /// </summary>
    public void RenameParentTrait(string oldname, string newname)
    {
        int u;
        foreach ( AccumulatorInfo a   in   _accumulators.Values )
        {
            for (u = 0; u < a.Traits.Count; u++)
            {
                if ( a.Traits[u] == oldname)
                {
                    a.Traits[u] = newname;
                }
            }
        }
    } // RenameParentTrait

    /// <summary>
    /// Clears the existing set first. Entries are stored through the indexer, so a repeated name in
    /// the XML keeps the last node instead of throwing.
    /// </summary>
    public void XMLInitialization(XmlNode node)
    {
	    XmlNodeList accumulatorList = node.SelectNodes("accumulator");
	    _accumulators.Clear();
        AccumulatorInfo acc;
	    foreach (XmlNode acul in accumulatorList)
        {
		    acc = new AccumulatorInfo(this, acul);
		    _accumulators[acc.Name] = acc;
	    }
    } // XMLInitialization

    /// <summary>
    /// Entries are written in sorted name order.
    /// </summary>
    public void XMLOutput(XmlTextWriter xmlw)
    {
	    if ( Count < 1 ) 
        {
		    return; // don't print empty accumulators
        }
	    xmlw.WriteStartElement("accumulators");
	    foreach ( AccumulatorInfo info in _accumulators.Values )
        {
		    info.XMLOutput(xmlw);
        }
	    xmlw.WriteEndElement();
    } // XMLOutput

	/// <summary>
	/// An unknown name gives a failed result with a message; a known name defers to that
	/// accumulator's own check.
	/// </summary>
	public MethodResult ValidAsMateAccumulator(string mateAccumulatorName) 
    {
		MethodResult result = new MethodResult(true);
		if ( ! Contains(mateAccumulatorName) ) 
        {
			result.Status = false;
			result.Text = String.Format("Accumulator {0} not found.", mateAccumulatorName);
        }
        else 
        {
			result = _accumulators[mateAccumulatorName].ValidAsMateAccumulator();
        }
		return result;
	} // ValidAsMateAccumulator

	/// <summary>
	/// Every accumulator is checked, even after one fails; an empty collection passes.
	/// </summary>
	public MethodResult ValidForSimulation()
    {
		MethodResult result = new MethodResult(true);
		foreach ( AccumulatorInfo info in _accumulators.Values ) 
        {
			result.AND(info.ValidForSimulation() );
        }
		return result;
	}

	/// <summary>
	/// Fails with a not-found message when the name is absent; otherwise returns that accumulator's
	/// own result.
	/// </summary>
	public MethodResult ValidForSimulation(string accumName)
	{
        MethodResult result = new MethodResult(_accumulators.ContainsKey(accumName), "",
            String.Format("Accumulator {0} not found.", accumName));
        if ( result) 
        {
			 result = _accumulators[accumName].ValidForSimulation() ;
        }
		return result;
	} // ValidForSimulation

} // Accumulators


} // ns
