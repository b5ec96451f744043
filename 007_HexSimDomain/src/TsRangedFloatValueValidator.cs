using System;

namespace HexSimDomain
{
    /// <summary>
    /// Accepts a trait-stratified value only when it is a finite number within [min, max].
    /// </summary>
    public class TsRangedFloatValueValidator : ITraitStratifiedValueValidator<float>, ICloneable
    {
        private float _min;
        private float _max;

        public TsRangedFloatValueValidator(float min, float max)
        {
            _min = min;
            _max = max;
        }

        /// <summary>
        /// The class holds only value fields, so a memberwise copy is a full copy.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public MethodResult ValidValue(float testValue)
        {
            MethodResult result = new MethodResult(true);
            if (Single.IsNaN(testValue))
            {
                result.SetStatus(MethodResult.FailLevel.Error, "NaN is not a permitted value.");
            }
            else if (Single.IsInfinity(testValue))
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Infinity is not a permitted value.");
            }
            else if (testValue < _min || testValue > _max)
            {
                result.SetStatus(MethodResult.FailLevel.Error, String.Format("Value must be within the range [{0}, {1}].", _min, _max));
            }
            return result;
        }
    }
}
