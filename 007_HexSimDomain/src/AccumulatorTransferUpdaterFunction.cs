/*
 * Defines the "Accumulator Transfer" updater function. Its constructor marks it as using a source
 * accumulator and adds five parameter rows, whose order fixes their row indices.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Accumulator Transfer")]
    public class AccumulatorTransferUpdaterFunction : UpdaterFunction
    {
        public AccumulatorTransferUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            // This overrides the false value the base constructor set, so validation and XML
            // output include the source accumulator. XMLInitialization sets it back to false when
            // the loaded element has no sourceAccumulator.
            _hasSourceAccumulatorName = true;
            AddParameter("Fraction vs Quantity", new UfpdBool("Fraction", "Quantity"));
            AddParameter("Fraction", new UfpdFloat());
            AddParameter("Quantity", new UfpdFloat());
            AddParameter("Update Target", new UfpdBool("Assign", "Add"));
            AddParameter("Respect Bounds", new UfpdBool());
        }

    }   // END class AccumulatorTransferUpdaterFunction
}
