/*
 * Defines a "Running Range Sum" function with active spatial data and one smoothing row. It is
 * left out of the menu list, and its name is one of the AvailableResource function encodings.
 */
using System;
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Running Range Sum")]
    public class RunningRangeSumUpdaterFunction : UpdaterFunction
    {
        public RunningRangeSumUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            this.AccumulateSpatialData.IsActive = true;
            AddParameter("smoothing", new UfpdPositiveInt());
        }
    }   // END class RunningRangeSumUpdaterFunction
}
