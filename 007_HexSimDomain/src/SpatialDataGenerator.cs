using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;


namespace HexSimDomain
{
    /// <summary>
    /// Class SpatialDataGenerator serves the mission of generating population density or other custom data
    /// based on the user provided string expression and hex map data.
    /// </summary>
    public class SpatialDataGenerator : ICloneable
    {
        #region Private data members
        /// <summary>
        /// The population generation expression formatted n1 + n2 + ..., where ns are hexmap names.
        /// </summary>
        string _generatorExpression;
        /// <summary>
        /// A List of strings used to fill in the evaluator data object.  These are the concatenated hexmap names/statistics generated
        /// at populatinn step generation.
        /// </summary>
        List<string> _generatorInputNames;
        /// <summary>
        /// Specifies whether the generator is in use.
        /// </summary>
        bool _active;
        /// <summary>
        // Specifies if the expression compiled into a valid DynamicClass assembly.
        /// </summary>
        bool _validGeneratorExpression;
        #endregion // Private data members

        #region Public properties
        /// <summary>
        /// The generator expression which can be compiled into a working class.
        /// </summary>
        public string GeneratorExpression
        {
            get { return _generatorExpression; }
        }

        /// <summary>
        /// An array of overlay names which are to be placed into the data object created when calculating populationa values.
        /// </summary>
        public string[] GeneratorInputNames
        {
            get { return _generatorInputNames.ToArray(); }
        }

        /// <summary>
        /// Indicates if the generator is used.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }
        #endregion // Public properites

        #region Constructors
        /// <summary>
        /// Constructor sets the generator expression to empty, the generator input names to none and activates the generator.
        /// </summary>
        public SpatialDataGenerator()
        {
            SetGenerator("", new string[0]);
            _active = true;
        }

        /// <summary>
        /// Creates a copy of this SpatialDataGenerator with its own list of generator input names.
        /// </summary>
        public virtual Object Clone()
        {
            // MemberwiseClone shares the name list; SetGenerator then gives the copy a list of its
            // own, and it also clears the copy's cached validity.
            SpatialDataGenerator theCopy = (SpatialDataGenerator)this.MemberwiseClone();

            theCopy.SetGenerator(GeneratorExpression, GeneratorInputNames);

            return theCopy;
        }
        #endregion // Constructors

        #region Public methods
        /// <summary>
        /// Clears the generator of its expression data and clears its the generator input names list.
        /// </summary>
        public void Clear(Scenario theScenario)
        {
            // Remove spatial data references.
            if(theScenario != null)
            {
                // Names with a persistent reference drop that reference; otherwise the spatial
                // reference is dropped only for maps the manager holds.
                foreach(string name in this.GeneratorInputNames)
                {
                    if(!theScenario.HasPersistantDataReference(name) && theScenario.WSMgr.HMMgr.Contains(name))
                        theScenario.RemoveSpatialDataReference(name);
                    else if (theScenario.HasPersistantDataReference(name))
                        theScenario.RemovePersistantDataReference(name);
                }
            }

            SetGenerator("", new string[0]);

        }

        /// <summary>
        /// Sets the generator data given a string expression and the hexmap names that need to be included in the Evaluation Data object built in Data Tables.
        /// </summary>
        /// <param name="expression">Generator expression replaced spaces.</param>
        /// <param name="inputNames">Overlay names referenced in the expression.</param>
        public void SetGenerator(string expression, string[] inputNames, Scenario theScenario)
        {
            if (theScenario != null)
            {
                // New references are added before the old ones are removed, so a name in both
                // lists is added and then removed again.
                foreach (string name in inputNames)
                {
                    if (!theScenario.HasPersistantDataReference(name) && theScenario.WSMgr.HMMgr.Contains(name))
                    {
                        theScenario.AddSpatialDataReference(name);
                    }
                }

                // Remove spatial data references.
                foreach (string name in this.GeneratorInputNames)
                {
                    if (!theScenario.HasPersistantDataReference(name) && theScenario.WSMgr.HMMgr.Contains(name))
                        theScenario.RemoveSpatialDataReference(name);
                }
            }

            SetGenerator(expression, inputNames);
        }
        /// <summary>
        /// Sets the generator data given a string expression and the hexmap names that need to be included in the Evaluation Data object built in Data Tables.
        /// </summary>
        /// <param name="expression">Generator expression replaced spaces.</param>
        /// <param name="inputNames">Overlay names referenced in the expression.</param>
        public void SetGenerator(string expression, IEnumerable<string> inputNames)
        {
            _generatorExpression = expression;
            // Any new expression must be compiled again before it counts as valid.
            _validGeneratorExpression = false;
            _generatorInputNames = new List<string>( inputNames );
        }

        public void SeriesRenameUpdate(string oldName, string newName, Scenario theScenario)
        {
            for (int i = 0; i < this._generatorInputNames.Count; i++)
            {
                if (this._generatorInputNames[i] == oldName)
                {
                    this._generatorInputNames[i] = newName;
                }
            }
        }

        /// <summary>
        /// Verifies that generator data is in the correct format.
        /// A valid generator data requires an expression and at least one input name.
        /// </summary>
        /// <param name="expression">Candidate generator expression</param>
        /// <param name="inputNames">Candidate generator overlay names</param>
        /// <returns></returns>
        public static bool IsValidGeneratorData(string expression, string[] inputNames)
        {
            if (expression == null || expression == "")
                return false;
            else if (inputNames == null || inputNames.Length < 0)
                return false;
            else
                return true;
        }
        #endregion // Public methods

