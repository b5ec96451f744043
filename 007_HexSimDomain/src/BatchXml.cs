using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace HexSimDomain
{
    public class BatchXml
    {
        public const int TOTAL_INDICES = 3;
        public const int NAME_INDEX = 0;
        public const int REPLICATES_INDEX = 1;
        public const int PATH_INDEX = 2;

        /// <summary>
        /// Create an array that consists of the scenario name,
        /// number of replicates as well as the scenario specific path.
        /// </summary>
        /// <param name="scenarioName"></param>
        /// <returns></returns>
        public static string[] CreateScenarioDataElement(string scenarioName)
        {
            // TOTAL_INDICES is the length of every scenario array. NAME_INDEX, REPLICATES_INDEX
            // and PATH_INDEX must each stay below it.
            string[] scenarioData = new string[TOTAL_INDICES];

            scenarioData[NAME_INDEX] = scenarioName;
            scenarioData[PATH_INDEX] = "";
            scenarioData[REPLICATES_INDEX] = "1";

            return scenarioData;
        }

        /// <summary>
        /// Reads a Batch (.hsb) file and returns a list of name-path pairs.  An empty list 
        /// is returned if the file read has an error. The path may be an empty string if
        /// no path is specified.
        /// </summary>
        /// <param name="batchFileFullName"></param>
        /// <returns></returns>
        public static List<string[]> ReadBatchXml(string batchFileFullName)
        {
            // The reader is closed only on the failure path. On success the TextReader overload
            // closes it through the XmlTextReader that wraps it.
            StreamReader txtr = null;
            List<string[]> scenarioDataList = new List<string[]>();
            try
            {
                txtr = new StreamReader(batchFileFullName);
                scenarioDataList = ReadBatchXml(txtr);
            }
            catch (System.Exception)
            {
                // Any failure, including a file that cannot be opened, gives an empty list instead
                // of an exception.
                scenarioDataList.Clear();
                if (txtr != null)
                {
                    txtr.Close();
                }
            }
            return scenarioDataList;
        }

        /// <summary>
        /// Reads a Batch (.hsb) file and returns a list of name-path pairs.  An empty list 
        /// is returned if the file read has an error. The path may be an empty string if
        /// no path is specified.
        /// </summary>
        /// <param name="txtr">A TextReader used to open and read the batch stream. Caller is expected to close.</param>
        /// <returns></returns>
        public static List<string[]> ReadBatchXml(TextReader txtr)
        {
            List<string[]> scenarioDataList = new List<string[]>();
            XmlReader xmlr = null;
            try
            {
                xmlr = new XmlTextReader(txtr) { XmlResolver = null };
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlr);
                XmlElement root = doc.DocumentElement;
                // When there is no workspace element, dirNode is null and InnerText throws. The
                // catch below then empties the list. The workspace text is read but not returned.
                XmlNode dirNode = root.SelectSingleNode("workspace");
                string workspace = dirNode.InnerText;
                // GetElementsByTagName finds scenario elements at any depth under the root, not
                // only direct children.
                XmlNodeList firstLevelNodeList = root.GetElementsByTagName("scenario");
                foreach (XmlNode scenarioNode in firstLevelNodeList)
                {

                    string[] scenarioData = new string[TOTAL_INDICES];

                    XmlElement nameElement = scenarioNode as XmlElement;
                    if (nameElement != null)
                    {
                        string name = nameElement.InnerText;
                        scenarioData[NAME_INDEX] = name;

                        // set the path value
                        string path = nameElement.GetAttribute("path");
                        // A missing path attribute gives an empty string, so callers always see a
                        // non-null path.
                        if (string.IsNullOrEmpty(path))
                        {
                            path = "";
                        }
                        scenarioData[PATH_INDEX] = path;

                        // set the replicates value
                        string replicates = nameElement.GetAttribute("replicates");
                        // A missing or empty replicates attribute defaults to "1", the same
                        // default as CreateScenarioDataElement. The text is stored without
                        // checking that it is a number.
                        if (string.IsNullOrEmpty(replicates))
                        {
                            replicates = "1";
                        }
                        scenarioData[REPLICATES_INDEX] = replicates;

                        scenarioDataList.Add(scenarioData);
                    }
                }
                return scenarioDataList;
            }
            catch (System.Exception)
            {
                // A parse error part way through throws away the scenarios already read, so the
                // result is all or nothing.
                scenarioDataList.Clear();
            }
            finally
            {
                // Closing the XmlTextReader also closes the TextReader passed in.
                if (xmlr != null) { xmlr.Close(); }
            }

            return scenarioDataList;   
        }

        /// <summary>
        /// This overload should only be used with code developed for HexSim 1.0.554.0.
        /// </summary>
        /// <param name="workspaceFullPath"></param>
        /// <param name="batchFileFullName"></param>
        /// <param name="scenarioNames"></param>
        /// <param name="writePaths"></param>
        /// <returns></returns>
        [System.Obsolete("Update calling code to use a WriteBatchXml() method instead of this legacy method.")]
        public static MethodResult WriteBatchXmlScenarioNames(
            string workspaceFullPath, 
            string batchFileFullName, 
            List<string> scenarioNames, 
            bool writePaths) 
        {

            // convert the names/paths code arguments to name-path pairs
            List<string[]> scenariosList = new List<string[]>(scenarioNames.Count);
            foreach (string name in scenarioNames)
            {
                string[] scenarioValues = new string[TOTAL_INDICES];
                scenarioValues[NAME_INDEX] = name;
                // When writePaths is set, every scenario gets the same workspace path. Otherwise
                // the empty path leaves out the path attribute on write.
                scenarioValues[PATH_INDEX] = writePaths ? workspaceFullPath : "";
                scenarioValues[REPLICATES_INDEX] = "1";
                scenariosList.Add(scenarioValues);
            }

            StreamWriter swtr = null;
            MethodResult fsMethodResult;
            string msg;
            try
            {
                // If the file cannot be created, swtr stays null and only an error result comes
                // back.
                swtr = new StreamWriter(batchFileFullName);
                fsMethodResult = WriteBatchXml(workspaceFullPath, swtr, scenariosList);
            }
            catch (System.Exception exc)
            {
                msg = string.Format("An exception occurred: {0}", exc.Message);
                fsMethodResult = new MethodResult(MethodResult.FailLevel.Error, msg);
                try
                {
                    if (swtr != null)
                    {
                        swtr.Close();
                    }
                }
                catch (System.Exception exc2)
                {
                    msg = string.Format("An exception occurred: {0}", exc2.Message);
                    fsMethodResult = new MethodResult(MethodResult.FailLevel.Error, msg);
                }

            }

            return fsMethodResult;

        }

        /// <summary>
        /// Write a list of scenario name-path pairs as an xml file.  The overall path
        /// is written proceding the list of scenario name-path pairs.  The file is named
        /// using a .hsb extension.
        /// </summary>
        /// <param name="workspaceFullPath"></param>
        /// <param name="batchFileFullName"></param>
        /// <param name="scenariosList"></param>
        /// <returns>A MethodResult that has an error level and error message that can be sent to the UI.</returns>
        public static MethodResult WriteBatchXml(
            string workspaceFullPath,
            string batchFileFullName,
            List<string[]> scenariosList)
        {
            StreamWriter sWtr = null;
            MethodResult methodResult;
            string msg;
            try
            {
                sWtr = new StreamWriter(batchFileFullName);
                // The writer is closed inside this call when the XmlTextWriter closes, so it is
                // closed here only when an exception escapes.
                methodResult = WriteBatchXml(workspaceFullPath, sWtr, scenariosList);
            }
            catch (System.Exception exc)
            {
                msg = string.Format("An exception occurred: {0}", exc.Message);
                methodResult = new MethodResult(MethodResult.FailLevel.Error, msg);
                try
                {
                    if (sWtr != null)
                    {
                        sWtr.Close();
                    }
                }
                catch (System.Exception exc2)
                {
                    // An error while closing replaces the first error message, so only the later
                    // message reaches the caller.
                    msg = string.Format("An exception occurred: {0}", exc2.Message);
                    methodResult = new MethodResult(MethodResult.FailLevel.Error, msg);
                }

            }            
                
            return methodResult;
        }

        /// <summary>
        /// Write a list of scenario name-path pairs as an xml file.  The overall path
        /// is written proceding the list of scenario name-path pairs.  The output 
        /// is written to a TextWriter.  The caller is responsible for closing the 
        /// writer.
        /// </summary>
        /// <param name="workspaceFullPath"></param>
        /// <param name="txtw"></param>
        /// <param name="scenariosList"></param>
        /// <returns></returns>
        public static MethodResult WriteBatchXml(string workspaceFullPath, TextWriter txtw, List<string[]> scenariosList)
        {

            // result of writing the file that is reported by caller
            MethodResult methodResult = new MethodResult(true);
            XmlTextWriter xmlWtr = null;
            try
            {
                // Closing xmlWtr in finally also closes txtw, even though the summary leaves
                // closing to the caller.
                xmlWtr = new XmlTextWriter(txtw);
                xmlWtr.Formatting = Formatting.Indented;

                xmlWtr.WriteStartDocument();
                xmlWtr.WriteStartElement("batchFile");
                xmlWtr.WriteElementString("workspace", workspaceFullPath);

                foreach (string[] infoItem in scenariosList)
                {
                    // Each entry must hold at least TOTAL_INDICES elements. A shorter array
                    // throws, and the catch turns that into an error result.
                    string scenarioName = infoItem[BatchXml.NAME_INDEX];
                    string scenarioPath = infoItem[BatchXml.PATH_INDEX];
                    string replicates = infoItem[BatchXml.REPLICATES_INDEX];
                    xmlWtr.WriteStartElement("scenario");
                    // Empty or null values leave out the attribute. The reader then turns these
                    // back into "" for path and "1" for replicates.
                    if (!string.IsNullOrEmpty(scenarioPath))
                    {
                        xmlWtr.WriteAttributeString("path", scenarioPath);
                    }
                    if (!string.IsNullOrEmpty(replicates))
                    {
                        xmlWtr.WriteAttributeString("replicates", replicates);
                    }
                    // The scenario name is written as element text, which is what the reader takes
                    // from InnerText.
                    xmlWtr.WriteString(scenarioName);
                    xmlWtr.WriteEndElement();
                }

                xmlWtr.WriteEndDocument();

            }
            catch (System.Exception exc)
            {
                // Output written before the failure stays in the writer, so the result may be
                // partial XML.
                methodResult.SetStatus(MethodResult.FailLevel.Error, string.Format("An exception occurred: {0}", exc.Message));
            }
            finally
            {
                if (xmlWtr != null) { xmlWtr.Close(); }
            }
            return methodResult;
        }
    }
}
