/*
 * Operations an interaction updater can apply, each with display text. clear is the default value
 * 0, and the last four members name an accumulator as their source.
 */
using System.ComponentModel; // Used for enum descriptions

namespace HexSimDomain
{
  public enum InteractionUpdaterMode
  {
    [Description("Clear")]
    clear,
    [Description("Increment")]
    increment,
    [Description("Assign Value")]
    assign,
    [Description("Assign ID")]
    assign_id,
    [Description("Assign Accumulator Value")]
    assign_accumulator_value,
    [Description("Increment From Accumulator")]
    increment_from_accumulator,
    [Description("Transfer Value From Accumulator")]
    transfer_value_from_accumulator,
    [Description("Transfer Fraction From Accumulator")]
    transfer_fraction_from_accumulator,
  }
}