        #region Input/Output
        public void XMLInitialization(XmlNode node, bool isGenerator)
        {
            string _expression = XMLutil.GetString(node, "expression");
            List<string> _hexMapNames = new List<string>();

            XmlNodeList matrixNamesNodes = node.SelectNodes("hexMapName");
            foreach (XmlNode matrixNameNode in matrixNamesNodes)
            {
                string name = XMLutil.GetString(matrixNameNode);

                // Create map between enumerate type and descriptive label to write to XML
                if (name.Contains(":"))
                {
                    // A qualified name is "layer:category"; accumulator names have a third part
                    // and are kept as read.
                    string[] splitName = name.Split(new char[] {':'});
                    string layerName = splitName[0];

                    if (splitName[1] != "accumulator")
                    {
                        // Shorten multipleDDT labels that were added to differentiate accumulators
                        // which are not allowed to be used in generators.
                        PopHexDataCategory category = (PopHexDataCategory)Enum.Parse(typeof(PopHexDataCategory), splitName[1]);
                        string enumAsLabel = AttributeUtils.GetDescription(category);

                        name = String.Format( "{0}:{1}", layerName, enumAsLabel );
                    }
                }
                _hexMapNames.Add(name);
            }

            // use the private data member array of string hex map names
            this.SetGenerator(_expression, _hexMapNames.ToArray());
        }

        public void XMLOutput(XmlTextWriter xmlw, string element)
        {
            xmlw.WriteStartElement(element);
            xmlw.WriteElementString("expression", this.GeneratorExpression);

            foreach (string hexMapName in this.GeneratorInputNames)
            {
                if (hexMapName.Contains(":"))
                {
                    // Get the enum to name mapping for output
                    string label;
                    string[] splitName = hexMapName.Split(new char[]{':'});
                    if (splitName[1] == "accumulator")
                    {
                        label = String.Format("{0}:accumulator:{1}", splitName[0], splitName[2]);
                        xmlw.WriteElementString("hexMapName", label);
                    } 
                    else 
                    {
                        // Walk enums, find the string value from the description, and write out
                        // the enum label.
                        foreach (PopHexDataCategory category in Enum.GetValues(typeof(PopHexDataCategory)))
                        {
                            if (splitName[1] == AttributeUtils.GetDescription(category))
                            {
                                label = String.Format( "{0}:{1}", splitName[0], category.ToString() );
                                xmlw.WriteElementString("hexMapName", label);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    xmlw.WriteElementString("hexMapName", hexMapName); 
                }
            }
            xmlw.WriteEndElement();
        }

        #endregion // Input/Output

        #region Diagnostics
        public string AsString()
        {
            StringBuilder sb = new StringBuilder("SpatialDataGenerator:");
            sb.AppendFormat("\nGeneratorExpression=\"{0}\"", _generatorExpression);
            sb.AppendFormat("\nGeneratorInputNames:", new Object[0]);
            for (int i = 0; i < _generatorInputNames.Count; i++)
            {
                sb.AppendFormat("\n{0}. \"{1}\"", i, _generatorInputNames[i]);
            }
            return sb.ToString();
        }
        #endregion // Diagnostics

        #region Evaluations
        /// <summary>
        /// Returns MethodResult indicating if the object's generator expression is valid.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidGeneratorExpression()
        {
            MethodResult result = new MethodResult((_generatorExpression ?? "") != "");
            if (!result)
            {
                result.Text = "Generator expression is empty.";
                return result;
            }

            if (!_validGeneratorExpression)
            {
                // Try and and build the expression, if it doesn't work set the status
                int numberOfHexmapNames = _generatorInputNames.Count;
                // Each input name gets three compile-time parameters, hN, maxN and minN, counted
                // from 1; two names give h1,max1,min1,h2,max2,min2.
                String[] inputParameters = new String[numberOfHexmapNames * 3];

                
                // Load in pseudo parameters for compiling.
                for (int i = 0; i < numberOfHexmapNames; i++)
                {
                    inputParameters[3*i] = string.Format("h{0}", i+1);
                    inputParameters[3*i+1] = string.Format( "max{0}", i+1);
                    inputParameters[3*i+2] = string.Format("min{0}", i+1);
                }

                result.Status = ExpressionParser.BuildClass(_generatorExpression, inputParameters);
                if (!result)
                {
                    result.Text = "Invalid generator expression.";
                    return result;
                }

                // Things worked, cache the result
                _validGeneratorExpression = true;
            }
            return result;
        }

        /// <summary>
        /// Returns MethodResult indicating if the hexmap names exist in the current scenario.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidGeneratorInputNames(Scenario scenario)
        {
            MethodResult result = new MethodResult(true);
            if (scenario == null)
            {
                result.Status = false;
                result.Text = "Cannot verify generator input names when scenario is null.";
                return result;
            }
            else
            {
                // Get the current list of input hexMap names
                HexmapsManager hmMgr = scenario.WSMgr.HMMgr;
                // Make a copy of this list of generator input names that have been
                // integrated into the scenario's logic
                List<string> savedGeneratorNames = new List<string>( scenario.PopParams.GeneratorInputNames );

                foreach (string name in this.GeneratorInputNames)
                {
                    // A name passes if it is a loaded map, a persistent reference, or already
                    // among the scenario's saved generator names; all missing names are listed.
                    if (!hmMgr.Contains(name) && !scenario.HasPersistantDataReference(name) && !savedGeneratorNames.Contains(name))
                    {
                        result.Status = false;
                        result.Text += String.Format("Generator input name \"{0}\" not found.\n", name);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a MethodResult indicating if the object's generator expression and input names can be verified against the given scenario.
        /// </summary>
        /// <returns></returns>
        public MethodResult ValidForSimulation(Scenario scenario)
        {
            MethodResult result = new MethodResult(true);

            result.AND(ValidGeneratorExpression());
            result.AND(ValidGeneratorInputNames(scenario));

            return result;
        }

        #endregion // Evaluations
        }
}
