/*
 * Holds the name of one spatial data series, its series type and an active flag, and keeps the
 * scenario's workspace references in step when that name changes. The scenario-aware SetSeriesName
 * releases the old name's reference and takes one on the new name, then the one-argument overload
 * stores the name and raises SeriesNameChanged. Assign, Clear and SeriesRenameUpdate adjust the
 * same references by other routes. Names that the scenario holds as persistent data or persistent
 * stream data references are skipped, or removed through the scenario's persistent calls. The
 * validation methods check the name against the scenario workspace's manager for the series type.
 */
using System;
using System.Xml;

namespace HexSimDomain
{
    public class SpatialDataSource : ICloneable
    {
        #region Data Members
        public delegate void SeriesNameChangedHander(object sender, DependencyChangedEventArgs e);
        public event SeriesNameChangedHander SeriesNameChanged;
        /// <summary>
        /// Raises SeriesNameChanged only when a handler is subscribed; a new instance and every
        /// clone start with none.
        /// </summary>
        protected virtual void OnSeriesNameChanged(DependencyChangedEventArgs e)
        {
            if (SeriesNameChanged != null)
            {
                SeriesNameChanged(this, e);
            }
        }

        /// <summary>
        /// Picks the series manager and the reference kind in each scenario call below.
        /// </summary>
        SeriesType _seriesType;
        public SeriesType SeriesType
        {
            set
            {
                _seriesType = value;
            }
            get
            {
                return _seriesType;
            }
        }

        /// <summary>
        /// "name space component"
        /// </summary>
        string _seriesName;
        /// <summary>
        /// Read-only from outside; inside this class the name changes only through SetSeriesName,
        /// Clear, Assign, SeriesRenameUpdate and XMLInitialization.
        /// </summary>
        public string SeriesName
        {
            get
            {
                return _seriesName;
            }
        }

        bool _active;
        public bool IsActive
        {
            set
            {
                _active = value;
            }
            get
            {
                return _active;
            }
        }
        #endregion Data Members

