namespace HexSimDomain
{
 using System;
 using System.Collections.Generic;
 using System.ComponentModel;
 using System.Drawing;
 using System.Reflection;
 using System.Text;
 using System.Xml;
 
 /// <summary>
 /// Owns one scenario's ordered event list. Permanent events sit at the ends of the list, and the
 /// non-permanent run between them is the "main" region, which is the only part users can reorder.
 /// </summary>
 public sealed class EventsMgr
   {
      private Scenario _scenario;

      private List<HexSimEvent> _sequence;

      /// <summary>
      /// 
      /// <remarks>Application walk list changed.</remarks>
      /// </summary>
      public delegate void ChangedEventHandler(object sender, EventArgs e);

      public event ChangedEventHandler Changed;

      /// <summary>
      /// Changed is raised after every add, insert or remove, and when any event reports a
      /// dependency change, so listeners can mark the scenario as needing a save.
      /// </summary>
      private void OnChanged(EventArgs e)
         {
         if (this.Changed != null)
            this.Changed(this, e);
         }

      /// <summary>
      /// 
      /// <remarks>Event sequence element renamed.</remarks>
      /// </summary>
      public delegate void RenamedEventHandler(object sender, SpatialRenamedEventArgs e);

      public event RenamedEventHandler Renamed;

      private void OnRenamed(SpatialRenamedEventArgs e)
         {
         if (this.Renamed != null)
            this.Renamed(this, e);
         }

      /// <summary>
      /// 
      /// <remarks>Persist hex map changed.</remarks>
      /// </summary>
      public delegate void PersistHexmapChangedEventHandler(object sender, EventArgs e);

      public event PersistHexmapChangedEventHandler PersistHexmapChanged;

      private void OnPersistHexmapChanged(EventArgs e)
         {
         if (this.PersistHexmapChanged != null)
            this.PersistHexmapChanged(this, e);
         }

      /// <summary>
      /// 
      /// <remarks>Persist stream property changed.</remarks>
      /// </summary>
      public delegate void PersistStreamPropertyChangedEventHandler(object sender, EventArgs e);

      public event PersistStreamPropertyChangedEventHandler PersistStreamPropertyChanged;
      private void OnPersistStreamPropertyChanged(EventArgs e)
         {
         if (this.PersistStreamPropertyChanged != null)
            this.PersistStreamPropertyChanged(this, e);
         }

      public Scenario TheScenario
         {
         get { return _scenario; }
         }

      public HexSimEvent this[int index]
         {
         get
            {
            return _sequence[index];
            }
         }

      public bool Empty
         {
         get
            {
            return (_sequence.Count == 0);
            }
         }

      public List<HexSimEvent> Sequence
         {
         get { return _sequence; }
         }

      #region Scenario API

      /// <summary>
      /// Subscribes to the grid-geometry change and to the static ScenarioLoaded event. Neither
      /// subscription is ever removed, so these handlers stay attached for as long as the
      /// publishers live.
      /// </summary>
      public EventsMgr( Scenario scenario )
         {
         _scenario = scenario;
         _sequence = new List<HexSimEvent>();

         // This approach was required to make the GridChanged event detectable for (server) Scenario events.
         _scenario.WSMgr.GridGeometryChanged += new WorkspaceManager.GridGeometryChangedEventHandler(wsm_GridChanged);

         // Intended to provide replacement right after a scenario has finished loading.
         Scenario.ScenarioLoaded += new Scenario.ScenarioLoadedEventHandler(wsm_GridChanged);
         }

      /// <summary>
      /// Builds a manager for the same scenario and adds clones straight into its list. This skips
      /// Add, so the clones get no DependencyChanged wiring and no Changed event is raised.
      /// </summary>
      public object Clone()
         {
         EventsMgr newEventsMgr = new EventsMgr(_scenario);
         HexSimEvent newEvent;
         foreach (HexSimEvent srcEvent in _sequence)
            {
            // Clone the source event.
            newEvent = (HexSimEvent)srcEvent.Clone();
            // And so far every event has the same name as its source.
            newEvent.Name = srcEvent.Name;
            newEventsMgr._sequence.Add(newEvent);
            }
         return newEventsMgr;
         }

