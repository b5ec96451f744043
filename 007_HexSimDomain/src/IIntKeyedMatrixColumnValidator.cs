/*
 * Checks a whole column of float values and reports through MethodResult; implementers are
 * cloneable.
 */
using System;

namespace HexSimDomain
{
  public interface IIntKeyedMatrixColumnValidator : ICloneable
  {
    MethodResult ValidColumn(float[] columnValues);
  }

}
