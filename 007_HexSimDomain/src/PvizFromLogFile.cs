using System;
using System.Collections.Generic;
using System.IO;

namespace HexSimDomain
{
    /// <summary>
    /// This is not actually a reader. It opens a single file on disk and provides the name of all the spatial 'files'
    /// available for viewing.
    /// It does have a 'GetData' function to request the current record from the file, which, on subsequent function calls,
    /// will continue to pass records from the indicated file.
    /// </summary>
    public class PvizFromLogFile : IHexSimViewerSource
    {
        protected System.IO.StreamReader _sr;
        protected LogFile                _logFile;
        /// <summary>
        /// The filter used when reading records. Set to stored spatial data updates when a file is opened.
        /// </summary>
        protected LogFileFilter _filter;
        /// <summary>
        /// What's the current requested Replicate?
        /// </summary>
        private uint _curRep;
        /// <summary>
        /// What is the current step for that replicate?
        /// </summary>
        private uint _curStep;
        /// <summary>
        /// A conversion table between trait indices and indices for this file.
        /// </summary>
        private List<ulong> _traitIndices;
        /// <summary>
        /// Which traits are selected as seen from the window.
        /// </summary>
        private List<string> _selectedTraits;
        /// <summary>
        /// Does this listing cover all the traits?
        /// </summary>
        private bool _useAllTraits;

        /// <summary>
        /// True while the current replicate is at or below the header's replicate count and the
        /// current step is below the step count; both counters start at replicate 1, step 0.
        /// </summary>
        public bool DataAvailable
        {
            get 
            {
                //Return true if there ARE more records to be read.
                return _logFile.Header.Replicates >= _curRep && _logFile.Header.Steps > _curStep; 
            }
        }
        /// <summary>
        /// A listing of which traits are being used in this file.
        /// </summary>
        public List<ulong> TraitIndices
        {
            get { return _traitIndices; }
        }
        /// <summary>
        /// Which traits are being used from the file?
        /// </summary>
        public List<string> SelectedTraits
        {
            get { return _selectedTraits; }
            set { _selectedTraits = value; }
        }
        /// <summary>
        /// Does this listing cover all the traits?
        /// </summary>
        public bool UseAllTraits
        {
            get { return _useAllTraits; }
            set { _useAllTraits = value; }
        }
        /// <summary>
        /// Which scenario is running?
        /// </summary>
        public string Scenario
        {
            get { return _logFile.Header.Scenario; }
        }


        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected PvizFromLogFile()
        {
            _curRep = 1;
            _curStep = 0;
            _traitIndices = new List<ulong>();
            _selectedTraits = new List<string>();
            _useAllTraits = true;
        }

        /// <summary>
        /// Sets only the trait flag; the reader, log file and lists stay null until a derived class
        /// fills them.
        /// </summary>
        protected PvizFromLogFile(System.IO.StreamReader srSource)
        {
            _useAllTraits = true;
        }

        public PvizFromLogFile(string fileFullName)
        {
            _curRep = 1;
            _curStep = 0;
            _traitIndices = new List<ulong>();
            _selectedTraits = new List<string>();
            _useAllTraits = true;

            this.OpenFile(fileFullName);
        }

        public void OpenFile(string fileFullName)
        {
            try
            {
                // Reopening closes the previous reader and log file first so neither is left open.
                if(_sr!=null)
                {
                    this.CloseFile();
                }

                //Open the file.
                _sr = new StreamReader(fileFullName);
                _logFile = new LogFile(fileFullName);

                //Fill the jump table.
                _logFile.FillJumpTable(1,1);
                _filter = new LogFileFilter();
                // Only stored spatial data records pass this filter until SetFilter replaces it.
                _filter.AddFilter(PvizRecordType.SpatialDataSeries);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                this.CloseFile();
            }
        }
        public void CloseFile()
        {
            if (_sr != null)
            {
                _sr.Close();
                _sr.Dispose();
                _sr = null;
            }
            if (_logFile != null)
            {
                _logFile.Close();
                _logFile = null;
            }
        }
        /// <summary>
        /// Rewinds the file to the start.
        /// </summary>
        public void RewindFile()
        {
            _logFile.Rewind();
        }
        /// <summary>
        /// Retrieves the current record from an open file.
        /// </summary>
        /// <returns></returns>
        public PvizData GetData()
        {
            PvizData ret;
            // Each call advances the log file, so repeated calls return successive records that
            // pass the filter.
            ret = _logFile.GetNextRecord(_filter);
            return ret;
        }
        /// <summary>
        /// Sets the replicate and step to occur.
        /// </summary>
        /// <param name="rep"></param>
        /// <param name="step"></param>
        public void SetReplicateAndStep(uint rep, uint step)
        {
            _logFile.JumpToRepStep(rep, step);
        }