      /// <summary>
      /// 
      /// <remarks>Controlled from the Scenario, this adjusts all event range settings
      /// including their hectare size limits to the size set by the WSMgr.Gridsize.</remarks>
      /// </summary>
      private void wsm_GridChanged( object sender, EventArgs e )
         {
         double hex_a = this._scenario.WSMgr.HexagonHectares;
         foreach (HexSimEvent ev in this.Sequence)
            {
            if (ev is IRangeCopiable)
               {
               IRangeCopiable iRange = (IRangeCopiable)ev;
               RangeParameters rp = iRange.RangeData;
               if (rp != null)
                  {
                  if (rp.MaxRangeHectares < hex_a)
                     {
                     rp.MaxRangeHectares = hex_a;
                     }
                  }
               }
            }
         }

      /// <summary>
      /// 
      /// <remarks>Events participate in a dependency chain.  A change in a
      /// is a change requiring application save.</remarks>
      /// </summary>
      private void Handle_Event_DependencyChanged( object sender, EventArgs e )
         {
         OnChanged(new EventArgs());
         }

      /// <summary>
      /// The event is first built with an empty name, then given a name of the form "New event N"
      /// that no other event in this list uses. XmlKey is set to that same name.
      /// </summary>
      public HexSimEvent ConstructNewHexSimEvent( Type evType, string popName )
         {
         HexSimEvent newev = this.ConstructNewHexSimEvent(evType, "", popName);
         // Replacing name at this point...ensures we are going to have unique name, not simply unique key.
         this.SetUniqueName(newev, "New event");
         newev.XmlKey = newev.Name;
         return newev;
         }

      /// <summary>
      /// Requires evType to have a public (string, Scenario, PopParameters) constructor. An unknown
      /// population gives a null PopParameters. Any failure, including a missing constructor, is
      /// caught and returns null, and the formatted message is dropped.
      /// </summary>
      public HexSimEvent ConstructNewHexSimEvent( Type evType, string evName, string popName )
         {
         HexSimEvent newev = null;
         try
            {
            PopParameters popParams = null;
            if (_scenario.PopParams.Contains(popName))
               {
               popParams = _scenario.PopParams[popName];
               }
            Type[] paramTypes = new Type[] { typeof(String), typeof(Scenario), typeof(PopParameters) };
            ConstructorInfo methodInfo = evType.GetConstructor(paramTypes);
            newev = (HexSimEvent)methodInfo.Invoke(new Object[] { evName, _scenario, popParams });
            }
         catch (Exception ex)
            {
            string s = string.Format("ConstructNewHexSimEvent: {0}", ex.Message);
            }

         if (newev != null)
            {
            newev.TheScenario = this.TheScenario;
            }
         return newev;
         }

      /// <summary>
      /// Throws HexSimException when the population is unknown. Otherwise, for a terrestrial
      /// population, it inserts a permanent initialization Move event, set to timestep 1, before
      /// the first non-permanent event.
      /// </summary>
      public void CreatePopulationRequiredEvents( string popName )
         {
         if (!_scenario.PopParams.Contains(popName))
            {
            string msg = string.Format("Population \"{0}\" not found.", popName);
            throw new HexSimException(msg);
            }

         PopParameters popParms = _scenario.PopParams[popName];
         // Aquatic populations start on their network's reaches; Move takes terrestrial ones only.
         if (popParms.PopType == PopParameters.PopulationType.aquatic)
            return;

         // Create the "Initialization of all Characteristics" event that must always precede event 0.
         string initName = string.Format("Initialization {0}", popParms.Name);
         Move initEv = new Move(initName, TheScenario, popParms);
         initEv.Timestep = 1;
         initEv.Permanent = true;
         initEv.DisplayColor = Color.Black;
         initEv.SetForInitialization();

         // Determine where this event should be placed in chain.
         // We'd like to add AFTER any match-palette events (i.e., rangeparameter events).
         int initIdx = GetFirstMainIndex();
         if (initIdx == -1)
            {
            initIdx = 0;
            }

         InsertBefore(initIdx, initEv);
         }

