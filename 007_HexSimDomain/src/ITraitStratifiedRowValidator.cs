/*
 * A cloneable check of a whole row of T values.
 */
using System;
using System.Collections.Generic;

namespace HexSimDomain
{
  public interface ITraitStratifiedRowValidator<T> : ICloneable
  {
    MethodResult ValidRow(IEnumerable<T> rowValues);
  }
}
