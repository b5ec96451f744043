/*
 * Adds helpers for float matrices that fill one row with a probability distribution across its
 * columns, so each filled row sums to 1.
 */
using System;
using System.Collections.Generic;

namespace HexSimDomain
{
    public class TraitStratifiedFloatData : TraitStratifiedData<float>
    {
        public TraitStratifiedFloatData(TraitStratifiedFloatData tsfd)
            : base(tsfd)
        {
        }
        public TraitStratifiedFloatData(Traits traitContainer, UInt32 numberOfColumns, List<string> selectedTraits)
            : base(traitContainer, numberOfColumns, selectedTraits)
        {
        }
        public TraitStratifiedFloatData() : this(null, 0, null) { }

        public override object Clone()
        {
            TraitStratifiedFloatData clone = new TraitStratifiedFloatData(this);
            return clone;
        }

        /// <summary>
        /// Evaluates a normal density at each column index with the given mode and sigma, then
        /// divides each value by their total, so the density's constant factor cancels. For 3
        /// columns, mode 1 and sigma 1, the raw weights 0.607, 1, 0.607 become about 0.274, 0.452,
        /// 0.274.
        /// </summary>
        public void NormalFillRow(uint matrixId, TraitCombination rowTc, float mode, float sigma)
        {
            List<double> normColFactors = new List<double>();
            double normColSum = 0;
            for (int i = 0; i < NumberOfColumns; ++i)
            {
                double val = Math.Exp(-((i-mode)*(i-mode)/(2f*sigma*sigma)))/(Math.Sqrt(2*Math.PI)*sigma);
                normColFactors.Add(val);
                normColSum += val;
            }

            for (int i = 0; i < NumberOfColumns; ++i)
            {
                SetValue(matrixId, rowTc, (uint)i, (float)(normColFactors[i]/normColSum));
            }
        }
        public void UniformFillRow(uint matrixId, TraitCombination rowTc)
        {
            // Each column gets 1/N, e.g. 0.25 for four columns.
            float val = 1f / (float)NumberOfColumns;
            for (int i = 0; i < NumberOfColumns; ++i)
            {
                SetValue(matrixId, rowTc, (uint)i, val);
            }
        }
    }
}
