/*
 * Defines a simulation event that holds a generator expression with save, scaling and
 * moving-window smoothing settings for a hexmap. The setters, XML loading and validation all keep
 * one interlock: preserve-sum smoothing excludes custom scaling. XMLInitialization rebuilds the
 * settings from element presence, and XMLOutput writes only the enabled sections, so a save
 * followed by a load restores the same on/off state. ValidEventSpecificParameters combines the
 * per-field checks, while the HexmapName setter, Clone and the HMMgr handlers adjust the
 * scenario's reference counts for the output name and the generator inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Generated Hexmap - builds a hexmap from a generator expression during the simulation and
    /// saves it under HexmapName. The hexmap twin of PersistStreamProperty.
    /// </summary>
    [Description("Generated Hexmap")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    [ControlType("HexSimGUI.PersistHexmapCtrl")]
    public class PersistHexmap : HexSimEvent, ICloneable, IMovingWindowData
    {
        /// <summary>
        /// Static XML element identifying string.
        /// </summary>
        public static string XmlElementName { get { return _xmlElementName; } }
        /// <summary>
        /// This value is also what EventName returns, so the event's name and its XML element name
        /// are always the same string.
        /// </summary>
        private static string _xmlElementName = "persistHexmapEvent";

        private string _hexmapName;
        private SpatialDataGenerator _generatorData;

        // Methods for smoothing and saving to hexmap.
        private int _saveFrequency;
        private float _scaleMin;
        private float _scaleMax;
        private bool _useScaling;

        // Params for moving window smoothing.
        private bool _useMovingWindow;
        private bool _movingWindowPreserveSum;
        private int _movingWindowIterations;
        private int _movingWindowRadius;
        private double _movingWindowThreshold;
        private HexMap.MovingWindowMethod _selectedMovingWindowMode;

        #region Constructors
        /// <summary>
        /// Public Constructor.
        /// </summary>
        /// <param name="name"> - name of the simulation's PersistHexmapEvent.</param>
        /// <param name="scenario"> - reference to global scenario data objects.</param>
        /// <param name="population"> - context for which to evaluate the event.</param>
        public PersistHexmap(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // The generator starts empty; it is filled later by XMLInitialization or through
            // GeneratorData.
            _generatorData = new SpatialDataGenerator();

            // Set through the field rather than HexmapName, since the default constructor passes a
            // null scenario and the property setter dereferences TheScenario.
            _hexmapName = "";

            // These defaults match the values XMLInitialization resets to when the matching
            // elements are absent.
            _useMovingWindow = false;
            _movingWindowPreserveSum = false;
            _movingWindowIterations = 1;
            _movingWindowRadius = 1;
            _movingWindowThreshold = 0;
            _selectedMovingWindowMode = HexMap.MovingWindowMethod.Mean;

            _useScaling = false;
            _scaleMin = 0;
            _scaleMax = 0;

            // Population stays null because IgnoresPopulation reports that this event takes no
            // population.
            Population = null;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PersistHexmap()
            : this(string.Empty, null, null)
        { }
        #endregion

        #region Event Overrides
        public override string EventName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// Identifies that assigning a population is invalid.
        /// </summary>
        public override bool IgnoresPopulation
        { get { return true; } }
        #endregion

        #region Public Event Properties
        /// <summary>
        /// Gets and Sets the Spatial Data Generator.
        /// </summary>
        public SpatialDataGenerator GeneratorData
        {
            get { return _generatorData; }
            set { _generatorData = value; }
        }

        /// <summary>
        /// Gets and Sets the generated hexmap name.
        /// </summary>
        public string HexmapName
        {
            get { return _hexmapName; }
            set
            {
                // The old name's reference is released before the new one is added, so the
                // scenario's count stays balanced. TheScenario must be non-null here.
                TheScenario.RemovePersistantDataReference(_hexmapName);

                _hexmapName = value;
                TheScenario.AddPersistantDataReference(_hexmapName);

                // call upon Scenario to broadcast the change
                TheScenario.Events.BroadcastPersistHexmapChanged();
            }
        }

        /// <summary>
        /// The setter accepts any value; ValidSaveFrequency enforces the range 0 to the scenario's
        /// step count.
        /// </summary>
        public int SaveFrequency
        {
            get { return _saveFrequency; }
            set { _saveFrequency = value; }
        }

        public float ScaleMin
        {
            get { return _scaleMin; }
            set { _scaleMin = value; }
        }

        public float ScaleMax
        {
            get { return _scaleMax; }
            set { _scaleMax = value; }
        }

        public bool UseScaling
        {
            get { return _useScaling; }
            set
            {
                // A request to turn scaling on is dropped while preserve-sum smoothing is active.
                _useScaling = IsUseScalingAllowed ? value : false;
            }
        }

        /// <summary>
        /// Scaling is blocked only when smoothing is on and preserves the sum. For example,
        /// _useMovingWindow true with _movingWindowPreserveSum true gives false, and any other
        /// combination gives true.
        /// </summary>
        public bool IsUseScalingAllowed
        {
            get { return (!_useMovingWindow || !_movingWindowPreserveSum); }
        }

        /// <summary>
        /// The setters below accept any value; their ValidMovingWindow* checks apply only while
        /// _useMovingWindow is true.
        /// </summary>
        public int MovingWindowIterations
        {
            get { return _movingWindowIterations; }
            set { _movingWindowIterations = value; }
        }

        public int MovingWindowRadius
        {
            get { return _movingWindowRadius; }
            set { _movingWindowRadius = value; }
        }

        public double MovingWindowThreshold
        {
            get { return _movingWindowThreshold; }
            set { _movingWindowThreshold = value; }
        }

        public HexMap.MovingWindowMethod SelectedMovingWindowMode
        {
            get { return _selectedMovingWindowMode; }
            set { _selectedMovingWindowMode = value; }
        }

        public bool MovingWindowPreserveSum
        {
            get { return _movingWindowPreserveSum; }
            set
            {
                // The field is stored before the scaling check so that OnDependencyChanged fires
                // with the final state of both flags.
                _movingWindowPreserveSum = value;

                // No scaling if Moving Window preserving sum.
                if (_movingWindowPreserveSum && _useScaling)
                    _useScaling = false;

                // notify listeners that this object has changed
                OnDependencyChanged(new EventArgs());
            }
        }

        public bool UseMovingWindow
        {
            get { return _useMovingWindow; }
            set
            {
                _useMovingWindow = value;

                // Turning smoothing off also clears preserve-sum, which re-allows scaling. Turning
                // it on leaves preserve-sum as it was.
                if (!_useMovingWindow)
                {
                    // This goes through the property rather than the field, so the
                    // dependency-changed notification is also raised.
                    MovingWindowPreserveSum = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns a clone of this PersistHexmap event.
        /// </summary>
        public override object Clone()
        {
            // Only the name, the generator and the save frequency are set explicitly here; every
            // other field is whatever base.Clone gives the copy.
            PersistHexmap clone = (PersistHexmap)base.Clone();

            // The field is assigned directly because the HexmapName setter would release a
            // reference for the clone's prior name and broadcast a change.
            clone._hexmapName = _hexmapName;
            // The clone carries the same hexmap name, so the scenario gets one more persistent
            // reference for it.
            TheScenario.AddPersistantDataReference(HexmapName);
            // The clone gets the result of GeneratorData.Clone() rather than this event's
            // generator reference.
            clone.GeneratorData = (SpatialDataGenerator)GeneratorData.Clone();
            clone._saveFrequency = _saveFrequency;

            return clone;
        }

        #region Event overloads
        /// <summary>
        /// Left empty because this event ignores populations.
        /// </summary>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
        }

        #region XML
        public override void XMLInitialization(XmlNode node)
        {
            // The base class reads the shared event settings before the elements specific to this
            // event are read.
            base.XMLInitialization(node);

            // The name is read into the field, not through the setter, so loading changes no
            // reference counts and broadcasts nothing.
            _hexmapName = XMLutil.GetString(node, "hexmapName");
            // generator data
            XmlNode phgNode = node["persistHexmapGenerator"];
            // An element that is missing or has no children leaves the generator with an empty
            // expression and no inputs.
            if (phgNode != null && phgNode.HasChildNodes)
            {
                GeneratorData.XMLInitialization(phgNode, true);
            }
            else
            {
                GeneratorData.SetGenerator("", new List<string>());
            }

            // If the element is absent, _saveFrequency keeps its current value and is not reset.
            if (node["saveFrequency"] != null)
                _saveFrequency = XMLutil.GetInt32(node, "saveFrequency");

            // Smoothing settings are reset first so that a reload starts from defaults rather than
            // from values left by an earlier load.
            _useMovingWindow = false;
            _movingWindowPreserveSum = false;
            _selectedMovingWindowMode = HexMap.MovingWindowMethod.Mean;
            _movingWindowIterations = 1;
            _movingWindowRadius = 1;
            _movingWindowThreshold = 0;

            if (node["movingWindowRadius"] != null)
            {
                // The radius element doubles as the on/off flag for smoothing.
                _movingWindowRadius = XMLutil.GetInt32(node, "movingWindowRadius");
                _useMovingWindow = true;
            }

            if (node["movingWindowThreshold"] != null)
                _movingWindowThreshold = XMLutil.GetDouble(node, "movingWindowThreshold");

            if (node["movingWindowMode"] != null)
                _selectedMovingWindowMode = (HexMap.MovingWindowMethod)XMLutil.GetEnum(node, "movingWindowMode", typeof(HexMap.MovingWindowMethod));

            if (node["movingWindowIterations"] != null)
                _movingWindowIterations = XMLutil.GetInt32(node, "movingWindowIterations");

            if (node["movingWindowPreserveSum"] != null)
                _movingWindowPreserveSum = XMLutil.GetBool(node, "movingWindowPreserveSum");

            // Scaling depends on which bounds are present. If both are present, both are read and
            // scaling is on. If neither is present, both become 0 and scaling is off. For example,
            // only scaleMax=5 gives min -1 and max 5, and ValidScaleMin then fails because -1 is
            // below zero.
            XmlNode minNode = node["scaleMin"];
            XmlNode maxNode = node["scaleMax"];
            if ((minNode == null) ^ (maxNode == null))
            {
                // Exactly one bound present: the missing one becomes -1, so validation rejects
                // the event until both bounds are set.
                _scaleMin = minNode != null ? XMLutil.GetFloat(node, "scaleMin") : -1;
                _scaleMax = maxNode != null ? XMLutil.GetFloat(node, "scaleMax") : -1;
                _useScaling = true;
            }
            else if (minNode == null)
            {
                _scaleMin = 0;
                _scaleMax = 0;
                _useScaling = false;
            }
            else
            {
                _scaleMin = XMLutil.GetFloat(node, "scaleMin");
                _scaleMax = XMLutil.GetFloat(node, "scaleMax");
                _useScaling = true;
            }

            // Applied after every element has been read. A file with a movingWindowRadius,
            // preserve-sum true and both scale bounds loads with scaling off.
            if (!IsUseScalingAllowed)
            {
                _useScaling = false;
            }
        }

        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            // Elements are written in the same order XMLInitialization reads them, although the
            // reader finds them by name.
            xmlw.WriteElementString("hexmapName", _hexmapName);
            // generator data
            _generatorData.XMLOutput(xmlw, "persistHexmapGenerator");

            xmlw.WriteElementString("saveFrequency", _saveFrequency.ToString());

            // Bounds are written only while scaling is on; on reload, their absence turns scaling
            // off.
            if (_useScaling)
            {
                xmlw.WriteElementString("scaleMin", XMLutil.MakeString(_scaleMin));
                xmlw.WriteElementString("scaleMax", XMLutil.MakeString(_scaleMax));
            }

            // The radius is written whenever smoothing is on, and its presence is what turns
            // smoothing back on when the file is reloaded.
            if (_useMovingWindow)
            {
                xmlw.WriteElementString("movingWindowRadius", _movingWindowRadius.ToString());
                xmlw.WriteElementString("movingWindowThreshold", XMLutil.MakeString(_movingWindowThreshold));
                xmlw.WriteElementString("movingWindowMode", _selectedMovingWindowMode.ToString());
                xmlw.WriteElementString("movingWindowIterations", _movingWindowIterations.ToString());
                xmlw.WriteElementString("movingWindowPreserveSum", XMLutil.MakeString(_movingWindowPreserveSum));
            }

            // WriteElementString writes complete elements, so both end calls close elements opened
            // before this point, either by the caller or within base.XMLOutput.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }
        #endregion XML
        #endregion Event overloads

        #region Event Validation Methods
        /// <summary>
        /// The generated hexmap needs a name that no workspace hexmap series and no other
        /// Generated Hexmap event already uses.
        /// </summary>
        public MethodResult ValidHexMapName()
        {
            // The checks are ordered, and only the first failing condition sets the status.
            MethodResult result = new MethodResult(true);

            if (TheScenario == null)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Cannot validate Hexmap Name when scenario is null.");
            }
            else if (_hexmapName == "")
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Hexmap Name cannot be left unspecified.");
            }
            else if (TheScenario.WSMgr.HMMgr.Contains(_hexmapName) || TheScenario.HasPersistHexmapNameCollision(this, _hexmapName))
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Specified Hexmap name is already in use.");
            }

            return result;
        }

        /// <summary>
        /// Valid values run from 0 up to and including SimParams.Steps. With Steps = 100, a value
        /// of 100 passes and 101 fails.
        /// </summary>
        public MethodResult ValidSaveFrequency()
        {
            MethodResult theResult = new MethodResult(true);

            // A negative value is reported even when there is no scenario to compare against.
            if (_saveFrequency < 0)
            {
                theResult.SetStatus(MethodResult.FailLevel.Error, "Save Interval cannot be less than zero.");
            }
            else if (TheScenario == null)
            {
                theResult.SetStatus(MethodResult.FailLevel.Error, "Scenario uspecified: cannot validate Save Interval value.");
            }
            else if (_saveFrequency > TheScenario.SimParams.Steps)
            {
                theResult.SetStatus(MethodResult.FailLevel.Error, "Save Interval value exceeds simulation time steps.");
            }

            return theResult;
        }

        public MethodResult ValidMovingWindowThreshold()
        {
            // Any threshold value is accepted.
            return new MethodResult(true);
        }

        public MethodResult ValidMovingWindowRadius()
        {
            MethodResult result = new MethodResult(true);

            // The radius is not checked while smoothing is off, so a stored 0 passes until
            // smoothing is enabled.
            if (_useMovingWindow && _movingWindowRadius <= 0)
                result.SetStatus(MethodResult.FailLevel.Error, "Moving Window Radius must be greater than zero.");

            return result;
        }

        public MethodResult ValidMovingWindowIterations()
        {
            MethodResult result = new MethodResult(true);

            if (_useMovingWindow && _movingWindowIterations < 1)
                result.SetStatus(MethodResult.FailLevel.Error, "Moving Window Iterations must be greater than zero.");

            return result;
        }

        public MethodResult ValidMovingWindowPreserveSum()
        {
            // This check only fails if scaling was turned on through a path that skips the
            // UseScaling setter and the interlock at load.
            MethodResult result = new MethodResult(true);

            // Preserving sum can't be used in conjunction with use of custom scaling.
            if (!IsUseScalingAllowed && _useScaling)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Cannot simultaneously employ scaling and preserve-sum smoothing.");
            }

            return result;
        }

        public MethodResult ValidScaleMin()
        {
            MethodResult result = new MethodResult(true);

            // Both bounds must be at least 0 and min must be strictly below max. For example, min
            // 2 with max 2 fails both this check and ValidScaleMax.
            if (_useScaling)
            {
                if (_scaleMin < 0)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Scale Minimum value must be greater than zero.");
                }
                else if (_scaleMin >= _scaleMax)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Scale Minimum value must be less than Scale Maximum value.");
                }
            }

            return result;
        }

        public MethodResult ValidScaleMax()
        {
            MethodResult result = new MethodResult(true);

            if (_useScaling)
            {
                if (_scaleMax < 0)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Scale Maximum value must be greater than zero.");
                }
                else if (_scaleMin >= _scaleMax)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Scale Maximum value must be greater than Scale Minimum value.");
                }
            }

            return result;
        }

        /// <summary>
        /// No valid populations for this event.
        /// </summary>
        public override MethodResult ValidPopulation()
        {
            // Always succeeds because this event takes no population.
            return new MethodResult(true);
        }
        #endregion

        #region Protected Methods
        protected override MethodResult ValidEventSpecificParameters()
        {
            // Every check runs and its result is combined with AND, so several failures can be
            // reported together.
            MethodResult result = ValidHexMapName();

            result.AND(ValidSaveFrequency());
            result.AND(ValidScaleMin());
            result.AND(ValidScaleMax());
            result.AND(ValidMovingWindowIterations());
            result.AND(ValidMovingWindowRadius());
            result.AND(ValidMovingWindowThreshold());
            result.AND(ValidMovingWindowPreserveSum());

            // The scenario-dependent check runs only once the expression and input names pass the
            // static check.
            if (SpatialDataGenerator.IsValidGeneratorData(_generatorData.GeneratorExpression, _generatorData.GeneratorInputNames))
            {
                result.AND(_generatorData.ValidForSimulation(TheScenario));
            }
            else
            {
                result.AND(new MethodResult(false, "The Generator data is not valid."));
            }
            return result;
        }

        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // Only a series rename with the time step unchanged is passed to the generator.
            if (e.OldTimeStep == e.NewTimeStep)
            {
                // The scenario is passed along so that the generator can use it while updating the
                // series name.
                _generatorData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
            }
        }

        protected override void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            // Every matching index adds a reference, so an input name that appears twice in the
            // generator adds two references.
            for (int i = 0; i < _generatorData.GeneratorInputNames.Length; i++)
            {
                if (_generatorData.GeneratorInputNames[i] == e.NewName)
                    TheScenario.AddSpatialDataReference(e.NewName);
            }
        }
        #endregion
    }
}
