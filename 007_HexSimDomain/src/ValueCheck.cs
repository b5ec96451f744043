namespace HexSimDomain
{
    /// <summary>Value</summary> 
    public class ValueCheck
    {
		/// <summary>
		/// NaN fails, because any comparison with NaN is false.
		/// </summary>
		public static MethodResult IsNonNegative(float val)
        {
            return new MethodResult((val >= 0), "", "Value is less than zero."); 
        }
        
        public static MethodResult IsNonNegative(double val)
        {
            return new MethodResult(val >= 0, "", "Value is less than zero." ); 
        }
        
        /// <summary>
        /// Inclusive range: 0 and 100 pass, while -1 and 101 fail with their own messages.
        /// </summary>
        public static MethodResult ValidAsPercentage(int val)
        {
			string failMsg = "";
            if (val < 0)
            {
                failMsg = "Value is less than zero.";
            }
            else if (val > 100)
            {
                failMsg = "Value is greater than 100.";
            }
			return new MethodResult(failMsg == "", "", failMsg);
        }
   
    }
}
