/*
 * Base contract for values laid out in rows of trait combinations across one or more matrices,
 * with row and column counts and limits. Values can be set from a string, imported or exported,
 * and validated; matrices can be added or removed, and row trait order set.
 */
namespace HexSimDomain
{
  using System.Collections.Generic;

  public interface ITraitStratifiedBase
  {
    Traits PopTraits { get; }
    List<string> RowTraits { get; }
    List<TraitCombination> RowCombinations { get; }
    uint NumberOfRows { get; }
    uint NumberOfColumns { get; }
    uint NumberOfMatrices { get; }
    uint MaxColumns { get; }
    uint MaxRows { get; }

    MethodResult SetAllValuesFromString(string sVals);
    MethodResult ImportValues(string fileFullName);
    MethodResult ExportValues(string fileFullName);
    MethodResult IsValidRow(uint MatrixId, TraitCombination combination);
    MethodResult IsStringValidAsValue(string sVal);

    void AddMatrix();
    void RemoveMatrix(uint matrixId);
    void SetRowTraitsOrder(List<string> rowTraitsOrder);
  }
}
