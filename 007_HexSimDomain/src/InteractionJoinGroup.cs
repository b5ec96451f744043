using System.Xml;
using System;

namespace HexSimDomain
{
	/// <summary>
	/// Represents join groups as a result of an interaction.
	/// Note that unlike <see cref="InteractionDeath"/> there
	/// in no definition of one or both interactors being set
	/// to join groups. The semantics for this implement assume
	/// that each interactor is making a decision to join.
	/// </summary>
	public class InteractionJoinGroup : IInteractionChange, ICloneable
	{
		#region public properties

		// IInteractionChange interface implementation
		public string XmlElementName { get { return "joinGroup"; } }

		#endregion

		#region constructors
		/// <summary>
		/// Carries no settings, so a default instance is already complete.
		/// </summary>
		public InteractionJoinGroup()
		{

		}

		// Initialize with an XML node tree. Unless caller
		// is doing something explicit to init after construction,
		// presume an XML input file.
		public InteractionJoinGroup(XmlNode joinGroupNode) : this()
		{
			XMLInitialization(joinGroupNode);
		}
		#endregion

		#region public Methods

		// ICloneable interface implementation
		public object Clone()
		{
			// With no fields, the memberwise copy is a full copy.
			InteractionJoinGroup clone = (InteractionJoinGroup)this.MemberwiseClone();

			return clone;
		}

		// IInteractionChange interface implementation
		public void XMLInitialization(XmlNode node)
		{
			// A node with any other name throws here, so the XML constructor never returns a
			// half-read object.
			MethodResult result = XMLutil.ConfirmNodeName(node, this.XmlElementName);
			if (! result)
				throw new HexSimException(result.Text);
		}

		/// <summary>
		/// Writes only the bare element; reading back needs nothing more than the name.
		/// </summary>
		public void XMLOutput(XmlTextWriter xmlw)
		{
			xmlw.WriteStartElement(this.XmlElementName);
			xmlw.WriteEndElement();
		}

		// interface method
		public MethodResult ValidForSimulation(PopParameters curPop, PopParameters otherPop)
		{
			// Always succeeds, so a join group never blocks an outcome from validating.
			return new MethodResult(true);
		}
		#endregion

	}
}
