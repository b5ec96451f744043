/*
 * Base type for accumulator updater functions. It holds the target and optional source
 * accumulator, trait and population names, a spatial data source, and a DataTable of parameters
 * whose row order is fixed by each subclass constructor's AddParameter calls. Parameters are
 * stored as strings and read back through typed accessors. Validation checks names against the
 * parent's population, checks each row's text against that row's UpdaterFunctionParameterData, and
 * then runs a virtual per-subclass constraint. XMLInitialization and XMLOutput move the same state
 * to and from an updaterFunction element, with a special encoding for
 * AvailableResourceUpdaterFunction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    /// <summary>
    /// Subclasses only add parameter rows, flags and overrides of ValidParameterSpecificConstraint.
    /// They find each other through the static reflection helpers, which look them up by full type
    /// name or by Description attribute.
    /// </summary>
    public class UpdaterFunction : ICloneable, INamedComponent, ISignalChange
    {
        /// <summary>
        /// Owning Accumulate. It supplies the population used in name validation, the scenario used
        /// in spatial validation, and the prefix in Name. Name, CallDependencyChanged and
        /// GetAssociatedTraits allow it to be null, but the Valid name checks dereference it.
        /// </summary>
        protected Accumulate _parent;

        /// <summary>
        /// Starts as an empty string and is loaded from the accumulator element. It is always
        /// written to XML.
        /// </summary>
        private string _targetAccumulatorName;

        /// <summary>
        /// Written to XML and validated only while _hasSourceAccumulatorName is true.
        /// XMLInitialization leaves the old value when the element is absent.
        /// </summary>
        private string _sourceAccumulatorName;
        /// <summary>
        /// Not set by the constructor, so it stays null until the setter or a sourceTrait element
        /// supplies it.
        /// </summary>
        private string _sourceTraitName;
        /// <summary>
        /// False after the base constructor. Subclasses may set it true, and XMLInitialization
        /// resets it to whether the loaded element has a sourceAccumulator child.
        /// </summary>
        protected bool _hasSourceAccumulatorName;
        /// <summary>
        /// Set only by XMLInitialization, from the presence of a sourceTrait element. It decides
        /// both output and validation of the trait name.
        /// </summary>
        protected bool _hasSourceTraitName;

        /// <summary>
        /// Empty until a sourcePopulation element is loaded or the setter is used.
        /// </summary>
        private string _sourcePopulation;

        /// <summary>
        /// Like the other flags, it gates both XMLOutput and ValidSourcePopulation.
        /// </summary>
        protected bool _hasSourcePopulation;


        /// <summary>
        /// Always non-null after construction. Clone gives the copy its own instance.
        /// </summary>
        protected SpatialDataSource _accumulateSpatialData;

        /// <summary>
        /// ExpressionUpdaterFunction sets it after a successful expression build so it can skip
        /// rebuilding. MemberwiseClone copies its value into clones.
        /// </summary>
        protected bool _functionValidated;

        /// <summary>
        /// Column names of _dtParameters. Each row holds a display name, the current value as a
        /// string, and the row's UpdaterFunctionParameterData, which carries the type, default and
        /// bounds.
        /// </summary>
        public const string COL_PARAMETER_NAME = "Name";
        public const string COL_PARAMETER_VALUE = "Value";
        public const string COL_PARAMETER_DATA = "ParameterData";

        /// <summary>
        /// Subclass list shared by all instances. It is filled on the first name or description
        /// lookup and reused after that.
        /// </summary>
        private static List<Type> _subtypes;

        /// <summary>
        /// One row per parameter. The row index is the parameter index used by every accessor and
        /// by XML load and save.
        /// </summary>
        private System.Data.DataTable _dtParameters;

        #region Component GUI Properties
        [GlobalData(GlobalDataType.Accumulator), Description("Target Accumulator")] 
        public string TargetAccumulatorName
        {
            get { return _targetAccumulatorName; }
            set { _targetAccumulatorName = value; }
        }

        [GlobalData(GlobalDataType.Accumulator), Description("Source Accumulator")]
        public string SourceAccumulatorName
        {
            get { return _sourceAccumulatorName; }
            set { _sourceAccumulatorName = value; }
        }

        public string SourceTraitName
        {
            get { return _sourceTraitName; }
            set { _sourceTraitName = value; }
        }

        /// <summary>
        /// Read-only here, so only subclasses and XMLInitialization can change the flag.
        /// </summary>
        public bool HasSourceAccumulatorName
        {
            get { return _hasSourceAccumulatorName; }
        }

        public bool HasSourceTraitName
        {
            get { return _hasSourceTraitName; }
        }

        [GlobalData(GlobalDataType.Accumulator), Description("SourcePopulation")]
        public string SourcePopulation
        {
            get { return _sourcePopulation; }
            set { _sourcePopulation = value; }
        }

        public bool HasSourcePopulation
        {
            get { return _hasSourcePopulation; }
        }

        /// <summary>
        /// Joins the parent's Name and the text AttributeUtils.GetDescription returns for this
        /// object with a colon. Without a parent it is just that text.
        /// </summary>
        public string Name
        {
            get 
            {
                string typeName = AttributeUtils.GetDescription(this);
                if (_parent != null)
                {
                    return string.Format("{0}:{1}", _parent.Name, typeName);
                }
                else
                {
                    return string.Format("{0}", typeName);
                }
            }
        }

        /// <summary>
        /// Puts the runtime type's description in front of Name, for example "Clear ( X:Clear )" if
        /// the description text is "Clear" and the parent is named X.
        /// </summary>
        public string QualifiedName
        {
            get { return string.Format("{0} ( {1} )", AttributeUtils.GetDescription(this.GetType()), Name); }
        }

        /// <summary>
        /// False unless a subclass constructor or later code sets AccumulateSpatialData.IsActive.
        /// ValidForSimulation checks the spatial data only when it is true.
        /// </summary>
        public bool UsingSpatialData
        {
            get { return _accumulateSpatialData.IsActive; }
        }

        /// <summary>
        /// Returns the live table, so edits to it change stored values without any validation.
        /// </summary>
        public System.Data.DataTable ParametersTable
        {
            get { return _dtParameters; }
        }
        #endregion Component GUI Properties

        #region AccumulatorUpdater interface members
        [GlobalData(GlobalDataType.SpatialData), Description("Accumulate Spatial Data")]
        public SpatialDataSource AccumulateSpatialData
        {
            get { return _accumulateSpatialData; }
            set { _accumulateSpatialData = value; }
        }

        public Accumulate ParentObj
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Gives an empty string when there is no parent or population; see GetAssociatedTraits.
        /// </summary>
        public string TargetAssociatedTraits
        {
            get { return GetAssociatedTraits(_targetAccumulatorName); }
        }

        public string SourceAssociatedTraits
        {
            get { return GetAssociatedTraits(_sourceAccumulatorName); }
        }

        public bool FunctionValidated
        {
            get { return _functionValidated; }
            set { _functionValidated = value; }
        }
        #endregion AccumulatorUpdater Interface Members

        /// <summary>
        /// The table is created here, before the subclass constructor body runs, so subclass
        /// AddParameter calls have a table to add to.
        /// </summary>
        public UpdaterFunction(Accumulate parent)
        {
            _parent = parent;
            _targetAccumulatorName = "";
            _sourceAccumulatorName = "";
            _hasSourceAccumulatorName = false;
            _sourcePopulation = "";
            _hasSourcePopulation = false;

            // Starts inactive. Subclasses that need spatial data set IsActive after this base
            // constructor has run.
            AccumulateSpatialData = new SpatialDataSource();
            AccumulateSpatialData.IsActive = false;

            InitializeParametersTable();
        }

        public object Clone()
        {
            // MemberwiseClone is shallow, so the clone shares _parent and the name strings, and
            // copies the flags.
            UpdaterFunction clone = (UpdaterFunction)this.MemberwiseClone();
            // The copy gets its own spatial data source and parameter table, so changing values on
            // the copy does not touch the original's table or source.
            clone.AccumulateSpatialData = (SpatialDataSource)this.AccumulateSpatialData.Clone();
            clone._dtParameters = _dtParameters.Copy();
            return clone;
        }

        #region Static access to UpdaterFunction subtypes
        /// <summary>
        /// Scans every type in the executing assembly's module named "HexSim nongui.dll" and keeps
        /// those derived from UpdaterFunction at any depth. The module must exist under that exact
        /// name. Each call builds a new list.
        /// </summary>
        public static List<Type> GetUpdaterFunctionSubTypes()
        {
            List<Type> updaterFunctionSubTypes = new List<Type>();
            Module assemblyModule = Assembly.GetExecutingAssembly().GetModule("HexSim nongui.dll");
            Type[] allClassTypes = assemblyModule.GetTypes();
            foreach (Type classType in allClassTypes)
            {
                if (classType.IsSubclassOf(typeof(UpdaterFunction)))
                {
                    updaterFunctionSubTypes.Add(classType);
                }
            }
            return updaterFunctionSubTypes;
        }

        /// <summary>
        /// Starts from a fresh list, so removing entries here does not affect the _subtypes cache.
        /// It drops the five running mean and sum types, four of which XMLOutput uses only as
        /// function names for AvailableResourceUpdaterFunction.
        /// </summary>
        public static List<Type> GetMenuItemUpdaterFunctionSubtypes()
        {
            List<Type> updaterFunctionSubTypes = GetUpdaterFunctionSubTypes();
            updaterFunctionSubTypes.Remove(typeof(ExploredRunningMeanUpdaterFunction));
            updaterFunctionSubTypes.Remove(typeof(ExploredRunningSumUpdaterFunction));
            updaterFunctionSubTypes.Remove(typeof(RunningRangeMeanUpdaterFunction));
            updaterFunctionSubTypes.Remove(typeof(RunningRangeSumUpdaterFunction));
            updaterFunctionSubTypes.Remove(typeof(RunningMeanUpdaterFunction));
            return updaterFunctionSubTypes;
        }

        /// <summary>
        /// Matches on Type.FullName. For these non-generic classes that equals the
        /// GetType().ToString() text XMLOutput writes in the function element. Returns null when
        /// nothing matches.
        /// </summary>
        public static Type GetSubtypeByName(string name)
        {
            if (_subtypes == null)
            {
                _subtypes = GetUpdaterFunctionSubTypes();
            }
            return _subtypes.Find(delegate(Type t) { return t.FullName == name; });
        }

        /// <summary>
        /// Compares the exact Description attribute text, such as "Time Step", and returns the
        /// first match or null. Every subtype searched needs a Description attribute, because d is
        /// dereferenced.
        /// </summary>
        public static Type GetSubtypeByDescription(string description)
        {
            if (_subtypes == null)
            {
                _subtypes = GetUpdaterFunctionSubTypes();
            }
            return _subtypes.Find(delegate(Type t)
            {
                DescriptionAttribute d = (DescriptionAttribute)DescriptionAttribute.GetCustomAttribute(t, typeof(DescriptionAttribute));
                return d.Description == description;
            });
        }
        #endregion Static access to UpdaterFunction subtypes

        #region Accessors for Parameters
        /// <summary>
        /// An index outside the table gives an empty string rather than throwing.
        /// </summary>
        public string GetParameterName(int rowIndex)
        {
            string name = "";
            if (rowIndex >= 0 && rowIndex < _dtParameters.Rows.Count)
            {
                name = _dtParameters.Rows[rowIndex][COL_PARAMETER_NAME].ToString();
            }
            return name;
        }

        public string GetParameterAsString(int rowIndex)
        {
            string v = "";
            if (rowIndex >= 0 && rowIndex < _dtParameters.Rows.Count)
            {
                v = _dtParameters.Rows[rowIndex][COL_PARAMETER_VALUE].ToString();
            }
            return v;
        }

        /// <summary>
        /// Case-insensitive: "1", "true", "True" and "t" are true. Any other text, including an
        /// empty string from an invalid index, is false.
        /// </summary>
        public bool GetParameterAsBool(int rowIndex)
        {
            string str = GetParameterAsString(rowIndex).ToLower();
            bool val = (str == "1" || str == "true" || str == "t");
            return val;
        }

        /// <summary>
        /// Uses invariant culture and allows thousands separators, so "1,000.5" gives 1000.5.
        /// Unparsable or empty text gives 0.
        /// </summary>
        public float GetParameterAsFloat(int rowIndex)
        {
            string str = GetParameterAsString(rowIndex);
            float val = 0.0f;
            float.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val);
            return val;
        }

        /// <summary>
        /// Uses int.TryParse with the current culture and integer style only, so "2.5" or "1,000"
        /// give 0.
        /// </summary>
        public int GetParameterAsInt(int rowIndex)
        {
            string str = GetParameterAsString(rowIndex);
            int val = 0;
            int.TryParse(str, out val);
            return val;
        }

        /// <summary>
        /// Returns null for an index out of range. Callers such as ValidParameter check the range
        /// first.
        /// </summary>
        public UpdaterFunctionParameterData GetParameterData(int rowIndex)
        {
            UpdaterFunctionParameterData ufpd = null;
            if (rowIndex >= 0 && rowIndex < _dtParameters.Rows.Count)
            {
                ufpd = (UpdaterFunctionParameterData)_dtParameters.Rows[rowIndex][COL_PARAMETER_DATA];
            }
            return ufpd;
        }

        /// <summary>
        /// Writes "1" or "0", which GetParameterAsBool reads back as true or false.
        /// </summary>
        public void SetParameter(int rowIndex, bool paramValue)
        {
            string strval = paramValue ? "1" : "0";
            SetParameter(rowIndex, strval);
        }

        /// <summary>
        /// Formatting is delegated to XMLutil.MakeString, the same helper used for the float
        /// overload.
        /// </summary>
        public void SetParameter(int rowIndex, double paramValue)
        {
            SetParameter(rowIndex, XMLutil.MakeString(paramValue));
        }

        public void SetParameter(int rowIndex, float paramValue)
        {
            SetParameter(rowIndex, XMLutil.MakeString(paramValue));
        }

        /// <summary>
        /// No range check and no validation. An invalid rowIndex makes the DataRowCollection
        /// indexer throw, which XMLInitialization's parameter loop relies on catching.
        /// </summary>
        public void SetParameter(int rowIndex, string paramValue)
        {
            DataRow dr = _dtParameters.Rows[rowIndex];
            dr[COL_PARAMETER_VALUE] = paramValue;
        }
        #endregion Accessors for Parameters

        #region Event Handlers
        /// <summary>
        /// Forwards the event to the owning Accumulate. It does nothing when there is no parent.
        /// </summary>
        public void CallDependencyChanged(DependencyChangedEventArgs e)
        {
            if (_parent != null)
            {
                _parent.CallDependencyChanged(e);
            }
        }
        #endregion Event Handlers

        /// <summary>
        /// Loads state from an updaterFunction element. Each optional child sets or clears its
        /// flag, and parameter children are assigned by position to rows 0, 1 and so on. Rows
        /// without a matching parameter element keep their defaults.
        /// </summary>
        public void XMLInitialization(XmlNode node)
        {
            _targetAccumulatorName = XMLutil.GetString(node, "accumulator");

            // Resetting the flag first lets the element's contents, not the subclass constructor,
            // decide whether a source accumulator is used.
            _hasSourceAccumulatorName = false;
            if (node["sourceAccumulator"] != null)
            {
                _sourceAccumulatorName = XMLutil.GetString(node, "sourceAccumulator");
                _hasSourceAccumulatorName = true;
            }

            _hasSourcePopulation = false;
            if (node["sourcePopulation"] != null)
            {
                _sourcePopulation = XMLutil.GetString(node, "sourcePopulation");
                _hasSourcePopulation = true;
            }

            _hasSourceTraitName = false;
            if (node["sourceTrait"] != null)
            {
                _sourceTraitName = XMLutil.GetString(node, "sourceTrait");
                _hasSourceTraitName = true;
            }

            XmlNodeList parameterNodes = node.SelectNodes("parameter");
            // Every row goes back to its default before loading, so values from an earlier load do
            // not survive in rows the XML omits.
            ResetParametersTable();
            int pi = 0;
            foreach (XmlNode parameterNode in parameterNodes)
            {
                try
                {
                    // pi is incremented before the call, so a failed assignment still moves on to
                    // the next row. Extra parameter elements beyond the row count throw and are
                    // silently skipped.
                    SetParameter(pi++, XMLutil.GetString(parameterNode));
                }
                catch (Exception)
                {
                }
            }

            // AvailableResourceUpdaterFunction saves only row 0 as a parameter, so pi is normally
            // 1 here and rows 1 and 2 are filled from the function type name.
            if (this.GetType() == typeof(AvailableResourceUpdaterFunction))
            {
                String subtypeName = XMLutil.GetString(node, "function");
                Type subtype = UpdaterFunction.GetSubtypeByName(subtypeName);
                // The pairs written into rows 1 and 2 are: ExploredRunningMean (0, 1),
                // ExploredRunningSum (0, 0), RunningRangeMean (1, 1), and any other name (1, 0).
                // This mirrors the pairing XMLOutput uses.
                if (subtype == typeof(ExploredRunningMeanUpdaterFunction))
                {
                    SetParameter(pi++, (float)0.0);
                    SetParameter(pi++, (float)1.0);
                }
                else if (subtype == typeof(ExploredRunningSumUpdaterFunction))
                {
                    SetParameter(pi++, (float)0.0);
                    SetParameter(pi++, (float)0.0);
                }
                else if (subtype == typeof(RunningRangeMeanUpdaterFunction))
                {
                    SetParameter(pi++, (float)1.0);
                    SetParameter(pi++, (float)1.0);
                }
                else
                {
                    SetParameter(pi++, (float)1.0);
                    SetParameter(pi++, (float)0.0);
                }
            }

            // Clearing the series name first means that, without an accumulateSpatialData element,
            // XMLOutput later omits that element too.
            AccumulateSpatialData.SetSeriesName("");
            if (node["accumulateSpatialData"] != null)
            {
                this.AccumulateSpatialData.XMLInitialization(node["accumulateSpatialData"]);
            }
        }

        /// <summary>
        /// Writes the elements in this order: accumulator, the optional source elements, function,
        /// parameters, then the optional accumulateSpatialData. XMLInitialization reads named
        /// elements by name and parameters by position.
        /// </summary>
        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("updaterFunction");

            xmlw.WriteElementString("accumulator", _targetAccumulatorName);
            if (_hasSourceAccumulatorName)
            {
                xmlw.WriteElementString("sourceAccumulator", _sourceAccumulatorName);
            }

            if (_hasSourceTraitName)
            {
                xmlw.WriteElementString("sourceTrait", _sourceTraitName);
            }

            if (_hasSourcePopulation)
            {
                xmlw.WriteElementString("sourcePopulation", _sourcePopulation);
            }

            // Rows 1 and 2 are encoded as one of four function type names, chosen by whether each
            // row's stored text is exactly "0". For example, row 1 "0" and row 2 "1" writes
            // ExploredRunningMeanUpdaterFunction.
            if (this.GetType() == typeof(AvailableResourceUpdaterFunction))
            {
                if (GetParameterAsString(1) == "0")
                {
                    if (GetParameterAsString(2) == "0")
                    {
                        xmlw.WriteElementString("function", (typeof(ExploredRunningSumUpdaterFunction)).ToString());
                    }
                    else
                    {
                        xmlw.WriteElementString("function", (typeof(ExploredRunningMeanUpdaterFunction)).ToString());
                    }
                }
                else
                {
                    if (GetParameterAsString(2) == "0")
                    {
                        xmlw.WriteElementString("function", (typeof(RunningRangeSumUpdaterFunction)).ToString());
                    }
                    else
                    {
                        xmlw.WriteElementString("function", (typeof(RunningRangeMeanUpdaterFunction)).ToString());
                    }
                }
                // Only row 0 is written as a parameter for this type.
                string sp = this.GetParameterAsString(0);
                xmlw.WriteElementString("parameter", sp);
            }
            else
            {
                // For every other type, the function element is the type's full name, followed by
                // all rows in index order.
                xmlw.WriteElementString("function", this.GetType().ToString());
                for (int i = 0; i < _dtParameters.Rows.Count; ++i)
                {
                    string p = this.GetParameterAsString(i);
                    xmlw.WriteElementString("parameter", p);
                }
            }

            // An empty series name means no spatial data element is written, even when spatial
            // data is active.
            if (this.AccumulateSpatialData.SeriesName != "")
            {
                this.AccumulateSpatialData.XMLOutput(xmlw, "accumulateSpatialData");
            }

            xmlw.WriteEndElement();
        }

        /// <summary>
        /// Builds a multi-line description of the function: its names, the target accumulator, the
        /// spatial data or "No Spatial Data", and each row's name, value, type, default and bounds.
        /// </summary>
        public string AsString()
        {
            StringBuilder outStringBuilder = new StringBuilder();
            outStringBuilder.AppendFormat("{0} <> {1}", this, this.Name);

            outStringBuilder.AppendFormat("\nAccumulatorName=\"{0}\"", this.TargetAccumulatorName);

            if (this.UsingSpatialData)
            {
                outStringBuilder.AppendFormat("\nAccumulateSpatialData=\"{0}\"", this.AccumulateSpatialData);
            }
            else
            {
                outStringBuilder.Append("\nNo Spatial Data");
            }

            if (_dtParameters.Rows.Count > 0)
            {
                outStringBuilder.Append("\nParameters:");

                foreach (DataRow dr in _dtParameters.Rows)
                {
                    UpdaterFunctionParameterData ufpd = (UpdaterFunctionParameterData)dr[COL_PARAMETER_DATA];

                    outStringBuilder.AppendFormat("\n\"{0}\"={1} type={2} default={3} [{4},{5}]", dr[COL_PARAMETER_NAME], dr[COL_PARAMETER_VALUE], ufpd.Type, ufpd.DefaultValue, ufpd.LowerBound, ufpd.UpperBound);

                }
            }
            else
            {
                outStringBuilder.Append("\nNo Parameters");
            }

            return outStringBuilder.ToString();
        }

        /// <summary>
        /// The new row's value starts as the parameter data's DefaultValue, and its index is the
        /// number of rows already added.
        /// </summary>
        protected void AddParameter(string name, UpdaterFunctionParameterData parameterData)
        {
            if (_dtParameters == null)
            {
                InitializeParametersTable();
            }
            _dtParameters.Rows.Add(new object[] { name, parameterData.DefaultValue, parameterData });
        }

        /// <summary>
        /// Disposes any earlier table and creates the three columns that every accessor reads by
        /// name.
        /// </summary>
        private void InitializeParametersTable()
        {
            if (_dtParameters != null)
            {
                _dtParameters.Dispose();
            }
            _dtParameters = new System.Data.DataTable("Parameters");
            _dtParameters.Columns.Add(COL_PARAMETER_NAME, typeof(string));
            _dtParameters.Columns.Add(COL_PARAMETER_VALUE, typeof(string));
            _dtParameters.Columns.Add(COL_PARAMETER_DATA, typeof(UpdaterFunctionParameterData));
        }

        /// <summary>
        /// Restores each row's value from its own DefaultValue and keeps the rows themselves.
        /// </summary>
        private void ResetParametersTable()
        {
            foreach (DataRow dr in _dtParameters.Rows)
            {
                UpdaterFunctionParameterData ufpd = (UpdaterFunctionParameterData)dr[COL_PARAMETER_DATA];
                dr[COL_PARAMETER_VALUE] = ufpd.DefaultValue;
            }
        }

        /// <summary>
        /// Gives the label used in validation messages: "Integer" for int and Int64, "Boolean" for
        /// Boolean, otherwise the full type name, such as "System.Single".
        /// </summary>
        private string TypeName(Type type)
        {
            if (type == typeof(int) || type == typeof(Int64))
                return "Integer";
            else if (type == typeof(Boolean))
                return "Boolean";
            else
                return type.ToString();
        }


        /// <summary>
        /// A Boolean accepts only 0 or 1. Any other type must have a static Parse that accepts the
        /// float's ToString text. For an int parameter, 3 passes, while 2.5 gives "2.5",
        /// Int32.Parse throws, and the result is false. A type without a static Parse also ends up
        /// as false.
        /// </summary>
        private bool IsValidAsType(Type paramType, Single value)
        {
            try
            {
                if (paramType == typeof(Boolean))
                {
                    return value == 0.0 || value == 1.0;
                }
                else
                {
                    object tmp = paramType.InvokeMember("Parse", BindingFlags.InvokeMethod, null, null, new string[] { value.ToString() }).ToString();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up the population's associated traits for the accumulator name, or gives an empty
        /// string when there is no parent or population.
        /// </summary>
        private string GetAssociatedTraits(string accumulatorName)
        {
            string result = "";
            if (_parent != null && _parent.Population != null)
            {
                result = _parent.Population.TraitsData.GetAssociatedTraitsAsString(accumulatorName);
            }
            return result;
        }

        /// <summary>
        /// Checks in this order: a population exists, the name is not empty, and the name is in the
        /// population's traits. The first failure sets an error. Needs ParentObj to be non-null.
        /// </summary>
        private MethodResult ValidTraitName(string prefixText, string traitName)
        {
            MethodResult mr = new MethodResult(true);
            // The doubled braces leave a {0} placeholder for the reason, so "Source" and "T"
            // become: Source trait "T" {0}, then Source trait "T" cannot be left unspecified.
            string base_message = string.IsNullOrEmpty(traitName) ? string.Format("{0} trait {{0}}", prefixText) : string.Format("{0} trait \"{1}\" {{0}}", prefixText, traitName);
            PopParameters pop = this.ParentObj.Population;
            if (pop == null)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, "must be validated against a population.\nNo population is specified."));
            }
            else if (traitName == "")
            {
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, "cannot be left unspecified."));
            }
            else if (!pop.TraitsData.Contains(traitName))
            {
                mr.Status = false;
                string message2 = string.Format("not found in population \"{0}\".", pop.Name);
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, message2));
            }
            return mr;
        }

        /// <summary>
        /// Same check order as ValidTraitName, against the population's AccumulatorData. For
        /// example: Target accumulator "A" not found in population "P".
        /// </summary>
        private MethodResult ValidAccumulatorName(string prefixText, string accumulatorName)
        {
            MethodResult mr = new MethodResult(true);
            string base_message = string.IsNullOrEmpty(accumulatorName) ? string.Format("{0} accumulator {{0}}", prefixText) : string.Format("{0} accumulator \"{1}\" {{0}}", prefixText, accumulatorName);
            PopParameters pop = this.ParentObj.Population;
            if (pop == null)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, "must be validated against a population.\nNo population is specified."));
            }
            else if (accumulatorName == "")
            {
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, "cannot be left unspecified."));
            }
            else if (!pop.AccumulatorData.Contains(accumulatorName))
            {
                mr.Status = false;
                string message2 = string.Format("not found in population \"{0}\".", pop.Name);
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, message2));
            }
            return mr;
        }

        /// <summary>
        /// Like the other name checks, this one reports an error when no population is assigned.
        /// </summary>
        private MethodResult ValidSourcePopulation(string prefixText, string sourcePopulation)
        {
            MethodResult mr = new MethodResult(true);
            // The message has no "accumulator" or "trait" word, so it reads, for example:
            // SourcePopulation "X" not found.
            string base_message = string.IsNullOrEmpty(sourcePopulation) ? string.Format("{0} {{0}}", prefixText) : string.Format("{0} \"{1}\" {{0}}", prefixText, sourcePopulation);
            PopParameters pop = this.ParentObj.Population;
            if (pop == null)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, "must be validated against a population.\nNo population is specified."));
            }
            else if (sourcePopulation == "")
            {
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, "cannot be left unspecified."));
            }
            else if (!pop.PopParamsMgr.Contains(sourcePopulation))
            {
                mr.Status = false;
                string message2 = string.Format("not found.", new object[0]);
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format(base_message, message2));
            }
            return mr;
        }

        /// <summary>
        /// Checks the index, then the stored value's type and bounds. The subclass constraint runs
        /// only when that generic check succeeds.
        /// </summary>
        public MethodResult ValidParameter(int rowIndex)
        {
            MethodResult mr = new MethodResult(true);
            if (rowIndex < 0 || rowIndex >= _dtParameters.Rows.Count)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, "Invalid Parameter Index");
            }
            else
            {
                mr = ValidParameter(GetParameterAsString(rowIndex), rowIndex);
                if (mr)
                {
                    mr = ValidParameterSpecificConstraint(rowIndex);
                }
            }
            return mr;
        }

        /// <summary>
        /// Checks the given text rather than the stored value, so a candidate value can be tested
        /// before SetParameter. Any exception becomes an error result instead of propagating.
        /// </summary>
        public MethodResult ValidParameter(string valueText, int rowIndex)
        {
            MethodResult mr = new MethodResult(true);
            if (rowIndex < 0 || rowIndex >= _dtParameters.Rows.Count)
            {
                mr.SetStatus(MethodResult.FailLevel.Error, "Invalid Parameter Index");
                return mr;
            }

            UpdaterFunctionParameterData ufpp = GetParameterData(rowIndex);
            string base_message = string.Format("Parameter \"{0}\":", GetParameterName(rowIndex));
            try
            {
                // String parameters skip numeric checks. An empty ValidStringPairs list accepts
                // any text. Otherwise the text must equal one key exactly, with case counted.
                if (ufpp.Type == typeof(string))
                {

                    List<KeyValuePair<string, string>> dictionary = ufpp.ValidStringPairs;
                    bool validFound = false;
                    if (dictionary.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> item in dictionary)
                        {
                            validFound = (item.Key == valueText);
                            if (validFound)
                            {
                                break;
                            }
                        }
                        if (!validFound)
                        {
                            mr.SetStatus(MethodResult.FailLevel.Error, string.Format("{0} Invalid value.", base_message));
                        }
                    }
                    return mr;
                }

                // Numeric checks run in order, and only the first failure is reported: parse,
                // type, then inclusive bounds. With bounds 0 and 1, "1.5" fails with "Value cannot
                // be more than 1.", while "1" passes.
                float result = 0.0F;
                bool parsed = float.TryParse(valueText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);
                if (!parsed)
                {
                    mr.SetStatus(MethodResult.FailLevel.Error, string.Format("{0} Invalid value.", base_message));
                }
                else if (!IsValidAsType(ufpp.Type, result))
                {
                    mr.SetStatus(MethodResult.FailLevel.Error, string.Format("{0} Invalid {1} value.", base_message, TypeName(ufpp.Type)));
                }
                else if (result < ufpp.LowerBound)
                {
                    mr.SetStatus(MethodResult.FailLevel.Error, string.Format("{0} Value must be at least {1}.", base_message, ufpp.LowerBound));
                }
                else if (result > ufpp.UpperBound)
                {
                    mr.SetStatus(MethodResult.FailLevel.Error, string.Format("{0} Value cannot be more than {1}.", base_message, ufpp.UpperBound));
                }
            }
            catch (Exception e)
            {
                // Keeps exceptions, such as one from a null parameter data entry, as an error
                // message holding the exception text.
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format("{0} Validation triggered an exception:\n{1}", base_message, e.Message));
            }
            return mr;
        }

        /// <summary>
        /// The target accumulator is always required, so an empty name fails with "cannot be left
        /// unspecified".
        /// </summary>
        public MethodResult ValidTargetAccumulator()
        {
            return ValidAccumulatorName("Target", _targetAccumulatorName);
        }

        /// <summary>
        /// Succeeds without checking when the function has no source accumulator.
        /// </summary>
        public MethodResult ValidSourceAccumulator()
        {
            MethodResult mr = new MethodResult(true);
            if (this.HasSourceAccumulatorName)
            {
               return ValidAccumulatorName("Source", _sourceAccumulatorName);
            }
            return mr;
        }

        /// <summary>
        /// Succeeds without checking unless a sourceTrait element was loaded.
        /// </summary>
        public MethodResult ValidSourceTrait()
        {
            MethodResult mr = new MethodResult(true);
            if (this.HasSourceTraitName)
            {
                return ValidTraitName("Source", _sourceTraitName);
            }
            return mr;
        }

        /// <summary>
        /// Succeeds without checking unless a sourcePopulation element was loaded.
        /// </summary>
        public MethodResult ValidSourcePopulation()
        {
            MethodResult mr = new MethodResult(true);
            if (this.HasSourcePopulation)
            {
                return ValidSourcePopulation("SourcePopulation", _sourcePopulation);
            }
            return mr;
        }

        /// <summary>
        /// Called by ValidParameter only after a row passes the generic checks. Subclasses override
        /// it for cross-row or non-numeric rules.
        /// </summary>
        public virtual MethodResult ValidParameterSpecificConstraint(int rowIndex)
        {
            MethodResult mr = new MethodResult(true);
            return mr;
        }

        /// <summary>
        /// Combines every check into one result instead of stopping at the first failure.
        /// </summary>
        public MethodResult ValidForSimulation()
        {
            // Validate target accumulator
            MethodResult mr = ValidTargetAccumulator();

            // Validate source accumulator
            mr.AND(ValidSourceAccumulator());

            mr.AND(ValidSourcePopulation());
            mr.AND(ValidSourceTrait());

            // Validate spatial data
            if (this.UsingSpatialData)
            {
                // Spatial data is checked against the parent's scenario only while it is active.
                mr.AND(_accumulateSpatialData.ValidForSimulation(this.ParentObj.TheScenario));
            }

            // Validate parameters
            for (int i = 0; i < _dtParameters.Rows.Count; ++i)
            {
                // Runs ValidParameter for every row, so an override of
                // ValidParameterSpecificConstraint that ignores rowIndex can add the same message
                // once per row.
                mr.AND(ValidParameter(i));
            }
            return mr;
        }
    }
}