      /// <summary>
      /// The matches are collected first and removed afterwards, because calling Remove inside the
      /// foreach would change _sequence while it is being enumerated. Only permanent events of the
      /// named population are removed.
      /// </summary>
      public void DeletePopulationRequiredEvents( string popName )
         {
         // A population is being deleted.  Any required events must also be deleted.
         List<HexSimEvent> delEvents = new List<HexSimEvent>();
         foreach (HexSimEvent ev in _sequence)
            {
            // Is this a permanent event associated with the deleted population?
            if (ev.Population != null && ev.Permanent && (ev.Population.Name == popName))
               {
               delEvents.Add(ev);
               }
            }

         foreach (HexSimEvent ev in delEvents)
            {
            this.Remove(ev);
            }
         }

      /// <summary>
      /// Only events that belong to this scenario are copied; anything else returns null. The copy
      /// gets a "Copy (N) of ..." name, and its spatial references are registered before it is
      /// inserted.
      /// </summary>
      public HexSimEvent HexSimEventCopy( HexSimEvent pEvent )
         {
         HexSimEvent newEvent = null;

         // Clone the event?
         if (pEvent != null && pEvent.TheScenario == this.TheScenario)
            {
            newEvent = (HexSimEvent)pEvent.Clone();
            }

         // This is the name we'll use FINAL!
         if (newEvent != null)
            {
            SetUniqueCopyName(newEvent, pEvent.Name);

            this.TheScenario.UpdateSpatialReferences(newEvent, true);

            // Where is old event in chain?  
            int oldIdx = this.Sequence.IndexOf(pEvent);
            // If the source is not in this list, index 0 is used, which InsertInMainBefore then
            // clamps to the start of the main region.
            if (oldIdx < 0)
               {
               oldIdx = 0;
               }

            // Insert at old index - insure we put it in the right spot in main area.
            this.InsertInMainBefore(oldIdx, newEvent);
            }
         return newEvent;
         }

      /// <summary>
      /// Every event in the list must carry this scenario and the DependencyChanged subscription.
      /// Remove and XMLInitialization detach that subscription again.
      /// </summary>
      public void Add( HexSimEvent element )
         {
         element.TheScenario = this.TheScenario;
         element.DependencyChanged += new HexSimEvent.DependencyChangedEventHandler(Handle_Event_DependencyChanged);
         _sequence.Add(element);
         OnChanged(new EventArgs());
         }

      /// <summary>
      /// Returns "Find" result
      /// </summary>
      public HexSimEvent Find( Type evType, string name )
         {
         foreach (HexSimEvent ev in _sequence)
            {
            if (ev.GetType() == evType)
               {
               if (ev.Name == name || ev.XmlKey == name)
                  {
                  return ev;
                  }
               }
            }
         return null;
         }

      public HexSimEvent Find( string qualifiedName )
         {
         foreach (HexSimEvent ev in _sequence)
            {
            if (ev.QualifiedName == qualifiedName)
               {
               return ev;
               }
            }
         return null;
         }

      /// <summary>
      /// Clamps the target into the main region [first, last+1], so the new event never lands among
      /// the leading or trailing permanent events. Because of the earlier guard, a negative target
      /// ends up at the first main index.
      /// </summary>
      public void InsertInMainBefore( int targetIndex, HexSimEvent element )
         {
         int tgtIdx = (targetIndex < 0) ? 0 : targetIndex;

         // Bottoms are main.
         int firstIdx = GetFirstMainIndex();
         // No main?  Just add it.
         if (firstIdx < 0)
            {
            this.Add(element);
            return;
            }

         // Move it to the top if targeted above main.
         tgtIdx = (targetIndex < firstIdx) ? firstIdx : targetIndex;

         // Tops are not main.
         int lastIdx = GetLastMainIndex();
         tgtIdx = (tgtIdx > lastIdx) ? lastIdx : tgtIdx;

         this.InsertBefore(tgtIdx, element);
         }

