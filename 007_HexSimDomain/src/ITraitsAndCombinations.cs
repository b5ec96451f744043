/*
 * A selection of traits from a population's Traits and their combinations, with counts,
 * reordering, and checks; ValidTraits takes a flag for allowing none.
 */
namespace HexSimDomain
{
  using System.Collections.Generic;

  public interface ITraitsAndCombinations
  {
    Traits PopTraits { get; }
    List<string> Traits { get; }
    List<TraitCombination> Combinations { get; }
    uint NumberOfTraits { get; }
    uint NumberOfCombinations { get; }

    void SetTraits(Traits traitContainer, List<string> selectedTraits);
    void SetTraitsOrder(List<string> traitsOrder);
    MethodResult ValidTraits(bool allowNone);
    MethodResult ValidCombinations();
  }
}
