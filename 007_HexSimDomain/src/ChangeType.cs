/*
 * Lists the kinds of change that can be recorded, each member carrying a Description attribute
 * whose text is meant for display. Unknown is pinned to 0, and every later member takes the next
 * consecutive value, so inserting a member mid-list renumbers all members after it.
 */
using System;
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum ChangeType
  {
    /// <summary>
    /// The explicit zero makes default(ChangeType), and any unset field of this type, read as
    /// Unknown.
    /// </summary>
    [Description("Unknown Change")]
    Unknown = 0,
    [Description("Renamed")]
    Rename,
    [Description("Substituted")]
    Substituted,
    [Description("Reloaded")]
    Reload,
    [Description("Reloaded, Traits Changed")]
    ReloadTraitsChanged,
    [Description("Range Changed")]
    RangeChange,
    [Description("Spatial Data Changed")]
    SpatialDataChange,
    [Description("Stages Changed")]
    StagesChange,

    // affinities
    [Description("Affinity Renamed")]
    AffinityRename,
    [Description("Affinity Deleted")]
    AffinityDelete,
    [Description("Affinity Value Changed")]
    AffinityValueChange,

    // traits
    [Description("Trait Renamed")]
    TraitRename,
    [Description("Trait Deleted")]
    TraitDelete,
    [Description("Trait Value Changed")]
    TraitValueChange,

    [Description("Trait Value Renamed")]
    TraitValueRename,

    // accumulators
    [Description("Accumulator Renamed")]
    AccumulatorRename,
    [Description("Accumulator Deleted")]
    AccumulatorDelete,
    [Description("Accumulator Value Changed")]
    AccumulatorValueChange,

    // loci
    [Description("Locus Renamed")]
    LocusRename,
    [Description("Locus Deleted")]
    LocusDelete,
    [Description("Locus Value Changed")]
    LocusValueChanged,

    /// <summary>
    /// From here on, members stand outside the affinity, trait, accumulator and locus groups above.
    /// </summary>
    [Description("Mate Population Changed")]
    MatePopulationChanged,

    [Description("Log Parameter Changed")]
    LogParameterChange,
    [Description("Description Changed")]
    DescriptionChange,
    [Description("Deleted")]
    Deleted,
  }
}