      /// <summary>
      /// The order below matters. Handlers are detached and the event is taken off the list before
      /// its Population and TheScenario are cleared. This stops later event teardown from reaching
      /// a population that may already have left the scenario. Events not in the list are ignored.
      /// </summary>
      public void Remove( HexSimEvent pEvent )
         {
         if (!this.Contains(pEvent))
            return;

         pEvent.UnwireEvents();
         pEvent.DependencyChanged -= new HexSimEvent.DependencyChangedEventHandler(Handle_Event_DependencyChanged);
         _sequence.Remove(pEvent);
         // Event is going away, it can no longer be dependent on a population.
         // Disable event destructors from doing this for us as the population
         // may not be "in scenario" at event destruction time.
         pEvent.Population = null;
         pEvent.TheScenario = null;
         // This call is made after TheScenario was set to null on the event, so it uses this
         // manager's scenario reference.
         this.TheScenario.UpdateSpatialReferences(pEvent, false);
         pEvent.CallDeleted();

         if (pEvent is PersistHexmap)
            {
            // Update scenario's persist hex map reference list
            this._scenario.RemovePersistantDataReference(((PersistHexmap)pEvent).HexmapName);
            OnPersistHexmapChanged(new EventArgs());
            }

         if (pEvent is PersistStreamProperty)
            {
            // Update scenario's persist stream property reference list
            this._scenario.RemovePersistantStreamDataReference(((PersistStreamProperty)pEvent).StreamPropertyName);
            OnPersistStreamPropertyChanged(new EventArgs());
            }
         OnChanged(new EventArgs());
         }

      public bool Contains( HexSimEvent ev )
         {
         foreach (HexSimEvent thisEvent in _sequence)
            {
            if (ev == thisEvent)
               {
               return true;
               }
            }
         return false;
         }

      /// <summary>
      /// Starts from HexSimEvent.IsValidName and adds an error when another event of the same type
      /// already uses the name. If the clash is only with an XmlKey, the message explains that
      /// saving will free the name.
      /// </summary>
      public MethodResult IsValidNewName( Type evType, string newName )
         {
         MethodResult result = HexSimEvent.IsValidName(newName);
         HexSimEvent conflictEvent = this.Find(evType, newName);
         if (result && conflictEvent != null)
            {
            StringBuilder sb = new StringBuilder();
            if (conflictEvent.Name == newName)
               {
               sb.AppendFormat("{0} event named \"{1}\" already exists.",
                  AttributeUtils.GetDescription(evType),
                   newName);
               }
            else
               {
               sb.AppendFormat("{0} event named \"{1}\" already exists in XML.\nSaving the scenario will allow this name to be used.",
                  AttributeUtils.GetDescription(evType),
                   newName);
               }
            result.SetStatus(MethodResult.FailLevel.Error, sb.ToString());
            }
         return result;
         }

      /// <summary>
      /// Depth-first search for the nested EventGroup manager whose list directly holds ev. Groups
      /// at each level are checked before their children. Returns null if ev is not found.
      /// </summary>
      private EventsMgr FindEventGroupEventsManager( EventsMgr mgr, HexSimEvent ev )
         {
         // first check to see if this event is in this list...
         List<EventGroup> egList = new List<EventGroup>();
         foreach (HexSimEvent testEv in mgr.Sequence)
            {
            if (testEv is EventGroup)
               {
               if (((EventGroup)testEv).EventList.Sequence.Contains(ev))
                  {
                  return ((EventGroup)testEv).EventList;
                  }
               else
                  {
                  // save as place to loop through later...
                  egList.Add((EventGroup)testEv);
                  }
               }
            }

         // see if we need to go deeper...
         foreach (EventGroup eg in egList)
            {
            EventsMgr testMgr = FindEventGroupEventsManager(eg.EventList, ev);
            if (testMgr != null)
               {
               return testMgr;
               }
            }
         return null;
         }

      /// <summary>
      /// Tries "root 0", "root 1", and so on, until no event in this list has that name. Only Name
      /// is compared, so a clash with an XmlKey is not detected.
      /// </summary>
      public void SetUniqueName( HexSimEvent pEvent, string rootName )
         {
         string fmt = "{0} {1}";
         int idx = 0;
         pEvent.Name = string.Format(fmt, rootName, idx);
         // assume name not unique
         bool isUnique = false;

         while (!isUnique)
            {
            // Look for conflicting name;
            bool hasConflict = false;
            foreach (HexSimEvent ev in this._sequence)
               {
               if (ev.Name == pEvent.Name)
                  {
                  // We have a conflict, no longer safe to assume that name is unique.
                  hasConflict = true;
                  }
               }

            if (hasConflict)
               {
               // Pick another name and try again.
               pEvent.Name = string.Format(fmt, rootName, ++idx);
               }
            else
               {
               isUnique = true;
               }
            }
         }

