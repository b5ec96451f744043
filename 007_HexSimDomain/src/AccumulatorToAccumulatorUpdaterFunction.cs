/*
 * Sets up an updater function that moves an amount between two accumulators: it declares that it
 * uses a source accumulator, adds a float "Transfer Amount" parameter, and rejects a setup whose
 * target equals its source.
 */
using System.ComponentModel;

namespace HexSimDomain
{
   [Description("Accumulator Transfer")]
   public class AccumulatorToAccumulatorUpdaterFunction : UpdaterFunction
   {
      public AccumulatorToAccumulatorUpdaterFunction(Accumulate parent)
         : base(parent)
      {
         _hasSourceAccumulatorName = true;
         AddParameter("Transfer Amount", new UfpdFloat());
      }

      public override MethodResult ValidParameterSpecificConstraint(int rowIndex)
      {
         MethodResult result = new MethodResult(true);
         // A transfer from an accumulator into itself is reported as an error; the result
         // otherwise stays valid.
         if (TargetAccumulatorName == SourceAccumulatorName)
         {
            result.SetStatus(MethodResult.FailLevel.Error, "Target accumulator must be different than source accumulator.");
         }
         return result;
      }
   }
}
