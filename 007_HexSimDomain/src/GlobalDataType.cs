/*
 * Categories of global data, each with Description text for display, numbered consecutively from
 * SpatialData at 0.
 */
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum GlobalDataType
  {
    [Description("Spatial Data")]
    SpatialData,
    [Description("Barrier Data")]
    Barrier,
    [Description("Affinity Data")]
    Affinity,
    [Description("Description Text")]
    Description,
    [Description("Log Parameters")]
    LogParameter,

    [Description("Trait")]
    Trait,
    [Description("Accumulator")]
    Accumulator,
    [Description("Locus")]
    Locus,
    [Description("Variable")]
    Variable,
  }
}
