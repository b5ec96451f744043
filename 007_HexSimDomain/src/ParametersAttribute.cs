/*
 * Pairs a flat string list in order, so the arguments ("a","1","b","2") become the pairs a=1 and
 * b=2, exposed through Parameters. An odd-length list throws before any pair is stored.
 */
using System;
using System.Collections.Generic;

namespace HexSimDomain
{
    public class ParametersAttribute : Attribute
    {
        private List<KeyValuePair<string,string>> parameters_;

        public List<KeyValuePair<string,string>> Parameters 
        {
            get { return parameters_; }
        }

        public ParametersAttribute(params string[] args)
        {
            if (args.Length % 2 != 0) throw new Exception("Odd number of arguments in parameter list");

            parameters_ = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < args.Length; i += 2)
            {
                parameters_.Add(new KeyValuePair<string, string>(args[i], args[i + 1]));
            }
        }
    }
}
