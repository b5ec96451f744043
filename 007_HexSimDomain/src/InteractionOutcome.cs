using System.Xml;
using System.Collections.Generic;
using System;
using System.ComponentModel;

namespace HexSimDomain
{
	/// <summary>
	/// One possible result of an interaction: its likelihood (0 to 100 in memory), the trait
	/// combination index each interactor must match, and the list of changes applied to each.
	/// </summary>
	public class InteractionOutcome : ICloneable
	{
		public enum SelectorMode
		{
			[Description("Primary Population Changes")]
			Primary,
			[Description("Secondary Population Changes")]
			Secondary
		};

		#region instance variables
		private double _outcomeLikelihood;
		private int _p1ComboIndex;
		private int _p2ComboIndex;
		private List<IInteractionChange> _p1Changes;
		private List<IInteractionChange> _p2Changes;
		#endregion

		#region public properties

		// This is not an IInteractionChange, this class
		// is its own quasi-interface.
		public string XmlElementName { get { return "outcome"; } }

		public double OutcomeLikelihood 
		{
			get { return _outcomeLikelihood; }
			set { _outcomeLikelihood = value; }
		}
		public int P1ComboIndex 
		{
			get { return _p1ComboIndex; }
			set { _p1ComboIndex = value; }
		}
		public int P2ComboIndex 
		{
			get { return _p2ComboIndex; }
			set { _p2ComboIndex = value; }
		}
		public List<IInteractionChange> P1ChangesList
		{
			get { return _p1Changes; }
            set { _p1Changes = value; }
		}
		public List<IInteractionChange> P2ChangesList
		{
			get { return _p2Changes; }
			set { _p2Changes = value; }
		}
		#endregion

		#region constructors

		public InteractionOutcome()
		{
			// Typical initialization before XML parsing or cloning.
			_outcomeLikelihood = 100d;  // Always outcome.

			// Must be != 0 as 0 is always a valid index even when the trait combos is empty.
			// so setting these to -1 is the signal that the sim is not valid (combos is 0 
			// since trait Lists are empty).
			_p1ComboIndex = -1;
			_p2ComboIndex = -1;

			// The class is concerned with changes lists: the lists of changes that happen to
			// each interactor given that they are in one of the combos above.
			_p1Changes = new List<IInteractionChange>();
			_p2Changes = new List<IInteractionChange>();
		}

		public InteractionOutcome(XmlNode node, InteractionInstance parent)
			: this()
		{
			XMLInitialization(node, parent);
		}

		#endregion

		#region public methods

		// ICloneable interface implementation
		public object Clone()
		{
			// The memberwise copy would share both change lists, so they are rebuilt below with
			// cloned items to keep edits on the clone separate from the original.
			InteractionOutcome clone = (InteractionOutcome)this.MemberwiseClone();

			// Now init the two deep members:
			clone._p1Changes = new List<IInteractionChange>();
			foreach (IInteractionChange change in _p1Changes)
				clone._p1Changes.Add((IInteractionChange)change.Clone());

			clone._p2Changes = new List<IInteractionChange>();
			foreach (IInteractionChange change in _p2Changes)
				clone._p2Changes.Add((IInteractionChange)change.Clone());

			return clone;
		}

		/// <summary>
		/// Fetch the current specified changes list for this instance.
		/// Since the interaction instance has the two sexes it pairs with separated
		/// into two separate objects, this method allows the calling app to treat
		/// the two interactors with common gui code or to set it up for programmatic
		/// changes.
		/// </summary>
		/// <param name="selectedList">Which list to return: that
		/// containing the traits matching the primary interactor or the
		/// secondary</param>
		/// <returns></returns>
		public List<IInteractionChange> GetChangesList(
			SelectorMode selectedList)
		{
			// Any value other than Primary returns the secondary list.
			if (selectedList == SelectorMode.Primary)
			{
				// Returns the live list, so changes made by callers go straight into this outcome.
				return _p1Changes;
			}
			return _p2Changes;
		}

