/*
 * Updater function shown as "Accumulator Fraction", flagged as having a source accumulator name
 * and given one float parameter named Fraction.
 */
using System.ComponentModel;

namespace HexSimDomain
{
   [Description("Accumulator Fraction")]
   public class AccumulatorFractionUpdaterFunction : UpdaterFunction
   {
      public AccumulatorFractionUpdaterFunction(Accumulate parent)
         : base(parent)
      {
         _hasSourceAccumulatorName = true;
         AddParameter("Fraction", new UfpdFloat());
      }
   }
}
