/*
 * Holds a genetic accumulated trait: an ordered collection of named trait values, each an
 * AccumulatedTraitValue with a threshold, and a table of weighted alleles for each locus, kept in
 * a SortedList keyed by locus name. The Add, Remove and RemoveAt overrides force the first trait
 * value's threshold to negative infinity, so XML loading, CSV import and editing all follow that
 * rule. XML and CSV import and export move the loci table and the trait values in and out. The CSV
 * loci import checks each locus against a population's genetics data before it replaces the whole
 * table. Validation combines checks of thresholds, trait value types, the loci table and each
 * locus's alleles, and ValidInfoSpecificParameters first removes loci the population does not
 * define.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Trait values are expected in ascending threshold order with the first at negative infinity,
    /// which ValidThresholdValues checks. The per-locus weighted alleles are held alongside in
    /// _lociWeightedAlleles.
    /// </summary>
    [Description("Genetic Accumulated")]
    public class GeneticTraitInfo2 : TraitInfo
    {
        #region --- Locus - weighted alleles ---

        /// <summary>
        /// Each insertion path in this class keys an entry by the same string it gives as that
        /// entry's LocusName, and ValidLociCollection reports any entry where the two differ. The
        /// name and copy constructors create this table, and XMLInitialization creates it when it
        /// is still null.
        /// </summary>
        private SortedList<string, WeightedAlleles> _lociWeightedAlleles; // key is locus name

        public List<string> LociNames
        {
            get 
            {
                // Returns a fresh list in the table's sorted key order, so callers can change it
                // without touching the table. The list is empty when the table has not been
                // created yet.
                List<string> names = new List<string>();

                if (_lociWeightedAlleles != null)
                {
                    names.AddRange(_lociWeightedAlleles.Keys);
                }

                return names;
            }
        }

        #endregion

        #region --- Constructor and cloning ---

        /// <summary>
        /// Create a GeneticAccumulatedTrait instance from a XML node
        /// </summary>
        /// <param name="node">the XML node</param>
        public GeneticTraitInfo2(XmlNode node)
            : base(node)
        {
        }


        /// <summary>
        /// Simple constructor.
        /// </summary>
        /// <param name="name">the name of the trait information</param>
        /// This constructor does not add any "threshold-value" pairs to the 
        /// trait's sorted list.
        public GeneticTraitInfo2(string name) : base(name) 
        {
            // Starts with no loci. Entries appear later through AddWeightedAllele, ImportAlleles,
            // ImportLoci or XMLInitialization.
            _lociWeightedAlleles = new SortedList<string, WeightedAlleles>();
        }


        /// <summary>
        /// Clone the source
        /// </summary>
        /// <param name="source">the object state to copy</param>
        public GeneticTraitInfo2(GeneticTraitInfo2 srcInfo)
            : base(srcInfo)  // excludes Values, but includes name and units.
        {
            _description = srcInfo.Description;

            _lociWeightedAlleles = new SortedList<string, WeightedAlleles>();
            WeightedAlleles wa;
            // Each WeightedAlleles is cloned rather than shared with the source. The clone is
            // keyed by its own LocusName rather than the source key, and the two match whenever
            // the source table is consistent.
            foreach (string locusName in srcInfo._lociWeightedAlleles.Keys)
            {
                wa = (WeightedAlleles)srcInfo._lociWeightedAlleles[locusName].Clone();
                _lociWeightedAlleles.Add(wa.LocusName, wa);
            }
        }


        /// <summary>
        /// Create a copy of the object instance, including the name and values.
        /// </summary>
        /// <returns>a copy of the object as TraitInfo</returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the result gets its own loci table instead of
            // sharing the source's.
            GeneticTraitInfo2 newTraitInfo = new GeneticTraitInfo2(this);
            return newTraitInfo;
        }

        #endregion

        #region --- loci-weighted alleles ---

        public bool HasLocusWeightedAlleles(string locusName)
        {
            // True only for a non-empty name whose entry exists and holds at least one allele. The
            // empty-name test runs first, so ContainsKey is never handed a null key.
            return (!String.IsNullOrEmpty(locusName) && _lociWeightedAlleles.ContainsKey(locusName) && _lociWeightedAlleles[locusName].Alleles.Count > 0);
        }

        public WeightedAlleles LocusWeightedAllele(string locusName)
        {
            // Returns null, not an empty collection, when the locus has no entry.
            // GetNextUnusedAlleleIndex and ImportAlleles check for that, or check beforehand,
            // before using the result.
            WeightedAlleles wa = null;
            if (_lociWeightedAlleles.ContainsKey(locusName))
            {
                wa = _lociWeightedAlleles[locusName];
            }
            return wa;
        }

        public bool HasAlleleIndex(string locusName, int targetIndex)
        {
            // Short-circuits on HasLocusWeightedAlleles, so a missing or empty locus gives false
            // without indexing the table.
            return HasLocusWeightedAlleles(locusName) && _lociWeightedAlleles[locusName].HasAlleleIndex(targetIndex);
        }

        public int GetNextUnusedAlleleIndex(string locusName, int numberOfAlleles)
        {
            // With no entry for the locus, 0 is returned as the next index and numberOfAlleles is
            // not consulted.
            WeightedAlleles wa = LocusWeightedAllele(locusName);
            if (wa != null)
            {
                return wa.GetNextUnusedAlleleIndex(numberOfAlleles);
            }
            return 0;
        }


        public void AddWeightedAllele(string locusName, WeightedAllele wa)
        {
            // A null or empty name or a null allele is ignored silently, so the caller gets no
            // signal that nothing was added.
            if (String.IsNullOrEmpty(locusName) || wa == null)
            {
                return;
            }

            // The first allele for a locus creates its WeightedAlleles entry, keyed by the same
            // name that becomes its LocusName.
            if (!_lociWeightedAlleles.ContainsKey(locusName))
            {
                WeightedAlleles newWa = new WeightedAlleles();
                newWa.LocusName = locusName;
                _lociWeightedAlleles.Add(newWa.LocusName, newWa);
            }

            _lociWeightedAlleles[locusName].Add(wa);
        }

        public void RemoveWeightedAllele(string locusName, int alleleIndex)
        {
            if (String.IsNullOrEmpty(locusName))
            {
                return;
            }

            if (_lociWeightedAlleles.ContainsKey(locusName))
            {
                _lociWeightedAlleles[locusName].Remove(alleleIndex);
                // When the last allele is removed, the locus entry is dropped too. A locus emptied
                // this way therefore no longer appears in LociNames or fails ValidLociCollection
                // for being empty.
                if (_lociWeightedAlleles[locusName].Alleles.Count < 1)
                {
                    _lociWeightedAlleles.Remove(locusName);
                }
            }
        }

        public void RemoveAllWeightedAlleles(string locusName)
        {
            if (String.IsNullOrEmpty(locusName))
            {
                return;
            }

            if (_lociWeightedAlleles.ContainsKey(locusName))
            {
                // Drops the whole entry, not just its alleles. An unknown name does nothing.
                _lociWeightedAlleles.Remove(locusName);
            }
        }

        #endregion

        #region --- Add and remove trait values ---

        /// <summary>
        /// add a trait value to the collection
        /// </summary>
        /// <remarks>
        /// If the trait value is an AccumulatedTraitValue instance
        /// and the collection is currently empty, set the new trait value's
        /// threshold to NegativeInfinity.
        /// </remarks>
        public override void Add(object key, object value)
        {
            // Only a value added to an empty collection is forced to negative infinity; values
            // added later keep the threshold they carry. For example, XMLInitialization adding
            // values with thresholds 0, 5 and 10 ends with -Infinity, 5 and 10.
            if (this.Count < 1)
            {
                AccumulatedTraitValue atv = value as AccumulatedTraitValue;
                if (atv != null)
                {
                    atv.Threshold = Single.NegativeInfinity;
                }
            }
            base.Add(key, value);
        }


        /// <summary>
        /// remove an element from the collection
        /// </summary>
        /// <remarks>
        /// after removal, if the new first element is an AccumulatedTraitValue instance,
        /// reset this element's threshold to NegativeInfinity.
        /// </remarks>
        public override void Remove(object key)
        {
            base.Remove(key);
            // After a removal, whichever value is now first takes the negative infinity threshold
            // and its own threshold is lost. Example: removing the first of -Infinity, 5, 10
            // leaves -Infinity, 10, and re-adding the removed value does not bring the 5 back.
            if (this.Count > 0)
            {
                AccumulatedTraitValue atv = this[0] as AccumulatedTraitValue;
                if (atv != null)
                {
                    atv.Threshold = Single.NegativeInfinity;
                }
            }
        }

        public override void RemoveAt(int index)
        {
            // Applies the same first-threshold rule as Remove after a removal by position.
            // Removing a later index rewrites index 0 with the value it already holds.
            base.RemoveAt(index);
            if (this.Count > 0)
            {
                AccumulatedTraitValue atv = this[0] as AccumulatedTraitValue;
                if (atv != null)
                {
                    atv.Threshold = Single.NegativeInfinity;
                }
            }
        }

        #endregion

        #region --- xml serialization ---

        /// <summary>
        /// Configure the trait info instance from the contents of an XML node.
        /// </summary>
        /// <param name="node">the node specifying the trait's values</param>
        /// <remarks>
        /// Clears the existing Values list before loading the new collection.
        /// </remarks>
        public override void XMLInitialization(XmlNode node)
        {
            // Rejects any node not named geneticAccumulatedTrait by throwing HexSimException
            // before any state is touched.
            MethodResult mr = XMLutil.ConfirmNodeName(node, "geneticAccumulatedTrait");
            if (!mr)
            {
                throw new HexSimException(mr.Text);
            }

            _name = XMLutil.GetAttributeAsString(node, "name");

            // --------- loci-weighted alleles data

            if (_lociWeightedAlleles == null)
            {
                _lociWeightedAlleles = new SortedList<string, WeightedAlleles>();
            }
            // The table is emptied before reading, so loci not named in this node do not survive a
            // reload.
            _lociWeightedAlleles.Clear();

            WeightedAlleles weightedAlleles;
            // Every locus element must have a name. A missing name aborts with HexSimException
            // after earlier loci have already been added, leaving a partial table. A repeated
            // locus name makes SortedList.Add throw ArgumentException.
            XmlNodeList lociNodes = node.SelectNodes("locus");
            foreach (XmlNode locusNode in lociNodes)
            {
                weightedAlleles = new WeightedAlleles();
                weightedAlleles.LocusName = XMLutil.GetAttributeAsString(locusNode, "name");
                if (String.IsNullOrEmpty(weightedAlleles.LocusName))
                {
                    throw new HexSimException("Unspecified loci name.");
                }

                XmlNodeList allelesNodes = locusNode.SelectNodes("weightedAllele");
                foreach (XmlNode wgtAllelesNode in allelesNodes)
                {
                    int index = XMLutil.GetAttributeAsInt32(wgtAllelesNode, "index");
                    double homoVal = XMLutil.GetAttributeAsDouble(wgtAllelesNode, "homozygousValue");
                    double heteroVal = XMLutil.GetAttributeAsDouble(wgtAllelesNode, "heterozygousValue");

                    // Alleles are added in document order to this locus's collection, which is
                    // stored in the table only after all its weightedAllele children are read.
                    weightedAlleles.Add(new WeightedAllele(index, homoVal, heteroVal));
                }

                _lociWeightedAlleles.Add(weightedAlleles.LocusName, weightedAlleles);
            }


            // --------- data
            Clear();  // remove any exiting trait values

            ITraitValue atv;
            XmlNodeList valueNodes = node.SelectNodes("value");
            foreach (XmlNode valueNode in valueNodes)
            {
                // Values are added in document order. The Add override then replaces the first
                // value's threshold with negative infinity, whatever the XML says.
                atv = new AccumulatedTraitValue(valueNode);
                Add(atv.Name, atv);
            }

            // Without a description element, the previous _description is kept rather than
            // cleared.
            if (node["description"] != null)
            {
                _description = node["description"].InnerText;
            }
        }


        /// <summary>
        /// write state to file in XML format
        /// </summary>
        /// <param name="xmlw">the XML file being serialized to file</param>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            // Writes the locus entries, then the values, then the description. XMLInitialization
            // selects locus and value children by name, so this output can be read back by it.
            xmlw.WriteStartElement("geneticAccumulatedTrait");
            xmlw.WriteAttributeString("name", this.Name);

            // Loci are written in the SortedList's key order, not the order in which they were
            // added.
            foreach (WeightedAlleles weightedAlleles in _lociWeightedAlleles.Values)
            {
                weightedAlleles.XMLOutput(xmlw);
            }

            foreach (ITraitValue traitValue in this.Values)
            {
                traitValue.XMLOutput(xmlw);
            }

            xmlw.WriteElementString("description", _description);

            xmlw.WriteEndElement();
        }

        #endregion

        #region --- Import alleles data from a CSV file, and export alleles data to a CSV file ---

        /// <summary>
        /// There are two paths. A new locus gets a fresh WeightedAlleles that is stored only if the
        /// import succeeds with at least one allele. An existing locus hands the file to its own
        /// ImportAlleles, and that result is returned unchanged.
        /// </summary>
        public MethodResult ImportAlleles(string locusName, string fullFileName)
        {
            WeightedAlleles weightedAlleles;

            // if there is no entry for this locus yet,
            // create a new WeightedAlleles instance,
            // import, then add it to the collection as a new key-value pair.
            if (String.IsNullOrEmpty(locusName) || !_lociWeightedAlleles.ContainsKey(locusName))
            {
                weightedAlleles = new WeightedAlleles();
                weightedAlleles.LocusName = locusName;

                MethodResult resultNew = weightedAlleles.ImportAlleles(fullFileName);
                // The new locus is kept only if the import returned Ok or Warning and produced at
                // least one allele. On failure, no empty entry is left behind.
                if ((int)resultNew.Level <= (int)MethodResult.FailLevel.Warning
                    && weightedAlleles.Alleles.Count > 0)
                {
                    _lociWeightedAlleles.Add(weightedAlleles.LocusName, weightedAlleles);
                }

                // The import result is returned even when the locus was not stored. For example,
                // an Ok result from a file with zero alleles adds nothing.
                return resultNew;
            }

            // else (the collection already contains a key-value pair for the locus name)
            // import into the existing value.
            WeightedAlleles existingValue = LocusWeightedAllele(locusName);
            return existingValue.ImportAlleles(fullFileName);
        }

        public MethodResult ExportAlleles(string locusName, string fullFileName)
        {
            // An existing but empty locus counts as missing here and gives an Error result instead
            // of an empty file.
            if (!HasLocusWeightedAlleles(locusName))
            {
                string msg = String.Format("No alleles data for locus {0}", locusName);
                return new MethodResult(MethodResult.FailLevel.Error, msg);
            }

            // else
            WeightedAlleles weightedAlleles = LocusWeightedAllele(locusName);

            return weightedAlleles.ExportAlleles(fullFileName);
        }

        #endregion

        #region --- Import loci from a CSV file, and export loci to a CSV file ---

        public MethodResult ImportLoci(PopParameters pop, string fullFileName)
        {
            // Reads lines of the form locusName,alleleText. Each locus must already exist in
            // pop.GeneticsData, and each allele index must not exceed that locus's
            // NumberOfAlleles. The whole file is parsed into newLoci first, so any bad line sends
            // control to the catch with an Error result and leaves _lociWeightedAlleles untouched.
            MethodResult result = new MethodResult(true);

            StreamReader reader = null;

            try
            {
                string lociLine, lociName;

                SortedList<string, List<WeightedAllele>> newLoci;
                WeightedAllele newWeightedAllele;
                int index, countAlleles;

                try
                {
                    System.Text.StringBuilder otherMsgs;

                    newLoci = new SortedList<string, List<WeightedAllele>>();

                    reader = new StreamReader(fullFileName);

                    countAlleles = 0;
                    while ((lociLine = reader.ReadLine()) != null)
                    {
                        // A line without a comma, including a blank line, makes IndexOf return -1.
                        // Substring then throws ArgumentOutOfRangeException, which the catch turns
                        // into an Error result.
                        index = lociLine.IndexOf(',');
                        lociName = lociLine.Substring(0, index);

                        // confirm that locus from file is in this population's genetics collection
                        if (!(new List<string>(pop.GeneticsData.LociNames)).Contains(lociName))
                        {
                            throw new Exception(String.Format("Population {0} does not contain locus {1}", pop.Name, lociName));
                        }

                        if (!newLoci.ContainsKey(lociName))
                        {
                            newLoci.Add(lociName, new List<WeightedAllele>());
                        }

                        // Everything after the first comma goes to CreateNewWeightedAllele, and a
                        // null return means the text did not parse.
                        newWeightedAllele = WeightedAllele.CreateNewWeightedAllele(lociLine.Substring(index + 1));

                        if (newWeightedAllele == null)
                        {
                            throw new Exception(String.Format("Line \"{0}\" not a valid locus description", lociLine));
                        }
                        else if (newWeightedAllele._index > pop.GeneticsData[lociName].NumberOfAlleles)
                        {
                            throw new Exception(String.Format("Allele number {0} out of range for locus {1}", newWeightedAllele._index, lociName));
                        }

                        countAlleles += 1;
                        if (newWeightedAllele != null)
                        {
                            newLoci[lociName].Add(newWeightedAllele);
                        }
                    }

                    // This branch is reached only by an empty file, because every line read either
                    // adds to newLoci or throws. The existing table is kept.
                    if (newLoci.Count <= 0)
                    {
                        otherMsgs = new StringBuilder("No loci imported.");
                        result.SetStatus(MethodResult.FailLevel.Error, otherMsgs.ToString());
                    }
                    else
                    {
                        // On success the table is replaced as a whole, not merged. Example: a
                        // table with loci A and B and a file naming only B ends with just B.
                        _lociWeightedAlleles.Clear();

                        foreach (string locusKey in newLoci.Keys)
                        {
                            if (!_lociWeightedAlleles.ContainsKey(locusKey))
                            {
                                _lociWeightedAlleles.Add(locusKey, new WeightedAlleles());
                            }

                            _lociWeightedAlleles[locusKey].Alleles.Clear();
                            _lociWeightedAlleles[locusKey].LocusName = locusKey;
                            foreach (WeightedAllele weightedAllele in newLoci[locusKey])
                            {
                                _lociWeightedAlleles[locusKey].Add(weightedAllele);
                            }
                        }

                        // The reported count is the number of distinct loci in the file, not the
                        // number of lines.
                        result.SetStatus(MethodResult.FailLevel.Ok, String.Format("Imported {0} loci", newLoci.Count));
                    }
                }
                catch (Exception excep)
                {
                    string msg = "Cannot import loci." + Environment.NewLine +
                                 "exception occurred: " + excep.Message;
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
            }
            finally
            {
                // The reader is closed on both the success and the failure path, including when
                // the constructor itself threw and reader is still null.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return result;
        }



        /// <summary>
        /// export loci to a comma-delimited file
        /// </summary>
        /// <param name="fullFileName">full path of the file</param>
        /// <returns>method result</returns>
        public MethodResult ExportLoci(string fullFileName)
        {
            MethodResult result = new MethodResult(true);

            StreamWriter writer = null;

            try
            {
                int countLoci;

                try
                {
                    countLoci = 0;
                    writer = new StreamWriter(fullFileName);

                    // Loci come out in sorted key order, each followed by all of its alleles.
                    foreach (string locusKey in _lociWeightedAlleles.Keys)
                    {
                        foreach (WeightedAllele weightedAllele in _lociWeightedAlleles[locusKey].Alleles)
                        {
                            // Each allele becomes one line: locus, index, heterozygous value,
                            // homozygous value, separated by a comma and a space. No explicit
                            // culture is given for the numbers.
                            writer.Write("{0}, {1}, {2}, {3}", locusKey, weightedAllele._index,
                                                                weightedAllele._heterozygousValue, weightedAllele._homozygousValue);
                            writer.WriteLine();
                        }

                        // Counts allele lines, not distinct loci. Two loci with three alleles each
                        // report "Wrote 6 loci."
                        countLoci += _lociWeightedAlleles[locusKey].Alleles.Count;
                    }

                    // A count of 0 or 1 uses the word "locus".
                    string msg = String.Format("Wrote {0} {1}.", countLoci, countLoci > 1 ? "loci" : "locus");
                    result.SetStatus(MethodResult.FailLevel.Ok, msg);
                }
                catch (Exception excep)
                {
                    string msg = "Cannot export loci." + Environment.NewLine +
                                 "exception occurred: " + excep.Message;
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// dump the state to the console
        /// </summary>
        /// <remarks>
        /// writes the state of the trait info instance in xml format to the console
        /// </remarks>
        public void DumpStateToXmlText()
        {
            Console.WriteLine(GetStateAsXmlText());
        }

        /// <summary>
        /// return the state as XMl text
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// writes the state of the trait info instance in xml format to the returned string
        /// </remarks>
        public string GetStateAsXmlText()
        {
            string rtn = "";
            StringWriter stringWriter = null;
            XmlTextWriter xw = null;
            try
            {
                stringWriter = new StringWriter();
                // Writes an XML declaration followed by the same element XMLOutput produces,
                // captured in memory. The text is read before the writers are closed.
                xw = new XmlTextWriter(stringWriter);
                xw.WriteStartDocument();
                XMLOutput(xw);
                xw.WriteEndDocument();
                rtn = stringWriter.ToString();
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
                if (xw != null)
                {
                    xw.Close();
                }
            }
            return rtn;
        }

        #endregion

        #region --- Import trait values from a CSV file, and export trait values to a CSV file ---

        /// <summary>
        /// import trait values from a comma-delimited file
        /// </summary>
        /// <param name="importFileName">the full path name of the file</param>
        /// <returns>method result</returns>
        /// <remarks>
        /// Does not add or replace any existing trait values -- the entire state (Values)
        /// are cleared before importing the new collection.
        /// </remarks>
        public MethodResult ImportTraitValues(string fullFileName)
        {
            // Builds a new collection from "name, threshold" lines, putting a negative infinity
            // entry first when the file lacks one. The previous values are restored only when
            // nothing could be added.
            MethodResult result = new MethodResult(true);

            StreamReader reader = null;

            try
            {
                OrderedDictionary prevValues;

                int lineNumber;

                bool forcedStartedFromZero;

                string traitValueLine;

                List<string> valueNames;
                List<float> valueThresholds;

                try
                {
                    // preserve any existint trait values
                    prevValues = new OrderedDictionary();
                    // Previous values are saved in their current order and the collection is
                    // cleared. They come back only through the Count <= 0 branch below.
                    foreach (string key in this.Keys)
                    {
                        prevValues.Add(key, this[key]);
                    }
                    this.Clear();

                    reader = new StreamReader(fullFileName);

                    lineNumber = 0;
                    forcedStartedFromZero = false;
                    valueNames = new List<string>();
                    valueThresholds = new List<float>();
                    while ((traitValueLine = reader.ReadLine()) != null)
                    {
                        // split and try to parse the contents of the line as "name", "weight"
                        // Add the values to the lists here -- since we dont know how many values there are.
                        try
                        {
                            // Only the first two comma fields are used and any extra fields are
                            // ignored. A line that fails to split or parse is skipped, but it is
                            // still counted in lineNumber.
                            string[] parms = traitValueLine.Split(new char[] { ',' });
                            string name = parms[0].Trim(); // no leading/trailing whitespace
                            // Thresholds parse with the invariant culture, so "2.5" reads the same
                            // under any locale, and "-Infinity" from ExportTraitValues gives
                            // negative infinity back.
                            float threshold = Single.Parse(parms[1].Trim(), CultureInfo.InvariantCulture);
                            valueNames.Add(name);
                            valueThresholds.Add(threshold);
                        }
                        catch (Exception excep)
                        {
                            String.Format("Cannot parse trait value from csv text \"{0}\" -- got exception {1}", traitValueLine, excep.Message);
                        }
                        // Counts every line read, parsed or not. The count feeds the "Imported X
                        // of Y" message and the choice between Ok and Warning.
                        lineNumber += 1;
                    }

                    if (valueNames.Count > 0)
                    {
                        // Only the first parsed threshold is tested. A negative infinity further
                        // down does not prevent the BEGIN entry from being added at the front.
                        if (valueThresholds[0] != Single.NegativeInfinity)
                        {
                            string beginStr = "BEGIN";

                            // find a begin name that is not already in the list
                            string newBeginName = beginStr;
                            int tmpi = 0;  // loop control
                            // Tries BEGIN, then BEGIN_1, BEGIN_2 and so on up to BEGIN_9999. For
                            // example, if the file already has BEGIN, the new entry is named
                            // BEGIN_1.
                            while (tmpi < 9999 && valueNames.Contains(newBeginName))
                            {
                                tmpi += 1;
                                newBeginName = String.Format("{0}_{1}", beginStr, tmpi);
                            }

                            valueNames.Insert(0, newBeginName);
                            valueThresholds.Insert(0, Single.NegativeInfinity);
                            forcedStartedFromZero = true;
                        }

                        // now add the new trait value-threshold pairs to the collection
                        for (int i = 0; i < valueNames.Count; i += 1)
                        {
                            AccumulatedTraitValue atv;

                            string name = valueNames[i];
                            float threshold = valueThresholds[i];

                            // A name that AddNewTraitValue rejects is skipped and the loop
                            // continues. The threshold is set after adding, so entry 0 still ends
                            // at negative infinity, because its parsed or forced threshold is
                            // negative infinity at this point.
                            MethodResult resultAdd = AddNewTraitValue(name);
                            if (resultAdd)
                            {
                                atv = (AccumulatedTraitValue)this[name];
                                atv.Threshold = threshold;
                            }
                            else
                            {
                                String.Format("Cannot import trait value: {0}", resultAdd.Text);
                            }

                        }

                    }

                    // When nothing was added, the saved values are put back through Add, which
                    // forces the first one to negative infinity again. The result is Error whether
                    // or not there was anything to restore.
                    if (Count <= 0)
                    {
                        System.Text.StringBuilder otherMsgs = new StringBuilder("No trait values imported.");

                        if (prevValues.Count > 0)
                        {
                            foreach (string key in prevValues.Keys)
                            {
                                this.Add(key, prevValues[key]);
                            }

                            otherMsgs.Append(Environment.NewLine);
                            // Count is read after the restore, so the word chosen reflects the
                            // restored values.
                            otherMsgs.AppendFormat("Current trait {0} unchanged.", Count > 1 ? "values" : "value");
                        }

                        result.SetStatus(MethodResult.FailLevel.Error, otherMsgs.ToString());
                    }
                    else
                    {
                        // The result is Ok only when every line became a value and no BEGIN entry
                        // was added. Example: three parsed lines with a first threshold of 0 give
                        // Count 4 against lineNumber 3, so Warning with "Imported 3 of 3 trait
                        // values."
                        MethodResult.FailLevel fl = (lineNumber == Count) ? MethodResult.FailLevel.Ok : MethodResult.FailLevel.Warning;

                        System.Text.StringBuilder otherMsgs = new StringBuilder();

                        // Count is capped at lineNumber, so a forced BEGIN entry is not reported
                        // as imported. Example: a 3-line file with one bad line and -Infinity
                        // first gives "Imported 2 of 3".
                        otherMsgs.AppendFormat("Imported {0} of {1} trait {2}.",
                                                Count <= lineNumber ? Count : lineNumber, lineNumber, lineNumber > 1 ? "values" : "value");

                        if (forcedStartedFromZero)
                        {
                            otherMsgs.Append(Environment.NewLine);
                            otherMsgs.AppendFormat("Forced an initial trait value threshold of {0}.", Single.NegativeInfinity);
                        }

                        if (prevValues.Count > 0)
                        {
                            otherMsgs.Append(Environment.NewLine);
                            otherMsgs.AppendFormat("Replaced previous {0} trait {1}.", prevValues.Count, prevValues.Count > 1 ? "values" : "value");
                        }

                        result.SetStatus(fl, otherMsgs.ToString());
                    }
                }
                catch (Exception excep)
                {
                    string msg = "Cannot import trait values." + Environment.NewLine +
                                 "exception occurred: " + excep.Message;
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// export trait values to a comma-delimited file
        /// </summary>
        /// <param name="exportFileName">full path of the file</param>
        /// <returns>method result</returns>
        public MethodResult ExportTraitValues(string fullFileName)
        {
            MethodResult result = new MethodResult(true);

            StreamWriter writer = null;

            try
            {
                try
                {
                    writer = new StreamWriter(fullFileName);

                    foreach (ITraitValue tb in this.Values)
                    {
                        // Each value is cast to AccumulatedTraitValue. Any other type throws
                        // InvalidCastException, which the catch reports as an Error result.
                        AccumulatedTraitValue atv = (AccumulatedTraitValue)tb;

                        // The R format writes a float that reads back to the same value.
                        // NegativeInfinity is written as the invariant culture's infinity symbol.
                        writer.Write(String.Format(CultureInfo.InvariantCulture, "{0}, {1:R}", atv.Name, atv.Threshold));
                        writer.WriteLine();
                    }
                    writer.Close();
                    // Count includes any BEGIN entry that ImportTraitValues forced in.
                    string msg = String.Format("Wrote {0} trait {1}.", Count, Count > 1 ? "values" : "value");
                    result.SetStatus(MethodResult.FailLevel.Ok, msg);
                }
                catch (Exception excep)
                {
                    string msg = "Cannot export trait values." + Environment.NewLine +
                                 "exception occurred: " + excep.Message;
                    result.SetStatus(MethodResult.FailLevel.Error, msg);
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }

            return result;
        }

        #endregion

        #region --- Trait internal consistency validation ---

        /// <summary>
        /// validate the contents of the trait values collection
        /// </summary>
        /// <returns>method result</returns>
        /// <remarks>
        /// succeeds when;
        ///  each value has a unique threshold
        ///  the values are listed in ascending order of thresholds
        ///  all values are individually valid
        /// </remarks>
        public MethodResult ValidThresholdValues()
        {
            MethodResult result = new MethodResult(true);

            // Keyed by threshold, so a repeated threshold is found on its second appearance.
            Dictionary<float, ITraitValue> thresholdDict = new Dictionary<float, ITraitValue>();
            bool someThresholdInvalid = false;
            bool aboveNextThreshold = false;
            bool thresholdNotUnique = false;

            for (int i = 0; i < this.Count; i++)
            {
                // Each value is cast directly, so this check expects every value to be an
                // AccumulatedTraitValue.
                AccumulatedTraitValue atv = (AccumulatedTraitValue)this[i];

                // check this value for individual state validity
                if (!atv.ValidThreshold())
                {
                    someThresholdInvalid = true;
                }

                // make sure each value has a unique threshold
                if (thresholdDict.ContainsKey(atv.Threshold))
                {
                    thresholdNotUnique = true;
                }
                else
                {
                    thresholdDict.Add(atv.Threshold, atv);
                }

                // make sure thresholds are in ascending order
                int nextIndex = i + 1;
                // Only neighbours are compared. With thresholds -Infinity, 2, 2 the pair 2, 2 is
                // not a descent, so only the uniqueness flag is set.
                if (nextIndex < this.Count)
                {
                    AccumulatedTraitValue nextAtv = (AccumulatedTraitValue)this[nextIndex];
                    if (atv.Threshold > nextAtv.Threshold)
                    {
                        aboveNextThreshold = true;
                    }
                }
            }

            // All three flags are gathered first, so one result can report every problem found,
            // with the messages joined by "\n".
            result.Status = !(someThresholdInvalid || thresholdNotUnique || aboveNextThreshold);
            if (someThresholdInvalid)
            {
                result.Text = "Some Threshold values are invalid.";
            }

            if (thresholdNotUnique)
            {
                if (someThresholdInvalid)
                {
                    result.Text += "\n";
                }
                result.Text += "Threshold values must be unique.";
            }

            if (aboveNextThreshold)
            {
                if (someThresholdInvalid || thresholdNotUnique)
                {
                    result.Text += "\n";
                }
                result.Text += "Threshold values must be in ascending order.";
            }

            return result;
        }

        /// <summary>
        /// validate the contents of the trait values collection
        /// </summary>
        /// <returns>method result</returns>
        /// <remarks>
        /// combines the results of ValidTraitValueCount and ValidThresholdValues
        /// </remarks>
        public MethodResult ValidTraitValues()
        {
            // The per-value checks run only if ValidTraitValueCount passes, but
            // ValidThresholdValues is folded in either way.
            MethodResult result = ValidTraitValueCount();
            if (result)
            {
                int countNotAccValues = 0, countInvalidValues = 0;
                AccumulatedTraitValue atv;
                foreach (ITraitValue tv in this.Values)
                {
                    // Uses "as" instead of a cast, so values of another type are counted here
                    // rather than throwing.
                    atv = tv as AccumulatedTraitValue;
                    if (atv == null)
                    {
                        countNotAccValues += 1;
                    }
                    else if (!atv.ValidForSimulation())
                    {
                        countInvalidValues += 1;
                    }
                }

                if (countNotAccValues > 0)
                {
                    string msg = String.Format("Some of the trait values are not Accumulated Trait Values.");
                    result.AND(new MethodResult(MethodResult.FailLevel.Error, msg));
                }

                if (countInvalidValues > 0)
                {
                    string msg = "Some of the trait values contain invalid data.";
                    result.AND(new MethodResult(MethodResult.FailLevel.Error, msg));
                }
            }

            result.AND(ValidThresholdValues());

            return result;
        }

        #endregion

        #region --- Trait contextual consistency validation ---

        /// <summary>
        /// validate the list of Loci
        /// </summary>
        /// <returns>method result</returns>
        /// <remarks>
        /// Validation of a population's <see cref="HexSimDomain.TraitInfo"/>
        /// collection relies on the validation of its elements as well,
        /// that is why this method is delegated to the corresponding 
        /// <see cref="HexSimDomain.TraitsBlock"/> instance.
        /// This collection is for use when num_trait_loci is >= 0.
        /// The instance collection may be empty or have some non-selected items in
        /// the near term, but when this collection is validated in preparation for
        /// running a simulation, the collection must not be empty.  The trait alleles
        /// must meet the same requirements as the major genetic loci.
        /// </remarks>
        public MethodResult ValidLociCollection(PopParameters pop)
        {
            MethodResult result = new MethodResult(true);

            string notValidMsg = "";
            // The checks run in order, and the first one that fails sets the only message: null
            // population, then genetics not in use, then an empty table.
            if (pop == null)
            {
                notValidMsg = "Population reference is null -- cannot validate this trait's data.";
            }
            else if (!pop.UseGeneticsData)
            {
                notValidMsg = String.Format("Population {0} is not using Genetics -- cannot validate this trait's data.", pop.Name);
            }
            else if (_lociWeightedAlleles.Count < 1)
            {
                notValidMsg = "Must specify a least one Locus";
            }
            if (!String.IsNullOrEmpty(notValidMsg))
            {
                result.SetStatus(MethodResult.FailLevel.Error, notValidMsg);
                return result;
            }

            System.Text.StringBuilder problems = new StringBuilder();
            // Each locus reports at most one problem, and a key/LocusName mismatch takes
            // precedence over an empty allele list. The messages are joined by newlines into a
            // single Error result.
            foreach (string lociKey in _lociWeightedAlleles.Keys)
            {
                string lociName = _lociWeightedAlleles[lociKey].LocusName;
                if (lociKey != lociName)
                {
                    if (problems.Length > 0)
                    {
                        problems.Append(Environment.NewLine);
                    }
                    problems.AppendFormat("Internal state mismatch: Locus key=\"{0}\" but Locus Name=\"{1}\"",
                                            lociKey, lociName);
                }
                else if (_lociWeightedAlleles[lociName].Alleles.Count < 1)
                {
                    if (problems.Length > 0)
                    {
                        problems.Append(Environment.NewLine);
                    }
                    problems.AppendFormat("Must specify at least one weighted allele for Locus {0}", lociName);
                }
            }

            if (problems.Length > 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error, problems.ToString());
            }

            return result;
        }

        /// <summary>
        /// validate the weighted trait alleles collection
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// Validation of a population's <see cref="HexSimDomain.TraitInfo"/>
        /// collection relies on the validation of its elements as well,
        /// that is why this method is delegated to the corresponding 
        /// <see cref="HexSimDomain.TraitsBlock"/> locus 
        /// <see cref="HexSimDomain.WeightedAlleles"/> instance.
        /// </remarks>
        public MethodResult ValidAllelesCollection(PopParameters pop)
        {
            MethodResult result = new MethodResult(true);

            string notValidMsg = "";
            if (pop == null)
            {
                notValidMsg = "Population reference is null -- cannot validate this trait's data.";
            }
            else if (!pop.UseGeneticsData)
            {
                notValidMsg = String.Format("Population {0} is not using Genetics -- cannot validate this trait's data.", pop.Name);
            }
            if (!String.IsNullOrEmpty(notValidMsg))
            {
                result.SetStatus(MethodResult.FailLevel.Error, notValidMsg);
                return result;
            }

            // Each locus's ValidForSimulation result is combined with AND. An empty table passes
            // this check and leaves that case to ValidLociCollection.
            foreach (WeightedAlleles waCollection in _lociWeightedAlleles.Values)
            {
                result.AND(waCollection.ValidForSimulation(pop));
            }

            return result;
        }
        public MethodResult ValidAllelesCollection(string locusName, PopParameters pop)
        {
            MethodResult result = new MethodResult(true);

            string notValidMsg = "";
            if (pop == null)
            {
                notValidMsg = "Population reference is null -- cannot validate this trait's data.";
            }
            else if (!pop.UseGeneticsData)
            {
                notValidMsg = String.Format("Population {0} is not using Genetics -- cannot validate this trait's data.", pop.Name);
            }
            if (!String.IsNullOrEmpty(notValidMsg))
            {
                result.SetStatus(MethodResult.FailLevel.Error, notValidMsg);
                return result;
            }

            // A missing or empty locus is not an error here, and the Ok result created at the
            // start is returned.
            if (HasLocusWeightedAlleles(locusName))
            {
                result = _lociWeightedAlleles[locusName].ValidForSimulation(pop);
            }

            return result;
        }


        #endregion

        #region --- generic collection validation ---

        /// <summary>
        /// Validation with a side effect: loci the population's genetics data does not contain are
        /// removed from the table before the loci and alleles checks run.
        /// </summary>
        public override MethodResult ValidInfoSpecificParameters(PopParameters pop)
        {
            MethodResult result = ValidTraitValues();

            // Names are collected first and removed afterwards, because removing from a SortedList
            // while enumerating its Keys throws InvalidOperationException. The test uses each
            // entry's LocusName, while the removal uses its key.
            List<string> unUsedLociNames = new List<string>();
            foreach (string locusKey in _lociWeightedAlleles.Keys)
            {
                if (!pop.GeneticsData.Contains(_lociWeightedAlleles[locusKey].LocusName))
                {
                    unUsedLociNames.Add(locusKey);
                }
            }

            foreach (string unUsedLocusName in unUsedLociNames)
            {
                _lociWeightedAlleles.Remove(unUsedLocusName);
            }

            // After this pruning, a trait whose loci were all unknown to the population fails
            // ValidLociCollection for having no locus.
            result.AND(ValidLociCollection(pop));
            result.AND(ValidAllelesCollection(pop));

            return result;
        }

        #endregion
    }
}
