/*
 * Byte-sized series kinds with display texts, numbered consecutively from HexMap at 0 to
 * PersistedStreamData at 4.
 */
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum SeriesType : byte
  {
    [Description("HexMap")]
    HexMap = 0x00,
    [Description("Barrier")]
    Barrier,
    [Description("Persisted")]
    Persisted,
    [Description("Stream Network")]
    StreamNetwork,
    [Description("Persisted Stream Data")]
    PersistedStreamData
  }
}