		/// <summary>
		/// Return the number of instances of this interaction changes
		/// collection whose type matches changesType
		/// </summary>
		/// <param name="changesType">type of change that is 
		/// counted.</param>
		public int GetChangesCount(SelectorMode selectedList,
			Type changesType)
		{
			return GetChangesCount(GetChangesList(selectedList), changesType);
		}

		/// <summary>
		/// Return the index into the changes collection for the first
		/// occurrence of an instance of type. Return -1 if not found.
		/// </summary>
		/// <param name="instType">type of instance being searched for</param>
		public int FindFirstIndex(SelectorMode selectedList,
			Type instType)
		{
			return FindFirstIndex(GetChangesList(selectedList), instType);
		}

		/// <summary>
		/// Rename any references to the accumulator oldName to newName in the
		/// p1 changes collection
		/// </summary>
		public void RenameP1Accumulator(string oldName, string newName)
		{
			RenameAccumulator(_p1Changes, oldName, newName);
		}
		/// <summary>
		/// Rename any references to the accumulator oldName to newName in the
		/// p2 changes collection
		/// </summary>
		public void RenameP2Accumulator(string oldName, string newName)
		{
			RenameAccumulator(_p2Changes, oldName, newName);
		}

		/// <summary>
		/// XML Input
		/// </summary>
		/// <param name="node"></param>
		/// <param name="parent"></param>
		/// All of the XML dearialization code including creation of the
		/// type-dependent changeSet list items is here as I couldn't think of
		/// a good way to resolve the dependency circularity of the class to its
		/// containers and a dedicated dearializer gui class was out because of
		/// the difference in how the two type lists are rendered (one
		/// vertical, one horizontal in the chooser dlg box.)
		public void XMLInitialization(XmlNode node, InteractionInstance parent)
		{
			MethodResult result = XMLutil.ConfirmNodeName(node, XmlElementName);
			if (! result)
				throw new HexSimException(result.Text);

			// Check the version of the incoming XML, Rev8 introduced different xml:
			if (node["p1ComboIndex"] != null && node["p2ComboIndex"] != null)
			{
				// The newer format stores the combo indexes directly.
				this._p1ComboIndex = XMLutil.GetInt32(node, "p1ComboIndex");
				this._p2ComboIndex = XMLutil.GetInt32(node, "p2ComboIndex");
			}
			else
			{
				// The older format stores combo text. The P1 combos come from parent.Parent's
				// population and the P2 combos from the parent's own population.
				List<string> p1Combos = parent.Parent.Population.TraitsData.GetTraitCombinations(parent.P1TraitsList);

				// Spaces are turned into ", " so the text can match the strings
				// GetTraitCombinations returns; if there is no match, IndexOf gives -1, which
				// fails ValidCombos.
				string replaceThisTraitComboStringWithComboIndex = XMLutil.GetString(node, "p1Combo").Replace(" ", ", ");
				this._p1ComboIndex = p1Combos.IndexOf(replaceThisTraitComboStringWithComboIndex);

				List<string> p2Combos = parent.Population.TraitsData.GetTraitCombinations(parent.P2TraitsList);

				string replaceThisTraitComboStringWithComboIndex2 = XMLutil.GetString(node, "p2Combo").Replace(" ", ", ");
				this._p2ComboIndex = p2Combos.IndexOf(replaceThisTraitComboStringWithComboIndex2);

			}

			// Following code creates the correct derived changeset type for the list target
			// from the database. As a separate element type it can have different XML tagging
			// which allows future addition of new change types without messing up old databases.
			XmlNodeList changeNodes = node.SelectNodes("p1Changes/change");
			// Items are added by type group (all change, then death, then joinGroup), so the
			// original order of mixed elements within p1Changes is not kept.
			foreach (XmlNode changeNode in changeNodes)
				this._p1Changes.Add(new InteractionChange(changeNode));

			XmlNodeList deathNodes = node.SelectNodes("p1Changes/death");
			foreach (XmlNode deathNode in deathNodes)
				this._p1Changes.Add(new InteractionDeath(deathNode));

			XmlNodeList joinNodes = node.SelectNodes("p1Changes/joinGroup");
			foreach (XmlNode joinNode in joinNodes)
				this._p1Changes.Add(new InteractionJoinGroup(joinNode))
				;

			changeNodes = node.SelectNodes("p2Changes/change");
			foreach (XmlNode changeNode in changeNodes)
				this._p2Changes.Add(new InteractionChange(changeNode));

			deathNodes = node.SelectNodes("p2Changes/death");
			foreach (XmlNode deathNode in deathNodes)
				this._p2Changes.Add(new InteractionDeath(deathNode));

			joinNodes = node.SelectNodes("p2Changes/joinGroup");
			foreach (XmlNode joinNode in joinNodes)
				this._p2Changes.Add(new InteractionJoinGroup(joinNode));

			// release Rev7 and earlier wants likelihood in form n.n
			// (n.n = 0 to 1) - in memory, n.n is 0 to 100
			double likelihood = 1d;
			if (node["outcomeProbability"] != null)
				likelihood = XMLutil.GetDouble(node, "outcomeProbability");
			// The file holds 0 to 1 and memory holds 0 to 100: 0.25 in the file becomes 25.
			// Without the element the default 1 becomes 100.
			this._outcomeLikelihood =  likelihood * 100d; 
		}

