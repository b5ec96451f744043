/*
 * Extends the trait-stratified base with per-cell string access addressed by matrix, row
 * combination and column index.
 */
namespace HexSimDomain
{
  public interface ITraitStratifiedData : ITraitStratifiedBase
  {
    void SetValueFromString(uint matrixId, TraitCombination combination, uint column, string sVal);
    string GetValueAsString(uint matrixId, TraitCombination combination, uint column);
    MethodResult IsValidValue(uint matrixId, TraitCombination combination, uint column);
  }
}
