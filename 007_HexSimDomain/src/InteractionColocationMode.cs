/*
 * Colocation modes for interactions; the default value 0 is unspecified, shown as a placeholder.
 */
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum InteractionColocationMode
  {
    [Description(">>> Unspecified <<<")]
    unspecified,
    [Description("Always")]
    always,
    [Description("Weighted")]
    weighted,
    [Description("Uniform")]
    uniform,
  }
}
