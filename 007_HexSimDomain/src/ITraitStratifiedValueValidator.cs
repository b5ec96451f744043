/*
 * A cloneable check of one T value that reports a MethodResult.
 */
using System;

namespace HexSimDomain
{
  public interface ITraitStratifiedValueValidator<T> : ICloneable
  {
    MethodResult ValidValue(T tVal);
  }
}
