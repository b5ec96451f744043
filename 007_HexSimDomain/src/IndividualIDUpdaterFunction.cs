/*
 * Declares the "Individual ID" updater function, which has no parameters and no spatial data.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Individual ID")]
    public class IndividualIDUpdaterFunction: UpdaterFunction
    {
        public IndividualIDUpdaterFunction(Accumulate parent)
            : base(parent)
        {
        }
    }   // END class IndividualIDUpdaterFunction
}
