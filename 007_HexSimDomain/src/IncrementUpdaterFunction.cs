/*
 * Defines the "Increment" updater function, whose single float row holds the amount to add.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Increment")]
    public class IncrementUpdaterFunction : UpdaterFunction
    {
        public IncrementUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AddParameter("Increment By", new UfpdFloat());
        }
    }   // END class IncrementUpdaterFunction
}
