/*
 * Byte-sized tags that identify record kinds in a Pviz data stream, each with Description text.
 * Values are explicit and leave gaps (5 to 7, 14 to 19, 29 to 89, and above 97). A byte that is
 * not listed therefore converts to an unnamed value rather than failing.
 */
using System;
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum PvizRecordType : byte
  {
    [Description("End of File Marker")]
    FileEnd = 0,
    [Description("Grid Geometry Data")]
    GridGeometry = 1,
    [Description("Color Table Data")]
    Colors = 2,
    [Description("Population Data")]
    Population = 3,
    [Description("Dispersal Path Data")]
    MovePath = 4,
    [Description("Simulation Clock Data")]
    SimClock = 8,
    [Description("PvizData Version ID")]
    Version = 9,
    [Description("Spatial Series Data")]
    SpatialDataSeries = 10,
    [Description("End of File Header Marker")]
    HeaderEnd = 11,
    [Description("Population Header Data")]
    PopulationHeader = 12,
    [Description("Group Range Data")]
    PopulationData = 13,
    [Description("Simluation Clock Table Position")]
    SimClockTableLocation = 20,
    [Description("Simulation Clock Table Data")]
    SimClockTable = 21,
    [Description("Trait Combination Counts Data")]
    TraitCounts = 22,
    [Description("Individual Trait Count Record")]
    TraitCount = 23,

    [Description("Single Group Range Data")]
    Group = 24,
    [Description("Interaction")]
    Interaction = 25,
    [Description("Range")]
    Range = 26,
    [Description("Update Spatial Data")]
    SpatialDataUpdate = 27,
    [Description("Reset Clock")]
    ClockReset = 28,

    /// <summary>
    /// At 90, this member sits just before the Exploration tag, 91.
    /// </summary>
    [Description("DEPRECATED Exploration Data")]
    deprecatedExploration = 90,
    [Description("Exploration Path Data")]
    Exploration = 91,
    [Description("Births Data")]
    Births = 92,
    [Description("Deaths Data")]
    Deaths = 93,
    [Description("Usage Data")]
    Usage = 94,

    /// <summary>
    /// All three barrier members share the text Barrier Death Data, so a description lookup cannot
    /// tell them apart.
    /// </summary>
    [Description("Barrier Death Data")]
    BarrierDeflection = 95,
    [Description("Barrier Death Data")]
    BarrierTransmission = 96,
    [Description("Barrier Death Data")]
    BarrierDeath = 97,
  }
}
