/*
 * Defines the "Time Step" updater function, whose one positive-integer row holds a modulus.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Time Step")]
    public class TimeStepUpdaterFunction: UpdaterFunction
    {
        public TimeStepUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AddParameter("Modulus", new UfpdPositiveInt());
        }
    }   // END class TimeStepUpdaterFunction
}
