/*
 * Turns a scenario XML file into a set of variant scenario files for sensitivity analysis. Load
 * validates the file against the scenario.xsd beside the executing assembly, then walks the
 * document and creates one AppInfoRecord for each schema appinfo annotation on a simple-typed
 * element. The caller sets range, increments and active flags on those records through Data.
 * Generate then builds a value list for each active record and takes the cartesian product of the
 * lists. For each combination it rewrites the shared XmlDocument in place, saves a numbered
 * scenario file, logs the values to KEY.csv and registers the names in a batch file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Reflection;

using System.Windows.Forms;

using HexSimDomain;

namespace SensitivityAnalysis
{
    /// <summary>
    /// Holds one loaded scenario document and the records that point into it. Load must run before
    /// Generate, because the records keep references to elements of _doc.
    /// </summary>
    public class AppInfoData
    {
        /// <summary>
        /// The loaded scenario. Generate writes new values into its elements, so after a run it
        /// holds the values of the last combination written.
        /// </summary>
        private XmlDocument _doc;
        /// <summary>
        /// Records are added in document order during Load, and Load clears the list again before
        /// each load.
        /// </summary>
        private List<AppInfoRecord> _data;
        /// <summary>
        /// Collects validation messages from ValidationCallBack. Load never clears it, so messages
        /// pile up across loads.
        /// </summary>
        private string _errors;
        /// <summary>
        /// Counter appended to the scenario file names. Generate resets it to 0 at the start of
        /// each run.
        /// </summary>
        private int _extension;
        private string _path;

        /// <summary>
        /// Passed to every record Load creates, so each record chooses its validators by the same
        /// mode.
        /// </summary>
        private bool _useNormal;

        public List<AppInfoRecord> Data
        {
            get { return _data; }
        }

        public AppInfoData(bool useNormal)
        {
            _data = new List<AppInfoRecord>();
            _errors = "";
            _doc = new XmlDocument();
            _extension = 0;
            _useNormal = useNormal;
        }

        /// <summary>
        /// Any failure, whether a missing schema, a missing file, a validation exception or an
        /// unparsable value, is shown in a message box rather than rethrown. _data can be left
        /// partly filled when that happens.
        /// </summary>
        public void Load(string XmlFullName)
        {
            _path = XmlFullName;

            FileStream xsdfs = null;
            FileStream fs = null;
            XmlReader xr = null;

            // Cleared before the try, so a load that fails still drops the records from the
            // previous file.
            _data.Clear();

            try
            {
                // The schema is always read from the directory of the executing assembly, not from
                // the directory of the scenario.
                String xsdPath = String.Format("{0}{1}{2}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.DirectorySeparatorChar, "scenario.xsd");
                xsdfs = new FileStream(xsdPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                XmlSchema schema = XmlSchema.Read(xsdfs, new ValidationEventHandler(ValidationCallBack));

                XmlReaderSettings config = new XmlReaderSettings();
                config.Schemas.Add(schema);
                config.ValidationType = ValidationType.Schema;

                fs = new FileStream(XmlFullName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // The settings have no ValidationEventHandler, so schema errors met while reading
                // surface as exceptions and reach the catch below.
                xr = XmlReader.Create(fs, config); 

                _doc.Load(xr);

                ValidationEventHandler eventHandler = new ValidationEventHandler(ValidationCallBack);
                // Validate stores schema information on each node. ProcessElement reads that
                // information through SchemaInfo, so this call must come before the walk.
                _doc.Validate(eventHandler);

                // Only element children of the document are walked. Declarations and comments at
                // the top level are skipped.
                foreach (XmlNode node in _doc.ChildNodes)
                {
                    if (node is XmlElement)
                    {
                        ProcessElement((XmlElement)node, "");
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Unexpected Exception: {0}", e.Message));
            }
            finally
            {
                if (xr != null) { xr.Close(); }
                if (fs != null) { fs.Close(); }
                if (xsdfs != null) { xsdfs.Close(); }
            }
        }

        /// <summary>
        /// Each combination of values becomes one file, so the file count equals
        /// GetGeneratedFileCount. For example, records with 3 and 4 increments give 12 files. Any
        /// active record that fails its own ValidForGeneration aborts the run with an exception
        /// before any file is written.
        /// </summary>
        public void Generate(bool useNormal)
        {
            RandomGaussian random = new RandomGaussian();
            Dictionary<AppInfoRecord, List<Double>> incrementLists = new Dictionary<AppInfoRecord,List<Double>>();

            foreach (AppInfoRecord data in _data)
            {
                if (data.IsActive)
                {
                    MethodResult result = data.ValidForGeneration();
                    if (!result) { throw new Exception(result.Text); }

                    List<Double> incrementList = new List<Double>();
                    if (useNormal)
                    {
                        // Normal mode: each value is a standard normal deviate, multiplied by
                        // MaxValue and then shifted by MinValue.
                        for( int lc=0; lc< (long)data.Increments; lc++)
                        {
                            Double deviation = random.NormalDeviate();
                            deviation *= data.MaxValue;
                            deviation += data.MinValue;
                            // The TypeCode values between Char and Single are exactly the integral
                            // types from SByte to UInt64. For those types the cast truncates
                            // toward zero.
                            if (Type.GetTypeCode(data.ValueType) > TypeCode.Char && Type.GetTypeCode(data.ValueType) < TypeCode.Single) { deviation = (int)deviation; }
                            incrementList.Add(deviation);
                        }
                    }
                    else
                    {
                        // Uniform mode spaces the values evenly and includes both ends. For
                        // example, min 0, max 10 and 5 increments give a step of 2.5 and the
                        // values 0, 2.5, 5, 7.5, 10.
                        Double increment = (data.MaxValue - data.MinValue) / (data.Increments - 1);
                        for (int lc = 0; lc < (long)data.Increments; lc++)
                        {
                            Double value = data.MinValue + (lc * increment);
                            // Math.Round uses round-half-to-even here, so in the example above an
                            // integer type gives 0, 2, 5, 8, 10.
                            if (Type.GetTypeCode(data.ValueType) > TypeCode.Char && Type.GetTypeCode(data.ValueType) < TypeCode.Single) { value = Math.Round(value); }
                            incrementList.Add(value);
                        }
                    }
                    // The record object itself is the dictionary key, so each active record adds
                    // exactly one list.
                    incrementLists.Add(data, incrementList);
                }
            }

            List<String> scenarioNames = new List<String>();

            String targetDir = GetTargetDirectory();
            // CreateDirectory returns the existing directory if it is already there.
            DirectoryInfo dir = System.IO.Directory.CreateDirectory(String.Format("{0}{1}Scenarios", targetDir, Path.DirectorySeparatorChar));
            FileInfo[] files = dir.GetFiles("*.xml");
            // Old XML scenarios are removed so that files from an earlier, larger run do not
            // remain beside the new ones.
            foreach (FileInfo file in files) { file.Delete(); }

            // KEY.csv is overwritten on each run. Each row holds a scenario name followed by a
            // parameter, container and value for every varied record.
            StreamWriter writer = new StreamWriter(String.Format("{0}{1}{2}", targetDir, Path.DirectorySeparatorChar, "KEY.csv"));
            writer.WriteLine("Scenario,parameter,value,...");

            _extension = 0;

            // GetAssignments empties incrementLists as it consumes it, so the dictionary must not
            // be used after this call.
            List<List<KeyValuePair<AppInfoRecord, Double>>> assignments = GetAssignments(incrementLists, null);
            foreach (List<KeyValuePair<AppInfoRecord, Double>> assignment in assignments)
            {
                foreach (KeyValuePair<AppInfoRecord, Double> pair in assignment)
                {
                    // Values are written with the invariant culture so the decimal separator is
                    // always a point, whatever the user's locale. Elements of inactive records
                    // keep their loaded text.
                    pair.Key.Element.InnerText = pair.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                // For a source named model.xml this yields the names model.0, model.1 and so on,
                // in the order of the assignments.
                string XmlScenarioName = String.Format("{0}.{1}", Path.GetFileNameWithoutExtension(_path), _extension++);
                scenarioNames.Add(XmlScenarioName);

                string scenarioFullName = String.Format("{0}{1}Scenarios{1}{2}.xml", targetDir, Path.DirectorySeparatorChar, XmlScenarioName);
                WriteScenario(scenarioFullName);

                writer.Write(XmlScenarioName);
                foreach (KeyValuePair<AppInfoRecord, Double> pair in assignment)
                {
                    writer.Write(String.Format(System.Globalization.CultureInfo.InvariantCulture, ", {0} [ {1} ], {2}", pair.Key.ParameterName, pair.Key.ContainerName, pair.Value));
                }
                writer.WriteLine();
            }

            // Writer is closed only after the batch file has been written.
            BatchXml.WriteBatchXmlScenarioNames(targetDir, GetBatchFilePath(), scenarioNames, true);
            writer.Close();
        }

        /// <summary>
        /// Product of Increments over the active records that have a nonzero count. It returns 0
        /// when there are none. The product is a uint, so very large totals wrap around in an
        /// unchecked context.
        /// </summary>
        public uint GetGeneratedFileCount()
        {
            uint count = 0;
            foreach (AppInfoRecord data in _data)
            {
                if (data.IsActive && data.Increments > 0)
                {
                    // Starts the product at 1 only once a contributing record appears, so zero
                    // stays the answer for an empty selection.
                    if (count == 0) { count = 1; }
                    count *= data.Increments;
                }
            }

            return count;
        }

        public string GetTargetDirectory()
        {
            string trailingName = string.IsNullOrEmpty(_path) ? System.Environment.CurrentDirectory : _path;
            // Goes up two directory levels from the scenario file. For root/sub/x.xml this gives
            // root/Sensitivity Analysis. With no loaded path it starts from the grandparent of the
            // current directory.
            string value = String.Format("{0}{1}Sensitivity Analysis", Path.GetDirectoryName(Path.GetDirectoryName(trailingName)), Path.DirectorySeparatorChar);
            return value;
        }

        /// <summary>
        /// Uses the same two-level climb as GetTargetDirectory, but names batchfile.xml and not a
        /// subfolder.
        /// </summary>
        public string GetBatchFilePath()
        {
            string trailingName = string.IsNullOrEmpty(_path) ? System.Environment.CurrentDirectory : _path;
            string value = String.Format("{0}{1}batchfile.xml", Path.GetDirectoryName(Path.GetDirectoryName(trailingName)), Path.DirectorySeparatorChar);
            return value;
        }

        /// <summary>
        /// The checks run in order and only the first failure is reported: no records, then no
        /// active records, then every active record at zero increments, then any active record that
        /// fails its own check.
        /// </summary>
        public MethodResult ValidForGeneration()
        {
            MethodResult result = new MethodResult(true);
            if (_data.Count < 1)
            {
                result.SetStatus(MethodResult.FailLevel.Error, "No Parameterization Data Available.");
            }
            else
            {
                bool bHasIncrements = false;
                int cntActiveRecords = 0;
                int cntInvalidRecords = 0;
                foreach (AppInfoRecord record in _data)
                {
                    if (record.IsActive)
                    {
                        cntActiveRecords++;
                        if (record.Increments > 0) { bHasIncrements = true; }

                        if (!record.ValidForGeneration())
                        {
                            cntInvalidRecords++;
                        }
                    }
                }

                if (cntActiveRecords < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "No Parameterization Data selected for use.");
                }
                else if (!bHasIncrements)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "All the in-use Increments are set to zero.");
                }
                else if (cntInvalidRecords > 0)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "There are invalid parameterization records.");
                }
            }

            return result;
        }

        /// <summary>
        /// Used both when reading the schema and when validating the document. Messages are stored
        /// and never thrown.
        /// </summary>
        private void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            _errors += string.Format("Validation error: {0}\n", args.Message);
        }

        /// <summary>
        /// Depth-first walk. A record is created for each XmlSchemaAppInfo in the annotation of a
        /// simple-typed element, so one element with two appinfo blocks yields two records that
        /// share that element.
        /// </summary>
        private void ProcessElement(XmlElement element, string xpath)
        {
            string itemName = element.Name;
            string itemValue = element.InnerText;

            IXmlSchemaInfo info = element.SchemaInfo;
            if (info != null)
            {
                XmlSchemaElement schemaElement = info.SchemaElement;
                if (schemaElement != null)
                {
                    // Complex-typed elements cannot hold a single numeric value, so they are only
                    // recursed into.
                    if (schemaElement.ElementSchemaType is XmlSchemaSimpleType)
                    {
                        XmlSchemaSimpleType schemaType = (XmlSchemaSimpleType)schemaElement.ElementSchemaType;

                        Type itemType = GetCSType(schemaType.TypeCode);
                        XmlSchemaAnnotation annotation = schemaElement.Annotation;
                        if(annotation != null)
                        {
                            XmlSchemaObjectCollection items = annotation.Items;
                            foreach (XmlSchemaObject item in items)
                            {
                                if (item is XmlSchemaAppInfo)
                                {
                                    XmlSchemaAppInfo appInfo = (XmlSchemaAppInfo)item;

                                    // Takes the text of the appinfo child element called name. If
                                    // there are several, the last one wins, and if there is none
                                    // the name stays empty.
                                    string name = "";
                                    foreach (XmlNode child in appInfo.Markup)
                                    {
                                        if (child is XmlElement)
                                        {
                                            if(((XmlElement)child).Name=="name")
                                            {
                                                name = ((XmlElement)child).InnerText;
                                            }
                                        }
                                    }

                                    // Searches upward from the element itself for the nearest
                                    // population element or element whose name contains Event.
                                    // That ancestor supplies the container name shown in KEY.csv.
                                    XmlElement containerElement = GetContainerElement(element);

                                    string parent = "";
                                    ContainerType container = ContainerType.Unknown;
                                    if (containerElement != null && containerElement.Name == "population")
                                    {
                                        container = ContainerType.Population;
                                        parent = containerElement.SelectSingleNode("name").InnerText;
                                    }

                                    // The name population does not contain Event, so at most one
                                    // of these two branches can apply to a given container.
                                    if (containerElement != null && containerElement.Name.Contains("Event"))
                                    {
                                        container = ContainerType.Event;
                                        parent = containerElement.SelectSingleNode("qualifiedName").InnerText;
                                    }

                                    // The current value is parsed with the invariant culture.
                                    // Non-numeric text throws, and the catch in Load reports it.
                                    AppInfoRecord data = new AppInfoRecord(
                                        element,
                                        itemType,
                                        name,
                                        container,
                                        parent,
                                        Double.Parse(itemValue, System.Globalization.CultureInfo.InvariantCulture),
                                        _useNormal);
                                    _data.Add(data);
                                }
                            }
                        }
                    }
                }
            }

            // The path grows by one segment for each level, for example root/model/population, and
            // is handed down to the children.
            xpath = (xpath == "") ? itemName : String.Format("{0}/{1}", xpath, itemName);

            foreach (XmlNode node in element.ChildNodes)
            {
                if (node is XmlElement)
                {
                    ProcessElement((XmlElement)node, xpath);
                }
            }
        }

        /// <summary>
        /// Checks the element itself before its parents, and returns null once it reaches the
        /// document node.
        /// </summary>
        private XmlElement GetContainerElement(XmlElement element)
        {
            if (element.Name == "population" || element.Name.Contains("Event"))
            {
                return element;
            }

            if (!(element.ParentNode is XmlElement))
            {
                return null;
            }

            return GetContainerElement((XmlElement)element.ParentNode);
        }

        /// <summary>
        /// Builds the cartesian product one record at a time. If the first record has values {1,2}
        /// and the next has {5,6,7}, the partial lists go from [1],[2] to six lists:
        /// [1,5],[1,6],[1,7],[2,5],[2,6],[2,7]. Once every record has been consumed, resultList is
        /// returned unchanged.
        /// </summary>
        private List<List<KeyValuePair<AppInfoRecord, Double>>> GetAssignments(
            Dictionary<AppInfoRecord, List<Double>> incrementLists,
            List<List<KeyValuePair<AppInfoRecord, Double>>> resultList)
        {
            if (incrementLists.Count == 0) { return resultList; }

            if (resultList == null) { resultList = new List<List<KeyValuePair<AppInfoRecord, double>>>(); }
            List<KeyValuePair<AppInfoRecord, Double>> current = new List<KeyValuePair<AppInfoRecord, double>>();

            List<AppInfoRecord> records = new List<AppInfoRecord>(incrementLists.Keys);
            // Takes whichever key the dictionary enumerates first. Pairs in each assignment follow
            // that order, which in turn sets the column order in KEY.csv.
            AppInfoRecord key = records[0];
            foreach (Double val in incrementLists[records[0]])
            {
                Double value = val;
                current.Add(new KeyValuePair<AppInfoRecord, double>(key, value));
            }

            List<List<KeyValuePair<AppInfoRecord, Double>>> subresults = new List<List<KeyValuePair<AppInfoRecord, Double>>>();
            // On the first level each value starts its own single-pair list.
            if (resultList.Count == 0)
            {
                foreach (KeyValuePair<AppInfoRecord, Double> c in current)
                {
                    List<KeyValuePair<AppInfoRecord, Double>> newResult = new List<KeyValuePair<AppInfoRecord, Double>>();
                    newResult.Add(c);
                    subresults.Add(newResult);
                }
            }
            else
            {
                // Every existing partial list is copied once for each value, so the count
                // multiplies by the length of this record's list.
                foreach (List<KeyValuePair<AppInfoRecord, Double>> list in resultList)
                {
                    foreach (KeyValuePair<AppInfoRecord, Double> c in current)
                    {
                        List<KeyValuePair<AppInfoRecord, Double>> newResult = new List<KeyValuePair<AppInfoRecord, Double>>(list);
                        newResult.Add(c);
                        subresults.Add(newResult);
                    }
                }
            }

            // Removing the consumed key is what moves the recursion forward. Without it the same
            // record would be picked again forever.
            incrementLists.Remove(key);

            return GetAssignments(incrementLists, subresults);
        }

        /// <summary>
        /// Saves the whole shared document, which at that moment holds the values of the current
        /// assignment. Any existing file of the same name is overwritten.
        /// </summary>
        void WriteScenario(string scenarioFullName)
        {
            System.Xml.XmlWriter writer = new XmlTextWriter(scenarioFullName, System.Text.Encoding.UTF8);
            _doc.WriteTo(writer);

            writer.Close();
        }

        /// <summary>
        /// Maps the schema type code to the CLR type that records use to decide whether values are
        /// rounded.
        /// </summary>
        private Type GetCSType(XmlTypeCode schemaType)
        {
            if (schemaType == XmlTypeCode.Float) { return typeof(float); }
            if (schemaType == XmlTypeCode.Double) { return typeof(double); }
            if (schemaType == XmlTypeCode.Long || schemaType == XmlTypeCode.Integer || schemaType == XmlTypeCode.NonPositiveInteger) { return typeof(long); }
            if (schemaType == XmlTypeCode.Int) { return typeof(int); }
            if (schemaType == XmlTypeCode.Short) { return typeof(short); }
            // xs:byte is signed in XML Schema, which is why it maps to sbyte.
            if (schemaType == XmlTypeCode.Byte) { return typeof(sbyte); }
            if (schemaType == XmlTypeCode.UnsignedLong || schemaType == XmlTypeCode.NonNegativeInteger || schemaType == XmlTypeCode.PositiveInteger) { return typeof(ulong); }
            if (schemaType == XmlTypeCode.UnsignedInt) { return typeof(uint); }
            if (schemaType == XmlTypeCode.UnsignedShort) { return typeof(ushort); }
            if (schemaType == XmlTypeCode.UnsignedByte) { return typeof(byte); }

            // Any other code, such as decimal or negativeInteger, is treated as a floating-point
            // double.
            return typeof(Double);
        }
    }
}
