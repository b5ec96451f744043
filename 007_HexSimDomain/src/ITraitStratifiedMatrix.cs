/*
 * Extends the trait-stratified base so columns are trait combinations too; each cell is addressed
 * by matrix, row combination and column combination and is read and written as a string.
 */
namespace HexSimDomain
{
  using System.Collections.Generic;

  public interface ITraitStratifiedMatrix : ITraitStratifiedBase
  {
    List<string> ColTraits { get; }
    List<TraitCombination> ColCombinations { get; }
    void SetValueFromString(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination, string sVal);
    string GetValueAsString(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination);
    MethodResult IsValidValue(uint matrixId, TraitCombination rowCombination, TraitCombination colCombination);
  }
}
