/*
 * Checks one float value and reports through MethodResult; implementers are cloneable.
 */
using System;

namespace HexSimDomain
{
  public interface IIntKeyedMatrixValueValidator : ICloneable
  {
    MethodResult ValidValue(float ikmValue);
  }

}
