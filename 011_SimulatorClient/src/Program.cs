/*
 * Reads up to three optional arguments, blanks any that name a missing file or directory, falls
 * back to a server and scenario.xsd beside the executable, then runs the HexSimMonitor form.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SimulatorClient {
	static class Program {
		/// <summary>
		/// Arguments: scenario file, schema file, server directory (all optional).
		/// </summary>
		[STAThread]
		static int Main(string[] args) {
			// A missing argument and a path that doesn't exist both become an empty string, which
			// the fallbacks below test for.
			string scenarioFile = args.Length < 1 ? "" : args[0];
			if (!File.Exists(scenarioFile)) {
				scenarioFile = "";
			}
			string schemaFile = args.Length < 2 ? "" : args[1];
			if (!File.Exists(schemaFile)) {
				schemaFile = "";
			}
			string serverDirectory = args.Length < 3 ? "" : args[2];
			if (!Directory.Exists(serverDirectory)) {
				serverDirectory = "";
			}

			// fall back to the server and schema next to this program
			string appDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string serverName = HexSimMonitor.GetServerFullName(appDirectory);
			// A valid server directory argument wins; the program directory is used only when none
			// was given and the file named by GetServerFullName exists there.
			if (serverDirectory == "" && File.Exists(serverName)) {
				serverDirectory = appDirectory;
			}
			string defaultSchema = string.Format("{0}{1}{2}", appDirectory, Path.DirectorySeparatorChar, "scenario.xsd");
			if (schemaFile == "" && File.Exists(defaultSchema)) {
				schemaFile = defaultSchema;
			}

			try {
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new HexSimMonitor(scenarioFile, schemaFile, serverDirectory));
			} catch (Exception error) {
				Console.WriteLine(error.ToString());
				return 2;
			}
			return 0;
		}
	}
}
