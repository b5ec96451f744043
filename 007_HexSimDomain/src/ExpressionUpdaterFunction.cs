/*
 * Validates an expression whose accumulator references are written in double quotes. Each quoted
 * name must be an accumulator of the parent's population. With the names replaced by generated
 * variables, the expression must then build through ExpressionParser. A successful build is
 * remembered in FunctionValidated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Accumulator Expression")]
    public class ExpressionUpdaterFunction : UpdaterFunction
    {
        public ExpressionUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            // Row 0 holds the expression text that the override below checks.
            AddParameter("Target Accumulator = ", new UfpdString());
       }

        /// <summary>
        /// Splits the text in one pass. Text outside quotes is copied as is, and each closed quoted
        /// name becomes a variable a0, a1 and so on, in order. For example, "A" * 2 + "B" gives a0
        /// * 2 + a1 with quotedNames [A, B].
        /// </summary>
        public override MethodResult ValidParameterSpecificConstraint(int rowIndex)
        {
            MethodResult mr = new MethodResult(true);
            string parameterValue = GetParameterAsString(rowIndex);
            string parameterString = "";
            List<string> quotedNames = new List<string>();
            List<string> accumNames = new List<string>();

            bool inQuote = false; // need a switch to get into expression substitution mode
            string acname = "";
            for (int c = 0; c < parameterValue.Length; c++)
            {
                if (parameterValue[c] == '"')
                {
                    if (inQuote)
                    {
                        quotedNames.Add(acname);
                        acname = "";
                        // A repeated name gets a new variable each time, so "A" + "A" yields a0 +
                        // a1.
                        parameterString += "a" + (quotedNames.Count - 1);
                        accumNames.Add("a" + (quotedNames.Count - 1));
                    }
                    inQuote = !inQuote;
                }
                else if (inQuote)
                {
                    // Characters after an unmatched final quote collect here and never reach
                    // either list or parameterString.
                    acname += parameterValue[c];
                }
                else
                {
                    parameterString += parameterValue[c];
                }
            }

            for (int i = 0; i < quotedNames.Count; i++)
            {
                // Each unknown name is combined into the result with its own message naming it.
                if (!ParentObj.Population.AccumulatorData.Contains(quotedNames[i]))
                {
                    mr.AND(new MethodResult(false, String.Format("Invalid accumulator {0}", quotedNames[i])));
                }
            }

            // After one successful build, later calls skip ExpressionParser.BuildClass until
            // FunctionValidated is cleared. The accumulator name check above still runs on every
            // call.
            if (!FunctionValidated)
            {
                string[] varNames = accumNames.ToArray();
                if (!ExpressionParser.BuildClass(parameterString, varNames))
                {
                    mr.AND(new MethodResult(false, "Invalid expression"));
                }
                else
                {
                    FunctionValidated = true;
                }
            }
            return mr;
        }
    }   // END class ExpressionUpdaterFunction
}
