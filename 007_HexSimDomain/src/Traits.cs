namespace HexSimDomain {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Reflection;
  using System.Text;
  using System.Xml;

  /// <summary>
  /// Organizing object for Trait's data
  /// </summary>
  public class Traits {
    /// <summary>
    /// Enforces a consistent name search order
    /// </summary>
    /// <remarks>
    /// Without comparer this search is system and locale dependent
    /// </remarks>
    public class StringCompare : IComparer<string> {
      /// <summary>
      /// Method to implement the compare
      /// </summary>
      /// <param name="x">Left side string value</param>
      /// <param name="y">Right side string value</param>
      /// <returns>
      /// an integer value indicating the order of the two strings
      /// </returns>
      public int Compare(string x, string y) {
        // Ordinal comparison makes the sort order, and with it the canonical trait order used by
        // the combination methods, the same on every machine and culture.
        return string.CompareOrdinal(x, y);
      }
    }

    #region Query Limits
    /// <summary>
    /// Constant for the maximum number of combinations that can be 
    /// requested from a query
    /// </summary>
    public static ulong MAX_COMBINATIONS = 18446744073709551615; // ulong.MaxValue

    /// <summary>
    /// Constant for the maximum number of combinations that will be displayed
    /// from a query - the user's expectiation is that the number is greater
    /// than this constant, e.g. not able to display more than this amount
    /// </summary>
    public static uint MAX_DISPLAY_COMBINATIONS = 100000;
    #endregion

    // Instance variables & Properties
    // -------------------------------
    private SortedList<string, TraitInfo> _traits;

    /// <summary>
    /// Get the number of traits managed
    /// </summary>
    public int Count {
      get { return _traits.Count; }
    }

    /// <summary>
    /// Get a list of the trait names
    /// </summary>
    public string[] TraitNames {
      get {
        // Returns a copy of the keys in canonical order, so callers can change the array without
        // touching the collection.
        List<string> l = new List<string>(_traits.Keys);
        return l.ToArray();
      }
    }

    // Change Event Declarations
    // -------------------------
    public delegate void ChangedEventHandler(object sender, DependencyChangedEventArgs e);
    /// <summary>
    /// Provides notification when the Traits data changes
    /// </summary>
    public event ChangedEventHandler Changed;
    /// <summary>
    /// Handlers run synchronously in the caller's thread, before the mutating method returns.
    /// </summary>
    protected virtual void OnChanged(DependencyChangedEventArgs e) { if (Changed != null) Changed(this, e); }

    public delegate void RenamedEventHandler(object sender, RenamedEventArgs e);
    /// <summary>
    /// Provide notification when the Trait data is renamed
    /// </summary>
    /// <remarks>
    /// This event provides a mechanism for ensuring that the scope of a name change appropriately
    /// covers the data associated with the name
    /// </remarks>
    public event RenamedEventHandler Renamed;
    /// <summary>
    /// Raised before the Changed event when a rename and a value change happen in the same
    /// ReplaceOrSetValue call.
    /// </summary>
    protected virtual void OnRenamed(RenamedEventArgs e) { if (Renamed != null) Renamed(this, e); }

    // Construction
    // ------------
    /// <summary>
    /// Construct the data container
    /// </summary>
    public Traits() {
      // Keys stay sorted by the ordinal comparer. That sorted key order is the canonical trait
      // order that IsCanonicalOrder, GetTraitCombinations and GetCanonicalTraitsOrder rely on.
      _traits = new SortedList<string, TraitInfo>(new StringCompare());
    }

    // Instance Methods
    // ----------------

    /// <summary>
    /// Determine whether the object contains the specified Trait
    /// </summary>
    /// <param name="traitName">name of the Trait to check for</param>
    /// <returns>true if present, false if not</returns>
    public bool Contains(string traitName) {
      return _traits.ContainsKey(traitName);
    }

    /// <summary>
    /// Returns false, not an exception, when the trait is missing.
    /// </summary>
    public bool ContainsTraitValue(string traitName, string valueName) {
      if (!_traits.ContainsKey(traitName))
        return false;
      return _traits[traitName].Contains(valueName);
    }

    /// <summary>
    /// Remove the specified Trait
    /// </summary>
    /// <param name="traitName">name of the trait to remove</param>
    /// <remarks>
    /// If the Trait is not present then the object is unchanged.  No
    /// change event will be generated
    /// </remarks>
    public void Remove(string traitName) {
      // The Contains check means an unknown name raises no Changed event.
      if (Contains(traitName)) {
        _traits.Remove(traitName);
        OnChanged(new DependencyChangedEventArgs(ChangeType.TraitDelete, traitName, null));
      }
    }

    /// <summary>
    /// Provide a copy of the specified trait
    /// </summary>
    /// <param name="traitName">name of the trait to retrieve</param>
    /// <returns>
    /// a deep copy of the specified TraitInfo; returns null
    /// if the TraitInfo is not found
    /// </returns>
    public TraitInfo GetClone(string traitName) {
      if (Contains(traitName))
        return (TraitInfo)(_traits[traitName]).Clone();
      else
        return null;
    }

    /// <summary>
    /// Provide access to the specified trait
    /// </summary>
    /// <param name="traitName">name of desired trait</param>
    /// <returns>
    /// a reference to the stored TraitInfo object;
    /// null if TraitInfo not found
    /// </returns>
    /// <remarks>
    /// Changes to the returned object must be followed by
    /// a call to SetValue to assure change integrity
    /// </remarks>
    public TraitInfo Get(string traitName) {
      if (Contains(traitName))
        return _traits[traitName];
      else
        return null;
    }

    /// <summary>
    /// Store a new Trait
    /// </summary>
    /// <param name="info">data for trait</param>
    public void SetValue(TraitInfo info, bool newTrait) {
      // Adds or overwrites by name. A TraitInfo whose Name was edited after Get is stored under
      // the new name, and the old key is left in place.
      if (Contains(info.Name))
        _traits[info.Name] = info;
      else
        _traits.Add(info.Name, info);
      // A new trait raises no event. Only an overwrite announces a TraitValueChange, and it
      // carries no trait name.
      if (! newTrait)
        OnChanged(new DependencyChangedEventArgs(ChangeType.TraitValueChange, null, null));
    }

    /// <summary>
    /// The returned difference tells the caller what kind of update listeners were told about. A
    /// missing target is treated as a new store and reports refresh.
    /// </summary>
    public TraitInfo.TraitValueDifference ReplaceOrSetValue(string targetName, TraitInfo info, bool newTrait) {
      if (Contains(targetName)) {
        bool dorename = targetName != info.Name;
        // The difference must be taken while the old object is still stored, because it is replaced
        // below.
        TraitInfo.TraitValueDifference tcom = _traits[targetName].GetTraitValueDifference(info);
        // Add throws if info.Name already belongs to a trait other than targetName. In that case
        // the target is still in place.
        if (dorename) {
          _traits.Add(info.Name, info);
          _traits.Remove(targetName);
        } else
          _traits[targetName] = info;
        // Renamed fires before Changed, so listeners move their references to the new name before
        // they react to value changes under it.
        if (dorename)
          OnRenamed(new RenamedEventArgs(targetName, info.Name));
        // An unchanged difference raises only the rename event, if there is one.
        if (tcom == TraitInfo.TraitValueDifference.changed)
          OnChanged(new DependencyChangedEventArgs(ChangeType.TraitValueChange, info.Name, info.Name));
        else if(tcom == TraitInfo.TraitValueDifference.refresh)
          OnChanged(new DependencyChangedEventArgs(ChangeType.TraitValueRename, info.Name, info.Name));
        return tcom;
      } else {
        SetValue(info, newTrait);
        return TraitInfo.TraitValueDifference.refresh;
      }
    }

    public void Clear() {
      // Raises no event.
      _traits.Clear();
    }

    public MethodResult IsValidNewName(string newName) {
      // Null and empty names are rejected first, so the later checks never see null.
      MethodResult status = new MethodResult(newName != null && newName != "");
      if (!status) {
        status.Text = "No name specified.";
        return status;
      }
      // name needs to be unique
      status.Status = !_traits.ContainsKey(newName);
      if (!status) {
        status.Text = string.Format("The specified name \"{0}\" is already in use.\nPlease provide a unique name.", newName);
        return status;
      }
      // doesn't contain xml unfriendly characters
      int pos = newName.IndexOfAny(XMLutil.FORBIDDEN_XML_CHARS);
      status.Status = pos < 0;
      if (!status) {
        string badchars = XMLutil.ForbiddenXmlAsString();
        status.Text = string.Format("The specified name \"{0}\" contains one or more invalid characters.\nPlease provide a name without any of the following:  {1}", newName, badchars);
        return status;
      }
      return status;
    }

    public MethodResult IsValidCombination(IList<string> traitNames, IList<string> valueNames) {
      StringBuilder sb = new StringBuilder();
      // With no values at all, a list of trait names alone is accepted. Otherwise the two lists
      // must pair one-to-one by position.
      if (valueNames.Count > 0 && traitNames.Count != valueNames.Count)
        sb.Append("\nTrait-to-TraitValue mismatch.");
      else {
        for (int i = 0; i < valueNames.Count; ++i) {
          string trait = traitNames[i];
          string value = valueNames[i];
          if (_traits.ContainsKey(trait)) {
            // test value
            if (!_traits[trait].Contains(value))
              sb.AppendFormat("\nTraitValue \"{0}\" not found.", value);
          } else {
            // test for trait
            sb.AppendFormat("\nTrait \"{0}\" not found.", trait);
          }
        }
      }
      // Every missing trait or value is collected into one message instead of failing on the
      // first.
      MethodResult status = new MethodResult(sb.Length < 1);
      if (!status) {
        sb.Insert(0, "Trait Value Combination Errors:");
        status.Text = sb.ToString();
      }
      return status;
    }

    public TraitInfo ConstructNewTraitInfo(Type tiType) {
      // Uses the first free NewTrait_n name.
      return ConstructNewTraitInfo(tiType, this.GetDefaultNewName());
    }

    public TraitInfo ConstructNewTraitInfo(Type tiType, string tiName) {
      TraitInfo ti = null;
      try {
        Type[] paramtypes = new Type[]{
         typeof(string)
       };
        // The type must have a public constructor that takes only the name. Otherwise cinfo is
        // null and the failure is swallowed.
        ConstructorInfo cinfo = tiType.GetConstructor(paramtypes);
        ti = (TraitInfo)cinfo.Invoke(new object[] { tiName });
      } catch (Exception) { }
      return ti;
    }

    public string GetDefaultNewName() {
      // Numbering starts at 1 and takes the lowest free suffix. With NewTrait_1 and NewTrait_2 in
      // use, NewTrait_3 is returned.
      int index = 1;
      string pre = "NewTrait";
      string def = string.Format("{0}_{1}", pre, index);
      while (Contains(def)) {
        def = string.Format("{0}_{1}", pre, ++index);
        // Stops before the counter would wrap past int.MaxValue.
        if (index >= int.MaxValue)
          throw new HexSimException("Could not create a default name for new Trait");
      }
      return def;
    }

    /// <summary>
    /// Retrieve a list of the Traits associated with an accumulator
    /// </summary>
    /// <param name="accumulatorName">name of accumulators</param>
    /// <returns>list of associated trait's names</returns>
    public string GetAssociatedTraitsAsString(string accumulatorName) {
      StringBuilder s = new StringBuilder();
      // Only accumulated traits carry an accumulator name. Other kinds are skipped.
      foreach (TraitInfo ti in _traits.Values) {
        AccumulatedTraitInfo ati = ti as AccumulatedTraitInfo;
        if (ati == null)
          continue;
        if (ati.AccumulatorName == accumulatorName)
          s.AppendFormat("\"{0}\" ", ati.Name);
      }
      // Each name is quoted and followed by a space; Trim drops the final space. No match gives an
      // empty string.
      return s.ToString().Trim();
    }

    public string[] GetAssociatedTraitNames(string accumulatorName) {
      List<string> s = new List<string>();
      foreach (TraitInfo ti in _traits.Values) {
        AccumulatedTraitInfo ati = ti as AccumulatedTraitInfo;
        if (ati == null)
          continue;
        if (ati.AccumulatorName == accumulatorName)
          s.Add(ati.Name);
      }
      return s.ToArray();
    }

    /// <summary>
    /// Retrieve list of probabilistic traits
    /// </summary>
    /// <returns>list of names</returns>
    public string[] GetProbabilisticTraitNames() {
      List<string> l = new List<string>();
      foreach (TraitInfo t in _traits.Values) {
        if (t is ProbabilisticTraitInfo) l.Add(t.Name);
      }
      return l.ToArray();
    }

    /// <summary>
    /// Retrieve a list of names of accumulated traits
    /// </summary>
    /// <returns>list of names</returns>
    public string[] GetAccumulatedTraitNames() {
      List<string> l = new List<string>();
      foreach (TraitInfo t in _traits.Values) {
        if (t is AccumulatedTraitInfo) l.Add(t.Name);
      }
      return l.ToArray();
    }

    /// <summary>
    /// Only the name references inside the traits change. The accumulator itself is not touched
    /// here.
    /// </summary>
    public void RenameAccumulator(string oldName, string newName) {
      // Renaming to the same name is a no-op.
      if (oldName != newName) {
        foreach (TraitInfo t in _traits.Values) {
          AccumulatedTraitInfo ati = t as AccumulatedTraitInfo;
          if (ati == null)
            continue;
          if (ati.AccumulatorName == oldName)
            ati.AccumulatorName = newName;
        }
      }
    }

    public void RemoveAccumulator(string accumulatorName) {
      foreach (TraitInfo t in _traits.Values) {
        AccumulatedTraitInfo ati = t as AccumulatedTraitInfo;
        if (ati == null)
          continue;
        if (ati.AccumulatorName == accumulatorName)
          ati.AccumulatorName = "";
      }
    }

    public void UpdateLocus(string oldName, LocusInfo newLocus) {
      foreach (TraitInfo t in _traits.Values) {
        GeneticTraitInfo ati = t as GeneticTraitInfo;
        if (ati == null)
          continue;
        // Matching traits take both the new name and the new allele count, so the allele pairs
        // stay sized to the locus.
        if (ati.LocusName == oldName) {
          ati.LocusName = newLocus.Name;
          ati.SetNumberOfAllelePairs(newLocus.NumberOfAlleles);
        }
      }
    }

    public void RemoveLocus(string locusName) {
      foreach (TraitInfo t in _traits.Values) {
        GeneticTraitInfo ati = t as GeneticTraitInfo;
        if (ati == null)
          continue;
        if (ati.LocusName == locusName) {
          ati.LocusName = "";
          // Zero allele pairs goes with the cleared locus name.
          ati.SetNumberOfAllelePairs(0);
        }
      }
    }

    /// <summary>
    /// Provide the names of the trait values associated with the
    /// specified trait
    /// </summary>
    /// <param name="traitName">name of a trait</param>
    /// <returns>
    /// list of the trait value's names;
    /// empty list if trait not found
    /// </returns>
    public string[] GetTraitValueNames(string traitName) {
      // An unknown trait gives an empty array, never null.
      if (!Contains(traitName))
        return new string[0];
      return _traits[traitName].TraitValueNames;
    }

    /// <summary>
    /// Provide a list of the Trait-value combinations that exist
    /// </summary>
    /// <param name="selectedTraits">list of traits to include</param>
    /// <returns>list of combinations</returns>
    public List<string> GetTraitCombinations(IList<string> selectedTraits) {
      // Empty collection: no combinations, even when traits are selected.
      if (_traits.Count == 0)
        return new List<string>();
      List<List<string>> sources = new List<List<string>>();

      // identify the trait value names from traits of interest
      foreach (TraitInfo t in _traits.Values) {
        // The order of selectedTraits is ignored. Sources always follow canonical order, and
        // unknown names are skipped without error.
        if (!selectedTraits.Contains(t.Name))
          continue;
        List<string> traitvaluenames = new List<string>();
        foreach (string name in t.Keys)
          traitvaluenames.Add(name);
        // Traits with no values are left out, so they do not zero out the product of combinations.
        if (traitvaluenames.Count > 0)
          sources.Add(traitvaluenames);
      } // foreach Trait data

      // determine the combinations
      return BuildTraitCombinations(sources);
    }

    /// <summary>
    /// Provide the number of Trait-value combinations that would exist if all selected 
    /// traits were to be used
    /// </summary>
    /// <param name="selectedTraits">list of traits to include</param>
    /// <returns>count of combinations; 0 (zero) if not able to compute</returns>
    public ulong GetTraitCombinationsCount(IList<string> selectedTraits) {
      SortedList<string, List<string>> traits = new SortedList<string,List<string>>();
      foreach (KeyValuePair<string, TraitInfo> ti in _traits) {
        // Snapshots every trait's value names so the static overload can do the counting.
        traits.Add(ti.Key, new List<string>(ti.Value.TraitValueNames));
      }
      return GetTraitCombinationsCount(traits, selectedTraits);
    }

    /// <summary>
    /// Provide the number of Trait-value combinations that would exist if all the 
    /// selected traits were to be used
    /// </summary>
    /// <param name="traitValues">
    /// Dictionary where each key is the name of a trait and the value is the associated list of trait-value names
    /// used to provide multiplication pieces for calculating the combination count
    /// </param>
    /// <param name="selectedTraits">
    /// List of the traits that are to be considered for the combination count;
    /// if null or empty then count is 0
    /// </param>
    /// <returns>count of combinations; 0 (zero) if not able to compute</returns>
    public static ulong GetTraitCombinationsCount(SortedList<string, List<string>> traitValues, IList<string> selectedTraits) {
      // Stays 0 when no selected trait is found or all selected traits are empty. An empty trait
      // is skipped rather than treated as a factor of zero.
      ulong count = 0;
      if (traitValues != null && selectedTraits != null) {
        foreach (string t in selectedTraits) {
          if (traitValues.ContainsKey(t)) {
            // Example: values counts of 3, 2 and 4 give 24. Unknown names are ignored.
            ulong valuescount = (uint)traitValues[t].Count;
            if (valuescount > 0) {
              if (count == 0)
                count = valuescount;
              else
                count *= valuescount;
            }
          }
        }
      }
      return count;
    }

    /// <summary>
    /// Assess whether the number of combinations exceeds the limit for
    /// the number of combinations that can be displayed
    /// </summary>
    /// <param name="selectedTraits">traits to include in combination count</param>
    /// <returns>true when exeeded, false when not</returns>
    public bool ExceedsTraitCombinationsLimit(IList<string> selectedTraits) {
      // The limit is exclusive, so exactly 100000 combinations is not over the limit.
      return this.GetTraitCombinationsCount(selectedTraits) > MAX_DISPLAY_COMBINATIONS;
    }

    /// <summary>
    /// Determine if a specific trait ordering is consistent with the canonical trait order
    /// </summary>
    /// <param name="traits">specific ordering of traits</param>
    /// <returns>true if canonical; false if not; or message</returns>
    public MethodResult IsCanonicalOrder(List<string> traits) {
      // Each name must appear at or after the position of the previous one in canonical order.
      // Repeated names pass.
      int lastIndex = 0;
      List<string> traitOrder = new List<string>(_traits.Keys);
      foreach (string name in traits) {
        // A name that is not a trait gives -1. That fails the check unless every name so far was
        // also unknown.
        int index = traitOrder.IndexOf(name);
        if (index < lastIndex)
          return new MethodResult(false, "The specified trait ordering does not match the canonical trait ordering.");
        lastIndex = index;
      }
      return new MethodResult(true);
    }

    /// <summary>
    /// Visually reorder the combinations based on the new trait ordering
    /// </summary>
    /// <param name="traits">new trait ordering</param>
    /// <param name="combinations">original/current combinational values</param>
    /// <returns>reordered list of values</returns>
    public List<float> ReorderCombinations(List<string> traits, List<float> combinations) {
      // construct key value sources for the trait value combination information
      List<List<string>> sources = new List<List<string>>();
      foreach (string name in traits) {
        // Every name must be a stored trait, or the indexer throws.
        TraitInfo ti = _traits[name];
        List<string> traitvaluenames = new List<string>();
        foreach (string key in ti.Keys)
          traitvaluenames.Add(key);
        // Unlike GetTraitCombinations, an empty trait is still added as a source. Both lists drop
        // it in the same way, because an empty source list adds no combinations.
        sources.Add(traitvaluenames);
      }
      // construct the proposed combination array
      List<string> newCombinationsOrder = BuildTraitCombinations(sources);
      // grab the canonical combinational data
      List<string> existingCombinationsOrder = GetTraitCombinations(traits);
      // match up each canonical with the existing order
      List<int> canonicalOrder = GetCanonicalCombinationOrder(traits.FindAll(name => _traits[name].Count > 0));
      List<float> newCombinations = new List<float>();
      foreach (string target in existingCombinationsOrder) {
        // Each combination in the new order takes the value at its canonical index.
        int existingIndex = canonicalOrder[newCombinations.Count];
        newCombinations.Add(combinations[existingIndex]);
      }
      return newCombinations;
    }

    /// <summary>
    /// Get the indices of the specified traits; indices must be for canonical list of traits
    /// </summary>
    /// <param name="traits">traits whose combination indices are of interest</param>
    /// <returns>indices, and empty list if any trait not found</returns>
    public List<int> GetCanonicalCombinationOrder(List<string> traits) {
      List<List<string>> sources = new List<List<string>>();
      List<int> indices = new List<int>();

      // filter the available items to the specified set of traits
      List<string> traitnames = new List<string>(_traits.Keys);
      List<string> combinationofinterest = new List<string>();
      foreach (string name in traitnames) {
        // The canonical order is kept here, so combinationofinterest gives each trait's field
        // position within a canonical combination string.
        if (traits.Contains(name))
          combinationofinterest.Add(name);
      }
      // list index of std. combination order for each specified trait
      // and assemble the canonical source list for combinations
      foreach(string name in traits) {
        // -1 for a name that is not a trait. The indexer on the next line then throws for that
        // name.
        int index = combinationofinterest.IndexOf(name);
        indices.Add(index);
        TraitInfo ti = _traits[name];
        List<string> traitvaluenames = new List<string>();
        foreach (string key in ti.Keys)
          traitvaluenames.Add(key);
        sources.Add(traitvaluenames);
      }
      // assemble the canonical combinations
      List<string> canonicalCombinations = BuildTraitCombinations(sources);
      // get the selected trait's combinations
      List<string> selectedCombinations = GetTraitCombinations(traits);
      List<int> combinationindex = new List<int>();
      foreach (string combo in selectedCombinations) {
        // Value names that contain commas would split into extra pieces and shift the positions.
        string[] pieces = combo.Split(new char[] { ',' });
        StringBuilder sb = new StringBuilder();
        bool first = true;
        // Rebuilds each canonical combination with its fields in the caller's trait order. For
        // example, with canonical A,B and the request B,A, "a1, b2" becomes "b2, a1".
        foreach (int ind in indices) {
          if (!first)
            sb.Append(", ");
          first = false;
          sb.Append(pieces[ind].Trim());
        }
        // -1 when the rebuilt string has no match.
        int match = canonicalCombinations.IndexOf(sb.ToString());
        combinationindex.Add(match);
      }
      return combinationindex;
    }

    /// <summary>
    /// Get the specified traits, in the canonical order
    /// </summary>
    /// <param name="traits">traits to be reordered</param>
    /// <returns>traits in canonical order</returns>
    public List<string> GetCanonicalTraitsOrder(List<string> traits) {
      List<string> results = new List<string>();
      string[] names = this.TraitNames;
      foreach (string name in names) {
        // The result follows canonical order, drops unknown names and drops duplicates in the
        // input.
        if (traits.Contains(name))
          results.Add(name);
      }
      return results;
    }
 
    /// <summary>
    /// Assemble the list of trait combinations available
    /// </summary>
    /// <param name="traitNames">list of traits to assemble combinations of</param>
    /// <param name="traits">provides access to all traits</param>
    /// <returns>list of combinations</returns>
    public static List<TraitCombination> GetCombinations(List<string> traitNames, Traits traits) {
      // Each dictionary maps a trait name to one value ID. The first trait in traitNames varies
      // slowest.
      List<Dictionary<string, uint>> combinations = BuildCombinations(traitNames, traits);
      List<TraitCombination> storage = new List<TraitCombination>();
      foreach (Dictionary<string, uint> combination in combinations) {
        List<string> order = new List<string>();
        // Order keeps only those requested traits that are present in the combination. Traits with
        // no values are not present.
        foreach (string name in traitNames) {
          if (combination.ContainsKey(name))
            order.Add(name);
        }
        storage.Add(new TraitCombination(combination, order));
      }
      return storage;
    }

    /// <summary>
    /// Construct a list of combinations from a list of lists; works even if there are no lists or
    /// if one of the lists is empty
    /// </summary>
    /// <param name="sourceLists">lists of values whose combinations are to be generated</param>
    /// <returns>
    /// the trait combinations as array positions in the same order as
    /// the receiving array; if no lists are available then the return
    /// list is empty; if there is a list that is empty then the combinations
    /// are produced without that empty list; if any list is null then an
    /// exception is thrown
    /// </returns>
    public static List<string> BuildTraitCombinations(List<List<string>> sourceLists) {
      // sourceLists is consumed: the helper removes its entries, so the caller's list is empty
      // afterwards.
      return TraitCombinationsHelper(new List<string>(), sourceLists);
    }

    /// <summary>
    /// Update the object with Xml information
    /// </summary>
    /// <param name="node">Xml holding TraitInfo objects</param>
    public void XMLInitialization(XmlNode node) {
      XmlNodeList acctraits = node.SelectNodes("accumulatedTrait");
      XmlNodeList gentraits = node.SelectNodes("geneticTrait");
      XmlNodeList genacctraits = node.SelectNodes("geneticAccumulatedTrait");
      XmlNodeList probtraits = node.SelectNodes("probabilisticTrait");

      // capture existing traits
      SortedList<string, TraitInfo> oldTraits = new SortedList<string, TraitInfo>(_traits, new StringCompare());

      // release existing data container
      _traits.Clear();

      foreach (XmlNode tnode in acctraits) {
        AccumulatedTraitInfo t = new AccumulatedTraitInfo(tnode);
        if (oldTraits.ContainsKey(t.Name))
          t.RecoverIds(oldTraits[t.Name]);
        // The indexer lets a later element with the same name replace an earlier one. Element
        // kinds are read in this fixed order, so probabilistic entries win last.
        _traits[t.Name] = t;
      }
      foreach (XmlNode tnode in gentraits) {
        GeneticTraitInfo t = new GeneticTraitInfo(tnode);
        if (oldTraits.ContainsKey(t.Name))
          t.RecoverIds(oldTraits[t.Name]);
        _traits[t.Name] = t;
      }
      foreach (XmlNode tnode in genacctraits) {
        GeneticTraitInfo2 t = new GeneticTraitInfo2(tnode);
        if (oldTraits.ContainsKey(t.Name))
          t.RecoverIds(oldTraits[t.Name]);
        _traits[t.Name] = t;
      }
      foreach (XmlNode tnode in probtraits) {
        ProbabilisticTraitInfo t = new ProbabilisticTraitInfo(tnode);
        if (oldTraits.ContainsKey(t.Name))
          t.RecoverIds(oldTraits[t.Name]);
        _traits[t.Name] = t;
      }
    }

    /// <summary>
    /// Marshall objects into xml as Traits
    /// </summary>
    /// <param name="xmlw">device for marhsalling</param>
    public void XMLOutput(XmlTextWriter xmlw) {
      // An empty collection writes no traits element at all.
      if (this.Count < 1)
        return;
      xmlw.WriteStartElement("traits");
      foreach (TraitInfo trait in _traits.Values)
        trait.XMLOutput(xmlw);
      xmlw.WriteEndElement();
    }

    /// <summary>
    /// Assemble the Stage Structured Population approach in the data
    /// </summary>
    /// <param name="pop">
    /// PopParameters providing context for creating the structure (i.e. AccumulatorData container, TraitData container and
    /// TheScenario.Events container)
    /// </param>
    /// <param name="numberOfStages">
    /// number of stages to create
    /// </param>
    /// <param name="stageTraitType">
    /// type of class being used for the stage trait (i.e. Probabilistic or Accumulated Trait)
    /// </param>
    /// <param name="stageTraitName">
    /// name for the stage trait
    /// </param>
    /// <param name="stagePrefix">
    /// prefix used in naming trait-values and event in the data structure
    /// </param>
    /// <param name="accumulatorName">
    /// name of accumulator (if applicable) to be associated with the stage structure
    /// </param>
    /// <param name="stageEventType">
    /// object type of the event (i.e. Accumulate or Transition) to be formed for stage processing
    /// </param>
    /// <param name="stageEventName">
    /// name of the stage event
    /// </param>
    /// <param name="evDisplayColor">
    /// display color for  event
    /// </param>
    /// <returns>success (otherwise an error description for failure)</returns>
    public MethodResult CreateStageTraitData(PopParameters pop, int numberOfStages,
                                  Type stageTraitType, string stageTraitName, string stagePrefix,
                                  Type stageEventType, string stageEventName,
                                  string accumulatorName, System.Drawing.Color evDisplayColor)
    {
      try {
        TraitInfo t = ConstructNewTraitInfo(stageTraitType, stageTraitName);
        for (int i = 0; i < numberOfStages; ++i) {
          // Stage names are the prefix, a space and the index, with no space when the prefix is
          // empty. For example, prefix "Stage" gives "Stage 0", "Stage 1".
          string name = string.Format("{0}{1}{2}", stagePrefix, (stagePrefix == "" ? "" : " "), i);
          ITraitValue trstg;
          // the trait value type corresponds to the type of trait being used
          if (t is AccumulatedTraitInfo) {
            // Accumulated stages take their index as the value, so stage i lies at accumulator
            // value i.
            float v = i;
            trstg = new AccumulatedTraitValue(name, v);
          } else { // ProbabilisticTraitInfo
            // determine approximate % split
            int percent = 100 / numberOfStages;
            int bip = (i != 0 ? percent : (100 - percent * (numberOfStages - 1))); // makes sure to get the entire 100%
            // Everyone starts in stage 0, because its initial share is 100 and every other stage's
            // is 0.
            int ip = i == 0 ? 100 : 0;
            trstg = new ProbabilisticTraitValue(name, bip, ip);
          }
          t.Add(trstg.Name, trstg);
        }

        // The accumulator exists only for accumulated stage traits. An Accumulate event paired
        // with a probabilistic trait reaches a.Name with a null a, which throws into the catch
        // below.
        AccumulatorInfo a = null;
        if (t is AccumulatedTraitInfo) {
          // The accumulator range is 0 to numberOfStages, which spans the stage values 0 to
          // numberOfStages-1.
          a = new AccumulatorInfo(pop.AccumulatorData, accumulatorName,
                                  0, numberOfStages, 0, 0,
                                  false, -1, false, -1);
          pop.AccumulatorData.SetValue(a, true);
          ((AccumulatedTraitInfo)t).AccumulatorName = a.Name;
        }

        pop.TraitsData.SetValue(t, true);

        HexSimEvent dev = pop.TheScenario.Events.ConstructNewHexSimEvent(stageEventType, stageEventName, pop.Name);
        if (dev is Accumulate) {
          Accumulate ev = (Accumulate)dev;
          UpdaterFunction sga = new IncrementUpdaterFunction(ev);
          sga.TargetAccumulatorName = a.Name;
          // Each run of the event increments the accumulator by 1, moving an individual one stage
          // step forward.
          sga.SetParameter(0, 1);
          ev.Updaters.Add(sga);
        } else if (dev is Transition) {
          Transition trans = (Transition)dev;
          trans.TransitionTraitName = t.Name;
          trans.RowTraits = new List<string>(new string[] { t.Name });
          // create a matrix where everyone retains their previous stage status
          trans.StratifiedMatrix.AddMatrix();
          // make use of dead as final stage or stage not reached yet output
          if (numberOfStages > 1) {
            // Row i sends everyone to column i+1. The last row maps to itself, so the final stage
            // is kept.
            int lastIndex = (int)trans.StratifiedMatrix.NumberOfRows - 1;
            int index = 0;
            List<TraitCombination> combos = trans.StratifiedMatrix.ColCombinations;
            foreach (TraitCombination rowTC in trans.StratifiedMatrix.RowCombinations) {
              int colIndex = (index != lastIndex ? index + 1 : index);
              TraitCombination colTC = combos[colIndex];
              trans.StratifiedMatrix.SetValue(0, rowTC, colTC, 1.0f);
              ++index;
            } // foreach combination
          } // more than one stage
        }
        dev.DisplayColor = evDisplayColor;
        // Inserted at the front of the main event sequence.
        pop.TheScenario.Events.InsertInMainBefore(0, dev);
      } catch (Exception ex) {
        string errorText = string.Format("An exception occurred:\n{0}", ex.Message);
        return new MethodResult(false, errorText);
      }
      return new MethodResult(true);
    }

    /// <summary>
    /// Assemble the trait data needed for the AcquiredResourceUpdaterFunction
    /// </summary>
    /// <param name="pop">provides extensive context for what's needed</param>
    /// <param name="resourceTraitName">name for the AccumulatedTrait associated with the resource</param>
    /// <param name="numberOfLevels">number of resource levels the resource should have</param>
    /// <param name="levelPrefix">prefix used in name of Trait values</param>
    /// <param name="resourceEventName">name for the Accumulate event created</param>
    /// <param name="accumulatorName">name for the Accumulator, may be empty string for unnamed</param>
    /// <param name="evDisplayColor">display color for the event</param>
    /// <returns>success or error message</returns>
    public MethodResult CreateAvailableResourceTraitData(PopParameters pop, string resourceTraitName, int numberOfLevels, string levelPrefix, 
                                          string resourceEventName, string accumulatorName, System.Drawing.Color evDisplayColor)
    {
      try {
        float lowerbound = 0f;
        float upperbound = 100f;

        // construct the trait
        AccumulatedTraitInfo t = new AccumulatedTraitInfo(resourceTraitName);
        float value = 0f;
        // Levels split 0 to 100 evenly. For example, 4 levels give 0, 25, 50, 75; the upper bound
        // itself is never a level value.
        float incr = upperbound / numberOfLevels;
        for (int i = 0; i < numberOfLevels; ++i) {
          // create name for trait value
          string name = string.Format("{0}{1}{2}", levelPrefix, (levelPrefix == "" ? "" : " "), i);
          // assign value to trait value
          if(i > 0) // first trait value is always lowerbound
            value += incr;
          // Rounded to 4 decimals to absorb the drift from repeated float addition. For example, 3
          // levels give 0, 33.3333, 66.6667.
          AccumulatedTraitValue tresource = new AccumulatedTraitValue(name, (float)Math.Round(value, 4));
          // add to trait
          t.Add(name, tresource);
        }

        // create an accumulator for use in managing the resource
        AccumulatorInfo a = new AccumulatorInfo(pop.AccumulatorData, accumulatorName,
                                                upperbound, upperbound, upperbound, upperbound,
                                                true, lowerbound, true, upperbound);
        pop.AccumulatorData.SetValue(a, true);

        // update the trait's accumulator name
        t.AccumulatorName = a.Name;

        // store the trait
        pop.TraitsData.SetValue(t, true);

        // construct the Accumulate event
        Accumulate ev = (Accumulate)pop.TheScenario.Events.ConstructNewHexSimEvent(typeof(Accumulate), resourceEventName, pop.Name);

        // construct the AcquiredResourceUpdaterFunction and place into the Accumulate event
        AcquiredResourceUpdaterFunction ar = new AcquiredResourceUpdaterFunction(ev);
        ar.TargetAccumulatorName = a.Name;
        ev.Updaters.Add(ar);

        ev.DisplayColor = evDisplayColor;
        pop.TheScenario.Events.InsertInMainBefore(0, ev);
      } catch (Exception ex) {
        string errorText = string.Format("An exception occurred:\n{0}", ex.Message);
        return new MethodResult(false, errorText);
      }
      return new MethodResult(true);
    }

    /// <summary>
    /// Assemble the trait and other necessary data to create a template
    /// for managing floater-group status in a simulation
    /// </summary>
	  public MethodResult CreateFloaterGroupStatusTraitData(PopParameters pop, 
      string traitName, string eventName, string accumulatorName, System.Drawing.Color evDisplayColor)
	  {
      try {
        // -1 bounds with the limits switched off leave the accumulator unbounded.
        float lowerbound = -1f; // resource-lower, group-upper
        float upperbound = -1f; // resource-upper, group-lower

        // construct the trait
        AccumulatedTraitInfo t = new AccumulatedTraitInfo(traitName);
        // Accumulator value 0 means floater and 1 means group member.
        AccumulatedTraitValue floater = new AccumulatedTraitValue("Floater", 0);
        t.Add(floater.Name, floater);
        AccumulatedTraitValue munit = new AccumulatedTraitValue("Group Member", 1);
        t.Add(munit.Name, munit);

        // create an accumulator for use in managing the resource
        AccumulatorInfo a = new AccumulatorInfo(pop.AccumulatorData, accumulatorName,
                                                0, 0, 1, 1,
                                                false, lowerbound, false, upperbound);
        pop.AccumulatorData.SetValue(a, true);

        // update the trait's accumulator name
        t.AccumulatorName = a.Name;

        // store the trait
        pop.TraitsData.SetValue(t, true);

        // construct the Accumulate event
        Accumulate ev = (Accumulate)pop.TheScenario.Events.ConstructNewHexSimEvent(typeof(Accumulate), eventName, pop.Name);

        // construct the GroupSizeUpdaterFunction and place into the Accumulate event
        GroupSizeUpdaterFunction ar = new GroupSizeUpdaterFunction(ev);
        ar.TargetAccumulatorName = a.Name;
        ev.Updaters.Add(ar);

        ev.DisplayColor = evDisplayColor;
        pop.TheScenario.Events.InsertInMainBefore(0, ev);
      } catch (Exception ex) {
        string errorText = string.Format("An exception occurred:\n{0}", ex.Message);
        return new MethodResult(false, errorText);
      }
      return new MethodResult(true);
	  }

    /// <summary>
    /// Assemble the trait and other necessary data to create a template
    /// for managing generic stochastic switch in a simulation
    /// </summary>
    public MethodResult CreateStochasticSwitchTraitsData(PopParameters pop,
      string traitName, string accumulatorName, double probabilitySwitchIsOn, string eventName, System.Drawing.Color evDisplayColor)
    {
      // status is always true when the try starts. The check inside only matters if a failure is
      // recorded before it.
      MethodResult status = new MethodResult(true);
      float lowerbound = 0, upperbound = 1;
      try {
        if (status) {
          // construct the trait
          AccumulatedTraitInfo t = new AccumulatedTraitInfo(traitName);
          AccumulatedTraitValue off = new AccumulatedTraitValue("Off", 0);
          t.Add(off.Name, off);
          AccumulatedTraitValue on = new AccumulatedTraitValue("On", 1);
          t.Add(on.Name, on);

          // create an accumulator for use in managing the resource
          AccumulatorInfo a = new AccumulatorInfo(pop.AccumulatorData, accumulatorName,
                                                  0, 0, 0, 0,
                                                  true, lowerbound, true, upperbound);
          pop.AccumulatorData.SetValue(a, true);

          // update the trait's accumulator name
          t.AccumulatorName = a.Name;

          // store the trait
          pop.TraitsData.SetValue(t, true);

          // create default populationwise accumulator bounding
          a.SetTraitsAndTraitCombinationBounds(new List<string>(new string[] { t.Name }));
          foreach (AccumulatorBounds ab in a.Bounds) {
            // Each trait value is pinned to one value. On is pinned to exactly 1 and every other
            // value to 0.
            float v = ab.Name == on.Name ? 1.0f : 0.0f;
            ab.Lower = v;
            ab.Upper = v;
          }

          // construct the Accumulate event
          Accumulate ev = (Accumulate)pop.TheScenario.Events.ConstructNewHexSimEvent(typeof(Accumulate), eventName, pop.Name);

          StochasticTriggerUpdaterFunction sswitch = new StochasticTriggerUpdaterFunction(ev);
          sswitch.TargetAccumulatorName = a.Name;
          // Parameter 0 holds the probability that the switch turns on.
          sswitch.SetParameter(0, probabilitySwitchIsOn);
          ev.Updaters.Add(sswitch);

          ev.DisplayColor = evDisplayColor;
          pop.TheScenario.Events.InsertInMainBefore(0, ev);
        }
      } catch (Exception ex) {
        string errorText = string.Format("An exception occurred:\n{0}", ex.Message);
        // AND keeps any earlier status and adds this failure to it.
        status.AND(new MethodResult(false, errorText));
      }
      return status;
    }

    public MethodResult CreateMateTraitsData(PopParameters pop, string genderTraitName, string mateTraitName, string mateAccumulatorName) {
      MethodResult result = new MethodResult(true);
      try {
        AccumulatorInfo ai = new AccumulatorInfo(pop.AccumulatorData, mateAccumulatorName,
                                        0, 0, 0, 0, false, -1, false, -1);
        ProbabilisticTraitInfo genderTrait = new ProbabilisticTraitInfo(genderTraitName);
        // Equal 50/50 shares for both sexes, both in the initial shares and in the other shares.
        genderTrait.Add("Male", new ProbabilisticTraitValue("Male", 50, 50));
        genderTrait.Add("Female", new ProbabilisticTraitValue("Female", 50, 50));

        AccumulatedTraitInfo matedTrait = new AccumulatedTraitInfo(mateTraitName);
        matedTrait.AccumulatorName = ai.Name;
        matedTrait.Add("False", new AccumulatedTraitValue("False", 0));
        matedTrait.Add("True", new AccumulatedTraitValue("True", 1));

        // The gender trait is stored before the accumulator, so a failure when storing the
        // accumulator leaves the gender trait in place.
        pop.TraitsData.SetValue(genderTrait, true);

        pop.AccumulatorData.SetValue(ai, true);

        pop.TraitsData.SetValue(matedTrait, true);
      } catch (Exception ex) {
        result.SetStatus(MethodResult.FailLevel.Error, string.Format("An exception occurred:\n{0}", ex.Message));
      }
      return result;
    }

    public MethodResult CreateSequencedTraitData(PopParameters pop, int numberOfTraitValues,
                                  string traitName, string stagePrefix,
                                  float initialValue, float incrementValue,
                                  string accumulatorName) {
      try {
        float value = initialValue;
        // The accumulated type is fixed, which makes the cast further down valid whenever
        // construction succeeds.
        TraitInfo t = ConstructNewTraitInfo(typeof(AccumulatedTraitInfo), traitName);
        for (int i = 0; i < numberOfTraitValues; ++i) {
          string name = string.Format("{0}{1}{2}", stagePrefix, (stagePrefix == "" ? "" : " "), i);
          // Values 0 and 1 both hold initialValue; from index 2 on the value rises by
          // incrementValue. For example, initial 5 and increment 2 give 5, 5, 7, 9.
          if (i > 1)
            value = initialValue + (i-1) * incrementValue; // 1st & 2nd are the same
          ITraitValue trstg = new AccumulatedTraitValue(name, value);
          t.Add(trstg.Name, trstg);
        }

        AccumulatorInfo a = new AccumulatorInfo(pop.AccumulatorData, accumulatorName,
                                                0, 0, 0, 0,
                                                false, -1, false, -1);
        pop.AccumulatorData.SetValue(a, true);
        ((AccumulatedTraitInfo)t).AccumulatorName = a.Name;

        pop.TraitsData.SetValue(t, true);
      } catch (Exception ex) {
        string errorText = string.Format("An exception occurred:\n{0}", ex.Message);
        return new MethodResult(false, errorText);
      }
      return new MethodResult(true);
    }

    /// <summary>
    /// Create a pair of traits, an accumulated and a probabilistic
    /// one, to support a 1-d migration matrix.
    /// </summary>
    public MethodResult CreateMigrationTraitData(PopParameters pop, List<int> bins, string seriesName)
    {
      try {
        // The accumulator uses the same name as the index trait.
        string traitName = string.Format("{0} (Index)", seriesName);
        TraitInfo acctrait = ConstructNewTraitInfo(typeof(AccumulatedTraitInfo), traitName);
        foreach (int nOut in bins) {
          string name = string.Format("{0} (Index {1})", seriesName, nOut);
          // Each bin's number is used directly as its accumulator value.
          ITraitValue t = new AccumulatedTraitValue(name, (float)nOut);
          acctrait.Add(t.Name, t);
        }

        AccumulatorInfo a = new AccumulatorInfo(pop.AccumulatorData, traitName, 0, 0, 0, 0, false, -1, false, -1);
        pop.AccumulatorData.SetValue(a, true);
        ((AccumulatedTraitInfo)acctrait).AccumulatorName = a.Name;

        pop.TraitsData.SetValue(acctrait, true);

        traitName = string.Format("{0} (Selector)", seriesName);
        TraitInfo probtrait = ConstructNewTraitInfo(typeof(ProbabilisticTraitInfo), traitName);
        foreach (int nOut in bins) {
          string name = string.Format("{0} (Selector {1})", seriesName, nOut);
          ITraitValue t;
          // Every bin equal to the first bin starts with 100. All other bins start with 0. An
          // empty bins list never reaches this line.
          if (nOut == bins[0])
            t = new ProbabilisticTraitValue(name, 100, 100);
          else
            t = new ProbabilisticTraitValue(name, 0, 0);
          probtrait.Add(t.Name, t);
        }
        pop.TraitsData.SetValue(probtrait, true);
      } catch (Exception ex) {
        string errorText = string.Format("An exception occurred:\n{0}", ex.Message);
        return new MethodResult(false, errorText);
      }
      return new MethodResult(true);
    }
    /// <summary>
    /// From the provided traits, determine if the traits are
    /// available and there are associated trait-values
    /// available
    /// </summary>
    /// <param name="traitNames">traits of interest</param>
    /// <param name="allowNone">indicate that an empty combination set is allowed</param>
    /// <returns>
    /// false: if TraitInfo to be found does not exist or if TraitValue not 
    /// found in TraitInfo
    /// </returns>
    public MethodResult ValidTraits(List<string> traitNames, bool allowNone) {
      // An empty population name leaves the location text out of the messages.
      return ValidTraits(traitNames, this, "", allowNone);
    }

    /// <summary>
    /// Determine if the specified Traits are present and that all
    /// the specified combinations are available
    /// </summary>
    /// <param name="traitNames">list of traits, or all traits if null</param>
    /// <param name="combos">the combinations that are to be examined</param>
    /// <returns>success and message (e.g. if failure) or just success</returns>
    public MethodResult ValidTraitCombinations(List<string> traitNames, List<TraitCombination> combos)
    {
      return ValidTraitCombinations(traitNames, combos, this);
    }

    /// <summary>
    /// Check that this traits data object is ready for use in the
    /// context of the simulation
    /// </summary>
    /// <param name="pop">owning population</param>
    /// <returns>description of issue or success</returns>
    /// <remarks>
    /// Conditions checked:
    ///   1. See GeneticTrait.ValidForSimulation for details.
    ///   2. See T/AccumulatedTrait.ValidForSimulation for details.
    ///   3. See ProbabilityVector.ValidForSimulation for details.
    /// </remarks>
    public MethodResult ValidForSimulation(PopParameters pop) {
      MethodResult result = new MethodResult(true);
      // AND gathers every trait's problems instead of stopping at the first.
      foreach (TraitInfo ti in _traits.Values) {
        result.AND(ti.ValidForSimulation(pop));
      }
      return result;
    }

    public MethodResult ValidForSimulation(PopParameters pop, string traitName) {
      // A missing trait fails here, before the indexer could throw.
      MethodResult result = new MethodResult(_traits.ContainsKey(traitName), "", string.Format("Trait {0} not found.", traitName));
      if (result) {
        result = _traits[traitName].ValidForSimulation(pop);
      }
      return result;
    }

// static methods
    public static MethodResult ValidTraits(List<string> traitNames, PopParameters popSource) {
      MethodResult chk = ValidPopSource(popSource);
      if(chk)
        chk = ValidTraits(traitNames, popSource.TraitsData, popSource.Name, false);
      return chk;
    }

    public static MethodResult ValidTraits(List<string> traitNames, PopParameters popSource, bool allowNone) {
      MethodResult chk = ValidPopSource(popSource);
      if (chk)
        chk = ValidTraits(traitNames, popSource.TraitsData, popSource.Name, allowNone);
      return chk;
    }

    public static MethodResult ValidTraitAndValuePairs(Dictionary<string, string> tvPairs, PopParameters popSource, bool allowNone) {
      MethodResult chk = ValidPopSource(popSource);
      // When allowNone is set, both the empty-collection check and the empty-pairs check are
      // skipped.
      if (chk && !allowNone) {
        chk.Status = popSource.TraitsData.Count > 0;
        if (!chk)
          chk.Text = string.Format("No traits defined in Population \"{0}\".", popSource.Name);
      }
      if (chk && !allowNone) {
        chk.Status = tvPairs.Count > 0;
        if (!chk)
          chk.Text = "At least one trait must be specified.";
      }
      if (chk) {
        foreach (KeyValuePair<string, string> pair in tvPairs) {
          // The population source was checked once above, so each pair skips that check.
          chk.AND(ValidTraitAndValuePair(pair.Key, pair.Value, popSource, false));
        }
      }
      return chk;
    }

    public static MethodResult ValidTraitAndValuePair(string traitName, string valueName, PopParameters popSource, bool validatePopSource) {
      MethodResult chk = validatePopSource ? ValidPopSource(popSource) : new MethodResult(true);
      if (chk) {
        // The trait is checked first, so a value error is reported only for a trait that exists.
        chk = ValidTraitName(traitName, popSource, validatePopSource);
        if(chk)
          chk = ValidTraitValueName(traitName, valueName, popSource, validatePopSource);
      }
      return chk;
    }

    public static MethodResult ValidTraitName(string traitName, PopParameters popSource, bool validatePopSource) {
      MethodResult chk = validatePopSource ? ValidPopSource(popSource) : new MethodResult(true);
      // With validatePopSource false, a null popSource throws here.
      if (chk && !popSource.TraitsData.Contains(traitName))
        chk.SetStatus(MethodResult.FailLevel.Error, 
          string.Format("Trait \"{0}\" is not available in population \"{1}\"", traitName, popSource.Name));
      return chk;
    }

    public static MethodResult ValidTraitValueName(string traitName, string valueName, PopParameters popSource, bool validatePopSource) {
      MethodResult chk = validatePopSource ? ValidPopSource(popSource) : new MethodResult(true);
      if (chk && !popSource.TraitsData.ContainsTraitValue(traitName, valueName))
        chk.SetStatus(MethodResult.FailLevel.Error,
          string.Format("Trait value \"{0}\" is not available in Trait \"{1}\"", valueName, traitName));
      return chk;
    }

    public static MethodResult ValidTraitCombinationIndices(List<string> traitNames, List<int> comboIndices, PopParameters popSource)
    {
      MethodResult chk = ValidPopSource(popSource);
      if (!chk)
        return chk;         // invalid source
      // Indices are checked against the combinations of the traits in canonical order, with empty
      // traits left out.
      if (traitNames.Count > 0) {
        // to make sense have to have at least one combination
        if (comboIndices.Count == 0) {
          chk.Status = false;
          chk.Text = "At least one trait combination must be specified.";
        } else {
          List<string> combos = popSource.TraitsData.GetTraitCombinations(traitNames);
          int numofcombos = combos.Count;
          if (numofcombos <= 0) {
            chk.Status = false;
            chk.Text = "Specified traits do not produce any trait combinations.";
          } else {
            StringBuilder sb = new StringBuilder();
            foreach (int index in comboIndices) {
              // Every index outside the range 0 to count-1 is listed, not just the first.
              if (index < 0 || index >= numofcombos) {
                sb.AppendFormat("{0}, ", index);
              }
            }
            if (sb.Length > 0) {
              chk.Status = false;
              // Remove drops the trailing ", " separator.
              chk.Text = string.Format("Trait combination indices: {0} are outside acceptable range", sb.ToString().Remove(sb.Length-2));
            }
          }
        }
      } else {
        chk.Status = false;
        // With no traits, any indices are an error. With neither traits nor indices, the check
        // still fails.
        chk.Text = comboIndices.Count > 0 ? "Trait Combinations exist without any Traits" : "No trait combinations available.";
      }
      return chk;
    }

    public static MethodResult ValidTraitCombinations(List<string> traitNames, List<TraitCombination> combos, PopParameters popSource) {
      MethodResult chk = ValidPopSource(popSource);
      if (chk)
        chk = ValidTraitCombinations(traitNames, combos, popSource.TraitsData);
      return chk;
    }

    public static List<List<string>> BuildCombinationsSourceList(IList<string> traitNames, Traits traits) {
      List<List<string>> storage = new List<List<string>>();
      // assemble the sources
      foreach (TraitInfo ti in traits._traits.Values) {
        if (!traitNames.Contains(ti.Name))
          continue;
        List<string> names = new List<string>();
        foreach (string tvname in ti.Keys)
          names.Add(tvname);
        if (names.Count > 0)
          storage.Add(names);
      }
      return storage;
    }

    public static List<string> BuildCombinationsIter(IList<string> traitNames, Traits traits) {
      List<List<string>> sources = BuildCombinationsSourceList(traitNames, traits);
      // The source list is built fresh here, so the reversal inside does not affect the caller.
      return BuildCombinationsIter(sources);
    }

    public static List<string> BuildCombinationsIter(List<List<string>> sourceLists) {
      List<string> combinations = new List<string>();
      // Reverses the caller's list in place. Each later list is put in front, so the first list
      // ends up leftmost and varies slowest. For example, [a1,a2] and [b1] give "a1, b1", "a2,
      // b1".
      sourceLists.Reverse();
      foreach (List<string> nextlist in sourceLists) {
        // An empty list met before any combinations exist is skipped. An empty list met later
        // clears all combinations built so far.
        if (combinations.Count == 0) {
          foreach (string dat in nextlist)
            combinations.Add(dat);
          continue;
        }
        List<string> newcombinations = new List<string>();
        foreach (string next in nextlist) {
          foreach (string comb in combinations) {
            newcombinations.Add(string.Format("{0}, {1}", next, comb));
          }
        }
        combinations = newcombinations;
      }
      return combinations;
    }

    /// <summary>
    /// Assemble the list of trait combinations available
    /// </summary>
    /// <param name="traitNames">list of traits to assemble combinations of</param>
    /// <param name="traits">provides access to all traits</param>
    /// <returns>list of combinations; empty if unable to assemble (i.e. at least one trait not found)</returns>
    private static List<Dictionary<string, uint>> BuildCombinations(List<string> traitNames, Traits traits) {
      // With no traits left to add, the recursion ends with no combinations; the innermost trait
      // then starts new single-entry maps.
      if (traitNames.Count == 0)
        return new List<Dictionary<string, uint>>();

      List<string> others = new List<string>(traitNames);
      others.RemoveAt(0);

      List<Dictionary<string, uint>> combinations = BuildCombinations(others, traits);
      // The whole trait is deep-copied just to read its names and IDs. An unknown name at any
      // depth empties the whole result.
      TraitInfo source = traits.GetClone(traitNames[0]);
      if (source == null)
        return new List<Dictionary<string, uint>>();
      // A trait with no values is left out, and the combinations of the remaining traits pass
      // through unchanged.
      if (source.Keys.Count == 0)
        return combinations;

      List<Dictionary<string, uint>> storage = new List<Dictionary<string, uint>>();
      foreach (string key in source.Keys) {
        if (combinations == null || combinations.Count == 0) {
          Dictionary<string, uint> onecombo = new Dictionary<string, uint>();
          onecombo.Add(source.Name, ((ITraitValue)source[key]).ID);
          storage.Add(onecombo);
        } else {
          foreach (Dictionary<string, uint> original in combinations) {
            // Each combination is copied so that the sibling value combinations do not share one
            // dictionary.
            Dictionary<string, uint> onecombo = new Dictionary<string, uint>(original);
            onecombo.Add(source.Name, ((ITraitValue)source[key]).ID);
            storage.Add(onecombo);
          }
        }
      }
      return storage;
    }

    /// <summary>
    /// Construct a list of combinations from a list of lists; works even if there are no lists or
    /// if one of the lists is empty
    /// </summary>
    /// <param name="combos">an intermediate accumulating variable to support recursion</param>
    /// <param name="sourceLists">lists of values whose combinations are to be generated</param>
    /// <returns>
    /// the trait combinations as array positions in the same order as
    /// the receiving array; if no lists are available then the return
    /// list is empty; if there is a list that is empty then the combinations
    /// are produced without that empty list; if any list is null then an
    /// exception is thrown
    /// </returns>
    private static List<string> TraitCombinationsHelper(List<string> combos, List<List<string>> sourceLists) {
      if (sourceLists.Count < 1)
        return combos;

      List<string> newcombos = new List<string>();
      // The first list gives the starting combinations. An empty first list leaves combos empty,
      // so the next list starts over, which is why empty lists are skipped.
      if (combos.Count < 1) {
        foreach (string trait in sourceLists[0]) {
          newcombos.Add(trait);
        }
      } else {
        foreach (string base_trait in combos) {
          foreach (string trait in sourceLists[0]) {
            // Values are joined with ", ". The splitting and matching code depends on this
            // separator.
            newcombos.Add(string.Format("{0}, {1}", base_trait, trait));
          }
        }
      }
      // Consumes the caller's list one head at a time, then recurses on what is left.
      sourceLists.RemoveAt(0);
      return TraitCombinationsHelper(newcombos, sourceLists);
    }

    private static MethodResult ValidPopSource(PopParameters popSource) {
      MethodResult chk = new MethodResult(popSource != null);
      if (!chk)
        chk.Text = "No population available.\nTraits data cannot be validated without a specific population.";
      return chk;
    }

    /// <summary>
    /// This check is about trait names only. Value counts are not checked here.
    /// </summary>
    private static MethodResult ValidTraits(List<string> traitNames, Traits traitsData, string popName, bool allowNone) {
      MethodResult chk = new MethodResult(true);
      string poptext = string.IsNullOrEmpty(popName) ? "" : string.Format(" in population \"{0}\"", popName);
      // allowNone permits both an empty collection and an empty request. Unknown names still fail.
      if (!allowNone) {
        chk.Status = traitsData.Count > 0;
        if (!chk)
          chk.Text = string.Format("No traits defined{0}.", poptext);
      }
      if (chk && !allowNone) {
        chk.Status = traitNames.Count > 0;
        if (!chk)
          chk.Text = "At least one trait must be specified.";
      }
      if (chk) {
        StringBuilder sb = new StringBuilder();
        foreach (string name in traitNames) {
          // Unknown names are gathered in request order, each quoted and followed by ", ".
          if (!traitsData.Contains(name))
            sb.AppendFormat("\"{0}\", ", name);
        }
        chk.Status = sb.Length == 0;
        if (!chk) {
          chk.Text = string.Format("Traits: {0} are not available{1}.", sb.ToString().Remove(sb.Length - 2), poptext);
        }
      }
      return chk;
    }

    private static MethodResult ValidTraitCombinations(List<string> traitNames, List<TraitCombination> combos, Traits traitsData)
    {
      MethodResult result = new MethodResult(true);
      if (traitNames == null)
        traitNames = new List<string>(traitsData.TraitNames);
      // A null traitNames stands for all traits. Only an empty list takes the no-traits branch.
      if (traitNames == null || traitNames.Count > 0) {
        // ensure that the specified traits are available and they
        // actually have associated trait values available (i.e. not empty)
        result = ValidTraits(traitNames, traitsData, "", false);
        if (!result)
          return result;      // message will indicate specific issue
        // to make sense have to have at least one combination
        if (combos == null || combos.Count == 0) {
          result.Status = false;
          result.Text = "At least one trait combination must be specified.";
        } else {
          // retrieve the available combinational data
          List<TraitCombination> lcombos = Traits.GetCombinations(traitNames, traitsData);
          int numofcombos = lcombos.Count;
          if (numofcombos <= 0) {
            result.Status = false;
            result.Text = "Specified traits do not produce any trait combinations.";
          } else {
            StringBuilder sb = new StringBuilder();
            uint inUse = 0;
            foreach (TraitCombination tc in combos) {
              // Membership uses TraitCombination equality.
              if (!lcombos.Contains(tc))
                sb.AppendFormat("{0}, ", tc.ToString());
              else if (tc.InUse)
                ++inUse;
            }
            if (sb.Length > 0) {
              result.Status = false;
              result.Text = string.Format("Trait combinations: {0} are outside acceptable range", sb.ToString().Remove(sb.Length - 2));
            }
            // At least one valid combination must be marked in use. This failure is added on top
            // of any out-of-range message.
            if (inUse < 1) {
              string m = "No trait combinations selected.";
              result.AND(new MethodResult(false, m));
            }
          }
        }
      } else {
        result.Status = false;
        // An empty trait list fails whether or not combinations were given. Only the message
        // differs.
        result.Text = combos != null && combos.Count > 0 ? "Trait Combinations exist without any Traits" : "No trait combinations available.";
      }
      return result;
    }
  }
}
