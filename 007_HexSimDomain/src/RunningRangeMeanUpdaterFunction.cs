/*
 * Defines a "Running Range Mean" function with active spatial data and one smoothing row. It is
 * left out of the menu list, and its name is one of the AvailableResource function encodings.
 */
using System;
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Running Range Mean")]
    public class RunningRangeMeanUpdaterFunction : UpdaterFunction
    {
        public RunningRangeMeanUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            this.AccumulateSpatialData.IsActive = true;
            AddParameter("smoothing", new UfpdPositiveInt());
        }
    }   // END class RunningRangeMeanUpdaterFunction
}
