/*
 * Defines a "Running Mean" function with active spatial data, a smoothing row and a range flag. It
 * is left out of the menu subtype list.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Running Mean")]
    public class RunningMeanUpdaterFunction : UpdaterFunction
    {
        public RunningMeanUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            this.AccumulateSpatialData.IsActive = true;
            AddParameter("smoothing", new UfpdPositiveInt());
            AddParameter("use range", new UfpdBool());
        }
    }
}
