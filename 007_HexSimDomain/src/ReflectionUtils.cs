/*
 * Gathers, for one GlobalDataType, every name of global data that a domain object refers to, as
 * display-key and value string pairs. GetGlobalDataProperties first handles the types whose
 * references sit inside nested collections: populations, accumulate, interaction, mutate, hexmap
 * and event-group objects. It recurses into their children, then reads the object's attributed
 * properties generically. GetEventGlobalDataProperties repeats that logic but appends into a list
 * the caller owns, which is how the members of an event group are walked. The AddKvpValue
 * overloads turn strings, lists and spatial sources into pairs, and EchoObject and
 * RecurOnPropertyInfo only write reflection details to the console.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Reflection;

namespace HexSimDomain
{ 
    /// <summary>
    /// Returns strings for all properties with GlobalDataType matching the parameter.
    /// </summary>
    public class ReflectionUtils
    {
        /// <summary>
        /// Builds a fresh list on every call and merges the lists from recursive calls into it, so
        /// pairs appear depth-first in visiting order. For an object of a handled type, the
        /// type-specific branch and the generic attributed-property pass both run. Duplicate pairs
        /// are not removed.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetGlobalDataProperties(Object curObj, GlobalDataType findType)
        {
            List<KeyValuePair<string, string>> globalItemsSorted = new List<KeyValuePair<string,string>>();

            // A null object, such as a missing child reached by recursion, yields an empty list
            // rather than an exception.
            if (curObj == null) { return globalItemsSorted;  }
            // Only one of these type branches can run, and the order of the checks matters only if
            // an object matches more than one of the listed types.
            if (curObj is PopParameters)
            {
                PopParameters pop = (PopParameters)curObj;
                // Resource targeting data of the range settings is scanned like any other object,
                // so its attributed properties add their pairs ahead of the trait pairs.
                globalItemsSorted.AddRange(GetGlobalDataProperties(pop.RangeData.ResourceTargetData, findType));
                foreach (string t in pop.TraitsData.TraitNames)
                {
                    // Trait clones are inspected only for the two types that need them:
                    // accumulated traits give accumulator names and genetic traits give locus
                    // names. Other find types skip the trait loop body.
                    if (findType == GlobalDataType.Accumulator)
                    {
                        // A trait that is not an AccumulatedTraitInfo casts to null and adds
                        // nothing.
                        AccumulatedTraitInfo aTrait = pop.TraitsData.GetClone(t) as AccumulatedTraitInfo;
                        if (aTrait != null)
                        {
                            string keyText = String.Format("Trait \"{0}\" Accumulator", t);
                            AddKvpValue(keyText, aTrait.AccumulatorName, globalItemsSorted);
                        }
                    }
                    else if (findType == GlobalDataType.Locus)
                    {
                        GeneticTraitInfo gTrait = pop.TraitsData.GetClone(t) as GeneticTraitInfo;
                        if (gTrait != null)
                        {
                            string keyText = String.Format("Trait \"{0}\" Locus", t);
                            AddKvpValue(keyText, gTrait.LocusName, globalItemsSorted);
                        }
                        else
                        {
                            // The second genetic trait form can reference several loci, so their
                            // names are joined into one value.
                            GeneticTraitInfo2 gTrait2 = pop.TraitsData.GetClone(t) as GeneticTraitInfo2;
                            if (gTrait2 != null)
                            {
                                string keyText = String.Format("Trait \"{0}\" Locus", t);
                                // Each locus name is followed by a space, so names ["A","B"] give
                                // the value "A B " with a trailing space, and an empty LociNames
                                // gives "".
                                StringBuilder sb = new StringBuilder();
                                foreach (String lname in gTrait2.LociNames)
                                {
                                    sb.Append(lname);
                                    sb.Append(" ");
                                }
                                AddKvpValue(keyText, sb.ToString(), globalItemsSorted);
                            }
                        }
                    }
                }
            }
            else if (curObj is Accumulate)
            {
                Accumulate acc = (Accumulate)curObj;
                // Unstratified updaters are visited first, then each stratified group contributes
                // its stratification's pairs followed by its own updaters' pairs.
                foreach (UpdaterFunction updater in acc.Updaters)
                {
                    globalItemsSorted.AddRange(GetGlobalDataProperties(updater, findType));
                }
                for (int j = 0; j < acc.NumberOfStratifiedUpdaterGroups; j++)
                {
                    TraitStratifiedFloatData tsd = acc.GetTraitStratification(j);
                    globalItemsSorted.AddRange(GetGlobalDataProperties(tsd, findType));
                    List<UpdaterFunction> funcs = acc.GetStratifiedUpdaterFunctionList(j);
                    foreach (UpdaterFunction updater in funcs)
                    {
                        globalItemsSorted.AddRange(GetGlobalDataProperties(updater, findType));
                    }
                }
            }
            else if (curObj is Interaction)
            {
                Interaction i = (Interaction)curObj;
                foreach (InteractionInstance ii in i.Interactions)
                {
                    globalItemsSorted.AddRange(GetGlobalDataProperties(ii, findType));
                    foreach (InteractionOutcome o in ii.Outcomes)
                    {
                        foreach (IInteractionChange change1 in o.P1ChangesList)
                        {
                            globalItemsSorted.AddRange(GetGlobalDataProperties(change1, findType));
                        }
                        foreach (IInteractionChange change2 in o.P2ChangesList)
                        {
                            globalItemsSorted.AddRange(GetGlobalDataProperties(change2, findType));
                        }
                    }
                }
            }
            else if (curObj is Mutate)
            {
                Mutate mt = (Mutate)curObj;
                // Mutate contributes only trait references. Each locus yields the list overload of
                // AddKvpValue, so a locus mapped to two traits gives keys such as "Locus \"L\"
                // Trait (1)" and "(2)".
                if (findType == GlobalDataType.Trait)
                {
                    foreach (string locusName in mt.LocusNames)
                    {
                        List<string> traits = mt.GetTraitNames(locusName);
                        string keyText = String.Format("Locus \"{0}\" Trait", locusName);
                        AddKvpValue(keyText, traits, globalItemsSorted);
                    }
                }
            }
            else if (curObj is PersistHexmap)
            {
                PersistHexmap pm = (PersistHexmap)curObj;
                if (findType == GlobalDataType.Variable)
                {
                    // The counter makes the keys one-based: the first input is "Generator Input
                    // (1)", the second "Generator Input (2)", and so on.
                    int n = 0;
                    foreach (string tempVarName in pm.GeneratorData.GeneratorInputNames)
                    {
                        string keyText = String.Format("Generator Input ({0})", n + 1);
                        ++n;
                        AddKvpValue(keyText, tempVarName, globalItemsSorted);
                    }
                }
            }
            else if (curObj is EventGroup)
            {
                // Events of a group are walked through GetEventGlobalDataProperties, which appends
                // directly into this method's list instead of returning a new one.
                foreach (HexSimEvent hse in ((EventGroup)curObj).EventList.Sequence)
                {
                    GetEventGlobalDataProperties(hse, findType, globalItemsSorted);
                }
            }

            //! Generic Processing
            //! Iterate on the properties of the current object
            List<PropertyInfo> curObjProps = GlobalDataAttribute.GetAttributedProperties(curObj, findType);
            // The generic pass covers properties that GlobalDataAttribute.GetAttributedProperties
            // returns for this object and find type. Their Description text becomes the key.
            foreach (PropertyInfo curProp in curObjProps)
            {
                //! Get keyText
                string keyText = AttributeUtils.GetDescription(curProp);

                //! valueText modified by below cases
                Object curPropObj = curProp.GetValue(curObj, null);
                // Unset properties contribute nothing rather than an empty value.
                if (curPropObj == null)
                {
                    continue;
                }

                //! Process specific data types
                if (curPropObj is string)
                {
                    // add only if valid for accumulator
                    if (findType == GlobalDataType.Accumulator && curObj is UpdaterFunction && curProp.Name == "SourceAccumulatorName")
                    { 
                        // When searching accumulators, an updater's source accumulator name counts
                        // only when HasSourceAccumulatorName is true, and the same rule applies to
                        // SourcePopulation through HasSourcePopulation. In all other cases, string
                        // properties are added unconditionally, even when empty.
                        UpdaterFunction updater = (UpdaterFunction)curObj;
                        if (updater.HasSourceAccumulatorName) { AddKvpValue(keyText, (String)curPropObj, globalItemsSorted); }
                    }
                    else if (findType == GlobalDataType.Accumulator && curObj is UpdaterFunction && curProp.Name == "SourcePopulation")
                    { 
                        UpdaterFunction updater = (UpdaterFunction)curObj;
                        if (updater.HasSourcePopulation) { AddKvpValue(keyText, (String)curPropObj, globalItemsSorted); }
                    }
                    else { AddKvpValue(keyText, (String)curPropObj, globalItemsSorted); }
                }
                else if (curPropObj is List<string>)
                {
                    // Lists are split into one pair per element, with an index suffix when there
                    // is more than one.
                    AddKvpValue(keyText, (List<string>)curPropObj, globalItemsSorted);
                }
                else if (curPropObj is SpatialDataSource)
                {
                    // A spatial source adds its series name only when it is active.
                    AddKvpValue(keyText, (SpatialDataSource)curPropObj, globalItemsSorted);
                }
                else if (curPropObj is TraitStratifiedFloatData)
                {
                    // Trait-stratified data and matrices are recursed into, so their own
                    // attributed properties decide which pairs they add. A property value of any
                    // type not tested here is ignored.
                    TraitStratifiedFloatData tData = curPropObj as TraitStratifiedFloatData;
                    globalItemsSorted.AddRange(GetGlobalDataProperties(tData, findType));
                }
                else if (curPropObj is TraitStratifiedFloatMatrix)
                {
                    TraitStratifiedFloatMatrix tData = curPropObj as TraitStratifiedFloatMatrix;
                    globalItemsSorted.AddRange(GetGlobalDataProperties(tData, findType));
                }
            }
            // The list may be empty when nothing of the requested type is referenced.
            return globalItemsSorted;
        }

        /// <summary>
        /// Mirrors the type branches and generic pass of GetGlobalDataProperties without the
        /// PopParameters branch or a leading null check. It appends into kvpList, so callers
        /// accumulate results across many events in one list.
        /// </summary>
        public static void GetEventGlobalDataProperties(Object curObj, GlobalDataType findType, List<KeyValuePair<string, string>> kvpList)
        {
            if (curObj is Accumulate)
            {
                Accumulate acc = (Accumulate)curObj;
                foreach (UpdaterFunction updater in acc.Updaters)
                {
                    kvpList.AddRange(ReflectionUtils.GetGlobalDataProperties(updater, findType));
                }
                for (int j = 0; j < acc.NumberOfStratifiedUpdaterGroups; j++)
                {
                    TraitStratifiedFloatData tsd = acc.GetTraitStratification(j);
                    kvpList.AddRange(ReflectionUtils.GetGlobalDataProperties(tsd, findType));
                    List<UpdaterFunction> funcs = acc.GetStratifiedUpdaterFunctionList(j);
                    foreach (UpdaterFunction updater in funcs)
                    {
                        kvpList.AddRange(ReflectionUtils.GetGlobalDataProperties(updater, findType));
                    }
                }
            }
            else if (curObj is Interaction)
            {
                Interaction i = (Interaction)curObj;
                foreach (InteractionInstance ii in i.Interactions)
                {
                    kvpList.AddRange(ReflectionUtils.GetGlobalDataProperties(ii, findType));
                    foreach (InteractionOutcome o in ii.Outcomes)
                    {
                        foreach (IInteractionChange change1 in o.P1ChangesList)
                        {
                            kvpList.AddRange(ReflectionUtils.GetGlobalDataProperties(change1, findType));
                        }
                        foreach (IInteractionChange change2 in o.P2ChangesList)
                        {
                            kvpList.AddRange(ReflectionUtils.GetGlobalDataProperties(change2, findType));
                        }
                    }
                }
            }
            else if (curObj is Mutate)
            {
                Mutate mt = (Mutate)curObj;
                if (findType == GlobalDataType.Trait)
                {
                    foreach (string locusName in mt.LocusNames)
                    {
                        List<string> traits = mt.GetTraitNames(locusName);
                        string keyText = String.Format("Locus \"{0}\" Trait", locusName);
                        AddKvpValue(keyText, traits, kvpList);
                    }
                }
            }
            else if (curObj is PersistHexmap)
            {
                PersistHexmap pm = (PersistHexmap)curObj;
                if (findType == GlobalDataType.Variable)
                {
                    int n = 0;
                    foreach (string tempVarName in pm.GeneratorData.GeneratorInputNames)
                    {
                        string keyText = String.Format("Generator Input ({0})", n + 1);
                        ++n;
                        AddKvpValue(keyText, tempVarName, kvpList);
                    }
                }
            }
            else if (curObj is EventGroup)
            {
                foreach (HexSimEvent hse in ((EventGroup)curObj).EventList.Sequence)
                {
                    // Nested event groups recurse through this same method, sharing the one target
                    // list at every depth.
                    GetEventGlobalDataProperties(hse, findType, kvpList);
                }
            }

            //! Generic Processing
            //! Iterate on the properties of the current object
            List<PropertyInfo> curObjProps = GlobalDataAttribute.GetAttributedProperties(curObj, findType);
            // Same generic attributed-property pass as in GetGlobalDataProperties, with results
            // appended to kvpList.
            foreach (PropertyInfo curProp in curObjProps)
            {
                //! Get keyText
                string keyText = AttributeUtils.GetDescription(curProp);

                //! valueText modified by below cases
                Object curPropObj = curProp.GetValue(curObj, null);
                if (curPropObj == null)
                {
                    continue;
                }

                //! Process specific data types
                if (curPropObj is string)
                {
                    // add only if valid for accumulator
                    if (findType == GlobalDataType.Accumulator && curObj is UpdaterFunction && curProp.Name == "SourceAccumulatorName")
                    { 
                        UpdaterFunction updater = (UpdaterFunction)curObj;
                        if (updater.HasSourceAccumulatorName) { AddKvpValue(keyText, (String)curPropObj, kvpList); }
                    }
                    else if (findType == GlobalDataType.Accumulator && curObj is UpdaterFunction && curProp.Name == "SourcePopulation")
                    { 
                        UpdaterFunction updater = (UpdaterFunction)curObj;
                        if (updater.HasSourcePopulation) { AddKvpValue(keyText, (String)curPropObj, kvpList); }
                    }
                    else { AddKvpValue(keyText, (String)curPropObj, kvpList); }
                }
                else if (curPropObj is List<string>)
                {
                    AddKvpValue(keyText, (List<string>)curPropObj, kvpList);
                }
                else if (curPropObj is SpatialDataSource)
                {
                    AddKvpValue(keyText, (SpatialDataSource)curPropObj, kvpList);
                }
                else if (curPropObj is TraitStratifiedFloatData)
                {
                    TraitStratifiedFloatData tData = curPropObj as TraitStratifiedFloatData;
                    kvpList.AddRange(ReflectionUtils.GetGlobalDataProperties(tData, findType));
                }
                else if (curPropObj is TraitStratifiedFloatMatrix)
                {
                    TraitStratifiedFloatMatrix tData = curPropObj as TraitStratifiedFloatMatrix;
                    kvpList.AddRange(ReflectionUtils.GetGlobalDataProperties(tData, findType));
                }
            }
        }


        /// <summary>
        /// Base overload: all other overloads end here, adding exactly one pair and never checking
        /// for duplicates or null text.
        /// </summary>
        private static void AddKvpValue(string keyText, string valText, List<KeyValuePair<string, string>> kvpTarget)
        {
            kvpTarget.Add(new KeyValuePair<string, string>(keyText, valText));
        }

        /// <summary>
        /// An empty list adds no pairs. For keyText "Row Traits" and values ["sex","age"], it adds
        /// ("Row Traits (1)","sex") and ("Row Traits (2)","age"). A single value keeps the bare
        /// key.
        /// </summary>
        private static void AddKvpValue(string keyText, List<string> valTextList, List<KeyValuePair<string, string>> kvpTarget)
        {
            // Decided once before the loop, so every element of a multi-item list gets a suffix
            // and a one-item list gets none.
            bool showIndex = valTextList.Count > 1;
            string curKeyText = keyText;
            for (int listIndex = 0; listIndex < valTextList.Count; listIndex++)
            {
                if (showIndex)
                {
                    // Built from the original keyText on each pass, so suffixes never stack up.
                    curKeyText = String.Format("{0} ({1})", keyText, listIndex + 1);

                }
                AddKvpValue(curKeyText, valTextList[listIndex], kvpTarget);
            }
        }

        /// <summary>
        /// Inactive sources are skipped entirely, so their stale series names are not reported.
        /// </summary>
        private static void AddKvpValue(string keyText, SpatialDataSource valSds, List<KeyValuePair<string, string>> kvpTarget)
        {
            if (valSds.IsActive)
            {
                AddKvpValue(keyText, valSds.SeriesName, kvpTarget);
            }
        }

        private static void AddKvpValue(string keyText, TraitStratifiedFloatData tsd, List<KeyValuePair<string, string>> kvpTarget)
        {
            AddKvpValue(keyText, tsd.RowTraits, kvpTarget);
        }

        /////////////////////////////////////////////////////////////////////////////
        //! Refleciton Debug Methods Below
        /////////////////////////////////////////////////////////////////////////////
        public static void EchoObject(Object srcObj)
        {
            // A null object prints nothing.
            if (srcObj == null) { return;  }

            // FieldInfo
            Console.WriteLine("{0} FieldInfo items:", srcObj.ToString());
            // Instance fields of every visibility are listed, which shows the backing fields
            // behind properties as well.
            FieldInfo[] fieldInfos = srcObj.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (FieldInfo fi in fieldInfos)
            {
                Console.Write("Name=\"{0}\"", fi.Name);
                Console.Write("  FieldType=\"{0}\"", fi.FieldType);
                Console.Write("\n");
            }            
            
            // MemberInfo
            Console.WriteLine("{0} MemberInfo items:", srcObj.ToString());
            // GetMembers with no flags lists only public members, including inherited ones, each
            // with its declaring type.
            MemberInfo[] memberInfos = srcObj.GetType().GetMembers();
            foreach (MemberInfo mi in memberInfos)
            {
                Console.Write("Name=\"{0}\"", mi.Name);
                Console.Write(" MemberType=\"{0}\"", mi.MemberType);
                Console.Write(" DeclaringType=\"{0}\"", mi.DeclaringType);
                Console.Write("\n");
            }
        }

        /// <summary>
        /// Starts a console trace with no visited list; the private overload creates one on the
        /// first call.
        /// </summary>
        public static void RecurOnPropertyInfo(Object curObj, GlobalDataType findType)
        {
            RecurOnPropertyInfo(curObj, findType, null);
        }

        /// <summary>
        /// Prints the object graph reachable through public instance properties and marks each
        /// object as visited. Matching GlobalData properties are printed and everything else from
        /// the domain assembly is descended into.
        /// </summary>
        private static void RecurOnPropertyInfo(Object curObj, GlobalDataType findType, List<object> visited)
        {
            if (curObj == null) 
            { 
                Console.WriteLine("Null curObj.  Done.");
                return;
            }

            // Only the first call creates the list. Recursive calls pass the same instance, so
            // visited objects are tracked across the whole walk.
            if (visited == null) 
            { 
                visited = new List<object>();
            }

            // Past 5000 visited objects, it prints the most recent entries as a diagnostic but
            // does not stop the walk.
            if (visited.Count > 5000)
            {
                Console.WriteLine("!!! ERROR !!! Visited list > 5000");
                Console.WriteLine("Visited List's last 20 entries are:");
                for (int i = visited.Count - 1; i > visited.Count - 20; i--)
                {
                    Console.WriteLine("visited[{0}]={1}", i, visited[i]);
                }
            }

            Console.WriteLine("TOP curObj==\"{0}\"", AttributeUtils.GetDescription(curObj));
            // Added before the properties are read, so a property pointing back to this object is
            // reported as already visited instead of recursing.
            visited.Add(curObj);

            //! GetPropertyInfos of the current object
            BindingFlags bindingAttr = BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty;
            Type t = curObj.GetType();
            // Every public instance property is read, including ones without a GlobalData
            // attribute, so getters with side effects run here too.
            PropertyInfo[] propInfos = t.GetProperties(bindingAttr);
            foreach (PropertyInfo curProp in propInfos)
            {
                //! Get keyText
                string keyText = AttributeUtils.GetDescription(curProp);

                //! valueText modified by below cases
                Object curPropObj = curProp.GetValue(curObj, null);
                // Null values and values already in the visited list (found through Contains,
                // which uses Equals) are reported and skipped.
                if (curPropObj == null)
                {
                    Console.WriteLine("??? WARNING ??? PropertyInfo {0}: valueObj is null.", curProp.Name);
                    continue;
                }
                else if (visited.Contains(curPropObj))
                {
                    Console.WriteLine("??? WARNING ??? PropertyInfo {0}: valueObj already visited.", curProp.Name);
                    continue;
                }

                //! Determine if we are looking for this property based on the GlobalDataType
                Attribute[] tDescriptionArray = Attribute.GetCustomAttributes(curProp, typeof(GlobalDataAttribute));
                // Only the first GlobalData attribute on the property is compared, and a property
                // that matches is printed rather than recursed into.
                if (tDescriptionArray.Length > 0 && ((GlobalDataAttribute)(tDescriptionArray[0])).Type == findType)
                {
                    //! Process specific data types
                    if (curPropObj is string)
                    {
                       Console.WriteLine("({0})==\"{1}\"", keyText, (String)curPropObj);
                    }
                    else if (curPropObj is List<string>)
                    {
                        List<string> tempValue = (List<string>)curPropObj;
                        for (int i = 0; i < tempValue.Count; i++)
                        {
                            Console.WriteLine("({0})[{1}]==\"{2}\"", keyText, i, tempValue[i]);
                        }
                    }
                    else if (curPropObj is SpatialDataSource)
                    {
                        SpatialDataSource tempValue = (SpatialDataSource)curPropObj;
                        if (tempValue.IsActive)
                        {
                            Console.WriteLine("({0})==\"{1}\"", keyText, tempValue.SeriesName);
                        }
                    }
                    else
                    {
                        Console.WriteLine("Cannot process PropertyInfo \"{0}\": type={1}", curProp.Name, curPropObj);
                    }
                }
                else
                {           
                    //! Only recur on types defined in assembly!
                    bool recurOnPropObj = curPropObj.GetType().Assembly == typeof(Scenario).Assembly;
                    // Recursion is limited to reference types whose runtime type comes from the
                    // same assembly as Scenario. Strings and value types are excluded, and so are
                    // framework collections such as List<T>, because their type belongs to the
                    // framework assembly.
                    recurOnPropObj = recurOnPropObj && !(curPropObj is string);
                    recurOnPropObj = recurOnPropObj && !(curPropObj.GetType().IsValueType);
                    if (recurOnPropObj)
                    {
                        //! Recur into enumerables
                        if (curPropObj is System.Collections.ICollection)
                        {
                            // Collection types from the domain assembly are not traced themselves;
                            // each of their items is visited instead.
                            foreach (Object item in (System.Collections.ICollection)curPropObj)
                            {
                                RecurOnPropertyInfo(item, findType, visited);
                            }
                        }
                        else
                        {
                            RecurOnPropertyInfo(curPropObj, findType, visited);
                        }
                    }
                }
            }

            // Marks the end of this object's trace, so the TOP and BOT lines bracket the output of
            // its children.
            Console.WriteLine("BOT curObj==\"{0}\"", AttributeUtils.GetDescription(curObj));
            return;
        }
    } // ReflectionUtils
} // HexSimDomain
