/*
 * Keeps a terrestrial population's range parameters on an event and keeps them in step with the
 * scenario. RangeData is built on first use from the scenario, and its range map and barriers are
 * exposed as the global spatial data the event depends on. CopyRangeFrom brings in range settings
 * from another source: the range map reference is resolved in this scenario, and then a clone of
 * the source's parameters takes over. Trait renames, population trait changes, and renames or
 * additions of hex map and barrier series are all routed into the range data. Several of these
 * handlers raise OnDependencyChanged. XML reading and writing delegate to the range data under a
 * "rangeParameters" child element.
 */
namespace HexSimDomain
   {
   using System;
   using System.ComponentModel;
   using System.Xml;

   [Description("Adjust Range Parameters")]
   [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
   [ControlType("HexSimGUI.AdjustRangeParametersCtrl")]
   public class AdjustRangeParameters : HexSimEvent, ICloneable, IRangeCopiable
      {
      #region Fields & Properties

      /// <summary>
      /// Handlers below use this field directly rather than RangeData, so they rely on it having
      /// been created already.
      /// </summary>
      private RangeParameters _rangeData;

      private static string _xmlElementName = "rangeParametersEvent";
      public static string XmlElementName
         {
         get
            {
            return _xmlElementName;
            }
         }

      public override string EventName
         {
         get
            {
            return _xmlElementName;
            }
         }

      #endregion

      public RangeParameters RangeData
         {
         get
            {
            // With no scenario the getter returns null; it is built on the first read after
            // TheScenario is set.
            if (_rangeData == null && TheScenario != null)
               {
               _rangeData = new RangeParameters(TheScenario);
               }
            return _rangeData;
            }
         set
            {
            _rangeData = value;
            }
         }

      [Description("Range")]
      [GlobalData(GlobalDataType.SpatialData)]
      public SpatialDataSource RangeSpatialData
         {
         get
            {
            return this.RangeData.RangeSpatialData;
            }
         }

      [GlobalData(GlobalDataType.Barrier)]
      [Description("Range Barriers")]
      public SpatialDataSource Barriers
         {
         get
            {
            return this.RangeData.Barriers;
            }
         }

      public override PopParameters Population
         {
         get
            {
            return base.Population;
            }
         set
            {
            // Assigning the same population does nothing, so the Renamed handler is not subscribed
            // twice. Otherwise it is detached from the old traits before base changes _pop and
            // attached to the new population's traits.
            if (_pop != value)
               {
               if (_pop != null)
                  {
                  _pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
                  }
               base.Population = value;
               if (_pop != null)
                  {
                  _pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
                  }
               }
            }
         }

      #region Constructors

      public AdjustRangeParameters( string name, Scenario scenario, PopParameters population )
         : base(name, scenario, population)
         {
         // The parameterless constructor passes a null scenario, so range data is then left to the
         // lazy getter.
         if (scenario != null)
            {
            this.RangeData = new RangeParameters(scenario);
            }
         // Non-permanent events belong to the main region that EventsMgr lets users reorder and
         // insert copies into.
         this.Permanent = false;
         }

      public AdjustRangeParameters()
         : this(string.Empty, null, null)
         {
         }

      #endregion

      #region ICloneable Members

      public override object Clone()
         {
         // The base clone is followed by copying this event's range data into the new event.
         AdjustRangeParameters newEv = (AdjustRangeParameters)base.Clone();
         newEv.CopyRangeFrom(this.RangeData);
         // Hooking the copy's own handler makes trait renames on its population update the copy's
         // range data.
         newEv._pop.TraitsData.Renamed += new Traits.RenamedEventHandler(newEv.TraitsData_Renamed);

         return newEv;
         }

      #endregion

      public override void PopulationChanged( object sender, DependencyChangedEventArgs args )
         {
         PopParameters pop = (PopParameters)sender;
         // For a deleted trait, targets and combinations are rebuilt only if that trait was one of
         // the resource targets.
         if (args.Type == ChangeType.TraitDelete)
            {
            if (this._rangeData.ResourceTargetData.Traits.Contains(args.OldName))
               {
               this._rangeData.UpdateTraitsAndCombinations(pop);
               }
            }
         else if (args.Type == ChangeType.TraitValueChange)
            {
            // The ?? "" guards let a null old or new name be tested without passing null to
            // Contains.
            if (this._rangeData.ResourceTargetData.Traits.Contains(args.OldName ?? "") || this._rangeData.ResourceTargetData.Traits.Contains(args.NewName ?? ""))
               {
               // TRICKY:  By clearing the collection, we avoid removing combinations that are actually fine.
               this._rangeData.ResourceTargetData.Traits.Clear();
               this._rangeData.UpdateTraitsAndCombinations(pop);
               }
            }
         else if (args.Type == ChangeType.TraitValueRename)
            {
            if (this._rangeData.ResourceTargetData.Traits.Contains(args.OldName ?? "") || this._rangeData.ResourceTargetData.Traits.Contains(args.NewName ?? ""))
               {
               this._rangeData.UpdateTraitsAndCombinations(pop);
               }
            }
         OnDependencyChanged(args);
         }

      public void CopyRangeFrom( RangeParameters sourceRange )
         {
         // The range map reference is resolved in this event's scenario before the remaining
         // fields are taken over by a clone of the source.
         SpatialDataSource.Assign(this._rangeData.RangeSpatialData, sourceRange.RangeSpatialData, this.TheScenario);
         this.RangeData = (RangeParameters)sourceRange.Clone();
         OnDependencyChanged(new EventArgs());
         }

      /// <summary>
      /// 
      /// <remarks>Copying the range parameters from a source that implements
      /// the IRangeCopiable interface.</remarks>
      /// </summary>
      /// <param name="rangeDataSource">Object to copy range data from.</param>
      public void CopyRangeFrom( IRangeCopiable rangeDataSource )
         {
         RangeParameters srcRange = rangeDataSource.RangeData;

         // If source has spatial data, get a reference (in our scenario) to it.
         SpatialDataSource.Assign(this._rangeData.RangeSpatialData, srcRange.RangeSpatialData, this.TheScenario);

         // Clone all other elements.
         this.RangeData = (RangeParameters)srcRange.Clone();

         // Are the populations for both events identical? If different, clear the Target Trait data
         PopParameters srcPop = null;

         // A PopParameters source is itself the population, and an event source supplies its
         // Population. Any other source leaves srcPop null, which also clears the target traits.
         // For example, copying from an event of a different population empties
         // ResourceTargetData.
         if (rangeDataSource is PopParameters)
            {
            srcPop = (PopParameters)rangeDataSource;
            }
         else if (rangeDataSource is HexSimEvent)
            {
            srcPop = ((HexSimEvent)rangeDataSource).Population;
            }

         if ((srcPop == null) || (srcPop != this.Population))
            {
            this.RangeData.ResourceTargetData.Clear();
            }

         OnDependencyChanged(new EventArgs());
         }

      #region Domain API
      public override void XMLInitialization( XmlNode node )
         {
         base.XMLInitialization(node);
         // The nested rangeParameters element is read with this event's population, after the base
         // has read the common event data.
         this.RangeData.XMLInitialization(node["rangeParameters"], this._pop);
         }

      #endregion

      #region XML output methods

      public override void XMLOutput( XmlTextWriter xmlw )
         {
         base.XMLOutput(xmlw);
         this.RangeData.XMLOutput(xmlw, "rangeParameters");
         // These two calls close elements left open by the output above; if the base or range
         // output changes its nesting, this count must change with it.
         xmlw.WriteEndElement();
         xmlw.WriteEndElement();
         }
      #endregion

      protected override MethodResult ValidEventSpecificParameters()
         {
         // Event-specific validity is decided entirely by the range data checked against this
         // event's population.
         return this.RangeData.ValidForSimulation(this._pop);
         }

      #region Wire-ins

      protected override void HMMgr_Renamed( object sender, SpatialRenamedEventArgs e )
         {
         // The range map reference follows a series rename, and listeners are told the event
         // changed.
         this._rangeData.RangeSpatialData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, this.TheScenario);
         OnDependencyChanged(new EventArgs());
         }

      protected override void HMMgr_Added( object sender, SpatialSeriesChangedEventArgs e )
         {
         //For the new map editing or importing capabilities - no additional validations 
         //are needed in the GUI, since the edit/add can only add a reference and cannot 
         //break an existing reference. Map deletion, however, will require the usual validations
         if (this._rangeData.RangeSpatialData.SeriesName == e.NewName)
            {
            // A reference is registered only when the newly added hex map has the very name this
            // range already points to. A map named "habitat" added while the range uses "habitat"
            // is counted; any other name is ignored.
            this.TheScenario.AddReference(e.NewName, SeriesType.HexMap);
            }
         }

      protected override void BMgr_Renamed( object sender, SpatialRenamedEventArgs e )
         {
         this._rangeData.Barriers.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, this.TheScenario);
         }

      protected override void BMgr_Added( object sender, SpatialSeriesChangedEventArgs e )
         {
         if (this._rangeData.Barriers.SeriesName == e.NewName)
            {
            // Same rule as for hex maps, applied to the barrier series and registered as a Barrier
            // reference.
            this.TheScenario.AddReference(e.NewName, SeriesType.Barrier);
            }
         }
      #endregion

      private void TraitsData_Renamed( object sender, RenamedEventArgs e )
         {
         // Trait renames on the population are carried into the range data's trait names so
         // targets stay matched.
         this._rangeData.ChangeTraitName(e.OldName, e.NewName);
         OnDependencyChanged(new EventArgs());
         }
      }
   }
