/*
 * Declares an updater function limited to aquatic populations, whose constructor passes the parent
 * to the base class, registers one integer parameter, and sets the source-population flag.
 */
using System.ComponentModel;

namespace HexSimDomain
{
	[Description("Aquatic Reach Trait Occupancy")]
  [PopulationTypeRequirement(PopParameters.PopulationType.aquatic)]
	public class SaveReachTraitTotalUpdaterFunction : UpdaterFunction {

		public SaveReachTraitTotalUpdaterFunction(Accumulate parent) : base(parent)
		{
			AddParameter("Trait Index", new UfpdInt());
			_hasSourcePopulation = true;
		}
	}
}