        #region Constructors
        public SpatialDataSource(SeriesType seriesType)
        {
            // Persisted and PersistedStreamData become HexMap, so the parameterless constructor,
            // which passes Persisted, gives a HexMap source; any other type is kept, and Persisted
            // can still be set later through the SeriesType setter.
            _seriesType = seriesType == SeriesType.Persisted || seriesType == SeriesType.PersistedStreamData ? SeriesType.HexMap : seriesType;
            // Starts with an empty name, which ValidSpatialDataSource treats as unspecified.
            SetSeriesName("");
            _active = true;
        }
        public SpatialDataSource()
            : this(SeriesType.Persisted)
        {
        }
        /// <summary>
        /// The clone starts without SeriesNameChanged subscribers: MemberwiseClone copies the
        /// delegate field, and the original's subscribers are its owner's handlers, so each owner
        /// subscribes its clone's handler itself.
        /// </summary>
        public virtual Object Clone()
        {
            SpatialDataSource newObject = (SpatialDataSource)this.MemberwiseClone();
            newObject.SeriesNameChanged = null;

            return newObject;
        }
        /// <summary>
        /// Copies the source's name and active flag onto the target after moving the scenario
        /// reference from the target's name to the source's name. It returns an Error result,
        /// changing nothing, when the two series types differ, the scenario is null or the
        /// workspace has no manager for the type. The target's name field is written directly, so
        /// the target raises no SeriesNameChanged.
        /// </summary>
        public static MethodResult Assign(SpatialDataSource sdTarget, SpatialDataSource sdSource, Scenario theScenario)
        {
            MethodResult mrtest = new MethodResult(true);
            if (sdTarget.SeriesType != sdSource.SeriesType)
            {
                mrtest.SetStatus(MethodResult.FailLevel.Error,
                         "Cannot assign SpatialDataSource: series type mismatch.");
                return mrtest;
            }
            if (theScenario == null)
            {
                mrtest.SetStatus(MethodResult.FailLevel.Error,
                         "Cannot assign SpatialDataSource: missing scenario.");
                return mrtest;
            }
            SeriesType currentSeriesType = sdSource.SeriesType;  //setSeriesName may change it so use current value consistently
            ISpatialSeriesManager srcMgr = theScenario.WSMgr.GetManager(currentSeriesType);
            if (srcMgr == null)
            {
                mrtest.SetStatus(MethodResult.FailLevel.Error,
                         "Cannot assign SpatialDataSource: missing series manager.");
                return mrtest;
            }
            // Adds a reference for the source name only when the manager holds that name and it is
            // not already a persistent data reference (Persisted type) or persistent stream data
            // reference (StreamNetwork type); other types face only the Contains check.
            if (currentSeriesType != SeriesType.Persisted || !theScenario.HasPersistantDataReference(sdSource.SeriesName))
            {
                if (currentSeriesType != SeriesType.StreamNetwork || !theScenario.HasPersistantStreamDataReference(sdSource.SeriesName))
                {
                    if (srcMgr.Contains(sdSource.SeriesName))
                    {
                        theScenario.AddReference(sdSource.SeriesName, currentSeriesType); //source name spacecomponents reference
                    }
                }
            }
            // The target's old name is released under the same guards, after the source name was
            // added, so when both names are equal the add comes before the remove.
            if (currentSeriesType != SeriesType.Persisted || !theScenario.HasPersistantDataReference(sdTarget.SeriesName))
            {
                if (currentSeriesType != SeriesType.StreamNetwork || !theScenario.HasPersistantStreamDataReference(sdTarget.SeriesName))
                {
                    if (srcMgr.Contains(sdTarget.SeriesName))
                    {
                        theScenario.RemoveReference(sdTarget.SeriesName, currentSeriesType);
                    }
                }
            }
            sdTarget._active = sdSource._active;
            sdTarget._seriesName = sdSource._seriesName; //no sdTarget is a copy of sdSource so don't change scenario!
            return mrtest;
        }
        /// <summary>
        /// Drops what the scenario holds for the current name, then empties the name. A persistent
        /// data or persistent stream data reference of the matching type is removed through its own
        /// call; otherwise RemoveReference runs without a Contains check. With a null scenario or
        /// no manager only the name is cleared, and SeriesNameChanged is raised in every case.
        /// </summary>
        public void Clear(Scenario theScenario)
        {
            if (theScenario != null)
            {
                ISpatialSeriesManager myMgr = theScenario.WSMgr.GetManager(_seriesType);
                if (myMgr != null)
                {
                    if (_seriesType == SeriesType.Persisted && theScenario.HasPersistantDataReference(_seriesName))
                    {
                        theScenario.RemovePersistantDataReference(_seriesName);
                    }
                    else if (_seriesType == SeriesType.StreamNetwork && theScenario.HasPersistantStreamDataReference(_seriesName))
                    {
                        theScenario.RemovePersistantStreamDataReference(_seriesName);
                    }
                    else
                    {
                        theScenario.RemoveReference(_seriesName, _seriesType);
                    }
                }
            }
            SetSeriesName("");
        }
        /// <summary>
        /// Moves the scenario reference from the current name to the new one, skipping names that
        /// are persistent references of the matching kind, then stores the name. Nothing is
        /// released or added when the scenario is null, no manager exists or the name is unchanged.
        /// The final call still raises SeriesNameChanged in each of those cases. Example: "a" to
        /// "b" releases "a" and adds "b", each only if the manager holds it, then raises the event
        /// with old "a" and new "b".
        /// </summary>
        public void SetSeriesName(String newSeriesName, Scenario theScenario)
        {
            if (theScenario != null)
            {
                ISpatialSeriesManager myMgr = theScenario.WSMgr.GetManager(_seriesType);
                if (myMgr != null)
                {
                    if (_seriesName != newSeriesName)
                    {
                        if (!_seriesType.Equals(SeriesType.Persisted) || !theScenario.HasPersistantDataReference(_seriesName))
                        {
                            if (!_seriesType.Equals(SeriesType.StreamNetwork) || !theScenario.HasPersistantStreamDataReference(_seriesName))
                            {
                                if (myMgr.Contains(_seriesName))
                                {
                                    theScenario.RemoveReference(_seriesName, _seriesType);
                                }
                            }
                        }
                        if (!_seriesType.Equals(SeriesType.Persisted) || !theScenario.HasPersistantDataReference(newSeriesName))
                        {
                            if (!_seriesType.Equals(SeriesType.StreamNetwork) || !theScenario.HasPersistantStreamDataReference(newSeriesName))
                            {
                                if (myMgr.Contains(newSeriesName))
                                {
                                    theScenario.AddReference(newSeriesName, _seriesType);
                                }
                            }
                        }
                    }
                }
            }
            SetSeriesName(newSeriesName);
        }
        /// <summary>
        /// Stores the name without touching scenario references and raises SeriesNameChanged with
        /// the old and new names, even when they are equal.
        /// </summary>
        public void SetSeriesName(String newSeriesName)
        {
            String oldSeriesName = _seriesName;
            _seriesName = newSeriesName;
            OnSeriesNameChanged(new DependencyChangedEventArgs(ChangeType.SpatialDataChange, oldSeriesName, newSeriesName));
        }
        /// <summary>
        /// Only a source whose name equals oldName follows the rename, and the scenario reference
        /// for the current series type is renamed with it; no SeriesNameChanged is raised here.
        /// </summary>
        public void SeriesRenameUpdate(String oldName, String newName, Scenario theScenario)
        {
            if (_seriesName == oldName)
            {
                _seriesName = newName;
                if (theScenario != null)
                {
                    theScenario.RenameReference(oldName, newName, _seriesType);
                }
            }
        }
        #endregion Constructors

