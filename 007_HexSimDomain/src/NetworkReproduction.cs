/*
 * Holds the settings of a stream-network reproduction event for aquatic populations:
 * trait-stratified rows with per-combination in-use flags, a size and a scale accumulator name, an
 * exponent and a standard deviation fraction. Setting Population subscribes to that population's
 * trait and accumulator rename events so the stored names follow renames; changing the population
 * or calling UnwireEvents detaches them again. XMLInitialization and XMLOutput read and write the
 * same child elements, and ValidEventSpecificParameters runs every field check and combines the
 * results.
 */
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;

namespace HexSimDomain
{
   [Description("Stream Network Reproduction")]
   [ControlType("HexSimGUI.NetworkReproductionCtrl")]
   [PopulationTypeRequirement(PopParameters.PopulationType.aquatic)]
   public class NetworkReproduction : HexSimEvent
   {
      /// <summary>
      /// Trait list plus one row per trait combination; each row's InUse flag is saved as 1 or 0 in
      /// the traitCombinations element.
      /// </summary>
      private TraitStratifiedFloatData _tsData;
      private string _sizeAccumulatorName;
      private string _scaleAccumulatorName;
      private double _exponent;
      private double _stdDevFraction;

      #region Public Interface

      public static string XmlElementName { get { return NetworkReproduction._xmlElementName; } }
      public override string EventName { get { return NetworkReproduction._xmlElementName; } }

      public List<string> Traits
      {
         get { return _tsData.RowTraits; }
         set { _tsData.SetTraits(TraitsData, value); }
      }

      public TraitStratifiedFloatData StratifiedData { get { return _tsData; } }

      public string SizeAccumulatorName
      {
         get { return _sizeAccumulatorName; }
         set { _sizeAccumulatorName = value; }
      }

      public string ScaleAccumulatorName
      {
         get { return _scaleAccumulatorName; }
         set { _scaleAccumulatorName = value; }
      }

      public double Exponent
      {
         get { return _exponent; }
         set { _exponent = value; }
      }

      public double StandardDeviationFraction
      {
         get { return _stdDevFraction; }
         set { _stdDevFraction = value; }
      }