        public Dictionary<string, PvizSpatialDataSeries> GetSpatialDataUsed()
        {
            Dictionary<string, PvizSpatialDataSeries> ret = new Dictionary<string, PvizSpatialDataSeries>();

            SeriesType type;
            PvizSpatialDataSeries series;
            foreach (LogFileDataSet lfds in _logFile.Header.DataSets)
            {
                // A data set of type 0 is a hex map; every other type value counts as a barrier.
                type = (lfds.Type == 0) ? SeriesType.HexMap : SeriesType.Barrier;
                series = new PvizSpatialDataSeries(type, lfds.Name, lfds.CycleLength, lfds.TimeSteps);
                if (type == SeriesType.HexMap)
                {
                    // Names are used as keys, so two data sets with the same name make Add throw.
                    ret.Add(lfds.Name, series);
                }
            }
            return ret;
        }
        public Dictionary<string, PvizSpatialDataSeries> GetBarriersUsed()
        {
            Dictionary<string, PvizSpatialDataSeries> ret = new Dictionary<string, PvizSpatialDataSeries>();

            SeriesType type;
            PvizSpatialDataSeries series;
            foreach (LogFileDataSet lfds in _logFile.Header.DataSets)
            {
                type = (lfds.Type == 0) ? SeriesType.HexMap : SeriesType.Barrier;
                series = new PvizSpatialDataSeries(type, lfds.Name, lfds.CycleLength, lfds.TimeSteps);
                if (type == SeriesType.Barrier)
                {
                    ret.Add(lfds.Name, series);
                }
            }
            return ret;
        }
        public SortedList<string, uint> GetPopulationsUsed()
        {
            return _logFile.Header.PopulationIds;
        }
        public List<string> GetTraitNames(uint popId)
        {
            return _logFile.Header.TraitNames[popId];
        }
        public SortedList<string, List<string>> GetTraitsUsed(uint popId)
        {
            return _logFile.Header.Traits[popId];
        }
        /// <summary>
        /// Selects which traits will be played back, or not. Also takes the structure of the input data into effect.
        /// (ie. only SELECTED outputs will be included.
        /// </summary>
        /// <param name="popId"></param>
        /// <param name="traits"></param>
        public void SelectTraitsInPlaybackData(uint popId, List<string> traits, List<ulong> traitIndices)
        {
            // A null trait list selects every combination index of the population, ignoring
            // traitIndices.
            if (traits == null)
            {
                _traitIndices = this.GetAllCombinations(popId);
                return;
            }
            //use the updated indexing, since the combinations have been precomputed.
            if (_useAllTraits)
            {
                this._traitIndices.Clear();
                for (int i= 0; i < traitIndices.Count; i++)
                {
                    List<uint> combinations = this.GetCombinations2(popId, traits, traitIndices[i]);
                    foreach (uint val in combinations)
                    {
                        if (!_traitIndices.Contains(val))
                        {
                            _traitIndices.Add(val);
                        }
                    }
                }
            }
            else
            {
                // Without all traits, the indices are copied as given and are later compared
                // against adjusted indices in UsesTraitIndex.
                _traitIndices = new List<ulong>(traitIndices);
            }
        }
        public void SetFilter(LogFileFilter filter)
        {
            _filter = filter;
        }
        public List<PvizRecordType> GetRecordTypes()
        {
            List<PvizRecordType> records = new List<PvizRecordType>();
            records.Add(PvizRecordType.HeaderEnd);
            records.Add(PvizRecordType.SpatialDataSeries);
            records.Add(PvizRecordType.GridGeometry);
            return records;
        }
        /// <summary>
        /// Goes through and builds the basic color table, either assigning globally, if possible
        /// or just putting something in there.
        /// </summary>
        /// <param name="nGroups"></param>
        /// <returns></returns>
        public static SortedList<uint, System.Drawing.Color> DefaultColors(byte nGroups)
        {
            SortedList<uint, System.Drawing.Color> ret = new SortedList<uint, System.Drawing.Color>();

            // Slots 0 and 1 hold black and gray, so group colours start at 2, and three fixed
            // colours follow the last group.
            byte baseOffset = 2;
            byte index = 0;

            ret.Add(index, System.Drawing.Color.FromArgb(255, 0, 0x0, 0x0));   //black
            index = 1;
            ret.Add(index, System.Drawing.Color.FromArgb(255, 64, 64, 64)); //gray

            for (byte i = 0; i < nGroups; i++)
            {
                index = (byte)(baseOffset + i);
                byte R = 0;
                // Green rises by 40 per group and wraps as a byte: group 4 gives 95 + 160 = 255,
                // group 5 gives 295, stored as 39.
                byte G = (byte)(95 + i * 40);
                byte B = 0;
                // Odd groups get blue 135; even groups alternate 255 and 0, e.g. group 0 gets 255
                // and group 2 gets 0.
                if (i % 2 != 0)
                {
                    B = 135;
                }
                else
                {
                    B = (i % 4 == 0) ? (byte)255 : (byte)0;
                }
                ret.Add(index, System.Drawing.Color.FromArgb(255, R, G, B));
            }

            // With nGroups 0 the index is still 1 here, so wheat lands at 2; otherwise it follows
            // the last group slot.
            index++;
            ret.Add(index, System.Drawing.Color.FromArgb(255, 238, 220, 130)); //wheat
            index++;
            ret.Add(index, System.Drawing.Color.FromArgb(255, 255, 0, 255));   //magenta
            index++;
            ret.Add(index, System.Drawing.Color.FromArgb(255, 0, 135, 135));     //teal

            return ret;
        }
        /// <summary>
        /// Determines if an index passed is part of the connection list for this object. Translates the index if
        /// it's NOT using all traits.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="popId"></param>
        /// <returns></returns>
        public bool UsesTraitIndex(UInt64 index, uint popId)
        {
            if (_useAllTraits)
            {
                return _traitIndices.Contains(index);
            }

            // The full-file index is rewritten into the index space of only the selected traits
            // before the lookup.
            uint newIndex = this.GetAdjustedTraitIndex(index, _selectedTraits, popId);

            return _traitIndices.Contains(newIndex);
        }
        public uint GetAdjustedTraitIndex(UInt64 index, List<string> traits, uint popId)
        {
            SortedList<string, List<string>> popTraits = _logFile.Header.Traits[popId];
            List<string> traitNames = _logFile.Header.TraitNames[popId];
            //compute the trait combinations...
            int numTraits = traitNames.Count;

            UInt32[] combinations = new UInt32[traitNames.Count];

            //build a table for mapping the indices.
            Dictionary<int, int> oldInd2NewInd = new Dictionary<int, int>();

            int newCumProd = 1;
            int old;
            // combinations[i] is the place value of trait i in a full index, the product of value
            // counts of all later traits; the last trait has place value 1.
            for (int i = numTraits - 1; i >= 0; i--)
            {
                // old is the value count of the next trait, not trait i, which is what the running
                // product needs.
                old = (i == numTraits - 1) ? 1 : popTraits[traitNames[i + 1]].Count;
                combinations[i] = (i == numTraits - 1) ? 1 : combinations[i + 1] * (uint)old;

                // Selected traits get their own place values, built from the last selected trait
                // outward.
                if (traits.Contains(traitNames[i]))
                {
                    oldInd2NewInd.Add(i, newCumProd);
                    newCumProd *= popTraits[traitNames[i]].Count;
                }
            }

            //using the total number of trait combinations, we have a basic prime-factor division table...
            int[] oldTemplate = new int[traitNames.Count];
            UInt64 tmpInd = index;
            int cur;
            List<int> selInd = new List<int>();

            // Repeated subtraction splits the index into digits. With counts 2, 3, 4 the place
            // values are 12, 4, 1, so index 17 gives digits 1, 1, 1.
            for (int i = 0; i < numTraits; i++)
            {
                cur = 0;
                while (tmpInd >= combinations[i])
                {
                    ++cur;
                    tmpInd -= combinations[i];
                }
                oldTemplate[i] = cur;
            }

            uint newIndex = 0;
            // Unselected digits are dropped. With only the first and last traits selected (place
            // values 4 and 1), digits 1, 1, 1 give 1*4 + 1*1 = 5.
            for (int i = 0; i < traitNames.Count; i++)
            {
                if (oldInd2NewInd.ContainsKey(i))
                {
                    newIndex += (uint)(oldTemplate[i] * oldInd2NewInd[i]);
                }
            }

            return newIndex;
        }
        public ulong GetCombinationsCount(uint popInd, List<string> traits)
        {
            //the traits that are in the file...
            SortedList<string, List<string>> popTraits = this._logFile.Header.Traits[popInd];
            // A null list counts combinations over every trait of the population.
            if (traits == null)
            {
                //use all, then...
                traits = new List<string>(popTraits.Keys);
            }
            ulong ret = Traits.GetTraitCombinationsCount(popTraits, traits);

            return ret;
        }
        public bool ExceedsCombinationsLimit(uint popId, List<string> traits)
        {
            ulong total = GetCombinationsCount(popId, traits);
            bool ret = (total > Traits.MAX_DISPLAY_COMBINATIONS);

            return ret;
        }
        /// <summary>
        /// Returns every combination index for all traits of the population.
        /// </summary>
        /// <param name="popId"></param>
        /// <returns></returns>
        public List<ulong> GetAllCombinations(uint popId)
        {
            ulong combinationsCount = 0;
            // An unknown population gives an empty list rather than throwing.
            if (this._logFile.Header.Traits.ContainsKey(popId))
            {
                SortedList<string, List<string>> popTraits = this._logFile.Header.Traits[popId];
                combinationsCount = Traits.GetTraitCombinationsCount(popTraits, this.GetTraitNames(popId));
            }

            List<ulong> ret = new List<ulong>();

            for (ulong i = 0; i < combinationsCount; i++)
            {
                ret.Add(i);
            }
            return ret;
        }
        public List<uint> GetCombinations2(uint popId, List<string> traits, ulong index)
        {
            //first compute the quotient series...
            if (_logFile == null)
            {
                return new List<uint>();//don't do anything!!!
            }

            SortedList<string, List<string>> popTraits = _logFile.Header.Traits[popId];  //gotta translate indices....
            List<string> allTraits = _logFile.Header.TraitNames[popId];

            Dictionary<string, int> numAvailable = new Dictionary<string, int>();
            foreach (string trait in traits)
            {
                numAvailable[trait] = popTraits[trait].Count;
            }

            int[] templTraits = new int[allTraits.Count];
            // The selected-trait index is split into digits from the last trait backwards;
            // unselected traits are marked -1 so they can be expanded to every value.
            for (int i = allTraits.Count - 1; i >= 0; i--)
            {
                string cur = allTraits[i];
                if (traits.Contains(cur))
                {
                    templTraits[i] = (int)(index % (uint)numAvailable[cur]);
                    index = index / (uint)numAvailable[cur];
                }
                else
                {
                    templTraits[i] = -1;
                }
            }


            //This is basically counting, where the condition is that NOT all of the trait indices are available -- 
            // so we count until they are...
            List<uint> indexList = new List<uint>();
            // Builds every full index matching the fixed digits: a -1 position branches over all
            // of that trait's values, a fixed one appends its single digit.
            for (int i = 0; i < templTraits.Length; i++)
            {
                List<uint> tmp = new List<uint>();
                if (templTraits[i] == -1)
                {
                    if (indexList.Count == 0)
                    {
                        // Value counts are looked up by trait name, since templTraits follows
                        // TraitNames order.
                        for (uint j = 0; j < popTraits[allTraits[i]].Count; j++)
                        {
                            tmp.Add(j);
                        }
                    }
                    else
                    {
                        foreach (uint tvalue in indexList)
                        {
                            for (uint j = 0; j < popTraits[allTraits[i]].Count; j++)
                            {
                                // The earlier partial index is multiplied by this trait's value
                                // count before the new digit is added, as in mixed-radix counting.
                                tmp.Add((uint)(j + tvalue * ((i == 0) ? 1 : popTraits[allTraits[i]].Count)));
                            }
                        }
                    }
                }
                else
                {
                    if (indexList.Count == 0)
                    {
                        tmp.Add((uint)templTraits[i]);
                    }
                    else
                    {
                        foreach (uint tvalue in indexList)
                        {                                       
                            //the value, plus all the other values prior...
                            tmp.Add((uint)(templTraits[i] + tvalue * ((i == 0) ? 1 : popTraits[allTraits[i]].Count)));
                        }
                    }
                }
                indexList = tmp;
            }            
            return indexList;
        }
        /// <summary>
        /// Given a trait index, this will transform it into the individual components that make up the
        /// trait combinations for that given index.
        /// Since it will return more than one index if not all of the traits are used, this must
        /// return a list of them...
        /// </summary>
        /// <param name="popId"></param>
        /// <param name="traits"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public List<uint> GetCombinations(uint popId, List<string> traits, uint index)
        {
            SortedList<string, List<string>> popTraits = this._logFile.Header.Traits[popId];
            List<string> allTraits = this._logFile.Header.TraitNames[popId];            

            //positions of the selected traits among all traits.
            List<int> traitPositions = new List<int>();
            foreach (string trait in traits)
            {
                traitPositions.Add(allTraits.IndexOf(trait));
            }

            //copy all the traits from the trait file.
            List<string> totalCombinations;
            List<List<string>> allPopTraits = new List<List<string>>();
            foreach (string trait in allTraits)
            {
                allPopTraits.Add(new List<string>(popTraits[trait]));
            }
            totalCombinations = Traits.BuildTraitCombinations(allPopTraits);

            allPopTraits.Clear();
            foreach (string trait in traits)
            {
                allPopTraits.Add(new List<string>(popTraits[trait]));
            }
            List<string> selectCombinations = Traits.BuildTraitCombinations(allPopTraits);

            //grab the combination that is requested. Since it's all permutations, we just
            //index back into the lists...
            string combinationString = (selectCombinations.Count <= index) ? "" : selectCombinations[(int)index];            

            //once we have this, we split it up by commas.
            string[] split = combinationString.Split(',');

            //split on the commas and for each one...            
            List<uint> ret = new List<uint>();
            for (uint i = 0; i < totalCombinations.Count; i++)
            {
                bool ok = true;
                string[] pieces = totalCombinations[(int)i].Split(',');
                // A full combination matches only when every selected trait's value equals the
                // requested one after trimming spaces.
                for (int t = 0; t < traitPositions.Count; t++)
                {
                    if (split[t].Trim() != pieces[traitPositions[t]].Trim())
                    {
                        ok = false;
                    }
                }
                if (ok)
                {
                    ret.Add(i);
                }
                else
                {
                    continue;
                }                
            }            
            return ret;
        }
        /// <summary>
        /// Returns the scenario name.
        /// </summary>
        /// <returns></returns>
        public string GetScenarioName()
        {
            return _logFile.Header.Scenario;
        }