        #region XML
        /// <summary>
        /// Reads the name from the node's text and stores it with the scenario-free overload, so no
        /// references are taken; the event is still raised.
        /// </summary>
        public void XMLInitialization(XmlNode node)
        {
            String seriesName = XMLutil.GetString(node);
            SetSeriesName(seriesName);
        }
        /// <summary>
        /// Writes only the series name as element text; series type and active flag are not
        /// written, so on reading back they come from the constructor.
        /// </summary>
        public void XMLOutput(XmlTextWriter xmlw, String element)
        {
            xmlw.WriteStartElement(element);

            xmlw.WriteString(SeriesName);

            xmlw.WriteEndElement();
        }
        #endregion XML

        /// <summary>
        /// Example: an active source named "elev" gives SpatialDataSource: SeriesName="elev"
        /// IsActive=True.
        /// </summary>
        public String AsString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("SpatialDataSource:");
            sb.AppendFormat(" SeriesName=\"{0}\"", SeriesName);
            sb.AppendFormat(" IsActive={0}", IsActive);
            return sb.ToString();
        }

        /// <summary>
        /// Starts from success; a null scenario or missing manager sets an Error and returns at
        /// once. A non-empty name passes when the manager holds it, or, for Persisted and
        /// StreamNetwork types, when the scenario holds it as a persistent reference of that kind;
        /// otherwise the not-in-workspace failure is ANDed in. An empty name fails only when
        /// allowUnspecified is false.
        /// </summary>
        public MethodResult ValidSpatialDataSource(Scenario theScenario, bool allowUnspecified)
        {
            MethodResult mrtest = new MethodResult(true);
            if (theScenario == null)
            {
                mrtest.SetStatus(MethodResult.FailLevel.Error,
                          String.Format("Cannot validate {0} spatial data: missing scenario.", AttributeUtils.GetDescription(_seriesType)));
                return mrtest;
            }
            ISpatialSeriesManager myMgr = theScenario.WSMgr.GetManager(_seriesType);
            // A missing manager is recorded and the method returns at once.
            if (myMgr == null)
            {
                mrtest.SetStatus(MethodResult.FailLevel.Error,
                          String.Format("Cannot validate {0} spatial data: missing series manager.", AttributeUtils.GetDescription(_seriesType)));
                return mrtest;
            }
            if (_seriesName != "")
            {
                bool ok = myMgr.Contains(SeriesName);
                if (!ok && (_seriesType == SeriesType.Persisted))
                {
                    ok = theScenario.HasPersistantDataReference(_seriesName);
                }
                if (!ok && (_seriesType == SeriesType.StreamNetwork))
                {
                    ok = theScenario.HasPersistantStreamDataReference(_seriesName);
                }

                String msg = String.Format("{0} spatial data series name not in workspace.", AttributeUtils.GetDescription(_seriesType));
                mrtest.AND(new MethodResult(ok, "", msg));
            }
            else
            {
                if (!allowUnspecified)
                {
                    String msg = String.Format("{0} spatial data series cannot be left unspecified.", AttributeUtils.GetDescription(_seriesType));
                    mrtest.AND(new MethodResult(false, msg));
                }
            }
            return mrtest;
        }

        /// <summary>
        /// Same validation with an empty name counted as an error.
        /// </summary>
        public MethodResult ValidForSimulation(Scenario theScenario)
        {
            MethodResult mrtest = ValidSpatialDataSource(theScenario, false);
            return mrtest;
        }
    }
}
