using System;
using System.Collections.Generic;
using HexSimDomain;

namespace HexSimDomain
{
    ///<summary>
    /// Class representing a sequence of stream networks.
    /// </summary>
    public class StreamNetworkSeries : SpatialDataSeries<StreamNetwork>
    {
        #region Main Instance

        ///<summary>
        /// Main spatial data file of the stream network.
        /// </summary>
        private string _mainSpatialDataFile;

        ///<summary>
        /// Names of the properties of the stream network.
        /// </summary>
        private List<string> _propertyNames;

        ///<summary>
        /// Maps user-string stream network setups to unsigned integers.
        /// </summary>
        private Dictionary<string, uint> _stepsToIntMap;

        ///<summary>
        /// Gets the main spatial data file for the stream network.
        /// </summary>
        public string MainSpatialDataFile()
        {
            return _mainSpatialDataFile;
        }

        ///<summary>
        /// Sets the main spatial data file for the stream network.
        /// </summary>
        /// <param name="file">The spatial data file</param>
        public void SetMainSpatialDataFile(string file)
        {
            _mainSpatialDataFile = file;
        }

        ///<summary>
        /// Adds 'steps' to the map.
        /// </summary>
        /// <param name="steps">The string.</param>
        public void AddStepsToMap(string steps)
        {
            uint mapTo;
            // IndexOf returns the first dash, so a label like "3-7" maps to 3; "3-7-9" also maps
            // to 3. A label without digits before the dash makes Convert.ToUInt32 throw.
            int lastIndexOfDash = steps.IndexOf('-');
            // no dash
            if (lastIndexOfDash == -1)
            {
                // A dashless label must be a plain unsigned number, or Convert.ToUInt32 throws;
                // "12" maps to 12.
                mapTo = Convert.ToUInt32(steps);
                // The label "1" is stored under the key "Network" with value 0 rather than under
                // "1" with value 1.
                if (mapTo == 1)
                {
                    mapTo = 0;
                    steps = "Network";
                }
            }
            else
            {
                mapTo = Convert.ToUInt32(steps.Substring(0, lastIndexOfDash));
            }
            // A duplicate label keeps its first mapping; later calls with the same label are
            // ignored.
            if (!_stepsToIntMap.ContainsKey(steps))
            {
                _stepsToIntMap.Add(steps, mapTo);
            }
        }

        ///<summary>
        /// Gets 'steps' from the map.
        /// </summary>
        /// <param name="steps">The string.</param>
        public uint GetStepFromMap(string steps)
        {
            // Throws KeyNotFoundException when the label was never added; no fallback value is
            // returned.
            return _stepsToIntMap[steps];
        }

        ///<summary>
        /// Gets 'steps' from the map that corresponds to 'step'.
        /// </summary>
        /// <param name="step">A numeric time step.</param>
        public string GetStepStringFromStep(uint step)
        {
            // Several labels can map to the same number (for example "3-7" and "3-9" both map to
            // 3); this returns whichever the dictionary enumerates first.
            foreach (KeyValuePair<string, uint> item in _stepsToIntMap)
            {
                if (item.Value == step) return item.Key;
            }
            // An empty string means no label maps to this step.
            return "";
        }

        #endregion

        #region Public interface

        ///<summary>
        /// Constructor.
        /// </summary>
        public StreamNetworkSeries()
        {
            _datatype = SeriesType.StreamNetwork;
            _stepsToIntMap = new Dictionary<string, uint>();
            _propertyNames = new List<string>();
        }

        ///<summary>
        /// Gets the desired time step.
        /// </summary>
        /// <param name="step">The time step to locate.</param>
        /// <param name="create">A flag specifying whether to create the time step</param>
        public override StreamNetwork LocateTimeStep(uint step, bool create)
        {
            StreamNetwork network = base.LocateTimeStep(step, create);
            return network;
        }

        ///<summary>
        /// Gets all property names.
        /// </summary>
        public string[] GetPropertyNames()
        {
            return _propertyNames.ToArray();
        }

        ///<summary>
        /// Adds a property name if it is not already present.
        /// </summary>
        public bool AddPropertyName(string propertyName)
        {
            // Names compare case-sensitively, so "Flow" and "flow" are both kept.
            if (!_propertyNames.Contains(propertyName))
            {
                _propertyNames.Add(propertyName);
                return true;
            }
            else
            {
                return false;
            }
        }



        #region MethodResult Functions
        ///<summary>
        /// Specified whether the propery name is valid.
        /// </summary>
        public MethodResult ValidPropertyName(string propertyName)
        {
            MethodResult result = new MethodResult(true);

            if (string.IsNullOrEmpty(propertyName))
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    "Property name is null or unspecified.");
            }
            else
            {
                // Only names already added through AddPropertyName pass; the networks' own
                // property lists are not consulted here.
                if (!_propertyNames.Contains(propertyName))
                {
                    result.SetStatus(MethodResult.FailLevel.Error,
                        string.Format("Property name \"{0}\" is invalid.", propertyName));
                }
            }
            return result;
        }

        ///<summary>
        /// Specified whether the propery name is allowed to be added.
        /// </summary>
        public MethodResult ValidNewPropertyName(string propertyName)
        {
            MethodResult result = new MethodResult(true);

            if (string.IsNullOrEmpty(propertyName))
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    "Property name cannot be null or unspecified.");
            }
            else
            {
                // New names are checked only against the network at time step 1, and the check
                // fails outright when that step is absent.
                if (_sequence.ContainsKey(1))
                {
                    if (_sequence[1].PropertyNames.Contains(propertyName))
                    {
                        result.SetStatus(MethodResult.FailLevel.Error,
                            string.Format("Property name \"{0}\" is already used in this Stream Network.", propertyName));
                    }
                }
                else
                {
                    result.SetStatus(MethodResult.FailLevel.Error,
                        string.Format("Property name \"{0}\" cannot be used because Stream Network does not have time step 1.", propertyName));
                }
            }
            return result;
        }
        #endregion
        #endregion

        #region Protected inherit methods
        ///<summary>
        /// Creates a copy of the stream network at the given time step from the spatial data manager.
        /// </summary>
        /// <param name="step">The time step to copy.</param>
        /// <param name="mgr">The WorkspaceManager</param>
        protected override StreamNetwork NewTimeStep(uint step, WorkspaceManager mgr)
        {
            // Called by the base series when a step is created, so every step is built from the
            // workspace manager.
            return new StreamNetwork(step, mgr);
        }
        #endregion
    }
}
