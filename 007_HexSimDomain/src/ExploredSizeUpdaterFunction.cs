/*
 * Declares the "Explored Hexagons" updater function for terrestrial populations. It adds no
 * parameter rows and leaves spatial data inactive.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Explored Hexagons")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class ExploredSizeUpdaterFunction : UpdaterFunction
    {
        public ExploredSizeUpdaterFunction(Accumulate parent)
            : base(parent)
        {
        }
    }   // END class ExploredSizeUpdaterFunction
}
