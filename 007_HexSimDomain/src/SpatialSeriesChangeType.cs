/*
 * Kinds of change to a spatial series, with display texts; Unknown is 0, Rename is 1, and later
 * members follow consecutively.
 */
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum SpatialSeriesChangeType
  {
    [Description("Unknown Change")]
    Unknown = 0,
    [Description("Renamed")]
    Rename = 1,
    [Description("Added")]
    Added,
    [Description("Deleted")]
    Deleted,
    [Description("Rename Step")]
    RenameStep,
    [Description("Copy Steps")]
    Copied,
  }
}
