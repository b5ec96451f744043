using System;

namespace HexSimDomain
{
    /// <summary>
    /// Used to decorate a model class as a model with certain types of statistical parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple=true)]
    public class ParameterTypeAttribute : Attribute 
    {
        /// <summary>
        /// Values are fixed at construction and exposed read-only, so one attribute instance
        /// describes one parameter; several may decorate the same target because AllowMultiple is
        /// true.
        /// </summary>
        private string name_;
        private Type type_;
        private double lowerBound_;
        private double upperBound_;
        private double defaultValue_;

        public string Name 
        { 
            get
            {
                return name_;
            }
        }
        public Type Type 
        { 
            get
            {
                return type_;
            }
        }
        public double LowerBound 
        { 
            get
            {
                return lowerBound_;
            }
        }
        public double UpperBound 
        { 
            get
            {
                return upperBound_;
            }
        }
        public double DefaultValue 
        { 
            get
            {
                return defaultValue_;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Parameter Name</param>
        /// <param name="type">Parameter type</param>
        /// <param name="lowerBound">Parameter lower bound</param>
        /// <param name="upperBound">Parameter upper bound</param>
        /// <param name="defaultValue">Parameter default value</param>
        public ParameterTypeAttribute(string name, Type type, 
                                      double lowerBound, double upperBound, double defaultValue)
        {
          // Bounds and default are stored as given; nothing here checks that lowerBound does not
          // exceed upperBound or that the default lies between them.
          name_ = name;
          type_ = type;
          upperBound_ = upperBound;
          lowerBound_ = lowerBound;
          defaultValue_ = defaultValue;
         }
    }
}