      /// <summary>
      /// If the event is not in this list, the rename is first passed on to every nested EventGroup
      /// list. It is then applied here only if the name passes validation against this list.
      /// Changed is raised before Renamed, and Renamed carries the old and new qualified names.
      /// </summary>
      public MethodResult Rename( HexSimEvent pEvent, string newName )
         {
         MethodResult result = this.IsValidNewName(pEvent.GetType(), newName);
         string oldName = pEvent.QualifiedName;
         // Are we in a group that might have this event?
         if (!this.Sequence.Contains(pEvent))
            {
            foreach (HexSimEvent ev in this.Sequence)
               {
               if (ev is EventGroup)
                  {
                  ((EventGroup)ev).EventList.Rename(pEvent, newName);
                  }
               }
            }
         try
            {
            if (result)
               {
               pEvent.Name = newName;
               this.OnChanged(new EventArgs());
               this.OnRenamed(new SpatialRenamedEventArgs(oldName, pEvent.QualifiedName));
               }
            }
         catch (Exception e)
            {
            result.Status = false;
            result.Text = e.ToString();
            }
         return result;
         }

      public MethodResult MoveEventUp( int eventIdx )
         {
         return this.ChangeEventPosition(eventIdx, true);
         }

      public MethodResult MoveEventDown( int eventIdx )
         {
         return this.ChangeEventPosition(eventIdx, false);
         }

      /// <summary>
      /// Looks the event up by qualified name. newIndex is not clamped, so an index past the shrunk
      /// list throws, and the permanent or main regions are not enforced. No Changed event is
      /// raised.
      /// </summary>
      public MethodResult MoveEvent( string eventName, int newIndex )
         {
         int index = this.GetEventIndex(eventName);
         if (index >= 0)
            {
            HexSimEvent currentEvent = _sequence[index];
            _sequence.RemoveAt(index);
            _sequence.Insert(newIndex, currentEvent);
            return new MethodResult(true);
            }
         else
            {
            return new MethodResult(false, "Cannot Find Event");
            }
         }

      /// <summary>
      /// Returns 0 when no event implements IHaveMatrices.
      /// </summary>
      public int GetMaxMatrixCount()
         {
         int maxMatrixCount = 0;

         foreach (HexSimEvent pEvent in this.Sequence)
            {
            IHaveMatrices matrixEvent = pEvent as IHaveMatrices;
            if ((matrixEvent != null) && (maxMatrixCount < matrixEvent.MatrixCount))
               {
               maxMatrixCount = matrixEvent.MatrixCount;
               }
            }
         return maxMatrixCount;
         }

      /// <summary>
      /// When allowNull is false, events whose RangeData is null are left out. Events in nested
      /// groups are included, in depth-first order.
      /// </summary>
      public List<HexSimEvent> GetRangeSources( bool allowNull )
         {
         List<HexSimEvent> rangeSources = new List<HexSimEvent>();
         this.GetRangeSources(this.Sequence, rangeSources, allowNull);
         return rangeSources;
         }

      /// <summary>
      /// 
      /// <remarks>Recursively get range sources.  Does event groups.</remarks>
      /// </summary>
      private void GetRangeSources( List<HexSimEvent> sequence, List<HexSimEvent> rangeSources, bool allowNull )
         {
         foreach (HexSimEvent ev in sequence)
            {
            if (ev is IRangeCopiable)
               {
               if (allowNull)
                  {
                  rangeSources.Add(ev);
                  }
               else
                  {
                  if (((IRangeCopiable)ev).RangeData != null)
                     {
                     rangeSources.Add(ev);
                     }
                  }
               }
            if (ev is EventGroup)
               {
               // recursive
               this.GetRangeSources(((EventGroup)ev).EventList.Sequence, rangeSources, allowNull);
               }
            }
         }

