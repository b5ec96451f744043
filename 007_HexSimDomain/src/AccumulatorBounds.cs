using System;

namespace HexSimDomain
{
 ///<summary>Named lower and upper bounds</summary> 
 public class AccumulatorBounds : ICloneable
    {
        private string _name;
        public string Name {
            get { return _name; }
            set { _name = value; }
        }
        private float _lower;
        /// <summary>greater than or equal 0, not infinity</summary>
        public float Lower
        {
            get { return _lower; }
            set { _lower = value; }
        }
        private float _upper;
        /// <summary>greater than or equal 0, not infinity</summary>
        public float Upper
        {
            get { return _upper; }
            set { _upper = value; }
        }
        
        public AccumulatorBounds(string name, float lower, float upper) 
        {
			_name = name;
			_lower = lower;
			_upper = upper;
        }
        public AccumulatorBounds()
			: this("", 0, 0) { }

        /// <summary>
        /// To facilitate editing of parameters by the GUI affinity editor clone an instance then change the values. Use the 
        /// SetValue call to replace the orginal when done with editing.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return (AccumulatorBounds)MemberwiseClone(); 
        }	// Clone()

        public static MethodResult ValidBoundsValue(float boundsValue, string msgPrefix)
        {
            MethodResult result = new MethodResult(true);
            // A null or empty prefix yields messages such as "Value is invalid."
            string label = msgPrefix == null || msgPrefix == "" ? "Value " : String.Format("{0} value ", msgPrefix);

            // NaN compares false against zero, so it must be caught here before the negative
            // check.
            if (float.IsInfinity(boundsValue) || float.IsNaN(boundsValue))
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    String.Format("{0}{1}", label, "is invalid."));
            }
            else if (boundsValue < 0)
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    String.Format("{0}{1}", label, "is less than zero."));
            }
            return result;

        } // ValidBoundsValue

        public MethodResult ValidLower()
        {
           return ValidBoundsValue(_lower, "Lower bounds"); 
        }

        public MethodResult ValidUpper()
        {
            return ValidBoundsValue(_upper, "Upper bounds");
        }

        public MethodResult ValidRelativeBounds()
        {
            string failMsg = "Lower bounds is greater than Upper Bounds.";
            // Equal bounds, for example 3 and 3, pass.
            return new MethodResult( _lower <= _upper, "",failMsg);
        }

        public MethodResult ValidBounds()
        {
            MethodResult result = ValidLower();
            result.AND( ValidUpper() );
            result.AND( ValidRelativeBounds() );
            return result;

        } // ValidBounds
    }
}
