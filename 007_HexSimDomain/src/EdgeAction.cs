/*
 * Enumerates four edge actions, valued 0 to 3 in order; nada is the default.
 */
namespace HexSimDomain
{
  public enum EdgeAction
  {
    nada,
    transmit,
    reflect,
    perish,
  }
}