      /// <summary>
      /// The old events are unhooked before the list is cleared, so they no longer raise Changed on
      /// this manager. Spatial references are updated only after every event is loaded, so
      /// references between events can resolve. popNodeList is not read.
      /// </summary>
      public void XMLInitialization( XmlNodeList nodeList, XmlNodeList popNodeList )
         {
         // Clean events of this manager.
         foreach (HexSimEvent ev in _sequence)
            {
            ev.DependencyChanged -= new HexSimEvent.DependencyChangedEventHandler(Handle_Event_DependencyChanged);
            ev.UnwireEvents();
            }
         _sequence.Clear();
         // Add events from XML node list.
         foreach (XmlNode evNode in nodeList)
            {
            this.XMLAdd(evNode);
            }

         // For each event being loaded, try to update all local/global/spatial references to generators/accumulators.
         foreach (HexSimEvent ev in this.Sequence)
            {
            this.TheScenario.UpdateSpatialReferences(ev, true);
            }
         }

      /// <summary>
      /// Each event writes its own elements. This method always returns true.
      /// </summary>
      public bool XMLOutput( XmlTextWriter xmlw )
         {
         foreach (HexSimEvent pEvent in this.Sequence)
            {
            pEvent.XMLOutput(xmlw);
            }
         return true;
         }
      #endregion

      // Some methods below this line are added for consistency with Workspace Manager
      // to provide maximum code re-use.
      #region Workspace Manager interface extension

      /// <summary>
      /// 
      /// <remarks>The EventsMgr and WSM both have a change handler.  From the WSM, 
      /// this is a notification event - time to start over - our dependencies are changed.
      /// </remarks>
      /// </summary>
      public void BroadcastHexSimEventChanged()
         {
         this.OnChanged(new EventArgs());
         }

      public void BroadcastPersistHexmapChanged()
         {
         OnPersistHexmapChanged(new EventArgs());
         }

      public void BroadcastPersistStreamPropertyChanged()
         {
         OnPersistStreamPropertyChanged(new EventArgs());
         }

      #endregion

      /// <summary>
      /// Events that carry matrices must either have exactly 1 matrix or match the largest count.
      /// For example, with counts {1, 5, 5} all pass, while {3, 5} flags the 3. A count of 0 or
      /// less is always flagged.
      /// </summary>
      public MethodResult ValidForSimulation()
         {
         MethodResult finalResult = new MethodResult(true);
         // Make sure there are events to be carried out.
         if (this.Sequence.Count < 1)
            {
            finalResult.Status = false;
            finalResult.Text = "\nThe Event Sequence is Empty.";
            return finalResult;
            }

         PopParametersMgr popMgr = _scenario.PopParams;
         StringBuilder sb = new StringBuilder();

         int maxMatrixCount = this.GetMaxMatrixCount();
         string prependFormat = "\n{0} event \"{1}\"";

         foreach (HexSimEvent ev in this.Sequence)
            {
            MethodResult result = ev.ValidForSimulation(popMgr);
            if (!result)
               {
               result.Text = "\n" + result.Text;
               }
            finalResult.AND(result);

            IHaveMatrices iMatrices = ev as IHaveMatrices;
            if (iMatrices != null)
               {
               string evDesc = AttributeUtils.GetDescription(ev);
               // INftm > 1 (indicating a stochastic presence) and INFTM <> max(INFTM over all events (m))  => error
               if (iMatrices.MatrixCount <= 0 || (iMatrices.MatrixCount > 1 && iMatrices.MatrixCount != maxMatrixCount))
                  {
                  sb.AppendFormat(prependFormat, evDesc, ev.Name);
                  }
               }
            }

         if (sb.Length > 0)
            {
            string msg = "\nHexSim events incorporating explicit stochasticity must have identical numbers of stochastic elements.\nThe following events violate this policy:";
            sb.Insert(0, msg);
            // The per-event failure text collected so far is appended after the
            // stochastic-mismatch list, because SetStatus replaces the text.
            sb.AppendFormat("\n{0}\n", finalResult.Text);
            finalResult.SetStatus(MethodResult.FailLevel.Error, sb.ToString());
            }

         if (!finalResult)
            {
            finalResult.Text = string.Format("\nHexSim Event error(s):\n{0}", finalResult.Text);
            }

         return finalResult;
         }