		// "The" XML serializer: constitutiuonal convention for ToXml()
		public void XMLOutput(XmlTextWriter xmlw, InteractionInstance parent)
		{
			xmlw.WriteStartElement(this.XmlElementName);

			// Always writes the index form, so a file read in the older combo-text form is saved
			// back in the newer form.
			xmlw.WriteElementString("p1ComboIndex", _p1ComboIndex.ToString());
			xmlw.WriteElementString("p2ComboIndex", _p2ComboIndex.ToString());

			xmlw.WriteStartElement("p1Changes");
			foreach (IInteractionChange change in _p1Changes)
				change.XMLOutput(xmlw);
			xmlw.WriteEndElement();

			xmlw.WriteStartElement("p2Changes");
			foreach (IInteractionChange change in _p2Changes)
				change.XMLOutput(xmlw);
			xmlw.WriteEndElement();

			// Prior release/XML schema expects probability to be in 0-1 form...
			double prob = this.OutcomeLikelihood / 100d;
			xmlw.WriteElementString("outcomeProbability", XMLutil.MakeString(prob));
			xmlw.WriteEndElement();
		}

		public MethodResult ValidOutcomeLikelihood()
		{
			MethodResult result = new MethodResult(true);

			if (this._outcomeLikelihood < 0d || this._outcomeLikelihood > 100d)
			{
				result.SetStatus(MethodResult.FailLevel.Error,
					"Outcome likelihood must be in the range [0,100]");
			}
			return result;
		}

		public MethodResult ValidPrimaryCombo(PopParameters pop, IList<string> traitNames)
		{
			return this.ValidCombos(pop, traitNames, this.P1ComboIndex);
		}

		public MethodResult ValidSecondaryCombo(PopParameters pop, IList<string> traitNames)
		{
			return this.ValidCombos(pop, traitNames, this.P2ComboIndex);
		}

		public MethodResult ValidPrimaryChanges(PopParameters pop, PopParameters otherPop)
		{
			return this.ValidChanges(pop, this.P1ChangesList, otherPop);
		}

		// Note: both may be the same or different pops
		public MethodResult ValidSecondaryChanges(PopParameters pop, PopParameters otherPop)
		{
			return this.ValidChanges(pop, this.P2ChangesList, otherPop);
		}

