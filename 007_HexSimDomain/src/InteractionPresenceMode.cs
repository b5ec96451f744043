/*
 * Presence modes for interactions; the default value 0 is unspecified, shown as a placeholder.
 */
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum InteractionPresenceMode
  {
    [Description(">>> Unspecified <<<")]
    unspecified,
    [Description("Explored")]
    explored,
    [Description("Allocated")]
    allocated,
    [Description("Reach")]
    reach,
  }
}