      /// <summary>
      /// Tries "Copy (1) of X", then "Copy (2) of X", and so on. XmlKey is kept equal to Name so
      /// the copy cannot be matched through its source's key.
      /// </summary>
      private void SetUniqueCopyName( HexSimEvent pEvent, string originalName )
         {
         string fmt = "Copy ({0}) of {1}";
         int idx = 1;
         // assume name not unique
         bool isUnique = false;
         pEvent.Name = string.Format(fmt, idx, originalName);
         pEvent.XmlKey = pEvent.Name;

         while (!isUnique)
            {
            // Look for conflicting name;
            bool hasConflict = false;
            foreach (HexSimEvent ev in this._sequence)
               {
               if (ev.Name == pEvent.Name)
                  {
                  // We have a conflict, no longer safe to assume that name is unique.
                  hasConflict = true;
                  }
               }

            if (hasConflict)
               {
               // Pick another name and try again.
               pEvent.Name = string.Format(fmt, ++idx, originalName);
               pEvent.XmlKey = pEvent.Name;
               }
            else
               {
               isUnique = true;
               }
            }
         }

      /// <summary>
      /// Does the same wiring as Add but places the event at targetIndex. It performs no region
      /// check, so callers must choose the index.
      /// </summary>
      private void InsertBefore( int targetIndex, HexSimEvent element )
         {
         element.TheScenario = this.TheScenario;
         element.DependencyChanged += new HexSimEvent.DependencyChangedEventHandler(Handle_Event_DependencyChanged);
         _sequence.Insert(targetIndex, element);
         OnChanged(new EventArgs());
         }

      /// <summary>
      /// Index of the first non-permanent event, or Count when there is none.
      /// </summary>
      private int GetFirstMainIndex()
         {
         for (int i = 0; i < _sequence.Count; ++i)
            {
            if (!this[i].Permanent)
               {
               return i;
               }
            }
         return _sequence.Count;
         }

      /// <summary>
      /// 
      /// <remarks>Note:  this is NOT the LAST index - returns one beyond
      /// the "last" index.  This is in accordance with our performing
      /// INSERT's.</remarks>
      /// </summary>
      private int GetLastMainIndex()
         {
         for (int i = _sequence.Count; i > 0; --i)
            {
            if (!this[i - 1].Permanent)
               {
               return i;
               }
            }
         return _sequence.Count;
         }

      private int GetEventIndex( string eventName )
         {
         for (int idx = 0; idx < _sequence.Count; ++idx)
            {
            if (this[idx].QualifiedName == eventName)
               {
               return idx;
               }
            }
         return -1;
         }

      /// <summary>
      /// Moves one position up or down. It refuses indexes out of range, permanent events, and
      /// moves that would cross the first main index (up) or the one-past-last main index (down).
      /// </summary>
      private MethodResult ChangeEventPosition( int eventIdx, bool up )
         {
         MethodResult result = new MethodResult(true);

         // Check for sanity.
         result.Status = (eventIdx >= 0) && (eventIdx < Sequence.Count);
         if (!result)
            {
            result.Text = string.Format("Index value={0} : out of range", eventIdx);
            return result;
            }

         HexSimEvent pEvent = this[eventIdx];

         result.Status = !pEvent.Permanent;
         if (!result)
            {
            result.Text = "The position of \"" + pEvent.QualifiedName + "\" cannot be changed.";
            return result;
            }

         // Check for movement out of main.
         int newIdx = up ? this.GetFirstMainIndex() : this.GetLastMainIndex();
         // Moving down requires eventIdx < last-1. For example, with main region 2..4,
         // GetLastMainIndex returns 5, so an event at 4 cannot move down.
         result.Status = up ? ((eventIdx > 0) && (eventIdx > newIdx)) : ((eventIdx < (this.Sequence.Count - 1)) 
            && (eventIdx < newIdx - 1));
         if (!result)
            {
            result.Text = "Cannot move \"" + pEvent.QualifiedName + "\" out of main region.";
            return result;
            }

         //Swap
         int otherIdx = up ? eventIdx - 1 : eventIdx + 1;
         result = this.SwapSequenceItems(eventIdx, otherIdx);
         return result;
         }

      /// <summary>
      /// Equal indices count as a failure, so callers see Status false even though nothing is
      /// wrong.
      /// </summary>
      private MethodResult SwapSequenceItems( int i, int j )
         {
         MethodResult mr = new MethodResult(false);

         int count = _sequence.Count;
         if (i == j)
            {
            mr.Text = "Swap indices are equal - no action required.";
            return mr;
            }

         if ((i < 0) || (i >= count) || (j < 0) || (j >= count))
            {
            mr.Text = "Index out of range - no swap performed.";
            }
         else
            {
            HexSimEvent ev = _sequence[i];
            _sequence[i] = _sequence[j];
            _sequence[j] = ev;
            mr.Status = true;
            }
         return mr;
         }

