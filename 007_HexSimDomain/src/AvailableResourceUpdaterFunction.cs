/*
 * Defines the "Quantify Environment" updater function with three parameter rows and active spatial
 * data. UpdaterFunction's XML methods treat this type specially: they store rows 1 and 2 as a
 * function type name and keep only row 0 as a parameter.
 */
using System;
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Quantify Environment")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class AvailableResourceUpdaterFunction : UpdaterFunction
    {
        public AvailableResourceUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            this.AccumulateSpatialData.IsActive = true;
            AddParameter("Temporal Smoothing", new UfpdPositiveInt());
            AddParameter("Target Hexagons", new UfpdBool("Allocated", "Explored"));
            AddParameter("Method", new UfpdBool("Mean", "Sum"));
        }
    }   // END class AvailableResourceUpdaterFunction
}