        /// <summary>
        /// Makes a list of all the combinations of the record types given and returns the subsequent combinations in a given list.
        /// Basically, looks like the combinations series for numbers, but with the digit values being different.
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        private List<List<PvizRecordType>> GetTypeCombinations(List<PvizRecordType> types)
        {
            List<List<PvizRecordType>> ret;
            // Recursively builds every non-empty subset of the types, 2^n - 1 lists for n types,
            // e.g. 3 for two types.
            if (types.Count == 0)
            {
                return new List<List<PvizRecordType>>();
            }
            if (types.Count == 1)
            {
                ret = new List<List<PvizRecordType>>();
                List<PvizRecordType> temp = new List<PvizRecordType>();
                temp.Add(types[0]);
                ret.Add(temp);
                return ret;
            }

            PvizRecordType top = types[0];
            // The caller's list is consumed: the first element is removed at each level of
            // recursion.
            types.RemoveAt(0);

            ret = GetTypeCombinations(types);

            List<List<PvizRecordType>> newSet = new List<List<PvizRecordType>>();
            List<PvizRecordType> lst = new List<PvizRecordType>();
            lst.Add(top);
            newSet.Add(lst);
            List<PvizRecordType> subList;
            // Each smaller subset is repeated with the removed type appended, and the removed type
            // alone is added as well.
            foreach (List<PvizRecordType> typeList in ret)
            {
                subList = new List<PvizRecordType>(typeList);
                subList.Add(top);
                newSet.Add(subList);
            }
            foreach (List<PvizRecordType> typeList in newSet)
            {
                ret.Add(typeList);
            }

            return ret;
        }
    }
}
