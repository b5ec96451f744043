/*
 * Declares the "Allocated Hexagons" updater function for terrestrial populations. It adds no
 * parameter rows and leaves spatial data inactive.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Allocated Hexagons")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class AllocationSizeUpdaterFunction : UpdaterFunction
    {
        public AllocationSizeUpdaterFunction(Accumulate parent)
            : base(parent)
        {
        }
    }   // END class AllocationSizeUpdaterFunction
}
