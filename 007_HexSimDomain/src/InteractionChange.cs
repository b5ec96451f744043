using System;
using HexSimDomain;
using System.Xml;
using System.ComponentModel;
using System.Collections.Generic;

namespace HexSimDomain
{
	/// <summary>
	/// Defines a interaction change to a single accumulator according to an
	/// Updater method.
	/// </summary>
	public class InteractionChange 
		: IInteractionChange, ICloneable
	{
		#region instance variables

		private string _accumulatorName;
		private InteractionUpdaterMode _updater;
		private string _value;

		#endregion

		#region public properties
		// IInteractionChange interface implementation
		public string XmlElementName { get { return "change"; } }

		[GlobalData(GlobalDataType.Accumulator)]
		[Description("Accumulator")]
		public string AccumulatorName 
		{
			get { return _accumulatorName; }
			set { _accumulatorName = value; }
		}

		public InteractionUpdaterMode Updater 
		{
			get { return _updater; }
			set { _updater = value; }
		}

		/// <summary>
		/// Value should be a float (or null) that can be applied to the Updater. That is,
		/// such as the starting accumulator value when Updater is set to increment.
		/// </summary>
		public string Value 
		{
			get { return _value; }
			set { _value = value; }
		}
		#endregion

		#region constructors
		/// <summary>
		/// Defaults to clear with an empty value, which is the one updater whose valid value is the
		/// empty string.
		/// </summary>
		public InteractionChange()
		{
			_accumulatorName = "";
			_updater = InteractionUpdaterMode.clear;
			_value = "";
		}

		/// <summary>
		/// Initialize with an XML node tree. Unless caller
		/// is doing something explicit to init after construction,
		/// presume an XML input file.
		/// </summary>
		/// <param name="changeNode">XML "change" node.</param>
		public InteractionChange(XmlNode changeNode)
			: this()
		{
			XMLInitialization(changeNode);
		}
		#endregion

		#region public Methods
		// ICloneable interface implementation
		public object Clone()
		{
			// The three fields are strings and an enum, so the memberwise copy shares no
			// changeable state with the original.
			InteractionChange clone = (InteractionChange)this.MemberwiseClone();

			return clone;
		}

		/// <summary>
		/// IInteractionChange interface implementation.
		/// </summary>
		public void XMLInitialization(XmlNode node)
		{
			MethodResult result = XMLutil.ConfirmNodeName(node, this.XmlElementName);
			if (! result)
				throw new HexSimException(result.Text);

			_accumulatorName = XMLutil.GetAttributeAsString(node, "accumulator");
			_updater = (InteractionUpdaterMode)XMLutil.GetAttributeAsEnum(node,
				"updater", typeof(InteractionUpdaterMode));
			// Reset first so a missing "value" attribute leaves an empty string rather than a
			// value from an earlier read.
			_value = "";
			if (node.Attributes["value"] != null)
			{
				_value = XMLutil.GetAttributeAsString(node, "value");
			}
		}

		// IInteractionChange interface implementation

		/// <summary>
		/// Basic structure is:
		///   <code>
		///	  &lt;change accumulator="female" updater="assign" value="2.5"/&gt;
		///   </code>
		/// Value attribute is omitted for Updaters that don't take it as an
		/// argument.
		/// </summary>
		public void XMLOutput(XmlTextWriter xmlw)
		{
			xmlw.WriteStartElement(this.XmlElementName);
			xmlw.WriteAttributeString("accumulator", _accumulatorName);
			xmlw.WriteAttributeString("updater", _updater.ToString());

			// Value is left out for clear and assign_id because validation requires it to be empty
			// for those, so reading back gives the same empty string.
			if (_updater != InteractionUpdaterMode.clear
				&& _updater != InteractionUpdaterMode.assign_id)
				xmlw.WriteAttributeString("value", _value);
	
			xmlw.WriteEndElement();
		}

		public MethodResult ValidAccumulatorName(PopParameters pop)
		{
			return ValidAccumulatorName(pop, this.AccumulatorName);
		}

		public MethodResult ValidValue(PopParameters pop, PopParameters otherPop)
		{
			MethodResult result = new MethodResult(true);

			//
			// First a quick switch to deal with Values that must be the empty string
			//
			if (this.Updater == InteractionUpdaterMode.clear)
			{
				// Compares with "" only; a null Value here fails validation.
				result.Status = (this.Value == "");
				if (! result)
					result.Text = "Value is ignored when Updater is set to clear.";
			}
			// Pretty much all of the Updaters require a float (or at least a string that
			// can be TryParsed into one.
			else if (this.Updater == InteractionUpdaterMode.increment)
			{
				result = this.ValidFloatValue(this.Value);
			}
			else if (this.Updater == InteractionUpdaterMode.assign)
			{
				result = this.ValidFloatValue(this.Value);
			}
			else if (this.Updater == InteractionUpdaterMode.assign_accumulator_value)
			{
				// Here Value names an accumulator, checked against the other population rather
				// than this one.
				result = this.ValidAccumulatorName(otherPop, this.Value);
			}
			else if (this.Updater == InteractionUpdaterMode.increment_from_accumulator)
			{
				result = this.ValidAccumulatorName(otherPop, this.Value);
			}
			else if (Updater == InteractionUpdaterMode.assign_id)
			{
				// For assign_id the value must be empty; the population check below is added to
				// this result with AND.
				result.Status = (this.Value == "");
				if (! result)
					result.Text = "Value is ignored when Updater is set to AssignId.";

				// Note that the calling simulation object must evaluate the changeset
				// AND the male and female traits lists and conclude that NEITHER sex
				// such that both assign ID and the mate has an ID is a conflict (I don't
				// have the sims right here). This little bit is easier:
				if (otherPop != pop)
				{
					// Only runs when the two populations differ; assigning an ID within the same
					// population passes this check.
					if (pop == null || otherPop == null)
						result.AND(new MethodResult(false, "Assign ID must be validated against both populations.\nNo population is specified."));
					else if (! string.IsNullOrEmpty(pop.MatePopulationName))
					{
						// If the mate population is defined, insure that other is the mate pop.
						if (otherPop.Name != pop.MatePopulationName)
							result.AND(new MethodResult(false,
							             "Can only assign ID to mate population.\nSecondary population must be same as mate population."));
					}
					else
					{
						// If no mate pop defined, then this is useless as this switch doesn't
						// evaluated whether or not this pop has IDs defined.
						result.AND(new MethodResult(false, "Assign ID only valid for same population or mate population."));
					}
				}

			}
			return result;
		}

		// IInteractionChange interface implementation
		public MethodResult ValidForSimulation(PopParameters pop, PopParameters otherPop)
		{
			MethodResult result = this.ValidAccumulatorName(pop);
			// Both checks are combined with AND, so a bad name and a bad value both show up in one
			// result.
			result.AND(this.ValidValue(pop, otherPop));

			if (! result)
				result.Text = string.Format("Invalid Interaction Change Data:\n{0}", result.Text);

			return result;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Counts must match and every item of a must be in b; order is ignored, but duplicates can
		/// make unequal lists match, for example {x, x, y} against {x, y, y}.
		/// </summary>
		private bool EquivalentStringCollections(IList<string> a,
			IList<string> b)
		{
			bool result = (a.Count == b.Count);
			if (result)
			{
				foreach (string name in a)
				{
					if (! b.Contains(name))
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}

		private MethodResult ValidAccumulatorName(PopParameters pop,
			string accumulatorName)
		{
			// A null population fails here before the name is looked at, so the lookups below
			// never see a null pop.
			MethodResult result = new MethodResult(pop != null);
			if (! result)
				result.Text = "Accumulator must be validated against a population.\n"
					+ "No population is specified.";
			else {
				if (accumulatorName == "")
				{
					result.Status = false;
					result.Text = "Accumulator cannot be left unspecified.";
				}
				else
				{
					if (! pop.AccumulatorData.Contains(accumulatorName))
					{
						result.Status = false;
						result.Text
							= string.Format("Accumulator \"{0}\" not found in population \"{1}\".",
							accumulatorName, pop.Name);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// TryParse succeeds on "NaN" and "Infinity", so those need the separate check below.
		/// </summary>
		private MethodResult ValidFloatValue(string fString)
		{
			// Will catch NaN and Infinity
			float value;
			MethodResult result = new MethodResult(float.TryParse(fString, out value));

			if (! result)
				result.Text = string.Format("Value must be a number in the range [{0:E2}, {1:E2}].", float.MinValue, float.MaxValue);
			else {
				// Rejects values that parsed but are not finite, so only finite floats pass.
				result.Status = (! float.IsNaN(value)) && (! float.IsInfinity(value));
				if (! result)
					result.Text = "Value of NaN or Infinity is invalid.";
			}


			
			return result;

		}

		#endregion
	}
}
