using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace HexSimDomain {
    /// <summary>
    /// Class for utility routines used to update the scenarios
    /// </summary>
    public class ScenarioUpdater {

        /// <summary>
        /// Update the scenario to the latest version.
        /// </summary>
        /// <param name="scenarioFullName"></param>
        public static void UpdateScenario(string scenarioFullName) {
            XmlDocument scenario = new XmlDocument();
            // With no resolver, no external entities or DTDs are fetched while the scenario is
            // loading.
            scenario.XmlResolver = null;
            // The whole file is read into memory before the upgraded content is written back to
            // that same path, so the two steps cannot swap order.
            scenario.Load(scenarioFullName);
            MemoryStream r = new MemoryStream();
            StreamWriter w = new StreamWriter(r, System.Text.Encoding.UTF8);

            // The stylesheet is expected next to the executing assembly under a fixed file name.
            string transformFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + "ScenarioTransform.xslt";
            using (FileStream transformStream = new FileStream(transformFile, FileMode.Open, FileAccess.Read))
            using (XmlTextReader transform = new XmlTextReader(transformStream)) {
                transform.XmlResolver = null;
                ScenarioUpdater.UpdateScenario(scenario, transform, w);
            }
            File.WriteAllBytes(scenarioFullName, r.ToArray());
        }

        /// <summary>
        /// Upgrade a scenario to the latest version.
        /// </summary>
        /// <param name="scenario">XmlNode containing scenario to upgrade</param>
        /// <param name="transform"></param>
        /// <param name="writer"></param>
        public static void UpdateScenario(XmlDocument scenario, XmlReader transform, TextWriter writer) {
            // A document whose root is not "scenario" throws before any output is written.
            if(scenario.DocumentElement.Name != "scenario") {
                throw new Exception("Document is not a scenario");
            }

            XslCompiledTransform transformer = new XslCompiledTransform();
            transformer.Load(transform);
            transformer.Transform(scenario, null, writer);
            // Closing the writer also closes the stream it wraps, and this step finishes the
            // upgraded file.
            writer.Close();
        }
    }
}
