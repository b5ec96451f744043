using System;
using System.Collections.Generic;

namespace HexSimDomain
{
    /// <summary>
    /// This class holds display related data for a function updater parameter.
    /// </summary>
    public class UpdaterFunctionParameterData
    {
        public const string DEFAULT_TRUE_TEXT = "1";
        public const string DEFAULT_FALSE_TEXT = "0";

        private Type _type;
        private string _defaultValue;
        private double _lowerBound;
        private double _upperBound;
        private string _trueText;
        private string _falseText;
        /// <summary>
        /// When set, this supplies the allowed key-value choices for the parameter; it is called
        /// again on every read of ValidStringPairs.
        /// </summary>
        public UpdaterFunctionParameterData.GetValidStringPairs _validStringPairs;
    
        public delegate List<KeyValuePair<string, string>> GetValidStringPairs();

        /// <summary>
        /// The fixed value Type, mostly used by compatibility methods in the user interface.
        /// </summary>
        public Type Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Default value as string to be used when there is no serialized value.
        /// </summary>
        public string DefaultValue
        {
            get { return _defaultValue;  }
        }

        /// <summary>
        /// Lower bound, mostly used by compatibility methods in the user interface.
        /// </summary>
        public double LowerBound
        {
            get { return _lowerBound; }
        }

        /// <summary>
        /// Upper bound, mostly used by compatibility methods in the user interface.
        /// </summary>
        public double UpperBound
        {
            get { return _upperBound; }
        }

        /// <summary>
        /// Sting value associated with true for a boolean value.
        /// </summary>
        public string TrueText
        {
            get { return _trueText; }
        }

        /// <summary>
        /// Sting value associated with false for a boolean value.
        /// </summary>
        public string FalseText
        {
            get { return _falseText; }
        }

        /// <summary>
        /// True if this object has a list of key-value-pairs.
        /// </summary>
        public bool HasValidStringPairs
        {
            get { return _validStringPairs != null; }
        }

        /// <summary>
        /// The list of valid key-value-pairs.
        /// </summary>
        public List<KeyValuePair<string, string>> ValidStringPairs
        {
            get
            {
                // A new list is built on each call so callers never hold the delegate's own list
                // and always get a non-null result.
                List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();

                if (_validStringPairs != null) 
                {
                    result.AddRange(_validStringPairs());
                }
                return result;
            }
        }

        /// <summary>
        /// This constructor creates a string-based parameter object with default value equal to "0".
        /// </summary>
        protected UpdaterFunctionParameterData(): this(typeof(string), 0, 0, "0") { }

        /// <summary>
        /// This constructor exposes all object members.
        /// </summary>
        protected UpdaterFunctionParameterData(Type type, double lowerBound, double upperBound, string defaultValue, 
            string trueText, string falseText)
        {
            _type = type;
            // Bounds are stored as doubles for all types, so int and float limits are widened to
            // double.
            _upperBound = upperBound;
            _lowerBound = lowerBound;
            _defaultValue = defaultValue;
            _trueText = trueText;
            _falseText = falseText;
            _validStringPairs = null;
        }

        /// <summary>
        /// This constructor sets the default value to a string version of double.
        /// </summary>
        protected UpdaterFunctionParameterData(Type type, double lowerBound, double upperBound, double defaultValue) :
            this(type, lowerBound, upperBound, XMLutil.MakeString(defaultValue), DEFAULT_TRUE_TEXT, DEFAULT_FALSE_TEXT) { }

        /// <summary>
        /// This constructor sets the default value to a string.
        /// </summary>
        protected UpdaterFunctionParameterData(Type type, double lowerBound, double upperBound, string defaultValue) :
            this(type, lowerBound, upperBound, defaultValue, DEFAULT_TRUE_TEXT, DEFAULT_FALSE_TEXT) { }

        /// <summary>
        /// This method sets the method object to use to find the valid key-value-pairs.
        /// </summary>
        public void SetValidStringPairs(GetValidStringPairs validStringPairs)
        {
            _validStringPairs = validStringPairs;
        }
    }

    /// <summary>
    /// This class is for those parameters whose values are strings.
    /// </summary>
    public class UfpdString : UpdaterFunctionParameterData
    {
        /// <summary>
        /// Zero bounds mean no numeric range applies to a string value.
        /// </summary>
        public UfpdString() : base(typeof(string), 0, 0, "") { }
    }

    /// <summary>
    /// This class is for those parameters with true and false values.
    /// </summary>
    public class UfpdBool : UpdaterFunctionParameterData
    {
        /// <summary>
        /// Bounds 0 and 1 with default "0" make the value false unless set; the true and false
        /// texts default to "1" and "0".
        /// </summary>
        public UfpdBool() : base(typeof(bool), 0, 1, "0") { }

        public UfpdBool(string trueText, string falseText) : 
            base(typeof(bool), 0, 1, "0", trueText, falseText) { }
    }

    /// <summary>
    /// This class is for those numeric parameters that are probabilities.
    /// </summary>
    public class UfpdProbability : UpdaterFunctionParameterData
    {
        /// <summary>
        /// A probability lies in [0, 1] and defaults to zero.
        /// </summary>
        public UfpdProbability() : base(typeof(double), 0, 1, 0) { }
    }

    /// <summary>
    /// This class is for those numeric parameters that are integers.
    /// </summary>
    public class UfpdInt : UpdaterFunctionParameterData
    {
        /// <summary>
        /// The full int range applies, so any integer is in bounds.
        /// </summary>
        public UfpdInt() : base(typeof(int), int.MinValue, int.MaxValue, 0) { }
    }

    /// <summary>
    /// This class is for those numeric parameters that are floats.
    /// </summary>
    public class UfpdFloat : UpdaterFunctionParameterData
    {
        /// <summary>
        /// float.MinValue is the most negative float, so any finite float is in bounds.
        /// </summary>
        public UfpdFloat() : base(typeof(float), float.MinValue, float.MaxValue, 0) { }
    }

    /// <summary>
    /// This class is for those numeric parameters that are percentages.
    /// </summary>
    public class UfpdPercentage : UpdaterFunctionParameterData
    {
        /// <summary>
        /// Stored as a whole number from 0 to 100, not as a fraction.
        /// </summary>
        public UfpdPercentage() : base(typeof(int), 0, 100, 0) { }
    }

    /// <summary>
    /// This class is for those numeric parameters that are strictly positive integers.
    /// </summary>
    public class UfpdPositiveInt : UpdaterFunctionParameterData
    {
        /// <summary>
        /// The default is 1 because zero is outside the allowed range.
        /// </summary>
        public UfpdPositiveInt() : base(typeof(int), 1, int.MaxValue, 1) { }
    }
}
