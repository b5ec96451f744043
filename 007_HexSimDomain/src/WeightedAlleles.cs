/*
 * Keeps the weighted alleles of one named locus and lets them be looked up, re-indexed, removed,
 * written as XML, and exchanged with CSV files. Alleles are found by their stored index through a
 * linear search that returns the first match. Add accepts duplicate indices, while
 * ChangeAlleleIndex refuses to create one and ValidForSimulation reports any that exist. The CSV
 * columns are index, heterozygous, homozygous: ExportAlleles writes this order and
 * WeightedAllele.CreateNewWeightedAllele reads it. Import and export catch exceptions and return
 * them as MethodResult errors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;

namespace HexSimDomain
{
	/// <summary>Contains an arbitrary number of WeightedAllele objects, each of which contains an index and heterozygous/homozygous frequency.
	/// </summary>
	public class WeightedAlleles : ICloneable
	{
		private string _locusName;
		/// <summary>
		/// Keeps the order in which alleles were added or imported; Alleles hands out this same
		/// list, so callers can change it directly.
		/// </summary>
		private List<WeightedAllele> _weightedAlleles;

		public string LocusName
		{
			get { return _locusName; }
			set { _locusName = value; }
		}

		public List<WeightedAllele> Alleles
		{
			get { return _weightedAlleles; }
		}

		public WeightedAlleles()
		{
			_weightedAlleles = new List<WeightedAllele>();
		}

		#region ICloneable Members
		/// <summary>
		/// Deep copy: every allele is cloned, so edits to the copy do not reach this list.
		/// </summary>
		public object Clone()
		{
			WeightedAlleles clone = new WeightedAlleles();
			clone._locusName = _locusName;
			WeightedAllele wa;
			foreach (WeightedAllele weightedAllele in _weightedAlleles)
			{
				wa = (WeightedAllele)weightedAllele.Clone();
				clone._weightedAlleles.Add(wa);
			}
			return clone;
		}
		#endregion

		/// <summary>Gets next 'free' allele index, and if none are available (up to numberOfAlleles), returns -1</summary>
		///<param name="numberOfAlleles">maximum allele index value (e.g., a value of '4' implies maximum index of 3)</param>
		public int GetNextUnusedAlleleIndex(int numberOfAlleles)
		{
			for (int i = 0; i < numberOfAlleles; i++)
			{
				if (!HasAlleleIndex(i))
				{
					return i;
				}
			}
			return -1;
		}

		public bool HasAlleleIndex(int targetIndex)
		{
			return (@get(targetIndex) != null);
		}

		/// <summary>
		/// Returns the first allele with that index, or null when none has it.
		/// </summary>
		public WeightedAllele @get(int alleleIndex)
		{
			foreach (WeightedAllele weightedAllele in _weightedAlleles)
			{
				if (weightedAllele._index == alleleIndex)
				{
					return weightedAllele;
				}
			}
			return null;
		}

		/// <summary>Tries to change the index value of the weighted allele whose index is "targetIndex"</summary>
		/// <param name="newIndexValue">Target allele index value for this weighted allele</param>
		/// <param name="allelesCount">Maximum allele index value (value of '4' implies maximum index of 3)</param>
		public MethodResult ChangeAlleleIndex(int targetIndex, int newIndexValue, int allelesCount)
		{
			MethodResult result = new MethodResult(true);
			if (targetIndex == newIndexValue)
			{
				// don't flag as an error, just ignore request
				return result;
			}
			WeightedAllele targetWA = @get(targetIndex);
			if (targetWA == null)
			{
				string msg = string.Format("No existing allele for index {0}", targetIndex);
				result.SetStatus(MethodResult.FailLevel.Error, msg);
			}
			else if (HasAlleleIndex(newIndexValue))
			{
				string msg = string.Format("Allele index {0} is already in use.", newIndexValue);
				result.SetStatus(MethodResult.FailLevel.Error, msg);
			}
			else if (newIndexValue < 0)
			{
				string msg = string.Format("Allele index {0} is less than zero.", newIndexValue);
				result.SetStatus(MethodResult.FailLevel.Error, msg);
			}
			else if (newIndexValue >= allelesCount)
			{
				string msg = string.Format("Allele index {0} is greater than maximum allowed index of {1}.", newIndexValue, allelesCount - 1);
				result.SetStatus(MethodResult.FailLevel.Error, msg);
			}
			else
			{
				targetWA._index = newIndexValue;
			}
			return result;
		}


		/// <summary>
		/// No check is made for an existing allele with the same index.
		/// </summary>
		public void Add(WeightedAllele weightedAllele)
		{
			_weightedAlleles.Add(weightedAllele);
		}

		/// <summary>
		/// Removes only the first allele with that index; an index that is not present leaves the
		/// list unchanged.
		/// </summary>
		public void Remove(int alleleIndex)
		{
			Int32 foundIndex = -1;
			for (int i = 0; foundIndex < 0 && i < _weightedAlleles.Count; i++)
			{
				if (_weightedAlleles[i]._index == alleleIndex)
				{
					foundIndex = i;
				}
			}
			if (foundIndex >= 0)
			{
				_weightedAlleles.RemoveAt(foundIndex);
			}
		}

		/// <summary>
		/// Writes one locus element carrying the name, with one weightedAllele child per allele in
		/// list order; the weights are formatted by XMLutil.MakeString.
		/// </summary>
		public void XMLOutput(XmlWriter xmlw)
		{
			xmlw.WriteStartElement("locus");
			xmlw.WriteAttributeString("name", _locusName);

			foreach (WeightedAllele weightedAllele in _weightedAlleles)
			{
				xmlw.WriteStartElement("weightedAllele");
				xmlw.WriteAttributeString("index", weightedAllele._index.ToString());
				xmlw.WriteAttributeString("homozygousValue", XMLutil.MakeString(weightedAllele._homozygousValue));
				xmlw.WriteAttributeString("heterozygousValue", XMLutil.MakeString(weightedAllele._heterozygousValue));
				xmlw.WriteEndElement();
			}

			xmlw.WriteEndElement();
		}

		/// <summary>
		/// Every line counts toward the total, but only lines that parse are kept. If none parse,
		/// the current alleles are left untouched and an error is returned; otherwise all of them
		/// are replaced. Example: five lines with four valid give "Imported 4 of 5 alleles." as a
		/// warning, while five valid lines give level Ok.
		/// </summary>
		public MethodResult ImportAlleles(string fullFileName)
		{
			MethodResult result = new MethodResult(true);
			StreamReader sr = null;
			//Close here to make sure it's always closed on return
			try
			{
				List<WeightedAllele> importAlleles = new List<WeightedAllele>();
				sr = new StreamReader(fullFileName);
				int importAllelesCount = 0;
				string csvLine;
				while ((csvLine = sr.ReadLine()) != null)
				{
					WeightedAllele newLocusWeightedAllele = WeightedAllele.CreateNewWeightedAllele(csvLine);
					++importAllelesCount;
					if (newLocusWeightedAllele != null)
					{
						importAlleles.Add(newLocusWeightedAllele);
					}
				}
				if (importAlleles.Count <= 0)
				{
					StringBuilder msgBuilder = new StringBuilder("No alleles imported.");
					if (_weightedAlleles.Count > 0)
					{
						msgBuilder.Append(Environment.NewLine);
						msgBuilder.AppendFormat("Current {0} unchanged.", _weightedAlleles.Count > 1 ? "alleles" : "allele");
					}
					result.SetStatus(MethodResult.FailLevel.Error, msgBuilder.ToString());
				}
				else
				{
					int prevAllelesCount = _weightedAlleles.Count;
					_weightedAlleles.Clear();
					_weightedAlleles.AddRange(importAlleles);
					MethodResult.FailLevel failLevel =
						(importAllelesCount == importAlleles.Count)
						? MethodResult.FailLevel.Ok : MethodResult.FailLevel.Warning;
					StringBuilder msgBuilder = new StringBuilder();
					msgBuilder.AppendFormat("Imported {0} of {1} {2}.",
						importAlleles.Count,
						importAllelesCount,
						importAllelesCount > 1 ? "alleles" : "allele");
					if (prevAllelesCount > 0)
					{
						msgBuilder.Append(Environment.NewLine);
						msgBuilder.AppendFormat("Replaced previous {0} {1}.",
							prevAllelesCount,
							prevAllelesCount > 1 ? "alleles" : "allele");
					}
					result.SetStatus(failLevel, msgBuilder.ToString());
				}
			}
			catch (Exception e)
			{
				string message = "Cannot import alleles." + Environment.NewLine
					+ "exception occurred: " + e.Message;
				result.SetStatus(MethodResult.FailLevel.Error, message);
			}
			finally
			{
				if (sr != null) sr.Close();
			}
			return result;
		}

		/// <summary>
		/// Writes one line per allele as "index, heterozygous, homozygous" with invariant culture,
		/// so ImportAlleles reads the same values back; any write error becomes an Error result.
		/// </summary>
		public MethodResult ExportAlleles(string fullFileName)
		{
			MethodResult result = new MethodResult(true);
			StreamWriter sw = null;
			//Close here to make sure it's always closed on return
			try
			{
				sw = new StreamWriter(fullFileName);
				foreach (WeightedAllele weightedAllele in _weightedAlleles)
				{
					sw.Write(string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}",
						weightedAllele._index,
						weightedAllele._heterozygousValue,
						weightedAllele._homozygousValue));
					sw.WriteLine();
				}
				sw.Close();
				string message = string.Format("Wrote {0} {1}.",
					_weightedAlleles.Count,
					_weightedAlleles.Count > 1 ? "alleles" : "allele");
				result.SetStatus(MethodResult.FailLevel.Ok, message);
			}
			catch (Exception e)
			{
				string message = "Cannot export alleles." + Environment.NewLine
					+ "exception occurred: " + e.Message;
				result.SetStatus(MethodResult.FailLevel.Error, message);
			}
			finally
			{
				if (sw != null) sw.Close();
			}
			return result;
		}

		/// <summary>
		/// Checks the population and locus first and returns on the first failure. It then counts
		/// how often each index occurs and reports, per index, either that the index lies outside 0
		/// to the locus's allele count minus one or that it repeats. Example: with three alleles at
		/// the locus, indices 0, 0 and 5 give "Allele 0 specified 2 times." and "Allele 5 outside
		/// allowable range of [0,2]".
		/// </summary>
		public MethodResult ValidForSimulation(PopParameters pop)
		{
            // NOTE: I am not going to worry about the "augmented user messages" too much,
            // since this should be a basic error, pretty easily remedied...
			MethodResult result = new MethodResult(true);
			string msgError = null;
			if (pop == null)
			{
				msgError = "Population reference is null -- cannot validate this trait's data.";
			}
			else if (pop.UseGeneticsData == false)
			{
				msgError = string.Format(
					"Population {0} is not using Genetics -- cannot validate this trait's data.", pop.Name);
			}
			else if (pop.GeneticsData.Contains(_locusName) == false)
			{
				msgError = string.Format(
					"Population {0} does not contain Locus {1}", pop.Name, _locusName);
			}
			else if (_weightedAlleles.Count < 1)
			{
				msgError = string.Format(
					"Must specify at least one weighted allele for Locus {0}", LocusName);
			}
            if (msgError != null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, msgError);
                return result;
            }
            // check for duplicates and invalid alleles
            Dictionary<int, int> allSet = new Dictionary<int, int>();
            foreach (WeightedAllele allele in _weightedAlleles)
            {
                if (allSet.ContainsKey(allele._index))
                {
                    allSet[allele._index]++;
                }
                else
                {
                    allSet.Add(allele._index, 1);
                }
            }
            StringBuilder sb = new StringBuilder();
            int maxHomAllele = pop.GeneticsData.GetNumberOfAlleles(_locusName);
            foreach (KeyValuePair<int, int> kvp in allSet)
            {
                int alleleIndex = kvp.Key;
                int count = kvp.Value;
                // An out-of-range index is reported only as out of range, even if it also repeats.
                if (alleleIndex < 0 || alleleIndex >= maxHomAllele)
                {
                    if (sb.Length > 0) sb.Append(Environment.NewLine);
                    sb.AppendFormat("Allele {0} outside allowable range of [0,{1}]", alleleIndex, maxHomAllele - 1);
                }
                else if (count > 1)
                {
                    if (sb.Length > 0) sb.Append(Environment.NewLine);
                    sb.AppendFormat("Allele {0} specified {1} times.", alleleIndex, count);
                }
            }
            if (sb.Length > 0) result.SetStatus(MethodResult.FailLevel.Error, sb.ToString());

			return result;
		}
	}
}
