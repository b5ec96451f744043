using System;
using System.Xml;
using System.ComponentModel;
using System.Collections.Generic;
   
namespace HexSimDomain 
{
    /// <summary>
    /// The class that defines genetic loci
    /// </summary>
    /// <remarks>This class specifies general characteristics of the genes at a locus. Genes carried
    /// by an individual are specified in the GeneticData class, of which each individual has its own.
    /// 
    /// Genetic mutation is specified in a locus.  Mutation is optional (has probability of zero) and
    /// can be sex- and age-specific.</remarks>
    public class LocusInfo : ICloneable, INamedComponent, ISignalChange
    {
        #region fields and properties

        // Scenario
        Scenario _scenario;

        /// <summary>
        /// Gets or sets the scenario
        /// </summary>
        public Scenario TheScenario
        {
            get { return _scenario; }
            set
            {
                // Unsubscribing from the old scenario before subscribing to the new one keeps
                // HMMgr_Renamed attached to exactly one manager. This avoids double handling and
                // keeps the old scenario from holding this locus alive.
                if (_scenario != value)
                {
                    // remove from current scenario
                    if (_scenario != null)
                    {
                        // scenario level
                        _scenario.WSMgr.HMMgr.Renamed -= HMMgr_Renamed;
                    }

                    // replace
                    _scenario = value;

                    // add to new scenario
                    if (_scenario != null)
                    {
                        // scenario level
                        _scenario.WSMgr.HMMgr.Renamed += HMMgr_Renamed;
                    }
                }
            }
        }

        // name
        string _name;
        /// <summary>
        /// Gets or sets the name of locus
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Gets the qualified name of the locus: <c>Locus ( <i>Name</i> )</c>.
        /// </summary>
        public string QualifiedName
        {
            get
            {
                return string.Format("{0} ( {1} )"
                    , AttributeUtils.GetDescription(GetType())
                    , Name);
            }
        }

        // numberOfAlleles
        int _numberOfAlleles;
        /// <summary>
        /// Number of alleles for this locus
        /// </summary>
        public int NumberOfAlleles
        {
            get
            {
                return _numberOfAlleles;
            }
            set
            {
                _numberOfAlleles = value;
                // The field must be set before resizing, because UpdateAlleleValues pads or
                // truncates every interval vector to _numberOfAlleles.
                UpdateAlleleValues();   // after setting field
            }
        }

        /// <summary>
        /// Compute number of allele pair combinations for a locus with this.NumberOfAlleles
        /// </summary>
        public int NumberOfAllelePairs { get { return GetNumberOfAllelePairs(_numberOfAlleles); } }


        /// <summary>
        /// Compute number of mutated alleles combinations for a locus with this.NumberOfAlleles
        /// </summary>
        public int NumberOfMutatorPairs { get { return GetNumberOfMutatorPairs(_numberOfAlleles); } }

        // inheritance
        /// <summary>
        /// Enumeration for Inheritance Types
        /// </summary>
        public enum InheritanceType
        {
            [Description(">>> Unspecified <<<")]
            unspecified,

            [Description("Mother")]
            mother,

            [Description("Father")]
            father,

            [Description("Both")]
            both,
        }

        InheritanceType _inheritance;
        /// <summary>
        /// Specifies whether allele is inherited from mother or father, or both. 
        /// </summary>
        /// <remarks>For locuses with Inheritance = InheritanceType.both: The first specified 
        /// allele is from the mother, the second from 
        /// the father. 
        /// 
        /// If the inheritance is only to occur from one parent or the other 
        /// (i.e. InheritanceType.mother or  InheritanceType.father), 
        /// then a haploid number of alleles are specified.  Only the allele for the inheriting parent 
        /// is set for the offspring locus.  
        /// 
        /// <example><code>
        ///    this.NumberOfAlleles = 3;
        ///    this.Inheritance = InheritanceType.mother;
        /// string loc = "mom1";
        /// int alleleMom = (1, gd);           // put allele 1 in the first position because we know it is a mother allele
        /// int alleleDad = (-1, gd);          // put -1, an illegal value for allele, in the second position because we know it is a father allele
        /// gdChild.GenotypeAt[loc] = gd;      // offspring genotype gets both mother and father alleles
        /// (child mother allele) = (allele value of gdChild.GenotypeAt[loc].Allele1);    // returns 1
        /// (child mother allele) = (allele value of gdChild.GenotypeAt[loc].Allele2);    // returns -1, which is an illegal allele value
        /// </code></example>
        /// 
        /// Genotype allele data may only be set in number consistent with the Inheritance Type.
        /// 
        /// </remarks>
        /// <seealso cref="HexSimDomain.GeneticData"/> 
        public InheritanceType Inheritance
        {
            get
            {
                return _inheritance;
            }
            set
            {
                _inheritance = value;
            }
        }

        // map location
        float _mapLocation;

        /// <summary>
        /// Specifies the genetic map location
        /// </summary>
        public float MapLocation
        {
            get
            {
                return _mapLocation;
            }
            set
            {
                _mapLocation = value;
            }
        }

        // initial distribution (random [initial gene pool], simple or regional)
        /// <summary>
        /// Enumeration of distribution types for locus
        /// </summary>
        public enum DistributionType
        {
            [Description(">>> Unspecified <<<")]
            unspecified,

            [Description("Random")]
            random,

            [Description("Simple")]
            simple,

            [Description("Regional")]
            regional,
        }

