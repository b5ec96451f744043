/*
 * Initial siting choices; the default value 0 is unspecified, shown as a marked placeholder.
 */
using System;
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum InitialSiting
  {
    [Description(">>> Unspecified <<<")]
    unspecified,
    [Description("Random")]
    random,
    [Description("Best")]
    best,
    [Description("Manual")]
    manual,
  }
}
