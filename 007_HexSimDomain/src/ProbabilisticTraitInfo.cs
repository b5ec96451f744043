/*
 * A trait whose named values each carry an initial percentage and a birth percentage. It is read
 * from and written to a probabilisticTrait element, with one value element per value and an
 * optional description. Validation requires at least the count check from the base class, and,
 * when values exist, both the initial and the birth percentages must each total exactly 100.
 */
using System;
using System.Xml;
using System.ComponentModel;


namespace HexSimDomain
{
   [Description("Probabilistic")]
    public class ProbabilisticTraitInfo : TraitInfo
     {
         public ProbabilisticTraitInfo(string name) 
                : base(name)
        {
        }
        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="srcInfo"></param>
         public ProbabilisticTraitInfo(ProbabilisticTraitInfo srcInfo)
             : base(srcInfo)
         {
             // The description is copied here in addition to what the base copy constructor
             // carries over.
             _description = srcInfo.Description;
         }

             public ProbabilisticTraitInfo(XmlNode node) :base(node)
             {
            }
        #region ICloneable Members

        public override object Clone()
        {
            // Built with the copy constructor rather than a memberwise copy.
            ProbabilisticTraitInfo clone = new ProbabilisticTraitInfo(this);
            return clone;
        }

        #endregion

        public override void XMLInitialization(XmlNode node)
        {
           // A node with any other element name throws a HexSimException instead of loading.
           MethodResult res = XMLutil.ConfirmNodeName(node, "probabilisticTrait");
           if (!res) 
           {
               throw new HexSimException(res.Text); 
           }
           _name = XMLutil.GetAttributeAsString(node, "name");

           // Existing values are removed first, so loading replaces them rather than merging.
           Clear();

			XmlNodeList valNodeList = node.SelectNodes("value");
			ProbabilisticTraitValue p;
            foreach (XmlNode vnode in valNodeList)
            {
				p = new ProbabilisticTraitValue( vnode );
				Add(p.Name, p);
            } // foreach value node

			// The description element is optional; when it is absent the field is left as it was.
			if (node["description"] != null) 
            {
				_description = node["description"].InnerText;
			}

            
        } // XMLInitialization

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("probabilisticTrait"); // type="Probabilistic"
            xmlw.WriteAttributeString("name", Name); 

            foreach (ITraitValue tv in Values)
            {
                tv.XMLOutput(xmlw);
            }
 
            
            // The description is always written, so reading the output back sets it.
            xmlw.WriteElementString("description", _description);
            
            xmlw.WriteEndElement();
        } // XMLOutput

		/// <summary>
		/// Invalid values are left out of the sum. Values 30, 30 and 40 pass; if one value is
		/// invalid, both messages are reported, joined by a newline. An empty trait sums to 0 and
		/// fails.
		/// </summary>
		public MethodResult ValidInitialValues() 
        {
			MethodResult result = new MethodResult(true);
			int valSum = 0;
			bool goodValue = true;
			foreach (ProbabilisticTraitValue val in Values) 
            {
				if ((bool) val.ValidInitialValue() ) 
                {
					valSum += val.InitialValue;
				} 
                else 
                {
					goodValue = false;
				} // if
			} // foreach
			if ( ! goodValue ) 
            {
				result.Status = false;
				result.Text = "Some of the Initialization values are invalid.";
			} // if

			if ( valSum != 100 ) 
            {
				result.Status = false;
				if ( ! goodValue ) 
                {
					result.Text += "\n";
                } 
				result.Text += "Initialization values must sum to 100." ;
			} // if
			return result;
		} // ValidInitialValues


		/// <summary>
		/// Same rules as ValidInitialValues, applied to the birth percentages.
		/// </summary>
		public MethodResult ValidBirthValues()
        {
       	    MethodResult result = new MethodResult(true);
			int valSum = 0;
			bool goodValue = true;
			foreach (ProbabilisticTraitValue val in Values) 
            {
				if ((bool) val.ValidBirthValue()) 
                {
					valSum += val.BirthValue;
				} 
                else 
                {
					goodValue = false;
				} // if
			} // foreach
			if ( ! goodValue ) 
            {
				result.Status = false;
				result.Text = "Some of the Birth values are invalid.";
			} // if

			if ( valSum != 100 ) 
            {
				result.Status = false;
				if ( ! goodValue ) 
                {
					result.Text += "\n";
				} 
				result.Text += "Birth values must sum to 100.";
			} // if
			return result;
		} // ValidBirthValues

		public MethodResult ValidTraitValues() 
        {
			MethodResult result = ValidTraitValueCount();
			// The sum checks run only when values exist, since an empty trait would always fail
			// the total of 100.
			if ( Count > 0 ) 
            {
				result.AND(ValidInitialValues()); 
				result.AND(ValidBirthValues()); 
			} // if
			return result;
		} // ValidTraitValues

        /// <summary>
		/// Information Specific Validation. Use the static base class Validation function to test Name, Fitness values, Transitions
		/// </summary>
		/// <param name="pop"></param>
		/// <returns></returns>
        public override MethodResult ValidInfoSpecificParameters(PopParameters pop)
        {
            return ValidTraitValues();
        }


    } // ProbabilisticTraitInfo

}