      /// <summary>
      /// The event element's first child is the type-specific element, and its tag chooses the
      /// subtype through each subtype's static XmlElementName. A missing timing attribute becomes
      /// -1. An unknown tag is skipped without an error.
      /// </summary>
      private void XMLAdd( XmlNode evNode )
         {
         XmlNode node = evNode.FirstChild;
         if (node == null)
            {
            throw (new HexSimException("Empty <event> element!"));
            }

         HexSimEvent newEv = null;
         bool evtOff = XMLutil.GetAttributeAsBool(evNode, "eventOff", false);
         int ts = XMLutil.GetAttributeAsInt32(evNode, "timestep", -1);
         int its = XMLutil.GetAttributeAsInt32(evNode, "initialTimestep", -1);
         int fts = XMLutil.GetAttributeAsInt32(evNode, "finalTimestep", -1);
         int prd = XMLutil.GetAttributeAsInt32(evNode, "period", -1);
         int prds = XMLutil.GetAttributeAsInt32(evNode, "periodSteps", -1);

         string evRootName = node.Name;
         if (newEv == null)
            {
            List<Type> types = HexSimEvent.GetEventSubTypes();
            foreach (Type t in types)
               {
               // Every subtype returned must declare a static XmlElementName and a public
               // parameterless constructor, otherwise this throws.
               PropertyInfo pi = t.GetProperty("XmlElementName");
               string value = (string)pi.GetValue(null, null);
               if (value == evRootName)
                  {
                  ConstructorInfo ci = t.GetConstructor(Type.EmptyTypes);
                  newEv = (HexSimEvent)ci.Invoke(null);
                  }
               }
            }

         if (newEv != null)
            {
            newEv.TheScenario = this.TheScenario;
            newEv.XMLInitialization(node);

            // Aging is deprecated type.  Automatically convert to accumulate.
            if (newEv is Aging)
               {
               newEv = this.ConvertAgingToAccumulate((Aging)newEv);
               }
            // The timing attributes are applied after the Aging conversion so that the replacement
            // event keeps them.
            newEv.EventOff = evtOff;
            newEv.Timestep = ts;
            newEv.InitialTimestep = its;
            newEv.FinalTimestep = fts;
            newEv.Period = prd;
            newEv.PeriodSteps = prds;

            this.Add(newEv);
            }
         }

      /// <summary>
      /// 
      /// <remarks>Automatic conversion of deprecated "Aging" event to an "Accumulate"
      /// event.</remarks>
      /// </summary>
      private Accumulate ConvertAgingToAccumulate( Aging ev )
         {
         Accumulate newEv = null;

         if (ev != null)
            {
            // Create an description that tells users our event is automatically created.
            StringBuilder sb = new StringBuilder();

            sb.Append("Automatically changed from Aging to Accumulate event");
            sb.Append(System.Environment.NewLine);
            sb.AppendFormat(" on {0}", DateTime.Now);
            sb.AppendFormat(" by HexSim {0}.", HexSimVersion.Inst.Full);
            sb.Append(System.Environment.NewLine);

            sb.AppendFormat("This event is functionally-identical", new object[0]);
            sb.AppendFormat(" to the original \"{0}\" event.", ev.QualifiedName);
            if (!String.IsNullOrEmpty(ev.Description))
               {
               sb.Append(System.Environment.NewLine);
               sb.Append(System.Environment.NewLine);

               sb.Append("--- Original event's comments below this line ---");
               sb.Append(System.Environment.NewLine);
               sb.Append(ev.Description);
               }

            // Create the replacement event.
            newEv = new Accumulate(ev.Name, ev.TheScenario, ev.Population);
            newEv.Description = sb.ToString();
            UpdaterFunction uf = new IncrementUpdaterFunction(newEv);
            uf.TargetAccumulatorName = ev.AccumulatorName;
            uf.SetParameter(0, 1.0f);
            newEv.Updaters.Add(uf);
            }
         return newEv;
         }
      }
   }
