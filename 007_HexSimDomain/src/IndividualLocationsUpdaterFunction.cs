/*
 * Declares the "Individual Locations" updater function for terrestrial populations. It turns on
 * spatial data but adds no parameter rows.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Individual Locations")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class IndividualLocationsUpdaterFunction : UpdaterFunction
    {
        public IndividualLocationsUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            this.AccumulateSpatialData.IsActive = true;
        }
    }   // END class IndividualLocationsUpdaterFunction
}
