/*
 * Defines the "Resource (Allocated)" updater function, marked with a terrestrial population
 * requirement. Its constructor adds five parameter rows. Their order, 0 to 4, is the index every
 * GetParameterAs call, and the order in which XML parameter elements load.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Resource (Allocated)")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class AcquiredResourceUpdaterFunction : UpdaterFunction
    {
        public AcquiredResourceUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AddParameter("Temporal Smoothing", new UfpdPositiveInt());
            AddParameter("Ignore Resource Rank", new UfpdBool());
            AddParameter("Consume Resource", new UfpdBool());
            AddParameter("Do Not Use Percentage", new UfpdBool());
            AddParameter("Partitioning", new UfpdBool("Competitive", "Noncompetitive"));
        }
    }   // END class UpdaterFunction AcquiredResourceUpdaterFunction
}
