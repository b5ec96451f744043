/*
 * Defines the "Resource (Explored)" updater function for terrestrial populations. It has four
 * parameter rows, which match the allocated variant except that it has no "Ignore Resource Rank"
 * row.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Resource (Explored)")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class ExploredResourceUpdaterFunction : UpdaterFunction
    {
        public ExploredResourceUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AddParameter("Temporal Smoothing", new UfpdPositiveInt());
            AddParameter("Consume Resource", new UfpdBool());
            AddParameter("Do Not Use Percentage", new UfpdBool());
            AddParameter("Partitioning", new UfpdBool("Competitive", "Noncompetitive"));
        }
    }   // END class UpdaterFunction ExploredResourceUpdaterFunction
}