		public MethodResult ValidForSimulation(PopParameters primaryPop, IList<string> primaryTraitNames,
			PopParameters secondaryPop, IList<string> secondaryTraitNames)
		{
			MethodResult result = this.ValidOutcomeLikelihood();
			result.AND(this.ValidPrimaryCombo(primaryPop, primaryTraitNames));
			result.AND(this.ValidPrimaryChanges(primaryPop, secondaryPop));
			result.AND(this.ValidSecondaryCombo(secondaryPop, secondaryTraitNames));
			result.AND(this.ValidSecondaryChanges(secondaryPop, primaryPop));

			// This check only runs if everything else passed. An outcome with both lists empty
			// fails even though each part is valid on its own.
			if (result && this.P1ChangesList.Count < 1 && this.P2ChangesList.Count < 1)
			{
				result.Status = false;
				result.Text = "No interaction changes specified.\nPotential runtime performance issue.\n"
					+ "Either delete this outcome or specify changes.";
			}
			// Whichever check failed, the text gets this prefix so the source of the error is
			// clear.
			if (! result)
				result.Text = string.Format("Invalid Interaction Outcome Data:\n{0}", result.Text);

			return result;
		}
		#endregion

		#region private methods

		/// <summary>
		/// Count the number of instances of a particular IInteraction class
		/// type in the Interaction list
		/// </summary>
		private int GetChangesCount(List<IInteractionChange> changeList, Type changesType)
		{
			int result = 0;
			foreach (IInteractionChange interaction in changeList)
			{
				// The type must match exactly; subclasses of changesType are not counted.
				if (interaction.GetType() == changesType)
					result++;
			}
			return result;
		}

		/// <summary>
		/// Return the first occurence, starting from index 0,
		/// of a generic IInteraction member of the member list whose type is instType.
		/// </summary>
		private int FindFirstIndex(List<IInteractionChange> changeList, Type instType)
		{
			for (int i = 0; i < changeList.Count; i++)
			{
				// The type must match exactly, as in GetChangesCount.
				if (changeList[i].GetType() == instType)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Check against the population traits data
		/// </summary>
		private MethodResult ValidCombos(PopParameters pop, IList<string> traitNames, int comboIndex)
		{
			MethodResult result = new MethodResult(pop != null);
			if (! result)
			{
				result.Text = "No Population reference: Combination Index cannot be validated.";
				return result;
			}

			List<string> combos = pop.TraitsData.GetTraitCombinations(traitNames);

			// With no traits the only valid index is 0.
			if (traitNames.Count > 0)
			{
				// With traits, the index must fall within the combos list; the default -1 always
				// fails.
				result.Status = (comboIndex >= 0) && (comboIndex < combos.Count);
			}
			else
			{
				// With no traits the only accepted index is 0, whatever GetTraitCombinations
				// returns.
				result.Status = (comboIndex == 0);
			}

			if (! result)
				result.Text = "Combination Index is invalid.";

			return result;
		}

		private MethodResult ValidChanges(PopParameters pop, ICollection<IInteractionChange> changesList, PopParameters otherPop)
		{
			MethodResult result = new MethodResult(true);

			// A change set is either empty, standard changes, or a single death element.
			int deathCount = 0;
			foreach (IInteractionChange change in changesList)
			{
				// Every change is validated even after one fails, so all errors are collected.
				result.AND(change.ValidForSimulation(pop, otherPop));
				if (change is InteractionDeath)
					deathCount++;
			}

			// A death must be the only entry. Two deaths also fail, because the count is then
			// above 1.
			if (deathCount > 0 && changesList.Count > 1)
			{
				result.Status = false;
				result.Text = "When present, a Death interaction must be the only item in the changes set.";
			}

			return result;
		}

		private void RenameAccumulator(ICollection<IInteractionChange> changesList, string oldName, string newName)
		{
			foreach (IInteractionChange change in changesList)
			{
				// Only InteractionChange has an accumulator name. Death and joinGroup are skipped,
				// and the Value of accumulator-based updaters is not renamed.
				if (change is InteractionChange)
				{
					InteractionChange iChange = (InteractionChange)change;
					if (iChange.AccumulatorName == oldName)
					{
						iChange.AccumulatorName = newName;
					}
				}
			}

		}
		#endregion
	}
}
