/*
 * Declares the "Group Size" updater function for terrestrial populations. It has no parameters and
 * no spatial data.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Group Size")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class GroupSizeUpdaterFunction : UpdaterFunction
    {
        public GroupSizeUpdaterFunction(Accumulate parent)
            : base(parent)
        {
        }
    }   // END class GroupSizeUpdaterFunction
}
