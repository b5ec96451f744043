using System;
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  /// <summary>
  /// This currently has a single member, presence, at 0.
  /// </summary>
  public enum PopHexDataCategory
  {
    [Description("Range Locations")]
    presence = 0,
  }
}
