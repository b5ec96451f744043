/*
 * Keeps a registry of simulation workspaces and the scenario files each one holds, stored as an
 * XML file under the HEXSIM_HOME folder of the local machine or of a named remote host. The
 * constructor picks the host and loads the registry at once. Initialize reads the file, lists each
 * workspace's Scenarios folder and fills two dictionaries keyed by workspace name; Write saves
 * only the workspace paths back. Parse and ToString carry both workspaces and scenario names as a
 * string in a nested format. Remote paths are built as administrative shares from the HEXSIM_HOME
 * value that WMI reports on that host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using System.Management;

namespace HexSim_Registration
{
    public class WorkspaceRegistration
    {
        /// <summary>
        /// Null or "localhost" selects the local machine; any other value is a host name used for
        /// WMI queries and for building \\host\drive$ share paths.
        /// </summary>
        private string _host;

        /// <summary>
        /// Base name of the registry file; WorkspacesFullName appends ".xml" to it.
        /// </summary>
        private string _workspacesFileName = "workspaceRegistry";

        //! the registry filename

        public string WorkspacesFullName
        {
            get
            {
                // For the local case the path comes from this process's own HEXSIM_HOME, so an
                // unset variable yields a path with an empty folder part.
                if ((_host == null) || (_host.Equals("localhost")))
                {
                    string hexSimHome = System.Environment.GetEnvironmentVariable("HEXSIM_HOME");

                    return (String.Format("{0}{1}{2}.xml", hexSimHome, Path.DirectorySeparatorChar, _workspacesFileName));
                }
                else
                {
                    // For a remote host, HEXSIM_HOME is read from that machine through WMI and
                    // turned into an administrative share path.
                    string homeDir = GetHexSimHome(_host);
                    string[] nestedDir = homeDir.Split(':');

                    string driveLetter = nestedDir[0];

                    string path = @"\\{0}\{1}${2}\{3}.xml";

                    // Example: host "hostA" with HEXSIM_HOME "C:\HexSim" splits into "C" and
                    // "\HexSim", giving \\hostA\C$\HexSim\workspaceRegistry.xml.
                    string registryFullName = string.Format(path, _host, driveLetter, nestedDir[1], _workspacesFileName);
                    return (registryFullName);
                }
            }
        }
        //! dictionary : key workspace name, value path 
        private Dictionary<string,string> _workspaces;      
        /// <summary>
        /// Key is the workspace name, value the full paths of its scenario files; each key is added
        /// together with the same key in _workspaces.
        /// </summary>
        private Dictionary<string,List<string>> _scenarios;

        //! constructor: host is none
        public WorkspaceRegistration(string host)
        {
            // Both dictionaries must exist before Initialize runs, because it adds entries to
            // them; the boolean Initialize returns is discarded here.
            _host = host;
            _workspaces = new Dictionary<string, string>();
            _scenarios = new Dictionary<string, List<string>>();
            Initialize();
        }

        /// <summary>
        /// Builds the same share path as the remote branch of WorkspacesFullName but with the file
        /// name fixed, and opens it; an unreachable host or missing file ends in an exception
        /// rather than false.
        /// </summary>
        public bool Initialize(string remoteMachine)
        {
            string homeDir = GetHexSimHome(remoteMachine);
            string[] nestedDir = homeDir.Split(':');

            string driveLetter = nestedDir[0];

            string path = string.Format(@"\\{0}\{1}${2}\workspaceRegistry.xml", remoteMachine, driveLetter, nestedDir[1]);
            FileStream fs = new FileStream(path, FileMode.Open);
            XmlTextReader reader = new XmlTextReader(fs);
            
            return true;
        }

        /// <summary>
        /// Maps a registered workspace path to its Scenarios folder, as seen from this machine.
        /// </summary>
        private string GetParametersDir(string path)
        {
            // Paths without a drive colon, such as UNC paths, and every path on the local host are
            // used as they are.
            if ((_host == null) || (_host.Equals("localhost")) || (!path.Contains(":")))
            {
                return (String.Format("{0}{1}Scenarios", path, Path.DirectorySeparatorChar));
            }
            else
            {
                // convert to "\\host\\drive$\path"
                string[] nestedDir = path.Split(':');
                string driveLetter = nestedDir[0];

                // Example: host "hostA" and path "D:\Work\Fish" give
                // \\hostA\D$\Work\Fish\Scenarios.
                return(string.Format(@"\\{0}\{1}${2}\Scenarios", _host, driveLetter, nestedDir[1]));
            }
        }

        //! read the registry
        public bool Initialize()
        {
            // A missing registry file is reported as false, leaving both dictionaries empty.
            if (!File.Exists(WorkspacesFullName))
            {
                return false;
            }

            if (Path.GetExtension(WorkspacesFullName).ToUpper() != ".XML")
            {
                return false;
            }

            XmlTextReader textReader = null;

            try
            {
                textReader = new XmlTextReader(WorkspacesFullName);
                // With no resolver, external DTDs and entities are not fetched while reading the
                // file.
                textReader.XmlResolver = null;

                textReader.MoveToContent();

                // The root element must be "workspaces"; any other root gives false before
                // anything is added.
                if (textReader.Name != "workspaces")
                {
                    return false;
                }

                textReader.ReadStartElement();

                string workspacePath = null;

                // At least one "workspace" element must follow the root, so a registry with no
                // workspaces reads as a failure.
                if ((textReader.IsEmptyElement == true) || (textReader.IsStartElement("workspace")) == false)
                {
                    return false;
                }

                // ReadElementString consumes each element, so the loop walks sibling "workspace"
                // elements and stops at the first element of another name or at the closing root
                // tag.
                while (textReader.IsStartElement("workspace"))
                {
                    List<string> scenarios = new List<string>();
                    textReader.MoveToContent();
                    // In the file format the workspace path is the element's text content, unlike
                    // the "path" attribute that Parse reads.
                    workspacePath = textReader.ReadElementString();

                    // The workspace name is the last path segment without extension, so two
                    // workspaces with the same folder name collide as keys.
                    string wkspName = Path.GetFileNameWithoutExtension(workspacePath);

                    // get the workspace scenarios
                    string dir = GetParametersDir(workspacePath);
                    // Every file in the Scenarios folder is recorded with its full path, whatever
                    // its extension; ToString later keeps only .xml files.
                    string[] scenarioFiles = Directory.GetFiles(dir);
                    foreach (string scenarioFile in scenarioFiles)
                    {
                        scenarios.Add(scenarioFile);
                    }

                    // Dictionary.Add throws on a duplicate name, which the catch below turns into
                    // false.
                    _workspaces.Add(wkspName, workspacePath);
                    _scenarios.Add(wkspName, scenarios);
                }

                return true;
            }
            catch
            {
                // Any failure, such as a missing Scenarios folder or a duplicate name, returns
                // false, but workspaces added before the failure stay in the dictionaries.
                return false;
            }
            finally
            {
                if (textReader != null) textReader.Close();
            }
        }

        //! read the registry, assuming a string formatted as a registry
        public bool Parse(string xmlString)
        {
            XmlTextReader textReader = null;

            try
            {
                // Reads the nested format that ToString produces: workspace elements with a "path"
                // attribute and "scenario" children holding bare names.
                StringReader sr = new StringReader(xmlString);
                textReader = new XmlTextReader(sr);
                textReader.XmlResolver = null;

                textReader.MoveToContent();

                if (textReader.Name != "workspaces")
                {
                    return false;
                }

                textReader.ReadStartElement();
                string workspacePath = null;

                if ((textReader.IsEmptyElement == true) || (textReader.IsStartElement("workspace")) == false)
                {
                    return false;
                }

                while (textReader.IsStartElement("workspace"))
                {
                    List<string> scenarios = new List<string>();
                    textReader.MoveToContent();
                    workspacePath = textReader.GetAttribute("path");
                    // Taken before ReadStartElement moves the reader; a self-closing workspace
                    // element has no end tag, so this decides whether ReadEndElement runs below.
                    bool isEmptyWorkspace = textReader.IsEmptyElement;

                    string wkspName = Path.GetFileNameWithoutExtension(workspacePath);

                    // The workspace is added before its scenarios are read, so a failure inside
                    // the scenario loop leaves it in _workspaces without a _scenarios entry.
                    _workspaces.Add(wkspName, workspacePath);

                    textReader.ReadStartElement("workspace");

                    // get the scenarios from the nested lists
                    string scenario;
                    string parameterFileFullName; 
                    while (textReader.IsStartElement("scenario"))
                    {
                        textReader.MoveToContent();
                        scenario = textReader.ReadElementString();
                        // Scenario names are rebuilt as full paths directly under the workspace
                        // folder, e.g. "Run1" in "D:\Work\Fish" becomes D:\Work\Fish\Run1.xml.
                        parameterFileFullName = String.Format("{0}{1}{2}.xml", workspacePath, Path.DirectorySeparatorChar, scenario);
                        scenarios.Add(parameterFileFullName);
                    }

                    if (!isEmptyWorkspace) textReader.ReadEndElement();

                    _scenarios.Add(wkspName, scenarios);
                }
            }
            catch
            {
                // Malformed XML, a missing "path" attribute or a duplicate workspace name all end
                // here with false.
                return false;
            }
            finally
            {
                if (textReader != null) textReader.Close();
            }
            return true;
        }

        //! write the registry
        public bool Write()
        {
            XmlTextWriter textWriter = null;

            try
            {
                // Creates the HEXSIM_HOME folder (or the remote share folder) first, because the
                // writer cannot create it.
                if (!Directory.Exists(Path.GetDirectoryName(WorkspacesFullName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(WorkspacesFullName));
                }

                // A null encoding makes the writer use UTF-8 and omit the encoding attribute from
                // the declaration; an existing file is overwritten.
                textWriter = new XmlTextWriter(WorkspacesFullName, null);

                textWriter.WriteStartDocument();

                textWriter.WriteStartElement("workspaces");

                foreach (string workspace in _workspaces.Keys)
                {
                    // Only the paths are saved; scenario lists are rebuilt from the Scenarios
                    // folders the next time Initialize runs.
                    textWriter.WriteElementString("workspace", _workspaces[workspace]);
                }

                textWriter.WriteEndElement();
                textWriter.WriteEndDocument();
            }
            catch
            {
                // Any I/O or XML failure is reported as false; the finally block still closes the
                // writer.
                return false;
            }
            finally
            {
                if (textWriter != null) textWriter.Close();
            }

            return true;
        }

        //! convert registry to a string
        public override string ToString()
        {
            StringWriter sw = new StringWriter();

            XmlTextWriter textWriter = null;

            string returnString = null;

            try
            {
                // Written to a StringWriter, so the declaration reports UTF-16 whatever encoding
                // the string is later sent in.
                textWriter = new XmlTextWriter(sw);

                textWriter.WriteStartDocument();

                textWriter.WriteStartElement("workspaces");

                foreach (string workspace in _workspaces.Keys)
                {
                    // nest the scenarios within thier respective workspaces
                    textWriter.WriteStartElement("workspace");

                    //! note that the workspace path is set as an attribute of the workspace, 
                    //! in that way you can tag along other important info with the workspace
                    textWriter.WriteAttributeString("path", _workspaces[workspace]);

                    // Indexing _scenarios assumes every workspace key has a scenario entry; a key
                    // missing there throws and the method returns null.
                    foreach (string scenario in _scenarios[workspace])
                    {
                        // Only .xml scenario files are emitted, by name without extension, which
                        // is the form Parse expects back.
                        if (Path.GetExtension(scenario).ToLower() == ".xml")
                        {
                            string scenarioName = Path.GetFileNameWithoutExtension(scenario);

                            textWriter.WriteElementString("scenario", scenarioName);
                        }
                    }

                    textWriter.WriteEndElement();
                } 

                textWriter.WriteEndElement();

                textWriter.WriteEndDocument();
            }
            catch
            {
                return null;
            }
            finally
            {
                // The string is taken in finally, after the catch has already chosen to return
                // null on failure; on success this is the complete document.
                returnString = sw.ToString();
                if (textWriter != null) textWriter.Close();
            }
            return returnString;

        }

        //! register a workspace
        public void RegisterWorkspace(string workspaceFullName)
        {
            // register the workspace
            string wksName = Path.GetFileNameWithoutExtension(workspaceFullName);

            // register the workspace scenarios
            string scenarioDir = String.Format("{0}{1}Scenarios", workspaceFullName, Path.DirectorySeparatorChar);
            List<string> scenarios = new List<string>();

            // Directory.GetFiles throws if the workspace has no Scenarios folder, before anything
            // is added.
            string[] scenarioFiles = Directory.GetFiles(scenarioDir);

            foreach (string scenarioFile in scenarioFiles)
            {
                scenarios.Add(scenarioFile); // the the scenario full name
            }

            // Add throws on a workspace name that is already registered, and the exception reaches
            // the caller.
            _workspaces.Add(wksName, workspaceFullName);
            _scenarios.Add(wksName, scenarios);

            // The registry is saved right away; its false result on failure is not passed on.
            Write();
        }

        // retrieve the workspaces
        public List<string> GetWorkspaces()
        {
            return (new List<string>(_workspaces.Keys));
        }

        public string GetWorkspace(string workspace)
        {
            // Throws KeyNotFoundException for a name that has not been registered.
            return (_workspaces[workspace]);
        }

	// retrieve the scenarios
        public List<string> GetScenarios(string workspace)
        {
            List<string> returnScenarios = new List<string>();

            // With no scenario entries at all an empty list is returned; otherwise the name is
            // looked up directly and an unknown name throws.
            if (_scenarios.Count != 0)
            {
                List<string> scenarios = _scenarios[workspace];

                foreach (string scenario in scenarios)
                {
                    // Returns bare names, e.g. D:\Work\Fish\Scenarios\Run1.xml becomes "Run1".
                    returnScenarios.Add(Path.GetFileNameWithoutExtension(scenario));
                }
            }

            return returnScenarios;
        }

        //! retrieve the HEXSIM_HOME on a remote machine
        public static string GetHexSimHome(string remoteMachine)
        {
            ConnectionOptions connectionOptions = new ConnectionOptions();

            // Impersonation with privileges lets the WMI calls run under the caller's credentials
            // on the remote host.
            connectionOptions.Impersonation = ImpersonationLevel.Impersonate;
            connectionOptions.EnablePrivileges = true;

            // first retrieve the UID
            string scopeStr = String.Format(@"\\{0}\ROOT\CIMV2", remoteMachine);
            ManagementScope scope = new ManagementScope(scopeStr, connectionOptions);

            // Connect throws if the host cannot be reached or access is denied; nothing below
            // catches it.
            scope.Connect();

            // This searcher uses the remote scope, so the user name comes from the remote machine.
            SelectQuery computerQuery = new SelectQuery("Win32_ComputerSystem");
            ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(scope, computerQuery);
            ManagementObjectCollection computerObjects = objSearcher.Get();

            ManagementObjectCollection.ManagementObjectEnumerator enumerator = computerObjects.GetEnumerator();

            // Takes the first Win32_ComputerSystem instance, whose UserName is the user logged on
            // at the remote console.
            enumerator.MoveNext();
            ManagementObject propObject = (ManagementObject)enumerator.Current;

            Console.WriteLine(String.Format("Number of infos {0}", computerObjects.Count));

            Console.WriteLine(propObject["UserName"]);

            string userName = (string)propObject["UserName"];


            // then retrieve the environments associated with that UID or System
            SelectQuery query = new SelectQuery("Win32_Environment");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            ManagementBaseObject systemEnvVar = null;
            ManagementBaseObject userEnvVar = null;

            // Win32_Environment lists variables for every user plus system-wide ones, so entries
            // are matched on both name and owner.
            foreach (ManagementBaseObject envVar in searcher.Get())
            {
                if (envVar["Name"].Equals("HEXSIM_HOME"))
                {
                    // An entry owned by the console user is kept as the user-level value.
                    if (envVar["UserName"].Equals(userName))
                    {
                        Console.WriteLine("System environment variable {0} = {1}, {2}", envVar["Name"], envVar["VariableValue"], envVar["UserName"]);
                        userEnvVar = envVar;
                    }

                    // "<System>" marks a system-wide variable in Win32_Environment.
                    if (envVar["UserName"].Equals(@"<System>"))
                    {
                        Console.WriteLine("System environment variable {0} = {1}, -<System>-", envVar["Name"], envVar["VariableValue"]);
                        systemEnvVar = envVar;
                    }
                }
            }

            string wkspPath = null;

            // A user-level value wins over the system-wide one; with neither found the method
            // returns null.
            if (userEnvVar != null)
            {
                wkspPath = (string)userEnvVar["VariableValue"];
            }
            else if (systemEnvVar != null) //! the user var takes priority
            {
                wkspPath = (string)systemEnvVar["VariableValue"];
            }

            return (wkspPath);
        }

        //! Maps a local driver letter to a UNC path
        public static string GetUNCPath(string sFilePath)
        {
            // Paths that already start with \\ are returned unchanged.
            if (sFilePath.StartsWith(@"\\"))
            {
                return sFilePath;
            }

            // Query WMI if the drive is a mapped network drive and get UNC path

            ManagementPath path = new ManagementPath(String.Format("Win32_LogicalDisk='{0}'", sFilePath));
            ManagementObject disk = new ManagementObject(path);
            // DriveType 4 is a network drive in Win32_LogicalDisk; its ProviderName is the share
            // it is mapped to, and other drive types give null.
            if (Convert.ToUInt32(disk["DriveType"]) == 4)
                return Convert.ToString(disk["ProviderName"]);

            return null;
        }

        //! overloaded GetUNCPath
        public static string GetUNCPath(ManagementScope scope, string sFilePath)
        {
            if (sFilePath.StartsWith(@"\\"))
            {
                return sFilePath;
            }

            // Query WMI if the drive is a mapped network drive and get UNC path
            ManagementPath path = new ManagementPath(String.Format("Win32_LogicalDisk='{0}'", sFilePath));
            // Same lookup as the overload above, but run against the given scope, so drive letters
            // are resolved as mapped on that machine.
            ManagementObject disk = new ManagementObject(scope, path, null);

            if (Convert.ToUInt32(disk["DriveType"]) == 4)
                return Convert.ToString(disk["ProviderName"]);

            return null;
        }
    }
}