      public override PopParameters Population
      {
         get { return base.Population; }
         set
         {
            // The object casts force a reference comparison, so assigning the same population
            // again neither subscribes the handlers twice nor clears the trait list.
            if ((object)_pop != (object)value)
            {
               // Handlers must be removed from the old population before the base setter replaces
               // _pop, or that population would keep calling into this event.
               if (null != _pop)
               {
                  _pop.TraitsData.Renamed -= TraitsData_Renamed;
                  _pop.AccumulatorData.Renamed -= AccumulatorData_Renamed;
               }

               base.Population = value;

               if (null != _pop)
               {
                  _pop.TraitsData.Renamed += TraitsData_Renamed;
                  _pop.AccumulatorData.Renamed += AccumulatorData_Renamed;

                  // _tsData is assigned only in the constructor body, so it can still be null when
                  // this setter runs.
                  if (null != _tsData)
                  {
                     // This wipes out Trait values, but we just changed the population!
                     _tsData.SetTraits(TraitsData, new List<string>());
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns null when there is no population, so SetTraits calls made then receive no traits
      /// source.
      /// </summary>
      private Traits TraitsData
      {
         get
         {
            if (null != _pop)
            {
               return _pop.TraitsData;
            }
            else
            {
               return null;
            }
         }
      }

      public NetworkReproduction(string name, Scenario scenario, PopParameters population)
         : base(name, scenario, population)
      {
         // Exponent defaults to 1.0 and the fraction to 0.5, which lies inside the range that
         // ValidStandardDeviationFraction accepts.
         _tsData = new TraitStratifiedFloatData(TraitsData, 0, new List<string>());  // Start with no trait usage
         _sizeAccumulatorName = "";
         _scaleAccumulatorName = "";
         _exponent = 1.0;
         _stdDevFraction = 0.5;
      }

      public NetworkReproduction() : this(string.Empty, null, null) { }

      public override object Clone()
      {
         // After the base copy, the trait data is cloned and every row's InUse flag is copied by
         // index, so the clone keeps the same combination selection.
         NetworkReproduction networkReproduction = (NetworkReproduction)base.Clone();
         networkReproduction._tsData = (TraitStratifiedFloatData)_tsData.Clone();
         for (int index = 0; index < _tsData.NumberOfCombinations; ++index)
         {
            networkReproduction._tsData.RowCombinations[index].InUse = _tsData.RowCombinations[index].InUse;
         }

         return networkReproduction;
      }

      /// <summary>
      /// A deleted trait and a trait value change both go through TraitDeletionUpdate with the old
      /// name; a trait reload clears the trait list. Listeners are notified for every change type,
      /// handled or not.
      /// </summary>
      public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
      {
         PopParameters pop = (PopParameters)sender;
         if (args.Type == ChangeType.TraitDelete)
         {
            _tsData.TraitDeletionUpdate(args.OldName);
         }
         else if (args.Type == ChangeType.TraitValueChange)
         {
            _tsData.TraitDeletionUpdate(args.OldName);
         }
         else if (args.Type == ChangeType.ReloadTraitsChanged)
         {
            _tsData.SetTraits(pop.TraitsData, new List<string>());
         }

         OnDependencyChanged(new System.EventArgs());
      }

      public override void PopulationDeleted(object sender, System.EventArgs args)
      {
         // Clearing _pop first makes TraitsData return null, so the trait list is reset with no
         // population behind it.
         _pop = null;
         _tsData.SetTraits(TraitsData, new List<string>());
         base.PopulationDeleted(sender, args);
      }

      /// <summary>
      /// Detaches both rename handlers so the population's events no longer hold a delegate to this
      /// object.
      /// </summary>
      public override void UnwireEvents()
      {
         if (null != _pop)
         {
            _pop.TraitsData.Renamed -= TraitsData_Renamed;
            _pop.AccumulatorData.Renamed -= AccumulatorData_Renamed;
         }
         base.UnwireEvents();
      }

      #region File Io Methods

      public override void XMLInitialization(XmlNode node)
      {
         base.XMLInitialization(node);

         List<string> tempTraits = new List<string>();
         XmlNodeList traitNodes = node.SelectNodes("trait");
         foreach (XmlNode traitNode in traitNodes)
         {
            tempTraits.Add(XMLutil.GetString(traitNode));
         }
         // Traits must be set before the flags are read, because the trait list determines how
         // many combination rows exist.
         _tsData.SetTraits(TraitsData, tempTraits);

         string combinationString = "";
         if (node["traitCombinations"] != null)
         {
            combinationString = XMLutil.GetString(node, "traitCombinations");
         }

         // Each number in the string maps to one row; a count that differs from the row count
         // throws.
         uint[] combinations = ParseString.ToUintArray(combinationString);
         if (combinations.Length != _tsData.RowCombinations.Count)
         {
            string msg = string.Format("{0}: Trait/Combinations mismatch.", QualifiedName);
            throw new HexSimException(msg);
         }

         for (int index = 0; index < combinations.Length; ++index)
         {
            // Only the value 1 marks a row as in use; any other number clears it. For example, "1
            // 0 1" gives true, false, true.
            _tsData.RowCombinations[index].InUse = (combinations[index] == 1);
         }

         _sizeAccumulatorName = XMLutil.GetString(node, "sizeAccumulator");
         _scaleAccumulatorName = XMLutil.GetString(node, "scaleAccumulator");
         _exponent = XMLutil.GetDouble(node, "exponent");
         _stdDevFraction = XMLutil.GetDouble(node, "stdev");
      }

      public override void XMLOutput(XmlTextWriter xmlw)
      {
         base.XMLOutput(xmlw);

         if (Traits.Count > 0)
         {
            foreach (string traitName in Traits)
            {
               xmlw.WriteElementString("trait", traitName);
            }
         }

         // Write per combination values
         System.Text.StringBuilder satbuilder = new System.Text.StringBuilder();
         foreach (TraitCombination tc in _tsData.RowCombinations)
         {
            satbuilder.AppendFormat("{0} ", tc.InUse ? "1" : "0");
         }
         xmlw.WriteElementString("traitCombinations", satbuilder.ToString().Trim());

         xmlw.WriteElementString("sizeAccumulator", _sizeAccumulatorName);
         xmlw.WriteElementString("scaleAccumulator", _scaleAccumulatorName);
         xmlw.WriteElementString("exponent", XMLutil.MakeString(_exponent));
         xmlw.WriteElementString("stdev", XMLutil.MakeString(_stdDevFraction));
         // These two end-element calls close elements that this method does not open.
         xmlw.WriteEndElement(); // networkReproductionEvent
         xmlw.WriteEndElement(); // event
      }
      #endregion

      public MethodResult ValidTraits()
      {
         return HexSimDomain.Traits.ValidTraits(Traits, _pop);
      }

      public MethodResult ValidTraitCombinations()
      {
         return HexSimDomain.Traits.ValidTraitCombinations(Traits, _tsData.RowCombinations, _pop);
      }

      /// <summary>
      /// The distinct-accumulator rule is checked only after the name itself validates, and the
      /// same rule appears in the scale check, so equal names are reported by both checks.
      /// </summary>
      public MethodResult ValidSizeAccumulatorName()
      {
         MethodResult result = ValidAccumulatorName("Size Accumulator", _sizeAccumulatorName);
         if (true == result && _sizeAccumulatorName == _scaleAccumulatorName)
         {
            result.SetStatus(MethodResult.FailLevel.Error, "Size and Scale must specify different accumulators.");
         }
         return result;
      }

      public MethodResult ValidScaleAccumulatorName()
      {
         MethodResult result = ValidAccumulatorName("Scale Accumulator", _scaleAccumulatorName);
         if ((true == result) && (_sizeAccumulatorName == _scaleAccumulatorName))
         {
            result.SetStatus(MethodResult.FailLevel.Error, "Size and Scale must specify different accumulators.");
         }

         return result;
      }

      public MethodResult ValidExponent()
      {
         MethodResult result = new MethodResult(true);
         // Zero is accepted; only negative exponents fail.
         if (_exponent < 0.0)
         {
            result.SetStatus(MethodResult.FailLevel.Error, "Exponent cannot be a negative value.");
         }

         return result;
      }

      public MethodResult ValidStandardDeviationFraction()
      {
         MethodResult result = new MethodResult(true);
         // The bounds are inclusive: 0.0 and 1.0 pass, while 1.2 fails.
         if (_stdDevFraction < 0.0 || _stdDevFraction > 1.0)
         {
            result.SetStatus(MethodResult.FailLevel.Error, "Standard Deviation Fraction must be in the range [0.0000, 1.0000].");
         }

         return result;
      }



      #endregion

      #region Base Class Overrides

      protected override MethodResult ValidEventSpecificParameters()
      {
         // Each check runs in turn and is ANDed into one result, so a failure in an early check
         // does not skip the later ones.
         MethodResult result = new MethodResult(true);

         result.AND(ValidSizeAccumulatorName());
         result.AND(ValidScaleAccumulatorName());
         result.AND(ValidExponent());
         result.AND(ValidStandardDeviationFraction());
         result.AND(ValidTraits());
         result.AND(ValidTraitCombinations());

         return result;
      }

      protected override void SetDefaultLogParameters()
      {
         base.SetDefaultLogParameters();
         SetLogParameter(LogParams.logNetworkReproduction, true);
      }

      #endregion

      #region Validation Helpers

      /// <summary>
      /// Requires a valid population first; an empty name fails, and so does a name that the
      /// population's accumulator list does not contain.
      /// </summary>
      private MethodResult ValidAccumulatorName(string prefix, string accumulatorName)
      {
         MethodResult result = ValidPopulation();
         if (true == result)
         {
            if ("" == accumulatorName)
            {
               string msg = string.Format("{0}: cannot be left unspecified", prefix);
               result.SetStatus(MethodResult.FailLevel.Error, msg);
            }
            else
            {
               if (false == _pop.AccumulatorData.Contains(accumulatorName))
               {
                  string msg = string.Format("{0} specified accumulator name is invalid.", prefix);
                  result.SetStatus(MethodResult.FailLevel.Error, msg);
               }
            }
         }
         else
         {
            // Keeps the failure status from ValidPopulation but replaces its text with a message
            // naming this field.
            result.Text = string.Format("{0}: cannot validate when population is invalid.", prefix);
         }
  
         return result;
      }

      #endregion

      #region Private Methods

      /// <summary>
      /// Renames the trait inside the stratified data so the stored rows stay linked to the renamed
      /// trait, then notifies listeners.
      /// </summary>
      private void TraitsData_Renamed(object sender, RenamedEventArgs e)
      {
         _tsData.ChangeTraitName(e.OldName, e.NewName);
         OnDependencyChanged(new System.EventArgs());
      }

      private void AccumulatorData_Renamed(object sender, RenamedEventArgs e)
      {
         // The size and scale names are tested separately, so if both hold the old name, both are
         // updated.
         if (_sizeAccumulatorName == e.OldName)
         {
            _sizeAccumulatorName = e.NewName;
         }

         if (_scaleAccumulatorName == e.OldName)
         {
            _scaleAccumulatorName = e.NewName;
         }

         OnDependencyChanged(new System.EventArgs());
      }

      #endregion

      /// <summary>
      /// Shared by XmlElementName and EventName, so the event's name and its XML element tag are
      /// always the same.
      /// </summary>
      static private string _xmlElementName = "networkReproductionEvent";
   }
}
