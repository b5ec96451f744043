/*
 * Defines the "Stochastic Increment" updater function, with float rows for a minimum (row 0) and a
 * maximum (row 1). It adds a cross-row check that the minimum does not exceed the maximum.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Stochastic Increment")]
    public class StochasticIncrementUpdaterFunction : UpdaterFunction
    {
        public StochasticIncrementUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AddParameter("Minimum Value", new UfpdFloat());
            AddParameter("Maximum Value", new UfpdFloat());
        }

        /// <summary>
        /// Both rows are read whatever rowIndex is, and rowIndex only picks the wording. With min 5
        /// and max 2, validating row 0 reports the minimum as too large, and row 1 the maximum as
        /// too small. Equal values pass.
        /// </summary>
        public override MethodResult ValidParameterSpecificConstraint(int rowIndex) 
        {
            MethodResult mr = new MethodResult(true);
            float min = GetParameterAsFloat(0);
            float max = GetParameterAsFloat(1);
            if (min > max)
            {
                string txt = rowIndex == 0 ? "Minimum value is greater than Maximum value." : "Maximum value is less than Minimum value.";
                mr.SetStatus(MethodResult.FailLevel.Error, txt);
            }
            return mr;
        }
    }   // END class StochasticIncrementUpdaterFunction
}
