/*
 * Declares the "Clear" updater function, which has no parameters and no spatial data.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Clear")]
    public class ClearUpdaterFunction : UpdaterFunction
    {
        public ClearUpdaterFunction(Accumulate parent)
            : base(parent)
        {
        }
    }   // END class ClearUpdaterFunction
}