        DistributionType _distribution;
        /// <summary>
        /// Specifies how population's initial genetic load is distributed
        /// </summary>
        /// <remarks>Distribution type is specified with one of the three modes listed in the
        /// DistributionType enumeration.  These modes are specified in terms of the number of
        /// intervals.
        /// 
        /// <list type="bullet">
        ///  <listheader>
        ///   <term>Number of intervals</term>
        ///   <description>Description</description>
        ///  </listheader>
        /// <item>
        /// <term>0</term>
        /// <description>random distribution, consistent with gene pool</description>
        /// </item>
        /// <item>
        /// <term>1</term>
        /// <description>population-wide distribution of alleles, which must be specified in the locus</description>
        /// </item>
        /// <item>
        /// <term>2</term>
        /// <description>spatial data specification of distribution of alleles, with data source specified in the locus</description>
        /// </item>
        /// </list>
        /// </remarks>
        public DistributionType Distribution
        {
            get
            {
                return _distribution;
            }
            set
            {
                // Data is reset only when the type actually changes. Assigning the same type again
                // keeps the existing frequencies.
                if (_distribution != value)
                {
                    _distribution = value;

                    // clear data
                    _distributionValues.Clear();

                    // reset the number of intervals per the required change in data
                    if (_distribution == DistributionType.regional)
                    {
                        // needs data series
                        UpdateDistributionValues(2);
                    }
                    else if (_distribution == DistributionType.simple)
                    {
                        UpdateDistributionValues(1);
                    }
                    else
                    {
                        // everything else is just the random default
                        UpdateDistributionValues(0);
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets the number of intervals into which the regional data score is divided.
        /// </summary>
        /// <remarks>
        /// [0, score_max] is divided into number_of_intervals equal parts.  The ith part is
        /// defined as [x, y) where x = i * (score_max) / number_of_intervals and y = (i+1) * (score_max) / number_of_intervals,
        /// where i is an integer between 0 and (number_of_intervals - 1)
        /// </remarks>
        public int NumberOfIntervals
        {
            get { return _distributionValues.Count; }
            set
            {
                // Growing adds zero-filled vectors at the end, and shrinking removes vectors from
                // the end. Vectors with lower indexes keep their values.
                if (NumberOfIntervals != value)
                {
                    UpdateDistributionValues(value);
                }
            }
        }

        // maximum number of alleles is set at 100.  This is enforced in the XMLInitialization
        // function by comparing against a private instance data member.  Note that this could
        // be negotiated into an exception-handled flow of control using a try/catch block.
        int _maxAlleles = 100;

        /// <summary>
        /// Gets or sets the maximum number of alleles for any locus
        /// </summary>
        public int MaxAlleles { 
            get
            {
                return _maxAlleles;
            }
            set
            {
                _maxAlleles = value;
            }
        }

        /// <summary>
        /// Series name for region spatial data
        /// </summary>
        [Description("Region Spatial Data")]
        [GlobalData(GlobalDataType.SpatialData)]
        public string RegionSeriesName
        {
            get { return _regionSpatialData.SeriesName; }
            set { _regionSpatialData.SetSeriesName(value, _scenario); }
        }


        // alleleValuesList - distribution on genotypes.
        // This is index into _distributionValues
        /// <summary>
        /// Get the list of allele values for this.DistributionValues[i]
        /// (or return null if this.HasDistributionValue(intervalIndex))
        /// </summary>
        /// <param name="intervalIndex"></param>
        /// <returns></returns>
        public List<float> this[int intervalIndex]
        {
            get
            {
                List<float> aList = null;
                if (HasAlleleVector(intervalIndex))
                {
                    aList = _distributionValues[intervalIndex];
                }
                return aList;
            }
        }

        // distribution
        // One set of allele frequencies is specified for the whole hex region for 'simple' Distribution
        // A set for every HexMap in the spatailDataSource is specified for 'spatial' Distribution
        List<List<float>> _distributionValues = new List<List<float>>();
        
        // Spatial data for regional distributions
        SpatialDataSource _regionSpatialData = new SpatialDataSource();

        // description
        string _description;
        /// <summary>
        /// To describe locus in general
        /// </summary>
        [GlobalData(GlobalDataType.Description)]
        public string Description 
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        #endregion //fields and properties

        #region constructors
        /// <summary>
        /// Construct LocusInfo
        /// </summary>
        /// <param name="name">Locus name</param>
        /// <param name="numberOfAlleles">Number of allele pair combinations for which this locus is defined</param>
        /// <param name="distributionType">LocusInfo.DistributionType</param>
        public LocusInfo(string name, int numberOfAlleles, DistributionType distributionType)
        {
            // At this point _scenario is already null, so this assignment subscribes nothing.
            this.TheScenario = null;

            // set description
            _description = "";

            // name
            _name = name;

            // number of alleles
            _numberOfAlleles = numberOfAlleles;

            _inheritance = LocusInfo.InheritanceType.both;       // default diploid inheritance

            _mapLocation = 0.0F;                                 // zero default

            // maximum allele setting
            string maxAllele = Preferences.GetPreference("//genetics/alleleMax");
            // An empty preference keeps the default of 100. Int32.Parse throws on a non-numeric
            // preference value.
            if (maxAllele != "")
            {
                _maxAlleles = Int32.Parse(maxAllele);
            }

            // distribution type
            Distribution = distributionType;  // may be 'simple', 'regional', or 'random'
        }

        /// <summary>
        /// Construct LocusInfo
        /// </summary>
        /// <param name="name">Locus name</param>
        public LocusInfo(string name) : this(name, 0, DistributionType.random) { }

        /// <summary>
        /// Construct LocusInfo
        /// </summary>
        /// <param name="locusNode">Locus XmlNode</param>
        public LocusInfo(System.Xml.XmlNode locusNode) : this("", 0, DistributionType.random) 
        {
            this.XMLInitialization(locusNode);
        }

        #endregion // constructors

        #region ICloneable Members

        /// <summary>
        /// Clone LocusInfo (deep clone)
        /// </summary>
        /// <returns>Clone LocusInfo</returns>
        public object Clone()
        {
            // MemberwiseClone shares _scenario with the original, and does not add a second
            // Renamed subscription. The region spatial data and frequency lists are copied.
            LocusInfo aLocus = (LocusInfo)MemberwiseClone();

            aLocus._regionSpatialData = new SpatialDataSource();
            aLocus._regionSpatialData.SetSeriesName(_regionSpatialData.SeriesName);

            aLocus._distributionValues = new List<List<float>>();

            foreach (List<float> alleleValues in _distributionValues)
            {
                // Each inner list is copied, so edits to the clone's frequencies do not reach the
                // original.
                aLocus._distributionValues.Add(new List<float>(alleleValues));
            }

            return aLocus;
        }
        #endregion

        #region other methods

        /// <summary>
        /// Return a displayable string description of an interval based on scenario spatial minimum and maximum
        /// </summary>
        /// <param name="intervalIndex"></param>
        /// <returns></returns>
        public string GetIntervalText(int intervalIndex)
        {
            float minVal;
            float maxVal;
            GetRegionSeriesMinMax(out minVal, out maxVal);  // returns zero for minVal and maxVal upon return if _scenario == null.

            return GetIntervalText(intervalIndex, minVal, maxVal);
        }

        /// <summary>
        /// Get string array of intervals for panels grid row headers
        /// </summary>
        /// <returns></returns>
        public string[] GetIntervalText()
        {
            List<string> intervalTexts = new List<string>();
            for (int intervalIndex = 0; intervalIndex < NumberOfIntervals; intervalIndex++)
            {
                intervalTexts.Add(GetIntervalText(intervalIndex));
            }
            return intervalTexts.ToArray();
        }

        /// <summary>
        /// Set allele frequency value at indicated point and allele
        /// </summary>
        /// <param name="intervalIndex">Index into (regional) data interval</param>
        /// <param name="alleleIndex">Allele index</param>
        /// <param name="alleleValue">Allele frequency value</param>
        public void SetAlleleValue(int intervalIndex, int alleleIndex, float alleleValue)
        {
            if (HasAlleleVector(intervalIndex)
                && alleleIndex >= 0 && alleleIndex < _numberOfAlleles)
            {
                // set value
                _distributionValues[intervalIndex][alleleIndex] = alleleValue;  
            }
        }

        /// <summary>
        /// Gets the allele value at interval index and allele index
        /// </summary>
        /// <param name="intervalIndex">Interval index</param>
        /// <param name="alleleIndex">Allele index</param>
        /// <returns>Allele value at indicated location. Returns zero if no data exists at indicated location.</returns>
        public float GetAlleleValue(int intervalIndex, int alleleIndex)
        {
            float alleleValue = 0.0f;
            if (HasAlleleVector(intervalIndex)
                && alleleIndex >= 0 && alleleIndex < _numberOfAlleles)
            {
                alleleValue = _distributionValues[intervalIndex][alleleIndex];  // set value
            }
            return alleleValue;
        }

        /// <summary>
        /// Get the allele values (vector) at intervalIndex, or an empty list if no values found at indicated index.
        /// </summary>
        /// <param name="intervalIndex">Index into interval</param>
        /// <returns>List containing values for each allele.</returns>
        public List<float> GetAlleleVector(int intervalIndex)
        {
            List<float> alleleValues = new List<float>();
            if (HasAlleleVector(intervalIndex))
            {
                alleleValues.AddRange(_distributionValues[intervalIndex]);
            }
            return alleleValues;
        }

        /// <summary>
        /// Set vector of allele values at indexed region of the map
        /// </summary>
        /// <param name="intervalIndex"></param>
        /// <param name="newValues"></param>
        public void SetAlleleVector(int intervalIndex, List<float> newValues)
        {
            // intervalIndex must be from 0 to (NumberOfIntervals - 1)
            if (intervalIndex >= 0 && intervalIndex < NumberOfIntervals)
            {
                List<float> alleleValues = (newValues == null)
                    ? new List<float>() : newValues;

                // insure that the vector is the right length with default value if needed
                UpdateAlleleValues(alleleValues, this.NumberOfAlleles);

                // copy into data member or create new data member as needed
                if (HasAlleleVector(intervalIndex))
                {
                    _distributionValues[intervalIndex].Clear();
                    _distributionValues[intervalIndex].AddRange(alleleValues);
                }
                else
                {
                    // A new list is stored so that the caller's list is not aliased. The caller's
                    // list itself may have been resized above when it was not null.
                    _distributionValues[intervalIndex] = new List<float>(alleleValues);
                }
            }
        }

        /// <summary>
        /// Create an list of the correct size (this.NumberOfAlleles) for this locus with default 
        /// values (zero).
        /// </summary>
        /// <returns></returns>
        public List<float> CreateAlleleVector()
        {
            return new List<float>(new float[NumberOfAlleles]);  // default is zero
        }

        /// <summary>
        /// Check whether an alleleList exists and contains values for an interval index
        /// indexIndex is a 
        /// (index into spatial data value intervals: # of intervals = _numberOfIntervals
        /// (or single item) 
        /// </summary>
        /// <param name="intervalIndex"></param>
        /// <returns></returns>
        public bool HasAlleleVector(int intervalIndex)
        {
            // A null entry counts as missing, so callers get null, zero or an empty list instead
            // of an exception.
            return intervalIndex >= 0 && intervalIndex < _distributionValues.Count
                        && (_distributionValues[intervalIndex] != null);
        }

        /// <summary>
        /// Compute number of allele pair combinations for the number of alleles
        /// </summary>
        /// <param name="numberOfAlleles"></param>
        /// <returns>n*(n+1)/2, where n = the number of alleles</returns>
        public static int GetNumberOfAllelePairs(int numberOfAlleles) { return ( numberOfAlleles*(numberOfAlleles+1)/2 ); }

        /// <summary>
        /// List of allele pairs in order of inner index going fastest, setting innerIndex <= outerIndex
        /// Pairs start at <0, 0> and go to <numberOfAlleles-1, numberOfAlleles-1>
        /// NumberOfAllelePairs() = numberOfAlleles*(numberOfAlleles+1)/2
        /// </summary>
        /// <param name="numberOfAlleles"></param>
        /// <returns></returns>
        public static List<GeneticMappingPair> GenerateAllelePairsList(int numberOfAlleles)
        {
            List<GeneticMappingPair> allelePairsList = new List<GeneticMappingPair>();
            for (int outIndex = 0; outIndex < numberOfAlleles; outIndex++)
            {
                // The inner index starts at the outer one, so each unordered pair appears once,
                // including homozygous pairs. Example: n = 3 gives (0,0)(0,1)(0,2)(1,1)(1,2)(2,2),
                // which is 6 = 3*4/2.
                for (int inIndex = outIndex; inIndex < numberOfAlleles; inIndex++)
                {
                    allelePairsList.Add(new GeneticMappingPair(outIndex, inIndex, 0.0f));
                }
            }

            return allelePairsList;
        }

        /// <summary>
        /// Compute number of mutated alleles combinations for a locus with numberOfAlleles
        /// </summary>
        /// <param name="numberOfAlleles">The number of alleles in a locus</param>
        /// <returns>n*(n-1), where n = the number of alleles</returns>
        public static int GetNumberOfMutatorPairs(int numberOfAlleles)
        {
            return ( numberOfAlleles*numberOfAlleles - numberOfAlleles );
        }

        /// <summary>
        /// All pairs of locus alleles in order of inner index going fastest (setting innerIndex != outerIndex)
        /// </summary>
        /// <param name="numberOfAlleles">Number of alleles at a locus</param>
        /// <returns>List of locus allele pairs</returns>
        public static List<GeneticMappingPair> GenerateMutatorPairsList(int numberOfAlleles)
        {
            List<GeneticMappingPair> mutatorPairsList = new List<GeneticMappingPair>();
            for (int outIndex = 0; outIndex < numberOfAlleles; outIndex++)
            {
                for (int inIndex = 0; inIndex < numberOfAlleles; inIndex++)
                {
                    // Self-mutations are skipped, so each allele has n-1 targets. Example: n = 3
                    // gives 6 = 3*3-3 pairs.
                    if (inIndex != outIndex)
                    {
                        mutatorPairsList.Add(new GeneticMappingPair(outIndex, inIndex, 0.0f));
                    }
                }

            }
            return mutatorPairsList;
        }

        /// <summary>
        /// Number of mutations an allele can have: To all but one (itself of course)
        /// </summary>
        /// <param name="numberOfAlleles">Number of alleles at a locus</param>
        /// <returns>Number of allele pairs</returns>
        public static int GetMutationPairCount(int numberOfAlleles ) { return (numberOfAlleles - 1); }

        /// <summary>
        /// Offset into full list of pairs for a specified (from) allele
        /// If fromAllele is out of range of 0 to numberOfAlleles-1, it returns -1
        /// else if numberOfAlles == 1, it returns 0
        /// </summary>
        /// <param name="numberOfAlleles">Number of alleles at a locus</param>
        /// <param name="fromAllele">Pair's in-allele</param>
        /// <returns>Offset to allele pair if successful; else -1</returns>
        public static int GetFromAlleleMutationOffset( int numberOfAlleles, int fromAllele )
        {
            int pairOffset = -1;  // an invalid index
            if ( fromAllele >= 0 && fromAllele < numberOfAlleles )
            {
                // Each from-allele is offset by n-1, matching GenerateMutatorPairsList. Example:
                // n = 3 and fromAllele 2 give 4, the first of indexes 4 and 5.
                pairOffset = fromAllele*(numberOfAlleles - 1);
            }
            return pairOffset;
        }

        #endregion // other methods

        #region XML Form methods

        /// <summary>
        /// Initialize LocusInfo from node
        /// </summary>
        /// <param name="node"></param>
        public void XMLInitialization(XmlNode node)
        {
            _name = XMLutil.GetString(node, "name");

            // Both the cap below and the resizing of vectors depend on this field being set before
            // Distribution is assigned. Assigning Distribution creates its vectors using the
            // current _numberOfAlleles.
            _numberOfAlleles = XMLutil.GetInt32(node, "numberOfAlleles");

            // enforce locus creation to be limited to MaxAlleles alleles.  This block is intended
            //  to guard against an inadverdant locus creation of huge allele count.  See MaxAlleles property
            if (_numberOfAlleles > _maxAlleles)
            {
                _numberOfAlleles = _maxAlleles;
            }

            if (node["inheritanceType"] != null)
            {
                _inheritance = (InheritanceType)XMLutil.GetEnum(node, "inheritanceType", typeof(InheritanceType));
            }

            _mapLocation = node["mapLocation"] != null ? XMLutil.GetFloat(node, "mapLocation") : 0.0F;

            XmlNode distributionNode = node["distribution"];
            // With no <distribution> element, the method reads the <description> element and
            // returns early.
            if (distributionNode == null)
            {
                // use defaults
                Distribution = DistributionType.random;
                if (node["description"] != null)
                {
                    _description = node["description"].InnerText;
                }
                return;
            }

            // distribution data
            // 0 attributes of <distribution> implies simple, 1 or more intervals, but no spatial data
            if (distributionNode.Attributes.Count < 1)
            {
                // simple distribution: no regional spatial data
                Distribution = DistributionType.simple;
            }
            // spatial data exists in the HexMapSeries for regional distribution
            else if (distributionNode.Attributes["hexmap"] != null)
            {
                Distribution = DistributionType.regional;

                // data series for region
                _regionSpatialData.SetSeriesName(XMLutil.GetAttributeAsString(distributionNode, "hexmap"));
            }
            // if the hex rows and columns are specified use grid size to determine the data distribution
            else if (distributionNode.Attributes["rows"] != null && distributionNode.Attributes["columns"] != null)
            {
                int rows = XMLutil.GetAttributeAsInt32(distributionNode, "rows");
                int columns = XMLutil.GetAttributeAsInt32(distributionNode, "columns");
                // A rows/columns grid of 0 or fewer in either dimension gives unspecified. Exactly
                // 1 x 1 gives simple, and any other size gives regional.
                if (rows < 1 || columns < 1)
                {
                    Distribution = DistributionType.unspecified;
                }
                else if (rows == 1 && columns == 1)
                {
                    Distribution = DistributionType.simple;
                }
                else
                {
                    // anything other than 1 x 1 is treated as regional with "hexmap" ignored (not specified)
                    Distribution = DistributionType.regional;
                }
            }
            // unspecified distribution
            else
            {
                Distribution = DistributionType.unspecified;
            }

            XmlNodeList frequencyNodes = distributionNode.SelectNodes("frequencies");  // for distribution
            // The interval count is set from the number of <frequencies> nodes, overriding the
            // count of 0, 1 or 2 that the Distribution assignment above just chose. A regional
            // locus read from a file can therefore have any number of intervals.
            NumberOfIntervals = frequencyNodes.Count;       // compute from number of <frequency> nodes

            for (int intervalIndex = 0; intervalIndex < frequencyNodes.Count; intervalIndex++)
            {
                string freqString     = frequencyNodes[intervalIndex].InnerText;  // freq string
                // Splitting on single spaces yields an empty token wherever spaces repeat or lead.
                // Single.Parse throws on an empty token, so frequency text must be separated by
                // exactly one space.
                string[] freqDataList = frequencyNodes[intervalIndex].InnerText.Split(' ');  // array of strings, each maps to a data item

                List<float> alleleValues = new List<float>();
                foreach (string freqValString in freqDataList)
                {
                    // expand fractions to percent (e.g. 0.25 to 25.00)
                    int decimalPos = freqValString.IndexOf('.');
                    // Appending "00" guarantees at least two characters after the decimal point,
                    // so the Substring call below cannot run past the end. Example: "0.5" becomes
                    // "0.500", which is reassembled as "050" + "." + "0" and parses to 50.0.
                    string expandedTxt = String.Format("{0}00", freqValString);
                    if (decimalPos >= 0)
                    {
                        // This moves the decimal point two places to the right, which scales a
                        // fraction to a percent. Example: "0.25" becomes "0.2500", then "025.00",
                        // then 25.0. A value with no '.' keeps the two appended zeros, so "1"
                        // becomes "100".
                        expandedTxt = String.Format("{0}{1}.{2}"
                            , expandedTxt.Substring(0, decimalPos)
                            , expandedTxt.Substring(decimalPos + 1, 2)
                            , expandedTxt.Substring(decimalPos + 3, (expandedTxt.Length - (decimalPos + 3))));

                    }

                    // Single.Parse uses the invariant culture, so the "." inserted above always
                    // parses as a decimal point.
                    alleleValues.Add(Single.Parse(expandedTxt, System.Globalization.CultureInfo.InvariantCulture));
                }
                
                // SetAlleleVector pads or truncates each vector to _numberOfAlleles. Extra values
                // in the file are dropped, and missing values become zero.
                SetAlleleVector(intervalIndex, alleleValues);
            }

            XmlNode descNode = node["description"];
            if (descNode != null)
            {
                _description = descNode.InnerText;
            }
        }

        /// <summary>
        /// Output LocusInfo to XmlTextWriter
        /// </summary>
        /// <param name="xmlw"></param>
        public void XMLOutput(System.Xml.XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("locus");
            xmlw.WriteElementString("name", _name);
            xmlw.WriteElementString("numberOfAlleles", _numberOfAlleles.ToString());
            xmlw.WriteElementString("inheritanceType", _inheritance.ToString());

            xmlw.WriteElementString("mapLocation", XMLutil.MakeString(_mapLocation));

            // output a comment to parallel HexSim 2.0 comments:
            xmlw.WriteComment(string.Format(" Distribution mode specified as: {0} "
                    , AttributeUtils.GetDescription(_distribution)));

            // Don't write the distribution data unless we have to
            if (_distributionValues.Count > 0)
            {
                xmlw.WriteStartElement("distribution");

                // Only a regional locus writes the "hexmap" attribute. A simple locus writes no
                // attributes, which the reader maps back to simple.
                if (_distribution == DistributionType.regional)
                {
                    xmlw.WriteAttributeString("hexmap", _regionSpatialData.SeriesName);
                }

                // write <frequencies> elements
                for (int intervalIndex = 0; intervalIndex < _distributionValues.Count; intervalIndex++)
                {
                    // output allele freq data as one big <distribution> tag
                    xmlw.WriteStartElement("frequencies");

                    System.Text.StringBuilder alleleValsBuilder = new System.Text.StringBuilder();
                    foreach (float alleleValue in _distributionValues[intervalIndex])
                    {
                        // Values are held in memory as percents and written back as fractions, the
                        // inverse of the read step. Example: 25.0 is written as 0.25, so reading
                        // and writing are symmetric.
                        alleleValsBuilder.AppendFormat("{0} "
                            , XMLutil.MakeString(alleleValue/100.0F) );  // output as percent fraction
                    }
                    xmlw.WriteString(alleleValsBuilder.ToString().Trim());

                    xmlw.WriteEndElement();
                }

                xmlw.WriteEndElement(); // end </distribution>
            }

            xmlw.WriteElementString("description", _description);

            xmlw.WriteEndElement();  // </locus>
        }

        #endregion // XML form methods

        /// <summary>
        /// Empty 
		/// </summary>
		/// <param name="args"></param>
		public void CallDependencyChanged(DependencyChangedEventArgs args)
		{
			return;
		}

        #region Validation
        /// <summary>
        /// Validate _numberOfAlleles as greater than zero
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidNumberOfAlleles()
        {
            MethodResult isValid = new MethodResult(true);
            if (_numberOfAlleles < 1)
            {
                isValid.SetStatus(MethodResult.FailLevel.Error,
                    "Number of Alleles must be greater than zero.");
            }

            return isValid;
        }

        /// <summary>
        /// Validate NumberOfIntervals
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidNumberOfIntervals()
        {
            MethodResult isValid = new MethodResult(true);
            // Regional needs at least 2 intervals, and simple needs interval 0 to exist. Random
            // and unspecified pass this check with any count.
            if (_distribution == DistributionType.regional ) 
            {
                if (NumberOfIntervals < 2)
                {
                    isValid.SetStatus(MethodResult.FailLevel.Error,
                        "Number of Intervals must be at least two.");
                }
            }
            else if (_distribution == DistributionType.simple)
            {
                // _distribution must be "frequencies"
                if (!HasAlleleVector(0))
                {
                    isValid.SetStatus(MethodResult.FailLevel.Error,
                        "Allele frequencies are not specified.");
                }
            }
            return isValid;
        }

        /// <summary>
        /// Validate locus region SpatialDataSource object
        /// </summary>
        /// <returns>SpatialDataSource passed from validation of _regionSpatialData</returns>
        public MethodResult ValidRegionalSpatialData()
        {
            MethodResult isValid = new MethodResult(true);
            if (_distribution == DistributionType.regional)
            {
                // check for scenario
                if (_scenario == null)
                {
                    isValid.SetStatus(MethodResult.FailLevel.Error,
                        "Scenario is null: Cannot validate region spatial data.");
                }
                else
                {
                    isValid = this._regionSpatialData.ValidSpatialDataSource(this._scenario, false);

                    // The min/max check runs only after the spatial data source itself validates,
                    // since the range lookup needs the series to exist.
                    if (isValid)
                    {
                        // check HexMap time sequence
                        if (GetFirstRegionSeriesStep() != 1)
                        {
                            isValid.SetStatus(MethodResult.FailLevel.Error,
                                "Regional spatial data series does not have required time step 1.");
                        }
                        // check range
                        else
                        {
                            // Score ranges [min, max] scores, where min < max.
                            float aScoreMinimum, aScoreMaximum;
                            GetRegionSeriesMinMax(out aScoreMinimum, out aScoreMaximum);  // sets minVal/maxVal to zero if _scenario == null

                            if (aScoreMinimum >= aScoreMaximum)
                            {
                                isValid.SetStatus(MethodResult.FailLevel.Error,
                                    string.Format("Regional spatial data series score range is invalid: min={0:F2}, max={1:F2}"
                                    , aScoreMinimum, aScoreMaximum));
                            }
                        }
                    }
                }

                // The summary header is added only on failure, wrapping whatever message the
                // earlier checks produced.
                if (!isValid)
                {
                    string summaryText = "Invalid Regional Spatial Data Series:\n{0}";
                    isValid.Text = string.Format(summaryText, isValid.Text);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Validate InheritanceType as not equal to InheritanceType.unspecified
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidInheritanceType()
        {
            MethodResult isValid = new MethodResult(true);
            if (_inheritance == InheritanceType.unspecified)
            {
                isValid.SetStatus(MethodResult.FailLevel.Error,
                    "Inheritance cannot be left unspecified.");
            }

            return isValid;
        }

        /// <summary>
        /// Validate MapLocation as greater than or equal to zero
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidMapLocation()
        {
            return new MethodResult(_mapLocation >= 0.0f
                , ""
                , "Map Location must be zero or greater.");
        }

        /// <summary>
        /// Validate DistributionType as not equal to DistributionType.unspecified
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidDistributionType()
        {
            MethodResult isValid = new MethodResult(true);
            if (_distribution == DistributionType.unspecified)
            {
                isValid.SetStatus(MethodResult.FailLevel.Error,
                    "Distribution type cannot be left unspecified.");
            }

            return isValid;
        }

        /// <summary>
        /// Validate a single allele frequency value
        /// </summary>
        /// <param name="intervalIndex">Index into AlleleValuesList</param>
        /// <param name="alleleIndex">Index into List in AlleleValuesList</param>
        /// <returns></returns>
        public MethodResult ValidAlleleFrequencyValue(int intervalIndex, int alleleIndex)
        {
            MethodResult ValidVec = new MethodResult(true);

            // intervals can come from spatially specified distribution or random distribution:
            // allele values must exist at a valid interval index
            if (!HasAlleleVector(intervalIndex))
            {
                ValidVec.SetStatus(MethodResult.FailLevel.Error,
                    string.Format("No Allele Frequencies specified for {0}."
                    , GetIntervalText(intervalIndex)));
                return ValidVec;
            }

            // each allele value must exist
            if ( alleleIndex >= _distributionValues[intervalIndex].Count )
            {
                ValidVec.SetStatus(MethodResult.FailLevel.Error
                    , string.Format("Allele {0}  is not specified."
                    , alleleIndex));
                return ValidVec;
            }

            float alleleFreqVal = _distributionValues[intervalIndex][alleleIndex];
            ValidVec = ValidAlleleFrequencyValue(alleleFreqVal);

            return ValidVec;
        }

        /// <summary>
        /// Validate a single allele frequency value
        /// </summary>
        /// <param name="fVal">Allele frequency value</param>
        /// <returns></returns>
        public static MethodResult ValidAlleleFrequencyValue(float fVal)
        {
            string failMsg = "Allele frequency value must be zero or greater.";

            return new MethodResult(fVal >= 0.0f, "", failMsg);
        }

        /// <summary>
        /// Validate an allele frequency  vector at intervalIndex
        /// </summary>
        /// <param name="intervalIndex">Index into this.AlleleValuesList</param>
        /// <returns></returns>
        public MethodResult ValidAllelesVector(int intervalIndex)
        {
            MethodResult ValidVec = new MethodResult(true);

            // intervals can come from spatially specified distribution or random distribution:
            // allele values must exist at a valid interval index
            if (!HasAlleleVector(intervalIndex))
            {
                ValidVec.SetStatus(MethodResult.FailLevel.Error, 
                    string.Format("No Allele Frequencies specified for {0}"
                    , GetIntervalText(intervalIndex)    ) );
                return ValidVec;
            }

            // get vector for other checks:
            List<float> alleleValues= _distributionValues[intervalIndex];

            // check vector count to insure it matches locus allele count
            if (alleleValues.Count != NumberOfAlleles)
            {
                string msg = string.Format("Number of Allele Frequencies ({0}) does not "
                    + "match number of alleles ({1})."
                    , alleleValues.Count, NumberOfAlleles);
                ValidVec.SetStatus(MethodResult.FailLevel.Error, msg);
                return ValidVec;
            }

            // check each allele value for validity
            bool invalidFreqValExists = false;
            double alleleFrequencyTotal = 0.0;
            foreach (float alleleFrequencyVal in alleleValues)
            {
                // The scan stops at the first negative value, so the total is incomplete. That is
                // harmless because an invalid value already ends the check.
                if (!ValidAlleleFrequencyValue(alleleFrequencyVal))
                {
                    invalidFreqValExists = true;
                    break;
                }

                alleleFrequencyTotal += alleleFrequencyVal;
            }
            if (invalidFreqValExists)
            {
                ValidVec.SetStatus(MethodResult.FailLevel.Error,
                    "Some of the Allele Frequency values are invalid.");
                return ValidVec;
            }

            // check that the allele values sum to 100%
            if (System.Math.Abs(alleleFrequencyTotal - 100.0F) > 1e-5)
            {
                ValidVec.SetStatus(MethodResult.FailLevel.Error,
                    "Allele Frequencies do not sum to 100%.");
                return ValidVec;
            }

            return ValidVec;
        }

        /// <summary>
        /// Validate all data in _distributionValues (i.e. allele frequencies).
        /// </summary>
        /// <returns>Success of valid test OR MethodResult.FailLevel.Error with message for each invalid interval</returns>
        public MethodResult ValidDistributionsValues()
        {
            MethodResult ValidVec = new MethodResult(true);

            for (int intervalIndex = 0; intervalIndex < _distributionValues.Count; intervalIndex++)
            {
                ValidVec.AND(ValidAllelesVector(intervalIndex));
            }

            return ValidVec;
        }

        #region ValidForSimulation components

        /// <summary>
        /// Validate the current locus for use in simulation
        /// </summary>
        /// <returns>AND of all validation tests that need to succeed for the simulation</returns>
        public MethodResult ValidForSimulation()
        {
            MethodResult isValid = ValidNumberOfAlleles();
            isValid.AND(ValidInheritanceType());
            isValid.AND(ValidMapLocation());
            isValid.AND(ValidNumberOfIntervals());
            isValid.AND(ValidDistributionType());
            isValid.AND(ValidRegionalSpatialData());

            // distribution values are only checked when everything else is valid
            if (isValid)
            {
                isValid = ValidDistributionsValues();
                if (!isValid)
                {
                    isValid.SetStatus(MethodResult.FailLevel.Error,
                        "Some of the distribution data is invalid.");
                }
            }

            if (!isValid)
            {
                isValid.Text = string.Format("Locus \"{0}\" errors:\n{1}"
                    , _name, isValid.Text);
            }

            return isValid;
        }

        /// <summary>
        /// Get first time step in _regionSpatialData
        /// </summary>
        /// <returns></returns>
        int GetFirstRegionSeriesStep()
        {
            int firstTimeStep = -1;  // invalid default
            if (_scenario != null
                && _scenario.WSMgr.HMMgr.Contains(RegionSeriesName)
                && _scenario.WSMgr.HMMgr[RegionSeriesName].TimeSteps.Count > 0)
            {
                firstTimeStep = (int)_scenario.WSMgr.HMMgr[RegionSeriesName].TimeSteps[0];
            }
            return firstTimeStep;
        }

        /// <summary>
        /// Return minimum and maximum of _regionSpatialData score range (for HexMap in time step 1)
        /// </summary>
        /// <param name="minVal">Region data minimum recorded value</param>
        /// <param name="maxVal">Region data maximum recorded value</param>
        void GetRegionSeriesMinMax( out float minVal, out float maxVal)
        {
            minVal = 0.0F;
            maxVal = 0.0F;
            // Min and max are taken only from the map at time step 1. If that step is absent, both
            // stay at 0, and the validation below then fails with min >= max.
            if ( _scenario != null && _scenario.WSMgr.HMMgr.Contains(RegionSeriesName) &&
                _scenario.WSMgr.HMMgr[RegionSeriesName].TimeSteps.Contains((uint)1) )
            {
                HexMap aMap = _scenario.WSMgr.HMMgr[RegionSeriesName].TimeSequence[1];
                minVal = aMap.MinScore;
                maxVal = aMap.MaxScore;
            }
        }

        /// <summary>
        /// Create display text
        /// </summary>
        /// <param name="intervalIndex"></param>
        /// <param name="minVal"></param>
        /// <param name="maxVal"></param>
        string GetIntervalText(int intervalIndex, float minVal, float maxVal)
        {
            string rowHeaderText = "";
            // Every non-regional distribution uses the same "Frequencies" label, whatever the
            // index.
            if (Distribution != DistributionType.regional)
            {
                rowHeaderText = "Frequencies";
            }
            // invalid index or range should not show up in the display,
            // but this can happen in a transient state if intervals are reset
            else if (intervalIndex < 0 || intervalIndex >= NumberOfIntervals 
                    || minVal >= maxVal )
            {
                rowHeaderText = String.Format("Interval {0}", intervalIndex);
            }
            // generate a text range for display
            else
            {
                // Interval widths split [minVal, maxVal] evenly. Example: min 0, max 10 and 4
                // intervals give a width of 2.5, and interval 1 reads "[ 2.50 to 5.00 )".
                float intervalWidth = (maxVal - minVal)/NumberOfIntervals;
                // The lower bound is measured from zero, not from minVal. It matches the score
                // range only when minVal is 0. Example: min 2, max 10 and 2 intervals give "[ 0.00
                // to 4.00 )" for interval 0.
                float lowerVal = intervalWidth * intervalIndex;
                float upperVal = lowerVal + intervalWidth;
                // Only the last interval is closed on the right, so the maximum score falls inside
                // it.
                string closeBracket = (intervalIndex == (NumberOfIntervals - 1)) ? "]" : ")";
                rowHeaderText = string.Format("[ {0:F2} to {1:F2} {2}", lowerVal, upperVal, closeBracket);
            }

            return rowHeaderText;
        }

        /// <summary>
        /// Resize AllelValue length to numberOfAlleles
        /// </summary>
        /// <param name="alleleValues"></param>
        /// <param name="numberOfAlleles"></param>
        static void UpdateAlleleValues(List<float> alleleValues, int numberOfAlleles)
        {
            // update each item
            int deltaSize = numberOfAlleles - alleleValues.Count;
            int removalIndex;
            // A shrink removes values from the tail, so the frequencies of the highest-numbered
            // alleles are lost first.
            if (deltaSize < 0)
            {
                // remove deltaSize items
                deltaSize = -deltaSize; // make positive
                removalIndex = alleleValues.Count - deltaSize;
                alleleValues.RemoveRange(removalIndex, deltaSize);
            }
            else
            {
                // add deltaSize
                float[] zeroFill = new float[deltaSize]; // default to zero frequencies in new spaces
                alleleValues.AddRange(zeroFill);
            }
        }

        /// <summary>
        /// Resize AlleleValues lists in DistributionValues
        /// </summary>
        void UpdateAlleleValues()
        {
            foreach (List<float> alleleValues in _distributionValues)
            {
                UpdateAlleleValues(alleleValues, this._numberOfAlleles);
            }
        }

        void UpdateDistributionValues(int numberOfIntervals)
        {
            // reset number of intervals
            int deltaSize = numberOfIntervals - _distributionValues.Count;
            if (deltaSize < 0)
            {
                // remove deltaSize items
                deltaSize = -deltaSize; // make positive
                // The removal is clamped to the current count, which also covers a negative
                // requested count. The list is then emptied rather than causing RemoveRange to
                // throw.
                if (deltaSize > _distributionValues.Count)
                {
                    deltaSize = _distributionValues.Count;
                }
                int removalIndex = _distributionValues.Count - deltaSize;
                _distributionValues.RemoveRange(removalIndex, deltaSize);
            }
            else if (deltaSize > 0)
            {
                // add deltaSize empty allele value lists
                for (int count = 0; count < deltaSize; count++)
                {
                    // New vectors are sized by NumberOfAlleles, and the loop below brings every
                    // vector, old and new, to the same length.
                    _distributionValues.Add(CreateAlleleVector());
                }
            }

            // update each list in _distributionValues with NumberOfAlleles entries
            for (int index = 0; index < _distributionValues.Count; index++)
            {
                List<float> aList = _distributionValues[index];
                UpdateAlleleValues(aList, this._numberOfAlleles);
            }
        }
        #endregion  // ValidForSimulation components

        #endregion // Validation

        /// <summary>
        /// Event handler for spatial name change (_regionSpatialData.SeriesName) and update _regionSpatialData
        /// if the name of the spatial maps is changed.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event treated as HexMapSeries.RenamedEventArgs</param>
        void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // update for changed name
            if (_regionSpatialData.SeriesName == e.OldSeriesName)
            {
                _regionSpatialData.SetSeriesName(e.NewSeriesName, _scenario);
            }
        }
    }
}
