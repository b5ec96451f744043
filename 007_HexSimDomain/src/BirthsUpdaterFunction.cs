/*
 * Defines the "Births" updater function, whose only parameter row is a boolean for computing a
 * running total.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Births")]
    public class BirthsUpdaterFunction : UpdaterFunction
    {
        public BirthsUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AddParameter("Compute Running Total", new UfpdBool());
        }
    }   // END class BirthsUpdaterFunction
}
