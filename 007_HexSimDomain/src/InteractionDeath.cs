using System.Xml;
using System;

namespace HexSimDomain
{
	/// <summary>
	/// Represents the death of one partner
	/// as a result of the interaction outcome.
	/// </summary>
	public class InteractionDeath : IInteractionChange, ICloneable
	{
		#region public properties

		// IInteractionChange interface implementation
		public string XmlElementName { get { return "death"; } }

		#endregion

		#region constructors
		public InteractionDeath()
		{

		}

		// Initialize with an XML node tree. Unless caller
		// is doing something explicit to init after construction,
		// presume an XML input file.
		public InteractionDeath(XmlNode deathNode) : this()
		{
			XMLInitialization(deathNode);
		}
		#endregion

		#region public Methods

		// ICloneable interface implementation
		public object Clone()
		{
			// The class has no fields, so the memberwise copy is already a complete copy.
			InteractionDeath clone = (InteractionDeath)this.MemberwiseClone();

			return clone;
		}

		// IInteractionChange interface implementation
		public void XMLInitialization(XmlNode node)
		{
			// Throws rather than returning the result, so a constructor given the wrong node never
			// yields an object.
			MethodResult result = XMLutil.ConfirmNodeName(node, this.XmlElementName);
			if (! result)
				throw new HexSimException(result.Text);
		}

		/// <summary>
		/// Writes an empty element with no attributes or children; the element name is the whole
		/// record.
		/// </summary>
		public void XMLOutput(XmlTextWriter xmlw)
		{
			xmlw.WriteStartElement(this.XmlElementName);
			xmlw.WriteEndElement();
		}

		// interface method
		/// <summary>
		/// No validation done - a simple element tag with
		/// no content.
		/// </summary>
		/// <param name="curPop">Pop this changeSet is test against.</param>
		/// <param name="otherPop">other pop for changes.</param>
		/// <returns>True</returns>
		public MethodResult ValidForSimulation(PopParameters curPop, PopParameters otherPop)
		{
			// There is nothing to check, so this always succeeds for any pair of populations,
			// including null ones.
			return new MethodResult(true);
		}
		#endregion
	}
}
