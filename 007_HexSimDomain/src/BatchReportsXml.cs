/*
 * Reads and writes a batch file of report runs. The root element holds many args elements, each
 * with two arg children: the report argument text and the full name of the log file. In memory
 * each run is a two-element string array laid out by the index constants. Missing values become
 * NODATA_TEXT. The readers return an empty list on any exception, and the writers report failure
 * through a MethodResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace HexSimDomain
{
public class BatchReportsXml
{
    /// <summary>
    /// Layout of each entry array: the length and the slot for each value.
    /// </summary>
    public const int TOTAL_INDICES = 2;
    public const int REPORT_ARG_TEXT_INDEX = 0;
    public const int LOG_FILE_FULLNAME_INDEX = 1;
    public const string NODATA_TEXT = "???-MISSING-???";

    /// <summary>
    /// A null or empty value becomes the placeholder: ("r", null) gives ["r", NODATA_TEXT].
    /// </summary>
    public static String[] CreateReportArgsElement(string argText, string logFullName)
    {
        String[] element = new String[TOTAL_INDICES];
        element[REPORT_ARG_TEXT_INDEX] = string.IsNullOrEmpty(argText) ? NODATA_TEXT : argText;
        element[LOG_FILE_FULLNAME_INDEX] = string.IsNullOrEmpty(logFullName) ? NODATA_TEXT : logFullName;
        return element;
    }
    
    /// <summary>
    /// List of report arguments contained in the batchFile.
    /// </summary>
    /// <param name="batchFileFullName"></param>
   public static List<String[]> ReadBatchXml(string batchFileFullName)
    {
        StreamReader txtr = null;
        List<String[]> list = new List<String[]>();
        try
        {
            txtr = new StreamReader(batchFileFullName);
            list = ReadBatchXml(txtr);
        }
        catch (System.Exception )
        {
            list.Clear();// empty the list on sys error
            if (txtr != null)
                txtr.Close();
        } 
        return list;
    }

    public static List<String[]> ReadBatchXml(TextReader txtr)
    {
        List<String[]> list = new List<String[]>();

        XmlReader reader = null;
        try
        {
            XmlTextReader textReader = new XmlTextReader(txtr);
            // With no resolver, external resources named in the document are not fetched.
            textReader.XmlResolver = null;
            reader = textReader;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(reader);
            XmlElement docElement = document.DocumentElement; //1 element

            // GetElementsByTagName matches at any depth in document order, not only direct
            // children, and the same holds for the arg lookup below.
            XmlNodeList argsList = docElement.GetElementsByTagName("args");//many <args>elements
            foreach (XmlNode argsNode in argsList)
            {
                string argText = BatchReportsXml.NODATA_TEXT;
                string logFullName = BatchReportsXml.NODATA_TEXT;
                XmlElement argsElement = argsNode as XmlElement;
                 if (argsElement != null)
                 {//two <arg> elements nested withinside each of the <args> elements
                    XmlNodeList argList = argsElement.GetElementsByTagName("arg");
                    // The first arg is the report text and the second is the log name; further arg
                    // elements are ignored. An args element with only one arg, such as
                    // <arg>r</arg>, gives ["r", NODATA_TEXT]. Empty inner text also becomes the
                    // placeholder through CreateReportArgsElement.
                    if (argList.Count > 0)
                    {
                        XmlElement argElement = argList[0] as XmlElement;
                        if (argElement != null) // are we inside an 'arg' element?
                        {
                            argText = argElement.InnerText;
                        }
                    }
                    if (argList.Count > 1)
                    {
                        XmlElement argElement = argList[1] as XmlElement;
                        if (argElement != null) // are we inside an 'arg' element?
                        {
                            logFullName = argElement.InnerText;
                        }
                    }
                } //<args>

                list.Add(CreateReportArgsElement(argText, logFullName));
            }// foreach <args>
            return list;
        }
        catch (System.Exception)
        {
            // Entries already read are dropped, so a single bad element yields an empty list.
            list.Clear();// empty the list on sys error
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }
        return list;
    }

    /// <summary>
    /// Exceptions become an Error result carrying the message. On success the inner overload closes
    /// its XmlTextWriter, which also closes this StreamWriter.
    /// </summary>
    public static MethodResult WriteBatchXml(string workspaceFullPath,string batchFileFullName,
        List<String[]> scenariosList)
    {
        MethodResult result;
        StreamWriter txtWriter = null;
        try
        {
            txtWriter = new StreamWriter(batchFileFullName);

            result = WriteBatchXml(workspaceFullPath, txtWriter, scenariosList);
        }
        catch (System.Exception e)
        {
            string msg =string.Format("An exception occurred: {0}", e.Message);
            result = new MethodResult(MethodResult.FailLevel.Error, msg);
            try 
            { 
                if (txtWriter != null) 
                    txtWriter.Close();
            }
            catch (System.Exception e2)
            {
                msg =string.Format("An exception occurred: {0}", e2.Message);
                result = new MethodResult(MethodResult.FailLevel.Error, msg);;
            }
        }
        return result;
   }
    /// <summary>
    /// Each entry is written as an args element with two arg children in index order, the layout
    /// ReadBatchXml expects. Exceptions become an Error result, and the writer is closed in every
    /// case.
    /// </summary>
    public static MethodResult WriteBatchXml(string workspaceFullPath, TextWriter txtw,
        List<String[]> reportsList)
    {
        MethodResult result = new MethodResult(true);
        XmlTextWriter xmlw = null;
        try
        {
            xmlw = new XmlTextWriter(txtw);
            xmlw.Formatting = Formatting.Indented;
            xmlw.WriteStartDocument();
            xmlw.WriteStartElement("OutputTransform");
            foreach (string[] reportArgs in reportsList)
            {
                string reportArg = reportArgs[REPORT_ARG_TEXT_INDEX];
                string logFullName = reportArgs[LOG_FILE_FULLNAME_INDEX];
                xmlw.WriteStartElement("args");
                xmlw.WriteElementString("arg", reportArg);
                xmlw.WriteElementString("arg", logFullName);
                xmlw.WriteEndElement();
            }
            // Closes the still-open OutputTransform root element.
            xmlw.WriteEndDocument();
        }
        catch (Exception e)
        {
            result.SetStatus(MethodResult.FailLevel.Error,
                string.Format("An exception occurred: {0}", e.Message));
        }
        finally 
        {
            if (xmlw != null) 
               xmlw.Close();
        }
        return result;
    }
  
}//BatchXml class


}//ns
