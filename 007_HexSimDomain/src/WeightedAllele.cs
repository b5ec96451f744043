/*
 * Stores one allele's index with separate homozygous and heterozygous weights; it can copy itself
 * and be built from one CSV line.
 */
using System;

namespace HexSimDomain
{
	/// <summary>A weighted allele's data, such that the herozygous and homozygous frequency weightings are stored separately.
	/// </summary>
	public class WeightedAllele:ICloneable
	{
		public Int32 _index;
		public Double _homozygousValue;
		public Double _heterozygousValue;



		public WeightedAllele(Int32 index, Double homozygousValue, Double heterozygousValue)
		{
			_index = index;
			_homozygousValue = homozygousValue;
			_heterozygousValue = heterozygousValue;
		}

		#region ICloneable Members
		public object Clone()
		{
			WeightedAllele clone = new WeightedAllele(_index, _homozygousValue, _heterozygousValue);
			return clone;
		}
		#endregion

		/// <summary>
		/// Expects "index, heterozygous, homozygous": the third field becomes the homozygous weight
		/// and the second the heterozygous one, both read with invariant culture. Returns null for
		/// any line that fails, such as one with too few fields or non-numeric text.
		/// </summary>
		public static WeightedAllele CreateNewWeightedAllele(string csvText)
		{
			WeightedAllele newWeightedAllele;
			try
			{
				string[] csvfields = csvText.Split(new char[] { ',' });
				newWeightedAllele = new WeightedAllele(Int32.Parse(csvfields[0].Trim()),
					Double.Parse(csvfields[2].Trim(), System.Globalization.CultureInfo.InvariantCulture),
					Double.Parse(csvfields[1].Trim(), System.Globalization.CultureInfo.InvariantCulture));
			}
			catch (Exception e)
			{
                string message = "Exception: " + e.Message + " -- cannot create weighted allele from csv text \"" + csvText + "\"";
					newWeightedAllele = null;
			}

			return newWeightedAllele;
		}
	}
}
