using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Linq;
using System.Xml;
using System.Drawing.Imaging;



namespace HexSimDomain
{
    #region Class PvizExploration

    /// <summary>
    /// Encapsulates the exploration,range computation data serialization for visualizer.
    /// </summary>
    [Serializable]
    public class PvizExploration : PvizData
    {
        #region Private Data Members
        private uint _indivID;
        private UInt64 _traitIndex;
        private uint _popID;

        private uint[] _data;

        #endregion

        #region Public Properties

        /// <summary>
        /// Retreives the record type.
        /// </summary>
        public override PvizRecordType RecordType
        {
            get { return PvizRecordType.Exploration; }
        }

        /// <summary>
        /// Retreives the IndivID.
        /// </summary>
        public uint IndivID
        {
            get { return _indivID; }
        }

        /// <summary>
        /// Retreives the PopID.
        /// </summary>
        public uint PopID
        {
            get { return _popID; }
        }

        /// <summary>
        /// Retreives the Data.
        /// </summary>
        public uint[] Data
        {
            get { return _data; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Public constructor.
        /// </summary>
        public PvizExploration()
        { }

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="explore"></param>
        /// <param name="range"></param>
        /// <param name="move"></param>
        public PvizExploration(uint id, uint popId, UInt64 traitIndex, List<uint> explore, List<uint> range, List<uint> move)
        {
            _indivID = id;
            _traitIndex = traitIndex;
            _popID = popId;

            int index = 0;
            // Packed layout is one block per non-empty list, in the order explore (tag 2), range
            // (tag 1), move (tag 3), each block being tag, count, then the hex values. For
            // example, 3 explore, 0 range and 2 move values give size 5 + 2 + 2 = 9, laid out as
            // [2, 3, e0, e1, e2, 3, 2, m0, m1].
            int size = explore.Count + range.Count + move.Count;

            // +2 for each non-empty list:  TypeID + size
            if (explore.Count > 0)
                size += 2;
            if (range.Count > 0)
                size += 2;
            if (move.Count > 0)
                size += 2;

            // create the data buffer and pack it
            _data = new uint[size];

            // explore
            if (explore.Count > 0)
            {
                _data[index++] = 2;
                _data[index++] = (uint)explore.Count;
                foreach (uint h in explore)
                    _data[index++] = h;
            }

            // range
            if (range.Count > 0)
            {
                _data[index++] = 1;
                _data[index++] = (uint)range.Count;
                foreach (uint h in range)
                    _data[index++] = h;
            }

            // move
            if (move.Count > 0)
            {
                _data[index++] = 3;
                _data[index++] = (uint)move.Count;
                foreach (uint h in move)
                    _data[index++] = h;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Handles visualizer specific processing of the data.
        /// </summary>
        /// <param name="ipp">Processor to handle data based on location in class hierarchy.</param>
        public override void ProcessData(IPvizProcessor ipp)
        {
            // Passes population id and trait index, which exist only on objects built with the
            // full constructor, since ParseData does not restore them.
            ipp.DoExploration(IndivID, _popID, _traitIndex, Data);
        }

        /// <summary>
        /// Returns the contents of the data in a string formatted for display.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder descStr = new StringBuilder("PvizExploration:  ");
            descStr.AppendFormat("IndivID={0}  ", _indivID);
            // Total counts every packed element, tags and counts included, not only hex values.
            descStr.AppendFormat("Total={0}\n", _data.Length);
            foreach (uint u in _data)
                descStr.AppendFormat("{0}  ", u);

            return descStr.ToString();
        }
        #endregion

        #region Protected Methods
        protected override void SetToDefault()
        {
            _data = new uint[0];
        }

        protected override bool ParseData(BinaryReader bRdr)
        {
            bool readOk = false;

            // The stream holds only the individual id and the packed data; population id and trait
            // index are not serialized and keep whatever values they had.
            _indivID = bRdr.ReadUInt32();
            uint dataLen = bRdr.ReadUInt32();

            // verify buffer size 
            if (_data.Length < (long)dataLen)
                _data = new uint[dataLen];

            // load data
            for (uint i = 0; i < dataLen; i++)
                _data[i] = bRdr.ReadUInt32();

            readOk = true;
            return readOk;
        }

        protected override bool WriteData(BinaryWriter bWtr)
        {
            bool writeOk = false;

            // prefix: record type
            bWtr.Write((byte)PvizRecordType.Exploration);

            // id
            bWtr.Write(_indivID);
            // Payload is the record-type byte, the individual id, the element count, then every
            // packed value; ParseData reads back everything after the type byte.
            bWtr.Write((uint)_data.Length);
            foreach (uint u in _data)
                bWtr.Write(u);

            writeOk = true;
            return writeOk;
        }
        #endregion
    }
    #endregion


    #region class PvizRange

    /// <summary>
    /// Encapsulates the range computation data serialization for visualizer.
    /// </summary>
    [Serializable]
    public class PvizRange : PvizData
    {
        #region Private Data Members
        private uint _indivID;
        private uint _popID;
        private UInt64 _traitIndex;

        private uint[] _data;

        #endregion

        #region Public Properties

        /// <summary>
        /// Retreives the record type.
        /// </summary>
        public override PvizRecordType RecordType
        {
            get { return PvizRecordType.Range; }
        }

        /// <summary>
        /// Retreives the IndivID.
        /// </summary>
        public uint IndivID
        {
            get { return _indivID; }
        }

        /// <summary>
        /// Retreives the PopID.
        /// </summary>
        public uint PopID
        {
            get { return _popID; }
        }

        /// <summary>
        /// Retreives the Data.
        /// </summary>
        public uint[] Data
        {
            get { return _data; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Public constructor.
        /// </summary>
        public PvizRange()
        { }

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="range"></param>
        public PvizRange(uint id, uint popID, UInt64 traitIndex, List<uint> range)
        {
            _indivID = id;
            _popID = popID;
            _traitIndex = traitIndex;

            int index = 0;
            // Unlike PvizExploration, range values are stored bare, with no tag or count header.
            int size = range.Count;

            // create the data buffer and pack it
            _data = new uint[size];

            // range
            if (range.Count > 0)
            {
                foreach (uint h in range)
                    _data[index++] = h;
            }

        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Handles visualizer specific processing of the data.
        /// </summary>
        /// <param name="ipp">Processor to handle data based on location in class hierarchy.</param>
        public override void ProcessData(IPvizProcessor ipp)
        {
            ipp.DoRange(IndivID, _popID, _traitIndex, Data);
        }

        /// <summary>
        /// Returns the contents of the data in a string formatted for display.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder descStr = new StringBuilder("PvizRange:  ");
            descStr.AppendFormat("IndivID={0}  ", _indivID);
            descStr.AppendFormat("Total={0}\n", _data.Length);
            foreach (uint u in _data)
                descStr.AppendFormat("{0}  ", u);

            return descStr.ToString();
        }
        #endregion

        #region Protected Methods
        protected override void SetToDefault()
        {
            _data = new uint[0];
        }

        protected override bool ParseData(BinaryReader bRdr)
        {
            bool readOk = false;

            _indivID = bRdr.ReadUInt32();
            uint dataLen = bRdr.ReadUInt32();

            // verify buffer size 
            if (_data.Length < (long)dataLen)
                _data = new uint[dataLen];

            // load data
            for (uint i = 0; i < dataLen; i++)
                _data[i] = bRdr.ReadUInt32();

            readOk = true;
            return readOk;
        }

        protected override bool WriteData(BinaryWriter bWtr)
        {
            bool writeOk = false;

            // prefix: record type
            bWtr.Write((byte)PvizRecordType.Range);

            // id
            bWtr.Write(_indivID);
            bWtr.Write((uint)_data.Length);
            foreach (uint u in _data)
                bWtr.Write(u);

            writeOk = true;
            return writeOk;
        }
        #endregion
    }
    #endregion

    [Serializable]
    public class PvizSpatialDataSeries : PvizData
    {
        #region Private Data Members
        private string _seriesName;
        private SeriesType _seriesType;
        private uint _cycleLength;
        private List<uint> _timeSeries;
        #endregion

        #region Public Properties

        /// <summary>
        /// Retreives the record type.
        /// </summary>
        public override PvizRecordType RecordType
        {
            get { return PvizRecordType.SpatialDataSeries; }
        }

        /// <summary>
        /// Retreives the SeriesName.
        /// </summary>
        public string SeriesName
        {
            get { return _seriesName; }
        }

        /// <summary>
        /// Retreives the SeriesType.
        /// </summary>
        public SeriesType SeriesType
        {
            get { return _seriesType; }
        }

        /// <summary>
        /// Retreives the CycleLength.
        /// </summary>
        public uint CycleLength
        {
            get { return _cycleLength; }
        }

        public uint[] TimeSeries
        {
            // Returns a fresh array on each call, so changes to it do not reach the stored series.
            get { return _timeSeries.ToArray(); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Public constructor.
        /// </summary>
        public PvizSpatialDataSeries()
        { }

        /// <summary>
        /// Public constructor.
        /// </summary>
        public PvizSpatialDataSeries(SeriesType seriesType, string seriesName, uint cycleLength, IEnumerable<uint> timeSeries)
        {
            _seriesType = seriesType;
            _seriesName = seriesName;
            _cycleLength = cycleLength;
            _timeSeries = new List<uint>(timeSeries);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Handles visualizer specific processing of the data.
        /// </summary>
        /// <param name="ipp">Processor to handle data based on location in class hierarchy.</param>
        public override void ProcessData(IPvizProcessor ipp)
        {
        }

        /// <summary>
        /// Returns the contents of the data in a string formatted for display.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder descStr = new StringBuilder("PvizSpatialDataLayer:");
            descStr.AppendFormat("  SeriesName=\"{0}\"", SeriesName);
            descStr.AppendFormat("  SeriesType={0}", SeriesType);
            descStr.AppendFormat("  CycleLength={0}", CycleLength);
            descStr.AppendFormat("  TimeSeries=");
            foreach (uint u in TimeSeries)
            {
                descStr.AppendFormat(" {0}", u);
            }

            return descStr.ToString();
        }
        #endregion

        #region Protected Methods
        protected override void SetToDefault()
        {
            _seriesName = "";
            _seriesType = SeriesType.HexMap;
            _cycleLength = 0;
            _timeSeries = new List<uint>();
        }

        protected override bool ParseData(BinaryReader bRdr)
        {
            bool readOk = false;

            // Field order here must mirror WriteData after its record-type prefix, which is not
            // read back in this method.
            _seriesType = (SeriesType)bRdr.ReadByte();
            _cycleLength = bRdr.ReadUInt32();

            // timeSeries
            uint timeSeriesLength = bRdr.ReadUInt32();
            // Steps are appended to the existing list, so the list must exist and be empty before
            // parsing.
            for (uint i = 0; i < timeSeriesLength; i++)
            {
                uint step = bRdr.ReadUInt32();
                _timeSeries.Add(step);
            }

            // name
            uint nameLength = bRdr.ReadUInt32();
            // ReadChars takes a character count, matching the char count written by WriteData, so
            // both sides must use the same text encoding.
            Char[] chrAry = bRdr.ReadChars((int)nameLength);
            _seriesName = new String(chrAry);

            readOk = true;
            return readOk;
        }

        protected override bool WriteData(BinaryWriter bWtr)
        {
            bool writeOk = false;

            // prefix: record type
            bWtr.Write((byte)PvizRecordType.SpatialDataSeries);

            // The series type is written as one byte, so it must fit in the range 0 to 255 to
            // round-trip.
            bWtr.Write((byte)_seriesType);
            bWtr.Write(_cycleLength);

            // time series
            bWtr.Write((uint)_timeSeries.Count);
            foreach (uint u in _timeSeries)
                bWtr.Write(u);

            //name
            bWtr.Write((uint)_seriesName.Length);
            foreach (Char c in _seriesName.ToCharArray())
                bWtr.Write(c);

            writeOk = true;
            return writeOk;
        }
        #endregion
    }

    [Serializable]
    public class PvizSpatialDataUpdate : PvizData
    {
        /// <summary>
        /// Retreives the record type.
        /// </summary>
        public override PvizRecordType RecordType
        {
            get { return PvizRecordType.SpatialDataUpdate; }
        }

        private uint _seriesStep;

        #region Constructors
        /// <summary>
        /// Public constructor.
        /// </summary>
        public PvizSpatialDataUpdate()
        { }

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="seriesStep"></param>
        public PvizSpatialDataUpdate(uint seriesStep)
        {
            // The step index passed on to the processor as it is, without any range check here.
            _seriesStep = seriesStep;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Handles visualizer specific processing of the data.
        /// </summary>
        /// <param name="ipp">Processor to handle data based on location in class hierarchy.</param>
        public override void ProcessData(IPvizProcessor ipp)
        {
            ipp.DoSpatialDataUpdate(_seriesStep);
        }

        /// <summary>
        /// Returns the contents of the data in a string formatted for display.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder descStr = new StringBuilder("PvizSpatialDataUpdate:");
            descStr.AppendFormat("  SeriesStep=\"{0}\"", _seriesStep);


            return descStr.ToString();
        }
        #endregion



        #region Protected Methods
        protected override void SetToDefault()
        {
            _seriesStep = 0;
        }

        protected override bool ParseData(BinaryReader bRdr)
        {
            bool readOk = false;

            _seriesStep = bRdr.ReadUInt32();

            readOk = true;
            return readOk;
        }

        protected override bool WriteData(BinaryWriter bWtr)
        {
            bool writeOk = false;

            // prefix: record type
            bWtr.Write((byte)PvizRecordType.SpatialDataUpdate);

            bWtr.Write(_seriesStep);


            writeOk = true;
            return writeOk;
        }
        #endregion
    }

    /// <summary>
    /// Network Generated Property - Hydrology Model
    /// </summary>
    [Description("Network Generated Property")]
    [PopulationTypeRequirement(PopParameters.PopulationType.aquatic)]
    [ControlType("HexSimGUI.PersistStreamPropertyCtrl")]
    public class PersistStreamProperty : HexSimEvent, ICloneable, IMovingWindowData
    {
        /// <summary>
        /// Static XML element identifying string.
        /// </summary>
        public static string XmlElementName { get { return _xmlElementName; } }
        private static string _xmlElementName = "persistStreamPropertyEvent";

        private SpatialDataSource _streamNetworkSpatialData;
        private string _networkName;

        private string _streamPropertyName;
        private StreamSpatialDataGenerator _generatorData;

        // Methods for smoothing and saving to stream network.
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
        /// <param name="name"> - name of the simulation's PersistStreamPropertyEvent.</param>
        /// <param name="scenario"> - reference to global scenario data objects.</param>
        /// <param name="population"> - context for which to evaluate the event.</param>
        public PersistStreamProperty(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            _generatorData = new StreamSpatialDataGenerator();

            // Set through the field rather than StreamPropertyName, since the default constructor
            // passes a null scenario and the property setter dereferences TheScenario.
            _streamPropertyName = "";

            _useMovingWindow = false;
            _movingWindowPreserveSum = false;
            _movingWindowIterations = 1;
            _movingWindowRadius = 1;
            _movingWindowThreshold = 0;
            _selectedMovingWindowMode = HexMap.MovingWindowMethod.Mean;

            _useScaling = false;
            _scaleMin = 0;
            _scaleMax = 0;

            // This event ignores populations (see IgnoresPopulation), so none is kept even when
            // one is passed in.
            Population = null;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PersistStreamProperty()
            : this(string.Empty, null, null)
        { }
        #endregion

        #region Event Overrides

        /// <summary>
        /// Retrieves the Event name.
        /// </summary>
        public override string EventName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// Identifies that assigning a population is invalid.
        /// </summary>
        /// <returns></returns>
        public override bool IgnoresPopulation
        { get { return true; } }
        #endregion

        #region Public Event Properties
        /// <summary>
        /// Gets and Sets the Stream Spatial Data Generator.
        /// </summary>
        public StreamSpatialDataGenerator GeneratorData
        {
            get
            {
                return _generatorData;
            }

            set
            {
                _generatorData = value;
            }
        }

        /// <summary>
        /// Gets and Sets the StreamProperty name.
        /// </summary>
        public string StreamPropertyName
        {
            get { return _streamPropertyName; }
            set
            {
                // The old name's reference is released before the new one is added, so the
                // scenario's count stays balanced even when the name is set to the same value.
                // TheScenario must be non-null here.
                TheScenario.RemovePersistantStreamDataReference(_streamPropertyName);

                _streamPropertyName = value;
                TheScenario.AddPersistantStreamDataReference(_streamPropertyName);

                // call upon Scenario to broadcast the change
                TheScenario.Events.BroadcastPersistStreamPropertyChanged();
            }
        }

        /// <summary>
        /// Gets and sets the Stream network .
        /// </summary>
        public string NetworkName
        {
            get
            {
                return _networkName;
            }
            set
            {
                _networkName = value;
            }
        }

        /// <summary>
        /// Gets the Spatial Data source associated with
        /// the StreamNetwork for this property.
        /// </summary>
        [GlobalData(GlobalDataType.SpatialData)]
        [Description("Stream Network")]
        public SpatialDataSource StreamNetworkSpatialData
        {
            get
            {
                return _streamNetworkSpatialData;
            }
        }

        /// <summary>
        /// Gets and sets the Save Frequency of the stream property.
        /// </summary>
        public int SaveFrequency
        {
            get
            {
                return _saveFrequency;
            }
            set
            {
                _saveFrequency = value;
            }
        }

        /// <summary>
        /// Gets and sets minimum value to anchor output to within-scaling.
        /// </summary>
        public float ScaleMin
        {
            get
            {
                return _scaleMin;
            }

            set
            {
                _scaleMin = value;
            }
        }

        /// <summary>
        /// Gets and sets maximum value to anchor output to within-scaling.
        /// </summary>
        public float ScaleMax
        {
            get
            {
                return _scaleMax;
            }

            set
            {
                _scaleMax = value;
            }
        }

        public bool UseScaling
        {
            get
            {
                return _useScaling;
            }

            set
            {
                // A request to turn scaling on is dropped silently while preserve-sum smoothing is
                // active; turning it off always succeeds.
                _useScaling = IsUseScalingAllowed ? value : false;
            }
        }

        public bool IsUseScalingAllowed
        {
            get
            {
                // Case: No moving window of Moving window doesn't change sum of cell values.
                return ((!_useMovingWindow || !_movingWindowPreserveSum));
            }
        }

        /// <summary>
        /// Gets and Sets the von Neumann iterations for the moving window smoother.
        /// </summary>
        public int MovingWindowIterations
        {
            get
            {
                return _movingWindowIterations;
            }

            set
            {
                _movingWindowIterations = value;
            }
        }

        /// <summary>
        /// Gets and sets the moving window smoothing radius.
        /// </summary>
        public int MovingWindowRadius
        {
            get { return _movingWindowRadius; }
            set { _movingWindowRadius = value; }
        }

        /// <summary>
        /// Gets and Sets the von Neumann operation threshold for the moving window smoother.
        /// </summary>
        public double MovingWindowThreshold
        {
            get
            {
                return _movingWindowThreshold;
            }

            set
            {
                _movingWindowThreshold = value;
            }
        }

        /// <summary>
        /// Gets and Sets the von Neumann operation mode for the moving window smoother.
        /// </summary>
        public HexMap.MovingWindowMethod SelectedMovingWindowMode
        {
            get
            {
                return _selectedMovingWindowMode;
            }

            set
            {
                _selectedMovingWindowMode = value;
            }
        }

        /// <summary>
        /// Gets and Sets the von Neumann smoothing, "preserve sum".
        /// </summary>
        public bool MovingWindowPreserveSum
        {
            get
            {
                return _movingWindowPreserveSum;
            }

            set
            {
                _movingWindowPreserveSum = value;

                // No scaling if Moving Window preserving sum.
                if (_movingWindowPreserveSum && _useScaling)
                    _useScaling = false;

                // notify listeners that this object has changed
                OnDependencyChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Gets and Sets if moving window smoothing is being employed.
        /// </summary>
        public bool UseMovingWindow
        {
            get
            {
                return _useMovingWindow;
            }

            set
            {
                _useMovingWindow = value;

                if (!_useMovingWindow)
                {
                    // Goes through the property rather than the field, so scaling rules are
                    // reapplied and dependents are notified. Turning smoothing on does not fire
                    // that notification.
                    MovingWindowPreserveSum = false;
                }
            }
        }
        #endregion
        /// <summary>
        /// Returns an clone of this PersistStreamPropertyEvent.
        /// </summary>
        /// <returns>A clone of this class.</returns>
        public override object Clone()
        {
            // get basic clone
            PersistStreamProperty clone = (PersistStreamProperty)base.Clone();

            // clone what needs further cloning
            clone._streamPropertyName = _streamPropertyName;
            // The clone carries the same property name, so the scenario gets one more
            // persistent-stream reference for it; removing either copy later then leaves the other
            // counted.
            TheScenario.AddPersistantStreamDataReference(StreamPropertyName);
            // Generator data is deep-cloned, so edits to the clone's expression or inputs do not
            // reach this event.
            clone.GeneratorData = (StreamSpatialDataGenerator)GeneratorData.Clone();
            clone._saveFrequency = _saveFrequency;

            return clone;
        }
        #region Event overloads

        /// <summary>
        /// Will be invoked if the event's Population Parameter's table of traits has changed.
        /// </summary>
        /// <param name="sender">object calling this event method</param>
        /// <param name="e">information about the sender that might be of value</param>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
        }

        #region XML
        /// <summary>
        /// Initializes an instance of this class from an Xml node.
        /// </summary>
        /// <param name="node">The node to read from.</param>
        public override void XMLInitialization(XmlNode node)
        {
            base.XMLInitialization(node);

            _streamPropertyName = XMLutil.GetString(node, "streamPropertyName");
            if (node["networkName"] != null)
                _networkName = XMLutil.GetString(node, "networkName");
            // generator data
            XmlNode pspgNode = node["persistStreamPropertyGenerator"];
            // A missing generator element, or one without children, leaves the generator with an
            // empty expression and no inputs.
            if (pspgNode != null && pspgNode.HasChildNodes)
            {
                GeneratorData.XMLInitialization(pspgNode, true);
            }
            else
            {
                // Backwards compatible with v2.15-
                GeneratorData.SetGenerator("", new List<string>());
            }

            // When the element is absent the save frequency keeps its current value.
            if (node["saveFrequency"] != null)
                _saveFrequency = XMLutil.GetInt32(node, "saveFrequency");

            // Reset to constructor defaults first, so elements missing from this node cannot leave
            // values from an earlier state on the object.
            _useMovingWindow = false;
            _movingWindowPreserveSum = false;
            _selectedMovingWindowMode = HexMap.MovingWindowMethod.Mean;
            _movingWindowIterations = 1;
            _movingWindowRadius = 1;
            _movingWindowThreshold = 0;

            if (node["movingWindowRadius"] != null)
            {
                // The radius element doubles as the on/off flag for smoothing, because XMLOutput
                // writes the moving-window elements only when smoothing is in use.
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

            // Check that both scale Min and Max are included simultaneously
            XmlNode minNode = node["scaleMin"];
            XmlNode maxNode = node["scaleMax"];
            // If only one is null
            if ((minNode == null) ^ (maxNode == null))
            {
                // Exactly one bound present: the missing one becomes -1 and scaling is switched
                // on, so ValidScaleMin or ValidScaleMax will reject the event until both bounds
                // are set.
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

            // Preserve-sum smoothing overrides any scaling read above, so a file holding both
            // loads with scaling off.
            if (!IsUseScalingAllowed)
            {
                _useScaling = false;
            }
            // Each call adds another handler to every population loaded at this point, so reading
            // the same event twice subscribes twice; populations added later are not hooked.
            foreach (var pop in TheScenario.PopParams.Values)
            {
                pop.AccumulatorData.Renamed += AccumulatorData_Renamed;
            }
        }

        /// <summary>
        /// Outputs an xml formatted representation of this class.
        /// </summary>
        /// <param name="xmlw">The Xml writer to write to.</param>
        /// <returns>void</returns>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            xmlw.WriteElementString("streamPropertyName", _streamPropertyName);
            xmlw.WriteElementString("networkName", _networkName);
            // generator data
            _generatorData.XMLOutput(xmlw, "persistStreamPropertyGenerator");

            xmlw.WriteElementString("saveFrequency", _saveFrequency.ToString());

            // Scale bounds are omitted when scaling is off; XMLInitialization treats two missing
            // bounds as scaling off with both set to 0.
            if (_useScaling)
            {
                xmlw.WriteElementString("scaleMin", XMLutil.MakeString(_scaleMin));
                xmlw.WriteElementString("scaleMax", XMLutil.MakeString(_scaleMax));
            }

            if (_useMovingWindow)
            {
                // The radius is written through the float formatter but read back with GetInt32,
                // so only whole-number radii round-trip.
                xmlw.WriteElementString("movingWindowRadius", XMLutil.MakeString((float)_movingWindowRadius));
                xmlw.WriteElementString("movingWindowThreshold", XMLutil.MakeString(_movingWindowThreshold));
                xmlw.WriteElementString("movingWindowMode", _selectedMovingWindowMode.ToString());
                xmlw.WriteElementString("movingWindowIterations", _movingWindowIterations.ToString());
                xmlw.WriteElementString("movingWindowPreserveSum", XMLutil.MakeString(_movingWindowPreserveSum));
            }

            // Two elements are closed here, so both must still be open when base.XMLOutput
            // returns.
            xmlw.WriteEndElement();
            xmlw.WriteEndElement();
        }
        #endregion XML Methods
        #endregion Event overloads

        #region Event Validation Methods
        /// <summary>
        /// Validates the Persist StreamProperty Name.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidStreamPropertyName()
        {
            MethodResult result = new MethodResult(true);

            // case: no scenario
            if (TheScenario == null)
            {
                result.Status = false;
                result.Text = "Cannot validate StreamProperty Name when scenario is null.";
            } // case: unspecified name
            else if (_streamPropertyName == "")
            {
                result.Status = false;
                result.Text = "StreamProperty Name cannot be left unspecified.";
            } // case: name in use    
            else if (TheScenario.WSMgr.HMMgr.Contains(_streamPropertyName))
            {
                result.Status = false;
                result.Text = "Specified StreamProperty name is already in use.";
            }

            return result;
        }

        /// <summary>
        /// Validates the network.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidNetwork()
        {
            MethodResult result = new MethodResult(true);

            // case: null
            if (_networkName == null || _networkName == "")
            {
                string msg = "Stream network cannot be left unspecified.";
                result.SetStatus(MethodResult.FailLevel.Error, msg);
            }
            return result;
        }

        /// <summary>
        /// Validates the Save Frequency of a StreamProperty.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidSaveFrequency()
        {
            MethodResult theResult = new MethodResult(true);

            // case: below zero
            if (_saveFrequency < 0)
            {
                theResult.SetStatus(MethodResult.FailLevel.Error, "Save Interval cannot be less than zero.");
            }
            // case: no scenario
            else if (TheScenario == null)
            {
                theResult.SetStatus(MethodResult.FailLevel.Error, "Scenario uspecified: cannot validate Save Interval value.");
            }
            // case: save frequency exceeds total time steps
            else if (_saveFrequency > TheScenario.SimParams.Steps)
            {
                theResult.SetStatus(MethodResult.FailLevel.Error, "Save Interval value exceeds simulation time steps.");
            }

            return theResult;
        }

        /// <summary>
        /// Validates the moving window threshold property.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidMovingWindowThreshold()
        {
            MethodResult result = new MethodResult(true);
            return result;
        }

        /// <summary>
        /// Validates the moving window radius property.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidMovingWindowRadius()
        {
            MethodResult result = new MethodResult(true);

            // Radius and iteration values are checked only while smoothing is on, so stale values
            // do not fail validation when smoothing is off.
            if (_useMovingWindow)
            {
                if (_movingWindowRadius <= 0)
                    result.SetStatus(MethodResult.FailLevel.Error, "Moving Window Radius must be greater than zero.");
            }

            return result;
        }

        /// <summary>
        /// Validates the iterations of a moving window radius.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidMovingWindowIterations()
        {
            MethodResult result = new MethodResult(true);

            if (_useMovingWindow)
            {
                if (_movingWindowIterations < 1)
                    result.SetStatus(MethodResult.FailLevel.Error, "Moving Window Iterations must be greater than zero.");
            }

            return result;
        }

        /// <summary>
        /// Validates the use of the Moving Window Preserving Sum.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidMovingWindowPreserveSum()
        {
            MethodResult result = new MethodResult(true);

            // Preserving sum can't be used in conjunction with use of custom scaling.
            if (!IsUseScalingAllowed && _useScaling)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Cannot simultaneously employ scaling and preserve-sum smoothing.");
            }

            return result;
        }

        /// <summary>
        /// Validates use of scaling property.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidUseScaling()
        {
            MethodResult result = new MethodResult(true);

            // Preserving sum can't be used in conjunction with use of custom scaling.
            if (_useScaling && !IsUseScalingAllowed)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "Cannot simultaneously employ scaling and preserve-sum smoothing.");
            }

            return result;
        }

        /// <summary>
        /// Validates the minimum scaling value.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidScaleMin()
        {
            MethodResult result = new MethodResult(true);

            if (_useScaling)
            {
                // Zero passes; with scaling on, a valid pair needs 0 <= ScaleMin < ScaleMax, e.g.
                // 0 and 10.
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

        /// <summary>
        /// Validates the maximum scaling value.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidScaleMax()
        {
            MethodResult result = new MethodResult(true);

            if (_useScaling)
            {
                // Both bound checks share the ordering test, so an inverted pair is reported once
                // under each bound.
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
        /// <returns></returns>
        public override MethodResult ValidPopulation()
        {
            return new MethodResult(true);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Validates all the event specific parameters.
        /// </summary>
        /// <returns></returns>
        protected override MethodResult ValidEventSpecificParameters()
        {
            // Every check runs and all results are combined with AND, so one pass can report
            // several problems.
            MethodResult result = ValidNetwork();

            result.AND(ValidStreamPropertyName());
            result.AND(ValidSaveFrequency());
            result.AND(ValidUseScaling());
            result.AND(ValidScaleMin());
            result.AND(ValidScaleMax());
            result.AND(ValidMovingWindowIterations());
            result.AND(ValidMovingWindowRadius());
            result.AND(ValidMovingWindowThreshold());
            result.AND(ValidMovingWindowPreserveSum());

            // Special validations for the Stream Generator.
            if (StreamSpatialDataGenerator.IsValidGeneratorData(_generatorData.GeneratorExpression, _generatorData.GeneratorInputNames))
            {
                // delegate stream generator validation to the stream generator.
                result.AND(_generatorData.ValidForSimulation(TheScenario));
            }
            else
            {
                string message = "The Generator data is not valid.";
                result.AND(new MethodResult(false, message));
            }
            return result;
        }

        /// <summary>
        /// Handler for a spatial data time step being renamed.
        /// </summary>
        /// <param name="sender">object raising the event.</param>
        /// <param name="e">event arguments.</param>
        protected override void HMMgr_Renamed(object sender, SpatialRenamedEventArgs e)
        {
            // Only a series rename with the time step unchanged is passed to the generator;
            // renames that change the step are ignored here.
            if (e.OldTimeStep == e.NewTimeStep)
            {
                // handle Generator data change
                _generatorData.SeriesRenameUpdate(e.OldSeriesName, e.NewSeriesName, TheScenario);
            }
        }

        /// <summary>
        /// Handle hook for data series being added.
        /// </summary>
        /// <param name="sender">Class raising event.</param>
        /// <param name="e">Event arguments describing change.</param>
        protected override void HMMgr_Added(object sender, SpatialSeriesChangedEventArgs e)
        {
            // if the generator expression contains the named data series.
            for (int i = 0; i < _generatorData.GeneratorInputNames.Length; i++)
            {
                // One reference is added for each matching input, so a series named twice in the
                // generator inputs gains two references.
                if (_generatorData.GeneratorInputNames[i] == e.NewName) // then increase our references by one
                    TheScenario.AddSpatialDataReference(e.NewName);
            }
        }

        private void AccumulatorData_Renamed(object sender, RenamedEventArgs e)
        {
            OnDependencyChanged(e);
        }
        #endregion


    }

    /// <summary>
    /// Morph Event class.
    /// </summary>
    [ControlType("HexSimGUI.MorphCtrl")]
    [Description("Switch Population")]
    public class Morph : HexSimEvent
    {
        private TraitStratifiedFloatData _tsData;
        private PopParameters _newPopulation;

        /// <summary>
        /// Static XML element identifying string.
        /// </summary>
        public static string XmlElementName { get { return _xmlElementName; } }
        private static string _xmlElementName = "morphEvent";

        #region Constructors
        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="name">name of the event.</param>
        /// <param name="scenario">scenario context of this event.</param>
        /// <param name="population">population context of this event.</param>
        public Morph(string name, Scenario scenario, PopParameters population)
            : base(name, scenario, population)
        {
            // The target starts out as the source population, so ValidEventSpecificParameters
            // fails until NewPopulation is changed.
            _newPopulation = population;
            // TraitsData is null when no population is set, so stratification starts with no
            // traits in that case.
            _tsData = new TraitStratifiedFloatData(TraitsData, 0, new List<string>());
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Morph()
            : this(string.Empty, null, null)
        { }
        #endregion

        #region Cloning Methods

        /// <summary>
        /// Retrieves the Event name.
        /// </summary>
        public override string EventName
        {
            get { return _xmlElementName; }
        }

        /// <summary>
        /// Public accessor and mutator of traits associated with this morph.
        /// </summary>
        public List<string> Traits
        {
            get { return _tsData.RowTraits; }
            set { _tsData.SetTraits(TraitsData, value); }
        }

        /// <summary>
        /// Gets and Sets Stratification Data.
        /// </summary>
        [GlobalData(GlobalDataType.Trait)]
        [Description("Stratification Data")]
        public TraitStratifiedFloatData StratifiedData
        {
            get { return _tsData; }
        }

        /// <summary>
        /// Public accessor and mutator of 'newPopulation' Morph property.
        /// For rescue morphs, this property determines to which population instances are morphed.
        /// </summary>
        public PopParameters NewPopulation
        {
            get { return _newPopulation; }
            set { _newPopulation = value; }
        }

        /// <summary>
        /// Public accessor of the name of the 'newPopulation' Morph property.
        /// </summary>
        public string NewPopulationName
        {
            get
            {
                if (_newPopulation != null)
                    return _newPopulation.Name ?? "";

                return "";
            }
        }

        /// <summary>
        /// Sets a PopParameters reference.
        /// Overrides base class to ensure proper hooking up or disconnection of events upon a population change.
        /// </summary>
        /// <param name="population"></param>
        public override PopParameters Population
        {
            get
            {
                return base.Population;
            }
            set
            {
                // The handler on the old population is removed before base.Population replaces
                // _pop, and the new one is hooked after, so exactly one population's trait renames
                // reach this event.
                if (this._pop != value)
                {
                    //disconnect from old traits data change event
                    if (_pop != null)
                        _pop.TraitsData.Renamed -= TraitsData_Renamed;

                    base.Population = value;

                    //connect to new traits data change event
                    if (_pop != null)
                    {
                        _pop.TraitsData.Renamed += TraitsData_Renamed;

                        // clear out stratification data as new population is set
                        if (_tsData != null)
                            _tsData.SetTraits(TraitsData, new List<string>());
                    }
                }
            }
        }

        /// <summary>
        /// Simplifies the extraction of TraitsData.
        /// </summary>
        private Traits TraitsData
        {
            get
            {
                if (_pop != null) return _pop.TraitsData;

                return null;
            }
        }

        /// <summary>
        /// Returns an clone of this class.
        /// </summary>
        /// <returns>A clone of this class.</returns>
        public override object Clone()
        {
            Morph clone = (Morph)base.Clone();
            // The InUse flags are copied explicitly after cloning, so the clone keeps the same
            // combination selection as this event.
            clone._tsData = (TraitStratifiedFloatData)_tsData.Clone();
            for (int i = 0; i < (int)_tsData.NumberOfCombinations; i++)
            {
                clone._tsData.RowCombinations[i].InUse = _tsData.RowCombinations[i].InUse;
            }

            return clone;
        }
        #endregion Cloning Methods

        #region Event overloads

        /// <summary>
        /// Will be invoked if the event's Population Parameter's table of traits has changed.
        /// </summary>
        /// <param name="sender">object calling this event method</param>
        /// <param name="e">information about the sender that might be of value</param>
        public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
        {
            PopParameters thisPop = (PopParameters)sender;

            // if the change made to population was to the traits table

            // deletion of a trait
            if (args.Type == ChangeType.TraitDelete)
            {
                // wipe out any class references to the trait
                _tsData.TraitDeletionUpdate(args.OldName);
            }
            // a change in name to one of the traits associated with an event
            else if (args.Type == ChangeType.TraitValueChange)
            {
                // A trait value change is handled like a deletion, so any stratification on that
                // trait is removed rather than kept.
                _tsData.TraitDeletionUpdate(args.OldName);
            }
            // a new traits file has been loaded
            else if (args.Type == ChangeType.ReloadTraitsChanged)
            {
                // wipe out all the traits
                _tsData.SetTraits(thisPop.TraitsData, new List<string>());
            }

            OnDependencyChanged(new EventArgs());
        }

        /// <summary>
        /// Will be invoked if the event's Population Parameter's was deleted.
        /// </summary>
        /// <param name="sender">object calling this event method</param>
        /// <param name="e">information about the sender that might be of value</param>
        public override void PopulationDeleted(object sender, EventArgs args)
        {
            // set the population for this event to null
            _pop = null;

            // wipe out references to any traits being managed by the population
            _tsData.SetTraits(TraitsData, new List<string>());

            base.PopulationDeleted(sender, args);
        }

        /// <summary>
        /// Removes the references to local events from other objects in order to clear this
        /// object instance for garbage collection.
        /// </summary>
        public override void UnwireEvents()
        {
            // unhook the population
            if (_pop != null)
            {
                _pop.TraitsData.Renamed -= TraitsData_Renamed;
            }

            base.UnwireEvents();
        }

        #region XML
        /// <summary>
        /// Initializes an instance of this class from an Xml node.
        /// </summary>
        /// <param name="node">The node to read from.</param>
        public override void XMLInitialization(XmlNode node)
        {
            // let parent read-in any parameter stuff
            base.XMLInitialization(node);

            List<string> traits = new List<string>();
            XmlNodeList traitNodeList = node.SelectNodes("trait");
            foreach (XmlNode traitNode in traitNodeList)
            {
                traits.Add(XMLutil.GetString(traitNode));
            }

            // load traits and assigned values
            _tsData.SetTraits(TraitsData, traits);

            string traitCombinationsData = "";
            if (node["traitCombinations"] != null)
                traitCombinationsData = XMLutil.GetString(node, "traitCombinations");

            // The stored flag list must have exactly one entry per combination produced by the
            // traits just loaded, or loading fails; a value of 1 marks a combination in use and
            // any other value marks it unused.
            uint[] tcAry = ParseString.ToUintArray(traitCombinationsData);
            if (tcAry.Length != _tsData.RowCombinations.Count)
            {
                throw new HexSimException(string.Format("{0}: Trait/Combinations mismatch.", QualifiedName));
            }
            for (int i = 0; i < tcAry.Length; i++)
            {
                _tsData.RowCombinations[i].InUse = tcAry[i] == 1;
            }
            string newPopName = XMLutil.GetString(node, "newPopulation");
            // Requires _pop to be set. A target population not yet loaded leaves NewPopulation
            // null, to be filled in later when the population manager finishes reading.
            if (!_pop.PopParamsMgr.Contains(newPopName))
            {
                NewPopulation = null;  // not currently loaded: will be set in PopParameterManager.XMLInitialization
            }
            else
            {
                NewPopulation = _pop.PopParamsMgr[newPopName];
            }
        }

        /// <summary>
        /// Outputs an xml formatted representation of this class.
        /// </summary>
        /// <param name="xmlw">The Xml writer to write to.</param>
        /// <returns>void</returns>
        public override void XMLOutput(XmlTextWriter xmlw)
        {
            base.XMLOutput(xmlw);

            if (this.Traits.Count != 0)
            {
                foreach (string trait in this.Traits)
                {
                    xmlw.WriteElementString("trait", trait);
                }
            }

            var sb = new StringBuilder();
            foreach (var tc in _tsData.RowCombinations)
            {
                // One flag per combination in RowCombinations order, "1" or "0", separated by
                // spaces; XMLInitialization expects the same count back.
                sb.AppendFormat("{0} ", tc.InUse ? "1" : "0");
            }
            xmlw.WriteElementString("traitCombinations", sb.ToString().Trim());

            // NewPopulation must be non-null when saving, since its Name is read unconditionally.
            xmlw.WriteElementString("newPopulation", _newPopulation.Name);
            // Two elements are closed here, so both must still be open when base.XMLOutput
            // returns.
            xmlw.WriteEndElement();

            xmlw.WriteEndElement();
        }
        #endregion XML Methods
        #endregion Event overloads

        #region Event Validation Methods

        /// <summary>
        /// Validates the traits all the traits against its population's table of traits.
        /// </summary>
        /// <returns>true if they are valid, otherwise false.</returns>
        public MethodResult ValidTraits()
        {
            return HexSimDomain.Traits.ValidTraits(Traits, _pop);
        }

        /// <summary>
        /// Validates the explicit list of particular trait combinatinos against its population's table of traits.
        /// </summary>
        /// <returns>true if it is valid, otherwise false.</returns>
        public MethodResult ValidTraitCombinations()
        {
            return HexSimDomain.Traits.ValidTraitCombinations(Traits, _tsData.RowCombinations, _pop);
        }

        /// <summary>
        /// Validates the new population name.
        /// </summary>
        /// <returns>The result of the validation.</returns>
        public MethodResult ValidNewPopulation()
        {
            if (_newPopulation != null && _pop != null)
            {
                foreach (string paramName in _pop.PopParamsMgr.GetPopParametersNames())
                {
                    // The target counts as valid only if a population of the same name is in the
                    // manager; a null target, a null source, or an unknown name all fail with "New
                    // population not found".
                    if (paramName == _newPopulation.Name)
                    {
                        // Check traits and loci compatibility
                        MethodResult res = new MethodResult(true);
                        // First check loci
                        foreach (string locusName in _pop.GeneticsData.LociNames)
                        {
                            if ((_pop.GeneticsData == null && _newPopulation.GeneticsData != null) ||
                                (_pop.GeneticsData != null && _newPopulation.GeneticsData == null))
                            {
                                res.AND(new MethodResult(false, "Mismatch in population genetics use"));
                            }

                            if (_pop.GeneticsData != null && _newPopulation.GeneticsData != null)
                            {
                                if (!_newPopulation.GeneticsData.Contains(locusName))
                                {
                                    res.AND(new MethodResult(false, "New population missing locus " + locusName));
                                }
                                else if (_pop.GeneticsData.GetNumberOfAlleles(locusName) != _newPopulation.GeneticsData.GetNumberOfAlleles(locusName))
                                {
                                    res.AND(new MethodResult(false, "Mismatch for locus " + locusName));
                                }
                            }
                        }

                        // Second check traits
                        foreach (string traitName in _pop.TraitsData.TraitNames)
                        {
                            // Only traits that the target population holds as probabilistic are
                            // compared, and only by how many keys each side has.
                            List<string> probTraitNames = new List<string>(_newPopulation.TraitsData.GetProbabilisticTraitNames());
                            if (probTraitNames.Contains(traitName))
                            {
                                int numKeys = _pop.TraitsData.Get(traitName).Keys.Count;
                                if (numKeys != _newPopulation.TraitsData.Get(traitName).Keys.Count)
                                {
                                    res.AND(new MethodResult(false, "Trait mismatch for trait " + traitName));
                                }
                            }
                        }
                        return res;

                    }
                }
            }
            // case: newPopulation is not assigned
            return new MethodResult(false, "New population not found");
        }

        /// <summary>
        /// Checks the event for validity.
        /// </summary>
        /// <returns>true if the event is valid otherwise false.</returns>
        protected override MethodResult ValidEventSpecificParameters()
        {
            MethodResult result = new MethodResult(true);

            // Compares references, so two distinct populations that share a name still pass this
            // check.
            if (_newPopulation == _pop) result.AND(new MethodResult(false, "Source and Target populations must be different"));
            // the newPopulation cannot be itself
            result.AND(ValidNewPopulation());
            // validate this event
            result.AND(ValidTraits());
            result.AND(ValidTraitCombinations());

            return result;
        }

        #endregion Event Validation Methods

        protected override void SetDefaultLogParameters()
        {
            base.SetDefaultLogParameters();
            // Morph events log clone output by default on top of the base log settings.
            SetLogParameter(LogParams.logClone, true);
        }

        /// <summary>
        /// Updates the event when a trait is renamed.
        /// </summary>
        /// <param name="sender">object raising the event.</param>
        /// <param name="e">old and new trait names.</param>
        private void TraitsData_Renamed(object sender, RenamedEventArgs e)
        {
            // Trait renames are followed in place, keeping the selected combinations, unlike a
            // trait deletion, which clears them.
            _tsData.ChangeTraitName(e.OldName, e.NewName);

            OnDependencyChanged(new EventArgs());
        }
    }
}
