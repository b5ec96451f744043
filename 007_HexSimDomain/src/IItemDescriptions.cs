/*
 * Exposes description texts keyed by string and kept sorted by key.
 */
using System.Collections.Generic;

namespace HexSimDomain
{
  public interface IItemDescriptions
  {
    SortedDictionary<string, string> Descriptions { get; }
  }
}
