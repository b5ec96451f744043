/*
 * Defines updater function kinds for an Accumulate parent; each constructor only configures the
 * shared UpdaterFunction base by setting source flags, attaching a spatial data source and adding
 * parameters. The stream-based kinds attach a StreamNetwork source and hand their first string
 * parameter the ValidPropertyNames method itself, which lists property names of the stream network
 * named by that source. Two kinds override ValidParameterSpecificConstraint to reject an
 * unspecified stream, or, for terrestrial selection, a count below one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace HexSimDomain
{
    //biofilter
    [Description("Aquatic Resource")] //do not allow habitatadd because stream property depends on stream grid
    [PopulationTypeRequirement(PopParameters.PopulationType.aquatic)]
    public class SaveNetworkResourceUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Flags a source accumulator name, attaches a StreamNetwork source and adds one string
        /// parameter. The source is created before ValidPropertyNames is registered, and that
        /// method reads its series name.
        /// </summary>
        public SaveNetworkResourceUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            _hasSourceAccumulatorName = true;
            _accumulateSpatialData = new SpatialDataSource(SeriesType.StreamNetwork);
            AddParameter("Stream Attribute", new UfpdString());
            GetParameterData(0).SetValidStringPairs(ValidPropertyNames);
        }
        /// <summary>
        /// Returns an empty list unless a parent and scenario exist, a stream name is chosen and
        /// the workspace's stream network manager holds it. Otherwise each property name of that
        /// network is paired with itself, so shown text and stored value match. Example: properties
        /// "depth" and "flow" give (depth, depth) and (flow, flow).
        /// </summary>
        public List<KeyValuePair<String, String>> ValidPropertyNames()
        {
            List<KeyValuePair<String, String>> listofpairs = new List<KeyValuePair<String, String>>();
            String streamName = _accumulateSpatialData.SeriesName;
            if (_parent != null && _parent.TheScenario != null && streamName != "" && _parent.TheScenario.WSMgr.SNMgr.Contains(streamName))
            {
                String[] propertyNames = _parent.TheScenario.WSMgr.SNMgr[streamName].GetPropertyNames();
                foreach (String s in propertyNames)
                {
                    listofpairs.Add(new KeyValuePair<string, string>(s, s));
                }
            }
            return listofpairs;
        }
    }

    //biofilter and persistent source
    [Description("Aquatic Property")]  //do not allow habitatadd because stream property depends on stream grid
    [PopulationTypeRequirement(PopParameters.PopulationType.aquatic)]
    public class SavePropertyUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Same setup as the network resource kind but without the source accumulator flag.
        /// </summary>
        public SavePropertyUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            _accumulateSpatialData = new SpatialDataSource(SeriesType.StreamNetwork);
            AddParameter("Stream Property", new UfpdString());
            GetParameterData(0).SetValidStringPairs(ValidPropertyNames);
        }
        /// <summary>
        /// Adds the scenario's persistent stream data names after the stream's properties; both are
        /// built only when the stream guard passes, so with no stream chosen the persistent names
        /// are not offered either.
        /// </summary>
        public List<KeyValuePair<String, String>> ValidPropertyNames()
        {
            List<KeyValuePair<String, String>> listofpairs = new List<KeyValuePair<String, String>>();
            String streamName = _accumulateSpatialData.SeriesName;
            if (_parent != null && _parent.TheScenario != null && streamName != "" && _parent.TheScenario.WSMgr.SNMgr.Contains(streamName))
            {
                String[] propertyNames = _parent.TheScenario.WSMgr.SNMgr[streamName].GetPropertyNames();
                foreach (String s in propertyNames)
                {
                    listofpairs.Add(new KeyValuePair<string, string>(s, s));
                }
                foreach (String s in _parent.TheScenario.GetPersistantStreamDataNames())
                {
                    listofpairs.Add(new KeyValuePair<string, string>(s, s));
                }
            }
            return listofpairs;
        }
        /// <summary>
        /// The row index is not used: the only check is that a stream series has been chosen.
        /// </summary>
        public override MethodResult ValidParameterSpecificConstraint(int rowIndex)
        {
            MethodResult mrout = new MethodResult(true);
            if (_accumulateSpatialData.SeriesName == "")  //stream data type show has stream data
            {
                mrout.SetStatus(MethodResult.FailLevel.Error,
                                "Aquatic Property is invalid when spatial data is unspecified.");
            }
            return mrout;
        }
    }

    //works for both terrestrial and aquatic domains
    //selects from habitat units of the population
    [Description("Subpopulation Selector")]
    public class SubpopulationSelectorUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Chooses the parameter by the parent population's type, so the parent and its population
        /// are read during construction. Aquatic gets a StreamNetwork source and a string parameter
        /// drawn from stream properties; other types get an integer group count, and no source is
        /// created here.
        /// </summary>
        public SubpopulationSelectorUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            _hasSourceAccumulatorName = true;
            if (_parent.Population.PopType == PopParameters.PopulationType.aquatic)
            {
                _accumulateSpatialData = new SpatialDataSource(SeriesType.StreamNetwork);
                AddParameter("Number Per Reach", new UfpdString());
                GetParameterData(0).SetValidStringPairs(ValidPropertyNames);
            }
            else
            {
                AddParameter("Number Per Group", new UfpdInt());
            }
        }
        /// <summary>
        /// Same list as the aquatic property kind: stream property names, then persistent stream
        /// data names, only when the chosen stream exists.
        /// </summary>
        public List<KeyValuePair<String, String>> ValidPropertyNames()
        {
            List<KeyValuePair<String, String>> listofpairs = new List<KeyValuePair<String, String>>();
            String streamName = _accumulateSpatialData.SeriesName;
            if (_parent != null && _parent.TheScenario != null && streamName != "" && _parent.TheScenario.WSMgr.SNMgr.Contains(streamName))
            {
                String[] propertyNames = _parent.TheScenario.WSMgr.SNMgr[streamName].GetPropertyNames();
                foreach (String s in propertyNames)
                {
                    listofpairs.Add(new KeyValuePair<string, string>(s, s));
                }
                foreach (String s in _parent.TheScenario.GetPersistantStreamDataNames())
                {
                    listofpairs.Add(new KeyValuePair<string, string>(s, s));
                }
            }
            return listofpairs;
        }
        /// <summary>
        /// A missing population returns a failed result before the type-specific rule is checked.
        /// </summary>
        public override MethodResult ValidParameterSpecificConstraint(int rowIndex)
        {
            MethodResult mrout = new MethodResult(true);
            if (_parent.Population == null)
            {
                return new MethodResult(false, "Parent population not set");
            }
            if (_parent.Population.PopType == PopParameters.PopulationType.aquatic)
            {
                if (_accumulateSpatialData.SeriesName == "")  //stream data type show has stream data
                {
                    mrout.SetStatus(MethodResult.FailLevel.Error,
                                    "Subpopulation Selector is invalid when spatial data is unspecified.");
                }
            }
            else
            {
                // Reads the first parameter, the per-group count; example: 0 fails, 1 passes.
                int selectedItems = GetParameterAsInt(0);
                if (selectedItems < 1)
                {
                    mrout.SetStatus(MethodResult.FailLevel.Error,
                                    "Number to select must be at least 1");
                }
            }
            return mrout;
        }
    }


    //counts presence of patch as 0 or 1
    [Description("Aquatic Reach Occupancy")]
    [PopulationTypeRequirement(PopParameters.PopulationType.aquatic)]
    public class SaveReachTotalUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Only flags a source population; no parameters or spatial data are added.
        /// </summary>
        public SaveReachTotalUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            _hasSourcePopulation = true;
        }
    }

    #region Terrestrial

    //ufwhole
    [Description("Hexagon Presence")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class HexPresenceUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Sets the base's accumulate spatial data source active and adds no parameters.
        /// </summary>
        public HexPresenceUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AccumulateSpatialData.IsActive = true;
        }
    }

    [Description("Stochastic Trigger")] //don't allow habitatadd
    public class StochasticTriggerUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// A single probability parameter is this kind's only setting.
        /// </summary>
        public StochasticTriggerUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AddParameter("Trigger Probability", new UfpdProbability());
        }
    }

    [Description("Subpopulation Assign")] //don't allow habitatadd
    public class SubpopulationAssignUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Parameters are indexed in the order added: the individual count is 0 and the float value
        /// named by COL_PARAMETER_VALUE is 1.
        /// </summary>
        public SubpopulationAssignUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            AddParameter("Individual Count", new UfpdPositiveInt());
            AddParameter(COL_PARAMETER_VALUE, new UfpdFloat());
        }
    }

    [Description("Group Sum")] //habitatadd is ok because we use the new field name
    public class GroupSumUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Only flags a source accumulator name; no parameters are added.
        /// </summary>
        public GroupSumUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            _hasSourceAccumulatorName = true;
        }
    }

    //ufwhole
    [Description("Trait Value Index")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class TraitIdUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Only flags a source trait name.
        /// </summary>
        public TraitIdUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            _hasSourceTraitName = true;
        }
    }

    [Description("Mate Verification")]
    public class MateVerificationUpdaterFunction : UpdaterFunction
    {
        /// <summary>
        /// Only flags a source population, as the reach occupancy kind does.
        /// </summary>
        public MateVerificationUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            _hasSourcePopulation = true;
        }
    }

    #endregion Terrestrial

}
